/*
 * Lets the user drag an arrow's two ends. The shared line adorner supplies the thumbs, the
 * dragging and the canvas clamping, while this subclass maps the start point to ArrowTailPoint and
 * the end point to ArrowTipPoint.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ixrerio.UI.Global.Shapes;

namespace Ixrerio.UI.Global
{
    internal class ArrowManipulationAdorner : LineBaseManipulationAdorner
    {
        private Arrow _arrow;

        public ArrowManipulationAdorner(Arrow arrow, double canvasWidth, double canvasHeight)
            : base(arrow, canvasWidth, canvasHeight)
        {
            _arrow = arrow;
        }

        protected override Point GetStartPoint()
        {
            Point headPoint = _arrow.ArrowTailPoint;
            return new Point(headPoint.X, _arrow.ArrowTailPoint.Y);
        }

        protected override Point GetEndPoint()
        {
            Point tailPoint = _arrow.ArrowTipPoint;
            return new Point(tailPoint.X, _arrow.ArrowTipPoint.Y);
        }

        protected override void SetStartPoint(Point p)
        {
            _arrow.ArrowTailPoint = p;
            // InvalidateVisual forces a new layout pass, so ArrangeOverride reads the points again
            // and moves the thumbs to them.
            this.InvalidateVisual();
        }

        protected override void SetEndPoint(Point p)
        {
            _arrow.ArrowTipPoint = p;
            this.InvalidateVisual();
        }
    }
}
