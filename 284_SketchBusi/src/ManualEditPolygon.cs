/*
 * Keeps one editable polygon, EditedPoly, and handles its drawing, hit tests, edit handles, stream
 * IO and geometric edits. Each side and vertex handle carries a lambda that reads its position
 * from the current EditedPoly by handle index, so handles follow later edits. Each handle also
 * carries a HandleData or VertexHandleData that records this object's Id and the index. The break
 * operations take an ExteriorSurface.PreExSurfBreakOpData, rebuild EditedPoly with inserted
 * points, and return a fresh handle record plus a reselect flag so the caller can target the new
 * piece. The static helpers reshape extents quads, move a side the way a room wall moves by
 * intersecting it with its neighbours, merge short sides and collinear vertices, and split a
 * vertical polygon into top and bottom chains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Interface;

namespace Sketch.Busi
{
    /// <summary>
    /// represents a designer defined polygon.
    /// </summary>
    [Serializable]
    public class ManualEditPolygon : IDumpableObject
    {
        /// <summary>
        /// Public static and not readonly, so assigning either field changes the handle type that
        /// every instance stamps on the handles it creates from then on.
        /// </summary>
        public static SKT_EH_TYPE_ID EditHandleTypeIDLine = SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE;
        public static SKT_EH_TYPE_ID EditHandleTypeIDVertex = SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX;
        /// <summary>
        /// Copied into PolyId of each side handle, vertex handle and BreakSegment/BreakVertex
        /// record so a caller can tell which polygon a handle belongs to; Read and Write do not
        /// store it.
        /// </summary>
        public int Id;
        /// <summary>
        /// Plain data holder for a drag target: the owning polygon's Id, a validity flag, a
        /// top-line flag, the line being edited and its side index.
        /// </summary>
        public class DragDescription
        {
            public int PolyId;
            public bool DdIsValid;
            public bool DdOnTopLine;
            public LineSeg EditLine;
            public int SegmentId;

            public DragDescription()
            {
            }
        }

        /// <summary>
        /// Plain data for a pending side break: polygon Id, top-line flag, side index, break index
        /// and the two line parameters T0 and T1 along that side.
        /// </summary>
        public class PreBreakHandleData
        {
            public int PolyId;
            public bool PbOnTopLine;
            public int PbSegmentId;
            public int PbBreakIndex;
            public double T0;
            public double T1;

            public PreBreakHandleData()
            {
            }
        }

        /// <summary>
        /// Same as PreBreakHandleData but with a single parameter T0, as one vertex break needs
        /// only one position.
        /// </summary>
        public class PreBreakVertexHandleData
        {
            public int PolyId;
            public bool PbOnTopLine;
            public int PbSegmentId;
            public int PbBreakIndex;
            public double T0;

            public PreBreakVertexHandleData()
            {
            }
        }

        /// <summary>
        /// Set as DataReference of every side handle. EhSegmentId is a side index where side i runs
        /// from vertex i to the next vertex. SetSideLikeRoomWall may rewrite EhSegmentId and sets
        /// HasBeenUpdated when vertices were removed during coalescing.
        /// </summary>
        public class HandleData
        {
            public int PolyId;
            public bool EhTopLine;
            public int EhSegmentId;
            public bool HasBeenUpdated;

            public HandleData()
            {
            }
        }

        /// <summary>
        /// Set as DataReference of every vertex handle; GetEditHandleVertex and BreakVertex always
        /// store the same index in EhSegmentId and EhVertexId.
        /// </summary>
        public class VertexHandleData
        {
            public int PolyId;
            public bool EhTopLine;
            public int EhSegmentId;
            public int EhVertexId;

            public VertexHandleData()
            {
            }
        }

        /// <summary>
        /// Break and coalesce operations assign a newly built Polygon here. Translate, Transform
        /// and SetSideLikeRoomWall change the current instance in place.
        /// </summary>
        public Polygon EditedPoly { get; private set; }

        /// <summary>
        /// Builds EditedPoly with the Polygon copy constructor, or an empty Polygon when null is
        /// passed. Id starts at 0.
        /// </summary>
        public ManualEditPolygon(Polygon initalPoly)
        {
            if (initalPoly != null)
                EditedPoly = new Polygon(initalPoly);
            else
                EditedPoly = new Polygon();
            Id = 0;
        }
        /// <summary>
        /// Same as the single-argument constructor, but stores the given id so the handles and
        /// records this object creates carry it as PolyId.
        /// </summary>
        public ManualEditPolygon(Polygon initalPoly, int id)
        {
            if (initalPoly != null)
                EditedPoly = new Polygon(initalPoly);
            else
                EditedPoly = new Polygon();
            Id = id;
        }

        /// <summary>
        /// cpy is dereferenced directly, so it must not be null; its polygon goes through the
        /// Polygon copy constructor and its Id is copied.
        /// </summary>
        public ManualEditPolygon(ManualEditPolygon cpy)
        {
            EditedPoly = new Polygon(cpy.EditedPoly);
            Id = cpy.Id;
        }

        /// <summary>
        /// Appends every bottom point and then every top point in their stored order, with no
        /// reversal and no removal of shared corners. The order of tops must therefore already
        /// continue from where bottom ends. Compare ConstructVerticalPolygonFromGeomDs, which drops
        /// shared corners.
        /// </summary>
        public static Polygon BuildPolygon(ManualEditPolygon bottom, ManualEditPolygon tops)
        {
            Polygon bottomPoly = bottom.EditedPoly;
            Polygon topsPoly = tops.EditedPoly;
            var returnPoly = new Polygon();

            returnPoly.AddPoints(bottomPoly);
            returnPoly.AddPoints(topsPoly);
            return returnPoly;
        }

        #region DISPLAY

        /// <summary>
        /// Draws the polygon unfilled along its own surface normal, then draws its edges as red
        /// solid lines through ExteriorSurfaceOperator.RenderAsLines.
        /// </summary>
        public void CameraDisplay(DisplayParams dp)
        {
            PointD normal = EditedPoly.GetSurfaceNormal();
            // Manual edit always has a single polygon
            dp.engine.Polygon(EditedPoly, normal, RenderFillType.RFT_NONE);
            // Pen colour and line style are set after the polygon call, so they apply to the edge
            // lines drawn next.
            dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);

            ExteriorSurfaceOperator.RenderAsLines(dp, EditedPoly);
        }

        /// <summary>
        /// Plan view draws nothing here, and the two measurement queries below always report false,
        /// so this object offers no measurements.
        /// </summary>
        public void PlanDisplay(DisplayParams dp)
        {
        }

        public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            return false;
        }

        public bool GetLinearMeasurement(LinearMeasurement mmt, ref PointD pt0, ref PointD pt1)
        {
            return false;
        }

        #endregion DISPLAY

        #region INTERACTIVE

        /// <summary>
        /// Returns a hit count of 1 when the point lies inside EditedPoly and 0 otherwise, as
        /// judged by Polygon.IsPtInside.
        /// </summary>
        public int PlanSelect(DisplayParams dp, PointD pt)
        {
            int result = 0;
            if (EditedPoly.IsPtInside(pt))
                result = 1;
            return result;
        }

        /// <summary>
        /// Returns 1 when the rectangle overlaps EditedPoly and 0 otherwise.
        /// </summary>
        public int PlanSelect(DisplayParams dp, Rect rect)
        {
            if (rect.Overlap(EditedPoly))
                return 1;
            return 0;
        }

        public BoundingCube GetBoundingCube(DisplayParams dp)
        {
            return EditedPoly.GetBoundingCube();
        }

        /// <summary>
        /// Builds handles for every side and every vertex, because omitLastLine is false.
        /// </summary>
        public bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos, Base baseObj)
        {

            return GetEditHandleInfos(dp, ehInfos, baseObj, false);
        }

        /// <summary>
        /// Adds side handles first and then vertex handles to ehInfos, all sharing one surface
        /// normal that is computed once. Returns false and adds nothing when there are no points.
        /// </summary>
        public bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos, Base baseObj, bool omitLastLine)
        {
            IEnumerable<PointD> pts = GetPoints();
            {
                if (pts == null) return false;
            }

            int count = pts.Count();
            if (count == 0) return false;

            PointD editPolygonNormal = EditedPoly.GetSurfaceNormal();

            // With omitLastLine, sides 1 to count-3 and vertices 1 to count-2 get handles. For
            // example, with 6 points it makes sides 1, 2, 3 and vertices 1 to 4. Sides 0, 4 and
            // the closing side 5, and the end vertices 0 and 5, get no handle.
            int startIndexL = 0; int endIndexL = count;
            int startIndexV = 0; int endIndexV = count;
            if (omitLastLine)
            {
                endIndexL -= 2;
                startIndexL = 1;
                endIndexV -= 1;
                startIndexV = 1;
            }

            for (int i = startIndexL; i < endIndexL; i++)
            {
                GetEditHandleSegment(ehInfos, baseObj, i, editPolygonNormal);
            }

            for (int i = startIndexV; i < endIndexV; i++)
            {
                GetEditHandleVertex(ehInfos, baseObj, i, editPolygonNormal);
            }

            return true;
        }

        /// <summary>
        /// Works out the surface normal on each call; when adding many handles, GetEditHandleInfos
        /// computes it once and calls the four-argument overload instead.
        /// </summary>
        public void GetEditHandleSegment(EHInfos ehInfos, Base baseObj, int segmentIndex)
        {
            PointD editPolygonNormal = EditedPoly.GetSurfaceNormal();
            GetEditHandleSegment(ehInfos, baseObj, segmentIndex, editPolygonNormal);
        }

        /// <summary>
        /// The lambda captures this object and staticNormal. Each time a handle is re-derived, it
        /// reads the side midpoint from the current EditedPoly using the handle's own HandleIndex.
        /// After a break or coalesce, the handle therefore follows whatever side now has that
        /// index, while the rotation normal stays as it was when the handle was made.
        /// </summary>
        public void GetEditHandleSegment(EHInfos ehInfos, Base baseObj, int segmentIndex, PointD staticNormal)
        {
            EditHandleInfo.DerivePosition derivePosition =
                (rederiveInfo) =>
                {
                    // The polygon can shrink after the handle is made, for example through
                    // coalescing; returning false stops an out-of-range side lookup.
                    if (rederiveInfo.HandleIndex >= EditedPoly.Count) return false;
                    rederiveInfo.RotationNormal = staticNormal;
                    rederiveInfo.Position = EditedPoly.GetSideMidPoint(rederiveInfo.HandleIndex);
                    return true;
                };

            var ehInfo = new EditHandleInfo(baseObj, EditHandleTypeIDLine, segmentIndex, false, derivePosition);

            // The record tells the caller which polygon and side the handle edits; HasBeenUpdated
            // and EhTopLine keep their defaults.
            var edData = new HandleData();
            edData.PolyId = Id;
            edData.EhSegmentId = segmentIndex;
            ehInfo.DataReference = edData;

            ehInfos.Add(ehInfo);
        }

        public void GetEditHandleVertex(EHInfos ehInfos, Base baseObj, int vertexIndex)
        {
            PointD editPolygonNormal = EditedPoly.GetSurfaceNormal();
            GetEditHandleVertex(ehInfos, baseObj, vertexIndex, editPolygonNormal);
        }

        /// <summary>
        /// Vertex counterpart of the side overload: position is re-read from EditedPoly.GetPoint by
        /// HandleIndex each time, with the captured normal.
        /// </summary>
        public void GetEditHandleVertex(EHInfos ehInfos, Base baseObj, int vertexIndex, PointD staticNormal)
        {
            EditHandleInfo.DerivePosition derivePosition =
                (rederiveInfo) =>
                {
                    if (rederiveInfo.HandleIndex >= EditedPoly.Count) return false;
                    rederiveInfo.RotationNormal = staticNormal;
                    rederiveInfo.Position = EditedPoly.GetPoint(rederiveInfo.HandleIndex);
                    return true;
                };

            var ehInfo = new EditHandleInfo(baseObj, EditHandleTypeIDVertex, vertexIndex, false, derivePosition);

            // The vertex index goes into both EhSegmentId and EhVertexId, matching the record
            // BreakVertex returns.
            var edData = new VertexHandleData();
            edData.PolyId = Id;
            edData.EhSegmentId = vertexIndex;
            edData.EhVertexId = vertexIndex;
            ehInfo.DataReference = edData;

            ehInfos.Add(ehInfo);
        }

        /// <summary>
        /// Handle positions come from the DerivePosition lambdas instead, so this always reports
        /// the origin and false.
        /// </summary>
        public bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            pt = PointD.Origin;
            return false;
        }

        #endregion INTERACTIVE

        #region SAVING and COPYING

        /// <summary>
        /// Discards the current polygon and fills a new one from the field tagged
        /// ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS. It returns true without checking the read. Id
        /// is left unchanged.
        /// </summary>
        public bool Read(InStream stream)
        {
            EditedPoly = new Polygon();
            stream.ReadField(SketchTag.ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS, EditedPoly);
            return true;
        }

        /// <summary>
        /// Uses the same tag that Read expects, so the two methods pair up. Only the polygon is
        /// written; Id is not.
        /// </summary>
        public void Write(OutStream stream)
        {
            stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS, EditedPoly, false);
        }

        /// <summary>
        /// Projects pointToReach onto the line from vertex ptIndexFar (t = 0) to vertex ptIndex (t
        /// = 1). SnapT is not clamped here, so the returned point can lie beyond either vertex
        /// along that line.
        /// </summary>
        public PointD GetPointByVector(int ptIndex, int ptIndexFar, PointD pointToReach)
        {
            PointD farPt = EditedPoly.GetPoint(ptIndexFar);
            PointD p0 = EditedPoly.GetPoint(ptIndex);
            var l0 = new LineSeg(farPt, p0);
            double t0 = l0.SnapT(pointToReach);
            return l0.GetPointByT(t0);
        }

        /// <summary>
        /// Tolerates a null EditedPoly and changes the polygon in place.
        /// </summary>
        public void Transform(Transform transform)
        {
            EditedPoly?.Transform(transform);
        }


        /// <summary>
        /// Always outputs a fresh object with Id 0, even when the stream is null and false is
        /// returned, so callers get a usable empty polygon on failure.
        /// </summary>
        public static bool Read(InStream stream, out ManualEditPolygon manualEditPoly)
        {
            manualEditPoly = new ManualEditPolygon(new Polygon());
            if (stream == null)
                return false;

            return manualEditPoly.Read(stream);

        }
        // Implement IO calls for manualEdit Polys
        public static void Write(OutStream stream, ManualEditPolygon manualEditPoly)
        {
            // Null stream or polygon writes nothing and reports nothing.
            if (stream == null || manualEditPoly == null)
                return;

            manualEditPoly.Write(stream);
        }


        /// <summary>
        /// Forwards to Polygon.DumpPoints for IDumpableObject.
        /// </summary>
        public string DumpPoints()
        {
            return EditedPoly.DumpPoints();
        }
        #endregion SAVING and COPYING

        #region UTILS

        /// <summary>
        /// Moves every vertex of EditedPoly in place by the vector.
        /// </summary>
        public void Translate(PointD translateVector)
        {
            EditedPoly.Translate(translateVector);
        }

        /// <summary>
        /// Finds the side whose perpendicular foot from pt lies within the side and is closest.
        /// Sides are only considered when the snapped t is in [0, 1]. If no side qualifies, it
        /// returns false with nearestLine still null and distanceSq at Double.MaxValue. With
        /// omitLastLine, the closing side from the last vertex to vertex 0 is skipped.
        /// </summary>
        public bool GetNearestEditLineToPoint(PointD pt, out LineSeg nearestLine, out double distanceSq, out int segmentId, bool omitLastLine)
        {
            nearestLine = null;
            distanceSq = Double.MaxValue;
            segmentId = -1;

            IEnumerable<PointD> pts = GetPoints();
            {
                if (pts == null)
                {
                    nearestLine = LineSeg.Empty;
                    return false;
                }
            }

            // Copies into a list so points can be indexed and counted once.
            List<PointD> ptsList = new List<PointD>(pts);

            int count = ptsList.Count;
            if (count == 0)
            {
                nearestLine = LineSeg.Empty;
                return false;
            }

            // Starting prev at the last vertex makes the first pass test the closing side from the
            // last vertex to vertex 0.
            PointD prev = ptsList[count - 1]; // first

            for (int pointId = 0; pointId < count; ++pointId)
            {
                PointD currPoint = ptsList[pointId];
                // pointId 0 is the pass for the closing side, so skipping it here only removes
                // that one side from the search.
                if (pointId == 0 & omitLastLine)
                {
                    // skip last
                    prev = currPoint;
                    continue;
                }
                LineSeg line = new LineSeg(prev, currPoint);
                double t = line.SnapT(pt);
                // A foot outside 0..1 means pt is beyond one end of this side; the side is ignored
                // instead of measured to its nearest endpoint.
                if (t < 0 || t > 1)
                {
                    prev = currPoint;
                    continue;
                }
                PointD snappedPoint = line.GetPointByT(t);

                // Get distance
                var measuredDistanceSq = snappedPoint.DistanceSquared(pt);
                // The strict less-than keeps the earlier side when two sides are equally close.
                if (measuredDistanceSq < distanceSq)
                {
                    distanceSq = measuredDistanceSq;
                    // The loop records the side's end vertex, not its start; the lines below turn
                    // it into a GetSide index.
                    segmentId = pointId;
                }
                prev = currPoint;
            }
            if (segmentId >= 0)
            {
                // Shifts from end vertex to start vertex, so side numbering matches GetSide. For
                // example, with 4 points, a best match found at pointId 0 (side from vertex 3 to
                // 0) becomes -1 and then wraps to 3.
                segmentId--;

                if (segmentId < 0) segmentId = count - 1;

                nearestLine = EditedPoly.GetSide(segmentId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A vertex break takes precedence over alternateBehavior. Otherwise alternateBehavior
        /// picks BreakSegment and the default is BreakSegmentSquare. All three receive the same
        /// fixed distance tolerance of 25.4.
        /// </summary>
        public bool DoBreak(Object record, bool isVertex, bool alternateBehavior, out Object newRecord, out bool reselectEditHandle)
        {
            if (isVertex)
            {
                return BreakVertex(record, out newRecord, out reselectEditHandle, 25.400000000000002);
            }
            if (alternateBehavior)
            {
                return BreakSegment(record, out newRecord, out reselectEditHandle, 25.400000000000002);
            }
            return BreakSegmentSquare(record, out newRecord, out reselectEditHandle, 25.400000000000002);
        }

        /// <summary>
        /// Splits one side by inserting the break point twice after the side's start vertex. Side s
        /// becomes start to N, then a zero-length side N to N, then N to the old end, which adds
        /// two vertices. t0 within the tolerance of either end is rejected, and so is a side of
        /// zero length.
        /// </summary>
        bool BreakSegmentSquareSingle(ExteriorSurface.PreExSurfBreakOpData manualEditRec, out Object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
        {
            newRecord = null;
            reselectEditHandle = false;

            var segmentId = manualEditRec.BreakOpDataReference.SegmentId;
            var handleIndex = manualEditRec.HandleIndex;
            double t0 = manualEditRec.T0;

            var baseLine = EditedPoly.GetSide(segmentId);

            double baseLineLength = baseLine.GetLength();
            if (SktMathExt.EQ0(baseLineLength))
            {
                return false;
            }


            // Turns the distance tolerance into a fraction of the side length. For example, a side
            // of length 254 with tolerance 25.4 gives 0.1, so t0 must be clear of 0.1 from both
            // ends.
            double samePointEpsilonT = samePointEpsilonDistance / baseLineLength;
            if (SktMathExt.LE0(t0, samePointEpsilonT)) return false;
            if (SktMathExt.GE1(t0, samePointEpsilonT)) return false;

            PointD newSegmentPoint0 = baseLine.GetPointByT(t0);

            var currentPoly = new Polygon();
            int count = EditedPoly.Count;
            // Handle index 0 targets the first piece (start to N, still side s); any other value
            // targets the piece after the zero-length side, which is side s + 2.
            var offset = handleIndex == 0 ? 0 : 2;

            for (int i = 0; i < count; i++)
            {
                PointD current = EditedPoly[i];
                if (segmentId == i)
                {
                    currentPoly.AddPoint(current);

                    // breakpoint
                    currentPoly.AddPoint(newSegmentPoint0);
                    // The doubled point forms a zero-length side between the two halves, which a
                    // later drag can open up.
                    currentPoly.AddPoint(newSegmentPoint0);
                }
                else
                {
                    currentPoly.AddPoint(current);
                }
            }

            // Replaces the polygon wholesale; existing handles re-derive by index, so indices
            // after s now refer to sides shifted by two.
            EditedPoly = currentPoly;

            var manualEditRec0 = new HandleData();
            // No wrap is needed: s + 2 is at most the old count + 1, which is the last index of
            // the new polygon.
            manualEditRec0.EhSegmentId = segmentId + offset;

            newRecord = manualEditRec0;
            return true;
        }

        /// <summary>
        /// Inserts N0, N0, N1, N1 after vertex s, giving sides s (start to N0), s + 1 (zero
        /// length), s + 2 (N0 to N1), s + 3 (zero length) and s + 4 (N1 to old end). No tolerance
        /// or zero-length checks are made here.
        /// </summary>
        bool BreakSegmentSquareDouble(ExteriorSurface.PreExSurfBreakOpData manualEditRec, out Object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
        {
            reselectEditHandle = false;


            Int32 segmentId = manualEditRec.BreakOpDataReference.SegmentId;
            Int32 handleIndex = manualEditRec.HandleIndex;
            Double t0 = manualEditRec.T0;
            Double t1 = manualEditRec.T1;

            var baseLine = EditedPoly.GetSide(segmentId);

            PointD newSegmentPoint1 = baseLine.GetPointByT(t1);
            PointD newSegmentPoint0 = baseLine.GetPointByT(t0);

            var currentPoly = new Polygon();
            int count = EditedPoly.Count;

            for (int i = 0; i < count; i++)
            {
                currentPoly.AddPoint(EditedPoly[i]);

                if (segmentId == i)
                {
                    // breakpoint
                    currentPoly.AddPoint(newSegmentPoint0);
                    currentPoly.AddPoint(newSegmentPoint0);
                    currentPoly.AddPoint(newSegmentPoint1);
                    currentPoly.AddPoint(newSegmentPoint1);
                }
            }

            EditedPoly = currentPoly;

            int offset = 0;
            // Handle index 0 maps to the first piece s, 1 to the middle piece s + 2 and 2 to the
            // last piece s + 4, so the new handle lands on the piece the user picked.
            if (handleIndex == 1)
            {
                offset = 2;
            }
            else if (handleIndex == 2)
            {
                offset = 4;
            }

            var manualEditRec0 = new HandleData();
            // CircIndex wraps the result so it stays a valid side index of the grown polygon.
            manualEditRec0.EhSegmentId = EditedPoly.CircIndex(segmentId + offset);

            newRecord = manualEditRec0;
            return true;
        }

        /// <summary>
        /// Checks the record type and its BreakOpDataReference, then uses a two-point insertion
        /// when IsSingleBreak is true and a four-point insertion otherwise.
        /// </summary>
        public bool BreakSegmentSquare(Object record, out Object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
        {
            newRecord = null;
            reselectEditHandle = false;

            var manualEditRec = record as ExteriorSurface.PreExSurfBreakOpData;
            if (manualEditRec == null || manualEditRec.BreakOpDataReference == null) return false;

            if (manualEditRec.IsSingleBreak())
            {
                if (!BreakSegmentSquareSingle(manualEditRec, out newRecord, out reselectEditHandle, samePointEpsilonDistance))
                {
                    return false;
                }
            }
            else
            {
                if (!BreakSegmentSquareDouble(manualEditRec, out newRecord, out reselectEditHandle, samePointEpsilonDistance))
                {
                    return false;
                }
            }

            // The caller is told to reselect only after a successful break; every failure path
            // leaves reselectEditHandle false.
            reselectEditHandle = true;
            return true;

        }

        /// <summary>
        /// Splits side s at t0 and t1 without doubled points. An end within the tolerance reuses
        /// the existing vertex instead of inserting one. For example, with 4 points, s = 1, t0 =
        /// 0.3 and t1 = 0.6, the result is V0, V1, N0, N1, V2, V3. With handle index 1, the new
        /// record points at side 2, which runs N0 to N1.
        /// </summary>
        public bool BreakSegment(Object record, out Object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
        {
            newRecord = null;
            reselectEditHandle = false;

            var manualEditRec = record as ExteriorSurface.PreExSurfBreakOpData;
            if (manualEditRec == null || manualEditRec.BreakOpDataReference == null) return false;

            Int32 segmentId = manualEditRec.BreakOpDataReference.SegmentId;
            Int32 handleIndex = manualEditRec.HandleIndex;
            Double t0 = manualEditRec.T0;
            Double t1 = manualEditRec.T1;

            PointD newSegmentPoint0;
            PointD newSegmentPoint1;

            var baseLine = EditedPoly.GetSide(segmentId);

            var baseLineLength = baseLine.GetLength();
            if (SktMathExt.EQ0(baseLineLength))
            {
                return false;
            }

            // As in the square break, the tolerance becomes a fraction of the side; for example, a
            // length of 254 and a tolerance of 25.4 give 0.1.
            var samePointEpsilonT = samePointEpsilonDistance / baseLineLength;
            var index1 = EditedPoly.CircIndex(segmentId + 1);

            // Only t0 is tested against the start and only t1 against the end; t0 is never
            // compared with the far end.
            var isZero = SktMathExt.LE0(t0, samePointEpsilonT);
            if (isZero)
            {
                // Near the start, the start vertex itself stands in for N0, so no new point is
                // added at that end.
                newSegmentPoint0 = EditedPoly.GetPoint(segmentId);
            }
            else
            {
                newSegmentPoint0 = baseLine.GetPointByT(t0);
            }

            var isOne = SktMathExt.GE1(t1, samePointEpsilonT);
            if (isOne)
            {
                newSegmentPoint1 = EditedPoly.GetPoint(index1);
            }
            else
            {
                newSegmentPoint1 = baseLine.GetPointByT(t1);
            }

            var currentPoly = new Polygon();
            var count = EditedPoly.Count;

            for (var i = 0; i < count; i++)
            {
                // At the side's start vertex, either keep it alone (N0 is that vertex) or keep it
                // and follow it with N0.
                if (segmentId == i)
                {
                    if (isZero)
                    {
                        currentPoly.AddPoint(newSegmentPoint0);
                    }
                    else
                    {
                        currentPoly.AddPoint(EditedPoly[i]);
                        // breakpoint
                        currentPoly.AddPoint(newSegmentPoint0);
                    }
                }
                else if (index1 == i && i != 0)
                {
                    // At the side's end vertex, N1 goes before it. When N1 is that vertex, only
                    // one copy is added. The i != 0 guard leaves the closing side to the block
                    // after the loop.
                    if (isOne)
                    {
                        currentPoly.AddPoint(newSegmentPoint1);
                    }
                    else
                    {
                        currentPoly.AddPoint(newSegmentPoint1);
                        currentPoly.AddPoint(EditedPoly[i]);
                    }
                }
                else
                {
                    currentPoly.AddPoint(EditedPoly[i]);
                }
            }

            // When the broken side is the closing side, N1 belongs between the last vertex and
            // vertex 0, so it is appended after the loop.
            if (index1 == 0)
            {
                currentPoly.AddPoint(newSegmentPoint1);
            }

            EditedPoly = currentPoly;

            var manualEditRec0 = new HandleData();
            // Not wrapped with CircIndex; the new side index is the start side plus the chosen
            // handle index.
            manualEditRec0.EhSegmentId = segmentId + handleIndex;
            manualEditRec0.PolyId = Id;

            newRecord = manualEditRec0;
            reselectEditHandle = true;
            return true;
        }

        /// <summary>
        /// Inserts one point after vertex s. An interior t0 adds a new point on the side. A t0
        /// within the tolerance of either end copies that end vertex, which leaves a zero-length
        /// side beside it. The returned record points at the inserted vertex s + 1 so that it can
        /// be dragged straight away.
        /// </summary>
        public bool BreakVertex(Object breakDataObject, out Object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
        {
            newRecord = null;
            reselectEditHandle = false;

            var manualEditRec = breakDataObject as ExteriorSurface.PreExSurfBreakOpData;
            if (manualEditRec == null || manualEditRec.BreakOpDataReference == null) return false;

            Int32 segmentId = manualEditRec.BreakOpDataReference.SegmentId;
            Double t0 = manualEditRec.T0;
            var baseLine = EditedPoly.GetSide(segmentId);

            double baseLineLength = baseLine.GetLength();
            if (SktMathExt.EQ0(baseLineLength))
            {
                return false;
            }
            // Distance tolerance as a fraction of side length; for example, 25.4 over a length of
            // 127 gives 0.2.
            double samePointEpsilonT = samePointEpsilonDistance / baseLineLength;

            PointD newSegmentPoint;

            if (SktMathExt.LE0(t0, samePointEpsilonT))
            {
                newSegmentPoint = EditedPoly.GetPoint(segmentId);
            }
            else if (SktMathExt.GE1(t0, samePointEpsilonT))
            {
                newSegmentPoint = EditedPoly.GetPoint(EditedPoly.CircIndex(segmentId + 1));
            }
            else
            {
                newSegmentPoint = baseLine.GetPointByT(t0);
            }

            var currentPoly = new Polygon();
            int count = EditedPoly.Count;

            // Copies every vertex and slips the new point in right after vertex s, so vertices
            // after s shift up by one.
            for (int i = 0; i < count; i++)
            {
                PointD current = EditedPoly[i];
                currentPoly.AddPoint(current);

                if (i == segmentId)
                {
                    currentPoly.AddPoint(newSegmentPoint);
                }
            }

            EditedPoly = currentPoly;

            var manualEditRec0 = new VertexHandleData();
            // s + 1 is at most the old count, which is the last index of the grown polygon, so no
            // wrap is needed.
            manualEditRec0.EhSegmentId = segmentId + 1;
            manualEditRec0.EhVertexId = segmentId + 1;
            manualEditRec0.PolyId = Id;

            newRecord = manualEditRec0;
            reselectEditHandle = true;
            return true;
        }
        /// <summary>
        /// Fills a new PointDs with every vertex in order and always returns true, even for an
        /// empty polygon.
        /// </summary>
        public bool GetPoints(out PointDs pts)
        {
            pts = new PointDs();
            int count = EditedPoly.Count;

            for (int i = 0; i < count; i++)
            {
                pts.Add(EditedPoly[i]);
            }

            return true;
        }
        /// <summary>
        /// Hands back EditedPoly itself as the point sequence, without building a new collection;
        /// GetEditHandleInfos and GetNearestEditLineToPoint enumerate it.
        /// </summary>
        public IEnumerable<PointD> GetPoints()
        {
            return EditedPoly;
        }

        /// <summary>
        /// Remaps trimThisPoly onto the new line newPt0 to newPt1, guided by side 0 of
        /// trimThisPolyExtents. On any early failure, newPolygon is an unchanged copy of
        /// currentExtentsPoly. If the new line is about a point long in XY, a vertical quad is
        /// built instead of remapping.
        /// </summary>
        public static bool UpdateXyPointsAllowZeros(PointD newPt0, PointD newPt1,
            Polygon currentExtentsPoly, Polygon trimThisPolyExtents, Polygon trimThisPoly,
            double samePointEpsilon, out Polygon newPolygon)
        {
            newPolygon = new Polygon(currentExtentsPoly);

            if (Polygon.NullOrEmpty(currentExtentsPoly, 3)) return false;
            if (Polygon.NullOrEmpty(trimThisPoly, 3)) return false;

            var movedSide = new LineSeg(newPt0, newPt1);
            var trimmingSide = trimThisPolyExtents.GetSide(0);

            var samePointEpsilonSq = samePointEpsilon * samePointEpsilon;

            // Compares squared XY length with the squared tolerance so both sides use the same
            // units; for example, a tolerance of 2 accepts squared lengths up to 4.
            if (SktMathExt.EQ0(movedSide.GetLengthSquaredXY(), samePointEpsilonSq))
            {
                // construct basic poly
                double z0 = currentExtentsPoly.P0.Z;
                // Height of the rebuilt quad is taken from the Z difference between extents
                // corners P2 and P0, and its base sits at P0's Z.
                double h = currentExtentsPoly.P2.Z - z0;

                newPolygon = Polygon.ConstructVerticalQuad(newPt0, newPt1, z0, h);
                return true;
            }

            double trimLength = trimmingSide.GetLength();
            if (SktMathExt.EQ0(trimLength)) return false;

            double moveLength = movedSide.GetLength();
            if (SktMathExt.EQ0(moveLength)) return false;

            // Both tolerances are expressed as line parameters. For example, a tolerance of 10 on
            // a trimming side of length 1000 gives tt = 0.01.
            var t0 = samePointEpsilon / moveLength;
            var tt = samePointEpsilon / trimLength;

            var transformedPoly = new GeomD(trimThisPoly.Count);

            foreach (PointD pt in trimThisPoly)
            {
                PointD newPoint;

                // A point at either end of the trimming side is pinned to the matching new
                // endpoint, so the corners follow the moved side exactly.
                var tt1 = trimmingSide.SnapT(pt);

                if (SktMathExt.EQ0(tt1, tt))
                {
                    newPoint = newPt0;
                }
                else if (SktMathExt.EQ1(tt1, tt))
                {
                    newPoint = newPt1;
                }
                else
                {
                    // move linearly along the trimming side - to intersect with the moving side
                    var t1 = movedSide.SnapT(pt);

                    // Other points are projected onto the moved side and clamped to its ends when
                    // they fall within tolerance of them or beyond them.
                    if (SktMathExt.LE0(t1, t0))
                    {
                        newPoint = newPt0;
                    }
                    else if (SktMathExt.GE1(t1, t0))
                    {
                        newPoint = newPt1;
                    }
                    else
                    {
                        newPoint = movedSide.GetPointByT(t1);
                    }
                }

                // Only the XY position changes; each point keeps its original height.
                PointD newCloneWithExistingZ = newPoint.SetZ(pt.Z);
                transformedPoly.AddPoint(newCloneWithExistingZ);
            }

            newPolygon = new Polygon(transformedPoly);
            return true;
        }
        /// <summary>
        /// Detects when a drag collapses the extents quad P0 to P3. Sides 0 and 2 test whether the
        /// new Z meets the opposite edge's Z, and sides 1 and 3 test whether the new point meets P0
        /// or P1 in XY. A height collapse flattens points 2 and 3 to P0's Z; a width collapse moves
        /// P1 onto P0 and P2 onto P3. Returns false, with an unchanged copy, when neither collapse
        /// applies or sideIndex is out of 0..3.
        /// </summary>
        public static bool UpdatePointConsiderZeroCases(int sideIndex, PointD newPt,
            Polygon currentExtentsPoly, double samePointEpsilon, out Polygon newPolygon)
        {
            bool tf0 = false;
            bool tf1 = false;

            switch (sideIndex)
            {
                case 0:
                    tf1 = SktMathExt.EQ(newPt.Z, currentExtentsPoly.P2.Z, samePointEpsilon);
                    break;
                case 1:
                    tf0 = newPt.IsEqualByDistanceXY(currentExtentsPoly.P0, samePointEpsilon);
                    break;
                case 2:
                    tf1 = SktMathExt.EQ(newPt.Z, currentExtentsPoly.P0.Z, samePointEpsilon);
                    break;
                case 3:
                    tf0 = newPt.IsEqualByDistanceXY(currentExtentsPoly.P1, samePointEpsilon);
                    break;
            }

            // newPolygon is a copy of the extents, so the collapse below changes only the output,
            // not currentExtentsPoly.
            newPolygon = new Polygon(currentExtentsPoly);

            if (tf1)
            {
                double z = newPolygon.P0.Z;
                newPolygon.SetZOnPoint(2, z);
                newPolygon.SetZOnPoint(3, z);
                return true;
            }

            if (tf0)
            {
                newPolygon.P1 = newPolygon.P0;
                newPolygon.P2 = newPolygon.P3;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the dragged side newu0 to newu1 from the current extents and the new point. Each
        /// point of originalExtentsPoly is remapped onto that side by its position along a trimming
        /// side, scaled by trimLength / moveLength. Returns false when sideIndex is outside 0..3 or
        /// either side has zero length.
        /// </summary>
        public static bool UpdatePoint(int sideIndex, PointD newPt,
            Polygon currentExtentsPoly, Polygon originalExtentsPoly,
            double samePointEpsilon, out Polygon newPolygon)
        {
            newPolygon = new Polygon(currentExtentsPoly);

            PointD newu0, newu1;

            switch (sideIndex)
            {
                // Sides 0 and 2 move in Z, keeping the XY of P1 or P2. Sides 1 and 3 move in XY,
                // keeping the Z of P1 or P0.
                case 0:
                    var p1 = currentExtentsPoly.P1;
                    newu0 = p1.SetZ(newPt.Z);
                    newu1 = currentExtentsPoly.P2;
                    break;
                case 1:
                    newu0 = currentExtentsPoly.P0;
                    newu1 = newPt.SetZ(currentExtentsPoly.P1.Z);
                    break;
                case 2:
                    newu0 = currentExtentsPoly.P1;
                    var p2 = currentExtentsPoly.P2;
                    newu1 = p2.SetZ(newPt.Z);
                    break;
                case 3:
                    newu0 = newPt.SetZ(currentExtentsPoly.P0.Z);
                    newu1 = currentExtentsPoly.P1;
                    break;
                default:
                    return false;
            }

            var movedSide = new LineSeg(newu0, newu1);

            // Z-dragged sides trim against side 1 and XY-dragged sides trim against side 0, so the
            // snap parameter measures the direction that is not being moved.
            bool onLeftRight = (sideIndex == 0 || sideIndex == 2);

            LineSeg trimmingSide;
            if (onLeftRight)
            {
                trimmingSide = currentExtentsPoly.GetSide(1);
            }
            else
            {
                trimmingSide = currentExtentsPoly.GetSide(0);
            }

            double trimLength = trimmingSide.GetLength();
            if (SktMathExt.EQ0(trimLength)) return false;

            double moveLength = movedSide.GetLength();
            if (SktMathExt.EQ0(moveLength)) return false;

            var t0 = samePointEpsilon / moveLength;
            var tt = samePointEpsilon / trimLength;

            // The ratio rescales positions from the trimming side onto the moved side. For
            // example, a trimming length of 100 and a move length of 200 give a scale of 0.5.
            var scale = trimLength / moveLength;

            var transformedPoly = new GeomD(originalExtentsPoly.Count);

            foreach (PointD pt in originalExtentsPoly)
            {
                PointD newPoint;

                var tt1 = trimmingSide.SnapT(pt);

                if (SktMathExt.EQ0(tt1, tt))
                {
                    newPoint = newu0;
                }
                else if (SktMathExt.EQ1(tt1, tt))
                {
                    newPoint = newu1;
                }
                else
                {
                    // scale t1 by project factor + offset for whatever remains
                    double t1 = 0;
                    // Sides 1 and 2 scale from the start, so tt1 = 0.4 gives t1 = 0.2 with scale
                    // 0.5. Sides 0 and 3 scale from the end, so tt1 = 0.4 gives t1 = 1 - 0.5 × 0.6
                    // = 0.7.
                    switch (sideIndex)
                    {
                        case 0:
                            t1 = 1 - scale * (1 - tt1);
                            break;
                        case 1:
                            t1 = tt1 * scale;
                            break;
                        case 2:
                            t1 = tt1 * scale;
                            break;
                        case 3:
                            t1 = 1 - scale * (1 - tt1);
                            break;
                    }

                    if (SktMathExt.LE0(t1, t0))
                    {
                        newPoint = newu0;
                    }
                    else if (SktMathExt.GE1(t1, t0))
                    {
                        newPoint = newu1;
                    }
                    else
                    {
                        newPoint = movedSide.GetPointByT(t1);
                    }
                }

                // Z-dragged sides keep each point's XY and take only the new Z; XY-dragged sides
                // take the new XY and keep the point's own Z.
                PointD newClone = onLeftRight ? pt.SetZ(newPoint.Z) : newPoint.SetZ(pt.Z);

                transformedPoly.AddPoint(newClone);
            }

            newPolygon = new Polygon(transformedPoly);

            return true;
        }
        /// <summary>
        /// EditedPoly is replaced only when the static method returns true. On false the old
        /// polygon stays, even though changedSomething may already report that a reduction was
        /// attempted.
        /// </summary>
        public bool CoalesceAndRemoveDuplicates(out bool changedSomething, double epsilonSamePoint, double epislonAngle)
        {
            if (CoalesceAndRemoveDuplicates(EditedPoly, out var newPoly, out changedSomething, epsilonSamePoint, epislonAngle))
            {
                EditedPoly = newPoly;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Midpoint between the two neighbours of vertexId, wrapping at both ends; for example,
        /// vertex 0 of a 5-point polygon uses vertices 4 and 1. In 3D both neighbours are lifted to
        /// the vertex's own Z; otherwise they are projected with ProjectXY.
        /// </summary>
        public void GetCenterPoint(int vertexId, out PointD halfwayPt, bool in3D)
        {
            int startIndex = vertexId - 1;
            if (startIndex < 0) startIndex = EditedPoly.Count - 1;

            int endIndex = vertexId + 1;
            if (endIndex >= EditedPoly.Count) endIndex = 0;

            PointD startPoint = EditedPoly.GetPoint(startIndex);
            PointD endPoint = EditedPoly.GetPoint(endIndex);

            if (in3D)
            {
                double z = EditedPoly.GetPoint(vertexId).Z;
                startPoint = startPoint.SetZ(z);
                endPoint = endPoint.SetZ(z);
            }
            else
            {
                startPoint = startPoint.ProjectXY();
                endPoint = endPoint.ProjectXY();
            }

            halfwayPt = PointD.GetMidPoint(startPoint, endPoint);
        }

        /// <summary>
        /// Draws a dash-dot-dot right triangle between topPt and otherPt, with the right-angle
        /// corner at topPt's XY and otherPt's Z. It labels angleDeg at topPt and its complement at
        /// otherPt, shown with the highlight fill when HighlightableAngle accepts the angle.
        /// </summary>
        public void RenderVertialRightTriangleMeasurements(DisplayParams dp, PointD topPt, PointD otherPt, double angleDeg)
        {
            // Both points are shifted along Y by this fixed amount before drawing, so the triangle
            // is offset from the geometry it measures.
            const double heightShift = 762.0;
            PointD shiftDown = new PointD(0, heightShift, 0);

            topPt += shiftDown;
            otherPt += shiftDown;

            PointD normalPt = topPt.SetZ(otherPt.Z);

            dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASHDOTDOT);
            dp.engine.Line(topPt, otherPt);
            dp.engine.Line(otherPt, normalPt);
            dp.engine.Line(normalPt, topPt);

            // face only sets the direction used to orient the text; both labels are placed at the
            // points themselves.
            PointD face = PointD.ScaledVectorXY(topPt, otherPt, 127.0);
            bool highlight = HighlightableAngle(angleDeg);

            if (highlight)
            {
                dp.engine.SetFillColor(SysCore.STDCOLOR_HIGHLIGHT);
            }
            else
            {
                dp.engine.SetFillColor(SysCore.STDCOLOR_BLACK);
            }

            // One decimal place: an angle of 33.333 prints as 33.3, and the complement below
            // prints as 56.7.
            var angleText = $"{angleDeg:F1}";
            var topPtText = topPt + face;

            {
                Mat4 rotMat = MeasurableHelper.GetTextRotationConstrainedToSegment(topPt, topPtText, dp.engine);
                dp.engine.Text3D(angleText, topPt, rotMat, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
            }

            var complementAngleText = $"{90 - angleDeg:F1}";

            var topPtText2 = otherPt + face;

            {
                Mat4 rotMat2 = MeasurableHelper.GetTextRotationConstrainedToSegment(otherPt, topPtText2, dp.engine);
                dp.engine.Text3D(complementAngleText, otherPt, rotMat2, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
            }
        }

        /// <summary>
        /// Clears HasBeenUpdated and rejects a side id outside the polygon before moving that side
        /// in place. EhSegmentId and HasBeenUpdated are passed by reference, so after coalescing
        /// the record points at the moved side's new index and flags that vertices were removed.
        /// </summary>
        public bool SetSideLikeRoomWall(HandleData manualEditRec, PointD newMidPoint, PointD originalLineNormalizedVector, double samePointEpsilon, bool coalesceAsNeeded, out bool hitFocalPoint)
        {
            hitFocalPoint = false;
            if (manualEditRec == null) return false;

            manualEditRec.HasBeenUpdated = false;

            if (manualEditRec.EhSegmentId < 0 || manualEditRec.EhSegmentId >= EditedPoly.Count)
            {
                return false;
            }

            if (ProjectSideLikeRoomWall(EditedPoly, ref manualEditRec.EhSegmentId, newMidPoint, originalLineNormalizedVector, out hitFocalPoint, samePointEpsilon,
                out manualEditRec.HasBeenUpdated, coalesceAsNeeded))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only tests and changes nothing. It compares the side's squared length with samePtEps as
        /// given, so a value of 4 accepts sides up to length 2. An out-of-range side id gives
        /// false.
        /// </summary>
        public static bool RemoveZeroLengthSide(Polygon poly, int sideId, double samePtEps)
        {
            if (sideId < 0 || sideId >= poly.Count) return false;
            return SktMathExt.LE(poly.GetSide(sideId).GetLengthSquared(), samePtEps);
        }
        /// <summary>
        /// Keeps a point only when it is farther than epsilon from the point that follows it,
        /// cyclically, so of each run of near-equal points only the last survives. The output
        /// starts with the old last point. For example, [A, B, B', C] with B' near B gives [C, A,
        /// B']. The return is false both when nothing was removed and when fewer than 2 points
        /// leave the destination empty.
        /// </summary>
        public static bool RemoveDuplicates(Polygon poly, out Polygon polyDestination, double epsilon)
        {
            var count = poly.Count;
            polyDestination = new Polygon(count);

            if (count < 2)
            {
                return false;
            }

            bool changedSomething = false;
            double epsillonSq = epsilon * epsilon;

            PointD previousPt = poly[count - 1];
            for (var i = 0; i < count; i++)
            {
                var nextPt = poly[i];

                var distanceSq = previousPt.DistanceSquared(nextPt);
                if (distanceSq > epsillonSq)
                {
                    polyDestination.AddPoint(previousPt);
                }
                else
                {
                    changedSomething = true;
                }
                previousPt = nextPt;
            }
            return changedSomething;
        }

        public static bool CoalesceAndRemoveDuplicatesFromSideMove(Polygon poly, out Polygon polyDestination, int sideId, out bool changedSomething, double epislonSamePoint, double epislonAngle)
        {
            changedSomething = false;
            polyDestination = new Polygon(poly);
            // Needs at least a triangle and a valid side id; the unchanged copy is returned with
            // false otherwise.
            if (poly.Count < 3) return false;
            if (sideId < 0 || sideId >= poly.Count) return false;

            {
                // CircIndex wraps sideId - 1, so side 0's previous neighbour is the last side.
                var prePart = polyDestination.CircIndex(sideId - 1);
                if (RemoveZeroLengthSide(polyDestination, prePart, epislonSamePoint))
                {
                    poly.RemovePoint(prePart);
                }
            }

            {
                var postPart = polyDestination.CircIndex(sideId + 1);
                if (RemoveZeroLengthSide(polyDestination, postPart, epislonSamePoint))
                {
                    poly.RemovePoint(postPart);
                }
            }

            // The angle tolerance comes in degrees and CoLinearSequentialLineCheck takes radians.
            double epilonAngleRadians = Angle.DegToRad(epislonAngle);
            {
                //find the three vertices what were connected to this edge - and remove the middle one, if they are effectively at a 180 degree angle
                var start = polyDestination.CircIndex(sideId - 1);
                // If the moved side's start vertex lies straight between its neighbours, the
                // previous vertex is moved onto the line through the start and end vertices, the
                // start vertex is dropped, and sideId steps back so it still names the moved side.
                var p = polyDestination.GetPoint(start);
                var q = polyDestination.GetPoint(sideId);
                var end = polyDestination.CircIndex(sideId + 1);
                var r = polyDestination.GetPoint(end);

                if (ExteriorSurface.CoLinearSequentialLineCheck(p, q, r, epilonAngleRadians))
                {
                    var l0 = new LineSeg(q, r);
                    var tmp = l0.GetProjectedPoint(p);

                    polyDestination.SetPoint(start, tmp);
                    polyDestination.RemovePoint(sideId);

                    sideId--;
                    changedSomething = true;
                }
            }
            {
                // The same check at the far end: if the end vertex is straight between the side's
                // start and the next vertex, that next vertex is projected onto the moved side's
                // line and the end vertex is removed.
                var p = polyDestination.GetPoint(sideId);
                var start = polyDestination.CircIndex(sideId + 1);
                var q = polyDestination.GetPoint(start);
                var end = polyDestination.CircIndex(sideId + 2);
                var r = polyDestination.GetPoint(end);

                if (ExteriorSurface.CoLinearSequentialLineCheck(p, q, r, epilonAngleRadians))
                {
                    var l0 = new LineSeg(p, q);
                    var tmp = l0.GetProjectedPoint(r);
                    polyDestination.SetPoint(end, tmp);
                    polyDestination.RemovePoint(start);
                    changedSomething = true;
                }
            }
            // Returns true once the guards pass, whether or not anything merged; changedSomething
            // tells which.
            return true;
        }

        /// <summary>
        /// First pass drops vertex i whenever side i (vertex i to the next) is within epsilon in
        /// length. Second pass drops the middle of any three consecutive vertices found collinear
        /// within the angle tolerance. Returns false, with polyDestination possibly already
        /// reduced, when fewer than 3 vertices remain.
        /// </summary>
        public static bool CoalesceAndRemoveDuplicates(Polygon poly, out Polygon polyDestination, out bool changedSomething, double epislonSamePoint, double epislonAngle)
        {
            changedSomething = false;
            polyDestination = new Polygon(poly);
            var count = poly.Count;
            if (count < 3) return false;

            var epilonAngleRadians = Angle.DegToRad(epislonAngle);
            // Squared lengths are compared with the squared tolerance; for example, a tolerance of
            // 0.5 removes a side of length 0.4, since 0.16 ≤ 0.25.
            var epsilonPointSq = epislonSamePoint*epislonSamePoint;
            for (var i = 0; i < count; i++)
            {
                var sideLen = polyDestination.GetSide(i).GetLengthSquared();
                if (sideLen <= epsilonPointSq)
                {
                    changedSomething = true;
                    polyDestination.RemovePoint(i);
                    // Stepping i back tests the same index again, because the next vertex has
                    // moved into it and the new side i may also be short.
                    i--;
                    count--;
                }
            }
            if (count < 3) return false;

            for (var i = 0; i < count; i++)
            {
                // start and end are the next two indices after i as given by SktMathExt.Next with
                // the current count.
                var start = SktMathExt.Next(i, count);
                var end = SktMathExt.Next(start, count);

                PointD tripleA = polyDestination[i];
                PointD tripleB = polyDestination[start];
                PointD tripleC = polyDestination[end];

                if (ExteriorSurface.CoLinearSequentialLineCheck(tripleA, tripleB, tripleC, epilonAngleRadians))
                {
                    changedSomething = true;
                    polyDestination.RemovePoint(start);
                    // Revisits i so that the new triple formed after removing the middle vertex is
                    // also tested.
                    i--;
                    count--;
                }
            }
            if (count < 3) return false;

            return true;
        }

        /// <summary>
        /// True when the angle is within 0.05 degrees of a multiple of 22.5, as judged by
        /// SktMathExt.EQ. For example, 45.02 leaves 0.02 and 44.96 leaves 22.46, both highlighted,
        /// while 30 leaves 7.5 and is not.
        /// </summary>
        public static bool HighlightableAngle(double angleDeg)
        {
            double testAngle = angleDeg % 22.5;
            double epsilon = 5.0 / 100.0;
            if (SktMathExt.EQ(testAngle, 0, epsilon) ||
                SktMathExt.EQ(testAngle, 22.5, epsilon))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the simple room-wall projection in place: vertex sideIndex and its successor
        /// receive the two new end points.
        /// </summary>
        public static bool ProjectSideLikeRoomWall(Polygon poly, int sideIndex, PointD newMidPointOfSide)
        {
            if (ProjectSideLikeRoomWall(poly, sideIndex, newMidPointOfSide, out PointD pt0New, out PointD pt1New))
            {
                poly.SetPoint(sideIndex, pt0New);
                poly.SetPoint(poly.CircIndex(sideIndex + 1), pt1New);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Slides side sideIndex parallel to itself until its midpoint sits on newMidPointOfSide.
        /// Its new ends are where that shifted line meets the previous side and the following side.
        /// A polygon below three points, or a side with squared length under 0.001, returns false.
        /// </summary>
        public static bool ProjectSideLikeRoomWall(Polygon poly, int sideIndex, PointD newMidPointOfSide,
            out PointD pt0New, out PointD pt1New)
        {
            if (Polygon.NullOrEmpty(poly, 3))
            {
                pt0New = pt1New = PointD.Origin;
                return false;
            }

            int side1Id = sideIndex;
            int side2Id = poly.CircIndex(sideIndex + 1);

            var baseSide = poly.GetSide(side1Id);

            PointD oldMidPointOfSide = baseSide.GetMidPoint();

            // This fixed threshold is used here instead of a caller-supplied tolerance; both
            // outputs become the old midpoint on this path.
            if (baseSide.GetLengthSquared() < 0.001)
            {
                pt0New = pt1New = oldMidPointOfSide;
                return false;
            }

            PointD translateVector = newMidPointOfSide - oldMidPointOfSide;
            var parallelBaseSide = baseSide.Translate(translateVector);

            {
                // index0 is the previous side, whose line holds the new start point, while side2Id
                // is the following side, whose line holds the new end point.
                int index0 = poly.CircIndex(side1Id - 1);
                {
                    var side0Parallel = poly.GetSide(index0);
                    parallelBaseSide.Intersects(side0Parallel, out pt0New, false);
                    {
                        var side2Parallel = poly.GetSide(side2Id);
                        parallelBaseSide.Intersects(side2Parallel, out pt1New, false);
                        return true;
                    }
                }
            }
        }



        /// <summary>
        /// Works with four vertices: the previous vertex, the side's start, the side's end and the
        /// next vertex. It moves the side to pass through newMidPointOfSide and finds where its
        /// neighbours' lines meet it. It also reports when a neighbour collapses, through
        /// removedLinePre or removedLinePost, and when the side shrinks to one point, through
        /// isAtFocalPoint.
        /// </summary>
        public static bool ProjectSideLikeRoomWall(Polygon poly, int sideIndex, PointD newMidPointOfSide, PointD originalLineNormalizedVector, out PointD pt0New, out PointD pt1New, out bool removedLinePre, out bool removedLinePost, out bool isAtFocalPoint, double samePointEpsilon)
        {
            removedLinePre = removedLinePost = false;
            isAtFocalPoint = false;

            if (Polygon.NullOrEmpty(poly, 3))
            {
                pt0New = pt1New = PointD.Origin;
                return false;
            }

            int pPrePart = poly.CircIndex(sideIndex - 1);
            int pSide0 = sideIndex;
            int pSide1 = poly.CircIndex(sideIndex + 1);
            int pPostPart = poly.CircIndex(sideIndex + 1 + 1);

            var preLine = poly.GetPoint(pPrePart);
            var baseLinePt0 = poly.GetPoint(pSide0);
            var baseLinePt1 = poly.GetPoint(pSide1);
            var postLine = poly.GetPoint(pPostPart);

            LineSeg baseSide;
            LineSeg movedSide;

            // Despite its name, hasEdgeLength is true when the side's two ends coincide. That side
            // has no direction of its own, so the supplied vector gives it one, and a zero vector
            // stops with isAtFocalPoint set.
            bool hasEdgeLength = baseLinePt0.IsEqualByDistance(baseLinePt1, samePointEpsilon);
            if (hasEdgeLength)
            {
                if (originalLineNormalizedVector.IsZero())
                {
                    pt0New = pt1New = PointD.Origin;
                    isAtFocalPoint = true;
                    return false;
                }

                // The vector is only stretched to give the helper lines a usable length; the lines
                // intersect as infinite lines or not by the same rule either way.
                PointD projectVector = originalLineNormalizedVector * 1524.0;
                var tmpBaseSide0 = baseLinePt0 + projectVector;
                baseSide = new LineSeg(baseLinePt0, tmpBaseSide0);

                var tmpBaseSide1 = newMidPointOfSide + projectVector;
                movedSide = new LineSeg(newMidPointOfSide, tmpBaseSide1);
            }
            else
            {
                // A side of real length simply slides parallel so its midpoint reaches
                // newMidPointOfSide.
                baseSide = poly.GetSide(pSide0);
                PointD oldMidPointOfSide = baseSide.GetMidPoint();

                PointD translateVector = newMidPointOfSide - oldMidPointOfSide;
                movedSide = baseSide.Translate(translateVector);
            }

            // ProjectBaseLine
            LineSeg trimmingSide0;
            // When the previous vertex coincides with the start, the previous side has no
            // direction, so the trimming line runs from the start toward its projection on the
            // moved side.
            if (baseLinePt0.IsEqualByDistance(preLine, samePointEpsilon))
            {
                // project from a,b outward
                var tmpSide0 = movedSide.GetProjectedPoint(baseLinePt0);
                trimmingSide0 = new LineSeg(baseLinePt0, tmpSide0);
            }
            else
            {
                trimmingSide0 = new LineSeg(preLine, baseLinePt0);
            }

            LineSeg trimmingSide1;
            // Mirrors the previous check at the end vertex and the next vertex.
            if (baseLinePt1.IsEqualByDistance(postLine, samePointEpsilon))
            {
                // project from c,d outward
                var tmp1Side0 = movedSide.GetProjectedPoint(baseLinePt1);
                trimmingSide1 = new LineSeg(baseLinePt1, tmp1Side0);
            }
            else
            {
                trimmingSide1 = new LineSeg(postLine, baseLinePt1);
            }

            bool intersect0 = movedSide.Intersects(trimmingSide0, out pt0New, false);
            bool intersect1 = movedSide.Intersects(trimmingSide1, out pt1New, false);

            // removedLinePre is set when the new start lands within tolerance of the previous
            // vertex or at or behind it (t0 ≤ 0), meaning the previous side would vanish or
            // reverse. removedLinePost is the same test at the other end.
            if (intersect0 & intersect1)
            {
                //found by the points found,
                // if a parallel line was dragged into place above or below its original location and made to intersect with a or d
                // a actually cannot be removed - and will be grouped with the segment being dragged - so it can be included with extrude
                // remove a

                double t0 = trimmingSide0.SnapT(pt0New);
                var tp0 = trimmingSide0.P0;
                // Squared distance is compared with samePointEpsilon itself, not with its square.
                var berserk0 = tp0.DistanceSquared(pt0New) < samePointEpsilon;
                var berserk01 = t0 <= 0;
                removedLinePre = berserk0 | berserk01;

                //remove d
                double t1 = trimmingSide1.SnapT(pt1New);
                var tp1 = trimmingSide1.P0;
                var berserk1 = tp1.DistanceSquared(pt1New) < samePointEpsilon;
                var berserk11 = t1 <= 0;
                removedLinePost = berserk1 | berserk11;

                //take the higher of the two
                bool fromPrevConnectFocalPoint = false;
                bool fromSucceedingConnectFocalPoint = false;

                // When both neighbours would vanish, only the one reached first along the drag
                // keeps its flag. The drag runs from the side's start toward its projection on the
                // moved side, and smaller t means reached sooner.
                if (removedLinePre && removedLinePost)
                {
                    var tmp1Side0 = movedSide.GetProjectedPoint(baseLinePt0);
                    var projectedDir = new LineSeg(baseLinePt0, tmp1Side0);
                    double t2 = projectedDir.SnapT(tp0);
                    double t3 = projectedDir.SnapT(tp1);

                    if (t2 < t3)
                    {
                        fromPrevConnectFocalPoint = true;
                        removedLinePost = false;
                    }
                    else
                    {
                        fromSucceedingConnectFocalPoint = true;
                        removedLinePre = false;
                    }
                }
                else if (removedLinePre)
                {
                    fromPrevConnectFocalPoint = true;
                }
                else if (removedLinePost)
                {
                    fromSucceedingConnectFocalPoint = true;
                }

                // The moved side is anchored on the previous vertex. A copy of the original side
                // is shifted by the previous vertex minus the start and cut against the following
                // trimming line to find the new end.
                if (fromPrevConnectFocalPoint)
                {
                    pt0New = tp0;
                    PointD move = tp0 - baseLinePt0;
                    baseSide.Translate(move).Intersects(trimmingSide1, out pt1New, false);
                }
                // The same anchoring on the next vertex, with the shifted original side cut
                // against the preceding trimming line for the new start.
                if (fromSucceedingConnectFocalPoint)
                {
                    PointD move = tp1 - baseLinePt1;
                    baseSide.Translate(move).Intersects(trimmingSide0, out pt0New, false);
                    pt1New = tp1;
                }
                // With no neighbour removed and more than a triangle, the two stretched neighbour
                // sides are checked for crossing. If they cross, both ends move to the crossing
                // point and the side counts as collapsed.
                if (!removedLinePre & !removedLinePost & poly.Count > 3)
                {
                    // if we have not removed a nor d - does the projection make the neighbors pierce into each other?
                    LineSeg modifiedA = new LineSeg(preLine, pt0New);
                    LineSeg modifiedB = new LineSeg(pt1New, postLine);
                    if (modifiedA.Intersects(modifiedB, out PointD pierceAt, true))
                    {
                        pt0New = pierceAt;
                        pt1New = pierceAt;
                        isAtFocalPoint = true;
                    }
                }
            }
            else
            {
                // The moved side misses a trimming line, so the two neighbour lines are
                // intersected with each other and the side collapses to that single point. If even
                // that fails, the result is false.
                if (!trimmingSide0.Intersects(trimmingSide1, out pt0New, false))
                {
                    pt0New = pt1New = PointD.Origin;
                    isAtFocalPoint = hasEdgeLength;
                    return false;
                }
                pt1New = pt0New;
            }

            return true;
        }


        public static void UpdatePointByIntersection(Polygon poly, int projectionSideIndex, int updatePointIndex, LineSeg baseLineToIntersect)
        {
            // The vertex to update must be either the start of the projection side (same index) or
            // its end (the next index). For example, side 3 allows updates to vertices 3 and 4.
            // Any other pairing, a zero-length cutting line or a miss returns without change.
            if (projectionSideIndex < 0 || projectionSideIndex >= poly.Count) return;
            if (updatePointIndex < 0 || updatePointIndex >= poly.Count) return;
            if (updatePointIndex != projectionSideIndex)
            {
                if (poly.CircIndex(updatePointIndex - 1) != projectionSideIndex) return;
            }
            if (SktMathExt.EQ0(baseLineToIntersect.GetLength())) return;

            var projectionSide2 = poly.GetSide(projectionSideIndex);
            if (!baseLineToIntersect.Intersects(projectionSide2, out PointD setToThis, false))
            {
                return;
            }
            poly.SetPoint(updatePointIndex, setToThis);
        }

        /// <summary>
        /// Applies the four-vertex projection to poly in place. Without coalescing, the two side
        /// vertices simply take the new points. With coalescing, collapsed neighbour vertices are
        /// removed, neighbours lying straight on the new line within 2 degrees are merged, and
        /// sideIndex is moved to the moved side's new index.
        /// </summary>
        public static bool ProjectSideLikeRoomWall(Polygon poly, ref int sideIndex,
            PointD newMidPointOfSide, PointD originalLineNormalizedVector,
            out bool hitFocalPoint,
            double samePointEpsilon,
            out bool updatedPolygon, bool coalesceAsNeeded)
        {
            updatedPolygon = false;

            if (ProjectSideLikeRoomWall(poly, sideIndex, newMidPointOfSide, originalLineNormalizedVector,
                out PointD pt0New, out PointD pt1New, out bool removedPreLine, out bool removedPostLine, out hitFocalPoint, samePointEpsilon))
            {
                int side1Id = poly.CircIndex(sideIndex + 1);
                if (coalesceAsNeeded)
                {
                    // Nothing collapsed, so only the two side vertices move; at a focal point both
                    // get the same point, leaving a zero-length side.
                    if (removedPreLine == false & removedPostLine == false)
                    {
                        // just move the line depending on whether or not we are at a focal point
                        poly.SetPoint(sideIndex, pt0New);
                        if (hitFocalPoint)
                        {
                            poly.SetPoint(side1Id, pt0New);
                        }
                        else
                        {
                            poly.SetPoint(side1Id, pt1New);
                        }
                    }
                    else
                    {
                        var epilonAngleRadians = Angle.DegToRad(2);
                        // projLine is the side in its new place; remaining neighbour vertices are
                        // slid along their own sides until they touch it.
                        LineSeg projLine = new LineSeg(pt0New, pt1New);
                        //left meaning the before portion of the two point side that we just moved
                        //right meaning the after portion
                        int sideIncOnFinish;

                        // Both neighbours collapsed: both side vertices go, then the sides just
                        // before and after are merged when collinear and re-cut against projLine.
                        // sideIncOnFinish records how far the moved side's index shifted.
                        if (removedPreLine & removedPostLine)
                        {
                            poly.RemovePoint(side1Id);
                            poly.RemovePoint(sideIndex);

                            var pPrePart = poly.CircIndex(sideIndex - 1);
                            var pPrePre = poly.CircIndex(pPrePart - 1);
                            var lineSegA = poly.GetSide(pPrePre);

                            if (ExteriorSurface.CoLinearSequentialLineCheck(projLine, lineSegA, epilonAngleRadians))
                            {
                                poly.RemovePoint(pPrePart);
                                pPrePart = poly.CircIndex(pPrePart - 1);
                                pPrePre = poly.CircIndex(pPrePart - 1);
                            }
                            UpdatePointByIntersection(poly, pPrePre, pPrePart, projLine);

                            var pPostPart = poly.CircIndex(pPrePart + 1);
                            {
                                var lineSegB = poly.GetSide(pPostPart);
                                if (ExteriorSurface.CoLinearSequentialLineCheck(projLine, lineSegB, epilonAngleRadians))
                                {
                                    poly.RemovePoint(pPostPart);
                                }
                                UpdatePointByIntersection(poly, pPostPart, pPostPart, projLine);
                            }
                            sideIncOnFinish = pPrePart - sideIndex;
                        }
                        else if (removedPreLine)
                        {
                            poly.SetPoint(side1Id, pt1New);
                            poly.RemovePoint(sideIndex);

                            sideIncOnFinish = -1;

                            var pPrePre = poly.CircIndex(sideIndex - 2);
                            var lineSegA = poly.GetSide(pPrePre);

                            if (ExteriorSurface.CoLinearSequentialLineCheck(projLine, lineSegA, epilonAngleRadians))
                            {
                                var pRemovePoint = poly.CircIndex(sideIndex - 1);
                                poly.RemovePoint(pRemovePoint);
                                sideIncOnFinish = -2;
                            }

                            var pNoPrePart = poly.CircIndex(sideIndex + sideIncOnFinish);
                            {
                                var pNPPre = poly.CircIndex(pNoPrePart - 1);
                                UpdatePointByIntersection(poly, pNPPre, pNoPrePart, projLine);
                            }
                        }
                        else
                        {
                            // Next neighbour collapsed: the start takes the new point and the end
                            // vertex is removed, so the moved side keeps its index; side1Id is
                            // wrapped again because the count dropped.
                            poly.SetPoint(sideIndex, pt0New);
                            poly.RemovePoint(side1Id);
                            side1Id = poly.CircIndex(side1Id);

                            sideIncOnFinish = 0;
                            var pPostPart = poly.CircIndex(sideIndex + 1);
                            {
                                var lineSegB = poly.GetSide(pPostPart);
                                if (ExteriorSurface.CoLinearSequentialLineCheck(projLine, lineSegB, epilonAngleRadians))
                                {
                                    poly.RemovePoint(side1Id);
                                    side1Id = poly.CircIndex(side1Id);
                                }
                                UpdatePointByIntersection(poly, side1Id, side1Id, projLine);
                            }
                        }

                        // adjust the side to focus on to match the side which got moved on
                        sideIndex = poly.CircIndex(sideIndex + sideIncOnFinish);
                        // Set only on the paths that removed vertices, so callers know to rebuild
                        // handles whose indices may now be stale.
                        updatedPolygon = true;
                    }
                }
                else
                {
                    poly.SetPoint(sideIndex, pt0New);
                    poly.SetPoint(side1Id, pt1New);
                }

                return true;
            }

            // Cleared on every failure, overriding any focal flag the inner projection set.
            hitFocalPoint = false;
            return false;
        }

        /// <summary>
        /// Returns false, with an empty polygon, when either chain has fewer than 2 points.
        /// Otherwise it appends all bottom points and then the top points, dropping top's first
        /// point when it equals bottom's last and top's last point when it equals bottom's first.
        /// For example, bottom [A, B] and top [B, C, D, A] give A, B, C, D.
        /// </summary>
        public static bool ConstructVerticalPolygonFromGeomDs(GeomD top, GeomD bottom, out Polygon verticalPolygon)
        {
            var countBottom = bottom.Count;
            var countTop = top.Count;
            var lastTopPt = countTop - 1;

            if (countBottom < 2 || countTop < 2)
            {
                verticalPolygon = new Polygon();
                return false;
            }

            int topStartIndex = 0;
            // Exact PointD equality is used here, with no distance tolerance.
            if (bottom.LastPoint == top.P0)
            {
                countTop--;
                topStartIndex++;
            }
            if (bottom.P0 == top.GetPoint(lastTopPt))
            {
                countTop--;
            }
            verticalPolygon = new Polygon(countBottom + countTop);

            verticalPolygon.AddPoints(bottom);

            for (int i = 0; i < countTop; i++)
            {
                var topPt = top.GetPoint(topStartIndex + i);
                verticalPolygon.AddPoint(topPt);
            }
            return true;
        }
        /// <summary>
        /// Splits a vertical polygon into two chains between the vertices at the two horizontal
        /// ends, picking the lowest vertex at each end. The chain that rises on leaving the start
        /// end is the top. Returns false when all points share one XY position, the reference line
        /// has no length, or both ends are the same vertex.
        /// </summary>
        public static bool DeriveTopBottomGeometry(Polygon verticalPolygon, double samePointEspilon, bool veryAccurate, out GeomD topGeo, out GeomD bottomGeo)
        {
            topGeo = new GeomD();
            bottomGeo = new GeomD();
            if (Polygon.NullOrEmpty(verticalPolygon)) return false;

            int count = verticalPolygon.Count;
            PointD firstPt = verticalPolygon[0];
            PointD secondPt = PointD.Origin;
            bool foundProper = false;

            // The first vertex that differs in XY from vertex 0 fixes the horizontal direction
            // used to order all vertices.
            for (int i = 1; i < count; i++)
            {
                PointD test = verticalPolygon[i];
                if (!test.IsEqualByDistanceXY(firstPt))
                {
                    foundProper = true;
                    secondPt = verticalPolygon[i];
                    break;
                }
            }

            if (!foundProper) return false;

            firstPt = firstPt.ProjectXY();
            secondPt = secondPt.ProjectXY();

            LineSeg l2D = new LineSeg(firstPt, secondPt);

            if (veryAccurate)
            {
                // levelOfSearchAccuracy holds the smallest t seen and indexHighest its vertex,
                // while largeRangeCascade holds the largest t and indexLowest its vertex; the
                // reference line is rebuilt between those two.
                var levelOfSearchAccuracy = double.MaxValue;
                var largeRangeCascade = double.MinValue;

                var indexLowest = -1;
                var indexHighest = -1;

                for (int i = 0; i < count; i++)
                {
                    double t = l2D.SnapTXY(verticalPolygon[i]);
                    if (t < levelOfSearchAccuracy)
                    {
                        levelOfSearchAccuracy = t;
                        indexHighest = i;
                    }
                    if (t > largeRangeCascade)
                    {
                        largeRangeCascade = t;
                        indexLowest = i;
                    }
                }

                if (indexHighest >= 0)
                {
                    PointD highestPoint = verticalPolygon[indexHighest];
                    firstPt = highestPoint.ProjectXY();
                }

                if (indexLowest >= 0)
                {
                    PointD lowestPoint = verticalPolygon[indexLowest];
                    secondPt = lowestPoint.ProjectXY();
                }

                l2D = new LineSeg(firstPt, secondPt);
            }

            double len2D = l2D.GetLengthXY();
            if (SktMathExt.EQ0(len2D)) return false;

            // Tolerance in line parameter units; for example, a tolerance of 1 on a line of length
            // 2000 gives 0.0005.
            var t_ = samePointEspilon / len2D;
            int minIndex = -1;
            int maxIndex = -1;
            var topMin = double.MaxValue;
            var topZ = double.MaxValue;
            var botMax = double.MinValue;
            var botZ = double.MaxValue;

            for (int i = 0; i < count; i++)
            {
                double particularZ = verticalPolygon[i].Z;
                var sn = l2D.SnapTXY(verticalPolygon[i]);

                // A vertex whose t ties the current minimum within tolerance replaces it when its
                // Z is no higher, so the lowest vertex at the start end wins; the maximum end
                // below uses the same rule.
                if (sn < topMin)
                {
                    topZ = particularZ;
                    topMin = sn;
                    minIndex = i;
                }
                else if (SktMathExt.EQ(sn, topMin, t_) && SktMathExt.LE(particularZ, topZ, samePointEspilon))
                {
                    topZ = particularZ;
                    topMin = sn;
                    minIndex = i;
                }

                if (sn > botMax)
                {
                    botZ = particularZ;
                    botMax = sn;
                    maxIndex = i;
                }
                else if (SktMathExt.EQ(sn, botMax, t_) && SktMathExt.LE(particularZ, botZ, samePointEspilon))
                {
                    botZ = particularZ;
                    botMax = sn;
                    maxIndex = i;
                }
            }

            if (minIndex < 0 || maxIndex < 0) return false;
            if (minIndex == maxIndex) return false; // Can't have left and right to discern

            GeomD topGeoRef = new GeomD();

            // Walks forward from the start-end vertex to the end-end vertex, including both, so
            // the two chains share their end vertices.
            for (int i = 0; i < count; i++)
            {
                int circIndex = verticalPolygon.CircIndex(minIndex + i);
                topGeoRef.AddPoint(verticalPolygon[circIndex]);
                if (circIndex == maxIndex) break;
            }

            GeomD bottomGeoRef = new GeomD();
            for (int i = 0; i < count; i++)
            {
                int circIndex = verticalPolygon.CircIndex(maxIndex + i);
                bottomGeoRef.AddPoint(verticalPolygon[circIndex]);
                if (circIndex == minIndex) break;
            }
            {
                var index0 = verticalPolygon.CircIndex(minIndex + 1);
                PointD nextP0 = verticalPolygon[index0];
                LineSeg p0dec = new LineSeg(verticalPolygon[minIndex], nextP0);
                var prevIndexA = verticalPolygon.CircIndex(minIndex - 1);
                PointD prevP0 = verticalPolygon[prevIndexA];

                LineSeg p0n1 = new LineSeg(verticalPolygon[minIndex], prevP0);

                PointD dirUp = new PointD(0, 0, 1);
                // Dotting with the up vector gives the Z rise toward the next vertex versus the
                // previous one; the chain leaving upward more steeply is treated as the top.
                var dp0 = p0dec.GetVector().DotProduct(dirUp);
                var dp1 = p0n1.GetVector().DotProduct(dirUp);
                if (dp0 > dp1)
                {
                    topGeo = topGeoRef;
                    bottomGeo = bottomGeoRef;
                }
                else
                {
                    topGeo = bottomGeoRef;
                    bottomGeo = topGeoRef;
                }
            }




            return true;
        }

        /// <summary>
        /// Trims a vertical end segment from each end of a derived chain, as judged by
        /// LineSeg.IsVertical. For example, [A, A' directly above A, B, C] loses A. modified
        /// reports whether anything was removed, and chains under 2 points are left alone.
        /// </summary>
        public static void DeriveTopBottomGeometryCleanUp(GeomD geometryFromBottomDerive, out bool modified, double samePointEspilon)
        {
            modified = false;
            var count = geometryFromBottomDerive.Count;
            if (count < 2) return;

            {
                var n0 = geometryFromBottomDerive[0];
                var n1 = geometryFromBottomDerive[1];
                LineSeg l0 = new LineSeg(n0, n1);
                if (l0.IsVertical(samePointEspilon))
                {
                    geometryFromBottomDerive.RemovePoint(0);
                    count--;
                    modified = true;
                }
            }
            // count was reduced if the first point went, so the last-segment check uses the
            // current last two points.
            if (count >= 2)
            {
                var n0 = geometryFromBottomDerive[count - 1];
                var n1 = geometryFromBottomDerive[count - 2];
                LineSeg l0 = new LineSeg(n0, n1);
                if (l0.IsVertical(samePointEspilon))
                {
                    geometryFromBottomDerive.RemovePoint(count - 1);
                    modified = true;
                }
            }
        }
        #endregion UTILS
    }
}
