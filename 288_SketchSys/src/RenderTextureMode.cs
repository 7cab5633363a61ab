namespace Sketch.Sys
{
    /// <summary>
    /// How a texture is combined with the base colour.
    /// </summary>
    public enum RenderTextureMode
    {
        RTM_DECAL = 0,
        RTM_MODULATE = 1,
        RTM_BLEND = 2,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        WOOD
    }
}
