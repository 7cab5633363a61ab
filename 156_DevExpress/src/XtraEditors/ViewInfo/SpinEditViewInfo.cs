/*
 * Lays out a spin editor's buttons. The button at SpinButtonIndex is replaced by two half-size
 * clones, either stacked or side by side. The split also records where the pair starts, so the
 * active spin half can be reported, and keeps a one-pixel middle-line rectangle when a gap is left
 * between the halves. GetButtonsNumber counts the extra button the split adds.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.ComponentModel;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.ViewInfo {
	public class SpinEditCoreViewInfo : ButtonEditViewInfo { 
		/// <summary>
		/// The order number of the first half of the spin pair, or -1 while no split has happened.
		/// The second half is always the next entry.
		/// </summary>
		private int firstSpinButton = -1;
		private Rectangle middleLine;
		protected override void OffsetCore(int x, int y) {
			base.OffsetCore (x, y);
			middleLine.Offset(x, y);
		}
		public Rectangle MiddleLine {
			get { return middleLine; }
		}
		/// <summary>
		/// Returns 0 for the first half (down or left), 1 for the second half (up or right), and -1
		/// when neither is active. A manually pressed button takes precedence and is converted to
		/// an offset within the pair.
		/// </summary>
		public int ActiveSpinButton {
			get {
				if (firstSpinButton != -1) {
				  if(this.ManualPressedButton >= 0) return this.ManualPressedButton - firstSpinButton;
					if (Buttons[firstSpinButton].State != ButtonStates.None)
						return 0;
					else if (Buttons[firstSpinButton+1].State != ButtonStates.None)
						return 1;
				}
				return -1;
			}
		}

		public SpinEditCoreViewInfo(PersistentBaseEdit persist) : base(persist) {
		}

		protected override int AddButton(EditorButton button, Point mousePos, MouseButtons mouseButtons, int realNum, int orderNum) {
			int currentOrderNum = orderNum;
			// Only the configured spin button is split; any other button is passed to the base
			// unchanged. The changes to each clone are bracketed by BeginUpdates and EndUpdates.
			if (((PersistentSpinEdit)Persistent).SpinButtonIndex == realNum) {
				EditorButton buttonA = ((System.ICloneable)button).Clone() as EditorButton;
				EditorButton buttonB = ((System.ICloneable)button).Clone() as EditorButton;
				buttonA.BeginUpdates();
				buttonB.BeginUpdates();
				middleLine = Rectangle.Empty;
				switch (((PersistentSpinEdit)Persistent).SpinStyle) {
					// Despite the style name, this case stacks the halves. The up half takes the
					// top half of the bounds and the down half the bottom half. Example: height 21
					// gives halves of 10, so rows 10 to 11 remain as a one-pixel gap and a middle
					// line. Height 20 leaves no gap and no line.
					case SpinStyles.Horizontal :
						buttonB.AutoWidth = false;
						buttonB.Bounds = new Rectangle(button.Bounds.Left, button.Bounds.Top, button.Bounds.Width, button.Bounds.Height / 2);
						buttonB.Caption = string.Empty;
						buttonB.Kind = ButtonPredefines.SpinUp;
						buttonB.GlyphAlignment = HorizontalAlignment.Center;
						buttonA.AutoWidth = false;
						buttonA.Bounds = new Rectangle(button.Bounds.Left, button.Bounds.Bottom - button.Bounds.Height / 2, button.Bounds.Width, button.Bounds.Height / 2);
						buttonA.Caption = string.Empty;
						buttonA.Kind = ButtonPredefines.SpinDown;
						buttonA.GlyphAlignment = HorizontalAlignment.Center;
						// Arrow-key shortcuts are assigned to the halves, with Control added when
						// UseCtrlIncrement is set.
						buttonB.Shortcut = new KeyShortcut(Keys.Up | (((PersistentSpinEdit)Persistent).UseCtrlIncrement ? Keys.Control : Keys.None));
						buttonA.Shortcut = new KeyShortcut(Keys.Down | (((PersistentSpinEdit)Persistent).UseCtrlIncrement ? Keys.Control : Keys.None));
						if (buttonA.Bounds.Top - buttonB.Bounds.Bottom >= 1) {
							middleLine = new Rectangle(button.Bounds.Left, buttonB.Bounds.Bottom, button.Bounds.Width, 1);
						}
						break;
					case SpinStyles.Vertical:
						// Places the halves side by side: left half SpinLeft, right half
						// SpinRight. Example: width 17 gives halves of 8 with a one-pixel gap at x
						// + 8, which becomes the vertical middle line.
						buttonA.Bounds = new Rectangle(button.Bounds.Left, button.Bounds.Top, button.Bounds.Width / 2, button.Bounds.Height);
						buttonA.Caption = string.Empty;
						buttonA.Kind = ButtonPredefines.SpinLeft;
						buttonA.GlyphAlignment = HorizontalAlignment.Center;
						buttonA.AutoWidth = false;
						buttonB.Bounds = new Rectangle(button.Bounds.Right - button.Bounds.Width / 2, button.Bounds.Top, button.Bounds.Width / 2, button.Bounds.Height);
						buttonB.Caption = string.Empty;
						buttonB.Kind = ButtonPredefines.SpinRight;
						buttonB.GlyphAlignment = HorizontalAlignment.Center;
						buttonB.AutoWidth = false;
						buttonA.Shortcut = new KeyShortcut(Keys.Left | (((PersistentSpinEdit)Persistent).UseCtrlIncrement ? Keys.Control : Keys.None));
						buttonB.Shortcut = new KeyShortcut(Keys.Right | (((PersistentSpinEdit)Persistent).UseCtrlIncrement ? Keys.Control : Keys.None));
						if (buttonB.Bounds.Left - buttonA.Bounds.Right >= 1) {
							middleLine = new Rectangle(buttonA.Bounds.Right, button.Bounds.Top, 1, button.Bounds.Height);
						}
						break;
				}
				buttonA.EndUpdates();
				buttonB.EndUpdates();
				// Recorded before adding, so the first half sits at this order number. The second
				// half is added at the number returned for the first.
				firstSpinButton = orderNum;
				orderNum = base.AddButton(buttonA, mousePos, mouseButtons, realNum, orderNum);
				currentOrderNum = base.AddButton(buttonB, mousePos, mouseButtons, realNum, orderNum);				
			}
			else
				currentOrderNum = base.AddButton(button, mousePos, mouseButtons, realNum, orderNum);
			return currentOrderNum;
		}
		/// <summary>
		/// One button becomes two, so the count grows by one when any button exists and a spin
		/// index is configured.
		/// </summary>
		protected override int GetButtonsNumber() {
			int result = base.GetButtonsNumber();
			if (result > 0 && ((PersistentSpinEdit)Persistent).SpinButtonIndex >= 0)
				result++;
			return result;
		}
	}

		
	public class SpinEditViewInfo : SpinEditCoreViewInfo { 
		public SpinEditViewInfo(PersistentBaseEdit persist) : base(persist) {
		}
	}
	
}
