/*
 * Rewrites free text into a search string. Special characters are removed or turned into spaces,
 * slashes survive only between two digits, hyphens between word characters become spaces, and
 * leading *, + and - are stripped from each space-separated token. CleanSearchString runs these
 * steps in that order, and input that ends up blank returns empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Shared.ItemSearch
{

    public static class SearchStringCleaner
    {
        public static string CleanSearchString(string searchString)
        {
            // Null and empty are returned unchanged, so null input gives null.
            if (string.IsNullOrEmpty(searchString))
                return searchString;

            searchString = ReplaceSpecialCharacters(new StringBuilder(searchString));

            searchString = ReplaceSlashesNotSurroundedByNumeric(searchString);

            // Regex matches do not overlap, so 'a-b-c' becomes 'a b-c'.
            searchString = new Regex(@"(\w)-(\w)")
                .Replace(searchString, match => match.Groups[1] + " " + match.Groups[2]).Trim();

            searchString = CleanFrontOfSearchString(searchString);

            // search string is empty or search exclusively contains stripped characters 
            if (string.IsNullOrEmpty(searchString.Trim()))
                return string.Empty;

            return searchString;
        }

        private static string ReplaceSpecialCharacters(StringBuilder SearchString)
        {
            // Most characters are deleted, while a double quote and the sequence ' - ' become a
            // single space; for example, '(foo, bar)' becomes 'foo bar'.
            var replacements = new Dictionary<string, string>
            {
                { "\"", " "},
                { "!", "" },
                { "(", "" },
                { ")", "" },
                { ":", "" },
                { "^", "" },
                { "[", "" },
                { "]", "" },
                { "{", "" },
                { "}", "" },
                { "\\", "" },
                { "~", "" },
                { " - ", " " },
                { "?", "" },
                { ",", "" },
                { "'", "" },
                { "%", ""  },
                { "&", "" },
                { "|", "" },
            };

            foreach (var key in replacements.Keys)
                SearchString.Replace(key, replacements[key]);

            return SearchString.ToString();
        }

        private static string CleanFrontOfSearchString(string searchString)
        {
            // Remove leading +, * or - from search terms, otherwise Lucene blows its top

            var tokens = searchString.Split(' ');
            searchString = "";

            foreach (var token in tokens)
            {
                // Strips any run of leading markers, so '*+-abc' becomes 'abc' and a token made
                // only of markers becomes empty.
                var cleanToken = token;
                while (cleanToken.StartsWith("*", StringComparison.InvariantCultureIgnoreCase)
                    || cleanToken.StartsWith("+", StringComparison.InvariantCultureIgnoreCase)
                    || cleanToken.StartsWith("-", StringComparison.InvariantCultureIgnoreCase))
                {
                    cleanToken = cleanToken.Remove(0, 1);
                }
                // Tokens are rejoined with single spaces. Empty tokens from repeated spaces still
                // add a space, and only the two ends are trimmed.
                searchString = searchString + cleanToken + " ";
            }

            return searchString.Trim();
        }

        private static string ReplaceSlashesNotSurroundedByNumeric(string input)
        {
            var characters = input.ToCharArray();

            // The loop starts at index 1 and stops before the last character, so a slash at either
            // end is left alone. '1/2' keeps its slash, while 'a/b' and '1/b' get a space.
            for (int i = 1; i < characters.Length - 1; i++)
            {
                if (characters[i] == '/')
                {
                    if (!(char.IsNumber(characters[i - 1]) && char.IsNumber(characters[i + 1])))
                    {
                        characters[i] = ' ';
                    }
                }
            }

            return new string(characters);
        }
    }

}
