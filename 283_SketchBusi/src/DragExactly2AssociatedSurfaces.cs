/*
 * Derives the geometry for dragging a segment that joins two neighbouring lines. DeriveAnswerSet
 * finds where the neighbours, or a cast from a collapsed one, meet; builds a guide segment from
 * each neighbour to that point and a center line from the start point to it; and records which
 * side of each surface connects. CalcMoveDelta then constrains a drag target to the center line,
 * and Drag intersects the moved segment with both guides. DeriveAnswerSet must succeed first,
 * because the other two read the fields it sets.
 */
namespace Sketch.Busi
{
	using Sketch.Sys;
	using Sketch.Utils;
	using Sketch.Interface.Extras;

	public class DragExactly2AssociatedSurfaces
	{
		public ExteriorSurface  ExtSurfT0;
		public ExteriorSurface  ExtSurfT1;

		public PointD         Intersection2D;
		public LineSeg        LineSegT0;
		public LineSeg        LineSegT1;
		public LineSeg        CenterLine2D;
		public LineSeg        OriginalMoverLine;

		//0 = c_SIDE_INDEX_UNINITIALISED  1 = c_SIDE_INDEX_SIDE_0, 2 = c_SIDE_INDEX_SIDE_1  3 = c_SIDE_INDEX_SIDE_2
		public int ExtSurfT0ConnectedSideIndex;
		public int ExtSurfT1ConnectedSideIndex;

		public bool DeriveAnswerSet
		(
			PointD initalPt,
			LineSeg moverLine,
			LineSeg line0,
			LineSeg line1,
			double epsilonSamePt
		)
		{
			if (line0 == null || line1 == null || moverLine == null)
				return false;

			// Lengths and distances are compared squared, so the tolerance is squared as well: an
			// epsilonSamePt of 0.01 becomes 0.0001.
			double epsilonSamePt2 = epsilonSamePt * epsilonSamePt;
			var lenSqr_line0 = line0.GetLengthSquaredXY();
			var lenSqr_line1 = line1.GetLengthSquaredXY();
			bool isZero_lenSqr_line0 = lenSqr_line0.EQ0(epsilonSamePt2);
			bool isZero_lenSqr_line1 = lenSqr_line1.EQ0(epsilonSamePt2);

			if (isZero_lenSqr_line0 && isZero_lenSqr_line1)
				return false;

			var v = moverLine.GetVector();
			
			if(!isZero_lenSqr_line0)
			{
				var oldLineVector0 = line0.GetVector();
				// Any non-degenerate neighbour within one degree of parallel to the mover rejects
				// the whole set.
				if (v.IsParallelXY(oldLineVector0, Angle.Turn.Deg1_0))
					return false;
			}
			if(!isZero_lenSqr_line1)
			{
				var oldLineVector1 = line1.GetVector();
				if (v.IsParallelXY(oldLineVector1, Angle.Turn.Deg1_0))
					return false;
			}

			if (!isZero_lenSqr_line0 && !isZero_lenSqr_line1)
			{
				if(!line0.Intersects(line1, out Intersection2D, false))
				{
					return false;
				}
			}
			else
			{
				// With one neighbour collapsed to a point, a segment is cast from that point along
				// the mover's XY perpendicular, scaled by 1524, and intersected with the other
				// neighbour.
				var v_xy = moverLine.GetVectorXY();
				var v_xyperp = v_xy.RotateXY90();
				PointD p0 = isZero_lenSqr_line0 ? line0.P0 : line1.P0;
				PointD p1 = p0 + (v_xyperp * 1524);
				LineSeg l = new LineSeg(p0, p1);
				LineSeg l_0 = !isZero_lenSqr_line0 ? line0 : line1;
				if (!l.Intersects(l_0, out Intersection2D, false))
				{
					return false;
				}
			}

			var d_line0 = false;
			if (!isZero_lenSqr_line0)
			{
				var pt00 = moverLine.P0;
				var pt01 = line0.P0;
				d_line0 = pt00.DistanceSquared2D(pt01).EQ0(epsilonSamePt2);
			}
			else
				d_line0 = false;

			var d_line1 = false;
			if (!isZero_lenSqr_line1)
			{
				var pt10 = moverLine.P1;
				var pt11 = line1.P0;
				d_line1 = pt10.DistanceSquared2D(pt11).EQ0(epsilonSamePt2);
			}
			else
				d_line1 = true;

			OriginalMoverLine = moverLine;		
			// A mover start that coincides with line0.P0 gives side 2 and a guide from line0.P0;
			// otherwise the result is side 0 and a guide from line0.P1. A collapsed line0 always
			// takes side 0 and a collapsed line1 side 2, and because a collapsed line's ends
			// coincide, only the index differs.
			this.ExtSurfT0ConnectedSideIndex = d_line0 ? ExteriorSurface.c_SIDE_INDEX_SIDE_2 : ExteriorSurface.c_SIDE_INDEX_SIDE_0;
			int idx0 = (this.ExtSurfT0ConnectedSideIndex == ExteriorSurface.c_SIDE_INDEX_SIDE_2) ? 0 : 1;
			var pt00_1 = line0.GetPoint(idx0);
			LineSegT0 = new LineSeg(pt00_1, Intersection2D);

			this.ExtSurfT1ConnectedSideIndex = d_line1 ? ExteriorSurface.c_SIDE_INDEX_SIDE_2 : ExteriorSurface.c_SIDE_INDEX_SIDE_0;
			int idx1 = (this.ExtSurfT1ConnectedSideIndex == ExteriorSurface.c_SIDE_INDEX_SIDE_2) ? 0 : 1;
			var pt10_1 = line1.GetPoint(idx1);
			LineSegT1 = new LineSeg(pt10_1, Intersection2D);
			
			CenterLine2D = new LineSeg(initalPt, Intersection2D);
			CenterLine2D = CenterLine2D.ProjectXY();
			return true;
		}

