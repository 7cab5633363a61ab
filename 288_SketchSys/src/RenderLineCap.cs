/*
 * Plain caps take 0 to 3 and anchor caps 0x10 to 0x14. CUSTOM is 0xF0, and ANCHOR_MASK, 0xFF,
 * covers every value above.
 */
namespace Sketch.Sys
{
    public enum RenderLineCap
    {
        FLAT = 0,
        SQUARE = 1,
        ROUND = 2,
        TRIANGLE = 3,
        
        NO_ANCHOR = 0x10,
        SQUARE_ANCHOR = 0x11,
        ROUND_ANCHOR = 0x12,
        DIAMOND_ANCHOR = 0x13,
        ARROW_ANCHOR = 0x14,
        CUSTOM = 0xF0,
        ANCHOR_MASK = 0xFF
    }
}
