using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
    /// <summary>
    /// One roof face: its outline, the shared line table, neighbouring faces, split-off child
    /// faces, and the overlaps found against other faces that limit its eave overhang.
    /// </summary>
    public class RIFace : IRIPrimClass, IDumpableObject {
        private RIPolygon _poly = new RIPolygon();
        public Dictionary<string, RILineSeg> AllLines = new Dictionary<string, RILineSeg>();
        public string Name;
        public string FaceId;
        private List<RIFace> _adjacentFaces = new List<RIFace>();
        private List<OverlapInfo> _overlaps = new List<OverlapInfo>();
        private List<double> _turretPtAngles;
        public double? PrecalcArea;
        public string PIMaterial;
        public string PIItemCode;
        public string PIAdditionalData;
        public string PIType;
        /// <summary>
        /// Only one level of splitting is kept: SetParentChild always links new pieces to the
        /// topmost face, so a child's ParentFace has no ParentFace of its own.
        /// </summary>
        public RIFace ParentFace;            // split faces are stored in this way
        public List<RIFace> ChildFaces = new List<RIFace>();
        public RIPolygon OriginalPoly; // if split, this is the orig poly that was split; at parent level
        public bool Dormer;
        /// <summary>
        /// Null until the plane is first read through PlaneEq or set; the getter caches it, so
        /// after the outline changes it must be reset to keep it current.
        /// </summary>
        public PlaneEq? _planeEq;

        /// <summary>
        /// default constructor; need to set Poly and AllLines after creation
        /// </summary>
        public RIFace() {
        }

        /// <summary>
        /// copy constructor; copies the poly and shares AllLines
        /// </summary>
        public RIFace(RIFace copyFrom) {
            // The outline is copied, so editing this face's Poly leaves the source face alone;
            // AdjacentFaces gets the same face objects in a new list.
            Poly.CopyFrom(copyFrom.Poly); // makes copy
            AllLines = copyFrom.AllLines; // just references the same object since should never change it
            AdjacentFaces.AddRange(copyFrom.AdjacentFaces);
            _planeEq = copyFrom._planeEq;
            Name = copyFrom.Name;
            FaceId = copyFrom.FaceId;
        }

        #region Static Utility Methods
        /// <summary>
        /// Puts the split-off face under the topmost parent and records that parent's outline from
        /// before any split, only the first time, so later splits cannot replace it.
        /// </summary>
        public static void SetParentChild(RIFace origFace, RIPolygon originalPoly, RIFace newSplitOffFace) {
            // both have same parent and original poly;

            RIFace parent = origFace;
            if (origFace.ParentFace != null)
                parent = origFace.ParentFace;

            if (parent.OriginalPoly == null) {
                parent.OriginalPoly = new RIPolygon();
                parent.OriginalPoly.CopyFrom(originalPoly);
            }
            newSplitOffFace.ParentFace = parent;
            parent.ChildFaces.Add(newSplitOffFace);
        }

        public static bool AreSharedFaces(RIFace face1, RIFace face2) {
            // Climbs at most one level, which is enough because children are always attached to
            // the top parent.
            RIFace face1Top = face1.ParentFace != null ? face1.ParentFace : face1;
            // True when face2 is the top face itself or a sibling piece from the same split; with
            // face1 a child, passing face1 itself as face2 also gives true, since it is in the
            // parent's ChildFaces.
            return face1Top == face2 || face1Top.ChildFaces.Contains(face2);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Children pass the question to their parent, so every piece of one split reports the same
        /// count.
        /// </summary>
        public int SplitCount => ParentFace?.SplitCount ?? ChildFaces.Count;
        #endregion
        
        #region Public Methods

        public string DumpPoints() {
            return _poly.DumpPoints();
        }

        #endregion

        #region IRIPrimClass Interface

        public PrimClassEnum PrimClass => PrimClassEnum.Face;

        public Polygon FPPoly => Poly;

        public RIPolygon Poly => _poly;

        public List<RIFace> AdjacentFaces => _adjacentFaces;

        public List<OverlapInfo> Overlaps => _overlaps;

        /// <summary>
        /// True as soon as any overlap carries the flag; ExtendOverlapPolysForFullEdge sets it on
        /// the overlap outline entries it adds.
        /// </summary>
        public bool DontExtendRoofWalls {
            get {
                // see if this face has any overlaps that have the dontextend flag
                foreach (OverlapInfo overlap in _overlaps) {
                    if (overlap.DontExtendWalls)
                        return true;
                  
                }
                return false;
            }
        }

        #endregion

        #region PlaneEq Property
        public PlaneEq PlaneEq {
            get {
                // Worked out from the current outline on first use and cached; if Poly changes
                // afterwards the cached value stays until it is set again.
                if (!_planeEq.HasValue) 
                    _planeEq = Poly.CalcPlaneEquation();
                return _planeEq.Value;
            }

            set {
                _planeEq = value;
            }
        }
        #endregion

        #region TurretPtAngles
        public List<double> TurretPtAngles {
            get {
                if (_turretPtAngles == null)
                    _turretPtAngles = new List<double>();
                return _turretPtAngles;
            }
        }
        #endregion

        #region Lines Methods

        /// <summary>
        /// Returns a new list, so callers can change it without touching the polygon's line names.
        /// </summary>
        public List<string> GetLines() {
            List<string> lines = new List<string>();
            lines.AddRange(Poly.Lines);
            return lines;
        }

        public bool IsAdjacentFace(RIFace testAdjFace) {
            return AdjacentFaces != null && AdjacentFaces.Contains(testAdjFace);
        }

        public List<string> FindCommonLineNames(RIFace face) {
            List<string> commonLines = new List<string>();
            var myLines = GetLines();
            foreach (var line in face.GetLines()) {
                if (myLines.Contains(line)) {
                    commonLines.Add(line);
                }
            }
            return commonLines;
        }

        // lineTypes can be null, in which case we ignore passed in line type
        public RILineSegs FindCommonLines(RIFace face, RILineType[] lineTypes) {
            RILineSegs commonLines = new RILineSegs();
            var commonNames = FindCommonLineNames(face);
            foreach (var line in commonNames) {
                if (AllLines.TryGetValue(line, out var findLine)) {
                    bool passesType = false;
                    if (lineTypes != null) {
                        foreach (var lineType in lineTypes) {
                            if (lineType == findLine.LineType) {
                                passesType = true;
                                break;
                            }
                        }
                    }

                    // A null lineTypes accepts every type; an empty array accepts none.
                    if ((lineTypes == null || passesType))
                        commonLines.Add(findLine);
                }
            }
            return commonLines;
        }
        #endregion

        #region Polygon Manipulation routines
        // if polys had more than one rectangle and could not combine them, then will return
        // additional Faces in return value to be added to this face's children

        // this will break up the existing poly into multiple polys and then create new faces for extra polys
        // and link them to the first that you are calling the method on
        // the polys are NOT copied and should not be used after this call

        public List<RIFace> CoalescePolys(RIPolygons polys) {
            // setup this face based on major polygon, or first poly
            if (polys.Count > 1) {
                List<Polygon> tmpPolys = new List<Polygon>();
                // The plane of the largest input outline is kept so the merged outlines can be
                // projected back onto one common slope.
                PlaneEq bestPlaneEq = PlaneEq.Empty;
                double maxArea = -1;
                foreach (RIPolygon tmpPoly in polys) {
                    PlaneEq tempPlaneEq = tmpPoly.CalcPlaneEquation();
                    double testArea = tmpPoly.Area(tempPlaneEq);
                    if (testArea > maxArea) {
                        maxArea = testArea;
                        bestPlaneEq = tempPlaneEq;
                    }
                    tmpPolys.Add(tmpPoly);
                }
                // The caller's collection is emptied and filled again with the merged results,
                // which is why the inputs must not be used after this call.
                polys.Clear();

                // The merge is done on a separate list of the same objects, so polys can be
                // cleared first without losing the inputs.
                BusiCore.UnionPolys(tmpPolys, true, true, 0.0001);
                foreach (Polygon poly in tmpPolys) {
                    poly.CoalesceColinearSides();
                    poly.ProjectZToPlane(bestPlaneEq);
                    polys.Add((RIPolygon) poly);
                }

                // Pieces that would not merge become extra faces; this face takes the largest of
                // them.
                if (polys.Count > 1)
                    return CreateFacesForMultiPolys(polys);

                if (polys.Count == 1) {
                    // Also reads from tmpPolys, which holds the same objects just added back to
                    // polys.
                    Poly.CopyFrom((RIPolygon) tmpPolys[0]); // this could change their planeeq
                }
            }
            return null;
        }

        /// <summary>
        /// Compares plan (XY) area, not sloped area. If sizes tie, the first of them stays with
        /// this face.
        /// </summary>
        private List<RIFace> CreateFacesForMultiPolys(RIPolygons polys) {
            RIPolygon bigPoly = polys[0];
            double maxArea = polys[0].AreaXY();
            for (int count = 1; count < polys.Count; count++) {
                RIPolygon testPoly = polys[count];
                var testArea = testPoly.AreaXY();
                if (testPoly.AreaXY() > maxArea) {
                    maxArea = testArea;
                    bigPoly = polys[count];
                }
            }

            List<RIFace> newFaces = new List<RIFace>();
            int faceCount = 1;
            for (int count = 0; count < polys.Count; count++) {
                RIPolygon testPoly = polys[count];
                if (ReferenceEquals(testPoly, bigPoly)) {
                    // set our own face
                    Poly.CopyFrom(testPoly);
                }
                else {
                    var newFace = new RIFace();
                    // Extra pieces get names like Name_1, Name_2 in list order, skipping the piece
                    // this face keeps.
                    newFace.Name = Name + "_" + faceCount++;
                    // Pieces share the parent's line table, and ParentFace is set here, but they
                    // are not added to ChildFaces; the caller has to do that.
                    newFace.AllLines = AllLines;
                    newFace.ParentFace = this;
                    newFace.Poly.CopyFrom(testPoly);
                    newFaces.Add(newFace);
                }
            }
            return newFaces;
        }
        #endregion

        #region Height and Location Methods

        /// <summary>
        /// get the line for the lowest side of the face
        /// </summary>
        public LineSeg GetBaseLine() {
            var normal = PlaneEq;
            // The plane's XY vector is the direction that is searched for the outline's end point,
            // and that point is where the base line is anchored.
            PointD zeroSlopeVect = normal.GetVectorXY();
            Poly.GetMinMaxPoints(zeroSlopeVect, out int minIdx, out int _);
            // The line runs at right angles to that vector, through the outline point with the
            // smallest value along it.
            return new LineSeg(Poly.GetPoint(minIdx), zeroSlopeVect.RotateXY90());
        }

        public double GetHighestZ() {
            return Poly.GetMaxZ();
        }
        #endregion

        #region Overlap Methods

        public Polygon PolyMinusOverlap(List<OverlapInfo> overlaps) {
            return PolyMinusOverlap(Poly, overlaps, false, this, null);
        }

        /// <summary>
        /// Cuts the outline down by each overlap's OffsetAreaPoly in turn; if a cut gives several
        /// pieces, only the largest is kept, so small slivers are dropped.
        /// </summary>
        public static Polygon PolyMinusOverlap(Polygon poly, List<OverlapInfo> overlaps, bool excludeFlatEdges, RIFace face, List<OverlapInfo> includedOverlaps) {
            // given a polygon, uses the overlap information (offsetareapoly, and overlappoly and intersects
            // it to return the new poly that is lopped off by the overlaps

            Polygon newPoly = new Polygon(poly);

            // intersect off any overhang areas
            foreach (OverlapInfo offset in overlaps) {
                // check to see if both points of lines are same level and don't intersect off
                if (excludeFlatEdges) {
                    PlaneEq planeEq = face.PlaneEq;
                    PointD start = offset.Edge.LineAB.P0.ProjectZToPlane(ref planeEq);
                    PointD end = offset.Edge.LineAB.P1.ProjectZToPlane(ref planeEq);
                    // Edges level within 1.0 after being projected onto the face's plane are left
                    // out of the cutting and only reported through includedOverlaps.
                    if (start.Z.EQ(end.Z, 1.0)) {
                        includedOverlaps?.Add(offset);
                        continue;
                    }
                }

                // figure which is above might be done elsewhere
                Polygon offsetPoly = offset.OffsetAreaPoly;
                // Overlaps without an offset area, such as the outline entries with
                // DontExtendWalls, do not change the outline.
                if (offsetPoly != null) {
                    Polygons polyA = new Polygons();
                    Polygons removedPolys = new Polygons();
                    Polygons resultPolys = new Polygons();
                    bool res = newPoly.IntersectXY(offsetPoly, resultPolys, polyA, removedPolys);

                    if (res) {
                        if (resultPolys.Count > 0) {
                            if (resultPolys.Count > 1) {
                                // use the biggest resulting poly if there was more than one
                                resultPolys.Sort((Polygon poly1, Polygon poly2) => poly2.Area().CompareTo(poly1.Area()));
                            }
                            newPoly = resultPolys[0];
                        }
                    }
                }
            }
            return newPoly;
        }


        /// <summary>
        /// See if, during a reroof, the new faces overlap other faces.
        /// </summary>
        public void FindOverlap(RIPrimitives conns, List<RIFace> faces, Polygon parentRoofFP, bool dontFind_UseLineOffset) {
            // Line offsets come first and skip the search against other faces, because they may
            // reach past the parent roof outline.
            if (dontFind_UseLineOffset) {
                // offset lines are specifically setup by overhang specification and could include a roof outside the parent
                SetOverhangFromLineOffset(true);
                return;
            }

            // figure out overhangs for faces; only look for collisions on those types of faces
            if (faces != null) {
                foreach (var face in faces) {
                    FindOverlap(face, parentRoofFP);
                }
            }

            if (conns != null) {
                // gable ridge conns and hip conns
                foreach (var prim in conns) {
                    // Every item in conns must be an RIPrimGableHip or the cast throws; any of its
                    // four faces may be null.
                    var gableHip = (RIPrimGableHip) prim;
                    FindOverlap(gableHip.GableFaceA, parentRoofFP);
                    FindOverlap(gableHip.GableFaceB, parentRoofFP);
                    FindOverlap(gableHip.HipEndC, parentRoofFP);
                    FindOverlap(gableHip.HipEndD, parentRoofFP);
                }
            }
        }

        /// <summary>
        /// dormers can be offset from base poly of all the edges or just one;
        /// if a just one edge, we've already extended the poly at that time, so
        /// we just need to set the overhang now
        /// </summary>
        private bool SetOverhangFromLineOffset(bool matchFace) {
            // offsets were setup with single line; means extended the poly at that time
            return GetOverlapsFromLineOffet(matchFace, _overlaps);
        }

        /// <summary>
        /// When matchFace is set, only an offset stored under this face's Name is used; otherwise a
        /// line is used only when it has exactly one offset, whatever its key. Results are added to
        /// the caller's list, so calling twice adds duplicates.
        /// </summary>
        public bool GetOverlapsFromLineOffet(bool matchFace, List<OverlapInfo> overlaps) {
            bool madeChange = false;
            var lineIDs = GetLines();

            foreach (string lineId in lineIDs) {
                if (AllLines.TryGetValue(lineId, out var sktLine)) {
                    bool gotValue = false;
                    double dist = 0.0;
                    if (matchFace) {
                        gotValue = sktLine.Offset.TryGetValue(Name, out dist);
                    }
                    else {
                        // see if there's just one
                        if (sktLine.Offset.Count == 1) {
                            var enumer = sktLine.Offset.GetEnumerator();
                            if (enumer.MoveNext()) {
                                dist = enumer.Current.Value;
                                gotValue = true;
                            }
                        }
                    }

                    if (gotValue) {
                        OverlapInfo offset = new OverlapInfo();
                        offset.OffsetDistance = dist;
                        // An edge built from a line gets -1 for both side indices, so it points to
                        // no side of either polygon.
                        offset.Edge = new SharedEdge(sktLine, -1, -1);
                        overlaps.Add(offset);
                        madeChange = true;
                    }
                }
            }

            return madeChange;
        }

        private void FindOverlap(RIFace otherFace, Polygon roofFP) {
            if (otherFace == null)
                return;

            // A face never overlaps itself, and empty outlines can give no overlap.
            if (ReferenceEquals(this, otherFace))
                return;

            if (Poly.Count == 0 || otherFace.Poly.Count == 0)
                return;

            Polygons overlaps = new Polygons();
            Polygon poly = new Polygon(Poly);
            // Points closer than 15.875 are merged so that two faces touching along a shared edge
            // do not count as overlapping.
            poly.RemoveDuplicatePointsXY(15.875); // so our parallel at an edge don't overlap
            poly.CoalesceColinearSidesXY();
            Polygon otherPoly = new Polygon(otherFace.Poly);
            otherPoly.RemoveDuplicatePointsXY(15.875); // so our parallel at an edge don't overlap
            otherPoly.CoalesceColinearSidesXY();

            Polygons res1 = new Polygons();
            Polygons res2 = new Polygons();
            Polygons res3 = new Polygons();
            // For a dormer with line offsets, those offsets replace the search; the roof outline
            // code below still runs.
            if (Dormer && SetOverhangFromLineOffset(false)) {
                // no need to find overlaps; will set in new offset poly for area
            }
            else {
                if (poly.IntersectXY(otherPoly, res2, res1, res3)) {
                    PlaneEq myPlaneEq = PlaneEq;
                    // res1 is filled by IntersectXY; only these pieces are taken as the overlap,
                    // and pieces too small or not above this face are dropped.
                    foreach (Polygon resPoly in res1) {
                        // find fake polys the size of a postage stamp; we can't discard them because we need to keep them
                        // for faces, but we don't want them to overextend
                        if (Math.Abs(resPoly.Area(myPlaneEq)) < 232257.6) {
                            continue;
                        }

                        // lower poly is up above; ignore
                        if (!RIPolygon.IsMergePolyAbove(resPoly, otherFace, this, false)) {
                            continue;
                        }
                        resPoly.CoalesceColinearSidesXY();
                        overlaps.Add(resPoly);
                    }
                }
                else if (poly.IsPolyInsidePoly(otherPoly, 0.001, 0.001, false) && RIPolygon.IsMergePolyAbove(otherPoly, otherFace, this, false)) {
                    otherPoly.CoalesceColinearSidesXY();
                    overlaps.Add(otherPoly);
                }
                else if (otherPoly.IsPolyInsidePoly(poly, 0.001, 0.001, false) && RIPolygon.IsMergePolyAbove(poly, otherFace, this, false)) {
                    // if we are already using line offset, then overhang calc is managed elsewhere, so ignore polys
                    if (SetOverhangFromLineOffset(false))
                        return;

                    poly.CoalesceColinearSidesXY();
                    overlaps.Add(poly);
                }
            }

            if (roofFP == null) {
                // With no parent roof given, this face's own cleaned outline is used as the limit
                // for extending.
                roofFP = poly;
            }

            // What we do here is create the group of rectangle segments that are formed by extending
            // the overlap edges to the maximim amount we want to extend a roof and then intersect that
            // with the parent roof poly to get the overhang result for this roof
            roofFP = new Polygon(roofFP);
            roofFP.CoalesceColinearSidesXY();
            // Later work is all in plan, so Z is flattened to 0 on the copy.
            roofFP.SetZs(0.0);
            SplitConcaveOverlapPolys(overlaps, roofFP);
            if (overlaps.Count > 0) {
                Overlaps.AddRange(ExtendOverlapPolysForFullEdge(overlaps, roofFP, PlaneEq));
            }
        }

        /// <summary>
        /// Trims each overlap outline by offset areas built from its edges along the roof outline.
        /// Outlines smaller than 1161288 in area, before or after trimming, are removed from
        /// overlapPolys in place, so the caller's collection changes.
        /// </summary>
        public static List<OverlapInfo> ExtendOverlapPolysForFullEdge(Polygons overlapPolys, Polygon roofFP, PlaneEq planeEq) {
            List<OverlapInfo> retVal = new List<OverlapInfo>();
            for (int count = 0; count < overlapPolys.Count; count++) {
                Polygon overlapPoly = overlapPolys[count];
                overlapPoly.SetZs(0.0);

                if (Math.Abs(overlapPoly.Area(planeEq)) < 1161288.0) {
                    overlapPolys.RemoveAt(count);
                    count--;
                    continue;
                }

                List<SharedEdge> sharedLines = Polygon.FindSharedLinesXY(roofFP, overlapPoly, 1.0, 127.0);
                if (sharedLines.Count > 0) {
                    // for each shared line, figure out how much to offset; just use the biggest one; overhang can't be so big,
                    // it would overlap the inside perpindicular side
                    var newOffsets = GetParrallelLineOverlaps(sharedLines, overlapPoly, roofFP);

                    // intersect off the ares

                    newOffsets.Sort((OverlapInfo offsetA, OverlapInfo offsetB) => offsetA.OffsetDistance.CompareTo(offsetB.OffsetDistance));

                    // shorten the poly until we are in the box
                    Polygon newPoly = new Polygon(overlapPoly);
                    for (int idx = 0; idx < newOffsets.Count; idx++) {
                        Polygons polyA = new Polygons();
                        Polygons removedPolys = new Polygons();
                        Polygons resPolys = new Polygons();
                        OverlapInfo offset = newOffsets[idx];
                        bool clear = false;

                        if (newPoly.IntersectXY(offset.OffsetAreaPoly, resPolys, polyA, removedPolys)) {
                            // If a cut leaves nothing, or less than the minimum area, the outline
                            // is used up and every larger offset after this one is thrown away.
                            if (resPolys.Count == 0 || (Math.Abs(resPolys[0].Area(planeEq)) < 1161288.0)) {
                                clear = true;
                            }
                            else {
                                newPoly = resPolys[0];
                            }
                        }
                        else {
                            // see if it's inside and if so, remove from the list, but not clear
                            if (offset.OffsetAreaPoly.IsPolyInsidePoly(newPoly, 63.5, false, true)) {
                                clear = true;
                            }
                            else {
                                newOffsets.RemoveAt(idx);
                                idx--;
                            }
                        }

                        if (clear) {
                            // stop iterating when we've got nuttin
                            if (idx + 1 < newOffsets.Count)
                                newOffsets.RemoveRange(idx + 1, newOffsets.Count - (idx + 1));

                            newPoly.Clear();
                            break;
                        }
                    }

                    // replace the current poly with the shortened up version and add the overlap polys to the master list
                    overlapPoly.Set(newPoly);
                    if (Math.Abs(overlapPoly.Area(planeEq)) < 1161288.0) {
                        overlapPolys.RemoveAt(count);
                        count--;
                    }
                    else {
                        OverlapInfo extension = new OverlapInfo();
                        // What is left of the overlap goes back as an outline entry marked so
                        // walls are not extended under it.
                        extension.DontExtendWalls = true;
                        extension.OverlapPoly = new Polygon(overlapPoly);
                        newOffsets.Add(extension);
                    }

                    retVal.AddRange(newOffsets);
                }
            }

            return retVal;
        }

        private static List<OverlapInfo> GetParrallelLineOverlaps(List<SharedEdge> lines, Polygon overlapPoly, Polygon roofFP) {
            List<OverlapInfo> overlaps = new List<OverlapInfo>();

            // Sorted shortest to longest and then walked backwards, so longer shared edges are
            // handled first.
            lines.Sort((line1, line2) => line1.LineAB.GetLengthSquared().CompareTo(line2.LineAB.GetLengthSquared()));

            for (int idx = lines.Count - 1; idx >= 0; idx--) {
                SharedEdge overlapLine = lines[idx];
                LineSeg parentLineSeg = roofFP.GetSide(overlapLine.PolyASideIdx);
                PointD parentLineVector = parentLineSeg.GetVectorXY();
                for (int plyIdx = 0; plyIdx < overlapPoly.Count; plyIdx++) {
                    if (plyIdx == overlapLine.PolyBSideIdz)
                        continue;

                    LineSeg checkLineSeg = overlapPoly.GetSide(plyIdx);
                    PointD checkLineVector = checkLineSeg.GetVectorXY();
                    // Only sides within 5 degrees of parallel to the shared roof side, either way
                    // round, set how far the overhang reaches.
                    var angle = checkLineVector.SubtractAngle(parentLineVector);
                    if (angle.EQ(0.0, 5.0) || angle.EQ(180.0, 5.0)) {
                        // move the edge line over the line, find out how far it's beyond the base roof's points, and set that to the offset amount
                        Polygon poly = new Polygon();
                        poly.AddPoints(checkLineSeg);
                        poly.AddPoints(parentLineSeg);
                        var perpVector = parentLineVector.RotateXY90();
                        // The reach is the width of both sides together, measured across the roof
                        // side; for example sides 300 apart give 300.
                        double extent = Math.Abs(poly.GetExtentAlongVector(perpVector));
                        if (extent.EQ(0.0, 127.0))
                            continue;

                        // Limited to the largest eave overhang allowed.
                        extent = Math.Min(DimDefs.GetDimDef(false).MaxEaveOverhang, extent);
                        // When the roof is less than 254 wider than the reach, across the side,
                        // the whole roof outline is used as the offset area, not an offset shape.
                        if (roofFP.GetExtentAlongVector(perpVector) < extent + 254.0) {
                            // full extension
                            OverlapInfo offset = new OverlapInfo();
                            offset.FullOverlap = true;
                            offset.Edge = overlapLine;
                            offset.OffsetDistance = extent;
                            offset.OffsetAreaPoly = new Polygon(roofFP);
                            offset.OverlapPoly = new Polygon(overlapPoly);
                            overlaps.Add(offset);
                        }
                        else {
                            double[] dist = new double[roofFP.Count];
                            // Only the shared side moves; the other sides have 0 so they stay in
                            // place.
                            dist[overlapLine.PolyASideIdx] = extent;
                            var offsetPoly = Polygon.CalcOffsetPoly(roofFP, dist, out bool _);
                            // Offsets whose outline crosses itself are skipped and give no
                            // overlap.
                            if (offsetPoly.SelfIntersect())
                                continue;
                            offsetPoly.RemoveDuplicatePointsXY(15.875); // so our parallel at an edge don't overlap
                            offsetPoly.CoalesceColinearSidesXY();

                            Polygons traceResPolys3 = new Polygons();
                            Polygons res1 = new Polygons();
                            Polygons res2 = new Polygons();
                            if (roofFP.IntersectXY(offsetPoly, res2, traceResPolys3, res1)) {
                                if (res2.Count == 0)
                                    continue;
                                if (res2.Count > 1)
                                    res2.Sort(((poly1, poly2) => poly2.Area().CompareTo(poly1.Area())));

                                OverlapInfo temporary = new OverlapInfo();
                                temporary.Edge = overlapLine;
                                temporary.OffsetDistance = extent;
                                temporary.OffsetAreaPoly = res2[0];
                                temporary.OverlapPoly = new Polygon(overlapPoly);
                                overlaps.Add(temporary);
                            }
                        }
                    }
                }
            }

            return overlaps;
        }

        /// <summary>
        /// Breaks each concave overlap into rectangles lined up with its longest edge shared with
        /// the roof, so every piece has straight sides to extend from. Convex outlines, or ones
        /// sharing fewer than two edges, are left as they are.
        /// </summary>
        private static void SplitConcaveOverlapPolys(Polygons newOverlapPolys, Polygon roofFP) {
            for (int count = 0; count < newOverlapPolys.Count; count++) {
                Polygon overlapPoly = newOverlapPolys[count];
                if (overlapPoly.IsConcave()) {
                    // see what lines match and figure which is the longest matched line
                    List<SharedEdge> sharedLines = Polygon.FindSharedLinesXY(roofFP, overlapPoly, 1.0, 127.0);
                    if (sharedLines.Count > 1) {
                        LineSeg longestLine = null;
                        double matchLength = 0;
                        foreach (var line in sharedLines) {
                            var tmp = line.LineAB.GetLengthSquared();
                            if (tmp > matchLength) {
                                longestLine = line.LineAB;
                                matchLength = tmp;
                            }
                        }

                        //  set rotangle accordingly to break into rectangles and use the 2D bounding box algo
                        //     to cut up the concave polygon into boxes.
                        PointD vector = longestLine.GetVectorXY();
                        var rotZeroAngle = vector.Angle;
                        var rotNinetyDegreeAngle = vector.RotateXY90().Angle;

                        Polygons rects = new Polygons();
                        AreaCalcs.GetBreakdownPolys(overlapPoly, rects, rotZeroAngle, rotNinetyDegreeAngle, false);
                        if (rects.Count > 1) {
                            // replace the polygon with these polygons
                            newOverlapPolys.RemoveAt(count);
                            newOverlapPolys.InsertRange(count, rects);
                            // Moves past the inserted rectangles so they are not split again.
                            count += rects.Count - 1;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
