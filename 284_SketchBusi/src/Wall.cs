/*
 * Models a wall in the sketch, keeping its footing, rebar, concrete-wall, block, sill, top-plate
 * and deck end-board settings on top of what WallBase holds. Construct gives every instance its
 * defaults, and Read, Write and CopyFrom then move the same tagged fields between streams and
 * other walls. GetMeasurements and GetLinearArcMeasurement supply dimension data, and SetupRailing
 * refreshes the rail properties of overlapping openings and of the surfaces. PlanDisplay and
 * ElevationDisplay draw the wall through the DisplayParams engine, choosing z-orders and fill
 * modes from view and selective-view flags. Both finish by calling the base display for anything
 * the wall does not draw itself.
 */
namespace Sketch.Busi
{
    using Sketch.CoreEnumerations;
    using Sketch.CoreInterface;
    using Sketch.Data.Res;
    using Sketch.Interface;
    using Sketch.Interface.Extras;
    using Sketch.Sys;
    using Sketch.Utils;
    using System;

    [Serializable]
    public partial class Wall : WallBase
    {
        /// <summary>
        /// Exterior and interior surface extension flags; Construct sets both to false, and they
        /// are not part of Read, Write or CopyFrom here.
        /// </summary>
        protected bool _extendExtSurfUp;
        protected bool _extendIntSurfUp;
        protected FootingConstructionID _footingConstruction;
        protected double _footingWidth;
        protected double _footingHeight;
        protected string _rebarSize;
        protected int _rebarNumber;
        protected string _jBarType;
        protected double _spacerDist;
        protected TopPlateID _numTopPlates;
        protected string _wallRebarSize;
        protected double _wallSpacerDistVertical;
        protected double _wallSpacerDistHorizontal;
        protected string _cmuBlockSize;
        protected FoundationSillID _foundationSillState;
        protected string _foundationSill;
        protected bool _extendSurfaceDown;
        protected double _surfaceExtLenth;
        protected DeckEndBoardFraming _deckEndBoardFraming;
        protected bool _noRoofFace;

        static private String _lastVarDefLanguage;
        static private bool _lastVarDefIncludeDeckVars;
        static private bool _lastVarDefRequestWasNonLineItem;
        static private bool _lastVarDefWasMetric;
        bool _isActAreaEdge;
        /// <summary>
        /// Framing end type per wall end, so it always has two entries, index 0 and index 1.
        /// </summary>
        private END_TYPE[] _frameEnds;
        FOOTING_INFO _footingInfo;
        WALL_TYPE _wallTypeEnum;
        protected StaircaseWallType _wallType;

        #region Type Information
        /// <summary>
        /// Chains the type-ID set up the hierarchy: WallBase adds its IDs first, then Wall appends
        /// TypeID.Wall, so IsA checks against either type succeed.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            WallBase.AddToTypeIDs( typeIDs );
            typeIDs.Add(TypeID.Wall);
        }

