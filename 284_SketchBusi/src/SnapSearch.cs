/*
 * Searches collections of snap records for the closest match to a polygon, a point or a line
 * segment. Each Find variant walks its record list once and keeps the single closest candidate
 * whose squared distance is within the squared epsilon, then packs it into a NearestBase-derived
 * result. Distances are compared squared throughout, so the caller's linear epsilon is squared
 * once up front. Results flag success with FoundAtLeastOneNear. The GetNearistValidCanidate
 * overloads merge two results from separate searches: they prefer whichever one found something
 * and, when both did, the one with the smaller NearDistanceSq. Every method is static and no state
 * is shared between calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sketch.Sys;
using Core.Sys;
using Sketch.Interface;

namespace Sketch.Busi
              {
              public class SnapSearch
                 {
                 /// <summary>
                 /// Common result shape, where NearDistanceSq is a squared distance. Only some
                 /// searches fill CorrectionVector or FinalPoint, so callers must know which method
                 /// produced the result.
                 /// </summary>
                 public class NearestBase
                    {
                    public bool     FoundAtLeastOneNear;
                    public double   NearDistanceSq;
                    public PointD   CorrectionVector;
                    public PointD   FinalPoint;
                    public double   Epsilon;
                    }

                 //----

                 public class NearestPlane : NearestBase
                    {
                    public SnapPlaneRecord Canidate;
                    }

                 //----

                 public class NearestLine : NearestBase
                    {
                    public SnapLineRecord Canidate;
                    }

                 public class NearestLines : List<NearestLine>
                    {
                    }

                 //----

                 public class NearestLinesFromParallel : NearestBase
                    {
                    public SnapLineRecord Canidate;
                    }

                 //----

                 public class NearestPoint : NearestBase
                    {
                    public SnapPointRecordSpot Canidate;
                    }

                 //----

                 public static NearestPlane Find(SnapPlaneRecords recordsToSearch, Polygon polyToMatch, double distanceEpsilon)
                    {
                    // NearDistanceSq starts at double.MaxValue so that the first qualifying record
                    // always wins the comparison. This search never sets FinalPoint.
                    NearestPlane  nearRet = new NearestPlane { Epsilon = distanceEpsilon, NearDistanceSq = double.MaxValue, FoundAtLeastOneNear = false };
                    double        epsilonSq = nearRet.Epsilon * nearRet.Epsilon;

                    for (int i = 0; i < recordsToSearch.Count; i++)
                       {
                       // Only the first side of each polygon (GetSide(0)) takes part in the match.
                       Polygon  polyA = polyToMatch;
                       LineSeg  edgeA = polyA.GetSide(0);

                       SnapPlaneRecord planeRecord = recordsToSearch[i];

                       Polygon  polyB = planeRecord.Poly;
                       LineSeg  edgeB = polyB.GetSide(0);

                       PointD ptA0 = edgeA.GetPoint(0);
                       PointD ptA1 = edgeA.GetPoint(1);

                       // Both endpoints of edge A are projected onto edge B's parameter in XY,
                       // where 0 is B's start and 1 is its end.
                       double aOnB0 = edgeB.SnapTXY(ptA0);
                       double aOnB1 = edgeB.SnapTXY(ptA1);

                       bool A0_In = aOnB0.GE(0) && aOnB0.LE(1);
                       bool A1_In = aOnB1.GE(0) && aOnB1.LE(1);
                       // Overlap means an A endpoint falls within B's span, or A straddles B
                       // entirely. For example, aOnB0 = 1.4 and aOnB1 = -0.2 put neither endpoint
                       // inside, but the straddle still triggers overlap.
                       bool overlapTriggered = A0_In || A1_In || (aOnB0.GT(1) && aOnB1.LT(0))
                                                              || (aOnB1.GT(1) && aOnB0.LT(0));
                       if (overlapTriggered)
                          {
                          PointD closestPtOnB;
                          closestPtOnB = edgeB.GetPointByT(aOnB0);
                          // The correction runs from the point on B at A's start parameter to A's
                          // start, flattened to XY, so it points from B toward A.
                          PointD correctVec = ptA0.Subtract(closestPtOnB).ProjectXY();
                          double distSq = correctVec.MagnitudeSquaredXY;
                          // The record must be strictly within epsilon and strictly closer than
                          // the best so far, so on ties the earlier record is kept.
                          if (distSq.LT(epsilonSq) && distSq.LT(nearRet.NearDistanceSq))
                             {
                             nearRet.NearDistanceSq  = distSq; 
                             nearRet.CorrectionVector   = correctVec;
                             nearRet.FoundAtLeastOneNear = true;
                             nearRet.Canidate = planeRecord;
                             }
                          }
                       }
                    return nearRet;
                    }

                 //----

                 public static NearestLine Find(SnapLineRecords recordsToSearch, PointD pointToMatch, double distanceEpsilon, bool mustBeOnLine)
                    {
                    // These locals collect the best match, and a result object is built only after
                    // the loop ends.
                    double            nearDistSq = double.MaxValue;
                    PointD            correctVec = default(PointD);
                    PointD            snapPt = default(PointD);
                    SnapLineRecord    nearRec = null; ;
                    double            epsilonSq = distanceEpsilon * distanceEpsilon;
                    for (int i = 0; i < recordsToSearch.Count; i++)
                       {
                       SnapLineRecord    lineRec = recordsToSearch[i];
                       LineSeg           edge = lineRec.Edge;
                       if (edge == null)
                          continue;
                       PointD startPt = edge.GetPoint(0);
                       PointD endPt = edge.GetPoint(1);
                       // t is pointToMatch's parameter along the edge. With mustBeOnLine, records
                       // whose t falls outside the segment are dropped.
                       double t = edge.SnapT(pointToMatch);
                       if (mustBeOnLine)
                          {
                          double lenSq = edge.GetLengthSquared();
                          if (lenSq == 0)
                             continue;
                          // This value is epsilon divided by the edge length, the epsilon as a
                          // fraction of the segment; with epsilon 2 and length 10 it is 0.2. It is
                          // the second argument when t is compared with 0 and 1. Zero-length edges
                          // are skipped just above, so this never divides by zero.
                          double ratioSq = Math.Sqrt(epsilonSq / lenSq);
                          if (t.LT(0,ratioSq) || t.GT(1,ratioSq))
                             continue;
                          }

                       PointD closestPt;
                       closestPt = edge.GetPointByT(t);
                       double distSq = closestPt.DistanceSquared(pointToMatch);
                       // A record is skipped if it lies beyond epsilon or is not strictly nearer
                       // than the stored best. The stored best may be an endpoint distance set
                       // below rather than the perpendicular distance.
                       if (epsilonSq < distSq || !distSq.LT(nearDistSq))
                          continue;

                       nearRec = lineRec;

                       // Endpoints take precedence over the closest point on the edge. The first
                       // flag tests closeness to startPt and the second to endPt, each against the
                       // squared epsilon.
                       double startSq = pointToMatch.DistanceSquared(startPt);
                       bool endIsNear = startSq.LE(epsilonSq);
                       double endSq = pointToMatch.DistanceSquared(endPt);
                       bool startIsNear = endSq.LE(epsilonSq);
                       // When both endpoints are within epsilon, the snap goes to the nearer one,
                       // and equal distances go to the end point.
                       if (endIsNear && startIsNear)
                          {
                          if (startSq.LT(endSq))
                             {
                             nearDistSq = startSq;
                             correctVec = (startPt.Subtract(pointToMatch));
                             snapPt = startPt;
                             }
                          else
                             {
                             nearDistSq = endSq;
                             correctVec = (endPt.Subtract(pointToMatch));
                             snapPt = endPt;
                             }
                          }
                       else if (endIsNear)
                          {
                          nearDistSq = startSq;
                          correctVec = (startPt.Subtract(pointToMatch));
                          snapPt = startPt;
                          }
                       else if (startIsNear)
                          {
                          nearDistSq = endSq;
                          correctVec = (endPt.Subtract(pointToMatch));
                          snapPt = endPt;
                          }
                       else
                          {
                          // Neither endpoint is close, so the snap goes to the closest point on
                          // the edge itself.
                          nearDistSq = distSq;
                          correctVec = (closestPt.Subtract(pointToMatch));
                          snapPt = closestPt;
                          }
                       }

                    // A miss returns a default NearestLine whose NearDistanceSq is 0 rather than
                    // MaxValue, so FoundAtLeastOneNear must be checked before comparing distances.
                    // CorrectionVector points from pointToMatch to the snap point.
                    return nearRec != null ? new NearestLine { Epsilon = distanceEpsilon, Canidate = nearRec, FoundAtLeastOneNear = true, CorrectionVector = correctVec, FinalPoint=snapPt, NearDistanceSq = nearDistSq } : new NearestLine();
                    }

                 //----

                 public static NearestLine Find(SnapLineRecords recordsToSearch, LineSeg lineToMatch, double distanceEpsilon, bool mustBeOnLine)
                    {
                    double            nearDistSq = double.MaxValue;
                    PointD            correctVec = default(PointD);
                    SnapLineRecord    nearRec = null; ;
                    double            epsilonSq = distanceEpsilon * distanceEpsilon;

                    for (int i = 0; i < recordsToSearch.Count; i++)
                       {
                       SnapLineRecord lineRec = recordsToSearch[i];
                       LineSeg        edge = lineRec.Edge;
                       if (edge == null)
                          continue;

                       PointD  isectSpot;
                       // Records whose edge does not intersect lineToMatch are skipped. The
                       // intersection is then mapped back onto both segments.
                       if (!edge.Intersects(lineToMatch, out isectSpot, false))
                          continue;


                       double t = edge.SnapT(isectSpot);
                       double len = edge.GetLengthSquared();


                       if (len.EQ(0))
                          continue;


                       PointD closestInSpot;
                       closestInSpot = edge.GetPointByT(t);
               
                       // The intersection's parameter on each segment gives a point on each
                       // segment, and their squared separation is the distance tested against
                       // epsilon.
                       double t2 = lineToMatch.SnapT(isectSpot);
                       PointD closestMatchSpot;
                       closestMatchSpot = lineToMatch.GetPointByT(t2);

                       double distSq = closestInSpot.DistanceSquared(closestMatchSpot);
                       if (distSq.GE(epsilonSq))
                          continue;

                       // This is the same epsilon-to-length fraction as in the point search. With
                       // mustBeOnLine, the intersection must lie within the edge, extended by that
                       // fraction at each end.
                       double ratio = Math.Sqrt(epsilonSq/len);
                       if (mustBeOnLine &&(t.LT(0,ratio) || t.GT(1, ratio)))
                         continue;

                       if (distSq.LT(nearDistSq))
                          {
                          // get the nearest point
                          PointD inPrev, inNext;
                          inPrev = edge.P0; inNext = edge.P1;
                          // An intersection within the fraction of either end of the edge snaps to
                          // that endpoint. The correction then runs from the point on lineToMatch
                          // to the endpoint, and the stored distance runs from the in-edge point
                          // to the endpoint.
                          if(t.EQ(0, ratio))
                             {
                             nearDistSq  = closestInSpot.DistanceSquared(inPrev);
                             correctVec   = (inPrev.Subtract(closestMatchSpot));
                             }
                          else if (t.EQ(1, ratio))
                             {
                             nearDistSq  = closestInSpot.DistanceSquared(inNext);
                             correctVec   = (inNext.Subtract(closestMatchSpot));
                             }
                          else
                             {
                             nearDistSq = distSq; 
                             correctVec = (closestInSpot.Subtract(closestMatchSpot));
                             }
                          nearRec         = lineRec;
                          }
                       }

                    // FinalPoint is not set here, so callers get only the correction vector. A
                    // miss again returns a default NearestLine with NearDistanceSq 0.
                    return nearRec != null ? new NearestLine { Epsilon = distanceEpsilon, Canidate = nearRec, FoundAtLeastOneNear = true, CorrectionVector = correctVec, NearDistanceSq = nearDistSq } : new NearestLine();
                    }

                 //----

                 public static NearestLine FindPointAndPerserveAngle(SnapLineRecords recordsToSearch, LineSeg lineToMatch, int leadPointIndex, bool is3D, double distanceEpsilon)
                    {
                    double            nearDistSq = double.MaxValue;
                    PointD            correctVec = default(PointD);
                    SnapLineRecord    nearRec = null; ;
                    double epsilonSq = distanceEpsilon * distanceEpsilon;
                    for (int i = 0; i < recordsToSearch.Count; i++)
                       {
                       SnapLineRecord lineRec = recordsToSearch[i];
                       LineSeg       edge = lineRec.Edge;
                       // In 2D mode the edge is flattened to XY before intersecting.
                       if (!is3D)
                          edge = edge.ProjectXY();
                       if (edge == null)
                          continue;

                       PointD  isectSpot;
                       if (!lineToMatch.Intersects(edge, out isectSpot, false))
                          continue;

                       double t = edge.SnapT(isectSpot);
                       // Only intersections that lie on the edge itself count.
                       if (t.GT(1) || t.LT(0))
                          continue;

                       // leadPointIndex picks which endpoint of lineToMatch is being snapped. The
                       // intersection must lie within epsilon of that endpoint.
                       PointD curPt = lineToMatch.GetPoint(leadPointIndex);
                       double distSq = isectSpot.DistanceSquared(curPt);
                       if (distSq.GT(epsilonSq))
                          continue;

                       if (distSq.LT(nearDistSq))
                          {
                          nearRec = lineRec;
                          nearDistSq = distSq; 
                          // The intersection point itself is kept, not a difference. It is
                          // returned as FinalPoint, and CorrectionVector stays at its default.
                          correctVec = isectSpot;
                          }
                       }

                    return nearRec != null ? new NearestLine { Epsilon = distanceEpsilon, Canidate = nearRec, FoundAtLeastOneNear = true, FinalPoint = correctVec, NearDistanceSq = nearDistSq } : new NearestLine();
                    }

                 //----

                 /// <summary>
                 /// Find the closest point to pointToMatch on the recordsToSearch
                 /// </summary>
                 /// <param name="recordsToSearch"></param>
                 /// <param name="pointToMatch"></param>
                 /// <param name="distanceEpsilon"></param>
                 /// <returns></returns>
                 public static NearestPoint FindByPoint(SnapPointRecords  recordsToSearch, PointD pointToMatch, double distanceEpsilon)
                    {
                    NearestPoint      nearRet = new NearestPoint { Epsilon = distanceEpsilon, NearDistanceSq = double.MaxValue, FoundAtLeastOneNear = false };
                    // Null or empty input returns the not-found result, with NearDistanceSq at
                    // MaxValue.
                    if (recordsToSearch == null || !recordsToSearch.Any())
                       return nearRet;

                    double            nearDistSq = double.MaxValue;
                    PointD            correctVec = default(PointD);
                    // The parameter is squared in place, and from here on it holds the squared
                    // tolerance.
                    distanceEpsilon *= distanceEpsilon;
                    bool              foundAtLeastOne = false;
                    SnapPointRecordSpot nearest = null;
                    int               total = recordsToSearch.Count;
                    for (int i=0; i<total; i++)
                       {
                       SnapPointRecordSpot   pointRecSpot = recordsToSearch[i];
                       double      distSq = pointRecSpot.Point.DistanceSquared(pointToMatch);
                       if (distSq.LE(distanceEpsilon))
                          {
                          // Equal distances do not replace the current best, so the first record
                          // found at a given distance wins.
                          if (distSq >= nearDistSq)
                             continue;
                          nearDistSq = distSq;
                          correctVec = pointRecSpot.Point;
                          foundAtLeastOne = true;
                          nearest = pointRecSpot;
                          }
                       }
                    if (foundAtLeastOne)
                       {
                       nearRet.NearDistanceSq = nearDistSq; 
                       // The correction is computed once, after the loop, as the record's point
                       // minus pointToMatch.
                       nearRet.CorrectionVector = correctVec.Subtract(pointToMatch);
                       nearRet.FoundAtLeastOneNear = true;
                       nearRet.Canidate = nearest;
                       }
                    return nearRet;
                    }

                 //----

                 /// <summary>
                 /// Find the closest edge among a set of parallel lines. Test the passed edge against the a -> b bounding edges of the parallel lines
                 /// </summary>
                 /// <param name="parallelLineRecords"></param>
                 /// <param name="lineSeg"></param>
                 /// <param name="epsilon"></param>
                 /// <returns></returns>
                 public static NearestLinesFromParallel FindFromParallel(SnapLineRecords parallelLineRecords, LineSeg lineSeg, double epsilon)
                    {
                    // Only the start point of lineSeg drives the distance; its end point is used
                    // just in the overlap test.
                    var         retVal = new NearestLinesFromParallel { Canidate=null, NearDistanceSq = double.MaxValue, CorrectionVector = default(PointD), FoundAtLeastOneNear = false, Epsilon=epsilon };
                    var         records = parallelLineRecords;
                    var         startPt = lineSeg.GetPoint(0);
                    var         endPt = lineSeg.GetPoint(1);

                    double      tolerance = epsilon * epsilon;

                    int         total = records.Count;
                    for (int i = 0; i < total; i++)
                       {
                       var     record = records[i];
                       var     edgeB = record.Edge; 

                       double  aOnBStart = edgeB.SnapT(startPt);
                       double  aOnBEnd = edgeB.SnapT(endPt);
                       // The parameters of both endpoints on edgeB go to LineSeg.Overlap, which
                       // decides whether the spans overlap.
                       bool    overlaps = LineSeg.Overlap(aOnBStart, aOnBEnd);
                       if (overlaps)
                          {
                          PointD  edgePt;
                          edgePt = edgeB.GetPointByT(aOnBStart);
                          // The correction runs from edgeB's point at the start parameter to
                          // startPt, and it uses the full squared magnitude rather than the
                          // XY-only one.
                          PointD  correction = startPt.Subtract(edgePt);
                          double  distSq     = correction.MagnitudeSquared;
                          // A distance exactly equal to the squared epsilon is accepted here,
                          // unlike the plane search, which needs it strictly smaller.
                          if (!distSq.GT(tolerance) && distSq.LT(retVal.NearDistanceSq))
                             {
                             retVal.Canidate = record;
                             retVal.NearDistanceSq = distSq;
                             retVal.CorrectionVector = correction;
                             retVal.FoundAtLeastOneNear = true;
                             }
                          }
                       }
                    return retVal;
                    }

                 //----

                 public static NearestLinesFromParallel NearestReturn(NearestLinesFromParallel recordA, NearestLinesFromParallel recordB)
                    {
                    // Ties return recordB. This compares distances only, so both records should
                    // have found something; GetNearistValidCanidate checks that first.
                    return recordA.NearDistanceSq < recordB.NearDistanceSq ? recordA : recordB;
                    }

                 //----

                 public static bool GetNearistValidCanidate(NearestLinesFromParallel recordA, NearestLinesFromParallel recordB, out NearestLinesFromParallel who)
                    {
                    // Returns false with who set to null only when neither record found a match.
                    // If just one did, that one is returned whatever its distance.
                    if (recordA.FoundAtLeastOneNear)
                       who = recordB.FoundAtLeastOneNear ? NearestReturn(recordA, recordB) : recordA;
                    else if (recordB.FoundAtLeastOneNear)
                       who = recordB;
                    else
                       {
                       who = null;
                       return false;
                       }
                    return true;
                    }

                 //----

                 public static NearestPoint NearestReturn(NearestPoint recordA, NearestPoint recordB)
                    {
                    // Ties return recordB, as in the parallel-line overload.
                    return recordA.NearDistanceSq < recordB.NearDistanceSq ? recordA : recordB;
                    }

                 //----

                 public static bool GetNearistValidCanidate(NearestPoint recordA, NearestPoint recordB, out NearestPoint who)
                    {
                    // Uses the same selection rule as the parallel-line overload, applied to point
                    // results.
                    if (recordA.FoundAtLeastOneNear)
                       who = recordB.FoundAtLeastOneNear ? NearestReturn(recordA, recordB) : recordA;
                    else if (recordB.FoundAtLeastOneNear)
                       who = recordB;
                    else
                       {
                       who = null;
                       return false;
                       }
                    return true;
                    }
                 }
              }
