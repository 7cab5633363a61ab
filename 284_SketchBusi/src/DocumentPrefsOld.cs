/*
 * Holds a document's older preference record: grid and snap settings, default wall and ceiling
 * sizes, window and door defaults, flooring fill rules, and construction choices for floors,
 * walls, roofs, foundations, decks and staircases. It is a Base object that Read and Write persist
 * field by field under SketchTag keys and that CopyFrom clones. It trades a subset of values
 * (grid, wall, ceiling, window, door and flooring) with a DocumentPreferences instance through
 * CopyToDocumentPrefs and CopyFromDocumentPrefs. Four on/off settings and an existing/proposed
 * switch share one bit word, _flags, and the grid getters report 0 while their bit is clear.
 * Construct seeds that subset from a freshly built DocumentPreferences. ConvertClientData rewrites
 * framing materials stored as old list positions into FRAME_MATERIAL_ID values when the document's
 * converted version is below 121.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
    /// <summary>
    /// Base-derived object registered under TypeID.DocumentPrefsOld. Every preference lives in a
    /// private field, and most accessors are plain Get/Set pairs. A value set here therefore
    /// reaches a file only through Write and reaches a clone only through CopyFrom. A new field
    /// needs matching lines in CopyFrom, Read and Write, with the same SketchTag in Read and Write.
    /// If any of those is left out, the value is dropped on copy, save or load.
    /// </summary>
    [System.Serializable]
    public class DocumentPrefsOld : Base {
        /// <summary>
        /// Bounds for the three grid-related distances, which are in millimetres as the 25.4
        /// factors and the 1524 = 1.5m note show. MIN_SNAP_GRID_SIZE is 0.625 × 25.4 = 15.875. The
        /// setters clamp only from below, using Math.Max against the MIN values, so the MAX values
        /// do not limit anything stored through this class.
        /// </summary>
        public const double MIN_SNAP_GRID_SIZE = 15.875;
        public const double MAX_SNAP_GRID_SIZE = 1524;  //A5(5') = 1.5m = 1524 (equal to the max greed size)
        /// <summary>
        /// Both the display-grid minimum and the merge-snap minimum are 5 × 25.4 = 127. The
        /// display-grid maximum works out to 12 × 25.4 × 50 = 15240, ten times the 1524 used for
        /// the snap and merge maximums.
        /// </summary>
        public const double MIN_DISPLAY_GRID_SIZE = 5*25.4;
        public const double MAX_DISPLAY_GRID_SIZE = 12*25.4 * 50; //A50(50') = 15.24m = 15240
        public const double MIN_MERGE_SNAP_DIST = 5*25.4;
        public const double MAX_MERGE_SNAP_DIST = 1524.0; //A5(5') = 1.5m = 1524 (equal to the max greed size)
        
        private uint _flags;
        /// <summary>
        /// The three grid distances are kept even while their flag is off. GetDisplayGridSize,
        /// GetSnapGridSize and GetMergeSnapDist hide them behind the flag unless called with
        /// getDisabled set to true.
        /// </summary>
        private double _displayGridSize; 
        private double _snapGridSize; 
        private double _mergeSnapDist; 
        
        /// <summary>
        /// Default wall thickness and ceiling height. SetWallThickness and SetCeilingHeight clamp
        /// negatives to 0. CopyFromDocumentPrefs and Read assign these fields directly and skip
        /// that clamp.
        /// </summary>
        private double _wallThickness;
        /// <summary>
        /// Extend-down switch and its length. They have no accessors of their own: they move only
        /// through the DocumentPreferences copies (ExtendSurfaceDown and ExtendSurfaceDownLength),
        /// CopyFrom, Read and Write.
        /// </summary>
        private bool _extendExtWallDown;
        private double _extendExtWallDownLength;
        private double _ceilingHeight;
        /// <summary>
        /// Last line-item expression text. Read sets it to string.Empty whenever ReadField leaves
        /// its local untouched. The enum fields behave differently: in that case they keep their
        /// prior value.
        /// </summary>
        private string _lastExpression;
        
        /// <summary>
        /// Floor and wall construction choices. Outside their accessors, only CopyFrom, Read and
        /// Write touch them; the DocumentPreferences copies do not. After Construct they stay at
        /// the language default (zero) until set or read.
        /// </summary>
        private FloorConstructionID _floorConst;
        private WallConstructionID _wallConst;
        
        /// <summary>
        /// Floor framing. ConvertFramingIndicesToEnums also rewrites _floorJoists, treating its
        /// integer value as a position in an older joist list.
        /// </summary>
        private FramingCenterID _floorCenters;
        private FRAME_MATERIAL_ID _floorJoists;
        private FRAME_MATERIAL_ID _rimBoard;
        private SheathingMaterialID _floorSheathing;
        private FRAME_MATERIAL_ID _floorBeams;
        private bool _floorDoBeams;
        private FRAME_MATERIAL_ID _foundationSill;
        private FoundationSillID _foundationSillState;
        
        /// <summary>
        /// Slab settings. The rebar size is a plain int and the two spacings are doubles, all
        /// stored and read without bounds.
        /// </summary>
        private double _slabThickness;
        private bool _isReinforced;
        private int _slabRebarSize;
        private double _slabVertSpacing;
        private double _slabHorzSpacing;
        
        /// <summary>
        /// Main wall framing. GetTopPlateCount and SetTopPlateCount expose _topPlates as an int by
        /// casting to and from TopPlateID.
        /// </summary>
        private FramingCenterID _studCenters;
        private FrameWallStudSizeID _studSize;
        private int _headerSize;
        private TopPlateID _topPlates;
        private FrameWallTrimmerStyleID _trimmerStyle;
        private SheathingMaterialID _sheathing;
        
        /// <summary>
        /// Masonry wall rebar size, vertical and horizontal rebar spacing, and the CMU block size
        /// enum.
        /// </summary>
        private int _wallRebarSize;
        private double _wallRebarVert;
        private double _wallRebarHorz;
        private BlockSizeID _wallCMUBlockSize;

        //Roof Wall
        private WallConstructionID _roofWallConst;
        /// <summary>
        /// Roof wall framing. It is a separate set of wall settings with its own ROOF_WALL_* tags,
        /// so it can differ from the main wall settings above.
        /// </summary>
        private FramingCenterID _roofStudCenters;
        private FrameWallStudSizeID _roofStudSize;
        private FrameWallTrimmerStyleID _roofTrimmerStyle;
        private bool _roofWallUsePlates;
        private SheathingMaterialID _roofWallSheathing;
        
        /// <summary>
        /// Footing geometry and rebar. The accessors are GetFootingHeight/Width, GetRebarSize,
        /// GetRebarNumber, GetJBarType and GetSpacerDist, and the last four drop the word footing
        /// from their names.
        /// </summary>
        private double _footingHeight; 
        private double _footingWidth;
        private int _footingRebarSize;
        private int _footingRebarNum;
        private JBarTypeID _footingJBarType;
        private double _footingSpacerDist;

        //Roof
        private RoofConstruction _roofConst;
        /// <summary>
        /// Roof framing materials. ConvertFramingIndicesToEnums remaps five of them from old list
        /// positions: common rafter, ridge beam, hip rafter, subfascia and collar tie.
        /// </summary>
        private FRAME_MATERIAL_ID _ridgeBeamMatID;
        private FRAME_MATERIAL_ID _hipRafterMatID;
        private FRAME_MATERIAL_ID _commonRafterMatID;
        private FRAME_MATERIAL_ID _subfasciaMatID;
        private FRAME_MATERIAL_ID _collarTieMatID;
        private FramingCenterID _roofCentersID;
        
        /// <summary>
        /// Collar tie position is an enum read and written through an int like the other enum
        /// fields. It is not part of the framing conversion.
        /// </summary>
        private CollarTiePosition _collarTiePos;
        
        /// <summary>
        /// Member counts paired with the ridge beam and hip rafter materials. These are plain ints
        /// that the setters store unchecked.
        /// </summary>
        private int _ridgeBeamCount;
        private int _hipRafterCount;
        
        /// <summary>
        /// Roof sheathing. This is a separate field from _roofWallSheathing, with its own tag and
        /// accessors.
        /// </summary>
        private SheathingMaterialID _roofSheathing;
        
        //Window and door values
        private double _windowWidth;
        /// <summary>
        /// Window and door size and height-from-floor values. These and the switches below are
        /// among the values exchanged with DocumentPreferences.
        /// </summary>
        private double _windowDistFromFloor;
        private double _windowHeight;
        
        private double _doorWidth;
        private double _doorDistFromFloor;
        private double _doorHeight;
        
        /// <summary>
        /// Window and door switches. Write stores each as 1 or 0, and Read loads each back with
        /// ReadBool.
        /// </summary>
        private bool _windowDisplayGrid;
        private bool _windowIgnoreOpening;
        private bool _windowUseFineTuneFeature;
        private bool _doorUseFineTuneFeature;
        
        private bool _doorDouble;
        private bool _doorIgnoreOpening;
        private bool _doorLeftHand;
        /// <summary>
        /// Door angle is a plain int. No conversion or range check is applied here.
        /// </summary>
        private int _doorAngle;

        //Flooring
        private int _maxFillPieces;
        /// <summary>
        /// Flooring fill rules, all ints except the scrap switch. All of them are exchanged with
        /// DocumentPreferences and none is bounded here.
        /// </summary>
        private int _minFillCut;
        private int _minFillCutWidth;
        private int _rollLengthOverCut;
        private int _seamAllowanceOverCut;
        private bool _useScrap;

        //Deck
        private FloorConstructionID _deckConstruction;
        /// <summary>
        /// Deck settings. Several are ints: footing type, beam spacing, planking angle and spacing,
        /// post depth, and footing sizes and counts. The railing spacings and heights further down
        /// are doubles whose setters take ints.
        /// </summary>
        private FRAME_MATERIAL_ID _joistType;
        private FRAME_MATERIAL_ID _beamType;
        private int _footingType;
        private FRAME_MATERIAL_ID _plankingType;
        private int _plankingSpacingDist;
        private FRAME_MATERIAL_ID _facingBoardType;
        private int _beamSpacing;
        private int _plankingAngle;
        private FRAME_MATERIAL_ID _postType;
        private int _postDepth;
        private FootingConstructionID _deckFootingConstruction;
        private int _footingDepth;
        private int _footingDiameter;
        private int _numPosts;
        private int _numFootings;
        private int _footingPostSpacing;
        private bool _footingCountingMethod;
        private int _numBeamMembers;
        /// <summary>
        /// Deck hole, beam and end-board framing choices. Each is an enum that travels through an
        /// int in Read and Write.
        /// </summary>
        private DeckHoleFraming _deckHoleFraming;
        private DeckBeamFraming _beamFraming;
        private int _ledgerBoltSpacing;
        /// <summary>
        /// The railing construction choice reuses WallConstructionID rather than a railing-specific
        /// enum.
        /// </summary>
        private WallConstructionID _railingConstruction;
        private double _railingBalusterSpacing;
        private double _railingPostSpacing;
        private FRAME_MATERIAL_ID _railingBalusterType;
        private FRAME_MATERIAL_ID _railingPostType;
        private FRAME_MATERIAL_ID _railingShoeType;
        private FRAME_MATERIAL_ID _railingHandRailType;
        private FRAME_MATERIAL_ID _railingCapType;
        private double _railingHeight;
        private double _railingShoeHeight;
        private DeckEndBoardFraming _deckEndBoardFraming;

 
        //Staircase
        private StaircaseFramingConstructionType _staircaseConstruction;
        /// <summary>
        /// Staircase framing materials and the rough stringer count.
        /// </summary>
        private FRAME_MATERIAL_ID _staircaseRoughStringers;
        private FRAME_MATERIAL_ID _staircaseRisers;
        private FRAME_MATERIAL_ID _staircaseTreads;
        private int _numRoughStringers;

        // staircase wall railing
        private double _scHandrailHeight;
        /// <summary>
        /// Staircase wall railing settings. The handrail and newel post heights are doubles, and
        /// the newel and fitting counts are ints.
        /// </summary>
        private double _scNewelPostHeight;
        private RailFramingConstructionType _scRailingConstruction;
        private FRAME_MATERIAL_ID _scHandrails;
        private FRAME_MATERIAL_ID _scBalusters;
        private FRAME_MATERIAL_ID _scNewels;
        private FRAME_MATERIAL_ID _scFittings;
        private int _numSCNewels;
        private int _numSCFittings;

        /// <summary>
        /// Appends this class's TypeID to the given list. It is declared new static, so it hides
        /// the base version, and InitTypeIDs calls this one.
        /// </summary>
        new protected static void AddToTypeIDs(TypeIDs typeIDs) {
            typeIDs.Add(TypeID.DocumentPrefsOld);
        }
        /// <summary>
        /// Builds the TypeIDs list that the static field below holds and that every constructor
        /// call passes to Base.
        /// </summary>
        new private static TypeIDs InitTypeIDs() {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }
        /// <summary>
        /// The static initializer runs before any constructor, so _typeIDs is ready when the
        /// constructor hands it to base. Every instance passes this same list object.
        /// </summary>
        private static TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Base construction runs first with the type ID, the object ID and the shared TypeIDs.
        /// Construct then fills in the preference defaults.
        /// </summary>
        public DocumentPrefsOld(ObjectsContainer container, SktID objID) : base(container, TypeID.DocumentPrefsOld, objID, _typeIDs) {
            Construct();
        }
        /// <summary>
        /// Clears every flag bit, then copies from a freshly constructed DocumentPreferences. A new
        /// object therefore starts with that class's defaults for grid, wall, ceiling, window, door
        /// and flooring values and flags, while construction fields stay at zero.
        /// </summary>
        private void Construct() {
            _flags = 0;

            // The base constructor default constructs all of our members.
            // Default construct document preferences and copy from them.
            DocumentPreferences docPrefs = new DocumentPreferences();
            // CopyFromDocumentPrefs also clears the existing/proposed bit, so bit 16 is off in
            // every new object regardless of the zeroing above.
            CopyFromDocumentPrefs(docPrefs);
        }

        /// <summary>
        /// Pushes the subset of settings that DocumentPreferences carries into the given object.
        /// That subset is four flag states, the raw grid distances, and the wall, ceiling, window,
        /// door and flooring values. The existing/proposed bit and all construction, roof, deck and
        /// staircase fields are not sent.
        /// </summary>
        public void CopyToDocumentPrefs(DocumentPreferences docPrefs) {
            // Set Preferences at Document Level
            docPrefs.Grid = IsDisplayGridEnabled();
            docPrefs.SnapGrid = IsSnapGridEnabled();
            docPrefs.MergeSnap = IsMergeSnapEnabled();
            // Manual update mode is bit 64, exchanged as ManualUpdateAlgorithm.
            docPrefs.ManualUpdateAlgorithm = IsManualUpdateMode();

            // Grid distances come straight from the fields, not from the flag-gated getters. A
            // disabled grid therefore still hands over its stored size instead of the 0 that
            // GetDisplayGridSize() would return.
            docPrefs.GridSize = _displayGridSize;
            docPrefs.SnapGridSize = _snapGridSize;
            docPrefs.MergeSnapDist = _mergeSnapDist;
            docPrefs.WallThickness = _wallThickness;
            docPrefs.ExtendSurfaceDown = _extendExtWallDown;
            docPrefs.ExtendSurfaceDownLength = _extendExtWallDownLength;
            docPrefs.CeilingHeight = _ceilingHeight;

            // Window Parameter
            docPrefs.WindowWidth = _windowWidth;
            docPrefs.WindowDistanceFromFloor = _windowDistFromFloor;
            docPrefs.WindowHeight = _windowHeight;

            // Door Parameter
            docPrefs.DoorWidth = _doorWidth;
            docPrefs.DoorDistanceFromFloor = _doorDistFromFloor;
            docPrefs.DoorHeight = _doorHeight;
            // WindowDisplayGrid sits under the door heading but carries the window grid switch.
            docPrefs.WindowDisplayGrid = _windowDisplayGrid;

            docPrefs.WindowIgnoreOpening = _windowIgnoreOpening;
            docPrefs.WindowUseFineTuneFeature = _windowUseFineTuneFeature;
            docPrefs.DoorUseFineTuneFeature = _doorUseFineTuneFeature;

            docPrefs.DoorDouble = _doorDouble;
            docPrefs.DoorIgnoreOpening = _doorIgnoreOpening;
            docPrefs.DoorLeftHandSwing = _doorLeftHand;
            docPrefs.DoorAngle = _doorAngle;

            // Flooring values go across unchanged; MinFillCutWidth is copied last.
            docPrefs.MaxFillPieces = _maxFillPieces;
            docPrefs.MinFillCut = _minFillCut;
            docPrefs.RollLengthOverCut = _rollLengthOverCut;
            docPrefs.SeamAllowanceOvercut = _seamAllowanceOverCut;
            docPrefs.UseScrap = _useScrap;
            docPrefs.MinFillCutWidth = _minFillCutWidth;
        }

        /// <summary>
        /// Mirror of CopyToDocumentPrefs, pulling the same subset into this object. Values go
        /// straight into the fields and bypass the Set* clamps, so a grid size below the MIN
        /// constants or a negative wall thickness is kept as given.
        /// </summary>
        public void CopyFromDocumentPrefs(DocumentPreferences docPrefs) {

            // Any exception while reading docPrefs is swallowed. Assignments made before the
            // failing one stay applied, those after it keep their earlier values, and the caller
            // gets no signal.
            try {
                // Set Preferences at Document Level
                EnableDisplayGrid(docPrefs.Grid);
                EnableSnapGrid(docPrefs.SnapGrid);
                EnableMergeSnap(docPrefs.MergeSnap);
                // Bit 16 is forced off on every call, whatever docPrefs holds, including the call
                // from Construct.
                EnableExistingProposed(false);
                ManualUpdateMode(docPrefs.ManualUpdateAlgorithm);

                // No Set* method is used here, so none of the MIN clamps or zero floors apply.
                _displayGridSize = docPrefs.GridSize;
                _snapGridSize = docPrefs.SnapGridSize;
                _mergeSnapDist = docPrefs.MergeSnapDist;
                _wallThickness = docPrefs.WallThickness;
                _extendExtWallDown = docPrefs.ExtendSurfaceDown;
                _extendExtWallDownLength = docPrefs.ExtendSurfaceDownLength;
                _ceilingHeight = docPrefs.CeilingHeight;
                // Window Parameter
                _windowWidth = docPrefs.WindowWidth;
                _windowDistFromFloor = docPrefs.WindowDistanceFromFloor;
                _windowHeight = docPrefs.WindowHeight;
                // Door Parameter
                _doorWidth = docPrefs.DoorWidth;
                _doorDistFromFloor = docPrefs.DoorDistanceFromFloor;
                _doorHeight = docPrefs.DoorHeight;
                _windowDisplayGrid = docPrefs.WindowDisplayGrid;

                _windowIgnoreOpening = docPrefs.WindowIgnoreOpening;
                _windowUseFineTuneFeature = docPrefs.WindowUseFineTuneFeature;
                _doorUseFineTuneFeature = docPrefs.DoorUseFineTuneFeature;

                _doorDouble = docPrefs.DoorDouble;
                _doorIgnoreOpening = docPrefs.DoorIgnoreOpening;
                _doorLeftHand = docPrefs.DoorLeftHandSwing;
                _doorAngle = docPrefs.DoorAngle;

                _maxFillPieces = docPrefs.MaxFillPieces;
                _minFillCut = docPrefs.MinFillCut;
                _rollLengthOverCut = docPrefs.RollLengthOverCut;
                _seamAllowanceOverCut = docPrefs.SeamAllowanceOvercut;
                _useScrap = docPrefs.UseScrap;
                _minFillCutWidth = docPrefs.MinFillCutWidth;
            } catch {
            }
        }

        /// <summary>
        /// Clones another DocumentPrefsOld's settings after Base copies its own state. Returns
        /// false if the base copy fails or the source is not a DocumentPrefsOld, and in that case
        /// copies none of the preference fields. fixup and pPath are only forwarded to Base. Values
        /// are assigned field by field, and the _lastExpression string is shared by reference.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            // The IsA check guards the cast below. Without it, a source of another type would
            // raise InvalidCastException at the cast.
            if (!srcObj.IsA(TypeID.DocumentPrefsOld))
                return false;

            DocumentPrefsOld pSource = (DocumentPrefsOld)srcObj;
            // The flag word is copied whole, so every bit, including existing/proposed and bits
            // with no accessor here, comes across.
            _flags = pSource._flags;
            _displayGridSize = pSource._displayGridSize; 
            _snapGridSize = pSource._snapGridSize; 
            _mergeSnapDist = pSource._mergeSnapDist; 
            
            _wallThickness = pSource._wallThickness;
            _extendExtWallDown = pSource._extendExtWallDown;
            _extendExtWallDownLength = pSource._extendExtWallDownLength;
            _ceilingHeight = pSource._ceilingHeight;
            _lastExpression = pSource._lastExpression;
            
            _floorConst = pSource._floorConst;
            _wallConst = pSource._wallConst;
            
            _floorCenters = pSource._floorCenters;
            _floorJoists = pSource._floorJoists;
            _rimBoard = pSource._rimBoard;
            _floorSheathing = pSource._floorSheathing;
            _floorBeams = pSource._floorBeams;
            _floorDoBeams = pSource._floorDoBeams;
            _foundationSill = pSource._foundationSill;
            _foundationSillState = pSource._foundationSillState;
            
            _slabThickness = pSource._slabThickness;
            _isReinforced = pSource._isReinforced;
            _slabRebarSize = pSource._slabRebarSize;
            _slabVertSpacing = pSource._slabVertSpacing;
            _slabHorzSpacing = pSource._slabHorzSpacing;
            
            _studCenters = pSource._studCenters;
            _studSize = pSource._studSize;
            _headerSize = pSource._headerSize;
            _topPlates = pSource._topPlates;
            _trimmerStyle = pSource._trimmerStyle;
            _sheathing = pSource._sheathing;
            
            _wallRebarSize = pSource._wallRebarSize;
            _wallRebarVert = pSource._wallRebarVert;
            _wallRebarHorz = pSource._wallRebarHorz;
            _wallCMUBlockSize = pSource._wallCMUBlockSize;
            
            _roofWallConst = pSource._roofWallConst;
            _roofStudCenters = pSource._roofStudCenters;
            _roofStudSize = pSource._roofStudSize;
            _roofTrimmerStyle = pSource._roofTrimmerStyle;
            _roofWallUsePlates = pSource._roofWallUsePlates;
            _roofWallSheathing = pSource._roofWallSheathing;

            _footingWidth = pSource._footingWidth;
            _footingHeight = pSource._footingHeight;
            _footingRebarSize = pSource._footingRebarSize;
            _footingRebarNum = pSource._footingRebarNum;
            _footingJBarType = pSource._footingJBarType;
            _footingSpacerDist = pSource._footingSpacerDist;

            _roofConst = pSource._roofConst;
            _commonRafterMatID = pSource._commonRafterMatID;
            _ridgeBeamMatID = pSource._ridgeBeamMatID;
            _ridgeBeamCount = pSource._ridgeBeamCount;
            _hipRafterMatID = pSource._hipRafterMatID;
            _hipRafterCount = pSource._hipRafterCount;
            _subfasciaMatID = pSource._subfasciaMatID;
            _roofCentersID = pSource._roofCentersID;
            _collarTieMatID = pSource._collarTieMatID;
            _collarTiePos = pSource._collarTiePos;
            
            _roofSheathing = pSource._roofSheathing;

            _windowWidth = pSource._windowWidth;
            _windowDistFromFloor = pSource._windowDistFromFloor;
            _windowHeight = pSource._windowHeight;
            
            _doorWidth = pSource._doorWidth;
            _doorDistFromFloor = pSource._doorDistFromFloor;
            _doorHeight = pSource._doorHeight;
            
            _windowDisplayGrid = pSource._windowDisplayGrid;
            _windowIgnoreOpening = pSource._windowIgnoreOpening;
            _windowUseFineTuneFeature = pSource._windowUseFineTuneFeature;
            _doorUseFineTuneFeature = pSource._doorUseFineTuneFeature;
            
            _doorDouble = pSource._doorDouble;
            _doorIgnoreOpening = pSource._doorIgnoreOpening;
            _doorLeftHand = pSource._doorLeftHand;
            _doorAngle = pSource._doorAngle;

            _maxFillPieces = pSource._maxFillPieces;
            _minFillCut = pSource._minFillCut;
            _rollLengthOverCut = pSource._rollLengthOverCut;
            _seamAllowanceOverCut = pSource._seamAllowanceOverCut;
            _useScrap = pSource._useScrap;
            _minFillCutWidth = pSource._minFillCutWidth;

            _deckConstruction = pSource._deckConstruction;
            _joistType = pSource._joistType;
            _beamType = pSource._beamType;
            _beamFraming = pSource._beamFraming;
            _ledgerBoltSpacing = pSource._ledgerBoltSpacing;
            _footingType = pSource._footingType;
            _plankingType = pSource._plankingType;
            _plankingSpacingDist = pSource._plankingSpacingDist;
            _facingBoardType = pSource._facingBoardType;
            _beamSpacing = pSource._beamSpacing;
            _plankingAngle = pSource._plankingAngle;
            _postType = pSource._postType;
            _postDepth = pSource._postDepth;
            _deckFootingConstruction = pSource._deckFootingConstruction;
            _footingDepth = pSource._footingDepth;
            _footingDiameter = pSource._footingDiameter;
            _numBeamMembers = pSource._numBeamMembers;
            _footingPostSpacing = pSource._footingPostSpacing;
            _numPosts = pSource._numPosts;
            _numFootings = pSource._numFootings;
            _footingCountingMethod = pSource._footingCountingMethod;
            _deckHoleFraming = pSource._deckHoleFraming;
            _railingConstruction = pSource._railingConstruction;
            _railingBalusterType = pSource._railingBalusterType;
            _railingPostType = pSource._railingPostType;
            _railingPostSpacing = pSource._railingPostSpacing;
            _railingHandRailType = pSource._railingHandRailType;
            _railingCapType = pSource._railingCapType;
            _railingHeight = pSource._railingHeight;
            _railingShoeHeight = pSource._railingShoeHeight;
            _railingBalusterSpacing = pSource._railingBalusterSpacing;
            _deckEndBoardFraming = pSource._deckEndBoardFraming;
            
            _staircaseConstruction = pSource._staircaseConstruction;
            _staircaseRoughStringers = pSource._staircaseRoughStringers;
            _staircaseRisers = pSource._staircaseRisers;
            _staircaseTreads = pSource._staircaseTreads;
            _numRoughStringers = pSource._numRoughStringers;

            _scHandrailHeight = pSource._scHandrailHeight;
            _scRailingConstruction = pSource._scRailingConstruction;
            _scHandrails = pSource._scHandrails;
            _scBalusters = pSource._scBalusters;
            _scNewels = pSource._scNewels;
            _scFittings = pSource._scFittings;
            _numSCNewels = pSource._numSCNewels;
            _numSCFittings = pSource._numSCFittings;
            _scNewelPostHeight = pSource._scNewelPostHeight;

            return true;
        }

        /// <summary>
        /// Loads the settings after Base reads its part. If the base read fails, false is returned
        /// and nothing here is read. Otherwise each field is fetched under its SketchTag, and the
        /// method returns true regardless of what the individual ReadField calls return. Bools use
        /// ReadBool to match the 1/0 ints that Write stores.
        /// </summary>
        public override bool Read(InStream stream) {
            if (!base.Read(stream))
                return false;

            // Each tag must match the one Write uses for the same field. The snap grid is stored
            // under ATTR_SKT_FN_GRID_SIZE and the merge-snap distance under
            // ATTR_SKT_FN_MERGE_GRID_SIZE, not under names matching the fields.
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DISPLAY_GRID_SIZE, ref _displayGridSize);
            stream.ReadField(SketchTag.ATTR_SKT_FN_GRID_SIZE, ref _snapGridSize);
            stream.ReadField(SketchTag.ATTR_SKT_FN_MERGE_GRID_SIZE, ref _mergeSnapDist);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_THICKNESS, ref _wallThickness);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN, ref _extendExtWallDown);
            stream.ReadField(SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, ref _extendExtWallDownLength);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CEILING_HEIGHT, ref _ceilingHeight);
            // var is reused for every enum field. Each time it is seeded with the field's current
            // value, passed by ref, then cast back. If ReadField does not assign it, the cast
            // restores the same value, so the field keeps what Construct or an earlier step gave
            // it. The cast does not check that the int is a defined member of the enum.
            int var = 0;
            string vals = string.Empty;
            // vals starts as string.Empty and is copied into _lastExpression unconditionally. If
            // ReadField leaves vals unassigned, the expression becomes empty rather than keeping
            // its prior value.
            stream.ReadField(SketchTag.ATTR_SKT_FN_EXPRESSION, ref vals);
            _lastExpression = vals;
            // First use of the seed, read and cast pattern. Every enum field below repeats these
            // three steps with its own tag and enum type.
            var = (int)_floorConst;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_CONSTRUCTION, ref var);
            _floorConst = (FloorConstructionID)var;
            var = (int)_wallConst;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_CONSTRUCTION, ref var);
            _wallConst = (WallConstructionID)var;

            var = (int)_floorCenters;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_CENTERS, ref var);
            _floorCenters = (FramingCenterID)var;
            var = (int)_floorJoists;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_JOISTS, ref var);
            _floorJoists = (FRAME_MATERIAL_ID)var;
            var = (int)_rimBoard;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RIM_BOARD, ref var);
            _rimBoard = (FRAME_MATERIAL_ID)var;
            var = (int)_floorSheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_SHEATHING, ref var);
            _floorSheathing = (SheathingMaterialID)var;
            var = (int)_floorBeams;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOOR_BEAMS, ref var);
            _floorBeams = (FRAME_MATERIAL_ID)var;
            // Bool fields are read straight into the field through ReadBool, with no local.
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOOR_DO_BEAMS, ref _floorDoBeams);
            var = (int)_foundationSill;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL, ref var);
            _foundationSill = (FRAME_MATERIAL_ID)var;
            var = (int)_foundationSillState;
            stream.ReadField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL_STATE, ref var);
            _foundationSillState = (FoundationSillID)var;

            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_THICKNESS, ref _slabThickness);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_SLAB_IS_REINFORCED, ref _isReinforced);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_REBAR_SIZE, ref _slabRebarSize);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_VERT_SPACING, ref _slabVertSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_SLAB_HORZ_SPACING, ref _slabHorzSpacing);
            
            var = (int)_studCenters;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STUD_CENTERS, ref var);
            _studCenters = (FramingCenterID)var;
            var = (int)_studSize;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STUD_SIZE, ref var);
            _studSize = (FrameWallStudSizeID)var;
            // _headerSize is already an int but still goes through var with the same seed and
            // copy-back steps.
            var = _headerSize;
            stream.ReadField(SketchTag.ATTR_SKT_FN_HEADER_SIZE, ref var);
            _headerSize = var;
            var = (int)_topPlates;
            stream.ReadField(SketchTag.ATTR_SKT_FN_TOP_PLATES, ref var);
            _topPlates = (TopPlateID)var;
            var = (int)_trimmerStyle;
            stream.ReadField(SketchTag.ATTR_SKT_FN_TRIMMER_STYLE, ref var);
            _trimmerStyle = (FrameWallTrimmerStyleID)var;
            var = (int)_sheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_SHEATHING, ref var);
            _sheathing = (SheathingMaterialID)var;
            
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_REBAR_SIZE, ref _wallRebarSize);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_REBAR_VERT, ref _wallRebarVert);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_REBAR_HORZ, ref _wallRebarHorz);
            var = (int)_wallCMUBlockSize;
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_CMU_BLOCK_SIZE, ref var);
            _wallCMUBlockSize = (BlockSizeID)var;

            var = (int)_roofWallConst;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_CONSTRUCTION, ref var);
            _roofWallConst = (WallConstructionID)var;
            var = (int)_roofStudCenters;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_STUD_CENTERS, ref var);
            _roofStudCenters = (FramingCenterID)var;
            var = (int)_roofStudSize;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_STUD_SIZE, ref var);
            _roofStudSize = (FrameWallStudSizeID)var;
            var = (int)_roofTrimmerStyle;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_TRIMMER_STYLE, ref var);
            _roofTrimmerStyle = (FrameWallTrimmerStyleID)var;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_ROOF_WALL_USE_PLATES, ref _roofWallUsePlates);
            var = (int)_roofWallSheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WALL_SHEATHING, ref var);
            _roofWallSheathing = (SheathingMaterialID)var;
            
            stream.ReadField(SketchTag.ATTR_SKT_FN_FOOTING_HEIGHT, ref _footingHeight);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FOOTING_WIDTH, ref _footingWidth);
            // The footing rebar size and count use the generic ATTR_SKT_FN_REBAR_SIZE and
            // ATTR_SKT_FN_REBAR_NUMBER tags, which are separate from the SLAB_ and WALL_ rebar
            // tags above.
            stream.ReadField(SketchTag.ATTR_SKT_FN_REBAR_SIZE, ref _footingRebarSize);
            stream.ReadField(SketchTag.ATTR_SKT_FN_REBAR_NUMBER, ref _footingRebarNum);

            var = (int)_footingJBarType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_JBAR_TYPE, ref var);
            _footingJBarType = (JBarTypeID)var;
            // Footing spacing is stored under the bare ATTR_SKT_FN_SPACING tag.
            stream.ReadField(SketchTag.ATTR_SKT_FN_SPACING, ref _footingSpacerDist);
            
            //rafter
            var = (int)_roofConst;
            // Roof materials are read raw. For documents with a converted version below 121 they
            // are still old list positions at this point, and ConvertClientData is what turns them
            // into FRAME_MATERIAL_ID values.
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, ref var);
            _roofConst = (RoofConstruction)var;
            var = (int)_commonRafterMatID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, ref var);
            _commonRafterMatID = (FRAME_MATERIAL_ID)var;
            var = (int)_ridgeBeamMatID;
            // The ridge beam material is stored under the RIDGE_RAFTER_MATID tag.
            stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, ref var);
            _ridgeBeamMatID = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, ref _ridgeBeamCount);
            var = (int)_hipRafterMatID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, ref var);
            _hipRafterMatID = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, ref _hipRafterCount);
            var = (int)_collarTieMatID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, ref var);
            _collarTieMatID = (FRAME_MATERIAL_ID)var;
            var = (int)_subfasciaMatID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, ref var);
            _subfasciaMatID = (FRAME_MATERIAL_ID)var;
            var = (int)_collarTiePos;
            stream.ReadField(SketchTag.ATTR_SKT_FN_COLLAR_TIES, ref var);
            _collarTiePos = (CollarTiePosition)var;
            var = (int)_roofCentersID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS, ref var);
            _roofCentersID = (FramingCenterID)var;
            var = (int)_roofSheathing;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, ref var);
            _roofSheathing = (SheathingMaterialID)var;
            
            //Read window and door stuff
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_WINDOWWIDTH, ref _windowWidth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_WINDOWDISTANCEFROMFLOOR, ref _windowDistFromFloor);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_WINDOWHEIGHT, ref _windowHeight);
            
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_DOORWIDTH, ref _doorWidth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_DOORDISTANCEFROMFLOOR, ref _doorDistFromFloor);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_DOORHEIGHT, ref _doorHeight);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_WINDOWDISPLAYGRID, ref _windowDisplayGrid);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_WINDOWIGNOREOPENING, ref _windowIgnoreOpening);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_WINDOW_FINETUNEFEATURE, ref _windowUseFineTuneFeature);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_DOOR_FINETUNEFEATURE, ref _doorUseFineTuneFeature);
            
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_DOORDOUBLE, ref _doorDouble);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_DOORIGNOREOPENING, ref _doorIgnoreOpening);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DEF_DOORLEFTHANDSWING, ref _doorLeftHand);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DEF_DOORANGLE, ref _doorAngle);
            
            //Read flooring stuff
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES, ref _maxFillPieces);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT, ref _minFillCut);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT_WIDTH, ref _minFillCutWidth);
            // _rollLengthOverCut is stored under the FLOORING_ROOM_OVERCUT tag.
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_ROOM_OVERCUT, ref _rollLengthOverCut);
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLOORING_SEAM_OVERCUT, ref _seamAllowanceOverCut);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOORING_USE_SCRAP, ref _useScrap);

            //Deck
            var = (int)_deckConstruction;
            // Deck values. The int settings (ledger bolt spacing, footing type, planking spacing,
            // beam spacing, plank angle, post depth, footing sizes and counts) are read directly
            // into their fields.
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_CONSTRUCTION, ref var);
            _deckConstruction = (FloorConstructionID)var;
            var = (int)_joistType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_JOIST_TYPE, ref var);
            _joistType = (FRAME_MATERIAL_ID)var;
            var = (int)_beamType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_TYPE, ref var);
            _beamType = (FRAME_MATERIAL_ID)var;
            var = (int)_beamFraming;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_FRAMING, ref var);
            _beamFraming = (DeckBeamFraming)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_LEDGER_BOLT_SPACING, ref _ledgerBoltSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_TYPE, ref _footingType);
            var = (int)_plankingType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_TYPE, ref var);
            _plankingType = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_SPACER_DIST, ref _plankingSpacingDist);
            var = (int)_facingBoardType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FACING_BOARD_TYPE, ref var);
            _facingBoardType = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BEAM_SPACING, ref _beamSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_PLANK_ANGLE, ref _plankingAngle);
            var = (int)_postType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_POST_TYPE, ref var);
            _postType = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_POST_DEPTH, ref _postDepth);
            var = (int)_deckFootingConstruction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_CONST, ref var);
            _deckFootingConstruction = (FootingConstructionID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DEPTH, ref _footingDepth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DIAMETER, ref _footingDiameter);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_BEAM_MEMBERS, ref _numBeamMembers);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTING_POSTS, ref _numPosts);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTINGS, ref _numFootings);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_POST_SPACING, ref _footingPostSpacing);
            // The footing counting method is a bool, stored as 1 or 0 like the other switches.
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DECK_FOOTING_COUNTING_METHOD, ref _footingCountingMethod);
            var = (int)_deckHoleFraming;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_HOLE_FRAMING, ref var);
            _deckHoleFraming = (DeckHoleFraming)var;
            var = (int)_railingConstruction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION, ref var);
            // The railing construction is stored and cast as a WallConstructionID.
            _railingConstruction = (WallConstructionID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_BALUSTER_SPACING, ref _railingBalusterSpacing);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_SPACING, ref _railingPostSpacing);
            var = (int)_railingBalusterType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_BALUSTER_TYPE, ref var);
            _railingBalusterType = (FRAME_MATERIAL_ID)var;
            var = (int)_railingPostType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_TYPE, ref var);
            _railingPostType = (FRAME_MATERIAL_ID)var;
            var = (int)_railingHandRailType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HAND_RAIL, ref var);
            _railingHandRailType = (FRAME_MATERIAL_ID)var;
            var = (int)_railingCapType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CAP_TYPE, ref var);
            _railingCapType = (FRAME_MATERIAL_ID)var;
            var = (int)_railingShoeType;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_TYPE, ref var);
            _railingShoeType = (FRAME_MATERIAL_ID)var;
            // Railing heights and spacings are doubles read directly, even though their setters
            // accept ints.
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HEIGHT, ref _railingHeight);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_HEIGHT, ref _railingShoeHeight);
            var = (int)_deckEndBoardFraming;
            stream.ReadField(SketchTag.ATTR_SKT_FN_DECK_END_BOARD_FRAMING, ref var);
            _deckEndBoardFraming = (DeckEndBoardFraming)var;
            
            //Staircase
            var = (int)_staircaseConstruction;
            // Staircase framing and its wall railing follow the same seed-and-cast pattern for
            // enums and direct reads for numbers.
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_CONSTRUCTION, ref var);
            _staircaseConstruction = (StaircaseFramingConstructionType)var;
            var = (int)_staircaseRoughStringers;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROUGH_STRINGERS, ref var);
            _staircaseRoughStringers = (FRAME_MATERIAL_ID)var;
            var = (int)_staircaseRisers;
            stream.ReadField(SketchTag.ATTR_SKT_FN_RISERS, ref var);
            _staircaseRisers = (FRAME_MATERIAL_ID)var;
            var = (int)_staircaseTreads;
            stream.ReadField(SketchTag.ATTR_SKT_FN_TREADS, ref var);
            _staircaseTreads = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_NUM_ROUGH_STRINGERS, ref _numRoughStringers);

            // Staircase railing
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL_HEIGHT, ref _scHandrailHeight);
            var = (int)_scRailingConstruction;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_RAILING_CONSTRUCTION, ref var);
            _scRailingConstruction = (RailFramingConstructionType)var;
            var = (int)_scHandrails;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL, ref var);
            _scHandrails = (FRAME_MATERIAL_ID)var;
            var = (int)_scBalusters;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_BALUSTERS, ref var);
            _scBalusters = (FRAME_MATERIAL_ID)var;
            var = (int)_scNewels;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NEWELS, ref var);
            _scNewels = (FRAME_MATERIAL_ID)var;
            var = (int)_scFittings;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_FITTINGS, ref var);
            _scFittings = (FRAME_MATERIAL_ID)var;
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_NEWELS, ref _numSCNewels);
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_FITTINGS, ref _numSCFittings);
            // The staircase newel post height is the last value read; it matches the last field
            // Write stores.
            stream.ReadField(SketchTag.ATTR_SKT_FN_STAIRCASE_NEWEL_HEIGHT, ref _scNewelPostHeight);
            
            // No ReadField result is checked, so this return value reflects only the base read.
            return true;
        }

        /// <summary>
        /// Writes Base's part, then every field under the same tag Read uses. Enums are written as
        /// their int values and bools as 1 or 0. Unlike Read, this returns nothing and carries on
        /// whether or not the base write did anything. Every call passes false as its third
        /// argument.
        /// </summary>
        public override void Write(OutStream stream) {
            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DISPLAY_GRID_SIZE, _displayGridSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_GRID_SIZE, _snapGridSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_MERGE_GRID_SIZE, _mergeSnapDist, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_THICKNESS, _wallThickness, false);
            // Bools become 1 or 0 so that ReadBool can load them back.
            stream.WriteField(SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN, _extendExtWallDown ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, _extendExtWallDownLength, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CEILING_HEIGHT, _ceilingHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_EXPRESSION, _lastExpression, false);
            // Enums are cast to int here, and Read casts them back from int.
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_CONSTRUCTION, (int)_floorConst, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_CONSTRUCTION, (int)_wallConst, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_CENTERS, (int)_floorCenters, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_JOISTS, (int)_floorJoists, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RIM_BOARD, (int)_rimBoard, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_SHEATHING, (int)_floorSheathing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_BEAMS, (int)_floorBeams, false);
            // The do-beams switch for floor framing follows the same 1/0 encoding.
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOOR_DO_BEAMS, _floorDoBeams ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL, (int)_foundationSill, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOUNDATION_SILL_STATE, (int)_foundationSillState, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_THICKNESS, _slabThickness, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_IS_REINFORCED, _isReinforced ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_REBAR_SIZE, _slabRebarSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_VERT_SPACING, _slabVertSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SLAB_HORZ_SPACING, _slabHorzSpacing, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_STUD_CENTERS, (int)_studCenters, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STUD_SIZE, (int)_studSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HEADER_SIZE, _headerSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TOP_PLATES, (int)_topPlates, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TRIMMER_STYLE, (int)_trimmerStyle, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_SHEATHING, (int)_sheathing, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_REBAR_SIZE, _wallRebarSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_REBAR_VERT, _wallRebarVert, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_REBAR_HORZ, _wallRebarHorz, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_CMU_BLOCK_SIZE, (int)_wallCMUBlockSize, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_CONSTRUCTION, (int)_roofWallConst, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_STUD_CENTERS, (int)_roofStudCenters, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_STUD_SIZE, (int)_roofStudSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_TRIMMER_STYLE, (int)_roofTrimmerStyle, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_USE_PLATES, _roofWallUsePlates ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WALL_SHEATHING, (int)_roofWallSheathing, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_FOOTING_HEIGHT, _footingHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FOOTING_WIDTH, _footingWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_REBAR_SIZE, _footingRebarSize, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_REBAR_NUMBER, _footingRebarNum, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_JBAR_TYPE, (int)_footingJBarType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SPACING, _footingSpacerDist, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_FRAMING_TYPE, (int)_roofConst, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COMMON_RAFTER_MATID, (int)_commonRafterMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_RAFTER_MATID, (int)_ridgeBeamMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RIDGE_BEAM_COUNT, _ridgeBeamCount, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_MATID, (int)_hipRafterMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_HIP_RAFTER_COUNT, _hipRafterCount, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIE_MATID, (int)_collarTieMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SUBFASCIA_MATID, (int)_subfasciaMatID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_COLLAR_TIES, (int)_collarTiePos, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_CENTERS, (int)_roofCentersID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_SHEATHING, (int)_roofSheathing, false);
            
            //Write window and door stuff
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOWWIDTH, _windowWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOWDISTANCEFROMFLOOR, _windowDistFromFloor, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOWHEIGHT, _windowHeight, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORWIDTH, _doorWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORDISTANCEFROMFLOOR, _doorDistFromFloor, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORHEIGHT, _doorHeight, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOWDISPLAYGRID, _windowDisplayGrid ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOWIGNOREOPENING, _windowIgnoreOpening ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_WINDOW_FINETUNEFEATURE, _windowUseFineTuneFeature ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOOR_FINETUNEFEATURE, _doorUseFineTuneFeature ? 1 : 0, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORDOUBLE, _doorDouble ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORIGNOREOPENING, _doorIgnoreOpening ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORLEFTHANDSWING, _doorLeftHand ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DOORANGLE, _doorAngle, false);

            //Write flooring stuff
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES, _maxFillPieces, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT, _minFillCut, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_MIN_FILL_CUT_WIDTH, _minFillCutWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_ROOM_OVERCUT, _rollLengthOverCut, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_SEAM_OVERCUT, _seamAllowanceOverCut, false);
            // The scrap switch is the only bool among the flooring values.
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLOORING_USE_SCRAP, _useScrap ? 1 : 0, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_CONSTRUCTION, (int)_deckConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_JOIST_TYPE, (int)_joistType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_TYPE, (int)_beamType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_FRAMING, (int)_beamFraming, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_LEDGER_BOLT_SPACING, _ledgerBoltSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_TYPE, _footingType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_TYPE, (int)_plankingType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANKING_SPACER_DIST, _plankingSpacingDist, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FACING_BOARD_TYPE, (int)_facingBoardType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BEAM_SPACING, _beamSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_PLANK_ANGLE, _plankingAngle, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_POST_TYPE, (int)_postType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_POST_DEPTH, _postDepth, false);
            // A few deck fields (footing depth, footing construction, hole framing, posts, post
            // spacing, footings) are written in a different order from the one Read uses. Each
            // still goes under its own tag.
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DEPTH, _footingDepth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_CONST, (int)_deckFootingConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_DIAMETER, _footingDiameter, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_BEAM_MEMBERS, _numBeamMembers, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_HOLE_FRAMING, (int)_deckHoleFraming, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTING_POSTS, _numPosts, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_POST_SPACING, _footingPostSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_NUM_FOOTINGS, _numFootings, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_FOOTING_COUNTING_METHOD, _footingCountingMethod ? 1 : 0, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION, (int)_railingConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_BALUSTER_SPACING, _railingBalusterSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_SPACING, _railingPostSpacing, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_BALUSTER_TYPE, (int)_railingBalusterType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_POST_TYPE, (int)_railingPostType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HAND_RAIL, (int)_railingHandRailType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_CAP_TYPE, (int)_railingCapType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_TYPE, (int)_railingShoeType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_HEIGHT, _railingHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_RAIL_SHOE_HEIGHT, _railingShoeHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DECK_END_BOARD_FRAMING, (int)_deckEndBoardFraming, false);

            //Staircase
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_CONSTRUCTION, (int)_staircaseConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROUGH_STRINGERS, (int)_staircaseRoughStringers, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_RISERS, (int)_staircaseRisers, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TREADS, (int)_staircaseTreads, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_NUM_ROUGH_STRINGERS, _numRoughStringers, false);

            // Staircase railing
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL_HEIGHT, _scHandrailHeight, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_RAILING_CONSTRUCTION, (int)_scRailingConstruction, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL, (int)_scHandrails, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_BALUSTERS, (int)_scBalusters, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NEWELS, (int)_scNewels, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_FITTINGS, (int)_scFittings, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_NEWELS, _numSCNewels, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_WALL_NUM_FITTINGS, _numSCFittings, false);
            // Last value written, the staircase newel post height, matching the last read in Read.
            stream.WriteField(SketchTag.ATTR_SKT_FN_STAIRCASE_NEWEL_HEIGHT, _scNewelPostHeight, false);


        }

        /// <summary>
        /// Runs Base's conversion first and returns false without converting if it fails. For
        /// documents whose converted version is below 121, it then remaps the stored framing
        /// material values to enums.
        /// </summary>
        public override bool ConvertClientData() {
            if (!base.ConvertClientData())
                return false;
            // Before some date framing materials were stored as DF indexes, converting them to new enums
            if (this.Document.ConvertedVersion < 121)
                ConvertFramingIndicesToEnums();
                
            return true;
        }

        /// <summary>
        /// Turns framing materials stored as positions in older material lists into
        /// FRAME_MATERIAL_ID values. Floor joists use their own sixteen-case switch. The five roof
        /// materials use a shared list whose contents depend on GetIsMetric. The method does not
        /// check the document version itself, so any caller decides when it applies.
        /// </summary>
        public void ConvertFramingIndicesToEnums() {
            // Old joist positions 0 to 15 each map to the size noted in their case. Any other
            // integer, including negatives, falls to the 1x6 entry. Example: a stored 4 becomes
            // FRAMINGID_2x10, and a stored 20 becomes FMID_DF_NO_2_1x6.
            switch ((int)_floorJoists) {
                case 0:   // 1x4
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_1x4;
                    break;
                case 1:   // 1x6
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_1x6;
                    break;
                case 2:   // 2x6
                    _floorJoists = FRAME_MATERIAL_ID.FRAMINGID_2x6;
                    break;
                case 3:   // 2x8
                    _floorJoists = FRAME_MATERIAL_ID.FRAMINGID_2x8;
                    break;
                case 4:   // 2x10
                    _floorJoists = FRAME_MATERIAL_ID.FRAMINGID_2x10;
                    break;
                case 5:   // 2x12
                    _floorJoists = FRAME_MATERIAL_ID.FRAMINGID_2x12;
                    break;
                case 6:   // 2x14
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_2x14;
                    break;
                case 7:    // 3x4
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_3x4;
                    break;
                case 8:    // 3x6
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_3x6;
                    break;
                case 9:   // 3x8
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_3x8;
                    break;
                case 10:   // 3x10
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_3x10;
                    break;
                case 11:   // 4x10
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_4x10;
                    break;
                case 12:   // 4x12
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_4x12;
                    break;
                case 13:   // 4x14
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_4x14;
                    break;
                case 14:   // 4x16
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_4x16;
                    break;
                case 15:   // Steel
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DONT_USE_STEEL_Cee3005_14gauge;
                    break;
                // Out-of-range joist positions land here rather than throwing.
                default:
                    _floorJoists = FRAME_MATERIAL_ID.FMID_DF_NO_2_1x6;
                    break;
            }

            // Builds the old roof framing list in order so that a stored position can index it.
            // The first block holds eleven entries, from 2x4 through 3x10.
            List<FRAME_MATERIAL_ID> newFramingTypes = new List<FRAME_MATERIAL_ID>();
            newFramingTypes.AddRange(new FRAME_MATERIAL_ID[] {
                FRAME_MATERIAL_ID.FRAMINGID_2x4,
                FRAME_MATERIAL_ID.FRAMINGID_2x6,
                FRAME_MATERIAL_ID.FRAMINGID_2x8,
                FRAME_MATERIAL_ID.FRAMINGID_2x10,
                FRAME_MATERIAL_ID.FRAMINGID_2x12,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_2x14,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_2x16,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_3x4,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_3x6,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_3x8,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_3x10 });

            // Only non-metric documents include 3x12, so one stored number can map to different
            // materials for metric and imperial documents.
            if (!GetIsMetric())
                newFramingTypes.AddRange(new FRAME_MATERIAL_ID[] { FRAME_MATERIAL_ID.FMID_DF_NO_2_3x12 });

            // Three 4x sizes close the list. An imperial list ends with fifteen entries and a
            // metric one with fourteen, so every position after 3x10 shifts down by one in metric.
            newFramingTypes.AddRange(new FRAME_MATERIAL_ID[] {
                FRAME_MATERIAL_ID.FMID_DF_NO_2_4x10,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_4x12,
                FRAME_MATERIAL_ID.FMID_DF_NO_2_4x14});


            // Each roof material is looked up in the list only if its stored number is in 0..14.
            // Otherwise it gets a fixed default: 2x4 for common rafters, subfascia and collar
            // ties, and 2x6 for ridge beams and hip rafters. Example: a stored 11 becomes
            // FMID_DF_NO_2_3x12 in an imperial document and FMID_DF_NO_2_4x10 in a metric one,
            // while a stored 15 or -1 becomes the default.
            _commonRafterMatID = ((int)_commonRafterMatID >= 0 && (int)_commonRafterMatID < 15) ? newFramingTypes[(int)_commonRafterMatID] : FRAME_MATERIAL_ID.FRAMINGID_2x4;
            _ridgeBeamMatID = ((int)_ridgeBeamMatID >= 0 && (int)_ridgeBeamMatID < 15) ? newFramingTypes[(int)_ridgeBeamMatID] : FRAME_MATERIAL_ID.FRAMINGID_2x6;
            _hipRafterMatID = ((int)_hipRafterMatID >= 0 && (int)_hipRafterMatID < 15) ? newFramingTypes[(int)_hipRafterMatID] : FRAME_MATERIAL_ID.FRAMINGID_2x6;
            _subfasciaMatID = ((int)_subfasciaMatID >= 0 && (int)_subfasciaMatID < 15) ? newFramingTypes[(int)_subfasciaMatID] : FRAME_MATERIAL_ID.FRAMINGID_2x4;
            _collarTieMatID = ((int)_collarTieMatID >= 0 && (int)_collarTieMatID < 15) ? newFramingTypes[(int)_collarTieMatID] : FRAME_MATERIAL_ID.FRAMINGID_2x4;
        }

        #region Enabled/Disable Methods
        /// <summary>
        /// Each Is* method tests one bit of _flags through SktMath.IsFlagOn, and each Enable*
        /// method sets or clears that bit through SktMath.AssignFlag. The masks are 1 display grid,
        /// 2 snap grid, 4 merge snap, 16 existing/proposed and 64 manual update; no method here
        /// uses 8 or 32.
        /// </summary>
        public bool IsDisplayGridEnabled() {
            return SktMath.IsFlagOn(_flags, 1u);
        }

        public void EnableDisplayGrid(bool enable) {
            SktMath.AssignFlag(ref _flags, 1u, enable);
        }

        /// <summary>
        /// There is no getter for the existing/proposed bit. CopyFromDocumentPrefs clears it, and
        /// CopyFrom, Read and Write carry it inside _flags.
        /// </summary>
        public void EnableExistingProposed(bool enable) {
            SktMath.AssignFlag(ref _flags, 16u, enable);
        }

        public bool IsSnapGridEnabled() {
            return SktMath.IsFlagOn(_flags, 2u);
        }

        public void EnableSnapGrid(bool enable) {
            SktMath.AssignFlag(ref _flags, 2u, enable);
        }

        public bool IsMergeSnapEnabled() {
            return SktMath.IsFlagOn(_flags, 4u);
        }

        public void EnableMergeSnap(bool enable) {
            SktMath.AssignFlag(ref _flags, 4u, enable);
        }

        /// <summary>
        /// Bit 64 is the one exchanged with DocumentPreferences as ManualUpdateAlgorithm.
        /// </summary>
        public bool IsManualUpdateMode() {
            return SktMath.IsFlagOn(_flags, 64u);
        }

        public void ManualUpdateMode(bool enable) {
            SktMath.AssignFlag(ref _flags, 64u, enable);
        }
        #endregion Enabled/Disable Methods

        /// <summary>
        /// The no-argument form gives the active spacing, which is 0 while the display grid is off.
        /// </summary>
        public double GetDisplayGridSize() {
            return GetDisplayGridSize(false);
        }

        /// <summary>
        /// Returns the stored size when getDisabled is true or bit 1 is set, and 0 otherwise.
        /// Example: with bit 1 clear and 304.8 stored, GetDisplayGridSize() gives 0 while
        /// GetDisplayGridSize(true) gives 304.8.
        /// </summary>
        public double GetDisplayGridSize(bool getDisabled) {
            if (getDisabled || IsDisplayGridEnabled())
                return _displayGridSize;
            return 0;
        }

        /// <summary>
        /// Raises any size below MIN_DISPLAY_GRID_SIZE to that minimum, so 50 is stored as 127.
        /// Larger values are stored as given, and the enabled bit is left alone.
        /// </summary>
        public void SetDisplayGridSize(double size) {
            _displayGridSize = Math.Max(MIN_DISPLAY_GRID_SIZE, size);
        }

        public double GetSnapGridSize() {
            return GetSnapGridSize(false);
        }

        /// <summary>
        /// Same gate as the display grid, tied to bit 2. Example: with snapping off, this returns 0
        /// unless getDisabled is true.
        /// </summary>
        public double GetSnapGridSize(bool getDisabled) {
            if (getDisabled || IsSnapGridEnabled())
                return _snapGridSize;
            return 0;
        }

        /// <summary>
        /// Example: 10 is raised to 15.875, while 25.4 is stored unchanged.
        /// </summary>
        public void SetSnapGridSize(double size) {
            _snapGridSize = Math.Max(MIN_SNAP_GRID_SIZE, size);
        }

        public double GetMergeSnapDist() {
            return GetMergeSnapDist(false);
        }

        /// <summary>
        /// Same gate for the merge-snap distance, tied to bit 4.
        /// </summary>
        public double GetMergeSnapDist(bool getDisabled) {
            if (getDisabled || IsMergeSnapEnabled())
                return _mergeSnapDist;
            return 0;
        }

        /// <summary>
        /// Example: 0 is raised to 127; anything at or above 127 is kept as given.
        /// </summary>
        public void SetMergeSnapDist(double dist) {
            _mergeSnapDist = Math.Max(MIN_MERGE_SNAP_DIST, dist);
        }

        public double GetWallThickness() {
            return _wallThickness;
        }

        /// <summary>
        /// A negative thickness becomes 0, and zero itself is allowed.
        /// </summary>
        public void SetWallThickness(double thick) {
            _wallThickness = Math.Max(0, thick);
        }

        public double GetCeilingHeight() {
            return _ceilingHeight;
        }

        /// <summary>
        /// Same floor as the wall thickness: -100 is stored as 0.
        /// </summary>
        public void SetCeilingHeight(double height) {
            _ceilingHeight = Math.Max(0, height);
        }

        //Expressions 
        public string GetLastLineItemExpr() {
            // Returns whatever SetLastLineItemExpr, CopyFrom or Read stored last. That is
            // string.Empty after a Read whose ReadField left the local unassigned.
            return _lastExpression;
        }

        /// <summary>
        /// Stores the given reference as is, with no null or empty check.
        /// </summary>
        public void SetLastLineItemExpr(string pExpr) {
            _lastExpression = pExpr;
        }

        //Footing specific
        public double GetFootingHeight() {
            return _footingHeight;
        }

        /// <summary>
        /// Footing accessors pass values straight through. Unlike wall thickness and ceiling
        /// height, a negative footing height or width is stored as given.
        /// </summary>
        public void SetFootingHeight(double height) {
            _footingHeight = height;
        }

        public double GetFootingWidth() {
            return _footingWidth;
        }

        public void SetFootingWidth(double width) {
            _footingWidth = width;
        }

        /// <summary>
        /// Despite the generic name, these read and write the footing rebar fields, not
        /// _slabRebarSize or _wallRebarSize.
        /// </summary>
        public int GetRebarSize() {
            return _footingRebarSize;
        }

        public void SetRebarSize(int size) {
            _footingRebarSize = size;
        }

        public int GetRebarNumber() {
            return _footingRebarNum;
        }

        public void SetRebarNumber(int num) {
            _footingRebarNum = num;
        }

        public JBarTypeID GetJBarType() {
            return _footingJBarType;
        }

        public void SetJBarType(JBarTypeID type) {
            _footingJBarType = type;
        }

        public double GetSpacerDist() {
            return _footingSpacerDist;
        }

        public void SetSpacerDist(double dist) {
            _footingSpacerDist = dist;
        }

        /// <summary>
        /// From here on, most accessors are plain pass-throughs for settings that Read/Write store
        /// and CopyFrom clones but that the DocumentPreferences exchange does not cover.
        /// </summary>
        public FloorConstructionID GetFloorConst() {
            return _floorConst;
        }

        public void SetFloorConst(FloorConstructionID value) {
            _floorConst = value;
        }

        public WallConstructionID GetWallConst() {
            return _wallConst;
        }

        public void SetWallConst(WallConstructionID value) {
            _wallConst = value;
        }

        public FramingCenterID GetFloorCenters() {
            return _floorCenters;
        }

        public void SetFloorCenters(FramingCenterID value) {
            _floorCenters = value;
        }

        /// <summary>
        /// A value set here is an enum value. If ConvertFramingIndicesToEnums runs afterwards, it
        /// reads the enum's integer as an old list position.
        /// </summary>
        public FRAME_MATERIAL_ID GetFloorJoists() {
            return _floorJoists;
        }

        public void SetFloorJoists(FRAME_MATERIAL_ID value) {
            _floorJoists = value;
        }

        public SheathingMaterialID GetFloorSheathing() {
            return _floorSheathing;
        }

        public void SetFloorSheathing(SheathingMaterialID value) {
            _floorSheathing = value;
        }

        public FRAME_MATERIAL_ID GetFloorBeams() {
            return _floorBeams;
        }

        public void SetFloorBeams(FRAME_MATERIAL_ID value) {
            _floorBeams = value;
        }

        /// <summary>
        /// Whether floor beams are used is a bool kept apart from their material in _floorBeams.
        /// </summary>
        public bool GetFloorDoBeams() {
            return _floorDoBeams;
        }

        public void SetFloorDoBeams(bool value) {
            _floorDoBeams = value;
        }

        public double GetSlabThickness() {
            return _slabThickness;
        }

        public void SetSlabThickness(double value) {
            _slabThickness = value;
        }

        /// <summary>
        /// Slab accessors store any value, including a negative thickness or spacing.
        /// </summary>
        public bool GetSlabReinforced() {
            return _isReinforced;
        }

        public void SetSlabReinforced(bool value) {
            _isReinforced = value;
        }

        public int GetSlabRebarSize() {
            return _slabRebarSize;
        }

        public void SetSlabRebarSize(int value) {
            _slabRebarSize = value;
        }

        public double GetSlabVertSpacing() {
            return _slabVertSpacing;
        }

        public void SetSlabVertSpacing(double value) {
            _slabVertSpacing = value;
        }

        public double GetSlabHorzSpacing() {
            return _slabHorzSpacing;
        }

        public void SetSlabHorzSpacing(double value) {
            _slabHorzSpacing = value;
        }

        public FramingCenterID GetStudCenter() {
            return _studCenters;
        }

        public void SetStudCenter(FramingCenterID value) {
            _studCenters = value;
        }

        public FrameWallStudSizeID GetStudSize() {
            // The stud size is an enum. The header size next to it is a bare int with no enum
            // behind it.
            return _studSize;
        }

        public void SetStudSize(FrameWallStudSizeID value) {
            _studSize = value;
        }

        public int GetHeaderSize() {
            return _headerSize;
        }

        public void SetHeaderSize(int value) {
            _headerSize = value;
        }

        /// <summary>
        /// Exposes the TopPlateID enum as its underlying int. SetTopPlateCount casts any int back
        /// without checking that it names a defined TopPlateID member.
        /// </summary>
        public int GetTopPlateCount() {
            return (int)_topPlates;
        }

        public void SetTopPlateCount(int value) {
            _topPlates = (TopPlateID)value;
        }

        public FrameWallTrimmerStyleID GetTrimmerStyle() {
            return _trimmerStyle;
        }

        public void SetTrimmerStyle(FrameWallTrimmerStyleID value) {
            _trimmerStyle = value;
        }

        public SheathingMaterialID GetSheathing() {
            return _sheathing;
        }

        public void SetSheathing(SheathingMaterialID value) {
            _sheathing = value;
        }

        /// <summary>
        /// The wall rebar size is a plain int, separate from the footing and slab rebar sizes.
        /// </summary>
        public int GetWallRebarSize() {
            return _wallRebarSize;
        }

        public void SetWallRebarSize(int value) {
            _wallRebarSize = value;
        }

        public BlockSizeID GetWallCMUBlockSize() {
            return _wallCMUBlockSize;
        }

        public void SetWallCMUBlockSize(BlockSizeID value) {
            _wallCMUBlockSize = value;
        }

        /// <summary>
        /// The spacer-distance accessors map to _wallRebarVert and _wallRebarHorz, stored under the
        /// WALL_REBAR_VERT and WALL_REBAR_HORZ tags.
        /// </summary>
        public double GetWallRebarSpacerDistVert() {
            return _wallRebarVert;
        }

        public void SetWallRebarSpacerDistVert(double value) {
            _wallRebarVert = value;
        }

        public double GetWallRebarSpacerDistHorz() {
            return _wallRebarHorz;
        }

        public void SetWallRebarSpacerDistHorz(double value) {
            _wallRebarHorz = value;
        }

        //Roof Rafter
        public FRAME_MATERIAL_ID GetCollarTieMatID()
        {
            return _collarTieMatID;
        }

        /// <summary>
        /// Roof material setters accept any FRAME_MATERIAL_ID. Collar tie, common rafter, ridge
        /// beam, hip rafter and subfascia are the five that ConvertFramingIndicesToEnums remaps.
        /// </summary>
        public void SetCollarTieMatID(FRAME_MATERIAL_ID id)
        {
            _collarTieMatID = id;
        }

        public FRAME_MATERIAL_ID GetCommonRafterMatID()
        {
            return _commonRafterMatID;
        }

        public void SetCommonRafterMatID(FRAME_MATERIAL_ID id)
        {
            _commonRafterMatID = id;
        }

        public FRAME_MATERIAL_ID GetRidgeBeamMatID()
        {
            return _ridgeBeamMatID;
        }

        public void SetRidgeBeamMatID(FRAME_MATERIAL_ID id)
        {
            _ridgeBeamMatID = id;
        }

        public FRAME_MATERIAL_ID GetHipRafterMatID()
        {
            return _hipRafterMatID;
        }

        public void SetHipRafterMatID(FRAME_MATERIAL_ID id)
        {
            _hipRafterMatID = id;
        }

        public FRAME_MATERIAL_ID GetSubfasciaMatID()
        {
            return _subfasciaMatID;
        }

        public void SetSubfasciaMatID(FRAME_MATERIAL_ID id)
        {
            _subfasciaMatID = id;
        }

        public FramingCenterID GetRoofCentersID()
        {
            return _roofCentersID;
        }

        /// <summary>
        /// _roofCentersID is a FramingCenterID, not a material, so the framing conversion leaves it
        /// untouched.
        /// </summary>
        public void SetRoofCentersID(FramingCenterID id)
        {
            _roofCentersID = id;
        }

        public RoofConstruction GetRoofConst() {
            return _roofConst;
        }

        /// <summary>
        /// The roof construction choice is stored under the ROOF_FRAMING_TYPE tag.
        /// </summary>
        public void SetRoofConst(RoofConstruction value) {
            _roofConst = value;
        }

        public CollarTiePosition GetRoofCollarTiePos()
        {
            return _collarTiePos;
        }

        public void SetRoofCollarTiePos(CollarTiePosition tiePosition)
        {
            _collarTiePos = tiePosition;
        }

        public int GetRidgeBeamCount()
        {
            return _ridgeBeamCount;
        }

        /// <summary>
        /// Ridge beam and hip rafter counts accept any int, including zero and negatives.
        /// </summary>
        public void SetRidgeBeamCount(int count)
        {
            _ridgeBeamCount = count;
        }

        public int GetHipRafterCount()
        {
            return _hipRafterCount;
        }

        public void SetHipRafterCount(int count)
        {
            _hipRafterCount = count;
        }
        
        //Window and door values
        public double GetWindowWidth() {
            return _windowWidth;
        }
        
        /// <summary>
        /// Window and door defaults pass straight through with no clamping. These values are also
        /// the ones CopyToDocumentPrefs and CopyFromDocumentPrefs exchange.
        /// </summary>
        public void SetWindowWidth(double width) {
            _windowWidth = width;
        }
        
        public double GetWindowDistanceFromFloor() {
            return _windowDistFromFloor;
        }
        
        public void SetWindowDistanceFromFloor(double dist) {
            _windowDistFromFloor = dist;
        }
        
        public double GetWindowHeight() {
            return _windowHeight;
        }
        
        public void SetWindowHeight(double height) {
            _windowHeight = height;
        }
        
        public double GetDoorWidth() {
            return _doorWidth;
        }
        
        /// <summary>
        /// Door width, height and distance from floor take any double.
        /// </summary>
        public void SetDoorWidth(double width) {
            _doorWidth = width;
        }
        
        public double GetDoorDistanceFromFloor() {
            return _doorDistFromFloor;
        }
        
        public void SetDoorDistanceFromFloor(double dist) {
            _doorDistFromFloor = dist;
        }
        
        public double GetDoorHeight() {
            return _doorHeight;
        }
        
        public void SetDoorHeight(double height) {
            _doorHeight = height;
        }
        
        public bool GetWindowDisplayGrid() {
            return _windowDisplayGrid;
        }
        
        /// <summary>
        /// The window display grid switch is separate from the document-level display grid bit in
        /// _flags.
        /// </summary>
        public void SetWindowDisplayGrid(bool displayGrid) {
            _windowDisplayGrid = displayGrid;
        }
        
        public bool GetWindowIgnoreOpening() {
            return _windowIgnoreOpening;
        }
        
        public void SetWindowIgnoreOpening(bool ignore) {
            _windowIgnoreOpening = ignore;
        }
        
        /// <summary>
        /// Double-door, ignore-opening and left-hand-swing switches are stored as bools and written
        /// as 1 or 0.
        /// </summary>
        public bool GetDoorDouble() {
            return _doorDouble;
        }
        
        public void SetDoorDouble(bool isDouble) {
            _doorDouble= isDouble;
        }
        
        public bool GetDoorIgnoreOpening() {
            return _doorIgnoreOpening;
        }
        
        public void SetDoorIgnoreOpening(bool ignore) {
            _doorIgnoreOpening = ignore;
        }
        
        public bool GetDoorLeftHandSwing() {
            return _doorLeftHand;
        }
        
        public void SetDoorLeftHandSwing(bool isLeftHandSwing) {
            _doorLeftHand = isLeftHandSwing;
        }
        
        public int GetDoorAngle() {
            return _doorAngle;
        }
        
        /// <summary>
        /// Any int angle is stored, with no wrapping or range check.
        /// </summary>
        public void SetDoorAngle(int angle) {
            _doorAngle = angle;
        }
        
        public bool GetWindowUseFineTuneFeature() {
            return _windowUseFineTuneFeature;
        }

        /// <summary>
        /// Fine-tune switches are kept separately for windows and doors.
        /// </summary>
        public void SetWindowUseFineTuneFeature(bool finetune) {
            _windowUseFineTuneFeature = finetune;
        }

        public bool GetDoorUseFineTuneFeature() {
            return _doorUseFineTuneFeature;
        }

        public void SetDoorUseFineTuneFeature(bool finetune) {
            _doorUseFineTuneFeature = finetune;
        }

        //Flooring defaults
        public int GetMaxFillPieces() {
            return _maxFillPieces;
        }

        /// <summary>
        /// Flooring values are ints passed through unchecked, so a zero or negative max fill piece
        /// count is kept.
        /// </summary>
        public void SetMaxFillPieces(int fillPieces) {
            _maxFillPieces = fillPieces;
        }

        public int GetMinFillCut() {
            return _minFillCut;
        }

        public void SetMinFillCut(int minFillCut) {
            _minFillCut = minFillCut;
        }

        public int GetMinFillCutWidth() {
            return _minFillCutWidth;
        }

        public void SetMinFillCutWidth(int minFillCutWidth) {
            _minFillCutWidth = minFillCutWidth;
        }

        public int GetRollLengthOvercut() {
            return _rollLengthOverCut;
        }

        /// <summary>
        /// The roll length overcut goes to DocumentPreferences as RollLengthOverCut and to the file
        /// under the FLOORING_ROOM_OVERCUT tag.
        /// </summary>
        public void SetRollLengthOvercut(int rollLengthOverCut) {
            _rollLengthOverCut = rollLengthOverCut;
        }

        public int GetSeamAllowanceOvercut() {
            return _seamAllowanceOverCut;
        }

        public void SetSeamAllowanceOvercut(int seamAllowanceOverCut) {
            _seamAllowanceOverCut = seamAllowanceOverCut;
        }

        public bool GetUseScrap() {
            return _useScrap;
        }

        /// <summary>
        /// The scrap switch is exchanged with DocumentPreferences as UseScrap.
        /// </summary>
        public void SetUseScrap(bool useScrap) {
            _useScrap = useScrap;
        }

        public WallConstructionID GetRoofWallConst() {
            return _roofWallConst;
        }

        /// <summary>
        /// Roof wall accessors are separate from the main wall ones and store into their own
        /// fields.
        /// </summary>
        public void SetRoofWallConst(WallConstructionID roofWallConst) {
            _roofWallConst = roofWallConst;
        }

        public FramingCenterID GetRoofWallStudCenters() {
            return _roofStudCenters;
        }

        public void SetRoofWallStudCenters(FramingCenterID roofStudCenters) {
            _roofStudCenters = roofStudCenters;
        }

        public FrameWallStudSizeID GetRoofWallStudSize() {
            return _roofStudSize;
        }

        public void SetRoofWallStudSize(FrameWallStudSizeID roofStudSize) {
            _roofStudSize = roofStudSize;
        }

        public FrameWallTrimmerStyleID GetRoofTrimmerStyle() {
            return _roofTrimmerStyle;
        }

        /// <summary>
        /// This setter pairs with GetRoofTrimmerStyle, whose name lacks the Wall part.
        /// </summary>
        public void SetRoofWallTrimmerStyle(FrameWallTrimmerStyleID roofTrimmerStyle) {
            _roofTrimmerStyle = roofTrimmerStyle;
        }

        public bool GetRoofUsePlates() {
            return _roofWallUsePlates;
        }

        public void SetRoofUsePlates(bool roofWallUsePlates) {
            _roofWallUsePlates = roofWallUsePlates;
        }

        public SheathingMaterialID GetRoofWallSheathing() {
            return _roofWallSheathing;
        }

        /// <summary>
        /// Roof wall sheathing and roof sheathing are two distinct fields with their own tags.
        /// </summary>
        public void SetRoofWallSheathing(SheathingMaterialID value) {
            _roofWallSheathing = value;
        }

        public SheathingMaterialID GetRoofSheathing() {
            return _roofSheathing;
        }

        public void SetRoofSheathing(SheathingMaterialID roofSheathing) {
            _roofSheathing = roofSheathing;
        }

        //Deck defaults
        public FloorConstructionID GetDeckConstruction() {
            return _deckConstruction;
        }

        /// <summary>
        /// Deck accessors are plain pass-throughs. The deck construction reuses
        /// FloorConstructionID, the same enum as the main floor construction.
        /// </summary>
        public void SetDeckConstruction(FloorConstructionID deckConstruction) {
            _deckConstruction = deckConstruction;
        }

        public FRAME_MATERIAL_ID GetJoistType() {
            return _joistType;
        }

        public void SetJoistType(FRAME_MATERIAL_ID joistType) {
            _joistType = joistType;
        }

        public FRAME_MATERIAL_ID GetBeamType() {
            return _beamType;
        }

        public void SetBeamType(FRAME_MATERIAL_ID beamType) {
            _beamType = beamType;
        }

        public int GetFootingType() {
            return _footingType;
        }

        /// <summary>
        /// The deck footing type is a bare int. The enum-typed footing construction is under
        /// GetDeckFootingConstruction.
        /// </summary>
        public void SetFootingType(int footingType) {
            _footingType = footingType;
        }

        public FRAME_MATERIAL_ID GetPlankingType() {
            return _plankingType;
        }

        public void SetPlankingType(FRAME_MATERIAL_ID plankingType) {
            _plankingType = plankingType;
        }

        public int GetPlankingSpacingDist() {
            return _plankingSpacingDist;
        }

        /// <summary>
        /// Planking spacing, beam spacing and planking angle are stored as ints with no unit
        /// conversion.
        /// </summary>
        public void SetPlankingSpacingDist(int plankingSpacingDist) {
            _plankingSpacingDist = plankingSpacingDist;
        }

        public FRAME_MATERIAL_ID GetFacingBoardType() {
            return _facingBoardType;
        }

        public void SetFacingBoardType(FRAME_MATERIAL_ID facingBoardType) {
            _facingBoardType = facingBoardType;
        }


        public int GetBeamSpacing() {
            return _beamSpacing;
        }

        public void SetBeamSpacing(int beamSpacing) {
            _beamSpacing = beamSpacing;
        }


        public int GetPlankingAngle() {
            return _plankingAngle;
        }

        public void SetPlankingAngle(int plankingAngle) {
            _plankingAngle = plankingAngle;
        }

        public FRAME_MATERIAL_ID GetPostType() {
            return _postType;
        }

        public void SetPostType(FRAME_MATERIAL_ID postType) {
            _postType = postType;
        }

        public int GetPostDepth() {
            return _postDepth;
        }

        /// <summary>
        /// Post depth, footing diameter and footing depth accept any int.
        /// </summary>
        public void SetPostDepth(int postDepth) {
            _postDepth = postDepth;
        }

        public int GetFootingDiameter() {
            return _footingDiameter;
        }

        public void SetFootingDiameter(int footingDiameter) {
            _footingDiameter = footingDiameter;
        }

        public int GetFootingDepth() {
            return _footingDepth;
        }

        public void SetFootingDepth(int footingDepth) {
            _footingDepth = footingDepth;
        }

        public int GetNumBeamMembers() {
            return _numBeamMembers;
        }

        /// <summary>
        /// The beam member count is stored unchecked.
        /// </summary>
        public void SetNumBeamMembers(int numBeamMembers) {
            _numBeamMembers = numBeamMembers;
        }

        /// <summary>
        /// These read and write the floor framing's _rimBoard, stored under ATTR_SKT_FN_RIM_BOARD,
        /// not a deck-specific field.
        /// </summary>
        public FRAME_MATERIAL_ID GetRimBoards() {
            return _rimBoard;
        }

        public void SetRimBoards(FRAME_MATERIAL_ID value) {
            _rimBoard = value;
        }

        public DeckHoleFraming GetDeckHoleFraming() {
            return _deckHoleFraming;
        }

        public void SetDeckHoleFraming(DeckHoleFraming holeFraming) {
            _deckHoleFraming = holeFraming;
        }

        public void SetBeamFraming(DeckBeamFraming framingType) {
            _beamFraming = framingType;
        }

        public DeckBeamFraming GetBeamFraming() {
            return _beamFraming;
        }

        /// <summary>
        /// Ledger bolt spacing is an int, stored as given.
        /// </summary>
        public void SetLedgerBoltSpacing(int spacing) {
            _ledgerBoltSpacing = spacing;
        }

        public int GetLedgerBoltSpacing() {
            return _ledgerBoltSpacing;
        }

        public DeckEndBoardFraming GetDeckEndBoardFraming() {
            return _deckEndBoardFraming;
        }

        public void SetDeckEndBoardFraming(DeckEndBoardFraming type) {
            _deckEndBoardFraming = type;
        }

        /// <summary>
        /// The railing construction reuses WallConstructionID.
        /// </summary>
        public WallConstructionID GetRailingConstruction() {
            return _railingConstruction;
        }

        public void SetRailingConstruction(WallConstructionID railingConstruction) {
            _railingConstruction = railingConstruction;
        }

        /// <summary>
        /// Railing baluster, post, handrail, cap and shoe materials are separate FRAME_MATERIAL_ID
        /// fields, each with its own tag.
        /// </summary>
        public FRAME_MATERIAL_ID GetRailingBalusterType() {
            return _railingBalusterType;
        }

        public void SetRailingBalusterType(FRAME_MATERIAL_ID railingBalusterType) {
            _railingBalusterType = railingBalusterType;
        }

        public FRAME_MATERIAL_ID GetRailingPostType() {
            return _railingPostType;
        }

        public void SetRailingPostType(FRAME_MATERIAL_ID railingPostType) {
            _railingPostType = railingPostType;
        }

        public FRAME_MATERIAL_ID GetRailingHandRailingType() {
            return _railingHandRailType;
        }

        public void SetRailingHandRailingType(FRAME_MATERIAL_ID railingHandRailType) {
            _railingHandRailType = railingHandRailType;
        }

        public FRAME_MATERIAL_ID GetRailingCapType() {
            return _railingCapType;
        }

        public void SetRailingCapType(FRAME_MATERIAL_ID railingCapType) {
            _railingCapType = railingCapType;
        }

        public FRAME_MATERIAL_ID GetRailingShoeType() {
            return _railingShoeType;
        }

        public void SetRailingShoeType(FRAME_MATERIAL_ID railingShoeType) {
            _railingShoeType = railingShoeType;
        }

        /// <summary>
        /// Railing heights return doubles, but their setters take ints that widen to double, so
        /// SetRailngHeight(36) stores 36.0.
        /// </summary>
        public double GetRailngHeight() {
            return _railingHeight;
        }

        public void SetRailngHeight(int railngHeight) {
            _railingHeight = railngHeight;
        }

        public double GetRailngShoeHeight() {
            return _railingShoeHeight;
        }

        public void SetRailngShoeHeight(int railngShoeHeight) {
            _railingShoeHeight = railngShoeHeight;
        }

        public double GetRailingBalusterSpacing() {
            return _railingBalusterSpacing;
        }

        /// <summary>
        /// The same int-to-double widening applies to the baluster and post spacings.
        /// </summary>
        public void SetRailingBalusterSpacing(int railingBalusterSpacing) {
            _railingBalusterSpacing = railingBalusterSpacing;
        }

        public double GetRailingPostSpacing() {
            return _railingPostSpacing;
        }

        public void SetRailingPostSpacing(int railingPostSpacing) {
            _railingPostSpacing = railingPostSpacing;
        }

        public StaircaseFramingConstructionType GetStaircaseConstruction() {
            return _staircaseConstruction;
        }

        /// <summary>
        /// Staircase construction uses its own StaircaseFramingConstructionType enum.
        /// </summary>
        public void SetStaircaseConstruction(StaircaseFramingConstructionType type) {
            _staircaseConstruction = type;
        }

        public FRAME_MATERIAL_ID GetStaircaseRoughStringers() {
            return _staircaseRoughStringers;
        }

        /// <summary>
        /// Stringer, riser and tread materials are stored unchecked.
        /// </summary>
        public void SetStaircaseRoughStringers(FRAME_MATERIAL_ID type) {
            _staircaseRoughStringers = type;
        }

        public FRAME_MATERIAL_ID GetStaircaseRisers() {
            return _staircaseRisers;
        }

        public void SetStaircaseRisers(FRAME_MATERIAL_ID type) {
            _staircaseRisers = type;
        }

        public FRAME_MATERIAL_ID GetStaircaseTreads() {
            return _staircaseTreads;
        }

        public void SetStaircaseTreads(FRAME_MATERIAL_ID type) {
            _staircaseTreads = type;
        }

        public int GetNumRoughStringers() {
            return _numRoughStringers;
        }

        /// <summary>
        /// The rough stringer count accepts any int.
        /// </summary>
        public void SetNumRoughStringers(int num) {
            _numRoughStringers = num;
        }

        public int GetNumberOfPosts() {
            return _numPosts;
        }

        /// <summary>
        /// Post and footing counts are raw ints used by the deck settings.
        /// </summary>
        public void SetNumberOfPosts(int numberOfPosts) {
            _numPosts = numberOfPosts;
        }

        public int GetNumberOfFootings() {
            return _numFootings;
        }

        public void SetNumberOfFootings(int numberOfFootings) {
            _numFootings = numberOfFootings;
        }

        public FootingConstructionID GetDeckFootingConstruction() {
            return _deckFootingConstruction;
        }

        /// <summary>
        /// Deck footing construction is the enum-typed counterpart of the int footing type.
        /// </summary>
        public void SetDeckFootingConstruction(FootingConstructionID deckFootingConstruction) {
            _deckFootingConstruction = deckFootingConstruction;
        }

        public bool GetFootingCountingMethod() {
            return _footingCountingMethod;
        }

        /// <summary>
        /// The counting method is a bool stored and written as 1 or 0.
        /// </summary>
        public void SetFootingCountingMethod(bool footingCountingMethod) {
            _footingCountingMethod = footingCountingMethod;
        }

        public int GetFootingPostSpacing() {
            return _footingPostSpacing;
        }

        /// <summary>
        /// The footing post spacing is an int with no bounds.
        /// </summary>
        public void SetFootingPostSpacing(int footingPostSpacing) {
            _footingPostSpacing = footingPostSpacing;
        }

 	                        // Staircase railing
        public double GetStaircaseHandrailHeight() {
            return _scHandrailHeight;
        }

        /// <summary>
        /// Staircase railing accessors pass values through. The handrail and newel post heights are
        /// doubles, and the newel and fitting counts are ints.
        /// </summary>
        public void SetStaircaseHandrailHeight(double height) {
            _scHandrailHeight = height;
        }

        public RailFramingConstructionType GetStaircaseRailingConstruction() {
            return _scRailingConstruction;
        }

        /// <summary>
        /// The railing construction uses RailFramingConstructionType, not the WallConstructionID
        /// used by deck railings.
        /// </summary>
        public void SetStaircaseRailingConstruction(RailFramingConstructionType type) {
            _scRailingConstruction = type;
        }

        public FRAME_MATERIAL_ID GetStaircaseRailingHandrails() {
            return _scHandrails;
        }

        /// <summary>
        /// Handrail, baluster, newel and fitting materials each have their own staircase-wall tag.
        /// </summary>
        public void SetStaircaseRailingHandrails(FRAME_MATERIAL_ID mat) {
            _scHandrails = mat;
        }

        public FRAME_MATERIAL_ID GetStaircaseRailingBalusters() {
            return _scBalusters;
        }

        public void SetStaircaseRailingBalusters(FRAME_MATERIAL_ID mat) {
            _scBalusters = mat;
        }

        public FRAME_MATERIAL_ID GetStaircaseRailingNewels() {
            return _scNewels;
        }

        public void SetStaircaseRailingNewels(FRAME_MATERIAL_ID mat) {
            _scNewels = mat;
        }

        public FRAME_MATERIAL_ID GetStaircaseRailingFittings() {
            return _scFittings;
        }

        public void SetStaircaseRailingFittings(FRAME_MATERIAL_ID mat) {
            _scFittings = mat;
        }

        public int GetNumSCNewels() {
            return _numSCNewels;
        }

        /// <summary>
        /// Newel and fitting counts accept any int.
        /// </summary>
        public void SetNumSCNewels(int num) {
            _numSCNewels = num;
        }

        public int GetNumSCFittings() {
            return _numSCFittings;
        }

        public void SetNumSCFittings(int num) {
            _numSCFittings = num;
        }
 
        public double GetStaircaseNewelPostHeight() {
            return _scNewelPostHeight;
        }

        /// <summary>
        /// The newel post height is the last field serialized by Read and Write.
        /// </summary>
        public void SetStaircaseNewelPostHeight(double scNewelPostHeight) {
            _scNewelPostHeight = scNewelPostHeight;
        }

        /*
        * Foundations
        */
        public FRAME_MATERIAL_ID GetFoundationSillMaterial() {
            // The foundation sill material and its separate FoundationSillID state are read,
            // written and cloned together with the floor framing fields.
            return _foundationSill;
        }

        public void SetFoundationSillMaterial(FRAME_MATERIAL_ID value) {
            _foundationSill = value;
        }

        public FoundationSillID GetFoundationSillState() {
            return _foundationSillState;
        }

        /// <summary>
        /// The sill state accepts any FoundationSillID value, including an int cast that names no
        /// member.
        /// </summary>
        public void SetFoundationSillState(FoundationSillID value) {
            _foundationSillState = value;
        }
    }
}
