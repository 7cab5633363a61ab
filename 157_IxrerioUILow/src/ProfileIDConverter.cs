namespace Ixrerio.UI.Low
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converts a profile ID (an int) to the number an up-down box shows and back (162's AddProfileDlgView binds its ID
    /// box through it); written for this project: its one user names it and no part declares it. A value that is no
    /// number converts to 0.
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    public class ProfileIDConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible ? System.Convert.ToDouble(value, culture) : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible ? System.Convert.ToInt32(value, culture) : 0;
        }
    }
}
