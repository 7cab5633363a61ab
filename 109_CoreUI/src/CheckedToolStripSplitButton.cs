/*
 * Draws a highlighted background behind a ToolStripSplitButton while its Checked flag is set,
 * using one of two colour schemes. ButtonDisplayMode chooses the scheme; Auto is resolved once per
 * process from the operating system version and cached in a static field. Setting the mode
 * rebuilds the brush and pen. OnPaint fills and outlines the button area with them before the base
 * class draws the button on top. Setting Checked repaints and raises CheckedChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Core.UI
{
    public class CheckedToolStripSplitButton : ToolStripSplitButton
    {
        public enum DisplayMode
        {
            Xp,
            Vista7,
            Auto
        }
        // Caches the auto display mode (Vista/7 or Xp)
        private static DisplayMode? _autoDisplayMode = null;

        // Colours ,pen and brush used for the checked state
        private Brush _brush;
        private DisplayMode _buttonDisplayMode;
        private Rectangle _buttonRect;
        private bool _checked;
        private Pen _pen;

        public CheckedToolStripSplitButton()
        {
            // Setting the property rather than the field runs SetBrushPenColor, so the brush and
            // pen exist before the first paint.
            ButtonDisplayMode = DisplayMode.Auto;
            _checked = false;
        }

        [Category("Behavior"),
        Description("Specifies if the button is in the checked state or not"),
        DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Every assignment invalidates and raises CheckedChanged, even when the value is
                // unchanged.
                _checked = value;
                Invalidate();
                if (CheckedChanged != null)
                {
                    CheckedChanged(this, EventArgs.Empty);
                }
            }
        }

        [Category("Behavior"),
        Description("Determines what the checked state will look like"),
        DefaultValue(DisplayMode.Auto)]
        public DisplayMode ButtonDisplayMode
        {
            // Reports the mode set on this instance.
            get { return _buttonDisplayMode; }
            set
            {
                _buttonDisplayMode = value;
                SetBrushPenColor();
                Invalidate();
            }
        }

        private static DisplayMode GetAutoDisplayMode()
        {
            // Resolved on first use and then cached for the process. NT major version 6 maps to
            // Vista7. Any other NT major version, such as 5 or 10, and any non-NT platform map to
            // Xp.
            if (_autoDisplayMode == null)
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT)
                {
                    int majorVer = os.Version.Major;
                    if (majorVer == 6)
                    {
                        // Vista or 7
                        _autoDisplayMode = DisplayMode.Vista7;
                    }
                    else
                    {
                        // NT
                        _autoDisplayMode = DisplayMode.Xp;
                    }
                }
                else
                {
                    // Win 95 - ME ( No rounded buttons - default 
                    // to Xp mode rather than Vista mode )
                    _autoDisplayMode = DisplayMode.Xp;
                }
            }
            return _autoDisplayMode.Value;
        }

        private DisplayMode GetDisplayMode()
        {
            // Auto resolves to the cached auto mode; any other stored mode is used as is.
            return _buttonDisplayMode == DisplayMode.Auto ? GetAutoDisplayMode() : _buttonDisplayMode;
        }

        private void SetBrushPenColor()
        {
            UpdateRectangle();
            // Each mode change allocates a fresh brush and pen, so the previous GDI objects are
            // released first.
            DisposeBrushPen();

            if (GetDisplayMode() == DisplayMode.Xp)
            {
                // Xp colours
                Color colour1 = Color.FromArgb(255, 220, 150);
                Color colour2 = Color.FromArgb(255, 171, 83);
                // The gradient is laid out over the rectangle as it stands when the mode is set.
                // Later size changes update _buttonRect in OnPaint but do not rebuild this brush.
                _brush = new LinearGradientBrush(_buttonRect, colour1, colour2, LinearGradientMode.Vertical);
                _pen = new Pen(Color.FromArgb(0, 0, 128));
            }
            else
            {
                // Vista/7 Colours
                _brush = new SolidBrush(Color.FromArgb(194, 224, 255));
                _pen = new Pen(Color.FromArgb(51, 153, 255));
            }
        }

        /// <summary>
        /// The height is reduced by 1 because DrawRectangle outlines one pixel beyond the given
        /// size, which keeps the bottom edge inside the item. The width is reduced by 12. Example:
        /// a 60 by 22 item gives a 48 by 21 rectangle.
        /// </summary>
        private void UpdateRectangle()
        {
            // Create the rectangle to fill (0, 0, Width, Height decrements)
            _buttonRect = new Rectangle(0,
              0,
              Width - 12,
              Height - 1);
        }

        private void DisposeBrushPen()
        {
            if (_brush != null)
            {
                _brush.Dispose();
                _brush = null;
            }
            if (_pen != null)
            {
                _pen.Dispose();
                _pen = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Refreshed on every paint, so the fill and outline follow the current size.
            UpdateRectangle();

            // The custom background is drawn first, so the image, text and arrow from the base
            // paint land on top of it.
            if (Checked)
            {
                // Draw our own background colours when checked
                e.Graphics.FillRectangle(_brush, _buttonRect);
                e.Graphics.DrawRectangle(_pen, _buttonRect);
            }

            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The brush and pen are released whatever the value of disposing.
            DisposeBrushPen();
        }

        public event EventHandler CheckedChanged;
    }
}
