/*
 * Picks support and account links and phone numbers for the user's locale. Most members switch on
 * the current UI culture name. For cultures not listed, they fall back to ChooseByRegion, which
 * maps the current region's country to an application region. OnlineTrainingCenterURL switches on
 * the country code alone, and GetSalesPhone on RegionUtil.AppRegion. The help URL path instead
 * narrows the UI culture to a supported help culture before formatting HELPDOCS_URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Jalterel.Core.Project;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Shared.Util
{
	public static class ContactHelp
	{
		/// <summary>
		/// The {0} slot receives a culture code with its hyphen removed; for example, en-US becomes
		/// enUS.
		/// </summary>
		const string HELPDOCS_URL = "https://help.vendor.example/l/{0}/category/jnWpubFWlj-mobile";
		/// <summary>
		/// The cultures the help site is addressed with. Any other culture falls back to the
		/// default English culture.
		/// </summary>
		static readonly List<string> SupportedHelpURLCultureCodes = new List<string> { "en-US", "en-GB", "en-AU", "fr-CA", "de-DE", "nl-NL", "fr-FR" };

/// <summary>
/// Two-letter country codes, compared against RegionInfo.CurrentRegion in OnlineTrainingCenterURL.
/// </summary>
class CountryCode
    {
        public const string Australia = "AU";
        public const string Belgium = "BE";
        public const string Brazil = "BR";
        public const string Canada = "CA";
        public const string France = "FR";
        public const string Germany = "DE";
        public const string Ireland = "IE";
        public const string Mexico = "MX";
        public const string Netherlands = "NL";
        public const string NewZealand = "NZ";
        public const string Spain = "ES";
        public const string UK = "GB";
        public const string USA = "US";
    }

		/// <summary>
		/// Australasia gets g2Result when one is given, otherwise g1Result. The United Kingdom gets
		/// g1Result, and every other region gets g0Result. For example, a UK region called with
		/// three arguments returns the second.
		/// </summary>
		static string ChooseByRegion(string g0Result, string g1Result, string g2Result = null)
		{
			ApplicationRegionEnum region = Language.GetAppRegionFromCultureCountry(RegionInfo.CurrentRegion.TwoLetterISORegionName);
			switch (region)
			{
				case ApplicationRegionEnum.Australasia:
					if (g2Result != null)
					{
						return g2Result;
					}
					return g1Result;
				case ApplicationRegionEnum.UnitedKingdom:
					return g1Result;
				default:
					return g0Result;
			}
		}
		
		/// <summary>
		/// Returns the support phone number based on the UI Culture
		/// </summary>
		public static string SupportPhone(bool withXACT = false)
		{
			// With withXACT, the suffix has the lettered form followed by the digits in
			// parentheses; otherwise it has only the digits.
			var xact = (withXACT ? "HELP (4357)" : "4357");
			#region Phone Numbers
			switch (CultureInfo.CurrentUICulture.Name)
			{
				case "en-US":
				case "en-CA":
				case "fr-CA":
					return $"(800) 555-{xact}";
				case "en-AU":
				case "en-NZ":
					return $"+61 1300 555 {xact}";
			}
			#endregion

			// Cultures other than the five listed get no number, so callers must handle null.
			return null;
		}
		
		public static string GetSalesPhone(bool withXact = true)
		{
			// Unlike SupportPhone, the lettered form here has no digits after it, and the lettered
			// form is the default.
			var xact = withXact ? "HELP" : "4357";
			switch(RegionUtil.AppRegion)
			{
				case ApplicationRegionEnum.Allied:
					return $"800-555-{xact}";
				case ApplicationRegionEnum.Australasia:
					return $"1300 555 {xact}";
				case ApplicationRegionEnum.UnitedKingdom:
					// This number ignores xact, so withXact makes no difference for the United
					// Kingdom.
					return $"00 44 20 7946 0000";
				default:
					return string.Empty;
			}
		}
		
		public static string GetSalesTelLink()
		{
			var salesPhone = GetSalesPhone(false);
			// Spaces are removed for the tel link. The digits form is used, so the number contains
			// no letters such as "HELP".
			return "tel://" + salesPhone.Replace(" ", "");
		}
		
		/// <summary>
		/// Listed cultures map straight to a fixed page. Any other culture is resolved by region
		/// through ChooseByRegion, using all three pages.
		/// </summary>
		public static string CreateIdURL
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name)
				{
					// US
					case "en-US":
					case "en-CA":   //Canada
						return "https://www.vendor.example/id/en-us/CreateAccount";
					case "fr-CA":
						return "https://www.vendor.example/id/fr-ca/CreateAccount";
					// UK
					case "en-GB":
					case "en-IE":   //Ireland
						return "https://www.g1.vendor.example/id/en-gb/CreateAccount";
					// EU
					case "de-DE":
						return "https://www.g1.vendor.example/id/de-de/CreateAccount";
					case "nl-NL":
					case "nl-BE":   //Belgium
						return "https://www.g1.vendor.example/id/nl/CreateAccount";
					case "fr-FR":
						return "https://www.g1.vendor.example/id/fr/CreateAccount";
					// AU
					case "en-AU":
					case "en-NZ":   //New Zealand
						return "https://www.g2.vendor.example/id/CreateAccount";
					// Generic
					default:
						return ChooseByRegion("https://www.vendor.example/id/en-us/CreateAccount", "https://www.g1.vendor.example/id/en-gb/CreateAccount", "https://www.g2.vendor.example/id/CreateAccount");
				}
			}
		}

		/// <summary>
		/// UK and Australasian cultures share the second chat host. The region fallback passes only
		/// two URLs, so Australasia also lands on the second one.
		/// </summary>
		public static string LiveHelpURL
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name)
				{
					// US
					case "en-US":
					case "en-CA":   //Canada
					case "fr-CA":
						return "http://support.vendor.example/app/chat/chat_launch";
					// UK
					case "en-GB":
					case "en-IE":   //Ireland
					// AU
					case "en-AU":
					case "en-NZ":   //New Zealand
						return "http://support2.vendor.example/app/chat/chat_launch";
					// Generic
					default:
						return ChooseByRegion("http://support.vendor.example/app/chat/chat_launch", "http://support2.vendor.example/app/chat/chat_launch");
				}
			}
		}

		public static string AskAQuestionURL
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name)
				{
					// US
					case "en-US":
					case "en-CA":   //Canada
					case "fr-CA":
						return "http://support.vendor.example/app/ask";
					// UK
					case "en-GB":
					case "en-IE":   //Ireland
					// AU
					case "en-AU":
					case "en-NZ":   //New Zealand
						return "http://support2.vendor.example/app/ask";
					// Generic
					default:
						return ChooseByRegion("http://support.vendor.example/app/ask", "http://support2.vendor.example/app/ask");
				}
			}
		}

		public static string AnswerCenterURL
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name)
				{
					// US
					case "en-US":
					case "en-CA":   //Canada
					case "fr-CA":
						return "http://support.vendor.example/app/answers/list";
					// UK
					case "en-GB":
					case "en-IE":   //Ireland
					// AU
					case "en-AU":
					case "en-NZ":   //New Zealand
						return "http://support2.vendor.example/app/answers/list";
					// Generic
					default:
						return ChooseByRegion("http://support.vendor.example/app/answers/list", "http://support2.vendor.example/app/answers/list");
				}
			}
		}

		/// <summary>
		/// The two hosts use different paths, so each fallback URL must keep its own path, not just
		/// swap the host.
		/// </summary>
		public static string SupportHistoryURL
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.Name)
				{
					// US
					case "en-US":
					case "en-CA":   //Canada
					case "fr-CA":
						return "http://support.vendor.example/app/account/overview";
					// UK
					case "en-GB":
					case "en-IE":   //Ireland
					// AU
					case "en-AU":
					case "en-NZ":   //New Zealand
						return "http://support2.vendor.example/app/account/questions/list";
					// Generic
					default:
						return ChooseByRegion("http://support.vendor.example/app/account/overview", "http://support2.vendor.example/app/account/questions/list");
				}
			}
		}

		/// <summary>
		/// Uses the region's country, not the UI culture. Brazil and every unlisted country get
		/// null.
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
						return @"https://training.vendor.example/LMS/console/";
					case CountryCode.Brazil:
						return null;
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// True for any UI culture whose name begins with "de", ignoring case, such as de-DE or
		/// de-AT.
		/// </summary>
		public static bool EServiceCenterAndOctaTrainingAreNotSupported
		{
			get
			{
				return CultureInfo.CurrentUICulture.Name.StartsWith("de", StringComparison.CurrentCultureIgnoreCase);
			}
		}
		
		public static string JalterelHelpURL
		{
			get
			{
				return GetClosestHelpURL();
			}
		}

		/// <summary>
		/// For example, a UI culture that narrows to fr-CA yields frCA in the URL.
		/// </summary>
		private static string GetClosestHelpURL()
		{
			string cultureCode = GetClosestHelpCultureCode();
			cultureCode = cultureCode.Replace("-", string.Empty);

			string url = string.Format(HELPDOCS_URL, cultureCode);
			return url;
		}

		[SuppressMessage("ReSharper", "SimplifyConditionalTernaryExpression")]
		private static string GetClosestHelpCultureCode()
		{
			// RegionUtil picks the nearest supported app culture first. That result must still
			// appear in SupportedHelpURLCultureCodes, or English is used.
			string cultureCode = RegionUtil.GetClosestSupportedCulture(CultureInfo.CurrentUICulture.Name);
			if (!SupportedHelpURLCultureCodes.Contains(cultureCode))
			{
				cultureCode = Language.GetDefaultEnglishCulture();
			}

			return cultureCode;
		}
	}
}
