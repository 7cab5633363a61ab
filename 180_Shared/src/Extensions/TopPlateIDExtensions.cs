/*
 * Shows TopPlateID ONE and TWO as the localized NUMBER_ONE and NUMBER_TWO texts. Other values fall
 * back to their enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class TopPlateIDExtensions
    {
        public static string DisplayString(this TopPlateID id) {
            switch (id) {
                case TopPlateID.ONE:
                    return RS.NUMBER_ONE;
                case TopPlateID.TWO:
                    return RS.NUMBER_TWO;
                default:
                    return id.ToString();
            }
        }
    }
}
