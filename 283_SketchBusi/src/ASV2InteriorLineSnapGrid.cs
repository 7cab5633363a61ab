/*
 * Builds a snapping grid for drawing interior roof lines. Reset turns the line finder's edges into
 * snap lines (eave edges as Edge, others as Ortho), derives ridge lines between parallel eaves,
 * and casts rays from each vertex along its possible edge directions to the nearest roof line.
 * Every snap line goes through AddSnapLine, which merges it with overlapping lines and records
 * each crossing as a shared SnapPoint. SnapToGrid then picks, within a screen tolerance, a vertex
 * first, then a crossing, then the nearest point on a line. Reset must run before snapping, since
 * the ray casts read _roofLines and vertex snapping reads the line finder.
 */
using Sketch;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.Sys;
using System;
using System.Collections.Generic;
namespace Sketch.Busi;

public class ASV2InteriorLineSnapGrid {
   /// <summary>
   /// Pairs two candidate endpoints with their 2D distance, computed once here so MergeLineSegs can
   /// compare pairs by the cached value.
   /// </summary>
   private class ASV2InteriorLineSnapGridMergeStruct {
      public PointD p0;
      public PointD p1;
      public double distance;
      public ASV2InteriorLineSnapGridMergeStruct(PointD p0, PointD p1) {
         this.p0 = p0;
         this.p1 = p1;
         this.distance = this.p0.Distance2D(this.p1);
      }
   }

   private AnnoRectNew _annoRect;
   private ASV2InteriorLineFinder _lineFinder;
   /// <summary>
   /// Crossings between snap lines, keyed by the crossing position; each entry lists every snap
   /// line through that point.
   /// </summary>
   private Dictionary<PointD, SnapPoint> _snapPoints;
   /// <summary>
   /// All current snap lines after merging; overlapping inputs are folded into one entry by
   /// AddSnapLine.
   /// </summary>
   private List<AerialSnapLine> _snapLines;
   /// <summary>
   /// Every line finder edge, used as the targets that rays in GetClosestRoofLineIntersection stop
   /// at.
   /// </summary>
   private LineSegs _roofLines;
   /// <summary>
   /// Length of each ray cast by GetClosestRoofLineIntersection: the annotation rectangle's longest
   /// bounding length, or a fixed fallback when there is no rectangle.
   /// </summary>
   private double _annoRectLength;
   public ASV2InteriorLineSnapGrid(AnnoRectNew annoRect) {
      this._annoRect = annoRect;
      this._snapPoints = new Dictionary<PointD, SnapPoint>();
      this._snapLines = new List<AerialSnapLine>();
      this._roofLines = new LineSegs();
      if (this._annoRect != null) {
         this._annoRectLength = this._annoRect.GetLongestBoundingLength();
      } else {
         this._annoRectLength = 1524000.0;
      }
   }

   /// <summary>
   /// Rebuilds the grid from scratch; a null line finder leaves it empty. Roof lines are all
   /// collected in the first loop before any ray is cast, because AddSnapVertex and
   /// AddValleyCornerSnaps stop rays only at lines already in _roofLines.
   /// </summary>
   public void Reset(ASV2InteriorLineFinder lineFinder) {
      this._lineFinder = lineFinder;
      this._snapPoints.Clear();
      this._snapLines.Clear();
      this._roofLines.Clear();
      if (lineFinder == null) {
         return;
      }

      List<ASV2Edge> edges = this._lineFinder.Edges;
      LineSegs eaveLines = new LineSegs();
      foreach (ASV2Edge edge in edges) {
         LineSeg edgeSeg = edge.LineSeg;
         if (edge.LineType == RoofWireLineType.Edge) {
            eaveLines.Add(edgeSeg);
            this.AddSnapLine(edgeSeg, SnapLineType.Edge);
         } else {
            this.AddSnapLine(edgeSeg, SnapLineType.Ortho);
         }

         this._roofLines.Add(edgeSeg);
      }

      // Ridge candidates are computed from the eave edges only, but the full roof line set decides
      // whether a ridge is blocked.
      List<AerialSnapLine> ridgeSnapLines = ASV2InteriorLineSnapGrid.GetRidgeSnapLines(eaveLines, this._roofLines);
      foreach (AerialSnapLine ridgeSnapLine in ridgeSnapLines) {
         this.AddSnapLine(ridgeSnapLine.Seg, ridgeSnapLine.SnapLineType);
      }

      // Valley corners get the ordinary vertex rays plus the extra diagonal snap built in
      // AddValleyCornerSnaps.
      foreach (ASV2Vertex vertex in this._lineFinder.Vertices.Values) {
         this.AddSnapVertex(vertex);
         if (vertex.VertexType == ASV2VertexType.ValleyInsetCorner || vertex.VertexType == ASV2VertexType.ValleyCorner) {
            this.AddValleyCornerSnaps(vertex);
         }
      }
   }