		public void SetObjects(ExteriorSurface obj0, ExteriorSurface obj1)
		{
			ExtSurfT0 = obj0;
			ExtSurfT1 = obj1;
		}
		public void CalcMoveDelta
		(
			PointD destinationPoint,
			PointD sourcePoint,
			out PointD moveBy2D,
			out bool zeroCase
		)
		{

			// A t at or above 1 clamps to the meeting point; any value below 1, negative included,
			// goes straight to GetPointByT.
			var t = CenterLine2D.SnapTXY(destinationPoint);
			if (t >= 1f)
			{
				destinationPoint = CenterLine2D.P1;
			}
			else
			{
				destinationPoint = CenterLine2D.GetPointByT(t);
			}
			// Only the XY part of the move is kept; zeroCase flags a move that IsZero reports as
			// nothing.
			moveBy2D = (destinationPoint - sourcePoint).ProjectXY();
			zeroCase = moveBy2D.IsZero();
		}


		public bool Drag(LineSeg toThisLine, out PointD intersectionPt0, out PointD intersectionPt1, double epsilonSamePt)
		{
			var lenSqr = toThisLine.GetLengthSquaredXY();
			double epsilonSamePt2 = epsilonSamePt * epsilonSamePt;
			if (lenSqr.EQ0(epsilonSamePt2))
			{
				// A collapsed target line falls back to the mover line as it was when the set was
				// derived.
				toThisLine = OriginalMoverLine;
			}

			var i0 = toThisLine.Intersects(this.LineSegT0, out intersectionPt0, false);
			var i1 = toThisLine.Intersects(this.LineSegT1, out intersectionPt1, false);
			// Both guides must be hit, and the out points still carry whatever Intersects wrote.
			if (!i0 || !i1)
				return false;

			return true;
		}

		public ExteriorSurfaces GetAllAssociatedSurfaces()
		{
			ExteriorSurfaces all = new ExteriorSurfaces();
			if (ExtSurfT0 != null)
				all.Add(ExtSurfT0);
			if (ExtSurfT1 != null)
				all.Add(ExtSurfT1);
			return all;
		}


	}

}
