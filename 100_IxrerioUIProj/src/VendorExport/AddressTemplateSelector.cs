/*
 * Chooses an address DataTemplate for a country name. A dictionary keyed by localized country
 * names holds one template per country, filled through the settable template properties, some of
 * which set several countries at once. A non-string item, an unknown name or a country whose
 * template was never set falls back to FreestyleTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.UI.Proj.VendorExport
{
  public class AddressTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// The keys are fixed here and every value starts null; the properties below only replace
    /// values for existing keys.
    /// </summary>
    private readonly Dictionary<string,DataTemplate> _countriesCovered =
      new Dictionary<string, DataTemplate>
      {
        {RS.COUNTRY_AUSTRALIA, null},
        {RS.COUNTRY_BELGIUM, null},
        {RS.COUNTRY_BRAZIL, null},
        {RS.COUNTRY_CANADA, null},
        {RS.COUNTRY_FRANCE, null},
        {RS.COUNTRY_GERMANY, null},
        {RS.COUNTRY_IRELAND, null},
        {RS.COUNTRY_NEDERLAND, null},
        {RS.COUNTRY_NEWZEALAND, null},
        {RS.COUNTRY_SPAIN, null},
        {RS.COUNTRY_UK, null},
        {RS.COUNTRY_USA, null},
      };

    public override DataTemplate SelectTemplate(Object item, DependencyObject container)
    {
      //item should be a string, but might not be
      string country = item as string;
      string[] keys = _countriesCovered.Keys.ToArray();
      // Needs an exact, case-sensitive match; a null or non-string item gives -1.
      int index = Array.IndexOf(keys.ToArray(), country);
      if (index == -1)
        return FreestyleTemplate; //country is empty or has an ISO name
      string key = keys[index];
      var retVal = _countriesCovered[key] ?? FreestyleTemplate;
      return retVal;
    }

    public DataTemplate AmericanAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_USA]; }
      set { _countriesCovered[RS.COUNTRY_USA] = value; }
    }
    public DataTemplate AustraliaAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_AUSTRALIA]; }
      set { _countriesCovered[RS.COUNTRY_AUSTRALIA] = value; }
    }
    public DataTemplate BrazilAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_BRAZIL]; }
      set { _countriesCovered[RS.COUNTRY_BRAZIL] = value; }
    }
    public DataTemplate CanadaAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_CANADA]; }
      set { _countriesCovered[RS.COUNTRY_CANADA] = value; }
    }
    /// <summary>
    /// The getter reads only Belgium's entry, while the setter writes the same template to six
    /// countries, New Zealand among them.
    /// </summary>
    public DataTemplate EuropeAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_BELGIUM]; }
      set
      {
        _countriesCovered[RS.COUNTRY_BELGIUM] = value;
        _countriesCovered[RS.COUNTRY_FRANCE] = value;
        _countriesCovered[RS.COUNTRY_GERMANY] = value;
        _countriesCovered[RS.COUNTRY_SPAIN] = value;
        _countriesCovered[RS.COUNTRY_NEDERLAND] = value;
        _countriesCovered[RS.COUNTRY_NEWZEALAND] = value;
      }
    }
    public DataTemplate FreestyleTemplate { get; set; }
    public DataTemplate UKAddressTemplate
    {
      get { return _countriesCovered[RS.COUNTRY_UK]; }
      // Ireland shares the UK layout.
      set
      {
        _countriesCovered[RS.COUNTRY_UK] = value;
        _countriesCovered[RS.COUNTRY_IRELAND] = value;
      }
    }
    /// <summary>
    /// Builds a new array on each read.
    /// </summary>
    public String[] CountriesCovered => _countriesCovered.Keys.ToArray();
  }
}