   /// <summary>
   /// Returns the pieces where the given segment overlaps any snap line, using a 0.001 overlap
   /// tolerance; an empty list means no overlap.
   /// </summary>
   public List<LineSeg> GetOverlappingSnapLines(LineSeg lineSeg) {
      List<LineSeg> inputSegs = new List<LineSeg>{lineSeg};
      List<LineSeg> snapSegs = new List<LineSeg>();
      foreach (AerialSnapLine snapLine in this._snapLines) {
         snapSegs.Add(snapLine.Seg);
      }

      List<LineSeg> overlaps = new List<LineSeg>();
      LineSeg.GetOverlappingSegments(inputSegs, snapSegs, overlaps, 0.001);
      return overlaps;
   }

   /// <summary>
   /// A plain dictionary lookup, so only a point that equals a recorded crossing key under PointD
   /// equality finds its lines.
   /// </summary>
   public bool GetSnapLinesAtPoint(PointD snapPoint, out List<AerialSnapLine> outSnapLines) {
      if (!this._snapPoints.ContainsKey(snapPoint)) {
         outSnapLines = null;
         return false;
      }

      outSnapLines = this._snapPoints[snapPoint].SnapLines;
      return true;
   }

   /// <summary>
   /// Snaps relative to the point where the drag started. Sixteen directions 22.5 degrees apart
   /// cover a full turn from +X, so direction j and j+8 are opposite; each opposite pair becomes
   /// one line through mouseDownPt that ends at the nearest roof lines. These lines go into a
   /// freshly reset copy of the grid, so this grid's own lines and points stay unchanged.
   /// </summary>
   public bool SnapToGrid(DisplayParams dp, PointD mouseDownPt, PointD clickPt, out PointD snapPt, out List<AerialSnapLine> snapLines) {
      PointD[] directions = new PointD[16];
      directions[0] = new PointD(1.0, 0.0, 0.0);
      for (int i = 1; i < directions.Length; i++) {
         directions[i] = directions[i - 1].RotateXY(Angle.Turn.Deg22_5);
      }

      List<LineSeg> snapLinesAtDirections = this.GetSnapLinesAtDirections(directions, mouseDownPt);
      ASV2InteriorLineSnapGrid tempGrid = new ASV2InteriorLineSnapGrid(this._annoRect);
      tempGrid.Reset(this._lineFinder);
      foreach (LineSeg directionLine in snapLinesAtDirections) {
         tempGrid.AddSnapLine(directionLine, SnapLineType.SnapLine);
      }

      return tempGrid.SnapToGrid(dp, clickPt, out snapPt, out snapLines, true);
   }

