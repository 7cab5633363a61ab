/*
 * Builds an editable floor-plan graph (a Frame) from JSON room data and reshapes it so it can be
 * imported as a sketch. DataClass is deserialized from JSON and converted into the Frame's
 * dictionaries of points, lines (walls), polygons (rooms), doors and images, with coordinates
 * multiplied by 5000. TryPrepareFrameForSketchImport then runs the optional phases on that same
 * Frame in a fixed order: thicken walls, align walls by moving rooms and then single walls, and
 * merge walls, verifying after each step. The alignment phases share the AlignData structures,
 * which collect proposed endpoint offsets per point and resolve them into one move per room or per
 * wall. The Frame methods here are the editing primitives those phases use, such as adding
 * elements, moving rooms and lines, rewriting point IDs and removing orphans, plus a separate
 * routine that pushes crowded rooms apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using System.Diagnostics;
using Newtonsoft.Json;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    public partial class InteriorSensing
    {
        /// <summary>
        /// Runs the preparation pipeline on the frame in place and returns true only if every check
        /// passes. On failure the frame is left in whatever state the last phase produced, and the
        /// reason text is filled only when verbose is set. The three bool flags only switch phases
        /// on or off; the alignment check after the align phase and the integrity and overlap
        /// checks at the end run whatever the flags are. The dumps flag only adds debug output and
        /// score snapshots and does not change the result.
        /// </summary>
        public static SuccessOrWhyNot TryPrepareFrameForSketchImport(Frame frame, Params options ,
            bool wallExpand, bool wallAlignPhase, bool mergePhase, bool asserts = false, bool verbose = false, bool dumps = false)
        {
            // A null frame gives a failed result, with an empty reason unless verbose is set.
            if(frame == null)
            {
                return new SuccessOrWhyNot(verbose ? "Frame null in TestFrame" : "");
            }

            // VerifyFrameIntegrity can also change the frame: it reverses clockwise polygons, and
            // when the Params options say so it deletes unused points and lines. So even this
            // first check may modify the input.
            var integrityCheck = frame.VerifyFrameIntegrity(options);

            if (integrityCheck.Errors.Count > 0)
            {
                return HandleErrorMessage("Integrity error to start with in TestFrame:", integrityCheck.Errors, asserts, verbose);
            }

            if (dumps)
            {
                var dbgString = "Walls = [\n" + frame.DumpWalls() + "]\n";
                Debug.WriteLine(dbgString);
            }

            // Expansion moves every outer wall outwards by half of Params.WallThickness and then
            // re-snaps the doors. Points change position, so integrity is checked again before
            // anything relies on the new geometry.
            if (wallExpand)
            {
                //Step 1. Expand Wall Rooms
                frame.ExpandRoomsForWallWidth(options);
                var integrity_after_wall_expand = frame.VerifyFrameIntegrity(options);
                if (integrity_after_wall_expand.Errors.Count > 0)
                {
                    return HandleErrorMessage("Integrity error after wall expand in TestFrame:",
                        integrity_after_wall_expand.Errors, asserts, verbose);
                }
            }

            if (dumps)
            {
                var dbgString = "Walls = [\n" + frame.DumpWalls() + "]\n";
                Debug.WriteLine(dbgString);
            }

            if (dumps)
            {
                frame.VerifyWallsAligned(options);
            }

            // The alignment score is only computed for debug dumps; otherwise both snapshots stay
            // null, and AlignedScore's minus operator returns an empty score for null operands.
            var alignmentScore_before = dumps ? frame.GetAlignmentScore(options) : null;

            // AlignWalls keeps trying room moves and then single-wall moves until none improves
            // the alignment score. Each kept move changes shared points, so integrity is checked
            // again afterwards.
            if (wallAlignPhase)
            {
                frame.AlignWalls(options);
                var integrity_after_align = frame.VerifyFrameIntegrity(options);
                if (integrity_after_align.Errors.Count > 0)
                {
                    return HandleErrorMessage("Integrity error after align in TestFrame:",
                        integrity_after_align.Errors, asserts, verbose);
                }
            }

            var alignmentScore_after = dumps ? frame.GetAlignmentScore(options) : null;

            if (dumps)
            {
                var alignmentScore_diff = alignmentScore_after - alignmentScore_before;
            }

            if (dumps)
            {
                var dbgString = "Walls = [\n" + frame.DumpWalls() + "]\n";
                Debug.WriteLine(dbgString);
            }

            // Runs even when the align phase is skipped. Any pair of nearby, non-neighbouring
            // walls whose projections overlap, but whose closest endpoints are farther apart than
            // AllowedMergeableDistance, fails the whole preparation here.
            var verifyCheck = frame.VerifyWallsAligned(options);
            if (verifyCheck.Errors.Count > 0)
            {
                return HandleErrorMessage("Alignment errors in TestFrame:",
                    verifyCheck.Errors, asserts, verbose);
            }

            // Merging repeatedly combines the best-scoring pair of near-coincident walls, moves
            // doors to the replacement walls, merges points within PointEqualityEpsilon and drops
            // walls that have collapsed.
            if (mergePhase)
            {
                //Step 3. Merge Walls
                frame.MergeWalls(options);
            }
            if (dumps)
            {
                var dbgString = "Walls = [\n" + frame.DumpWalls() + "]\n";
                Debug.WriteLine(dbgString);
            }
            // This integrity check runs whether or not merging happened, so a frame prepared with
            // every phase off is still fully verified here.
            var integrity_after_merge = frame.VerifyFrameIntegrity(options);
            if (integrity_after_merge.Errors.Count > 0)
            {
                return HandleErrorMessage("Integrity error after merge in TestFrame:",
                    integrity_after_merge.Errors, asserts, verbose);
            }

            // Fails on non-neighbouring walls that come within WallThickness of each other, on
            // self-intersecting rooms and on pairs of intersecting rooms.
            var overlap_check = frame.CheckForOverlapingWalls(options);

            if (overlap_check.Errors.Count > 0)
            {
                return HandleErrorMessage("Overlap errors after merge in Testframe:",
                    overlap_check.Errors, asserts, verbose);
            }

            return new SuccessOrWhyNot(true);
        }

        /// <summary>
        /// Joins the error strings under the message, one per line. Callers only reach this with a
        /// non-empty error list, which Aggregate needs when it is called without a seed. When
        /// verbose is off the reason is an empty string.
        /// </summary>
        private static SuccessOrWhyNot HandleErrorMessage(string message, List<string> errors, bool asserts, bool verbose)
        {
            return new SuccessOrWhyNot(verbose ? message + "\n" + errors.Aggregate((a, b) => a + "\n" + b) : "");
        }


        /// <summary>
        /// Result type whose implicit bool conversion lets callers write if (result); the string
        /// constructor always means failure.
        /// </summary>
        public struct SuccessOrWhyNot
        {
            bool Success;
            string WhyNot;
            public SuccessOrWhyNot(bool success)
            {
                this.Success = success;
                this.WhyNot = "";
            }

            public SuccessOrWhyNot(string whyNot)
            {
                this.Success = false;
                this.WhyNot = whyNot;
            }

            public static implicit operator bool(SuccessOrWhyNot input)
            {
                return input.Success;
            }
        }

        /// <summary>
        /// Tuning values shared by every phase. The distances are in the same units as frame
        /// coordinates, which are the JSON values multiplied by 5000.
        /// </summary>
        public class Params
        {
            public bool Verify_CheckPointsTooClose;
            /// <summary>
            /// Has no initializer, so it is 0 unless set; MergeDoorsIfNeededInnerLoop compares door
            /// heights against it to decide whether a door's height is still the default.
            /// </summary>
            public double defaultDoorHeight;

            /// <summary>
            /// Worked example with the defaults: 508 * 0.5 + 254 = 508. CleanupDoor keeps each door
            /// end at least this far from the ends of its wall.
            /// </summary>
            public double DoorEndPointAllowedDistance
            {
                get
                {
                    return this.WallThickness * 0.5 + this.DoorEndPointAllowedDistanceExtra;
                }
            }

            /// <summary>
            /// Points are treated as the same when they are this close: MergePoints joins them, and
            /// the optional too-close check reports them as errors.
            /// </summary>
            public double PointEqualityEpsilon = 127;
            /// <summary>
            /// When false, integrity checking logs unused points and deletes them instead of
            /// reporting an error; ErrorOnUnusedLines does the same for lines that belong to no
            /// polygon.
            /// </summary>
            public bool ErrorOnUnusedPoint = true;
            public bool ErrorOnUnusedLines = true;
            /// <summary>
            /// ExpandRoomWalls leaves a point where the two wall normals have a cosine at or below
            /// this value. The miter factor 1/(1+cos) grows without bound as cos nears -1; cos =
            /// -0.999 already gives a factor of 1000.
            /// </summary>
            public double WallBackFoldCosLimit = -0.999;
            public double WallThickness = 508;
            /// <summary>
            /// Used both as the width of the box that decides whether two walls are near each other
            /// and as the largest endpoint-to-projection distance that still gives an alignment
            /// contribution.
            /// </summary>
            public double WallDistanceMaxForAligning = 1524;
            /// <summary>
            /// The overlap of two walls' projections must reach this length in both directions
            /// before they count for alignment or verification; VerifyWallsAligned also uses it as
            /// the largest allowed endpoint gap.
            /// </summary>
            public double AllowedMergeableDistance = 1;
            public double DoorEndPointAllowedDistanceExtra = 254;
            /// <summary>
            /// Upper bound on the passes made by ExpandIterative, which otherwise stops as soon as
            /// no rooms are within 1.5 wall thicknesses of each other.
            /// </summary>
            public int SeperateRoomsFallBackIterationMax = 500;
        }

        /// <summary>
        /// This class is expected to be deserialized from a json file.  It contains a list of 
        /// room then nested wall points per room
        /// </summary>
        public class DataClass
        {
            /// <summary>
            /// Filled by Json.NET. Lists that are absent from the JSON stay null. GetRoomWireFrame
            /// iterates points, walls, rooms and each room's doors without null checks, so those
            /// must be present; room images are the only list it checks.
            /// </summary>
            public List<Wall> walls;
            public List<Room> rooms;
            public List<Point> points;
            public List<Exterior> exteriors;

            /// <summary>
            /// Output is each room's index followed by that room's own point dump, with no
            /// separator between rooms.
            /// </summary>
            public string DumpPoints()
            {
                string answer = "";
                for (int i = 0; i < rooms.Count; i++)
                {
                    answer += i.ToString();
                    answer += rooms[i].DumpPoints();
                }
                return answer;
            }

            public string DumpWalls()
            {
                string answer = "";

                // Each wall is dumped from the raw JSON coordinates, not from the frame's scaled
                // geometry.
                for(int i = 0; i < walls.Count; i++)
                {
                    answer += walls[i].DumpPoints() + "\n";
                }

                return answer;
            }

            public string DumpDoors()
            {
                string answer = "";

                foreach(var room in this.rooms)
                {
                    foreach(var door in room.doors)
                    {
                        answer += door.DumpPoints() + "\n";
                    }
                }

                return answer;
            }

            public static DataClass GetFromJSON(string json)
            {
                // NullValueHandling.Ignore leaves a field at its initial value when the JSON holds
                // an explicit null for it.
                var settings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
                return JsonConvert.DeserializeObject<DataClass>(json, settings);
            }

            /// <summary>
            /// Order matters: points must exist before lines refer to their IDs, lines before
            /// polygons list them, and wall geometry before doors are snapped onto it. Images come
            /// last. Point IDs arrive as strings and int.Parse throws on anything that is not an
            /// integer.
            /// </summary>
            public Frame GetRoomWireFrame()
            {
                var dimDefs = DimDefs.GetDimDef(false);
                Frame frame = new Frame();

                foreach (var point in points)
                {
                    int id = int.Parse(point.id);

                    // Only X and Y are kept for frame points, each multiplied by 5000; for example
                    // x = 0.5 becomes 2500. Z is dropped.
                    double x = point.x * 5000.0;
                    double y = point.y * 5000.0;

                    frame.AddPoint(id, x, y);
                }

                foreach (var wall in walls)
                {
                    // Walls are connected by the IDs of their line endpoints. The coordinates
                    // stored on wall.line are not used here; geometry comes only from the points
                    // list.
                    frame.AddLine(wall.id, int.Parse(wall.line.p0.id), int.Parse(wall.line.p1.id));
                }

                foreach (var r in rooms)
                {
                    var polyFrame = frame.AddPolygon(r.number);
                    polyFrame.Name = r.name;
                    polyFrame.CeilingHeight = r.ceilingHeight;
                    // The order of the room's wallIDs becomes the polygon's line order, which has
                    // to walk a closed loop for GetPointIdListFromLines to build the room outline.
                    polyFrame.Lines.AddRange(r.wallIDs.Select(x => new Frame.LineID(x)));
                }

                foreach(var room in rooms)
                {
                    foreach (var door in room.doors)
                    {
                        // Doors without a wall ID are dropped. A wall ID that is absent from
                        // frame.Lines makes the indexer below throw.
                        if(door.wallID.HasValue)
                        {
                            var wallLineSeg = frame.Lines[door.wallID.Value].GetSketchLineSeg(frame);
                            var doorP0 = new PointD(door.line.p0.x * 5000.0, door.line.p0.y * 5000.0, door.line.p0.z * 5000.0);
                            var doorP1 = new PointD(door.line.p1.x * 5000.0, door.line.p1.y * 5000.0, door.line.p1.z * 5000.0);

                            // Each door endpoint is snapped onto its wall as a parameter t along
                            // the wall in XY. SetTs then orders the two values so that T0 <= T1,
                            // whichever end the JSON lists first.
                            double t0 = wallLineSeg.SnapPointXY(doorP0, out _);
                            double t1 = wallLineSeg.SnapPointXY(doorP1, out _);
                            Frame.FDoor finalDoor = new Frame.FDoor(door.id);
                            finalDoor.SetTs(t0, t1);
                            // Length is the horizontal distance between the scaled endpoints and
                            // Height is their vertical difference; for a door line from z 0 to z
                            // 0.4, Height is 0.4 * 5000 = 2000.
                            finalDoor.Length = (doorP1 - doorP0).MagnitudeXY;
                            finalDoor.Height = Math.Abs(doorP1.Z - doorP0.Z);
                            finalDoor.WallID = door.wallID.Value;
                            finalDoor.DoorType = door.GetDoorType();
                            // With a non-zero floor elevation, the base is the lower door Z
                            // relative to the floor. Example: endpoint Z values 0.3 and 0.7 with
                            // elevation 0.1 give 1500 - 500 = 1000. With zero elevation, windows
                            // get the DimDefs default base and other openings sit at 0.
                            if(room.floorElevation != 0)
                            {
                                finalDoor.BaseHeight = Math.Min(doorP0.Z, doorP1.Z) - room.floorElevation * 5000.0;
                            }
                            else
                            {
                                if(finalDoor.DoorType == Frame.FDoorType.Window)
                                {
                                    finalDoor.BaseHeight = dimDefs.DefaultWindowBase;
                                }
                                else
                                {
                                    finalDoor.BaseHeight = 0;
                                }
                            }

                            // Keyed by door ID, so a later door with the same ID replaces an
                            // earlier one.
                            frame.Doors[finalDoor.ID] = finalDoor;
                        }
                    }
                }

                foreach(var room in rooms)
                {
                    if(room.images != null)
                    {
                        foreach(var imageLog in room.images)
                        {
                            // Images are keyed by name, so a repeated name replaces the earlier
                            // image. Position is scaled by 5000 like the geometry, but Euler
                            // angles are copied unscaled.
                            var image = frame.AddNewImage(imageLog.imageName);
                            image.ImageName = imageLog.imageName;
                            image.Orientation = imageLog.orientation;
                            image.RoomNumber = room.number;
                            image.EulerAngles = new PointD(imageLog.eulerAngles.x, imageLog.eulerAngles.y, imageLog.eulerAngles.z);
                            double x = imageLog.position.x * 5000.0;
                            double y = imageLog.position.y * 5000.0;
                            double z = imageLog.position.z * 5000.0;
                            image.Position = new PointD(x, y, z);
                        }
                    }
                }

                return frame;
            }

#pragma warning disable CS0649, CS0169
            /// <summary>
            /// A wall surface given as a 3D polygon in JSON units, together with the openings that
            /// JSON lists on it.
            /// </summary>
            public class ExteriorSurface
            {
                public Polygon polygon;
                public List<Door> openings;

                public Sketch.Sys.Polygon GetSketchPolygon()
                {
                    return this.polygon.GetSketchPolygon();
                }

                /// <summary>
                /// Finds the surface's longest XY edge, then picks the points that lie farthest
                /// back and farthest forward along that edge's direction. The earlier one gets the
                /// lowest Z of the polygon and the later one the highest Z. Returns false, with
                /// both outputs at the origin, for an empty polygon.
                /// </summary>
                public bool GetBottomPoints(out PointD lowPoint, out PointD hiPoint)
                {
                    hiPoint = lowPoint = PointD.Origin;

                    var thePoly = this.GetSketchPolygon();

                    bool answer = false;

                    if (thePoly.Count > 0)
                    {
                        double minZ = thePoly[0].Z;
                        double maxZ = thePoly[0].Z;

                        var prevPoint = thePoly[0];
                        var longestEdge = thePoly[0];
                        var longestVectorXY = PointD.Origin;
                        double longestEdgeLenXY = 0;

                        // Edges run from each point back to the one before it. The first step
                        // compares point 0 with itself, giving length 0, and the edge from the
                        // last point back to the first is not visited. longestEdge records the end
                        // point of the longest edge, and that point becomes the origin of the
                        // projections below.
                        foreach (var point in thePoly)
                        {
                            minZ = Math.Min(minZ, point.Z);
                            maxZ = Math.Max(maxZ, point.Z);

                            var dir = prevPoint - point;
                            var len = dir.MagnitudeXY;
                            if(len > longestEdgeLenXY)
                            {
                                longestEdgeLenXY = len;
                                longestVectorXY = prevPoint - point;
                                longestEdge = point;
                            }

                            prevPoint = point;
                        }

                        int min_index = -1;
                        int max_index = -1;
                        // Because the starting values are the extremes of double, index 0 always
                        // sets both min_index and max_index. If every point coincides in XY, all
                        // dot products are 0 and both indices stay at 0.
                        double min_dot = double.MaxValue;
                        double max_dot = double.MinValue;

                        var longestDir = longestVectorXY.ProjectXY();

                        for (int i = 0; i < thePoly.Count(); i++)
                        {
                            // Dot products are not normalized, but only their order matters for
                            // picking the two extreme points.
                            PointD dir = thePoly[i] - longestEdge;

                            double dot = longestDir.DotProduct(dir);

                            if (min_dot > dot)
                            {
                                min_dot = dot;
                                min_index = i;
                            }

                            if (max_dot < dot)
                            {
                                max_dot = dot;
                                max_index = i;
                            }
                        }
                        var hiXY = thePoly[max_index];
                        // SetZ keeps the chosen point's XY position and replaces its height with
                        // the polygon's overall maximum or minimum Z.
                        hiPoint = hiXY.SetZ(maxZ);

                        var lowXY = thePoly[min_index];
                        lowPoint = lowXY.SetZ(minZ);


                        answer = true;
                    }
                    return answer;
                }
            }
#pragma warning restore CS0649, CS0169

#pragma warning disable CS0649  //fields never assigned to
            /// <summary>
            /// A room as read from JSON. wallIDs and doors feed the Frame, while wallPoints is only
            /// used by DumpPoints.
            /// </summary>
            public class Room
            {
                public List<Point> wallPoints;
                public List<int> wallIDs;
                public int number;
                public string name;
                public List<Door> doors;
                public List<ImageLog> images;
                public double ceilingHeight;
                public double floorElevation;

                /// <summary>
                /// The first point is prefixed with " = [ ", later points are tab-indented, and the
                /// last one closes the bracket; each point ends with a CRLF.
                /// </summary>
                public string DumpPoints()
                {
                    string answer = "";
                    string first = $" = [ ";
                    for (int i = 0; i < wallPoints.Count; i++)
                    {
                        string dbg = wallPoints[i].LeanDump() + ";";
                        if (i == 0)
                        {
                            dbg = first + dbg;
                        }
                        else
                        {
                            dbg = "\t" + dbg;
                            if (i == this.wallPoints.Count - 1)
                            {
                                dbg += " ]";
                            }
                        }
                        answer += dbg + "\r\n";
                    }
                    return answer;
                }

            }
#pragma warning restore CS0649

            public class Wall
            {
                public int id;
                public Line line;

                public string DumpPoints()
                {
                    return $"wall{this.id} = {line.DumpPoints()}";
                }
            }

            /// <summary>
            /// An opening from JSON. Its line holds the two opposite corners in 3D, and wallID
            /// names the wall it is snapped to.
            /// </summary>
            public class Door
            {
                public Line line;
                public int id;
                public int? wallID;
                public string type;

                /// <summary>
                /// Only the exact strings "missingWall" and "window" are recognized; any other
                /// value, including null, gives a plain door.
                /// </summary>
                public Frame.FDoorType GetDoorType()
                {
                    switch(this.type)
                    {
                        case "missingWall":
                            return Frame.FDoorType.MissingWall;
                        case "window":
                            return Frame.FDoorType.Window;
                        default:
                            return Frame.FDoorType.Door;
                    }
                }

                /// <summary>
                /// Builds four corner points from the two line endpoints scaled by 5000: the lower
                /// endpoint, the lower endpoint raised by the height, the upper endpoint, and the
                /// upper endpoint lowered by the height. Example: with Z 0 and 2 the corners are at
                /// heights 0, 10000, 10000 and 0. With equal Z the height is 0 and the points
                /// coincide in pairs.
                /// </summary>
                public Sketch.Sys.Polygon getSketchPolygon()
                {
                    PointD p0 = new PointD(line.p0.x, line.p0.y, line.p0.z) * 5000;
                    PointD p1 = new PointD(line.p1.x, line.p1.y, line.p1.z) * 5000;
                    double height = Math.Abs(p0.Z - p1.Z);
                    var answer = new Sketch.Sys.Polygon();
                    if (p0.Z < p1.Z)
                    {
                        PointD a = p0;
                        PointD b = p0.AddZ(height);
                        PointD c = p1;
                        PointD d = p1.AddZ(-height);
                        answer.AddPoint(a);
                        answer.AddPoint(b);
                        answer.AddPoint(c);
                        answer.AddPoint(d);
                    }
                    else
                    {
                        PointD a = p1;
                        PointD b = p1.AddZ(height);
                        PointD c = p0;
                        PointD d = p0.AddZ(-height);
                        answer.AddPoint(a);
                        answer.AddPoint(b);
                        answer.AddPoint(c);
                        answer.AddPoint(d);
                    }
                    return answer;
                }

                /// <summary>
                /// Same longest-edge and extreme-projection procedure as
                /// ExteriorSurface.GetBottomPoints, applied to the four corners built by
                /// getSketchPolygon.
                /// </summary>
                public bool GetBottomPoints(out PointD lowPoint, out PointD hiPoint)
                {
                    hiPoint = lowPoint = PointD.Origin;

                    var thePoly = this.getSketchPolygon();

                    bool answer = false;

                    if (thePoly.Count > 0)
                    {
                        double minZ = thePoly[0].Z;
                        double maxZ = thePoly[0].Z;

                        var prevPoint = thePoly[0];
                        var longestEdge = thePoly[0];
                        var longestVectorXY = PointD.Origin;
                        double longestEdgeLenXY = 0;

                        foreach (var point in thePoly)
                        {
                            minZ = Math.Min(minZ, point.Z);
                            maxZ = Math.Max(maxZ, point.Z);

                            var dir = prevPoint - point;
                            var len = dir.MagnitudeXY;
                            if (len > longestEdgeLenXY)
                            {
                                longestEdgeLenXY = len;
                                longestVectorXY = prevPoint - point;
                                longestEdge = point;
                            }

                            prevPoint = point;
                        }

                        int min_index = -1;
                        int max_index = -1;
                        double min_dot = double.MaxValue;
                        double max_dot = double.MinValue;

                        var longestDir = longestVectorXY.ProjectXY();

                        for (int i = 0; i < thePoly.Count(); i++)
                        {
                            PointD dir = thePoly[i] - longestEdge;

                            double dot = longestDir.DotProduct(dir);

                            if (min_dot > dot)
                            {
                                min_dot = dot;
                                min_index = i;
                            }

                            if (max_dot < dot)
                            {
                                max_dot = dot;
                                max_index = i;
                            }
                        }
                        var hiXY = thePoly[max_index];
                        hiPoint = hiXY.SetZ(maxZ);

                        var lowXY = thePoly[min_index];
                        lowPoint = lowXY.SetZ(minZ);


                        answer = true;
                    }
                    return answer;
                }

                public string DumpPoints()
                {
                    return $"door{this.id} = {line.DumpPoints()}";
                }
            }

            public class Line
            {
                public Point p0;
                public Point p1;

                public string DumpPoints()
                {
                    // Writes the raw JSON coordinates of both endpoints, separated by semicolons.
                    return $"[ {this.p0.LeanDump()}; {this.p1.LeanDump()}; ]";
                }
            }

#pragma warning disable CS0649
            public class Polygon
            {
                public List<Point> points;

                /// <summary>
                /// Unlike the frame's points, all three coordinates are scaled by 5000 and Z is
                /// kept.
                /// </summary>
                public Sketch.Sys.Polygon GetSketchPolygon()
                {
                    var answer = new Sketch.Sys.Polygon();
                    foreach (var point in this.points)
                    {
                        answer.AddPoint(new PointD(point.x, point.y, point.z) * 5000);
                    }
                    return answer;
                }
            }
#pragma warning restore CS0649

            /// <summary>
            /// JSON point. The id is a string that GetRoomWireFrame parses as an integer;
            /// coordinates are in JSON units before the 5000 factor.
            /// </summary>
            public class Point
            {
                public string id;
                public double x;
                public double y;
                public double z;

                public string LeanDump()
                {
                    return $"{this.x} {this.y} {this.z}";
                }
            }

            public class Exterior
            {
                public List<ExteriorSurface> exteriorSurfaces;
            }

#pragma warning disable CS0649, CS0169
            /// <summary>
            /// Camera image record. position is scaled into frame units when imported; eulerAngles
            /// is reused as a plain XYZ triple.
            /// </summary>
            public class ImageLog
            {
                public string imageName;
                public Point position;
                public string orientation;
                public Point eulerAngles;
            }
#pragma warning restore CS0649, CS0169
        }

        public partial class Frame : IDumpableObject
        {
            /// <summary>
            /// Adds the point, or replaces an existing point with the same ID.
            /// </summary>
            public void AddPoint (int id, double x, double y)
            {
                PointID pointID = new PointID(id);
                this.Points[pointID] = new FPoint(pointID, x, y);
            }

            /// <summary>
            /// Adds the line, or replaces an existing line with the same ID. The int endpoints turn
            /// into PointIDs through PointID's implicit conversion, and the points they name are
            /// not checked here.
            /// </summary>
            public void AddLine(int id, int p0, int p1)
            {
                LineID lineid = new LineID(id);
                this.Lines[lineid] = new FLine(lineid, p0, p1);
            }

            /// <summary>
            /// Stores the new line under a fresh ID one higher than the current largest. It is not
            /// added to any polygon; callers must insert it or it is removed later as an orphan.
            /// </summary>
            public FLine AddNewLine(PointID p0, PointID p1)
            {
                LineID newID = this.GetUnusedLineID();
                FLine line = new FLine(newID, p0, p1);
                this.Lines[newID] = line;
                return line;
            }

            private LineID GetUnusedLineID()
            {
                // DefaultIfEmpty supplies default(LineID), whose ID is 0, so an empty frame gives
                // ID 1. Keys {3, 7} give 8. Gaps left by removed lines are not reused. Max relies
                // on LineID implementing IComparable.
                var answer = this.Lines.Keys.DefaultIfEmpty().Max().ID;
                answer += 1;
                return answer;
            }

            /// <summary>
            /// Creates an empty polygon, or replaces an existing one with the same ID. The caller
            /// fills Lines afterwards.
            /// </summary>
            public FPolygon AddPolygon(int id)
            {
                PolygonID polygonID = new PolygonID(id);
                var poly = new FPolygon(polygonID);
                this.Polygons[polygonID] = poly;
                return poly;
            }

            /// <summary>
            /// Keyed by name, so adding an image whose name already exists drops the old entry.
            /// </summary>
            public FImage AddNewImage(string imageName)
            {
                ImageID imageID = new ImageID(imageName);
                var newImage = new FImage(imageID);
                this.Images[imageID] = newImage;
                return newImage;
            }
            
            public override string ToString()
            {
                return $"Points: {this.Points.Count} Lines: {this.Lines.Count} Polygons: {this.Polygons.Count}";
            }

            /// <summary>
            /// The frame indexer inside GetSketchLineSeg throws if a line refers to a point that
            /// does not exist.
            /// </summary>
            public string DumpWalls()
            {
                string answer = "";

                foreach (var lineKVP in this.Lines)
                {
                    string line_def = $"wall{lineKVP.Key}";
                    var lineSeg = lineKVP.Value.GetSketchLineSeg(this);
                    answer += line_def + lineSeg.DumpPoints() + "\n";
                }

                return answer;
            }

            /// <summary>
            /// Lists each polygon's line IDs with their endpoint IDs, then every point's
            /// coordinates. A polygon line absent from Lines makes the indexer throw.
            /// </summary>
            public string DumpPolygonDefs()
            {
                string answer = "";
                foreach (var polygonKVP in this.Polygons)
                {
                    answer += string.Format("Polygon {0}\n", polygonKVP.Key);
                    var polygon = polygonKVP.Value;
                    foreach (var lineID in polygon.Lines)
                    {
                        var frameLine = this.Lines[lineID];
                        answer += string.Format("\tLine {0}: {1} {2}\n", lineID, frameLine.P0, frameLine.P1);
                    }
                }

                answer += "\n";
                foreach (var pointKVP in this.Points)
                {
                    answer += string.Format("Point {0}:  {1}  {2}\n", pointKVP.Value.ID, pointKVP.Value.X, pointKVP.Value.Y);
                }
                return answer;
            }

            /// <summary>
            /// Linear scan over all lines. The returned FLine objects are the live instances, so
            /// changing them changes the frame.
            /// </summary>
            public List<FLine> GetLinesThatHavePoint(PointID pointID)
            {
                var answer = new List<FLine>();

                foreach (var lineKVP in this.Lines)
                {
                    var P0 = lineKVP.Value.P0;
                    var P1 = lineKVP.Value.P1;
                    if (pointID == P0 || pointID == P1)
                    {
                        answer.Add(lineKVP.Value);
                    }
                }

                return answer;
            }

            /// <summary>
            /// Linear scan. A wall shared by two rooms returns both polygons, which the expand and
            /// merge code use to tell shared walls from outer ones.
            /// </summary>
            public List<FPolygon> GetPolygonsThatHaveLine(LineID lineID)
            {
                var answer = new List<FPolygon>();

                foreach (var polygonKVP in this.Polygons)
                {
                    if (polygonKVP.Value.Lines.Contains(lineID))
                    {
                        answer.Add(polygonKVP.Value);
                    }
                }

                return answer;
            }

            public List<PolygonID> GetPolygonIDsThatHaveLine(LineID lineID)
            {
                var answer = new List<PolygonID>();

                foreach (var polygonKVP in this.Polygons)
                {
                    if (polygonKVP.Value.Lines.Contains(lineID))
                    {
                        answer.Add(polygonKVP.Key);
                    }
                }

                return answer;
            }

            /// <summary>
            /// A snapshot of the geometry: the LineSeg values are not updated when points move
            /// later.
            /// </summary>
            public Dictionary<LineID, LineSeg> GetLineSegsOfAllLines()
            {
                var answer = new Dictionary<LineID, LineSeg>();
                foreach (var lineKVP in this.Lines)
                {
                    LineSeg segment = lineKVP.Value.GetSketchLineSeg(this);
                    answer[lineKVP.Key] = segment;
                }
                return answer;
            }

            /// <summary>
            /// A value is null for any polygon whose lines do not form a closed loop, because
            /// FPolygon.GetSketchPolygon returns null in that case.
            /// </summary>
            public Dictionary<PolygonID, Polygon> GetSketchPolysOfAllPolygons()
            {
                var answer = new Dictionary<PolygonID, Polygon>();
                foreach (var polygonKVP in this.Polygons)
                {
                    Polygon polygonSketch = polygonKVP.Value.GetSketchPolygon(this);
                    answer[polygonKVP.Key] = polygonSketch;
                }

                return answer;
            }

            /// <returns>
            /// side 0 == insideish 
            /// side 1 == outsideish 
            /// side -1 == ERROR. Input bad or outlines not adjacent 
            /// </returns>
            public int GetWallSide(FLine wallFrame, FPolygon roomFrame)
            {
                // Finds the order in which the room's outline visits the wall's endpoints. If P0
                // comes directly before P1 it returns 1; if P1 comes before P0 it returns 0.
                // Example: outline [5, 8, 9]; wall (8, 9) gives 1, wall (9, 8) gives 0, and wall
                // (9, 5) gives 1 because the index wraps from 2 back to 0. Endpoints that are not
                // neighbours in the outline give -1.
                var idPointOrder = roomFrame.GetPointIdListFromLines(this);
                if (idPointOrder == null)
                {
                    return -1;
                }

                int idx0 = idPointOrder.IndexOf(wallFrame.P0);
                int idx1 = idPointOrder.IndexOf(wallFrame.P1);

                if (idx0 < 0 || idx1 < 0)
                {
                    return -1;
                }

                if ((idx0 + 1) % idPointOrder.Count == idx1)
                {
                    return 1;
                }
                else if ((idx1 + 1) % idPointOrder.Count == idx0)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }


            /// <summary>
            /// Linear scan over all doors.
            /// </summary>
            public List<DoorID> GetDoorsOnWall(LineID lineID)
            {
                var answer = new List<DoorID>();

                foreach (var doorKVP in this.Doors)
                {
                    if (doorKVP.Value.WallID == lineID)
                    {
                        answer.Add(doorKVP.Key);
                    }
                }

                return answer;
            }

            /// <summary>
            /// Each element is rebuilt through its own GetFullCopy, so polygon line lists and point
            /// coordinates in the copy can change without affecting the original.
            /// </summary>
            public Frame GetFullCopy()
            {
                var answer = new Frame();

                foreach (var pointKVP in this.Points)
                {
                    answer.Points.Add(pointKVP.Key, pointKVP.Value.GetFullCopy());
                }

                foreach (var lineKVP in this.Lines)
                {
                    answer.Lines.Add(lineKVP.Key, lineKVP.Value.GetFullCopy());
                }

                foreach (var polygonKVP in this.Polygons)
                {
                    answer.Polygons.Add(polygonKVP.Key, polygonKVP.Value.GetFullCopy());
                }

                foreach (var doorKVP in this.Doors)
                {
                    answer.Doors.Add(doorKVP.Key, doorKVP.Value.GetFullCopy());
                }

                foreach (var imageKVP in this.Images)
                {
                    answer.Images.Add(imageKVP.Key, imageKVP.Value.GetFullCopy());
                }

                return answer;
            }

            /// <returns>The number of replacements</returns>
            public int ReplacePointIDInLines(PointID oldId, PointID newId)
            {
                // Every line that uses oldId at either end now uses newId, and each rewritten end
                // counts once. A line (oldId, newId) becomes (newId, newId);
                // CleanupDegenerateWalls removes such lines later.
                int answer = 0;
                foreach (var lineKVP in this.Lines)
                {
                    var line = lineKVP.Value;
                    if (line.P0 == oldId)
                    {
                        line.P0 = newId;
                        answer++;
                    }
                    if (line.P1 == oldId)
                    {
                        line.P1 = newId;
                        answer++;
                    }
                }

                return answer;
            }

            #region Orphans

            /// <summary>
            /// Removes lines first and points second. Points whose only lines were just deleted are
            /// therefore also removed in the same call. Doors are not touched; CleanupOrphanedDoors
            /// handles doors whose wall is gone.
            /// </summary>
            public void RemoveOrphandedStuff()
            {
                HashSet<LineID> linesOrphan = new HashSet<LineID>(this.Lines.Keys);
                HashSet<LineID> linesOfPolys = new HashSet<LineID>();

                foreach (var polygonKVP in this.Polygons)
                {
                    foreach (var lineID in polygonKVP.Value.Lines)
                    {
                        linesOfPolys.Add(lineID);
                    }
                }

                // The IDs to remove are collected into a list before the dictionary is changed.
                foreach (var lineID in linesOrphan.Except(linesOfPolys).ToList())
                {
                    this.Lines.Remove(lineID);
                }

                HashSet<PointID> pointsOrphan = new HashSet<PointID>(this.Points.Keys);
                HashSet<PointID> pointLines = new HashSet<PointID>();

                foreach (var lineKVP in this.Lines)
                {
                    pointLines.Add(lineKVP.Value.P0);
                    pointLines.Add(lineKVP.Value.P1);
                }

                // A point survives only if some remaining line uses it as an endpoint.
                foreach (var pID in pointsOrphan.Except(pointLines).ToList())
                {
                    this.Points.Remove(pID);
                }
            }
            #endregion

            /// <summary>
            /// Shifts every point on the room's outline in XY. Points are shared FPoint objects, so
            /// adjacent rooms that use the same points change shape as well. Images that belong to
            /// the room move by the full 3D amount. If the outline cannot be built, only the images
            /// move. A polygon ID absent from Polygons throws.
            /// </summary>
            public void MovePolygon(PolygonID polyId, PointD amount)
            {
                var pointIds = this.Polygons[polyId].GetPointIdListFromLines(this) ?? new List<PointID>();
                foreach (var pointId in pointIds)
                {
                    var point = this.Points[pointId];
                    point.X += amount.X;
                    point.Y += amount.Y;
                }

                foreach (var imageKVP in this.Images)
                {
                    if (imageKVP.Value.RoomNumber == polyId)
                    {
                        imageKVP.Value.Position += amount;
                    }
                }
            }

            /// <summary>
            /// Moves a wall sideways while keeping it connected. The segment is translated, and
            /// each endpoint then slides to where the translated line meets the single other wall
            /// at that end. Nothing changes when an endpoint has zero or several other walls, or
            /// when either intersection fails. Both intersections are found before either point is
            /// written, so a failure leaves the frame untouched.
            /// </summary>
            public void MoveLine(LineID lineId, PointD amount)
            {
                var line = this.Lines[lineId];
                LineSeg lineSeg = line.GetSketchLineSeg(this);
                var linesAtP0 = this.GetLinesThatHavePoint(line.P0);
                var linesAtP1 = this.GetLinesThatHavePoint(line.P1);
                // The wall itself is in both lists, and removing it leaves only the neighbours
                // that the count test below examines.
                linesAtP0.Remove(line);
                linesAtP1.Remove(line);
                if (linesAtP0.Count != 1 || linesAtP1.Count != 1)
                {
                    return;
                }

                var neighbor0 = linesAtP0[0];
                var neighbor1 = linesAtP1[0];
                // Neighbour segments come from the geometry before the move, so the new endpoints
                // lie on the neighbours' existing lines and those walls keep their direction.
                LineSeg neighborSeg0 = neighbor0.GetSketchLineSeg(this);
                LineSeg neighborSeg1 = neighbor1.GetSketchLineSeg(this);
                var point0 = this.Points[line.P0];
                var point1 = this.Points[line.P1];

                lineSeg = lineSeg.Translate(amount);

                if (!lineSeg.IntersectsXY(neighborSeg0, out PointD newPoint0, false, false))
                {
                    return;
                }
                if (!lineSeg.IntersectsXY(neighborSeg1, out PointD newPoint1, false, false))
                {
                    return;
                }

                point0.SetFromSketchPoint(newPoint0);
                point1.SetFromSketchPoint(newPoint1);
            }

            #region Expand

            /// <summary>
            /// Order matters. Door positions are captured as world-space segments before the walls
            /// move, then snapped back as t values on the moved walls, and finally kept at least
            /// one wall thickness away from each wall end.
            /// </summary>
            public void ExpandRoomsForWallWidth(Params options)
            {
                var doorSegs = GetLineSegsOfDoors(this);
                ExpandRoomWalls(this, options);
                ApplyDoorSegsToCurrentDoors(this, doorSegs);
                AdjustDoorTvaluesForWallThickness(this, options);
            }

            /// <summary>
            /// Converts each door's T0 and T1 on its current wall into two absolute points. A door
            /// whose wall ID is not in Lines makes the indexer throw.
            /// </summary>
            private static Dictionary<DoorID, LineSeg> GetLineSegsOfDoors(Frame frame)
            {
                var answer = new Dictionary<DoorID, LineSeg>();
                foreach (var doorKVP in frame.Doors)
                {
                    var door = doorKVP.Value;
                    LineSeg wallSeg = frame.Lines[door.WallID].GetSketchLineSeg(frame);
                    PointD p0 = wallSeg.GetPointByT(door.T0);
                    PointD p1 = wallSeg.GetPointByT(door.T1);
                    answer[doorKVP.Key] = new LineSeg(p0, p1);
                }
                return answer;
            }

            /// <summary>
            /// All moves are computed from the unmoved geometry and applied afterwards, so the
            /// order in which points are visited does not affect the result. Points with no
            /// contributing wall or with more than two are skipped, as are back-folded corners.
            /// </summary>
            private static void ExpandRoomWalls(Frame frame, Params options)
            {
                var moves = new List<Tuple<FPoint, PointD>>();

                foreach (var pointKVP in frame.Points)
                {
                    var contributors = GetOffsetContributors(frame, pointKVP.Key);
                    if (contributors.Count < 1 || contributors.Count > 2)
                    {
                        continue;
                    }

                    PointD direction;
                    if (contributors.Count == 1)
                    {
                        direction = contributors[0];
                    }
                    else
                    {
                        // The code treats the dot product of the two normals as the cosine of the
                        // angle between them. Dividing (u+v) by (1+cos) gives a miter vector whose
                        // projection onto each unit normal is 1. Example: u=(1,0) and v=(0,1) give
                        // cos 0 and direction (1,1); with the default thickness the point moves by
                        // (254, 254).
                        PointD u = contributors[0];
                        PointD v = contributors[1];
                        double cos = PointD.DotProductXY(u, v);
                        if (cos <= options.WallBackFoldCosLimit)
                        {
                            continue;
                        }
                        double factor = 1.0 / (1.0 + cos);
                        direction = (u + v) * factor;
                    }

                    moves.Add(Tuple.Create(pointKVP.Value, direction));
                }

                // Each point moves by its direction times half the wall thickness, so with unit
                // normals every outer wall shifts outwards by half a thickness.
                double halfThickness = options.WallThickness * 0.5;
                foreach (var move in moves)
                {
                    PointD offset = move.Item2 * halfThickness;
                    var point = move.Item1;
                    point.X += offset.X;
                    point.Y += offset.Y;
                }
            }

            /// <summary>
            /// One normal per wall at the point. Only walls that belong to exactly one room
            /// contribute, so walls shared by two rooms do not push their points. Walls whose side
            /// or room winding cannot be found are skipped.
            /// </summary>
            private static List<PointD> GetOffsetContributors(Frame frame, PointID pointID)
            {
                var answer = new List<PointD>();

                foreach (var line in frame.GetLinesThatHavePoint(pointID))
                {
                    PointD lineVector = line.GetSketchLineSeg(frame).GetVectorXY();
                    var polys = frame.GetPolygonsThatHaveLine(line.ID);
                    if (polys.Count != 1)
                    {
                        continue;
                    }

                    var poly = polys[0];
                    int side = frame.GetWallSide(line, poly);
                    if (side < 0)
                    {
                        continue;
                    }

                    int winding = GetFramePolyWinding(frame, poly);
                    if (winding < 0)
                    {
                        continue;
                    }

                    // Which way the normal is rotated depends on whether the wall's side and the
                    // room's winding agree: +90 when both are 0 or neither is, otherwise -90. For
                    // example, side 1 with winding 0 uses RotateXYMinus90.
                    PointD normal = (side == 0) == (winding == 0) ? lineVector.RotateXY90() : lineVector.RotateXYMinus90();
                    answer.Add(normal);
                }

                return answer;
            }

            /// <returns>0 for positive winding, 1 for negative winding, -1 if undetermined</returns>
            private static int GetFramePolyWinding(Frame frame, FPolygon fpoly)
            {
                // Translates the sign of Polygon.WindingXY into 0 for positive and 1 for negative.
                // A zero winding or an outline that cannot be built gives -1.
                Polygon poly = fpoly.GetSketchPolygon(frame);
                if (poly == null)
                {
                    return -1;
                }

                int winding = poly.WindingXY();
                if (winding > 0)
                {
                    return 0;
                }
                if (winding < 0)
                {
                    return 1;
                }
                return -1;
            }

            /// <summary>
            /// Expects doorSegs to hold every door in the frame, which holds because
            /// GetLineSegsOfDoors built it from this same dictionary just before the walls moved.
            /// Each end is snapped to its t on the moved wall.
            /// </summary>
            private static void ApplyDoorSegsToCurrentDoors(Frame frame, Dictionary<DoorID, LineSeg> doorSegs)
            {
                foreach (var doorKVP in frame.Doors)
                {
                    var door = doorKVP.Value;
                    LineSeg doorSeg = doorSegs[doorKVP.Key];
                    LineSeg wallSeg = frame.Lines[door.WallID].GetSketchLineSeg(frame);
                    double t0 = wallSeg.SnapTXY(doorSeg.P0);
                    double t1 = wallSeg.SnapTXY(doorSeg.P1);
                    door.SetTs(t0, t1);
                }
            }

            /// <summary>
            /// Keeps each door end at least one wall thickness away from either end of its wall.
            /// Example: a wall 5080 long with thickness 508 gives tMin 0.1 and tMax 0.9, so a door
            /// at t 0.05 to 0.5 becomes 0.1 to 0.5.
            /// </summary>
            private static void AdjustDoorTvaluesForWallThickness(Frame frame, Params options)
            {
                foreach (var doorKVP in frame.Doors)
                {
                    LineSeg wallSeg = frame.Lines[doorKVP.Value.WallID].GetSketchLineSeg(frame);
                    double tMin = TvalueBufferForWallThickness(options, wallSeg);
                    double tMax = 1.0 - tMin;
                    double t0 = doorKVP.Value.T0;
                    double t1 = doorKVP.Value.T1;
                    // If the wall is shorter than two thicknesses, tMin is larger than tMax and
                    // Clamp returns tMax; a wall 800 long gives tMin 0.635, and both ends end up
                    // at 0.365.
                    double newT0 = Clamp(t0, tMin, tMax);
                    double newT1 = Clamp(t1, tMin, tMax);
                    doorKVP.Value.SetTs(newT0, newT1);
                }
            }

            private static double TvalueBufferForWallThickness(Params options, LineSeg wallSeg)
            {
                double length = wallSeg.GetLengthXY();
                return options.WallThickness / length;
            }

            /// <summary>
            /// The max is applied last, so when min exceeds max the result is always max.
            /// </summary>
            private static double Clamp(double value, double min, double max)
            {
                return Math.Min(Math.Max(value, min), max);
            }

            #endregion

            /// <summary>
            /// Working data for alignment. Points holds every proposed endpoint offset, keyed by
            /// point ID. Rooms and Walls regroup those offsets and each resolves one move, which
            /// AlignWallsByMovingRooms and AlignWallsByMovingWalls try out.
            /// </summary>
            private class AlignData
            {
                /// <summary>
                /// Creates the point's list on first use, so one point can collect offsets from
                /// several wall pairs.
                /// </summary>
                public void AddEntry(PointID id, APoint input)
                {
                    APoints found;
                    if(!this.Points.TryGetValue(id, out found))
                    {
                        found = new APoints();
                        this.Points.Add(id, found);
                    }

                    found.Add(input);
                }
                public Dictionary<PointID, APoints> Points = new Dictionary<PointID, APoints>();

                public Dictionary<PolygonID, ARoom> Rooms = new Dictionary<PolygonID, ARoom>();

                public Dictionary<LineID, AWall> Walls = new Dictionary<LineID, AWall>();

                /// <summary>
                /// Collects the offsets proposed for the points on one room's outline and turns
                /// them into one move for the whole room.
                /// </summary>
                public class ARoom
                {
                    public PointD AverageMove;
                    public PointD ResolvedMove;

                    /// <summary>
                    /// Plain mean of all contributed offsets, or PointD.Error when there are none.
                    /// </summary>
                    public void CalculateAndStoreAverageMoveFromContributions()
                    {
                        var list = GetApointList(this.Contributions);

                        PointD sum = PointD.Origin;

                        int count = 0;
                        foreach (var kvp in list)
                        {
                            sum += kvp.Data.Offset;
                            count++;
                        }

                        if (count == 0)
                        {
                            this.AverageMove = PointD.Error;
                            return;
                        }

                        this.AverageMove = sum * (1.0 / count);                        
                    }

                    /// <summary>
                    /// Keeps each non-zero offset that is compatible with every other contribution
                    /// of the room, zero ones included, then reduces the kept offsets to one move.
                    /// If nothing is kept, ResolvedMove is PointD.Error and the room is not moved.
                    /// </summary>
                    public void ResolveOverallBestMoveAndStore()
                    {
                        var list = GetApointList(this.Contributions);

                        var concensus = new List<PointIDAPoint>();

                        for (int i = 0; i < list.Count; i++)
                        {
                            var apoint = list[i];
                            if (apoint.Data.Offset.IsZero())
                            {
                                continue;
                            }
                            bool apointOk = true;
                            for (int j = 0; j < list.Count; j++)
                            {
                                if (i == j)
                                {
                                    continue;
                                }
                                var bpoint = list[j];
                                if (!IsAOkBecauseOfB(apoint, bpoint))
                                {
                                    apointOk = false;
                                    break;
                                }
                            }
                            if(apointOk)
                            {
                                concensus.Add(apoint);
                            }
                        }

                        var combined = GetCombinedDirection(concensus);
                        
                        if (combined.HasValue)
                        {
                            this.ResolvedMove = combined.Value;
                        }
                        else
                        {
                            this.ResolvedMove = PointD.Error;
                        }
                    }

                    /// <summary>
                    /// Rejects a when it points against b, meaning a negative dot product of the
                    /// directions. It also rejects a when b's point already lies on its target wall
                    /// (zero offset) and a is exactly perpendicular to b's wall direction, because
                    /// moving the whole room that way would take b's point off that line.
                    /// </summary>
                    private static bool IsAOkBecauseOfB(PointIDAPoint a, PointIDAPoint b)
                    {
                        if(a.Data.Offset.IsZero())
                        {
                            return true;
                        }

                        PointD normA = a.Data.Offset.NormalizeXY();
                        PointD normB = b.Data.Offset.NormalizeXY();

                        if (PointD.DotProductXY(normA, normB) < 0)
                        {
                            return false;
                        }

                        if (b.Data.Offset.IsZero())
                        {
                            var apoint = b.Data;
                            if (PointD.DotProductXY(normA, apoint.WallsDirection).EQ(0))
                            {
                                return false;
                            }
                        }
                        return true;
                    }

                    /// <summary>
                    /// One offset is used as it is; two are combined by APoint.CombinedDirection;
                    /// more are grouped by direction.
                    /// </summary>
                    public static PointD? GetCombinedDirection(List<PointIDAPoint> oks)
                    {
                        if (oks.Count == 0)
                        {
                            return null;
                        }
                        if (oks.Count == 1)
                        {
                            return oks[0].Data.Offset;
                        }
                        else if (oks.Count == 2)
                        {
                            var one = oks[0].Data;
                            var two = oks[1].Data;

                            if (one == null)
                            {
                                return PointD.Error;
                            }

                            return (one).CombinedDirection(two);
                        }

                        return GetCombineOffsetsMoreThan2(oks);
                    }

                    /// <summary>
                    /// Sorts the offsets into at most two groups of identical direction; a third
                    /// direction or a zero offset gives PointD.Error. Each group keeps its smallest
                    /// offset and the two are added. Example: (0,10), (0,4) and (3,0) give groups
                    /// [(0,10),(0,4)] and [(3,0)], and the result is (0,4) + (3,0) = (3,4).
                    /// </summary>
                    private static PointD? GetCombineOffsetsMoreThan2(List<PointIDAPoint> oks)
                    {
                        PointD dirA = PointD.Error;
                        PointD dirB = PointD.Error;

                        List<PointD> offsetsA = new List<PointD>();
                        List<PointD> offsetsB = new List<PointD>();

                        foreach (var point in oks)
                        {
                            if(!AssignToGroup(point.Data.Offset, ref dirA, ref dirB, offsetsA, offsetsB))
                            {
                                return PointD.Error;
                            }
                        }


                        if (dirA.IsError())
                        {
                            return PointD.Error;
                        }

                        //resolve each directionality
                        var endResultA = ResolveListSameDirections(offsetsA);
                        var endResultB = ResolveListSameDirections(offsetsB);

                        // With only one direction, group B is empty, resolves to PointD.Error, and
                        // group A's result is returned alone.
                        if (endResultB.IsError())
                        {
                            return endResultA;
                        }
                        if(endResultA.IsZero())
                        {
                            return endResultB;
                        }
                        if (endResultB.IsZero())
                        {
                            return endResultA;
                        }

                        return endResultA + endResultB;
                    }

                    /// <summary>
                    /// Offsets are put into a group only when their normalized directions match
                    /// exactly under IsEqualXY; a zero offset is rejected because it has no
                    /// direction.
                    /// </summary>
                    private static bool AssignToGroup(PointD offset, ref PointD dirA, ref PointD dirB,
                        List<PointD> offsetsA, List<PointD> offsetsB)
                    {
                        if(offset.IsZero())
                        {
                            return false;
                        }

                        PointD norm = offset.NormalizeXY();

                        if (dirA.IsError())
                        {
                            dirA = norm;
                            offsetsA.Add(offset);
                        }
                        else if (dirA.IsEqualXY(norm))
                        {
                            offsetsA.Add(offset);
                        }
                        else if (dirB.IsError())
                        {
                            dirB = norm;
                            offsetsB.Add(offset);
                        }
                        else if (dirB.IsEqualXY(norm))
                        {
                            offsetsB.Add(offset);
                        }
                        else
                        {
                            return false;
                        }

                        return true;
                    }

                    /// <summary>
                    /// Takes the shortest offset so that a move never goes past the nearest target.
                    /// An empty list gives PointD.Error; a zero first entry gives the origin.
                    /// </summary>
                    private static PointD ResolveListSameDirections(List<PointD> offsets)
                    {
                        if (offsets.Count < 1)
                        {
                            return PointD.Error;
                        }

                        if(offsets[0].IsZero())
                        {
                            return PointD.Origin;
                        }

                        PointD dir = offsets[0];
                        double small = dir.MagnitudeXY;

                        for (int i = 1; i < offsets.Count; i++)
                        {
                            var doff = offsets[i];
                            double testMag = doff.MagnitudeXY;
                            if (testMag < small)
                            {
                                dir = doff;
                                small = testMag;
                            }
                        }
                        return dir;
                    }

                    /// <summary>
                    /// Flattens the per-point lists into (point ID, offset) pairs, keeping points
                    /// that have several contributions.
                    /// </summary>
                    private static List<PointIDAPoint> GetApointList(Dictionary<PointID, APoints> contributions)
                    {
                        var answer = new List<PointIDAPoint>();
                        foreach (var pointAPointsKVP in contributions)
                        {
                            foreach (var apoint1 in pointAPointsKVP.Value)
                            {
                                answer.Add(new PointIDAPoint { Id = pointAPointsKVP.Key, Data = apoint1 });
                            }
                        }

                        return answer;
                    }

                    public Dictionary<PointID, APoints> Contributions = new Dictionary<PointID, APoints>();


                    public override string ToString()
                    {
                        return $"Contributions: {this.Contributions.Count} | AverageMove: {AverageMove} | ResolvedMove: {ResolvedMove}";
                    }
                }

                /// <summary>
                /// Same resolution as ARoom, but over the offsets proposed for the two endpoints of
                /// a single wall. The result is tried out with MoveLine.
                /// </summary>
                public class AWall
                {
                    public PointD AverageMove;
                    public PointD ResolvedMove;

                    public APoints Contributions = new APoints();

                    public void CalculateAndStoreAverageMoveFromContributions()
                    {
                        PointD sum = PointD.Origin;
                        int count = 0;
                        foreach (var apoint in this.Contributions)
                        {
                            sum += apoint.Offset;
                            count++;
                        }

                        if (count == 0)
                        {
                            this.AverageMove = PointD.Error;
                            return;
                        }

                        this.AverageMove = sum * (1.0 / count);
                    }

                    /// <summary>
                    /// Same consensus filter as ARoom.ResolveOverallBestMoveAndStore: every
                    /// non-zero offset must pass IsAOkBecauseOfB against every other contribution,
                    /// and no survivors means PointD.Error.
                    /// </summary>
                    public void ResolveOverallBestMoveAndStore()
                    {
                        var list = Contributions;

                        var concensus = new List<APoint>();

                        for (int i = 0; i < list.Count; i++)
                        {
                            var apoint = list[i];
                            if (apoint.Offset.IsZero())
                            {
                                continue;
                            }
                            bool apointOk = true;
                            for (int j = 0; j < list.Count; j++)
                            {
                                if (i == j)
                                {
                                    continue;
                                }
                                var bpoint = list[j];
                                if (!IsAOkBecauseOfB(apoint, bpoint))
                                {
                                    apointOk = false;
                                    break;
                                }
                            }
                            if (apointOk)
                            {
                                concensus.Add(apoint);
                            }
                        }

                        var combined = GetCombinedDirection(concensus);

                        if (combined.HasValue)
                        {
                            this.ResolvedMove = combined.Value;
                        }
                        else
                        {
                            this.ResolvedMove = PointD.Error;
                        }
                    }

                    private static bool IsAOkBecauseOfB(APoint a, APoint b)
                    {
                        if (a.Offset.IsZero())
                        {
                            return true;
                        }

                        PointD normA = a.Offset.NormalizeXY();
                        PointD normB = b.Offset.NormalizeXY();

                        if (PointD.DotProductXY(normA, normB) < 0)
                        {
                            return false;
                        }

                        if (b.Offset.IsZero())
                        {
                            APoint apoint = b;
                            if (PointD.DotProductXY(normA, apoint.WallsDirection).EQ(0))
                            {
                                return false;
                            }
                        }
                        return true;
                    }

                    /// <summary>
                    /// Same reduction as ARoom.GetCombinedDirection, applied directly to APoint
                    /// entries.
                    /// </summary>
                    public static PointD? GetCombinedDirection(List<APoint> oks)
                    {
                        if (oks.Count == 0)
                        {
                            return null;
                        }
                        if (oks.Count == 1)
                        {
                            return oks[0].Offset;
                        }
                        else if (oks.Count == 2)
                        {
                            var one = oks[0];
                            var two = oks[1];

                            if (one == null)
                            {
                                return PointD.Error;
                            }

                            return (one).CombinedDirection(two);
                        }

                        return GetCombineOffsetsMoreThan2(oks);
                    }

                    private static PointD? GetCombineOffsetsMoreThan2(List<APoint> oks)
                    {
                        PointD dirA = PointD.Error;
                        PointD dirB = PointD.Error;

                        List<PointD> offsetsA = new List<PointD>();
                        List<PointD> offsetsB = new List<PointD>();

                        foreach (var point in oks)
                        {
                            if (!AssignToGroup(point.Offset, ref dirA, ref dirB, offsetsA, offsetsB))
                            {
                                return PointD.Error;
                            }
                        }


                        if (dirA.IsError())
                        {
                            return PointD.Error;
                        }

                        //resolve each directionality
                        var endResultA = ResolveListSameDirections(offsetsA);
                        var endResultB = ResolveListSameDirections(offsetsB);

                        if (endResultB.IsError())
                        {
                            return endResultA;
                        }
                        if (endResultA.IsZero())
                        {
                            return endResultB;
                        }
                        if (endResultB.IsZero())
                        {
                            return endResultA;
                        }

                        return endResultA + endResultB;
                    }

                    private static bool AssignToGroup(PointD offset, ref PointD dirA, ref PointD dirB,
                        List<PointD> offsetsA, List<PointD> offsetsB)
                    {
                        if (offset.IsZero())
                        {
                            return false;
                        }

                        PointD norm = offset.NormalizeXY();

                        if (dirA.IsError())
                        {
                            dirA = norm;
                            offsetsA.Add(offset);
                        }
                        else if (dirA.IsEqualXY(norm))
                        {
                            offsetsA.Add(offset);
                        }
                        else if (dirB.IsError())
                        {
                            dirB = norm;
                            offsetsB.Add(offset);
                        }
                        else if (dirB.IsEqualXY(norm))
                        {
                            offsetsB.Add(offset);
                        }
                        else
                        {
                            return false;
                        }

                        return true;
                    }

                    private static PointD ResolveListSameDirections(List<PointD> offsets)
                    {
                        if (offsets.Count < 1)
                        {
                            return PointD.Error;
                        }

                        if (offsets[0].IsZero())
                        {
                            return PointD.Origin;
                        }

                        PointD dir = offsets[0];
                        double small = dir.MagnitudeXY;

                        for (int i = 1; i < offsets.Count; i++)
                        {
                            var doff = offsets[i];
                            double testMag = doff.MagnitudeXY;
                            if (testMag < small)
                            {
                                dir = doff;
                                small = testMag;
                            }
                        }
                        return dir;
                    }
                }

                /// <summary>
                /// A point's list of contributed offsets. CombinedDirection reduces the list to one
                /// offset and feeds the debugger display and ToString.
                /// </summary>
                public class APoints : List<APoint>
                {
                    [DebuggerDisplay("ResolvedDirection = {CombinedDirection}")]
                    public PointD? CombinedDirection
                    {
                        get
                        {
                            if (this.Count == 0)
                            {
                                return null;
                            }
                            else if (this.Count == 1)
                            {
                                return this[0].Offset;
                            }
                            else if (this.Count == 2)
                            {
                                var one = this[0];
                                var two = this[1];

                                if (one == null)
                                {
                                    return PointD.Error;
                                }

                                return one.CombinedDirection(two);
                            }
                            else
                            {
                                // With more than two entries, every unordered pair is combined
                                // through APoint.CombinedDirection, any PointD.Error stops the
                                // whole reduction, and the pairwise results are then grouped by
                                // direction.
                                var allWallMoves = new List<PointD>();
                                for (int i = 0; i < this.Count; i++)
                                {
                                    var one = this[i];
                                    if (one == null)
                                    {
                                        return PointD.Error;
                                    }
                                    for (int j = i + 1; j < this.Count; j++)
                                    {
                                        var two = this[j];
                                        var val = one.CombinedDirection(two);
                                        if (val.HasValue)
                                        {
                                            if (val.Value.IsError())
                                            {
                                                return PointD.Error;
                                            }
                                            allWallMoves.Add(val.Value);
                                        }
                                    }
                                }
                                return CombineOffsets(allWallMoves);
                            }
                        }
                    }

                    private static PointD? CombineOffsets(List<PointD> offsets)
                    {
                        PointD dirA = PointD.Error;
                        PointD dirB = PointD.Error;

                        List<PointD> offsetsA = new List<PointD>();
                        List<PointD> offsetsB = new List<PointD>();

                        foreach (var offset in offsets)
                        {
                            if(!AssignToGroup(offset, ref dirA, ref dirB, offsetsA, offsetsB))
                            {
                                return PointD.Error;
                            }
                        }
                        

                        if (dirA.IsError())
                        {
                            return PointD.Error;
                        }

                        //resolve each directionality
                        var endResultA = ResolveListSameDirections(offsetsA);
                        var endResultB = ResolveListSameDirections(offsetsB);

                        if(endResultB.IsError())
                        {
                            return endResultA;
                        }
                        if(endResultA.IsZero())
                        {
                            return endResultB;
                        }
                        if (endResultB.IsZero())
                        {
                            return endResultA;
                        }

                        return endResultA + endResultB;
                    }

                    /// <summary>
                    /// Unlike the ARoom and AWall versions, zero offsets are filed into a group
                    /// whose direction is the origin instead of being rejected.
                    /// </summary>
                    private static bool AssignToGroup(PointD offset, ref PointD dirA, ref PointD dirB,
                        List<PointD> offsetsA, List<PointD> offsetsB)
                    {
                        if (offset.IsZero())
                        {
                            if (dirA.IsError())
                            {
                                dirA = PointD.Origin;
                                offsetsA.Add(offset);
                            }
                            else if (dirA.IsZero())
                            {
                                offsetsA.Add(offset);
                            }
                            else if (dirB.IsError())
                            {
                                dirB = PointD.Origin;
                                offsetsB.Add(offset);
                            }
                            else if (dirB.IsZero())
                            {
                                offsetsB.Add(offset);
                            }
                            else
                            {
                                return false;
                            }
                        }

                        PointD norm = offset.NormalizeXY();

                        if (dirA.IsError())
                        {
                            dirA = norm;
                            offsetsA.Add(offset);
                        }
                        else if (dirA.IsEqualXY(norm))
                        {
                            offsetsA.Add(offset);
                        }
                        else if (dirB.IsError())
                        {
                            dirB = norm;
                            offsetsB.Add(offset);
                        }
                        else if (dirB.IsEqualXY(norm))
                        {
                            offsetsB.Add(offset);
                        }
                        else
                        {
                            return false;
                        }

                        return true;
                    }

                    /// <summary>
                    /// Same rule as the other ResolveListSameDirections versions: the shortest
                    /// offset of the group wins.
                    /// </summary>
                    private static PointD ResolveListSameDirections(List<PointD> offsets)
                    {
                        if (offsets.Count < 1)
                        {
                            return PointD.Error;
                        }

                        if (offsets[0].IsZero())
                        {
                            return PointD.Origin;
                        }

                        PointD dir = offsets[0];
                        double small = dir.MagnitudeXY;

                        for (int i = 1; i < offsets.Count; i++)
                        {
                            var doff = offsets[i];
                            double testMag = doff.MagnitudeXY;
                            if (testMag < small)
                            {
                                dir = doff;
                                small = testMag;
                            }
                        }
                        return dir;
                    }

                    public override string ToString()
                    {
                        return $"ResolvedDirection = {CombinedDirection}";
                    }
                }

                /// <summary>
                /// Represents a FPoint that needs to be moved and why.
                /// </summary>
                public class PointIDAPoint
                {
                    /// <summary>
                    /// Pairs a contributed offset with the ID of the point it belongs to, so a
                    /// room's flattened list still knows each entry's point.
                    /// </summary>
                    public PointID Id;
                    public APoint Data;
                }

                /// <summary>
                /// Offset is the vector from a wall endpoint to its projection on the MoveTowards
                /// wall. OnWall is the wall that owns the endpoint. WallsDirection is the common
                /// normalized direction of the two walls, and WallDirectionDiff is the absolute
                /// cross product of their vectors.
                /// </summary>
                public class APoint
                {
                    public PointD Offset;
                    public LineID OnWall;
                    public LineID MoveTowards;
                    public PointD WallsDirection;
                    public double WallDirectionDiff;

                    public override string ToString()
                    {
                        return $"On: {OnWall}  To: {MoveTowards}  Offset: {Offset}  WallDirection: {WallsDirection}  Diff: {WallDirectionDiff}";
                    }

                    /// <summary>
                    /// Combines two offsets. Two zeros give the origin. One zero is accepted only
                    /// if the other offset runs parallel to the zero point's wall direction. Equal
                    /// directions keep the shorter offset. Different directions are added only if
                    /// each runs parallel to the other's wall direction. Example: (5,0) with the
                    /// other's direction (1,0), and (0,3) with this direction (0,1), give (5,3).
                    /// Anything else gives PointD.Error.
                    /// </summary>
                    public PointD? CombinedDirection(APoint other)
                    {
                        if (other == null)
                        {
                            return PointD.Error;
                        }

                        bool offsetIsZeroMe = this.Offset.IsZero();
                        bool offsetIsZeroOther = other.Offset.IsZero();

                        if (offsetIsZeroMe && offsetIsZeroOther)
                        {
                            return PointD.Origin;
                        }

                        if (offsetIsZeroMe)
                        {
                            if (PointD.CrossProductXY(other.Offset, this.WallsDirection).EQ(0))
                            {
                                return other.Offset;
                            }
                            else
                            {
                                return PointD.Error;
                            }
                        }

                        if (offsetIsZeroOther)
                        {
                            if (PointD.CrossProductXY(this.Offset, other.WallsDirection).EQ(0))
                            {
                                return this.Offset;
                            }
                            else
                            {
                                return PointD.Error;
                            }
                        }

                        PointD dirA = this.Offset.NormalizeXY();
                        PointD dirB = other.Offset.NormalizeXY();

                        if (dirA.IsEqualXY(dirB))
                        {
                            double small_length_me = this.Offset.MagnitudeXY;
                            double small_length_other = other.Offset.MagnitudeXY;
                            return small_length_me < small_length_other ? this.Offset : other.Offset;
                        }

                        PointD answer = PointD.Origin;
                        if (PointD.CrossProductXY(this.Offset, other.WallsDirection).EQ(0))
                        {
                            answer += this.Offset;
                        }
                        else
                        {
                            return PointD.Error;
                        }

                        if (PointD.CrossProductXY(other.Offset, this.WallsDirection).EQ(0))
                        {
                            answer += other.Offset;
                        }
                        else
                        {
                            return PointD.Error;
                        }

                        return answer;
                    }
                }
            }

            /// <summary>
            /// Whole rooms are moved first and single walls afterwards, each phase running until no
            /// move of its kind improves the score.
            /// </summary>
            public void AlignWalls(Params options)
            {
                AlignWallsByMovingRooms(options);
                AlignWallsByMovingWalls(options);
            }

            /// <summary>
            /// Each true result means one room move was kept; the loop has no pass limit and relies
            /// on each kept move lowering the total line score.
            /// </summary>
            private void AlignWallsByMovingRooms(Params options)
            {
                while (true)
                {
                    bool shouldLoop = AlignWallsByMovingRoomsInnerLoop(options);
                    if(!shouldLoop)
                    {
                        break;
                    }
                }
            }

            /// <summary>
            /// Rebuilds the score and the alignment data from the current geometry on every call.
            /// Rooms are tried in dictionary order; the first move that improves the score is kept
            /// and ends the call, and any other move is undone by moving the room back.
            /// </summary>
            private bool AlignWallsByMovingRoomsInnerLoop(Params options)
            {
                var currentScore = this.GetAlignmentScore(options);

                var alignDataRooms = GetAlignDataWithRooms(this, options);
                foreach (var pair in alignDataRooms.Rooms)
                {
                    if (pair.Value.ResolvedMove.IsError())
                    {
                        continue;
                    }

                    this.MovePolygon(pair.Key, pair.Value.ResolvedMove);

                    if (IsBetterWallAlign(this.GetAlignmentScore(options) - currentScore))
                    {
                        return true;
                    }
                    this.MovePolygon(pair.Key, -pair.Value.ResolvedMove);
                }

                return false;
            }

            /// <summary>
            /// Sums the per-pair score changes, which are average projection distances after the
            /// move minus before. The move counts as better when the total decrease is larger than
            /// the total increase. Example: changes -10 and +4 give true; -3 and +4 give false.
            /// Pairs that newly appear or disappear count with 0 on the missing side; room area
            /// changes are ignored.
            /// </summary>
            private static bool IsBetterWallAlign(AlignedScore diff)
            {
                double sumPlus = 0;
                double sumMinus = 0;
                foreach (var lineScore in diff.LineScores)
                {
                    if (lineScore.Value.Score < 0)
                    {
                        sumMinus += lineScore.Value.Score;
                    }
                    if (lineScore.Value.Score > 0)
                    {
                        sumPlus += lineScore.Value.Score;
                    }
                }

                if (sumMinus < -sumPlus)
                {
                    return true;
                }

                return false;
            }


            private void AlignWallsByMovingWalls(Params options)
            {
                while (true)
                {
                    bool shouldLoop = AlignWallsByMovingWallsInnerLoop(options);
                    if (!shouldLoop)
                    {
                        break;
                    }
                }
            }

            /// <summary>
            /// Same try-and-undo search as the room phase, using MoveLine. A move that MoveLine
            /// refuses leaves the score unchanged, so it is rejected, and the reverse call also
            /// does nothing.
            /// </summary>
            private bool AlignWallsByMovingWallsInnerLoop(Params options)
            {
                var currentScore = this.GetAlignmentScore(options);

                var alignDataWalls = GetAlignDataWithWalls(this, options);
                foreach (var pair in alignDataWalls.Walls)
                {
                    if (pair.Value.ResolvedMove.IsError())
                    {
                        continue;
                    }

                    this.MoveLine(pair.Key, pair.Value.ResolvedMove);

                    if (IsBetterWallAlign(this.GetAlignmentScore(options) - currentScore))
                    {
                        return true;
                    }
                    this.MoveLine(pair.Key, -pair.Value.ResolvedMove);
                }

                return false;
            }

            #region Align Data
            /// <summary>
            /// Point offsets are collected from the wall pairs first and then grouped by room.
            /// </summary>
            private static AlignData GetAlignDataWithRooms(Frame frame, Params options)
            {
                var answer = new AlignData();

                GetAlignDataForWalls(frame, options, answer);

                GetAlignDataForRooms(frame, options, answer);
                return answer;
            }

            private static AlignData GetAlignDataWithWalls(Frame frame, Params options)
            {
                var answer = new AlignData();

                GetAlignDataForWalls(frame, options, answer);
                GetAlignDataOrganizedByWall(frame, options, answer);
                return answer;
            }

            /// <summary>
            /// Every unordered pair of walls that are not neighbours, lie within the aligning box
            /// distance and overlap enough in projection contributes. Each wall of such a pair gets
            /// offsets that would move its endpoints onto the other wall's line.
            /// </summary>
            private static void GetAlignDataForWalls(Frame frame, Params options, AlignData answer)
            {
                foreach (var tupleA in frame.GetEachUniquePairOfLineMetaData())
                {
                    var a = tupleA.Item1;
                    var b = tupleA.Item2;
                    if (AreLinesNeighbors(a, b) || !AreLinesWithinDistance(a, b, options.WallDistanceMaxForAligning))
                    {
                        continue;
                    }

                    var mergeInfo = GetMergeData(a.TheLine.ID, a.LineSegment, b.TheLine.ID, b.LineSegment);
                    if (!AreProjectionsCloseEnough(mergeInfo.WallA, mergeInfo.WallB, options))
                    {
                        continue;
                    }

                    //get the directionality of the wall <-> wall
                    //basically only ask for 2 walls from the other two points
                    GetAlignDataForWalls(frame, options, answer, mergeInfo.WallA, mergeInfo.WallB.ID);
                    GetAlignDataForWalls(frame, options, answer, mergeInfo.WallB, mergeInfo.WallA.ID);
                }
            }

            /// <summary>
            /// metricA measures how much of wall B is covered by wall A's endpoints projected onto
            /// it, in B's length. Example: B 1000 long with A projecting to t 0.9 to 1.4 gives 100,
            /// which passes; t 1.2 to 1.5 gives (1 - 1.2) * 1000 = -200, which fails. Both
            /// directions must reach AllowedMergeableDistance.
            /// </summary>
            private static bool AreProjectionsCloseEnough(Frame.WallMergeData wallA, Frame.WallMergeData wallB, Params options)
            {
                var metricA = ProjectedOverlapLengthOrNegDistance(wallA.Data.ProjT0, wallA.Data.ProjT1, wallB.LengthOriginal);
                var metricB = ProjectedOverlapLengthOrNegDistance(wallB.Data.ProjT0, wallB.Data.ProjT1, wallA.LengthOriginal);

                if (metricA < options.AllowedMergeableDistance || metricB < options.AllowedMergeableDistance)
                {
                    return false;
                }

                return true;
            }

            private static void GetAlignDataForWalls(Frame frame, Params options, AlignData answer, Frame.WallMergeData data, Frame.LineID to)
            {
                // An endpoint farther from the other wall's line than WallDistanceMaxForAligning
                // drops the whole wall's contribution for this pair.
                if (data.ProjDistanceP0 > options.WallDistanceMaxForAligning || data.ProjDistanceP1 > options.WallDistanceMaxForAligning)
                {
                    return;
                }

                var lineMove = frame.Lines[data.ID];
                var lineStationary = frame.Lines[to];

                PointD v0 = lineMove.GetSketchLineSeg(frame).GetVectorXY();
                PointD v1 = lineStationary.GetSketchLineSeg(frame).GetVectorXY();
                PointD agreeableDirection = GetAgreeableDirectionXY(v0, v1);
                double linesCrossProduct = Math.Abs(PointD.CrossProductXY(v0, v1));

                // Each offset is the vector from an original endpoint to its projection on the
                // stationary wall's line.
                var offset0 = data.Data.ProjPoint0 - data.OriginalPoint0;
                var offset1 = data.Data.ProjPoint1 - data.OriginalPoint1;

                var apoint0 = new AlignData.APoint()
                {
                    Offset = offset0,
                    OnWall = lineMove.ID,
                    MoveTowards = to,
                    WallsDirection = agreeableDirection,
                    WallDirectionDiff = linesCrossProduct //Expecting == 0
                };

                answer.AddEntry(lineMove.P0, apoint0);

                var apoint1 = new AlignData.APoint()
                {
                    Offset = offset1,
                    OnWall = lineMove.ID,
                    MoveTowards = to,
                    WallsDirection = agreeableDirection,
                    WallDirectionDiff = linesCrossProduct
                };

                answer.AddEntry(lineMove.P1, apoint1);
            }

            /// <summary>
            /// Adding the two wall vectors gives a shared direction for walls drawn either way.
            /// Exactly opposite vectors sum to zero, so -u + v is used instead; u=(1,0) and
            /// v=(-1,0) give (-1,0).
            /// </summary>
            private static PointD GetAgreeableDirectionXY(PointD u, PointD v)
            {
                //XXX : this is a hack that works for most of 4 cardinal axis + 4 cardinal between
                var answer = u + v;

                if (answer.IsZero())
                {
                    answer = -u + v;
                }

                return answer.NormalizeXY();
            }

            /// <summary>
            /// A room receives the offsets of the points on its own outline only. Rooms whose
            /// outline cannot be built get no contributions, so their ResolvedMove is PointD.Error.
            /// </summary>
            private static void GetAlignDataForRooms(Frame frame, Params options, AlignData answer)
            {
                foreach (var polyKVP in frame.Polygons)
                {
                    var room = new AlignData.ARoom();
                    var ids = polyKVP.Value.GetPointIdListFromLines(frame) ?? new List<PointID>();
                    foreach (var id in ids)
                    {
                        AlignData.APoints points;
                        if (answer.Points.TryGetValue(id, out points))
                        {
                            room.Contributions.Add(id, points);
                        }
                    }

                    room.CalculateAndStoreAverageMoveFromContributions();
                    room.ResolveOverallBestMoveAndStore();

                    answer.Rooms.Add(polyKVP.Key, room);
                }
            }

            /// <summary>
            /// Despite the variable name, this loops over lines, and each wall collects the offsets
            /// whose OnWall is that wall. Null entries compare unequal through the null-conditional
            /// and are skipped.
            /// </summary>
            private static void GetAlignDataOrganizedByWall(Frame frame, Params options, AlignData answer)
            {
                foreach (var polyKVP in frame.Lines)
                {
                    var wall = new AlignData.AWall();
                    foreach (var pointEntry in answer.Points)
                    {
                        foreach (var entry in pointEntry.Value)
                        {
                            if (entry?.OnWall != polyKVP.Key)
                            {
                                continue;
                            }

                            wall.Contributions.Add(entry);
                        }
                    }

                    wall.CalculateAndStoreAverageMoveFromContributions();
                    wall.ResolveOverallBestMoveAndStore();

                    answer.Walls.Add(polyKVP.Key, wall);
                }
            }
            #endregion

            /// <summary>
            /// Returns the length of the overlap of [t0,t1] with [0,1] scaled by tScale, or
            /// the negative scaled distance to [0,1] when there is no overlap.
            /// </summary>
            private static double ProjectedOverlapLengthOrNegDistance(double t0, double t1, double tScale)
            {
                // Worked example: t0 = 1.3, t1 = 1.1, scale 500 are swapped to 1.1 and 1.3; since
                // t0 > 1 the result is (1 - 1.1) * 500 = -50. For t -0.2 to 0.6 the range is
                // clamped to 0 to 0.6, giving 300.
                if (t0 > t1)
                {
                    var temp = t1;
                    t1 = t0;
                    t0 = temp;
                }

                if (t1 < 0)
                {
                    return t1 * tScale;
                }
                if (t0 > 1)
                {
                    return (1 - t0) * tScale;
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
                // The comparison is also true for negative zero, which a zero span times a
                // negative scale can produce, so the result is always positive zero.
                if (length == 0)
                {
                    length = 0;
                }
                return length;
            }

            public void SeparateRooms(Params options)
            {
                ExpandIterative(options);
            }

            /// <summary>
            /// Room centers are computed once and updated as rooms move. Each pass finds the rooms
            /// within 1.5 wall thicknesses of some other room, which is 762 with the defaults, and
            /// pushes them away from the center of the whole plan. It stops when no room is that
            /// close or after SeperateRoomsFallBackIterationMax passes.
            /// </summary>
            private void ExpandIterative(Params options)
            {
                var polygonSamplePoints = GetSamplePointsOfPolygons();

                for (int i = 0; i < options.SeperateRoomsFallBackIterationMax; i++)
                {
                    var polygonDistMetric = GetPolygonDistanceMetric();
                    var polygonIds = polygonDistMetric.GetIDsOfPolygonsWithinDistance(options.WallThickness * 1.5);

                    if (polygonIds.Count < 1)
                    {
                        break;
                    }

                    // With a longest bounding axis of 10000, the scale is 1 + 1524 / 10000 =
                    // 1.1524, so a room center 2000 from the plan center moves 304.8 further out.
                    this.ScaleRoomPositionBySamplePoints(polygonSamplePoints, polygonIds, 1524);
                }
            }

            private List<SamplePolyPoint> GetSamplePointsOfPolygons()
            {
                var polygonVolumes = this.GetSketchPolysOfAllPolygons();

                var answer = new List<SamplePolyPoint>();

                foreach (var kvp in polygonVolumes)
                {
                    answer.Add(new SamplePolyPoint(kvp.Key, this.GetSamplePointOfPolygon(kvp.Value)));
                }

                return answer;
            }

            private PointD GetSamplePointOfPolygon(Polygon poly)
            {

                return poly.GetCenterPoint();
            }

            /// <summary>
            /// The bounds of all the frame's points.
            /// </summary>
            private BoundingCube GetBoundingCubeOfAll()
            {
                // The bounds are grown point by point with BoundingCube's plus operator, using XY
                // positions only.
                BoundingCube bounds = BoundingCube.Empty;
                foreach (var point in this.Points.Values)
                {
                    Point2D pt = point.GetPoint();
                    bounds = bounds + new PointD(pt.X, pt.Y);
                }
                return bounds;
            }

            private void ScaleRoomPositionBySamplePoints(List<SamplePolyPoint> samples, List<PolygonID> only, double amount)
            {
                var allBounds = this.GetBoundingCubeOfAll();

                var longestAxis = Math.Max(allBounds.DeltaX, allBounds.DeltaY);

                // The factor grows the plan's longest axis by amount, for example 1 + 1524 /
                // 10000.
                double scale = 1 + amount / longestAxis;

                var point = allBounds.CenterPoint;

                this.ScaleRoomPositionBySamplePoints(samples, only, scale, point);
            }

            /// <summary>
            /// This will scale the room a but from the passed
            /// point using the scale factor given.
            /// </summary>
            private void ScaleRoomPositionBySamplePoints(List<SamplePolyPoint> samples, List<PolygonID> only, double scale, PointD center)
            {
                // Only the rooms listed in only are moved. Each one moves as a whole by the change
                // of its sample point, and the sample point is updated so the next pass scales
                // from the new position.
                foreach (var sample in samples)
                {
                    if (!only.Contains(sample.ID))
                    {
                        continue;
                    }

                    PointD start = sample.Sample;
                    PointD scaled = center + (start - center) * scale;
                    PointD delta = scaled - start;

                    this.MovePolygon(sample.ID, delta);
                    sample.Sample = scaled;
                }
            }

            /// <summary>
            /// Each unordered pair of rooms is measured once; IDA is the room that comes first in
            /// dictionary order.
            /// </summary>
            private PolygonDistanceMetric GetPolygonDistanceMetric()
            {
                var answer = new PolygonDistanceMetric();

                var polys = this.GetSketchPolysOfAllPolygons().ToList();

                for (int i = 0; i < polys.Count; i++)
                {
                    var polyA = polys[i];
                    for (int j = i + 1; j < polys.Count; j++)
                    {
                        var polyB = polys[j];

                        var idPair = new PolygonIDPair(polyA.Key, polyB.Key);

                        var signedDist = GetSignedDistanceXY(polyA.Value, polyB.Value);

                        answer.Metrics.Add(idPair, signedDist);
                    }
                }

                return answer;
            }

            /// <summary>
            /// Overlapping rooms give the negative of their largest intrusion. Otherwise the result
            /// is the smallest distance from any corner of one room to the other room, checked in
            /// both directions. A null or empty polygon gives NaN, which
            /// GetIDsOfPolygonsWithinDistance never treats as close.
            /// </summary>
            private static double GetSignedDistanceXY(Polygon polyA, Polygon polyB)
            {
                if (polyA == null || polyA.Count < 1)
                {
                    return double.NaN;
                }
                if (polyB == null || polyB.Count < 1)
                {
                    return double.NaN;
                }

                var intrusion = polyA.GetLargestAmountOfIntrusionWithOtherPolyXY(polyB);
                if (intrusion > 0)
                {
                    return -intrusion;
                }

                double minDist = double.PositiveInfinity;

                for (int i = 0; i < polyA.Count; i++)
                {
                    var pa = polyA[i];
                    double testDist = polyB.ClosestDistXY(pa);
                    if (testDist < minDist)
                    {
                        minDist = testDist;
                    }
                }

                for (int i = 0; i < polyB.Count; i++)
                {
                    var pb = polyB[i];
                    double testDist = polyA.ClosestDistXY(pb);
                    if (testDist < minDist)
                    {
                        minDist = testDist;
                    }
                }

                return minDist;
            }

            private class SamplePolyPoint
            {
                public readonly PolygonID ID;
                public PointD Sample;
                public SamplePolyPoint(PolygonID id, PointD sample)
                {
                    this.ID = id;
                    this.Sample = sample;
                }
            }

            /// <summary>
            /// The pair is ordered: (3,5) and (5,3) are different keys.
            /// </summary>
            private struct PolygonIDPair : IEquatable<PolygonIDPair>
            {
                public readonly PolygonID IDA;
                public readonly PolygonID IDB;
                public PolygonIDPair(PolygonID a, PolygonID b)
                {
                    this.IDA = a;
                    this.IDB = b;
                }

                public bool Equals(PolygonIDPair other)
                {
                    return this.IDA == other.IDA && this.IDB == other.IDB;
                }

                /// <summary>
                /// Puts IDB in the high bits and the low 16 bits of IDA in the low bits. Example:
                /// IDA 3 and IDB 5 give 5 * 65536 + 3 = 327683.
                /// </summary>
                public override int GetHashCode()
                {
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

            private class PolygonDistanceMetric
            {
                /// <summary>
                /// A pair counts when its signed distance is at or below the limit, so overlapping
                /// rooms with negative distances always count. Each room ID appears once, however
                /// many pairs it is in.
                /// </summary>
                public List<PolygonID> GetIDsOfPolygonsWithinDistance(double distance)
                {
                    var polyIdx = new HashSet<PolygonID>();
                    foreach (var kvp in this.Metrics)
                    {
                        if (!(kvp.Value <= distance))
                        {
                            continue;
                        }

                        polyIdx.Add(kvp.Key.IDA);
                        polyIdx.Add(kvp.Key.IDB);
                    }

                    return polyIdx.ToList();
                }

                public Dictionary<PolygonIDPair, double> Metrics = new Dictionary<PolygonIDPair, double>();
            }
        }
    }
}
