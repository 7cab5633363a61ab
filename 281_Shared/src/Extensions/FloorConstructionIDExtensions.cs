/*
 * Translates each floor construction choice into a localized label for option lists. Values with
 * no case return their enum name.
 */
using Shared.Res;
using Sketch.CoreEnumerations;

namespace Shared.Extensions
{
    public static class FloorConstructionIDExtensions
    {
        public static string DisplayString(this FloorConstructionID id)
        {
            switch (id)
            {
                // None reuses the shared NONE string rather than a floor-specific one.
                case FloorConstructionID.None:     return RS.NONE;
                case FloorConstructionID.Framed:    return RS.YES_FRAMED;
                case FloorConstructionID.Concrete:    return RS.YES_CONCRETE;
                case FloorConstructionID.CastBeam: return RS.YES_CASTBEAM;
                default: return id.ToString();
            }
        }
    }
}
