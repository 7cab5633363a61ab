/*
 * Maps a HeirarchyType value to one of three Thickness margins set as properties on the converter,
 * for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using static Ixrerio.MP.EWD.ViewModel.XactContents.CompareItem;
using static Ixrerio.MP.EWD.ViewModel.XactContents.FeatureGridEntry;
using static Ixrerio.MP.EWD.ViewModel.XactContents.MILHierarchyRecAdapter;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison {
    public class HierarchyTypeToMarginConverter : IValueConverter {
        public Thickness Department { get; set; }
        public Thickness Category { get; set; }
        public Thickness Type { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

            // The value must be a boxed HeirarchyType; anything else, null included, makes this
            // cast throw.
            var hierarchyType = (HeirarchyType) value;
            if(hierarchyType == HeirarchyType.Department) {
                return Department;
            }
            if(hierarchyType == HeirarchyType.Category) {
                return Category;
            }
            if(hierarchyType == HeirarchyType.Type) {
                return Type;
            }

            // Any other level gets a zero margin on every side.
            return new Thickness();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Only one-way use is supported; no hierarchy level is recovered from a margin.
            return null;
        }
    }
}
