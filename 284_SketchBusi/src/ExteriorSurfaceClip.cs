/*
 * Cuts a vertical four-corner exterior surface against the roofs of a document and produces a top
 * outline, a bottom outline and a final polygon. ClippableCollector reads the document's roofs
 * once and keeps those whose bounds meet the quad. ClippingRecords.AddIntersections turns each
 * roof face's crossing with the quad's plane into ClippingRecord segments, each carrying a t range
 * along quad side 0. ClipVerticalPoly takes the records placed in ClipLines, trims them to the
 * quad, cuts partial overlaps so that overlapping parts share one range, and stacks them by height
 * in OverLappingClippingRecords. It then drops tiny pieces and gaps and picks the highest and
 * lowest line for each range. FinalClippingRecords fills the gaps at the quad's top or base height
 * and chains the points that ManualEditPolygon turns into FinalPoly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Holds the inputs and outputs of one clip. Set ClipLines, ExtentsPolyToTrim,
    /// SamePointEpsilon, SmallestSegmentAllowed and the trim flags, then call ClipVerticalPolySafe
    /// and read FinalPoly, TopGeomD and BottomGeomD.
    /// </summary>
    public class ExteriorSurfaceClip
    {

        /// <summary>
        /// Caches the document's roof lists after the first CollectIfNecessary, so one instance can
        /// serve many surfaces. The lists are public fields and stay null until collection runs.
        /// </summary>
        public class ClippableCollector
        {
            public bool HasBeenCollected
            {
                get
                {
                    return _hasBeenCollected;
                }
            }

            /// <summary>
            /// Settings shared by every AddIntersections overload: the quad's plane, the side its t
            /// values are measured along, and two distances in model units.
            /// </summary>
            public class ClipableParameters
            {

                /// <summary>
                /// Plane of the extents quad; each roof face plane is intersected with it.
                /// </summary>
                public PlaneEq plane;
                /// <summary>
                /// Side 0 of the quad. The t values of records are parameters along it as given by
                /// SnapT, so records from different roofs can be compared on one axis.
                /// </summary>
                public LineSeg baselineX;
                /// <summary>
                /// Gap below which pieces of one face are merged by
                /// CoalesceLinesFromSamePlaneIntersection; it is also passed as the gap limit to
                /// EnforceOverlappingEndpoints.
                /// </summary>
                public double minSegmentLength;
                /// <summary>
                /// Distance under which crossing points count as the same point and snap to polygon
                /// corners in GetLineIntersections.
                /// </summary>
                public double samePointEpsilon;
                /// <summary>
                /// When false, crossings are cut back to the roof's own outline or overhang
                /// polygon, or the understructure polygon is used; when true, the full face
                /// polygons are used.
                /// </summary>
                public bool clipOverhangs = false;

                /// <summary>
                /// The AddIntersections overloads return without adding anything when this is
                /// false.
                /// </summary>
                public bool IsValid()
                {
                    return (plane.IsValid && !ReferenceEquals(baselineX, null));
                }
            }

            /// <summary>
            /// Does not read the document; the roof lists are filled lazily by CollectIfNecessary.
            /// </summary>
            public ClippableCollector(Document doc)
            {
                _hasBeenCollected = false;
                _document = doc;
            }

            /// <summary>
            /// Fills Roofs, RoofWireFrameList and RoofWireFrame2List from the document on the first
            /// call only. Later calls return at once, so roofs added to the document afterwards are
            /// not seen by this instance.
            /// </summary>
            public void CollectIfNecessary()
            {
                if (_hasBeenCollected)
                    return;

                // The flag is set before the document is queried, so if GetAllRoofTypes throws,
                // later calls will not retry.
                _hasBeenCollected = true;
                // retrieve all stuff
                _document.GetAllRoofTypes(out Roofs, out RoofWireFrameList, out RoofWireFrame2List);

            }



            /// <summary>
            /// Returns false with an empty record list when the polygon fails the vertical quad
            /// test at 1E-3. Otherwise it gathers the roofs, keeps those whose bounding cubes meet
            /// the quad's cube, and appends their crossings in the order standard roofs, wire
            /// frames, second wire frames. The result is true even when no roof crosses the quad.
            /// </summary>
            public bool GetIntersectingRoofs(Polygon extentsPolyToTrim, out ClippingRecords lineIntersections, bool clipOverhangs)
            {
                // Created before validation so that the out value is a usable empty list on the
                // false path.
                lineIntersections = new ClippingRecords();
                if (!Polygon.IsValidVerticalQuad(extentsPolyToTrim, 1E-3)) // this is actually a comparison check of all 'valid segments' of improper triangular shapes too
                {
                    return false;
                }

                // Must run before the lists below are read, because they are null until collected.
                CollectIfNecessary();

                // Side 0 defines the t axis and, through the plane, the cut itself. The distances
                // 127 and 3 are fixed here and are not taken from the caller.
                ClipableParameters parameters = new ClippableCollector.ClipableParameters
                {
                    plane = extentsPolyToTrim.CalcPlaneEquation(),       // baseX is always side 0 of the extentsPolyToTrim
                    baselineX = extentsPolyToTrim.GetSide(0),
                    clipOverhangs = clipOverhangs,
                    minSegmentLength = 127,
                    samePointEpsilon = 3      // units.  Probably was closer to .001, but then again this enables internal lower tolerance approaches to be safer from computation errors
                };

                // surface3Ds
                IEnumerable<StdRoof2> foundSurfaces = GetIntersectingRoofs<StdRoof2>(Roofs, extentsPolyToTrim);
                // Each AddIntersections call appends after the records already added, so the three
                // roof kinds end up mixed, with no overall sort by t.
                lineIntersections.AddIntersections(foundSurfaces, parameters);


                IEnumerable<RoofWireFrame> foundWireFrames = GetIntersectingRoofs<RoofWireFrame>(RoofWireFrameList, extentsPolyToTrim);
                lineIntersections.AddIntersections(foundWireFrames, parameters);

                IEnumerable<RoofWireFrame2> foundWireFrame2s = GetIntersectingRoofs<RoofWireFrame2>(RoofWireFrame2List, extentsPolyToTrim);
                // ToList is needed because this overload takes a List rather than an IEnumerable.
                lineIntersections.AddIntersections(foundWireFrame2s.ToList(), parameters);

                return true;
            }

            /// <summary>
            /// The filter receives only the quad's bounding cube, so it is a coarse box test; the
            /// exact crossing of each face is found later in GetLineIntersections. The Cast lets
            /// FindIntersectingObjects take any Base-derived roof list.
            /// </summary>
            public static IEnumerable<T> GetIntersectingRoofs<T>(List<T> allRoofs, Polygon poly) where T : Base
            {
                BoundingCube cube = poly.GetBoundingCube();
                return Dimensioned.FindIntersectingObjects<T>(allRoofs.Cast<Base>().ToList(), cube);
            }

            private bool _hasBeenCollected;
            private readonly Document _document;
            /// <summary>
            /// Filled by CollectIfNecessary; null until then.
            /// </summary>
            public StdRoof2s Roofs;
            public RoofWireFrames RoofWireFrameList;
            public List<RoofWireFrame2> RoofWireFrame2List;
        }

        /// <summary>
        /// One segment where a roof face meets the quad plane, with the roof it came from and the t
        /// range it covers along quad side 0. The t-taking constructor keeps SurfacePolyPt0T at or
        /// below SurfacePolyPt1T.
        /// </summary>
        public class ClippingRecord
        {

            public Base ParentObject;

            public LineSeg Line;

            /// <summary>
            /// Set by DetermineClippingUpAndDown or SetClippingTo. It is carried into
            /// LineClipRecord.ClipDirectionUp, where true sends the line to the top half in
            /// GetUpDownStackSplit.
            /// </summary>
            public bool ClipUp; // clipping direction

            /// <summary>
            /// Both values are parameters along quad side 0, not along Line itself; SplitAtTval
            /// maps between the two linearly.
            /// </summary>
            public double SurfacePolyPt0T; // t vals of matching parent polygons
            public double SurfacePolyPt1T;

            /// <summary>
            /// Leaves both t values at 0 and ClipUp false; SplitAtTval uses it to build its empty
            /// out value.
            /// </summary>
            public ClippingRecord(LineSeg inline, Base parentObject)
            {
                Line = inline;
                ParentObject = parentObject;
            }

            /// <summary>
            /// Orders the endpoints by t so that callers need not. With t0 0.7 and t1 0.3, the line
            /// runs from pt1 to pt0 and the range becomes 0.3 to 0.7. Equal t values keep the given
            /// order.
            /// </summary>
            public ClippingRecord(PointD pt0, PointD pt1, double t0, double t1, Base parentObject)
            {
                if (t0 <= t1)
                {
                    Line = new LineSeg(pt0, pt1);
                    SurfacePolyPt0T = t0;
                    SurfacePolyPt1T = t1;
                }
                else
                {
                    Line = new LineSeg(pt1, pt0);
                    SurfacePolyPt0T = t1;
                    SurfacePolyPt1T = t0;
                }
                ParentObject = parentObject;
            }

            /// <summary>
            /// Copies the parent and ClipUp but not the t range, which is set to an inverted
            /// extreme pair with T0 far above T1. IsValidT rejects such a record because T0 exceeds
            /// 1, and SplitAtTval refuses to split it.
            /// </summary>
            public ClippingRecord(ClippingRecord clip, LineSeg alternateLine)
            {
                ParentObject = clip.ParentObject;
                Line = alternateLine;
                ClipUp = clip.ClipUp;
                SurfacePolyPt0T = Double.MaxValue;
                SurfacePolyPt1T = Double.MinValue;
            }

            /// <summary>
            /// Shares the same Line and ParentObject instances with the source; DeepCopy relies on
            /// this constructor.
            /// </summary>
            public ClippingRecord(ClippingRecord clip)
            {
                ParentObject = clip.ParentObject;
                Line = clip.Line;
                ClipUp = clip.ClipUp;
                SurfacePolyPt0T = clip.SurfacePolyPt0T;
                SurfacePolyPt1T = clip.SurfacePolyPt1T;

            }

            /// <summary>
            /// Returns false when either t value lies outside 0..1. The two comparisons that follow
            /// pass smallestSegmentAllowed to SktMathExt as the tolerance.
            /// </summary>
            public bool IsValidT(double smallestSegmentAllowed)
            {
                if (SurfacePolyPt0T < 0)
                    return false;

                if (SurfacePolyPt0T > 1)
                    return false;

                if (SurfacePolyPt1T < 0)
                    return false;

                if (SurfacePolyPt1T > 1)
                    return false;

                if (SktMathExt.GT(SurfacePolyPt0T, SurfacePolyPt0T, smallestSegmentAllowed))
                    return false;

                if (SktMathExt.LT(SurfacePolyPt0T, SurfacePolyPt1T, smallestSegmentAllowed))
                    return false;

                return true;
            }

            /// <summary>
            /// Splits only when tVal lies strictly inside the record's t range by SktMathExt's
            /// default tolerance. On false, the record is unchanged and newSegment is an empty-line
            /// record that carries this ClipUp.
            /// </summary>
            public bool SplitAtTval(double tVal, bool returnLeftSegment, out ClippingRecord newSegment)
            {
                newSegment = new ClippingRecord(LineSeg.Empty, ParentObject) { ClipUp = ClipUp };
                if (SktMathExt.LE(tVal, SurfacePolyPt0T))
                    return false;

                if (SktMathExt.GE(tVal, SurfacePolyPt1T))
                    return false;

                // split at sourfacept0
                double srcLength = SurfacePolyPt1T - SurfacePolyPt0T;
                // Guards the division below against a zero-length t range.
                if (SktMathExt.EQ0(srcLength))
                    return false;

                // Scales tVal into the record's own range. For example, with a range of 0.2 to 0.6
                // and tVal 0.4, the split point lies at 0.5 along Line, its midpoint.
                double tvalOfSegment = (tVal - SurfacePolyPt0T) / srcLength;
                PointD splitPt = Line.GetPointByT(tvalOfSegment);
                PointD originalPt0 = Line.P0;
                PointD originalPt1 = Line.P1;
                double origt0 = SurfacePolyPt0T;
                double origt1 = SurfacePolyPt1T;

                // With returnLeftSegment true, this record keeps the part above tVal and hands
                // back the part below. With false, it keeps the lower part and hands back the
                // upper part, which is how CutOverlappingSegments uses it.
                if (returnLeftSegment)
                {
                    Line = new LineSeg(splitPt, originalPt1);
                    SurfacePolyPt0T = tVal;
                    SurfacePolyPt1T = origt1;
                    newSegment.SurfacePolyPt0T = origt0;
                    newSegment.SurfacePolyPt1T = tVal;
                    newSegment.Line = new LineSeg(originalPt0, splitPt);
                }
                else
                {
                    Line = new LineSeg(originalPt0, splitPt);
                    SurfacePolyPt0T = origt0;
                    SurfacePolyPt1T = tVal;
                    newSegment.SurfacePolyPt0T = tVal;
                    newSegment.SurfacePolyPt1T = origt1;
                    newSegment.Line = new LineSeg(splitPt, originalPt1);
                }



                return true;
            }

            /// <summary>
            /// Compares only the two endpoint heights, within samePointEpsilon; the XY positions
            /// play no part.
            /// </summary>
            public bool IsFlat(double samePointEpsilon)
            {
                double p0Height = Line.P0.Z;
                double p1Height = Line.P1.Z;
                return SktMathExt.EQ(p0Height, p1Height, samePointEpsilon);
            }

            /// <summary>
            /// Moves both endpoints onto newLine at their snapped parameters, keeps each endpoint's
            /// original height, and makes those parameters the new t range. No reordering is
            /// applied, so SurfacePolyPt0T ends above SurfacePolyPt1T when the line runs against
            /// newLine.
            /// </summary>
            public void UpdateTvaluesToNewLineBounds(LineSeg newLine)
            {
                PointD originalPt0 = Line.P0;
                PointD originalPt1 = Line.P1;
                double snapp0 = newLine.SnapT(originalPt0);
                double snapp1 = newLine.SnapT(originalPt1);
                PointD snappedPt0 = newLine.GetPointByT(snapp0);
                PointD snappedPt1 = newLine.GetPointByT(snapp1);
                // restore z's
                snappedPt0 = snappedPt0.SetZ(originalPt0.Z);
                snappedPt1 = snappedPt1.SetZ(originalPt1.Z);

                Line = new LineSeg(snappedPt0, snappedPt1);

                SurfacePolyPt0T = snapp0;
                SurfacePolyPt1T = snapp1;
            }

            /// <summary>
            /// Orders by SurfacePolyPt0T only, ascending. Records with equal start t compare equal
            /// whatever their end t, and List.Sort does not keep their earlier order.
            /// </summary>
            public static int SortToByTValue(ClippingRecord pObj1, ClippingRecord pObj2)
            {
                if (pObj1.SurfacePolyPt0T < pObj2.SurfacePolyPt0T)
                {
                    return -1;
                }
                else if (pObj1.SurfacePolyPt0T > pObj2.SurfacePolyPt0T)
                {
                    return 1;
                }

                return 0;  // return 0 for equal
            }

            /// <summary>
            /// Replaces the chosen endpoint with the point on this line at the snapped parameter of
            /// pt0, so the line keeps its direction. The t range is left unchanged.
            /// </summary>
            public void ReachToPoint(bool isPt0, PointD pt0)
            {
                double snapt = Line.SnapT(pt0);
                PointD snappest = Line.GetPointByT(snapt);
                if (isPt0)
                {
                    Line = new LineSeg(snappest, Line.P1);
                }
                else
                {
                    Line = new LineSeg(Line.P0, snappest);
                }
                
            }

            /// <summary>
            /// returns true if the squares xy length of the line is greater than the square of the minimum
            /// allowed length (to avoid a sqrt)
            /// </summary>
            /// <param name="minimualSegmentAllowed"></param>
            /// <returns></returns>
            public bool IsOfMinLength2D(double minimualSegmentAllowed)
            {
                // For example, with a minimum of 127 the squared XY length must be at least 16129;
                // height differences do not count.
                double lenSquared = Line.GetLengthSquaredXY();
                return lenSquared >= minimualSegmentAllowed * minimualSegmentAllowed;
            }
        }

        /// <summary>
        /// Holds crossing points sorted by their parameter along a basis line, so that neighbouring
        /// points bound the pieces of a cut through a polygon.
        /// </summary>
        public class PointsOrderedByT
        {
            public class PointAndT
            {
                public PointD Pt;
                /// <summary>
                /// Parameter of Pt along the basis line; it is the sort key.
                /// </summary>
                public double SnapT;

                /// <summary>
                /// Ascending by SnapT; equal values compare equal.
                /// </summary>
                public static int SortToByTValue(PointAndT pObj1, PointAndT pObj2)
                {
                    if (pObj1.SnapT < pObj2.SnapT)
                    {
                        return -1;
                    }
                    else if (pObj1.SnapT > pObj2.SnapT)
                    {
                        return 1;
                    }

                    return 0;  // return 0 for equal
                }
            }


            public List<PointAndT> SortedPoints;

            public PointsOrderedByT()
            {
                SortedPoints = new List<PointAndT>();


            }

            /// <summary>
            /// Each point's parameter is computed once here. Sorting then puts the points in order
            /// along basisX, which is what makes consecutive pairs meaningful in GetLineSegments
            /// and DivideByPolygon.
            /// </summary>
            public PointsOrderedByT(PointDs points, LineSeg basisX)
            {
                int count = points.Count;
                SortedPoints = new List<PointAndT>(count);
                for (int i = 0; i < count; i++)
                {
                    PointAndT sp = new ExteriorSurfaceClip.PointsOrderedByT.PointAndT();
                    sp.Pt = points[i];
                    sp.SnapT = basisX.SnapT(sp.Pt);
                    SortedPoints.Add(sp);
                }

                SortedPoints.Sort(PointAndT.SortToByTValue);
            }

            /// <summary>
            /// Turns n sorted points into n − 1 segments that join neighbours; fewer than two
            /// points give an empty list.
            /// </summary>
            public LineSegs GetLineSegments()
            {
                LineSegs lines = new LineSegs();
                int count = SortedPoints.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    PointD p0 = SortedPoints[i].Pt;
                    PointD p1 = SortedPoints[i + 1].Pt;

                    LineSeg line = new LineSeg(p0, p1);

                    lines.Add(line);
                }

                return lines;
            }

            /// <summary>
            /// Classifies each neighbour segment by whether its midpoint lies inside polygon, so a
            /// segment crossing the outline is placed by its middle alone. Both lists stay empty
            /// when the polygon fails the NullOrEmpty check with 3.
            /// </summary>
            public void DivideByPolygon(Polygon polygon, out LineSegs ptsInside, out LineSegs ptsOutside)
            {
                ptsInside = new LineSegs();
                ptsOutside = new LineSegs();
                if (Polygon.NullOrEmpty(polygon, 3))
                    return;

                int count = SortedPoints.Count;
                for (int i = 0; i < (count - 1); i++)
                {
                    PointAndT p0 = SortedPoints[i];
                    PointAndT p1 = SortedPoints[i + 1];

                    LineSeg line = new LineSeg(p0.Pt, p1.Pt);
                    PointD midpt = line.GetMidPoint();
                    if (polygon.IsPtInside(midpt))
                        ptsInside.Add(line);
                    else
                        ptsOutside.Add(line);
                }
            }

            /// <summary>
            /// Splits the same way as the LineSegs version but builds ClippingRecords owned by
            /// parentObj. Each record's t range comes from the points' SnapT values, put low to
            /// high by the ClippingRecord constructor.
            /// </summary>
            public void DivideByPolygon(Polygon polygon, out ClippingRecords ptsInside, out ClippingRecords ptsOutside, Base parentObj)
            {
                ptsInside = new ClippingRecords();
                ptsOutside = new ClippingRecords();
                if (Polygon.NullOrEmpty(polygon, 3))
                    return;

                int count = SortedPoints.Count;
                for (int i = 0; i < (count - 1); i++)
                {
                    PointAndT xp0 = SortedPoints[i];
                    PointAndT xp1 = SortedPoints[i + 1];

                    PointD midpt = PointD.GetMidPoint(xp0.Pt, xp1.Pt);
                    ClippingRecord line = new ClippingRecord(xp0.Pt, xp1.Pt, xp0.SnapT, xp1.SnapT, parentObj);
                    if (polygon.IsPtInside(midpt))
                        ptsInside.Add(line);
                    else
                        ptsOutside.Add(line);
                }
            }
        }

        /// <summary>
        /// A list of ClippingRecord with the steps that build, merge, trim and clip them. Most
        /// methods change the list or its records in place.
        /// </summary>
        public class ClippingRecords : List<ClippingRecord>
        {

            public ClippingRecords() : base()
            { }

            public ClippingRecords(int capisity) : base(capisity)
            { }

            public ClippingRecords(IEnumerable<ClippingRecord> collection) : base(collection)
            { }

            /// <summary>
            /// Adds the intersections of the roof faces with the clipping plane
            /// </summary>
            /// <param name="roofs"></param>
            /// <param name="parameters"></param>
            public void AddIntersections(IEnumerable<StdRoof2> roofs, ClippableCollector.ClipableParameters parameters)
            {
                // Returns without change when the parameters lack a valid plane or baseline.
                if (!parameters.IsValid())
                    return;

                foreach (var surface in roofs)
                {
                    // A roof whose GetFaces returns null adds nothing.
                    List<Roof2.Face> surfacePolygonFaces = surface.GetFaces();
                    if (surfacePolygonFaces == null)
                        continue;

                    // Gathers the records from every face of one roof, so that endpoints between
                    // faces can be joined before they enter this list.
                    ClippingRecords linesAll = new ClippingRecords();

                    foreach (Roof2.Face face in surfacePolygonFaces)
                    {
                        List<Roof2.SubFace> facePolys = face.GetSubfaces();
                        if (facePolys == null)
                            continue;

                        int facePolyCount = facePolys.Count;
                        if (facePolyCount == 0)
                            continue;

                        // The plane of the first subface is used for every subface of the face, so
                        // the face is treated as planar. A face whose first subface has no valid
                        // plane is skipped whole.
                        PlaneEq surfacePolyPlane = facePolys[0].poly.CalcPlaneEquation();
                        if (!surfacePolyPlane.IsValid)
                            continue;

                        ClippingRecords linesOne = new ClippingRecords();
                        for (int i = 0; i < facePolyCount; i++)
                        {
                            Polygon facePoly = facePolys[i].poly;
                            if (facePoly == null)
                                continue;

                            // Each subface is cut separately, and the pieces are merged below so
                            // that a face split into subfaces can give continuous lines.
                            ClippingRecords lines = GetLineIntersections(parameters.plane, facePoly, surfacePolyPlane, parameters.baselineX, surface, parameters.samePointEpsilon);
                            if (lines.Any())
                                linesOne.AddRange(lines);
                        }

                        if (linesOne.Any())
                        {
                            // Merges pieces of this face whose gaps are shorter than
                            // minSegmentLength. Merging runs per face, so segments from different
                            // faces stay separate records.
                            linesOne.CoalesceLinesFromSamePlaneIntersection(parameters.minSegmentLength);
                            linesAll.AddRange(linesOne);
                        }


                    }

                    // this is it for this roof polygon stack...do the enforceendpoints adjustments and add


                    linesAll.EnforceOverlappingEndpoints(parameters.minSegmentLength);

                    // Without overhang clipping, only the parts of the lines whose XY lies inside
                    // the roof's GetUSPoly outline are kept; ClipPoly2D also drops records it
                    // cannot split into two crossings.
                    if (!parameters.clipOverhangs)
                    {
                        Polygon surfacePoly = surface.GetUSPoly();
                        linesAll.ClipPoly2D(surfacePoly, false);
                    }

                    // This roof's records join the list only after endpoint joining and optional
                    // clipping, so those steps never mix records from different roofs.
                    AddRange(linesAll);

                }
            }

            /// <summary>
            /// Follows the same flow as the StdRoof2 overload but works per mesh face and does no
            /// coalescing. The face's 2D understructure polygon is lifted onto the face plane
            /// before cutting. With clipOverhangs false, each face's lines are kept only inside
            /// that face's overhang polygon.
            /// </summary>
            public void AddIntersections(IEnumerable<RoofWireFrame> wireframes, ClippableCollector.ClipableParameters parameters)
            {
                if (!parameters.IsValid())
                    return;

                foreach (var surface in wireframes)
                {
                    IEnumerable<RoofWireFace> meshFaces = surface.GetFaces();
                    // A wire frame without faces adds nothing.
                    if (!meshFaces.Any())
                        continue;

                    ClippingRecords wallLinesAll = new ClippingRecords();
                    foreach (var face in meshFaces)
                    {
                        // get facepoly's plane equation
                        PlaneEq surfacePolyPlane = face.FacePlaneEq;
                        if (!surfacePolyPlane.IsValid)
                            continue;

                        // project facepoly off (would project zero to plane).
                        // the endpoint of ClippingRecord polygons are at the same height as the plane eq
                        // of the original extents polygon that we are clipping.
                        // clipping line computations are basically 2d x, y computations ignoring 3rd dimension.
                        //		parallel extruded surfaces will need transforms to keep the same relationship.
                        Polygon facePoly = face.PolygonUnderstructure2D;
                        if (ReferenceEquals(facePoly, null))
                            continue;

                        facePoly.ProjectZToPlane(surfacePolyPlane);

                        ClippingRecords lines = GetLineIntersections(parameters.plane, facePoly, surfacePolyPlane, parameters.baselineX, surface, parameters.samePointEpsilon);
                        if (!lines.Any())
                            continue;

                        if (!parameters.clipOverhangs)
                        {
                            // The overhang polygon is looked up by the face's ID. When it fails
                            // ClipPoly2D's NullOrEmpty check, the lines pass through unclipped.
                            Polygon underStructure = surface.GetFaceOverhangPolygon(face.ID);
                            lines.ClipPoly2D(underStructure, false);
                            if (!lines.Any())
                                continue;
                        }

                        wallLinesAll.AddRange(lines);
                    }

                    // this is where the clipping records list, gets merged into the overall list, being careful migrate
                    // partial overlapping segments.
                    wallLinesAll.EnforceOverlappingEndpoints(parameters.minSegmentLength);

                    AddRange(wallLinesAll);
                }
            }

            /// <summary>
            /// Works like the RoofWireFrame overload, but it picks between the full 3D face polygon
            /// and the 3D understructure polygon instead of clipping afterwards. It returns at once
            /// for an empty list.
            /// </summary>
            public void AddIntersections(List<RoofWireFrame2> wireframes, ClippableCollector.ClipableParameters parameters)
            {
                if (!wireframes.Any() || !parameters.IsValid())
                    return;
                foreach (var surface in wireframes)
                {
                    IEnumerable<RoofWireFace> meshFaces = surface.GetFaces();
                    if (!meshFaces.Any())
                        continue;

                    ClippingRecords wallLinesAll = new ClippingRecords();
                    foreach (var face in meshFaces)
                    {
                        // get facepoly's plane equation
                        PlaneEq surfacePolyPlane = face.FacePlaneEq;
                        if (!surfacePolyPlane.IsValid)
                            continue;

                        Polygon facePoly;
                        // we are a vertical plane, if we are clipping within the parent, there is no need to take the understructure polygon,
                        // understructure polygon is needed for endstructures t0 = 0 and t1 = 1.
                        if (parameters.clipOverhangs)
                            facePoly = face.Polygon3D();
                        else
                            facePoly = face.PolygonUnderstructure3D();

                        // Faces whose chosen polygon fails NullOrEmpty are skipped.
                        if (Polygon.NullOrEmpty(facePoly))
                            continue;
                            
                        ClippingRecords lines = GetLineIntersections(parameters.plane, facePoly, surfacePolyPlane, parameters.baselineX, surface, parameters.samePointEpsilon);
                        if (!lines.Any())
                            continue;

                        wallLinesAll.AddRange(lines);
                    }

                    // this is where the clipping records list, gets merged into the overall list, being careful migrate
                    // partial overlapping segments.
                    wallLinesAll.EnforceOverlappingEndpoints(parameters.minSegmentLength);

                    AddRange(wallLinesAll);
                }
            }

            /// <summary>
            /// Intersects the plane with the polygon and returns the resulting clipping records.  Intersection points that are
            /// close to a polygon corner are snapped to that corner.
            /// </summary>
            /// <param name="plane">plane to intersect with the polygon</param>
            /// <param name="poly">polygon to intersect</param>
            /// <param name="planeOfPoly">plane of the polygon</param>
            /// <param name="baseX">line the t values are computed against</param>
            /// <param name="parentObj">owner of the records</param>
            /// <param name="samePointEpsilon">distance within which points are the same</param>
            /// <returns></returns>
            public static ClippingRecords GetLineIntersections(PlaneEq plane, Polygon poly, PlaneEq planeOfPoly, LineSeg baseX, Base parentObj, double samePointEpsilon)
            {
                // Distances are compared squared throughout; with samePointEpsilon 3, the
                // threshold is 9.
                double samePointEpsilonSquared = samePointEpsilon * samePointEpsilon;
                ClippingRecords lines = new ClippingRecords();
                Polygon polygon = poly;
                PointD planeNormal;
                PointD pointOfIntersection;
                // The two planes' intersection gives a direction, planeNormal, and a point on
                // their common line. Parallel planes, or a direction shorter than 0.001, produce
                // no records.
                if (!plane.CalcIntersection(planeOfPoly, out planeNormal, out pointOfIntersection))
                    return lines;

                if (planeNormal.IsZero(0.001))
                    return lines;

                PointD pointOnWall = pointOfIntersection + planeNormal;

                // The common line is made into a LineSeg reaching 152400 units both ways from the
                // intersection point, so it can be used wherever a segment is needed below.
                LineSeg clipperRay =  LineSeg.CreateExtended(pointOfIntersection, pointOnWall, 152400, LineSeg.ExtendDirection.Both);

                const double snapReferencePointEpsilon = 1e-6;   // used to snap points to the clipping line before checking epsilon for same point encountered
                double snapT;
                int count = polygon.Count;
                PointDs pts = new PointDs();
                // Walks each edge from corner i to the corner given by Next(count) and collects
                // where the edge meets the cut line. Points may repeat here; duplicates are
                // removed afterwards.
                for (int i = 0; i < count; i++)
                {
                    PointD p0 = polygon[i];
                    PointD p1 = polygon[(i + 1).Next(count)];

                    PointD p0Snapped = clipperRay.SnapPoint(p0, snapReferencePointEpsilon);
                    // When both ends of an edge lie within samePointEpsilon of the cut line, the
                    // edge runs along it. Both corners are then taken as crossings, and the
                    // general intersection is skipped.
                    if (SktMathExt.EQ0(p0.DistanceSquared(p0Snapped), samePointEpsilonSquared))
                    {
                        PointD p1Snapped = clipperRay.SnapPoint(p1, snapReferencePointEpsilon);
                        if (SktMathExt.EQ0(p1.DistanceSquared(p1Snapped), samePointEpsilonSquared))
                        {
                            pts.Add(p0);
                            pts.Add(p1);
                            continue;
                        }
                    }
    

                    LineSeg line = new LineSeg(p0, p1);

                    // Get the point where the lines intersect and which fits on our wall; if lines intersect at all
                    if (!line.Intersects(clipperRay, out PointD intersectionPoint, false)) continue;

                    // can sometimes have a displacement of where more than 2 points will snap to (with corners when propagated leads to multiple pt intersections of same point)
                    double d0 = p0.DistanceSquared(intersectionPoint);
                    double d1 = p1.DistanceSquared(intersectionPoint);
                    bool same = false;

                    // Snaps the crossing to the nearer corner when it is closer than
                    // samePointEpsilon, so that crossings near a corner shared by two edges become
                    // the same point and merge below. For example, with epsilon 3, a crossing 2
                    // units from p0 and 10 from p1 becomes p0.
                    if (d0 < d1)
                    {
                        if (d0 < samePointEpsilonSquared)
                        {
                            intersectionPoint = p0;
                            same = true;
                        }
                    } else if (d1 < samePointEpsilonSquared)
                    {
                        intersectionPoint = p1;
                        same = true;
                    }

                    // A crossing that was not snapped must lie on the edge itself, with a
                    // parameter of 0..1; snapped crossings already sit on a corner.
                    if (!same)
                    {
                        snapT = line.SnapT(intersectionPoint);

                        if (snapT < 0.0 || snapT > 1.0)
                            continue;  // intersecting point not within the line range
                    }

                    pts.Add(intersectionPoint);
                    
                }

                // knock down all the same pts

                int ptsCount = pts.Count;
                // Removes each later point that matches an earlier one in XY within
                // samePointEpsilon. j steps back after each removal so the shifted point is tested
                // too. Height is ignored, so points stacked vertically count as one.
                for (int i = 0; i < (ptsCount -1); i++)     
                {
                    for (int j = i + 1; j < ptsCount; j++)
                    {
                        if (!pts[i].IsEqualByDistanceXY(pts[j], samePointEpsilon))
                            continue;

                        pts.RemoveAt(j);
                        ptsCount--;
                        j--;
                    }
                }



                // Exactly two distinct crossings give one record between them, ordered by their
                // parameters on baseX. Zero or one crossing gives no record.
                if (ptsCount == 2)
                {

                    PointD ip0 = pts[0];
                    PointD ip1 = pts[1];

                    // get snaps before sort
                    double snap0 = baseX.SnapT(ip0);
                    double snap1 = baseX.SnapT(ip1);

                    ClippingRecord r = new ClippingRecord(ip0, ip1, snap0, snap1, parentObj);
                    lines.Add(r);

                    
                } else if (ptsCount >= 3)
                {
                    // circumstance when a clipped line only pokes into the polygon from 2 directions, but in and out twice
                    // example -- 2d intersecting shape of an octogon.  only Scan/divide if 3 or more intersections were found.
                    PointsOrderedByT sorted = new PointsOrderedByT(pts, baseX);


                    // With three or more crossings, neighbouring points along baseX bound pieces,
                    // and only those whose midpoint lies inside poly are kept. For example, with
                    // crossings a, b, c, d where the line leaves the outline between b and c, only
                    // a–b and c–d are kept.
                    ClippingRecords ptsInside;
                    ClippingRecords ptsOutside;
                    sorted.DivideByPolygon(poly, out ptsInside, out ptsOutside, parentObj);
                    lines.AddRange(ptsInside);
                }



                return lines;
            }

            /// <summary>
            /// Makes the lines on the layer it's been included into when an onRender is called for
            /// debugging purposes
            /// </summary>
            /// <param name="dp"></param>
            /// <param name="records"></param>
            /// <param name="translateBy"></param>
            public static void RenderAsLines(DisplayParams dp, ClippingRecords records, PointD translateBy)
            {
                // Draws each record's line through dp.engine, shifted by translateBy; a null or
                // empty list draws nothing.
                if (records == null)
                    return;

                if (!records.Any())
                    return;

                int count = records.Count;
                for (int i = 0; i < count; i++)
                {
                    LineSeg line = records[i].Line.Translate(translateBy);
                    dp.engine.Line(line);
                }
            }

            /// <summary>
            /// Makes the lines on the layer it's been included into when an onRender is called for
            /// debugging purposes
            /// </summary>
            /// <param name="dp"></param>
            /// <param name="records"></param>
            public static void RenderAsLines(DisplayParams dp, ClippingRecords records)
            {
                // Draws the lines in place, like the overload above but without a shift.
                if (records == null)
                    return;

                if (!records.Any())
                    return;

                int count = records.Count;
                for (int i = 0; i < count; i++)
                {
                    dp.engine.Line(records[i].Line);
                }
            }

            /// <summary>
            /// True only if every record passes ClippingRecord.IsValidT; an empty list counts as
            /// valid.
            /// </summary>
            public bool IsValidT(double smallestSegmentAllowed)
            {
                int count = Count;
                for (int i = 0; i < count; i++)
                {
                    ClippingRecord xr = this[i];
                    if (!xr.IsValidT(smallestSegmentAllowed))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Expects the list sorted by t, so that records with equal ranges are adjacent. From
            /// each adjacent pair with matching ranges, it keeps the lower line when r0.ClipUp is
            /// true and the higher line otherwise. A tie in midpoint height treats r1 as the higher
            /// one.
            /// </summary>
            public void RemoveOverlappingSegments()
            {
                // assume sorted

                int count = Count;
                int lastIndex = count - 1;
                for (int i = 0; i < lastIndex; i++)
                {
                    ClippingRecord r0 = this[i];
                    ClippingRecord r1 = this[i + 1];

                    if (SktMathExt.EQ(r0.SurfacePolyPt0T, r1.SurfacePolyPt0T) && SktMathExt.EQ(r0.SurfacePolyPt1T, r1.SurfacePolyPt1T))
                    {
                        if (SktMathExt.GT(r0.Line.GetMidPoint().Z, r1.Line.GetMidPoint().Z))
                        {
                            // touple 0 is higher
                            if (r0.ClipUp)
                                RemoveAt(i);  // remove upper inner wall segment 
                            else
                                RemoveAt(i + 1);  // remove lower inner wall segment
                        }
                        else
                        {
                            // touple 1 is higher
                            if (r0.ClipUp)
                                RemoveAt(i + 1);  // remove lower inner wall segment
                            else
                                RemoveAt(i);  // remove upper innner wall segment 
                        }

                        // lastIndex shrinks with the list, so this[i + 1] stays in range after a
                        // removal.
                        lastIndex--;
                    }
                }
            }

            /// <summary>
            /// Expects the list sorted by SurfacePolyPt0T. For each pair whose t ranges overlap
            /// without matching, each record is split at the other's range ends. Overlapping parts
            /// then share identical ranges, so CollectOverlappingRecordsIntoSameList can group
            /// them. Returns true if any such pair was found.
            /// </summary>
            public bool CutOverlappingSegments()
            {
                bool modified = false;
                // assume sorted
                int count = Count;
                for (int i = 0; i < count; i++)
                {
                    ClippingRecord r0 = this[i];
                    for (int j = i + 1; j < count; j++)
                    {
                        ClippingRecord r1 = this[j];

                        // Because the list is sorted, once a later record starts at or after the
                        // end of r0, no later record can overlap r0.
                        if (SktMathExt.LE(r0.SurfacePolyPt1T, r1.SurfacePolyPt0T))
                            break;

                        if (SktMathExt.EQ(r0.SurfacePolyPt0T, r1.SurfacePolyPt0T) && SktMathExt.EQ(r0.SurfacePolyPt1T, r1.SurfacePolyPt1T))
                            continue;

                        modified = true;  // as soon as they are not equal, there as at least one cut.

                        // trim r0
                        ClippingRecords colMatches = new ClippingRecords();
                        // The names are crossed: r0 is cut at r1's range ends and r1 at r0's.
                        // Example: r0 0.2–0.6 and r1 0.4–0.8 give r0 0.2–0.4 plus a new 0.4–0.6,
                        // the cut at 0.8 fails, r1's cut at 0.2 fails, and r1 becomes 0.4–0.6 plus
                        // a new 0.6–0.8.
                        double r0t0 = r1.SurfacePolyPt0T;
                        double r0t1 = r1.SurfacePolyPt1T;
                        double r1t0 = r0.SurfacePolyPt0T;
                        double r1t1 = r0.SurfacePolyPt1T;
                        ClippingRecord xr;
                        if (r0.SplitAtTval(r0t0, false, out xr))
                        {
                            colMatches.Add(xr);
                        }
                        else
                            xr = r0;   // no split because it's never split before, go ahead and work on r0

                        ClippingRecord xr1;
                        if (xr.SplitAtTval(r0t1, false, out xr1))
                            colMatches.Add(xr1);

                        // trim r1
                        if (r1.SplitAtTval(r1t0, false, out xr))
                            colMatches.Add(xr);
                        else
                            xr = r1;

                        if (xr.SplitAtTval(r1t1, false, out xr1))
                            colMatches.Add(xr1);

                        if (colMatches.Any())
                        {
                            int itemsToAdd = colMatches.Count;
                            for (int k = 0; k < itemsToAdd; k++)
                            {
                                 ClippingRecord r = colMatches[k];
                                 double t0 = r.SurfacePolyPt0T;
                                 int index; // blindy assumes its location in the tree is greater than it's T0 value
                                 // Each new piece goes before the first record, from index i on,
                                 // whose start t exceeds its own, which keeps the list ordered by
                                 // start t.
                                 for (index = i; index < Count; index++)
                                 {
                                     if (this[index].SurfacePolyPt0T > t0)
                                         break;
                                 }

                                 Insert(index, r);
                            }

                            // count grows so that the j loop also reaches the inserted pieces.
                            count += colMatches.Count;                           
                        }
                    }
                }

                return modified;
            }

            /// <summary>
            /// Trims every record to a rectangle: horizontally to side lineIndex of poly,
            /// vertically to the heights of side heightLimitLineIndex. It works in a 2D frame whose
            /// x runs along the side and whose y is the height. Surviving records are changed in
            /// place, placed on side lineIndex with t values along it, and returned.
            /// </summary>
            public ClippingRecords GetTrimmed(Polygon poly, int lineIndex, int heightLimitLineIndex, double samePointEpsilon)
            {
                int count = Count;
                ClippingRecords returnLines = new ClippingRecords(count);
                LineSeg poly1 = poly.GetSide(lineIndex);
                LineSeg projPoly1 = poly1.ProjectXY();
                // Rotating by minus the side's XY angle lines the side up with the x axis, so its
                // endpoints give the x limits.
                double inrot = projPoly1.GetAngleXY();
                double poly1x0 = projPoly1.P0.RotateXY(Angle.ToTurnDegrees(-inrot)).X;
                double poly1x1 = projPoly1.P1.RotateXY(Angle.ToTurnDegrees(-inrot)).X;
                // Orders the limits so that TrimLineXY receives the smaller x first.
                if (poly1x0 > poly1x1)
                {
                    double swap = poly1x0;
                    poly1x0 = poly1x1;
                    poly1x1 = swap;
                }

                // scan the heights for the trim poly
                LineSeg heightLimit = poly.GetSide(heightLimitLineIndex);
                // Only the Z values of side heightLimitLineIndex are used. For example, if side 1
                // runs from Z 0 to 3000, records are cut to heights 0..3000.
                double heightLimitp0 = heightLimit.P0.Z;
                double heightLimitp1 = heightLimit.P1.Z;
                if (heightLimitp0 > heightLimitp1)
                {
                    double swap = heightLimitp0;
                    heightLimitp0 = heightLimitp1;
                    heightLimitp1 = swap;
                }

                for (int i = 0; i < count; i++)
                {
                    ClippingRecord cr = this[i];
                    LineSeg record = cr.Line;
                    Angle.Turn inAngle = Angle.ToTurnDegrees(-inrot);
                    PointD p0 = record.P0.RotateXY(inAngle);
                    PointD p1 = record.P1.RotateXY(inAngle);
         
                    p0 = new PointD(p0.X, p0.Z, 0.0); // height becomes the y component
                    p1 = new PointD(p1.X, p1.Z, 0.0);

                    LineSeg xz = new LineSeg(p0, p1);

                    LineSeg xz_trimmed;
                    // Records that lie wholly outside the rectangle are dropped.
                    if (!TrimLineXY(poly1x0, heightLimitp0, poly1x1, heightLimitp1, xz, out xz_trimmed, samePointEpsilon))
                        continue;
                    
                    PointD xz_trimmedP0 = xz_trimmed.P0;
                    PointD xz_trimmedP1 = xz_trimmed.P1;

                    // The trimmed ends are mapped back to parameters on the xz line. The rotation
                    // and axis swap are affine and keep proportions along the line, so those
                    // parameters also locate the ends on the original 3D record.
                    double inRecordSnapP0 = xz.SnapTXY(xz_trimmedP0);
                    double inRecordSnapP1 = xz.SnapTXY(xz_trimmedP1);

                    // A trim that collapses to a single parameter yields no record.
                    if (SktMathExt.EQ(inRecordSnapP0, inRecordSnapP1))
                        continue;

                    PointD recordp0 = record.GetPointByT(inRecordSnapP0);
                    PointD recordp1 = record.GetPointByT(inRecordSnapP1);

                    // Short results are dropped. The squared distance is compared with
                    // samePointEpsilon as given, so with epsilon 3, ends closer than about 1.73
                    // units are discarded.
                    if (SktMathExt.EQ0(recordp0.DistanceSquared(recordp1), samePointEpsilon))
                        continue;

                    // the t values are computed against 'poly1', the surface being clipped, not against
                    // the xz plane that the trim was computed in
                    double newT0 = poly1.SnapTXY(recordp0);
                    double newT1 = poly1.SnapTXY(recordp1);

                    double newH0 = recordp0.Z;
                    double newH1 = recordp1.Z;

                    // Clamping keeps the new range on the side even when the record's ends project
                    // past the side's ends.
                    newT0 = SktMathExt.MinMax(newT0, 0.0, 1.0);
                    newT1 = SktMathExt.MinMax(newT1, 0.0, 1.0);


                    // prevent t values from swapping, the heights will swap accordingly instead
                    if (newT0 > newT1)
                    {
                        double swap = newT0;
                        newT0 = newT1;
                        newT1 = swap;
                    }

                    // The record is moved onto side lineIndex in XY while each end keeps its
                    // height, so all records lie in the quad's vertical plane.
                    PointD newp0 = poly1.GetPointByT(newT0);
                    PointD newp1 = poly1.GetPointByT(newT1);
                    newp0 = newp0.SetZ(newH0);
                    newp1 = newp1.SetZ(newH1);

                    // The record object itself is updated, so the entries of the source list, such
                    // as ClipLines, change too.
                    cr.Line = new LineSeg(newp0, newp1);
                    cr.SurfacePolyPt0T = newT0;
                    cr.SurfacePolyPt1T = newT1;

                    returnLines.Add(cr);
                }

                return returnLines;
            }

            /// <summary>
            /// When Quad has two side or both sides with a top and a bottom line
            /// </summary>
            /// <param name="trimTop"></param>
            /// <param name="trimBottom"></param>
            public void DetermineClippingUpAndDown(Polygon poly, bool trimTop, bool trimBottom)
            {
                // With both trims, a line counts as up when either end is at or above the midpoint
                // height of poly side 1. For example, side 1 from Z 0 to 3000 gives 1500, so a
                // line with ends at 1200 and 1600 is up. With one trim, every line takes that
                // direction; with neither, the flags are left as they are.
                int count = Count;
                if (trimTop && trimBottom)
                {
                    // Find inner and outer wall identification here
                    double topPolyMidHeight = poly.GetSideMidPoint(1).Z;   // get the middle height since its an exterior polygon with parallel side edges
                    for (int i = 0; i < count; i++)
                    {
                        // Find internally if the line is above or below
                        ClippingRecord subWall = this[i];
                        LineSeg line = subWall.Line;

                        double p0height = line.P0.Z;
                        double p1height = line.P1.Z;
                        // The reason for selecting middle height is for slanted walls.
                        // Clipper will clip the roof inward if we are cliping a slanted wall
                        // and that results in a host of errors. Hence the midheight.
                        bool up = SktMathExt.GE(p0height, topPolyMidHeight) ||
                            SktMathExt.GE(p1height, topPolyMidHeight);
                        subWall.ClipUp = up;
                        continue;
                    }

                    return;
                }

                if (!trimTop && !trimBottom)
                    return;

                for (int i = 0; i < count; i++)
                {
                    this[i].ClipUp = trimTop;
                }
            }

            public void SetClippingTo(bool clipUp)
            {
                // Sets the same direction on every record.
                ForEach((ClippingRecord l) => l.ClipUp = clipUp);

            }

            /// <summary>
            /// Returns the first record, in list order, whose t range contains tTopValue, with
            /// SktMathExt's tolerance at both ends; for example, 0.5 matches a record spanning
            /// 0.4–0.6. If none is found, it returns false with segmentId −1 and a null record.
            /// </summary>
            public bool DetermineNearestLine(double tTopValue, out ClippingRecord outNearest, out int segmentId)
            {
                outNearest = null;
                int count = Count;
                for (int i = 0; i < count; i++)
                {
                    ClippingRecord clip = this[i];
                    double p0dist = tTopValue - clip.SurfacePolyPt0T;
                    double p1dist = tTopValue - clip.SurfacePolyPt1T;
                    if (SktMathExt.GE0(p0dist))
                        if (SktMathExt.LE0(p1dist))
                        {
                            outNearest = clip;
                            segmentId = i;
                            return true;
                        }
                }

                segmentId = -1;
                return false;
            }

            public ClippingRecords DeepCopy()
            {
                ClippingRecords lineRecords = new ClippingRecords();
                // Creates new record objects, but each still refers to the same Line and
                // ParentObject as the original. Setting a record's fields is therefore
                // independent, while the LineSeg instances are shared.
                lineRecords.AddRange(this.Select(clip => new ClippingRecord(clip)));
                return lineRecords;
            }

            /// <summary>
            /// Trims the line to the rectangle given by the x and y limits
            /// </summary>
            public static bool TrimLineXY(double xSmall, double yLow, double xLarge, double yHigh, LineSeg originalLine, out LineSeg trimmedLine, double samePointEpsilon)
            {
                // Works on x and y only and returns points with Z 0. The endpoints are first
                // ordered by x, so start is taken from the smaller-x end.
                PointD p0 = originalLine.P0;
                PointD p1 = originalLine.P1;
                if (p0.X > p1.X)
                {
                    PointD swap = p0;
                    p0 = p1;
                    p1 = swap;
                }

                double dx = p1.X - p0.X;
                PointD start;
                PointD end;
                // A line with no x extent only has its y clamped. This branch treats p0 as the
                // lower end, because p0.Y is only raised to yLow and p1.Y is only lowered to
                // yHigh.
                if (SktMathExt.EQ0(dx))
                {
                    // vertical line, only the heights get trimmed
                    end = yHigh < p1.Y ? new PointD(p1.X, yHigh, 0.0) : p1;
                    start = yLow > p0.Y ? new PointD(p0.X, yLow, 0.0) : p0;
                }
                else
                {
                    double dy = p1.Y - p0.Y;
                    // A level line only has its x clamped to the limits.
                    if (SktMathExt.EQ0(dy))
                    {
                        // horizontal line, only the x values get trimmed
                        start = xSmall > p0.X ? new PointD(xSmall, p0.Y, 0.0) : p0;
                        end = xLarge < p1.X ? new PointD(xLarge, p1.Y, 0.0) : p1;
                    }
                    else
                    {
                        // Otherwise the line is y = slope·x + intercept, and yAtSmall and yAtLarge
                        // are its heights at the two x limits.
                        double slope = dy / dx;
                        double intercept = p0.Y - slope * p0.X;
                        double x;
                        double y;
                        double yAtSmall = slope * xSmall + intercept;
                        double yAtLarge = slope * xLarge + intercept;
                        // For a rising line, start is the latest of p0, the crossing of x = xSmall
                        // and the crossing of y = yLow; end is the earliest of p1, x = xLarge and
                        // y = yHigh. For example, limits x 0..10 and y 0..5 with a line from (−5,
                        // −5) to (15, 15) give start (0, 0) and end (5, 5).
                        if (slope > 0.0)
                        {
                            if (yLow > yAtSmall)
                            {
                                if (yLow > p0.Y)
                                {
                                    x = (yLow - intercept) / slope;
                                    y = yLow;
                                }
                                else
                                {
                                    x = p0.X;
                                    y = p0.Y;
                                }
                            }
                            else if (yAtSmall > p0.Y)
                            {
                                x = xSmall;
                                y = yAtSmall;
                            }
                            else
                            {
                                x = p0.X;
                                y = p0.Y;
                            }

                            start = new PointD(x, y, 0.0);

                            if (yHigh < yAtLarge)
                            {
                                if (yHigh < p1.Y)
                                {
                                    x = (yHigh - intercept) / slope;
                                    y = yHigh;
                                }
                                else
                                {
                                    x = p1.X;
                                    y = p1.Y;
                                }
                            }
                            else if (yAtLarge < p1.Y)
                            {
                                x = xLarge;
                                y = yAtLarge;
                            }
                            else
                            {
                                x = p1.X;
                                y = p1.Y;
                            }

                            end = new PointD(x, y, 0.0);
                        }
                        else
                        {
                            // For a falling line, yLow and yHigh swap roles: the top limits the
                            // start and the bottom limits the end.
                            if (yHigh < yAtSmall)
                            {
                                if (yHigh < p0.Y)
                                {
                                    x = (yHigh - intercept) / slope;
                                    y = yHigh;
                                }
                                else
                                {
                                    x = p0.X;
                                    y = p0.Y;
                                }
                            }
                            else if (yAtSmall < p0.Y)
                            {
                                x = xSmall;
                                y = yAtSmall;
                            }
                            else
                            {
                                x = p0.X;
                                y = p0.Y;
                            }

                            start = new PointD(x, y, 0.0);

                            if (yLow > yAtLarge)
                            {
                                if (yLow > p1.Y)
                                {
                                    x = (yLow - intercept) / slope;
                                    y = yLow;
                                }
                                else
                                {
                                    x = p1.X;
                                    y = p1.Y;
                                }
                            }
                            else if (yAtLarge > p1.Y)
                            {
                                x = xLarge;
                                y = yAtLarge;
                            }
                            else
                            {
                                x = p1.X;
                                y = p1.Y;
                            }

                            end = new PointD(x, y, 0.0);
                        }
                    }
                }

                // Both results are tested against the rectangle with samePointEpsilon, which is
                // how a line that misses the rectangle is rejected. Failing either test returns
                // false and a zero-length line at the origin.
                if (!PointIn(xSmall, yLow, xLarge, yHigh, start, samePointEpsilon) || !PointIn(xSmall, yLow, xLarge, yHigh, end, samePointEpsilon))
                {
                    PointD origin = PointD.Origin;
                    trimmedLine = new LineSeg(origin, origin);
                    return false;
                }

                trimmedLine = new LineSeg(start, end);
                return true;
            }

            /// <summary>
            /// Inclusive box test in which each bound is compared with samePointEpsilon as the
            /// SktMathExt tolerance.
            /// </summary>
            public static bool PointIn(double xSmall, double yLow, double xLarge, double yHigh, PointD pt, double samePointEpsilon)
            {
                return SktMathExt.GE(pt.X, xSmall, samePointEpsilon) && SktMathExt.LE(pt.X, xLarge, samePointEpsilon) &&
                       SktMathExt.GE(pt.Y, yLow, samePointEpsilon) && SktMathExt.LE(pt.Y, yHigh, samePointEpsilon);
            }

            public void AddUnsorted(PointD pt0, PointD pt1, LineSeg baselineX, Base obj)
            {
                // Appends without keeping the list sorted. The t values come from baselineX, and
                // the record runs from low t to high t; equal values take the second branch and
                // swap the points.
                double t0 = baselineX.SnapT(pt0);
                double t1 = baselineX.SnapT(pt1);
                ClippingRecord record = t0 < t1 ? new ClippingRecord(pt0, pt1, t0, t1, obj) : new ClippingRecord(pt1, pt0, t1, t0, obj);
                Add(record);
            }

            /// <summary>
            /// Merges the lines of one plane that follow each other with gaps shorter than minSegmentLength
            /// </summary>
            /// <param name="minSegmentLength"></param>
            public void CoalesceLinesFromSamePlaneIntersection(double minSegmentLength)
            {
                // Fewer than two records leave the list as it is.
                if (Count < 2)
                    return;

                // Sorting by start t is what makes next the neighbour along the side.
                Sort(ClippingRecord.SortToByTValue);
                int count = Count;
                List<ClippingRecord> merged = new List<ClippingRecord>();
                double minSegmentLengthSquared = minSegmentLength * minSegmentLength;
                int last = count - 1;
                ClippingRecord start = this[0];
                Base parent = start.ParentObject;
                PointD startPt = start.Line.P0;
                PointD endPt = start.Line.P1;
                // A new merged record starts when the gap from the running end to the next start
                // is at least minSegmentLength; shorter gaps are bridged. The distances are
                // compared squared, so 127 becomes 16129. For example, gaps of 50 and 400 units
                // between three pieces merge the first two and keep the third apart.
                for (int i = 0; i < last; i++)
                {
                    PointD previousEnd = endPt;
                    ClippingRecord next = this[i + 1];
                    PointD nextStart = next.Line.P0;
                    endPt = next.Line.P1;
                    if (previousEnd.DistanceSquared(nextStart) >= minSegmentLengthSquared)
                    {
                        // Merged records take the parent of the first record in the list and leave
                        // ClipUp false. Their end t is that of the last piece in the run.
                        ClippingRecord record = new ClippingRecord(startPt, previousEnd, start.SurfacePolyPt0T, this[i].SurfacePolyPt1T, parent);
                        merged.Add(record);
                        startPt = nextStart;
                        start = next;
                    }
                }

                ClippingRecord lastRecord = new ClippingRecord(startPt, endPt, start.SurfacePolyPt0T, this[last].SurfacePolyPt1T, parent);
                merged.Add(lastRecord);
                Clear();
                AddRange(merged);
            }

            /// <summary>
            /// Joins the endpoints of neighbouring lines at their midpoint when they are close together
            /// </summary>
            /// <param name="maxGapAllowed"></param>
            public void EnforceOverlappingEndpoints(double maxGapAllowed)
            {
                // Sorts by start t, then moves r0's end and r1's start to their common midpoint
                // for each neighbouring pair whose ends differ but are close. The gap is a squared
                // distance compared with maxGapAllowed as given, so with 127, ends closer than
                // about 11.27 units are joined. t values are not updated.
                if (Count < 2)
                    return;

                Sort(ClippingRecord.SortToByTValue);
                int last = Count - 1;
                for (int i = 0; i < last; i++)
                {
                    ClippingRecord r0 = this[i];
                    ClippingRecord r1 = this[i + 1];
                    PointD r0End = r0.Line.P1;
                    PointD r1Start = r1.Line.P0;
                    double gap = r0End.DistanceSquared(r1Start);
                    if (gap != 0.0 && gap < maxGapAllowed)
                    {
                        PointD midpt = PointD.GetMidPoint(r0End, r1Start);
                        r0.Line = new LineSeg(r0.Line.P0, midpt);
                        r1.Line = new LineSeg(midpt, r1.Line.P1);
                    }
                }
            }

            /// <summary>
            /// Replaces the list with the pieces of each record that lie inside poly's XY outline,
            /// or with the pieces outside it when removeLinesWithinPolygon is true, at a 0.001
            /// tolerance. A record for which ClipLineByPoly2D returns nothing is dropped in either
            /// mode. A null or empty poly leaves the list unchanged.
            /// </summary>
            public void ClipPoly2D(Polygon poly, bool removeLinesWithinPolygon)
            {
                if (Polygon.NullOrEmpty(poly))
                    return;

                ClippingRecords keptLines = new ClippingRecords();
                for (int i = 0; i < Count; i++)
                {
                    ClippingRecord record = this[i];
                    ClippingRecord lowT;
                    ClippingRecord insideLine;
                    ClippingRecord highT;
                    ClipLineByPoly2D(poly, record, out lowT, out insideLine, out highT, 0.001);
                    if (removeLinesWithinPolygon)
                    {
                        if (lowT != null)
                            keptLines.Add(lowT);

                        if (highT != null)
                            keptLines.Add(highT);
                    }
                    else if (insideLine != null)
                        keptLines.Add(insideLine);
                }

                Clear();
                AddRange(keptLines);
            }

            /// <summary>
            /// Cuts one record in XY against poly's outline and returns, by parameter along the
            /// line, the part before the outline (lowT), the part between the two crossings
            /// (insideLine) and the part after (highT). Only exactly two distinct crossings are
            /// handled; with fewer, or a third distinct crossing, all three outputs stay null.
            /// </summary>
            public void ClipLineByPoly2D(Polygon poly, ClippingRecord inLine, out ClippingRecord lowT, out ClippingRecord insideLine, out ClippingRecord highT, double samePointEspilon)
            {
                double samePointEpsilonSquared = samePointEspilon * samePointEspilon;
                lowT = null;
                insideLine = null;
                highT = null;
                LineSeg line = inLine.Line;
                LineSeg lineXY = line.ProjectXY();
                int hitCount = 0;
                PointD hit0 = PointD.Origin;
                PointD hit1 = PointD.Origin;

                int sideCount = poly.Count;
                for (int i = 0; i < sideCount; i++)
                {
                    LineSeg side = poly.GetSide(i).ProjectXY();
                    double sideLengthSquared = side.GetLengthSquared();
                    // Sides with zero XY length are skipped.
                    if (SktMathExt.EQ0(sideLengthSquared))
                        continue;

                    double tEpsilon = samePointEspilon / sideLengthSquared;
                    PointD intersection;
                    // If the line fails to hit an edge, that edge gives no crossing.
                    if (!lineXY.Intersects(side, out intersection, false))
                    {
                        continue;
                    }

                    // A crossing counts only if it lies on the side, with a tolerance of
                    // samePointEspilon divided by the side's squared length.
                    if (!SktMathExt.Range0_1(side.SnapT(intersection), tEpsilon))
                        continue;

                    // A crossing within samePointEspilon of one already found is ignored, so a
                    // line through a corner, which both adjoining sides report, counts once.
                    switch (hitCount)
                    {
                        case 0:
                            hit0 = intersection;
                            hitCount = 1;
                            break;
                        case 1:
                            if (!SktMathExt.EQ0(hit0.DistanceSquared(intersection), samePointEpsilonSquared))
                            {
                                hit1 = intersection;
                                hitCount = 2;
                            }
                            break;
                        default:
                            // a third distinct crossing, can't be clipped as a single line
                            if (!SktMathExt.EQ0(hit0.DistanceSquared(intersection), samePointEpsilonSquared) &&
                                !SktMathExt.EQ0(hit1.DistanceSquared(intersection), samePointEpsilonSquared))
                                return;
                            break;
                    }
                }

                if (hitCount != 2)
                    return;

                // Parameters are measured on the XY projection and applied to the 3D line.
                // Projection keeps parameters, so the hits land on the same places with their
                // heights.
                double t0 = lineXY.SnapT(hit0);
                double t1 = lineXY.SnapT(hit1);
                hit0 = line.GetPointByT(t0);
                hit1 = line.GetPointByT(t1);
                if (t0 > t1)
                {
                    double swapT = t0;
                    t0 = t1;
                    t1 = swapT;
                    PointD swapPt = hit0;
                    hit0 = hit1;
                    hit1 = swapPt;
                }

                double hitLengthSquared = hit0.DistanceSquared(hit1);
                // Crossings closer than the 1e-6 tolerance on squared distance leave all outputs
                // null.
                if (SktMathExt.EQ0(hitLengthSquared, 1e-6))
                    return;

                // A parameter within the squared tolerance over the squared crossing span of 0 or
                // 1 is snapped to the line's end, so an end lying on the outline is not split off
                // as a tiny piece.
                double tEpsilonOfLine = samePointEpsilonSquared / hitLengthSquared;
                if (SktMathExt.EQ0(t0, tEpsilonOfLine))
                    t0 = 0.0;

                if (SktMathExt.EQ1(t1, tEpsilonOfLine))
                    t1 = 1.0;

                // When both crossings lie at or past the line's end, the whole line comes before
                // the outline and is returned unchanged as lowT. The next test is the mirror case.
                if (t0 >= 1.0)
                {
                    lowT = inLine;
                    return;
                }

                if (t1 <= 0.0)
                {
                    highT = inLine;
                    return;
                }

                // When the crossings lie at or beyond both ends, the whole record is inside.
                if (t0 <= 0.0 && t1 >= 1.0)
                {
                    insideLine = inLine;
                    return;
                }

                PointD p0 = line.P0;
                PointD p1 = line.P1;
                // Otherwise up to three pieces are made; for example, crossings at 0.25 and 0.75
                // give p0–hit0, hit0–hit1 and hit1–p1. The new pieces copy the parent and ClipUp
                // but carry the inverted t range of the alternate-line constructor.
                bool cutLow = t0 > 0.0;
                bool cutHigh = t1 < 1.0;
                LineSeg lowLine = null;
                LineSeg inside = null;
                LineSeg highLine = null;
                if (cutLow && cutHigh)
                {
                    lowLine = new LineSeg(p0, hit0);
                    inside = new LineSeg(hit0, hit1);
                    highLine = new LineSeg(hit1, p1);
                }
                else if (cutLow)
                {
                    lowLine = new LineSeg(p0, hit0);
                    inside = new LineSeg(hit0, p1);
                }
                else if (cutHigh)
                {
                    inside = new LineSeg(p0, hit1);
                    highLine = new LineSeg(hit1, p1);
                }

                if (!ReferenceEquals(lowLine, null))
                    lowT = new ClippingRecord(inLine, lowLine);

                if (!ReferenceEquals(inside, null))
                    insideLine = new ClippingRecord(inLine, inside);

                if (!ReferenceEquals(highLine, null))
                    highT = new ClippingRecord(inLine, highLine);
            }
        }

        /// <summary>
        /// One t range of quad side 0 with every line that covers exactly that range, kept in
        /// Overlaps from the highest start height to the lowest.
        /// </summary>
        public class OverLappingClippingRecord
        {
            /// <summary>
            /// A line with its source roof and clip direction but no t values; the range lives on
            /// the owning OverLappingClippingRecord.
            /// </summary>
            public class LineClipRecord
            {
                public Base Parent { get; }

                /// <summary>
                /// Replaced by SetNewPoints and FlipTValues; Parent and ClipDirectionUp are fixed
                /// at construction.
                /// </summary>
                public LineSeg Line { get; set; }

                public bool ClipDirectionUp { get; }

                public LineClipRecord(Base parent, LineSeg line, bool clipDirUp)
                {
                    Parent = parent;
                    Line = line;
                    ClipDirectionUp = clipDirUp;
                }

                /// <summary>
                /// Reverses the line's direction. No t values are stored here; the owner mirrors
                /// its own range.
                /// </summary>
                public void FlipTValues()
                {
                    PointD pt0 = Line.P0;
                    PointD pt1 = Line.P1;

                    Line = new LineSeg(pt1, pt0);
                }

                public void GetPoints(out PointD pt0, out PointD pt1)
                {
                    pt0 = Line.P0;
                    pt1 = Line.P1;

                }

                /// <summary>
                /// Height of P0, the key that AddToStack orders by.
                /// </summary>
                public double SortHeight()
                {
                    return GetHeight(0);


                }

                public void GetHeights(out double pt0Z, out double pt1Z)
                {
                    PointD p0, p1;
                    GetPoints(out p0, out p1);
                    pt0Z = p0.Z;
                    pt1Z = p1.Z;
                }

                /// <summary>
                /// Index 0 gives the height of P0; any other index gives the height of P1.
                /// </summary>
                public double GetHeight(int index)
                {
                    return (index == 0) ? Line.P0.Z : Line.P1.Z;

                }

                public double GetLengthSquared()
                {
                    // Squared 3D length, so height differences count.
                    return Line.GetLengthSquared();
                }

                public double GetLengthSquared2D()
                {
                    // Squared length in XY only.
                    return Line.GetLengthSquaredXY();
                }

               
            }

            /// <summary>
            /// Kept in order by AddToStack, highest first.
            /// </summary>
            public List<LineClipRecord> Overlaps;
            public double T0; // t0 of parent polygon
            public double T1; // t1 of parent polygon

            /// <summary>
            /// Set by TrimTinySegments to mark groups for removal.
            /// </summary>
            public bool Dirty;

            public OverLappingClippingRecord(double t0, double t1)
            {
                T0 = t0;
                T1 = t1;
                Overlaps = new List<LineClipRecord>();
            }

            /// <summary>
            /// Splits the stack by ClipDirectionUp into two new records with the same range. The
            /// line objects are shared, and each half keeps the height order.
            /// </summary>
            public void GetUpDownStackSplit(out OverLappingClippingRecord topClippingRecords, out OverLappingClippingRecord bottomClippingRecords)
            {
                topClippingRecords = new OverLappingClippingRecord(T0, T1);
                bottomClippingRecords = new OverLappingClippingRecord(T0, T1);
                int count = Overlaps.Count;
                for (int i = 0; i < count; i++)
                {
                    LineClipRecord overlap = Overlaps[i];

                    if (overlap.ClipDirectionUp)
                    {
                        topClippingRecords.Overlaps.Add(overlap);
                    }
                    else
                    {
                        bottomClippingRecords.Overlaps.Add(overlap);
                    }
                }
            }

            public void AddToStack(ClippingRecord record)
            {
                // Wraps the ClippingRecord's parent, line and ClipUp. Its t values are not copied,
                // because this group already holds the range.
                LineClipRecord overlap = new LineClipRecord(record.ParentObject, record.Line, record.ClipUp);

                AddToStack(overlap);
            }

            /// <summary>
            /// Inserts before the first entry whose start height is not above the new one, so the
            /// list runs from highest to lowest and a new line goes ahead of equal heights. For
            /// example, heights 3000 and 2000 with a new 2500 give 3000, 2500, 2000.
            /// </summary>
            public void AddToStack(LineClipRecord recordOverlap)
            {
                int count = Overlaps.Count;
                double height = recordOverlap.GetHeight(0);
                for (int i = 0; i < count; ++i)
                {

                    if (height < (Overlaps[i].SortHeight()))
                        continue;

                    Overlaps.Insert(i, recordOverlap);
                    return;
                }

                Overlaps.Add(recordOverlap);
            }

            /// <summary>
            /// Mirrors the range about the middle of the side, so 0.2–0.5 becomes 0.5–0.8, and
            /// reverses every line to match.
            /// </summary>
            public void FlipTValues()
            {
                double t0 = 1 - T1;
                double t1 = 1 - T0;
                T0 = t0;
                T1 = t1;

                int l = Overlaps.Count;
                for (int i = 0; i < l; i++)
                {
                    Overlaps[i].FlipTValues();
                }
            }

            /// <summary>
            /// Compares pObj1.T0 with pObj2.T1 and returns 0 when they are equal.
            /// </summary>
            public static int SortToByTValue(OverLappingClippingRecord pObj1, OverLappingClippingRecord pObj2)
            {
                if (pObj1.T0 < pObj2.T1)
                {
                    return -1;
                }
                else if (pObj1.T0 > pObj2.T1)
                {
                    return 1;
                }

                return 0;  // return 0 for equal
            }

            // highest points in count...for exterior surface clipping this means they will always be sides
            public LineClipRecord GetHighestOverlap()
            {
                // Returns null for an empty stack. ClipVerticalPoly calls it only on stacks with
                // at least one line.
                if (!ReferenceEquals(Overlaps, null) && Overlaps.Any())
                    return Overlaps[0];

                return null;
            }

            public LineClipRecord GetLowestOverlap()
            {
                // Last entry, the line with the lowest start height; null for an empty stack.
                if (!ReferenceEquals(Overlaps, null) && Overlaps.Any())
                    return Overlaps[Overlaps.Count - 1];

                return null;
            }

            /// <summary>
            /// Moves every line in the stack so its ends sit at newPt0 and newPt1 while each end
            /// keeps its own height. The lines of one range then share their XY exactly.
            /// </summary>
            public void SetNewPoints(PointD newPt0, PointD newPt1)
            {
                int count = Overlaps.Count;

                for (int i = 0; i < count; i++)
                {
                    LineClipRecord overlap;
                    overlap = Overlaps[i];
                    PointD p0, p1;
                    overlap.GetPoints(out p0, out p1);
                    p0 = newPt0.SetZ(p0.Z);
                    p1 = newPt1.SetZ(p1.Z);
                    overlap.Line = new LineSeg(p0, p1);
                }
            }
        }

        /// <summary>
        /// A sequence of range groups along side 0. The cleanup methods expect it ordered by T0,
        /// which CollectOverlappingRecordsIntoSameList produces from sorted input.
        /// </summary>
        public class OverLappingClippingRecords : List<OverLappingClippingRecord>
        {
            public OverLappingClippingRecords() : base()
            { }

            public OverLappingClippingRecords(int capisity) : base(capisity)
            { }

            /// <summary>
            /// Splits each group into its up and down lines and keeps only the non-empty halves, so
            /// the top and bottom lists can differ in length.
            /// </summary>
            public void BuildSplitList(Polygon poly, out OverLappingClippingRecords topLines, out OverLappingClippingRecords bottomLines)
            {
                topLines = new OverLappingClippingRecords();
                bottomLines = new OverLappingClippingRecords();

                int count = Count;
                for (int i = 0; i < count; i++)
                {
                    OverLappingClippingRecord topRecords;
                    OverLappingClippingRecord bottomRecords;
                    this[i].GetUpDownStackSplit(out topRecords, out bottomRecords);

                    if (topRecords.Overlaps.Any())
                    {
                        topLines.Add(topRecords);
                    }

                    if (bottomRecords.Overlaps.Any())
                    {
                        bottomLines.Add(bottomRecords);
                    }
                }
            }

            /// <summary>
            /// Puts each record into the group whose T0 and T1 equal its own within SktMathExt's
            /// default tolerance, creating one when none matches. Records whose ranges only partly
            /// overlap end up in separate groups, so this depends on CutOverlappingSegments having
            /// run first.
            /// </summary>
            public void CollectOverlappingRecordsIntoSameList(ClippingRecords clipRecords)
            {
                int count = clipRecords.Count;
                for (int i = 0; i < count; i++)
                {
                    ClippingRecord record = clipRecords[i];

                    double t0 = record.SurfacePolyPt0T;
                    double t1 = record.SurfacePolyPt1T;

                    // see if the parent of this (assume only one of them can be the parent) exists in the list already, and if so keep an index
                    int countParentSearch = Count;
                    bool found = false;
                    int j;
                    // Linear search over all existing groups for each record.
                    for (j = 0; j < countParentSearch; j++)
                    {
                        OverLappingClippingRecord or = this[j];
                        if (!SktMathExt.EQ(or.T0, t0))
                            continue;

                        if (!SktMathExt.EQ(or.T1, t1))
                            continue;

                        found = true;
                        break;
                    }

                    if (!found)
                    {
                        // New groups are appended, so with input sorted by start t the groups stay
                        // ordered by T0.
                        OverLappingClippingRecord overLappingCList = new OverLappingClippingRecord(t0, t1);
                        Add(overLappingCList);
                        j = Count - 1;
                    }

                    if (j < 0 || j >= Count)
                        continue;


                    this[j].AddToStack(record);
                }
            }

            /// <summary>
            ///  Trims segments that form on end of one side to the t = 0 or t = 1 of the parent poly, when
            ///  they are shorter than maxSegmentSizeGapToMerge (sanity check).
            /// </summary>
            /// <param name="poly"></param>
            public void TrimTinyGaps(Polygon poly, double maxSegmentSizeGapToMerge)
            {
                // An empty list is left as it is.
                if (!this.Any())
                    return;
                // Length of side 0 in XY, which converts the gap limit from units into t.
                double tdist = poly.GetSideLengthXY(0);    // sideIndex 0 specified since baseX == SurfaceOverlapping.W

                // relative length of gap that can be in and not warrent starting a second line
                double ratio = maxSegmentSizeGapToMerge / tdist;

                // For example, with side 0 at 10000 units and a limit of 127, the ratio is 0.0127.
                // The first group is stretched to t 0, and the last to t 1, when it lies within
                // the ratio of the side's end.
                int last = Count - 1;
                OverLappingClippingRecord overLappingRecord0 = this[0];
                double r0t0 = overLappingRecord0.T0;
                if (r0t0 <= ratio)
                {
                    overLappingRecord0.T0 = 0.0;
                }

                overLappingRecord0 = this[last];
                double rpt1 = overLappingRecord0.T1;
                double dist = 1 - rpt1;
                if (dist <= ratio)
                    overLappingRecord0.T1 = 1.0;


                // Neighbouring groups closer than the ratio meet at the middle of their gap; for
                // example, ends at 0.40 and 0.41 both become 0.405. A negative gap from
                // overlapping ranges is also at or below the ratio, so such ranges are set to meet
                // at the middle as well.
                for (int i = 0; i < last; i++)
                {
                    OverLappingClippingRecord iftOverLappingRecord = this[i];
                    OverLappingClippingRecord ipoOverLappingRecord = this[i + 1];
                    double ifTt1 = iftOverLappingRecord.T1;
                    double ipoT0 = ipoOverLappingRecord.T0;
                    double gap = ipoT0 - ifTt1;

                    if (gap <= ratio)
                    {
                        // half / merge 
                        double half = ifTt1 + 0.5 * gap;
                        iftOverLappingRecord.T1 = half;
                        ipoOverLappingRecord.T0 = half;
                    }
                }
            }

            /// <summary>
            ///  Trims segments that are tinier than min
            /// </summary>
            /// <param name="poly"></param>
            public void TrimTinySegments(Polygon poly, double minSegmentSizeEpsilon)
            {
                // A group is tiny when its length on side 0, the side length times its t span, is
                // under minSegmentSizeEpsilon. For example, a side of 10000 and a range of
                // 0.400–0.410 give 100 units, which is under 127.
                int listCount = Count;
                double tdist = poly.GetSideLengthXY(0); // sideIndex 0 specified since baseX == SurfaceOverlapping.W
                for (int i = 0; i < listCount; i++)
                {
                    OverLappingClippingRecord rcd = this[i];
                    double t1 = rcd.T1;
                    double t0 = rcd.T0;
                    double tSnapOffDiffT1t0 = t1 - t0;
                    bool erase = tdist * tSnapOffDiffT1t0 < minSegmentSizeEpsilon;
                    // Dirty is also reset to false for groups that are kept, which clears any
                    // earlier mark.
                    rcd.Dirty = erase;
                    if (!erase)
                        continue;
                    // compress neighboring values to that one instead
                    bool haveLow = i > 0;
                    bool haveHigh = ((i + 1) < listCount);

                    // A tiny group's span goes to its neighbours. With both neighbours, they meet
                    // at its middle. With only a lower one, that one's end is set to the tiny
                    // group's start; with only a higher one, that one's start is set to the tiny
                    // group's end.
                    if (haveLow)
                    {
                        OverLappingClippingRecord low = this[i - 1];
                        if (haveHigh)
                        {
                            double halfWay = t0 + 0.5 * (t1 - t0);
                            low.T1 = halfWay;
                            this[i + 1].T0 = halfWay;
                        }
                        else
                        {
                            low.T1 = rcd.T0;
                        }
                    }
                    else if (haveHigh)
                        this[i + 1].T0 = rcd.T1;
                    // else - don't really care...it's wiped as a dirty thing below
                }

                // Removal happens after the loop so indices stay valid while neighbours are
                // adjusted. A neighbour changed in the loop is tested with its new range when the
                // loop reaches it.
                RemoveAll((OverLappingClippingRecord l) => l.Dirty);
            }

            /// <summary>
            /// Moves every line onto side 0 of poly at its group's T0 and T1 while keeping heights,
            /// so the ranges adjusted by the trimming steps reach the geometry. Nothing happens for
            /// an empty list.
            /// </summary>
            public void ProjectOverlapLinesToPlane(Polygon poly)
            {
                if (!this.Any())
                    return;

                LineSeg xLine = poly.GetSide(0);

                int any = Count;
                for (int i = 0; i < any; i++)
                {
                    OverLappingClippingRecord overlap = this[i];
                    PointD newPt0 = xLine.GetPointByT(overlap.T0);
                    PointD newPt1 = xLine.GetPointByT(overlap.T1);
                    overlap.SetNewPoints(newPt0, newPt1);
                }
            }

            /// <summary>
            /// Mirrors each group's range and reverses the list, so the list stays ordered by T0 on
            /// the mirrored axis.
            /// </summary>
            public void FlipTValues()
            {
                int count = Count;
                for (int i = 0; i < count; i++)
                {
                    this[i].FlipTValues();
                }

                Reverse();
            }

            /// <summary>
            /// Makes the lines on the layer it's been included into when an onRender is called for
            /// debugging purposes
            /// </summary>
            /// <param name="dp"></param>
            /// <param name="records"></param>
            /// <param name="translateBy"></param>
            public static void RenderAsLines(DisplayParams dp, OverLappingClippingRecords records, PointD translateBy)
            {
                // Draws every line of every group, shifted by translateBy; a null or empty list
                // draws nothing.
                if (records == null)
                    return;

                if (!records.Any())
                    return;

                int count = records.Count;
                for (int i = 0; i < count; i++)
                {
                    List<OverLappingClippingRecord.LineClipRecord> oLines = records[i].Overlaps;
                    int clipCount = oLines.Count;
                    for (int j = 0; j < clipCount; j++)
                    {
                        LineSeg line = oLines[j].Line.Translate(translateBy);
                        dp.engine.Line(line);
                    }
                }
            }

            /// <summary>
            /// Makes the lines on the layer it's been included into when an onRender is called for
            /// debugging purposes
            /// </summary>
            /// <param name="dp"></param>
            /// <param name="records"></param>
            public static void RenderAsLines(DisplayParams dp, OverLappingClippingRecords records)
            {
                // Draws every line of every group in place.
                if (records == null)
                    return;

                if (!records.Any())
                    return;

                int count = records.Count;
                for (int i = 0; i < count; i++)
                {
                    List<OverLappingClippingRecord.LineClipRecord> oLines = records[i].Overlaps;
                    int clipCount = oLines.Count;
                    for (int j = 0; j < clipCount; j++)
                    {
                        dp.engine.Line(oLines[j].Line);
                    }
                }
            }
        }

        /// <summary>
        /// The chosen line for each range in one direction, plus parentless connector lines that
        /// fill gaps. Records run in order along side 0 until FlipTValues reverses them.
        /// </summary>
        public class FinalClippingRecords
        {
            /// <summary>
            /// A chosen line and the t range it covers. The LineRecord is the same object that sat
            /// in the overlap stack it came from.
            /// </summary>
            public class FinalClipRecord
            {
                public OverLappingClippingRecord.LineClipRecord LineRecord;
                public double T0;
                public double T1;

                public FinalClipRecord()
                {
                    LineRecord = null;
                    T0 = 0;
                    T1 = 0;
                }

                /// <summary>
                /// Mirrors the range in the same way as OverLappingClippingRecord.FlipTValues and
                /// reverses the line.
                /// </summary>
                public void FlipTValues()
                {
                    double newT0 = 1 - T1;
                    double newT1 = 1 - T0;
                    T0 = newT0;
                    T1 = newT1;
                    LineRecord.FlipTValues();
                }
            }

            public List<FinalClipRecord> Records;
            /// <summary>
            /// True for the top list and false for the bottom list in ClipVerticalPoly; connector
            /// lines this list creates get this direction.
            /// </summary>
            public bool ClipDirection;

            public FinalClippingRecords(bool clipDirection)
            {
                Records = new List<FinalClipRecord>();
                ClipDirection = clipDirection;
            }

            /// <summary>
            /// Appends in call order. ClipVerticalPoly calls it while walking the groups in t
            /// order.
            /// </summary>
            public void AddFinalLine(OverLappingClippingRecord.LineClipRecord finalRecord, double t0, double t1)
            {
                FinalClipRecord xfr = new FinalClipRecord();
                xfr.LineRecord = finalRecord;
                xfr.T0 = t0;
                xfr.T1 = t1;

                Records.Add(xfr);
            }

            /// <summary>
            /// //itterates through the list of lines and checks if any need to fill in spaces between them
            /// </summary>
            /// <param name="height"></param>
            /// <param name="samePointEpsilon"></param>
            public void FillInTheBlanks(double height, double samePointEpsilon)
            {
                // An empty list is left as it is.
                if (!Records.Any())
                    return;

                int count = Records.Count;
                // Create a new list with the exact needed size of the current list, plus the possible two sides
                List<FinalClipRecord> newRecords = new List<FinalClipRecord>(count + 2);
                FinalClipRecord current = Records[0];
                FinalClipRecord next = current;
                // For each neighbouring pair whose end and start differ in XY by more than
                // samePointEpsilon, a connector at the given height is inserted with a t range
                // from current.T1 to next.T0. For example, with a top height of 3000, a line
                // ending at t 0.4 and the next starting at 0.6 get a connector at Z 3000 spanning
                // 0.4–0.6.
                for (int i = 0; i < count - 1; i++)
                {
                    current = next;
                    next = Records[i + 1];
                    newRecords.Add(current);
                    PointD currentP1 = current.LineRecord.Line.P1;
                    PointD nextP0 = next.LineRecord.Line.P0;
                    // Compare the two points to see if they are identical
                    if (!currentP1.IsEqualByDistanceXY(nextP0, samePointEpsilon))
                    {
                        // if not, create a new line record where we make sure we set them at the correct height

                        FinalClipRecord construct = new FinalClipRecord();
                        PointD conP0 = currentP1.SetZ(height);
                        PointD conP1 = nextP0.SetZ(height);
                        // Note that I pass a null parent pointer
                        OverLappingClippingRecord.LineClipRecord newRec = new OverLappingClippingRecord.LineClipRecord(null, new LineSeg(conP0, conP1), ClipDirection);
                        construct.LineRecord = newRec;

                        construct.T0 = current.T1;
                        construct.T1 = next.T0;

                        newRecords.Add(construct);
                    }
                }

                // give the newly constructed list to the list and forget about the old list
                next = Records[count - 1];
                newRecords.Add(next);
                Records.Clear();
                Records.AddRange(newRecords);
            }

            /// <summary>
            /// Fills in the blanks in between the first side of the polygon and any records
            /// that start further out
            /// </summary>
            /// <param name="t0"></param>
            /// <param name="minPoint"></param>
            /// <param name="height"></param>
            /// <param name="samePointEpsilon"></param>
            public void FillInBlankSideT0(double t0, PointD minPoint, double height,
                double samePointEpsilon)
            {
                // Does nothing when the list is empty, when the first record has no line, or when
                // the first line already starts at minPoint in XY. Otherwise it prepends a
                // connector at the given height from minPoint to that start, covering t0 to the
                // first record's T0.
                if (ReferenceEquals(Records, null) || !Records.Any())
                    return;

                FinalClipRecord first = Records[0];

                if (ReferenceEquals(first.LineRecord, null))
                    return;

                PointD firstPoint = first.LineRecord.Line.P0;
                if (minPoint.IsEqualByDistanceXY(firstPoint, samePointEpsilon))
                    return;

                FinalClipRecord construct = new FinalClipRecord();
                PointD conP0 = minPoint.SetZ(height);
                PointD conP1 = firstPoint.SetZ(height);
                OverLappingClippingRecord.LineClipRecord newRec =
                    new OverLappingClippingRecord.LineClipRecord(null, new LineSeg(conP0, conP1), ClipDirection);
                construct.LineRecord = newRec;

                construct.T0 = t0;
                construct.T1 = first.T0;

                Records.Insert(0, construct);
            }

            /// <summary>
            /// Mirrors FillInBlankSideT0 at the far end: when the last line does not reach maxPoint
            /// in XY, it appends a connector at the given height covering the last record's T1 to
            /// t1.
            /// </summary>
            public void FillInBlankSideT1(double t1, PointD maxPoint, double height, double samePointEpsilon)
            {
                if (Records == null || !Records.Any())
                    return;

                int count = Records.Count;
                FinalClipRecord last = Records[count - 1];

                if (ReferenceEquals(last.LineRecord, null))
                    return;

                PointD lastPoint = last.LineRecord.Line.P1;

                if (maxPoint.IsEqualByDistanceXY(lastPoint, samePointEpsilon))
                    return;


                FinalClipRecord construct = new FinalClipRecord();
                PointD conP0 = last.LineRecord.Line.P1.SetZ(height);
                PointD conP1 = maxPoint.SetZ(height);
                OverLappingClippingRecord.LineClipRecord newRec =
                    new OverLappingClippingRecord.LineClipRecord(null, new LineSeg(conP0, conP1), ClipDirection);

                construct.LineRecord = newRec;
                construct.T0 = last.T1;
                construct.T1 = t1;

                Records.Add(construct);
            }

            /// <summary>
            /// Mirrors every record and reverses the list. ClipVerticalPoly applies it only to the
            /// top list, so the top chain runs from the far end of side 0 back to its start,
            /// opposite to the bottom chain.
            /// </summary>
            public void FlipTValues()
            {
                int count = Records.Count;
                for (int i = 0; i < count; i++)
                {
                    FinalClipRecord fcr = Records[i];
                    fcr.FlipTValues();
                }

                Records.Reverse();
            }

            /// <summary>
            /// Method used to assemble the final poly lines
            /// </summary>
            /// <param name="constructedPoints"></param>
            /// <param name="samePointEpsilon"></param>
            /// <returns></returns>
            public bool ConstructLinesFrom(out GeomD constructedPoints, double samePointEpsilon)
            {
                // Builds the point chain without raising any heights.
                return ConstructLinesFrom(out constructedPoints, samePointEpsilon, 0.0);
            }

            /// <summary>
            /// Chains the records' lines into points in list order and returns true when at least
            /// two points result. Adjacent lines are taken to meet in XY, so a line's start is
            /// skipped when its height matches the previous end within samePointEpsilon and added
            /// otherwise, which forms a vertical step. For example, after an end at Z 2500, a start
            /// at 2500 is skipped and a start at 3000 is added.
            /// </summary>
            public bool ConstructLinesFrom(out GeomD constructedPoints, double samePointEpsilon,
                double raiseTheRoofsBy)
            {
                constructedPoints = new GeomD();
                if (ReferenceEquals(Records, null) || !Records.Any())
                    return false;

                int count = Records.Count;
                double lastZ = Double.MinValue;

                for (int i = 0; i < count; i++)
                {
                    FinalClipRecord cr = Records[i];
                    LineSeg line = cr.LineRecord.Line;
                    Base recordParent = cr.LineRecord.Parent;
                    PointD p0 = line.P0;
                    PointD p1 = line.P1;
   
                    // Lines from the three roof types are lifted by raiseTheRoofsBy; parentless
                    // connectors and other sources keep their heights.
                    if (!SktMathExt.EQ0(raiseTheRoofsBy))
                    {
                        // raise the roof for the roof types, because Z is subject to change and cannot retain it's zero nature
                        if (recordParent != null)
                        {
                            TypeID controlType = recordParent.SketchType;
                            if (controlType == TypeID.StdRoof2 || controlType == TypeID.RoofWireFrame || controlType == TypeID.RoofWireFrame2)
                            {
                                p0 = p0.AddZ(raiseTheRoofsBy);
                                p1 = p1.AddZ(raiseTheRoofsBy);
                            }
                        }
                        
                    }

                    // Subsequent lists are constructed from the first point in the line segment.
                    // If the z values of the items of the line segments don't match, then they are always added.
                    // Only after that point until the next intersection point do the z values matter.
                    // Avoid the dup point if it occurs

                    if (i == 0 || !SktMathExt.EQ(lastZ, p0.Z, samePointEpsilon))
                        constructedPoints.AddPoint(p0);


                    constructedPoints.AddPoint(p1);

                    // lastZ holds the end height after any lift, so the next comparison uses
                    // lifted values.
                    lastZ = p1.Z;

                }

                return (constructedPoints.Count >= 2);
            }

            /// <summary>
            /// Splits the records into runs of consecutive records that have a parent, each run a
            /// new list with this ClipDirection. Records without one, such as the connectors from
            /// the FillIn methods, are left out and end the current run. Returns false only for a
            /// null or empty list; a list of connectors alone gives true with no groups.
            /// </summary>
            public bool GetCountinousLinesGroup(out List<FinalClippingRecords> groupList)
            {
                groupList = new List<FinalClippingRecords>();
                if (ReferenceEquals(Records, null) || !Records.Any())
                    return false;

                // helper for the next iteration
                FinalClippingRecords subList = null;

                double p1T = double.MaxValue;
                Base gatherParent = null;
                int listCount = Records.Count;
                for (int i = 0; i < listCount; i++)
                {
                    FinalClipRecord rec = Records[i];
                    Base recordParent = (rec.LineRecord == null ? null : rec.LineRecord.Parent);

                    // do not include these in a list.  don't visually want dangling edges on roofs
                    if (ReferenceEquals(recordParent, null))
                    {
                        subList = null;
                        continue;
                    }

                    if ((ReferenceEquals(subList, null)) || ReferenceEquals(gatherParent, null) || !SktMathExt.EQ(rec.T0, p1T) || gatherParent.ID != recordParent.ID)
                    {
                        p1T = rec.T1;
                        gatherParent = recordParent;
                    }

                    if (ReferenceEquals(subList, null))
                    {
                        subList = new FinalClippingRecords(ClipDirection);
                        groupList.Add(subList);
                    }

                    subList.Records.Add(rec);
                }

                return true;
            }

            /// <summary>
            /// Scans in order and returns the parent of the first record that has both a line and a
            /// parent, which skips connectors.
            /// </summary>
            public bool GetFirstNonNullParent(out Base firstParent)
            {
                firstParent = null;
                if (ReferenceEquals(Records, null) || Records.Count == 0)
                    return false;

                int rcount = Records.Count;
                for (int i = 0; i < rcount; i++)
                {
                    FinalClipRecord rec = Records[i];
                    if (!ReferenceEquals(rec.LineRecord, null))
                    {
                        if (!ReferenceEquals(rec.LineRecord.Parent, null))
                        {
                            firstParent = rec.LineRecord.Parent;
                            return true;
                        }
                    }
                }

                return false;
            }

        }

        public ClippingRecords ClipLines; // the linePoints coming in that need to be trimmed
        public bool TrimTop; // Whether to produce two polygons outputs - or only trim the inner components below
        /// <summary>
        /// Together with TrimTop, chooses for each range in ClipVerticalPoly whether the highest
        /// line goes to the top outline, the lowest to the bottom, or both.
        /// </summary>
        public bool TrimBottom;

        public Polygon ExtentsPolyToTrim; // Everything in this file is assuming teh following poly.P0 = Botttom left, P1 = Bottom Right, P2 = Top Right, and P3 = Top Left

        /// <summary>
        /// The epsilon to use to snap and compare ClipLines endpoints to the MaxPoly, or points that are the same, meaning to get rid of the surface or merge them together
        /// </summary>
        public double SamePointEpsilon;

        /// <summary>
        /// Smallest segment of a surface that is allowable.  For instance, if a roof edge is in contacts at endpoints with the wall, then don't trim the small part of it.
        /// 
        /// </summary>
        public double SmallestSegmentAllowed;

        /// <summary>
        /// Epsilon for pitch roofs that must be within the same angle to be coallesed.
        /// </summary>
        public double EpsilonAngleToCoaleseBy;

        /// <summary>
        /// This is used because pitch roofs are child objects and don't know how to raise the odd and even pitched part of the traingles up to the max height of the zenith.     
        /// </summary>
        public double MustRaiseRoofsBy;


        /// <summary>
        /// Point chains built by ClipVerticalPoly from TopLines and BottomLines, or straight quad
        /// edges when construction fails.
        /// </summary>
        public GeomD TopGeomD;
        public GeomD BottomGeomD;

        /// <summary>
        /// Replaced with new lists on every ClipVerticalPoly run.
        /// </summary>
        public FinalClippingRecords TopLines;
        public FinalClippingRecords BottomLines;

        /// <summary>
        /// Result polygon: empty after a failed setup check, and a copy of ExtentsPolyToTrim after
        /// a failed or throwing clip.
        /// </summary>
        public Polygon FinalPoly;

        /// <summary>
        /// Starts with SamePointEpsilon 0, which ValidSetup rejects, so it must be set before
        /// clipping.
        /// </summary>
        public ExteriorSurfaceClip()
        {
            ExtentsPolyToTrim = null;
            ClipLines = null;
            SamePointEpsilon = 0.0;
            SmallestSegmentAllowed = 0.0;
            EpsilonAngleToCoaleseBy = 0.0;
            MustRaiseRoofsBy = 0.0;
            TopGeomD = new GeomD();
            BottomGeomD = new GeomD();
            TopLines = new FinalClippingRecords(true);
            BottomLines = new FinalClippingRecords(false);
            FinalPoly = new Polygon();

        }

        /// <summary>
        /// Does nothing when the document has no exterior level.
        /// </summary>
        public static void ClipAllExteriorSurfaces(Document doc)
        {
            Level exLevel = doc.GetExteriorLevel();
            if (exLevel == null)
                return;

            ClipAllExteriorSurfaces(doc, exLevel.GetExteriorSurfaces());
        }

        public static void ClipAllExteriorSurfaces(Document doc, IEnumerable<ExteriorSurface> exSurfs)
        {
            // sanity check when called programatically
            if (!exSurfs.Any())
                return;

            // One collector is shared by all surfaces, so when Clip uses it, the document's roofs
            // are read at most once.
            var collector = new ClippableCollector(doc);
            foreach (ExteriorSurface exSurf in exSurfs)
                exSurf.Clip(collector);
        }

        /// <summary>
        /// Requires clip lines, an extents polygon, a positive SamePointEpsilon and a polygon that
        /// passes the vertical quad test at 1E-3. An empty ClipLines list passes.
        /// </summary>
        public bool ValidSetup()
        {
            // sanitize inputs
            bool clipLinesExist = !ReferenceEquals(ClipLines, null);
            bool extentsExist = !ReferenceEquals(ExtentsPolyToTrim, null);
            bool hasSamePointEpsilon = SamePointEpsilon > 0.0;
            if (!clipLinesExist || !extentsExist || !hasSamePointEpsilon)
                return false;

            if (!Polygon.IsValidVerticalQuad(ExtentsPolyToTrim, 1E-3))
                return false;

            return true;
        }

        /// <summary>
        /// Runs the pipeline on ClipLines and ExtentsPolyToTrim and returns false when the final
        /// polygon can't be built. ClipVerticalPolySafe validates the setup before calling it.
        /// </summary>
        bool ClipVerticalPoly()
        {
            // Trims to side 0 for width and to side 1 for height; GetTrimmed changes the records
            // in ClipLines in place.
            ClippingRecords localRenderLines = ClipLines.GetTrimmed(ExtentsPolyToTrim, 0, 1, SamePointEpsilon); // given a poly0

            // sort by their left most point (0) side of the poly
            localRenderLines.Sort(ClippingRecord.SortToByTValue);
            // Needs the sorted input above. Afterwards, overlapping ranges are identical and can
            // be grouped.
            localRenderLines.CutOverlappingSegments();

            // the cutting can leave the list unsorted
            localRenderLines.Sort(ClippingRecord.SortToByTValue);
            OverLappingClippingRecords lineRecords = new OverLappingClippingRecords();

            // Groups records by identical range, each stack ordered with the highest line first.
            lineRecords.CollectOverlappingRecordsIntoSameList(localRenderLines);

            // now do some sanitorial work on the scanned records
            lineRecords.TrimTinySegments(ExtentsPolyToTrim, SmallestSegmentAllowed);

            // SmallestSegmentAllowed serves both as the minimum group length and as the largest
            // gap closed, in units along side 0.
            lineRecords.TrimTinyGaps(ExtentsPolyToTrim, SmallestSegmentAllowed);

            // After this, every line in a group sits at its group's final range on side 0.
            lineRecords.ProjectOverlapLinesToPlane(ExtentsPolyToTrim);

            PointD baseline0 = ExtentsPolyToTrim.P0;
            PointD overSidePt0 = ExtentsPolyToTrim.P2;  // because 0-based index P2 is the far corner

            // Fresh lists for each run, so results from an earlier run do not carry over.
            TopLines = new FinalClippingRecords(true);
            BottomLines = new FinalClippingRecords(false);

            int count = lineRecords.Count;

            for (int i = 0; i < count; i++)
            {
                OverLappingClippingRecord clipping = lineRecords[i];
                int decisionCount = clipping.Overlaps.Count;
                if (decisionCount > 0)
                {
                    bool trimThisUp = false;
                    bool trimThisDown = false;

                    // With both trims, a range covered by one line sends it to the top only, while
                    // two or more send the highest to the top and the lowest to the bottom. With
                    // only TrimBottom, the lowest goes to the bottom; otherwise, including when
                    // neither flag is set, the highest goes to the top. ClipUp values on the lines
                    // are not consulted here.
                    if (TrimTop && TrimBottom)
                    {
                        if (decisionCount == 1)
                            trimThisUp = true;
                        else
                        {
                            trimThisUp = true;
                            trimThisDown = true;
                        }
                    }
                    else if (TrimBottom)
                        trimThisDown = true;
                    else
                        trimThisUp = true;

                    // we want to maximize the roof
                    if (trimThisUp)
                    {
                        OverLappingClippingRecord.LineClipRecord highestOverlap = clipping.GetHighestOverlap();
                        TopLines.AddFinalLine(highestOverlap, clipping.T0, clipping.T1);
                    }

                    if (trimThisDown)
                    {
                        OverLappingClippingRecord.LineClipRecord lowestOverlap = clipping.GetLowestOverlap();
                        BottomLines.AddFinalLine(lowestOverlap, clipping.T0, clipping.T1);
                    }
                }
            }

            // Top gaps are filled at the quad's top height, the Z of P2, and bottom gaps at its
            // base height, the Z of P0, including gaps at either end of side 0.
            TopLines.FillInTheBlanks(overSidePt0.Z, SamePointEpsilon);
            TopLines.FillInBlankSideT0(0.0, baseline0, overSidePt0.Z, SamePointEpsilon);
            TopLines.FillInBlankSideT1(1.0, overSidePt0, overSidePt0.Z, SamePointEpsilon);
            BottomLines.FillInTheBlanks(baseline0.Z, SamePointEpsilon);
            BottomLines.FillInBlankSideT0(0.0, baseline0, baseline0.Z, SamePointEpsilon);
            BottomLines.FillInBlankSideT1(1.0, overSidePt0, baseline0.Z, SamePointEpsilon);
            // Reversing the top makes it run from P2's end back toward P0's, so the two chains
            // follow the outline in opposite directions.
            TopLines.FlipTValues();

            // baseline1 is P2 dropped to the base height and upperSidePt1 is P0 raised to the top
            // height; these are the fallback ends of each chain.
            PointD baseline1 = overSidePt0.SetZ(baseline0.Z);
            PointD upperSidePt0 = overSidePt0;
            PointD upperSidePt1 = baseline0.SetZ(overSidePt0.Z);

            // With no bottom lines, the bottom falls back to the straight base edge.
            if (!BottomLines.ConstructLinesFrom(out BottomGeomD, SamePointEpsilon))
            {
                BottomGeomD = new GeomD(2);
                BottomGeomD.AddPoint(baseline0);
                BottomGeomD.AddPoint(baseline1);
            }

            // Roof lines in the top chain are raised by MustRaiseRoofsBy. With no top lines, the
            // top falls back to the straight top edge from P2's end to P0's.
            if (!TopLines.ConstructLinesFrom(out TopGeomD, SamePointEpsilon, MustRaiseRoofsBy))
            {
                TopGeomD = new GeomD(2);
                TopGeomD.AddPoint(upperSidePt0);
                TopGeomD.AddPoint(upperSidePt1);
            }

            if (!ManualEditPolygon.ConstructVerticalPolygonFromGeomDs(TopGeomD, BottomGeomD, out FinalPoly))
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only when the setup is valid and the clip succeeds. Any exception is caught
        /// and turned into the extents fallback.
        /// </summary>
        public bool ClipVerticalPolySafe()
        {
            try
            {
                // sanitize inputs
                if (!ValidSetup())
                {
                    // An invalid setup gives an empty polygon rather than the extents, which may
                    // be null at this point.
                    FinalPoly = new Polygon();
                    return false;
                }

                if (!ClipVerticalPoly())
                {
                    FinalPoly = new Polygon(ExtentsPolyToTrim); // maintain the extents polyToTrim when something goes wrong
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                FinalPoly = new Polygon(ExtentsPolyToTrim); // maintain the extents polyToTrim when something goes wrong
                return false;
            }
        }
    }
}
