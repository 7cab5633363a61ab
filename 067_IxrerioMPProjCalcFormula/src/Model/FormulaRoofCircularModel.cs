namespace Ixrerio.MP.ProjCalcFormula.Model {

    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    
    
    /// <summary>
    /// The structure of a RCIR
    /// </summary>
    public class FormulaRoofCircularModel : BaseFormulaControlModel {
        
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _bundles;

        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _rcirWaste;
        
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _diameter;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private ABSymbolTree3Doc _storage;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private FormulaRCIR _rcir;
        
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
        /// The Shaft FormulaRCIR for local crawling
        /// </summary>
        protected FormulaRCIR FormulaRCIR
        {
            [NotNull()]
            get
            {
                return this._rcir;
            }
            [NotNull()]
            set
            {
                this._rcir = value;
            }
        }

        /// <summary>
        /// The Numbe of Bundles
        /// </summary>
        public double Bundles {
            [NotNull()]
            get {
                return this._bundles;
            }
            [NotNull()]
            set {
                this._bundles = value;
                OnChange("Bundles");
            }
        }

        /// <summary>
        /// The waste factor.
        /// </summary>
        public double RcirWaste {
            [NotNull()]
            get {
                return this._rcirWaste;
            }
            [NotNull()]
            set {
                this._rcirWaste = value;
                OnChange("RcirWaste");
            }
        }


        /// <summary>
        /// The diameter variable.
        /// </summary>
        public double Diameter
        {
            [NotNull()]
            get
            {
                return this._diameter;
            }
            [NotNull()]
            set
            {
                this._diameter = value;
                OnChange("Diameter");
            }
        }


        /// <summary>
        /// The Shaft View Model constructor
        /// </summary>
        public FormulaRoofCircularModel([CanBeNull()] ABSymbolTree3Doc storage, [CanBeNull()] Action <double, bool> outFormulaData)
        {
            Storage = storage;
            // The formula object reads its stored values from the same storage that is kept in
            // Storage.
            FormulaRCIR = new FormulaRCIR(storage);
            InitStorage();
        }
        /// <summary>
        /// Initialize the app switches to stored values
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaRCIR.Alias;
            // Bundles and waste are copied without scaling; only Diameter is multiplied by 1524,
            // so 0.5 stored shows as 762.
            Bundles = FormulaRCIR.Bundle;
            RcirWaste = FormulaRCIR.Waste;
            Diameter = FormulaRCIR.Diameter * 1524d;
        }
        /// <summary>
        /// Return the Answer to propagate through system.
        /// </summary>
        public override double Answer()
        {
            return FormulaRCIR.Answer;
        }
        /// <summary>
        /// Check this shaft and ensure the values are within reasonable criteria
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleValidate">Callback invoked with <c>true</c> when the values are valid.</param>
        public override void ValidateValues([CanBeNull()] Action<bool> HandleValidate) 
        {
            // No proportion rule applies to a circular roof, so validation always reports success
            // when a callback is given.
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }
        /// <summary>
        /// Check for zeros
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleZero">Callback invoked with <c>true</c> when no zero values are found.</param>
        public override void CheckForZero([CanBeNull()] Action<bool> HandleZero) 
        {
            string errText = "";
            if (string.IsNullOrEmpty(Name))
            {
                errText += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                // The default name is filled in, but the error is still reported, and HandleZero
                // is not called until the next check.
                this.Name = FormulaRCIR.DfltName;
            }

            if (errText.Length > 0)
            {
                if (null != ShowMessage)
                {
                    ShowMessage(false, errText, (result, MessageBoxModel) => { SetFocus.Invoke(); });
                }
            }
            else
            {
                if (null != HandleZero)
                {
                    HandleZero(true);
                }
            }
        }
        /// <summary>
        /// Save off variables and calculate the answer
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaRCIR.Alias = Name;
            // Bundles and waste are saved as they are, while Diameter is divided by 1524 to
            // reverse the scaling done on load.
            FormulaRCIR.Bundle = Bundles;
            FormulaRCIR.Waste = RcirWaste;
            FormulaRCIR.Diameter = Diameter / 1524d;
            // Calculate must follow all the assignments so that it works from the edited values.
            FormulaRCIR.Calculate();
            FormulaRCIR.SetAllVars();
        }
    }
}
