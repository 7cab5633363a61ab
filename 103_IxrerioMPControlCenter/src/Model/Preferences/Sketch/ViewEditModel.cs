/*
 * Backs the sketch view-and-edit preferences page. It loads the sketch user preferences, the
 * per-user sketch options and the project defaults, keeping a current and an original copy of
 * each, and exposes each setting as a property for the page to bind to. Every setter writes to the
 * current copy and then recomputes a change flag by comparing with the original, so setting a
 * value back to what was loaded clears its flag again. The constructor must load the documents
 * before building the option lists, because those lists are read from the loaded preferences.
 * PerformSave writes only the groups whose flags are set, and each save refreshes its original
 * copy when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Logging;
using Sketch.Data.Res;
using Sketch.Interface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit;
using Ixrerio.MP.Low;
using Ixrerio.MP.Low.Menu;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;
using RC = Sketch.Data.Res.RC;
using RS = Ixrerio.Data.Res.RS;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.MP.ControlCenter.Model.Preferences.Sketch
{
    /// <summary>
    /// Holds two copies of each document, an edited one and a baseline. The Orig properties must
    /// match what was last loaded or saved, because every change flag is computed against them.
    /// </summary>
    public class ViewEditModel : PreferencesModelBase<ViewEditChanged>
    {

        #region Private vars

        /// <summary>
        /// SmallText, MediumText and LargeText are lookup keys for GetHandleSizeString, which maps
        /// each one to a localized resource string for display.
        /// </summary>
        private const string SmallText = "DIMENSION_SMALL";

        private const string MediumText = "MEDIUM";

        private const string LargeText = "DIMENSION_LARGE";

        /// <summary>
        /// These are the handle sizes stored for each choice. The getter reads any stored value at
        /// or below SmallInt as small and any at or above LargeInt as large, so stored values in
        /// between read back as medium.
        /// </summary>
        private const int SmallInt = 8;

        private const int MediumInt = 12;

        private const int LargeInt = 18;

        /// <summary>
        /// This sentinel is stored in LevelElevation when no level elevation has been chosen.
        /// ElevationLevel compares against it with SysMath.DoubleEQ and shows the dimension default
        /// instead.
        /// </summary>
        private const double INVALID_LEVEL_ELEV = 15240000d;    // '15,240,000 = Invalid Level Elevation (default)

        #endregion


        #region Private Properties

        /// <summary>
        /// Selects the metric dimension definitions, spinner unit and increments. It reads the
        /// global-version flag from Xm8State on every access.
        /// </summary>
        private bool UseMetric => Xm8State.IsGlobalVersion;

        private string UserCode => Xm8State.UserCode ;

        /// <summary>
        /// The user data table used to load and save the options document, resolved from Xm8State
        /// each time it is read.
        /// </summary>
        private IUserData UserData => Xm8State.CoreTables.UserData;

        #endregion

        #region Internal Properties

        /// <summary>
        /// The project defaults being edited. InitializeDocs sets this to the document held in
        /// Xm8State.ProjDefaults.
        /// </summary>
        internal ProjDefaultsDoc CurrProjDefs { get; set; }

        /// <summary>
        /// Baseline for the project-default change flags. It is built from CurrProjDefs with the
        /// ProjDefaultsDoc constructor that takes a document, and rebuilt after each save.
        /// </summary>
        internal ProjDefaultsDoc OrigProjDefs { get; set; }

        /// <summary>
        /// The preferences being edited, deserialized from the global sketch options document. Most
        /// bound setters write here.
        /// </summary>
        internal UserPreferences CurrUserPrefs { get; set; }

        /// <summary>
        /// Baseline for the user-preference change flags. It is deserialized from the same list as
        /// CurrUserPrefs and reloaded from the global sketch options after a successful save.
        /// </summary>
        internal UserPreferences OrigUserPrefs { get; set; }

        /// <summary>
        /// The options document being edited. It starts as a default document and is replaced when
        /// the user-data load calls back.
        /// </summary>
        internal UserOptionsDoc CurrUserOpts { get; set; }

        /// <summary>
        /// Baseline for the user-option change flags. It is replaced by a copy of CurrUserOpts only
        /// when the database callback reports a successful save.
        /// </summary>
        internal UserOptionsDoc OrigUserOpts { get; set; }

        /// <summary>
        /// The unit that is used in the dimension spinners
        /// </summary>
        internal SketchDimensionUnit SpinnerUnit { get; private set; }

        /// <summary>
        /// The increment to use in the dimension spinners
        /// </summary>
        internal double SpinnerIncrement { get; private set; }

        /// <summary>
        /// The large increment to use in the dimension spinners (ie: for Page Up Page Down keys)
        /// </summary>
        internal double SpinnerLargeIncrement { get; private set; }

        #region Sketch Display Grid

        /// <summary>
        /// DisplayGrid and ShowGrid both read and write CurrUserPrefs.Grid but set different change
        /// flags. Changing either one therefore changes what the other returns.
        /// </summary>
        public bool DisplayGrid
        {
            get
            {
                return CurrUserPrefs.Grid;
            }
            set
            {
                CurrUserPrefs.Grid = value;

                // The comparison is against the original value, not the previous one, so toggling
                // back to the loaded setting clears the flag.
                ChangeFlags.UserPrefs.DisplayGridChanged = OrigUserPrefs.Grid != value;
            }
        }

        internal double DisplayGridSize
        {
            get
            {
                return CurrUserPrefs.GridSize;
            }
            set
            {
                CurrUserPrefs.GridSize = value;

                // Grid sizes are doubles, so SysMath.AreEqual is used instead of != to keep small
                // rounding differences from marking the setting as changed.
                ChangeFlags.UserPrefs.DisplayGridSizeChanged = !SysMath.AreEqual(OrigUserPrefs.GridSize, value);
            }
        }


        #endregion

        /// <summary>
        /// Localized handle size names in small, medium, large order, filled in InitializeData.
        /// SelectedHandleSize returns one of these same strings, so the list selection matches.
        /// </summary>
        internal List<string> HandleSizes { get; private set; }

        /// <summary>
        /// All six grid-size bounds are set in InitializeBounds. Display grid, merge snap and snap
        /// grid all share the same DimDefs grid limits.
        /// </summary>
        internal double MaxDisplayGridSize { get; private set; }

        internal double MinDisplayGridSize { get; private set; }

        internal double MaxMergeSnapSize { get; private set; }

        internal double MinMergeSnapSize { get; private set; }

        internal double MaxSnapGridSize { get; private set; }

        internal double MinSnapGridSize { get; private set; }

        internal bool MergeSnap
        {
            get
            {
                return CurrUserPrefs.MergeSnap;
            }
            set
            {
                CurrUserPrefs.MergeSnap = value;

                ChangeFlags.UserPrefs.MergeSnapChanged = OrigUserPrefs.MergeSnap != value;
            }
        }

        internal double MergeSnapSize
        {
            get
            {
                return CurrUserPrefs.MergeSnapDist;
            }
            set
            {
                CurrUserPrefs.MergeSnapDist = value;

                ChangeFlags.UserPrefs.MergeSnapSizeChanged = !SysMath.AreEqual(OrigUserPrefs.MergeSnapDist, value);
            }
        }

        /// <summary>
        /// Localized rotate mode names in a fixed order. SelectedRotateMode stores the list index
        /// as an int.
        /// </summary>
        internal ObservableCollection<string> RotateModes { get; private set; }

        /// <summary>
        /// Maps the stored integer handle size to one of three localized names. For example, 10 is
        /// above 8 and below 18, so it reads as medium, while 5 reads as small and 20 as large.
        /// </summary>
        public string SelectedHandleSize
        {
            get
            {
                if (CurrUserPrefs.EditHandleSize <= SmallInt)
                {
                    return GetHandleSizeString(SmallText);
                }
                else if (CurrUserPrefs.EditHandleSize >= LargeInt)
                {
                    return GetHandleSizeString(LargeText);
                }
                else
                {
                    return GetHandleSizeString(MediumText);
                }
            }
            // Converts the chosen localized name back to 8, 12 or 18 by comparing it with the same
            // resource strings. Any value that matches neither small nor large, including null,
            // becomes medium.
            internal set
            {
                int newHandleSmize;

                if (GetHandleSizeString(SmallText).Equals(value))
                {
                    newHandleSmize = SmallInt;
                }
                else if (GetHandleSizeString(LargeText).Equals(value))
                {
                    newHandleSmize = LargeInt;
                }
                else
                {
                    newHandleSmize = MediumInt;
                }

                CurrUserPrefs.EditHandleSize = newHandleSmize;

                ChangeFlags.UserPrefs.EditHandleSizeChanged = OrigUserPrefs.EditHandleSize != newHandleSmize;
            }
        }

        /// <summary>
        /// Translates a key constant into its resource string for the current language. A key that
        /// matches none of the three cases is returned unchanged.
        /// </summary>
        internal string GetHandleSizeString(string englishString)
        {
            switch (englishString)
            {
                case SmallText:
                    return RS.DIMENSION_SMALL;
                case MediumText:
                    return RS.MEDIUM;
                case LargeText:
                    return RS.DIMENSION_LARGE;
                default:
                    return englishString;
            }
        }

        /// <summary>
        /// The value is an index into RotateModes and is stored without a range check.
        /// </summary>
        internal int SelectedRotateMode
        {
            get
            {
                return CurrUserPrefs.RotateMode;
            }
            set
            {
                CurrUserPrefs.RotateMode = value;

                ChangeFlags.UserPrefs.SelectedRotateModeChanged = OrigUserPrefs.RotateMode != value;
            }
        }

        internal bool ShowScrollbar
        {
            get
            {
                return CurrUserOpts.ShowSketchScrollbar;
            }
            set
            {

                ChangeFlags.UserOpts.ShowScrollbarChanged = CurrUserOpts.ShowSketchScrollbar != value;

                CurrUserOpts.ShowSketchScrollbar = value;
            }
        }

        internal bool SnapGrid
        {
            get
            {
                return CurrUserPrefs.SnapGrid;
            }
            set
            {
                CurrUserPrefs.SnapGrid = value;

                ChangeFlags.UserPrefs.SnapGridChanged = OrigUserPrefs.SnapGrid != value;
            }
        }

        internal double SnapGridSize
        {
            get
            {
                return CurrUserPrefs.SnapGridSize;
            }
            set
            {
                CurrUserPrefs.SnapGridSize = value;

                ChangeFlags.UserPrefs.SnapGridSizeChanged = !SysMath.AreEqual(OrigUserPrefs.SnapGridSize, value);
            }
        }

        internal bool EnableDistoSketchIntegration
        {
            get
            {
                return CurrUserPrefs.DistoIntegration;
            }
            set
            {
                CurrUserPrefs.DistoIntegration = value;
                
                ChangeFlags.UserPrefs.EnableDistoIntegrationChanged = OrigUserPrefs.DistoIntegration != value;
            }
        }


        #endregion

        /// <summary>
        /// Set in InitializeData. Geocode options are visible only when the geocode feature is
        /// available and contents-online mode is off.
        /// </summary>
        internal bool IsGeocodeVisible { get; private set; }

        /// <summary>
        /// Help options are hidden whenever contents-online mode is on.
        /// </summary>
        internal bool IsHelpVisible { get; private set; }

        /// <summary>
        /// When the project defaults record that the aerial help flag was set explicitly, the
        /// stored value is returned as it is. Otherwise the global version always reads false, even
        /// if the stored value is true.
        /// </summary>
        internal bool ShowAerialSketchHelp
        {
            get
            {
                if (Xm8State.ProjDefaults.IsShowAerialSketchHelpSetValue)
                {
                    return CurrProjDefs.ShowAerialSketchHelp;

                }
                else
                {
                    return !Xm8State.IsGlobalVersion && CurrProjDefs.ShowAerialSketchHelp;
                }
            }
            set
            {
                CurrProjDefs.ShowAerialSketchHelp = value;

                ChangeFlags.ProjDefs.ShowAerialSketchHelpChanged = OrigProjDefs.ShowAerialSketchHelp != value;
            }
        }

        public bool UseGeoCodeDownloadAerialImages
        {
            get
            {
                return CurrProjDefs.UseGeoCodeDownloadAerialImages;
            }
            set
            {
                CurrProjDefs.UseGeoCodeDownloadAerialImages = value;

                ChangeFlags.ProjDefs.GeoCodeDownloadAerialImagesChanged = OrigProjDefs.UseGeoCodeDownloadAerialImages != value;
            }
        }


        internal bool AddExtLevel
        {
            get
            {
                return CurrUserPrefs.AddExtLevel;
            }
            set
            {
                CurrUserPrefs.AddExtLevel = value;

                ChangeFlags.UserPrefs.AddExtLevelChanged = OrigUserPrefs.AddExtLevel != value;
            }
        }

        internal bool RoofIntersect
        {
            get
            {
                return CurrUserPrefs.RoofIntersectLevels;
            }
            set
            {
                CurrUserPrefs.RoofIntersectLevels = value;

                ChangeFlags.UserPrefs.RoofIntersectChanged = OrigUserPrefs.RoofIntersectLevels != value;
            }
        }

        /// <summary>
        /// When the stored elevation equals INVALID_LEVEL_ELEV, the getter returns the default
        /// floor elevation for the current measuring system instead of the sentinel.
        /// </summary>
        internal double ElevationLevel
        {
            get
            {
                // Return the default if the stored value is the INVALID Value. 
                if (SysMath.DoubleEQ(CurrUserPrefs.LevelElevation, INVALID_LEVEL_ELEV))
                {
                    return DimDefs.GetDimDef(UseMetric).DefaultFloorElevation;
                }
                else
                {
                    return CurrUserPrefs.LevelElevation;
                }
            }
            // The value is stored as given, including the default the getter displayed. If the
            // original was the sentinel and the default is written back, the flag becomes true
            // because the two values differ.
            set
            {
                CurrUserPrefs.LevelElevation = value;

                ChangeFlags.UserPrefs.LevelElevationChanged = !SysMath.AreEqual(OrigUserPrefs.LevelElevation, value);
            }
        }

        /// <summary>
        /// Elevation bounds come from DimDefs for the current measuring system and are set once, in
        /// InitializeBounds.
        /// </summary>
        internal double MaxLevelElevation { get; private set; }

        internal double MinLevelElevation { get; private set; }


        internal bool DisplayValidation
        {
            get
            {
                return CurrUserPrefs.DisplayValidation;
            }
            set
            {
                CurrUserPrefs.DisplayValidation = value;

                ChangeFlags.UserPrefs.DisplayValidationChanged = OrigUserPrefs.DisplayValidation != value;
            }
        }

        internal bool ShowAllMeasurements
        {
            get
            {
                return CurrUserPrefs.ShowAllMeasurements;
            }
            set

            {
                CurrUserPrefs.ShowAllMeasurements = value;

                ChangeFlags.UserPrefs.ShowAllMeasurementsChanged = OrigUserPrefs.ShowAllMeasurements != value;
            }
        }

        internal bool ShowAnnotations
        {
            get
            {
                return CurrUserPrefs.ShowAnnotations;
            }
            set
            {
                CurrUserPrefs.ShowAnnotations = value;

                ChangeFlags.UserPrefs.ShowAnnotationsChanged = OrigUserPrefs.ShowAnnotations != value;
            }
        }

        internal bool ShowBearingWall
        {
            get
            {
                return CurrUserPrefs.ShowBearingWall;
            }
            set
            {
                CurrUserPrefs.ShowBearingWall = value;

                ChangeFlags.UserPrefs.ShowBearingWallChanged = OrigUserPrefs.ShowBearingWall != value;
            }
        }

        internal bool ShowCeilingSurfaces
        {
            get
            {
                return CurrUserPrefs.CeilingSurfaces;
            }
            set
            {
                CurrUserPrefs.CeilingSurfaces = value;

                ChangeFlags.UserPrefs.ShowCeilingSurfacesChanged = OrigUserPrefs.CeilingSurfaces != value;
            }
        }

        internal bool ShowFloorCoverings
        {
            get
            {
                return CurrUserPrefs.Flooring;
            }
            set
            {
                CurrUserPrefs.Flooring = value;

                ChangeFlags.UserPrefs.ShowFloorCoveringChanged = OrigUserPrefs.Flooring != value;
            }
        }
        internal bool ShowFootings
        {
            get
            {
                return CurrUserPrefs.Footings;
            }
            set
            {
                CurrUserPrefs.Footings = value;

                ChangeFlags.UserPrefs.ShowFootingsChanged = OrigUserPrefs.Footings != value;
            }
        }

        internal bool ShowFraming
        {
            get
            {
                return CurrUserPrefs.Framing;
            }
            set
            {
                CurrUserPrefs.Framing = value;

                ChangeFlags.UserPrefs.ShowFramingChanged = OrigUserPrefs.Framing != value;
            }
        }

        public bool ShowGrid
        {
            get
            {
                return CurrUserPrefs.Grid;
            }
            set
            {
                CurrUserPrefs.Grid = value;

                ChangeFlags.UserPrefs.ShowGridChanged = OrigUserPrefs.Grid != value;
            }
        }

        internal bool ShowGrid3D
        {
            get
            {
                return CurrUserPrefs.ShowGrid3D;
            }
            set
            {
                CurrUserPrefs.ShowGrid3D = value;

                ChangeFlags.UserPrefs.ShowGrid3DChanged = OrigUserPrefs.ShowGrid3D != value;
            }
        }

        internal bool ShowLabels
        {
            get
            {
                return CurrUserPrefs.Labels;
            }
            set
            {
                CurrUserPrefs.Labels = value;

                ChangeFlags.UserPrefs.ShowLabelsChanged = OrigUserPrefs.Labels != value;
            }
        }

        internal bool ShowLegend
        {
            get
            {
                return CurrUserPrefs.Legend;
            }
            set
            {
                CurrUserPrefs.Legend = value;

                ChangeFlags.UserPrefs.ShowLegendChanged = OrigUserPrefs.Legend != value;
            }
        }

        internal bool ShowRoofAnnotation
        {
            get
            {
                return CurrUserPrefs.RoofAnnotation;
            }
            set
            {
                CurrUserPrefs.RoofAnnotation = value;

                ChangeFlags.UserPrefs.ShowRoofAnnotationChanged = OrigUserPrefs.RoofAnnotation != value;
            }
        }

        internal bool ShowRoofLocks
        {
            get
            {
                return CurrUserPrefs.ShowRoofLocks;
            }
            set
            {
                CurrUserPrefs.ShowRoofLocks = value;

                ChangeFlags.UserPrefs.ShowRoofLocksChanged = OrigUserPrefs.ShowRoofLocks != value;
            }
        }

        internal bool ShowTipBox
        {
            get
            {
                return CurrUserPrefs.ShowTipBox;
            }
            set
            {
                CurrUserPrefs.ShowTipBox = value;

                ChangeFlags.UserPrefs.ShowTipboxChanged = OrigUserPrefs.ShowTipBox != value;
            }
        }

        internal bool ShowUnderlay
        {
            get
            {
                return CurrUserPrefs.Underlay;
            }
            set
            {
                CurrUserPrefs.Underlay = value;

                ChangeFlags.UserPrefs.ShowUnderlayChanged = OrigUserPrefs.Underlay != value;
            }
        }

        /// <summary>
        /// A null write is ignored, leaving the stored size and its change flag untouched. Any
        /// non-null value is stored without checking it against MinBaseFont or MaxBaseFont.
        /// </summary>
        internal int? BaseFontSize
        {
            get
            {
                return CurrUserPrefs.BaseFontSize;
            }
            set
            {
                if (value == null) { return; }

                CurrUserPrefs.BaseFontSize = value.Value;
                ChangeFlags.UserPrefs.BaseFontSizeChanged = OrigUserPrefs.BaseFontSize != value.Value;
            }
        }

        /// <summary>
        /// Localized names for view detail options 0 to 3 in enum order, so the index selected in
        /// the list is the enum value that SelectedDetailLevel stores.
        /// </summary>
        internal ObservableCollection<string> DetailLevels { get; private set; }

        /// <summary>
        /// Localized names for subroom label options 0 to 2 in enum order, indexed the same way by
        /// SelectedLabel.
        /// </summary>
        internal ObservableCollection<string> Labels { get; private set; }

        /// <summary>
        /// Font bounds are fixed in InitializeBounds at 6 to 48 for both the base and the
        /// measurement font.
        /// </summary>
        internal int MaxBaseFont { get; private set; }

        internal int MinBaseFont { get; private set; }

        internal int MaxMeasurementFont { get; private set; }

        internal int MinMeasurementFont { get; private set; }

        /// <summary>
        /// Handled like BaseFontSize: a null write is ignored, and any other value is stored and
        /// flagged against the original.
        /// </summary>
        internal int? MeasurementFontSize
        {
            get
            {
                return CurrUserPrefs.MsrFontSize;
            }
            set
            {
                if (value == null) { return; }

                CurrUserPrefs.MsrFontSize = value.Value;
                ChangeFlags.UserPrefs.MeasurementFontSizeChanged = OrigUserPrefs.MsrFontSize != value.Value;
            }
        }

        /// <summary>
        /// Rounding choices for the current measuring system. The two rounding selectors store the
        /// chosen option's Value in the preferences, not its index.
        /// </summary>
        internal ObservableCollection<RoundingOpt> RoundingOptions { get; set; }

        /// <summary>
        /// Casts between the list index and ViewDetailOption. This relies on DetailLevels having
        /// been built in enum order.
        /// </summary>
        internal int SelectedDetailLevel
        {
            get
            {
                return (int) CurrUserPrefs.ViewDetail;
            }
            set
            {
                CurrUserPrefs.ViewDetail = (ViewDetailOption)value;

                ChangeFlags.UserPrefs.ViewDetailChanged = (int)OrigUserPrefs.ViewDetail != value;
            }
        }

        internal int SelectedLabel
        {
            get
            {
                return (int)CurrUserPrefs.SubroomLabels;
            }
            set
            {
                CurrUserPrefs.SubroomLabels = (SubroomLabelOption)value;

                ChangeFlags.UserPrefs.SubroomLabelOptionChanged = (int)OrigUserPrefs.SubroomLabels != value;
            }
        }

        /// <summary>
        /// Finds the index of the option whose Value matches the stored rounding within SysMath
        /// tolerance. If nothing matches, FirstOrDefault yields 0, so the first option appears
        /// selected.
        /// </summary>
        internal int SelectedMeasurementRounding
        {
            get
            {
                return RoundingOptions
                            .Where(option => SysMath.AreEqual(option.Value, CurrUserPrefs.MsrRounding))
                            .Select(option => RoundingOptions.IndexOf(option))
                            .FirstOrDefault();
            }
            set
            {
                // Indexes outside the list, such as -1, are ignored, and the preference and flag
                // stay unchanged.
                if (value > -1 && value < RoundingOptions.Count)
                {
                    RoundingOpt newOption = RoundingOptions[value];
                    CurrUserPrefs.MsrRounding = newOption.Value;

                    ChangeFlags.UserPrefs.MeasurementRoundingChanged = !SysMath.AreEqual(OrigUserPrefs.MsrRounding, newOption.Value);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup, the same fallback to 0 and the same bounds check as
        /// SelectedMeasurementRounding, applied to the roof rounding value.
        /// </summary>
        internal int SelectedRoofRounding
        {
            get
            {
                return RoundingOptions
                            .Where(option => SysMath.AreEqual(option.Value, CurrUserPrefs.RoofMsrRounding))
                            .Select(option => RoundingOptions.IndexOf(option))
                            .FirstOrDefault();
            }
            set
            {
                if (value > -1 && value < RoundingOptions.Count)
                {
                    RoundingOpt newOption = RoundingOptions[value];
                    CurrUserPrefs.RoofMsrRounding = newOption.Value;

                    ChangeFlags.UserPrefs.RoofMeasurementRoundingChanged = !SysMath.AreEqual(OrigUserPrefs.RoofMsrRounding, newOption.Value);
                }
            }
        }

        /// <summary>
        /// Font sizes offered as suggestions. As a set, it holds each size only once.
        /// </summary>
        internal HashSet<int> SuggestedFontSizes { get; private set; }

        #region Constructor
        /// <summary>
        /// InitializeDocs must run first, because InitializeData reads CurrUserPrefs to build the
        /// detail, label and rounding lists. InitializeBounds depends only on UseMetric.
        /// </summary>
        public ViewEditModel(MenuItem menuItem) : base(menuItem)
        {
            InitializeDocs();
            InitializeBounds();
            InitializeData();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Every limit except the font limits comes from a single DimDefs lookup for the current
        /// measuring system.
        /// </summary>
        private void InitializeBounds()
        {
            DimDefs dimDef = DimDefs.GetDimDef(UseMetric);

            MinLevelElevation = dimDef.MinFloorElevation;
            MaxLevelElevation = dimDef.MaxFloorElevation;
            MaxBaseFont = MaxMeasurementFont = 48;
            MinBaseFont = MinMeasurementFont = 6;
            MaxDisplayGridSize = dimDef.MaxGridSize;
            MinDisplayGridSize = dimDef.MinGridSize;
            MaxMergeSnapSize =  dimDef.MaxGridSize;
            MinMergeSnapSize = dimDef.MinGridSize;
            MaxSnapGridSize = dimDef.MaxGridSize;
            MinSnapGridSize = dimDef.MinGridSize;
        }


        /// <summary>
        /// Builds every display list and spinner setting from the current preferences and state.
        /// Refresh calls this again after reloading the documents, and each call creates new
        /// collections rather than adding to the old ones.
        /// </summary>
        private void InitializeData()
        {
            HandleSizes = new List<string>
            {
                GetHandleSizeString(SmallText),
                GetHandleSizeString(MediumText),
                GetHandleSizeString(LargeText)
            };

            RotateModes = new ObservableCollection<string>
            {
                RC.GetStr("ROTATE_22_5"),
                RC.GetStr("ROTATE_45"),
                RC.GetStr("ROTATE_90"),
                RC.GetStr("ROTATE_FREE")
            };

            // The spinner unit and both increments switch together on UseMetric: centimeters with
            // 50 and 5000, or inches with 127 and 1524.
            SpinnerUnit = UseMetric
                                ? SketchDimensionUnit.Centimeters 
                                : SketchDimensionUnit.Inch;


            SpinnerIncrement= UseMetric ? 50d : 127d;

            SpinnerLargeIncrement = UseMetric ? 5000d : 1524d;

            IsGeocodeVisible = Xm8State.IsAvailable(AvailableEnum.HC_GEOCODE) && !Xm8State.IsXactContentsOnline;

            IsHelpVisible = !Xm8State.IsXactContentsOnline;

            DetailLevels = new ObservableCollection<string>();
            // Casts 0 to 3 to ViewDetailOption, so each entry's position in the list equals its
            // enum value.
            for (var i = 0; i < 4; ++i)
            {
                DetailLevels.Add(CurrUserPrefs.GetOptionTxt((ViewDetailOption)i));
            }

            Labels = new ObservableCollection<string>();
            for (var i = 0; i < 3; ++i)
            {
                Labels.Add(CurrUserPrefs.GetOptionTxt((SubroomLabelOption)i));
            }

            RoundingOptions = new ObservableCollection<RoundingOpt>(CurrUserPrefs.GetMeasurementRoundingOpts(UseMetric, false));

            SuggestedFontSizes = new HashSet<int> { 6, 8, 12, 16, 24 };
        }

        /// <summary>
        /// Loads both copies of each document. The user preferences are deserialized into two
        /// separate objects from one serialized list of the global sketch options.
        /// </summary>
        private void InitializeDocs()
        {
            OrigUserPrefs = new UserPreferences();
            CurrUserPrefs = new UserPreferences();

            var sketchOptions = Xm8State.SketchOptionsDoc.SerializeToList();

            OrigUserPrefs.Deserialize(sketchOptions);
            CurrUserPrefs.Deserialize(sketchOptions);

            CurrUserOpts = new UserOptionsDoc();
            OrigUserOpts = new UserOptionsDoc();

            // CurrUserOpts holds a default document until this callback runs and replaces it with
            // the loaded one.
            GetUserOptionsDocAsync(userOptionsDoc =>
            {
                CurrUserOpts = userOptionsDoc;
            });


            // Edits go into the document held in Xm8State.ProjDefaults, and OrigProjDefs is
            // constructed from it to serve as the comparison baseline.
            CurrProjDefs = Xm8State.ProjDefaults;
            OrigProjDefs = new ProjDefaultsDoc(CurrProjDefs);
        }

        /// <summary>
        /// Loads the current user's options document and passes it to onComplete through
        /// SysAction.RunAction. If the load reports failure or returns no bytes, the default
        /// document created first is passed instead.
        /// </summary>
        private void GetUserOptionsDocAsync(Action<UserOptionsDoc> onComplete)
        {
            // The user data table here is keyed by user code and type (it has no key objects); the record is the
            // options document's bytes.
            UserData.GetAsync(Xm8State.UserCode, UserDataType.SmartSketchOptions, (bool result, byte[] bytes) =>
            {
                var userOptions = new UserOptionsDoc();

                // If loading fails part way, the result is discarded so the callback always receives a complete
                // document, falling back to defaults.
                if (result && bytes != null && !userOptions.Load(bytes, null))
                {
                    userOptions = new UserOptionsDoc();
                }

                SysAction.RunAction(onComplete, userOptions);
            });
        }

        /// <summary>
        /// Saves user preferences, user options and project defaults in that order, and each method
        /// returns early when its group has no changes. ResetFlags then clears all flags once the
        /// three calls return, and the user-options callback resets its own flags again if it
        /// reports success.
        /// </summary>
        protected override void PerformSave()
        {
            SaveUserPrefs();
            SaveUserOpts();
            SaveProjDefs();

            ChangeFlags.ResetFlags();
        }

        /// <summary>
        /// Reloads the documents and rebuilds the lists from them, so the current user preferences
        /// are rebuilt from the global sketch options. The bounds keep the values computed in the
        /// constructor.
        /// </summary>
        public override void Refresh()
        {
            InitializeDocs();
            InitializeData();
        }

        /// <summary>
        /// Publishes the edited project defaults to Xm8State, then builds a new baseline so later
        /// flags compare against the saved state.
        /// </summary>
        private void SaveProjDefs()
        {
            if (!ChangeFlags.ProjDefsChanged)
                return;

            Xm8State.ProjDefaults = CurrProjDefs;

            OrigProjDefs = new ProjDefaultsDoc(CurrProjDefs);
        }

        private void SaveUserOpts()
        {
            if (!ChangeFlags.UserOptsChanged)
                return;

            // XactDoc.Save turns the document into bytes. If it fails or yields null, nothing is
            // sent to the database and OrigUserOpts keeps its old value.
            UserOptionsDoc doc = CurrUserOpts;

            var userData = UserData;

            // Saving to the database, keyed by user code and type; original options are replaced only after the
            // database reports success.
            if (Core.Sys.XactDoc.Save(doc, out byte[] objectData) && objectData != null)
            {
                userData.AddOrUpdateAsync(null, Xm8State.UserCode, UserDataType.SmartSketchOptions, objectData, (bool saved) =>
                {
                    if (saved)
                    {
                        ChangeFlags.UserOpts.ResetFlags();
                        OrigUserOpts = new UserOptionsDoc(CurrUserOpts);
                    }
                });
            }
        }

        /// <summary>
        /// Copies the edited preferences into the global sketch options document by serializing
        /// them to a list and deserializing that list, then asks Xm8State to persist it.
        /// </summary>
        private void SaveUserPrefs()
        {
            if (!ChangeFlags.UserPrefsChanged)
                return;

            Xm8State.SketchOptionsDoc.Deserialize(CurrUserPrefs.SerializeToList());

            string errMessage;

            // The user-preference flags are cleared and the baseline reloaded only on success. On
            // failure, the global sketch options document still holds the edited values.
            if (Xm8State.SavbrimeRelOptionsDoc(out errMessage))
            {
                ChangeFlags.UserPrefs.ResetFlags();

                // The baseline is reloaded from the global document rather than copied from
                // CurrUserPrefs, so it matches what that document holds after the save.
                OrigUserPrefs.Deserialize(Xm8State.SketchOptionsDoc.SerializeToList());
            }
        }
        #endregion
    }
}
