/*
 * Draws a 14-by-14 round button with a white underlay, a back-color fill, a 1-pixel outline and a
 * 2-pixel glyph, and reports whether a point falls on it. The glyph is a pair of chevrons pointing
 * up, down, left or right, or a close mark. Each public Draw method first stores the x,y it was
 * given, then paints the circle and then the glyph from those stored coordinates. So HitTest and
 * the ButtonX/Y/Right/Bottom properties describe the last drawn position, or the constructor's
 * position before any draw. Pens are built from the current fore color and rebuilt whenever it
 * changes, while the back color is read on each draw; callers should Dispose the instance to free
 * the pens.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Core.UI
{
    public class CollapsibleButton : IDisposable
    {
        /// <summary>
        /// Geometry in pixels; the chevron points below are offsets from the button's top-left
        /// corner inside this 14 by 14 box.
        /// </summary>
        const int BORDER_WIDTH = 1;
        const int BUTTON_WIDTH = 14;
        const int BUTTON_HEIGHT = 14;
        const int CHEVRON_WIDTH = 6;
        const int CHEVRON_HEIGHT = 6;
        const int CHEVRON_SPACING = 4;
        
        /// <summary>
        /// All three pens use the current fore color; SetPens replaces them together and Dispose
        /// frees them.
        /// </summary>
        Pen _borderPen;
        Pen _buttonPen;
        Pen _chevronPen;

        /// <summary>
        /// The 2-pixel pen used for every glyph stroke.
        /// </summary>
        Pen ChevronPen
        {
            get
            {
                return _chevronPen;
            }
        }
        /// <summary>
        /// Outline pen for the circle; it returns the 1-pixel border pen.
        /// </summary>
        Pen ButtonPen
        {
            get
            {
                return _borderPen;
            }
        }
        /// <summary>
        /// Starts as the default Color value, whose alpha is 0, so until SetBackColor is called the
        /// circle shows only its white underlay.
        /// </summary>
        private Color _currentBackColor;
        public int ButtonX
        {
            get
            {
                return _buttonX;
            }
        }

        public int ButtonY
        {
            get
            {
                return _buttonY;
            }
        }
        /// <summary>
        /// Right and bottom edges are the origin plus the box size, e.g. a button drawn at (10, 20)
        /// has ButtonRight 24 and ButtonBottom 34.
        /// </summary>
        public int ButtonRight
        {
            get
            {
                return _buttonX + BUTTON_WIDTH;
            }
        }

        public int ButtonBottom
        {
            get
            {
                return ButtonY + BUTTON_HEIGHT;
            }
        }
        /// <summary>
        /// Bounds are inclusive on all four sides, so the button at (10, 20) accepts X from 10 to
        /// 24 and Y from 20 to 34, the same span the DrawEllipse outline covers. The test is
        /// rectangular, so points in the corners outside the circle also count as hits.
        /// </summary>
        public bool HitTest(int X, int Y)
        {
            if (X >= ButtonX
                && X <= ButtonRight
                && Y >= ButtonY
                && Y <= ButtonBottom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the SetPens call in the
        /// constructor already builds white pens.
        /// </summary>
        private Color _currentForeColor = Color.White;

        int _buttonX;
        int _buttonY;

        /// <summary>
        /// x and y set the position HitTest uses until the first Draw call moves it.
        /// </summary>
        public CollapsibleButton(int x, int y)
        {
            SetPens();
            _buttonX = x;
            _buttonY = y;
        }
        
        /// <summary>
        /// Disposes any existing pens before replacing them, so repeated SetForeColor calls do not
        /// pile up live pens. On the first call from the constructor all three fields are null and
        /// only the creation runs. The glyph pen is one pixel wider than the outline pens, 2
        /// against 1.
        /// </summary>
        void SetPens()
        {
            if (_borderPen != null)
            {
                _borderPen.Dispose();
            }
            if (_buttonPen != null)
            {
                _buttonPen.Dispose();
            }
            if (_chevronPen != null)
            {
                _chevronPen.Dispose();
            }
            _borderPen = new Pen(_currentForeColor, BORDER_WIDTH);
            _buttonPen = new Pen(_currentForeColor, BORDER_WIDTH);
            _chevronPen = new Pen(_currentForeColor, BORDER_WIDTH + 1);
        }

        /// <summary>
        /// Draw Collapse button on the owner's graphics at x,y.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        public void DrawCollapseButton(Graphics g, int x, int y, int width)
        {
            // Storing the position before painting makes both the drawing helpers and later
            // HitTest calls use this x,y.
            _buttonX = x;
            _buttonY = y;
            // Circle first, then glyph, so the chevrons are painted over the fill.
            DrawCollapseExpandButtonCircle(g);
            DrawCollapseChevrons(g);
        }

        /// <summary>
        /// Draw Expand button on the owner's graphics at x,y.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        public void DrawExpandButton(Graphics g, int x, int y, int width)
        {
            _buttonX = x;
            _buttonY = y;
            DrawCollapseExpandButtonCircle(g);
            // Two downward chevrons, the counterpart of the upward pair used for collapse.
            DrawExpandChevrons(g);
        }

        /// <summary>
        /// Draw Left button on the owner's graphics at x,y.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        public void DrawLeftButton(Graphics g, int x, int y, int width)
        {
            _buttonX = x;
            _buttonY = y;
            DrawCollapseExpandButtonCircle(g);
            // Left and right glyphs share the same vertical layout and differ only by mirroring
            // across the button's width.
            DrawChevronsLeft(g);
        }

        /// <summary>
        /// Draw Right button on the owner's graphics at x,y.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        public void DrawRightButton(Graphics g, int x, int y, int width)
        {
            _buttonX = x;
            _buttonY = y;
            DrawCollapseExpandButtonCircle(g);
            DrawChevronsRight(g);
        }

        /// <summary>
        /// Draw Close button on the owner's graphics at x,y.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        public void DrawCloseButton(Graphics g, int x, int y, int width)
        {
            _buttonX = x;
            _buttonY = y;
            DrawCollapseExpandButtonCircle(g);
            DrawCloseX(g);
        }


        void DrawCollapseExpandButtonCircle(Graphics g)
        {
            // Anti-aliasing is set on the caller's Graphics object and stays set after this call
            // returns.
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Create rectangle.
            Rectangle rect = new Rectangle(ButtonX, ButtonY, BUTTON_WIDTH, BUTTON_HEIGHT);
            // Create gradient brush.
            LinearGradientBrush brush = new LinearGradientBrush(rect, GetBackColor(), GetBackColor(), LinearGradientMode.ForwardDiagonal);

            // A white fill goes down first and the back-color fill over it, so a partly
            // transparent back color blends with white rather than with whatever the owner painted
            // beneath. Both gradient stops use the same color, so the gradient brush paints one
            // flat color.
            SolidBrush sb = new SolidBrush(Color.White);
            g.FillEllipse(sb, ButtonX, ButtonY, BUTTON_WIDTH, BUTTON_HEIGHT);
            g.FillEllipse(brush, ButtonX, ButtonY, BUTTON_WIDTH, BUTTON_HEIGHT);
            // Draw circle outline.
            g.DrawEllipse(ButtonPen, ButtonX, ButtonY, BUTTON_WIDTH, BUTTON_HEIGHT);
        }

        /// <summary>
        /// Draw the collapse chevrons.
        /// </summary>
        void DrawCollapseChevrons(Graphics g)
        {
            // The top chevron's tip is at offset y 2 and the bottom one's at y 7, so the pair
            // reads as a double upward arrow.
            DrawCollapseChevronsTopChevron(g);
            DrawCollapseChevronsBottomChevron(g);
        }

        /// <summary>
        /// Draws a downward V with its tip at offset (7, 6) and an upward V below it with its tip
        /// at (7, 8). The two tips face each other two pixels apart, forming a crossed shape in the
        /// middle of the button.
        /// </summary>
        void DrawCloseX(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Point topLeft = new Point(ButtonX + 4, ButtonY + 3);
            Point middle = new Point(ButtonX + 4 + 3, ButtonY + 3 + 3);
            Point topRight = new Point(ButtonX + 4 + 6, ButtonY + 3);

            Point[] points = { topLeft, middle, topRight };
            g.DrawLines(ChevronPen, points);

            Point bottomLeft = new Point(ButtonX + 4, ButtonY + 3 + 3 + CHEVRON_SPACING + 1);
            Point middle2 = new Point(ButtonX + 4 + 3, ButtonY + 3 + CHEVRON_SPACING + 1);
            Point bottomRight = new Point(ButtonX + 4 + 6, ButtonY + 3 + 3 + CHEVRON_SPACING + 1);

            Point[] points2 = { bottomLeft, middle2, bottomRight };
            g.DrawLines(ChevronPen, points2);
        }

        /// <summary>
        /// Two left-pointing chevrons with tips at offsets (3, 7) and (8, 7), each spanning y 4 to
        /// 10; the second is shifted CHEVRON_SPACING + 1 = 5 pixels right.
        /// </summary>
        void DrawChevronsLeft(Graphics g)
        {
            Point top = new Point(ButtonX + 3 + 3, ButtonY + 10 - 6);
            Point left = new Point(ButtonX + 3, ButtonY + 7);
            Point bottom = new Point(ButtonX + 3 + 3, ButtonY + 10);

            Point[] points = { top, left, bottom };
            g.DrawLines(ChevronPen, points);

            Point top1 = new Point(ButtonX + 3 + 3 + CHEVRON_SPACING + 1, ButtonY + 7 - 3);
            Point middle1 = new Point(ButtonX + 3 + CHEVRON_SPACING + 1, ButtonY + 7);
            Point bottom1 = new Point(ButtonX + 3 + 3 + CHEVRON_SPACING + 1, ButtonY + 7 + 3);

            Point[] points1 = { top1, middle1, bottom1 };
            g.DrawLines(ChevronPen, points1);
        }

        /// <summary>
        /// Mirror of DrawChevronsLeft measured from the right edge: with BUTTON_WIDTH 14 the tips
        /// land at offsets (11, 7) and (6, 7), and the second chevron is shifted 5 pixels left.
        /// </summary>
        void DrawChevronsRight(Graphics g)
        {
            Point top = new Point(ButtonX + BUTTON_WIDTH - 6, ButtonY + 10 - 6);
            Point right = new Point(ButtonX + BUTTON_WIDTH - 3, ButtonY + 7);
            Point bottom = new Point(ButtonX + BUTTON_WIDTH - 6, ButtonY + 10);

            Point[] points = { top, right, bottom };
            g.DrawLines(ChevronPen, points);

            Point top1 = new Point(ButtonX + BUTTON_WIDTH - 6 - CHEVRON_SPACING - 1, ButtonY + 7 - 3);
            Point middle1 = new Point(ButtonX + BUTTON_WIDTH - 3 - CHEVRON_SPACING - 1, ButtonY + 7);
            Point bottom1 = new Point(ButtonX + BUTTON_WIDTH - 6 - CHEVRON_SPACING - 1, ButtonY + 7 + 3);

            Point[] points1 = { top1, middle1, bottom1 };
            g.DrawLines(ChevronPen, points1);
        }

        /// <summary>
        /// Draw the collapse chevrons.
        /// </summary>
        void DrawCollapseChevronsTopChevron(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Offsets (4, 5), (7, 2), (10, 5): the middle point is highest, so the stroke points
            // up.
            Point topLeft = new Point(ButtonX + 4,              ButtonY + CHEVRON_HEIGHT - 1);
            Point middle = new Point(ButtonX + 4 + 3,           ButtonY + CHEVRON_HEIGHT - 3 - 1);
            Point topRight = new Point(ButtonX + 4 + CHEVRON_WIDTH, ButtonY + CHEVRON_HEIGHT - 1);

            Point[] points = { topLeft, middle, topRight };
            g.DrawLines(ChevronPen, points);
        }
        
        /// <summary>
        /// Draw the collapse chevrons.
        /// </summary>
        void DrawCollapseChevronsBottomChevron(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Same shape as the top chevron moved down 5 pixels: (4, 10), (7, 7), (10, 10).
            Point bottomLeft  = new Point(ButtonX + 4,              ButtonY + CHEVRON_HEIGHT + 4);
            Point middle2     = new Point(ButtonX + 4 + 3,          ButtonY + CHEVRON_HEIGHT + 4 - 3);
            Point bottomRight = new Point(ButtonX + 4 + CHEVRON_WIDTH, ButtonY + CHEVRON_HEIGHT + 4);

            Point[] points2 = { bottomLeft, middle2, bottomRight };
            g.DrawLines(ChevronPen, points2);
        }

        /// <summary>
        /// Draw the expand chevrons.
        /// </summary>
        void DrawExpandChevrons(Graphics g)
        {
            // Two downward chevrons, with tips at offset y 6 and y 11.
            DrawExpandChevronsTopChevron(g);
            DrawExpandChevronsBottomChevron(g);
        }

        /// <summary>
        /// Draw the expand chevrons.
        /// </summary>
        void DrawExpandChevronsTopChevron(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Offsets (4, 3), (7, 6), (10, 3): the middle point is lowest, so the stroke points
            // down.
            Point topLeft = new Point(ButtonX + 4,              ButtonY + 3);
            Point middle =  new Point(ButtonX + 4 + 3,          ButtonY + 3 + 3);
            Point topRight = new Point(ButtonX + 4 + CHEVRON_WIDTH, ButtonY + 3);

            Point[] points = { topLeft, middle, topRight };
            g.DrawLines(ChevronPen, points);
        }

        /// <summary>
        /// Draw the expand chevrons.
        /// </summary>
        void DrawExpandChevronsBottomChevron(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // (4, 8), (7, 11), (10, 8): the top chevron moved down 5 pixels.
            Point bottomLeft = new Point(ButtonX + 4,              ButtonY + 3 + CHEVRON_SPACING + 1);
            Point middle2    = new Point(ButtonX + 4 + 3,          ButtonY + CHEVRON_HEIGHT + CHEVRON_SPACING + 1);
            Point bottomRight = new Point(ButtonX + 4 + CHEVRON_WIDTH, ButtonY + 3 + CHEVRON_SPACING + 1);

            Point[] points2 = { bottomLeft, middle2, bottomRight };
            g.DrawLines(ChevronPen, points2);
        }

        /// <summary>
        /// Set the backcolor to use
        /// </summary>
        /// <param name="c"></param>
        public void SetBackColor(Color c)
        {
            // The value is only stored here and takes effect on the next Draw call, which reads it
            // through GetBackColor.
            _currentBackColor = c; 
        }
        public void SetForeColor(Color c)
        {
            // The fore color reaches the outline and glyphs only through the pens, so they must be
            // rebuilt here; the change shows on the next draw.
            _currentForeColor = c;
            SetPens();
        }

        public Color GetBackColor()
        {
            return _currentBackColor; 
        }

        #region IDisposable Members
        /// <summary>
        /// The finalizer passes false, which skips the pen disposal branch, so pens are released
        /// only through an explicit Dispose call.
        /// </summary>
        ~CollapsibleButton()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose graphics objects.
        /// </summary>
        public void Dispose()
        {
            // Frees the pens, then suppresses finalization because the finalizer has nothing
            // further to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose the managed objects owned by this instance.
                if (_borderPen != null)
                {
                    _borderPen.Dispose();
                }
                if (_buttonPen != null)
                {
                    _buttonPen.Dispose();
                }
                if (_chevronPen != null)
                {
                    _chevronPen.Dispose();
                }
            }
        }
        #endregion

    }
}
