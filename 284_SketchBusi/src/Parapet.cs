/*
 * Builds parapet geometry and puts it to use. ParapetConstruction takes a top edge plus a height,
 * a thickness and a unit direction, and turns them into outer, inner, end-cap and top polygons.
 * Parapet holds one vertical polygon set and one topmost polygon set. Parapets is the list that
 * renders them, copies them for display, draws them in plan, hit-tests them and transforms them.
 * Rendering and display copies use both sets, while plan display and selection use only the
 * topmost polygons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
    /// <summary>
    /// Parapet geometry: its vertical polygons and its topmost polygons.
    /// </summary>
    [Serializable]
    public class Parapet {
        /// <summary>
        /// Either set may be null, and every method in Parapets checks for that before using it.
        /// </summary>
        public Polygons VerticalPolygons;
        public Polygons TopMostPolygon;
        public Parapet(Polygons verticalPolygons, Polygons topMostPolygon) {
            VerticalPolygons = verticalPolygons;
            TopMostPolygon = topMostPolygon;
        }

        public void DebugTrimmedCheck() {
        }

        /// <summary>
        /// A null set is skipped.
        /// </summary>
        public void Transform(Transform transform) {
            VerticalPolygons?.Transform(transform);
            TopMostPolygon?.Transform(transform);
        }
    }

    [Serializable]
    public class Parapets : List<Parapet> {
        public Parapets() {
        }
        public Parapets(int cap) : base(cap) {
        }
        public Parapets(IEnumerable<Parapet> collection) : base(collection) {
        }
        /// <summary>
        /// Sends every vertical and topmost polygon to the render list with its surface normal. A
        /// textureId of 0 renders it without texture. Any other value sets a texture frame whose
        /// origin is the polygon's first point and whose horizontal is its first side.
        /// </summary>
        public void FillRenderList(RenderList rendList, int textureId, IHost host) {
            var count = Count;
            for (var i = 0; i < count; i++) {
                Parapet p = this[i];
                //vertical polys
                if (p.VerticalPolygons != null) {
                    var pCount = p.VerticalPolygons.Count;
                    for (var j = 0; j < pCount; j++) {
                        Polygon poly = p.VerticalPolygons[j];
                        PointD normal = poly.GetSurfaceNormal(true);
                        if (textureId == 0) {
                            ExteriorSurface.FillRenderList(rendList, poly, normal, 0);
                        }
                        else {
                            var textureOrigin = poly[0];
                            var textureHoriz = poly.GetSideVector(0);
                            // Vertical faces use world Z as the texture depth. Topmost faces use
                            // their own second side instead, which keeps the frame in the plane of
                            // a flat or sloped top.
                            var textureDepth = new PointD(0, 0, 1);
                            ExteriorSurface.FillRenderList(rendList, poly, normal, 0, textureId, host, textureOrigin, textureHoriz, textureDepth);
                        }
                    }
                }
                //topmost polygons
                if (p.TopMostPolygon != null) {
                    var pCount = p.TopMostPolygon.Count;
                    for (var j = 0; j < pCount; j++) {
                        Polygon poly = p.TopMostPolygon[j];
                        PointD normal = poly.GetSurfaceNormal(true);
                        if (textureId == 0) {
                            ExteriorSurface.FillRenderList(rendList, poly, normal, 0);
                        }
                        else {
                            var textureOrigin = poly[0];
                            var textureHoriz = poly.GetSideVector(0);
                            var textureDepth = poly.GetSideVector(1);
                            ExteriorSurface.FillRenderList(rendList, poly, normal, 0, textureId, host, textureOrigin, textureHoriz, textureDepth);
                        }
                    }
                }
            }
        }

        //just to show to user waht data behind they will get frow Parapets
        public void GetDisplayPolygons(List<Polygons> displayPolyList) {
            // Each non-null set becomes a new Polygons entry built with the Polygon copy
            // constructor, so one parapet adds zero, one or two entries to displayPolyList.
            foreach (Parapet p in this) {
                if (p.VerticalPolygons != null) {
                    var verticalPolygonsCopy = new Polygons(p.VerticalPolygons.Count);
                    foreach (Polygon poly in p.VerticalPolygons) {
                        var polyCopy = new Polygon(poly);
                        verticalPolygonsCopy.Add(polyCopy);
                    }
                    displayPolyList.Add(verticalPolygonsCopy);
                }

                if (p.TopMostPolygon != null) {
                    var topmostPolygonsCopy = new Polygons(p.TopMostPolygon.Count);
                    foreach (Polygon poly in p.TopMostPolygon) {
                        var polyCopy = new Polygon(poly);
                        topmostPolygonsCopy.Add(polyCopy);
                    }
                    displayPolyList.Add(topmostPolygonsCopy);
                }
            }
        }

        public void CameraDisplay(DisplayParams dp) {
        }

        /// <summary>
        /// Draws one quad per parapet that covers its whole topmost band. It uses points 0 and 1 of
        /// the first top polygon and points 2 and 3 of the last. For strip quads a0,b0,b1,a1 built
        /// from 4-point strips, this gives a0,b0 from the first quad and b1,a1 from the third,
        /// which are the corners of the band.
        /// </summary>
        public void PlanDisplay(DisplayParams dp, RenderFillType rft) {
            var count = Count;
            for (var i = 0; i < count; i++) {
                this[i].DebugTrimmedCheck();
                Polygons topMostPolys = this[i].TopMostPolygon;
                if (topMostPolys == null) {
                    continue;
                }

                var pCount = topMostPolys.Count;
                // An empty set is skipped, so the first and last polygons are only indexed when at
                // least one exists.
                if (pCount == 0) {
                    continue;
                }

                Polygon firstBase = topMostPolys[0];
                Polygon lastBase = topMostPolys[pCount - 1];
                var poly = new Polygon();
                poly.SetAsQuad(firstBase[0], firstBase[1], lastBase[2], lastBase[3]);
                dp.engine.Polygon(poly, rft);
            }
        }

        /// <summary>
        /// A surface that is hidden or shown only in outline can never be selected. Otherwise a
        /// point inside any topmost polygon, tested with minDist, selects it.
        /// </summary>
        public bool PlanSelect(ExteriorSurface extSurf, DisplayParams dp, PointD pt, double minDist) {
            SelectiveViewMode selectiveViewMode = extSurf.GetSelectiveViewMode(null, null, dp, false);
            if (selectiveViewMode == SelectiveViewMode.HIDE || selectiveViewMode == SelectiveViewMode.OUTLINE) {
                return false;
            }

            var count = Count;
            for (var i = 0; i < count; i++) {
                Polygons topMost = this[i].TopMostPolygon;
                if (topMost == null) {
                    continue;
                }

                var pCount = topMost.Count;
                for (var j = 0; j < pCount; j++) {
                    int flag;
                    if (topMost[j].IsPtInside(pt, false, out flag, minDist)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same rule as the point overload, but uses rectangle overlap with any topmost
        /// polygon.
        /// </summary>
        public bool PlanSelect(ExteriorSurface extSurf, DisplayParams dp, Rect rect) {
            SelectiveViewMode selectiveViewMode = extSurf.GetSelectiveViewMode(null, null, dp, false);
            if (selectiveViewMode == SelectiveViewMode.HIDE || selectiveViewMode == SelectiveViewMode.OUTLINE) {
                return false;
            }

            var count = Count;
            for (var i = 0; i < count; i++) {
                Polygons topMost = this[i].TopMostPolygon;
                if (topMost == null) {
                    continue;
                }

                var pCount = topMost.Count;
                for (var j = 0; j < pCount; j++) {
                    if (rect.Overlap(topMost[j])) {
                        return true;
                    }
                }
            }

            return false;
        }

        public void Transform(Transform transform) {
            foreach (Parapet p in this) {
                p.Transform(transform);
            }
        }

        /// <summary>
        /// Replaces every parapet with a single one that holds just the given polygon as a vertical
        /// face and has no top. Rendering shows it, but plan display and selection skip it.
        /// </summary>
        public void SetErrorCase(Polygon somethingToRender) {
            Clear();
            var polyList = new Polygons();
            polyList.Add(somethingToRender);
            Add(new Parapet(polyList, null));
        }
    }

    [Serializable]
    public class ParapetConstruction {
        /// <summary>
        /// ParapetType, ParapetHeight, ParapetThickness, NormalsPointInside and
        /// NormalizedThicknessVector are read by InitParapets, and the polygons listed below are
        /// what it builds.
        /// </summary>
        public ParapetTypeID ParapetType;
        public double ParapetHeight;
        public double ParapetThickness;
        public double EpsilonSmallestLineXy;
        public double SamePointEpsilon;
        public bool NormalsPointInside;
        /// <summary>
        /// Must have unit length, or InitParapets rejects it. It is scaled by ParapetThickness to
        /// give the offset from the outer face to the inner face.
        /// </summary>
        public PointD NormalizedThicknessVector;
        public Base ParentObject;
        public Polygon OuterFace;
        public Polygon InnerFacePolygon;
        public Polygon LeftFacePolygon;
        public Polygon RightFacePolygon;
        public Polygons TopPolygons;

        /// <summary>
        /// The faces start as empty polygons, so GetAllVerticalPolygons returns four objects even
        /// before InitParapets runs.
        /// </summary>
        public ParapetConstruction() {
            OuterFace = new Polygon();
            InnerFacePolygon = new Polygon();
            LeftFacePolygon = new Polygon();
            RightFacePolygon = new Polygon();
            TopPolygons = new Polygons();
        }

        public bool InitParapets(GeomD topGeo) {
            // Returns false and builds nothing when the height is zero or less, the type is NONE,
            // or the thickness vector is not unit length.
            if (ParapetHeight <= 0 || ParapetType == ParapetTypeID.NONE || !SktMathExt.EQ1(NormalizedThicknessVector.MagnitudeSquared)) {
                return false;
            }

            if (NormalsPointInside) {
                // topGeo is reversed before any of its points are read, so P0 and LastPoint below
                // come from the reversed order.
                topGeo.Reverse(); //Outside
            } 
            // For MANUAL the top is flat at the highest point plus the height. For example, an
            // edge rising from z 10 to z 12 with height 3 gives z 15 at both ends.
            var maxZ = topGeo.GetMaxZ() + ParapetHeight;
            //the start and end get used to build the polys
            PointD topGeoP0 = topGeo.P0;
            PointD topGeoLineA = topGeo.LastPoint;

            var ccwInner = new GeomD();
            switch (ParapetType) {
                case ParapetTypeID.MANUAL: {//Straight Parapet
                        PointD parapetStart = topGeoP0.SetZ(maxZ);
                        PointD parapetEnd = topGeoLineA.SetZ(maxZ);
                        // The pair is stored end first, so ccwInner runs the opposite way to
                        // topGeo and the two can be joined into one closed outline.
                        ccwInner.SetAsPointPair(parapetEnd, parapetStart);
                        break;
                    }
                case ParapetTypeID.ROOF_CONTOUR: {//Rounded Parapet
                        // ROOF_CONTOUR copies every point of topGeo, reverses them and lifts them
                        // by the height, so the top follows the edge's slope at a constant height
                        // above it.
                        ccwInner.AddPoints(topGeo);
                        ccwInner.Reverse();
                        var translatevector = new PointD(0, 0, ParapetHeight);
                        ccwInner.Translate(translatevector);
                        break;
                    }
                default: {
                        return false;
                    }
            }
            // ccwInner's first point lies above topGeo's last point, and its last point lies above
            // topGeo's first point.
            PointD ccwInnerP0 = ccwInner.P0;
            PointD ccwInnerLineA = ccwInner.LastPoint;
            PointD vectorThickness = NormalizedThicknessVector * ParapetThickness;
            OuterFace = new Polygon();
            // topGeo forward followed by ccwInner backward gives a closed loop up one end, across
            // the top and down the other end.
            OuterFace.AddPoints(topGeo);
            OuterFace.AddPoints(ccwInner);
            var innerFacePolyRawPoints = new GeomD();
            // This is ccwInner moved by the thickness: the top line of the inner face, used below
            // for the end caps and the top.
            innerFacePolyRawPoints.AddPoints(ccwInner);
            innerFacePolyRawPoints.Translate(vectorThickness);
            // The inner face is the whole outer face moved by the thickness and then reversed, so
            // it faces the opposite way.
            InnerFacePolygon = new Polygon(OuterFace);
            InnerFacePolygon.Translate(vectorThickness);
            InnerFacePolygon.Reverse();
            //Cap off each end
            var topGeoCopy = new GeomD(topGeo);
            topGeoCopy.Translate(vectorThickness);
            PointD pointToAdd = topGeoCopy.P0;
            // Unlike OuterFace and InnerFacePolygon, the caps and TopPolygons are added to and not
            // recreated, so each call appends points and polygons to what is already there.
            LeftFacePolygon.AddPoint(pointToAdd);
            LeftFacePolygon.AddPoint(topGeoP0);
            LeftFacePolygon.AddPoint(ccwInnerLineA);
            pointToAdd = innerFacePolyRawPoints.LastPoint;
            LeftFacePolygon.AddPoint(pointToAdd);
            RightFacePolygon.AddPoint(topGeoLineA);
            pointToAdd = topGeoCopy.LastPoint;
            RightFacePolygon.AddPoint(pointToAdd);
            pointToAdd = innerFacePolyRawPoints.P0;
            RightFacePolygon.AddPoint(pointToAdd);
            RightFacePolygon.AddPoint(ccwInnerP0);

            //Construct the top polygon based on the type.
            switch (ParapetType) {
                case ParapetTypeID.MANUAL: {
                        // ccwInner reversed runs from start to end, and the shifted line runs from
                        // end to start, so together they make one quad for the flat top.
                        var polyTop = new Polygon();
                        polyTop.AddPoints(ccwInner);
                        polyTop.Reverse();
                        polyTop.AddPoints(innerFacePolyRawPoints);
                        TopPolygons.Add(polyTop);
                        break;
                    }
                case ParapetTypeID.ROOF_CONTOUR: {
                        // A contour top becomes one quad per segment, lying between the top line
                        // and its shifted copy.
                        var topPolys = GetPolygonsFromStrips(ccwInner, innerFacePolyRawPoints);
                        TopPolygons.AddRange(topPolys);
                        break;
                    }
            }
            return true;
        }

        //Used to make polyTop
        public static Polygons GetPolygonsFromStrips(GeomD stripA, GeomD stripB) {
            var minCount = stripA.Count;
            var retList = new Polygons();
            for (var i = 0; i < minCount - 1; i++) {
                PointD a0 = stripA[i];
                PointD b0 = stripB[i];
                PointD b1 = stripB[i + 1];
                PointD a1 = stripA[i + 1];
                var quad = new Polygon();
                quad.SetAsQuad(a0, b0, b1, a1);
                retList.Add(quad);
            }

            return retList;
        }

        /// <summary>
        /// Returns the four face objects themselves, so a change made to the list's items also
        /// changes this construction.
        /// </summary>
        public Polygons GetAllVerticalPolygons() {
            var retList = new Polygons();
            retList.Add(OuterFace);
            retList.Add(InnerFacePolygon);
            retList.Add(LeftFacePolygon);
            retList.Add(RightFacePolygon);
            return retList;
        }
    }
}
