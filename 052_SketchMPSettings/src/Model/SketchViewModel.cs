/*
 * Exposes the sketch display preferences to a settings view as bindable properties that read and
 * write straight through to a UserPreferences object. Each property setter records in a shared
 * change-flags object which settings actually moved. Setters raise a flag only when a flags object
 * exists and the new value differs from the stored one. LoadSkData pulls values from a Preferences
 * object into these properties. SaveSkData copies them back and reports whether anything differed.
 * The constructor must run SetLists before either, because the rounding indexes depend on the
 * RoundingOptions list it builds.
 */
using System.Collections.ObjectModel;
using static Core.Data.PreferenceChanges;
using Core.Sys;
using Sketch.Interface;


namespace Sketch.MP.Settings.Model
{
    public class SketchViewModel : SketchOptionsCtrlModel
    {
        /// <summary>
        /// Backing store for every preference property below; no value is cached in this class, so
        /// the getters always reflect the object's current state.
        /// </summary>
        private UserPreferences _userPreferences;

        #region Constructors

        /// <summary>
        /// Order matters: the preferences and UseMetric must be assigned before SetLists, which
        /// reads both to build the option lists. changeFlags may be null, in which case every
        /// setter skips change tracking.
        /// </summary>
        public SketchViewModel(UserPreferences userPreferences, SketchGeneralViewChangeFlags changeFlags, bool isMetric)
        {
            _userPreferences = userPreferences;
            ChangeFlags = changeFlags;
            UseMetric = isMetric;
            SetLists();
            SetBounds();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the display lists so that each list position equals the underlying enum's integer
        /// value. The selected-index properties rely on this and convert between index and enum
        /// with a plain cast.
        /// </summary>
        private void SetLists()
        {
            // Detail levels
            DetailLevels = new ObservableCollection<string>();
            // Casts 0 through 3 to ViewDetailOption, giving four entries; position 2 in
            // DetailLevels is the text for (ViewDetailOption)2.
            for (var i = 0; i < 4; i++ )
            {
                var option = (ViewDetailOption) i;
                DetailLevels.Add(_userPreferences.GetOptionTxt(option));
            }

            // Subroom Labels
            Labels = new ObservableCollection<string>();
            // Same pattern with three SubroomLabelOption values, 0 through 2.
            for (var i = 0; i < 3; i++)
            {
                var option = (SubroomLabelOption)i;
                Labels.Add(_userPreferences.GetOptionTxt(option));
            }

            var metric = UseMetric;
            // The rounding choices depend on the metric setting captured at construction, so the
            // list is not rebuilt if UseMetric changes later.
            RoundingOptions = new ObservableCollection<RoundingOpt>(_userPreferences.GetMeasurementRoundingOpts(metric, false));
        }

        /// <summary>
        /// These limits are only published for the view to use; the font size setters below store
        /// whatever value they receive without clamping to 6..48.
        /// </summary>
        private void SetBounds()
        {
            MaxBaseFont = 48;
            MaxMeasurementFont = 48;

            MinBaseFont = 6;
            MinMeasurementFont = 6;
        }

        /// <summary>
        /// Copies every view value into prefs and returns true if at least one differed. Each pair
        /// goes to Changed with isChanged by ref, and the assignment runs only when Changed returns
        /// true. ShowRoofLocks is not among the copied values.
        /// </summary>
        public bool SaveSkData([NotNull] Preferences prefs)
        {
            // Direct cast: prefs must actually be a UserPreferences, otherwise the cast throws
            // InvalidCastException.
            var prefsData = (UserPreferences) prefs;
            var isChanged = false;

            if (Changed(prefsData.ShowAllMeasurements, ShowAllMeasurements, ref isChanged))
                prefsData.ShowAllMeasurements = ShowAllMeasurements;

            if (Changed(prefsData.CeilingSurfaces, ShowCeilingSurfaces, ref isChanged))
                prefsData.CeilingSurfaces = ShowCeilingSurfaces;

            if (Changed(prefsData.Underlay, ShowUnderlay, ref isChanged))
                prefsData.Underlay = ShowUnderlay;

            // Enums are compared as ints, matching the index-based selection properties; for
            // example, SelectedDetailLevel 3 is written back as (ViewDetailOption)3.
            if (Changed((int)prefsData.ViewDetail, SelectedDetailLevel, ref isChanged))
                prefsData.ViewDetail = (ViewDetailOption) SelectedDetailLevel;

            if (Changed((int)prefsData.SubroomLabels, SelectedLabel, ref isChanged))
                prefsData.SubroomLabels = (SubroomLabelOption) SelectedLabel;

            if (Changed(prefsData.BaseFontSize, BaseFontSize, ref isChanged))
                prefsData.BaseFontSize = BaseFontSize;

            if (Changed(prefsData.MsrFontSize, MeasurementFontSize, ref isChanged))
                prefsData.MsrFontSize = MeasurementFontSize;

            // The selected index is turned back into its option's Value. If no option matches the
            // stored rounding, the getter yields 0, so the first option's value is saved. An empty
            // RoundingOptions list would make this indexer throw.
            if (Changed(prefsData.MsrRounding, RoundingOptions[SelectedMeasurementRounding].Value, ref isChanged))
                prefsData.MsrRounding = RoundingOptions[SelectedMeasurementRounding].Value;

            if (Changed(prefsData.RoofMsrRounding, RoundingOptions[SelectedRoofRounding].Value, ref isChanged))
                prefsData.RoofMsrRounding = RoundingOptions[SelectedRoofRounding].Value;

            if (Changed(prefsData.RoofAnnotation, ShowRoofAnnotation, ref isChanged))
                prefsData.RoofAnnotation = ShowRoofAnnotation;

            if (Changed(prefsData.Labels, ShowLabels, ref isChanged))
                prefsData.Labels = ShowLabels;

            if (Changed(prefsData.Footings, ShowFootings, ref isChanged))
                prefsData.Footings = ShowFootings;

            if (Changed(prefsData.Framing, ShowFraming, ref isChanged))
                prefsData.Framing = ShowFraming;

            if (Changed(prefsData.Flooring, ShowFloorCoverings, ref isChanged))
                prefsData.Flooring = ShowFloorCoverings;

            if (Changed(prefsData.Legend, ShowLegend, ref isChanged))
                prefsData.Legend = ShowLegend;

            if (Changed(prefsData.ShowBearingWall, ShowBearingWall, ref isChanged))
                prefsData.ShowBearingWall = ShowBearingWall;

            if (Changed(prefsData.ShowAnnotations, ShowAnnotations, ref isChanged))
                prefsData.ShowAnnotations = ShowAnnotations;

            // Grid is read and written through the DocumentPreferences type, the same way the
            // ShowGrid property reaches it.
            if (Changed(((DocumentPreferences)prefsData).Grid, ShowGrid, ref isChanged))
                ((DocumentPreferences)prefsData).Grid = ShowGrid;

            if (Changed(prefsData.ShowTipBox, ShowTipBox, ref isChanged))
                prefsData.ShowTipBox = ShowTipBox;

            return isChanged;
        }

        /// <summary>
        /// Copies values from prefs into the view properties through their setters. As a result,
        /// ChangeFlags gets flagged for any value that differs from what _userPreferences held
        /// before loading. It uses the same direct cast as SaveSkData and has the same requirement
        /// on the runtime type.
        /// </summary>
        public void LoadSkData([NotNull] Preferences prefs)
        {
            var prefsData = (UserPreferences) prefs;

            ShowAllMeasurements = prefsData.ShowAllMeasurements;
            ShowCeilingSurfaces = prefsData.CeilingSurfaces;
            ShowUnderlay = prefsData.Underlay;
            // Enum values become list indexes by cast; this assumes the stored value is one of
            // those SetLists listed.
            SelectedDetailLevel = (int)prefsData.ViewDetail;

            SelectedLabel = (int)prefsData.SubroomLabels;

            BaseFontSize = prefsData.BaseFontSize;
            MeasurementFontSize = prefsData.MsrFontSize;

            // Finds the list position of the stored rounding values by Equals. For example, with
            // option values [a, b, c] and MsrRounding equal to b, SelectedMeasurementRounding is
            // set to 1. If nothing matches, the selection is left as it was; if several options
            // match, the last one wins.
            for (var i = 0; i < RoundingOptions.Count; i++)
            {
                RoundingOpt opt = RoundingOptions[i];
                if (opt.Value.Equals(prefsData.MsrRounding))
                    SelectedMeasurementRounding = i;

                if (opt.Value.Equals(prefsData.RoofMsrRounding))
                    SelectedRoofRounding = i;
            }

            ShowRoofAnnotation = prefsData.RoofAnnotation;
            ShowLabels = prefsData.Labels;
            ShowFootings = prefsData.Footings;
            ShowFraming = prefsData.Framing;
            ShowFloorCoverings = prefsData.Flooring;
            ShowLegend = prefsData.Legend;
            ShowRoofLocks = prefsData.ShowRoofLocks;
            ShowBearingWall = prefsData.ShowBearingWall;
            ShowAnnotations = prefsData.ShowAnnotations;
            ShowGrid = ((DocumentPreferences)prefsData).Grid;
            ShowTipBox = prefsData.ShowTipBox;
        }

        #endregion
        #region Proccessing

        /// <summary>
        /// Shared with the caller that passed it in; a null value switches off all change tracking
        /// in the setters.
        /// </summary>
        public SketchGeneralViewChangeFlags ChangeFlags { get; private set; }

        public bool ShowAllMeasurements
        {
            get { return _userPreferences.ShowAllMeasurements; }
            set
            {
                // The flag is set only on a real change and is never cleared here. Once set, it
                // stays true even if the value is later toggled back.
                if (ChangeFlags != null && _userPreferences.ShowAllMeasurements != value)
                    ChangeFlags.ShowAllMeasurementsChanged = true;

                _userPreferences.ShowAllMeasurements = value;
            }
        }

        public bool ShowCeilingSurfaces
        {
            get { return _userPreferences.CeilingSurfaces; }
            set
            {
                if(ChangeFlags != null && _userPreferences.CeilingSurfaces != value) 
                    ChangeFlags.ShowCeilingSurfacesChanged = true;

                _userPreferences.CeilingSurfaces = value;
            }
        }

        public bool ShowUnderlay
        {
            get { return _userPreferences.Underlay; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Underlay != value)
                    ChangeFlags.ShowUnderlayChanged = true;

                _userPreferences.Underlay = value;
            }
        }

