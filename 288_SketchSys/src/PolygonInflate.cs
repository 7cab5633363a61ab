/*
 * Offsets every side of a polygon by one distance in the XY plane and rewrites the caller's
 * polygon with the result. InflateUniformXY stores the distance in _amts and hands off to
 * InflateInternal, which works on the reusable _poly copy: it makes the copy clockwise, moves each
 * side and rebuilds vertices where neighbouring moved sides meet, repairs runs of sides whose
 * direction flipped, splits sides at self-crossings, then walks the boundary from the topmost
 * vertex. FindDuplicatePoints fills _isDupVert so NextPoint can pick a branch at crossings. The
 * caller's polygon is overwritten only on a true return, in its original winding.
 */
using System;
using Sketch.Interface.Extras;

namespace Sketch.Sys {
  public class PolygonInflate {

    /// <summary>
    /// Per-vertex flags for vertices that coincide in XY with another vertex; NextPoint reads them
    /// and a successful run resets the field to null.
    /// </summary>
    protected bool[]		_isDupVert;
    /// <summary>
    /// Offset amounts: [0] is the uniform or X distance, [1] the Y distance, and [2] and [3] cap
    /// the inflated X and Y extents in MovePointsOrtho, where a value at or above Int32.MaxValue
    /// means no cap.
    /// </summary>
    protected double[]	_amts = new double[4];
    /// <summary>
    /// Working copy that every step mutates; each call overwrites it, so one instance handles one
    /// polygon at a time.
    /// </summary>
    protected Polygon _poly = new Polygon();
    /// <summary>
    /// Selects the quarter turn used for side normals: true uses Deg90_0, false Neg90_0.
    /// </summary>
    protected bool _inflate = true;

    /// <summary>
    /// Non-strict form: problems met during repair are tolerated rather than reported.
    /// </summary>
    public bool InflateUniformXY(Polygon poly, double amount) {
      return InflateUniformXY(poly, amount, false);
    }

    /**
     * Inflates a polygon with coordinates in counter-clockwise order. A uniform amount is
     * added to all points along outside of the poly.
     *
     * @return <code>true</code> if the polygon was inflated successfully
     */
    public bool InflateUniformXY(Polygon poly, double amount, bool hasRetVal) {
      // A negative amount is rejected before anything is touched; zero still runs the full
      // rebuild.
      if (amount < 0.0)
        return false;

      _amts[0] = amount;
      // Uniform mode, so only _amts[0] is read.
      return InflateInternal(poly, true, hasRetVal);
    }

    /**
     * Inflates a polygon with coordinates in counter-clockwise order. A uniform amount is
     * added to all points along outside of the poly.
     *
     * @return <code>true</code> if the polygon was inflated successfully
     */
    private bool InflateInternal(Polygon poly, bool uniform, bool hasRetVal) {
      bool flipAfterKept = false;

      _poly.Set(poly);

      // Work is done on clockwise order; a CCW copy is reversed here and flipped back at the end
      // so the caller keeps its winding.
      if (_poly.IsCCWXY()) {
        flipAfterKept = true;
        _poly.Reverse();
      }

      if (uniform)
        MovePointsUniform();
      else
        MovePointsOrtho();

      // This is a bandaid on the problem of inflating a poly with 3 or less points
      if (!RemoveInvalidPoints(poly, hasRetVal) && hasRetVal) {
        return false;
      }

      // Repair can drop vertices; with fewer than 3 left the call fails and the caller's points
      // are not replaced.
      if (_poly.Count < 3) {
        return false;
      }

      // Duplicate marking and the boundary walk run only when AddIntersectPoints reports crossings
      // or the polygon has fewer than 4 points.
      if (AddIntersectPoints()) {
        FindDuplicatePoints();
        // In strict mode any coincident vertex, such as the pair a split at a self-crossing
        // creates, makes the whole call fail.
        if (hasRetVal) {
          foreach (var b in _isDupVert) {
            if (b)
              return false;
          }
        }
        // FindOutsidePoly reads _isDupVert, so it must follow FindDuplicatePoints.
        FindOutsidePoly();
      }

      if (flipAfterKept)
        _poly.Reverse();
      
      poly.Set(_poly);
      _isDupVert = null;

      return true;
    }

