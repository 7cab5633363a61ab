/*
 * An abstract edit control that reserves a strip on the right of its non-client area for a button,
 * paints the button there and splits mouse input between the button and the text box. WndProc
 * narrows the client area by ButtonSize.Width, paints the strip through DrawNCArea and answers hit
 * tests. The mouse overrides test the cursor against GetButtonRectInClient, then call the In or
 * Outside handlers, which update ButtonState, repaint the frame and raise the matching events.
 * Only the Outside paths pass input on to the base control. Subclasses supply the button size,
 * where ButtonState is stored and the drawing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xceed.UI;
using Core.Win32;
using System.Runtime.InteropServices;
using static Core.Win32.Structures;
using Core.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using System.Runtime.Remoting;

namespace Core.UI
{
	public abstract class ButtonEditor : ColumnEditor
	{
		/// <summary>
		/// Set by a left press inside an active button and cleared at every mouse down and at the
		/// end of every mouse up. While set, moves stay routed to the button and OnClick may raise
		/// ButtonClick.
		/// </summary>
		private bool _buttonClick;
		/// <summary>
		/// When true, WndProc skips all three non-client messages, so no strip is reserved, painted
		/// or hit-tested.
		/// </summary>
		private bool _hideButton;

		protected enum CommonButtonState
		{
			Normal,
			Pressed,
			Hot,
			Disabled
		}

		public event EventHandler ButtonDoubleClick;

		public event EventHandler ButtonClick;

		public event MouseEventHandler MouseMoveInButton;

		public event MouseEventHandler MouseDownInButton;

		public event MouseEventHandler MouseUpInButton;

		public event MouseEventHandler MouseMoveOutsideButton;

		public event MouseEventHandler MouseDownOutsideButton;

		public event MouseEventHandler MouseUpOutsideButton;

		protected abstract Size ButtonSize { get; }

		protected abstract CommonButtonState ButtonState { get; set; }

		[DefaultValue(false)]
		public bool ButtonHidden
		{
			get { return _hideButton; }
			set
			{
				// Both the frame and the client area are invalidated, because showing or hiding
				// the button changes both.
				if (_hideButton != value)
				{
					_hideButton = value;
					InvalidateNC();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gates the Hot and Pressed visuals and the click events; the default ties them to
		/// Enabled.
		/// </summary>
		protected virtual bool ButtonIsActive()
		{
			return Enabled;
		}

		protected virtual void OnButtonDoubleClick(EventArgs e)
		{
			EventHandler handler = ButtonDoubleClick;
			if (handler != null && ButtonIsActive())
			{
				handler(this, e);
			}
		}

		protected virtual void OnButtonClick(EventArgs e)
		{
			EventHandler handler = ButtonClick;
			if (handler != null && ButtonIsActive())
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseMoveInButton(MouseEventArgs e)
		{
			SetCursorToArrow();
			// The button turns Hot only when the left button is not held, so a button already
			// Pressed keeps that look while the press continues.
			if (ButtonIsActive() && e.Button != MouseButtons.Left && ButtonState != CommonButtonState.Hot)
			{
				ButtonState = CommonButtonState.Hot;
				InvalidateNC();
			}
			MouseEventHandler handler = MouseMoveInButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseDownInButton(MouseEventArgs e)
		{
			if (ButtonIsActive() && e.Button == MouseButtons.Left)
			{
				if (!Focused)
				{
					Focus();
				}
				ButtonState = CommonButtonState.Pressed;
				InvalidateNC();
				// Marks the press as starting on the button. OnClick and OnMouseMove depend on
				// this flag until OnMouseUp clears it.
				_buttonClick = true;
			}
			MouseEventHandler handler = MouseDownInButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseUpInButton(MouseEventArgs e)
		{
			if (ButtonIsActive() && e.Button == MouseButtons.Left)
			{
				ButtonState = CommonButtonState.Hot;
				InvalidateNC();
			}
			MouseEventHandler handler = MouseUpInButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseMoveOutsideButton(MouseEventArgs e)
		{
			SetCursorToIBeam();
			if (ButtonState != CommonButtonState.Normal)
			{
				ButtonState = CommonButtonState.Normal;
				InvalidateNC();
			}
			MouseEventHandler handler = MouseMoveOutsideButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseDownOutsideButton(MouseEventArgs e)
		{
			MouseEventHandler handler = MouseDownOutsideButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnMouseUpOutsideButton(MouseEventArgs e)
		{
			MouseEventHandler handler = MouseUpOutsideButton;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The button lies just past the client area, so the rectangle starts at
		/// ClientRectangle.Width. Its size adds the border so the right border counts as button.
		/// Example: client width 100, ButtonSize 20x18, Fixed3D border 2x2 gives x=100, y=0, 22x20.
		/// </summary>
		protected virtual Rectangle GetButtonRectInClient()
		{
			int leftEdge = 0;
			int topEdge = 0;
			switch (BorderStyle)
			{
				case BorderStyle.Fixed3D:
					leftEdge = SystemInformation.Border3DSize.Width;
					topEdge = SystemInformation.Border3DSize.Height;
					break;
				case BorderStyle.FixedSingle:
					leftEdge = SystemInformation.BorderSize.Width;
					topEdge = SystemInformation.BorderSize.Height;
					break;
			}

			return new Rectangle(ClientRectangle.Width,
				0,
				checked(ButtonSize.Width + leftEdge),
				checked(ButtonSize.Height + topEdge));
		}

		protected virtual void DrawText(IntPtr hdc, Rectangle buttonRect)
		{
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// The state follows EditState rather than Enabled. Normal, NotEditable and ReadOnly
			// give Normal, and any other value gives Disabled.
			switch (EditState)
			{
				case EditState.Normal:
				case EditState.NotEditable:
				case EditState.ReadOnly:
					ButtonState = CommonButtonState.Normal;
					break;
				default:
					ButtonState = CommonButtonState.Disabled;
					break;
			}

			InvalidateNC();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			MouseEventArgs me = e as MouseEventArgs;
			if (me != null && me.Button == MouseButtons.Left)
			{
				OnButtonDoubleClick(e);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			MouseEventArgs me = e as MouseEventArgs;
			// A click counts for the button only if the press began there (_buttonClick) and the
			// cursor is still inside. This relies on Click being raised before OnMouseUp clears
			// the flag.
			if (me != null && me.Button == MouseButtons.Left && PointInButtonRect(MousePosition) && _buttonClick)
			{
				OnButtonClick(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool inButtonRect = PointInButtonRect(MousePosition);

			// This reduces to: a press started on the button, or the cursor is inside with the
			// left button not held. A drag that starts in the text and crosses the button stays on
			// the outside path, so text selection continues.
			if (inButtonRect && (e.Button != MouseButtons.Left || _buttonClick) || _buttonClick)
			{
				OnMouseMoveInButton(e);
			}
			else
			{
				OnMouseMoveOutsideButton(e);
				base.OnMouseMove(e);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Clearing first drops any stale flag, so a press outside the button can never produce
			// a ButtonClick.
			_buttonClick = false;
			if (PointInButtonRect(MousePosition))
			{
				OnMouseDownInButton(e);
			}
			else
			{
				OnMouseDownOutsideButton(e);
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (PointInButtonRect(MousePosition))
			{
				OnMouseUpInButton(e);
			}
			else
			{
				OnMouseUpOutsideButton(e);
				base.OnMouseUp(e);
			}

			_buttonClick = false;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (ButtonState != CommonButtonState.Normal)
			{
				ButtonState = CommonButtonState.Normal;
				InvalidateNC();
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base handler runs first, and its results are then adjusted.
			base.WndProc(ref m);
			switch ((int)m.Msg)
			{
				case (int)WindowsMessages.NCCALCSIZE:
					if (!_hideButton)
					{
						// Both forms of the message start with the proposed window rectangle, so
						// only that rectangle is read and written back.
						RECT ncparams =
							(RECT)Marshal.PtrToStructure(m.LParam,
							typeof(RECT));
						// Taking the button width from the right edge leaves that strip as
						// non-client area. Example: proposed right 200 and width 20 give client
						// right 180.
						ncparams.right = checked(ncparams.right - ButtonSize.Width);
						Marshal.StructureToPtr(ncparams, m.LParam, false);
					}
					break;
				case (int)WindowsMessages.NCPAINT:
					if (!_hideButton)
					{
						// On XP without visual styles inside a ThemedContainerControl, the strip
						// is painted through the parent's window DC.
						if (ApplicationData.IsXP && !VisualStyleRenderer.IsSupported &&
							Parent is ThemedContainerControl)
						{
							DrawNCArea(Parent.Handle);
						}
						else
						{
							DrawNCArea(m.HWnd);
						}
					}
					break;
				case (int)WindowsMessages.NCHITTEST:
					if (!_hideButton)
					{
						// LParam packs the screen x and y into its low and high words, and the
						// Point(int) constructor unpacks them.
						Point pt = PointToClient(new Point(unchecked((int)m.LParam.ToInt64())));
						int borderWidth = 0;
						int borderHeight = 0;
						if (BorderStyle != BorderStyle.None)
						{
							borderWidth = BorderStyle == BorderStyle.Fixed3D ?
								SystemInformation.Border3DSize.Width :
								SystemInformation.BorderSize.Width;
							borderHeight = BorderStyle == BorderStyle.Fixed3D ?
								SystemInformation.Border3DSize.Height :
								SystemInformation.BorderSize.Height;
						}
						// After the offset, pt is relative to the window's outer top-left corner,
						// so it can be tested against Size.
						pt.Offset(borderWidth, borderHeight);

						Rectangle clientRect = new Rectangle(
							new Point(), Size);
						Rectangle innerRect = checked(Rectangle.Inflate(
							clientRect, 0 - borderWidth, 0 - borderHeight));
						// The inner rectangle spans the full width, so the button strip reports
						// HTCLIENT and still gets ordinary mouse messages. The border reports
						// HTBORDER, and anything outside reports zero.
						if (innerRect.Contains(pt))
						{
							m.Result = (IntPtr)(int)IntersectTestResult.HTCLIENT;
						}
						else if (clientRect.Contains(pt))
						{
							m.Result = (IntPtr)(int)IntersectTestResult.HTBORDER;
						}
						else
						{
							m.Result = IntPtr.Zero;
						}
					}
					break;
				default:
					break;
			}
		}

		private bool PointInButtonRect(Point screenPt)
		{
			return GetButtonRectInClient().Contains(PointToClient(screenPt));
		}

		private void DrawNCArea(IntPtr handle)
		{
			// The window DC covers the whole window, non-client area included, so coordinates here
			// are window-relative.
			IntPtr hdc = User32.GetWindowDC(handle);
			Rectangle buttonRect = GetButtonRect();
			using (Graphics g = Graphics.FromHdc(hdc))
			{
				EditState eState = EditState;
				// EditState values above 1 paint the strip in SystemColors.Control; the rest use
				// BackColor.
				Color backgroundColor = (int)eState > 1 ?
					SystemColors.Control : BackColor;
				using (Brush backgroundBrush = new SolidBrush(backgroundColor))
				{
					g.FillRectangle(backgroundBrush, GetNCRect());
				}

				// Paint the button in the border instead of painting it later at WM_PAINT
				// because it can be done easier and more secure. Just at WM_PAINT we must
				// handle the case when the text in the control has changed and scrolls from
				// left to right (or vise versa) in which case the part behind the button must
				// not be with the background-color. At the end we would have to paint another
				// border around the text box.
				if (!VisualStyleRenderer.IsSupported)
				{
					DrawNonThemedButton(g, buttonRect);
				}
				else
				{
					DrawThemedButton(g, buttonRect);
				}
			}
			// DrawText gets the raw DC after the Graphics is disposed, and the DC is released only
			// after it returns.
			DrawText(hdc, buttonRect);
			User32.ReleaseDC(handle, hdc);
		}

		private Rectangle GetNCRect()
		{
			int leftEdge = 0;
			int topEdge = 0;
			switch (BorderStyle)
			{
				case BorderStyle.Fixed3D:
					leftEdge = SystemInformation.Border3DSize.Width;
					topEdge = SystemInformation.Border3DSize.Height;
					break;
				case BorderStyle.FixedSingle:
					leftEdge = SystemInformation.BorderSize.Width;
					topEdge = SystemInformation.BorderSize.Height;
					break;
			}

			// The right border width (leftEdge) is subtracted because the strip sits just inside
			// that border. Example: Width 120, button width 20, border 2 gives x=98, y=2, width
			// 20, height Height-4.
			return new Rectangle(checked(Width - ButtonSize.Width - leftEdge),
				topEdge,
				ButtonSize.Width,
				checked(Height - topEdge * 2));
		}

		private Rectangle GetButtonRect()
		{
			int leftEdge = 0;
			int topEdge = 0;
			switch (BorderStyle)
			{
				case BorderStyle.Fixed3D:
					leftEdge = SystemInformation.Border3DSize.Width;
					topEdge = SystemInformation.Border3DSize.Height;
					break;
				case BorderStyle.FixedSingle:
					leftEdge = SystemInformation.BorderSize.Width;
					topEdge = SystemInformation.BorderSize.Height;
					break;
			}

			// Same position as GetNCRect, but the button's own height is used, so the filled strip
			// may extend below the button.
			return new Rectangle(
				checked(Width - ButtonSize.Width - leftEdge),
				topEdge,
				ButtonSize.Width,
				ButtonSize.Height);
		}

		/// <summary>
		/// Called from DrawNCArea with a Graphics over the window DC; buttonRect is in window
		/// coordinates.
		/// </summary>
		protected abstract void DrawThemedButton(Graphics g, Rectangle buttonRect);

		protected abstract void DrawNonThemedButton(Graphics g, Rectangle buttonRect);
	}
}
