namespace cytaVio.zView
{
    using UnityEngine;

    /// <summary>
    /// The projection surface frame script will transform the current game
    /// object to the size and position of the projection surface of the artifical
    /// stage.
    /// </summary>
    /// <remarks>
    /// This class is mostly useful for ui coordinate mapping as well as for
    /// aligning objects to the artificial stage.
    /// </remarks>
    public class ProjectionSurfaceFrame : MonoBehaviour
    {
        /// <summary>
        /// The ZSCore instance.
        /// </summary>
        private ZSCore zsCore;

        /// <summary>
        /// Called one time before any Update.
        /// </summary>
        private void Start()
        {
            // find the ZSCore

            this.zsCore = FindObjectOfType(typeof(ZSCore)) as ZSCore;
        }

        /// <summary>
        /// Called once per frame.
        /// </summary>
        private void Update()
        {
            // align local frame to world-space frame of the projection surface

            this.transform.FromMatrix4x4(this.zsCore.FindProjectionSurfaceFrame());

            // rescale this object to the size of the projection surface
            // so that children objects can lay nicely on top of it

            Vector3 localScale = this.transform.localScale;
            // This and the call above need a ZSCore found at Start. Without one, zsCore is null
            // and every Update throws.
            Vector2 projectionSurfaceSize = this.zsCore.FindProjectionSurfaceSize();

            // Only x and y are scaled; z keeps the matrix's scale. Example: a size of (0.5, 0.3)
            // makes a unit quad child span 0.5 by 0.3, covering the surface.
            localScale.x *= projectionSurfaceSize.x;
            localScale.y *= projectionSurfaceSize.y;
            this.transform.localScale = localScale;
        }
    }
}
