/*
 * Turns a bool into a left indent: true gives a 40-unit left margin so note items sit inset, and
 * false gives no margin.
 */
using System;
using System.Windows.Data;

namespace Core.UI
{
    public class BoolToNoteMarginConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool; anything else throws.
            var isNoteTreeItem = (bool)value;
            return isNoteTreeItem ? new System.Windows.Thickness(40, 0, 0, 0) : new System.Windows.Thickness(0, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Back conversion is not supported. Below always returns false.
            return false;
        }
    }
}
