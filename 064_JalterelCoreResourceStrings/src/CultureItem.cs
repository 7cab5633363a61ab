/*
 * Describes one culture: its specific name, a base culture, an uppercased key and the CultureInfo
 * built from the name. It also stores the language prefix taken from the name.
 */
using System.Globalization;

namespace Jalterel.Core.ResourceStrings
{
    public class CultureItem
    {
        public readonly string Key;
        public readonly string SpecificCulture;
        public readonly string BaseCulture;
        public readonly CultureInfo CultureInfo;
        public readonly string Prefix;

        public CultureItem(string specificCulture, string baseCulture)
        {
            SpecificCulture = specificCulture;
            BaseCulture = baseCulture;
            // ToUpper uses the current culture's casing rules, so "en-us" becomes "EN-US".
            Key = specificCulture.ToUpper();
            // Throws CultureNotFoundException if the name is not a culture .NET recognizes.
            CultureInfo = new CultureInfo(specificCulture);
            Prefix = GetPrefix(specificCulture);
        }

        public static string GetPrefix(string culture)
        {
            var x = culture.Split('-');
            if (x.Length ==0) return string.Empty;
            // Returns the text before the first '-': "en-US" gives "en", and "fr" gives "fr".
            return x[0];
        }
    }
}
