namespace cytaVio.zView
{
    using UnityEngine;

    /// <summary>
    /// The viewport frame script will transform the current game object to
    /// the size and position of the view-port of the artifical stage.
    /// </summary>
    /// <remarks>
    /// This class is mostly useful for aligning objects to the artificial stage.
    /// </remarks>
    public class ViewportFrame : MonoBehaviour
    {
        /// <summary>
        /// The cytaVio core component.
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
            // align local frame to world-space frame of the viewport

            this.transform.FromMatrix4x4(this.zsCore.FindViewportFrame());

            // rescale this object to the size of the viewport
            // so that children objects can lay nicely on top of it

            Vector3 localScale = this.transform.localScale;
            // This and the call above need a ZSCore found at Start. Without one, zsCore is null
            // and every Update throws.
            Vector2 viewportSize = this.zsCore.FindViewportSize();

            // Only x and y are scaled; z keeps the matrix's scale. Example: a viewport of (0.5,
            // 0.3) makes a unit child span it exactly.
            localScale.x *= viewportSize.x;
            localScale.y *= viewportSize.y;
            this.transform.localScale = localScale;
        }
    }
}
