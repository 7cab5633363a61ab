using Core.Sys;
using Core.Data.Res;

namespace Core.Data
{
	/// <summary>
    /// Static class to define color codes assigned to the claim file status
    /// indicators used on Home View.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	static public class StatusIndicatorColor
    {
        /// <summary>
        /// Set of color assignments of colors to the indicator flags
        /// </summary>
        /// <param name="color">The color to look up, specified as an
        /// enumeration of status indicator flags.</param>
        /// <returns>The RGBA encoding of the color</returns>
        [NotNull]
        static public byte[] EnumToColorValue(StatusColorEnum color)
        {
            // HasFlag checks run in this fixed order, so when a value combines several flags the
            // earliest match wins. For example, Distributed together with ZeroTotal gives Black.
            if (color.HasFlag(StatusColorEnum.AdditionalInformationRequested))
            {
                return new byte[] {0xFF, 0x00, 0x26, 0xFF};  // Blue
            }
            if (color.HasFlag(StatusColorEnum.Distributed))
            {
                return new byte[] {0xFF, 0x00, 0x00, 0x00};  // Black
            }
            if (color.HasFlag(StatusColorEnum.ZeroTotal))
            {
                return new byte[] {0xFF, 0xFF, 0x00, 0x00};  // Red
            }
            if (color.HasFlag(StatusColorEnum.Uncategorized))
            {
                return new byte[] {0xFF, 0x00, 0xFF, 0xFF};  // Violet
            }
            if (color.HasFlag(StatusColorEnum.Custom1))
            {
                return new byte[] {0xFF, 0xFF, 0x6A, 0x00};  // Chocolate
            }
            if (color.HasFlag(StatusColorEnum.Custom2))
            {
                return new byte[] {0xFF, 0x00, 0xFF, 0x21};  // Slim Green
            }
            if (color.HasFlag(StatusColorEnum.Custom3))
            {
                return new byte[] {0xFF, 0xFF, 0x00, 0xDC};  // Crimson
            }
            if (color.HasFlag(StatusColorEnum.Custom4))
            {
                return new byte[] {0xFF, 0x7F, 0x33, 0x00};  // Copper
            }
            // When no listed flag is set, the result is this value with a first byte of 0x00,
            // unlike every flag colour, which starts with 0xFF.
            return new byte[] {0x00, 0xFF, 0xFF, 0xFF};  // White
        }
	}
}
