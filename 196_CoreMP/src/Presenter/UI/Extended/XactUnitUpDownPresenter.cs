/*
 * Edits lengths shown in inches, feet, centimeters or meters and stores them as whole sketch
 * units. ParseText adds a unit mark to bare numbers, lets the model's converter read the text, and
 * scales the result to sketch units. FormatText clamps, scales back and has the converter write
 * the value in the matching style. The Unit property sets the converter's unit, and both
 * directions depend on it.
 */
using System;
using System.Text.RegularExpressions;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
	public class XactUnitUpDownPresenter : XactNumberUpDownBasePresenter<XactUnitUpDownModel>
	{
		public XactUnitUpDownPresenter()
			: base(new XactUnitUpDownModel())
		{

		}

		/// <summary>
		/// Multiplies by a per-unit factor and rounds to a whole number; GetValueFromSketchUnits
		/// divides by the same factors, so 2 inches become 254 units and 254 units read back as 2.
		/// Any other unit gives 0.
		/// </summary>
		public double ConvertValueToSketchUnits(double val)
		{
			long ret_val;
			switch(Unit)
			{
				case SketchDimensionUnit.Inch:
					ret_val = (long) SysMath.Round(val*127, 0);
					break;
				case SketchDimensionUnit.Foot:
					ret_val = (long) SysMath.Round(val*1524, 0);
					break;
				case SketchDimensionUnit.Centimeters:
					ret_val = (long) SysMath.Round(val*50, 0);
					break;
				case SketchDimensionUnit.Meter:
					ret_val = (long) SysMath.Round(val*5000, 0);
					break;
				default:
					ret_val = 0;
					break;
			}
			return ret_val;
		}

		[NotNull]
		public override string FormatText(double value)
		{
			value = Constrain(value);

			UnitConvert.ConvertFormat convertUnits;
			switch(_model.Converter.ConvertUnits)
			{
				case SketchDimensionUnit.Inch:
					convertUnits = UnitConvert.ConvertFormat.Inches;
					break;

				case SketchDimensionUnit.Meter:
					convertUnits = UnitConvert.ConvertFormat.Meters;
					break;

				case SketchDimensionUnit.Centimeters:
					convertUnits = UnitConvert.ConvertFormat.Centimeters;
					break;

				default:
					convertUnits = UnitConvert.ConvertFormat.FtInch;
					break;
			}

			// Feet, and any unit without its own case, are written in the feet-and-inches style.
			return _model.Converter.MakeString(GetValueFromSketchUnits(value), convertUnits).Trim();
		}

		public double GetValueFromSketchUnits(double numBaseUnits)
		{
			double val;
			switch(Unit)
			{
				case SketchDimensionUnit.Inch:
					val = numBaseUnits/127;
					break;

				case SketchDimensionUnit.Foot:
					val = numBaseUnits/1524;
					break;

				case SketchDimensionUnit.Centimeters:
					val = numBaseUnits/50;
					break;

				case SketchDimensionUnit.Meter:
					val = numBaseUnits/5000;
					break;

				default:
					val = 0;
					break;
			}
			return val;
		}

		public override double ParseText(string text, double value)
		{
			double val = 0;

			if(text == null)
			{
				// Null returns the fallback as it is, without converting it to sketch units.
				return value;
			}

			switch(_model.Converter.ConvertUnits)
			{
				case SketchDimensionUnit.Meter:
				case SketchDimensionUnit.Centimeters:
					FormatTextForUnit(ref text);
					_model.Converter.MakeMetricUnit(text, ref val);
					break;
				case SketchDimensionUnit.Inch:
				case SketchDimensionUnit.Foot:
					FormatTextForUnit(ref text);
					_model.Converter.MakeUnit(text, ref val);
					break;
			}

			// For any unit other than the four listed, val stays 0, so the result is 0.
			return ConvertValueToSketchUnits(val);
		}

		private void FormatTextForUnit([NotNull] ref string text)
		{
			// Formats the text if used in Metric, need m at end
			if(text.Length == 0)
			{
				return;
			}
			// Text that already has a comma, a quote mark or an m (which also covers cm) is handed
			// to the converter as typed.
			if(Regex.IsMatch(text, "[,'\"]|m|cm"))
			{
				return;
			}
			switch(Unit)
			{
				case SketchDimensionUnit.Inch:
					text += '\"';
					break;

				case SketchDimensionUnit.Meter:
					text += " m";
					break;

				case SketchDimensionUnit.Centimeters:
					text += " cm";
					break;

				default:
					// In feet mode a bare "5" becomes 5" when DefaultToSmallerUnit is set and 5'
					// otherwise.
					text += DefaultToSmallerUnit ? '\"' : '\'';
					break;
			}
		}

		#region Properties

		public bool DefaultToSmallerUnit
		{
			get { return _model.DefaultToSmallerUnit; }
			set { _model.DefaultToSmallerUnit = value; }
		}

		public SketchDimensionUnit Unit
		{
			get { return _model.Converter.ConvertUnits; }
			set { _model.Converter.ConvertUnits = value; }
		}

		#endregion
	}
}
