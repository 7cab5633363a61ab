using System;
using System.Collections.Generic;
using System.Threading;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Contains methods for setting and restoring languages.
	/// </summary>
	/// <remarks>
	/// This class provides functionality similar to the class <c>SysLang</c>.
	/// </remarks>
	public static class Language
	{
		#region constants

		// identifiers of install shield supported cultures
		private const Int32 ID_GERMAN_DE = 1031;
		private const Int32 ID_FRENCH_CA = 3084;
		private const Int32 ID_FRENCH_FR = 1036;
		private const Int32 ID_ENGLISH_AU = 3081;
		private const Int32 ID_ENGLISH_NZ = 5129;
		private const Int32 ID_ENGLISH_US = 1033;
		private const Int32 ID_ENGLISH_UK = 2057;
		private const Int32 ID_SPANISH_ES = 1034;
		private const Int32 ID_DUTCH_NL = 1043;
		private const Int32 ID_PORTUGUESE_BR = 1046;

		// registry keys
		const string KEY_LAST_LANGUAGE = "LastLanguage";
		private const String CARRIER = "Carrier";
		private const String CONTRACTOR = "Contractor";

		#endregion
		#region static data

		// class-level singletons
		private static SysDictionary<string> _allowedCultures;
		private static BaseInstanceEnum _allowedCulturesInstance;
		private static readonly object _allowedCulturesLock = new object();
		private static Dictionary<BaseInstanceEnum, Dictionary<string, CultureItem>> _productSpecificCultures;

		#endregion

		/// <summary>
		/// Returns the preferred culture only when the product allows it; otherwise it falls back
		/// to the region's English culture, so the result is never null or empty.
		/// </summary>
		public static string GetDefaultCulture(BuildProductEnum buildProduct,
		                                       string preferredSpecificCulture)
		{
			if (IsCultureAllowedInProduct(preferredSpecificCulture, buildProduct))
			{
				return preferredSpecificCulture;
			}
			return GetDefaultEnglishCulture(buildProduct);
		}

		/// <summary>
		/// Converts language codes (cultures) to human readable strings
		/// </summary>
		/// <returns>A language string that's localized</returns>
		/// <example>
		/// What would we return for culture = "nl-BE"?
		/// Well, since Belgium speaks Dutch, GetResourceStringForCulture("nl-BE") == RS.LANGUAGE_DUTCH
		/// </example>
		[NotNull]
		public static string GetResourceStringForCulture([NotNull] string cultureCode)
		{
			// Only the first two letters are checked, so any region variant maps to its base
			// language, e.g. "nl-BE" and "nl-NL" both give the Dutch name.
			if (cultureCode.StartsWith("de", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_GERMAN;
			}
			else if (cultureCode.StartsWith("en", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_ENGLISH;
			}
			else if (cultureCode.StartsWith("fr", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_FRENCH;
			}
			else if (cultureCode.StartsWith("es", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_SPANISH;
			}
			else if (cultureCode.StartsWith("nl", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_DUTCH;
			}
			else if (cultureCode.StartsWith("pt", StringComparison.CurrentCultureIgnoreCase))
			{
				return RS.LANGUAGE_PORTUGUESE;
			}
			else
			{
				return RS.LANGUAGE_UNKNOWN;
			}
		}

		/// <summary>
		/// Tests whether a specific culture is allowed in an instance of the product.
		/// </summary>
		internal static bool IsBaseCultureAllowedInProduct([NotNull] string culture,
		                                                   BaseInstanceEnum baseInstance)
		{
			lock (_allowedCulturesLock)
			{
			// The cached set holds one base instance at a time; asking for a different instance
			// rebuilds it from scratch, so alternating callers pay the rebuild each time.
			if (_allowedCultures == null || _allowedCulturesInstance != baseInstance)
			{
				_allowedCultures = new SysDictionary<string>();
				_allowedCulturesInstance = baseInstance;

				// Entries are stored upper-cased and the lookup upper-cases its argument, so the
				// match ignores case. An instance with no case here leaves the set empty and every
				// culture is refused.
				switch (baseInstance)
				{
					case BaseInstanceEnum.SolveLio:
					case BaseInstanceEnum.X200:
					case BaseInstanceEnum.Remodelers:
					case BaseInstanceEnum.Jalterel:
					{
						_allowedCultures.AddIfNotExists("en-US".ToUpper());
						_allowedCultures.AddIfNotExists("fr-CA".ToUpper());
						_allowedCultures.AddIfNotExists("es-MX".ToUpper());
					}
						break;
					case BaseInstanceEnum.Global:
					{
						// For the Global instance the allowed set depends on the application
						// region. A region with no case here, such as North America, leaves the
						// set empty.
						var appRegion = ApplicationRegion.GetApplicationRegion(BuildType.Product);
						switch (appRegion)
						{
							case ApplicationRegionEnum.Europe:
								_allowedCultures.AddIfNotExists("nl-BE".ToUpper());
								_allowedCultures.AddIfNotExists("nl-NL".ToUpper());
								_allowedCultures.AddIfNotExists("en-IE".ToUpper());
								_allowedCultures.AddIfNotExists("en-GB".ToUpper());
								_allowedCultures.AddIfNotExists("fr-BE".ToUpper());
								_allowedCultures.AddIfNotExists("fr-FR".ToUpper());
								_allowedCultures.AddIfNotExists("de-DE".ToUpper());
								_allowedCultures.AddIfNotExists("es-ES".ToUpper());
								// Brazil
								_allowedCultures.AddIfNotExists("pt-BR".ToUpper());
								break;
							case ApplicationRegionEnum.Australia:
								_allowedCultures.AddIfNotExists("en-AU".ToUpper());
								_allowedCultures.AddIfNotExists("en-NZ".ToUpper());
								break;
						}
					}
						break;
				}
			}

			return _allowedCultures.Contains(culture.ToUpper());
			}
		}

		/// <summary>
		/// Return the collection of allowed cultures for a specified base instance id.
		/// </summary>
		/// <returns>
		/// A <c>Dictionary</c> containing the collection of allowed cultures.
		/// Nonallowed cultures are not returned in the dictionary.
		/// </returns>
		public static Dictionary<string, CultureItem>
			GetSpecificCulturesAllowedInProduct(BaseInstanceEnum baseInstance)
		{
			// The cache is built lazily and filled once per base instance. A later call for the
			// same instance returns the same dictionary object, so callers that need to change it
			// must copy it first.
			if (_productSpecificCultures == null)
			{
				_productSpecificCultures = new Dictionary<BaseInstanceEnum, Dictionary<string, CultureItem>>();
			}

			Dictionary<string, CultureItem> cultures;
			if (!_productSpecificCultures.TryGetValue(baseInstance, out cultures))
			{
				cultures = new Dictionary<string, CultureItem>();

				// Cultures are kept when their base culture is allowed, and are keyed by the
				// culture item's key. Lookups elsewhere therefore use upper-cased culture codes.
				foreach (CultureItem culture in SysLang.SpecificCultures.Values)
				{
					if (IsBaseCultureAllowedInProduct(culture.BaseCulture, baseInstance))
					{
						cultures.Add(culture.Key, culture);
					}
				}

				// Only the store into the cache is locked. Two threads may still both build the
				// list, and the last one to store it wins.
				lock (_productSpecificCultures)
				{
					_productSpecificCultures[baseInstance] = cultures;
				}
			}

			return cultures;
		}

		/// <summary>
		/// Returns the collection of allowed cultures for a specified base instance id filtered by a given set of base culture ids.
		/// </summary>
		/// <whenToCall>Call when a specific response file requires resources providing a fixed set of base cultures.</whenToCall>
		/// <remarks>
		/// This method is a convenience method used when we want to provide a response file to InstallShield and limit the 
		/// available language options to a specified subset of all possible. This currently is only needed in the case
		/// that we are performing a Global install via the correct binary, but not requesting the full set of allowed
		/// languages for such a binary. Such a case would, for example, be an instance where a client has purchased a 
		/// license to a certain product in n-number of languages (instead of all allowed for that product).
		/// </remarks>
		/// <returns>
		/// A <c>Dictionary</c> containing the collection of allowed cultures.
		/// Nonallowed cultures are not returned in the dictionary.
		/// </returns>
		public static Dictionary<string, CultureItem> GetFilteredSpecificCulturesAllowedInProduct(
			bool isGlobal,
			HashSet<string> allowedCultureCodes)
		{
			// Works on a copy so that filtering never strips entries from the shared cached
			// dictionary.
			Dictionary<string, CultureItem> productCultures =
				new Dictionary<string, CultureItem>(GetSpecificCulturesAllowedInProduct(isGlobal));
			FilterSpecificCultures(productCultures, allowedCultureCodes);
			return productCultures;
		}

		/// <summary>
		/// Any product that is not Global maps to the Jalterel instance.
		/// </summary>
		public static Dictionary<string, CultureItem> GetSpecificCulturesAllowedInProduct(Boolean isGlobal)
		{
			return
				GetSpecificCulturesAllowedInProduct(isGlobal ? BaseInstanceEnum.Global : BaseInstanceEnum.Jalterel);
		}

		/// <summary>
		/// Removes every key that is not in the allowed codes, comparing upper-cased codes. An
		/// empty allowed set removes every entry.
		/// </summary>
		public static void FilterSpecificCultures(Dictionary<string, CultureItem> culturesToFilter,
		                                          HashSet<string> allowedCultureCodes)
		{
			// strip out any unsupported languages from the collection of productCultures
			HashSet<string> keysToCheck = new HashSet<string>();
			HashSet<string> allowedCultureKeys = new HashSet<string>();


			foreach (string culture in allowedCultureCodes)
			{
				allowedCultureKeys.Add(culture.ToUpperInvariant());
			}

			// The keys are copied into a separate set first, because removing entries from the
			// dictionary while enumerating its Keys would throw.
			foreach (string culture in culturesToFilter.Keys)
			{
				keysToCheck.Add(culture);
			}

			keysToCheck.ExceptWith(allowedCultureKeys);

			// now remove the unwanted items from the original collection
			foreach (string unwantedCulture in keysToCheck)
			{
				culturesToFilter.Remove(unwantedCulture);
			}
		}

	  /// <summary>
	  /// Return the collection of specific allowed for the specified build product.
	  /// </summary>
		/// <returns>
		/// A <c>Dictionary</c> containing the collection of allowed cultures.
		/// Nonallowed cultures are not returned in the dictionary.
		/// </returns>
		public static Dictionary<string, CultureItem> GetSpecificCulturesAllowedInProduct(BuildProductEnum buildProduct)
		{
			// Products with no case below keep this Jalterel default.
			BaseInstanceEnum baseInstanceId = BaseInstanceEnum.Jalterel;

			switch (buildProduct)
			{
				case BuildProductEnum.Remodelers:
					baseInstanceId = BaseInstanceEnum.Remodelers;
					break;
				case BuildProductEnum.Unknown:
				case BuildProductEnum.Jalterel:
					baseInstanceId = BaseInstanceEnum.Jalterel;
					break;
				case BuildProductEnum.Global:
					baseInstanceId = BaseInstanceEnum.Global;
					break;
				case BuildProductEnum.SolveLio:
					baseInstanceId = BaseInstanceEnum.SolveLio;
					break;
				// The Online product is the union of Jalterel and Global. The Add call throws if
				// the two lists ever share a culture key. The merged dictionary is built on each
				// call and is not cached.
				case BuildProductEnum.Online:
					// Combine Jalterel and Global
					var cultures = new Dictionary<string, CultureItem>(
						GetSpecificCulturesAllowedInProduct(BaseInstanceEnum.Jalterel));

					var global = GetSpecificCulturesAllowedInProduct(BaseInstanceEnum.Global);
					foreach (var item in global)
					{
						cultures.Add(item.Key, item.Value);
					}
					return cultures;
			}

			return GetSpecificCulturesAllowedInProduct(baseInstanceId);
		}

		/// <summary>
		/// Tests whether a specific culture is allowed in an instance of the product.
		/// </summary>
		public static Boolean IsCultureAllowedInProduct(String culture, BuildProductEnum buildProduct)
		{
			if (String.IsNullOrEmpty(culture))
			{
				return false;
			}

			Dictionary<String, CultureItem> cultures = GetSpecificCulturesAllowedInProduct(buildProduct);
			// The lookup key is upper-cased to match the keys of the cached dictionaries.
			return cultures.ContainsKey(culture.ToUpper());
		}

		private static readonly string[] NorthAmericaLanguages = new string[] { "en-US", "en-CA", "fr-CA", "es-MX" };
		private static readonly string[] EuropeLanguages = new string[] { "nl-BE", "nl-NL", "en-IE", "en-GB", "fr-BE", "fr-FR", "de-DE", "es-ES", "pt-BR" };
		private static readonly string[] AustraliaLanguages = new string[] { "en-AU", "en-NZ" };

		/// <summary>
		/// The region whose cultures include the two-letter country code (case-sensitive, exact);
		/// North America is checked first. Returns Unknown if no region has it.
		/// </summary>
		public static ApplicationRegionEnum GetAppRegionFromCultureCountry(string countryCode)
		{
			if (RegionContainsCountryCode(NorthAmericaLanguages, countryCode))
				return ApplicationRegionEnum.NorthAmerica;
			if (RegionContainsCountryCode(EuropeLanguages, countryCode))
				return ApplicationRegionEnum.Europe;
			if (RegionContainsCountryCode(AustraliaLanguages, countryCode))
				return ApplicationRegionEnum.Australia;
			return ApplicationRegionEnum.Unknown;
		}

		private static bool RegionContainsCountryCode(string[] regionCultures, string countryCode)
		{
			return System.Linq.Enumerable.Any(regionCultures, culture => culture.Substring(culture.Length - 2) == countryCode);
		}

		/// <summary>
		/// The cultures that have their own resource set in Core.Data.Res (en-US always, since all
		/// the strings are in en-US), sorted by native name.
		/// </summary>
		public static IEnumerable<System.Globalization.CultureInfo> GetAllResourceCultures()
		{
			var resourceManager = new System.Resources.ResourceManager("Core.Data.Res.strings", typeof(RC).Assembly);
			var enUS = new System.Globalization.CultureInfo("en-US");
			// A culture that only falls back to the en-US set is screened out by the comparison.
			var enUSResourceSet = resourceManager.GetResourceSet(enUS, true, false);

			var cultureInfos = new List<System.Globalization.CultureInfo>();
			foreach (var cult in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures))
			{
				try
				{
					if (cult.Equals(System.Globalization.CultureInfo.InvariantCulture))
						continue; //do not use "==", won't work
					var rs = resourceManager.GetResourceSet(cult, true, false);
					if (rs != null && !rs.Equals(enUSResourceSet))
						cultureInfos.Add(cult);
				}
				catch (Exception)
				{
					// A culture whose lookup throws is left out and does not stop the scan.
				}
			}

			if (cultureInfos.TrueForAll(cult => !cult.Name.Contains("en-US")))
				cultureInfos.Add(enUS);
			return System.Linq.Enumerable.OrderBy(cultureInfos, x => x.NativeName);
		}

		/// <summary>
		/// Returns the default English culture for this product.
		/// Our policy is to default to English when Help is not available for the default culture.
		/// </summary>
		public static string GetDefaultEnglishCulture(BuildProductEnum buildProduct)
		{
			// Any region with no case below, including an unrecognised one, falls back to "en-US".
			var appRegion = ApplicationRegion.GetApplicationRegion(buildProduct);

			switch (appRegion)
			{
				case ApplicationRegionEnum.NorthAmerica:
					return "en-US";
				case ApplicationRegionEnum.Europe:
					return "en-GB";
				case ApplicationRegionEnum.Australia:
					return "en-AU";
				default:
					return "en-US";
			}
		}

		/// <summary>
		/// Given a two-character culture prefix, return the default culture with that prefix for this product.
		/// </summary>
		/// <remarks>
		/// This method cannot be Unit-Tested because the resources for this request will not be
		/// available at compile time.
		/// </remarks>
		public static string GetDefaultCultureForPrefix(string culturePrefix, BuildProductEnum buildProduct)
		{
			Dictionary<string, CultureItem> cultures = GetSpecificCulturesAllowedInProduct(buildProduct);
			if (cultures != null)
			{
				CultureItem cultureItem;

				// We display English as one culture but its actually en-US
				if (String.Compare(culturePrefix, "en", StringComparison.CurrentCultureIgnoreCase) == 0
					&& cultures.TryGetValue(GetDefaultEnglishCulture(buildProduct).ToUpper(), out cultureItem))
				{
					return cultureItem.BaseCulture;
				}

				// Otherwise the first culture whose prefix matches is returned, so when several
				// share a prefix the result depends on the dictionary's enumeration order.
				foreach (CultureItem c in cultures.Values)
				{
					if (String.Compare(c.Prefix, culturePrefix, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						return c.BaseCulture;
					}
				}
			}

			// No culture items for the specified product and prefix.
			return null;
		}
		#region private/protected methods

		/// <summary>
		/// Converts an InstallShield language identifier into a culture code.
		/// </summary>
		private static string InstallShieldLangIDToCulture(Int32 id, BuildProductEnum buildProduct)
		{
			// An unknown id returns an empty string, which callers treat as "no install language".
			var culture = String.Empty;
			switch (id)
			{
				case ID_GERMAN_DE:
					culture = "de-DE";
					break;
				case ID_FRENCH_CA:
					culture = "fr-CA";
					break;
				case ID_FRENCH_FR:
					culture = "fr-FR";
					break;
				case ID_SPANISH_ES:
					// One Spanish id yields a different culture per product: "es-ES" for Global
					// and "es-MX" for everything else.
					culture = buildProduct == BuildProductEnum.Global ? "es-ES" : "es-MX";
					break;
				case ID_ENGLISH_AU:
					culture = "en-AU";
					break;
				case ID_ENGLISH_NZ:
					culture = "en-NZ";
					break;
				case ID_ENGLISH_US:
					culture = "en-US";
					break;
				case ID_ENGLISH_UK:
					// The UK id follows the product's region and does not always give "en-GB"; a
					// North American build yields "en-US".
					culture = GetDefaultEnglishCulture(buildProduct);
					break;
				case ID_DUTCH_NL:
					culture = "nl-NL";
					break;
				case ID_PORTUGUESE_BR:
					culture = "pt-BR";
					break;
			}
			return culture;
		}

		internal static string GetInstallLanguage(BuildProductEnum buildProduct,
		                                          [NotNull] string preferredSpecificCulture)
		{
			// The stored value may be a numeric installer id or a culture code already. Only
			// numeric values are converted.
			var cultureString = Registry.GetRegistryValue("", "Install_Lang");
			CultureItem culture;
			int id;

			if (cultureString != null && int.TryParse(cultureString, out id))
			{
				cultureString = InstallShieldLangIDToCulture(id, buildProduct);
			}

			if (String.IsNullOrEmpty(cultureString))
			{
				return GetDefaultCulture(buildProduct, preferredSpecificCulture);
			}

			// When the preferred culture's base culture matches the install culture, the more
			// specific preferred culture wins. For example, if the install language is "nl-NL" and
			// the preferred culture's base is "nl-NL", the preferred culture is kept.
			if (GetSpecificCulturesAllowedInProduct(buildProduct).TryGetValue(
				preferredSpecificCulture.ToUpper(), out culture)
			    && String.Compare(culture.BaseCulture, cultureString, true) == 0)
			{
				return preferredSpecificCulture;
			}

			if (GetSpecificCulturesAllowedInProduct(buildProduct).TryGetValue(
				cultureString.ToUpper(), out culture))
			{
				return cultureString;
			}

			// An install culture that the product does not allow falls back to the preferred
			// culture or the English default.
			return GetDefaultCulture(buildProduct, preferredSpecificCulture);
		}

		/// <summary>
		/// Returns the last language that the user has selected in the app from the registry.
		/// If this value is not present in the registry, then the install language is returned.
		/// </summary>
		/// <remarks>
		/// This method has been changed to be static because the last language for a given
		/// user is globally related. It does not matter the context.
		/// </remarks>
		private static string GetLastLanguage(BuildProductEnum buildProduct, string preferredSpecificCulture)
		{
			// default value
			return Registry.GetRegistryValue("", KEY_LAST_LANGUAGE) ??
			       GetInstallLanguage(buildProduct, preferredSpecificCulture);
		}

		/// <summary>
		/// Returns the regional setting the last time the app was run.
		/// </summary>
		public static string GetLastLanguage()
		{
			// The Online product never reads the registry and always uses the current thread's UI
			// culture.
			if (BuildType.Product == BuildProductEnum.Online)
			{
				return Thread.CurrentThread.CurrentUICulture.Name;
			}

			return GetLastLanguage(BuildType.Product,
			                       Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// Sets the app resource to the last known language the user selected it.
		/// </summary>
		public static void RestoreLanguage()
		{
			var product = BuildType.Product;
			var currCulture = Thread.CurrentThread.CurrentUICulture.Name;

			// While uninstalling, the install language is used instead of the user's last choice.
			Cultures.Current = ApplicationData.Uninstalling
			                   	? GetInstallLanguage(product, currCulture)
			                   	: GetLastLanguage(product, currCulture);
		}

		/// <summary>
		/// Saves the culture code in the registry.
		/// </summary>
		public static bool SaveLastLanguage([NotNull] string culture)
		{
			// saved last language must be under the application SW key
			return Registry.SetRegistryValue("", KEY_LAST_LANGUAGE, culture);
		}

		/// <summary>
		/// Convenience method for storing the current language in the registry.
		/// </summary>
		public static bool SaveCurrentLanguage()
		{
			return SaveLastLanguage(Cultures.Current);
		}

		/// <summary>
		/// Restores the language value during the uninstall process
		/// </summary>
		public static bool RestoreInstallLanguage()
		{
			var success = false;
			var cultureString = Registry.GetRegistryValue("", "Install_Lang");
			int id;

			if (cultureString != null && int.TryParse(cultureString, out id))
			{
				cultureString = InstallShieldLangIDToCulture(id, BuildType.Product);
			}

			if (!String.IsNullOrEmpty(cultureString))
			{
				try
				{
					Cultures.Current = cultureString;
					// Counts as success only if the setter kept the exact value. Any exception
					// thrown while setting the culture is swallowed and reported as false.
					success = (Cultures.Current == cultureString);
				}
				catch
				{
					//ignore invalid culure
				}
			}

			return success;
		}

		/// <summary>
		/// Gets the translated name of the specified profile.
		/// </summary>
		[NotNull]
		public static string GetTranslatedProfileName([NotNull] string profName)
		{
			// We want to translate profiles names saved in English (CONTRACTOR/CARRIER) into localized display values
			switch (profName)
			{
				case CARRIER:
					return RS.PROFILE_CARRIER;
				case CONTRACTOR:
					return RS.PROFILE_CONTRACTOR;
				default:
					return profName;
			}
		}

		/// <summary>
		/// Extracts the English profile name from the specified display name.
		/// </summary>
		public static string ProfileNameFromDisplay(string displayProfName)
		{
			// Compares against the localized names of the current UI language, so a display name
			// from another language passes through unchanged.
			if (displayProfName == RS.PROFILE_CARRIER)
			{
				return CARRIER;
			}

			if (displayProfName == RS.PROFILE_CONTRACTOR)
			{
				return CONTRACTOR;
			}

			return displayProfName;
		}

		public static bool IsEuropean(string culture)
		{
			// Matches exact, case-sensitive strings only. Any other culture, including null, is
			// treated as European.
			return culture != "es-MX" && culture != "fr-CA" && culture != "en-US";
		}

		#endregion
    }
}
