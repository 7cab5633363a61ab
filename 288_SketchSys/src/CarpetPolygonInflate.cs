/*
 * Inflates a closed polygon by separate X and Y amounts and then removes any loops that the move
 * created. InflateOrthoXY checks the input and stores the limits in the inherited _amts slots.
 * InflateInternal then copies the polygon into the shared _poly, orients it clockwise, records
 * each side's vector in _origVecs, moves the points and calls RemoveLoops. Loop removal marks
 * coincident points in _isDupPt, then walks from a point on the longest side, choosing a branch at
 * each coincident point, to trace one outer outline. The caller's polygon is overwritten only at
 * the end of a full pass.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    public class CarpetPolygonInflate : PolygonInflate
    {
        #region Struct

        /// <summary>
        /// Per-vertex record filled by FindDuplicatePoints: dup is set when another vertex lies at
        /// the same XY position, and other holds that vertex's index.
        /// </summary>
        private struct DUPLICATE_POINT
        {
            public bool dup;
            public int other;
        }

        /// <summary>
        /// Traversal copy of a vertex, where used marks vertices already added to the traced
        /// outline; being a struct, a changed copy must be stored back into the list to take
        /// effect.
        /// </summary>
        private struct SORT_POINT
        {
            public PointD pt;
            public bool used;
        } 
       
        #endregion

        /// <summary>
        /// Side vectors of _poly taken before the points are moved, indexed like the sides, so
        /// FindStartPts can compare them against the moved sides.
        /// </summary>
        private readonly List<PointD> _origVecs = new List<PointD>();
        /// <summary>
        /// Sized to _poly when FindDuplicatePoints runs; NextPoint and FindOutsidePoly index it by
        /// vertex.
        /// </summary>
        private DUPLICATE_POINT[] _isDupPt;

        public CarpetPolygonInflate()
        {
            _isDupPt = null;
        }

        public CarpetPolygonInflate(bool inflate)
        {
            this._inflate = inflate;
            this._isDupPt = null;
        }

        /// <summary>
        /// Returns false without touching poly when it has fewer than 3 points, when either amount
        /// is negative, or when its bounding box already exceeds a limit; for example, a 10 by 4
        /// box with maxWidth 8 fails.
        /// </summary>
        public bool InflateOrthoXY(Polygon poly, double amtX, double amtY, double maxWidth, double maxHeight)
        {
            if (poly.Count < 3)
            {
                return false;
            }
            if (amtX < 0 || amtY < 0)
            {
                return false;
            }
            BoundingCube bc = poly.GetBoundingCube();
            if (maxWidth < bc.DeltaX || maxHeight < bc.DeltaY)
            {
                return false;
            }
            // The four limits reach the move step through the inherited _amts array, in this
            // order.
            _amts[0] = amtX;
            _amts[1] = amtY;
            _amts[2] = maxWidth;
            _amts[3] = maxHeight;

            return InflateInternal(poly, false);
        }

        private bool InflateInternal(Polygon poly, bool uniform)
        {
            _poly.Set(poly);
            _origVecs.Clear();

            // Coincident points are dropped first; if fewer than 3 remain, the method reports
            // success but leaves the caller's polygon as it was.
            _poly.RemoveDuplicatePoints(true, 15.0);
            if (_poly.Count < 3)
            {
                return true; 
            }

            // The polygon is made clockwise before the original vectors are recorded, so both use
            // the same vertex order.
            if (_poly.IsCCWXY())
            {
                _poly.Reverse();
            }
            CreateOrigVecs();

            if (uniform)
            {
                MovePointsUniform();
            }
            else
            {
                MovePointsOrtho();
            }

            if (!RemoveLoops())
            {
                return false;
            }
            _poly.TrimTails(16129.0, true);
            // If the cleaned outline still crosses itself, the work polygon is replaced by the XY
            // bounding rectangle of the caller's unmoved polygon and moved again, with no further
            // loop removal.
            if (_poly.SelfIntersect())
            {
                BoundingCube bc = poly.GetBoundingCube();
                Polygon p = bc.GetPolygonXY(0);
                _poly.Set(p);
                if (uniform)
                {
                    MovePointsUniform();
                }
                else
                {
                    MovePointsOrtho();
                }
            }
            poly.Set(_poly);
            return true;
        }
        private void CreateOrigVecs()
        {
            int sz = _poly.Count;
            for (int i = 0; i < sz; i++)
            {
                _origVecs.Add(_poly.GetSideVector(i));
            }
        }
        /// <summary>
        /// Runs loop removal on its own. It clears _inflate, which stays cleared for this instance,
        /// so FindOutsidePoly accepts the traced outline whatever its area. The caller's polygon is
        /// replaced only on success.
        /// </summary>
        public bool RemoveLoops(Polygon poly)
        {
            _inflate = false;
            _poly.Set(poly);
            CreateOrigVecs();
            if (RemoveLoops())
            {
                poly.Set(new Polygon(_poly));
                return true;
            }
            return false;
        }
        /// <summary>
        /// If AddIntersectPoints reports true, coincident points are marked and the outer outline
        /// is traced; a false from it leaves _poly as it is and counts as success.
        /// </summary>
        private bool RemoveLoops()
        { 
            List<PointD> startPts = new List<PointD>();
            FindStartPts(startPts);
            if (AddIntersectPoints())
            {
                FindDuplicatePoints();
                if (!FindOutsidePoly())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A side whose vector differs from its recorded original marks the indexes of its own
        /// start point and of both neighbours. A point is collected only if no side examined up to
        /// its own index has marked it.
        /// </summary>
        private void FindStartPts(List<PointD> startPts)
        {
            int sz = _poly.Count; 
            List<int> list = new List<int>();

            for (int i = 0; i < sz; i++)
            {
                PointD vec = _poly.GetSideVector(i);
                // check vec v origVec
                if (_origVecs[i] != vec)
                {
                    // The neighbours are stored unwrapped, so at the ends they are -1 or sz and
                    // match no vertex index.
                    list.Add(i-1);
                    list.Add(i);
                    list.Add(i+1); 
                }
                if (!list.Contains(i))
                {
                    startPts.Add(_poly[i]);
                }
            }
        }
        /// <summary>
        /// At this point, intersecting sides (polygon loops) have been converted into 
        /// a segment that touches itself at the ends (a cusp!). When we traverse the 
        /// polygon and find this point again, we may get either side of the loop first. 
        /// Need to remember if we have already traversed on this loop's future path. 
        /// </summary>
        private void FindDuplicatePoints()
        {
            // Every pair of vertices is compared, and each coincident pair is linked through
            // other. With three points at one spot, later pairs overwrite earlier links: points 1,
            // 4 and 6 leave 1 and 4 pointing to 6, and 6 pointing to 4.
            _isDupPt = new DUPLICATE_POINT[_poly.Count];
            for (int i = 0; i < _poly.Count; i++)
            {
                _isDupPt[i].dup = false;
            }
            for (int i = 0; i < _poly.Count; i++)
            {
                PointD pt = _poly[i];
                for (int j = i + 1; j < _poly.Count; j++)
                {
                    if (_poly[j].IsEqualByDistanceXY(pt))
                    {
                        _isDupPt[i].dup = true;
                        _isDupPt[i].other = j;
                        _isDupPt[j].dup = true;
                        _isDupPt[j].other = i;
                    }
                }
            }
        }
        /// <summary>
        /// The most outside poly will have the largest bounding cube area.
        /// Note: a duplicate point will have a bogus angle. Other can never
        /// be dup, because a required condition is for sides to be
        /// non-zero length.
        /// </summary>
        private bool FindOutsidePoly()
        {
            if (_poly.Count == 0)
            {
                return false;
            }
            List<SORT_POINT> pts = new List<SORT_POINT>();
            int idx = -1;
            double maxLen = Double.MinValue;
            int sz = _poly.Count;

            // Every vertex is copied into pts while the start is chosen. The start is the longest
            // side of positive length whose start vertex is not coincident, or its end vertex i+1
            // when only the start vertex is coincident.
            for (int i = 0; i < sz; i++)
            {
                SORT_POINT sorter = new SORT_POINT();
                sorter.pt = _poly[i];
                pts.Add(sorter);

                double len = _poly.GetSideLengthXY(i);
                if (len > 0 && len > maxLen)
                {
                    if (!_isDupPt[i].dup)
                    {
                        idx = _poly.CircIndex(i);
                        maxLen = len;
                    }
                    else if (!_isDupPt[_poly.CircIndex(i + 1)].dup)
                    {
                        idx = _poly.CircIndex(i + 1);
                        maxLen = len;
                    }
                }
            }
            // With no usable side there is no start, and the trace fails.
            if (idx == -1)
            {
                return false;
            }
            SORT_POINT startSorter = pts[idx];

            Polygon ret = new Polygon(); 
            ret.AddPoint(startSorter.pt);
            // Setting used on the copy leaves pts[idx] unchanged; the loop stops by comparing
            // positions with the start, not by this flag.
            startSorter.used = true;
          
            int ctr = 0;
            int leftVecIdx = idx;
            int lastLeftVecIdx = idx;
            SORT_POINT sortPoint;
            // Each step moves to the vertex that NextPoint picks from the current vertex and the
            // previously added one. Unused vertices are appended, and revisiting a used one adds
            // nothing. The walk stops on returning to the start position, after 400 steps, or once
            // ret holds more than 400 points.
            do
            {
                if (ctr == 400)
                {
                    break;
                }
                ctr++; 
                NextPoint(ref idx, pts, lastLeftVecIdx);
                sortPoint = pts[idx];
                if (!sortPoint.used)
                {
                    lastLeftVecIdx = leftVecIdx;
                    leftVecIdx = idx;
                    ret.AddPoint(sortPoint.pt);
                    sortPoint.used = true;
                    pts[idx] = sortPoint;
                    // Taking one point of a coincident pair also marks its partner used and clears
                    // the partner's dup flag, so a later arrival at the partner just steps to its
                    // next index.
                    if (_isDupPt[idx].dup)
                    {
                        int other = _isDupPt[idx].other;
                        SORT_POINT duplSorter = pts[other];
                        duplSorter.used = true;
                        pts[other] = duplSorter;
                        _isDupPt[_isDupPt[idx].other].dup = false;
                    }
                }
            } while (!sortPoint.pt.IsEqualByDistanceXY(startSorter.pt) && ret.Count <= 400);

            // When inflating, the traced outline is kept only if its bounding-box area is at least
            // that of the looped polygon; when _inflate is false, the second test makes any area
            // acceptable.
            BoundingCube bcNew = ret.GetBoundingCube();
            BoundingCube bcOld = _poly.GetBoundingCube();
            double oldArea = bcOld.AreaXY;
            double newArea = bcNew.AreaXY;
            if ((newArea.GE(oldArea)) || (!_inflate && newArea.LE(oldArea)))
            {
                _poly.Set(ret);
                return true;
            }
            return false;
        }
        /// <summary>
        /// A single vertex steps to its circular successor. At a coincident point there are three
        /// candidates: the successor of i, and the predecessor and successor of its partner, each
        /// measured from the shared position. Each candidate is scored against the vector back to
        /// lastUsedPt, and the largest score wins; a later candidate replaces an earlier one only
        /// when it is larger beyond 1e-05. If no score exceeds zero, i is left unchanged.
        /// </summary>
        private void NextPoint(ref int i, List<SORT_POINT> pts, int lastUsedPt)
        {
            if (!_isDupPt[i].dup)
            {
                i = CircGetSortIndex(i + 1, pts);
                return; 
            }

            int lastUsedPtIdx = CircGetSortIndex(lastUsedPt, pts);
            int sidePtIdx = CircGetSortIndex(i + 1, pts);
            int otherPtIdx0 = CircGetSortIndex(_isDupPt[i].other - 1, pts);
            int otherPtIdx1 = CircGetSortIndex(_isDupPt[i].other + 1, pts);
            PointD lastUsedVec = PointD.Vector(pts[i].pt, pts[lastUsedPtIdx].pt); 
            PointD sideVec  = PointD.Vector(pts[i].pt, pts[sidePtIdx].pt);          
            PointD otherVec0 = PointD.Vector(pts[_isDupPt[i].other].pt, pts[otherPtIdx0].pt);          
            PointD otherVec1 = PointD.Vector(pts[_isDupPt[i].other].pt, pts[otherPtIdx1].pt);

            double offset = lastUsedVec.SortValue();
            double buffer = 0.0;

            if (BestSort(offset, sideVec.SortValue(), ref buffer))
            {
                i = sidePtIdx;
            }

            if (BestSort(offset, otherVec0.SortValue(), ref buffer))
            { 
                i = otherPtIdx0;
            }

            if (BestSort(offset, otherVec1.SortValue(), ref buffer))
            {
                i = otherPtIdx1;
            }
        }

        /// <summary>
        /// Wraps an index into pts by taking the remainder and adding the count for negatives: with
        /// 5 points, 5 gives 0 and -1 gives -1 + 5 = 4.
        /// </summary>
        private static int CircGetSortIndex(int idx, List<SORT_POINT> pts)
        {
            int sz = pts.Count;
            int ret = idx % sz;
            if (idx < 0)
            {
                ret += sz;
            }
            return ret;
        }

        /// <summary>
        /// Measures sortVal relative to offset, raising results below zero (within 1e-05) by 4, and
        /// records the result in best when it beats the current best. For offset 3.5 and sortVal
        /// 0.5, adj is -3.0 and becomes 1.0.
        /// </summary>
        private static bool BestSort(double offset, double sortVal, ref double best)
        {
            double adj = sortVal - offset;
            if (adj.LT0(1e-05))
            {
                adj += 4.0;
            }
            if (adj.GT(best, 1e-05))
            {
                best = adj;
                return true;
            }
            return false;
        }
        
    }
}
