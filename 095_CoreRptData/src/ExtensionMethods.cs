using System.Text.RegularExpressions;

namespace Core.Rpt.Data
{
    public static class ExtensionMethods
    {
        public static bool IsTruthy(this string theString)
        {
            // $ also matches before one trailing newline, so "1\n" is truthy.
            var regexp = "^(true|1)$";

            // Null check first, since Regex.IsMatch throws on null input.
            return !string.IsNullOrEmpty(theString) && Regex.IsMatch(theString, regexp, RegexOptions.IgnoreCase);
        }

    }
}
