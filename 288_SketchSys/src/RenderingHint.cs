namespace Sketch.Sys
{
    /// <summary>
    /// Tells rendering how much of an item is see-through.
    /// </summary>
    public enum RenderingHint
    {
        Default,
        Semitransparent,
        Opaque
    }
}
