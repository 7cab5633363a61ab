/*
 * Runs a four-function calculator inside a popup. Mouse clicks and keys are mapped to button
 * types, drawn pressed or released, and passed to DoClick, which holds the arithmetic state: a
 * running result, the value on display, the operand text being typed, a pending operator and a
 * status. Every change to the display goes through SetDisplayText, which writes the operand text
 * into the owning editor. ShowPopup seeds result and display from the editor's text. Each accepted
 * click ends with an overflow check that can switch to the error status, where only Clear is
 * accepted.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	public class CalcPopup : CalcDecorator {
		/// <summary>
		/// First means the next digit starts a fresh operand and an operator only replaces the
		/// pending one. Valid means an operand is being typed, so the next operator computes. Error
		/// blocks every button except Clear.
		/// </summary>
		protected enum Status {
			First,
			Valid,
			Error
		};
		/// <summary>
		/// Mouse and keyboard presses are tracked separately so that releasing one input doesn't
		/// draw up a button the other still holds down.
		/// </summary>
		CalcDecorator.ButtonType	mousePushedButton;
		CalcDecorator.ButtonType	keyPushedButton;
		CalcDecorator.ButtonType	focusButton;
		/// <summary>
		/// Pending binary operator. Equal stands for none pending, so the next = just copies the
		/// display into result.
		/// </summary>
		CalcDecorator.ButtonType	keyOperator;
		CalcPopup.Status		status;
		/// <summary>
		/// result is the left operand and the final answer, displayValue is the number on screen,
		/// and operand is the text of that number as typed or formatted.
		/// </summary>
		double						result;
		double						displayValue;
		double						memory;
		string						operand;
		public CalcPopup(PopupBase be) : base(be) {
		}
		/// <summary>
		/// Resets to a blank calculator with no pending operator and subscribes to property
		/// changes; Dispose removes that subscription.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			mousePushedButton = CalcDecorator.ButtonType.None;
			keyPushedButton = CalcDecorator.ButtonType.None;
			focusButton = CalcDecorator.ButtonType.None;
			keyOperator = CalcDecorator.ButtonType.Equal;
			status = CalcPopup.Status.First;
			memory = 0;
			operand = "0";
			this.Properties.iChanged += new PropertiesChangedEventHandler(PropertiesChanged);
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing) {
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in InitializeComponent.
				this.Properties.iChanged -= new PropertiesChangedEventHandler(PropertiesChanged);
			}
		}
		public override void ShowPopup() {
			if(this.Properties != null) { 
				try {
					// Any failure to parse the editor text lands in the catch, and the calculator
					// starts from 0.
					result = toDouble(this.editor.Text);
					displayValue = result;
				}
				catch {
					result = displayValue = 0;
				}
			}
			base.ShowPopup();
		}
		// Event overrides
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseDown(e);
			RefreshParentsTitle();
			// Only the left button presses calculator buttons; the title refresh above runs for
			// every button.
			if((e.Button & System.Windows.Forms.MouseButtons.Left) == 0) { return; }
			System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
			CalcDecorator.ButtonType bt = MouseHitTest(pt);
			if(bt != CalcDecorator.ButtonType.None) {
				mousePushedButton = bt;
				DrawPushed(mousePushedButton, true);
			}
		}
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseMove(e);
			System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
			CalcDecorator.ButtonType bt = MouseHitTest(pt);
			if(focusButton != bt) {
				OnChangeMouseFocus(bt);
				focusButton = bt;
			}
		}
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseUp(e);
			System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
			if(mousePushedButton != CalcDecorator.ButtonType.None) {
				// Leaves the button drawn pressed if the keyboard holds the same one down.
				if(mousePushedButton != keyPushedButton) 
					DrawPushed(mousePushedButton, false);
				// A click counts only if the pointer is released over the button it went down on,
				// so dragging off cancels it.
				if(MouseHitTest(pt) == mousePushedButton) DoClick(mousePushedButton);
				mousePushedButton = CalcDecorator.ButtonType.None;
			}
		}
		protected override void OnMouseLeave(System.EventArgs e) {
			OnChangeMouseFocus(CalcDecorator.ButtonType.None);
			focusButton = CalcDecorator.ButtonType.None;
		}
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
			CalcDecorator.ButtonType bt = ButtonByKey(e.KeyCode, e.Shift, e.Control);
			// Marks the key handled only when it maps to a button, so other keys reach the editor.
			e.Handled = !(bt == CalcDecorator.ButtonType.None);
			// Auto-repeat of a held key yields the same button and is ignored until OnKeyUp clears
			// keyPushedButton.
			if(bt == this.keyPushedButton) return;
			if(bt != CalcDecorator.ButtonType.None) {
				ReleaseKeyButton();
				this.keyPushedButton = bt;
				if(this.Properties.ButtonStyle == CalcButtonStyle.Flat)
					this.buttons[(byte)this.keyPushedButton].focused = true;
				DrawPushed(this.keyPushedButton, true);
				DoClick(this.keyPushedButton);
			}
		}
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e) {
			base.OnKeyUp(e);
			if(keyPushedButton != CalcDecorator.ButtonType.None) {
				// Draws the button up unless the mouse also holds it and is hovering over it.
				if((mousePushedButton != keyPushedButton) || (mousePushedButton != focusButton)) {
					if((this.Properties.ButtonStyle == CalcButtonStyle.Flat) && (this.keyPushedButton != this.focusButton))
						this.buttons[(byte)this.keyPushedButton].focused = false;
					DrawPushed(keyPushedButton, false);
				}
				keyPushedButton = CalcDecorator.ButtonType.None;
			}
		}
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
			// A character such as '+' can map to the same button KeyDown already pressed for the
			// numeric-pad key. The equality check below then skips it, so one keystroke isn't
			// entered twice.
			e.Handled = false;
			CalcDecorator.ButtonType bt = ButtonByKey(e.KeyChar);
			if(bt == this.keyPushedButton) return;
			if(bt != CalcDecorator.ButtonType.None) {
				ReleaseKeyButton();
				this.keyPushedButton = bt;
				if(this.Properties.ButtonStyle == CalcButtonStyle.Flat)
					this.buttons[(byte)this.keyPushedButton].focused = true;
				DrawPushed(this.keyPushedButton, true);
				DoClick(this.keyPushedButton);
			}
		}
		protected override void OnResize(System.EventArgs e) {
			base.OnResize(e);
			if(buttons != null) MapButtons();
		}
		CalcDecorator.ButtonType MouseHitTest(System.Drawing.Point pt) {
			// Scans the first 27 entries of buttons and returns the type stored in the userData of
			// the first one whose place contains the point, or None.
			for(int i = 0; i < 27; i++) {
				if(buttons[i].place.Contains(pt))
					return (CalcDecorator.ButtonType)buttons[i].userData;
			}
			return CalcDecorator.ButtonType.None;
		}
		void DoClick(CalcDecorator.ButtonType pushedButton) {
			// In the error state every button except Clear is ignored.
			if((status == CalcPopup.Status.Error) && (pushedButton != CalcDecorator.ButtonType.Clear))
				return;
			if(IsNumber(pushedButton)) {
				CheckFirst();
				// Caps the text at Precision characters, counting sign and separator. With
				// Precision 3 and operand "123", no further digit is added.
				if(operand.Length > (Properties.Precision-1)) return;
				// Replaces a lone zero, so typing 5 after 0 gives "5" rather than "05".
				if(operand == "0") operand = String.Empty;
				operand += buttons[(byte)pushedButton].caption;
				// convert is false, so the exact typed text stays on screen while displayValue
				// takes its parsed number.
				SetDisplayText(toDouble(operand), false);
				return;
			}
			switch(pushedButton) {
				case CalcDecorator.ButtonType.Decimal:
					EnterDecimal();
					SetDisplayText(toDouble(operand), false);
					break;
				case CalcDecorator.ButtonType.Percent:
					if(status == CalcPopup.Status.Valid) {
						status = CalcPopup.Status.First;
						// Turns the display into a percentage of the left operand: with result 200
						// and display 10, the display becomes 20.
						displayValue *= result/100;
						SetDisplayText(displayValue, true);
					}
					break;
				case CalcDecorator.ButtonType.Equal:
					// Applies the pending operator to result and the display, so 2 + 3 = gives
					// result 5. With no operator pending, result just takes the display.
					switch(keyOperator) {
						case CalcDecorator.ButtonType.Add:
							result += displayValue;
							break;
						case CalcDecorator.ButtonType.Sub:
							result -= displayValue;
							break;
						case CalcDecorator.ButtonType.Mul:
							result *= displayValue;
							break;
						case CalcDecorator.ButtonType.Div:
							// Division by zero enters the error state and returns before the
							// overflow check.
							if(displayValue == 0) {
								Error();
								return;
							}
							result /= displayValue;
							break;
						case CalcDecorator.ButtonType.Equal:
							result = displayValue;
							break;
					}
					keyOperator = CalcDecorator.ButtonType.Equal;
					status = CalcPopup.Status.First;
					SetDisplayText(result, true);
					break;
				case CalcDecorator.ButtonType.Div:
				case CalcDecorator.ButtonType.Mul:
				case CalcDecorator.ButtonType.Sub:
				case CalcDecorator.ButtonType.Add:
					// When an operand has just been typed, the pending operation runs first so
					// that chains work: for 2 + 3 +, the second + shows 5. When the status is
					// First, the operator only replaces the pending one, so 2 + * 3 = gives 6.
					if(status == CalcPopup.Status.Valid) {
						status = CalcPopup.Status.First;
						switch(keyOperator) {
							case CalcDecorator.ButtonType.Add:
								SetDisplayText(result + displayValue, true);
								break;
							case CalcDecorator.ButtonType.Sub:
								SetDisplayText(result - displayValue, true);
								break;
							case CalcDecorator.ButtonType.Mul:
								SetDisplayText(result*displayValue, true);
								break;
							case CalcDecorator.ButtonType.Div:
								if(displayValue == 0) 
									Error();
								else
									SetDisplayText(result/displayValue, true);
								break;
						}
						// SetDisplayText has just put the computed value into displayValue, so
						// this carries it over as the new left operand.
						result = displayValue;
					}
					keyOperator = pushedButton;
					break;
				case CalcDecorator.ButtonType.Sqrt:
					if(displayValue < 0)
						Error();
					else {
						status = CalcPopup.Status.First;
						SetDisplayText(Math.Sqrt(displayValue), true);
						// With an operator pending, Valid lets the next operator or = use the new
						// value; otherwise result follows the display.
						if(keyOperator != CalcDecorator.ButtonType.Equal)
							status = CalcPopup.Status.Valid;
						else
							result = displayValue;
					}
					break;
				case CalcDecorator.ButtonType.Fract:
					// Taking the reciprocal of zero enters the error state; otherwise the same
					// pending-operator rule as for Sqrt applies.
					if(displayValue == 0) 
						Error();
					else {
						status = CalcPopup.Status.First;
						SetDisplayText(1/displayValue, true);
						if(keyOperator != CalcDecorator.ButtonType.Equal)
							status = CalcPopup.Status.Valid;
						else
							result = displayValue;
					}
					break;
				case CalcDecorator.ButtonType.Sign:
					// Without a pending operator, result mirrors the sign change so that a
					// following = keeps it.
					if(keyOperator == CalcDecorator.ButtonType.Equal)
						result = -displayValue;
					SetDisplayText(-displayValue, true);
					break;
				case CalcDecorator.ButtonType.Back:
					CheckFirst();
					int operandLength = operand.Length;
					// A single character, or a minus sign with one digit, falls back to "0": "-5"
					// becomes "0", and "12" becomes "1".
					if((operandLength == 1) || (operandLength == 2) && (operand[0] == '-')) 
						operand = "0";
					else
						operand = operand.Remove(operandLength-1,1);
					SetEditingText(operand);
					displayValue = toDouble(operand);
					if(keyOperator == CalcDecorator.ButtonType.Equal)
						result = displayValue;
					break;
				case CalcDecorator.ButtonType.Cancel:
					// Clears only the current entry; result and the pending operator survive,
					// unlike Clear below.
					status = CalcPopup.Status.First;
					SetDisplayText(0, true);
					break;
				case CalcDecorator.ButtonType.Clear:
					status = CalcPopup.Status.First;
					keyOperator = CalcDecorator.ButtonType.Equal;
					operand = "0";
					result = 0;
					SetDisplayText(result, true);
					break;
				case CalcDecorator.ButtonType.MC:
					memory = 0;
					OnMemoryChanged();
					break;
				case CalcDecorator.ButtonType.MR:
					status = CalcPopup.Status.First;
					SetDisplayText(memory, true);
					break;
				case CalcDecorator.ButtonType.MS:
					status = CalcPopup.Status.First;
					memory = displayValue;
					OnMemoryChanged();
					break;
				case CalcDecorator.ButtonType.MAdd:
					status = CalcPopup.Status.First;
					memory += displayValue;
					OnMemoryChanged();
					break;
			}
			// Runs after every accepted button, so any display value at or beyond the range of
			// double, including infinity, switches to the error state.
			CheckForOverflow();
		}
		/// <summary>
		/// In Flat style, the hovered button is highlighted and the previous one unhighlighted
		/// unless the keyboard holds it. In other styles only a mouse-held button is redrawn: up
		/// when the pointer leaves it, pressed again when it returns.
		/// </summary>
		void OnChangeMouseFocus(CalcDecorator.ButtonType newFocus) {
			if(this.Properties.ButtonStyle == CalcButtonStyle.Flat) {
				if((this.focusButton != CalcDecorator.ButtonType.None) && (this.focusButton != this.keyPushedButton)) {
					this.buttons[(byte)this.focusButton].focused = false;
					DrawPushed(this.focusButton, false);
				}
				if(newFocus != CalcDecorator.ButtonType.None) {
					this.buttons[(byte)newFocus].focused = true;
					if((newFocus == this.keyPushedButton) || (newFocus == this.mousePushedButton)) 
						DrawPushed(newFocus, true);
					else 	DrawPushed(newFocus, false);
				}
			} else 	if((this.mousePushedButton != CalcDecorator.ButtonType.None) && (this.mousePushedButton != this.keyPushedButton)) {
				if(this.mousePushedButton == this.focusButton) 
					DrawPushed(this.mousePushedButton, false);
				else 	if(this.mousePushedButton == newFocus) DrawPushed(this.mousePushedButton, true);
			}
		}
		void OnMemoryChanged() {
			// Shows "M" only while memory is non-zero. Only the inset area of that indicator is
			// invalidated, and Update repaints it at once.
			btnMem.caption = (memory != 0) ? "M" : String.Empty;
			using(System.Drawing.Region rgn = new System.Drawing.Region(System.Drawing.Rectangle.Inflate(btnMem.place, -1, -1))) {
				Invalidate(rgn);
				Update();
			}
		}
		/// <summary>
		/// Draws up and forgets a key-held button, so a new key press doesn't leave two buttons
		/// drawn pressed.
		/// </summary>
		void ReleaseKeyButton() {
			if(this.keyPushedButton != CalcDecorator.ButtonType.None) {
				if(this.Properties.ButtonStyle == CalcButtonStyle.Flat)
					this.buttons[(byte)this.keyPushedButton].focused = false;
				DrawPushed(this.keyPushedButton, false);
				this.keyPushedButton = CalcDecorator.ButtonType.None;
			}
		}
		void EnterDecimal() {
			CheckFirst();
			if(operand.Length > (Properties.Precision-1)) return;
			// Adds the separator only once; a second decimal press changes nothing.
			if(operand.IndexOf(CalcEdit.CharSeparator) == -1)
				operand += CalcEdit.CharSeparator.ToString();
		}
		void SetDisplayText(double val, bool convert) {
			displayValue = val;
			// With convert, the operand text is rebuilt from the number, so later digits or Back
			// work on the formatted result.
			if(convert) operand = toString(val);
			SetEditingText(operand);
		}
		/// <summary>
		/// Drops the pending operator and shows the localized error text; only Clear leaves this
		/// state.
		/// </summary>
		void Error() {
			status = CalcPopup.Status.Error;
			keyOperator = CalcDecorator.ButtonType.Equal;
			SetEditingText(Localizer.Active.GetLocalizedString(StringId.CalcError));
		}
		void CheckFirst() {
			// Starts a new operand when the previous action finished one, for example typing after
			// = or after an operator.
			if(status == CalcPopup.Status.First) {
				status = CalcPopup.Status.Valid;
				operand = "0";
			}
		}
		void CheckForOverflow() {
			if(displayValue >= double.MaxValue)
				Error();
			else 	if(displayValue <= double.MinValue) 
				Error();
		}
		/// <summary>
		/// Maps typed characters; both ',' and '.' give the decimal button.
		/// </summary>
		CalcDecorator.ButtonType ButtonByKey(char ch) {
			CalcDecorator.ButtonType bt = CalcDecorator.ButtonType.None;
			switch(ch) {
				case '0' : bt = CalcDecorator.ButtonType.Null; break;
				case '1' : bt = CalcDecorator.ButtonType.One; break;
				case '2' : bt = CalcDecorator.ButtonType.Two; break;
				case '3' : bt = CalcDecorator.ButtonType.Three; break;
				case '4' : bt = CalcDecorator.ButtonType.Four; break;
				case '5' : bt = CalcDecorator.ButtonType.Five; break;
				case '6' : bt = CalcDecorator.ButtonType.Six; break;
				case '7' : bt = CalcDecorator.ButtonType.Seven; break;
				case '8' : bt = CalcDecorator.ButtonType.Eight; break;
				case '9' : bt = CalcDecorator.ButtonType.Nine; break;
				case ',' : 
				case '.' : bt = CalcDecorator.ButtonType.Decimal; break;
				case '/' : bt = CalcDecorator.ButtonType.Div; break;
				case '*' : bt = CalcDecorator.ButtonType.Mul; break;
				case '+' : bt = CalcDecorator.ButtonType.Add; break;
				case '-' : bt = CalcDecorator.ButtonType.Sub; break;
				case '=' : bt = CalcDecorator.ButtonType.Equal; break;
			}
			return bt;
		}
		/// <summary>
		/// Maps key codes. Enter and Space give =, Escape gives Clear, and the memory keys depend
		/// on modifiers: Ctrl+Add is M+, Shift+Insert is MR, Ctrl+Insert is M+, Shift+Ctrl+Insert
		/// is MS, and Delete with Shift or Ctrl is MC.
		/// </summary>
		CalcDecorator.ButtonType ButtonByKey(System.Windows.Forms.Keys key, bool shift, bool ctrl) {
			CalcDecorator.ButtonType bt = CalcDecorator.ButtonType.None;
			switch(key) {
				case System.Windows.Forms.Keys.Back: bt = CalcDecorator.ButtonType.Back; break;
				case System.Windows.Forms.Keys.Enter:
				case System.Windows.Forms.Keys.Space: bt = CalcDecorator.ButtonType.Equal; break;
				case System.Windows.Forms.Keys.Escape: bt = CalcDecorator.ButtonType.Clear; break;
				case System.Windows.Forms.Keys.NumPad0: bt = CalcDecorator.ButtonType.Null; break;
				case System.Windows.Forms.Keys.NumPad1: bt = CalcDecorator.ButtonType.One; break;
				case System.Windows.Forms.Keys.NumPad2: bt = CalcDecorator.ButtonType.Two; break;
				case System.Windows.Forms.Keys.NumPad3: bt = CalcDecorator.ButtonType.Three; break;
				case System.Windows.Forms.Keys.NumPad4: bt = CalcDecorator.ButtonType.Four; break;
				case System.Windows.Forms.Keys.NumPad5: bt = CalcDecorator.ButtonType.Five; break;
				case System.Windows.Forms.Keys.NumPad6: bt = CalcDecorator.ButtonType.Six; break;
				case System.Windows.Forms.Keys.NumPad7: bt = CalcDecorator.ButtonType.Seven; break;
				case System.Windows.Forms.Keys.NumPad8: bt = CalcDecorator.ButtonType.Eight; break;
				case System.Windows.Forms.Keys.NumPad9: bt = CalcDecorator.ButtonType.Nine; break;
				case System.Windows.Forms.Keys.Decimal: bt = CalcDecorator.ButtonType.Decimal; break;
				case System.Windows.Forms.Keys.Divide: bt = CalcDecorator.ButtonType.Div; break;
				case System.Windows.Forms.Keys.Multiply: bt = CalcDecorator.ButtonType.Mul; break;
				case System.Windows.Forms.Keys.Subtract: bt = CalcDecorator.ButtonType.Sub; break;
				case System.Windows.Forms.Keys.Add :
					if(ctrl) bt = CalcDecorator.ButtonType.MAdd;
					else bt = CalcDecorator.ButtonType.Add;
					break;
				case System.Windows.Forms.Keys.Insert:
					if(shift) bt = CalcDecorator.ButtonType.MR;
					if(ctrl) bt = (bt == CalcDecorator.ButtonType.MR) ? CalcDecorator.ButtonType.MS : CalcDecorator.ButtonType.MAdd;
					break;
				case System.Windows.Forms.Keys.Delete:
					if(!(shift | ctrl)) break;
					bt = CalcDecorator.ButtonType.MC;
					break;
			}
			return bt;
		}
		protected virtual void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			// Handles only one change per event, checked in this order; any other property change
			// re-lays out the buttons.
			if(e.IsExists("ButtonStyle"))
				ButtonStyleChanged(this.Properties.ButtonStyle);
			else 	if(e.IsExists("ButtonFrame"))
				ButtonFrameChanged(this.Properties.ButtonFrame);
			else 	MapButtons();
		}
		void SetEditingText(string editValue) {
			editor.EditValueCore = editValue;
		}
		bool IsNumber(CalcDecorator.ButtonType bt) {
			return bt == CalcDecorator.ButtonType.Null || bt == CalcDecorator.ButtonType.One || bt == CalcDecorator.ButtonType.Two || bt == CalcDecorator.ButtonType.Three || bt == CalcDecorator.ButtonType.Four ||
				bt == CalcDecorator.ButtonType.Five || bt == CalcDecorator.ButtonType.Six || bt == CalcDecorator.ButtonType.Seven || bt == CalcDecorator.ButtonType.Eight || bt == CalcDecorator.ButtonType.Nine;
		}
	}
}
