/*
 * Gives the localized label for each fence construction choice, and unknown values fall back to
 * ToString.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FenceConstructionIDExtensions
    {
        public static string DisplayString(this FenceConstructionID id)
        {
            switch(id)
            {
                // NotSet has its own label, which is distinct from the NONE text shown for an
                // explicit No.
                case FenceConstructionID.NotSet :      return RS.XC_CM_MULT;
                case FenceConstructionID.No: return RS.NONE;
                case FenceConstructionID.Yes:      return RS.YES_CONSTRUCTED;
                case FenceConstructionID.Partial:    return RS.YES_CHAINLINK;
                default: return id.ToString();
            }
        }
    }
}
