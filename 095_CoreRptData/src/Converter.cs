using System;
using System.Drawing;

namespace Core.Rpt.Data
{
	/// <summary>
	/// Converter is a library of conversion utilities. It contains methods 
	/// to convert distances(inches, pixels) or colors into strings; etc.
	/// </summary>
	public class Converter
	{
		#region constants
		//constants
		internal const int PIXELS_PER_INCH = 96;
		internal const int POINTS_PER_INCH = 72;
		internal const int TWIPS_PER_POINT = 20;
		internal const int EMU_UNITS_PER_INCH = 914400;
		internal const float MM_PER_INCH = 25.4f;
		/// <summary>
		/// Lines and spaces convert to inches through these fixed densities, not through the font.
		/// </summary>
		internal const float LINES_PER_INCH = 6.909091f;
		internal const float SPACES_PER_INCH = 9.3f;
		#endregion

		#region static variables
		//static variables
		private static ColorConverter _cc = new ColorConverter();
		#endregion

		#region color conversions

		/// <summary>
		/// A method to convert inches to pixels.
		/// </summary>
		public static float InchToPixels(float inch)
		{
			return inch * (float)PIXELS_PER_INCH;
		}

		/// <summary>
		/// This method converts
		/// inches to points.
		/// </summary>
		public static float InchesToPoints(float inches )
		{
			return inches * (float)POINTS_PER_INCH;
		}

		/// <summary>
		/// Use this method to convert inches to twips.
		/// </summary>
		public static Int32 InchesToTwips(float inches )
		{
			// Truncates toward zero: 1 inch is 72 * 20 = 1440 twips, and 0.5 inch is 720.
			return (Int32)(inches * (float)POINTS_PER_INCH * (float)TWIPS_PER_POINT );
		}

		/// <summary>
		/// A method to convert inches to EMU units.
		/// </summary>
		public static float InchesToEMUs(float inches )
		{
			return inches * (float)EMU_UNITS_PER_INCH;
		}

		/// <summary>
		/// A method to convert pixels to Inches.
		/// </summary>
		public static float PixelsToInch(float pixels)
		{
			return pixels/(float)PIXELS_PER_INCH;
		}

		/// <summary>
		/// A method to convert Pixels to Twips.
		/// </summary>
		public static float PixelsToTwips(float pixels)
		{
			// 96 pixels make 1440 twips, so one pixel is 15 twips.
			return (pixels/(float)PIXELS_PER_INCH)*(float)POINTS_PER_INCH*(float)TWIPS_PER_POINT;
		}

		/// <summary>
		/// A method to convert pixels to points
		/// </summary>
		public static float PixelsToPoints( float pixels )
		{
			return InchesToPoints( PixelsToInch(pixels) );
		}

		/// <summary>
		/// A method to convert point to inch
		/// </summary>
		public static float PointsToInches(float points)
		{
			return points/(float)POINTS_PER_INCH;
		}

		/// <summary>
		/// A method to convert a color to hex value
		/// </summary>
		public static string ColorToHex(Color actColor, bool includePound)
		{
			// Alpha is dropped. Each channel is padded to two lowercase digits: R=255, G=8, B=0
			// gives "ff0800".
			string str = IntToHex((int) actColor.R,2) + 
				IntToHex((int) actColor.G,2) + 
				IntToHex((int) actColor.B,2);

			if(includePound)str = "#" + str;

			return str;
		}

		/// <summary>
		/// Converts a color value into an int
		/// </summary>
		public static int ColorToInt(Color color)
		{
			string hexval;
			int	intval;

			hexval = ColorToHex(color, false);

			// Gives 0xRRGGBB with alpha lost; white gives 16777215.
			intval = Convert.ToInt32(hexval, 16);

			return intval;
		}

		/// <summary>
		/// A method to convert hex value to color
		/// </summary>
		public static Color HexToColor(string hexValue)
		{
			// A null or unparseable value returns Transparent instead of throwing.
			try
			{
				return (Color)_cc.ConvertFromString("0x" + hexValue.ToUpper()); 
			}
			catch
			{
				return Color.Transparent;
			}
		}

		/// <summary>
		/// A method to convert integer to hexadecimal
		/// </summary>
		public static string IntToHex(int hexint)
		{
			return Convert.ToString(hexint,16);
		}

		/// <summary>
		/// A method to convert byte to hex
		/// </summary>
		public static string ByteToHex(byte toConvert)
		{
			// Unlike IntToHex, this produces uppercase digits and always exactly two: 171 gives
			// "AB".
			int i = toConvert / 16;
			int j = toConvert % 16;

			char c;

			if (i < 10)
			{
				c = (char)('0' + i);
			}
			else
			{
				c = (char)('A' + (i - 10));
			}

			char c2;

			if (j < 10)
			{
				c2 = (char)('0' + j);
			}
			else
			{
				c2 = (char)('A' + (j - 10));
			}

			string str = c.ToString() + c2;

			return str;
		}

		/// <summary>
		/// A method to convert integer to hex
		/// </summary>
		public static string IntToHex(int hexint , int length)
		{
			// Pads on the left with zeros but never truncates: (5, 2) gives "05", and (300, 2)
			// gives "12c".
			string retStr = Converter.IntToHex(hexint);
			int i = length - retStr.Length;
			if(i>0)
			{
				return new string('0',i) + retStr;
			}

			return retStr;
		}
		#endregion

		#region MMconversions

		public static float InchesToMM(float inchValue)
		{
			return inchValue * MM_PER_INCH;
		}

		public static float PixelsToMM(float pixelValue)
		{
			float f2 = PixelsToInch(pixelValue);

			return InchesToMM(f2);
		}

		public static float MMtoPixels(float mmValue)
		{
			float f2 = mmValue/MM_PER_INCH;

			return InchToPixels(f2);
		}

		public static float MMToInches(float mmValue)
		{
			return mmValue/MM_PER_INCH;
		}

		public static float PointsToMM(float pointValue)
		{
			float f2 = pointValue / POINTS_PER_INCH;

			return InchesToMM(f2);
		}
		#endregion
		#region LinesAndSpaces
		public static int InchesToLines(float inchValue)
		{
			// Any partial line counts as a whole one, so the result is rounded up.
			return (int) Math.Ceiling(inchValue*LINES_PER_INCH);
		}

		public static int InchesToSpaces(float inchValue)
		{
			return (int) Math.Ceiling(inchValue*SPACES_PER_INCH);
		}

		public static float LinesToInches(int lines)
		{
			return lines/LINES_PER_INCH;
		}

		public static float SpacesToInches(int spaces)
		{
			return (float) Math.Ceiling(spaces/SPACES_PER_INCH);
		}

		public static int PixelsToSpaces(float pixelValue)
		{
			float f2 = PixelsToInch(pixelValue);

			return InchesToSpaces(f2);
		}

		public static int PixelsToLines(float pixelValue)
		{
			float f2 = PixelsToInch(pixelValue);

			return InchesToLines(f2);
		}
		#endregion
		#region cm conversions
		public static float InchesToCM(float inchValue)
		{
			return InchesToMM(inchValue)/10;
		}

		public static float CMToInches(float cmValue)
		{
			return MMToInches(cmValue*10);
		}
		#endregion

	}
}
