/*
 * Builds a set of snap lines and their crossing points, then snaps clicked positions to them.
 * Every line goes through AddSnapLine, which merges it with any existing line it overlaps and
 * records a SnapPoint wherever it crosses a line it does not overlap. AddSnapPointsAndLines first
 * stretches each incoming segment out to the perimeter before adding it. SnapToSnapLine prefers
 * the nearest crossing point within tolerance and only then tries projections onto lines.
 * SnapToSpecifiedPoint adds eight temporary lines through a source point, snaps against them, and
 * then restores the earlier lines and points.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi {
    public class ASV2PerimeterFinderSnapGrid {
        #region Constructor

        /// <summary>
        /// A null snapLines leaves both collections empty; otherwise each line is added in turn, so
        /// overlapping inputs are merged as they arrive.
        /// </summary>
        public ASV2PerimeterFinderSnapGrid(AnnoRectNew annoRect, List<LineSeg> snapLines) {
            _annoRect = annoRect;
            SnapLines = new List<AerialSnapLine>();
            SnapPoints = new HashSet<SnapPoint>();
            if (snapLines != null) {
                foreach (var newSnapLine in snapLines) {
                    AddSnapLine(newSnapLine);
                }
            }
        }

        #endregion Constructor

        #region Public Methods

        public void AddSnapPointsAndLines(List<LineSeg> newSnapLines, List<LineSeg> perimeter) {
            if (newSnapLines == null) {
                return;
            }
            // The rectangle's longest bounding length caps how far a segment can be stretched in
            // either direction.
            var stretch = _annoRect.GetLongestBoundingLength();
            foreach (var newSnapLine in newSnapLines) {
                if (newSnapLine == null) {
                    continue;
                }
                var pt0 = newSnapLine.P0;
                var pt1 = newSnapLine.P1;
                var hat1 = PointD.NormalizedVectorXY(pt1, pt0);
                var hat0 = -hat1;
                // The two test segments start at opposite endpoints, run in opposite directions
                // and are each stretch long.
                var testSeg0 = new LineSeg(pt0, hat1, stretch);
                var testSeg1 = new LineSeg(pt1, hat0, stretch);
                // Each end moves to the nearest perimeter crossing, or to the far end of its test
                // segment when the perimeter is missed or null.
                var intersection0 = GetClosestPerimeterIntersection(testSeg0, perimeter) ?? testSeg0.P1;
                var intersection1 = GetClosestPerimeterIntersection(testSeg1, perimeter) ?? testSeg1.P1;
                var extendedSnapLine = new LineSeg(intersection0, intersection1);
                AddSnapLine(extendedSnapLine);
            }
        }
        public PointD SnapToSpecifiedPoint(DisplayParams dp, PointD sourcePt, PointD clickPt) {
            var stretch = _annoRect.GetLongestBoundingLength();
            // Eight unit vectors 22.5 degrees apart span 0 to 157.5 degrees, which is enough
            // because each one yields a full line through sourcePt.
            var testPts = new PointD[8];
            var pt = new PointD(1, 0, 0);
            for (var i = 0; i < 8; i++) {
                testPts[i] = pt;
                pt = pt.RotateXY(Angle.Turn.Deg22_5);
            }
            var testSegs = new LineSeg[8];
            for (var i = 0; i < 8; i++) {
                // Each segment starts stretch behind sourcePt and runs 2 * stretch along its
                // direction, so it passes through sourcePt. It is then lengthened by another
                // stretch at End1.
                testSegs[i] = new LineSeg(new LineSeg(sourcePt, -testPts[i], stretch).P1, testPts[i], 2 * stretch);
                testSegs[i] = testSegs[i].Extend(stretch, LineSeg.ExtendDirection.End1);
            }
            // These copies let the temporary lines, their crossing points and any merges they
            // caused be discarded once snapping is done.
            var snapLinesBackup = new List<AerialSnapLine>(SnapLines);
            var snapPointsBackup = new HashSet<SnapPoint>(SnapPoints);

            foreach (var testSeg in testSegs) {
                AddSnapLine(testSeg);
            }
            // The bool result is ignored; outputPt is clickPt whenever nothing lies within
            // tolerance.
            SnapToSnapLine(dp, clickPt, out var outputPt, out var outSeg);
            SnapLines = snapLinesBackup;
            SnapPoints = snapPointsBackup;
            return outputPt;
        }
        public bool SnapToSnapLine(DisplayParams dp, PointD clickPt, out PointD snapPt, out LineSeg snapLine) {
            if (dp == null) {
                snapPt = clickPt;
                snapLine = null;
                return false;
            }
            // Tolerance is a quarter of PixelsPerInchX, for example 24 at 96, and is compared with
            // ViewPortDistance values.
            var tolerance = dp.view.PixelsPerInchX / 4;
            var minimumDistance = double.MaxValue;
            PointD? snappedPoint = null;
            foreach (var snapPoint in SnapPoints) {
                var distance = ASV2Utilities.ViewPortDistance(dp, snapPoint.Position, clickPt);
                if (distance <= tolerance && distance < minimumDistance) {
                    minimumDistance = distance;
                    snappedPoint = snapPoint.Position;
                }
            }
            // A crossing point within tolerance wins outright, even when a line projection would
            // be closer, and snapLine stays null in that case.
            if (snappedPoint != null) {
                snapPt = snappedPoint.Value;
                snapLine = null;
                return true;

            }
            LineSeg seg = null;
            for (var i = 0; i < SnapLines.Count; i++) {
                var testSeg = SnapLines[i].Seg;
                var dist = testSeg.SnapPointXY(clickPt, out var snappedPt);
                // A projection parameter outside 0 to 1 means the foot of the perpendicular falls
                // beyond the segment's ends, so that line is skipped.
                if (dist < 0 || dist > 1) {
                    continue;
                }
                var testDistance = ASV2Utilities.ViewPortDistance(dp, snappedPt, clickPt);
                if (testDistance <= tolerance && testDistance < minimumDistance) {
                    minimumDistance = testDistance;
                    snappedPoint = snappedPt;
                    seg = testSeg;
                }
            }
            if (snappedPoint != null) {
                snapPt = snappedPoint.Value;
                snapLine = seg;
                return true;
            }
            snapPt = clickPt;
            snapLine = null;
            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// This method tests whether lineSeg intersects the perimeter, and if it does, it returns the closest point of intersection. Otherwise, it returns null.
        /// </summary>
        private static PointD? GetClosestPerimeterIntersection(LineSeg lineSeg, List<LineSeg> perimeter) {
            if (lineSeg == null || perimeter == null) {
                return null;
            }
            var startPoint = lineSeg.P0;
            var closestDistance = double.MaxValue;
            PointD? closestPointOfIntersection = null;
            foreach (var snapLine in perimeter) {
                // A crossing equal to the start point is skipped, so a test segment that begins on
                // the perimeter does not match itself at distance zero.
                if (!snapLine.IntersectsXY(lineSeg, out _, out _, out var testIntersection) || !(testIntersection != startPoint)) 
                    continue;
                var testDistance = startPoint.Distance2D(testIntersection);
                if (!(testDistance < closestDistance)) continue;
                closestDistance = testDistance;
                closestPointOfIntersection = testIntersection;
            }
            return closestPointOfIntersection;
        }


        private void AddSnapLine(LineSeg newSnapLine) {
            if (newSnapLine == null) {
                return;
            }
            var newSnapLineAerial = new AerialSnapLine(newSnapLine, SnapLineType.Edge);
            var testSegs = new List<LineSeg>() { newSnapLine };
            var testSegs1 = new List<LineSeg>();
            var overlappingSegments = new List<LineSeg>();
            var linesToRemove = new List<AerialSnapLine>();
            // The merged line grows as each overlapping line is folded in, so one new line can
            // absorb several existing ones.
            var joinedLineSeg = newSnapLineAerial;
            foreach (var snapLine in SnapLines) {
                overlappingSegments.Clear();
                testSegs1.Clear();
                testSegs1.Add(snapLine.Seg);
                LineSeg.GetOverlappingSegments(testSegs, testSegs1, overlappingSegments, 0.001);
                if (overlappingSegments.Count > 0) {
                    // The new line and this line overlap. Calculate the joined line.
                    var pt00 = snapLine.Seg.P0;
                    var pt01 = snapLine.Seg.P1;
                    var pt10 = joinedLineSeg.Seg.P0;
                    var pt11 = joinedLineSeg.Seg.P1;
                    // Two overlapping lines merge into their bounding-box diagonal. For example,
                    // (0,0)-(2,0) and (1,0)-(5,0) become (0,0)-(5,0). The slope sign of the
                    // existing line decides which diagonal is used.
                    var minX = Math.Min(Math.Min(pt00.X, pt01.X), Math.Min(pt10.X, pt11.X));
                    var maxX = Math.Max(Math.Max(pt00.X, pt01.X), Math.Max(pt10.X, pt11.X));
                    var minY = Math.Min(Math.Min(pt00.Y, pt01.Y), Math.Min(pt10.Y, pt11.Y));
                    var maxY = Math.Max(Math.Max(pt00.Y, pt01.Y), Math.Max(pt10.Y, pt11.Y));
                    var descending = (pt01.X - pt00.X) * (pt01.Y - pt00.Y) < 0;
                    var ptA = new PointD(minX, descending ? maxY : minY, 0);
                    var ptB = new PointD(maxX, descending ? minY : maxY, 0);

                    joinedLineSeg = new AerialSnapLine(new LineSeg(ptA, ptB), SnapLineType.Edge);
                    linesToRemove.Add(snapLine);
                } else {
                    // The new line and this line do not overlap. Search for intersection points.
                    if (!newSnapLine.IntersectsXY(snapLine.Seg, out _, out _, out var pt)) 
                        continue;
                    var newSnapPoint = new SnapPoint(new List<AerialSnapLine>() { newSnapLineAerial, snapLine }, pt);
                    SnapPoints.Add(newSnapPoint);
                }
            }

            // Removal is deferred until after the loop because removing items from SnapLines while
            // it is being enumerated would throw.
            foreach (var snapLine in linesToRemove) {
                SnapLines.Remove(snapLine);
            }

            SnapLines.Add(joinedLineSeg);
        }

        #endregion Private Methods

        #region Properties

        /// <summary>
        /// This field is only used to obtain the longest bounding length that limits stretching.
        /// </summary>
        private AnnoRectNew _annoRect;

        /// <summary>
        /// Both collections are replaced wholesale by SnapToSpecifiedPoint when it restores the
        /// earlier state.
        /// </summary>
        public List<AerialSnapLine> SnapLines { get; private set; }
        public HashSet<SnapPoint> SnapPoints { get; private set; }

        #endregion Properties
    }
}
