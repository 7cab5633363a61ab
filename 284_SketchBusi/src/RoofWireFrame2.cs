/*
 * Draws roof wireframes in plan, camera and image-inspection views, and supplies their edges,
 * heights and line lists to other code. Plan drawing sorts faces by elevation and fills each one,
 * tessellating faces that have holes and optionally texturing them. Inspection drawing projects
 * face outlines into an image through a GeoSketchTransform and a 2x3 matrix, then caches the
 * resulting lines and labels per face on the Level. Height editing is done in two steps:
 * GetBaseHeight takes a snapshot of face heights, and SetBaseHeight later reapplies that snapshot
 * plus an offset. Static helpers sort wire lines into EdgeInfo lists, collect edge and overhang
 * segments, and rerun roof stick framing for a level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using SketchCoreEnum = Sketch.CoreEnumerations;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// Wireframe type registered under TypeID.RoofWireFrame2; its type-ID set is the base
    /// RoofWireFrame set plus its own ID.
    /// </summary>
    public class RoofWireFrame2 : RoofWireFrame
    {
        /// <summary>
        /// Built once when the type is initialized and passed to every instance through the
        /// constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Adds the base class's IDs first and then this type's own ID, so the set covers both
        /// levels of the hierarchy.
        /// </summary>
        private static void AddToTypeIDs(TypeIDs typeIDs)
        {
            RoofWireFrame.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RoofWireFrame2);
        }

        private static TypeIDs InitTypeIDs()
        {
            var typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        public RoofWireFrame2(ObjectsContainer container, SktID objID)
        : base(container, TypeID.RoofWireFrame2, objID, _typeIDs) { }

        // ------------------------------------------------------------------------------------------ //
        // methods
        // ------------------------------------------------------------------------------------------ //
        public static bool IsWireMode(Base input)
        { return input.Parent.IsA(TypeID.RoofWireFrame2, false); }

        /// <summary>
        /// Returns false for an object with no parent; otherwise checks whether the parent is a
        /// RoofWireFrame.
        /// </summary>
        public static bool IsRWF(Base input)
        {
            if (input.Parent == null) return false;
            return input.Parent.IsA(TypeID.RoofWireFrame);
        }

        /// <summary>
        /// Forwards to PlanDisplay, so both views draw the same way.
        /// </summary>
        public override void SkyNetDisplay(DisplayParams dp)
        { PlanDisplay(dp); }

        /// <summary>
        /// Calls base.SkyNetDisplay rather than this.SkyNetDisplay, because the override forwards
        /// back here and would recurse. Faces are drawn before the recursive Sector, RefLine and
        /// RefPoint children, and only when DRAW_UNSET is off.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            var mode = GetSelectiveViewMode((string)null, (string)null, dp, false);
            if (mode == SelectiveViewMode.HIDE)
                return;
            Draw(dp, false, true);
            base.SkyNetDisplay(dp);

            if (SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET) == false)
                DisplayFaces(dp);

            foreach (var face in this.AllRecursive<Sector>())
                face.PlanDisplay(dp);

            foreach (var line in this.AllRecursive<RefLine>())
                line.PlanDisplay(dp);

            foreach (var refPt in this.AllRecursive<RefPoint>())
                refPt.PlanDisplay(dp);
        }

        /// <summary>
        /// Draws a single face in its scoped form and then its label, without touching the other
        /// faces.
        /// </summary>
        public void ScopePlanDisplay(DisplayParams dp, RoofWireFace face)
        {
            face.ScopePlanDisplay(dp);
            DrawFaceLabel(dp, face, null, true, false);
        }

        /// <summary>
        /// Reports the roof hide and outline selective-view flags for this type and returns true.
        /// </summary>
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;
            return true;
        }

        /// <summary>
        /// Line width for inspection-view lines only; plan drawing does not use it.
        /// </summary>
        private static double LineWidth = 3;

        /// <summary>
        /// Returns before changing any engine state when the view mode is HIDE. Otherwise it sets
        /// the draw props, sorts the faces, and sets the pen color to the fill color while drawing.
        /// The pen color is restored at the end on both the inspection path and the normal path.
        /// </summary>
        public void DisplayFaces(DisplayParams dp)
        {
            var mode = GetSelectiveViewMode((string)null, (string)null, dp, false);
            if (mode == SelectiveViewMode.HIDE) return;
            RenderFillType fillTypeSav;
            DrawingProps dp2 = mode == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.ROOF_FACE;

            // The fill type in effect before the props are applied comes back in fillTypeSav and
            // then decides how each face is drawn.
            StandardSetDrawProps(dp, dp2, out fillTypeSav);
            if (Parent != null)
            {
                var g = Parent as RoofWireFrameGroup;
                if (g != null)
                {
                    // When the parent RoofWireFrameGroup is selected in the view, all faces are
                    // filled in blue at alpha 75 as a highlight.
                    if (dp.view.IsObjSelected(g.ID))
                    {
                        dp.engine.SetFillAlpha(75);
                        int blue = SysCore.STDCOLOR_BLUE;
                        dp.engine.SetFillColor(blue);
                    }
                }
            }

            if (mode == SelectiveViewMode.OUTLINE)
                fillTypeSav = RenderFillType.RFT_OUTLINE;
            else if (fillTypeSav == RenderFillType.RFT_FILL)
                fillTypeSav = RenderFillType.RFT_FILL;

            var faces = new RoofWireFaces(GetFaces());
            // List.Sort orders faces from low to high using FaceElevationSorter, so higher faces
            // are drawn after lower ones.
            faces.Sort(new FaceElevationSorter());

            int pencolor = dp.engine.GetPenColor();
            dp.engine.SetPenColor(dp.engine.GetFillColor());

            // Bit 20 of the extended display flags switches to the image-inspection drawing path.
            if (dp.view.IsExtDisplayFlagOn(1u << 20))
            {
                InspectionDrawFaces(dp, faces);
            }
            else //draw faces as usual
            {
                // The Cage is given a callback that sets the engine's current object ID back to 0.
                // Inside the loop each face is tagged with its own ID and "wireface".
                using (new Cage(null, () => { dp.engine.SetCurrentObjectID(0L, ""); }))
                {
                    foreach (var roofFace in faces)
                    {
                        dp.engine.SetCurrentObjectID((long)roofFace.ID, "wireface");
                        if (roofFace.IsWireFaceGroupMode) roofFace.DisplayGroupLabel(dp);

                        string faceName = IDMethods.ToFaceName(roofFace.FaceID);
                        // When the flag is set, a face is drawn only if dp.attachRef.var equals
                        // its face name plus "SF", "SQ" or "M2". Every other face is skipped.
                        if ((SktMath.IsFlagOn(dp.dispFlags, (uint)(DisplayFlags.DRAW_UNSET | DisplayFlags.DRAW_UNSET)) ||
                             SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET)) &&
                            (dp.attachRef.var != faceName + "SF" && dp.attachRef.var != faceName + "SQ" && dp.attachRef.var != faceName + "M2"))
                            continue;

                        var poly = GetPolygon(roofFace);
                        dp.engine.SetZOrder(2);
                        //if the face has holes, also check for a texture, else draw both polygons
                        var holes = roofFace.ChildrenOfType<RoofWireHole>();
                        // The tessellated path is used only for filled faces. A face with holes
                        // drawn any other way falls through and draws only its outer polygon.
                        if (holes.Any())
                        {
                            if (fillTypeSav == RenderFillType.RFT_FILL ||
                                fillTypeSav == RenderFillType.RFT_FILL)
                            {
                                //run tesselator instead of drawing 2 polygons
                                var plane = roofFace.FacePlaneEq;
                                Polygons planePolys = new Polygons();
                                foreach (var hole in holes)
                                {
                                    var holePoly = GetPolygon(hole.PointIDs);
                                    holePoly.ProjectZToPlane(plane);
                                    planePolys.Add(holePoly);
                                }
                                
                                var surfaceNormal = poly.GetSurfaceNormal();
                                // Any hole whose normal points the same way as the outer polygon
                                // (positive dot product) is reversed. This leaves every hole wound
                                // opposite to the outline.
                                for (int i = 0; i < planePolys.Count; i++)
                                {
                                    var test = planePolys[i];
                                    PointD test2 = test.GetSurfaceNormal();
                                    double dotProduct = surfaceNormal.DotProduct(test2);
                                    if (dotProduct > 0)
                                        test.Reverse();
                                }

                                // The outer polygon must come first in the list, ahead of the
                                // holes.
                                planePolys.Insert(0, poly);
                                var tess = new TessInfo();
                                tess.Tesselate(planePolys);
                                // A texture, if one is drawn, takes the place of the plain filled
                                // polygon. Either way the face is done, so the no-hole path is
                                // skipped.
                                if (DrawTexturedPlanDisplay(dp, roofFace, null, tess)) continue;
                                dp.engine.Polygon(tess, fillTypeSav);
                                continue;
                            }
                        }

                        //no detected holes - draw polygon
                        if (fillTypeSav != RenderFillType.RFT_OUTLINE && !DrawTexturedPlanDisplay(dp, roofFace, poly, null))
                            dp.engine.Polygon(poly, fillTypeSav);
                    }
                }
            }

            dp.engine.SetPenColor(pencolor);
        }

        /// <summary>
        /// Needs both the level's image transform for the current global image and its inspection
        /// annotation transform. If either one is null, nothing is drawn.
        /// </summary>
        private void InspectionDrawFaces(DisplayParams dp, IEnumerable<RoofWireFace> faces)
        {
            // The underlay flag is on when DRAW_UNSET is in the display flags, VIEW_UNSET is on in
            // the view, or roofs are set to outline. It makes every face draw dotted.
            bool underlayFlag = SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET) ||
                                dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET) ||
                                this.IsSelectiveViewFlagOn((uint)SelectiveViewFlags.ROOFS_OUTLINE, dp.view);
            Level level = this.GetLevel();
            GeoSketchTransform gst =
                level.GetImageTransformByCurrentGlobalImageId();
            if (gst == null) return;
            var altTransform = level.GetInspectionAnnoRectTransform();
            if (altTransform == null)
                return;

            // The exterior surfaces are fetched once and shared by every face, where they are used
            // as occluders.
            var surfaces = level.GetExteriorSurfaces();
            foreach (var face in faces)
            {
                InspectionDrawFace(dp, level, surfaces, faces, face, gst, altTransform, underlayFlag);
            }
        }

        /// <summary>
        /// Only the face matching the level's current inspection object is drawn solid, and only
        /// when there is no underlay and the SELECTED flag is off. All other faces are drawn
        /// dotted.
        /// </summary>
        private void InspectionDrawFace(DisplayParams dp, Level level, IEnumerable<ExteriorSurface> surfaces,
            IEnumerable<RoofWireFace> faces,
            RoofWireFace face, GeoSketchTransform gst, Mat4.Mat2x3 texTransform, bool underlayFlag)
        {
            SktID currObjID = level.ImgInspGetCurrObjId();
            dp.engine.SetLineStyle((underlayFlag || face.ID != currObjID) ? RenderLineStyle.RLS_DOT :
                                   SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.SELECTED) ? RenderLineStyle.RLS_DOT : RenderLineStyle.RLS_SOLID);
            dp.engine.SetLineWidth(RoofWireFrame2.LineWidth);
            dp.engine.SetZOrder(9);

            List<IRenderImageInspectionCache> caches = GetInspectionDrawInfoCache(level, surfaces, faces, face, gst, texTransform);
            foreach(var cache in caches)
            {
                cache.Draw(dp);
            }
        }

        /// <summary>
        /// Results are cached on the Level by face ID. The new empty list is stored before it is
        /// filled, and because the list object itself is cached, later calls get the filled version
        /// without rebuilding it.
        /// </summary>
        private List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(Level level, IEnumerable<ExteriorSurface> surfaces,
            IEnumerable<RoofWireFace> faces,
            RoofWireFace face, GeoSketchTransform gst, Mat4.Mat2x3 texTransform)
        {
            List<IRenderImageInspectionCache> retval = level.GetInspectionDrawCache(face.ID);
            if (retval != null)
                return retval;

            retval = new List<IRenderImageInspectionCache>();
            level.SetInspectionDrawCache(face.ID, retval);

            // The face outline lines and its hole lines are gathered into the same collection,
            // since GetWireHoleWireLines adds to lines.
            RoofWireLines lines = face.PolygonAsRoofWireLines;
            face.GetWireHoleWireLines(lines);

            Sketch.Sys.LineSeg ray = gst.GetCameraForwardRay();

            var faceInspectionNameCache = GetInspectionDrawFaceLabelCache(surfaces, faces, face, gst, texTransform, ray);
            if (faceInspectionNameCache != null)
                retval.Add(faceInspectionNameCache);

            foreach (var line in lines)
            {
                PointD orig0, orig1;
                // A line is skipped when either endpoint cannot be resolved, lies behind the
                // camera, or falls outside the image bounds.
                if (!GetPoint(line.Pt0Id, face, out orig0) || !GetPoint(line.Pt1Id, face, out orig1)) continue;

                PointD point0, point1;
                if (!GetTransformedPointsWithVerify(orig0, orig1, gst, texTransform, ray, out point0, out point1))
                    continue;

                // The occluders are every other face plus every exterior surface, each projected
                // the same way. A polygon with any vertex that fails to project is left out
                // completely.
                Polygons polygons = new Polygons();
                foreach (var intrude in faces)
                {
                    if ((object)face == (object)intrude) continue;
                    var poly = GetTransformedPolygonWithVerify(GetPolygon(intrude), gst, texTransform, ray);
                    if (poly != null)
                        polygons.Add(poly);
                }
                foreach (ExteriorSurface es in surfaces)
                {
                    var poly = GetTransformedPolygonWithVerify(es.GetMergedPolyCopy(), gst, texTransform, ray);
                    if (poly != null)
                        polygons.Add(poly);
                }
                

                // The projected line is passed in as a direction from point0 and tested against
                // the occluders. Each segment returned is cached as a line in the color for the
                // line's type.
                var segs = Sketch.Sys.LineSeg.IntersectAndSubsXYWithZcheck(point1-point0, point0, polygons);
                int penColor = RoofWireFrame.GetLineColorFromType(line.LineType);
                foreach (var seg in segs)
                    retval.Add(RenderCacheFactory.Line(seg.P0, seg.P1, penColor));
            }

            return retval;
        }

        /// <summary>
        /// Returns null, meaning no label, when the face does not project fully into the image or
        /// is covered at the label point.
        /// </summary>
        private IRenderImageInspectionCache GetInspectionDrawFaceLabelCache(IEnumerable<ExteriorSurface> surfaces,
            IEnumerable<RoofWireFace> faces,
            RoofWireFace face, GeoSketchTransform gst, Mat4.Mat2x3 texTransform, LineSeg cameraRay)
        {
            var poly = GetTransformedPolygonWithVerify(GetPolygon(face), gst, texTransform, cameraRay);
            if (Polygon.NullOrEmpty(poly))
                return null;
            // The label point is found inside the projected polygon, and faceZ is the projected
            // face plane's Z at that point.
            var position = new FindLabelPosition().Find(poly, 0.5);
            var facePlane = poly.CalcPlaneEquation();
            double faceZ = facePlane.GetZ(position.X, position.Y);

            foreach (var intrude in faces)
            {
                if ((object)face == (object)intrude) continue;
                var intrudePoly = GetTransformedPolygonWithVerify(GetPolygon(intrude), gst, texTransform, cameraRay);
                if (intrudePoly != null)
                {
                    var plane = intrudePoly.CalcPlaneEquation();
                    // The label is hidden when another face's projected plane is above faceZ at
                    // the label point, by GT with argument 1, and that face's polygon contains the
                    // point.
                    if (plane.GetZ(position.X, position.Y).GT(faceZ, 1)
                        && intrudePoly.IsPtInside(position))
                        return null;
                }
            }

            // Exterior surfaces are tested against the label point the same way as the other
            // faces.
            foreach (ExteriorSurface es in surfaces)
            {
                var intrudePoly = GetTransformedPolygonWithVerify(es.GetMergedPolyCopy(), gst, texTransform, cameraRay);
                if (intrudePoly != null)
                {
                    var plane = intrudePoly.CalcPlaneEquation();
                    if (plane.GetZ(position.X, position.Y).GT(faceZ, 1)
                        && intrudePoly.IsPtInside(position))
                        return null;
                }
            }

            string name = IDMethods.ToFaceName(face.FaceID);
            return RenderCacheFactory.TextLabel(position, name);
        }

        /// <summary>
        /// Works on a copy, so the caller's polygon is left unchanged. If any one vertex fails a
        /// test, the whole polygon is rejected and null is returned.
        /// </summary>
        public static Polygon GetTransformedPolygonWithVerify(Polygon poly, GeoSketchTransform gst,
            Mat4.Mat2x3 texTransform, LineSeg cameraRay)
        {
            var facingNormal = cameraRay.GetVector();
            Polygon retval = new Polygon(poly);
            for (int i = 0; i < retval.Count; i++)
            {
                PointD pt = retval[i];
                // A vertex passes only when the forward vector and the normalized vector from the
                // camera origin to the vertex have a positive dot product, which puts it in front
                // of the camera.
                PointD camPointVector = PointD.NormalizedVector(cameraRay.P0, pt);
                if (facingNormal.DotProduct(camPointVector) <= 0)
                {
                    //pt is back to camera, so don't render face
                    return null;
                }

                // Each vertex is mapped from sketch to normalized pixel space, then through
                // texTransform, and must pass IsInsidbrimeRelBoundsXY.
                PointD pixel = gst.TransformSketchToPixelNorm(pt);
                {
                    pixel = texTransform.Transform(pixel);
                    //if pixel not in the image then don't render face
                    if (pixel.IsInsidbrimeRelBoundsXY == false)
                        return null;
                }

                // The copy ends up holding transformed pixel points instead of sketch points.
                retval[i] = pixel;
            }

            return retval;
        }

        /// <summary>
        /// Point version of GetTransformedPolygonWithVerify. The outputs hold usable values only
        /// when it returns true. The vectors here are not normalized, but this does not change the
        /// sign of the dot product.
        /// </summary>
        public static bool GetTransformedPointsWithVerify(PointD orig0, PointD orig1,
            GeoSketchTransform gst, Mat4.Mat2x3 texTransform, LineSeg cameraRay, out PointD outp0,
            out PointD outp1)
        {
            outp0 = PointD.Origin;
            outp1 = PointD.Origin;

            var facingNormal = cameraRay.GetNonNormalizedVector();

            PointD normal = orig0 - cameraRay.P0;
            if (facingNormal.DotProduct(normal) <= 0)
            {
                //p0 is back to camera, so don't render line
                return false;
            }
            normal = orig1 - cameraRay.P0;
            if (facingNormal.DotProduct(normal) <= 0)
            {
                //p1 is back to camera, so don't render line
                return false;
            }

            // Both points are mapped to pixels before either one is checked against the bounds.
            outp0 = gst.TransformSketchToPixelNorm(orig0);
            outp1 = gst.TransformSketchToPixelNorm(orig1);
            
            outp0 = texTransform.Transform(outp0);
            if (outp0.IsInsidbrimeRelBoundsXY == false)
                return false;

            outp1 = texTransform.Transform(outp1);
            if (outp1.IsInsidbrimeRelBoundsXY == false)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false when the face has no texture ID or bit 15 of the extended display flags is
        /// off, and the caller then draws the plain polygon. The texture file name is the texture
        /// ID as a string.
        /// </summary>
        private bool DrawTexturedPlanDisplay(DisplayParams dp, RoofWireFace face, Polygon poly, TessInfo tess)
        {
            if (face.SurfaceTextureID == 0 || dp.view.IsExtDisplayFlagOn(1u << 15) == false) return false;
            string texFilename = face.SurfaceTextureID.ToString();

            double angle = 0;
            double zoom = dp.view.GetZoom();
            PointD ysi = new PointD(0, 1, 0);
            // The angle is that of (n·Y, n×Y) in XY. For example n=(0,1) gives (1,0), so the angle
            // is 0, and n=(1,0) gives (0,1). A face whose plane vector has zero X and Y keeps
            // angle 0.
            PointD n = face.FacePlaneEq.GetVectorXY();
            if (!(n.X == 0 && n.Y == 0))
            {
                double dot = PointD.DotProductXY(n, ysi);
                double cross = PointD.CrossProductXY(n, ysi);
                angle = new PointD(dot, cross, 0).Angle;
            }
            
            // When both are given, poly is used first. A tessellation is drawn as one image
            // polygon per triangle, all sharing the same angle and zoom.
            if (poly != null)
            {
                dp.engine.ImagePolygon(poly.GetPoints(), poly.Count, angle, zoom, texFilename);
                return true;
            }
            else if (tess != null)
            {
                int numtri = tess.TriangleCount;
                for (int i = 0; i < numtri; i++)
                {
                    Polygon triPoly;
                    tess.GetTriangle(i, out triPoly);
                    dp.engine.ImagePolygon(triPoly.GetPoints(), triPoly.Count, angle, zoom, texFilename);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the wire faces first, then the base camera drawing.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            SelectiveViewMode mode = GetSelectiveViewMode((string)null, (string)null, dp, false);

            //first draw as wire faces
            Draw(dp, true, true);

            base.CameraDisplay(dp);
        }

        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            // The copy is always marked Dirty, whatever the base copy returns.
            bool ret = base.CopyFrom(srcObj, pFixup, pPath);
            Dirty = true;
            return ret;
        }

        /// <summary>
        /// Only frames whose parent is a RoofWireFrameGroup get a handle. One height-change handle
        /// with index 0 is added, 1524 above the group's auto-label position in Z.
        /// </summary>
        public bool GetEditHandleInfoHeightChange(DisplayParams dp, EHInfos ehInfos)
        {
            if (Parent == null || !Parent.IsA(TypeID.RoofWireFrameGroup))
                return false;

            PointD p = ((RoofWireFrameGroup)Parent).GetAutoLabelPosition();
            p = p.AddZ(1524d);
            ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, p));
            return true;
        }

        /// <summary>
        /// Records one base height per face in GetFaces order; this snapshot is what SetBaseHeight
        /// expects.
        /// </summary>
        public HeightChangeData GetBaseHeight()
        {
            HeightChangeData heightData = new HeightChangeData();

            IEnumerable<RoofWireFace> faces = GetFaces();
            foreach (var face in faces)
                heightData.FaceZ.Add(face.GetBaseHeight());
            return heightData;
        }

        /// <summary>
        /// currentBaseHeights.FaceZ is indexed by each face's position in GetFaces, so faces must
        /// not be added or reordered after the snapshot. Each face is set to its snapshot value
        /// plus heightChange, so repeated calls with one snapshot do not add up.
        /// </summary>
        public bool SetBaseHeight(HeightChangeData currentBaseHeights,
            double heightChange)
        {
            IEnumerable<RoofWireFace> faces = GetFaces();
            if (!faces.Any())
                return false;

            double z0 = faces.First().GetBaseHeight();
            int faceIdx = 0;
            foreach (var face in faces)
            {
                face.SetBaseHeight(currentBaseHeights.FaceZ[faceIdx] + heightChange, true);
                face.ClearRenderList();
                faceIdx++;
            }

            foreach (var line in GetChildLines())
                line.ClearBoundingCube();

            // Ref points and shapes move by the first face's actual change in this call, not by
            // heightChange. For example, with a snapshot of 100, a change of 50 moves them by 50;
            // a later change of 80 from 150 to 180 moves them by 30 more, 80 in total.
            double delta = faces.First().GetBaseHeight() - z0;
            UpdateRefPtsHeight(delta);
            ShapeVisitor.UpdateHeights(this, delta);

            // The frame's cache and render list are cleared last, after the faces and lines have
            // been cleared.
            ClearCache();
            ClearRenderList();
            return true;
        }

        /// <summary>
        /// Adds nothing and returns false for 2D; in 3D every face adds its own base-height
        /// measurements.
        /// </summary>
        public bool GetBaseHeightMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (is3D == false)
                return false; //only display 3d slope in 3d render but not top-plan graph itself

            foreach (var face in GetFaces())
                face.GetBaseHeightMeasurements(mmts, sets, true);

            return true;
        }




        /// <summary>
        /// Face heights in GetFaces order, as filled in by GetBaseHeight.
        /// </summary>
        public class HeightChangeData
        {
            public List<double> FaceZ;

            public List<double> HoleZ;

            public HeightChangeData()
            {
                FaceZ = new List<double>();
                HoleZ = new List<double>();
            }
        }

        public IEnumerable<RoofWireLine> GetChildLines()
        {
            return this.ChildrenOfType<RoofWireLine>();
        }

        /// <summary>
        /// Orders faces by Z range: one range at or above the other is greater, one at or below is
        /// less, and overlapping ranges are compared by maximum Z. For example, [10,20] against
        /// [0,10] returns 1, [0,10] against [5,8] compares 10 with 8 and returns 1, and two flat
        /// faces at the same height return 0.
        /// </summary>
        private class FaceElevationSorter : IComparer<RoofWireFace>
        {
            public int Compare(RoofWireFace left, RoofWireFace right)
            {
                var leftPoly = left.Polygon3D();
                var rightPoly = right.Polygon3D();

                double leftMinZ = leftPoly.GetMinZ();
                double leftMaxZ = leftPoly.GetMaxZ();
                double rightMinZ = rightPoly.GetMinZ();
                double rightMaxZ = rightPoly.GetMaxZ();

                //both faces flat at the same height, sort as equal
                if (leftMinZ >= rightMaxZ && rightMinZ >= leftMaxZ) return 0;

                //ranges do not overlap on face. Sort here.
                //if left face range is above right face range, sort as greater
                if (leftMinZ >= rightMaxZ) return 1;

                //if left face range is below right face range, sort as lessor
                if (leftMaxZ <= rightMinZ) return -1;

                //ranges overlap, sort by their max heights.
                return leftMaxZ.CompareTo(rightMaxZ);
            }
        }

        /// <summary>
        /// A null list means lines of that kind are dropped, because GetLine returns early on a
        /// null target.
        /// </summary>
        public static void GetLines(List<RoofWireFrame2> objs, List<Roof2.EdgeInfo> FlatRidges,
            List<Roof2.EdgeInfo> HipRidges, List<Roof2.EdgeInfo> Valleys,
            List<Roof2.EdgeInfo> Edges)
        {
            GetLines(objs, FlatRidges, HipRidges, Valleys, Edges, null, null, null);
        }

        public static void GetLines(List<RoofWireFrame2> objs, List<Roof2.EdgeInfo> FlatRidges,
            List<Roof2.EdgeInfo> HipRidges, List<Roof2.EdgeInfo> Valleys,
            List<Roof2.EdgeInfo> Edges, List<Roof2.EdgeInfo> Other)
        {
            // Flash and parapet lines go to the Other list here, together with the remaining
            // types.
            GetLines(objs, FlatRidges, HipRidges, Valleys, Edges, Other, Other, Other);
        }

        public static void GetLines(List<RoofWireFrame2> objs, List<Roof2.EdgeInfo> FlatRidges,
            List<Roof2.EdgeInfo> HipRidges, List<Roof2.EdgeInfo> Valleys,
            List<Roof2.EdgeInfo> Edges, List<Roof2.EdgeInfo> Flash, List<Roof2.EdgeInfo> Parapet, List<Roof2.EdgeInfo> Other)
        {
            GetLines(objs, FlatRidges, HipRidges, Valleys, Edges, Flash, Parapet, Other, null);
        }

        public static void GetLines(IEnumerable<RoofWireFrame2> roofFrames, List<Roof2.EdgeInfo> FlatRidges, List<Roof2.EdgeInfo> HipRidges, List<Roof2.EdgeInfo> Valleys,
            List<Roof2.EdgeInfo> Edges, List<Roof2.EdgeInfo> Flash, List<Roof2.EdgeInfo> Parapet, List<Roof2.EdgeInfo> Other, List<Roof2.EdgeInfo> Cornice)
        {
            // Each frame's faces are gathered once and reused for every line in that frame.
            if (roofFrames == null || !roofFrames.Any())
                return;

            foreach (var frame in roofFrames)
            {
                List<RoofWireFace> faces = new List<RoofWireFace>(frame.ChildrenOfType<RoofWireFace>());

                foreach (var line in frame.ChildrenOfType<RoofWireLine>())
                {
                    List<Roof2.EdgeInfo> list;
                    switch (line.LineType)
                    {
                        case RoofWireLineType.Ridge:
                            list = FlatRidges;
                            break;
                        case RoofWireLineType.HipRidge:
                            list = HipRidges;
                            break;
                        case RoofWireLineType.Valley:
                            list = Valleys;
                            break;
                        case RoofWireLineType.Edge:
                            list = Edges;
                            break;
                        case RoofWireLineType.Flash:
                        case RoofWireLineType.StepFlash:
                            // Flash and step-flash lines with the parapet subtype go to Parapet
                            // instead of Flash.
                            list = line.SubTypeParapet ? Parapet : Flash;
                            break;
                        default:
                            list = Other;
                            break;
                    }

                    GetLine(line, frame, faces, list);
                    // A cornice-strip line is added twice: once to its type's list and once to
                    // Cornice.
                    if (line.SubTypeCorniceStrip)
                        GetLine(line, frame, faces, Cornice);
                }
            }
        }

        /// <summary>
        /// Every face containing the line is listed in IntrudingFaces, but only the first one
        /// supplies the plane. A line in no face keeps a default PlaneEq and gets no outside
        /// direction.
        /// </summary>
        private static void GetLine(RoofWireLine line, RoofWireFrame2 frame, List<RoofWireFace> faces, List<Roof2.EdgeInfo> ListToAddTo)
        {
            if (ListToAddTo == null)
                return;

            var edge = frame.GetLineSeg(line);
            
            PlaneEq plane = new PlaneEq();
            RoofWireFace planeFace = null;
            bool foundPlane = false;
            List<SktFaceID> IntrudingFaces = new List<SktFaceID>();
            foreach (var face in faces)
            {
                if (face.ContainsLine(frame, line))
                {
                    IntrudingFaces.Add(face.FaceID);
                    if (!foundPlane)
                    {
                        planeFace = face;
                        plane = planeFace.FacePlaneEq;
                        foundPlane = true;
                    }
                }
            }

            var info = new Roof2.EdgeInfo(edge, plane, false, false, IntrudingFaces);
            info.Overhang = line.Overhang;
            
            // For edge lines, a point 127 along the counter-clockwise perpendicular from the
            // midpoint is tested against the face polygon. For example, an edge running along +X
            // with the face to its +Y side puts the test point inside, so outside becomes the -Y
            // direction.
            if (line.LineType == RoofWireLineType.Edge && 
                planeFace != null)
            {
                PointD mid = info.Edge.GetMidPoint();
                PointD perpNorm = info.Edge.GetVectorXY().RotateXY90(); //ccw 90 from roof line vector
                PointD inside = mid + perpNorm * 127d;
                if (planeFace.GetPoly().IsPtInside(inside))
                    info.outside = -perpNorm;
                else
                    info.outside = perpNorm;
            }
            ListToAddTo.Add(info);
        }

        /// <summary>
        /// Walks each face's vertex ring pair by pair and keeps only the pairs joined by an
        /// Edge-type line. Each kept pair adds the line reference, its XY segment, and a segment
        /// offset by the negative of the line's Overhang.
        /// </summary>
        public void GetEdgeAndOverhangLines(out Sketch.Sys.LineSegs edgeLines3D, out Sketch.Sys.LineSegs overhangLines3D, bool overhangProjectToFace, out RoofWireLines edgeLinesRefs)
        {
            overhangLines3D = new LineSegs();
            edgeLines3D = new LineSegs();
            edgeLinesRefs = new RoofWireLines();
            RoofWireLines allLines = new RoofWireLines(this.ChildrenOfType<RoofWireLine>());

            foreach (var parentPoly in this.ChildrenOfType<RoofWireFace>())
            {
                var size = parentPoly.PointIDs.Count;
                // Faces with no points are skipped, which also keeps Next from running on an empty
                // ring.
                if (size == 0)
                    continue;

                for (int i = 0; i < size; i++)
                {
                    //indexes of 2 child points which make an edge of the parent polygon
                    SktID firstIndex = parentPoly.PointIDs[i];
                    // The vertex that follows i, as given by SktMathExt.Next, makes the pair that
                    // forms one side of the polygon.
                    SktID secondIndex = parentPoly.PointIDs[SktMathExt.Next(i, size)];

                    //find roofline between firstIndex and secondIndex
                    RoofWireLine findLine = null;
                    // A line matches in either direction, since it may be stored from second point
                    // to first.
                    foreach (var aLine in allLines)
                    {
                        if ((aLine.Pt0Id == firstIndex) && (aLine.Pt1Id == secondIndex))
                        {
                            findLine = aLine;
                            break;
                        }
                        if ((aLine.Pt1Id == firstIndex) && (aLine.Pt0Id == secondIndex))
                        {
                            findLine = aLine;
                            break;
                        }
                    }

                    //if roofline found, get 3D positions of firstIndex and secondIndex
                    if (findLine != null && findLine.LineType == RoofWireLineType.Edge)
                    {
                        edgeLinesRefs.Add(findLine);
                        PointD edgeXY1 = GetPointXY(firstIndex);
                        PointD edgeXY2 = GetPointXY(secondIndex);
                        var edge = new LineSeg(edgeXY1, edgeXY2);
                        edgeLines3D.Add(edge);

                        //overhang calculation
                        LineSeg oLine = edge;
                        Sketch.Sys.Polygon.SetEdge(ref oLine, edgeXY1, edgeXY2, -findLine.Overhang);
                        if (overhangProjectToFace)
                        {
                            edgeXY1 = oLine.P0;
                            edgeXY2 = oLine.P1;
                            {
                                var plane = parentPoly.FacePlaneEq;
                                // When projection is requested, the Z of each overhang endpoint is
                                // set from the face plane. The plane is copied again before the
                                // second call because it is passed by ref.
                                edgeXY1 = edgeXY1.ProjectZToPlane(ref plane);
                                plane = parentPoly.FacePlaneEq;
                                edgeXY2 = edgeXY2.ProjectZToPlane(ref plane);
                            }
                            oLine = new LineSeg(edgeXY1, edgeXY2);
                        }
                        overhangLines3D.Add(oLine);
                    }
                }
            }
        }

        /// <summary>
        /// Always returns non-null, possibly empty, lists. Results from each frame are appended in
        /// list order, so the three outputs stay aligned per frame.
        /// </summary>
        public static void GetEdgeAndOverhangLines(List<RoofWireFrame2> rfs, out LineSegs edgeLines3D, out LineSegs overhangLines3D, bool projectOverhangsToFace, out RoofWireLines edgeLines)
        {
            edgeLines3D = new LineSegs();
            overhangLines3D = new LineSegs();
            edgeLines = new RoofWireLines();
            if (rfs == null || !rfs.Any()) return;
            int count = rfs.Count;
            for (int i = 0; i < count; i++)
            {
                LineSegs overhangLines3DRounded, edgeLines3D2;
                RoofWireLines wffLines;
                rfs[i].GetEdgeAndOverhangLines(out edgeLines3D2, out overhangLines3DRounded, projectOverhangsToFace, out wffLines);
                edgeLines3D.AddRange(edgeLines3D2);
                //overhang lines need to use rounded representation for pitching ability to overhang correctly
                overhangLines3D.AddRange(overhangLines3DRounded);
                edgeLines.AddRange(wffLines);
            }
        }

        /// <summary>
        /// An empty bounding cube returns false with both values set to 0.
        /// </summary>
        public bool GetMinMaxZ(out double minZ, out double maxZ)
        {
            var cube = GetBoundingCube(null);
            if (cube.IsEmpty())
            {
                minZ = maxZ = 0;
                return false;
            }
            minZ = cube.Lo.Z;
            maxZ = cube.Hi.Z;
            return true;
        }

        /// <summary>
        /// Groups with no RoofWireFrame2 child are left out, but they are still initialized.
        /// Framing runs only when updateFraming is true.
        /// </summary>
        public static void UpdateRoofSurfaces(Level level, bool updateFraming, bool generateItems)
        {
            //List in order that the wirefrmes are attached to the level (Slot 0 first)
            var rwFrameGroups = level.GetRoofWireFrameGroups();

            if (!rwFrameGroups.Any())
                return;

            var rwFrameList = new List<RoofWireFrame2>();
            foreach(var rwFrameGroup in rwFrameGroups)
            {
                rwFrameGroup.InitializePropsIfNecessary();

                RoofWireFrame2 frame = rwFrameGroup.GetFirstChildOfType<RoofWireFrame2>();
                if(frame != null)
                    rwFrameList.Add(frame);
            }

            if (updateFraming)
                UpdateRoofStickFraming(level, generateItems, rwFrameList);
        }

        /// <summary>
        /// The drawing cache is cleared and earlier generated items are removed before the framer
        /// runs, so a rerun does not leave duplicates behind. When the level has no framer, only
        /// the cache is cleared.
        /// </summary>
        public static void UpdateRoofStickFraming(Level level, bool generateItems, List<RoofWireFrame2> rwFrameList)
        {
            level.ClearRoofFramingDrawingCache();

            IStickFramer framer = level.StickFramer_RoofWireframe2;
            if (framer != null)
            {
                framer.RemovedGeneratedItems(level);
                framer.Execute(level, level.Document.CreatedVersion, generateItems, rwFrameList);
            }
        }

        /// <summary>
        /// Every RefPoint in the subtree moves by delta in both its position Z and its BaseHeight,
        /// keeping the two in step.
        /// </summary>
        protected void UpdateRefPtsHeight(double delta)
        {
            foreach (var rp in this.AllRecursive<RefPoint>())
            {
                PointD pt = rp.Position;
                pt = pt.AddZ(delta);
                rp.Position = pt;
                rp.BaseHeight = rp.BaseHeight + delta;
            }
        }
    }
}
