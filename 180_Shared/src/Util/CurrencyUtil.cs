using System;
using System.Globalization;
using Shared.Managers;

namespace Shared.Util
{
	public static class CurrencyUtil
	{
		public static double DoubleValueOf(string text, string currencySymbol = null)
		{
			double val;
			// If we do not consume the text, or if the text is null, or whitespace, then return 0.0
			if (!string.IsNullOrEmpty(text) && ToDouble(text, out val, currencySymbol))
			{
				return val;
			}

			return 0.0;
		}

		public static bool ToDecimal(string currencyString, out decimal value)
		{
			// On failure, value is left at -1, so check the return value rather than the number.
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
				// Trimming removes any of the symbol's characters, not the symbol as a unit. For
				// example, with "$", the text "$ 12.50" becomes " 12.50" and then "12.50" after
				// Trim.
				currencyString = currencyString.TrimEnd(currencySymbol.ToCharArray());
				currencyString = currencyString.TrimStart(currencySymbol.ToCharArray());
				currencyString = currencyString.Trim();
				
				value = double.Parse(currencyString, NumberStyles.Currency, CultureInfo.CurrentUICulture);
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
		/// Unparsable input is shown as a formatted zero rather than reported.
		/// </summary>
		public static string Reformat(string currencyString)
		{
			decimal totalCost;
			if (ToDecimal(currencyString, out totalCost))
			{
				return ToString(totalCost);
			}
			return ToString(0.0m);
		}

        public static string GetFormattedCurrency(double amount, string currencySymbol = null)
        {
            // A new CultureInfo is built so its NumberFormat can be changed without touching the
            // shared current culture.
            CultureInfo currentCulture = new CultureInfo(CultureInfo.CurrentUICulture.Name);
            System.Globalization.NumberFormatInfo currencyFormat = currentCulture.NumberFormat;

            currencyFormat.CurrencySymbol = DetermineCurrencySymbol(currencySymbol);
            currencyFormat.CurrencyNegativePattern = currentCulture.NumberFormat.CurrencyNegativePattern;
            currencyFormat.CurrencyPositivePattern = currentCulture.NumberFormat.CurrencyPositivePattern;

            return amount.ToString("c",currencyFormat);
        }

        public static string GetRoundedFormattedCurrency(double amount, string currencySymbol = null)
        {
            // Math.Round rounds midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4.
            double result = Math.Round(amount, 0);
            CultureInfo currentCulture = new CultureInfo(CultureInfo.CurrentUICulture.Name);
            System.Globalization.NumberFormatInfo currencyFormat = currentCulture.NumberFormat;

            currencyFormat.CurrencySymbol = DetermineCurrencySymbol(currencySymbol);
            currencyFormat.NumberDecimalDigits = 0;
            currencyFormat.CurrencyNegativePattern = currentCulture.NumberFormat.CurrencyNegativePattern;
            currencyFormat.CurrencyPositivePattern = currentCulture.NumberFormat.CurrencyPositivePattern;

            return result.ToString("C0",currencyFormat);
        }

		private static string DetermineCurrencySymbol(string currencySymbol)
		{
			if (!String.IsNullOrEmpty(currencySymbol))
			{
				return currencySymbol;
			}

			// An empty symbol counts as absent. A new preferences object is created on every call.
			return FactoryManager.PreferenceFactory.Create().DefaultCurrencySymbol;
		}
	}
}
