/*
 * Lets an option carry a measurement record next to its ordinary option value. The static helpers
 * convert each of the record's five numbers between whole stored units and per-unit doubles,
 * dividing by a per-unit factor on the way in and multiplying and truncating on the way out. The
 * copy constructor parses the base option's measure string, can switch it to a metric unit, and
 * keeps the converted record in _val. GetSkUnitString turns that record back into stored units as
 * text.
 */
namespace Core.UI
{
	using System;
	using System.Xml.Serialization;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using DevExpress.XtraEditors;

	//************************************************************
	/// <summary>
	/// Summary description for OptionDataUI.
	/// </summary>
	//************************************************************
	public class OptionDataUI : Core.Data.OptionData
	{
		protected object _val = null;

		public override object Value
		{
			get
			{
				// A stored measurement record wins. Otherwise the string from _skuStr is returned
				// when _sku is set, and the base value in all other cases.
				return _val is SkMeasureData ? _val : _sku ? _skuStr : base.Value;
			}
			set
			{
				SetOption(value);
			}
		}

		/// <summary>
		/// Measurement records go only into _val and never reach the base class. Other values go to
		/// the base class and leave _val as it is, so an earlier record still shadows them in
		/// Value.
		/// </summary>
		protected override void SetOption(object val)
		{
			if (val is SkMeasureData)
			{
				_val = val;
				return;
			}

			base.SetOption(val);
		}

		public string GetSkUnitString()
		{
			// Returns an empty string when no measurement record is held.
			if (!(_val is SkMeasureData))
				return "";

			return ToSkUnits((SkMeasureData)_val).ToString();
		}

		// Convert from a DevEx unit to a Core unit.
		public static SkMeasureData FromSkUnits(SkMeasureData data)
		{
			SkMeasureData skMeasureData = new SkMeasureData();
			skMeasureData.Unit = data.Unit;
			var unit = (Core.Sys.SketchDimensionUnit)data.Unit;

			// Each field is divided by the unit's factor. For example, an Inch default of 254
			// becomes 2.0.
			skMeasureData.Default   = GetUnitVal(data.Default, unit);
			skMeasureData.Minimum   = GetUnitVal(data.Minimum, unit);
			skMeasureData.Maximum   = GetUnitVal(data.Maximum, unit);
			skMeasureData.Increment = GetUnitVal(data.Increment, unit);
			skMeasureData.Decrement = GetUnitVal(data.Decrement, unit);
			
			return skMeasureData;
		}

		public static SkMeasureData ToSkUnits(SkMeasureData data)
		{
			SkMeasureData skMeasureData = new SkMeasureData();
			skMeasureData.Unit = data.Unit;
			var unit = (Core.Sys.SketchDimensionUnit)data.Unit;
			
			// Each field is multiplied and then truncated. For example, an Inch value of 0.3
			// becomes 38, which reads back as about 0.299.
			skMeasureData.Default   = GetSkUnitVal(data.Default, unit);
			skMeasureData.Minimum   = GetSkUnitVal(data.Minimum, unit);
			skMeasureData.Maximum   = GetSkUnitVal(data.Maximum, unit);
			skMeasureData.Increment = GetSkUnitVal(data.Increment, unit);
			skMeasureData.Decrement = GetSkUnitVal(data.Decrement, unit);
			
			return skMeasureData;
		}

		public static SkMeasureData ToSkUnits(string val)
		{
			SkMeasureData skMeasureData = new SkMeasureData();
			skMeasureData.FromString(val);
			
			return ToSkUnits(skMeasureData);
		}

		public static double GetUnitVal(double val, Core.Sys.SketchDimensionUnit unit)
		{
			switch(unit)
			{
				case Core.Sys.SketchDimensionUnit.Document:
					return val;
				case Core.Sys.SketchDimensionUnit.Inch:
					return val / 127d;
				case Core.Sys.SketchDimensionUnit.Foot:
					return val / 1524d;
				case Core.Sys.SketchDimensionUnit.Yard:
					return val / 4572d;
				case Core.Sys.SketchDimensionUnit.HundredFeet:
					return val / 152400d;
				case Core.Sys.SketchDimensionUnit.Meter:
					return val / 5000d;
				case Core.Sys.SketchDimensionUnit.Centimeter:
					return val / 50d;
				case Core.Sys.SketchDimensionUnit.Custom:
					return val;
				// Any unit that is not listed yields 0 rather than throwing.
				default:
					return 0;
			}
		}

		public static int GetSkUnitVal(double val, Core.Sys.SketchDimensionUnit unit)
		{
			switch(unit)
			{
				case Core.Sys.SketchDimensionUnit.Document:
					return (int) val;
				case Core.Sys.SketchDimensionUnit.Inch:
					return (int) (val * 127d);
				case Core.Sys.SketchDimensionUnit.Foot:
					return (int) (val * 1524d);
				case Core.Sys.SketchDimensionUnit.Yard:
					return (int) (val * 4572d);
				case Core.Sys.SketchDimensionUnit.HundredFeet:
					return (int) (val * 152400d);
				case Core.Sys.SketchDimensionUnit.Meter:
					return (int) (val * 5000d);
				case Core.Sys.SketchDimensionUnit.Centimeter:
					return (int) (val * 50d);
				case Core.Sys.SketchDimensionUnit.Custom:
					return (int) val;
				default:
					return 0;
			}
		}

		// Convert from a Fuse unit to a DevEx unit depending on metric.
		public static SkMeasureData FromSkUnits(string val, bool useMetric)
		{
			SkMeasureData skMeasureData = new SkMeasureData();
			skMeasureData.FromString(val);

			if (useMetric)
			{
				// An Inch record becomes Centimeter, and every other unit, Document included,
				// becomes Meter. The numbers are then divided by the new unit's factor, so an Inch
				// value of 100 becomes 2 centimeters.
				skMeasureData.Unit = skMeasureData.Unit == (int) Core.Sys.SketchDimensionUnit.Inch ? (int)Core.Sys.SketchDimensionUnit.Centimeter : (int)Core.Sys.SketchDimensionUnit.Meter;
			}

			return FromSkUnits(skMeasureData);
		}

		public OptionDataUI(string name, string uiName, bool sku,
				string[] options, int[] optIDs, int option,
				bool allowNone, bool excludeRemoveAct)
			: base(name, uiName, sku, options, optIDs, option, allowNone, excludeRemoveAct) { }
		public OptionDataUI(string name, string uiName, bool sku,
				string[] options, int[] optIDs,
				bool allowNone, bool excludeRemoveAct)
			: base(name, uiName, sku, options, optIDs, allowNone, excludeRemoveAct) { }
		public OptionDataUI(Core.Data.OptionData opt, bool useMetric)
			: base(opt)
		{
			// Only measurement options get a record; all others leave _val null.
			if (Measurement)
				_val = FromSkUnits(MeasureString, useMetric);
		}
	}
}
