/*
 * Edits a room's length, width and height with three spinners, placed with their labels in rows 0
 * to 2 of the base control's CustomRoot grid. Initialize hooks focus events and then runs
 * InitFields, which picks units and limits from the host's metric feature. Focusing a spinner
 * swaps the illustration and, when speech is on, speaks the field name. CommitChanges copies the
 * spinner values into the room properties, and CleanUp detaches the handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using Sketch.Interface;
using Sketch.Data.Res;

using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;
using Core.UI.Extended;


namespace Sketch.UI
{
	public partial class DimRoom : BaseRoomControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Column 0 holds the labels and column 1 the spinners, and each label shares a row index
		/// with its spinner.
		/// </summary>
		private void InitializeComponent()
		{
			_lblHeight.Content = RC.GetStr(HEIGHT) + ":";

			this.CustomRoot.Children.Add(_lblLength);
			Grid.SetColumn(_lblLength, 0);
			Grid.SetRow(_lblLength, 0);

			this.CustomRoot.Children.Add(_lblWidth);
			Grid.SetColumn(_lblWidth, 0);
			Grid.SetRow(_lblWidth, 1);

			this.CustomRoot.Children.Add(_lblHeight);
			Grid.SetColumn(_lblHeight, 0);
			Grid.SetRow(_lblHeight, 2);

			this.CustomRoot.Children.Add(_spLength);
			Grid.SetColumn(_spLength, 1);
			Grid.SetRow(_spLength, 0);

			this.CustomRoot.Children.Add(_spWidth);
			Grid.SetColumn(_spWidth, 1);
			Grid.SetRow(_spWidth, 1);

			this.CustomRoot.Children.Add(_spHeight);
			Grid.SetColumn(_spHeight, 1);
			Grid.SetRow(_spHeight, 2);
		}

		public DimRoom()
		{
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);
		}

		public override void Initialize(IHost host)
		{
			base.Initialize(host);

			this._spLength.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);

		    // InitFields runs last, after the base setup, and reads _iHost and _speechInterface.
		    InitFields();
		}


		protected override void InitFields()
		{
			bool isMetric = _iHost.HasFeature(ClientFeature.Metric);

			DimDefs def = DimDefs.GetDimDef(isMetric);

			// Without the metric feature the spinners keep their existing unit, and the numeric
			// limits below are set the same way in both cases.
			if (isMetric)
			{
				this._spHeight.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spLength.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spWidth.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
			}

			this._spHeight.Maximum = def.MaxCeilingHeight;
			this._spHeight.Minimum = def.MinCeilingHeight;

			this._spLength.Maximum = 152400d;
			this._spLength.Minimum = 1524d;

			this._spHeight.SpeechInterface = this._speechInterface;
			this._spLength.SpeechInterface = this._speechInterface;	
			this._spWidth.SpeechInterface = this._speechInterface;

			// Speech starts switched off on the base and on every spinner until a caller enables
			// it.
			this.EnableSpeech(false);
			this.SetImage("illus.propcf.jpg");
		}

		public override void EnableSpeech(bool enabled)
		{
			base.EnableSpeech(enabled);

			this._spHeight.SpeechEnabled = enabled;
			this._spLength.SpeechEnabled = enabled;
			this._spWidth.SpeechEnabled = enabled;
		}


		public override bool SetFieldFocus(string propName)
		{
			bool retVal = false;

			if (propName == LENGTH)
			{
				this._spLength.Focus();
				retVal = true;
			}
			else if (propName == WIDTH)
			{
				this._spWidth.Focus();
				retVal = true;
			}
			else if (propName == HEIGHT)
			{
				this._spHeight.Focus();
				retVal = true;
			}

			return retVal;
		}

		public override void CommitChanges()
		{
			// The values are copied before base.CommitChanges so they are in place when it runs.
			this.RoomLength = _spLength.Value;
			this.RoomWidth = _spWidth.Value;
			this.RoomHeight = _spHeight.Value;

			base.CommitChanges();
		}

		public override void CleanUp()
		{
			// Each field is nulled after detaching, so a second CleanUp call skips it. Removing a
			// newly built delegate works because delegates compare by target and method.
			if (_spLength != null)
			{
				this._spLength.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spLength = null;
			}
			if (_spWidth != null)
			{
				this._spWidth.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spWidth = null;
			}
			if (_spHeight != null)
			{
				this._spHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spHeight = null;
			}
			base.CleanUp();
		}

		private void SpinnerEnter(object sender, RoutedEventArgs e)
		{
			string tip = "";

			if (sender == _spLength)
			{
				tip = RC.GetStr(LENGTH);
				SetImage("illus.propcf3.jpg");
			}
			else if (sender == _spWidth)
			{
				tip = RC.GetStr(WIDTH);
				SetImage("illus.propcf4.jpg");
			}
			else if (sender == _spHeight)
			{
				tip = RC.GetStr(HEIGHT);
				SetImage("illus.propcf0.jpg");
			}
			else
			{
                // Any other sender falls back to the default illustration and leaves the spoken
                // tip empty.
                SetImage("illus.propcf.jpg");
			}

			if (_speechInterface != null && _speechEnabled)
			{
                _speechInterface.Speak(tip, Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
			}
		}
	}
}
