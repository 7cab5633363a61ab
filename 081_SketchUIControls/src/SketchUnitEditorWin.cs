/*
 * A unit editor that takes readings from an optional DistoConnection only while it has focus.
 * Gaining focus subscribes to the connection's ReceivedMeasurementEvent and asks it to check
 * status. Losing focus or disposing unsubscribes, and losing focus also stops the disconnection
 * timer. _addedConnectEvent ensures the handler is attached at most once. A reading is marshalled
 * to the UI thread, stored in UnitValue, and then announced through ReceivedDistoMeasurementEvent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Core.UI;
using Core.Sys;
using Sketch.Sys;
using Core.UI.Extended;
using Speech;

namespace Sketch.UI.Controls
{
	public class SketchUnitEditorWin : UnitEditor
	{
		public delegate void ReceivedDistoMeasurementDelegate(bool valid);
		public event ReceivedDistoMeasurementDelegate ReceivedDistoMeasurementEvent = null;

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);

			if (disposing)
				if (_distoConnection != null && _addedConnectEvent)
				{
					// Removing with a fresh delegate works because delegates compare equal by
					// target and method.
					_distoConnection.ReceivedMeasurementEvent -= new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
					_addedConnectEvent = false;
				}
		}
		#region Data Members

		[Browsable(false), DefaultValue(null)]
		public DistoConnection DistoConnection
		{ 
			[CanBeNullAttribute]
			get { return _distoConnection; }
			[CanBeNullAttribute]
			set { _distoConnection = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public SpeechInterface SpeechInterface
		{
			[CanBeNullAttribute]
			get { return _speechInterface; }
			[CanBeNullAttribute]
			set { _speechInterface = value; }
		}
		#endregion 

		#region Overrides

		public void ReadText()
		{
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// The flag prevents a second subscription when focus returns without an intervening
			// loss of focus.
			if (_distoConnection != null && _addedConnectEvent == false)	
			{
				_distoConnection.ReceivedMeasurementEvent  += new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
				_distoConnection.CheckStatus();
				_addedConnectEvent = true;
			}
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			if (_distoConnection != null && _addedConnectEvent)
			{
				_distoConnection.ReceivedMeasurementEvent -= new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
				_distoConnection.StopDisconnectionTimer();
				_addedConnectEvent = false;
			}
		}

		private void ReceivedMeasurementEvent(object sender, DistoConnection.ConnectEventArgs e) 
		{ 
			// Readings can arrive on another thread; Invoke re-enters this method on the UI
			// thread, where the else branch runs.
			if (InvokeRequired)
			{
				SetMeasurementCallback auxCallback = new SetMeasurementCallback(this.ReceivedMeasurementEvent);
				Invoke(auxCallback,new object[]{ sender, e});	
			}
			else
			{
				this.UnitValue = e.Measurement;
				ReadText();
				// No range check happens here, so subscribers always receive true.
				if (ReceivedDistoMeasurementEvent != null) ReceivedDistoMeasurementEvent(true);
			}
		}
		#endregion 
			
		#region Construction and Destruction

		public SketchUnitEditorWin()
		{

		}
		#endregion
 
		#region Data

		private DistoConnection _distoConnection;
		/// <summary>
		/// True exactly while this control's handler is attached to _distoConnection.
		/// </summary>
		private bool _addedConnectEvent;
		private SpeechInterface _speechInterface;

		private delegate void SetMeasurementCallback(object sender, DistoConnection.ConnectEventArgs e);
		#endregion
	}
}
