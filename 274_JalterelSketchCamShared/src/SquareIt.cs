/*
 * Squares a room outline. Walls from CornersToWalls get direction vectors, starting due east, each
 * rotated from the previous real wall by that wall's turn angle. A wall that is not axis-aligned
 * gets two temporary axis-aligned helper walls for its base and height, listed right after it as
 * its children. MarkWalls records, for each wall, the indices of same-direction and opposite
 * walls; AdjustOppositeWalls averages close-length opposite walls two list positions apart;
 * MakePolygon chains the real walls into a closed polygon. If that polygon crosses itself,
 * SignalPopup fires and AdjustEqualWalls balances each direction group against its opposites
 * before a rebuild, with the Processed flag stopping any wall from being adjusted twice.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Jalterel.SketchCam.Shared
{
    public static class SquareIt
    {
        /// <summary>
        /// Mutable working copy of one wall. OppositeTestWalls, EqualTestWalls, Children and
        /// ParentIndex all hold indices into the same list, so walls must keep their order once
        /// those lists are filled.
        /// </summary>
        public class ProcessedWall
        {
            public double Length;
            public PointD Vector;
            public double AngleToNextWall;
            /// <summary>
            /// Set once a length has been adjusted; processed walls are skipped and dropped from
            /// other walls' test lists.
            /// </summary>
            public bool Processed;
            /// <summary>
            /// Helper for an angled wall: never drawn itself, but its length decides where the
            /// angled wall ends.
            /// </summary>
            public bool Temporary;
            public int ParentIndex;

            public List<int> OppositeTestWalls = new List<int>();
            public List<int> EqualTestWalls = new List<int>();
            public List<int> Children = new List<int>();
        }

        /// <summary>
        /// Invoked, if set, when the first squared polygon crosses itself, before the fallback
        /// adjustment runs.
        /// </summary>
        public static Action SignalPopup;
        //UNITS: Values are converted to sketcher units unless convertToSketchUnits is false.
        public static Sketch.Sys.Polygon Poly(List<Corner> corners, bool convertToSketchUnits = true)
        {
            var ppWalls = CornersToWalls.Process(corners);

            if (ppWalls == null)
            {
                return null;
            }

            // Turn angles arrive in radians here, hence the conversion flag.
            var squareWalls = ProcessWalls(ppWalls, convertToSketchUnits, true);
            var polygon = AdjustLengths(squareWalls);

            if (polygon.SelfIntersect())
            {
                SignalPopup?.Invoke();

                // Walls already averaged by AdjustOppositeWalls stay Processed and are left alone;
                // without constraints every remaining group is balanced whatever its ratio.
                AdjustEqualWalls(squareWalls, false);

                // The rebuilt polygon is returned even if it still crosses itself.
                polygon = MakePolygon(squareWalls, true);
            }

            return polygon;
        }

        /// <summary>
        /// Evens out connected opposite walls and builds the polygon from the walls.
        /// </summary>
        /// <param name="walls"></param>
        /// <param name="removeDuplicatePoints">Remove duplicates. Used for debug when the polygon should remain closed.</param>
        public static Sketch.Sys.Polygon AdjustLengths(List<ProcessedWall> walls, bool removeDuplicatePoints = true)
        {
            // The test lists are appended to, not cleared, so a second call on the same list would
            // add every index again.
            MarkWalls(walls);

            AdjustOppositeWalls(walls);

            return MakePolygon(walls, removeDuplicatePoints);

        }

        /// <summary>
        /// For each wall, record the walls that are opposite or equal in direction to it
        /// </summary>
        private static void MarkWalls(List<ProcessedWall> walls)
        {
            for (var wallIdx = 0; wallIdx < walls.Count; wallIdx++)
            {
                ProcessedWall w0 = walls[wallIdx];

                // Each pair is tested from both sides, and temporary helper walls take part like
                // any other wall.
                for (var j = 0; j < walls.Count; j++)
                {
                    if (wallIdx != j)
                    {
                        if (w0.Vector.IsOpposite(walls[j].Vector))
                        {
                            w0.OppositeTestWalls.Add(j);
                        }
                        else if (w0.Vector.IsEqual(walls[j].Vector))
                        {
                            w0.EqualTestWalls.Add(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The separation method takes into account loss of precision. It is important to keep equal and opposite walls parallel.
        /// This function moves the totals of equal and opposite walls towards their common average.
        /// </summary>
        private static void AdjustEqualWalls(List<ProcessedWall> walls, bool useConstraints)
        {
            CleanupWallLists(walls);

            for (var wallIdx = 0; wallIdx < walls.Count; wallIdx++)
            {
                ProcessedWall w0 = walls[wallIdx];

                if (w0.Processed)
                    continue;

                double lengthTotal = 0;
                double oppositeTotal = 0;

                lengthTotal += w0.Length;

                for (var i = 0; i < w0.EqualTestWalls.Count; i++)
                {
                    ProcessedWall wA = walls[w0.EqualTestWalls[i]];

                    lengthTotal += wA.Length;
                }
                for (var i = 0; i < w0.OppositeTestWalls.Count; i++)
                {
                    ProcessedWall oWall = walls[w0.OppositeTestWalls[i]];
                    oppositeTotal += oWall.Length;
                }

                // A direction with no opposite walls, or a zero total, is left unchanged.
                if (lengthTotal == 0 || oppositeTotal == 0)
                    continue;

                // Smaller total over larger, so the ratio lies in (0, 1].
                var ratio = lengthTotal > oppositeTotal ? oppositeTotal / lengthTotal : lengthTotal / oppositeTotal; //Check if testing is required

                //load loss and test exceeding tolerance
                if ((ratio >= .9 && useConstraints) || useConstraints == false)
                {
                    // Example: w0 at 10 and an equal wall at 5 total 15, opposites 12 and 6 total
                    // 18, average 16.5; each group moves 1.5 in proportion to length: 10→11,
                    // 5→5.5, 12→11, 6→5.5. The ratio 15/18 ≈ 0.83 would fail the 0.9 check with
                    // constraints on.
                    double average = (lengthTotal + oppositeTotal) / 2;

                    var dif = Math.Abs(average - lengthTotal);
                    var oppositeDif = Math.Abs(average - oppositeTotal);

                    var adjust = (w0.Length / lengthTotal) * dif;
                    w0.Length += lengthTotal < average ? adjust : -adjust;
                    w0.Processed = true;

                    for (var i = 0; i < w0.EqualTestWalls.Count; i++)
                    {
                        ProcessedWall wA = walls[w0.EqualTestWalls[i]];
                        adjust = (wA.Length / lengthTotal) * dif;
                        wA.Length += lengthTotal < average ? adjust : -adjust;
                        wA.Processed = true;
                    }
                    for (var i = 0; i < w0.OppositeTestWalls.Count; i++)
                    {
                        ProcessedWall oWall = walls[w0.OppositeTestWalls[i]];

                        adjust = (oWall.Length / oppositeTotal) * oppositeDif;
                        oWall.Length += oppositeTotal < average ? adjust : -adjust;
                        oWall.Processed = true;
                    }
                }
            }
        }

        private static void AdjustOppositeWalls(List<ProcessedWall> walls)
        {
            for (var wallIdx = 0; wallIdx < walls.Count; wallIdx++)
            {
                ProcessedWall w0 = walls[wallIdx];

                // A wall paired earlier in this pass is already Processed and skipped.
                if (w0.Processed)
                    continue;

                AdjustConnectedWalls(walls, w0, wallIdx);
            }
        }

        /// <summary>
        /// If two connected walls are opposite of each other and are of equal value,
        /// take the average of their lengths and mark them
        /// </summary>
        private static void AdjustConnectedWalls(List<ProcessedWall> walls, ProcessedWall wall, int wallIdx)
        {
            // Dropping processed walls first stops a wall being averaged with one that is already
            // paired.
            CleanupWallLists(walls);

            for (var j = 0; j < wall.OppositeTestWalls.Count; j++)
            {
                var opIdx = wall.OppositeTestWalls[j];
                ProcessedWall w1 = walls[opIdx];
                if (Connected(walls.Count, wallIdx, opIdx))
                {
                    // Real walls pair only with real walls and helpers with helpers; only the
                    // first qualifying match is used.
                    if (wall.Temporary == w1.Temporary && SameLengths(wall, w1))
                    {
                        SetToAverageLength(wall, w1);
                        return;
                    }
                }
            }
        }

        private static void SetToAverageLength(ProcessedWall w0, ProcessedWall w1)
        {
            var average = (w0.Length + w1.Length) / 2.0;
            w0.Length = average;
            w1.Length = average;

            w0.Processed = true;
            w1.Processed = true;
        }


        /// <summary>
        /// True when the two walls are exactly two list positions apart, with helper walls counted
        /// as positions. Example: with 4 walls, index 3 gets 1 both ways. The C# remainder keeps
        /// the sign, so for index 0 or 1 the backward position is negative and only the forward
        /// check, which wraps past the end, can match.
        /// </summary>
        private static bool Connected(int total, int idx0, int idx1)
        {
            var prevIdx = (idx0 - 2) % total;
            var nextIdx = (idx0 + 2) % total;

            return (prevIdx == idx1 || nextIdx == idx1);
        }

        private static bool SameLengths(ProcessedWall w0, ProcessedWall w1)
        {
            var ratio = w0.Length > w1.Length ? w1.Length / w0.Length : w0.Length / w1.Length;
            // Example: 1000 and 800 average 900, under 2286, so the ratio 0.8 clears the 0.7 bar;
            // 3000 and 2300 average 2650, so about 0.77 fails the 0.8 bar.
            double avgRequired = (w0.Length + w1.Length) / 2 < 2286.0 ? .7 : .8;

            return ratio > avgRequired;
        }

        private static void CleanupWallLists(List<ProcessedWall> walls)
        {
            foreach (var wall in walls)
            {
                // Walking backward keeps RemoveAt from shifting entries that still need checking.
                for (int i = wall.OppositeTestWalls.Count - 1; i >= 0; i--)
                {
                    if (walls[wall.OppositeTestWalls[i]].Processed)
                    {
                        wall.OppositeTestWalls.RemoveAt(i);
                    }
                }

                for (int i = wall.EqualTestWalls.Count - 1; i >= 0; i--)
                {
                    if (walls[wall.EqualTestWalls[i]].Processed)
                    {
                        wall.EqualTestWalls.RemoveAt(i);
                    }
                }
            }
        }

        public static Sketch.Sys.Polygon MakePolygon(List<ProcessedWall> walls, bool removeDuplicatePoints)
        {
            Polygon polygon = new Polygon();

            for (int i = 0; i < walls.Count; i++)
            {
                ProcessedWall curwall = walls[i];

                // Helper walls reach the outline only through their parent's Children.
                if (curwall.Temporary == true)
                    continue;

                // For lists from ProcessWalls, index 0 is never a helper, so the outline starts at
                // the origin.
                if (i == 0)
                {
                    PointD startPoint = new PointD();

                    PointD endPoint = startPoint.Add(curwall.Vector.Multiply(curwall.Length));

                    polygon.AddPoint(startPoint);
                    polygon.AddPoint(endPoint);
                }
                else
                {
                    PointD startPoint = polygon.GetPoint(polygon.Count - 1);
                    // An angled wall ends where its helpers, added tip to tip, end, so their
                    // adjusted lengths replace its own. Example: helpers of 6 east and 8 north
                    // move the point by (6, 8).
                    if (curwall.Children.Count != 0)
                    {
                        for (int j = 0; j < curwall.Children.Count; j++)
                        {
                            ProcessedWall cur2Wall = walls[curwall.Children[j]];
                            startPoint = startPoint.Add(cur2Wall.Vector.Multiply(cur2Wall.Length));
                        }
                        polygon.AddPoint(startPoint);
                    }
                    else
                    {
                        PointD endPoint = startPoint.Add(curwall.Vector.Multiply(curwall.Length));
                        // Closing runs only when the last list entry is a real wall without
                        // children; after an angled last wall its helpers come last, and the
                        // outline ends at the children's sum.
                        if (walls.Count > 2 && i == walls.Count - 1)
                        {
                            var w0 = polygon.GetSide(0);

                            var last = new LineSeg(startPoint, curwall.Vector, curwall.Length);

                            //0th side is first, last side is last
                            var s1 = w0.Extend(152400.0, LineSeg.ExtendDirection.End0);
                            var lastSide = last.Extend(152400.0, LineSeg.ExtendDirection.End1);

                            uint numIntersections;
                            bool coincident;
                            PointD intersections;
                            // The first side, extended backward, and the last, extended forward,
                            // each by 152400 units, meet at a crossing that becomes both the first
                            // and the last vertex.
                            if (s1.IntersectsXY(lastSide, out numIntersections, out coincident, out intersections))
                            {
                                polygon.SetPoint(0, intersections);
                                polygon.AddPoint(intersections);
                            }
                            else
                            {
                                polygon.AddPoint(endPoint);
                            }
                        }
                        else
                        {
                            polygon.AddPoint(endPoint);
                        }
                    }
                }
            }

            if (removeDuplicatePoints)
                polygon.RemoveDuplicatePoints(true, 1.0 / 12.0);

            return polygon;
        }

        private static ProcessedWall PreviousWall(List<ProcessedWall> walls, int startIndex)
        {
            // A negative start searches from the end; null comes back when only helpers lie at or
            // before the start.
            startIndex = startIndex < 0 ? walls.Count - 1 : startIndex;

            for (var i = startIndex; i >= 0; i--)
            {
                if (walls[i].Temporary == false)
                {
                    return walls[i];
                }
            }

            return null;
        }

        private static bool Angled(PointD vector)
        {
            PointD east = new PointD(1, 0, 0);
            PointD north = new PointD(0, 1, 0);

            // True when the vector is neither east/west nor north/south.
            return !vector.IsEqualOrOpposite(east) && !vector.IsEqualOrOpposite(north);
        }

        private static void AddTriangleBaseHeight(List<ProcessedWall> walls, PPWall data, double conversion)
        {
            // Treats the last list entry as the angled wall, so it must run right after that wall
            // is appended.
            var wIdx = walls.Count - 1;
            ProcessedWall width = walls[wIdx];

            //Vectors
            PointD e = width.Vector.X > 0 ? new PointD(1, 0, 0) : new PointD(-1, 0, 0);
            PointD n = width.Vector.Y > 0 ? new PointD(0, 1, 0) : new PointD(0, -1, 0);

            //vector : unit vector : angle
            double theta = Math.Acos(width.Vector.DotProduct(e));

            // Example: vector (0.6, 0.8) and length 10 give θ = acos 0.6, a base of 6 east and a
            // height of 8 north.
            double adjWidth = Math.Abs(Math.Cos(theta) * data.WallLengthFromSAS * conversion);

            double adjHeight = Math.Abs(Math.Sin(theta) * data.WallLengthFromSAS * conversion);

            var temp = new ProcessedWall
            {
                Length = adjWidth,
                Vector = e,
                Temporary = true,
                ParentIndex = wIdx
            };

            walls.Add(temp);
            // Children hold indices, which stay valid only while the list keeps its order.
            width.Children.Add(walls.Count - 1);

            temp = new ProcessedWall
            {
                Length = adjHeight,
                Vector = n,
                Temporary = true,
                ParentIndex = wIdx
            };

            walls.Add(temp);
            width.Children.Add(walls.Count - 1);
        }

        public static List<ProcessedWall> ProcessWalls(List<PPWall> lengths, bool convertToSketchUnits = false, bool convertRadians = false)
        {
            var squareWalls = new List<ProcessedWall>();

            // Each length is multiplied by 1524 when convertToSketchUnits is true.
            var conversion = convertToSketchUnits ? 1524.0 : 1.0;

            for (var wallIdx = 0; wallIdx < lengths.Count; wallIdx++)
            {
                PPWall currData = lengths[wallIdx];

                ProcessedWall w = new ProcessedWall
                {
                    Length = currData.WallLengthFromSAS * conversion,
                    AngleToNextWall = currData.AngleToNextWall
                };

                if (squareWalls.Count == 0)
                {
                    // The first wall fixes the frame by pointing due east; no helper walls are
                    // made for it.
                    w.Vector = new PointD(1, 0, 0);
                    squareWalls.Add(w);
                    continue;
                }

                // The turn is measured from the previous real wall, skipping helpers just
                // appended.
                ProcessedWall prevWall = PreviousWall(squareWalls, squareWalls.Count - 1);

                // The turn angle is read from the wall before, not from the wall being placed.
                double angle = prevWall.AngleToNextWall;
                if (convertRadians)
                {
                    // Example: π/2 radians becomes 90.
                    angle = angle * 180.0 / Math.PI;
                }

                w.Vector = prevWall.Vector.RotateXY(Angle.ToTurnDegrees(angle));

                squareWalls.Add(w);

                if (Angled(w.Vector))
                {
                    AddTriangleBaseHeight(squareWalls, currData, conversion);
                }
            }

            return squareWalls;
        }

    }
}
