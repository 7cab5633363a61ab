/*
 * Holds the state of a calculator input box: the shown text, the number parsed from it, range
 * limits, display options, and the formula and variable data for the calculator. The public Text
 * and DoubleVal setters apply even when ReadOnly is set. The internal setters InternalText and
 * InternalDoubleVal do not store a new number in that state, so the box's own editing cannot
 * change a read-only value. Every text change parses the number through setDouble, which can clamp
 * it to MinValue and MaxValue, and then raises RefreshValue and ValueChanged. MaxValue, MinValue
 * and ReadOnly report changes by name through PropertyChanged.
 */
using System;
using static Core.Data.CalculatorData;
using Core.Sys;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Core.MP.Model
{
    /// <summary>
    /// Carries the value at the moment of a change, both as the number from DoubleVal and as the
    /// raw text.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double doubleValue, string textValue)
        {
            DoubleValue = doubleValue;
            TextValue = textValue;
        }

        public double DoubleValue { get; private set; }
        public string TextValue { get; private set; }
    }

    public class CalcBoxModel : IModel
    {
        private double _doubleVal;
        private double _last;
        private string _text;
        private double _maxValue;
        private double _minValue;

        public CalcBoxModel()
        {
            InitializeProperties();
        }

        private void InitializeProperties()
        {
            Format = CalcBoxFormat.Currency;
            MaxValue = double.MaxValue;
            MinValue = double.MinValue;
            // Setting Text here also parses "0.00" into the number; no events reach anyone because
            // no handler can be attached yet.
            Text = @"0.00";
        }

        public EvalHandler EvaluationHandler { get; set; }

        public CalcBoxFormat Format { get; set; }

        public bool ResetToMinMax { get; set; }

        public Formulas Formulas { get; set; }

        public VarButtons VarButtons { get; set; }

        public List<String> Functions { get; set; }

        public bool NoParensOnFunctions { get; set; }

        public ListData ListData { get; set; }

        /// <summary>
        /// Does nothing when the text is unchanged. Text that does not parse as a double is still
        /// stored and reported, but the previous number stays in place. Parsing passes externalSet
        /// true, so a read-only box still accepts the text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    double i;
                    if (double.TryParse(_text, out i))
                    {
                        setDouble(i, true);
                    }
                    // RefreshValue is raised here even if setDouble already raised it.
                    // ValueChanged comes last, so its handlers read the new text.
                    if (RefreshValue != null) RefreshValue();
                    OnValueChanged();
                }
            }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                OnChange("MaxValue");
            }
        }

        public double MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                OnChange("MinValue");
            }
        }

        /// <summary>
        /// With Currency format the getter parses Text again instead of returning the stored
        /// number, and gives NaN when the text does not parse. Other formats return the stored
        /// number. For example, Text "abc" in Currency gives NaN even if a number was stored
        /// earlier.
        /// </summary>
        public double DoubleVal
        {
            get
            {
                double ret = _doubleVal;
                if (Format == CalcBoxFormat.Currency && !double.TryParse(Text, out ret)) return Double.NaN;
                return ret;
            }
            set
            {
                setDouble(value, true);
                // Writes the number back as text, after any clamping, which runs the Text setter
                // and its events.
                Text = _doubleVal.ToString();
            }
        }

        public bool HideButtonWhenReadOnly { get; set; } = true;

        /// <summary>
        /// Used by the box's own editing. It calls setDouble with externalSet false, so no new
        /// number is stored while ReadOnly is set.
        /// </summary>
        internal double InternalDoubleVal
        {
            get { return DoubleVal; }
            set
            {
                setDouble(value, false);
                Text = _doubleVal.ToString();
            }
        }

        internal string InternalText
        {
            get { return Text; }
            set
            {
                // Unlike Text, this setter ignores new text entirely while the box is read-only.
                if (value != _text && !ReadOnly)
                {
                    _text = value;
                    double i;
                    if (double.TryParse(_text, out i))
                    {
                        setDouble(i, false);
                    }
                    if (RefreshValue != null) RefreshValue();
                    OnValueChanged();
                }
            }
        }

        private bool _readOnly;

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                OnChange("ReadOnly");
                // ControlsEnabled is announced as well, so anything bound to it is read again
                // whenever ReadOnly changes.
                OnChange("ControlsEnabled");
            }
        }

        private int _numDecPlaces = 2;

        public int NumDecimalPlaces
        {
            get { return _numDecPlaces; }
            set { _numDecPlaces = value; }
        }

        private int _numDigits = 12;

        public int NumDigits
        {
            get { return _numDigits; }
            set { _numDigits = value; }
        }

        private bool _showCalcBtn = true;

        public bool ShowCalcButton
        {
            get { return _showCalcBtn; }
            set { _showCalcBtn = value; }
        }

        #region Events

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        internal event Action<string> PropertyChanged;

        internal event Action RefreshValue;

        #endregion

        #region Event Handlers

        protected virtual void OnValueChanged()
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                var e = new ValueChangedEventArgs(DoubleVal, Text);
                handler(this, e);
            }
        }

        /// <summary>
        /// A null name is passed on as an empty string.
        /// </summary>
        protected void OnChange([CanBeNull] string property)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(property ?? string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Drops every subscriber of the three events, so the model no longer holds references to
        /// them.
        /// </summary>
        public void CleanUpModel()
        {
            ValueChanged = null;
            PropertyChanged = null;
            RefreshValue = null;
        }

        /// <summary>
        /// NaN gives 0 and values beyond the Int32 range are clamped to its ends. Other values are
        /// rounded to the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public int ValueAsInteger()
        {
            if (Double.IsNaN(_doubleVal))
            {
                return 0;
            }
            if (_doubleVal > Int32.MaxValue) return Int32.MaxValue;
            if (_doubleVal < Int32.MinValue) return Int32.MinValue;
            return Convert.ToInt32(_doubleVal);
        }

        /// <summary>
        /// Convert.ToDecimal throws an OverflowException when the number is NaN or outside the
        /// decimal range.
        /// </summary>
        public decimal ValueAsDecimal()
        {
            return Convert.ToDecimal(_doubleVal);
        }

        /// <summary>
        /// A call with externalSet false is refused while ReadOnly is set.
        /// </summary>
        private void setDouble(double dblVal, bool externalSet)
        {
            if (ReadOnly && !externalSet) return;

            _doubleVal = dblVal;

            // Clamping rewrites Text, and its setter calls back into this method with the clamped
            // value. That second pass finds the text unchanged, so it stops there. With MaxValue
            // 100, setting Text to "150" ends with the number 100 and the text "100".
            if (ResetToMinMax)
            {
                if (_doubleVal > MaxValue) _doubleVal = MaxValue;
                else if (_doubleVal < MinValue) _doubleVal = MinValue;

                Text = _doubleVal.ToString();
            }

            // _last starts at 0 and tracks the input before clamping. RefreshValue therefore fires
            // from here only when the input differs from the last input that fired it.
            if (RefreshValue != null && _last != dblVal)
            {
                _last = dblVal;
                RefreshValue();
            }
        }
    }
}
