using UnityEngine;

namespace cytaVio.Common
{
    /// <summary>
    /// Extension methods for Quaternion.
    /// </summary>
    public static class QuaternionExtensions
    {
        /// <summary>
        /// The rotation about the same axis by the angle times scale.
        /// </summary>
        public static Quaternion ScaleAngle(this Quaternion rotation, float scale)
        {
            float lAngle;
            Vector3 lAxis;
            rotation.ToAngleAxis(out lAngle, out lAxis);
            return Quaternion.AngleAxis(lAngle * scale, lAxis);
        }
    }
}
