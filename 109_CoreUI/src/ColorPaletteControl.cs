/*
 * Shows a fixed 8-by-5 grid of 40 color swatches, highlights the one under the mouse and reports a
 * chosen color through the ColorSelected event. Mouse movement sets the hovered index, and a click
 * turns that index into the selected color and raises the event. Painting reads both the hovered
 * index and the selected color to draw a raised or sunken frame around a cell. The paint and
 * hit-test loops walk the same layout, starting at (6, 5) with an 18-pixel stride and a new row
 * after every eighth cell, so a change to one loop must be matched in the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI
{
    /// <summary>
    /// Color palette displaying 40 colors.
    /// </summary>
    public class ColorPaletteControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The last column's swatches start at x 132 and the last row's at y 77, which leaves room
        /// for their 3-pixel frames inside 156 by 100.
        /// </summary>
        private static readonly Size PREFERRED_SIZE = new Size(156, 100);
        /// <summary>
        /// Row-major order with eight colors per row, so index i is drawn in row i / 8 and column i
        /// % 8.
        /// </summary>
        private readonly Color[] colorList = {
                                            Color.FromArgb(0,0,0), Color.FromArgb(153,51,0), Color.FromArgb(51,51,0), Color.FromArgb(0,51,0), Color.FromArgb(0,51,102), Color.FromArgb(0,0,128), Color.FromArgb(51,51,153), Color.FromArgb(51,51,51),
                                            Color.FromArgb(128,0,0), Color.FromArgb(255,102,0),Color.FromArgb(128,128,0),Color.FromArgb(0,128,0),Color.FromArgb(0,128,128),Color.FromArgb(0,0,255),Color.FromArgb(102,102,153),Color.FromArgb(128,128,128),
                                            Color.FromArgb(255,0,0),Color.FromArgb(255,153,0),Color.FromArgb(153,204,0),Color.FromArgb(51,153,102),Color.FromArgb(51,204,204),Color.FromArgb(51,102,255),Color.FromArgb(128,0,128),Color.FromArgb(153,153,153),
                                            Color.FromArgb(255,0,254),Color.FromArgb(255,204,0),Color.FromArgb(255,255,0),Color.FromArgb(0,255,0),Color.FromArgb(0,255,255),Color.FromArgb(0,204,255),Color.FromArgb(153,51,102),Color.FromArgb(192,192,192),
                                            Color.FromArgb(255,153,204),Color.FromArgb(255,204,153),Color.FromArgb(255,255,153),Color.FromArgb(204,255,204),Color.FromArgb(204,255,255),Color.FromArgb(153,204,255),Color.FromArgb(204,153,255),Color.FromArgb(255,255,255)
                                        };
        /// <summary>
        /// Index of the cell under the mouse, or -1 when there is none.
        /// </summary>
        private int _colorIndex = -1;
        /// <summary>
        /// -50 means not yet set; OnPaint fills it once with the first index whose color matches
        /// the selection and never resets it.
        /// </summary>
        private int _keyboardIndex = -50;
        private Color _selectedColor = Color.Black;

        public ColorPaletteControl()
            : base()
        {
            // Double buffering, with all painting done in WM_PAINT, avoids flicker from the
            // frequent Invalidate calls made on hover.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
        }

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                // Assigning the current color again does nothing: no repaint and no event.
                if (_selectedColor != value)
                {
                    _selectedColor = value;
                    Invalidate(); // repaint
                    OnColorSelected(_selectedColor);
                }
            }
        }

        public static Size PreferredSize
        {
            get { return PREFERRED_SIZE; }
        }

        /// <summary>
        /// Ignores the proposed size and returns the fixed size, so layout cannot stretch or shrink
        /// the palette.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return PreferredSize;
        }

        public event ColorSelectedHandler ColorSelected;

        private void OnColorSelected(Color color)
        {
            // The handler is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot leave it null.
            ColorSelectedHandler handler = ColorSelected;
            if (handler != null)
            {
                ColorEventArgs args = new ColorEventArgs(color);
                handler(this, args);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen p = new Pen(SystemColors.ControlDark);
            Pen pw = new Pen(SystemColors.ControlLightLight);
            var b = new SolidBrush(SystemColors.ControlLightLight);
            // Worked position: cell 13 is in row 1, column 5, so the loop reaches it at x = 6 + 5
            // * 18 = 96, y = 5 + 18 = 23.
            int x = 6, y = 5;
            for (int i = 0; i < 40; i++)
            {
                // The hovered cell gets a raised look, light on top and left with a dark bottom
                // and right edge. This look takes priority over the selected look when both apply
                // to one cell.
                if (_colorIndex == i)
                {
                    e.Graphics.DrawRectangle(pw, x - 3, y - 3, 17, 17);
                    e.Graphics.DrawLine(p, x - 2, y + 14, x + 14, y + 14);
                    e.Graphics.DrawLine(p, x + 14, y - 2, x + 14, y + 14);
                }
                else if (_selectedColor.ToArgb() == colorList[i].ToArgb())
                {

                    if (_keyboardIndex == -50) _keyboardIndex = i;
                    // The selected cell gets a sunken look: a light 18-pixel square with a dark
                    // top and left edge.
                    e.Graphics.FillRectangle(b, x - 3, y - 3, 18, 18);
                    e.Graphics.DrawLine(p, x - 3, y - 3, x + 13, y - 3);
                    e.Graphics.DrawLine(p, x - 3, y - 3, x - 3, y + 13);
                }
                // Each swatch is filled 11 pixels square and outlined after its frame, so the
                // frame stays behind the swatch.
                e.Graphics.FillRectangle(new SolidBrush(colorList[i]), x, y, 11, 11);
                e.Graphics.DrawRectangle(p, x, y, 11, 11);
                if ((i + 1) % 8 == 0)
                {
                    x = 6;
                    y += 18;
                }
                else
                    x += 18;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Uses the live cursor position rather than the event's coordinates, converting it
            // from screen to client space.
            if (RectangleToScreen(ClientRectangle).Contains(Cursor.Position))
            {
                Point clientPoint = PointToClient(Cursor.Position);
                int x = 6, y = 5;
                for (int i = 0; i < 40; i++)
                {
                    // Each hit box is 17 pixels wide and starts 3 pixels above and left of the
                    // swatch. With an 18-pixel stride, the 1-pixel gap between boxes hits nothing,
                    // and the code below then clears the hover.
                    if (SetColorIndex(new Rectangle(x - 3, y - 3, 17, 17), clientPoint, i))
                        return;

                    if ((i + 1) % 8 == 0)
                    {
                        x = 6;
                        y += 18;
                    }
                    else
                        x += 18;
                }
            }

            // Reached when the cursor is outside the control or between cells; the repaint removes
            // the hover frame.
            if (_colorIndex != -1)
            {
                _colorIndex = -1;
                Invalidate(); // repaint
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Clicks made when no cell is hovered are ignored.
            if (_colorIndex < 0)
                return;

            if (_colorIndex < 40)
            {
                // The field is written directly instead of through SelectedColor, so the event
                // fires on every click, including a click on the color already selected.
                _selectedColor = colorList[_colorIndex];
            }
            else if (_colorIndex == 100)
            {
                // An index of 100 selects transparent; any other out-of-range index keeps the
                // current color but still raises the event.
                _selectedColor = Color.Transparent;
            }
            OnColorSelected(_selectedColor);
        }

        protected bool SetColorIndex(Rectangle rc, Point pt, int index)
        {
            // Returns true whenever the point is inside, even if the index did not change, so the
            // caller stops scanning. The repaint runs only when the hovered cell actually changes.
            if (rc.Contains(pt))
            {
                if (_colorIndex != index)
                {
                    _colorIndex = index;
                    Invalidate(); // repaint
                }
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ColorPaletteControl";
            this.Size = new Size(156, 100);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Carries the chosen color to ColorSelected handlers; the value is fixed at construction.
        /// </summary>
        public class ColorEventArgs : EventArgs
        {
            private readonly Color _color;

            public ColorEventArgs(Color color)
            {
                _color = color;
            }

            public Color Color
            {
                get { return _color; }
            }
        }

        public delegate void ColorSelectedHandler(object sender, ColorEventArgs e);
    }
}
