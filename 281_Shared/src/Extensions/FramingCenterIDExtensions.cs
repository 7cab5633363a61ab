/*
 * Turns a framing spacing choice into its localized label for display. The cases cover None,
 * Custom and ten numeric spacings, and anything unmatched shows its enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FramingCenterIDExtensions
    {
        public static string DisplayString(this FramingCenterID id)
        {
            switch(id)
            {
                case FramingCenterID.None: return RS.NONE;
                case FramingCenterID.Twelve: return RS.FFC_TWELVE;
                case FramingCenterID.Sixteen: return RS.FFC_SIXTEEN;
                case FramingCenterID.TwentyNine: return RS.FFC_NINETEEN_TWO;
                case FramingCenterID.Twentyfour: return RS.FFC_TWENTIFOUR;
                case FramingCenterID.Thirtysix: return RS.FFC_THIRTY_SIX;
                case FramingCenterID.FourtyEight: return RS.FFC_FOURTY_EIGHT;
                case FramingCenterID.Four: return RS.FFC_FOUR;
                case FramingCenterID.Six: return RS.FFC_SIX;
                case FramingCenterID.Eight: return RS.FFC_EIGHT;
                case FramingCenterID.Ten: return RS.FFC_TEN;
                // Custom gets a fixed label, because the mapping reads no spacing value of its
                // own.
                case FramingCenterID.Custom: return RS.FFC_CUSTOM;
                // A value cast from an integer that matches no member prints as the number.
                default: return id.ToString();
            }
        }
    }
}
