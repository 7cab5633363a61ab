/*
 * Maps each listed WOPShapeID, from RECT through CUSTOM, to its own localized SKT_WSH_ resource
 * text for display.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WOPShapeIDExtensions
    {
        public static string DisplayString(this WOPShapeID id) {
            switch (id) {
                case WOPShapeID.RECT:
                    return RS.SKT_WSH_RECT;
                case WOPShapeID.FLAT_ARCH:
                    return RS.SKT_WSH_FLAT_ARCH;
                case WOPShapeID.ROUND_ARCH:
                    return RS.SKT_WSH_ROUND_ARCH;
                case WOPShapeID.ROUND:
                    return RS.SKT_WSH_ROUND;
                case WOPShapeID.OCTAGON:
                    return RS.SKT_WSH_OCTAGON;
                case WOPShapeID.TRAPEZOID:
                    return RS.SKT_WSH_TRAPEZOID;
                case WOPShapeID.TRIANGLE:
                    return RS.SKT_WSH_TRIANGLE;
                case WOPShapeID.CUSTOM:
                    return RS.SKT_WSH_CUSTOM;
                default:
                    // Values outside the eight listed show the enum member name, or the number if
                    // no member matches.
                    return id.ToString();
            }
        }
    }
}
