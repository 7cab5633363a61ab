using System;
using System.Text.RegularExpressions;

using Jalterel.Core.Project;

namespace Jalterel.Core.Project.Calculations
{
	/// <summary>
	/// Class handles a lot of zipcode complexities for formatting and verification
	/// </summary>
	public static class ZipCodeFormatting
	{
		private const string FOUR_DIGIT_PATTERN = @"^\d{4}$";
		private const string BELGIUM_PATTERN = @"(?i)^(?:(?:BE|B)[- ]?)?\d{4}$";
		private const string BRAZIL_PATTERN = @"^\d{5}[- ]?\d{3}$";
		private const string FRANCE_PATTERN = @"(?i)^(?:(?:FR|F)[- ]?)?\d{5}$";
		private const string GERMANY_PATTERN = @"(?i)^(?:(?:DE|D)[- ]?)?\d{5}$";
		private const string SPAIN_PATTERN = @"(?i)^(?:(?:ES|E)[- ]?)?\d{5}$";
		private const string NETHERLANDS_PATTERN = @"(?i)^(?:NL[- ]?)?\d{4}[- ]?[A-Z]{2}$";
		/// <summary>
		/// Matches outward letters and digits, an optional separator, and then the digit and two
		/// letters of the inward part.
		/// </summary>
		private const string UK_PATTERN = @"(?i)^[a-z][a-z]?\d[a-z\d]?[- ]?\d[a-z]{2}$";
		private const string USA_PATTERN = @"^\d{5}(?:[- ]?\d{4})?$";
		private const string CANADA_PATTERN = @"(?i)^[a-z]\d[a-z][- ]?\d[a-z]\d$";
		/// <summary>
		/// These are used only in FormatGlobalPostalCode, to place a dash after a one- or
		/// two-letter country prefix.
		/// </summary>
		private const string ONE_LETTER_EUROPEAN_PATTERN = @"(?i)^(?:[a-z][- ]?)\d{4}\d?$";
		private const string TWO_LETTER_EUROPEAN_PATTERN = @"(?i)^(?:[a-z]{2}[- ]?)\d{4}\d?$";

		/// <summary>
		/// Validates a postal code for the given country
		/// </summary>
		/// <param name="format">formatting</param>
		/// <param name="country">country to check against</param>
		/// <param name="code">string to validate</param>
		/// <param name="skippedInput">whether the input was skipped</param>
		/// <returns>true if a valid zipcode</returns>
		public static bool ValidatePostal(AddressFormats format, CountryType country, string code, bool skippedInput)
		{
			// Everyone wants blank zipcode to be a valid zip
			if (code.Length == 0)
				return true;

			// Trim whitespace for validation
			code = code.Trim().TrimEnd(new char[] { '-' });

			// Do the edge tesing for specific countries
			switch (country)
			{
			case CountryType.Australia:
				return Regex.IsMatch(code, FOUR_DIGIT_PATTERN);

			case CountryType.Belgium:
				return Regex.IsMatch(code, BELGIUM_PATTERN);

			case CountryType.Brazil:
				return Regex.IsMatch(code, BRAZIL_PATTERN);

			case CountryType.France:
				return Regex.IsMatch(code, FRANCE_PATTERN);

			case CountryType.Germany:
				return Regex.IsMatch(code, GERMANY_PATTERN);

			case CountryType.Spain:
				return Regex.IsMatch(code, SPAIN_PATTERN);

			case CountryType.Netherlands:
				return Regex.IsMatch(code, NETHERLANDS_PATTERN);

			case CountryType.NewZealand:
				return Regex.IsMatch(code, FOUR_DIGIT_PATTERN);

			case CountryType.Ireland:
				// Any non-empty code is accepted for Ireland.
				return true;

			case CountryType.UnitedKingdom:
				return Regex.IsMatch(code, UK_PATTERN);

			case CountryType.USA:
				return Regex.IsMatch(code, USA_PATTERN);

			case CountryType.Canada:
				return Regex.IsMatch(code, CANADA_PATTERN);
			}

			// A code for a country without a case here is invalid unless it is blank.
			return false;
		}

