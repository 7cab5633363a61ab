using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Core.Sys.Drawing;

namespace Ixrerio.UI.Global.Shapes
{
	public static class ArrowExtensions
	{
		/// <summary>
		/// Returns the Geometry of the Shape
		/// </summary>
		/// <returns>PathGeometry to draw the shape</returns>
		public static PathGeometry GetGeometry(this Arrow arrow)
		{
			//Get the degree of the line at the given tip and tail points
			double arrowDegree = Triangle.AngleBetweenPoints(arrow.ArrowTailPoint, arrow.ArrowTipPoint, true);

			//Calculate the points, within an isosceles triangle, that point to the given tip
			Point[] trianglePoints = Triangle.CreateTrianglePoints(arrowDegree, 70, arrow.GetArrowSideWidth(), arrow.ArrowTipPoint);

			//Create a new PathFigure
			PathFigure figure = new PathFigure();

			//Add the segments to the PathFigure
			figure.StartPoint = arrow.ArrowTailPoint;
			figure.Segments.Add(new LineSegment()
			{
				Point = arrow.ArrowTipPoint
			});

			PathFigure arrowHead = new PathFigure();
			arrowHead.StartPoint = trianglePoints[1];
			arrowHead.Segments.Add(new LineSegment()
			{
				Point = arrow.ArrowTipPoint
			});
			arrowHead.Segments.Add(new LineSegment()
			{
				Point = trianglePoints[2]
			});

			return new PathGeometry()
			{
				Figures = new PathFigureCollection()
				{
					figure,
					arrowHead
				}
			};
		}

		public static double GetArrowSideWidth(this Arrow arrow)
		{
			if (!(arrow.StrokeThickness > 0))
				return 0;

			return (arrow.StrokeThickness * 1.5) + 10;
		}

		public static void MoveArrow(this Arrow arrow, double xTranslate, double yTranslate)
		{
			arrow._tip.X += xTranslate;
			arrow._tip.Y += yTranslate;
			arrow._tail.X += xTranslate;
			arrow._tail.Y += yTranslate;

			arrow.UpdateGeometry();
		}
	}
}
