using System;
using System.Globalization;
using System.Linq;
using Android.Text;
using Java.Lang;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.InputFilters
{
    /// <summary>
    /// An android <see cref="IInputFilter"/> that restricts edittext numeric entry to comply with <see cref="CultureInfo"/> currency rules.
    /// Usage: editText.SetFilters(new Android.Text.IInputFilter[] { new CurrencyInputFilter() });
    /// </summary>
    public class CurrencyInputFilter : Object, IInputFilter
    {
        private int MaxLeftDigits { get; set; }

        public CurrencyInputFilter(int maxLeftDigits = -1)
        {
            MaxLeftDigits = maxLeftDigits;
        }

        /// <summary>
        /// This is the method that the system calls to filter the edittext input.
        /// This method omits the edited part of the text from the original text and creates a new string combining the original text
        /// with the edited text.  The new string is checked against <see cref="CultureInfo.NumberFormat"/> currency rules.
        /// </summary>
        /// <returns>Return <c>null</c> to accept the input or <c>""</c> (blank) to reject the input.</returns>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            string original = dest.ToString();
            // Builds the text as it would look after the edit, so every rule checks the final
            // result rather than the inserted piece alone.
            string newText = original.Substring(0, dstart) + source.SubSequence(start, end) + original.Substring(dend);

            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string currencyDecimalSeparator = nfi.CurrencyDecimalSeparator;
            // Differing first and last index means the separator appears at least twice, which is
            // rejected.
            int decimalPointCount = newText.IndexOf(currencyDecimalSeparator, StringComparison.Ordinal) != newText.LastIndexOf(currencyDecimalSeparator, StringComparison.Ordinal) ? 2 : 0;
            if (decimalPointCount == 2)
            {
                return new Java.Lang.String("");
            }

            int lastNumber = newText.LastIndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
            int indexOfDecimalPoint = newText.IndexOf(currencyDecimalSeparator, StringComparison.Ordinal);
            // Counts positions up to the last digit after the separator, e.g. "12.345" with "."
            // gives 3.
            int decimalCount = indexOfDecimalPoint >= 0
                ? lastNumber + 1 - indexOfDecimalPoint - currencyDecimalSeparator.Length
                : 0;

            // Too many fraction digits for the culture, e.g. 3 where CurrencyDecimalDigits is 2,
            // rejects the whole edit.
            if (decimalCount > nfi.CurrencyDecimalDigits)
            {
                // Fail
                return new Java.Lang.String("");
            }

            var secondPart = (indexOfDecimalPoint >= 0) ? indexOfDecimalPoint : newText.Length;
            var firstPart = newText.Substring(0, secondPart);
            var numbersInFirstPart = firstPart.Count(char.IsNumber);
            // A negative MaxLeftDigits, the default, disables the integer-digit limit.
            if (MaxLeftDigits >= 0 && numbersInFirstPart > MaxLeftDigits)
            {
                return new Java.Lang.String("");
            }

            return null;
        }
    }
}
