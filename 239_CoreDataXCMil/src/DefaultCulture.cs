/*
 * Holds a culture name and a default flag as XML attributes. Its static helpers build an "xx-YY"
 * name from a language and a country, map such a name back to a country, and check a name against
 * SysLang.AllSpecificCultures. CreateCultureName tries the combined name first, then the bare
 * language, then a fixed fallback.
 */
namespace Core.Data.XCMil
{
    using System.Linq;
    using System.Xml.Serialization;

    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.ResourceStrings;

    public class DefaultCulture
    {
        [XmlAttribute]
        public string CultureName;

        [XmlAttribute]
        public bool IsDefault;

        public static string CreateCultureName(CountryType country, string twoLetterISOLanguageNameOrFullCultureName, bool isGlobal = false)
        {
            // Only the first two characters are kept, so "fr-CA" and "fr" both give "fr". A
            // one-character or empty input is used as it stands.
            string twoLetterISOLanguageName = twoLetterISOLanguageNameOrFullCultureName.Length > 1
                ? twoLetterISOLanguageNameOrFullCultureName.Substring(0, 2)
                : twoLetterISOLanguageNameOrFullCultureName;
            var culture = string.Format("{0}-{1}", twoLetterISOLanguageName, Jalterel.Core.Project.Busi.CountryCode.GetCode2(country));
            if (CultureIsValid(culture))
            {
                return culture;
            }

            if (CultureIsValid(twoLetterISOLanguageNameOrFullCultureName))
            {
                return twoLetterISOLanguageName;
            }

            // Neither name is in the supported list, so isGlobal picks "nl-BE" and otherwise
            // "en-US" is used.
            return isGlobal ? "nl-BE" : "en-US";
        }

        public static CountryType GetCountryFromCulture(string cultureName)
        {
            // Accepts only the "xx-YY" shape; anything else maps to CountryType.Unknown.
            if (cultureName == null || cultureName.Length != 5 || cultureName[2] != '-')
            {
                return CountryType.Unknown;
            }

            return CountryCode.GetFromCode(cultureName.Substring(3, 2));
        }

        public static bool CultureIsValid(string culture)
        {
            return SysLang.AllSpecificCultures.Any(supportedCulture => supportedCulture == culture);
        }
    }
}
