/*
 * Exposes flooring fill-piece, cut, overcut, seam and scrap settings from a
 * SketchFlooringPropertiesModel to a bound preference page. The model holds all state. Getters
 * read from it, and each setter writes to it and then raises OnChange with the property's own
 * name. The only state kept here is the spinner unit and increment, chosen once from the model's
 * metric flag, and the EnableInputControls flag. LoadSkData and SaveSkData pass a Preferences
 * object to the model, which moves values between it and the model.
 */
using System.ComponentModel;
using Core.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
    public class SketchFlooringPropertiesPresenter : PreferencePagePresenter<SketchFlooringPropertiesModel>
    {
        /// <summary>
        /// Starts as true to match the DefaultValue(true) on EnableInputControls. Only that
        /// property reads or writes this field.
        /// </summary>
        private bool _enableInputControls = true;
        
        public SketchFlooringPropertiesPresenter([NotNull] SketchFlooringPropertiesModel model) : base(model)
        {
            // Runs once, so SpinnerUnit and SpinnerIncrement reflect UseMetric as it was at
            // construction. A later change to the model's UseMetric does not reset them here.
            InitializeUnits();
        }

        private void InitializeUnits()
        {
            // Metric uses MillimeterFractional with an increment of 50, and imperial uses Inch
            // with 127. Each increment is counted in the chosen SpinnerUnit.
            if (_model.UseMetric)
            {
                SpinnerUnit = SketchDimensionUnit.MillimeterFractional;
                SpinnerIncrement = 50;
            }
            else
            {
                SpinnerUnit = SketchDimensionUnit.Inch;
                SpinnerIncrement = 127;
            }
        }

        /// <summary>
        /// Overrides the base class hook with an empty body, so this page does no extra work at
        /// that point.
        /// </summary>
        public override void Initialized()
        {
        }

        /// <summary>
        /// Saves all Skd values from Preferences into the database.  Must be called after InitSkdData and before 'OK' on the dialog.
        /// </summary>
        public void SaveSkData([NotNull] Preferences prefs)
        {
            // Passes straight to the model. Because the presenter caches nothing, whatever the
            // model holds at this call is what gets saved.
            _model.SaveSkData(prefs);
        }

        /// <summary>
        /// Loads all Skd values from the database into Preferences.  Loads the skd pref values to be used by the presenter.
        /// </summary>
        public void LoadSkData([NotNull] Preferences prefs)
        {
            // After this returns, every getter below reads the freshly loaded values live from the
            // model. No change notifications are raised here, so a bound view must rebind or
            // re-read to see them.
            _model.LoadSkData(prefs);
        }

        /// <summary>
        /// Read-only text from the model. It raises no notification, so the view reads it only when
        /// it binds.
        /// </summary>
        public string FlooringPropertiesLabel
        {
            get { return _model.FlooringPropertiesLabel; }
        }

        /// <summary>
        /// Spinner unit.
        /// </summary>
        public SketchDimensionUnit SpinnerUnit { get; private set; }

        /// <summary>
        /// Spinner increment value to be used for Big and Small dimension spinners.
        /// </summary>
        /// <remarks>Values are generated in terms of SpinnerUnit.</remarks>
        public double SpinnerIncrement { get; private set; }

        #region Max Fill Pieces

        public string MaxFillPiecesLabel
        {
            get
            {
                return _model.MaxFillPiecesLabel;
            }
        }

        public int MaxFillPieces
        {
            get
            {
                return _model.MaxFillPieces;
            }
            set
            {
                // Passed through unchanged, with no comparison against MinFillPieces or FillPieces
                // in this setter.
                _model.MaxFillPieces = value;
                OnChange("MaxFillPieces");
            }
        }

        #endregion

        #region Min Fill Pieces

        public int MinFillPieces
        {
            get
            {
                return _model.MinFillPieces;
            }
            set
            {
                _model.MinFillPieces = value;
                OnChange("MinFillPieces");
            }
        }

        #endregion

        #region Fill Pieces

        public int FillPieces
        {
            get
            {
                return _model.FillPieces;
            }
            set
            {
                _model.FillPieces = value;
                OnChange("FillPieces");
            }
        }

        #endregion

        #region Min Fill Cut Length
        
        public string MinFillCutLengthLabel
        {
            get
            {
                return _model.MinFillCutLengthLabel;
            }
        }

        /// <summary>
        /// MaxCutLength and MinCutLength are doubles, while CutLength below is an int. Each is
        /// stored separately in the model, and setting one does not notify the others.
        /// </summary>
        public double MaxCutLength
        {
            get
            {
                return _model.MaxCutLength;
            }
            set
            {
                _model.MaxCutLength = value;
                OnChange("MaxCutLength");
            }
        }

        public double MinCutLength
        {
            get
            {
                return _model.MinCutLength;
            }
            set
            {
                _model.MinCutLength = value;
                OnChange("MinCutLength");
            }
        }

        /// <summary>
        /// Read-only with no change notification, so the unit reported is whatever the model
        /// returns when the view reads it.
        /// </summary>
        public SketchDimensionUnit CutLengthUnit
        {
            get { return _model.CutLengthUnit; }
        }

        public int CutLength
        {
            get {
                return _model.CutLength;
            }
            set {
                // The int is handed to the model as is. Any unit conversion against CutLengthUnit
                // is not done in this presenter.
                _model.CutLength = value;
                OnChange("CutLength");
            }
        }
        
        #endregion

        #region Min Fill Cut Width
        
        public string MinFillCutWidthLabel
        {
            get
            {
                return _model.MinFillCutWidthLabel;
            }
        }

        public double MaxCutWidth
        {
            get
            {
                return _model.MaxCutWidth;
            }
            set
            {
                _model.MaxCutWidth = value;
                OnChange("MaxCutWidth");
            }
        }
        public double MinCutWidth
        {
            get
            {
                return _model.MinCutWidth;
            }
            set
            {
                _model.MinCutWidth = value;
                OnChange("MinCutWidth");
            }
        }

        public SketchDimensionUnit CutWidthUnit
        {
            get { return _model.CutWidthUnit; }
        }

        /// <summary>
        /// Same pattern as CutLength: an int value, with its double Max and Min siblings and its
        /// unit kept in the model.
        /// </summary>
        public int CutWidth
        {
            get {
                return _model.CutWidth;
            }
            set {
                _model.CutWidth = value;
                OnChange("CutWidth");
            }
        }
        
        #endregion

        #region Roll Length Overcut
        
        public string RollLengthOvercutLabel
        {
            get
            {
                return _model.RollLengthOvercutLabel;
            }
        }

        public double MaxRollLengthOvercut
        {
            get
            {
                return _model.MaxRollLengthOvercut;
            }
            set
            {
                _model.MaxRollLengthOvercut = value;
                OnChange("MaxRollLengthOvercut");
            }
        }

        public double MinRollLengthOvercut
        {
            get
            {
                return _model.MinRollLengthOvercut;
            }
            set
            {
                _model.MinRollLengthOvercut = value;
                OnChange("MinRollLengthOvercut");
            }
        }

        public SketchDimensionUnit RollLengthOvercutUnit
        {
            get { return _model.RollLengthOvercutUnit; }
        }

        /// <summary>
        /// Like the other overcut and allowance values here, this is an int; only StairOvercut is a
        /// double.
        /// </summary>
        public int RollLengthOvercut
        {
            get {
                return _model.RollLengthOvercut;
            }
            set {
                _model.RollLengthOvercut = value;
                OnChange("RollLengthOvercut");
            }
        }
        
        #endregion

        #region Seam Allowance
        
        public string SeamAllowanceLabel
        {
            get
            {
                return _model.SeamAllowanceLabel;
            }
        }

        public double MaxSeamAllowance
        {
            get
            {
                return _model.MaxSeamAllowance;
            }
            set
            {
                _model.MaxSeamAllowance = value;
                OnChange("MaxSeamAllowance");
            }
        }

        public double MinSeamAllowance
        {
            get
            {
                return _model.MinSeamAllowance;
            }
            set
            {
                _model.MinSeamAllowance = value;
                OnChange("MinSeamAllowance");
            }
        }

        public SketchDimensionUnit SeamAllowanceUnit
        {
            get { return _model.SeamAllowanceUnit; }
        }

        /// <summary>
        /// The model's SeamAllowance is set first and the notification follows, so a handler
        /// reading the property sees the new value.
        /// </summary>
        public int SeamAllowance
        {
            get {
                return _model.SeamAllowance;
            }
            set {
                _model.SeamAllowance = value;
                OnChange("SeamAllowance");
            }
        }
        
        #endregion

        #region Use Scrap
        
        public string UseScrapLabel
        {
            get
            {
                return _model.UseScrapLabel;
            }
        }

        /// <summary>
        /// A plain flag, passed straight to the model and then announced with OnChange.
        /// </summary>
        public bool UseScrap
        {
            get {
                return _model.UseScrap;
            }
            set {
                _model.UseScrap = value;
                OnChange("UseScrap");
            }
        }
        
        #endregion

        #region Stair Overcut
        
        public string StairOvercutLabel
        {
            get
            {
                return _model.StairOvercutLabel;
            }
        }

        /// <summary>
        /// Unlike the other Max and Min pairs, MaxStairOvercut and MinStairOvercut are read-only,
        /// so the view cannot change these bounds through the presenter.
        /// </summary>
        public double MaxStairOvercut
        {
            get
            {
                return _model.MaxStairOvercut;
            }
        }

        public double MinStairOvercut
        {
            get
            {
                return _model.MinStairOvercut;
            }
        }

        public SketchDimensionUnit StairOvercutUnit
        {
            get { return _model.StairOvercutUnit; }
        }

        /// <summary>
        /// StairOvercut is a double, unlike the int values of the other groups, so fractional
        /// values reach the model without truncation here.
        /// </summary>
        public double StairOvercut
        {
            get {
                return _model.StairOvercut;
            }
            set {
                _model.StairOvercut = value;
                OnChange("StairOvercut");
            }
        }
        
        #endregion

        /// <summary>
        /// The attribute is metadata only; the actual starting value comes from the field
        /// initializer.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            // This setter calls no OnChange, so a bound view is not told when the flag changes
            // after binding.
            set { _enableInputControls = value; }
        }
    }
}
