// Stand-in for ZSCore, the stereo display device's core component, which can't be had here. It talks
// to no device: each Find method returns the public field of its name, which the host sets.
using UnityEngine;

public class ZSCore : MonoBehaviour
{
    public Matrix4x4 ProjectionSurfaceFrame;
    public Vector2 ProjectionSurfaceSize;
    public Matrix4x4 ViewportFrame;
    public Vector2 ViewportSize;

    public Matrix4x4 FindProjectionSurfaceFrame() { return ProjectionSurfaceFrame; }
    public Vector2 FindProjectionSurfaceSize() { return ProjectionSurfaceSize; }
    public Matrix4x4 FindViewportFrame() { return ViewportFrame; }
    public Vector2 FindViewportSize() { return ViewportSize; }
}
