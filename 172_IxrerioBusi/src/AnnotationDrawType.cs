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
        ImageLayer
    }
}
