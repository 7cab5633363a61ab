/*
 * A spinner for lengths kept as integer internal units, parsed and formatted through a UnitConvert
 * whose output depends on DefaultUnits. Text typed without a unit gets the default unit appended
 * before parsing. Like the unit editor, it listens to a DistoConnection only while its inner text
 * field has focus. Readings are formatted and validated before they are assigned, and subscribers
 * learn whether a reading was accepted. When Multiple is set, the field shows a localized
 * placeholder until a spin, a wheel turn or a successful validation clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Core.UI;
using Core.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Speech;

namespace Sketch.UI.Controls
{
	/// <summary>
	/// SketchUnitSpinner provides a spinner control for unit based world coords.
	/// It will accept "5'-6 1/2""", "5' 6 1/2", or "5'-6-1/2"".
	/// </summary>
	public class SketchUnitSpinner : SpinnerBase
	{
		public delegate void ReceivedDistoMeasurementDelegate(bool valid);
		public event ReceivedDistoMeasurementDelegate ReceivedDistoMeasurementEvent = null;

		#region Construction and Destruction

		public SketchUnitSpinner()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();	
			
			LanguageReplacer.Replace(this);

			_field.GotFocus += new EventHandler(_field_GotFocus);
			_field.LostFocus += new EventHandler(_field_LostFocus);
			_field.MouseWheel += new MouseEventHandler(_field_MouseWheel);
			_btnDown.MouseDown += new MouseEventHandler(_button_MouseDown);
			_btnUp.MouseDown += new MouseEventHandler(_button_MouseDown);

			_convert.Rounding = UnitConvert.InchRoundingEnum.Sixteenth;
			_convert.ConvertUnits = SketchDimensionUnit.Foot | SketchDimensionUnit.Meter;

			// One inch in internal units; the DefaultUnits setter compares against this value to
			// detect an untouched step.
			Increment = (int)Core.Sys.Units.FromInches(1);
			Decrement = (int)Core.Sys.Units.FromInches(1);
		}

		/// <summary>
		/// Maximum is set to int.MaxValue, and the lower bound is left to the base class.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();

			_field.Multiline = false;
			_field.Size = new Size(118, 13);
			
			Maximum = int.MaxValue;
			
			this.Name = "SketchUnitSpinner";

			ResumeLayout(false);
			PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

			if (disposing)
			{
				if (_distoConnection != null && _addedConnectEvent)
				{
					_distoConnection.ReceivedMeasurementEvent -= new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
					_addedConnectEvent = false;
				}
				
				// These removals match the constructor's subscriptions, since the delegates
				// compare equal by target and method.
				_field.GotFocus -= new EventHandler(_field_GotFocus);
				_field.LostFocus -= new EventHandler(_field_LostFocus);
				_field.MouseWheel -= new MouseEventHandler(_field_MouseWheel);
				_btnDown.MouseDown -= new MouseEventHandler(_button_MouseDown);
				_btnUp.MouseDown -= new MouseEventHandler(_button_MouseDown);
			}
		}
		#endregion 

		#region Data Members

		[Browsable(false), DefaultValue(null)]
		public DistoConnection DistoConnection
		{ 
			get { return _distoConnection; }
			set { _distoConnection = value; }
		}

		[Category("Spinner"), DefaultValue(SketchDimensionUnit.Foot), Description("Sets the default units to use when none are specified. Defaults to SKT_DIM_FOOT.  Valid values are SKT_DIM_INCH, SKT_DIM_METER, and SKT_DIM_FOOT.")]
		public SketchDimensionUnit DefaultUnits
		{
			get { return _defaultUnits; }
			// Only Inch and Meter are kept as given; any other value falls back to Foot. Meter
			// also switches to tenths rounding and swaps a step still at one inch for 50, so a
			// custom step is kept.
			set
			{ 
				if (value == SketchDimensionUnit.Inch || value == SketchDimensionUnit.Meter)
				{
					if (value == SketchDimensionUnit.Meter)
					{
						_convert.MetricRounding = UnitConvert.MetricRoundingEnum.Tenths;
						if (Increment == (int)Core.Sys.Units.FromInches(1))
							Increment = 50;
						if (Decrement == (int)Core.Sys.Units.FromInches(1))
							Decrement = 50;
					}
					_defaultUnits = value;
				}
				else
					_defaultUnits = SketchDimensionUnit.Foot;
			}
		}

		[Browsable(false)]
		public SpeechInterface SpeechInterface
		{
			get { return _speechInterface; }
			set { _speechInterface = value; }
		}

		[Browsable(false)]
		public string TextValue
		{
			// When Multiple is set, this returns the field's current text instead of a formatted
			// value.
			get { return ConvertValueToText(Value); }
			
		}
		[Browsable(false)]
		public bool SpeechEnabled
		{
			get { return _speechEnabled; }
			set { _speechEnabled = value; }
		}

		[Browsable(false)]
		public bool Multiple
		{
			get { return _multiple; }
			set { _multiple = value; }
		}
		#endregion 

		#region Overrides

		private void ReceivedMeasurementEvent(object sender, DistoConnection.ConnectEventArgs e) 
		{ 
			if (InvokeRequired)
			{
				SetMeasurementCallback auxCallback = new SetMeasurementCallback(this.ReceivedMeasurementEvent);
				Invoke(auxCallback, new object[]{sender, e});
			}
			else
			{
				int measurement = e.Measurement;
				bool valid = false;

				// The reading is formatted in the current default units and then re-parsed. A
				// reading outside Minimum..Maximum therefore leaves Value unchanged and reports
				// false.
				string text = FormatValue(measurement);
				if (ValidateText(text))
				{
					Value = measurement;
					valid = true;

					ReadText();
				}
				if (ReceivedDistoMeasurementEvent != null) ReceivedDistoMeasurementEvent(valid);
			}
		}

		public void ReadText()
		{
			string buffer = ConvertValueToText(this.Value);
			// SVSFIsXML makes the speech engine treat the text as XML markup; nothing is spoken
			// unless an interface is set and SpeechEnabled is true.
			if (_speechInterface != null && _speechEnabled)
				_speechInterface.Speak(buffer, SpeechInterface.SpeechVoiceSpeakFlags.SVSFDefault | SpeechInterface.SpeechVoiceSpeakFlags.SVSFIsXML);
		}

		private void _field_GotFocus(object sender, EventArgs e)
		{
			if (_distoConnection != null && _addedConnectEvent == false)	
			{
				_distoConnection.ReceivedMeasurementEvent  += new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
				_distoConnection.CheckStatus();
				_addedConnectEvent = true;
			}

		}
		
		private void _field_LostFocus(object sender, EventArgs e)
		{
			if (_distoConnection != null && _addedConnectEvent)
			{
				_distoConnection.ReceivedMeasurementEvent -= new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
				_distoConnection.StopDisconnectionTimer();
				_addedConnectEvent = false;
			}
		}


		/// <summary>
		/// Adds the space, slash, period, comma and quote keys to the base set, so text such as 5'
		/// 6 1/2 or 2.5 can be typed.
		/// </summary>
		protected override bool IsValidCharacter(Keys key)
		{
			if (!base.IsValidCharacter(key))
				switch (key)
				{
					case Keys.Space:
					case Keys.OemQuestion:
					case Keys.Divide:
					case Keys.OemPeriod:
					case Keys.Decimal:
					case Keys.Oemcomma:
					case Keys.OemQuotes:
						return true;
					default:
						return false;
				}
			return true;
		}
		
		protected override string ConvertValueToText( double value)
		{
			if (_multiple == false)
				return FormatValue(value);
			return _field.Text;
		}

		/// <summary>
		/// Chooses the output format from the default unit, with feet and inches for Foot.
		/// </summary>
		private string FormatValue(double value)
		{
			UnitConvert.ConvertFormat format;

			switch (_defaultUnits)
			{
				case SketchDimensionUnit.Inch: format = UnitConvert.ConvertFormat.Inches; break;
				case SketchDimensionUnit.Meter: format = UnitConvert.ConvertFormat.Meters; break;
				case SketchDimensionUnit.Centimeters: format = UnitConvert.ConvertFormat.Centimeters; break;
				default: format = UnitConvert.ConvertFormat.FtInch; break;
			}
			return _convert.MakeString(value, format);
		}

		/// <summary>
		/// Parsing uses the same unit appending as ConvertTextToValue, so with Foot as the default,
		/// "5" is read as "5'". Any exception is treated as invalid input. A successful parse also
		/// clears the Multiple placeholder.
		/// </summary>
		protected override bool ValidateText(string text)
		{
			try
			{
				int measure = 0;
				double dbl = 0;
				CheckDefaultUnits(ref text, _defaultUnits);
				if (SketchDimensionUnit.Meter == _defaultUnits)
				{
					if (_convert.MakeMetricUnit(text, ref dbl))
					{
						// The cast drops any fraction of the metric result before the range check.
						measure = (int)dbl;
						if (measure >= Minimum && measure <= Maximum)
						{
							_multiple = false;
							return true;
						}
					}
				}
				else
					if (_convert.MakeUnit(text, ref measure))
					{
						// On the imperial path the out-of-range direction is recorded; the metric
						// path sets neither flag.
						if (measure < Minimum)
						{
							_valueLessThanMin = true;
							_valueExceedsMax = false;
						}
						else if (measure > Maximum)
						{
							_valueExceedsMax = true;
							_valueLessThanMin = false;
						}
						else
						{
							_valueExceedsMax = false;
							_valueLessThanMin = false;
							_multiple = false;
							return true;
						}
					}
			}
			catch (System.Exception)
			{
			}
			return false;
		}
		
		/// <summary>
		/// Chooses the unit suffix and parser exactly as ValidateText does, so both read the same
		/// text the same way.
		/// </summary>
		protected override double ConvertTextToValue( string text)
		{
			double value = 0;
			CheckDefaultUnits(ref text, _defaultUnits);
			if (SketchDimensionUnit.Meter == _defaultUnits)
				_convert.MakeMetricUnit(text, ref value);
			else
				_convert.MakeUnit(text, ref value);
			return value;
		}
		
		/// <summary>
		/// Rewrites the field on every paint, so displayed text always follows Value unless the
		/// placeholder is active.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (_multiple)
			{
				_field.Text = RC.GetStr("SKT_PROPERTIES_MULTIPLE");
			}
			else
			{
				_field.Text = TextValue;
			}
			base.OnPaint( e);
		}

		// handle calls to MakeMetricUnit or MakeUnit which specify the units in the text
		private static void CheckDefaultUnits(ref string buffer, SketchDimensionUnit defaultUnits)
		{
			// unless there is no input, or there is a unit in the string, add the default unit
			if (buffer.Length > 0 && buffer.IndexOf(',') == -1 && buffer.IndexOf('\'') == -1 && buffer.IndexOf('\"') == -1 && buffer.IndexOf('m') == -1)
				switch (defaultUnits)
				{
					// For example, with Meter "2.5" becomes "2.5 m", while "5'6" or "1,5" stays as
					// it is because a comma or any 'm' counts as a unit.
					case SketchDimensionUnit.Foot:
						buffer += '\'';
						break;
					case SketchDimensionUnit.Inch:
						buffer += '\"';
						break;
					case SketchDimensionUnit.Meter:
						buffer += " m";
						break;
				}
		}
		#endregion 

		#region Event Handlers

		private void _field_MouseWheel(object sender, MouseEventArgs e)
		{
			// Turning the wheel ends the placeholder; Invalidate makes OnPaint show the numeric
			// text again.
			_multiple = false;
			Invalidate();
		}

		private void _button_MouseDown(object sender, MouseEventArgs e)
		{
			// The spin buttons likewise clear the placeholder and repaint.
			_multiple = false;
			Invalidate();
		}
		#endregion 

		#region Data

		/// <summary>
		/// Shared by formatting and parsing; its rounding is set in the constructor and by
		/// DefaultUnits.
		/// </summary>
		UnitConvert	_convert = new UnitConvert();
		private SketchDimensionUnit _defaultUnits = SketchDimensionUnit.Foot;
		private DistoConnection _distoConnection;
		private bool _addedConnectEvent;
		private SpeechInterface _speechInterface;
		private bool _speechEnabled;
		/// <summary>
		/// Set from outside to show the mixed-values placeholder, and cleared by a successful
		/// validation, a spin or a wheel turn.
		/// </summary>
		bool _multiple;

		/// <summary>
		/// Matches the handler's signature so Invoke can call it back on the UI thread.
		/// </summary>
		private delegate void SetMeasurementCallback(object sender, DistoConnection.ConnectEventArgs e);
		
		#endregion 
	}
}
