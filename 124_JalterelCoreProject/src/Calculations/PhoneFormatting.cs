/*
 * Converts phone numbers between stored digits and display text. For the NorthAmerica format,
 * separators are stripped, validity is checked against a pattern of optional area code, three
 * digits and four digits, and display text is built from however many digits are present. Other
 * formats are only trimmed, always pass validation and are shown as entered. UnFormatFullPhone
 * reverses formatting by splitting on the extension marker and unformatting each part.
 */
using System;
using System.Text.RegularExpressions;

namespace Jalterel.Core.Project.Calculations
{
    static public class PhoneFormatting
    {
        const string AREA_CODE_FORMAT_PARENS = "({0}) ";
        const string AREA_CODE_FORMAT_DASH = "{0}-";
        const string FORMAT_DASH_AREA_CODE_EMPTY = "{0}-{1}";
        const string FORMAT_PARENS_AREA_CODE_EMPTY = "()" + " {0}-{1}";
        /// <summary>
        /// Matches dash, parentheses, dot and space; digits and any other characters stay.
        /// </summary>
        static Regex _phoneSpecialChars = new Regex(@"[\-\(\)\. ]");

        public static string GetPhoneUnformatted(PhoneFormats format, string phone)
        {
            if (format == PhoneFormats.NorthAmerica)
            {
                // phone must not be null here, since Regex.Replace throws on null input.
                string retValue = _phoneSpecialChars.Replace(phone, string.Empty);
                return retValue ?? string.Empty;
            }

            // Other formats keep inner separators and are only trimmed; a null phone stays null.
            return phone?.Trim();
        }

        public static bool PhoneIsEmpty(PhoneFormats format, string phone)
        {
            string p = GetPhoneUnformatted(format, phone);
            return (p.Length == 0);
        }

        public static string GetPhoneUnformattedPadIfNeeded(string phone, 
            PhoneFormats format)
        {
            string tmpPhone = GetPhoneUnformatted(format, phone);

            if (format == PhoneFormats.NorthAmerica && tmpPhone.Length > 0)
            {
                if (tmpPhone.Length < 10)
                {
                    // Seven digits are padded on the left with spaces to ten, leaving them where a
                    // number without area code would sit. Other short lengths are padded on the
                    // right, and more than ten keeps the first ten. E.g. "5551234" becomes three
                    // spaces followed by "5551234".
                    if (tmpPhone.Length == 7) // Missing AreaCode or Extension, PAD LEFT to try to get AreaCode
                    {
                        return tmpPhone.PadLeft(10);
                    }
                    return tmpPhone.PadRight(10);
                }

                if (tmpPhone.Length > 10)
                {
                    return tmpPhone.Substring(0, 10);
                }
            }
            return tmpPhone;
        }

        public static string GetPhoneFormatted(string value, PhoneFormats format)
        {
            // Dash-separated, with no extension; empty input yields an empty string.
            return FormatPhone(value, 
                string.Empty, string.Empty, true, format, true);
        }

        public static bool ValidatePhone(PhoneFormats format, string phone)
        {
            if (format == PhoneFormats.NorthAmerica)
            {
                return ValidateUSCanPhone(phone);
            }
            return ValidatePhoneFreeForm(phone);
        }

        static readonly Regex _onlyNumbersRegex = new Regex(@"[^0-9]");

        public static bool ValidateUSCanPhone(string phone)
        {
            // Blank or whitespace-only input counts as valid.
            if (phone.Trim().Length == 0)
            {
                return true;
            }
            
            return _phoneNumberRegex.IsMatch(phone.Trim());
        }

        /// <summary>
        /// Accepts an optional three-digit area code, bare or in parentheses, then three digits and
        /// four digits, each group optionally preceded by a single dash, dot or space; "(555)
        /// 123-4567" and "5551234567" both match.
        /// </summary>
        static readonly Regex _phoneNumberRegex = new Regex(
            "^((\\([0-9]\\d{2}\\)|[0-9]\\d{2}))?[- .]?\\d{3}[- .]?\\d{4}$", RegexOptions.ExplicitCapture);

        public static bool ValidatePhoneFreeForm(string phone)
        {
            return true;
        }

