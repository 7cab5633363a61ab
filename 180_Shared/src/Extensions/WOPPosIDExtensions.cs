/*
 * Maps WOPPosID STANDARD, END_TO_END, MISSING_ABOVE_STAIR and MISSING_BELOW_STAIR to their
 * localized WOP_POS_ resource texts for display. Any other value shows its enum name through
 * ToString.
 */
using Shared.Res;
using Sketch.Sys;

namespace Shared.Extensions
{
    public static class WOPPosIDExtensions
    {
        public static string DisplayString(this WOPPosID id) {
            switch (id) {
                case WOPPosID.STANDARD:
                    return RS.WOP_POS_STANDARD;
                case WOPPosID.END_TO_END:
                    return RS.WOP_POS_END_TO_END;
                case WOPPosID.MISSING_ABOVE_STAIR:
                    return RS.WOP_POS_MISSING_ABOVE_STAIR;
                case WOPPosID.MISSING_BELOW_STAIR:
                    return RS.WOP_POS_MISSING_BELOW_STAIR;
                default:
                    return id.ToString();
            }
        }
    }
}
