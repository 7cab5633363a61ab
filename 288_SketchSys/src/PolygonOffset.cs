using System;
using System.Collections.Generic;
using Sketch.Interface.Extras;

namespace Sketch.Sys {
  public class PolygonOffset {

    #region class SideOffset

    /// <summary>
    /// Per-side working state for one side of the base polygon while its offset line is intersected
    /// with the nearest surviving earlier side.
    /// </summary>
    private class SideOffset {
      public double Offset;                         // amount to move the line
      public LineSeg OrigionalLineSeg;              // the line segment without offset
      public LineSeg DerivedOffsetLine;             // the actual line used at the provided point
      public PointD NormalizedVector2D;             // the direction of the original line segment
      public bool FlagRemoved;                      // flag line as being removed
      public bool InsertedLineAtPt0;                // an extra line is inserted at pt0
      public bool InsertedLineAtPt1;                // at the end of this side there is an extra line
      public int PreSideIndex;                      // we can skip some work if two adjacent sides use the same Pre Side
      public PointD PreIntersectionPt;              // the point that define the end of a prior segment. might not be valid due to simplification
      public double PreIntersectionPtSnapT;         // snap t of intersection point on the current DerivedOffsetLine
      public double PostIntersectionSnapT;          // snap t of the prior DerivedOffsetLine or shortend DerivedOffsetLine 
                                                    // if it was found to be degenerate due to iteration

      public bool FlippedIntersectionPoints() {
        // True when the start of this side's kept span lies beyond its end, meaning the side has
        // been squeezed out by its neighbours.
        return (PreIntersectionPtSnapT > PostIntersectionSnapT);
      }
    }


    #endregion //class SideOffset

    #region Static Functions

    /// <summary>
    /// Returns an empty polygon when the input is null, empty or the offset count differs from the
    /// point count.
    /// </summary>
    public static Polygon Generate(Polygon basePolygon, double[] offsets, bool isCircular, double epsilonMinSize, double samePointEps, bool allowDuplicatPoints) {
      var off = new PolygonOffset();
      if (!off.DoWork(basePolygon, offsets, isCircular, epsilonMinSize, samePointEps)) {
        return new Polygon();
      }
      return off.ConvertToPolygon(allowDuplicatPoints);
    }

    /// <summary>
    /// On failure indexRemap still gets one -1 per offset so callers can index it by original side.
    /// </summary>
    public static Polygon Generate(Polygon basePolygon, double[] offsets, bool isCircular, out List<int> indexRemap, double epsilonMinSize, double samePointEps) {
      var off = new PolygonOffset();
      if (!off.DoWork(basePolygon, offsets, isCircular, epsilonMinSize, samePointEps)) {
        indexRemap = new List<int>();
        for (int i = 0; i < offsets.Length; i++) {
          indexRemap.Add(-1);
        }
        return new Polygon();
      }
      return off.ConvertToPolygon(out indexRemap, isCircular);
    }

    #endregion //Static Functions

    private PolygonOffset() {}

    /// <summary>
    /// Walks from initalIndex in steps of indexOffsetStep, wrapping, to the first side not flagged
    /// removed; initalIndex becomes that index, or -1 with a null result when every other side is
    /// removed.
    /// </summary>
    private SideOffset GetSide(ref int initalIndex, int indexOffsetStep) {
      var cnt = _sides.Count;
      for (int i = 1; i < cnt; i++) {
        var index = SktMathExt.Circ(initalIndex + i * indexOffsetStep, cnt);
        var side = _sides[index];
        if (side.FlagRemoved) {
          continue;
        }
        initalIndex = index;
        return side;
      }
      initalIndex = -1;
      return null;
    }

    private List<SideOffset> _sides;


