namespace Sketch.Sys.Extras
{
    /// <summary>
    /// Fill alpha values of the render engines (RenderEngine._fillAlpha, Primitive.FillAlpha;
    /// 255 is opaque, 0 fully transparent).
    /// </summary>
    public enum SktAlphas
    {
        ALPHA_OPAQUE = 255
    }
}
