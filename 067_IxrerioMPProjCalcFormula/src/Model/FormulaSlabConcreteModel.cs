namespace Ixrerio.MP.ProjCalcFormula.Model {

    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    
    
    /// <summary>
    /// The structure of a SL
    /// </summary>
    public class FormulaSlabConcreteModel : BaseFormulaControlModel {
        
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _thickness;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private ABSymbolTree3Doc _storage;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private FormulaSL _sl;
        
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
        /// The Shaft FormulaSL for local crawling
        /// </summary>
        protected FormulaSL FormulaSL
        {
            [NotNull()]
            get
            {
                return this._sl;
            }
            [NotNull()]
            set
            {
                this._sl = value;
            }
        }

        /// <summary>
        /// The concrete thickness for the entire slab
        /// </summary>
        public double Thickness {
            [NotNull()]
            get {
                return this._thickness;
            }
            [NotNull()]
            set {
                this._thickness = value;
                OnChange("Thickness");
            }
        }


        /// <summary>
        /// The Shaft View Model constructor
        /// </summary>
        public FormulaSlabConcreteModel([CanBeNull()] ABSymbolTree3Doc storage, [CanBeNull()] Action <double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaSL = new FormulaSL(storage);
            InitStorage();
        }
        /// <summary>
        /// Initialize the app switches to stored values
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaSL.Alias;
            // Each stored dimension is multiplied by 1524 for display, so a stored 1.0 shows as
            // 1524.
            Length = (FormulaSL.Length * 1524d);
            Width = (FormulaSL.Width * 1524d);
            Thickness = (FormulaSL.Thick * 1524d);
        }
        /// <summary>
        /// Return the Answer to propagate through system.
        /// </summary>
        public override double Answer()
        {
            return FormulaSL.Answer;
        }
        /// <summary>
        /// Check this shaft and ensure the values are within reasonable criteria
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleValidate">Callback invoked with <c>true</c> when the values are valid.</param>
        public override void ValidateValues([CanBeNull()] Action <bool> HandleValidate) {
            // A width above the length is rejected, and equal sides pass; on failure only the
            // message appears and HandleValidate is skipped.
            if (SysMath.CompareDoubles(Width, Length) > 0)
            {
                string msg = "\n" + RS.PROJCALCFORMULA_UI_SL_DIM_ERROR;
                if (null != ShowMessage)
                {
                    ShowMessage(false, msg, (result, MessageBoxModel) => { SetFocus.Invoke(); });
                }
            }
            else
            {
                if (null != HandleValidate) 
                {
                    HandleValidate(true);
                }
                    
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
                // The default name is filled in, but the error is still shown and HandleZero is
                // not called this time.
                this.Name = FormulaSL.DfltName;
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
            FormulaSL.Alias = Name;
            // Dividing by 1524 reverses the scaling done in InitStorage, so a value left untouched
            // goes back unchanged.
            FormulaSL.Length = Length / 1524d;
            FormulaSL.Width = Width / 1524d;
            FormulaSL.Thick = Thickness / 1524d;
            // Calculate must come after all three dimensions are written back.
            FormulaSL.Calculate();
            FormulaSL.SetAllVars();
        }
    }
}