   /// <summary>
   /// Tolerance is in viewport units: PixelsPerInchX / 6 in integer division, so 96 pixels per inch
   /// gives 16. The order is fixed: a line finder vertex within tolerance wins outright and returns
   /// an empty line list; otherwise a snap line crossing (only when includeOrthoLines is set);
   /// otherwise the nearest projection onto a snap line. Failing all three, clickPt comes back with
   /// false.
   /// </summary>
   public bool SnapToGrid(DisplayParams dp, PointD clickPt, out PointD snapPt, out List<AerialSnapLine> snapLines, bool includeOrthoLines) {
      if (dp == null) {
         snapPt = clickPt;
         snapLines = null;
         return false;
      }

      uint tolerance = dp.view.PixelsPerInchX / 6u;
      double bestDistance = double.MaxValue;
      PointD? bestPoint = default(PointD?);
      // Without a line finder there are no vertices; the snap lines added to this grid still count.
      if (this._lineFinder != null) {
         foreach (PointD point in this._lineFinder.Vertices.Keys) {
            double vertexDistance = ASV2Utilities.ViewPortDistance(dp, point, clickPt);
            if (vertexDistance <= (double)tolerance && vertexDistance < bestDistance) {
               bestDistance = vertexDistance;
               bestPoint = point;
            }
         }
      }

      if (bestPoint.HasValue) {
         snapPt = bestPoint.Value;
         snapLines = new List<AerialSnapLine>();
         return true;
      }

      // Crossings are considered only when includeOrthoLines is true; with it false this loop
      // changes nothing.
      foreach (PointD snapPoint in this._snapPoints.Keys) {
         if (includeOrthoLines) {
            double pointDistance = ASV2Utilities.ViewPortDistance(dp, snapPoint, clickPt);
            if (pointDistance <= (double)tolerance && pointDistance < bestDistance) {
               bestDistance = pointDistance;
               bestPoint = snapPoint;
            }
         }
      }

      if (bestPoint.HasValue) {
         snapPt = bestPoint.Value;
         snapLines = this._snapPoints[snapPt].SnapLines;
         return true;
      }

      AerialSnapLine bestLine = null;
      for (int i = 0; i < this._snapLines.Count; i++) {
         AerialSnapLine candidate = this._snapLines[i];
         // With includeOrthoLines false, SnapLine and Ridge lines are skipped, leaving only Edge,
         // Ortho and RidgeAndEdge lines.
         if (includeOrthoLines || candidate.SnapLineType != SnapLineType.SnapLine && candidate.SnapLineType != SnapLineType.Ridge) {
            double param = candidate.Seg.SnapPointXY(clickPt, out PointD projected, 1e-06);
            // A parameter outside 0..1 means the projection falls beyond the segment's ends, so
            // that line is not used.
            if (!(param < 0.0) && !(param > 1.0)) {
               double lineDistance = ASV2Utilities.ViewPortDistance(dp, projected, clickPt);
               if (lineDistance <= (double)tolerance && lineDistance < bestDistance) {
                  bestDistance = lineDistance;
                  bestPoint = projected;
                  bestLine = candidate;
               }
            }
         }
      }

      if (bestPoint.HasValue) {
         snapPt = bestPoint.Value;
         snapLines = new List<AerialSnapLine>{ bestLine };
         return true;
      }

      snapPt = clickPt;
      snapLines = null;
      return false;
   }

