using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Core.Sys
{
  public static class SysString
  {
    #region TYPES
    /// <summary>
    /// Orders strings as if leading and trailing whitespace were absent, so " b" sorts after "a".
    /// Casts without checks, so a non-string element throws InvalidCastException.
    /// </summary>
    internal sealed class TrimmedStringComparer : System.Collections.IComparer
    {
      public int Compare([NotNull] object x, [NotNull] object y)
      {
        string xt = ((string)x).Trim();
        string yt = ((string)y).Trim();
        return string.Compare(xt, yt, StringComparison.CurrentCultureIgnoreCase);
      }
    }
    #endregion

    #region REGION: PUBLIC FUNCTIONS

    /// <summary>
    /// Sorts in place with a culture-aware, case-insensitive comparison of trimmed values; the
    /// stored strings keep their whitespace.
    /// </summary>
    public static void SortStringArrayWithTrim([NotNull] string[] toSort)
    {
      Array.Sort(toSort, new TrimmedStringComparer());
    }

    ///<summary>
    ///This function searches for a string inside another string and returns
    ///true if it finds the search string.  A parameter is provided to allow
    ///the searched string to be considered only when it is a whole word within
    ///the string being searched.
    ///</summary>
    ///<remarks>
    ///If the contains string is empty, false is returned.
    ///</remarks>
    ///<param name="str">The string to search for the quote character</param>
    ///<param name="contains">The string to find</param>
    ///<param name="wholeWord">True if the string must be a whole word, false otherwise</param>
    ///<returns>True if the passed string contains the search string</returns>
    public static bool StringContainsString([NotNull] string str, [NotNull] string contains, bool wholeWord)
    {
      int pos = 0;
      int len = contains.Length;

      if (len == 0)
        return false;

      //First, find the contained string 
      while ((pos = str.IndexOf(contains, pos)) >= 0)
      {
        //It's only found if it's a whole word
        if (wholeWord)
        {
          if (FitsWholeWordCriteria(str, pos, len))
            return true;
        }
        else
          return true;

        // Advancing by one, not by len, lets overlapping candidates be tried: in "aab" with "ab"
        // the second position is still examined.
        pos++;
      }

      //Didnt find it..
      return false;
    }

    /// <summary>
    /// A match is a whole word when neither neighbouring character is a letter or digit;
    /// punctuation, spaces and the string ends all count as boundaries.
    /// </summary>
    public static bool FitsWholeWordCriteria([NotNull] string str, int pos, int len)
    {
      //First, check the beginning of the word
      if (pos > 0 && char.IsLetterOrDigit(str[pos - 1]))
        return false;

      //Check the end of the word
      if (pos + len < str.Length && char.IsLetterOrDigit(str[pos + len]))
        return false;

      //Fits the bill..
      return true;
    }

    /// <summary>
    /// Removes all numeric characters from end of given string
    /// </summary>
    /// <param name="s">String to be stripped.</param>
    /// <returns>String</returns>
    public static string StripNumericFromEnd([NotNull] string s)
    {
      //Start from length 
      for (int i = s.Length; i > 0 && char.IsDigit(s[i - 1]); s = s.Substring(0, i - 1), i = s.Length)
      {
      }
      return s;
    }
    /// <summary>
    /// Returns string with ampersand replaced with double-ampersands (used on menus, buttons, labels etc.)
    /// </summary>
    /// <param name="s">String to be replaced.</param>
    /// <returns>String with replaced string</returns>
    public static string NoMnemonic([NotNull] string s)
    {
      // Doubling makes the menu or label show a literal ampersand instead of treating the next
      // character as an access key.
      return s.Replace("&", "&&");
    }

    //Wildcard search rules
    //
    // "*" - Matches any sequence of any characters, including a zero-length string.
    // "*" - can only appear once in a sequence (only one "X*" is handled, not combination of "*X*")
    // "?" - Matches any single character. ? Can appear multiple times in a sequence "ABC???"
    // "\" - Escape sequence, matches the following character
    // [X]   - Matches the character X
    // [X-Y] -Matches all characters in the 
    //    range from X to Y. For example, [g-n] matches any letter in the range g to n.
    // [^X-Y]- Matches all characters except those in the specified range. 
    //    For example, [^g-n] matches any letter except those in the range g to n.
    // [XY]   - Matches either X or Y.


    //Accepted wildcards
    ///<summary>
    /// Function to Match Wildcard style search against given string. Wildcard Match is only partially implemented.
    ///</summary>
    /// <param name="text">Text string to search in.</param>
    /// <param name="pattern">Pattern string to search for.</param>
    /// <returns>Boolean</returns>
    ///<remarks>Currently Implemented ? *.</remarks>
    public static bool WildcardMatch([NotNull] string text, [NotNull] String pattern)
    {
      // Only '*' and '?' are special here; every other character, including '\' and '[', must
      // match literally and case-sensitively.
      int j = 0; //j index of text
      int i = 0; //i index in in pattern

      //force an NPE if either string is null.
      int tlen = text.Length;
      int plen = pattern.Length;

      while (i < plen)
      {
        char cp = pattern[i];
        switch (cp)
        {
          case '*':
          {
            // A trailing star accepts any remaining text, including none.
            if (i == (plen - 1)) //the star is at the end of the string.. so everything is a match..
              return true;

            char ch = pattern[++i];

            // Consecutive stars collapse: the loop re-enters at the second star, which is handled
            // as if alone.
            if (ch == '*')
            {
              //dont increment anymore..
              continue;
            }
            i++;
            //i already incremented - by 1.. this will essentially give ++2
            while (true)
            {
              if (j >= tlen) //pattern still remaining, but text is out, definitely false
                return false;
              else if (ch == '?')
              {
                if (WildcardMatch(text.Substring(j + 1), pattern.Substring(i)))
                  return true;
              }
              else if (text[j] == ch)
              {
                if (WildcardMatch(text.Substring(j + 1), pattern.Substring(i)))
                  return true;
              }
              j++; //advance j, try to match with i
            }
            break;
          }
          case '?':
          {
            if (j >= tlen)
              return false;
            j++;
            i++;
            break;
          }
          default:
          {
            if (j >= tlen)
              return false;
            if (text[j] != cp)
              return false;
            j++;
            i++;
            break;
          }
        }
      }

      // The whole text must be consumed; a pattern that matches only a prefix is a failure.
      if (j < tlen) //still some text string remanining, but out of pattern to match with...
        return false;

      return true;
    }

    /// <summary>
    /// Finds the first alphabet of the input string
    /// </summary>
    /// <param name="str">Input string.</param>
    /// <returns>position of first alphabet, returns -1 if there is no alphabet</returns>
    public static int FindFirstAlpha([NotNull] string str)
    {

      for (int i = 0; i < str.Length; i++)
      {
        if (Char.IsLetter(str[i]))
        {
          return i;
        }
      }
      return -1;
    }


    /// <summary>
    /// Function to check if the given string contains just numbers
    /// </summary>
    /// <param name="s">String to be checked.</param>
    /// <returns>true/false</returns>
    /// <see cref="System.Char.Parse"/>
    public static bool IsStringJustNumbers([NotNull] string s)
    {
      foreach (char c in s)
      {
        if (!Char.IsNumber(c))
          return false;
      }

      return true;
    }
    /// <summary>
    /// <para>Advances the given string, which must only contain digits, to the next higher code.</para>
    /// <para>Throws if the given code length exceeds the maximum.</para>
    /// <para>Increments, and checks for exceeding codeLen.  In this case the length
    /// of the first chunk of digits must be reduced first and then the number of
    /// those digits increased.</para>
    /// </summary>
    /// <remarks>Note that this cannot be used for an alphanumeric increment.  True XID numbering would create ordered sequences like:</remarks>
    /// <example>
    ///     A1, A10, A100,...,A2, A20, A200,...A3, A30, A300,...,B1, B10, B100,...,B2, B20, B200,...,B201.....,Z1,Z10,Z100,...,Z999999998,ZZ99999999,ZZZZZ99999
    /// </example>
    /// <remarks>
    /// Code assumes that codes adhere to an alpha-numeric increment standard, meaning that letters increment 
    /// firstafter the number has been exhausted.for example: (1 2 3 ... 9 A B...Z)
    /// 
    /// </remarks>
    /// <param name="code">Code to be incremented.</param>
    /// <param name="maxLen">Limited length of chars.</param>
    /// <returns>string by reference</returns>
    public static void IncrementCode([NotNull] ref string code, int maxLen)
    {
      // An empty or null code becomes "1" and is then incremented, so the first result is "2".
      if (string.IsNullOrEmpty(code))
        code = "1";//nothing yet, get the first one
      int l = code.Length;
      if (l > maxLen)
      {
        //we shouldn't have made it to this point, but this is to pick up the tabs that get incorrectly grabbed
        throw new Exception(SysRS.CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH);
      }
      int j = l - 1;
      int ndigits = 0;
      // Collects at most nine trailing ASCII digits, so the numeric part always fits in Int32. For
      // "AB0099", j stops at 1 with ndigits 4.
      for (; j >= 0; j--)
      {
        char c = code[j];
        if (c < '0' || c > '9' || ndigits == 9)
          break;
        ndigits++;
      }

      string prefix;
      int num;
      // The whole code is digits, at most nine of them, and is incremented as a plain number.
      if (j < 0)
      {
        prefix = "";
        num = Convert.ToInt32(code);
      }
      else if (j == l - 1)
      {
        num = 1;
        prefix = code;
      }
      else
      {
        prefix = code.Substring(0, j + 1);
        num = Convert.ToInt32(code.Substring(j + 1));
      }
      num++;
      string incNum = Convert.ToString(num);
      // The number is capped at nine digits by keeping only its last nine; 999999999 + 1 becomes
      // "000000000".
      if (incNum.Length > 9)
        incNum = incNum.Substring(incNum.Length - 9, 9);	// Jalterel will never need more than 9 digits (it's good to 1,000,000,000 with simple case logic)
      else if (incNum.Length < ndigits)
        incNum = incNum.PadLeft(ndigits, '0');	// keep pad zeros (the first num _WAS_ 09, now it's 10)
      // When the code would grow past maxLen, trailing prefix characters are dropped to make room.
      // With maxLen 4, "AB99" becomes "A100".
      if (prefix.Length + incNum.Length > maxLen)
      {
        int excess = prefix.Length + incNum.Length - maxLen;	// some excess to get rid of
        if (excess > prefix.Length)
        {
          // there's no more room in the length to contain the whole number of digits, and it was shortened above so it must be reset to all 0's
          if (maxLen >= 9)
          {
            prefix = "";
            incNum = new string('0', maxLen);
          }
          else
            throw new Exception(SysRS.NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH);
        }
        else
          prefix = prefix.Substring(0, prefix.Length - excess);
      }
      code = prefix + incNum;
    }

    /// <summary>
    /// <para>
    /// Tells a string to indent itself, deleting any tab characters that it finds at the
    /// beginning of it's first line and then prepending the string with a tab.
    /// </para>
    /// <para>
    /// This function changes:
    /// </para>
    /// <para>
    /// "\tsome text\r\n\tmore text\r\n":
    /// </para>
    /// <para>
    ///	into:
    ///	</para>
    ///	<para>
    ///	"\t\tsome text\r\n\t\tmore text\r\n";
    /// </para>
    /// </summary>
    /// <param name="text">Input text in string format.</param>
    /// <param name="increase">Change indent to true or false.</param>
    /// <returns>string (indentedText)</returns>
    [NotNull]
    private static string IndentOne([NotNull] string text, bool increase)
    {
      string indentedText = text;
      // increase indentation for each line in string
      if (increase)
      {
        // Only "\r\n" line breaks get a tab. Lone "\n" lines are not indented, and a trailing
        // "\r\n" produces a tab at the very end.
        indentedText = "\t" + indentedText.Replace("\r\n", "\r\n\t");
      }
      // decrease indentation for each line in string
      else
      {
        // strip leading indent
        if (indentedText.StartsWith("\t")) indentedText = indentedText.Substring(1);

        // Removes at most one tab per line, and only when the tab directly follows "\r\n".
        indentedText = indentedText.Replace("\r\n\t", "\r\n");
      }
      return indentedText;
    }

    /// <summary>
    /// A positive count adds that many tab levels, and a negative count removes up to that many. A
    /// null text becomes empty.
    /// </summary>
    public static string Indent(string text, int count)
    {
      string res = text ?? string.Empty;
      if (count != 0)
      {
        for (int ii = 0, len = Math.Abs(count); ii < len; ii++)
        {
          res = IndentOne(res, count > 0);
        }
      }
      return res;
    }

    /// <summary>
    /// Converts the first character to an upper case one.
    /// </summary>
    /// <param name="str">The string to convert.</param>
    /// <returns>The converted string.</returns>
    public static string UpperFirst([NotNull] string str)
    {
      if (str.Length > 0)
      {
        string tmp = str;
        char first = tmp[0];
        tmp = tmp.Remove(0, 1);
        // char.ToUpper uses the current culture.
        return tmp.Insert(0, char.ToUpper(first).ToString());
      }
      return str;
    }

    /// <summary>
    /// The rules are rough English heuristics. Strings shorter than four characters and words
    /// ending in "ies" are returned unchanged.
    /// </summary>
    public static string HeuristicGetSingular([NotNull] string instring)
    {
      if (instring.Length < 4)
        return instring;

      if (!instring.EndsWith("s"))
        return instring;


      if (instring.EndsWith("ies"))
        return instring;


      if (instring.EndsWith("es"))
      {
        string s = instring.Remove(instring.Length - 2);

        // "boxes" becomes "box", but "tables" loses only its final 's' and becomes "table".
        if (s.EndsWith("o") || s.EndsWith("x") || s.EndsWith("sh") || s.EndsWith("ch"))
          return s;

        return instring.Remove(instring.Length - 1);
      }

      if (instring.EndsWith("s"))
      {
        string s = instring.Remove(instring.Length - 1);

        string c = s.Substring(s.Length - 1, 1);

        // A lone 's' is dropped only after a consonant or 'y', so "cars" becomes "car" while
        // "bonus" keeps its 's'. The check is case-sensitive.
        if ("bcdfghjklmnpqrtvwy".IndexOf(c) > -1)
        {
          return s;
        }

        return instring;
      }

      return instring;
    }

    /// <summary>
    /// Returns a hash of the given string.
    /// </summary>
    /// <param name="toHash">String to be converted to hash value.</param>
    /// <returns>String (sb.ToString)</returns>
    public static string ComputeHash([NotNull] string toHash)
    {
      StringBuilder sb = new StringBuilder();
      using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
      {
        byte[] data = Encoding.UTF8.GetBytes(toHash);
        data = md5.ComputeHash(data);

        foreach (byte b in data)
        {
          sb.Append(b.ToString("x2").ToLower());
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Will return a HMAC MD5 hash for a given hashKey and string
    /// </summary>
    public static string ComputeHMACMD5Hash(string hashKey, string toHash)
    {
      // Both key and text are UTF-8 encoded. Removing BitConverter's dashes gives 32 lowercase hex
      // characters.
      return new System.Security.Cryptography.HMACMD5(System.Text.Encoding.UTF8.GetBytes(hashKey))
        .ComputeHash(System.Text.Encoding.UTF8.GetBytes(toHash)).Map(BitConverter.ToString)
        .Replace("-", "").ToLower();
    }

    // Assumes list is sorted by string, ascending
    public static int FindStringInSortedList([NotNull] string[] list, [NotNull] string match, bool ignoreCase, bool exactMatch)
    {

      StringComparison compareOptions = StringComparison.CurrentCulture;
      if (ignoreCase)
        compareOptions = StringComparison.CurrentCultureIgnoreCase;

      int len = match.Length;

      int retVal = -1;
      int lo = 0;
      int hi = unchecked(list.Length) - 1;	// note; this test driven code assumes that list[] will never ever span more than 2^30 or so elements
      while (lo <= hi)
      {
        int pos = lo + (hi - lo) / 2;
        string s = list[pos];

        if (!exactMatch)
          s = s.Substring(0, Math.Min(len, s.Length));

        int res = string.Compare(match, s, compareOptions);

        if (res == 0)
        {
          if (exactMatch)
            return pos; //if its a strict comparison, we just return the position of that string..
          // Treating a hit as "less" keeps searching left, so the earliest matching entry wins.
          res = -1;//continue searching
          retVal = pos;	// we have hit one, but we want to go again and find any other that may be earlier in the sorted list
        }
        if (res < 0)
          hi = pos - 1;   // look left
        else
          lo = pos + 1;   // look right
      }

      return retVal;
    }

    [NotNull]
    public static string EndStringWithPathSeparator([NotNull] string str)
    {
      char c = Path.DirectorySeparatorChar;
      // Exactly one trailing separator: "C:\\a\\\\" becomes "C:\\a\\", and "" becomes "\\" on
      // Windows.
      return str.TrimEnd(c) + c;
    }

    [NotNull]
    public static string EndStringWithoutPathSeparator([NotNull] string str)
    {
      return str.TrimEnd(Path.DirectorySeparatorChar);
    }

    public static string GetYesNoDisplay(bool condition)
    {
      if (condition)
        return SysRS.YES;
      return SysRS.NO;
    }

    //
    // Converts a display name into a valid code.
    // <param name="dispName">A display name for a struct code.</param>
    // <param name="maxLength">Maximum length of the code.</param>
    public static string GetValidCodeFromName(string dispName, int maxLength, string startCode)
    {
      if (string.IsNullOrEmpty(dispName))
        return null;
      StringBuilder sbuff = new StringBuilder(maxLength);
      System.Text.RegularExpressions.Regex check = new System.Text.RegularExpressions.Regex(@"[0-9\p{Ll}\p{Lu}\p{Lt}\p{Lo}_]");
      // startCode is inserted before truncation, so it uses up part of maxLength.
      if (!char.IsLetter(dispName[0]) && startCode != null)
        dispName = dispName.Insert(0, startCode);  // code must begin with a letter
      // The limit counts input characters, not output, so dropped characters make the code shorter
      // than maxLength.
      for (int i = 0; i < dispName.Length && i < maxLength; ++i)
      {
        if (check.IsMatch(dispName[i].ToString()))
          sbuff.Append(dispName[i]);
        else if (dispName[i] == ' ' || dispName[i] == '/')
          sbuff.Append('_');
      }
      return sbuff.ToString().ToUpper();
    }

    public static string ColonConCat(string first, string second)
    {
      // French Canadian typography puts a space before the colon.
      if (Cultures.Current == "fr-CA")
        return first + " :" + second;
      return first + ":" + second;
    }

    /// <summary>
    /// Format returns a formatted number.
    /// </summary>
    /// <param name="val">Value to format</param>
    /// <param name="numDecPlaces">Number of decimal places to format to</param>
    /// <returns>string</returns>
    public static string FormatCurrency(double val, int numDecPlaces)
    {
      // Uses the current culture's currency symbol and grouping; "c2" on 1234.5 gives "$1,234.50"
      // in en-US.
      string format = "c" + numDecPlaces;
      return val.ToString(format);
    }

    /// <summary>
    /// Format returns a formatted number.
    /// </summary>
    /// <param name="val">Value to format</param>
    /// <param name="numDecPlaces">Number of decimal places to format to</param>
    /// <returns>string</returns>
    public static string FormatNumber(double val, int numDecPlaces)
    {
      string format = "n" + numDecPlaces;
      return val.ToString(format);
    }


    /// <summary>
    /// Format currency format specifiers "c0", but we want to remove the number if inputs value 0
    /// Example: SysString.FormatNumber(1234.567, SysString.FormatSpecifierCurrency(0) )
    /// renders "$1,235",  FormatNumber(1234.567, SysString.FormatSpecifierCurrency(2) ) renders "$1,234.57"
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string FormatSpecifierCurrency(int value)
    {
      // A bare "c" uses the culture's default number of currency decimals rather than zero.
      if (value == 0)
        return "c";
      return "c" + value;
    }
    #endregion

    /// <summary>
    /// Checks whether the given string is contained in the given comma separated list of strings. 
    /// If the list is empty, it returns false;
    /// </summary>
    /// <remarks>
    /// If the given list is null or empty, the function returns false.
    /// The comparison is done with StringComparison.OrdinalIgnoreCase
    /// </remarks>
    /// <param name="list">comma-seperated list of strings</param>
    /// <param name="findStr">string needs to be compare</param>
    /// <returns>boolean</returns>
    public static bool StringListContainsString(string list, string findStr)
    {
      if (string.IsNullOrEmpty(list)) { return false; }
      // Items are not trimmed, so "a, b" does not contain "b".
      string[] strs = list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      if (strs.Length == 0) { return false; }

      foreach (string s in strs)
      {
        if (string.Compare(findStr, s, StringComparison.OrdinalIgnoreCase) == 0)
        {
          return true;
        }
      }
      return false;
    }
  }
}
