using System.Linq;

using Jalterel.Core.Project;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist;

namespace Shared.Util
{
	public static class RegionUtil
	{
		const string DefaultCountryUs = "USA";
		const string DefaultCountryGlobal = "United Kingdom";
		private const string CountryCodeUS = "US";
		private const string CountryCodeCanada = "CA";
		private const string CountryCodeMexico = "MX";
		private const string CountryCodeBrazil = "BR";
		private const string CountryCodeUK = "GB";
		private const string CountryCodeIreland = "IE";
		private const string CountryCodeNetherlands = "NL";
		private const string CountryCodeFrance = "FR";
		private const string CountryCodeBelgium = "BE";
		private const string CountryCodeGermany = "DE";
		private const string CountryCodeSpain = "ES";
		private const string CountryCodeAustralia = "AU";
		private const string CountryCodeNewZealand = "NZ";

		public static bool IsGlobal => Core.Data.BuildType.Product == Core.Data.BuildProductEnum.Global;

		public static CountryProductType CountryProductType =>
			IsGlobal ? CountryProductType.Global : CountryProductType.USACAN;

		#region Product/Region/Culture

		/// <summary>
		/// e.g. en-US region reports CONUS and build product US
		/// e.g. en-GB region reports UK and build product GLOBAL
		/// e.g. fr-CA region reports CANADA and build product US
		/// </summary>
		public static BuildProductEnum BuildProduct => IsGlobal ? BuildProductEnum.Global : BuildProductEnum.Jalterel;

		public static Core.Data.ApplicationRegionEnum AppRegion => Core.Data.ApplicationRegion.GetApplicationRegion();

		public static string DefaultCountry => IsGlobal ? DefaultCountryGlobal : DefaultCountryUs;

		/// <summary>
		/// Gets the closest supported culture for the given language and country code. First it checks if a specific language country code 
		/// combination exists in the "allowed" region/country combinations. If it does not exist, then it attempts to find the closest match.
		/// </summary>
		/// <param name="languageCode">Language code.  In en-GB, is the "en" part</param>
		/// <param name="countryCode">Country code.  In en-GB it is the "GB" part</param>
		/// <returns>Returns a culture code.  e.g. en-US, en-GB, ect. can be used to setup language, prefs, and app regions.</returns>
		public static string GetClosestSupportedCulture(string languageCode, string countryCode)
		{
			return GetClosestSupportedCulture(GetCultureCode(languageCode, countryCode));
		}

		/// <summary>
		/// The key lookup is uppercased while the returned code keeps its original case. A code
		/// without '-' is treated as a bare language code.
		/// </summary>
		public static string GetClosestSupportedCulture(string cultureCode)
		{
			var listAllowedCultureI = Core.Data.Language.GetSpecificCulturesAllowedInProduct(Core.Data.BuildType.Product);
			// An exact allowed culture is returned unchanged; otherwise only the language part is
			// matched.
			if (listAllowedCultureI.ContainsKey(cultureCode.ToUpper()))
			{
				return cultureCode;
			}

			var splitCountryCode = cultureCode.Split('-');
			var cultureLanguageCode = splitCountryCode.First();

			return GetClosestMatchFromLangaugeCode(cultureLanguageCode);
		}

		/// <summary>
		/// Checks against every resource culture, not just those allowed in the product, because
		/// login runs before a product has been chosen.
		/// </summary>
		public static string GetClosestSupportedLoginCulture(string languageCode, string countryCode)
		{
			var cultureCode = GetCultureCode(languageCode, countryCode);
			var listAllowedClosestCultureI = Core.Data.Language.GetAllResourceCultures();
			if (listAllowedClosestCultureI.Any(arg => arg.Name.ToUpper() == cultureCode.ToUpper()))
			{
				return cultureCode;
			}

			return GetClosestMatchFromLangaugeCode(languageCode);
		}

		public static void SetupRegionFromCultureCountry(string countryCode)
		{
			SetupRegionFromApplicationRegionEnum(Core.Data.Language.GetAppRegionFromCultureCountry(countryCode));
		}

