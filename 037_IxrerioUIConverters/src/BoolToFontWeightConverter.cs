/*
 * Maps a bound bool to one of two font weights set as properties, usually from XAML, for WPF
 * bindings. Both weights start as Normal, so output stays unchanged until one is set, and
 * converting back yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixrerio.UI.Converters
{
    public class BoolToFontWeightConverter : IValueConverter
    {
        private FontWeight _fontWeightWhenTrue = FontWeights.Normal;

        public FontWeight FontWeightWhenTrue
        {
            get => this._fontWeightWhenTrue;

            set
            {
                this._fontWeightWhenTrue = value;
            }
        }

        private FontWeight _fontWeightWhenFalse = FontWeights.Normal;

        public FontWeight FontWeightWhenFalse
        {
            get => this._fontWeightWhenFalse;

            set
            {
                this._fontWeightWhenFalse = value;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws on null or any non-bool value, so the binding source must
            // supply a bool.
            var b = (bool)value;
            return b ? this.FontWeightWhenTrue : this.FontWeightWhenFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
