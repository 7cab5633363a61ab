/*
 * Edits an angled-corner room with four wall-length spinners A to D plus a ceiling-height spinner,
 * placed in rows 0 to 4 of the base control's CustomRoot grid. Initialize hooks focus handlers and
 * calls InitFields, which sets units, limits and starting values. Focusing a spinner swaps the
 * illustration and may speak a tip. CommitChanges writes the values to LengthA to LengthD and
 * RoomHeight. DimRoomLShaped overrides the virtual InitializeComponent and SpinnerEnter and the
 * overridable InitFields to relabel and re-default the same five spinners.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Sketch.Interface;
using Sketch.Data.Res;

using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;
using Core.UI.Extended;

namespace Sketch.UI
{
	public partial class DimRoomAngled : BaseRoomControl
	{
		/// <summary>
		/// This method is virtual and is called from the constructor, so a derived override runs
		/// here, before any derived constructor body.
		/// </summary>
		protected virtual void InitializeComponent()
		{
			_lblHeight.Content = RC.GetStr("SKPROPDEF_CEILING_HEIGHT") + ":";
			_lblA.Content = RC.GetStr("A_OPPOSITE_LONGEST");
			_lblB.Content = RC.GetStr("B_WIDEST_WALL");
			_lblC.Content = RC.GetStr("C_LONGEST_WALL");
			_lblD.Content = RC.GetStr("D_OPPOSITE_WIDEST");

			this.CustomRoot.Children.Add(_lblA);
			Grid.SetColumn(_lblA, 0);
			Grid.SetRow(_lblA, 0);

			this.CustomRoot.Children.Add(_lblB);
			Grid.SetColumn(_lblB, 0);
			Grid.SetRow(_lblB, 1);

			this.CustomRoot.Children.Add(_lblC);
			Grid.SetColumn(_lblC, 0);
			Grid.SetRow(_lblC, 2);

			this.CustomRoot.Children.Add(_lblD);
			Grid.SetColumn(_lblD, 0);
			Grid.SetRow(_lblD, 3);

			this.CustomRoot.Children.Add(_lblHeight);
			Grid.SetColumn(_lblHeight, 0);
			Grid.SetRow(_lblHeight, 4);

			this.CustomRoot.Children.Add(_spA);
			Grid.SetColumn(_spA, 1);
			Grid.SetRow(_spA, 0);

			this.CustomRoot.Children.Add(_spB);
			Grid.SetColumn(_spB, 1);
			Grid.SetRow(_spB, 1);

			this.CustomRoot.Children.Add(_spC);
			Grid.SetColumn(_spC, 1);
			Grid.SetRow(_spC, 2);

			this.CustomRoot.Children.Add(_spD);
			Grid.SetColumn(_spD, 1);
			Grid.SetRow(_spD, 3);

			this.CustomRoot.Children.Add(_spHeight);
			Grid.SetColumn(_spHeight, 1);
			Grid.SetRow(_spHeight, 4);
		}

		public DimRoomAngled()
		{
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);
		}

		public override void Initialize(IHost host)
		{
			base.Initialize(host);

			// The handler is built from the virtual SpinnerEnter, so a derived override receives
			// these focus events.
			this._spA.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spB.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spC.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spD.GotFocus += new RoutedEventHandler(SpinnerEnter);
			this._spHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
			
			InitFields();
		}


		protected override void InitFields()
		{
			bool isMetric = _iHost.HasFeature(ClientFeature.Metric);

			DimDefs def = DimDefs.GetDimDef(isMetric);


			if (isMetric)
			{				
				this._spB.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spA.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spD.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spC.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
				this._spHeight.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
			}

			// The four wall spinners share one fixed range that does not depend on isMetric, and
			// only the height limits come from DimDefs.
			this._spA.Maximum = 152400d;
			this._spB.Maximum = 152400d;
			this._spC.Maximum = 152400d;
			this._spD.Maximum = 152400d;

			this._spA.Minimum = 1524d;
			this._spB.Minimum = 1524d;
			this._spC.Minimum = 1524d;
			this._spD.Minimum = 1524d;

			// Walls A and D start at one default and B and C at another. DimRoomLShaped replaces
			// these defaults after calling this method.
			this._spA.Value = 7620d;
			this._spB.Value = 15240d;
			this._spC.Value = 15240d;
			this._spD.Value = 7620d;

			this._spHeight.Value = def.DefaultCeilingHeight;
			this._spHeight.Maximum = def.MaxCeilingHeight;
			this._spHeight.Minimum = def.MinCeilingHeight;

			this._spA.SpeechInterface = this._speechInterface;
			this._spB.SpeechInterface = this._speechInterface;
			this._spC.SpeechInterface = this._speechInterface;
			this._spD.SpeechInterface = this._speechInterface;

			// Speech is left off on the base and on every spinner. This image stays on screen
			// until a spinner gains focus.
			this.EnableSpeech(false);
			this.SetImage("illus.anglecorner.png");
		}
	
		public override void EnableSpeech(bool enabled)
		{
			base.EnableSpeech(enabled);

			this._spB.SpeechEnabled = enabled;
			this._spA.SpeechEnabled = enabled;
			this._spD.SpeechEnabled = enabled;
			this._spC.SpeechEnabled = enabled;
			this._spHeight.SpeechEnabled = enabled;

		}
		
		public override void CommitChanges()
		{
			// The values are copied before base.CommitChanges so the new lengths and height are in
			// place when it runs.
			this.LengthA = _spA.Value;
			this.LengthB = _spB.Value;
			this.LengthC = _spC.Value;
			this.LengthD = _spD.Value;
			this.RoomHeight = _spHeight.Value;

			base.CommitChanges();
		}

		public override void CleanUp()
		{
			// The null checks make a repeated call skip spinners that are already cleared. The
			// newly built delegate removes the old one because delegates compare by target and
			// method.
			if(_spA!=null)
			{
				this._spA.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spA = null;
			}
			if(_spB!=null)
			{
				this._spB.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spB = null;
			}
			if(_spC!=null)
			{
				this._spC.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spC = null;
			}
			if(_spD!=null)
			{
				this._spD.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spD = null;
			}
			if(_spHeight!=null)
			{
				this._spHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
				_spHeight = null;
			}
			base.CleanUp();
		}

		protected virtual void SpinnerEnter(object sender, RoutedEventArgs e) 
		{
			// If the sender matches no spinner, the tip stays empty and the image is unchanged.
			string tip = "";

			if (sender == _spA)
			{
				tip = RC.GetStr("SKPROPDEF_OPPOSITE_LONGEST");
				SetImage("illus.anglecorner_opplong.png");
			}
			else if (sender == _spB)
			{
				tip = RC.GetStr("SKPROPDEF_WIDEST_WALL");
				SetImage("illus.anglecorner_wide.png");
			}
			else if (sender == _spC)
			{
				tip = RC.GetStr("SKPROPDEF_LONGEST_WALL");
				SetImage("illus.anglecorner_long.png");
			}
			else if (sender == _spD)
			{
				tip = RC.GetStr("SKPROPDEF_OPPOSITE_WIDEST");
				SetImage("illus.anglecorner_oppWide.png");
			}
			else if (sender == _spHeight)
			{
				tip = RC.GetStr("SKPROPDEF_CEILING_HEIGHT");
				SetImage("illus.anglecorner_height.png");
			}

			if (_speechInterface != null && _speechEnabled)
			{
				_speechInterface.Speak(tip, Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
			}
		}


		public override bool SetFieldFocus(string propName)
		{
			bool retVal = false;

			// Wall fields are matched by the literal names A to D, while height uses the HEIGHT
			// constant. Any other name returns false without moving focus.
			if (propName == "A")
			{
				this._spA.Focus();
				retVal = true;
			}
			else if (propName == "B")
			{
				this._spB.Focus();
				retVal = true;
			}
			else if (propName == "C")
			{
				this._spC.Focus();
				retVal = true;
			}
			else if (propName == "D")
			{
				this._spD.Focus();
				retVal = true;
			}
			else if (propName == HEIGHT)
			{
				this._spHeight.Focus();
				retVal = true;
			}

			return retVal;
		}
	}
}
