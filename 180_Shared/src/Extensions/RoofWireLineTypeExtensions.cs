/*
 * Maps RoofWireLineType values, from NONE through STEP_FLASHING, to localized RS text for display.
 * Values not listed fall back to their enum name.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class RoofWireLineTypeExtensions
    {
        public static string DisplayString(this RoofWireLineType type) {
            switch (type) {
                case RoofWireLineType.NONE:
                    return RS.NONE;
				case RoofWireLineType.EDGE:
					return RS.EDGE;
				case RoofWireLineType.VALLEY:
                    return RS.VALLEY;
                case RoofWireLineType.RIDGE:
                    return RS.RIDGE;
				case RoofWireLineType.HIP_RIDGE:
                    return RS.HIP_RIDGE;
				case RoofWireLineType.FLASHING:
                    return RS.FLASHING;
                case RoofWireLineType.STEP_FLASHING:
                    return RS.STEP_FLASHING;
                default:
                    // ToString gives the member name, or the number when the value matches no
                    // named member.
                    return type.ToString();
            }
        }
    }
}
