using UnityEngine;

namespace cytaVio.UI
{
    /// <summary>
    /// What the host's input tells a control about the pointer.
    /// </summary>
    public class PointerMessage
    {
        /// <summary>The pointer in the control's own frame, with the origin at its center.</summary>
        public Vector3 PositionLocal;
    }
}
