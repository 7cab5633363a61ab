/*
 * Read-only description of one supported culture, pairing a specific culture with the base culture
 * used for resource lookup.
 */
using System;
using System.Globalization;

namespace Jalterel.Core.ResourceStrings
{
  public class CultureItem
  {
    public readonly string Key;
    public readonly string SpecificCulture;
    public readonly string BaseCulture;
    public readonly CultureInfo CultureInfo;
    public readonly string Prefix;

    public CultureItem(string specificCulture, string baseCulture)
    {
      this.SpecificCulture = specificCulture;
      this.BaseCulture = baseCulture;
      // Upper-cased so lookups keyed on it ignore case, e.g. "en-CA" becomes "EN-CA".
      this.Key = specificCulture.ToUpper();
      this.CultureInfo = new CultureInfo (specificCulture);
      this.Prefix = GetPrefix (specificCulture);
    }

    public static String GetPrefix(String culture)
    {
      var cultures = culture.Split ('-');
      // Returns the text before the first hyphen, so "en-CA" yields "en" and "fr" yields "fr".
      return (cultures.Length > 0) ? cultures [0] : String.Empty;
    }
  }
}
