/*
 * Edits a roof wire frame's lines and points. It deletes lines and clears away the faces and
 * orphaned points they leave behind. It splits lines where points lie on them or where lines
 * cross. It merges points and lines that sit within SNAP_DISTANCE of each other. It also passes
 * slopes from faces to their neighbours across ridges and valleys. CleanUpRoofWireLines runs
 * BreakLines, CoalesceLines and CoalescePoints in that order, except on RoofWireFrame2, and then
 * deletes the faces touched by the new lines. Most edits end by clearing the frame's caches, and
 * on RoofWireFrame2 CoalesceLines runs in a non-destructive mode that keeps faces and skips
 * end-to-end merges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Utils;
using static Sketch.Interface.Extras.SktMathExt;

namespace Sketch.Busi
{
    public partial class RoofWireFrame : Base
    {
        /// <summary>
        /// Removes one line and tidies up around it. It can first delete the faces on that line.
        /// Each endpoint left with no lines is then removed. With coalesce set, an endpoint left
        /// with exactly two lines is offered to CoalesceTwoLines. An unknown id does nothing.
        /// </summary>
        public void DeleteWireLine(SktID id, bool deleteFace, bool coalesce)
        {
            RoofWireLine wireLine = GetByID<RoofWireLine>(id);
            if (wireLine != null)
            {
                // Faces are looked up while the line is still a child, because DeleteByID runs
                // only at the end of this method.
                if (deleteFace)
                    DeleteFaceByLine(wireLine);
                // Works on a copy of the lines found for the line's wire area, with the doomed
                // line removed, so the counts below describe only what will remain.
                RoofWireLines wireLines = new RoofWireLines(GetRoofWireLines(wireLine.WireAreaID));
                wireLines.Remove(wireLine);
                int count0 = 0;
                int count1 = 0;
                // Captures each line's geometry before FixupIndexes, which re-resolves endpoint
                // ids from these coordinates and may merge duplicate points.
                var lines = new Dictionary<RoofWireLine, LineSeg>();
                foreach (RoofWireLine wl in wireLines)
                    lines.Add(wl, wl.GetLine());
                FixupIndexes(lines);
                // count0 and count1 are the numbers of remaining lines that touch each endpoint of
                // the deleted line. For example, 0 means the point becomes orphaned and is
                // removed, and 2 means it joins exactly two lines that may be merged into one.
                foreach (RoofWireLine wline in wireLines)
                {
                    count0 += wline.Pt0Id == wireLine.Pt0Id || wline.Pt1Id == wireLine.Pt0Id ? 1 : 0;
                    count1 += wline.Pt1Id == wireLine.Pt1Id || wline.Pt0Id == wireLine.Pt1Id ? 1 : 0;
                }
                if (count0 == 0)
                    RemovePoint(wireLine.Pt0Id);
                if (count1 == 0)
                    RemovePoint(wireLine.Pt1Id);
                if (coalesce)
                {
                    if (count0 == 2)
                        CoalesceTwoLines(wireLines, wireLine.Pt0Id, deleteFace);

                    if (count1 == 2)
                        CoalesceTwoLines(wireLines, wireLine.Pt1Id, deleteFace);
                }
                // The line itself is removed only after the helpers above have read its endpoint
                // ids.
                DeleteByID(id);

                // Once the -1 query returns no lines, every child of the frame is deleted. For a
                // RoofWireFrame2 that sits in a RoofWireFrameGroup under a Level, the whole group
                // is also deleted through its copy prim, and the result code is ignored.
                if (GetRoofWireLines(-1).Any() == false)
                {
                    DeleteAllChildren();
                    if (this is RoofWireFrame2)
                    {
                        if (Parent is RoofWireFrameGroup roofWireFrameGroup && roofWireFrameGroup.Parent is Level)
                        {
                            var roofWireFrameGroupCopyPrim = AlgorithmFactory.NewCopyPrim(roofWireFrameGroup);
                            uint result = 0;
                            roofWireFrameGroupCopyPrim.Delete(ref result);
                        }
                    }
                }
                // Both caches are cleared, because ids, points and lines may all have changed
                // above.
                ClearCacheInternal();
                _cachedLines.Clear();
            }
        }

        /// <summary>
        /// Deletes only when the id exists, so an unknown id is ignored.
        /// </summary>
        public void DeleteWirePoint(SktID id)
        {
            if (ObjectWithIDExists(id))
                DeleteByID(id);
        }

        /// <summary>
        /// Single-line wrapper that deletes the faces using this line as an edge, without the extra
        /// endpoint search done for new lines.
        /// </summary>
        public void DeleteFaceByLine(RoofWireLine wireLine)
        {

            RoofWireLines newLines = new RoofWireLines { wireLine };
            DeleteFaceByLines(newLines, false);
        }
        /// <summary>
        /// Collects every face that uses one of the given lines as an edge and deletes each face
        /// once. When newLine is true, it also deletes faces at either endpoint that carry a face
        /// error or contain both endpoints. A null list or a frame with no faces returns without
        /// doing anything.
        /// </summary>
        public void DeleteFaceByLines(RoofWireLines newLines, bool newLine)
        {
            if (newLines == null)
                return;
            RoofWireFaces roofWireFaces = new RoofWireFaces(GetFaces());
            if (!roofWireFaces.Any())
                return;
            RoofWireFaces faces = new RoofWireFaces();
            SkipDeleteLineIDs = new SktIDs(); // this is needed to optimize the DeleteFaceByLine so that all the faces that reference a line are deleted rather than returned and deleted in the loop
            foreach (RoofWireLine wl in newLines)
                if (wl != null)
                {
                    SkipDeleteLineIDs.Add(wl.ID);
                    faces.AddRange(roofWireFaces.FindFacesByEdge(this, wl));
                    if (newLine)
                    {
                        // if a new line is added is may have grabbed a face from the container. after the line is added the container is invalid
                        var foundFaces = roofWireFaces.FindFacesByPoints(new SktIDs { wl.Pt0Id });
                        // foundFaces1 is the same collection object as foundFaces, so the loop
                        // below sees the faces found at both endpoints.
                        var foundFaces1 = foundFaces;
                        foundFaces1.AddRange(roofWireFaces.FindFacesByPoints(new SktIDs { wl.Pt1Id }));
                        foreach (var face in foundFaces)
                        {
                            if (face.FaceError != FaceErrorType.None || face.HasPoints(new SktIDs { wl.Pt1Id, wl.Pt0Id }))
                                faces.Add(face);
                        }
                    }
                }
            // The level is taken from the first face. In wire-face-group mode, faces that are not
            // sub-groups are deleted through their copy prim instead of DeleteWireFaceOrArea.
            var level = roofWireFaces.Count > 0 ? roofWireFaces[0].GetLevel() : null;
            bool wireFaceGroupMode = level is { IsWireFaceGroupMode: true };
            // A face can be found through several lines or endpoints, so deletedSkts makes sure
            // each face id is cleared and deleted only once.
            SktIDs deletedSkts = new SktIDs();
            foreach (RoofWireFace roofWireFace in faces)
            {
                if (!deletedSkts.Contains(roofWireFace.ID))
                {
                    deletedSkts.Add(roofWireFace.ID);
                    ClearFaceFromCache(roofWireFace.ID);
                    if (wireFaceGroupMode && !roofWireFace.IsSubGroup())
                    {
                        var roofWireFaceCopyPrim = AlgorithmFactory.NewCopyPrim(roofWireFace);
                        uint result = 0;
                        roofWireFaceCopyPrim.Delete(ref result);
                    }
                    else
                        DeleteWireFaceOrArea(roofWireFace.ID);
                }
            }
            // SkipDeleteLineIDs is emptied again so that later face deletions are not affected.
            // The cache is cleared only if some face was actually deleted.
            SkipDeleteLineIDs.Clear();
            if (deletedSkts.Count > 0)
                ClearCacheInternal();
        }

        /// <summary>
        /// Set and cleared inside DeleteFaceByLines; it holds the ids of the lines whose faces are
        /// being deleted in the current call.
        /// </summary>
        SktIDs SkipDeleteLineIDs { get; set; }  // this is needed to optimize the DeleteFaceByLine so that all the faces that reference a line are deleted rather than returned and deleted in the loop
        /// <summary>
        /// Splits lines in two passes and returns true if anything was split. The first pass splits
        /// a line where an existing point lies strictly inside it within SNAP_DISTANCE. The second
        /// pass splits lines where they cross other lines of the same wire area.
        /// </summary>
        public bool BreakLines()
        {
            bool bResult = false;
            foreach (RoofWirePoint wirePt in ChildrenOfType<RoofWirePoint>())
                foreach (var kvp in GetRoofWireLinesDictionary())
                {
                    var line = kvp.Value;
                    double t = line.SnapPointXY(wirePt.PointXY, out PointD pt);
                    // The projection parameter t must lie strictly between 0 and 1 and the point
                    // must not be an endpoint, so a point snapping onto an end never splits a
                    // line.
                    if (wirePt.PointXY != line.P0 && wirePt.PointXY != line.P1 && t.GT0() && t.LT1()) // If the point is on the line somewhere other than the end points
                        if (Sketch.Interface.Extras.SktMathExt.LE(wirePt.PointXY.Distance2D(pt), SNAP_DISTANCE)) // and if the close enough to snap
                        {
                            RoofWireLine oldLine = kvp.Key;
                            DeleteFaceByLine(oldLine);
                            // The old line is shortened to end at the point. A new line of the
                            // same type and wire area then runs from the point to the old far end.
                            // Its faces are deleted first, because the edge they referenced no
                            // longer exists.
                            SktID pt1Id = oldLine.Pt1Id;
                            kvp.Key.Pt1Id = wirePt.ID;
                            RoofWireLine newRoofWireLine = AddChildObject<RoofWireLine>();
                            newRoofWireLine.LineType = kvp.Key.LineType;
                            newRoofWireLine.WireAreaID = kvp.Key.WireAreaID;
                            newRoofWireLine.Pt0Id = wirePt.ID;
                            newRoofWireLine.Pt1Id = pt1Id;
                            bResult = true;
                        }
                }
            // Second pass: for each ordered pair of lines, crossings with ccw equal to 0 are
            // snapped onto line0 with a 1e-6 tolerance and gathered per line. Pairs are skipped
            // when either line has a positive wire area id and the two ids differ.
            RoofWireLines lines = new RoofWireLines(GetRoofWireLines(-1));
            Dictionary<RoofWireLine, GeomD> breakPoints = new Dictionary<RoofWireLine, GeomD>();
            for (int i = 0; i < lines.Count; i++)
            {
                RoofWireLine line0 = lines[i];
                var lineseg0 = line0.GetLine();
                breakPoints.Add(line0, new GeomD());
                for (int j = 0; j < lines.Count; j++)
                {
                    if (i != j)
                    {
                        var ls1 = lines[j].GetLine();
                        if (line0.WireAreaID > 0 || lines[j].WireAreaID > 0) // we do not want to break "intermediate line segments unless they are from the same wire area"
                            if (line0.WireAreaID != lines[j].WireAreaID)
                                continue;
                        if (lineseg0.IntersectsXY(ls1, out uint ccw, out bool bRetVal, out PointD intersect) && ccw == 0)
                        {
                            var it = lineseg0.SnapPointXY(intersect, 1e-6);
                            breakPoints[line0].AddPoint(it);
                        }
                    }
                }
            }
            // Each crossed line is rebuilt from its sorted break points plus its two ends. For
            // example, a line from (0,0) to (10,0) crossed at x=7 and x=3 becomes 0,3,7,10, which
            // gives three new segments. The original is then deleted with its faces and coalesced.
            foreach (KeyValuePair<RoofWireLine, GeomD> kvp in breakPoints)
            {
                GeomD pts = kvp.Value;
                if (pts.Count > 0)
                {
                    LineSeg line0 = kvp.Key.GetLine();
                    pts.SortByTXY(line0); // sorts these points in "line0" coordinates which is according to distance from one end of the line. 
                    PointD p0 = line0.P0;
                    PointD p1 = line0.P1;
                    pts.InsertPoint(0, p0);
                    pts.AddPoint(p1);
                    for (int i = 0; i < pts.Count - 1; i++)
                    {
                        LineSeg seg = pts.GetSide(i);
                        AddLine(seg, kvp.Key.WireAreaID, kvp.Key.LineType);
                    }
                    DeleteWireLine(kvp.Key.ID, true, true);
                    bResult = true;
                }
            }
            return bResult;
        }
        /// <summary>
        /// Merges points in a wire area that lie closer than SNAP_DISTANCE. Each pass merges the
        /// first close pair it finds and then starts over, because the point list is stale after a
        /// merge. The loop stops after a pass with no merge or after 100 passes.
        /// </summary>
        public void CoalescePoints(int wireAreaID)
        {
            bool bExit = true;
            int iterations = 0;
            while (bExit)
            {
                bExit = false;
                iterations++;
                if (iterations > 100)
                    break;
                RoofWirePoints ptList = new RoofWirePoints(GetPoints(wireAreaID));
                for (int i = 0; i < ptList.Count; i++)
                {
                    RoofWirePoint ptWire0 = ptList[i];
                    for (int j = i + 1; j < ptList.Count; j++)
                    {
                        RoofWirePoint ptWire1 = ptList[j];
                        // The first point of the pair is folded into the second, and every line's
                        // endpoint ids are then re-resolved from its current geometry.
                        if (ptWire0.PointXY.Distance(ptWire1.PointXY) < SNAP_DISTANCE) // coalesce points that are closer than this constant
                        {
                            RemoveCoalescedPoint(ptWire0.ID, ptWire1.ID);
                            var lines = GetRoofWireLinesDictionary();
                            FixupIndexes(lines);
                            bExit = true;
                            break;
                        }
                    }
                    if (bExit)
                        break;
                }
            }
        }

        /// <summary>
        /// Joins the two lines that meet at a correspondence point into one line when they run
        /// straight through it. Any other point type, a point joining other than two lines, or
        /// missing points leaves everything unchanged.
        /// </summary>
        public void CoalesceTwoLines(RoofWireLines lines, SktID coalesceID, bool deleteFaces)
        {
            if (GetByID<RoofWireCorrespondencePoint>(coalesceID) == null)
                return;

            RoofWireLines connectedLines = lines.GetLinesByPt(coalesceID); // gets all the lines that go off this point
            if (connectedLines.Count == 2)
            {
                RoofWireLine line0 = connectedLines[0];
                RoofWireLine line1 = connectedLines[1];
                RoofWirePoint pt = GetPoint(coalesceID);
                RoofWirePoint pt0 = GetPoint(line0.Pt0Id == coalesceID ? line0.Pt1Id : line0.Pt0Id);
                RoofWirePoint pt1 = GetPoint(line1.Pt0Id == coalesceID ? line1.Pt1Id : line1.Pt0Id);
                if (pt == null || pt0 == null || pt1 == null)
                    return;
                var ptXY = pt.PointXY;
                var pt0XY = pt0.PointXY;
                var pt1XY = pt1.PointXY;
                // Both segments start at the shared point, so a dot product of -1, within EQ
                // tolerance, means they leave it in opposite directions.
                LineSeg lineseg0 = new LineSeg(ptXY, pt0XY);
                LineSeg lineseg1 = new LineSeg(ptXY, pt1XY);
                var vec0 = lineseg0.GetVectorXY();
                var vec1 = lineseg1.GetVectorXY();
                if (Sketch.Interface.Extras.SktMathExt.EQ(vec0.DotProduct(vec1), -1.0)) // if the lines are colinear
                {
                    // line1's end at the shared point is moved to line0's far end. For example,
                    // with A–P as line0 and P–B as line1, line1 becomes A–B, and then P and line0
                    // are removed.
                    if (line0.Pt1Id == coalesceID)
                    {
                        if (line1.Pt0Id == coalesceID)
                            line1.Pt0Id = line0.Pt0Id;
                        else
                            line1.Pt1Id = line0.Pt0Id;
                    }
                    else
                    {
                        if (line1.Pt0Id == coalesceID)
                            line1.Pt0Id = line0.Pt1Id;
                        else
                            line1.Pt1Id = line0.Pt1Id;
                    }
                    RemovePoint(coalesceID);
                    DeleteWireLine(line0.ID, deleteFaces, true);
                }
            }
        }

        /// <summary>
        /// breaks lines that only intersect 
        /// deletes lines that are too small
        /// replaces points that are colinear
        /// repalces lines that are really close and coalesces points on the lines
        /// It can be argued that it's overkill but it's easier than tracking exactly what needs cleaning
        /// </summary>
        public void CleanUpRoofWireLines(RoofWireLines newLines)
        {
            // RoofWireFrame2 skips the breaking and merging passes and only deletes the faces
            // touched by the new lines.
            if (this is not RoofWireFrame2)
            {
                BreakLines();
                CoalesceLines();
                CoalescePoints(-1);
            }
            if (newLines != null)
                DeleteFaceByLines(newLines, true);
        }
        /// <summary>
        /// Cleans up lines in repeated passes, capped at 100. Each pass first deletes degenerate or
        /// shorter-than-SNAP_DISTANCE lines. It then finds the first pair of nearly parallel lines
        /// lying within SNAP_DISTANCE of each other and either drops a duplicate or joins them.
        /// After each change it starts a new pass, because the line list is stale.
        /// </summary>
        public void CoalesceLines()
        {
            // first get rid of lines that are too short. this may result in some points that are not "on" anything but these points will be cleaned up with the hanging line segments later
            bool destructive = !IsA(TypeID.RoofWireFrame2);
            bool bResult = true;
            int iterations = 0;
            while (bResult)
            {
                iterations++;
                if (iterations > 100)
                    break;
                // A short line with an end used by fewer than two lines is simply deleted.
                // Otherwise DeleteShortWireLineAndCoalesce tries to collapse it, and in
                // non-destructive mode a failure ends the whole method.
                foreach (RoofWireLine wl in GetRoofWireLines(-1))
                {
                    var line = wl.GetLine();
                    if (wl.Pt0Id == wl.Pt1Id) // some saved wallframe state may have points on top of each other so just delete it
                        DeleteWireLine(wl.ID, destructive, true);
                    else if (line.GetLengthXY() < RoofWireFrame.SNAP_DISTANCE)
                    {
                        var wls = GetRoofWireLines(wl.Pt0Id);
                        var wle = GetRoofWireLines(wl.Pt1Id);
                        if (wls.Count < 2 || wle.Count < 2)
                            DeleteWireLine(wl.ID, destructive, true);
                        else if (!DeleteShortWireLineAndCoalesce(wl.ID, destructive, true) && !destructive)
                            return;
                    }
                }
                var wlines = new RoofWireLines(GetRoofWireLines(-1));
                var length = wlines.Count;
                bResult = false;
                for (int i = 0; i < length; i++)
                {
                    if (bResult)
                        break;
                    var line0 = wlines[i];
                    var pt0 = GetPoint(line0.Pt0Id);
                    var pt1 = GetPoint(line0.Pt1Id);
                    if (pt0 != null && pt1 != null)
                    {
                        var lineSeg0 = line0.GetLine();
                        var line0Vec = lineSeg0.GetVectorXY();
                        for (int j = i + 1; j < length; j++)
                        {
                            var line1 = wlines[j];
                            var lineSeg1 = line1.GetLine();
                            var pt2 = GetPoint(line1.Pt0Id);
                            var pt3 = GetPoint(line1.Pt1Id);
                            if (pt2 != null && pt3 != null)
                            {
                                var line1Vec = lineSeg1.GetVectorXY();
                                // Lines count as candidates when their directions are parallel
                                // within the Deg2_0 tolerance and both endpoints of one lie within
                                // SNAP_DISTANCE of the other segment.
                                if (line0Vec.IsParallelXY(line1Vec, Angle.Turn.Deg2_0))
                                {
                                    var d0 = lineSeg1.DistanceXY(pt0.PointXY);
                                    var d1 = lineSeg1.DistanceXY(pt1.PointXY);
                                    var d2 = lineSeg0.DistanceXY(pt2.PointXY);
                                    var d3 = lineSeg0.DistanceXY(pt3.PointXY);
                                    if (Sketch.Interface.Extras.SktMathExt.LE(d0, RoofWireFrame.SNAP_DISTANCE) && Sketch.Interface.Extras.SktMathExt.LE(d1, RoofWireFrame.SNAP_DISTANCE) || Sketch.Interface.Extras.SktMathExt.LE(d2, RoofWireFrame.SNAP_DISTANCE) && Sketch.Interface.Extras.SktMathExt.LE(d3, RoofWireFrame.SNAP_DISTANCE))
                                    {
                                        var pt0XY = pt0.PointXY;
                                        var pt1XY = pt1.PointXY;
                                        var pt2XY = pt2.PointXY;
                                        var pt3XY = pt3.PointXY;
                                        // t0 and t1 place line0's ends along line1, and t2 and t3
                                        // place line1's ends along line0. A straddle flag means
                                        // some endpoint falls strictly inside the other segment,
                                        // so the lines overlap instead of meeting end to end.
                                        var t0 = lineSeg1.SnapPointXY(pt0XY, out PointD pt01);
                                        var t1 = lineSeg1.SnapPointXY(pt1XY, out PointD pt11);
                                        var t2 = lineSeg0.SnapTXY(pt2XY);
                                        var t3 = lineSeg0.SnapTXY(pt3XY);
                                        bool bStraddle0 = t0.GT0() && t0.LT1() || t1.GT0() && t1.LT1();
                                        bool bStraddle1 = t2.GT0() && t2.LT1() || t3.GT0() && t3.LT1();

                                        // if the points overlap 
                                        if (t0.EQ0() && t1.EQ1() || t1.EQ0() && t0.EQ1())
                                        {
                                            SetPointXY(pt0.ID, pt01);
                                            SetPointXY(pt1.ID, pt11);
                                            DeleteWireLine(line0.ID, destructive, false);
                                            bResult = true;
                                            break;
                                        }

                                        // This branch handles lines of the same type that only
                                        // touch end to end, and only in destructive mode. pt0Id is
                                        // line0's end at the join, and pt1Id is line1's end at the
                                        // join.
                                        if (t0.EQ0_1() || t1.EQ0_1())
                                            if (!bStraddle0 && !bStraddle1 && line0.LineType == line1.LineType && destructive)
                                            {
                                                bool b0 = t0.EQ0_1();
                                                bool b1 = t2.EQ0_1();
                                                SktID pt0Id = b0 ? line0.Pt0Id : line0.Pt1Id;
                                                SktID pt1Id = b1 ? line1.Pt0Id : line1.Pt1Id;
                                                int ptCnt0 = 0;
                                                int ptCnt1 = 0;
                                                // ptCnt0 and ptCnt1 count the lines using each join
                                                // point, so the merge cannot leave a line hanging on
                                                // a removed point.
                                                foreach (RoofWireLine wireLine in wlines)
                                                {
                                                    ptCnt0 += wireLine.Pt0Id == pt0Id || wireLine.Pt1Id == pt0Id ? 1 : 0;
                                                    ptCnt1 += wireLine.Pt1Id == pt1Id || wireLine.Pt0Id == pt1Id ? 1 : 0;
                                                }
                                                // if we delete this point we do not create any hanging lines
                                                if (ptCnt0 < 2 && ptCnt1 < 2 || ptCnt0 == 2 && pt0Id == pt1Id)
                                                {
                                                    SetPointXY(pt0.ID, pt01);
                                                    SetPointXY(pt1.ID, pt11);
                                                    RemovePoint(pt0Id);
                                                    if (pt0Id != pt1Id)
                                                        RemovePoint(pt1Id);
                                                    if (b0)
                                                        line0.Pt0Id = b1 ? line1.Pt1Id : line1.Pt0Id;
                                                    else
                                                        line0.Pt1Id = b1 ? line1.Pt1Id : line1.Pt0Id;
                                                    DeleteWireLine(line1.ID, destructive, false);
                                                    bResult = true;
                                                    break;
                                                }
                                                else if (pt0Id != pt1Id && pt01 != pt11)
                                                // if we cannot remove it then replace it with the other point
                                                {
                                                    SetPointXY(pt0.ID, pt01);
                                                    SetPointXY(pt1.ID, pt11);
                                                    if (b0)
                                                        line0.Pt0Id = pt1Id;
                                                    else
                                                        line0.Pt1Id = pt1Id;
                                                    RoofWireLines linesWithPoint = wlines.GetLinesByPt(pt0Id);
                                                    for (int k = 0; k < linesWithPoint.Count; k++)
                                                    {
                                                        var wl = linesWithPoint[k];
                                                        if (wl.Pt0Id == pt0Id)
                                                            wl.Pt0Id = pt1Id;
                                                        else
                                                            wl.Pt1Id = pt1Id;
                                                    }
                                                    if (destructive)
                                                        ReplaceFacePoint(pt0Id, pt1Id);
                                                    else
                                                        RemovePoint(pt0Id);
                                                    bResult = true;
                                                    break;
                                                }
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Compares line1 with line2's normalized direction taken from its stored point positions.
        /// It returns false if either line is null.
        /// </summary>
        public bool AreParallel(RoofWireLine line1, RoofWireLine line2)
        {
            if (line1 == null || line2 == null)
                return false;
            var v2 = GetPointXY(line2.Pt1Id) - GetPointXY(line2.Pt0Id);
            var v2Norm = v2.NormalizeXY();
            return AreVectorsEqual(line1, v2Norm);
        }
        /// <summary>
        /// Returns true when the cross product of line1's direction and vec2 is zero and neither
        /// vector is zero. So opposite directions also count, and a zero-length line never matches.
        /// </summary>
        public bool AreVectorsEqual(RoofWireLine line1, PointD vec2)
        {
            if (line1 == null)
                return false;
            var v1 = PointD.NormalizedVectorXY(GetPointXY(line1.Pt0Id), GetPointXY(line1.Pt1Id));
            double cross = PointD.CrossProductXY(v1, vec2);
            if (cross.EQ0())
                if (!v1.IsZero() && !vec2.IsZero())
                    return true;
            return false;
        }
        /// <summary>
        /// Points every line ending at thisId to otherId, then removes thisId through a fixup that
        /// maps it to otherId.
        /// </summary>
        void RemoveCoalescedPoint(SktID thisId, SktID otherId)
        {
            RoofWireLines wireLines = GetRoofWireLines(thisId);

            for (int i = 0; i < wireLines.Count; i++)
            {
                RoofWireLine wireLine = wireLines[i];
                if (wireLine.Pt0Id == thisId)
                    wireLine.Pt0Id = otherId;
                else
                    wireLine.Pt1Id = otherId;
            }

            Fixup<SktID> ptIdFixup = new Fixup<SktID>();
            ptIdFixup.AddFixup(thisId, otherId);
            RemovePoints(ptIdFixup);
        }
        /// <summary>
        /// Re-resolves each line's endpoint ids from the coordinates stored in the dictionary,
        /// searching the line's own wire area. For example, if a line ends at point 12 but another
        /// point 7 is found at that position, the line is moved to 7 and 12 is removed with the
        /// fixup 12→7.
        /// </summary>
        public void FixupIndexes(Dictionary<RoofWireLine, LineSeg> lines)
        {
            foreach (KeyValuePair<RoofWireLine, LineSeg> kvp in lines)
            {
                var line = kvp.Key;
                var lineSeg = kvp.Value;
                var ptXY0 = lineSeg.P0;
                var ptXY1 = lineSeg.P1;
                SktID oldPt0 = line.Pt0Id;
                SktID oldPt1 = line.Pt1Id;
                line.Pt0Id = FindPointXYID(ptXY0, line.WireAreaID);
                line.Pt1Id = FindPointXYID(ptXY1, line.WireAreaID);
                if (oldPt0 != line.Pt0Id)
                {
                    Fixup<SktID> pointFixup = new Fixup<SktID>();
                    pointFixup.AddFixup(oldPt0, line.Pt0Id);
                    RemovePoints(pointFixup);
                }
                if (oldPt1 != line.Pt1Id)
                {
                    Fixup<SktID> pointFixup = new Fixup<SktID>();
                    pointFixup.AddFixup(oldPt1, line.Pt1Id);
                    RemovePoints(pointFixup);
                }
                // A line is deleted if both ends resolve to the same point or neither end finds a
                // valid point.
                if (line.Pt0Id == line.Pt1Id || !line.Pt0Id.IsValid() && !line.Pt1Id.IsValid()) // useless line
                    DeleteByID(line.ID);
            }
        }
        /// <summary>
        /// Moves a point and returns true on success. It returns false for an unknown id, or for a
        /// point in RoofWireFrame2 wire mode that no line uses.
        /// </summary>
        public bool MovePoint(SktID id, PointD point)
        {
            RoofWirePoint rwPoint = GetPoint(id);
            if (rwPoint == null)
                return false;
            // If a movable point (single point) is taken out of the context of a WireFrame we do not want it to be moved
            if (RoofWireFrame2.IsWireMode(rwPoint))
                if (!CanMoveWireFrame2PointRWF2Editing(rwPoint))
                    return false;
            rwPoint.SetPointXY(point);
            return true;
        }
        bool CanMoveWireFrame2PointRWF2Editing(RoofWirePoint pt)
        {
            if (pt == null)
                return false;
            return GetLinesByPoint(pt.ID).Any();
        }


        #region SlopeFunctions
        /// <summary>
        /// Spreads startFace's slope SKU across all faces and collects the faces that were set. It
        /// then runs the post-change steps in slope-setter mode, with useRidges on and userChange
        /// off.
        /// </summary>
        public void SetSlope(RoofWireFace startFace)
        {
            RoofWireFaces newFaces = new RoofWireFaces(GetFaces());
            if (newFaces.Any())
            {
                List<RoofWireFace> bFacesSet = new List<RoofWireFace>();
                newFaces.SetSlope(this, startFace, startFace.FacePlaneEq.GetSlopeSKU(), bFacesSet, null); 
                PostPropertyChange(newFaces, bFacesSet, false, true, true);
            }
        }
        public void PostPropertyChange(RoofWireFaces faces)
        {
            PostPropertyChange(faces, null, false);
        }
        /// <summary>
        /// Defaults useRidges to true and slopeSetter to false.
        /// </summary>
        public void PostPropertyChange(RoofWireFaces faces, List<RoofWireFace> affectedFaces, bool userChange)
        {
            PostPropertyChange(faces, affectedFaces, userChange, true, false);
            
        }
        /// <summary>
        /// Recomputes geometry after faces change. It clears the cache and, for multi-face changes
        /// with affected faces, spreads slopes over ridges. It then projects single faces and
        /// dormers, and outside slope-setter mode also projects all edges and adjusts valleys.
        /// Ridge intersections are adjusted only when neither flag is set, and overhangs and
        /// contour lines are always recalculated.
        /// </summary>
        public void PostPropertyChange(RoofWireFaces faces, List<RoofWireFace> affectedFaces, bool userChange, bool useRidges, bool slopeSetter)
        {
            ClearCache();
            if (affectedFaces != null && !userChange) // !userChange is true for a constructive gesture that changes multiple faces at a time (we do not want to do this extra bit of computation for a destructive or a single gesture)
                SetSlopeConnectingFlatRidges(faces, affectedFaces, useRidges, slopeSetter);

            ProjectSingleFace(faces);
            ProjectDormers(faces, !userChange);
            if (!slopeSetter)
            {
                ProjectAllEdgesFace(faces);
                AdjustValleyIntersections(faces);
            }
            if (!userChange && !slopeSetter)
                AdjustRidgeIntersections(faces);
            CalcOverhangs(faces);
     
            
            List<WireArea> areas = new List<WireArea>();
            areas.AddRange(faces);
            CalcContourLines(areas);
        }
        public void PostPropertyChangeRWF2Editing(RoofWireFaces faces, List<RoofWireFace> affectedFaces, bool userChange, bool useRidges, bool slopeSetter) // this version does very little intentionally
        {
            ClearCache();
        }
        public void SetSlopeConnectingFlatRidges(RoofWireFaces newFaces, List<RoofWireFace> affectedFaces)
        {
            SetSlopeConnectingFlatRidges(newFaces, affectedFaces, true, false);
        }
        
        /// <summary>
        /// For each affected face with a set slope, looks at the faces across its ridge edges that
        /// are not yet affected. Those with no slope, a zero SKU, or an unlocked slope are
        /// projected onto the ridge, and the search recurses. Null inputs return immediately.
        /// </summary>
        public void SetSlopeConnectingFlatRidges(RoofWireFaces newFaces, List<RoofWireFace> affectedFaces, bool useRidges, bool slopeSetter)
        {
            if (newFaces == null || affectedFaces == null)
                return;

            for (int i = 0; i < affectedFaces.Count; i++)
            {
                RoofWireFace roofWireFace0 = affectedFaces[i];
                RoofWireLines ridges = FindFaceEdges(roofWireFace0).GetLinesByType(RoofWireLineType.Ridge);
                foreach (RoofWireLine ridge in ridges)
                {
                    var roofWireFaces = newFaces.FindFacesByEdge(this, ridge);
                    foreach (RoofWireFace roofWireFace1 in roofWireFaces)
                    {
                        // if this face was not changed but was set by another face and it is angled and connected to a new changed face by a ridge then set its slope
                        if (!affectedFaces.Contains(roofWireFace1) && roofWireFace0.IsSlopeSet)
                        {
                            if (!roofWireFace1.IsSlopeSet || (roofWireFace1.FacePlaneEq.GetSlopeSKU() == 0 || !roofWireFace1.IsSlopeLocked(this)))
                            {
                                if (slopeSetter)
                                {
                                    ProjectConnectedFacesToRidge(newFaces, affectedFaces, ridge, roofWireFace0, roofWireFace1, useRidges);
                                    SetSlopeConnectingFlatRidges(newFaces, affectedFaces, useRidges, true);
                                    continue;
                                }
                                else
                                {
                                    ProjectConnectedFacesToRidge(newFaces, affectedFaces, ridge, roofWireFace0, roofWireFace1, false);
                                    // This recursion uses the two-argument overload, which resets
                                    // useRidges to true and slopeSetter to false, whereas the
                                    // projection call just above passed false for useRidges.
                                    SetSlopeConnectingFlatRidges(newFaces, affectedFaces);
                                    continue;
                                }
                            }
                        }
                        // In slope-setter mode, a neighbour whose slope is set and locked is still
                        // projected across the ridge with useRidges set to true.
                        if (slopeSetter && !affectedFaces.Contains(roofWireFace1) && roofWireFace1.IsSlopeSet && roofWireFace1.IsSlopeLocked(this)) // added as a result of Make Gable
                        {
                            ProjectConnectedFacesToRidge(newFaces, affectedFaces, ridge, roofWireFace0, roofWireFace1, true);
                            SetSlopeConnectingFlatRidges(newFaces, affectedFaces, useRidges, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Spreads slopes across valley edges. An unaffected neighbour with no slope or a zero SKU
        /// gets half of face0's SKU, oriented from the valley's first point; for example, 8 gives
        /// 4. Each face is added to affectedFaces before the recursive call, so no face is set
        /// twice. affectedFaces must not be null.
        /// </summary>
        public void SetSlopeConnectingValleys(RoofWireFaces newFaces, List<RoofWireFace> affectedFaces)
        {
            for (int i = 0; i < affectedFaces.Count; i++)
            {
                RoofWireFace roofWireFace0 = affectedFaces[i];
                RoofWireLines valleys = FindFaceEdges(roofWireFace0).GetLinesByType(RoofWireLineType.Valley);
                foreach (RoofWireLine valley in valleys)
                {
                    var roofWireFaces = newFaces.FindFacesByEdge(this, valley);
                    foreach (RoofWireFace roofWireFace1 in roofWireFaces)
                    {
                        if (!affectedFaces.Contains(roofWireFace1) && roofWireFace0.IsSlopeSet) // if this face was not changed but was set by another face and it is angled and connected to a new changed face by a ridge then set its slope
                        {
                            if (!roofWireFace1.IsSlopeSet || roofWireFace1.FacePlaneEq.GetSlopeSKU() == 0)
                            {
                                GetPoint(valley.Pt0Id, roofWireFace0, out PointD ptFirst);
                                Dictionary<SktID, List<RoofWireFace>> affectedBorderFaces = new Dictionary<SktID, List<RoofWireFace>>();
                                roofWireFace1.SetSetSlopeFromOrient(this, roofWireFace0.FacePlaneEq.GetSlopeSKU() * 0.5, ptFirst, affectedBorderFaces);
                                affectedFaces.Add(roofWireFace1);
                                SetSlopeConnectingValleys(newFaces, affectedFaces);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
