using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sys = Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Print data for one room: its convex area pieces, sorted largest first, and whether it counts
    /// as living area.
    /// </summary>
    public class RoomPrintData
    {
        public RoomPrintData()
        {
            IsLiving = true;
            DisplayCount = 0;
            AreaPolys = new Sketch.Sys.Polygons();
        }
        public Sketch.Sys.Polygons AreaPolys;
        public int DisplayCount;
        public string Name;
        public bool IsLiving;
    }

    /// <summary>
    /// Print data for one level: its name, ID, bounding width and height, and one entry per room.
    /// </summary>
    public class LevelPrintData
    {
        public LevelPrintData()
        {
            LevelID = default(SktID);
            Rooms = new System.Collections.Generic.List<RoomPrintData>();
        }
        public System.Collections.Generic.List<RoomPrintData> Rooms;
        public string Name;
        public SktID LevelID;
        public double Width;
        public double Height;
    }
    /// <summary>
    /// Splits the rooms of a level into convex pieces for printing. The split prefers cuts along
    /// the dominant wall direction of each room.
    /// </summary>
    public class AreaCalcs
    {
        private Level _level;

        /// <summary>
        /// Overwritten by SetPriorityAngle for each room; always kept 90 degrees away from
        /// _priorityAngle.
        /// </summary>
        public double _priorityAnglePerp = 90.0;

        public AreaCalcs(Level level)
        {
            _level = level;
            _priorityAnglePerp = 90.0;
        }

        /// <summary>
        /// Primary direction PrintUIView should draw areas in degrees.
        /// </summary>
        public double _priorityAngle;

        /// <summary>
        /// Rooms whose group type is Annotation are marked non-living. Each room's pieces are
        /// sorted largest area first.
        /// </summary>
        public LevelPrintData GetLevelData(bool forCarpet)
        {
            Sketch.Sys.BoundingCube levelBC = _level.GetBoundingCube(null);
            LevelPrintData levelData = new LevelPrintData();
            levelData.Name = _level.Code;
            levelData.LevelID = _level.ID;
            levelData.Width = levelBC.DeltaX;
            levelData.Height = levelBC.DeltaY;

            foreach (Sketch.Busi.Room room in _level.GetRooms(false))
            {
                RoomPrintData roomData = new RoomPrintData();
                levelData.Rooms.Add(roomData);

                roomData.IsLiving = room.GroupType != SktGroupingType.NonRoom;
                roomData.Name = room.Code;

                Sketch.Sys.Polygon roomPoly = room.GetRoomPolygon(true, false);

                // Must run before the breakdown, because it sets the priority angles that the
                // breakdown reads.
                FindRotation(roomPoly);
                GetBreakdownPolys(roomPoly, roomData.AreaPolys, this._priorityAngle, this._priorityAnglePerp, forCarpet);
                roomData.AreaPolys.Sort(CompareAreaPolys);
            }
            return levelData;
        }

        /// <summary>
        /// Returns the interior angle at a corner in radians, as the angle between the incoming
        /// side reversed and the outgoing side. This assumes GetSideVector returns unit vectors,
        /// since Acos is applied to a plain dot product.
        /// </summary>
        public static double GetPolygonConvexCornerInteriorAngle(int cornerIdx, Sketch.Sys.Polygon pPoly)
        {
            PointD m1 = pPoly.GetSideVector(pPoly.CircIndex(cornerIdx - 1));
            PointD m2 = pPoly.GetSideVector(pPoly.CircIndex(cornerIdx));

            // Acos only gives 0 to pi, so a reflex corner cannot be told apart from its convex
            // mirror.
            double angle = System.Math.Acos(m1.DotProduct(-m2));
            return angle;
        }
        /// <summary>
        /// Same as the overload below, but also returns the perimeter measured in XY.
        /// </summary>
        public static void GetPolygonDims(Sketch.Sys.Polygon poly, out double length, out double height, out double factor, out double perim)
        {
            perim = 0;
            int numCorners = poly.Count;
            for (int i = 0; i < numCorners; i++)
            {
                perim += poly.GetSideLengthXY(i);
            }
            GetPolygonDims(poly, out length, out height, out factor);
        }

        /// <summary>
        /// The factor times length times height gives the area. For a rectangle the factor is 1 and
        /// for a triangle it is 0.5. For polygons with more than four corners it is the share of
        /// the bounding box they fill.
        /// </summary>
        public static void GetPolygonDims(Sketch.Sys.Polygon poly, out double length, out double height, out double factor)
        {
            if (poly.Count > 4)
            {
                // for bounding square
                Sketch.Sys.BoundingCube bc = poly.GetBoundingCube();
                length = bc.DeltaX;
                height = bc.DeltaY;


                factor = poly.AreaXY() / (length * height);
                return;
            }
            // A four-corner shape is taken as a rectangle: sides 0 and 1 are used as its length
            // and height.
            if (poly.Count == 4)
            {
                length = poly.GetSideLengthXY(0);
                height = poly.GetSideLengthXY(1);
                factor = 1.0;
                return;
            }

            //poly.Count == 3
            factor = 0.5;

            double a1 = GetPolygonConvexCornerInteriorAngle(0, poly);
            double a2 = GetPolygonConvexCornerInteriorAngle(1, poly);
            double a3 = GetPolygonConvexCornerInteriorAngle(2, poly);

            int idx = -1;
            if (a1.EQ(System.Math.PI / 2))
            {
                //one side is the length, and adjacent sides is the height
                idx = 0;
            }
            else if (a2.EQ(System.Math.PI / 2))
            {
                //one side is the length, and adjacent sides is the height
                idx = 1;
            }
            else if (a3.EQ(System.Math.PI / 2))
            {
                //one side is the length, and adjacent sides is the height
                idx = 2;
            }

            // At a right corner the two sides meeting there are the legs. For example, legs of 3
            // and 4 give an area of 0.5 × 3 × 4 = 6.
            if (idx >= 0)
            {
                length = poly.GetSideLengthXY(idx);
                height = poly.GetSideLengthXY(poly.CircIndex(idx - 1));
                return;
            }
            // With no right angle, the side opposite the largest angle is the base, and the height
            // is that corner's distance to the base line, which keeps area = 0.5 × length ×
            // height.
            int priorityRightAngleIdx = 0;
            //no right angle, split in half using bigger angle
            if ((a2 >= a1) && (a2 >= a3))
            {
                priorityRightAngleIdx = 1;
            }
            else if ((a3 >= a1) && (a3 >= a2))
            {
                priorityRightAngleIdx = 2;
            }

            LineSeg longLeg = poly.GetSide(poly.CircIndex(priorityRightAngleIdx + 1));
            PointD oppVertex = poly.GetPoint(priorityRightAngleIdx);
            length = longLeg.GetLengthXY();
            height = longLeg.DistanceXY(oppVertex);
        }

        /// <summary>
        /// Get the vector angle in degrees, flipping the vector so the angle lies in [0, 180).
        /// </summary>
        /// <param name="vec"></param>
        public static double GetAngleAndFixupVectorDirection(ref PointD vec)
        {
            // Folding the angle into [0,180) makes opposite directions compare equal. For example,
            // -90 becomes 90 and 180 becomes 0.
            double angle = vec.Angle;
            if (angle.LT0())
            {
                angle = 180 + angle;
                vec = -vec;
            }
            else if (angle.EQ(180.0))
            {
                angle = 0;
                vec = -vec;
            }
            return angle;
        }
        /// <summary>
        /// Areas equal within tolerance compare as 0, so their order after sorting is not fixed.
        /// </summary>
        private static int CompareAreaPolys(Sketch.Sys.Polygon p1, Sketch.Sys.Polygon p2)
        {
            //larger areas first.
            double area1 = p1.AreaXY();
            double area2 = p2.AreaXY();

            if (area1.EQ(area2))
            {
                return 0;
            }
            if (area1 > area2)
            {
                return -1;
            }
            return 1;
        }
        public static void GetBreakdownPolys(Sketch.Sys.Polygon pOrigPoly, Sketch.Sys.Polygons polys, double priorityAngle, double priorityAnglePerp,
            bool forCarpet)
        {
            GetConvexPolys(0, pOrigPoly, polys, priorityAngle, priorityAnglePerp, forCarpet);
        }

        /// <summary>
        /// Split poly into convex polys and add to polys.
        /// </summary>
        /// <param name="pPoly"></param>
        /// <param name="newPolys"></param>
        private static void GetConvexPolys(int startPt, Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons newPolys, double priorityAngle,
            double priorityAnglePerp, bool forCarpet)
        {
            // The concave test and the corner walk below expect no zero-length sides and no
            // straight-angle corners.
            pPoly.RemoveDuplicatePointsXY();
            pPoly.CoalesceColinearSidesXY();

            Sketch.Sys.Polygons polys = new Sys.Polygons();
            // Pieces are split again and again until none is concave. If a concave piece cannot be
            // split, it is kept as it is.
            if (pPoly.IsConcave())
            {
                if (SplitConcavePoly(startPt, pPoly, polys, priorityAngle, priorityAnglePerp, forCarpet))
                {
                    //new poly may have a  concave, so test for it.
                    for (int i = polys.Count, retValue = 0; retValue < i; retValue++)
                    {
                        GetConvexPolys(startPt, polys[retValue], newPolys, priorityAngle, priorityAnglePerp, forCarpet);
                    }
                    return;
                }
            }

            newPolys.Add(pPoly);
        }

        /// <summary>
        /// Cuts at the first concave corner it can split. Returns true and adds two pieces, or
        /// returns false and adds nothing.
        /// </summary>
        public static bool SplitConcavePoly(int startPt, Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons polys, double priorityAngle,
            double priorityAnglePerp, bool forCarpet)
        {
            bool isPolyCCW = pPoly.IsCCWXY();

            // Pass 0 only tries concave corners where a side runs along the priority direction or
            // its perpendicular. Pass 1 tries any concave corner, using both neighbouring sides.
            int numPts = pPoly.Count;
            //do two time for broken counter clockwise polys
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = startPt; i < numPts + startPt; i++)
                {
                    PointD leftPt = pPoly.CircGetPoint(i);
                    PointD centerPt = pPoly.CircGetPoint(i + 1);
                    PointD rightPt = pPoly.CircGetPoint(i + 2);

                    // Carpet mode skips corners at a short jog or notch, so small recesses stay
                    // inside one piece rather than being cut out.
                    if (forCarpet)
                    {
                        PointD nextPt = pPoly.CircGetPoint(i + 3);
                        PointD nextNextPt = pPoly.CircGetPoint(i + 4);
                        PointD prevPt = pPoly.CircGetPoint(i - 1);
                        PointD prevPrevPt = pPoly.CircGetPoint(i - 2);

                        PointD vl = rightPt - centerPt;
                        PointD vr = nextNextPt - nextPt;

                        if (vl.IsEqualOrOpposite(vr) && vr.Magnitude < 762.0)
                        {
                            continue;
                        }


                        vl = centerPt - leftPt;
                        vr = prevPrevPt - prevPt;

                        // A side opposite this one that is shorter than 762 units marks a narrow
                        // notch, and the corner is skipped.
                        if (vl.IsEqualOrOpposite(vr) && vr.Magnitude < 762.0)
                        {
                            continue;
                        }
                    }


                    bool isCCW = new Sketch.Sys.LineSeg(leftPt, centerPt).CCW(rightPt);


                    // A corner that turns against the polygon's winding is concave.
                    if (isPolyCCW != isCCW)
                    {
                        int ptIdx = -1;
                        int otherPtIdx = -1;
                        //here is concave point
                        if (pass == 0)
                        {
                            //only first pass do the preferred orientation;

                            PointD vec1 = PointD.Vector(leftPt, centerPt);
                            double angle = GetAngleAndFixupVectorDirection(ref vec1);
                            if ((angle.EQ(priorityAngle)) || (angle.EQ(priorityAnglePerp)))
                            {
                                ptIdx = i;
                            }
                            PointD vec2 = PointD.Vector(centerPt, rightPt);
                            angle = GetAngleAndFixupVectorDirection(ref vec2);

                            //preferred direction primarily down the sides.
                            bool priority = angle.EQ(priorityAngle);
                            if (priority || (angle.EQ(priorityAnglePerp)))
                            {
                                otherPtIdx = i + 2;
                            }

                            // When the outgoing side has the priority angle, it wins and no second
                            // direction is tried.
                            if (((ptIdx < 0) || (priority)))
                            {
                                ptIdx = otherPtIdx;
                                otherPtIdx = -1;
                            }
                            if (ptIdx < 0)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            ptIdx = i;
                            otherPtIdx = i + 2;
                        }

                        if (BreakAtConcavePt(i + 1, ptIdx, otherPtIdx, pPoly, polys, forCarpet))
                        {
                            return true;
                        }
                    }
                }

                // vector in inwards at concave vertex,  find closest intersetPt, that has to be an insection on a boundary side.
                // make a poly from slash vertex to iunterest Pt to (vertex  sidelead one).
                // make a poly from slash vertex to interest Pt to vertex to made up the rest.
                // these polys left over need to be recursed to see if they have concaves.
            }
            return false;
        }

        /// <summary>
        /// Split the poly in two along a ray from the concave corner to the closest side it hits.
        /// </summary>
        /// <param name="cornerPtIdx">Index to the concave corner point.</param>
        private static bool BreakAtConcavePt(int cornerPtIdx, int startVecPtIdx, int otherStartVecPtIdx, Sketch.Sys.Polygon pPoly,
            Sketch.Sys.Polygons polys, bool forCarpet)
        {
            // Indexes can run past Count because the callers use i+1 and i+2, so they are wrapped
            // first.
            cornerPtIdx = pPoly.CircIndex(cornerPtIdx);
            startVecPtIdx = pPoly.CircIndex(startVecPtIdx);

            PointD vertPt = pPoly.GetPoint(cornerPtIdx);

            PointD intersectPt;
            int intersectSideIdx;

            FindClosestIntersect(cornerPtIdx, startVecPtIdx, pPoly, out intersectSideIdx, out intersectPt);

            // find closest intersection point.
            if (otherStartVecPtIdx >= 0)
            {
                PointD testIntersectPt;
                int testIntersectSideIdx;
                FindClosestIntersect(cornerPtIdx, otherStartVecPtIdx, pPoly, out testIntersectSideIdx, out testIntersectPt);

                // When both directions hit a side, the nearer hit is used. Its start vertex then
                // decides where the walk switches over to the second piece.
                if ((intersectSideIdx < 0) ||
                    ((testIntersectSideIdx >= 0) && (vertPt.Distance2D(testIntersectPt) < vertPt.Distance2D(intersectPt))))
                {
                    intersectPt = testIntersectPt;
                    intersectSideIdx = testIntersectSideIdx;
                    startVecPtIdx = otherStartVecPtIdx;
                }
            }

            if (intersectSideIdx < 0)
            {
                return false;
            }


            //make two polys.  add slash vertex, add points until we get to intersectSide, then add intersectPt.
            //once we find shash vertex again we know it is the other poly, not this one.
            Polygon poly1 = new Polygon();
            Polygon poly2 = new Polygon();

            // The hit point gets the corner's Z value, so both pieces stay on one level.
            intersectPt = intersectPt.SetZ(vertPt.Z);
            poly1.AddPoint(intersectPt);

            int i = intersectSideIdx + 1;

            bool addTo2nd = false;
            // The walk goes around from the hit side to the corner. Points up to the start vertex
            // belong to piece 1. If the walk passes the start vertex, the corner closes piece 2
            // instead.
            while (pPoly.CircIndex(i) != cornerPtIdx)
            {
                PointD lpt = pPoly.CircGetPoint(i);
                poly1.AddPoint(lpt);
                if (pPoly.CircIndex(i) == startVecPtIdx)
                {
                    addTo2nd = true;
                }
                i++;
            }

            if (!addTo2nd)
            {
                //if i got all the way around use this to close up
                poly1.AddPoint(vertPt);
            }
            else
            {
                //if i get to the decision point then switch over tosecond poly.
                poly2.AddPoint(vertPt);
            }
            i++;

            while (pPoly.CircIndex(i) != pPoly.CircIndex(intersectSideIdx + 1))
            {
                PointD lpt = pPoly.CircGetPoint(i);
                poly2.AddPoint(lpt);
                i++;
            }

            poly2.AddPoint(intersectPt);

            poly1.CoalesceColinearSidesXY(.001); //should clean up a lot of the colinear points
            poly2.CoalesceColinearSidesXY(.001);

            // In carpet mode a cut is only kept if it makes a long strip. Otherwise the corner is
            // not split.
            if (forCarpet)
            {
                Sketch.Sys.BoundingCube poly1BC = poly1.GetBoundingCube();
                Sketch.Sys.BoundingCube poly2BC = poly2.GetBoundingCube();


                if (IsTail(poly1BC) || IsTail(poly2BC))
                {
                    polys.Add(poly1);
                    polys.Add(poly2);
                    return true;
                }
                return false;
            }

            polys.Add(poly1);
            polys.Add(poly2);
            return true;
        }

        /// <summary>
        /// A strip is more than twice as long one way as the other, with both sides over 762 units.
        /// For example, 2000 by 800 counts; 2000 by 700 does not.
        /// </summary>
        private static bool IsTail(in Sketch.Sys.BoundingCube bc)
        {
            double x = bc.DeltaX;
            double y = bc.DeltaY;
            if (x > 2 * y || y > 2 * x)
            {
                if (x > 762.0 && y > 762.0)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool FindClosestIntersect(int cornerPtIdx, int startVecPtIdx, Sketch.Sys.Polygon pPoly, out int intersectSideIdx,
            out PointD intersectPt)
        {
            intersectPt = PointD.Origin;
            intersectSideIdx = -1;

            PointD vertPt = pPoly.CircGetPoint(cornerPtIdx);
            PointD startVecPt = pPoly.CircGetPoint(startVecPtIdx);

            PointD unitSeg = PointD.NormalizedVectorXY(startVecPt, vertPt);
            if (unitSeg.IsZero())
            {
                return false;
            }
            PointD P0 = vertPt;
            // The ray is made long enough to cross any side of a room, and it runs from the corner
            // away from the start vertex.
            PointD P1 = vertPt + (unitSeg * 152400.0);
            LineSeg seg = new LineSeg(P0, P1);
            int numSides = pPoly.Count;

            double smallestDist = 1E+9;
            //find closest intersection point.
            for (int j = 0; j < numSides; j++)
            {
                if (pPoly.GetSide(j).IntersectsXY(seg, out uint intersectFlags, out bool isColinear, out PointD retIntersectPt, 1e-06))
                {
                    double sideDist = vertPt.Distance2D(retIntersectPt);
                    // Hits within 1e-6 of the corner are ignored, so the corner's own sides are
                    // not counted.
                    if ((sideDist > 1e-06) && (sideDist < smallestDist)) //don't catch vertices or too close of a vertex
                    {
                        intersectPt = retIntersectPt;
                        intersectSideIdx = j;
                        smallestDist = sideDist;
                    }
                }
            }
            return (intersectSideIdx >= 0);
        }

        /// <summary>
        /// Adds up the side vectors that share a direction. The direction with the greatest total
        /// length becomes the priority angle, or 0 if there are no sides.
        /// </summary>
        private void FindRotation(Sketch.Sys.Polygon poly)
        {
            //build side vector array unique
            PointDs vecs = new PointDs();
            int numSides = poly.Count;
            for (int i = 0; i < numSides; i++)
            {
                PointD vec = poly.GetSideNonNormalizedVector(i);
                double angle = GetAngleAndFixupVectorDirection(ref vec);

                //see if it is already in the collection, if so add the 
                int numVecs = vecs.Count;
                bool result = false;
                for (int j = 0; j < numVecs; j++)
                {
                    if (vecs[j].Angle.EQ(angle))
                    {
                        // The vector was folded into [0,180), so adding it grows the total length
                        // rather than cancelling.
                        vecs[j] += vec;
                        result = true;
                        break;
                    }
                }
                if (!result)
                {
                    vecs.Add(vec);
                }
            }

            //find largest summed
            //use that to priority breakdown

            //find longest vector for polygon rotation:
            int numVectors = vecs.Count;

            double largestMag = 0;
            bool found = false;

            PointD bestVec = PointD.Origin;
            for (int i = 0; i < numVectors; i++)
            {
                PointD vec = vecs[i];
                double mag = vec.MagnitudeSquared;
                if (mag > largestMag)
                {
                    bestVec = vec;
                    largestMag = mag;
                    found = true;
                }
            }

            if (found)
            {
                SetPriorityAngle(bestVec.Angle);
            }
            else
            {
                SetPriorityAngle(0);
            }
        }

        private void SetPriorityAngle(double angle)
        {
            //when searching for a concave we want to search orthogonal sides of rotation first.
            _priorityAngle = angle;
            // Keeps the perpendicular inside [0,180). For example, 30 gives 120 and 120 gives 30.
            if (SktMath.CompareDoubles(angle, 90.0) < 0)
            {
                _priorityAnglePerp = angle + 90.0;
            }
            else
            {
                _priorityAnglePerp = angle - 90.0;
            }
        }

        private static void BreakdownToSquaresAndTriangles(Sketch.Sys.Polygons polys, Sketch.Sys.Polygons finalPolys)
        {
            for (int i = polys.Count, idx = 0; idx < i; idx++)
            {
                BreakdownToSquaresAndTriangles(polys[idx], finalPolys);
            }
        }

        private static void BreakdownToSquaresAndTriangles(Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons finalPolys)
        {
            int numPts = pPoly.Count;

            //we can make squares into minimax quads easier...and triangles...
            //need recursive test
            if (numPts <= 3)
            {
                AddFinalPoly(pPoly, finalPolys);
                return;
            }
            if (numPts == 4)
            {
                //the poly is already a lateral - nothing to do
                if (pPoly.IsRectangle(false))
                {
                    AddFinalPoly(pPoly, finalPolys);
                    return;
                }
                if (Split4SidedConvex(pPoly, finalPolys))
                {
                    return;
                }
            }

            //split convex shape into polys like trapazoid into triangles +squares

            SplitConvex(pPoly, finalPolys);
        }

        private static bool Split4SidedConvex(Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons finalPolys)
        {
            //break off lengthways rectangle from sides  opposite to easiest
            PointD[] vecs = new PointD[4];
            vecs[0] = pPoly.GetSideVector(0);
            vecs[1] = pPoly.GetSideVector(1);
            vecs[2] = pPoly.GetSideVector(2);
            vecs[3] = pPoly.GetSideVector(3);

            //negate the other half of the normal vectors
            PointD vec0 = -vecs[0];
            PointD vec1 = -vecs[1];
            PointD vec2 = -vecs[2];
            PointD vec3 = -vecs[3];

            double[] angles = new double[4];
            // Angle at each corner, with angles[k] belonging to the corner between side k-1 and
            // side k.
            angles[1] = System.Math.Acos(vecs[0].DotProduct(vec1));
            angles[2] = System.Math.Acos(vecs[1].DotProduct(vec2));
            angles[3] = System.Math.Acos(vecs[2].DotProduct(vec3));
            angles[0] = System.Math.Acos(vecs[3].DotProduct(vec0));

            //If one and only one sides are parallel then break the concave off into a rectangle.

            bool firstPair = vecs[0].IsEqualOrOpposite(vecs[2]);
            bool secondPair = vecs[1].IsEqualOrOpposite(vecs[3]);

            int ptIdx = -1;
            // xor
            if (firstPair ^ secondPair)
            {
                for (int i = pPoly.Count, idx = 0; idx < i; idx++)
                {
                    int next = idx + 1;
                    if (next == i)
                    {
                        next = 0;
                    }

                    //find the concave side to do the rectangular split,
                    //concave lengthways side has both angles between obtuse and rt. angle
                    if (SktMath.DoubleGT(angles[idx], System.Math.PI / 2) && SktMath.DoubleGT(angles[next], System.Math.PI / 2))
                    {
                        ptIdx = idx;
                        break;
                    }
                }
            }

            if (ptIdx >= 0)
            {
                //Main path == shoot the poly in half horizontally from the concave side
                LineSeg side = pPoly.GetSide(ptIdx);

                PointD vec = vecs[ptIdx];
                //unit the vector then will do the splite horizontally. rotate is 90 if Poly is clockwise -90 if not.
                vec = vec.RotateXY(pPoly.IsCCWXY() ? Sketch.Sys.Angle.Turn.Deg90_0 : Sketch.Sys.Angle.Turn.Neg90_0);
                vec *= 1e+09;
                LineSeg splitLine = side.Translate(vec);
                Polygon splitter = new Polygon(side.P0, side.P1, splitLine.P1, splitLine.P0);

                Polygons polys1 = new Polygons();
                Polygons polys2 = new Polygons();
                Polygons polys3 = new Polygons();
                Sys.PolygonIntersect.PolyIntFlag flag;
                //determine whether we have a lengthwise partial lateral rectangle, alternately break down the corner.
                if (pPoly.IntersectXY(splitter, polys1, polys2, polys3, out flag, 0.001))
                {
                    AddFinalPolys(polys1, finalPolys);
                    AddFinalPolys(polys2, finalPolys);
                    return true;
                }
            }
            return false;
        }

        ///means do LateralOnePoly on old shape and TriSeg on new shape that was formed
        ///Possibly this will be 3 polys - one will be smaller shape...assuming is smaller for now...giving priority to lateral first.
        private static void SplitConvex(Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons finalPolys)
        {
            int startSquare = -1;
            int cornerIdx = -1;
            bool hasStartRect = false;

            double largestAngle = 0;
            int numPts = pPoly.Count;

            // Goes one corner past the end, so two right angles in a row that wrap around the
            // start are still found.
            for (int i = 0; i < numPts + 1; i++)
            {
                int circIdx = pPoly.CircIndex(i);

                double angle = GetPolygonConvexCornerInteriorAngle(pPoly.CircIndex(i), pPoly);

                if (angle.EQ(System.Math.PI / 2))
                {
                    if (startSquare >= 0)
                    {
                        hasStartRect = true;
                        break;
                    }
                    startSquare = i;
                }
                else
                {
                    startSquare = -1;
                }

                if (angle > largestAngle)
                {
                    largestAngle = angle;
                    cornerIdx = circIdx;
                }
            }

            // Two neighbouring right angles: a rectangle is cut off from the side between them.
            // Its depth is the shorter neighbouring side, which stays inside the shape.
            if (hasStartRect)
            {
                //we will do a true on this poly  then a false for the remaining polys
                double sideLength = pPoly.GetSideLengthXY(pPoly.CircIndex(startSquare - 1));
                double otherSideLength = pPoly.GetSideLengthXY(pPoly.CircIndex(startSquare + 1));

                //if the first and last sides are very different lengths and restrict the odd rect chop off to the smaller lenght so the other side is straighter.
                double smallerSide = sideLength;
                if (smallerSide > otherSideLength)
                {
                    smallerSide = otherSideLength;
                }

                //find the perp PointD and scale it by smallerside
                LineSeg side = pPoly.GetSide(pPoly.CircIndex(startSquare));

                PointD vec = side.GetVector();

                vec = vec.RotateXY(pPoly.IsCCWXY() ? Sketch.Sys.Angle.Turn.Deg90_0 : Sketch.Sys.Angle.Turn.Neg90_0);
                vec *= smallerSide;

                PointD pt0 = side.P0;
                PointD pt1 = side.P1;
                Sketch.Sys.Polygon poly = new Sketch.Sys.Polygon(pt0, pt1, pt1 + vec, pt0 + vec);
                Sketch.Sys.Polygons polys1 = new Sketch.Sys.Polygons();
                Sketch.Sys.Polygons polys2 = new Sketch.Sys.Polygons();
                Sketch.Sys.Polygons polys3 = new Sketch.Sys.Polygons();
                Sketch.Sys.PolygonIntersect.PolyIntFlag flag;
                if (pPoly.IntersectXY(poly, polys1, polys2, polys3, out flag, 0.001))
                {
                    // With no part left outside the cut, the intersection covers the whole shape.
                    if (polys1.Count == 0)
                    {
                        AddFinalPolys(polys2, finalPolys);
                        return;
                    }

                    BreakdownToSquaresAndTriangles(polys1, finalPolys);
                    BreakdownToSquaresAndTriangles(polys2, finalPolys);
                    return;
                }
            }

            Polygon poly1 = new Polygon();
            Polygon poly2 = new Polygon();
            cornerIdx = pPoly.CircIndex(cornerIdx);
            // Otherwise the shape is cut from its widest corner to the corner about halfway round.
            // For example, with 5 corners a cut from corner 1 goes to corner 3.
            int oppositeIdx = pPoly.CircIndex(cornerIdx + (numPts / 2));
            pPoly.Divide(cornerIdx, oppositeIdx, out Sketch.Sys.GeomD part1GeomD, out Sketch.Sys.GeomD part2GeomD);

            poly1.AddPoints(part1GeomD);
            poly2.AddPoints(part2GeomD);
            BreakdownToSquaresAndTriangles(poly1, finalPolys);
            BreakdownToSquaresAndTriangles(poly2, finalPolys);
        }

        private static void AddFinalPolys(Sketch.Sys.Polygons polys, Sketch.Sys.Polygons finalPolys)
        {
            for (int i = polys.Count, idx = 0; idx < i; idx++)
            {
                AddFinalPoly(polys[idx], finalPolys);
            }
        }

        private static void AddFinalPoly(Sketch.Sys.Polygon pPoly, Sketch.Sys.Polygons finalPolys)
        {
            // Pieces with zero or negative area are dropped, so slivers left by cutting never
            // appear in the results.
            if (pPoly.AreaXY().GT0())
            {
                pPoly.CoalesceColinearSidesXY(.001); //should clean up a lot of the colinear points
                finalPolys.Add(pPoly);
            }
        }
    }
}