    // Doing them all at once does not let the prior sides see the latest intersection points. 
    //   This often ends up with the second (adjacent) sides never intersecting with itself 
    //   due to the thrashing.
    private void FindBestIntersectionsIterative(bool isCircular, double samePointEps) {
      var cnt = _sides.Count;
      // Runs at most one pass per side; each pass can only remove sides, so the loop settles or
      // ends after cnt passes.
      for (int iteration = 0; iteration < cnt; iteration++) {
        int zeroIndex = -1;
        int lastIndex = -1;
        int lastLastIndex = -1;
        if (!isCircular) {
          // For an open polygon, finds the first and second-to-last surviving sides, whose free
          // ends are pinned instead of intersected.
          for (int i = 0; i < cnt; i++) {
            if (_sides[i].FlagRemoved) continue;
            if (zeroIndex < 0) {
              zeroIndex = i;
            }
            lastLastIndex = lastIndex;
            lastIndex = i;
          }
        }
        for (int i = 0; i < cnt; i++) {
          var side = _sides[i];
          if (side.FlagRemoved) continue;
          if (!isCircular) {              // non-circular polygons are not connecting the first and last sides
            if (i == cnt - 1) {
              continue;                   // this index is covered by the previous loop and should not be updated
            }
            if (i == zeroIndex || i == lastLastIndex) {     // assumes there are a min of 2?
              if (i == zeroIndex) {
                // The first open side starts at its own offset start point rather than at an
                // intersection with the last side.
                side.PreIntersectionPtSnapT = 0.0;
                side.PreIntersectionPt = side.DerivedOffsetLine.P0;
                continue;   // no adjustment of NextSnapT;  top not adjusted downward
              }
              if (i == lastLastIndex) {
                side.PostIntersectionSnapT = 1.0;
              }
            }
          }
          var preIndex = i;
          var pre = GetSide(ref preIndex, -1);
          // Returning here leaves every remaining side without a neighbour, so no intersections
          // are computed.
          if (pre == null || i == preIndex) {         // they were all removed
            return;
          }
          // Sides whose previous neighbour is unchanged keep the result from an earlier pass.
          if (iteration == 0 || side.PreSideIndex != preIndex) {
            side.PreSideIndex = preIndex;
            PointD pt = PointD.Origin;
            double snapTPost = 0.0;
            double snapTPre = 0.0;
            bool hasError = false;

            var evaluate = EvaluateOffsetSides.Evaluate(pre.DerivedOffsetLine, pre.NormalizedVector2D, 
              side.DerivedOffsetLine, side.NormalizedVector2D, false);
            if (evaluate.Valid) {
              // Parallel or antiparallel neighbours have no single intersection; both are marked
              // so the output joins them with a connecting segment.
              if (evaluate.VectorsAreEqual || evaluate.VectorsAreOpposite) {
                // we should instead add in a new line with the offset
                pre.InsertedLineAtPt1 = true;
                side.InsertedLineAtPt0 = true;
              }
            }

            if (evaluate.Valid) {
              if (evaluate.RemoveA && evaluate.RemoveB) {
                hasError = true;  // when using 3 or fewer points 
                                  // and ortho move is not allow the shape is crazy and it 
                                  // should be defaulted out
                pre.FlagRemoved = false;
              }
            }

            if (!evaluate.Valid) {
              hasError = true; // this is the case when there are line segments are on top of each other
            }
            else {
              pt = evaluate.IntersectionPoint;
              snapTPost = evaluate.SnapTa;
              snapTPre = evaluate.SnapTb;
            }

            // A side with no valid intersection is removed, and its snap values are set so it
            // cannot pass the flip test.
            if (hasError || pt.HasNaN()) {
              side.FlagRemoved = true;
              pt = PointD.Origin;
              snapTPost = Double.MinValue;
              snapTPre = Double.MinValue;
            }
            else {
              side.FlagRemoved = false;
              var shifted = new GeomD();
              shifted.AddPoints(pre.OrigionalLineSeg);
              shifted.AddPoints(side.OrigionalLineSeg);
              int newPtToUseIndex;
              // An intersection within samePointEps of an original vertex snaps onto that vertex,
              // and the snap parameters are recomputed for the snapped point.
              if (shifted.NearestPointWithinEpsilon(pt, out newPtToUseIndex, samePointEps)) {
                pt = shifted.GetPoint(newPtToUseIndex);
                snapTPost = pre.DerivedOffsetLine.SnapT(pt);
                snapTPre = side.DerivedOffsetLine.SnapT(pt);
              }
            }

            pre.PostIntersectionSnapT = snapTPost;

            side.PreIntersectionPt = pt;
            side.PreIntersectionPtSnapT = snapTPre;
          }
        }

        // remove any sides that flipped their intersection points and recalc the next round
        var flipped = 0;
        for (int i = 0; i < cnt; i++) {
          var side = _sides[i];
          if (side.FlagRemoved) continue;
          if (!isCircular) {              // non-circular polygons are not connecting the first and last sides
            if (i == cnt - 1) {
              continue;                   // this index is covered by the previous loop and should not be updated
            }
          }
          // A side is dropped when its two intersections cross over, or when its start lies at or
          // past the end of its own offset line.
          if (side.FlippedIntersectionPoints()) {
            side.FlagRemoved = true;
            flipped++;
          }
          if (side.PreIntersectionPtSnapT >= 1.0) {
            side.FlagRemoved = true;
            flipped++;
          }

        }
        // Stops once a pass removes nothing.
        if (flipped == 0) {
          break;        // when no line segments are marked as removed we are fini
        }
      }
    }