   /// <summary>
   /// Tests each unordered pair of eave lines whose slopes compare exactly equal. The second eave,
   /// snapped against the first, is overlapped with itself to find the shared span; connectors run
   /// from that span's ends to their projections on the first eave. A pair yields a ridge line
   /// through the connector midpoints unless a roof line crosses a connector without overlapping
   /// it.
   /// </summary>
   internal static List<AerialSnapLine> GetRidgeSnapLines(LineSegs edges, LineSegs roofLines) {
      if (edges == null || edges.Count == 0 || roofLines == null || roofLines.Count == 0) {
         return new List<AerialSnapLine>();
      }

      List<AerialSnapLine> result = new List<AerialSnapLine>();
      for (int i = 0; i < edges.Count; i++) {
         LineSeg first = edges[i];
         if (first == null) {
            continue;
         }

         for (int j = i + 1; j < edges.Count; j++) {
            LineSeg second = edges[j];
            if (second == null || ASV2Edge.GetSlope(first) != ASV2Edge.GetSlope(second)) {
               continue;
            }

            LineSeg snapped = second.SnapLineXY(first, 1e-06);
            List<LineSeg> listA = new List<LineSeg>{ snapped };
            List<LineSeg> listB = new List<LineSeg>{ second };
            List<LineSeg> overlaps = new List<LineSeg>();
            // Every overlap found here is processed below; listA and listB are then reused as
            // scratch lists for the roof line tests, which is safe since this result is already
            // stored.
            LineSeg.GetOverlappingSegments(listA, listB, overlaps, 0.001);
            foreach (LineSeg overlap in overlaps) {
               PointD start = overlap.P0;
               PointD end = overlap.P1;
               PointD startOnFirst = first.SnapPointXY(start, 1e-06);
               PointD endOnFirst = first.SnapPointXY(end, 1e-06);
               LineSeg startConnector = new LineSeg(start, startOnFirst);
               LineSeg endConnector = new LineSeg(end, endOnFirst);
               bool blocked = false;
               foreach (LineSeg roofLine in roofLines) {
                  // A roof line that crosses a connector but does not lie along it sits between
                  // the two eaves, so no ridge is made for this span.
                  if (roofLine.IntersectsXY(startConnector, out uint SegsIntersection, out bool Colinear, out PointD _) && SegsIntersection == 0) {
                     listA.Clear();
                     listA.Add(roofLine);
                     listB.Clear();
                     listB.Add(startConnector);
                     List<LineSeg> startOverlaps = new List<LineSeg>();
                     LineSeg.GetOverlappingSegments(listA, listB, startOverlaps, 0.001);
                     if (startOverlaps.Count == 0) {
                        blocked = true;
                        break;
                     }
                  }

                  // Same test for the connector at the span's other end.
                  if (roofLine.IntersectsXY(endConnector, out SegsIntersection, out Colinear, out PointD _) && SegsIntersection == 0) {
                     listA.Clear();
                     listA.Add(roofLine);
                     listB.Clear();
                     listB.Add(endConnector);
                     List<LineSeg> endOverlaps = new List<LineSeg>();
                     LineSeg.GetOverlappingSegments(listA, listB, endOverlaps, 0.001);
                     if (endOverlaps.Count == 0) {
                        blocked = true;
                        break;
                     }
                  }
               }

               // The ridge runs through the midpoints between the two eaves and is extended by
               // half the connector length; eaves 8 units apart give midpoints 4 from each eave
               // and an extension length of 4.
               if (!blocked) {
                  PointD startMid = PointD.GetMidPoint(start, startOnFirst);
                  PointD endMid = PointD.GetMidPoint(end, endOnFirst);
                  double forcedExtensionLength = startMid.Distance2D(start);
                  AerialSnapLine ridgeLine = new AerialSnapLine(LineSeg.CreateExtended(startMid, endMid, forcedExtensionLength), SnapLineType.Ridge);
                  result.Add(ridgeLine);
               }
            }
         }
      }

      return result;
   }

