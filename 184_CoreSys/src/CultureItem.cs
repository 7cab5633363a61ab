using System.Globalization;

namespace Core.Sys
{
    /// <summary>
    /// A specific culture together with the base culture it maps to
    /// </summary>
    public class CultureItem
    {
        /// <summary>
        /// Key is the upper-cased culture name so lookups in SysLang can ignore case.
        /// </summary>
        public readonly string Key;
        public readonly string SpecificCulture;
        public readonly string BaseCulture;
        public readonly CultureInfo CultureInfo;
        public readonly string Prefix;

        public CultureItem(
            [NotNull] string specificCulture,
            [NotNull] string baseCulture)
        {
            SpecificCulture = specificCulture;
            BaseCulture = baseCulture;
            // ToUpper uses the current culture.
            Key = specificCulture.ToUpper();
            // Building CultureInfo here means an unknown culture name fails when the item is
            // constructed.
            CultureInfo = new CultureInfo(specificCulture);
            Prefix = GetPrefix(specificCulture);
        }

        /// <summary>
        /// Get the language prefix of a culture name, e.g. "en" for "en-US"
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string GetPrefix([NotNull] string culture)
        {
            // The prefix is the text before the first hyphen, e.g. "fr-CA" gives "fr"; a name with
            // no hyphen is returned whole.
            string[] parts = culture.Split('-');
            if (parts.Length == 0)
            {
                return string.Empty;
            }
            return parts[0];
        }
    }
}
