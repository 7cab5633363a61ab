/*
 * Formats a double as currency text in this edit field and parses it back. Writing CurrencyAmount
 * goes through FormatCurrency, which puts an optional minus sign and the Prefix ahead of one of
 * two formatters: a plain one, or one that adds commas every three integer digits. Reading
 * CurrencyAmount parses Text through CurrencyMask.Cent.
 */
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using System;
using Shared.DecimalMath;
using Shared.Project.Utils;

namespace EldeRex.AndroidShared.Controls
{
    public class XactCurrencyControl : XactEditText
    {
        const string NumberGroupSeperator  = ",";
        bool m_noClearNext = false;
        private bool m_useThousandsSeperator = true;
        public bool UseThousandsSeperator
        {
            get => m_useThousandsSeperator;
            set => m_useThousandsSeperator = value;
        }

    
        private bool m_hideCents = false;
        public bool HideCents
        {
            get => m_hideCents;
            set => m_hideCents = value;
        }

        private bool m_negativeValue = false;
        public bool AllowNegativeValue
        {
            get => m_negativeValue;
            set => m_negativeValue = value;
        }

        private string m_prefix;
        public string Prefix
        {
            // A null prefix reads as empty, so callers can concatenate it or check its length
            // without a null test.
            get => m_prefix ?? "";
            set => m_prefix = value;
        }

        /// <summary>
        /// Empty text reads as 0. When IsDisplayValuesEnabled, writing 0 clears the text, so a zero
        /// and an empty field read back the same.
        /// </summary>
        public double CurrencyAmount
        {
            get => string.IsNullOrEmpty(Text) ? 0 : CurrencyMask.Cent.ParseDouble(Text);
            set => Text = (IsDisplayValuesEnabled && value == 0) ? "" : FormatCurrency(value);
        }

        public XactCurrencyControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        public XactCurrencyControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public XactCurrencyControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// With AllowNegativeValue, the sign is removed and written before the prefix, so -12.5
        /// becomes "-", then the prefix, then 12.5 formatted. Without it, the raw value is passed
        /// on, and the separator formatter writes its own minus after the prefix.
        /// </summary>
        private string FormatCurrency(double d)
        {
            var amount = m_negativeValue ? Math.Abs(d) : d;
            return (m_negativeValue && d < 0 ? "-" : string.Empty) + Prefix + (UseThousandsSeperator ? FormatMoneyWithSeparator(amount) : FormatMoney(amount));
        }

        private string FormatMoney(double d)
        {
            // Amounts above 99999999 skip rounding and use double.ToString. Math.Round uses its
            // default to-even midpoint rule here, so with HideCents 2.5 becomes 2, while
            // FormatMoneyWithSeparator gives 3.
            return d > 99999999 ? d.ToString() : CurrencyMask.Cent.ParseDecimal(Math.Round(d, HideCents ? 0 : 2)).ToString();
        }

        public static int Length(int b)
        {
            // Counts the decimal digits of the magnitude: 1234 gives floor(3.09) + 1 = 4.
            return (int)Math.Floor(Math.Log10(Math.Abs(b))) + 1;
        }

        private string FormatMoneyWithSeparator(double d)
        {
            if (d > 99999999)
            {
                return d.ToString();
            }

            bool isNeg = d < 0;
            d = Math.Abs(d);

            var decimals = CurrencyMask.Cent.ParseDecimal(Math.Round(d, HideCents ? 0 : 2, MidpointRounding.AwayFromZero)).ToString();

            int newlengAfterComma = decimals.Length;
            // This is the integer digit count: 0 for zero, 1 below 1, otherwise the digits of the
            // truncated value. That many leading characters of the rounded string form the integer
            // part, and the rest is kept unchanged.
            int originalLenghtAfterComma = d == 0 ? 0 : (d < 1 ? 1 : Length((int)d));
            string orignialDouble = decimals;

            string originalLeftPart = orignialDouble.Substring(0, originalLenghtAfterComma < orignialDouble.Length ? originalLenghtAfterComma : orignialDouble.Length);
            string originalRightPart = orignialDouble.Substring(originalLenghtAfterComma < orignialDouble.Length ? originalLenghtAfterComma : orignialDouble.Length, orignialDouble.Length - (originalLenghtAfterComma < orignialDouble.Length ? originalLenghtAfterComma : orignialDouble.Length));

            string newformattedNumber = "";
            // Walks the integer digits from the right and adds a comma before every third one. For
            // 1234567 with rounded text "1234567.50", the parts "1234567" and ".50" give
            // "1,234,567.50".
            for (int i = 0; i < originalLeftPart.Length; i++)
            {
                if (i % 3 == 0 && i > 0)
                    newformattedNumber = NumberGroupSeperator + newformattedNumber; // Reversing number

                newformattedNumber = originalLeftPart[originalLeftPart.Length - 1 - i] + newformattedNumber;
            }

            return (isNeg ? "-" : string.Empty) + newformattedNumber + originalRightPart;
        }

        /// <summary>
        /// Returns null for empty text. Otherwise it strips commas, spaces and every occurrence of
        /// the prefix, keeping the sign and the decimals.
        /// </summary>
        public string GetFormatedText()
        {
            string orignial = Text;
            if (string.IsNullOrEmpty(orignial) == true)
                return null;

            orignial = orignial?.Replace(NumberGroupSeperator, "");

            orignial = orignial?.Replace(" ", "");
            if (Prefix.Length > 0)
                orignial = orignial?.Replace($"{Prefix}", "");

            return orignial;
        }

        public bool IsTextEmpty()
        {
            return string.IsNullOrEmpty(Text);
        }

    }
}
