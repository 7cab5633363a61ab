/*
 * Checks and formats postal codes with regular expressions. ValidatePostal picks one pattern per
 * country, while FormatPostal strips dashes and spaces through Unformatted, then sends North
 * American codes to the US or Canadian formatter by their first character and all others to
 * FormatGlobalPostalCode, which tries patterns in a fixed order and inserts a separator for the
 * first match.
 */
using System;
using System.Text.RegularExpressions;
using Core.Sys;

namespace Core.Data
{
	public static class ZipCodeFormatting
	{
		private const string FOUR_DIGIT_PATTERN = @"^\d{4}$";

		private const string BELGIUM_PATTERN	= @"(?i)^(?:(?:BE|B)[- ]?)?\d{4}$";
		private const string BRAZIL_PATTERN				= @"^\d{5}[- ]?\d{3}$";
		private const string FRANCE_PATTERN		= @"(?i)^(?:(?:FR|F)[- ]?)?\d{5}$";
		private const string GERMANY_PATTERN	= @"(?i)^(?:(?:DE|D)[- ]?)?\d{5}$";
		private const string SPAIN_PATTERN		= @"(?i)^(?:(?:ES|E)[- ]?)?\d{5}$";

		private const string NETHERLANDS_PATTERN = @"(?i)^(?:NL[- ]?)?\d{4}[- ]?[A-Z]{2}$";

		private const string UK_PATTERN	= @"(?i)^[a-z][a-z]?\d[a-z\d]?[- ]?\d[a-z]{2}$";
		private const string USA_PATTERN = @"^\d{5}(?:[- ]?\d{4})?$";
		private const string CANADA_PATTERN = @"(?i)^[a-z]\d[a-z][- ]?\d[a-z]\d$";

		// zzzz
		// z-zzzz
		// zzzzz
		// z-zzzzz
		// z zzzzz
		private const string ONE_LETTER_EUROPEAN_PATTERN = @"(?i)^(?:[a-z][- ]?)\d{4}\d?$";

		// zz-zzzz
		// zz zzzz
		private const string TWO_LETTER_EUROPEAN_PATTERN = @"(?i)^(?:[a-z]{2}[- ]?)\d{4}\d?$";

		/// <summary>
		/// Determines whether the provided code meets the rules for the given
		/// country.	
		/// </summary>
		/// <param name="country">The country for which to validate the zip code.</param>
		/// <param name="code">The code to validate.</param>
		/// <param name="skippedInput">true if the zip code input was skipped</param>
		/// <returns></returns>
		public static bool ValidatePostal(AddressFormats format, CountryType country, [NotNull] string code, bool skippedInput)
		{
			// Only a truly empty string passes here; whitespace is trimmed afterwards, so " "
			// becomes "" and is checked against the country pattern, which for the USA fails.
			if (code.Length == 0) { return true; }

			// Trailing dashes are dropped, so "12345-" is checked as "12345".
			code = code.Trim().TrimEnd(new char[] { '-' });

			switch (country)
			{
				case CountryType.AUSTRIA:
					return Regex.IsMatch(code, FOUR_DIGIT_PATTERN);

				case CountryType.BELGIUM:
					return Regex.IsMatch(code, BELGIUM_PATTERN);

				case CountryType.BRAZIL:
					return Regex.IsMatch(code, BRAZIL_PATTERN);

				case CountryType.FRANCE:
					return Regex.IsMatch(code, FRANCE_PATTERN);

				case CountryType.GERMANY:
					return Regex.IsMatch(code, GERMANY_PATTERN);

				case CountryType.SPAIN:
					return Regex.IsMatch(code, SPAIN_PATTERN);

				case CountryType.NETHERLANDS:
					return Regex.IsMatch(code, NETHERLANDS_PATTERN);

				case CountryType.SWITZERLAND:
					return Regex.IsMatch(code, FOUR_DIGIT_PATTERN);

				case CountryType.Bahamas:
					// Pretty much anything goes
					return true;

				case CountryType.UK:
					return Regex.IsMatch(code, UK_PATTERN);

				case CountryType.USA:
					return Regex.IsMatch(code, USA_PATTERN);

				case CountryType.CANADA:
					return Regex.IsMatch(code, CANADA_PATTERN);

				case CountryType.UNKNOWN:
				default:
					// UNKNOWN and any country without a case are rejected.
					return false;
			}
		}

