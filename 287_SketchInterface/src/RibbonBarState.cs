namespace Sketch.Interface
{
    /// <summary>
    /// Numeric values are explicit, so stored states stay valid if members are reordered.
    /// </summary>
    public enum RibbonBarState
    {
        Expanded = 0,
        Condensed = 1,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        Draw = 2,
    }
}
