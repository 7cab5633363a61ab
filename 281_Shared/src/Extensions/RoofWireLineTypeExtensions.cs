/*
 * Gives the localized label for each roof wire line type from RS, falling back to the enum
 * member's name for unlisted values.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class RoofWireLineTypeExtensions
    {
        public static string DisplayString(this RoofWireLineType type)
        {
            switch (type)
            {
                // None has its own case, so it shows as RS.NONE rather than as the enum name.
                case RoofWireLineType.None:
                    return RS.NONE;
                case RoofWireLineType.Edge:
                    return RS.EDGE;
                case RoofWireLineType.Valley:
                    return RS.VALLEY;
                case RoofWireLineType.Ridge:
                    return RS.RIDGE;
                case RoofWireLineType.HipRidge:
                    return RS.HIP_RIDGE;
                case RoofWireLineType.Flashing:
                    return RS.FLASHING;
                case RoofWireLineType.StepFlashing:
                    return RS.STEP_FLASHING;
                default:
                    return type.ToString();
            }
        }
    }
}