        /// <summary>
        /// Builds a fresh TypeIDs set holding every ID added by AddToTypeIDs, for the class's own
        /// type-ID set.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs( typeIDs );
            return typeIDs;
        }
        #endregion


        /// <summary>
        /// Public constructor for a plain wall, passing TypeID.Wall and the class's type-ID set to
        /// the base.
        /// </summary>
        public Wall( ObjectsContainer container, SktID objID ) : base( container, TypeID.Wall, objID, _typeIDs )
        {
            Construct();
        }

        /// <summary>
        /// For subclasses, which pass their own sketch type and ID set; defaults are still applied
        /// through Construct.
        /// </summary>
        protected Wall( ObjectsContainer container, TypeID sketchType, SktID objID, TypeIDs typeIDs ) : base( container, sketchType, objID, typeIDs )
        {
            Construct();
        }

        /// <summary>
        /// Shared by both constructors so every wall starts from the same defaults before Read or
        /// CopyFrom overwrite them.
        /// </summary>
        void Construct()
        {
            // Init class specific- data (not serialized)
            _isActAreaEdge = false;

            // Framed walls start with two top plates, a concrete footing, no CMU block choice and
            // an automatically chosen foundation sill.
            _numTopPlates = TopPlateID.TWO;
            _footingConstruction = FootingConstructionID.FC_CONCRETE;
            _cmuBlockSize = "NONE_OPTION";
            _foundationSill = string.Empty;
            _foundationSillState = FoundationSillID.AUTO_SILL;

            // Reset the footing and rebar defaults
            _wallConstruction = WallConstructionID.WC_FRAMED;
            // Footing size, spacing and rebar run count come from DimDefs; rebar size and J-bar
            // type start empty.
            _bearing = false;
            _footingWidth = DimDefs.DefaultFootingWidth;
            _footingHeight = DimDefs.DefaultFootingHeight;
            _spacerDist = DimDefs.DefaultSpacerDistance;
            _rebarSize = string.Empty;
            _rebarNumber = DimDefs.DefaultRebarRuns;
            _jBarType = string.Empty;

            // Variables for concrete walls                       
            _wallRebarSize			= string.Empty;
            // Concrete wall rebar spacing uses the same default distance both vertically and
            // horizontally.
            _wallSpacerDistVertical = DimDefs.DefaultSpacerDistance;
            _wallSpacerDistHorizontal = DimDefs.DefaultSpacerDistance;

            // Both ends of the frame start out as edge-to-vertex.
            _frameEnds = new END_TYPE[ 2 ];
            _frameEnds[0] = END_TYPE.EDGE_TO_VERTEX;
            _frameEnds[1] = END_TYPE.EDGE_TO_VERTEX;

            _extendExtSurfUp = false;
            _extendIntSurfUp = false;

            // Initialize the render list
            RenderListClear();
            if (GetIsMetric() == false)
            {
                _deckEndBoardFraming = DeckEndBoardFraming.Rim;
            }
            else
            {
                _deckEndBoardFraming = DeckEndBoardFraming.Rim;
            }
            // SetPrefOptionsToDefaults runs last, after all the fields above already hold their
            // defaults.
            _wallTypeEnum = WALL_TYPE.STANDARD;
            SetPrefOptionsToDefaults();
        }

        #region staircase functions
        /// <summary>
        /// The base getter returns only MISSING or FULL, depending on IsMissing; subclasses may
        /// override it to report other staircase types, such as the one PlanDisplay checks for.
        /// </summary>
        public virtual StaircaseWallType WallType
        {
            get
            {
                if (IsMissing())
                {
                    return StaircaseWallType.MISSING;
                }

                return StaircaseWallType.FULL;
            }
            set
            {
                _wallType = value;
            }
        }
        #endregion

        #region Railing functions
        /// <summary>
        /// Refreshes every rail on this wall: first those on overlapping openings, then those on
        /// the wall's own surfaces, with Init run before SetupRailing on each shared baluster
        /// property set.
        /// </summary>
        public virtual void SetupRailing()
        {
            foreach (WallOpening opening in GetAllOverlappingWallOpenings())
            {
                if (opening.HasRail)
                {
                    SharedBalusterProps shared = opening.RailProps;
                    shared.Init();
                    shared.SetupRailing();
                }
            }

            foreach (WallSurface surface in GetWallSurfaces())
            {
                if (surface.HasRail)
                {
                    SharedBalusterProps shared = surface.RailProps;
                    shared.Init();
                    shared.SetupRailing();
                }
            }
        }
        #endregion

        #region Measurements
        /// <summary>
        /// Bits of GetMeasurements' sets mask for the two wall surfaces; all bits (uint.MaxValue,
        /// as Roof2FP and StdRoof2 read it) means every set. Named here; no version held them.
        /// </summary>
        private enum SetMasks : uint
        {
            SET_0 = 1u,
            SET_1 = 2u,
            SET_ALL = uint.MaxValue
        }

        /// <summary>
        /// LinearMeasurement display bits GetLinearArcMeasurement sets for an arced wall; their
        /// values stand nowhere in the tree, so they take bits LinearMeasurement leaves free.
        /// </summary>
        private enum DimensioningMasks : uint
        {
            SHOW_WITNESS_LINES = 0x100u,
            SHOW_PRIMARY_DIM = 0x200u,
            OFFSET_DIM_FROM_WITNESS_LINES = 0x400u
        }

        /// <summary>
        /// Returns false without adding anything when the document does not allow measuring this
        /// wall. In 3D the work goes to the selected surfaces; in plan it adds one linear
        /// measurement per selected side. Opening measurements are added only in elevation, and an
        /// arc-height measurement only for arced walls.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (!Measurable.AllowMeasurements(Document,this))
            {
                return false;
            }

            // The flag passed to each side's LinearMeasurement is true only when the wall is
            // present, a colinear wall exists at either end, and that side is itself colinear.
            bool isMissing = IsMissing();
            // COLINEAR_FIX
            bool colinear = GetColinearWallID(0).IsValid() || GetColinearWallID(1).IsValid();

            if (is3D)
            {
                // The 3D path compares whole values, not bits: sets == 1 picks surface 0, 2 picks
                // surface 1, uint.MaxValue picks both, while 3 matches none and measures no
                // surface.
                WallSurface surf0 = sets == (uint)SetMasks.SET_0 || sets == (uint)SetMasks.SET_ALL ? GetSurface(0) : null;
                WallSurface surf1 = sets == (uint)SetMasks.SET_1 || sets == (uint)SetMasks.SET_ALL ? GetSurface(1) : null;
                                    
                if (surf0 != null)
                {
                    surf0.GetMeasurements(mmts, sets, is3D);
                }

                if (surf1 != null)
                {
                    surf1.GetMeasurements(mmts, sets, is3D);
                }
            }
            else
            {
                // The plan path tests individual bits, so sets == 3 adds measurements for both
                // sides, unlike the 3D path.
                if (SktMath.IsFlagOn(sets, (uint)SetMasks.SET_0))
                {
                    mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_SURFACE_0, Document, !isMissing && colinear && Side0IsColinear)); // COLINEAR_FIX
                }

                if (SktMath.IsFlagOn(sets, (uint)SetMasks.SET_1))
                {
                    mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_SURFACE_1, Document, !isMissing && colinear && Side1IsColinear)); // COLINEAR_FIX
                }
            }

            if (ViewedInElevation)
            {
                foreach (WallOpening opening in GetAllOverlappingWallOpenings())
                {
                    opening.GetMeasurements(mmts, sets, is3D);
                }
            }

            if (IsArcedWall)
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ARC_HEIGHT, Document, !isMissing));
            }

            return true;
        }

        /// <summary>
        /// Answers only for arced walls and surface measurements, returning false otherwise. A
        /// zero-length wall returns true but leaves arcInfo and dispFlags as they came in.
        /// </summary>
        public override bool GetLinearArcMeasurement( MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags )
        {
            if (!IsArcedWall)
            {
                return false;
            }

            if (id != MSR_TYPE.MSR_SURFACE_0 && id != MSR_TYPE.MSR_SURFACE_1)
            {
                return false;
            }

            // MSR_SURFACE_0 maps to side 0; the id check above guarantees that anything else here
            // is MSR_SURFACE_1.
            int side = id == MSR_TYPE.MSR_SURFACE_0 ? 0 : 1;
            if (IsZeroLength())
            {
                return true;
            }

            arcInfo = GetArcInfo(side);

            // Witness lines and the primary dimension are turned off, and only side 1 gets its
            // dimension offset from the witness lines, so the two sides' arc dimensions do not
            // overlap.
            SktMath.AssignFlag(ref dispFlags, (uint)DimensioningMasks.SHOW_WITNESS_LINES, false); 

            SktMath.AssignFlag(ref dispFlags, (uint)DimensioningMasks.SHOW_PRIMARY_DIM, false); 

            SktMath.AssignFlag(ref dispFlags, (uint)DimensioningMasks.OFFSET_DIM_FROM_WITNESS_LINES, side == 1);

            return true;
        }
        #endregion

        #region selective view
        /// <summary>
        /// Walls follow the rooms' selective-view hide and outline flags, and always report that
        /// flags apply.
        /// </summary>
        protected override bool GetSelectiveViewFlags( out SelectiveViewFlags hide, out SelectiveViewFlags outline )
        {
            hide = SelectiveViewFlags.ROOMS_HIDE;
            outline = SelectiveViewFlags.ROOMS_OUTLINE;
            return true;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Stops at once if the base read fails. Each field is then read by tag into its current
        /// value, so defaults from Construct remain whenever ReadField leaves a value unchanged.
        /// </summary>
        public override bool Read( InStream stream )
        {
            if( !base.Read( stream ) )
            {
                return false;
            }

      
            // Enum fields go through an int temporary seeded with the current value, because
            // ReadField takes an int by ref; the result is cast back.
            int iTmp = (int)_footingConstruction;
            // Read struct and rebar data
            stream.ReadField( SketchTag.ATTR_SKT_FN_FOOTING, ref iTmp );
            _footingConstruction = (FootingConstructionID)iTmp;

            stream.ReadField( SketchTag.ATTR_SKT_FN_FOOTING_HEIGHT, ref _footingHeight );
            stream.ReadField( SketchTag.ATTR_SKT_FN_FOOTING_WIDTH, ref _footingWidth );

            // String fields use a temporary seeded with the current string, which is then assigned
            // back.
            string sTmp = _rebarSize;
            stream.ReadField( SketchTag.ATTR_SKT_FN_REBAR_SIZE, ref sTmp );
            _rebarSize = sTmp;

            stream.ReadField( SketchTag.ATTR_SKT_FN_REBAR_NUMBER, ref _rebarNumber );

            sTmp = _jBarType;
            stream.ReadField( SketchTag.ATTR_SKT_FN_JBAR_TYPE, ref sTmp );
            _jBarType = sTmp;

            stream.ReadField( SketchTag.ATTR_SKT_FN_SPACING, ref _spacerDist );

            iTmp = (int)_numTopPlates;
            stream.ReadField( SketchTag.ATTR_SKT_FN_WFRM_NUM_TOP_PLATES, ref iTmp );
            _numTopPlates = (TopPlateID)iTmp;

            sTmp = _wallRebarSize;
            stream.ReadField( SketchTag.ATTR_SKT_FN_WFND_REBAR_SIZE, ref sTmp );
            _wallRebarSize = sTmp;

            stream.ReadField( SketchTag.ATTR_SKT_FN_WFND_SPACER_DIST_VERT, ref _wallSpacerDistVertical );
            stream.ReadField( SketchTag.ATTR_SKT_FN_WFND_SPACER_DIST_HORZ, ref _wallSpacerDistHorizontal );

            sTmp = _cmuBlockSize;
            stream.ReadField( SketchTag.ATTR_SKT_FN_WFND_BLOCK_SIZE, ref sTmp );
            _cmuBlockSize = sTmp;

            sTmp = _foundationSill;
            stream.ReadField( SketchTag.ATTR_SKT_FN_FOUNDATION_SILL, ref sTmp );
            _foundationSill = sTmp;

            iTmp = (int)_foundationSillState;
            stream.ReadField( SketchTag.ATTR_SKT_FN_FOUNDATION_SILL_STATE, ref iTmp );
            _foundationSillState = (FoundationSillID)iTmp;

            iTmp = (int)_deckEndBoardFraming;
            stream.ReadField( SketchTag.ATTR_SKT_FN_DECK_END_BOARD_FRAMING, ref iTmp );
            _deckEndBoardFraming = (DeckEndBoardFraming)iTmp;

            stream.ReadBool( SketchTag.ATTR_SKT_FN_NO_ROOF_FACE, ref _noRoofFace );

            // Marked dirty after loading so derived data gets rebuilt from the values just read.
            Dirty = true;

            stream.ReadBool( SketchTag.ATTR_SKT_FN_ACTAREA_EDGE, ref _isActAreaEdge );  

            // Wall height falls back to the default ceiling height when the stream leaves the
            // value untouched, and is applied through the WallHeight property rather than a field.
            double def = DimDefs.DefaultCeilingHeight;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_HEIGHT, ref def);
            WallHeight = def;

            // The upper 16 bits of _flags are cleared and then set to a fixed pattern, so whatever
            // those bits held before is replaced on every read.
            SktMath.ClearFlag( ref _flags, 0xFFFF0000u );
            SktMath.SetFlag( ref _flags, 0x17000000u );

            return true;
        }

        [SktSketchSchemaSimpleTypeAttribute(TAG = "ATTR_SKT_FN_FOOTING",
                                  TypeOfData = SktTypeOfData.type_enumeration,
                                  FullEnumName = "Sketch.Interface.FootingConstructionID")]
        [SktSketchSchemaSimpleTypeAttribute(TAG = "ATTR_SKT_FN_WFRM_NUM_TOP_PLATES",
                                  TypeOfData = SktTypeOfData.type_enumeration,
                                  FullEnumName = "Sketch.Interface.TopPlateID")]
        [SktSketchSchemaSimpleTypeAttribute(TAG = "ATTR_SKT_FN_FOUNDATION_SILL_STATE",
                                  TypeOfData = SktTypeOfData.type_enumeration,
                                  FullEnumName = "Sketch.Interface.FoundationSillID")]
        [SktSketchSchemaSimpleTypeAttribute(TAG = "ATTR_SKT_FN_DECK_END_BOARD_FRAMING",
                                  TypeOfData = SktTypeOfData.type_enumeration,
                                  FullEnumName = "Sketch.Interface.DeckFramingEnums.EndBoardFraming")]
        public override void Write(OutStream stream)
        {
            // Writes the base data first, then each Wall field under the same tag that Read uses.
            // The schema attributes on this method declare the four tags stored as enumeration
            // ints.
            base.Write(stream);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_ACTAREA_EDGE, _isActAreaEdge, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOOTING, (int)_footingConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOOTING_HEIGHT, _footingHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOOTING_WIDTH, _footingWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_REBAR_SIZE, _rebarSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_REBAR_NUMBER, _rebarNumber, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_JBAR_TYPE, _jBarType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SPACING, _spacerDist, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WFRM_NUM_TOP_PLATES, (int)_numTopPlates, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WFND_REBAR_SIZE, _wallRebarSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WFND_SPACER_DIST_VERT, _wallSpacerDistVertical, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WFND_SPACER_DIST_HORZ, _wallSpacerDistHorizontal, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WFND_BLOCK_SIZE, _cmuBlockSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL, _foundationSill, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL_STATE, (int) _foundationSillState, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_HEIGHT, WallHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_END_BOARD_FRAMING, (int)_deckEndBoardFraming, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_NO_ROOF_FACE, _noRoofFace, false);
        }

        /// <summary>
        /// Walls are always included in FIF writes.
        /// </summary>
        public override bool IncludeInFIFWrite()
        {
            return true;
        }

        /// <summary>
        /// Runs the base copy first, then rejects any source that is not a Wall, returning false
        /// either way on failure. After RenderListClear it copies every footing, rebar, block,
        /// sill, framing and roof-face field.
        /// </summary>
        protected override bool CopyFrom( Base srcObj, Fixup<SktID> fixup, SktIDPath pPath )
        {
            if( !base.CopyFrom( srcObj, fixup, pPath ) )
            {
                    return false;
            }

            if( !srcObj.IsA( TypeID.Wall ) )
            {
                    return false;
            }

            RenderListClear();

            Wall w = (Wall)srcObj;

            // Special case for item shown in elevation view
            _isActAreaEdge = w._isActAreaEdge;

            // Copy footing and rebar data
            _footingConstruction = w._footingConstruction;
            // Footing, rebar, spacing and top-plate settings are copied field by field, so the two
            // walls share no state afterwards except the strings.
            _footingWidth = w._footingWidth;
            _footingHeight = w._footingHeight;
            _rebarSize = w._rebarSize;
            _rebarNumber = w._rebarNumber;
            _spacerDist = w._spacerDist;
            _jBarType = w._jBarType;
            _numTopPlates = w._numTopPlates;
            _wallRebarSize = w._wallRebarSize;
            _wallSpacerDistVertical = w._wallSpacerDistVertical;
            _wallSpacerDistHorizontal = w._wallSpacerDistHorizontal;
            _cmuBlockSize = w._cmuBlockSize;
            _foundationSill = w._foundationSill;
            _foundationSillState = w._foundationSillState;
            _deckEndBoardFraming = w._deckEndBoardFraming;
            _noRoofFace = w._noRoofFace;
            // Marked dirty so the copy rebuilds its derived data.
            Dirty = true;
            return true;
        }
        #endregion

        #region Display

        /// <summary>
        /// Draws only when the wall is viewed in elevation and bit 1 of the display flags is clear.
        /// It fills the viewed surface, draws a title, a floor label and marker lines, highlights
        /// the face edges in red, and can add framing. The base elevation display runs whenever the
        /// wall is viewed in elevation.
        /// </summary>
        public override void ElevationDisplay( DisplayParams dp )
        {
            if( ViewedInElevation && !SktMath.IsFlagOn( dp.dispFlags, 1u ) )
            {
                int surf = ViewedSurface;
                string titleText = RC.GetStr( "SKWALL_WALL_ELEVATION_VIEW" );

                DrawProps dps = DrawProps.GetDrawProp( DrawingProps.ELEVATION_WALL );
                dps.SetProps( dp.engine );
                // A side with no room is exterior, so it gets its own light fill color.
                if( GetRoomID( surf ).IsNone() )
                {
                    dp.engine.SetFillColor( SysCore.MakeArgb( 220, 226, 239 ) );
                }

                dp.engine.SetZOrder( 2 );
                RenderFillType fillType = RenderFillType.RFT_FILL;
                // Display bit 24 switches the surface from filled to outline; the same bit later
                // appends the wall code to the title and enables framing.
                if ( dp.view.IsDisplayFlagOn( 1u << 24 /* NO_HIDDEN_LINE */))
                {
                    fillType = RenderFillType.RFT_OUTLINE;
                }

                // The surface polygon is a copy, so transforming it into elevation space does not
                // alter the stored surface.
                Polygon poly = GetSurface( surf ).GetSurfacePolyCopy();
                Transform trans = ElevationTrans;
                poly.Transform( trans );
                // A straight wall draws the single polygon, while an arced wall draws each segment
                // polygon from GetSurfacePolys after the same transform.
                if (!IsArcedWall)
                {
                    dp.engine.Polygon(poly, fillType);
                }

                if (IsArcedWall)
                {
                    foreach (Polygon arcPoly in GetSurfacePolys(surf))
                    {
                        arcPoly.Transform( trans );
                        dp.engine.Polygon( arcPoly, fillType );
                    }
                }


                dp.engine.SetZOrder( 8 );

                // display header
                double tHeight = dp.view.UnProject1D( (int)dp.view.PixelsPerInchX / 8 );
                // The title sits at the view's center X, one-eighth inch of screen pixels
                // (converted to model units) below the top of the view.
                PointD loc = dp.view.GetProjCenter();
                loc = new PointD( loc.X, dp.view.GetProjTop() - tHeight, loc.Z );

                Room room = GetRoom( surf );
                // The '%' in the resource string becomes the room code, or the exterior label when
                // the viewed side has no room.
                titleText = titleText.Replace( "%", ( room == null ) ? RC.GetStr( "SKWALL_EXTERIOR" ) : room.Code );
                if ( dp.view.IsDisplayFlagOn ( 1u << 24 /* NO_HIDDEN_LINE */ ))
                {
                    titleText = titleText + " - " + Code;
                }

                String fontName = "Arial";
                int fontSize = dp.view.GetFontPoints( SKT_FONT_SIZE.SKT_HUGE_FONT, false );
                dp.engine.SetFont( fontName ); dp.engine.SetFont( fontSize ); dp.engine.SetFont( RenderFontStyle.BOLD );
                dp.engine.SetPenColor( SysCore.STDCOLOR_BLACK );
                dp.engine.Text( titleText, loc, out _, out _, SK_TEXT_JUSTIFY.SK_TEXT_CENTER );


                // When the exterior surface extends down, a floor label is drawn left of side 0's
                // second point. It is shifted down by the extension length, then left by its own
                // width plus 40 and down by its height.
                if (ExtendExtSurfaceDown && ExtendExtSurfaceDownLength > 0 && GetRoomID(surf).IsNone())
                {
                    PointD p = poly.GetSide(0).P1;
                    p = new PointD(p.X, p.Y + ExtendExtSurfaceDownLength, p.Z);

                    String floorLabel = RC.GetStr("APDUI_FLOOR");
                    dp.engine.GetTextSize(floorLabel, out double xSz, out double ySz);

                    PointD l2 = new PointD(p.X - xSz - 40, p.Y + ySz, p.Z);
                    dp.engine.SetFont(fontName); dp.engine.SetFont(fontSize);
                    dp.engine.Text(floorLabel, l2, out _, out _, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
                }

                // draw face highlights
                double dx = Thickness / 2.0;
                // dx is half the wall thickness, negated for an exterior side. With a thickness of
                // 6 and no room, dx is -3, so side 1 shifts 3 left and the last side shifts 3
                // right.
                if ( GetRoom( surf ) == null )
                {
                    dx = -dx;
                }

                LineSeg line = poly.GetSide( 1 );
                PointD p0 = line.P0;
                p0 = new PointD( p0.X + dx, p0.Y, p0.Z );
                PointD p1 = line.P1;
                p1 = new PointD( p1.X + dx, p1.Y, p1.Z );
                line = new LineSeg( p0, p1 );

                // CircIndex(-1) wraps to the polygon's last side, the one opposite side 1 across
                // the surface.
                LineSeg last = poly.GetSide( poly.CircIndex( -1 ) );
                p0 = last.P0;
                p0 = new PointD( p0.X - dx, p0.Y, p0.Z );
                p1 = last.P1;
                p1 = new PointD( p1.X - dx, p1.Y, p1.Z );
                last = new LineSeg( p0, p1 );

                dp.engine.SetPenColor( SysCore.STDCOLOR_RED );
                dp.engine.Line( line );
                dp.engine.Line( last );

                Room thisRoom = GetRoom( surf );
                Room otherRoom = GetRoom( SktMathExt.Other( surf ) );
                // The same extension condition draws a dashed line parallel to side 0, moved down
                // by the extension length. The pen is then set back to solid so later lines stay
                // solid.
                if (ExtendExtSurfaceDown && ExtendExtSurfaceDownLength > 0 && GetRoomID(surf).IsNone())
                {
                    poly.GetSide(0, out p0, out p1);
                    p0 = new PointD(p0.X, p0.Y + ExtendExtSurfaceDownLength, p0.Z);
                    p1 = new PointD(p1.X, p1.Y + ExtendExtSurfaceDownLength, p1.Z);
                    dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                    dp.engine.Line(p0, p1);

                    dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                }

                // An exterior side whose other room has a concrete floor gets an extra line: side
                // 0 shifted along Y by ArcDivs.
                if (thisRoom == null && otherRoom != null && otherRoom.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    LineSeg grade = poly.GetSide(0);
                    PointD offset = new PointD(0, ArcDivs, 0);
                    grade = grade.Translate(offset);

                    dp.engine.Line(grade);
                }

                /* mark presence of framing elements */
                if( dp.view.IsDisplayFlagOn( 1u << 24 /* NO_HIDDEN_LINE */))
                {
                    // Framing items come from the level's wall framer and are drawn one layer
                    // below the title. Headers use a Z vector and false, plates use a Z vector and
                    // true, and studs, king studs, trimmers and cripples use the wall's own
                    // direction vector.
                    dp.engine.SetZOrder( 7 );
                    IWallFramer framer = GetLevel().WallFramer;

                    dp.engine.SetPenColor( SysCore.STDCOLOR_BLACK );
                    dp.engine.SetFillColor( SysCore.STDCOLOR_WOOD_PINE );
                    PointD vect = new PointD( 0, 0, 1 );

                    FramingItems header = framer.GetHeaders();
                    DrawFraming( dp, header, vect, false );

                    vect = new PointD( 0, 0, 1 );
                    FramingItems sill = framer.GetSillPlates();
                    DrawFraming( dp, sill, vect, true );

                    FramingItems bottom = framer.GetBottomPlates();
                    DrawFraming( dp, bottom, vect, true );

                    FramingItems top = framer.GetTopPlates();
                    DrawFraming( dp, top, vect, true );

                    vect = GetVector();

                    FramingItems studs = framer.GetStuds();
                    DrawFraming( dp, studs, vect, true );

                    FramingItems kingStuds = framer.GetKingStuds();
                    DrawFraming( dp, kingStuds, vect, true );

                    FramingItems trimmers = framer.GetTrimmers();
                    DrawFraming( dp, trimmers, vect, true );

                    FramingItems cripples = framer.GetCripples();
                    DrawFraming( dp, cripples, vect, true );
                }

            }

            // if Wall does not have (standard) face then display like RO wall
            if( ViewedInElevation )
            {
                base.ElevationDisplay( dp );
            }
        }

        /// <summary>
        /// Starts from the view's own state for the flag. A wall is treated as explicitly set when
        /// the flag asked is the hide flag and is on, or when the view has the hide flag on.
        /// Otherwise a wall that is not free-standing follows its rooms' filtering. With a null
        /// view, both results start false.
        /// </summary>
        public override bool IsSelectiveViewFlagOn( uint flag, View view )
        {
            GetSelectiveViewFlags( out SelectiveViewFlags hideFlag, out SelectiveViewFlags outlineFlag );

            bool b;
            bool outline;
            if (view != null)
            {
                // The expression reads as (b && flag == hide) || view hide flag on, because &&
                // binds tighter than ||.
                b = view.IsSelectiveViewFlagOn( flag );
                // check to see if this element has an explicit override
                outline = b && flag == (uint)hideFlag || view.IsSelectiveViewFlagOn( (uint)hideFlag );
            }
            else
            {
                b = false;
                outline = false;
            }

            bool filterOut = false;
            if (!outline && !IsFreeStanding())
            {
                // not explicit check if it should be outlined because a room is being filtered
                filterOut = FilterOut();
            }

            // When a bordering room is filtered out, only the hide flag reports true. For example,
            // an outline flag that the view has on returns false here.
            if (filterOut)
            {
                // an adjacent room is filtered out, so follow the hide flag
                b = flag == (uint)hideFlag;
            }

            return b;
        }

        /// <summary>
        /// A side with no room counts as not filtered. The loop stops at the first side whose room
        /// filters out, so either side alone makes the wall filtered.
        /// </summary>
        protected override FilteredState DetermineFilteredState()
        {
            bool b = false;
            for (int i = 0; i < 2; i++)
            {
                b = GetRoom( i )?.FilterOut() ?? false;
                if (b)
                {
                    break;
                }
            }

            if (!b)
            {
                return FilteredState.FS_NOT_FILTERED;
            }
            else
            {
                return FilteredState.FS_FILTERED;
            }
        }

        /// <summary>
        /// Returns at once in hide mode. A wall missing above stairs, without the special flag,
        /// draws only through the base. Otherwise it draws the body and end caps, then the footing
        /// and framing unless the wall is highlighted, unset or temporary, and finally the base
        /// display.
        /// </summary>
        public override void PlanDisplay( DisplayParams dp )
        {
            // always display the selective view flags first
            SelectiveViewMode dispMode = GetSelectiveViewMode( _piElementType, _piElementClass, dp, false );
            if( dispMode == SelectiveViewMode.HIDE )
            {
                return;
            }

            if (WallType == StaircaseWallType.MISSING_ABOVE_STAIRS && !IsSpecialFlagSet(dp))
            {
                base.PlanDisplay(dp);
                return;
            }

            // Highlighting covers unset drawing, view display bit 4, and selective outline mode.
            // Highlighted walls draw at z-order 0 instead of 4, and noDisp suppresses the footing
            // and framing for them.
            bool hilite = ( dp.dispFlags & DisplayFlags.DRAW_UNSET ) != 0 || dp.view.IsDisplayFlagOn(4u) || dispMode == SelectiveViewMode.OUTLINE;

            dp.engine.SetZOrder( hilite ? 0 : 4 );

            // Engine draw params setup
            bool twoDView = dp.view.IsExtDisplayFlagOn( 0x1u );

            // skip footing and framing when the body is skipped, highlighted or temporarily displayed
            bool noDisp = SktMath.IsFlagOn( dp.dispFlags, DisplayFlags.DRAW_UNSET ) || 
                          hilite || GetTempDisplay();

            if( !SktMath.IsFlagOn( dp.dispFlags, DisplayFlags.DRAW_UNSET ) ||  
                 SktMath.IsFlagOn ( dp.dispFlags, DisplayFlags.DRAW_UNSET ) )
            {
                if( !GetTempDisplay() )
                {
                    // A bearing wall in a view with extended display bit 0 set is drawn with a
                    // diagonal-cross fill.
                    bool overwrite2DView = twoDView && Bearing;

                    // first draw the wall body
                    DrawingProps twoOrThree = dispMode == SelectiveViewMode.OUTLINE ? DrawingProps.WALL : DrawingProps.INSIDE_WALL_SURFACE;
                    // Outline mode uses the WALL draw props and other modes use
                    // INSIDE_WALL_SURFACE. When StandardSetDrawProps returns false, no body is
                    // drawn.
                    if( StandardSetDrawProps( dp, (int)twoOrThree, out RenderFillType useFillType ) )
                    {
                        // wall body
                        if (dispMode==SelectiveViewMode.OUTLINE)
                        {
                            useFillType = RenderFillType.RFT_OUTLINE;
                        }

                        if( useFillType != RenderFillType.RFT_OUTLINE )
                        {                       
                            if( overwrite2DView )
                            {
                                dp.engine.SetFillStyle( RenderFillStyle.RFS_DIAGCROSS );
                            }

                            DrawSegments(dp);

                            // End caps are skipped for zero-length walls.
                            if (!IsZeroLength())
                            {
                                DrawEndCaps(dp.engine);
                            }
                        }
                    }
                }
            }

            // The footing draws at z-order 3, under the body layer, and only when display flag
            // 0x800000 is on and noDisp is false.
            dp.engine.SetZOrder( 3 );
            // draw the footing
            if( !noDisp && dp.view.IsDisplayFlagOn( 0x800000u ))
            {
                DrawFooting( dp.engine );
            }

            dp.engine.SetZOrder( 8 );
            if( !noDisp )
            {
                // Framing needs display bit 24, which is the same bit the elevation view uses, and
                // here it is drawn without 3D items.
                if (dp.view.IsDisplayFlagOn(1u << 24))
                {
                    DisplayFraming( dp, false ); // don't show 3d tmd's here
                }
                DisplayLollipops( dp, true );
            }

            // Display any rooms
            base.PlanDisplay( dp );
        }

        /// <summary>
        /// No version holds this method, and nothing in the tree stores or names the lollipop
        /// marks of a wall, so what they showed cannot be worked out: assumed to draw nothing.
        /// </summary>
        private void DisplayLollipops( DisplayParams dp, bool inPlan )
        {
        }
        #endregion Display
    }
}
