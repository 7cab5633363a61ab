namespace Core.MP.Model
{
    /// <summary>
    /// Vertical window placement, ordered from top to bottom.
    /// </summary>
    public enum WindowVerticalPositionEnum
    {
        Top = 0,
        AboveCenter,
        Center,
        BelowCenter,
        Bottom,
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Middle = Center,
    }
}
