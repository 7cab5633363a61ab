using System;
using System.Globalization;
using System.Windows.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// For the Roof Factoring Entity on the Coverage and Deductibles Panel in ItemProperties.
    /// </summary>
    public class ToApplyFactorConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. 
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a CoverageDoc, including null, yields null so the binding
            // target gets no override value.
            var r = value as CoverageDoc;
            if (r == null)
                return null;

            //For Loss of Use, the ApplyFactor cannot be mutated in ItemProperties so there is no need for an override.
            if (r.Name != null && r.Name.Equals(RS.XC_CM_LOSS_OF_USE))
                return null;

            // Only non-Loss of Use coverages reach here, so only they expose their ApplyFactor to
            // the binding.
            return r.ApplyFactor;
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
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is expected to be one-way; any attempt to push a value back from the
            // target throws.
            throw new Exception("Don't call ToApplyFactorConverter.ConvertBack until you have implemented it.");
        }
    }
}
