/*
 * UnitFormatter that writes values in UnitConvert's INCH format.
 */
using Core.Sys;

namespace Sketch.UI.Controls
{
	public class UnitFormatterInch : UnitFormatter
	{
		public override UnitConvert.ConvertFormat ConvertFormat
		{
			get
			{
				return UnitConvert.ConvertFormat.INCH;
			}
		}
	}
}
