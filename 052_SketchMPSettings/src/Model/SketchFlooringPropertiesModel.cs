/*
 * Exposes flooring layout defaults (fill pieces, minimum fill cut length and width, roll-length,
 * seam and stair overcuts, and scrap use) as properties. Each property reads and writes straight
 * through to one preferences object chosen at construction. Display units and minimum and maximum
 * limits are fixed once from the metric flag. LoadSkData pulls a document's values into that
 * object through the setters, and SaveSkData pushes them back into a document and reports whether
 * anything differed. Every setter except the stair overcut's raises its flag on the shared
 * change-flags object when the stored value actually changes.
 */
namespace Sketch.MP.Settings.Model {
    using System;
    using System.Windows;
    using static Core.Data.PreferenceChanges;
    using Core.Sys;
    using Sketch.Data.Res;
    using Sketch.Interface;

    public class SketchFlooringPropertiesModel : SketchOptionsCtrlModel {

        /// <summary>
        /// Backing store for every editable value below, so edits land on this object directly
        /// rather than on a copy.
        /// </summary>
        private DocumentPreferences _userPreferences;

        #region Constructors

        /// <summary>
        /// UseMetric must be assigned before SetBounds and SetUnits run, because both read it to
        /// choose metric or imperial values. changeFlags may be null, in which case the setters
        /// skip flagging.
        /// </summary>
        public SketchFlooringPropertiesModel(
            UserPreferences userPreferences,
            DocumentPreferences docPreferences,
            SketchFlooringDefaultsChangeFlags changeFlags,
            bool isMetric) {

            this.ChangeFlags = changeFlags;
            // A non-null userPreferences wins and docPreferences is the fallback; if both are
            // null, every property getter dereferences null.
            _userPreferences = userPreferences ?? docPreferences;
            UseMetric = isMetric;

            this.SetBounds();
            this.SetUnits();
        }

        /// <summary>
        /// Copies the allowed range for each value from the metric or imperial DimDefs table.
        /// Nothing in this class checks values against these limits, and the setters store whatever
        /// they are given.
        /// </summary>
        private void SetBounds() {

            DimDefs dimDef = DimDefs.GetDimDef(this.UseMetric);
            this.MaxFillPieces = dimDef.MaxFloorMaxFillPieces;
            this.MaxCutLength = dimDef.MaxFloorMinFillCut;
            this.MaxCutWidth = dimDef.MaxFloorMinFillCutWidth;
            this.MaxRollLengthOvercut = dimDef.MaxFloorOvercut;
            this.MaxSeamAllowance = dimDef.MaxSeamAllowance;
            this.MaxStairOvercut = dimDef.MaxStairOvercut;

            this.MinFillPieces = dimDef.MinFloorMaxFillPieces;
            this.MinCutLength = dimDef.MinFloorMinFillCut;
            this.MinCutWidth = dimDef.MinFloorMinFillCutWidth;
            this.MinRollLengthOvercut = dimDef.MinFloorOvercut;
            this.MinSeamAllowance = dimDef.MinSeamAllowance;
            this.MinStairOvercut = dimDef.MinStairOvercut;
        }
        /// <summary>
        /// Metric shows every value in centimeters. Imperial uses inches for the two fill-cut sizes
        /// and feet for the roll-length, seam and stair overcuts.
        /// </summary>
        private void SetUnits() {

            Boolean usingMetric = this.UseMetric;

            this.CutLengthUnit = (usingMetric) ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Inch;
            this.CutWidthUnit = (usingMetric) ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Inch;
            this.RollLengthOvercutUnit = (usingMetric) ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Foot;
            this.SeamAllowanceUnit = (usingMetric) ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Foot;
            this.StairOvercutUnit = (usingMetric) ? SketchDimensionUnit.Centimeters : SketchDimensionUnit.Foot;
        }
        #endregion Constructors

        #region Method: SaveData / LoadData

