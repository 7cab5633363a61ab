/*
 * Collects .NET numeric format specifiers as constants, plus helpers that strip culture symbols
 * from formatted text. Each Unformat method removes the currency or percent symbol, group
 * separators and spaces. They use the current culture unless a NumberFormatInfo is passed.
 * EngNumFmtNoSep lazily builds and caches an en-US format with empty group separators. Formats
 * exposes the current culture's date patterns.
 */
using System;
using System.Globalization;

namespace Core.Sys
{
	public class NumberFormats
	{
		// Constants for string to generate a currency string.
		public const string CURRENCY = "c";
		public const string CURRENCY_0DEC = "c0";
		public const string CURRENCY_2DEC = "c2";
		public const string CURRENCY_3DEC = "c3";

		// Constants for string to generate a percent string.
		public const string PERCENT = "p";
		public const string PERCENT_0DEC = "p0";
		public const string PERCENT_1DEC = "p1";
		public const string PERCENT_2DEC = "p2";
		public const string PERCENT_3DEC = "p3";

		// Constants for string to generate a num
		public const string NUMBER = "n";		// default 2 decimal digits
		public const string NUMBER_0DEC = "n0";
		public const string NUMBER_1DEC = "n1";
		public const string NUMBER_2DEC = "n2";
		public const string NUMBER_3DEC = "n3";
		public const string NUMBER_4DEC = "n4";
		public const string NUMBER_5DEC = "n5";

		/// <summary>
		/// A custom pattern rather than a standard specifier: 7 formats as "07".
		/// </summary>
		public const string NUMBER_2DIG_0DEC = "00";

		private static NumberFormatInfo _engNumFormatWithoutSep;

		public static NumberFormatInfo EngNumFmtNoSep
		{
			get
			{
				if(_engNumFormatWithoutSep == null)
				{
					// Passing false ignores user overrides, and Clone gives a writable copy so the
					// separators can be cleared. With this format, 1234567.5 under "n2" gives
					// "1234567.50".
					_engNumFormatWithoutSep = (NumberFormatInfo)new CultureInfo("en-US", false).NumberFormat.Clone();
					_engNumFormatWithoutSep.CurrencyGroupSeparator = "";
					_engNumFormatWithoutSep.NumberGroupSeparator = "";
				}
				return _engNumFormatWithoutSep;
			}
		}

        [NotNull]
		public static NumberFormatInfo NumFmt
		{
			// Read again on every call, so the parameterless Unformat overloads follow the
			// thread's current culture.
			get { return NumberFormatInfo.CurrentInfo; }
		}

        public static string UnformatCurrency([NotNull]string val)
        {
            return UnformatCurrency(val, NumFmt);
        }

        public static string UnformatCurrency([NotNull]string val, [NotNull]NumberFormatInfo numFmt)
        {
            string noSymbol = val.Replace(numFmt.CurrencySymbol, "");
            // The length check skips Replace when the separator is empty, because String.Replace
            // throws on an empty old value. With en-US, "$1,234.50" becomes "1234.50".
            return (numFmt.CurrencyGroupSeparator.Length > 0 ? noSymbol.Replace(numFmt.CurrencyGroupSeparator, "") : noSymbol).Replace(" ", "");
        }

        public static string UnformatPercent([NotNull]string val)
        {
            return UnformatPercent(val, NumFmt);
        }

        public static string UnformatPercent([NotNull]string val, [NotNull]NumberFormatInfo numFmt)
        {
            // For example, "12.50 %" becomes "12.50"; the decimal separator is kept.
            return val.Replace(numFmt.PercentSymbol, "").Replace(numFmt.PercentGroupSeparator, "").Replace(" ", "");
        }

        public static string UnformatNumber([NotNull]string val)
        {
            return UnformatNumber(val, NumFmt);
        }

        public static string UnformatNumber([NotNull]string val, [NotNull]NumberFormatInfo numFmt)
        {
            // With en-US, "1,234,567.5" becomes "1234567.5".
            return (numFmt.NumberGroupSeparator.Length > 0 ? val.Replace(numFmt.NumberGroupSeparator, "") : val).Replace(" ", "");
        }

	}

	public class Formats
	{
		public static string DateTime
		{
			get
			{
				DateTimeFormatInfo theInfo = DateTimeFormatInfo.CurrentInfo;
				// With en-US, this gives "M/d/yyyy (h:mm:ss tt)".
				return String.Format("{0} ({1})", theInfo.ShortDatePattern, theInfo.LongTimePattern);
			}
		}
        public static string ShortDate
        {
            get
            {
                return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            }
        }
	}
}
