/*
 * Static GDI+ helpers paint small grid glyphs: a double chevron toggle, a bold left or right
 * scroll arrow, and a rectangle with clipped corners. Each one draws directly onto the caller's
 * Graphics. Only the chevron method changes the transform, and it wraps that change in a graphics
 * container so the caller's state is back in place on return.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace XV.UI {
	public class BaseGridDrawing {

        /// <summary>
        /// With integer division these give a chevron path that runs from (-2, 1) through (0, -1)
        /// to (2, 1). That is four pixels wide and two tall, centred on the origin.
        /// </summary>
        public const int CHEVRON_WIDTH = 4;
        public const int CHEVRON_HEIGHT = 2;
        public const int CHEVRON_BTN_WIDTH = 15;
        public const int CHEVRON_BTN_HEIGHT = 15;
        public const int SCROLL_BTN_WIDTH = 15;
        public const int SCROLL_BTN_HEIGHT = 15;


        /// <summary>
        /// Draws two stacked chevrons centred in rect, each stroked twice one pixel apart for a
        /// two-pixel line. expanded picks the direction of the first; isShow spreads them further
        /// apart and turns the second to face the other way. When highlight is set,
        /// textOnlyHighlight chooses between recolouring the strokes and filling the whole rect.
        /// </summary>
        public static void DrawChevronButton(Rectangle rect, Graphics g, bool isVertical, bool expanded,
            bool highlight, bool textOnlyHighlight, bool isShow, Brush highlightBrush) {
            GraphicsPath gp = new GraphicsPath();
            Matrix m = new Matrix();
            Pen outPen = SystemPens.ControlDark;
            GraphicsContainer gContainer = null;

            if (textOnlyHighlight) {
                if (highlight) {
                    outPen = SystemPens.HighlightText;
                }
            }

            // A horizontal button is drawn in a space turned a quarter turn about the rect. For a
            // square rect, such as 15 by 15, the turned area lands back on the same square, so the
            // chevrons point sideways. EndContainer at the end undoes this.
            if (!isVertical) {
                gContainer = g.BeginContainer();
                m.Translate(rect.Left, rect.Top);
                m.Rotate(-90);
                m.Translate(-rect.Left - rect.Height, -rect.Top);
                g.Transform = m;
            }
            m.Reset();

            if (highlight && !textOnlyHighlight) {
                g.FillRectangle(highlightBrush, rect);
                g.DrawRectangle(SystemPens.Highlight, rect);
            }

            gp.AddLine(-CHEVRON_WIDTH / 2, CHEVRON_HEIGHT / 2,
                0, -CHEVRON_HEIGHT / 2);
            gp.AddLine(gp.GetLastPoint(),
                new Point(CHEVRON_WIDTH / 2, CHEVRON_HEIGHT / 2));
            if (!expanded) {
                m.Rotate(180);
                gp.Transform(m);
            }

            // For a rect 15 pixels high without isShow, top = Y + (15 - 5) / 2 = Y + 5. With
            // isShow the gap is 6 and top = Y + (15 - 8) / 2 + 1 = Y + 4.
            int chevronHeight = 3;
            int top = rect.Y + (rect.Height - (CHEVRON_HEIGHT + chevronHeight)) / 2;
            if (isShow) {
                chevronHeight = 6;
                top = rect.Y + (rect.Height - (CHEVRON_HEIGHT + chevronHeight)) / 2 + 1;
            }

            GraphicsPath topPath = (GraphicsPath)gp.Clone();
            m.Reset();
            m.Translate(rect.X + rect.Width / 2, top);
            topPath.Transform(m);
            g.DrawPath(outPen, topPath);

            m.Reset();
            m.Translate(0, 1);
            topPath.Transform(m);
            g.DrawPath(outPen, topPath);

            // In show mode the second chevron starts from a fresh copy, turned a half turn from
            // the first. It is placed at Y + (Height - 9) / 2 + 1, which is Y + 4 for a 15-pixel
            // rect, and the chevronHeight shift below then puts it at Y + 10.
            if (isShow) {
                m.Reset();
                topPath = (GraphicsPath)gp.Clone();
                m.Rotate(180);
                topPath.Transform(m);
                m.Reset();
                m.Translate(rect.X + rect.Width / 2, rect.Y + (rect.Height - (CHEVRON_HEIGHT + chevronHeight + 1)) / 2 + 1);
                topPath.Transform(m);
            }

            // Without isShow, topPath still sits one pixel below the first chevron. This shift of
            // 3 puts the second, same-facing chevron at Y + 9 for a 15-pixel rect.
            m.Reset();
            m.Translate(0, chevronHeight);
            topPath.Transform(m);
            g.DrawPath(outPen, topPath);

            m.Reset();
            m.Translate(0, 1);
            topPath.Transform(m);
            g.DrawPath(outPen, topPath);

            if (gContainer != null) {
                g.EndContainer(gContainer);
            }
        }

        /// <summary>
        /// Draws a bold arrowhead centred in rect: three nested V shapes. Their apexes step one
        /// pixel back from a tip three pixels off centre; the outer arms reach 4 pixels and the
        /// inner ones 3.
        /// </summary>
        public static void DrawHScrollButton(Rectangle rect, Graphics g, bool right,
            bool highlight, Brush highlightBrush, Pen forePen, Pen highlightOutlinePen) {

            if (highlight) {
                g.FillRectangle(highlightBrush, rect);
                g.DrawRectangle(highlightOutlinePen, rect);
            }

            Point lastLineStartpoint;
            if (right) {
                lastLineStartpoint = new Point(rect.X + rect.Width / 2 + 3, rect.Y + rect.Height / 2);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 4, lastLineStartpoint.Y - 4);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 4, lastLineStartpoint.Y + 4);
                lastLineStartpoint.Offset(-1, 0);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 3, lastLineStartpoint.Y - 3);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 3, lastLineStartpoint.Y + 3);
                lastLineStartpoint.Offset(-1, 0);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 3, lastLineStartpoint.Y - 3);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X - 3, lastLineStartpoint.Y + 3);
            } else {
                lastLineStartpoint = new Point(rect.X + rect.Width / 2 - 3, rect.Y + rect.Height / 2);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 4, lastLineStartpoint.Y - 4);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 4, lastLineStartpoint.Y + 4);
                lastLineStartpoint.Offset(1, 0);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 3, lastLineStartpoint.Y - 3);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 3, lastLineStartpoint.Y + 3);
                lastLineStartpoint.Offset(1, 0);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 3, lastLineStartpoint.Y - 3);
                g.DrawLine(forePen, lastLineStartpoint.X, lastLineStartpoint.Y, lastLineStartpoint.X + 3, lastLineStartpoint.Y + 3);
            }
        }

        /// <summary>
        /// Outlines rect as an octagon whose corners are cut 2 pixels each way, filling it first
        /// when a brush is given. The fill goes before the outline so the outline stays on top; a
        /// null fillBrush gives the outline alone.
        /// </summary>
        public static void DrawRoundedRect(Rectangle rect, Graphics g, Pen outlinePen, Brush fillBrush) {

            Point[] clip = new Point[9];
            clip[0] = new Point(rect.Left + 2, rect.Top);
            clip[1] = new Point(rect.Right - 2, rect.Top);
            clip[2] = new Point(rect.Right, rect.Top + 2);
            clip[3] = new Point(rect.Right, rect.Bottom - 2);
            clip[4] = new Point(rect.Right - 2, rect.Bottom);
            clip[5] = new Point(rect.Left + 2, rect.Bottom);
            clip[6] = new Point(rect.Left, rect.Bottom - 2);
            clip[7] = new Point(rect.Left, rect.Top + 2);
            // The ninth point repeats the first, so DrawLines closes the outline.
            clip[8] = new Point(rect.Left + 2, rect.Top);

            if (fillBrush != null) {
                rect.Inflate(-2, -2);
                rect.Offset(1, 1);
                g.FillPolygon(fillBrush, clip, FillMode.Winding);
            }

            g.DrawLines(outlinePen, clip);
            
        }
    }
}
