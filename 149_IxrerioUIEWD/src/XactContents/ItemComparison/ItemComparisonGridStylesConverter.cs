using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;
using Core.Sys;
using Core.UI;
using static Ixrerio.MP.EWD.ViewModel.XactContents.FeatureGridEntry;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison {
    //For use with itemComparison in StandardContents, this converter is used to take a row's GridRowType and convert
    //it to the appropriate RadGridView row style
    public class ItemComparisonGridStylesConverter : IValueConverter {
        public Style FirstRowStyle { get; set; }
        public Style RowStyle { get; set; }
        public Style LastRowStyle { get; set; }

        /// <summary>
        /// value must be a boxed GridRowType. First and Last get their own styles, and Middle keeps
        /// RowStyle.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {
            var gridPosition = (GridRowType)value;

            var style = RowStyle;

            switch(gridPosition) {
            case GridRowType.FirstRow:
                style = FirstRowStyle;
                break;
            case GridRowType.NormalRow:
                //No change
                break;
            case GridRowType.LastRow:
                style = LastRowStyle;
                break;
            default:
                // An unknown row type gets no style, so the RadGridView default applies.
                style = null;
                break;
            }

            return style;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
            return null;
        }
    }
}
