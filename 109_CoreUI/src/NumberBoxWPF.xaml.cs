/*
 * A numeric input control that shows one of three masked input boxes (plain number, currency or
 * percent) according to Format, and keeps the DoubleVal and DecVal dependency properties in step
 * with the visible box. A value written to DoubleVal or DecVal goes through its property-changed
 * callback into DoubleValInternal, which rounds it, checks its range and pushes it into the box.
 * An edit in a box comes back through CheckChangingValue, which can reject it, and
 * CheckChangedValue, which writes DoubleVal and DecVal and raises PropertyChanged. Formatting
 * comes from a cloned culture owned by the control. CleanUpControl detaches the handlers that the
 * constructor attaches.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.MaskedInput;
using Core.Data.Res;
using Core.Sys;
using System.Collections.Generic;


namespace Core.UI
{
	public partial class NumberBoxWPF : ControlBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Upper limit accepted by the NumDigits setter; larger values are ignored there.
		/// </summary>
		public const int MAXLEN = 16;
		/// <summary>
		/// Set only at the end of the constructor. Until then ChangeFormat does nothing, and a
		/// rejected value in DoubleValInternal falls back to MinValue.
		/// </summary>
		private readonly bool _initialized;
		/// <summary>
		/// The box currently shown. ChangeFormat points it at the box for the current Format, and
		/// CleanUpControl sets it to null.
		/// </summary>
		private RadMaskedInputBase _inputBase;
		public static string VALUE_OUT_OF_RANGE { get { return RS.CUI_VALUE_OUT_OF_RANGE; } }

		[NotNull]
		public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(NumberBoxWPF), new PropertyMetadata(false, OnIsReadOnlyChanged));
		[NotNull]
		public static DependencyProperty DecValProperty = DependencyProperty.Register("DecVal", typeof(decimal), typeof(NumberBoxWPF), new PropertyMetadata(DecValPropertyChanged));
		[NotNull]
		public static DependencyProperty DoubleValProperty = DependencyProperty.Register("DoubleVal", typeof(double), typeof(NumberBoxWPF), new PropertyMetadata(DoubleValPropertyChanged));
		/// <summary>
		/// Changing MaxValue or MinValue re-checks the current value against the new limits and
		/// rebuilds the format, which for Percent derives the mask width from these limits.
		/// </summary>
		public static DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(NumberBoxWPF), new PropertyMetadata(9.9999999999e8, OnMinValOrMaxValPropertyChanged));
		public static DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(NumberBoxWPF), new PropertyMetadata(0.0, OnMinValOrMaxValPropertyChanged));
		public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(NumberBoxFormat), typeof(NumberBoxWPF), new PropertyMetadata(NumberBoxFormat.Number, OnFormatPropertyChanged));
		public static DependencyProperty IsErrorBorderVisibleProperty = DependencyProperty.Register("IsErrorBorderVisible", typeof(bool), typeof(NumberBoxWPF), new PropertyMetadata(false, IsErrorBorderVisiblePropertyChanged));
		/// <summary>
		/// Applied only to the number and rate boxes, through OnTextHorizontalAlignmentChanged.
		/// </summary>
		private static readonly DependencyProperty TextHorizontalAlignmentProperty = DependencyProperty.Register("TextHorizontalAlignment", typeof(HorizontalAlignment), typeof(NumberBoxWPF), new PropertyMetadata(HorizontalAlignment.Left, OnTextHorizontalAlignmentChanged));

		public NumberBoxFormat Format
		{
			get { return (NumberBoxFormat)GetValue(FormatProperty); }
			set { SetValue(FormatProperty, value); }
		}

		/// <summary>
		/// Defaults come first so that Culture exists. The handlers can only be attached after
		/// InitializeComponent creates the boxes. _initialized and _inputBase must be set before
		/// ChangeFormat, or ChangeFormat would return early.
		/// </summary>
		public NumberBoxWPF()
		{
			InitializePropertyDefaults();
			InitializeComponent();

			SetUpRadMaskedInput(_numericBox);
			SetUpRadMaskedInput(_currencyBox);
			SetUpRadMaskedInput(_rateBox);

			// All three boxes get the control's cloned culture, so the decimal digits written by
			// NumDecPlaces drive their formatting.
			_numericBox.Culture = _currencyBox.Culture = _rateBox.Culture = Culture;
			_initialized = true;
			_inputBase = _numericBox;

			// Keeps the inner grid exactly as wide as the control, one way only.
			var binding = new Binding("ActualWidth") { Source = this, Mode = BindingMode.OneWay };
			_grid.SetBinding(WidthProperty, binding);
			Loaded += OnLoaded;
			ChangeFormat();
		}

		private void OnLoaded(object sender, EventArgs e)
		{
			InitMaskIfNeeded();
		}

		/// <summary>
		/// After this runs, _inputBase is null, so Text, Focus, SelectAll, ClearNSetSel and
		/// DoDelete must not be called.
		/// </summary>
		public override void CleanUpControl()
		{
			_numericBox.GotMouseCapture -= TextBoxFocused;
			_numericBox.GotStylusCapture -= TextBoxFocused;
			_currencyBox.GotMouseCapture -= TextBoxFocused;
			_currencyBox.GotStylusCapture -= TextBoxFocused;
			_rateBox.GotMouseCapture -= TextBoxFocused;
			_rateBox.GotStylusCapture -= TextBoxFocused;

			CleanRadMaskedInput(_numericBox);
			CleanRadMaskedInput(_currencyBox);
			CleanRadMaskedInput(_rateBox);
			_inputBase = null;
			Loaded -= OnLoaded;
		}

		private void CleanRadMaskedInput(RadMaskedInputBase inputBase)
		{
			inputBase.KeyDown -= OnInputKeyDown;
			inputBase.ValueChanged -= CheckChangedValue;
			inputBase.ValueChanging -= CheckChangingValue;
			inputBase.GotMouseCapture -= TextBoxFocused;
			inputBase.GotStylusCapture -= TextBoxFocused;
			inputBase.LostFocus -= TextBoxLostFocus;
		}

		private void SetUpRadMaskedInput(RadMaskedInputBase inputBase)
		{
			inputBase.KeyDown += OnInputKeyDown;
			inputBase.ValueChanged += CheckChangedValue;
			inputBase.ValueChanging += CheckChangingValue;
			inputBase.GotMouseCapture += TextBoxFocused;
			inputBase.GotStylusCapture += TextBoxFocused;
			inputBase.LostFocus += TextBoxLostFocus;
			// Copies the current SelectionOnFocus once; later changes reach the boxes through the
			// DefaultValue callback.
			inputBase.SelectionOnFocus = SelectionOnFocus;
		}

		private void InitializePropertyDefaults()
		{
			// The clone is writable, unlike the usual CurrentCulture. This lets NumDecPlaces
			// change digit counts without touching the thread's culture.
			Culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
			_numDec = NumFmt.NumberDecimalDigits;
			MaxMinsForPctAlreadyInPct = true;
		}

		/// <summary>
		/// Only when ShowStartingZero is set, fills any empty box with zero and selects the visible
		/// box's text so typing replaces it. It runs on Loaded and on every value change, so a
		/// cleared box is refilled with 0.
		/// </summary>
		private void InitMaskIfNeeded()
		{
			if (ShowStartingZero)
			{
				if (!_numericBox.Value.HasValue)
				{
					_numericBox.Value = 0.0;
					_inputBase.SelectAll();
				}

				if (!_currencyBox.Value.HasValue)
				{
					_currencyBox.Value = new decimal(0);
					_inputBase.SelectAll();
				}

				if (!_rateBox.Value.HasValue)
				{
					_rateBox.Value = 0.0;
					_inputBase.SelectAll();
				}
			}
		}

		[Category("Validation")]
		[Description("Occurs when the text is invalid")]
		public event InvalidValueEventHandler InvalidValueError;
		public event PropertyChangedEventHandler PropertyChanged;
		public event EventHandler IsValidChanged;

		private bool _isValid;

		/// <summary>
		/// The setter raises IsValidChanged on every assignment, even when the value is unchanged.
		/// </summary>
		public bool IsValid
		{
			get { return _isValid; }
			protected set
			{
				_isValid = value;
				SysEventHandler.RunEvent(IsValidChanged, this, new EventArgs());
			}
		}
		public bool IsErrorBorderVisible
		{
			get { return (bool)GetValue(IsErrorBorderVisibleProperty); }
			set { SetValue(IsErrorBorderVisibleProperty, value); }
		}
		public bool CausesValidation { get; set; }
		public CultureInfo Culture { get; private set; }

		public string DecSep
		{
			get
			{
				switch (Format)
				{
					case NumberBoxFormat.Currency:
						return NumFmt.CurrencyDecimalSeparator;
					case NumberBoxFormat.Percent:
						return NumFmt.PercentDecimalSeparator;
					default:
						return NumFmt.NumberDecimalSeparator;
				}
			}
		}

		public decimal DecVal
        {
            get { return (decimal)GetValue(DecValProperty); }
            set { SetValue(DecValProperty, value); }
        }

        /// <summary>
        /// A decimal view of DoubleVal. Setting it writes DoubleVal, so DecVal changes go through
        /// the same rounding and range path as DoubleVal.
        /// </summary>
        private decimal DecValInternal
        {
            get { return Convert.ToDecimal(DoubleVal); }
            set { DoubleVal = Convert.ToDouble(value); }
        }

        public double DoubleVal
        {
            get { return (double)GetValue(DoubleValProperty); }
            set { SetValue(DoubleValProperty, value); }
        }

        public bool AutoAdjustToMinMax{ get; set; }
        
        /// <summary>
        /// Reads the visible box; an empty box reads as 0. The rate box holds a fraction, so it is
        /// scaled to a percent number: 0.125 reads as 12.5.
        /// </summary>
        private double GetCurrentUIValue()
        {
            switch (Format)
            {
                case NumberBoxFormat.Currency:
					decimal? d = _currencyBox.Value;
					return Convert.ToDouble(d.GetValueOrDefault(0));
                case NumberBoxFormat.Percent:
					var results = _rateBox.Value;
					return Convert.ToDouble(results.GetValueOrDefault(0.0)) * 100.0;
				default:
					return _numericBox.Value.GetValueOrDefault(0.0);
			}
		}

		/// <summary>
		/// The last value pushed into a box, null after DoDelete. ChangeFormat re-applies it so the
		/// value survives a Format switch.
		/// </summary>
		private double?  _lastSetDoubleValInternal;

		/// <summary>
		/// Null is remembered as null but shown as 0. For Percent the number is stored as a
		/// fraction: 12.5 becomes 0.125 in the rate box.
		/// </summary>
		private void SetCurrentUIValue(double? value)
		{
			_lastSetDoubleValInternal = value;
			double temp = value.GetValueOrDefault(0);
			switch (Format)
			{
				case NumberBoxFormat.Currency:
					_currencyBox.Value = Convert.ToDecimal(temp);
					break;
				case NumberBoxFormat.Percent:
					_rateBox.Value = temp * 0.01;
					break;
				default:
					_numericBox.Value = temp;
					break;
			}
		}

        private double DoubleValInternal
        {
            get
            {
                var val = GetCurrentUIValue();
                return val;
            }
            // Rounds, then checks range without clamping. An accepted value goes into the box; a
            // rejected one leaves the box unchanged, except before initialization, when MinValue
            // is written instead.
            set
            {
                var newVal = FixValue(value);
                if (InValidRange(ref newVal, false))
                {
                    SetCurrentUIValue(newVal);
                    return;
                }

                if (!_initialized)
                    SetCurrentUIValue(MinValue);
            }
        }

        /// <summary>
        /// Values below 1e15 are rounded to NumDecPlaces: with 2 places, 3.14159 becomes 3.14.
        /// Larger values are returned as they are.
        /// </summary>
        private double FixValue(double value)
        {
            if (value < 1e+15)
                return value.Round(NumDecPlaces);
            return value;
        }

        /// <summary>
        /// Limit on integer digits, used by the digit check in InValidRange and by the percent mask
        /// width.
        /// </summary>
        private int _numDig = 15;
		// ReSharper disable once InconsistentNaming
		private int _numDec = 2;
        public int[] GroupLengths
        {
            get
            {
                switch (Format)
                {
                    case NumberBoxFormat.Currency:
                        return NumFmt.CurrencyGroupSizes;
                    case NumberBoxFormat.Percent:
                        return NumFmt.PercentGroupSizes;
                    default:
                        return NumFmt.NumberGroupSizes;
                }
            }
        }

		/// <summary>
		/// Reads from the number box but writes all three, so the boxes always agree.
		/// </summary>
		public bool AcceptsReturn
        {
			get { return _numericBox.AcceptsReturn; }
			set { _numericBox.AcceptsReturn = _currencyBox.AcceptsReturn = _rateBox.AcceptsReturn = value; }
        }
 
        public string GroupSep
        {
            get
            {
                switch (Format)
                {
                    case NumberBoxFormat.Currency:
                        return NumFmt.CurrencyGroupSeparator;
                    case NumberBoxFormat.Percent:
                        return NumFmt.PercentGroupSeparator;
                    default:
                        return NumFmt.NumberGroupSeparator;
				}
			}
		}

		public NumberFormatInfo NumFmt => Culture.NumberFormat;
		// ReSharper disable once InconsistentNaming
		public bool IsNeg => SysMath.IsNegative(GetCurrentUIValue()); 

		public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

		private void InternalSetReadOnly(bool newVal)
		{
			_numericBox.IsReadOnly = newVal;
			_currencyBox.IsReadOnly = newVal;
			_rateBox.IsReadOnly = newVal;
		}

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even one: 2.5
        /// gives 2 and 3.5 gives 4.
        /// </summary>
        public int IntVal
        {
            get { return Convert.ToInt32(DoubleVal); }
            set { DoubleVal = value; }
        }

        /// <summary>
        /// When true, which the constructor sets, MinValue and MaxValue in Percent mode are percent
        /// numbers (50 means 50%). When false, they are fractions (0.5 means 50%).
        /// </summary>
        [DefaultValue(true)]
        public bool MaxMinsForPctAlreadyInPct { get; set; }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        [DefaultValue(0.0)]
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int NegFmt
        {
            get
            {
                switch (Format)
                {
                    case NumberBoxFormat.Currency:
                        return NumFmt.CurrencyNegativePattern;
                    case NumberBoxFormat.Percent:
                        return NumFmt.PercentNegativePattern;
                    default:
                        return NumFmt.NumberNegativePattern;
                }
            }
        }

        public string NegSym { get { return NumFmt.NegativeSign; } }

        public int NumDecPlaces
        {
            get
            {
                switch (Format)
                {
                    case NumberBoxFormat.Currency:
                        return NumFmt.CurrencyDecimalDigits;
                    case NumberBoxFormat.Percent:
                        return NumFmt.PercentDecimalDigits;
                    default:
                        return NumFmt.NumberDecimalDigits;
                }
            }

            // Clamps to 0..15: 20 becomes 15 and -1 becomes 0. It then writes the same count for
            // all three formats and rebuilds the display.
            set
            {
                int setVal = value;
                if (setVal < 0)
                    setVal = 0;
                else if (setVal > 15)
                    setVal = 15;

                _numDec = setVal;
                NumFmt.CurrencyDecimalDigits = _numDec;
                NumFmt.NumberDecimalDigits = _numDec;
                NumFmt.PercentDecimalDigits = _numDec;
                ChangeFormat();
            }
        }

        /// <summary>
        /// Number of digits in the text box.
        /// </summary>
        public int NumDigits
        {
            get
            {
                if (_numDig < 0)
                    return 0;
                return _numDig;
            }

            // Values outside 0..MAXLEN are ignored without error, and the old value is kept.
            set
            {
                if (value <= MAXLEN && value >= 0)
                    _numDig = value;
            }
        }

        public int PosFmt
        {
            get
            {
                switch (Format)
                {
                    case NumberBoxFormat.Currency:
                        return NumFmt.CurrencyPositivePattern;
                    case NumberBoxFormat.Percent:
                        return NumFmt.PercentPositivePattern;
                    case NumberBoxFormat.Number:
                    default:
                        return NumFmt.CurrencyPositivePattern;
                }
            }
        }

		public bool ShowStartingZero { get; set; }

		public string Symbol
		{
			get
			{
				switch (Format)
				{
					case NumberBoxFormat.Currency:
						return NumFmt.CurrencySymbol;
					case NumberBoxFormat.Percent:
						return NumFmt.PercentSymbol;
					default:
						return string.Empty;
				}
			}
		}

		public string Text
		{
			get { return _inputBase.Text; }
			// Null or empty text is treated as "0". Symbols and group separators are stripped
			// before parsing with NumFmt. In Percent mode "12.5 %" parses as 12.5 and is stored as
			// 0.125. If parsing fails or the value is out of range, nothing changes and no error
			// is raised.
			set
			{
				double val;
				var stringVal = value;
				if (string.IsNullOrEmpty(value))
    				stringVal = "0";
				var normalStr = NormalizeStringToNumber(stringVal);

				if (double.TryParse(normalStr, NumberStyles.Any, NumFmt, out val) && InValidRange(ref val, false))
				{
					_inputBase.Text = stringVal;
					SetCurrentUIValue(val);
				}
			}
		}

		public HorizontalAlignment TextHorizontalAlignment
		{
			get
			{
				return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty);
			}
			set { SetValue(TextHorizontalAlignmentProperty, value);}
		} 

		#region Set Methods

		/// <summary>
		/// I can't find any harm in leaving this unimplemented, and any code
		/// that's still using it is really old, so it probably doesn't work with the Min and Max values
		/// anyway.
		/// </summary>
		/// <param name="allowNegative"></param>
		[Obsolete("Just set MinValue")]
		public void SetAllowNegative(bool allowNegative)
		{
		}

		public void ClearNSetSel(int selPos)
		{
			// Places the caret at selPos in the visible box with nothing selected.
			_inputBase.SelectionStart = selPos;
			_inputBase.SelectionLength = 0;
		}

		public void Focus()
		{
			_inputBase.Focus();
		}

        public void SelectAll()
        {
			_inputBase.SelectAll();
        }

		/// <summary>
		/// Refuses when the visible box is read-only. Otherwise the box shows 0 and the remembered
		/// value becomes null, so a later Format switch also shows 0.
		/// </summary>
		public bool DoDelete()
		{
			if (_inputBase.IsReadOnly) return false;

			SetCurrentUIValue(null);
			return true;
		}

		#endregion

		#region Validate

		/// <summary>
		/// Only a failed range or digit check can raise the out-of-range message, and only when
		/// raiseErr is true. InValidRange may also raise its own error when CausesValidation is
		/// set.
		/// </summary>
		public void Validate(bool raiseErr)
		{
			double val = DoubleVal;
			if (!InValidRange(ref val, false))
			{
				if (raiseErr)
				{
					OnValidationError(Text, 0, VALUE_OUT_OF_RANGE);
				}
			}
		}

		/// <summary>
		/// rateIsInDecimalForm says whether val is a fraction (0.5) or a percent number (50). In
		/// Percent mode with MaxMinsForPctAlreadyInPct and MaxValue 100, max is 1.0 for a fraction
		/// or 100 for a percent number. For a percent number intDigChk grows by 2, so both forms
		/// hit the same digit limit: NumDigits 15 gives 1e13 as a fraction, which is 1e15 as a
		/// percent.
		/// </summary>
		protected virtual bool InValidRange(ref double val, bool rateIsInDecimalForm, bool allowedToModifyVal = false)
		{
			double testPwr;
			var intDigChk = NumDigits;
			if (NumberBoxFormat.Percent == Format)
			{
				double max;
				double min;

				if (MaxMinsForPctAlreadyInPct)
				{
					max = MaxValue * 0.01;
					min = MinValue * 0.01;
			}
			else
			{
					max = MaxValue;
					min = MinValue;
				}

				if (!rateIsInDecimalForm)
				{
					max *= 100.0;
					min *= 100.0;
					intDigChk += 2;
				}

				if(val > max || val < min)
					return false;
	
				if(intDigChk > 2)
					testPwr = TenPower(intDigChk - 2);
				else
					testPwr = 1;
			}
			else
			{
				if (val > MaxValue || val < MinValue)
				{
					// Clamping happens only when both AutoAdjustToMinMax and allowedToModifyVal
					// are true. A clamped value is accepted without the digit check.
					if (AutoAdjustToMinMax && allowedToModifyVal)
					{
						if (val > MaxValue)
						{
							val = MaxValue;
							return true;
			}
						else
						{
							val = MinValue;
			return true;
		} 	
					}
					else
					{
					// A range failure returns without raising InvalidValueError; only the digit
					// check below raises it.
					return false;
				}
				}
				testPwr = TenPower(intDigChk);
			}
			// This tests the absolute value against 10 to the power of the digit count. With
			// NumDigits 3, 999.99 passes and 1000 fails.
			var valChk = val > 0 ? val < testPwr : -1 * val < testPwr;

			if (!valChk && CausesValidation)
				OnValidationError(val + "", 0);
			return valChk;
		}
		#endregion

		private void ChangeFormat()
		{
			if (!_initialized)
				return;

			// Each branch re-applies the remembered value to the box chosen by Format, shows only
			// that box and points _inputBase at it. Currency and number use a format string of
			// letter plus decimals: with 2 decimals the number box gets "n2".
			switch(Format)
			{
				case NumberBoxFormat.Currency:
					SetCurrentUIValue(_lastSetDoubleValInternal);
					_currencyBox.Visibility = Visibility.Visible;
					_numericBox.Visibility = Visibility.Hidden;
					_rateBox.Visibility = Visibility.Hidden;
					_currencyBox.Mask = string.Empty;
					//telerik mask string needs to be "DataFormatString" + "Count of Decimal Places"
					_currencyBox.FormatString = "c" + _numDec;
					_inputBase = _currencyBox;
					break;
				case NumberBoxFormat.Percent:
					SetCurrentUIValue(_lastSetDoubleValInternal);
					// Do not need to set _numericBox.FormatString because it will never be displayed
					_currencyBox.Visibility = Visibility.Hidden;
					_numericBox.Visibility = Visibility.Hidden;
					_rateBox.Visibility = Visibility.Visible;
					_inputBase = _rateBox;

					// The percent mask is "p", then the larger integer-digit count of the limits
					// capped by _numDig, then "." and the decimals. MinValue 0 and MaxValue 100
					// give 1 and 3 digits, so the mask is "p3.2".
					var minIntDig = GetNumberIntDigits(MaxMinsForPctAlreadyInPct ? MinValue : MinValue * 100);
					var maxIntDig = GetNumberIntDigits(MaxMinsForPctAlreadyInPct ? MaxValue : MaxValue * 100);
					var maskIndicator = "p";
					var maxMaskVal = maxIntDig > minIntDig ? maxIntDig : minIntDig;
					if (_numDig < maxMaskVal)
						maxMaskVal = _numDig;

					_inputBase.Mask = maskIndicator + maxMaskVal + '.' + _numDec;
					break;
				default:
					SetCurrentUIValue(_lastSetDoubleValInternal);
					_currencyBox.Visibility = Visibility.Hidden;
					_numericBox.Visibility = Visibility.Visible;
					_rateBox.Visibility = Visibility.Hidden;
					_numericBox.Mask = string.Empty;
					_numericBox.FormatString = "n" + _numDec;
					_inputBase = _numericBox;
					break;
			}
		}

		/// <summary>
		/// Counts integer digits of the invariant string form. Exponent notation such as 1E+15
		/// gives the exponent, 15, and a negative exponent gives 0. Otherwise the text is cut at
		/// DecSep and the negative sign removed before counting: -250 gives 3 and 0 gives 1.
		/// </summary>
		private int GetNumberIntDigits(double number)
		{
			var strNum = number.ToString(CultureInfo.InvariantCulture);
			// .Net formats large/small numbers like 1 000 000 000 000 000 -> 1E+15 and 0.000000000000001 -> 1E-15
			// these string values need extra parsing
			// make the format "XXXXX"
			var idx = strNum.LastIndexOf("E+", StringComparison.Ordinal);
			if (idx >= 0 && strNum.Length > idx + 2)
			{
				int exponent;
                if (int.TryParse(strNum.Substring(idx + 2), out exponent))
                    return exponent;
            }

            if (strNum.Contains("E-"))
				return 0;

			var ptIdx = strNum.IndexOf(DecSep, StringComparison.Ordinal);
			if (ptIdx >= 0)
				strNum = strNum.Substring(0, ptIdx);

			var result = strNum.Replace(NegSym, string.Empty).Length;
			return result;
		}

		/// <summary>
		/// The number and rate boxes report double and the currency box reports decimal; any other
		/// value, such as null, is let through. The rate box value is a fraction, hence true.
		/// Setting Handled rejects the edit, and the box keeps its previous value.
		/// </summary>
		private void CheckChangingValue(object sender, RadMaskedInputValueChangingEventArgs e)
		{
			double val;
			if (e.NewValue is double)
				val = (double)e.NewValue;
			else if (e.NewValue is decimal)
				val = Convert.ToDouble((decimal)e.NewValue);
			else
				return;

			if (!InValidRange(ref val, true))
				e.Handled = true;
		}

		// ReSharper disable once UnusedParameter.Local
		private void CheckChangedValue(object sender, RadRoutedEventArgs e)
		{
			InitMaskIfNeeded();
			var args = e as RadMaskedInputValueChangingEventArgs;
			if (args != null && (args.NewValue == null))
			{
				_inputBase.Dispatcher.BeginInvoke(new Action(_inputBase.SelectAll));
			}

			DoubleVal = DoubleValInternal;
			OnPropChanged(nameof(DoubleVal));
			SetCurrentValue(DecValProperty, DecValInternal);
			OnPropChanged(nameof(DecVal));
		}

		/// <summary>
		/// Group separators are not auto-filled while editing and come back when focus is lost. The
		/// rate box is not touched.
		/// </summary>
		private void TextBoxFocused(object sender, RoutedEventArgs e)
		{
			_numericBox.AutoFillNumberGroupSeparators = false;
			_currencyBox.AutoFillNumberGroupSeparators = false;
		}

		private void TextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			_numericBox.AutoFillNumberGroupSeparators = true;
			_currencyBox.AutoFillNumberGroupSeparators = true;
		}

		/// <summary>
		/// Raises InvalidValueError with an empty message.
		/// </summary>
		protected void OnValidationError(string invalidText, int startPos)
		{
			OnValidationError(invalidText, startPos, "");
		}

		private void OnValidationError(string invalidText, int startPos, string msg)
		{
			var args = new InvalidValueArgs(invalidText, startPos, msg);
			OnValidationError(args);
		}

		private void OnValidationError(InvalidValueArgs args)
		{
			var handler = InvalidValueError;
			handler?.Invoke(this, args);
		}

		/// <summary>
		/// Raised by hand for DoubleVal and DecVal after edits in a box, on top of the dependency
		/// property change itself.
		/// </summary>
		protected void OnPropChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				var e = new PropertyChangedEventArgs(propertyName);
				handler(this, e);
			}
		}

		/// <summary>
		/// Removes the format's symbol and group separator and trims the result: "1,234 " becomes
		/// "1234" in a culture with comma grouping. In Percent mode the result is also parsed and
		/// reprinted with NumFmt when possible.
		/// </summary>
		private string NormalizeStringToNumber(string orig)
		{
			string results;
			switch (Format)
			{
				case NumberBoxFormat.Currency:
					results = orig.Replace(NumFmt.CurrencySymbol, string.Empty);
					results = results.Replace(NumFmt.CurrencyGroupSeparator, string.Empty);
					results = results.Trim();
		            break;
				case NumberBoxFormat.Percent:
					results = orig.Replace(NumFmt.PercentSymbol, string.Empty);
					results = results.Replace(NumFmt.PercentGroupSeparator, string.Empty);
					results = results.Trim();
		            double temp;
		            if (double.TryParse(results, NumberStyles.Any, NumFmt, out temp))
		                results = temp.ToString(NumFmt);
		            break;
		        default:
					results = orig.Replace(NumFmt.NumberGroupSeparator, string.Empty);
					results = results.Trim();
		            break;
			}
			return results;
		}

		/// <summary>
		/// Repeated multiplication: TenPower(3) is 1000, and zero or negative powers give 1.
		/// </summary>
		private static double TenPower(int toPowerOf)
		{
			double baseNum = 1;
			for(int i = 0; i < toPowerOf; i++)
				baseNum *= 10;

			return baseNum;
		}

		/// <summary>
		/// While MinValue is 0 or above, both minus keys are swallowed so a negative sign cannot be
		/// typed. A negative MinValue lets them through.
		/// </summary>
		private void OnInputKeyDown(object sender, KeyEventArgs e)
		{
			if(MinValue < 0)
				return;
			if(Key.OemMinus == e.Key || Key.Subtract == e.Key)
				e.Handled = true;
		}

		#region VALUE PROPERTY CHANGERS
		// ReSharper disable once UnusedParameter.Global
		public static void DecValPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                var nb = d as NumberBoxWPF;
                if (nb != null)
                    nb.DecValInternal = (decimal)e.NewValue;
            }
        }

		// ReSharper disable once UnusedParameter.Global
		public static void DoubleValPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                var nb = d as NumberBoxWPF;
                if (nb != null)
                    nb.DoubleValInternal = (double)e.NewValue;
            }
        }

		/// <summary>
		/// Pushes the read-only state to all three boxes, visible or not.
		/// </summary>
		public static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue != e.NewValue)
			{
				var nb = d as NumberBoxWPF;
				if (nb != null)
					nb.InternalSetReadOnly((bool)e.NewValue);
			}

		}

		/// <summary>
		/// Re-applies the current DoubleVal under the new limits; if it now fails, the box is left
		/// unchanged. ChangeFormat then rebuilds the percent mask from the new limits.
		/// </summary>
		public static void OnMinValOrMaxValPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumberBoxWPF nb = d as NumberBoxWPF;
            if(nb == null)
                return;

            nb.DoubleValInternal = nb.DoubleVal;
            nb.ChangeFormat();
        }

        static void OnTextHorizontalAlignmentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            NumberBoxWPF nb = sender as NumberBoxWPF;
            if (nb != null && e.NewValue is HorizontalAlignment)
            {
                nb._rateBox.HorizontalContentAlignment = nb._numericBox.HorizontalContentAlignment = (HorizontalAlignment)e.NewValue;
            }
        }

        static void OnFormatPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            NumberBoxWPF nb = sender as NumberBoxWPF;
            if (nb != null && e.NewValue is NumberBoxFormat)
            {
                nb.ChangeFormat();
        }
        }

        /// <summary>
        /// Shows a 1-pixel border when true and none when false. Only the thickness changes, not
        /// the color.
        /// </summary>
        public static void IsErrorBorderVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                var nb = d as NumberBoxWPF;
                if (nb != null)
                {
                    if ((bool)e.NewValue)
                    {
                        nb._border.BorderThickness = new Thickness(1);
                    }
                    else
                    {
                        nb._border.BorderThickness = new Thickness(0);
                    }
                }
            }
        }

		/// <summary>
		/// Pushes a new SelectionOnFocus value to all three boxes.
		/// </summary>
		private static void DefaultValue(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var nb = dependencyObject as NumberBoxWPF;
			if (nb != null)
			{
				nb._numericBox.SelectionOnFocus = (SelectionOnFocus)dependencyPropertyChangedEventArgs.NewValue;
				nb._currencyBox.SelectionOnFocus = (SelectionOnFocus)dependencyPropertyChangedEventArgs.NewValue;
				nb._rateBox.SelectionOnFocus = (SelectionOnFocus)dependencyPropertyChangedEventArgs.NewValue;
			}
		}
		#endregion

		public static DependencyProperty SelectionOnFocusProperty = DependencyProperty.Register("SelectionOnFocus", typeof(SelectionOnFocus), typeof(NumberBoxWPF), new PropertyMetadata(SelectionOnFocus.SelectAll, DefaultValue));
		public SelectionOnFocus SelectionOnFocus
		{
			get { return (SelectionOnFocus)GetValue(SelectionOnFocusProperty); }
			set { SetValue(SelectionOnFocusProperty, value); }
		}

		/// <summary>
		/// Setting 0 first makes the second assignment a real change whenever value is nonzero, so
		/// the box is refreshed even if DoubleVal already held that value. In Currency format the
		/// caret then moves one position right.
		/// </summary>
		public void PrepForEditing(double value)
		{
			DoubleVal = 0;
			DoubleVal = value;

			if (Format == NumberBoxFormat.Currency)
				_inputBase.SelectionStart++;
		}
	}
}
