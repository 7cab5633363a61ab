/*
 * Returns the localized label for a footing construction setting, with NotSet, No and Yes each
 * getting their own string.
 */
using Shared.Res;
using Sketch.CoreEnumerations;

namespace Shared.Extensions
{
    public static class FootingConstructionIDExtensions
    {
        public static string DisplayString(this FootingConstructionID id)
        {
            switch(id)
            {
                // NotSet shares its label with FenceConstructionID.NotSet.
                case FootingConstructionID.NotSet :      return RS.XC_CM_MULT;
                case FootingConstructionID.No:     return RS.NONE;
                case FootingConstructionID.Yes:    return RS.YES;
                default: return id.ToString();
            }
        }
    }
}