    /// <summary>
    /// Emits one point per surviving side. With allowDuplicatPoints, that point is repeated once
    /// for each removed side just before it, so the output keeps the input point count.
    /// </summary>
    private Polygon ConvertToPolygon(bool allowDuplicatPoints) {
      var poly = new Polygon();
      var cnt = _sides.Count;
      for (int i = 0; i < cnt; i++) {
        var side = _sides[i];
        if (side.FlagRemoved) {
          continue;
        }
        var pt = side.PreIntersectionPt;
        poly.AddPoint(pt);
        if (allowDuplicatPoints) {
          for (int j = 1; j < cnt; j++) {
            int circIndex = SktMathExt.Circ(i - j, cnt);
            if (!_sides[circIndex].FlagRemoved) break;
            poly.AddPoint(pt);
          }
        }
      }
      return poly;
    }

    /// <summary>
    /// indexRemap maps each original side to its output point index: -1 for removed sides and -2
    /// for the last side of an open polygon.
    /// </summary>
    private Polygon ConvertToPolygon(out List<int> indexRemap, bool isCircular) {
      indexRemap = new List<int>();
      int offset = 0;
      var poly = new Polygon();
      var cnt = _sides.Count;
      int zeroIndex = -1;
      int lastIndex = -1;
      SideOffset sideLast0 = null;
      SideOffset sideLast1 = null;
      for (int i = 0; i < cnt; i++) {
        var side = _sides[i];
        if (side.FlagRemoved) continue;
        if (zeroIndex < 0) {
          zeroIndex = i;
        }
        lastIndex = i;
        sideLast0 = sideLast1;
        sideLast1 = side;
      }

      for (int i = 0; i < cnt; i++) {
        var side = _sides[i];
        if (side.FlagRemoved) {
          indexRemap.Add(-1);
          offset--;
          continue;
        }
        indexRemap.Add((i + offset));
        PointD pt;
        if (!isCircular) {              // non-circular polygons are not connecting the first and last sides
          // A lone surviving side of an open polygon becomes both ends of its offset line.
          if (zeroIndex == lastIndex && zeroIndex == i) {
            poly.AddPoints(side.DerivedOffsetLine);
            continue;
          }
          if (zeroIndex == i) {
            pt = side.DerivedOffsetLine.P0;
            poly.AddPoint(pt);
            continue;
          }
          if (lastIndex == i) {
            // The last open side adds the end of the second-to-last surviving side's offset line,
            // which caps the open chain.
            indexRemap[indexRemap.Count - 1] = -2;
            if (sideLast0 == null) {
              continue;
            }
            pt = sideLast0.DerivedOffsetLine.P1;
            poly.AddPoint(pt);
            continue;
          }
        }

        if (side.InsertedLineAtPt0) {
          var lastSideIndex = i;
          var lastSide = GetSide(ref lastSideIndex, -1);
          // Where a parallel join was flagged, both offset endpoints are added instead of one
          // intersection, and later indexes shift by one.
          if (lastSide != null && i != lastSideIndex && lastSide.InsertedLineAtPt1) {
            pt = lastSide.DerivedOffsetLine.P1;
            poly.AddPoint(pt);
            offset++;
            indexRemap[indexRemap.Count - 1]++;

            pt = side.DerivedOffsetLine.P0;
            poly.AddPoint(pt);
            continue;
          }
        }
        pt = side.PreIntersectionPt;
        poly.AddPoint(pt);
      }
      return poly;
    }

    private bool DoWork(Polygon basePolygon, double[] offsets, bool isCircular, double epsilonMinSize, double epsilonSamePoint) {
      if (Polygon.NullOrEmpty(basePolygon) || offsets.Length != basePolygon.Count) {
        return false;
      }
      // Compared against squared lengths, so sides shorter than epsilonMinSize start out removed.
      double epsLen = epsilonMinSize * epsilonMinSize;
      _sides = new List<SideOffset>();
      int cnt = basePolygon.Count;
      for (int i = 0; i < cnt; i++) {
        var side = new SideOffset();
        _sides.Add(side);
        side.OrigionalLineSeg = basePolygon.GetSide(i);
        side.DerivedOffsetLine = side.OrigionalLineSeg;
        side.Offset = offsets[i];
        side.NormalizedVector2D = side.OrigionalLineSeg.GetVectorXY();
        // Offsetting to the right of each side's direction means the outward side depends on the
        // polygon's winding.
        var offsetDir = side.NormalizedVector2D.RotateXYMinus90();  // positive offset moves to the right
        offsetDir *= side.Offset;
        side.DerivedOffsetLine = side.DerivedOffsetLine.Translate(offsetDir);
        double len = side.OrigionalLineSeg.GetLengthSquared();
        side.FlagRemoved = (len < epsLen);
      }
      FindBestIntersectionsIterative(isCircular, epsilonSamePoint);
      return true;
    }

  }
}
