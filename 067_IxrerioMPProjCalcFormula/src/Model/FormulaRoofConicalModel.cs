namespace Ixrerio.MP.ProjCalcFormula.Model {

    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    
    
    /// <summary>
    /// The structure of a RCON
    /// </summary>
    public class FormulaRoofConicalModel : BaseFormulaControlModel {
        
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _bundles;

        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _waste;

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
        private FormulaRCON _rcon;
        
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
        /// The Shaft FormulaRCON for local crawling
        /// </summary>
        protected FormulaRCON FormulaRCON
        {
            [NotNull()]
            get
            {
                return this._rcon;
            }
            [NotNull()]
            set
            {
                this._rcon = value;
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
        public double Waste {
            [NotNull()]
            get {
                return this._waste;
            }
            [NotNull()]
            set {
                this._waste = value;
                OnChange("Waste");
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
        public FormulaRoofConicalModel([CanBeNull()] ABSymbolTree3Doc storage, [CanBeNull()] Action <double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaRCON = new FormulaRCON(storage);
            InitStorage();
        }
        /// <summary>
        /// Initialize the app switches to stored values
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaRCON.Alias;
            // Bundles and waste are taken unscaled, while Length and Diameter are multiplied by
            // 1524 for display.
            Bundles = FormulaRCON.Bundle;
            Waste = FormulaRCON.Waste;
            // Length belongs to the base model; it is filled here, so the conical roof uses it
            // alongside Diameter.
            Length = (FormulaRCON.Length * 1524d);
            Diameter = FormulaRCON.Diameter * 1524d;
        }
        /// <summary>
        /// Return the Answer to propagate through system.
        /// </summary>
        public override double Answer()
        {
            return FormulaRCON.Answer;
        }
        /// <summary>
        /// Check this shaft and ensure the values are within reasonable criteria
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleValidate">Callback invoked with <c>true</c> when the values are valid.</param>
        public override void ValidateValues([CanBeNull()] Action<bool> HandleValidate) 
        {
            // The conical roof has no proportion check, so it reports success whenever a callback
            // exists.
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
                // The default name is set at once, but the message is shown and HandleZero is held
                // back on this pass.
                this.Name = FormulaRCON.DfltName;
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
            FormulaRCON.Alias = Name;
            FormulaRCON.Bundle = Bundles;
            FormulaRCON.Waste = Waste;
            // Length and Diameter are divided by the same 1524 used on load, while bundles and
            // waste go back unchanged.
            FormulaRCON.Length = Length / 1524d;
            FormulaRCON.Diameter = Diameter / 1524d;
            // Calculate runs after every value is written so the stored answer matches the edited
            // inputs.
            FormulaRCON.Calculate();
            FormulaRCON.SetAllVars();
        }
    }
}
