/*
 * Converts between a fixed set of fifteen region-language choices, their culture codes and a
 * country type, with fallbacks for anything outside the set. GetCulture and GetFormat are mirror
 * switches over the same fifteen codes, so a code added to one must be added to the other for the
 * value to round-trip.
 */
using Jalterel.Core.Project;

namespace Core.Sys
{
	public class RegionLanguage
	{
		/// <summary>
		/// Members get implicit values from 0 in declaration order, so inserting one in the middle
		/// changes the numbers of every member after it.
		/// </summary>
		public enum RegionLangFormat
		{
			DutchBelgium, 
			DutchNetherlands, 
			EnglishIreland, 
			EnglishUK, 
			EnglishAustralia, 
			EnglishNewZealand, 
			FrenchBelgium, 
			FrenchFrance, 
			GermanGermany, 
			SpanishSpain, 
			PortugueseBrazil,
			EnglishUS,
			EnglishCanada,
			FrenchCanada,
			SpanishMexico
		}

		public static string GetCulture(RegionLangFormat format)
		{
			switch (format)
			{
				case RegionLangFormat.DutchBelgium:
					return "nl-BE";
				case RegionLangFormat.DutchNetherlands:
					return "nl-NL";
				case RegionLangFormat.EnglishIreland:
					return "en-IE";
				case RegionLangFormat.EnglishUK:
					return "en-GB";
				case RegionLangFormat.EnglishAustralia:
					return "en-AU";
				case RegionLangFormat.EnglishNewZealand:
					return "en-NZ";
				case RegionLangFormat.FrenchBelgium:
					return "fr-BE";
				case RegionLangFormat.FrenchFrance:
					return "fr-FR";
				case RegionLangFormat.GermanGermany:
					return "de-DE";
				case RegionLangFormat.SpanishSpain:
					return "es-ES";
				case RegionLangFormat.PortugueseBrazil:
					return "pt-BR";
				case RegionLangFormat.EnglishUS:
					return "en-US";
				case RegionLangFormat.EnglishCanada:
					return "en-CA";
				case RegionLangFormat.FrenchCanada:
					return "fr-CA";
				case RegionLangFormat.SpanishMexico:
					return "es-MX";
			}
			// Reached only for a value that matches no member, such as (RegionLangFormat)99, which
			// gets the current culture's name instead of a fixed code.
			return System.Globalization.CultureInfo.CurrentCulture.Name;
		}

		/// <summary>Get the RegionLangFormat that matches the passed culture, or default to English US (English UK when global) if none is found.</summary>
		/// <param name="cultureCode"></param>
		/// <returns></returns>
		public static RegionLangFormat GetFormat(string cultureCode, bool isGlobal)
		{
			if (cultureCode != null)
			{
				// Matching is exact and case-sensitive, so 'en-us' or 'en' fall through to the
				// default.
				switch (cultureCode)
				{
					case "nl-BE":
						return RegionLangFormat.DutchBelgium;
					case "nl-NL":
						return RegionLangFormat.DutchNetherlands;
					case "en-IE":
						return RegionLangFormat.EnglishIreland;
					case "en-GB":
						return RegionLangFormat.EnglishUK;
					case "en-AU":
						return RegionLangFormat.EnglishAustralia;
					case "en-NZ":
						return RegionLangFormat.EnglishNewZealand;
					case "fr-BE":
						return RegionLangFormat.FrenchBelgium;
					case "fr-FR":
						return RegionLangFormat.FrenchFrance;
					case "de-DE":
						return RegionLangFormat.GermanGermany;
					case "es-ES":
						return RegionLangFormat.SpanishSpain;
					case "pt-BR":
						return RegionLangFormat.PortugueseBrazil;
					case "en-US":
						return RegionLangFormat.EnglishUS;
					case "en-CA":
						return RegionLangFormat.EnglishCanada;
					case "fr-CA":
						return RegionLangFormat.FrenchCanada;
					case "es-MX":
						return RegionLangFormat.SpanishMexico;
				}
			}
			// For example, 'it-IT' with isGlobal true returns EnglishUK, and null with isGlobal
			// false returns EnglishUS.
			if (!isGlobal) //Handle legacy call, default to English US
				return RegionLangFormat.EnglishUS;

			return RegionLangFormat.EnglishUK;
		}

		/// <summary>
		/// Both Belgian formats map to Belgium, both Canadian formats map to Canada, and
		/// SpanishMexico maps to US, so a country type cannot be turned back into one format.
		/// </summary>
		public static Jalterel.Core.Project.CountryType GetCountryType(RegionLangFormat format, bool isGlobal)
		{
			switch (format)
			{
				case RegionLangFormat.DutchBelgium:
				case RegionLangFormat.FrenchBelgium:
					return CountryType.Belgium;
				case RegionLangFormat.DutchNetherlands:
					return CountryType.Netherlands;
				case RegionLangFormat.EnglishIreland:
					return CountryType.Ireland;
				case RegionLangFormat.EnglishUK:
					return CountryType.UK;
				case RegionLangFormat.EnglishAustralia:
					return CountryType.Australia;
				case RegionLangFormat.EnglishNewZealand:
					return CountryType.NewZealand;
				case RegionLangFormat.FrenchFrance:
					return CountryType.France;
				case RegionLangFormat.GermanGermany:
					return CountryType.Germany;
				case RegionLangFormat.SpanishSpain:
					return CountryType.Spain;
				case RegionLangFormat.PortugueseBrazil:
					return CountryType.Brazil;
				case RegionLangFormat.EnglishUS:
					return CountryType.US;
				case RegionLangFormat.EnglishCanada:
				case RegionLangFormat.FrenchCanada:
					return CountryType.Canada;
				case RegionLangFormat.SpanishMexico:
					return CountryType.US;
			}
			// Only values outside the enum reach this point, so isGlobal matters only for them,
			// choosing US or UK as GetFormat does.
			if (!isGlobal) //Handle legacy call, default to English US
				return CountryType.US;

			return CountryType.UK;
		
		}
	}
}
