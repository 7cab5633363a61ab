/*
 * Abstract formatter that turns numeric text into a unit string through UnitConvert; each subclass
 * picks the target ConvertFormat. The converter is set up once with hundredth-inch rounding and
 * sketch units. The localized "multiple values" marker passes through unchanged, and null or
 * non-numeric input throws ArgumentException.
 */
using System;
using Sketch.Data.Res;
using Core.Sys;

namespace Sketch.UI.Controls
{
	//A custom formatter to override Telerik defaults.
	public abstract class UnitFormatter : IFormatProvider, ICustomFormatter
	{
		private UnitConvert _convert;
		public abstract UnitConvert.ConvertFormat ConvertFormat { get; }
		protected UnitFormatter()
		{
			_convert = new UnitConvert(false);
			_convert.Rounding = UnitConvert.InchRoundingEnum.HUNDREDTH;
			_convert.ConvertUnits = SketchDimensionUnit.SketchUnits;  // always unit
		}
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
			{
				return this;
			}
			return null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			string ret = string.Empty;
			if (arg == null)
			{
				throw new ArgumentException("Invalid arg in Format");
			}
			string val = arg.ToString();
			if (val == RC.GetStr("SKT_PROPERTIES_MULTIPLE"))
			{
				ret = val;
			}
			else
			{
				double d;
				if (!double.TryParse(val, out d))
				{
					throw new ArgumentException("Invalid arg in Format");
				}
				// Only values of zero or more are converted; a negative value leaves ret empty, so
				// the cell shows nothing. Metric rounding is set on each call before the
				// conversion.
				if (SysMath.CompareDoubles(d, 0.0) >= 0)
				{
					_convert.MetricRounding = Core.Sys.UnitConvert.MetricRoundingEnum.Sixteenth;
					ret = _convert.MakeString(d, ConvertFormat);
				}
			}
			return ret;
		}
	}
}
