/*
 * Helpers for a none marker and for simple wildcard matching. In a pattern, a caller-chosen
 * wildcard token matches any run of characters and all other text matches literally.
 */
using System.Text.RegularExpressions;
using Core.Data.Res;

namespace Core.Data
{
    public static class Strings
    {
        public const string EN_NONE = "<NONE>";

        /// <summary>
        /// Read from RS on every call, unlike the constant EN_NONE.
        /// </summary>
        public static string NoneString
        {
            get
            {
                return RS.SMARTFIELD_NONE_ITEM;
            }
        }

        public static readonly string RegexSpecialChars = ".$^{[(|)*+?\\";

        /// <summary>
        /// wildcardVariable must be non-empty, because string.Replace throws on an empty search
        /// string; text must not be null.
        /// </summary>
        public static bool StringMatchesPattern(string text, string pattern, string wildcardVariable)
        {
            // Turn user entered pattern into a regex expression.
            pattern = pattern.Replace(wildcardVariable, new string('\u0001', 1));

            var buf = new System.Text.StringBuilder(text.Length * 2);

            const char WILD_CARD = '\u0001';

            foreach (char p in pattern)
            {
                switch (p)
                {
                    case WILD_CARD:
                        {
                            buf.Append(".*");
                            break;
                        }
                    default:
                        {
                            // If a character is a regex special character (i.e. $*[), then
                            // it needs to be escaped.
                            if (RegexSpecialChars.IndexOf(p) != -1)
                                buf.Append('\\');

                            buf.Append(p);
                            break;
                        }
                }
            }

            var regex = new Regex(buf.ToString());

            return regex.IsMatch(text);
        }
    }
}
