/*
 * Maps a bool to one of two configurable widths for binding, and maps a width back to true only
 * when it equals LimitedWidth.
 */
using System.Globalization;
using System.Windows.Data;
using Jalterel.Core.Calculations;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
    public class ColumnWidthConverter : IValueConverter
    {
        public double LimitedWidth { get; set; }
        public double NormalWidth { get; set; }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value throws on this cast.
            return (((bool)value) ? LimitedWidth : NormalWidth);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Equality is tested through SysMath.CompareDoubles rather than ==.
            return SysMath.CompareDoubles((double)value, LimitedWidth) == 0;
        }
    }
}
