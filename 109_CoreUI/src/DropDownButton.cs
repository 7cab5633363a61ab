/*
 * A WinForms button that opens its ContextMenu or ContextMenuStrip just below itself when clicked,
 * and draws a small downward triangle near its right edge. If the requested flat style is System
 * and the arrow is on, the base button is switched to Standard so this class can paint the button
 * itself. It then uses a visual-styles "button" theme handle from UXTheme to draw the background,
 * the text and the focus rectangle. UpdateTheme opens that handle only while themes are active and
 * the requested style is System. It reopens it on style changes and on WM_THEMECHANGED, then
 * recreates the window handle. Without a handle the base button paints, and the arrow is drawn on
 * top either way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Win32;
using System.ComponentModel;
using System.Drawing.Text;
using static Core.Win32.Structures;

namespace Core.UI
{
    public class DropDownButton : Button
    {
        #region Internal variables

        /// <summary>
        /// Theme handle owned by this control and released in Dispose and UpdateTheme. Zero means
        /// no theme, which sends painting back to the base button.
        /// </summary>
        private nint _theme = IntPtr.Zero;

        /// <summary>
        /// Arrow geometry in pixels: the tip sits DIST_FROM_RIGHT from the right edge, and the
        /// triangle is WIDTH wide and HEIGHT tall.
        /// </summary>
        private const int DIST_FROM_RIGHT = 5;
        private const int WIDTH = 10;
        private const int HEIGHT = 5;
        /// <summary>
        /// Negative so that Rectangle.Inflate shrinks the focus rectangle rather than growing it.
        /// </summary>
        private const int FOCUS_DEFLATE = -3;

        /// <summary>
        /// True while the control holds focus (set in OnEnter, cleared in OnLeave); GetThemeState
        /// uses it to pick the Defaulted look.
        /// </summary>
        private bool _entered;
        /// <summary>
        /// The style reported by FlatStyle, which can differ from base.FlatStyle when System is
        /// requested with the arrow on.
        /// </summary>
        private FlatStyle _apparentFlatStyle = FlatStyle.Standard;
        private bool _useDropDownArrow = true;

        #endregion

        public DropDownButton()
        {
            // The requested style starts as Standard, so no theme handle is opened here.
            UpdateTheme();
        }

        #region IDisposable Overrides
        protected override void Dispose(bool disposing)
        {
            // Zeroing the handle after closing it means a repeated Dispose call does not close it
            // twice.
            if (_theme != IntPtr.Zero)
            {
                UXTheme.CloseThemeData(_theme);
                _theme = IntPtr.Zero;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        [DefaultValue(FlatStyle.Standard)]
        public new FlatStyle FlatStyle
        {
            get
            {
                return _apparentFlatStyle;
            }
            set
            {
                // Setting the same value does nothing, which avoids a needless handle recreation.
                if (value != _apparentFlatStyle)
                    ChangeFlatStyle(value);
            }
        }
        [DefaultValue(true)]
        public bool UseDropDownArrow
        {
            get
            {
                return _useDropDownArrow;
            }
            set
            {
                if (_useDropDownArrow != value)
                {
                    _useDropDownArrow = value;
                    // Reapplying the current style lets ChangeFlatStyle decide again whether the
                    // base button must fall back to Standard under the new arrow setting.
                    ChangeFlatStyle(_apparentFlatStyle);
                }

            }
        }
        #endregion

        #region Events
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Repaints so that GetThemeState re-reads the mouse position and switches between the
            // Hot and normal looks.
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _entered = true;
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            _entered = false;
        }
        protected override void OnClick(EventArgs e)
        {
            // The menu is shown before the base class raises the Click event.
            ShowMenu();
            base.OnClick(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // In themed System mode DrawXPStyleBackground paints the parent and the button
            // background itself, so the base background is skipped.
            if (FlatStyle != FlatStyle.System || _theme == IntPtr.Zero)
                base.OnPaintBackground(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (FlatStyle != FlatStyle.System || _theme == IntPtr.Zero)
            {
                base.OnPaint(e);
            }
            else
            {
                DrawXPStyleBackground(e);
                DrawText(e);
                DrawFocus(e);
            }

            // The arrow is painted last on both paint paths, so it sits on top of the background
            // and the text.
            if (_useDropDownArrow)
                DrawDropDownArrow(e);
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Catch when XP theme changes so that we can update accordingly.
                case (int)WindowsMessages.WM_THEMECHANGED:
                    // The message is not passed to the base. The theme handle is reopened first,
                    // so the recreated window paints with the new theme.
                    UpdateTheme();
                    UpdateStyles();
                    RecreateHandle();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion

        #region Internal Methods
        private void ChangeFlatStyle(FlatStyle style)
        {
            // With the arrow on, a real System-style button would be drawn by the OS and the arrow
            // could not be painted over it.
            if (style == FlatStyle.System && _useDropDownArrow)
                base.FlatStyle = FlatStyle.Standard; // we can't use this, as we need to have complete control
            else
                base.FlatStyle = style; // standard handling
            _apparentFlatStyle = style; // this is used to remember our target flatstyle

            UpdateTheme();
            UpdateStyles();
            RecreateHandle();
        }
        private void DrawDropDownArrow(PaintEventArgs e)
        {
            Point[] arrowpoints = new Point[3];
            // Example for a 100x30 button: the points are (95,13), (90,18) and (85,13). That is a
            // downward triangle 10 wide and 5 tall whose top edge is just above the vertical
            // middle.
            arrowpoints[0].X = checked(this.Width - DIST_FROM_RIGHT);
            arrowpoints[0].Y = checked(this.Height / 2 - 2);
            arrowpoints[1].X = checked(arrowpoints[0].X - HEIGHT);
            arrowpoints[1].Y = checked(arrowpoints[0].Y + HEIGHT);
            arrowpoints[2].X = checked(arrowpoints[0].X - WIDTH);
            arrowpoints[2].Y = arrowpoints[0].Y;

            e.Graphics.FillPolygon(SystemBrushes.ControlDark, arrowpoints);
        }

        private void DrawXPStyleBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The Graphics cannot be used until ReleaseHdc. The parent background is drawn first
            // so the theme's transparent corners show the parent.
            IntPtr hdc = g.GetHdc();
            RECT rLayout = new RECT(0, 0, Width, Height);

            UXTheme.DrawThemeParentBackground(Handle, hdc, ref rLayout);

            RECT rClip = rLayout;
            // Part 1 is the push-button part. The clip rectangle equals the layout, so the whole
            // client area is drawn.
            UXTheme.DrawThemeBackground(_theme, hdc, 1, GetThemeState(), ref rLayout, ref rClip);

            g.ReleaseHdc(hdc);
        }

        private int GetThemeState()
        {
            // Later checks override earlier ones. Disabled beats everything. With the pointer
            // inside, pressing the left button gives Pressed and otherwise Hot. With the pointer
            // outside while capturing with the left button down, the state is Hot. Focus gives
            // Defaulted, and otherwise the state is Normal.
            UXTheme.PushButtonStates state = UXTheme.PushButtonStates.Normal;
            if (_entered)
                state = UXTheme.PushButtonStates.Defaulted;

            if (ClientRectangle.Contains(PointToClient(Control.MousePosition)))
            {
                state = UXTheme.PushButtonStates.Hot;
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    state = UXTheme.PushButtonStates.Pressed;
                }
            }
            else
            {
                if (Control.MouseButtons == MouseButtons.Left && Capture)
                {
                    state = UXTheme.PushButtonStates.Hot;
                }
            }

            if (!Enabled) state = UXTheme.PushButtonStates.Disabled;

            return (int)state;
        }

        private void DrawText(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            using (StringFormat format = new StringFormat(StringFormat.GenericDefault))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.DisplayFormatControl;
                format.HotkeyPrefix = HotkeyPrefix.Show;

                SizeF sizeNeeded = g.MeasureString(Text, Font, ClientRectangle.Width, format);
                // The text width is widened by the width of its last character. For example "Menu"
                // is measured as "Menu" plus "u". Empty text adds nothing.
                SizeF arrowsize = Text.Length > 0
                    ? g.MeasureString(Text.Substring(checked(Text.Length - 1)), Font, ClientRectangle.Width, format)
                    : SizeF.Empty;
                sizeNeeded.Width += arrowsize.Width;

                Rectangle textbounds = GetAlignedRect(TextAlign, ClientRectangle, sizeNeeded.ToSize());

                Color disabledColor;
                Color textColor = ForeColor;
                if (Enabled == false)
                {
                    disabledColor = SystemColors.GrayText;
                    // Disabled text uses the system gray, whatever ForeColor is.
                    textColor = disabledColor;
                }

                using (SolidBrush brush = new SolidBrush(textColor))
                {
                    g.DrawString(Text, Font, brush, textbounds, format);
                }
            }
        }

        /// <summary>
        /// Places a box of the given size inside clientRect by size alone; clientRect.X and Y are
        /// ignored. Example: client 100x30, size 40x14, MiddleCenter gives X=50-20=30 and Y=15-7=8.
        /// An alignment matching no case leaves 0. A box larger than the client gives negative
        /// offsets, and checked arithmetic throws OverflowException on overflow.
        /// </summary>
        internal static Rectangle GetAlignedRect(ContentAlignment align, Rectangle clientRect, Size size)
        {
            Rectangle ret = new Rectangle();

            //set size
            ret.Width = size.Width;
            ret.Height = size.Height;

            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    ret.X = 0;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    ret.X = checked(clientRect.Width / 2 - size.Width / 2);
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    ret.X = checked(clientRect.Width - size.Width);
                    break;
            }

            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    ret.Y = 0;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    ret.Y = checked(clientRect.Height / 2 - size.Height / 2);
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    ret.Y = checked(clientRect.Height - size.Height);
                    break;
            }

            return ret;
        }

        private void DrawFocus(PaintEventArgs e)
        {
            if (Focused && ShowFocusCues)
            {
                Rectangle r = ClientRectangle;
                // Shrinks the rectangle by 3 on each side, so a 100x30 client becomes a 94x24
                // rectangle at (3,3).
                r.Inflate(FOCUS_DEFLATE, FOCUS_DEFLATE);
                ControlPaint.DrawFocusRectangle(e.Graphics, r, ForeColor, BackColor);
            }
        }

        private void UpdateTheme()
        {
            // Any old handle is closed first so that reopening does not leave it open.
            if (_theme != IntPtr.Zero)
            {
                UXTheme.CloseThemeData(_theme);
                _theme = IntPtr.Zero;
            }

            if (UXTheme.OSHasUXThemeDLL() &&
                UXTheme.IsThemeActive() != 0 &&
                UXTheme.IsAppThemed() != 0 &&
                FlatStyle == FlatStyle.System)
            {
                // Opened with no window handle, by the theme class name alone.
                _theme = UXTheme.OpenThemeData(IntPtr.Zero, "button");
            }
        }

        private void ShowMenu()
        {
            // A ContextMenu takes precedence over a ContextMenuStrip. Nothing is shown while
            // disabled, and the menu opens at the bottom-left corner of the button.
            if (ContextMenu != null && Enabled)
            {
                ContextMenu.Show(this, new Point(0, Height));
            }
            else
            {
                if (ContextMenuStrip != null && Enabled)
                    ContextMenuStrip.Show(this, new Point(0, Height));
            }
        }
        #endregion



    }
}
