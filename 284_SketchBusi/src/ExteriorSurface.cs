using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    [Serializable]
    public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable
    {
        private Polygon _extentsPoly;
        private Polygon _clippedPoly;
        private Parapets _parapets;
        private bool _flipParapetDirection;
        public bool ErrorState = false;            // Lines won't intersect
        public string ErrorStateMessage = null;    // Error description
        private Double? _orientation;              // External orientation (in Degrees)
        private bool _viewed = false;
        private Dictionary<string, bool> _imagesViewed = null;
        public ManualEditPolygon ManualEditPoly;
        private Polygons _finalPolygons;

        private static string _lastVarDefLanguage = Sketch.Data.Res.Extras.SktSysLang.CULTURE_ENGLISH_US;
        private static bool _lastVarDefRequestWasNonLineItem = true;
        private static bool _lastVarDefWasMetric;

        public int SurfaceColor { get; set; }

        /// <summary>
        /// Finds the side of surface that lies on a side of other (same end points within eps, in
        /// either direction): true with both side indexes, false when they share no side
        /// (DragBuddy then leaves the pair alone).
        /// </summary>
        public static bool DetermineSharedSide(ExteriorSurface surface, ExteriorSurface other, out int surfaceSide, out int otherSide, double eps)
        {
            Polygon poly = surface.GetSurfacePolyCopy();
            Polygon otherPoly = other.GetSurfacePolyCopy();
            for (surfaceSide = 0; surfaceSide < poly.Count; surfaceSide++)
            {
                LineSeg side = poly.GetSide(surfaceSide);
                for (otherSide = 0; otherSide < otherPoly.Count; otherSide++)
                {
                    LineSeg otherSeg = otherPoly.GetSide(otherSide);
                    if ((side.P0.IsEqualByDistance(otherSeg.P0, eps) && side.P1.IsEqualByDistance(otherSeg.P1, eps)) ||
                        (side.P0.IsEqualByDistance(otherSeg.P1, eps) && side.P1.IsEqualByDistance(otherSeg.P0, eps)))
                        return true;
                }
            }
            surfaceSide = 0;
            otherSide = 0;
            return false;
        }

        private int _surfaceTexture;

        private bool _isChimneyWall;
        public bool IsChimneyWall
        {
            get
            {
                return _isChimneyWall;
            }
            set
            {
                _isChimneyWall = value;
            }
        }
        public int GetSurfaceTexture(View view)
        {
            if (view != null)
                return view.GetTexture(_surfaceTexture, DrawingProps.EXTERIOR_SURFACE);
            return 0;
        }
        public void SetSurfaceTexture(int texture)
        {
            _surfaceTexture = texture;
        }

        private SktMaterialInfo _renderMaterialSurface;
        public SktMaterialInfo GetRenderMaterialSurface()
        {
            return _renderMaterialSurface;
        }

        public bool TrimRoofOverhang = false;                        // V24 Remnant. Replaced by RoofTrimming

        public RenderBase3d.CustomTexStuff CustomTexStuff;

        public ExteriorSurfaceTrimRoofs RoofTrimming { get; set; }   // V25 - Replaces TrimRoofOverHang (Boolean)
        public ParapetTypeID ParapetType { get; set; }               // V25 Indicated parapet presence
        public Double ParapetHeight { get; set; }
        public Double ParapetThickness { get; set; }
        public bool IsMissing { get; set; }     // Indicates that this Exterior Surface was questionly imorted through v24 upgrade.
        public Double SurfaceHeight             // The difference between the highest and lowest points.
        {
            get
            {
                // An empty or not yet built set of final polygons reports zero height and does not
                // build them.
                if (_finalPolygons == null || !_finalPolygons.Any()) return 0.0;
                BoundingCube bounding = new BoundingCube(_finalPolygons);
                return bounding.DeltaZ;
            }
        }

        public SktIDs SharedSnapRecordIDs { get; set; }         // UXD-136 - When moving XSs we need to know what SnapRecords to update

        public bool IsOffsetAbove       // This XS should be displayed higher than default if TRUE. (Should be called AbovePreviousObjects)
        {
            // Zero offset counts as above.
            get { return GetLevelHeightOffset() >= 0; }
        }

        public double? OrientationOfOutside // Nullable (Existing files do not have an orientation)
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public void FlipOrientationOfOutside()
        {
            // A surface loaded without an orientation gets one from its current polygon normal
            // first, so the flip has a value to add to. For example, a normal of (0,1) gives 90
            // degrees, which flips to 270.
            if (!_orientation.HasValue)
            {   // We need to calculate an orientation if it doesn't exist already.
                PointD normal = GetPolygon().GetSurfaceNormal();
                var angleRad = Math.Atan2(normal.Y, normal.X);
                _orientation = Angle.RadToDeg(angleRad);
            }
            // The value is not wrapped to 0..360; repeated flips keep adding 180 and depend on
            // cos/sin to give the same direction.
            _orientation += 180.0;
        }

        public PointD? GetNormalOfOutside() 
        {
            if (OrientationOfOutside.HasValue)
            {
                var angleRad = Angle.DegToRad(OrientationOfOutside.Value);
                // The angle is only in the horizontal plane. For example, 90 degrees gives (0, 1,
                // 0).
                return new PointD(Math.Cos(angleRad), Math.Sin(angleRad), 0); // z is set to 0 for consistency with Polygon.GetSurfaceNormal().
            }
            return null;
        }

        public static int GetDefaultSurfaceColor()
        {
            return DrawProps.GetDrawProp(DrawingProps.EXTERIOR_SURFACE).LineColor;
        }

        // IImageInspectable Implementation
        public List<string> ImageIDs { get { return new List<string> (ImagesViewed.Keys); } }      // Returns a list of any image textures applied to this exterior surfaces.

        // Adds to ImageViewed list any images to inspect. Does not delete any apready there that are not included by textureIds parameter.
        public void ImageInspectionAddImages(List<string> textureIds)
        {
            Dictionary<string, bool> images = ImagesViewed;
            foreach (var id in textureIds)
            {   // we don't want to wipe out information, but wan't to def
                // Only ids that are not present yet are added as unviewed; the viewed flag of an
                // image already listed is left as it is.
                if (!images.ContainsKey(id))
                    images[id] = false;
            }
        }

        public Dictionary<string, bool> ImagesViewed
        {
            get
            {
                // Created on first read, so ImageIDs and ImageInspectionAddImages never see null.
                if (_imagesViewed == null)
                    _imagesViewed = new Dictionary<string, bool>();
                return _imagesViewed;
            }
            private set
            { _imagesViewed = value; }
        }

        public bool Viewed       // If we have been viewed. (May not be viewede 100%, but to a level that we are ok with)
        {
            get { return _viewed; }
            set { _viewed = value; }
        }

        // IHasPolygon implementation
        public Polygon Polygon3D()
        {
            return GetPolygon();
        }

        public string ImageFloatingRectangle { get; set; }

        private const double EXT_SURFACE_ORIENTATION_SELECTION_EPSILON = 0.4;  // Degrees (Rendering the external orientation as a line in the view)
        /// <summary>
        /// Trim sizes use the same length units as the snap distances below.
        /// </summary>
        private const double MAT_SHAPE_TRIM_WIDTH = 254.0;   // Width (x-axis) of the material shape trim 
        private const double MAT_SHAPE_TRIM_EDGE_EXTEND = 762.0;  // Extend a bit the edge.
        /// <summary>
        /// For example, 254 * 0.375 = 95.25.
        /// </summary>
        private const double MAT_SHAPE_TRIM_THICKNESS = MAT_SHAPE_TRIM_WIDTH * 0.375; // Thickness(z-axis) of the material shape trim. The thickness is relative to the XS thickness.

        public Polygon GetPolygon()
        {
            // A copy of the edited polygon is returned; when an orientation is set it is reversed
            // if its normal points away from the orientation vector, so callers can rely on the
            // outward winding.
            var poly = new Polygon(ManualEditPoly.EditedPoly);
            if (_orientation != null)
            {
                if (poly.GetSurfaceNormal().DotProduct(GetOrientationVector()) < 0)
                {
                    poly.Reverse();
                }

            }
            return poly;
        }

        public PointD GetOrientationVector()
        {
            // H658 orientation gets determined by the surface normal of the XS. The representation
            // of the orientation as a 3 dimension vector (x, y, z) is possible because:
            //   - It vector should be horizontal only (its Z component nust be zero)
            //   - The longest side in the XS surface get chosen as the primary orientation vector
            //   - The vector's direction is based on a known house center point and the XS center point
            //   - We also ensure that the surface normal's direction always coincides with the position of
            //     the primary orientation vector
            // Note: that the orientation vector does not depend in any way on the surface normal. 

            if (!_orientation.HasValue) return PointD.Origin;   // No orientation

            var angleRad = Angle.DegToRad(_orientation.Value);

            var posG = new PointD(Math.Cos(angleRad), Math.Sin(angleRad), 0);               // Note the z is sest to 0. See H658 for more details.

            return posG;
        }

        public Group GetLocalGroup()
        {
            return GetGroup();
        }

        public Group GetContainedGroup()
        {
            return GetGroup();
        }

        /// <summary>
        /// The distances below are in the same length units as the trim sizes above.
        /// </summary>
        public const double FreeVertSnapEpsilon = 1016;                     // Closest free vertex to snap to when moving
        public const double FreeVertSnapEpsilonManualEdit = 508;            // We use a smaller epsilon when manual editing surfaces.
        public const double MinimualSegmentAllowed = 127;                   // Disallow creating polys with segs shorter than this
        public const double SnapRecordSnapDist = 127;                       // Max Distance to snap to an existing exterior
        /// <summary>
        /// Distances below this count as the same point; this tolerance is far below the snap and
        /// segment limits above.
        /// </summary>
        public const double EpsilonSamePoint = 0.001;                       // Two closest vertexes closer than this is the same point
        public const double EpsilonSharedVertex = 63.5;                     // When Vertex moves we check for other adjacent polys that share this point withing this distance
        public const double EpsilonAngleCoalese = 2.0;                      // Get rid of segnments that are within this angle of each other
        public const double BreakOpMoveTollerence = 254;                    // Breaking a surface creates tiny segs which we move this much

        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.ExteriorSurface);
        }
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        public ExteriorSurface(ObjectsContainer container, SktID objID) :
            base(container, TypeID.ExteriorSurface, objID, TypeIDs)
        {
            _extentsPoly = new Polygon();
            this.ResetClipPoly();
            RoofTrimming = ExteriorSurfaceTrimRoofs.TRIM_BOTH;
            _parapets = new Parapets();
            _flipParapetDirection = false;
            ParapetType = ParapetTypeID.NONE;
            ParapetHeight = DimDefs.DefaultParapetHeight;
            ParapetThickness = DimDefs.DefaultParapetThickness;
            SurfaceColor = ExteriorSurface.GetDefaultSurfaceColor();
            _surfaceTexture = 0;
            IsMissing = false;
            ErrorState = false;

            Code = "ES1";
            // Created here because deserialization fills the existing collection rather than
            // assigning a new one.
            SharedSnapRecordIDs = new SktIDs();     // Needed by JSON (Needs to be instantiated).
            // Name is set only for new objects; while reading, the name comes from the file.
            if (!container.IsReading)
            {   // default constructor not called by JSON.NET
                Name = Code;
            }
        }

        private void NotifyShapesAfterMove(int vertIndex)
        {
            foreach (var lvl in this.GetLevel().GetSectors())
            {
                if (lvl.ContainExteriorSurfaceID == ID)
                    lvl.ContainExteriorSurfaceMoved(vertIndex);
            }

            // One copy of the surface polygon is shared by every shape on this surface in the loop
            // below.
            var roofPoly = GetSurfacePolyCopy();
            foreach (var shape in ShapeIterator.GetShapesOnSurface(this))
            {
                shape.ContainSurfacePolygonMoved(roofPoly, vertIndex);
            }
        }

        private void UpdateChildrenAfterMove()
        {
            foreach (var dim in ChildrenOfType<Dimensioned>())
                dim.WallMoved();

            // -1 tells the sectors and shapes that the whole surface moved, not a single vertex.
            NotifyShapesAfterMove(-1);
        }

        private void UpdateChildrenAfterVertexMove(int end)         // same as move but the + 2 or -2 dimension has changed (the one that was between the two endpts)
        {
            foreach (var dim in ChildrenOfType<Dimensioned>())
                dim.VertexMoved(end);

            NotifyShapesAfterMove(end);
        }

        private void FillRenderListPolygonWithOpenings(Polygon sourcePoly, long setID, IEnumerable<WallOpening> openings,
            PointD origionPt, PointD baseVector, View view)
        {
            PointD normal;
            var clippedPolys = GetClippedSurfacePolys(sourcePoly, openings, out normal);
            // Every time we fill the render list, we need to pass the same origin and vector for relative
            // texture generation purposes, and those are the base poly's origin and x vector.
            FillRenderList(RenderList, clippedPolys, normal, setID, GetSurfaceTexture(view), Host, origionPt, baseVector, CustomTexStuff);
        }

        public override void PlanDisplay(DisplayParams dp)
        {
            SelectiveViewMode selectiveMode = GetSelectiveViewMode(dp);
            if (Polygon.NullOrEmpty(_extentsPoly) || selectiveMode == SelectiveViewMode.HIDE) return;
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
            {   // Snap Record Focus Mode is ON
                var childTypeIDs = new TypeIDs(TypeID.DamagedAreaShape,
                                               TypeID.WallOpening);
                foreach (var child in ChildrenOfExactTypes<Base>(childTypeIDs))
                {
                    child.PlanDisplay(dp);
                }
                return;
            }

            // Store the wiping engine's original line width and current pen color.
            // If we're NOT in portal mode, we can't rely on the behaviour of UsePortalModePenWidthAndColor
            // to restore the engine's wiping state after this function is called.
            double originalLineWidth = 0;
            int originalPenColor = 0;
            if (!SysCore.IsPortalMode)
            {
                originalLineWidth = dp.engine.GetLineWidth();
                originalPenColor = dp.engine.GetPenColor();
            }

            var fillType = RenderFillType.RFT_NONE;
            var drawProps = selectiveMode == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.EXTERIOR_SURFACE;
            StandardSetDrawProps(dp, drawProps, out fillType);
            // Can overwrite the saved width and color passed by ref, which are then used for the
            // restore below.
            this.UsePortalModePenWidthAndColor(dp, ref originalLineWidth, ref originalPenColor);
            dp.engine.SetZOrder(4);  // Lowest of all

            if (ErrorState)
            {
                if (!(dp.dispFlags.IsFlagOn(DisplayFlags.DRAW_UNSET) || dp.view.IsDisplayFlagOn(DisplayFlags.HIDE_FILLED_SURFACES) || selectiveMode == SelectiveViewMode.OUTLINE))
                {
                    // Error fill is skipped when 3D is hidden, filled surfaces are hidden or only
                    // an outline is drawn, and then the normal style is kept.
                    int STDCOLOR_ERROR = Sketch.Sys.SysCore.STDCOLOR_RED;
                    fillType = RenderFillType.RFT_FILL;
                    dp.engine.SetPenColor(STDCOLOR_ERROR);
                    dp.engine.SetLineWidth(2.0);
                    dp.engine.SetFillColor(STDCOLOR_ERROR);
                }
            }

            if (_parapets != null) _parapets.PlanDisplay(dp, fillType);

            // p0 and p1 must not be reassigned below this point; the surface line, grouping
            // highlight and door snapping all use this one segment.
            var p0 = GetPoint(0);     // H428 Do not change endpoints beyond this point.
            var p1 = GetPoint(1);

            if (IsGroupingMode(dp))
            {
                DrawGroupingModeHighlighting(dp, p0, p1);
                SetGroupingModeDrawProps2D(dp); 
            }
            dp.engine.Line(p0, p1); // Render externsal surface.

            var openings = GetWallOpenings();
            if (openings != null && openings.Any())
            {
                // Door lines are drawn in white over the surface line so the opening stands out;
                // in outline mode the outline color is kept.
                if (selectiveMode != SelectiveViewMode.OUTLINE) dp.engine.SetPenColor(SysCore.STDCOLOR_WHITE);
                LineSeg us = new LineSeg(p0, p1);
                foreach (WallOpening openingCenterLine in openings)
                {
                    if (WOPTypeID.SKT_WOP_DOOR == openingCenterLine.OpeningType)
                    {
                        LineSeg compLine = openingCenterLine.GetCenterLine();
                        // The door's center line is snapped fully onto the surface segment, so the
                        // door is drawn on the wall line.
                        LineSeg doorSnap = us.SnapLine(compLine, VertexMove.SNAP_COMPLETELY);
                        dp.engine.Line(doorSnap);
                    }

                    // H674:5904 Surface Trim Needed With Garage and Railing 
                    if (openingCenterLine.HasRail)      
                    {
                        // Railing setup runs during plan drawing, which has a side effect on the
                        // opening's rail properties.
                        openingCenterLine.RailProps.SetupRailing();
                    }
                }
            }
            dp.engine.SetPenColor(originalPenColor);
            dp.engine.SetLineWidth(originalLineWidth);
            base.PlanDisplay(dp);
        }

        private void DrawGroupingModeHighlighting(DisplayParams dp, PointD p0, PointD p1)
        {
            if (dp.view.IsObjSelected(ID) || dp.view.IsObjHighlighted(ID))
            {
                RoofWireFrame.DrawHighlightedLines(dp, new LineSeg(p0, p1));
                dp.engine.SetLineWidth(4.0);
            }
        }

        /// <summary>
        /// In portal mode the pen width and colour the draw props have just set are kept after
        /// drawing: they replace the saved ones the caller restores. Outside portal mode the saved
        /// ones stay. Assumed from the caller's comments, as no version holds it.
        /// </summary>
        private void UsePortalModePenWidthAndColor(DisplayParams dp, ref double lineWidth, ref int penColor)
        {
            if (!SysCore.IsPortalMode)
                return;
            lineWidth = dp.engine.GetLineWidth();
            penColor = dp.engine.GetPenColor();
        }

        private bool IsGroupingMode(DisplayParams dp)
        {
            return dp?.view?.Host.Workspace?.IsMessageOn(MESSAGE_ID.SKE_TOGGLE_CUSTOM_GROUP_MODE, null) ?? false;
        }
               
        private void SetGroupingModeDrawProps2D(DisplayParams dp)
        {
            CustomReportGroup customReportGroup = this.GetByID<CustomReportGroup>(CustomGroupId);
            int color = customReportGroup != null ? customReportGroup.Color : GROUPING_MODE_DEFAULT_COLOR;
            dp.engine.SetPenColor(color);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
        }

        private void DrawOrientationDebug(DisplayParams dp, PointD p0, PointD p1)
        {
            if (_orientation != null)
            {
                int oldPenColor = dp.engine.GetPenColor();
                dp.engine.SetPenColor(Sketch.Sys.SysCore.STDCOLOR_MAGENTA);
                PointD center = PointD.GetMidPoint(p0, p1);
                PointD longPoint = center + GetOrientationVector() * 1524.0;
                dp.engine.Line(center, longPoint);

                dp.engine.SetPenColor(oldPenColor);
            }
        }

        public override void CameraDisplay(DisplayParams dp)
        {
            // These display flags are raw bit values.
            const uint wireframeFlag = 128u;
            const uint grayShadedFlag = 16777216u;

            SelectiveViewMode selectiveMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
            if (selectiveMode == SelectiveViewMode.HIDE) return;

            // The render list is built lazily, the first time it is drawn in a camera view.
            if (RenderListIsEmpty())
                this.FillRenderList(dp.view);
            if (!RenderList.ResetWasRenderedAlreadyCalled())
                RenderList.ResetWasRendered();

            dp.engine.SetZOrder(4);  // Lowest of all

            var fillType = RenderFillType.RFT_FILL;
            // The error state forces a solid fill, so the texture cannot hide the error highlight.
            if (dp.view.IsDisplayFlagOn(wireframeFlag) || dp.view.IsDisplayFlagOn(grayShadedFlag) || selectiveMode == SelectiveViewMode.OUTLINE || ErrorState)
                fillType = RenderFillType.RFT_FILL;

            int fillColor = SurfaceColor;
            if (dp.view.IsObjSelected(ID))
            {
                fillColor = SysCore.STDCOLOR_SELECTED;
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                ExteriorSurfaceOperator.RenderAsLines(dp, _extentsPoly);
            }
            // The checks run in this order, so highlighted wins over scoped and scoped wins over
            // selected; outline and grouping mode below can override all three.
            if (dp.view.IsObjScoped(ID))
                fillColor = SysCore.STDCOLOR_SCOPE_SCOPED;
            if (dp.view.IsObjHighlighted(ID))
                fillColor = dp.view.IsScoping ? SysCore.STDCOLOR_SCOPE_HOVER : SysCore.STDCOLOR_HIGHLIGHT;

            if (selectiveMode == SelectiveViewMode.OUTLINE)
            {
                fillColor = SysCore.GRAY(210);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            }

            if (fillType != RenderFillType.RFT_FILL && _finalPolygons != null)
            {   // Outline the final polygons
                DrawProps.GetDrawProp(DrawingProps.EXTERIOR_OUTLINE).SetProps(dp.engine);
                foreach (Polygon poly in _finalPolygons)
                {
                    for (int i = 0; i < poly.Count; i++)
                        dp.engine.Line(poly.GetSide(i));
                }
            }

            if (fillType == RenderFillType.RFT_FILL && dp.view.IsExtDisplayFlagOn(grayShadedFlag))
                fillColor = SysCore.STDCOLOR_LIGHTGRAY;

            if (IsGroupingMode(dp))
                SetGroupingModeDrawProps(dp, ref fillColor, ref fillType);

            // The current object id is set only while the surface and trim are drawn, then reset
            // to 0 by the cage when it is disposed.
            using (new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "exteriorsurface"),
                            () => dp.engine.SetCurrentObjectID(0, "")))
            {
                dp.engine.SetFillColor(fillColor);
                RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, fillType);
                if (CoolNewFeatures.IsOn(CoolNewFeature.MaterialShapeTrim))
                {
                    dp.engine.SetFillColor(SysCore.STDCOLOR_OFFWHITE);
                    foreach (Polygon trimPoly in GetMaterialShapeTrimPolygons())
                        dp.engine.Polygon(trimPoly, RenderFillType.RFT_FILL);
                }
            }

            // Error outlines are drawn last, over the fill; if there are no final polygons the
            // extents polygon is outlined instead.
            if (ErrorState)
            {
                if (_finalPolygons != null)
                {
                    if (selectiveMode != SelectiveViewMode.OUTLINE)
                    {
                        dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                        dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                    }
                    foreach (Polygon poly in _finalPolygons)
                        ExteriorSurfaceOperator.RenderAsLines(dp, poly);
                }
                else if (_extentsPoly != null)
                {
                    ExteriorSurfaceOperator.RenderAsLines(dp, _extentsPoly);
                }
            }
            base.CameraDisplay(dp);
        }

        // We build a exterior surface as linked list. Each point has a pair to the point
        // that is adjacent to the tange as you look around the poly (from the outside).
        // To be a valid poly each points has two links. (2 points are adjacent - ther are
        // Tangental to those points). On the outside - going around the polygon, ext pt 2
        // one pt 3 and pt 3 to pt 4. That is the adjacency between points. The point adjacent
        // to the tangent is the next point around the poly from the outside. There may be dangling
        // segments (unwanted but they can exit). Those get eliminated.

        // Start with an ExSurfPoint: try to walk around the poly back to the original start.
        // Restart if we can not return to the original start
        private static bool WalkTheLine(long startPtIdx, ExSurfLine startLine, Dictionary<long, List<ExSurfLine>> ptLines,
                                List<int> facePts, Dictionary<long, ExSurfPoint> allExPoints, List<long> deadEndIds)
        {
            // The start point must already be in the list.
            if (!facePts.Any())
            {
                return false;
            }
	        
            // Given This Start Line Find the Other Point.
            int foundId = startLine.Pt0Id == startPtIdx ? startLine.Pt1Id : startLine.Pt0Id;

            // We need to close the loop back to the first received Point.
            if (foundId == facePts[0]) return true;   

            // Is this pt in the known dead ends Array. If so it should be removed
            if (deadEndIds.Contains(foundId)) return false;
            
            // If we have already used the point we are looping. (Something went wrong!)
            if (facePts.Contains(foundId))
                return false;

            var lines = new List<ExSurfLine>();
            lines.AddRange(ptLines[foundId]);
            // The line we arrived on is dropped from the candidates; without this the walk could
            // step straight back to the point it came from.
            if (!lines.Remove(startLine))       // Needed avoid infinite recusion (B  starts at A  over to C back to A then recursive loop
            {
                return false;
            }
            // Exactly one remaining line means the path continues without a choice; zero remaining
            // lines falls through to the dead-end marking below.
            if (lines.Count == 1)
            {   // Follow the Only path to continue.
                facePts.Add(foundId);
                return WalkTheLine(foundId, lines[0], ptLines, facePts, allExPoints, deadEndIds);
            }
            else if (lines.Count > 1)
            {   // Start one of the links and on fail try the next link.
                List<int> processedLinks = new List<int>();  // Index of processed links (sub trial facePts)
                while (processedLinks.Count < lines.Count)
                {
                    int nextPtIndex = -1;
                    // Find Next point.
                    for (int i = 0; i < lines.Count; i++)
                    {
                        if (nextPtIndex < 0)
                        {
                            if (!processedLinks.Contains(i)) nextPtIndex = i;
                        }
                    }
                    if (nextPtIndex < 0)
                    {   // No trials left.
                        deadEndIds.Add(foundId);
                        return false;
                    }
                    processedLinks.Add(nextPtIndex);
                    facePts.Add(foundId);
                    // Each trial recurses on its own copy, so a failed branch leaves facePts with
                    // only the point added above, which the else branch then pops.
                    var savedList = new List<int>(facePts);  // Saved list allows subsequent trials to restart with known good data 
                    if (WalkTheLine(foundId, lines[nextPtIndex], ptLines, savedList, allExPoints, deadEndIds))
                    {   // The above call worked. Restore the Entire list
                        // On success savedList holds facePts plus everything the deeper walk
                        // appended; only that tail is copied back, so facePts ends as the full
                        // closed loop.
                        for (int i = facePts.Count; i < savedList.Count; i++) facePts.Add(savedList[i]);
                        return true;
                    }
                    else
                    {   // This path when down a wrong tunnel. Remove it.
                        if (facePts.Count > 0) facePts.RemoveAt(facePts.Count - 1);
                    }
                }
            }
            // If we have did not work or exhausted all liines in a dead end local list
            // we know the caller should not try any of those again.
            deadEndIds.Add(foundId);
            return false;
        }

        #region Public Interface

        // Created/Needed for EditSet.Calcum operations
        public void GetSurfacePolygons(List<Polygons> clipPolyList)
        {
            // Final polygons are built on demand; if building yields none, nothing is added to
            // clipPolyList.
            if (_finalPolygons == null || !_finalPolygons.Any())
                ConstructFinalPolygons(); 

            IEnumerable<WallOpening> openings = GetWallOpenings();
            if (_finalPolygons != null && _finalPolygons.Any())
            {
                if (openings.Any())
                {   // We have to subtract the openings from the calling poly.
                    foreach (Polygon poly in _finalPolygons)     // V26 (setup for future use (Not yet supported in UI)
                    {
                        PointD normal;
                        var clippedPolys = GetClippedSurfacePolys(poly, openings, out normal);
                        // A polygon that clips to nothing is not added, so clipPolyList can hold
                        // fewer entries than there are final polygons.
                        if (clippedPolys.Any())
                            clipPolyList.Add(clippedPolys);
                    }
                }
                else
                {   // No openings means we just feed back the polygon (with the Normal Check on it if there is one.
                    foreach (Polygon poly in _finalPolygons)
                    {
                        // The copy keeps the reversal below from changing the winding of the
                        // stored polygon.
                        Polygon p = new Polygon(poly);    // make a copy so we don't change the orientation of the internal poly
                        var orn = GetNormalOfOutside();   // Fix the orientation of the calling poly if orientation specified
                        if (orn.HasValue)
                        {
                            var norn = orn.Value;
                            // Exact vector equality is used, so any normal not equal to the
                            // outside direction is reversed.
                            if (!norn.IsEqual(p.GetSurfaceNormal())) p.Reverse();
                        }
                        Polygons singlePolyArray = new Polygons(1) { p };
                        clipPolyList.Add(singlePolyArray);
                    }
                }
            }
        }
        #endregion

        #region Protected/Private Interface

        // Subtracts the wall openings from the source polygon. The clipping is done in the elevation plane.
        protected Polygons GetClippedSurfacePolys(Polygon sourcePoly, IEnumerable<WallOpening> openings, out PointD normal)
        {
            var intersector = new PolygonIntersect();
            var clipResult = new Polygons();
            var clipRemainderA = new Polygons();
            var clipRemainderB = new Polygons();
            var surfacePoly = new Polygon(sourcePoly);
            var resultPolys = new Polygons();
            var holePolys = new Polygons();
            var workPolys = new Polygons();
            var toElevation = new Transform();
            var fromElevation = new Transform();
            GetElevationTransforms(toElevation, fromElevation);

            resultPolys.Add(surfacePoly);
            normal = surfacePoly.GetSurfaceNormal();
            bool clipped = false;

            foreach (WallOpening opening in openings)
            {
                foreach (Polygon openingPoly in opening.GetSurfacePolys(this, 0))
                {
                    if (openingPoly.IsEmpty()) continue;

                    openingPoly.Transform(toElevation);
                    PointD openingPt = openingPoly.P0;
                    workPolys.Clear();
                    foreach (Polygon poly in resultPolys)
                    {
                        var flatPoly = new Polygon(poly);
                        flatPoly.Transform(toElevation);
                        // Both polygons are compared flat in the elevation plane; any pieces kept
                        // are mapped back with fromElevation so results stay in world coordinates.
                        if (intersector.IntersectXY(flatPoly, openingPoly, clipResult, clipRemainderA, clipRemainderB))
                        {   // The opening cuts the polygon: keep the pieces.
                            foreach (Polygon piece in clipResult)
                            {
                                var pieceCopy = new Polygon(piece);
                                pieceCopy.Transform(fromElevation);
                                workPolys.Add(pieceCopy);
                            }
                            // The intersector's output lists are reused on every pass, so they are
                            // cleared here to keep pieces from one polygon out of the next.
                            clipResult.Clear();
                            clipRemainderA.Clear();
                            clipRemainderB.Clear();
                            clipped = true;
                        }
                        else
                        {   // An opening fully inside the polygon becomes a hole.
                            // No intersection and the opening's first point inside means the
                            // opening lies wholly within the polygon, so it is kept as a hole; the
                            // polygon itself is carried forward either way.
                            if (flatPoly.IsPtInside(openingPt, true))
                            {
                                var hole = new Polygon(openingPoly);
                                hole.Transform(fromElevation);
                                // A hole has to wind opposite to the surface, so one facing the
                                // same way as the surface normal is reversed.
                                if (hole.GetSurfaceNormal() == normal)
                                    hole.Reverse();
                                holePolys.Add(hole);
                            }
                            workPolys.Add(new Polygon(poly));
                        }
                    }
                    // Every later opening is clipped against the pieces left by the earlier ones,
                    // not against the original source polygon.
                    resultPolys.Clear();
                    resultPolys.AddRange(workPolys);
                }
            }

            // Holes are appended after all openings are processed, so resultPolys[0] is always a
            // clipped piece or the surface and never a hole.
            resultPolys.AddRange(holePolys);
            // After clipping the first piece may wind the other way, so it is turned back to match
            // the source normal.
            if (clipped && resultPolys.Count > 0)
            {
                Polygon firstPoly = resultPolys[0];
                if (firstPoly.GetSurfaceNormal() != normal)
                    firstPoly.Reverse();
            }

            // When an outside orientation is set and differs from the source normal, every result
            // polygon, holes included, is reversed together so their relative winding is kept.
            PointD? outsideNormal = GetNormalOfOutside();
            if (outsideNormal.HasValue)
            {
                if (!outsideNormal.Value.IsEqual(normal))
                {
                    foreach (Polygon poly in resultPolys)
                        poly.Reverse();
                }
            }
            return resultPolys;
        }

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.EXTERIORSURFACES_HIDE;
            outline = SelectiveViewFlags.EXTERIORSURFACES_OUTLINE;
            return true;
        }

        // Fills the RenderList with the surface and the parapets
        private void FillRenderList(View view)
        {
            // The polygon's first point and first side are used as the texture origin and X axis
            // so the surface matches walls and generated items.
            if (!HasValidExtents()) return;

            var origin = _extentsPoly.P0;        // same origin
            var seg = _extentsPoly.GetSideNonNormalizedVector(0);           // X vector, so we can match on walls & generated items
            var normal = GetFaceNormal();

            // SURF-271
            if (ErrorState)
            {
                FillRenderList(RenderList, _extentsPoly, normal, 0, GetSurfaceTexture(view), Host, origin, seg);
                return;
            }

            if (_finalPolygons == null || !_finalPolygons.Any()) // Create the Render List the first time it is in view.
                this.ConstructFinalPolygons();  // No calls to base because H323 We no longer break this into multiple polygons. One final Poly

            IEnumerable<WallOpening> openings = GetWallOpenings();

            if (_finalPolygons != null && _finalPolygons.Any())
            {
                if (openings.Any())
                {   // We have to subtract the openings from the calling poly.
                    foreach (Polygon poly in _finalPolygons)     // V26 (setup for future use (Not yet supported in UI)
                    {
                        FillRenderListPolygonWithOpenings(poly, 0, openings, origin, seg, view);
                    }
                }
                else
                {   //H672 - If we don't validate the finalPolygons - then use the extent (Display the XS boundary)
                    // If the final polygons cannot be rendered, the extents polygon is drawn
                    // instead, so the surface boundary still shows.
                    if (!FillRenderList(RenderList, _finalPolygons, normal, 0, GetSurfaceTexture(view), Host, origin, seg, CustomTexStuff))
                        FillRenderList(RenderList, _extentsPoly, normal, 0, GetSurfaceTexture(view), Host, origin, seg);
                }
            }

            // Add Parapets to render list
            if (_parapets != null) _parapets.FillRenderList(RenderList, GetSurfaceTexture(view), Host);

            foreach (WallOpening wallOpening in openings)
            {
                if (wallOpening.HasRail)
                {
                    //H674 Surface Trim Needed With Garage and Railing.
                    wallOpening.RailProps.SetupRailing();
                }
            }
        }

        #region V27 or Later (Floors)

        private const char IMAGE_ID_DELIMITER = ';';
        private const char IMAGE_KEY_VAL_DELIMITER = ':';
        private const string TRUE_STRING = "True";
        // Looks like this: ImagesViewed = [key]:[true|false];[key]:[true|false];...

        #endregion

        #endregion

    }
}
