/*
 * Describes one supported culture. It holds the specific name, the base culture it maps to, an
 * upper-cased Key for case-insensitive lookup, a parsed CultureInfo and the language prefix.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Sketch.Data.Res.Extras
{
    public class SktCultureItem
    {
        public readonly string Key;
        public readonly string SpecificCulture;
        public readonly string BaseCulture;
        public readonly CultureInfo CultureInfo;
        public readonly string Prefix;

        public SktCultureItem(string specificCulture, string baseCulture)
        {
            this.SpecificCulture = specificCulture;
            this.BaseCulture = baseCulture;
            this.Key = specificCulture.ToUpper();
            this.CultureInfo = new CultureInfo(specificCulture);
            this.Prefix = SktCultureItem.GetPrefix(specificCulture);
        }

        /// <summary>
        /// Returns the text before the first hyphen, so "de-CH" gives "de". A name with no hyphen
        /// comes back whole.
        /// </summary>
        public static string GetPrefix(string culture)
        {
            string[] array = culture.Split(new char[] { '-' });
            if (array.Length == 0) return String.Empty;
            return array[0];
        }
    }
}
