using System;
using System.Collections.Generic;

namespace Core.Sys {

  /// <summary>
  /// To compare strings where some of them include numbers and the result of the size 
  /// comparison of the strings should  represent the comparison of the numbers.
  /// </summary>
  public class StringWithNumbersComparer : IComparer<string> {

    /// <summary>
    /// Created lazily with no lock, so two threads racing at first use may each build an instance;
    /// both instances behave identically.
    /// </summary>
    private static StringWithNumbersComparer _cachedStringWithNumbersComparer;

    public static StringWithNumbersComparer GetInstance() {

      if (_cachedStringWithNumbersComparer == null) {

        _cachedStringWithNumbersComparer = new StringWithNumbersComparer();
      }

      return _cachedStringWithNumbersComparer;
    }

    /// <summary>
    /// Compares strings even if they contain other kinds of items. All items are 
    /// compare as strings by regular compare until there is a section in both 
    /// strings that is a number and the numbers are compared numerically instead
    /// of alphabetically. 
    /// </summary>
    /// <param name="str1"></param>
    /// <param name="str2"></param>
    /// <returns>-1 if str1 is less than str2, 1 if str1 > str2, 0 if the straings are equal.</returns>
    public int Compare(string str1, string str2) {

      // A null input is treated as the empty string, so null and "" compare as equal.
      str1 = str1 ?? string.Empty;
      str2 = str2 ?? string.Empty;

      string num1 = "";
      string num2 = "";

      // Scanning stops at the end of the shorter string, and whatever is left is settled by the
      // CompareTo at the end.
      for (int i = 0; i < str1.Length && i < str2.Length; i++) {

        int digitValue;
        bool stillIsNum = true;
        int j = i;

        do {

          // Each character is tested on its own as a digit, and consecutive digits are collected
          // into num1.
          if (Int32.TryParse(str1[j].ToString(), out digitValue)) {
            num1 += str1[j].ToString();
            j++;

          } else {

            stillIsNum = false;
          }
        } while (stillIsNum && j < str1.Length);

        stillIsNum = true;
        j = i;

        do {

          if (Int32.TryParse(str2[j].ToString(), out digitValue)) {
            num2 += str2[j].ToString();
            j++;

          } else {

            stillIsNum = false;
          }
        } while (stillIsNum && j < str2.Length);

        // Numbers are compared by value only when both strings have a digit run at the same
        // position; for example "a9" comes before "a10" because 9 is less than 10.
        if (num1.Length > 0 && num2.Length > 0) {

          int int1;
          int int2;
          // A digit run too large for Int32 fails to parse, and the comparison moves on without
          // returning a result for that position.
          if (Int32.TryParse(num1, out int1)) {

            if (Int32.TryParse(num2, out int2)) {

              if (int1 > int2) {
                return 1;
              }

              if (int1 < int2) {
                return -1;
              }

              num1 = "";
              num2 = "";

              // This skips past the digit run of str1; the loop's i++ then lands on the first
              // character after it.
              i = j - 1;
            }
          }

        } else if (str1[i] < str2[i]) {
          return -1;

        } else if (str1[i] > str2[i]) {
          return 1;
        }
      }

      // Reached when every compared position is equal, or when the scan runs out of characters;
      // the final order is decided by string.CompareTo, which is culture-sensitive.
      return str1.CompareTo(str2);
    }
  }
}
