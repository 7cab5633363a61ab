/*
 * Base adorner for two-point shapes. Derived classes read and write the start and end points, and
 * this class supplies one thumb for each. Layout centres the thumbs on the current points. A drag
 * adds its delta to the point, clamps it to the canvas bounds and hands it to the derived setter.
 * The abstract getters run only during arrange and drag handling, after the derived constructor
 * has stored its shape.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace Ixrerio.UI.Global
{
    internal abstract class LineBaseManipulationAdorner : System.Windows.Documents.Adorner
    {
        const int THUMBWIDTH = 8;
        const int THUMBHEIGHT = 8;

        /// <summary>
        /// tipThumb follows the start point and endThumb follows the end point.
        /// </summary>
        Thumb tipThumb;
        Thumb endThumb;
        protected double _canvasWidth;
        protected double _canvasHeight;

        protected VisualCollection visualCollection;

        protected abstract Point GetStartPoint();
        protected abstract Point GetEndPoint();
        protected abstract void SetStartPoint(Point p);
        protected abstract void SetEndPoint(Point p);

        protected LineBaseManipulationAdorner(Shape lineShape , double canvasWidth, double canvasHeight)
            : base(lineShape)
        {
            visualCollection = new VisualCollection(this);

            // Building the thumbs calls none of the abstract members, so derived fields need not
            // be set yet.
            BuildTipThumb();
            BuildEndThumb();

            _canvasWidth = canvasWidth;
            _canvasHeight = canvasHeight;
        }

        void BuildEndThumb()
        {
            endThumb = BuildCommonThumb();
            endThumb.DragDelta += new DragDeltaEventHandler(EndDragDelta);
            visualCollection.Add(endThumb);
        }

        void BuildTipThumb()
        {
            tipThumb = BuildCommonThumb();
            tipThumb.DragDelta += new DragDeltaEventHandler(TipDragDelta);
            visualCollection.Add(tipThumb);
        }

        private static Thumb BuildCommonThumb()
        {
            Thumb thumb = new Thumb()
            {
                Cursor = Cursors.Hand,
                Width = THUMBWIDTH,
                Height = THUMBHEIGHT,
                Background = Brushes.YellowGreen
            };
            return thumb;
        }


        protected override int VisualChildrenCount
        {
            get { return visualCollection.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualCollection[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Point start = GetStartPoint();
            Point end = GetEndPoint();

            // Each thumb is centred on its point, and 8/2 is integer division. A point at (30, 50)
            // therefore gives an 8x8 rect at (26, 46).
            Rect endRect = new Rect(end.X - THUMBWIDTH/2, end.Y - THUMBHEIGHT/2, THUMBWIDTH, THUMBHEIGHT);
            Rect startRect = new Rect(start.X - THUMBWIDTH/2, start.Y-THUMBHEIGHT/2, THUMBWIDTH, THUMBHEIGHT);

            tipThumb.Arrange(startRect);
            endThumb.Arrange(endRect);

            return finalSize;
        }

        void EndDragDelta(object sender, DragDeltaEventArgs e)
        {
            Point p = GetEndPoint();
            double x = p.X + e.HorizontalChange;
            double y = p.Y + e.VerticalChange;

            // Clamps each axis into 0..canvas size. For example, X 95 plus a drag of +10 with
            // canvas width 100 ends at 100.
            x = (0 > x) ? 0 : (x > _canvasWidth ? _canvasWidth : x);
            y = (0 > y) ? 0 : (y > _canvasHeight ? _canvasHeight : y);

            p.X = x;
            p.Y = y;
            SetEndPoint(p);
        }

        void TipDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Same steps as EndDragDelta, applied to the start point through SetStartPoint.
            Point p = GetStartPoint();
            double x = p.X + e.HorizontalChange;
            double y = p.Y + e.VerticalChange;


            x = (0 > x) ? 0 : (x > _canvasWidth ? _canvasWidth : x);
            y = (0 > y) ? 0 : (y > _canvasHeight ? _canvasHeight : y);

            p.X = x;
            p.Y = y;

            SetStartPoint(p);
        }

    }
}
