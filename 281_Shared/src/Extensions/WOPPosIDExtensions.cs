/*
 * Converts a WOPPosID into localized RS text for its four named positions; other values display as
 * their enum member name.
 */
using Sketch.Sys;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WOPPosIDExtensions
    {
        public static string DisplayString(this WOPPosID id)
        {
            switch (id)
            {
                case WOPPosID.Standard: return RS.WOP_POS_STANDARD;
                case WOPPosID.EndToEnd: return RS.WOP_POS_END_TO_END;
                case WOPPosID.MissingAboveStair: return RS.WOP_POS_MISSING_ABOVE_STAIR;
                case WOPPosID.MissingBelowStair: return RS.WOP_POS_MISSING_BELOW_STAIR;
                default: return id.ToString();
            }
        }
    }
}
