/*
 * Converts between a fixed set of region formats, their culture codes and their country types. An
 * isGlobal flag chooses between a UK-based fallback and a US-based fallback. The fallbacks agree
 * with each other: an unknown code with isGlobal true becomes EnglishUK, which GetCulture turns
 * back into "en-GB", the same value GetDefaultCulture(true) returns.
 */
using System;
using System.Collections.Generic;

// Do not localize
namespace Core.Sys
{
	public class RegionLanguage
	{
		/// <summary>
		/// Each member maps to its own culture code in GetCulture and back to itself in GetFormat,
		/// so that pair round-trips for all fifteen members.
		/// </summary>
		public enum RegionLangFormat
		{
			// NOTE: Do not change the value of the enum
			DutchBelgium = 0,
			DutchNetherlands = 1,
			EnglishIreland = 2,
			EnglishUK = 3,
			EnglishAustralia = 4,
			EnglishNewZealand = 5,
			FrenchBelgium = 6,
			FrenchFrance = 7,
			GermanGermany = 8,
			SpanishSpain = 9,
			PortugueseBrazil = 10,
			EnglishUS = 11,
			EnglishCanada = 12,
			FrenchCanada = 13,
			SpanishMexico = 14,
		};

		public static string GetDefaultCulture(bool isGlobal)
		{
			return isGlobal ? "en-GB" : "en-US";
		}

		public static string GetCulture(RegionLangFormat format)
		{
			switch (format)
			{
				case RegionLangFormat.DutchBelgium: return "nl-BE";
				case RegionLangFormat.DutchNetherlands: return "nl-NL";
				case RegionLangFormat.EnglishIreland: return "en-IE";
				case RegionLangFormat.EnglishUK: return "en-GB";
				case RegionLangFormat.EnglishAustralia: return "en-AU";
				case RegionLangFormat.EnglishNewZealand: return "en-NZ";
				case RegionLangFormat.FrenchBelgium: return "fr-BE";
				case RegionLangFormat.FrenchFrance: return "fr-FR";
				case RegionLangFormat.GermanGermany: return "de-DE";
				case RegionLangFormat.SpanishSpain: return "es-ES";
				case RegionLangFormat.PortugueseBrazil: return "pt-BR";
				case RegionLangFormat.EnglishUS: return "en-US";
				case RegionLangFormat.EnglishCanada: return "en-CA";
				case RegionLangFormat.FrenchCanada: return "fr-CA";
				case RegionLangFormat.SpanishMexico: return "es-MX";
				// Reached only for a value outside the fifteen members, such as
				// (RegionLangFormat)99. In that case the calling thread's culture name is returned
				// instead of a fixed code.
				default: return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			}
		}

		/// <summary>
		/// The isGlobal flag is read only when the code is not recognised, and that includes null,
		/// which a switch on a string sends to the default case.
		/// </summary>
		public static RegionLangFormat GetFormat(string cultureCode, bool isGlobal)
		{
			// Matching is exact and case-sensitive, so "en-gb" or a neutral "en" falls through to
			// the default.
			switch (cultureCode)
			{
				case "nl-BE": return RegionLangFormat.DutchBelgium;
				case "nl-NL": return RegionLangFormat.DutchNetherlands;
				case "en-IE": return RegionLangFormat.EnglishIreland;
				case "en-GB": return RegionLangFormat.EnglishUK;
				case "en-AU": return RegionLangFormat.EnglishAustralia;
				case "en-NZ": return RegionLangFormat.EnglishNewZealand;
				case "fr-BE": return RegionLangFormat.FrenchBelgium;
				case "fr-FR": return RegionLangFormat.FrenchFrance;
				case "de-DE": return RegionLangFormat.GermanGermany;
				case "es-ES": return RegionLangFormat.SpanishSpain;
				case "pt-BR": return RegionLangFormat.PortugueseBrazil;
				case "en-US": return RegionLangFormat.EnglishUS;
				case "en-CA": return RegionLangFormat.EnglishCanada;
				case "fr-CA": return RegionLangFormat.FrenchCanada;
				case "es-MX": return RegionLangFormat.SpanishMexico;
				default: return isGlobal ? RegionLangFormat.EnglishUK : RegionLangFormat.EnglishUS;
			}
		}

		[Obsolete("Use Core.Sys.Language.GetSpecificCulturesAllowedInProduct(bool isGlobal) instead")]
		public static List<RegionLangFormat> GetAvailableFormats(bool isGlobal)
		{
			// A new list is built on every call, so callers may change it freely. The global set
			// holds values 0 to 10 and the other set holds 11 to 14.
			if (isGlobal)
				return new List<RegionLangFormat>
				{
					RegionLangFormat.DutchBelgium,
					RegionLangFormat.DutchNetherlands,
					RegionLangFormat.EnglishIreland,
					RegionLangFormat.EnglishUK,
					RegionLangFormat.EnglishAustralia,
					RegionLangFormat.EnglishNewZealand,
					RegionLangFormat.FrenchBelgium,
					RegionLangFormat.FrenchFrance,
					RegionLangFormat.GermanGermany,
					RegionLangFormat.SpanishSpain,
					RegionLangFormat.PortugueseBrazil
				};

			return new List<RegionLangFormat>
			{
				RegionLangFormat.EnglishUS,
				RegionLangFormat.EnglishCanada,
				RegionLangFormat.FrenchCanada,
				RegionLangFormat.SpanishMexico
			};
		}

		/// <summary>
		/// Several formats share a country: both Belgian formats give BELGIUM, both Canadian
		/// formats give CANADA, and SpanishMexico gives USA. isGlobal matters only for a value
		/// outside the enum, where it picks UK or USA.
		/// </summary>
		public static CountryType GetCountryType(RegionLangFormat format, bool isGlobal)
		{
			switch (format)
			{
				case RegionLangFormat.DutchBelgium: return CountryType.BELGIUM;
				case RegionLangFormat.DutchNetherlands: return CountryType.NETHERLANDS;
				case RegionLangFormat.EnglishIreland: return CountryType.IRELAND;
				case RegionLangFormat.EnglishUK: return CountryType.UK;
				case RegionLangFormat.EnglishAustralia: return CountryType.AUSTRALIA;
				case RegionLangFormat.EnglishNewZealand: return CountryType.NEW_ZEALAND;
				case RegionLangFormat.FrenchBelgium: return CountryType.BELGIUM;
				case RegionLangFormat.FrenchFrance: return CountryType.FRANCE;
				case RegionLangFormat.GermanGermany: return CountryType.GERMANY;
				case RegionLangFormat.SpanishSpain: return CountryType.SPAIN;
				case RegionLangFormat.PortugueseBrazil: return CountryType.BRAZIL;
				case RegionLangFormat.EnglishUS: return CountryType.USA;
				case RegionLangFormat.EnglishCanada: return CountryType.CANADA;
				case RegionLangFormat.FrenchCanada: return CountryType.CANADA;
				case RegionLangFormat.SpanishMexico: return CountryType.USA;
				default: return isGlobal ? CountryType.UK : CountryType.USA;
			}
		}
	}
}
