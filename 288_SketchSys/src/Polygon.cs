using System.Collections.Generic; 
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Utils;

namespace Sketch.Sys
{
    /// <summary>
    /// Models a polygon as an ordered collection of points.   
    /// </summary>
    [System.Serializable]
    public class Polygon : GeomD
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Polygon"/> class.
        /// </summary>
        public Polygon()
            : base(8)
        { }

        /// <summary>
        /// Constructor for building a polygon from a polygon
        /// </summary>
        /// <param name="init">Initial polygon</param>
        public Polygon(Polygon init)
            : base(init)
        {}


        public Polygon(GeomD otherGeometry)
            : base(otherGeometry)
        { }


        /// <summary>
        /// Initializes a new instance of the <see cref="Polygon"/> class.
        /// </summary>
        /// <param name="allocateForPoints">Number of points to allocate</param>
        public Polygon(int allocateForPoints)
            : base(allocateForPoints)
        {}


        /// <summary>
        /// Initializes a new instance of the <see cref="Polygon"/> class.
        /// </summary>
        /// <param name="points">Polygon points</param>
        public Polygon(IList<PointD> points)
            : base(points)
        { }


        /// <summary>
        /// Initializes a new instance of the <see cref="Polygon"/> class.
        /// </summary>
        /// <param name="p0">Polygon point 0</param>
        /// <param name="p1">Polygon point 1</param>
        /// <param name="p2">Polygon point 2</param>
        public Polygon(PointD p0, PointD p1, PointD p2)
            : this(3)
        {
            _points[0] = p0;
            _points[1] = p1;
            _points[2] = p2;
            _numPoints = 3;
            _isDirty = true;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="Polygon"/> class.
        /// </summary>
        /// <param name="p0">Polygon point 0</param>
        /// <param name="p1">Polygon point 1</param>
        /// <param name="p2">Polygon point 2</param>
        /// <param name="p3">Polygon point 3</param>
        public Polygon(PointD p0, PointD p1, PointD p2, PointD p3)
            : this(4)
        {
            _points[0] = p0;
            _points[1] = p1;
            _points[2] = p2;
            _points[3] = p3;
            _numPoints = 4;
            _isDirty = true;
        }

        /// <summary>
        /// Creates a rectangle with the specified width and height
        /// </summary>
        /// <param name="width">Rectangle width</param>
        /// <param name="height">Rectangle height</param>
        /// <returns>Rectangle</returns>
        public static Polygon CreateRect(double width, double height)
        {
            return new Polygon(PointD.Origin, new PointD(width, 0, 0),
                new PointD(width, height, 0), new PointD(0, height, 0));
        }

        public static Polygon CreateRect(PointD start, double width, double height)
        {
            return new Polygon(start, start + new PointD(width, 0, 0),
                start + new PointD(width, height, 0), start + new PointD(0, height, 0));
        }


        /// <summary>
        /// Computes the plane equation for the polygon (with equation coefficients normalized)
        /// </summary>
        /// <returns>Plane equation for the polygon</returns>
        /// <seealso cref="PlaneEq"/>
        public PlaneEq CalcPlaneEquation()
        {
            return CalcPlaneEquation(false);
        }


        /// <summary>
        /// Calcs the plane equation.
        /// </summary>
        /// <param name="fast">fast calculation could be inaccurate for non-planar</param>
        /// <returns>Plane equation for the polygon (with equation coefficients normalized)</returns>
        /// <seealso cref="PlaneEq"/>
        public PlaneEq CalcPlaneEquation(bool fast)
        {
            // With fewer than three points no plane is defined, and PlaneEq.Empty is returned.
            if (Count < 3) 
                return PlaneEq.Empty;

            PlaneEq eq;
            // The three-point plane depends only on the first three vertices. If those are
            // collinear or the outline is not planar, the result can be wrong.
            if (fast || Count == 3)
            { 
                eq = PlaneEq.CreateFrom3Points(_points[0], _points[1], _points[2]);
            }
            else
            {
                // Newell's method adds a term for every side, so the normal is an average over all
                // vertices and stays stable for nearly planar or slightly concave outlines. The
                // plane passes through the vertex centroid.
                PointD normal = PointD.Origin;
                PointD center = PointD.Origin;
                int count = Count;
                PointD cur = _points[count - 1];
                for (int i = 0; i < count; ++i)
                {
                    var next = _points[i];
                    normal = new PointD
                    (
                        normal.X + (cur.Y - next.Y) * (cur.Z + next.Z),
                        normal.Y + (cur.Z - next.Z) * (cur.X + next.X),
                        normal.Z + (cur.X - next.X) * (cur.Y + next.Y)
                    );

                    center += cur;
                    cur = next;
                }

                // The centroid is the plain average of the vertices, not the area centroid. It
                // serves only to fix the plane offset D.
                center *= (1.0 / count);

                normal = normal.Normalize();
                eq = new PlaneEq(normal.X, normal.Y, normal.Z, -(center.DotProduct(normal)));
            }

            return eq;
        }


        /// <summary>
        /// Is the polygon polygon concave
        /// </summary>
        /// <returns>True if the polygon is concave</returns>
        /// <remarks>Polygon must be closed</remarks>
        public bool IsConcave()
        {
            if (Count == 0)
            {
                return false;
            }

            // flatten the polygon to world Flop
            Polygon flattenedPolygon = new Polygon(this);
            Transform transform = new Transform();
            Transform inverse = new Transform();
            // The outline is first rotated onto the XY plane so that the Z of each cross product
            // gives the turn direction whatever the face's tilt.
            flattenedPolygon.DeprecatedGetFlopXYMatrix(transform, inverse);
            flattenedPolygon.Transform(transform);

            // crossProduct from the first two points
            PointD vector0 = flattenedPolygon.GetSideNonNormalizedVector(0);
            PointD vector1 = flattenedPolygon.GetSideNonNormalizedVector(1);
            PointD crossProduct = PointD.CrossProduct(vector0, vector1);

            // flag if it's z > 0 or z <= 0
            bool isZGreaterThanZero = (crossProduct.Z <= 0.0f);

            // go through all the points and check if the normal points the same way as the first.
            int count = flattenedPolygon.Count;
            // Side count - 1 is paired with side 0 through CircIndex, so every corner is checked.
            for (int i = 1; i < (count); i++)
            {
                vector0 = flattenedPolygon.GetSideNonNormalizedVector(i);
                vector1 = flattenedPolygon.GetSideNonNormalizedVector(flattenedPolygon.CircIndex(i + 1));

                crossProduct = PointD.CrossProduct(vector0, vector1);

                // if it changed normal directions, the polygon is concave
                if (isZGreaterThanZero != (crossProduct.Z <= 0.0f))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Is the polygon polygon concave
        /// </summary>
        /// <returns>True if the polygon is concave</returns>
        public bool IsConcaveXY()
        {
            if (Count < 3)
            {
                return false;
            }

            // Here the last side is paired with side 0 first. The loop then checks sides 0 to
            // count - 2 against their successors, with no wrap-around.
            PointD lastXYNormalizedVector = GetSideNonNormalizedVector(CircIndex(-1));
            // crossProduct from the last and the first side
            PointD iXYNormalizedVector = GetSideNonNormalizedVector(0);
            double crossProductZ = PointD.CrossProductXY(lastXYNormalizedVector, iXYNormalizedVector);

            // flag if it's z > 0 or z <= 0
            bool isZGreaterThanZero = (crossProductZ <= 0.0f);

            // go through all the points and check if the normal points the same way as the first.
            int count = Count;
            // Collinear sides give a cross Z of 0, which counts as the same group as negative
            // turns.
            for (int i = 0; i < (count - 1); i++)
            {
                PointD thisIXYNormalizedVector = GetSideNonNormalizedVector(i);
                iXYNormalizedVector = GetSideNonNormalizedVector(i + 1);
                crossProductZ = PointD.CrossProductXY(thisIXYNormalizedVector, iXYNormalizedVector);

                // if it changed normal directions, the polygon is concave
                if (isZGreaterThanZero != (crossProductZ <= 0.0f))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Get the surface normal of the polygon
        /// </summary>
        /// <returns>Surface normal of polygon</returns>
        /// <remarks>Assumes polygon is planar</remarks>
        public PointD GetSurfaceNormal()
        {
            return GetSurfaceNormal(false);
        }


        /// <summary>
        /// Get the surface normal of the polygon
        /// </summary>
        /// <returns>Surface normal of polygon</returns>
        /// <remarks>Assumes polygon is planar</remarks>
        public PointD GetSurfaceNormal(bool fast)
        {
            PlaneEq eqn = CalcPlaneEquation(fast);
            return new PointD(eqn.A, eqn.B, eqn.C);
        }

        /// <summary>
        /// Finds the squared XY distance from the point to the closest side of the polygon.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public double ClosestDistSquaredXY(PointD pt)
        {
            double minDist = double.MaxValue;
            int count = Count;
            for (int i = 0; i < count; ++i)
            {
                LineSeg side = GetSide(i);
                PointD ptTest;
                double sideT = side.SnapPointXY(pt, out ptTest, 1e-06);
                double dist;
                // A parameter in [0,1] means the foot of the perpendicular lies on the side.
                // Otherwise the nearer end point is used.
                if (sideT >= 0.0 && sideT <= 1.0)
                {
                    // This point snaps within the extents of the segment
                    PointD deltaV = pt - ptTest;
                    dist = deltaV.MagnitudeSquaredXY;
                }
                else
                {
                    // This points snaps beyond one of the endpoints of the segment.
                    PointD end = side.GetPoint((sideT > 1.0) ? 1 : 0);
                    dist = end.DistanceSquared2D(pt);
                }

                if (dist < minDist)
                {
                    minDist = dist;
                }
            }

            // An empty polygon reports 0, not double.MaxValue.
            if (count <= 0)
            {
                // This is an empty polygon
                return 0.0;
            }
            else
            {
                return minDist;
            }
        }


        public double ClosestDistXY(PointD pt)
        {
            return System.Math.Sqrt(ClosestDistSquaredXY(pt));
        }

        /// <summary>
        /// Return the counter clockwise ordering of three points.
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns>-1 if clockwise, 1 if counter clockwise.</returns>
        public static int CCW(PointD p0, PointD p1, PointD p2)
        {
			// Just looking at the X and Y axes.
            double dx1 = p1.X - p0.X;
            double dx2 = p2.X - p0.X;
            double dy1 = p1.Y - p0.Y;
            double dy2 = p2.Y - p0.Y;
            // The strict comparison means collinear points return -1, the same as clockwise.
            if (dx1 * dy2 > dy1 * dx2)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Return true if the specified projected point intersects the specified edge of the
        /// polygon.
        /// </summary>
        /// <param name="pt">Point to project onto the polygon</param>
        /// <param name="rayPtX">X coordinate of the end of the projection ray</param>
        /// <param name="edgePt0">First point of the edge</param>
        /// <param name="edgePt1">Second point of the edge</param>
        /// <param name="colinear">Set to true if the point lies on the edge</param>
        /// <param name="epsilon"> The linear epsilon used to match points that are close together. </param>
        /// <returns></returns>
        private static bool StrictIntersectXY(PointD pt, double rayPtX,
                                              PointD edgePt0, PointD edgePt1,
                                              out bool colinear,
                                              double epsilon)
        {

            colinear = false;

			double u, v;
            double deltaedgeX = edgePt1.X - edgePt0.X;
            double deltaedgeY = edgePt1.Y - edgePt0.Y;
            double ux = pt.X - edgePt0.X;
            double uy = pt.Y - edgePt0.Y;
			// An edge shorter than epsilon in both X and Y has no usable direction, so u is pushed
			// to double.MaxValue and the on-edge test below is skipped for it.
			if (deltaedgeX <= epsilon && deltaedgeX >= -epsilon && deltaedgeY <= epsilon && deltaedgeY >= -epsilon)
				u = double.MaxValue; 
			else {
				double numerator = ux * deltaedgeX + uy * deltaedgeY;
				double denominator = deltaedgeX * deltaedgeX + deltaedgeY * deltaedgeY;
				// u is the parameter of pt projected onto the edge line: 0 at edgePt0 and 1 at
				// edgePt1. For example, an edge from (0,0) to (10,0) with pt (4,3) gives u = 40 /
				// 100 = 0.4.
				u = numerator / denominator;
			}

			double absDeltaX = System.Math.Abs(deltaedgeX);
			double absDeltaY = System.Math.Abs(deltaedgeY);
			double maxDelta = System.Math.Max(absDeltaX, absDeltaY);
			double epsilonRelativeToMaxDelta;
			if (maxDelta == 0)
				epsilonRelativeToMaxDelta = 0;
			else
				epsilonRelativeToMaxDelta = epsilon / maxDelta;
			if (u >=-epsilonRelativeToMaxDelta && u <= epsilonRelativeToMaxDelta + 1) {
				// Point is within the perpendicular range of the end of the line segment (edge of the polygon).
                PointD vector = new PointD( deltaedgeX * u + edgePt0.X, deltaedgeY * u + edgePt0.Y, 0.0);
				// The extra 1e-11 keeps a point that lies exactly at epsilon from being rejected
				// by rounding.
				if (vector.IsEqualByDistanceXY(pt, epsilon + 0.00000000001)) {
					colinear = true;
					// A point on the edge reports no crossing. The caller decides from colinear
					// whether that counts as inside.
					return false;
				}
			}

            // Let the point of interest be P = (x,y), and polygon edge/side be denoted by AB.  
            // The point of interest (ray origin) must lie within the distance of the edge as 
            // established by A and B.

            double deltaYrp = rayPtX - pt.X;

			// The ray runs in +X from pt to rayPtX, so deltaYrp is always positive here; this sign
			// test and the next one together ask whether the edge's two Y values sit on opposite
			// sides of pt.Y, and the edge is skipped when both lie on the same side.
			int factorQuadrant = (deltaYrp * (- uy) > 0.0) ? 1 : -1;
			double deltaY01 = edgePt1.Y - pt.Y;
			int checkQuadrant = (deltaYrp * deltaY01 > 0.0f) ? 1 : -1;
			// A product of 1 means both end points of the edge are on the same side of the ray's Y
			// line, so the edge cannot cross the ray.
			if (factorQuadrant * checkQuadrant == 1) // Different quadrant
                return false;

            // Check the quadrant of the point
            int factorQuadrant2 = (deltaedgeX * uy > deltaedgeY * ux) ? 1 : -1;

            // Check the quadrant of the polygon edge
            double deltaXrp = rayPtX - edgePt0.X;          
            // This repeats the side test for the far end of the ray, using rayPtX in place of
            // pt.X. When the origin and the far end lie on the same side of the edge line, the ray
            // does not reach the edge.
            int checkQuadrant2 = (deltaedgeX * uy > deltaedgeY * deltaXrp) ? +1 : -1;
            if (factorQuadrant2 * checkQuadrant2 == 1) // Different quadrant
                return false;
            return true;

        }

        /// <summary>
        /// Calculates the amount that this polygon is in intersection with the comp or comp's holes polygon.  Intrusion value is a linear measure
        /// of the max penetration from any of the combined polygon edges.
        /// </summary>
        /// <param name="comp">Polygon or hole to compare</param>
        /// <returns>Maximum intrusion distance.  In the event that the polygons supplied are outside of each other 0.0 is returned.</returns>
        public double GetLargestAmountOfIntrusionWithOtherPolyXY(Polygon comp)
        {
            return GetLargestAmountOfIntrusionWithOtherPolyXY(comp, 1.0e-06, 1.0);
        }

        public double GetLargestAmountOfIntrusionWithOtherPolyXY(Polygon comp, double ptInSideEps, double offsetDist)
        {
            double maxIntrusionDistance = 0.0;
            if (comp == null)
            {
                return maxIntrusionDistance;
            }

            Polygon polySource = this;
            Polygon polyTarget = comp;

            BoundingCube polyTgtBC = comp.GetBoundingCube();

            // loop thru the items of the polygon A.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < polySource.Count; j++)
                {
                    PointD ptInit = polySource[j];
                    int edgeNum;
                    // The cheap box test runs before the full point-in-polygon test.
                    if (polyTgtBC.IsPtInsideXY(ptInit, ptInSideEps) 
                        && polyTarget.IsPtInside(ptInit, false, out edgeNum, ptInSideEps))
                    {
                        // A source vertex that lies on the target's boundary is moved offsetDist
                        // along each neighbouring edge. It counts only if one of those moved
                        // points is strictly inside, so shapes that merely touch report no
                        // intrusion.
                        if (edgeNum >= 0)
                        {
                            // point is on an edge.  Check to see if just slightly in is colliding with target poly.
                            int polySourceCircularNext = polySource.CircGetNextNonDuplicatePointXY(j, true, ptInSideEps);
                            int polySourceCircularPrev = polySource.CircGetNextNonDuplicatePointXY(j, false, ptInSideEps);

                            PointD ptInitNext;
                            if (polySourceCircularNext >= 0)
                            {
                                PointD ptNext = polySource.CircGetPoint(polySourceCircularNext);
                                LineSeg lineSegNext = new LineSeg(ptInit, ptNext);
                                double lenNextSeg = lineSegNext.GetLengthXY();
                                // offsetDist is turned into a parameter on the segment. For
                                // example, 1.0 on a side 50 long gives t = 0.02. A zero-length
                                // side keeps the vertex.
                                double geomtOffsetTNext = lenNextSeg > 0.0 ? offsetDist / lenNextSeg : 0.0;
                                ptInitNext = lineSegNext.GetPointByT(geomtOffsetTNext);
                            }
                            else
                                ptInitNext = ptInit;

                            PointD ptInitPrev;
                            if (polySourceCircularPrev >= 0)
                            {
                                PointD ptPrev = polySource.CircGetPoint(polySourceCircularPrev);
                                LineSeg lineSegPrev = new LineSeg(ptInit, ptPrev);
                                double lenPrevSeg = lineSegPrev.GetLengthXY();
                                double geomtOffsetTPrev = lenPrevSeg > 0.0 ? offsetDist / lenPrevSeg : 0.0;
                                ptInitPrev = lineSegPrev.GetPointByT(geomtOffsetTPrev);
                            }
                            else
                                ptInitPrev = ptInit;

                            bool isInSide = polyTarget.IsPtInside(ptInitNext, true, out edgeNum, ptInSideEps);
                            if(!isInSide)
                                isInSide = polyTarget.IsPtInside(ptInitPrev, true, out edgeNum, ptInSideEps);
                            if (!isInSide)
                                // Point is not in side and it is on an edge.  Assert isn't colliding and move on.
                                continue;
                        }

                        int collDetEdgeNum = 0;
                        double minInitPtDist = double.MaxValue;
                        for(int k=0;k<polyTarget.Count;k++)
                        {
                            PointD ptA;
                            PointD ptB;
                            polyTarget.GetSide(k, out ptA, out ptB);
                            // The target edge is moved to the source point's Z so that the
                            // distance is measured in plan.
                            ptA = ptA.SetZ(ptInit.Z);
                            ptB = ptB.SetZ(ptInit.Z);
                            LineSeg tgtEdge = new LineSeg(ptA, ptB);

                            // Finds the perpendicular distance from the detector point to the target poly edge.
                            double dist = System.Math.Sqrt(tgtEdge.PerpendicularDistanceSquared(ptInit));
                            if (dist > ptInSideEps)
                                minInitPtDist = System.Math.Min(minInitPtDist, dist);
                            else
                            {
                                // 2 intersections with the edges of the polygon is considered to actually be on an
                                // edge.
                                ++collDetEdgeNum;
                                // A point within ptInSideEps of two target edges sits at a target
                                // corner and adds no intrusion.
                                if (collDetEdgeNum >= 2)
                                    break;
                            }
                        }

                        if (collDetEdgeNum < 2)
                            maxIntrusionDistance = System.Math.Max(maxIntrusionDistance, minInitPtDist);
                    }
                }

                // The second pass swaps roles so that vertices of comp inside this polygon count
                // too.
                polySource = comp;
                polyTarget = this;
                polyTgtBC = polyTarget.GetBoundingCube();
            }

            return maxIntrusionDistance;
        }

        /// <summary>
        /// Finds if a point is inside polygon
        /// </summary>
        /// <param name="pt">Query point</param>
        /// <returns>TRUE if the point pt is completely inside the polygon, including edges</returns>
        /// <remarks>observes non-strict point inclusion within polygon</remarks>
        /// <seealso cref="PointD"/>
        public bool IsPtInside(PointD pt)
        {
            int edgeNum = 0;
            return IsPtInside(pt, false, out edgeNum, 1e-06);
        }

        /// <summary>
        /// Finds if a point is inside polygon
        /// </summary>
        /// <param name="pt">Query point</param>
        /// <param name="strictlyInside">When true, points on an edge are not inside</param>
        /// <returns>TRUE if the point is inside the polygon</returns>
        /// <seealso cref="PointD"/>
        public bool IsPtInside(PointD pt, bool strictlyInside)
        {
            int edgeNum = 0;
            return IsPtInside(pt, strictlyInside, out edgeNum, 1e-06);
        }

        public bool IsPtInside(PointD pt, bool strictlyInside, out int edgeNum)
        {
            return IsPtInside(pt, strictlyInside, out edgeNum, 1e-06);
        }


        public bool IsPtInside(PointD pt, bool strictlyInside, out int edgeNum, double eps)
        {
            // edgeNum stays -1 unless the point is found on an edge, and callers use edgeNum >= 0
            // as the on-edge signal.
            edgeNum = -1;
            BoundingCube bc = GetBoundingCube();
            // The box test with the same eps rejects far points early and makes bc.Hi.X safe to
            // use as the ray bound below.
            if (!bc.IsPtInsideXY(pt, eps))
            {
                return false;
            }

            // Pick a point to see if pt for the ray is inside.
            double rayPtX = bc.Hi.X + 100.0;

            // I move the detector up and down along the testing line by the smallest amount.  This is 1.0E-11 + the linear epsilon for matching points.
            // that should be well within the rounding error for a linear dimension on a polygon.
            double upEpsilon = eps + 0.00000000001;

            double yUpterEps = pt.Y + upEpsilon;
            double yDownterEps = pt.Y - upEpsilon;
            double xLeftLessEps = pt.X - upEpsilon;

            // Keep track of how many edges we have passed thru before ptInit.
            int edgesCrossed = 0;

            // Determine if result is inside or outside
            for (int i = 0; i < _numPoints; ++i)
            {
                PointD pt0 = _points[i];
                PointD pt1 = ((i + 1) == _numPoints) ? _points[0] : _points[i + 1];

                // If both points are above, below or left of the point, cycle to the next one
                if ((yUpterEps < pt0.Y && yUpterEps < pt1.Y) ||
                    (yDownterEps > pt0.Y && yDownterEps > pt1.Y) ||
                    (xLeftLessEps > pt0.X && xLeftLessEps > pt1.X))
                {
                    continue;
                }

                bool colinear;
                bool isIn = StrictIntersectXY(pt, rayPtX, pt0, pt1, out colinear, eps);
                if (colinear)
                {
                    // The point lies on this edge.
                    edgeNum = i;
                    // The first edge found to hold the point ends the search, so edgeNum names
                    // that edge and any later edge sharing the point is not reported.
                    return !strictlyInside;
                }

                if (isIn)
                {
                    ++edgesCrossed;
                }
            }

            // Point is outside when the edges crossed is even.
            return ((edgesCrossed & 1) == 1);
        }



        public bool IsPtInsideInternal(PointD pt)
        {
            BoundingCube bc = GetBoundingCube();
            if (!bc.IsPtInsideXY(pt, 1e-06))
            {
                return false;
            }

            double rayPtX = bc.Hi.X + 100.0;

            // These bands mirror IsPtInside with eps fixed at 1e-06 plus the same 1e-11 pad,
            // written out as one constant.
            double yUpterEps = pt.Y + 1.00001e-06;
            double yDownterEps = pt.Y - 1.00001e-06;
            double xLeftLessEps = pt.X - 1.00001e-06;

            int edgesCrossed = 0;

            for (int i = 0; i < _numPoints; ++i)
            {
                PointD pt0 = _points[i];
                PointD pt1 = ((i + 1) == _numPoints) ? _points[0] : _points[i + 1];

                // If both points are above, below or left of the point, cycle to the next one
                if ((yUpterEps < pt0.Y && yUpterEps < pt1.Y) ||
                    (yDownterEps > pt0.Y && yDownterEps > pt1.Y) ||
                    (xLeftLessEps > pt0.X && xLeftLessEps > pt1.X))
                {
                    continue;
                }

                bool isIn;
                bool colinear;
                isIn = StrictIntersectXY(pt, rayPtX, pt0, pt1, out colinear, 1e-06);
                if (colinear)
                {
                    // Got close enough to the edge that its colinear (within the epsilon 1E-06).
                    return true;
                }

                if (isIn)
                {
                    ++edgesCrossed;
                }
            }

            // When the edges crossed is odd the point is inside.
            return ((edgesCrossed & 1) == 1);
        }


        
        public bool IsRectangleOrTrapazoidOldDeadFunction()
        {
            return IsRectangle(true);
        }



        /// <summary>
        /// Determines if the polygon is a rectangle
        /// </summary>
        /// <returns>TRUE if the polygon is 4-sided and all opposite distances are equivalent</returns>
        public bool IsRectangle(bool oldVersion)
        {
            // Merging collinear sides changes this polygon, so checking for a rectangle can remove
            // points.
            CoalesceColinearSides();
            if (_numPoints != 4) return false;

            // Check length of pairs
            var pt0 = _points[0];
            var pt1 = _points[1];
            var pt2 = _points[2];
            var pt3 = _points[3];
            double pairOne = pt0.Distance(pt1);
            double pairTwo = pt2.Distance(pt3);
            // Opposite sides may differ by up to 7.9375 in length. The diagonals, checked further
            // down, use the same tolerance.
            if (System.Math.Abs(pairTwo - pairOne) > 7.9375)
            {
                return false;
            }

            // When oldVersion is true the second pair of opposite sides is not compared, so some
            // trapezoids also pass.
            if ( !oldVersion )
            {
                pairTwo = pt1.Distance(pt2);
                double pairThree = pt3.Distance(pt0);
                if (System.Math.Abs(pairThree - pairTwo) > 7.9375)
                {
                    return false;
                }
            }

            // Check diagonals
            pairOne = pt0.Distance(pt2);
            pairTwo = pt1.Distance(pt3);
            if (System.Math.Abs(pairTwo - pairOne) > 7.9375)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Returns the signed 2D area of the polygon
        /// </summary>
        /// <returns>Signed polygon area, returns zero for polygons with less than 3 points</returns>
        public double SignedAreaXY()
        {
            // For less than 3 points the area is zero
            if (_numPoints < 3)
                return 0.0;

            // Sum the individual components
            int q;
            int p;
            double sum = 0.0;
            p = _numPoints - 1;
            for (q = 0; q < _numPoints; ++q)
            {
                // Shoelace sum. For example, the square (0,0),(2,0),(2,2),(0,2) gives a sum of 8,
                // so the area is 4. The result is positive for counter-clockwise order.
                sum += _points[p].X * _points[q].Y - _points[q].X * _points[p].Y;
                p = q;
            }

            return sum / 2.0;
        }

        /// <summary>
        /// Returns the area of the polygon.  
        /// </summary>
        /// <param name="eq">Plane normal to use for area calculations</param>
        /// <returns>Area of polygon</returns>
        /// <remarks>Uses signed area to calculate area</remarks>
        public double Area(PlaneEq eq)
        {
            //adaptation of code for finding signed area of Planar 3D GEOMETRY
            //algo source: http://geomalgorithms.com/a01-_area.html
            PointD err = PointD.Origin;

            //for any poylgon of n vertices V0,V1, ... Vn-1
            //area= 1/2 * N*(sum(CROSS(V[i], V[i+1]))), when i=0 to n-1
            //where N is the unit normal vector of the polygon, CROSS is defined in PointD

            //step1: calculate the sum of cross products of vertices
            int numPoints;
            {
                numPoints = Count;

                int pt0idx = 0;
                for (; pt0idx < numPoints; ++pt0idx)
                {
                    //get the pt vector
                    PointD pt1 = CircGetPoint(pt0idx + 1);
                    // The sum of vertex cross products is twice the vector area. Projected on the
                    // unit normal it gives the signed area in any plane.
                    PointD crossProduct = PointD.CrossProduct(_points[pt0idx], pt1);
                    err = err + crossProduct;
                }
            }

            //step2: multiply with normal vector of the surface
            PointD normal = new PointD(eq.A, eq.B, eq.C);
            // The sign follows the normal that was passed in. Area() uses the polygon's own
            // normal, so its result is normally positive.
            return normal.DotProduct(err) / 2.0;
        }

        
        /// <summary>
        /// Computes the area of this polygon.
        /// </summary>
        /// <returns>Area of polygon</returns>
        /// <remarks>Uses signed area to calculate area</remarks>
        public double Area()
        {
            if( Count < 3 )
            {
                return 0;
            }

            PlaneEq eq = CalcPlaneEquation();
            return Area(eq);
        }

        /// <summary>
        /// Computes & returns the vector area of the polygon starting in arbitrary direction
        /// </summary>
        /// <returns>Vector of polygon area</returns>
        public PointD VectorArea()
        {
            int count = Count;
            PointD area = PointD.Origin;
            for (int i = 0; i < count; ++i)
            {
                PointD vec0;
                PointD vec1;
                GetSide(i, out vec0, out vec1);
                PointD vectorArea = PointD.CrossProduct(vec0, vec1);
                area += vectorArea;
            }
            // Half of the sum of cross products is the vector area. Its length is the area and its
            // direction is the normal of the outline's winding.
            area /= 2.0;

            return area;
        }

		
        public double GetLongestDistance()
        {
            LineSeg longestLS = null;
            double maxDist = 0;

            for (int i = 0; i < Count; ++i)
            {
                var side = GetSide(i);
                double distSquared = side.GetLengthSquared();
                if (maxDist < distSquared)
                {
                    longestLS = side;
                    maxDist = distSquared;
                }
            }

            if (longestLS == null)
                return 0.0;

            // The longest side is only a direction. The return value is the spread of all vertices
            // projected on it, which equals that spread times the side's length, since dir is not
            // normalized.
            var dir = longestLS.GetVector();
            double min = double.MaxValue;
            double max = double.MinValue;

            if (_points.Length == 0) return 0.0;

            // This loop goes over only the first _numPoints entries of the _points array.
            foreach (var vert in _points.Take(_numPoints))
            {
                double rslt = vert.DotProduct(dir);
                min = System.Math.Min(min, rslt);
                max = System.Math.Max(max, rslt);
            }

            return (max - min);
        }
        
        public double Perimeter()
        {
            if (_numPoints < 3)
                return 0.0;
            return Perimeter(true);
        }


        /// <summary>
        /// Finds the longest and shortest side
        /// </summary>
        /// <param name="longSeg">OUT: Longest Side on Exit</param>
        /// <param name="shortSeg">OUT: Shortest Side on Exit</param>
        public void LongShort(out double longSeg, out double shortSeg)
        {
            longSeg = double.MinValue;
            shortSeg = double.MaxValue;

            // Traverse adjacent vertices
            int endI = _numPoints - 1;
            int i;
            for (i = 0; i < endI; ++i)
            {
                double dist = _points[i].Distance(_points[i + 1]);

                if (dist > longSeg)
                    longSeg = dist;

                if (dist < shortSeg)
                    shortSeg = dist;
            }

            double check = _points[endI].Distance(_points[0]);

            if (check > longSeg)
                longSeg = check;

            if (check < shortSeg)
                shortSeg = check;
        }


        /// <summary>
        /// Calculates the plane intersection with a LineSeg
        /// </summary>
        /// <param name="line">Line to test</param>
        /// <param name="intersectT">OUT: t 0 to 1 will be on the line -1 to 2 are the entire line edges</param>
        /// <returns>Returns TRUE if an intersection was found, and the appropriate member data filled
        /// when there is no intersection, returns FALSE and intersectT = max_value</returns>
        public bool CalcPlaneIntersection(LineSeg line, out double intersectT)
        {
            return CalcPlaneIntersection(line, out intersectT, CalcPlaneEquation());
        }
        /// <summary>
        /// Calculates the plane intersection with a LineSeg
        /// </summary>
        /// <param name="line">Line to test</param>
        /// <param name="intersectT">OUT: t 0 to 1 will be on the line -1 to 2 are the entire line edges</param>
        /// <param name="eq">Current plane equation</param>
        /// <returns>Returns TRUE if an intersection was found, and the appropriate member data filled
        /// when there is no intersection, returns FALSE and intersectT = max_value</returns> 
        public bool CalcPlaneIntersection(LineSeg line, out double intersectT, PlaneEq eq)
        {
            PointD p0 = line.P0;
            PointD p1 = line.P1;
            // denom is the normal's dot product with the line direction. Zero means the line runs
            // parallel to the plane.
            double denom = eq.A * (p1.X - p0.X) + eq.B * (p1.Y - p0.Y) + eq.C * (p1.Z - p0.Z);

            // Test that the line is not parallel to the plane
            if (SktMathExt.EQ0(denom))
            {
                // End result: No Intersection
                intersectT = double.MaxValue;
                return false;
            }

            // Solving n·(p0 + t(p1 - p0)) + D = 0 gives t = -(n·p0 + D) / denom. A value in [0,1]
            // lies between the end points.
            intersectT = eq.A * p0.X + eq.B * p0.Y + eq.C * p0.Z + eq.D;
            // Change sign to get t param into (0.0, 1.0) if w/in line extents
            intersectT = -intersectT / denom;

            // Intersection made
            return true;
        }

        /// <summary>
        /// Tests if a specified point lies on a side of this polygon.
        /// </summary>
        /// <param name="pt">Point to test</param>
        /// <returns>Returns the side on which the point lies, -1 if none.</returns>
        public int PointOnSide(PointD pt)
        {
            int edgeNum;
            IsPtInside(pt, true, out edgeNum);
            return edgeNum;
        }

        /// <summary>
        /// Finds the nearest side to the 3D point
        /// </summary>
        /// <param name="pt">3D point</param>
        /// <returns>Returns the side of the polygon that the point is nearest to.</returns>
        /// <remarks>Side is found by proximity to a side.  Polygon needs to be planar for this method</remarks>
        /// <seealso cref="PointD"/>
        public int FindClosestSide(PointD pt)
        {
            double minT = double.MaxValue;
            int minSide = -1;

            for (int i = 0; i < Count; ++i)
            {
                LineSeg side = GetSide(i);
                double snapT = side.SnapT(pt);

                // Only sides whose perpendicular foot falls strictly inside the side are
                // considered. A point beyond every side returns -1.
                if (snapT > 0.0 && snapT < 1.0)
                {
                    double maxT = side.DistanceSquaredXY(pt);
                    if (maxT < minT)
                    {
                        minSide = i;
                        minT = maxT;
                    }
                }
            }

            return minSide;
        }

        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AminB">Calculated polygons part
        /// of this polygon, not part of the other</param> 
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <param name="BminA">Calculated polygons part
        /// of other polygon, not part of this</param> 
        /// <returns>
        /// TRUE if poly intersects a. Further diagnostics can be determined by adding the optional
        /// out parameters flags, AminB, AandB, and BminA.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AminB, Polygons AandB, Polygons BminA) 
        {
            PolygonIntersect.PolyIntFlag flags;
            return IntersectXY(poly, AminB, AandB, BminA, out flags, 1e-06);
        }


        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AminB">Calculated polygons part
        /// of this polygon, not part of the other</param> 
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <param name="BminA">Calculated polygons part
        /// of other polygon, not part of this</param> 
        /// <param name="flags">Flags to indicate both coded calculations on out</param> 
        /// <returns>
        /// TRUE if poly intersects a. Further diagnostics can be determined by adding the optional
        /// out parameters flags, AminB, AandB, and BminA.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AminB, Polygons AandB, Polygons BminA, out PolygonIntersect.PolyIntFlag flags, double epsilon)
        {
            PolygonIntersect polyIntersect = new PolygonIntersect();
            return polyIntersect.IntersectXY(this, poly, AminB, AandB, BminA, null, out flags, epsilon);
        }


        /// <summary>
        /// Intersects this polygon with a polygon,
        /// returns intersection
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <returns>
        /// TRUE if poly intersects a. You must call the overloaded version of IntersectXY after
        /// this to populate the polygons with intersecting/union polygons
        /// </returns>
        public bool IntersectXY(Polygon poly) 
        {
            PolygonIntersect.PolyIntFlag flags;
            return IntersectXY(poly, out flags, 1e-06);
        }

        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="flags">Flags to indicate both coded calculations on out</param> 
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, out PolygonIntersect.PolyIntFlag flags)
        {
            return IntersectXY(poly, out flags, 1e-06);
        }

        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="flags">Flags to indicate both coded calculations on out</param>
        /// <param name="epsilon">Users approximation for fittable lines and points</param>
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, out PolygonIntersect.PolyIntFlag flags, double epsilon)
        {
            return PolygonIntersect.StaticIntersectXY(this, poly, out flags, epsilon);
        }


        /// <summary>
        /// Outputs subPolygons of this polygon as A and non-intersecting parts of poly clipped off.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AminB">Calculated polygons, smaller than the parent func </param>
        /// <returns>
        /// TRUE if any subpolygons are created.
        /// </returns>
        public bool SubtractXY(Polygon poly, Polygons AminB)
        {
            PolygonIntersect.PolyIntFlag flags;
            return SubtractXY(poly, AminB, out flags, 1e-06);
        }
        

        /// <summary>
        /// Outputs subPolygons of this polygon as A and non-intersecting parts of poly clipped off.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AminB">Calculated polygons, smaller than the parent func </param>
        /// <param name="flags">Flags to indicate both coded calculations on out</param>
        /// <returns>
        /// TRUE if any subpolygons are created.
        /// </returns>
        public bool SubtractXY(Polygon poly, Polygons AminB, out PolygonIntersect.PolyIntFlag flags)
        {
            return SubtractXY(poly, AminB, out flags, 1e-06);
        }


        /// <summary>
        /// Outputs subPolygons of this polygon as A and non-intersecting parts of poly clipped off.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AminB">Calculated polygons, smaller than the parent func </param>
        /// <param name="flags">Flags to indicate both coded calculations on out</param>
        /// <param name="epsilon">Users approximation for fittable lines and points</param>
        /// <returns>
        /// TRUE if any subpolygons are created.
        /// </returns>
        public bool SubtractXY(Polygon poly, Polygons AminB, out PolygonIntersect.PolyIntFlag flags, double epsilon)
        {
            // First a cross check so we don't have to compute a remainder of A that doesn't need to be removed.
            // This saves a lot of machine cycles.
            if (!OverlapsBoundsXY(poly, true, epsilon))
            {
                // Polygons whose bounding boxes, with epsilon, do not overlap cannot share area,
                // so the costly clipping is skipped.
                flags = PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
                return false;
            }

            PolygonIntersect polyIntersect = new PolygonIntersect();

            bool retVal = polyIntersect.SubtractXY(this, poly, AminB, out flags, epsilon);

            return retVal;
        }


        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AandB)
        {
            return IntersectXY(poly, AandB, 1e-06);
        }


        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <param name="flags">Flags to indicate both coded calculations on out</param> 
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AandB, out PolygonIntersect.PolyIntFlag flags)
        {
            return IntersectXY(poly, AandB, out flags, 1e-06);
        }


        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <param name="flags">Flags to indicate both coded calculations on out</param> 
        /// <param name="epsilon">Users approximation for fittable lines and points</param>
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AandB, out PolygonIntersect.PolyIntFlag flags, double epsilon)
        {
            // First a cross check so we don't have to compute an AandB for polys that don't collide.
            // This saves a lot of machine cycles.
            if (!OverlapsBoundsXY(poly, true, epsilon))
            {
                flags = PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
                return false;
            }

            PolygonIntersect polyIntersect = new PolygonIntersect();

            bool retVal = polyIntersect.IntersectXY(this, poly, AandB, out flags, epsilon);

            return retVal;
        }


        /// <summary>
        /// Intersects this polygon with a polygon, returns intersection.
        /// </summary>
        /// <param name="poly">Other Polygon to intersect with</param>
        /// <param name="AandB">Calculated polygons part
        /// within bounds of both polygons</param> 
        /// <param name="epsilon">Users approximation for fittable lines and points</param>
        /// <returns>
        /// TRUE if poly intersects a.
        /// </returns>
        public bool IntersectXY(Polygon poly, Polygons AandB, double epsilon)
        {
            // First a cross check so we don't have to compute an AandB for polys that don't collide.
            // This saves a lot of machine cycles.
            if (!OverlapsBoundsXY(poly, true, epsilon))
            {
                return false;
            }

            PolygonIntersect polyIntersect = new PolygonIntersect();

            bool retVal = polyIntersect.IntersectXY(this, poly, AandB, epsilon);

            return retVal;
        }
        
        public bool UnionXY(Polygon poly, Polygon AunionB)
        {
            return UnionXY(poly, AunionB, null, 1e-06);
        }

        public bool UnionXY(Polygon poly, Polygon AunionB, double epsilon)
        {
            return UnionXY(poly, AunionB, null, epsilon);
        }

        public bool UnionXY(Polygon poly, Polygon AunionB, Polygons holePolys, out PolygonIntersect.PolyIntFlag flags)
        {
            return UnionXY(poly, AunionB, holePolys, out flags, 1e-06);
        }


        public bool UnionXY(Polygon poly, Polygon AunionB, Polygons holePolys, out PolygonIntersect.PolyIntFlag flags, double epsilon)
        {
            // First a cross check so we don't have to compute a union for polys that don't collide.
            // This saves a lot of machine cycles.
            if (!OverlapsBoundsXY(poly, false, epsilon))
            {
                flags = PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
                return false;
            }

            PolygonIntersect polyIntersect = new PolygonIntersect();

            bool retVal = polyIntersect.UnionXY(this, poly, AunionB, holePolys, out flags, epsilon);

            return retVal;
        }

        public bool UnionXY(Polygon poly, Polygon AunionB, Polygons holePolys, double epsilon)
        {
            // First a cross check so we don't have to compute a union for polys that don't collide.
            // This saves a lot of machine cycles.
            if (!OverlapsBoundsXY(poly, false, epsilon))
                return false;

            PolygonIntersect polyIntersect = new PolygonIntersect();

            bool retVal = polyIntersect.UnionXY(this, poly, AunionB, holePolys, epsilon);

            return retVal;
        }


        /// <summary>
        ///  This function takes a list of Polygons and performs a union function on any two that intersect.
        /// </summary>
        /// <param name="polys">List of Polygons.</param>
        public static void UnionPolysXY(ref Polygons polys)
        {             
            Polygons polysResult = new Polygons();
            for (int pos = 0; pos < polys.Count; ++pos)
            {
                for (int pos1 = 0; pos1 < polys.Count; ++pos1)
                {
                    // polys[pos] is not checked for null. The scan depends on pos entries staying
                    // non-null until their own turn.
                    if (pos != pos1 && polys[pos1]!=null)
                    {
                        Polygon polyAUnionB = new Polygon();
                        
                        // A successful union replaces the later entry and clears this one, so each
                        // merge shrinks the set by one. Cleared entries are skipped as partners,
                        // and the break moves on to the next pos.
                        if(polys[pos].UnionXY(polys[pos1], polyAUnionB))
                        {
                            polys[pos1] = polyAUnionB;
                            polys[pos] = null;
                            break;
                        }
                        else if (polys[pos].IsPolyInsidePoly(polys[pos1]))
                        {
                            polys[pos1] = polys[pos];
                            polys[pos] = null;
                            break;
                        }
                        else if (polys[pos1].IsPolyInsidePoly(polys[pos]))
                        {
                            polys[pos] = null;
                            break;
                        }
                    } 
                }
            }

            foreach(Polygon poly in polys)
                if(poly!=null)
                    polysResult.Add(poly);

            polys = polysResult;
        }


        /// <summary>
        /// Subtract and Split a polygons by a line segment.
        /// </summary>
        /// <param name="lineSeg">Line Segment.</param>
        /// <param name="left">Left side Outputs.</param>
        /// <param name="right">Right side Outputs.</param>
        /// <returns>True if a split is made by the line.</returns>
        public bool LineSegIntersectXY(LineSeg lineSeg, Polygons left, Polygons right, bool strictSplit)
        {
            return LineSegIntersectXY(lineSeg, left, right, strictSplit, 1e-06);
        }

        public bool LineSegIntersectXY(LineSeg lineSeg, Polygons left, Polygons right, bool strictSplit, double epsilon)
        {
            bool split = LineIntersectXY(lineSeg, left, right, epsilon);
            if (split)
            {
                Polygons toCombineLeftPolys = new Polygons();
                Polygons toCombineRightPolys = new Polygons();

                // Both searches always run, because & does not stop after the first result, so
                // pieces for combining are gathered on both sides.
                if (!FindCombineSet(lineSeg, left, toCombineLeftPolys, strictSplit)
                    & !FindCombineSet(lineSeg, right, toCombineRightPolys, strictSplit))
                {
                    return true;
                }

                if (toCombineLeftPolys.Count > 0 && toCombineRightPolys.Count > 0)
                {
                    CombineSets(toCombineLeftPolys, toCombineRightPolys, false);
                }

                if (toCombineLeftPolys.Count > 0)
                {
                    CombineSets(right, toCombineLeftPolys, false);
                }

                if (toCombineLeftPolys.Count > 0)
                {
                    CombineSets(left, toCombineLeftPolys, false);
                }

                if (toCombineRightPolys.Count > 0)
                {
                    CombineSets(left, toCombineRightPolys, false);
                }

                split = ((left.Count > 0) && (right.Count > 0));
            }


            return split;
        }


        /// <summary>
        /// Finds the subpolygons that should be combined with the target set.
        /// </summary>
        /// <param name="lineSeg">Target line segment.</param>
        /// <param name="splitPolys">Input set, output what is the current set.</param>
        /// <param name="toCombinePolys">Output set of outputs to be combined.</param>
        /// <param name="strictSplit">Strict split check.</param>
        /// <returns>True if any polygons are found for combining sets.</returns>
        private static bool FindCombineSet(LineSeg lineSeg, Polygons splitPolys, Polygons toCombinePolys, bool strictSplit)
        {
            bool retVal = false;
            for (int pos = 0; pos < splitPolys.Count; ++pos)
            {
                Polygon curPoly = splitPolys[pos];

                int aHitCounter = 0;
                int aPointNum = -1;
                for (int i = 0; i < curPoly.Count; ++i) 
                {
                    PointD pt = curPoly[i];
                    double eqAPt;                    
                    if (lineSeg.IsPtOnSegXY(pt, 0.001, out eqAPt))
                    {
                        if (SktMathExt.EQ0(eqAPt))
                            aPointNum = 0;
                        else if (SktMathExt.EQ1(eqAPt))
                            aPointNum = 1;
                        ++aHitCounter;
                        if (aHitCounter > 1)
                            break;
                    }
                }

                bool strictTest = false;
                // A piece touching the cut line at no point (or at most one in strict mode) was
                // not really split by the line, so it is set aside to merge back.
                if (aHitCounter <= (strictSplit ? 1 : 0))
                {
                    strictTest = true;
                }
                else if (!strictSplit && (aPointNum >= 0) && (aHitCounter == 1))
                {
                    PointD testPoint = lineSeg.GetPoint(SktMathExt.Other(aPointNum));
                    if (!curPoly.IsPtInside(testPoint, false))
                    {
                        strictTest = true;
                    }
                }

                if (strictTest)
                {
                    toCombinePolys.Add(curPoly);
                    splitPolys.RemoveAt(pos);
                    // pos is stepped back after RemoveAt so that the element moved into this slot
                    // is not skipped.
                    --pos;
                    retVal = true;
                }
            }

            return retVal;
        }

        private static void CombineSets(Polygons splitPolys, Polygons toCombinePolys, bool self)
        {
            bool combined = false;
            for (int i = 0; i < splitPolys.Count; ++i)
            {
                Polygon p1 = splitPolys[i];
                for (int j = 0; j < toCombinePolys.Count; ++j)
                {
                    if (self && i == j)
                    {
                        continue;
                    }

                    Polygon p2 = toCombinePolys[j];

                    Polygon aUnionB = new Polygon();
                    if (p1.UnionXY(p2, aUnionB))
                    {
                        // p1 is overwritten in place, so later j values are merged against the
                        // grown polygon.
                        p1.Set(aUnionB);

                        toCombinePolys.RemoveAt(j);
                        --j;

                        combined = true;
                    }
                }
            }

            if (combined)
            {
                // After any merge the set is merged with itself (self skips i == j) until nothing
                // else joins. The recursion ends when a pass makes no union.
                CombineSets(splitPolys, splitPolys, true);
            }
        }
                


        public bool LineIntersectXY(PointD pt, PointD vec, Polygons left, Polygons right)
        {
            return LineIntersectXY(pt, vec, left, right, 1e-06);
        }
        

        public bool LineIntersectXY(PointD pt, PointD vec, Polygons left, Polygons right, double epsilon)
        {
            PolygonIntersect polygonIntersect = new PolygonIntersect();

            return polygonIntersect.LineIntersectXY(this, pt, vec, left, right, epsilon);
        }


        /// <summary>
        /// Performs a line based intersection/substraction operation with a LineSeg instead
        /// of a 3D point and normal.
        /// </summary>
        /// <param name="line">Line to use for intersection segment.</param>
        public bool LineIntersectXY(LineSeg line, Polygons left, Polygons right)
        {
            return LineIntersectXY(line, left, right, 1e-06);
        }

        
        public bool LineIntersectXY(LineSeg line, Polygons left, Polygons right, double epsilon)
        {
            PointD pt = line.P0;
            PointD vec = line.GetVector();
            return LineIntersectXY(pt, vec, left, right, epsilon);
        }


        /// <summary>
        /// Detect Zero Length Edge, Returns if true there is an edge with zero length in this polygon.
        /// </summary>
        public bool HasZeroLengthEdge()
        {
            for (int edgeIdx = 0; edgeIdx < Count; edgeIdx++)
            {
                if (SktMathExt.LE0(this[edgeIdx].DistanceSquared(CircGetPoint(edgeIdx + 1))))
                {
                    return true;
                }
            }

            return false;
        }


        public bool SelfIntersect()
        {
            // Fewer than three points is treated as self-intersecting, so callers that reject
            // self-intersecting shapes also reject degenerate ones.
            if (Count < 3)
            {
                return true;
            }

            // Speed test indicates we get better performance with our custom implementation for small point counts.
            if (Count < 1400)
            {
                // Points closer than 0.001 are merged before testing, while intersections are
                // judged with 1e-06.
                return SelfIntersectQuick(1e-06, 0.001);
            }

            var io = new SelfIntersectionPolygon(this);
            return !io.IsValid(1e-06);
        }

        public bool SelfIntersect(double epsilon)
        {
            if (Count < 3)
            {
                return true;
            }

            // Speed test indicates we get better performance with our custom implementation for small point counts.
            if (Count < 1400)
            {
                return SelfIntersectQuick(epsilon, epsilon);
            }

            var io = new SelfIntersectionPolygon(this, epsilon);
            return !io.IsValid(epsilon);
        }

        /// <summary>
        /// Returns if the polygon is a non-simple polygon that has loops back on itself.
        /// </summary>
        /// <param name="edgeIndex0">The index of the first edge out of two that intersects.</param>
        /// <param name="edgeIndex1">The index of the second edge out of two that intersects.</param>
        /// <returns>True if there are intersections between two edges of the polygon.</returns>
        /// <remarks>This works in XY only.</remarks>
        public bool SelfIntersect(out int edgeIndex0, out int edgeIndex1)
        {
            if (Count < 3)
            {
                edgeIndex0 = edgeIndex1 = -1;
                return true;
            }

            // Speed test indicates we get better performance with our custom implementation for small point counts.
            if (Count < 1400)
            {
                return SelfIntersectQuick(1e-06, 0.001, out edgeIndex0, out edgeIndex1);
            }

            var io = new SelfIntersectionPolygon(this);
            return !io.IsValid(1e-06, out edgeIndex0, out edgeIndex1);
        }


        private bool SelfIntersectQuick(double eps, double eps2, out int edgeIndex0, out int edgeIndex1)
        {
            System.Collections.Generic.Dictionary<int, int> edgeLookup = null;
            // When no point was skipped, segment indices already equal side indices and the
            // dictionary is never created.
            int GetRealEdge(int pos)
            {
                if (edgeLookup == null)
                {
                    return pos;
                }

                if (edgeLookup.TryGetValue(pos, out int out_Pos))
                {
                    return out_Pos;
                }

                return pos;
            }

            int redundantPointsCount = 0;

            var lines = new LineSegs(Count);
            var pt0 = P0;
            for (int i = 1; i < Count + 1; ++i)
            {
                var pt1 = _points[i == Count ? 0 : i];
                // A NaN coordinate would make every comparison false and hide intersections, so
                // the polygon is reported as self-intersecting with no edge indices.
                if (pt0.HasNaN())
                {
                    // Degenerate input
                    edgeIndex0 = -1;
                    edgeIndex1 = -1;
                    return true;
                }

                // Points closer than eps2 in XY are merged, so zero-length edges never form
                // segments that would falsely touch their neighbours.
                if (pt0.IsEqualByDistanceXY(pt1, eps2))
                {
                    // Skip redundant points for a better edge index
                    if (edgeLookup == null)
                    {
                        edgeLookup = new System.Collections.Generic.Dictionary<int, int>();
                    }

                    ++redundantPointsCount;
                    continue;
                }

                lines.Add(new LineSeg(pt0, pt1));
                pt0 = pt1;

                if (edgeLookup != null)
                {
                    // Edge indices handed back must refer to the polygon's own sides. Once a point
                    // has been skipped, each kept segment index i maps to i plus the number of
                    // points skipped so far.
                    edgeLookup.Add(lines.Count - 1, lines.Count - 1 + redundantPointsCount);
                }
            }

            int count = lines.Count;
            // Fewer than three usable segments cannot enclose an area, and that case is reported
            // as self-intersecting.
            if (count < 3)
            {
                edgeIndex0 = -1;
                edgeIndex1 = -1;
                return true;
            }

            for (int i = 0; i < count; ++i)
            {
                LineSeg li = lines[i];
                double lTestMinX = System.Math.Min(li.P0.X, li.P1.X) - eps;
                double lTestMaxX = System.Math.Max(li.P0.X, li.P1.X) + eps;
                double lTestMinY = System.Math.Min(li.P0.Y, li.P1.Y) - eps;
                double lTestMaxY = System.Math.Max(li.P0.Y, li.P1.Y) + eps;

                for (int j = i + 1; j < count; ++j)
                {
                    LineSeg lj = lines[j];
                    // The last kept segment and the first both touch the polygon's starting
                    // vertex, so they are treated as neighbours even though their indices are far
                    // apart.
                    bool sharedFinalVertex = j == (count - 1) && i == 0;
                    if (j == i + 1 || sharedFinalVertex)
                    {
                        // They share a common vertex.
                        if (li.IsCollinearXY(lj))
                        {
                            double tOfShared;
                            // For neighbours i and i + 1 the far end of lj is lj.P1. For the
                            // wrap-around pair the far end of the first segment, as seen from the
                            // last one, is lj.P0. If that far end falls within li, the two edges
                            // fold back over each other.
                            if (li.IsPtOnSegXY(sharedFinalVertex ? lj.P0 : lj.P1, eps, out tOfShared))
                            {
                                // They overlap one another
                                if (tOfShared >= 0.0 && tOfShared <= 1.0)
                                {
                                    edgeIndex0 = GetRealEdge(i);
                                    edgeIndex1 = GetRealEdge(j);
                                    return true;
                                }
                            }

                            if (sharedFinalVertex)
                            {
                                // The logic is backwards in the last line segment edge of the polygon
                                // if the opposite end point lies on the target.
                                if (lj.IsPtOnSegXY(li.P1, eps, out tOfShared))
                                {
                                    // They overlap one another
                                    if (tOfShared >= 0.0 && tOfShared <= 1.0)
                                    {
                                        edgeIndex0 = GetRealEdge(j);
                                        edgeIndex1 = GetRealEdge(i);
                                        return true;
                                    }
                                }
                            }
                        }

                        // Neighbours that are not collinear share only their common vertex, which
                        // is not counted as an intersection.
                        continue;
                    }

                    // These four box rejections use li's box grown by eps, so only segments whose
                    // boxes overlap reach the exact intersection test.
                    if (lTestMaxX < lj.P0.X && lTestMaxX < lj.P1.X)
                    {
                        continue;
                    }

                    if ((lTestMinX > lj.P0.X) && (lTestMinX > lj.P1.X))
                    {
                        continue;
                    }

                    if (lTestMaxY < lj.P0.Y && lTestMaxY < lj.P1.Y)
                    {
                        continue;
                    }

                    if ((lTestMinY > lj.P0.Y) && (lTestMinY > lj.P1.Y))
                    {
                        continue;
                    }

                    if (li.IntersectsXY(lj, out bool isCollinear, eps))
                    {
                        edgeIndex0 = GetRealEdge(i);
                        edgeIndex1 = GetRealEdge(j);
                        return true;
                    }
                }
            }

            edgeIndex0 = -1;
            edgeIndex1 = -1;
            return false;
        }

        private bool SelfIntersectQuick(double eps, double eps2)
        {
            int redundantPointsCount = 0;

            var lines = new LineSegs(Count);
            var pt0 = P0;
            for (int i = 1; i < Count + 1; ++i)
            {
                var pt1 = _points[i == Count ? 0 : i];
                if (pt0.HasNaN())
                {
                    // Degenerate input
                    return true;
                }

                if (pt0.IsEqualByDistanceXY(pt1, eps2))
                {
                    // Skip redundant points
                    ++redundantPointsCount;
                    continue;
                }

                lines.Add(new LineSeg(pt0, pt1));
                pt0 = pt1;
            }

            int count = lines.Count;
            if (count < 3)
            {
                return true;
            }

            for (int i = 0; i < count; ++i)
            {
                LineSeg li = lines[i];
                double lTestMinX = System.Math.Min(li.P0.X, li.P1.X) - eps;
                double lTestMaxX = System.Math.Max(li.P0.X, li.P1.X) + eps;
                double lTestMinY = System.Math.Min(li.P0.Y, li.P1.Y) - eps;
                double lTestMaxY = System.Math.Max(li.P0.Y, li.P1.Y) + eps;

                for (int j = i + 1; j < count; ++j)
                {
                    LineSeg lj = lines[j];
                    bool sharedFinalVertex = j == (count - 1) && i == 0;
                    if (j == i + 1 || sharedFinalVertex)
                    {
                        // They share a common vertex.
                        if (li.IsCollinearXY(lj))
                        {
                            double tOfShared;
                            if (li.IsPtOnSegXY(sharedFinalVertex ? lj.P0 : lj.P1, eps, out tOfShared))
                            {
                                // They overlap one another
                                if (tOfShared >= 0.0 && tOfShared <= 1.0)
                                {
                                    return true;
                                }
                            }

                            if (sharedFinalVertex)
                            {
                                // The logic is backwards in the last line segment edge of the polygon
                                // if the opposite end point lies on the target.
                                if (lj.IsPtOnSegXY(li.P1, eps, out tOfShared))
                                {
                                    // They overlap one another
                                    if (tOfShared >= 0.0 && tOfShared <= 1.0)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }

                        continue;
                    }

                    if (lTestMaxX < lj.P0.X && lTestMaxX < lj.P1.X)
                    {
                        continue;
                    }

                    if ((lTestMinX > lj.P0.X) && (lTestMinX > lj.P1.X))
                    {
                        continue;
                    }

                    if (lTestMaxY < lj.P0.Y && lTestMaxY < lj.P1.Y)
                    {
                        continue;
                    }

                    if ((lTestMinY > lj.P0.Y) && (lTestMinY > lj.P1.Y))
                    {
                        continue;
                    }

                    if (li.IntersectsXY(lj, out bool isCollinear, eps))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Cuts self-intersecting polygon into a set of simple polygons
        /// </summary>
        /// <param name="subPolys">The result of cutting the self-intersecting polygon into simple polygons</param>
        /// <param name="wasSelfInt">TRUE if the polygon was self-intersecting</param>
        /// <returns>TRUE if the polygon was cut. Up to 5 levels of self-fixing are attempted.</returns>
        public bool FixSelfIntersectXY(List<SubPolygon> subPolys, out bool wasSelfInt)
        {
            return FixSelfIntersectXY(this, subPolys, out wasSelfInt);
        }



        public static bool FixSelfIntersectXY(Polygon polyIn, List<SubPolygon> subPolys, out bool wasSelfInt)
        {
            return FixSelfIntersectXY(polyIn, subPolys, out wasSelfInt, 0);
        }



        private static bool FixSelfIntersectXY(Polygon polyIn, List<SubPolygon> subPolys, out bool wasSelfInt, int recursionLevel)
        {
            wasSelfInt = false;
            int edgeIndex0, edgeIndex1;
            if (polyIn.SelfIntersect(out edgeIndex0, out edgeIndex1))
            {
                wasSelfInt = true;
                SubPolygon sub1, sub2;
                // Splitting stops after five levels. A piece that still self-intersects at that
                // depth is kept as it is.
                if (recursionLevel < 5 
                    && polyIn.FixSelfIntersectXY(edgeIndex0, edgeIndex1, out sub1, out sub2))
                {
                    FixSelfIntersectRecurseXY(sub1, subPolys, recursionLevel + 1);
                    FixSelfIntersectRecurseXY(sub2, subPolys, recursionLevel + 1);
                    return true;
                }
            }

            return false;
        }


        private static bool FixSelfIntersectRecurseXY(SubPolygon subPoly, List<SubPolygon> subPolys, int recursionLevel)
        {
            bool wasSelfInt;
            List<SubPolygon> subPolysFixed = new List<SubPolygon>();
            if (FixSelfIntersectXY(subPoly, subPolysFixed, out wasSelfInt, recursionLevel))
            {
                subPolys.AddRange(subPolysFixed);
                return true;
            }
            else
            {
                subPolys.Add(subPoly);
                // The return value is true when this piece was already simple, and false when it
                // still self-intersects and could not be split.
                return !wasSelfInt;
            }
        }


        public bool FixSelfIntersectXY(int intEdge0, int intEdge1, out SubPolygon sub1, out SubPolygon sub2)
        {
            return FixSelfIntersectXY(this, intEdge0, intEdge1, out sub1, out sub2);
        }



        public static bool FixSelfIntersectXY(Polygon poly, int intEdge0, int intEdge1, out SubPolygon sub1, out SubPolygon sub2)
        {
            sub1 = null;
            sub2 = null;
            // The split below walks the points in index order, so the lower edge index must come
            // first.
            if (intEdge0 > intEdge1)
            {
                int temp = intEdge0;
                intEdge0 = intEdge1;
                intEdge1 = temp;
            }

            // Equal or neighbouring edges meet only at a shared vertex and give no crossing to
            // split at. Indices outside the point range are also rejected.
            if (intEdge0 == intEdge1
                || intEdge0 > poly.Count
                || intEdge1 > poly.Count
                || intEdge0 < 0
                || intEdge1 < 0
                || intEdge1 == poly.CircIndex(intEdge0 + 1)
                || intEdge0 == poly.CircIndex(intEdge1 + 1))
            {
                return false;
            }

            LineSeg lineSegOut0 = poly.GetSide(intEdge0);
            LineSeg lineSegOut1 = poly.GetSide(intEdge1);

            PointD intersectionPoint;
            uint flags;
            bool isColinear;
            // Only the crossing point is used here. The two loops are split there and the flags
            // are not examined.
            if (lineSegOut0.IntersectsXY(lineSegOut1, out flags, out isColinear, out intersectionPoint))
            {
                sub1 = new SubPolygon();
                sub2 = new SubPolygon();
                intersectionPoint = intersectionPoint.SetZ(poly.GetPoint(intEdge0).Z);

                bool targetP0 = true;
                for (int i = 0; i < poly.Count; i++)
                {
                    int origIdx = i;
                    PointD pt = poly[i];

                    if(poly is SubPolygon)
                    {
                        // For a piece that is itself the result of an earlier split, the recorded
                        // index points back to the first polygon, so repeated splits keep the link
                        // to the first polygon's indices.
                        origIdx = ((SubPolygon)poly).GetOrigIdx(i);
                    }

                    // Points up to and including the start of intEdge0 go to sub1, then the
                    // crossing point opens sub2. sub2 takes the points up to the start of
                    // intEdge1, and the crossing is then appended to sub1 so that it continues
                    // after intEdge1. The crossing point sits in both pieces.
                    if (targetP0)
                    {
                        sub1.AddPoint(pt, origIdx);
                        if (i == intEdge0)
                        {
                            targetP0 = false;
                            sub2.AddPoint(intersectionPoint, origIdx);
                        }
                    }
                    else
                    {
                        sub2.AddPoint(pt, origIdx);
                        if (i == intEdge1)
                        {
                            targetP0 = true;
                            sub1.AddPoint(intersectionPoint, origIdx);
                        }
                    }
                }


                return true;
            }

            return false;
        }


        public Polygons FixProjectedPolyIntersctsXY(double wallThicknessValue, double epsilon)
        {
            Polygons polysOut = new Polygons();
            Polygons unionBrackets = new Polygons();
            // Remove collinear lines so we don't have colinear intersect problems.
            CoalesceColinearSidesXYDistanceMethod(true, epsilon, true);

            double[] edgeOffsets = new double[Count];

            for (int faceParsePos = 0; faceParsePos < edgeOffsets.Length; faceParsePos++)
            {
                edgeOffsets[faceParsePos] = wallThicknessValue;
            }

            bool isCurentlyInverted;
            // An offset by the wall thickness that turns out self-intersecting shows where the
            // outline is too narrow for the wall.
            Polygon projFace = CalcOffsetPoly(this, edgeOffsets, out isCurentlyInverted);

            if (!projFace.SelfIntersect())
            {
                // When the offset is simple the original polygon is returned unchanged, not the
                // offset one.
                polysOut.Add(this);
            }
            else
            {
                bool wasSelfInt;
                List<SubPolygon> subPolys = new List<SubPolygon>();
                projFace.FixSelfIntersectXY(subPolys, out wasSelfInt);

                List<SubPolygon> polysFinal = new List<SubPolygon>();

                foreach (SubPolygon subPoly in subPolys)
                {
                    bool wasSelfIntFound = false;
                    List<SubPolygon> validSubPolys = new List<SubPolygon>();

                    subPoly.FixSelfIntersectXY(validSubPolys, out wasSelfIntFound);

                    if (wasSelfIntFound)
                    {
                        polysFinal.AddRange(validSubPolys);
                    }
                    else
                    {
                        polysFinal.Add(subPoly);
                    }
                }

                subPolys = polysFinal;

                Polygons finalPolys = new Polygons();
                foreach (SubPolygon poly in subPolys)
                {
                    finalPolys.Add(poly);
                }

                UnionPolysXY(ref finalPolys);

                // Pieces reach polysOut only through this branch, so a failed split leaves
                // polysOut empty.
                if(wasSelfInt)
                {
                    foreach (Polygon flexPolyFix in finalPolys)
                    {
                        edgeOffsets = new double[flexPolyFix.Count];
                        for (int faceParsePos = 0; faceParsePos < edgeOffsets.Length; faceParsePos++)
                        {
                            // The pieces are offset back by the negated thickness to return them
                            // to the scale of the original outline.
                            edgeOffsets[faceParsePos] = wallThicknessValue * -1.0;
                        }
                        

                        Polygon recalcFace = CalcOffsetPoly(flexPolyFix, edgeOffsets, out isCurentlyInverted);

                        if (recalcFace.Count >= 3)
                        {
                            unionBrackets.Add(recalcFace);
                        }
                    }

                    Polygons toDifferenceXYPolys = new Polygons();

                    // Each piece has the pieces after it subtracted from it, so overlapping
                    // regions stay in only the earliest piece. Only the first result of each
                    // subtraction is kept.
                    for (int pos = 0; pos < unionBrackets.Count; ++pos)
                    {
                        Polygon toDifferenceXY = unionBrackets[pos];
                        Polygons tempPolys = new Polygons();
                        for (int pos1 = pos + 1; pos1 < unionBrackets.Count; ++pos1)
                        {
                            toDifferenceXY.SubtractXY(unionBrackets[pos1], tempPolys);
                            if (tempPolys.Count > 0)
                            {
                                toDifferenceXY = tempPolys[0];
                                tempPolys.Clear();
                            }
                        }

                        toDifferenceXYPolys.Add(toDifferenceXY);
                    }

                    polysOut.AddRange(toDifferenceXYPolys);
                }

            }

            return polysOut;
        }     


        /// <summary>
        /// Returns the minimum circular difference between two point indices of this polygon.
        /// </summary>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        /// <returns></returns>
        public int MinimumCircularDifference(int index1, int index2)
        {
            return SketchMath.MinimumCircularDifference(index1, index2, _numPoints);
        }


        /// <summary>
        /// Fixes all self intersecting lines by collapsing the polygon side to the edge of the polygon, reconstructing the intersection point and
        /// reconfiguring the polygon points list.
        /// </summary>
        public void FixSelfIntersectFlatPoly(int numRecursionsAllowed)
        {
            for (int sidePos = 0; sidePos < (Count-2); sidePos++)
            {
                PointD aPointFirst = GetPoint(sidePos);
                PointD aPointSecond = GetPoint(sidePos + 1);
                LineSeg aLineSeg = new LineSeg(aPointFirst, aPointSecond);

                for (int sidePos1 = (Count-1); sidePos1 > sidePos; sidePos1--)
                {
                    PointD bPtCurrent = GetPoint(sidePos1);
                    PointD bPtLast = CircGetPoint(sidePos1 + 1);
                    LineSeg bLineSegCurrent = new LineSeg(bPtCurrent, bPtLast);
                    uint flags;
                    bool isCollinear;
                    PointD ptOut;
                    int minimumCircularDifference = MinimumCircularDifference(sidePos, sidePos1);
                    // Two edges count as a crossing when they intersect in their interiors (flags
                    // == 0) or are not neighbours. Collinear edges that are not neighbours and
                    // have angles within 1.0 of each other are also handled.
                    if ( aLineSeg.IntersectsXY(bLineSegCurrent, out flags, out isCollinear, out ptOut, 0.001) 
                        && (flags == 0 || minimumCircularDifference > 1)
                        || (isCollinear && minimumCircularDifference > 1 && SktMathExt.EQ(aLineSeg.GetAngleXY(), bLineSegCurrent.GetAngleXY(),1.0)))
                    {
                        if (isCollinear)
                        {
                            // Use other sides endpoints to find the correct point.
                            double sOfCommonlyShared = aLineSeg.SnapTXY(bPtCurrent);
                            double eOfCommonlyShared = aLineSeg.SnapTXY(bPtLast);
                            double sOfOtherShared = bLineSegCurrent.SnapTXY(aPointFirst);
                            double eOfOtherShared = bLineSegCurrent.SnapTXY(aPointSecond);

                            // For collinear overlaps there is no single crossing point, so an end
                            // point of one edge that lies strictly inside the other edge is used
                            // as the cut point.
                            if (eOfCommonlyShared > 0.0 && eOfCommonlyShared < 1.0)
                            {
                                ptOut = bPtLast;
                            }
                            else if (sOfCommonlyShared > 0.0 && sOfCommonlyShared < 1.0)
                            {
                                ptOut = bPtCurrent;
                            }
                            else if (eOfOtherShared > 0.0 && eOfOtherShared < 1.0)
                            {
                                ptOut = aPointSecond;
                            }
                            else if (sOfOtherShared > 0.0 && sOfOtherShared < 1.0)
                            {
                                ptOut = aPointFirst;
                            }
                            else
                                continue;
                        }

                        int pointsCount = Count;
                        Polygon oldPolyAB = new Polygon();

                        int minimumCircularPos = System.Math.Min(sidePos, sidePos1);
                        
                        // The points between the two edges are removed from the highest index
                        // down, so the lower indices still in use stay valid. The removed points
                        // form oldPolyAB, which is the loop that was cut off.
                        for (int outPos = System.Math.Max(sidePos, sidePos1); outPos >= (minimumCircularPos + 1); outPos--)
                        {
                            PointD ptInside = GetPoint(outPos);
                            oldPolyAB.AddPoint(ptInside);
                            RemovePoint(outPos);
                        }
                        

                        if (!isCollinear)
                        {
                            double z = aPointFirst.Z;
                            ptOut = ptOut.SetZ(z);
                            // If the removal left the insert position past the end, the point is
                            // appended instead of inserted.
                            if ((minimumCircularPos + 1) < Count)
                            {
                                InsertPoint(minimumCircularPos + 1, ptOut);
                            }
                            else
                            {
                                AddPoint(ptOut);
                            }
                            oldPolyAB.AddPoint(ptOut);

                        }

                        // If the old poly was the largest poly then reset this poly as the old poly.
                        if (oldPolyAB.AreaXY() > AreaXY())
                        {
                            Set(oldPolyAB);
                        }

                        RemoveDuplicatePointsXY();

                        // Recursion happens only when the point count changed, which stops an
                        // endless loop on a cut that did nothing. numRecursionsAllowed limits the
                        // depth.
                        if (pointsCount != Count)
                        {
                            if (SelfIntersect())
                            {
                                --numRecursionsAllowed;
                                if (numRecursionsAllowed >= 0)
                                {
                                    FixSelfIntersectFlatPoly(numRecursionsAllowed);
                                }
                            }
                        }

                        // At most one crossing is fixed per call. Any further fixing goes through
                        // the recursion above.
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Snaps the point to the closest side it projects perpendicularly onto
        /// </summary>
        /// <param name="point">usually the user intersection point used for snapping</param>
        /// <param name="snapPoint">and the resulting snap point on the polygon side</param>
        /// <returns>true if a side was found</returns>
        public bool SnapToClosestPerpendicularEdge(PointD point, out PointD snapPoint)
        {
            snapPoint = PointD.Origin;
            int minSide = -1;
            double minPerp = double.MaxValue;
            double minPerpT = 0.0;
            for (int side = 0; side < Count; ++side)
            {
                var ls = GetSide(side);
                double perpDistSqr = ls.PerpendicularDistanceSquared(point);
                if (perpDistSqr < minPerp)
                {
                    // The t of the intersection must be within the line segment
                    double pt = ls.SnapT(point);
                    if (pt >= 0.0 && pt <= 1.0)
                    {
                        minPerp = perpDistSqr;
                        minSide = side;
                        minPerpT = pt;
                    }
                }
            }

            if (minSide != -1)
            {
                snapPoint = GetSide(minSide).GetPointByT(minPerpT);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Query. Finds the closest polygon point to an input point
        /// </summary>
        /// <param name="point">A point not necessarily on the polygon itself</param>
        /// <param name="snapPoint">the snapped PointD corresponding to the closest point itself</param>
        /// <returns>Returns true if a point was found, false if the polygon has no points.</returns>
        public bool SnapToClosestPoint(PointD point, out PointD snapPoint)
        {
            snapPoint = PointD.Origin;
            int closestPt = -1;
            double closestDistSq = double.MaxValue;

            for (int pt = 0; pt < Count; ++pt)
            {
                var ptCand = this[pt];
                double dist = point.DistanceSquared(ptCand);
                if (dist < closestDistSq)
                {
                    closestDistSq = dist;
                    closestPt = pt;
                    snapPoint = ptCand;
                }
            }
            return (closestPt != -1);
        }


        public static Polygon CalcOffsetPoly(Polygon roofFP, double[] edgeOffsets, out bool isNonInverted)
        {
            // Incase the for loop below doesn't loop, we'll have a default of non-inverted
            isNonInverted = true;
            bool doFlipTest = NeedToDoFlipTest(roofFP, edgeOffsets);

            // The output can have fewer points than the input, because corners on zero-length
            // edges are skipped.
            Polygon outPoly = new Polygon();

            PointD p0 = roofFP.LastPoint;
            PointD p1 = roofFP.P0;
            LineSeg edge = LineSeg.CreateNoZ(p0, p1);
            // The loop intersects each offset edge with the one before it, so the closing edge
            // (last point to first) is offset first to act as the predecessor of edge 0.
            SetEdge(ref edge, p0, p1, edgeOffsets[roofFP.Count - 1]);

            for (int i = 0; i < roofFP.Count; i++)
            {
                // Move along roofFP
                PointD lastP0 = p0;
                PointD lastP1 = p1;
                LineSeg lastLine = edge;

                roofFP.GetSide(i, out p0, out p1);
                edge = LineSeg.CreateNoZ(p0, p1);
                SetEdge(ref edge, p0, p1, edgeOffsets[i]);

                PointD intersection;
                // Offset lines are intersected as infinite lines (false), since the corner
                // normally lies beyond the shifted segments.
                if (!lastLine.Intersects(edge, out intersection, false))
                {
                    // If no intersection we must be working with a collinear line of the polygon.
                    // In that case we want the intersection to be p0, unless one of the lines has zero length.
                    if (lastLine.P0 == lastLine.P1 || edge.P0 == edge.P1)
                    {
                        continue;
                    }

                    intersection = p0;
                }

                // Place point back to height of point
                intersection = intersection.SetZ(p0.Z);

                // Check win-flop condition, cut-in detection
                outPoly.AddPoint(intersection);
                // If an output edge points against its source edge (negative dot product), the
                // offset has turned that edge over. Once isNonInverted is false it stays false.
                if (isNonInverted && doFlipTest && outPoly.Count > 1)
                {
                    // This vec is only zero if two points were the same.
                    PointD inVec = lastP1 - lastP0;
                    // A source or output edge of zero length has no direction to compare and is
                    // skipped.
                    if (Sketch.Interface.Extras.SktMathExt.GT0(inVec.MagnitudeXY))
                    {
                        // This vec is only zero if two points were the same.  It can happen when an offset of edge
                        // leads to two actual edge points occupying the same location.
                        PointD outVec = intersection - outPoly[outPoly.Count - 2];
                        if (Sketch.Interface.Extras.SktMathExt.GT0(outVec.MagnitudeXY))
                        {
                            if (PointD.DotProductXY(inVec, outVec) < 0)
                            {
                                isNonInverted = false;
                            }
                        }
                    }
                }
            }

            return outPoly;
        }


        public static Polygon CalcOffsetPolyRobust(Polygon roofFP, double[] edgeOffsets, bool isCircular, double minSegMentLength, double epsilonSamePoint, bool returnDuplicatePoints)
        {
            return PolygonOffset.Generate(
                roofFP, edgeOffsets, isCircular, minSegMentLength, epsilonSamePoint, returnDuplicatePoints);
        }

		
        public static Polygon CalcOffsetPolyRobust(Polygon roofFp, double[] edgeOffsets,
                                                    bool isCircular,
                                                    out List<int> indexRemap,
                                                    double minSegMentLength, double epsilonSamePoint)
        {
            return PolygonOffset.Generate(
                roofFp, edgeOffsets, isCircular, out indexRemap, minSegMentLength, epsilonSamePoint);
        }


        private static bool NeedToDoFlipTest(Polygon poly, double[] edgeOffsets)
        {
            // Count edges with a positive offset, abort if fewer than 2 or the polygon is concave.
            var edgesToFlip = 0;
            for (int edgePos = edgeOffsets.Length - 1; edgePos >= 0; --edgePos)
            {
                var offset = edgeOffsets[edgePos];
                // Only positive offsets can turn edges over. The count stops at two because that
                // is all the test needs.
                if (offset > 0)
                {
                    ++edgesToFlip;
                    if (edgesToFlip > 1)
                    {
                        break;
                    }
                }
            }

            if (edgesToFlip < 2)
            {
                return false;
            }

            // Concave outlines can reverse output edges without any real inversion, so the flip
            // test is turned off for them.
            if (poly.IsConcaveXY())
            {
                return false;
            }

            return true;
        }


        public static void SetEdge(ref LineSeg edge, PointD p0, PointD p1, double dist)
        {
            // Offset will be on the right side of the edge
            PointD vec = PointD.ScaledVectorXY(p0, p1, dist);
            vec = vec.RotateXYMinus90();
            edge = edge.Translate(vec);
        }


        public bool IsFlat()
        {
            double v;
            return IsFlat(out v, 1e-06);
        }

        public bool IsFlat(out double zVal)
        {
            return IsFlat(out zVal, 1e-06);
        }


        /// <summary>
        /// Determines if the polygon is flat.
        /// </summary>
        /// <returns>TRUE if polygon is flat</returns>
        /// <remarks>Polygon is considered flat when all points have the same Z value +/- eps</remarks>
        public bool IsFlat(out double zVal, double epsilon)
        {
            zVal = 0.0;
            if (IsEmpty())
            {
                return false;
            }

            double z = _points[0].Z;
            for (int i = 1; i < _numPoints; ++i)
            {
                if (!SktMath.DoubleEQ(_points[i].Z, z, epsilon))
                {
                    return false;
                }
            }

            zVal = z;

            return true;
        }


        /// <summary>
        /// Finds the indices of the points with the minimum and maximum extent along a vector.
        /// </summary>
        /// <param name="vec"></param>
        /// <param name="minPtIndex"></param>
        /// <param name="maxPtIndex"></param>
        public void GetMinMaxPoints(PointD vec, out int minPtIndex, out int maxPtIndex)
        {
            GetMinMaxPoints(vec, out minPtIndex, out maxPtIndex, 1e-06, 0.001);
        }


        /// <summary>
        /// Finds the indices of the points with the minimum and maximum extent along a vector.
        /// </summary>
        /// <param name="vec"></param>
        /// <param name="minPtIndex"></param>
        /// <param name="maxPtIndex"></param>
        public void GetMinMaxPoints(PointD vec, out int minPtIndex, out int maxPtIndex, double epsilon, double snapTEpsilon)
        {
            minPtIndex = -1;
            maxPtIndex = -1;

            if (_numPoints <= 0)
            {
                return;
            }

            double maxT = double.MaxValue;
            double minT = double.MinValue;

            // The vertex is projected onto a long line from point 0 along vec. Its parameter t
            // orders the points. minT and maxT hold swapped meanings: maxT tracks the smallest t
            // seen and minT the largest.
            PointD dir = (vec) * 100000.0;
            PointD p2 = _points[0];
            PointD p3 = p2 + dir;

            LineSeg infintLS = new LineSeg(p2, p3);

            for (int i = 0; i < Count; ++i)
            {
                PointD vecPt = _points[i];
                double t = infintLS.SnapT(vecPt, epsilon);

                // Within snapTEpsilon, a later point that ties does not replace the earlier index.
                if (SktMathExt.LT(t, maxT, snapTEpsilon))
                {
                    maxT = t;
                    minPtIndex = i;
                }

                if (SktMathExt.GT(t, minT, snapTEpsilon))
                {
                    minT = t;
                    maxPtIndex = i;
                }
            }
        }


        /// <summary>
        /// Finds the indices of all points with the minimum and maximum extent along a vector.
        /// </summary>
        /// <param name="vec"></param>
        /// <param name="minPtIndices"></param>
        /// <param name="maxPtIndices"></param>
        public void GetMinMaxPointLists(PointD vec, out List<int> minPtIndices, out List<int> maxPtIndices,
            double epsilon = 1e-06, double snapTEpsilon = 0.001)
        {
            minPtIndices = new List<int>();
            maxPtIndices = new List<int>();

            if (_numPoints <= 0)
            {
                return;
            }

            double maxT = double.MaxValue;
            double minT = double.MinValue;

            PointD dir = (vec) * 100000.0;
            PointD p2 = _points[0];
            PointD p3 = p2 + dir;

            LineSeg infintLS = new LineSeg(p2, p3);

            for (int i = 0; i < Count; ++i)
            {
                PointD vecPt = _points[i];
                double t = infintLS.SnapT(vecPt, epsilon);

                // Working with t-values
                if (SktMathExt.EQ(t, maxT, snapTEpsilon))
                {
                    // Another point right at the min t
                    minPtIndices.Add(i);
                }    
                else if (SktMathExt.LT(t, maxT, snapTEpsilon))
                {
                    // Better yet we got a new min
                    maxT = t;
                    minPtIndices.Clear();
                    minPtIndices.Add(i);
                }

                if (SktMathExt.EQ(t, minT, snapTEpsilon))
                {
                    // Another point right at the max t
                    maxPtIndices.Add(i);
                } 
                else if (SktMathExt.GT(t, minT, snapTEpsilon))
                {
                    // Better yet we got a new max
                    minT = t;
                    maxPtIndices.Clear();
                    maxPtIndices.Add(i);
                }
            }
        }

        public Polygon GetBoundsOriented(PointD orient)
        {
            PointD x = orient;

            int minIndex;
            int maxIndex;
            GetMinMaxPoints(x, out minIndex, out maxIndex, 1e-06, 1e-06);
            PointD xm = GetPoint(minIndex);
            PointD xM = GetPoint(maxIndex);

            PointD y = x.RotateXY90();

            GetMinMaxPoints(y, out minIndex, out maxIndex, 1e-06, 1e-06);

            PointD ym = GetPoint(minIndex);
            PointD yM = GetPoint(maxIndex);

            // Two long lines through the X extremes, parallel to y. Snapping the Y extreme points
            // onto them gives the four corners of the oriented box.
            LineSeg R = new LineSeg(xm, y, 152400.0);
            LineSeg V = new LineSeg(xM, y, 152400.0);

            PointD P = R.SnapPointXY(ym, 1e-06);
            PointD Q = V.SnapPointXY(ym, 1e-06);
            PointD S = V.SnapPointXY(yM, 1e-06);
            PointD T = R.SnapPointXY(yM, 1e-06);

            Polygon outPoly = new Polygon(P, Q, S, T);

            return outPoly;
        }

        /// <summary>
        /// Computes the extent of the polygon in the direction of the input vector.
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public double GetExtentAlongVector(PointD vec)
        {

            int minIndex;
            int maxIndex;
            GetMinMaxPoints(vec, out minIndex, out maxIndex);

            PointD xm = GetPoint(minIndex);
            PointD xM = GetPoint(maxIndex);

            // The extent is measured with the normalized vector, so the length of vec does not
            // change the result.
            PointD uncertified_Name = vec.Normalize();

            PointD diff = PointD.Vector(xm, xM);
            return diff.DotProduct(uncertified_Name);
        }


        /// <summary>
        /// Compute the span of the polygon points along a vector.
        /// </summary>
        /// <param name="spanVector">The vector of the span to work along.</param>
        /// <param name="basePt">The starting point in the span to work from.</param>
        public double ComputeSpan(PointD spanVector, PointD basePt, out double minDist, out double maxDist)
        {
            minDist = double.MaxValue;
            maxDist = double.MinValue;

            foreach (var pt in this)
            {
                var diff = PointD.Vector(basePt, pt);
                double v = spanVector.DotProduct(diff);

                if (v < minDist)
                {
                    minDist = v;
                }

                if (v > maxDist)
                {
                    maxDist = v;
                }
            }

            double span = maxDist - minDist;
            return span;
        }

        /// <summary>
        /// Compute the span of the polygon points along a vector.
        /// </summary>
        /// <param name="spanVector">The vector of the span to work along.</param>
        public double ComputeSpan(PointD spanVector)
        {
            double minDist, maxDist;
            return ComputeSpan(spanVector, P0, out minDist, out maxDist);
        }


        public void DeprecatedGetFlopXYMatrix(Mat4 trans, Mat4 revTrans)
        {
            Transform transform = new Transform();
            Transform inverse = new Transform();
            DeprecatedGetFlopXYMatrix(transform, inverse);
            trans.Set(transform.Matrix);
            revTrans.Set(inverse.Matrix);
        }

        public void DeprecatedGetFlopXYMatrix(Transform trans, Transform revTrans)   // Computes a Transform 
        {
            trans.Identity();
            revTrans.Identity();

            // Test if already flat. If already flat only need to translate Z offset.
            double val;
            // A flat polygon needs only a shift in Z, and skipping the rotation avoids a plane
            // intersection with no solution when the face is parallel to XY.
            if (IsFlat(out val))
            {
                PointD vec = new PointD(0.0, 0.0, -val);
                trans.Translate(vec);

                // Inverse transform
                vec = new PointD(vec.X, vec.Y, val);
                revTrans.Translate(vec);

                return;
            }

            // Get "flop"ed matrix with respect to XY plane (so XY plane will be the plane)
            PlaneEq xy = new PlaneEq(0.0, 0.0, 1.0, 0.0);
            PlaneEq oldPlane = CalcPlaneEquation();
            PointD pt;
            PointD xform;

            // Get translate vector used for translating intersection trans to (and from) origin
            oldPlane.CalcIntersection(xy, out pt, out xform);

            // Get normalized normal and calc transform angle
            PointD normal = oldPlane.GetNormal();
            // The cosine is the Z component of the normal and the sine is its XY length. Together
            // they give the tilt between the face and the XY plane.
            double cosAlpha = normal.DotProduct(new PointD(0.0, 0.0, 1.0));
            double sinAlpha = normal.MagnitudeXY;

            // Translate to origin before rotation
            trans.Translate(-xform);

            // Rotate and flop about intersection line between two planes
            trans.Rotate(cosAlpha, -sinAlpha, pt);
            revTrans.Rotate(cosAlpha, sinAlpha, pt);

            // Translate from origin after rotation
            revTrans.Translate(xform);
        }


        public Mat4 GetFlopXYMatrix()
        {
            return Mat4.GetFlopXYMatrix(CalcPlaneEquation());
        }

        public void GetFlopXYMatrix(out Mat4 transform, out Mat4 inverse)
        {
            Mat4.GetFlopXYMatrix(CalcPlaneEquation(), out transform, out inverse);
        }

        public void GetFlopXYMatrix(Mat4 transform, Mat4 inverse)
        {
            Mat4.GetFlopXYMatrix(CalcPlaneEquation(), transform, inverse);
        }


        /// <summary>
        /// Calculate the 3D distance from point to point (start to end)
        /// </summary>
        /// <returns>3D Length of Polygon, or zero for polygons with less than 3 points</returns>
        public double GetPerimeterLength()
        {
            return GetPerimeterLength(0, 0);
        }


        /// <summary>
        /// Calculate the 3D distance from point to point (start to end)
        /// </summary>
        /// <param name="start">starting index in point of polygon</param>
        /// <param name="stop">ending index in point of polygon</param>
        /// <returns>3D Length of Polygon, or zero for polygons with less than 3 points</returns>
        public double GetPerimeterLength(int start, int stop)
        {
            if (Count < 3)
                return 0.0;

            double sum = 0.0;
            // Use CircIndex (supports negatives), unlike _points[start]
            int j = start;
            PointD pnt0 = GetPoint(j);
            do
            {
                j = CircIndex(j + 1);
                PointD pnt1 = pnt0;
                pnt0 = GetPoint(j);
                sum += pnt1.Distance(pnt0);

            } while (j != stop);

            return sum;
        }

        public bool InflateUniformXY(double amount)
        {
            PolygonInflate inflator = new PolygonInflate();
            return inflator.InflateUniformXY(this, amount);
        }


        /// <summary>
        /// Special to carpet only.  Will inflate a polygons using a different policy for concave, convex, and decision point polygons.
        /// </summary>
        /// <param name="amount">The double value to inflate by.</param>
        /// <returns>True if the polygon is inflated.</returns>
        public bool InflateCarpetPolyUniformXY(double amount)
        {
            CarpetPolygonInflate carpetInflator = new CarpetPolygonInflate();
            return carpetInflator.InflateUniformXY(this, amount);
        }


        /// <summary>
        /// This function trims degenerates out of the polygon and keeps track of the trims so you can reconstruct
        /// the original points of the polygon.
        /// </summary>
        /// <returns>Returns the trimmed out points as a PolygonPointsTrimmed set.</returns>
        public PolygonPointsTrimmed TrimTails()
        {
            return TrimTails(System.Math.Pow(127.0,2.0), false);
        }


        public PolygonPointsTrimmed TrimTails(double minSize, bool flooringPoly)
        {
            return TrimTails(minSize, flooringPoly, 10.0);
        }

        [SktMethodCertified]
        public PolygonPointsTrimmed TrimTails(double minSize, bool flooringPoly, double ptOnLineEps)
        {
            bool baseIsCCW = this.IsCCWXY();
            PolygonPointsTrimmed polyPointsTrimmed = new PolygonPointsTrimmed();

            // triPos can run to Count inclusive so that the corner that wraps to the first point
            // is checked too. After a removal triPos steps back and the same corner is looked at
            // again.
            for (int triPos = 0; triPos <= Count; triPos++)
            {
                // The count is checked again on each pass, because removals can reduce the polygon
                // below a triangle.
                if (Count < 3)
                {
                    return polyPointsTrimmed;
                }

                // Always circularly move forward
                PointD a = CircGetPoint(triPos);
                PointD b = CircGetPoint(triPos + 1);
                PointD c = CircGetPoint(triPos + 2);

                Polygon aPoly = new Polygon(a, b, c);
                // Only corners that turn the same way as the whole outline are trimmed. Reflex
                // corners are kept however small they are.
                if (aPoly.IsCCWXY() == baseIsCCW)
                {
                    // The default threshold is 127 squared, compared against the triangle's area.
                    if (SktMathExt.LT(aPoly.Area(), minSize))
                    {
                        // Only trim away a point if it is CCW like the base
                        int cut = CircIndex(triPos + 1);
                        if (cut != -1)
                        {
                            RemovePoint(cut);
                            polyPointsTrimmed.Add(cut);
                            --triPos;
                            continue;
                        }
                    }
                }

                if (flooringPoly)
                {
                    LineSeg ac = new LineSeg(a, c);
                    if (ac.IsPtOnLineXY(b, ptOnLineEps))
                    {
                        int cut = CircIndex(triPos + 1);
                        if (cut != -1)
                        {
                            RemovePoint(cut);
                            polyPointsTrimmed.Add(cut);
                            --triPos;
                        }
                    }
                }
            }

            return polyPointsTrimmed;
        }

        public void RotateToLongestSide()
        {
            int longestSideIndex = -1;
            double maxLength = 0.0;
            int count = Count;
            for (int side = 0; side < count; ++side)
            {
                var length = GetSide(side).GetLengthXY();
                if (length > maxLength)
                {
                    maxLength = length;
                    longestSideIndex = side;
                }
            }

            if (longestSideIndex == -1)
            {
                return;
            }

            var longestSideOfPoly = GetSide(longestSideIndex);
            var vec = longestSideOfPoly.GetVector();
            // The outline is rotated by the negative of the longest side's angle, which brings
            // that side parallel to the X axis.
            double angle = -vec.Angle;

            RotateXY(Angle.ToTurnDegrees(angle));
        }

        /// <summary>
        /// Determines if this polygon is inside another also
        /// </summary>
        /// <param name="poly">Polygon To check if this is inside of</param>
        /// <returns>Returns TRUE if this polygon is totally inside of the checked against polygon</returns>
        public bool IsPolyInsidePoly(Polygon poly)
        {
            return IsPolyInsidePoly(poly, 0.001, 1e-06, false);
        }

        /// <summary>
        /// Determines if this polygon is inside another also
        /// </summary>
        /// <param name="poly">Polygon To check if this is inside of</param>
        /// <param name="strict">Checking for strict containment when true only</param>
        /// <returns>Returns TRUE if this polygon is totally inside of the checked against polygon</returns>
        public bool IsPolyInsidePoly(Polygon poly, double eps, bool strict)
        {
            return IsPolyInsidePoly(poly, eps, 1e-06, strict);
        }

        /// <summary>
        /// Determines if this polygon is inside another also
        /// </summary>
        /// <param name="poly">Polygon To check if this is inside of</param>
        /// <param name="strict">Checking for strict containment when true only</param>
        /// <returns>Returns TRUE if this polygon is totally inside of the checked against polygon</returns>
        public bool IsPolyInsidePoly(Polygon poly, double eps, bool strict, bool colinearCheck)
        {
            return IsPolyInsidePoly(poly, eps, 1e-06, strict, colinearCheck);
        }

        /// <summary>
        /// Determines if this polygon is inside another also
        /// </summary>
        /// <param name="poly">Polygon To check if this is inside of</param>
        /// <param name="strict">Checking for strict containment when true only</param>
        /// <returns>Returns TRUE if this polygon is totally inside of the checked against polygon</returns>
        public bool IsPolyInsidePoly(Polygon poly, double eps, double lineIntEps, bool strict)
        {
            return IsPolyInsidePoly(poly, eps, lineIntEps, strict, false);
        }


        /// <summary>
        /// Determines if this polygon is inside another also
        /// </summary>
        /// <param name="poly">Polygon To check if this is inside of</param>
        /// <param name="strict">Checking for strict containment when true only</param>
        /// <returns>Returns TRUE if this polygon is totally inside of the checked against polygon</returns>
        public bool IsPolyInsidePoly(Polygon poly, double eps, double lineIntEps, bool strict, bool colinearCheck)
        {
            if (0 == poly.Count)
            {
                return false;
            }

            BoundingCube ourBox = GetBoundingCube();
            BoundingCube theirBox = poly.GetBoundingCube();

            // A candidate whose box leaves ours cannot be inside. SktMathExt supplies the
            // tolerance.
            if (SktMathExt.LT(theirBox.Lo.X, ourBox.Lo.X)
                || SktMathExt.LT(theirBox.Lo.Y, ourBox.Lo.Y)
                || SktMathExt.GT(theirBox.Hi.X, ourBox.Hi.X)
                || SktMathExt.GT(theirBox.Hi.Y, ourBox.Hi.Y))
            {
                return false;
            }

            // if theirs has an area bigger than ours, they are not inside this
            double area = Area();
            // A larger area rules out containment without testing each point.
            if (SktMath.DoubleGT(poly.Area(), area, eps))
            {
                return false;
            }

            int ptCount = poly.Count;
            for (int i = 0; i < ptCount; ++i)
            {
                PointD pInit = poly[i];
                int edgeNum;
                if (!IsPtInside(pInit, strict, out edgeNum, eps))
                {
                    return false;
                }
            }

            // Check half-points too, for boundary conditions
            if (!strict)
            {
                for (int i = 0; i < ptCount; ++i)
                {
                    PointD pInit = poly.GetSideMidPoint(i);
                    int edgeNum;
                    if (!IsPtInside(pInit, false, out edgeNum, eps))
                    {
                        return false;
                    }
                }
            }

            int polyLCount = poly.Count;
            for (int i = 0; i < _numPoints; ++i)
            {
                LineSeg lsA = GetSide(i);
                for (int j = 0; j < polyLCount; ++j)
                {
                    LineSeg lsB = poly.GetSide(j);
                    uint IntersectFlags;
                    bool isCollinear;
                    PointD vecOut;

                    if (lsA.IntersectsXY(lsB, out IntersectFlags, out isCollinear, out vecOut, lineIntEps))
                    {
                        // Two sides crossing at interior points means the candidate pokes out.
                        // With colinearCheck, sides that only overlap collinearly within eps are
                        // allowed.
                        if (IntersectFlags == 0)
                        {
                            if (!colinearCheck)
                            {
                                return false;
                            }

                            if (!lsA.IsColinearPerpDistXY(lsB, eps))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Inside!
            return true;
        }


        /// <summary>
        /// Computes whether any point of a specified polygon is inside this one.
        /// </summary>
        /// <param name="poly">Polygon to test against this polygon</param>
        /// <returns>TRUE if at least one point is inside</returns>
        public bool IsAnyPointInsidePoly(GeomD poly, bool strictlyInside)
        {
            int count = poly.Count;
            for (int i = 0; i < count; ++i)
            {
                if (IsPtInside(poly[i], strictlyInside))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Deflate inward by deflateSize
        /// </summary>
        /// <param name="deflateSize">Deflate some amount</param>
        /// <remarks>Assumes polygon is planar, ignores Z values, is counter clockwise, and assumes convex</remarks>
        public void DeflateXY(double deflateSize)
        {
            PointD p;
            PointD p0, p1;
            PointD firstCorner = PointD.Origin;
            LineSeg edge;
            //retain first old edge and first new edge
            p0 = LastPoint;
            p1 = P0;
            edge = new LineSeg(p0, p1);
            MoveInEdge(ref edge, p0, p1, deflateSize);

            for (int i = 0; i < _numPoints; i++)
            {
                //save first new edge as last edge before getting new new edge
                LineSeg lastEdge = edge;

                //next two corners will be current old edge
                p0 = _points[i];
                p1 = CircGetPoint(i + 1);
                edge = new LineSeg(p0, p1);
                MoveInEdge(ref edge, p0, p1, deflateSize);

                //save intersection of two new edges
                if (!lastEdge.Intersects(edge, out p, false))
                {
                    p = p0;
                }

                //first intersection is new corner replacing very first point
                if (i == 0)
                {
                    // Point 0 is still needed by later steps. Its new value is held back and
                    // written only after the loop.
                    firstCorner = p;
                }
                else
                {
                    // Point i is overwritten only after edge i, which starts at point i, has been
                    // built. Edge i + 1 reads point i + 1, which is still the old value.
                    SetPoint(i, p);
                }

            }

            SetPoint(0, firstCorner);
        }


        /// <summary>
        /// Removes self intersections of the polygon, keeping the largest of the resulting polygons.
        /// </summary>
        [SktMethodCertified]
        public void RemoveIntersections()
        {
            var newPoints = new Polygon(Count);
            GeomD pointSet = new GeomD();
            LineSegs lineSegs = this.GetSides();
            for (int segIdx = 0; segIdx < Count; ++segIdx)
            {
                var line0 = lineSegs[segIdx];
                PointD pTarget0 = line0.P0;
                PointD pTarget1 = line0.P1;
                // The output holds each original vertex followed by all crossing points on that
                // side. Later, points that repeat in this list mark the places where the outline
                // touches itself.
                newPoints.AddPoint(pTarget0);   // Need to add the endpoints to the new index list.

                pointSet.Clear();
                for (int idx1 = 0; idx1 < Count; ++idx1)
                {
                    var line1 = lineSegs[idx1];

                    uint intersectFlags;
                    bool isColinear;
                    PointD ptIntersect;

                    // Skip lines that are connected at their endpoints.
                    if (line0.IntersectsXY(line1, out intersectFlags, out isColinear, out ptIntersect)
                        && intersectFlags == 0 && !isColinear)
                    {
                        // Give this point the same Z value as the target line.
                        ptIntersect = ptIntersect.SetZ(pTarget0.Z);
                        pointSet.AddPoint(ptIntersect);
                    }
                }

                // Only sort the sides with intersections in them before enumerating them.
                if (pointSet.Count > 0)
                {
                    // Sort the point intersection set by its largest component changes
                    bool isHorizMove = System.Math.Abs(pTarget0.X - pTarget1.X) > System.Math.Abs(pTarget0.Y - pTarget1.Y);
                    bool isDesc = (isHorizMove) ? pTarget0.X > pTarget1.X : pTarget0.Y > pTarget1.Y;
                    pointSet.Sort(isHorizMove ? PointDIndex.X : PointDIndex.Y, isDesc);
                    newPoints.AddPoints(pointSet);
                }
            }

            Polygons polypile = new Polygons();

            // An empty polygon goes here
            Polygon buildingPoly = new Polygon();

            // To initialize the sentinel
            PointD endMarker = PointD.Max;

            polypile.Add(buildingPoly);
            RemoveIntersections(newPoints, buildingPoly, 0, endMarker, polypile);

            newPoints.Clear();

            // enumerate through the polygon list, and keep the largest one
            for (int i = 0; i < polypile.Count; ++i)
            {
                Polygon polyingUp = polypile[i];

                // newPoints was just cleared, so the first loop with positive area is taken. After
                // that, only a larger loop replaces it.
                if (polyingUp.AreaXY() > newPoints.AreaXY())
                {
                    newPoints.Set(polyingUp);
                }
            }

            Set(newPoints);
        }


        public bool EqualsXY(Polygon otherPoly, double epsilon)
        {
            if (this.Count != otherPoly.Count)
            {
                return false;
            }

            Polygon thisPoly = this;
            Polygon compPoly = new Polygon(otherPoly);

            // The copy is reversed if needed so that the two windings match. Matching then needs
            // the same cyclic order but may start at any point.
            if (thisPoly.IsCWXY() != compPoly.IsCWXY())
            {
                compPoly.Reverse();
            }

            PointD ptOrig = thisPoly.P0;
            int findPos = compPoly.FindPointXY(ptOrig, epsilon);
            if (findPos == -1)
            {
                return false;
            }

            int max = thisPoly.Count;
            for (int i = 1; i < max; i++)
            {
                ptOrig = thisPoly[i];
                PointD testPoint = compPoly.CircGetPoint(i + findPos);

                if (!ptOrig.IsEqualByDistanceXY(testPoint, epsilon))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Returns whether polygon follows clockwise sequencing in XY
        /// </summary>
        /// <returns>Returns TRUE if the polygon follows clockwise sequencing in space.</returns>
        public bool IsCWXY()
        {
            return WindingXY() < 0.0;
        }


        /// <summary>
        /// Returns whether polygon follows counter-clockwise sequencing in XY
        /// </summary>
        /// <returns>Returns TRUE if the polygon follows counter-clockwise sequencing in space.</returns>
        public bool IsCCWXY()
        {
            return WindingXY() > 0.0;
        }


        /// <summary>
        /// Returns winding order (sequence) for a coordinate/point set
        /// </summary>
        /// <returns>Indicates winding order for points on the XY plane. -1 for clockwise and 1 for counter-clockwise</returns>
        public int WindingXY()
        {
            // A normal's Z of exactly 0 (vertical or degenerate) gives 0, so neither IsCWXY nor
            // IsCCWXY is true.
            return GetSurfaceNormal().Z.CompareTo(0);
        }

        public bool AreNormalsOppositeAndValid(Polygon B)
        {
            if (B == null)
                return false;

            PointD normalizedAFPCWH = this.GetSurfaceNormal();
            PointD normalizedBFPCWH = B.GetSurfaceNormal();

            return AreNormalsOppositeAndValid(normalizedAFPCWH, normalizedBFPCWH);
        }

        public static bool AreNormalsOppositeAndValid(PointD normalA, PointD normalB)
        {
            return (normalA.DotProduct(normalB) < 0);  // A negative dot product means the normals point in opposite directions
        }

        /// <summary>
        /// Calculates the unsigned area of the polygon in XY.
        /// </summary>
        /// <returns>The XY area of the polygon.</returns>
        public double AreaXY()
        {
            return System.Math.Abs(SignedAreaXY());
        }

        /// <summary>
        /// Checks if the specified point lies within the polygon.
        /// </summary>
        /// <param name="pt">Point to check</param>
        /// <returns>True if the point is within the polygon</returns>
        public bool IsPtOnPlaneInside(PointD pt)
        {
            return IsPtOnPlaneInside(pt, 0.1);
        }

        /// <summary>
        /// Checks if the specified point lies within the polygon.
        /// </summary>
        /// <param name="pt">Point to check</param>
        /// <param name="eps">Tolerance of the angle sum</param>
        /// <returns>True if the point is within the polygon</returns>
        public bool IsPtOnPlaneInside(PointD pt, double eps)
        {
            // Calcuate the normal for all point->vertex vectors
            // Now check that the sum of all angles between vectors is 2PI
            int count = Count;
            PointD[] normals = new PointD[count];
            for (int i = 0; i < count; ++i)
            {
                PointD vertex = this[i];
                // The angles that a point inside sees around the vertices add up to a full turn.
                // The check uses 6.28 and eps, not exactly 2π.
                normals[i] = PointD.NormalizedVector(pt, vertex);
            }

            double sum = 0.0;
            for (int i = 0; i < count; ++i)
            {
                PointD nm0 = normals[i];
                PointD nm1 = normals[SktMathExt.Next(i, count)];
                sum += System.Math.Acos(nm0.DotProduct(nm1));
            }

            return (System.Math.Abs(sum - 6.28) < eps);
        }

        /// <summary>
        /// Determines if the specified point lies within the polygon (convexity assumed)
        /// </summary>
        /// <param name="pt">Point to check</param>
        /// <param name="normal">Normal of Polygon</param>
        /// <returns>True if the point is within the polygon; false otherwise</returns>
        public bool IsPtInsideConvex(PointD pt, PointD normal)
        {
            if (_numPoints < 3)
            {
                return false;
            }

            PointD prevPoint = _points[_numPoints - 1];
            int edgeCount = _numPoints;

            for (int i = 0; i < edgeCount; ++i)
            {
                PointD oldPoint = prevPoint;
                prevPoint = _points[i];
                PointD vec1 = prevPoint - oldPoint;
                PointD vec0 = pt - prevPoint;
                PointD cross = PointD.CrossProduct(vec1, vec0);

                // We can use the normal to see if the point cross product normal is opposite.
                if (normal.DotProduct(cross) < 0)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Gets a valid pair of normal vectors used for picking a plane. Results are a
        /// pure up and to-the-side vector, and may or may not reference outside-ness
        /// </summary>
        /// <param name="up">OUT: Up vector</param>
        /// <param name="right">OUT: Right vector</param>
        public void GetLocalAxis(out PointD up, out PointD right)
        {
            GetLocalAxis(GetSurfaceNormal(), out up, out right);
        }

		
        public static void GetLocalAxis(PointD normal, out PointD up, out PointD right)
        {
            // Pick coordinate axis against our normal, and use the furthest-away non-parallel to normal
            double dotX = System.Math.Abs(normal.X);
            double dotY = System.Math.Abs(normal.Y);
            double dotZ = System.Math.Abs(normal.Z);

            PointD axis;
            // The helper axis is one far from parallel to the normal, so the cross products below
            // never get close to zero.
            if (dotZ > dotX && dotZ > dotY)
            {
                axis = new PointD(0, 1, 0);
            }
            else
            {
                axis = new PointD(0, 0, 1);
            }

            // Do it
            up = PointD.CrossProduct(normal, axis);
            // The double cross product gives a vector in the face plane that points as closely as
            // possible along the helper axis.
            up = PointD.CrossProduct(up, normal);
            up = up.Normalize();

            right = PointD.CrossProduct(up, normal);
            right = right.Normalize();
        }

        /// <summary>
        /// Move in an edge.
        /// </summary>
        /// <param name="edge">Edge on which to move</param>
        /// <param name="p0">Beginning point of potential meeting edge</param>
        /// <param name="p1">Ending point of potential meeting edge</param>
        /// <param name="deflateSize">Amount to deflate edge by</param>
        private static void MoveInEdge(ref LineSeg edge, PointD p0, PointD p1, double deflateSize)
        {
            // To deflate, we can move the whole box inward, and calculate new intersection of all new lines
            PointD vec = PointD.ScaledVectorXY(p0, p1, deflateSize);
            vec = vec.RotateXYMinus90();

            edge = edge.Translate(vec);
        }


        private static int RemoveIntersections(Polygon origPoly, Polygon pCurPoly, int startIdx, PointD startPt, Polygons polys)
        {
            for (int idx = startIdx; idx < origPoly.Count; ++idx)
            {
                PointD pt = origPoly[idx];
                pCurPoly.AddPoint(pt);

                // returns the index when the starting intersection is found again
                if (pt.IsEqualByDistanceXY(startPt))
                {
                    // Reaching the start point again closes the current loop, and the caller
                    // resumes after the returned index.
                    return idx;
                }

                for (int idx1 = 0; idx1 < origPoly.Count; ++idx1)
                {
                    if (idx1 != idx)
                    {
                        PointD pt1 = origPoly[idx1];

                        // Point is a redundant.
                        if (pt.IsEqualByDistanceXY(pt1))
                        {
                            // Start a new polygon at this point, and recurse
                            Polygon reconstructPoly = new Polygon();
                            reconstructPoly.AddPoint(pt);
                            polys.Add(reconstructPoly);

                            // A bad model creates an explosion in polys
                            if (polys.Count > 10)
                            {
                                break;
                            }

                            // A return of -1 sets idx to -1. The outer loop then adds one and
                            // continues from index 0.
                            idx = RemoveIntersections(origPoly, reconstructPoly, idx + 1, pt, polys);
                        }
                    }
                }

                if (polys.Count > 10)
                {
                    break;
                }
            }

            // -1 means the end of the list was reached without closing a loop.
            return -1;
        }


        /// <summary>
        /// Get the parts of clipPoly that are not covered by other polygons
        /// </summary>
        /// <param name="clipPoly">The base polygon</param>
        /// <param name="clipAgainst">A selection of polygons to cut against</param>
        /// <param name="clipPolys">An output set of polygons describing clipPoly differenced from the polys</param>
        public static void GetClipPolys(Polygon clipPoly, Polygons clipAgainst, Polygons clipPolys)
        {
            Polygon clipPolyPlanar = new Polygon(clipPoly);

            PointD normal = clipPolyPlanar.GetSurfaceNormal();
            BoundingCube bc = clipPolyPlanar.GetBoundingCube();

            // Retain the eaveOffset of this polygon for later use
            Rect eaveRect = new Rect(bc.Lo.X - 127.0, bc.Hi.Y + 127.0, bc.DeltaX + (2.0 * 127.0), bc.DeltaY + (2.0 * 127.0));

            // Transform the Planar only once
            Transform xForm;
            Transform revXForm;
            // Everything is moved into the clip polygon's plane once, so the XY operations below
            // act in that plane.
            Sys.Transform.DeprecatedGetXYTransforms(normal, bc, out xForm, out revXForm);
            clipPolyPlanar.Transform(xForm);

            // Derive the difference clipPoly once
            Polygons clipPolyList = new Polygons();
            clipPolyList.Add(clipPolyPlanar);

            // Transform the nearby 'against' polygons into the same plane
            Polygons againstFlop = new Polygons();
            foreach (Polygon againstPt in clipAgainst)
            {
                var againstBC = againstPt.GetBoundingCube();
                Rect againstEaveRect = againstBC.GetRectXY();
                if (eaveRect.Overlap(againstEaveRect))
                {
                    Polygon temp = new Polygon(againstPt);
                    temp.Transform(xForm);
                    againstFlop.Add(temp);
                }
            }

            // Build a set of unions for easy differencing
            UnionPolysXY(ref againstFlop);

            foreach (Polygon aguinst in againstFlop)
            {
                for (int idx = 0; idx < clipPolyList.Count; ++idx)
                {
                    Polygon ptFlopPolyClip = clipPolyList[idx];

                    Polygons polysClipped = new Polygons();
                    if (ptFlopPolyClip.SubtractXY(aguinst, polysClipped))
                    {
                        // A clipped piece is replaced in place by its parts. idx is advanced past
                        // the inserted parts so that they are not clipped again by the same
                        // obstacle.
                        clipPolyList.RemoveAt(idx);
                        foreach (Polygon clippedPoly in polysClipped)
                        {
                            clipPolyList.Insert(idx, clippedPoly);
                            ++idx;
                        }
                        --idx;
                    }
                }
            }

            foreach (Polygon clip in clipPolyList)
            {
                clip.Transform(revXForm);
                clipPolys.Add(clip);
            }
        }


        /// <summary>
        /// Makes a quad ring from a polygon and a vector
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static Polygons GetVolumePolys(Polygon poly, PointD vec)
        {
            Polygons ringQuads = new Polygons();
            ringQuads.Add(poly);

            // Translate to outer
            Polygon innerPoly = new Polygon(poly);
            innerPoly.Translate(vec);
            ringQuads.Add(innerPoly);
            int polySize = poly.Count;

            for (int idx = 0; idx < polySize; ++idx)
            {
                PointD p0 = poly.GetPoint(idx);
                PointD p1 = poly.CircGetPoint(idx + 1);

                // Each side quad goes p0, p1 and then back along the translated side, so its
                // points run around the face in order.
                PointD p2 = innerPoly.CircGetPoint(idx + 1);
                PointD p3 = innerPoly.GetPoint(idx);

                Polygon quad = new Polygon(p0, p1, p2, p3);
                ringQuads.Add(quad);
            }

            return ringQuads;
        }

        public static LineSeg FindSharedSide(Polygon poly0, Polygon poly1)
        {
            LineSeg sharedLS = null;
            for (int poly0Pos = 0; poly0Pos < poly0.Count; ++poly0Pos)
            {
                bool done = false;
                PointD p = poly0[poly0Pos];
                for (int poly1Pos = 0; poly1Pos < poly1.Count; ++poly1Pos)
                {
                    PointD p1 = poly1[poly1Pos];
                    // Exact equality of points is used, with no tolerance. Matching vertices are
                    // then checked for a shared neighbour in either direction.
                    if (p == p1)
                    {
                        PointD other = poly0.CircGetPoint(poly0Pos - 1);
                        PointD other2 = poly1.CircGetPoint(poly1Pos - 1);
                        if (other == other2)
                        {
                            sharedLS = new LineSeg(p, other);
                            done = true;
                            break;
                        }

                        other2 = poly1.CircGetPoint(poly1Pos + 1);
                        if (other == other2)
                        {
                            sharedLS = new LineSeg(p, other);
                            done = true;
                            break;
                        }

                        other = poly0.CircGetPoint(poly0Pos + 1);
                        if (other == other2)
                        {
                            sharedLS = new LineSeg(p, other);
                            done = true;
                            break;
                        }

                        other2 = poly1.CircGetPoint(poly1Pos - 1);
                        if (other == other2)
                        {
                            sharedLS = new LineSeg(p, other);
                            done = true;
                            break;
                        }
                    }
                }

                if (done)
                {
                    break;
                }
            }

            return sharedLS;
        }

        /// <summary>
        /// Finds if there are any shared vector lines between two polygons
        /// </summary>
        /// <param name="polyA">Target closed polygon</param>
        /// <param name="polyB">Query closed polygon</param>
        /// <param name="vecDegreesEps">Degrees of eps to go off of for angle snaps on polygon sides</param>
        /// <returns>A variety of shared line pairs and the information regarding where they are</returns>
        public static List<SharedEdge> FindSharedLinesXY(Polygon polyA, Polygon polyB,
            double vecDegreesEps, double ptEps)
        {
            List<SharedEdge> retVal = new List<SharedEdge>();

            int polyBCount = polyB.Count;
            for (int polyBPos = 0; polyBPos < polyBCount; ++polyBPos)
            {
                LineSeg polyBSide = polyB.GetSide(polyBPos);
                SharedEdge edge = FindSharedLinesXY(polyA, polyBSide, vecDegreesEps, ptEps);

                if (edge != null)
                {
                    edge.PolyBSideIdz = polyBPos;
                    retVal.Add(edge);
                }
            }

            return retVal;
        }


        /// <summary>
        /// Finds the longest shared edge of a target poly with a collinear line.
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="lineToFind"></param>
        /// <param name="vecDegreesEps">Degrees of eps to go off of for angle snaps on polygon sides</param>
        /// <returns></returns>
        public static SharedEdge FindSharedLinesXY(Polygon poly, LineSeg lineToFind,
            double vecDegreesEps, double ptEps)
        {
            SharedEdge edge = null;
            LineSeg resultLine;

            int polyACount = poly.Count;
            for (int polyAPos = 0; polyAPos < polyACount; ++polyAPos)
            {
                LineSeg polyLine = poly.GetSide(polyAPos);

                if (polyLine.IsSegOnSegXY(lineToFind, vecDegreesEps, true, ptEps, false, out resultLine))
                {
                    if ((edge == null)
                        || (edge.LineAB == null)
                        || ((edge.LineAB.GetLengthXY() < resultLine.GetLengthXY())))
                    {
                        edge = new SharedEdge(resultLine, polyAPos, -1);
                    }
                }
            }

            return edge;
        }


        /// <summary>
        /// Reverses the order of a set of edge lists around the polygon (first edge to last).
        /// </summary>
        /// <param name="input"></param>
        public static void ReverseCorrespondingSideList<T>(List<T> input)
        {
            if (input.Count < 3)
            {
                return;
            }

            // The last entry stays in place while the rest are reversed. This keeps side-based
            // lists in step with a point order reversed about point 0.
            input.Reverse(0, input.Count - 1);
        }

        /// <summary>
        /// Reverses the order of a polygon and updates the new p0
        /// </summary>
        /// <param name="newP0">desired first point in the polygon</param>
        /// <returns>a reversed polygon</returns>
        public Polygon Reverse(int newP0)
        {
            if (newP0 < 0)
                newP0 = 0;

            if (newP0 > Count - 1)
                newP0 = Count - 1;

            Polygon retPoly = new Polygon(Count);

            // Reverse the poly beginning from the P0 passed in
            int pos = newP0;
            for (int i = 0; i < Count; ++i)
            {
                retPoly.AddPoint(
                    GetPoint(pos)
                    );

                // decrements and wraps around at 0
                pos = (pos == 0) ? Count - 1 : pos - 1;
            }

            return retPoly;
        }


        // These function construct a default XY position aligned quad that can be posed
        // to work with a position & angle
        public static Polygon ConstructVerticalQuad(PointD pt0, PointD pt1,
            double floorBaseHeight,
            double height)
        {
            // Deposit floor points at the floor base height
            PointD flPt0 = pt0.SetZ(floorBaseHeight);
            PointD flPt1 = pt1.SetZ(floorBaseHeight);
            PointD fhPt0 = flPt0.AddZ(height);
            PointD fhPt1 = flPt1.AddZ(height);

            Polygon returnPoly = new Polygon();
            returnPoly.SetAsQuad(flPt0, flPt1, fhPt1, fhPt0);

            return returnPoly;
        }

        public static bool IsValidVerticalQuad(Polygon inQuad, double epsilon)
        {
            if (inQuad == null || inQuad._numPoints != 4)
            {
                return false;
            }

            PointD pt0 = inQuad._points[0];
            PointD pt1 = inQuad._points[1];
            PointD yTop = inQuad._points[2];

            // The quad is rebuilt from its first two points and the heights, and every point must
            // match in order within epsilon.
            Polygon built = ConstructVerticalQuad(pt0, pt1, pt0.Z, yTop.Z - pt0.Z);
            for (int idx = 0; idx < inQuad._numPoints; ++idx)
            {
                if (!built._points[idx].IsEqual(inQuad._points[idx], epsilon))
                {
                    return false;
                }
            }

            return true;
        }

        public static Polygon BuildCenteredBox(PointD pt, double size)
        {
            double halfSz = 0.5 * size;
            PointD xN = pt + new PointD(-halfSz, -halfSz, 0.0);
            PointD xP = pt + new PointD(halfSz, -halfSz, 0.0);
            PointD yP = pt + new PointD(halfSz, +halfSz, 0.0);
            PointD yN = pt + new PointD(-halfSz, +halfSz, 0.0);

            Polygon ret = new Polygon();
            ret.SetAsQuad(xN, xP, yP, yN);
            return ret;
        }

        public static Polygon BuildCenteredDiamond(PointD pt, double size)
        {
            double halfSz = 0.5 * size;
            PointD xN = pt + new PointD(-halfSz, 0.0, 0.0);
            PointD yN = pt + new PointD(0.0, -halfSz, 0.0);
            PointD xP = pt + new PointD(halfSz, 0.0, 0.0);
            PointD yP = pt + new PointD(0.0, halfSz, 0.0);

            return new Polygon(xN, yN, xP, yP);
        }

        /// <summary>
        /// Helps handle the occurrance where a polyon is null or contains no points
        /// </summary>
        /// <param name="poly">The input polygon </param>
        /// <returns>True when the polygon is null or empty</returns>
        public static bool NullOrEmpty(GeomD poly)
        {
            return (poly == null || poly.Count == 0);
        }

        public static bool NullOrEmpty(GeomD poly, int minCount)
        {
            return (poly == null || poly.Count < minCount);
        }

        public static bool NullOrEmpty(Polygons polys)
        {
            return (polys == null || polys.Count == 0);
        }

        /// <summary>
        /// Projects a point onto the line through the midpoint of a polygon side, perpendicular to that side
        /// </summary>
        /// <param name="sideIdx">Line segment to investigate</param>
        /// <param name="rawPoint">Unmodified user specified point</param>
        /// <param name="projectedMidPoint">Calculated projected point on output</param>
        /// <param name="epsilonSamePt">Input epsilon of how close projectedMidPoint and rawPoint needs to be</param>
        /// <param name="originalLineNormalizedVector">Normalized line vector of the side</param>
        /// <param name="polyNormal">Polygon face normal</param>
        /// <returns>True if point can be projected to the normal line of the side</returns>
        public bool ProjectPointToBeOnThePerpendicular(int sideIdx, PointD rawPoint, out PointD projectedMidPoint,
                                                                double epsilonSamePt, PointD originalLineNormalizedVector,
                                                                 PointD polyNormal)
        {
            // Check that the seg idx we are looking at is one a valid line segment of the polygon
            if (sideIdx < 0 || sideIdx >= _numPoints)
            {
                projectedMidPoint = PointD.Origin;
                return false;
            }

            // Get the line normal from the side vector and the polygon normal
            PointD lineNormal = PointD.CrossProduct(originalLineNormalizedVector, polyNormal);

            LineSeg normalLine = LineSeg.LineFromPointAndNormal(
                GetSideMidPoint(sideIdx), lineNormal, 1524.0);

            // The perpendicular line goes through the side's midpoint
            projectedMidPoint = normalLine.GetProjectedPoint(rawPoint);

            return true;
        }

        /// <summary>
        /// Using a given center, polygon, array of holes, and other omnipresent data, gets us closer to an area goal using
        /// a square centered on the given point
        /// </summary>
        /// <param name="center">The center point, typically the users pointer location</param>
        /// <param name="face">Polygon to fit the square into</param>
        /// <param name="holes">Holes of the face polygon</param>
        /// <param name="plane">Plane used to anchor the basisX and basisY</param>
        /// <param name="basisX">the projected axis of world x</param>
        /// <param name="basisY">the projected axis of world y</param>
        /// <param name="areaGoal">the goal area to try to hit</param>
        /// <returns>the correctly configured shape, if possible, else null</returns>
        public static Polygon TryFitAreaBegin(
           PointD center,
           Polygon face, List<Polygon> holes,
           PlaneEq plane, PointD basisX, PointD basisY,
            double areaGoal)
        {
            // The face's Z values are projected onto the plane in place, so the caller's face is
            // changed.
            face.ProjectZToPlane(plane);
            double faceArea = face.Area();
            if (faceArea < areaGoal)
            {
                // The projected face area must be at least the goal, since no clipped square can
                // exceed it.
                return null;
            }

            if (!face.IsPtInside(center))
            {
                return null;
            }

            // Is the point close enough to the face?
            double distanceToPoint = plane.Distance(center);
            // The center must lie within a distance of 1.0 of the plane.
            if (distanceToPoint > 1.0)
            {
                return null;
            }

            // Now try to solve the equation using the radius
            double radius = 0.5 * System.Math.Sqrt(areaGoal);
            System.Tuple<Polygon, double> polygonAndArea = GetPolyAndArea(
                center, radius, face, holes, plane, basisX, basisY);

            if (polygonAndArea == null)
            {
                return null;
            }

            // Was it able to fit
            double candidateArea = polygonAndArea.Item2;
            if (SktMathExt.EQ(candidateArea, areaGoal))
            {
                return polygonAndArea.Item1;
            }

            var varsToTest = new List<Polygon> { face };
            if (holes != null)
            {
                varsToTest.AddRange(holes);
            }

            double radiusLo = radius;
            double areaLo = candidateArea;

            double stillTooSmallRadius = 0.00;
            double stillTooBigArea = faceArea;

            // Each vertex of the face and holes gives a candidate half-width, namely the one at
            // which the square first reaches that vertex. These candidates bracket the goal from
            // below and from above.
            foreach (Polygon neededPoly in varsToTest)
            {
                int neededPolyCount = neededPoly.Count;
                for (int pointPos = 0; pointPos < neededPolyCount; ++pointPos)
                {
                    PointD ptToProjectOnFace = plane.ProjectPointToPlane(neededPoly[pointPos]) - center;
                    double xPosDist = System.Math.Abs(basisX.DotProduct(ptToProjectOnFace));
                    double yPosDist = System.Math.Abs(basisY.DotProduct(ptToProjectOnFace));

                    // Gets the max since we are making a square's radius to calculate area
                    double danceYouChopTheMax = System.Math.Max(xPosDist, yPosDist);
                    System.Tuple<Polygon, double> candidatePolyAndArea = GetPolyAndArea(
                        center, danceYouChopTheMax, face, holes, plane, basisX, basisY);

                    if (candidatePolyAndArea != null)
                    { 
                        candidateArea = candidatePolyAndArea.Item2;
                        if (SktMathExt.EQ(candidateArea, areaGoal))
                        {
                            return candidatePolyAndArea.Item1;
                        }

                        // The best candidate below the goal is kept, and so is the one closest
                        // above the goal. Together they give the bracket for the final search.
                        if ((candidateArea > areaLo) && (candidateArea < areaGoal))
                        {
                            areaLo = candidateArea;
                            radiusLo = danceYouChopTheMax;
                        }

                        if ((candidateArea < stillTooBigArea) && (candidateArea > areaGoal))
                        {
                            stillTooBigArea = candidateArea;
                            stillTooSmallRadius = danceYouChopTheMax;
                        }
                    }
                }
            }

            // Did we find a point that makes the square too big
            if (stillTooSmallRadius <= 0.00)
            {
                return null;
            }

            double radiusMid = 0.5 * (radiusLo + stillTooSmallRadius);
            System.Tuple<Polygon, double> polyAndAreaMidPt = GetPolyAndArea(
                center, radiusMid, face, holes, plane, basisX, basisY);

            // Now try to solve the equation with three sets of X and Y
            if (polyAndAreaMidPt != null)
            {
                double areaMid = polyAndAreaMidPt.Item2;
                // A quadratic through the three (radius, area) samples estimates the radius that
                // hits the goal. A root is used only if it lies strictly inside the bracket, and
                // otherwise the midpoint remains.
                List<double> solutionOfX = SketchMath.SolveForXQuadratic(areaGoal,
                    radiusLo, radiusMid, stillTooSmallRadius,
                    areaLo, areaMid, stillTooBigArea);

                if (solutionOfX != null)
                {
                    // Use the first or second solution if it lies within the bounds
                    if (solutionOfX.Count > 0 && solutionOfX[0] > radiusLo && solutionOfX[0] < stillTooSmallRadius)
                    {
                        radiusMid = solutionOfX[0];
                    }
                    else if (solutionOfX.Count > 1 && solutionOfX[1] > radiusLo && solutionOfX[1] < stillTooSmallRadius)
                    {
                        radiusMid = solutionOfX[1];
                    }
                }
            }

            return TryToMakeChoppedSquareFitArea(center, radiusMid,
                face, holes, plane, basisX, basisY,
                radiusLo, areaLo,
                stillTooSmallRadius, stillTooBigArea,
                areaGoal);
        }

        /// <summary>
        /// Modifies the radius of the square around the center point to fit the area goal, 
        /// given a high and low bound within which to operate.
        /// </summary>
        /// <param name="center">Point around which to construct the radius of the square</param>
        /// <param name="polygon">Polygon on which to project the square</param>
        /// <param name="holes">Any holes on the base polygon</param>
        /// <param name="plane">The plane on which to project the square</param>
        /// <param name="basisX">Planar, projection of X</param>
        /// <param name="basisY">Planar, projection of Y</param>
        /// <param name="lowRadius">Lower bound of radius of the square</param>
        /// <param name="lAreaGoal">Area at the lower bound</param>
        /// <param name="highRadius">High bound of radius of the square</param>
        /// <param name="hAreaGoal">Area at the high bound</param>
        /// <param name="areaGoal">Target area to try to achieve</param>
        /// <returns>The fitted polygon, or null if none was found</returns>
        private static Polygon TryToMakeChoppedSquareFitArea(PointD center, double radius,
            Polygon polygon, List<Polygon> holes,
            PlaneEq plane,
            PointD basisX, PointD basisY,
            double lowRadius, double lAreaGoal,
            double highRadius, double hAreaGoal,
            double areaGoal)
        {
            // The search is limited to 48 steps and returns null if the goal is not met within
            // them.
            int totalIterations = 48;
            if (polygon != null && polygon.Area() >= areaGoal)
            {
                for (int i = 0; i < totalIterations; ++i)
                {
                    if (radius < lowRadius)
                    {
                        break; // We went past our low bound.
                    }

                    System.Tuple<Polygon, double> polygonAndArea = GetPolyAndArea(
                        center, radius, polygon, holes, plane, basisX, basisY);

                    if (polygonAndArea == null)
                    {
                        break;
                    }

                    // Get the calculated area from the tuple
                    double candidateArea = polygonAndArea.Item2;

                    // Did this one hit the goal?
                    if (SktMathExt.EQ(candidateArea, areaGoal))
                    {
                        return polygonAndArea.Item1;
                    }

                    // Scale the radius by the square root of the area ratio
                    double radiusComplete = System.Math.Sqrt((areaGoal / candidateArea)) * radius;

                    if (candidateArea < areaGoal)
                    {
                        // Too small.  Modifies the lower boundary
                        lowRadius = radius;
                        lAreaGoal = candidateArea;
                    }
                    else
                    {
                        highRadius = radius;
                        hAreaGoal = candidateArea;
                    }

                    // A step that leaves the bracket falls back to bisection, so the search always
                    // narrows.
                    if ((radiusComplete < lowRadius) || (radiusComplete > highRadius))
                    {
                        radiusComplete = 0.5 * (lowRadius + highRadius);
                    }

                    radius = radiusComplete;
                }
            }

            return null;
        }

		
        private static System.Tuple<Polygon, double> GetPolyAndArea(PointD center, double radius,
            Polygon face, List<Polygon> holes, PlaneEq plane, PointD basisX, PointD basisY)
        {
            // get the polygon
            Polygon testArea = GetSquareOnPlaneGivenBasis(center, radius, basisX, basisY);

            // The square is built in 3D with the basis vectors, and its intersection with the face
            // is taken in XY with tolerance 1e-06.
            Polygons intersected = PolygonsEpsilon.IntersectAllPolysXY(testArea, face, 1e-06);
            // A square that covers no part of the face, or cuts it into several pieces, has no
            // single result and is rejected.
            if (intersected.Count != 1)
            {
                return null;
            }

            Polygon intersectedPoly = intersected[0];

            if (holes != null)
            {
                List<Polygon> phReturn = new List<Polygon>();
                foreach (Polygon hole in holes)
                {
                    Polygons differenced = PolygonsEpsilon.AminusBXY(intersectedPoly, hole, phReturn, 1e-06);
                    // A hole that splits the piece, or that produces separate outputs in phReturn,
                    // rejects this radius.
                    if (differenced == null || differenced.Count != 1 || differenced[0] == null ||
                        differenced[0].Count < 3 || phReturn.Count > 0)
                    {
                        return null;
                    }

                    intersectedPoly = differenced[0];
                }
            }

            // The XY clipping left Z values unreliable, so the piece is projected back onto the
            // plane before its true area is measured.
            intersectedPoly.ProjectZToPlane(plane);
            double candidateArea = intersectedPoly.Area();
            return new System.Tuple<Polygon, double>(intersectedPoly, candidateArea);
        }

        /// <summary>
        /// Returns a polygon by building a square with its radius from the center.
        /// </summary>
        /// <param name="center">Point around which to construct the radius of the square</param>
        /// <param name="radius">Will have the radius size of the square based on all four points</param>
        /// <param name="basisX">Planar, projection of X</param>
        /// <param name="basisY">Planar, projection of Y</param>
        /// <returns>a square, with center point in its center based on the radius</returns>
        private static Polygon GetSquareOnPlaneGivenBasis(PointD center, double radius, PointD basisX, PointD basisY)
        {
            PointD vecbasisX = (basisX * radius);
            PointD vecbasisY = (basisY * radius);
            PointD xn0 = center - vecbasisX - vecbasisY;
            PointD xp0 = center + vecbasisX - vecbasisY;
            PointD xp1 = center + vecbasisX + vecbasisY;
            PointD xn1 = center - vecbasisX + vecbasisY;

            Polygon squarePoly = new Polygon();
            squarePoly.SetAsQuad(xn0, xp0, xp1, xn1);
            return squarePoly;
        }

        /// <summary>
        /// Determines if the polygon is vertical
        /// </summary>
        /// <returns></returns>
        public bool IsVertical()
        {
            var normalVec = GetSurfaceNormal();
            return SktMathExt.EQ0(normalVec.Z);
        }

        public bool IsHorizontal()
        {
            return SktMathExt.EQ1(System.Math.Abs(GetSurfaceNormal().Z));
        }

        public Polygon NoZ()
        {
            Polygon newPoly = new Polygon(this);
            for (int pos = 0; pos < newPoly.Count; pos++)
            {
                newPoly[pos] = newPoly[pos].NoZ();
            }

            return newPoly;
        }

        /// <summary>
        /// Crops a polygon to a container, rejecting any cuts that are smaller than the minimum axis length.
        /// </summary>
        /// <param name="container">Outer container bounds for the input polygon.</param>
        /// <param name="minAxisLength">Minimal length for the crop rejection.</param>
        /// <param name="polysRemoved">Output set of removed polygons from the crop operation.</param>
        /// <returns>True if the operation succeeds.</returns>
        public bool CropToContainer(Polygon container, double minAxisLength, out Polygons polysRemoved, out bool entirePolyCropped)
        {
            polysRemoved = null;
            
            if (null == container
                || 0 == container.Count)
            {
                entirePolyCropped = false;
                return false;
            }

            if (this.Count < 3)
            {
                // A polygon with fewer than three points is cleared and reported as fully cropped,
                // but the method returns false.
                entirePolyCropped = true;
                this.Clear();
                return false;
            }

            Polygon aFP = new Polygon(container);
            Polygon bFP = new Polygon(this);

            double crashMinAreaCropped = minAxisLength * minAxisLength;
            
            Mat4 transform = null;
            Mat4 inverse = null;
            // A container that is not flat is rotated into XY together with this polygon, because
            // the tests below work in XY only.
            if (!container.IsFlat())
            {
                aFP.GetFlopXYMatrix(out transform, out inverse);
                aFP.Transform(transform);
                bFP.Transform(transform);
            }

			    bool didAtLeastOnePointOverlap = false;
			    for (int pos = 0;
				    pos < bFP.Count;
			     ++pos)
            {
				    // The quick test stops at the first vertex inside the container.
				    if (aFP.IsPtInside(bFP.GetPoint(pos), false))
				    {
					    didAtLeastOnePointOverlap = true;
					    break;
				    }
			    }
    
            // No point of this polygon is inside the container.
            if (!didAtLeastOnePointOverlap)
            {
                this.Clear();
                entirePolyCropped = true;
                return true;
            }

			    Polygons inE_Out = new Polygons();
			    Polygons inG_U_and_keepPoly = new Polygons();
			    Polygons out_keepCont = new Polygons();
			    bool reshapes;

			    reshapes = aFP.IntersectXY(bFP, inE_Out, inG_U_and_keepPoly, out_keepCont);
			    if (reshapes && inG_U_and_keepPoly.Count > 0)
			    {
				    // Track goal&keep poly
				    Polygon keepPoly = null;
				    double keepArea = 0.0;
				    int keepPos = -1;

				    // FindLargestPolygonFromPolygons
				    for (int inGPos = 0; inGPos < inG_U_and_keepPoly.Count; ++inGPos)
				    {
					    Polygon inGPoly = inG_U_and_keepPoly[inGPos];
					    if (null == keepPoly)
					    {
						    keepPoly = inGPoly;
						    keepArea = keepPoly.AreaXY();
						    keepPos = inGPos;
					    }
					    else
					    {
						    double inGPolyArea = inGPoly.AreaXY();
						    if (inGPolyArea > keepArea)
						    {
							    keepPoly = inGPoly;
							    keepArea = inGPolyArea;
							    keepPos = inGPos;
						    }
					    }
				    }

				    // Reject the kept polygon if it is smaller than the minimum axis length or area
				    if ((keepPoly.GetBoundingCube().Length < minAxisLength) ||
					    (keepPoly.GetBoundingCube().Width < minAxisLength) ||
					    (keepPoly.AreaXY() < crashMinAreaCropped))
				    {
					    // keepPoly too small, return polys removed, entire poly cropped
					    polysRemoved = inG_U_and_keepPoly;
					    if (inE_Out.Count != 0)
					    {
						    polysRemoved.AddRange(inE_Out);
					    }

					    this.Clear();
					    entirePolyCropped = true;
					    return true;
				    }

				    // reverse the transform
				    if (null != inverse)
				    {
					    keepPoly.Transform(inverse);
				    }

				    this.Set(keepPoly);

				    if (inG_U_and_keepPoly.Count > 1)
				    {
					    // The kept piece is taken out of the list so that polysRemoved holds only
					    // pieces that were discarded.
					    inG_U_and_keepPoly.RemoveAt(keepPos);

					    polysRemoved = inG_U_and_keepPoly;
					    if (inE_Out.Count != 0)
					    {
						    polysRemoved.AddRange(inE_Out);
					    }
				    }
				    else if (inE_Out.Count != 0)
				    {
					    polysRemoved = inE_Out;
				    }

				    entirePolyCropped = false;
				    return true;
			    }

			    // didn't intersect, check whether the polygon is too small
			    BoundingCube nowPolyBox = bFP.GetBoundingCube();
			    if ((nowPolyBox.Length < minAxisLength) ||
				    (nowPolyBox.Width < minAxisLength) ||
				    (bFP.AreaXY() < crashMinAreaCropped))
			    {
				    entirePolyCropped = true;
				    this.Clear();
				    return true;
			    }

			    entirePolyCropped = false;
			    return true;
		    }
    }
}
