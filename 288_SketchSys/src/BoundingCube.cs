using Sketch.Interface.Extras;
using Sketch.Sys;
namespace Sketch.Sys
{
	/// <summary>
	/// An axis-aligned box from Lo to Hi.
	/// </summary>
	public struct BoundingCube : IDumpableObject
	{
		public BoundingCube(PointD pLo, PointD pHi)
		{
			Lo = pLo;
			Hi = pHi;
		}

		/// <summary>
		/// The box around every point of the polygons; Empty when there are none.
		/// </summary>
		public BoundingCube(Polygons polys)
		{
			BoundingCube bc = Empty;
			foreach (Polygon poly in polys)
			{
				bc = bc + poly.GetBoundingCube();
			}
			Lo = bc.Lo;
			Hi = bc.Hi;
		}

		/// <summary>
		/// True when any X or Y bound still equals the sentinel from Empty. Z is not tested.
		/// </summary>
		public bool IsEmpty()
		{
			// what if it contains a line parallel to Y or X?			
			if (this.Lo.X == PointD.Max.X || this.Lo.Y == PointD.Max.Y ||
				this.Hi.X == PointD.Min.X || this.Hi.Y == PointD.Min.Y)
			{
				return true;
			}

			return false;
		}

		public PointD Lo
		{
			get;
		}

		public PointD Hi
		{
			get;
		}

		/// <summary>
		/// Inverted on purpose: adding a point to Empty yields that point's box. The Delta values
		/// of Empty are negative.
		/// </summary>
		public static readonly BoundingCube Empty = new BoundingCube(PointD.Max, PointD.Min);

		/// <summary>
		/// Expands a bounding cube to include a new point.
		/// </summary>
		/// <param name="bc">Source bounding cube</param>
		/// <param name="p">Point to include</param>
		/// <returns>Result bounding cube</returns>
		public static BoundingCube operator +(in BoundingCube bc, PointD p)
		{
			var newLo = PointD.GetMin(bc.Lo, p);
			var newHi = PointD.GetMax(bc.Hi, p);

			return new BoundingCube(newLo, newHi);
		}

		/// <summary>
		/// Unites two bounding cubes.
		/// </summary>
		/// <param name="bc1">Bounding cube 1</param>
		/// <param name="bc2">Bounding cube 2</param>
		/// <returns>Result bounding cube</returns>
		public static BoundingCube operator +(in BoundingCube bc1, in BoundingCube bc2)
		{
			var newLo = PointD.GetMin(bc1.Lo, bc2.Lo);
			var newHi = PointD.GetMax(bc1.Hi, bc2.Hi);

			return new BoundingCube(newLo, newHi);
		}

		/// <summary>
		///  Expands a bounding cube by x, y and z
		/// </summary>
		public BoundingCube Expand(double x, double y, double z = 0)
		{
			var lo = new PointD(Lo.X - x, Lo.Y - y, Lo.Z - z);
			var hi = new PointD(Hi.X + x, Hi.Y + y, Hi.Z + z);

			return new BoundingCube(lo, hi);
		}

		/// <summary>
		/// Expands a bounding cube by a point
		/// </summary>
		/// <param name="vec">Point used to expand this bounding cube</param>
		/// <returns>Result bounding cube</returns>
		public BoundingCube Expand(PointD vec)
		{
			var lo = new PointD(Lo.X - vec.X, Lo.Y - vec.Y, Lo.Z - vec.Z);
			var hi = new PointD(Hi.X + vec.X, Hi.Y + vec.Y, Hi.Z + vec.Z);

			return new BoundingCube(lo, hi);
		}

		// The six boundaries
		public double LoX { get { return Lo.X; } }
		public double LoY { get { return Lo.Y; } }
		public double LoZ { get { return Lo.Z; } }
		public double HiX { get { return Hi.X; } }
		public double HiY { get { return Hi.Y; } }
		public double HiZ { get { return Hi.Z; } }

		// Difference along selected axes
		public double DeltaX { get { return Hi.X - Lo.X; } }
		public double DeltaY { get { return Hi.Y - Lo.Y; } }
		public double DeltaZ { get { return Hi.Z - Lo.Z; } }

		/// <summary>
		/// Bounding box area in XY-plane
		/// </summary>
		public double AreaXY { get { return DeltaX * DeltaY; } }

		/// <summary>
		/// Diagonal length, from Lo to Hi
		/// </summary>
		public double DiagonalLength { get { return (Hi - Lo).Magnitude; } }

		/// <summary>
		/// Diagonal length projected to XY-plane
		/// </summary>
		public double DiagonalLengthXY { get { return (Hi - Lo).MagnitudeXY; } }

		/// <summary>
		/// Returns the center
		/// </summary>
		public PointD CenterPoint { get { return PointD.GetMidPoint(Lo, Hi); } }

		public double CenterX { get { return (LoX + HiX) * 0.5; } }

		public double CenterY { get { return (LoY + HiY) * 0.5; } }

