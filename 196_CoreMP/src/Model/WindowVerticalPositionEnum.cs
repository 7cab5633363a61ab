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
        Bottom
    }
}
