/*
 * Labels a top plate count with localized number strings: OneTopPlate becomes RS.NUMBER_ONE,
 * TwoTopPlate becomes RS.NUMBER_TWO, and other values show their enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class TopPlateIDExtensions
    {
        public static string DisplayString(this TopPlateID id)
        {
            switch (id)
            {
                case TopPlateID.OneTopPlate:
                    return RS.NUMBER_ONE;
                case TopPlateID.TwoTopPlate:
                    return RS.NUMBER_TWO;
                default:
                    return id.ToString();
            }
        }
    }
}
