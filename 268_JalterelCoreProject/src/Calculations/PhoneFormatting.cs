using System;
using System.Runtime;
using System.Text.RegularExpressions;
using NodaTime;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ExtensionHelper;

namespace Jalterel.Core.Project.Calculations
{
    /// <summary>
    /// A class to handle free form phone  format and locale
    /// </summary>
    public static class PhoneFormatting
    {
        /// <summary>
        /// Only dashes, parentheses, dots and spaces are removed; letters and other symbols survive
        /// unformatting.
        /// </summary>
        private static Regex _phoneSpecialChars = new Regex(@"[-(). ]");

        /// <summary>
        /// Strips all non-numerical info from phone.
        /// </summary>
        /// <param name="format">The format for a phone</param>
        /// <param name="phone">The phone to unformat</param>
        /// <returns>phone with no formatting</returns>
        public static string GetPhoneUnformatted(PhoneFormats format, string phone)
        {
            if (format == PhoneFormats.USCanada)
            {
                // Regex.Replace throws on a null phone, so a US/Canada phone must not be null;
                // other formats only trim and pass null through.
                return _phoneSpecialChars.Replace(phone, string.Empty) ?? string.Empty;
            }
            else
            {
                return phone?.Trim();
            }
        }

        /// <summary>
        /// Strips all non-numerical info from phone.
        /// </summary>
        /// <param name="format">The format for a phone</param>
        /// <param name="phone">The phone to unformat</param>
        /// <returns>phone with no formatting</returns>
        public static string GetPhoneUnformattedPadIfNeeded(string phone, PhoneFormats format)
        {
            // Returns up to 10 digit number
            string phoneUnformatted = GetPhoneUnformatted(format, phone);
            // Only US/Canada numbers are normalised to exactly 10 characters; an empty result is
            // returned empty.
            if (format == PhoneFormats.USCanada && phoneUnformatted.Length > 0)
            {
                if (phoneUnformatted.Length < 10)
                {
                    // Seven digits are taken as a number without area code and padded on the left
                    // with spaces, e.g. "5550100" becomes "   5550100"; other short lengths are
                    // padded on the right.
                    if (phoneUnformatted.Length == 7)
                        return phoneUnformatted.PadLeft(10);
                    else
                        return phoneUnformatted.PadRight(10);
                }
                if (phoneUnformatted.Length > 10)
                {
                    // Digits beyond ten are dropped.
                    return phoneUnformatted.Substring(0, 10);
                }
            }

            return phoneUnformatted;
        }

        /// <summary>
        /// Gets a phone formatted for display
        /// </summary>
        /// <param name="format">Format of phone</param>
        /// <param name="value">value to format</param>
        /// <returns>Returns the formatted phone for display</returns>
        public static string GetPhoneFormatted(string value, PhoneFormats format)
            => FormatPhone(value, string.Empty, string.Empty, true, format, true);

        /// <summary>
        /// Validates a phone using the phone format
        /// </summary>
        /// <param name="format">Phone format</param>
        /// <param name="phone">Phone data to validate</param>
        /// <returns>True if phone is valid, otherwise false</returns>
        public static bool ValidatePhone(PhoneFormats format, string phone)
        {
            switch (format)
            {
                case PhoneFormats.USCanada:
                    // Any other format accepts every value.
                    return ValidateUSCanPhone(phone);

                default:
                    return ValidatePhoneFreeForm(phone);
            }
        }

        // Regular expression taken from http://regexlib.com/REDetails.aspx?regexp_id=32
        private static readonly Regex _onlyNumbersRegex = new Regex("[^0-9]", RegexOptions.None);
        /// <summary>
        /// Accepts an optional area code, with or without parentheses, then 3 and 4 digits with
        /// optional dash, dot or space separators.
        /// </summary>
        private static readonly Regex _phoneNumberRegex = new Regex(
            @"^((\([0-9]\d{2}\)|[0-9]\d{2}))?[- .]?\d{3}[- .]?\d{4}$", RegexOptions.ExplicitCapture);
        /// <summary>
        /// Validates a US or Canadian phone
        /// </summary>
        /// <param name="phone">Phone to be validated</param>
        /// <returns>True if phone is valid, otherwise false</returns>
        public static bool ValidateUSCanPhone(string phone)
        {
            // Empty is valid = no phone entered
            if (phone.Trim().Length == 0)
                return true;

            // Non-empty must at least be 
            return _phoneNumberRegex.IsMatch(phone.Trim());
        }

        /// <summary>
        /// Validate free form phone number
        /// </summary>
        /// <param name="phone">Phone to be validated</param>
        public static bool ValidatePhoneFreeForm(string phone)
        {
            return true;
        }