        /// <summary>
        /// prefs must be a DocumentPreferences or the cast throws. Each field is written only when
        /// Changed reports a difference, and one changed variable is passed by reference through
        /// all seven checks, so the result covers the whole set. No change flags are touched here.
        /// </summary>
        public Boolean SaveSkData([NotNull]Preferences prefs) {

            DocumentPreferences docPreferences = (DocumentPreferences)prefs;
            Boolean changed = false;

            if (Changed(docPreferences.MaxFillPieces, this.FillPieces, ref changed)) {
                docPreferences.MaxFillPieces = this.FillPieces;
            }

            if (Changed(docPreferences.MinFillCut, this.CutLength, ref changed)) {
                docPreferences.MinFillCut = this.CutLength;
            }

            if (Changed(docPreferences.MinFillCutWidth, this.CutWidth, ref changed)) {
                docPreferences.MinFillCutWidth = this.CutWidth;
            }

            if (Changed(docPreferences.RollLengthOverCut, this.RollLengthOvercut, ref changed)) {
                docPreferences.RollLengthOverCut = this.RollLengthOvercut;
            }

            if (Changed(docPreferences.SeamAllowanceOvercut, this.SeamAllowance, ref changed)) {
                docPreferences.SeamAllowanceOvercut = this.SeamAllowance;
            }

            if (Changed(docPreferences.StairOvercut, this.StairOvercut, ref changed)) {
                docPreferences.StairOvercut = this.StairOvercut;
            }

            if (Changed(docPreferences.UseScrap, this.UseScrap, ref changed)) {
                docPreferences.UseScrap = this.UseScrap;
            }

            return changed; ;
        }
        /// <summary>
        /// Goes through the public setters, so every field that differs from the current backing
        /// preferences sets its change flag, except the stair overcut. For example, if the backing
        /// MaxFillPieces is 4 and the document holds 6, FillPieces becomes 6 and
        /// MaxFillPiecesChanged becomes true.
        /// </summary>
        public void LoadSkData([NotNull]Preferences prefs) {

            DocumentPreferences docPreferences = (DocumentPreferences)prefs;
            this.FillPieces = docPreferences.MaxFillPieces;
            this.CutLength = docPreferences.MinFillCut;
            this.CutWidth = docPreferences.MinFillCutWidth;
            this.RollLengthOvercut = docPreferences.RollLengthOverCut;
            this.SeamAllowance = docPreferences.SeamAllowanceOvercut;
            this.StairOvercut = docPreferences.StairOvercut;
            this.UseScrap = docPreferences.UseScrap;
        }
        #endregion Method: SaveData / LoadData

        public String FlooringPropertiesLabel {
            get { return RC.GetStr("FLOORING_CARPET_VINYL"); }
        }
        /// <summary>
        /// The setters below only ever set these flags to true and never clear them.
        /// </summary>
        public SketchFlooringDefaultsChangeFlags ChangeFlags { get; private set; }

