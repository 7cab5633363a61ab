/*
 * Converts between a 32-bit int and a WPF Color. The int's bytes, from most to least significant,
 * are alpha, red, green and blue. ConvertBack packs the channels back in the same order.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;

namespace Sketch.UI.Settings
{
    public class ColorPickerToUIntConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            int val = (int)value;
            byte[] bytes = BitConverter.GetBytes( val );
            // Reversing on little-endian machines puts the most significant byte first, so
            // 0xFF102030 gives A=FF, R=10, G=20, B=30 on any platform.
            if ( BitConverter.IsLittleEndian == true )
                Array.Reverse( bytes );
            Color color = Color.FromArgb( bytes[ 0 ], bytes[ 1 ], bytes[ 2 ], bytes[ 3 ] );
            return color;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            Color color = (Color)value;
            byte[] colors = new byte[ 4 ];
            colors[ 0 ] = color.A;
            colors[ 1 ] = color.R;
            colors[ 2 ] = color.G;
            colors[ 3 ] = color.B;

            // The array is reversed again so that ToInt32 reads alpha as the most significant
            // byte, which makes this the exact inverse of Convert.
            if ( BitConverter.IsLittleEndian == true )
                Array.Reverse( colors );

            int uintColor = BitConverter.ToInt32( colors, 0 );
            return uintColor;
        }

        #endregion
    }
}
