/*
 * Represents a reference line: a polyline held in a RefLineGeom child object, with a base height,
 * height and width that give it a 3D box. Its PI element type gives it a role such as rain gutter
 * or ridge vent. Most geometry calls go through GetLine to that child. This class adds per-type
 * visibility, picking against a lazily built box cache, edit-handle offsets, measurements and
 * quantity variables. The parent surface (roof face, wire face, wall, exterior surface, room or
 * level) supplies the plane and normal used for projection, 3D picking and measurement offsets.
 * Changes to geometry or size clear _boundingCube and the render list so the next pick or draw
 * rebuilds them, and Read and Write persist the scalar state by tag.
 */
#region Namespace Declaration
namespace Sketch.Busi
{
    using Sketch.CoreInterface;
    using Sketch;
    using Sketch.Sys;
    using Sketch.CoreEnumerations;
    using Sketch.Interface.Extras;
    using Sketch.Utils;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    #endregion Namespace Declaration

    #region Type Declaration
    [Serializable]
    public class RefLine : Busi.Dimensioned, IHasPolygon
    {
        #region Private Static Variables Declaration (13)
        /// <summary>
        /// Shared by all instances and guarded by the lock on _varDefs. Records whether the cached
        /// variable list was last built with the non-line-item DAG entry, which forces a rebuild on
        /// the next request.
        /// </summary>
        private static bool _lastVarDefRequestWasNonLineItem;
        /// <summary>
        /// Unit system the cached variable list was built for; a mismatch with GetIsMetric on a
        /// later request clears and rebuilds the list.
        /// </summary>
        private static bool _lastVarDefWasMetric;
        #endregion Private Static Variables Declaration

        #region Public Const Variables
        /// <summary>
        /// Offset of 127 dimension units. It lifts roof or zero-height lines when picking and
        /// bounding, sets the end-dot radius on wall surfaces, and is the third range argument of
        /// the size properties.
        /// </summary>
        public const double SURFACE_OFFSET = 127;

        // The measurement set GetMeasurements gives the segment lengths for; named here, the
        // tree holds no set flags for it, so Linear takes the first bit.
        [Flags]
        private enum SetFlags : ulong
        {
            Linear = 0x1,
        }
        /// <summary>
        /// Conversion factors from internal dimension units; their ratio 1524/5000 is 0.3048, so
        /// both describe one unit scale. GetVariable divides lengths by one of them and volumes by
        /// its cube.
        /// </summary>
        private const double DIMUNITS_PER_METER = 5000;
        private const double DIMUNITS_PER_FOOT = 1524;
        #endregion

        #region Private Variables Declaration (22)

        /// <summary>
        /// Roof face whose plane the line lies in when the parent is a Roof2. FindContainRoofFace
        /// fills it lazily, and GetContainerPlaneEq and GetContainerNormal reuse it.
        /// </summary>
        private SktFaceID _containRoofFace;
        private int _mainItemID;
        private double _height;
        private double _width;
        private double _baseHeight;
        private int _lineColor;
        private int _lineTextureID;
        /// <summary>
        /// Per-end wall attachments: index 0 is the first control point and 1 the second. A
        /// non-None entry makes PlanDisplay draw a filled dot at that end.
        /// </summary>
        private SktID[] _walls;
        /// <summary>
        /// Distance and side for each end, kept in step with _wallSide; SetWallDist writes both and
        /// GetWallDist returns both.
        /// </summary>
        private double[] _wallDist;
        private int[] _wallSide;
        private bool _isBeam;
        private BEAM_POSITION _beamPos;
        /// <summary>
        /// Bit flags; bit 1 marks the line invalid, so zero, as after construction, reads as valid.
        /// </summary>
        private UInt32 _flags;
        /// <summary>
        /// Box polygons used for 3D ray picking in CameraSelect. Empty means stale, and each change
        /// of position or size in this class clears it.
        /// </summary>
        private RenderList _boundingCube;
        private bool _underStairs;
        private SktID _attachedToObjId;
        private bool _attachedToFace;
        /// <summary>
        /// Material stored in double-sided form by SetRenderMaterial; GetRenderMaterial hands it
        /// out only for rain gutters.
        /// </summary>
        private SktMaterialInfo _renderMaterial;
        #endregion Private Variables Declaration

        #region Public Get Set Variables Declaration (14)

        /// <summary>
        /// Offset of the line above its reference plane, checked against 0 and
        /// DimDefs.MaxRefObjBase when set through SetProperty.
        /// </summary>
        public double BaseHeight
        {
            get { return _baseHeight; }
            set { _baseHeight = value; }
        }

        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Copied onto the RefLineGeom child before each plan and camera display; Read recomputes
        /// it as true for gutters and ridge vents.
        /// </summary>
        public bool ForceDims { get; set; }
        /// <summary>
        /// When true the line draws nothing in plan or camera views and CanSelect rejects it.
        /// </summary>
        public bool Hidden { get; set; }

        public int LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        public int LineTextureID
        {
            get { return _lineTextureID; }
            set { _lineTextureID = value; }
        }

        public bool IsBeam
        {
            get { return _isBeam; }
            set { _isBeam = value; }
        }

        public BEAM_POSITION BeamPosition
        {
            get { return _beamPos; }
            set { _beamPos = value; }
        }

