/*
 * Models a deck railing as a specialized Wall whose railing construction is either none or framed.
 * Part choices are stored as persisted item names, alongside numeric spacings and heights.
 * Property setters store a value and raise UpdateFlag; SetProperty routes editor changes through
 * those setters and then ORs a fixed set of update flags. Read and Write persist the railing
 * fields after the base wall fields, and ConvertClientData turns older numeric material codes into
 * item names. Plan and camera display either defer to the base wall when a non-deck room shares
 * it, or draw a centerline with cached cross lines or framing quads built from the owning deck's
 * rail framer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

using static Sketch.CoreEnumerations.IDMethods;
using static Sketch.Interface.DataDrivenMethods;
using static Sketch.Interface.RailFramingExteriorEnums;
using static Sketch.Sys.SysCore;

namespace Sketch.Busi {
    /// <summary>
    /// Built with TypeID.RailingWall and the shared _typeIDs set, which holds Wall's type IDs plus
    /// RailingWall, so IsA succeeds for both the railing and its wall ancestry.
    /// </summary>
    [Serializable()]
    public class RailingWall : Wall {

        // LinearMeasurement display bits for interior / exterior wall dimensions; their values
        // stand nowhere in the tree, so they take bits LinearMeasurement leaves free.
        private const uint DBF_INT_WALL_DIMS = 0x800u;
        private const uint DBF_EXT_WALL_DIMS = 0x1000u;

        /// <summary>
        /// Built once per process by InitTypeIDs and handed to every instance through the base
        /// constructor.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        private PlaneEq eq;
        /// <summary>
        /// Only WC_NONE and WC_FRAMED are accepted by IsValidRailingConstruction and offered by
        /// GetProperty. The value gates whether the other railing properties are valid and whether
        /// framing is drawn.
        /// </summary>
        private WallConstructionID _railingConstruction;
        /// <summary>
        /// The part fields hold item PersistName strings. In documents converted from a version
        /// below 125 they may still hold numeric material codes until ConvertClientData rewrites
        /// them.
        /// </summary>
        private string _railingCap;
        private string _railingShoe;
        private string _handRailingType;
        private string _balusterType;
        private string _railingPostType;
        private RailOrientation _railOrientation;
        private double _balusterSpacing;
        private double _railingHeight;
        private double _railingShoeHeight;
        private double _railingPostSpacing;
        /// <summary>
        /// True only right after DeckRailingConstruction moves from a non-NONE value to WC_NONE.
        /// Read, CopyFrom, ConvertFromPrevLoss and SetRailingConstruction write the construction
        /// field directly and leave this flag as it was.
        /// </summary>
        private bool _changingRailingFramingPropertyToNone;

        public WallConstructionID DeckRailingConstruction {
            get {
                return _railingConstruction;
            }
            set {
                // Example: WC_FRAMED to WC_NONE sets the flag; WC_NONE to WC_NONE, or any change
                // to WC_FRAMED, clears it.
                WallConstructionID oldVal = _railingConstruction;
                _railingConstruction = value;
                if (oldVal != WallConstructionID.WC_NONE && value == WallConstructionID.WC_NONE) {
                    _changingRailingFramingPropertyToNone = true;
                }
                else {
                    _changingRailingFramingPropertyToNone = false;
                }
                // The framing drawing cache is cleared on every assignment, even when the value is
                // unchanged; the other part setters below do not clear it.
                ClearFramingDrawingCache();
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        
        /// <summary>
        /// Like the other part setters, this stores the name without validation and only raises
        /// UpdateFlag for selection and plan view refresh.
        /// </summary>
        public string RailingCap {
            get {
                return _railingCap;
            }
            set {
                _railingCap = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        
        public string RailingShoe {
            get {
                return _railingShoe;
            }
            set {
                _railingShoe = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }

        
        public string HandRailingType {
            get {
                return _handRailingType;
            }
            set {
                _handRailingType = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }

        
        public string BalusterType {
            get {
                return _balusterType;
            }
            set {
                _balusterType = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        
        public string RailingPostType {
            get {
                // A null field reads as "NONE_OPTION", so callers never get null from the getter.
                // Write still emits the raw field.
                return _railingPostType ?? "NONE_OPTION";
            }
            set {
                _railingPostType = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        
        public RailOrientation RailOrientation {
            get {
                return _railOrientation;
            }
            set {
                _railOrientation = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }

        public double BalusterSpacing {
            get {
                return _balusterSpacing;
            }
            set {
                _balusterSpacing = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        public double RailingHeight {
            get {
                return _railingHeight;
            }
            set {
                _railingHeight = value;
                // Both wall surfaces take the railing height, keeping the wall geometry in step
                // with this value.
                SetSurfaceHeight(0, _railingHeight);
                SetSurfaceHeight(1, _railingHeight);
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        public double RailingShoeHeight {
            get {
                return _railingShoeHeight;
            }
            set {
                _railingShoeHeight = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }
        public double RailingPostSpacing {
            get {
                return _railingPostSpacing;
            }
            set {
                _railingPostSpacing = value;
                UpdateFlag = UpdateType.Selected | UpdateType.UpdatePlanView;
            }
        }

        /// <summary>
        /// Lets outside code clear or set the flag after acting on a construction change to none.
        /// </summary>
        public bool IsChangingRailingFramingPropertyToNone {
            get => _changingRailingFramingPropertyToNone;
            set => _changingRailingFramingPropertyToNone = value;
        }

        #region Constructor

        /// <summary>
        /// Base wall IDs are added first, then RailingWall, so the set holds the full chain.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs) {
            Wall.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RailingWall);
        }
        
        private static TypeIDs InitTypeIDs() {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Construct runs for every new instance. Name is taken from Code only when the container
        /// is not reading, so a load leaves Name as is.
        /// </summary>
        public RailingWall(ObjectsContainer container, SktID objID) : base(container, TypeID.RailingWall, objID, _typeIDs) {
            Construct();
            if (!container.IsReading)
                this.Name = this.Code;
        }

        /// <summary>
        /// Unlike the constructor, this always resets Name to the code.
        /// </summary>
        public override void SetDefaults() {
            Construct();
            this.Name = this.Code;
        }
        
        /// <summary>
        /// At construction _railingHeight is still its default of 0, so both surface heights start
        /// at 0 until RailingHeight is set, for example by InitializeRWFromOpts.
        /// </summary>
        private void Construct() {
            this._railOrientation = RailOrientation.Horizontal;
            eq = new PlaneEq();
            SetThickness(0, false);
            SetSurfaceHeight(0, _railingHeight);
            SetSurfaceHeight(1, _railingHeight);
            this.Code = "DRW";
        }

        #endregion

        /// <summary>
        /// The base conversion runs first, and its failure stops this one. Only documents whose
        /// ConvertedVersion is below 125 have their part strings remapped.
        /// </summary>
        public override bool ConvertClientData() {
            if (!base.ConvertClientData()) {
                return false;
            }

            if (Document.ConvertedVersion < 125) {
                // Each part string that parses as an integer is treated as a FRAME_MATERIAL_ID and
                // replaced by the matching item's PersistName, or by "" when no item is found.
                // Example: RailingCap "12" becomes the PersistName of the item for code 12.
                // Non-numeric names are left alone.
                if (Int32.TryParse(RailingCap, out int preA125Code)) {
                    SKDDItem item = GetStaticItem((FRAME_MATERIAL_ID) preA125Code, null, false, false, Host.Translator);
                    RailingCap = item != null ? item.PersistName : "";
                }

                if (Int32.TryParse(RailingShoe, out preA125Code)) {
                    SKDDItem item = GetStaticItem((FRAME_MATERIAL_ID) preA125Code, null, false, false, Host.Translator);
                    RailingShoe = item != null ? item.PersistName : "";
                }

                if (Int32.TryParse(HandRailingType, out preA125Code)) {
                    SKDDItem item = GetStaticItem((FRAME_MATERIAL_ID) preA125Code, null, false, false, Host.Translator);
                    HandRailingType = item != null ? item.PersistName : "";
                }

                if (Int32.TryParse(BalusterType, out preA125Code)) {
                    SKDDItem item = GetStaticItem((FRAME_MATERIAL_ID) preA125Code, null, false, false, Host.Translator);
                    BalusterType = item != null ? item.PersistName : "";
                }

                // A null post type reads as "NONE_OPTION" through the getter, fails TryParse and
                // so stays null.
                if (Int32.TryParse(RailingPostType, out preA125Code)) {
                    SKDDItem item = GetStaticItem((FRAME_MATERIAL_ID) preA125Code, null, false, false, Host.Translator);
                    RailingPostType = item != null ? item.PersistName : "";
                }
            }
            return true;
        }

        #region Building Reading & Writing

        public override void ConvertFromPrevLoss() {
            base.ConvertFromPrevLoss();

            // Written to the field directly, so the none-transition flag, the framing cache and
            // UpdateFlag are untouched.
            _railingConstruction = WallConstructionID.WC_NONE;
        }

        /// <summary>
        /// This wall is considered missing when displayed on the plan.
        /// </summary>
        public override bool IsMissingAtEnd(int end) {
            // For a BuildNumber of 900 or more, every end reports missing; below that, the base
            // wall decides.
            return (Int32)BuildNumber >= 900 ? true : base.IsMissingAtEnd(end);
        }

        public override bool IsValidProperty(Property prop) {
            // A null property is never valid.
            if (prop == null)
                return false;

            bool isValid;
            switch (prop.ID) {
            case PropID.RAILING_CONSTRUCTION:
            case PropID.RAILING_CAP:
            case PropID.RAILING_SHOE:
            case PropID.HAND_RAILING_TYPE:
            case PropID.BALUSTER_TYPE:
            case PropID.BALUSTER_SPACING:
            case PropID.RAILING_HEIGHT:
            case PropID.RAILING_SHOE_HEIGHT:
            case PropID.POST_SPACING:
            case PropID.RAILING_POST_TYPE:
                // Railing properties are invalid on hosts with the API feature. Otherwise
                // RAILING_CONSTRUCTION is always valid, and the rest only while construction is
                // WC_FRAMED. Example: with WC_NONE, RAILING_CAP is invalid.
                isValid = !Host.HasFeature(ClientFeature.API);
                if (isValid && prop.ID != PropID.RAILING_CONSTRUCTION)
                    isValid = _railingConstruction == WallConstructionID.WC_FRAMED;
                break;
            case PropID.EndBoardFraming:
                // End board framing stays available regardless of railing construction.
                isValid = true;
                break;
            // Ordinary wall properties such as height, footing, lining and framing do not apply to
            // a railing and are always invalid.
            case PropID.Height:
            case PropID.BaseHeight:
            case PropID.Thickness:
            case PropID.Missing:
            case PropID.ToCeiling:
            case PropID.Bearing:
            case PropID.FootingConstruction:
            case PropID.FootingHeight:
            case PropID.FootingWidth:
            case PropID.RebarSize:
            case PropID.RebarNumber:
            case PropID.JBarType:
            case PropID.Spacing:
            case PropID.WallConstruction:
            case PropID.WallFramingCenters:
            case PropID.WallFramingStuds:
            case PropID.Lining:
            case PropID.WallLiningLayers:
            case PropID.WallLiningBoard:
            case PropID.WallLiningFinish:
            case PropID.WallFramingHeaders:
            case PropID.WallFramingTopPlates:
            case PropID.WallFramingTrimmers:
            case PropID.WallFramingSheathing:
            case PropID.WallArced:
            case PropID.ArcHeight:
            case PropID.ConcreteWallRebarSize:
            case PropID.ConcreteWallRebarVert:
            case PropID.ConcreteWallRebarHorz:
            case PropID.BlockWallSize:
            case PropID.WallHeight:
            case PropID.FoundationSillPlate:
            case PropID.FoundationSillState:
            case PropID.ExtendExternalSurfDown:
            case PropID.ExtendExternalSurfDownLength:
            case PropID.DeductOpening:
                isValid = false;
                break;
            default:
                // Anything not listed, including RAILING_ORIENTATION, is decided by the base wall.
                isValid = base.IsValidProperty(prop);
                break;
            }
            return isValid;
        }

        protected override bool IsValidWallConstruction(object boxedEnum) {
            // Construction must be set by code - not user.
            return false;
        }

        /// <summary>
        /// Only the none and framed constructions are accepted for a railing.
        /// </summary>
        protected virtual bool IsValidRailingConstruction(object boxedEnum) {
            bool isValid = false;

            switch ((WallConstructionID) boxedEnum) {
            case WallConstructionID.WC_NONE:
            case WallConstructionID.WC_FRAMED:
                isValid = true;
                break;
            default:
                break;
            }
            return isValid;
        }

        protected virtual bool IsValidRailingCap(object boxedEnum) {
            // Each part validator checks the material against its own global frame-material
            // category: cap, shoe, rail, baluster or posts.
            return IsValidFrameMaterial((FRAME_MATERIAL_ID) boxedEnum, gblFRM_RAIL_CAP);
        }

        protected virtual bool IsValidRailingShoe(object boxedEnum) {
            return IsValidFrameMaterial((FRAME_MATERIAL_ID) boxedEnum, gblFRM_RAIL_SHOE);
        }

        protected virtual bool IsValidHandRailingType(object boxedEnum) {
            return IsValidFrameMaterial((FRAME_MATERIAL_ID) boxedEnum, gblFRM_RAIL_RAIL);
        }

        protected virtual bool IsValidBalusterType(object boxedEnum) {
            return IsValidFrameMaterial((FRAME_MATERIAL_ID) boxedEnum, gblFRM_RAIL_BALUSTER);
        }

        protected virtual bool IsValidRailingPostType(object boxedEnum) {
            return IsValidFrameMaterial((FRAME_MATERIAL_ID) boxedEnum, gblFRM_RAIL_POSTS);
        }

        #endregion

        #region Display

        /// <summary>
        /// Determines selected outline & highlight image against the rooms and open
        /// lines associated with the displayed elevation.
        /// </summary>
        /// <param name="dp"></param>
        public override void ElevationDisplay(DisplayParams dp) {
            // A wall shared with a non-deck room draws as a normal wall elevation. A deck-only
            // railing falls back to its plan drawing.
            if (IsSharedWithRoom()) {
                base.ElevationDisplay(dp);
            }
            else {
                PlanDisplay(dp);
            }
        }
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline) {
            // Always hides and outlines by the rooms selective-view flags and reports that flags
            // were supplied.
            hide = SelectiveViewFlags.ROOMS_HIDE;
            outline = SelectiveViewFlags.ROOMS_OUTLINE;
            return true;
        }

        //
        // WALL DISPLAY
        //

        /// <summary>
        /// Returns whether to allow selecting this object. Overriden to not allow
        /// selecting on image inspection mode.
        /// </summary>
        /// <param name="dp"></param>
        public override bool CanSelect(DisplayParams dp) {
            // Both CanSelect overloads block selection in image inspection mode before asking the
            // base wall.
            if (dp.view.ImageInspectionModeIsOn()) {
                return false;
            }
            return base.CanSelect(dp);
        }

        /// <summary>
        /// Returns whether to allow selecting this object. Overriden to not allow
        /// selecting on image inspection mode.
        /// </summary>
        /// <param name="dp"></param>
        public override bool CanSelect(DisplayParams dp, bool lblDisplay) {
            if (dp.view.ImageInspectionModeIsOn()) {
                return false;
            }
            return base.CanSelect(dp, lblDisplay);
        }

        /// <summary>
        /// Does not call Wall.LiningDisplay() - rendering the rail centerline as a
        /// "lining" (without a surface).  (Can't call Wall.LiningDisplay() after
        /// fixing LINING_ENDS_CLOSED bit in WallLocalLiningRenderData.SetData(), b/c
        /// that will generate wall lining render tris).
        /// </summary>
        public override void PlanDisplay(DisplayParams dp) {
            // Not displayed in Image Inspection mode.
            if (dp.view.ImageInspectionModeIsOn())
                return;

            // The selective-view mode decides hiding here and later picks outline versus normal
            // drawing props.
            SelectiveViewMode svm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (svm == SelectiveViewMode.HIDE)
                return;

            // A railing shared with a non-deck room is drawn entirely by the base wall.
            if (IsSharedWithRoom()) {
                base.PlanDisplay(dp);
                return;
            }

            // Show lines in front of 3D roof when doing a plan view, roof removal, or
            // zoom onto niche.
            bool show = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) ||
                dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) ||
                (svm == SelectiveViewMode.OUTLINE);

            // When show is true the z order rises by one, so the centerline draws above items at
            // the normal order.
            dp.engine.SetZOrder(show ? SysCore.ZORDER_NORM + 1 : SysCore.ZORDER_NORM);

            // Draw rail centerline.
            RenderFillType ft;
            // Outline mode draws with hidden-line props, and normal mode with stair props.
            DrawingProps drwGs = (svm == SelectiveViewMode.OUTLINE) ?
                DrawingProps.HIDDEN :
                DrawingProps.STAIRS;
            // If the draw props can't be set, the centerline is skipped, but the returned ft still
            // decides the cross-line step below.
            if (StandardSetDrawProps(dp, (int) drwGs, out ft)) {
                if (svm == SelectiveViewMode.OUTLINE)
                    ft = RenderFillType.RFT_OUTLINE;
                double lineWidth = dp.engine.GetLineWidth();
                if (IsOnWall() && dp.view.Type == View.ViewType.Camera) {
                    // This is fake - we really want the fixture to know it is in a group, so the standard
                    // SelectionLineWidth property will account for this scenario - but it makes
                    // the linework more representative of the rail centerline on the object
                    // when displayed next to a plan view.
                    dp.engine.SetLineWidth(lineWidth * 15);
                }
                // The centerline runs between the two end points of surface 0.
                PointD pt0 = GetSurfacePt(0, 0);
                PointD pt1 = GetSurfacePt(0, 1);
                dp.engine.Line(pt0, pt1);

                // Restores the width saved before any camera-view widening, so later drawing isn't
                // affected.
                dp.engine.SetLineWidth(lineWidth);
            }

            // Get ready for outline rendering
            if (ft != RenderFillType.RFT_OUTLINE) {
                // In an unset view with framed construction, the framing drawing replaces the
                // cross lines and the method ends.
                if (dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) &&
                    DeckRailingConstruction == WallConstructionID.WC_FRAMED) {
                    DisplayFraming(dp, false);
                    return;
                }
                // Cross lines draw in linen at width 1.
                dp.engine.SetPenColor(STDCOLOR_LINEN);

                dp.engine.SetLineWidth(1);

                // The cross points are filled by CacheXPoints only when the list is empty, then
                // reused on later draws.
                if (_xPts.Count == 0) {
                    CacheXPoints(dp);
                }

                // Points are taken in pairs, each pair one segment. Example: six points draw three
                // lines, 0-1, 2-3 and 4-5.
                for (int i = _xPts.Count, j = 0; j < i; j += 2) {
                    PointD pt0 = _xPts[j];
                    PointD pt1 = _xPts[j+1];

                    dp.engine.Line(pt0, pt1);
                }
            }
        }

        //
        // OBJECT DISPLAY
        //

        /// <summary>
        /// Used for rendering the orbit image, which is cleared any time an
        /// object is added, removed, or modified.  When displaying with
        /// DisplayParams.MODEL flag (orbit semphore), will convert the "lining" into
        /// triangles.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp) {
            // Not displayed in Image Inspection mode.
            if (dp.view.ImageInspectionModeIsOn())
                return;

            // Skip rendering, e.g., if object has been deleted.
            if (GetSelectiveViewMode(_piElementType, _piElementClass, dp) == SelectiveViewMode.HIDE)
                return;

            // New, cleaner method for rendering orbit image. Used with
            // Wnd2d.RenderModel() and Wnd2d.DisplayOrbit()
            RenderFillType ft;
            // With DRAW_UNSET the base camera drawing runs after stair draw props are set,
            // whatever the construction.
            if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
                StandardSetDrawProps(dp, (int) DrawingProps.STAIRS, out ft);
                base.CameraDisplay(dp);
            }
            else {
                // A railing shared with a non-deck room is drawn as a normal wall.
                if (IsSharedWithRoom()) {
                    base.CameraDisplay(dp);
                    return;
                }
                else if (DeckRailingConstruction == WallConstructionID.WC_NONE ||
                    !dp.view.IsDisplayFlagOn(ViewDisplayFlags.BASIC_FRAMING)) {
                    // Nothing is drawn with no railing construction or with basic framing display
                    // off.
                    return;
                }
                
                // The quad batch is rebuilt only when it is missing or empty. Without a deck
                // nothing is built, and the later render step is skipped.
                if (_framingRenderQuads == null || _framingRenderQuads.NumPrims == 0) {
                    //Handle (Re)creation of render Quads
                    Deck deck = GetDeck();
                    if (deck != null) {
                        // The texture depends on the base WallConstruction: VINYL_RAIL uses the
                        // 1x8 material, anything else the 2x4.
                        Texture texture = new Texture(WallConstruction == WallConstructionID.VINYL_RAIL ? (int) FRAME_MATERIAL_ID.FRAMINGID_1x8_16P : (int) FRAME_MATERIAL_ID.FRAMINGID_2x4, Host);
                        int textureID = texture.GetID();
                        // Texture width and height are passed to Cache3DFraming for computing
                        // texture coordinates.
                        double textWidth = texture.GetWidth();
                        double textHeight = texture.GetHeight();
                        List<double> quads = new List<double>();
                        List<float> uTexs = new List<float>();
                        List<float> vTexs = new List<float>();
                        // Balusters, posts, caps and shoes are cached with NO_CHANGE props and
                        // rails with DRAW_RAIL. All of them append to the same three lists, so one
                        // batch holds every part.
                        IDeckRailFramer framer = deck.DeckRailFramer;

                        //Tally up lists of quads and texture points
                        Cache3DFraming(dp, framer.GetBalusters(),
                            DRAWING_PROPS.NO_CHANGE, quads, uTexs, vTexs, textWidth, textHeight);
                        Cache3DFraming(dp, framer.GetPosts(),
                            DRAWING_PROPS.NO_CHANGE, quads, uTexs, vTexs, textWidth, textHeight);
                        Cache3DFraming(dp, framer.GetCaps(),
                            DRAWING_PROPS.NO_CHANGE, quads, uTexs, vTexs, textWidth, textHeight);
                        Cache3DFraming(dp, framer.GetShoes(),
                            DRAWING_PROPS.NO_CHANGE, quads, uTexs, vTexs, textWidth, textHeight);
                        Cache3DFraming(dp, framer.GetRails(), 
                            DRAWING_PROPS.DRAW_RAIL, quads, uTexs, vTexs, textWidth, textHeight);

                        //Create quadBatch
                        _framingRenderQuads = new RenderPrimitiveBatch(RenderPrimitiveBatch.PrimType.Quads, texture.GetID(), quads, uTexs, vTexs);
                    }
                }

                // Framing draws in pine for both pen and fill.
                dp.engine.SetPenColor(STDCOLOR_WOOD_PINE);
                dp.engine.SetFillColor(STDCOLOR_WOOD_PINE);

                // An unset view renders the framing as outline, otherwise filled.
                ft = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) ? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_FILL;

                if (_framingRenderQuads != null && _framingRenderQuads.NumPrims > 0) {
                    // A texture is applied only when filling, when the batch has a nonzero texture
                    // ID and when the rendered display flag is on.
                    bool needTexture = ft != RenderFillType.RFT_OUTLINE && _framingRenderQuads.TextureID != 0 && dp.view.IsDisplayFlagOn(ViewDisplayFlags.RENDERED | ViewDisplayFlags.RENDERED);
                    _framingRenderQuads.Render(dp.engine, ft, needTexture);
                }
            }
        }

        //
        // COPY, GET BOUNDING CUBE
        //
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {
            // The base copy runs before the type check, so a non-railing source returns false
            // after base fields were already copied.
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;
            if (!srcObj.IsA(TypeID.RailingWall))
                return false;

            // Fields are copied directly, bypassing setters: no UpdateFlag, no framing cache
            // clear, and the none-transition flag is not copied.
            RailingWall srcRW = (RailingWall) srcObj;
            _railingConstruction = srcRW._railingConstruction;
            _railingCap = srcRW._railingCap;
            _handRailingType = srcRW._handRailingType;
            _balusterSpacing = srcRW._balusterSpacing;
            _railingHeight = srcRW._railingHeight;
            _railingPostSpacing = srcRW._railingPostSpacing;
            _railingShoeHeight = srcRW._railingShoeHeight;
            _railingPostType = srcRW._railingPostType;
            _balusterType = srcRW._balusterType;
            _railingShoe = srcRW._railingShoe;
            _railOrientation = srcRW._railOrientation;
            this.eq = srcRW.eq;

            return true;
        }

        public override bool Read(InStream stream) {
            if (!base.Read(stream)) {
                return false;
            }
            // Construction goes through a double seeded with the current value, then is truncated
            // to int and cast back to the enum.
            double value = (int) this._railingConstruction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION, ref value);
            _railingConstruction = (WallConstructionID) ((int) value);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BALUSTER_SPACING, ref _balusterSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_SPACING, ref _railingPostSpacing);
            // Both post spacing tags read into the same field; the ATTR_SKT_FN_DECK_POST_SPACING
            // read runs last.
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_POST_SPACING, ref _railingPostSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_HEIGHT, ref _railingShoeHeight);
            // Each string field goes through value2, seeded with its current value. Assigning the
            // fields directly skips the setters, so no update flags are raised.
            string value2 = this._balusterType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_BALUSTER_TYPE, ref value2);
            this._balusterType = value2;
            value2 = this._railingPostType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_TYPE, ref value2);
            this._railingPostType = value2;
            value2 = this._handRailingType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HAND_RAIL, ref value2);
            this._handRailingType = value2;
            value2 = this._railingCap;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CAP_TYPE, ref value2);
            this._railingCap = value2;
            value2 = this._railingShoe;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_TYPE, ref value2);
            this._railingShoe = value2;
            // The height goes straight into the field, so unlike the RailingHeight setter the
            // surface heights are not reset here.
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HEIGHT, ref this._railingHeight);
            return true;
        }

        /// <summary>
        /// The schema attribute declares the construction tag as an integer backed by the
        /// WallConstructionID enum.
        /// </summary>
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION", TypeOfData = SktTypeOfData.type_integer, FullEnumName = "Sketch.Interface.WallConstructionID")]
        public override void Write(OutStream stream) {
            base.Write(stream);
            // Construction is written as its int value, matching the int cast Read applies.
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION, (int) this._railingConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BALUSTER_SPACING, this._balusterSpacing, false);
            // Post spacing is written under ATTR_SKT_FN_DECK_POST_SPACING; Read looks for this tag
            // as well as ATTR_SKT_FN_DECK_RAIL_POST_SPACING, so the value comes back on load.
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_POST_SPACING, this._railingPostSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_HEIGHT, this._railingShoeHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_BALUSTER_TYPE, this._balusterType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_TYPE, this._railingPostType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HAND_RAIL, this._handRailingType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CAP_TYPE, this._railingCap, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_TYPE, this._railingShoe, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HEIGHT, this._railingHeight, false);
        }
        public override BoundingCube GetBoundingCube(DisplayParams dp = null) {
            // A view with EXT_UNSET on gets an empty cube. A null dp or any other view uses the
            // center polygon's cube.
            return (dp != null && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) ?
                BoundingCube.Empty : CenterPoly.GetBoundingCube();
        }

        public override void GetProperties(Properties props) {
            base.GetProperties(props);
            // Railing properties are listed only for non-metric documents. RAILING_ORIENTATION is
            // never listed here, though Get and Set handle it.
            if (!GetIsMetric()) {
                AddProperty(PropID.RAILING_CONSTRUCTION, props);
                AddProperty(PropID.RAILING_CAP, props);
                AddProperty(PropID.RAILING_SHOE, props);
                AddProperty(PropID.HAND_RAILING_TYPE, props);
                AddProperty(PropID.BALUSTER_TYPE, props);
                AddProperty(PropID.BALUSTER_SPACING, props);
                AddProperty(PropID.RAILING_HEIGHT, props);
                AddProperty(PropID.POST_SPACING, props);
                AddProperty(PropID.RAILING_SHOE_HEIGHT, props);
                AddProperty(PropID.RAILING_POST_TYPE, props);
            }
        }
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps) {
            // Railing cases keep this default Result; only the base path can return another.
            Result result = new Result();

            switch (prop.ID) {
            case PropID.RAILING_CONSTRUCTION:
                DeckRailingConstruction = (WallConstructionID) prop.Value;
                Dirty = true;
                break;
            case PropID.RAILING_CAP:
                // Part cases expect an SKDDItem value and store its PersistName. Dirty is set only
                // for construction and the numeric values.
                RailingCap = ((SKDDItem) prop.Value).PersistName;
                break;
            case PropID.RAILING_SHOE:
                RailingShoe = ((SKDDItem) prop.Value).PersistName;
                break;
            case PropID.HAND_RAILING_TYPE:
                HandRailingType = ((SKDDItem) prop.Value).PersistName;
                break;
            case PropID.BALUSTER_TYPE:
                BalusterType = ((SKDDItem) prop.Value).PersistName;
                break;
            case PropID.RAILING_POST_TYPE:
                RailingPostType = ((SKDDItem) prop.Value).PersistName;
                break;
            case PropID.RAILING_ORIENTATION:
                RailOrientation = (RailOrientation) prop.Value;
                break;
            case PropID.BALUSTER_SPACING:
                BalusterSpacing = (double) prop.Value;
                Dirty = true;
                break;
            case PropID.RAILING_HEIGHT:
                RailingHeight = (double) prop.Value;
                Dirty = true;
                break;
            case PropID.POST_SPACING:
                RailingPostSpacing = (double) prop.Value;
                Dirty = true;
                break;
            case PropID.RAILING_SHOE_HEIGHT:
                RailingShoeHeight = (double) prop.Value;
                Dirty = true;
                break;
            default:
                result = base.SetProperty(prop, ref updateFlags, dependentProps);
                break;
            }
            // These flags are ORed in for every property, including ones passed to the base and
            // ones the base rejects.
            updateFlags |= UpdateType.REDRAW;
            updateFlags |= UpdateType.UpdatePlanView;
            updateFlags |= UpdateType.UpdateMaterialTakeoff;
            updateFlags |= UpdateType.Selected;
            updateFlags |= UpdateType.CHANGED;

            return result;
        }
        public override bool GetProperty(PropID id, Property prop) {
            switch (id) {
            case PropID.RAILING_CONSTRUCTION:
                // Options are limited to none and framed, labelled from the string resources.
                prop.Value = _railingConstruction;
                prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(WallConstructionID.WC_NONE.GetSketchResID()));
                prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
                break;
            case PropID.RAILING_ORIENTATION:
                prop.Value = _railOrientation;
                prop.AddOption(RailOrientation.Vertical, RC.GetStr(RailOrientation.Vertical.GetSketchResID()));
                prop.AddOption(RailOrientation.Horizontal, RC.GetStr(RailOrientation.Horizontal.GetSketchResID()));
                break;
            case PropID.RAILING_CAP:
                // Part properties load their choice lists through GetPropertyHelper, with the
                // stored name as current value.
                GetPropertyHelper(prop, RAILING_PART.CAP);
                break;
            case PropID.RAILING_POST_TYPE:
                GetPropertyHelper(prop, RAILING_PART.NEWEL_POST);
                break;
            case PropID.RAILING_SHOE:
                GetPropertyHelper(prop, RAILING_PART.SHOE);
                break;
            case PropID.HAND_RAILING_TYPE:
                GetPropertyHelper(prop, RAILING_PART.RAIL);
                break;
            case PropID.BALUSTER_TYPE:
                GetPropertyHelper(prop, RAILING_PART.BALUSTER);
                break;
            case PropID.BALUSTER_SPACING:
                prop.Value = _balusterSpacing;
                prop.SetRange(127, ArcDivs, 127);
                break;
            case PropID.RAILING_SHOE_HEIGHT:
                prop.Value = _railingShoeHeight;
                prop.SetRange(0, ArcDivs, 127);
                break;
            case PropID.RAILING_HEIGHT:
                prop.Value = _railingHeight;
                prop.SetRange(127, 12192, 127);
                break;
            case PropID.POST_SPACING:
                prop.Value = _railingPostSpacing;
                prop.SetRange(127, 45720, 127);
                break;
            default:
                // Unhandled IDs return the base answer; every handled ID returns true.
                return base.GetProperty(id, prop);
            }
            return true;
        }
        /// <summary>
        /// Each part loads its own item list key with the stored name, object ID, name and level.
        /// An unlisted part leaves prop untouched.
        /// </summary>
        private void GetPropertyHelper(Property prop, RAILING_PART railPart) {
            switch (railPart) {
            case RAILING_PART.BALUSTER:
                prop.LoadFromSKDDItems(Host, "SKDDDRB", _balusterType, (long)ID, Name, GetLevel());
                break;
            case RAILING_PART.CAP:
                prop.LoadFromSKDDItems(Host, "SKDDDRC", _railingCap, (long)ID, Name, GetLevel());
                break;
            case RAILING_PART.RAIL:
                prop.LoadFromSKDDItems(Host, "SKDDDH", _handRailingType, (long)ID, Name, GetLevel());
                break;
            case RAILING_PART.NEWEL_POST:
                prop.LoadFromSKDDItems(Host, "SKDDDRP", _railingPostType, (long)ID, Name, GetLevel());
                break;
            case RAILING_PART.SHOE:
                prop.LoadFromSKDDItems(Host, "SKDDDSP", _railingShoe, (long)ID, Name, GetLevel());
                break;
            }
        }

        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1) {
            // On base failure the out points are left as the base set them and false is returned.
            if (!base.GetLinearMeasurement(mmt, out pt0, out pt1)) {
                return false;
            }

            // Falling back to the wall's inner basepoly for linear measurements interior
            // to the wall.
            mmt.SetDisplayFlag(DBF_INT_WALL_DIMS | DBF_EXT_WALL_DIMS, true);
            return true;

        }
        public override Group GetGroup() {
            // Uses Room0 when valid, otherwise Room1, and falls back to the level's group when
            // that ID isn't a deck. Example: a valid non-deck Room0 gives the level group even if
            // Room1 is a deck.
            SktID deckID = Room0.IsValid() ? Room0 : Room1;
            Deck deck = GetByID<Deck>(deckID);
            return deck != null ? deck.GetGroup() : GetLevel().GetGroup();
        }
        public bool IsSharedWithRoom() {
            Room room0 = GetRoom(0);
            Room room1 = GetRoom(1);
            // True when either side is a room that isn't a Deck. Example: Room0 a deck with no
            // Room1 gives false; Room1 an ordinary room gives true.
            return (room0 != null && !room0.IsA(TypeID.Deck)) || (room1 != null && !room1.IsA(TypeID.Deck));
        }
        public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false) {
            // limitPrefsForImport is ignored and false is always passed. Deck construction
            // defaults from the host are applied after the base preferences.
            base.InitializeFromUserPrefs(pDoc, false);
            this.InitializeRWFromOpts(pDoc.Host.GetDeckConstructionDefaults());
        }
        public void InitializeRWFromOpts(IDeckConstrOpts opts) {
            // A null opts leaves everything unchanged. Values go through the setters, so
            // RailingHeight also resets both surface heights. Orientation is not taken from opts.
            if(opts != null) {
                this.DeckRailingConstruction = opts.RailingConstruction;
                this.RailingCap = opts.RailingCapType;
                this.RailingShoe = opts.RailingShoeType;
                this.HandRailingType = opts.RailingHandRailType;
                this.BalusterType = opts.RailingBalusterType;
                this.BalusterSpacing = opts.RailingBalusterSpacing;
                this.RailingHeight = opts.RailingHeight;
                this.RailingShoeHeight = opts.RailingShoeHeight;
                this.RailingPostSpacing = opts.RailingPostSpacing;
                this.RailingPostType = opts.RailingPostType;
            }
        }

        public void DeleteDoorWindowOpenings() {
            SktIDs sids = new SktIDs();
            // IDs of windows and doors are collected first and deleted in a second pass, so
            // deletion doesn't run while the openings are enumerated. Other opening types stay.
            foreach (WallOpening opening in this.GetWallOpenings()) {
                if (opening.OpeningType == WOPTypeID.SKT_WOP_WINDOW || opening.OpeningType == WOPTypeID.SKT_WOP_DOOR) {
                    sids.Add(opening.ID);
                }
            }
            foreach (SktID sid in sids) {
                this.DeleteByID(sid);
            }
        }

        public Deck GetDeck() {
            // Tries Room0 as a deck, then Room1, which differs from GetGroup when Room0 is valid
            // but not a deck.
            return this.GetByID<Deck>(this.Room0) ?? this.GetByID<Deck>(this.Room1);
        }

        /// <summary>
        ///   Returns the current railing construction for this wall.
        /// </summary>
        public WallConstructionID GetRailingConstruction() {
            // Returns the same field as the DeckRailingConstruction getter.
            return _railingConstruction;
        }

        public void SetRailingConstruction(WallConstructionID railingConstruction) {
            // The field is written directly, so the none-transition flag and UpdateFlag are
            // unchanged. Anything but WC_FRAMED marks the wall missing, and thickness is zeroed
            // either way.
            _railingConstruction = railingConstruction;
            // Set building to NONE vs FRAMING and show them missing on plan
            if (DeckRailingConstruction != WallConstructionID.WC_FRAMED) {
                SetIsMissing(true);
                SetThickness(0, false);
            }
            else {
                SetIsMissing(false);
                SetThickness(0, false);
            }
            this.Dirty = true;
            // Marks the object dirty and clears the framing cache so the new construction is
            // reflected.
            ClearFramingDrawingCache();
        }

        /// <summary>
        /// Gets the string that is used to default the code field for a new instance of this object.
        /// </summary>
        /// <returns>Returns the code to use for new instances of this object.</returns>
        public override string GetDefaultCode() {
            // Matches the code Construct assigns.
            return "DRW";
        }

        #endregion
    }
}
