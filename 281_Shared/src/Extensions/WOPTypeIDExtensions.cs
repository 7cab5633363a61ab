/*
 * Gives display text for a WOPTypeID; unlike the other extension classes here, RS resolves from
 * the Jalterel.Core.ResourceStrings.Data namespace rather than Shared.Res.
 */
using Sketch.CoreEnumerations;
using Jalterel.Core.ResourceStrings.Data;

namespace Shared.Extensions
{
    public static class WOPTypeIDExtensions
    {
        public static string DisplayString(this WOPTypeID id)
        {
            switch (id)
            {
                case WOPTypeID.None:   return RS.NONE;
                case WOPTypeID.StandardSketchWOP: return RS.SKT_WOP_STANDARD;
                case WOPTypeID.SketchWindow:   return RS.SKETCH_WINDOW;
                case WOPTypeID.SketchDoor:   return RS.SKETCH_DOOR;
                default: return id.ToString();
            }
        }
    }
}
