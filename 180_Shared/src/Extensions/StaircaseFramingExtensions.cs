/*
 * Gives display text for StaircaseFramingConstructionType. NONE and FRAMING map to RS resources,
 * with FRAMING showing the YES_FRAMED text. Other values show their enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class StaircaseFramingExtensions
    {
        public static string DisplayString(this StaircaseFramingConstructionType type) {
            switch (type) {
                case StaircaseFramingConstructionType.NONE:
                    return RS.NONE;
                case StaircaseFramingConstructionType.FRAMING:
                    return RS.YES_FRAMED;
                default:
                    return type.ToString();
            }
        }
    }
}
