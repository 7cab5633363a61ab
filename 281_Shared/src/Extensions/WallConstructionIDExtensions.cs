/*
 * Maps a WallConstructionID to a localized construction label from RS; unlisted values show their
 * enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WallConstructionIDExtensions
    {
        public static string DisplayString(this WallConstructionID id)
        {
            switch (id)
            {
                // DefaultConstruction is shown with RS.XC_CM_MULT, not a key named after default
                // construction.
                case WallConstructionID.DefaultConstruction: return RS.XC_CM_MULT;
                case WallConstructionID.NoConstruction: return RS.NONE;
                case WallConstructionID.IsFramed: return RS.YES_FRAMED;
                case WallConstructionID.IsConcrete: return RS.YES_CONCRETE;
                case WallConstructionID.IsCMU: return RS.YES_CMU;
                case WallConstructionID.IsCavity: return RS.YES_CAVITY;
                default: return id.ToString();
            }
        }
    }
}
