/*
 * Gives the localized shape name for a WOPShapeID from RS, falling back to the enum member name
 * for values not listed.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WOPShapeIDExtensions
    {
        public static string DisplayString(this WOPShapeID id)
        {
            switch (id)
            {
                // Each of the eight shape IDs, Custom included, reads an SKT_WSH_ resource; only
                // values outside these fall back to ToString.
                case WOPShapeID.Rect:  return RS.SKT_WSH_RECT;
                case WOPShapeID.FlatArch: return RS.SKT_WSH_FLAT_ARCH;
                case WOPShapeID.RoundArch: return RS.SKT_WSH_ROUND_ARCH;
                case WOPShapeID.Round: return RS.SKT_WSH_ROUND;
                case WOPShapeID.Octagon: return RS.SKT_WSH_OCTAGON;
                case WOPShapeID.Trapezoid: return RS.SKT_WSH_TRAPEZOID;
                case WOPShapeID.Triangle: return RS.SKT_WSH_TRIANGLE;
                case WOPShapeID.Custom: return RS.SKT_WSH_CUSTOM;
                default: return id.ToString();
            }
        }
    }
}
