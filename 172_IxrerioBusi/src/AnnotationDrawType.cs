namespace Ixrerio.Busi
{
    /// <summary>
    /// Line is 0, the default, so an unset value reads as Line.
    /// </summary>
    public enum AnnotationDrawType
    {
        Line,
        Arrow,
        Rectangle,
        Ellipse,
        Text,
        Clear,
        ImageLayer,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        NoSelection,
        Hand,
        Delete,
        // Named by 002, which no version of the enum held; added at the end, no number moved.
        Insert,
        Undo
    }
}
