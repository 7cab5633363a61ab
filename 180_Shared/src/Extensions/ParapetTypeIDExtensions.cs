/*
 * Converts a ParapetTypeID to display text. NONE reuses the general RS.NONE string rather than a
 * parapet-specific entry, and unlisted values fall back to the enum name.
 */
using Shared.Res;
using Sketch.Interface;

namespace Shared.Extensions
{
    public static class ParapetTypeIDExtensions
    {
        public static string DisplayString(this ParapetTypeID id)
        {
            switch (id)
            {
                case ParapetTypeID.NONE:                   return RS.NONE;
                case ParapetTypeID.MANUAL:                 return RS.PARAPET_TYPE_MANUAL;
                case ParapetTypeID.ROOF_CONTOUR:            return RS.PARAPET_TYPE_ROOF_CONTOUR;
            }

            return id.ToString();
        }
    }
}
