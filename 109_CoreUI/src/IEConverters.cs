/*
 * Provides two WPF binding converters between ComparisonEnum and Visibility: one shows an element
 * only for EqualTo, and the other hides it only for EqualTo.
 */
using System;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Automation;

using WF = System.Windows.Forms;
using W = System.Windows;

using SWS = System.Windows.Shapes;


using Core.Data;
using Core.Sys;
using Core.UI;



namespace Core.UI
{
    #region ComparisonEnumEqualsToVisibilityConverter

    public class ComparisonEnumEqualsToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The value is cast without a check, so a null or non-ComparisonEnum input throws;
        /// parameter and culture are ignored. Any value other than EqualTo collapses the element.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Core.Data.ComparisonEnum txt = (Core.Data.ComparisonEnum)value;

            if (txt == ComparisonEnum.EqualTo)
                return W.Visibility.Visible;
            else
                return W.Visibility.Collapsed;
        }

        /// <summary>
        /// Hidden and Collapsed both map back to NotEqualTo, so a round trip turns every value
        /// other than EqualTo into NotEqualTo.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            W.Visibility v = (W.Visibility)value;

            if (v == System.Windows.Visibility.Visible)
                return ComparisonEnum.EqualTo;
            else
                return ComparisonEnum.NotEqualTo;
        }

    }

    #endregion 

    #region InverseComparisonEnumEqualsToVisibilityConverter

    public class InverseComparisonEnumEqualsToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Core.Data.ComparisonEnum txt = (Core.Data.ComparisonEnum)value;

            if (txt == ComparisonEnum.EqualTo)
                return W.Visibility.Collapsed;
            else
                return W.Visibility.Visible;
        }

        /// <summary>
        /// Reverses the forward mapping: Visible gives NotEqualTo, while Hidden or Collapsed gives
        /// EqualTo.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            W.Visibility v = (W.Visibility)value;

            if (v == System.Windows.Visibility.Visible)
                return ComparisonEnum.NotEqualTo;
            else
                return ComparisonEnum.EqualTo;
        }

    }

    #endregion 


}
