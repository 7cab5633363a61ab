/*
 * Static helpers that convert between inches, pixels (96 per inch), points (72 per inch), twips,
 * EMUs, millimetres, centimetres and whole counts of lines and spaces. Most conversions go through
 * inches. The class also turns colors into hex strings or Win32 COLORREF values and back, and
 * parses numbers with the invariant culture.
 */
using System;
using System.Drawing;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Report
{
    #region Converter
    public class Converter
    {
        internal const int PIXELS_PER_INCH = 96;
        internal const int POINTS_PER_INCH = 72;
        internal const int TWIPS_PER_POINT = 20;
        internal const int EMU_UNITS_PER_INCH = 914400;
        internal const float MM_PER_INCH = 25.4f;
        internal const float LINES_PER_INCH = 6.909091f;
        internal const float SPACES_PER_INCH = 9.3f;

        #region Converters

        public static float InchToPixels(float inch)
        {
            return inch * PIXELS_PER_INCH;    //Converts inches to pixels (96 pixels per inch)
        }
        public static float InchesToPoints(float inches)
        {
            return (inches * POINTS_PER_INCH);	//Converts inches to points (72 points per inch)
        }
        /// <summary>
        /// The result is truncated toward zero: 1 inch gives 72 × 20 = 1440 twips, and 0.0007 inch
        /// gives 1.008, which becomes 1.
        /// </summary>
        public static int InchesToTwips(float inches)
        {
            return (int)(inches * POINTS_PER_INCH * TWIPS_PER_POINT);	//Converts inches to twips (20 twips per point)
        }
        public static float InchesToEMUs(float inches)
        {
            return (inches * EMU_UNITS_PER_INCH);
        }
        public static float PixelsToInch(float pixels)
        {
            return pixels / PIXELS_PER_INCH;  //Converts from pixels to inches
        }
        /// <summary>
        /// 96 pixels gives 1 × 72 × 20 = 1440 twips, the same as InchesToTwips(1), but the result
        /// here is not truncated.
        /// </summary>
        public static float PixelsToTwips(float pixels)
        {
            return (pixels / PIXELS_PER_INCH) * POINTS_PER_INCH * TWIPS_PER_POINT; //Convert from pixels to twips
        }
        public static float PixelsToPoints(float pixels)
        {
            return InchesToPoints(PixelsToInch(pixels));  //Convert from pixels to points
        }
        public static float PointsToInches(float points)
        {
            return points / POINTS_PER_INCH;	//Converts points to inches (72 points per inch)
        }

        #endregion
        #region Color Converters
        private static ColorConverter _cc = new ColorConverter();
        public static string ColorToHex(Color actColor, bool includePound)
        {
            // Each channel becomes two lowercase hex digits, and alpha is dropped. Color (255, 0,
            // 16) gives "ff0010", or "#ff0010" with the pound sign.
            string hex = IntToHex((int)actColor.R, 2) + IntToHex((int)actColor.G, 2) + IntToHex((int)actColor.B, 2);
            if (includePound)
            {
                hex = "#" + hex;
            }

            return hex;
        }

        /// <summary>
        /// Converts a Color to Win32 COLORREF
        /// </summary>
        public static int ColorToInt(Color color)
        {
            // ColorTranslator.ToWin32 puts red in the low byte, so red 255 alone gives 255 and
            // blue 255 alone gives 0xFF0000.
            return ColorTranslator.ToWin32(color);
        }

        public static Color HexToColor(string hexValue)
        {
            // Any failure, including the exception a null hexValue raises at ToUpper, returns
            // Color.Transparent instead of throwing.
            try
            {
                var converter = _cc;
                return (Color)converter.ConvertFromString("0x" + hexValue.ToUpper());
            }
            catch
            {
                return Color.Transparent;
            }
        }
        #endregion

        public static string IntToHex(int hexint)
        {
            return Convert.ToString(hexint, 16);
        }

        /// <summary>
        /// Produces two uppercase digits, unlike IntToHex's lowercase output. 0xAF splits into 10
        /// and 15, which give 'A' and 'F', so the result is "AF".
        /// </summary>
        public static string ByteToHex(byte toConvert)
        {
            int si0 = toConvert / 16;
            int si1 = toConvert % 16;

            char c0;
            if (si0 < 10)
            {
                c0 = (char)(0x30 + si0);
            }
            else
            {
                c0 = (char)(0x41 + (si0 - 10));
            }

            char c1;
            if (si1 < 10)
            {
                c1 = (char)(0x30 + si1);
            }
            else
            {
                c1 = (char)(0x41 + (si1 - 10));
            }

            return c0.ToString() + c1.ToString();
        }

        /// <summary>
        /// Left-pads with zeros but never truncates: 5 with length 2 gives "05", and 300 with
        /// length 2 stays "12c".
        /// </summary>
        public static string IntToHex(int hexint, int length)
        {
            string ret = IntToHex(hexint);
            int diff = length - ret.Length;
            if (diff > 0)
            {
                return (new string('0', diff) + ret);
            }
            return ret;
        }

        #region Metrics Converters
        public static float InchesToMM(float inchValue)
        {
            return inchValue * MM_PER_INCH;
        }
        public static float PixelsToMM(float pixelValue)
        {
            return PixelsToInch(pixelValue) * MM_PER_INCH;
        }
        public static float MMtoPixels(float mmValue)
        {
            return InchToPixels(mmValue / MM_PER_INCH);
        }
        public static float MMToInches(float mmValue)
        {
            return mmValue / MM_PER_INCH;
        }
        public static float PointsToMM(float pointValue)
        {
            return InchesToMM(pointValue / 72.0f);
        }

        /// <summary>
        /// Rounds up, so any partial line counts as a whole one: 1 inch × 6.909091 gives 7 lines.
        /// LinesToInches(7) then returns about 1.013, not 1.
        /// </summary>
        public static int InchesToLines(float inchValue)
        {
            return (int)Math.Ceiling(inchValue * LINES_PER_INCH);
        }

        /// <summary>
        /// Rounds up as well: 1 inch × 9.3 gives 10 spaces.
        /// </summary>
        public static int InchesToSpaces(float inchValue)
        {
            return (int)Math.Ceiling(inchValue * SPACES_PER_INCH);
        }

        public static float LinesToInches(int lines)
        {
            return lines / LINES_PER_INCH;
        }

        public static float SpacesToInches(int spaces)
        {
            return (float)Math.Ceiling(spaces / SPACES_PER_INCH);
        }

        public static int PixelsToSpaces(float pixelValue)
        {
            return InchesToSpaces(PixelsToInch(pixelValue));
        }
        public static int PixelsToLines(float pixelValue)
        {
            return InchesToLines(PixelsToInch(pixelValue));
        }
        public static float InchesToCM(float inchValue)
        {
            return InchesToMM(inchValue) / 10.0F;
        }

        public static float CMToInches(float cmValue)
        {
            return MMToInches(cmValue * 10.0F);
        }
        #endregion
        #region ParseString

        /// <summary>
        /// Uses the invariant culture, so "1,234.5" parses as 1234.5 and "1.5e3" as 1500. Currency
        /// symbols and parentheses are not allowed and make it return false.
        /// </summary>
        public static bool StringToFloat(string str, out float result)
        {
            return
                float.TryParse(str,
                System.Globalization.NumberStyles.AllowLeadingWhite |
                System.Globalization.NumberStyles.AllowTrailingWhite |
                System.Globalization.NumberStyles.AllowLeadingSign |
                System.Globalization.NumberStyles.AllowDecimalPoint |
                System.Globalization.NumberStyles.AllowThousands |
                System.Globalization.NumberStyles.AllowExponent,
                System.Globalization.CultureInfo.InvariantCulture,
                out result);
        }

        public static bool StringToDouble(string str, out double result)
        {
            return
                double.TryParse(str,
                System.Globalization.NumberStyles.AllowLeadingWhite |
                System.Globalization.NumberStyles.AllowTrailingWhite |
                System.Globalization.NumberStyles.AllowLeadingSign |
                System.Globalization.NumberStyles.AllowDecimalPoint |
                System.Globalization.NumberStyles.AllowThousands |
                System.Globalization.NumberStyles.AllowExponent,
                System.Globalization.CultureInfo.InvariantCulture,
                out result);
        }
        #endregion
    }
    #endregion
}
