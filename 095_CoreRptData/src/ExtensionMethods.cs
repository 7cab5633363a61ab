/*
 * Gives strings, XMLTag values and Color values extension methods; three of them forward to
 * XMLTagStrings and Converter, while IsTruthy tests the string itself.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using Core.Sys;

namespace Core.Rpt.Data
{
    public static class ExtensionMethods
    {
        public static bool IsTruthy(this string theString)
        {
            // Whole-string match that ignores case, so "TRUE" or "1" gives true while "yes" or
            // "10" gives false; null or empty returns false before the regex runs.
            var regexp = "^(true|1)$";

            return !string.IsNullOrEmpty(theString) && Regex.IsMatch(theString, regexp, RegexOptions.IgnoreCase);
        }

        public static string GetTagName(this XMLTag tag)
        {
            return XMLTagStrings.GetTagName(tag);
        }

        public static Color HexToColor(this string hexValue)
        {
            return Converter.HexToColor(hexValue);
        }

        public static string ColorToHex(this Color actColor, bool includePound)
        {
            return Converter.ColorToHex(actColor, includePound);
        }

    }
}