   /// <summary>
   /// Only applies to valley corners whose edges, 2 or 3 of them, are all HipRidge or Edge; any
   /// other edge type ends the method. If more than one hip is present, the last one seen is used.
   /// </summary>
   private void AddValleyCornerSnaps(ASV2Vertex vertex) {
      if (vertex == null || (vertex.VertexType != ASV2VertexType.ValleyInsetCorner && vertex.VertexType != ASV2VertexType.ValleyCorner)) {
         return;
      }

      List<ASV2Edge> edges = vertex.Edges;
      if (edges == null || (edges.Count != 2 && edges.Count != 3)) {
         return;
      }

      List<ASV2Edge> eaves = new List<ASV2Edge>();
      ASV2Edge hip = null;
      foreach (ASV2Edge edge in edges) {
         if (edge.LineType == RoofWireLineType.HipRidge) {
            hip = edge;
            continue;
         }

         if (edge.LineType == RoofWireLineType.Edge) {
            eaves.Add(edge);
            continue;
         }

         return;
      }

      if (eaves.Count == 0 || hip == null) {
         return;
      }

      foreach (ASV2Edge eave in eaves) {
         // The diagonal must be the single edge that is 45 degrees from the hip and 90 degrees
         // from this eave; any other count returns from the whole method, so later eaves get no
         // snap either.
         List<ASV2Edge> hipAngleEdges = ASV2PossibleVertexTypeTree.GetEdgesAtAngle(hip, vertex.Point, ASV2Angle.FortyFive, RoofWireLineType.None);
         List<ASV2Edge> eaveAngleEdges = ASV2PossibleVertexTypeTree.GetEdgesAtAngle(eave, vertex.Point, ASV2Angle.Ninety, RoofWireLineType.None);
         List<ASV2Edge> mergedEdges = ASV2PossibleVertexTypeTree.GetMergedEdges(hipAngleEdges, eaveAngleEdges);
         if (mergedEdges.Count != 1) {
            return;
         }

         LineSeg diagonal = mergedEdges[0].LineSeg;
         diagonal = diagonal.ExtendLarge(LineSeg.ExtendDirection.Both);
         // The hip's far end must be, or could be, a ValleyInsetTop vertex for this snap to apply.
         ASV2Vertex topVertex = (hip.StartVertex.Equals(vertex)) ? hip.EndVertex : hip.StartVertex;
         if (topVertex.VertexType != ASV2VertexType.ValleyInsetTop && !topVertex.PossibleVertexTypes.Contains(ASV2VertexType.ValleyInsetTop)) {
            return;
         }

         PointD vector = topVertex.Point - vertex.Point;
         // The eave is moved by the vertex-to-top vector so it passes through the top vertex, then
         // extended so it can meet the extended diagonal.
         LineSeg shiftedEave = eave.LineSeg.Translate(vector);
         shiftedEave = shiftedEave.ExtendLarge();
         if (!diagonal.IntersectsXY(shiftedEave, out var _, out var _, out var SegsOverlapPoint)) {
            return;
         }

         // The segment from the corner to the diagonal crossing is moved by its own vector, so it
         // starts at the crossing and ends twice that distance from the corner, then is extended
         // both ways.
         LineSeg snapSeg = new LineSeg(vertex.Point, SegsOverlapPoint);
         vector = snapSeg.GetNonNormalizedVector();
         snapSeg = snapSeg.Translate(vector);
         snapSeg = snapSeg.ExtendLarge(LineSeg.ExtendDirection.Both);
         // Looks along the diagonal from the crossing for the nearest roof line; with none, the
         // extended line is added as is.
         PointD? closestRoofLineIntersection = this.GetClosestRoofLineIntersection(SegsOverlapPoint, diagonal.GetVectorXY());
         if (!closestRoofLineIntersection.HasValue) {
            this.AddSnapLine(snapSeg, SnapLineType.SnapLine);
            continue;
         }

         double distance = closestRoofLineIntersection.Value.Distance2D(SegsOverlapPoint);
         // When a roof line is hit, the snap line is clipped to run from the crossing to that hit
         // point unless the extended line is shorter than the distance to it.
         if (snapSeg.GetLengthXY() < distance) {
            this.AddSnapLine(snapSeg, SnapLineType.SnapLine);
            continue;
         }

         PointD end = closestRoofLineIntersection.Value;
         snapSeg = new LineSeg(SegsOverlapPoint, end);
         this.AddSnapLine(snapSeg, SnapLineType.SnapLine);
      }
   }

   /// <summary>
   /// Casts one ray from the vertex along each possible edge direction, taken from the edge's start
   /// to its end, and adds a SnapLine from the vertex to the nearest roof line hit; rays that hit
   /// nothing add no line.
   /// </summary>
   private void AddSnapVertex(ASV2Vertex vertex) {
      if (vertex == null) {
         return;
      }

      List<ASV2Edge> possibleEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);
      PointD point = vertex.Point;
      PointD[] directions = new PointD[possibleEdges.Count];
      for (int i = 0; i < possibleEdges.Count; i++) {
         ASV2Edge edge = possibleEdges[i];
         directions[i] = PointD.VectorXY(edge.StartPoint, edge.EndPoint);
      }