        public bool ShowRoofAnnotation
        {
            get { return _userPreferences.RoofAnnotation; }
            set
            {
                if (ChangeFlags != null && _userPreferences.RoofAnnotation != value)
                    ChangeFlags.ShowRoofAnnotationChanged = true;

                _userPreferences.RoofAnnotation = value;
            }
        }

        public bool ShowLabels
        {
            get { return _userPreferences.Labels; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Labels != value)
                    ChangeFlags.ShowLabelsChanged = true;

                _userPreferences.Labels = value;
            }
        }

        public bool ShowLegend
        {
            get { return _userPreferences.Legend; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Legend != value)
                    ChangeFlags.ShowLegendChanged = true;

                _userPreferences.Legend = value;
            }
        }

        public bool ShowFraming
        {
            get { return _userPreferences.Framing; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Framing != value)
                    ChangeFlags.ShowFramingChanged = true;

                _userPreferences.Framing = value;
            }
        }

        public bool ShowFloorCoverings
        {
            get { return _userPreferences.Flooring; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Flooring != value)
                    ChangeFlags.ShowFloorCoveringChanged = true;

                _userPreferences.Flooring = value;
            }
        }

        public bool ShowFootings
        {
            get { return _userPreferences.Footings; }
            set
            {
                if (ChangeFlags != null && _userPreferences.Footings != value)
                    ChangeFlags.ShowFootingsChanged = true;

                _userPreferences.Footings = value;
            }
        }

        public bool ShowRoofLocks
        {
            get { return _userPreferences.ShowRoofLocks; }
            set
            {
                if (ChangeFlags != null && _userPreferences.ShowRoofLocks != value)
                    ChangeFlags.ShowRoofLocksChanged = true;

                _userPreferences.ShowRoofLocks = value;
            }
        }

        public bool ShowBearingWall
        {
            get { return _userPreferences.ShowBearingWall; }
            set
            {
                if (ChangeFlags != null && _userPreferences.ShowBearingWall != value)
                    ChangeFlags.ShowBearingWallChanged = true;

                _userPreferences.ShowBearingWall = value;
            }
        }

        public bool ShowAnnotations
        {
            get { return _userPreferences.ShowAnnotations; }
            set
            {
                if (ChangeFlags != null && _userPreferences.ShowAnnotations != value)
                    ChangeFlags.ShowAnnotationsChanged = true;

                _userPreferences.ShowAnnotations = value;
            }
        }

        public bool ShowGrid
        {
            // Reads Grid through the DocumentPreferences type, like SaveSkData and LoadSkData.
            get { return ((DocumentPreferences)_userPreferences).Grid; }
            set
            {
                if (ChangeFlags != null && ((DocumentPreferences)_userPreferences).Grid != value)
                    ChangeFlags.ShowGridChanged = true;

                ((DocumentPreferences)_userPreferences).Grid = value;
            }
        }

        public bool ShowTipBox
        {
            get { return _userPreferences.ShowTipBox; }
            set
            {
                if (ChangeFlags != null && _userPreferences.ShowTipBox != value)
                    ChangeFlags.ShowTipboxChanged = true;

                _userPreferences.ShowTipBox = value;
            }
        }

        public ObservableCollection<string> DetailLevels { get; private set; }
        /// <summary>
        /// The index into DetailLevels and the ViewDetailOption value are the same number, so get
        /// and set are plain casts.
        /// </summary>
        public int SelectedDetailLevel
        {
            get
            {
                return (int) _userPreferences.ViewDetail;
            }
            set
            {
                // Any int is cast to the enum without a range check, so an index outside 0..3 is
                // stored as-is.
                if(ChangeFlags != null && (int) _userPreferences.ViewDetail != value)
                    ChangeFlags.ViewDetailChanged = true;

                _userPreferences.ViewDetail = (ViewDetailOption) value;
            }
        }

        public ObservableCollection<string> Labels { get; private set; }
        public int SelectedLabel
        {
            get
            {
                return (int) _userPreferences.SubroomLabels;
            }
            set
            {
                // Same unchecked cast as SelectedDetailLevel, for the three label options.
                if(ChangeFlags != null && (int) _userPreferences.SubroomLabels != value)
                    ChangeFlags.SubroomLabelOptionChanged = true;

                _userPreferences.SubroomLabels = (SubroomLabelOption) value;
            }
        }

        public int MaxBaseFont { get; private set; }
        public int MinBaseFont { get; private set; }
        public int BaseFontSize
        {
            get
            {
                return _userPreferences.BaseFontSize;
            }
            set
            {
                if (ChangeFlags != null && _userPreferences.BaseFontSize != value)
                    ChangeFlags.BaseFontSizeChanged = true;

                _userPreferences.BaseFontSize = value;
            }
        }


        public int MaxMeasurementFont { get; private set; }
        public int MinMeasurementFont { get; private set; }
        public int MeasurementFontSize
        {
            get
            {
                return _userPreferences.MsrFontSize;
            }
            set
            {
                if (ChangeFlags != null && _userPreferences.MsrFontSize != value)
                    ChangeFlags.MeasurementFontSizeChanged = true;

                _userPreferences.MsrFontSize = value;
            }
        }

        /// <summary>
        /// Filled once by SetLists. The two rounding selections below translate between positions
        /// in this list and the stored rounding values.
        /// </summary>
        public ObservableCollection<RoundingOpt> RoundingOptions { get; set; }
        /// <summary>
        /// The getter returns the position of the first option whose Value equals MsrRounding, or 0
        /// when none match, so a bound selector falls back to the first entry.
        /// </summary>
        public int SelectedMeasurementRounding
        {
            get
            {
                foreach (var item in RoundingOptions)
                {
                    if (item.Value == _userPreferences.MsrRounding)
                        return RoundingOptions.IndexOf(item);
                }
                return 0;
            }
            set
            {
                int count = RoundingOptions.Count;
                // Out-of-range indexes are ignored and leave the preference unchanged. For
                // example, with 5 options, -1 (a cleared selection) and 5 both return early.
                if (value < 0 || value >= count)
                    return;
                RoundingOpt val = RoundingOptions[value];
                if (ChangeFlags != null && _userPreferences.MsrRounding != val.Value)
                    ChangeFlags.MeasurementRoundingChanged = true;
                _userPreferences.MsrRounding = val.Value;
            }
        }

        /// <summary>
        /// Works the same way as SelectedMeasurementRounding but on RoofMsrRounding, sharing the
        /// same RoundingOptions list. Both selections therefore offer identical choices.
        /// </summary>
        public int SelectedRoofRounding
        {
            get
            {
                foreach (var item in RoundingOptions)
                {
                    if (item.Value == _userPreferences.RoofMsrRounding)
                        return RoundingOptions.IndexOf(item);
                }
                return 0;
            }
            set
            {
                int count = RoundingOptions.Count;
                if (value < 0 || value >= count)
                    return;
                RoundingOpt val = RoundingOptions[value];
                if (ChangeFlags != null && _userPreferences.RoofMsrRounding != val.Value)
                    ChangeFlags.RoofMeasurementRoundingChanged = true;
                _userPreferences.RoofMsrRounding = val.Value;
            }
        }

        #endregion
    }
}
