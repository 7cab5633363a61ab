using System;
using System.Windows;
using System.Windows.Data;
using Core.MP.Presenter;

namespace Core.UI
{
    [ValueConversion( typeof( CoreHorizontalAlignment ), typeof( HorizontalAlignment ))]
    public class CoreHorizontalAlignmentToHorizontalAlignmentConverter : IValueConverter
    {

        /// <summary>
        /// Any value other than Right, Stretch or Center maps to Left, and that includes Default.
        /// </summary>
        public static HorizontalAlignment QuickConvert( CoreHorizontalAlignment alignment )
        {
            // Each case here must match a case in ConvertBack, so that both directions stay
            // symmetric.
            switch (alignment)
            {
                case CoreHorizontalAlignment.Right:
                    return HorizontalAlignment.Right;
                case CoreHorizontalAlignment.Stretch:
                    return HorizontalAlignment.Stretch;
                case CoreHorizontalAlignment.Center:
                    return HorizontalAlignment.Center;
        }

            return HorizontalAlignment.Left;
        }
        /// <summary>
        /// Converts <see cref="CoreHorizontalAlignment"/> to System.Windows.HorizontalAlignment
        /// </summary>
        /// <param name="value">Value of the alignment</param>
        /// <param name="targetType">Needed for the implementation IValueConverter inteface.</param>
        /// <param name="parameter">Needed for the implementation IValueConverter inteface.</param>
        /// <param name="culture">Needed for the implementation IValueConverter inteface.</param>
        /// <returns>The matching System.Windows.HorizontalAlignment</returns>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if( value == null || !(value is CoreHorizontalAlignment) )
                return CoreHorizontalAlignment.Default;

            var alignment = (CoreHorizontalAlignment)value;

            return QuickConvert( alignment );
        }

        /// <summary>
        /// Converts System.Windows.HorizontalAlignment back to <see cref="CoreHorizontalAlignment"/>
        /// </summary>
        /// <param name="value">Value of the alignment</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>The matching <see cref="CoreHorizontalAlignment"/></returns>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if (value == null)
                return false;

            if (value is HorizontalAlignment)
            {
                var alignment = (HorizontalAlignment) value;

                // HorizontalAlignment.Left is not listed, so it falls through to Default. A round
                // trip therefore turns Left into Default, and QuickConvert turns that back into
                // Left.
                switch (alignment)
                {
                    case HorizontalAlignment.Right:
                        return CoreHorizontalAlignment.Right;

                    case HorizontalAlignment.Stretch:
                        return CoreHorizontalAlignment.Stretch;

                    case HorizontalAlignment.Center:
                        return CoreHorizontalAlignment.Center;
                }
            }

            return CoreHorizontalAlignment.Default;
        }
    }
}
