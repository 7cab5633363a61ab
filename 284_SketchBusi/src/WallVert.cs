/*
 * Views one end of a wall from the junction where walls meet. It caches that end's point, a
 * direction sort value and the wall normal, and forwards surface, cap and adjacency updates to the
 * wall. Side indices are swapped by end before calling the wall, but GetSurfacePt and
 * UpdateSurfacePt swap at end 0 while GetSurfaceSeg and GetArcSurface swap at end 1.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class WallVert
    {
        private readonly WallBase _pWall;
        private int _end;

        private PointD _v0;
        private PointD _v1;
        private PointD _ccwNormal;
        private double _sortval;
        private bool _isMissing;

        public WallVert(WallBase wall, int end)
        {
            _pWall = wall;
            _end = end;
            // The wall normal is negated for end 0, so the stored normal depends on which end this
            // vertex represents.
            _ccwNormal = _pWall.GetNormal();

            if (end == 0)
                _ccwNormal = -_ccwNormal;

            // Missing only when the wall is missing top to bottom or has zero thickness, and is
            // also missing at this particular end.
            _isMissing = (_pWall.IsMissingTopToBottom() || _pWall.Thickness == 0.0) && _pWall.IsMissingAtEnd(end);

            _v0 = _pWall.GetBaseLineEndPoint(end);
            _v1 = _pWall.GetBaseLineEndPoint((end != 0) ? 0 : 1);

            PointD temp;

            // An arced wall takes its direction toward the arc midpoint instead of toward the far
            // end point.
            if (_pWall.IsArcedWall)
            {
                var midArc = _pWall.GetArcInfo();
                var midPt = midArc.MidPoint;

                temp = PointD.Vector(_v0, midPt);
            }

            else
            {
                temp = _v1 - _v0;
            }

            // CompareWallVerts orders vertices by this value, so walls meeting at a point can be
            // sorted by direction.
            _sortval = temp.SortValue();
        }

        public SktID GetID()
        {
            return _pWall.ID;
        }

        public bool IsCapped()
        {
            return _pWall.IsCapped(_end);
        }

        public PointD GetNormal()
        {
            return _ccwNormal;
        }

        public double GetSortval()
        {
            return _sortval;
        }

        public void SetSortval(double val)
        {
            _sortval = val;
        }

        public PointD V0 => _v0;

        public PointD V1 => _v1;

        public double GetThickness()
        {
            return _pWall.Thickness;
        }

        public bool IsMissing()
        {
            return _isMissing;
        }

        /// <summary>
        /// Side is swapped for end 0; arced walls read the arc surface point instead of the
        /// straight one.
        /// </summary>
        public PointD GetSurfacePt(int side)
        {
            var temp = side;

            if (_end == 0)
                temp = (side != 0) ? 0 : 1;


            PointD pDRtn;

            if (IsArcedWall())
                pDRtn = _pWall.GetArcSurfacePt(temp, _end);

            else
                pDRtn = _pWall.GetSurfacePt(temp, _end);

            return pDRtn;
        }

        /// <summary>
        /// Runs along the straight surface from this end to the opposite end, with the side swapped
        /// for end 1.
        /// </summary>
        public LineSeg GetSurfaceSeg(int side)
        {
            var iTemp = side;

            if (_end == 1)
                iTemp = (side != 0) ? 0 : 1;


            var ptStart = _pWall.GetSurfacePt(iTemp, _end);

            var ptEnd = _pWall.GetSurfacePt(iTemp, _end != 0 ? 0 : 1);

            return new LineSeg(ptStart, ptEnd);
        }

        public LineSeg GetCapSeg()
        {
            var ptEnd = GetSurfacePt(0);
            var ptStart = GetSurfacePt(1);

            return new LineSeg(ptEnd, ptStart);
        }

        public Arc GetArcSurface(int side)
        {
            var temp = side;

            if (_end == 1)
                temp = (side != 0) ? 0 : 1;

            return _pWall.GetArcInfo(temp);
        }

        public bool ArcStartIsZero(in Arc a, int side)
        {
            var seg = GetSurfaceSeg(side);

            return seg.P0 == a.StartPt;
        }

        public bool IsArcedWall()
        {
            return _pWall.IsArcedWall;
        }

        public Arc GetArcInfo()
        {
            return _pWall.GetArcInfo();
        }

        /// <summary>
        /// Returns the sign of the difference in sort values, with a zero tolerance.
        /// </summary>
        public static int CompareWallVerts(WallVert p1, WallVert p2)
        {
            var f1 = p1.GetSortval();
            var f2 = p2.GetSortval();

            return SktMath.Fsign(f1 - f2, 0.0);
        }

        public void UpdateSurfacePt(PointD pt, PointD otherPt, int side)
        {
            var temp = side;

            if (_end == 0)
                temp = (side != 0) ? 0 : 1;

            // A cap is added at the vertex point only when pt differs from otherPt by more than
            // 0.01.
            _pWall.UpdateSurfacePt(temp, _end, pt);

            if (!pt.IsEqual(otherPt, 0.01))
                _pWall.AddCap(temp, _end, _v0);
        }

        public void CapEnd()
        {
            _pWall.CapEnd(_end);
        }

        public void ClearAdjColinearID()
        {
            _pWall.SetColinearWallID(_end, 0);
        }

        public void UpdateAdjInfo(bool next, bool rtAngle, SktID colinearID, bool side0IsColinear, bool side1IsColinear)
        {
            // Maps next to a side index per end: end 0 gives 1 for next and 0 otherwise, and end 1
            // gives the reverse.
            var temp = _end == 0 ? next ? 1 : 0 : next ? 0 : 1;

            _pWall.SetRightAngleIntersection(temp, _end, rtAngle);

            // An invalid ID leaves the stored colinear wall unchanged; ClearAdjColinearID resets
            // it.
            if (colinearID.IsValid())
                _pWall.SetColinearWallID(_end, colinearID);

            _pWall.Side0IsColinear = side0IsColinear;

            _pWall.Side1IsColinear = side1IsColinear;
        }
    }
}