        /// <summary>
        /// Assigning the current value leaves the flag alone. Setting 5 over 4 sets
        /// MaxFillPiecesChanged, and setting it back to 4 does not reset it.
        /// </summary>
        public int FillPieces {
            get { return _userPreferences.MaxFillPieces; }
            set {
                if (this.ChangeFlags != null && _userPreferences.MaxFillPieces != value) { this.ChangeFlags.MaxFillPiecesChanged = true; }
                _userPreferences.MaxFillPieces = value;
            }
        }
        public int MinFillPieces { get; set; }
        public int MaxFillPieces { get; set; }
        public String MaxFillPiecesLabel {
            get { return RC.GetStr("SKPROPDEF_MAX_FILL_PIECES"); }
        }
        /// <summary>
        /// Stored in MinFillCut and flagged through MinFillCutHeightChanged; the value is an int,
        /// while its limits are doubles.
        /// </summary>
        public int CutLength {
            get { return _userPreferences.MinFillCut; }
            set {
                if (this.ChangeFlags != null && _userPreferences.MinFillCut != value) { this.ChangeFlags.MinFillCutHeightChanged = true; }
                _userPreferences.MinFillCut = value;
            }
        }
        public double MinCutLength { get; set; }
        public double MaxCutLength { get; set; }
        public SketchDimensionUnit CutLengthUnit { get; private set; }
        public String MinFillCutLengthLabel {
            get { return RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT"); }
        }

        public int CutWidth {
            get { return _userPreferences.MinFillCutWidth; }
            set {
                if (this.ChangeFlags != null && _userPreferences.MinFillCutWidth != value) { this.ChangeFlags.MinFillCutWidthChanged = true; }
                _userPreferences.MinFillCutWidth = value;
            }
        }
        public double MinCutWidth { get; set; }
        public double MaxCutWidth { get; set; }
        public SketchDimensionUnit CutWidthUnit { get; private set; }
        public String MinFillCutWidthLabel {
            get { return RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH"); }
        }

        /// <summary>
        /// Stored as RollLengthOverCut; its limits come from the floor overcut entries of DimDefs.
        /// </summary>
        public int RollLengthOvercut {
            get { return _userPreferences.RollLengthOverCut; }
            set {
                if (this.ChangeFlags != null && _userPreferences.RollLengthOverCut != value) { this.ChangeFlags.RollLengthOverCutChanged = true; }
                _userPreferences.RollLengthOverCut = value;
            }
        }
        public double MinRollLengthOvercut { get; set; }
        public double MaxRollLengthOvercut { get; set; }
        public SketchDimensionUnit RollLengthOvercutUnit { get; private set; }
        public String RollLengthOvercutLabel {
            get { return RC.GetStr("SKPROPDEF_FLOOR_ROOM_OVERCUT"); }
        }

        /// <summary>
        /// Maps to SeamAllowanceOvercut in the preferences and sets SeamAllowanceOvercutChanged
        /// when that value differs.
        /// </summary>
        public int SeamAllowance {
            get { return _userPreferences.SeamAllowanceOvercut; }
            set {
                if (this.ChangeFlags != null && _userPreferences.SeamAllowanceOvercut != value) { this.ChangeFlags.SeamAllowanceOvercutChanged = true; }
                _userPreferences.SeamAllowanceOvercut = value;
            }
        }
        public double MaxSeamAllowance { get; set; }
        public double MinSeamAllowance { get; set; }
        public SketchDimensionUnit SeamAllowanceUnit { get; private set; }
        public String SeamAllowanceLabel {
            get { return RC.GetStr("SKPROPDEF_FLOOR_SEAM_OVERCUT"); }
        }

        public Boolean UseScrap {
            get { return _userPreferences.UseScrap; }
            set {
                if (this.ChangeFlags != null && _userPreferences.UseScrap != value) { this.ChangeFlags.UseScrapChanged = true; }
                _userPreferences.UseScrap = value;
            }
        }
        public String UseScrapLabel {
            get { return RC.GetStr("SKPROPDEF_USE_SCRAP"); }
        }

        /// <summary>
        /// Unlike the other values, this one is a double with no change flag, so edits to it never
        /// show up in ChangeFlags.
        /// </summary>
        public double StairOvercut {
            get { return _userPreferences.StairOvercut; }
            set { _userPreferences.StairOvercut = value; }
        }
        /// <summary>
        /// Only SetBounds can assign the stair limits, while the other limit properties have public
        /// setters.
        /// </summary>
        public double MaxStairOvercut { get; private set; }
        public double MinStairOvercut { get; private set; }
        public SketchDimensionUnit StairOvercutUnit { get; private set; }
        public String StairOvercutLabel {
            get { return RC.GetStr("SKPROPDEF_STAIR_OVERCUT"); }
        }

    }
}