		[NotNull]
		public static string Unformatted([NotNull] string postal)
		{
			return postal.Replace("-", "").Replace(" ", "");
		}

		public static bool ZipCodeIsEmpty([NotNull] string postal)
		{
			string s = Unformatted(postal);
			return (s.Length == 0);
		}

		/// <summary>
		/// Converts a raw ZIP/Postal code into its display representation.
		///
		///	US form: ZIP+4 (96789-6789)
		///	U.K. form: AZZ ZAZ (e.g. UB7 1RP)
		///	Netherlands form: 99XX XX (e.g. 1234 AB)
		/// </summary>
		public static string FormatPostal(AddressFormats format, [NotNull] string code)
		{
			// Very important:  Keep this trimming behavior in line with what Unformatted does
			string postal = Unformatted(code);

			if (postal.Length == 0) { return postal; }

			if (format != AddressFormats.NorthAmerica)
			{
				return FormatGlobalPostalCode(postal);
			}
			else if (postal[0] >= '0' && postal[0] <= '9')
			{
				// A leading digit is treated as a US ZIP, anything else as a Canadian code.
				return FormatUSZipCode(postal);
			}
			else
			{
				return FormatCanPostalCode(postal);
			}
		}

		public static string FormatUSZipCode([NotNull] string code)
		{
			code = code.Trim();
			code = Unformatted(code);

			// Only codes longer than five characters get a dash, so "967896789" becomes
			// "96789-6789" and "96789" is returned unchanged.
			if (code.Length > 5)
				code = code.Insert(5, "-");

			return code;
		}

		public static string FormatGlobalPostalCode([NotNull] string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return string.Empty;
			}

			code = Unformatted(code);
			code = code.ToUpper();

			// The order of checks matters because the code has no separators left. A UK code gets
			// a space before its last three characters: "UB71RP" becomes "UB7 1RP".
			if (Regex.IsMatch(code, UK_PATTERN))
			{
				int insertPos = code.Length - 3;
				return code.Insert(insertPos, " ");
			}
			else if (Regex.IsMatch(code, NETHERLANDS_PATTERN))
			{
				// A Dutch code with its NL prefix is longer than six, so "NL1234AB" becomes
				// "NL-1234AB" and then "NL-1234 AB", while "1234AB" becomes "1234 AB".
				if (code.Length > 6)
				{
					code = code.Insert(2, "-");
				}

				int insertPos = code.Length - 2;
				code = code.Insert(insertPos, " ");
				return code;
			}
			else if (Regex.IsMatch(code, ONE_LETTER_EUROPEAN_PATTERN))
			{
				// Letter-prefixed codes get a dash after the prefix: "D12345" gives "D-12345" and
				// "DE12345" gives "DE-12345"; a Brazilian "12345678" gives "12345-678".
				return code.Insert(1, "-");
			}
			else if (Regex.IsMatch(code, TWO_LETTER_EUROPEAN_PATTERN))
			{
				return code.Insert(2, "-");
			}
			else if (Regex.IsMatch(code, BRAZIL_PATTERN))
			{
				return code.Insert(5, "-");
			}

			// Codes matching no pattern, such as "12345", come back uppercased without separators.
			return code;
		}

		public static string FormatCanPostalCode([NotNull] string code)
		{
			code = Unformatted(code);
			code = code.ToUpper();

			// "K1A0B1" becomes "K1A 0B1"; codes of three characters or fewer are returned without
			// a space.
			if (code.Length > 3)
				return code.Insert(3, " ");
			else
				return code;
		}
	}
}
