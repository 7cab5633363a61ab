/*
 * Formats numeric values with a fixed number of decimal places and passes the localized "multiple
 * values" marker through unchanged. The value's ToString text is parsed, rounded with
 * SysMath.Round, then written with an "F" format string. A null argument or text that is not a
 * number throws ArgumentException.
 */
using System;
using Sketch.Data.Res;
using Core.Sys;

namespace Sketch.UI.Controls
{	
	public class DecimalFormatter : IFormatProvider, ICustomFormatter
	{
		private int _decimalPlaces;
		public DecimalFormatter(int decimalPlaces)
		{
			_decimalPlaces = decimalPlaces;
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
			if (arg == null)
			{
				throw new ArgumentException("Invalid arg in Format");
			}
			string ret;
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
				d = SysMath.Round(d, _decimalPlaces);
				// With 2 places, 3.14159 is written with "F2" and becomes "3.14".
				ret = d.ToString("F" + _decimalPlaces.ToString());
			}
			return ret;
		}
	}
}
