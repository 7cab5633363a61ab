/*
 * Heuristic that decides whether text looks like words to translate rather than a code, identifier
 * or URL.
 */
using System;

namespace Jalterel.Core.ResourceStrings
{
  public class Translation
  {
    public static bool IsTranslatable(string text)
    {
      if (text == null || text.Trim().Length == 0 || text.ToUpper().StartsWith("HTTP"))
        return false;

      bool hadLetter = false;
      bool lastLetterLower = false;
      bool lowerToUpperTransition = false;

      for (int i = 0; i < text.Length; i++)
      {
        char ch = text[i];
        if (!hadLetter)
        {
          if (char.IsLetter(ch) && (char.ToUpper(ch) != Char.ToUpper('X')))
            hadLetter = true;
        }
        else if (!char.IsLetter(ch))
        {
          // The scan ends at the first non-letter after a letter: "Save file" is translatable at
          // the space, while "AB1" is not, because of the digit.
          return !char.IsDigit(ch);
        }

        if (char.IsLower(ch))
        {
          lastLetterLower = true;
        }
        else if (lastLetterLower)
        {
          lowerToUpperTransition = true;
          lastLetterLower = false;
        }
      }
      // A lowercase letter followed by an uppercase one, as in "fileName", marks the text as an
      // identifier.
      return hadLetter && !lowerToUpperTransition;
    }
  }
}
