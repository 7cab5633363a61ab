/*
 * Maps each parapet type (none, manual or roof-contour) to its localized label, and falls back to
 * the enum name for unlisted values.
 */
using Shared.Res;
using Sketch.Interface;


namespace Shared.Extensions
{
    public static class ParapetTypeIDExtensions
    {
        public static string DisplayString(this ParapetTypeID id)
        {
            switch(id)
            {
                case ParapetTypeID.None:    return RS.NONE;
                case ParapetTypeID.Manual:  return RS.PARAPET_TYPE_MANUAL;
                case ParapetTypeID.Contour: return RS.PARAPET_TYPE_ROOF_CONTOUR;
                default: return id.ToString();
            }
        }
    }
}
