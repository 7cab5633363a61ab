/*
 * Reuses the angled-room editor for an L-shaped room. It keeps the five spinners, focus wiring,
 * commit and clean-up, and changes only the labels, starting values, illustrations and spoken
 * tips.
 */
using System.Windows;
using System.Windows.Controls;

using Sketch.Interface;
using Sketch.Data.Res;

using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;
using Core.UI.Extended;

namespace Sketch.UI
{
    public class DimRoomLShaped : DimRoomAngled
    {
		/// <summary>
		/// This runs from the base constructor. It lays out the grid through the base method first,
		/// then overwrites the label texts.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();
		    _lblHeight.Content = RC.GetStr("SKPROPDEF_CEILING_HEIGHT") + ":";
		    _lblA.Content = RC.GetStr("A") + ":";
		    _lblB.Content = RC.GetStr("B") + ":";
		    _lblC.Content = RC.GetStr("C") + ":";
		    _lblD.Content = RC.GetStr("D") + ":";
		}

		protected override void InitFields()
		{
			// The base sets units, limits and its own defaults first, so the values and image set
			// after it take effect.
			base.InitFields();
			this._spA.Value = 15240d;
			this._spB.Value = 7620d;
			this._spC.Value = 7620d;
			this._spD.Value = 7620d;
			SetImage("illus.l_shape_rm.jpg");
		}

		/// <summary>
		/// This replaces the base handler completely, and the subscription made in the base
		/// Initialize reaches it through virtual dispatch.
		/// </summary>
		protected override void SpinnerEnter(object sender, RoutedEventArgs e)
		{
			string tip = "";

			if (sender == _spA)
			{
				tip = RC.GetStr("SKPROPDEF_A");
				SetImage("illus.l_shape_rm_A.png");
			}
			else if (sender == _spB)
			{
				tip = RC.GetStr("SKPROPDEF_B");
				SetImage("illus.l_shape_rm_B.png");
			}
			else if (sender == _spC)
			{
				tip = RC.GetStr("SKPROPDEF_C");
				SetImage("illus.l_shape_rm_C.png");
			}
			else if (sender == _spD)
			{
				tip = RC.GetStr("SKPROPDEF_D");
				SetImage("illus.l_shape_rm_D.png");
			}
			else if (sender == _spHeight)
			{
				tip = RC.GetStr("SKPROPDEF_CEILING_HEIGHT");
				SetImage("illus.l_shape_rm_hieght.png");
			}

			if (_speechInterface != null && _speechEnabled)
			{
				_speechInterface.Speak(tip, Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
			}
		}
    }
}
