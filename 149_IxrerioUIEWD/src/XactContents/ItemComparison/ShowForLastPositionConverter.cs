using System;
using System.Windows;
using System.Windows.Data;
using static Ixrerio.MP.EWD.ViewModel.XactContents.CompareItem;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
    /// <summary>
    /// Returns visible for the last position and invisible for other positions
    /// </summary>
    /// <remarks>Specifically used for selection arrows</remarks>
    public class ShowForLastPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be an ItemPosition; a null or other type makes the cast throw.
            ItemPosition position = (ItemPosition)value;
            if (position == ItemPosition.Last)
                return Visibility.Visible;

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; no value is converted back.
            return null;
        }
    }
}
