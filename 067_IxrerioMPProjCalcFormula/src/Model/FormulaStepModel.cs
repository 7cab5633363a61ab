namespace Ixrerio.MP.ProjCalcFormula.Model {

    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    
    
    /// <summary>
    /// The structure of a Steps
    /// </summary>
    public class FormulaStepModel : BaseFormulaControlModel {

        /// <summary>
        /// These names are passed to OnChange, so they must match the property names exactly or
        /// bound views will not refresh.
        /// </summary>
        internal const string STEPWIDTH_PROPERTY = "StepWidth";
        internal const string STEPS_PROPERTY = "Steps";
        internal const string RISE_PROPERTY = "Rise";
        internal const string RUN_PROPERTY = "Run";
        internal const string LANDING_WIDTH_PROPERTY = "LandingWidth";

        /// <summary>
        /// Shaft variables
        /// </summary>
        private double _steps;
        private double _rise;
        private double _run;
        private double _stepWidth;
        private double _landingWidth;

        /// <summary>
        /// Shaft variable
        /// </summary>
        private ABSymbolTree3Doc _storage;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private FormulaSTP _stp;
        
        /// <summary>
        /// The Shaft ABSymbolTree for storage
        /// </summary>
        protected ABSymbolTree3Doc Storage {
            [NotNull()]
            get {
                return this._storage;
            }
            [NotNull()]
            set {
                this._storage = value;
            }
        }
        
        /// <summary>
        /// The Shaft FormulaSTP for local crawling
        /// </summary>
        protected FormulaSTP FormulaSTP
        {
            [NotNull()]
            get
            {
                return this._stp;
            }
            [NotNull()]
            set
            {
                this._stp = value;
            }
        }

        /// <summary>
        /// Step Width
        /// </summary>
        public double StepWidth {
            [NotNull()]
            get {
                return this._stepWidth;
            }
            [NotNull()]
            set {
                this._stepWidth = value;
                OnChange(STEPWIDTH_PROPERTY);
            }
        }

        /// <summary>
        /// The count
        /// </summary>
        public double Steps {
            [NotNull()]
            get {
                return this._steps;
            }
            [NotNull()]
            set {
                this._steps = value;
                OnChange(STEPS_PROPERTY);
            }
        }

        /// <summary>
        /// The rise
        /// </summary>
        public double Rise {
            [NotNull()]
            get {
                return this._rise;
            }
            [NotNull()]
            set {
                this._rise = value;
                OnChange(RISE_PROPERTY);
            }
        }

        /// <summary>
        /// The run
        /// </summary>
        internal double Run
        {
            [NotNull()]
            get {
                return this._run;
            }
            [NotNull()]
            set {
                this._run = value;
                OnChange(RUN_PROPERTY);
            }
        }

        /// <summary>
        /// The landing width
        /// </summary>
        internal double LandingWidth
        {
            [NotNull()]
            get
            {
                return this._landingWidth;
            }
            [NotNull()]
            set
            {
                this._landingWidth = value;
                OnChange(LANDING_WIDTH_PROPERTY);
            }
        }
        /// <summary>
        /// The Step View Model constructor
        /// </summary>
        public FormulaStepModel([CanBeNull()] ABSymbolTree3Doc storage)
        {
            Storage = storage;
            FormulaSTP = new FormulaSTP(storage);
            InitStorage();
        }
        /// <summary>
        /// Initialize the app switches to stored values
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaSTP.Alias;
            // Count is copied without scaling, because it is a number of steps, not a dimension.
            Steps = FormulaSTP.Count;
            Rise = FormulaSTP.Rise * 1524d;
            Run = FormulaSTP.Run * 1524d;
            StepWidth = FormulaSTP.StepWidth * 1524d;
            // The landing length is kept in the base Length property, while the landing width has
            // its own property.
            Length = FormulaSTP.LandingLength * 1524d;
            LandingWidth = FormulaSTP.LandingWidth * 1524d;
        }
        /// <summary>
        /// Return the Answer to propagate through system.
        /// </summary>
        public override double Answer()
        {
            return FormulaSTP.Answer;
        }
        /// <summary>
        /// Check this shaft and ensure the values are within reasonable criteria
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleValidate">Callback invoked with <c>true</c> when the values are valid.</param>
        public override void ValidateValues([CanBeNull()] Action<bool> HandleValidate) {
            // Steps have no proportion rule, so validation succeeds whenever a callback is
            // supplied.
            if (null != HandleValidate) {
                HandleValidate(true);
            }
        }
        /// <summary>
        /// Check for zeros
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleZero">Callback invoked with <c>true</c> when no zero values are found.</param>
        public override void CheckForZero([CanBeNull()] Action <bool> HandleZero) {
            string errText = "";
            if (string.IsNullOrEmpty(Name))
            {
                errText += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                // The default name replaces an empty one, but the error is still reported and
                // HandleZero is withheld on this pass.
                this.Name = FormulaSTP.DfltName;
            }

            if (errText.Length > 0)
            {
                if (null != ShowMessage)
                {
                    ShowMessage(false, errText, (result, MessageBoxModel) => { SetFocus.Invoke(); });
                }
            }
            else if (null != HandleZero) 
            {
                HandleZero(true);
            }
        }
        /// <summary>
        /// Save off variables and calculate the answer
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaSTP.Alias = Name;
            // Length goes back as LandingLength, matching where InitStorage loaded it from.
            FormulaSTP.LandingLength = Length / 1524d;
            FormulaSTP.LandingWidth = LandingWidth / 1524d;
            FormulaSTP.StepWidth = StepWidth / 1524d;
            FormulaSTP.Rise = Rise / 1524d;
            FormulaSTP.Run = Run / 1524d;
            // Count is stored unscaled, unlike the dimensions above, which are each divided by
            // 1524.
            FormulaSTP.Count = Steps;
            // Calculate runs only after every input is stored, followed by SetAllVars.
            FormulaSTP.Calculate();
            FormulaSTP.SetAllVars();
        }
    }
}
