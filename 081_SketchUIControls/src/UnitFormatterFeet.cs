/*
 * UnitFormatter that writes values in UnitConvert's FEET format.
 */
using Core.Sys;

namespace Sketch.UI.Controls
{
	public class UnitFormatterFeet : UnitFormatter
	{
		public override UnitConvert.ConvertFormat ConvertFormat
		{
			get
			{
				return UnitConvert.ConvertFormat.FEET;
			}
		}
	}
}
