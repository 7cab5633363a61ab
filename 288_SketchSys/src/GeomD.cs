using System;
using System.Collections.Generic;
using System.Collections;
using Newtonsoft.Json;
using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Sys {
    
    /// <summary>
    /// Only the first _numPoints entries of _points are live. The array may be longer, and any slot
    /// past the count holds leftover or default values.
    /// </summary>
    [Serializable]
    public class GeomD: IDumpableObject, IEnumerable<PointD> {
        /// <summary>
        /// The capacity of this array is not the point count. Use _numPoints for that.
        /// </summary>
        protected PointD[] _points;
        protected int _numPoints;

        // Cache of data which is build on demand. These are marked dirty when needed.
        protected BoundingCube _bc;
        /// <summary>
        /// True means _bc is stale. Every change to point values or to the count must set it,
        /// because bounds reads trust it.
        /// </summary>
        protected bool _isDirty;

        //-------------------------------------------------------------------------------------
        public GeomD() {
            _isDirty = true;
            _points = new PointD[4];
        }   // End of Constructor ---------------------------------------------------------

        public GeomD(int numStartingPoints) {
            _isDirty = true;
            _points = new PointD[numStartingPoints];
        }   // End of Constructor ---------------------------------------------------------
        
        public GeomD(IList<PointD> points) {
            _isDirty = true;
            // The array is sized exactly to the input, so the first later add grows it.
            _points = new PointD[points.Count];
            AddPoints(points);
        }   // End of Constructor ---------------------------------------------------------

        public GeomD(GeomD copyFrom) {
            Set(copyFrom);
        }   // End of Constructor ---------------------------------------------------------

        public PointD this[int index] {
            // This is bounded by the array length, not by Count, so indices past Count return
            // leftover slots. GetPoint returns Origin instead.
            get => _points[index];
            set => SetPoint(index, value);
        }

        // To avoid excessive resizing at startup only grow the array if the new number of points will not fit in the current number. When resizing grow
        // by the larger of the requested new size or the current size plus the larger of a quarter the current size and 8.
        private void ResizeIfNecessary(int newSize) {
            if (newSize > _points.Length) {
                // Growth is at least 8 slots, and a quarter of the capacity once that is larger.
                // From capacity 4, a request for 5 gives max(5, 4 + 8) = 12. From 40, a request
                // for 41 gives max(41, 40 + 10) = 50.
                newSize = Math.Max(newSize, _points.Length + Math.Max(_points.Length / 4, 8));
                PointD[] newPoints = new PointD[newSize];
                _points.CopyTo(newPoints, 0);
                _points = newPoints;
            }
        }   // End of ResizeIfNecessary -----------------------------------------------------

        public void AddPoint(PointD newPoint) {
            SetPoint(_numPoints, newPoint);
        }   // End of AddPoint --------------------------------------------------------------
        
        public bool SetAsPointPair(PointD newPointA, PointD newPointB) {
            // Clear only zeroes the count. The existing array is reused when it is big enough.
            Clear();
            ResizeIfNecessary(2);
            _points[0] = newPointA;
            _points[1] = newPointB;
            _numPoints = 2;
            return true;
        }   // End of SetAsPointPair-------------------------------------------------------

        public void SetAsTriangle(PointD pt1, PointD pt2, PointD pt3) {
            Clear();
            ResizeIfNecessary(3);
            _points[0] = pt1;
            _points[1] = pt2;
            _points[2] = pt3;
            _numPoints = 3;
        }   // End of SetAsTriangle ---------------------------------------------------------
        
        public void SetAsQuad(PointD pt1, PointD pt2, PointD pt3, PointD pt4) {
            Clear();
            ResizeIfNecessary(4);
            _points[0] = pt1;
            _points[1] = pt2;
            _points[2] = pt3;
            _points[3] = pt4;
            _numPoints = 4;
        }   // End of SetAsQuad -------------------------------------------------------------

        public void AddPoints(GeomD geomD) {
            if (geomD.IsEmpty()) return;
            // Make sure there is room for the incoming points.
            int newSize = _numPoints + geomD._numPoints;
            ResizeIfNecessary(newSize);
            // Copy in the points.
            Array.Copy(geomD._points, 0, _points, _numPoints, geomD._numPoints);
            _numPoints += geomD._numPoints;
            _isDirty = true;
        }   // End of AddPoints ---------------------------------------------------------
        
        public void AddPoints(LineSeg line) {
            ResizeIfNecessary(_numPoints + 2);
            AddPoint(line.P0);
            AddPoint(line.P1);
        }   // End of AddPoints ---------------------------------------------------------

        public void AddPoints(IList<PointD> points) {
            // The space is reserved once, so the repeated AddPoint calls do not resize.
            ResizeIfNecessary(_numPoints + points.Count);
            foreach (PointD point in points) {
                AddPoint(point);
            }
        }   // End of AddPoints ---------------------------------------------------------

        /// <summary>
        /// Allows fetching of points from this shape based on a circular array index that can
        /// go forwards and backwards from the array
        /// </summary>
        /// <param name="index"> index to fetch with possibly modulo Count added.</param>
        /// <returns></returns>
        public PointD CircGetPoint(int index) => _points[Sketch.Interface.Extras.SktMathExt.Circ(index,_numPoints)];

        public int CircGetNextNonDuplicatePointXY(int from, bool backward, double eps) {
            // At most Count - 1 other points are visited, so the start point is never compared
            // with itself. The result is -1 when every point lies within eps of it in XY.
            PointD curPt = _points[CircIndex(from)];
            int incr = backward ? -1 : 1;
            int pIdx = CircIndex(from + incr);
            int count = Count - 1;
            for (int i = 0; i < count; i++) {
                PointD pt = _points[pIdx];
                if (curPt.Distance2D(pt) > eps) return pIdx;
                pIdx = CircIndex(pIdx + incr);
            }
            return -1;
        }   // End of CircGetNextNonDuplicatePointXY

        public int CircIndex(int index) => Sketch.Interface.Extras.SktMathExt.Circ(index, _numPoints);

        public void CircSetPoint(int index, PointD newPoint) => SetPoint(CircIndex(index), newPoint);

        public void Clear() {
            _numPoints = 0;
            _isDirty = true;
        }   // End of Clear -----------------------------------------------------------------

        public void CoalesceColinearSides() => CoalesceColinearSides(true, 1e-06);

        public void CoalesceColinearSides(double epsilon) => CoalesceColinearSides(true, epsilon);
       
        public void CoalesceColinearSides(bool loop, double epsilon) {
            RemoveDuplicatePoints(loop, epsilon);   // Remove any duplicate points.
            // After removing duplicates there still needs to be at least three points for there to be any co-linear sides.
            if (_numPoints < 3) return;
            // Same bound rule as the XY version: loops check the wrapping triples, and open shapes
            // stop so that i + 2 stays in range.
            for (int i = 0; i < (loop ? _numPoints : _numPoints - 2); i++) {
                var i1 = CircIndex(i + 1);
                var i2 = CircIndex(i + 2);
                var p0 = _points[i];
                var p1 = _points[i1];
                var p2 = _points[i2];
                var line1 = PointD.NormalizedVector(p0, p1);
                var line2 = PointD.NormalizedVector(p1, p2);
                if (line1 == line2) {
                    RemovePoint(CircIndex(i + 1));    // Remove the singular point
                    i--;    // And back up where we were at.
                }
            }
        }   // End of CoalesceColinearSides -----------------------------------------------------

        public void CoalesceColinearSidesXY() => CoalesceColinearSidesXY(1e-06);

        public void CoalesceColinearSidesXY(double epsilon) => CoalesceColinearSidesXY(true, epsilon, epsilon);
 
        public void CoalesceColinearSidesXY(bool loop, double epsilon) => CoalesceColinearSidesXY(loop, epsilon, epsilon);
       
        public void CoalesceColinearSidesXY(bool loop, double epsilon, double vecEpsilon) =>
            InternalCoalesceColinearSidesXY(loop, epsilon, vecEpsilon, false, false);
       
        public void CoalesceColinearSidesXYDistanceMethod(bool loop, double epsilon) =>
            InternalCoalesceColinearSidesXY(loop, epsilon, 0.0, true, false);
      
        public void CoalesceColinearSidesXYDistanceMethod(bool loop, double epsilon, bool allowTrimTails) =>
            InternalCoalesceColinearSidesXY(loop, epsilon, 0.0, true, allowTrimTails);
       
        private void InternalCoalesceColinearSidesXY(bool loop, double epsilon, double vecEpsilon,
                                                     bool usingDistanceMethod, bool allowDistMethodTrimTails) {
            if (_numPoints < 3) return;
            // The bound is re-read each pass because removals shrink _numPoints. Open shapes stop
            // two short, so i + 2 never wraps to the start, while loops also test the sides that
            // close back to point 0.
            for (int i = 0; i < (loop ? _numPoints : _numPoints - 2); i++) {
                var i1 = CircIndex(i + 1);
                var p0 = _points[i];
                var p1 = _points[i1];
                if (p0.IsEqualByDistanceXY(p1, epsilon)) {
                    RemovePoint(i1);    // Remove the singular point
                    // Stepping back makes the loop test the same i again against its new
                    // neighbours after the removal.
                    i--;                // And back up where we were at.
                } else {
                    var i2 = CircIndex(i + 2);
                    var p2 = _points[i2];
                    if (p1.IsEqualByDistanceXY(p2, epsilon)) {
                        RemovePoint(i2);    // Remove the singular point
                        i--;                // And back up where we were at.
                    } else {
                        // Z is dropped so the collinearity tests below see only the XY projection.
                        p0 = p0.NoZ();
                        p1 = p1.NoZ();
                        p2 = p2.NoZ();
                        if (usingDistanceMethod) {
                            LineSeg coalesceLine = new LineSeg(p0, p2);
                            if (CanCoalescePt(p1, coalesceLine, epsilon)) {
                                RemovePoint(i1);    // Remove the singular point
                                i--;                // And back up where we were at.
                            } else if (allowDistMethodTrimTails) {
                                coalesceLine = new LineSeg(p1, p2);
                                if (CanCoalescePt(p0, coalesceLine, epsilon)) {
                                    RemovePoint(i1);    // Remove the singular point
                                    i--;                // And back up where we were at.
                                } else {
                                    coalesceLine = new LineSeg(p0, p1);
                                    if (CanCoalescePt(p2, coalesceLine, epsilon)) {
                                        RemovePoint(i1);    // Remove the singular point
                                        i--;                // And back up where we were at.
                                    }
                                }
                            }
                        } else {
                            var line1 = PointD.NormalizedVector(p0, p1);
                            var line2 = PointD.NormalizedVector(p1, p2);
                            // These may be inverse rather than parallel.
                            if (line1.IsEqualOrOpposite(line2, vecEpsilon)) {
                                RemovePoint(i1);    // Remove the singular point
                                i--;                // And back up where we were at.
                            }
                        }
                    }
                }
            }
        }   // End of InternalCoalesceColinearSidesXY -------------------------------------

        private bool CanCoalescePt(PointD pt, LineSeg line, double epsilon) {
            // We'll add the point if it's projection onto the line is between the endpoints and the distance from the
            // point to the line is less than epsilon.
            double t = line.SnapPointXY(pt, out PointD snapPt, 1e-06);
            // The projection parameter must lie inside the segment, with both ends excluded by GT0
            // and LT1, and the point must also lie closer than epsilon to its snapped position.
            if (t.GT0() && t.LT1() && pt.Distance2D(snapPt) < epsilon) {
                return true;
            }
            return false;
        }   // End of CanCoalescePt ----------------------------------------------------

        /// <summary>
        /// Create a string dump of all of the points annotated with the label passed in.
        /// </summary>
        /// <param name="label">String added to front of each point.</param>
        /// <param name="labelEachPt">false indicates that first point has full label and other points don't get it.</param>
        /// <returns></returns>
        public string DebugString(string label, bool labelEachPt) {
            string str = "";
            if (labelEachPt) {
                for (int index = 0; index < _numPoints; index++) {
                    string suffix = $"{label}.Pt{index} = ";
                    str += suffix + $"[{this[index].ToString()}]" + "\r\n";
                }
            } else {
                string suffix = $"{label} = [ ";
                for (int index = 0; index < _numPoints; index++) {
                    var pt = this[index];
                    string s = pt.ToString() + ";";
                    if (index == 0) s = suffix + s;
                    else {
                        s = "\t" + s;
                        if (index == _numPoints - 1) s += " ]";
                    }
                    str += s + "\r\n";
                }
            }
            return str;
        }   // End of DebugString -----------------------------------------------------------

        /// <summary>
        /// Returns a string dump of the points in this GeomD.
        /// </summary>
        /// <returns></returns>
        public string DumpPoints() => DebugString("", false);

        public void Divide(int pt1Idx, int pt2Idx, out GeomD lo, out GeomD hi) {
            var self = this;
            // With fewer than 4 points, or with adjacent or equal indices, nothing is split: lo is
            // a full copy and hi is null.
            if (_numPoints < 4 || Math.Abs(pt1Idx - pt2Idx) <= 1) {
                lo = new GeomD(self);
                hi = null;
                return;
            }
            // Create the two new GeomDs
            lo = new GeomD(self);
            hi = new GeomD(self);
            // Calculate how many points should be in the low one and the high one.
            int numLo = Math.Abs(pt1Idx - pt2Idx) + 1;
            int numHi = _numPoints - numLo + 2;     // add two to repeat the points of division
            // First truncate the lo one to only have the right number of points. Start by cutting out the points at the start of the lo one.
            int pt1 = CircIndex(pt1Idx);
            // Rotating the start to pt1 makes the wanted run the first numLo entries, even when it
            // wraps past the end of the array.
            lo.ShiftStartTo(pt1);
            // Copy out the first numLo points into a temporary array
            PointD[] loPts = new PointD[numLo];
            Array.Copy(lo._points, 0, loPts, 0, numLo); // Copy the first numLo points
            lo.Clear();
            for (int i = 0; i < numLo; i++) lo.AddPoint(loPts[i]);    // And put them back into the array
            // Now do the same thing with the hi geomD
            int pt2 = CircIndex(pt2Idx);
            hi.ShiftStartTo(pt2);
            PointD[] hiPts = new PointD[numHi];
            Array.Copy(hi._points, 0, hiPts, 0, numHi); // Copy the first numHi points
            hi.Clear();
            for (int i = 0; i < numHi; i++) hi.AddPoint(hiPts[i]);    // And put them back into the array
        }   // End of Divide ----------------------------------------------------------------

        public int FindPoint(PointD pt, double epsilon) {
            for (int i = 0; i < _numPoints; i++) {
                PointD p = _points[i];
                if (p.IsEqual(pt, epsilon))
                    return i;
            }
            return -1;
        }   // End of FindPoint -------------------------------------------------------------

        public int FindPointXY(PointD pt, double epsilon) {
            for (int i = 0; i < _numPoints; i++) {
                PointD p = _points[i];
                if (p.IsEqualByDistanceXY(pt, epsilon))
                    return i;
            }
            return -1;
        }   // End of FindPointXY -----------------------------------------------------------

        public PointD GetCenterPoint() {
            PointD point = PointD.Origin;
            for (int idx = 0; idx < _numPoints; idx++) point += _points[idx];
            // With one point the division is skipped. With none, Origin is returned.
            if (_numPoints > 1) {
                point /= _numPoints;
            }
            return point;
        }   // End of GetCenterPoint --------------------------------------------------------

        public PointD GetCentroidXY() {
            // With too few points there is no area, so Origin, the point itself, or the midpoint
            // is returned.
            if (_numPoints == 0) return PointD.Origin;
            if (_numPoints == 1) return P0;
            if (_numPoints == 2) return PointD.GetMidPoint(P0, P1);
            return CalcCentroidXY();
        }   // End of GetCentroidXY ---------------------------------------------------------
        
        private PointD CalcCentroidXY() {
            double moments = 0.0, cx = 0.0, cy = 0.0;
            for (int i = 0; i < _numPoints; i++) {
                int j;
                if (i < _numPoints - 1) j = i + 1;
                else j = 0;
                var pi = _points[i];
                var pj = _points[j];
                // This is the shoelace cross term. The moments add up to twice the signed area, so
                // dividing the weighted sums by 3 * moments gives the centroid. For the unit
                // square (0,0),(1,0),(1,1),(0,1): moments = 2 and cx = cy = 3, so the centroid is
                // (0.5, 0.5). The sign cancels, so either winding gives the same result.
                var moment = pi.X * pj.Y - pj.X * pi.Y;
                moments += moment;
                cx += (pj.X + pi.X) * moment;
                cy += (pj.Y + pi.Y) * moment;
            }
            // Zero net area, as with collinear points, would divide by zero, so Origin is returned
            // instead.
            if (moments == 0.0) return PointD.Origin;
            return new PointD(cx / (moments * 3), cy / (moments * 3), 0);
        }   // End of CalcCentroidXY --------------------------------------------------------

        public PointD GetBoundingCubeCenter() {
            var bc = GetBoundingCube();
            return bc.CenterPoint;
        }   // End of GetBoundingCubeCenter -------------------------------------------------

        public BoundingCube GetBoundingCube() {
            if (_isDirty) {
                SetBoundingCubeCache();
            }
            return _bc;
        }   // End of  GetBoundingCube ------------------------------------------------------

        // This method goes through and finds the smallest/largest X and Y extents and puts them into a rectangle for quick comparison.
        private void SetBoundingCubeCache() {
            if (_numPoints >= 1) {
                double minX = _points[0].X;
                double minY = _points[0].Y;
                double minZ = _points[0].Z;
                double maxX = minX;
                double maxY = minY;
                double maxZ = minZ;
                for (int i = 1; i < _numPoints; i++) {
                    var p = _points[i];
                    if (p.X < minX) minX = p.X;
                    else if (p.X > maxX) maxX = p.X;
                    if (p.Y < minY) minY = p.Y;
                    else if (p.Y > maxY) maxY = p.Y;
                    if (p.Z < minZ) minZ = p.Z;
                    else if (p.Z > maxZ) maxZ = p.Z;
                }
                var lo = new PointD(minX, minY, minZ);
                var hi = new PointD(maxX, maxY, maxZ);
                _bc = new BoundingCube(lo, hi);
            } else {
                _bc = BoundingCube.Empty;
            }
            _isDirty = false;
        }   // End of SetBoundingCubeCache -------------------------------------------------
        
        public bool OverlapsBoundsXY(GeomD peer, bool strict, double epsilon) {
            // An empty shape on either side never counts as an overlap.
            if (_numPoints < 1 || peer._numPoints < 1)
                return false;
            var bc = GetBoundingCube();
            var peerBC = peer.GetBoundingCube();
            return BoundingCube.OverlapsXY(bc, peerBC, epsilon, strict);
        }   // End of OverlapsBoundsXY -----------------------------------------------------

        public int Count => _numPoints;

        [SktMethodCertified]
        public PointD GetPoint(int index) {
            // An out of range index gives Origin rather than throwing.
            if (index < 0 || index >= _numPoints) return PointD.Origin;
            return _points[index];
        }   // End of GetPoint --------------------------------------------------------------

        public PointD P0 {
            get => _points[0];
            set => SetPoint(0, value);
        }   // End of P0 --------------------------------------------------------------------

        public PointD P1 {
            get => _points[1];
            set => SetPoint(1, value);
        }   // End of P1 --------------------------------------------------------------------

        public PointD P2 {
            get => _points[2];
            set => SetPoint(2, value);
        }   // End of P2 --------------------------------------------------------------------

        public PointD P3 {
            get => _points[3];
            set => SetPoint(3, value);
        }   // End of P3 --------------------------------------------------------------------

        /// <summary>
        /// The shape must not be empty.
        /// </summary>
        public PointD LastPoint => _points[_numPoints - 1];

        public double[] GetPoints() {
            double[] doubles = new double[_numPoints * 3];
            for (int idx = 0; idx < _numPoints; idx++) {
                // The result is flat, with three doubles per point. Two points give
                // x0,y0,z0,x1,y1,z1.
                int doublesIdx = idx * 3;
                PointD pt = _points[idx];
                doubles[doublesIdx] = pt.X;
                doubles[doublesIdx + 1] = pt.Y;
                doubles[doublesIdx + 2] = pt.Z;
            }
            return doubles;
        }   // End of GetPoints -------------------------------------------------------------
        
        public IList<PointD> GetPoints_ReadOnly() {
            // The list covers the whole backing array, so its length can exceed Count.
            return Array.AsReadOnly(_points);
        }   // End of GetPoints_ReadOnly --------------------------------------------

        public void InsertPoint(int index, PointD newPoint) {
            ResizeIfNecessary(_numPoints + 1);
            // The tail is shifted up one slot before the write. index may be anything from 0 to
            // Count, and Count appends.
            Array.Copy(_points, index, _points, index + 1, _numPoints - index);
            _points[index] = newPoint;
            _numPoints += 1;
            _isDirty = true;
        }   // End of InsertPoint -----------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public LineSeg GetSide(int startIndex) {
            var p0 = _points[startIndex];
            // The last index wraps to point 0, so side Count - 1 closes the shape.
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return new LineSeg(p0, p1);
        }   // End of GetSide --------------------------------------------------------------
        
        public void GetSide(int startIndex, out PointD p0, out PointD p1) {
            p0 = _points[startIndex];
            p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
        }   // End of GetSide --------------------------------------------------------------
        
        public double GetSideLength(int startIndex) {
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return p0.Distance(p1);
        }   // End of GetSideLength --------------------------------------------------------
        
        public double GetSideLengthXY(int startIndex) {
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return p0.Distance2D(p1);
        }   // End of GetSideLengthXY ------------------------------------------------------
        
        public PointD GetSideMidPoint(int startIndex) {
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return PointD.GetMidPoint(p0, p1);
        }   // End of GetSideMidPoint -------------------------------------------------------
        
        public PointD GetSideNonNormalizedVector(int startIndex) {
            // An empty shape gives a zero vector. Otherwise startIndex must be below Count.
            if (_numPoints == 0) return PointD.Origin;
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return p1 - p0;
        }   // End of GetSideNonNormalizedVector -------------------------------------------
        
        public PointD GetSideVector(int startIndex) {
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return PointD.NormalizedVector(p0, p1);
        }   // End of GetSideVector --------------------------------------------------------

        public PointD GetSideVectorXY(int startIndex) {
            var p0 = _points[startIndex];
            var p1 = _points[(startIndex + 1 == _numPoints) ? 0 : startIndex + 1];
            return PointD.NormalizedVectorXY(p0, p1);
        }   // End of GetSideVectorXY ------------------------------------------------------
        
        public LineSegs GetSides() {
            LineSegs geomD = new LineSegs(Count);
            // There is one side per point, including the closing side from the last point back to
            // the first.
            for (int i = 0; i < Count; i++) geomD.Add(GetSide(i));
            return geomD;
        }   // End of GetSides --------------------------------------------------------------

        public bool IsEmpty() => _numPoints == 0;

        public double Perimeter(bool loop) {
            if (_numPoints < 2)
                return 0.0;
            double sum = 0.0;
            for (int i = 0; i < _numPoints - 1; i++) {
                PointD p1 = _points[i];
                PointD p2 = _points[i + 1];
                sum += p1.Distance(p2);
            }
            // The closing side from the last point back to the first counts only for loops.
            if (loop) {
                PointD p1 = _points[_numPoints - 1];
                PointD p2 = _points[0];
                sum += p1.Distance(p2);
            }
            return sum;
        }   // End of Perimeter -------------------------------------------------------------

        public void ProjectZToPlane(PlaneEq eq) {
            for (int i = 0; i < _numPoints; i++)
                _points[i] = _points[i].ProjectZToPlane(eq);
            _isDirty = true;
        }   // End of ProjectZToPlane ------------------------------------------------------

        public void RemoveDuplicatePoints() => RemoveDuplicatePoints(true, 1e-06);

        public void RemoveDuplicatePoints(double epsilon) => RemoveDuplicatePoints(true, epsilon);

        public void RemoveDuplicatePoints(bool loop, double epsilon) {
            if (_numPoints < 2)
                return;
            PointD prevPoint;
            PointD currentPoint = _points[0];
            // In loop mode the extra pass compares the last point with the first through the
            // circular fetch. A match there removes the last point and keeps point 0.
            for (int i = 1; i < (loop ? _numPoints + 1 : _numPoints); i++) {
                prevPoint = currentPoint;
                currentPoint = CircGetPoint(i);
                if (prevPoint.IsEqual(currentPoint, epsilon)) {
                    // The earlier point of the pair is removed and i steps back, so the next pass
                    // compares the kept point with whatever follows it now.
                    RemovePoint(--i);
                }
            }
        }   // End of RemoveDuplicatePoints -------------------------------------------------

        public void RemoveDuplicatePointsXY() => RemoveDuplicatePointsXY(true, 1e-06);

        public void RemoveDuplicatePointsXY(double epsilon) => RemoveDuplicatePointsXY(true, epsilon);

        public void RemoveDuplicatePointsXY(bool loop, double epsilon) {
            if (_numPoints < 2)
                return;
            PointD prevPoint;
            PointD currentPoint = _points[0];
            for (int i = 1; i < (loop ? _numPoints + 1 : _numPoints); i++) {
                prevPoint = currentPoint;
                currentPoint = CircGetPoint(i);
                if (prevPoint.IsEqualByDistanceXY(currentPoint, epsilon)) {
                    RemovePoint(--i);
                }
                if (_numPoints == 1) break;     // Once you have one point from a closed geom left stop.
            }
        }   // End of RemoveDuplicatePointsXY ---------------------------------------------

        public void RemovePoint(int index) {
            // The tail moves down over index, which must be below Count. The last old slot keeps a
            // stale copy.
            Array.Copy(_points, index + 1, _points, index, _numPoints - index - 1);
            _numPoints -= 1;
            _isDirty = true;
        }   // End of RemovePoint ----------------------------------------------------------

        public void ReplacePointXY(PointD oldPoint, PointD newPoint) {
            for (int i = 0; i < _numPoints; i++) {
                PointD p = _points[i];
                // X and Y must match exactly, and every match is replaced. The new point's Z is
                // used as it stands.
                if (p.X == oldPoint.X && p.Y == oldPoint.Y) {
                    _points[i] = newPoint;
                    _isDirty = true;
                }
            }   // end of for _pntCount ...
        }   // End of ReplacePointXY -------------------------------------------------------

        public void Reverse() {
            // Reordering leaves the bounds unchanged, so the cache is not marked dirty.
            for (int index1 = 0, index2 = _numPoints - 1; index1 < index2; index2--, index1++) {
                PointD val1 = _points[index1];
                PointD val2 = _points[index2];
                _points[index1] = val2;
                _points[index2] = val1;
            }
        }   // End of Reverse ---------------------------------------------------------------

        public void Reverse(GeomD other) {
            var self = this;    // Used to do a Set.
            // When other is this, Set returns early, so this shape is reversed in place. Otherwise
            // this shape is left as it is.
            other.Set(self);
            other.Reverse();
        }   // End of Reverse(other)--------------------------------------------------------


        public void RotateXY(Angle.Turn angle) {
            var rad = angle.Radians;
            RotateXYCosSin(Math.Cos(rad), Math.Sin(rad));
        }   // End of RotateXY (turns version) ---------------------------------------------

        public void RotateXYCosSin(double cosTheta, double sinTheta) {
            for (int idx = 0; idx < _numPoints; idx++) {
                var pt = _points[idx];
                // This is a standard XY rotation. A positive angle turns X toward Y: (1,0) by 90
                // degrees becomes (0,1). Z is kept.
                var x = pt.X * cosTheta - pt.Y * sinTheta;
                var y = pt.Y * cosTheta + pt.X * sinTheta;
                pt = new PointD(x, y, pt.Z);
                _points[idx] = pt;
            }
            _isDirty = true;
        }   // End of RotateXYCosSin -------------------------------------------------------

        public void RotateXY(Angle.Turn angle, PointD pivot) {
            var rad = angle.Radians;
            RotateXYCosSin(Math.Cos(rad), Math.Sin(rad), pivot);
        }
        public void RotateXYCosSin(double cosTheta, double sinTheta, PointD pivot) {
            // Order matters: the pivot is moved to the origin, the rotation is done about the
            // origin, and then the pivot is moved back.
            Translate(-pivot);
            RotateXYCosSin(cosTheta, sinTheta);
            Translate(pivot);
        }   // End of RotateXYCosSin -------------------------------------------------------

        public void Scale(PointD scale, PointD pivot) {
            // Each axis is scaled about the pivot. With scale (2,2,1) and pivot (1,1,0), the point
            // (2,1,0) becomes (3,1,0). The dirty flag comes from Translate.
            Translate(-pivot);
            for (int i = 0; i < _numPoints; i++) {
                PointD p = _points[i];
                double x = p.X * scale.X;
                double y = p.Y * scale.Y;
                double z = p.Z * scale.Z;
                _points[i] = new PointD(x, y, z);
            }   // end of for ptr ...
            Translate(pivot);
        }   // End of Scale -----------------------------------------------------------------

        public void Set(GeomD src) {
            if (src == null) return;
            if (src == this) return;
            // The copy keeps the source's full capacity, so this shape can take as many points as
            // the source before it resizes. Only the live entries are copied.
            _points = new PointD[src._points.Length];
            _numPoints = src._numPoints;
            Array.Copy(src._points, 0, _points, 0, _numPoints);     // To get this to work I had to make the local array bigger.
            _isDirty = true;
        }   // End of Set -------------------------------------------------------------------

        public void Absorb(GeomD src) {
            // After this call both objects share one array. A write through either one changes the
            // points the other sees, though each keeps its own count.
            _points = src._points;
            _numPoints = src._numPoints;
            _isDirty = true;
        }   // End of Absorb ----------------------------------------------------------------

        public void SetPoint(int index, PointD newPoint) {
            // Setting at or past Count grows Count to index + 1. Any skipped slots in between keep
            // whatever the array already held.
            ResizeIfNecessary(index + 1);
            _points[index] = newPoint;
            if (index >= _numPoints) _numPoints = index + 1;
            _isDirty = true;
        }   // End of SetPoint --------------------------------------------------------------

        public void AddVectToPoint(int index, PointD vector) {
            _points[index] += vector;
            _isDirty = true;
        }   // End of AddVectToPoint -------------------------------------------------------
        
        public void SetZOnPoint(int index, double z) {
            _points[index] = _points[index].SetZ(z);
            _isDirty = true;
        }   // End of SetZOnPoint -----------------------------------------------------------
        
        public void AddZToPoint(int index, double z) {
            _points[index] = _points[index].SetZ(_points[index].Z + z);
            _isDirty = true;
        }   // End of AddZToPoint -----------------------------------------------------------
        
        public void SetZs(double zVal) {
            for (int idx = 0; idx < _numPoints; idx++) {
                PointD p = _points[idx];
                _points[idx] = p.SetZ(zVal);
            }
            _isDirty = true;
        }   // End of SetZs -----------------------------------------------------------------

        public void AddZToPoints(double z) {
            for (int idx = 0; idx < _numPoints; idx++) {
                PointD p = _points[idx];
                _points[idx] = p.SetZ(p.Z + z);
            }
            _isDirty = true;
        }   // End of AddZToPoints ----------------------------------------------------------

        public void SetRect(PointD startPoint, double width, double height, PointD vec) {
            Clear();
            AddPoint(startPoint);
            // vec is set to length width and then to length height before the -90 degree turn. The
            // corners are start, start+W, start+W+H and start+H.
            vec = vec.ScaledVector(width);
            PointD p1 = startPoint + vec;
            AddPoint(p1);
            vec = vec.ScaledVector(height);
            vec = vec.RotateXYMinus90();
            p1 += vec;
            AddPoint(p1);
            p1 = startPoint + vec;
            AddPoint(p1);
        }   // End of SetRect ---------------------------------------------------------------

        /// <summary>
        /// This method moves the nth point to be the zeroth point in the shape, keeping the order of the points.
        /// </summary>
        /// <param name="circIndex"></param>
        public void ShiftStartTo(int circIndex) {
            if (circIndex == 0) return;
            // The copy is needed because SetPoint overwrites in place while later reads wrap
            // around to earlier slots. Shifting [A,B,C,D] by 2 gives [C,D,A,B].
            GeomD tmpGeomD = new GeomD(this);
            for (int i = 0; i < _numPoints; i++) {
                var pt = tmpGeomD.CircGetPoint(i + circIndex);
                SetPoint(i, pt);
            }
        }   // End of ShiftStartTo -------------------------------------------------------

        public void SortByTXY(LineSeg line) {
            List<IntersectPoint> ips = new List<IntersectPoint>();
            for (int ptIdx = 0; ptIdx < _numPoints; ptIdx++) {
                var pt = _points[ptIdx];
                var t = line.SnapTXY(pt);
                IntersectPoint ip = new IntersectPoint(pt, t);
                ips.Add(ip);
            }
            // The points are collected before Clear, because AddPoint writes over the same array.
            Clear();
            ips.Sort(IntersectPoint.TComparison);
            foreach (IntersectPoint ip in ips) AddPoint(ip.pt);
        }   // End of SortByTXY -------------------------------------------------------------

        /// <summary>
        /// Public method to sort part of the GeomD.
        /// </summary>
        /// <param name="comparer"></param>
        public void Sort(IComparer<PointD> comparer) => Array.Sort(_points, 0, _numPoints, comparer);
        
        public void Sort(IComparer comparer) => Array.Sort(_points, 0, _numPoints, comparer);
       
        public void Sort(PointDIndex whichDim, bool rev) {
            // Values outside X..Z, or fewer than two points, leave the order unchanged.
            if (whichDim >= PointDIndex.X && whichDim <= PointDIndex.Z && _numPoints > 1) {
                Array.Sort(_points, 0, _numPoints, new PointCompare(whichDim, rev));
            }
        }   // End of Sort ------------------------------------------------------------------

        /// <summary>
        /// Takes all of the points in this GeomD and applies a tranform to them.
        /// </summary>
        /// <param name="m">Matrix used to modify GeomD.</param>
        public void Transform(Mat4 m) => Transform(m, true, true);

        public void Transform(Transform transform) => Transform(transform.Matrix, true, true);
       
        public void Transform(Mat4 m, bool translate, bool scale) {
            PointD pt = PointD.Origin;
            double mag = 0.0;
            // This is the image of the origin, the matrix's translation part. Subtracting it below
            // drops the move while keeping rotation and scale.
            pt = m.Transform(pt);
            for (int i = 0; i < _numPoints; i++) {
                PointD p = _points[i];
                // The magnitude is taken before transforming, so when scale is false each result
                // is set back to its original distance from the origin.
                if (!scale) mag = p.Magnitude;
                p = m.Transform(p);
                if (!translate) p -= pt;
                if (!scale) p = p.ScaledVector(mag);
                _points[i] = p;
            }
            _isDirty = true;
        }   // End of Transform -------------------------------------------------------------

        public void Transform(Mat4.Mat2x3 m) {
            for (int ptr = 0; ptr < _numPoints; ptr++) {
                PointD p = _points[ptr];
                p = m.Transform(p);
                _points[ptr] = p;
            }
            _isDirty = true;
        }   // End of Transform -------------------------------------------------------------

        public void Translate(PointD offset) {
            for (int i = 0; i < _numPoints; i++) _points[i] += offset;
            _isDirty = true;
        }   // End of Translate -------------------------------------------------------------

        public double GetMinZ() {
            // A clean cache is reused. On the dirty path an empty shape returns Double.MaxValue.
            if (_isDirty == false) return _bc.Lo.Z;
            double result = Double.MaxValue;
            for (int idx = 0; idx < _numPoints; idx++) {
                double z = _points[idx].Z;
                if (z < result) result = z;
            }
            return result;
        }   // End of GetMinZ ---------------------------------------------------------------
        
        public double GetMaxZ() {
            // On the dirty path an empty shape returns Double.MinValue.
            if (_isDirty == false) return _bc.Hi.Z;
            double result = Double.MinValue;
            for (int idx = 0; idx < _numPoints; idx++) {
                double z = _points[idx].Z;
                if (z > result) result = z;
            }
            return result;
        }   // End of GetMaxZ ---------------------------------------------------------------

        public PointD GetMinZPoint() {
            if (_numPoints == 0) return PointD.Origin;
            PointD pt = _points[0];
            for (int idx = 1; idx < _numPoints; idx++) {
                PointD pt2 = _points[idx];
                // Strict less-than keeps the first of several equally low points.
                if (pt2.Z < pt.Z) pt = pt2;
            }
            return pt;
        }   // End of GetMinZPoint ---------------------------------------------------------------

        public int GetMinZPointIndex() {
            // The result is -1 only for an empty shape.
            int result = -1;
            if (_numPoints == 0) return result;
            PointD pt = _points[0];
            result = 0;
            for (int idx = 1; idx < _numPoints; idx++) {
                PointD pt2 = _points[idx];
                if (pt2.Z < pt.Z) {
                    pt = pt2;
                    result = idx;
                }
            }
            return result;
        }   // End of GetMinZPointIndex ----------------------------------------------------------

        public bool NearestPointWithinEpsilon(PointD pt, out int idx, double eps) {
            // Squared distances are compared to avoid square roots. Ties keep the lower index,
            // because a later match must be strictly closer.
            var epsSq = eps * eps;     // Compare magnitudes against epsilon squared rather than magnitudes against epsilon.
            double minDist = Double.MaxValue;
            idx = -1;
            for (int i = 0; i < _numPoints; i++) {
                var dPrimeSq = _points[i].DistanceSquared(pt);
                if (dPrimeSq <= epsSq) {
                    if (idx < 0 || dPrimeSq < minDist) {
                        minDist = dPrimeSq;
                        idx = i;
                    }
                }
            }
            return (idx >= 0);
        }   // End of NearestPointWithinEpsilon --------------------------------------------

        public IEnumerator<PointD> GetEnumerator() => new GeomDEnumerator(this);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private class PointCompare: IComparer<PointD> {
            private readonly PointDIndex _compareDimD;
            private readonly bool _compareRevD;

            public PointCompare(PointDIndex compareDimD, bool compareRevD) {
                _compareDimD = compareDimD;
                _compareRevD = compareRevD;
            }

            /// <summary>
            /// Compares two points by the chosen dimension. NaN values sort after all other values,
            /// and the result is negated when sorting in reverse.
            /// </summary>
            /// <param name="p0">Left PointD being compared</param>
            /// <param name="p1">Right PointD being compared</param>
            /// <returns>-1 (p0 is less than p1), 0 (p0 equals p1), or 1 (p0 is greater than p1)</returns>
            public int Compare(PointD p0, PointD p1) {
                double v0, v1;
                switch (_compareDimD) {
                    case PointDIndex.X:
                        v0 = p0.X;
                        v1 = p1.X;
                        break;
                    case PointDIndex.Y:
                        v0 = p0.Y;
                        v1 = p1.Y;
                        break;
                    case PointDIndex.Z:
                        v0 = p0.Z;
                        v1 = p1.Z;
                        break;
                    default:
                        // Any other dimension leaves points unordered.
                        return 0;
                }
                var v0IsNaN = Double.IsNaN(v0);
                var v1IsNaN = Double.IsNaN(v1);
                // A NaN value goes after every number in the forward order. The reverse order
                // negates that, so NaNs come first.
                if (v0IsNaN && !v1IsNaN) {
                    if (!_compareRevD) return 1;
                    return -1;
                }
                if (v1IsNaN && !v0IsNaN) {
                    if (!_compareRevD) return -1;
                    return 1;
                }
                if (v0IsNaN && v1IsNaN || 
                    (Double.IsPositiveInfinity(v0) && Double.IsPositiveInfinity(v1) || 
                     (Double.IsNegativeInfinity(v0) && Double.IsNegativeInfinity(v1)))) {
                    return 0;
                }
                // We can just use subtraction because that never overflows.
                int retVal = Math.Sign(v0 - v1);
                if (!_compareRevD) return retVal;
                return -retVal;
            }   // End of Compare -----------------------------------------------------------------------
        }   // End of PointCompare class -----------------------------------------------------
        
        public class GeomDEnumerator : IEnumerator<PointD>
        {
            private GeomD _geomD;
            private int _curPos = -1;

            internal GeomDEnumerator(GeomD geomD) {
                _geomD = geomD;
            }   // End of Constructor -----------------------------------------------------------

            public void Dispose() { }   // End of Dispose --------------------------------------

            public bool MoveNext() {
                _curPos++;
                // The count is read on every step, so changes made during enumeration show up.
                // Current is valid only after MoveNext returns true.
                return _curPos < _geomD.Count;
            }   // End of MoveNext --------------------------------------------------------------

            public void Reset() => _curPos = -1;

            public PointD Current => _geomD[_curPos];

            object IEnumerator.Current => Current;
        }   // End of GeomDEnumerator class -------------------------------------------------
    }   // End of GeomD class ---------------------------------------------------------------
}   // End of Sketch.Sys namespace -------------------------------------------------------
