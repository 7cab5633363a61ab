/*
 * Implements a drop-down color editor whose text field holds a color string and whose non-client
 * strip, left of the text, shows a swatch of that color. The window procedure widens the
 * non-client area by 25 pixels on WM_NCCALCSIZE and paints the strip on WM_NCPAINT. Opening the
 * drop-down seeds a ColorControl with the field's color. A pick in that control closes the popup
 * with ItemClicked, and only that close reason copies the color into the field and raises
 * ColorChosenFromDropDown. Leaving the control rewrites the field from its parsed color.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Core.Win32;
using Core.Win32.Enumerations;
using static Core.Win32.Structures;

namespace Core.UI.Extended
{
    public class DropDownColorEditor
        : DropDownBaseEditor
    {
        /// <summary>
        /// The swatch is 20 pixels wide, and the reserved strip adds 5 more for a gap, 25 in all.
        /// </summary>
        const int NC_AREA_COLOR_WIDTH = 20;
        const int NC_AREA_WIDTH = NC_AREA_COLOR_WIDTH + 5;

        public event EventHandler ColorChosenFromDropDown;

        IColorControl _colorControl;

        public DropDownColorEditor()
        {
            ColorConverter converter = new ColorConverter();
            string space = converter.ConvertToString(System.Drawing.Color.Black);

            // The field starts as Black's converter string padded with '\0' up to MaxLength; if
            // MaxLength is shorter than that string, the string constructor throws.
            _text = space + new string('\0', MaxLength - space.Length);

            NotEditable = false;
        }

        public Color SelectedColor
        {
            get { return GetColorFromField(); }

            set
            {
                SetFieldFromColor(value);
                InvalidateNC();
            }
        }

        /// <summary>
        /// Closing with ItemClicked is what makes OnDropDownClosed accept the picked color.
        /// </summary>
        void ColorControl_ColorSelected(object sender, EventArgs e)
        {
            if (_dropDown != null)
                _dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        /// <summary>
        /// A fresh ColorControl is made for each popup and kept in _colorControl, so that
        /// PrepareDropDownForShowing and OnDropDownClosed can reach it.
        /// </summary>
        protected override Popup GetPopup()
        {
            ColorControl control = new ColorControl();
            _colorControl = control;
            _colorControl.ColorSelected += new EventHandler(ColorControl_ColorSelected);

            Popup popup = new Popup(control);
            popup.AcceptAlt = false;
            popup.Resizable = false;

            return popup;
        }

        /// <summary>
        /// Extends the control's rectangle left past the border and the swatch strip, and up past
        /// the border. With a 2x2 Fixed3D border on a 100x20 control, x is -27, y is -2, width 127
        /// and height 22. With no border, only the 25-pixel strip is added.
        /// </summary>
        protected override Rectangle GetAdjustedRect()
        {
            int w = 0;
            int h = 0;

            switch (BorderStyle)
            {
                case BorderStyle.Fixed3D:
                    w = SystemInformation.Border3DSize.Width;
                    h = SystemInformation.Border3DSize.Height;
                    break;

                case BorderStyle.FixedSingle:
                    w = SystemInformation.BorderSize.Width;
                    h = SystemInformation.BorderSize.Height;
                    break;
            }

            int x;
            int y;

            checked
            {
                x = 0 - (w + NC_AREA_WIDTH);
                y = 0 - h;
            }

            return
                new Rectangle
                    (
                        x,
                        y,
                        checked(Width - x),
                        checked(Height - y)
                    );
        }

        /// <summary>
        /// Does nothing before the first GetPopup call, since no color control exists yet.
        /// </summary>
        protected override void PrepareDropDownForShowing()
        {
            if (_colorControl != null)
                _colorControl.SelectedColor = GetColorFromField();
        }

        protected override void OnLeave(EventArgs e)
        {
            // Rewriting the text normalises what was typed, and the swatch is then invalidated to
            // match it.
            FormatColor();
            InvalidateNC();
            base.OnLeave(e);
        }

        protected override void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            base.OnDropDownClosed(sender, e);

            if (_colorControl != null)
            {
                switch (e.CloseReason)
                {
                    // Dismissals by clicking away, by a focus change, by Close or by the keyboard
                    // leave the field unchanged.
                    case ToolStripDropDownCloseReason.AppClicked:
                    case ToolStripDropDownCloseReason.AppFocusChange:
                    case ToolStripDropDownCloseReason.CloseCalled:
                    case ToolStripDropDownCloseReason.Keyboard:
                        break;

                    case ToolStripDropDownCloseReason.ItemClicked:
                        SelectedColor = _colorControl.SelectedColor;

                        if (ColorChosenFromDropDown != null)
                            ColorChosenFromDropDown(this, EventArgs.Empty);
                        break;
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base runs first, so the rectangle adjusted below is its result, and the swatch
            // is painted after the base has handled WM_NCPAINT.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case User32.WM_NCCALCSIZE:
                    {
                        // Both forms of the message start with the proposed window rectangle, so only
                        // that rectangle is read and written back.
                        // Moving the client's left edge right by 25 reserves the strip for the
                        // swatch.
                        RECT s = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
                        s.left += NC_AREA_WIDTH;
                        Marshal.StructureToPtr(s, m.LParam, false);
                        break;
                    }

                case User32.WM_NCPAINT:
                    DrawColor(m.HWnd);
                    break;
            }
        }

        void FormatColor()
        {
            if (!ReadOnly)
                SetFieldFromColor(GetColorFromField());
        }

        Color GetColorFromField()
        {
            return ColorLookup.GetColorFromString(UnmaskedText);
        }

        void SetFieldFromColor(Color c)
        {
            Text = ColorLookup.GetStringFromColor(c);
        }

        /// <summary>
        /// GetWindowDC covers the whole window, so coordinates start at the outer corner, and both
        /// rectangles are offset by the border size.
        /// </summary>
        void DrawColor(IntPtr handle)
        {
            Rectangle ncRect = GetNCRect();
            Rectangle colorRect = GetColorRect();

            IntPtr dc;
            dc = User32.GetWindowDC(handle);

            using (Graphics g = Graphics.FromHdc(dc))
            {
                using (SolidBrush b = new SolidBrush(BackColor))
                {
                    g.FillRectangle(b, ncRect);
                }

                using (SolidBrush b = new SolidBrush(this.SelectedColor))
                {
                    g.FillRectangle(b, colorRect);
                }

                // DrawRectangle with a one-pixel pen covers height plus one rows, so shrinking the
                // height by one keeps the outline's bottom edge within the filled swatch.
                colorRect.Height--;
                g.DrawRectangle(SystemPens.WindowText, colorRect);
            }

            // The DC is released only after the Graphics that wraps it has been disposed.
            User32.ReleaseDC(handle, dc);
        }

        Rectangle GetColorRect()
        {
            int x = 0;
            int y = 0;

            switch (BorderStyle)
            {
                case BorderStyle.Fixed3D:
                    x = SystemInformation.Border3DSize.Width;
                    y = SystemInformation.Border3DSize.Height;
                    break;

                case BorderStyle.FixedSingle:
                    x = SystemInformation.BorderSize.Width;
                    y = SystemInformation.BorderSize.Height;
                    break;
            }

            // The swatch height follows ButtonSize rather than the window height.
            return new Rectangle(x, y, NC_AREA_COLOR_WIDTH, ButtonSize.Height);
        }

        Rectangle GetNCRect()
        {
            int x = 0;
            int y = 0;

            switch (BorderStyle)
            {
                case BorderStyle.Fixed3D:
                    x = SystemInformation.Border3DSize.Width;
                    y = SystemInformation.Border3DSize.Height;
                    break;

                case BorderStyle.FixedSingle:
                    x = SystemInformation.BorderSize.Width;
                    y = SystemInformation.BorderSize.Height;
                    break;
            }

            int h;
            // The strip height is the window height minus the top and bottom borders: a height of
            // 22 with a 2-pixel Fixed3D border gives 18.
            checked { h = Height - y*2; }

            return new Rectangle(x, y, NC_AREA_WIDTH, h);
        }
    }
}
