/*
 * Represents one roof face of a wire-frame roof. It keeps the face's plane equation and an XY
 * orientation, derives 2D and 3D outline polygons from the parent frame's points and lines,
 * renders the face with fascia and soffit strips, and answers property, measurement and
 * takeoff-variable queries. Outlines are built lazily by BuildCaches from PointIDs and dropped by
 * ClearCache, so every change to _planeEq must be followed by ClearCache before the next render or
 * area query. The orientation pass picks Orientation from ridge, edge or hip lines;
 * SetSetSlopeFromOrient or SetSetSlopeFromLockedPts then fits the plane and records the face
 * against each of its points in a lockedPts map the caller owns. In face-group mode one leader
 * face stands for every face whose MainGroupID names it, and area and line variables are summed
 * across that set, while the image-inspection members rank camera images from the level's
 * GeoSketchMap by how well each sees the face and count damage reference points inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using PointD = Sketch.Sys.PointD;
using Rect = Sketch.Sys.Rect;
using Texture = Sketch.Sys.Texture;

namespace Sketch.Busi
{
    /// <summary>
    /// All of the face's geometry comes from the parent RoofWireFrame's points, looked up through
    /// PointIDs. A face whose parent is not a frame therefore gets empty outline caches, zero area,
    /// null display polygons and an empty render list, while its plane and orientation are still
    /// read, written and copied.
    /// </summary>
    [Serializable]
    public class RoofWireFace : WireArea, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable, ICanMarkReplace
    {
        /// <summary>
        /// Angle tolerance in degrees used when the orientation pass compares several ridges of one
        /// face. A second ridge at 0.5 or 179.5 degrees from the first counts as parallel; one at 2
        /// degrees sets FaceError to NonParrallelRidges.
        /// </summary>
        public const double ORIENT_EPS_DEGREES = 1.0;
        /// <summary>
        /// Fixed texture IDs for the fascia and soffit strips, resolved through Texture with the
        /// Host in AddTexturedPolyToRenderList. When the host gives handle 0 for one of them, those
        /// strips are left out of the render list rather than drawn untextured.
        /// </summary>
        private const int FASCIA_TEXTURE_ID = 720;
        private const int SOFFIT_TEXTURE_ID = 709;

        // 
        // Private data specific to object.
        //
        private PlaneEq _planeEq;
        /// <summary>
        /// XY direction along which SetSetSlopeFromOrient makes the plane rise, and the axis
        /// GetMinMaxPoints uses to find the face's low point for base height. When it is zero and
        /// no minimum index is found, the base-point lookups fall back to the maximum index
        /// instead.
        /// </summary>
        private PointD _orientation;
        /// <summary>
        /// Persisted flag exposed as IsAlgorithmStartFace; SetSetSlopeFromLockedPts clears it on
        /// entry whether or not it then fits a plane.
        /// </summary>
        private bool _isAlgorithmStart;
        /// <summary>
        /// Stored in the stream as an int and cast back on read without a range check.
        /// </summary>
        public PrimTypeEnum PrimitiveType { get; set; } // primitive type that it was recognized as.

        /// <summary>
        /// ID of the wire line whose direction produced Orientation in the first orientation pass.
        /// It is None when two hip lines decided the orientation or when the face has no usable
        /// line. FixupIDs remaps it after undo/redo, and it is not part of Read or Write.
        /// </summary>
        public SktID EdgeUsedForOrient;
        /// <summary>
        /// Set to MultiLinesBetweenFaces by ValidateSharedEdges and to NonParrallelRidges by the
        /// orientation pass, and reported by ShowToolTipOnHover. The orientation pass only sets the
        /// ridge error while the value is still None, so a shared-edge error found earlier in the
        /// same pass is the one that stays.
        /// </summary>
        public FaceErrorType FaceError;
        /// <summary>
        /// Built once for the type by InitTypeIDs: the WireArea type IDs followed by RoofWireFace.
        /// It is handed to the base constructor so IsA checks match this type and its bases.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        /// <summary>
        /// Fill colour used by CameraDisplay when the face is not selected, scoped or highlighted.
        /// InvalidColor means no colour has been set, in which case the COLOR property reports the
        /// HIGHLIGHT draw-prop fill instead. Choosing a texture through SetProperty resets it to
        /// InvalidColor.
        /// </summary>
        private int _surfaceColor;
        /// <summary>
        /// 0 means untextured. Any other value is resolved through Texture in FillRenderList, and a
        /// value that yields handle 0 falls back to a plain polygon.
        /// </summary>
        private int _surfaceTextureID;
        /// <summary>
        /// Optional render materials for the face, the fascia and the soffit. Write emits nothing
        /// for one that is null, and changing any of them through SetProperty drops the render list
        /// so it is rebuilt.
        /// </summary>
        private SktMaterialInfo _renderMaterialFace;
        private SktMaterialInfo _renderMaterialFacia;
        private SktMaterialInfo _renderMaterialSoffit;

        /// <summary>
        /// Persisted image-inspection flag, exposed through Viewed and copied into
        /// PopulateFaceData.
        /// </summary>
        private bool _viewed;
        /// <summary>
        /// Created lazily by the ImagesViewed getter. Write tests this field directly, so a face
        /// whose list was never touched writes an empty image string.
        /// </summary>
        private Dictionary<string, bool> _imagesViewed; // ImageId, viewed

        // ICanMarkReplace interface
        private bool _markedReplace;
        /// <summary>
        /// Replace marks for ICanMarkReplace, persisted and copied. When the user mark is set,
        /// GenerateImageInspectionNotes returns the replace note instead of any hit counts.
        /// </summary>
        private bool _userMarkedReplace;

        public double? PrecalcArea = null;

        /// <summary>
        /// Outline caches built together by BuildCaches. Entry i of the line cache is the frame
        /// line joining points i and i+1 of the 2D polygon cache, and CalOverhangLines3D pairs them
        /// by that index. ClearCache nulls all three.
        /// </summary>
        private RoofWireLines _polygonAsRoofWireLinesCache;
        private Polygon _polygon2DCache;
        /// <summary>
        /// The 2D outline offset edge by edge by each boundary line's overhang through
        /// CalcOffsetPolyRobust, with signs corrected for winding first.
        /// </summary>
        private Polygon _polygonUnderstructure2DCache;

        /// <summary>
        /// When set and self-valid, FillRenderList draws the face with the image texture
        /// coordinates it generates and returns early, so neither the surface texture nor fascia
        /// and soffit are added.
        /// </summary>
        public RenderBase3d.CustomTexStuff CustomTexStuff;
        /// <summary>
        /// Image-ID list format used by Read and Write: entries of the form id:True; or id:False;,
        /// because StringBuilder.Append writes a bool as True or False. Read accepts only the exact
        /// text True as viewed.
        /// </summary>
        private const char IMAGE_ID_DELIMITER = ';';
        private const char IMAGE_KEY_VAL_DELIMITER = ':';
        private const string TRUE_STRING = "True";
        /// <summary>
        /// Lowest XY dot product between the normalised Orientation and a compass axis that
        /// IsFacingDesiredDirection accepts. A value of 0.4 allows about 66 degrees either side of
        /// the axis, since acos(0.4) is about 66.4.
        /// </summary>
        private const double LOW_DIRECTION_RANGE = 0.4;

        public PointD Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Returns a new RoofWireLines built from the cached line list. The rebuild is triggered by
        /// the understructure cache being empty, which BuildCaches always sets or empties together
        /// with the line cache.
        /// </summary>
        public RoofWireLines PolygonAsRoofWireLines
        {
            get
            {
                // BuildCaches leaves empty caches when the face can't be built (parent not a
                // frame, plane unset, a point or joining line missing). The emptiness test then
                // stays true, so every access retries the build.
                if (Polygon.NullOrEmpty(_polygonUnderstructure2DCache))
                    BuildCaches();

                return new RoofWireLines(_polygonAsRoofWireLinesCache);
            }
        }

        /// <summary>
        /// XY-only outline in PointIDs order, with points flattened by ProjectXY. A new Polygon is
        /// returned each call, so callers may change it without touching the cache.
        /// </summary>
        public Polygon Polygon2D
        {
            get
            {
                if (Polygon.NullOrEmpty(_polygon2DCache))
                    BuildCaches();

                return new Polygon(_polygon2DCache);
            }
        }

        /// <summary>
        /// Lifts the 2D outline onto the raw _planeEq, not FacePlaneEq. With an unset plane the
        /// caches are empty, so the result is an empty polygon rather than a flat one.
        /// </summary>
        public Polygon Polygon3D()
        {
            Polygon poly = Polygon2D;
            poly.ProjectZToPlane(_planeEq);
            return poly;
        }

        /// <summary>
        /// Same lazy rebuild as Polygon2D, returning a new Polygon around the overhang-offset
        /// outline.
        /// </summary>
        public Polygon PolygonUnderstructure2D
        {
            get
            {
                if (Polygon.NullOrEmpty(_polygonUnderstructure2DCache))
                    BuildCaches();

                return new Polygon(_polygonUnderstructure2DCache);
            }
        }

        public bool HideSubgroupVariablesInPropertyGrid { get; set; }

        public bool ShowVariableSummationsInPropertyGrid { get; set; }

        public string ImageFloatingRectangle { get; set; }

        /// <summary>
        /// Overhang-offset outline lifted onto the face plane; CalOverhangLines3D takes its sides
        /// as the overhang lines.
        /// </summary>
        public Polygon PolygonUnderstructure3D()
        {
            Polygon poly = new Polygon(PolygonUnderstructure2D);
            poly.ProjectZToPlane(_planeEq);
            return poly;
        }

        /// <summary>
        /// The IHasPolygon outline is the 3D face polygon, holes excluded.
        /// </summary>
        public Polygon GetPolygon()
        {
            return Polygon3D();
        }

        /// <summary>
        /// Local and contained group are the same here: whatever GetGroup picks for the current
        /// grouping mode.
        /// </summary>
        public Group GetLocalGroup()
        {
            return GetGroup();
        }

        public Group GetContainedGroup()
        {
            return GetGroup();
        }

        /// <summary>
        /// Negated XY vector of FacePlaneEq. That property substitutes a flat plane when the slope
        /// is unset, so an unsloped face gets the vector of the flat fallback.
        /// </summary>
        public PointD GetGutterOffsetVector()
        {
            return -FacePlaneEq.GetVectorXY();
        }

        /// <summary>
        /// Base type IDs are added before RoofWireFace, so the set covers the whole inheritance
        /// chain.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            WireArea.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RoofWireFace);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// A new face starts untextured and without a colour. The default name is only assigned
        /// outside file reading, so a name restored from the stream is not overwritten.
        /// </summary>
        public RoofWireFace(ObjectsContainer container, SktID objID) : base(container, TypeID.RoofWireFace, objID, true, _typeIDs)
        {
            _surfaceTextureID = 0;
            _surfaceColor = SysCore.InvalidColor;

            if (!container.IsReading)
                Name = "F1"; // Buildup requires every dimensioned to have a name.
        }

        public override string DumpPoints()
        {
            return Polygon3D().DumpPoints();
        }

        /// <summary>
        /// Plain selection is the label-less case of the overload below.
        /// </summary>
        public override bool CanSelect(DisplayParams dp)
        {
            return CanSelect(dp, false);
        }

        /// <summary>
        /// Selection is refused while extended display flag 1048576 is on, the same flag that keeps
        /// edit handles away and changes highlighting below. It is also refused when the selective
        /// view mode hides or only outlines this element type.
        /// </summary>
        public override bool CanSelect(DisplayParams dp, bool lblDisplay)
        {
            if (dp.view.IsExtDisplayFlagOn(1048576u))
                return false;

            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, lblDisplay);

            if (SelectiveViewMode.HIDE == viewMode || SelectiveViewMode.OUTLINE == viewMode)
                return false;

            return base.CanSelect(dp);
        }

        /// <summary>
        /// Returns 0 in image-alignment mode and -1 when the frame is not in wire mode or the
        /// element is hidden or outlined. It returns 1 when the hit point lies on the face label,
        /// or when scoping and the base test hit anything; otherwise it returns the base hit type.
        /// </summary>
        public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
        {
            intersectPt = PointD.Origin;
            t = 0;

            if (ImageAlignmentModeIsOn())
                return 0;

            // A face that has not been drawn yet gets its render list built and marked as rendered
            // before the base hit test runs.
            if (RenderListIsEmpty())
            {
                FillRenderList();
                RenderList.SetWasRendered(true);
            }

            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);

            if (!RoofWireFrame2.IsWireMode(this) || SelectiveViewMode.OUTLINE == viewMode || SelectiveViewMode.HIDE == viewMode)
                return -1;

            int hitType = base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);

            SktFaceID faceID;

            // The label test uses the point the base test produced, so a point near the label
            // makes this return 1 even when hitType was 0.
            if (IsPtInFaceLabel(dp, intersectPt, out faceID))
                return 1;

            if (dp.view.IsScoping && hitType > 0)
                return 1;

            return hitType;
        }

        // Render object with current viewing transformation
        public override void CameraDisplay(DisplayParams dp)
        {
            // Draws nothing outside wire mode or when the element is hidden; the outline mode
            // still draws but without fill.
            SelectiveViewMode viewMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);

            if (!RoofWireFrame2.IsWireMode(this) || SelectiveViewMode.HIDE == viewMode)
                return;

            if (RenderListIsEmpty())
                FillRenderList();

            // Display flag 128 or the outline view mode turn filling off; the render list is still
            // drawn with RFT_NONE.
            RenderFillType rft = (dp.view.IsDisplayFlagOn(128u) || viewMode == SelectiveViewMode.OUTLINE) ? RenderFillType.RFT_NONE : RenderFillType.RFT_FILL;

            bool highlight = dp.view.IsObjHighlighted(ID);
            bool selected = dp.view.IsObjSelected(ID);
            bool scoped = dp.view.IsObjScoped(ID);
            int color = _surfaceColor;

            // Colour priority, later checks winning: surface colour, then selected, then scoped,
            // then highlight. For example, a face that is both selected and scoped gets the scoped
            // colour. A highlighted face in scoping mode turns hover-coloured, and outside scoping
            // it turns highlight-coloured only while extended flag 1048576 is off.
            if (selected)
                color = dp.view.IsScoping ? SysCore.STDCOLOR_SCOPE_HOVER : SysCore.STDCOLOR_SELECTED;

            if (scoped)
                color = SysCore.STDCOLOR_SCOPE_SCOPED;

            if (highlight)
            {
                if (dp.view.IsScoping)
                    color = SysCore.STDCOLOR_SCOPE_HOVER;
                else if (!dp.view.IsExtDisplayFlagOn(1048576u))
                    color = SysCore.STDCOLOR_HIGHLIGHT;
            }


            using (Cage cage = new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "wireface"), () => dp.engine.SetCurrentObjectID(0, "")))
            {
                dp.engine.SetFillColor(color);
                RenderList.Render((long)ID, dp.engine, dp.view.DisplayFlagsValue, rft);
            }

            // The magenta image rectangle is drawn only for a selected face while extended flag
            // 1048576 is on.
            if (selected && dp.view.IsExtDisplayFlagOn(1048576u))
                RenderImageRects(dp); // Draw the image rect with magenta outline

            if (dp.view.IsDebugFlagOn(Sys.DEBUG_FLAGS.DFLAG_DISPLAY_MISCELLANEOUS7))
                RenderDebug(dp);

            base.CameraDisplay(dp);
        }

        /// <summary>
        /// Outlines, in magenta, the image-inspection rectangle of the image named by
        /// ImageFloatingRectangle on the face plane. It draws nothing when there is no name, no
        /// map, no transform for that name or no rectangle for this plane.
        /// </summary>
        private void RenderImageRects(DisplayParams dp)
        {
            if (string.IsNullOrEmpty(ImageFloatingRectangle))
                return;

            GeoSketchMap map = GetLevel().GeoSketchMapData;

            if (map == null)
                return;

            GeoSketchTransform xform;

            if (!map.TryGetTransform(ImageFloatingRectangle, out xform))
                return;

            var plane = FacePlaneEq;
            var normal = plane.GetNormal();

            Polygon poly3d = GeoSketchTransform.GetImageInspectionRectangleFor3d(xform, plane);
            if (poly3d == null)
                return;

            dp.engine.SetPenColor(SysCore.STDCOLOR_MAGENTA);
            dp.engine.Polygon(poly3d, normal, RenderFillType.RFT_NONE);
        }

        // Move face.
        public override void Transform(Transform transform, Base pSource)
        {
            base.Transform(transform, pSource);

            // For us the transformations are ALWAYS on the work plane.
            RoofWireFace rwf = pSource as RoofWireFace;

            // With a RoofWireFace source the transformed plane and orientation come from the
            // source, otherwise this face's own values are transformed in place. Orientation is
            // normalised again after the matrix is applied, and the caches are cleared so outlines
            // rebuild on the moved plane.
            if (rwf != null)
            {
                _planeEq = rwf._planeEq.Transform(transform);
                Orientation = transform.Matrix.TransformVector(rwf.Orientation).Normalize();
            }
            else
            {
                _planeEq = _planeEq.Transform(transform);
                Orientation = transform.Matrix.TransformVector(Orientation).Normalize();
            }

            ClearCache();
        }

        public SktMaterialInfo GetRenderMaterialFace()
        {
            return _renderMaterialFace;
        }

        public SktMaterialInfo GetRenderMaterialFacia()
        {
            return _renderMaterialFacia;
        }

        public SktMaterialInfo GetRenderMaterialSoffit()
        {
            return _renderMaterialSoffit;
        }

        /// <summary>
        /// Builds the polygons to tessellate: the 3D outline first, then one polygon per
        /// RoofWireHole child. Returns null when the parent is not a RoofWireFrame, which makes
        /// FillRenderList add nothing.
        /// </summary>
        public Polygons GetDisplayPolygons()
        {
            RoofWireFrame rwf = Parent as RoofWireFrame;
            if (rwf != null)
            {
                var poly = Polygon3D();
                IEnumerable<RoofWireHole> holes = this.ChildrenOfType<RoofWireHole>();
                if (holes.Any())
                {
                    Polygons displayPolygons = new Polygons();
                    foreach (var holeObj in holes)
                    {
                        Polygon hole = new Polygon();
                        foreach (var pointId in holeObj.PointIDs)
                        {
                            PointD pt;
                            // Hole corners are fetched from the frame through GetPoint with this
                            // face as context, in the order of the hole's PointIDs.
                            rwf.GetPoint(pointId, this, out pt);
                            hole.AddPoint(pt);
                        }
                        displayPolygons.Add(hole);
                    }

                    PointD normal = poly.GetSurfaceNormal();
                    // Make the holes point in the opposite direction to the poly.
                    for (int iHole = 0; iHole < displayPolygons.Count; iHole++)
                    {
                        Polygon hole = displayPolygons[iHole];
                        PointD holeNormal = hole.GetSurfaceNormal();
                        // A positive dot product means the hole and outline normals point the same
                        // way, for example both toward +Z. Only then is the hole reversed, so a
                        // hole already wound opposite the outline is left as it is.
                        bool areSameOrientation = normal.DotProduct(holeNormal) > 0;
                        if (areSameOrientation)
                        {
                            hole.Reverse();
                        }
                    }
                    // The outline goes in at index 0 only after the holes are reoriented, so the
                    // loop above only ever touches holes.
                    displayPolygons.Insert(0, poly);

                    return displayPolygons;
                }

                Polygons displayPolys = new Polygons();
                displayPolys.Add(poly);

                return displayPolys;
            }
            return null;
        }

        /// <summary>
        /// Debug drawing. It draws a vertical band through each overhang line, from 762 below the
        /// line to 762 above it, since the top is raised 1524 from the lowered points. It then
        /// draws the understructure outline raised to floor elevation, or, when that outline
        /// intersects itself, only its sides in red 381 above floor. The PointD named color is
        /// passed where RenderImageRects passes a normal.
        /// </summary>
        private void RenderDebug(DisplayParams dp)
        {
            var color = new Sys.PointD(0, 0, 1);
            dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
            dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

            foreach (var seg in CalOverhangLines3D())
            {
                var p0 = seg.P0;
                var p1 = seg.P1;
                p0 = p0.AddZ(-762.0);
                p1 = p1.AddZ(-762.0);
                var p3 = p1.AddZ(1524.0);
                var p2 = p0.AddZ(1524.0);
                var poly = new Polygon();
                poly.SetAsQuad(p0, p1, p3, p2);
                dp.engine.Polygon(poly, color, RenderFillType.RFT_BOTH);
            }
            {
                var poly = PolygonUnderstructure2D;
                var level = GetLevel();
                var baseH = level.FloorElev;

                bool selfIntersect = poly.SelfIntersect();
                // A self-intersecting understructure draws only its red sides and returns, so no
                // gray fill is attempted for it.
                if (selfIntersect)
                {
                    dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
                    baseH += 381.0;
                    Sys.PointD p = new Sys.PointD(0, 0, baseH);
                    poly.Translate(p);

                    for (int i = 0; i < poly.Count; i++)
                        dp.engine.Line(poly.GetSide(i));

                    return;

                }

                dp.engine.SetFillColor(SysCore.STDCOLOR_GRAY);
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);


                Sys.PointD p2 = new Sys.PointD(0, 0, baseH);
                poly.Translate(p2);

                dp.engine.Polygon(poly, color, RenderFillType.RFT_BOTH);

            }

        }
        /// <summary>
        /// Tessellates the outline and holes once, then picks one texturing path: the custom image
        /// texture (which returns early), the surface texture when its handle is non-zero, or a
        /// plain polygon. Only the last two continue to fascia and soffit. Surface texture
        /// coordinates are anchored at the first outline vertex and aligned with Orientation.
        /// </summary>
        private void FillRenderList()
        {
            var polysForDisplayList = GetDisplayPolygons();
            // Null means the parent is not a RoofWireFrame, and the render list stays empty.
            if (polysForDisplayList == null)
                return;
            Polygon originPoly = Polygon3D();
            TessInfo tess = new TessInfo();
            tess.Tesselate(polysForDisplayList);

            if (CustomTexStuff != null && CustomTexStuff.IsSelfValid())
            {
                double[] txCoords = CustomTexStuff.GenerateTextureCoordinatesPlease(tess);
                RenderList.TexturedPolygonNew(tess, txCoords, CustomTexStuff.ImageID, (long)ID);
                return;
            }

            if (_surfaceTextureID != 0)
            {
                Texture tex = new Texture(_surfaceTextureID, Host);

                int texHandle = tex.GetID();

                // A texture ID the host can't resolve falls back to an untextured polygon rather
                // than leaving the face out.
                if (texHandle != 0)
                {
                    GeomD txCoords = new GeomD();

                    PointD p0 = originPoly.P0;
                    tex.CalculateCoords(tess, p0, Orientation, txCoords);

                    RenderList.TexturedPolygon(tess, txCoords.GetPoints(), texHandle, (long)ID);
                }
                else
                    RenderList.Polygon(tess, (long)ID);
            }
            else
                RenderList.Polygon(tess, (long)ID);

            AddFasciaAndSoffitToRenderList(originPoly);
        }

        /// <summary>
        /// Returns a two-item list, fascia polygons at index 0 and soffit polygons at index 1.
        /// soffitTexUps holds one texture up vector per soffit polygon, in the same order.
        /// </summary>
        public List<Polygons> GetFasciaAndSoffitPolygons(out PointDs soffitTexUps) 
        {
            Polygons fasciaPolys, soffitPolys;
            GetFasciaAndSoffitPolygons(out soffitTexUps, out fasciaPolys, out soffitPolys);
            return new List<Polygons>() { fasciaPolys, soffitPolys };
        }

        /// <summary>
        /// Walks the cached boundary lines; only Edge lines with a positive fascia thickness
        /// contribute. Each one gives a fascia quad hanging fascThknss straight down from the edge
        /// and, when its overhang is non-zero, a soffit polygon plus any eave-to-rake corner
        /// triangles. For example, an edge from (0,0,100) to (1000,0,100) with thickness 20 gives
        /// the fascia quad (0,0,100), (1000,0,100), (1000,0,80), (0,0,80).
        /// </summary>
        private void GetFasciaAndSoffitPolygons(out PointDs texUps, out Polygons fasciaPolys, out Polygons soffitPolys)
        {
            fasciaPolys = new Polygons();
            soffitPolys = new Polygons();
            texUps = new PointDs();

            var poly = Polygon3D();
            foreach (var line in PolygonAsRoofWireLines)
            {
                if (line.LineType != RoofWireLineType.Edge)
                    continue;

                double fascThknss = line.FasciaThickness;

                if (fascThknss <= 0.0)
                    continue;

                LineSeg lineSeg = line.GetLine3D();

                // fascia poly
                PointD fascP0 = lineSeg.P0.AddZ(-fascThknss);
                PointD fascP1 = lineSeg.P1.AddZ(-fascThknss);

                Polygon fascPoly = new Polygon(new List<PointD>() { lineSeg.P0, lineSeg.P1, fascP1, fascP0 });
                fasciaPolys.Add(fascPoly);
                
                Polygon soffitPoly;
                Polygons soffitPieces;
                PointDs soffitPiecesTexUps;
                PointD fascNormal;
                // Besides the soffit pieces, this returns fascNormal, which is set even when the
                // edge has no overhang and is used for the fascia winding below.
                GetSoffitGeometryForRenderList(line, poly, fascP0, fascP1, fascThknss, out soffitPoly, out soffitPieces, out soffitPiecesTexUps, out fascNormal);

                if (soffitPoly != null)
                {
                    // soffit normal is up (positive Z)
                    if (soffitPoly.GetSurfaceNormal().DotProduct(new PointD(0, 0, -1)) < 0)
                        soffitPoly.Reverse();
                    soffitPolys.Add(soffitPoly);
                    // The main soffit's up vector is pushed right after the polygon itself, and
                    // the corner pieces' vectors are appended together with the pieces. This keeps
                    // texUps index-aligned with soffitPolys, which AddFasciaAndSoffitToRenderList
                    // relies on.
                    texUps.Add(line.GetLine3D().GetVectorXY());

                    soffitPolys.AddRange(soffitPieces);
                    texUps.AddRange(soffitPiecesTexUps);
                }

                // fascia normal is away from the face roof plane polygon normal
                // otherwise, reverse the fascia poly winding so the poly normal opposes the face plane normal
                if (fascNormal.DotProduct(fascPoly.GetSurfaceNormal()) < 0)
                    fascPoly.Reverse();
            }
        }

        /// <summary>
        /// Recomputes fascia and soffit geometry from the current caches and adds each piece as a
        /// textured polygon. Pieces whose texture has no handle are left out.
        /// </summary>
        private void AddFasciaAndSoffitToRenderList(Polygon roofFacePoly)
        {
            PointDs texUps; Polygons fasciaPolys, soffitPolys;
            GetFasciaAndSoffitPolygons(out texUps, out fasciaPolys, out soffitPolys);

            // Every fascia piece uses +Z as its texture up vector, so the texture stays upright on
            // each vertical strip.
            foreach (var fascPoly in fasciaPolys)
            {
                // Fascia always faces right so the same texture up vector can be used for all fascia tex-coords
                AddTexturedPolyToRenderList(fascPoly, FASCIA_TEXTURE_ID, new PointD(0.0,0.0,1.0));
            }

            // Soffit polygon i takes up vector i, both lists being filled in step by
            // GetFasciaAndSoffitPolygons.
            for (int i = 0; i < soffitPolys.Count; i++)
            {
                var soffitPoly = soffitPolys[i];
                var texUp = texUps[i];
                AddTexturedPolyToRenderList(soffitPoly, SOFFIT_TEXTURE_ID, texUp);
            }
        }

        /// <summary>
        /// Builds the soffit under one boundary edge. Both edge ends are pushed along the vector
        /// from GetSoffitOffsetVector, scaled by the edge's overhang, and each end is moved to
        /// where that pushed line meets the neighbouring edge's pushed line. Those two corners and
        /// the fascia bottom corners form the soffit. fasciaNormal is always set to the opposite of
        /// the offset vector.
        /// </summary>
        private void GetSoffitGeometryForRenderList(RoofWireLine edge, Polygon roofFacePoly, PointD fasciaP0, PointD fasciaP1, double fasciaThickness, out Polygon soffitPoly, out Polygons triangles, out PointDs texUps, out PointD fasciaNormal)
        {
            soffitPoly = null;
            triangles = new Polygons();
            texUps = new PointDs();

            var line = edge.GetLine3D();
            var vectorAwayFromRoof = GetSoffitOffsetVector(roofFacePoly, line); // vector away from inside face poly
            fasciaNormal = -vectorAwayFromRoof;
            
            // With zero overhang soffitPoly stays null and no corner triangles are made, but
            // fasciaNormal is already set for the caller.
            if (SktMathExt.EQ0(edge.Overhang))
                return;

            var dynamicVectorAwayFromRoof = vectorAwayFromRoof * edge.Overhang;
            var origVec2D = line.GetVectorXY();

            // A sloped edge is not mitred against a flat neighbour; that corner is dropped to the
            // unmitred pushed end. The same corner gets a triangle from the flat edge's side
            // below.
            var neighborEdge0 = GetBestConnectedNeighborEdgeLine(edge, edge.Pt0Id);
            if (neighborEdge0 != null && !edge.IsFlat && neighborEdge0.IsFlat)
                neighborEdge0 = null; // skip this rake to flat conversion

            var soffitP0 = line.P0 + dynamicVectorAwayFromRoof;
            var soffitI0 = GetSoffitIntersectionPt(origVec2D, soffitP0, neighborEdge0);

            var neighborEdge1 = GetBestConnectedNeighborEdgeLine(edge, edge.Pt1Id);
            if (neighborEdge1 != null && !edge.IsFlat && neighborEdge1.IsFlat)
                neighborEdge1 = null; // skip this rake to flat conversion

            var soffitP1 = line.P1 + dynamicVectorAwayFromRoof;
            var soffitI1 = GetSoffitIntersectionPt(origVec2D, soffitP1, neighborEdge1);

            // Each corner takes the fascia-bottom height of its own end, so the soffit lies at the
            // bottom of the fascia.
            soffitI0 = soffitI0.SetZ(fasciaP0.Z);
            soffitI1 = soffitI1.SetZ(fasciaP1.Z);

            var edgeVec = edge.GetLine3D().GetVector();

            // A corner triangle is made only where a flat edge meets a sloped neighbour.
            // GetEaveRakeSoffitTriangle moves fasciaP0 through ref, so the soffit polygon built
            // below uses the shifted fascia end.
            if (neighborEdge0 != null && edge.IsFlat && !neighborEdge0.IsFlat)
            {
                PointD intPtAtFascia0;
                Polygon trident; 
                GetEaveRakeSoffitTriangle(ref fasciaP0, fasciaThickness, SOFFIT_TEXTURE_ID, soffitP0, ref soffitI0, out trident, out intPtAtFascia0);
                
                // triangle normal is pointing outside the normal vector of the soffit triangle i.e. the same direction as the vector of the edge, otherwise flip the polygon winding
                if (edgeVec.DotProduct(trident.GetSurfaceNormal()) > 0)
                    trident.Reverse();

                triangles.Add(trident);
                texUps.Add(intPtAtFascia0);
            }

            // The triangle at the other end must face the opposite way along the edge, hence the
            // reversed test compared with the first end.
            if (neighborEdge1 != null && edge.IsFlat && !neighborEdge1.IsFlat)
            {
                PointD intPtAtFascia1;
                Polygon trident;        
                GetEaveRakeSoffitTriangle(ref fasciaP1, fasciaThickness, SOFFIT_TEXTURE_ID, soffitP1, ref soffitI1, out trident, out intPtAtFascia1);
                
                // triangle normal is pointing outside the normal vector of the soffit triangle i.e. the opposite direction as the vector of the edge, otherwise flip the polygon winding
                if (edgeVec.DotProduct(trident.GetSurfaceNormal()) < 0)
                    trident.Reverse();

                triangles.Add(trident);
                texUps.Add(intPtAtFascia1);
            }

            // When both neighbours mitre to the same corner the soffit is a triangle. Otherwise it
            // is a quad in the order fascia end 1, fascia end 0, corner 0, corner 1, and the last
            // two are swapped when that order crosses itself.
            if (soffitI0 == soffitI1)
                soffitPoly = new Polygon(new List<PointD>() { fasciaP1, fasciaP0, soffitI0 });
            else
            {
                soffitPoly = new Polygon(new List<PointD>() { fasciaP1, fasciaP0, soffitI0, soffitI1 });

                if (soffitPoly.SelfIntersect())
                {
                    soffitPoly[2] = soffitI1;
                    soffitPoly[3] = soffitI0;
                }
            }
        }

        /// <summary>
        /// Shifts fasciaPoint by the XY offset from the pushed-out edge end to the mitred corner;
        /// for example, end (0,500) and corner (200,500) move the fascia point 200 in X. The
        /// triangle is the shifted fascia end, the corner at its incoming height, and the corner
        /// dropped to fascia thickness below the roof plane at that XY. texUp is the unit vector
        /// from the corner to the shifted fascia end.
        /// </summary>
        private void GetEaveRakeSoffitTriangle(ref PointD fasciaPoint, double fasciaThickness, int soffitTextureId, PointD p0SoffitOffsetPt, ref PointD p0intersectionPt, out Polygon triangle, out PointD texUp)
        {
            var fasciaSoffitVector = PointD.VectorXY(p0SoffitOffsetPt, p0intersectionPt);
            fasciaPoint += fasciaSoffitVector; // modify fascia point to match x,y of soffit intersection point 

            var soffitIntersectionZ = FacePlaneEq.GetZ(p0intersectionPt.X, p0intersectionPt.Y); // modify z-height of soffit intersection point to match plane of roof face
            var soffitPoint0 = p0intersectionPt.SetZ(soffitIntersectionZ - fasciaThickness);  // modify z-height of soffit intersection point to be below the height of the fascia/soffit corner

            // Create a triangle Polygon, consisting of three points:
            // the end of the fascia adjusted to form the fascia triangle,
            // the soffit intersection point,
            // the soffit intersection point lowered to the soffit triangle height.
            triangle = new Polygon(new List<PointD>() { fasciaPoint, p0intersectionPt, soffitPoint0 });
            texUp = (fasciaPoint - p0intersectionPt).Normalize();
        }

        /// <summary>
        /// Among Edge lines other than edge that touch ptID, it returns the first flat one at once,
        /// else the first sloped one. It returns null when there is none, or when the frame group
        /// has no RWF2. The order of GetLinesByPoint decides between equal candidates.
        /// </summary>
        private RoofWireLine GetBestConnectedNeighborEdgeLine(RoofWireLine edge, SktID ptID)
        {
            var rwfGroup = GetRoofWireFrameGroup();
            var rwf2 = rwfGroup?.RWF2;

            if (rwf2 == null)
                return null;

            RoofWireLine bestLine = null;

            foreach (var line in rwf2.GetLinesByPoint(ptID))
            {
                if (line == edge)
                    continue;

                if (line.LineType != RoofWireLineType.Edge)
                    continue;

                if (line.IsFlat)
                    return line;
                if (bestLine == null)
                    bestLine = line;
            }

            return bestLine;
        }

        /// <summary>
        /// Tessellates a single polygon and adds it with texture coordinates anchored at its first
        /// vertex. If the texture resolves to handle 0 the piece is skipped, not drawn plain.
        /// </summary>
        private void AddTexturedPolyToRenderList(Polygon poly, int textureId, PointD texUp)
        {
            TessInfo tess = new TessInfo();
            tess.Tesselate(poly);

            Texture soffitTexture = new Texture(textureId, Host);
            int texHandle = soffitTexture.GetID();

            if (texHandle != 0)
            {
                GeomD txCoords = new GeomD();
                PointD p0 = poly.P0;
                soffitTexture.CalculateCoords(tess, p0, texUp, txCoords);
                RenderList.TexturedPolygon(tess, txCoords.GetPoints(), texHandle, (long)ID);
            }
        }

        // If there is a connectedNeighborWireLine, grab its away-from-roof vector and use that
        // Otherwise, use its own soffit wall point
        private PointD GetSoffitIntersectionPt(PointD soffitWallVector, PointD soffitWallPt, RoofWireLine connectedNeighborWireLine)
        {
            if (connectedNeighborWireLine != null)
            {
                // The neighbour's pushed line is rebuilt from its first connected face: its P0 is
                // offset from that face by the neighbour's own overhang, and the line runs along
                // its XY vector. Without a connected face the pushed-out end of this edge is
                // returned unchanged.
                var face = connectedNeighborWireLine.GetConnectedFaces().FirstOrDefault();
                if (face != null)
                {
                    var neighborWireLine3D = connectedNeighborWireLine.GetLine3D();
                    var soffitP0_3 = GetSoffitOffsetVector(face.GetPoly(), neighborWireLine3D);
                    soffitP0_3 *= connectedNeighborWireLine.Overhang;
                    var soffitPoint2DOrigin = neighborWireLine3D.P0 + soffitP0_3;
                    var neighborSoffitWallVector = neighborWireLine3D.GetVectorXY();

                    return GetNeighborSoffitIntersectionPoint(soffitWallVector, soffitWallPt, neighborSoffitWallVector, soffitPoint2DOrigin);
                }
            }

            return soffitWallPt;
        }

        /// <summary>
        /// Parallel lines, with an XY cross product of zero, keep the original point. Otherwise
        /// both lines are made into segments of length 1524 from their points and vectors and
        /// intersected in XY. Only a crossing within those segments replaces the point, so a corner
        /// farther out falls back to the unmitred end.
        /// </summary>
        private PointD GetNeighborSoffitIntersectionPoint(PointD soffitWallVector, PointD soffitWallPt, PointD neighborSoffitWallVector, PointD neighborSoffitWallPt)
        {
            if (SktMathExt.EQ0(PointD.CrossProductXY(soffitWallVector, neighborSoffitWallVector)))
                return soffitWallPt;

            LineSeg neighborSoffitWall = new LineSeg(neighborSoffitWallPt, neighborSoffitWallVector, 1524.0);
            LineSeg soffitWall = new LineSeg(soffitWallPt, soffitWallVector, 1524.0);

            PointD soffitWallIntersectionPt;
            if (neighborSoffitWall.IntersectsXY(soffitWall, out soffitWallIntersectionPt))
                return soffitWallIntersectionPt;

            return soffitWallPt;
        }

        /// <summary>
        /// Rotates the edge's XY vector by 90 degrees and probes a point 127 from the edge midpoint
        /// along it. The vector is flipped when that probe is outside poly, so the result always
        /// points to the side where the probe lies inside the polygon. The soffit is thus offset
        /// into the face from the boundary edge, and fasciaNormal points out of it.
        /// </summary>
        private static PointD GetSoffitOffsetVector(Polygon poly, LineSeg line)
        {
            // Find out which direction is "away from roof" and make sure the vector is pointing that way.
            var midEdgePtXY = line.GetMidPoint();
            var edgeVectorXY = line.GetVectorXY();
            var awayFromRoofVector = edgeVectorXY.RotateXY90();
            var midWallPt = midEdgePtXY + awayFromRoofVector * 127.0;

            if (!poly.IsPtInside(midWallPt))
                awayFromRoofVector = -awayFromRoofVector;

            return awayFromRoofVector;
        }

        /// <summary>
        /// Read order must match Write field for field. Colour and texture fields exist only from
        /// file version ValbenixVersion1_4_0 on; older files keep the constructor defaults.
        /// No version list holds that name; it is taken as SketchVersion.Current (127), the
        /// newest file version the tree knows, which every file written now carries.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (Version >= (int)SketchVersion.Current)
            {
                // Colour and texture are read only when Version is at least SketchVersion.Current;
                // otherwise the constructor's untextured, colourless defaults stay.
                stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref _surfaceColor);
                stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _surfaceTextureID);
            }

            // Material must be read each time because of the null check and also there is no perfect default value to set it while initializing
            _renderMaterialFace = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_FACE);
            _renderMaterialFacia = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_FACIA);
            _renderMaterialSoffit = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SOFFIT);


            stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);

            PlaneEq planeEq = default(PlaneEq);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_PLANE_EQ, ref planeEq);
            _planeEq = planeEq;

            stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_ALGORITHM_START, ref _isAlgorithmStart);

            // Enum fields travel as ints; the cast back accepts any int without checking that it
            // names a defined value.
            int faceErrType = (int)FaceError;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FACE_ERROR, ref faceErrType);
            FaceError = (FaceErrorType)faceErrType;


            SktFaceID faceID = SktFaceID.None;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_ID, ref faceID);
            FaceID = faceID;

            // Read ts.
            int prim = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_PRIM, ref prim);
            PrimitiveType = (PrimTypeEnum)prim;

            int valbenixItemsAction = (int)ValbenixItemsAction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_THRESHOLD_STATE, ref valbenixItemsAction);
            ValbenixItemsAction = (RoofFaceValbenixItemsAction)valbenixItemsAction;

            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_VIEWED, ref _viewed);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, ref _markedReplace);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, ref _userMarkedReplace);

            string imageIds = string.Empty;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_IMAGE_IDS, ref imageIds);
            // Example: "a:True;b:False;" splits into "a:True", "b:False" and an empty tail. The
            // tail is skipped, a is marked viewed and b not viewed, and an entry with no colon is
            // added as not viewed.
            string[] imageSplits = imageIds.Split(new char[] { IMAGE_ID_DELIMITER });

            foreach (string str in imageSplits)
            {
                if (string.IsNullOrEmpty(str))
                    continue;

                string[] imagePair = str.Split(new char[] { IMAGE_KEY_VAL_DELIMITER });
                string imageId = imagePair[0];
                bool imageViewed = imagePair.Length > 1 && imagePair[1] == TRUE_STRING;
                // An entry with an empty ID, such as ":True", is dropped by ImageIdAddOrUpdate.
                ImageIdAddOrUpdate(imageId, imageViewed);
            }

            /////////////////////////////////////////
            // Call base class Read().
            /////////////////////////////////////////
            return base.Read(stream);
        }

        // Write object to file.
        public override void Write(OutStream stream)
        {
            /////////////////////////////////////////
            // Write this (RoofWireFace's) data.
            /////////////////////////////////////////

            stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _surfaceColor);
            // The texture ID is written unconditionally, but Read takes it only for version
            // ValbenixVersion1_4_0 and later.
            stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _surfaceTextureID);
            // Each material is written only when present, while Read asks for all three tags every
            // time.
            _renderMaterialFace?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_FACE);
            _renderMaterialFacia?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_FACIA);
            _renderMaterialSoffit?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SOFFIT);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_PLANE_EQ, _planeEq);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_ALGORITHM_START, _isAlgorithmStart);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FACE_ERROR, (int)FaceError);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_ID, FaceID);

            // Write ts.
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_PRIM, (int)PrimitiveType);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_THRESHOLD_STATE, (int)ValbenixItemsAction);

            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_VIEWED, _viewed);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, _markedReplace);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, _userMarkedReplace);

            // Pairs are written as id:True; or id:False; in dictionary enumeration order. The
            // string is empty when no image list was ever created.
            string imageIds = "";

            if (_imagesViewed != null)
            {
                StringBuilder builder = new StringBuilder();

                foreach (var pair in _imagesViewed)
                {
                    builder.Append(pair.Key).Append(IMAGE_KEY_VAL_DELIMITER).Append(pair.Value).Append(IMAGE_ID_DELIMITER);
                }

                imageIds = builder.ToString();
            }

            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_IMAGE_IDS, imageIds);

            /////////////////////////////////////////
            // Call base class Write().
            /////////////////////////////////////////
            base.Write(stream);
        }

        // Fixup ids. Called after undo/redo.
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // EdgeUsedForOrient is remapped here before the base remaps its own IDs.
            fixup.FixupID(ref EdgeUsedForOrient);
            base.FixupIDs(fixup);
        }

        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            // Copies geometry, appearance, face identity and replace marks. Fields not assigned
            // here, such as _viewed, _imagesViewed, LabelPos and EdgeUsedForOrient, keep this
            // object's values unless the base copy sets them, and the outline caches are not
            // cleared.
            var src = (RoofWireFace)srcObj;

            _planeEq = src._planeEq;
            Orientation = src.Orientation;
            _isAlgorithmStart = src._isAlgorithmStart;
            FaceError = src.FaceError;

            _surfaceColor = src._surfaceColor;
            _surfaceTextureID = src._surfaceTextureID;
            _renderMaterialFace = src._renderMaterialFace;
            _renderMaterialFacia = src._renderMaterialFacia;
            _renderMaterialSoffit = src._renderMaterialSoffit;
            FaceID = src.FaceID;
            PrimitiveType = src.PrimitiveType;

            _markedReplace = src._markedReplace;
            _userMarkedReplace = src._userMarkedReplace;

            return base.CopyFrom(srcObj, pFixup, pPath);
        }

        // Returns bounding cube of object.
        public override BoundingCube GetBoundingCube(DisplayParams dp = null)
        {
            // With a view given and the frame not in wire mode, the face contributes an empty cube
            // unless extended flag 4 is on and the view is neither 3D2D nor has extended flag 32.
            if (dp != null && !RoofWireFrame2.IsWireMode(this))
            { 
                if (!dp.view.IsExtDisplayFlagOn(4u) ||
                    dp.view.IsView3D2D || dp.view.IsExtDisplayFlagOn(32u))
                {
                    return BoundingCube.Empty;
                }
            }

            // Parent must be a RoofWireFrame or null here, because the direct cast throws for any
            // other type. A frame parent bounds the face by its polygon, and a null parent falls
            // back to the base bound.
            RoofWireFrame rwf = (RoofWireFrame)Parent;

            if (rwf != null)
                return rwf.GetPolygon(this).GetBoundingCube();

            return base.GetBoundingCube(dp);
        }

        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        public override bool HasMoveHotspot()
        {
            return true;
        }

        /// <summary>
        /// Only the two face errors shown give a tooltip, each with duration 5000; any other value,
        /// including None, returns false and leaves the arguments untouched.
        /// </summary>
        public override bool ShowToolTipOnHover(ref string toolTipTest, ref int duration)
        {
            if (FaceError == FaceErrorType.NonParrallelRidges)
            {
                toolTipTest = RC.GetStr("ROOF_WIRE_FACE_INVALID_NON_PARALLEL_RIDGES");
                duration = 5000;
                return true;
            }
            if (FaceError == FaceErrorType.MultiLinesBetweenFaces)
            {
                toolTipTest = RC.GetStr("ROOF_WIRE_FACE_INVALID_MULTI_SHARED_LINES");
                duration = 5000;
                return true;
            }
            return false;
        }

        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);

            // Slope, height and above/below come before the framing properties, which belong to
            // the whole frame group and are added only when that group exists.
            AddProperty(PropID.SlopeSingle, props);
            AddProperty(PropID.WireFaceHeight, props);
            AddProperty(PropID.FloorAbove, props);

            // Add roof framing properties.
            RoofWireFrameGroup rwfGroup = GetRoofWireFrameGroup();

            if (rwfGroup != null)
                rwfGroup.GetFramingProperties(props);
        }

        //Get individual property by id
        public override bool GetProperty(PropID id, Property prop)
        {
            switch (id)
            {
                // Metric slopes are shown in degrees, converted from the sketch-unit slope with a
                // step of 1. Imperial slopes are shown in sketch units with foot defaults and a
                // step of 127.
                case PropID.SlopeSingle:
                    if (GetIsMetric())
                    {
                        prop.PropType = PROP_TYPE.DECIMAL;
                        prop.SetRange(0.0, DimDefs.MaxRoofSlopeDegrees, 1.0);
                        // Get slope in sketch units and convert to degrees.
                        prop.Value = _planeEq.GetSlopeSKU();
                        prop.Value = SysCore.SlopeToDegree(((double)prop.Value));
                    }
                    else
                    {
                        prop.SetRange(0.0, DimDefs.MaxRoofSlope, 127.0);
                        prop.SetDefaultUnits(SktDimensionUnit.Foot, GetIsMetric());
                        prop.Value = _planeEq.GetSlopeSKU();
                    }

                    prop.LockState = IsPropertyLocked(id) ? LockOptions.Locked : LockOptions.Unlocked;
                    break;
                // Height is shown unsigned; its sign is exposed separately as FloorAbove, which
                // GetAbove decides with GE(0.0, 1.0).
                case PropID.WireFaceHeight:
                    prop.Value = Math.Abs(GetBaseHeight());
                    prop.SetRange(0.0, DimDefs.MaxFloorHeight, 127.0);
                    break;
                case PropID.FloorAbove:
                    prop.Value = GetAbove() ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW;
                    prop.AddOption(RELATION_TO_LEVEL.ABOVE, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                    prop.AddOption(RELATION_TO_LEVEL.BELOW, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                    break;
                case PropID.ShowLabel:
                    // A sub group in face-group mode mirrors the leader's ShowLabel read-only, and
                    // shows false when the leader can't be found. Every other face shows the base
                    // value, also read-only.
                    if (IsWireFaceGroupMode && IsSubGroup())
                    {
                        Property leaderlabelProp = new Property(id, GetIsMetric());
                        RoofWireFace leader = GetGroupLeader();
                        if (leader != null)
                        {
                            leader.GetProperty(id, leaderlabelProp);
                            prop.Value = leaderlabelProp.Value;
                        }
                        else
                        {
                            prop.Value = false;
                        }

                        prop.ReadOnly = true;
                        prop.UIName = RC.GetStr("SHOW_LABEL");
                    }
                    else
                    {
                        bool success = base.GetProperty(id, prop);
                        prop.ReadOnly = true;
                        return success;
                    }
                    break;
                case PropID.SubGroup:
                    Level level = GetLevel();

                    // Only a leader in face-group mode gets the option list: None, itself, then
                    // every other main group on the level. The second SktIDValue assignment
                    // overrides the first, so the selection shows this face. Sub groups and faces
                    // outside group mode use the base property.
                    if (level.IsWireFaceGroupMode && !IsSubGroup())
                    {
                        IHost host = Host; 
                        string displayName = host.TranslateGroupNameToDisplay(Name);

                        prop.AddOption(SktID.None, SktRC.StringNone); // Add "None" option. 
                        prop.SktIDValue = MainGroupID;
                        prop.AddOption(ID, displayName);
                        prop.SktIDValue = ID;
                        foreach (var faceGroup in level.GetAllWireFaceMainGroups())
                        {
                            if (!faceGroup.IsSubGroup() && faceGroup.ID != ID)
                            {
                                displayName = host.TranslateGroupNameToDisplay(faceGroup.Name);
                                prop.AddOption(faceGroup.ID, displayName);
                            }
                        }
                        return true;
                    }
                    return base.GetProperty(id, prop);
                case PropID.COLOR:
                    // A face with no colour of its own reports the HIGHLIGHT fill, which is not
                    // stored back.
                    if (_surfaceColor == SysCore.InvalidColor)
                    {
                        prop.Value = DrawProps.GetDrawProp(DrawingProps.HIGHLIGHT).FillColor;
                    }
                    else
                    {
                        prop.Value = _surfaceColor;
                    }
                    break;
                case PropID.TEXTUREID:
                    prop.Value = _surfaceTextureID;                    
                    break;

                case PropID.RenderMaterialWireFace:
                    prop.Value = _renderMaterialFace;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_WIRE_FACE;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;
                case PropID.RenderMaterialFacia:
                    prop.Value = _renderMaterialFacia;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_FACIA;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;
                case PropID.RenderMaterialSoffit:
                    prop.Value = _renderMaterialSoffit;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SOFFIT;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.RoofFramingCenters:
                case PropID.RoofFramingCommonRafter:
                case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingRidgeBeamCount:
                case PropID.RoofFramingHipRafter:
                case PropID.RoofFramingRafterHipCount:
                case PropID.RoofFramingCollarTie:
                case PropID.RoofFramingCollarTiePos:
                case PropID.RoofFramingSubFacia:
                case PropID.RoofFramingType:
                case PropID.RoofSheathing:
                case PropID.RoofFramingCustomCenters:
                    {
                        // Add roof framing properties.
                        RoofWireFrameGroup rwfGroup = GetRoofWireFrameGroup();
                    
                        // Without a frame group the framing property is left as it was, but the
                        // method still returns true.
                        if (rwfGroup != null)
                            rwfGroup.GetProperty(id, prop);
                        break;
                    }
                default:
                    return base.GetProperty(id, prop);
            }

            return true;
        }

        /// <summary>
        /// Public entry for RWF2 slope edits. The direct cast throws when the parent is not a
        /// RoofWireFrame, and the affected-faces list built here is discarded.
        /// </summary>
        public void SetSlopeRWF2Editing(double slopeVal)
        {
            SetSlopeRWF2Editing((RoofWireFrame)Parent, slopeVal, new RoofWireFaces());
        }

        /// <summary>
        /// Rebuilds the plane through the face's lowest point along Orientation, or its highest
        /// when Orientation is zero and no minimum exists. A zero slope gives a horizontal plane
        /// through that point. With neither point found nothing changes. _planeEq is assigned
        /// directly without ClearCache.
        /// </summary>
        private void SetSlopeRWF2Editing(RoofWireFrame rwf, double slopeVal, RoofWireFaces affectedFaces)
        {
            SktID ptId;
            int minPt, maxPt;
            // Indices from GetMinMaxPoints index into PointIDs, so the polygon must be built in
            // PointIDs order, as GetPolygon(PointIDs) is.
            rwf.GetPolygon(PointIDs).GetMinMaxPoints(_orientation, out minPt, out maxPt);
            if (minPt >= 0)
            {
                ptId = PointIDs[minPt];
            }
            else if (Orientation.IsZero() && maxPt >= 0)
            {
                ptId = PointIDs[maxPt];
            }
            else
            {
                return;
            }

            PointD lPoint;
            rwf.GetPoint(ptId, this, out lPoint);

            PlaneEq newPlane;
            if (!slopeVal.Equals(0.0))
            {
                newPlane = new PlaneEq(slopeVal / 1524.0, lPoint, Orientation);
            }
            else
            {
                newPlane = new PlaneEq(lPoint, new PointD(0, 0, 1));
            }

            _planeEq = newPlane;
            affectedFaces.Add(this);
        }

        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result result = new Result();
            switch (prop.ID)
            {
                case PropID.SubGroup:
                    SktID newMainGroupID = prop.SktIDValue;

                    // Picking a different main group: a leader in face-group mode first hands
                    // leadership to the largest other face, never itself. After the base reassigns
                    // this face, the group it has joined is reconciled the same way. Picking the
                    // current main group again separates this face into a sub group of its own.
                    if (MainGroupID != newMainGroupID)
                    {
                        bool transferred = false;

                        if (IsWireFaceGroupMode && !IsSubGroup())
                        {
                            TransferLeaderFace(this, ID, true);
                            transferred = true;
                        }

                        base.SetProperty(prop, ref updateFlags, dependentProps);

                        if (transferred)
                        {
                            TransferLeaderFace(GetGroup(), SktID.None, false);
                        }
                    }
                    else
                    {
                        SubGroup sg = new SubGroup(GetLevel());
                        SktIDs ids = new SktIDs(new SktID[0]);
                        ids.Add(ID);
                        sg.Separate(ids);
                    }
                    break;
                case PropID.FloorAbove:
                case PropID.SlopeSingle:
                case PropID.WireFaceHeight:
                    RoofWireFrame rwf = (RoofWireFrame)Parent;
                    if (rwf != null)
                    {
                        RoofWireFaces face = new RoofWireFaces(rwf.GetFaces());
                        RoofWireFaces affectedFaces = null;
                        // Base height is captured before any change, so the delta applied to
                        // hosted shapes below is the net change, whichever property moved it.
                        double baseHeightStart = GetBaseHeight();

                        if (prop.ID == PropID.SlopeSingle && face.Any())
                        {
                            affectedFaces = new RoofWireFaces();
                            double slopeVal = (double)prop.Value;

                            // The metric grid shows degrees, so the value is turned back into a
                            // slope before the plane is rebuilt.
                            if (GetIsMetric())
                                slopeVal = slopeVal.DegreesToSlope();

                            // RWF2 frames set only this face's plane. Older frames spread the
                            // slope to connected faces, clear their slope locks and lock this
                            // face's slope.
                            if (rwf is RoofWireFrame2)
                                SetSlopeRWF2Editing(rwf, slopeVal, affectedFaces);
                            else
                            {
                                face.SetSlope(rwf, this, slopeVal, affectedFaces, null);
                                affectedFaces.ClearPropertyLocks(PropID.SlopeSingle);
                                SetPropertyLocked(PropID.SlopeSingle, true);
                            }
                        }

                        if (prop.ID == PropID.WireFaceHeight)
                        {
                            // The new height keeps the current above/below side; changing sides
                            // goes through FloorAbove.
                            SetBaseHeight((double)prop.Value, GetAbove());
                            SetPropertyLocked(PropID.WireFaceHeight, true);
                        }

                        if (prop.ID == PropID.FloorAbove)
                        {
                            SetAbove((RELATION_TO_LEVEL)prop.Value == RELATION_TO_LEVEL.ABOVE);
                        }

                        updateFlags |= UpdateType.UpdateNow;
                        updateFlags |= UpdateType.REDRAW;

                        // Marking the frame dirty before the post-change call lets the frame
                        // rebuild the faces it was given.
                        rwf.Dirty = true;

                        if (rwf is RoofWireFrame2)
                            rwf.PostPropertyChangeRWF2Editing(face, affectedFaces, true, true, false);
                        else
                            rwf.PostPropertyChange(face, affectedFaces, true);

                        double baseHeightEnd = GetBaseHeight();
                        if (baseHeightStart != baseHeightEnd)
                        {
                            double delta = baseHeightEnd - baseHeightStart;
                            // Example: a base height going from 2400 to 2700 moves the shapes on
                            // this face by 300.
                            ShapeVisitor.UpdateHeights(this, delta);
                        }
                    }
                    break;
                case PropID.COLOR:
                    _surfaceColor = (int)prop.Value;
                    ClearRenderList();
                    break;
                case PropID.TEXTUREID:
                    _surfaceTextureID = (int)prop.Value;
                    // A texture replaces any colour, so the colour is reset to InvalidColor and
                    // the COLOR property falls back to the highlight fill.
                    _surfaceColor = SysCore.InvalidColor;
                    ClearRenderList();
                    break;

                case PropID.RenderMaterialWireFace:
                    _renderMaterialFace = (SktMaterialInfo)prop.Value;
                    RenderListClear(); // Can't consider material changing like color or texture because the mtl class needs to be fully implemented first
                    // The face material also drops the render lists of this face's ridge-cap
                    // lines.
                    MarkRidgeCapsDirty();
                    break;
                case PropID.RenderMaterialFacia:
                    _renderMaterialFacia = (SktMaterialInfo)prop.Value;
                    RenderListClear();
                    break;
                case PropID.RenderMaterialSoffit:
                    _renderMaterialSoffit = (SktMaterialInfo)prop.Value;
                    RenderListClear();
                    break;

                case PropID.ShowLabel:
                    if (IsWireFaceGroupMode && IsSubGroup())
                    {
                        RoofWireFace leader = GetGroupLeader();
                        // A sub group's label setting is forwarded to its leader; if the leader is
                        // gone the base handles it on this face.
                        result = leader != null ? leader.SetProperty(prop, ref updateFlags, dependentProps) : base.SetProperty(prop, ref updateFlags, dependentProps);
                    }
                    else
                    {
                        result = base.SetProperty(prop, ref updateFlags, dependentProps);
                    }
                    break;

                case PropID.RoofFramingCenters:
                case PropID.RoofFramingCommonRafter:
                case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingRidgeBeamCount:
                case PropID.RoofFramingHipRafter:
                case PropID.RoofFramingRafterHipCount:
                case PropID.RoofFramingCollarTie:
                case PropID.RoofFramingCollarTiePos:
                case PropID.RoofFramingSubFacia:
                case PropID.RoofFramingType:
                case PropID.RoofSheathing:
                case PropID.RoofFramingCustomCenters:
                    {
                        // Add roof framing properties.
                        RoofWireFrameGroup rwfGroup = GetRoofWireFrameGroup();
                        
                        if (rwfGroup != null)
                        {
                            result = rwfGroup.SetProperty(prop, ref updateFlags, dependentProps);

                            // A successful framing-type change comes back as a user warning so the
                            // caller reports that the change affects the whole roof.
                            if (prop.ID == PropID.RoofFramingType && result.Code == ResultCodes.RC_OK)
                            {
                                // Set warning so sketch knows to update the tree.
                                result.Code = ResultCodes.RC_USER_WARNING;
                                result.Desc = RS.ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF;
                            }
                        }
                        break;
                    }
                default:
                    result = base.SetProperty(prop, ref updateFlags, dependentProps);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Clears the render lists of ridge-cap lines along this face's edges so they are rebuilt.
        /// It does nothing when the parent is null, and the direct cast throws for a parent that is
        /// not a frame.
        /// </summary>
        public void MarkRidgeCapsDirty()
        {
            var rwf = (RoofWireFrame)Parent;

            if (rwf == null)
                return;

            foreach (var line in rwf.FindFaceEdges(this))
            {
                if (line.IsRidgeCapType())
                    line.ClearRenderList();
            }
        }

        /// <summary>
        /// Any lock change on this face clears the whole frame's cache, since locks take part in
        /// the frame's slope propagation.
        /// </summary>
        public override void OnPropertyLockChanged(PropID propID, bool locked)
        {
            var rwf = (RoofWireFrame)Parent;
            if (rwf != null)
                rwf.ClearCache();

            base.OnPropertyLockChanged(propID, locked);
        }

        //Gets hotspot(editHandle) that are associated with this shape.
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            if (dp == null || ehInfos == null)
                return false;

            if (dp.view.IsExtDisplayFlagOn(1048576u))
                return false;

            if (dp.view.Type == View.ViewType.Camera)
            {
                if (Parent != null && Parent.IsA(TypeID.RoofWireFrame2))
                {
                    if (!((RoofWireFrame2)Parent).GetEditHandleInfoHeightChange(dp, ehInfos))
                        return false;
                }
            }
            else if (IsWireFaceGroupMode)
            {
                RoofWireFace leader = GetGroupLeader();

                if (leader == null)
                    return false;

                // The handle point comes from the leader's label but the handle is registered on
                // this face, so every face of a group shows its handle at the same place.
                leader.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out var pt);
                EditHandleInfo info = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt);
                ehInfos.Add(info);
            }
            return true;
        }

        /// <summary>
        /// ehType and ehID are not checked; the result is always the label's move handle point, or
        /// Origin with false when there is no label.
        /// </summary>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            Lbl lbl = GetLabel();
            if (lbl == null)
            {
                pt = PointD.Origin;
                return false;
            }
            return lbl.GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt);
        }
        // Roof Wire Lines should be redirected here because they are controlled in PointIDs and so
        // this function handles all of the boundaries.
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (!Measurable.AllowMeasurements(this.Document, this))
                return false;

            // In 3D the base-height measurement is added ahead of the base measurements; in 2D
            // only the base ones are added.
            if (is3D)
            {
                GetBaseHeightMeasurements(mmts, sets, is3D);
            }

            return base.GetMeasurements(mmts, sets, is3D);
        }

        public bool GetBaseHeightMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (!is3D)
                return false;

            mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_HEIGHT_OFFSET, true, this.Document));
            return true;
        }

        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;

            
            // For measurement ID 29 the segment runs vertically from the level's floor elevation
            // up to the face's lowest point along Orientation. Any other ID goes to the base.
            if (mmt.GetID() == 29u)
            {
                if (!Parent.IsA(TypeID.RoofWireFrame))
                {
                    return false;
                }

                RoofWireFrame roof = (RoofWireFrame)Parent;
                
                Polygon poly = roof.GetPolygon(PointIDs);
                if (!GetMinPointAlongOrientation(roof, out pt1, poly))
                {
                    return false;
                }

                Level level = roof.GetLevel();
                pt0 = pt1.SetZ(level.FloorElev);
                return true;
            }

            return base.GetLinearMeasurement(mmt, out pt0, out pt1);
        }

        public List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(DisplayParams dp)
        {
            return GetLevel().GetInspectionDrawCache(this.ID);
        }

        /// <summary>
        /// Only in wire mode together with face-group mode: the face outline is filled at alpha 127
        /// with z-order 2 when the highlight draw props apply.
        /// </summary>
        public void PlanDisplayOnlyFillTransparent(DisplayParams dp)
        {
            if (!(RoofWireFrame2.IsWireMode(this) && IsWireFaceGroupMode))
                return;

            RenderFillType rft;
            if (StandardSetDrawProps(dp, (int)DrawingProps.HIGHLIGHT, out rft))
            {
                dp.engine.SetZOrder(2);
                dp.engine.SetFillAlpha(127);
                dp.engine.Polygon(GetPoly(), RenderFillType.RFT_FILL);
            }
        }

        /// <summary>
        /// Pen and fill colours are saved and restored around the label draw so later drawing keeps
        /// the caller's colours.
        /// </summary>
        public void DisplayGroupLabel(DisplayParams dp)
        {
            Lbl lbl = GetLabel();
            if (lbl == null)
                return;

            int initPenColor = dp.engine.GetPenColor();
            int initFillColor = dp.engine.GetFillColor();

            lbl.PlanDisplay(dp);

            dp.engine.SetFillColor(initFillColor);
            dp.engine.SetPenColor(initPenColor);
        }

        /// <summary>
        /// Reads PIAdditionalData as key=value pairs separated by ';' and returns the value of the
        /// first pair whose key contains "Material". For example, "Type=A;RoofMaterial=B" gives
        /// "B". A pair such as "x=y=z" yields "y", and no match gives "".
        /// </summary>
        public string GetMaterialType()
        {
            if (string.IsNullOrEmpty(PIAdditionalData))
                return "";

            string type = ""; // default is unknown

            string[] splits = PIAdditionalData.Split(new char[] { ';' });
            foreach (string split in splits)
            {
                string[] pair = split.Split(new char[] { '=' });
                if (pair.Length >= 2 && pair[0].Contains("Material"))
                {
                    return pair[1];
                }
            }

            return type;
        }

        public bool IsSlopeLocked(RoofWireFrame rwf)
        {
            List<RoofWireFace> connectingFaces;
            SktID lockedFaceId;
            return IsSlopeLocked(rwf, out connectingFaces, out lockedFaceId);
        }

        /// <summary>
        /// Tests whether pt lies on the face label. In a camera view this is a radius test around
        /// the 3D label point. In a plan view it tests the text rectangle at LabelPos. faceID is
        /// set only on a hit, and the result is true when it ends up valid.
        /// </summary>
        public bool IsPtInFaceLabel(DisplayParams dp, PointD pt, out SktFaceID faceID)
        {
            faceID = SktFaceID.None;
            if (dp == null)
                return false;

            if (dp.view.Type == View.ViewType.Camera)
            {
                PointD labelPt;
                double dist;

                GetFaceLabelInfo(out labelPt, out dist);

                // Example: a face whose plan bounding box has a 10000 diagonal accepts points
                // within 2000 of the label point.
                if (labelPt.Distance(pt) < dist)
                {
                    faceID = FaceID;
                    return true;
                }
            }
            else
            {
                double textHeight, textWidth = 0;

                string name = FaceID.ToFaceName();
                dp.engine.GetTextSize(name, out textWidth, out textHeight);

                // Text size comes back in pixels; dividing by pixels per inch and multiplying by
                // 127 gives sketch units, so 96 px at 96 ppi becomes 127.
                textWidth = textWidth / dp.view.PixelsPerInchX * 127.0;
                textHeight = textHeight / dp.view.PixelsPerInchY * 127.0;

                // The rectangle extends left from LabelPos by the text width and up from it by the
                // text height.
                Rect labelRect = new Rect(LabelPos.X - textWidth, LabelPos.Y, textWidth, textHeight);

                if (labelRect.PointIn(pt))
                    faceID = FaceID;
            }

            return IDMethods.IsValid(faceID);
        }

        public void GetFaceLabelInfo(out PointD labelPt, out double dist)
        {
            Polygon poly = GetPoly();

            FindLabelPosition findPos = new FindLabelPosition();
            labelPt = findPos.Find(poly, 0.5);

            // The label point is lifted onto the raw _planeEq, not the flat fallback of
            // FacePlaneEq.
            labelPt = labelPt.ProjectZToPlane(ref _planeEq);

            BoundingCube bc = poly.GetBoundingCube();
            double diag = bc.DiagonalLength;
            dist = diag * 0.2;   // figure out buffer as a percentage of the wirelabel       
        }

        /// <summary>
        /// Determines if this face's slope is set.
        /// If another RoofWireFace connected with this one has a locked slope,
        /// it's marked as locked
        /// </summary>
        /// <param name="rwf"></param>
        /// <param name="connectingFaces"></param>
        /// <param name="lockedFaceID"></param>
        /// <returns></returns>
        public bool IsSlopeLocked(RoofWireFrame rwf, out List<RoofWireFace> connectingFaces, out SktID lockedFaceID)
        {
            lockedFaceID = SktID.None;
            connectingFaces = new List<RoofWireFace>();
            if (rwf == null)
                return false;

            RoofWireFaces face = new RoofWireFaces(rwf.GetFaces());

            if (face.Any())
            {
                face.GetConnectingFaces(rwf, this, connectingFaces, null, false);
                // This face is added after the faces connected to it, so a locked neighbour is
                // reported in preference to this face's own lock.
                connectingFaces.Add(this);

                foreach (var connectFace in connectingFaces)
                {
                    if (connectFace.IsPropertyLocked(PropID.SlopeSingle))
                    {
                        lockedFaceID = connectFace.ID;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Assigning SurfaceColor directly does not clear the render list, unlike setting the COLOR
        /// property.
        /// </summary>
        public int SurfaceColor
        {
            get { return _surfaceColor; }
            set { _surfaceColor = value; }
        }
        /// <summary>
        /// Direct assignment neither clears the render list nor resets the colour, unlike setting
        /// the TEXTUREID property.
        /// </summary>
        public int SurfaceTextureID
        {
            get
            {
                return _surfaceTextureID;
            }
            set
            {
                _surfaceTextureID = value;
            }
        }

        public bool IsAlgorithmStartFace
        {
            get
            {
                return _isAlgorithmStart;
            }
            set
            {
                _isAlgorithmStart = value;
            }
        }

        /// <summary>
        /// Face-group mode in a wire-mode frame uses its own list. Otherwise group identity
        /// properties are hidden, the face's geometry and appearance properties are shown, and the
        /// rest is left to the base.
        /// </summary>
        public override bool IsValidProperty(Property prop)
        {
            if (IsWireFaceGroupMode && RoofWireFrame2.IsWireMode(this))
                return IsValidPropertyInWireFaceGroupMode(prop);

            if (prop == null)
                return false;


            switch (prop.ID)
            {
                case PropID.FloorAbove:
                case PropID.COLOR:
                case PropID.TEXTUREID:
                case PropID.SlopeSingle:
                case PropID.WireFaceHeight:
                case PropID.RenderMaterialFacia:
                case PropID.RenderMaterialSoffit:
                case PropID.RenderMaterialWireFace:
                    return true;
                case PropID.SubGroup:
                case PropID.Name:
                case PropID.GroupCode:
                case PropID.ShowLabel:
                    return false;
                default:
                    return base.IsValidProperty(prop);
            }
        }

        /// <summary>
        /// In face-group mode a face also exposes grouping, naming and label properties and every
        /// framing property, which the frame group answers.
        /// </summary>
        private bool IsValidPropertyInWireFaceGroupMode(Property prop)
        {
            if (prop == null)
                return false;

            switch (prop.ID)
            {
                case PropID.SubGroup:
                case PropID.FloorAbove:
                case PropID.Name:
                case PropID.GroupCode:
                case PropID.ShowLabel:
                case PropID.COLOR:
                case PropID.TEXTUREID:
                case PropID.SlopeSingle:
                case PropID.WireFaceHeight:
                case PropID.RoofFramingCenters:
                case PropID.RoofFramingCommonRafter:
                case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingRidgeBeamCount:
                case PropID.RoofFramingHipRafter:
                case PropID.RoofFramingRafterHipCount:
                case PropID.RoofFramingCollarTie:
                case PropID.RoofFramingCollarTiePos:
                case PropID.RoofFramingSubFacia:
                case PropID.RoofFramingType:
                case PropID.RoofSheathing:
                case PropID.RoofFramingCustomCenters:
                    return true;
                default:
                    return base.IsValidProperty(prop);
            }
        }

        public PointD LabelPos
        {
            get; set;
        }

        /// <summary>
        /// Identifier that ties sectors, test squares, wire lines and damage annotations to this
        /// face, and the prefix of its face-specific variable names.
        /// </summary>
        public SktFaceID FaceID { get; set; }

        public string GetFaceName()
        {
            return IDMethods.ToFaceName(FaceID);
        }

        /// <summary>
        /// In face-group mode a leader has no main group (null) and a sub group's main group is its
        /// leader. Outside that mode the base decides.
        /// </summary>
        public override Group GetMainGroup()
        {
            if (!IsWireFaceGroupMode)
                return base.GetMainGroup();

            if (!IsSubGroup())
                return null;

            return GetGroupLeader();
        }

        /// <summary>
        /// Only a leader adds sub groups: every face on the level whose MainGroupID is this face's
        /// ID.
        /// </summary>
        public override void GetSubGroups(Groups subs)
        {
            if (!IsSubGroup())
            {
                IEnumerable<RoofWireFace> wireFaces = GetAllWireFacesInFaceGroup();
                subs.AddRange(wireFaces);
            }
        }

        /// <summary>
        /// Goes through the leader, so any member of a group enumerates the same faces, with the
        /// leader yielded last when requested. The enumeration is lazy and empty when the leader
        /// can't be found.
        /// </summary>
        public IEnumerable<RoofWireFace> GetAllWireFacesInFaceGroup(bool includeLeader)
        {
            RoofWireFace leader = GetGroupLeader();

            if (leader == null)
                yield break;

            foreach (var face in leader.GetAllWireFacesInFaceGroup())
            {
                yield return face;
            }

            if (includeLeader)
                yield return leader;
        }

        /// <summary>
        /// Lazy scan of every roof wire face on the level; each enumeration rescans, so callers
        /// that loop more than once wrap the result in a RoofWireFaces.
        /// </summary>
        private IEnumerable<RoofWireFace> GetAllWireFacesInFaceGroup()
        {
            var allFaces = GetLevel().GetAllRoofWireFaces();

            foreach (var face in allFaces)
            {
                if (face.MainGroupID == ID)
                    yield return face;
            }
        }

        public RoofWireFace GetFaceByIDInFaceGroup(SktFaceID faceID)
        {
            foreach (var face in new RoofWireFaces(GetAllWireFacesInFaceGroup(true)))
            {
                if (face.FaceID == faceID)
                    return face;
            }
            return null;
        }

        public RoofWireLines FilterOutWireLinesNotInFaceGroup(RoofWireLines lines)
        {
            RoofWireLines filteredLines = new RoofWireLines();

            if (lines == null)
                return filteredLines;

            RoofWireFaces faces = new RoofWireFaces(GetAllWireFacesInFaceGroup(true));
            foreach (var line in lines)
            {
                if (DoesWireLineBelongToThisFaceGroup(faces, line))
                    filteredLines.Add(line);
            }

            return filteredLines;
        }

        /// <summary>
        /// A line belongs to the group when its parent face ID equals the FaceID of any face in the
        /// given set; null arguments give false.
        /// </summary>
        private bool DoesWireLineBelongToThisFaceGroup(RoofWireFaces faces, RoofWireLine line)
        {
            if (faces == null || line == null)
                return false;

            SktFaceID wireLineFaceID = line.GetParentFaceID();
            foreach (var face in faces)
            {
                if (face.FaceID == wireLineFaceID)
                    return true;
            }
            return false;
        }

        public RoofWireLines GetAllWireLinesInFaceGroup()
        {
            RoofWireFaces faces = new RoofWireFaces(GetAllWireFacesInFaceGroup(true));
            return GetAllWireLinesInFaceGroup(faces);
        }

        private RoofWireLines GetAllWireLinesInFaceGroup(RoofWireFaces faces)
        {
            RoofWireLines lines = new RoofWireLines();

            if (faces == null || faces.Count == 0) // Need it to be = 0 not just.any() because facegroup with 1 face is possible
                return lines;

            var allLines = GetLevel().GetAllWireLines();

            foreach (RoofWireLine line in allLines)
            {
                if (DoesWireLineBelongToThisFaceGroup(faces, line))
                    lines.Add(line);
            }

            return lines;

        }

        /// <summary>
        /// A face that is not a sub group is its own leader. A sub group looks its leader up by
        /// MainGroupID, giving null when that object is missing or not a RoofWireFace.
        /// </summary>
        private RoofWireFace GetGroupLeader()
        {
            if (!IsSubGroup())
                return this;

            return this.GetByID<RoofWireFace>(MainGroupID);
        }

        public SktID GetGroupLeaderID()
        {
            RoofWireFace leader = GetGroupLeader();

           return leader == null ? SktID.None : leader.ID;
        }

        /// <summary>
        /// Outside face-group mode the group is the frame's parent, when that is a Group.
        /// </summary>
        public override Group GetGroup()
        {
            if (IsWireFaceGroupMode)
                return base.GetGroup();

            return Parent?.Parent as Group;
        }
        // Virtual
        // Returns subgroups or other objects that are dimensioned off of the face..
        public override void GetAllDimensioned(Dimensioneds dimObjs)
        {
            base.GetAllDimensioned(dimObjs);

            Groups subGrps = new Groups();
            Dimensioneds subDims = new Dimensioneds();

            if (!IsSubGroup())
            {
                // GetSubGroups will only return wire face subgroups when in facegroup mode.
                GetSubGroups(subGrps);
                dimObjs.AddRange(subGrps);
                foreach (Group grp in subGrps)
                {
                    // Get groups dimensioned to this group.
                    subDims.Clear();
                    grp.GetAllDimensioned(subDims);
                    dimObjs.AddRange(subDims);
                }
            }

            foreach (var sector in GetLevel().GetSectors())
            {
                if (sector.ContainGroupID == ID)
                    if(!dimObjs.Contains(sector))
                        dimObjs.Add(sector);
            }

            foreach (var shape in ShapeIterator.GetShapesOnSurface(this))
                dimObjs.Add(shape);

            var refLines = GetLevel().AllRecursive<RefLine>();
            foreach (var refLine in refLines)
            {
                if (refLine.GetGroup() == this)
                    dimObjs.Add(refLine);
            }

        }

        // Evaluates a custom variable. Returns true if evaluated.    
        // variable format is <face id><variable>.<objectName> (e.g. F1SFA)
        // If an object is reused, eval must return modified values.
        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            if (IsWireFaceGroupMode)
                return GetVariableInWireFaceGroupMode(variable, out value, item, includeNonLineItemVariables);

            value = 0;
            string computedVariable = variable;
            UnformatVarName(ref computedVariable); // in case user has $F1SF or (F1SF)
            string computedVariableUpper = computedVariable.ToUpper();

            // Get information for roof wire face SF variable.
            if (computedVariableUpper.Equals("SF") || computedVariableUpper.Equals("SQ"))
            {
                // Example: 464515200 squared units gives 200 square feet, plus any waste from
                // CalculateWaste; SQ then scales that total by 0.01, so 2.0 without waste.
                value = GetAreaSku() / 2322576.0;  // convert to sf
                
                // add an area to cover the wastage of material if that's what they are interested in
                value += CalculateWaste(value, item);

                if (computedVariableUpper.Equals("SQ"))
                    value *= 0.01; // 100 square feet per square

                return true;
            }

            if (computedVariableUpper.Equals("M2"))
            {
                value = GetAreaSku() / 25000000.0;  // convert to m2
                return true;
            }

            if (computedVariableUpper.Equals("EA"))
            {
                value = 1;
                return true;
            }

            // LL answers with the 3D length of the first cornice-strip boundary line only, divided
            // by 5000 for metric and 1524 otherwise. With no such line the name falls through to
            // the later checks and ends false.
            if (computedVariableUpper.Equals("LL"))
            {
                // Get information for roof wire face lower cornice strip lineal feet variable.

                var wireLines = PolygonAsRoofWireLines;

                foreach (var wireLine in wireLines)
                {
                    if (wireLine != null && wireLine.SubTypeCorniceStrip)
                    {
                        double length = wireLine.GetLine3D().GetLength();
                        bool isMetric = GetIsMetric();

                        value = length/(isMetric ? 5000.0 : 1524.0);

                        return true;
                    }
                }
            }

            if (computedVariableUpper.Equals("IWS") || computedVariableUpper.Equals("ULAY"))
                return GetUnderlayVariable(computedVariableUpper, out value);

            // Slope and raw height are answered only when non-line-item variables are requested.
            if (includeNonLineItemVariables)
            {
                // Get information for roof wire face slope variable.
                if (computedVariableUpper.Equals("SLP"))
                {
                    // Slope comes from FacePlaneEq, so an unset slope reports the flat fallback
                    // plane.
                    value = FacePlaneEq.GetSlopeInches();
                    return true;
                }

                // Get information for roof wire face raw height variable.
                if (computedVariableUpper.Equals("RH"))
                {
                    double height = GetBaseHeight();
                    Dimensioned.LinearUnits(height, GetIsMetric(), string.Empty);
                    return true;
                }
            }
            return false;
        }

        private bool GetVariableInWireFaceGroupMode(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            value = 0;
            string computedVariable = variable;
            Result unformatResult = UnformatVarName(ref computedVariable); // in case user has $F1SF or (F1SF)
            string computedVariableUpper = computedVariable.ToUpper();

            if (computedVariableUpper.Equals("SF") || computedVariableUpper.Equals("SQ") || computedVariableUpper.Equals("M2"))
            {
                // When in subgroup mode, only return the area of the respective face. Return all the wire faces in the subgroup otherwise.
                IEnumerable<RoofWireFace> faceCollection;

                // The group sum is used only when UnformatVarName reports
                // BUSINESS_VARIABLE_UNFORMATTED, the face is a leader and neither grid flag is
                // set. In every other case only this face's area counts.
                if ((int)unformatResult.Code == (int)ResultCodes.BUSINESS_VARIABLE_UNFORMATTED &&
                    !IsSubGroup() && !HideSubgroupVariablesInPropertyGrid && !ShowVariableSummationsInPropertyGrid)
                {
                    faceCollection = GetAllWireFacesInFaceGroup(true);
                }
                else
                {
                    faceCollection = new RoofWireFaces() { this };
                }

                // One divisor serves every face: 25000000 for M2, otherwise 2322576. SQ is applied
                // once to the total, so faces of 100 and 50 square feet give SF 150 and SQ 1.5
                // without waste.
                double metricConversion = computedVariableUpper.Equals("M2") ? 25000000.0 : 2322576.0;
                foreach (var face in faceCollection)
                {
                    double area = face.GetAreaSku() / metricConversion;  // convert to sf

                    // add an area to cover the wastage of material if that's what they are interested in
                    area += face.CalculateWaste(area, item);
                    value += area;
                }

                if (computedVariableUpper.Equals("SQ"))
                    value *= 0.01; // 100 square feet per square

                return true;
            }
            
            if (computedVariableUpper.Equals("P") || computedVariableUpper.Equals("EAVE") || computedVariableUpper.Equals("RAKE")
                || computedVariableUpper.Equals("R") || computedVariableUpper.Equals("HIP") || computedVariableUpper.Equals("VAL")
                || computedVariableUpper.Equals("FLASH") || computedVariableUpper.Equals("STEPFLASH")
                || (IsOn(Spec.UsbrimeRelRoofTransitionVars) && (computedVariableUpper.Equals("TRID") || computedVariableUpper.Equals("TVAL"))))
            {
                // Line totals are answered only by a leader, by summing each group line's answer
                // to the unmodified variable name. The result is true when any line recognised it;
                // a sub group falls through to the face-prefixed checks.
                if (!IsSubGroup())
                {
                    RoofWireLines lines = GetAllWireLinesInFaceGroup();
                    double value2 = 0;
                    bool isValidVariable = false;

                    foreach (var line in lines)
                    {
                        double val;
                        isValidVariable |= line.GetVariable(variable, out val, item, includeNonLineItemVariables);
                        value2 += val;
                    }
                    
                    value = value2;
                    return isValidVariable;
                }
            }

            SktFaceID faceIDFromVariable;
            string faceRelatedVariable;
            // A face-prefixed name is split by StdRoof2.GetFaceIDFromVar into a face ID and the
            // remaining variable, which is answered for the matching group face.
            if (StdRoof2.GetFaceIDFromVar(computedVariable, out faceIDFromVariable, out faceRelatedVariable))
            {
                if (faceRelatedVariable.Equals("SF") || faceRelatedVariable.Equals("SQ") || faceRelatedVariable.Equals("M2"))
                {
                    var allFaces = GetAllWireFacesInFaceGroup(true);

                    double metricConversion = faceRelatedVariable.Equals("M2") ? 25000000.0 : 2322576.0;
                    bool needsSQConversion = faceRelatedVariable.Equals("SQ");

                    foreach (var face in allFaces)
                    {
                        if (face.FaceID == faceIDFromVariable)
                        {
                            // Waste is added before the SQ scaling, the same order the ungrouped
                            // path uses.
                            value = face.GetAreaSku() / metricConversion;  // convert to sf/m2

                            // add an area to cover the wastage of material if that's what they are interested in
                            value += face.CalculateWaste(value, item);

                            if (needsSQConversion)
                                value *= 0.01; // 100 square feet per square

                            return true;
                        }
                    }
                }
                else if (faceRelatedVariable.Equals("IWS") || faceRelatedVariable.Equals("ULAY"))
                {
                    foreach (RoofWireFace face in GetAllWireFacesInFaceGroup(true))
                    {
                        if (face.FaceID == faceIDFromVariable)
                            return face.GetUnderlayVariable(faceRelatedVariable, out value);
                    }
                }
                else if (includeNonLineItemVariables)
                {
                    if (faceRelatedVariable.Equals("SLP"))
                    {
                        value = FacePlaneEq.GetSlopeInches();
                        return true;
                    }

                    if (faceRelatedVariable.Equals("RH"))
                    {
                        double height = GetBaseHeight();
                        Dimensioned.LinearUnits(height, GetIsMetric(), string.Empty);
                        return true;
                    }
                }
            }

            // Line variables in the form <line code>.<variable>
            if (computedVariable.Length >= 4 && computedVariable.StartsWith("L"))
            {
                string[] parts = variable.Split(new char[] { '.' });
                if (parts.Length == 2)
                {
                    string lineVariable = parts[1];
                    if (lineVariable.Equals("P") || lineVariable.Equals("R") || lineVariable.Equals("HIP") || lineVariable.Equals("VAL")
                        || lineVariable.Equals("EAVE") || lineVariable.Equals("RAKE") || lineVariable.Equals("FLASH") || lineVariable.Equals("STEPFLASH"))
                    {
                        foreach (var line in GetAllWireLinesInFaceGroup())
                        {
                            if (string.Compare(line.Code, parts[0], StringComparison.CurrentCultureIgnoreCase) == 0)
                                return line.GetVariable(lineVariable, out value, null, includeNonLineItemVariables);
                        }
                    }
                }
            }

            // Any remaining dotted name is offered to every object dimensioned off this face, and
            // the first object that evaluates it wins.
            if (variable != null && variable.IndexOf('.') >= 0) // name is "face.object" or group.object
            {
                Dimensioneds dims = new Dimensioneds();
                GetAllDimensioned(dims);

                foreach (Dimensioned dp in dims)
                {
                    if (dp.GetVariable(variable, out value, item, includeNonLineItemVariables))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Areas from the frame's RoofUnderlay are divided by the square of the length base, 5000
        /// squared for metric and 1524 squared otherwise; 1524 squared is 2322576, the SF divisor.
        /// Without an underlay, or when it reports failure, ULAY falls back to the whole face area
        /// and IWS stays 0. The method returns true for any name, with 0 for one other than IWS or
        /// ULAY.
        /// </summary>
        private bool GetUnderlayVariable(string variable, out double value)
        {
            value = 0;

            double lengthConvBase = GetIsMetric() ? 5000.0 : 1524.0;
            double areaConvBase = lengthConvBase*lengthConvBase; 

            double iws = 0.0;   // Ice and Watershield - IWS
            double underlayment = 0.0;  // - ULAY
            double area = GetAreaSku();

            RoofUnderlay ul = (Parent as RoofWireFrame)?._roofUnderlay;

            bool success = false;
            if (ul != null)
            {
                success = ul.GetFaceVarInfo(this, area,  out iws, out underlayment);
                iws /= areaConvBase;
                underlayment /= areaConvBase;
            }

            if (!success)
                underlayment = area / areaConvBase;

            if (variable.Equals("IWS"))
                value = iws;
            else if (variable.Equals("ULAY"))
                value = underlayment;

            return true;
        }

        /// <summary>
        /// Forwards the ice-and-water-shield parameters for this face to the frame's underlay;
        /// nothing happens when the parent is not a frame or has no underlay.
        /// </summary>
        public void ApplyIWSParams(RoofUnderlay.FaceParams faceParams, double rollWidthA, double rollWidthB,
                                            double eaveCourseLap, double flashingRollWidth, double flashingVerticalCoverage, double rakeRollWidth)
        {
            RoofWireFrame rwf = Parent as RoofWireFrame;
            RoofUnderlay ul = rwf?._roofUnderlay;

            if (ul != null)
                ul.SetFaceParams(rwf, ID, faceParams, rollWidthA, rollWidthB, eaveCourseLap, flashingRollWidth, flashingVerticalCoverage, rakeRollWidth);
        }

        private double _areaSkuCache = 0;

        // Returns the area of the 3D face in sketch units squared.
        private double GetAreaSku()
        {
            var rwf = Parent as RoofWireFrame;
            if (rwf == null)
                return 0;

            Polygon polyOrig = rwf.GetPolygon(PointIDs);
            if (polyOrig.Count < 3)
                return 0;

            List<Polygon> psOutside = new List<Polygon>();
            List<Polygon> psInside;

            Polygons holePolys = new Polygons();
            GetHolePolys(holePolys);

            if (holePolys.Count == 0)
            {
                psInside = new List<Polygon>() { polyOrig };
            }
            else
            {
                //this acts to extract the subtraction of polygons into a distinct output list of polys
                List<Polygon> psInput = new List<Polygon>() { polyOrig };
                // Example on a flat face: a 10000 by 10000 outline with one 2000 by 2000 hole
                // gives 100000000 minus 4000000, 96000000.
                psInside = PolygonsEpsilon.AminusBXY(psInput, holePolys, psOutside, 1e-06);
            }

            // Calculate the total outside area
            double outsideArea = 0;
            for (int i = 0; i < psOutside.Count; i++)
            {
                var hole = psOutside[i];
                hole.ProjectZToPlane(_planeEq);
                outsideArea += Math.Abs(hole.Area(_planeEq));
            }

            double totalInsideArea = 0;
            for (int i = 0; i < psInside.Count; i++)
            {
                var hole = psInside[i];
                hole.ProjectZToPlane(_planeEq);
                totalInsideArea += Math.Abs(hole.Area(_planeEq));
            }

            double insideArea = totalInsideArea - outsideArea;

            _areaSkuCache = insideArea;

            // This flag is checked/used in plan mode but it shouldn't be. We get rid of it here to 
            // force the plan mode to recompute but it's not ideal.
            ModifiedPointsFlag = false;

            return _areaSkuCache;
        }

        /// <summary>
        /// Hole polygons come from hole sectors assigned to this face, hole shapes on its surface
        /// and RoofWireHole children. Only the last kind is lifted onto the face plane here; the
        /// others are added as their owners give them.
        /// </summary>
        public void GetHolePolys(Polygons polys)
        {
            foreach (Sector sect in GetLevel().GetSectors())
            {
                if (sect.Hole && sect.ContainWireFace == FaceID)
                    polys.Add(sect.InteriorPolygon);
            }

            foreach (var shape in ShapeIterator.GetShapesOnSurface(this))
            {
                if (shape.Hole)
                    polys.Add(shape.GetPolygon());
            }

            var rwf = Parent as RoofWireFrame;
            if (rwf == null)
                return;

            foreach (var holeObj in this.ChildrenOfType<RoofWireHole>())
            {
                var poly = rwf.GetPolygon(holeObj.PointIDs);
                poly.ProjectZToPlane(_planeEq);
                polys.Add(poly);
            }
        }

        /// <summary>
        /// For each hole, each consecutive pair of its points, wrapping from the last to the first,
        /// adds the first frame line joining them in either direction. A pair with no joining line
        /// adds nothing.
        /// </summary>
        public void GetWireHoleWireLines( List<RoofWireLine> lines)
        {
            RoofWireFrame parent = Parent as RoofWireFrame;
            if (parent == null)
                return;

            //Get wire lines of roof wire holes
            RoofWireLines allLines = new RoofWireLines(parent.ChildrenOfType<RoofWireLine>());
            foreach (var holeObj in this.ChildrenOfType<RoofWireHole>())
            {
                var holePointIds = holeObj.PointIDs;
                int pointIdCount = holePointIds.Count;

                if (pointIdCount < 2)
                    return;

                for (int i = 0; i < pointIdCount; i++)
                {
                    SktID thisPoint = holePointIds[i];
                    SktID nextPoint = holePointIds[i.Next(pointIdCount)];

                    foreach (var line in allLines)
                    {
                        if (line.Pt0Id == thisPoint && line.Pt1Id == nextPoint || line.Pt0Id == nextPoint && line.Pt1Id == thisPoint)
                        {
                            lines.Add(line);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one line list per hole with at least one point, with holeIds filled in the same
        /// order when given. A side whose line can't be found is left out, so a list can be shorter
        /// than its hole's point count. Returns null when the parent is not a frame.
        /// </summary>
        public List<RoofWireLines> GetHolesAsRoofWireLines(List<SktID> holeIds = null)
        {
            RoofWireFrame parent = Parent as RoofWireFrame;
            if (parent == null)
                return null;

            //Get wire lines of roof wire holes
            RoofWireLines allLines = parent.WireLines;
            IEnumerable<RoofWireHole> childHoles = this.ChildrenOfType<RoofWireHole>();

            List<RoofWireLines> holes = new List<RoofWireLines>();
            foreach (var childHole in childHoles)
            {
                if (childHole.PointIDs.Count <= 0)
                    continue;

                holeIds?.Add(childHole.ID);

                RoofWireLines hole = new RoofWireLines(childHole.PointIDs.Count);
                holes.Add(hole);

                for (int i = 0; i < childHole.PointIDs.Count; i++)
                {
                    SktID thisPoint = childHole.PointIDs[i];
                    SktID nextPoint = childHole.PointIDs[(i + 1) % childHole.PointIDs.Count];

                    RoofWireLine line = allLines.GetLinesBy2Pt(thisPoint, nextPoint);
                    if (line != null)
                        hole.Add(line);
                }
            }

            return holes;
        }

        //Returns a list of the object variable names that this object has.        
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            // Only in face-group mode with an RWF2 parent does the group variant apply. Otherwise
            // the face offers area variables in the current unit system, IWS and ULAY when a
            // script exists, and SLP and RH on request.
            if (IsWireFaceGroupMode && Parent != null && Parent.IsA(TypeID.RoofWireFrame2))
                return GetVariableDefsInWireFaceGroupMode(inclSubgroups, includeNonLineItemVariables);


            // since IWS only shows up if we have any associated values
            bool hasIWS = HasValbenixItemScript();

            VariableDefs answer = null;

            if (GetIsMetric())
            {
                answer = new VariableDefs()
                {
                     new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.SKETCH_SURFACE_AREA),
                };

                if (hasIWS)
                {
                    answer.Add(new VariableDef("IWS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.SKETCH_ROOF_ICE_WATER_BARRIER_AREA));
                    answer.Add(new VariableDef("ULAY", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.SKETCH_ROOF_UNDERLAY_AREA));
                }               
            }
            else
            {
                answer = new VariableDefs()
                {
                    new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.SKETCH_SURFACE_AREA),
                    new VariableDef("SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, RS.NUMBER_OF_SQUARES_LOWERCASE),
                };

                if (hasIWS)
                {
                    answer.Add(new VariableDef("IWS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.SKETCH_ROOF_ICE_WATER_BARRIER_AREA)); 
                    answer.Add(new VariableDef("ULAY", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.SKETCH_ROOF_UNDERLAY_AREA));
                }
            }

            if (includeNonLineItemVariables)
            {
                SKT_DIM_UNIT dimUnit = GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;
                answer.Add(new VariableDef("SLP", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.VAR_SLOPE));
                answer.Add(new VariableDef("RH", dimUnit, 1, RS.VAR_RAWHEIGHT));
            }

            // tack on an empty variable def to make the list extensible
            answer.Add(new VariableDef() { name = "", desc = "" });

            return answer;
        }


        /// <summary>
        /// Three layouts. With summations shown, only the area totals. For a leader with sub-group
        /// variables visible, the line totals, optional transition totals, area totals and then
        /// every face's own variables. Otherwise only this face's own variables.
        /// </summary>
        private VariableDefs GetVariableDefsInWireFaceGroupMode(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            VariableDefs answer = new VariableDefs();
            bool isMetric = GetIsMetric();
            SKT_DIM_UNIT dimUnitMetricSensitive = isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;

            // since IWS only shows up if we have any associated values
            bool hasIWS = HasValbenixItemScript();


            if (ShowVariableSummationsInPropertyGrid)
            {
                if (isMetric)
                {
                    answer.Add(new VariableDef("M2", dimUnitMetricSensitive, 2, RS.SKETCH_SURFACE_AREA));
                }
                else
                {
                    answer.Add(new VariableDef("SF", dimUnitMetricSensitive, 2, RS.SKETCH_SURFACE_AREA));
                    answer.Add(new VariableDef("SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, RS.NUMBER_OF_SQUARES_LOWERCASE));
                }
            }
            else if (!IsSubGroup() && !HideSubgroupVariablesInPropertyGrid)
            {
                // Only facegroups have these summation variables.
                answer.Add(new VariableDef("P", dimUnitMetricSensitive, 1, RS.SKETCH_TOTAL_PERIM_LEN));
                answer.Add(new VariableDef("EAVE", dimUnitMetricSensitive, 1, RS.TOTAL_EAVE_LEN));
                answer.Add(new VariableDef("RAKE", dimUnitMetricSensitive, 1, RS.TOTAL_RAKE_LEN));
                answer.Add(new VariableDef("R", dimUnitMetricSensitive, 1, RS.TOTAL_RIDGE_LEN_LOWERCASE));
                answer.Add(new VariableDef("HIP", dimUnitMetricSensitive, 1, RS.TOTAL_HIP_LEN_LOWERCASE));
                answer.Add(new VariableDef("VAL", dimUnitMetricSensitive, 1, RS.TOTAL_VAL_LEN_LOWERCASE));
                answer.Add(new VariableDef("FLASH", dimUnitMetricSensitive, 1, RS.TOTAL_FLASH_LEN));
                answer.Add(new VariableDef("STEPFLASH", dimUnitMetricSensitive, 1, RS.TOTAL_STEPFLASH_LEN));

                if (IsOn(Spec.UsbrimeRelRoofTransitionVars))
                {
                    answer.Add(new VariableDef("TRID", dimUnitMetricSensitive, 1, RS.TOTAL_TRAN_RID_LEN_LOWERCASE));
                    answer.Add(new VariableDef("TVAL", dimUnitMetricSensitive, 1, RS.TOTAL_TRAN_VAL_LEN_LOWERCASE));
                }

                if (isMetric)
                {
                    answer.Add(new VariableDef("M2", dimUnitMetricSensitive, 2, RS.SKETCH_SURFACE_AREA));
                }
                else
                {
                    answer.Add(new VariableDef("SF", dimUnitMetricSensitive, 2, RS.SKETCH_SURFACE_AREA));
                    answer.Add(new VariableDef("SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, RS.NUMBER_OF_SQUARES_LOWERCASE));
                }

                foreach (var face in GetAllWireFacesInFaceGroup(true))
                {
                    GetVariableDefsInWireFaceGroupModeForSingleFace(face.FaceID, answer, isMetric, hasIWS, includeNonLineItemVariables);
                }
            }
            else
            {
                GetVariableDefsInWireFaceGroupModeForSingleFace(FaceID, answer, isMetric, hasIWS, includeNonLineItemVariables);
            }
            return answer;
        }

        /// <summary>
        /// Adds the face-prefixed area variables, IWS and ULAY when a script exists, and SLP and RH
        /// on request. Each description names the face through RS text built from
        /// faceID.ConvertToString().
        /// </summary>
        private void GetVariableDefsInWireFaceGroupModeForSingleFace(SktFaceID faceID, VariableDefs answer, bool isMetric, bool hasValbenixItemScript, bool includeNonLineItemVariables)
        {
            string areaDescr = RS.SKETCH_AREA_OF_FACE(faceID.ConvertToString());

            if (!isMetric)
            {
                answer.Add(CreateVariableDef(areaDescr, faceID, "SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2));

                string squaresDesc = RS.SKETCH_NUMBER_OF_SQUARES_OF_FACE(faceID.ConvertToString());
                answer.Add(CreateVariableDef(squaresDesc, faceID, "SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1));          
            }
            else
            {
                answer.Add(CreateVariableDef(areaDescr, faceID, "M2", SKT_DIM_UNIT.SKT_DIM_METER, 2));
            }

            if (hasValbenixItemScript)
            {
                SKT_DIM_UNIT dimUnit = isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;

                string faceIDString = faceID.ConvertToString();
                string IWSDecr = RS.SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE(faceIDString);
                answer.Add(CreateVariableDef(IWSDecr, faceID, "IWS", dimUnit, 2));

                string ulDecr = RS.SKETCH_ROOF_UNDERLAY_AREA_FACE(faceIDString);
                answer.Add(CreateVariableDef(ulDecr, faceID, "ULAY", dimUnit, 2));
            }

            if (includeNonLineItemVariables)
            {
                SKT_DIM_UNIT dimUnitMetricSensitive = isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;
                answer.Add(CreateVariableDef(RS.VAR_SLOPE_OF_FACE(faceID.ConvertToString()), faceID, "SLP", SKT_DIM_UNIT.SKT_DIM_COUNT, 1));
                answer.Add(CreateVariableDef(RS.VAR_RAWHEIGHT_OF_FACE(faceID.ConvertToString()), faceID, "RH", dimUnitMetricSensitive, 1));
            }
        }

        /// <summary>
        /// The name is the face name followed by the variable; if ToFaceName gives "F1", the SF
        /// variable becomes "F1SF".
        /// </summary>
        private static VariableDef CreateVariableDef(string detailDesc,  SktFaceID sharedID, string varName, SKT_DIM_UNIT unit, int degree)
        {
            string safeVarName = sharedID.ToFaceName() + varName;

            return new VariableDef()
            {
                name = safeVarName,
                desc = detailDesc,  //use the very specific description above
                unit = unit,
                degree = degree,
            };
        }

        //Gets variables that are made available to the user to click and puts them in a list.
        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
        {
            if (IsWireFaceGroupMode)
            {

                // In face-group mode the plan hit decides: buddy selection or hit mode 2 offers
                // the group totals, hit mode 1 offers this face's prefixed areas, and anything
                // else offers nothing.
                int selMode = PlanSelect(dp, pt, null);
                if (buddy || selMode == 2)
                {
                    variables.Add(CreateVariableRef("P"));
                    variables.Add(CreateVariableRef("EAVE"));
                    variables.Add(CreateVariableRef("RAKE"));
                    variables.Add(CreateVariableRef("R"));
                    variables.Add(CreateVariableRef("HIP"));
                    variables.Add(CreateVariableRef("VAL"));
                    variables.Add(CreateVariableRef("FLASH"));
                    variables.Add(CreateVariableRef("STEPFLASH"));

                    if (!GetIsMetric())
                    {
                        variables.Add(CreateVariableRef("SF"));
                        variables.Add(CreateVariableRef("SQ"));
                    }
                    else
                    {
                        variables.Add(CreateVariableRef("M2"));
                    }
                    return true;
                }
                else if (selMode == 1)
                {
                    AddFaceIDVarDefs(variables);

                    return true;
                }

                return false;
            }

            // Outside group mode the prefixed areas are offered when defaults are asked for, the
            // point hits the face or it is selected as a buddy.
            if ((defaultsOnly || PlanSelect(dp, pt, null) != 0) || buddy)
            {
                AddFaceIDVarDefs(variables);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Imperial faces offer SF and SQ, metric faces M2, each prefixed with this face's name.
        /// </summary>
        private void AddFaceIDVarDefs(VariableRefs variables)
        {
            string faceIdString = FaceID.ToFaceName();

            if (!GetIsMetric())
            {
                variables.Add(CreateVariableRef(faceIdString + "SF"));
                variables.Add(CreateVariableRef(faceIdString + "SQ"));
            }
            else
            {
                variables.Add(CreateVariableRef(faceIdString + "M2"));
            }
        }

        /// <summary>
        /// Registers macros that expand a group total into its parts. SF, SQ and M2 are always
        /// created, even over an empty face list, while line macros are created only when at least
        /// one line of that kind exists. Every Edge line feeds P and also EAVE or RAKE. For
        /// example, faces F1 and F2 give an SF macro over F1SF and F2SF.
        /// </summary>
        public override void GetVariableRules(ExpressionEvaluator evaluator)
        {
            if (!IsWireFaceGroupMode)
            {
                base.GetVariableRules(evaluator);
                return;
            }

            if (evaluator == null)
                return;

            RoofWireFaces faces = new RoofWireFaces(GetAllWireFacesInFaceGroup(true));
            int numberOfFaces = faces.Count;
            List<string> AList = new List<string>(numberOfFaces);
            List<string> BList = new List<string>(numberOfFaces);
            List<string> CList = new List<string>(numberOfFaces);
            
            foreach (var face in faces)
            {
                string faceIdStr = face.FaceID.ToFaceName();

                AList.Add(faceIdStr + "SF");
                BList.Add(faceIdStr + "SQ");
                CList.Add(faceIdStr + "M2");
            }

            RoofWireLines lines = GetAllWireLinesInFaceGroup(faces);

            int numberOfLines = lines.Count;
            List<string> PerimeterList = new List<string>(numberOfLines);
            List<string> EaveList = new List<string>(numberOfLines);
            List<string> RakeList = new List<string>(numberOfLines);
            List<string> RidgeList = new List<string>(numberOfLines);
            List<string> ValleyList = new List<string>(numberOfLines);
            List<string> HipsList = new List<string>(numberOfLines);
            List<string> FlashList = new List<string>(numberOfLines);
            List<string> StepFlashList = new List<string>(numberOfLines);

            foreach (var line in lines)
            {
                switch (line.LineType)
                {
                    case RoofWireLineType.Ridge:
                        RidgeList.Add(line.FormatLongVarName("R"));
                        break;
                    case RoofWireLineType.Valley:
                        ValleyList.Add(line.FormatLongVarName("VAL"));
                        break;
                    case RoofWireLineType.HipRidge:
                        HipsList.Add(line.FormatLongVarName("HIP"));
                        break;
                    case RoofWireLineType.Edge:
                        {
                            PerimeterList.Add(line.FormatLongVarName("P"));
                            if (line.IsEave)
                                EaveList.Add(line.FormatLongVarName("EAVE"));
                            else if (line.IsRake)
                                RakeList.Add(line.FormatLongVarName("RAKE"));
                            break;
                        }
                    case RoofWireLineType.Flash:
                        FlashList.Add(line.FormatLongVarName("FLASH"));
                        break;
                    case RoofWireLineType.StepFlash:
                        StepFlashList.Add(line.FormatLongVarName("STEPFLASH"));
                        break;
                }
            }

            evaluator.CreateMacro("SF").AddVariables(AList);
            evaluator.CreateMacro("SQ").AddVariables(BList);
            evaluator.CreateMacro("M2").AddVariables(CList);

            if (PerimeterList.Count > 0)
                evaluator.CreateMacro("P").AddVariables(PerimeterList);
            if (EaveList.Count > 0)
                evaluator.CreateMacro("EAVE").AddVariables(EaveList);
            if (RakeList.Count > 0)
                evaluator.CreateMacro("RAKE").AddVariables(RakeList);   
            if (RidgeList.Count > 0)
                evaluator.CreateMacro("R").AddVariables(RidgeList);   
            if (ValleyList.Count > 0)
                evaluator.CreateMacro("VAL").AddVariables(ValleyList);
            if (HipsList.Count > 0)
                evaluator.CreateMacro("HIP").AddVariables(HipsList);
            if (FlashList.Count > 0)
                evaluator.CreateMacro("FLASH").AddVariables(FlashList);
            if (StepFlashList.Count > 0)
                evaluator.CreateMacro("STEPFLASH").AddVariables(StepFlashList);
        }
        //macro break down
        public override void GetVariableBreakdown(string variable, List<VariableRef> vars)
        {
            if (!IsWireFaceGroupMode)
            {
                base.GetVariableBreakdown(variable, vars);
                return;
            }

            string computedVariable = variable;

            // Nothing is added when UnformatVarName returns code -55.
            if ((int)UnformatVarName(ref computedVariable).Code == -55)
                return;

            // Area totals break down into one face-prefixed reference per group face. R, P, HIP
            // and VAL break down into one reference per group line, whatever the line type; any
            // other name stays a single reference on this face.
            if ((computedVariable == "SF") || (computedVariable == "SQ") || (computedVariable == "M2"))
            {
                // if FaceGroup monolithic object with multiple area
                var allFaces = GetAllWireFacesInFaceGroup(true);

                foreach (RoofWireFace face in allFaces)
                {
                    SktFaceID faceIDFromVariable = face.FaceID;
                    vars.Add(face.CreateVariableRef(faceIDFromVariable.ToFaceName() + computedVariable));
                }
            }
            else if (computedVariable == "R" || computedVariable == "P" || computedVariable == "HIP" || computedVariable == "VAL")
            {
                foreach (var line in GetAllWireLinesInFaceGroup())
                {
                    vars.Add(line.CreateVariableRef( line.FormatLongVarName(computedVariable)));
                }
            }
            else
            {
                vars.Add(CreateVariableRef(FormatLongVarName(computedVariable)));
            }
        }

        // Returns a label position if we can find one.
        public override PointD GetAutoLabelPosition()
        {
            // A leader includes every sub-group face with its own outline so the label lands in
            // the middle of the whole group; a sub group uses only its own outline.
            if (!IsWireFaceGroupMode)
                return base.GetAutoLabelPosition();

            Polygons polys = new Polygons();
            if (!IsSubGroup()) // If a subgroup we're going to remove and delete the temp subgroup anyways.
            {
                // Include other faces in group so it lands in the center.
                foreach (var face in GetAllWireFacesInFaceGroup())
                {
                    polys.Add(face.GetPoly());
                }
            }

            polys.Add(GetPoly());
            FindLabelPosition fl = new FindLabelPosition();
            return fl.Find(polys, 0.6);
        }

        // Identifies which other 3D objects should be selected along with this object:
        // all the other faces of the parent RoofWireFrame2.
        public override void GetBuddies(Bases buddies, PointD pt, DisplayParams dp)
        {
            var rwf2 = Parent as RoofWireFrame2;
            if (rwf2 != null)
            {
                IEnumerable<RoofWireFace> faces = rwf2.GetFaces();
                // Faces are compared by ID, so this face is the only one of the frame left out.
                buddies.AddRange(faces.Where(face => { return face.ID != ID; }));
            }
        }

        /// <summary>
        /// Frame groups are added to the base alternate selection types.
        /// </summary>
        public override IList<TypeID> GetAlternateMultiSelectionTypes()
        {
            IList<TypeID> buddyTypes = base.GetAlternateMultiSelectionTypes();
            buddyTypes.Add(TypeID.RoofWireFrameGroup);
            return buddyTypes;
        }

        // Lines shared between the same two faces must be parallel and lie on the same line,
        // otherwise the face is marked as having multiple lines between faces.
        public void ValidateSharedEdges(RoofWireFrame rwf, RoofWireFaces allFaces, RoofWireLines edges)
        {
            // Only hip, ridge and valley lines shared with exactly one other face are tracked,
            // grouped per neighbour. Each new line is compared only with the line added before it
            // for that neighbour: the angle must be within 5 degrees of 0 or 180, and both ends
            // must lie within 3048 in XY of the earlier line. The first failure sets the error and
            // stops.
            if (rwf == null || allFaces == null || edges == null)
                return;

            // dictionary of roof face and array of shared hip_ridge and ridge lines
            Dictionary<RoofWireFace, List<RoofWireLine>> edgeDict = new Dictionary<RoofWireFace, List<RoofWireLine>>();

            foreach (RoofWireLine edge in edges)
            {
                if (edge.LineType == RoofWireLineType.HipRidge || edge.LineType == RoofWireLineType.Ridge || edge.LineType == RoofWireLineType.Valley)
                {
                    var connectedUniqueNeighborFaces = allFaces.FindFacesByEdge(rwf, edge);
                    RoofWireFace facesShareLine = null;
                    if (connectedUniqueNeighborFaces.Remove(this)) // A face is always connected with itself, so remove that
                    {
                        if (connectedUniqueNeighborFaces.Count == 1)
                        {
                            facesShareLine = connectedUniqueNeighborFaces.First();
                        }
                    }

                    if (facesShareLine != null)
                    {
                        List<RoofWireLine> wireLines;
                        if (!edgeDict.TryGetValue(facesShareLine, out wireLines))
                        {
                            wireLines = new List<RoofWireLine>();
                            edgeDict.Add(facesShareLine, wireLines);
                        }

                        wireLines.Add(edge);
                        int count = wireLines.Count;

                        if (wireLines.Count > 1)
                        {
                            var lastLine = wireLines[count - 2].GetLine();
                            var curLine = wireLines[count - 1].GetLine();

                            double angle;
                            PointD p1 = lastLine.GetVectorXY();
                            angle = p1.SubtractAngle(curLine.GetVectorXY());

                            // The lines must share the same angle
                            if (!angle.EQ(0, 5.0) && !angle.EQ(180, 5.0))
                            {
                                FaceError = FaceErrorType.MultiLinesBetweenFaces;
                                return;
                            }

                            // and lie on the same line
                            var p00 = curLine.P0;
                            var p01 = curLine.P1;
                            var p10 = lastLine.SnapPointXY(p00);
                            var p11 = lastLine.SnapPointXY(p01);
                            if(p00.Distance2D(p10) > 3048.0 || p01.Distance2D(p11) > 3048.0)
                            {
                                FaceError = FaceErrorType.MultiLinesBetweenFaces;
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Picks Orientation by priority: the longest ridge, or the longest edge used by this face
        /// alone, or two hip lines meeting at a point. In these cases it returns true. The
        /// fallbacks are the longest edge, then the longest of any face line, and they return
        /// false. Ridges use slopeUp false; edges and the fallbacks use true.
        /// </summary>
        public bool CalcDefaultOrientationFirstPass(RoofWireFrame rwf, RoofWireFaces allFaces)
        {
            // Init EdgeUsedForOrient
            // this info about which line is used for orientation is really only useful for debugging!
            EdgeUsedForOrient = SktID.None;

            var faceEdges = rwf.FindFaceEdges(this);
            ValidateSharedEdges(rwf, allFaces, faceEdges);

            SktID lineID;

            // First look for a ridge line.  This is used to calculate the orientation.
            RoofWireLines linesOfType = faceEdges.GetLinesByType(RoofWireLineType.Ridge);
            if (linesOfType.Count > 0)
            {
                // choose the longest line
                Orientation = GetOrientationFromLongestLine(rwf, linesOfType, false, out lineID);
                EdgeUsedForOrient = lineID;

                // Display a warning if it's NOT a single ridge!!!!
                if ((FaceError == FaceErrorType.None) && (linesOfType.Count > 1))
                {
                    // Every other ridge is compared with the first in list order, which need not
                    // be the longest. One at 179.5 degrees passes, while one at 90 degrees sets
                    // NonParrallelRidges.
                    var ray = linesOfType[0].GetLine().GetVectorXY();
                    linesOfType.RemoveAt(0);
                    foreach (var line in linesOfType)
                    {
                        double angDiff = ray.SubtractAngle(line.GetLine().GetVectorXY());
                        // Two ridges can be at 180 degrees from each other. 
                        if (!angDiff.EQ(0.0, ORIENT_EPS_DEGREES) && !angDiff.EQ(180.0, ORIENT_EPS_DEGREES))
                        {
                            // Non parallel ridges indicate an invalid roof face
                            FaceError = FaceErrorType.NonParrallelRidges;
                        }
                    }
                }
                return true;
            }

            // If we can't find any ridges, look for a perimeter line that belongs only to this face.
            linesOfType = faceEdges.GetLinesByType(RoofWireLineType.Edge);
            if (linesOfType.Count > 0)
            {
                // The loop counts down so RemoveAt doesn't shift the lines still to be checked.
                for (var iLine = linesOfType.Count - 1; iLine >= 0; iLine--)
                {
                    var line = linesOfType[iLine];
                    var faceCount = allFaces.FindFacesByEdge(rwf, line).Count;
                    // Exclude lines attached to multiple roof faces
                    if (faceCount > 1)
                        linesOfType.RemoveAt(iLine);
                }

                if (linesOfType.Count > 0)
                {
                    // choose the longest line
                    Orientation = GetOrientationFromLongestLine(rwf, linesOfType, true, out lineID);
                    EdgeUsedForOrient = lineID;
                    return true;
                }
            }

            // Then look for two hip lines meeting at a wall point.
            linesOfType = faceEdges.GetLinesByType(RoofWireLineType.HipRidge);
            if (linesOfType.Count >= 2 && SetOrientationFrom2HipLines(rwf, linesOfType))
                return true;

            // Fall back to the longest perimeter line.
            linesOfType = faceEdges.GetLinesByType(RoofWireLineType.Edge);
            if (linesOfType.Count > 0)
            {
                Orientation = GetOrientationFromLongestLine(rwf, linesOfType, true, out lineID);
                EdgeUsedForOrient = lineID;
                return false;
            }

            // With no face lines at all no longest line is found, so Orientation becomes Origin
            // and EdgeUsedForOrient None.
            Orientation = GetOrientationFromLongestLine(rwf, faceEdges, true, out lineID);
            EdgeUsedForOrient = lineID;
            return false;
        }

        /// <summary>
        /// Always returns false without changing anything.
        /// </summary>
        public bool CalcDefaultOrientationSecondPass(RoofWireFrame rwf, RoofWireFaces allFaces)
        {
            return false;
        }

        // Just get the orientation from a line; don't set the member variables
        private PointD GetOrientationFromLine(RoofWireFrame rwf, RoofWireLine edge, bool slopeUp, out SktID lineID)
        {
            // Calculate the orientation based on a single line.
            // If slopeUp is false the slope points the way the line goes (which is only true if the points go clockwise)

            if (rwf == null || edge == null)
            {
                lineID = SktID.None;
                return PointD.Origin;
            }

            // The face's winding in XY, flipped below when the line runs against the point order,
            // tells which side of the line is inside the face.
            bool pointsGoCW = rwf.GetPolygon(PointIDs).IsCWXY();

            // The line runs against the point order of the face.
            if ((PointIDs.IndexOf(edge.Pt0Id)).Next(PointIDs.Count) != PointIDs.IndexOf(edge.Pt1Id))
                pointsGoCW = !pointsGoCW;

            lineID = edge.ID;
            
            // The line's XY vector rotated by -90 degrees is flipped when exactly one of
            // pointsGoCW and slopeUp holds. For example, a clockwise face, a line in point order
            // and slopeUp false keep the rotated vector, while slopeUp true negates it.
            PointD orientation = rwf.GetLineSeg(edge).GetVectorXY().RotateXYMinus90();

            if(pointsGoCW ^ slopeUp)
            {
                orientation = -orientation;
            }

            return orientation;
        }

        /// <summary>
        /// Lengths are measured in XY, and the strict comparison keeps the first of equally long
        /// lines. A list holding only zero-length lines finds none and yields Origin with lineID
        /// None.
        /// </summary>
        private PointD GetOrientationFromLongestLine(RoofWireFrame rwf, RoofWireLines edges, bool slopeUp, out SktID lineID)
        {
            if (rwf == null || edges == null)
            {
                lineID = SktID.None;
                return PointD.Origin;
            }

            RoofWireLine lineLongest = null;
            double lenLongest = 0.0;

            //Find the longest line
            foreach (RoofWireLine line in edges)
            {
                double len = rwf.GetLineSeg(line).GetLengthXY();
                if (len > lenLongest)
                {
                    lenLongest = len;
                    lineLongest = line;
                }
            }

            return GetOrientationFromLine(rwf, lineLongest, slopeUp, out lineID);
        }

        /// <summary>
        /// Finds the first pair of hip lines sharing an endpoint, in list order. Orientation
        /// becomes the negated, normalised sum of the unit vectors from that shared point to the
        /// two other ends. Example: shared point (0,0) and ends (1000,1000) and (-1000,1000) give
        /// (0,-1). Returns false when no pair shares a point.
        /// </summary>
        private bool SetOrientationFrom2HipLines(RoofWireFrame rwf, RoofWireLines hipLines)
        {
            SktID wallptID = SktID.None;
            SktID otherHipPt = SktID.None;
            SktID otherHipPt2 = SktID.None;

            for (int i = 0; i < hipLines.Count; i++)
            {
                var line1 = hipLines[i];

                for (int j = i + 1; j < hipLines.Count; j++)
                {
                    var line2 = hipLines[j];

                    if (line2.Pt0Id == line1.Pt0Id)
                    {
                        wallptID = line2.Pt0Id;
                        otherHipPt = line2.Pt1Id;
                        otherHipPt2 = line1.Pt1Id;
                    }
                    else if (line2.Pt0Id == line1.Pt1Id)
                    {
                        wallptID = line2.Pt0Id;
                        otherHipPt = line2.Pt1Id;
                        otherHipPt2 = line1.Pt0Id;
                    }
                    else if (line2.Pt1Id == line1.Pt0Id)
                    {
                        wallptID = line2.Pt1Id;
                        otherHipPt = line2.Pt0Id;
                        otherHipPt2 = line1.Pt1Id;
                    }
                    else if (line2.Pt1Id == line1.Pt1Id)
                    {
                        wallptID = line2.Pt1Id;
                        otherHipPt = line2.Pt0Id;
                        otherHipPt2 = line1.Pt0Id;
                    }

                    if (wallptID.IsValid())
                        break;
                }
                if (wallptID.IsValid())
                    break;
            }

            if (!wallptID.IsValid())
                return false;

            // Set the orientation by calculating the resultant of the two hip lines coming off the wall point

            PointD wallpt = rwf.GetPoint(wallptID).PointXY;
            PointD v1 = PointD.NormalizedVectorXY(wallpt, rwf.GetPoint(otherHipPt).PointXY);
            PointD v2 = PointD.NormalizedVectorXY(wallpt, rwf.GetPoint(otherHipPt2).PointXY);
            Orientation = -((v1 + v2).NormalizeXY());

            return true;
        }

        public void SetSetSlopeFromOrient(RoofWireFrame rwf, double slope, PointD? basePt,
            Dictionary<SktID, List<RoofWireFace>> lockedPts)
        {
            SetSetSlopeFromOrient(rwf, slope, basePt, lockedPts, true);
        }

        //If basePt is not given, which will be in most cases, for the time being we'll find it as follows:
        //The height of this should be raised or lowered so that it is passing through the minimum point along the 
        //vector defined the orientation member variable. 
        //The slope and height will only apply to this  point (i.e. not to any other point in the surface)
        public void SetSetSlopeFromOrient(RoofWireFrame rwf, double slope, PointD? basePt,
            Dictionary<SktID, List<RoofWireFace>> lockedPts, bool useRidges)
        {
            PointD pyLincoln;

            if (!basePt.HasValue)
            {
                pyLincoln = FindBasePt(rwf, useRidges);
            }
            else
            {
                pyLincoln = basePt.Value;
            }


            //make vectors that follow the slope from the base pt 

            Polygon orient = new Polygon();
            // The three points are the base point, a point 1000000 along Orientation rotated by 90
            // degrees at the same height, and a point 1000000 along Orientation raised by
            // slope/1524 per unit. The plane therefore holds a level line through the base and,
            // for a unit Orientation, rises slope/1524 per unit run; a slope of 762 rises 0.5.
            var mfiScientific = Orientation;
            PointD v = mfiScientific.RotateXY90() * 1000000.0;
            orient.AddPoint(pyLincoln);

            PointD p2 = pyLincoln + v;
            orient.AddPoint(p2);

            mfiScientific = Orientation;
            mfiScientific = mfiScientific.SetZ(slope / 1524.0);
            v = mfiScientific.ScaledVector(1000000.0);
            p2 = pyLincoln + v;

            orient.AddPoint(p2);

            PlaneEq p = orient.CalcPlaneEquation();

            // Besides setting the plane, this registers the face under every one of its points in
            // lockedPts.
            SetPlaneAndLockPts(rwf, p, lockedPts);
        }

        /// <summary>
        /// Compares Orientation with a compass axis rotated by north: north uses (0,-1), south
        /// (0,1), east (-1,0) and west (1,0). Returns true when the XY dot product is at least 0.4;
        /// for example, Orientation (0.6,-0.8) against (0,-1) gives 0.8. Unlisted messages leave
        /// the axis at PointD.Min.
        /// </summary>
        public bool IsFacingDesiredDirection(MESSAGE_ID msgDirection, double north)
        {
            Mat4 trans = new Mat4();
            trans.RotateXY(Angle.ToTurnDegrees(north));

            PointD rot = PointD.Min;
            switch (msgDirection)
            {
                case MESSAGE_ID.SELEAVESNORTHOBJS:
                    rot = new PointD(0, -1, 0);
                    break;
                case MESSAGE_ID.SELEAVESSOUTHOBJS:
                    rot = new PointD(0, 1, 0);
                    break;
                case MESSAGE_ID.SELEAVESEASTOBJS:
                    rot = new PointD(-1, 0, 0);
                    break;
                case MESSAGE_ID.SELEAVESWESTOBJS:
                    rot = new PointD(1, 0, 0);
                    break;
            }
            rot = trans.Transform(rot);

            var v = Orientation.NormalizeXY();

            return PointD.DotProductXY(rot, v) >= LOW_DIRECTION_RANGE;
        }

        // Used so we can show the highlight for all surfaces in the group when this is called.
        public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
        {
            // Only in face-group mode does selecting one face also highlight every face of its
            // group.
            if (IsWireFaceGroupMode == false)
                return;

            IEnumerable<RoofWireFace> faces = GetAllWireFacesInFaceGroup(true);
            buddies.AddRange(faces);
        }

        //find base pt of the highest wireline
        private PointD FindBasePt(RoofWireFrame rwf, bool useRidges)
        {
            PointD p;
            SktID ptID;

            // With useRidges, each endpoint of the face's hip and ridge lines that joins another
            // ridge, edge or hip line is scored by the frame's highest Z there. The highest wins
            // and is returned at that point's XY. The starting value -2147483648 is the sentinel
            // for nothing found.
            if (useRidges)
            {
                var rwLines = rwf.FindFaceEdges(this).GetLinesByType(new[] { RoofWireLineType.HipRidge, RoofWireLineType.Ridge });
                p = PointD.Origin;

                double zFinal = -2147483648.0;

                foreach (RoofWireLine rwl in rwLines)
                {
                    RoofWireLineType[] wireLineTypes = new[] {RoofWireLineType.Ridge, RoofWireLineType.Edge, 
                                                              RoofWireLineType.HipRidge};

                    //Are there any lines connected to the wire line points that are on the same wire surface?
                    var linesPt0 = rwf.FindEdges(rwl.Pt0Id).GetLinesByType(wireLineTypes);
                    var linesPt1 = rwf.FindEdges(rwl.Pt1Id).GetLinesByType(wireLineTypes);

                    linesPt0.Remove(rwl);

                    linesPt1.Remove(rwl);

                    var wirePoint0 = rwf.GetPoint(rwl.Pt0Id);
                    var wirePoint1 = rwf.GetPoint(rwl.Pt1Id);
                    if (linesPt0.Count > 0)
                    {
                        // When the plane was just set, consider this face too when looking for the highest point.
                        double tmpMaxHight = rwf.GetHighestZ(FacePlaneEq.JustSet ? SktID.None : ID, wirePoint0.ID);


                        if (tmpMaxHight.GT(zFinal))
                        {
                            zFinal = tmpMaxHight;
                            p = rwf.GetPointXY(rwl.Pt0Id);
                            p = p.SetZ(zFinal);
                        }
                    }

                    if (linesPt1.Count > 0)  //   is the point on the boundary of another wire face
                    {
                        // When the plane was just set, consider this face too when looking for the highest point.
                        double tmpMaxHight = rwf.GetHighestZ(FacePlaneEq.JustSet ? SktID.None : ID, wirePoint1.ID);
                        if (tmpMaxHight.GT(zFinal))
                        {
                            zFinal = tmpMaxHight;
                            p = rwf.GetPointXY(rwl.Pt1Id);
                            p = p.SetZ(zFinal);
                        }

                    }
                }

                // With no qualifying endpoint, or useRidges off, the base point is the lowest
                // point along Orientation at the level's floor elevation, or Origin when no point
                // is found.
                if (!zFinal.EQ(-2147483648.0))
                {
                    return p;
                }
            }
            Polygon tmp = rwf.GetPolygon(PointIDs);
            int low, high;
            tmp.GetMinMaxPoints(_orientation, out low, out high);

            if (low >= 0)
                ptID = PointIDs[low];
            else if (Orientation.IsZero() && high >= 0)
                ptID = PointIDs[high];
            else
                return PointD.Origin;

            p = rwf.GetPointXY(ptID);
            p = p.SetZ(rwf.GetLevel().FloorElev);

            return p;
        }

        /// <summary>
        /// Fits the plane to points already fixed by other faces. A point of this face counts when
        /// lockedPts holds it and one of this face's hip or valley lines through it lies on a face
        /// that locked it, limited to connectingFace when one is given. At least two such points
        /// are needed, and skipFlatCheck decides whether two at equal height are accepted.
        /// </summary>
        public bool SetSetSlopeFromLockedPts(RoofWireFrame rwf, RoofWireFace connectingFace, Dictionary<SktID, List<RoofWireFace>> lockedPts, bool skipFlatCheck)
        {
            IsAlgorithmStartFace = false;
            SktIDs ptIDs = new SktIDs();
            List<RoofWireFace> faces = new List<RoofWireFace>();

            foreach (SktID ptID in PointIDs)
            {
                List<RoofWireFace> facesContaining;
                if (lockedPts.TryGetValue(ptID, out facesContaining))
                {
                    RoofWireLines lines = GetLinesByPt(rwf, ptID);
                    lines = lines.GetLinesByType(new [] {RoofWireLineType.HipRidge, RoofWireLineType.Valley});
                    
                    if (lines.Count > 0)
                    {
                        RoofWireFace faceContainingLine = null;

                        foreach (RoofWireFace curFace in facesContaining)
                        {
                            if (connectingFace != null && curFace.ID != connectingFace.ID)
                                continue;

                            foreach (RoofWireLine line in lines)
                            {
                                // A level valley to a face whose orientation is parallel to this
                                // one within 1 degree is not used to fix a point.
                                if (line.LineType == RoofWireLineType.Valley)
                                {
                                    PointD lineP0;
                                    rwf.GetPoint(line.Pt0Id, curFace, out lineP0);

                                    PointD lineP1;
                                    rwf.GetPoint(line.Pt1Id, curFace, out lineP1);

                                    if (lineP0.Z.EQ(lineP1.Z))
                                    {
                                        if (Orientation.IsParallelXY(curFace.Orientation, Angle.Turn.Deg1_0))
                                            continue;
                                    }
                                }
                                if (curFace.ContainsLine(rwf, line))
                                {
                                    faceContainingLine = curFace;
                                    break;
                                }
                            }
                            if (faceContainingLine != null)
                                break;
                        }

                        if (faceContainingLine != null)
                        {
                            faces.Add(faceContainingLine);
                            ptIDs.Add(ptID);
                        }
                    }
                }
            }

            if (ptIDs.Count < 2)
                return false;

            // Find the lowest and highest points along the orientation
            Polygon tmp = new Polygon();

            for (int i = 0; i < ptIDs.Count; i++)
            {
                PointD pt;
                // Each point's height is taken in the context of the face that locked it, so the
                // fitted plane meets that face's surface there.
                if (rwf.GetPoint(ptIDs[i], faces[i], out pt))
                    tmp.AddPoint(pt);
            }

            if (tmp.Count < 2)
                return false;

            int lowest, highest;
            tmp.GetMinMaxPoints(_orientation, out lowest, out highest);

            // Calculate the base line and the plane equations          
            PointD p0 = tmp.GetPoint(lowest);
            PointD p1 = tmp.GetPoint(highest);

            if (!skipFlatCheck)
                if (p0.Z.EQ(p1.Z)) // coherence check in case the points and segments at the roof hip ridge as staggered higher lower higher at a hip ridge
                    return false;


            // The plane passes through the lowest and highest locked points along Orientation and
            // a third point offset level from the lowest, perpendicular to Orientation.
            PointD pr90Ccw = Orientation.RotateXY90() * 1000000.0;
            var p3 = p0 + pr90Ccw;

            Polygon p = new Polygon(p0, p3, p1);
            PlaneEq pe = p.CalcPlaneEquation();

            SetPlaneAndLockPts(rwf, pe, lockedPts);

            return true;
        }

        // Returns a list of lines that are connected to the point in question
        public RoofWireLines GetLinesByPt(RoofWireFrame rwf, SktID ptID)
        {
            RoofWireLines lines = new RoofWireLines();

            foreach (var line in rwf.FindFaceEdges(this))
            {
                if (line.Pt0Id == ptID || line.Pt1Id == ptID)
                    lines.Add(line);
            }

            return lines;
        }

        //Reset plane and add this face to the locked pts of its points
        public void SetPlaneAndLockPts(RoofWireFrame rwf, PlaneEq planeq, Dictionary<SktID, List<RoofWireFace>> lockedPts)
        {
            _planeEq = planeq;

            // The face is appended for each point without a duplicate check, so a repeated call
            // lists it twice under the same point.
            foreach (var ptID in PointIDs)
            {
                List<RoofWireFace> facesContaining;

                if (!lockedPts.TryGetValue(ptID, out facesContaining))
                {
                    facesContaining = new List<RoofWireFace>();
                    lockedPts.Add(ptID, facesContaining);
                }

                facesContaining.Add(this);
            }
        }

        //Gets min point along orientation 
        public bool GetMinPointAlongOrientation(RoofWireFrame rwf, out PointD minPoint)
        {
            Polygon tmp = rwf.GetPolygon(PointIDs);

            return GetMinPointAlongOrientation(rwf, out minPoint, tmp);
        }
        /// <summary>
        /// The low index maps back through PointIDs, so facePoly must be in PointIDs order. The
        /// point is then fetched in this face's context, giving its height on the face. Returns
        /// false, with Origin, when there is no minimum.
        /// </summary>
        public bool GetMinPointAlongOrientation(RoofWireFrame rwf, out PointD minPoint, Polygon facePoly)
        {
            minPoint = PointD.Origin;

            int low, high;
            facePoly.GetMinMaxPoints(_orientation, out low, out high);

            if (low >= 0)
            {
                SktID ptID = PointIDs[low];
                rwf.GetPoint(ptID, this, out minPoint);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Height of the face's lowest point along Orientation above the level floor, negative when
        /// below it, and 0 without a parent or such a point. The direct cast throws for a parent
        /// that is not a frame.
        /// </summary>
        public double GetBaseHeight()
        {
            double height = 0;
            RoofWireFrame rwf = (RoofWireFrame)Parent;
            PointD p;
            if (rwf != null && GetMinPointAlongOrientation(rwf, out p))
            {
                height = p.Z - rwf.GetLevel().FloorElev;
            }

            return height;
        }

        /// <summary>
        /// Moves the plane so the lowest point sits at the floor elevation plus value, or minus
        /// value when below, while keeping the current slope. Example: floor 0, value 2400, above
        /// false puts that point at -2400. The lockedPts map passed down is thrown away.
        /// </summary>
        public void SetBaseHeight(double value, bool above)
        {
            RoofWireFrame rwf = (RoofWireFrame)Parent;
            PointD p;
            if (rwf != null && GetMinPointAlongOrientation(rwf, out p))
            {
                double elev = rwf.GetLevel().FloorElev;
                p = p.SetZ(elev + (above ? value : -value));
                Dictionary<SktID, List<RoofWireFace>> lockedPts = new Dictionary<SktID, List<RoofWireFace>>();
                SetSetSlopeFromOrient(rwf, FacePlaneEq.GetSlopeSKU(), p, lockedPts);
            }

            ClearCache();
        }

        /// <summary>
        /// Adds the normal's Z component times the signed offset to D and leaves A, B and C alone,
        /// so the plane keeps its slope and only shifts. For a normal Z of 0.8 and value 100, D
        /// changes by 80.
        /// </summary>
        public void AdjustFaceHeight(double value, bool above)
        {
            double offset = above ? -value : value;

            double valueToAd = _planeEq.GetNormal().DotProduct(new PointD(0,0,offset));
            _planeEq = new PlaneEq(_planeEq.A, _planeEq.B, _planeEq.C, _planeEq.D + valueToAd);
            ClearCache();
        }

        public bool GetAbove()
        {
            return GetBaseHeight().GE(0.0, 1.0);
        }

        /// <summary>
        /// Only a change of side moves the plane; the current magnitude is kept and re-applied on
        /// the requested side.
        /// </summary>
        public void SetAbove(bool value)
        {
            double baseHeight = GetBaseHeight();
            if (value ^ (baseHeight > 0))
                SetBaseHeight(Math.Abs(baseHeight), value);
        }

        public PlaneEq FacePlaneEq
        {
            get
            {
                // If the slope is not set, show the slope as flat so the user can see something.
                PlaneEq pityLincoln = _planeEq;

                if (!IsSlopeSet)
                    pityLincoln = new PlaneEq(0, 0, 1, 0);

                return pityLincoln;
            }

            set
            {
                _planeEq = value;
                ClearCache();
            }
        }

        public bool IsSlopeSet
        {
            // An unset plane is what FacePlaneEq replaces with the flat plane and what makes
            // BuildCaches produce empty caches.
            get { return _planeEq.IsValid; }
        }

        public bool BeingInspected
        {
            get; set;
        }

        public bool Inspected
        {
            get; set;
        }

        public string ImgBeingInspected
        {
            get; set;
        }

        public bool Viewed
        {
            get { return _viewed; }
            set { _viewed = value; }
        }

        public RoofFaceValbenixItemsAction ValbenixItemsAction { get; set; }

        public bool AllowMarkReplace
        {
            get { return true; }
        }

        public bool MarkedReplace
        {
            get { return _markedReplace; }
            set { _markedReplace = value; }
        }

        public bool UserMarkedReplace
        {
            get { return _userMarkedReplace; }
            set { _userMarkedReplace = value; }
        }

        /// <summary>
        /// Maps each action to its tooltip text; any unlisted value gives "".
        /// </summary>
        public string GetValbenixItemsActionToolTip()
        {
            switch (ValbenixItemsAction)
            {
                case RoofFaceValbenixItemsAction.None:
                    return RS.VALBENIX_ITEMS_ACTION_TOOLTIP_NONE;
                case RoofFaceValbenixItemsAction.Unknown:
                    return RS.VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED;
                case RoofFaceValbenixItemsAction.Replaced:
                    return RS.VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED;
                case RoofFaceValbenixItemsAction.UserMarkedReplaced:
                    return RS.VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED;
                case RoofFaceValbenixItemsAction.Repaired:
                    return RS.VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED;
                default:
                    return "";
            }
        }

        /// <summary>
        /// A face counts as processed once its slope has been set.
        /// </summary>
        public bool Processed
        {
            get { return IsSlopeSet; }
        }

        /// <summary>
        /// The render list of each cached boundary line is dropped along with the face's own,
        /// before the caches are nulled for the next BuildCaches.
        /// </summary>
        public void ClearCache()
        {
            if (_polygonAsRoofWireLinesCache != null)
            {
                foreach (var line in _polygonAsRoofWireLinesCache)
                    line?.ClearRenderList();
            }

            _polygonAsRoofWireLinesCache = null;
            _polygon2DCache = null;
            _polygonUnderstructure2DCache = null;
            ClearRenderList();
        }


        /// <summary>
        /// Snapshot of the image IDs; adding to this list does not change the face.
        /// </summary>
        public List<string> ImageIDs
        {
            get
            {
                return new List<string>(ImagesViewed.Keys);
            }
        }

        /// <summary>
        /// New IDs are added as not viewed, and IDs already present keep their flag.
        /// </summary>
        public void ImageInspectionAddImages(List<string> textureIds)
        {
            var imgViewed = ImagesViewed;

            foreach (string textureId in textureIds)
            {
                if (!imgViewed.ContainsKey(textureId))
                    imgViewed[textureId] = false;
            }
        }

        public Dictionary<string, bool> ImagesViewed
        {
            get
            {
                if (_imagesViewed == null)
                    _imagesViewed = new Dictionary<string, bool>();

                return _imagesViewed;
            }

            private set
            {
                _imagesViewed = value;
            }
        }

        public RoofWireFrameGroup GetRoofWireFrameGroup()
        {
            return (Parent?.Parent as RoofWireFrameGroup);
        }

        /// <summary>
        /// Only an ID not yet present is added, as not viewed; an existing flag is never reset
        /// here.
        /// </summary>
        public void ImageIdAddOrUpdate(string imageId)
        {
            if (string.IsNullOrEmpty(imageId))
                return;

            if (ImagesViewed.ContainsKey(imageId))
                return;

            ImageIdAddOrUpdate(imageId, false);
        }

        /// <summary>
        /// Adds the ID or overwrites its flag; null or empty IDs are ignored.
        /// </summary>
        public void ImageIdAddOrUpdate(string imageId, bool viewed)
        {
            if (string.IsNullOrEmpty(imageId))
                return;

            ImagesViewed[imageId] = viewed;
        }

        public void RemoveImageId(string imageId)
        {
            if (string.IsNullOrEmpty(imageId))
                return;

            ImagesViewed.Remove(imageId);
        }

        public void InitImageInspectionFlags()
        {
        }

        /// <summary>
        /// Bundles the face's inspection state for the image-inspection UI, with the group name
        /// left empty when the face has no group.
        /// </summary>
        public ImageInspectionFaceData PopulateFaceData()
        {
            var data = new ImageInspectionFaceData();

            data.Id = ID;
            data.FaceId = FaceID;

            data.Viewed = Viewed;
            data.ValbenixItemsAction = ValbenixItemsAction;
            data.ValbenixItemsActionToolTip = GetValbenixItemsActionToolTip();
            data.UserMarkedReplace = UserMarkedReplace;
            data.Notes = GenerateImageInspectionNotes();
            data.DisplayableFaceName = GetFaceName();
            data.ImagesViewed = ImagesViewed;

            data.ThresholdToolTip = "";

            // Set the GroupName
            Group group = GetGroup();
            string groupName = "";

            if (group != null)
            {
                groupName = group.Name;
            }

            data.GroupName = groupName;

            return data;
        }

        /// <summary>
        /// Rebuilds all three caches. For each consecutive pair of PointIDs, wrapping from the last
        /// to the first, it finds the parent line joining them in either direction and appends the
        /// first point's XY. A missing line or point stops the build and leaves the empty caches
        /// set at the top.
        /// </summary>
        public void BuildCaches()
        {
            _polygon2DCache = new Polygon();
            _polygonUnderstructure2DCache = new Polygon();
            _polygonAsRoofWireLinesCache = new RoofWireLines();

            // The parent must be a RoofWireFrame or RoofWireFrame2 and the plane must be set;
            // otherwise the caches stay empty.
            if ((!Parent.IsA(TypeID.RoofWireFrame) && !Parent.IsA(TypeID.RoofWireFrame2)) || !_planeEq.IsValid)
                return;

            var rwf = (RoofWireFrame)Parent;

            var rwfLines = new RoofWireLines(rwf.ChildrenOfType<RoofWireLine>());
            int count = PointIDs.Count;
            if (count == 0)
                return;

            var poly = new Polygon(count);
            var roofWireLines = new RoofWireLines(count);
            double[] overhangDistances = new double[count];

            for (int i = 0; i < count; i++)
            {
                var ptId1 = PointIDs[i];
                var ptId2 = PointIDs[i.Next(count)];
                RoofWireLine line = null;

                foreach (var curLine in rwfLines)
                {
                    if ((curLine.Pt0Id == ptId1 && curLine.Pt1Id == ptId2) || (curLine.Pt0Id == ptId2 && curLine.Pt1Id == ptId1))
                    {
                        PointD p0;
                        if (!rwf.GetPoint(ptId1, this, out p0))
                            return;

                        PointD pointXY = p0.ProjectXY();
                        poly.AddPoint(pointXY);
                        line = curLine;
                        break;
                    }
                }

                if (line == null)
                    return;

                roofWireLines.Add(line);
                // Overhangs are recorded per side in point order, so side i of the outline and
                // overhangDistances[i] belong to the same line.
                overhangDistances[i] = line.Overhang;
            }

            _polygonAsRoofWireLinesCache = roofWireLines;
            _polygon2DCache = poly;
            // The overhang must move the edges in the right direction to guarantee it. 
            // After the above operations the overhang may not be in the same order as the points, e.g. the order of the underlying edge points could of been changed.

            CorrectOverhangEdgesForPolygonWinding(poly, overhangDistances);

            // Calc computed solid without the overhang, for calculation purposes.
            _polygonUnderstructure2DCache = Polygon.CalcOffsetPolyRobust(_polygon2DCache, overhangDistances, true, 1.0, 1.0, true);
        }

        /// <summary>
        /// Example: overhangs of 300 on every side of a counter-clockwise outline all become -300,
        /// and a clockwise outline keeps 300.
        /// </summary>
        private void CorrectOverhangEdgesForPolygonWinding(Polygon poly2d, double[] edgeOffsets)
        {
            // Force the overhang vector to always be the same regardless of the winding of the face edge points.
            if (poly2d.IsCCWXY())
            {
                for (int i = 0; i < edgeOffsets.Length; i++)
                {
                    edgeOffsets[i] = -edgeOffsets[i];
                }
            }
        }

        /// <summary>
        /// Pairs side i of the understructure outline with boundary line i and keeps the sides
        /// whose line is an Edge. When the offset changed the point count the pairing can't be
        /// trusted, and an empty list is returned.
        /// </summary>
        public LineSegs CalOverhangLines3D()
        {
            LineSegs segs = new LineSegs();

            var poly = PolygonUnderstructure3D();
            var lines = PolygonAsRoofWireLines;
            var count = lines.Count;
            if (count != poly.Count)
                return segs;

            for (int i = 0; i < count; i++)
            {
                if (lines[i].LineType == RoofWireLineType.Edge)
                {
                    segs.Add(poly.GetSide(i));
                }
            }

            return segs;
        }

        /// <summary>
        /// Ranks images by how much of each image the face covers. Images with a BadOrientation
        /// status or no host image are skipped, as are those whose camera doesn't look toward the
        /// face or that have a face vertex behind the camera. Face vertices go into normalised
        /// image coordinates and are clipped to the unit square, and the names come back by covered
        /// area, largest first.
        /// </summary>
        public List<string> GetCustomImageNames_V1()
        {
            List<string> ret = new List<string>();

            GeoSketchMap map = GetLevel().GeoSketchMapData;

            if (map == null)
                return ret;
            Polygon quad = new Polygon();
            quad.SetAsQuad(new PointD(0.0, 0.0), new PointD(1.0, 0.0), new PointD(1.0, 1.0), new PointD(0.0, 1.0));

            PlaneEq plane = FacePlaneEq;
            PointD normal = plane.GetNormal();
            // The normal is turned to point down, so a camera looking down onto the roof gives a
            // positive dot product with it.
            if (normal.Z > 0.0)
                normal = -normal;

            var proj = Polygon3D();

            // Get candidate textures; enumerate transforms and test for visibility of surface
            List<Tuple<double, string>> scoreList = new List<Tuple<double, string>>();
            foreach (KeyValuePair<string, GeoSketchTransform> kvp in map.EnumerateAllTransforms())
            {
                string status = kvp.Value.CameraParamsStatus;

                if (!string.IsNullOrEmpty(status) && string.Compare(status, "BadOrientation") == 0)
                    continue;

                if (!HasImage(kvp.Key))
                    continue;

                LineSeg line = kvp.Value.GetCameraForwardRay();
                PointD dir = line.GetVector();
                double dot = dir.DotProduct(normal);
                if (dot <= 0.0)
                    continue;

                Polygon proj2 = new Polygon();

                bool infront = true;
                foreach (PointD pt in proj)
                {
                    PointD dif = pt - line.P0;
                    if (dir.DotProduct(dif) <= 0.0)
                    {
                        infront = false;
                        break;
                    }
                    PointD pan = kvp.Value.TransformSketchToPixelNorm(pt);
                    proj2.AddPoint(pan);
                }
                if (!infront)
                    continue;

                Polygons intersection = PolygonsEpsilon.IntersectAllPolysXY(proj2, quad, 1E-6);

                double cf = 0;
                foreach (Polygon hit in intersection)
                {
                    cf += hit.AreaXY();
                }

                if (cf <= 0.0)
                    continue;

                scoreList.Add(new Tuple<double, string>(cf, kvp.Key));
            }
            scoreList.Sort(CompareTuples);
            foreach (Tuple<double, string> pair in scoreList)
            {
                ret.Add(pair.Item2);
            }
            return ret;
        }

        /// <summary>
        /// Image IDs are filled automatically only the first time, while the face has none; after
        /// that the stored list is returned as it stands.
        /// </summary>
        public List<string> GetImageTextureNames()
        {
            if (ImageIDs.Count == 0)
            {
                List<string> autopopulatedImageNames = GetAndPopulateCustomImageNames();

                foreach (var name in autopopulatedImageNames)
                    ImageIdAddOrUpdate(name, false);
            }

            return ImageIDs;
        }

        /// <summary>
        /// Gathers ranking statistics per image, then orders the names with GetCustomImageNames_V3.
        /// Ortho (mosaic) images are kept even when they fail the facing, in-front or coverage
        /// tests that drop other images.
        /// </summary>
        private List<string> GetAndPopulateCustomImageNames()
        {
            List<string> ret = new List<string>();

            GeoSketchMap map = GetLevel().GeoSketchMapData;

            if (map == null)
                return ret;

            Polygon quad = new Polygon();
            quad.SetAsQuad(new PointD(0.0, 0.0), new PointD(1.0, 0.0), new PointD(1.0, 1.0), new PointD(0.0, 1.0));

            PlaneEq plane = FacePlaneEq;
            PointD normal = plane.GetNormal();
            if (normal.Z > 0.0)
                normal = -normal;

            Polygon proj = Polygon3D();

            // Get width of roughly square, used to size other transforms
            double size = 1.0 / Math.Sqrt(proj.Area() / 3.0);
            PointD facecenter = proj.GetCenterPoint();

            // Calc u and v sense for size
            PointD up, right;
            plane.GetVectorUpSlopeBasis(out up, out right);
            PointD up_length = up * size;
            PointD right_length = right * size;

            // Get candidate textures; enumerate transforms and test for visibility of surface
            List<RoofWireFace.ImageInspectionStats> infoList = new List<RoofWireFace.ImageInspectionStats>();
            foreach (KeyValuePair<string, GeoSketchTransform> kvp in map.EnumerateAllTransforms())
            {
                string status = kvp.Value.CameraParamsStatus;

                if (!string.IsNullOrEmpty(status) && string.Compare(status, "BadOrientation") == 0)
                    continue;

                if (!HasImage(kvp.Key))
                    continue;

                bool isMosaic = (kvp.Value.GetProjectionMode() == ImageMetadata.Mode.Ortho);

                LineSeg line = kvp.Value.GetCameraForwardRay();
                PointD dir = line.GetVector();
                double dot = dir.DotProduct(normal);
                if (dot <= 0.0 && !isMosaic)
                    continue;

                Polygon proj2 = new Polygon();

                bool infront = true;
                foreach (PointD pt in proj)
                {
                    PointD dif = pt - line.P0;
                    if (dir.DotProduct(dif) <= 0.0)
                    {
                        infront = false;
                        break;
                    }
                    PointD pan = kvp.Value.TransformSketchToPixelNorm(pt);
                    proj2.AddPoint(pan);
                }
                if (!infront && !isMosaic)
                    continue;

                proj2.AreaXY();
                Polygons intersection = PolygonsEpsilon.IntersectAllPolysXY(proj2, quad, 1E-6);

                double cf = 0;
                foreach (Polygon hit in intersection)
                {
                    cf += hit.AreaXY();
                }

                if (cf <= 0.0 && !isMosaic)
                    continue;

                // The intersection point, difference from center measured in u and v units
                PointD intersector;
                plane.LineIntersect(dir, line.P0, out intersector, 0.0);
                var dist = (intersector - line.P0).Magnitude;
                var difference = intersector - facecenter;
                // The stats' second point packs (u, v, dist): u along the up-slope basis, v along
                // the right basis, and dist from the camera to where its ray meets the plane.
                // CompareForNameList_V2 reads these as X, Y and Z.
                double u = up_length.DotProduct(difference);
                double v = right_length.DotProduct(difference);

                Polygon rect = GeoSketchTransform.GetImageInspectionRectangleFor3d(kvp.Value, plane);

                Polygons rectMinusFaceHoles = new Polygons();
                Polygons faceMinusRectHoles = new Polygons();
                Polygons rectMinusFace = PolygonsEpsilon.AminusBXY(quad, proj2, rectMinusFaceHoles, 1E-6);
                Polygons faceMinusRect = PolygonsEpsilon.AminusBXY(proj2, quad, faceMinusRectHoles, 1E-6);


                var stats = new ImageInspectionStats(kvp.Key, status, dot, cf, intersector, new PointD(u, v, dist), proj, rect, proj2);
                stats.Intersection = intersection;

                stats.RectangleMinusFace = rectMinusFace;
                stats.RectangleMinusFaceHoles = rectMinusFaceHoles;
                stats.FaceMinusRectangle = faceMinusRect;
                stats.FaceMinusRectangleHoles = faceMinusRectHoles;

                infoList.Add(stats);
            }

            return GetCustomImageNames_V3(infoList);
        }
        /// <summary>
        /// Orders by covered image area, largest first.
        /// </summary>
        private List<string> GetCustomImageNames_V1(List<ImageInspectionStats> list)
        {
            List<string> ret = new List<string>();

            list.Sort(ImageInspectionStats.CompareForNameList);
            foreach (ImageInspectionStats stat in list)
                ret.Add(stat.Name);
            return ret;
        }
        /// <summary>
        /// Orders by the staged distance, angle and position rules of CompareForNameList_V2.
        /// </summary>
        private List<string> GetCustomImageNames_V2(List<ImageInspectionStats> list)
        {
            List<string> ret = new List<string>();

            list.Sort(ImageInspectionStats.CompareForNameList_V2);
            foreach (ImageInspectionStats stat in list)
                ret.Add(stat.Name);

            return ret;
        }
        /// <summary>
        /// The best image by fill and angle always comes first. Then any image that covers less
        /// than 0.001 of the unit image area, a thousandth of the frame, is dropped unless its
        /// camera status is "Direct", and the rest follow in V2 order. An empty input gives an
        /// empty list.
        /// </summary>
        private List<string> GetCustomImageNames_V3(List<ImageInspectionStats> list)
        {
            List<string> ret = new List<string>();

            if (list == null || list.Count == 0)
                return ret;

            // Sort by fill and normal direction to roughly sort by usability
            List<ImageInspectionStats> stats_temp = new List<ImageInspectionStats>(list);
            stats_temp.Sort(ImageInspectionStats.CompareByFillAndAngle);

            // The best match always comes first
            ImageInspectionStats firstGood = stats_temp[0];
            stats_temp.RemoveAt(0);
            ret.Add(firstGood.Name);

            if (stats_temp.Count == 0)
                return ret;

            // remove images that intersect roof less than cutoff area
            for (int i = stats_temp.Count - 1; i >= 0; i--)
            {
                var curStat = stats_temp[i];
                if (curStat.AreaProjection_Intersection < V3IntersectionAreaCuttoff && curStat.CameraStatus != "Direct")
                {
                    stats_temp.RemoveAt(i);
                }
            }

            stats_temp.Sort(ImageInspectionStats.CompareForNameList_V2);

            foreach (ImageInspectionStats stat in stats_temp)
                ret.Add(stat.Name);

            return ret;
        }

        /// <summary>
        /// Ranks images for texturing: only cameras with a good status that face the surface and
        /// have every vertex in front of them count. The score uses the largest distance of any
        /// projected vertex from the image centre, measured as the larger of the X and Y offsets.
        /// </summary>
        public List<string> GetCustomImageNamesForTexturing()
        {
            List<string> ret = new List<string>();

            GeoSketchMap map = GetLevel().GeoSketchMapData;

            if (map == null)
                return ret;
            Polygon quad = new Polygon();
            quad.SetAsQuad(new PointD(0.0, 0.0), new PointD(1.0, 0.0), new PointD(1.0, 1.0), new PointD(0.0, 1.0));

            PlaneEq plane = FacePlaneEq;
            PointD normal = plane.GetNormal();
            if (normal.Z > 0.0)
                normal = -normal;

            var proj = Polygon3D();

            // Get candidate textures; enumerate transforms and test for visibility of surface
            List<Tuple<double, string>> scoreList = new List<Tuple<double, string>>();
            foreach (KeyValuePair<string, GeoSketchTransform> kvp in map.EnumerateAllTransforms())
            {
                if (!kvp.Value.IsCameraStatusGood())
                    continue;

                if (!HasImage(kvp.Key))
                    continue;

                LineSeg line = kvp.Value.GetCameraForwardRay();
                PointD dir = line.GetVector();
                double dot = dir.DotProduct(normal);
                if (dot <= 0.0)
                    continue;

                Polygon proj2 = new Polygon();

                bool infront = true;
                foreach (PointD pt in proj)
                {
                    PointD dif = pt - line.P0;
                    if (dir.DotProduct(dif) <= 0.0)
                    {
                        infront = false;
                        break;
                    }
                    PointD pan = kvp.Value.TransformSketchToPixelNorm(pt);
                    proj2.AddPoint(pan);
                }
                if (!infront)
                    continue;

                double distance = 0.0;
                foreach (var pt in proj2)
                {
                    double dx = Math.Abs(pt.X - 0.5);
                    double dy = Math.Abs(pt.Y - 0.5);
                    double d = Math.Max(dx, dy);
                    distance = Math.Max(distance, d);
                }

                // A face that leaves the image (distance over 0.5) scores negative, so it sorts
                // after every face that fits. Otherwise the score is dot times distance: vertices
                // within 0.3 of the centre with dot 0.9 give 0.27, and a face reaching 0.6 gives
                // -0.6.
                double s = distance > 0.5 ? -distance : dot * distance;
                scoreList.Add(new Tuple<double, string>(s, kvp.Key));
            }

            scoreList.Sort(CompareTuples);
            foreach (Tuple<double, string> pair in scoreList)
            {
                ret.Add(pair.Item2);
            }
            return ret;
        }
        
        public List<string> GetCustomImageNamesForImageRectangles()
        {
            return GetImageTextureNames();
        }
        
        /// <summary>
        /// Builds a textured mesh of the named image on the face plane, shifted 127 along the
        /// negated normal. A grid of normalised image coordinates, widthCount+1 by heightCount+1,
        /// is projected onto that plane, and each cell becomes two triangles with matching texture
        /// coordinates. Returns null when the map or transform is missing or any grid point fails
        /// to project.
        /// </summary>
        public Tuple<TessInfo, GeomD> GetImageInspectionTexturedRectangleFor3d(string name, int widthCount, int heightCount)
        {
            GeoSketchMap map = GetLevel().GeoSketchMapData;

            if (map == null)
                return null;

            GeoSketchTransform xform;

            if (!map.TryGetTransform(name, out xform))
                return null;

            PlaneEq plane = FacePlaneEq;
            PointD normal = plane.GetNormal();
            plane = plane.Translate2(-normal * 127.0);

            // Counts below 1 become 1, so the mesh has at least one cell.
            if (widthCount < 1)
                widthCount = 1;

            if (heightCount < 1)
                heightCount = 1;

            double widthInc = 1.0 / widthCount;
            double heightInc = 1.0 / heightCount;

            List<double> ws = new List<double>();
            ws.Add(0.0);

            List<double> hs = new List<double>();
            hs.Add(0.0);

            for (int w = 1; w < widthCount; w++)
            {
                ws.Add(w * widthInc);
            }

            for (int h = 1; h < heightCount; h++)
            {
                hs.Add(h * heightInc);
            }

            // The last coordinate is exactly 1.0 rather than a sum of increments; widthCount 3
            // gives 0, 1/3, 2/3 and 1.
            ws.Add(1.0);
            hs.Add(1.0);

            PointD[,] grid = new PointD[ws.Count, hs.Count];
            for (int w = 0; w < ws.Count; w++)
            {
                for (int h = 0; h < hs.Count; h++)
                {
                    PointD pt = new PointD(ws[w], hs[h], 0);
                    PointD out3d;

                    if (!xform.TransformPixelNormToSketchGivenPlane(pt, plane, out out3d))
                        return null;

                    grid[w, h] = out3d;
                }
            }

            GeomD txcd = new GeomD();
            TessInfo rslt = new TessInfo();
            for (int w = 0; w < widthCount; w++)
            {
                for (int h = 0; h < heightCount; h++)
                {
                    PointD p00 = grid[w, h];
                    PointD p10 = grid[w + 1, h];
                    PointD p11 = grid[w + 1, h + 1];
                    PointD p01 = grid[w, h + 1];

                    PointD t00 = new PointD(ws[w], hs[h], 0);
                    PointD t10 = new PointD(ws[w + 1], hs[h], 0);
                    PointD t11 = new PointD(ws[w + 1], hs[h + 1], 0);
                    PointD t01 = new PointD(ws[w], hs[h + 1], 0);

                    // Each cell is split along its p00-p11 diagonal, and the texture coordinates
                    // are added in the same vertex order so they stay aligned with the points.
                    rslt.AddPoint(p00);
                    rslt.AddPoint(p10);
                    rslt.AddPoint(p11);

                    rslt.AddPoint(p00);
                    rslt.AddPoint(p11);
                    rslt.AddPoint(p01);

                    txcd.AddPoint(t00);
                    txcd.AddPoint(t10);
                    txcd.AddPoint(t11);

                    txcd.AddPoint(t00);
                    txcd.AddPoint(t11);
                    txcd.AddPoint(t01);

                    rslt.AddNormal(normal);
                    rslt.AddNormal(normal);
                    rslt.AddNormal(normal);

                    rslt.AddNormal(normal);
                    rslt.AddNormal(normal);
                    rslt.AddNormal(normal);

                    rslt.AddEdgeFlag(false);
                    rslt.AddEdgeFlag(false);
                    rslt.AddEdgeFlag(false);
                    rslt.AddEdgeFlag(false);
                    rslt.AddEdgeFlag(false);
                    rslt.AddEdgeFlag(false);
                }
            }

            return new Tuple<TessInfo, GeomD>(rslt, txcd);
        }

        /// <summary>
        /// Cutoff on the covered fraction of the unit image square used by GetCustomImageNames_V3.
        /// </summary>
        private static double V3IntersectionAreaCuttoff = 0.001;

        /// <summary>
        /// Reversed comparison, so sorting puts the highest score first.
        /// </summary>
        public static int CompareTuples(Tuple<double, string> a, Tuple<double, string> b)
        {
            return b.Item1.CompareTo(a.Item1);
        }

        /// <summary>
        /// An image is usable only when the host maps its texture name to a non-zero image ID.
        /// </summary>
        private bool HasImage(string name)
        {
            return Host.GetImageIDByTextureID(name) != 0;
        }

        /// <summary>
        /// NONE fills both the hail and wind lists and combines them in all, HAIL or WIND fill only
        /// their own list, and any other type leaves all three empty.
        /// </summary>
        void PopulateImageRefPointListsByType(out List<PointD> hail, out List<PointD> wind, out List<PointD> all, RefPoint.RefPtImageType type = RefPoint.RefPtImageType.NONE)
        {
            hail = new List<PointD>();
            wind = new List<PointD>();
            all = new List<PointD>();

            switch (type)
            {
                default:
                    return;
                case RefPoint.RefPtImageType.NONE:
                    hail = GetInspectionDamagePoints(RefPoint.RefPtImageType.HAIL);
                    wind = GetInspectionDamagePoints(RefPoint.RefPtImageType.WIND);
                    all.AddRange(hail);
                    all.AddRange(wind);
                    break;
                case RefPoint.RefPtImageType.HAIL:
                    hail = GetInspectionDamagePoints(type);
                    all.AddRange(hail);
                    break;
                case RefPoint.RefPtImageType.WIND:
                    wind = GetInspectionDamagePoints(type);
                    all.AddRange(wind);
                    break;
            }
        }

        public Tuple<int, int, double> GetRatioOfInpectionDamagePerArea()
        {
            return GetRatioOfInpectionDamagePerArea(RefPoint.RefPtImageType.NONE);
        }

        /// <summary>
        /// Returns (hail count, wind count, area per point) for damage points on this face. Fewer
        /// than three points give area 0. Three points use their triangle's area, capped at the
        /// face area, divided by three. More points use their XY bounding rectangle lifted onto the
        /// plane and capped the same way, for example 4 points spanning 1000 by 2000 on a flat face
        /// give 2000000/4, 500000.
        /// </summary>
        public Tuple<int, int, double> GetRatioOfInpectionDamagePerArea(RefPoint.RefPtImageType type)
        {
            List<PointD> hail, wind, all;
            PopulateImageRefPointListsByType(out hail, out wind, out all, type);

            int pointInPolyCnt = all.Count;

            if (pointInPolyCnt <= 0)
                return new Tuple<int, int, double>(0,0, 0);

            if (pointInPolyCnt < 3)
            {
                return GetRatioOfInpectionDamagePerAreaAnswer(type, hail.Count, wind.Count, pointInPolyCnt, 0.0);
            }

            Polygon face = Polygon3D();

            if (pointInPolyCnt == 3)
            {
                Polygon tri = new Polygon();
                tri.SetAsTriangle(all[0], all[1], all[2]);
                double triA = tri.Area();
                triA = Math.Min(triA, face.Area());
                return GetRatioOfInpectionDamagePerAreaAnswer(type, hail.Count, wind.Count, pointInPolyCnt, triA/3);
            }

            PointD min = all[0];
            PointD max = all[0];

            for (int i = 1; i < pointInPolyCnt; i++)
            {
                PointD pt = all[i];
                min = PointD.GetMin(min, pt);
                max = PointD.GetMax(max, pt);
            }

            Polygon rect = new Polygon();
            rect.SetAsQuad(new PointD(min.X, min.Y, 0.0), new PointD(max.X, min.Y, 0.0), new PointD(max.X, max.Y, 0.0), new PointD(min.X, max.Y, 0.0));

            PlaneEq plane = FacePlaneEq;
            rect.ProjectZToPlane(plane);

            double rectA = rect.Area();
            rectA = Math.Min(rectA, face.Area());

            return GetRatioOfInpectionDamagePerAreaAnswer(type, hail.Count, wind.Count, pointInPolyCnt, rectA / pointInPolyCnt);
        }

        /// <summary>
        /// For a single type the total point count goes into that type's slot and the other slot is
        /// 0.
        /// </summary>
        private Tuple<int, int, double> GetRatioOfInpectionDamagePerAreaAnswer(RefPoint.RefPtImageType type, int hailHits, int windHits, int ptCount, double areaRation)
        {
            switch (type)
            {
                case RefPoint.RefPtImageType.NONE:
                    return new Tuple<int, int, double>(hailHits, windHits, areaRation);
                case RefPoint.RefPtImageType.HAIL:
                    return new Tuple<int, int, double>(ptCount, 0, areaRation);
                case RefPoint.RefPtImageType.WIND:
                    return new Tuple<int, int, double>(0, ptCount, areaRation);
                default:
                    return new Tuple<int, int, double>(0, 0, 0);
            }
        }

        /// <summary>
        /// The first ';'-separated entry containing "Material" decides, by a plain substring test
        /// on the whole entry, so "RoofMaterial=Metal" matches "Met". Without such an entry the
        /// result is false.
        /// </summary>
        public bool IsMaterialType(string type)
        {
            if (string.IsNullOrEmpty(PIAdditionalData))
                return false;

            string[] splits = PIAdditionalData.Split(new char[] { ';' });
            foreach (string split in splits)
            {
                if (split.Contains("Material")) // maybe be blank split and that's OK
                {
                    return split.Contains(type);
                }
            }

            return false;
        }
        
        /// <summary>
        /// Chooses singular or plural text per kind; with no hail hits the wind wording is used.
        /// </summary>
        private string GetHitStringForImageInspectionNote(int hailHits, int windHits)
        {
            if (hailHits > 0 && windHits > 0)
            {
                string hail = hailHits > 1 ? RS.IMAGE_NOTE_HAIL_HITS_PLURAL(hailHits) : RS.IMAGE_NOTE_HAIL_HIT;
                string wind = windHits > 1 ? RS.IMAGE_NOTE_WIND_HITS_PLURAL(windHits) : RS.IMAGE_NOTE_WIND_HIT;
                return RS.IMAGE_NOTE_HAIL_AND_WIND(hail, wind);
            }
            else if (hailHits > 0)
            {
                return hailHits > 1 ? RS.IMAGE_NOTE_HAIL_HITS_PLURAL(hailHits) : RS.IMAGE_NOTE_HAIL_HIT;
            }
            else
            {
                return windHits > 1 ? RS.IMAGE_NOTE_WIND_HITS_PLURAL(windHits) : RS.IMAGE_NOTE_WIND_HIT;
            }
        }
        
        /// <summary>
        /// A user replace mark overrides the hit-based note. With no hail or wind hits the note is
        /// empty; otherwise it reads as hits on the face, wrapped in the test-area wording when a
        /// test square exists.
        /// </summary>
        public string GenerateImageInspectionNotes()
        {
            string face = GetFaceName();
            
            // If manually set replace, this would override any notes.
            // Otherwise, generate the standard data statement.
            if (UserMarkedReplace)
            {
                return RS.IMAGE_NOTE_USER_MARKED_REPLACE(face);
            }
            else
            {
                bool hasTestSq;
                int testSqHailHits, testSqWindHits;
                
                GetImgInspectHitCounts(out hasTestSq, out testSqHailHits, out testSqWindHits);
                
                if (testSqHailHits == 0 && testSqWindHits == 0)
                {
                    return string.Empty;
                }

                // Notes are "<hits> on <face>", with a "within test area" suffix when a test square is present.
                string notes = RS.IMAGE_NOTE_X_ON_FACE(GetHitStringForImageInspectionNote(testSqHailHits, testSqWindHits), face);

                if (hasTestSq)
                    return RS.IMAGE_NOTE_WITHIN_TEST_AREA(notes);
                else
                    return notes;
            }
        }

        /// <summary>
        /// With test squares, the counts come from the square holding the most points of the
        /// requested type; the strict comparison keeps the first of equal squares. hasTestSq is
        /// true even when no square holds any point, in which case both counts stay 0. Without
        /// squares every point on the face counts.
        /// </summary>
        public void GetImgInspectHitCounts(out bool hasTestSq, out int hail, out int wind, RefPoint.RefPtImageType type = RefPoint.RefPtImageType.NONE)
        {
            hail = 0;
            wind = 0;
            hasTestSq = false;
            Sectors testSqs = GetTestSquaresOnFace();

            List<PointD> all, hailPts, windPts;
            PopulateImageRefPointListsByType(out hailPts, out windPts, out all, type);

            // if one or more test squares, base count on test square with most points in it.
            if (testSqs.Count > 0)
            {
                int ctMax = 0;
                Sector bestTestSq = null;

                foreach (Sector testSq in testSqs)
                {
                    int ct = testSq.GetNumberOfPtsInsideTestSq(all);

                    if (ct > ctMax)
                    {
                        ctMax = ct;
                        bestTestSq = testSq;
                    }
                }

                if (bestTestSq != null)
                {
                    hail = bestTestSq.GetNumberOfPtsInsideTestSq(hailPts);
                    wind = bestTestSq.GetNumberOfPtsInsideTestSq(windPts);
                }

                hasTestSq = true;
            }
            // no test squares, base on all points visible on face.
            else
            {
                hail = hailPts.Count;
                wind = windPts.Count;
            }
        }

        /// <summary>
        /// Test squares are the image-rectangle sectors assigned to this face's FaceID.
        /// </summary>
        public Sectors GetTestSquaresOnFace()
        {
            Level lvl = GetLevel();
            Sectors sects = new Sectors();

            foreach (Sector sec in lvl.GetSectors())
            {
                if (sec.IsImageRect && sec.ContainWireFace == FaceID)
                {
                    sects.Add(sec);
                }
            }

            return sects;
        }

        /// <summary>
        /// Sums the plan areas of the group's non-annotation damaged-area shapes tagged with this
        /// FaceID, converted with the same divisors as the SF and M2 variables. Returns 0 without a
        /// group.
        /// </summary>
        public double GetInspectionDamageArea()
        {
            Group group = GetGroup();

            if (group == null)
                return 0;

            double ret = 0;
            foreach (var annot in group.ChildrenOfType<DamagedAreaShape>())
            {
                if (annot.IsAnnotation || annot.FaceID != FaceID)
                    continue;
                ret += annot.Poly.Area();
            }

            bool isMetric = GetIsMetric();
            ret = ret / (isMetric ? 25000000.0 : 2322576.0);

            return ret;
        }

        // Only used when we need a simple yes/no for whether damage points were drawn on an image.
        public bool HasInspectionDamagePoints(string imageId, RefPoint.RefPtImageType type = RefPoint.RefPtImageType.NONE)
        {
            var refPts = GetInspectionDamagePointsInternal(type);
            foreach(var p in refPts)
            {
                if (imageId != p.GetImageInspectionImageId())
                    continue;
                return true;
            }
            return false;
        }

        public List<PointD> GetInspectionDamagePoints(RefPoint.RefPtImageType type = RefPoint.RefPtImageType.NONE)
        {
            var refPts = GetInspectionDamagePointsInternal(type);
            var retPts = new List<PointD>(refPts.Count);
            foreach (var p in refPts)
            {
                retPts.Add(p.Position);
            }
            return retPts;
        }

        public List<PointD> GetInspectionDamagePoints(string imageid, RefPoint.RefPtImageType type = RefPoint.RefPtImageType.NONE)
        {
            var refPts = GetInspectionDamagePointsInternal(type);
            var retPts = new List<PointD>();
            foreach (var p in refPts)
            {
                if (imageid != p.GetImageInspectionImageId())
                    continue;
                retPts.Add(p.Position);
            }
            return retPts;
        }

        /// <summary>
        /// Collects image reference points under the frame group that match the requested type, any
        /// type for NONE, and lie inside the 3D face outline. Returns an empty list without a frame
        /// group.
        /// </summary>
        private List<RefPoint> GetInspectionDamagePointsInternal(RefPoint.RefPtImageType type)
        {
            RoofWireFrameGroup rwfGrp = GetRoofWireFrameGroup();

            if (rwfGrp == null)
                return new List<RefPoint>();

            Polygon poly = Polygon3D();
            List<RefPoint> points = new List<RefPoint>();

            var refPoints = rwfGrp.ChildrenOfType<RefPoint>();

            foreach (RefPoint refPt in refPoints)
            {
                if (!refPt.IsImageType || ((type != RefPoint.RefPtImageType.NONE) && (type != refPt.ImageType)))
                    continue;

                PointD pt = refPt.Position;

                if (poly.IsPtInside(pt))
                    points.Add(refPt);
            }
            return points;
        }

        public void UpdateImageInspectionFlag(string img, bool value)
        {
        }

        // Leader group stuff
        public static bool TransferLeaderFace(Group oldGroup, SktID forbiddenLeaderId, bool oldLeaderIsLeavingGroup)
        {
            // Returns false for a null group, or for a face that is not a leader in face-group
            // mode. Otherwise it picks the largest allowed face as the new leader, detaches the
            // old grouping elements, resets names to unique "Roof1"/"ROOF1" variants, points every
            // remaining face at the new leader, inserts the leader and refreshes the line face
            // IDs.
            if (oldGroup == null || oldGroup.IsA(TypeID.RoofWireFace) && (!((RoofWireFace)oldGroup).IsWireFaceGroupMode || ((RoofWireFace)oldGroup).IsSubGroup() == true))
                return false;

            RoofWireFaces faces;
            // A frame group offers every face of its RWF2. A face group offers its members, and
            // includes the old leader only when it is staying.
            if (oldGroup.IsA(TypeID.RoofWireFrameGroup))
            {
                faces = new RoofWireFaces(((RoofWireFrameGroup)oldGroup).RWF2.ChildrenOfType<RoofWireFace>());
            }
            else if (oldGroup.IsA(TypeID.RoofWireFace))
            {
                faces = new RoofWireFaces(((RoofWireFace)oldGroup).GetAllWireFacesInFaceGroup(!oldLeaderIsLeavingGroup));
            }
            else
            {
                return false;
            }

            SktIDs forbiddenLeaderIds = new SktIDs() { forbiddenLeaderId };
            // A departing leader is also excluded as a candidate, alongside forbiddenLeaderId.
            if (oldLeaderIsLeavingGroup)
                forbiddenLeaderIds.Add(oldGroup.ID); // Add the old face group main wireface ID as an invalid transfer target

            RoofWireFace mainGroupForFaceGroup = GetMainGroupCandidateAndRemoveFromList(faces, forbiddenLeaderIds);

            // If there is no other roof wire face that could be the main face of the group return early.
            if (mainGroupForFaceGroup == null)
                return false;

            IHost host = oldGroup.Host;
            // DeleteFromSketch is raised only around the two grouping-element deletions.
            host.DeleteFromSketch = true;
            GroupingElement grpElem = new GroupingElement();
            oldGroup.InitializeGrpElem(grpElem);
            host.DeleteGroupingElement(grpElem);

            grpElem = new GroupingElement();
            mainGroupForFaceGroup.InitializeGrpElem(grpElem);
            host.DeleteGroupingElement(grpElem);
            host.DeleteFromSketch = false;
            
            mainGroupForFaceGroup.SetMainGroupID(SktID.None);
            mainGroupForFaceGroup.GrpID = 0;
            mainGroupForFaceGroup.GroupParentID = oldGroup.GroupParentID;
            mainGroupForFaceGroup.ShowLabel = true;

            oldGroup.GrpID = 0;
            oldGroup.GroupParentID = 0;
            if (oldGroup.ID != mainGroupForFaceGroup.ID) // Unless facegroup is of one face.
                oldGroup.ShowLabel = false;

            Level level = mainGroupForFaceGroup.GetLevel();
            Namespace nsp = new Namespace();
            Namespace nsc = new Namespace();
            level.GetDimensionedNamesAndCodes(nsp, nsc, new List<SktID>(){mainGroupForFaceGroup.ID, oldGroup.ID});

            oldGroup.Name = "Roof1";
            oldGroup.Code = "ROOF1";
            level.MakeNamesUnique(nsp, nsc, oldGroup, false, false, false);

            SktID newMainGroupID = mainGroupForFaceGroup.ID;
            foreach (var face in faces)
            {
                face.SetMainGroupID(newMainGroupID);
                face.Name = "Roof1";
                face.Code = "ROOF1";
                face.ShowLabel = false;
                level.MakeNamesUnique(nsp, nsc, face, false, false, false);
            }

            mainGroupForFaceGroup.Name = "Roof1";
            mainGroupForFaceGroup.Code = "ROOF1";
            level.MakeNamesUnique(nsp, nsc, mainGroupForFaceGroup, false, false, false);

            level.InsertGroupingElement(mainGroupForFaceGroup);


            // The new leader is added back to the list so its outline lines get its FaceID too.
            faces.Add(mainGroupForFaceGroup);
            SetUpLineFaceIDs(faces);
            mainGroupForFaceGroup.UpdateLabelPosition();

            return true;
        }

        /// <summary>
        /// Removes and returns the allowed face with the largest plan area. A one-face list returns
        /// that face without consulting forbiddenLeaderIds. Faces of zero area are never picked, so
        /// an all-zero or all-forbidden list returns null.
        /// </summary>
        public static RoofWireFace GetMainGroupCandidateAndRemoveFromList(RoofWireFaces faces, SktIDs forbiddenLeaderIds)
        {
            if (faces == null)
                return null;

            if (faces.Count == 1)
            {
                RoofWireFace ret0 = faces[0];
                faces.Clear();
                return ret0;
            }

            int indexA = -1;
            double currentArea = 0.0;
            for (int i = 0; i < faces.Count; ++i)
            {
                RoofWireFace face = faces[i];

                if (forbiddenLeaderIds.Contains(face.ID))
                    continue;

                // Eliminate candidates quickly by using the axis aligned bounding box.
                if (face.Polygon2D.GetBoundingCube().AreaXY < currentArea)
                    continue;

                double area = face.Polygon2D.AreaXY();
                if (area > currentArea)
                {
                    indexA = i;
                    currentArea = area;
                }
            }

            if (indexA < 0)
                return null;

            var ret = faces[indexA];
            faces.RemoveAt(indexA);

            return ret;
        }

        /// <summary>
        /// For every RWF2 line and every face, adds the face's FaceID when the line joins two
        /// consecutive outline points, or else two consecutive points of one of its holes. IDs
        /// already on a line are kept, so the lists only grow.
        /// </summary>
        private static void SetUpLineFaceIDs(RoofWireFaces faces)
        {
            if (faces == null || faces.Count == 0)
                return;

            RoofWireFrame2 rwf2 = faces[0].Parent as RoofWireFrame2;
            RoofWireLines lines = null;
            if (rwf2 != null)
                lines = rwf2.WireLines;

            if (lines != null)
            {
                //Update wire line face ID list: loop among all wire lines and then all faces and see if that wire line is a part of that face
                foreach (var line in lines)
                {
                    foreach (var face in faces)
                    {
                        var pointIDs = face.PointIDs;
                        if (SetupLineFaceIDHelper(line, pointIDs, face.FaceID))
                            continue;

                        // Need to look for IDs of other lines in holes.
                        foreach (var holeObj in face.ChildrenOfType<RoofWireHole>())
                        {
                            SetupLineFaceIDHelper(line, holeObj.PointIDs, face.FaceID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the line in either direction against each side of the ring, wrapping from the
        /// last point to the first, and stops at the first match.
        /// </summary>
        private static bool SetupLineFaceIDHelper(RoofWireLine line, SktIDs pointIds, SktFaceID faceId)
        {
            bool setupPerformed = false;
            for (int i = 0; i < pointIds.Count; i++)
            {
                var pt0Id = pointIds[i];
                var pt1Id = pointIds[i.Next(pointIds.Count)];
                if ((line.Pt1Id == pt0Id && line.Pt0Id == pt1Id) || (line.Pt1Id == pt1Id && line.Pt0Id == pt0Id))
                {
                    if (!line.FaceIDs.Contains(faceId))
                    {
                        line.FaceIDs.Add(faceId);
                    }

                    setupPerformed = true;
                    break;
                }
            }
            return setupPerformed;
        }
       
        /// <summary>
        /// Deletes the hole, every frame line attached to any of its points (not only its sides)
        /// and the points themselves. Returns false when the hole isn't found or the parent is not
        /// a frame.
        /// </summary>
        public bool RemoveRoofWireHole(SktID holeID)
        {
            var sectHole = this.GetByID<RoofWireHole>(holeID);
            if (sectHole == null)
                return false;

            var parent = Parent as RoofWireFrame;
            if (parent == null)
                return false;

            // Collect the lines of the hole polygon.
            var sectHoleIds = sectHole.PointIDs;
            // A corner point touches at least two lines, so the set keeps each line once before
            // deletion.
            HashSet<RoofWireLine> ptLines = new HashSet<RoofWireLine>(); //a point is attached to multiple lines so use hashset to keep it unique
            foreach (SktID ptid in sectHoleIds)
            {
                var lines = parent.GetLinesByPoint(ptid);

                foreach (RoofWireLine line in lines)
                {
                    ptLines.Add(line);
                }
            }

            // Remove hole from face
            DeleteChild(sectHole);

            // Remove lines and points from global list.
            foreach (var rwl in ptLines)
            {
                parent.DeleteChild(rwl);
            }

            foreach (SktID ptid in sectHoleIds)
            {
                parent.DeleteByID(ptid);
            }

            Dirty = true;
            parent.ClearCache();
            ClearRenderList();

            return true;
        }
        /// <summary>
        /// Adds a hole from a polygon and returns its ID, or None when the polygon is null, the
        /// face has no parent, the polygon is not inside the outline within 0.001, or it crosses an
        /// existing hole. The hole is lifted onto the face plane and gets new frame points, a
        /// closed ring of lines of type None and a RoofWireHole child.
        /// </summary>
        public SktID AddRoofWireHole(Polygon holePoly)
        {
            if (holePoly == null)
                return SktID.None;

            // Be sane, we are supposed to add this to a surface
            if (Parent == null)
                return SktID.None;

            var quad = Polygon2D;
            if (!quad.IsPolyInsidePoly(holePoly, 0.001, true))
            {
                return SktID.None;
            }

            Polygons holes = new Polygons();
            this.GetHolePolys(holes);

            foreach (Polygon hole in holes)
            {
                if (holePoly.IntersectXY(hole))
                    return SktID.None;
            }

            PlaneEq plane = GetPolygon().CalcPlaneEquation();
            holePoly.ProjectZToPlane(plane);

            RoofWirePoints points = new RoofWirePoints();

            foreach (PointD pt in holePoly)
            {
                RoofWirePoint point = Parent.AddChildObject<RoofWirePoint>(TypeID.RoofWirePoint);
                point.SetPointXY(pt);
                points.Add(point);
            }

            for (int i = 0; i < points.Count; i++)
            {
                RoofWireLine line = Parent.AddChildObject<RoofWireLine>(TypeID.RoofWireLine);
                line.Pt0Id = points[i].ID;
                // The modulo closes the ring, so the last line runs from the final point back to
                // the first.
                line.Pt1Id =  points[(i + 1) % points.Count].ID;
                line.LineType = RoofWireLineType.None;
            }

            SktIDs ids = new SktIDs(points.Select(point => point.ID).ToArray());

            RoofWireHole sectHole = this.AddChildObject<RoofWireHole>(TypeID.RoofWireHole);
            sectHole.SetPoints(ids);
            sectHole.PrecalcArea = holePoly.Area();
            Dirty = true;
            ClearRenderList();

            return sectHole.ID;
        }

        /// <summary>
        /// Ranking data for one image against this face: covered areas in normalised image
        /// coordinates, the angle to the face normal, and the camera hit point packed as (u, v,
        /// distance) on the face plane.
        /// </summary>
        private class ImageInspectionStats : IDumpableObject
        {
            public string Name;
            private double NormalDot;
            private double NormalAngleDegrees;
            private double _areaIntersection;
            private PointD CameraIntersectionWithPlane;
            private PointD CameraIntersectionWithPlaneOBB;
            private Polygon FacePolygon;
            private Polygon ImagePolygon;
            private Polygon ProjectedFacePolygon;
            public Polygons Intersection;
            public Polygons FaceMinusRectangle;
            public Polygons RectangleMinusFace;
            public Polygons FaceMinusRectangleHoles;
            public Polygons RectangleMinusFaceHoles;
            private double? _areaFaceMinusRectangle;
            private double? _areaRectangleMinusFace;

            /// <summary>
            /// Weights, intervals and the distance threshold for the two ranking comparisons below.
            /// </summary>
            private static double IntersectionWeight = 0.5;
            private static double FaceIntersectWeight = 0.5;
            private static double AngleTestInterval = 15.0;
            private static double LogDistanceBase = 2.0;
            private static double YTestInterval = 3.0;
            private static double DistanceThreshold = 114300.0;

            public string CameraStatus { get; }

            public double AreaProjection_Intersection
            {
                get { return _areaIntersection; }
            }

            public double AreaProjection_Face
            {
                get
                {
                    if (ProjectedFacePolygon != null)
                        return ProjectedFacePolygon.AreaXY();

                    return 0.0;
                }
            }

            /// <summary>
            /// Face-minus-rectangle area, computed once on first access from the pieces minus their
            /// holes; later changes to the lists are not reflected.
            /// </summary>
            public double AreaProjection_FaceMinusRectangle
            {
                get
                {
                    if (!_areaFaceMinusRectangle.HasValue)
                    {
                        double area = 0.0;
                        if (FaceMinusRectangle != null)
                        {
                            foreach (Polygon poly in FaceMinusRectangle)
                                area += poly.AreaXY();
                        }

                        double holesArea = 0.0;
                        if (FaceMinusRectangleHoles != null)
                        {
                            foreach (Polygon poly in FaceMinusRectangleHoles)
                                holesArea += poly.AreaXY();
                        }

                        _areaFaceMinusRectangle = area - holesArea;
                    }

                    return _areaFaceMinusRectangle.Value;
                }
            }

            /// <summary>
            /// Computed once on first access in the same way, pieces minus holes.
            /// </summary>
            public double AreaProjection_RectangleMinusFace
            {
                get
                {
                    if (!_areaRectangleMinusFace.HasValue)
                    {
                        double area = 0.0;
                        if (RectangleMinusFace != null)
                        {
                            foreach (Polygon poly in RectangleMinusFace)
                                area += poly.AreaXY();
                        }

                        double holesArea = 0.0;
                        if (RectangleMinusFaceHoles != null)
                        {
                            foreach (Polygon poly in RectangleMinusFaceHoles)
                                holesArea += poly.AreaXY();
                        }

                        _areaRectangleMinusFace = area - holesArea;
                    }

                    return _areaRectangleMinusFace.Value;
                }
            }

            public ImageInspectionStats(string name, string cameraStatus, double normalDot, double areaIntersection, PointD cameraIntersection, PointD cameraIntersectionOBB, Polygon face, Polygon image, Polygon projectedFace)
            {
                Name = name;
                CameraStatus = cameraStatus;
                NormalDot = normalDot;
                _areaIntersection = areaIntersection;
                CameraIntersectionWithPlane = cameraIntersection;
                CameraIntersectionWithPlaneOBB = cameraIntersectionOBB;
                // The dot product is clamped at 1 before Acos, which would give NaN above 1, so
                // 1.0000001 becomes 0 degrees.
                NormalAngleDegrees = Angle.RadToDeg(Math.Acos(NormalDot > 1.0 ? 1.0 : NormalDot));
                FacePolygon = face;
                ImagePolygon = image;
                ProjectedFacePolygon = projectedFace;
            }

            public override string ToString()
            {
                return Name;
            }

            public string DumpPoints()
            {
                string dump = "[Face =" + FacePolygon.DumpPoints();

                if (ImagePolygon != null)
                    dump = dump + "Image =" + ImagePolygon.DumpPoints();

                if (ProjectedFacePolygon != null)
                    dump = dump + "ProjFace =" + ProjectedFacePolygon.DumpPoints();

                dump += "]";
                return dump;
            }

            /// <summary>
            /// Largest covered image area first.
            /// </summary>
            public static int CompareForNameList(ImageInspectionStats a, ImageInspectionStats b)
            {
                return b._areaIntersection.CompareTo(a._areaIntersection);
            }

            /// <summary>
            /// Score is dot × (0.5 × covered area + 0.5 × fill), where fill is covered area over
            /// the projected face area. Example: dot 0.9, covered 0.4 and face area 0.5 give fill
            /// 0.8 and score 0.54; higher scores sort first.
            /// </summary>
            public static int CompareByFillAndAngle(ImageInspectionStats a, ImageInspectionStats b)
            {
                double aFill = a.AreaProjection_Intersection / a.AreaProjection_Face;
                double aScore = a.NormalDot * (IntersectionWeight * a.AreaProjection_Intersection + FaceIntersectWeight * aFill);

                double bFill = b.AreaProjection_Intersection / b.AreaProjection_Face;
                double bScore = b.NormalDot * (IntersectionWeight * b.AreaProjection_Intersection + FaceIntersectWeight * bFill);

                return bScore.CompareTo(aScore);
            }

            /// <summary>
            /// Stages, each deciding only on a tie in the one before: cameras within 114300 first,
            /// then 15-degree angle buckets, then log-2 distance buckets with the farther first,
            /// then the right-basis offset rounded in steps of 3 (larger first), then the up-basis
            /// offset ascending. Angles of 10 and 14 degrees share bucket 0, while 16 falls in
            /// bucket 1.
            /// </summary>
            public static int CompareForNameList_V2(ImageInspectionStats a, ImageInspectionStats b)
            {
                // Images closer than the distance threshold come first
                int aBeyond = a.CameraIntersectionWithPlaneOBB.Z.CompareTo(DistanceThreshold);
                int bBeyond = b.CameraIntersectionWithPlaneOBB.Z.CompareTo(DistanceThreshold);
                int result = aBeyond.CompareTo(bBeyond);
                if (result != 0)
                    return result;

                // Then by angle to the face normal, in intervals
                double aAngle = Math.Floor(a.NormalAngleDegrees / AngleTestInterval);
                double bAngle = Math.Floor(b.NormalAngleDegrees / AngleTestInterval);
                result = aAngle.CompareTo(bAngle);
                if (result != 0)
                    return result;

                // Then by distance on a log scale
                double aLogDistance = Math.Floor(Math.Log(a.CameraIntersectionWithPlaneOBB.Z, LogDistanceBase));
                double bLogDistance = Math.Floor(Math.Log(b.CameraIntersectionWithPlaneOBB.Z, LogDistanceBase));
                result = bLogDistance.CompareTo(aLogDistance);
                if (result != 0)
                    return result;

                // Then by position along the face
                double aY = Math.Round(a.CameraIntersectionWithPlaneOBB.Y / YTestInterval);
                double bY = Math.Round(b.CameraIntersectionWithPlaneOBB.Y / YTestInterval);
                result = bY.CompareTo(aY);
                if (result != 0)
                    return result;

                return a.CameraIntersectionWithPlaneOBB.X.CompareTo(b.CameraIntersectionWithPlaneOBB.X);
            }
        }
    }
}
