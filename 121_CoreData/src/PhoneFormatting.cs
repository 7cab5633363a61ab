using System;
using System.Text.RegularExpressions;
using Core.Sys;

namespace Core.Data
{
	public static class PhoneFormatting
	{
		private const string AREA_CODE_FORMAT_PARENS = "({0}) ";
		private const string AREA_CODE_FORMAT_DASH = "{0}-";
		private const string FORMAT_DASH_AREA_CODE_EMPTY = "{0}-{1}";
		private const string FORMAT_PARENS_AREA_CODE_EMPTY = "() {0}-{1}";
		private static Regex _phoneSpecialChars = new Regex(@"[-(). ]");
		private static readonly Regex _onlyNumbersRegex = new Regex(@"[^0-9]", RegexOptions.None);
		//Conforms to the North American Numbering Plan (NANP)
		//Defn: the North American Numbering Plan (NANP) is the method by
		//which telephone numbers are assigned to subscribers
		//in North American countries in order to facilitate direct distance dialing. 
		private static readonly Regex _phoneNumberRegex = new Regex(@"^((\([0-9]\d{2}\)|[0-9]\d{2}))?[- .]?\d{3}[- .]?\d{4}$", RegexOptions.ExplicitCapture);
		[NotNull]
		public static string GetPhoneUnformatted(PhoneFormats format, [NotNull] string phone)
		{
			if(format == PhoneFormats.NorthAmerica)
			{
				// Only dashes, parentheses, dots and spaces are removed; other characters such as
				// letters or "+" stay in the string.
				string phoneUnformatted = PhoneFormatting._phoneSpecialChars.Replace(phone, string.Empty);
				return phoneUnformatted ?? string.Empty;					
			}
			// else
			return phone;
		}

		public static bool PhoneIsEmpty(PhoneFormats format, [NotNull] string phone)
		{
			string digitsOnly = GetPhoneUnformatted(format, phone);
			return(digitsOnly.Length == 0);
		}

		[NotNull]
		public static string GetPhoneUnformattedPadIfNeeded([NotNull] string phone, PhoneFormats format)
		{
			string digits = GetPhoneUnformatted(format, phone);

			// Seven digits are left-padded with spaces to ten, giving three blank area-code
			// positions. Eight or nine digits are right-padded with spaces. More than ten digits
			// are cut to the first ten.
			if(format == PhoneFormats.NorthAmerica && digits.Length > 0)
			{
				// pad if less than 10 (either 7 or 8)
				if(digits.Length < 10)
				{
					if(digits.Length == 7)
						// add first 3 of the 10
						return digits.PadLeft(10);
					else
						// add the last 2 of the 10
						return digits.PadRight(10);
				}
				else 
				{
					if(digits.Length > 10)
						// cut it if its more than 10
						return digits.Substring(0, 10);
				}
			}
			//else don't change it
			return digits;
		}

		public static string GetPhoneFormatted([NotNull] string value, PhoneFormats format)
		{
			if(format == PhoneFormats.NorthAmerica)
			{
				// The length is measured after trimming, but the substrings come from the
				// untrimmed value. Lengths other than 0, 7 and 10 are returned unchanged.
				switch(value.Trim().Length)
				{
					case 0:
						return string.Empty;
					case 7:
						return value.Substring(0, 3) + "-" + value.Substring(3);
					case 10:
						return value.Substring(0, 3) + "-" + value.Substring(3, 3) + "-" + value.Substring(6);
				}
			}
			// else
			return value;			
		}

		public static bool ValidatePhone(PhoneFormats format, [NotNull] string phone)
		{
			if (format == PhoneFormats.NorthAmerica)
				return ValidateUSCanPhone(phone);
			else
				return ValidatePhoneFreeForm(phone); //always true.
		}
		
		/// <summary>
		/// Blank input counts as valid. Otherwise the input must be an optional three-digit area
		/// code, with or without parentheses, followed by 3 and then 4 digits, each group
		/// optionally separated by a dash, space or dot.
		/// </summary>
		public static bool ValidateUSCanPhone([NotNull] string phone)
		{
			if (phone.Trim().Length == 0)
			{
				return true;
			}

			return _phoneNumberRegex.IsMatch(phone.Trim());
		}

		public static bool ValidatePhoneFreeForm(string phone) //having string instead of [NotNull] string, because, it has always returned true;)
		{
			return true;
		}

		[NotNull]
		public static string FormatPhone([NotNull] string number, [NotNull] string ext, string extIntroString, bool leavePhoneEmptyIfEmpty, PhoneFormats format)
		{
			return FormatPhone(number, ext, extIntroString, leavePhoneEmptyIfEmpty, format, false);
		}

		[NotNull]
		public static string FormatPhone([NotNull] string number, [NotNull] string ext, string extIntroString, bool leavePhoneEmptyIfEmpty, PhoneFormats format, bool useDashForAreaCodeSeparator)
		{
			string areaCodeFormat = useDashForAreaCodeSeparator ? AREA_CODE_FORMAT_DASH : AREA_CODE_FORMAT_PARENS;
			if (format == PhoneFormats.NorthAmerica)
			{
				// Every non-digit is stripped here, unlike GetPhoneUnformatted, which removes only
				// separator characters.
				number = _onlyNumbersRegex.Replace(number, "");
				int length = number.Length;

				string formattedNumber;

				switch (length)
				{
					case 7:
					case 10:
						// This is the most common outcome;  it's a U.S. number of the form X(XX)XXX-XXXX 
						// or XXXXX-XXXX in the case where area code is left empty

						if (length == 7)
						{
							// For example "5551234" gives "() 555-1234", or "555-1234" when dash
							// separation is chosen.
							string formatString = useDashForAreaCodeSeparator ? FORMAT_DASH_AREA_CODE_EMPTY : FORMAT_PARENS_AREA_CODE_EMPTY;
							formattedNumber = string.Format(formatString, number.Substring(0, 3), number.Substring(3));
						}
						else
						{
							formattedNumber = string.Format(areaCodeFormat, number.Substring(0, 3));
							formattedNumber += number.Substring(3, 3) + "-" + number.Substring(6);
						}
						break;
					default:
						// Partial numbers are still shaped as an area code plus the rest. For
						// example "12" gives "(12) - ", "12345" gives "(123) 45-", and "12345678"
						// gives "(123) 456-78". Empty input gives "() - " unless
						// leavePhoneEmptyIfEmpty is set.
						if (length < 3)
						{
							formattedNumber = length == 0 && leavePhoneEmptyIfEmpty ? string.Empty : string.Format(areaCodeFormat, number) + "- ";
						}
						else
						{
							formattedNumber = string.Format(areaCodeFormat, number.Substring(0, 3));
							if (length < 6)
							{
								formattedNumber += number.Substring(3) + "-";
							}
							else
							{
								formattedNumber += number.Substring(3, 3) + "-" + number.Substring(6);
							}
						}
						break;
				}

				if (ext.Length != 0)
				{
					formattedNumber += " " + extIntroString + " " + ext;
				}
				return formattedNumber;
			}
			else
			{
				if (ext.Length != 0)
				{
					// A blank intro string leaves a single space between the number and the
					// extension.
					string intro = (string.IsNullOrWhiteSpace(extIntroString))
					               	? " "
					               	: string.Format(" {0} ", extIntroString);

					return string.Format("{0}{1}{2}", number, intro, ext);
				}
				else
					return number;
			}
		}
	}
}