        public static string FormatPhone(string number, 
                string ext, string extIntroString,
                bool leavePhoneEmptyIfEmpty, 
                PhoneFormats format)
        {
            return FormatPhone(number, ext, extIntroString, 
                leavePhoneEmptyIfEmpty, format, false);
        }

        public static string FormatPhone(string number,
            string ext, string extIntroString,
            bool leavePhoneEmptyIfEmpty,
            PhoneFormats format,
            bool useDashForAreaCodeSeparator)
        {
            string areaCodeFormat = useDashForAreaCodeSeparator ? AREA_CODE_FORMAT_DASH : AREA_CODE_FORMAT_PARENS;
            if (format == PhoneFormats.NorthAmerica)
            {
                // Every non-digit is dropped, so the layout is rebuilt purely from the digit
                // count.
                number = _onlyNumbersRegex.Replace(number, "");

                string retNumber;
                switch (number.Length)
                {
                    // With leavePhoneEmptyIfEmpty false, empty input gives a placeholder such as
                    // "() - " in parentheses style.
                    case 0:
                        retNumber = leavePhoneEmptyIfEmpty
                            ? string.Empty
                            : string.Format(areaCodeFormat, number) + "- ";
                        break;
                    case 1:
                    case 2:
                        retNumber = string.Format(areaCodeFormat, number) + "- ";
                        break;
                    case 3:
                        retNumber = string.Format(areaCodeFormat, number.Substring(0, 3)) + "-";
                        break;
                    // Four or five digits put the remainder after the area code, e.g. "55512"
                    // gives "(555) 12-".
                    case 4:
                    case 5:
                        retNumber = string.Format(areaCodeFormat, number.Substring(0, 3)) + number.Substring(3) + "-";
                        break;
                    case 6:
                        retNumber = string.Format(areaCodeFormat, number.Substring(0, 3)) + number.Substring(3, 3) + "-";
                        break;
                    // Seven digits are treated as a local number with no area code: "5551234"
                    // gives "() 555-1234", or "555-1234" in dash style.
                    case 7:
                        retNumber = string.Format(
                            useDashForAreaCodeSeparator 
                                ? FORMAT_DASH_AREA_CODE_EMPTY 
                                : FORMAT_PARENS_AREA_CODE_EMPTY,
                            number.Substring(0, 3), 
                            number.Substring(3));
                        break;
                    // Ten or more digits: "5551234567" gives "(555) 123-4567", and anything past
                    // ten stays in the last group.
                    default:
                        retNumber = string.Format(areaCodeFormat, number.Substring(0, 3)) 
                            + number.Substring(3, 3) + "-" 
                            + number.Substring(6);
                        break;
                }

                // The intro string is always wrapped in spaces here, even when it is empty.
                if (ext.Length > 0)
                {
                    retNumber += " " + extIntroString + " " + ext;
                }

                return retNumber;
            }

            if (ext.Length > 0)
            {
                // Outside NorthAmerica a blank intro string is left out, leaving a single space
                // before the extension.
                string ext1 = !string.IsNullOrWhiteSpace(extIntroString)
                    ? $" {extIntroString} "
                    : " ";
                return $"{number}{ext1}{ext}";
            }

            return number;
        }

        public static Tuple<string, string> UnFormatFullPhone(string numberFormatted, 
            string extensionString, PhoneFormats format)
        {
            if (string.IsNullOrEmpty(numberFormatted))
            {
                return new Tuple<string, string>(string.Empty, string.Empty);
            }

            // Splits at the first ordinal occurrence of the marker; the text after the marker
            // becomes the extension and is unformatted the same way as the number.
            int idx = numberFormatted.IndexOf(extensionString, StringComparison.Ordinal);

            if (idx < 0)
            {
                return new Tuple<string, string>(GetPhoneUnformatted(format, numberFormatted), string.Empty);
            }

            string number = numberFormatted.Substring(0, idx);
            string retNumber = GetPhoneUnformatted(format, number);

            string ext = numberFormatted.Substring(idx + extensionString.Length);
            string retExt = GetPhoneUnformatted(format, ext);

            return new Tuple<string, string>(retNumber, retExt);
        }
    }
}
