using System.Collections.Generic;

using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// Per-document drawing defaults, each persisted under the name given in its PersistAs
    /// attribute; any extra keyed settings live in OtherPrefs.
    /// </summary>
    public class DocumentPreferences : Preferences
    {
        private bool _startWithProposed = false;
        private bool _existingProposed = false;
        private double _wallThickness = 0;
        private double _ceilingHeight = 0;
        private bool _extendSurfaceDown = false;
        private double _extendSurfaceDownLength = 0;

        private bool _grid;
        private bool _grid3D = false;
        private bool _terrain3D;
        private double _gridSize = 0;
        private bool _snapGrid;
        private double _snapGridSize = 0;
        private bool _mergeSnap = false;
        private double _mergeSnapDist;
        
        private bool _displayValidation = false;
        private bool _hideDimensionLines = false;
        private bool _manualUpdateAlgorithm = false;
        private bool _roofIntersectLevels = false;

        private bool _addExtLevel = false;
        private double _levelElevation;
        
        private bool _removeLFBehindBlcok;
        private bool _removeLFBehindBlockCeiling;
        
        private bool _removeSFBehindBlock;
        private bool _removeSFUnderBlock;
        private bool _removeSFAboveBlock;

        private bool _autoCalcRoofWaste;
        private bool _autoCalcRoofWasteNote;
        private bool _autoCalcRoofWasteRidgeHipCap;
        private bool _autoCalcRoofWasteStarter;
        private bool _autoCalcRoofWasteRakeStarter = false;
        private int _autoCalcRoofWasteValleys;

        private int _window;
        private int _windowType;
        private int _windowShape;

        private int _doorType;
        private int _doorStyle = 0;

        private double _windowHeight;
        private double _windowWidth;
        private double _windowDistFromFloor;
        private bool _windowDisplayGrid = false;
        private bool _windowIgnoreOpening = false;
        private bool _windowUseFineTuneFeature = false;
        private double _windowDeductOpening;

        private double _doorHeight;
        private double _doorWidth;
        private double _doorDistFromFloor;
        private bool _doorDouble = false;
        private bool _doorIgnoreOpening = false;
        private double _doorDeductOpening = 0;
        private int _doorAngle;
        private bool _doorLeftHand = false;
        private bool _doorUseFineTuneFeature = false;

        private bool _missingWallIgnoreOpening = false;
        private double _missingWallDeductOpening;

        private double _stairWidth;
        private double _stairDesiredRiserHeight;
        private double _stairDesiredTreadWidth;

        private int _stairDefaultWallType;
        private int _stairDefaultCeilingType = 0;

        private bool _stairShowLabels;
        
        
        private int _maxFillPieces;
        private int _minFillCut;
        private int _minFillCutWidth;
        private int _rollLengthOverCut;
        private int _seamAllowanceOvercut;
        private bool _useScrap;
        private double _stairOvercut = 0;

        #region Public Constructors
        /// <summary>
        /// Marks a level elevation that has not been set; both constructors start LevelElevation at
        /// this value until a real one is assigned.
        /// </summary>
        public const double INVALID_LEVEL_ELEV = 15240000;

        /// <summary>
        /// Initializes a new instance of the DocumentPreferences class.
        /// </summary>
        public DocumentPreferences()
        {
            // Every other field keeps its declared initializer or the type default, so a new
            // instance has zero sizes and false flags.
            _levelElevation = INVALID_LEVEL_ELEV;
        }

        /// <summary>
        /// Initializes a new instance of the DocumentPreferences class with 
        /// specified application preferences settings.
        /// </summary>
        /// <param name="prefs">DocumentPreferences instance.</param>
        public DocumentPreferences(DocumentPreferences prefs)
        {
            // These two entries are written before Set runs, and Set clears OtherPrefs and copies
            // the source's entries whenever prefs is a DocumentPreferences, so they survive only
            // when prefs is null.
            _otherPrefs["ShowAbbrevVariableNames"] = true;
            _otherPrefs["DocPrefs"] = ""; // can't persist a DocumentPreferences inside of a DocumentPreferences object
            _levelElevation = INVALID_LEVEL_ELEV;
            // A null prefs fails the type check inside Set and leaves the defaults above in place.
            Set(prefs);
        }
        #endregion

        #region specific Preference Properties
        /// <summary>
        /// Gets or sets a bool value indicating whether Sketch should start with proposed area or actual area.
        /// </summary>
        [PersistAs("StartWithProposed")]
        public bool StartWithProposed { get { return _startWithProposed; } set { _startWithProposed = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the document tells existing from proposed structures
        /// (named by Sketch.MP.Settings and Sketch.UI; the older copy in 287 held it).
        /// </summary>
        [PersistAs("ExistingProposed")]
        public bool ExistingProposed { get { return _existingProposed; } set { _existingProposed = value; } }

        /// <summary>
        /// Gets or sets a value indicating the wall thickness of walls that Sketch creates by default.
        /// </summary>
        [PersistAs("WallThickness")]
        public double WallThickness { get { return _wallThickness; } set { _wallThickness = value; } }

        /// <summary>
        /// Gets or sets a value indicating the ceiling height of walls that Sketch creates by default.
        /// </summary>
        [PersistAs("CeilingHeight")]
        public double CeilingHeight { get { return _ceilingHeight; } set { _ceilingHeight = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the surfaces (walls, chimneys, stairwells, etc) should be extended below the floor.
        /// </summary>
        [PersistAs("ExtendSurfaceDown")]
        public bool ExtendSurfaceDown { get { return _extendSurfaceDown; } set { _extendSurfaceDown = value; } }

        /// <summary>
        /// Gets or sets a value indicating the distance below the floor that the surfaces (walls, chimneys, stairwells, etc) should be extended if ExtendSurfaceDown is true.
        /// </summary>
        [PersistAs("ExtendSurfaceDownLength")]
        public double ExtendSurfaceDownLength { get { return _extendSurfaceDownLength; } set { _extendSurfaceDownLength = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should display a grid by default.
        /// </summary>
        [PersistAs("Grid")]
        public bool Grid { get { return _grid; } set { _grid = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should display a grid by default in 3D.
        /// </summary>
        [PersistAs("ShowGrid3D")]
        public bool ShowGrid3D { get { return _grid3D; } set { _grid3D = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should display terrain in 3D by default.
        /// </summary>
        [PersistAs("ShowTerrain3D")]
        public bool ShowTerrain3D { get { return _terrain3D; } set { _terrain3D = value; } }

        /// <summary>
        /// Gets or sets a value indicating the grid size by default.
        /// </summary>
        [PersistAs("GridSize")]
        public double GridSize { get { return _gridSize; } set { _gridSize = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should snap to grid by default.
        /// </summary>
        [PersistAs("SnapGrid")]
        public bool SnapGrid { get { return _snapGrid; } set { _snapGrid = value; } }

        /// <summary>
        /// Gets or sets a value indicating the snap to grid size by default.
        /// </summary>
        [PersistAs("SnapGridSize")]
        public double SnapGridSize { get { return _snapGridSize; } set { _snapGridSize = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should merge walls/surfaces into a single wall/surface if the other (duplicated) wall/surface and this<br/>
        /// wall/surface lie exactly or near exactly on top of each other.
        /// </summary>
        [PersistAs("MergeSnap")]
        public bool MergeSnap { get { return _mergeSnap; } set { _mergeSnap = value; } }

        /// <summary>
        /// Gets or sets a value indicating the threshold distance for which Sketch should determine if the this and the other (duplicated) wall/surface are overlapping.
        /// </summary>
        [PersistAs("MergeSnapDist")]
        public double MergeSnapDist { get { return _mergeSnapDist; } set { _mergeSnapDist = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should automatically run a validation check and display errors/warnings in the Validation Tree.
        /// </summary>
        [PersistAs("DisplayValidation")]
        public bool DisplayValidation { get { return _displayValidation; } set { _displayValidation = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether Sketch should hide the dimension lines in Estimation Drawin / Dimension Drawing.
        /// </summary>
        [PersistAs("HideDimensionLines")]
        public bool HideDimensionLines { get { return _hideDimensionLines; } set { _hideDimensionLines = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should automatically recalculates surface areas, lengths, volumnes, etc or wait for the user to manually request an update.
        /// </summary>
        [PersistAs("ManualUpdateAlgorithm")]
        public bool ManualUpdateAlgorithm { get { return _manualUpdateAlgorithm; } set { _manualUpdateAlgorithm = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether roofs should extend to all floors, or up to the ceiling.
        /// </summary>
        [PersistAs("RoofIntersectLevels")]
        public bool RoofIntersectLevels { get { return _roofIntersectLevels; } set { _roofIntersectLevels = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether an additiona "Exterior" level should be created in the level manager.
        /// </summary>
        [PersistAs("AddExtLevel")]
        public bool AddExtLevel { get { return _addExtLevel; } set { _addExtLevel = value; } }

        /// <summary>
        /// Gets or sets a value indicating the default elevation for new levels.
        /// </summary>
        [PersistAs("LevelElevation")]
        public double LevelElevation { get { return _levelElevation; } set { _levelElevation = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether line fragments that appear behind a block (window/door)<br/>
        /// should be removed from the Exterior area when calculating the walls SYSExtArea.
        /// </summary>
        [PersistAs("RemoveLFBehindBlcok")]
        public bool RemoveLFBehindBlcok { get { return _removeLFBehindBlcok; } set { _removeLFBehindBlcok = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether line fragments that appear beind a block (window door)<br/>
        /// should be removed from the Exterior area when claculating the walls SYSCeilExtArea.
        /// </summary>
        [PersistAs("RemoveLFBehindBlockCeiling")]
        public bool RemoveLFBehindBlockCeiling { get { return _removeLFBehindBlockCeiling; } set { _removeLFBehindBlockCeiling = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether surface fragments that appear behind a building block should should be<br/>
        /// removed area calculating the blocks SYSArea.
        /// </summary>
        [PersistAs("RemoveSFBehindBlock")]
        public bool RemoveSFBehindBlock { get { return _removeSFBehindBlock; } set { _removeSFBehindBlock = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether surface fragments under building blocks should should be removed<br/>
        /// area calculating the blocks SYSArea. Was: RemoveSFBehindBlockOnFloor
        /// </summary>
        [PersistAs("RemoveSFUnderBlock")]
        public bool RemoveSFUnderBlock { get { return _removeSFUnderBlock; } set { _removeSFUnderBlock = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether surface fragments that appear above building blocks should<br/>
        /// removed area calculating the blocks SYSArea.
        /// </summary>
        [PersistAs("RemoveSFAboveBlock")]
        public bool RemoveSFAboveBlock { get { return _removeSFAboveBlock; } set { _removeSFAboveBlock = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the waste for roofs should be calculated and the dimensional items should be added.
        /// </summary>
        [PersistAs("AutoCalcRoofWaste")]
        public bool AutoCalcRoofWaste { get { return _autoCalcRoofWaste; } set { _autoCalcRoofWaste = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether a note should be included in the estimate to describe how the waste was calculated.<br/>
        /// Only applicable if AutoCalcRoofWaste is true.
        /// </summary>
        [PersistAs("AutoCalcRoofWasteNote")]
        public bool AutoCalcRoofWasteNote { get { return _autoCalcRoofWasteNote; } set { _autoCalcRoofWasteNote = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether ridge/hip cap should be included in the waste calcluations.<br/>
        /// Only applicable if AutoCalcRoofWaste is true.
        /// </summary>
        [PersistAs("AutoCalcRoofWasteRidgeHipCap")]
        public bool AutoCalcRoofWasteRidgeHipCap { get { return _autoCalcRoofWasteRidgeHipCap; } set { _autoCalcRoofWasteRidgeHipCap = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether starter shingles should be included in the waste calcluations.<br/>
        /// Only applicable if AutoCalcRoofWaste is true.
        /// </summary>
        [PersistAs("AutoCalcRoofWasteStarter")]
        public bool AutoCalcRoofWasteStarter { get { return _autoCalcRoofWasteStarter; } set { _autoCalcRoofWasteStarter = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether rake starter shingles should be included in the waste calcluations.<br/>
        /// Only applicable if AutoCalcRoofWaste is true.
        /// </summary>
        [PersistAs("AutoCalcRoofWasteRakeStarter")]
        public bool AutoCalcRoofWasteRakeStarter { get { return _autoCalcRoofWasteRakeStarter; } set { _autoCalcRoofWasteRakeStarter = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating what selection should be included in the waste calcluations.<br/>
        /// ValleyTypes.NoValleyCalculations - none<br/>
        /// ValleyTypes.ReconstructButIgnoreVented - only valleys over the unvented portion of the roof are included with 10% included<br/>
        /// ValleyTypes.ReconstructValleyAll - all valleys included with 10% included (except rotary)<br/>
        /// ValleyTypes.AdditionalSquareAll - all valleys included with 8 sq ft of additional coverage<br/>
        /// Only applicable if AutoCalcRoofWaste is true.
        /// </summary>
        [PersistAs("AutoCalcRoofWasteValleys")]
        public int AutoCalcRoofWasteValleys { get { return _autoCalcRoofWasteValleys; } set { _autoCalcRoofWasteValleys = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should place windows into doors and windows by default.
        /// </summary>
        [PersistAs("Window")]
        public int Window { get { return _window; } set { _window = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the type of window that Sketch places is white light, green, or open by default.<br/>
        /// See SktBlockConstruction enumeration.
        /// </summary>
        [PersistAs("WindowType")]
        public int WindowType { get { return _windowType; } set { _windowType = value; } }

        /// <summary>
        /// Gets or sets a value indicating the shape of window that Sketch places by default.<br/>
        /// See SktWallBlockDefType enumeration.
        /// </summary>
        [PersistAs("WindowShape")]
        public int WindowShape { get { return _windowShape; } set { _windowShape = value; } }

        /// <summary>
        /// Gets or sets a value indicating the type of door that Sketch places: SWING, POCKET, GARAGE, BIFOLD, SLIDING, or OPEN.<br/>
        /// See SktWallBlockDefType enumeration.
        /// </summary>
        [PersistAs("DoorType")]
        public int DoorType { get { return _doorType; } set { _doorType = value; } }

        /// <summary>
        /// Gets or sets a value inidicating the door style,and whether the architectural opening should be a rectangle or a bulkhead (opened from the bottom).
        /// </summary>
        [PersistAs("DoorStyle")]
        public int DoorStyle { get { return _doorStyle; } set { _doorStyle = value; } }
        
        /// <summary>
        /// Gets or sets the height of new windows that Sketch places.
        /// </summary>
        [PersistAs("WindowHeight")]
        public double WindowHeight { get { return _windowHeight; } set { _windowHeight = value; } }

        /// <summary>
        /// Gets or sets the width of new windows that Sketch places.
        /// </summary>
        [PersistAs("WindowWidth")]
        public double WindowWidth { get { return _windowWidth; } set { _windowWidth = value; } }

        /// <summary>
        /// Gets or sets the distance from the floor of new windows that Sketch places.
        /// </summary>
        [PersistAs("WindowDistanceFromFloor")]
        public double WindowDistanceFromFloor { get { return _windowDistFromFloor; } set { _windowDistFromFloor = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the window opening should display a grid.
        /// </summary>
        [PersistAs("WindowDisplayGrid")]
        public bool WindowDisplayGrid { get { return _windowDisplayGrid; } set { _windowDisplayGrid = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the window opening should ignore the architectural opening.
        /// </summary>
        [PersistAs("WindowIgnoreOpening")]
        public bool WindowIgnoreOpening { get { return _windowIgnoreOpening; } set { _windowIgnoreOpening = value; } }

        /// <summary>
        /// Gets or sets a value indicating the distance from the window when adjusting the walls around the window. <br/>
        /// This is only taken into effect if the WindowIgnoreOpening is false.   
        /// </summary>
        [PersistAs("WindowDeductOpening")]
        public double WindowDeductOpening { get { return _windowDeductOpening; } set { _windowDeductOpening = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to use alternate color while adjusting the size/position of the window to make a save image for picking the color.
        /// </summary>
        [PersistAs("WindowUseFineTuneFeature")]
        public bool WindowUseFineTuneFeature { get { return _windowUseFineTuneFeature; } set { _windowUseFineTuneFeature = value; } }

        /// <summary>
        /// Gets or sets the height of new doors that Sketch places.
        /// </summary>
        [PersistAs("DoorHeight")]
        public double DoorHeight { get { return _doorHeight; } set { _doorHeight = value; } }

        /// <summary>
        /// Gets or sets the width of new doors that Sketch places.
        /// </summary>
        [PersistAs("DoorWidth")]
        public double DoorWidth { get { return _doorWidth; } set { _doorWidth = value; } }

        /// <summary>
        /// Gets or sets the distance from the floor of new doors that Sketch places.
        /// </summary>
        [PersistAs("DoorDistanceFromFloor")]
        public double DoorDistanceFromFloor { get { return _doorDistFromFloor; } set { _doorDistFromFloor = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether garage doors and sliding doors should be 2 panel doors, or 4 panel doors.
        /// </summary>
        [PersistAs("DoorDouble")]
        public bool DoorDouble { get { return _doorDouble; } set { _doorDouble = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the door opening should ignore the architectural opening.
        /// </summary>
        [PersistAs("DoorIgnoreOpening")]
        public bool DoorIgnoreOpening { get { return _doorIgnoreOpening; } set { _doorIgnoreOpening = value; } }

        /// <summary>
        /// Gets or sets a value indicating the distance from the door when adjusting the walls around the door. <br/>
        /// This is only taken into effect if the DoorIgnoreOpening is false.
        /// </summary>
        [PersistAs("DoorDeductOpening")]
        public double DoorDeductOpening { get { return _doorDeductOpening; } set { _doorDeductOpening = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating the angle of the length line used to label the door.
        /// </summary>
        [PersistAs("DoorAngle")]
        public int DoorAngle { get { return _doorAngle; } set { _doorAngle = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the door is a left or right hand swing door.
        /// </summary>
        [PersistAs("DoorLeftHandSwing")]
        public bool DoorLeftHandSwing { get { return _doorLeftHand; } set { _doorLeftHand = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to use alternate color while adjusting the size/position of the door to make a save image for picking the color.
        /// </summary>
        [PersistAs("DoorUseFineTuneFeature")]
        public bool DoorUseFineTuneFeature { get { return _doorUseFineTuneFeature; } set { _doorUseFineTuneFeature = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating the distance from the missing wall when adjusting the walls around the missing wall. <br/>
        /// This is only taken into effect if the MissingWallIgnoreOpening is false.
        /// </summary>
        [PersistAs("MissingWallDeductOpening")]
        public double MissingWallDeductOpening { get { return _missingWallDeductOpening; } set { _missingWallDeductOpening = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the missing wall should ignore the architectural opening.
        /// </summary>
        [PersistAs("MissingWallIgnoreOpening")]
        public bool MissingWallIgnoreOpening { get { return _missingWallIgnoreOpening; } set { _missingWallIgnoreOpening = value; } }

        
        /// <summary>
        /// Gets or sets the width of new stairs that Sketch places.
        /// </summary>
        [PersistAs("StairWidth")]
        public double StairWidth { get { return _stairWidth; } set { _stairWidth = value; } }

        /// <summary>
        /// Gets or sets the desired riser height of new stairs that Sketch places.
        /// </summary>
        [PersistAs("StairDesiredRiserHeight")]
        public double StairDesiredRiserHeight { get { return _stairDesiredRiserHeight; } set { _stairDesiredRiserHeight = value; } }

        /// <summary>
        /// Gets or sets the desired tread width of new stairs that Sketch places.
        /// </summary>
        [PersistAs("StairDesiredTreadWidth")]
        public double StairDesiredTreadWidth { get { return _stairDesiredTreadWidth; } set { _stairDesiredTreadWidth = value; } }        
        
        /// <summary>
        /// Gets or sets a value indicating the type of wall that Sketch places for stairs by default.<br/>
        /// See SktBlockConstruction enumeration.
        /// </summary>
        [PersistAs("StairDefaultWallType")]
        public int StairDefaultWallType { get { return _stairDefaultWallType; } set { _stairDefaultWallType = value; } }

        /// <summary>
        /// Gets or sets a value indicating the type of ceiling that Sketch places for stairs by default.<br/>
        /// See SktBlockConstruction enumeration.
        /// </summary>
        [PersistAs("StairDefaultCeilingType")]
        public int StairDefaultCeilingType { get { return _stairDefaultCeilingType; } set { _stairDefaultCeilingType = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether Sketch should show labels on stairs.
        /// </summary>
        [PersistAs("StairShowLabel")]
        public bool StairShowLabel { get { return _stairShowLabels; } set { _stairShowLabels = value; } }

        /// <summary>
        /// Gets or sets a value indicating the max number of fill pieces allowed to fill in between two wallcoverings.
        /// </summary>
        [PersistAs("MaxFillPieces")]
        public int MaxFillPieces { get { return _maxFillPieces; } set { _maxFillPieces = value; } }

        /// <summary>
        /// Gets or sets a value indicating the minimum fill cut.
        /// </summary>
        [PersistAs("MinFillCut")]
        public int MinFillCut { get { return _minFillCut; } set { _minFillCut = value; } }

        /// <summary>
        /// Gets or sets a value indicating the min fill cut in width.
        /// </summary>
        [PersistAs("MinFillCutWidth")]
        public int MinFillCutWidth { get { return _minFillCutWidth; } set { _minFillCutWidth = value; } }

        /// <summary>
        /// Gets or sets a value indicating the roll length over cut.
        /// </summary>
        [PersistAs("RollLengthOverCut")]
        public int RollLengthOverCut { get { return _rollLengthOverCut; } set { _rollLengthOverCut = value; } }

        /// <summary>
        /// Gets or sets a value indicating the seam allowance overcut.
        /// </summary>
        [PersistAs("SeamAllowanceOvercut")]
        public int SeamAllowanceOvercut { get { return _seamAllowanceOvercut; } set { _seamAllowanceOvercut = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether scrap should be used.
        /// </summary>
        [PersistAs("UseScrap")]
        public bool UseScrap { get { return _useScrap; } set { _useScrap = value; } }

        /// <summary>
        /// Gets or sets a value indicating the over cut for stairs.
        /// </summary>
        [PersistAs("StairOvercut")]
        public double StairOvercut { get { return _stairOvercut; } set { _stairOvercut = value; } }
        #endregion

        #region overrides
        /// <summary>
        /// Holds settings with no dedicated property; the dictionary instance is never replaced, so
        /// callers may edit it in place through OtherPrefs.
        /// </summary>
        private readonly Dictionary<string, object> _otherPrefs = new Dictionary<string, object>();
        public Dictionary<string, object> OtherPrefs
        {
            get { return _otherPrefs; }
        }

        /// <summary>
        /// Copies every field only when prefs is a DocumentPreferences; any other Preferences
        /// instance, or null, leaves this object unchanged.
        /// </summary>
        public virtual void Set(Preferences prefs)
        {
            // copy only the document level preferences
            DocumentPreferences docPrefs = prefs as DocumentPreferences;

            // A new field added to this class also needs a line here, or copies made through Set
            // or the copy constructor will silently keep its default.
            if (docPrefs != null)
            {
                _startWithProposed = docPrefs._startWithProposed;
                _existingProposed = docPrefs._existingProposed;
                _wallThickness = docPrefs._wallThickness;
                _extendSurfaceDown = docPrefs._extendSurfaceDown;
                _extendSurfaceDownLength = docPrefs._extendSurfaceDownLength;
                _ceilingHeight = docPrefs._ceilingHeight;

                _grid = docPrefs._grid;
                _grid3D = docPrefs._grid3D;
                _terrain3D = docPrefs._terrain3D;
                _gridSize = docPrefs._gridSize;
                _snapGrid = docPrefs._snapGrid;
                _snapGridSize = docPrefs._snapGridSize;
                _mergeSnap = docPrefs._mergeSnap;
                _mergeSnapDist = docPrefs._mergeSnapDist;

                _displayValidation = docPrefs._displayValidation;
                _hideDimensionLines = docPrefs._hideDimensionLines;
                _manualUpdateAlgorithm = docPrefs._manualUpdateAlgorithm;
                _roofIntersectLevels = docPrefs._roofIntersectLevels;

                _addExtLevel = docPrefs._addExtLevel;

                _removeLFBehindBlcok = docPrefs._removeLFBehindBlcok;
                _removeLFBehindBlockCeiling = docPrefs._removeLFBehindBlockCeiling;

                _removeSFBehindBlock = docPrefs._removeSFBehindBlock;
                _removeSFUnderBlock = docPrefs._removeSFUnderBlock;
                _removeSFAboveBlock = docPrefs._removeSFAboveBlock;

                _autoCalcRoofWaste = docPrefs._autoCalcRoofWaste;
                _autoCalcRoofWasteNote = docPrefs._autoCalcRoofWasteNote;
                _autoCalcRoofWasteRidgeHipCap = docPrefs._autoCalcRoofWasteRidgeHipCap;
                _autoCalcRoofWasteStarter = docPrefs._autoCalcRoofWasteStarter;
                _autoCalcRoofWasteRakeStarter = docPrefs._autoCalcRoofWasteRakeStarter;
                _autoCalcRoofWasteValleys = docPrefs._autoCalcRoofWasteValleys;

                // The source's level elevation is copied as is, including the unset marker
                // INVALID_LEVEL_ELEV.
                _levelElevation = docPrefs._levelElevation;

                _windowHeight = docPrefs._windowHeight;
                _windowWidth = docPrefs._windowWidth;
                _windowDistFromFloor = docPrefs._windowDistFromFloor;
                _windowDisplayGrid = docPrefs._windowDisplayGrid;
                _windowIgnoreOpening = docPrefs._windowIgnoreOpening;
                _windowDeductOpening = docPrefs._windowDeductOpening;
                _windowUseFineTuneFeature = docPrefs._windowUseFineTuneFeature;

                _window = docPrefs._window;
                _windowType = docPrefs._windowType;
                _windowShape = docPrefs._windowShape;
                _doorType = docPrefs._doorType;
                _doorStyle = docPrefs._doorStyle;

                _doorHeight = docPrefs._doorHeight;
                _doorWidth = docPrefs._doorWidth;
                _doorDistFromFloor = docPrefs._doorDistFromFloor;
                _doorDouble = docPrefs._doorDouble;
                _doorIgnoreOpening = docPrefs._doorIgnoreOpening;
                _doorDeductOpening = docPrefs._doorDeductOpening;
                _doorAngle = docPrefs._doorAngle;
                _doorLeftHand = docPrefs._doorLeftHand;
                _doorUseFineTuneFeature = docPrefs._doorUseFineTuneFeature;

                _missingWallIgnoreOpening = docPrefs._missingWallIgnoreOpening;
                _missingWallDeductOpening = docPrefs._missingWallDeductOpening;

                _stairWidth = docPrefs._stairWidth;
                _stairDesiredRiserHeight = docPrefs._stairDesiredRiserHeight;
                _stairDesiredTreadWidth = docPrefs._stairDesiredTreadWidth;
                _stairDefaultWallType = docPrefs._stairDefaultWallType;
                _stairDefaultCeilingType = docPrefs._stairDefaultCeilingType;
                _stairShowLabels = docPrefs._stairShowLabels;

                _maxFillPieces = docPrefs._maxFillPieces;
                _minFillCut = docPrefs._minFillCut;
                _minFillCutWidth = docPrefs._minFillCutWidth;
                _rollLengthOverCut = docPrefs._rollLengthOverCut;
                _seamAllowanceOvercut = docPrefs._seamAllowanceOvercut;
                _useScrap = docPrefs._useScrap;
                _stairOvercut = docPrefs._stairOvercut;

                // Clearing first means keys that exist only in this object are dropped and the
                // result matches the source exactly. The values are shared and not cloned.
                _otherPrefs.Clear();
                foreach (var key in docPrefs._otherPrefs.Keys)
                {
                    _otherPrefs.Add(key, docPrefs._otherPrefs[key]);
                }
            }
        }

        /// <summary>
        /// Extra settings are added after the base values, so an OtherPrefs key that matches a base
        /// name is passed to AddPropValue second.
        /// </summary>
        public override Dictionary<string, object> GetAll(bool saveValAsString)
        {
            var tempDict = base.GetAll(saveValAsString);
            foreach (var key in _otherPrefs.Keys)
            {
                AddPropValue(tempDict, key, _otherPrefs[key], saveValAsString);
            }

            return tempDict;
        }
        #endregion 
    }
}
