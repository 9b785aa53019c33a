/*
 * Checks that ProjectionSurfaceFrame and ViewportFrame scripts, run through Start and then two
 * Updates, copy a ZSCore's frame into their transform's position and rotation. The expected scales
 * show the frame's scale with x and y multiplied by the matching size and z unchanged. For
 * example, the surface frame's scale (2, 3, 4) with size (0.5, 0.25) gives (1, 0.75, 4).
 */
using cytaVio.zView;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class FrameTests
    {
        private static void AssertFollows(MonoBehaviour frame, Vector3 position, Quaternion rotation, Vector3 scale)
        {
            frame.SendMessage("Start");
            // A second Update must give the same transform as the first, so a result built on the
            // previous frame's values fails here.
            frame.SendMessage("Update");
            frame.SendMessage("Update");

            AssertNear(position, frame.transform.position);
            // The rotations are compared by where they send a sample vector, because q and -q are
            // the same rotation but have opposite components.
            AssertNear(rotation * new Vector3(1, 2, 3), frame.transform.rotation * new Vector3(1, 2, 3));
            AssertNear(scale, frame.transform.localScale);
        }

        [Fact]
        public void FramesTakeTheCoreFramesScaledBySize()
        {
            var lSurfaceRotation = Quaternion.AngleAxis(30, Vector3.up);
            var lViewportRotation = Quaternion.AngleAxis(45, Vector3.right);
            // The core is never read through this variable: the MonoBehaviour constructor
            // registers every instance in its static live list, which is how a frame script's
            // FindObjectOfType can reach it.
            var lCore = new ZSCore
            {
                ProjectionSurfaceFrame = Matrix4x4.TRS(new Vector3(1, 2, 3), lSurfaceRotation, new Vector3(2, 3, 4)),
                ProjectionSurfaceSize = new Vector2(0.5f, 0.25f),
                ViewportFrame = Matrix4x4.TRS(new Vector3(-1, 0, 5), lViewportRotation, new Vector3(1, 2, 3)),
                ViewportSize = new Vector2(4, 0.5f),
            };

            AssertFollows(new ProjectionSurfaceFrame(), new Vector3(1, 2, 3), lSurfaceRotation, new Vector3(1, 0.75f, 4));
            // The viewport frame's scale (1, 2, 3) with size (4, 0.5) gives (4, 1, 3).
            AssertFollows(new ViewportFrame(), new Vector3(-1, 0, 5), lViewportRotation, new Vector3(4, 1, 3));
        }
    }
}
