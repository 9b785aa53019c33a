// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves. It holds only what
// the project's code, its example and its tests call; the arithmetic is real and hands on to
// System.Numerics. It is not the engine: there is no scene, no renderer and no player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>A point or direction in 3D space.</summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index.");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index.");
                }
            }
        }

        public float magnitude { get { return ToNumerics(this).Length(); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return d * a; }

        public static float Dot(Vector3 a, Vector3 b) { return Numerics.Vector3.Dot(ToNumerics(a), ToNumerics(b)); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }

        internal static Numerics.Vector3 ToNumerics(Vector3 v) { return new Numerics.Vector3(v.x, v.y, v.z); }
        internal static Vector3 FromNumerics(Numerics.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
    }

    /// <summary>A point or size in 2D.</summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>A rotation.</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>A rotation of angle degrees about axis.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var lAxis = Numerics.Vector3.Normalize(Vector3.ToNumerics(axis));
            return FromNumerics(Numerics.Quaternion.CreateFromAxisAngle(lAxis, angle * MathF.PI / 180f));
        }

        /// <summary>The rotation that turns the direction fromDirection into toDirection.</summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            var lFrom = Numerics.Vector3.Normalize(Vector3.ToNumerics(fromDirection));
            var lTo = Numerics.Vector3.Normalize(Vector3.ToNumerics(toDirection));
            var lDot = Numerics.Vector3.Dot(lFrom, lTo);
            if (lDot < -0.999999f)
            {
                // Opposite directions: half a turn about any axis across fromDirection.
                var lAxis = Numerics.Vector3.Cross(Numerics.Vector3.UnitX, lFrom);
                if (lAxis.LengthSquared() < 1e-6f)
                {
                    lAxis = Numerics.Vector3.Cross(Numerics.Vector3.UnitY, lFrom);
                }
                return AngleAxis(180f, Vector3.FromNumerics(lAxis));
            }
            var lCross = Numerics.Vector3.Cross(lFrom, lTo);
            return FromNumerics(Numerics.Quaternion.Normalize(new Numerics.Quaternion(lCross, 1f + lDot)));
        }

        /// <summary>The angle in degrees and the axis of this rotation.</summary>
        public void ToAngleAxis(out float angle, out Vector3 axis)
        {
            var lQuaternion = Numerics.Quaternion.Normalize(ToNumerics(this));
            var lHalfSine = MathF.Sqrt(1f - Math.Min(1f, lQuaternion.W * lQuaternion.W));
            angle = 2f * MathF.Acos(Math.Clamp(lQuaternion.W, -1f, 1f)) * 180f / MathF.PI;
            axis = (lHalfSine < 1e-6f) ? Vector3.right : new Vector3(lQuaternion.X / lHalfSine, lQuaternion.Y / lHalfSine, lQuaternion.Z / lHalfSine);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return Vector3.FromNumerics(Numerics.Vector3.Transform(Vector3.ToNumerics(point), ToNumerics(rotation)));
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }

        internal static Numerics.Quaternion ToNumerics(Quaternion q) { return new Numerics.Quaternion(q.x, q.y, q.z, q.w); }
        internal static Quaternion FromNumerics(Numerics.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
    }

    /// <summary>A transformation matrix: translation, rotation and scale.</summary>
    public struct Matrix4x4
    {
        private Numerics.Matrix4x4 _matrix;

        /// <summary>The matrix that scales, then rotates, then translates.</summary>
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            var lMatrix = new Matrix4x4();
            lMatrix._matrix = Numerics.Matrix4x4.CreateScale(Vector3.ToNumerics(scale))
                * Numerics.Matrix4x4.CreateFromQuaternion(Quaternion.ToNumerics(rotation))
                * Numerics.Matrix4x4.CreateTranslation(Vector3.ToNumerics(position));
            return lMatrix;
        }

        public Vector3 GetPosition() { return Vector3.FromNumerics(_matrix.Translation); }

        public Quaternion rotation { get { return Quaternion.FromNumerics(Decompose().Rotation); } }

        public Vector3 lossyScale { get { return Vector3.FromNumerics(Decompose().Scale); } }

        private (Numerics.Vector3 Scale, Numerics.Quaternion Rotation) Decompose()
        {
            Numerics.Vector3 lScale, lTranslation;
            Numerics.Quaternion lRotation;
            Numerics.Matrix4x4.Decompose(_matrix, out lScale, out lRotation, out lTranslation);
            return (lScale, lRotation);
        }
    }

    /// <summary>An axis-aligned box.</summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        /// <summary>Whether point lies inside the box or on its faces.</summary>
        public bool Contains(Vector3 point)
        {
            for (var i = 0; i < 3; ++i)
            {
                if (Math.Abs(point[i] - center[i]) > size[i] * 0.5f)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public static class Mathf
    {
        /// <summary>Whether a and b are equal within a relative tolerance.</summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }

        /// <summary>The value kept within 0..1.</summary>
        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    /// <summary>The position, rotation and scale of an object in the scene.</summary>
    public class Transform
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// The base of a script. Every one made is live, and FindObjectOfType finds it. The engine calls a
    /// script's Start once and Update each frame; a host without the engine does that with SendMessage.
    /// </summary>
    public class MonoBehaviour
    {
        private static readonly List<MonoBehaviour> _liveObjects = new List<MonoBehaviour>();

        public Transform transform { get; } = new Transform();

        public MonoBehaviour()
        {
            lock (_liveObjects)
            {
                _liveObjects.Add(this);
            }
        }

        /// <summary>The first live object of the given type, or null.</summary>
        public static MonoBehaviour FindObjectOfType(Type type)
        {
            lock (_liveObjects)
            {
                return _liveObjects.FirstOrDefault(type.IsInstanceOfType);
            }
        }

        /// <summary>Calls the method of that name on this script, private or public, with no arguments.</summary>
        public void SendMessage(string methodName)
        {
            var lMethod = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            lMethod?.Invoke(this, null);
        }
    }
}
