/*
 * Supplies number-format settings and strips formatting out of currency, percent and plain number
 * strings so they can be parsed. Each Unformat method has one form that uses the current culture's
 * settings through NumFmt and another that takes explicit settings. In both forms the decimal
 * separator stays in place.
 */
using System.Globalization;
using NUtils;

namespace Jalterel.Core.Pricelist.Busi
{
    public class NumberFormats
    {
        static private NumberFormatInfo _engNumFormatWithoutSep = null;
        public static NumberFormatInfo EngNumFmtNoSep
        {
            get
            {
                // Built once, on first use, from a clone of the en-US settings, so clearing the
                // group separators leaves the culture's own object untouched. With these settings,
                // 1234.5 formatted with N2 gives 1234.50, not 1,234.50.
                if (_engNumFormatWithoutSep == null)
                {
                    _engNumFormatWithoutSep =
                        (NumberFormatInfo)new CultureInfo("en-US").NumberFormat.Clone();
                    _engNumFormatWithoutSep.CurrencyGroupSeparator = "";
                    _engNumFormatWithoutSep.NumberGroupSeparator = "";
                }

                return _engNumFormatWithoutSep;
            }
        }

        public static NumberFormatInfo NumFmt
        {
            // Read afresh on each call, so it follows culture changes on the current thread.
            get { return NumberFormatInfo.CurrentInfo; }
        }

        public static string UnformatCurrency(string val)
        {
            return UnformatCurrency(val, NumFmt);
        }

        public static string UnformatCurrency(string val, NumberFormatInfo numFmt)
        {
            string noSymbol = val.Replace(numFmt.CurrencySymbol, StringUtil.Empty);
            // String.Replace throws on an empty search string, hence the length check before the
            // group separator is removed; under en-US, $1,234.50 becomes 1234.50.
            return (numFmt.CurrencyGroupSeparator.Length > 0 ? noSymbol.Replace(numFmt.CurrencyGroupSeparator, StringUtil.Empty) : noSymbol).
                Replace(StringUtil.Blank, StringUtil.Empty);
        }

        public static string UnformatPercent(string val)
        {
            return UnformatPercent(val, NumFmt);
        }

        public static string UnformatPercent(string val, NumberFormatInfo numFmt)
        {
            return val.
                Replace(numFmt.PercentSymbol, StringUtil.Empty).
                Replace(numFmt.PercentGroupSeparator, StringUtil.Empty).
                Replace(StringUtil.Blank, StringUtil.Empty);
        }

        public static string UnformatNumber(string val)
        {
            return UnformatNumber(val, NumFmt);
        }

        public static string UnformatNumber(string val, NumberFormatInfo numFmt)
        {
            return (numFmt.NumberGroupSeparator.Length > 0 ? val.Replace(numFmt.NumberGroupSeparator, StringUtil.Empty) : val).
                Replace(StringUtil.Blank, StringUtil.Empty);
        }
    }
}
