/*
 * Decides whether a string looks like translatable prose, not a URL, blank value or camel-cased
 * identifier.
 */
using System;

namespace Core.Sys
{
  public class Translation
  {
    public static bool IsTranslatable(string text)
    {
      if (text == null || text.Trim().Length == 0 || text.ToUpper().StartsWith("HTTP"))
        return false;

      bool foundLetter = false;
      bool foundLower = false;
      bool foundCameled = false;

      for (int offset = 0; offset < text.Length; offset++)
      {
        var c = text[offset];

        if (!foundLetter)
        {
          if (Char.IsLetter(c) && Char.ToUpper(c) != 'X')
            foundLetter = true;
        }
        else
        {
          // After a letter, the first non-letter decides at once: a digit rejects ("abc1"),
          // anything else accepts ("foo bar").
          if (!Char.IsLetter(c))
            return !Char.IsDigit(c);
        }

        if (Char.IsLower(c))
          foundLower = true;
        else if (foundLower)
        {
          // A non-lowercase character after a lowercase one, as in "fooBar", marks camel case.
          foundCameled = true;
          foundLower = false;
        }
      }

      return foundLetter && !foundCameled;
    }

  }
}
