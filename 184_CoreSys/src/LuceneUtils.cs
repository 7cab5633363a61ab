using System.Text;
using System.Text.RegularExpressions;

namespace Core.Sys
{
    public class LuceneUtils
    {
        public const int MAX_SEARCH_ITEMS = 100;
        /// <summary>
        /// Ten digits, which matches the width of PadForNumber's output.
        /// </summary>
        public const string MAX_PADDED_NUMBER = "9999999999";

        /// <summary>
        /// Takes given string, clears all special chars from it and returns it
        /// </summary>
        /// <param name="searchString">search text, as entered by the user</param>
        [NotNull]
        public static string CleanSearchString([NotNull] string searchString)
        {
            return CleanSearchString(searchString, false);
        }

        /// <summary>
        /// Returns a clean model name because this will be passed into a lucene query. No funny characters allowed!
        /// </summary>
        [NotNull]
        public static string CleanModelString(string modelString, bool keepSpaces)
        {
            StringBuilder cleanModelString = new StringBuilder();

            // Starting as true drops a leading + or - only when keepSpaces is false. When
            // keepSpaces is true, a + or - at the start or right after a space is kept.
            bool LastCharacterAddedWasSpace = true; //set this to true so that we ignore any leading space or +- signs

            if (modelString != null)
            {
                foreach (char c in modelString)
                {
                    // Spaces are kept only when keepSpaces is true. Consecutive spaces are not
                    // collapsed, because each space is appended regardless of the previous
                    // character.
                    if (char.IsLetterOrDigit(c) || (keepSpaces && (c == ' ' || ( LastCharacterAddedWasSpace && (c == '+' || c == '-')))))
                    {
                        cleanModelString.Append(c);
                    }

                    // This tracks the last input character, not the last appended one. For
                    // example, with keepSpaces true, "a +b" keeps the '+', while "a@+b" drops it.
                    LastCharacterAddedWasSpace = c == ' ';  //this will remove multiple consecutive spaces and/or leading spaces.
                }
            }

            return cleanModelString.ToString();
        }

        /// <summary>
        /// Pads to ten digits so that string order matches numeric order. A negative value gets a
        /// leading '-' and so does not sort correctly.
        /// </summary>
        public static string PadForNumber(decimal number)
        {
            // System.Int32.MaxValue = 2147483647    (10 characters, but will not collate correctly since we are padding with "0"
            // System.UInt32.MaxValue = 4294967295
            // Long.MaxValue = 9223372036854775807. This is a Java variable type, not a C#. C# "long" is 64 bit integer 9,223,372,036,854,775,807
            // System indexing timestamps can overflow, so 10 digits are used, which should handle 43 years / 2^31 seconds since 1/1/1970

            return ((long)number).ToString("0000000000");
        }

        ///<summary>
        /// Takes given string, clears all special chars from it and returns it
        ///</summary>
        ///<param name="searchString">search text, as entered by the user</param>
        ///<param name="removeAstr">if true, removes all '*' characters from the string</param>
        [NotNull]
        public static string CleanSearchString([NotNull] string searchString, bool removeAstr)
        {
            // Lucene strips these automatically if they appear in middle or end of string, so we strip them always
            // Replace '\' with space
            searchString = searchString.Replace('\\', ' ');
            // Replace any '/' that do not have numbers on each side with a space. Always strip now insted of at end of string
            searchString = ReplaceSlashesNotSurroundedByNumeric(searchString);
            // Replace duplicate '-' with one '-'. Always strip now insted of at end of string
            searchString = RemoveConsecutiveDashes(searchString);

            // These Lucene query operators are removed rather than escaped, so user text cannot
            // form query syntax.
            searchString = searchString.Replace("!", "");
            searchString = searchString.Replace("(", "");
            searchString = searchString.Replace(")", "");
            searchString = searchString.Replace(":", "");
            searchString = searchString.Replace("^", "");
            searchString = searchString.Replace("[", "");
            searchString = searchString.Replace("]", "");
            searchString = searchString.Replace("{", "");
            searchString = searchString.Replace("}", "");
            searchString = searchString.Replace("~", "");
            // Runs before the word-dash regex so that a dash standing alone between spaces is
            // dropped.
            searchString = searchString.Replace(" - ", " ");

            // replace '-' if it is between word characters, e.g. foo-bar becomes foo bar
            var replaceRegex = new Regex(@"(\w)-(\w)");
            // Matches do not overlap, so "a-b-c" becomes "a b-c": the 'b' is used up by the first
            // match. The replacement is applied once.
            searchString = replaceRegex.Replace(searchString, match => { return match.Groups[1] + " " + match.Groups[2]; });

            if (removeAstr)
            {
                searchString = searchString.Replace("*", "");
            }
            else
            {
                // get rid of a leading '*' on each word, removes startswith
                string[] words = searchString.Split(' ');
                searchString = "";
                foreach(var word in words)
                {
                    string cleanWord = word;
                    if (word.StartsWith("*"))
                    {
                        cleanWord = word.Remove(0, 1);
                    }
                    searchString += cleanWord + " ";
                }

                searchString = searchString.Trim();
            }

            searchString = searchString.Replace("?", "");
            searchString = searchString.Replace(",", "");
            searchString = searchString.Replace("'", "");
            searchString = searchString.Replace("\"", "");
            searchString = searchString.Trim();  
            // Removes a trailing dash left over after trimming, for example "foo -" becomes "foo".
            searchString = searchString.TrimEnd('-');

            return searchString;
        }

