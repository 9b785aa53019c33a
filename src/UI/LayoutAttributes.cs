using UnityEngine;

namespace cytaVio.UI
{
    /// <summary>
    /// How a control asks to be laid out by its parent.
    /// </summary>
    public class LayoutAttributes
    {
        /// <summary>The alignment on each axis: x, y and z.</summary>
        public Alignment[] Alignment = { UI.Alignment.Stretch, UI.Alignment.Stretch, UI.Alignment.Stretch };

        /// <summary>The size of the control. The parent's layout writes the stretched axes.</summary>
        public Vector3 Size;

        /// <summary>The free room kept at the parent's negative edges.</summary>
        public Vector3 MarginsNegative;

        /// <summary>The free room kept at the parent's positive edges.</summary>
        public Vector3 MarginsPositive;
    }
}
