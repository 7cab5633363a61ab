using System;
using System.Globalization;
using System.Windows.Data;
using Core.Data.Res;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    /// <summary>
    /// Shows a bool as the localized Yes or No (InventoryGridCheckBoxColumn puts it on its column's binding, so the
    /// column's text, e.g. for sorting and export, reads as words). Written from that caller; no part holds it.
    /// </summary>
    public class BoolToLocalizedStringConverter : IValueConverter
    {
        public static readonly BoolToLocalizedStringConverter Instance = new BoolToLocalizedStringConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool)) return value;
            return (bool)value ? RS.YES : RS.NO;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Equals(value as string, RS.YES, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
