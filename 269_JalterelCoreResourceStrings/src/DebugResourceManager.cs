/*
 * Debug aid that marks UI strings still showing English text in a translated culture.
 * InitializeDictionary picks the culture and loads seed words known to stay identical in French or
 * Spanish. FlagPendingOrSameAsEnglish compares each original with its display text:
 * FlagIfSameAsEnglish swaps the first letter for a lookalike when the word is same-as-English,
 * while untouched translatable text gets an "@" prefix. Words passed in as flagged are learned
 * into the shared set as they are seen, so results depend on earlier calls.
 */
using System.Collections.Generic;

namespace Jalterel.Core.ResourceStrings
{
  public static class DebugResourceManager
  {
    /// <summary>
    /// Starts at en-US, so a first InitializeDictionary call with en-US returns early and keeps the
    /// empty set.
    /// </summary>
    private static string _culture = SysLang.CULTURE_ITEM_ENGLISH_US.SpecificCulture;
    /// <summary>
    /// Upper-cased words accepted as same-as-English for the current culture; only keys are
    /// consulted. Grows at runtime through FlagIfSameAsEnglish and is replaced whenever the culture
    /// changes.
    /// </summary>
    private static Dictionary<string, object> _sameAsEnglish = new Dictionary<string, object>();

    /// <summary>
    /// When false, no display text is altered, though flagged words are still learned.
    /// </summary>
    public static bool FlagStrings { get; set; }

    public static void InitializeDictionary(string culture, bool flagStrings)
    {
      FlagStrings = flagStrings;
      // FlagStrings is updated even when the culture is unchanged, and in that case the learned
      // set is kept rather than rebuilt.
      if (_culture == culture)
        return;
      _culture = culture;
      switch (_culture)
      {
        case "fr-CA":
          // Copies the French table first so the static table is not mutated when words are
          // learned later.
          _sameAsEnglish = CombineHashtables(new Dictionary<string, object>(_french), _frenchAndSpanish);
          break;
        case "es-MX":
          _sameAsEnglish = CombineHashtables(new Dictionary<string, object>(_spanish), _frenchAndSpanish);
          break;
        // Every other culture, including nl-NL, starts with no seeded words.
        case "nl-NL":
          _sameAsEnglish = new Dictionary<string, object>();
          break;
        default:
          _sameAsEnglish = new Dictionary<string, object>();
          break;
      }
    }

    /// <summary>
    /// Adds every key of smaller into larger and returns larger. Dictionary.Add throws on a key
    /// already present, so the seed tables must not share keys.
    /// </summary>
    private static Dictionary<string, object> CombineHashtables(Dictionary<string, object> larger, Dictionary<string, object> smaller)
    {
      var en = (System.Collections.IDictionaryEnumerator)smaller.GetEnumerator();
      while (en.MoveNext())
      {
        var key = (string)en.Key;
        if (key != null)
          larger.Add(key, en.Value);
      }
      return larger;
    }

