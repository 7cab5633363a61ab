/*
 * Lets the user drag the two ends of a Line. The base adorner handles the thumbs and the canvas
 * clamping, while this class maps the start point to X1/Y1 and the end point to X2/Y2.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace Ixrerio.UI.Global
{
    internal class LineManipulationAdorner : LineBaseManipulationAdorner
    {
        private Line _myLine;

        public LineManipulationAdorner(Line line, double canvasWidth, double canvasHeight)
            : base(line, canvasWidth, canvasHeight)
        {
            _myLine = line;
        }

        protected override Point GetStartPoint()
        {
            // A new Point is built from the coordinates on each call, so the base always reads the
            // line's current values.
            return new Point(_myLine.X1, _myLine.Y1);
        }

        protected override Point GetEndPoint()
        {
            return new Point(_myLine.X2, _myLine.Y2);
        }

        protected override void SetStartPoint(Point p)
        {
            _myLine.X1 = p.X;
            _myLine.Y1 = p.Y;
        }

        protected override void SetEndPoint(Point p)
        {
            _myLine.X2 = p.X;
            _myLine.Y2 = p.Y;
        }
    }
}
