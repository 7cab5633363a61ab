/*
 * Maps the four listed StaircaseWallType values to localized RS text for display. Values not
 * listed show their enum name.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class StaircaseWallTypeExtensions
    {
        public static string DisplayString(this StaircaseWallType type) {
            switch (type) {
                case StaircaseWallType.FULL:
                    return RS.SKPROP_FULL;
                case StaircaseWallType.END_TO_END:
                    // END_TO_END uses a SKPROPDEF_ resource, while the other cases use SKPROP_
                    // ones.
                    return RS.SKPROPDEF_MISSING_END_TO_END;
                case StaircaseWallType.MISSING_ABOVE_STAIRS:
                    return RS.SKPROP_MISSING_ABOVE_STAIRS;
                case StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS:
                    return RS.SKPROP_PARTIAL_MISSING_ABOVE_STAIRS;
                default:
                    return type.ToString();
            }
        }
    }
}
