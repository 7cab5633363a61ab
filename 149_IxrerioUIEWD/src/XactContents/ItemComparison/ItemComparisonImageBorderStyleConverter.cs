using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison {
    //For use with itemComparison in StandardContents, this converter is used to take an item's ItemPosition and convert
    //it to the appropriate image border style
    public class ItemComparisonImageBorderStyleConverter : IValueConverter {
        public Style FirstImageBorderStyle { get; set; }
        public Style LastImageBorderStyle { get; set; }
        public Style ImageBorderStyle { get; set; }

        /// <summary>
        /// value must be a boxed ItemPosition. Positions other than First and Last use
        /// ImageBorderStyle.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {

            var gridPosition = (MP.EWD.ViewModel.XactContents.CompareItem.ItemPosition)value;

            var style = ImageBorderStyle;

            if(gridPosition == MP.EWD.ViewModel.XactContents.CompareItem.ItemPosition.First) {
                style = FirstImageBorderStyle;
            } else if(gridPosition == MP.EWD.ViewModel.XactContents.CompareItem.ItemPosition.Last) {
                style = LastImageBorderStyle;
            }

            return style;
        }

        /// <summary>
        /// One-way only; converting back always yields null.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
            return null;
        }
    }
}
