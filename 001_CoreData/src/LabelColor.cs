/*
 * Maps a color enum value to its localized palette name from the resource strings.
 */
using Core.Data.Res;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public static class LabelColor
	{
		public static string ColorEnumToDisplay(ColorEnum color)
		{
			switch (color)
			{
				case ColorEnum.Green: return RS.COLOR_PALETTE_GREEN;
				case ColorEnum.Blue: return RS.COLOR_PALETTE_BLUE;
				case ColorEnum.Yellow: return RS.COLOR_PALETTE_YELLOW;
				case ColorEnum.Purple: return RS.COLOR_PALETTE_PURPLE;
				case ColorEnum.Brown: return RS.COLOR_PALETTE_BROWN;
				case ColorEnum.Red: return RS.COLOR_PALETTE_RED;
				// Any value not listed above, including unknown ones, shows as the "none" palette
				// entry.
				default: return RS.COLOR_PALETTE_NONE;
			}
		}
	}
}