		/// <summary>
		/// An XY-oriented Rect of Bounding Cube
		/// </summary>
		public Rect GetRectXY()
		{
			// The rect starts at the top-left corner, taking Y as pointing up.
			return new Rect(Lo.X, Hi.Y, DeltaX, DeltaY);
		}

		/// <summary>
		/// An XZ-oriented Rect of Bounding Cube
		/// </summary>
		public Rect GetRectXZ()
		{
			return new Rect(Lo.X, Hi.Z, DeltaX, DeltaZ);
		}

		/// <summary>
		/// Get top-left corner in the XY-plane
		/// </summary>
		public PointD TopLeftXY { get { return new PointD(Lo.X, Hi.Y, 0); } }

		/// <summary>
		/// Get top-right corner in the XY-plane
		/// </summary>
		public PointD TopRightXY { get { return new PointD(Hi.X, Hi.Y, 0); } }

		/// <summary>
		/// Get bottom-left corner in the XY-plane
		/// </summary>
		public PointD BottomLeftXY { get { return new PointD(Lo.X, Lo.Y, 0); } }

		/// <summary>
		/// Get bottom-right corner in the XY-plane
		/// </summary>
		public PointD BottomRightXY { get { return new PointD(Hi.X, Lo.Y, 0); } }

		/// <summary>
		/// Length, Width and Height are the same as DeltaX, DeltaY and DeltaZ.
		/// </summary>
		public double Length
		{
			get { return Hi.X - Lo.X; }
		}

		public double Width
		{
			get { return Hi.Y - Lo.Y; }
		}

		public double Height
		{
			get { return Hi.Z - Lo.Z; }
		}

		/// <summary>
		/// Get a polygon of bounding cube
		/// </summary>
		public Polygons GetPolygons()
		{
			var polygons = new Polygons(6);

			var p0 = new PointD(Lo.X, Lo.Y, Lo.Z);
			var p2 = new PointD(Hi.X, Lo.Y, Lo.Z);
			var p3 = new PointD(Hi.X, Hi.Y, Lo.Z);
			var p4 = new PointD(Lo.X, Hi.Y, Lo.Z);
			var poly = new Polygon(p4, p3, p2, p0);
			polygons.Add(poly);
			var p5 = new PointD(Lo.X, Lo.Y, Hi.Z);
			var p6 = new PointD(Hi.X, Lo.Y, Hi.Z);
			var p7 = new PointD(Hi.X, Hi.Y, Hi.Z);
			var p8 = new PointD(Lo.X, Hi.Y, Hi.Z);
			poly = new Polygon(p5, p6, p7, p8);
			polygons.Add(poly);

			var p9 = new PointD(Lo.X, Lo.Y, Lo.Z);
			var p10 = new PointD(Hi.X, Lo.Y, Lo.Z);
			var p11 = new PointD(Hi.X, Lo.Y, Hi.Z);
			var p12 = new PointD(Lo.X, Lo.Y, Hi.Z);
			poly = new Polygon(p9, p10, p11, p12);
			polygons.Add(poly);
			var p13 = new PointD(Hi.X, Lo.Y, Lo.Z);
			var p14 = new PointD(Hi.X, Hi.Y, Lo.Z);
			var p15 = new PointD(Hi.X, Hi.Y, Hi.Z);
			var p16 = new PointD(Hi.X, Lo.Y, Hi.Z);
			poly = new Polygon(p13, p14, p15, p16);
			polygons.Add(poly);
			var p17 = new PointD(Hi.X, Hi.Y, Lo.Z);
			var p18 = new PointD(Lo.X, Hi.Y, Lo.Z);
			var p19 = new PointD(Lo.X, Hi.Y, Hi.Z);
			var p20 = new PointD(Hi.X, Hi.Y, Hi.Z);
			poly = new Polygon(p17, p18, p19, p20);
			polygons.Add(poly);
			var p21 = new PointD(Lo.X, Hi.Y, Lo.Z);
			var p22 = new PointD(Lo.X, Lo.Y, Lo.Z);
			var p23 = new PointD(Lo.X, Lo.Y, Hi.Z);
			var p24 = new PointD(Lo.X, Hi.Y, Hi.Z);
			poly = new Polygon(p21, p22, p23, p24);
			polygons.Add(poly);

			return polygons;
		}

		/// <summary>
		/// Get a polygon of a bounding cube in the XY-plane
		/// </summary>
		public Polygon GetPolygonXY(double z = 0)
		{
			var p4 = new PointD(Lo.X, Hi.Y, z);
			var p3 = new PointD(Hi.X, Hi.Y, z);
			var p2 = new PointD(Hi.X, Lo.Y, z);
			var p0 = new PointD(Lo.X, Lo.Y, z);

			return new Polygon(p4, p3, p2, p0);
		}

