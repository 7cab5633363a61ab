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
        Full
    }
}
