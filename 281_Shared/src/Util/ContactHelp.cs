/*
 * Picks locale-specific support phone numbers and web links. Most links first match the current UI
 * culture name against an explicit list. Any culture not listed falls back to ChooseByRegion,
 * which goes by the device region instead. Phone numbers go by UI culture or by
 * RegionUtil.AppRegion, and the training link by the device region code alone, so these inputs can
 * point at different places.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Data;
using Shared.Managers;
using Jalterel.Core.Project;

namespace Shared.Util
{
	public static class ContactHelp
	{
		/// <summary>
		/// Template with one slot for a help culture code written without its dash.
		/// </summary>
		private const string HELPDOCS_URL = "https://docs.vendor.example/l/{0}/category/jnWpubFWlj-mobile";

		/// <summary>
		/// Cultures that have their own help pages; any other culture is sent to the default
		/// English culture.
		/// </summary>
		private static readonly List<string> SupportedHelpURLCultureCodes = new List<string>()
		{
			"en-US", "en-GB", "en-AU", "fr-CA", "de-DE", "nl-NL", "fr-FR"
		};

		#region Country names
		class CountryCode
		{
			public const string Australia = "AU";
			public const string Belgium = "BE";
			public const string Brazil = "BR";
			public const string Canada = "CA";
			public const string France = "FR";
			public const string USA = "US";
			public const string UK = "GB";
			public const string Ireland = "IE";
			public const string Germany = "DE";
			public const string Spain = "ES";
			public const string Mexico = "MX";
			public const string Netherlands = "NL";
			public const string NewZealand = "NZ";
		}
		#endregion

		#region URL/Phone selectors
		/// <summary>
		/// Goes by the device region, not the UI language. Europe gets g1Result, Australia gets
		/// g2Result or g1Result when that is null, and every other region gets g0Result.
		/// </summary>
		private static string ChooseByRegion(string g0Result, string g1Result, string g2Result = null)
		{
			switch (Language.GetAppRegionFromCultureCountry(RegionInfo.CurrentRegion.TwoLetterISORegionName))
			{
				case Core.Data.ApplicationRegionEnum.Europe:
					return g1Result;
				case Core.Data.ApplicationRegionEnum.Australia:
				    return g2Result ?? g1Result;
			}

			return g0Result;
		}

		/// <summary>
		/// Only North American and Australasian UI cultures have a number; any other culture, e.g.
		/// "de-DE", gets null. withXACT switches the trailing digits to the lettered form with the
		/// digits in parentheses.
		/// </summary>
		public static string SupportPhone(bool withXACT = false)
		{
			var xact = withXACT ? "HELP (4357)" : "4357";

			// No need to use current Language for these countries. 
			switch (CultureInfo.CurrentUICulture.Name)
			{
				case "en-US":
				case "en-CA":
				case "fr-CA":
					return $"(555) 010-{xact}";
				case "en-AU":
				case "en-NZ":
					return $"+61 1300 55 {xact}";
			}

			return null;
		}

		/// <summary>
		/// Goes by RegionUtil.AppRegion rather than culture. withXact defaults to true, which gives
		/// the lettered form, and an unlisted region yields an empty string.
		/// </summary>
		public static string GetSalesPhone(bool withXact = true)
		{
            var xact = withXact ? "HELP" : "4357";

			switch(RegionUtil.AppRegion)
			{
				case Core.Data.ApplicationRegionEnum.NorthAmerica:
					return $"555-010-{xact}";
				case Core.Data.ApplicationRegionEnum.Australia:
					return $"1300 55 {xact}";
				case Core.Data.ApplicationRegionEnum.Europe:
				{
					return GetEuropeSalesPhone();
				}
				default:
					return string.Empty;
			}
		}

		private static string GetEuropeSalesPhone()
		{
			// Within Europe, German-language UI cultures get one number and every other culture
			// gets the other.
			switch (CultureInfo.CurrentUICulture.Name)
			{
				case "de-DE":
				case "de-AT":
				case "de-CH":
					return "00 49 89 555 000 100";
				default:
					return "00 44 20 5550 0100";
			}
		}

		public static string GetSalesTelLink()
		{
			// Asks for the digits-only form so it can be dialed, then drops spaces while hyphens
			// stay. An empty sales phone leaves just the "tel:" prefix.
			return "tel:" + GetSalesPhone(false).Replace(" ", "");
		}

		#endregion

		#region Create ID URL

		/// <summary>
		/// Listed cultures get their own account-creation page; any other culture, e.g. "it-IT",
		/// gets one of the three regional pages chosen from the device region.
		/// </summary>
		public static string CreateIdURL
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture.Name;
				switch (culture)
				{
					case "en-US":
					case "en-CA":
						return "https://www.vendor.example/id/en-us/CreateAccount";
					case "fr-CA":
						return "https://www.vendor.example/id/fr-ca/CreateAccount";
					case "en-GB":
					case "en-IE":
						return "https://www.g1.vendor.example/id/en-gb/CreateAccount";
					case "de-DE":
						return "https://www.g1.vendor.example/id/de-de/CreateAccount";
					case "nl-NL":
					case "nl-BE":
						return "https://www.g1.vendor.example/id/nl/CreateAccount";
					case "fr-FR":
						return "https://www.g1.vendor.example/id/fr/CreateAccount";
					case "en-AU":
					case "en-NZ":
						return "https://www.g2.vendor.example/id/CreateAccount";
				}
				return ChooseByRegion("https://www.vendor.example/id/en-us/CreateAccount", "https://www.g1.vendor.example/id/en-gb/CreateAccount", "https://www.g2.vendor.example/id/CreateAccount");
			}
		}

		#endregion

		#region Live Help URL

		/// <summary>
		/// ChooseByRegion gets no Australian value, so a device in the Australia region falls back
		/// to the Europe link, the same site the en-AU and en-NZ cultures get.
		/// </summary>
		public static string LiveHelpURL
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture.Name;
				switch (culture)
				{
					case "en-US":
					case "en-CA":
					case "fr-CA":
						return "http://support.vendor.example/app/chat/chat_launch";
					case "en-GB":
					case "en-IE":
					case "en-AU":
					case "en-NZ":
						return "http://support2.vendor.example/app/chat/chat_launch";
				}
				return ChooseByRegion("http://support.vendor.example/app/chat/chat_launch", "http://support2.vendor.example/app/chat/chat_launch");
			}
		}

		#endregion

		#region Ask a Question URL

		/// <summary>
		/// Same culture-then-region rule as LiveHelpURL, with the same two regional sites.
		/// </summary>
		public static string AskAQuestionURL
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture.Name;
				switch (culture)
				{
					case "en-US":
					case "en-CA":
					case "fr-CA":
						return "http://support.vendor.example/app/ask";
					case "en-GB":
					case "en-IE":
					case "en-AU":
					case "en-NZ":
						return "http://support2.vendor.example/app/ask";
				}
				return ChooseByRegion("http://support.vendor.example/app/ask", "http://support2.vendor.example/app/ask");
			}
		}

		#endregion

		#region Answer Center URL

		public static string AnswerCenterURL
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture.Name;
				switch (culture)
				{
					case "en-US":
					case "en-CA":
					case "fr-CA":
						return "http://support.vendor.example/app/answers/list";
					case "en-GB":
					case "en-IE":
					case "en-AU":
					case "en-NZ":
						return "http://support2.vendor.example/app/answers/list";
				}
				return ChooseByRegion("http://support.vendor.example/app/answers/list", "http://support2.vendor.example/app/answers/list");
			}
		}

		#endregion

		#region Support History URL

		/// <summary>
		/// Same rule, but the two sites use different account pages.
		/// </summary>
		public static string SupportHistoryURL
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture.Name;
				switch (culture)
				{
					case "en-US":
					case "en-CA":
					case "fr-CA":
						return "http://support.vendor.example/app/account/overview";
					case "en-GB":
					case "en-IE":
					case "en-AU":
					case "en-NZ":
						return "http://support2.vendor.example/app/account/questions/list";
				}
				return ChooseByRegion("http://support.vendor.example/app/account/overview", "http://support2.vendor.example/app/account/questions/list");
			}
		}

		#endregion

		#region Online Training Center URL

		/// <summary>
		/// Depends only on the device region code; the listed countries share one link, while
		/// Brazil and every unlisted country get null.
		/// </summary>
		public static string OnlineTrainingCenterURL
		{
			get
			{
				switch (RegionInfo.CurrentRegion.TwoLetterISORegionName)
				{
					case CountryCode.USA:
					case CountryCode.Canada:
					case CountryCode.UK:
					case CountryCode.Australia:
					case CountryCode.Ireland:
					case CountryCode.Netherlands:
					case CountryCode.Belgium:
					case CountryCode.Germany:
					case CountryCode.France:
					case CountryCode.Spain:
					case CountryCode.Mexico:
						return "https://training.vendor.example/lms/console/";
					case CountryCode.Brazil:
						return null; // Non-exitent traning center, so return null or blank.
				}
				return null;
			}
		}

		#endregion


		#region E Service Center & OCTA Training Support
		public static bool EServiceCenterAndOctaTrainingAreNotSupported
		{
			get
			{
				// True for any UI culture name starting with "de" in any case, e.g. "de-AT"; the
				// invariant culture's empty name gives false.
				return CultureInfo.CurrentUICulture.Name.StartsWith("de", StringComparison.CurrentCultureIgnoreCase);
			}
		}
		#endregion

		#region Jalterel desktop Help feature URLs

		public static string JalterelHelpURL
		{
			get
			{
				return GetClosestHelpURL();
			}
		}

		private static string GetClosestHelpURL()
		{
			string closestCulture = GetClosestHelpCultureCode();

			// Remove the dash from the help URL culture code, e.g. "en-US" becomes "enUS"
			closestCulture = closestCulture.Replace("-", string.Empty);

			return string.Format(HELPDOCS_URL, closestCulture);
		}

		/// <summary>
		/// First narrows the UI culture to the app's closest supported culture, then checks it
		/// against the help list. A culture that resolves to "de-DE" yields "deDE" in the URL.
		/// </summary>
		private static string GetClosestHelpCultureCode()
		{
			string appCulture = RegionUtil.GetClosestSupportedCulture(CultureInfo.CurrentUICulture.Name);
			if (!SupportedHelpURLCultureCodes.Contains(appCulture))
			{
				// Help for this culture is not currently supported, so default to English-US help.
				appCulture = Language.GetDefaultEnglishCulture(Core.Data.BuildType.Product);
			}
			return appCulture;
		}

		#endregion
	}
}
