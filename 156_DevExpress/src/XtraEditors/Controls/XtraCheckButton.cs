/*
 * A toggle variant of XtraButton: each mouse release flips Pressed, and while the button is
 * pressed its state is held at Push.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls {
	[ToolboxItem(true)]
	public class XtraCheckButton : XtraButton {
		protected bool pressed;

		[DefaultValue(false)]
		public bool Pressed {
			get { return pressed; }
			set {
				if(pressed == value) return;
				pressed = value;
				if(pressed) State = ButtonStates.Push; else {
					if(ClientRectangle.Contains(PointToClient(MousePosition)))
						State = ButtonStates.Hottrack;
					else
						State = ButtonStates.None;
				}
				LayoutChanged();
			}
		}

		protected override void SetStateCore(ButtonStates newState) {
			// While pressed, hover and release states are ignored, so base OnMouseUp setting
			// Hottrack right after a toggle-on leaves Push in place.
			if (pressed && (newState != ButtonStates.Push)) return;
			base.SetStateCore(newState);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			Pressed = !Pressed;
			base.OnMouseUp(e);
		}
	}
}
