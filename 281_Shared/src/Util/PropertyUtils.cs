/*
 * Turns sketch property values into numbers and display strings in metric or English units. The
 * numeric value is read first, then formatted: slope and eave/rake properties get finer rounding,
 * a degree sign in metric for slopes, and inches rather than feet-inches in English.
 */
using System;

using Sketch.Busi;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project;

namespace  Shared.Util
{
	public class PropertyUtils
	{
		const int DEGREE_SYMBOL_VALUE = 176;

		public PropertyUtils ()
		{
		}

		public static double PropValueAsDouble(Property prop, bool isMetric)
		{
			double val = 0;
			// MeasureWithOpt is unwrapped; any other value is parsed from its string with the
			// current culture, so a non-numeric value throws FormatException and a null value
			// throws.
			if (prop.ValueType == typeof(MeasureWithOpt))
			{
				val = ((MeasureWithOpt) prop.Value).Value;
			}
			else
			{
				val = double.Parse (prop.Value.ToString ());
			}

			if (prop.ID == PropID.AvgPlateHt)
			{
				// Average plate height is scaled after reading: metric multiplies by 5000, English
				// by 60 × 25.4 = 1524, so 0.5 becomes 2500 or 762.
				val = isMetric ? (val * 5000.0) : (val * 60.0 * 25.4);
			}

			return val;
		}

		public static string PropValueAsString(Property prop, bool isMetric)
		{
			double val = PropValueAsDouble (prop, isMetric);
			UnitConvert convert = new UnitConvert (isMetric);
			if (isMetric) {
				// Slope and eave/rake values get thousandths; all other properties hundredths.
				convert.MetricRounding = IsSlopeProperty(prop) || IsEaveRakeProperty(prop) ? MetricRoundingEnum.Thousandths : MetricRoundingEnum.Hundredths;
				// Metric slopes skip the converter: Math.Round uses banker's rounding, so 2.5
				// shows as 2 and 3.5 as 4, followed by the degree sign.
				return IsSlopeProperty(prop) ? 
					Math.Round (val).ToString () + Convert.ToChar (DEGREE_SYMBOL_VALUE).ToString ()
					: convert.MakeMetricString (val);
			} else {
				// English slope and eave/rake values are shown in inches, everything else in feet
				// and inches.
				ConvertFormat format = IsSlopeProperty(prop) || IsEaveRakeProperty(prop) ? ConvertFormat.Inches : ConvertFormat.FtInch;
				return convert.MakeEnglishString (val, format);
			}
		}

		public static bool IsSlopeProperty(Property prop)
		{
			// Slope settings
			if ((PropID.SlopeSingle == prop.ID) ||
				(PropID.SlopesAll == prop.ID) ||
				(PropID.SectorSlope == prop.ID) ||
				(PropID.SlopeLeft == prop.ID) ||
				(PropID.SlopeRight == prop.ID) ||
				(PropID.HipEndSlopeC == prop.ID) ||
				(PropID.HipEndSlopeC == prop.ID) ||
				(PropID.Slope == prop.ID) ||
				(PropID.HipEndSlopeD == prop.ID) ||
				(PropID.HipEndSlopeD == prop.ID) ||
				(PropID.SlopeUpper == prop.ID) ||
				(PropID.SlopeLower == prop.ID))
				return true;
			return false;
		}

		public static bool IsEaveRakeProperty(Property prop)
		{
			// Eave/Rake settings
			if ((PropID.EaveHeightSingle == prop.ID) ||
				(PropID.EaveHeightLeft == prop.ID) ||
				(PropID.EaveHeightRight == prop.ID) ||
				(PropID.EaveHeightHipC == prop.ID) ||
				(PropID.EaveHeightHipC == prop.ID) ||
				(PropID.WireFaceHeight == prop.ID) ||
				(PropID.EaveHeightHipD == prop.ID) ||
				(PropID.EaveHeightAll == prop.ID) ||
				(PropID.UpperEaveHeight == prop.ID) ||
				(PropID.LOWER_EAVE_HEIGHT == prop.ID) ||
				(PropID.RoofWallHeight == prop.ID))
				return true;
			return false;
		}
	}
}
