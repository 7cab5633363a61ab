/*
 * Provides geometric checks for sketch polygons and segments, a label-placement search, a font
 * resource accessor and an intersection record. DataCalculators.SelfIntersectPoly2D fills the
 * preallocated distance arrays of a DataSelfIntersectPoly2D; EvalutatorInsideOutRoom then walks
 * those arrays and, for suspect entries, asks DataCalculators.SegOnSeg2D for a DataIsSegOnSeg2D
 * whose EvaluatorAnyTOverlap decides whether two sides really run alongside each other.
 * EvaluateOffsetSides classifies two sides as same-direction, opposite or crossing and finds their
 * meeting point. FindLabelPosition keeps its bins and bounding box in fields that one Find call
 * resets, fills and then shrinks, in that order.
 */
using System;
using System.Diagnostics;
using System.Linq;

using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Sys
{
	public static class DataCalculators
	{
		/// <summary>
		/// Fills a DataIsSegOnSeg2D with XY-plane measures between two segments: squared lengths,
		/// the four endpoint-to-endpoint squared distances, the 2D cross product of their
		/// directions, sin² of the angle between them, and each endpoint's projection T and squared
		/// distance onto the other segment. A null side returns the evaluator with the sides stored
		/// and Valid left false.
		/// </summary>
		public static DataIsSegOnSeg2D SegOnSeg2D( LineSeg sideA, LineSeg sideB )
		{
			DataIsSegOnSeg2D evaluator = new DataIsSegOnSeg2D();
			evaluator.SideA = sideA;
			evaluator.SideB = sideB;

			if ( sideA is null || sideB is null )
			{
				return evaluator;
			}

			PointD a0 = sideA.P0;
			PointD a1 = sideA.P1;
			PointD b0 = sideB.P0;
			PointD b1 = sideB.P1;

			evaluator.LengthAsq = sideA.GetLengthSquaredXY();
			evaluator.LengthBsq = sideB.GetLengthSquaredXY();

			evaluator.DistA0B0Sq = a0.DistanceSquared2D( b0 );
			evaluator.DistA0B1Sq = a0.DistanceSquared2D( b1 );
			evaluator.DistA1B0Sq = a1.DistanceSquared2D( b0 );
			evaluator.DistA1B1Sq = a1.DistanceSquared2D( b1 );

			double dxa = a1.X - a0.X;
			double dya = a1.Y - a0.Y;
			double dxb = b1.X - b0.X;
			double dyb = b1.Y - b0.Y;

			evaluator.CrossProduct = (dxa * dyb) - (dya * dxb);
			// Cross² / (|A|²·|B|²) is sin²θ. Example: A (0,0)-(2,0) and B (0,0)-(0,3) give cross 6
			// and 36 / (4·9) = 1, a right angle. A zero-length side makes this 0/0, which yields
			// NaN rather than throwing.
			evaluator.AngleCheckSq = ( evaluator.CrossProduct * evaluator.CrossProduct ) / (evaluator.LengthAsq * evaluator.LengthBsq);

			// A's endpoints are projected onto B and B's onto A; EvaluatorAnyTOverlap later clamps
			// these T values into [0,1].
			InternalSnapT2D( sideB, a0, out evaluator.A0ProjDistSq, out evaluator.A0ProjT );
			InternalSnapT2D( sideB, a1, out evaluator.A1ProjDistSq, out evaluator.A1ProjT );
			InternalSnapT2D( sideA, b0, out evaluator.B0ProjDistSq, out evaluator.B0ProjT );
			InternalSnapT2D( sideA, b1, out evaluator.B1ProjDistSq, out evaluator.B1ProjT );

			evaluator.Valid = true;
			return evaluator;
		}

		public static DataSelfIntersectPoly2D SelfIntersectPoly2D( Polygon checkPoly )
		{
			if ( checkPoly.Count < 3 )
			{
				return null;
			}

			DataSelfIntersectPoly2D evaluator = new DataSelfIntersectPoly2D( checkPoly );
			int ptToLineIndex = 0, lineToLineIndex = 0;

			for ( int i = 0; i < checkPoly.Count; i++ )
			{
				int prevVertIndex = checkPoly.CircIndex( i - 1 );
				int nextVertIndex = checkPoly.CircIndex( i + 1 );
				PointD pt = checkPoly.GetPoint( i );
				PointD ptNext = checkPoly.GetPoint( nextVertIndex );
				LineSeg line1 = new LineSeg( pt, ptNext );

				for ( int j = 0; j < checkPoly.Count; j++ )
				{
					if ( ( j != prevVertIndex ) && ( j != i ) )
					{
						LineSeg line2 = checkPoly.GetSide( j );
						evaluator.PtToLineDist[ptToLineIndex++] = new SelfIntersectPolyLineResult( DataSelfIntersectPoly2D.CalcPointToLineDist( pt, line2 ), line1, line2, i, j );
						if ( j != nextVertIndex )
						{
							evaluator.PtToLineDist[ptToLineIndex++] = new SelfIntersectPolyLineResult( DataSelfIntersectPoly2D.CalcPointToLineDist( ptNext, line2 ), line1, line2, i, j );
							if ( evaluator.LineToLineDist is object )
							{
								evaluator.LineToLineDist[lineToLineIndex++] = new SelfIntersectPolyLineResult( DataSelfIntersectPoly2D.CalcLineToLineDist( line1, line2 ), line1, line2, i, j );
							}
						}
					}
				}
			}

			return evaluator;
		}


		public static void InternalSnapT2D( LineSeg line2D, PointD pt2D, out double projDistSquared2D, out double projT2D )
		{
			projT2D = line2D.SnapTXY( pt2D );
			PointD pt = line2D.GetPointByT( projT2D );
			projDistSquared2D = pt2D.DistanceSquared2D( pt );
		}


	}
	/// <summary>
	/// Result record for SegOnSeg2D; its public fields are written directly, some as out arguments,
	/// and Valid stays false unless both sides were non-null.
	/// </summary>
	public class DataIsSegOnSeg2D
	{
		public bool Valid;
		public LineSeg SideA;
		public LineSeg SideB;
		public double LengthAsq;
		public double LengthBsq;

		//// The distance between the end points of A and B in squared form
		public double DistA0B0Sq;
		public double DistA0B1Sq;
		public double DistA1B0Sq;
		public double DistA1B1Sq;

		//// The cross product of A and B (comp.sys.graphics.algorithms)
		public double CrossProduct;
		//// Sin squared theta A to B
		public double AngleCheckSq;

		//// The percent of the way along known line, 0 the start, 1 the end.
		public double A0ProjT;
		public double A1ProjT;
		public double B0ProjT;
		public double B1ProjT;

		//// The distance squared of the unknown line's end point to its projection onto the known line
		public double A0ProjDistSq;
		public double A1ProjDistSq;
		public double B0ProjDistSq;
		public double B1ProjDistSq;


		/// <summary>
		/// Construct new evaluator of input vectors. 
		/// </summary>
		public DataIsSegOnSeg2D()
		{
			Valid = false;
		}

		/// <summary>
		/// Clamps T into [0,1]: -0.2 gives 0, 1.3 gives 1. A NaN fails both comparisons and is
		/// returned unchanged.
		/// </summary>
		public static double ClampValueT( double t )
		{
			if ( t < 0 ) return 0;
			if ( t > 1 ) return 1;
			return t;
		}

		//// This will check to see if, given a small offset around the end point of each line that the region covered by each intersects the other if either sides are not 100% overlapped.
		//// An example of an area that fails this check is ------- - <-ascii art representation. Because the start of the right line is not covered by the left line it fails.
		public bool EvaluatorAnyTOverlap( double epsilon )
		{
			// Clamping A's end T values onto B and multiplying their gap by B's length gives the
			// length of B covered by A's shadow; the same is done for B onto A. Example: A
			// (0,0)-(10,0), B (8,1)-(20,1): A projects to T 0 and 2/12 on B, a span of 2; B
			// projects to T 0.8 and 1 on A, also a span of 2. It expects SideA and SideB to be
			// set, as they are when Valid is true.
			double t0 = ClampValueT( this.A0ProjT );
			double t1 = ClampValueT( this.A1ProjT );
			double distA = Math.Abs( t0 - t1 ) * this.SideB.GetLength();
			double t2 = ClampValueT( this.B0ProjT );
			double t3 = ClampValueT( this.B1ProjT );
			double distB = Math.Abs( t2 - t3 ) * this.SideA.GetLength();

			// Each span is tested separately with SktMathExt.GT0 against epsilon, so overlap in
			// either direction is enough.
			return ( SktMathExt.GT0( distA, epsilon ) || SktMathExt.GT0( distB, epsilon ) );
		}
	}


	/// <summary>
	/// Relates two sides using their normalized direction vectors: same or opposite direction
	/// within one degree, which side to remove and where they meet in the parallel case, otherwise
	/// the meeting point of the infinite lines and the T of that point on each side.
	/// </summary>
	public class EvaluateOffsetSides
	{
		public bool Valid;
		public double LengthAsq;
		public double LengthBsq;
		public double DotProduct;
		public double AngleCheckSq;

		/// <summary>
		/// These are computed in the instance must be evaluated for getting these to be correct
		/// </summary>
		public bool VectorsAreEqual;
		public bool VectorsAreOpposite;

		public bool AreParallel
		{
			get { return VectorsAreEqual || VectorsAreOpposite; }
		}

		public bool RemoveA;
		public bool RemoveB;
		public PointD IntersectionPoint;
		public double SnapTa, SnapTb;

		/// <summary>
		/// Construct new Angle Checker from two input vectors.
		/// </summary>
		public static EvaluateOffsetSides Evaluate( LineSeg sideA, PointD normalizedVectorA, LineSeg sideB, PointD normalizedVectorB, bool mapToEndPoints )
		{
			EvaluateOffsetSides evaluator = new EvaluateOffsetSides();
			evaluator.EvaluateInternal( sideA, normalizedVectorA, sideB, normalizedVectorB, mapToEndPoints );
			return evaluator;
		}

		private void EvaluateInternal( LineSeg sideA, PointD normalizedVectorA, LineSeg sideB, PointD normalizedVectorB, bool mapToEndPoints )
		{
			// 127² = 16129, used only as the tolerance when comparing the two squared lengths for
			// opposite sides.
			double lengthLimit = ( 127 ) * ( 127 );

			if ( sideA is null || sideB is null )
			{
				return;
			}

			PointD a0 = sideA.P0;
			PointD a1 = sideA.P1;
			PointD b0 = sideB.P0;
			PointD b1 = sideB.P1;

			this.LengthAsq = sideA.GetLengthSquaredXY();
			this.LengthBsq = sideB.GetLengthSquaredXY();

			double dxa = a1.X - a0.X;
			double dya = a1.Y - a0.Y;
			double dza = a1.Z - a0.Z;
			double dxb = b1.X - b0.X;
			double dyb = b1.Y - b0.Y;
			double dzb = b1.Z - b0.Z;
			// The dot product uses all three axes while LengthAsq and LengthBsq are XY-only, so
			// AngleCheckSq is cos²θ for sides with no Z change.
			this.DotProduct = ( dxa * dxb ) + ( dya * dyb ) + ( dza * dzb );
			this.AngleCheckSq = ( this.DotProduct * this.DotProduct ) / ( this.LengthAsq * this.LengthBsq );
			double ASinTheta = Math.Sqrt( this.AngleCheckSq );
			// Restoring the sign turns the value into signed cos θ, so Acos yields θ in [0, π]:
			// cos -1 gives π (opposite), cos 1 gives 0 (equal).
			if ( this.DotProduct < 0 ) ASinTheta = -ASinTheta;
			double theta = Math.Acos( ASinTheta );
			// One degree is about 0.01745 radians.
			double thetaTolerance = Angle.DegToRad( 1 );

			///// NOTE - theta == 0 is check for equality, theta = 180 is check for opposite direction
			this.VectorsAreEqual = SktMathExt.EQ( theta, 0, thetaTolerance );
			this.VectorsAreOpposite = SktMathExt.EQ( theta, Math.PI, thetaTolerance );

			// With a one-degree tolerance a real theta cannot be near both 0 and π; if both flags
			// hold, Valid is set false.
			if ( this.VectorsAreEqual && this.VectorsAreOpposite )
			{
				this.Valid = false;
				return;
			}
			
			if ( this.AreParallel )
			{
				if ( this.VectorsAreEqual )
				{
					// Same direction: A is treated as running into B, so they meet at A's end with
					// A at T 1 and B at T 0, and nothing is removed.
					this.IntersectionPoint = sideA.P1;
					this.SnapTa = 1;
					this.SnapTb = 0;
				}
				if( this.VectorsAreOpposite )
				{
					// Opposite sides of about equal squared length (within lengthLimit per
					// SktMathExt.EQ) are both removed and meet at a0.
					if ( SktMathExt.EQ( LengthAsq, LengthBsq, lengthLimit ) )
					{
						this.RemoveA = true;
						this.RemoveB = true;
						this.IntersectionPoint = a0;
						this.SnapTa = 0;
						this.SnapTb = 1;
					}
					else if ( this.LengthAsq > this.LengthBsq )
					{
						this.RemoveB = true;
						this.SnapTb = 1;
						sideA.GetProjectedPoint( b1, out this.IntersectionPoint, out this.SnapTa );
					}
					else
					{
						this.RemoveA = true;
						this.SnapTa = 0;
						sideB.GetProjectedPoint( a0, out this.IntersectionPoint, out this.SnapTb );
					}
				}
			}
			else
			{
				// Closest point on line A to line B: t = ((b0 − a0) × vB) · (vA × vB) / |vA ×
				// vB|², and a0 + vA·t is the point. Example: a0 (0,0,0), vA (1,0,0), b0 (2,-1,0),
				// vB (0,1,0) give numerator 2, denominator 1, t 2, point (2,0,0).
				PointD offsetCrossB = PointD.CrossProduct( b0 - a0, normalizedVectorB );
				PointD crossAB = PointD.CrossProduct( normalizedVectorA, normalizedVectorB );
				double numerator = offsetCrossB.DotProduct( crossAB );
				double crossLengthSq = crossAB.DotProduct( crossAB );
				// A zero cross product means the given vectors are parallel even though the angle
				// test did not flag the sides, so no point exists and Valid is false.
				if ( SktMathExt.EQ0( crossLengthSq ) )
				{
					this.Valid = false;
					return;
				}
				double t = numerator / crossLengthSq;
				double x = a0.X + ( normalizedVectorA.X * t );
				double y = a0.Y + ( normalizedVectorA.Y * t );
				double z = a0.Z + ( normalizedVectorA.Z * t );
				this.IntersectionPoint = new PointD( x, y, z );
				this.Valid = true;
				if ( mapToEndPoints )
				{
					double ap0SqDist = a0.DistanceSquared( this.IntersectionPoint );
					double ap1SqDist = a1.DistanceSquared( this.IntersectionPoint );
					double bp0SqDist = b0.DistanceSquared( this.IntersectionPoint );
					double bp1SqDist = b1.DistanceSquared( this.IntersectionPoint );
					// A squared distance below 0.000001 means within 0.001 units; endpoints are
					// tried in the order A0, A1, B0, B1 and the first match wins and returns.
					bool isNearA0 = ap0SqDist < 0.000001;
					bool isNearA1 = ap1SqDist < 0.000001;
					bool isNearB0 = bp0SqDist < 0.000001;
					bool isNearB1 = bp1SqDist < 0.000001;

					if ( isNearA0 )
					{
						this.SnapTa = 0;
						this.IntersectionPoint = a0;
						this.SnapTb = sideB.SnapT( a0 );
						return;
					}

					if ( isNearA1 )
					{
						this.SnapTa = 1;
						this.IntersectionPoint = a1;
						this.SnapTb = sideB.SnapT( a1 );
						return;
					}

					if ( isNearB0 )
					{
						this.SnapTb = 0;
						this.SnapTa = sideA.SnapT( b0 );
						this.IntersectionPoint = b0;
						return;
					}

					if ( isNearB1 )
					{
						this.SnapTb = 1;
						this.SnapTa = sideA.SnapT( b1 );
						this.IntersectionPoint = b1;
						return;
					}
				}

				// With no endpoint snap, both T values come from projecting the computed point
				// back onto each side.
				this.SnapTa = sideA.SnapT( this.IntersectionPoint );
				this.SnapTb = sideB.SnapT( this.IntersectionPoint );
			}

			// Reached by the parallel branch and by the unsnapped intersection branch.
			this.Valid = true;
			return;
		}
	}

	/// <summary>
	/// One measured distance between side Line0, which starts at vertex Line0StartIndex, and side
	/// Line1, which starts at Line1StartIndex. Point entries measure from vertex i or i+1 of Line0;
	/// line entries measure side to side.
	/// </summary>
	public class SelfIntersectPolyLineResult
	{
		public double Dist;
		public LineSeg Line0;
		public LineSeg Line1;
		public int Line0StartIndex;
		public int Line1StartIndex;
		public SelfIntersectPolyLineResult( double dist, LineSeg line0, LineSeg line1, int line0StartIndex, int line1StartIndex )
		{
			this.Dist = dist;
			this.Line0 = line0;
			this.Line1 = line1;
			this.Line0StartIndex = line0StartIndex;
			this.Line1StartIndex = line1StartIndex;
		}
	}

	/// <summary>
	/// Holds the distance arrays filled by DataCalculators.SelfIntersectPoly2D and, after
	/// EvalutatorInsideOutRoom, the failure code plus the index of the failing entry in one array;
	/// -1 means no failure recorded there.
	/// </summary>
	public class DataSelfIntersectPoly2D
	{
		public enum FailureCode
		{
			NO_FAIL = 0,
			VERT_TOO_CLOSE_TO_NON_NEIGHBOR_LINE,
			LINES_INTERSECT,
			LINE_TOO_CLOSE_TO_NON_NEIGHTBOR_LINE,
			LINE_TOO_CLOSE_TO_LINE
		}
		public Polygon SourcePoly = null;
		public SelfIntersectPolyLineResult[] PtToLineDist = null;
		public SelfIntersectPolyLineResult[] LineToLineDist = null;
		public FailureCode failureCode;
		public int failIndexForPtToLineDist, failIndexForLineToLineDist;


		public DataSelfIntersectPoly2D( Polygon sourcePoly )
		{
			this.SourcePoly = sourcePoly;
			// For n vertices each vertex i skips the two sides touching it, giving n(n-2) entries,
			// and n(n-3) more for vertex i+1, so 2n² − 5n in total. Example: n 4 gives 12 entries;
			// n 3 gives 3. The factory rejects n below 3, where this size would be negative.
			this.PtToLineDist = new SelfIntersectPolyLineResult[ 2 * ( sourcePoly.Count - 2 ) * sourcePoly.Count - sourcePoly.Count/* 2(n-2)n - n */];
			// n(n-3) side pairs that share no vertex, each counted from both sides: n 4 gives 4; a
			// triangle has none, so the array is null.
			this.LineToLineDist = (sourcePoly.Count > 3) ? new SelfIntersectPolyLineResult[(sourcePoly.Count - 3) * sourcePoly.Count] : null;
			this.failureCode = FailureCode.NO_FAIL;
			this.failIndexForPtToLineDist = this.failIndexForLineToLineDist = -1;
		}


		/// <summary>
		/// Projects the point onto the line in XY and, when the projection falls before P0 or past
		/// P1, measures to that endpoint instead. Example: point (5,3) and line (0,0)-(4,0) project
		/// past P1, so the result is the distance to (4,0), √10 ≈ 3.16.
		/// </summary>
		public static double CalcPointToLineDist( PointD pt, LineSeg line )
		{
			PointD ptOnLine;
			double tToRight = line.SnapPointXY( pt, out ptOnLine, 0 );
			if ( SktMathExt.LT0( tToRight ) )
			{
				ptOnLine = line.P0;
			}
			else if ( SktMathExt.GT1( tToRight ) )
			{
				ptOnLine = line.P1;
			}
			return ( pt - ptOnLine ).MagnitudeXY;
		}


		/// <summary>
		/// Solves a + ux·(b − a) = c + uy·(d − c) in XY; ux is the parameter on lineA and uy the
		/// parameter on lineB. Example: A (0,0)-(2,2) and B (0,2)-(2,0) give denom -8 and ux = uy =
		/// 0.5, so they cross and the result is 0.
		/// </summary>
		public static double CalcLineToLineDist( LineSeg lineA, LineSeg lineB )
		{
			PointD a = lineA.P0;
			PointD b = lineA.P1;
			PointD c = lineB.P0;
			PointD d = lineB.P1;

			double Ax = b.X - a.X;

			double Bx = d.X - c.X;

			double AxB = d.Y - c.Y;
			double ByA = b.Y - a.Y;

			double AyBx = a.Y - c.Y;
			double BxAx = a.X - c.X;

			double denom = AxB * Ax - Bx * ByA;
			double uxNum = Bx * AyBx - AxB * BxAx;
			double uyNum = Ax * AyBx - ByA * BxAx;

			// An exactly zero denominator means parallel directions; the distance from a alone to
			// lineB is used.
			if ( denom == 0 )
			{
				// parallel, no solutions
				// treat as distance of single point
				return CalcPointToLineDist( a, lineB );
			}

			double ux = uxNum / denom;
			double uy = uyNum / denom;

			if (ux >= 0 && ux <= 1 && uy >= 0 && uy <= 1)
			{
				// intersection
				return 0d;
			}

			// no intersection
			double ap = CalcPointToLineDist( a, lineB );
			double bp = CalcPointToLineDist( b, lineB );

			return Math.Min( ap, bp );
		}


		/// <summary>
		/// Returns true at the first failing entry, recording the failure code and index. Pass one:
		/// a vertex closer than minNearIntersectSeparation to a side fails when the two sides
		/// overlap along each other. Pass two: sides closer than minWallSeparation fail when they
		/// cross, or when they overlap while nearly parallel. A near-parallel pair with one side
		/// between them is rechecked by dragging; any other near-parallel pair fails outright.
		/// </summary>
		public bool EvalutatorInsideOutRoom( double minNearIntersectSeparation, double nearIntersectEpsilon, double minWallSeparation, double wallSepEpsilon )
		{
			if ( this.PtToLineDist is object )
			{
				for ( int i = 0; i < this.PtToLineDist.Length; i++ )
				{
					if ( SktMathExt.LT( this.PtToLineDist[i].Dist, minNearIntersectSeparation, nearIntersectEpsilon ) )
					{
						DataIsSegOnSeg2D evaluator = DataCalculators.SegOnSeg2D( this.PtToLineDist[i].Line0, this.PtToLineDist[i].Line1 );
						if ( evaluator is object && evaluator.EvaluatorAnyTOverlap( 3 ) )
						{
							this.failureCode = FailureCode.VERT_TOO_CLOSE_TO_NON_NEIGHBOR_LINE;
							this.failIndexForPtToLineDist = i;
							return true;
						}
					}
				}
			}

			int nComponents = this.SourcePoly.Count;
			int nIndexNearEnd = nComponents - 2;

			if ( this.LineToLineDist is object )
			{
				for ( int i = 0; i < this.LineToLineDist.Length; i++ )
				{
					if ( SktMathExt.LT( this.LineToLineDist[i].Dist, minWallSeparation, wallSepEpsilon ) )
					{
						// CalcLineToLineDist returns exactly 0 when the segments cross.
						if ( SktMathExt.EQ0( this.LineToLineDist[i].Dist ) )
						{
							this.failureCode = FailureCode.LINES_INTERSECT;
							this.failIndexForLineToLineDist = i;
							return true;
						}
						DataIsSegOnSeg2D evaluator = DataCalculators.SegOnSeg2D( this.LineToLineDist[i].Line0, this.LineToLineDist[i].Line1 );
						if ( evaluator is object && evaluator.EvaluatorAnyTOverlap( 3 ) )
						{
							double sinThetaSq = Math.Sqrt( evaluator.AngleCheckSq );
							if ( evaluator.CrossProduct < 0 ) sinThetaSq = -sinThetaSq;
							// The signed sin θ goes through Asin, which maps into [-π/2, π/2], so
							// both same-direction and opposite-direction sides give theta near 0.
							// The tolerance 0.0872664626 radians is about five degrees.
							double theta = Math.Asin( sinThetaSq );
							bool isParallel0 = SktMathExt.EQ( theta, 0, 0.0872664626 );
							bool isParallel180 = SktMathExt.EQ( theta, Math.PI, 0.0872664626 );
							if ( isParallel0 || isParallel180 )
							{
								// True when Line1 starts two vertices after Line0, leaving exactly
								// one side between them, including wrap past the last vertex.
								// Example: n 6, Line0 at 5 and Line1 at 1 give 6 − 5 + 1 = 2, with
								// side 0 between.
								if ( (this.LineToLineDist[i].Line1StartIndex - this.LineToLineDist[i].Line0StartIndex == 2 ) ||
									((this.LineToLineDist[i].Line0StartIndex >= nIndexNearEnd) &&
										(nComponents - this.LineToLineDist[i].Line0StartIndex + this.LineToLineDist[i].Line1StartIndex == 2)))
								{
									if ( this.DragLineUntiColinearThenCheckForTOverlap( this.LineToLineDist[i].Line0, this.LineToLineDist[i].Line1, this.LineToLineDist[i].Line0StartIndex ) )
									{
										this.failureCode = FailureCode.LINE_TOO_CLOSE_TO_NON_NEIGHTBOR_LINE;
										this.failIndexForLineToLineDist = i;
										return true;
									}
								}
								else if ( (this.LineToLineDist[i].Line0StartIndex - this.LineToLineDist[i].Line1StartIndex == 2) ||
									((this.LineToLineDist[i].Line1StartIndex >= nIndexNearEnd) &&
										(nComponents - this.LineToLineDist[i].Line1StartIndex + this.LineToLineDist[i].Line0StartIndex == 2)))
								{
									if ( this.DragLineUntiColinearThenCheckForTOverlap( this.LineToLineDist[i].Line1, this.LineToLineDist[i].Line0, this.LineToLineDist[i].Line1StartIndex ) )
									{
										this.failureCode = FailureCode.LINE_TOO_CLOSE_TO_NON_NEIGHTBOR_LINE;
										this.failIndexForLineToLineDist = i;
										return true;
									}
								}
								else
								{
									this.failureCode = FailureCode.LINE_TOO_CLOSE_TO_LINE;
									this.failIndexForLineToLineDist = i;
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		//// This method detects when given two unit vectors on the same line, if we project one of the vectors through the line, that projection is far enough from the original to be < min seperation i.e.
		/*            T1    T2      New           Old           New           Old
		 * \             \             '-x--T3'        ' '--------' '              '      x     '                'x     '
		 *  \             \             ' | '            ' '--------' '               '  | '                ' | '
		 *   T0            T0            ' | '                x        '               '  | '                ' | '
		 *                                 ' '---------------'        '                '  ' '                '  ' '
		 *                                   '               '        '                '  '  '                '  '  '
		 *                                     '     | '             '                '  '   '                '  '   '
		 *                                       '  |  '             '                '  '   '                '  '   '
		 *                                         '| '               '                '  '   '                '  '   '
		 *                                          x                '                '  '   '                '  '   '
		 *                                         / '               '                '  '   '                '  '   '
		 *                                        /  '               '                '  '   '                '  '   '
		 *                                       /   '               '                '  '   '                '  '   '
		 *                                      /    '               '                '  '   '                '  '   '
		 *                                     T0    '               '                '  '   '                '  '   '
		 * 
		 * 
		 * ***** Fail  ****** Checks out *****
		 * What we are looking for is detection of the "old" case above and to prevent it from happening the check will fail. The problem with just testing for the new position is it can resolve near
		 * false failures i.e.
		 *           T1    T2               T2          T1
		 * \             \                   '       \
		 *  \             \                   '        \
		 *   T0            T0               x          T0
		 *                                 / '
		 *                                /  '
		 *                               /   '
		 *                              /    '
		 *                             T0    '
		 * 
		 *                                           1 - 3 Vect ( - )
		 *                                   2 - 3 Vect ( + )          
		 * Due to how this calculation is done I *believe* the projected line will always face the opposite way of the original vector when the vectors point towards each other and the same way if 
		 * they are in the other orientation */
		private bool DragLineUntiColinearThenCheckForTOverlap( LineSeg first, LineSeg second, int startIndex )
		{
			// first.P1 is vertex startIndex+1, and vertex startIndex+2 starts second, so offset is
			// the side between them. Moving first by that offset lands its end on second's start,
			// and the two are then tested for overlap. Example: vertices (0,10), (0,0), (1,0),
			// (1,10): first moves by (1,0) onto (1,10)-(1,0), fully overlapping second with a span
			// of 10 on each. startIndex + 2 may pass Count for wrapped pairs and is read through
			// CircGetPoint.
			if (first is null || second is null || startIndex < 0 || this.SourcePoly is null || startIndex >= this.SourcePoly.Count)
			{
				return false;
			}

			PointD nT1 = first.P1;
			PointD nT2 = this.SourcePoly.CircGetPoint( startIndex + 2 );
			PointD offset = nT2 - nT1;
			nT1 = first.P0;
			nT2 = first.P1;
			nT1 += offset;
			nT2 += offset;
			LineSeg adjusted = new LineSeg( nT1, nT2 );
			DataIsSegOnSeg2D evaluator = DataCalculators.SegOnSeg2D( second, adjusted );
			if ( evaluator is object && evaluator.EvaluatorAnyTOverlap( 3 ) )
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Picks a label point. A lone rectangle at vertRatio 0.5 uses its centre. Otherwise the bounds
	/// are cut into 10×10 cells, each cell gets the polygon area inside it, and nearly empty cells
	/// are cleared. The best rectangle of filled cells is chosen by size, squareness and nearness
	/// to the centre. The point is that rectangle's X centre at vertRatio of its height.
	/// </summary>
	public class FindLabelPosition
	{
		/// <summary>
		/// Signed polygon area inside cell [column, row], in coordinates shifted so the bounds
		/// start at the origin.
		/// </summary>
		private readonly double[,] _bins = new double[10, 10];
		private BoundingCube _bc;
		private double _xIncr;
		private double _yIncr;

		public PointD Find(Polygon poly, double vertRatio)
		{
			Polygons polys = new Polygons() { poly };
			return this.Find( polys, vertRatio );
		}

		public PointD Find( Polygons inputPolys, double vertRatio )
		{
			Polygons polys = (inputPolys is null) ? new Polygons() : new Polygons( inputPolys );
			polys.RemoveAll( p => p is null );
			if ( polys.Count == 0 )
			{
				// No usable polygon gives the origin.
				return PointD.Origin;
			}

			PointD lpos;
			if ( (polys.Count == 1) && SktMathExt.EQ( vertRatio, 0.5 ) && polys[0].IsRectangle( false ) )
			{
				lpos = polys[0].GetCenterPoint();
				lpos = lpos.NoZ();
			}
			else
			{
				this._bc = new BoundingCube( polys );
				if ( this._bc.IsEmpty() )
				{
					return PointD.Origin;
				}

				Array.Clear( this._bins, 0, this._bins.Length );
				this._xIncr = this._bc.DeltaX / 10;
				this._yIncr = this._bc.DeltaY / 10;

				// A flat or zero-width box cannot be split into cells, so its centre is returned.
				if ( this._xIncr == 0 || this._yIncr == 0 )
				{
					return this._bc.CenterPoint;
				}

				for ( int i = 0; i < polys.Count; i++ )
				{
					this.AddPolyAreaToBins( polys[i] );
				}

				this.FindBestArea();

				// When no cell survives FindBestArea, best.score stays 0 and _bc is still the full
				// bounds.
				lpos = new PointD( this._bc.CenterX, this._bc.LoY + this._bc.DeltaY * vertRatio, 0 );
			}

			return lpos;
		}

		/// <summary>
		/// Copies the polygon, makes it clockwise in XY, and shifts it so the bounds' low corner is
		/// the origin, letting column i cover x in [i·_xIncr, (i+1)·_xIncr).
		/// </summary>
		private void AddPolyAreaToBins( Polygon poly )
		{
			Polygon p = new Polygon( poly );
			if ( p.IsCCWXY() )
			{
				p.Reverse();
			}
			PointD offset = -this._bc.Lo;
			p.Translate( offset );
			for ( int i = 0; i < p.Count; i++ )
			{
				LineSeg edge = p.GetSide( i );
				this.AddEdgeAreaToBins( edge );
			}
		}

		private void AddEdgeAreaToBins( LineSeg edge )
		{
			// In a clockwise polygon top edges run toward +X and add the area under them, while
			// bottom edges run toward −X, are flipped and marked ccw, and subtract theirs, leaving
			// the enclosed area. Vertical edges enclose no area and are skipped.
			bool ccw = false;
			int binIndex;
			PointD p0 = edge.P0;
			PointD p1 = edge.P1;
			if ( SktMathExt.EQ( p0.X, p1.X ) )
			{
				return;
			}
			if ( p0.X > p1.X )
			{
				p0 = edge.P1;
				p1 = edge.P0;
				ccw = true;
			}
			for ( binIndex = 0; binIndex < 10; binIndex++ )
			{
				// Each column the edge crosses is clipped to the edge's X range, with Y found at
				// both clipped ends by linear interpolation. Example: edge (0,5)-(10,5) with
				// _xIncr 4 adds widths 4, 4 and 2 to columns 0, 1 and 2.
				double xLo = ( binIndex * this._xIncr );
				double xHi = xLo + this._xIncr;
				if ( p1.X <= xLo || p0.X >= xHi )
				{
					continue;
				}
				xLo = Math.Max( xLo, p0.X );
				double yLo = p0.Y;
				if ( !SktMathExt.EQ( p0.Y, p1.Y ) )
				{
					yLo += ( p1.Y - p0.Y ) * ( xLo - p0.X ) / ( p1.X - p0.X );
				}
				xHi = Math.Min( xHi, p1.X );
				double yHi = p0.Y;
				if ( !SktMathExt.EQ( p0.Y, p1.Y ) )
				{
					yHi += ( p1.Y - p0.Y ) * ( xHi - p0.X ) / ( p1.X - p0.X );
				}
				double xWidth = xHi - xLo;
				this.AddAreaToYBins( binIndex, ccw ? -xWidth : xWidth, yLo, yHi );
			}
		}

		/// <summary>
		/// Adds the area between y = 0 and the edge within one column, split by row. Example:
		/// xWidth 4, _yIncr 2, flat edge at y 5: rows 0 and 1 get 8 each, row 2 gets 4, and row 3
		/// stops the loop, a total of 20 = 4·5.
		/// </summary>
		private void AddAreaToYBins( int xBin, double xWidth, double y0, double y1 )
		{
			int binIndex;
			double yLo = Math.Min( y0, y1 );
			double yHi = Math.Max( y0, y1 );
			for ( binIndex = 0; binIndex < 10; binIndex++ )
			{
				double binYLo = ( binIndex * this._yIncr );
				double binYHi = binYLo + this._yIncr;

				if ( binYLo >= yHi )
				{
					break;
				}
				else if ( binYHi <= yLo )
				{
					// The row lies wholly under the edge's lower end, so the full cell width times
					// height is added.
					this._bins[xBin, binIndex] += xWidth * this._yIncr;
				}
				else
				{
					if ( binYLo < yLo )
					{
						this._bins[xBin, binIndex] += xWidth * ( yLo - binYLo );
						binYLo = yLo;
					}

					if ( !SktMathExt.EQ( binYHi, binYLo ) && !SktMathExt.EQ( yHi, yLo ) )
					{
						// Under the sloped part the width shrinks linearly from xWidth at yLo to 0
						// at yHi; integrating over the row gives half the difference of the two
						// squared terms times xWidth / (yHi − yLo).
						this._bins[xBin, binIndex] += ( ( yHi - binYLo ) * ( xWidth * ( yHi - binYLo ) / ( yHi - yLo ) ) ) / 2.0;
						this._bins[xBin, binIndex] -= ( ( yHi - binYHi ) * ( xWidth * ( yHi - binYHi ) / ( yHi - yLo ) ) ) / 2.0;
					}
				}
			}
		}

		private void FindBestArea()
		{
			// Cells holding less than half a cell of area, negative ones included, are cleared so
			// they cannot join a rectangle.
			double minArea = this._xIncr * this._yIncr / 2;
			int x, y;
			for ( x = 0; x < 10; x++ )
			{
				for ( y = 0; y < 10; y++ )
				{
					if ( this._bins[x, y] < minArea )
					{
						this._bins[x, y] = 0;
					}
				}
			}
			Area best = new Area( 0, 0, 0, 0, 0 );
			double maxDist = this._bc.DiagonalLengthXY;
			for ( x = 0; x < 10; x++ )
			{
				for ( y = 0; y < 10; y++ )
				{
					if ( this._bins[x, y] > 0 )
					{
						this.FindAreas( x, y, maxDist, ref best );
					}
				}
			}
			if ( best.score > 0 )
			{
				// Cell indices are converted back to absolute coordinates by adding the bounds'
				// low corner, and _bc becomes the chosen rectangle.
				PointD lo = new PointD( this._bc.Lo.X + ( best.x * this._xIncr ), this._bc.Lo.Y + ( best.y * this._yIncr ), this._bc.Lo.Z );
				PointD hi = new PointD( lo.X + ( best.w * this._xIncr ), lo.Y + ( best.h * this._yIncr ), this._bc.Hi.Z );
				this._bc = new BoundingCube( lo, hi );
			}
		}

		/// <summary>
		/// Grows a rectangle rightward from cell (x, y). Each new column x+sx is climbed from row y
		/// until an empty cell, and h is capped by the previous maxH so the rectangle covers only
		/// filled cells. Score = w·h·(1 + min/max)·(1 − distScore/2), where distScore is twice the
		/// centre distance over the diagonal. Example at the centre: w 2, h 4 scores 12 and w 4, h
		/// 4 scores 32.
		/// </summary>
		private void FindAreas( int x, int y, double maxDist, ref Area bestArea )
		{
			int w;
			int maxH = 10 - y;
			PointD center = this._bc.CenterPoint;
			int sy = y - 1;
			int sx = 0;

			for ( w = 1; w <= 10 - x; w++ )
			{
				int h;
				for ( h = 1; h <= maxH; h++ )
				{
					if ( this._bins[x + sx, sy + h] == 0 )
					{
						break;
					}
				}
				h--;

				PointD pt = new PointD( this._bc.Lo.X + (x + w * 0.5) * this._xIncr, this._bc.Lo.Y + (y + h / 2) * this._yIncr, 0 );
				double distScore = 2.0 * Math.Sqrt( pt.DistanceSquared2D( center ) ) / maxDist;
				double tmpScore = w * h * (1.0 + ((double)Math.Min( w, h ) / (double)Math.Max( w, h ))) * (1.0 - distScore * 0.5);
				if ( tmpScore > bestArea.score )
				{
					bestArea = new Area( x, y, w, h, tmpScore );
				}
				maxH = h;
				sx = w;
			}
		}

		/// <summary>
		/// Chosen rectangle in cell units: lower-left cell, width and height in cells, and its
		/// score.
		/// </summary>
		private struct Area
		{
			public readonly int x;
			public readonly int y;
			public readonly int w;
			public readonly int h;
			public readonly double score;

			public Area( int xParam, int yParam, int wParam, int hParam, double scoreParam )
			{
				this.x = xParam;
				this.y = yParam;
				this.w = wParam;
				this.h = hParam;
				this.score = scoreParam;
			}
		}
	}

	/// <summary>
	/// Resource accessor for embedded font data; the ResourceManager is created on first use for
	/// "Sketch.Sys.Fonts" in this assembly.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute( "System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0" )]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public class Fonts
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ( object.ReferenceEquals( resourceMan, null ) )
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "Sketch.Sys.Fonts", typeof( Fonts ).Assembly );
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Byte[].
		/// </summary>
		public static byte[] Consolas32
		{
			get
			{
				// resourceCulture is never assigned here, so lookups use the ResourceManager's
				// default culture.
				object obj = ResourceManager.GetObject( "Consolas32", resourceCulture );
				return (( byte[] )( obj ));
			}
		}

	}
	/// <summary>
	/// An intersection point paired with its T parameter and a set of flag bits.
	/// </summary>
	public class IntersectPoint
	{
		public PointD pt;
		public double t;
		public uint ptFlags;

		public IntersectPoint()
		{
		}

		public IntersectPoint( PointD point, double tVal )
		{
			this.pt = point;
			this.t = tVal;
		}

		/// <summary>
		/// Orders by ascending t, suitable as a Comparison&lt;IntersectPoint&gt; for sorting; if
		/// either t is NaN both tests fail and 0 is returned.
		/// </summary>
		public static int TComparison( IntersectPoint pt1, IntersectPoint pt2 )
		{
			if ( pt1.t > pt2.t )
			{
				return 1;
			}
			if (pt1.t < pt2.t)
			{
				return -1;
			}
			return 0;
		}

	}
}
