/*
 * Abstract edit control that draws a pair of spin buttons in a strip on the right of its
 * non-client area. It turns presses, held presses, arrow keys and the mouse wheel into calls to
 * the subclass's DoClick. WndProc shrinks the client area to make room for the strip, paints the
 * buttons after the normal frame paint, and reports the strip as client area during hit testing.
 * Mouse handlers therefore see points beyond ClientRectangle there, and treat the upper
 * ButtonHeight pixels as the up button. The states in _upState and _downState drive both themed
 * and classic drawing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Core.Win32;
using Core.Data;

namespace Core.UI
{
	/// <summary>
	/// Summary description for UpDownEditor.
	/// </summary>
	public abstract class UpDownEditor : ColumnEditor
	{
		private const int BUTTON_WIDTH = 16;
		private const int BUTTON_HEIGHT = 9;
		private const int HTBORDER = 18;

		/// <summary>
		/// Themed renderers are created on first paint and only given new parameters when the
		/// matching state changes.
		/// </summary>
		private VisualStyleRenderer _topRender;
		private VisualStyleRenderer _btmRender;
		private UXTheme.UpSpinState _upState =
			UXTheme.UpSpinState.UPNORMAL;
		private UXTheme.DownSpinState _downState =
			UXTheme.DownSpinState.DOWNNORMAL;
		private Timer _spinnerTimer;
		private bool _doUp;
		/// <summary>
		/// True from a left press on a spin button until the next mouse up; while it is set, mouse
		/// moves do not reach the base class.
		/// </summary>
		private bool _buttonClick;

		public UpDownEditor()
			: base()
		{
			this._spinnerTimer = new Timer();
			this._spinnerTimer.Tick +=
				new EventHandler(_spinnerTimer_Tick);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._spinnerTimer != null)
				{
					if (this._spinnerTimer.Enabled)
						this._spinnerTimer.Enabled = false;

					this._spinnerTimer.Tick -=
						new EventHandler(this._spinnerTimer_Tick);
					this._spinnerTimer.Dispose();
					this._spinnerTimer = null;
				}
				this._topRender = null;
				this._btmRender = null;
			}
			base.Dispose(disposing);
		}

		private int ButtonHeight
		{
			get
			{
				// Each button is 9 pixels high, or 8 when the control has no border.
				int y = BUTTON_HEIGHT;
				if (this.BorderStyle == BorderStyle.None)
					y--;

				return y;
			}
		}

		protected override void
			OnReadOnlyChanged(EventArgs e)
		{
			base.OnReadOnlyChanged(e);
			// Any EditState other than Normal shows both buttons disabled, and the non-client area
			// is repainted to reflect it.
			switch (this.EditState)
			{
				case EditState.Normal:
					this._upState = UXTheme.UpSpinState.UPNORMAL;
					this._downState = UXTheme.DownSpinState.DOWNNORMAL;
					break;
				default:
					this._upState = UXTheme.UpSpinState.UPDISABLED;
					this._downState = UXTheme.DownSpinState.DOWNDISABLED;
					break;
			}
			this.InvalidateNC();
		}

		protected override void
			OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			switch (this.EditState)
			{
				case EditState.Normal:
					this._upState = UXTheme.UpSpinState.UPNORMAL;
					this._downState = UXTheme.DownSpinState.DOWNNORMAL;
					break;
				default:
					this._upState = UXTheme.UpSpinState.UPDISABLED;
					this._downState = UXTheme.DownSpinState.DOWNDISABLED;
					break;
			}
			this.InvalidateNC();
		}

		protected override void
			OnMouseMove(MouseEventArgs e)
		{
			// While the left button is held, hot tracking is skipped, and during a spin press the
			// base handler is not called either.
			if (e.Button == MouseButtons.Left)
			{
				if (!this._buttonClick)
					base.OnMouseMove(e);

				return;
			}

			Point point = new Point(e.X, e.Y);

			// Points outside ClientRectangle are in the button strip; the upper ButtonHeight
			// pixels make the up button hot and the rest the down button, each time resetting the
			// other button.
			if (!this.ClientRectangle.Contains(point))
			{
				if (this.Cursor != Cursors.Arrow)
					this.Cursor = Cursors.Arrow;

				if (!this.ReadOnly)
				{
					bool value =
						point.Y < this.ButtonHeight;

					if (value)
					{
						if (this._upState != UXTheme.UpSpinState.UPHOT)
						{
							this._upState = UXTheme.UpSpinState.UPHOT;
							this._downState = UXTheme.DownSpinState.DOWNNORMAL;
							this.InvalidateNC();
						}
					}

					if (!value)
					{
						if (this._downState != UXTheme.DownSpinState.DOWNHOT)
						{
							this._downState = UXTheme.DownSpinState.DOWNHOT;
							this._upState = UXTheme.UpSpinState.UPNORMAL;
							this.InvalidateNC();
						}
					}
				}
			}
			else
			{
				if (this.Cursor != Cursors.IBeam)
					this.Cursor = Cursors.IBeam;

				if (!this.ReadOnly)
				{
					if (this._upState != UXTheme.UpSpinState.UPNORMAL)
					{
						this._upState = UXTheme.UpSpinState.UPNORMAL;
						this.InvalidateNC();
					}
					if (this._downState != UXTheme.DownSpinState.DOWNNORMAL)
					{
						this._downState = UXTheme.DownSpinState.DOWNNORMAL;
						this.InvalidateNC();
					}
				}
				base.OnMouseMove(e);
			}
		}

		protected override void
			OnMouseDown(MouseEventArgs e)
		{
			Point point = new Point(e.X, e.Y);

			if (!this.ClientRectangle.Contains(point))
			{
				if ((e.Button == MouseButtons.Left) &&
					!this.ReadOnly)
				{
					// A left press runs one step at once and arms the repeat timer through
					// OnUpClick or OnDownClick.
					bool value = point.Y < this.ButtonHeight;
					this._buttonClick = true;
					if (value)
					{
						this._upState = UXTheme.UpSpinState.UPPRESSED;
						this.InvalidateNC();
						this.OnUpClick();
						return;
					}
					this._downState = UXTheme.DownSpinState.DOWNPRESSED;
					this.InvalidateNC();
					this.OnDownClick();
				}
				// A press elsewhere in the strip, or any press while read-only, is consumed
				// without reaching the base class.
				return;
			}

			base.OnMouseDown(e);
		}

		protected override void
			OnMouseUp(MouseEventArgs e)
		{
			this._buttonClick = false;
			if (this._spinnerTimer.Enabled)
				this._spinnerTimer.Enabled = false;
			base.OnMouseUp(e);
		}

		protected override void
			OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!this.ReadOnly)
			{
				if (this._upState != UXTheme.UpSpinState.UPNORMAL)
				{
					this._upState = UXTheme.UpSpinState.UPNORMAL;
					this.InvalidateNC();
				}
				if (this._downState != UXTheme.DownSpinState.DOWNNORMAL)
				{
					this._downState = UXTheme.DownSpinState.DOWNNORMAL;
					this.InvalidateNC();
				}
			}
		}

		protected override void
			OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			int lines = SystemInformation.MouseWheelScrollLines;
			if(lines <= 0)
				return;

			if (!this.ReadOnly &&
				((ModifierKeys &
				(Keys.Shift | Keys.Alt)) == 0) &&
				(MouseButtons == MouseButtons.None))
			{
				// Each 120-unit wheel notch gives the system scroll-line count in steps: Delta 240
				// with 3 lines gives 6 up steps, Delta -120 gives 3 down steps, and a partial
				// notch below 120 gives none through integer division.
				int delta = e.Delta / 120 * lines;
				bool up = true;
				if (delta < 0)
				{
					up = false;
					delta = 0 - delta;
				}

				for (int i = delta; i > 0; i--)
					this.DoClick(up);
			}
		}

		protected override void WndProc(ref Message m)
		{
			Point point;

			switch (m.Msg)
			{
				case Win32Consts.WM_NCCALCSIZE:
					base.WndProc(ref m);
					// Both forms of the message start with the proposed window rectangle, so only
					// that rectangle is read and written back.
					Structures.RECT
						csparam = (Structures.RECT)
						Marshal.PtrToStructure(m.LParam,
						typeof(Structures.RECT));

					// Narrows the proposed client rectangle by 15 pixels so the button strip falls
					// in the non-client area; the base call runs first so the normal border has
					// already been taken off.
					csparam.right -= BUTTON_WIDTH - 1;
					Marshal.StructureToPtr(csparam, m.LParam, false);
					return;

				case Win32Consts.WM_NCPAINT:
					{
						base.WndProc(ref m);
						// On XP without visual styles, a ThemedContainerControl parent gets the
						// buttons drawn through its own handle instead of this control's.
						if (ApplicationData.IsXP == true &&
							VisualStyleRenderer.IsSupported == false)
						{
							if (this.Parent is Xceed.UI.ThemedContainerControl)
								this.DrawButtons(this.Parent.Handle);
							else
								this.DrawButtons(m.HWnd);
						}
						else
						{
							DrawButtons(m.HWnd);
						}

						break;
					}
				case Win32Consts.WM_NCHITTEST:
					// LParam carries the screen point packed into its low and high words, which
					// this Point constructor splits.
					point = this.PointToClient(
						new Point(unchecked((int)m.LParam.ToInt64())));

					int x = 0;
					int y = 0;
					if (this.BorderStyle != BorderStyle.None)
					{
						x = (this.BorderStyle == BorderStyle.Fixed3D ?
							SystemInformation.Border3DSize.Width :
							SystemInformation.BorderSize.Width);
						y = (this.BorderStyle == BorderStyle.Fixed3D ?
							SystemInformation.Border3DSize.Height :
							SystemInformation.BorderSize.Height);
					}

					point.Offset(x, y);

					Rectangle r1 = new Rectangle(new Point(0, 0), this.Size);
					Rectangle r2 = Rectangle.Inflate(r1, 0 - x, 0 - y);
					// When read-only, only the real client area counts as client, so the button
					// strip reports border and gets no client mouse input.
					if (this.ReadOnly)
						r2 = this.ClientRectangle;

					// The inner area counts as client and the frame as border; anything outside
					// the window gives zero.
					if (r2.Contains(point))
					{
						m.Result = (IntPtr)Win32Consts.HTCLIENT;
						break;
					}
					else if (r1.Contains(point))
					{
						m.Result = (IntPtr)HTBORDER;
						break;
					}

					m.Result = IntPtr.Zero;
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		protected override void
			OnKeyDown(KeyEventArgs e)
		{
			if (!this.ReadOnly)
			{
				if (e.KeyCode == Keys.Up)
				{
					this.DoClick(true);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Down)
				{
					this.DoClick(false);
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}

		private void DrawButtons(IntPtr handle)
		{
			// The window DC covers the non-client area where the buttons sit; it is released in
			// the finally block even if drawing throws.
			IntPtr hdc = User32.GetWindowDC(handle);
			try
			{
				Rectangle rt = this.GetButtonRect(
					SpinButton.Top);
				Rectangle rb = this.GetButtonRect(
					SpinButton.Bottom);

				using (Graphics g = Graphics.FromHdc(hdc))
				{
					// Without visual styles, pressed maps to Pushed and disabled to Inactive,
					// while the hot states draw as Normal.
					if (!VisualStyleRenderer.IsSupported)
					{
						ButtonState ats = ButtonState.Normal;
						if (this._upState == UXTheme.UpSpinState.UPPRESSED)
							ats = ButtonState.Pushed;
						if (this._upState == UXTheme.UpSpinState.UPDISABLED)
							ats = ButtonState.Inactive;

						ControlPaint.DrawScrollButton(
							g, rt, ScrollButton.Up, ats);
						ButtonState bss = ButtonState.Normal;
						if (this._downState == UXTheme.DownSpinState.DOWNPRESSED)
							bss = ButtonState.Pushed;
						if (this._downState == UXTheme.DownSpinState.DOWNDISABLED) 
							bss = ButtonState.Inactive;
						ControlPaint.DrawScrollButton(
							g, rb, ScrollButton.Down, bss);
					}
					else
					{
						if (this._topRender == null)
							this._topRender = new
								VisualStyleRenderer("spin",
								(int)UXTheme.UpDownParts.UPDOWNUP,
								(int)this._upState);
						else if (this._topRender.State !=
							(int)this._upState)
							this._topRender.SetParameters("spin",
								(int)UXTheme.UpDownParts.UPDOWNUP,
								(int)this._upState);

						this._topRender.DrawBackground(g, rt);

						if (this._btmRender == null)
							this._btmRender = new
								VisualStyleRenderer("spin",
								(int)UXTheme.UpDownParts.UPDOWNDOWN,
								(int)this._downState);
						else if (this._btmRender.State !=
							(int)this._downState)
							this._btmRender.SetParameters("spin",
								(int)UXTheme.UpDownParts.UPDOWNDOWN,
								(int)this._downState);

						this._btmRender.DrawBackground(g, rb);
					}
				}
			}
			finally
			{
				if (hdc != IntPtr.Zero)
					User32.ReleaseDC(handle, hdc);
			}
		}

		private Rectangle GetButtonRect(SpinButton button)
		{
			int offset = 0;
			int top = 0;

			// Fixed3D insets one pixel less than the 3D border, FixedSingle by the single border,
			// and no border gives zero: with a 2-by-2 3D border and width 100, the up button is
			// (83, 1, 16, 9) and the down button (83, 10, 16, 9).
			switch (this.BorderStyle)
			{
				case BorderStyle.Fixed3D:
					offset = SystemInformation.Border3DSize.Width - 1;
					top = SystemInformation.Border3DSize.Height - 1;
					break;
				case BorderStyle.FixedSingle:
					offset = SystemInformation.BorderSize.Width;
					top = SystemInformation.BorderSize.Height;
					break;
			}

			int height = top;
			if (button == SpinButton.Bottom)
				height = height + this.ButtonHeight;

			return new Rectangle((this.Width -
				BUTTON_WIDTH - offset), height,
				BUTTON_WIDTH, this.ButtonHeight);
		}

		private void OnUpClick()
		{
			this._doUp = true;
			this.DoClick(this._doUp);

			this._spinnerTimer.Interval = 1000;
			this._spinnerTimer.Enabled = true;
		}

		private void OnDownClick()
		{
			this._doUp = false;
			this.DoClick(this._doUp);

			this._spinnerTimer.Interval = 1000;
			this._spinnerTimer.Enabled = true;
		}

		private void _spinnerTimer_Tick(object sender, EventArgs e)
		{
			this.DoClick(this._doUp);
			// Each repeat halves the delay with a 10 ms floor, so held repeats come after 1000,
			// 500, 250, 125, 62, 31, 15 and then 10 ms.
			this._spinnerTimer.Interval =
				Math.Max(this._spinnerTimer.Interval / 2, 10);
		}

		/// <summary>
		/// Subclasses implement one step here; up is true for the up button, the Up arrow and a
		/// positive wheel delta.
		/// </summary>
		protected abstract void DoClick(bool up);
	}
}
