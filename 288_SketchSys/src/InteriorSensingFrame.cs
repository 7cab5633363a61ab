/*
 * Checks, scores and merges the Frame's wall graph, and defines the ID types and element classes
 * it is made of. VerifyFrameIntegrity runs a fixed sequence of checks that collect error and log
 * strings into a VerifyInfo; a few of them also change the frame, reversing clockwise rooms or
 * deleting unused points and lines. The alignment score, alignment verification and overlap checks
 * all enumerate every unordered pair of lines with cached geometry and filter them by
 * neighbourhood, distance and projection overlap. MergeWalls repeatedly takes the pair of walls
 * with the lowest merge metric and rewrites polygon line lists and point IDs. After each merge it
 * moves doors onto the replacement walls and removes orphans, and it finishes by merging close
 * points and tidying walls and doors.
 */
using Sketch.Interface;
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
    public partial class InteriorSensing
    {
        public partial class Frame : IDumpableObject
        {
            #region Verify
            /// <summary>
            /// The order is significant. The line-to-polygon check can delete unused lines before
            /// the point-to-line check, so points used only by those lines are then reported or
            /// deleted too. The winding check may reverse polygon line lists before the door checks
            /// run.
            /// </summary>
            public VerifyInfo VerifyFrameIntegrity(Params options)
            {
                var answer = new VerifyInfo();
                this.VerifyframePointIntegrity(answer, options);
                this.VerifyframeLineIntegrity(answer, options);
                this.VerifyframePolygonIntegrity(answer, options);
                this.VerifyframeLineToPolygonIntegrity(answer, options);
                this.VerifyframePointToLineIntegrity(answer, options);
                this.VerifyframePolygonWindingIntegrityTryFix(answer, options);
                this.VerifyframeDoorIntegrity(answer, options);
                return answer;
            }

            /// <summary>
            /// Reports points stored under a key that differs from their own ID. The optional
            /// too-close test compares every pair of points against PointEqualityEpsilon;
            /// Verify_CheckPointsTooClose is false unless set, so the test is skipped and only
            /// logged by default.
            /// </summary>
            private void VerifyframePointIntegrity(VerifyInfo verifyInfo, Params options)
            {
                foreach (var pointKVP in this.Points)
                {
                    if (pointKVP.Key != pointKVP.Value.ID)
                    {
                        verifyInfo.Errors.Add(string.Format("Mismatch Point Key: {0} Id: {1}", pointKVP.Key, pointKVP.Value.ID));
                    }
                }

                if (options.Verify_CheckPointsTooClose)
                {
                    var allpoints = this.Points.Values.ToList();
                    for (int i = 0; i < allpoints.Count; i++)
                    {
                        var pa = allpoints[i];
                        var ptA = pa.GetPoint();
                        for (int j = i + 1; j < allpoints.Count; j++)
                        {
                            var pb = allpoints[j];
                            var ptB = pb.GetPoint();
                            double dist = (ptB - ptA).Magnitude;
                            if (dist <= options.PointEqualityEpsilon)
                            {
                                verifyInfo.Errors.Add(string.Format("Points Too close Within({0}): {1} {2}", dist, pa.ID, pb.ID));
                            }
                        }
                    }
                }
                else
                {
                    verifyInfo.Logs.Add("Skipped Points too close check");
                }
            }

            /// <summary>
            /// Lines are duplicates when their endpoint sets match, whichever way round: (1,2) and
            /// (2,1) are reported together.
            /// </summary>
            private void VerifyframeLineIntegrity(VerifyInfo verifyInfo, Params options)
            {
                foreach (var lineKVP in this.Lines)
                {
                    if (lineKVP.Key != lineKVP.Value.ID)
                    {
                        verifyInfo.Errors.Add(string.Format("Mismatch Line Key: {0} Id: {1}", lineKVP.Key, lineKVP.Value.ID));
                    }

                    if (lineKVP.Value.P0 == lineKVP.Value.P1)
                    {
                        verifyInfo.Errors.Add(string.Format("Line Endpoints the same for id: {0}", lineKVP.Key));
                    }
                }

                var allLines = this.Lines.Values.ToList();
                for (int i = 0; i < allLines.Count; i++)
                {
                    var la = allLines[i];
                    var set_la = new HashSet<PointID> { la.P0, la.P1 };

                    for (int j = i + 1; j < allLines.Count; j++)
                    {
                        var lb = allLines[j];
                        var set_lb = new HashSet<PointID> { lb.P0, lb.P1 };

                        if (set_la.SetEquals(set_lb))
                        {
                            verifyInfo.Errors.Add(string.Format("Lines have same Endpoints: {0} {1}", la.ID, lb.ID));
                        }
                    }
                }

            }

            /// <summary>
            /// A room needs at least three lines, and listing any line twice is reported.
            /// </summary>
            private void VerifyframePolygonIntegrity(VerifyInfo verifyInfo, Params options)
            {
                foreach (var polygonKVP in this.Polygons)
                {
                    if (polygonKVP.Key != polygonKVP.Value.ID)
                    {
                        verifyInfo.Errors.Add(string.Format("Mismatch Polygon Key: {0} Id: {1}", polygonKVP.Key, polygonKVP.Value.ID));
                    }

                    if (polygonKVP.Value.Lines.Count < 3)
                    {
                        verifyInfo.Errors.Add(string.Format("Polygon does not have enough lines id: {0}", polygonKVP.Key));
                    }

                    HashSet<LineID> hash = new HashSet<LineID>(polygonKVP.Value.Lines);
                    if (hash.Count < polygonKVP.Value.Lines.Count)
                    {
                        verifyInfo.Errors.Add(string.Format("Polygon has duplicate lines in it id: {0}", polygonKVP.Key));
                    }
                }
            }

            /// <summary>
            /// Compares the points that exist with the points that lines use. Lines that use points
            /// which do not exist are always an error. Points that no line uses are an error or,
            /// when ErrorOnUnusedPoint is false, logged and deleted.
            /// </summary>
            private void VerifyframePointToLineIntegrity(VerifyInfo verifyInfo, Params options)
            {
                HashSet<PointID> pointIds = new HashSet<PointID>(this.Points.Keys);

                HashSet<PointID> pointIdsUsedUsedOn = new HashSet<PointID>();

                foreach (var lineKVP in this.Lines)
                {
                    var lineVal = lineKVP.Value;
                    pointIdsUsedUsedOn.Add(lineVal.P0);
                    pointIdsUsedUsedOn.Add(lineVal.P1);
                }

                if (!pointIds.SetEquals(pointIdsUsedUsedOn))
                {
                    string error = "";
                    // IDs are joined with single spaces; doFirstBit only marks whether one has
                    // been written yet.
                    var leftOver = pointIdsUsedUsedOn.Except(pointIds).ToList();
                    bool doFirstBit = false;
                    foreach (var id in leftOver)
                    {
                        if (doFirstBit)
                        {
                            error += " ";
                        }
                        else
                        {
                            doFirstBit = true;
                        }
                        error += id.ToString();
                    }

                    if (doFirstBit)
                    {
                        var str = "Lines are referincing points that don't exist, point Ids:\n" + error;
                        verifyInfo.Errors.Add(str);
                    }


                    error = "";

                    leftOver = pointIds.Except(pointIdsUsedUsedOn).ToList();

                    doFirstBit = false;

                    foreach (var id in leftOver)
                    {
                        if (doFirstBit)
                        {
                            error += " ";
                        }
                        else
                        {
                            doFirstBit = true;
                        }
                        error += id.ToString();
                    }
                    if (doFirstBit)
                    {
                        var str = "Points don't have Line Parents, point Ids:\n" + error;
                        if (options.ErrorOnUnusedPoint)
                        {
                            verifyInfo.Errors.Add(str);
                        }
                        else
                        {
                            verifyInfo.Logs.Add(str);
                            foreach (var unusedId in pointIds.Except(pointIdsUsedUsedOn).ToList())
                            {
                                this.Points.Remove(unusedId);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same two-way comparison as for points, between the existing lines and the lines that
            /// polygons list. Lines that no polygon uses are deleted when ErrorOnUnusedLines is
            /// false.
            /// </summary>
            private void VerifyframeLineToPolygonIntegrity(VerifyInfo verifyInfo, Params options)
            {
                HashSet<LineID> lineIds = new HashSet<LineID>(this.Lines.Keys);

                HashSet<LineID> lineIdsUsedOn = new HashSet<LineID>();

                foreach (var polygonKVP in this.Polygons)
                {
                    foreach (var lineVal in polygonKVP.Value.Lines)
                    {
                        lineIdsUsedOn.Add(lineVal);
                    }
                }

                if (!lineIds.SetEquals(lineIdsUsedOn))
                {
                    string error = "";
                    var leftOver = lineIdsUsedOn.Except(lineIds).ToList();
                    bool doFirstBit = false;
                    foreach (var id in leftOver)
                    {
                        if (doFirstBit)
                        {
                            error += " ";
                        }
                        else
                        {
                            doFirstBit = true;
                        }
                        error += id.ToString();
                    }

                    if (doFirstBit)
                    {
                        var str = "Polygons are referincing lines that don't exist, Line Ids:\n" + error;
                        verifyInfo.Errors.Add(str);
                    }


                    error = "";

                    leftOver = lineIds.Except(lineIdsUsedOn).ToList();

                    doFirstBit = false;

                    foreach (var id in leftOver)
                    {
                        if (doFirstBit)
                        {
                            error += " ";
                        }
                        else
                        {
                            doFirstBit = true;
                        }
                        error += id.ToString();
                    }
                    if (doFirstBit)
                    {
                        var str = "Lines don't have Polygon Parents, Line Ids:\n" + error;
                        if (options.ErrorOnUnusedLines)
                        {
                            verifyInfo.Errors.Add(str);
                        }
                        else
                        {
                            verifyInfo.Logs.Add(str);
                            foreach (var unusedId in lineIds.Except(lineIdsUsedOn).ToList())
                            {
                                this.Lines.Remove(unusedId);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// A clockwise room has its line list reversed in place, which reverses its outline,
            /// and is then checked again. Success is only logged; a room that cannot be built, or
            /// is still clockwise, is an error.
            /// </summary>
            private void VerifyframePolygonWindingIntegrityTryFix(VerifyInfo verifyInfo, Params options)
            {
                foreach (var polygonKVP in this.Polygons)
                {
                    var polyFrame = polygonKVP.Value;
                    var polySketch = polyFrame.GetSketchPolygon(this);

                    if (polySketch == null)
                    {
                        verifyInfo.Errors.Add(string.Format("Cannot create geometric polygon from polygon id: {0}", polygonKVP.Key));
                        continue;
                    }

                    if (polySketch.IsCWXY())
                    {
                        verifyInfo.Logs.Add(string.Format("Polygon has wrong winding attempting to fix polygon id: {0}", polygonKVP.Key));
                        polyFrame.Lines.Reverse();
                        polySketch = polyFrame.GetSketchPolygon(this);
                        if (polySketch == null)
                        {
                            verifyInfo.Errors.Add(string.Format("Cannot create geometric polygon after reversing line order from polygon id: {0}", polygonKVP.Key));
                        }
                        else if (polySketch.IsCWXY())
                        {
                            verifyInfo.Errors.Add(string.Format("Polygon has incorrect winding and correction failed id: {0}", polygonKVP.Key));
                        }
                    }
                }
            }

            /// <summary>
            /// Checks key/ID matches, non-negative length, T values within [0,1] and that the wall
            /// exists. Openings on the same wall whose T ranges touch or overlap are errors, unless
            /// one is a window and their height ranges are apart. Example: a door from 0 to 2000
            /// and a window starting at 2100 pass, because 2100 is above 2000.
            /// </summary>
            private void VerifyframeDoorIntegrity(VerifyInfo verifyInfo, Params options)
            {
                foreach (var doorKVP in this.Doors)
                {
                    if (doorKVP.Key != doorKVP.Value.ID)
                    {
                        verifyInfo.Errors.Add(string.Format("Mismatch Line Key: {0} Id: {1}", doorKVP.Key, doorKVP.Value.ID));
                    }

                    if (doorKVP.Value.Length < 0)
                    {
                        verifyInfo.Errors.Add(string.Format("Door Length Less than 0 for id: {0}", doorKVP.Key));
                    }

                    if (doorKVP.Value.T0 < 0 || doorKVP.Value.T0 > 1)
                    {
                        verifyInfo.Errors.Add(string.Format("Door EndPoint 0 not between [0,1] for id: {0}  Value: {1}", doorKVP.Key, doorKVP.Value.T0));
                    }

                    if (doorKVP.Value.T1 < 0 || doorKVP.Value.T1 > 1)
                    {
                        verifyInfo.Errors.Add(string.Format("Door EndPoint 1 not between [0,1] for id: {0}  Value: {1}", doorKVP.Key, doorKVP.Value.T1));
                    }
                }

                foreach (var doorKVP in this.Doors)
                {
                    if (!this.Lines.TryGetValue(doorKVP.Value.WallID, out _))
                    {
                        verifyInfo.Errors.Add(string.Format("Door referencing wall that does not exist, for door id: {0}, wall id: {1}", doorKVP.Key, doorKVP.Value.WallID));
                    }
                }

                var doorValues = this.Doors.Values.ToList();

                for (int i = 0; i < doorValues.Count; i++)
                {
                    var doorA = doorValues[i];
                    for (int j = i + 1; j < doorValues.Count; j++)
                    {
                        var doorB = doorValues[j];

                        if (doorA.WallID == doorB.WallID)
                        {
                            if (doorA.T0 <= doorB.T1 && doorA.T1 >= doorB.T0)
                            {
                                if (doorA.DoorType == FDoorType.Window || doorB.DoorType == FDoorType.Window)
                                {
                                    var Ay0 = doorA.BaseHeight;
                                    var Ay1 = doorA.BaseHeight + doorA.Height;

                                    var By0 = doorB.BaseHeight;
                                    var By1 = doorB.BaseHeight + doorB.Height;

                                    if (!((By1 < Ay0 && By0 < Ay0) ||
                                        (By0 > Ay1 && By1 > Ay1)))
                                    {
                                        verifyInfo.Errors.Add(string.Format("Openings overlap ids: {0} {1}, wall id: {2}", doorA.ID, doorB.ID, doorA.WallID));
                                    }
                                }
                                else
                                {
                                    verifyInfo.Errors.Add(string.Format("Openings overlap ids: {0} {1}, wall id: {2}", doorA.ID, doorB.ID, doorA.WallID));
                                }

                            }
                        }
                    }
                }
            }



            /// <summary>
            /// Looks at pairs of walls that are not neighbours, are near each other and overlap in
            /// projection. Any such pair whose closest endpoint gap exceeds
            /// AllowedMergeableDistance is reported, so an empty result means every nearby pair
            /// already touches closely enough to be merged.
            /// </summary>
            public VerifyInfo VerifyWallsAligned(Params options)
            {
                VerifyInfo answer = new VerifyInfo();

                foreach (var lineTupples in this.GetEachUniquePairOfLineMetaData())
                {
                    var a = lineTupples.Item1;
                    var b = lineTupples.Item2;

                    if (AreLinesNeighbors(a, b) || !AreLinesWithinDistance(a, b, options.WallDistanceMaxForAligning)
                        || !AreProjectionsCloseEnoughForVerification(a, b, options))
                    {
                        continue;
                    }

                    Frame.AreLinesMergable(a, b, options, answer);
                }

                return answer;
            }

            /// <summary>
            /// Uses the segment overload declared under Merges, which projects each wall's
            /// endpoints onto the other wall's current segment.
            /// </summary>
            private static bool AreProjectionsCloseEnoughForVerification(LineMetaData wallA, LineMetaData wallB, Params options)
            {
                var metricA = ProjectedOverlapLengthOrNegDistance(wallA.LineSegment, wallB.LineSegment);
                var metricB = ProjectedOverlapLengthOrNegDistance(wallB.LineSegment, wallA.LineSegment);

                if (metricA < options.AllowedMergeableDistance || metricB < options.AllowedMergeableDistance)
                {
                    return false;
                }

                return true;
            }

            private static void AreLinesMergable(LineMetaData a, LineMetaData b, Params options, VerifyInfo answer)
            {
                double metric = GetMinimumDistanceOfEndPointsXY(a.LineSegment, b.LineSegment);

                if (metric > options.AllowedMergeableDistance)
                {
                    answer.Errors.Add(string.Format("Walls outside Merge distance but too close: {0} {1} Distance = {2}", a.TheLine.ID, b.TheLine.ID, metric));
                }
            }

            /// <summary>
            /// Returns the smallest of the four endpoint-to-segment distances.
            /// </summary>
            private static double GetMinimumDistanceOfEndPointsXY(LineSeg a, LineSeg b)
            {
                double aP0_dist = GetMinimumDistanceXY(b, a.P0);
                double aP1_dist = GetMinimumDistanceXY(b, a.P1);

                double bP0_dist = GetMinimumDistanceXY(a, b.P0);
                double bP1_dist = GetMinimumDistanceXY(a, b.P1);

                double lowForA = Math.Min(aP0_dist, aP1_dist);
                double lowForB = Math.Min(bP0_dist, bP1_dist);

                return Math.Min(lowForA, lowForB);
            }

            /// <summary>
            /// The closest point is clamped to the segment ends when the projection falls outside
            /// [0,1], so the result is a true point-to-segment distance.
            /// </summary>
            private static double GetMinimumDistanceXY(LineSeg seg, PointD point)
            {
                double t = seg.SnapPointXY(point, out var closestPoint);
                if (t <= 0) { return point.Distance2D(seg.P0); }
                if (t >= 1) { return point.Distance2D(seg.P1); }
                return point.Distance2D(closestPoint);
            }

            /// <summary>
            /// Line scores are keyed by the ordered pair in enumeration order. Room scores record
            /// each room's area. The AlignedScore minus operator compares two such results.
            /// </summary>
            public AlignedScore GetAlignmentScore(Params options)
            {
                var answer = new AlignedScore();
                foreach (var lineTupples in this.GetEachUniquePairOfLineMetaData())
                {
                    Frame.GetAlignmentScoreOfLine(lineTupples.Item1, lineTupples.Item2, options, answer);
                }


                foreach (var kvp in this.Polygons)
                {
                    var polygonSketch = kvp.Value.GetSketchPolygon(this);
                    double area = polygonSketch.AreaXY();
                    answer.RoomScores.Add(kvp.Key, new AlignedScore.SRoom() { Area = area });
                }
                return answer;
            }

            /// <summary>
            /// Only pairs that pass the neighbour, distance, mutual projection and overlap tests
            /// get an entry. The score is the mean distance of A's endpoints from B's line, and
            /// AverageVector is their mean offset. Example: distances 100 and 300 give a score of
            /// 200.
            /// </summary>
            private static void GetAlignmentScoreOfLine(LineMetaData a, LineMetaData b, Params options, AlignedScore answer)
            {
                var lineIDPair = new AlignedScore.LineIDPair(a.TheLine.ID, b.TheLine.ID);
                var scoreOfPair = new AlignedScore.SLine(a.TheLine, b.TheLine);

                if (a.TheLine.ID == b.TheLine.ID)
                {
                    return;
                }

                if (AreLinesNeighbors(a, b))
                {
                    return;
                }

                if (!AreLinesWithinDistance(a, b, options.WallDistanceMaxForAligning))
                {
                    return;
                }

                var mergeInfo = GetMergeData(a.TheLine.ID, a.LineSegment, b.TheLine.ID, b.LineSegment);

                if (!AreProjectionsCloseEnough(mergeInfo.WallA, mergeInfo.WallB, options))
                {
                    return;
                }

                if (mergeInfo.WallA.ProjectedOverlapLengthMetric() < options.AllowedMergeableDistance)
                {
                    return;
                }

                scoreOfPair.Score = mergeInfo.WallA.AverageProjDistance();
                scoreOfPair.AverageVector = mergeInfo.WallA.AverageProjVector();
                answer.LineScores[lineIDPair] = scoreOfPair;
            }

            /// <summary>
            /// Uses WallThickness as the box width, which is tighter than the aligning distance.
            /// Any remaining pair of non-neighbouring walls that close is reported, then rooms are
            /// checked for self-intersection and for intersecting each other.
            /// </summary>
            public VerifyInfo CheckForOverlapingWalls(Params options)
            {
                VerifyInfo answer = new VerifyInfo();

                foreach (var lineTuples in this.GetEachUniquePairOfLineMetaData())
                {
                    var a = lineTuples.Item1;
                    var b = lineTuples.Item2;

                    if (AreLinesNeighbors(a, b) || !AreLinesWithinDistance(a, b, options.WallThickness)
                        || !AreProjectionsCloseEnoughForVerification(a, b, options))
                    {
                        continue;
                    }

                    answer.Errors.Add(string.Format("Walls to close: {0} {1}", a.TheLine.ID, b.TheLine.ID));
                }


                CheckForSelfIntersectingRoomPolygons(this, options, answer);

                CheckForIntersectingRoomPolygons(this, options, answer);

                return answer;
            }

            /// <summary>
            /// Walls are neighbours when their first recorded rooms match or when they share an
            /// endpoint ID. RoomIDOther is not consulted.
            /// </summary>
            private static bool AreLinesNeighbors(LineMetaData x, LineMetaData y)
            {
                if (x.RoomID.HasValue && y.RoomID.HasValue)
                {
                    if (x.RoomID == y.RoomID)
                    {
                        return true;
                    }
                }

                if (x.TheLine.P0 == y.TheLine.P0 || x.TheLine.P0 == y.TheLine.P1)
                {
                    return true;
                }

                if (x.TheLine.P1 == y.TheLine.P0 || x.TheLine.P1 == y.TheLine.P1)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Two walls count as within distance when their widened boxes intersect.
            /// </summary>
            private static bool AreLinesWithinDistance(LineMetaData x, LineMetaData y, double distance)
            {
                var polyx = GetSketchPolygonExpandedBox(x.LineSegment, distance);
                var polyy = GetSketchPolygonExpandedBox(y.LineSegment, distance);

                var intersection = polyx.IntersectXY(polyy);

                return intersection;
            }

            /// <summary>
            /// The box is the segment lengthened by width/2 at both ends and shifted to both sides
            /// by the rotated direction vector times width/2. With a unit direction, a segment from
            /// (0,0) to (1000,0) and width 1524 gives a box from x -762 to 1762 and y -762 to 762.
            /// </summary>
            private static Polygon GetSketchPolygonExpandedBox(LineSeg segin, double width)
            {
                LineSeg end = segin.Extend(width * 0.5, LineSeg.ExtendDirection.Both);
                double wallOffset = width * 0.5;
                PointD lineVector = end.GetVectorXY();
                PointD offset = lineVector.RotateXY90() * wallOffset;
                PointD p0 = end.P0 + offset;
                PointD p1 = end.P1 + offset;
                PointD p2 = end.P1 - offset;
                PointD p3 = end.P0 - offset;

                return new Polygon(p0, p1, p2, p3);
            }

            private static void CheckForSelfIntersectingRoomPolygons(Frame frame, Params options, VerifyInfo answer)
            {
                foreach (var roomKVP in frame.Polygons)
                {
                    Polygon poly = roomKVP.Value.GetSketchPolygon(frame);
                    if (poly == null)
                    {
                        answer.Errors.Add(string.Format("Cannot get Sketch Polygon for Self Intersecting Room Polygon id {0}", roomKVP.Key));
                    }
                    else if (poly.SelfIntersect(options.WallThickness))
                    {
                        answer.Errors.Add(string.Format("Self Intersecting Room Polygon id {0}", roomKVP.Key));
                    }
                }
            }

            /// <summary>
            /// Rooms whose outline cannot be built are left out; the self-intersection check has
            /// already reported them.
            /// </summary>
            private static void CheckForIntersectingRoomPolygons(Frame frame, Params options, VerifyInfo answer)
            {
                Dictionary<PolygonID, Polygon> dict = new Dictionary<PolygonID, Polygon>();
                foreach (var roomKVP in frame.Polygons)
                {
                    Polygon poly = roomKVP.Value.GetSketchPolygon(frame);
                    if (poly != null)
                    {
                        dict[roomKVP.Key] = poly;
                    }
                }
                var AllRooms = dict.ToList();

                for (int i = 0; i < AllRooms.Count; i++)
                {
                    var a = AllRooms[i];
                    for (int j = i + 1; j < AllRooms.Count; j++)
                    {
                        var b = AllRooms[j];
                        if (a.Value.IntersectXY(b.Value, out _))
                        {
                            answer.Errors.Add(string.Format("Rooms Intersect: {0} {1}", a.Key, b.Key));
                        }
                    }
                }
            }

            /// <summary>
            /// Caches each line's segment with up to two owning rooms, the first two polygons found
            /// that list it.
            /// </summary>
            private Dictionary<LineID, LineMetaData> GetLineSegsOfAllLinesWithMetaData()
            {
                var answer = new Dictionary<LineID, LineMetaData>();
                foreach (var kvp in this.Lines)
                {
                    LineMetaData lmd = new LineMetaData(kvp.Value);
                    lmd.LineSegment = kvp.Value.GetSketchLineSeg(this);

                    var idsOfLine = this.GetPolygonIDsThatHaveLine(kvp.Key);
                    if (idsOfLine.Count > 0)
                    {
                        lmd.RoomID = idsOfLine[0];
                    }
                    if (idsOfLine.Count > 1)
                    {
                        lmd.RoomIDOther = idsOfLine[1];
                    }
                    answer[kvp.Key] = lmd;
                }

                return answer;
            }


            /// <summary>
            /// Yields every unordered pair of lines once; n lines give n(n-1)/2 pairs. The
            /// enumeration is lazy, and the geometry snapshot is taken when enumeration begins.
            /// </summary>
            private IEnumerable<Tuple<LineMetaData, LineMetaData>> GetEachUniquePairOfLineMetaData()
            {
                var segs = this.GetLineSegsOfAllLinesWithMetaData().ToList();
                for (int i = 0; i < segs.Count;)
                {
                    var pair0 = segs[i];
                    for (int j = i + 1; j < segs.Count; j++)
                    {
                        yield return Tuple.Create(pair0.Value, segs[j].Value);
                    }

                    i++;
                }
            }

            #endregion

            #region Merges

            /// <summary>
            /// Projects A on to B and returns the length of the part of A that is projected onto B or the projected negative distance from A0 and A1 projected onto B
            /// If part of the line segment is from [0,1] that portion is the returned length.  If the entire a is outside of [0,1] the negative distance is returned
            /// If part of a is outside of [0,1], the length of [0,1] is returned
            /// </summary>
            private static double ProjectedOverlapLengthOrNegDistance(LineSeg a, LineSeg b)
            {
                // t values of a's endpoints on b, scaled by b's length.
                double proj0 = b.SnapTXY(a.P0);
                double proj1 = b.SnapTXY(a.P1);

                return ProjectedOverlapLengthOrNegDistance(proj0, proj1, b.GetLengthXY());
            }

            /// <summary>
            /// Each pass rebuilds the merge data for all pairs, sorts it by Metric with NaN last,
            /// and tries only the best pair. The loop ends when that pair's metric is above 0.1 or
            /// the merge attempt fails. Doors are moved before orphans are removed, because door
            /// positions are read from the replaced wall's geometry.
            /// </summary>
            public void MergeWalls(Params options)
            {
                bool shouldLoop = true;
                while (shouldLoop)
                {
                    var xxxdumpwalls = "Walls = [\n" + this.DumpWalls() + "]\n";
                    var xxxdumypolys = this.DumpPolygonDefs();

                    List<MergeData2Walls> mergeInfos = GetMergeInfo(this, options);
                    mergeInfos.Sort(MergeData2Walls.CompareStuff);
                    
                    foreach (var info in mergeInfos)
                    {
                        // Example: two walls 1000 long that fully overlap, with both endpoints 50
                        // apart, give 50/1000 + 50/1000 = 0.1 and are still merged; a gap of 60
                        // gives 0.12 and stops merging.
                        if (info.Metric() > 0.1)
                        {
                            shouldLoop = false;
                            break;
                        }

                        var merge_result = Merge2Walls(this, options, info);
                        shouldLoop = merge_result.Success;
                        MergeDoors(this, options, merge_result);
                        this.RemoveOrphandedStuff();
                        break;
                    }
                }

                MergePoints(options);

                CleanupDegenerateWalls();

                CleanupDoors(this, options);
            }

            /// <summary>
            /// The bit field records which endpoint positions coincide exactly: 1 for A0=B0, 2 for
            /// A0=B1, 4 for A1=B0, 8 for A1=B1. So 9 means same orientation and 6 means opposite.
            /// Other non-zero values go to OnePointEqualEntry, which only handles single bits. With
            /// no shared endpoint, containment is tested first and partial overlap second.
            /// </summary>
            private static MergeSuccessWithData Merge2Walls(Frame frame, Params options, MergeData2Walls info)
            {
                int bitCombinedIdWithOriginal = 0;

                bitCombinedIdWithOriginal |= info.WallA.OriginalPoint0.IsEqual(info.WallB.OriginalPoint0) ? 1 : 0;
                bitCombinedIdWithOriginal |= info.WallA.OriginalPoint0.IsEqual(info.WallB.OriginalPoint1) ? 2 : 0;
                bitCombinedIdWithOriginal |= info.WallA.OriginalPoint1.IsEqual(info.WallB.OriginalPoint0) ? 4 : 0;
                bitCombinedIdWithOriginal |= info.WallA.OriginalPoint1.IsEqual(info.WallB.OriginalPoint1) ? 8 : 0;

                if (bitCombinedIdWithOriginal == 9)
                {
                    return MergeFrameBothEndsSameAlign(frame, options, info);
                }
                else if (bitCombinedIdWithOriginal == 6)
                {
                    return MergeFrameBothEndsOppAlign(frame, options, info);
                }
                else if (bitCombinedIdWithOriginal > 0)
                {
                    return OnePointEqualEntry(frame, options, info, bitCombinedIdWithOriginal);
                }

                // Bits 1 and 2 mark A's ends projecting strictly inside B; 4 and 8 mark B's ends
                // strictly inside A.
                int bitProjectionWallIdTBetweenCombos = info.GetProjectionWallsBitweenCombosBitField();

                if (info.WallA.Data.AreTValuesBetween01())
                {
                    // Both of A's ends lie inside B's span, so B is the large wall and A the small
                    // one.
                    return MergeFrameOneOverlaped(frame, options, info.WallB, info.WallA);
                }
                else if (info.WallB.Data.AreTValuesBetween01())
                {
                    return MergeFrameOneOverlaped(frame, options, info.WallA, info.WallB);
                }
                else if (
                    bitProjectionWallIdTBetweenCombos == 5 || bitProjectionWallIdTBetweenCombos == 9 ||
                    bitProjectionWallIdTBetweenCombos == 6 || bitProjectionWallIdTBetweenCombos == 10
                    )
                {
                    return MergeFrameBothPartialOverlaped(frame, options, info, bitProjectionWallIdTBetweenCombos);
                }

                return new MergeSuccessWithData(false);
            }

            /// <summary>
            /// The lower-ID wall is kept and the higher-ID wall is removed.
            /// </summary>
            private static MergeSuccessWithData MergeFrameBothEndsSameAlign(Frame frame, Params options, MergeData2Walls info)
            {
                var wallA = frame.Lines[info.WallA.ID];
                var wallB = frame.Lines[info.WallB.ID];
                if(wallA.ID < wallB.ID)
                {
                    return UpdateWallBothEnds(frame, options, wallA, wallB, true);
                }
                return UpdateWallBothEnds(frame, options, wallB, wallA, true);
            }

            private static MergeSuccessWithData MergeFrameBothEndsOppAlign(Frame frame, Params options, MergeData2Walls info)
            {
                var wallA = frame.Lines[info.WallA.ID];
                var wallB = frame.Lines[info.WallB.ID];
                if (wallA.ID < wallB.ID)
                {
                    return UpdateWallBothEnds(frame, options, wallA, wallB, false);
                }
                return UpdateWallBothEnds(frame, options, wallB, wallA, false);
            }

            /// <param name="sameAlign">True: A == A and B == B.  False: A == B and B == A</param>
            private static MergeSuccessWithData UpdateWallBothEnds(Frame frame, Params options, FLine wall, FLine wallDelete, bool sameAlign)
            {
                // Only the first room containing the deleted wall is rewritten. The kept wall
                // takes the deleted wall's slot. The walls just before and after it in that room
                // have their shared endpoints renamed, across the whole frame, to the kept wall's
                // matching points. The deleted wall becomes an orphan and is removed later.
                var polys = frame.GetPolygonsThatHaveLine(wallDelete.ID);

                if (polys.Count < 1)
                {
                    return new MergeSuccessWithData(false);
                }

                var poly = polys[0];

                //find the wallDelete in the list
                var idx = poly.Lines.IndexOf(wallDelete.ID);

                //replace the wallDelete with split wallA
                poly.Lines[idx] = wall.ID;

                //get the walls after and before that are to be deleted and deal with them
                int idxAfter = (idx + 1) % poly.Lines.Count;
                // SketchMath.Modulo wraps -1 to Count - 1, which C#'s % operator would not do.
                int idxBefore = SketchMath.Modulo(idx - 1, poly.Lines.Count);

                var beforeID = poly.Lines[idxBefore];
                var afterID = poly.Lines[idxAfter];

                var before = frame.Lines[beforeID];
                var after = frame.Lines[afterID];

                int fixAfter = FixWallEndIds(frame, after, wall, wallDelete, sameAlign);
                int fixBefore = FixWallEndIds(frame, before, wall, wallDelete, sameAlign);

                // Both neighbours must attach to the deleted wall, and to opposite ends of it.
                if (fixAfter == -1 || fixBefore == -1 || fixAfter == fixBefore)
                {
                    return new MergeSuccessWithData(false);
                }

                var data = new List<MergeSuccessWithData.Replacements>();

                data.Add(new MergeSuccessWithData.Replacements(wallDelete.ID, wall.ID));

                return new MergeSuccessWithData(true, data);
            }

            /// <summary>
            /// Returns which end of source (0 or 1) replaced the end that destination shares with
            /// wallDelete, or -1 if they share no endpoint. When the orientation is opposite,
            /// wallDelete's P0 matches source's P1. The rename applies to every line, so all walls
            /// at that point follow.
            /// </summary>
            private static int FixWallEndIds(Frame frame, FLine destination, FLine source, FLine wallDelete, bool sameAlign)
            {
                if (destination.P0 == wallDelete.P0)
                {
                    if (sameAlign)
                    {
                        frame.ReplacePointIDInLines(destination.P0, source.P0);
                        return 0;
                    }
                    else
                    {
                        frame.ReplacePointIDInLines(destination.P0, source.P1);
                        return 1;
                    }
                }
                else if (destination.P0 == wallDelete.P1)
                {
                    if (sameAlign)
                    {
                        frame.ReplacePointIDInLines(destination.P0, source.P1);
                        return 1;
                    }
                    else
                    {
                        frame.ReplacePointIDInLines(destination.P0, source.P0);
                        return 0;
                    }
                }
                else if (destination.P1 == wallDelete.P0)
                {
                    if (sameAlign)
                    {
                        frame.ReplacePointIDInLines(destination.P1, source.P0);
                        return 0;
                    }
                    else
                    {
                        frame.ReplacePointIDInLines(destination.P1, source.P1);
                        return 1;
                    }
                }
                else if (destination.P1 == wallDelete.P1)
                {
                    if (sameAlign)
                    {
                        frame.ReplacePointIDInLines(destination.P1, source.P1);
                        return 1;
                    }
                    else
                    {
                        frame.ReplacePointIDInLines(destination.P1, source.P0);
                        return 0;
                    }
                }

                return -1;
            }

            /// <summary>
            /// The walls share one endpoint position. The code first unifies it by renaming A's
            /// point to B's in every line, then adds a line joining the two far endpoints. The wall
            /// that is originally longer is removed from its room and replaced there by the shorter
            /// wall plus the new line. Example for code 1: A0 becomes B0 everywhere, and the new
            /// line is A1-B1.
            /// </summary>
            private static MergeSuccessWithData OnePointEqualEntry(Frame frame, Params options, MergeData2Walls info, int bitFlag)
            {
                var lineA = frame.Lines[info.WallA.ID];
                var lineB = frame.Lines[info.WallB.ID];

                FLine keepOne, deleteOne;
                if (info.WallA.LengthOriginal > info.WallB.LengthOriginal)
                {
                    keepOne = lineA;
                    deleteOne = lineB;
                }
                else
                {
                    keepOne = lineB;
                    deleteOne = lineA;
                }

                FLine newLine;
                switch (bitFlag)
                {
                    case 1:
                        frame.ReplacePointIDInLines(lineA.P0, lineB.P0);
                        newLine = frame.AddNewLine(lineA.P1, lineB.P1);
                        break;
                    case 2:
                        frame.ReplacePointIDInLines(lineA.P0, lineB.P1);
                        newLine = frame.AddNewLine(lineA.P1, lineB.P0);
                        break;
                    case 4:
                        frame.ReplacePointIDInLines(lineA.P1, lineB.P0);
                        newLine = frame.AddNewLine(lineA.P0, lineB.P1);
                        break;
                    case 8:
                        frame.ReplacePointIDInLines(lineA.P1, lineB.P1);
                        newLine = frame.AddNewLine(lineA.P0, lineB.P0);
                        break;
                    default:
                        return new MergeSuccessWithData(false);
                }

                return MergeFrameBothPartialOverlapedRemoveLineAddNewLine(frame, keepOne, deleteOne, newLine);
            }

            /// <summary>
            /// The small wall lies within the large wall's span. Two new lines join the large
            /// wall's ends to the small wall's ends, in an order chosen by where the large wall's
            /// P0 projects onto the small wall. The large wall is replaced in its room by new,
            /// small, new. If the room checks fail, the new lines stay unattached and are removed
            /// as orphans.
            /// </summary>
            private static MergeSuccessWithData MergeFrameOneOverlaped(Frame frame, Params options, WallMergeData large, WallMergeData small)
            {
                var longWall = frame.Lines[large.ID];

                var shortWall = frame.Lines[small.ID];


                PointID keepNewPoint0 = longWall.P0;
                PointID keepNewPoint1 = longWall.P1;

                PointID newPoint0, newPoint1;
                if (large.Data.ProjT0 < 0)
                {
                    newPoint0 = shortWall.P0;
                    newPoint1 = shortWall.P1;
                }
                else
                {
                    newPoint0 = shortWall.P1;
                    newPoint1 = shortWall.P0;
                }

                FLine wallNew0 = frame.AddNewLine(keepNewPoint0, newPoint0);
                FLine wallNew1 = frame.AddNewLine(keepNewPoint1, newPoint1);

                var polys = frame.GetPolygonsThatHaveLine(large.ID);
                if (polys.Count != 1)
                {
                    return new MergeSuccessWithData(false);
                }

                var poly = polys[0];

                int side = frame.GetWallSide(longWall, poly);
                if (side < 0)
                {
                    return new MergeSuccessWithData(false);
                }

                var idx = poly.Lines.IndexOf(longWall.ID);

                poly.Lines.RemoveAt(idx);

                // Inserting at the same index puts the last insert first, so side 0 gives [new1,
                // short, new0] and side 1 gives [new0, short, new1].
                if (side == 0)
                {
                    poly.Lines.Insert(idx, wallNew0.ID);
                    poly.Lines.Insert(idx, shortWall.ID);
                    poly.Lines.Insert(idx, wallNew1.ID);
                }
                else
                {
                    poly.Lines.Insert(idx, wallNew1.ID);
                    poly.Lines.Insert(idx, shortWall.ID);
                    poly.Lines.Insert(idx, wallNew0.ID);
                }

                var data = new List<MergeSuccessWithData.Replacements>();

                // Doors on the long wall will move to whichever of the three replacement walls
                // overlaps them most.
                data.Add(new MergeSuccessWithData.Replacements(longWall.ID, wallNew0.ID, wallNew1.ID, shortWall.ID));

                return new MergeSuccessWithData(true, data);
            }

            /// <summary>
            /// The walls partly overlap. A shared line covers the overlap and a side line covers
            /// each wall's remaining part. Example for code 5: the shared line is A0-B0, A's
            /// remainder is A1-B0 and B's remainder is A0-B1. Each original wall is then replaced
            /// in its room by the shared line plus its own remainder.
            /// </summary>
            private static MergeSuccessWithData MergeFrameBothPartialOverlaped(Frame frame, Params options, MergeData2Walls info, int tBits)
            {
                var wallA = frame.Lines[info.WallA.ID];
                var wallB = frame.Lines[info.WallB.ID];

                FLine wallNew, wallNewSideA, wallNewSideB;

                switch (tBits)
                {
                    case 5:
                        wallNew = frame.AddNewLine(wallA.P0, wallB.P0);
                        wallNewSideA = frame.AddNewLine(wallA.P1, wallB.P0);
                        wallNewSideB = frame.AddNewLine(wallA.P0, wallB.P1);
                        break;
                    case 9:
                        wallNew = frame.AddNewLine(wallA.P0, wallB.P1);
                        wallNewSideA = frame.AddNewLine(wallA.P1, wallB.P1);
                        wallNewSideB = frame.AddNewLine(wallA.P0, wallB.P0);
                        break;
                    case 6:
                        wallNew = frame.AddNewLine(wallA.P1, wallB.P0);
                        wallNewSideA = frame.AddNewLine(wallA.P0, wallB.P0);
                        wallNewSideB = frame.AddNewLine(wallA.P1, wallB.P1);
                        break;
                    case 10:
                        wallNew = frame.AddNewLine(wallA.P1, wallB.P1);
                        wallNewSideA = frame.AddNewLine(wallA.P0, wallB.P1);
                        wallNewSideB = frame.AddNewLine(wallA.P1, wallB.P0);
                        break;
                    default:
                        return new MergeSuccessWithData(false);
                }

                var workedA = MergeFrameBothPartialOverlapedRemoveLineAddNewLine(frame, wallA, wallNew, wallNewSideA);
                if (!workedA.Success)
                {
                    return new MergeSuccessWithData(false);
                }

                var workedB = MergeFrameBothPartialOverlapedRemoveLineAddNewLine(frame, wallB, wallNew, wallNewSideB);
                if (!workedB.Success)
                {
                    return new MergeSuccessWithData(false);
                }

                // Combines both results so that the replacements of both walls reach MergeDoors.
                return workedA & workedB;
            }

            /// <summary>
            /// Removes line from its only room and puts sharedLine and newLine in its slot, in the
            /// order the room's outline enters them. Side 1 means the outline reaches the line's P0
            /// first. Whichever piece touches that first point goes first.
            /// </summary>
            private static MergeSuccessWithData MergeFrameBothPartialOverlapedRemoveLineAddNewLine(Frame frame, FLine line, FLine sharedLine, FLine newLine)
            {
                var polyOfA = frame.GetPolygonsThatHaveLine(line.ID);

                if (polyOfA.Count != 1)
                {
                    return new MergeSuccessWithData(false);
                }

                var polyA = polyOfA[0];
                int side = frame.GetWallSide(line, polyA);
                if (side < 0)
                {
                    return new MergeSuccessWithData(false);
                }

                var wallAIndex = polyA.Lines.IndexOf(line.ID);
                if (wallAIndex < 0)
                {
                    return new MergeSuccessWithData(false);
                }

                PointID newDelPoint = side == 1 ? line.P0 : line.P1;

                polyA.Lines.RemoveAt(wallAIndex);

                if (sharedLine.P0 == newDelPoint || sharedLine.P1 == newDelPoint)
                {
                    polyA.Lines.Insert(wallAIndex, newLine.ID);
                    polyA.Lines.Insert(wallAIndex, sharedLine.ID);
                }
                else
                {
                    polyA.Lines.Insert(wallAIndex, sharedLine.ID);
                    polyA.Lines.Insert(wallAIndex, newLine.ID);
                }

                var data = new List<MergeSuccessWithData.Replacements>();

                data.Add(new MergeSuccessWithData.Replacements(line.ID, newLine.ID, sharedLine.ID));

                return new MergeSuccessWithData(true, data);
            }

            /// <summary>
            /// Every pair of walls is measured with no filtering; the merge metric alone decides
            /// which pair is merged first.
            /// </summary>
            private static List<MergeData2Walls> GetMergeInfo(Frame frame, Params options)
            {
                var merges = new List<MergeData2Walls>();
                var segs = frame.GetLineSegsOfAllLines().ToList();

                for (int i = 0; i < segs.Count; i++)
                {
                    var segA = segs[i];
                    for (int j = i + 1; j < segs.Count; j++)
                    {
                        var segB = segs[j];

                        var mergeInfo = GetMergeData(segA.Key, segA.Value, segB.Key, segB.Value);

                        merges.Add(mergeInfo);
                    }
                }
                return merges;
            }

            /// <summary>
            /// The nested initializers set ID on the WallMergeData instances that the field
            /// initializers already created, instead of replacing them.
            /// </summary>
            private static MergeData2Walls GetMergeData(LineID idA, LineSeg lineA, LineID idB, LineSeg lineB)
            {
                var answer = new MergeData2Walls
                {
                    WallA = { ID = idA },
                    WallB = { ID = idB }
                };

                PopulateMergeData(answer.WallA, lineA, lineB);
                PopulateMergeData(answer.WallB, lineB, lineA);


                return answer;
            }

            /// <summary>
            /// Projects this wall's endpoints onto the other wall's line, recording each projected
            /// point, its t and its distance. It also records the wall's own length, the length of
            /// the projection, and the overlap of this wall onto the other in the other's length.
            /// </summary>
            private static void PopulateMergeData(WallMergeData answer, LineSeg line, LineSeg otherLine)
            {
                answer.OriginalPoint0 = line.P0;
                answer.OriginalPoint1 = line.P1;

                answer.LengthOriginal = line.GetLengthXY();

                otherLine.GetProjectedPoint(line.P0, out answer.Data.ProjPoint0, out answer.Data.ProjT0);
                answer.ProjDistanceP0 = (answer.Data.ProjPoint0 - line.P0).MagnitudeXY;
                otherLine.GetProjectedPoint(line.P1, out answer.Data.ProjPoint1, out answer.Data.ProjT1);
                answer.ProjDistanceP1 = (answer.Data.ProjPoint1 - line.P1).MagnitudeXY;

                answer.LengthProjected = (answer.Data.ProjPoint0 - answer.Data.ProjPoint1).MagnitudeXY;

                answer.ProjectedOverlapLength = CalculateProjectedOverlapLength(line, otherLine);
            }

            /// <summary>
            /// First moves each replaced wall's doors to its best destination, then merges
            /// overlapping doors on every wall that received some. Failed merges carry no
            /// replacements and do nothing here.
            /// </summary>
            private static void MergeDoors(Frame frame, Params options, MergeSuccessWithData info)
            {
                if (info.AllReplacements == null)
                {
                    return;
                }

                HashSet<LineID> allResults = new HashSet<LineID>();

                foreach (var data in info.AllReplacements)
                {
                    var affectedWalls = MoveDoors(frame, options, data);
                    foreach (var wallID in affectedWalls)
                    {
                        allResults.Add(wallID);
                    }
                }

                foreach (var result in allResults)
                {
                    MergeDoorsIfNeeded(frame, options, result);
                }
            }

            //returns the WallIDs that had doors get moved to them
            private static List<LineID> MoveDoors(Frame frame, Params options, MergeSuccessWithData.Replacements mergeData)
            {
                // Only destinations with a positive ID are reported; MoveDoor signals "no
                // destination" with -1.
                var doorsOnWall = frame.GetDoorsOnWall(mergeData.Original);
                var answer = new List<LineID>();
                foreach (var doorID in doorsOnWall)
                {
                    var door = frame.Doors[doorID];
                    var wallID = MoveDoor(frame, options, door, mergeData.Destinations);
                    if (wallID.ID > 0)
                    {
                        answer.Add(wallID);
                    }
                }

                return answer;
            }

            /// <summary>
            /// Chooses the destination wall with the largest overlap with the door, measured by
            /// projecting the destination onto the door's segment. The door then takes that wall's
            /// ID and t values, which are not clamped. With no positive overlap the door stays on
            /// the old wall, and CleanupOrphanedDoors deletes it once that wall is gone.
            /// </summary>
            private static LineID MoveDoor(Frame frame, Params options, FDoor door, List<LineID> destinations)
            {
                var doorSeg = door.GetSketchLineSeg(frame);

                double max = 0;
                double t0 = -1;
                double t1 = -1;

                LineID id = new LineID(-1);

                foreach (var destination in destinations)
                {
                    var destinationSeg = frame.Lines[destination].GetSketchLineSeg(frame);
                    var testT0 = destinationSeg.SnapTXY(doorSeg.P0);
                    var testT1 = destinationSeg.SnapTXY(doorSeg.P1);
                    var projOverlap = CalculateProjectedOverlapLength(destinationSeg, doorSeg);
                    if (projOverlap > max)
                    {
                        max = projOverlap;
                        t0 = testT0;
                        t1 = testT1;
                        id = destination;
                    }
                }

                if (id.ID < 0)
                {
                    return new LineID(-1);
                }


                door.WallID = id;
                door.SetTs(t0, t1);

                return id;
            }

            /// <summary>
            /// Repeats until no two doors on the wall overlap, since each pass merges at most one
            /// pair.
            /// </summary>
            private static void MergeDoorsIfNeeded(Frame frame, Params options, LineID wallThatRecievedDoors)
            {
                //For now just merge it
                while (MergeDoorsIfNeededInnerLoop(frame, options, wallThatRecievedDoors)) ;
            }

            /// <summary>
            /// The first overlapping pair found is merged: door A stretches to cover both ranges,
            /// takes B's height if A still has the default height and B does not, and B is deleted.
            /// Touching doors have zero overlap and stay separate. After a deletion the door list
            /// is stale, so the method returns true to start again.
            /// </summary>
            private static bool MergeDoorsIfNeededInnerLoop(Frame frame, Params options, LineID wallThatRecievedDoors)
            {
                var doorsOnWall = frame.GetDoorsOnWall(wallThatRecievedDoors);
                if (doorsOnWall.Count < 2)
                {
                    return false;
                }

#pragma warning disable CC0029
                for (int i = 0; i < doorsOnWall.Count; i++)
                {
                    var idA = doorsOnWall[i];
                    var doorA = frame.Doors[idA];
                    var segA = doorA.GetSketchLineSeg(frame);
                    for (int j = i + 1; j < doorsOnWall.Count; j++)
                    {
                        var idB = doorsOnWall[j];
                        var doorB = frame.Doors[idB];
                        var segB = doorB.GetSketchLineSeg(frame);
                        if (CalculateProjectedOverlapLength(segA, segB) > 0)
                        {
                            var t0 = Math.Min(doorA.T0, doorB.T0);
                            var t1 = Math.Max(doorA.T1, doorB.T1);

                            if (doorB.Height != options.defaultDoorHeight && doorA.Height == options.defaultDoorHeight)
                            {
                                doorA.Height = doorB.Height;
                            }
                            doorA.SetTs(t0, t1);

                            frame.Doors.Remove(idB);

                            return true;
                        }
                    }
                }
#pragma warning restore CC0029
                return false;
            }

            /// <summary>
            /// Orphaned doors must go first, because CleanupDoor looks up each door's wall through
            /// the indexer, which throws for an absent key.
            /// </summary>
            private static void CleanupDoors(Frame frame, Params options)
            {
                frame.CleanupOrphanedDoors();
                foreach (var door in frame.Doors)
                {
                    CleanupDoor(frame, options, door.Value);
                }
            }

            /// <summary>
            /// Keeps both door ends at least DoorEndPointAllowedDistance from the wall ends. If the
            /// T1 end is too close, the whole door shifts back. If the original T0 end is too
            /// close, only T0 is raised, which shortens the door. Example: a wall of 5000 with
            /// limit 508 and t 0.2 to 0.95 leaves 250 at the end, so both shift by 0.0516, giving
            /// about 0.148 to 0.898.
            /// </summary>
            private static void CleanupDoor(Frame frame, Params options, FDoor door)
            {
                var wallLength = frame.Lines[door.WallID].GetSketchLineSeg(frame).GetLengthXY();
                var endLengthT1 = (1.0 - door.T1) * wallLength;

                var newT0 = door.T0;
                var newT1 = door.T1;
                if (endLengthT1 < options.DoorEndPointAllowedDistance)
                {
                    var tMovement = (options.DoorEndPointAllowedDistance - endLengthT1) / wallLength;
                    newT1 -= tMovement;
                    newT0 -= tMovement;
                }
                // This test uses the door's T0 from before the shift above.
                if ((door.T0 * wallLength) < options.DoorEndPointAllowedDistance)
                {
                    newT0 = options.DoorEndPointAllowedDistance / wallLength;
                }

                door.SetTs(newT0, newT1);
            }

            private void CleanupOrphanedDoors()
            {
                var removeMe = new List<DoorID>();
                foreach (var doorKVP in this.Doors)
                {
                    if (!this.Lines.ContainsKey(doorKVP.Value.WallID))
                    {
                        removeMe.Add(doorKVP.Key);
                    }
                }
                foreach (var id in removeMe)
                {
                    this.Doors.Remove(id);
                }
            }

            /// <returns>Number of times merged</returns>
            private int MergePoints(Params options)
            {
                // Merges one pair per pass and returns how many passes merged something.
                int count = 0;
                while (this.MergePointsInnerLoop(options)) { count++; }
                return count;
            }

            /// <summary>
            /// The first pair of points within PointEqualityEpsilon in XY is merged: every line
            /// that used B now uses A, and B is removed as an orphan. A line that joined A and B
            /// becomes (A, A) and is removed later by CleanupDegenerateWalls.
            /// </summary>
            private bool MergePointsInnerLoop(Params options)
            {
                var pointAll = this.Points.Values.ToList();
                for (int aIDX = 0; aIDX < pointAll.Count; aIDX++)
                {
                    var pointA = pointAll[aIDX];
                    PointD sketchPuntX = pointA.GetSketchPoint();
                    for (int bIDX = aIDX + 1; bIDX < pointAll.Count; bIDX++)
                    {
                        var pointB = pointAll[bIDX];
                        PointD sketchPointY = pointB.GetSketchPoint();
                        if (sketchPuntX.IsEqualXY(sketchPointY, options.PointEqualityEpsilon))
                        {
                            this.ReplacePointIDInLines(pointAll[bIDX].ID, pointAll[aIDX].ID);
                            this.RemoveOrphandedStuff();
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Removes lines that have identical endpoints.
            /// </summary>
            private void CleanupDegenerateWalls()
            {
                // The IDs are collected first and removed afterwards, so the Lines dictionary is
                // not changed while it is being enumerated.
                var toRemove = new List<LineID>();

                foreach (var lineKVP in this.Lines)
                {
                    if (lineKVP.Value.P0 == lineKVP.Value.P1)
                    {
                        toRemove.Add(lineKVP.Value.ID);
                    }
                }

                foreach (var lineId in toRemove)
                {
                    this.RemoveLineFromFrame(lineId);
                }
            }

            /// <summary>
            /// List.Remove drops only the first occurrence in each room, which is enough because
            /// duplicate lines in a room are reported as integrity errors.
            /// </summary>
            private void RemoveLineFromFrame(LineID lineId)
            {
                foreach (var polygonKVP in this.Polygons)
                {
                    polygonKVP.Value.Lines.Remove(lineId);
                }

                this.Lines.Remove(lineId);
            }

            /// <summary>
            /// t values of a's endpoints on b, scaled by b's length. Unlike
            /// ProjectedOverlapLengthOrNegDistance, no overlap gives 0 instead of a negative
            /// distance.
            /// </summary>
            private static double CalculateProjectedOverlapLength(LineSeg a, LineSeg b)
            {
                double proj0 = b.SnapTXY(a.P0);
                double proj1 = b.SnapTXY(a.P1);

                return CalculateProjectedOverlapLength(proj0, proj1, b.GetLengthXY());
            }

            /// <summary>
            /// Projects A on to B and returns the length of the part of A that is projected onto B
            /// If part of the line segment is from [0,1] that portion is the returned length.  If the entire a is outside of [0,1] zero is returned
            /// If part of a is outside of [0,1], the length of [0,1] is returned
            /// Assumes that B is of standard length, where [0,1] is a segment between
            /// </summary>
            private static double CalculateProjectedOverlapLength(double t0, double t1, double tScale)
            {
                // Example: t from -0.2 to 0.6 with scale 1000 clamps to 0 to 0.6 and gives 600; t
                // 1.1 to 1.4 gives 0. Assigning 0 when length == 0 turns a negative zero into
                // positive zero.
                if (t0 > t1)
                {
                    var temp = t1;
                    t1 = t0;
                    t0 = temp;
                }

                if (t1 < 0)
                {
                    return 0;
                }
                if (t0 > 1)
                {
                    return 0;
                }

                if (t0 < 0)
                {
                    t0 = 0;
                }
                if (t1 > 1)
                {
                    t1 = 1;
                }

                double length = (t1 - t0) * tScale;
                if (length == 0)
                {
                    length = 0;
                }
                return length;
            }
            #endregion

            /// <summary>
            /// The dictionary references are readonly, but their contents are edited in place by
            /// every phase; each element's key must equal its ID, as the integrity check verifies.
            /// </summary>
            public readonly Dictionary<PointID, FPoint> Points = new Dictionary<PointID, FPoint>();

            public readonly Dictionary<LineID, FLine> Lines = new Dictionary<LineID, FLine>();

            public readonly Dictionary<PolygonID, FPolygon> Polygons = new Dictionary<PolygonID, FPolygon>();
            public readonly Dictionary<DoorID, FDoor> Doors = new Dictionary<DoorID, FDoor>();
            public readonly Dictionary<ImageID, FImage> Images = new Dictionary<ImageID, FImage>();

            /// <summary>
            /// Typed wrapper around an int ID. The implicit conversion from int lets plain ints be
            /// passed wherever a PointID is expected, as AddLine does.
            /// </summary>
            public struct PointID : IEquatable<PointID>, IComparable<PointID>
            {
                public readonly int ID;
                public PointID(int id)
                {
                    this.ID = id;
                }

                public bool Equals(PointID other)
                {
                    return this.ID == other.ID;
                }

                public override bool Equals(object obj)
                {
                    return obj is PointID && this.Equals((PointID)obj);
                }

                public override int GetHashCode()
                {
                    return this.ID.GetHashCode();
                }

                public override string ToString()
                {
                    return this.ID.ToString();
                }
                public int CompareTo(PointID other)
                {
                    return this.ID.CompareTo(other.ID);
                }

                public static implicit operator PointID(int input)
                {
                    return new PointID(input);
                }

                public static bool operator ==(PointID left, PointID right)
                {
                    return left.ID == right.ID;
                }
                public static bool operator !=(PointID left, PointID right)
                {
                    return left.ID != right.ID;
                }
            }

            /// <summary>
            /// Same int wrapper as PointID. The &lt; and &gt; operators let the merge code keep the
            /// lower ID, and CompareTo lets Max find the highest ID.
            /// </summary>
            public struct LineID : IEquatable<LineID>, IComparable<LineID>
            {
                public readonly int ID;
                public LineID(int id)
                {
                    this.ID = id;
                }

                public bool Equals(LineID other)
                {
                    return this.ID == other.ID;
                }

                public override bool Equals(object obj)
                {
                    return obj is LineID && this.Equals((LineID)obj);
                }

                public override int GetHashCode()
                {
                    return this.ID.GetHashCode();
                }

                public override string ToString()
                {
                    return this.ID.ToString();
                }

                public int CompareTo(LineID other)
                {
                    return this.ID.CompareTo(other.ID);
                }

                public static implicit operator LineID(int input)
                {
                    return new LineID(input);
                }


                public static bool operator ==(LineID left, LineID right)
                {
                    return left.ID == right.ID;
                }
                public static bool operator !=(LineID left, LineID right)
                {
                    return left.ID != right.ID;
                }

                public static bool operator <(LineID left, LineID right)
                {
                    return left.ID < right.ID;
                }

                public static bool operator >(LineID left, LineID right)
                {
                    return left.ID > right.ID;
                }
            }

            public struct PolygonID : IEquatable<PolygonID>, IComparable<PolygonID>
            {
                public readonly int ID;
                public PolygonID(int id)
                {
                    this.ID = id;
                }

                public bool Equals(PolygonID other)
                {
                    return this.ID == other.ID;
                }

                public override bool Equals(object obj)
                {
                    return obj is PolygonID && this.Equals((PolygonID)obj);
                }

                public override int GetHashCode()
                {
                    return this.ID.GetHashCode();
                }

                public override string ToString()
                {
                    return this.ID.ToString();
                }
                public int CompareTo(PolygonID other)
                {
                    return this.ID.CompareTo(other.ID);
                }

                public static implicit operator PolygonID(int input)
                {
                    return new PolygonID(input);
                }

                public static bool operator ==(PolygonID left, PolygonID right)
                {
                    return left.ID == right.ID;
                }
                public static bool operator !=(PolygonID left, PolygonID right)
                {
                    return left.ID != right.ID;
                }
            }

            /// <summary>
            /// Unlike the other ID types it is not comparable, since doors are only looked up and
            /// never ordered.
            /// </summary>
            public struct DoorID : IEquatable<DoorID>
            {
                public readonly int ID;
                public DoorID(int id)
                {
                    this.ID = id;
                }

                public bool Equals(DoorID other)
                {
                    return this.ID == other.ID;
                }

                public override bool Equals(object obj)
                {
                    return obj is DoorID && this.Equals((DoorID)obj);
                }

                public override int GetHashCode()
                {
                    return this.ID.GetHashCode();
                }

                public override string ToString()
                {
                    return this.ID.ToString();
                }

                public static implicit operator DoorID(int input)
                {
                    return new DoorID(input);
                }

                public static bool operator ==(DoorID left, DoorID right)
                {
                    return left.ID == right.ID;
                }

                public static bool operator !=(DoorID left, DoorID right)
                {
                    return left.ID != right.ID;
                }
            }

            /// <summary>
            /// Equality and hashing use the image name string, so two images with the same name
            /// share a key.
            /// </summary>
            public struct ImageID
            {
                public readonly string ID;
                public ImageID(string id)
                {
                    this.ID = id;
                }

                public override bool Equals(object obj)
                {
                    return obj is ImageID && this.ID == ((ImageID)obj).ID;
                }

                public override int GetHashCode()
                {
                    return this.ID.GetHashCode();
                }

                public override string ToString()
                {
                    return this.ID.ToString();
                }
            }

            /// <summary>
            /// Only X and Y are stored. GetSketchPoint reports Z as 0, so all frame geometry is
            /// planar.
            /// </summary>
            public class FPoint
            {
                public readonly PointID ID;
                public double X;
                public double Y;

                public FPoint(PointID id, double x, double y)
                {
                    this.ID = id;
                    this.X = x;
                    this.Y = y;
                }

                public Point2D GetPoint()
                {
                    return new Point2D(this.X, this.Y);
                }

                public PointD GetSketchPoint()
                {
                    return new PointD(this.X, this.Y, 0);
                }

                public override string ToString()
                {
                    return string.Format("{0} : {1} {2}", this.ID, this.X, this.Y);
                }

                public void SetFromSketchPoint(PointD input)
                {
                    this.X = input.X;
                    this.Y = input.Y;
                }

                public FPoint GetFullCopy()
                {
                    return new FPoint(this.ID, this.X, this.Y);
                }
            }

            /// <summary>
            /// The endpoints are mutable because merges rename point IDs in place; the ID stays
            /// fixed.
            /// </summary>
            public class FLine
            {
                public readonly LineID ID;
                public PointID P0;
                public PointID P1;

                public FLine(LineID id, PointID p0, PointID p1)
                {
                    this.ID = id;
                    this.P0 = p0;
                    this.P1 = p1;
                }

                public override string ToString()
                {
                    return string.Format("{0} : {1} {2}", this.ID, this.P0, this.P1);
                }

                public LineSeg GetSketchLineSeg(Frame frame)
                {
                    return new LineSeg(
                        frame.Points[this.P0].GetSketchPoint(), frame.Points[this.P1].GetSketchPoint());
                }

                public FLine GetFullCopy()
                {
                    return new FLine(this.ID, this.P0, this.P1);
                }
            }

            /// <summary>
            /// The order of Lines defines the room outline: each line must share an endpoint with
            /// the one before it, and the last one must share an endpoint with the first.
            /// </summary>
            public class FPolygon
            {
                public FPolygon(PolygonID id)
                {
                    this.ID = id;
                }

                public readonly PolygonID ID;
                public string Name;
                public double CeilingHeight;
                public readonly List<LineID> Lines = new List<LineID>();

                public override string ToString()
                {
                    return string.Format("{0} : Lines: {1}", this.ID, this.Lines.Count);
                }

                /// <returns>null if creation failed.</returns>
                public List<PointID> GetPointIdListFromLines(Frame frame)
                {
                    // Starting with the last line as the previous one, each line adds the endpoint
                    // it shares with its predecessor. Example: lines (1,2), (2,3), (3,1) give
                    // [1,2,3]. P0 is tested first, so it wins if a line shares both ends with its
                    // predecessor. An empty list, an absent line or a break in the chain returns
                    // null.
                    var pointIDPath = new List<PointID>();

                    if (this.Lines.Count == 0 || !frame.Lines.TryGetValue(this.Lines[this.Lines.Count - 1], out FLine lineBefore))
                    {
                        return null;
                    }
                    for (int i = 0; i < this.Lines.Count; i++)
                    {
                        if (!frame.Lines.TryGetValue(this.Lines[i], out var thisLine))
                        {
                            return null;
                        }

                        if (thisLine.P0 == lineBefore.P0 || thisLine.P0 == lineBefore.P1)
                        {
                            pointIDPath.Add(thisLine.P0);
                        }
                        else if (thisLine.P1 == lineBefore.P0 || thisLine.P1 == lineBefore.P1)
                        {
                            pointIDPath.Add(thisLine.P1);
                        }
                        else
                        {
                            return null; //not a closed loop
                        }
                        lineBefore = thisLine;
                    }

                    return pointIDPath;
                }

                /// <summary>
                /// The outline's points become a polygon with Z 0. A point ID that is absent from
                /// Points makes the indexer throw.
                /// </summary>
                public Polygon GetSketchPolygon(Frame frame)
                {
                    var answer = new Polygon();
                    var pointIDPath = this.GetPointIdListFromLines(frame);
                    if (pointIDPath == null)
                    {
                        return null;
                    }

                    foreach (var pointID in pointIDPath)
                    {
                        var fpoint = frame.Points[pointID];
                        PointD pt = new PointD(fpoint.X, fpoint.Y, 0);
                        answer.AddPoint(pt);
                    }

                    return answer;
                }

                public FPolygon GetFullCopy()
                {
                    var answer = new FPolygon(this.ID);
                    answer.Lines.AddRange(this.Lines);
                    answer.Name = this.Name;
                    answer.CeilingHeight = this.CeilingHeight;
                    return answer;
                }
            }

            public class FDoor
            {
                public readonly DoorID ID;
                public LineID WallID;
                /// <summary>
                /// between 0 and 1
                /// </summary>
                public double T0 { get; private set; }
                /// <summary>
                /// between 0 and 1
                /// </summary>
                public double T1 { get; private set; }
                public double Length;
                public double Height;
                public FDoorType DoorType;
                public double BaseHeight;

                public FDoor(DoorID id)
                {
                    this.ID = id;
                }
                public FDoor(DoorID id, LineID wallid, double length, double height, double t0, double t1, double baseHeight, FDoorType doorType)
                {
                    this.ID = id;
                    this.WallID = wallid;
                    this.Length = length;
                    this.Height = height;
                    this.SetTs(t0, t1);
                    this.DoorType = doorType;
                    this.BaseHeight = baseHeight;
                }

                /// <summary>
                /// The only way to set the t values; it orders them so that T0 &lt;= T1 but does
                /// not clamp them to [0,1].
                /// </summary>
                public void SetTs(double t0, double t1)
                {
                    this.T0 = Math.Min(t0, t1);
                    this.T1 = Math.Max(t0, t1);
                }

                public override string ToString()
                {
                    return string.Format("{0} - W{1} : {2} {3}", this.ID, this.WallID, this.T0, this.T1);
                }

                /// <summary>
                /// Computed from the wall's current geometry, so a door follows its wall whenever
                /// the wall's points move.
                /// </summary>
                public LineSeg GetSketchLineSeg(Frame frame)
                {
                    var wall = frame.Lines[this.WallID].GetSketchLineSeg(frame);
                    return new LineSeg(wall.GetPointByT(this.T0),
                        wall.GetPointByT(this.T1));
                }

                public FDoor GetFullCopy()
                {
                    return new FDoor(this.ID, this.WallID, this.Length, this.Height, this.T0, this.T1, this.BaseHeight, this.DoorType);
                }
            }

            public class FImage
            {
                public readonly ImageID ID;
                public string ImageName;
                public string Orientation;
                public PolygonID RoomNumber;
                public PointD Position;
                public PointD EulerAngles;

                public FImage(ImageID id)
                {
                    this.ID = id;
                }

                public FImage GetFullCopy()
                {
                    return new FImage(this.ID)
                    {
                        ImageName = this.ImageName,
                        Orientation = this.Orientation,
                        RoomNumber = this.RoomNumber,
                        Position = this.Position,
                        EulerAngles = this.EulerAngles
                    };
                }
            }

            /// <summary>
            /// Errors make the preparation pipeline fail; Logs only record what was skipped or
            /// changed.
            /// </summary>
            public class VerifyInfo
            {
                public readonly List<string> Errors = new List<string>();
                public readonly List<string> Logs = new List<string>();
            }

            /// <summary>
            /// Used to cache, FLine data and associated geometric data
            /// </summary>
            public class LineMetaData
            {
                public LineMetaData(FLine line)
                {
                    this.TheLine = line;
                }
                /// <summary>
                /// The first and second rooms found that list this line; AreLinesNeighbors compares
                /// only RoomID.
                /// </summary>
                public PolygonID? RoomID;
                public PolygonID? RoomIDOther;
                public FLine TheLine;
                public LineSeg LineSegment;
            }

            /// <summary>
            /// One entry per qualifying wall pair plus one area per room. The minus operator gives
            /// per-entry changes that IsBetterWallAlign sums.
            /// </summary>
            public class AlignedScore
            {
                public readonly Dictionary<LineIDPair, SLine> LineScores = new Dictionary<LineIDPair, SLine>();
                public readonly Dictionary<PolygonID, SRoom> RoomScores = new Dictionary<PolygonID, SRoom>();

                public class SLine
                {
                    public readonly FLine FrameLineMain;
                    public readonly FLine FrameLineOther;
                    public double Score;
                    public PointD AverageVector;

                    public SLine(FLine main, FLine other)
                    {
                        this.FrameLineMain = main;
                        this.FrameLineOther = other;
                    }

                    public override string ToString()
                    {
                        return string.Format("{0} __ {1}", this.Score, this.AverageVector);
                    }
                }

                public struct LineIDPair : IEquatable<LineIDPair>
                {
                    public readonly LineID IDA;
                    public readonly LineID IDB;
                    public LineIDPair(LineID a, LineID b)
                    {
                        this.IDA = a;
                        this.IDB = b;
                    }

                    public bool Equals(LineIDPair other)
                    {
                        return this.IDA == other.IDA && this.IDB == other.IDB;
                    }

                    public override int GetHashCode()
                    {
                        // Same packing as PolygonIDPair: IDB fills the high bits and the low 16
                        // bits of IDA the low bits.
                        int high = this.IDB.ID;
                        int low = this.IDA.ID & (int)0xffff;
                        int hash = high << 16 | low;
                        return hash;
                    }

                    public override string ToString()
                    {
                        return string.Format("{0} {1}", this.IDA, this.IDB);
                    }
                }

                public class SRoom
                {
                    public double Area;
                }

                /// <summary>
                /// A null operand gives an empty result, which IsBetterWallAlign treats as no
                /// improvement.
                /// </summary>
                public static AlignedScore operator -(AlignedScore afterTotalScore, AlignedScore beforeTotalScore)
                {
                    var answer = new AlignedScore();

                    if (afterTotalScore == null || beforeTotalScore == null)
                    {
                        return answer;
                    }

                    DiffLineScores(answer, afterTotalScore, beforeTotalScore);
                    DiffRoomScore(answer, afterTotalScore, beforeTotalScore);
                    return answer;
                }

                /// <summary>
                /// Walks the union of both key sets. An entry present on only one side counts as 0
                /// with the origin vector on the other side, and entries that did not change are
                /// left out.
                /// </summary>
                private static void DiffLineScores(AlignedScore answer, AlignedScore afterTotalScore, AlignedScore beforeTotalScore)
                {
                    foreach (var pair in new HashSet<AlignedScore.LineIDPair>(beforeTotalScore.LineScores.Keys.Concat(afterTotalScore.LineScores.Keys)))
                    {
                        afterTotalScore.LineScores.TryGetValue(pair, out SLine afterScore);
                        double afterVal = GetScoreValue(afterScore);
                        PointD afterVectorScore = GetVectorValue(afterScore);

                        beforeTotalScore.LineScores.TryGetValue(pair, out SLine beforeScore);
                        double beforeVal = GetScoreValue(beforeScore);
                        PointD beforeVectorScore = GetVectorValue(beforeScore);

                        double diff = afterVal - beforeVal;
                        PointD diffVector = afterVectorScore - beforeVectorScore;

                        if (diff == 0 && diffVector == PointD.Origin)
                        {
                            continue;
                        }

                        // Takes the wall references from the after score when it exists, otherwise
                        // from the before score.
                        GetMainFLines(afterScore, beforeScore, out FLine main, out FLine other);

                        var toAdd = new SLine(main, other);

                        toAdd.Score = diff;
                        toAdd.AverageVector = diffVector;

                        answer.LineScores.Add(pair, toAdd);
                    }
                }

                /// <summary>
                /// Same union and skip-unchanged rule as for lines, applied to room areas.
                /// </summary>
                private static void DiffRoomScore(AlignedScore answer, AlignedScore afterTotalScore, AlignedScore beforeTotalScore)
                {
                    foreach (var pair in new HashSet<PolygonID>(beforeTotalScore.RoomScores.Keys.Concat(afterTotalScore.RoomScores.Keys)))
                    {
                        afterTotalScore.RoomScores.TryGetValue(pair, out SRoom afterScore);
                        double afterVal = GetScoreValue(afterScore);

                        beforeTotalScore.RoomScores.TryGetValue(pair, out SRoom beforeScore);
                        double beforeVal = GetScoreValue(beforeScore);

                        double diff = afterVal - beforeVal;
                        if (diff == 0)
                        {
                            continue;
                        }

                        var toAdd = new SRoom() { Area = diff };

                        answer.RoomScores.Add(pair, toAdd);
                    }
                }

                private static double GetScoreValue(SLine lineScore)
                {
                    if (lineScore == null)
                    {
                        return 0;
                    }
                    return lineScore.Score;
                }

                private static PointD GetVectorValue(SLine lineScore)
                {
                    if (lineScore == null)
                    {
                        return PointD.Origin;
                    }
                    return lineScore.AverageVector;
                }

                private static double GetScoreValue(SRoom roomScore)
                {
                    if (roomScore == null)
                    {
                        return 0;
                    }
                    return roomScore.Area;
                }

                private static void GetMainFLines(SLine a, SLine b, out FLine main, out FLine other)
                {
                    if (a != null)
                    {
                        main = a.FrameLineMain;
                        other = a.FrameLineOther;
                        return;
                    }
                    if (b != null)
                    {
                        main = b.FrameLineMain;
                        other = b.FrameLineOther;
                        return;
                    }

                    main = null;
                    other = null;
                }
            }

            /// <summary>
            /// Result of a merge step. AllReplacements lists which walls replaced which, so doors
            /// can be moved; failed merges leave it null.
            /// </summary>
            public struct MergeSuccessWithData
            {
                public readonly bool Success;
                public List<Replacements> AllReplacements;

                public MergeSuccessWithData(bool success, List<Replacements> data = null)
                {
                    this.Success = success;
                    this.AllReplacements = data;
                }

                /// <summary>
                /// Succeeds only if both operands do. Their replacement lists are concatenated, and
                /// the result stays null only when both are null.
                /// </summary>
                public static MergeSuccessWithData operator &(MergeSuccessWithData a, MergeSuccessWithData b)
                {
                    bool success = a.Success && b.Success;

                    if (a.AllReplacements == null && b.AllReplacements == null)
                    {
                        return new MergeSuccessWithData(success);
                    }
                    var newList = new List<Replacements>();
                    if (a.AllReplacements != null)
                    {
                        newList.AddRange(a.AllReplacements);
                    }
                    if (b.AllReplacements != null)
                    {
                        newList.AddRange(b.AllReplacements);
                    }

                    var toUpdate = new List<Replacements>();
                    toUpdate.AddRange(newList);

                    return new MergeSuccessWithData(success, toUpdate);
                }

                /// <summary>
                /// Original is the wall that left its room; Destinations are the walls its doors
                /// may move to.
                /// </summary>
                public class Replacements
                {
                    public Replacements(LineID originalWall, params LineID[] destinations)
                    {
                        this.Original = originalWall;
                        this.Destinations.AddRange(destinations);
                    }
                    public LineID Original;
                    public List<LineID> Destinations = new List<LineID>();
                }
            }

            /// <summary>
            /// One wall's measurements against the other wall of a pair: its endpoint projections
            /// onto the other's line, their distances and the overlap length.
            /// </summary>
            public class WallMergeData
            {
                public LineID ID;
                //original length
                public double LengthOriginal;

                //length after projection
                public double LengthProjected;

                //distances from original points to their projections
                public double ProjDistanceP0;
                public double ProjDistanceP1;
                /// <summary>
                /// Lower means the walls are closer relative to how much they overlap. Zero overlap
                /// gives +Infinity, or NaN when the distances are also 0; CompareStuff sorts NaN to
                /// the back.
                /// </summary>
                public double Metric
                {
                    get { return this.AverageProjDistance() / this.ProjectedOverlapLengthMetric(); }
                }

                public double ProjectedOverlapLength;

                public PointD OriginalPoint0;
                public PointD OriginalPoint1;

                public double ProjectedOverlapLengthMetric()
                {
                    return ProjectedOverlapLength;
                }

                public double AverageProjDistance()
                {
                    return (.5 * (this.ProjDistanceP0 + this.ProjDistanceP1));
                }

                /// <summary>
                /// Mean of the two endpoint-to-projection vectors, used as AverageVector in the
                /// alignment score.
                /// </summary>
                public PointD AverageProjVector()
                {
                    var dirB = (this.Data.ProjPoint0 - this.OriginalPoint0);
                    var dirA = (this.Data.ProjPoint1 - this.OriginalPoint1);
                    var dir = (dirB + dirA) * .5;
                    return dir;
                }

                public WallMergeRaw Data = new WallMergeRaw();

                /// <summary>
                /// Projection results; the t values are parameters along the other wall, with 0 and
                /// 1 at its ends.
                /// </summary>
                public class WallMergeRaw
                {
                    public PointD ProjPoint0;
                    public PointD ProjPoint1;
                    public double ProjT0;
                    public double ProjT1;
                    /// <summary>
                    /// The bounds are strict: an endpoint projecting exactly onto an end of the
                    /// other wall does not count as inside.
                    /// </summary>
                    public bool AreTValuesBetween01()
                    {
                        return ProjT0 > 0 && ProjT0 < 1 && ProjT1 > 0 && ProjT1 < 1;
                    }
                }
            }

            public class MergeData2Walls
            {
                public WallMergeData WallA = new WallMergeData();
                public WallMergeData WallB = new WallMergeData();


                public string IDs { get { return $"{WallA.ID} {WallB.ID}  Metric: {Metric()}"; } }

                /// <summary>
                /// Sorts ascending by Metric with NaN at the back, so MergeWalls tries the
                /// closest-fitting pair first.
                /// </summary>
                public static int CompareStuff(MergeData2Walls a, MergeData2Walls b)
                {
                    if (double.IsNaN(a.Metric()))
                    {
                        return 1;
                    }
                    if (double.IsNaN(b.Metric()))
                    {
                        return -1;
                    }
                    return (a.Metric()).CompareTo(b.Metric()); //less then to the front
                }

                /// <summary>
                /// Sum of both walls' distance-over-overlap ratios; MergeWalls stops merging once
                /// the best sum is above 0.1.
                /// </summary>
                public double Metric()
                {
                    return (this.WallA.Metric + this.WallB.Metric);
                }

                /// <summary>
                /// Example: A0 projecting inside B and B0 inside A gives 1 | 4 = 5, one of the
                /// partial-overlap codes Merge2Walls accepts.
                /// </summary>
                public int GetProjectionWallsBitweenCombosBitField()
                {
                    return 0
                        | (IsBetween(this.WallA.Data.ProjT0, 0, 1) ? 1 : 0)
                        | (IsBetween(this.WallA.Data.ProjT1, 0, 1) ? 2 : 0)
                        | (IsBetween(this.WallB.Data.ProjT0, 0, 1) ? 4 : 0)
                        | (IsBetween(this.WallB.Data.ProjT1, 0, 1) ? 8 : 0);
                }
                private bool IsBetween(double t, double min, double max)
                {
                    return t > min && t < max;
                }

                public override string ToString()
                {
                    return this.IDs;
                }
            }

            /// <summary>
            /// MissingWall and Window come from the JSON type strings; any other type is a Door.
            /// </summary>
            public enum FDoorType
            {
                Door, MissingWall, Window
            }
        }
    }
}
