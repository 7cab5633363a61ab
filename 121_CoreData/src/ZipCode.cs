/*
 * Steps a postal code to its neighbor for the USA or Canada, giving false and a null output when
 * there is none or the input does not parse; any other country gives false. US codes are treated
 * as numbers. Canadian codes are treated as a 7-character odometer that carries leftward.
 */
using System.Text;
using Core.Sys;

namespace Core.Data
{
  public class ZipCode
  {
    public static bool GetNextZipCode (CountryType country, string zip, out string nextZip)
    {
      nextZip = null;

      if (country == CountryType.USA)
      {
        int zipInt;
        if (!SysConvert.StringToInt (zip, out zipInt))
          return false;

        zipInt++;

        // "99999" becomes 100000 and fails; "00999" becomes 1000 and is padded to "01000".
        if (zipInt >= 100000)
          return false;

        nextZip = zipInt.ToString ("D5");
        return true;
      }
      else if (country == CountryType.CANADA)
      {
        // Canadian zips must be a particular length.
        if (zip.Length != 7)
          return false;

        StringBuilder buf = new StringBuilder (zip);
        // Works from the rightmost position: "K1A 0B9" turns 9 into 0, carries, and raises B to C,
        // giving "K1A 0C0". Spaces are skipped and any other character, lowercase included, fails.
        // If every position wraps, the loop ends and false is returned.
        for (int i = 6; i >= 0; i--)
        {
          char c = zip[i];
          if ((c >= '0' && c <= '8') ||
              (c >= 'A' && c <= 'Y'))
          {
            buf[i] = (char) (c + 1);
            nextZip = buf.ToString ();
            return true;
          }
          else if (c == '9')
            buf[i] = '0';
          else if (c == 'Z')
            buf[i] = 'A';
          else if (c != ' ')
            return false;
        }
      }

      return false;
    }

    public static bool GetPrevZipCode (CountryType country, string zip, out string prevZip)
    {
      prevZip = null;

      if (country == CountryType.USA)
      {
        int zipInt;
        if (!SysConvert.StringToInt (zip, out zipInt))
          return false;

        zipInt--;

        // "00000" goes to -1 and fails.
        if (zipInt < 0)
          return false;

        prevZip = zipInt.ToString ("D5");
        return true;
      }
      else if (country == CountryType.CANADA)
      {
        // Canadian zips must be a particular length.
        if (zip.Length != 7)
          return false;

        StringBuilder buf = new StringBuilder (zip);
        // Mirrors the increment: "K1A 0C0" gives back "K1A 0B9", with 0 borrowing to 9 and A to Z.
        for (int i = 6; i >= 0; i--)
        {
          char c = zip[i];
          if ((c >= '1' && c <= '9') ||
              (c >= 'B' && c <= 'Z'))
          {
            buf[i] = (char) (c - 1);
            prevZip = buf.ToString ();
            return true;
          }
          else if (c == '0')
            buf[i] = '9';
          else if (c == 'A')
            buf[i] = 'Z';
          else if (c != ' ')
            return false;
        }
      }

      return false;
    }
  }
}