        /// <summary>
        /// Replace all '/' that are not surrounded by numbers with a space - e.g. '2/3' keeps the '/', Tile/Stone strips the '/'
        /// </summary>

        private static string ReplaceSlashesNotSurroundedByNumeric(string input)
        {
            char[] chars = input.ToCharArray();

            // The first and last characters are skipped because they lack a neighbor on one side,
            // so a '/' at either end is left unchanged.
            for (int i = 1; i < chars.Length - 1; i++)
            {
                if (chars[i] == '/')
                {
                    if (!char.IsNumber(chars[i - 1]) || !char.IsNumber(chars[i + 1]))
                    {
                        chars[i] = ' ';
                    }
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// Replace all consecutive dashes with one. 'this -- that --' => 'this - that -'
        /// </summary>
        [NotNull]
        private static string RemoveConsecutiveDashes([NotNull] string input)
        {
            var sb = new StringBuilder(input.Length);
            if (input.Length > 0)
            {
                sb.Append(input[0]);
            }

            for (int i = 1; i < input.Length; i++)
            {
                if (input[i] != '-' || input[i - 1] != '-')
                {
                    sb.Append(input[i]);
                }
            }

            return sb.ToString();
        }

        [NotNull]
        public static string EscapeSearchString([NotNull] string searchString)
        {
            // The backslash must be escaped first, or the backslashes added by the later
            // replacements would be doubled.
            searchString = searchString.Replace("\\", "\\\\");
            searchString = searchString.Replace("!", "\\!");
            searchString = searchString.Replace("(", "\\(");
            searchString = searchString.Replace(")", "\\)");
            searchString = searchString.Replace(":", "\\:");
            searchString = searchString.Replace("^", "\\^");
            searchString = searchString.Replace("[", "\\[");
            searchString = searchString.Replace("]", "\\]");
            searchString = searchString.Replace("{", "\\{");
            searchString = searchString.Replace("}", "\\}");
            searchString = searchString.Replace("~", "\\~");
            searchString = searchString.Replace("*", "\\*");
            searchString = searchString.Replace("?", "\\?");
            searchString = searchString.Replace("+", "\\+");
            searchString = searchString.Replace("-", "\\-");
            // Trimming here can remove an escaped space's context but never a backslash, because
            // spaces are not escaped.
            searchString = searchString.Trim();

            return searchString;
        }
        public static string RemoveDuplicateStrings(string value)
        {
            if(value == null)
                return string.Empty;

            StringBuilder sbValue = new StringBuilder();
            
            // Split the string into individual strings
            string[] words = value.ToLower().Split(' ');

            // Remove duplicate strings
            var tempStrings = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string word in words)
            {
                if (word != null && !tempStrings.ContainsKey(word))
                {
                    sbValue.Append(word);
                    sbValue.Append(" ");
                    tempStrings[word] = word;
                }
            }

            return sbValue.ToString().Trim();
        }
    }
}