		/// <summary>
		/// Get corners of the bounding cube
		/// </summary>
		public PointD[] GetCorners()
		{
			// In the corner index, bit 2 picks X, bit 1 picks Y and bit 0 picks Z, with 0 meaning
			// Lo and 1 meaning Hi. For example, index 5 is (Hi.X, Lo.Y, Hi.Z).
			return new[]
			{
				new PointD(Lo.X, Lo.Y, Lo.Z), new PointD(Lo.X, Lo.Y, Hi.Z),
				new PointD(Lo.X, Hi.Y, Lo.Z), new PointD(Lo.X, Hi.Y, Hi.Z),
				new PointD(Hi.X, Lo.Y, Lo.Z), new PointD(Hi.X, Lo.Y, Hi.Z),
				new PointD(Hi.X, Hi.Y, Lo.Z), new PointD(Hi.X, Hi.Y, Hi.Z)
			};
		}

		public bool OverlapsXY(in BoundingCube other, double eps = 0, bool strict = true)
		{
			return OverlapsXY(in this, in other, eps, strict);
		}

		/// <summary>
		/// Checks whether two bounding cubes overlap in the XY-plane.
		/// </summary>
		public static bool OverlapsXY(in BoundingCube a, in BoundingCube b, double eps, bool strict)
		{
			// In strict mode, boxes that only share an edge do not overlap. Otherwise touching
			// counts. Z is ignored in both modes.
			if(strict)
			{
				return SktMathExt.GT(a.HiX, b.LoX, eps) && SktMathExt.GT(a.HiY, b.LoY, eps)
								  && SktMathExt.LT(a.LoX, b.HiX, eps) && SktMathExt.LT(a.LoY, b.HiY, eps);
			}
			else
			{
				return SktMathExt.GE(a.HiX, b.LoX, eps) && SktMathExt.GE(a.HiY, b.LoY, eps)
									&& SktMathExt.LE(a.LoX, b.HiX, eps) && SktMathExt.LE(a.LoY, b.HiY, eps);
			}
		}

		/// <summary>
		/// This overload is always strict and uses a tolerance of 0.
		/// </summary>
		public bool Overlaps(in BoundingCube other)
		{
			return Overlaps(in other, 0);
		}

		public bool Overlaps(in BoundingCube other, double eps)
		{
			return Overlaps(this, other, eps, true);
		}

		/// <summary>
		/// Checks whether two bounding cubes intersect in 3D
		/// </summary>
		public static bool Overlaps(in BoundingCube a, in BoundingCube b, double eps, bool strict)
		{
			if (strict)
			{
				return SktMathExt.GT(a.Hi.X, b.Lo.X, eps) && SktMathExt.GT(a.Hi.Y, b.Lo.Y, eps) && SktMathExt.GT(a.Hi.Z, b.Lo.Z, eps)
									&& SktMathExt.LT(a.Lo.X, b.Hi.X, eps) && SktMathExt.LT(a.Lo.Y, b.Hi.Y, eps) && SktMathExt.LT(a.Lo.Z, b.Hi.Z, eps);
			}
			else
			{
				return SktMathExt.GE(a.Hi.X, b.Lo.X, eps) && SktMathExt.GE(a.Hi.Y, b.Lo.Y, eps) && SktMathExt.GE(a.Hi.Z, b.Lo.Z, eps)
									&& SktMathExt.LE(a.Lo.X, b.Hi.X, eps) && SktMathExt.LE(a.Lo.Y, b.Hi.Y, eps) && SktMathExt.LE(a.Lo.Z, b.Hi.Z, eps);
			}
		}

		/// <summary>
		/// Test wheather A belongs to inside B, in terms of bounding cube in the XY-plane.
		/// </summary>
		public static bool IsAInsideBXY(in BoundingCube a, in BoundingCube b, double eps = 1E-6)
		{
			return SktMathExt.GE(a.Lo.X, b.Lo.X, eps) && SktMathExt.LE(a.Hi.X, b.Hi.X, eps) &&
				   SktMathExt.GE(a.Lo.Y, b.Lo.Y, eps) && SktMathExt.LE(a.Hi.Y, b.Hi.Y, eps);
		}

		/// <summary>
		/// Test whether a point belongs to the bounding cube.
		/// </summary>
		public bool IsPtInsideXY(PointD pt, double eps = 1E-6)
		{
			// A point on the boundary counts as inside.
			return SktMathExt.GE(pt.X, Lo.X, eps) && SktMathExt.GE(pt.Y, Lo.Y, eps) &&
				   SktMathExt.LE(pt.X, Hi.X, eps) && SktMathExt.LE(pt.Y, Hi.Y, eps);
		}

		/// <summary>
		/// Check whether a two bounding cubes touch along the X axis.
		/// </summary>
		public static bool TouchX(in BoundingCube a, in BoundingCube b)
		{
			// Uses exact comparisons with no tolerance, and a shared boundary counts as touching.
			return a.Hi.X >= b.Lo.X && a.Lo.X <= b.Hi.X;
		}

		/// <summary>
		/// Check whether a two bounding cubes touch along the Y axis.
		/// </summary>
		public static bool TouchY(in BoundingCube a, in BoundingCube b)
		{
			return a.Hi.Y >= b.Lo.Y && a.Lo.Y <= b.Hi.Y;
		}
		

		public static bool TouchXandY(in BoundingCube a, in BoundingCube b)
		{
			return TouchX(a, b) && TouchY(a, b);
		}

	}
}
