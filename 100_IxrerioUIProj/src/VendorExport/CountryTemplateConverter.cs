/*
 * Turns a country value into an address DataTemplate by passing it to the AddressTemplateSelector
 * given as the converter parameter; converting back throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ixrerio.UI.Proj.VendorExport
{
  public class CountryTemplateConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {

      // Any parameter that is not an AddressTemplateSelector throws an InvalidCastException here,
      // and a null one fails on the next line.
      var selector = (AddressTemplateSelector)parameter; //they should pass in an address template selector
      return selector.SelectTemplate(value, null);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new Exception("Don't call CountryTemplateConverter.ConvertBack until you've implemented it.");
    }
  }
}
