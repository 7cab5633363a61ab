/*
 * Text helpers shared by indexing and searching: stripping diacritics, cleaning and escaping query
 * text, cleaning model strings, zero-padding numbers, removing repeated words and printing an
 * index. CleanSearchString runs a fixed pipeline. It maps special characters, turns slashes into
 * spaces unless they sit between digits, splits hyphenated words and trims. It then either deletes
 * asterisks or strips leading *, + and - from each word.
 */
namespace Mobile.Lucene.Index {
    using System;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using Mobile.Lucene.Net.Index;
    using Mobile.Lucene.Net.Store;
    using Mobile.Lucene.Net.Util;
    using System.Collections.Generic;
    using System.Globalization;

    public static class LuceneUtils
    {
        static public string RemoveDiacritics(string text)
        {
            // Decomposing to FormD separates accents into non-spacing marks, which are dropped
            // before recomposing, so "Café" becomes "Cafe".
            string normalizedString = text.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            foreach (char c in normalizedString)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }

            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }

        public const int MAX_SEARCH_ITEMS = 100;

        /// <summary>
        /// Wraps the text in a new StringBuilder and uses the leading-character strip rather than
        /// deleting asterisks.
        /// </summary>
        static public string CleanSearchString(string searchString)
        {
            return CleanSearchString(new StringBuilder(searchString), false);
        }

        /// <summary>
        /// Remove any strange characters from the model string to be searched, in order to match the indexing process
        /// </summary>
        /// <param name="modelString">model string</param>
        /// <param name="keepSpaces">whether to remove or replace spaces</param>
        /// <returns>cleaned model string</returns>
        static public string CleanModelString(string modelString, bool keepSpaces)
        {
            StringBuilder cleanedSearchString = new StringBuilder();
            bool previousCharIsSpace = true;  //left trim is useless if this is false
            if (modelString != null)
                foreach (char ch in modelString)
                {
                    // Letters and digits are always kept. With keepSpaces, spaces are kept too,
                    // and + or - only at the start of the string or after a space, so "AB-12 -x"
                    // gives "AB12 -x"; without it the result is "AB12x".
                    if (Char.IsLetterOrDigit(ch) ||
                        (keepSpaces && (ch == ' ' || (previousCharIsSpace && (ch == '+' || ch == '-')))))
                    {
                        cleanedSearchString.Append(ch);
                    }
                    previousCharIsSpace = (ch == ' ');
                }
            return cleanedSearchString.ToString();
        }

        static public string PadForNumber(decimal number)
        {
            // Truncates toward zero and pads to ten digits: 12.9 gives "0000000012" and -5 gives
            // "-0000000005". Values outside the long range throw an OverflowException.
            return ((long)number).ToString("0000000000");
        }

        static public string CleanSearchString(StringBuilder SearchString, bool removeAstr)
        {
            string cleanedSearchString;

            //replace all special characters
            cleanedSearchString = ReplaceSpecialCharacters(SearchString);

            cleanedSearchString = ReplaceSlashesNotSurroundedByNumeric(cleanedSearchString);

            //strip out any - that occur directly after a valid character
            Regex r = new Regex(@"(\w)-(\w)");
            // Matches do not overlap, so "a-b-c" becomes "a b-c".
            cleanedSearchString = r.Replace(cleanedSearchString, match => match.Groups[1] + " " + match.Groups[2]);

            cleanedSearchString = cleanedSearchString.Trim();

            if (removeAstr)
                cleanedSearchString = cleanedSearchString.Replace("*", "");
            else
                cleanedSearchString = CleanFrontOfSearchString(cleanedSearchString);


            return cleanedSearchString;
        }

        static string ReplaceSpecialCharacters(StringBuilder SearchString)
        {
            // The quote becomes a space and the other keys are deleted. A lone hyphen is kept;
            // only " - " collapses to a space. The replacements modify the caller's StringBuilder
            // in place.
            Dictionary<string, string> escapeMap = new Dictionary<string, string>(StringComparer.Ordinal) {
                {"\"", " "},{"!", ""}, {"(", ""},{")", ""},{":", ""},{"^", ""},
                {"[", ""},{"]", ""},{"{", ""},{"}", ""},{"\\", ""},{"~", ""},
                {" - ", " "},{"?", ""},{",", ""},{"'", ""},
                {"%", ""},{"&", ""},{"|", ""}
            };
            foreach (string s in escapeMap.Keys)
            {
                string sTmpl = escapeMap[s];
                SearchString.Replace(s, sTmpl);
            }

            return SearchString.ToString();
        }

        /// <summary>Remove leading *'s, +'s and -'s from each word of search strings</summary>
        static string CleanFrontOfSearchString(string searchString)
        {
            // Splitting on single spaces keeps empty parts, so runs of inner spaces survive; "*foo
            // +-bar" gives "foo bar".
            string[] parts = searchString.Split(' ');
            searchString = "";
            foreach (string s in parts)
            {

                string sFull = s;
                while (sFull.StartsWith("*") || sFull.StartsWith("+") || sFull.StartsWith("-"))
                    sFull = sFull.Remove(0, 1);

                searchString = searchString + sFull + ' ';
            }

            return searchString.Trim();
        }

        static string ReplaceSlashesNotSurroundedByNumeric(string input)
        {
            char[] chars = input.ToCharArray();
            // The first and last characters are never tested, so "/a" stays. "1/2" is kept, and
            // "a/b" becomes "a b".
            for (int i = 1; i < chars.Length - 1; i++)
            {
                if (chars[i] != '/')
                    continue;

                // guaranteed not to exceed array bounds since loop beings at 1 and decrements no less than chars.Lenght - 1
                if ((!char.IsNumber(chars[i - 1])) || (!char.IsNumber(chars[i + 1])))
                    chars[i] = ' ';

            }
            return new string(chars);
        }

        /// <summary>Escape special characters with a backslash as needed for certain characters</summary>
        static public string EscapeSearchString(string searchString)
        {
            // Backslashes are doubled first so that the backslashes added by later replacements
            // are not doubled again.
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
            searchString = searchString.Trim();

            return searchString;
        }

        static public string RemoveDuplicateStrings(string value)
        {
            if (value == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            // Lowercases, then keeps the first occurrence of each space-separated word, so "Red
            // saw RED" gives "red saw"; null gives an empty string.
            string[] words = value.ToLower().Split(' ');
            Dictionary<string, string> found = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string w in words)
            {
                if ((w != null) && !found.ContainsKey(w))
                {
                    sb.Append(w);
                    sb.Append(" ");
                    found[w] = w;
                }
            }
            string s = sb.ToString();
            return s.Trim();
        }

        static public void DumpIndex(string databasePath)
        {
            // Opens the index read-only on the given folder.
            IndexReader reader = IndexReader.Open(FSDirectory.Open(new DirectoryInfo(databasePath)), true);
            // Prints each document from number 0 up to the live document count, using the
            // document's ToString.
            for (int i = 0; i < reader.NumDocs(); i++)
            {
                Console.WriteLine(reader.Document(i));
            }
        }
    }

}
