using System.Diagnostics.CodeAnalysis;

using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Sys {
	/// <summary>
	/// Rectangle structure
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[System.Serializable]
	public struct Rect : IDumpableObject {
		/// <summary>
		/// Y grows upward: Top is the largest Y and Bottom = Top - Height + 1. Edges are inclusive,
		/// so a width of 5 from Left 10 gives Right 14.
		/// </summary>
		private readonly double _left;
		private readonly double _top;
		private readonly double _width;
		private readonly double _height;

		public Rect(double left, double top, double width, double height) {
			_left = left;
			_top = top;
			_width = width;
			_height = height;
		}

		public Rect(SketchRect sr) {
			_left = sr.X;
			_top = sr.Y;
			_width = sr.Width;
			_height = sr.Height;
		}

		/// <summary>
		/// Takes the XY bounding box of the polygon. asWindowsCoord negates Top for a downward Y
		/// axis. Width and Height use the inclusive +1 rule, so X from 0 to 9 gives Width 10.
		/// </summary>
		public Rect(Polygon poly, bool asWindowsCoord) {
			var bc = poly.GetBoundingCube();
			_left = bc.Lo.X;
			_top = asWindowsCoord ? -bc.Hi.Y : bc.Hi.Y;
			_width = RectWidth(bc.Lo.X, bc.Hi.X);
			_height = RectHeight(bc.Hi.Y, bc.Lo.Y);
		}

		/// <summary>
		/// Size is the absolute difference of the corners, so swapped corners give the same Width
		/// and Height. X and Y always come from the first point.
		/// </summary>
		public Rect(PointD topLeftPt, PointD bottomRightPt) {
			_left = topLeftPt.X;
			_top = topLeftPt.Y;
			_width = topLeftPt.X - bottomRightPt.X;
			_width = System.Math.Abs(_width);
			_height = topLeftPt.Y - bottomRightPt.Y;
			_height = System.Math.Abs(_height);
		}

		// Only accessors, no setters (immutable)

		public double X {
			get { return _left; }
		}

		public double Y {
			get { return _top; }
		}

		public double Width {
			get { return _width; }
		}

		public double Height {
			get { return _height; }
		}

		public double Left {
			get { return X; }
		}

		public double Top {
			get { return Y; }
		}

		public double Right {
			get { return RectRight(_left, _width); }
		}

		public double Bottom {
			get { return RectBottom(_top, _height); }
		}

		/// <summary>
		/// Inclusive count: left 10 and right 14 give 5.
		/// </summary>
		public static double RectWidth(double left, double right) {
			return (right - left + 1);
		}

		/// <summary>
		/// Top lies above bottom here: top 20 and bottom 16 give 5.
		/// </summary>
		public static double RectHeight(double top, double bottom) {
			return (top - bottom + 1);
		}

		public static double RectRight(double left, double width) {
			return (left + width - 1);
		}

		public static double RectBottom(double top, double height) {
			return (top - height + 1);
		}

		// Corner locations
		// top left
		public PointD GetTopLeft() { return new PointD(_left, _top); }
		public PointD GetTopRight() { return new PointD(RectRight(_left, _width), _top); }
		public PointD GetBottomLeft() { return new PointD(_left, RectBottom(_top, _height)); }

		public PointD GetBottomRight() {
			return new PointD(RectRight(_left, _width), RectBottom(_top, _height));
		}

		/// <summary>
		/// Grows by zoom on every side, and Top rises because Y grows upward. Zoom 2 on (10, 20, 5,
		/// 5) gives (8, 22, 9, 9).
		/// </summary>
		public Rect Zoom(double zoom) {
			return new Rect(_left - zoom, _top + zoom, _width + zoom * 2, _height + zoom * 2);
		}

		/// <summary>
		/// Convert to Polygon class
		/// </summary>
		/// <returns></returns>
		public Polygon GetPolygon() {
			PointD p0 = new PointD(_left, _top, 0);
			PointD p1 = new PointD(Right, _top, 0);
			PointD p2 = new PointD(Right, Bottom, 0);
			PointD p3 = new PointD(_left, Bottom, 0);
			return new Polygon(p0, p1, p2, p3);
		}

		//! Check if P is inside rect (or on an edge)
		public bool PointIn(PointD point) {
			double xx = point.X, yy = point.Y;

			// Points on an edge count as inside.
			if (xx < Left || xx > Right || yy < Bottom || yy > Top)
				return false;
			return true;
		}

		//! True if overlap - compares integers using eps...
		public bool Overlap(Rect other)
		{
			// Any single test that proves the rectangles apart on one axis rejects. Otherwise they
			// overlap.
			if (SktMathExt.GT(Bottom, other.Top, 1)) { return false; }
			if (SktMathExt.LT(Top, other.Bottom, 1)) { return false; }
			if (SktMathExt.LT(Right, other.Left, 1)) { return false; }
			if (SktMathExt.GT(Left, other.Right, 1)) { return false; }
			return true;
		}

		//! detailed version doesn't use integer eps...used in comparing tests results for consistent discrepancy 
		public bool Overlap(Rect other, double eps)
		{
			if (SktMathExt.GT(Bottom, other.Top, eps)) { return false; }
			if (SktMathExt.LT(Top, other.Bottom, eps)) { return false; }
			if (SktMathExt.LT(Right, other.Left, eps)) { return false; }
			if (SktMathExt.GT(Left, other.Right, eps)) { return false; }
			return true;
		}

		/// <summary>
		/// Convenience overlap calc, if there is such a global function then it should 
		/// really be here anyway so that the code here can be optimised for this situation
		/// </summary>
		/// <param name="line"></param>
		public bool Overlap(LineSeg line) {
			// The endpoint check also catches a segment lying wholly inside, which crosses no
			// side.
			if (PointIn(line.P0)) return true;
			if (PointIn(line.P1)) return true;

			Polygon poly = GetPolygon();
			for (var j = 0; j < 4; j++) {
				var myseg = poly.GetSide(j);
				if (line.IntersectsXY(myseg)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Convenience overlap calc, if there is such a global function then it should 
		/// really be here anyway so that the code here can be optimised for this situation
		/// </summary>
		/// <param name="poly"></param>
		public bool Overlap(Polygon poly) {

			Polygon myPoly = this.GetPolygon();
			// Must do an XY calulation since comprison is irrelevant of Z
			if (myPoly.IntersectXY(poly)) return true;

			// Need to do further checks if one poly is br complete enclosure of other
			PointD p0 = myPoly.P0;
			// Edge intersection misses full containment, so one vertex of each polygon is tested
			// inside the other.
			if (poly.IsPtInside(p0)) return true;
			p0 = poly.P0;
			if (myPoly.IsPtInside(p0)) return true;

			return false;
		}

		/// <summary>
		/// Convenience method to scale a rect by a pair of factors and returns
		/// scaled rect
		/// </summary>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		/// <returns></returns>
		public Rect ScaleXY(double scaleX, double scaleY) {
			// Position is scaled as well as size, so the rectangle moves relative to the origin.
			return new Rect(_left * scaleX, _top * scaleY, _width * scaleX, _height * scaleY);
		}

		public override string ToString() {
			return Left + "," + Top + "," + Width + "," + Height;
		}
	}
}
