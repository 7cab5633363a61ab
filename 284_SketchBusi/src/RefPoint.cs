/*
 * Models a sketch point that is either a plain reference point, drawn as a dot or an SVG symbol,
 * or an image-inspection marker (any RefPtImageType other than NONE) that shows only in a
 * camera-flagged view or image inspection mode. Position and base height follow the parent wall
 * surface, roof wall, room or exterior surface. SetBaseHeight, WallMoved, VertexMoved and the snap
 * methods compute a translation and apply it through Transform. ValidatePosition or
 * ValidateBaseHeight then records whether the point still lies on its host. Drawing, picking and
 * edit handles share TryGetPointIfInpectionMode, which maps the stored position into inspection
 * image space, and the bounding cube built on it. Read and Write persist the fields as tagged
 * values, and the property methods expose base height as a magnitude plus an above/below choice.
 */
using System;
using System.Collections.Generic;
using Sketch.Data;
using Sketch.Data.Res;
using Sketch.Sys;
using Newtonsoft.Json;
using Sketch.Utils;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    //---------------------------------------
    /// <summary>
    /// Class to hold a point.
    /// </summary>
    //---------------------------------------
    [Serializable]
    public partial class RefPoint : Dimensioned
    {
        /// <summary>
        /// Bit flags persisted as an int under ATTR_SKT_FN_FLAGS. The only bit, REFPT_INVALID, is
        /// set and cleared through the IsValid setter, which ValidatePosition calls.
        /// </summary>
        [Flags]
        private enum RefPtFlags
        {
            REFPT_INVALID = 1
        };

        //---------------------------------------
        public enum RefPtImageType
        {
            /// <summary>
            /// Stored in sketch files as its integer value, so each member's position fixes its
            /// persisted number. NONE marks a plain reference point; every other value makes
            /// IsImageType true.
            /// </summary>
            NONE = 0,
            HAIL,
            WIND,
            DEPRECATED_MESH,
            Camera,
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            Image,
            ImageSet,
            FRONT_IMAGE,
            BACK_IMAGE,
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            kAirial,
            kServicePhoto,
            kOtherDamages,
        }

        /// <summary>
        /// Shared by every RefPoint and guarded by the lock in GetVariableDefs. It caches the
        /// single EA definition and is cleared when the UI language or the non-line-item request
        /// mode changes.
        /// </summary>
        private static readonly VariableDefs _varDefs = new VariableDefs();
        /// <summary>
        /// Culture name the cache was last built for. Each GetVariableDefs call compares it with
        /// the current UI culture.
        /// </summary>
        private static string _lastVarDefLanguage = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        /// <summary>
        /// Built once during static initialisation by InitTypeIDs, so every instance passes the
        /// same type list (base chain plus RefPoint) to the base constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Sketch-space location of the point. Position, Transform and VertexMoved clear
        /// _boundingCube when they change it, so the camera pick cube is rebuilt.
        /// </summary>
        private PointD _position;
        /// <summary>
        /// Holds only the REFPT_INVALID bit; read and written through IsValid.
        /// </summary>
        private RefPtFlags _flags;
        /// <summary>
        /// Object ID remapped by FixupIDs together with _mainItemID.
        /// </summary>
        private SktID _containGroupID;
        /// <summary>
        /// Direction vector used for symbol rotation in GetSVGRotation and for the symbol offset in
        /// PlanDisplay. The snap methods set it to the host surface normal, and RotateXY turns it
        /// in fixed steps.
        /// </summary>
        private PointD _orientation;
        /// <summary>
        /// ID of the object GetMainItem resolves; remapped by FixupIDs.
        /// </summary>
        private SktID _mainItemID;
        /// <summary>
        /// Signed height stored by SetBaseHeight, where a negative value corresponds to FloorAbove
        /// BELOW. The BaseHeight getter returns it directly except under a roof wall, where the
        /// height is derived from Z.
        /// </summary>
        private double _baseHeight;
        /// <summary>
        /// When false, unforced snaps in SnapToWallSurface and SnapToRoofWall return false, and
        /// VertexMoved leaves the point where it is.
        /// </summary>
        private bool _canSnap;
        /// <summary>
        /// Zero or less draws the default dot. A positive ID is used only if Symbols.GetSymbol
        /// resolves it for this Host.
        /// </summary>
        private int _symbolID;
        /// <summary>
        /// Render list of a cube around the point, built lazily by CameraSelect for ray picking. An
        /// empty list means it must be rebuilt.
        /// </summary>
        private RenderList _boundingCube;
        /// <summary>
        /// While DF_SHOWUNDERSTAIRS is off, under-stairs points draw with REF_OBJECT props and
        /// CanSelect rejects them.
        /// </summary>
        private bool _underStairs;
        /// <summary>
        /// Backs SortOrder. It is edited through the DISPLAYLAYER property in the range 0 to 10 and
        /// persisted under ATTR_SKT_FN_SORT_ID.
        /// </summary>
        private int _planDisplaySortOrder;

        /// <summary>
        /// For wind and hail markers only. IsImageType == to this.ImageType is != NONE.
        /// Distinguishes wind and hail markers from just plain reference points.
        /// </summary>
        private RefPtImageType _imageType;
        /// <summary>
        /// Inspection image this marker belongs to; persisted and returned by
        /// GetImageInspectionImageId.
        /// </summary>
        private string _imageInspectionImageId;

        /// <summary>
        /// Mode of the previous GetVariableDefs call. A true value forces the next call to rebuild
        /// the cache too, whatever that call asks for.
        /// </summary>
        private static bool _lastVarDefRequestWasNonLineItem = false;
        private const double PT_RADIUS = 381.0;                // (12*127)/4

        /// <summary>
        /// Wind marker geometry, scaled by the inspection scale at draw time except for the line
        /// width. At scale 1 each stroke spans 2*WIND_HALF_HEIGHT = 508 vertically and
        /// WIND_HORIZ_OFFSET = 254 horizontally, and the black copy sits WIND_LINE_SPACING = 63.5
        /// to the right.
        /// </summary>
        private const double WIND_LINE_WIDTH = 1.125; // line 3 * 3/8
        private const double WIND_HALF_HEIGHT = 2 * 127;
        private const double WIND_LEFT_OFFSET = 3 * 127;
        private const double WIND_HORIZ_OFFSET = 2 * 127;
        private const double WIND_LINE_SPACING = 0.5 * 127;

        /// <summary>
        /// Copied by CopyFrom, but not among the fields Read and Write handle here.
        /// </summary>
        public bool IsValbenixRefPoint { get; set; }

        //---------------------------------------
        protected static void AddToTypeIDs( TypeIDs typeIDs )
        //---------------------------------------
		{
            // Base types are added first, so the list holds the whole type chain and ends with
            // RefPoint.
            Dimensioned.AddToTypeIDs( typeIDs );
            typeIDs.Add( TypeID.RefPoint );
        }


        //---------------------------------------
        private static TypeIDs InitTypeIDs()
        //---------------------------------------        
		{
            // Runs once to fill _typeIDs during static initialisation.
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs( typeIDs );
            return typeIDs;
        }


        //---------------------------------------
        public RefPoint( ObjectsContainer container, SktID objID )
            : base( container, TypeID.RefPoint, objID, _typeIDs )
        //---------------------------------------
        {
            Construct();
        }       


        //---------------------------------------
        private void Construct()
        //---------------------------------------
        {
            // Defaults for a new point: snapping on, origin position and orientation, zero height
            // and IDs, an empty pick cube. Read or CopyFrom overwrite these later.
            AbbrevPrefix = "PT";
            _containGroupID = 0;
            _mainItemID = 0;
            _baseHeight = 0.0;
            _canSnap = true;
            _position = PointD.Origin;
            _orientation = PointD.Origin;
            _boundingCube = new RenderList();
            _planDisplaySortOrder = 0;
        }


        // MARK: IScriptableObject members
        //---------------------------------------
        public double BaseHeight
        //---------------------------------------
        {
            // Under a roof wall the stored value is ignored and the height is the point's Z above
            // the roof's bounding-cube bottom. For example, Z 1200 with a box low of 900 gives
            // 300.
            get
            {
                if ( Parent != null && Parent.IsA( TypeID.RoofWall ) )
                {
                    BoundingCube roofBox = ( (RoofWall) Parent ).GetBoundingCube( null );
                    return _position.Z - roofBox.Lo.Z;
                }
                else
                    return _baseHeight;
            }
            set
            {
                // Setting moves the point through SetBaseHeight with init false, so validation
                // runs afterwards and may reset the height to 0.
                SetBaseHeight( value, false );
            }
        }


        //---------------------------------------
        public SktID MainItemID
        //---------------------------------------
        {
            get
            {
                return _mainItemID;
            }
            set
            {
                _mainItemID = value;
            }
        }


        //---------------------------------------
        public bool EnableSnap
        //---------------------------------------
        {
            get
            {
                return _canSnap;
            }
            set
            {
                _canSnap = value;
            }
        }


        //---------------------------------------
        public bool HasMILItem
        //---------------------------------------
        {
            // Always false here, so the point draws its own dot or symbol, can be selected, and
            // gets a move handle.
            get
            {
                return false;
            }
        }


        //---------------------------------------
        public int SymbolID
        //---------------------------------------
        {
            get
            {
                return _symbolID;
            }
            set
            {
                _symbolID = value;
            }
        }


        //---------------------------------------
        public PointD Position
        //---------------------------------------
        {
            get
            {
                return _position;
            }
            set
            {
                // Clearing the render list makes the next CameraSelect rebuild the pick cube at
                // the new position.
                _position = value;
                _boundingCube.Clear();
            }
        }

        //---------------------------------------
        public PointD Orientation
        //---------------------------------------
        {
            get
            {
                return _orientation;
            }
            set
            {
                // The pick cube is not cleared here because its axes are fixed and do not depend
                // on orientation.
                _orientation = value;
            }
        }


        //---------------------------------------
        public RefPtImageType ImageType
        //---------------------------------------
        {
            get { return _imageType; }
            set { _imageType = value; }
        }


        //---------------------------------------
        public bool IsImageType
        //---------------------------------------
        {
            // NONE is the only value that leaves a point a plain reference point.
            get { return ImageType != RefPtImageType.NONE; }
        }


        //---------------------------------------
        protected override bool GetSelectiveViewFlags( out SelectiveViewFlags hide, out SelectiveViewFlags outline )
        // ------------------------------------
        {
            // Roof-class points follow the roof hide/outline switches, and all others follow the
            // reference-area switches. The method always reports that flags were supplied.
            if ( this._piElementClass == PI_CLASS_ROOF )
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


        //---------------------------------------
        public override void ElevationDisplay( DisplayParams dp )
        //---------------------------------------
        {
            // Elevation views reuse the plan drawing. GetSVGRotation and the elevation-surface
            // check inside PlanDisplay adapt to the view type.
            PlanDisplay( dp );
        }


        //---------------------------------------
        public override void PlanDisplay( DisplayParams dp )
        //---------------------------------------
        {
            // Markers can be hidden by the inspection-mode filter. Otherwise they are drawn only
            // in a camera-flagged view or in image inspection mode; plain points skip both checks.
            Boolean isCamera = dp.view.IsExtDisplayFlagOn( ExtDisplayFlags.EDF_Camera );
            if ( IsImageType )
            {
                bool isUnderExtSurface = this.Parent?.IsA( TypeID.ExteriorSurface ) ?? false;
                if ( DamagedAreaShape.ShouldHideInCurrentInspectionMode( dp, this, isUnderExtSurface ) )
                    return;

                if ( !isCamera && !dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) )
                    return;
            }

            // Cage sets the engine's current object ID for everything drawn inside and resets it
            // to 0 on exit, including the early returns.
            using ( new Cage( () => dp.engine.SetCurrentObjectID( (long)ID, "refpoint" ), () => dp.engine.SetCurrentObjectID( 0, "" ) ) )
            {
                string elementType;
                string elementClass;
                // For selective view, markers are filtered as roof-class "Wind/Hail Marker"
                // elements whatever their own PI type and class.
                if ( IsImageType )
                {
                    elementType = "Wind/Hail Marker";
                    elementClass = RefPoint.PI_CLASS_ROOF;
                }
                else
                {
                    elementType = _piElementType;
                    elementClass = _piElementClass;
                }

                SelectiveViewMode displayFlags = GetSelectiveViewMode( elementType, elementClass, dp );

                // check to see if this item is to be displayed
                if ( displayFlags == SelectiveViewMode.HIDE )
                    return;

                if ( HasMILItem )
                {
                    // If refpoint with MIL item is used, it should have it's own code.
                    // Don't draw corner symbol, draw wall instead
                    base.PlanDisplay( dp );
                    return;
                }

                // Underlay or outline drawing goes to Z order 0 and normal drawing to 8.
                bool isUnderlay = SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_UNDERLAY ) || displayFlags == SelectiveViewMode.OUTLINE;
                dp.engine.SetZOrder( isUnderlay ? 0 : 8 );

                // Drawing needs both the draw props applied and a visible point. Outside
                // inspection mode the second test always succeeds with the stored position at
                // scale 1.
                DrawingProps drawProps = displayFlags == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.ROOF;
                RenderFillType fillType;
                PointD pos;
                double inspScale;
                if ( StandardSetDrawProps( dp, (int)drawProps, out fillType ) && TryGetPointIfInpectionMode( dp, out pos, out inspScale ) )
                {
                    // A symbol ID that no longer resolves for this Host falls back to 0, which
                    // draws the dot instead.
                    int symbolID = _symbolID;

                    // check to see if symbol is valid before we use it...
                    if ( symbolID > 0 && Symbols.GetSymbol( symbolID, Host ) == null )
                        symbolID = 0;

                    if ( symbolID > 0 )
                    {
                        WallSurface pSurf = GetWallSurface();
                        if ( pSurf != null )
                        {
                            Symbols.Symbol pSymbol = Symbols.GetSymbol( symbolID, Host );
                            if ( pSymbol != null )
                            {
                                // The symbol is shifted along Orientation by pSymbol.Height / 2 *
                                // 127; a height of 2 moves it 127 along a unit orientation. In an
                                // elevation view the shift is undone if it would put the point
                                // outside the transformed surface polygon.
                                PointD offset = Orientation * (pSymbol.Height / 2 * 127.0);
                                pos += offset;

                                WallBase pWall = pSurf.GetWall();
                                if ( pWall.ViewedInElevation )
                                {
                                    Polygon pSurfPoly = pSurf.GetSurfacePolyCopy();
                                    Transform trans = pWall.ElevationTrans;
                                    pSurfPoly.Transform( trans );
                                    if ( !pSurfPoly.IsPtInside( pos ) )
                                        pos -= offset;
                                }
                            }
                        }

                        // Outline-only drawing needs no fill and neither parallax nor image
                        // capture. Underlay and dotted styles follow the underlay and parallax
                        // flags, and underlay also applies in outline mode.
                        ISvgDraw svgDraw = AlgorithmFactory.NewSvgDraw( true );

                        svgDraw.OutlineOnly = fillType == RenderFillType.RFT_NONE && !SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_PARALLAX ) && !SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_IMAGE_CAPTURE );
                        svgDraw.Underlay = SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_UNDERLAY ) || SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_PARALLAX ) || displayFlags == SelectiveViewMode.OUTLINE;
                        svgDraw.Dotted = SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_UNDERLAY ) || SktMath.IsFlagOn( dp.dispFlags, (uint)DisplayFlags.DF_PARALLAX );
                        svgDraw.Highlighted = dp.view.IsObjHighlighted( ID );
                        svgDraw.Selected = dp.view.IsObjSelected( ID );

                        svgDraw.Draw( dp, symbolID, pos, pos, GetSVGRotation( dp ), GetIsMetric() );
                    }
                    else
                    {
                        // Under-stairs points use ROOF props and Z order 8 when DF_SHOWUNDERSTAIRS
                        // is on, and REF_OBJECT props otherwise.
                        if ( this.UnderStairs )
                        {
                            Boolean showUnderStairs = dp.view.IsDisplayFlagOn( DisplayFlags.DF_SHOWUNDERSTAIRS );
                            DrawProps.GetDrawProp( showUnderStairs ? DrawingProps.ROOF : DrawingProps.REF_OBJECT ).SetProps( dp.engine );
                            if ( showUnderStairs )
                                dp.engine.SetZOrder( 8 );
                        }

                        // Camera markers set a red fill and keep the current pen. Other markers
                        // get a solid aquamarine pen, which the first wind strokes use. Every type
                        // but WIND, Camera included, is drawn by PlanDisplayHailMarker.
                        if ( IsImageType )
                        {
                            if ( ImageType == RefPtImageType.Camera )
                                dp.engine.SetFillColor( SysCore.STDCOLOR_RED );
                            else
                            {
                                dp.engine.SetFillStyle( RenderFillStyle.RFS_SOLID );
                                dp.engine.SetPenColor( SysCore.STDCOLOR_AQUAMARINE );
                            }
                            // Both marker routines change the line width, so it is saved here and
                            // restored after them.
                            double oldLineWidth = dp.engine.GetLineWidth();

                            if ( ImageType == RefPtImageType.WIND )
                                PlanDisplayWindMarker( dp,  pos, inspScale );
                            else
                                PlanDisplayHailMarker( dp, pos, inspScale );

                            dp.engine.SetLineWidth( oldLineWidth );
                        }
                        else
                        {
                            // Plain dot: radius 381, doubled to 762 when the highlight shows over
                            // selection, filled with the current pen colour. A white dot of a
                            // third that radius follows, offset up-left by the same third. At
                            // (0,0) with radius 381 the white dot has radius 127 at (-127,127).
                            double radius = dp.view.ShouldHighlightShowOverSelection( ID ) ? 2 * 381.0 : 381.0;
                            dp.engine.SetFillColor( dp.engine.GetPenColor() );
                            dp.engine.Arc( pos, radius, RenderFillType.RFT_FILL, 0.0, 360.0 );
                            dp.engine.SetPenColor( SysCore.STDCOLOR_WHITE );
                            dp.engine.SetFillColor( SysCore.STDCOLOR_WHITE );
                            var firstDotCenter = new PointD( pos.X - radius / 3, pos.Y + radius / 3, 0 );
                            dp.engine.Arc( firstDotCenter, radius / 3, RenderFillType.RFT_FILL, 0.0, 360.0 );
                        }
                    }
                }

                // Base drawing runs last, still inside the Cage, on every path that gets this far.
                base.PlanDisplay( dp );
            }
        }


        /// <summary>
        /// Draws three parallel rising strokes, then the same three in black shifted right. With
        /// scale 1 and pt at (0,0) the strokes run (-381,-254)→(-127,254), (-127,-254)→(127,254)
        /// and (127,-254)→(381,254).
        /// </summary>
        private void PlanDisplayWindMarker( DisplayParams dp, PointD pt, double inspectionScale )
        {
            // The line width is set unscaled; PlanDisplay restores the caller's width afterwards.
            dp.engine.SetLineWidth( WIND_LINE_WIDTH );

            double halfHeight = WIND_HALF_HEIGHT * inspectionScale;
            double lineLeftOffset = WIND_LEFT_OFFSET * inspectionScale;
            double lineHorizOffset = WIND_HORIZ_OFFSET * inspectionScale;

            // 1st stroke
            var p1 = new PointD( pt.X - lineLeftOffset, pt.Y - halfHeight, pt.Z );
            var p2 = new PointD( p1.X + lineHorizOffset, pt.Y + halfHeight, pt.Z );
            dp.engine.Line( p1, p2 );

            // 2nd stroke
            p1 = new PointD( p2.X, p1.Y, pt.Z );
            // Each later stroke starts at the bottom Y directly below the previous stroke's end X,
            // so the strokes line up edge to edge.
            p2 = new PointD( p1.X + lineHorizOffset, p2.Y, pt.Z );
            dp.engine.Line( p1, p2 );

            // 3rd stroke
            p1 = new PointD( p2.X, p1.Y, pt.Z );
            p2 = new PointD( p1.X + lineHorizOffset, p2.Y, pt.Z );
            dp.engine.Line( p1, p2 );

            // now duplicate those 3 segments but shifted by the line spacing and colored black
            dp.engine.SetPenColor( SysCore.STDCOLOR_BLACK );

            // The black copy repeats the strokes offset by WIND_LINE_SPACING times the scale in X,
            // which is 63.5 at scale 1.
            p1 = new PointD( pt.X - lineLeftOffset + WIND_LINE_SPACING * inspectionScale, pt.Y - halfHeight, pt.Z );
            p2 = new PointD( p1.X + lineHorizOffset, pt.Y + halfHeight, pt.Z );
            dp.engine.Line( p1, p2 );

            p1 = new PointD( p2.X, p1.Y, pt.Z );
            p2 = new PointD( p1.X + lineHorizOffset, p2.Y, pt.Z );
            dp.engine.Line( p1, p2 );

            p1 = new PointD( p2.X, p1.Y, pt.Z );
            p2 = new PointD( p1.X + lineHorizOffset, p2.Y, pt.Z );
            dp.engine.Line( p1, p2 );
        }


        /// <summary>
        /// Draws a filled shape from three chained cubic Bezier curves around pt, each starting
        /// where the previous one ended. scale is 254 times the inspection scale and doubles when
        /// the highlight shows over selection; at scale 254 the first curve ends at (x, y-254).
        /// </summary>
        private void PlanDisplayHailMarker( DisplayParams dp, PointD pt, double inspectionScale )
        {
            double scale = inspectionScale * 2 * 127;

            if ( dp.view.ShouldHighlightShowOverSelection( ID ) )
                scale = scale * 2;

            dp.engine.SetPenColor( SysCore.STDCOLOR_DARKRED );
            dp.engine.SetLineWidth( 3 );
            double x = pt.X;
            double y = pt.Y;
            double z = pt.Z;

            // 1st curve
            var p1 = new PointD( x + scale * 0.65, y + scale * 0.25, z );
            var p2 = new PointD( x + scale * 0.25, y + scale * 2.5, z );
            var p3 = new PointD( x - scale * 2.2, y - scale, z );
            var p4 = new PointD( x, y - scale, z );

            // Renderer doesn't take PointD arrays, convert to double[]
            var pts = new double[] { p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z, p3.X, p3.Y, p3.Z, p4.X, p4.Y, p4.Z };
            dp.engine.Bezier( pts, RenderFillType.RFT_FILL );

            // 2nd curve starts where the 1st one ends
            PointD q0 = p4;
            var q1 = new PointD( x + scale * 1.5, y - scale, z );
            var q2 = new PointD( x + scale, y + scale * 2, z );
            var q3 = new PointD( x - scale * 0.25, y + scale * 0.75, z );

            pts = new double[] { q0.X, q0.Y, q0.Z, q1.X, q1.Y, q1.Z, q2.X, q2.Y, q2.Z, q3.X, q3.Y, q3.Z };
            dp.engine.Bezier( pts, RenderFillType.RFT_FILL );

            // 3rd curve starts where the 2nd one ends
            PointD r0 = q3;
            var r1 = new PointD( x - scale * 0.5, y + scale * 0.4, z );
            var r2 = new PointD( x - scale * 0.75, y - scale * 0.15, z );
            var r3 = new PointD( x - scale * 0.4, y - scale * 0.75, z );

            pts = new double[] {  r0.X, r0.Y, r0.Z, r1.X, r1.Y, r1.Z, r2.X, r2.Y, r2.Z, r3.X, r3.Y, r3.Z };
            dp.engine.Bezier( pts, RenderFillType.RFT_FILL );

            // The engine is left with a white pen and fill when this returns.
            dp.engine.SetPenColor( SysCore.STDCOLOR_WHITE );
            dp.engine.SetFillColor( SysCore.STDCOLOR_WHITE );
        }


        //-----------------------------------------------------------------------
        private bool TryGetPointIfInpectionMode( DisplayParams dp, out PointD pos )
        //-----------------------------------------------------------------------
        {
            // Overload for callers that need only the position, such as GetEditHandlePt.
            double inspScale;
            return this.TryGetPointIfInpectionMode( dp, out pos, out inspScale );
        }


        // inspectionScale is the relative size change due to projection. Opposite of distance to camera.
        //-----------------------------------------------------------------------
        private bool TryGetPointIfInpectionMode( DisplayParams dp, out PointD pos, out double inspectionScale )
        // adapted from Dimensioned::TransformIfInpectionMode
        //-----------------------------------------------------------------------
        {
            // These defaults hold outside image inspection mode: the stored position at scale 1,
            // and success.
            pos = this._position;
            inspectionScale = 1;
            // A null dp counts as not being in inspection mode.
            if ( !( dp?.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) ?? false ) )
                return true;

            // In inspection mode plain reference points always fail here, so drawing, picking and
            // edit handles all skip them.
            if ( !this.IsImageType )
                return false;

            // Each lookup below that fails returns false and hides the marker: no annotation-rect
            // transform, no roof face under the point, no current image transform, the point
            // behind the camera, or the point occluded.
            Level level = GetLevel();

            Mat4.Mat2x3 imageInspectionAnnoRectMatrix = level.GetInspectionAnnoRectTransform();
            if ( imageInspectionAnnoRectMatrix == null )
                return false;

            RoofWireFace faceWithETL = GetFaceIAmOn();
            if ( faceWithETL == null )
                return false;

            GeoSketchTransform xform = level.GetImageTransformByCurrentGlobalImageId();
            if ( xform == null )
                return false;

            // Projects the point into normalised image space. The anno-rect matrix then maps it to
            // the annotation position used for drawing.
            if ( !xform.TransformSketchToPixelNormWithBehindCheck( this._position, out var imgTransformedPoint ) )
                return false;

            Mat4.Mat2x3 trans = imageInspectionAnnoRectMatrix;
            pos = trans.Transform( imgTransformedPoint );

            // Occlusion is tested with the current image texture ID and the ID of the roof face
            // the point lies on.
            Level.ImageGeometryProjection glbImageAnno = level.ImageInspectionBigMap;
            if ( glbImageAnno != null && glbImageAnno.IsOccluded( imgTransformedPoint, level.ImgInspGetCurrImgTextureId(), faceWithETL.ID ) )
                return false;

            // A point one unit along the normalised camera up vector is projected the same way,
            // and its distance from pos becomes inspectionScale. If the two land 0.5 apart,
            // markers draw at half size.
            PointD pt2 = this._position + xform.GetCameraUpVector().Normalize();
            PointD projPt1 = xform.TransformSketchToPixelNorm( pt2 );

            PointD transformedPt2 = trans.Transform( projPt1 );

            inspectionScale = ( transformedPt2 - pos ).Magnitude;
            return true;
        }


        //---------------------------------------
        /// <summary>
        /// Camera View display of the refpoint
        /// </summary>
        /// <param name="dp"></param>
        public override void CameraDisplay( DisplayParams dp )
        //---------------------------------------
        {
            // Markers show only in inspection mode or a camera-flagged view. Unlike PlanDisplay,
            // selective view here uses the point's own PI type and class.
            Boolean isCamera = dp.view.IsExtDisplayFlagOn( ExtDisplayFlags.EDF_Camera );
            if ( IsImageType && !dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) && !isCamera )
                return;

            SelectiveViewMode displayFlags = GetSelectiveViewMode( _piElementType, _piElementClass, dp );

            // check to see if this item is to be displayed
            if ( displayFlags == SelectiveViewMode.HIDE )
                return;

            // Colour is SysCore.GRAY(0xd2) when outlined and green otherwise. Camera markers
            // become red, and any other point becomes light grey in a target view.
            int color = displayFlags == SelectiveViewMode.OUTLINE ? SysCore.GRAY( 0xd2 ) : SysCore.STDCOLOR_GREEN;

            if ( ImageType == RefPtImageType.Camera )
                color = SysCore.STDCOLOR_RED;
            else if ( dp.view.IsExtDisplayFlagOn( ExtDisplayFlags.EDF_Target ) )
                color = SysCore.STDCOLOR_LIGHTGRAY;

            using ( new Cage( () => dp.engine.SetCurrentObjectID( (long)ID, "refpoint" ), () => dp.engine.SetCurrentObjectID( 0, "" ) ) )
            {
                dp.engine.SetFillColor( color );
                // The sphere radius is 381, or 762 when the highlight shows over selection; it is
                // converted to int and then uint for Sphere.
                int radius = (int)( dp.view.ShouldHighlightShowOverSelection( ID ) ? 2 * 381.0 : 381.0 );
                dp.engine.Sphere( _position, (uint)radius );
            }
        }


        //---------------------------------------
        protected override bool CopyFrom( Base srcObj, Fixup<SktID> fixup, SktIDPath pPath )
        //---------------------------------------
        {
            // The base copy must succeed and the source must be a RefPoint before any field is
            // taken.
            if ( !base.CopyFrom( srcObj, fixup, pPath ) )
                return false;

            if ( !srcObj.IsA( TypeID.RefPoint ) )
                return false;

            RefPoint srcRefPt = (RefPoint)srcObj;

            _position = srcRefPt._position;
            // Every persisted field is copied, along with sort order and the Valbenix flag. The
            // cached pick cube is not copied.
            _flags = srcRefPt._flags;
            _containGroupID = srcRefPt._containGroupID;
            _orientation = srcRefPt._orientation;
            _mainItemID = srcRefPt._mainItemID;
            _baseHeight = srcRefPt._baseHeight;
            _canSnap = srcRefPt._canSnap;
            _symbolID = srcRefPt._symbolID;
            _underStairs = srcRefPt._underStairs;
            _imageType = srcRefPt._imageType;
            _imageInspectionImageId = srcRefPt._imageInspectionImageId;

            SortOrder = srcRefPt.SortOrder;
            IsValbenixRefPoint = srcRefPt.IsValbenixRefPoint;

            return true;
        }


        //---------------------------------------
        public override void Transform( Transform transform, Base pSource )
        //---------------------------------------
        {
            // With a source, the transform is applied to the source's position and base height
            // instead of the current ones. Repeated calls with the same source therefore do not
            // build on each other.
            if ( pSource != null )
            {
                _position = ( (RefPoint)pSource )._position;
                _baseHeight = ( (RefPoint)pSource )._baseHeight;
            }

            // Only the position is transformed here and orientation is left as is. The pick cube
            // is cleared, and base.Transform handles the inherited state.
            _position = transform.Matrix.Transform( _position );
            _boundingCube.Clear();

            base.Transform( transform, pSource );
        }


        //------------------------------------------------------------------------------
        public override int PlanSelect( DisplayParams dp, PointD pt, SelectionRecord record = null )
        //------------------------------------------------------------------------------
        {
            // Returns 1 when pt lies inside the XY extent of the drawn bounding cube, else 0. In
            // inspection mode the cube surrounds the projected point, and record gets the 2D
            // distance from that point.
            if ( !CanSelect( dp ) )
                return 0;

            PointD? inspPt;
            BoundingCube boundingBox = this.GetBoundingCube( dp, out inspPt );

            int res = boundingBox.IsPtInsideXY( pt ) ? 1 : 0; // inside X and Y?
            if ( res == 0 )
                return 0;

            if ( record != null && inspPt != null )
            {
                double dist = inspPt.Value.Distance2D( pt );
                record.SetAsLinearDistance( dist, false );
            }

            return res;
        }


        //------------------------------------------------------------------------------
        public override int PlanSelect( DisplayParams dp, Rect rect )
        //------------------------------------------------------------------------------
        {
            // Rectangle selection needs only an XY overlap between the point's bounding box and
            // rect; Z plays no part.
            if ( !CanSelect( dp ) )
                return 0;

            Rect rx = this.GetBoundingCube( dp ).GetRectXY();
            if ( !rx.Overlap( rect ) ) // overlapping in X and Y needed
                return 0;

            return 1;
        }


        //------------------------------------------------------------------------------
        public override bool CanSelect( DisplayParams dp )
        // for various pre-requisites
        //-------------------------------------------------
        {
            // Selection needs all of these: the point shown and not outlined, no MIL item, not
            // hidden under stairs, and an image type matching the mode. Markers are selectable
            // only in image inspection mode, and plain points only outside it.
            SelectiveViewMode displayFlags = GetSelectiveViewMode( _piElementType, _piElementClass, dp );
            if ( displayFlags == SelectiveViewMode.HIDE || displayFlags == SelectiveViewMode.OUTLINE )
                return false;
            if ( HasMILItem )
                return false;
            bool underStairs = UnderStairs && !dp.view.IsDisplayFlagOn( DisplayFlags.DF_SHOWUNDERSTAIRS );
            if ( underStairs )
                return false;

            // For phone images, only display wind/hail detections and camera pos inside image inspect
            if ( dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) ) // image inspection mode ON
            {
                if ( !IsImageType )
                    return false; // if not IsImageType, you can't select it in image inspection mode
            }
            else // image inspection mode OFF
            {
                if ( IsImageType )
                    return false; // you can't select wind/hail if not in imge inspection mode
            }

            return true;
        }


        //---------------------------------------
        public override int CameraSelect( DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t )
        //---------------------------------------
        {
            // The outputs are zeroed first so every early return leaves them defined.
            intersectPt = PointD.Origin;
            t = 0.0;

            SelectiveViewMode displayFlags = GetSelectiveViewMode( _piElementType, _piElementClass, dp );
            if ( displayFlags == SelectiveViewMode.HIDE || displayFlags == SelectiveViewMode.OUTLINE )
                return 0;

            // Image markers are never picked by ray in the camera view.
            if ( IsImageType)
                return 0;

            // The cube polygons are built only when the cache is empty, that is after construction
            // or a move, and are reused for later rays.
            if ( _boundingCube.IsEmpty() )
            {
                Polygons pPolys = new Polygons();

                PointD xDir = new PointD( 0, 1, 0 );
                PointD yDir = new PointD( 1, 0, 0 );
                PointD zDir = new PointD( 0, 0, 1 );

                //Point is 2' by 2' by 2' cube
                dp.engine.Cube( _position, xDir, yDir, zDir, 762.0, 762.0, 762.0, pPolys );

                // Each face polygon goes into the render list so that RayIntersects can test the
                // ray against it. intersectPt and t come from that test.
                foreach ( Polygon pPoly in pPolys )
                    _boundingCube.Polygon( pPoly, 0 );

                _boundingCube.SetWasRendered( true );
            }

            return _boundingCube.RayIntersects( nearPt, farPt, out intersectPt, out t ) ? 1 : 0;
        }


        //---------------------------------------
        public override bool GetEditHandleInfos( DisplayParams dp, EHInfos ehInfos )
        //---------------------------------------
        {
            // Camera views in inspection mode get no handles. Otherwise there is a single move
            // handle, ID 0, placed at the point from GetEditHandlePt.
            if ( dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) && dp.view.Type == View.ViewType.Camera )
                return false;

            if ( !HasMILItem )
            {
                PointD pt;
                GetEditHandlePt( dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt );
                ehInfos.Add( new EditHandleInfo( this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, pt ) );
            }

            return true;
        }


        //---------------------------------------
        public override bool GetEditHandlePt( DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt )
        //---------------------------------------
        {
            // Inspection mode uses the projected marker position and fails for hidden or plain
            // points. Plan views delegate to the label's move handle, and camera and 3D elevation
            // views use the stored position. Other views return the position but report failure.
            if ( dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) )
                return TryGetPointIfInpectionMode( dp, out pt );

            if ( dp.view.Type == View.ViewType.Plan )
                return GetLabel().GetEditHandlePt( dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt );
            else if ( dp.view.Type == View.ViewType.Camera || dp.view.Type == View.ViewType.Elevation3D )
            {
                pt = _position;
                return true;
            }
            else
            {
                pt = _position;
                return false;
            }
        }


        //---------------------------------------
        public override void FixupIDs( Fixup<SktID> fixup )
        //---------------------------------------
        {
            // Both stored object IDs pass through the fixup before the base remaps its own IDs.
            fixup.FixupID( ref _containGroupID );
            fixup.FixupID( ref _mainItemID );

            base.FixupIDs( fixup );
        }


        //---------------------------------------
        public override int SortOrder
        //---------------------------------------
        {
            get { return _planDisplaySortOrder; }
            set { _planDisplaySortOrder = value; }
        }


        //-----------------------------------------------
        // Sketch file reading and writing
        //-----------------------------------------------
        //---------------------------------------
        public override bool Read( InStream stream )
        //---------------------------------------
        {
            // Returns false only when base.Read fails; the fields of this class are then read by
            // tag.
            if ( !base.Read( stream ) )
                return false;

            stream.ReadField( SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", ref _planDisplaySortOrder );
            stream.ReadField( SketchTag.ATTR_SKT_FN_POSITION, ref _position );
            // Enum fields go through an int temp primed with the current value, because ReadField
            // is given an int ref.
            int temp = (int)_flags;
            stream.ReadField( SketchTag.ATTR_SKT_FN_FLAGS, ref temp );
            _flags = (RefPtFlags)temp;
            stream.ReadField( SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, ref _containGroupID );
            stream.ReadField( SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation );
            stream.ReadField( SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, ref _mainItemID );
            temp = (int)_imageType;
            stream.ReadField( SketchTag.ATTR_SKT_FN_IMAGE_TYPE, ref temp );
            _imageType = (RefPtImageType)temp;
            stream.ReadField( SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _baseHeight );
            stream.ReadField( SketchTag.ATTR_SKT_FN_SYMBOL_ID, ref _symbolID );
            stream.ReadBool( SketchTag.ATTR_SKT_FN_UNDER_STAIRS, ref _underStairs );
            stream.ReadField( SketchTag.ATTR_SKT_FN_IMAGE_INSPECTION_IMAGE_ID, ref _imageInspectionImageId );

            return true;
        }


        /// <summary>
        /// Schema attribute describing the flags field as an integer of type RefPtFlags.
        /// </summary>
        [SktSketchSchemaSimpleType( TAG = "ATTR_SKT_FN_FLAGS", TypeOfData = SktTypeOfData.type_integer, FullEnumName = "Sketch.Busi.RefPoint.RefPtFlags" )]  
        //---------------------------------------
        public override void Write( OutStream stream )
        //---------------------------------------
        {
            base.Write( stream );

            // Sort order is written as a long, under the same "SKT" qualifier Read uses.
            stream.WriteField( SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", (long)_planDisplaySortOrder );
            stream.WriteField( SketchTag.ATTR_SKT_FN_POSITION, _position, true );
            stream.WriteField( SketchTag.ATTR_SKT_FN_FLAGS, (int)_flags );
            stream.WriteField( SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, _containGroupID );
            stream.WriteField( SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation );
            stream.WriteField( SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, _mainItemID );
            stream.WriteField( SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _baseHeight );
            stream.WriteField( SketchTag.ATTR_SKT_FN_SYMBOL_ID, _symbolID );
            stream.WriteField( SketchTag.ATTR_SKT_FN_IMAGE_TYPE, (int)_imageType );
            stream.WriteBool( SketchTag.ATTR_SKT_FN_UNDER_STAIRS, _underStairs );
            stream.WriteField( SketchTag.ATTR_SKT_FN_IMAGE_INSPECTION_IMAGE_ID, _imageInspectionImageId );
        }


        //---------------------------------------
        public override bool IncludeInFIFWrite()
        //---------------------------------------
        {
            // Reference points are always included in FIF output.
            return true;
        }


        // Bounding cube of the point as drawn: its symbol's bounds, or else the box of the dot
        // (radius 381, scaled in inspection mode). inspPt is the drawn point in image inspection
        // mode, null otherwise; a point not shown there has an empty box.
        //---------------------------------------
        private BoundingCube GetBoundingCube( DisplayParams dp, out PointD? inspPt )
        //---------------------------------------
        {
            // A point that is not shown returns BoundingCube.Empty and leaves inspPt null.
            inspPt = null;
            if ( !TryGetPointIfInpectionMode( dp, out PointD pos, out double inspScale ) )
                return BoundingCube.Empty;
            if ( dp?.view.IsExtDisplayFlagOn( ViewDisplayFlags.IMAGE_INSPECTION_MODE ) ?? false )
                inspPt = pos;

            // The symbol's box is used only with a non-null dp, because GetSVGRotation takes the
            // rotation from the view.
            Symbols.Symbol symbol = _symbolID > 0 ? Symbols.GetSymbol( _symbolID, Host ) : null;
            if ( symbol != null && dp != null )
                return AlgorithmFactory.NewSvgDraw( true ).GetBounds( symbol, pos, GetSVGRotation( dp ) );

            // Dot box: half size 381 times the scale, flat in Z at pos. Scale 0.5 gives a square
            // 381 wide.
            double radius = 381.0 * inspScale;
            PointD half = new PointD( radius, radius, 0 );
            return new BoundingCube( pos - half, pos + half );
        }


        // Bounding cube in sketch coords
        //---------------------------------------
        public override BoundingCube GetBoundingCube( DisplayParams dp )
        //---------------------------------------
        {
            // The public form drops the inspection point; PlanSelect with a rect uses this one.
            PointD? inspPt;
            return GetBoundingCube( dp, out inspPt );
        }


        //---------------------------------------
        public override bool IsValidProperty( Property prop )
        //---------------------------------------
        {
            // ShowLabel is editable only when no symbol is set. BaseHeight, FloorAbove and
            // DISPLAYLAYER are always valid, and the base decides every other property.
            if ( prop == null )
                return false;

            switch ( prop.ID )
            {
                case PropID.ShowLabel: // To fix number items can't be edited dept item#
                    return _symbolID == 0;
                case PropID.BaseHeight:
                case PropID.FloorAbove:
                case PropID.DISPLAYLAYER:// To fix Angle items can't be edited dept item#
                    return true;
                default:
                    return base.IsValidProperty( prop );
            }
        }


        //---------------------------------------
        public override void GetProperties( Properties props )
        //---------------------------------------
        {
            // Base properties come first. DISPLAYLAYER is added only for symbol points, while
            // BaseHeight and FloorAbove are always added.
            base.GetProperties( props );
            
            if (_symbolID > 0)
                AddProperty( PropID.DISPLAYLAYER, props );
            
            AddProperty( PropID.BaseHeight, props );
            AddProperty( PropID.FloorAbove, props );
        }


        //---------------------------------------
        public override bool GetProperty( PropID id, Property prop )
        //---------------------------------------
        {
            // In Valbenix items mode, invisible-group properties are made read-only before any
            // other handling.
            if ( prop.Category == PROP_GROUP_ID.NONE && ValbenixItemsModeIsOn() )
                prop.ReadOnly = true;
            
            // Base height is shown as its magnitude and its sign as FloorAbove; a stored -500
            // shows as 500 with BELOW. The editable range runs from 0 to DimDefs.MaxRefObjBase in
            // steps of 127.
            switch ( id )
            {
                case PropID.BaseHeight:
                    prop.Value = Math.Abs( this.BaseHeight );
                    prop.UIName = RC.GetStr( "DIST_FROM_FLOOR" );
                    prop.SetRange( 0.0, DimDefs.MaxRefObjBase, 127.0 );
                    break;

                case PropID.FloorAbove:
                    prop.AddOption( RELATION_TO_LEVEL.ABOVE, RC.GetStr( "SKPROPDEF_RELATION_ABOVE" ) );
                    prop.AddOption( RELATION_TO_LEVEL.BELOW, RC.GetStr( "SKPROPDEF_RELATION_BELOW" ) );
                    prop.Value = this.BaseHeight.GE0() ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW;
                    break;

                case PropID.DISPLAYLAYER: // to fix the angle DL Due to dep item#
                {
                    // DISPLAYLAYER exposes SortOrder, limited to 0..10 in steps of 1.
                    prop.Value = SortOrder;
                    prop.SetRange( 0, 10, 1 );
                }
                break;

                default:
                    return base.GetProperty( id, prop );
            }
            return true;
        }


        //---------------------------------------
        public override Result SetProperty( Property prop, ref UpdateType updateFlags, Properties dependentProps )
        //---------------------------------------
        {
            Result result = new Result();

            switch ( prop.ID )
            {
                case PropID.BaseHeight:
                {
                    // The entered magnitude takes the current sign: with BaseHeight at -500,
                    // entering 300 stores -300. The limit check uses the entered value and happens
                    // before any move.
                    double height = this.BaseHeight.GE0() ? (double)prop.Value : -(double)prop.Value;

                    if ( (double)prop.Value > DimDefs.MaxRefObjBase )
                        return new Result( ResultCodes.RC_VALIDATION_FAILED, RC.GetStr( "SKT_RESULT_POINT_BAD_DIST_FLOOR" ) );

                    this.SetBaseHeight( height, false );
                    break;
                }

                case PropID.FloorAbove:
                {
                    // Changing FloorAbove keeps the magnitude and changes only the sign, so 500
                    // with BELOW becomes -500. The sibling BaseHeight property is then refreshed
                    // if dependentProps holds it.
                    double height = ( ( RELATION_TO_LEVEL)prop.Value == RELATION_TO_LEVEL.ABOVE ? Math.Abs( this.BaseHeight ) : -Math.Abs( this.BaseHeight ) );
                    this.SetBaseHeight( height, false );
                    
                    if (dependentProps == null )
                        break;

                    Property basePoint = dependentProps.Find( PropID.BaseHeight );
                    
                    if ( basePoint == null )
                        break;
                    
                    // The shown BaseHeight value is refreshed with the height magnitude after the
                    // sign change.
                    basePoint.Value = Math.Abs( this.BaseHeight );
                    basePoint.State = PropState.OK;
                    break;
                }

                case PropID.DISPLAYLAYER:
                {
                    // The value is cast straight to int; its range comes from the 0..10 limits set
                    // in GetProperty.
                    this.SortOrder = (int)prop.Value;
                    break;
                }

                default:
                {
                    result = base.SetProperty( prop, ref updateFlags, dependentProps );
                    break;
                }
            }

            return result;
        }


        //---------------------------------------
        public override bool HasPropertiesHotspot()
        //---------------------------------------
        {
            return true;
        }


        //---------------------------------------
        public override bool HasMoveHotspot()
        //---------------------------------------
        {
            return true;
        }


        //---------------------------------------
        public override void WallMoved()
        //---------------------------------------
        {
            // Whichever branch applies fills in this identity transform. If no branch matches, the
            // point is not moved, but its validity is still rechecked.
            Transform planeTransform = new Transform();

            WallBase pWall = GetWall();
            bool modified = false;

            // Roof walls snap through SnapToRoofWall and Wall parents snap to their wall surface,
            // both forced so the usual hit test is skipped. An exterior-surface parent is
            // projected onto its polygon's plane instead.
            if ( pWall != null && pWall.IsA( TypeID.RoofWall ) )
                modified = SnapToRoofWall( (RoofWall)pWall, planeTransform, true );
            else if ( pWall != null && 
                ( pWall.IsA( TypeID.Wall ) || pWall.IsA( TypeID.RoofWall ) ) )
                modified = SnapToWallSurface( GetWallSurface(), planeTransform, true );
            else if ( Parent != null && Parent.IsA( TypeID.ExteriorSurface ) )
            {
                // Reposition refpt by projecting its point onto the extrusion's polugon's plane.
                Polygon extPoly = ( (ExteriorSurface)Parent ).GetSurfacePolyCopy();
                PlaneEq eq = extPoly.CalcPlaneEquation();
                // The translation is the vector from the point to its projection on the plane, so
                // a point 40 off the plane moves 40 onto it.
                PointD newPt = eq.ProjectPointToPlane( this._position ) - this._position;
                planeTransform.Translate( newPt );
                modified = true;
            }

            if ( modified )
                Transform( planeTransform );

            ValidatePosition();
        }


        //---------------------------------------
        public override bool SnapToWallSurface( WallSurface pSurf, Transform trans, bool forceSnap )
        //---------------------------------------
        {
            // An unforced snap needs the internal working view, snapping enabled, and the surface
            // hitting the point. A missing view or a miss returns false with trans untouched.
            if ( !forceSnap )
            {
                View view = Document.GetView( "--Internal Working View--" );
                if ( view == null )
                    return false;

                DisplayParams dp = new DisplayParams( 0, view, new DummyRenderEngine() );
                if ( !_canSnap || pSurf.PlanSelect( dp, this._position ) != 1 )
                    return false;
            }

            // The target fromDP is the nearest point on the surface line, or on the side's arc for
            // arced walls.
            PointD normal = pSurf.GetSurfaceNormal();
            PointD fromDP;

            // use arc snapping if we're an arced wall
            if ( !pSurf.GetWall().IsArcedWall )
                fromDP = pSurf.GetSurfaceLine().SnapPoint( _position );
            else
            {
                Arc arc = pSurf.GetWall().GetArcInfo( pSurf.Side );
                double snapval = arc.SnapPoint( _position, out fromDP );

                // if a strict snap, not way off the arc, get MasterSketch to ignore it.
                if ( forceSnap && (snapval < 0 || snapval > 1) )
                {
                    // For a forced snap whose arc fraction falls outside 0..1, a segment of length
                    // 10 along the normal is intersected with the arc instead. If it finds no
                    // intersection, the arc endpoint nearer the point is used.
                    PointD toDP = _position + normal * 10.0;
                    if ( arc.IntersectLine( _position, toDP, out fromDP, out PointD tToDP, Arc.IntersectFlag.NONE ) == 0 )
                        fromDP = ( _position.Distance2D( arc.StartPt ) < _position.Distance2D( arc.EndPt ) ) ? arc.StartPt : arc.EndPt;
                }
            }

            // Only on a change of position or orientation: orientation becomes the normal right
            // away, while the XY move goes into trans for the caller to apply. Z is never changed
            // here.
            if ( !_position.IsEqualByDistanceXY( fromDP ) || _orientation != normal )
            {
                _orientation = normal;
                PointD delta = fromDP - _position;
                trans.TranslateXY( delta );
                return true;
            }

            return false;
        }


        //---------------------------------------
        public bool SnapToRoofWall( RoofWall pWall, Transform trans, bool forceSnap )
        //---------------------------------------
        {
            if ( !forceSnap )
            {
                View view = Document.GetView( "--Internal Working View--" );
                if ( view == null )
                    return false;

                DisplayParams dp = new DisplayParams( 0, view, new DummyRenderEngine() );
                if ( !_canSnap || pWall.PlanSelect( dp, this._position ) != 1 )
                    return false;
            }

            // Roof walls use the first surface polygon's normal and surface line or arc 0. A roof
            // wall with no surface polygons cannot snap.
            Polygons pPolys = pWall.GetSurfacePolys( 0 );
            if ( pPolys.Count == 0 )
                return false;

            PointD normal = pPolys[0].GetSurfaceNormal();
            PointD fromDP;

            // use arc snapping if we're an arced wall
            if ( !pWall.IsArcedWall )
                fromDP = pWall.GetSurfaceLine( 0 ).SnapPoint( _position );
            else
            {
                Arc arc = pWall.GetArcInfo( 0 );
                double snapval = arc.SnapPoint( _position, out fromDP );

                // if a strict snap, not way off the arc, get MasterSketch to ignore it.
                if ( forceSnap && (snapval < 0 || snapval > 1) )
                {
                    PointD toDP = _position + normal * 10.0;
                    if ( arc.IntersectLine( _position, toDP, out fromDP, out PointD tToDP, Arc.IntersectFlag.NONE ) == 0 )
                        fromDP = ( _position.Distance2D( arc.StartPt ) < _position.Distance2D( arc.EndPt ) ) ? arc.StartPt : arc.EndPt;
                }
            }
  
            if ( !_position.IsEqualByDistanceXY( fromDP ) || _orientation != normal )
            {
                _orientation = normal;
                PointD delta = fromDP - _position;
                trans.TranslateXY( delta );
                return true;
            }

            return false;
        }


        //---------------------------------------
        public override void VertexMoved( int end )
        // MARK: IBase members
        //---------------------------------------
        {
            // Keeps the point at the same 2D distance from the wall end that did not move,
            // measured along the updated segment. Nothing happens when snapping is off.
            if ( !_canSnap )
                return;

            PointD origDP = PointD.Origin;

            // An exterior-surface parent supplies its 2D segment; otherwise the wall and wall
            // surface are looked up.
            ExteriorSurface pExt = Parent.IsA( TypeID.ExteriorSurface ) ? Parent as ExteriorSurface : null;
            WallSurface pSurf = ( null == pExt ) ? GetWallSurface() : null;
            WallBase pWall = ( null == pExt ) ? GetWall() : null;
            // origDP is the base-line endpoint at the other end from end, as returned by
            // SktMathExt.Other.
            if ( null != pWall )
                origDP = pWall.GetBaseLineEndPoint( SktMathExt.Other( end ) );

            LineSeg s;
            if ( null != pWall && null != pSurf && pWall.IsA( TypeID.Wall ) )
                s = pSurf.GetSurfaceLine();
            else if ( null != pWall && pWall.IsA( TypeID.RoofWall ) )
                s = pWall.GetSurfaceLine( 0 );
            else if ( null != pExt )
            {
                s = pExt.Get2DSegment();
                origDP = s.GetPoint( SktMathExt.Other( end ) );
            }
            else
                s = LineSeg.Empty;

            // The segment is ordered so that newP0 is the end nearer origDP.
            PointD newP0 = s.P0, newP1 = s.P1;
            if ( newP0.Distance2D( origDP ) > newP1.Distance2D( origDP ) )
            {
                PointD temp = newP0;
                newP0 = newP1;
                newP1 = temp;
            }

            // The distance from the current position to newP0 is laid along newP0→newP1. With
            // newP0 (0,0) and newP1 (100,0), a point 30 from newP0 lands at (30,0) and keeps its
            // Z.
            double dist = _position.Distance2D( newP0 );
            PointD ptDiff = PointD.ScaledVectorXY( newP0, newP1, dist );
            PointD pos = _position;
            _position = newP0.SetZ( _position.Z );
            _position += ptDiff;
            _boundingCube.Clear();

            // _position is already updated, so only base.Transform receives the delta; calling
            // this.Transform would move the position a second time.
            Transform planeTransform = new Transform();

            PointD newPos = _position - pos;
            planeTransform.TranslateXY( newPos );
            base.Transform( planeTransform );

            ValidatePosition();
        }


        //---------------------------------------
        public override bool ValidatePosition()
        //---------------------------------------
        {
            // Checks run in order: wall, then room, then exterior surface. Each check that applies
            // overwrites valid, so the last applicable one decides IsValid.
            bool valid = true;
            WallBase wall = GetWall();

            // Exterior points on walls are checked first
            if ( null != wall && !wall.ViewedInElevation )
            {
                if ( wall.IsArcedWall )
                {
                    // Arced walls pass when the point's snap fraction t on the side's arc falls
                    // within 0..1.
                    WallBase w = wall;
                    WallSurface surf = GetWallSurface();
                    if ( surf.GetSurfacePolyNoCopy().Count == 0 )
                    {
                        // the snapping to the arc below is messed up when the surfaces 
                        // are not up to date, causing a crash when called from Plugin options. so we 
                        // ensure that the surfaces are clean on a clone
                        w = wall.CloneKeepIDs<Wall>();
                        w.InitRawSurfaces();
                    }
                    // Check that snap fraction t is within 0..1 range
                    valid = w.GetArcInfo( surf.Side ).SnapT( _position ).Range0_1();
                }
                else
                {
                    LineSeg pSeg;
                    if ( wall.IsA( TypeID.Wall ) )
                    {
                        Wall w = wall.CloneKeepIDs<Wall>();
                        w.InitRawSurfaces();
                        GeomD geom = w.GetSurfacePoly( GetWallSurface().Side );
                        pSeg = new LineSeg( geom.P0, geom.P1 );
                    }
                    else if ( wall.IsA( TypeID.RoofWall ) )
                    {
                        pSeg = wall.GetSurfaceLine( 0 );
                    }
                    else
                        pSeg = new LineSeg( PointD.Origin, PointD.Origin );

                    // every line segment should be aligned to either left-right (X) or top-bottom (Y).
                    // Test if its X extent is longer than its Y extent.
                    bool horzLine = Math.Abs( pSeg.P0.X - pSeg.P1.X ) > Math.Abs( pSeg.P0.Y - pSeg.P1.Y );

                    // Now get min and max extent. min will be left (X) or bottom (Y)..
                    double min = horzLine ? Math.Min( pSeg.P0.X, pSeg.P1.X ) : Math.Min( pSeg.P0.Y, pSeg.P1.Y );
                    double max = horzLine ? Math.Max( pSeg.P0.X, pSeg.P1.X ) : Math.Max( pSeg.P0.Y, pSeg.P1.Y );

                    // Check extent test
                    double v = horzLine ? this._position.X : this._position.Y; // X or Y to check for inside segment X or Y
                    // A segment from (0,0) to (100,10) counts as horizontal with min 0 and max
                    // 100, so X 50 passes and X 120 fails. The zero-length fallback segment tests
                    // Y and accepts only Y equal to 0.
                    valid = ( v >= min && v <= max );
                }
            }

            // Interior points are checked next
            Room room = GetRoom();
            // A point in a room passes only if it is inside the room's interior polygon.
            if ( null != room )
                valid = room.InteriorPolygon.IsPtInside( _position, false );

            // If under exterior surface, that needs to be checked too.
            if ( Parent != null && Parent.IsA( TypeID.ExteriorSurface ) )
            {
                // The surface polygon and the point are mapped into elevation space with the same
                // transform before the inside test.
                Transform trans = new Transform();
                ExteriorSurface surface = (ExteriorSurface)Parent;
                Polygon pSurfacePoly = surface.GetSurfacePolyCopy();

                // apply transform so point is also in transformed position
                surface.GetElevationTransforms( trans, null );

                pSurfacePoly.Transform( trans );
                PointD ptTemp = trans.Matrix.Transform( this._position );

                valid = pSurfacePoly.IsPtInside( ptTemp );
            }

            // The result is stored in the REFPT_INVALID bit and also returned.
            IsValid = valid;
            return valid;
        }


        //---------------------------------------
        public override bool GetVariable( string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables )
        //---------------------------------------
        {
            // Only EA is supported and it always equals 1. The name is unformatted first and then
            // compared in upper case.
            string varName = variable;
            UnformatVarName( ref varName );
            value = 0.0;
            if ( varName.ToUpper().Equals( "EA" ) )
                value = 1.0;
            else
                return false;

            return true;
        }


        //---------------------------------------
        public override VariableDefs GetVariableDefs( bool inclSubgroups, bool includeNonLineItemVariables )
        //---------------------------------------
        {
            // The lock guards the static cache shared by all points and threads.
            lock ( _varDefs )
            {
                // if vars requested don't match what I've cached, or if language changed, regenerate cache
                if ( includeNonLineItemVariables || RefPoint._lastVarDefRequestWasNonLineItem || System.Threading.Thread.CurrentThread.CurrentUICulture.Name != RefPoint._lastVarDefLanguage )
                {
                    _varDefs.Clear();
                    _lastVarDefLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                }

                RefPoint._lastVarDefRequestWasNonLineItem = includeNonLineItemVariables; // cache so get call later with same params can use cache

                // The cache is filled only when empty, so the EA entry is rebuilt only after a
                // language or mode change has cleared it.
                if ( _varDefs.Count == 0 )
                    _varDefs.Add( new VariableDef( "EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT ) );

                return new VariableDefs( _varDefs );
            }
        }


        //---------------------------------------
        public override bool GetVariableCandidates( DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly )
        //---------------------------------------
        {
            // EA is offered when only defaults are wanted, for a buddy request, or when pt hits
            // the point. PlanSelect is evaluated only when defaultsOnly is false.
            if ( ( defaultsOnly || this.PlanSelect( dp, pt ) != 0 ) || buddy )
            {
                variables.Add( CreateVariableRef( FormatLongVarName( "EA" ) ) );
                return true;
            }
            else
                return false;
        }


        //---------------------------------------
        public override SktID ContainGroupID
        //---------------------------------------
        {
            get
            {
                return _containGroupID;
            }
            set
            {
                _containGroupID = value;
            }
        }


        //---------------------------------------
        public override bool IsValid
        //---------------------------------------
        {
            get
            {
                // The point is valid when the REFPT_INVALID bit is clear. The setter sets the bit
                // for false and clears it for true.
                return ( _flags & RefPtFlags.REFPT_INVALID ) != RefPtFlags.REFPT_INVALID;
            }
            set
            {
                uint temp = (uint)_flags;
                SktMath.AssignFlag( ref temp, (uint)RefPtFlags.REFPT_INVALID, !value );
                _flags = (RefPtFlags)temp;
            }
        }


        //---------------------------------------
        public override string GetDefaultCode()
        //---------------------------------------
        {
            return "REFPT";
        }


        //---------------------------------------
        public void InitializeFromItemDef( IItemDef2 pItemDef, string name )
        //---------------------------------------
        {
            // The item definition's height is applied as base height with init true, which skips
            // validation. Points on a wall viewed in elevation do not get it.
            double height;
            pItemDef.GetDefDimensions( out height );
            WallBase pWall = GetWall();
            if ( pWall == null || !pWall.ViewedInElevation )
                SetBaseHeight( height, true );

            if ( name != null )
            {
                // A non-null name gives a code made by GetValidCodeFromName from the name plus
                // "_0", and Name is cleared. A null name leaves both code and name alone.
                string newName = name + "_0";
                this.Code = this.GetValidCodeFromName( newName );
                Name = "";
            }

            _symbolID = pItemDef.SymbolID;
        }


        //---------------------------------------
        // MARK: Public Methods
        //---------------------------------------
        public void SetBaseHeight( double baseHeight, bool init )
        //---------------------------------------
        {
            // Stores the height, then moves the point by the difference between its target and
            // current coordinate. With no parent only the stored value changes.
            _baseHeight = baseHeight;

            if ( Parent == null )
                return;

            PointD pointOfMotion = PointD.Origin;
            GetGroup();
            WallBase pWall = GetWall();
            Room pRoom = GetRoom();

            // handle adjustment under viewed-in-elevation conditions; note
            // that the flipped flag may be set from a previous BaseHeight
            // set operation, which under elevation view we actually call
            // with the wrong dz of 0.0
            if ( pWall != null && pWall.ViewedInElevation )
            {
                // Elevation case: the offset is in Y, measured from the first vertex of the
                // elevation-transformed surface polygon, or of the roof polygon that contains the
                // point.
                WallSurface pSurfOfInterest = GetWallSurface();
                Transform elevTrans = new Transform();
                int side = pSurfOfInterest.Side;
                Polygon pPoly = pWall.GetSurfacePoly( side );

                pWall.GetElevationTransforms( elevTrans, null, side ); 
                pPoly.Transform( elevTrans );

                // for roofs with multiple surfaces we have to clip by the poly of interest
                if ( pWall.IsA( TypeID.RoofWall ) )
                    foreach ( Polygon p in pWall.GetSurfacePolys( 0 ) )
                    {
                        p.Transform( elevTrans );
                        if ( p.IsPtInside( this._position, false ) )
                        {
                            pPoly = p;
                            break;
                        }
                    }

                // set point of motion accordingly
                PointD basePoint = pPoly.P0;
                pointOfMotion = new PointD( pointOfMotion.X, basePoint.Y + _baseHeight - this._position.Y, pointOfMotion.Z );
            }
            else
            {
                // Plan case for walls: the target Z is the lowest Z of the surface polygon plus
                // the base height.
                if ( pWall != null && pWall.IsA( TypeID.Wall ) )
                {
                    WallSurface surface = GetWallSurface();
                    if ( surface != null )
                        pointOfMotion = pointOfMotion.SetZ( surface.GetSurfacePolyNoCopy().GetBoundingCube().Lo.Z + _baseHeight - this._position.Z );
                }
                else if ( pWall == null || !pWall.IsA( TypeID.RoofWall ) )
                {
                    // Rooms and other parents: the target Z is the level floor elevation, plus the
                    // room floor height when there is a room, plus the base height. Floor 0, room
                    // 100, height 500 and current Z 200 move the point up 400. Roof walls outside
                    // elevation are not moved.
                    Level pLevel = GetLevel();
                    if ( pRoom != null )
                        pointOfMotion = pointOfMotion.SetZ( pLevel.FloorElev + pRoom.FloorHeight + _baseHeight - this._position.Z );
                    else
                        pointOfMotion = pointOfMotion.SetZ( pLevel.FloorElev + _baseHeight - this._position.Z );
                }
            }

            Transform trans = new Transform();

            trans.Translate( pointOfMotion );

            Transform( trans );

            // init skips ValidateBaseHeight, which could otherwise reset the height while surfaces
            // are not yet valid.
            if ( !init )
                ValidateBaseHeight();   // validate after init follows baseheight validation failure because of invalid surfaces
        }


        //---------------------------------------
        private void ValidateBaseHeight()
        //---------------------------------------
        {
            // There is nothing to check at height 0, or with neither a wall surface nor an
            // exterior-surface parent. The reset to 0 below re-enters SetBaseHeight and stops here
            // for that reason.
            if ( _baseHeight == 0.0 || ( GetWallSurface() == null && !Parent.IsA( TypeID.ExteriorSurface ) ) )
                return;

            if ( null != Parent && Parent.IsA( TypeID.WallBase ) )
            {
                WallSurface pSurface = GetWallSurface();
                Polygon pSurfacePoly = pSurface.GetSurfacePolyCopy();
                WallBase pWall = GetWall();
                Transform pTransform = new Transform();

                // The surface polygon is moved into elevation space for its side. For a roof wall,
                // the polygon that contains the point is chosen instead.
                pWall.GetElevationTransforms( pTransform, null, pSurface.Side );
                pSurfacePoly.Transform( pTransform );

                // for roofs with multiple surfaces we have to clip by the poly of interest
                if ( pWall.IsA( TypeID.RoofWall ) )
                    foreach ( Polygon p in pWall.GetSurfacePolys( 0 ) )
                    {
                        p.Transform( pTransform );
                        if ( p.IsPtInside( this._position, false ) )
                        {
                            pSurfacePoly = p;
                            break;
                        }
                    }

                //if in elevation, fix z value of test point because everything else is in elevation
                PointD test = _position;
                if ( !GetWall().ViewedInElevation )
                    test = pTransform.Matrix.Transform( test );

                if ( !pSurfacePoly.IsPtInside( test ) )
                {
                    // A wall point outside its surface at this height falls back to height 0.
                    SetBaseHeight( 0, false );
                    return;
                }
            }
            else if ( null != Parent && Parent.IsA( TypeID.ExteriorSurface ) )
            {
                ExteriorSurface surf = (ExteriorSurface)Parent;
                Polygon pSurfacePoly = surf.GetSurfacePolyCopy();
                Transform trans = new Transform();
                surf.GetElevationTransforms( trans, null );
                pSurfacePoly.Transform( trans );

                // In exterior view, we're checking z pos independently.
                PointD test = trans.Matrix.Transform( _position );
                // An exterior-surface point outside the polygon gets the polygon box's lowest Z as
                // its height, with init true.
                if ( !pSurfacePoly.IsPtInside( test ) )
                {
                    BoundingCube b = pSurfacePoly.GetBoundingCube();
                    // Not validated again: b.Lo.Z is a depth in elevation space, near 0 but seldom
                    // exactly 0, so a point still outside would re-enter here without end.
                    SetBaseHeight( b.Lo.Z, true );
                }
            }
        }


        /// <summary>
        /// This should be the method to call for the angle
        /// </summary>
        /// <param name="pDP"></param>
        /// <returns></returns>
        //---------------------------------------
        double GetSVGRotation( DisplayParams pDP )
        //---------------------------------------
        {
            // Symbols are rotated by the orientation angle less 90. Elevation views ignore
            // orientation and use the fixed angle of (0,1,0) less 90, so every symbol takes the
            // same rotation there.
            double rotation = _orientation.Angle - 90;
            if ( pDP != null )
            {
                // If viewing in elevation, adjust angle of symbols to the elevation direction
                if ( pDP.view.Type == View.ViewType.Elevation )
                {
                    PointD pCenter = new PointD( 0, 1, 0 );
                    rotation = pCenter.Angle - 90;
                }
            }

            return rotation;
        }


        //---------------------------------------
        public void RotateXY( bool negRotation )
        //---------------------------------------
        {
            // Rotates back to angle 0, adds one standard increment (negated when negRotation is
            // true), wraps the angle with KeepInRange, then rotates to the new angle.
            double rotVal = negRotation ? -DimDefs.StdAngleIncr : DimDefs.StdAngleIncr;
            double orientation = this._orientation.Angle;
            _orientation = _orientation.RotateXY( Angle.ToTurnDegrees( -orientation ) );
            orientation += rotVal;
            orientation = Angle.KeepInRange( orientation, true );
            _orientation = _orientation.RotateXY( Angle.ToTurnDegrees( orientation ) );
        }


        //---------------------------------------
        public ISketchTransferItemDoc GetMainItem()
        //---------------------------------------
        {
            // Resolves _mainItemID and casts the result to ISketchTransferItemDoc. The explicit
            // cast throws if the object found does not implement that interface.
            return (ISketchTransferItemDoc)this.GetByID<Base>( _mainItemID );
        }


        //---------------------------------------
        public WallSurface GetWallSurface()
        //---------------------------------------
        {
            // These parent lookups call IsA on Parent directly, so Parent must be set. Only a
            // WallSurface parent is returned; anything else gives null.
            Base parent = Parent;
            if ( !parent.IsA( TypeID.WallSurface ) )
                return null;

            return (WallSurface)parent;
        }


        //---------------------------------------
        public WallBase GetWall()
        //---------------------------------------
        {
            Base parent = Parent;
            // A point on a wall surface reports that surface's parent wall, and a point directly
            // under a roof wall reports that roof wall. All others get null.
            if ( parent.IsA( TypeID.WallSurface ) )
                return ( (WallBase)( parent.Parent ) );

            if ( parent.IsA( TypeID.RoofWall ) )
                return ( (WallBase)( parent ) );

            return null;
        }


        //---------------------------------------
        public Room GetRoom()
        //---------------------------------------
        {
            Base parent = Parent;
            if ( parent.IsA( TypeID.Room ) )
                return (Room)parent;

            return null;
        }


        //---------------------------------------
        /// <summary>
        /// Under-stairs points must not be moved or edited, but can be deleted. They
        /// should be ignored for window placement, snapping, and any other projection onto roof.
        /// </summary>
        public bool UnderStairs
        //---------------------------------------
        {
            get { return _underStairs; }
            set { _underStairs = value; }
        }


        //---------------------------------------
        public override bool IsImageInspectionType()
        //---------------------------------------
        {
            return this.IsImageType;
        }


        //---------------------------------------
        public override string GetImageInspectionImageId()
        //---------------------------------------
        {
            return _imageInspectionImageId;
        }


        //---------------------------------------
        public string ImageInspectionImageId { set { _imageInspectionImageId = value; } }


        //---------------------------------------
        public override RoofWireFace GetFaceIAmOn()
        //---------------------------------------
        {
            // Returns the first roof face on the level whose 3D polygon contains the point and
            // whose plane lies within 0.1 of it, or null when there is none.
            PointD point = _position;
            foreach ( RoofWireFrameGroup group in GetLevel().GetRoofWireFrameGroups() )
            {
                foreach ( RoofWireFace face in group.GetFaces() )
                {
                    Polygon polygon = face.Polygon3D();
                    Boolean isInside = polygon.IsPtInside( point );
                    if ( isInside )
                        if ( polygon.CalcPlaneEquation().Distance( point ) <= 0.1 )
                            return face;
                }
            }
            return null;
        }


        //---------------------------------------
        public bool IsValidObjOnGroundValbenixItems()
        //---------------------------------------
        {
            // True when PIMaterial matches any of the three listed PI types, ignoring case.
            if ( string.Compare( PIMaterial, RefPoint.PI_TYPE_ACUNIT, StringComparison.OrdinalIgnoreCase ) == 0 ||
                string.Compare( PIMaterial, RefPoint.PI_TYPE_ACGROUNDUNIT, StringComparison.OrdinalIgnoreCase ) == 0 ||
                string.Compare( PIMaterial, RefPoint.PI_TYPE_SATELLITE, StringComparison.OrdinalIgnoreCase ) == 0 )
                return true;

            return false;
        }


        //---------------------------------------
        public PointD ProjectPointToRoof( Base pRoofBase, PointD pt )
        //---------------------------------------
        {
            // A wire face in group mode uses the best projection over all faces in its group. A
            // lone face projects Z onto its plane only when it contains pt.
            if ( pRoofBase.IsA( TypeID.RoofWireFace ) )
            {
                RoofWireFace pRwf = pRoofBase as RoofWireFace;
                IEnumerable<RoofWireFace> allFaces;

                if ( pRwf.IsWireFaceGroupMode )
                {
                    allFaces = pRwf.GetAllWireFacesInFaceGroup( true );
                    return GetBestProjectedPointOnRoofFaces( pt, allFaces );
                }
                else
                {
                    // no face group?
                    Polygon poly = pRwf.Polygon3D();
                    if ( poly.IsPtInside( pt ) )
                    {
                        PlaneEq planeEq = poly.CalcPlaneEquation();
                        PointD projectedPt = pt.ProjectZToPlane( ref planeEq );
                        return projectedPt;
                    }
                    else
                        return pt;
                }
            }
            else if ( pRoofBase.IsA( TypeID.RoofWireFrameGroup ) || pRoofBase.IsA( TypeID.RoofWireFrame ) )
            {
                // Wire-frame groups and frames search every wire face below them.
                IEnumerable<RoofWireFace> allFaces = pRoofBase.AllRecursive<RoofWireFace>();
                return GetBestProjectedPointOnRoofFaces( pt, allFaces );
            }
            else if ( pRoofBase.IsA( TypeID.StdRoof2 ) )
            {
                StdRoof2 pMasterRoof = pRoofBase as StdRoof2;
                if ( pMasterRoof != null )
                {
                    // Standard roofs project Z onto the plane of the first face with a shared
                    // subface that contains pt.
                    foreach ( Roof2.Face f in pMasterRoof.GetFaces() )
                        foreach ( Roof2.SubFace sf in f.GetSharedSubfaces() )
                        {
                            if ( sf.poly.IsPtInside( pt ) )
                                return pt.ProjectZToPlane( ref f.eq );
                        }
                }
            }

            return pt; // return untransformed point if nothing was done
        }


        private PointD GetBestProjectedPointOnRoofFaces( PointD pt, IEnumerable<RoofWireFace> faces )
        {
            // Among faces that contain pt, keeps the projection with the smallest Z change. For pt
            // at Z 310, candidates at 300 and 320 both differ by 10, and the first found wins
            // because only a strictly smaller change replaces it.
            double minProjectionDistance = double.PositiveInfinity;
            PointD minProjectedPoint = PointD.Origin;
            foreach ( RoofWireFace face in faces )
            {
                var polygon = face.Polygon3D();
                var isInside = polygon.IsPtInside( pt );

                if ( isInside )
                {
                    PlaneEq planeEq = polygon.CalcPlaneEquation();

                    PointD projectedPt = pt.ProjectZToPlane( ref planeEq );
                    double diffZ = Math.Abs( pt.Z - projectedPt.Z );
                    if ( diffZ < minProjectionDistance )
                    {
                        minProjectionDistance = diffZ;
                        minProjectedPoint = projectedPt;
                    }
                }
            }
            // A value still at infinity means no face contained pt, so pt is returned unchanged.
            if ( !double.IsPositiveInfinity( minProjectionDistance ) )
                return minProjectedPoint;
            else
                return pt; //fallback for when pt was not found to be inside any polygon
        }
    }
}
