namespace cytaVio.UI
{
    /// <summary>
    /// Where a control is placed inside its parent on one axis.
    /// </summary>
    public enum Alignment
    {
        /// <summary>At the parent's negative edge, keeping its own size.</summary>
        Negative,
        /// <summary>At the parent's center, keeping its own size.</summary>
        Center,
        /// <summary>At the parent's positive edge, keeping its own size.</summary>
        Positive,
        /// <summary>Filling the parent between the margins.</summary>
        Stretch
    }
}
