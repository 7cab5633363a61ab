/*
 * Extends vertex dragging so that, once valid move and reference lines are set, each drag vector
 * is redirected along the reference line or arc before the constrained base move runs.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	internal class WallMoveVertex : VertexMove
	{
		private bool _useLines;
		private ConstraintInfo _moveLine;
		private ConstraintInfo _refLine;
		public WallMoveVertex(Document document) : base(document)
		{
			_useLines = false;
		}

		public override void MoveWM(View view, PointD vector, bool revert)
		{
			if (_useLines)
			{
				PointD newVector;
				// The vertex is the move line's intersection with the reference line, so
				// translating the move line and intersecting again gives the slide, e.g.
				// horizontal reference, vertical move line at x=2, vector (3,5) yields (3,0).
				if (!_refLine.IsArc || !_refLine.MaintainArcCenter)
				{
					LineSeg lineMove = new LineSeg(_moveLine.Pt0, _moveLine.Pt1);
					LineSeg lineRef = new LineSeg(_refLine.Pt0, _refLine.Pt1);
					lineMove.IntersectsXY(lineRef, out PointD sect0);
					lineMove.Translate(vector).IntersectsXY(lineRef, out PointD sect1);
					sect1 -= sect0;
					newVector = sect1;
				}
				else
				{
					Arc arc = new Arc(_refLine.Center, _refLine.Pt0, _refLine.Pt1);
					arc.IntersectLine(_moveLine.Pt0, _moveLine.Pt1, out PointD sectionPt0, out PointD sectionPt1, Arc.IntersectFlag.ONARC);
					PointD sect0 = sectionPt0;
					// The stored move line is shifted here, so later calls start from the moved
					// position.
					_moveLine.Pt0 += vector;
					_moveLine.Pt1 += vector;
					arc.IntersectLine(_moveLine.Pt0, _moveLine.Pt1, out sectionPt0, out sectionPt1, Arc.IntersectFlag.ONARC);
					newVector = (sectionPt0 - sect0);
				}
				MoveWM(view, newVector, revert, _refLine);
			}
			else
			{
				base.MoveWM(view, vector, revert);
			}
		}
		public override void EndDragWM(View view)
		{
			EndDragWM(view, _refLine);
		}

		public void SetLines(in ConstraintInfo newMove, in ConstraintInfo newRef)
		{
			// Lines with coinciding endpoints are ignored, keeping the previous lines and mode.
			if (newMove.Pt0 == newMove.Pt1 || newRef.Pt0 == newRef.Pt1)
			{
				return;
			}
			_moveLine = newMove;
			_refLine = newRef;
			_useLines = true;
		}
		public void SetUseLines(bool useLines)
		{
			_useLines = useLines;
		}

		public bool ArcTestNeeded()
		{
			return _refLine.IsArc && !_refLine.MaintainArcCenter;
		}

		public SktID VertexID
		{
			get
			{
				return ((Base)Vertex).ID;
			}
		}
	}
}
