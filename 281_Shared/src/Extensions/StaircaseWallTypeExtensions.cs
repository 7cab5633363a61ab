/*
 * Converts a StaircaseWallType into localized text from RS for the wall kinds listed; other values
 * display as their member name.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class StaircaseWallTypeExtensions
    {
        public static string DisplayString(this StaircaseWallType type)
        {
            // Only these four wall types get localized text.
            switch (type)
            {
                case StaircaseWallType.FULL:
                    return RS.SKPROP_FULL;
                case StaircaseWallType.MISSING_END_TO_END:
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
