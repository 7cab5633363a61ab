/*
 * Wraps one OptionData for editing in a bound list, adding property change notices and
 * display-text fallbacks. For a measurement option the constructor parses MeasureString, converts
 * it from sketch units into unit values and keeps it in _val, and GetSkUnitString converts it
 * back. The static helpers scale each value of a SketchMeasureData by a fixed factor per
 * SketchDimensionUnit. Assigning Value goes through SetOption, which clears translated display
 * text and raises notifications.
 */
using System;
using System.ComponentModel;
using Core.Data;
using Core.Sys;

namespace Core.MP.Model
{
	public class OptionDataRow : OptionData, INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Fields

        protected object _val;

        #endregion

        #region Properties

        /// <summary>
        /// Falls back to the base UIName while no display name has been set; assigning null
        /// restores the fallback.
        /// </summary>
        public string DisplayUIName { get { return _displayUIName ?? base.UIName; } set { _displayUIName = value; } }
        private string _displayUIName;

        /// <summary>
        /// Uses the translated text from the constructor when one was given, otherwise the current
        /// Value's string form; SetOption clears it, so later values show untranslated.
        /// </summary>
        public string DisplayValue { get { return _displayValue ?? Value.ToString(); } private set { _displayValue = value; } }
        private string _displayValue;

        /// <summary>Util method to get range and other info</summary>
        public string GetSkUnitString() { return _val is SketchMeasureData ? ToSkUnits((SketchMeasureData)_val).ToString() : string.Empty; }

        public override object Value
        {
            get
            {
                // Measurement rows return their SketchMeasureData, already in unit values;
                // otherwise _skuStr when _sku is set, else the base value.
                if (_val is SketchMeasureData) return _val;
                if (_sku) return _skuStr;
                return base.Value;
            }
            set { SetOption(value); }
        }


        #endregion
		#region some static methods

        /// <summary>
        /// Builds a new SketchMeasureData with the same Unit and each of the five values converted
        /// by GetUnitVal; the input object is not modified.
        /// </summary>
        public static SketchMeasureData FromSkUnits([NotNull] SketchMeasureData data)
        {
            // i'm not checking the extent of the measurement here
            SketchMeasureData smd = new SketchMeasureData();
            smd.Unit = data.Unit;
            var unit = (SketchDimensionUnit)data.Unit;
            smd.Default   = GetUnitVal(data.Default  , unit);
            smd.Minimum   = GetUnitVal(data.Minimum  , unit);
            smd.Maximum   = GetUnitVal(data.Maximum  , unit);
            smd.Increment = GetUnitVal(data.Increment, unit);
            smd.Decrement = GetUnitVal(data.Decrement, unit);
            return smd;
        }

        public static SketchMeasureData FromSkUnits(string val, bool useMetric)
        {
            SketchMeasureData smd = new SketchMeasureData();
            smd.FromString(val);
            // With useMetric, a parsed Unit of 1 becomes 6 and any other Unit becomes 5 before the
            // values are converted.
            if (useMetric) smd.Unit = smd.Unit == 1 ? 6 : 5;
            return FromSkUnits(smd);
        }

        /// <summary>
        /// Inverse of FromSkUnits: each value is multiplied by the unit's factor into whole sketch
        /// units, so 2.5 Inch gives 317 after truncating 317.5.
        /// </summary>
        public static SketchMeasureData ToSkUnits([NotNull] SketchMeasureData data)
        {
            // i'm not checking the extent of the measurement here
            SketchMeasureData smd = new SketchMeasureData();
            smd.Unit = data.Unit;
            var unit = (SketchDimensionUnit)data.Unit;
            smd.Default     = GetSkUnitVal(data.Default  , unit);
            smd.Minimum     = GetSkUnitVal(data.Minimum  , unit);
            smd.Maximum     = GetSkUnitVal(data.Maximum  , unit);
            smd.Increment   = GetSkUnitVal(data.Increment, unit);
            smd.Decrement   = GetSkUnitVal(data.Decrement, unit);
            return smd;
        }

        public static SketchMeasureData ToSkUnits(string val)
        {
            SketchMeasureData smd = new SketchMeasureData();
            smd.FromString(val);
            return ToSkUnits(smd);
        }

        /// <summary>
        /// Example: 10 metres stored as 50000 sketch units gives 50000/5000 = 10. Unknown
        /// units give 0.
        /// </summary>
        public static double GetUnitVal(double val, SketchDimensionUnit unit)
        {
            switch(unit)
            {
                case SketchDimensionUnit.Count         : return (          val);
                case SketchDimensionUnit.Inch          : return (          val/127d);
                case SketchDimensionUnit.Foot          : return (          val/1524d);
                case SketchDimensionUnit.Yard          : return (          val/4572d);
                case SketchDimensionUnit.Square        : return (          val/152400d);
                case SketchDimensionUnit.Meter         : return (          val/5000d);
                case SketchDimensionUnit.Centimeters   : return (          val/50d);
                case SketchDimensionUnit.Coordinate    : return (          val);
                default                                : return 0;
            }
        }

        public static int GetSkUnitVal(double val, SketchDimensionUnit unit)
        {
            switch(unit)
            {
                // The checked casts throw OverflowException when the scaled value falls outside
                // the int range, and fractions are truncated toward zero, e.g. 1.5 Inch gives 190
                // from 190.5; unknown units give 0.
                case SketchDimensionUnit.Count         : return checked((int)val);
                case SketchDimensionUnit.Inch          : return checked((int)(val*127d));
                case SketchDimensionUnit.Foot          : return checked((int)(val*1524d));
                case SketchDimensionUnit.Yard          : return checked((int)(val*4572d));
                case SketchDimensionUnit.Square        : return checked((int)(val*152400d));
                case SketchDimensionUnit.Meter         : return checked((int)(val*5000d));
                case SketchDimensionUnit.Centimeters   : return checked((int)(val*50d));
                case SketchDimensionUnit.Coordinate    : return checked((int)val);
                default                                : return 0;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// For a measurement option the parsed MeasureString is converted into unit values and held
        /// in _val, which Value then returns; other options keep the base value.
        /// </summary>
        public OptionDataRow(OptionData opt, bool useMetric) : base(opt)
        {
            if (this.Measurement)
                _val = FromSkUnits(MeasureString, useMetric);
        }

        public OptionDataRow(OptionData opt, string translatedValue, bool useMetric) : this(opt, useMetric)
        {
            // An empty translation is ignored, so DisplayValue falls back to Value.
            if(translatedValue.Length > 0)
                _displayValue = translatedValue;
        }

        #endregion
        #region Object overrides

        /// <summary>
        /// A SketchMeasureData replaces _val directly; any other value goes to the base OptionData.
        /// Either way the display text is reset to follow the new value, and both Value and
        /// DisplayValue are announced.
        /// </summary>
        protected override void SetOption(object val)
        {
            if (val is SketchMeasureData)
                _val = val;
            else base.SetOption(val);
            DisplayValue = null;
            OnChange("Value");
            OnChange("DisplayValue");
        }

        #endregion

        #region Methods

        protected void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