        /// <summary>
        /// Formats a phone.
        /// </summary>
        /// <param name="number">The 10 digit north ameriacn number to format</param>
        /// <param name="ext">The extension to the phone to format</param>
        /// <param name="extIntroString">used between phone number and extension, for example: 'x' or 'Extension: '</param>
        /// <param name="leavePhoneEmptyIfEmpty">If phone is empty, then do not format it as (___) ___-____, but leave it empty.</param>
        /// <param name="format">The requested format for the phone code.</param>
        /// <param name="useDashForAreaCodeSeparator">Set tot true to show xxx-xxx-xxxx and false for (xxx) xxx-xxxx for example (555) 555-0100</param>
        /// <returns>String containing formatted telephone number + extension, or just telephone number</returns>
        public static string FormatPhone(string number, string ext, string extIntroString, bool leavePhoneEmptyIfEmpty, PhoneFormats format, bool useDashForAreaCodeSeparator)
        {
            string closingParenString = useDashForAreaCodeSeparator ? "{0}-" : "({0}) ";
            if (format == PhoneFormats.USCanada)
            {
                // All non-digits are removed first, so the length below counts digits only; a null
                // number throws here.
                number = _onlyNumbersRegex.Replace(number, "");

                int length = number.Length;
                switch (length)
                {
                    // 7 and 10 digits are formatted after the switch; any other length is built
                    // piece by piece here.
                    case 7:     // Customer wants three digits showing... ' () xxx-xxxx '
                    case 10:
                        break;

                    default:
                        {
                            string newPhone;

                            // First Digits
                            if (length < 3)
                            {
                                // Fewer than 3 digits: empty stays empty when allowed, otherwise a
                                // partial mask such as "12-- " with the dash style.
                                newPhone = length == 0 && leavePhoneEmptyIfEmpty ? string.Empty : string.Format(closingParenString, number) + "- ";
                            }
                            else
                            {
                                newPhone = string.Format(closingParenString, number.Substring(0, 3));

                                // Center Digits
                                if (length < 6)
                                {
                                    // Four or five digits: the rest follows the area code with a
                                    // trailing dash, e.g. "12345" becomes "123-45-".
                                    newPhone += number.Substring(3) + "-";
                                }
                                else
                                {
                                    // Six or more digits that are not 10: e.g. 11 digits
                                    // "12345678901" become "123-456-78901".
                                    newPhone += number.Substring(3, 3) + "-";

                                    // Last Four Digits
                                    newPhone += number.Substring(6);
                                }
                            }

                            number = newPhone;
                            break;
                        }
                }

                // Only reached for 7 digits, since other lengths were rewritten above; "5550100"
                // becomes "555-0100" or "() 555-0100".
                if (length == 7)       // ' () ###-####' (ex. " () 555-0100")
                {
                    number = string.Format(useDashForAreaCodeSeparator ? "{0}-{1}" : "() {0}-{1}", number.Substring(0, 3), number.Substring(3));

                }
                else if (length == 10)
                {
                    // First 3 numbers and a space  "(555) "
                    number = string.Format(closingParenString, number.Substring(0, 3)) +
                        // Second 3 numbers and "-"  "123-"
                        number.Substring(3, 3) + "-" +
                        // Last four numbers  "5897"
                        number.Substring(6);
                }

                // The extension is added with the intro string padded by spaces, even when the
                // intro is empty, giving a double space.
                if (ext.Length != 0)
                {
                    number += " " + extIntroString + " " + ext;
                }
            }
            else if (ext.Length != 0)
            {
                // Non-US formats keep the number as typed and only append the extension; a blank
                // intro collapses to a single space.
                var space = string.IsNullOrWhiteSpace(extIntroString)? " " : " " + extIntroString + " ";
                number += space + ext;
            }

            return number;
        }

        /// <summary>
        /// Unformats a phone number using the extension to separate the main number and the extension.
        /// </summary>
        /// <param name="numberFormatted">The formatted number (with ext)</param>
        /// <param name="extensionString">The extension substring to use when splitting the number back up</param>
        /// <param name="format">The phone format's unformat to use for both Tuple items</param>
        /// <returns>
        /// Returns a tuple with the number in item1 and the ext in item2
        /// </returns>
        public static Tuple<string, string> UnFormatFullPhone(string numberFormatted, string extensionString, PhoneFormats format)
        {
            // Null or empty input yields two empty strings.
            if (string.IsNullOrEmpty(numberFormatted))
                return new Tuple<string, string>(string.Empty, string.Empty);

            // Get index of the first substring index of extensionText in the number
            int index = numberFormatted.IndexOf(extensionString, StringComparison.Ordinal);

            // No extension found in the number.
            if (index < 0)
                return new Tuple<string, string>(GetPhoneUnformatted(format, numberFormatted), string.Empty);

            // Get the non extension portion of the number
            string numberOnly = numberFormatted.Substring(0, index);

            // Unformat it
            string number = GetPhoneUnformatted(format, numberOnly);

            // Get the extension portion
            string extOnly = numberFormatted.Substring(index + extensionString.Length);

            // Unformat it
            string ext = GetPhoneUnformatted(format, extOnly);

            // Return a tuple
            return new Tuple<string, string>(number, ext);
        }
    }
}
