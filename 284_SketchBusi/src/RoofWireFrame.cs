/*
 * Draws the roof wire frame's correspondence overlay on the current oblique image and lets a drag
 * on that image change face slopes and eave heights. The overlay is made of the projected roof
 * lines, the lower overhang outlines, the correspondence point handles and the eave handles. Lines
 * and overhangs are kept in the _cachedLines and _lowerOverhangs caches, and each is rebuilt only
 * when empty or when UpdateCorrespondenceDrawing runs after an edit. The move methods turn the
 * dragged image position into a height delta with RecalculateRz and CalculateHeightFromRz, then
 * apply it as a new slope or base height. They then rebuild the caches in a fixed order: lines,
 * overhangs, point projections, and on drag end the hidden ("behind") states. Those hidden states
 * test each projected position against the other faces' oblique polygons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Polygon = Sketch.Sys.Polygon;

namespace Sketch.Busi
{
    [Serializable()]
    public partial class RoofWireFrame : Base
    {
        /// <summary>
        /// Per-face slope state for slope labels, filled by CacheSlopeState the first time
        /// DrawCorrespondenceSlopes finds it null.
        /// </summary>
        private Dictionary<SktID, SlopeState> _cachedSlopeState;

        /// <summary>
        /// Upper bound for a computed slope in the units CalculateSlopeFromBaseAndRidgePoint
        /// returns; a slope below zero or above this value is rejected and leaves the face
        /// unchanged.
        /// </summary>
        internal const double ADJUST_TOLERANCE = 3048d;
        public const double SNAP_DISTANCE = 381;
        public RoofUnderlay _roofUnderlay;
        public RoofUnderlay.LoadCache _roofUnderlayLoadCache;

        /// <summary>
        /// Draws the projected lines and overhangs (only when there are faces) and then the
        /// correspondence point handles for the correspondence tied to the current oblique image.
        /// Points are still drawn when the faces collection is empty.
        /// </summary>
        public void DrawCorrespondenceLines(DisplayParams dp, RoofWireFaces faces, RoofWireLines roofWireLines, bool camera)
        {
            // When rendered as an image (photograph) we don't draw correspondence marks
            if (camera || !dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.Correspondence)) return;
            // A negative current oblique image ID stops drawing before any correspondence lookup.
            if (dp.view.CurrentObliqueImageID < 0) return;

            // Without a correspondence for this image there is nothing to project, so nothing is
            // drawn.
            RoofWireCorrespondence corr = GetCorrespondenceByImageID(dp.view.CurrentObliqueImageID);
            if (corr == null) return;

            var corrPts = GetCorrespondencePoints(corr.ID);

            if (faces != null && faces.Count > 0)
            {
                DrawCorrespondenceLinesByFaces(dp, faces, roofWireLines);
            }

            DrawCorrespondencePoints(dp, corr, corrPts);
        }

        /// <summary>
        /// Draws a slope label on each face in the oblique image; unlike line drawing, this needs
        /// an existing ProjectedTransform and has no affine fallback.
        /// </summary>
        public void DrawCorrespondenceSlopes(DisplayParams dp, RoofWireFaces faces, bool camera)
        {
            // When rendered as an image (photograph) we don't draw correspondence marks
            if (camera || !dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.Correspondence)) return;
            if (dp.view.CurrentObliqueImageID < 0) return;

            RoofWireCorrespondence corr = GetCorrespondenceByImageID(dp.view.CurrentObliqueImageID);
            if (corr == null) return;

            // No projected transform means no labels; this method never tries to compute one.
            if (corr.ProjectedTransform == null) return;

            var level = GetLevel();
            double baseElev = level.FloorElev;

            // Composes the projection with a Z shift of minus the level floor elevation, the same
            // base adjustment that line drawing applies point by point before transforming.
            var baseAdjustTransform = new Mat4();
            baseAdjustTransform.Translate(new PointD(0, 0, -baseElev));
            var projectedAdjustedToBase = new Mat4();
            Mat4.Multiply(corr.ProjectedTransform, baseAdjustTransform, projectedAdjustedToBase);
            // Slope state is cached once and reused by every later label draw.
            if (_cachedSlopeState == null)
            {
                CacheSlopeState(faces);
            }
            foreach (var face in faces)
            {
                // Null entries in the faces collection are skipped rather than stopping the loop.
                if (face == null) continue;
                DrawFaceLabel(dp, face, projectedAdjustedToBase, false, camera);
            }
        }

        /// <summary>
        /// Projects each cached line into the image and draws it, drawing overhangs first and an
        /// eave-height handle on each line the correspondence reports as active. When no projected
        /// transform exists, this method tries to build one.
        /// </summary>
        private void DrawCorrespondenceLinesByFaces(DisplayParams dp, RoofWireFaces faces, RoofWireLines roofWireLines)
        {
            var smv = GetSelectiveViewMode(null, null, dp, false);
            if (smv == SelectiveViewMode.HIDE) return;

            var level = GetLevel();
            double baseElev = level.FloorElev;

            // Find associated correspondence
            RoofWireCorrespondence corr = null; 
            // Linear search of this frame's correspondences for the one whose ImageID matches the
            // view's current oblique image; the first match wins.
            foreach (var rwc in ChildrenOfType<RoofWireCorrespondence>())
            {
                if (dp.view.CurrentObliqueImageID == rwc.ImageID)
                {
                    corr = rwc;
                    break;
                }
            }
            if (corr == null) return;

            var projectionTransform = corr.ProjectedTransform;
            // When there is no projection yet, RecalculateRz is tried first. If it produces a
            // transform, the point projections are refreshed with no point excluded. If it fails,
            // the affine transform built from the affine points is used instead.
            if (projectionTransform == null)
            {
                // Apply the try to project the polygons now
                corr.RecalculateRz(this);
                if (corr.ProjectedTransform != null)
                {
                    ProjectCorrespondencePoints(corr, SktID.None, false);
                }
                else
                {
                    // If can't apply the correspondence, use the affine transform
                    if (corr.AffineImageTransform == null)
                    {
                        // The affine transform is only built when none exists, so an existing one
                        // is kept as is.
                        corr.AffineImageTransform = corr.CalculateAffineTransformUsingAffinePts(this);
                    }
                }
                // Falls back from projection to affine to a newly constructed Mat4, and the
                // validity check then stops drawing entirely (overhangs included) when none is
                // usable.
                Mat4 affine = corr.ProjectedTransform ?? corr.AffineImageTransform ?? new Mat4();
                projectionTransform = affine;
                if (!Mat4.IsMat4Valid(projectionTransform)) return;
            }

            // Overhangs go to z order 8 and lines to z order 9, so lines are layered over the
            // dashed overhang outlines.
            DrawCorrespondenceOverhangs(dp, faces, baseElev, projectionTransform);

            // Update properties of all LineCaches
            if (faces.Count > 0 && _cachedLines.Count == 0)
            {
                CacheLines(faces, roofWireLines, corr.ID);
                UpdatePointsBehindStates(this, corr.ID, true);
            }

            // Own colors are used only outside outline mode and when neither the draw nor the view
            // unset flag is on; otherwise whole-line strokes use a light gray.
            var normalDraw = smv != SelectiveViewMode.OUTLINE
                && !SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)
                && !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET)
                && !dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);

            foreach (var cachedLine in _cachedLines)
            {
                // The cache key is a face ID; the face is needed to ask the correspondence whether
                // a line on it is active.
                var face = GetFace(cachedLine.Key);
                foreach (var lc in cachedLine.Value)
                {
                    var dline = lc.Line;
                    var p0 = dline.P0;
                    var p1 = dline.P1;
                    // Cached lines are in world coordinates, so Z is lowered by the floor
                    // elevation before projecting; a point at FloorElev + 100 is projected as Z =
                    // 100.
                    var projP0 = p0.AddZ(-baseElev);
                    var projP1 = p1.AddZ(-baseElev);
                    var p0Projected = projectionTransform.Transform(projP0);
                    var p1Projected = projectionTransform.Transform(projP1);
                    dline = new LineSeg(p0Projected, p1Projected);

                    dp.engine.SetZOrder(9);
                    dp.engine.SetLineWidth(2.0);
                    // Dashed strokes mark unset drawing or outline mode; solid is used otherwise.
                    var renderLineStyle = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) || smv == SelectiveViewMode.OUTLINE
                        ? RenderLineStyle.RLS_DASH
                        : RenderLineStyle.RLS_SOLID;
                    dp.engine.SetLineStyle(renderLineStyle);
                    // A line with no piecewise visibility is drawn as one stroke. Otherwise
                    // DrawCacheLine splits it into visible and hidden pieces with different
                    // colors.
                    if (lc.piecewiseVisible == null)
                    {
                        if (normalDraw)
                        {
                            dp.engine.SetPenColor(lc.Color);
                        }
                        else
                        {
                            dp.engine.SetPenColor(SysCore.GRAY(210));
                        }

                        dp.engine.LineStrip(dline.GetPoints());
                    }
                    else
                    {
                        DrawCacheLine(dp, lc, dline);
                    }

                    // The eave handle is placed on the projected line, so it lands where the line
                    // is drawn in the image.
                    if (corr.IsActive(lc.Line, lc.LineType, face))
                    {
                        DrawEaveHeightHandle(dp, dline, lc);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a projected line by its piecewise visibility flags: pieces flagged false get the
        /// type's alternate color, and pieces flagged true get the line's own color.
        /// </summary>
        private void DrawCacheLine(DisplayParams dp, LineCache cl, LineSeg tline)
        {
            var smv = GetSelectiveViewMode(null, null, dp, false);
            if (smv == SelectiveViewMode.HIDE) return;

            // Both splits use the projected segment, so the visibility parameters are applied
            // along the image-space line.
            LineSegs outsideLines = cl.piecewiseVisible.GetLineSegsByBool(tline, true);
            LineSegs insideLines = cl.piecewiseVisible.GetLineSegsByBool(tline, false);

            // Draw the overhang portion of the lines in a different color
            dp.engine.SetPenColor(GetLineColorFromType(cl.LineType, true));
            // In outline mode the gray pen set here is never replaced, so both sets of pieces come
            // out gray.
            if (smv == SelectiveViewMode.OUTLINE)
            {
                dp.engine.SetPenColor(SysCore.GRAY(210));
            }
            foreach (var l in insideLines)
            {
                dp.engine.Line(l);
            }

            if (smv != SelectiveViewMode.OUTLINE)
            {
                dp.engine.SetPenColor(cl.Color);
            }
            foreach (var l in outsideLines)
            {
                dp.engine.Line(l);
            }
        }

        /// <summary>
        /// Draws the side of every cached lower overhang polygon as a thin dashed orange line,
        /// projected the same way as the roof lines.
        /// </summary>
        private void DrawCorrespondenceOverhangs(DisplayParams dp, RoofWireFaces faces, double baseElev, Mat4 transform)
        {
            var smv = GetSelectiveViewMode(null, null, dp, false);
            if (smv == SelectiveViewMode.HIDE) return;
            // Cache the overhang polygons if necessary                       
            if (faces.Count > 0 && _lowerOverhangs.Count == 0)
            {
                CalcOverhangs(faces);
            }

            dp.engine.SetZOrder(8);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            dp.engine.SetLineWidth(1);
            dp.engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
            if (smv == SelectiveViewMode.OUTLINE)
            {
                dp.engine.SetPenColor(SysCore.GRAY(210));
            }

            foreach (var o in _lowerOverhangs)
            {
                // Entries without a value or without an overhang polygon are skipped.
                var op = o.Value?.OverhangPolygon;
                if (op != null)
                {
                    // Draw the lower overhangs
                    for (var i = 0; i < op.Count; i++)
                    {
                        PointD p0, p1;
                        op.GetSide(i, out p0, out p1);
                        // Same base adjustment as the roof lines: lower Z by the floor elevation,
                        // then transform into the image.
                        var pp0 = p0.AddZ(-baseElev);
                        var pp1 = p1.AddZ(-baseElev);
                        p0 = transform.Transform(pp0);
                        p1 = transform.Transform(pp1);
                        dp.engine.Line(p0, p1);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a handle for each active correspondence point whose parent is a roof wire point,
        /// with dashed leader lines for affine handles.
        /// </summary>
        private void DrawCorrespondencePoints(DisplayParams dp, RoofWireCorrespondence corr, RoofWireCorrespondencePoints corrPts)
        {            
            var smv = GetSelectiveViewMode(null, null, dp, false);
            if (corrPts.Count == 0) return;

            if (smv == SelectiveViewMode.HIDE) return;

            // Only the first point's type decides whether perimeter labels are refreshed, and only
            // its grade decides whether the perimeter grade is updated, before any point is drawn.
            if (corrPts[0].CorrespondenceType == CorrespondenceType.Perimeter)
            {
                corr.UpdateCorrespondencePointLabels(this);
            }

            if (corrPts[0].grade > 2.0)
            {
                RoofWireCorrespondence.UpdatePerimeterGrade(this, corr.ID);
            }

            foreach (var corrPt in corrPts)
            {
                // Points the correspondence reports as inactive for their type and grade are not
                // drawn.
                if (corr.IsActive(corrPt.CorrespondenceType, corrPt.grade))
                {
                    // A point not attached to a roof wire point has no wire frame position and is
                    // skipped.
                    var rwp = corrPt.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)corrPt.Parent : null;
                    if (rwp == null) continue;

                    var editHandleType = GetEditHandleType(corrPt, corr);
                    // When per-face image positions exist, affine handles are drawn once at
                    // PointXY with a light gray dashed leader to each face position. Any other
                    // handle is drawn once per face position, carrying that position's behind
                    // flag.
                    if (corrPt.PointXYFace.Count > 0)
                    {
                        if (editHandleType == SKT_EH_TYPE_ID.SKT_EHT_CORR_MOVE ||
                            editHandleType == SKT_EH_TYPE_ID.SKT_EHT_CORR_ROTATE ||
                            editHandleType == SKT_EH_TYPE_ID.SKT_EHT_CORR_SKEW)
                        {
                            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                            dp.engine.SetLineWidth(1);
                            dp.engine.SetPenColor(SysCore.STDCOLOR_LIGHTGRAY);
                            if (smv == SelectiveViewMode.OUTLINE)
                            {
                                dp.engine.SetPenColor(SysCore.GRAY(210));
                            }
                            foreach (var pcpInfo in corrPt.PointXYFace.Values)
                            {
                                dp.engine.Line(corrPt.PointXY, pcpInfo.PointXY);
                            }
                            RoofWireCorrespondence.DrawCorrespondencePoint(dp, this, corrPt.PointXY, editHandleType, corrPt.grade, false);
                        }
                        else
                        {
                            foreach (var pcpInfo in corrPt.PointXYFace.Values)
                            {
                                RoofWireCorrespondence.DrawCorrespondencePoint(dp, this, pcpInfo.PointXY, editHandleType, corrPt.grade, pcpInfo.behind);
                            }
                        }
                    }
                    else
                    {
                        // Without per-face positions the handle is drawn at PointXY and is never
                        // shown as behind.
                        RoofWireCorrespondence.DrawCorrespondencePoint(dp, this, corrPt.PointXY, editHandleType, corrPt.grade, false);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the eave-height handle at the middle of the projected line; when piecewise
        /// visibility exists, the handle is shown as behind if the line is not visible at parameter
        /// 0.5.
        /// </summary>
        private void DrawEaveHeightHandle(DisplayParams dp, LineSeg line, LineCache cl)
        {
            PointD mid;
            if (cl.piecewiseVisible == null)
            {
                mid = line.GetMidPoint();
                RoofWireCorrespondence.DrawCorrespondencePoint(dp, this, mid, SKT_EH_TYPE_ID.SKT_EHT_CORR_EAVE, 1.0, false);
            }
            else
            {
                mid = line.GetMidPoint();
                var behind = !cl.piecewiseVisible.GetBoolByTvalue(0.5);
                RoofWireCorrespondence.DrawCorrespondencePoint(dp, this, mid, SKT_EH_TYPE_ID.SKT_EHT_CORR_EAVE, 1.0, behind);
            }
        }

        /// <summary>
        /// Chooses the handle type. A point's position in AffinePointIDs takes priority: index 0 is
        /// move, index 1 is rotate, and any later index (2, 3, ...) is skew. Points not in that
        /// list map by correspondence type to perimeter, slope or invalid.
        /// </summary>
        private static SKT_EH_TYPE_ID GetEditHandleType(RoofWireCorrespondencePoint corrPt, RoofWireCorrespondence corr)
        {
            // Determine the edit handle we're drawing
            var idx = corr.AffinePointIDs.IndexOf(corrPt.ID);
            if (idx >= 0)
            {
                switch (idx)
                {
                    case 0:
                        return SKT_EH_TYPE_ID.SKT_EHT_CORR_MOVE;
                    case 1:
                        return SKT_EH_TYPE_ID.SKT_EHT_CORR_ROTATE;
                    default:
                        return SKT_EH_TYPE_ID.SKT_EHT_CORR_SKEW;
                }
            }
            switch (corrPt.CorrespondenceType)
            {
                case CorrespondenceType.Perimeter:
                    return SKT_EH_TYPE_ID.SKT_EHT_CORR_PERIMETER;
                case CorrespondenceType.SlopeSetting:
                    return SKT_EH_TYPE_ID.SKT_EHT_CORR_SLOPE;
                default:
                    return SKT_EH_TYPE_ID.SKT_EHT_INVALID;
            }
        }

        /// <summary>
        /// Returns the existing correspondence for the image, or creates a child correspondence for
        /// it, so repeated calls with one image ID return the same object.
        /// </summary>
        public RoofWireCorrespondence AddCorrespondence(long sketchImageID)
        {
            RoofWireCorrespondence corr = GetCorrespondenceByImageID(sketchImageID);
            if (corr == null)
            {
                corr = AddChildObject<RoofWireCorrespondence>();
                corr.ImageID = sketchImageID;
            }
            return corr;
        }

        /// <summary>
        /// Gets or creates the correspondence point under the given roof wire point. A new point
        /// starts with PointXY and OriginalPointXY both at imgWorldPt. resetPoint additionally
        /// calls Reset, whether the point is new or existing.
        /// </summary>
        public void AddCorrespondencePointXY(PointD imgWorldPt, SktID corrID, SktID rwpID, bool resetPoint)
        {
            var corrPt = GetCorrespondencePoint(rwpID, corrID);
            if (corrPt == null)
            {
                var rwp = GetPoint(rwpID);
                corrPt = rwp.AddChildObject<RoofWireCorrespondencePoint>();
                corrPt.CorrespondenceID = corrID;
                corrPt.PointXY = imgWorldPt;
                corrPt.OriginalPointXY = imgWorldPt;
            }
            if (resetPoint)
            {
                corrPt.Reset(imgWorldPt);
            }
        }

        /// <summary>
        /// Handles a drag of a correspondence point. The image-space drag becomes a height delta,
        /// and the delta becomes slopes for faces where the point is on a ridge or hip ridge.
        /// Returns whether any slope was set; the drawing caches are refreshed either way.
        /// </summary>
        public bool MoveCorrespondencePointDelta(SktID movePtID, PointD startPt, PointD point, bool endDrag, RoofWireCorrespondence corr, SktIDs selectedFaceIDs)
        {
            // Don't want to add these points to scene
            var tempCorrPt = Manager.CreateTempObject<RoofWireCorrespondencePoint>();
            tempCorrPt.PointXY = point;
            tempCorrPt.OriginalPointXY = startPt;

            var movingCorrPt = GetCorrespondencePoint(movePtID);
            var resetSlope = false;
            // A relative difference above 0.15, or NaN, makes SetSlopeDeltaWay reset each face's
            // plane, slope and base height before fitting the new slope.
            if (corr.RelativeDifference.GT(0.15) || double.IsNaN(corr.RelativeDifference))
            {
                resetSlope = true;
            }
            if (movingCorrPt == null)
            {
                return false;
            }
            // The previous position is kept so the point can be put back when the height cannot be
            // computed or the parent is not a roof wire point.
            var oldPoint = movingCorrPt.PointXY; // in case we abort out of operation                    

            movingCorrPt.PointXY = point;

            // Rz is recomputed whenever either it or the projected transform is missing, since the
            // height calculation depends on both.
            if (corr.ProjectedTransform == null || corr.Rz == null)
            {
                corr.RecalculateRz(this);
            }
            // On success the temporary point's Height holds the height delta used to compute the
            // slope.
            var success = corr.CalculateHeightFromRz(tempCorrPt);
            var rwp = movingCorrPt.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)movingCorrPt.Parent : null;

            if (rwp == null || !success)
            {
                movingCorrPt.PointXY = oldPoint;
                return false;
            }
            var lines = new RoofWireLines(ChildrenOfType<RoofWireLine>());
            var faces = new RoofWireFaces(GetFaces());
            //https://stackoverflow.com/questions/3135999/difference-between-islistnull-and-islistnull-0
            if (!faces.Any()) return false; // correspondence could be deleted due to retrace faces
            // Set the slope on this face - this will change one, two or more faces' slope.
            var affectedFaces = new RoofWireFaces();
            var slopeSet = SetSlopeDeltaWay(rwp, tempCorrPt, faces, affectedFaces, resetSlope, selectedFaceIDs);

            // Face property changes are posted before the correspondence caches are rebuilt, so
            // the lines and overhangs are cached from the updated faces.
            PostPropertyChange(faces, affectedFaces, false);

            UpdateCorrespondenceDrawing(faces, lines, corr, tempCorrPt.ID, endDrag);
            return slopeSet;
        }


        /// <summary>
        /// Moves correspondence point for a face by slope if the point defines a positive space.
        /// Returns true or false if it has successfully adjusted the face
        /// </summary>
        public bool MoveConnectedFacesSlopeSet(SktID faceID, PointD startPt, PointD point, bool endDrag, RoofWireCorrespondence corr)
        {
            // A missing face or a failed height calculation returns false with no change made.
            var face = GetFace(faceID);
            if (face == null) return false;
            var tempCorrPt = Manager.CreateTempObject<RoofWireCorrespondencePoint>();
            tempCorrPt.PointXY = point;
            tempCorrPt.OriginalPointXY = startPt;

            if (corr.ProjectedTransform == null || corr.Rz == null)
            {
                corr.RecalculateRz(this);
            }
            var success = corr.CalculateHeightFromRz(tempCorrPt);

            if (!success)
            {
                return false;
            }
            var currentFaces = new RoofWireFaces(GetFaces());
            if (!currentFaces.Any()) return false;
            var affectedFaces = new RoofWireFaces();

            // Use current face to find the base and ridge points to determine the slope
            PointD basePt, ridgePt;
            // Both a base point and a ridge point are required; if either search finds no
            // qualifying point, nothing is changed.
            if (!FindFaceBaseOrRidgePointForSlopeSetting(face, out basePt, false)) return false;
            if (!FindFaceBaseOrRidgePointForSlopeSetting(face, out ridgePt, true)) return false;

            // Calculate slope based on the adjusted heights of the base and ridge
            var slope = CalculateSlopeFromBaseAndRidgePoint(face, tempCorrPt.Height.v, basePt, ridgePt);

            // Can't have negative slope.
            if (slope.GE0() && slope.LE(ADJUST_TOLERANCE))
            {
                // The ridge point found above is passed to SetSlope. Afterwards SlopeSingle locks
                // are cleared on every affected face and set on this face only, so only the
                // dragged face keeps its new slope pinned.
                currentFaces.SetSlope(this, face, slope, affectedFaces, ridgePt, true, false);
                // Maintain the existing slope on other faces (not just the current face)
                affectedFaces.ClearPropertyLocks(PropID.SlopeSingle);
                face.SetPropertyLocked(PropID.SlopeSingle, true);
                var lines = new RoofWireLines(ChildrenOfType<RoofWireLine>());
                PostPropertyChange(currentFaces, affectedFaces, false);
                UpdateCorrespondenceDrawing(currentFaces, lines, corr, SktID.None, endDrag);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises or lowers the dragged face and every face connected to it by the height delta
        /// from the drag, then locks each of those faces' base height.
        /// </summary>
        public void MoveConnectedFacesEaveHeight(SktID faceID, PointD startPt, PointD point, bool endDrag, RoofWireCorrespondence corr)
        {
            var face = GetFace(faceID);
            if (face == null) return;
            var tempCorrPt = Manager.CreateTempObject<RoofWireCorrespondencePoint>();
            tempCorrPt.PointXY = point;
            tempCorrPt.OriginalPointXY = startPt;

            if (corr.ProjectedTransform == null || corr.Rz == null)
            {
                corr.RecalculateRz(this);
            }
            var success = corr.CalculateHeightFromRz(tempCorrPt);

            if (!success)
            {
                return;
            }
            var currentFaces = new RoofWireFaces(GetFaces());
            if (!currentFaces.Any()) return;
            var affectedFaces = new RoofWireFaces();

            // Move all affected faces up or down in kind, current and also any connecting
            currentFaces.GetAllConnectingFaces(this, face, affectedFaces);
            // The dragged face is added explicitly in case GetAllConnectingFaces did not include
            // it.
            if (!affectedFaces.Contains(face)) affectedFaces.Add(face);
            var heightAdjust = tempCorrPt.Height.v;
            foreach (var connectingFace in affectedFaces)
            {
                // The base height is stored as a magnitude plus a sign flag; for a base of 50 and
                // a delta of -80, h is -30 and the face gets 30 with the sign flag false.
                var h = connectingFace.GetBaseHeight() + heightAdjust;
                var sign = h.GE0();
                connectingFace.SetBaseHeight(Math.Abs(h), sign);
                connectingFace.SetPropertyLocked(PropID.WireFaceHeight, true);
            }

            var lines = new RoofWireLines(ChildrenOfType<RoofWireLine>());
            PostPropertyChange(currentFaces, affectedFaces, false);
            UpdateCorrespondenceDrawing(currentFaces, lines, corr, SktID.None, endDrag);
        }

        /// <summary>
        /// Updates all correspondence parameters after a correspondence point is adjusted and needs to  be recalcualted
        /// </summary>
        public void UpdateCorrespondenceDrawing(RoofWireFaces faces, RoofWireLines allRoofWireLines, RoofWireCorrespondence corr, SktID movePtID, bool endDrag)
        {
            // Order matters: lines and overhangs are cached from the current faces before points
            // are projected, and hidden states come last because they read the cached lines and
            // the projected positions. movePtID is forwarded so that point's projection is skipped
            // while a drag is in progress.
            CacheLines(faces, allRoofWireLines, corr.ID);
            CalcOverhangs(faces);
            ProjectCorrespondencePoints(corr, movePtID, endDrag);

            // Set the apparent visible points when the mouse is up for the movement
            if (endDrag)
            {
                // Hidden-state testing is run only when endDrag is true.
                UpdatePointsBehindStates(this, corr.ID, true);
            }
        }


        /// <summary>
        /// For each face containing the point (skipping faces already changed in this call, and
        /// faces outside a non-empty selection), fits a slope through the face's lowest base point
        /// and the point. Returns true if at least one face got a new slope.
        /// </summary>
        private bool SetSlopeDeltaWay(RoofWirePoint rwp, RoofWireCorrespondencePoint corrPt, RoofWireFaces faces, RoofWireFaces affectedFaces, bool resetSlope, SktIDs selectedFaceIDs)
        {
            var containsCorrPt = new SktIDs {rwp.ID};
            var facesWithPoint = faces.FindFacesByPoints(containsCorrPt);
            var success = false;

            foreach (var dirtyFace in facesWithPoint)
            {
                // A face already changed as a neighbor by an earlier SetSlope in this loop is not
                // fitted again.
                if (affectedFaces.Contains(dirtyFace)) continue;
                if (selectedFaceIDs.Count > 0 && !selectedFaceIDs.Contains(dirtyFace.ID))
                    continue;

                if (resetSlope)
                {
                    // Reset path: the plane is cleared, the initial slope is set to 0 and the base
                    // height to 0, so the slope is fitted from a flat face.
                    dirtyFace.FacePlaneEq = new PlaneEq();
                    SetInitialSlope(faces, dirtyFace, 0);
                    dirtyFace.SetBaseHeight(0, true);
                }

                var lines = dirtyFace.GetLinesByPt(this, rwp.ID);
                // Only faces where this point lies on a ridge or hip ridge line take the new
                // slope; the others are left alone.
                var ridgeOrHipLines = lines.GetLinesByType(new[] { RoofWireLineType.Ridge, RoofWireLineType.HipRidge });

                // Only want the face where the affecting point is a ridge point
                if (ridgeOrHipLines.Count == 0) continue;

                PointD basePt;

                if (!FindFaceBaseOrRidgePointForSlopeSetting(dirtyFace, out basePt, false)) continue;

                // The dragged wire point's XY is used as the ridge point, and its height delta
                // raises or lowers it.
                var slope = CalculateSlopeFromBaseAndRidgePoint(dirtyFace, corrPt.Height.v, basePt, rwp.PointXY);

                // Can't have negative slope.
                if (!slope.GE0() || !slope.LE(ADJUST_TOLERANCE)) continue;

                // Set the slope because it's a satisfying way
                faces.SetSlope(this, dirtyFace, slope, affectedFaces, null, false, false);
                // Maintain the existing slope on other faces (not just the current face)
                affectedFaces.ClearPropertyLocks(PropID.SlopeSingle);
                dirtyFace.SetPropertyLocked(PropID.SlopeSingle, true);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Looks through the face's points and chooses one point projected onto the face plane. For
        /// the base, it takes the lowest point that has an edge line and no ridge line. For the
        /// ridge, it takes the highest qualifying point. Returns false, with point left at Origin,
        /// when no point qualified.
        /// </summary>
        private bool FindFaceBaseOrRidgePointForSlopeSetting(RoofWireFace face, out PointD point, bool ridgePoint)
        {
            var found = false;
            var maxZ = double.MinValue;
            var minZ = double.MaxValue;
            point = PointD.Origin;
            var faceHasIndependentRidgeOrHipLines = false;

            foreach (var rwpID in face.PointIDs)
            {
                // These are all lines attached to the point, as returned by GetRoofWireLines, not
                // only the lines bounding this face.
                var linesForPointID = GetRoofWireLines(rwpID);
                var ridgeLines = linesForPointID.GetLinesByType(RoofWireLineType.Ridge);
                var hipRidgeLines = linesForPointID.GetLinesByType(RoofWireLineType.HipRidge);
                var edgeLines = linesForPointID.GetLinesByType(RoofWireLineType.Edge);

                // Base Point
                if (!ridgePoint && ridgeLines.Count == 0 && edgeLines.Count > 0)
                {
                    var face_ptInPl = GetPoint(rwpID).PointXY;
                    var facePlaneEq = face.FacePlaneEq;
                    face_ptInPl = face_ptInPl.ProjectZToPlane(ref facePlaneEq);
                    if (face_ptInPl.Z.LT(minZ))
                    {
                        // This x and y coordinates might not coincide with an edge, but we need the face
                        // base height which is determined by the length (value: Z) projected onto the 
                        // face plane. If we use the third part of the edge tri-lines, it can get too far away
                        // from the true base height. This is because we keep the internal edge line  intact
                        // any time we correct the closure while we also change the apex point.
                        // The base height is determined off the 'floor plane'
                        // defined by the level adjust base height.
                        point = face_ptInPl;
                        minZ = face_ptInPl.Z;
                        found = true;
                    }
                }

                // Ridge Point
                if (hipRidgeLines.Count > 0 && edgeLines.Count > 0)
                {
                    faceHasIndependentRidgeOrHipLines = true;
                }

                if (ridgePoint)
                {
                    // A point qualifies as a ridge candidate if it has ridge lines, or hip ridge
                    // lines but no edge lines. It also qualifies if no point so far, this one
                    // included, has had both hip ridge and edge lines.
                    if (ridgeLines.Count > 0 ||
                        (hipRidgeLines.Count > 0 && edgeLines.Count == 0 ||
                         !faceHasIndependentRidgeOrHipLines))
                    {
                        var face_ptInPlaneEq = GetPoint(rwpID).PointXY;
                        var facePlaneEq = face.FacePlaneEq;
                        face_ptInPlaneEq = face_ptInPlaneEq.ProjectZToPlane(ref facePlaneEq);
                        if (face_ptInPlaneEq.Z.GT(maxZ))
                        {
                            point = face_ptInPlaneEq;
                            maxZ = face_ptInPlaneEq.Z;
                            found = true;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Slope is rise over run: rise is the ridge Z plus delta minus the base Z, both projected
        /// onto the face plane. Run is the length of the base-to-ridge vector along the face
        /// orientation. With ridge 3000, base 1000, delta 500 and run 5000, the ratio is 0.5 and
        /// the result is 0.5 × 127 × 12 = 762.
        /// </summary>
        private double CalculateSlopeFromBaseAndRidgePoint(RoofWireFace face, double delta, PointD basePoint, PointD ridgePoint)
        {
            // Determine how much the point was extended along the face orientation.
            var twoDRidgeVec = new Vec2Eps(ridgePoint - basePoint);
            var twoDFaceOri = new Vec2Eps(face.Orientation);

            var level = GetLevel();
            var baseElev = level.FloorElev;
            var facePlaneEq = face.FacePlaneEq;
            // The floor elevation is subtracted from both heights, so it cancels in the rise; it
            // only shifts the intermediate values.
            var basePtZProject = basePoint.ProjectZToPlane(ref facePlaneEq).Z - baseElev;
            // The plane is read again from the face before the second projection because the first
            // call receives it by ref.
            facePlaneEq = face.FacePlaneEq;
            var ridgePtZProject = ridgePoint.ProjectZToPlane(ref facePlaneEq).Z - baseElev;

            var slope = (DoubleEps)(ridgePtZProject + delta - basePtZProject) / Vec2Eps.ProjectAontoBMagnitude(twoDRidgeVec, twoDFaceOri);
            return slope.v * 127.0000 * 12.00; // Convert to snippets for RoofWireFaces.SetSlope
        }

        /// <summary>
        /// Places each point attached to a roof wire point at the affine image of that wire point.
        /// It resets both the current and the original position and drops the per-face positions.
        /// Does nothing when no affine transform exists.
        /// </summary>
        public void AffineTransformCorrespondencePoints(RoofWireCorrespondence corr)
        {
            var corrPts = GetCorrespondencePoints(corr.ID);
            if (corr.AffineImageTransform == null) return;
            var xf = corr.AffineImageTransform;

            foreach (var p in corrPts)
            {
                var rwp = p.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)p.Parent : null;
                if (rwp != null)
                {
                    var q = xf.Transform(rwp.PointXY);
                    p.PointXY = q;
                    p.OriginalPointXY = q;
                    p.PointXYFace.Clear();
                }
            }
        }

        /// <summary>
        /// Recomputes each correspondence point's image position on every face that uses its wire
        /// point. Each position is the wire point projected onto that face's plane, shifted down by
        /// the floor elevation and passed through the projected transform.
        /// </summary>
        public void ProjectCorrespondencePoints(RoofWireCorrespondence corr, SktID movingCorrPtID, bool endDrag)
        {
            if (corr == null || corr.ProjectedTransform == null) return;

            var level = GetLevel();
            var baseElev = level.FloorElev;

            var faces = new RoofWireFaces(GetFaces());
            if (!faces.Any()) return; // This may happen when changing image (which deletes faces so the correspondence can be retraced)
            var corrPts = GetCorrespondencePoints(corr.ID);

            var projTransform = corr.ProjectedTransform;

            foreach (var corrPt in corrPts)
            {
                // During a drag the point being moved is not reprojected; it is only reprojected
                // when endDrag is true.
                if (corrPt.ID == movingCorrPtID && !endDrag)
                    continue; // We don't want to compute correspondence points while dragging image because it is slow

                var rwp = corrPt.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)corrPt.Parent : null;
                if (rwp == null) continue;

                var pt = rwp.PointXY;

                foreach (var face in faces.FindFacesByPoints(new SktIDs { rwp.ID }))
                {
                    // Skip points that are on 180 degree angles - those points are considered internal
                    var linesForCorrFace = face.GetLinesByPt(this, corrPt.Parent.ID);
                    // Exactly two lines at the point on this face that coalesce into one segment
                    // mean the point sits on a straight run, so it gets no position on this face.
                    if (linesForCorrFace.Count == 2)
                    {
                        var l0 = linesForCorrFace[0].GetLine();
                        var l1 = linesForCorrFace[1].GetLine();
                        LineSeg shared;
                        if (l0.CoalesceExactSegments(l1, true, out shared))
                        {
                            continue;
                        }
                    }

                    var facePlaneEq = face.FacePlaneEq;
                    pt = pt.ProjectZToPlane(ref facePlaneEq) - new PointD(0, 0, baseElev);

                    // Stored per face ID; DrawCorrespondencePoints draws one handle per stored
                    // face position.
                    corrPt.UpdateFacePositions(face.ID, projTransform.Transform(pt));
                }
            }
        }

        /// <summary>
        /// Determines if correspondence point whether it is visible in the oblique 
        /// plain. Only handles the top and bottom perimeters.
        /// </summary>
        public static void UpdatePointsBehindStates(RoofWireFrame roofWireFrame, SktID correspondenceID,
            bool andLines)
        {
            // Needs the correspondence, its projected transform and at least one point; otherwise
            // no state changes. The oblique polygons are built once and shared by the point and
            // line tests.
            var corrPts = roofWireFrame.GetCorrespondencePoints(correspondenceID);
            var corr = roofWireFrame.GetCorrespondence(correspondenceID);

            if (corr == null || corr.ProjectedTransform == null || corrPts.Count == 0) return;
            var facesForPts = GetFacesByCorrespondencePoints(roofWireFrame);
            var obliquePolygons = GetObliqueFacePolygons(roofWireFrame, facesForPts);

            // Figure out if the point is visible in the oblique image.
            foreach (var cp in corrPts)
            {
                if (cp != null)
                {
                    UpdatePointBehindState_3d(cp, obliquePolygons);
                }
            }

            // Only bother updating Cached Line behind states if asked
            if (andLines)
            {
                UpdateLineCacheBehindStates_3d(roofWireFrame, correspondenceID, obliquePolygons);
            }
        }

        /// <summary>
        /// Marks each per-face position of the point as behind if it lies hidden under the oblique
        /// polygon of any other face.
        /// </summary>
        private static void UpdatePointBehindState_3d(RoofWireCorrespondencePoint pt, Dictionary<SktID, Polygon> obliquePolygons)
        {
            foreach (var pxyKV in pt.PointXYFace)
            {
                // Each flag is cleared first, so a position no longer covered becomes visible
                // again.
                pxyKV.Value.behind = false;

                var p0 = pxyKV.Value.PointXY; // Observer point on top perimeter in oblique view
                foreach (var polygonKV in obliquePolygons)
                {
                    // The polygon keys and the position keys are both face IDs, so this skips the
                    // face the position belongs to.
                    if (pxyKV.Key == polygonKV.Key) continue; // A point will be included in its own face's polygon so don't test it
                    var polygon = polygonKV.Value;
                    if (polygon != null && IsPointHidden_3d(p0, polygon))
                    {
                        pxyKV.Value.behind = true; 
                        // One covering polygon is enough; the remaining polygons are not tested.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the hidden state of every cached line against the oblique face polygons. It
        /// builds those polygons itself when the caller passes null.
        /// </summary>
        private static void UpdateLineCacheBehindStates_3d(RoofWireFrame roofWireFrame,
            SktID correspondenceID, Dictionary<SktID, Polygon> obliquePolygonsIn)
        {
            // Get the correspondence points and check each one to see if it is 'hidden' (i.e. behind one of the
            // faces in the wire frame view.
            var cachedLines = roofWireFrame._cachedLines;
            // With no line cache there is nothing to update.
            if (cachedLines == null) return;

            var obliquePolygons = obliquePolygonsIn;
            if (obliquePolygons == null)
            {
                var facesForPts = GetFacesByCorrespondencePoints(roofWireFrame);
                obliquePolygons = GetObliqueFacePolygons(roofWireFrame, facesForPts);
            }

            foreach (var lcKV in cachedLines.Values)
            {
                // Each cache entry holds the lines of one face, and null lines are skipped.
                foreach (var cl in lcKV)
                {
                    if (cl != null)
                    {
                        UpdateLineBehindState_3d(roofWireFrame, cl, obliquePolygons);
                    }
                }
            }
        }
    }
}
