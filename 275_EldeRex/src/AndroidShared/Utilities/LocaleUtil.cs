/*
 * Applies one locale across the app. The requested language and country are mapped to the closest
 * supported culture code, and that code becomes the .NET default thread culture and UI culture.
 * From it, the region format, default country and currency symbol are written into Preferences,
 * and the same code is then pushed into the Android locale and resource configuration. The string
 * overload and the language/country overload both funnel into the AndroidLocale overload.
 */
using Java.Util;
using Shared.Util;
using Android.App;
using Android.Content;
using Android.Content.Res;
using static Android.Content.Res.Configuration;
using AndroidLocale = Java.Util.Locale;
using Jalterel.Core.Project;
using Core.Sys;
using Shared.Models;
using Shared.Logging;

namespace EldeRex.AndroidShared.Utilities
{
    class LocaleUtil
    {
        /// <summary>
        /// Expects a code shaped like "en-US", where the first two characters are the language and
        /// characters 3–4 are the country, so "en-US" gives "en" and "US"; a string shorter than
        /// five characters throws ArgumentOutOfRangeException.
        /// </summary>
        public static void SetLocale(string cultureCode, bool isNewLocale)
        {
            var language = cultureCode.Substring(0, 2);
            var country = cultureCode.Substring(3, 2);

            SetLocale(language, country, isNewLocale);
        }

        public static void SetLocale(string language, string country, bool isNewLocale)
        {
            SetLocale(new AndroidLocale(language, country), isNewLocale);
        }

        public static void SetLocale(AndroidLocale desiredLocale, bool isNewLocale)
        {
            // Resolving also sets up RegionUtil's region, and it runs before RegionUtil.IsGlobal
            // is read below.
            var languageCode = ResolveClosestSupportedCultureCode(desiredLocale);

            var xwDesiredLocale = new System.Globalization.CultureInfo(languageCode, true);
            Cultures.Current = languageCode;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = xwDesiredLocale;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = xwDesiredLocale;

            Preferences.Instance.RegionFormat = RegionLanguage.GetFormat(xwDesiredLocale.Name, RegionUtil.IsGlobal);
            var country = RegionLanguage.GetCountryType(Preferences.Instance.RegionFormat, RegionUtil.IsGlobal);
            Preferences.Instance.DefaultCountry = CountryModel.GetFullCountryName((Jalterel.Core.Project.CountryType)country);
            Preferences.Instance.DefaultCurrencySymbol = Cultures.CurrentInfo.NumberFormat.CurrencySymbol;

            // The settings log entry is written only when the caller flags a new locale; the
            // culture is applied either way.
            if (isNewLocale)
            {
                SettingsLogger.LanguageChanged(languageCode);
            }

            SetConfigurationLocale(languageCode);
        }

        private static string ResolveClosestSupportedCultureCode(AndroidLocale locale)
        {
            string cultureCode;
            var appReg = (ApplicationRegionEnum)Preferences.Instance.ApplicationRegion;
            // With no stored application region, the region is derived from the locale's country
            // and the login culture list is used; otherwise the stored region drives both.
            if (ApplicationRegionEnum.Unknown == appReg)
            {
                RegionUtil.SetupRegionFromCultureCountry(locale.Country);
                cultureCode = RegionUtil.GetClosestSupportedLoginCulture(locale.Language, locale.Country);
            }
            else
            {
                RegionUtil.SetupRegionFromApplicationRegionEnum((Core.Data.ApplicationRegionEnum)appReg);
                cultureCode = RegionUtil.GetClosestSupportedCulture(locale.Language, locale.Country);
            }

            return cultureCode;
        }

        private static void SetConfigurationLocale(string cultureCode)
        {
            // Splits the resolved code the same way as the string overload, so the code must also
            // have the ll-CC shape.
            var language = cultureCode.Substring(0, 2);
            var country = cultureCode.Substring(3, 2);
            var locale = new AndroidLocale(language, country);

            AndroidLocale.Default = locale;

            var context = Application.Context;
            var config = new Configuration(context.Resources.Configuration)
            {
                Locale = locale
            };
            context.Resources.UpdateConfiguration(config, context.Resources.DisplayMetrics);
        }

        public static string ConstructCultureCode(string language, string country)
        {
            return RegionUtil.GetCultureCode(language, country);
        }
    }
}
