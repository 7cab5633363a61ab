namespace Ixrerio.MP.ProjCalcFormula.Model {

    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    
    
    /// <summary>
    /// The structure of a MonolithicSlab
    /// </summary>
    public class FormulaMonolithicSlabModel : BaseFormulaControlModel {
        
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _thickness;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _perDepth;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _perLength;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _perWidth;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _interiorLength;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _interiorDepth;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private double _interiorWidth;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private ABSymbolTree3Doc _storage;
        /// <summary>
        /// Shaft variable
        /// </summary>
        private FormulaMONO _monolithicSlabInfo;
        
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
        /// The Shaft FormulaMonhlithicSlab for local crawling
        /// </summary>
        protected FormulaMONO FormulaMONO
        {
            [NotNull()]
            get
            {
                return this._monolithicSlabInfo;
            }
            [NotNull()]
            set
            {
                this._monolithicSlabInfo = value;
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
        /// The length variable.
        /// </summary>
        public double PerLength
        {
            [NotNull()]
            get
            {
                return this._perLength;
            }
            [NotNull()]
            set
            {
                this._perLength = value;
                OnChange("PerLength");
            }
        }


        /// <summary>
        /// The width variable.
        /// </summary>
        public double PerWidth
        {
            [NotNull()]
            get
            {
                return this._perWidth;
            }
            [NotNull()]
            set
            {
                this._perWidth = value;
                OnChange("PerWidth");
            }
        }

        /// <summary>
        /// The depth variable.
        /// </summary>
        public double PerDepth
        {
            [NotNull()]
            get
            {
                return this._perDepth;
            }
            [NotNull()]
            set
            {
                this._perDepth = value;
                OnChange("PerDepth");
            }
        }
        /// <summary>
        /// The Opening variable.
        /// </summary>
        public double InteriorLength
        {
            [NotNull()]
            get
            {
                return this._interiorLength;
            }
            [NotNull()]
            set
            {
                this._interiorLength = value;
                OnChange("InteriorLength");
            }
        }

        /// <summary>
        /// The Opening variable.
        /// </summary>
        public double InteriorWidth
        {
            [NotNull()]
            get
            {
                return this._interiorWidth;
            }
            [NotNull()]
            set
            {
                this._interiorWidth = value;
                OnChange("InteriorWidth");
            }
        }

        /// <summary>
        /// The Opening variable.
        /// </summary>
        public double InteriorDepth
        {
            [NotNull()]
            get
            {
                return this._interiorDepth;
            }
            [NotNull()]
            set
            {
                this._interiorDepth = value;
                OnChange("InteriorDepth");
            }
        }

        /// <summary>
        /// The Shaft View Model constructor
        /// </summary>
        public FormulaMonolithicSlabModel([CanBeNull()] ABSymbolTree3Doc storage, [CanBeNull()] Action <double, bool> outFormulaData)
        {
            Storage = storage;
            // The formula object is built from the same storage passed in, so the stored values it
            // holds are what InitStorage reads back next.
            FormulaMONO = new FormulaMONO(storage);
            // This must run after FormulaMONO is assigned, since every line of InitStorage reads
            // from it.
            InitStorage();
        }
        /// <summary>
        /// Initialize the app switches to stored values
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaMONO.Alias;
            // Stored dimensions are multiplied by 1524 for display and divided by 1524 in
            // SaveOffVars, so a stored 2.5 shows as 3810 and goes back as 2.5.
            Length = (FormulaMONO.SlabLength * 1524d);
            Width = (FormulaMONO.SlabWidth * 1524d);
            Thickness = (FormulaMONO.SlabThick * 1524d);
            // Each display field is set through its property, so every assignment raises a change
            // notification.
            PerLength = (this.FormulaMONO.PerLength * 1524d);
            PerWidth = (this.FormulaMONO.PerWidth * 1524d);
            PerDepth = (this.FormulaMONO.PerDepth * 1524d);
            InteriorLength = (this.FormulaMONO.IntLength * 1524d);
            InteriorWidth = (this.FormulaMONO.IntWidth * 1524d);
            InteriorDepth = (this.FormulaMONO.IntDepth * 1524d);
        }
        /// <summary>
        /// Return the Answer to propagate through system.
        /// </summary>
        public override double Answer() {
            return FormulaMONO.Answer;
        }
        /// <summary>
        /// Check this shaft and ensure the values are within reasonable criteria
        /// Overrided from base.
        /// </summary>
        /// <param name="HandleValidate">Callback invoked with <c>true</c> when the values are valid.</param>
        public override void ValidateValues([CanBeNull()] Action <bool> HandleValidate) {
            // A slab whose length compares below its width is rejected, so equal sides pass;
            // HandleValidate is then never called, and only the message is shown.
            if (SysMath.CompareDoubles(Length, Width) < 0)
            {
                string msg = "\n" + RS.PROJCALCFORMULA_UI_MONO_DIM_ERROR;
                if (null != ShowMessage)
                {
                    // After the message is dismissed the cursor goes back to the form, and the
                    // caller's callback is skipped.
                    ShowMessage(false, msg, (result, MessageBoxModel) => { SetFocus.Invoke(); });
                }
            }
            else
            {
                if (null != HandleValidate) {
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
                // A missing name is replaced with the default straight away, yet the error is
                // still shown and HandleZero is still withheld on this pass.
                this.Name = FormulaMONO.DfltName;
            }
            // Of all the dimensions, only PerDepth is tested for zero here.
            if (SysMath.CompareDoubles(PerDepth,0) == 0)
            {
                // Messages are joined with a leading line break, so each error appears on its own
                // line.
                errText += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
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
                if (null != HandleZero) {
                    HandleZero(true);
                }
            }
        }
        /// <summary>
        /// Save off variables and calculate the answer
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaMONO.Alias = Name;
            // The order must match InitStorage's scaling; each value is divided by the same 1524
            // it was multiplied by on load.
            FormulaMONO.SlabLength = Length / 1524d;
            FormulaMONO.SlabWidth = Width / 1524d;
            FormulaMONO.SlabThick = Thickness / 1524d;
            this.FormulaMONO.PerLength = this.PerLength / 1524d;
            this.FormulaMONO.PerWidth = this.PerWidth / 1524d;
            this.FormulaMONO.PerDepth = this.PerDepth / 1524d;
            this.FormulaMONO.IntLength = this.InteriorLength / 1524d;
            this.FormulaMONO.IntWidth = this.InteriorWidth/ 1524d;
            this.FormulaMONO.IntDepth = this.InteriorDepth / 1524d;
            // Calculate runs only once every value has been written back, so the answer reflects
            // the edited values; SetAllVars comes after it.
            FormulaMONO.Calculate();
            FormulaMONO.SetAllVars();
        }
    }
}
