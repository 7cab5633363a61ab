/*
 * Draw a shape with nothing, outline only, fill only, or both.
 */
namespace Sketch.Sys
{
    public enum RenderFillType
    {
        RFT_NONE,
        RFT_OUTLINE,
        RFT_FILL,
        RFT_BOTH
    }
}
