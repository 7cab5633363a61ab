namespace Core.Data
{
	using System;

  using Core.Sys;

  /// <summary>
  /// Constants related to Core.Data.Mask
  /// </summary>
  public static class MaskConstants
  {
    /// <summary>
    /// The backspace char.
    /// </summary>
    public const char BACKSPACE_CHAR = (char)8;

    /// <summary>
    /// The blank char: default mask char for gaps.
    /// </summary>
    public const char BLANK_CHAR = (char)0;

    /// <summary>
    /// The delete char.
    /// </summary>
    public const char DELETE_CHAR = (char)127;

    /// <summary>
    /// Regex code.
    /// </summary>
    public const String BACKSPACE_REGEX = @"\x08";

    /// <summary>
    /// Characters that is prohibited on posting to XM.Net
    /// </summary>
    public const String InvalidDataTransferChars = " .\\/:*?\"<>|;,";

    /// <summary>
    /// A character's index in this string selects its pattern in the array built below; inserting
    /// or reordering characters here shifts every later mapping.
    /// </summary>
    public const String MASK_CHARS = "naAtTuUxXcCsShHoWmfg";

    /// <summary>
    /// MASK_CHARS under the name Core.UI (109)'s ColumnEditor reads it by.
    /// </summary>
    public const String NormalMaskCharacters = MASK_CHARS;

    /// <summary>
    /// A mask character after this escape is taken literally, as "\\x" in the phone mask with
    /// extension shows.
    /// </summary>
    public const char MASK_ESCAPE_CHAR = '\\';

    /// <summary>
    /// Colons split a mask into groups, as in "(:nnn:) :nnn:-:nnnn".
    /// </summary>
    public const char MASK_GROUP_CHAR = ':';

    /// <summary>
    /// Builds the 'regEx' array so that each element index
    /// equals the index of its symbol in MASK_CHARS.
    /// </summary>
    [NotNull]
    public static String[] BuildMaskSetRegEx()
    {
      // MASK_CHARS has 20 characters, so index 20 is never assigned and stays null; callers must
      // not index past 19.
      String[] regEx = new String[21];

      // Index:  0
      // For "n" symbols
      regEx[0] = "\\d";

      // Index:  1 and 2
      // For "a" and "A" symbols
      regEx[1] = @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}]";
      regEx[2] = @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}]";

      // Index:  3 and 4
      // For "t" and "T" symbols
      regEx[3] = @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}]";
      regEx[4] = @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}]";

      // Index:  5 and 6
      // For "u" and "U" symbols
      regEx[5] = @"\w";
      regEx[6] = @"\w";

      // Index:  7 and 8
      // For "x" and "X" symbols
      regEx[7] = String.Format("[^{0}]", InvalidDataTransferChars.Replace("\\", "\\\\"));
      // InvalidDataTransferChars goes into the class with its backslash doubled, so the backslash
      // is refused literally inside the brackets.
      regEx[8] = String.Format("[^{0}]", InvalidDataTransferChars.Replace("\\", "\\\\"));

      // Index:  9 and 10
      // For "c" and "C" symbols
      regEx[9]  = @"[\P{C}]";
      // \P{C} matches any character outside the Unicode "Other" category, so control and format
      // characters are refused.
      regEx[10] = @"[\P{C}]";

      // Index:  11 and 12
      // For "s" and "S" symbols
      regEx[11] = @"[^\p{Z}\p{C}]";
      // Like "c", but also refuses separators, so spaces are rejected.
      regEx[12] = @"[^\p{Z}\p{C}]";
      
      // Index:  13 and 14
      // For "h" and "H" symbols
      regEx[13] = @"[0-9A-Za-z-]";
      // A trailing hyphen inside a class is literal, so the dash is allowed.
      regEx[14] = @"[0-9A-Za-z-]";

      // Index:  15
      // For "o" symbol
      regEx[15] = @"[0-9-]";

      // Index:  16
      // For "W" symbol
      regEx[16] = @"[0-9A-Za-z ]";

      // Index:  17
      // For "m" symbol
      regEx[17] = @"[0-9.,m\""' /]";

      // Index:  18
      // For "f" symbol
      regEx[18] = @"[0-9-() +]";

      // Index:  19
      // For "g" symbol
      regEx[19] = @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}<>_ ]";

      // A new array is built on each call, so callers may change it without affecting others.
      return regEx;
    }

    /// <summary>
    /// A leading number repeats the next mask character, e.g. "20s" stands for twenty "s"
    /// positions. Declared as a static array, so the array and its elements can be replaced at run
    /// time.
    /// </summary>
    public static String[] MaskDefs = {
                          "256c",
                          ":nnnnnn",
                          ":nnnnnnnnnnnnnnnnnnnn",
                          "(:nnn:) :nnn:-:nnnn",
                          "(:nnn:) :nnn:-:nnnn:\\x:nnnn",
                          "nnnnn",
                          "nnnnn:-:nnnn",
                          "AnA:-:nAn",
                          "256C",
                          "20s",
                          "nn:-:TT:-:Tnnn:-:n",
                          "TTTT-TTTT-TTTT-TTTT-TTTT",
                          "20f",
                          "30f",
                          "8W",
                          "nnnn:-:AA",
                          "nnnnn",
                          "nnnn",
                          "nnnnn",
                          "nnnnn",
                          "nnnnn:-:nnn",
                          "nnnn",
                          "nnnn"
                        };
  }
}
