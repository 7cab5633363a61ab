/*
 * Normalises typed European postcode input as it grows, uppercasing it, inserting the dash or
 * space a country format needs and reporting whether the result is a complete code.
 * GetEuropeanPostCodeString first tries ConformText on the whole string. If that fails, it
 * rebuilds the string one letter or digit at a time through ConformText.
 */
using System;
using System.Text.RegularExpressions;
using Core.Sys;

namespace Core.Busi {

    public class EuropeanPostCodeHelper {


        protected const string EU_POSTCODE_REGEX = @"^(?:(?:\d{3,6})|(?:(?:NL-\d{4}(?: [A-Z][A-Z])|(?:IS|FO)\d{3}|(?:A|B|CH|CY|DK|EE|H|L|LT|LV|N)-\d{4}|(?:BA|DE?|E|FR?|FIN?|HR|I|SI|YU)-\d{5}|(?:CZ|GR|S|SK)-\d{3} \d{2}|PL-\d\d-\d{3}|PT-\d{4}(?:-\d{3})?)))$";

        /// <summary>
        /// Accepts prefixes that could still become a valid code, so partial input such as "D" or
        /// "FI-12" passes.
        /// </summary>
        protected const string EU_POSTCODE_BEGINTOMATCH_REGEX = @"^(?:(?:\d{0,6})|(?:(?:FIN|[ABCDEFGHILNPSY][AEFHIKLORSTUVYZ]?)\-?\d{0,5}(?:[ ,\-]\d{0,3}(?:[A-Z]{0,2})?)?))$";

        /// <summary>
        /// Matches text whose last character is the point where a dash belongs: the first digit
        /// after a prefix (as in "D1"), or the next group in "PL-123" or "PT-12345".
        /// </summary>
        protected const string EU_POSTCODE_SHOULD_INSERT_DASH_REGEX = @"^(?:(?:(?:A|B|CH|CY|DK|EE|H|L|LT|LV|NL?|BA|DE?|E|FR?|FIN?|HR|I|SI|YU|CZ|GR|S|SK|P[LT])\d)|(?:PL-\d{3})|(?:PT-\d{5}))$";

        protected const string EU_POSTCODE_SHOULD_INSERT_SPACE_REGEX = @"^(?:(?:NL-\d{4}[A-Z])|(?:(?:CZ|GR|S|SK)-\d{4}))$";




        static readonly Regex _euroPostCodeRegex = new Regex(EU_POSTCODE_REGEX);
        static readonly Regex _insertDashRegex = new Regex(EU_POSTCODE_SHOULD_INSERT_DASH_REGEX);
        static readonly Regex _insertSpaceRegex = new Regex(EU_POSTCODE_SHOULD_INSERT_SPACE_REGEX);
        static readonly Regex _couldBeValidRegex = new Regex(EU_POSTCODE_BEGINTOMATCH_REGEX);

        public static string GetEuropeanPostCodeString([CanBeNull]string possiblePostCode, out bool isCompletePostCode) {
            // Null becomes empty; the empty string passes the prefix pattern through its digit
            // branch, so the result is "" and the code is incomplete.
            possiblePostCode = possiblePostCode == null ? string.Empty : possiblePostCode.ToUpperInvariant();

            bool isConformed;
            var conformedText = ConformText(possiblePostCode, out isConformed);

            if (!isConformed) {
                conformedText = string.Empty;

                // Example: "d:12" fails as a whole. "D" passes, ':' is skipped, "D1" becomes
                // "D-1", and "D-12" passes, so the result is "D-12".
                foreach (var item in possiblePostCode) {
                    if (!char.IsLetterOrDigit(item)) {
                        continue;
                    }

                    var previousText = conformedText;
                    var textToCheck = conformedText + item;
                    conformedText = ConformText(textToCheck, out isConformed);

                    // Keeps everything before the first character that cannot extend a valid
                    // prefix and drops the rest.
                    if (!isConformed) {
                        conformedText = previousText;
                        break;
                    }
                }
            }

            possiblePostCode = conformedText;
            isCompletePostCode = _euroPostCodeRegex.IsMatch(conformedText);
            return possiblePostCode;
        }

        private static string ConformText(string text, out bool isConformed) {
            isConformed = true;

            if (_insertDashRegex.IsMatch(text)) {
                // Because the separator goes before the last character, "S-1234" becomes "S-123
                // 4".
                text = text.Insert(text.Length - 1, "-");
            } else if (_insertSpaceRegex.IsMatch(text)) {
                text = text.Insert(text.Length - 1, " ");
            } else if (!_couldBeValidRegex.IsMatch(text)) {
                isConformed = false;
            }
            return text;
        }

    }
}