    /// <summary>
    /// Builds new vertex i as the intersection of the moved side ending at vertex i with the moved
    /// side starting there; each side is shifted by its direction turned a quarter turn and scaled
    /// with ScaledVector by _amts[0].
    /// </summary>
    protected void MovePointsUniform() {
      // LastPoint and P0 below need at least one point, so an empty polygon is left as it is.
      if (_poly.Count == 0)
        return;

      Polygon poly = new Polygon();
      // Seeding with the closing side (last vertex to first) lets vertex 0 be computed from it and
      // side 0.
      PointD p0 = _poly.LastPoint;
      PointD p1 = _poly.P0;
      LineSeg ln0 = new LineSeg(p0, p1);
      PointD v0 = PointD.VectorXY(p0, p1);
      v0 = v0.RotateXY(_inflate ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
      v0 = v0.ScaledVector(_amts[0]);
      ln0 = ln0.Translate(v0);

      // Every output point takes the Z of the last input vertex.
      double z = p0.Z;
      for (int i = 0; i < _poly.Count; i++) {
        // ln1 carries the previous moved side into this iteration.
        LineSeg ln1 = ln0;
        _poly.GetSide(i, out p0, out p1);
        ln0 = new LineSeg(p0, p1);
        v0 = PointD.VectorXY(p0, p1);
        v0 = v0.RotateXY(_inflate ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
        v0 = v0.ScaledVector(_amts[0]);
        ln0 = ln0.Translate(v0);
        PointD ptInt;
        // Parallel neighbours have no intersection, so the vertex is offset along the current side's normal.
        if (!ln1.Intersects(ln0, out ptInt, false)) {
          ptInt = p0 + v0;
        }
        ptInt = ptInt.SetZ(z);
        poly.AddPoint(ptInt);
      }
      // All vertices are replaced at once; the count is unchanged.
      _poly.Set(poly);
    }

    /// <summary>
    /// Same vertex rebuild as MovePointsUniform, but the unit normal is scaled by _amts[0] in X and
    /// _amts[1] in Y, and results are clamped to a centred band when a maximum extent is set.
    /// </summary>
    protected void MovePointsOrtho() {
      Polygon poly = new Polygon();
      // double because of bad float
      double minX = Double.MinValue;
      double maxX = Double.MaxValue;
      double minY = Double.MinValue;
      double maxY = Double.MaxValue;
      BoundingCube aabb = _poly.GetBoundingCube();

      if (_amts[2] < Int32.MaxValue) {
        double lenX = aabb.DeltaX;
        // Example: width 10, _amts[0] 3, cap 14: 10 + 6 > 14, so minX = Lo.X - 2 and maxX = Lo.X +
        // 12, a 14-wide band centred on the original box.
        if (lenX + _amts[0] * 2.0 > _amts[2]) {
          minX = aabb.Lo.X - (_amts[2] - lenX) / 2.0;
          maxX = minX + _amts[2];
        }
      }
      if (_amts[3] < Int32.MaxValue) {
        double lenY = aabb.DeltaY;
        if (lenY + _amts[1] * 2.0 > _amts[3]) {
          minY = aabb.Lo.Y - (_amts[3] - lenY) / 2.0;
          maxY = minY + _amts[3];
        }
      }

      PointD p0 = _poly.LastPoint;
      PointD p1 = _poly.P0;
      LineSeg ln0 = new LineSeg(p0, p1);
      PointD v0 = PointD.VectorXY(p0, p1);

      v0 = v0.RotateXY(_inflate ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
      v0 = v0.Normalize();
      v0 = new PointD(v0.X * _amts[0], v0.Y * _amts[1], v0.Z);
      ln0 = ln0.Translate(v0);

      // As in the uniform case, every output point takes the Z of the last input vertex.
      double z = p0.Z;
      for (int i = 0; i < _poly.Count; i++) {
        LineSeg ln1 = ln0;
        _poly.GetSide(i, out p0, out p1);
        ln0 = new LineSeg(p0, p1);
        v0 = PointD.VectorXY(p0, p1);
        v0 = v0.RotateXY(_inflate ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
        v0 = v0.Normalize();
        v0 = new PointD(v0.X * _amts[0], v0.Y * _amts[1], 0.0);
        ln0 = ln0.Translate(v0);
        PointD ptInt;
        if (!ln1.Intersects(ln0, out ptInt, false)) {
          ptInt = p0 + v0;
        }

        // Clamping follows the intersection, so a vertex outside the band is pulled onto its edge.
        double x = ptInt.X;
        double y = ptInt.Y;
        if (x < minX) x = minX;
        if (x > maxX) x = maxX;
        if (y < minY) y = minY;
        if (y > maxY) y = maxY;
        ptInt = new PointD(x, y, z);
        poly.AddPoint(ptInt);
      }
      _poly.Set(poly);
    }
    /// <summary>
    ///  This moves all the points pointed only to by line segments per the method.
    ///  Returns true if intersection points are added
    ///  Checks each side of the poly for an intersection with each other side of the poly
    /// </summary>
    protected bool AddIntersectPoints() {
      PointD p;
      int i;
      bool hasIntersection = false;
      GeomD pts = new GeomD();
      // Fewer than 4 vertices have no non-adjacent sides to cross; returning true still sends the
      // polygon through duplicate marking and the boundary walk.
      if (_poly.Count < 4) {
        return true;
      }
      // InsertPoint keeps sides in step with _poly, and the loop bounds reread _poly.Count, so
      // sub-sides created by splits are visited too.
      var sides = _poly.GetSides();
      // Side i is tested only against later non-adjacent sides, so each pair is examined once.
      for (i = 0; i < _poly.Count - 2; i++) {
        LineSeg ln0 = sides[i];
        var srsP0 = ln0.P0;
        var srsP1 = ln0.P1;
        // Bounding box of side i padded by 1e-06 for a cheap rejection of sides lying wholly
        // beyond it.
        double minX = Math.Min(srsP0.X, srsP1.X) - 1e-06;
        double maxX = Math.Max(srsP0.X, srsP1.X) + 1e-06;
        double minY = Math.Min(srsP0.Y, srsP1.Y) - 1e-06;
        double maxY = Math.Max(srsP0.Y, srsP1.Y) + 1e-06;

        pts.Clear();
        // Collinear overlap and sorting are measured along the dominant axis of side i: X when its
        // X span is larger, otherwise Y.
        bool usePrimarySide0 = Math.Abs(srsP0.X - srsP1.X) 
          > Math.Abs(srsP0.Y - srsP1.Y);
        for (int j = i + 2; j < _poly.Count; j++) {
          // For i = 0 the prior side is the last one, adjacent through the closing vertex, so
          // scanning stops there.
          if (_poly.CircIndex(i - 1) == j) {        // this is the prior segment
            break;
          }
          LineSeg ln1 = sides[j];
          var crsP0 = ln1.P0;
          var crsP1 = ln1.P1;
          if (crsP0.X < minX && crsP1.X < minX) continue;
          if (crsP0.X > maxX && crsP1.X > maxX) continue;
          if (crsP0.Y < minY && crsP1.Y < minY) continue;
          if (crsP0.Y > maxY && crsP1.Y > maxY) continue;
          uint ret;
          bool crsPointOnLine;
          if (ln0.IntersectsXY(ln1, out ret, out crsPointOnLine, out p)) {
            // Unless flag 11 is set in ret, the crossing is collected to split side i after all
            // sides j are scanned.
            if (!SktMath.IsFlagOn(ret, 11u)) {
              p = p.SetZ(srsP0.Z);
              pts.AddPoint(p);
            }
            // Unless flag 14 is set, side j is split at once; j moves onto the inserted point so
            // the loop increment resumes at the side that followed the original j.
            if (!SktMath.IsFlagOn(ret, 14u)) {
              p = p.SetZ(crsP0.Z);
              j++;
              InsertPoint(j, p, ref sides);
            }
            hasIntersection = true;
          }
          else if (crsPointOnLine) {
            // Overlapping collinear sides: a start point lying strictly inside the other side's
            // span on the primary axis becomes a split point of that other side.
            double primarySrs0 = usePrimarySide0 ? srsP0.X : srsP0.Y;
            double primarySrs1 = usePrimarySide0 ? srsP1.X : srsP1.Y;
            double primaryCrs0 = usePrimarySide0 ? crsP0.X : crsP0.Y;
            double primaryCrs1 = usePrimarySide0 ? crsP1.X : crsP1.Y;
            if (SktMathExt.GT(primarySrs0, Math.Min(primaryCrs0, primaryCrs1)) && 
              SktMathExt.LT(primarySrs0, Math.Max(primaryCrs0, primaryCrs1))) {
              j++;
              InsertPoint(j, srsP0, ref sides);
            }
            if (SktMathExt.GT(primaryCrs0, Math.Min(primarySrs0, primarySrs1)) && 
              SktMathExt.LT(primaryCrs0, Math.Max(primarySrs0, primarySrs1))) {
              pts.AddPoint(crsP0);
            }
          }
        }
        if (pts.IsEmpty() == false) {
          // Orders collected points from srsP0 toward srsP1: ascending on the primary axis,
          // descending when the side runs toward smaller values; side (10,0)→(0,0) with crossings
          // at x 3 and 7 gives 7 then 3.
          var swap = usePrimarySide0 ? srsP0.X > srsP1.X : srsP0.Y > srsP1.Y;
          pts.Sort((PointDIndex)(usePrimarySide0 ? 0 : 1), swap);

          int it;
          for (it = 0; it < pts.Count; it++) {
            p = pts[it];
            // Points go in right after vertex i in travel order, splitting side i into it + 1
            // pieces.
            InsertPoint(i + it + 1, p, ref sides);
          }
          // Skips the new pieces; with the loop increment, scanning resumes at the side that
          // followed the original side i.
          i += it;
          hasIntersection = true;
        }
      }
      return hasIntersection;
    }

    /// <summary>
    /// Inserts a point into the polygon and refreshes the affected sides
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="p"></param>
    private void InsertPoint(int pos, PointD p, ref LineSegs sides) {
      _poly.InsertPoint(pos, p);
      // The new side runs from the inserted point to the vertex it displaced; it is appended when
      // pos is past the end.
      if (pos < sides.Count) {
        sides.Insert(pos, _poly.GetSide(pos));
      }
      else {
        sides.Add(_poly.GetSide(pos));
      }

      // The side before pos now ends at the new point; at pos 0 that is the closing side at the
      // last index.
      if (pos > 0) {
        sides[pos - 1] = _poly.GetSide(pos - 1);
      }
      else {
        sides[_poly.Count - 1] = _poly.GetSide(_poly.Count - 1);
      }
      if (pos + 1 < sides.Count) {
        sides[pos + 1] = _poly.GetSide(pos + 1);
      }
    }

    private void FindDuplicatePoints() {
      // Every pair is compared once and both members of a coincident pair are flagged, so three
      // copies of one point all end up flagged.
      _isDupVert = new bool[_poly.Count];

      for (int i = 0; i < _poly.Count; i++) {
        PointD v0 = _poly[i];
        for (int j = i + 1; j < _poly.Count; j++) {
          if (_poly[j].IsEqualByDistanceXY(v0)) {
            _isDupVert[i] = true;
            _isDupVert[j] = true;
          }
        }
      }
    }

    private void FindOutsidePoly() {
      Polygon outPoly = new Polygon();

      //find the highest point in y
      PointD v;
      int i;
      int iTopPt = -1;
      // A vertex at the maximum Y lies on the outer boundary, so the walk starts from the first
      // such vertex.
      BoundingCube aabb = _poly.GetBoundingCube();
      for (i = 0; i < _poly.Count; i++) {
        v = _poly[i];
        if (v.Y == aabb.Hi.Y) {
          iTopPt = i;
          break;
        }
      }

      PointD vFirst = _poly.GetPoint(iTopPt);
      i = iTopPt;
      v = _poly.GetPoint(i);
      // The walk ends on returning to a point at the start's XY position, or after 1001 steps.
      for (int a = 0; a <= 1000; a++) {
        outPoly.AddPoint(v);
        NextPoint(ref i);
        v = _poly.GetPoint(i);
        if (v.IsEqualByDistanceXY(vFirst)) {
          break;
        }
      }
      _poly.Absorb(outPoly);
    }

    /// <summary>
    /// The goal here is to take the one that rotates the most CCW
    /// </summary>
    /// <param name="i"></param>
    private void NextPoint(ref int i) {
      // Ordinary vertices step to the next index; at a flagged vertex the outgoing sides of every
      // copy of that point are candidates.
      if (_isDupVert != null && _isDupVert.Length > i && _isDupVert[i]) {
        PointD v00 = _poly.CircGetPoint(i - 1);
        PointD v0 = _poly.GetPoint(i);
        PointD v = v00 - v0;
        // offset is the sort value of the direction back to the previous vertex, so each candidate
        // is scored by its turn from the incoming line.
        double offset = v.SortValue();
        PointD v1;
        v1 = _poly.CircGetPoint(i + 1);
        double val = SortVal(v0, v1, offset);
        // The natural successor is the default; a copy's outgoing side replaces it when it scores
        // above the natural successor by more than 1e-05.
        int ip = _poly.CircIndex(i + 1);
        for (int j = 0; j < _poly.Count; j++) {
          if (j != i && _isDupVert.Length > j && _isDupVert[j]) {
            v00 = _poly[j];
            if (v00.IsEqualByDistanceXY(v0)) {
              v1 = _poly.CircGetPoint(j + 1);
              if (SktMath.DoubleGT(SortVal(v00, v1, offset), val, 1e-05)) {
                ip = _poly.CircIndex(j + 1);     // return the "max" value
              }
            }
          }
        }
        i = ip;
      }
      else {
        i = _poly.CircIndex(i + 1);
      }

    }

    /// <summary>
    /// Runs only when the moved polygon crosses itself: it walks original and moved sides in step,
    /// and where a moved side no longer points the way its original did, it removes the vertex or
    /// run involved and reconnects the neighbours where their lines meet.
    /// </summary>
    private bool RemoveInvalidPoints(Polygon poly, bool hasRetVal) {
      if (_poly.SelfIntersect()) {
        // The original is brought to the same clockwise order as _poly so that sides with equal
        // index correspond; this reverses the caller's polygon in place.
        if (poly.IsCCWXY()) {
          poly.Reverse();
        }
        // this is a bit of a hack solution
        int i00 = 0;
        int i11 = 0;
        while (i00 < poly.Count) {
          var v00 = poly.GetSideNonNormalizedVector(i00).NoZ();
          var v11 = _poly.GetSideNonNormalizedVector(i11).NoZ();
          if (v00.MagnitudeSquaredXY == 0.0 || v11.MagnitudeSquaredXY == 0.0) {
            return false; // this is the case when there are line segments are on top of each other
          }
          v00 = v00.NormalizeXY();
          v11 = v11.NormalizeXY();

          // A mismatch beyond 0.005 between the unit directions marks the start of a flipped run
          // at i11.
          if (!v00.IsEqualByDistanceXY(v11, 0.005)) {
            int minIntLoopP1 = 100000; // arbitrary number just so we dont hit 2 billion in the loop
            PointD invP = PointD.Origin;
            PointD sideNonNormalVec = PointD.Origin;

            int prevInt00 = i11++;
            i00++;
            // Both indexes advance until the side vectors match again, which ends the run.
            while (i00 < poly.Count) {
              v00 = poly.GetSideVector(i00);
              v11 = _poly.GetSideVector(i11);
              if (v00 == v11) {
                break;
              }
              i00++;
              i11++;
            }
            LineSeg ln0, ln1;
            bool isEdge;
            PointD ptInt;
            // A single flipped side collapses: its start vertex is dropped and its end moves to
            // where the sides before and after it meet.
            if (i11 - prevInt00 < 2) {
              int prev0 = _poly.CircIndex(prevInt00 - 1);

              if (prev0 < 0 && hasRetVal) {
                return false;
              }

              ln0 = _poly.GetSide(prev0);
              if (_poly.Count <= i11) {
                return false;
              }

              ln1 = _poly.GetSide(i11);

              invP = _poly.GetPoint(prevInt00);
              _poly.RemovePoint(prevInt00);
            }
            else {
              invP = _poly.GetPoint(prevInt00);
              sideNonNormalVec = _poly.GetSideNonNormalizedVector(prevInt00);

              int next1 = _poly.CircIndex(i11);
              int lastIndexAdj = i11;

              // For a longer run, the neighbouring sides are stretched by the bounding diagonal
              // times their direction so their lines can still meet once the run is removed.
              var aabb = _poly.GetBoundingCube();
              minIntLoopP1 = (int)aabb.DiagonalLength;
              PointD vEnd00 = _poly.GetSideVector(_poly.CircIndex(prevInt00 - 1)) 
                * minIntLoopP1;
              PointD vEnd0 = _poly.GetPoint(prevInt00) + vEnd00;
              vEnd00 = _poly.GetSideVector(next1) * minIntLoopP1;
              PointD vEnd1 = _poly.GetPoint(next1) - vEnd00;

              // Removes the run's vertices, one per index from prevInt00 up to the run end.
              for (; lastIndexAdj > prevInt00 && _poly.Count > prevInt00; lastIndexAdj--) {
                _poly.RemovePoint(prevInt00);
              }
              ln0 = _poly.GetSide(_poly.CircIndex(prevInt00 - 1));
              ln0 = new LineSeg(ln0.P0, vEnd0);

              ln1 = _poly.GetSide(prevInt00);
              ln1 = new LineSeg(vEnd1, ln1.P1);
            }

            uint ret;
            if (ln0.IntersectsXY(ln1, out ret, out isEdge, out ptInt)) {
              // The joined vertex replaces the removed ones and scanning resumes from it.
              _poly.SetPoint(prevInt00, ptInt);
              i11 = prevInt00;
            }
            // cases where there is no intersection
            else if (isEdge && _poly.Count > prevInt00) {            // the lines dont intersect on the edges remove a point
              _poly.RemovePoint(prevInt00);
              i11 = prevInt00 - 1;
            }
            else {
              // In strict mode an unresolved flip fails the whole inflate.
              if (hasRetVal) {
                return false;
              }
              // the non-edge case is for lines dont intersect but there also are not on the edges of adjacing points
              _poly.SetPoint(prevInt00, invP);
              sideNonNormalVec = -sideNonNormalVec.ScaledVector(minIntLoopP1);
              var ptE = invP + sideNonNormalVec;
              ln0 = new LineSeg(invP, ptE);
              _poly.InsertPoint(prevInt00 + 1, ptInt);
              i11 = prevInt00 + 1;
            }
          }
          i00++;
          i11++;
        }
      }
      // Also returned when the moved polygon does not cross itself, which leaves it untouched.
      return true;
    }

    /// <summary>
    /// sorting value
    /// </summary>
    /// <returns>The sort value.</returns>
    /// <param name="p0">start of vector</param>
    /// <param name="p1">end of vector</param>
    /// <param name="offset">offset</param>
    private static double SortVal(PointD p0, PointD p1, double offset) {
      // Differences wrap into [0, 4): a negative one gets 4 added and one within 1e-05 of 4
      // becomes 0; sort value 0.5 with offset 3.5 gives -3, then 1.
      PointD v0 = p1 - p0;
      double d = v0.SortValue() - offset;
      if (d < 0.0) {
        d += 4.0;
      }
      if (SktMath.DoubleEQ(d, 4d, 1e-05)) {
        d = 0.0;
      }
      return d;
    }

  }
}
