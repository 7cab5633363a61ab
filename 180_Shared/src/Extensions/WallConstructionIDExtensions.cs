/*
 * Maps WallConstructionID values to localized RS display text. CM_MULT uses an XC_ resource and
 * the listed materials use YES_ resources; other values show their enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WallConstructionIDExtensions
    {
        public static string DisplayString(this WallConstructionID id) {
            switch (id) {
                case WallConstructionID.CM_MULT:
                    return RS.XC_CM_MULT;
                case WallConstructionID.NONE:
                    return RS.NONE;
                // FRAMED shares YES_FRAMED with StaircaseFramingConstructionType.FRAMING, so
                // editing that resource changes both.
                case WallConstructionID.FRAMED:
                    return RS.YES_FRAMED;
                case WallConstructionID.CONCRETE:
                    return RS.YES_CONCRETE;
                case WallConstructionID.CMU:
                    return RS.YES_CMU;
                case WallConstructionID.CAVITY:
                    return RS.YES_CAVITY;
                default:
                    return id.ToString();
            }
        }
    }
}
