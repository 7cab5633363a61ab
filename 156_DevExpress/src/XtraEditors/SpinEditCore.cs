/*
 * A button editor with a spin button that repeats while held. Pressing the spin button runs
 * TimerEventProcessor once at once and starts a timer that keeps calling it. Releasing the button,
 * or focus leaving the control, stops and resets the timer. The interval starts at 500 ms, drops
 * to a quarter on the second tick, and halves every speedTicks ticks after that. Dragging the
 * pointer off the pressed button pauses the repeats, and CtrlIncrement decides which Up and Down
 * key presses the editor takes.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;

namespace DevExpress.XtraEditors {
	[ToolboxItem(false)]
	public class SpinEditCore : DevExpress.XtraEditors.ButtonEdit {
		public SpinEditCore() : this(null) {}
		public SpinEditCore(PersistentSpinEditCore p) : base(p) { }		
		/// <summary>
		/// The spin half last seen under the mouse during a drag; a change restarts the
		/// acceleration.
		/// </summary>
		private int oldActiveSpinButton = -1;
		private Timer timer = new Timer();
		private long ticks;
		private int timerButton = -1;
		private bool pauseTimer = false;
		/// <summary>
		/// Number of ticks between halvings of the timer interval.
		/// </summary>
		private int speedTicks = 10;
		private int firstSpeed = 500;
		/// <summary>
		/// Resetting the count to 0 also restores the initial interval, so the acceleration starts
		/// over.
		/// </summary>
		protected long Ticks { set { this.ticks = value; if (ticks == 0) timer.Interval = firstSpeed; } }
		protected override void SetupDefaultProperties() {
			base.SetupDefaultProperties();
			Properties.UseCtrlIncrement = false;
		}
		/// <summary>
		/// Only the spin button starts repeating. It records which half is pressed, fires once
		/// straight away, then starts the timer.
		/// </summary>
		protected void buttonPressedHandler(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
			if(e.Button == Properties.SpinButtonIndex) {
				timerButton = (viewInfo as SpinEditViewInfo).ActiveSpinButton;
				this.TimerEventProcessor(this, EventArgs.Empty);
				timer.Start();
			}
		}
		protected void buttonReleasedHandler(object sender, DevExpress.XtraEditors.Controls.ButtonClickEventArgs e) {
			this.TimerStop();
		}
		protected override void InitializeComponent() {
			base.InitializeComponent ();
			timer.Tick += new EventHandler(this.TimerEventProcessor);
			timer.Interval = firstSpeed;
			Properties.buttonPressed += new ButtonPressedEventHandler(buttonPressedHandler);
			Properties.buttonReleased += new ButtonClickEventHandler(buttonReleasedHandler);
		}		
		protected override void CreateProperties() {
			this.PropertiesCore = new PersistentSpinEditCore();
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentSpinEdit Properties {
			get { return base.Properties as PersistentSpinEdit; }
			set { base.Properties = value; }
		}
		protected Keys lastKeyPressed;
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			lastKeyPressed = e.KeyCode;
			if(CtrlIncrement(e) >= 0) e.Handled = true;
		}
		/// <summary>
		/// Text-change events are blocked during the conversion, and the previous flag is restored
		/// so a nested call keeps the outer state.
		/// </summary>
		protected virtual void StoreValue(string text) {
			bool blockUpdate = blockEditorTextChangedEvent;
			blockEditorTextChangedEvent = true;
			SetEditValueCore(ConvertDisplayTextToEditValue(text), false);
			blockEditorTextChangedEvent = blockUpdate;
		}
		protected virtual bool IsIncorrectValue(string text) {
			return false;
		}
		/// <summary>
		/// A change is cancelled when IsIncorrectValue rejects the new text; the base test accepts
		/// everything.
		/// </summary>
		protected override void EditorValueChanging(object sender, ChangingEventArgs e) {			
			base.EditorValueChanging (sender, e);
			e.Cancel = IsIncorrectValue(e.NewValue as string);
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			// The timer keeps running while focus stays on a child of this control.
			if(!this.ContainsFocus)
				TimerStop();
		}
		/// <summary>
		/// Returns 1 for Up, 0 for Down and -1 otherwise. With UseCtrlIncrement on, Ctrl must be
		/// held, so a plain Up gives -1.
		/// </summary>
		protected int CtrlIncrement(KeyEventArgs e) {
			int res = -1;
			if(e.Control || !Properties.UseCtrlIncrement) {
				switch(e.KeyCode) {
					case Keys.Up: res = 1; break;
					case Keys.Down : res = 0; break;
				}
			}
			return res;
		}
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e)) return true;
			return CtrlIncrement(e) >= 0;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				SpinEditCoreViewInfo vi = viewInfo as SpinEditCoreViewInfo;
				if(vi != null && vi.Buttons != null) {
					// The pressed button is found as SpinButtonIndex plus ActiveSpinButton.
					// Repeats pause only while the timer is running and the pointer is outside
					// that button.
					int index = Properties.SpinButtonIndex + vi.ActiveSpinButton;
					if(index >= 0 && index < vi.Buttons.Length) {
						EditorButton button = vi.Buttons[index];
						if(timer.Enabled && !button.Bounds.Contains(e.X, e.Y))
							pauseTimer = true;
						else
							pauseTimer = false;
						RefreshViewInfo();				
						if(vi.ActiveSpinButton != oldActiveSpinButton) {
							this.Ticks = 0;
							oldActiveSpinButton = vi.ActiveSpinButton;
						}
					}
				}
			}
			base.OnMouseMove(e);
		}
		private void TimerStop() {
			timer.Stop(); this.Ticks = 0; timerButton = -1; pauseTimer = false;
		}
		/// <summary>
		/// Worked timing: the first call moves ticks from 0 to 1. The next tick sees 500 ms and
		/// ticks 1, and sets the interval to 125. Once ticks passes 10 it resets and the interval
		/// halves, 125 to 62 to 31, stopping at 1 because only values of 2 or more are halved.
		/// </summary>
		protected virtual void TimerEventProcessor(object sender, EventArgs e) {
			if(pauseTimer) return;
			if(timer.Interval == firstSpeed && ticks == 1)
				timer.Interval /= 4;
			++ticks;
			if(ticks > speedTicks) {
				ticks = 0;
				if(timer.Interval >= 2)
					timer.Interval /= 2;				
			}
		}
	}
}
