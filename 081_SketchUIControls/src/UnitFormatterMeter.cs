/*
 * UnitFormatter that writes values in UnitConvert's METER format.
 */
using Core.Sys;

namespace Sketch.UI.Controls
{
	public class UnitFormatterMeter : UnitFormatter
	{
		public override UnitConvert.ConvertFormat ConvertFormat
		{
			get
			{
				return UnitConvert.ConvertFormat.METER;
			}
		}
	}
}
