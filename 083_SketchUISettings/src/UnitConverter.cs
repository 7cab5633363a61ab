using System;
using System.Windows.Data;
using Core.Sys;
using Core.Data;

namespace Sketch.UI.Settings
{
    public class UnitConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The parameter must name a ConvertFormat member, matched without regard to case. A null
        /// or unknown name throws instead of falling back.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            UnitConvert.ConvertFormat format = (UnitConvert.ConvertFormat)Enum.Parse( typeof( UnitConvert.ConvertFormat ), (string)parameter, true );
            // Auto becomes metres only for European cultures. Otherwise Auto is passed on
            // unchanged to MakeString.
            if ( format == UnitConvert.ConvertFormat.Auto )
            {
                if ( Language.IsEuropean( Cultures.Current ) )
                    format = UnitConvert.ConvertFormat.Mtr;
            }
            // The converter is built in metric mode only for the two metre formats.
            UnitConvert conv = new UnitConvert( format == UnitConvert.ConvertFormat.Mtr || format == UnitConvert.ConvertFormat.MtrDecimalCm );
            return conv.MakeString( (double)value, format );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }

        #endregion
    }
}
