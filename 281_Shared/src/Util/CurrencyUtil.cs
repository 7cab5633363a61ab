/*
 * Parses and formats currency text by the current UI culture's number rules. The symbol comes from
 * the caller or, when none is given, from the stored default preference. Parsers return a bool and
 * leave -1 in the out value on failure. Formatters build a changeable copy of the culture so that
 * its symbol can be replaced.
 */
using Shared.Managers;
using System;
using System.Globalization;

namespace Shared.Util
{
	public static class CurrencyUtil
	{
		/// <summary>
		/// Returns 0 both for empty text and for text that doesn't parse, so a result of 0 can't
		/// tell these apart from a real zero.
		/// </summary>
		public static Double DoubleValueOf(string text, string currencySymbol = null)
		{
			double value;
			if (!(String.IsNullOrEmpty(text)) && CurrencyUtil.ToDouble(text, out value, currencySymbol))
			{
				return value;
			}
			else
			{
				return 0.00;
			}
		}

		/// <summary>
		/// ArgumentNullException is caught before ArgumentException because it derives from it.
		/// </summary>
		public static bool ToDecimal(string currencyString, out decimal value)
		{
			value = -1.0m;

			try
			{
				value = decimal.Parse(currencyString, NumberStyles.Currency, CultureInfo.CurrentUICulture);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			catch (ArgumentNullException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public static bool ToDouble(string currencyString, out double value, string currencySymbol = null)
		{
			value = -1.0;

			try
			{
				currencySymbol = DetermineCurrencySymbol(currencySymbol);
				// TrimStart and TrimEnd treat the symbol as a set of characters, so a multi-letter
				// symbol strips any of its letters from the ends. "$1,234.50" with "$" becomes
				// "1,234.50", which en-US parses to 1234.5.
				currencyString = currencyString.TrimEnd(currencySymbol.ToCharArray());
				currencyString = currencyString.TrimStart(currencySymbol.ToCharArray());
				currencyString = currencyString.Trim();

				value = Double.Parse(currencyString, NumberStyles.Currency, CultureInfo.CurrentUICulture);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			catch (ArgumentNullException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		public static string ToString(decimal value)
		{
			return string.Format(CultureInfo.CurrentUICulture, "{0:C}", value);
		}

		public static string ToString(double value)
		{
			return string.Format(CultureInfo.CurrentUICulture, "{0:C}", value);
		}

		/// <summary>
		/// Text that doesn't parse comes back as zero, formatted with the culture's currency
		/// format.
		/// </summary>
		public static string Reformat(string currencyString)
		{
			decimal value;
			if (ToDecimal(currencyString, out value))
			{
				return ToString(value);
			}
			return ToString(0.0m);
		}

		/// <summary>
		/// Building the culture from its name gives a NumberFormatInfo that can be changed. 1234.5
		/// in en-GB with "£" and 2 places gives "£1,234.50".
		/// </summary>
		public static string GetFormattedCurrency(this double amount, string currencySymbol = null, int decimalPlaces = Constants.DefaultDecimalPlaces)
		{
			//The following Create is a hack fix for abbreviation but not differentiating between language and region;
			var culture = new CultureInfo(CultureInfo.CurrentUICulture.Name);
			var numberFormatInfo = culture.NumberFormat;
			numberFormatInfo.CurrencySymbol = DetermineCurrencySymbol(currencySymbol);
			numberFormatInfo.CurrencyNegativePattern = culture.NumberFormat.CurrencyNegativePattern;
			numberFormatInfo.CurrencyPositivePattern = culture.NumberFormat.CurrencyPositivePattern;
			return (amount).ToString($"C{decimalPlaces}", numberFormatInfo);
		}

		public static string GetRoundedFormattedCurrency(double amount, string currencySymbol = null)
		{
			//The following Create is a hack fix for abbreviation but not differentiating between language and region;
			var roundedAmount = Math.Round(amount, 0);
			var culture = new CultureInfo(CultureInfo.CurrentUICulture.Name);
			var numberFormatInfo = culture.NumberFormat;
			numberFormatInfo.CurrencySymbol = DetermineCurrencySymbol(currencySymbol);
			numberFormatInfo.NumberDecimalDigits = 0;
			numberFormatInfo.CurrencyNegativePattern = culture.NumberFormat.CurrencyNegativePattern;
			numberFormatInfo.CurrencyPositivePattern = culture.NumberFormat.CurrencyPositivePattern;
			return (roundedAmount).ToString("C0", numberFormatInfo);
		}

		/// <summary>
		/// A non-empty argument wins. Otherwise each call creates a new preferences object to read
		/// the default symbol.
		/// </summary>
		private static string DetermineCurrencySymbol(string currencySymbol)
		{
			if (!string.IsNullOrEmpty(currencySymbol))
			{
				return currencySymbol;
			}

			// Current currencies are $ and £. If more currencies are needed
			// store the symbol for each language.
			return FactoryManager.PreferenceFactory.Create().DefaultCurrencySymbol;
		}

        /// <summary>
        /// Returns an empty string when the state is null, the id is unknown or the currency has no
        /// symbol.
        /// </summary>
        public static string GetCurrencySymbolFromCurrencyId(Ixrerio.Interface.ITables.IXm8State xm8State, int currencyID)
        {
            if (xm8State == null)
            {
                return string.Empty;
            }

            var currencySymbol = string.Empty;
            if (xm8State.CurrencyInfo.Currencies.Get(currencyID, out var currency))
            {
                currencySymbol = currency?.Symbol ?? string.Empty;
            }
            return currencySymbol;
        }
    }
}