    /// <summary>
    /// Empty display text is returned as is. Otherwise the same-as-English marking runs first; if
    /// it changed the text, the result no longer equals orig and the "@" mark is skipped, so a
    /// string gets at most one of the two marks.
    /// </summary>
    public static string FlagPendingOrSameAsEnglish(string orig, string display, bool isSameAsEnglish)
    {
      if (display.Length == 0)
        return display;
      var newDisplay = FlagSameAsEnglish(orig, display, isSameAsEnglish);
      // Case-insensitive and unanchored: any T, O or K followed directly by a digit anywhere in
      // the text, e.g. "T12" or "ok3", exempts it from the "@" mark.
      var tokenRegEx = new System.Text.RegularExpressions.Regex("[TOK][0-9]+.*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      // Example: with FlagStrings on, orig "Save", display "Save", not flagged and not a known
      // word, the text comes back as "@Save".
      if (FlagStrings && orig == newDisplay && IsTranslatable(newDisplay) && !tokenRegEx.IsMatch(newDisplay))
        newDisplay = $"@{newDisplay}";
      return newDisplay;
    }

    /// <summary>
    /// Decoration stripped from both ends before comparing, so "Name:" and "Name" count as equal.
    /// </summary>
    private static readonly char[] trim = {':', '.', '*', ' ', '=', '/'};
    public static string FlagSameAsEnglish(string real, string display, bool flaggedSameAsEnglish)
    {
      if (!string.IsNullOrEmpty(display))
      {
        // The text is considered for the lookalike mark only when the trimmed original and display
        // match.
        real = real.Trim(trim);
        var trimmed = display.Trim(trim);
        if (trimmed == real)
          FlagIfSameAsEnglish(ref display, trimmed, flaggedSameAsEnglish);
      }
      return display;
    }

    /// <summary>
    /// Lookalike substitute for each uppercase Latin letter. A letter with no entry, such as an
    /// accented one, leaves the text unmarked.
    /// </summary>
    static readonly Dictionary<char, string> _indicators = new Dictionary<char, string> {
      {'A', "\u0101"},//ā
      {'B', "\u03b2"},//β
      {'C', "\u0107"},//ć
      {'D', "\u0394"},//Δ
      {'E', "\u0113"},//ē
      {'F', "\u03a6"},//Φ
      {'G', "\u0393"},//Γ
      {'H', "\u03b7"},//η
      {'I', "\u00ce"},//Î
      {'J', "\u00ee"},//î
      {'K', "\u03b4"},//δ
      {'L', "\u00a3"},//£
      {'M', "\u03bc"},//μ
      {'N', "\u00d1"},//Ñ
      {'O', "\u014d"},//ō
      {'P', "\u03a0"},//Π
      {'Q', "\u03a9"},//Ω
      {'R', "\u03bb"},//λ
      {'S', "\u03a3"},//Σ
      {'T', "\u0398"},//Θ
      {'U', "\u016b"},//ū
      {'V', "\u039b"},//Λ
      {'W', "\u03a8"},//Ψ
      {'X', "\u039e"},//Ξ
      {'Y', "\u00a5"},//¥
      {'Z', "\u03b6"},//ζ
    };

    /// <summary>
    /// Seed words that are the same in English, French and Spanish. The values are notes for
    /// readers and lookups use only the keys, which must be upper case to match the upper-cased
    /// input.
    /// </summary>
    static readonly Dictionary<string, object> _frenchAndSpanish = new Dictionary<string, object> {
    {"ACT", "ABBREVIATION FOR ACTIVITY"},
    {"AUTO", null},
    {"BASE", null},
    {"CAT", "ABBREVIATION FOR CATEGORY"},
    {"EBRCB", null},
    {"ENGLISH", null},
    {"EXTERIOR", null},
    {"FRANÇAIS", null},
    {"ESPAÑOL", null},
    {"EXCEL", null},
    {"FINAL", null},
    {"HTML", null},
    {"INFO", null},
    {"ISO CLAIMSEARCH", null},
    {"MACRO", null},
    {"N/A", null},
    {"NORMAL", null},
    {"ORIGINAL", null},
    {"PDF", "PORTABLE DOCUMENT FILE"},
    {"PI", "AS IN 3.14159..."},
    {"RDF", null},
    {"RTF", "RICH TEXT FORMAT"},
    {"SKETCH", null},
    {"SMARTLIST", null},
    {"TIFF", null},
    {"TOTAL", null},
    {"TRIPLE", null},
    {"TXT", null},
    {"UPP", null},
    {"VARIABLE", null},
    {"LORDEVEX", null},
    {"FENDANEX", null},
    {"XPERTS", null},
    {"ZOOM", "WHEN USED ALONE - ZOOM IN AND ZOOM OUT BOTH HAVE TRANSLATIONS"},
};

    /// <summary>
    /// French-only seed words, merged with the shared table for fr-CA.
    /// </summary>
    static readonly Dictionary<string, object> _french = new Dictionary<string, object> {
    {"ACTION", null},
    {"AGENT", null},
    {"ALABAMA", null},
    {"ALASKA", null},
    {"ALBERTA", null},
    {"AMERICAN EXPRESS", null},
    {"ANGLE", null},
    {"ARIZONA", null},
    {"ARKANSAS", null},
    {"AUDITORIUM", null},
    {"BIDET", null},
    {"CABINET", null},
    {"CALC", null},
    {"CANADA", null},
    {"CASCADE", null},
    {"CATASTROPHE", null},
    {"CAUSE", null},
    {"CC", "(FOR EMAIL)"},
    {"CERTIFICATION", null},
    {"CHANDELIER", null},
    {"CLIENT", null},
    {"CODE", null},
    {"COLORADO", null},
    {"COMMERCIAL", null},
    {"COMMODE", null},
    {"COMPOSITION", null},
    {"CONDITION", null},
    {"CONFIGURATION", null},
    {"CONNECTICUT", null},
    {"CONSTRUCTION", null},
    {"CONTACT", null},
    {"CONTRACTOR", null},
    {"DATE", null},
    {"DELAWARE", null},
    {"DEMO", null},
    {"DESCRIPTION", null},
    {"DESTINATION", null},
    {"DIMENSION", null},
    {"DIRECTION", null},
    {"DISCOVER", "CREDIT CARD"},
    {"DISPOSITION", null},
    {"DIVISION", null},
    {"DOCUMENT", null},
    {"DOUBLE", null},
    {"DUPLEX", null},
    {"ELLIPSE", null},
    {"ESC", "KEYBOARD KEY"},
    {"EXCELLENT", null},
    {"EXEMPT", null},
    {"EXP", "ABBREVIATION FOR EXPIRES"},
    {"EXPLOSION", null},
    {"EXT", "ABBREVIATION FOR EXTENSION"},
    {"FORMAT", null},
    {"GARAGE", null},
    {"GALLON", null},
    {"HORIZONTAL", null},
    {"HRS", "ABBREVIATION FOR HOURS"},
    {"ID", null},
    {"IDAHO", null},
    {"ILLINOIS", null},
    {"INDIANA", null},
    {"INDEX", null},
    {"INDIGO", null},
    {"IMAGE", null},
    {"INFORMATION", null},
    {"INSPECTION", null},
    {"IOWA", null},
    {"ITEM", null},
    {"KANSAS", null},
    {"KENTUCKY", null},
    {"KEY", null},
    {"LATITUDE", null},
    {"LONGITUDE", null},
    {"M/M", "ABBREVIATION FOR MARGIN AND MARKUP"},
    {"MAINE", null},
    {"MANATOBA", null},
    {"MARYLAND", null},
    {"MASONITE", null},
    {"MASSACHUSETTES", null},
    {"MASTER CARD", null},
    {"MAT", "ABBREVIATION FOR MATERIAL"},
    {"MAX", "ABBREVIATION FOR MAXIMUM"},
    {"MAXIMUM", null},
    {"MEMBRANE", null},
    {"MESSAGE", null},
    {"MICHIGAN", null},
    {"MINNESOTA", null},
    {"MINIMUM", null},
    {"MINUTE", null},
    {"MISSISSIPPI", null},
    {"MISSOURI", null},
    {"MODIFICATION", null},
    {"MODULE", null},
    {"MONTANA", null},
    {"MULTIPLE", null},
    {"<MULT>", null},
    {"NEBRASKA", null},
    {"NEVADA", null},
    {"NEW HAMPSHIRE", null},
    {"NEW JERSEY", null},
    {"NEW YORK", null},
    {"NOTE", null},
    {"NOTIFICATION", null},
    {"NUNAVUT", null},
    {"OHIO", null},
    {"OK", null},
    {"OKLAHOMA", null},
    {"ONTARIO", null},
    {"OPTION", null},
    {"ORANGE", null},
    {"OREGON", null},
    {"ORIENTATION", null},
    {"PAGE", null},
    {"PALETTE", null},
    {"PERSONNEL", null},
    {"PHASE", null},
    {"PHOTO", null},
    {"PIXELS", null},
    {"PLACE", null},
    {"PORT", null},
    {"PORTRAIT", null},
    {"POSITION", null},
    {"PROFIT", null},
    {"PROVINCE", null},
    {"PUERTO RICO", null},
    {"QUESTION", null},
    {"RE-INSPECTION", null},
    {"RECON", "ABBREVIATION FOR RECONSTRUCTION"},
    {"RECTANGLE", null},
    {"RHODE ISLAND", null},
    {"ROSE", null},
    {"SASKATCHEWAN", null},
    {"SECTION", null},
    {"SEGMENT", null},
    {"SERVICE", null},
    {"SESSION", null},
    {"SIMPLE", null},
    {"SKU", null},
    {"SOLUTION", null},
    {"SOURCE", null},
    {"STANDARD", null},
    {"STOCK", null},
    {"STRUCTURE", null},
    {"STUCCO", null},
    {"STYLE", null},
    {"SUBROGATION", null},
    {"SUGGESTION", null},
    {"SURFACE", null},
    {"TAXES", null},
    {"TAXI - TRAIN", null},
    {"TEAL", null},
    {"TENNESSEE", null},
    {"TEST", null},
    {"TEXAS", null},
    {"TEXTURE", null},
    {"THERMOSTAT", null},
    {"TONNAGE", null},
    {"TRIANGLE", null},
    {"TURQUOISE", null},
    {"TYPE", null},
    {"USAGE", null},
    {"UTAH", null},
    {"VALUATION", null},
    {"VARIATION", null},
    {"VERMONT", null},
    {"VERSION", null},
    {"VERTICAL", null},
    {"VIOLET", null},
    {"VISA", null},
    {"VOLUME", null},
    {"WASHINGTON", null},
    {"WISCONSIN", null},
    {"WYOMING", null},
    {"X", "REDUCED PHONE EXTENSION"},
    {"ZONE", null},
};

    /// <summary>
    /// Spanish-only seed words, merged with the shared table for es-MX.
    /// </summary>
    static readonly Dictionary<string, object> _spanish = new Dictionary<string, object> {
      {"ACV", null},
      {"APS", null},
      {"AUDIO", null},
      {"BPP", null},
      {"BSP", "AS IN BACKSPACE"},
      {"CLR", "AS IN CLEAR"},
      {"CMU", null},
      {"COLOR", null},
      {"DEPR", "DEPRECIATION"},
      {"DEPT", "AS IN DEPARTMENT"},
      {"DESC", "AS IN DESCRIPTION"},
      {"E-MAIL", null},
      {"EMAIL", null},
      {"EDITOR", null},
      {"ERROR", null},
      {"FAX", null},
      {"FRV", null},
      {"GENERAL", null},
      {"HOTEL", null},
      {"HSB", null},
      {"INDUSTRIAL", null},
      {"INTERIOR", null},
      {"MANUAL", null},
      {"MATERIAL", null},
      {"MOTEL", null},
      {"NO", null},
      {"PERSONAL", null},
      {"RCV", null},
      {"REAL", null},
      {"RECTANGULAR", null},
      {"RGB", "AS IN RED/GREEN/BLUE"},
      {"SAUNA", null},
      {"SEL", "ABBREVIATION FOR SELECTOR"},
      {"SELECTOR", null},
      {"SMART OBJECT", null},
      {"SUB TOTAL", null},
      {"T  E", "T & E"},
      {"TRAPEZOIDAL", null},
      {"TRIANGULAR", null},
    };

    /// <summary>
    /// Word boundaries for ContainsSameAsEnglish; parentheses and braces split off wrapped words.
    /// </summary>
    private static char[] _separators = { '(', ')', '{', '}', ' ' };
    private static void FlagIfSameAsEnglish(ref string display, string trimmed, bool flaggedSameAsEnglish)
    {
      // Converts to upper case and drops '&', so "&Save" and "Save" both map to the key "SAVE".
      trimmed = trimmed.ToUpper().Replace("&", "");
      // A caller-flagged translatable word is learned even when FlagStrings is off, so later calls
      // recognise it without the flag.
      if (flaggedSameAsEnglish && IsTranslatable(trimmed) && !_sameAsEnglish.ContainsKey(trimmed))
        _sameAsEnglish.Add(trimmed, null);
      if (!FlagStrings)
        return;
      // Example for fr-CA: display "(Total)" trims to "(TOTAL)", which is not a key, but its
      // single word "TOTAL" is, so the leading T is replaced by its lookalike.
      if (flaggedSameAsEnglish || SameAsEnglish(trimmed) || ContainsSameAsEnglish(trimmed))
      {
        var chars = display.ToCharArray();
        // Only the first letter is considered; the loop stops there whether or not a substitute
        // exists.
        for (var i = 0; i < chars.Length; i++)
        {
          var letter = chars[i];
          if (char.IsLetter(letter))
          {
            string indicator;
            if (!_indicators.TryGetValue(char.ToUpper(letter), out indicator) || indicator == null)
              break;
            display = display.Remove(i, 1);
            display = display.Insert(i, indicator);
            break;
          }
        }
      }
    }

    private static bool SameAsEnglish(string text)
    {
      // The second lookup strips trailing 'S' characters so simple plurals match, e.g. "ZONES"
      // finds "ZONE". Every trailing S goes, so "CLASS" checks "CLA".
      return _sameAsEnglish.ContainsKey(text) || _sameAsEnglish.ContainsKey(text.TrimEnd('S'));
    }

    private static bool ContainsSameAsEnglish(string trimmed)
    {
      // Succeeds only when exactly one piece is translatable and that piece is a known word; a
      // second translatable piece returns false at once.
      var candidates = trimmed.Split(_separators);
      string single = null;
      foreach (string candidate in candidates)
      {
        if (candidate != null && IsTranslatable(candidate))
        {
          if (single != null)
            return false;
          single = candidate;
        }
      }
      return single != null && SameAsEnglish(single);
    }

    private static bool IsTranslatable(string text)
    {
      // Adds a minimum trimmed length of two, so single letters and empty split pieces never
      // count.
      return text.Trim().Length > 1 && Translation.IsTranslatable(text);
    }
  }
}
