/*
 * Maps a status flag value to a four-byte colour ordered alpha, red, green, blue, for use by
 * status indicators.
 */
using System.Drawing;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public static class StatusIndicatorColor
    {
        /// <summary>
        /// Flags are tested in a fixed order and the first set flag wins. A value with both
        /// Distributed and ZeroTotal yields the Distributed bytes, because that test comes first.
        /// Every call returns a fresh array.
        /// </summary>
        [NotNull]
		public static byte[] EnumToColorValue(StatusColorEnum color)
		{
            if (color.HasFlag(StatusColorEnum.AdditionalInformationRequested))
                return new byte[] { Color.Red.A, Color.Red.R, Color.Red.G, Color.Red.B };
            if (color.HasFlag(StatusColorEnum.Distributed))
                return new byte[] { Color.Black.A, Color.Black.R, Color.Black.G, Color.Black.B };
            if (color.HasFlag(StatusColorEnum.ZeroTotal))
                return new byte[] { Color.Yellow.A, Color.Yellow.R, Color.Yellow.G, Color.Yellow.B };
            // The remaining entries build colours from explicit components, each fully opaque with
            // alpha 255.
            if (color.HasFlag(StatusColorEnum.Uncategorized))
                return new byte[]{ Color.FromArgb(255, 0, 0, 255).A, Color.FromArgb(255, 0, 0, 255).R, Color.FromArgb(255, 0, 0, 255).G, Color.FromArgb(255, 0, 0, 255).B };
            if (color.HasFlag(StatusColorEnum.Custom1))
                return new byte[] { Color.FromArgb(255, 255, 106,    0).A, Color.FromArgb(255, 255, 106,    0).R, Color.FromArgb(255, 255, 106,    0).G, Color.FromArgb(255, 255, 106,    0).B };
            if (color.HasFlag(StatusColorEnum.Custom2))
                return new byte[] { Color.FromArgb(255,   0, 255,   33).A, Color.FromArgb(255,   0, 255,   33).R, Color.FromArgb(255,   0, 255,   33).G, Color.FromArgb(255,   0, 255,   33).B };
            if (color.HasFlag(StatusColorEnum.Custom3))
                return new byte[] { Color.FromArgb(255, 255,   0, 220).A, Color.FromArgb(255, 255,   0, 220).R, Color.FromArgb(255, 255,   0, 220).G, Color.FromArgb(255, 255,   0, 220).B };
            if (color.HasFlag(StatusColorEnum.Custom4))
                return new byte[] { Color.FromArgb(255, 127,  51,    0).A, Color.FromArgb(255, 127,  51,    0).R, Color.FromArgb(255, 127,  51,    0).G, Color.FromArgb(255, 127,  51,    0).B };
            // Reached when none of the tested flags is set, and returns the White colour's bytes.
            return new byte[] { Color.White.A, Color.White.R, Color.White.G, Color.White.B };
        }
    }
}
