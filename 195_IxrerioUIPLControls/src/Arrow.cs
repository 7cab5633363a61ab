/*
 * Draws a straight shaft through the centre of the control, horizontal or vertical, with a
 * two-stroke arrowhead at one end. The tip is at the right or bottom end, or at the left or top
 * end when rotated. Color, Thickness, Horiz and Rotate each update the shared pen or a flag and
 * then call PaintMe, so the control redraws at once. A size change redraws the same way. All
 * drawing goes through Arrow_Paint, which is wired to the Paint event. The control owns the pen
 * and disposes it with itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixrerio.UI.PLControls {
    public class Arrow : UserControl {
        private bool _rotate = false;
        /// <summary>
        /// Supplies both the colour and the width for every stroke, so changing Color or Thickness
        /// restyles the whole arrow.
        /// </summary>
        private Pen _pen = new Pen(Color.Black);
        private bool   _horiz = true;
        
        public Arrow() {
            InitializeComponent();
        }
        protected override void  Dispose(bool disposing) {
            if (disposing && _pen != null) {
                _pen.Dispose();
            }
 	         base.Dispose(disposing);
        }
        private void InitializeComponent() {
            Name = "Arrow";
            Size = new System.Drawing.Size(64, 16);

            SizeChanged += new System.EventHandler(Arrow_SizeChanged);
            Paint += new PaintEventHandler(Arrow_Paint);
        }
        public Color Color { 
            get {return _pen.Color; }
            set {
                _pen.Color = value;
                PaintMe();
            }
        }
        public float Thickness {
            get { return _pen.Width; }
            set {
                _pen.Width = value;
                PaintMe();
            }
        }
         public bool Horiz {
            get { return _horiz; }
            set { 
                _horiz = value; 
                PaintMe();
            }
        }
        /// <summary>
        /// False puts the tip at the right (horizontal) or bottom (vertical); true puts it at the
        /// left or top.
        /// </summary>
        public bool Rotate {
            get { return _rotate; }
            set {
                _rotate = value;
                PaintMe();
            }
        }

        /// <summary>
        /// Paints immediately rather than waiting for invalidation: it builds a Graphics from the
        /// window handle and calls OnPaint, which raises Paint and runs Arrow_Paint. Reading Handle
        /// creates the window handle if it does not exist yet.
        /// </summary>
        private void PaintMe() {
            using (Graphics g = Graphics.FromHwnd(this.Handle)) {
                OnPaint(new PaintEventArgs(g, ClientRectangle));
            }
        }
        private void Arrow_Paint(object sender, PaintEventArgs e) {

            // Half the pen width, truncated, insets the tip so a wide pen stays inside the
            // control; a 1-pixel pen gives 0.
            int thickness = (int) (_pen.Width / 2f);
            int hcenter = Height / 2;
            int vcenter = Width / 2;

            // Clearing first is required because PaintMe draws over whatever is already on screen.
            e.Graphics.Clear(BackColor);
            if (_horiz) {
                e.Graphics.DrawLine(_pen, 0, hcenter, Width, hcenter);
            }
            else {
                e.Graphics.DrawLine(_pen, vcenter, 0, vcenter, Height);
            }

            int point1;
            if ( _horiz ) {
                if (_rotate) {
                    // With Height 16 and thickness 0: point1 is 8, and the strokes run (8,0) to
                    // (0,8) and (8,15) to (0,7), forming a left-pointing tip.
                    point1 = hcenter + thickness;
                    e.Graphics.DrawLine(_pen, point1, 0, thickness, hcenter);
                    e.Graphics.DrawLine(_pen, point1, Height - 1, thickness, hcenter - 1);
                }
                else {
                    // With Width 64, Height 16 and thickness 0: point1 is 56, and the strokes run
                    // (56,0) to (64,8) and (56,15) to (64,7). Each wing spans half the height.
                    point1 = Width - hcenter - thickness;
                    e.Graphics.DrawLine(_pen, point1, 0, Width - thickness, hcenter);
                    e.Graphics.DrawLine(_pen, point1, Height - 1, Width - thickness, hcenter - 1);
                }
            }
            else {
                if (_rotate) {
                    point1 = vcenter + thickness;
                    e.Graphics.DrawLine(_pen, 0, point1, vcenter, thickness);
                    e.Graphics.DrawLine(_pen, Width - 1, point1, vcenter - 1, thickness);
                }
                else {
                    point1 = Height - vcenter - thickness;
                    e.Graphics.DrawLine(_pen, 0, point1, vcenter, Height - thickness);
                    e.Graphics.DrawLine(_pen, Width - 1, point1, vcenter - 1, Height - thickness);
                }
            }
        }

        private void Arrow_SizeChanged(object sender, System.EventArgs e) {
            PaintMe();
        }
    }
}
