/*
 * Keeps one polygon that lies on a host object (a level, an exterior surface, a wall surface, a
 * roof wall or a roof face) and serves it to drawing, picking, editing, quantity takeoff and
 * persistence. SetContainObject records which host, group and face the shape belongs to.
 * SetInteriorPolygon then projects any new outline onto the host's plane. Transform,
 * ContainWallMoved and ContainSurfacePolygonMoved move the outline and then crop or re-check it
 * against the host. The display paths draw a copy pushed off the host along the normal and rebuild
 * a cached render list that every geometry change clears. Read and Write persist the same fields
 * in the same order, and CopyFrom and FixupIDs carry them across duplication.
 */
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Each shape owns the private polygon _poly, and Poly and GetPolygon hand out copies of it.
    /// Outside code therefore changes the outline through SetInteriorPolygon, Transform or the move
    /// handlers, which also refresh the label position and clear the render list.
    /// </summary>
    [Serializable()]
	public abstract class Shape : Group, Sketch.Busi.IShapeType, Sketch.Busi.IHasPolygon, Sketch.Sys.IDumpableObject, Sketch.Busi.ICanMarkReplace
	{
		/// <summary>
		/// The LinearMeasurement display-flag bit the shape's outside measurements set so their
		/// label may be moved. No version holds the name; the value is assigned here, a bit no
		/// other measurement flag uses (nothing in the tree reads it yet).
		/// </summary>
		private static class DWG_OP
		{
			public const uint DOP_MOVEABLE_LABEL = 0x00100000u;
		}
		/// <summary>
		/// Distance along the polygon normal by which PolyForView and HolePolygons shift the drawn
		/// copy, so the drawn shape does not sit in the same plane as its host surface.
		/// </summary>
		public const double SURFACE_OFFSET			= 76.2;
		/// <summary>
		/// Used twice: as the 2D pick distance for vertical shapes in PlanSelect, and as the size
		/// limit passed to CropToContainer in CropToSurface.
		/// </summary>
		public const double MIN_SHAPE_AXIS_LENGTH	= 381;

		/// <summary>
		/// _surfaceId is the host object that GetSourceSurface looks up. _containGroupID is the
		/// group used when no host gives one. FixupIDs remaps both when objects are copied.
		/// </summary>
		protected SktID					_containGroupID, _surfaceId;
		/// <summary>
		/// Face of a roof host. GetPolygonSurface and GetContainRoof2 use it to pick a single
		/// face's polygon out of a Roof2.
		/// </summary>
		protected SktFaceID				_faceID;
		/// <summary>
		/// Group the shape was in before MoveToCustomGroup put it in a custom report group.
		/// MoveToCustomGroup(null) moves the shape back to it.
		/// </summary>
		private SktID					_preCustomGroupContainGroupID;
		private Polygon					_poly;
		protected bool					_hideMeasure;
		protected bool					_autoStretch;
		protected bool					_hole;
		protected bool					_flooringHole;
		protected int					_planDisplaySortOrder;
		protected int					_refAreaColor;
		protected int					_refAreaTextureID;
		protected SktMaterialInfo		_renderMaterialSurface;
		/// <summary>
		/// Two separate replace marks, one set by code and one by the user. Changing either clears
		/// this shape's inspection draw cache on the level.
		/// </summary>
		private bool					_markedReplace;
		private bool					_userMarkedReplace;
		public const int HIGHLIGHT_VERT_RADIUS = 5;

		public override SktID ContainGroupID
        {
			get { return _containGroupID; }
			set { _containGroupID = value; }
		}
		public SktID ContainWallID
		{
			// Gives 0 when the host is neither a wall surface with a wall nor a roof wall.
			get { return GetContainWall()?.ID ?? (SktID)0; }
		}
		public int ContainWallSurface
		{
			// Wall side number when the host is a WallSurface, otherwise 0. GetWallSurfacePolys
			// passes it to pick which side's surface polygons to use.
			get 
			{
				var surface = GetSourceSurface();
				if (surface == null)
					return 0;
				if (surface.IsA(TypeID.WallSurface))
					return ((WallSurface)surface).Side;
				return 0;
			}
		}

		public SktFaceID FaceID
        {
			get { return _faceID; }
			set { _faceID = value; }
		}
		public SktID SurfaceID
        {
			get { return _surfaceId; }
			set { _surfaceId = value; }
		}
		public SktID PreCustomGroupContainGroupID
        {
			get { return _preCustomGroupContainGroupID; }
			set { _preCustomGroupContainGroupID = value; }
		}
		public Polygon Poly
        {
			// Returns a copy, so changing the result never alters the shape.
			get { return new Polygon(_poly); }
		}
		public Polygon PolyForView
        {
			get
			{
				// Copy of the outline moved SURFACE_OFFSET along its own normal. Plan drawing of
				// vertical shapes, GetDisplayPolygons and FillRenderList draw from this copy.
				var normal = _poly.GetSurfaceNormal();
				var ret = new Polygon(_poly);
				ret.Translate(normal * SURFACE_OFFSET);
				return ret;
			}
		}
		public bool HideMeasurements
        {
			get { return _hideMeasure; }
			set { _hideMeasure = value; }
		}
        public override bool IsHideMeasurements()
        {
			return _hideMeasure;
		}
		public bool AutoStretch
        {
			get { return _autoStretch; }
			set { _autoStretch = value; }
		}
		public bool Hole
        {
			get { return _hole; }
			set
			{
				// The render lists of the shape and of its containing group are cleared on every
				// assignment, but the level's flooring is recomputed only when the value actually
				// flips. The update flags are raised either way. GetLevel() is used without a null
				// check.
				var changed = value != _hole;
				_hole = value;
				ClearRenderList();
				Group	g = GetContainGroup();
				if (g != null)
				{
					g.ClearRenderList();
					g.Dirty = true;
				}
				if (changed)
					GetLevel().UpdateFlooring();
				UpdateFlag |= UpdateType.Geometry | UpdateType.Object | UpdateType.FLOORING;
			}
		}
		public bool FlooringHole
        {
			get { return _flooringHole; }
			set
			{
				// Unlike Hole, this setter raises no update flags and does not touch the flooring.
				// SetProperty adds the flags when the change comes from the property grid.
				_flooringHole = value;
				ClearRenderList();
			}
		}
		public int RefAreaColor
        {
			get { return _refAreaColor; }
			set { _refAreaColor = value; }
		}
		public int RefAreaTextureID
        {
			get { return _refAreaTextureID; }
			set { _refAreaTextureID = value; }
		}
		public override int SortOrder
        {
			get { return _planDisplaySortOrder; }
			set { _planDisplaySortOrder = value; }
		}
        public int HighlightedVertex { get; set; }
		public bool DisplayVertices { get; set; }
		public bool IsValidOnRoof { get; set; }
        /// <summary>
        /// Only shapes whose element class is structural or roof take part in replace marking and
        /// in the inspection overlay built by GetInspectionDrawInfoCache.
        /// </summary>
        public virtual bool AllowMarkReplace { get { return PIElementClass == PI_CLASS_STRUCTURAL || PIElementClass == PI_CLASS_ROOF;  } }
        public bool MarkedReplace
        {
            get { return _markedReplace; }
            set
            {
                // Setting the same value again does nothing, so the level's draw cache is dropped
                // only on a real change.
                if (value != _markedReplace)
                {
                    _markedReplace = value;
                    OnMarkReplaceChanged();
                }
            }
        }
        public bool UserMarkedReplace
        {
            get { return _userMarkedReplace; }
            set
            {
                if (value != _userMarkedReplace)
                {
                    _userMarkedReplace = value;
                    OnMarkReplaceChanged();
                }
            }
        }
        public Polygon GetPolygon()
        {
            return new Polygon(_poly);
        }
        public PointD Normal
        {
            get { return _poly.GetSurfaceNormal(); }
        }

        public List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(DisplayParams dp)
        {
            // Returns the level's cached list when one exists. Otherwise it builds outline lines
            // for each polygon side and, when an image transform and an annotation transform are
            // both available, adds a face-name label.
            if (!AllowMarkReplace)
                return null;

            var lev = GetLevel();
            var itac = lev.GetInspectionDrawCache(ID);
            if (itac != null)
                return itac;
            SktID surfID;
            var surf = GetByID<Base>(this.SurfaceID);
            // The host ID is sent as 0 when the host is missing or is the level itself, so a
            // level-hosted shape is drawn without a surface reference.
            if (surf != null && !surf.IsA(TypeID.Level))
                surfID = surf.ID;
            else
                surfID = 0;
            var sides = GetPolygon().GetSides();
            int layerID; double distCrit; int surfaceType; double widthCrit;
            Level.SetImageInspectionCacheDrawSettings(dp, this, out layerID, out distCrit, out surfaceType, out widthCrit);
            var rval = Level.BuildImageInspectionCacheAsLines(this.ID, surfID, lev, sides, layerID, distCrit, surfaceType, widthCrit, false);
            var surfaces = lev.GetAllExteriorSurfaces();
            var roofFaces = lev.GetAllRoofWireFaces();
            var gst = lev.GetImageTransformByCurrentGlobalImageId();
            // Without an image transform or an annotation transform there is no way to place a
            // label, so only the line caches are returned.
            if (gst == null)
                return rval;
            var texTransform = lev.GetInspectionAnnoRectTransform();
            if (texTransform == null)
                return rval;
            var cameraRay = gst.GetCameraForwardRay();
            var tcsr = GetInspectionDrawFaceLabelCache(surfaces, roofFaces, gst, texTransform, cameraRay);
            if (tcsr != null)
                rval.Add(tcsr);
            return rval;

        }

        private IRenderImageInspectionCache GetInspectionDrawFaceLabelCache(IEnumerable<ExteriorSurface> surfaces,
            IEnumerable<RoofWireFace> faces, GeoSketchTransform gst, Mat4.Mat2x3 texTransform, LineSeg cameraRay)
        {
            // Maps the outline into image space for the current camera. If that yields nothing, no
            // label is made.
            var thisPoly = RoofWireFrame2.GetTransformedPolygonWithVerify(GetPolygon(), gst, texTransform, cameraRay);
            if (Polygon.NullOrEmpty(thisPoly))
                return null;
            FindLabelPosition flp = new FindLabelPosition();
            // The label goes at the interior point FindLabelPosition picks with weight 0.5. Its
            // depth is read from the plane of the mapped polygon at that point.
            var centerPt = flp.Find(thisPoly, 0.5);
            var plane = thisPoly.CalcPlaneEquation();
            double labelZ = plane.GetZ(centerPt.X, centerPt.Y);
            // Fails when another mapped polygon contains the label point and lies above the
            // label's depth, compared with a tolerance argument of 1. A polygon that cannot be
            // mapped counts as not covering the label.
            Func<Polygon, bool> ZTest = subPoly=>
            {                
                var otherPoly = RoofWireFrame2.GetTransformedPolygonWithVerify(subPoly, gst, texTransform, cameraRay);
                if (otherPoly != null)
                {
                    if (otherPoly.CalcPlaneEquation().GetZ(centerPt.X, centerPt.Y).GT(labelZ, 1) &&
                        otherPoly.IsPtInside(centerPt))
                        return false;
                }
                return true;
            };
            // Any roof face covering the label drops the label. Other exterior surfaces are
            // checked the same way, but the shape's own host is skipped by ID so it cannot hide
            // its own label.
            foreach (var face in faces)
            {
                if (!ZTest(face.GetPolygon()))
                    return null;
            }
            foreach (var surf in surfaces)
            {
                if (SurfaceID != surf.ID)
                {
                    var subPoly = surf.GetMergedPolyCopy();
                    if (!ZTest(subPoly))
                        return null;
                }
            }
            var surfName = GetByID<ExteriorSurface>(SurfaceID);
            // Falls back to an empty label text when the host is not an ExteriorSurface.
            string faceName = surfName?.GetFaceName() ?? string.Empty;
            return RenderCacheFactory.TextLabel(centerPt,faceName);
        }

        public string DumpPoints()
        {
            return _poly.DumpPoints();
        }

        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Shape);
        }

        /// <summary>
        /// Built once per type from the static chain above and shared by every shape made through
        /// the public constructor.
        /// </summary>
        static readonly TypeIDs _typeIDs = InitTypeIDs();

        static TypeIDs InitTypeIDs()
        {
            var typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }


        public Shape(ObjectsContainer container, SktID objID): 
            this(container, TypeID.Shape, objID, _typeIDs) { }

        /// <summary>
        /// Subclasses pass their own type ID and type list. The defaults are auto-stretch on, sort
        /// order 0, the sector-surface fill colour, and HighlightedVertex -1, which matches no
        /// vertex.
        /// </summary>
        protected Shape(ObjectsContainer container, TypeID typeID, SktID objID, TypeIDs typeIDs) :
            base(container, typeID, objID, typeIDs)
        {
            _containGroupID				= 0;
            _faceID						= 0;
            _surfaceId					= 0;
            _poly						= new Polygon();
            _preCustomGroupContainGroupID = 0;

            _autoStretch				= true;
            _hole						= false;
            _flooringHole				= false;
            _hideMeasure				= false;
            _planDisplaySortOrder		= 0;
            _refAreaColor				= DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor;
            _refAreaTextureID			= 0;
            HighlightedVertex			= -1;
            DisplayVertices				= false;
            IsValidOnRoof				= true;

            Code						= GetDefaultCode();
            // The default name is set only when the container is not reading from a stream, so
            // loading leaves the name to Read.
            if (!container.IsReading)
                Name = "Shape1";
            ShowLabel = true;
        }

        public override string GetDefaultCode()
        {
            return "SHAPE1";
        }
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			// Fails without changing any Shape field when the source is not a Shape or the base
			// copy fails.
			var pOSrc = srcObj as Shape;
			if (pOSrc == null || !base.CopyFrom(srcObj, fixup, pPath))
				return false;

			_containGroupID					= pOSrc._containGroupID;
			_surfaceId						= pOSrc._surfaceId;
			_faceID							= pOSrc._faceID;
			// The polygon is deep-copied, so the copy and the source never share an outline.
			_poly							= new Polygon(pOSrc._poly);
			_preCustomGroupContainGroupID	= pOSrc._preCustomGroupContainGroupID;
			_autoStretch					= pOSrc._autoStretch;
			_hole							= pOSrc._hole;
			_flooringHole					= pOSrc._flooringHole;
			_refAreaColor					= pOSrc._refAreaColor;
			_refAreaTextureID				= pOSrc._refAreaTextureID;
			_renderMaterialSurface			= pOSrc._renderMaterialSurface;
			_hideMeasure					= pOSrc._hideMeasure;
			SortOrder						= pOSrc.SortOrder;
			// The label is repositioned from the new outline before the replace marks are copied.
			// The marks are assigned to the fields directly, so the level's draw cache is not
			// cleared during a copy.
			UpdateLabelPosition();
			_markedReplace                  = pOSrc._markedReplace;
            _userMarkedReplace				= pOSrc._userMarkedReplace;
			return true;
		}

        public override void FixupIDs(Fixup<SktID> fixup)
		{
			// Only the three object IDs are remapped. _faceID is a face number within the host and
			// passes through unchanged.
			fixup.FixupID(ref _containGroupID);
			fixup.FixupID(ref _surfaceId);
			fixup.FixupID(ref _preCustomGroupContainGroupID);
            base.FixupIDs(fixup);
		}

        public override void ElevationDisplay(DisplayParams dp)
        {
            // Elevation views draw exactly what plan views draw.
            PlanDisplay(dp);
        }

        public override void PlanDisplay(DisplayParams dp)
        {
            if (!CanDisplay(dp)) 
                return;
            // Get the polygon

            var l0D = new Polygon();

			// Vertical shapes are drawn from the offset view copy and horizontal ones from the
			// outline itself. Both are flattened by NoZ before drawing.
			var			isVertical = IsVertical();
			if (isVertical)
				l0D = PolyForView.NoZ();
            else
                l0D = _poly.NoZ();

            // Build the display list

            using (new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "shape"), () => dp.engine.SetCurrentObjectID(0, "")))
			{
				// Don't display anything if it's not visible

				string elementType, elementClass;
				// Visibility is decided from the element type and class. A hidden shape, or one
				// with no points, returns from the whole method, so base.PlanDisplay is not
				// reached either.
				GetViewLayerInfo(out elementType, out elementClass);
				var	md = GetSelectiveViewMode(elementType, elementClass, dp);

				if (md == SelectiveViewMode.HIDE || l0D.Count == 0)
					return;

				var forceATOP = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) ||  dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.FORCE_ATOP_AND_ANNO);
                // Draw-unset mode or the force-atop view flag lifts the shape to z-order 9.
                // Otherwise it draws at 4.
                dp.engine.SetZOrder(forceATOP ? 9 : 4); // 9: the top order (RoofWall.ZO_EXTRA_HIGH)
                DrawingProps drawProps = md == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.DEFAULT;
                RenderFillType	save;
                // When the standard props report true, outline mode forces a fill draw type, and a
                // shape flagged invalid on the roof reapplies the default props instead of the
                // hidden ones.
                if (StandardSetDrawProps(dp, (int)drawProps, out save))
                {
					if (md == SelectiveViewMode.OUTLINE)
						save = RenderFillType.RFT_FILL;
					else if (!IsValidOnRoof)
						StandardSetDrawProps(dp, DrawingProps.DEFAULT, out save);
				}

				// If the callers draw props do anything, we don't want to do them ourself.

				var effSave			= dp.engine.GetLineWidth();
                // The finally block restores the caller's line width even if a draw call throws.
                try
                {
                    var overrideFill = save == RenderFillType.RFT_FILL;
                    // An outline of fewer than three points is drawn as its first side only. It is
                    // red when invalid. With a fill override it is light grey at half the saved
                    // width, for example 1 when the saved width is 2. Otherwise it is blue.
                    var isALine = l0D.Count < 3;
                    dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                    dp.engine.SetLineWidth(3);
                    // From here, save holds the fill type passed to Polygon: fill for lines or
                    // when the props asked for fill, outline otherwise.
                    save = overrideFill || isALine ? RenderFillType.RFT_FILL : RenderFillType.RFT_OUTLINE;

                    if (isALine)
                    {
                        var color = SysCore.STDCOLOR_BLUE;
                        if (!IsValid)
                            color = SysCore.STDCOLOR_RED;
                        else if (overrideFill)
                        {
                            dp.engine.SetLineWidth(effSave * 0.5);
                            color = SysCore.STDCOLOR_LIGHTGRAY;
                        }

                        dp.engine.SetPenColor(color);
                        dp.engine.Line(l0D.GetSide(0));
                    }
                    else if (overrideFill)
                    {
                        // A hole is filled white. Any other shape uses its own area colour.
                        dp.engine.SetFillColor(_hole ? SysCore.STDCOLOR_WHITE : _refAreaColor);
                        dp.engine.Polygon(l0D, save);
                    }
                    else
                    {
                        // Outside outline mode the sector-surface props are applied. A hole is
                        // filled white. A custom colour replaces the default only when no texture
                        // is set and the colour differs from the sector default.
                        if (md != SelectiveViewMode.OUTLINE)
                        {
                            StandardSetDrawProps(dp, DrawingProps.SECTOR_SURFACE, out save, out var hasTexture);
                            if (_hole)
                            {
                                dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
                            }
                            else if (!hasTexture && _refAreaColor != DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor)
                            {
                                dp.engine.SetFillColor(_refAreaColor);
                            }
                        }

                        if (isVertical)
                            dp.engine.SetLineWidth(2);
                        // Affected areas are drawn translucent, at alpha 64 when zone colouring
                        // applies and 127 otherwise, and the engine's previous alpha is restored
                        // afterwards.
                        if (IsA(TypeID.AffectedArea))
                        {
                            var alpha = dp.engine.GetFillAlpha();
                            dp.engine.SetFillAlpha(ShouldDrawWithZoneColor() ? 64 : 127);
                            dp.engine.Polygon(l0D, save);
                            dp.engine.SetFillAlpha(alpha);
                        }
                        else
                        {
                            dp.engine.Polygon(l0D, save);
                        }
                    }
                }
                finally
                {
                    dp.engine.SetLineWidth(effSave);
                }
				dp.engine.SetPenColor(md == SelectiveViewMode.OUTLINE ? SysCore.STDCOLOR_LIGHTGRAY : SysCore.STDCOLOR_AQUAMARINE);
				dp.engine.SetFillColor(md == SelectiveViewMode.OUTLINE ? SysCore.STDCOLOR_LIGHTGRAY : SysCore.STDCOLOR_AQUAMARINE);
				// Vertex markers have radius 5. The highlighted vertex is redrawn in yellow at
				// twice that radius, but only when its index is inside the flattened outline, so
				// the default -1 draws no highlight.
				if (DisplayVertices)
				{
					foreach (var dV in l0D)
						dp.engine.Arc(dV, HIGHLIGHT_VERT_RADIUS, RenderFillType.RFT_BOTH, 0, 360);
					if (HighlightedVertex >= 0 && HighlightedVertex < l0D.Count)
					{
						var highlightedVert = l0D.GetPoint(HighlightedVertex);
						dp.engine.SetPenColor(SysCore.STDCOLOR_YELLOW);
						dp.engine.SetFillColor(SysCore.STDCOLOR_YELLOW);
						dp.engine.Arc(highlightedVert, HIGHLIGHT_VERT_RADIUS * 2.0, RenderFillType.RFT_BOTH, 0, 360);
					}
				}
			}
            base.PlanDisplay(dp);
		}
		protected void GetViewLayerInfo(out string elementType, out string elementClass)
		{
			elementType		= _piElementType;
			elementClass	= _piElementClass;
		}

		public override void CameraDisplay(DisplayParams dp)
		{
			// The camera view uses the cached render list, filling it first if it is empty.
			// Wireframe views and outline mode draw outlines, and everything else draws filled.
			if (!CanDisplay(dp)) 
                return;

            var md = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			if (md == SelectiveViewMode.HIDE)
				return;

			if (RenderListIsEmpty())
				FillRenderList();

			RenderFillType		renderType = dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.WIRE) || md == SelectiveViewMode.OUTLINE ? RenderFillType.RFT_OUTLINE 
																											: RenderFillType.RFT_FILL;

			DrawProps.GetDrawProp(md == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.SECTOR_SURFACE).SetProps(dp.engine);
			if (md != SelectiveViewMode.OUTLINE)
			{
				// A hole is drawn transparent in camera views rather than white. Zone colouring
				// sets the fill alpha to 64 before rendering.
				dp.engine.SetFillColor(_hole ? SysCore.STDCOLOR_TRANSPARENT : _refAreaColor);
				if (ShouldDrawWithZoneColor())
					dp.engine.SetFillAlpha(64);
			}

			SetHighlightColorCamera(dp.engine, dp.view, ID);
			using (new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "shape"), () => dp.engine.SetCurrentObjectID(0, "")))
				RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, renderType);
			// Children are drawn after the shape's own render list, outside the object-ID cage.
			CamerasDisplayChildren(dp);
		}

		public void ProjectToCorrectHeight(ref PointD pt, double heightOffset, double addedHeight)
		{
			// Drops pt perpendicularly onto the outline's plane and then lifts it along the plane
			// normal by heightOffset plus addedHeight. For example, 10 and 5 place it 15 units off
			// the plane.
			var plane		= _poly.CalcPlaneEquation();
			var projPt		= plane.ProjectPointToPlane(pt);
			var offset		= plane.GetNormal() * (heightOffset + addedHeight);

			pt				= projPt + offset;
		}		

		public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out Sketch.Sys.PointD pt)
		{
		// The label's move handle is read first. If that fails, the method returns false for every
		// handle type. For the three known types the label's point is then replaced.
		if (!GetLabel().GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt)) 
				return false;

			switch (ehType)
			{
				case SKT_EH_TYPE_ID.SKT_EHT_MOVE :
					pt		= _poly.GetCenterPoint();
					break;

				// Edge handle ehID sits at the midpoint of side ehID. Point handle ehID sits on
				// vertex ehID. Any other handle type gives false.
				case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE :
					_poly.GetSide(ehID, out var e0, out var e1);
					pt		= PointD.GetMidPoint(e0, e1);
					return true;

				case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE :
					pt		= _poly.GetPoint(ehID);
					break;

				default : return false;
			}
			return true;
		}

        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            // Handles are offered in camera views and for non-vertical shapes: one move handle,
            // then an edge handle per side, then a point handle per vertex. A four-point outline
            // gets 9 handles. Vertical shapes in other views get none, but the method still
            // returns true.
            if (dp.view.Type == View.ViewType.Camera || !IsVertical())
            {
				GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE,  0, out var pMoveCenterPt);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pMoveCenterPt));

				for (var i = 0; i < _poly.Count; i++)
                {
					GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE,  i, out var pCenterEdgePt);
                    ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, i, pCenterEdgePt));
                }
				for (var i = 0; i < _poly.Count; i++)
				{
					GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE,  i, out var pMoveSegmentPt);
					ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, i, pMoveSegmentPt));
				}
			}
			return true;
        }

        public bool IsVertical()
        {
            // An outline of fewer than three points has no plane and is never vertical.
            if (_poly.Count < 3)
                return false;
            return _poly.IsVertical();
        }
        public bool IsHorizontal()
        {
            return _poly.IsHorizontal();
        }
		public void SetInteriorPolygonNoProjection(Polygon poly)
		{
			if (poly == null)
				return;
			// Runs SetInteriorPolygon with _surfaceId set to 0 in place of the stored host ID. The
			// finally block restores the ID through the setter even if the call throws.
			var savedSurfaceID = SurfaceID;
			try
			{
				_surfaceId = 0;
				SetInteriorPolygon(poly);
			}
			finally
			{
				SurfaceID = savedSurfaceID;
			}
		}
		public void ProjectZToContainer()
		{
            var polygon     = Poly;
            var containerPolygon = GetContainerPolygon();
            // Only when there is a container polygon and neither it nor the shape is vertical. The
            // outline's Z values are moved onto the container plane, and the result goes through
            // SetInteriorPolygon.
            if (containerPolygon != null && !containerPolygon.IsVertical() && !polygon.IsVertical())
            {
                polygon.ProjectZToPlane(containerPolygon.CalcPlaneEquation());
                SetInteriorPolygon(polygon);

            }
		}
		public virtual void SetInteriorPolygon(Polygon poly)
		{
			// A null outline is ignored and leaves the shape as it was. Without a container
			// polygon the outline is stored as given.
			if (poly == null)
				return;
			var containerPoly = GetContainerPolygon();
			if (containerPoly == null)
				_poly.Set(poly);
			else
			{
				var containerProj = containerPoly.CalcPlaneEquation();
                var projPt = new Polygon(poly);
				double tMax = 0;
				for (var i = 0; i < projPt.Count; ++i)
                {
                    var testPt = (containerProj.ProjectPointToPlane(projPt[i]) - projPt[i]);
					var mag = testPt.Magnitude;
					if (mag > tMax)
						tMax = mag;
					// Each vertex is dropped perpendicularly onto the container's plane.
					projPt[i] = containerProj.ProjectPointToPlane(projPt[i]);
				}
				// If the projected outline's normal points opposite to the container's, the vertex
				// order is reversed so the shape faces the same way as its host.
				if (containerPoly.GetSurfaceNormal().IsOpposite(projPt.GetSurfaceNormal()))
					projPt.Reverse();

				_poly.Set(projPt);
			}
			// The label is repositioned and the render list cleared, so the next draw rebuilds
			// from the new outline.
			UpdateLabelPosition();
			RenderListClear();
		}

        public override PointD GetAutoLabelPosition()
        {
            // For outlines of three or more points, the label goes at an interior point found with
            // weight 0.6. Shorter outlines use their centre point.
            if (_poly.Count > 2)
            {
                var labelPos = new FindLabelPosition();
                var l = labelPos.Find(_poly, 0.6);
                return l;
            }        
            return _poly.GetCenterPoint();
        }

        Polygon GetContainerPolygon()
		{
			// Null when the host is missing or does not implement ICanHostShape. Otherwise it is
			// the host polygon for the stored face.
			var container = GetContainerHost();
            return container != null ? GetPolygonSurface(container, FaceID) : null;
		}
		ICanHostShape GetContainerHost()
        {
			var gSS = GetSourceSurface();
			return gSS as ICanHostShape;
		}
		public override Group GetGroup()
        {
			// The containing group's own GetGroup answer wins. GetGroupDimensioned is used only
			// when GetContainGroup gives null.
			var	g		= GetContainGroup();
			if (g != null)
				return g.GetGroup();
            return GetGroupDimensioned();
		}
		public Roof2 GetContainRoof2()
		{
			// Returns the roof only when the stored face is valid and the containing group is a
			// Roof2 that still has that face.
			if (FaceID.IsValid())
			{
				var roof = GetContainGroup() as Roof2;
				if (roof != null && roof.GetFace(FaceID) != null)
					return roof;
			}
			return null;
		}
        public ExteriorSurface GetContainExteriorSurface()
        {
            return GetSourceSurface() as ExteriorSurface;
        }
        public bool IsContainedBy(Dimensioned obj)
        {
            // The test depends on the kind of obj. Custom report groups and StdRoof2 compare the
            // containing group instance. Exterior surfaces compare the host ID. Walls compare the
            // containing wall's ID. Roof wire faces compare face IDs only. Anything else compares
            // the stored group ID.
            if (obj.IsA(TypeID.CustomReportGroup) || obj.IsA(TypeID.StdRoof2))
                return obj == GetContainGroup();
            if (obj.IsA(TypeID.ExteriorSurface))
                return obj.ID == _surfaceId;
            if (obj.IsA(TypeID.WallBase))
                return obj.ID == ContainWallID;
            if (obj.IsA(TypeID.RoofWireFace))
                return ((RoofWireFace)obj).FaceID == _faceID;
            return obj.ID == _containGroupID;
        }
        public Group GetContainGroup()
        {
            var surface = GetSourceSurface();
			// The host's group takes priority over the stored group ID. The document is the last
			// fallback.
			return surface != null ? surface.GetGroup() : GetByID<Group>(_containGroupID) ?? this.Document;
		}
		public WallBase GetContainWall()
		{
			// A wall surface gives its wall and a roof wall host is itself the wall. Every other
			// host gives null.
			var surface = GetSourceSurface();
			if (surface == null)
				return null;
			if (surface.IsA(TypeID.WallSurface))
				return ((WallSurface)surface).GetWall();
			if (surface.IsA(TypeID.RoofWall))
				return (RoofWall)surface;
			return null;
		}

		public BoundingCube GetBoundingCubeForPoly()
		{
			return _poly.GetBoundingCube();
		}
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			if (!CanSelect(dp))
				return 0;
			// A vertical shape projects to a line in plan. It is hit when the point falls within
			// the span of the diagonal of its bounding cube (t from 0 to 1) and lies less than
			// MIN_SHAPE_AXIS_LENGTH from it in 2D. Other shapes need the point inside the outline.
			// A hit returns 2 and a miss 0.
			if (IsVertical())
			{
				var bc		= _poly.GetBoundingCube();
				var lSeg	= new LineSeg(bc.Lo, bc.Hi);
				var t		= lSeg.SnapTXY(pt);
				if (!(t >= 0 && t <= 1 && lSeg.GetPointByT(t).Distance2D(pt) < MIN_SHAPE_AXIS_LENGTH))
					return 0;
			}
			else if (!_poly.IsPtInside(pt))
				return 0;
			return 2;
		}
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			if (!CanSelect(dp)) 
                return 0;
			// A rectangle pick needs only the shape's bounding box to overlap the rectangle in XY,
			// and returns 1.
			if (!GetBoundingCube(dp).GetRectXY().Overlap(rect)) 
                return 0;
			return 1;
		}
		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			// The render list is filled and marked rendered before the base hit test, so a shape
			// can be picked in 3D even before it has been drawn.
			if (RenderListIsEmpty())
			{
				FillRenderList();
				RenderList.SetWasRendered(true);
			}
			return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
		}
		public override bool CanSelect(DisplayParams dp)
		{
			if (!CanDisplay(dp))
				return false;
			var md = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			// Shapes that are hidden or shown only as outlines cannot be selected.
			if (md == SelectiveViewMode.HIDE || md == SelectiveViewMode.OUTLINE)
				return false;
			return true;
		}

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;
            // The outline is cleared before reading, so a stream without the polygon field leaves
            // an empty outline rather than the constructor's one. Fields are read in the same
            // order Write writes them.
            _poly.Clear();
            stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_POLY, _poly);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_SOURCE, ref _surfaceId);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, ref _containGroupID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_WIRE_FACE, ref _faceID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_PRE_CUSTOM_GROUP_CONTAIN_ID, ref _preCustomGroupContainGroupID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", ref _planDisplaySortOrder);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_HIDE_MEASURE, ref _hideMeasure);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_AUTO_STRETCH, ref _autoStretch);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_HOLE, ref _hole);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOORING_HOLE, ref _flooringHole);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, ref _refAreaColor);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, ref _refAreaTextureID);
            _renderMaterialSurface = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, ref _markedReplace);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, ref _userMarkedReplace);
            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_POLY, _poly, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_SOURCE, _surfaceId, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, _containGroupID, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_WIRE_FACE, _faceID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_PRE_CUSTOM_GROUP_CONTAIN_ID, _preCustomGroupContainGroupID, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", (long)_planDisplaySortOrder, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_HIDE_MEASURE, _hideMeasure, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_AUTO_STRETCH, _autoStretch, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_HOLE, _hole, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_FLOORING_HOLE, _flooringHole, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, _refAreaColor, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, _refAreaTextureID, false);
            // The render material is written only when one is set.
            _renderMaterialSurface?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, _markedReplace, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, _userMarkedReplace, false);
        }

        public override void GetProperties(Properties props)
		{
			base.GetProperties(props);
			AddProperty(PropID.IsHole, props);
			AddProperty(PropID.IsFlooringHole, props);
			AddProperty(PropID.AutoStretch, props);
		}
		public override bool GetProperty(PropID id, Property prop)
		{
			// In either of the two special modes, properties in the variables category are made
			// read-only before the switch fills them.
			if ((prop.Category == PROP_GROUP_ID.VARIABLES || prop.Category == PROP_GROUP_ID.VARIABLES) && (ValbenixItemsModeIsOn() || ImageInspectionModeIsOn()))
				prop.ReadOnly = true;

			switch (id)
			{
				case PropID.COLOR :
					prop.Value	= _refAreaColor;
					break;

				case PropID.TEXTUREID :
					prop.Value	= _refAreaTextureID;
					break;

				case PropID.RenderMaterial :
					prop.Value		= _renderMaterialSurface;
					prop.UIName		= RS.SKPROPDEF_RENDER_MATERIAL;
					prop.Category	= PROP_GROUP_ID.DISPLAY;
					break;

				case PropID.DISPLAYLAYER :
					prop.Value		= SortOrder;
					// Display layer values are limited to 0 through 10 in steps of 1.
					prop.SetRange(0, 10, 1);
					break;

				case PropID.IsHole :
					prop.Value		= _hole;
					prop.UIName		= RS.HOLE;
					break;

				case PropID.AutoStretch :
					prop.Value		= _autoStretch;
					prop.UIName		= RS.AUTO_STRETCH;
					// Auto-stretch cannot be edited while the containing group is a StdRoof2.
					if (GetContainGroup().IsA(TypeID.StdRoof2))
						prop.ReadOnly = true;
					break;

				case PropID.IsFlooringHole :
					prop.Value		= _flooringHole;
					prop.UIName		= RS.FLOORING_HOLE;
					break;

				default :
					return base.GetProperty(id, prop);
			}
			return true;
		}
		public override Result SetProperty (Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			var		result			= new Result();
			var		callObjChanged	= false;
			var		callSurfChanged	= false;
			var		callShapeChanged	= false;
			var		callLevelChanged	= false;

			switch (prop.ID)
			{
				case PropID.COLOR :
					_refAreaColor		= (int)prop.Value;
					break;

				case PropID.TEXTUREID :
					_refAreaTextureID	= (int)prop.Value;
					// Picking a texture also resets the area colour to whatever
					// DefaultFillColorIfNoTexture gives for that texture. The render list is then
					// cleared so the texture is drawn.
					_refAreaColor		= DefaultFillColorIfNoTexture(DrawingProps.SECTOR_SURFACE, _refAreaTextureID);
					RenderListClear();
					break;

				case PropID.RenderMaterial :
					_renderMaterialSurface					= (SktMaterialInfo)prop.Value;
					RenderListClear();
					break;

				case PropID.DISPLAYLAYER :
					SortOrder			= (int)prop.Value;
					break;

				case PropID.IsHole :
					// Turning Hole on also turns FlooringHole on. Turning it off leaves
					// FlooringHole as it was.
					var hole		= (bool)prop.Value;
					Hole			= hole;
					if (hole)
						FlooringHole = true;
					callShapeChanged		= true;
					callObjChanged			= true;
					callLevelChanged		= true;
					callSurfChanged			= true;
					break;

				case PropID.IsFlooringHole :
					FlooringHole	= (bool)prop.Value;
					callShapeChanged		= true;
					callObjChanged			= true;
					callLevelChanged	= true;
					break;

				case PropID.AutoStretch :
					AutoStretch		= (bool)prop.Value;
					// After AutoStretch changes, UpdateAttachedFlags clears this shape's render
					// list, and for holes also the room's and exterior surface's.
					UpdateAttachedFlags();
					break;

				default :
					// Properties not handled here go to SetPropertyDimensioned.
					result			= SetPropertyDimensioned(prop, ref updateFlags, dependentProps);
					break;

			}
			// The collected update flags are added only when the change succeeded. A hole change
			// raises object, geometry, flooring and measurement updates. A flooring-hole change
			// raises the first three.
			if (!result.IsError())
			{
				if (callObjChanged)
					updateFlags |= UpdateType.Object;
				if (callShapeChanged)
					updateFlags |= UpdateType.Geometry;
				if (callLevelChanged)
					updateFlags |= UpdateType.FLOORING;
				if (callSurfChanged)
					updateFlags |= UpdateType.MEASUREMENTS;
			}
			return result;
		}
		
		protected override bool IsPropertyReadOnly(Property prop)
		{
			if (prop == null)
				return false;
			bool result;
			// Hole is read-only whenever the shape sits on a wall.
			if (prop.ID == PropID.IsHole)
				result = GetContainWall() != null;
			else
				result = base.IsPropertyReadOnly(prop);
			return result;
		}
		public override bool IsValidProperty(Property prop)
		{
			if (prop == null)
				return false;
			bool	isValid;
			switch (prop.ID)
			{
				case PropID.IsHole:
					// Hole is offered only when the host is not a wall, exterior surface or wall
					// surface. Auto-stretch needs a valid face. Flooring hole is hidden for holes
					// and for face-hosted shapes. SubGroup is never shown.
					var host = GetContainerHost() as Base;
					isValid = host == null || !(host.IsA(TypeID.WallBase) || host.IsA(TypeID.ExteriorSurface) || host.IsA(TypeID.WallSurface));
					break;
				case PropID.AutoStretch:
					isValid = FaceID.IsValid();
					break;
				case PropID.COLOR:
				case PropID.TEXTUREID:
				case PropID.DISPLAYLAYER:
				case PropID.RenderMaterial:
					isValid = true;
					break;
				case PropID.IsFlooringHole:
					isValid = !(_hole || FaceID.IsValid());
					break;
				case PropID.SubGroup:
					isValid = false;
					break;
				default:
					isValid = base.IsValidProperty(prop);
					break;
			}
			return isValid;
		}

        public override bool HasPropertiesHotspot()
        {
            return true;
		}
        public override bool HasMoveHotspot()
        {
            return true;
		}

		public override bool ShowToolTipOnHover(ref string toolTipTest, ref int duration)
		{
			if (!IsValidOnRoof)
			{
				// A shape that is not valid on its roof always shows this message, for a duration
				// of 5000.
				toolTipTest		= RS.SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE;
				duration		= 5000;
				return true;
			}
			return base.ShowToolTipOnHover(ref toolTipTest, ref duration);
		}

        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
			var	isMetric = GetIsMetric();
			var	newVariable = variable;
			Result	result = UnformatVarName(ref newVariable);
			value = 0;
			// A shape not valid on its roof reports every variable as found with value 0, so it
			// adds nothing to takeoff totals.
			if (!IsValidOnRoof)
				return true;
			// The name is upper-cased after unformatting, so lookups ignore case.
			var varName = newVariable.ToUpper();
            switch (varName)
			{
				case "LF":
				case "LM":
                    value = LinearUnits(_poly.Perimeter(), isMetric, varName);
                    return true;
				case "SF":
				case "M2":
				case "SQ":
				case "SY":
                    // The area variables use the area with deductible openings removed. FLR_RMV
                    // uses the raw area and is 0 for a hole.
                    value = AreaUnits(GetAreaWithDeductionsProcessed(), isMetric, varName);
                    return true;
                case "FLR_RMV":
                    value = _hole ? 0 : AreaUnits(_poly.Area(), isMetric, varName);
                    return true;
                case "LL":                    
                    // LL is the long side from LongShort. PCL is the polygon's longest distance.
                    // EA always counts as 1. Unknown names return false.
                    _poly.LongShort(out var longSide, out var shortSide);
                    value = LinearUnits(longSide, isMetric, varName);
                    return true;
                case "EA":
					value = 1.0;
					return true;
    			case "PCL":
    				value = LinearUnits(_poly.GetLongestDistance(), isMetric, varName);
    				return true;
			}
			return false;
		}

		private double GetAreaWithDeductionsProcessed()
		{
			var extSurf = GetByID<ExteriorSurface>(SurfaceID);
			var lev = GetLevel();
			IHasPolygon surfContainer;
			Polygon thisPoly;
			List<Polygon> polysToSubtract, foos;
			double areaAdd;
							
			// The level itself serves as container when it is the host. In that case, or with no
			// host, or for a horizontal shape, the plain outline area is returned.
			if (lev.ID == SurfaceID)
				surfContainer = lev;
			else
				surfContainer = extSurf;

			if (surfContainer == null || lev.ID == SurfaceID || IsHorizontal())
				return _poly.Area();

			// The outline and each deductible opening of the exterior surface are mapped with the
			// host plane's flop matrix, so the subtraction runs in XY.
			surfContainer.GetPolygon().GetFlopXYMatrix(out var flop, out var unFlop);

			thisPoly = new Polygon(_poly);
			thisPoly.Transform(flop);

			polysToSubtract = new List<Polygon>();

			foreach (var wallOpening in extSurf.GetWallOpenings())
			{
				if (wallOpening.DeductOpening)
				{
					var tPoly = wallOpening.GetPolygon();
					tPoly.Transform(flop);
					polysToSubtract.Add(tPoly);
				}
			}

			// With no deductible openings the plain area is returned without the polygon
			// subtraction.
			if (polysToSubtract.Count == 0)
				return _poly.Area();

			var aList = new List<Polygon>();
			aList.Add(thisPoly);

			foos = new List<Polygon>();
			// Openings are subtracted with tolerance 0.001. The result's areas are summed and the
			// areas in foos are taken off. For example, result pieces of 100 and a foos entry of
			// 20 give 80.
			var polysAdd = PolygonsEpsilon.AminusBXY(aList, polysToSubtract, foos, 0.001);
			areaAdd = 0;

			foreach (var poly in polysAdd)
				areaAdd += poly.AreaXY();

			foreach (var poly in foos)
				areaAdd -= poly.AreaXY();

			return areaAdd;
		}

        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
			var		defs			= new VariableDefs();
			var		isMetric		= GetIsMetric();

			// Metric sketches define LM, M2 and FLR_RMV. Imperial ones define SQ, LF, SF, SY and
			// FLR_RMV. EA and LL are always added.
			if (isMetric)
			{
				defs.Add(new VariableDef("LM"		, SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.PERIMETER_LOWERCASE));
				defs.Add(new VariableDef("M2"		, SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.AREA_LOWERCASE));
				defs.Add(new VariableDef("FLR_RMV"	, SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.FLOORING_MATERIALS_AREA_REMOVED));
            }
			else
			{
				defs.Add(new VariableDef("SQ"		, SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, RS.NUMBER_OF_SQUARES_LOWERCASE));
				defs.Add(new VariableDef("LF"		, SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.PERIMETER_LOWERCASE));
				defs.Add(new VariableDef("SF"		, SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.AREA_LOWERCASE));
				defs.Add(new VariableDef("SY"		, SKT_DIM_UNIT.SKT_DIM_YARD, 2, RS.AREA_IN_SY));
				defs.Add(new VariableDef("FLR_RMV"	, SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.FLOORING_MATERIALS_AREA_REMOVED));
			}
			defs.Add(new VariableDef("EA"			, SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));

			var		unit		= isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;
			defs.Add(new VariableDef("LL"		, unit, 1, RS.LONG_WALL_LENGTH));
            // PCL is defined only for parapet-cap elements.
            if (_piElementType == PI_TYPE_PARAPET_CAP)
				defs.Add(new VariableDef("PCL"		, unit, 1, RS.PARAPET_CAP_LENGTH));
			return defs;
		}
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			// The single | evaluates both sides, so PlanSelect still runs when buddy is true.
			// Candidates are added for default-only requests, for a hit at pt, or for buddies.
			if ((defaultsOnly || PlanSelect(dp, pt) != 0) | buddy)
			{
				variables.Add(CreateVariableRef(FormatLongVarName("FLR_RMV")));

				if (!GetIsMetric())
				{
					variables.Add(CreateVariableRef(FormatLongVarName("LF")));
					variables.Add(CreateVariableRef(FormatLongVarName("SF")));
					variables.Add(CreateVariableRef(FormatLongVarName("SY")));
					variables.Add(CreateVariableRef(FormatLongVarName("SQ")));
				}
				else
				{
					variables.Add(CreateVariableRef(FormatLongVarName("M2")));
					variables.Add(CreateVariableRef(FormatLongVarName("LM")));
				}
				variables.Add(CreateVariableRef(FormatLongVarName("LL")));
				variables.Add(CreateVariableRef(FormatLongVarName("EA")));
				return true;
			}
			return false;
		}
		public override void GetVariableBreakdown(string variable, List<VariableRef> vars)
		{
			var		varName		= variable;
			var		result		= UnformatVarName(ref varName);  
			// A name meant for another object gives no breakdown. An unformatted name also brings
			// in the subgroups.
			if (result.Code == ResultCodes.BUSINESS_VARIABLE_CODE_MISMATCH)
				return;
			var		grps		= new Groups { this };
			if (result.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED)
			{
				var		subgroups		= new Groups();
				GetSubGroups(subgroups);
				grps.AddRange(subgroups);
			}
			var		isMetric	= GetIsMetric();
			foreach (var grp in grps)
			{
				// Most names map one-to-one onto each group. W, WC, F+WC, PC and PF expand
				// instead: WC adds C, and F+WC adds C and F.
				if (varName != "W" && varName != "WC" && varName != "F+WC" && varName != "PC" && varName != "PF")
					vars.Add(grp.CreateVariableRef(grp.FormatLongVarName(varName)));
				else
				{
					if (varName == "WC" || varName == "F+WC")
					{
						vars.Add(grp.CreateVariableRef(grp.FormatLongVarName("C")));
						if (varName == "F+WC")
							vars.Add(grp.CreateVariableRef(grp.FormatLongVarName("F")));
					}
					// For rooms, every interior wall surface adds a reference. The W family uses
					// the area variable (M2 or SF), and PC and PF pass through unchanged.
					var		room		= grp as Room;
					if (room != null)
					{
						var	areaVarName	= isMetric ? "M2" : "SF";
						var	wVarName	= varName == "W" || varName == "WC" || varName == "F+WC" ? areaVarName : varName;
						foreach (var wallSurface in room.GetAllInteriorWallSurfaces())
							vars.Add(wallSurface.CreateVariableRef(wallSurface.FormatLongVarName(wVarName)));
					}
				}
			}
		}
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			// Two measurements per side. IDs 0 to n-1 are inside measurements and n to 2n-1 are
			// outside measurements, so a four-sided shape gets 8.
			var numInside3D = _poly.Count * 2;
			for (uint i = 0; i < numInside3D; ++i)
				mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, is3D, this.Document));
			return true;
		}
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (mmt == null)
				return false;
			
			// Outlines of fewer than three points have no plane and yield no measurement.
			if (_poly.Count < 3)
				return false;

			var	normalPlaneEQ		= _poly.GetSurfaceNormal();
			var	i					= (int)mmt.GetID();
			// An inside measurement spans side i. In 3D it is offset along the normal and along
			// the in-plane perpendicular to the side (the side crossed with the normal) by 0 to
			// 1.5. In 2D its label is flagged movable.
			if (i < _poly.Count)
			{
				_poly.GetSide(i, out pt0, out pt1);
				if (mmt.Is3D)
				{
					var planeAVec	= PointD.CrossProduct(pt1 - pt0, normalPlaneEQ);
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normalPlaneEQ, false, true, true));
					mmt.Container3D.Add(new LMC_OffsetAlongVec(planeAVec, 0, 1.5, true));
				}
				else 
					mmt.SetDisplayFlag(DWG_OP.DOP_MOVEABLE_LABEL, true);
				return true;
			}
			// Outside IDs are rebased. For example, ID 5 on a four-sided shape is outside side 1,
			// and IDs from 8 up return false.
			i -= _poly.Count;
			if (i >= _poly.Count) 
				return false;
			var		levelPolys	= new Polygons();
			var		origThis		= GetSourceSurface();
			var		roofContain		= origThis as ICanHostShape;
			if (roofContain != null)
			{
				var poly = GetPolygonSurface(roofContain, FaceID);
                if (poly != null)
                    levelPolys.Add(poly);
			}
			// When the host is a Level the end points stay at the origin. The zero-length check
			// below then rejects the measurement.
			if (!(origThis is Level))
				MeasurableHelper.GetOutside3DMeasurementPoints(Poly, levelPolys, i, out pt0, out pt1);
			mmt.SetDisplayFlag(DWG_OP.DOP_MOVEABLE_LABEL, true);

			// An outside measurement is kept only if it runs parallel to the plane's right or
			// up-slope direction, tested by a zero cross product with either. Any other direction
			// returns false.
			_poly.CalcPlaneEquation().GetVectorUpSlopeBasis(out var right, out var up);

			var dirVec		= pt1 - pt0;
			if (dirVec.Magnitude.EQ0())
				return false;
			dirVec			= dirVec.Normalize();
			var cross		= PointD.CrossProduct(dirVec, right);
			if (!cross.Magnitude.EQ0())
			{
				cross = PointD.CrossProduct(dirVec, up);
				if (!cross.Magnitude.EQ0())
					return false;
			}
			if (mmt.Is3D)
				mmt.Container3D.Add(new LMC_OffsetAlongVec(normalPlaneEQ, false, true, true));
			return true;
		}
		public static Polygon GetPolygonSurface(ICanHostShape surface, SktFaceID faceID = 0)
		{
			// A Roof2 gives the polygon of the requested face, and a RoofWall gives its first
			// polygon or null. Anything else gives its IHasPolygon polygon, or null.
			if (surface.IsA(TypeID.Roof2))
				return ((Roof2)surface).GetPolygon(faceID);
			if (surface.IsA(TypeID.RoofWall))
			{
				var		rwPolys		= ((RoofWall)surface).GetPolys();
				if (rwPolys == null || rwPolys.Count == 0)
					return null;
				return rwPolys[0];
			}
			var		hasPolygon		= surface as IHasPolygon;
			return hasPolygon?.GetPolygon();
		}
        public static void CropShapesOnObjects(IEnumerable<Dimensioned> objs, out Polygons polysRemoved)
        {
			polysRemoved = null;
			// All objects are assumed to share the first object's level. A shape is cropped when
			// its host is one of the objects or a wall surface of one of the given walls.
			if (objs == null || !objs.Any()) 
                return;
            var level = objs.First().GetLevel(); 
			if (level == null) 
                return;
			var shapesToDelete      = (List<SktID>)null;
			foreach (var child in level.ChildrenOfType<Shape>())
			{
				var shapeSurfID = child.SurfaceID;
				var isSearch = false;
				foreach (var obj in objs)
				{
					if (shapeSurfID == obj.ID)
					{
						isSearch = true;
						break;
					}
					if (obj.IsA(TypeID.WallBase))
						foreach (var childSurface in obj.ChildrenOfType<WallSurface>())
						{
							if (shapeSurfID == childSurface.ID)
							{
								isSearch = true;
								break;
							}
						}
				}
				if (!isSearch) 
                    continue;
                // Shapes that CropToSurface marks for deletion are only recorded here. They are
                // removed after the loop, so the level's children are not deleted while they are
                // being enumerated.
                if (child.CropToSurface(out var polys))
                {
                    if (shapesToDelete == null)
                        shapesToDelete = new List<SktID>();
                    shapesToDelete.Add(child.ID);
                }
                if (polys == null) 
                    continue;
                // The first non-null removed list is adopted as the result, and later lists are
                // appended to it.
                if (polysRemoved == null)
                    polysRemoved = polys;
                else
                    polysRemoved.AddRange(polys);
			}
            if (shapesToDelete == null) 
                return;
            foreach (var delShapeId in shapesToDelete)
                level.DeleteByID(delShapeId);
		}
		public bool CropToSurface(out Polygons polysRemoved)
		{
            var cPoly = GetContainerPolygon();
            var innerPoly = new Polygon(_poly);
			// A copy is cropped against the container. When the crop asks for deletion the shape
			// keeps its outline and true is returned. Otherwise the cropped outline is stored.
			innerPoly.CropToContainer(cPoly, MIN_SHAPE_AXIS_LENGTH, out polysRemoved, out var deleteShape);
			if (!deleteShape)
				SetInteriorPolygon(innerPoly);
			return deleteShape;
		}
		public override RoofWireFace GetFaceIAmOn()
		{
			// Only shapes whose containing group is a roof wire-frame group can be on a face.
			var rwfg = GetContainGroup() as RoofWireFrameGroup;
			return rwfg == null ? null : GetFaceIAmOn(rwfg);
		}

		private RoofWireFace GetFaceIAmOn(RoofWireFrameGroup rwfg)
		{
			var faces				= rwfg.GetFaces();
			SktID containerID		= GetContainGroup()?.ID ?? 0;
			// The stored face ID is trusted only when this frame is the containing group.
			// Otherwise, or when no face matches, the first face whose 3D polygon contains every
			// vertex wins. Null means no face holds the whole outline.
			if (FaceID.IsValid() && containerID == rwfg.ID)
			{
				foreach (var face in faces)
				{
					if (face.FaceID == FaceID)
						return face;
				}
			}
			foreach (var face in faces)
			{
				var poly		= face.Polygon3D();
				var ok			= true;
				for (var ndx = 0; ndx < _poly.Count; ++ndx)
				{
					var t		= _poly[ndx];
					if (!poly.IsPtInside(t))
					{
						ok		= false;
						break;
					}
				}
				if (ok)
					return face;
			}
			return null;
		}
		public virtual bool CanDisplay(DisplayParams dp)
		{
            // Views with the extended unset flag on show no shapes.
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
                return false;
            return true;
        }

        public static Level GetSurfaceLevel(Base baseObject)
        {
            // Resolves the level through the concrete type's GetLevel for roof walls and wall
            // surfaces. A level is its own level.
            Level levelInMoment;
            if (baseObject.IsA(TypeID.RoofWall))
                levelInMoment = ((RoofWall)baseObject).GetLevel();
            else if (baseObject.IsA(TypeID.WallSurface))
                levelInMoment = ((WallSurface)baseObject).GetLevel();
            else if (baseObject.IsA(TypeID.Level))
                levelInMoment = (Level)baseObject;
            else
                levelInMoment = baseObject.GetLevel();
            return levelInMoment;
        }

		public virtual void SetContainObject(Base baseObject)
		{
			// The group ID is reset and then taken from the host's contained group when the host
			// has one, so it stays 0 otherwise. The face comes from the host: a roof wire face's
			// ID or a Roof2's selected face.
			_surfaceId = baseObject.ID;
			_containGroupID = 0;
			if (baseObject is IHasGroup iHasGroup)
            {
				var containedGroup = iHasGroup.GetContainedGroup();
				if (containedGroup != null)
					_containGroupID = containedGroup.ID;
			}			
			FaceID = GetSelectionFace(baseObject);
		}

		public PlaneEq RotateShapeToContainerSurface(Measurements mmts = null, Measurements origMmts = null, ICanHostShape container = null)
		{
			// Builds a frame from the shape's up-slope basis, normal and centre, and inverts it.
			// Returns an empty plane if that frame cannot be inverted.
			var thisPoly		= Poly;
			var shapePlane		= thisPoly.CalcPlaneEquation();
			shapePlane.GetVectorUpSlopeBasis(out var rightShape, out var upShape);
			var normShape		= shapePlane.GetNormal();
			var m				= new Mat4();
			var centerPt		= thisPoly.GetCenterPoint();
			m.Set3x4Col(rightShape, upShape, normShape, centerPt);
			if (!m.Inverse4x4(out var invM))
				return PlaneEq.Empty;

			// Uses the given container, or the stored host when none is given. A level without a
			// face polygon falls back to its own polygon. Any other missing polygon returns an
			// empty plane.
			var cPoly			= container == null ? GetContainerPolygon() : GetPolygonSurface(container, FaceID);
			if (cPoly == null)
			{
				if (container is Level level)
					cPoly			= level.GetPolygon();
				else
					return PlaneEq.Empty;
			}
			var normContain		= normShape;
			var contPlane		= cPoly.CalcPlaneEquation();
			// The container plane is flipped when its C term is negative, so its basis and the
			// returned plane have a non-negative Z normal component.
			if (contPlane.C < 0)
				contPlane		= contPlane.Negate2();
			contPlane.GetVectorUpSlopeBasis(out var rightContain, out var upContain);
			var contCentPt		= centerPt;
			var rotM            = new Mat4();
			// The second frame pairs the container's right and up directions with the shape's own
			// normal and centre. rotM * invM therefore turns the outline in place so its slope
			// directions line up with the container's.
			rotM.Set3x4Col(rightContain, upContain, normContain, contCentPt);
			var rotShapeM		= rotM * invM;
			thisPoly.Transform(rotShapeM);
			var tR				= new Transform();
			tR.Set(rotShapeM, Sketch.Sys.Transform.TransformFlags.ROTATE);
			mmts?.Transform(tR);
			origMmts?.Transform(tR);
			// The outline is then shifted by the gap from its first point to the container plane.
			// The same rotation and shift are applied to both optional measurement lists.
			var zOffsetPt		= thisPoly.P0;
			var plusZOffsetPt	= contPlane.ProjectPointToPlane(zOffsetPt) - zOffsetPt;
			thisPoly.Translate(plusZOffsetPt);
			SetInteriorPolygon(thisPoly);

			tR = new Transform();
			tR.Translate(plusZOffsetPt);
			mmts?.Transform(tR);
			origMmts?.Transform(tR);

			return contPlane;
		}

		public static SktFaceID GetSelectionFace(Base surface)
		{
			// A roof wire face gives its own face ID and a Roof2 gives its selected face. Every
			// other host gives face 0.
			if (surface.IsA(TypeID.RoofWireFace))
				return ((RoofWireFace)surface).FaceID;
			return surface.IsA(TypeID.Roof2) ? 
					   ((Roof2)surface).GetSelectedFace() 
					   : (SktFaceID)0;
		}		
		public Dimensioned GetSourceSurface() => GetByID<Dimensioned>(_surfaceId);

		/// <summary>
		/// As Sector.SetWallCodeAndAbbrev (CustomShapePrim, placing a material shape): on a StdRoof2
		/// group the code is made unique across the level, and the number also comes from the
		/// level when a valid wall is given; otherwise both are unique within the group.
		/// </summary>
		public void SetWallCodeAndAbbrev(TypeID typeId, SktID containWallId, Group pGroup, Level level)
		{
			// -1 marks "no number yet". Any path that leaves it negative takes the group's unique
			// number. On a StdRoof2 group with a valid wall, the level's number is used instead.
			int newCode = -1;
			String newCode1 = Code;
			if (pGroup.IsA(TypeID.StdRoof2))
			{
				MakeCodeUnique(ref newCode1, (Group)level);
				Code = newCode1;
				if (IDMethods.IsValid(containWallId))
					newCode = level.GetUniqueNumber(typeId, ID);
			}
			else
			{
				MakeCodeUnique(ref newCode1, pGroup);
				Code = newCode1;
			}

			if (newCode < 0)
				newCode = pGroup.GetUniqueNumber(typeId, ID);

			AbbrevNum = newCode;
		}

		public void UniquifyNameAndCode(Level level)
		{
			if (level == null)
				return;
			// The shape's own ID is ignored, so its current name and code do not count as taken by
			// itself. The code is derived from the uniquified name.
			var usedNames = new Namespace();
			var usedCodes = new Namespace();
			var ignoreIDs = new List<SktID> { ID };
			level.GetDimensionedNamesAndCodes(usedNames, usedCodes, ignoreIDs);
			var name = Name;
			usedNames.Uniquify(ref name);
			Name = name;
			Code = GetValidCodeFromName(level.Host, name, usedCodes);
		}

		public Polygons GetDisplayPolygons()
		{
			var polys 			= new Polygons();
			// Empty when either the outline or its view copy has fewer than three points.
			if (_poly.Count < 3)
				return polys;
			var polysForView	= PolyForView;
			if (polysForView.Count < 3)
				return polys;
	        var	trans			= new Transform();
	        var	revTrans		= new Transform();
	        var	polyForViewNorm	= polysForView.GetSurfaceNormal();
	        var	surface			= GetSourceSurface();
	        // Exterior-surface hosts are cut by their wall openings. Wall hosts, and wall surfaces
	        // that have a wall, are cut by all openings overlapping the wall. Any other host gives
	        // a single copy of the view outline.
	        if (surface != null && surface.IsA(TypeID.ExteriorSurface))
	        {
		        var	extSurf			= (ExteriorSurface)surface;
		        extSurf.GetElevationTransforms(trans, revTrans);
		        var openings		= extSurf.GetWallOpenings();
		        polys				= HolePolygons(openings, extSurf, trans, revTrans, polyForViewNorm);
	        }
            else if (surface != null && surface.IsA(TypeID.WallBase))
            {
                var wall = (WallBase)surface;
                var wTransform = new Transform();
                var wRevTransform = new Transform();
                GetWallTransforms(wTransform, wRevTransform);
                wall.GetElevationTransforms(trans, revTrans, 0);
                var openings = wall.GetAllOverlappingWallOpenings();
                polys = HolePolygons(openings, wall, trans, revTrans, polyForViewNorm);
            }
            else
			{
                if (surface is WallSurface wallSurface && wallSurface.GetWall() != null)
				{
                    var wall = wallSurface.GetWall();
					var wTransform = new Transform();
					var wRevTransform = new Transform();
					GetWallTransforms(wTransform, wRevTransform);
					wall.GetElevationTransforms(trans, revTrans, 0);
					var openings = wall.GetAllOverlappingWallOpenings();
					polys = HolePolygons(openings, wall, trans, revTrans, polyForViewNorm);
				}
				else
				{
			        polys = new Polygons();
					polys.Insert(0, new Polygon(polysForView));
				}
			}
			return polys;
		}

        public SktMaterialInfo GetRenderMaterialSurface()
        {
            return _renderMaterialSurface;
		}

        protected void FillRenderList()
		{
			// The polygons and normal are computed every call, but the render list is refilled
			// only when it is empty.
			var	polys				= GetDisplayPolygons();
			var polyForView			= PolyForView;
			var normal				= polyForView.GetSurfaceNormal();

			if (RenderListIsEmpty())
			{
				var		texInfo		= new Texture(_refAreaTextureID, Host);
				var		textureID	= texInfo.GetID();
				var		tessInfo	= new TessInfo();

				tessInfo.Tesselate(polys, normal);

				// A nonzero texture ID takes the textured path, with UVs computed from the view
				// outline's first point and an eye direction of (0, 0, 1). Otherwise a plain
				// polygon is added.
				if (textureID != 0)
				{
					var eyePos			= new PointD(0, 0, 1);
					var uv				= new GeomD();
					var p0				= polyForView.P0;
					texInfo.CalculateCoords(tessInfo, p0, eyePos, uv);
					RenderList.TexturedPolygon(tessInfo, uv.GetPoints(), textureID, 0);
				}
				else
					RenderList.Polygon(tessInfo, 0);
			}
		}

        private void OnMarkReplaceChanged()
        {
            // Removes this shape's cached inspection drawing, so the next
            // GetInspectionDrawInfoCache call rebuilds it with the new mark.
            GetLevel().SetInspectionDrawCache(this.ID, null);
        }
        private Polygons HolePolygons(IEnumerable<WallOpening> openings, Dimensioned pOwner, Transform trans, Transform revTrans, PointD normal)
        {
			var	intersectCalc		= new PolygonIntersect();
			var holes				= new Polygons();
			var	aList				= new Polygons();
			var bList				= new Polygons();
			var oOverlap			= new Polygons();
			var	anotB				= new Polygons();
			var	wOpPolys			= new Polygons();
			// Every non-empty surface polygon of every opening is moved into elevation coordinates
			// with trans, as is the shape outline.
			foreach (var wo in openings)
			{
				var wpList			= wo.GetSurfacePolys(pOwner, 0);
                foreach (var wp in wpList)
                {
                    if (wp.IsEmpty())
                        continue;
                    wp.Transform(trans);
                    wOpPolys.Add(wp);
                }
			}
            var poly                = Poly;
            poly.Transform(trans);
            var polysForView        = new Polygons { poly };

			foreach (var wPoly in wOpPolys)
			{
				var	ptInside		= wPoly.P0;
				anotB.Clear();
				// Each opening is tested against every current piece. A piece the opening cuts is
				// replaced by the pieces IntersectXY leaves in aList.
				foreach (var sPoly in polysForView)
				{
					// Intersect polygons and subtract if polygons overlap
					if (intersectCalc.IntersectXY(sPoly, wPoly, aList, bList, oOverlap))
					{
						anotB.AddRange(aList);
						aList.Clear();
						bList.Clear();
						oOverlap.Clear();
					}
					else
					{
						// A piece the opening does not cut is kept. If the opening's first point
						// lies inside it, the opening is taken as lying wholly inside and is added
						// as a separate hole. Its winding is reversed when its normal equals the
						// given normal.
						if (sPoly.IsPtInside(ptInside, true))
						{
							// Hole was already accounted for, add it back in
							var		hole = new Polygon(wPoly);
							if (hole.GetSurfaceNormal() == normal)
								hole.Reverse();
							holes.Add(hole);
						}
						anotB.Add(sPoly);
					}
				}
				polysForView.Clear();
				polysForView.AddRange(anotB);
			}
			// Holes are appended after the pieces. Everything is then mapped back with revTrans
			// and offset along the normal, like PolyForView.
			polysForView.AddRange(holes);
			// transform polygons to "2D elevation" coords
            var offsetAmount   = _poly.GetSurfaceNormal() * SURFACE_OFFSET;
			foreach (var geomD in polysForView)
            {
				geomD.Transform(revTrans);
                geomD.Translate(offsetAmount);
			}
			return polysForView;
		}

        public void UpdateAttachedFlags(PointD? pPoint = null)
        {
            // The shape's own render list is always cleared. For holes, a containing room and the
            // hosting exterior surface are also cleared so they redraw with the hole.
            RenderListClear();
            if (!_hole) 
                return;
            var	group		= GetContainGroup();
            if (group != null && group.IsA(TypeID.Room))
                group.ClearRenderList();
            var	containSurface		= GetContainExteriorSurface();
            containSurface?.ClearRenderList();
        }

		public void ContainWallMoved(SktID vertID, PointD? pMoveVector, TypeID tid, out bool deleteShape, out Polygons polysRemoved)
		{
			var trans		= new Transform();
			var wallTrans	= new Transform();
			var wallRevTrans	= new Transform();
			deleteShape		= false;
			polysRemoved	= null;

			if (!GetWallAndSectInfo(vertID, out var wE0, out var wE1, out var wallVec, out var wallAngle, 
									out var sE0, out var sE1, out var sectVec, out var sectAngle, 
									false))
			{
				// Without usable wall and shape end points the shape is only re-validated.
				ValidatePosition();
				return;
			}

			var turnPt		= -sE0;
			var scale		= new PointD(1, 1, 1);
			PointD translate;
			// With no move vector, or one with zero X and Y, the shape's near end is placed along
			// the wall from wE0 at its 2D distance from wE0. For example, wE0 (0,0), wall
			// direction (1,0) and sE0 (3,4) give (5,0).
			if (pMoveVector == null || (pMoveVector.Value.X == 0.0 && pMoveVector.Value.Y == 0.0))
			{
				var adjVec		= wallVec * wE0.Distance2D(sE0);
				translate		= wE0 + adjVec;
			}
			else if (!GetIntersetPt(pMoveVector.Value, wallVec, wE0, wE1, sE0, out translate, false))
			{
				// With a move vector, the target is where a line through sE0 along that vector
				// meets the extended wall line. When they do not meet, the shape is marked invalid
				// and left unmoved.
				IsValid			= false;
				return;
			}
			// The transform moves sE0 to the origin, undoes the shape's angle, scales by 1, turns
			// to the wall's angle and moves to the target point.
			trans.TranslateXY(turnPt);
			trans.RotateXY(Angle.ToTurnDegrees(-sectAngle));
			trans.Scale(scale);
			trans.RotateXY(Angle.ToTurnDegrees(wallAngle));
			trans.TranslateXY(translate);
			GetWallTransforms(wallTrans, wallRevTrans);
			wallTrans.Multiply(trans);
			trans.Set(wallTrans);
			TransformShape(trans);

			// After the move the shape is cropped to its host, which may ask the caller to delete
			// it. It is then re-validated.
			deleteShape = CropToSurface(out var removedPolys);
			if (removedPolys != null)
			{
				if (polysRemoved == null)
					polysRemoved = removedPolys;
				else
					polysRemoved.AddRange(removedPolys);
			}
			ValidatePosition();
		}

        public void ContainSurfacePolygonMoved(Polygon surfPoly, long vertId)
        {
            if (Polygon.NullOrEmpty(_poly))
                return;
            var surfPolyNormal = surfPoly.GetSurfaceNormal();
            var trans = new Transform();
            // For vertex moves (vertId of 0 or more), the outline is turned about its centre by
            // the change in normal angle when that change is at least 1.
            if (vertId >= 0)
            {
                var thisNormal = _poly.GetSurfaceNormal();
                var turn = surfPolyNormal.Angle - thisNormal.Angle;
                if (Math.Abs(turn) >= 1.0)
                {
                    var turnPt = _poly.GetCenterPoint();
                    trans.Translate(-turnPt);
                    trans.RotateXY(Angle.ToTurnDegrees(turn));
                    trans.Translate(turnPt);
                }
            }
            var plane = surfPoly.CalcPlaneEquation();
            // Vertex moves project the centre onto the surface plane, and whole-surface moves
            // (negative vertId) project the first point. The shape is shifted by that offset.
            PointD centerPoint = vertId < 0 ? _poly.P0 : _poly.GetCenterPoint();
            var move = plane.ProjectPointToPlane(centerPoint) - centerPoint;
            trans.TranslateXY(move);
            TransformShape(trans);
            ValidatePosition();
        }
		public void MoveToCustomGroup(CustomReportGroup group)
        {
            var cg = GetContainGroup();
			// The previous group is saved only when the current group is not already a custom
			// report group. Moving between custom groups therefore keeps the original group.
			if (cg != null && !cg.IsA(TypeID.CustomReportGroup))
				_preCustomGroupContainGroupID = _containGroupID;
			if (group != null)
				_containGroupID = group.ID;
			else
			{
                // A null group restores the saved group. If that group no longer exists, the shape
                // falls back to its level.
                _containGroupID = _preCustomGroupContainGroupID;
				_preCustomGroupContainGroupID = 0;
                if (!ObjectWithIDExists(_containGroupID))
                {
                    var lev = GetLevel();
                    _containGroupID = lev.ID;
                }
			}
		}
		public void TransformShape(Transform trans)
		{
			Transform(trans);
			UpdateLabelPosition();
		}

        /// <summary>
        /// When the source is a Shape, its outline is transformed instead of this one's, so this
        /// shape takes the source's moved geometry.
        /// </summary>
        public override void Transform(Transform transform, Base pSource)
        {
            Polygon xPoly = null;
            if (pSource != null && pSource.IsA(TypeID.Shape))
                xPoly = new Polygon(((Shape)pSource)._poly);
            var tx = xPoly ?? new Polygon(_poly);
            tx.Transform(transform);
            // An outline facing down is reversed so its normal has a non-negative Z. It is stored
            // without projection, so the host plane does not undo the transform.
            if (tx.GetSurfaceNormal().Z < 0)
                tx.Reverse();
            SetInteriorPolygonNoProjection(tx);
            RenderListClear();
            base.Transform(transform, pSource);
        }

        /// <summary>
        /// Finds the points with the smallest and largest X and Y and returns the pair along the
        /// axis of wider spread, with ties going to X. For example, (0,0), (10,1), (10,3), (0,3)
        /// gives (0,0) and (10,1). An empty outline gives the origin twice.
        /// </summary>
        private static void GetPolyHiLo(Polygon poly, out PointD e0, out PointD e1)
        {
            var lo = PointD.Origin;
            var hi = PointD.Origin;
            var loY = PointD.Origin;
            var hiY = PointD.Origin;
            for (var i = 0; i < poly.Count; i++)
            {
                var t = poly[i];
                if (i == 0)
                    lo = hi = loY = hiY = t;
                else
                {
                    lo = t.X < lo.X ? t : lo;
                    hi = t.X > hi.X ? t : hi;
                    loY = t.Y < loY.Y ? t : loY;
                    hiY = t.Y > hiY.Y ? t : hiY;
                }
            }
            var y = Math.Abs(loY.Y - hiY.Y);
            var x = Math.Abs(lo.X - hi.X);
            e0 = y > x ? loY : lo;
            e1 = y > x ? hiY : hi;
        }

        public void GetWallTransforms(Transform trans, Transform revTrans)
        {
            var poly = new Polygon();
            var plane = new Transform();
            var unPlane = new Transform();
            var wall = GetContainWall();
            if (wall == null)
                return;
            var roofWall = wall as RoofWall;
            if (roofWall != null && roofWall.Ignore)
                return;
            var polys = GetWallSurfacePolys(wall, false);
            poly.Set(polys[0]);
        }

        private static bool GetIntersetPt(PointD moveVector, PointD wallVec, PointD wE0, PointD wE1, PointD sE0, out PointD intersectPt, bool intersectOnlyWall)
        {
            // Intersects, in XY, a line through sE0 along moveVector, extended a long way both
            // ways, with the wall segment. The wall segment is also extended unless
            // intersectOnlyWall is true.
            var point2 = sE0 + moveVector;
            var lEOneSect = LineSeg.CreateExtended(sE0, point2, 1000000000.0, LineSeg.ExtendDirection.Both);
            var lETwoSect = new LineSeg(wE0, wE1);
            if (!intersectOnlyWall) 
                lETwoSect = lETwoSect.ExtendLarge();
            return lETwoSect.IntersectsXY(lEOneSect, out var _, out var _, out intersectPt);
        }

        private static PointD GetXScaleFactor(PointD wE0, PointD wE1, PointD sE0, PointD sE1)
        {
            var stuff = new Transform();
            var stuff2 = new Transform();
            var m = new Transform();

            var wallVecL = new LineSeg(wE0, wE1);
            var wallVec = wallVecL.GetVector();
            var wallAngle = wallVec.Angle;
            var placeVecL = new LineSeg(sE0, sE1);
            var placeVec = placeVecL.GetVector();
            var placeAngle = placeVec.Angle;
            m.TranslateXY(-wE0);
            stuff.RotateXY(Angle.ToTurnDegrees(-wallAngle));
            stuff2.Multiply(m);
            stuff2.Multiply(stuff);
            var wallVecP = wallVecL.Transform(stuff2);
            var wallLo = wallVecP.P0;
            var wallHi = wallVecP.P1;
            m.Identity();
            stuff.Identity();
            stuff2.Identity();
            m.TranslateXY(-sE0);
            stuff.RotateXY(Angle.ToTurnDegrees(-placeAngle));
            stuff2.Multiply(m);
            stuff2.Multiply(stuff);
            var placeVecP = placeVecL.Transform(stuff2);
            var placeLo = placeVecP.P0;
            var placeHi = placeVecP.P1;
            var placeDist = Math.Abs(placeLo.X - placeHi.X);
            var wallDist = Math.Abs(wallLo.X - wallHi.X);
            var x = placeDist == 0.0 ? 1.0 : wallDist / placeDist;
            return new PointD(x, 1, 1);
        }

        public override bool ValidatePosition()
        {
            // The outline and the container are flattened with the shape's own flop matrix before
            // comparing. Validation fails with no container, fewer than three points, a
            // self-intersecting outline, an area larger than the container's (120 against 100,
            // say), or any part left over after subtracting the container.
            var polys = new List<Polygon>();
            var shapePoly = new Polygon(_poly);
            var surfPoly = GetContainerPolygon();
            if (surfPoly == null)
                return false;
            if (_poly.Count < 3)
                return false;
            var flop2d = shapePoly.GetFlopXYMatrix();
            surfPoly.Transform(flop2d);
            shapePoly.Transform(flop2d);
            if (shapePoly.SelfIntersect())
                return false;
            var shapeArea = shapePoly.AreaXY();
            var trueSurfArea = surfPoly.AreaXY();
            if (shapeArea.GT(trueSurfArea))
                return false;
            if (PolygonsEpsilon.AminusBXY(shapePoly, surfPoly, polys, 0.001).Count > 0)
                return false;
            return true;
        }

        public Polygons GetWallSurfacePolys(WallBase pWall, bool regenerate)
        {
            // Raw surfaces are rebuilt only for plain walls when asked. The side is chosen by
            // ContainWallSurface.
            if (pWall.IsA(TypeID.Wall) & regenerate)
                pWall.InitRawSurfaces();
            var beingTraced = pWall.GetSurfacePolys(ContainWallSurface);
            return beingTraced;
        }

        private bool GetWallAndSectInfo(SktID vertID, out PointD wE0, out PointD wE1, out PointD wallVec, out double wallAngle, out PointD sE0, out PointD sE1, out PointD sectVec, out double sectAngle, bool regenerateSurface)
        {
            wallAngle = 0;
            sectAngle = 0;
            wE0 = PointD.Origin;
            wE1 = PointD.Origin;
            wallVec = PointD.Origin;
            sE0 = PointD.Origin;
            sE1 = PointD.Origin;
            sectVec = PointD.Origin;
            var traceWall = GetContainWall();
            // Fails with no containing wall or a zero-length one.
            if (traceWall == null || traceWall.IsZeroLength())
                return false;
            PointD endPt;
            // With a valid vertex, the reference point is the wall's base-line end opposite the
            // end at that vertex. Otherwise base-line end 0 is used.
            if (vertID.IsValid())
            {
                var testEnd = traceWall.GetEnd(vertID);
                endPt = traceWall.GetBaseLineEndPoint(testEnd.Other());
            }
            else
                endPt = traceWall.GetBaseLineEndPoint(0);
            var traceWorldPolys = GetWallSurfacePolys(traceWall, regenerateSurface);
            var wallPolyHolder = new Polygon();
            wallPolyHolder.Set(traceWorldPolys[0]);
            GetPolyHiLo(wallPolyHolder, out wE0, out wE1);
            // The wall's extreme points are ordered so wE0 is nearer the reference end. The
            // shape's extreme points are then ordered so sE0 is nearer wE0.
            if (wE0.Distance2D(endPt) > wE1.Distance2D(endPt))
            {
                var out01 = wE0;
                wE0 = wE1;
                wE1 = out01;
            }
            GetPolyHiLo(_poly, out sE0, out sE1);
            if (sE0.Distance2D(wE0) > sE1.Distance2D(wE0))
            {
                var out10 = sE0;
                sE0 = sE1;
                sE1 = out10;
            }
            // The directions are unit vectors in XY, and their angles feed the rotations in
            // ContainWallMoved.
            wallVec = PointD.NormalizedVectorXY(wE0, wE1);
            wallAngle = wallVec.Angle;
            sectVec = PointD.NormalizedVectorXY(sE0, sE1);
            sectAngle = sectVec.Angle;
            return true;
        }

        public bool DoesIntersect(PointD pMoveVector, bool regenerateSurface)
        {
            var intersects = false;
            if (GetWallAndSectInfo((SktID)0L, out var e0, out var e1, out var wallVec, out var wallAngle, out var sE0, out var sE1, out var sectVec, out var sectAngle, regenerateSurface))
            {
                // Tests a line from the shape's midpoint along the move vector against the wall
                // segment only, not the extended wall line.
                var sectMid = PointD.GetMidPoint(sE0, sE1);
                intersects = GetIntersectPt(pMoveVector, e0, e1, sectMid, out var intersectPt, true);
            }
            return intersects;
        }

        /// <summary>
        /// Same computation as GetIntersetPt, made available to subclasses.
        /// </summary>
        protected static bool GetIntersectPt(PointD moveVector, PointD wE0, PointD wE1, PointD sE0, out PointD intersectPt, bool intersectOnlyWall)
        {
            var point2 = sE0 + moveVector;
            var lEOneSect = LineSeg.CreateExtended(sE0, point2, 1000000000.0, LineSeg.ExtendDirection.Both);
            var lETwoSect = new LineSeg(wE0, wE1);
            if (!intersectOnlyWall) 
                lETwoSect = lETwoSect.ExtendLarge();
            return lETwoSect.IntersectsXY(lEOneSect, out var _, out var _, out intersectPt);
        }
	}
}
