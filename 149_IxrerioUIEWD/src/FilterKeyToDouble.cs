using System;
using System.Windows.Data;
using static Ixrerio.Busi.EstimateData.FilterOptions;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// In order to set tab navigation using Tab Stops, we'll need custom TTS (Tab Target Supplier) numbering. 
    /// By converting the key to a double we're able to use the custom numbering.
    /// </summary>
    /// <remarks>
    /// Reference doc: http://www.codeproject.com/KB/WPF/TabOrderExplorer.aspx (section 9 - Tab Groups)
    /// </remarks>
    [ValueConversion(typeof(string), typeof(double))]
    public class FilterKeyToDouble : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // parse the incoming string:
            var k = (string)value;

            // Keys missing from the cache, or a null cache, get 0.0, the same as ordinary filter
            // types.
            var total = 0.0;
            // Sort the lines. if left over filters are on the form always check the left overs.
            if (ViewFiltersViewModel.FilterTypesCache != null && ViewFiltersViewModel.FilterTypesCache.ContainsKey(k))
            {
                // The cache is static on the view model, so the result depends on its state when
                // the binding is evaluated, not when the converter is created.
                var d = ViewFiltersViewModel.FilterTypesCache[k];

                var type = d.FilterOptionType;

                switch (type)
                {
                    case Filter.Lefover:
                        // A large negative value puts left-over filters ahead of every other line
                        // in the tab order, since ordinary lines get 0.0.
                        total = -999999999.0;
                        break;

                    default:
                        total = 0.00;
                        break;
                }
            }
            // Returned as a boxed double, matching the declared target type.
            return total;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Tab order is one-way; converting back always yields Allestimates whatever the input.
            return Filter.Allestimates;
        }
    }
}
