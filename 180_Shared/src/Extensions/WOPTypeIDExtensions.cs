/*
 * Gives display text for WOPTypeID. NONE uses the shared NONE resource, WINDOW and DOOR use
 * SKETCH_ resources and STANDARD an SKT_ one. Any other value shows its enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WOPTypeIDExtensions
    {
        public static string DisplayString(this WOPTypeID id) {
            switch (id) {
                case WOPTypeID.NONE:
                    return RS.NONE;
                case WOPTypeID.STANDARD:
                    return RS.SKT_WOP_STANDARD;
                case WOPTypeID.WINDOW:
                    return RS.SKETCH_WINDOW;
                case WOPTypeID.DOOR:
                    return RS.SKETCH_DOOR;
                default:
                    return id.ToString();
            }
        }
    }
}
