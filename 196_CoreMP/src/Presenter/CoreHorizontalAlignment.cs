namespace Core.MP.Presenter
{
    /// <summary>
    /// Horizontal alignment; Full stretches to the available width.
    /// </summary>
    public enum CoreHorizontalAlignment
    {
        Left = 0,
        Right,
        Center,
        Full,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        Default = 4,
        Stretch = Full,
    }
}