      foreach (PointD direction in directions) {
         PointD? closestRoofLineIntersection = this.GetClosestRoofLineIntersection(point, direction);
         if (closestRoofLineIntersection.HasValue) {
            PointD end = closestRoofLineIntersection.Value;
            this.AddSnapLine(new LineSeg(point, end), SnapLineType.SnapLine);
         }
      }
   }

   /// <summary>
   /// Each direction's end is its nearest roof line hit, or the start point itself when nothing is
   /// hit. Opposite ends j and j + count/2 form one line, so 16 directions give up to 8 lines; a
   /// pair where both miss has equal ends and is dropped.
   /// </summary>
   private List<LineSeg> GetSnapLinesAtDirections(PointD[] directions, PointD point) {
      if (directions == null) {
         return new List<LineSeg>();
      }

      int count = directions.Length;
      PointD[] endPoints = new PointD[count];
      for (int i = 0; i < count; i++) {
         PointD? closestRoofLineIntersection = this.GetClosestRoofLineIntersection(point, directions[i]);
         if (closestRoofLineIntersection.HasValue) {
            endPoints[i] = closestRoofLineIntersection.Value;
         } else {
            endPoints[i] = point;
         }
      }

      List<LineSeg> result = new List<LineSeg>(4);
      for (int j = 0; j < count / 2; j++) {
         PointD start = endPoints[j];
         PointD end = endPoints[j + count / 2];
         if (!(start == end)) {
            LineSeg seg = new LineSeg(start, end);
            result.Add(seg);
         }
      }

      return result;
   }

   /// <summary>
   /// Folds the new segment into every existing snap line it overlaps, growing merged each time,
   /// then removes those lines. The type is merged too: RidgeAndEdge wins, as does any Ridge
   /// combined with Edge or Ortho; Ridge beats SnapLine; Edge beats Ortho and SnapLine; Ortho beats
   /// SnapLine. Same-type pairs keep the incoming type. Finally each remaining line that crosses
   /// the result gets a shared snap point.
   /// </summary>
   private void AddSnapLine(LineSeg lineSeg, SnapLineType lineSegType) {
      if (lineSeg == null) {
         return;
      }

      LineSeg merged = lineSeg;
      List<AerialSnapLine> replaced = new List<AerialSnapLine>();
      foreach (AerialSnapLine snapLine in this._snapLines) {
         LineSeg mergedSeg = ASV2InteriorLineSnapGrid.MergeLineSegs(merged, snapLine.Seg);
         // A result equal to merged means the existing line adds no length, so it is left in place
         // as a separate line.
         if (mergedSeg == null || mergedSeg.Equals(merged)) {
            continue;
         }

         merged = mergedSeg;
         replaced.Add(snapLine);
         SnapLineType snapLineType = snapLine.SnapLineType;
         if (snapLineType == SnapLineType.RidgeAndEdge || lineSegType == SnapLineType.RidgeAndEdge || (snapLineType == SnapLineType.Ridge && lineSegType == SnapLineType.Edge) || (snapLineType == SnapLineType.Edge && lineSegType == SnapLineType.Ridge) || (snapLineType == SnapLineType.Ridge && lineSegType == SnapLineType.Ortho) || (snapLineType == SnapLineType.Ortho && lineSegType == SnapLineType.Ridge)) {
            lineSegType = SnapLineType.RidgeAndEdge;
         } else if (snapLineType == SnapLineType.Ridge && lineSegType == SnapLineType.SnapLine) {
            lineSegType = SnapLineType.Ridge;
         } else if (snapLineType == SnapLineType.SnapLine && lineSegType == SnapLineType.Ridge) {
            lineSegType = SnapLineType.Ridge;
         } else if (snapLineType == SnapLineType.Edge && lineSegType == SnapLineType.Ortho) {
            lineSegType = SnapLineType.Edge;
         } else if (snapLineType == SnapLineType.Ortho && lineSegType == SnapLineType.Edge) {
            lineSegType = SnapLineType.Edge;
         } else if (snapLineType == SnapLineType.Edge && lineSegType == SnapLineType.SnapLine) {
            lineSegType = SnapLineType.Edge;
         } else if (snapLineType == SnapLineType.SnapLine && lineSegType == SnapLineType.Edge) {
            lineSegType = SnapLineType.Edge;
         } else if (snapLineType == SnapLineType.Ortho && lineSegType == SnapLineType.SnapLine) {
            lineSegType = SnapLineType.Ortho;
         } else if (snapLineType == SnapLineType.SnapLine && lineSegType == SnapLineType.Ortho) {
            lineSegType = SnapLineType.Ortho;
         }
      }

      // Replaced lines are removed from every snap point's list before they leave _snapLines, so
      // no point keeps a line that is no longer in the grid.
      foreach (AerialSnapLine oldLine in replaced) {
         foreach (SnapPoint value in this._snapPoints.Values) {
            if (value.SnapLines.Contains(oldLine)) {
               value.SnapLines.Remove(oldLine);
            }
         }
      }

      foreach (AerialSnapLine oldLine in replaced) {
         this._snapLines.Remove(oldLine);
      }

      AerialSnapLine newSnapLine = new AerialSnapLine(merged, lineSegType);
      foreach (AerialSnapLine existing in this._snapLines) {
         // Each crossing is recorded under its position; an existing point gains whichever of the
         // two lines it lacks, so repeated crossings at one spot never list a line twice.
         if (existing.Seg.IntersectsXY(merged, out uint _, out var Colinear, out var SegsOverlapPoint)) {
            if (this._snapPoints.ContainsKey(SegsOverlapPoint)) {
               SnapPoint snapPoint = this._snapPoints[SegsOverlapPoint];
               if (!snapPoint.SnapLines.Contains(existing)) {
                  snapPoint.SnapLines.Add(existing);
               }

               if (!snapPoint.SnapLines.Contains(newSnapLine)) {
                  snapPoint.SnapLines.Add(newSnapLine);
               }
            } else {
               SnapPoint newSnapPoint = new SnapPoint(new List<AerialSnapLine>{ existing, newSnapLine }, SegsOverlapPoint);
               this._snapPoints.Add(newSnapPoint.Position, newSnapPoint);
            }
         }
      }

      this._snapLines.Add(newSnapLine);
   }

   /// <summary>
   /// Returns null unless the two segments overlap within 0.001; otherwise returns the
   /// farthest-apart pair among the four endpoints. For a (0,0)-(5,0) and b (3,0)-(9,0) the pair
   /// distances are 5, 3, 9, 2, 4, 6, so the result is (0,0)-(9,0). Ties keep the earlier pair,
   /// with ls0's own endpoints first.
   /// </summary>
   private static LineSeg MergeLineSegs(LineSeg ls0, LineSeg ls1) {
      if (ls0 == null || ls1 == null) {
         return null;
      }

      List<LineSeg> list0 = new List<LineSeg>();
      list0.Add(ls0);
      List<LineSeg> list1 = new List<LineSeg>{ ls1 };
      List<LineSeg> overlaps = new List<LineSeg>();
      LineSeg.GetOverlappingSegments(list0, list1, overlaps, 0.001);
      if (overlaps.Count == 0) {
         return null;
      }

      PointD a0 = ls0.P0;
      PointD a1 = ls0.P1;
      PointD b0 = ls1.P0;
      PointD b1 = ls1.P1;
      ASV2InteriorLineSnapGridMergeStruct[] candidates = new ASV2InteriorLineSnapGridMergeStruct[6]{new ASV2InteriorLineSnapGridMergeStruct(a0, a1), new ASV2InteriorLineSnapGridMergeStruct(a0, b0), new ASV2InteriorLineSnapGridMergeStruct(a0, b1), new ASV2InteriorLineSnapGridMergeStruct(a1, b0), new ASV2InteriorLineSnapGridMergeStruct(a1, b1), new ASV2InteriorLineSnapGridMergeStruct(b0, b1)};
      ASV2InteriorLineSnapGridMergeStruct longest = candidates[0];
      foreach (ASV2InteriorLineSnapGridMergeStruct candidate in candidates) {
         if (candidate.distance > longest.distance) {
            longest = candidate;
         }
      }

      return new LineSeg(longest.p0, longest.p1);
   }

   /// <summary>
   /// Casts a ray of _annoRectLength from point along direction and returns the nearest roof line
   /// intersection, ignoring a hit at the start point itself so a vertex on a roof line does not
   /// stop its own ray. Returns null when no roof line is hit.
   /// </summary>
   private PointD? GetClosestRoofLineIntersection(PointD point, PointD direction) {
      LineSeg ray = new LineSeg(point, direction, this._annoRectLength);
      PointD? result = default(PointD?);
      double bestDistance = double.MaxValue;
      foreach (LineSeg roofLine in this._roofLines) {
         if (ray.IntersectsXY(roofLine, out uint _, out var _, out var SegsOverlapPoint) && !(SegsOverlapPoint == point)) {
            double distance = SegsOverlapPoint.Distance2D(point);
            if (distance < bestDistance) {
               bestDistance = distance;
               result = SegsOverlapPoint;
            }
         }
      }

      return result;
   }
}
