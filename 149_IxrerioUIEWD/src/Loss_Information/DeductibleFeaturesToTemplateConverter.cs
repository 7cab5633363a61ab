using System;
using System.Windows;
using System.Windows.Data;
using Ixrerio.Busi.Features;

namespace Ixrerio.UI.EWD.Loss_Information
{

  public class DeductibleFeaturesToTemplateConverter : IValueConverter
  {
    public ResourceDictionary Resources { get; set; }

    /// <summary>
    /// Converts the given value based on the resource seletced above.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null or non-DeductibleFeatures value looks up the "" key and, if that key is missing,
      // falls back to the Default features template.
      var features = value as DeductibleFeatures;
      return Resources[features?.ToResourceKey() ?? ""] ?? Resources[DeductibleFeatures.Default.ToResourceKey()];
    }

    /// <summary>
    /// Should never be used, thus it only returns a notice string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // One-way converter; whatever this returns is pushed back as the bound value.
      return "you have called a function that is not really implemented.";
    }
  }
}
