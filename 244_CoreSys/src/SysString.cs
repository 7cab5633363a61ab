using System;
using System.Text;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings.General;



namespace Core.Sys {
  public class SysString {

    public static int FindFirstAlpha([NotNull] string str) {
      var len = str.Length;
      for (var i = 0; i < len; i++) {
        if (char.IsLetter(str[i])) {
          return i;
        }
      }
      //not found
      return -1;
    }

    /// <summary>
    /// Increment a numeric code by 1, preserving any nonnumeric part.
    /// </summary>
    /// <param name="code">Any string, which may or may not end in digits.</param>
    /// <param name="maxLen">Maximum length of any string field in the system, i.e.
    /// maximum length allowed for <paramref name="code"/>.</param>
    /// <exception cref="Exception">If code is invalid, or too long for maximum.</exception>
    public static void IncrementCode([NotNull] ref string code, int maxLen) {
      if (string.IsNullOrEmpty(code)) {
        code = "1";
      }

      var len = code.Length;
      if (len > maxLen) {
        throw new Exception(RS.CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH);
      }
      var i = len - 1;
      var digits = 0;
      while (i >= 0) {
        var c = code[i];
        if (c < '0' || c > '9') {
          break;
        }
        if (digits == 9) {
          break;
        }
        ++digits;
        --i;
      }
      string prefix;
      int num;
      if (i < 0) {
        prefix = "";
        num = Convert.ToInt32(code);
      } else if (i == len - 1) {
        num = 1;
        prefix = code;
      } else {
        prefix = code.Substring(0, i + 1);
        num = Convert.ToInt32(code.Substring(i + 1));
      }
      ++num;
      var suffix = Convert.ToString(num);
      var numLen = suffix.Length;
      if (numLen > 9) {
        // ∴ had to increment prefix ex: "Y1" -> "1", now the suffix length is larger than 9?
        suffix = suffix.Substring(numLen - 9, 9);
      } else if (numLen < digits) {
        suffix = suffix.PadLeft(digits, '0');
      }
      if (prefix.Length + suffix.Length > maxLen) {
        var numCharsToTake = prefix.Length + suffix.Length - maxLen;
        if (numCharsToTake > prefix.Length) {
          if (maxLen >= 9) {
            prefix = "";
            suffix = new string('0', maxLen);
          } else {
            throw new Exception(RS.NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH);
          }
        } else {
          prefix = prefix.Substring(0, prefix.Length - numCharsToTake);
        }
      }
      code = prefix + suffix;
    }

    /// <summary>
    /// Adds or removes a single tab to each line.
    /// </summary>
    /// <param name="text">String to indent</param>
    /// <param name="increase">true if increase, false if decrease (the default)</param>
    [NotNull]
    private static string IndentOne([NotNull] string text, bool increase) {
      var result = text;
      if (increase) {
        result = "\t" + result.Replace("\r\n", "\r\n\t");
      } else {
        if (result.StartsWith("\t")) {
          result = result.Substring(1);
        }
        result = result.Replace("\r\n\t", "\r\n");
      }
      return result;
    }

    /// <summary>
    /// Increases or decreases the indent of text by the specified number of characters.
    /// </summary>
    /// <param name="text">String to indent</param>
    /// <param name="count">Number of spaces to increase (count &gt; 0) or decrease (count &lt; 0)</param>
    public static string Indent(string text, int count) {
      var result = text ?? string.Empty;
      if (count != 0) {
        var absCount = Math.Abs(count);
        for (var i = 0; i < absCount; i++) {
          result = IndentOne(result, count > 0);
        }
      }
      return result;
    }

    [NotNull]
    public static string EndStringWithPathSeparator([NotNull] string str) {
      var sep = System.IO.Path.DirectorySeparatorChar;
      return str.TrimEnd(sep) + sep;
    }

    /// <summary>
    /// Create a valid code from a name, might be empty
    /// </summary>
    /// <param name="dispName">Name from which to construct code</param>
    /// <param name="maxLength">Maximum length of returned string</param>
    /// <param name="startCode">Code to start with, prepend if name does not start with letter</param>
    /// <returns>null if dispName is null/empty, constructed string otherwise (might be empty)</returns>
    public static string GetValidCodeFromName(string dispName, int maxLength, string startCode) {

      if (string.IsNullOrEmpty(dispName)) {
        return null;
      }

      var codeStr = new StringBuilder(maxLength);
      var charRegEx = new System.Text.RegularExpressions.Regex(@"[0-9\p{Ll}\p{Lu}\p{Lt}\p{Lo}_]");

      if (!char.IsLetter(dispName[0]) && startCode != null) {
        dispName = dispName.Insert(0, startCode);
      }

      for (var i = 0; i < dispName.Length && i < maxLength; i++) {
        if (charRegEx.IsMatch(dispName[i].ToString())) {
          codeStr.Append(dispName[i]);
        } else if ((dispName[i] == ' ') || (dispName[i] == '/')) {
          codeStr.Append('_');
        }
      }

      return codeStr.ToString().ToUpper();
    }
  }
}
