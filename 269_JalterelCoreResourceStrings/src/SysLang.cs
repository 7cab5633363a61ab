using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalterel.Core.ResourceStrings
{
  /// <summary>
  /// Registry of supported cultures and their base cultures used for resource lookup.
  /// </summary>
  public static class SysLang
  {
    private static List<string> _allSpecificCultures;

    //================================== ENUMS

    public enum CoreUIDataPiece
    {
      TokenList = 0,
      CalcFromDisplay = 1,
      CalcToDisplay = 2,
    }

    //================================== DELEGATES

    public delegate object ReplaceDataSetLanguageDelegate(CoreUIDataPiece dataPiece, string culture, object data);

    //================================== STATIC PROPERTIES

    public static ReplaceDataSetLanguageDelegate ReplaceDataSetLanguage { get; set; }

    //================================== STATIC PUBLIC FIELDS

    public static CultureInfo CULTURE_INFO_ENGLISH_US
    {
      get { return CULTURE_ITEM_ENGLISH_US.CultureInfo; }
    }

    public static CultureInfo CULTURE_INFO_ENGLISH_CA
    {
      get { return CULTURE_ITEM_ENGLISH_CA.CultureInfo; }
    }

    /// <summary>
    /// Instance fields below must come before _specificCultures, because static initializers run in
    /// text order and the setup reads them.
    /// </summary>
    public static CultureItem CULTURE_ITEM_ENGLISH_US = new CultureItem("en-US", "en-US");
    public static CultureItem CULTURE_ITEM_FRENCH_CA = new CultureItem("fr-CA", "fr-CA");
    public static CultureItem CULTURE_ITEM_SPANISH_MX = new CultureItem("es-MX", "es-MX");

    //------------------------------------------------ NEW
    public static CultureItem CULTURE_ITEM_ENGLISH_CA = new CultureItem("en-CA", "en-US");
    public static CultureItem CULTURE_ITEM_GERMAN_DE = new CultureItem("de-DE", "de-DE");
    public static CultureItem CULTURE_ITEM_GERMAN_AT = new CultureItem("de-AT", "de-AT");
    public static CultureItem CULTURE_ITEM_GERMAN_CH = new CultureItem("de-CH", "de-CH");
    public static CultureItem CULTURE_ITEM_ENGLISH_AU = new CultureItem("en-AU", "en-AU");
    public static CultureItem CULTURE_ITEM_ENGLISH_NZ = new CultureItem("en-NZ", "en-NZ");
    //------------------------------------------------
    public static CultureItem CULTURE_ITEM_ENGLISH_UK = new CultureItem("en-GB", "en-GB");
    public static CultureItem CULTURE_ITEM_ENGLISH_IE = new CultureItem("en-IE", "en-IE");
    public static CultureItem CULTURE_ITEM_FRENCH_CH = new CultureItem("fr-CH", "fr-CH");
    public static CultureItem CULTURE_ITEM_FRENCH_FR = new CultureItem("fr-FR", "fr-FR");
    public static CultureItem CULTURE_ITEM_SPANISH_ES = new CultureItem("es-ES", "es-ES");
    public static CultureItem CULTURE_ITEM_DUTCH_NL = new CultureItem("nl-NL", "nl-NL");
    public static CultureItem CULTURE_ITEM_DUTCH_BE = new CultureItem("nl-BE", "nl-BE");
    public static CultureItem CULTURE_ITEM_FRENCH_BE = new CultureItem("fr-BE", "fr-BE");

    public static CultureItem CULTURE_ITEM_PORTUGUESE_BR = new CultureItem("pt-BR", "pt-BR");

    /// <summary>
    /// Keyed by upper-cased culture name; a culture added twice keeps the first item.
    /// </summary>
    static readonly Dictionary<string, CultureItem> _specificCultures = SetupSpecificCultures();

    static void AddSpecificCultureItemToList(CultureItem item, Dictionary<string, CultureItem> list)
    {
      if (item.Key != null && !list.ContainsKey(item.Key))
        list.Add(item.Key, item);
    }

    public static Dictionary<string, CultureItem> SpecificCultures
    {
      get { return _specificCultures; }
    }

    /// <summary>
    /// Cross product list of supported SpecificCultures
    /// </summary>
    public static List<string> AllSpecificCultures
    {
      get
      {
        // Built lazily without locking, in dictionary order, and not rebuilt if SpecificCultures
        // changes.
        if (_allSpecificCultures == null)
        {
          _allSpecificCultures = new List<string>();

          foreach (CultureItem item in SpecificCultures.Values)
            _allSpecificCultures.Add(item.SpecificCulture);
        }
        return _allSpecificCultures;
      }
    }

    private static Dictionary<string, CultureItem> SetupSpecificCultures()
    {
      var culturesList = new Dictionary<string, CultureItem>();

      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_US, culturesList);

      //------------------------------------------------ NEW
      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_UK, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_IE, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CA, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_FR, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_MX, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_NL, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_DE, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_BE, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_BE, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CH, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_AT, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_CH, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_CA, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_AU, culturesList);
      AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_NZ, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_ES, culturesList);

      AddSpecificCultureItemToList(CULTURE_ITEM_PORTUGUESE_BR, culturesList);

      //------------------------------------------------

      return culturesList;
    }

    //================================== PUBLIC STATIC METHODS

    /// <summary>
    /// Checks if a culture string is English (United States)
    /// </summary>
    /// <param name="culture">A culture string.</param>
    /// <returns>True if the culture string is null or the culture string is English (United States). False if the culture is some other culture.</returns>
    public static bool IsEnglishUS(string culture)
    {
      if (string.IsNullOrEmpty(culture))
        return true;
      return string.Compare(culture, CULTURE_ITEM_ENGLISH_US.SpecificCulture, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// Determine if culture is English Canada
    /// </summary>
    public static bool IsEnglishCA(string culture)
    {
      // Null or empty also counts as English Canada, so both IsEnglishUS and IsEnglishCA return
      // true for it.
      if (string.IsNullOrEmpty(culture))
        return true;
      return string.Compare(culture, CULTURE_ITEM_ENGLISH_CA.SpecificCulture, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// Gets a base culture string from a specific culture.
    /// </summary>
    /// <param name="specificCulture">A specific culture, like "en-CA".</param>
    /// <returns>The base culture, like "en-US".</returns>
    public static string GetBaseCulture(string specificCulture)
    {
      CultureItem item;
      // Throws on null; callers needing a default pass "en-US" themselves.
      if (!SpecificCultures.TryGetValue(specificCulture.ToUpper(), out item))
        return null;

      return item.BaseCulture;
    }

    /// <summary>
    /// Gets CultureInfo from a string, catching many possible execeptions.
    /// </summary>
    /// <param name="culture">The culture string</param>
    /// <returns>The CultureInfo associated with the culture string.</returns>
    public static CultureInfo GetCultureInfo(string culture)
    {
      if (string.IsNullOrWhiteSpace(culture))
        return null;

      CultureInfo res;
      try
      {
        res = CultureInfo.GetCultureInfo(culture);

        //Got and exception when getting LCID for some unknown culture code. There were mostlikely are some possible other invalid codes.
        if (res.LCID == 4096)
          return null;
      }
      catch
      {
        res = null;
      }

      return res;
    }

    /// <summary>
    /// Gets a RegionInfo for the given culture string, and statically catches
    /// any exceptions that would be thrown in conversion.
    /// </summary>
    /// <param name="culture">The culture string</param>
    /// <returns>The region info for the given culture.</returns>
    public static RegionInfo GetRegionInfo(string culture)
    {
      var ci = GetCultureInfo(culture);
      if (ci == null)
        return null;

      try
      {
        // Neutral cultures such as "fr" have no region and throw here, which returns null.
        return new RegionInfo(ci.LCID);
      }
      catch
      {
        return null;
      }
    }
  }
}