        /// <summary>
        /// Stored inverted: setting true clears bit 1 of _flags, setting false sets it.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return !SktMath.IsFlagOn(_flags, 1u);
            }
            set
            {
                SktMath.AssignFlag(ref _flags, 1u, !value);
            }
        }

        public SktID AttachedToObjId
        {
            get { return _attachedToObjId; }
            set { _attachedToObjId = value; }
        }

        public bool AttachedToFace
        {
            get { return _attachedToFace; }
            set { _attachedToFace = value; }
        }

        public bool UnderStairs
        {
            get { return _underStairs; }
            set { _underStairs = value; }
        }

        /// <summary>
        /// Gutters get their own draw props, point-move-only edit handles, a render material, a
        /// normal taken from the attached wire line, and a move constraint.
        /// </summary>
        public bool IsRainGutter
        {
            get { return this.PIElementType == "RAINGUTTER"; }
        }

        public bool IsRidgeVent
        {
            get
            {
                return PIElementType == PI_TYPE_VENT ||
                       PIElementType == PI_TYPE_VENT_RIDGE;
            }
        }

        /// <summary>
        /// Picks the drawing style by role; the gutter test runs first, and anything that is
        /// neither gutter nor ridge vent uses the generic reference-object style.
        /// </summary>
        public DrawingProps DrawingProps
        {
            get
            {
                if (IsRainGutter)
                    return DrawingProps.RAIN_GUTTER;
                if (IsRidgeVent)
                    return DrawingProps.RIDGE_VENT;
                return DrawingProps.REF_OBJECT;
            }
        }

        #endregion Public Get Set Variables Declaration

        #region Public Static Variables Declaration (10)

        /// <summary>
        /// Single variable-definition list shared by every instance; GetVariableDefs clears and
        /// refills it in place under a lock on this object.
        /// </summary>
        private static readonly VariableDefs _varDefs = new VariableDefs();
        /// <summary>
        /// Culture name the cached list was built in, since its labels come from localized
        /// resources.
        /// </summary>
        private static string _lastVarDefLanguage = Thread.CurrentThread.CurrentCulture.Name;
        /// <summary>
        /// Default sizes multiply each style's line width by 127, so a line width of 2 gives a
        /// default width of 254.
        /// </summary>
        public readonly static double DefaultGutterWidth = DrawProps.GetDrawProp(DrawingProps.RAIN_GUTTER).LineWidth
                                                            * 127.0;
        public readonly static double DefaultRidgeVentWidth = DrawProps.GetDrawProp(DrawingProps.RIDGE_VENT).LineWidth
                                                            * 127.0;
        public readonly static double DefaultOffRidgeVentWidth = DrawProps.GetDrawProp(DrawingProps.OFFRIDGE_VENT).LineWidth
                                                            * 127.0;
        /// <summary>
        /// Default colors come straight from the gutter, ridge-vent and off-ridge-vent drawing
        /// styles.
        /// </summary>
        public readonly static int DefaultGutterColor = DrawProps.GetDrawProp(DrawingProps.RAIN_GUTTER).LineColor;
        public readonly static int DefaultRidgeVentColor = DrawProps.GetDrawProp(DrawingProps.RIDGE_VENT).LineColor;
        public readonly static int DefaultOffRidgeVentColor = DrawProps.GetDrawProp(DrawingProps.OFFRIDGE_VENT).LineColor;

        #endregion

        #region RefLine default virtual functions (18)

        /// <summary>
        /// Adds the Dimensioned type IDs first, then RefLine, so IsA checks for either succeed on a
        /// RefLine.
        /// </summary>
        public static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RefLine);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Built once and passed to every RefLine through the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Starts with both wall ends unattached, zero wall distances and sides, beam position
        /// DROPPED, and the line color from the reference-object drawing style.
        /// </summary>
        public RefLine(ObjectsContainer container, SktID objID)
            : base(container, TypeID.RefLine, objID, _typeIDs)
        {
            _walls = new SktID[2];
            _wallDist = new double[2];
            _wallSide = new int[2];
            _containRoofFace = SktFaceID.None;
            _beamPos = BEAM_POSITION.DROPPED;
            // Prefix for user viewable code.
            AbbrevPrefix = "LN";

            // The geometry child is created only for new objects. While reading, none is added
            // here, and GetLine throws until a RefLineGeom child exists.
            CreateChildLineDoodad();

            // The line color.
            _lineColor = DrawProps.GetDrawProp(DrawingProps.REF_OBJECT)._lineColor;
            _lineTextureID = 0;
            // Wall surface handles (IDs) - to allow segment relocation in the plan view
            _walls[0] = SktID.None;
            _walls[1] = SktID.None;
            _wallDist[0] = _wallDist[1] = 0;
            _wallSide[0] = _wallSide[1] = 0;

            _boundingCube = new RenderList();
            _attachedToObjId = SktID.None;
            _attachedToFace = false;

            // Lines loaded from a stream are not renamed here.
            if (!container.IsReading)
            {
                Name = "RefLine1";
            }
        }

        /// <summary>
        /// Inside a roof wire-frame group in wire-face-group mode, the line reports the group of
        /// the object it is attached to. If that object is missing or not Dimensioned, or in any
        /// other case, the base group is used.
        /// </summary>
        public override Busi.Group GetGroup()
        {
            if (Parent is RoofWireFrameGroup)
            {
                Level level = GetLevel();
                if(level.IsWireFaceGroupMode)
                {
                    Dimensioned attachedToObj = level.GetByID<Base>(AttachedToObjId) as Dimensioned;

                    if (attachedToObj != null)
                    {
                        return attachedToObj.GetGroup();
                    }
                }
                else
                {
                    return base.GetGroup();
                }
            }
    
            return base.GetGroup();
        }


        /// <summary>
        /// Elevation views use only the base class plan drawing, without this class's visibility
        /// checks, child drawing or end dots.
        /// </summary>
        public override void ElevationDisplay(DisplayParams dp)
        {
            base.PlanDisplay(dp);
        }

        /// <summary>
        /// All vent subtypes. The display methods hide these unless ValbenixItemsModeIsOn, but
        /// ridge vents are exempt.
        /// </summary>
        bool IsRoofVent()
        {
            return PIElementType == PI_TYPE_VENT
                || PIElementType == PI_TYPE_VENT_ATTIC
                || PIElementType == PI_TYPE_VENT_EXHAUST
                || PIElementType == PI_TYPE_VENT_PIPEJACK
                || PIElementType == PI_TYPE_VENT_RIDGE;
        }

        /// <summary>
        /// Draws the geometry child only in the flagged passes, then the base drawing, then filled
        /// dots at the ends that have a wall ID.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            if (Hidden)
                return;

            SelectiveViewMode piVisibilityMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            RefLineGeom l = GetLine();
            // A line is skipped when its category is hidden, when it is a roof vent other than a
            // ridge vent and ValbenixItemsModeIsOn is off, or when it is a rain gutter while
            // EDF_HIDE_SMOKE is on.
            if (piVisibilityMode == SelectiveViewMode.HIDE || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) ||
                (!ValbenixItemsModeIsOn() && IsRoofVent() && !IsRidgeVent) ||
                (PIElementType == "RAINGUTTER" && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) )
                return;

            // Pushed into the child before each draw so the child uses the current setting.
            l.ForceDims = ForceDims;

            // The child draws only in these display passes; any other pass goes straight to the
            // base drawing.
            if (SktMath.IsFlagOn(dp.dispFlags, (uint)(DisplayFlags.NORENDER | DisplayFlags.SELECTED
                | DisplayFlags.EDITED | DisplayFlags.DRAGGED | DisplayFlags.DIM | DisplayFlags.BASE_LINE)))
            {
                l.PlanDisplay(dp);
                    
            }

            base.PlanDisplay(dp);

            // Outline mode, from the display flag or the selective view, draws the end dots at z
            // order 0; otherwise they go at 8.
            bool drawAsOutline = SktMath.IsFlagOn(dp.dispFlags, (UInt32)DisplayFlags.DISPLAY) || piVisibilityMode == SelectiveViewMode.OUTLINE;

            dp.engine.SetZOrder(drawAsOutline ? 0 : 8);
            // Dots on a wall surface use radius SURFACE_OFFSET (127); on other parents they use
            // 381, three times that.
            if (Parent.IsA(TypeID.WallSurface))
            {
                if (_walls[0] != SktID.None)
                {
                    PointD pt = l.GetControlPoint(0);

                    // Display fill dots.
                    dp.engine.Ellipse(pt, RefLine.SURFACE_OFFSET, RefLine.SURFACE_OFFSET,
                        RenderFillType.RFT_FILL, 0.0);
                }

                if (_walls[1] != SktID.None)
                {
                    PointD pt = l.GetControlPoint(1);

                    // Display fill dots.
                    dp.engine.Ellipse(pt, RefLine.SURFACE_OFFSET, RefLine.SURFACE_OFFSET,
                        RenderFillType.RFT_FILL, 0.0);
                }
            }
            else
            {
                if (_walls[0] != SktID.None)
                {
                    PointD pt = l.GetControlPoint(0);

                    // Display fill dots.
                    dp.engine.Ellipse(pt, 381, 381,
                        RenderFillType.RFT_FILL, 0.0);
                }

                if (_walls[1] != SktID.None)
                {
                    PointD pt = l.GetControlPoint(1);

                    // Display fill dots.
                    dp.engine.Ellipse(pt, 381, 381,
                        RenderFillType.RFT_FILL, 0.0);
                }

            }
        }

        /// <summary>
        /// Unlike PlanDisplay, this also honours the geometry child's own selective view mode, and
        /// only the child draws.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            if (Hidden)
                return;

            RefLineGeom l = GetLine();
            l.ForceDims = ForceDims;

            SelectiveViewMode piVisibilityMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            SelectiveViewMode lineVisibilityMode = l.GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (piVisibilityMode == SelectiveViewMode.HIDE || lineVisibilityMode == SelectiveViewMode.HIDE || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) ||
                (!ValbenixItemsModeIsOn() && IsRoofVent() && !IsRidgeVent) ||
                (PIElementType == "RAINGUTTER" && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) )
                return;

            // The two delegates set the engine's current object ID to this line's ID around the
            // child's drawing, and reset it to 0 with an empty name afterwards.
            using (Cage cage = new Cage(
                delegate() { dp.engine.SetCurrentObjectID((long)this.ID, "wallopening"); },
                delegate() { dp.engine.SetCurrentObjectID(0, ""); }
            ))
            {
                l.CameraDisplay(dp);
            }
        }

        /// <summary>
        /// After a successful base copy, copies scalar state, wall data and attachment from another
        /// RefLine. Returns false if the source is not a RefLine. _containRoofFace, the pick cube,
        /// ForceDims and Hidden keep this object's own values. FixupIDs later remaps the copied
        /// IDs.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            if (!srcObj.IsA(TypeID.RefLine))
                return false;

            RefLine refLine = (RefLine)srcObj;

            _flags = refLine._flags;
            _mainItemID = refLine._mainItemID;
            _baseHeight = refLine._baseHeight;
            _height = refLine._height;
            _width = refLine._width;
            _lineColor = refLine._lineColor;
            _lineTextureID = refLine._lineTextureID;
            _walls[0] = refLine._walls[0];
            _walls[1] = refLine._walls[1];
            _wallDist[0] = refLine._wallDist[0];
            _wallDist[1] = refLine._wallDist[1];
            _wallSide[0] = refLine._wallSide[0];
            _wallSide[1] = refLine._wallSide[1];
            _isBeam = refLine._isBeam;
            _beamPos = refLine._beamPos;
            _underStairs = refLine._underStairs;
            _attachedToObjId = refLine._attachedToObjId;
            _attachedToFace = refLine._attachedToFace;

            // Routed through SetRenderMaterial so the copy also ends up double-sided.
            SetRenderMaterial(refLine._renderMaterial);

            return true;
        }

        /// <summary>
        /// Any transform makes the pick cube stale; CameraSelect rebuilds it on the next pick.
        /// </summary>
        public override void Transform(Transform transform, Base pSource)
        {
            base.Transform(transform, pSource);
            _boundingCube.Clear();
        }

        /// <summary>
        /// Keeps the line on its wall or exterior surface after the surface changes: each control
        /// point is snapped onto the surface line, then validity is recomputed. Other parents, or a
        /// surface that gives no line, leave the points untouched.
        /// </summary>
        public override void WallMoved()
        {
            LineSeg limits = null;

            if (Parent == null)
                return;

            if (Parent.IsA(TypeID.WallSurface))
            {
                WallSurface surf = Parent as WallSurface;
                if (surf != null)
                    limits = surf.GetSurfaceLine();
            }
            else if (Parent.IsA(TypeID.ExteriorSurface))
            {
                ExteriorSurface extsurf = Parent as ExteriorSurface;
                if (extsurf != null)
                    limits = extsurf.Get2DSegment();
            }
            if (limits == null)
                return;

            GeomD pts = GetControlPoints();
            RefLineGeom l = GetLine();
            for (int i = 0; i < pts.Count; ++i)
            {
                PointD pt = pts[i];
                // Snaps in XY with tolerance 1e-6 and writes the result back to the child at the
                // same index.
                pt = limits.SnapPointXY(pt, 1e-6);
                l.SetControlPoint(i, pt);
            }

            ValidatePosition();
            _boundingCube.Clear();
        }

        /// <summary>
        /// Moving either end reruns the full snap of all points through WallMoved.
        /// </summary>
        public override void VertexMoved(int end)
        {
            WallMoved();
        }

        /// <summary>
        /// For roof or wire-frame parents, returns true when some face holds all the control
        /// points. For example, a two-point line spanning two faces gets no ALL_IN_POLY entry and
        /// returns false; this branch leaves IsValid as it was. For wall surfaces the result is
        /// also stored in IsValid. Any other parent is valid.
        /// </summary>
        public override bool ValidatePosition()
        {
            Base parent = Parent;
            if (parent.IsA(TypeID.Roof2) ||
                parent.IsA(TypeID.RoofWireFace) ||
                parent.IsA(TypeID.RoofWireFrameGroup))
            {
                Level level = parent.GetLevel();
                GeomD pts = GetControlPoints();
                List<PointsInPoly> inPolys;
                inPolys = PtInPoly.AllPointsInRoofOrWireFrameFace(level, pts);
                bool allPointsInPolys = false;
                for (int i = 0; i < inPolys.Count; i++)
                {
                    if (inPolys[i] == PointsInPoly.ALL_IN_POLY)
                    {
                        allPointsInPolys = true;
                        break;
                    }
                }

                if (allPointsInPolys)
                {
                    return true;
                }
                else
                    return false;
            }
            else if (parent.IsA(TypeID.WallSurface))
            {
                WallSurface wall = (WallSurface)parent;
                GeomD pts = GetControlPoints();
                bool allInside = wall.ArePtsInside(pts, false);
                IsValid = allInside;
                return allInside;
            }

            IsValid = true;
            return true;
        }

        /// <summary>
        /// After CanSelect passes, picking is delegated to the geometry child; 0 means no hit.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            if (!CanSelect(dp))
                return 0;
            return GetLine().InheritedPlanSelect(dp, pt, record);
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            if (!CanSelect(dp))
                return 0;
            return GetLine().InheritedPlanSelect(dp, rect);
        }

        /// <summary>
        /// Roof-class lines follow the roof hide and outline settings; all other lines follow the
        /// reference-area settings.
        /// </summary>
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            if (_piElementClass == RefLine.PI_CLASS_ROOF)
            {
                hide = SelectiveViewFlags.ROOFS_HIDE;
                outline = SelectiveViewFlags.ROOFS_OUTLINE;
            }
            else
            {
                hide = SelectiveViewFlags.REFERENCE_AREAS_HIDE;
                outline = SelectiveViewFlags.REFERENCE_AREAS_OUTLINE;
            }
            return true;
        }

        /// <summary>
        /// Outline mode also blocks selection, so outlined lines stay visible but cannot be picked.
        /// Lines on wall or exterior surfaces cannot be picked in plan view, and under-stairs lines
        /// need SHOW_ROOF on.
        /// </summary>
        public override bool CanSelect(DisplayParams dp)
        {
            if (Hidden) return false;
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) return false; // PI element category is hidden
            SelectiveViewMode piVisibilityMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (piVisibilityMode == SelectiveViewMode.HIDE || piVisibilityMode == SelectiveViewMode.OUTLINE ||
                (Parent.IsA(TypeID.WallSurface) && dp.view.Type == View.ViewType.Plan) ||
                (Parent.IsA(TypeID.ExteriorSurface) && dp.view.Type == View.ViewType.Plan) ||
                (!dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.SHOW_ROOF) && UnderStairs))
                return false;
            return true;
        }

        /// <summary>
        /// Tests the ray from nearPt to farPt against boxes built lazily into _boundingCube, one
        /// box per segment. Returns 1 on a hit, with intersectPt and t from the render list,
        /// otherwise 0 with both left at the origin and zero.
        /// </summary>
        public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
        {
            intersectPt = PointD.Origin;
            t = 0;
            SelectiveViewMode piVisibilityMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (piVisibilityMode == SelectiveViewMode.HIDE ||
                piVisibilityMode == SelectiveViewMode.OUTLINE)
                return 0;

            if (_boundingCube.IsEmpty())
            {
                GeomD pts = GetLine().GetControlPoints();
                // Fewer than two points gives no segment, so nothing can be hit and the cache
                // stays empty.
                if (pts.Count < 2)
                    return 0;

                // set the reference object's vertical position
                double bh = (_baseHeight < 0 ? 0 : _baseHeight);
                // force the baseline up above the roof.
                // if the object has no height, perhaps it's a direction line
                // so, we will create a small 3D box anyway
                if (_height == 0 || (Parent != null && Parent.IsA(TypeID.Roof2)))
                    bh += RefLine.SURFACE_OFFSET;

                // Each box sits at the segment midpoint raised by bh plus half the height. It is
                // as long as the segment, with width and height defaulting to 381 when not
                // positive. Example: height 0 and base 0 give bh 127, so a 381 by 381 box sits at
                // midpoint Z + 127.
                for (int si = 0; si < pts.Count - 1; si++)
                {
                    LineSeg side = pts.GetSide(si);
                    PointD mp = side.GetMidPoint();

                    mp = mp.AddZ(bh + _height / 2.0); // make base of box coincide with world XY plane
                    PointD normal = side.GetVector();   // Normal of ref line in the plane normal
                    PointD nth = GetContainerNormal(); // the normal of the plane the reflines sits in
                    PointD pnth = PointD.CrossProduct(normal, nth); // perpendicular normal to plane of reflines CROSS normal to refline

                    Polygons polyCache = new Polygons();
                    dp.engine.Cube(mp, normal, pnth, nth, side.GetLength(),
                        _width > 0 ? _width : 381, _height > 0 ? _height : 381,
                        polyCache);
                    foreach (Polygon pl in (List<Polygon>)polyCache)
                    {
                        _boundingCube.Polygon(pl, 0);
                    }
                }
                _boundingCube.SetWasRendered(true);
            }

            if (_boundingCube.RayIntersects(nearPt, farPt, out intersectPt, out t))
                return 1;
            return 0;
        }

        /// <summary>
        /// Takes the child's handles, keeps only point-move handles for gutters, shifts each one by
        /// GetEditHandleOffsetVector and sets its owner to this object. Returns false if the child
        /// gives no handles.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            EHInfos line = new EHInfos();
            if (!GetLine().GetEditHandleInfos(dp, line))
                return false;

            if (IsRainGutter)
            {
                // Runs backwards so each RemoveAt leaves the indices still to be visited
                // unchanged.
                for (int iEH = line.Count - 1; iEH >= 0; --iEH)
                    if (line[iEH].ehType != SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
                        line.RemoveAt(iEH);
            }

            PointD offset = GetEditHandleOffsetVector(dp);

            foreach (EditHandleInfo ehInfo in line)
            {
                ehInfo.pObj = this;
                ehInfo.point += offset;
            }

            ehInfos.AddRange(line);
            return true;
        }

        /// <summary>
        /// Applies the same offset as GetEditHandleInfos, so a queried handle point matches where
        /// it is drawn.
        /// </summary>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            bool got = GetLine().GetEditHandlePt(dp, ehType, ehID, out pt);
            if (got)
            {
                PointD offset = GetEditHandleOffsetVector(dp);
                pt += offset;
            }
            return got;
        }

        /// <summary>
        /// Remaps both wall IDs and the attached object ID through fixup before the base remap. A
        /// property cannot be passed by ref, so each ID goes through a local.
        /// </summary>
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            SktID ID = _walls[0];
            fixup.FixupID(ref ID);
            _walls[0] = ID;

            ID = _walls[1];
            fixup.FixupID(ref ID);
            _walls[1] = ID;

            ID = this.AttachedToObjId;
            fixup.FixupID(ref ID);
            AttachedToObjId = ID;

            base.FixupIDs(fixup);
        }

        /// <summary>
        /// Reads each field by tag after the base read; missing attachment tags fall back to None
        /// and false. Colors from objects with Version below 121 are converted from BGR to ARGB.
        /// ForceDims is not stored but derived from the element type.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;

            stream.ReadField(SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, ref _mainItemID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _baseHeight);
            stream.ReadField(SketchTag.ATTR_SKT_FN_HEIGHT, ref _height);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIDTH, ref _width);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL0, ref _walls[0]);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL1, ref _walls[1]);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL0_DIST, ref _wallDist[0]);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL1_DIST, ref _wallDist[1]);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL0_SIDE, ref _wallSide[0]);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL1_SIDE, ref _wallSide[1]);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_BEAM, ref _isBeam);
            // The beam position is stored as an int, as Write writes it, and cast back to
            // BEAM_POSITION.
            int beamPos = (int)_beamPos;
            stream.ReadField(SketchTag.ATTR_SKT_FN_BEAM_POS, ref beamPos);
            _beamPos = (Busi.BEAM_POSITION)beamPos;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_UNDER_STAIRS, ref _underStairs);
            if (!stream.ReadField(SketchTag.ATTR_SKT_FN_ATTACHED_OBJ_ID, ref _attachedToObjId))
                _attachedToObjId = SktID.None;
            if (!stream.ReadBool(SketchTag.ATTR_SKT_FN_ATTACHED_TO_FACE, ref _attachedToFace))
                _attachedToFace = false;

            int version = this.Version;
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref _lineColor);
            if (version < 121)
                _lineColor = DrawProps.BgrToArgb(_lineColor);       // translate old to new
            stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _lineTextureID);

            SktMaterialInfo mtlInfo = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL);
            SetRenderMaterial(mtlInfo);

            ForceDims = IsRainGutter || IsRidgeVent;
            return true;
        }

        /// <summary>
        /// Writes the tags that Read reads; the render material is written only when set.
        /// ForceDims, Hidden and _containRoofFace are not written.
        /// </summary>
        [SktSketchSchemaSimpleType(TAG ="ATTR_SKT_FN_BEAM_POS", TypeOfData =SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Busi.BEAM_POSITION")]
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, _mainItemID);
            stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _baseHeight);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HEIGHT, _height);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _lineColor);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _lineTextureID);
            if (_renderMaterial != null)
                _renderMaterial.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIDTH, _width);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL0, _walls[0]);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL1, _walls[1]);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL0_DIST, _wallDist[0]);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL1_DIST, _wallDist[1]);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL0_SIDE, _wallSide[0]);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL1_SIDE, _wallSide[1]);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_BEAM, _isBeam);
            stream.WriteField(SketchTag.ATTR_SKT_FN_BEAM_POS, (int)_beamPos);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_UNDER_STAIRS, _underStairs);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ATTACHED_OBJ_ID, _attachedToObjId);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_ATTACHED_TO_FACE, _attachedToFace);
        }

        /// <summary>
        /// Lifts the base cube by _baseHeight, plus SURFACE_OFFSET for zero-height or roof lines.
        /// This is the lift rule of CameraSelect without its clamp of negative base heights to 0.
        /// Example: base 254 on a roof raises both corners by 381.
        /// </summary>
        public override BoundingCube GetBoundingCube(DisplayParams dp)
        {
            BoundingCube cube = base.GetBoundingCube(dp);

            double bh = _baseHeight;
            if (_height == 0 || (Parent != null && Parent.IsA(TypeID.Roof2)))
                bh += RefLine.SURFACE_OFFSET;

            PointD min = cube.Lo.AddZ(bh);
            PointD max = cube.Hi.AddZ(bh);
            return new BoundingCube(min, max);
        }

        /// <summary>
        /// Answers quantity variables after UnformatVarName, matching case-insensitively. LF and LM
        /// both give length in the document's unit, V the box volume, EA a count of 1, and DAG,
        /// when requested, the height of the lowest point above the floor. Example: an imperial
        /// length of 3048 gives 2; a metric length of 10000 gives 2.
        /// </summary>
        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            string upperCibn = variable;
            UnformatVarName(ref upperCibn);
            value = 0;
            bool isMetric = GetIsMetric();
            string caps = upperCibn.ToUpper();
            if (caps.Equals("LF") || caps.Equals("LM"))
            {
                value = GetLength() / (isMetric ? DIMUNITS_PER_METER : DIMUNITS_PER_FOOT);
                return true;
            }
            else if (caps.Equals("V"))
            {
                // Negative width or height count as 0. Example: 1524 long, 1524 wide and 3048 high
                // in imperial gives 2 cubic feet.
                double length = GetLength();
                double width = Math.Max(0, Width);
                double height = Math.Max(0, Height);
                double volume = length * width * height;
                value = volume / (isMetric ? DIMUNITS_PER_METER * DIMUNITS_PER_METER * DIMUNITS_PER_METER
                                           : DIMUNITS_PER_FOOT * DIMUNITS_PER_FOOT * DIMUNITS_PER_FOOT);
                return true;
            }
            else if (caps.Equals("EA"))
            {
                value = 1;
                return true;
            }
            else if (includeNonLineItemVariables && caps.Equals("DAG"))
            {
                // Lowest Z among the control points, minus the level floor elevation, divided by
                // the unit; for example, 6096 above a floor at 3048 in imperial gives 2.
                double mySelfZ = ((GeomD)GetControlPointsAsPoly()).GetMinZ();
                double unit = isMetric ? DIMUNITS_PER_METER : DIMUNITS_PER_FOOT;
                value = (mySelfZ - GetLevel().FloorElev) / unit;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The cache is cleared when this request or the previous one included non-line-item
        /// variables, or when the UI culture or unit system changed. So a plain request that
        /// follows a DAG request rebuilds without DAG.
        /// </summary>
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            lock (_varDefs)
            {
                if (includeNonLineItemVariables || _lastVarDefRequestWasNonLineItem || Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
                    || GetIsMetric() != _lastVarDefWasMetric)
                {
                    _varDefs.Clear();
                    _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
                    _lastVarDefWasMetric = GetIsMetric();
                }
                // Recorded after the check so the next call knows whether DAG is in the cache.
                _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;

                // The list is cached after the first build and rebuilt when the document's unit
                // system differs from the one it was built for.
                if (_varDefs.Count == 0)
                {
                    if (!GetIsMetric())
                        _varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RC.GetStr("LENGTH")));
                    else
                        _varDefs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RC.GetStr("LENGTH")));
                    
                    if (includeNonLineItemVariables)
                    {
                        SKT_DIM_UNIT unitType = (GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_INCH);
                        _varDefs.Add(new VariableDef("DAG", unitType, 1, Sketch.Data.Res.RS.VAR_DIST_ABOVE_GROUND));
                    }
                }
                // Builds the returned list from the cache while still holding the lock.
                return new VariableDefs(_varDefs);
            }
        }

        /// <summary>
        /// Offers length, volume and count variables when only defaults are wanted, when the point
        /// hits the line in plan, or for a buddy request. DAG is not offered here.
        /// </summary>
        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
        {
            if (defaultsOnly || PlanSelect(dp, pt) != 0 || buddy)
            {
                if (!GetIsMetric())
                    variables.Add(CreateVariableRef(FormatLongVarName("LF")));
                else
                    variables.Add(CreateVariableRef(FormatLongVarName("LM")));
                variables.Add(CreateVariableRef(FormatLongVarName("V")));
                variables.Add(CreateVariableRef(FormatLongVarName("EA")));
                return true;
            }
            return false;
        }
        #endregion RefLine default virtual functions

        #region RefLine Dimensions and Measurements Overrides (4)
     
        /// <summary>
        /// Adds one linear measurement per segment when the Linear set is asked for. The ID carries
        /// the segment index, OR'd with MSRL_USE_Z when the parent plane is not horizontal.
        /// Example: an open line with 4 points yields 0, 1, 2; a loop with 4 points yields 0 to 3.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (!Measurable.AllowMeasurements(this.Document, this))
                return false;

            RefLineGeom l = GetLine();
            
				// linear
            if (SktMath.IsFlagOn(sets, (ulong)SetFlags.Linear))
            {
                uint mah;
                PointD nrml = GetContainerNormal();
                // Horizontal means the parent normal is +Z or -Z within 1e-6.
                bool isHoriz = nrml.IsEqualOrOpposite(new PointD(0, 0, 1), 1e-6);
                mah = isHoriz ? 0 : (uint)MSR_TYPE.MSRL_USE_Z;
                
                for (uint i = 0; i < l.GetNumControlPoints() - (l.IsLoop ? 0 : 1); ++i)
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)(i | mah), is3D, this.Document));
            }
            return true;
        }

        /// <summary>
        /// The edge index is the measurement ID with MSRL_USE_Z masked off. In 3D the measurement
        /// is pushed off the line by half a handle size along the parent normal and by a full
        /// handle size along the in-plane perpendicular to that edge.
        /// </summary>
        public override bool GetLinearMeasurement( LinearMeasurement mmt, out PointD pt0, out PointD pt1 )
        {
            RefLineGeom l = GetLine();

            bool okay = l.GetLinearMeasurement(mmt, out pt0, out pt1);

            // This just means to ask for display of the measurement.
	        mmt.SetDisplayFlags( mmt.GetDisplayFlags() | (uint)MSR_TYPE.MSRL_USE_Z );

            if (mmt.Is3D)
            {
                double epsilon = EditHandle.EditHandleSize();
                PointD nrml = GetContainerNormal();
                PointD pnth = PointD.CrossProduct(nrml, l.GetEdgeVector(mmt.GetID() & ~(uint)MSR_TYPE.MSRL_USE_Z));

                mmt.Container3D.Add(new LMC_OffsetAlongVec(nrml, 0.5 * epsilon, false/*ignoreReversedFlag*/,
                    true/* dontReverseDirection */));
                mmt.Container3D.Add(new LMC_OffsetAlongVec(pnth, epsilon, false/*ignoreReversedFlag*/,
                    true/* dontReverseDirection */));
            }

            return okay;
        }
        #endregion RefLine Dimensions and Measurements Overrides

        #region RefLine Public and Private Functions (29)

        /// <summary>
        /// Only gutters report a material; other lines return null even if one is stored.
        /// </summary>
        public SktMaterialInfo GetRenderMaterial()
        {
            if (IsRainGutter)
                return _renderMaterial;
            return null;
        }

        /// <summary>
        /// Stores null or an already double-sided material as given; otherwise stores a new
        /// double-sided material with the same name, variant and color channels.
        /// </summary>
        public void SetRenderMaterial(SktMaterialInfo sktMat)
        {
            if (sktMat == null || sktMat.DoubleSided)
            {
                _renderMaterial = sktMat;
                return;
            }
            _renderMaterial = new SktMaterialInfo(sktMat.BaseName, sktMat.Variant, true, sktMat.Red, sktMat.Green, sktMat.Blue, sktMat.Alpha);
        }

        /// <summary>
        /// Clears this gutter's render list, then those of reference lines attached to the wire
        /// edges that meet its wire line at either end, so neighbouring gutters redraw too. Stops
        /// early at the first missing wire line, level or neighbour pair.
        /// </summary>
        public void ClearGutterRenderListAndNeighbors()
        {
            if (!IsRainGutter)
                return;

            ClearRenderList();

            RoofWireLine wireLine = this.GetByID<RoofWireLine>(AttachedToObjId);
            if (wireLine == null)
                return;

            Level level = wireLine.GetLevel();
            if (level == null)
                return;

            RoofWireLine prevEdge, nextEdge;
            RoofWireLine.GetConnectingEdgesByEndpoint(wireLine, out prevEdge, out nextEdge);
            if (prevEdge == null && nextEdge == null)
                return;

            SktID prevID = prevEdge == null ? SktID.None : prevEdge.ID;
            SktID nextID = nextEdge == null ? SktID.None : nextEdge.ID;
            // Walks every RefLine on the level. The None check keeps unattached lines from
            // matching a missing neighbour whose ID was set to None.
            foreach (RefLine refLine in level.AllRecursive<RefLine>())
            {
                if (refLine.AttachedToObjId == SktID.None)
                    continue;
                if (refLine.AttachedToObjId == prevID)
                    refLine.ClearRenderList();
                if (refLine.AttachedToObjId == nextID)
                    refLine.ClearRenderList();
            }
        }

        public void ProjectZToPlane(PlaneEq eq)
        {
            GetLine().ProjectZToPlane(eq);
        }

        /// <summary>
        /// A -1 in any default dimension means not given and becomes 0. When a name is given, the
        /// code is derived from the name plus "_0" and Name is cleared.
        /// </summary>
        public void InitializeFromItemDef(IItemDef2 pItemDef, string name)
        {
            double baseHeight;
            PointD dims = new PointD(pItemDef.GetDefDimensions(out baseHeight));
            Height = dims.Z != -1 ? dims.Z : 0;
            Width = dims.Y != -1 ? dims.Y : 0;
            BaseHeight = baseHeight != -1 ? baseHeight : 0;
            if (name != null)
            {
                string codeName = name + "_0";
                Code = this.GetValidCodeFromName(codeName);
                Name = "";
            }
        }

        private void CreateChildLineDoodad()
        {
            if (!Container.IsReading)
                this.AddChildObject<RefLineGeom>();
        }

        /// <summary>
        /// Every geometry call in this class depends on this child; a missing child throws instead
        /// of returning null.
        /// </summary>
        public RefLineGeom GetLine()
        {
            RefLineGeom line = this.GetFirstChildOfType<RefLineGeom>();
            if (line == null)
                throw new Exception("Can't find the sketch object's RefLineGeom");
            return line;
        }

        /// <summary>
        /// For a Roof2 parent, finds the face holding all points and projects their Z onto its
        /// plane; if no face holds them the line becomes invalid. Other parents are marked valid.
        /// Both caches are cleared either way.
        /// </summary>
        public void UpdateRefLineControlPts()
        {
            bool valid = true;
            if (Parent.IsA(TypeID.Roof2))
            {
                _containRoofFace = FindContainRoofFace();
                if (IDMethods.IsValid(_containRoofFace))
                {
                    Roof2 roof = (Roof2)Parent;
                    GetLine().ProjectZToPlane(roof.GetSharedFace(_containRoofFace).eq);
                }
                else
                    valid = false;
            }
            IsValid = valid;
            _boundingCube.Clear();
            ClearRenderList();
        }

        /// <summary>
        /// Sets a point's Z from the parent plane when one exists and the parent is not a Room or
        /// Level. Otherwise Z is the level floor elevation plus _baseHeight; for example, floor 0
        /// and base 254 give 254.
        /// </summary>
        public void ProjectPtToFacePlane(ref PointD pt)
        {
            _boundingCube.Clear();
            PlaneEq planeEq;
            if (Parent != null && !Parent.IsA(TypeID.Room) && !Parent.IsA(TypeID.Level) && GetContainerPlaneEq(out planeEq))
            {
                pt = pt.ProjectZToPlane(ref planeEq);
                return;
            }
            pt = pt.SetZ(GetLevel().FloorElev + _baseHeight);
        }

        /// <summary>
        /// Gives the plane the line sits in, by parent type. Roofs use the cached face, wire-frame
        /// groups the wire face holding all points, and walls, exterior surfaces and rooms their
        /// own surface. Level and RoofWireLine parents return true with the default plane set
        /// first; unmatched cases return false with it.
        /// </summary>
        public bool GetContainerPlaneEq(out PlaneEq planeEq)
        {
            planeEq = new PlaneEq(0, 0, -1, 1);
            if (Parent == null)
                return false;

            if (Parent.IsA(TypeID.Roof2))
            {
                if (!IDMethods.IsValid(_containRoofFace))
                    _containRoofFace = FindContainRoofFace();
                Roof2.Face face = ((Roof2)Parent).GetFaceInThisRoofOrOther(_containRoofFace);
                if (face == null)
                    return false;
                planeEq = face.eq;
                return true;
            }

            if (Parent.IsA(TypeID.RoofWireFace) || Parent.IsA(TypeID.RoofWireFrameGroup))
            {
                RoofWireFace wireFace = null;
                if (Parent.IsA(TypeID.RoofWireFace))
                {
                    wireFace = (RoofWireFace)Parent;
                }
                else
                {
                    RoofWireFrameGroup group = (RoofWireFrameGroup)Parent;
                    GeomD pts = GetControlPoints();
                    SktFaceID faceID;
                    if (PtInPoly.AllPointsInRoofWireFace((RoofWireFrame)group.RWF2, pts, out faceID) == PointsInPoly.ALL_IN_POLY)
                        wireFace = group.RWF2.GetFaceByFaceID(faceID);
                }
                if (wireFace != null)
                {
                    planeEq = wireFace.FacePlaneEq;
                    return true;
                }
            }
            else if (Parent.IsA(TypeID.WallSurface))
            {
                Polygon surfacePoly = ((WallSurface)Parent).GetSurfacePolyNoCopy();
                planeEq = surfacePoly.CalcPlaneEquation();
                return true;
            }
            else if (Parent.IsA(TypeID.ExteriorSurface))
            {
                ExteriorSurface extSurf = (ExteriorSurface)Parent;
                planeEq = extSurf.GetPlaneEquation();
                return true;
            }
            else if (Parent.IsA(TypeID.Room))
            {
                planeEq = ((Room)Parent).InteriorPolygon.CalcPlaneEquation();
                return true;
            }
            else if (Parent.IsA(TypeID.Level) || Parent.IsA(TypeID.RoofWireLine))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the roof face that holds all control points, or None when the parent is not a
        /// Roof2 or no single face holds them.
        /// </summary>
        public SktFaceID FindContainRoofFace()
        {
            if (Parent.IsA(TypeID.Roof2))
            {
                GeomD pts = GetControlPoints();
                SktFaceID faceID;
                if (PtInPoly.AllPointsInRoofFace((Roof2)Parent, pts, out faceID, false) == PointsInPoly.ALL_IN_POLY)
                    return faceID;
            }
            return SktFaceID.None;
        }

        public GeomD GetControlPoints()
        {
            return GetLine().GetControlPoints();
        }

        public Polygon GetControlPointsAsPoly()
        {
            return GetLine().GetControlPointsAsPoly();
        }

        /// <summary>
        /// Replaces the child's points and clears both caches so the next pick and draw rebuild
        /// from them.
        /// </summary>
        public void SetControlPoints(GeomD newControlPoints)
        {
            GetLine().SetControlPoints(newControlPoints);
            _boundingCube.Clear();
            ClearRenderList();
        }

        public GeomD GetDisplayLine()
        {
            PointD offset;
            return GetLine()?.GetDisplayLine(out offset);
        }

        public Polygons GetDisplayPolygons(RenderEngine engine, out GeomD displayLine)
        {
            displayLine = null;
            return GetLine()?.GetDisplayPolygons(engine, out displayLine);
        }

        public bool ShouldDisplayAsVolume()
        {
            RefLineGeom l = GetLine();
            if (l == null)
                return false;
            return l.ShouldDisplayAsVolume();
        }

        /// <summary>
        /// Length used by the LF, LM and V variables.
        /// </summary>
        public double GetLength()
        {
            return GetControlPoints().Perimeter(false);
        }

        /// <summary>
        /// Adds base height, height and width on top of the base properties.
        /// </summary>
        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);
            AddProperty(PropID.BaseHeight, props);
            AddProperty(PropID.Height, props);
            AddProperty(PropID.Width, props);
        }

        /// <summary>
        /// Sizes are exposed with a range from 0 to their DimDefs maximum; width shares the height
        /// maximum.
        /// </summary>
        public override bool GetProperty(PropID id, Property prop)
        {
            switch (id)
            {
                case PropID.COLOR:
                    prop.Value = _lineColor;
                    break;
                case PropID.TEXTUREID:
                    prop.Value = _lineTextureID;
                    break;
                case PropID.RenderMaterial:
                    prop.Value = _renderMaterial;
                    prop.UIName = Sketch.Data.Res.RS.SKPROPDEF_RENDER_MATERIAL;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;
                case PropID.BaseHeight:
                    prop.Value = BaseHeight;
                    prop.SetRange(0, DimDefs.MaxRefObjBase, SURFACE_OFFSET);
                    break;
                case PropID.Height:
                    prop.Value = Height;
                    prop.SetRange(0, DimDefs.MaxRefObjHeight, SURFACE_OFFSET);
                    break;
                case PropID.Width:
                    prop.Value = Width;
                    prop.SetRange(0, DimDefs.MaxRefObjHeight, SURFACE_OFFSET);
                    break;
                default:
                    return base.GetProperty(id, prop);
            }
            return true;
        }

        /// <summary>
        /// A size outside 0 to its maximum returns a validation failure and leaves the value
        /// unchanged. Accepted size changes clear the pick cube and render list; color, texture and
        /// material changes clear only the render list.
        /// </summary>
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result result = new Result();
            switch (prop.ID)
            {
                case PropID.COLOR:
                    _lineColor = (int)prop.Value;
                    RenderListClear();
                    break;
                case PropID.TEXTUREID:
                    _lineTextureID = (int)prop.Value;
                    // A texture change also resets the color to the style's default for that
                    // texture.
                    _lineColor = Base.DefaultLineColorIfNoTexture(DrawingProps, _lineTextureID);
                    RenderListClear();
                    break;
                case PropID.RenderMaterial:
                    SetRenderMaterial((SktMaterialInfo)prop.Value);
                    RenderListClear();
                    break;
                case PropID.BaseHeight:
                    double baseHeight = (double)prop.Value;
                    if (baseHeight < 0 || baseHeight > DimDefs.MaxRefObjBase)
                        return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_LINE_BAD_DIST_FLOOR"));
                    BaseHeight = baseHeight;
                    _boundingCube.Clear();
                    RenderListClear();
                    break;
                case PropID.Height:
                    double height = (double)prop.Value;
                    if (height < 0 || height > DimDefs.MaxRefObjHeight)
                        return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_REFERENCE_OBJECT_HEIGHT"));
                    Height = height;
                    _boundingCube.Clear();
                    RenderListClear();
                    break;
                case PropID.Width:
                    double width = (double)prop.Value;
                    if (width < 0 || width > DimDefs.MaxRefObjHeight)
                        return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_REFERENCE_OBJECT_WIDTH"));
                    Width = width;
                    _boundingCube.Clear();
                    RenderListClear();
                    break;
                default:
                    result = base.SetProperty(prop, ref updateFlags, dependentProps);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lets callers force the next CameraSelect to rebuild the pick boxes.
        /// </summary>
        public void ClearBoundingCube()
        {
            _boundingCube.Clear();
        }

        /// <summary>
        /// Name and ShowLabel are never offered; render material is offered only for gutters,
        /// matching GetRenderMaterial.
        /// </summary>
        public override bool IsValidProperty(Property prop)
        {
            if (prop == null)
                return false;

            bool valid;
            switch (prop.ID)
            {
                case PropID.Width:
                case PropID.Height:
                case PropID.BaseHeight:
                case PropID.COLOR:
                case PropID.TEXTUREID:
                    valid = true;
                    break;
                case PropID.Name:
                case PropID.ShowLabel:
                    valid = false;
                    break;
                case PropID.RenderMaterial:
                    valid = IsRainGutter;
                    break;
                default:
                    valid = base.IsValidProperty(prop);
                    break;
            }
            return valid;
        }

        /// <summary>
        /// end must be 0 or 1; the per-end arrays have two entries, so any other index throws.
        /// </summary>
        public void SetWall(int end, SktID wallID)
        {
            _walls[end] = wallID;
        }

        public SktID GetWall(int end)
        {
            return _walls[end];
        }

        public double GetWallDist(int end, out int side)
        {
            side = _wallSide[end];
            return _wallDist[end];
        }

        public void SetWallDist(int end, double dist, int side)
        {
            _wallDist[end] = dist;
            _wallSide[end] = side;
        }

        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        public override bool HasMoveHotspot()
        {
            return true;
        }

        public override string GetDefaultCode()
        {
            return "REFLINE";
        }

        /// <summary>
        /// In camera views, moves handles from the centerline to the box face the camera sees. The
        /// shift is half the width sideways, toward whichever side of pt0 is nearer the camera,
        /// plus half the height upward. Plan views, zero sizes or fewer than two points give no
        /// offset.
        /// </summary>
        public PointD GetEditHandleOffsetVector(DisplayParams dp)
        {
            PointD offset = PointD.Origin;
            if (dp.view.Type == View.ViewType.Camera && (SktMathExt.GT0(Width) || SktMathExt.GT0(Height)))
            {
                RefLineGeom l = GetLine();
                PointD cameraPos, cameraTarget, cameraUp;
                dp.view.GetCamera(out cameraPos, out cameraTarget, out cameraUp);
                if (l.GetNumControlPoints() >= 2)
                {
                    PointD pt0 = l.GetControlPoint(0);
                    PointD pt1 = l.GetControlPoint(1);
                    PointD widthOffset = PointD.Origin;
                    PointD heightOffset;
                    if (SktMathExt.GT0(Width))
                    {
                        // The sideways direction comes from the first segment only, rotated 90
                        // degrees in XY, so later segments share it.
                        PointD edge = pt1 - pt0;
                        widthOffset = edge.RotateXY90();
                        widthOffset = widthOffset.ScaledVector(Width * 0.5);
                        PointD plusSide = pt0 + widthOffset;
                        if ((pt0 - widthOffset).DistanceSquared(cameraPos) < plusSide.DistanceSquared(cameraPos))
                            widthOffset = -widthOffset;
                    }
                    heightOffset = SktMathExt.GT0(Height) ? new PointD(0, 0, Height * 0.5) : PointD.Origin;
                    offset = widthOffset + heightOffset;
                }
            }
            return offset;
        }

        /// <summary>
        /// Returns the normal of the surface the line lies on, falling back to +Z. Wire-frame
        /// parents use the first face whose 3D polygon contains either of the first two points, and
        /// roof parents search the sub-faces of the cached face the same way. Gutters in a
        /// wire-frame group take the normal from their attached wire line.
        /// </summary>
        public PointD GetContainerNormal()
        {
            if (Parent != null)
            {
                if (Parent.IsA(TypeID.WallSurface))
                    return ((WallSurface)Parent).GetSurfacePolyNoCopy().GetSurfaceNormal();

                if (Parent.IsA(TypeID.ExteriorSurface))
                    return ((ExteriorSurface)Parent).GetFaceNormal();

                if (Parent.IsA(TypeID.RoofWireFrameGroup) || Parent.IsA(TypeID.RoofWireFrame) || Parent.IsA(TypeID.RoofWireFace))
                {
                    RefLineGeom l = GetLine();
                    PointD pt0 = l.GetControlPoint(0);
                    PointD pt1 = l.GetControlPoint(1);
                    IEnumerable<RoofWireFace> faces = null;
                    if (Parent.IsA(TypeID.RoofWireFrameGroup))
                    {
                        if (IsRainGutter)
                            return GetGutterContainerNormal();
                        RoofWireFrame2 wireFrame = ((RoofWireFrameGroup)Parent).RWF2;
                        if (wireFrame != null)
                            faces = wireFrame.GetFaces();
                    }
                    else if (Parent.IsA(TypeID.RoofWireFace))
                    {
                        faces = ((RoofWireFace)Parent).GetAllWireFacesInFaceGroup(true);
                    }
                    else
                    {
                        faces = Parent.AllRecursive<RoofWireFace>();
                    }

                    if (faces != null)
                    {
                        foreach (RoofWireFace face in faces)
                        {
                            Polygon poly = face.Polygon3D();
                            if (poly.IsPtInside(pt0) || poly.IsPtInside(pt1))
                                return poly.GetSurfaceNormal();
                        }
                    }
                }
                else if (Parent.IsA(TypeID.Roof2))
                {
                    Roof2 roof = (Roof2)Parent;
                    if (!IDMethods.IsValid(_containRoofFace))
                        _containRoofFace = FindContainRoofFace();
                    if (IDMethods.IsValid(_containRoofFace))
                    {
                        RefLineGeom l = GetLine();
                        PointD pt0 = l.GetControlPoint(0);
                        PointD pt1 = l.GetControlPoint(1);
                        Roof2.Face face = roof.GetSharedFace(_containRoofFace);
                        if (face != null)
                        {
                            foreach (Roof2.SubFace subFace in face.GetSharedSubfaces())
                            {
                                if (subFace.poly.IsPtInside(pt0) || subFace.poly.IsPtInside(pt1))
                                    return subFace.poly.GetSurfaceNormal();
                            }
                        }
                        else
                        {
                            return new PointD(0, 0, 1);
                        }
                    }
                }
            }
            return new PointD(0, 0, 1);
        }

        /// <summary>
        /// Uses the face only when the wire line has exactly one connected face; an edge shared by
        /// two faces, or by none, gives +Z.
        /// </summary>
        private PointD GetGutterContainerNormal()
        {
            RoofWireLine wireLine = this.GetByID<RoofWireLine>(AttachedToObjId);
            if (wireLine != null)
            {
                RoofWireFaces faces = wireLine.GetConnectedFaces();
                if (faces.Count == 1)
                    return faces[0].GetPoly().GetSurfaceNormal();
            }
            return new PointD(0, 0, 1);
        }

        /// <summary>
        /// Returns the segment a gutter may slide along: its wire line projected onto the plane of
        /// that line's first face, shifted by the face's gutter offset vector times 1143.
        /// Non-gutters and any missing link give null.
        /// </summary>
        public LineSeg GetGutterMoveConstraint()
        {
            if (!IsRainGutter || !IDMethods.IsValid(AttachedToObjId))
                return null;

            RoofWireLine wireLine = this.GetByID<RoofWireLine>(AttachedToObjId);
            if (wireLine == null)
                return null;

            RoofWireFrame wireFrame = wireLine.Parent as RoofWireFrame;
            if (wireFrame == null)
                return null;

            LineSeg seg = wireLine.GetLine();
            SktFaceID faceID = wireLine.FaceIDs[0];
            RoofWireFace face = wireFrame.GetFaceByFaceID(faceID);
            if (face == null)
                return null;

            seg = seg.ProjectZToPlane(face.FacePlaneEq);
            PointD offset = face.GetGutterOffsetVector();
            offset *= 1143;
            return new LineSeg(seg.P0 + offset, seg.P1 + offset);
        }

        /// <summary>
        /// Fulfils IHasPolygon with the control points as a polygon.
        /// </summary>
        public Polygon GetPolygon()
        {
            return GetControlPointsAsPoly();
        }

        #endregion RefLine Public and Private Functions
    }

    #endregion Type Declaration
}
