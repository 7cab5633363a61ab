/*
 * Distance and area converters whose static Converter and Format must be set before any binding
 * uses them. Format decides whether text is read back with the metric or the non-metric parser.
 * The area converter scales numbers by fixed factors that depend on Format.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Sketch.Interface;
using Sketch.Data.Res;
using Core.Sys;

namespace Sketch.UI.Settings
{
    public class SketchUnitConverter : IValueConverter
    {
        public static UnitConvert Converter { get; set; }
        public static UnitConvert.ConvertFormat Format { get; set; }

        public object Convert( object value, Type targetType, object param, CultureInfo culture )
        {
            var sDist = Converter.MakeString( (double)value, Format );
            return sDist;
        }
        public object ConvertBack( object value, Type targetType, object param, CultureInfo culture )
        {
            // If the parser does not assign its ref argument, 0.0 is returned.
            var dDist = 0.0;
            if ( Format == UnitConvert.ConvertFormat.Meters )
                Converter.MakeMetricUnit( value.ToString(), ref dDist );
            else
                Converter.MakeUnit( value.ToString(), ref dDist );
            return dDist;
        }
    }

	public class SketchUnitToAreaConverter: IValueConverter
	{
		public static UnitConvert Converter { get; set; }
		public static UnitConvert.ConvertFormat Format { get; set; }

		public object Convert(object value, Type targetType, object param, CultureInfo culture)
		{
			double num = (double)value;
			// With Meters, 50000000.0 becomes 2.0. Any other format divides by 2322576.0 instead,
			// so 2322576.0 becomes 1.0.
			if (Format == UnitConvert.ConvertFormat.Meters)
				num /= 25000000.0;
			else
				num /= 2322576.0;
			return (double)num;
		}

		public object ConvertBack(object value, Type targetType, object param, CultureInfo culture)
		{
			double num = 0.0;
			if (Format == UnitConvert.ConvertFormat.Meters)
			{
				Converter.MakeMetricUnit(value.ToString(), ref num);
				// The parsed number is scaled by 5000 for Meters and by 1524 for any other format.
				num *= 5000.0;
				return num;
			}
			Converter.MakeUnit(value.ToString(), ref num);
			num *= 1524;
			return num;
		}
	}
}
