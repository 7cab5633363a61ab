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
            // Default becomes metres only for European cultures. Otherwise Default is passed on
            // unchanged to MakeString.
            if ( format == UnitConvert.ConvertFormat.Default )
            {
                if ( Language.IsEuropean( Cultures.Current ) )
                    format = UnitConvert.ConvertFormat.Meters;
            }
            // The converter is built in metric mode only for the two metric formats.
            UnitConvert conv = new UnitConvert( format == UnitConvert.ConvertFormat.Meters || format == UnitConvert.ConvertFormat.Centimeters );
            return conv.MakeString( (double)value, format );
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }

        #endregion
    }
}
