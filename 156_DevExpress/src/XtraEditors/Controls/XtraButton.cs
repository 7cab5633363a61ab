/*
 * A push button control built on XtraControl. It defaults to 75x23 with auto-sizing on and a Glyph
 * button kind, and it maps mouse down and mouse up onto the Push, Hottrack and None states of the
 * underlying button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls {
	[ToolboxItem(true)]
	public class XtraButton : XtraControl {
		protected override Size DefaultSize { 
			get { return new Size(75, 23); }
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.autoSize = true;
			Kind = ButtonPredefines.Glyph;
		}

		public Image Image {
			get {
				return button.Image; 
			}
			set {
				button.Image = value;
				LayoutChanged();
			}
		}

		[DefaultValue(ButtonPredefines.Glyph)]
		public ButtonPredefines Kind {
			get {
				return button.Kind;
			}
			set {
				if(button.Kind != value) {
					button.Kind = value;
					LayoutChanged();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			State = ButtonStates.Push;
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			State = ClientRectangle.Contains(PointToClient(MousePosition))? ButtonStates.Hottrack: ButtonStates.None;
			// Setting Selectable to false switches the standard-click style off, so a
			// non-selectable button raises Click itself here after the release.
			if(!Selectable) OnClick(EventArgs.Empty);
		}

		[DefaultValue(true)]
		public override bool AutoSize {
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		public XtraButton() {
		}
	}
}
