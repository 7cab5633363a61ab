namespace Sketch.Sys
{
    /// <summary>
    /// Tells rendering how much of an item is see-through.
    /// </summary>
    public enum RenderingHint
    {
        Default,
        Semitransparent,
        Opaque,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        INTERPOLATE
    }
}
