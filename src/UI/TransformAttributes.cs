using UnityEngine;

namespace cytaVio.UI
{
    /// <summary>
    /// How a control is moved and turned from the place its parent's layout gives it.
    /// </summary>
    public class TransformAttributes
    {
        /// <summary>The offset added to the place given by the layout.</summary>
        public Vector3 Translation;

        /// <summary>The rotation of the control.</summary>
        public Quaternion Rotation = Quaternion.identity;

        /// <summary>The point the control turns about.</summary>
        public Vector3 RotationOrigin;
    }
}