		/// <summary>
		/// Setups build product and application region during login to shared libraries by
		/// using the region to fill out the other areas.
		/// </summary>
		/// <param name="region">Region.</param>
		public static void SetupRegionFromApplicationRegionEnum(Core.Data.ApplicationRegionEnum region)
		{
			// Unknown is not a real region, so it falls back to North America.
			if (region == Core.Data.ApplicationRegionEnum.Unknown)
			{
				region = Core.Data.ApplicationRegionEnum.NorthAmerica;
			}

			Core.Data.ApplicationRegion.OverrideApplicationRegion(region);
			// Only North America (the US and Canada) selects the North American product; every
			// other region gets Global.
			Core.Data.BuildType.UtilityApplicationOverrideProduct(region == Core.Data.ApplicationRegionEnum.NorthAmerica ? Core.Data.BuildProductEnum.Jalterel : Core.Data.BuildProductEnum.Global);
		}

		public static string GetCultureCode(string languageCode, string countryCode)
		{
			// No validation is done: ("en", "GB") gives "en-GB", and a null country gives "en-".
			return string.Format("{0}-{1}", languageCode, countryCode);
		}

		/// <summary>
		/// Falls back to the default English culture when the product has no culture for the
		/// language prefix.
		/// </summary>
		private static string GetClosestMatchFromLangaugeCode(string languageCode)
		{
			var cultureNoCountryCode = Core.Data.Language.GetDefaultCultureForPrefix(languageCode, Core.Data.BuildType.Product);

			//failing any of that, just use the default culture
			if (cultureNoCountryCode == null)
			{
				cultureNoCountryCode = Core.Data.Language.GetDefaultEnglishCulture(Core.Data.BuildType.Product);
			}
			return cultureNoCountryCode;
		}
		#endregion

		/// <summary>
		/// Returns false and sets NotSet for unmapped codes. Mexico has a constant but no case
		/// here, so "MX" is unmapped. Matching is case-sensitive.
		/// </summary>
		public static bool GetCountryTypeFromCountryCode(string countryCode, out CountryType countryType)
		{
			switch (countryCode)
			{
				case CountryCodeUS:
					countryType = CountryType.USA;
					return true;

				case CountryCodeCanada:
					countryType = CountryType.Canada;
					return true;

				case CountryCodeBrazil:
					countryType = CountryType.Brazil;
					return true;

				case CountryCodeUK:
					countryType = CountryType.UnitedKingdom;
					return true;

				case CountryCodeFrance:
					countryType = CountryType.France;
					return true;

				case CountryCodeGermany:
					countryType = CountryType.Germany;
					return true;

				case CountryCodeIreland:
					countryType = CountryType.Ireland;
					return true;

				case CountryCodeNetherlands:
					countryType = CountryType.Netherlands;
					return true;

				case CountryCodeSpain:
					countryType = CountryType.Spain;
					return true;

				case CountryCodeBelgium:
					countryType = CountryType.Belgium;
					return true;

				case CountryCodeAustralia:
					countryType = CountryType.Australia;
					return true;

				case CountryCodeNewZealand:
					countryType = CountryType.NewZealand;
					return true;

				default:
					countryType = CountryType.Unknown;
					return false;
			}
		}

		/// <summary>
		/// In a global build, unlisted cultures become UK. Otherwise only en-CA and fr-CA map to
		/// Canada, and everything else maps to CONUS.
		/// </summary>
		public static CountryType GetClosestCountryTypeFromCultureCode(string cultureCode)
		{
			if (IsGlobal)
			{
				switch (cultureCode)
				{
					case "en-IE":
						return CountryType.Ireland;
					case "nl-NL":
						return CountryType.Netherlands;
					case "fr-FR":
						return CountryType.France;
					case "de-DE":
						return CountryType.Germany;
					case "es-ES":
						return CountryType.Spain;
					case "fr-BE":
					case "nl-BE":
						return CountryType.Belgium;
					case "en-AU":
						return CountryType.Australia;
					case "en-NZ":
						return CountryType.NewZealand;
					case "pt-BR":
						return CountryType.Brazil;
					default:
						return CountryType.UnitedKingdom;
				}
			}
			return cultureCode == "fr-CA" || cultureCode == "en-CA"
				? CountryType.Canada
				: CountryType.USA;
		}

		/// <summary>
		/// An explicit, recognised country code wins; an empty or unknown code falls back to the
		/// culture.
		/// </summary>
		public static CountryType GetBestMatchCountryType(string countryCode, string cultureCode)
		{
			var countryType = CountryType.Unknown;
			if (string.IsNullOrEmpty(countryCode) ||
			    !GetCountryTypeFromCountryCode(countryCode, out countryType))
			{
				countryType = GetClosestCountryTypeFromCultureCode(cultureCode);
			}
			return countryType;
		}
	}
}
