/*
 * Holds a culture name and a default flag as XML attributes, and builds and checks culture names
 * against the SysLang list of specific cultures.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Linq;
using System.Xml.Serialization;
using Core.Sys;

namespace Core.Data.XCMil
{
    public class DefaultCulture
    {
        #region Serializables
        [XmlAttribute]
        public string CultureName;
        [XmlAttribute]
        public bool IsDefault;
        #endregion

        #region Operations
        public void SetCultureName(CountryType country, string twoLetterISOLanguageName)
        {
            CultureName = CreateCultureName(country, twoLetterISOLanguageName);
        }

        /// <summary>
        /// Keeps the first two letters of the argument, so "fr" and "fr-CA" both give "fr", and
        /// joins them with the code from CountryCode.GetCode2; that name is returned if listed.
        /// Otherwise, if the argument itself is listed, only the two-letter part is returned.
        /// Failing both, the result is "nl-BE" when isGlobal and "en-US" otherwise; a null argument
        /// throws at Length.
        /// </summary>
        public static string CreateCultureName(CountryType country, string twoLetterISOLanguageNameOrFullCultureName, bool isGlobal = false)
        {
            string isoLanguageName = twoLetterISOLanguageNameOrFullCultureName.Length > 1 ?
                twoLetterISOLanguageNameOrFullCultureName.Substring(0, 2) : twoLetterISOLanguageNameOrFullCultureName;
            var cultureName = String.Format("{0}-{1}", isoLanguageName, CountryCode.GetCode2(country));
            if (CultureIsValid(cultureName))
                return cultureName;
            if (CultureIsValid(twoLetterISOLanguageNameOrFullCultureName))
                return isoLanguageName;
            return isGlobal ? "nl-BE" : "en-US";
        }
        public static CountryType GetCountryFromCulture(string cultureName)
        {
            // Only a five-character "xx-YY" form is parsed; anything else, null included, gives 0.
            return cultureName != null && cultureName.Length == 5 && cultureName[2] == '-' ? CountryCode.GetFromCode(cultureName.Substring(3, 2)) : 0;
        }

        public static bool CultureIsValid(string culture)
        {
            // Exact, case-sensitive match.
            return SysLang.AllSpecificCultures.Any(supportedCulture => supportedCulture == culture);
        }
        #endregion
    }
}
