/*
 * Backs a door-and-window defaults options panel. Every value property reads and writes straight
 * through to one preferences object chosen at construction, and each setter raises its own bit on
 * a shared change-flags object only when the new value differs from the stored one. Five lists of
 * localized names give meaning to the integer indices kept in the preferences. Choosing a window
 * type or door type rebuilds the dependent shape or style list and picks a selection that still
 * exists in it. LoadSkData pulls values from a DocumentPreferences into that object through the
 * setters, SaveSkData pushes them back out and reports whether anything differed, and ChangeAngle
 * edits the door angle directly.
 */
using static Core.Data.PreferenceChanges;
using Core.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Model
{
    /// <summary>
    /// Derives from SketchOptionsCtrlModel, whose Changed helper and UseMetric property are used
    /// below. The model keeps no values of its own beyond bounds, units and lists, so two models
    /// built on the same preferences object see each other's writes.
    /// </summary>
    public class SketchDoorAndWindowDefaultsModel : SketchOptionsCtrlModel
    {
        /// <summary>
        /// Store behind every value property and ChangeAngle; set once in the constructor to the
        /// user preferences when supplied, otherwise to the document preferences.
        /// </summary>
        private DocumentPreferences _userPreferences;

        /// <summary>
        /// changeFlags may be null, in which case setters only store values. PopulateWindowShape
        /// and PopulateDoorStyles index the lists with the stored WindowType and DoorType, so the
        /// chosen preferences object must be non-null and hold indices within WindowTypes (4
        /// entries) and DoorTypes (6 entries).
        /// </summary>
        public SketchDoorAndWindowDefaultsModel(UserPreferences userPreferences, DocumentPreferences docPreferences, SketchPlaceDoorWindowDefaultsChangeFlags changeFlags, bool isMetric)
        {
            this.InitializeLists();
            // Set before SwingLeftHanded is assigned below, so that setter sees the flags object.
            this.ChangeFlags = changeFlags;
            if (userPreferences != null)
                this._userPreferences = userPreferences;
            else
                this._userPreferences = docPreferences;
            // SetUnits reads this, which is why SetUnits runs last.
            this.UseMetric = isMetric;
            this.PopulateWindow();
            this.PopulateWindowType();
            // PopulateWindowShape reads WindowTypes by the selected type index, so
            // PopulateWindowType must already have filled it; the same holds for PopulateDoorTypes
            // before PopulateDoorStyles.
            this.PopulateWindowShape();
            this.PopulateDoorTypes();
            this.PopulateDoorStyles();
            // Writing the stored swing value back through the setter leaves DoorSwingChanged unset
            // because the value does not differ; true is used only when no preferences object is
            // present.
            if (this._userPreferences != null)
                this.SwingLeftHanded = this._userPreferences.DoorLeftHandSwing;
            else
                this.SwingLeftHanded = true;
            this.SetUnits();
        }

        /// <summary>
        /// Runs only from the constructor, so the units and labels reflect UseMetric as it was at
        /// construction.
        /// </summary>
        private void SetUnits()
        {
            bool useMetric = this.UseMetric;
            // All six length fields share one rule: metric gives MeterWholeDecimal, otherwise
            // ArchitecturalTrueFeetFractionalInches.
            this.WindowWidthUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            this.WindowDistanceFromFloorUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            this.WindowHeightUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            this.DoorWidthUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            this.DoorDistanceFromFloorUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            this.DoorHeightUnit = useMetric ? SketchDimensionUnit.MeterWholeDecimal : SketchDimensionUnit.ArchitecturalTrueFeetFractionalInches;
            // Metric area labels come from the resource table; the imperial label is the fixed
            // text SF for all three deduct fields.
            this.WindowDeductOpeningUnitLabel = useMetric ? RC.GetStr("METERS_SQUARED") : "SF";
            this.DoorDeductOpeningUnitLabel = useMetric ? RC.GetStr("METERS_SQUARED") : "SF";
            this.MissingWallDeductOpeningUnitLabel = useMetric ? RC.GetStr("METERS_SQUARED") : "SF";
        }

        /// <summary>
        /// Accepts only 20, 45 or 90 and returns true only when it actually changes DoorAngle; any
        /// other value, or the current angle again, returns false and changes nothing. With
        /// DoorAngle 45, ChangeAngle(90) returns true, a second ChangeAngle(90) returns false, and
        /// ChangeAngle(30) returns false. It writes the store directly, so no change flag is
        /// raised.
        /// </summary>
        public bool ChangeAngle(int angle)
        {
            bool flag = false;
            switch (angle)
            {
                case 20:
                case 45:
                case 90:
                    if (angle != this._userPreferences.DoorAngle)
                    {
                        this._userPreferences.DoorAngle = angle;
                        flag = true;
                        break;
                    }
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Copies this model's values into the given preferences, which must be a
        /// DocumentPreferences or the cast throws InvalidCastException. flag starts false and is
        /// passed by reference to every Changed call. Each field is written only when Changed
        /// returns true, so the result reflects what those calls found.
        /// </summary>
        public bool SaveSkData([NotNull] Preferences prefs)
        {
            DocumentPreferences documentPreferences = (DocumentPreferences)prefs;
            bool flag = false;
            // Lengths are truncated to whole numbers before comparing and storing, so a width of
            // 36.7 is saved as 36. The checked cast throws OverflowException for NaN or values
            // outside the int range.
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowWidth, (double)checked((int)this.WindowWidth), ref flag))
                documentPreferences.WindowWidth = (double)checked((int)this.WindowWidth);
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowDistanceFromFloor, (double)checked((int)this.WindowDistanceFromFloor), ref flag))
                documentPreferences.WindowDistanceFromFloor = (double)checked((int)this.WindowDistanceFromFloor);
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowHeight, (double)checked((int)this.WindowHeight), ref flag))
                documentPreferences.WindowHeight = (double)checked((int)this.WindowHeight);
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorWidth, (double)checked((int)this.DoorWidth), ref flag))
                documentPreferences.DoorWidth = (double)checked((int)this.DoorWidth);
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorDistanceFromFloor, (double)checked((int)this.DoorDistanceFromFloor), ref flag))
                documentPreferences.DoorDistanceFromFloor = (double)checked((int)this.DoorDistanceFromFloor);
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorHeight, (double)checked((int)this.DoorHeight), ref flag))
                documentPreferences.DoorHeight = (double)checked((int)this.DoorHeight);
            // Booleans and list indices are compared and copied unchanged.
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowDisplayGrid, this.DisplayGrid, ref flag))
                documentPreferences.WindowDisplayGrid = this.DisplayGrid;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowIgnoreOpening, this.IgnoreWindowOperations, ref flag))
                documentPreferences.WindowIgnoreOpening = this.IgnoreWindowOperations;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorDouble, this.DoubleDoors, ref flag))
                documentPreferences.DoorDouble = this.DoubleDoors;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorIgnoreOpening, this.IgnoreDoorOperations, ref flag))
                documentPreferences.DoorIgnoreOpening = this.IgnoreDoorOperations;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorLeftHandSwing, this.SwingLeftHanded, ref flag))
                documentPreferences.DoorLeftHandSwing = this.SwingLeftHanded;
            // Starts at 20 so that a stored angle other than 20, 45 or 90 is saved as 20. For
            // example, DoorAngle 30 makes all three IsAngle checks false, and 20 is written.
            int door_angle = 20;
            if (this.IsAngle20)
                door_angle = 20;
            else if (this.IsAngle45)
                door_angle = 45;
            else if (this.IsAngle90)
                door_angle = 90;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorAngle, door_angle, ref flag))
                documentPreferences.DoorAngle = door_angle;
            // The five selections are saved as list indices, not as text.
            if (SketchOptionsCtrlModel.Changed(documentPreferences.Window, this.SelectedWindowChoice, ref flag))
                documentPreferences.Window = this.SelectedWindowChoice;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowType, this.SelectedWindowType, ref flag))
                documentPreferences.WindowType = this.SelectedWindowType;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.WindowShape, this.SelectedWindowShape, ref flag))
                documentPreferences.WindowShape = this.SelectedWindowShape;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorType, this.SelectedDoorType, ref flag))
                documentPreferences.DoorType = this.SelectedDoorType;
            if (SketchOptionsCtrlModel.Changed(documentPreferences.DoorStyle, this.SelectedDoorStyle, ref flag))
                documentPreferences.DoorStyle = this.SelectedDoorStyle;
            return flag;
        }

        /// <summary>
        /// Fills this model from the given DocumentPreferences through the property setters, so
        /// every field that differs from the current store raises its change flag. Lengths are
        /// truncated to whole numbers by the same checked cast as in SaveSkData.
        /// </summary>
        public void LoadSkData([NotNull] Preferences prefs)
        {
            DocumentPreferences documentPreferences = (DocumentPreferences)prefs;
            this.WindowWidth = (double)checked((int)documentPreferences.WindowWidth);
            this.WindowDistanceFromFloor = (double)checked((int)documentPreferences.WindowDistanceFromFloor);
            this.WindowHeight = (double)checked((int)documentPreferences.WindowHeight);
            this.DoorWidth = (double)checked((int)documentPreferences.DoorWidth);
            this.DoubleDoors = documentPreferences.DoorDouble;
            this.DoorDistanceFromFloor = (double)checked((int)documentPreferences.DoorDistanceFromFloor);
            this.DoorHeight = (double)checked((int)documentPreferences.DoorHeight);
            this.DisplayGrid = documentPreferences.WindowDisplayGrid;
            this.IgnoreWindowOperations = documentPreferences.WindowIgnoreOpening;
            this.IgnoreDoorOperations = documentPreferences.DoorIgnoreOpening;
            this.SwingLeftHanded = documentPreferences.DoorLeftHandSwing;
            this.SelectedWindowChoice = documentPreferences.Window;
            // WindowType is set before WindowShape because the type setter rebuilds the shape list
            // and rewrites the stored shape; assigning the shape afterwards keeps the loaded
            // value. The type setter also indexes the current shape list with the current shape,
            // so that index must be valid at this point.
            this.SelectedWindowType = documentPreferences.WindowType;
            this.SelectedWindowShape = documentPreferences.WindowShape;
            // Same ordering for doors: the door type setter rebuilds DoorStyles and may reset the
            // style, so the loaded style is applied after it.
            this.SelectedDoorType = documentPreferences.DoorType;
            this.SelectedDoorStyle = documentPreferences.DoorStyle;
        }

        /// <summary>
        /// Creates the lists once; the Populate methods clear and refill these same instances, so
        /// any holder of the collections keeps seeing the current contents.
        /// </summary>
        private void InitializeLists()
        {
            this.WindowChoices = new ObservableCollection<string>();
            this.WindowTypes = new ObservableCollection<string>();
            this.WindowShapes = new ObservableCollection<string>();
            this.DoorTypes = new ObservableCollection<string>();
            this.DoorStyles = new ObservableCollection<string>();
        }

        /// <summary>
        /// Entry order defines the stored Window index: 0 STANDARD, 1 BAY, 2 BOX, 3 BOW. Reordering
        /// these calls would remap saved values.
        /// </summary>
        private void PopulateWindow()
        {
            this.WindowChoices.Clear();
            this.WindowChoices.Add(RC.GetStr("STANDARD"));
            this.WindowChoices.Add(RC.GetStr("BAY"));
            this.WindowChoices.Add(RC.GetStr("BOX"));
            this.WindowChoices.Add(RC.GetStr("BOW"));
        }

        /// <summary>
        /// Entry order defines the stored WindowType index: 0 SKT_WT_FIXED, 1 SKT_WT_HUNG, 2
        /// SKT_WT_HORIZ_SLIDING, 3 SKT_WT_CASEMENT.
        /// </summary>
        private void PopulateWindowType()
        {
            this.WindowTypes.Clear();
            this.WindowTypes.Add(RC.GetStr("SKT_WT_FIXED"));
            this.WindowTypes.Add(RC.GetStr("SKT_WT_HUNG"));
            this.WindowTypes.Add(RC.GetStr("SKT_WT_HORIZ_SLIDING"));
            this.WindowTypes.Add(RC.GetStr("SKT_WT_CASEMENT"));
        }

        /// <summary>
        /// The rectangle is always entry 0. Only when the selected type's text equals the fixed
        /// type's text are six more shapes added, giving seven; otherwise the list holds just the
        /// rectangle. The test compares localized text, and the stored WindowType must be a valid
        /// index into WindowTypes.
        /// </summary>
        private void PopulateWindowShape()
        {
            this.WindowShapes.Clear();
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_RECT"));
            if (!(this.WindowTypes[this.SelectedWindowType] == RC.GetStr("SKT_WT_FIXED")))
                return;
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_FLAT_ARCH"));
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_ROUND_ARCH"));
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_ROUND"));
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_OCTAGON"));
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_TRAPEZOID"));
            this.WindowShapes.Add(RC.GetStr("SKT_WSH_TRIANGLE"));
        }

        /// <summary>
        /// Entry order defines the stored DoorType; PopulateDoorStyles finds SKT_DT_OVERHEAD by its
        /// text, not by its position 5.
        /// </summary>
        private void PopulateDoorTypes()
        {
            this.DoorTypes.Clear();
            this.DoorTypes.Add(RC.GetStr("STANDARD"));
            this.DoorTypes.Add(RC.GetStr("SKT_DT_BIFOLD"));
            this.DoorTypes.Add(RC.GetStr("SKT_DT_SLIDING"));
            this.DoorTypes.Add(RC.GetStr("SKT_DT_DUTCH"));
            this.DoorTypes.Add(RC.GetStr("SKT_DT_POCKET"));
            this.DoorTypes.Add(RC.GetStr("SKT_DT_OVERHEAD"));
        }

        /// <summary>
        /// Flat and panel are always entries 0 and 1. Every door type except overhead also gets
        /// three more styles, five in all, so an overhead door leaves two.
        /// </summary>
        private void PopulateDoorStyles()
        {
            this.DoorStyles.Clear();
            this.DoorStyles.Add(RC.GetStr("SKT_DS_FLAT"));
            this.DoorStyles.Add(RC.GetStr("SKT_DS_PANEL"));
            if (this.DoorTypes[this.SelectedDoorType] == RC.GetStr("SKT_DT_OVERHEAD"))
                return;
            this.DoorStyles.Add(RC.GetStr("SKT_DS_FRENCH"));
            this.DoorStyles.Add(RC.GetStr("SKT_DS_LOUVER"));
            this.DoorStyles.Add(RC.GetStr("SKT_DS_HALF_LOUVER"));
        }

        /// <summary>
        /// May be null. Bits are only ever set to true here; nothing in this class clears them.
        /// </summary>
        public SketchPlaceDoorWindowDefaultsChangeFlags ChangeFlags { get; private set; }

        /// <summary>
        /// False when the selected choice's text is bay, box or bow, so only the standard choice
        /// enables the window options. The stored Window index must be within WindowChoices.
        /// </summary>
        public bool WindowOptionsEnabled
        {
            get
            {
                string itemChoice = this.WindowChoices[this.SelectedWindowChoice];
                return !(itemChoice == RC.GetStr("BAY")) && !(itemChoice == RC.GetStr("BOX")) && !(itemChoice == RC.GetStr("BOW"));
            }
        }

        /// <summary>
        /// Pattern shared by all value properties below: the getter reads the store, and the setter
        /// raises its flag only on an actual change before storing. Writing the same value back
        /// leaves WindowWidthChanged untouched.
        /// </summary>
        public double WindowWidth
        {
            get
            {
                return this._userPreferences.WindowWidth;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowWidth != value)
                    this.ChangeFlags.WindowWidthChanged = true;
                this._userPreferences.WindowWidth = value;
            }
        }

        /// <summary>
        /// Plain bounds with no logic attached; the same holds for every Max and Min pair below.
        /// </summary>
        public double MaxWindowWidth { get; set; }

        public double MinWindowWidth { get; set; }

        /// <summary>
        /// Set once by SetUnits from UseMetric, like the other Unit properties.
        /// </summary>
        public SketchDimensionUnit WindowWidthUnit { get; private set; }

        public double WindowDistanceFromFloor
        {
            get
            {
                return this._userPreferences.WindowDistanceFromFloor;
            }
            set
            {
                // The flag raised here is WindowDistFromFloorChanged.
                if (this.ChangeFlags != null && this._userPreferences.WindowDistanceFromFloor != value)
                    this.ChangeFlags.WindowDistFromFloorChanged = true;
                this._userPreferences.WindowDistanceFromFloor = value;
            }
        }

        public double MaxWindowDistanceFromFloor { get; set; }

        public double MinWindowDistanceFromFloor { get; set; }

        public SketchDimensionUnit WindowDistanceFromFloorUnit { get; private set; }

        public double WindowHeight
        {
            get
            {
                return this._userPreferences.WindowHeight;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowHeight != value)
                    this.ChangeFlags.WindowHeightChanged = true;
                this._userPreferences.WindowHeight = value;
            }
        }

        public double MaxWindowHeight { get; set; }

        public double MinWindowHeight { get; set; }

        public SketchDimensionUnit WindowHeightUnit { get; private set; }

        /// <summary>
        /// Backed by WindowDisplayGrid in the store.
        /// </summary>
        public bool DisplayGrid
        {
            get
            {
                return this._userPreferences.WindowDisplayGrid;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowDisplayGrid != value)
                    this.ChangeFlags.WindowDisplayGridChanged = true;
                this._userPreferences.WindowDisplayGrid = value;
            }
        }

        public bool IgnoreWindowOperations
        {
            get
            {
                return this._userPreferences.WindowIgnoreOpening;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowIgnoreOpening != value)
                    this.ChangeFlags.WindowIgnoreOperationsChanged = true;
                this._userPreferences.WindowIgnoreOpening = value;
            }
        }

        public double MaxWindowDeductOpening { get; set; }

        public double MinWindowDeductOpening { get; set; }

        /// <summary>
        /// Shown with WindowDeductOpeningUnitLabel, which SetUnits fills with the area label.
        /// </summary>
        public double WindowDeductOpening
        {
            get
            {
                return this._userPreferences.WindowDeductOpening;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowDeductOpening != value)
                    this.ChangeFlags.WindowDeductChanged = true;
                this._userPreferences.WindowDeductOpening = value;
            }
        }

        public string WindowDeductOpeningUnitLabel { get; private set; }

        public ObservableCollection<string> WindowChoices { get; private set; }

        /// <summary>
        /// Index into WindowChoices; WindowOptionsEnabled depends on it.
        /// </summary>
        public int SelectedWindowChoice
        {
            get
            {
                return this._userPreferences.Window;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.Window != value)
                    this.ChangeFlags.WindowChoiceChanged = true;
                this._userPreferences.Window = value;
            }
        }

        public ObservableCollection<string> WindowTypes { get; private set; }

        /// <summary>
        /// After storing the new type, the setter remembers the current shape's text. It replaces
        /// that text with the rectangle text whenever the new type's entry differs from the
        /// rectangle shape text, then rebuilds the shape list and writes the index of the kept text
        /// straight to the store. Because the rectangle is entry 0, the rectangle case yields shape
        /// 0. Because the store is written directly, this step raises no WindowShapeChanged flag.
        /// </summary>
        public int SelectedWindowType
        {
            get
            {
                return this._userPreferences.WindowType;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowType != value)
                    this.ChangeFlags.WindowTypeChanged = true;
                this._userPreferences.WindowType = value;
                // Must be read before PopulateWindowShape clears the list, using an index valid
                // for the old list.
                string itemShape = this.WindowShapes[this.SelectedWindowShape];
                if (this.WindowTypes[this.SelectedWindowType] != RC.GetStr("SKT_WSH_RECT"))
                    itemShape = RC.GetStr("SKT_WSH_RECT");
                this.PopulateWindowShape();
                // IndexOf gives -1 if the kept text is not in the rebuilt list.
                this._userPreferences.WindowShape = this.WindowShapes.IndexOf(itemShape);
            }
        }

        public ObservableCollection<string> WindowShapes { get; private set; }

        /// <summary>
        /// Valid range depends on the window type: seven entries for the fixed type, one otherwise.
        /// </summary>
        public int SelectedWindowShape
        {
            get
            {
                return this._userPreferences.WindowShape;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.WindowShape != value)
                    this.ChangeFlags.WindowShapeChanged = true;
                this._userPreferences.WindowShape = value;
            }
        }

        public double MaxDoorWidth { get; set; }

        public double MinDoorWidth { get; set; }

        public SketchDimensionUnit DoorWidthUnit { get; private set; }

        public double DoorWidth
        {
            get
            {
                return this._userPreferences.DoorWidth;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorWidth != value)
                    this.ChangeFlags.DoorWidthChanged = true;
                this._userPreferences.DoorWidth = value;
            }
        }

        public double MaxDoorDistanceFromFloor { get; set; }

        public double MinDoorDistanceFromFloor { get; set; }

        public SketchDimensionUnit DoorDistanceFromFloorUnit { get; private set; }

        public double DoorDistanceFromFloor
        {
            get
            {
                return this._userPreferences.DoorDistanceFromFloor;
            }
            set
            {
                // The flag raised here is DoorDistFromFloorChanged.
                if (this.ChangeFlags != null && this._userPreferences.DoorDistanceFromFloor != value)
                    this.ChangeFlags.DoorDistFromFloorChanged = true;
                this._userPreferences.DoorDistanceFromFloor = value;
            }
        }

        public double MaxDoorHeight { get; set; }

        public double MinDoorHeight { get; set; }

        public SketchDimensionUnit DoorHeightUnit { get; private set; }

        public double DoorHeight
        {
            get
            {
                return this._userPreferences.DoorHeight;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorHeight != value)
                    this.ChangeFlags.DoorHeightChanged = true;
                this._userPreferences.DoorHeight = value;
            }
        }

        public bool DoubleDoors
        {
            get
            {
                return this._userPreferences.DoorDouble;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorDouble != value)
                    this.ChangeFlags.DoorDoubleChanged = true;
                this._userPreferences.DoorDouble = value;
            }
        }

        public bool IgnoreDoorOperations
        {
            get
            {
                return this._userPreferences.DoorIgnoreOpening;
            }
            set
            {
                // The flag raised here is IgnoreDoorOperationsChanged, named differently from the
                // window's WindowIgnoreOperationsChanged.
                if (this.ChangeFlags != null && this._userPreferences.DoorIgnoreOpening != value)
                    this.ChangeFlags.IgnoreDoorOperationsChanged = true;
                this._userPreferences.DoorIgnoreOpening = value;
            }
        }

        public double MaxDoorDeductOpening { get; set; }

        public double MinDoorDeductOpening { get; set; }

        public double DoorDeductOpening
        {
            get
            {
                return this._userPreferences.DoorDeductOpening;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorDeductOpening != value)
                    this.ChangeFlags.DoorDeductChanged = true;
                this._userPreferences.DoorDeductOpening = value;
            }
        }

        public string DoorDeductOpeningUnitLabel { get; private set; }

        public ObservableCollection<string> DoorTypes { get; private set; }

        /// <summary>
        /// Keeps the current style if the rebuilt list still offers it, otherwise falls back to
        /// flat. Example: with style 2 (SKT_DS_FRENCH), setting type to overhead leaves only flat
        /// and panel, so the style becomes 0. Switching from overhead with panel back to standard
        /// keeps panel at index 1.
        /// </summary>
        public int SelectedDoorType
        {
            get
            {
                return this._userPreferences.DoorType;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorType != value)
                    this.ChangeFlags.DoorTypeChanged = true;
                this._userPreferences.DoorType = value;
                // Read before PopulateDoorStyles clears the list; the stored style must be a valid
                // index for the old list.
                string itemStyle = this.DoorStyles[this.SelectedDoorStyle];
                this.PopulateDoorStyles();
                if (!this.DoorStyles.Contains(itemStyle))
                    itemStyle = RC.GetStr("SKT_DS_FLAT");
                // Goes through the setter, so unlike the window shape path this can raise
                // DoorStyleChanged.
                this.SelectedDoorStyle = this.DoorStyles.IndexOf(itemStyle);
            }
        }

        public ObservableCollection<string> DoorStyles { get; private set; }

        public int SelectedDoorStyle
        {
            get
            {
                return this._userPreferences.DoorStyle;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorStyle != value)
                    this.ChangeFlags.DoorStyleChanged = true;
                this._userPreferences.DoorStyle = value;
            }
        }

        /// <summary>
        /// At most one of the three IsAngle properties is true, and all are false when DoorAngle
        /// holds any other value. They are read-only, so the angle changes only through ChangeAngle
        /// or SaveSkData.
        /// </summary>
        public bool IsAngle20
        {
            get
            {
                return this._userPreferences.DoorAngle == 20;
            }
        }

        public bool IsAngle45
        {
            get
            {
                return this._userPreferences.DoorAngle == 45;
            }
        }

        public bool IsAngle90
        {
            get
            {
                return this._userPreferences.DoorAngle == 90;
            }
        }

        /// <summary>
        /// The constructor writes this with the already stored value, which raises no
        /// DoorSwingChanged.
        /// </summary>
        public bool SwingLeftHanded
        {
            get
            {
                return this._userPreferences.DoorLeftHandSwing;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.DoorLeftHandSwing != value)
                    this.ChangeFlags.DoorSwingChanged = true;
                this._userPreferences.DoorLeftHandSwing = value;
            }
        }

        /// <summary>
        /// Set by SetUnits with the same metric rule as the window and door labels.
        /// </summary>
        public string MissingWallDeductOpeningUnitLabel { get; private set; }

        public double MaxMissingWallDeductOpening { get; set; }

        public double MinMissingWallDeductOpening { get; set; }

        /// <summary>
        /// Raises MissingWallDeductChanged on a real change, like the other pass-through
        /// properties.
        /// </summary>
        public double MissingWallDeductOpening
        {
            get
            {
                return this._userPreferences.MissingWallDeductOpening;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.MissingWallDeductOpening != value)
                    this.ChangeFlags.MissingWallDeductChanged = true;
                this._userPreferences.MissingWallDeductOpening = value;
            }
        }

        /// <summary>
        /// Backed by MissingWallIgnoreOpening and flagged through
        /// IgnoreMissingWallOperationsChanged.
        /// </summary>
        public bool IgnoreMissingWallOperations
        {
            get
            {
                return this._userPreferences.MissingWallIgnoreOpening;
            }
            set
            {
                if (this.ChangeFlags != null && this._userPreferences.MissingWallIgnoreOpening != value)
                    this.ChangeFlags.IgnoreMissingWallOperationsChanged = true;
                this._userPreferences.MissingWallIgnoreOpening = value;
            }
        }
    }
}
