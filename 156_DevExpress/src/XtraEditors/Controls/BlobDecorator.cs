/*
 * Manages a popup panel with a window-coloured image area on top, a separator line, and a strip at
 * the bottom holding OK and Cancel buttons plus an optional size grip. InitializeComponent creates
 * the buttons and gives the grip the system scroll-arrow size. LayoutChanged then derives the
 * image rectangle, the minimum size, the grip position and the button bounds from the current
 * client size. OnPaint draws with those rectangles, so LayoutChanged must have run before the
 * layout looks right. ShowPopup disables OK each time the popup opens.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.Skins;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.ViewInfo;
	public class BlobDecorator : PopupBaseControl {
		/// <summary>
		/// Bottom-right grip area; LayoutChanged gives it zero size when the editor is not
		/// sizeable.
		/// </summary>
		Rectangle sizeGripRect;
		protected Rectangle SizeGripRect { get { return sizeGripRect; } }
		protected Rectangle ImageRect { get { return imageRect; } }
		/// <summary>
		/// Top area filled with the window colour; its Bottom is where the separator is drawn and
		/// the button strip begins.
		/// </summary>
		Rectangle imageRect;
		protected XtraButton btnOk;
		protected XtraButton btnCancel;
		/// <summary>
		/// Empty until LayoutChanged computes it from the button widths and strip height.
		/// </summary>
		Size minSize;
		protected Size MinSize { get { return minSize; } } 
		protected BlobDecorator(PopupBase be) : base(be) { }
		protected DevExpress.XtraEditors.Persistent.PersistentBlobEdit Properties { get {return editor.Properties as PersistentBlobEdit; }}
		public override void ShowPopup() {
			base.ShowPopup();
			// OK starts disabled on every show, matching its state in InitButtons.
			btnOk.Enabled = false;
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			sizeGripRect = new Rectangle(0, 0, SystemInformation.HorizontalScrollBarArrowWidth, SystemInformation.VerticalScrollBarArrowHeight);
			imageRect = Rectangle.Empty;
			minSize = Size.Empty;
			InitButtons();
		}
		/// <summary>
		/// The separator is one border width high at the bottom of ImageRect and spans the width of
		/// the rectangle returned by the base border.
		/// </summary>
		protected override Rectangle DrawBorder(Graphics g) {
			Rectangle res = base.DrawBorder(g);
			Rectangle line = new Rectangle(res.Left, ImageRect.Bottom, res.Width, BorderWidth);
			switch(Properties.PopupBorderStyle){
				case PopupBorderStyles.Flat:
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Raised, Border3DSide.Top);
					break;
				case PopupBorderStyles.Etched:
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Sunken, Border3DSide.Top);
					break;
				case PopupBorderStyles.Single:
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Flat, Border3DSide.Top);
					break;
				case PopupBorderStyles.Style3D:
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Raised, Border3DSide.Top);
					line.Offset(0, 2);
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Sunken, Border3DSide.Top);
					break;
				default:
					ControlPaint.DrawBorder3D(g, line, Border3DStyle.Flat, Border3DSide.Top);
					break;
			}
			return res;
		}
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			object style = Properties.Style;
			XPaint.Graphics.BeginPaint(g);
			try {
				DrawBorder(g);
				// Region covering the button strip: it starts one border below the image area, and
				// its height is the client height minus the image height minus three borders.
				Region rgn = new Region(new Rectangle(BorderWidth, imageRect.Bottom + BorderWidth,
					ClientSize.Width - 2 * BorderWidth, ClientSize.Height - imageRect.Height - 3 * BorderWidth));
				// For buttons lying inside the strip, Xor cuts their bounds out, so the fill does
				// not paint over them.
				rgn.Xor(btnOk.Bounds);
				rgn.Xor(btnCancel.Bounds);
				XPaint.Graphics.FillRegion(g, SystemBrushes.Control, rgn);
				ControlPaint.DrawSizeGrip(g, SystemColors.Control, sizeGripRect);
				PaintImageRect(g);
			}
			finally {
				XPaint.Graphics.EndPaint(g);
			}
		}
		/// <summary>
		/// The background is left to OnPaint, which paints the border, strip and image area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}
		protected virtual void PaintImageRect(Graphics g) {
			XPaint.Graphics.FillRectangle(g, SystemBrushes.Window, ImageRect);
		}
		/// <summary>
		/// Measures with the editor style on a temporary Graphics and truncates, so 40.7 x 13.2
		/// becomes 40 x 13.
		/// </summary>
		protected Size TextSize(string s) {
			SizeF sz;
			using (Graphics g = this.CreateGraphics()) {
				sz = Properties.Style.CalcTextSize(g, s, 0);
			}
			return new Size((int)sz.Width, (int)sz.Height);
		}
		protected virtual void OnButtonsQueryXPThemeSupport(object sender, QueryXPThemeSupportEventArgs e) {
			if(editor != null)
				e.XPThemeSupport = editor.Properties.RaiseQueryXPThemeSupport();
		}
		/// <summary>
		/// Both buttons are placed at the origin with their default size; LayoutChanged moves them
		/// later.
		/// </summary>
		private void InitButtons() {
			btnOk = new XtraButton();
			btnOk.AutoSize = false;
			btnOk.Enabled = false;
			btnOk.QueryXPThemeSupport += new QueryXPThemeSupportEventHandler(OnButtonsQueryXPThemeSupport);
			btnOk.Bounds = new Rectangle(Point.Empty, btnOk.GetDefaultSize());
			btnOk.Text = Localizer.Active.GetLocalizedString(StringId.OK);
			btnCancel = new XtraButton();
			btnCancel.AutoSize = false;
			btnCancel.QueryXPThemeSupport += new QueryXPThemeSupportEventHandler(OnButtonsQueryXPThemeSupport);
			btnCancel.Bounds = new Rectangle(Point.Empty, btnCancel.GetDefaultSize());
			btnCancel.Text = Localizer.Active.GetLocalizedString(StringId.Cancel);
			this.Controls.Add(btnOk);
			this.Controls.Add(btnCancel);
		}
		protected bool layoutChangedInProgress = false;
		protected virtual void LayoutChanged() {
			// Returns early before InitButtons has run, and blocks re-entry while Size is being
			// adjusted below.
			if(btnOk == null || btnCancel == null || layoutChangedInProgress) return;
			layoutChangedInProgress = true;
			// With client height 200, border 1 and a button 23 high, the image height is
			// 200-3-23-12=162.
			imageRect = new Rectangle(
				BorderWidth, BorderWidth, ClientSize.Width - 2 * BorderWidth,
				ClientSize.Height - 3 * BorderWidth - btnCancel.Height - 12);
			// The minimum width fits both buttons, 18 px of gaps, the grip and two borders; the
			// minimum height is three times the strip height, so 3*(200-162)=114.
			minSize = new Size(btnOk.Bounds.Width + btnCancel.Bounds.Width + 18 + sizeGripRect.Width + BorderWidth * 2, 3 * (ClientSize.Height - imageRect.Height));
			Size resultFormSize = Size;
			if(resultFormSize.Width<MinSize.Width) resultFormSize.Width = MinSize.Width;
			if(resultFormSize.Height<MinSize.Height) resultFormSize.Height = MinSize.Height;
			// Size is only assigned when it grows, to avoid a needless resize.
			if(resultFormSize!=Size)
				Size = resultFormSize;
			if (Properties.Sizeable) {
				sizeGripRect.Width = SystemInformation.HorizontalScrollBarArrowWidth;
				sizeGripRect.Height = SystemInformation.VerticalScrollBarArrowHeight;
			} else {
				sizeGripRect.Width = 0;
				sizeGripRect.Height = 0;
			}
			sizeGripRect.X = this.ClientRectangle.Right - sizeGripRect.Width - BorderWidth;
			sizeGripRect.Y = this.ClientRectangle.Bottom - sizeGripRect.Height - BorderWidth;
			// Right-aligns the pair before the grip; 12 px covers the 6 px gap and the right
			// margin. With width 300, grip 16, buttons 75 and border 1, OK starts at
			// 1+(300-16-150-12)=123 and Cancel at 204.
			int btnLeft = BorderWidth + (this.Width - sizeGripRect.Width - btnOk.Bounds.Width - btnCancel.Bounds.Width - 12);
			// Buttons sit with their bottom 6 px above the grip's bottom edge.
			btnOk.Bounds = new Rectangle(new Point(btnLeft, sizeGripRect.Bottom -btnOk.Height - 6), btnOk.Bounds.Size);
			btnCancel.Bounds = new Rectangle(new Point(btnOk.Bounds.Right + 6, sizeGripRect.Bottom - btnCancel.Height - 6), btnCancel.Bounds.Size);
			layoutChangedInProgress = false;
			// Repaints with the new rectangles.
			Invalidate();
		}
	}
}