		/// <summary>
		/// gets unformatted postcode by removing dash and space
		/// </summary>
		/// <param name="postal">postal code to unformat</param>
		/// <returns>unformatted string</returns>
		public static string Unformatted(string postal)
		{
			return postal.Replace("-", "").Replace(" ", "");
		}

		/// <summary>
		/// returns true if the zip code is empty (or unformatted is empty)
		/// </summary>
		/// <param name="postal">postal to check</param>
		/// <returns>true if empty</returns>
		public static bool ZipCodeIsEmpty(string postal)
		{
			return (Unformatted(postal).Length == 0);
		}

		/// <summary>
		/// Formats a postal code using the given address format.
		/// </summary>
		/// <param name="format">The address format to use.</param>
		/// <param name="code">The Postal code to format.</param>
		/// <returns>The formatted postal code.</returns>
		public static string FormatPostal(AddressFormats format, string code)
		{
			// Formatting always starts from the code with dashes and spaces removed, so the
			// separators it inserts end up in fixed positions.
			string str = ZipCodeFormatting.Unformatted(code);
			if (str.Length == 0)
				return str;
			else if (format != AddressFormats.UK)
			{
				// Outside the global format, a code starting with a digit is treated as a US zip
				// code and anything else as a Canadian postal code.
				if (str[0] >= '0' && str[0] <= '9')
					return ZipCodeFormatting.FormatUSZipCode(str);
				else
					return ZipCodeFormatting.FormatCanPostalCode(str);
			}
			else
				return ZipCodeFormatting.FormatGlobalPostalCode(str);
		}

		/// <summary>
		/// Formats a US Zip code, adding a dash after the
		/// first five characters when the code is longer.
		/// </summary>
		/// <param name="code">The code to format.</param>
		/// <returns>The formatted code.</returns>
		public static string FormatUSZipCode(string code)
		{
			code = code.Trim();
			code = ZipCodeFormatting.Unformatted(code);
			if (code.Length > 5)
				code = code.Insert(5, "-");

			return code;
		}

		/// <summary>
		/// Formats a global postal code (it removes any common
		/// punctuation used and formats it by the pattern
		/// it matches)
		/// </summary>
		/// <param name="code">The code to format.</param>
		/// <returns>The formatted code.</returns>
		public static string FormatGlobalPostalCode(string code)
		{
			if (string.IsNullOrEmpty(code))
				return string.Empty;

			code = ZipCodeFormatting.Unformatted(code);
			code = code.ToUpper();

			// The order of the checks matters because a code can match more than one pattern. The
			// UK check runs first so that a space is placed before the last three characters, as
			// in "SW1A1AA" becoming "SW1A 1AA".
			if (Regex.IsMatch(code, ZipCodeFormatting.UK_PATTERN))
			{
				int insertIndex = code.Length - 3;
				return code.Insert(insertIndex, " ");
			}
			else if (Regex.IsMatch(code, ZipCodeFormatting.NETHERLANDS_PATTERN))
			{
				// Longer than six characters means an NL prefix is present, and a dash goes after
				// it. Then the two trailing letters are split off with a space, giving "NL-1234
				// AB".
				if (code.Length > 6)
					code = code.Insert(2, "-");

				if (code.Length > 4)
					code = code.Insert(code.Length - 2, " ");

				return code;
			}
			else if (Regex.IsMatch(code, ZipCodeFormatting.ONE_LETTER_EUROPEAN_PATTERN))
			{
				return code.Insert(1, "-");
			}
			else if (Regex.IsMatch(code, ZipCodeFormatting.TWO_LETTER_EUROPEAN_PATTERN))
			{
				return code.Insert(2, "-");
			}
			else if (Regex.IsMatch(code, ZipCodeFormatting.BRAZIL_PATTERN))
			{
				return code.Insert(5, "-");
			}

			return code;
		}

		public static string FormatCanPostalCode(string code)
		{
			code = ZipCodeFormatting.Unformatted(code);
			code = code.ToUpper();
			// Canadian codes get a space after the third character, so "K1A0B1" becomes "K1A 0B1".
			if (code.Length > 3)
				return code.Insert(3, " ");
			else
				return code;
		}
	}
}
