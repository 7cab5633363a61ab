/*
 * Maps each RoofType to its localized RS display string; any value without a case falls back to
 * the text from ToString.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class RoofTypeExtensions
    {
        public static string DisplayString(this RoofType type)
        {
            switch (type)
            {
                case RoofType.Gable:
                    return RS.GABLE;
                case RoofType.FlatShed:
                    return RS.FLAT_SHED;
                case RoofType.Hip:
                    return RS.HIP;
                case RoofType.PartialHip:
                    return RS.PARTIAL_HIP;
                case RoofType.DutchHip:
                    return RS.DUTCH_HIP;
                case RoofType.Gambrel:
                    return RS.GAMBREL;
                case RoofType.Barrel:
                    return RS.BARREL;
                case RoofType.Manual:
                    return RS.MANUAL;
                case RoofType.Turret:
                    return RS.TURRET;
                case RoofType.HalfHip:
                    return RS.HALF_HIP;
                case RoofType.Custom:
                    return RS.CUSTOM;
                case RoofType.Dimensioned:
                    return RS.DIMENSIONED;
                default:
                    // Unlisted values, including numbers outside the enum, show their ToString
                    // output, which is either the member name or the number itself.
                    return type.ToString();
            }
        }
    }
}
