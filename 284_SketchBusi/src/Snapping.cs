/*
 * Finds the positions a moving point can be snapped to in a sketch, and lets the user cycle
 * through them. Sketch objects are first turned into LineRecords, PlaneRecords and PointRecords,
 * which SnappingData gathers, filters and keeps. On each pointer update, the static FindAll
 * searches and the angle, grid and level helpers each return a NearestBases list of NearestLine,
 * NearestPoint or NearestPlane results, each carrying a CorrectionVector and a FinalPoint.
 * SnapOptions applies vector and plane constraints, merges near-equal corrections, orders point
 * snaps before line snaps before plane snaps, and applies the chosen correction to the pointer it
 * was built from. SnappingData.DirtyDerivedData is shared state: AddSnapDataSourceReference sets
 * it, and the next search then rebuilds the projected aerial lines from LineData.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// Has no instance members: its methods are static and its nested types carry all the state.
    /// </summary>
    public class Snapping
    {
        /// <summary>
        /// Tags each result so code can branch without type tests. The NearestLine, NearestPoint
        /// and NearestPlane constructors set NearTypeLine, NearTypePoint and NearTypePlane, and
        /// NearestBase starts at NearTypeBase. GetByType, ExtractLinesAndPoints, FindNearAngleSnaps
        /// and DumpPoints switch or filter on this value.
        /// </summary>
        public enum NearestDataType
        {
            NearTypeBase = 0,
            NearTypePlane,      // plane defined by eq
            NearTypePolygon,    // polygon we are snapping to
            NearTypeLine,
            NearTypeLineFromParallel,
            NearTypePoint,
        }

        /// <summary>
        /// Finds line snaps whose result point lies on planeConstraint. For a line that crosses the
        /// plane, the crossing is the candidate. For a line with no single crossing, the line must
        /// lie within epsilon of the plane, and the candidate is a near endpoint or the pointer's
        /// foot on the line pressed onto the plane. Every candidate must end within distanceEpsilon
        /// of pointToMatch, and an invalid plane yields an empty list.
        /// </summary>
        public static NearestBases FindAllConstrainPlane(LineRecords recordsToSearch,
            PointD pointToMatch,
            double distanceEpsilon,
            PlaneEq planeConstraint)
        {
            NearestBases baseObj = new NearestBases();

            // With no usable plane, the method returns no candidates rather than falling back to
            // unconstrained snapping; the FindAll dispatcher routes here only when a plane
            // constraint is requested.
            bool useEq = planeConstraint.IsValid;
            if (!useEq)
                return baseObj;

            // Squaring epsilon once lets every distance test below compare squared lengths; with
            // distanceEpsilon 10 the limit is 100.
            double distanceEpsilonSquared = distanceEpsilon * distanceEpsilon;

            int nLines = recordsToSearch.Count;
            for (int i = 0; i < nLines; i++)
            {
                LineRecord possibleRec = recordsToSearch[i];
                // IsLineEq records stand for unbounded lines, so only the other records get the
                // along-line range test further down.
                bool snapToFiniteLine = possibleRec.IsLineEq == false;
                LineSeg possibleLine = possibleRec.Edge;
                if (possibleLine == null)
                    continue;
                // A zero-length edge has no direction for NormalizedVector and would divide by
                // zero in the range tolerance, so it is skipped.
                double lenSq = possibleLine.GetLengthSquared();
                if (lenSq.EQ0())
                    continue;
                PointD p0 = possibleLine.P0;
                PointD p1 = possibleLine.P1;
                // Unit direction from P0 to P1; LineIntersect treats the edge as the infinite line
                // through p0 with this direction.
                PointD v = PointD.NormalizedVector(p0, p1);
                PointD newEndPoint;
                NearestLine nearestOption;
                // No single crossing point means the line runs along the plane or parallel to it;
                // the next test tells the two apart by how far p0 is from the plane.
                if (!planeConstraint.LineIntersect(v, p0, out newEndPoint))
                {
                    PointD projPt = planeConstraint.ProjectPointToPlane(p0);
                    // Parallel to the plane but farther than epsilon from it: no point of this
                    // line can meet the constraint.
                    if (projPt.DistanceSquared(p0) > distanceEpsilonSquared)
                        continue;

                    // The line lies in the plane, so the nearer endpoint is tried first. Only the
                    // closer endpoint is considered, and when both distances are equal the else
                    // branch picks p1.
                    bool snappedToEnd = false;
                    double d0 = pointToMatch.Distance(p0);
                    double d1 = pointToMatch.Distance(p1);
                    if (d0 < d1)
                    {
                        if (d0 <= distanceEpsilon)
                        {
                            snappedToEnd = true;
                            newEndPoint = p0;
                        }
                    }
                    else
                    {
                        if (d1 <= distanceEpsilon)
                        {
                            snappedToEnd = true;
                            newEndPoint = p1;
                        }
                    }

                    double mappedFactor;
                    // An endpoint hit is reported as a NearestPoint without a Canidate. It
                    // therefore carries point priority 1.0 and leaves the loop before the
                    // finite-line range test.
                    if (snappedToEnd)
                    {
                        if (newEndPoint.DistanceSquared(pointToMatch) > distanceEpsilonSquared)
                            continue;

                        NearestPoint endPointOption = new NearestPoint()
                        {
                            Epsilon = distanceEpsilon,
                            FoundAtLeastOneNear = true
                        };
                        endPointOption.CorrectionVector = (newEndPoint - pointToMatch);
                        endPointOption.FinalPoint = newEndPoint;
                        baseObj.AddBase(endPointOption);
                        continue;
                    }

                    // No endpoint is close enough, so the method takes the pointer's foot on the
                    // line and projects it onto the plane, removing any small offset between line
                    // and plane.
                    mappedFactor = possibleLine.SnapT(pointToMatch);

                    PointD pendPt = possibleLine.GetPointByT(mappedFactor);
                    newEndPoint = planeConstraint.ProjectPointToPlane(pendPt);
                }
                // Applies to both paths: a crossing from LineIntersect may lie beyond the
                // segment's ends, and this test rejects it when Range0_1 refuses the parameter.
                if (snapToFiniteLine)
                {
                    double mappedFactor = possibleLine.SnapT(newEndPoint);
                    // Epsilon expressed as a fraction of the segment length, sqrt(eps²/len²) =
                    // eps/len; for eps 10 and a segment 200 long the tolerance handed to Range0_1
                    // is 0.05.
                    double maxFactorAllowed = Math.Sqrt(distanceEpsilonSquared / lenSq);
                    bool factorIsGood = mappedFactor.Range0_1(maxFactorAllowed);
                    if (factorIsGood == false)
                    {
                        continue;
                    }
                }
                // Final proximity test against the pointer; a crossing far along a steep line can
                // pass the range test and still be outside epsilon.
                if (newEndPoint.DistanceSquared(pointToMatch) > distanceEpsilonSquared)
                    continue;

                // IndexIfSnappedToEndPoint is -1 because this path never reports an endpoint as a
                // NearestLine; endpoint hits above become NearestPoint results instead.
                nearestOption = new NearestLine()
                {
                    Epsilon = distanceEpsilon,
                    Canidate = possibleRec,
                    FoundAtLeastOneNear = true
                };
                nearestOption.CorrectionVector = (newEndPoint - pointToMatch);
                nearestOption.FinalPoint = newEndPoint;
                nearestOption.IndexIfSnappedToEndPoint = -1;
                baseObj.AddBase(nearestOption);
            }
            return baseObj;
        }

        /// <summary>
        /// Unconstrained line search. It projects pointToMatch onto every line and keeps lines
        /// whose foot is within distanceEpsilon and passes the range test. For bounded lines it
        /// replaces the foot with a nearby endpoint.
        /// </summary>
        public static NearestBases FindAll(LineRecords recordsToSearch,
            PointD pointToMatch,
            double distanceEpsilon) 
        {
            NearestBases baseObj = new NearestBases();
            double distanceEpsilonSquared = distanceEpsilon * distanceEpsilon;

            int nLines = recordsToSearch.Count;
            for (int i = 0; i < nLines; i++)
            {
                LineRecord possibleRec = recordsToSearch[i];
                bool snapToFiniteLine = possibleRec.IsLineEq == false;
                bool snapToEndPoints = possibleRec.IsLineEq == false;
                LineSeg possibleLine = possibleRec.Edge;
                if (possibleLine == null)
                    continue;
                double lenSq = possibleLine.GetLengthSquared();

                if (lenSq.EQ0())
                    continue;
                PointD p0 = possibleLine.P0;
                PointD p1 = possibleLine.P1;
                // SnapT gives the line parameter of the point nearest pointToMatch, and
                // GetPointByT turns it back into that foot; the same parameter feeds the range
                // test below.
                double mappedFactor = possibleLine.SnapT(pointToMatch);
                PointD newEndPoint = possibleLine.GetPointByT(mappedFactor);
                // Bounded lines are range-checked with epsilon as a fraction of their length, so
                // for a segment 100 long and epsilon 5 Range0_1 gets 0.05 as its tolerance.
                if (snapToFiniteLine)
                {
                    double maxFactorAllowed = Math.Sqrt(distanceEpsilonSquared / lenSq);
                    bool factorIsGood = mappedFactor.Range0_1(maxFactorAllowed);
                    if (factorIsGood == false)
                    {
                        continue;
                    }
                }
                // The perpendicular-distance test: the foot itself must lie within epsilon of the
                // pointer.
                if (newEndPoint.DistanceSquared(pointToMatch) > distanceEpsilonSquared)
                    continue;

                NearestLine nearestOption = new NearestLine()
                {
                    Epsilon = distanceEpsilon,
                    Canidate = possibleRec,
                    FoundAtLeastOneNear = true
                };
                // Endpoint proximity is measured from the pointer, not from the foot, so a pointer
                // just past the end of a line still snaps to that end.
                double d0 = pointToMatch.DistanceSquared(p0);
                bool nearP0 = d0.LE0(distanceEpsilonSquared);
                double d1 = pointToMatch.DistanceSquared(p1);
                bool nearP1 = d1.LE0(distanceEpsilonSquared);
                // For bounded lines, endpoints win over the foot. When both ends are in range, as
                // on a line shorter than twice epsilon, the closer end is used and a tie goes to
                // p1. Index 0 or 1 tells later code which end was hit.
                if (snapToEndPoints && (nearP0 || nearP1))
                {
                    if (nearP0 && nearP1)
                    {
                        if (d0 < d1)
                        {
                            nearestOption.CorrectionVector = p0 - pointToMatch;
                            nearestOption.FinalPoint = p0;
                            nearestOption.IndexIfSnappedToEndPoint = 0;
                        }
                        else
                        {
                            nearestOption.CorrectionVector = p1 - pointToMatch;
                            nearestOption.FinalPoint = p1;
                            nearestOption.IndexIfSnappedToEndPoint = 1;
                        }
                    }
                    else if (nearP0)
                    {
                        nearestOption.CorrectionVector = p0 - pointToMatch;
                        nearestOption.FinalPoint = p0;
                        nearestOption.IndexIfSnappedToEndPoint = 0;
                    }
                    else
                    {
                        nearestOption.CorrectionVector = p1 - pointToMatch;
                        nearestOption.FinalPoint = p1;
                        nearestOption.IndexIfSnappedToEndPoint = 1;
                    }
                }
                else
                {
                    // Otherwise the result is the foot on the line with index -1, meaning no
                    // endpoint was chosen.
                    nearestOption.CorrectionVector = newEndPoint - pointToMatch;
                    nearestOption.FinalPoint = newEndPoint;
                    nearestOption.IndexIfSnappedToEndPoint = -1;
                }
                baseObj.ItemList.Add(nearestOption);
            }

            return baseObj;
        }

        /// <summary>
        /// Turns existing line snaps into angle-constrained point snaps. For each NearestLine, rays
        /// from origionPoint at two multiples of angleMultiple are intersected with that line's
        /// edge. Crossings within distanceEpsilon of pointToMatch in the XY plane are kept. Only
        /// NearTypeLine items with a Canidate edge are used, and a null input returns an empty
        /// list.
        /// </summary>
        public static NearestBases FindNearAngleSnaps(
                    NearestBases nearest,
                    PointD pointToMatch,
                    double distanceEpsilon,
                    PointD origionPoint,
                    double angleMultiple)
        {
            //
            // Description
            //  snap a point to an angular increment
            //
            //  The strategy here is to take the near snaps and see if they are the right angle
            //
            NearestBases retVal = new NearestBases();
            if (nearest == null || nearest.ItemList == null)
                return retVal;
            int count = nearest.ItemList.Count;
            for (int i = 0; i < count; i++)
            {
                NearestBase temp = nearest.ItemList[i];
                if (temp.NearType == Snapping.NearestDataType.NearTypeLine)
                {
                    NearestLine nl = temp as NearestLine;
                    if (nl == null)
                        continue;

                    LineRecord ldef = nl.Canidate;
                    if (ldef == null || ldef.Edge == null)
                        continue;
                    // Both crossings are computed against the full candidate edge. If either ray
                    // misses, allWorked is false and neither crossing is used, including the one
                    // that hit.
                    bool allWorked = DetermineNearSnapAnglePoints2D(origionPoint, nl.FinalPoint,
                        ldef.Edge, angleMultiple,
                        out PointD iLow,
                        out PointD iHigh);
                    if (allWorked)
                    {
                        // Distance2D ignores Z, so a crossing on a sloped edge can be accepted
                        // while its height differs from the pointer.
                        if (iLow.Distance2D(pointToMatch) <= distanceEpsilon)
                        {
                            // Canidate is null, so the line's owner is not carried over; the
                            // result keeps point priority 1.0 and its Epsilon stays 0.
                            NearestPoint newNearPoint = new NearestPoint
                            {
                                Canidate = null,
                                CorrectionVector = iLow - pointToMatch,
                                FinalPoint = iLow,
                                FoundAtLeastOneNear = true
                            };
                            retVal.AddBase(newNearPoint);
                        }
                        if (iHigh.Distance2D(pointToMatch) <= distanceEpsilon)
                        {
                            NearestPoint newNearPoint = new NearestPoint
                            {
                                Canidate = null,
                                CorrectionVector = iHigh - pointToMatch,
                                FinalPoint = iHigh,
                                FoundAtLeastOneNear = true
                            };
                            retVal.AddBase(newNearPoint);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Finds where two rays from originPt cross the stationary segment. The ray angles are the
        /// low and high multiples that NearestMultiple returns for the AngleToPointXY angle from
        /// centerIntersection toward originPt, times angleMultiple. Each ray has the fixed length
        /// 1524.0 and is rotated in the XY plane only. A miss writes centerIntersection to that
        /// output and makes the method return false, so callers always get two points but must
        /// check the flag.
        /// </summary>
        public static bool DetermineNearSnapAnglePoints2D(PointD originPt, PointD centerIntersection,
            LineSeg stationary, double angleMultiple,
            out PointD intersectionLow, out PointD intersectionHigh)
        {
            bool allWorked = true;
            int lowMultiple;
            int highMultiple;
            ExteriorSurface.NearestMultiple(centerIntersection.AngleToPointXY(originPt), angleMultiple, out lowMultiple, out highMultiple);

            // If NearestMultiple returns 1 and 2 with angleMultiple 22.5, the two rays point at
            // 22.5 and 45, each passed through Angle.ToTurnDegrees before rotating.
            double lowAngle = angleMultiple * lowMultiple;
            PointD lowEnd = originPt + new PointD(1524.0, 0, 0).RotateXY(Angle.ToTurnDegrees(lowAngle));
            if (!new LineSeg(originPt, lowEnd).Intersects(stationary, out intersectionLow, false))
            {
                intersectionLow = centerIntersection;
                allWorked = false;
            }

            double highAngle = angleMultiple * highMultiple;
            PointD highEnd = originPt + new PointD(1524.0, 0, 0).RotateXY(Angle.ToTurnDegrees(highAngle));
            if (!new LineSeg(originPt, highEnd).Intersects(stationary, out intersectionHigh, false))
            {
                intersectionHigh = centerIntersection;
                allWorked = false;
            }
            return allWorked;
        }

        /// <summary>
        /// Line search with 2D grid snapping. Like the plain FindAll, it projects the pointer onto
        /// each line and prefers nearby endpoints. When no endpoint is near and the line is level,
        /// it slides the foot along the line so its X or Y lands on a grid multiple. Grid positions
        /// close to either end of a bounded line become endpoint snaps.
        /// </summary>
        public static NearestBases FindAllSnapToGrid(LineRecords recordsToSearch,
            PointD pointToMatch,
            double distanceEpsilon,
            double snapGridSize)
        {
            NearestBases baseObj = new NearestBases();
            double distanceEpsilonSquared = distanceEpsilon * distanceEpsilon;

            int nLines = recordsToSearch.Count;
            for (int i = 0; i < nLines; i++)
            {
                LineRecord possibleRec = recordsToSearch[i];
                bool snapToEndPoints = possibleRec.IsLineEq == false;
                bool snapToFiniteLine = possibleRec.IsLineEq == false;
                LineSeg possibleLine = possibleRec.Edge;
                if (possibleLine == null)
                    continue;
                double lenSq = possibleLine.GetLengthSquared();
                if (lenSq.EQ0())
                    continue;
                PointD p0 = possibleLine.P0;
                PointD p1 = possibleLine.P1;
                double mappedFactor = possibleLine.SnapT(pointToMatch);
                PointD newEndPoint = possibleLine.GetPointByT(mappedFactor);
                // Computed before the range test because the grid code below reuses it as the
                // width of the end zones in parameter units.
                double maxFactorAllowed = Math.Sqrt(distanceEpsilonSquared / lenSq);
                if (snapToFiniteLine && !mappedFactor.Range0_1(maxFactorAllowed))
                    continue;
                if (newEndPoint.DistanceSquared(pointToMatch) > distanceEpsilonSquared)
                    continue;

                NearestLine nearestOption = new NearestLine()
                {
                    Epsilon = distanceEpsilon,
                    Canidate = possibleRec,
                    FoundAtLeastOneNear = true
                };
                double d0 = pointToMatch.DistanceSquared(p0);
                bool nearP0 = d0 <= distanceEpsilonSquared;
                double d1 = pointToMatch.DistanceSquared(p1);
                bool nearP1 = d1 <= distanceEpsilonSquared;
                // Grid sliding applies only to level lines (equal Z at both ends) and only when
                // the pointer is not already near an endpoint; sloped lines keep the plain foot.
                if (!nearP0 && !nearP1 && p0.Z.EQ(p1.Z))
                {
                    //
                    // snap the point on the line to the grid in x or y, whichever moves it least along the line
                    //
                    double deltaX = p1.X - p0.X;
                    bool noDeltaX = deltaX.EQ0();
                    double tX = 0;
                    int endIndexX = -1;
                    if (!noDeltaX)
                    {
                        // Parameter along the line where X equals the nearest grid value. For p0.X
                        // 0, p1.X 1000, foot X 730 and grid 250, 730/250 rounds to 3, giving X 750
                        // and tX 0.75. Math.Round uses banker's rounding, so an exact .5 goes to
                        // the even multiple.
                        tX = (Math.Round(newEndPoint.X / snapGridSize, 0) * snapGridSize - p0.X) / deltaX;
                        if (snapToEndPoints)
                        {
                            // A grid position inside an end zone, including any before p0 or
                            // beyond p1, becomes an endpoint snap at t 0 or 1; unbounded lines
                            // never take this branch.
                            if (tX <= maxFactorAllowed)
                            {
                                endIndexX = 0;
                                tX = 0;
                            }
                            else if (tX >= 1.0 - maxFactorAllowed)
                            {
                                endIndexX = 1;
                                tX = 1.0;
                            }
                        }
                    }
                    double deltaY = p1.Y - p0.Y;
                    bool noDeltaY = deltaY.EQ0();
                    double tY = 0;
                    int endIndexY = -1;
                    if (!noDeltaY)
                    {
                        // Same computation along Y; each axis keeps its own end index, so the axis
                        // chosen below also decides whether an endpoint is used.
                        tY = (Math.Round(newEndPoint.Y / snapGridSize, 0) * snapGridSize - p0.Y) / deltaY;
                        if (snapToEndPoints)
                        {
                            if (tY <= maxFactorAllowed)
                            {
                                endIndexY = 0;
                                tY = 0;
                            }
                            else if (tY >= 1.0 - maxFactorAllowed)
                            {
                                endIndexY = 1;
                                tY = 1.0;
                            }
                        }
                    }
                    bool useX;
                    // Picks the axis whose grid parameter is closer to the unsnapped foot
                    // parameter, so the point moves least along the line; ties go to X. A line
                    // with no X change can only use Y, and vice versa.
                    if (!noDeltaX && !noDeltaY)
                        useX = Math.Abs(mappedFactor - tX) <= Math.Abs(mappedFactor - tY);
                    else if (!noDeltaX)
                        useX = true;
                    else if (!noDeltaY)
                        useX = false;
                    else
                        useX = true;
                    // An index of -1 moves the foot to the grid position. An index of 0 or 1 sets
                    // a near flag, so the endpoint block below snaps exactly to p0 or p1. If both
                    // flags end up set, the end nearer the pointer wins.
                    int endIndex = useX ? endIndexX : endIndexY;
                    switch (endIndex)
                    {
                        case -1:
                            newEndPoint = possibleLine.GetPointByT(useX ? tX : tY);
                            break;
                        case 0:
                            nearP0 = true;
                            break;
                        case 1:
                            nearP1 = true;
                            break;
                    }
                }
                // Same endpoint choice as the plain FindAll, except that nearP0 and nearP1 may now
                // also come from the grid step.
                if (snapToEndPoints && (nearP0 || nearP1))
                {
                    if (nearP0 && nearP1)
                    {
                        if (d0 < d1)
                        {
                            nearestOption.CorrectionVector = p0 - pointToMatch;
                            nearestOption.FinalPoint = p0;
                            nearestOption.IndexIfSnappedToEndPoint = 0;
                        }
                        else
                        {
                            nearestOption.CorrectionVector = p1 - pointToMatch;
                            nearestOption.FinalPoint = p1;
                            nearestOption.IndexIfSnappedToEndPoint = 1;
                        }
                    }
                    else if (nearP0)
                    {
                        nearestOption.CorrectionVector = p0 - pointToMatch;
                        nearestOption.FinalPoint = p0;
                        nearestOption.IndexIfSnappedToEndPoint = 0;
                    }
                    else
                    {
                        nearestOption.CorrectionVector = p1 - pointToMatch;
                        nearestOption.FinalPoint = p1;
                        nearestOption.IndexIfSnappedToEndPoint = 1;
                    }
                }
                else
                {
                    nearestOption.CorrectionVector = newEndPoint - pointToMatch;
                    nearestOption.FinalPoint = newEndPoint;
                    nearestOption.IndexIfSnappedToEndPoint = -1;
                }
                baseObj.AddBase(nearestOption);
            }
            return baseObj;
        }

        /// <summary>
        /// Chooses one search. A plane constraint takes precedence, then grid snapping when
        /// snapGridSize is positive, otherwise the plain line search. Grid and plane constraint are
        /// not combined within one search.
        /// </summary>
        public static NearestBases FindAll(LineRecords recordsToSearch,
            PointD pointToMatch,
            double distanceEpsilon,
            PlaneEq planeConstraint,
            bool usePlaneConstraint,
            double snapGridSize)
        {
            if (usePlaneConstraint)
                return FindAllConstrainPlane(recordsToSearch, pointToMatch, distanceEpsilon, planeConstraint);
            if (snapGridSize > 0)
                return FindAllSnapToGrid(recordsToSearch, pointToMatch, distanceEpsilon, snapGridSize);
            return FindAll(recordsToSearch, pointToMatch, distanceEpsilon);
        }

        /// <summary>
        /// Plane search. For each plane record with polygons, it corrects the point onto the plane,
        /// either straight up or down in Z (useShortestPathOnZ) or by ProjectPointToPlane.
        /// Corrections longer than distanceEpsilon are rejected. When testPolygons is set, the
        /// corrected point must also fall inside one of the record's polygons.
        /// </summary>
        public static NearestBases FindAll(PlaneRecords recordsToSearch,
            PointD pt,
            bool useShortestPathOnZ,
            bool testPolygons,
            double distanceEpsilon)
        {
            NearestBases found = new NearestBases();
            int count = recordsToSearch.Count;
            for (int i = 0; i < count; i++)
            {
                PlaneRecord planeRec = recordsToSearch[i];
                Polygons polyList = planeRec.PolygonsOnPlaneEq;
                if (Polygon.NullOrEmpty(polyList))
                    continue;
                PointD finalPoint;
                if (useShortestPathOnZ)
                {
                    // Vertical correction is the plane height at the point's X and Y minus its Z;
                    // a point at Z 100 under a plane at Z 130 there gets deltaZ 30 and correction
                    // (0,0,30).
                    double deltaZ = planeRec.Eq.GetZ(pt.X, pt.Y) - pt.Z;
                    finalPoint = pt.AddZ(deltaZ);
                }
                else
                {
                    finalPoint = planeRec.Eq.ProjectPointToPlane(pt);
                }
                PointD correction = finalPoint - pt;
                if (correction.MagnitudeSquared > distanceEpsilon * distanceEpsilon)
                    continue;
                if (testPolygons)
                {
                    // testPoint equals finalPoint, so the polygon test checks the corrected
                    // position, not the raw pointer.
                    PointD testPoint = pt + correction;
                    bool insideFound = false;
                    int polyCount = polyList.Count;
                    for (int l = 0; l < polyCount; l++)
                    {
                        if (polyList[l].IsPtInside(testPoint))
                        {
                            insideFound = true;
                            break;
                        }
                    }
                    if (!insideFound)
                        continue;
                }
                // NearestPlane keeps the default priority 0, so in MakeUniqueList a point or line
                // with the same correction replaces it.
                NearestPlane nearestOption = new NearestPlane
                {
                    Canidate = planeRec,
                    Epsilon = distanceEpsilon,
                    FoundAtLeastOneNear = true,
                    CorrectionVector = correction,
                    FinalPoint = finalPoint
                };
                found.AddBase(nearestOption);
            }
            return found;
        }

        /// <summary>
        /// Snaps a whole segment to other lines. For each record line, ClosestLineSeg finds the
        /// closest pair of points between it and lineToMatch. The pair must be closer than
        /// distanceEpsilon, and the found point must pass the range test of each segment with
        /// epsilon-based slack. The correction runs from the point on lineToMatch to the point on
        /// the record line, and a zero-length lineToMatch yields nothing.
        /// </summary>
        public static NearestBases FindAllClosestLineSegment(LineRecords recordsToSearch,
            LineSeg lineToMatch,
            double distanceEpsilon)
        {
            NearestBases nearest = new NearestBases();
            double lenLineEq = lineToMatch.GetLengthSquared();
            if (lenLineEq.EQ0())
                return nearest;
            double epslSq = distanceEpsilon * distanceEpsilon;
            int nLines = recordsToSearch.Count;
            for (int i = 0; i < nLines; i++)
            {
                LineRecord possibleRec = recordsToSearch[i];
                LineSeg possibleLine = possibleRec.Edge;
                if (possibleLine == null)
                    continue;
                PointD pointOnPossibleLine;
                PointD pointOnLineEq;
                bool returned = LineSeg.ClosestLineSeg(lineToMatch, possibleLine, out pointOnLineEq, out pointOnPossibleLine);
                if (!returned)
                    continue;
                // Strictly less than epsilon squared here, whereas the point searches accept a
                // distance equal to epsilon.
                if (pointOnLineEq.DistanceSquared(pointOnPossibleLine) >= epslSq)
                    continue;
                double t = lineToMatch.SnapT(pointOnPossibleLine);
                // Range tolerance on lineToMatch is epsilon over its length; the record line gets
                // its own tolerance from its own length below.
                double maxFactorAllowed = Math.Sqrt(epslSq / lenLineEq);
                if (t.Range0_1(maxFactorAllowed) == false)
                    continue;
                double t2 = possibleLine.SnapT(pointOnPossibleLine);
                double lenPossibleEq = possibleLine.GetLengthSquared();
                if (lenPossibleEq.EQ0())
                    continue;
                double maxFactorAllowed2 = Math.Sqrt(epslSq / lenPossibleEq);
                if (t2.Range0_1(maxFactorAllowed2))
                {
                    NearestLine nearestOption = new NearestLine
                    {
                        Epsilon = distanceEpsilon,
                        Canidate = possibleRec,
                        FoundAtLeastOneNear = true,
                    };
                    nearestOption.CorrectionVector = pointOnPossibleLine - pointOnLineEq;
                    nearestOption.FinalPoint = pointOnPossibleLine;
                    nearestOption.IndexIfSnappedToEndPoint = -1;
                    nearest.AddBase(nearestOption);
                }
            }
            return nearest;
        }

        /// <summary>
        /// Gives the geometry to highlight for a chosen snap. A line snap returns its edge,
        /// extended when the record is unbounded. A point snap made by GetIntersectionsOfLines
        /// returns both intersecting lines, and any other point snap returns its point. Plane snaps
        /// and null input return two empty arrays, never null.
        /// </summary>
        public static void ExtractLinesAndPoints(NearestBase source, out LineSeg[] lines, out PointD[] points)
        {
            lines = new LineSeg[0];
            points = new PointD[0];
            if (source == null)
                return;
            switch (source.NearType)
            {
                case NearestDataType.NearTypeLine:
                    {
                        NearestLine nearLine = source as NearestLine;
                        if (nearLine == null || nearLine.Canidate == null || nearLine.Canidate.Edge == null)
                            return;
                        lines = new LineSeg[1];
                        lines[0] = nearLine.Canidate.Edge;
                        if (nearLine.Canidate.IsLineEq)
                            lines[0] = lines[0].ExtendLarge();
                        return;
                    }
                case NearestDataType.NearTypePoint:
                    {
                        NearestPoint nearPoint = source as NearestPoint;
                        if (nearPoint == null || nearPoint.Canidate == null)
                            return;
                        // Intersection snaps store a LineIntersection in ObjPtr, which is typed
                        // object. Other owners, such as levels, fail the cast and fall through to
                        // the point branch.
                        LineIntersection intersection = nearPoint.Canidate.ObjPtr as LineIntersection;
                        if (intersection != null)
                        {
                            lines = intersection.GetLines().ToArray();
                        }
                        else
                        {
                            points = new PointD[1];
                            points[0] = nearPoint.Canidate.Point;
                        }
                        return;
                    }
            }
        }

        /// <summary>
        /// Returns only line results whose Canidate and Edge are present, so callers such as
        /// GetIntersectionsOfLines can read Canidate.Edge directly. Angle snaps made by
        /// GetNearestConstrainedAngle2D have no Canidate and are left out.
        /// </summary>
        public static void GetByType(NearestBases referenceList, out List<NearestLine> returnList)
        {
            returnList = new List<NearestLine>();
            if (referenceList == null || !referenceList.ItemList.Any())
                return;
            int count = referenceList.ItemList.Count;
            for (int i = 0; i < count; i++)
            {
                NearestBase toTest = referenceList.ItemList[i];
                if (toTest == null || toTest.NearType != NearestDataType.NearTypeLine)
                    continue;
                NearestLine nl = toTest as NearestLine;
                if (nl != null && nl.Canidate != null && nl.Canidate.Edge != null)
                    returnList.Add(nl);
            }
        }

        /// <summary>
        /// Builds point snaps at the crossings of every pair of line results with i &lt; j, so n
        /// lines give n(n-1)/2 tests; four lines give six. Each crossing is optionally pressed onto
        /// planeConstraint and kept only within acceptableDistance of originalPointUsed.
        /// </summary>
        public static void GetIntersectionsOfLines(NearestBases referenceList,
            out NearestBases intersectionPoints,
            PointD originalPointUsed,
            double acceptableDistance,
            PlaneEq planeConstraint,
            bool usePlaneConstraint)
        {
            intersectionPoints = new NearestBases();
            if (referenceList == null || !referenceList.ItemList.Any())
                return;
            List<NearestLine> lines;
            GetByType(referenceList, out lines);
            int count = lines.Count;
            for (int i = 0; i < count; i++)
            {
                LineSeg line0 = lines[i].Canidate.Edge;
                for (int j = i + 1; j < count; j++)
                {
                    LineSeg line1 = lines[j].Canidate.Edge;
                    PointD intersectionPt;
                    if (!line0.Intersects(line1, out intersectionPt, true))
                        continue;
                    if (usePlaneConstraint)
                        intersectionPt = planeConstraint.ProjectPointToPlane(intersectionPt);
                    if (intersectionPt.DistanceSquared(originalPointUsed) > acceptableDistance * acceptableDistance)
                        continue;
                    // The spot's ObjPtr holds both source lines as a LineIntersection, so
                    // ExtractLinesAndPoints can later highlight them; SideID -1 marks no side.
                    // LineIntersection is not a Base, so the point reports no owner unless
                    // MakeUniqueList forces one.
                    NearestPoint nearPoint = new NearestPoint();
                    nearPoint.Canidate = new PointRecordSpot();
                    nearPoint.Canidate.ObjPtr = new LineIntersection(lines[i], lines[j]);
                    nearPoint.Canidate.Point = intersectionPt;
                    nearPoint.Canidate.SideID = -1;
                    nearPoint.CorrectionVector = intersectionPt - originalPointUsed;
                    nearPoint.Epsilon = acceptableDistance;
                    nearPoint.FinalPoint = intersectionPt;
                    nearPoint.FoundAtLeastOneNear = true;
                    intersectionPoints.AddBase(nearPoint);
                }
            }
        }

        /// <summary>
        /// Draw wrappers that ignore a null record list; each list's CameraView draws through its
        /// PlanView.
        /// </summary>
        public static void CameraView(PlaneRecords records, DisplayParams dp, PointD someNearPoint)
        {
            if (records == null)
                return;
            records.CameraView(dp, someNearPoint);
        }
        public static void CameraView(LineRecords records, DisplayParams dp)
        {
            if (records == null)
                return;
            records.CameraView(dp);
        }
        public static void CameraView(PointRecords records, DisplayParams dp)
        {
            if (records == null)
                return;
            records.CameraView(dp);
        }

        /// <summary>
        /// Keeps only the part of wildVector that lies along constraintVector. It builds a line
        /// from the origin to constraintVector and returns the point GetPointByT gives for
        /// wildVector's SnapT parameter on it. Used to limit correction vectors to one direction.
        /// </summary>
        public static PointD ConstrainVector(PointD constraintVector, PointD wildVector)
        {
            LineSeg constraintLine = new LineSeg(PointD.Origin, constraintVector);
            double t = constraintLine.SnapT(wildVector);
            return constraintLine.GetPointByT(t);
        }

        /// <summary>
        /// Moves a snap result onto a plane along the path it took. startPoint is the original
        /// pointer, FinalPoint minus the correction. If FinalPoint already lies on the plane, its
        /// projection is kept; otherwise the crossing of the start-to-final line with the plane is
        /// used. No crossing, or a crossing rejected by the parameter test, returns false with
        /// origin outputs.
        /// </summary>
        public static bool ApplyConstraint(PointD finalPoint, PointD correctionVector,
            PlaneEq pEq,
            out PointD newFinalPoint,
            out PointD newCorrectionVector)
        {
            newFinalPoint = PointD.Origin;
            newCorrectionVector = PointD.Origin;
            // Example: final (0,0,10) with correction (0,0,10) gives start (0,0,0); against the
            // plane z = 4 the crossing (0,0,4) lies between them, so the new correction is
            // (0,0,4).
            PointD startPoint = finalPoint - correctionVector;
            PointD projected = pEq.ProjectPointToPlane(finalPoint);
            if (finalPoint.Distance(projected).EQ0())
            {
                newFinalPoint = projected;
                newCorrectionVector = projected - startPoint;
                return true;
            }
            PointD intersectionPt;
            double snapT;
            if (!LinePlaneEq(new LineSeg(startPoint, finalPoint), pEq, out intersectionPt, out snapT))
                return false;
            // A crossing whose SnapT parameter on the start-to-final segment falls outside 0 to 1
            // is rejected.
            if (snapT < 0 || snapT > 1.0)
                return false;
            newFinalPoint = intersectionPt;
            newCorrectionVector = intersectionPt - startPoint;
            return true;
        }

        /// <summary>
        /// Intersects the infinite line through line.P0 along its direction with pEq, and reports
        /// the crossing's SnapT parameter on the segment; a null line or no crossing gives false
        /// with zero outputs.
        /// </summary>
        public static bool LinePlaneEq(LineSeg line, PlaneEq pEq, out PointD intersectionPt, out double snapT)
        {
            if (line == null)
            {
                snapT = 0;
                intersectionPt = PointD.Origin;
                return false;
            }
            PointD p0 = line.P0;
            PointD p1 = line.P1;
            PointD v = PointD.NormalizedVector(p0, p1);
            if (!pEq.LineIntersect(v, p0, out intersectionPt))
            {
                snapT = 0;
                return false;
            }
            snapT = line.SnapT(intersectionPt);
            return true;
        }

        /// <summary>
        /// 2D form of CollectSnapPoints3D, using the X and Y axes as the drawing plane.
        /// </summary>
        public static void CollectSnapPoints2D(PointD[] vertexList, out LineSegs snapLines, out PointDs snapPoints)
        {
            PointD vectorU = new PointD(1, 0, 0);
            PointD vectorV = new PointD(0, 1, 0);
            CollectSnapPoints3D(vertexList, vectorU, vectorV, out snapLines, out snapPoints);
        }

        /// <summary>
        /// Builds angle guide lines and their snap points for a set of vertices. For each of eight
        /// directions from SysCore.GetAngle225, expressed in the plane of vectorU and vectorV, a
        /// line from CreateExtended with length 1.524e6 is translated to every vertex, giving 8 × n
        /// lines. Fewer than two vertices produce empty outputs.
        /// </summary>
        public static void CollectSnapPoints3D(PointD[] vertexList, PointD vectorU, PointD vectorV,
            out LineSegs snapLines, out PointDs snapPoints)
        {
            int vertexCount = vertexList.Count();
            if (vertexCount <= 1)
            {
                snapLines = new LineSegs();
                snapPoints = new PointDs();
                return;
            }
            snapLines = new LineSegs(8 * vertexCount);
            PointD origin = PointD.Origin;
            for (int angleIndex = 0; angleIndex < 8; angleIndex++)
            {
                double uFactor, vFactor;
                SysCore.GetAngle225(angleIndex, out uFactor, out vFactor);
                PointD uPart = vectorU * uFactor;
                PointD vPart = vectorV * vFactor;
                PointD direction = uPart + vPart;
                // Each direction line is built once and translated per vertex, so the lines for
                // one angle are parallel copies through the vertices.
                LineSeg angleLine = LineSeg.CreateExtended(origin, direction, 1.524e6, LineSeg.ExtendDirection.Both);
                for (int i = 0; i < vertexCount; i++)
                {
                    PointD vertex = vertexList[i];
                    snapLines.Add(angleLine.Translate(vertex));
                }
            }
            // Two vertices give 16 lines and 120 pairwise intersection tests in
            // CollectSnapPointsFromLines.
            snapPoints = CollectSnapPointsFromLines(vertexList, snapLines);
        }

        /// <summary>
        /// Gathers candidate points: every pairwise crossing of the guide lines, each vertex, and
        /// each midpoint of every vertex pair. It then drops any point that IsEqualByDistance
        /// matches, at 127.0, against a point already kept. Crossings are added first, so a
        /// crossing close to a vertex is kept in place of the vertex.
        /// </summary>
        private static PointDs CollectSnapPointsFromLines(PointD[] vertexList, LineSegs snapLines)
        {
            if (snapLines == null || !snapLines.Any())
                return new PointDs();
            PointDs allPoints = new PointDs();
            int lineCount = snapLines.Count;
            for (int i = 0; i < lineCount; i++)
            {
                LineSeg line0 = snapLines[i];
                for (int j = i + 1; j < lineCount; j++)
                {
                    LineSeg line1 = snapLines[j];
                    PointD intersectionPt;
                    if (line0.Intersects(line1, out intersectionPt, false))
                        allPoints.Add(intersectionPt);
                }
            }
            int vertexCount = vertexList.Length;
            for (int i = 0; i < vertexCount; i++)
            {
                PointD vertex = vertexList[i];
                allPoints.Add(vertex);
                for (int j = i + 1; j < vertexCount; j++)
                {
                    allPoints.Add(PointD.GetMidPoint(vertex, vertexList[j]));
                }
            }
            int pointCount = allPoints.Count;
            PointDs uniquePoints = new PointDs();
            // First-wins dedupe with a quadratic scan: the earliest point of a cluster survives,
            // unlike the RemoveDuplicatesPos helpers, which keep the last.
            for (int i = 0; i < pointCount; i++)
            {
                PointD candidate = allPoints[i];
                int uniqueCount = uniquePoints.Count;
                bool foundSame = false;
                for (int j = 0; j < uniqueCount; j++)
                {
                    if (candidate.IsEqualByDistance(uniquePoints[j], 127.0))
                    {
                        foundSame = true;
                        break;
                    }
                }
                if (!foundSame)
                    uniquePoints.Add(candidate);
            }
            return uniquePoints;
        }

        /// <summary>
        /// Linear scan for the snap point nearest pt in the XY plane; strict less-than keeps the
        /// earliest of equally near points. A null or empty list returns false, the origin and
        /// double.MaxValue.
        /// </summary>
        public static bool NearestSnapPoint2D(PointD pt, GeomD snapPoints, out PointD nearest, out double nearestDistSq)
        {
            if (snapPoints == null || snapPoints.Count <= 0)
            {
                nearest = PointD.Origin;
                nearestDistSq = double.MaxValue;
                return false;
            }
            nearest = snapPoints[0];
            double bestDistSq = pt.DistanceSquared2D(nearest);
            int count = snapPoints.Count;
            for (int i = 1; i < count; i++)
            {
                PointD candidate = snapPoints[i];
                double distSq = pt.DistanceSquared2D(candidate);
                if (distSq < bestDistSq)
                {
                    nearest = candidate;
                    bestDistSq = distSq;
                }
            }
            nearestDistSq = bestDistSq;
            return true;
        }

        /// <summary>
        /// Array form of the same nearest-point search, with the same empty-input results.
        /// </summary>
        public static bool NearestSnapPoint2D(PointD pt, PointD[] snapPoints, out PointD nearest, out double nearestDistSq)
        {
            if (snapPoints == null || !snapPoints.Any())
            {
                nearest = PointD.Origin;
                nearestDistSq = double.MaxValue;
                return false;
            }
            nearest = snapPoints[0];
            double bestDistSq = pt.DistanceSquared2D(nearest);
            int count = snapPoints.Count();
            for (int i = 1; i < count; i++)
            {
                PointD candidate = snapPoints[i];
                double distSq = pt.DistanceSquared2D(candidate);
                if (distSq < bestDistSq)
                {
                    nearest = candidate;
                    bestDistSq = distSq;
                }
            }
            nearestDistSq = bestDistSq;
            return true;
        }

        /// <summary>
        /// Draws the guide lines in gray and each snap point as a red filled arc of size 254.0
        /// swept from 0 to 360. A null list is skipped, and a missing display or engine draws
        /// nothing.
        /// </summary>
        public static void NearestSnapPointDisplay2D(DisplayParams dp, LineSegs snapLines, GeomD snapPoints)
        {
            if (dp == null || dp.engine == null)
                return;
            if (snapLines != null)
            {
                dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);
                int lineCount = snapLines.Count;
                for (int i = 0; i < lineCount; i++)
                {
                    dp.engine.LineStrip(snapLines[i].GetPoints());
                }
            }
            if (snapPoints != null)
            {
                dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                int pointCount = snapPoints.Count;
                for (int i = 0; i < pointCount; i++)
                {
                    PointD snapPoint = snapPoints[i];
                    dp.engine.Arc(snapPoint, 254.0, RenderFillType.RFT_BOTH, 0, 360.0);
                }
            }
        }

        /// <summary>
        /// Rounds X and Y independently to the nearest multiple of snapGridSize and keeps Z. With
        /// grid 250, (730, -130, 50) becomes (750, -250, 50). Math.Round rounds exact halves to
        /// even, so 625 maps to 500. A non-positive size returns false and leaves the point
        /// unchanged.
        /// </summary>
        public static bool SnapPointToGrid(double snapGridSize, PointD point, out PointD snappedPoint, out PointD correctionVector)
        {
            if (snapGridSize.LE0())
            {
                snappedPoint = point;
                correctionVector = PointD.Origin;
                return false;
            }
            double gridX = Math.Round(point.X / snapGridSize, 0);
            double gridY = Math.Round(point.Y / snapGridSize, 0);
            snappedPoint = new PointD(gridX * snapGridSize, gridY * snapGridSize, point.Z);
            correctionVector = snappedPoint - point;
            return true;
        }

        /// <summary>
        /// Snaps point to the grid while staying on line. It finds the line parameters where X,
        /// then Y, reach their nearest grid values, and keeps the one whose own coordinate moves
        /// less. A line with no XY extent, or a non-positive grid size, returns false and the input
        /// point.
        /// </summary>
        public static bool SnapPointToGridOnLine(double snapGridSize, PointD point, LineSeg line, out PointD snappedPoint, out PointD correctionVector)
        {
            if (snapGridSize.LE0())
            {
                snappedPoint = point;
                correctionVector = PointD.Origin;
                return false;
            }
            PointD p0 = line.P0;
            PointD p1 = line.P1;
            double deltaX = p1.X - p0.X;
            bool noDeltaX = deltaX.EQ0();
            double deltaY = p1.Y - p0.Y;
            bool noDeltaY = deltaY.EQ0();
            if (noDeltaX && noDeltaY)
            {
                snappedPoint = point;
                correctionVector = PointD.Origin;
                return false;
            }
            double tX = 0;
            if (!noDeltaX)
                tX = (Math.Round(point.X / snapGridSize, 0) * snapGridSize - p0.X) / deltaX;
            double tY = 0;
            if (!noDeltaY)
                tY = (Math.Round(point.Y / snapGridSize, 0) * snapGridSize - p0.Y) / deltaY;
            double t;
            if (!noDeltaX && !noDeltaY)
            {
                PointD ptByX = line.GetPointByT(tX);
                PointD ptByY = line.GetPointByT(tY);
                // moveX is how far X shifts to reach its grid value, and moveY how far Y shifts;
                // equal moves choose Y. Example: line (0,0)-(100,100), point (30,30), grid 25.
                // Both axes target 25, both moves are 5, and tY 0.25 gives (25,25).
                double moveX = Math.Abs(ptByX.X - point.X);
                double moveY = Math.Abs(ptByY.Y - point.Y);
                t = moveX.LT(moveY) ? tX : tY;
            }
            else
            {
                t = !noDeltaX ? tX : tY;
            }
            snappedPoint = line.GetPointByT(t);
            correctionVector = snappedPoint - point;
            return true;
        }

        /// <summary>
        /// A plane to snap onto. Eq is the plane, PolygonsOnPlaneEq holds the faces lying in it for
        /// inside tests, and ObjPtr is the owning sketch object reported as the snap's owner.
        /// </summary>
        public class PlaneRecord : IDumpableObject
        {
            public Base ObjPtr;
            public PlaneEq Eq;
            public Polygons PolygonsOnPlaneEq;
            public PlaneRecord()
            {
                ObjPtr = null;
                PolygonsOnPlaneEq = new Polygons();
            }
            public string DumpPoints() { return string.Empty; }
        }

        /// <summary>
        /// Plane records built from sketch objects; each AddPlaneEqs overload appends and never
        /// clears.
        /// </summary>
        public class PlaneRecords : List<PlaneRecord>
        {
            /// <summary>
            /// One record per wall surface, with the plane computed from a copy of its polygon;
            /// surfaces whose polygon gives an invalid plane are left out.
            /// </summary>
            public void AddPlaneEqs(WallSurfaces wallSurfaces)
            {
                if (wallSurfaces == null || !wallSurfaces.Any())
                    return;
                int count = wallSurfaces.Count;
                for (int i = 0; i < count; i++)
                {
                    WallSurface surf = wallSurfaces[i];
                    Polygon poly = surf.GetSurfacePolyCopy();
                    PlaneRecord rec = new PlaneRecord { ObjPtr = surf };
                    rec.Eq = poly.CalcPlaneEquation();
                    if (rec.Eq.IsValid)
                    {
                        rec.PolygonsOnPlaneEq.Add(poly);
                        base.Add(rec);
                    }
                }
            }

            /// <summary>
            /// Uses the surface's own plane equation, and copies the polygon only when that plane
            /// is valid.
            /// </summary>
            public void AddPlaneEqs(ExteriorSurfaces surfaces)
            {
                int count = surfaces.Count;
                for (int i = 0; i < count; i++)
                {
                    ExteriorSurface surf = surfaces[i];
                    PlaneRecord rec = new PlaneRecord { ObjPtr = surf, Eq = surf.GetPlaneEquation() };
                    if (rec.Eq.IsValid)
                    {
                        Polygon poly = surf.GetSurfacePolyCopy();
                        rec.PolygonsOnPlaneEq.Add(poly);
                        base.Add(rec);
                    }
                }
            }

            /// <summary>
            /// One record per roof face, holding the face's subface polygons. The record is owned
            /// by the roof rather than the face. A face whose subface list is null or empty adds
            /// nothing.
            /// </summary>
            public void AddPlaneEqs( StdRoof2s rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                int count = rfs.Count;
                for (int i = 0; i < count; i++)
                {
                    StdRoof2 s = rfs[i];
                    List<Roof2.Face> faces = s.GetFaces();
                    if (faces != null)
                    {
                        int fCount = faces.Count;
                        for (int fIdx = 0; fIdx < fCount; fIdx++)
                        {
                            Roof2.Face f = faces[fIdx];
                            PlaneRecord rec = new PlaneRecord { ObjPtr = s, Eq = f.eq };
                            rec.PolygonsOnPlaneEq = new Polygons();
                            List<Roof2.SubFace> subs = f.GetSubfaces();
                            if(subs!=null)
                            {
                                int subCount = subs.Count;
                                for(int subIdx = 0;subIdx < subCount;subIdx++)
                                {
                                    Polygon subPoly = subs[subIdx].poly;
                                    rec.PolygonsOnPlaneEq.Add(subPoly);
                                }
                                if (rec.PolygonsOnPlaneEq.Any())
                                    base.Add(rec);
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// One record per wireframe face, owned by the wireframe and holding the face polygon.
            /// </summary>
            public void AddPlaneEqs(RoofWireFrames rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame wireFrame in rfs)
                {
                    foreach (RoofWireFace face in wireFrame.GetFaces())
                    {
                        PlaneRecord rec = new PlaneRecord { ObjPtr = wireFrame, Eq = face.FacePlaneEq };
                        rec.PolygonsOnPlaneEq.Add(face.GetPoly());
                        base.Add(rec);
                    }
                }
            }
            /// <summary>
            /// Same as the RoofWireFrames overload, for the second wireframe type.
            /// </summary>
            public void AddPlaneEqs(List<RoofWireFrame2> rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame2 wireFrame in rfs)
                {
                    foreach (RoofWireFace face in wireFrame.GetFaces())
                    {
                        PlaneRecord rec = new PlaneRecord { ObjPtr = wireFrame, Eq = face.FacePlaneEq };
                        rec.PolygonsOnPlaneEq.Add(face.GetPoly());
                        base.Add(rec);
                    }
                }
            }
            /// <summary>
            /// Adds the SketchType of each record's owner to allTypes; records without an owner add
            /// nothing.
            /// </summary>
            public void DetermineDataTypes(TypeIDs allTypes)
            {
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    Base b = this[i].ObjPtr;
                    if (b != null)
                        allTypes.Add(b.SketchType);
                }
            }
            /// <summary>
            /// Draws an outline box of size 15240.0 per plane, placed by DrawCenteredBox from the
            /// plane and someNearPoint, after setting an orange fill colour.
            /// </summary>
            public void PlanView(DisplayParams dp, PointD someNearPoint)
            {
                dp.engine.SetFillColor(SysCore.STDCOLOR_ORANGE);
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    PlaneRecord rec = this[i];
                    dp.engine.DrawCenteredBox(rec.Eq, someNearPoint, 15240.0, RenderFillType.RFT_OUTLINE);
                }
            }
            public void CameraView(DisplayParams dp, PointD someNearPoint)
            {
                this.PlanView(dp, someNearPoint);
            }
        }

        /// <summary>
        /// One snappable line. Edge is the segment, ObjPtr its owner, and SideID the index of the
        /// side within the owner, or -1 for a whole object. IsLineEq marks an unbounded line, which
        /// the searches treat without range limits or endpoint snapping.
        /// </summary>
        public class LineRecord : IDumpableObject
        {
            public Base ObjPtr;
            public LineSeg Edge;
            public int SideID;
            public bool IsLineEq;
            public string DumpPoints()
            {
                if (Edge == null)
                    return string.Empty;
                return Edge.DumpPoints();
            }
        }

        /// <summary>
        /// List of line records plus the settings the Add methods read while building them.
        /// LinesAre3D keeps Z or projects to XY, and HeightRangeCheck with MinZ, MaxZ and
        /// EpsilonMinMax drops lines outside a height band. The roof flags pick which roof line
        /// lists are added, and ExSurf with EpsilonAngle drive the parallel-only adders. Set and
        /// CollectRoofLineTypes must run before adding for these to take effect.
        /// </summary>
        public class LineRecords : List<LineRecord>, IDumpableObject
        {
            public ExteriorSurface ExSurf;
            public bool IncludeUnderstructure;
            public bool LinesAre3D;
            public double EpsilonAngle;
            public bool HeightRangeCheck;
            public double MinZ;
            public double MaxZ;
            public double EpsilonMinMax;
            public bool EdgeLines;
            public bool ValleyLines;
            public bool Ridgelines;
            public bool FlashingLines;

            public void Set(ExteriorSurface exSurf,
                bool includeUnderstructure,
                bool linesAre3D,
                double epsilonAngle,
                bool heightRangeCheck, double minZ, double maxZ, double epsilonMinMax)
            {
                IncludeUnderstructure = includeUnderstructure;
                this.ExSurf = exSurf;
                this.LinesAre3D = linesAre3D;
                this.EpsilonAngle = epsilonAngle;
                this.HeightRangeCheck = heightRangeCheck;
                this.MinZ = minZ;
                this.MaxZ = maxZ;
                this.EpsilonMinMax = epsilonMinMax;
            }
            public void CollectRoofLineTypes(bool edges, bool vallies, bool ridges, bool flashing)
            {
                EdgeLines = edges;
                ValleyLines = vallies;
                Ridgelines = ridges;
                FlashingLines = flashing;
            }

            public LineRecords()
            {
            }
            public LineRecords(int capasity) : base(capasity)
            {
            }

            /// <summary>
            /// Returns records whose edge ExteriorSurface.AreParallel accepts against the given
            /// segment with tolerance 0.001; the segment's squared length is computed once and
            /// passed in.
            /// </summary>
            public LineRecords FindParallelLines(LineSeg lineSegToBeParallelTo)
            {
                LineRecords found = new LineRecords();
                PointD p0 = lineSegToBeParallelTo.P0;
                PointD p1 = lineSegToBeParallelTo.P1;
                double lenSq = lineSegToBeParallelTo.GetLengthSquared();
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = this[i];
                    if (ExteriorSurface.AreParallel(rec.Edge, p0, p1, lenSq, 0.001, true))
                        found.Add(rec);
                }
                return found;
            }

            /// <summary>
            /// Parallel-only adders: each needs ExSurf and adds only lines whose XY direction is
            /// parallel to ExSurf's 2D segment within EpsilonAngle. A null or empty source, or a
            /// missing ExSurf, adds nothing.
            /// </summary>
            public void AddIfParallel(WallSurfaces wallSurfaces)
            {
                if (wallSurfaces == null || !wallSurfaces.Any())
                    return;
                if (ExSurf == null)
                    return;
                PointD exLineVec = ExSurf.Get2DSegment().GetVectorXY();

                int nCount = wallSurfaces.Count;
                for (int i = 0; i < nCount; i++)
                {
                    WallSurface surf = wallSurfaces[i];
                    LineSeg line;
                    // A wall surface contributes the single line GetLineSegFromWallSurface derives
                    // for it, with side id -1.
                    bool returned = ExteriorSurfaceOperator.GetLineSegFromWallSurface(surf, out line);
                    if (returned == false)
                        continue;

                    AddParallelLineGeneric(line, surf, -1, exLineVec);
                }
            }

            public void AddIfParallel(ExteriorSurfaces surfaces)
            {
                if (surfaces == null || !surfaces.Any())
                    return;
                if (ExSurf == null)
                    return;
                PointD exLineVec = ExSurf.Get2DSegment().GetVectorXY();

                int nCount = surfaces.Count;
                for (int i = 0; i < nCount; i++)
                {
                    ExteriorSurface surfCanidate = surfaces[i];

                    LineSeg line = surfCanidate.Get2DSegment();
                    AddParallelLineGeneric(line, surfCanidate, -1, exLineVec);
                }
            }
            public void AddIfParallel(StdRoof2s rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                if (ExSurf == null)
                    return;
                PointD exLineVec = ExSurf.Get2DSegment().GetVectorXY();

                int nCount = rfs.Count;
                for (int i = 0; i < nCount; i++)
                {
                    StdRoof2 rf = rfs[i];

                    // The same roof line flags as AddLines(StdRoof2s) decide which lists are
                    // tested; side ids are indexes within each list.
                    if (this.EdgeLines)
                        AddParallelLineGeneric(rf.EdgeLines, rf, exLineVec);
                    if (this.ValleyLines)
                        AddParallelLineGeneric(rf.ValleyLines, rf, exLineVec);
                    if (this.Ridgelines)
                        AddParallelLineGeneric(rf.RidgeLines, rf, exLineVec);
                    if (this.FlashingLines)
                        AddParallelLineGeneric(rf.FlashingLines, rf, exLineVec);
                    if (this.IncludeUnderstructure)
                        AddParallelLineGeneric(rf.GetUSPoly(), rf, exLineVec);
                }
            }
            public void AddIfParallel(RoofWireFrames rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                if (ExSurf == null)
                    return;
                PointD exLineVec = ExSurf.Get2DSegment().GetVectorXY();
                foreach (RoofWireFrame s in rfs)
                {
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        AddParallelLineGeneric(s.GetPolygon(face), s, exLineVec);
                    }
                }
            }
            public void AddIfParallel(List<RoofWireFrame2> rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                if (ExSurf == null)
                    return;
                PointD exLineVec = ExSurf.Get2DSegment().GetVectorXY();

                foreach (RoofWireFrame2 s in rfs)
                {
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        // LinesAre3D picks the 3D or the 2D understructure polygon of each face.
                        if (LinesAre3D)
                        {
                            Polygon poly = face.PolygonUnderstructure3D();
                            AddParallelLineGeneric(poly, s, exLineVec);
                        }
                        else
                        {
                            AddParallelLineGeneric(face.PolygonUnderstructure2D, s, exLineVec);
                        }
                    }
                }
            }
            /// <summary>
            /// Fan-out helpers: each passes every line of the list or polygon to the single-line
            /// overload, with its index as side id.
            /// </summary>
            public void AddParallelLineGeneric(List<Roof2.EdgeInfo> lines, Base baseObj, PointD exLineVec)
            {
                int nCount = lines.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddParallelLineGeneric(lines[edgeIdx].Edge, baseObj, edgeIdx, exLineVec);
                }
            }
            public void AddParallelLineGeneric(LineSegs lines, Base baseObj, PointD exLineVec)
            {
                if (lines == null)
                    return;
                int nCount = lines.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddParallelLineGeneric(lines[edgeIdx], baseObj, edgeIdx, exLineVec);
                }
            }
            public void AddParallelLineGeneric(Polygon poly, Base baseObj, PointD exLineVec)
            {
                int nCount = poly.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddParallelLineGeneric(poly.GetSide(edgeIdx), baseObj, edgeIdx, exLineVec);
                }
            }
            /// <summary>
            /// Adds one line if its XY direction is parallel to exLineVec within EpsilonAngle,
            /// converted by Angle.ToTurnDegrees, and it passes the optional height band. The stored
            /// edge is the 3D line or its XY projection, per LinesAre3D.
            /// </summary>
            public void AddParallelLineGeneric(LineSeg line, Base baseObj, int sideId, PointD exLineVec)
            {
                PointD lineVec = line.GetVectorXY();
                if (lineVec.IsParallelXY(exLineVec, Angle.ToTurnDegrees(EpsilonAngle)) == false)
                    return;
                if (this.HeightRangeCheck)
                {
                    bool hit = ExteriorSurfaceOperator.IsLineWithinZ(line, MinZ, MaxZ, this.EpsilonMinMax);
                    if (!hit)
                        return;
                }
                LineRecord rec = new LineRecord();
                rec.Edge =  this.LinesAre3D ? line : line.ProjectXY();
                rec.ObjPtr = baseObj;
                rec.SideID = sideId;
                base.Add(rec);
            }

            /// <summary>
            /// Each snap line adds two unbounded records through AddAxis: a line at X = Position.X
            /// running along Y, and a line at Y = Position.Y running along X. The snap line itself
            /// is the owner.
            /// </summary>
            public void AddLines(SnapLines lst)
            {
                if (lst == null || !lst.Any())
                    return;
                int cnt = lst.Count;
                for (int i = 0; i < cnt; i++)
                {
                    SnapLine sl = lst[i];
                    AddAxis(0, sl.Position.X, sl);
                    AddAxis(1, sl.Position.Y, sl);
                }
            }

            /// <summary>
            /// Adds each wall's Line() as returned, with side -1; this path applies no height check
            /// or XY projection, and IsLineEq stays false.
            /// </summary>
            public void AddLines(WallBases walls)
            {
                if (walls == null || !walls.Any())
                    return;
                foreach (WallBase w in walls)
                {
                    LineRecord rec = new LineRecord();
                    rec.Edge = w.Line();
                    rec.ObjPtr = w;
                    rec.SideID = -1;
                    this.Add(rec);
                }
            }
            /// <summary>
            /// Adds every side of each shape's polygon with a running side index; shapes with no
            /// polygon are skipped.
            /// </summary>
            public void AddLines(Shapes shapes)
            {
                if (shapes == null)
                    return;
                foreach (Shape shape in shapes)
                {
                    Polygon poly = shape.Poly;
                    if (poly == null)
                        continue;
                    int sideId = 0;
                    foreach (LineSeg line in poly.GetSides())
                    {
                        AddLineGeneric(line, shape, sideId++);
                    }
                }
            }
            /// <summary>
            /// In 3D mode, every side of the wall surface polygon is added with the per-line height
            /// check. In 2D mode, the surface is first tested by its bounding Z range and then
            /// contributes one XY-projected line with side -1.
            /// </summary>
            public void AddLines(WallSurfaces wallSurfaces)
            {
                if (wallSurfaces == null || !wallSurfaces.Any())
                    return;
                int cnt = wallSurfaces.Count;
                for (int i = 0; i < cnt; i++)
                {
                    WallSurface surf = wallSurfaces[i];
                    if (this.LinesAre3D == true)
                    {
                        Polygon poly = surf.GetSurfacePolyNoCopy();
                        int nCount = poly.Count;
                        for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                        {
                            LineSeg line = poly.GetSide(edgeIdx);
                            this.AddLineGeneric(line, surf, edgeIdx);
                        }
                    }
                    else
                    {
                        if (this.HeightRangeCheck)
                        {
                            BoundingCube bc = surf.GetBoundingCube();
                            double MinZTemp = bc.Lo.Z;
                            double MaxZTemp = bc.Hi.Z;
                            // Rejects the surface when the filter band lies wholly above or below
                            // it, allowing EpsilonMinMax. With band 0 to 100 and a surface
                            // spanning 150 to 300, MaxZ 100 is below 150, so the surface is
                            // skipped.
                            if ((MinZ.GT(MaxZTemp, this.EpsilonMinMax)) ||
                                (MaxZ.LT(MinZTemp, this.EpsilonMinMax)))
                                continue;
                        }
                        LineSeg line;
                        bool returned = ExteriorSurfaceOperator.GetLineSegFromWallSurface(surf, out line);
                        if (returned == false)
                            continue;
                        LineRecord rec = new LineRecord();
                        rec.Edge = line.ProjectXY();
                        rec.ObjPtr = surf;
                        rec.SideID = -1;
                        this.Add(rec);
                    }
                }
            }
            public void AddLines(ExteriorSurfaces surfaces)
            {
            }
            /// <summary>
            /// Adds the lines GetAllSnappableLines returns for each surface, with the three flags
            /// choosing which kinds; side ids are indexes in that returned list.
            /// </summary>
            public void AddLines(ExteriorSurfaces surfaces,
                bool segment2D,
                bool fromExtents,
                bool fromFinalPolygon)
            {
                if (surfaces == null || !surfaces.Any())
                    return;
                int cnt = surfaces.Count;
                for (int i = 0; i < cnt; i++)
                {
                    ExteriorSurface exSrf = surfaces[i];
                    LineSegs lineList = exSrf.GetAllSnappableLines(segment2D, fromExtents, fromFinalPolygon);
                    int lCount = lineList.Count;
                    for (int j = 0; j < lCount; j++)
                    {
                        LineSeg line = lineList[j];
                        this.AddLineGeneric(line, exSrf, j);
                    }
                }
            }
            /// <summary>
            /// Adds each roof line list enabled by CollectRoofLineTypes, plus the understructure
            /// polygon when IncludeUnderstructure is set. Side ids restart at 0 for each list, so
            /// the same id can appear for different line kinds on one roof.
            /// </summary>
            public void AddLines(StdRoof2s rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                int nCount = rfs.Count;
                for (int i = 0; i < nCount; i++)
                {
                    StdRoof2 rf = rfs[i];
                    if(this.EdgeLines)
                        AddLineGeneric(rf.EdgeLines, rf);
                    if(this.ValleyLines)
                        AddLineGeneric(rf.ValleyLines, rf);
                    if(this.Ridgelines)
                        AddLineGeneric(rf.RidgeLines, rf);
                    if(this.FlashingLines)
                        AddLineGeneric(rf.FlashingLines, rf);
                    if(this.IncludeUnderstructure)
                        AddLineGeneric(rf.GetUSPoly(), rf);
                }
            }
            public void AddLines(RoofWireFrames rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame s in rfs)
                {
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        AddLineGeneric(s.GetPolygon(face), s);
                    }
                }
            }
            /// <summary>
            /// Adds each face polygon and, per LinesAre3D, its 3D or 2D understructure polygon;
            /// both are owned by the wireframe.
            /// </summary>
            public void AddLines(List<RoofWireFrame2> rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame2 s in rfs)
                {
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        AddLineGeneric(face.GetPoly(), s);
                        if(this.LinesAre3D)
                        {
                            Polygon poly = face.PolygonUnderstructure3D();
                            AddLineGeneric(poly, s);
                        }
                        else
                        {
                            AddLineGeneric(face.PolygonUnderstructure2D, s);
                        }
                    }
                }
            }
            public void AddLineGeneric(LineSegs lines, Base baseObj)
            {
                if (lines == null)
                    return;
                int nCount = lines.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddLineGeneric(lines[edgeIdx], baseObj, edgeIdx);
                }
            }
            public void AddLineGeneric(List<Roof2.EdgeInfo> lines, Base baseObj)
            {
                if (lines == null)
                    return;
                int nCount = lines.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddLineGeneric(lines[edgeIdx].Edge, baseObj, edgeIdx);
                }
            }
            public void AddLineGeneric(Polygon poly, Base baseObj)
            {
                int nCount = poly.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    AddLineGeneric(poly.GetSide(edgeIdx), baseObj, edgeIdx);
                }
            }
            public void AddLineGeneric(LineSeg line, Base baseObj, int sideId) 
            {
                AddLineGeneric(line, baseObj, sideId, out var temp);
            }
            /// <summary>
            /// Core adder used by the other line adders. It drops the line when the height band
            /// rejects it, otherwise stores the 3D edge or its XY projection as a bounded line.
            /// newRec is null when the line is rejected, so callers can tell.
            /// </summary>
            public void AddLineGeneric(LineSeg line, Base baseObj, int sideId, out LineRecord newRec)
            {
                if (this.HeightRangeCheck)
                {
                    bool hit = ExteriorSurfaceOperator.IsLineWithinZ(line, MinZ, MaxZ, this.EpsilonMinMax);
                    if (!hit)
                    {
                        newRec = null;
                        return;
                    }
                    
                }
                newRec = new LineRecord();
                newRec.Edge = this.LinesAre3D ? line : line.ProjectXY();
                newRec.ObjPtr = baseObj;
                newRec.SideID = sideId;
                newRec.IsLineEq = false;
                this.Add(newRec);
            }
            /// <summary>
            /// Adds the line through the core adder and then marks it unbounded; a height-rejected
            /// line adds nothing.
            /// </summary>
            public void AddLineEqGeneric(LineSeg line, Base baseObj, int sideId)
            {
                AddLineGeneric(line, baseObj, sideId, out var newRec);
                if (newRec != null)
                    newRec.IsLineEq = true;
            }
            /// <summary>
            /// Builds an unbounded axis-aligned line at coordinate v. Axis 0 gives the line X = v,
            /// from (v,0,0) to (v,152400.0,0); axis 1 gives the line Y = v; any other axis adds
            /// nothing. The stored extent matters little, since IsLineEq lifts the range test in
            /// searches.
            /// </summary>
            public void AddAxis(int axis, double v, Base objPtr)
            {
                PointD pointOnLine0, pointOnLine1;
                switch (axis)
                {
                    case 0:
                        pointOnLine0 = new PointD(v, 0, 0);
                        pointOnLine1 = new PointD(v, 152400.0, 0);
                        break;
                    case 1:
                        pointOnLine0 = new PointD(0, v, 0);
                        pointOnLine1 = new PointD(152400.0, v, 0);
                        break;
                    default:
                        return;
                }
                LineSeg newLine = new LineSeg(pointOnLine0, pointOnLine1);
                this.AddLineEqGeneric(newLine, objPtr, -1);
            }

            /// <summary>
            /// Turns each polygon side into a vertical four-edge outline between minZ and maxZ via
            /// AddLinesAsPoly.
            /// </summary>
            public void AddLines(Polygon poly, Base ownerObject, double minZ, double maxZ)
            {
                int sideCount = poly.Count;
                for (int i = 0; i < sideCount; i++)
                {
                    AddLinesAsPoly(poly.GetSide(i), ownerObject, minZ, maxZ);
                }
            }

            /// <summary>
            /// Adds each side as a bounded record with SideID left at 0, and with no height check
            /// or projection.
            /// </summary>
            public void AddLines(Polygon poly, Base ownerObject)
            {
                int sideCount = poly.Count;
                for (int i = 0; i < sideCount; i++)
                {
                    LineRecord rec = new LineRecord()
                    {
                        Edge = poly.GetSide(i),
                        ObjPtr = ownerObject
                    };
                    this.Add(rec);
                }
            }

            /// <summary>
            /// Builds four records outlining a vertical rectangle over one edge: a bottom edge at
            /// minZ, two uprights and a top edge. The top corners are raised from the edge's own Z
            /// by maxZ − minZ, so they reach maxZ when the edge sits at minZ. An edge at Z 10 with
            /// band 0 to 50 gets its top at 60.
            /// </summary>
            public void AddLinesAsPoly(LineSeg edgeToConvertToPoly, Base ownerObject, double minZ, double maxZ)
            {
                double currentDelta = maxZ - minZ;
                PointD p0 = edgeToConvertToPoly.P0;
                PointD p1 = edgeToConvertToPoly.P1;
                PointD p0Min = p0.SetZ(minZ);
                PointD p1Min = p1.SetZ(minZ);
                PointD p1Max = p1.AddZ(currentDelta);
                PointD p0Max = p0.AddZ(currentDelta);
                LineSeg p0p1 = new LineSeg(p0Min, p1Min);
                LineSeg p1p2 = new LineSeg(p1Min, p1Max);
                LineSeg p2p3 = new LineSeg(p1Max, p0Max);
                LineSeg p3p0 = new LineSeg(p0Max, p0Min);
                this.Add(new LineRecord() { Edge = p0p1, ObjPtr = ownerObject });
                this.Add(new LineRecord() { Edge = p1p2, ObjPtr = ownerObject });
                this.Add(new LineRecord() { Edge = p2p3, ObjPtr = ownerObject });
                this.Add(new LineRecord() { Edge = p3p0, ObjPtr = ownerObject });
            }

            public void AddLinesAsPoly(StdRoof2s rfs)
            {
                foreach (StdRoof2 rf in rfs)
                {
                    AddLinesAsPoly(rf);
                }
            }
            /// <summary>
            /// Outlines each roof edge over the roof's bounding Z range, then does the same for
            /// every side of the understructure polygon.
            /// </summary>
            public void AddLinesAsPoly(StdRoof2 rf)
            {
                BoundingCube bc = rf.GetBoundingCube();
                foreach (var edgeInfo in rf.EdgeLines)
                {
                    AddLinesAsPoly(edgeInfo.Edge, rf, bc.Lo.Z, bc.Hi.Z);
                }
                AddLines(rf.GetUSPoly(), rf, bc.Lo.Z, bc.Hi.Z);
            }
            /// <summary>
            /// Returns records whose edge lies within espl3D of lineSeg.P0 by perpendicular
            /// distance. Only that one point is tested, and edge directions are not compared. The
            /// parameter is squared in place before the loop.
            /// </summary>
            public LineRecords FindTouchingParallelLines(LineSeg lineSeg, double espl3D)
            {
                PointD pt = lineSeg.P0;
                espl3D = espl3D * espl3D;
                int count = this.Count;
                LineRecords found = new LineRecords();
                for (int i = 0; i < count; i++)
                {
                    bool close = this[i].Edge.PerpendicularDistanceSquared(pt).LE(espl3D);
                    if (close)
                        found.Add(this[i]);
                }
                return found;
            }
            /// <summary>
            /// Replaces the contents with the filtered list from RemoveDuplicatesPos.
            /// </summary>
            public void RemoveDuplicates(double samePointEspilon)
            {
                LineRecords filteredList;
                RemoveDuplicatesPos(this, out filteredList, samePointEspilon);
                this.Clear();
                this.AddRange(filteredList);
            }
            /// <summary>
            /// True when the two segments share both endpoints within epsilon, in either direction;
            /// (0,0)-(10,0) matches (10,0)-(0,0). Squared distances are compared with squared
            /// epsilon.
            /// </summary>
            public static bool SameLineCheck(PointD line0Pt0, PointD line0Pt1,
                PointD pt0Line1, PointD pt1Line1, double epsilon)
            {
                double epslSq = epsilon * epsilon;
                if (line0Pt0.DistanceSquared(pt0Line1).EQ0(epslSq))
                    return line0Pt1.DistanceSquared(pt1Line1).EQ0(epslSq);
                if (line0Pt0.DistanceSquared(pt1Line1).EQ0(epslSq))
                    return line0Pt1.DistanceSquared(pt0Line1).EQ0(epslSq);
                return false;
            }
            /// <summary>
            /// Keeps a record only when no later record has the same endpoints, so the last of each
            /// duplicate group survives. For A, B, A′ with A′ equal to A, the result is B, A′. The
            /// pairwise scan is quadratic in the count.
            /// </summary>
            public static void RemoveDuplicatesPos(LineRecords initalList, out LineRecords filteredList, double samePointEspilon)
            {
                int count = initalList.Count;
                if (count == 0)
                {
                    filteredList = new LineRecords();
                    return;
                }
                filteredList = new LineRecords(count);

                for (int i = 0; i < count; i++)
                {
                    LineSeg currentLineSeg = initalList[i].Edge;
                    PointD p0Current = currentLineSeg.P0;
                    PointD p1Current = currentLineSeg.P1;
                    bool foundSame = false;
                    for (int j = i + 1; j < count; j++)
                    {
                        LineSeg searchLineSeg = initalList[j].Edge;
                        PointD p0Search = searchLineSeg.P0;
                        PointD p1Search = searchLineSeg.P1;
                        if (SameLineCheck(p0Current, p1Current, p0Search, p1Search, samePointEspilon))
                        {
                            foundSame = true;
                            break;
                        }
                    }
                    if (foundSame == false)
                        filteredList.Add(initalList[i]);
                }
            }

            /// <summary>
            /// Collects a point from the far side of each record's owner. For an exterior surface,
            /// side 1 maps to side 3 and any other side to side 1, taking that side's P0. For a
            /// wall base, side 0 maps to center line point 1 and any other side to point 0. Records
            /// with other owners add nothing.
            /// </summary>
            public PointDs GetOppositePoints()
            {
                LineRecords list = this;
                PointDs newPoints = new PointDs();
                if (!list.Any())
                    return newPoints;
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = list[i];
                    ExteriorSurface ex = rec.ObjPtr as ExteriorSurface;
                    if (ex != null)
                    {
                        int sideIndex = rec.SideID == 1 ? 3 : 1;
                        PointD p = ex.GetSide(sideIndex).P0;
                        newPoints.Add(p);
                    }
                    else
                    {
                        WallBase wb = rec.ObjPtr as WallBase;
                        if (wb != null)
                        {
                            int sideIndex = rec.SideID == 0 ? 1 : 0;
                            PointD p = wb.GetCenterLine().GetPoint(sideIndex);
                            newPoints.Add(p);
                        }
                    }
                }
                return newPoints;
            }

            /// <summary>
            /// Returns a new list without the edges IsHorizontal accepts at epsilon; the input list
            /// is unchanged.
            /// </summary>
            public static LineRecords FilterOutHorizontalLines(LineRecords list, double epsilon)
            {
                int count = list.Count;
                LineRecords filteredList = new LineRecords(count);
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = list[i];
                    if (rec.Edge.IsHorizontal(epsilon))
                        continue;
                    filteredList.Add(rec);
                }
                return filteredList;
            }
            /// <summary>
            /// Returns a new list without the edges IsVertical accepts at epsilon.
            /// </summary>
            public static LineRecords FilterOutVerticalLines(LineRecords list, double epsilon)
            {
                int count = list.Count;
                LineRecords filteredList = new LineRecords(count);
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = list[i];
                    if (rec.Edge.IsVertical(epsilon))
                        continue;
                    filteredList.Add(rec);
                }
                return filteredList;
            }

            public void RenderLines(DisplayParams dp)
            {
                RenderLines(dp, this);
            }
            /// <summary>
            /// Draws each edge with the engine's current pen; nothing is drawn for a null display
            /// or an empty list.
            /// </summary>
            public static void RenderLines(DisplayParams dp, LineRecords lines)
            {
                if (dp == null || lines == null || !lines.Any())
                    return;
                int nLines = lines.Count;
                for (int i = 0; i < nLines; i++)
                {
                    dp.engine.Line(lines[i].Edge);
                }
            }

            public LineRecords SetToHeight(double height)
            {
                return SetToHeight(this, height);
            }

            /// <summary>
            /// Returns copies with both endpoints set to height, keeping owner and side id; the
            /// input records are untouched.
            /// </summary>
            public static LineRecords SetToHeight(LineRecords lines, double height)
            {
                if (lines == null || !lines.Any())
                    return new LineRecords();
                int nCount = lines.Count;
                LineRecords newLines = new LineRecords(nCount);
                for (int i = 0; i < nCount; i++)
                {
                    LineRecord baseLine = lines[i];
                    LineSeg line = baseLine.Edge;
                    PointD p0 = line.P0;
                    PointD p1 = line.P1;
                    p0 = p0.SetZ(height);
                    p1 = p1.SetZ(height);
                    LineRecord newLine = new LineRecord
                    {
                        Edge = new LineSeg(p0, p1),
                        ObjPtr = baseLine.ObjPtr,
                        SideID = baseLine.SideID
                    };
                    newLines.Add(newLine);
                }
                return newLines;
            }
            /// <summary>
            /// Returns the owners of records that are exterior surfaces, one entry per record, so a
            /// surface with several records appears several times.
            /// </summary>
            public static ExteriorSurfaces ToList(LineRecords records)
            {
                ExteriorSurfaces surfaces = new ExteriorSurfaces();
                if (records == null)
                    return surfaces;
                int recordCount = records.Count;
                for (int i = 0; i < recordCount; i++)
                {
                    LineRecord rec = records[i];
                    if (rec.ObjPtr.IsA(TypeID.ExteriorSurface))
                    {
                        ExteriorSurface extSurf = (ExteriorSurface)rec.ObjPtr;
                        surfaces.Add(extSurf);
                    }
                }
                return surfaces;
            }
            /// <summary>
            /// Draws every edge as an orange dashed line of width 2, skipping records without an
            /// edge.
            /// </summary>
            public void PlanView(DisplayParams dp)
            {
                dp.engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
                dp.engine.SetLineWidth(2);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);

                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = this[i];
                    if (rec.Edge == null)
                        continue;
                    dp.engine.Line(rec.Edge);
                }
            }

            public void CameraView(DisplayParams dp)
            {
                this.PlanView(dp);
            }
            /// <summary>
            /// Gathers both endpoints of every edge into one array, two per record, and removes
            /// near-duplicates.
            /// </summary>
            public List<PointD> GetUniquePoints(double epsilonSamePoint)
            {
                int cnt = this.Count;
                PointD[] segPoints = new PointD[cnt * 2];
                for (int i = 0; i < cnt; i++)
                {
                    LineSeg seg = this[i].Edge;
                    segPoints[2 * i + 0] = seg.P0;
                    segPoints[2 * i + 1] = seg.P1;
                }
                return RemoveDuplicatesPos(segPoints, epsilonSamePoint);
            }
            /// <summary>
            /// Keeps a point only when no later point lies within samePointEspilon, so the last of
            /// each cluster survives.
            /// </summary>
            public static List<PointD> RemoveDuplicatesPos(PointD[] initalList, double samePointEspilon)
            {
                List<PointD> filteredList = new List<PointD>();
                int count = initalList.Length;
                if (count == 0)
                    return filteredList;
                double epslSame = samePointEspilon * samePointEspilon;
                filteredList = new List<PointD>(count);

                for (int i = 0; i < count; i++)
                {
                    PointD searchPt = initalList[i];
                    bool foundSame = false;
                    for (int j = i + 1; j < count; j++)
                    {
                        PointD currentPt = initalList[j];
                        if (searchPt.DistanceSquared(currentPt).EQ0(epslSame))
                        {
                            foundSame = true;
                            break;
                        }
                    }
                    if (foundSame == false)
                        filteredList.Add(initalList[i]);
                }
                return filteredList;
            }
            /// <summary>
            /// Same owner-type collection as PlaneRecords.DetermineDataTypes.
            /// </summary>
            public void DetermineDataTypes(TypeIDs allTypes)
            {
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    Base b = this[i].ObjPtr;
                    if (b != null)
                        allTypes.Add(b.SketchType);
                }
            }

            /// <summary>
            /// Writes one line of dumped points per record.
            /// </summary>
            public string DumpPoints()
            {
                StringBuilder sb = new StringBuilder();
                foreach(LineRecord rec in this)
                {
                    sb.AppendLine(rec.DumpPoints());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// One snappable point. ObjPtr is typed object, so it can hold a sketch owner, a level or a
        /// LineIntersection. SideID records which side or vertex of the owner the point came from.
        /// </summary>
        public class PointRecordSpot : IDumpableObject
        {
            public object ObjPtr;
            public PointD Point;
            public int SideID;
            public string DumpPoints()
            {
                return this.Point.DumpPoints();
            }
        }

        /// <summary>
        /// List of point records plus the settings read by the Add methods. PointsAre3D keeps Z or
        /// projects to XY, and HeightRangeCheck with MinZ, MaxZ and EpsilonMinMax drops points
        /// outside a height band.
        /// </summary>
        public class PointRecords : List<PointRecordSpot>, IDumpableObject
        {
            public bool IncludeUnderstructure;
            public bool PointsAre3D;
            public double EpsilonAngle;
            public bool HeightRangeCheck;
            public double MinZ;
            public double MaxZ;
            public double EpsilonMinMax;

            public void Set(
                bool includeUnderstructure,
                bool pointsAre3D, 
                bool heightRangeCheck, double minZ, double maxZ, double epsilonMinMax)
            {
                IncludeUnderstructure = includeUnderstructure;
                PointsAre3D = pointsAre3D;
                HeightRangeCheck = heightRangeCheck;
                MinZ = minZ;
                MaxZ = maxZ;
                EpsilonMinMax = epsilonMinMax;
            }

            public PointRecords()
            {
            }
            public PointRecords(int capasity) : base(capasity)
            {
            }

            /// <summary>
            /// Search for records near a point
            /// </summary>
            public bool SearchForExternalSurfacesNearPoint3D(PointD point, out PointRecords nearObjs, double epsilon)
            {
                // Compares 3D squared distances with epsilon squared through EQ0, and returns true
                // when at least one spot is found.
                nearObjs = new PointRecords();

                int count = this.Count;
                double epsilonSq = epsilon * epsilon;
                for (int i = 0; i < count; i++)
                {
                    PointRecordSpot spot = this[i];
                    if (spot.Point.DistanceSquared(point).EQ0(epsilonSq))
                    {
                        nearObjs.Add(spot);
                    }
                }
                return nearObjs.Any();
            }

            /// <summary>
            /// Adds wall surface points. In 3D mode, each polygon side adds its start with SideID 3
            /// and its end with SideID 1, each height-checked, so shared vertices appear twice. In
            /// 2D mode, the surface must pass a bounding Z test and then adds the two projected
            /// ends of its derived line.
            /// </summary>
            public void AddPoints(WallSurfaces wallSurfaces)
            {
                if (wallSurfaces == null || !wallSurfaces.Any())
                    return;
                int cnt = wallSurfaces.Count;
                for (int i = 0; i < cnt; i++)
                {
                    WallSurface surf = wallSurfaces[i];
                    if (surf == null)
                        continue;
                    if (this.PointsAre3D == true)
                    {
                        Polygon poly = surf.GetSurfacePolyNoCopy();
                        int nCount = poly.Count;
                        for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                        {
                            poly.GetSide(edgeIdx, out PointD p0, out PointD p1);
                            bool p0Ok = true;
                            bool p1Ok = true;
                            if (this.HeightRangeCheck)
                            {
                                p0Ok = ExteriorSurfaceOperator.IsPointWithinZ(p0, MinZ, MaxZ, this.EpsilonMinMax);
                                p1Ok = ExteriorSurfaceOperator.IsPointWithinZ(p1, MinZ, MaxZ, this.EpsilonMinMax);
                            }
                            if (p0Ok)
                                base.Add(new PointRecordSpot { Point = p0, ObjPtr = surf, SideID = 3 });
                            if (p1Ok)
                                base.Add(new PointRecordSpot { Point = p1, ObjPtr = surf, SideID = 1 });
                        }
                    }
                    else
                    {
                        if (this.HeightRangeCheck)
                        {
                            BoundingCube bc = surf.GetBoundingCube();
                            double MinZTemp = bc.Lo.Z;
                            double MaxZTemp = bc.Hi.Z;
                            if ((MinZ.GT(MaxZTemp, this.EpsilonMinMax)) ||
                                (MaxZ.LT(MinZTemp, this.EpsilonMinMax)))
                                continue;
                        }
                        LineSeg line;
                        bool returned = ExteriorSurfaceOperator.GetLineSegFromWallSurface(surf, out line);
                        if (returned == false)
                            continue;
                        PointD p0 = line.P0.ProjectXY();
                        PointD p1 = line.P1.ProjectXY();
                        base.Add(new PointRecordSpot { Point = p0, ObjPtr = surf, SideID = 3 });
                        base.Add(new PointRecordSpot { Point = p1, ObjPtr = surf, SideID = 1 });
                    }
                }
            }
            public void AddPoints(ExteriorSurfaces exSurfaces)
            {
                if (exSurfaces == null || !exSurfaces.Any())
                    return;
                int cnt = exSurfaces.Count;
                for (int i = 0; i < cnt; i++)
                {
                    ExteriorSurface exSrf = exSurfaces[i];
                    AddPoints(exSrf);
                }
            }
            /// <summary>
            /// Adds the corners of an exterior surface that has children and valid extents. Corners
            /// 0 and 1 form one pair and corners 2 and 3 the other. The height check tests only p0
            /// for the first pair and p3 for the second. In 2D mode at most one pair is added,
            /// because the method returns after the first.
            /// </summary>
            public void AddPoints(ExteriorSurface exSurface)
            {
                if (exSurface == null || !exSurface.AllChildren().Any())
                    return;
                if (!exSurface.HasValidExtents())
                    return;

                PointD p0 = exSurface.GetPoint(0);
                PointD p1 = exSurface.GetPoint(1);
                PointD p2 = exSurface.GetPoint(2);
                PointD p3 = exSurface.GetPoint(3);
                bool p0Ok = true;
                bool p3Ok = true;
                if (this.HeightRangeCheck)
                {
                    p0Ok = ExteriorSurfaceOperator.IsPointWithinZ(p0, MinZ, MaxZ, this.EpsilonMinMax);
                    p3Ok = ExteriorSurfaceOperator.IsPointWithinZ(p3, MinZ, MaxZ, this.EpsilonMinMax);
                }
                if (p0Ok)
                {
                    if (!this.PointsAre3D)
                    {
                        p0 = p0.ProjectXY();
                        p1 = p1.ProjectXY();
                    }
                    base.Add(new PointRecordSpot { Point = p0, ObjPtr = exSurface, SideID = 3 });
                    base.Add(new PointRecordSpot { Point = p1, ObjPtr = exSurface, SideID = 1 });
                    if (!this.PointsAre3D)
                        return;
                }
                if (p3Ok)
                {
                    if (!this.PointsAre3D)
                    {
                        p2 = p2.ProjectXY();
                        p3 = p3.ProjectXY();
                    }
                    base.Add(new PointRecordSpot { Point = p2, ObjPtr = exSurface, SideID = 1 });
                    base.Add(new PointRecordSpot { Point = p3, ObjPtr = exSurface, SideID = 3 });
                }
            }

            /// <summary>
            /// Adds every vertex of each surface's merged polygon with its index as side id, with
            /// no height check or projection.
            /// </summary>
            public void AddPointsFromVisualPoly(ExteriorSurfaces exSurfaces)
            {
                if (exSurfaces == null || !exSurfaces.Any())
                    return;
                int cnt = exSurfaces.Count;
                for (int i = 0; i < cnt; i++)
                {
                    AddPointsFromVisualPoly(exSurfaces[i]);
                }
            }
            public void AddPointsFromVisualPoly(ExteriorSurface exSurface)
            {
                if (exSurface == null || !exSurface.AllChildren().Any())
                    return;
                Polygon poly = exSurface.GetMergedPolyCopy();
                int nPt = poly.Count;
                for (int pIdx = 0; pIdx < nPt; pIdx++)
                {
                    this.Add(new PointRecordSpot
                    {
                        Point = poly[pIdx],
                        ObjPtr = exSurface,
                        SideID = pIdx
                    });
                }
            }

            /// <summary>
            /// Adds both ends of every roof edge line and, when IncludeUnderstructure is set, the
            /// understructure vertices.
            /// </summary>
            public void AddPoints(StdRoof2s rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                int cnt = rfs.Count;
                for (int i = 0; i < cnt; i++)
                {
                    StdRoof2 rf = rfs[i];
                    if (rf == null)
                        continue;
                    this.AddLineGeneric(rf.EdgeLines, rf);
                    if (this.IncludeUnderstructure)
                        this.AddPoints(rf.GetUSPoly(), rf);
                }
            }
            /// <summary>
            /// Adds both endpoints of every edge, using the edge index as side id.
            /// </summary>
            public void AddLineGeneric(List<Roof2.EdgeInfo> lines, Base baseObj)
            {
                if (lines == null)
                    return;
                int cnt = lines.Count;
                for (int edgeIdx = 0; edgeIdx < cnt; edgeIdx++)
                {
                    AddPoints(lines[edgeIdx].Edge, baseObj, edgeIdx);
                }
            }
            public void AddPoints(Polygon poly, Base parentobj)
            {
                int nCount = poly.Count;
                for (int edgeIdx = 0; edgeIdx < nCount; edgeIdx++)
                {
                    this.AddPoint(poly[edgeIdx], parentobj, edgeIdx);
                }
            }
            public void AddPoints(LineSeg lineseg, Base parentobj, int sideID)
            {
                PointD p0 = lineseg.P0;
                PointD p1 = lineseg.P1;
                this.AddPoint(p0, parentobj, sideID);
                this.AddPoint(p1, parentobj, sideID);
            }
            /// <summary>
            /// Core point adder: it applies the height band when enabled and projects to XY unless
            /// PointsAre3D is set.
            /// </summary>
            public void AddPoint(PointD pt, Base parentobj, int sideID)
            {
                bool ok = true;
                if (this.HeightRangeCheck)
                {
                    ok = ExteriorSurfaceOperator.IsPointWithinZ(pt, MinZ, MaxZ, this.EpsilonMinMax);
                }
                if(ok)
                {
                    if (!this.PointsAre3D)
                        pt = pt.ProjectXY();
                    this.Add(new PointRecordSpot
                    {
                        Point = pt,
                        ObjPtr = parentobj,
                        SideID = sideID
                    });
                }
            }
            public void AddPoints(RoofWireFrames rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame s in rfs)
                {
                    if (s == null)
                        continue;
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        AddPoints(s.GetPolygon(face), s);
                    }
                }
            }
            /// <summary>
            /// Adds the face polygon's points, plus the 3D or 2D understructure per PointsAre3D.
            /// </summary>
            public void AddPoints(List<RoofWireFrame2> rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                foreach (RoofWireFrame2 s in rfs)
                {
                    IEnumerable<RoofWireFace> faces = s.GetFaces();
                    foreach (RoofWireFace face in faces)
                    {
                        AddPoints(face.GetPolygon(), s);
                        if (this.PointsAre3D)
                        {
                            Polygon poly = face.PolygonUnderstructure3D();
                            AddPoints(poly, s);
                        }
                        else
                        {
                            AddPoints(face.PolygonUnderstructure2D, s);
                        }
                    }
                }
            }
            public void AddPointsFromRoofUnderStructure(StdRoof2s rfs)
            {
                if (rfs == null || !rfs.Any())
                    return;
                int cnt = rfs.Count;
                for (int i = 0; i < cnt; i++)
                {
                    StdRoof2 rf = rfs[i];
                    this.AddPointsFromRoofUnderStructure(rf);
                }
            }
            /// <summary>
            /// Adds the understructure vertices of one roof through the height-checked point adder.
            /// </summary>
            public void AddPointsFromRoofUnderStructure(StdRoof2 rf)
            {
                this.AddPoints(rf.GetUSPoly(), rf);
            }
            public void RemoveDuplicates(double samePointEspilon)
            {
                PointRecords filteredList;
                RemoveDuplicatesPos(this, out filteredList, samePointEspilon);
                this.Clear();
                this.AddRange(filteredList);
            }
            /// <summary>
            /// Point version of the last-wins dedupe: a spot is kept only when no later spot lies
            /// within samePointEspilon.
            /// </summary>
            public static void RemoveDuplicatesPos(PointRecords initalList, out PointRecords filteredList, double samePointEspilon)
            {
                int count = initalList.Count;
                if (count == 0)
                {
                    filteredList = new PointRecords();
                    return;
                }
                filteredList = new PointRecords(count);
                double epslSq = samePointEspilon * samePointEspilon;
                for (int i = 0; i < count; i++)
                {
                    PointD currentPoint = initalList[i].Point;
                    bool foundSame = false;
                    for (int j = i + 1; j < count; j++)
                    {
                        PointD searchPoint = initalList[j].Point;
                        if (currentPoint.DistanceSquared(searchPoint).EQ0(epslSq))
                        {
                            foundSame = true;
                            break;
                        }
                    }
                    if (foundSame == false)
                        filteredList.Add(initalList[i]);
                }
            }

            /// <summary>
            /// Returns records within epsilon of point; in 2D mode the query is flattened and
            /// distances ignore Z.
            /// </summary>
            public PointRecords FindNearPoints(PointD point, bool is3D, double epsilon)
            {
                PointRecords near = new PointRecords();
                if (!is3D)
                    point = point.ProjectXY();
                double epslSq = epsilon * epsilon;
                foreach (PointRecordSpot rec in this)
                {
                    double d;
                    if (is3D)
                        d = rec.Point.DistanceSquared(point);
                    else
                        d = rec.Point.DistanceSquared2D(point);
                    if (d.EQ0(epslSq))
                        near.Add(rec);
                }
                return near;
            }

            /// <summary>
            /// Removes only the first record whose squared distance to removePt is within the fixed
            /// tolerance 1e-6; later matches stay.
            /// </summary>
            public void Remove(PointD removePt)
            {
                int cnt = this.Count;
                for (int i = 0; i < cnt; i++)
                {
                    PointRecordSpot ptSpot = this[i];
                    bool same = ptSpot.Point.DistanceSquared(removePt).EQ0(1e-6);
                    if (same)
                    {
                        base.Remove(ptSpot);
                        return;
                    }
                }
            }

            public PointRecords SetToHeight(double height)
            {
                return SetToHeight(this, height);
            }

            /// <summary>
            /// Copies each spot with its point set to height; owner and side id carry over.
            /// </summary>
            public static PointRecords SetToHeight(PointRecords pts, double height)
            {
                if (pts == null || !pts.Any())
                    return new PointRecords();
                int nCount = pts.Count;
                PointRecords newPts = new PointRecords(nCount);
                for (int i = 0; i < nCount; i++)
                {
                    PointRecordSpot pt = pts[i];
                    PointRecordSpot newPt = new PointRecordSpot();
                    newPt.Point = pt.Point.SetZ(height);
                    newPt.ObjPtr = pt.ObjPtr;
                    newPt.SideID = pt.SideID;
                    newPts.Add(newPt);
                }
                return newPts;
            }

            /// <summary>
            /// Finds endpoints of exterior surface 2D segments that touch no other endpoint. For A
            /// (0,0)-(10,0) and B (10,0)-(10,5), the shared (10,0) is attached, and (0,0) and
            /// (10,5) are returned. The match test uses 2D distance even when is3D is set.
            /// </summary>
            public static PointRecords GetUnattachedVerticies(ExteriorSurfaces exSurfs, bool is3D)
            {
                if (exSurfs == null || !exSurfs.Any())
                    return new PointRecords();
                int cnt = exSurfs.Count;
                PointDs pts = new PointDs();
                for (int i = 0; i < cnt; i++)
                {
                    LineSeg exSurfSeg = exSurfs[i].Get2DSegment();
                    PointD p0 = exSurfSeg.P0;
                    PointD p1 = exSurfSeg.P1;
                    if (!is3D)
                    {
                        p0 = p0.ProjectXY();
                        p1 = p1.ProjectXY();
                    }
                    pts.Add(p0);
                    pts.Add(p1);
                }
                PointRecords unattached = new PointRecords();
                int ptCount = pts.Count;
                for (int i = 0; i < ptCount; i++)
                {
                    PointD iPt = pts[i];
                    bool foundPoint = false;
                    for (int j = 0; j < ptCount; j++)
                    {
                        if (i != j)
                        {
                            PointD jPt = pts[j];
                            if (jPt.DistanceSquared2D(iPt).EQ0(1e-6))
                            {
                                foundPoint = true;
                                break;
                            }
                        }
                    }
                    if (!foundPoint)
                    {
                        // Points were gathered two per surface in order, so i / 2 gives the
                        // surface: points 2 and 3 belong to surface 1.
                        int exSurfIdx = i / 2;
                        unattached.Add(new PointRecordSpot()
                        {
                            ObjPtr = exSurfs[exSurfIdx],
                            Point = iPt,
                            SideID = 0
                        });
                    }
                }
                return unattached;
            }
            /// <summary>
            /// Draws an outline box of size 508.0 around each point, after setting an orange fill
            /// colour.
            /// </summary>
            public void PlanView(DisplayParams dp)
            {
                dp.engine.SetFillColor(SysCore.STDCOLOR_ORANGE);
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    PointRecordSpot rec = this[i];
                    dp.engine.DrawCenteredBox(rec.Point, 508.0, RenderFillType.RFT_OUTLINE);
                }
            }
            public void CameraView(DisplayParams dp)
            {
                this.PlanView(dp);
            }

            /// <summary>
            /// ObjPtr is object here, so owners that are not Base, such as LineIntersection, are
            /// skipped.
            /// </summary>
            public void DetermineDataTypes(TypeIDs allTypes)
            {
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    Base b = this[i].ObjPtr as Base;
                    if (b != null)
                        allTypes.Add(b.SketchType);
                }
            }
            /// <summary>
            /// Dump format: "=[" first, then each point followed by ";" and a tab on its own line,
            /// then "]".
            /// </summary>
            public string DumpPoints()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("=[");
                foreach(PointRecordSpot rec in this)
                {
                    sb.AppendLine(rec.DumpPoints() + ";\t");
                }
                sb.Append("]");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Pairs a base line with an owner of any type; DumpPoints returns an empty string when
        /// BaseLine is missing.
        /// </summary>
        public class LineEqRecord : IDumpableObject
        {
            public object ObjPtr;
            public LineSeg BaseLine;
            public string DumpPoints()
            {
                if (BaseLine == null)
                    return string.Empty;
                return BaseLine.DumpPoints();
            }
        }

        /// <summary>
        /// Common snap result. CorrectionVector is the move from the query point to FinalPoint,
        /// PriorityValue ranks results that coincide, and NearType tells the concrete kind.
        /// Subclass constructors set their own type and priority: 0 here, 0.5 for lines, 1.0 for
        /// points.
        /// </summary>
        public class NearestBase : IDumpableObject
        {
            public NearestDataType NearType;
            /// <summary>
            /// Kept equal to the squared length of CorrectionVector by its setter; SortByDistance
            /// reads it.
            /// </summary>
            public double NearDistanceSq { get; private set; } // used by sort method
            public bool FoundAtLeastOneNear;
            private PointD _correctionVector;
            private PointD _finalPoint;
            public double Epsilon;
            public double PriorityValue;
            /// <summary>
            /// Owner assigned by MakeUniqueList when a winning result has no candidate of its own;
            /// subclasses return it only as a fallback.
            /// </summary>
            private Base _forcedBaseObj;

            public PointD CorrectionVector
            {
                get { return _correctionVector; }
                set
                {
                    _correctionVector = value;
                    NearDistanceSq = value.MagnitudeSquared;
                }
            }
            public PointD FinalPoint
            {
                get { return _finalPoint; }
                set
                {
                    _finalPoint = value;
                }
            }

            public NearestBase()
            {
                NearType = NearestDataType.NearTypeBase;
                PriorityValue = 0;
            }

            /// <summary>
            /// Owner of the snapped object. The base class has only the forced owner, while
            /// subclasses first try their Canidate's ObjPtr.
            /// </summary>
            public virtual Base GetCanidateBaseObject()
            {
                return this._forcedBaseObj;
            }
            public virtual void ForceCanidateBaseObject(Base obj)
            {
                this._forcedBaseObj = obj;
            }
            /// <summary>
            /// Restricts the correction to the direction of vector; FinalPoint stays as it was.
            /// </summary>
            public void ApplyVectorConstraint(PointD vector)
            {
                CorrectionVector = Snapping.ConstrainVector(vector, CorrectionVector);
                NearDistanceSq = CorrectionVector.MagnitudeSquared;
            }

            /// <summary>
            /// Applies a plane constraint to this result. The zero test covers both a failed
            /// ApplyConstraint, which outputs the origin, and a constraint that leaves no move.
            /// Either case returns false and leaves the result unchanged.
            /// </summary>
            public bool ApplyPlaneEqConstraint(PlaneEq pEq)
            {
                if (!pEq.IsValid)
                    return false;
                Snapping.ApplyConstraint(FinalPoint, CorrectionVector,
                            pEq,
                            out PointD newFinalPoint,
                            out PointD newCorrectionVector);
                if (newCorrectionVector.IsZero())
                    return false;
                FinalPoint = newFinalPoint;
                CorrectionVector = newCorrectionVector;
                return true;
            }

            /// <summary>
            /// Prefixes the final point with its kind for line, point and plane results; other
            /// kinds print the point alone.
            /// </summary>
            public string DumpPoints()
            {
                string obj=string.Empty;
                switch (NearType)
                {
                    case NearestDataType.NearTypeBase:
                        break;
                    case NearestDataType.NearTypePoint:
                        obj = "Point = "; break;
                    case NearestDataType.NearTypePolygon:
                        break;
                    case NearestDataType.NearTypeLine:
                        obj = "Line = "; break;
                    case NearestDataType.NearTypeLineFromParallel:
                        break;
                    case NearestDataType.NearTypePlane:
                        obj = "Plane = "; break;
                }
                return obj + this._finalPoint.DumpPoints();
            }
        }

        /// <summary>
        /// List wrapper for snap results; most methods apply one operation to every item.
        /// </summary>
        public class NearestBases : IDumpableObject
        {
            public List<NearestBase> ItemList;
            /// <summary>
            /// False when ItemList is null or empty.
            /// </summary>
            public bool Any()
            {
                return ItemList != null && ItemList.Any();
            }
            public NearestBases()
            {
                ItemList = new List<NearestBase>();
            }
            /// <summary>
            /// Shifts every item's priority by value; SetPriority below overwrites it instead.
            /// </summary>
            public void AddPriority(double value)
            {
                foreach (NearestBase nb in ItemList)
                {
                    nb.PriorityValue += value;
                }
            }
            public void SetPriority(double value)
            {
                foreach (NearestBase nb in ItemList)
                {
                    nb.PriorityValue = value;
                }
            }

            public void ApplyVectorConstraint(PointD vector)
            {
                foreach (NearestBase nb in ItemList)
                {
                    nb.ApplyVectorConstraint(vector);
                }
            }

            /// <summary>
            /// Flattens every correction vector to XY through the setter, so NearDistanceSq
            /// follows.
            /// </summary>
            public void ApplyConstraintProject2D()
            {
                foreach (NearestBase nb in ItemList)
                {
                    nb.CorrectionVector = nb.CorrectionVector.ProjectXY();
                }
            }

            /// <summary>
            /// Keeps only the items whose plane constraint succeeds; kept items are changed in
            /// place and the list is replaced.
            /// </summary>
            public void ApplyConstraint(PlaneEq pEq)
            {
                List<NearestBase> newList = new List<NearestBase>();
                foreach (var temp in ItemList)
                {
                    bool okToKeep = temp.ApplyPlaneEqConstraint(pEq);
                    if (okToKeep)
                        newList.Add(temp);
                }
                ItemList = newList;
            }

            /// <summary>
            /// Comparison for descending priority: a higher PriorityValue sorts first.
            /// </summary>
            public static int SortByPriority<T>(T baseA, T baseB) where T : NearestBase
            {
                if (baseA.PriorityValue > baseB.PriorityValue)
                    return -1;
                else if (baseA.PriorityValue < baseB.PriorityValue)
                    return 1;
                else
                    return 0;
            }
            /// <summary>
            /// Comparison for ascending squared correction length: the shortest move sorts first.
            /// </summary>
            public static int SortByDistance<T>(T baseA, T baseB) where T : NearestBase
            {
                if (baseA.NearDistanceSq < baseB.NearDistanceSq)
                    return -1;
                else if (baseA.NearDistanceSq > baseB.NearDistanceSq)
                    return 1;
                else
                    return 0;
            }
            public void SortByDistance()
            {
                ItemList.Sort(SortByDistance<NearestBase>);
            }
            /// <summary>
            /// Merges results whose correction vectors differ by less than sameVectorEpsilon. Each
            /// item not yet absorbed starts a group with every later item within epsilon of it. The
            /// group keeps its highest-priority member, and on equal priority the earlier item
            /// stays. A winner with no owner inherits the owner carried from earlier members, so
            /// the selection can still report one.
            /// </summary>
            public void MakeUniqueList(double sameVectorEpsilon)
            {
                int count = ItemList.Count;
                if (count <= 1)
                    return;

                double epsilonSq = sameVectorEpsilon * sameVectorEpsilon;
                List<NearestBase> keepers = new List<NearestBase>();
                List<int> indicesToSkip = new List<int>(count);
                for (int outIndex = 0; outIndex < count; outIndex++)
                {
                    NearestBase outItem = ItemList[outIndex];
                    // Items already absorbed into an earlier group do not start their own;
                    // Contains is a linear lookup per item.
                    if (indicesToSkip.Contains(outIndex))
                        continue;
                    PointD outVec = outItem.CorrectionVector;
                    List<NearestBase> matches = new List<NearestBase>();
                    matches.Add(outItem);
                    for (int inIndex = outIndex + 1; inIndex < count; inIndex++)
                    {
                        NearestBase inItem = ItemList[inIndex];
                        if (outVec.DistanceSquared(inItem.CorrectionVector).EQ0(epsilonSq))
                        {
                            matches.Add(inItem);
                            indicesToSkip.Add(inIndex);

                        }
                    }
                    int numMatches = matches.Count;
                    if (numMatches > 1)
                    {
                        //  choose highest priority value

                        NearestBase mostImportantBase = matches[0];
                        double mostImportantPriority = mostImportantBase.PriorityValue;
                        Base objectToForceUse = mostImportantBase.GetCanidateBaseObject();

                        for (int matchIndex = 1; matchIndex < numMatches; matchIndex++)
                        {
                            NearestBase matchedBase = matches[matchIndex];
                            double matchedPriority = matchedBase.PriorityValue;
                            // Example: a line result owned by a wall, followed by an angle point
                            // with no Canidate and the same correction. The point's 1.0 beats 0.5
                            // and it has no owner, so it is forced to the wall. If the point came
                            // first, it would win with no owner, since objectToForceUse starts
                            // from the leader.
                            if (matchedPriority > mostImportantPriority)
                            {
                                mostImportantPriority = matchedPriority;
                                Base canidateBase = matchedBase.GetCanidateBaseObject();
                                if (canidateBase == null)
                                    matchedBase.ForceCanidateBaseObject(objectToForceUse);
                                else
                                    objectToForceUse = canidateBase;

                                mostImportantBase = matchedBase;
                            }
                        }
                        keepers.Add(mostImportantBase);
                    }
                    else
                    {
                        keepers.Add(outItem);
                    }
                }
                ItemList = keepers;
            }

            /// <summary>
            /// Null results are ignored, so search helpers can pass their output straight in.
            /// </summary>
            public void AddBase(NearestBase baseObj)
            {
                if (baseObj == null)
                    return;
                ItemList.Add(baseObj);
            }
            public void AddBases(NearestBases otherBases)
            {
                foreach (NearestBase otherBase in otherBases.ItemList)
                {
                    AddBase(otherBase);
                }
            }
            /// <summary>
            /// Adds the items of any list that are NearestBase instances; other types and nulls are
            /// skipped.
            /// </summary>
            public void AddBases<T>(List<T> otherBases)
            {
                int otherCount = otherBases.Count;
                for (int i = 0; i < otherCount; i++)
                {
                    T nBaseObj = otherBases[i];
                    NearestBase nBase = nBaseObj as NearestBase;
                    if (nBase != null)
                        ItemList.Add(nBase);
                }
            }

            /// <summary>
            /// Distributes items into the given lists by NearType. A null list skips that kind, and
            /// other kinds, including NearTypeBase, go nowhere.
            /// </summary>
            public void GetByType(List<NearestPoint> points, List<NearestLine> lines, List<NearestPlane> planes)
            {
                int count = this.ItemList.Count;
                for (int i = 0; i < count; i++)
                {
                    NearestBase toTest = ItemList[i];
                    if (toTest == null) 
                        continue;
                    switch (toTest.NearType)
                    {
                        case NearestDataType.NearTypePoint:
                            if (points == null)
                                continue;
                            points.Add(toTest as NearestPoint);
                            break;
                        case NearestDataType.NearTypeLine:
                            if (lines == null)
                                continue;
                            lines.Add(toTest as NearestLine);
                            break;
                        case NearestDataType.NearTypePlane:
                            if (planes == null)
                                continue;
                            planes.Add(toTest as NearestPlane);
                            break;
                        default:
                            continue;
                    }
                }
            }

            /// <summary>
            /// One line per item; empty text when there is no list.
            /// </summary>
            public string DumpPoints()
            {
                if(this.ItemList == null)
                    return string.Empty;
                StringBuilder sb = new StringBuilder();
                foreach(NearestBase nb in this.ItemList)
                {
                    sb.AppendLine(nb.DumpPoints());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Plane snap result; its owner comes from the plane record and falls back to the forced
        /// owner.
        /// </summary>
        public class NearestPlane : NearestBase
        {
            public PlaneRecord Canidate;
            public NearestPlane()
            {
                this.NearType = NearestDataType.NearTypePlane;
            }
            public override Base GetCanidateBaseObject()
            {
                return this.Canidate?.ObjPtr ?? base.GetCanidateBaseObject();
            }
            public string DumpPoints()
            {
                if (Canidate == null)
                    return string.Empty;
                return Canidate.DumpPoints();
            }
        }

        /// <summary>
        /// Line snap result with priority 0.5. IndexIfSnappedToEndPoint is 0 or 1 when the result
        /// sits on P0 or P1, and -1 when it is a point along the line.
        /// </summary>
        public class NearestLine : NearestBase
        {
            public int IndexIfSnappedToEndPoint;
            public LineRecord Canidate;
            public NearestLine()
            {
                this.NearType = NearestDataType.NearTypeLine;
                this.PriorityValue = 0.5;
            }
            public override Base GetCanidateBaseObject()
            {
                return this.Canidate?.ObjPtr ?? base.GetCanidateBaseObject();
            }

            /// <summary>
            /// Returns LineSeg.Empty rather than null when the result, its record or its edge is
            /// missing.
            /// </summary>
            public static LineSeg GetLine(NearestLine nearestline)
            {
                if (nearestline == null)
                    return LineSeg.Empty;
                LineRecord linerec = nearestline.Canidate;
                if (linerec == null || linerec.Edge == null)
                    return LineSeg.Empty;
                return linerec.Edge;
            }

            public string DumpPoints()
            {
                if (Canidate == null)
                    return string.Empty;
                return Canidate.DumpPoints();
            }
        }

        /// <summary>
        /// Point snap result with the highest default priority, 1.0, so it wins merges in
        /// MakeUniqueList.
        /// </summary>
        public class NearestPoint : NearestBase
        {
            public PointRecordSpot Canidate;
            public NearestPoint()
            {
                NearType = NearestDataType.NearTypePoint;
                this.PriorityValue = 1.0;
            }

            public override Base GetCanidateBaseObject()
            {
                // The cast fails for LineIntersection owners, which are not Base, so intersection
                // points fall back to the forced owner.
                return this.Canidate?.ObjPtr as Base ?? base.GetCanidateBaseObject();
            }

            public string DumpPoints()
            {
                if (Canidate == null)
                    return string.Empty;
                return Canidate.DumpPoints();
            }
        }

        /// <summary>
        /// Remembers the two line results whose crossing made a point snap, so both can be
        /// highlighted.
        /// </summary>
        public class LineIntersection
        {
            public NearestLine Line0;
            public NearestLine Line1;
            public LineIntersection() { }
            public LineIntersection(NearestLine line0, NearestLine line1)
            {
                this.Line0 = line0;
                this.Line1 = line1;
            }
            /// <summary>
            /// Always returns two entries; a missing line appears as LineSeg.Empty.
            /// </summary>
            public LineSegs GetLines()
            {
                LineSeg line0Snapped = NearestLine.GetLine(Line0);
                LineSeg line1Snapped = NearestLine.GetLine(Line1);

                LineSegs lines = new LineSegs();
                lines.Add(line0Snapped);
                lines.Add(line1Snapped);
                return lines;
            }
        }
        /// <summary>
        /// Holds the snap results for one pointer position and tracks which one the user is on. The
        /// current choice comes from an option in OptionList, the 2D grid point, or the original
        /// pointer. NextOption cycles through these, and Validate falls back when the list is
        /// empty.
        /// </summary>
        public class SnapOptions : IDumpableObject
        {
            /// <summary>
            /// Selects where GetCurrentSelectionPoint takes the current point from.
            /// </summary>
            enum DataSource
            {
                SnapOptions,
                Grid2D,
                OrigionalPoint
            }
            /// <summary>
            /// Results in the order FinalizeSnapOptions leaves them; _currentIndex points into this
            /// list while the source is SnapOptions.
            /// </summary>
            public NearestBases OptionList;
            private int _currentIndex;
            private bool _userChangedSelection;
            /// <summary>
            /// Pointer position the options were computed for; every option's correction is applied
            /// to it.
            /// </summary>
            private PointD _initalMousePoint;
            /// <summary>
            /// Set by FinalizeSnapOptions when a non-zero grid correction exists; it adds Grid2D to
            /// the cycle.
            /// </summary>
            private bool _useSnapGrid;
            private PointD _snapGridPoint;
            /// <summary>
            /// Highlight geometry rebuilt by GetCurrentSelectionPoint and drawn by PlanView.
            /// </summary>
            private LineSeg[] _snappedToLines;
            private PointD[] _snappedToPoints;
            private DataSource _dataSource;
            /// <summary>
            /// Z offset added to the highlight lines when they are rebuilt.
            /// </summary>
            public double FeedbackDisplayHeightOffset;
            /// <summary>
            /// Set at the end of FinalizeSnapOptions.
            /// </summary>
            public bool DebugCheckForFinalization;

            public bool Any()
            {
                return this.OptionList != null && this.OptionList.Any();
            }
            public SnapOptions(PointD currentMousePosition, double displayOffset)
            {
                this.DebugCheckForFinalization = false;
                this.FeedbackDisplayHeightOffset = displayOffset;
                _initalMousePoint = currentMousePosition;
                OptionList = new NearestBases();
                _currentIndex = 0;
                _dataSource = DataSource.SnapOptions;
                _userChangedSelection = false;
                _snappedToLines = null;
                _snappedToPoints = null;
                _useSnapGrid = false;
            }
            /// <summary>
            /// Until the user cycles options, every pointer move requires a new search. After
            /// cycling, the options are kept while the pointer stays within radiusToMaintain of the
            /// original pointer in XY, and currentMousePosition is replaced by the held selection.
            /// With radius 100, a move of 60 keeps the choice and a move of 120 drops it.
            /// </summary>
            public bool RequiresUpdate(ref PointD currentMousePosition, double radiusToMaintain)
            {
                if (_userChangedSelection == false)
                    return true;
                double d2DSq = _initalMousePoint.DistanceSquared2D(currentMousePosition);
                double epsSq = radiusToMaintain * radiusToMaintain;
                if (d2DSq > epsSq)
                    return true;
                GetCurrentSelectionPoint(out currentMousePosition);
                return false;
            }
            /// <summary>
            /// Null options always need an update; when an update is needed, the reference is
            /// cleared so the caller builds a new set.
            /// </summary>
            public static bool RequiresUpdate(ref SnapOptions options, ref PointD currentPoint, double radiusToMaintain)
            {
                if (options == null)
                    return true;
                bool requiresUpdate = options.RequiresUpdate(ref currentPoint, radiusToMaintain);
                if (requiresUpdate)
                {
                    options = null;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns the owner of the current option, or else the first option that has one. Grid
            /// and original-point sources report none.
            /// </summary>
            public Base GetCurrentSelectionObject()
            {
                if (_dataSource != DataSource.SnapOptions)
                    return null;
                var baseOpt = OptionList.ItemList[_currentIndex];
                var capture = baseOpt.GetCanidateBaseObject();
                if(capture!=null)
                    return capture;
                foreach(var opt in OptionList.ItemList)
                {
                    var c = opt.GetCanidateBaseObject();
                    if(c!=null)
                        return c;
                }
                return null;
            }
            /// <summary>
            /// Returns the pointer plus the current option's correction rather than the option's
            /// FinalPoint, so constraints that changed only the correction still take effect. It
            /// also rebuilds the highlight lines and points, lifting the lines by
            /// FeedbackDisplayHeightOffset in Z. The original-point source returns false; the
            /// others return true.
            /// </summary>
            public bool GetCurrentSelectionPoint(out PointD currentSelection)
            {
                switch (this._dataSource)
                {
                    case DataSource.SnapOptions:
                        {
                            NearestBase myBase = OptionList.ItemList[_currentIndex];
                            currentSelection = _initalMousePoint + myBase.CorrectionVector;
                            Snapping.ExtractLinesAndPoints(myBase, out _snappedToLines, out _snappedToPoints);
                            if (_snappedToLines != null)
                            {
                                int count = this._snappedToLines.Length;
                                PointD snapPlaneOffset = new PointD(0, 0, this.FeedbackDisplayHeightOffset);
                                for (int i = 0; i < count; i++)
                                {
                                    if (_snappedToLines[i] == null)
                                        continue;
                                    _snappedToLines[i] = _snappedToLines[i].Translate(snapPlaneOffset);
                                }
                            }
                        }
                        return true;
                    case DataSource.OrigionalPoint:
                        currentSelection = _initalMousePoint;
                        return false; // slightly different action
                    case DataSource.Grid2D:
                        currentSelection = _snapGridPoint;
                        return true;
                    default:
                        currentSelection = _initalMousePoint;
                        return true;
                }
            }
            /// <summary>
            /// Uses the first item, which after FinalizeSnapOptions is the nearest point snap, else
            /// the nearest line snap, else the nearest plane snap.
            /// </summary>
            public bool GetBestSnapOptionsVector(out PointD currentCorrectionVector)
            {
                if (!Any())
                {
                    currentCorrectionVector = PointD.Origin;
                    return false;
                }
                NearestBase myBase = OptionList.ItemList[0];
                currentCorrectionVector = myBase.CorrectionVector;
                return true;
            }
            /// <summary>
            /// Advances the choice and records that the user changed it. With two options and a
            /// grid, the sequence from option 0 is option 1, grid, original point, option 0.
            /// Without a grid, the grid step is skipped. With no options and no grid, the original
            /// point stays.
            /// </summary>
            public void NextOption()
            {
                this._userChangedSelection = true;
                switch (_dataSource)
                {
                    case DataSource.SnapOptions:
                        _currentIndex++;
                        if (_currentIndex >= OptionList.ItemList.Count)
                        {
                            _currentIndex = 0;
                            if (_useSnapGrid)
                                this._dataSource = DataSource.Grid2D;
                            else
                                this._dataSource = DataSource.OrigionalPoint;
                        }
                        break;
                    case DataSource.Grid2D:
                        this._dataSource = DataSource.OrigionalPoint;
                        break;
                    case DataSource.OrigionalPoint:
                        if (OptionList.ItemList.Any())
                            this._dataSource = DataSource.SnapOptions;
                        else if (_useSnapGrid)
                            this._dataSource = DataSource.Grid2D;
                        break;
                }
            }

            /// <summary>
            /// Appends the other list's items without constraints or sorting; FinalizeSnapOptions
            /// does that afterwards.
            /// </summary>
            public void AddOptions(NearestBases options)
            {
                OptionList.ItemList.AddRange(options.ItemList);
            }
            public void AddOptions(SnapOptions options)
            {
                OptionList.ItemList.AddRange(options.OptionList.ItemList);
            }
            public void ApplyConstraintProject2D()
            {
                this.OptionList.ApplyConstraintProject2D();
            }
            /// <summary>
            /// Draws the lines from the last GetCurrentSelectionPoint call as dashed highlight
            /// lines inside an immediate-mode capture.
            /// </summary>
            public void PlanView(DisplayParams dp)
            {
                dp.engine.BeginImmediateModeCapture();
                if (this._snappedToLines != null)
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
                    dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                    dp.engine.SetLineWidth(1);
                    ExteriorSurfaceOperator.RenderLines(dp, _snappedToLines);
                }
                dp.engine.EndImmediateModeCapture();
            }

            /// <summary>
            /// Prepares the options for use, in this order: vector constraint, plane constraint
            /// with removal of failures, merging of equal corrections, then regrouping as points,
            /// lines and planes, each sorted by distance. The grid point is computed last, and
            /// Validate picks a fallback source if no option remains. Constraints run before
            /// merging, so equal corrections are judged on their final values.
            /// </summary>
            public void FinalizeSnapOptions(
                bool vectorConstraintFlag,
                PointD vectorConstraint,
                bool snapPlaneEqFlag,
                PlaneEq snapPlaneEq,
                bool useSnapGrid2D, double snapGridSize,
                double samePtEps)
            {
                if (vectorConstraintFlag)
                    this.OptionList.ApplyVectorConstraint(vectorConstraint);
                if (snapPlaneEqFlag)
                    this.OptionList.ApplyConstraint(snapPlaneEq);
                //
                // we want to make sure that we don't have duplicates
                // even when angle snapping from incongruent lines
                //
                this.OptionList.MakeUniqueList(samePtEps);


                List<NearestPoint> points;
                List<NearestLine> lines;
                List<NearestPlane> planes;
                points = new List<NearestPoint>();
                lines = new List<NearestLine>();
                planes = new List<NearestPlane>();
                OptionList.GetByType(points, lines, planes);
                points.Sort(NearestBases.SortByDistance);
                lines.Sort(NearestBases.SortByDistance);
                planes.Sort(NearestBases.SortByDistance);

                // Only point, line and plane items are rebuilt, so any NearTypeBase item is
                // dropped here.
                OptionList.ItemList.Clear();
                OptionList.AddBases(points);
                OptionList.AddBases(lines);
                OptionList.AddBases(planes);

                if (useSnapGrid2D)
                {
                    PointD snapGridVector;
                    //
                    // don't use the inital mouse point, since it may of been already snapped to lines/planes.
                    // this code here is to snap again to a 2D grid taking into account both the lines and planes that we have already found
                    //
                    this._useSnapGrid = Snapping.SnapPointToGrid(snapGridSize, this._initalMousePoint, out _snapGridPoint, out snapGridVector);
                    if (this._useSnapGrid)
                    {
                        // The grid correction gets the same vector and plane constraints as the
                        // options; a failed plane step or a zero remaining vector disables the
                        // grid choice.
                        if (vectorConstraintFlag)
                            snapGridVector = Snapping.ConstrainVector(vectorConstraint, snapGridVector);
                        if (snapPlaneEqFlag)
                            this._useSnapGrid = Snapping.ApplyConstraint(_snapGridPoint, snapGridVector,
                                snapPlaneEq,
                                    out PointD newFinalPoint,
                                    out snapGridVector);
                        if (this._useSnapGrid)
                        {
                            this._useSnapGrid = !snapGridVector.IsZero();
                            // The grid point is rebuilt from the pointer, so it reflects the
                            // constrained vector rather than the raw grid position.
                            this._snapGridPoint = this._initalMousePoint + snapGridVector;
                        }
                    }
                }
                this.Validate();
                this.DebugCheckForFinalization = true;
            }

            /// <summary>
            /// With no options left, switches to the grid point when available, or else to the
            /// original pointer, so the option index is not read from an empty list.
            /// </summary>
            public void Validate()
            {
                bool canOption =this.OptionList.ItemList.Any();
                if (!canOption)
                {
                    if (this._useSnapGrid)
                        this._dataSource = DataSource.Grid2D;
                    else
                        this._dataSource = DataSource.OrigionalPoint;
                }
            }

            /// <summary>
            /// Writes the options, the pointer and the grid point on separate CR-LF lines.
            /// </summary>
            public string DumpPoints()
            {
                string f1 = OptionList != null ? OptionList.DumpPoints() : string.Empty;
                string f2 = "Mouse = " + _initalMousePoint.DumpPoints();
                string f3 = "2D Snap = " + _snapGridPoint.DumpPoints();
                StringBuilder sb = new StringBuilder();
                sb.Append(f1);
                sb.Append("\r\n");
                sb.Append(f2);
                sb.Append("\r\n");
                sb.Append(f3);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Precomputed angle snap points for a few reference points; Init builds them with
        /// CollectSnapPoints3D, and FindSnaps returns those near a query point.
        /// </summary>
        public class SnapToAngles : IDumpableObject
        {
            public PointD[] AngleSnapPoints;
            public SnapToAngles()
            {
            }
            /// <summary>
            /// Builds the points in the XY plane around the given vertices.
            /// </summary>
            public void InitHorizontal(PointD[] pts)
            {
                PointDs spnapPoints;
                LineSegs snapLines;
                CollectSnapPoints2D(pts, out snapLines, out spnapPoints);
                this.AngleSnapPoints = spnapPoints.ToArray();
            }

            public void InitHorizontal(PointD pt0, PointD pt1)
            {
                PointD[] pts = new PointD[] { pt0, pt1 };
                InitHorizontal(pts);
            }
            public void Init(PointD[] pts, PointD vectorU, PointD vectorV)
            {
                PointDs spnapPoints;
                LineSegs snapLines;
                CollectSnapPoints3D(pts, vectorU, vectorV, out snapLines, out spnapPoints);
                this.AngleSnapPoints = spnapPoints.ToArray();
            }
            public void Init(PointD pt0, PointD pt1, PointD vectorU, PointD vectorV)
            {
                PointD[] pts = new PointD[] { pt0, pt1 };
                Init(pts, vectorU, vectorV);
            }
            /// <summary>
            /// Returns a NearestPoint for every stored point within snapDistanceEpsilon in 3D. The
            /// results have no Canidate, Epsilon stays 0 and FoundAtLeastOneNear stays false.
            /// Without Init the result is empty.
            /// </summary>
            public NearestBases FindSnaps(PointD pt,
                double snapDistanceEpsilon)
            {
                NearestBases snaps = new NearestBases();
                if (this.AngleSnapPoints == null)
                    return snaps;
                int numSnapPts = this.AngleSnapPoints.Length;
                double distanceEpsilonSquared = snapDistanceEpsilon * snapDistanceEpsilon;
                for (int i = 0; i < numSnapPts; i++)
                {
                    PointD snapPoint = this.AngleSnapPoints[i];
                    if (snapPoint.DistanceSquared(pt) > distanceEpsilonSquared)
                        continue;
                    var nearestOption = new NearestPoint
                    {
                        CorrectionVector = snapPoint - pt,
                        FinalPoint = snapPoint
                    };
                    snaps.AddBase(nearestOption);
                }
                return snaps;
            }

            /// <summary>
            /// Dumps the stored points as a GeomD.
            /// </summary>
            public string DumpPoints()
            {
                if (this.AngleSnapPoints == null)
                    return string.Empty;
                GeomD poly = new GeomD(this.AngleSnapPoints);
                string sPoly = poly.DumpPoints();
                return sPoly;
            }
        }

        /// <summary>
        /// Per-session snapping state: settings, filters and the record sets searched on every
        /// pointer update. Records are added with AddSnapDataSourceReference, pruned with
        /// ApplyFilters and RemoveDuplicates, and searched by the UpdateSnapOptions methods.
        /// </summary>
        [Serializable]
        public class SnappingData
        {
            /// <summary>
            /// How a polygon passed to UpdateSnapOptions is searched; AsPoints runs a point search
            /// from each vertex.
            /// </summary>
            public enum DataInterpretation
            {
                AsPoints,
                AsLines,
            }

            /// <summary>
            /// When set and not a camera view, its viewport and zoom narrow the search radius.
            /// </summary>
            public View ViewData;
            /// <summary>
            /// Lines snapped by projection; also the source of the aerial projected lines.
            /// </summary>
            public LineRecords LineData;
            /// <summary>
            /// Planes snapped by projecting onto the plane, without a polygon test.
            /// </summary>
            public PlaneRecords PlaneData;
            /// <summary>
            /// Roof planes snapped by moving only in Z, with the corrected point required to fall
            /// inside a face polygon.
            /// </summary>
            public PlaneRecords PlaneDataCorrectOnlyZ;
            /// <summary>
            /// Height points; counted by DetermineDataTypes and AnySnapRecords.
            /// </summary>
            public PointRecords HeightSnapPoints;
            /// <summary>
            /// Unbounded axis lines made from snap lines when UseSnapLinesEquations2D is set.
            /// </summary>
            public LineRecords LineEqSnaps;

            /// <summary>
            /// Owner types found in the records, rebuilt by DetermineDataTypes.
            /// </summary>
            public TypeIDs SketchTypesInRecords;
            /// <summary>
            /// When true, the next search rebuilds the aerial projected lines and clears the flag.
            /// </summary>
            public bool DirtyDerivedData;

            /// <summary>
            /// Flattens the pointer and, during filtering, every line to XY.
            /// </summary>
            public bool FilterOutZData;
            /// <summary>
            /// Largest snap distance; the view-based narrowing can only lower it.
            /// </summary>
            public double EpsilonSnappingDistance;
            /// <summary>
            /// Tolerance for coincident points; also used for height overlap tests and for removing
            /// tiny lines.
            /// </summary>
            public double EpsilonSamePoint;
            public double EpsilonParallelAngleInDegrees;

            public bool SnapToStandardLinesPlanes;
            public bool SnapToAerialSketchProjectedLines;
            /// <summary>
            /// Owner types whose lines are left out of the aerial projected lines;
            /// ProjLinesOmitParents does the same by parent type.
            /// </summary>
            public TypeIDs ProjLinesOmitTypes;
            public TypeIDs ProjLinesOmitParents;

            public bool SnapToLevels;
            public bool SnapToIntersections;
            public bool UseSnapGrid2D;
            public bool UseSnapLinesEquations2D;
            /// <summary>
            /// Levels searched by height when SnapToLevels is on.
            /// </summary>
            private Levels _snapToLevels;
            /// <summary>
            /// Grid spacing; zero or less means the line search does no grid snapping.
            /// </summary>
            private double _snapGridSize;

            public bool SnapToRoofUnderstructure;
            public bool RoofLineTypeEdgeLines;
            public bool RoofLineTypeValleyLines;
            public bool RoofLineTypeRidgelines;
            public bool RoofLineTypeFlashingLines;

            public bool SnapToExteriorSurfaceExtents;
            public bool SnapToExteriorSurfaceFinalPolys;
            //
            // feedback options can cause display update/rerender
            public double FeedbackDisplayHeightOffset;

            /// <summary>
            /// Defaults: snapping to standard lines and planes, and to roof edge lines and
            /// understructure, is on. Valley, ridge and flashing lines, the grid and snap-line
            /// equations are off. GetLines and GetPlanes are not set here, so they stay false until
            /// the caller sets them.
            /// </summary>
            public SnappingData()
            {
                this.EpsilonSnappingDistance = 1016.0;
                this.EpsilonSamePoint = 1e-3;
                this.EpsilonParallelAngleInDegrees = 4;
                DirtyDerivedData = true;
                SnapToStandardLinesPlanes = true;
                FilterHeightFlag = false;
                FilterPlaneEqFlag = false;
                LineData = new LineRecords();
                PlaneData = new PlaneRecords();
                PlaneDataCorrectOnlyZ = new PlaneRecords();
                _aerialSketchLines = new LineRecords();
                HeightSnapPoints = new PointRecords();
                this.ProjLinesOmitTypes = new TypeIDs();
                this.ProjLinesOmitParents = new TypeIDs();
                this.FilterLinesNearThese = new LineSegs();
                LineEqSnaps = new LineRecords();
                SketchTypesInRecords = new TypeIDs();
                SnapToRoofUnderstructure = true;
                RoofLineTypeEdgeLines = true;
                RoofLineTypeValleyLines = false;
                RoofLineTypeRidgelines = false;
                RoofLineTypeFlashingLines = false;
                FilterOutZData = false;
                UseSnapGrid2D = false;
                UseSnapLinesEquations2D = false;
                _snapGridSize = 0;
            }

            /// <summary>
            /// Height band filter; InitFilterHeight sets only the range, so FilterHeightFlag must
            /// be set separately for Filter to apply it.
            /// </summary>
            public bool FilterHeightFlag;
            public double FilterHeightMinZ;
            public double FilterHeightZMax;
            public bool FilterPlaneEqFlag;

            /// <summary>
            /// Plane the filter tests against; FilterLinesNearThese lists segments whose parallel,
            /// close lines are removed.
            /// </summary>
            public PlaneEq FilterPlaneEq;
            public LineSegs FilterLinesNearThese;
            public void InitFilterHeight(double minZ, double maxZ)
            {
                FilterHeightMinZ = minZ;
                FilterHeightZMax = maxZ;
            }

            /// <summary>
            /// Level snapping is on only when the list has at least one level.
            /// </summary>
            public void InitLevelHeightSnapping(Levels levels)
            {
                _snapToLevels = levels;
                if (levels == null || !levels.Any())
                    this.SnapToLevels = false;
                else
                    this.SnapToLevels = true;
            }

            /// <summary>
            /// Turns on 3D angle snapping, with guide points built from pts in the plane of vectorU
            /// and vectorV.
            /// </summary>
            public void InitAngleSnapping(PointD[] pts,
            PointD vectorU, PointD vectorV)
            {
                SnapToAngle3D = true;
                this._snapToAngle = new SnapToAngles();
                this._snapToAngle.Init(pts, vectorU, vectorV);
            }
            /// <summary>
            /// Uses the two neighbours of mainPointIndex as the reference points. The previous
            /// angle snapper is replaced even when poly is null, but SnapToAngle3D is set only for
            /// a non-null polygon.
            /// </summary>
            public void InitAngleSnapping(GeomD poly, int mainPointIndex,
                PointD vectorU, PointD vectorV)
            {
                this._snapToAngle = new SnapToAngles();
                if (poly == null)
                    return;
                SnapToAngle3D = true;
                PointD tearDrop = poly.CircGetPoint(mainPointIndex - 1);
                PointD tearUp = poly.CircGetPoint(mainPointIndex + 1);
                this._snapToAngle.Init(tearDrop, tearUp, vectorU, vectorV);
            }
            /// <summary>
            /// Angle snapping in a vertical plane. Z is one axis, and the other is the cross
            /// product of the direction at angleOnXyPlane with Z. At angle 0, (1,0,0) × (0,0,1)
            /// gives (0,-1,0), so the points are built from (0,-1,0) and (0,0,1).
            /// </summary>
            public void InitAngleSnappingVertical(PointD[] pts, double angleOnXyPlane)
            {
                PointD v = new PointD(1, 0, 0).RotateXY(Angle.ToTurnDegrees(angleOnXyPlane));
                PointD vectorU = new PointD(0, 0, 1);
                PointD vectorV = PointD.CrossProduct(v, vectorU);
                InitAngleSnapping(pts, vectorV, vectorU);

            }
            /// <summary>
            /// Polygon form: it uses the direction at verticalAngle itself, with Z, as the two
            /// axes, so at angle 0 the plane is spanned by (1,0,0) and (0,0,1).
            /// </summary>
            public void InitAngleSnappingVertical(GeomD poly, int mainPointIndex, double verticalAngle)
            {
                double angleOnXyPlane = verticalAngle;
                PointD v = new PointD(1, 0, 0).RotateXY(Angle.ToTurnDegrees(angleOnXyPlane));
                PointD vectorU = new PointD(0, 0, 1);
                InitAngleSnapping(poly, mainPointIndex, v, vectorU);
            }
            /// <summary>
            /// Plane used to constrain the line searches and the finalized options.
            /// </summary>
            public void InitPlaneEq(PlaneEq planeEq)
            {
                SnapPlaneEq = planeEq;
                SnapPlaneEqFlag = true;
            }
            /// <summary>
            /// Turns grid snapping on; the line search applies it only when gridSize is positive.
            /// </summary>
            public void InitGridSnapping2D(double gridSize)
            {
                UseSnapGrid2D = true;
                _snapGridSize = gridSize;
            }

            public bool SnapPlaneEqFlag;
            public PlaneEq SnapPlaneEq;
            private LineRecords _aerialSketchLines;
            /// <summary>
            /// Adds lines and planes from the snap sources, appending to what is already held.
            /// Settings are pushed into LineData first, so its adders see the current height band
            /// and roof line flags. extSurfs, when given, replaces snapToObjects.ExSurfaces. Lines
            /// are added only when GetLines is set, and planes only when GetPlanes is set.
            /// </summary>
            public void AddSnapDataSourceReference(ExteriorSurfaceSnappables snapToObjects, ExteriorSurfaces extSurfs)
            {
                this.DirtyDerivedData = true;
                this.UpdateSettingsAndFilters();


                ExteriorSurfaces extSurfaces;
                if (extSurfs == null)
                    extSurfaces = snapToObjects.ExSurfaces;
                else
                    extSurfaces = extSurfs;
                if (this.GetLines)
                {
                    LineData.AddLines(extSurfaces,
                    segment2D: false,
                    fromExtents: true,
                    fromFinalPolygon: true);
                    this.LineData.AddLines(snapToObjects.CurrentWallSurfaces);
                    this.LineData.AddLines(snapToObjects.Roofs);
                    this.LineData.AddLines(snapToObjects.RoofWireFrameList);
                    this.LineData.AddLines(snapToObjects.RoofWireFrame2List);
                }
                if (this.GetPlanes)
                {
                    this.PlaneData.AddPlaneEqs(extSurfaces);
                    PlaneData.AddPlaneEqs(snapToObjects.CurrentWallSurfaces);

                    // Roof planes go to the Z-only set, where the search keeps the point's XY and
                    // requires it to fall inside a face.
                    PlaneDataCorrectOnlyZ.AddPlaneEqs(snapToObjects.Roofs);
                    PlaneDataCorrectOnlyZ.AddPlaneEqs(snapToObjects.RoofWireFrameList);
                    PlaneDataCorrectOnlyZ.AddPlaneEqs(snapToObjects.RoofWireFrame2List);
                }

                if (UseSnapLinesEquations2D)
                {
                    this.LineEqSnaps.AddLines(snapToObjects.SnapLineList);
                }
            }
            /// <summary>
            /// Applies the plane, height, near-line and size filters to the line, aerial-line and
            /// plane sets; height snap points and snap-line equations are left as they are.
            /// </summary>
            public void ApplyFilters()
            {
                Filter(this.LineData);
                Filter(this._aerialSketchLines);
                Filter(this.PlaneData);
                Filter(this.PlaneDataCorrectOnlyZ);
            }
            /// <summary>
            /// Removes duplicate lines from LineData only.
            /// </summary>
            public void RemoveDuplicates()
            {
                LineData.RemoveDuplicates(EpsilonSamePoint);
            }
            public void DetermineDataTypes()
            {
                SketchTypesInRecords = new TypeIDs();
                if (LineData != null)
                    LineData.DetermineDataTypes(SketchTypesInRecords);
                if (PlaneData != null)
                    PlaneData.DetermineDataTypes(SketchTypesInRecords);
                if (PlaneDataCorrectOnlyZ != null)
                    PlaneDataCorrectOnlyZ.DetermineDataTypes(SketchTypesInRecords);
                if (HeightSnapPoints != null)
                    HeightSnapPoints.DetermineDataTypes(SketchTypesInRecords);
            }
            /// <summary>
            /// True when any owner type is one of the roof wire types listed.
            /// </summary>
            public bool ContainsPiData()
            {
                return (this.SketchTypesInRecords.Contains(TypeID.RoofWireFrame) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWireFrame2) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWireFace) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWireFrameGroup) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWireHole) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWireLine) ||
                        this.SketchTypesInRecords.Contains(TypeID.RoofWirePoint));
            }
            public void PlanView(DisplayParams dp)
            {


            }

            /// <summary>
            /// True when any record set, including the derived aerial lines, has entries.
            /// </summary>
            public bool AnySnapRecords()
            {
                if (LineData != null && LineData.Any())
                    return true;
                if (PlaneData != null && PlaneData.Any())
                    return true;
                if (PlaneDataCorrectOnlyZ != null && PlaneDataCorrectOnlyZ.Any())
                    return true;
                if (_aerialSketchLines != null && _aerialSketchLines.Any())
                    return true;
                if (HeightSnapPoints != null && HeightSnapPoints.Any())
                    return true;
                if (LineEqSnaps != null && LineEqSnaps.Any())
                    return true;
                return false;
            }
            /// <summary>
            /// Full search for one pointer position. It gathers standard snaps, then 2D angle snaps
            /// in steps of 90.0 or 22.5 around SnapToAngleOriginPt2D, then 3D angle guide points,
            /// and finalizes them into one SnapOptions. Intersection points are not added here;
            /// SnapFinalizeAddIntersections does that on request.
            /// </summary>
            public SnapOptions UpdateSnapOptions(
                PointD currentMousePosition)
            {
                if (FilterOutZData)
                    currentMousePosition = currentMousePosition.ProjectXY();
                NearestBases possibleList = StandardGetNearestSnaps(currentMousePosition);
                NearestBases anglePossibleList = new NearestBases();

                if (SnapToAngle2D)
                {
                    double angleIncrements = LimitAngleSnapToAxis2D ? 90.0f : 22.5f;
                    anglePossibleList = GetNearestConstrainedAngle2D(currentMousePosition, this.SnapToAngleOriginPt2D, angleIncrements);
                }


                NearestBases skpVecList = new NearestBases();
                if (this.SnapToAngle3D && _snapToAngle != null)
                {
                    skpVecList = _snapToAngle.FindSnaps(currentMousePosition, EpsilonSnappingDistance);
                }

                SnapOptions newOption = new SnapOptions(currentMousePosition, this.FeedbackDisplayHeightOffset);
                newOption.AddOptions(possibleList);
                newOption.AddOptions(anglePossibleList);
                newOption.AddOptions(skpVecList);
                FinalizeSnapOptions(newOption);
                return newOption;
            }
            /// <summary>
            /// Snaps a line being dragged by its midpoint. The line is moved so its midpoint lands
            /// on newMidPoint, both moved endpoints are searched, and the options are anchored at
            /// the new midpoint. For (0,0)-(10,0) and newMidPoint (20,5), the move is (15,5), the
            /// tested ends are (15,5) and (25,5), and the anchor is (20,5). Finalizing is optional,
            /// so the caller can add more options first.
            /// </summary>
            public SnapOptions UpdateSnapOptionsLineAsPoints(LineSeg currentLine, PointD newMidPoint, bool finalize)
            {
                if (FilterOutZData)
                {
                    newMidPoint = newMidPoint.ProjectXY();
                    currentLine = currentLine.ProjectXY();
                }
                PointD p0 = currentLine.P0;
                PointD p1 = currentLine.P1;
                PointD currentMidPoint = PointD.GetMidPoint(p0, p1);
                PointD vec = newMidPoint - currentMidPoint;
                PointD testPoint0 = p0 + vec;
                PointD testPoint1 = p1 + vec;
                NearestBases possibleList = this.StandardGetNearestSnaps(testPoint0, testPoint1);
                SnapOptions newOption = new SnapOptions(PointD.GetMidPoint(p0, p1) + vec, this.FeedbackDisplayHeightOffset);
                newOption.AddOptions(possibleList);
                if (finalize)
                    FinalizeSnapOptions(newOption);
                return newOption;
            }

            /// <summary>
            /// Searches from each polygon vertex and returns the options without finalizing them.
            /// </summary>
            public SnapOptions UpdateSnapOptions(
                PointD currentMousePosition,
                Polygon poly, DataInterpretation interpretation)
            {
                SnapOptions newOption = new SnapOptions(currentMousePosition, this.FeedbackDisplayHeightOffset);
                NearestBases possibleList = StandardGetNearestSnaps(poly, interpretation);
                newOption.AddOptions(possibleList);
                return newOption;
            }

            /// <summary>
            /// Searches from each vertex of every polygon and finalizes the options.
            /// </summary>
            public SnapOptions UpdateSnapOptions(
                PointD currentMousePosition,
                Polygons polyList, DataInterpretation interpretation)
            {
                SnapOptions newOption = new SnapOptions(currentMousePosition, this.FeedbackDisplayHeightOffset);
                NearestBases possibleList = StandardGetNearestSnaps(polyList, interpretation);
                newOption.AddOptions(possibleList);
                FinalizeSnapOptions(newOption);
                return newOption;
            }

            /// <summary>
            /// Adds snap intersections to the option list
            /// </summary>
            /// <param name="nearPoint"></param>
            /// <param name="options"></param>
            public void SnapFinalizeAddIntersections(
                PointD nearPoint,
                SnapOptions options)
            {
                NearestBases intersections;
                // Intersections are taken among the line options already in the list and appended
                // at its end. Calling this before FinalizeSnapOptions lets them be constrained,
                // merged and sorted with the rest.
                PointD pointToSnap = this.FilterOutZData ? nearPoint.ProjectXY() : nearPoint;
                GetIntersectionsOfLines(options.OptionList, out intersections,
                    pointToSnap,
                    this.EpsilonSnappingDistance,
                    this.SnapPlaneEq,
                    this.SnapPlaneEqFlag);
                options.OptionList.AddBases(intersections);
            }

            /// <summary>
            /// applies constraints from vector and plane eq into the snap options.
            /// finalized snap options are also made unique and sorted.
            /// </summary>
            /// <param name="modifyList"></param>
            public void FinalizeSnapOptions(SnapOptions modifyList)
            {
                // Passes the current vector, plane and grid settings to the options.
                modifyList.FinalizeSnapOptions(
                    SnapVectorConstraintFlag,
                    SnapVectorConstraint,
                    SnapPlaneEqFlag,
                    SnapPlaneEq,
                    UseSnapGrid2D, _snapGridSize, EpsilonSamePoint);

            }
            /// <summary>
            /// Direction that correction vectors are limited to; ClearSnapVectorConstraint lowers
            /// the flag and leaves the vector stored.
            /// </summary>
            public bool SnapVectorConstraintFlag;
            public PointD SnapVectorConstraint;
            public void SetSnapVectorConstraint(PointD normalizedVector)
            {
                SnapVectorConstraintFlag = true;
                SnapVectorConstraint = normalizedVector;
            }

            public void ClearSnapVectorConstraint()
            {
                SnapVectorConstraintFlag = false;
            }

            /// <summary>
            /// 2D angle snapping around SnapToAngleOriginPt2D; LimitAngleSnapToAxis2D restricts
            /// UpdateSnapOptions to steps of 90.
            /// </summary>
            public bool SnapToAngle2D;
            public bool LimitAngleSnapToAxis2D;
            public PointD SnapToAngleOriginPt2D;

            /// <summary>
            /// 3D angle snapping through the guide points of _snapToAngle.
            /// </summary>
            public bool SnapToAngle3D;
            private SnapToAngles _snapToAngle;

            /// <summary>
            /// Choose whether AddSnapDataSourceReference adds lines and planes.
            /// </summary>
            public bool GetLines;
            public bool GetPlanes;

            /// <summary>
            /// Pushes settings into LineData: no reference surface, understructure per settings, 3D
            /// lines, and the filter height band with EpsilonSamePoint as its tolerance; then the
            /// roof line kinds.
            /// </summary>
            private void UpdateSettingsAndFilters()
            {
                LineData.Set(null,
                    this.SnapToRoofUnderstructure, true,
                    this.EpsilonParallelAngleInDegrees,
                    this.FilterHeightFlag, this.FilterHeightMinZ, this.FilterHeightZMax, this.EpsilonSamePoint);

                LineData.CollectRoofLineTypes(this.RoofLineTypeEdgeLines,
                    this.RoofLineTypeValleyLines,
                    this.RoofLineTypeRidgelines,
                    this.RoofLineTypeFlashingLines);
            }

            private NearestBases StandardGetNearestSnaps(PointD point)
            {
                NearestBases possibleList = new NearestBases();
                StandardGetNearestSnaps(point, possibleList);
                return possibleList;
            }
            /// <summary>
            /// Collects every snap kind for one point into possibleList, in a fixed order: standard
            /// lines and planes, aerial projected lines, level height, then snap-line equations.
            /// Each search uses a radius narrowed by the view when possible.
            /// </summary>
            private void StandardGetNearestSnaps(PointD point, NearestBases possibleList)
            {
                if (DirtyDerivedData)
                {
                    DirtyDerivedData = false;
                    CalculateAerialSketchProjectedLines();
                }
                double snapVectorSearchRadius = this.EpsilonSnappingDistance;
                if (ViewData != null)
                {
                    if (ViewData.Type != View.ViewType.Camera)
                    {
                        uint pixPerInch = ViewData.PixelsPerInchX;
                        if (pixPerInch > 0)
                        {
                            Rect visibleVectorRect = ViewData.GetViewPort();
                            double minLenVectorRect = Math.Min(visibleVectorRect.Width, visibleVectorRect.Height);
                            // Outside camera views, the radius is a tenth of the smaller viewport
                            // side, scaled by pixels per inch and divided by zoom, capped at
                            // EpsilonSnappingDistance. For an 800 by 600 viewport, 96 pixels per
                            // inch and zoom 2, that is 2880, so a 1016 cap wins.
                            double closeSnapRadius = ((ViewData.PixelsPerInchX * minLenVectorRect) * 0.1) / ViewData.GetZoom();
                            snapVectorSearchRadius = Math.Min(closeSnapRadius, this.EpsilonSnappingDistance);
                        }
                    }
                }
                //
                // a point to snap to
                //
                NearestBases standardSnaps = new NearestBases();
                if (SnapToStandardLinesPlanes)
                {
                    // Lines use the dispatcher, so a plane constraint or the grid applies. Roof
                    // planes are matched by Z with a polygon test, and other planes by projection
                    // without one.
                    NearestBases standardSnapsLines = Snapping.FindAll(this.LineData, point, snapVectorSearchRadius,
                        this.SnapPlaneEq, this.SnapPlaneEqFlag, this._snapGridSize);
                    NearestBases standardSnapsPlanes0 = Snapping.FindAll(this.PlaneDataCorrectOnlyZ, point, true, true, snapVectorSearchRadius);
                    NearestBases standardSnapsPlanes1 = Snapping.FindAll(this.PlaneData, point, false, false, snapVectorSearchRadius);
                    standardSnaps.AddBases(standardSnapsLines);
                    standardSnaps.AddBases(standardSnapsPlanes0);
                    standardSnaps.AddBases(standardSnapsPlanes1);

                    // Angle point snaps are derived from the standard results, of which only line
                    // results yield any; the fixed step 22.5 here ignores LimitAngleSnapToAxis2D.
                    if (SnapToAngle2D && standardSnapsLines.Any())
                    {
                        NearestBases angleSnaps = Snapping.FindNearAngleSnaps(standardSnaps, point, snapVectorSearchRadius, this.SnapToAngleOriginPt2D, 22.5);
                        standardSnaps.AddBases(angleSnaps);
                    }
                }
                NearestBases aerialResults = new NearestBases();
                if (SnapToAerialSketchProjectedLines && _aerialSketchLines != null)
                {
                    aerialResults = Snapping.FindAll(_aerialSketchLines, point, snapVectorSearchRadius,
                    this.SnapPlaneEq, this.SnapPlaneEqFlag, this._snapGridSize);
                    // Crossings among the aerial lines are kept within the same radius as the
                    // lines.
                    if (SnapToIntersections)
                    {
                        NearestBases aerialIntersections0;
                        Snapping.GetIntersectionsOfLines(aerialResults, out aerialIntersections0, point, snapVectorSearchRadius,
                            this.SnapPlaneEq, this.SnapPlaneEqFlag);
                        aerialResults.AddBases(aerialIntersections0);
                    }
                }
                NearestBases LevelSnap = new NearestBases();
                if (this.SnapToLevels && _snapToLevels != null)
                {

                    NearestPoint canidateHeight;
                    // A level close in Z adds a pure vertical correction.
                    bool snapLevelsFoundAtLeastOne = SnapToLevelHeight(this._snapToLevels, point, out canidateHeight, snapVectorSearchRadius);
                    if (snapLevelsFoundAtLeastOne)
                    {
                        LevelSnap.ItemList.Add(canidateHeight);
                    }
                }
                NearestBases snaps2D = new NearestBases();
                if (this.UseSnapLinesEquations2D)
                {
                    snaps2D = Snapping.FindAll(this.LineEqSnaps, point, snapVectorSearchRadius,
                    this.SnapPlaneEq, this.SnapPlaneEqFlag, this._snapGridSize);
                }


                possibleList.AddBases(standardSnaps);
                possibleList.AddBases(aerialResults);
                possibleList.AddBases(LevelSnap);
                possibleList.AddBases(snaps2D);
            }

            /// <summary>
            /// Runs the single-point search for both points and concatenates the results; each
            /// correction is relative to the point it came from.
            /// </summary>
            private NearestBases StandardGetNearestSnaps(PointD pt0, PointD pt1)
            {
                if (DirtyDerivedData)
                {
                    DirtyDerivedData = false;
                    CalculateAerialSketchProjectedLines();
                }
                NearestBases point0 = StandardGetNearestSnaps(pt0);
                NearestBases point1 = StandardGetNearestSnaps(pt1);
                NearestBases results = new NearestBases();
                results.AddBases(point0);
                results.AddBases(point1);
                return results;
            }

            /// <summary>
            /// AsPoints runs the single-point search from each vertex, flattened when
            /// FilterOutZData is set, and accumulates the results in one list.
            /// </summary>
            private void StandardGetNearestSnaps(Polygon singlePolygon, NearestBases possibleList, DataInterpretation interpretation)
            {
                int polySides = singlePolygon.Count;
                for (int i = 0; i < polySides; i++)
                {
                    switch(interpretation)
                    {
                        case DataInterpretation.AsPoints:
                            PointD pt = this.FilterOutZData ? singlePolygon[i].ProjectXY() : singlePolygon[i];
                            StandardGetNearestSnaps(pt, possibleList);
                            break;
                        default:
                            break;
                    }
                }
            }
            private NearestBases StandardGetNearestSnaps(Polygon singlePolygon, DataInterpretation interpretation)
            {
                NearestBases possibleList = new NearestBases();
                StandardGetNearestSnaps(singlePolygon, possibleList, interpretation);
                return possibleList;
            }
            /// <summary>
            /// Same vertex-by-vertex search over every polygon in the list, into one result list.
            /// </summary>
            private NearestBases StandardGetNearestSnaps(Polygons polygonList, DataInterpretation interpretation)
            {
                NearestBases possibleList = new NearestBases();
                int polygonCount = polygonList.Count;
                for (int polyIndex = 0; polyIndex < polygonCount; polyIndex++)
                {
                    Polygon singlePolygon = polygonList[polyIndex];
                    int polySides = singlePolygon.Count;
                    for (int i = 0; i < polySides; i++)
                    {
                        switch (interpretation)
                        {
                            case DataInterpretation.AsPoints:
                                PointD pt = this.FilterOutZData ? singlePolygon.GetPoint(i).ProjectXY() : singlePolygon.GetPoint(i);
                                StandardGetNearestSnaps(pt, possibleList);
                                break;
                            case DataInterpretation.AsLines:
                                if (!this.FilterOutZData)
                                    singlePolygon.GetSide(i);
                                else
                                    singlePolygon.GetSide(i).ProjectXY();
                                break;
                            default:
                                break;
                        }
                    }
                }
                return possibleList;
            }

            /// <summary>
            /// Angle snap around origionPoint. The direction to point2D is replaced by the multiple
            /// of angleIncrements that SnapToNearestMultiple returns, the point is rebuilt at the
            /// same XY distance along it, optionally slid to the grid along that ray, and
            /// flattened. It is kept when within EpsilonSnappingDistance, not the view-narrowed
            /// radius, as a line result with no Canidate and priority 0, so any other result with
            /// the same correction wins a merge.
            /// </summary>
            private NearestBases GetNearestConstrainedAngle2D(PointD point2D, PointD origionPoint, double angleIncrements)
            {
                bool snappedLowAngle;
                int lowAngle;
                ExteriorSurface.SnapToNearestMultiple(origionPoint.AngleToPointXY(point2D), angleIncrements,
                    this.EpsilonParallelAngleInDegrees,
                    out lowAngle, out snappedLowAngle);
                // If SnapToNearestMultiple returns 0 for the direction from (0,0) to (100,10), the
                // rebuilt point is about (100.5,0) and the correction about (0.5,-10).
                double correctedAngle = lowAngle * angleIncrements;
                double lengthToPoint = origionPoint.Distance2D(point2D);
                PointD pointOfInterest = new PointD(lengthToPoint, 0, 0).RotateXY(Angle.ToTurnDegrees(correctedAngle));
                pointOfInterest += origionPoint;
                if (this.UseSnapGrid2D)
                {
                    PointD lowSnapPoint;
                    PointD vectorOffset;
                    LineSeg ln = new LineSeg(origionPoint, pointOfInterest);
                     Snapping.SnapPointToGridOnLine(this._snapGridSize, pointOfInterest, ln, out lowSnapPoint, out vectorOffset);
                    pointOfInterest = lowSnapPoint;
                }
                pointOfInterest = pointOfInterest.ProjectXY();
                if (point2D.Distance2D(pointOfInterest) <= EpsilonSnappingDistance)
                {
                    var nearestOption = new NearestLine
                    {
                        Canidate = null,
                        FoundAtLeastOneNear = true,
                        CorrectionVector = pointOfInterest - point2D,
                        FinalPoint = pointOfInterest,
                        PriorityValue = 0.0
                    };
                    NearestBases nb0 = new NearestBases();
                    nb0.AddBase(nearestOption);
                    return nb0;
                }
                return new NearestBases();
            }

            /// <summary>
            /// Builds the aerial projected lines. LineData records are filtered by omitted owner
            /// and parent types, and their endpoints are reduced to unique points within
            /// EpsilonSamePoint. Each point then gets a horizontal and a vertical line of length
            /// 1.524e6 centred on it, so n points give 2n records without owners. When the feature
            /// is off, the set is emptied.
            /// </summary>
            private void CalculateAerialSketchProjectedLines()
            {
                if (SnapToAerialSketchProjectedLines == false)
                {
                    _aerialSketchLines = new LineRecords();
                    return;
                }
                int count = LineData.Count;
                LineRecords filteredLineRecs = new LineRecords();
                for (int i = 0; i < count; i++)
                {
                    LineRecord rec = LineData[i];
                    if (rec.ObjPtr != null && rec.ObjPtr.IsOneOf(ProjLinesOmitTypes, false))
                        continue;
                    if (rec.ObjPtr != null && rec.ObjPtr.Parent != null && rec.ObjPtr.Parent.IsOneOf(this.ProjLinesOmitParents, false))
                        continue;
                    filteredLineRecs.Add(rec);
                }

                List<PointD> uniquePoints = filteredLineRecs.GetUniquePoints(this.EpsilonSamePoint);
                int pointCount = uniquePoints.Count;
                _aerialSketchLines = new LineRecords(pointCount * 2);
                for (int i = 0; i < pointCount; i++)
                {
                    PointD gatheredPoint = uniquePoints[i];
                    LineRecord xLine = new LineRecord();
                    xLine.Edge = LineSeg.GetCenteredLineFromPointByAngle2D(gatheredPoint, 1.524e6,
                        Angle.Turn.Zero);
                    _aerialSketchLines.Add(xLine);

                    LineRecord yLine = new LineRecord();
                    yLine.Edge = LineSeg.GetCenteredLineFromPointByAngle2D(gatheredPoint, 1.524e6,
                        Angle.Turn.Deg90_0);
                    _aerialSketchLines.Add(yLine);
                }
            }

            /// <summary>
            /// Picks the level whose FloorElev is nearest the point's Z, provided the gap is
            /// strictly below snapEpsilon, and returns a point result that moves only in Z. Levels
            /// 0 and 3000 with Z 2900 and epsilon 1016 choose 3000, with correction (0,0,100).
            /// </summary>
            private static bool SnapToLevelHeight(Levels lvls, PointD currentPoint, out NearestPoint nearPoint, double snapEpsilon)
            {
                nearPoint = null;
                int count = lvls.Count();
                double minProximity = snapEpsilon;
                double zPos = currentPoint.Z;
                int canidateLocation = -1;
                for (int i = 0; i < count; i++)
                {
                    // Strict less-than: a gap equal to the current best does not replace it, so
                    // the first of equally near levels is kept.
                    double deltaZ = Math.Abs(lvls[i].FloorElev - zPos);
                    if (deltaZ < minProximity)
                    {
                        minProximity = deltaZ;
                        canidateLocation = i;
                    }
                }
                if (canidateLocation >= 0)
                {
                    PointRecordSpot canidateSpot = new PointRecordSpot
                    {
                        ObjPtr = lvls[canidateLocation],
                        Point = PointD.Origin,
                        SideID = 0
                    };
                    nearPoint = new NearestPoint();
                    nearPoint.Canidate = canidateSpot;
                    nearPoint.FoundAtLeastOneNear = true;
                    double zDelta = lvls[canidateLocation].FloorElev - currentPoint.Z;
                    nearPoint.CorrectionVector = new PointD(0, 0, zDelta);
                    nearPoint.FinalPoint = currentPoint.AddZ(zDelta);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Prunes plane records in place. Records without polygons always go. With a valid
            /// filter plane, records coplanar with it go, and the rest need at least one polygon
            /// crossing it. With the height filter, at least one polygon's Z range must overlap the
            /// band. The list is rewritten only if something was removed.
            /// </summary>
            private void Filter(PlaneRecords planeRec)
            {
                if (planeRec == null || !planeRec.Any())
                    return;
                // An invalid filter plane switches plane filtering off for this and later calls.
                if (this.FilterPlaneEqFlag)
                    this.FilterPlaneEqFlag = this.FilterPlaneEq.IsValid;
                int planeRecCount = planeRec.Count;
                List<PlaneRecord> keepers = new List<PlaneRecord>(planeRecCount);
                bool madeChanges = false;
                for (int i = 0; i < planeRecCount; i++)
                {
                    PlaneRecord testRec = planeRec[i];
                    Polygons poly = testRec.PolygonsOnPlaneEq;
                    if (Polygon.NullOrEmpty(poly))
                    {
                        madeChanges = true;
                        continue;
                    }
                    if (this.FilterPlaneEqFlag)
                    {
                        // A record lying in the filter plane itself is removed.
                        if (PlaneEq.Coplanar(this.FilterPlaneEq, testRec.Eq))
                        {
                            madeChanges = true;
                            continue;
                        }
                    }
                    int nPoly = poly.Count;
                    bool byEqPass = false;
                    bool byHeightPass = false;
                    for (int polyIndex = 0; polyIndex < nPoly; polyIndex++)
                    {
                        Polygon polyv = poly[polyIndex];
                        if (this.FilterPlaneEqFlag && byEqPass == false)
                        {
                            bool intersection = this.FilterPlaneEq.IntersectsPolygon(polyv, this.EpsilonSamePoint);
                            if (intersection)
                            {
                                byEqPass = true;
                            }
                        }
                        if (this.FilterHeightFlag && byHeightPass == false)
                        {
                            double minHeight = polyv.GetMinZ();
                            double maxHeight = polyv.GetMaxZ();
                            bool fit = ExteriorSurface.AnyOverlap(this.FilterHeightMinZ, this.FilterHeightZMax,
                                minHeight, maxHeight, this.EpsilonSamePoint);
                            if (fit)
                            {
                                byHeightPass = true;
                            }
                        }
                    }
                    if (this.FilterPlaneEqFlag && !byEqPass)
                    {
                        madeChanges = true;
                        continue;
                    }
                    if (this.FilterHeightFlag && !byHeightPass)
                    {
                        madeChanges = true;
                        continue;
                    }
                    keepers.Add(testRec);
                }
                if (madeChanges)
                {
                    planeRec.Clear();
                    planeRec.AddRange(keepers);
                }
            }

            /// <summary>
            /// Prunes line records in place. It removes records with a missing edge and, with a
            /// filter plane, lines that never cross it and whose P0 is farther than
            /// EpsilonSnappingDistance from it. With the height filter, lines outside the band go.
            /// It also removes lines parallel and close to any FilterLinesNearThese segment, and
            /// lines shorter than EpsilonSamePoint after optional flattening.
            /// </summary>
            private void Filter(LineRecords lineRecs)
            {
                if (lineRecs == null || !lineRecs.Any())
                    return;
                if (this.FilterPlaneEqFlag)
                    this.FilterPlaneEqFlag = this.FilterPlaneEq.IsValid;
                int lineRecCount = lineRecs.Count;
                LineRecords keepers = new LineRecords(lineRecCount);
                double epsSamePointSq = EpsilonSamePoint * EpsilonSamePoint;
                bool madeChanges = false;
                for (int i = 0; i < lineRecCount; i++)
                {
                    LineRecord lineTest = lineRecs[i];
                    LineSeg line = lineTest.Edge;
                    if (line == null)
                    {
                        madeChanges = true;
                        continue;
                    }
                    PointD p0 = line.P0;
                    PointD p1 = line.P1;
                    if (this.FilterPlaneEqFlag)
                    {
                        PointD v = PointD.NormalizedVector(p0, p1);
                        bool intersection = this.FilterPlaneEq.LineIntersect(v, p0, out double intersectionT);
                        if (intersection == false)
                        {
                            double distPoint = this.FilterPlaneEq.Distance(p0);
                            if (distPoint > this.EpsilonSnappingDistance)
                            {
                                madeChanges = true;
                                continue;
                            }
                        }
                    }
                    if (this.FilterHeightFlag)
                    {
                        bool fitsInFilter = ExteriorSurface.AnyOverlap(this.FilterHeightMinZ, this.FilterHeightZMax,
                            line.MinZ, line.MaxZ, this.EpsilonSamePoint);
                        if (fitsInFilter == false)
                        {
                            madeChanges = true;
                            continue;
                        }
                    }
                    if ((this.FilterLinesNearThese != null) && this.FilterLinesNearThese.Any())
                    {
                        double compareLineLengthSq = line.GetLengthSquared();
                        int compareCount = this.FilterLinesNearThese.Count;
                        bool completelyOk = false;
                        for (int j = 0; j < compareCount; j++)
                        {
                            LineSeg currentLineFilter = this.FilterLinesNearThese[j];
                            bool nearToCurrentLine = ExteriorSurface.AreParallelAndClose(currentLineFilter, p0, p1, compareLineLengthSq, 0.001, this.EpsilonSnappingDistance, false);
                            if (nearToCurrentLine)
                            {
                                completelyOk = true;
                                break;
                            }
                        }
                        // A match with any filter segment removes the line.
                        if (completelyOk)
                        {
                            madeChanges = true;
                            continue;
                        }
                    }
                    // Flattening changes the record itself and happens before the length test, so
                    // lines that become tiny in XY, such as vertical ones, are removed.
                    if (this.FilterOutZData)
                        lineTest.Edge = lineTest.Edge.ProjectXY();
                    double lineLengthSquared = lineTest.Edge.GetLengthSquared();
                    bool tiny = lineLengthSquared < epsSamePointSq;
                    if (tiny)
                    {
                        madeChanges = true;
                        continue;
                    }
                    keepers.Add(lineTest);
                }
                if (madeChanges)
                {
                    lineRecs.Clear();
                    lineRecs.AddRange(keepers);
                }
            }
        }
        /// <summary>
        /// Marker for a snapped vertex: a diamond of size 508.0 around SnapPoint, drawn green only
        /// while HasSnapped is set.
        /// </summary>
        [Serializable]
        public class VertexSnapFeedBack
        {
            public PointD SnapPoint;
            public bool HasSnapped;
            public Polygon RenderShape;
            public void Display(DisplayParams dp)
            {
                if (!HasSnapped)
                    return;
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                RenderFillType renderType;
                // Camera views set the fill colour and draw an outline; other views set the pen
                // colour and draw a filled polygon.
                if (dp.view.Type == View.ViewType.Camera)
                {
                    dp.engine.SetFillColor(SysCore.STDCOLOR_GREEN);
                    renderType = RenderFillType.RFT_OUTLINE;
                }
                else
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_GREEN);
                    renderType = RenderFillType.RFT_FILL;
                }
                PointD normal = new PointD(0, 0, 1);
                dp.engine.Polygon(RenderShape, normal, renderType);
            }
            /// <summary>
            /// Uses the surface's maximum height when a surface is given, otherwise keeps the
            /// point's Z.
            /// </summary>
            public void SetSnap(bool snapped, PointD pt, ExteriorSurface extSurface)
            {
                double toHeight;
                if (extSurface != null)
                    toHeight = extSurface.GetMaxHeight();
                else
                    toHeight = pt.Z;
                SetSnap(snapped, pt, toHeight);
            }
            /// <summary>
            /// An unsnapped call clears HasSnapped but leaves the last point and shape in place.
            /// </summary>
            public void SetSnap(bool snapped, PointD pt, double toHeight)
            {
                this.HasSnapped = snapped;
                if (!snapped)
                    return;
                pt = pt.SetZ(toHeight);
                this.SetSnapPoint(pt);
            }
            public void SetSnapPoint(PointD pt)
            {
                SnapPoint = pt;
                RenderShape = Polygon.BuildCenteredDiamond(SnapPoint, 508.0);
            }
            /// <summary>
            /// Marks a snap when pt coincides in XY, within squared distance 1e-06, with an end of
            /// any surface's 2D segment. The marker is then placed at the height SetSnap picks from
            /// extSurface.
            /// </summary>
            public void CheckSnap(ExteriorSurfaces exSurfs, ExteriorSurface extSurface, PointD pt)
            {
                HasSnapped = false;
                int count = exSurfs.Count;
                bool foundSnapPoint = false;
                for (int i = 0; i < count; i++)
                {
                    LineSeg ln = exSurfs[i].Get2DSegment();
                    PointD p0 = ln.P0;
                    PointD p1 = ln.P1;
                    if (pt.DistanceSquared2D(p0).EQ0(1e-06))
                    {
                        foundSnapPoint = true;
                        break;
                    }
                    if (pt.DistanceSquared2D(p1).EQ0(1e-06))
                    {
                        foundSnapPoint = true;
                        break;
                    }
                }
                SetSnap(foundSnapPoint, pt, extSurface);
            }
        }
    }
}
