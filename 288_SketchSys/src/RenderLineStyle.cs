namespace Sketch.Sys
{
    /// <summary>
    /// Dash patterns for drawn lines.
    /// </summary>
    public enum RenderLineStyle
    {
        RLS_SOLID = 0,
        RLS_DASH = 1,
        RLS_DOT = 2,
        RLS_DASHDOT = 3,
        RLS_DASHDOTDOT = 4,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        Thicker
    }
}
