/*
 * Whether something lies above or below a level, with UI names.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
    public enum RELATION_TO_LEVEL
    {
        [UiName("SKPROPDEF_RELATION_ABOVE")]
        ABOVE,

        [UiName("SKPROPDEF_RELATION_BELOW")]
        BELOW,
    }
}
