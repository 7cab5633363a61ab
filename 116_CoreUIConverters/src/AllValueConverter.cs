using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Core.Sys;

namespace Core.UI.Converters
{
    /// <summary>
    /// True only when every bound value holds: a bool that is true or a Visibility that is Visible.
    /// For a Visibility target the result is Visible or Collapsed.
    /// </summary>
    public class AllValueConverter : IMultiValueConverter
    {
        public object Convert([CanBeNull] object[] values, [CanBeNull] Type targetType, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            var all = true;
            if (values != null)
            {
                foreach (var value in values)
                {
                    if (value is bool)
                        all &= (bool)value;
                    else if (value is Visibility)
                        all &= (Visibility)value == Visibility.Visible;
                    else
                        all = false;
                }
            }
            if (targetType == typeof(Visibility))
                return all ? Visibility.Visible : Visibility.Collapsed;
            return all;
        }

        public object[] ConvertBack([CanBeNull] object value, [CanBeNull] Type[] targetTypes, [CanBeNull] object parameter, [CanBeNull] CultureInfo culture)
        {
            return null;
        }
    }
}
