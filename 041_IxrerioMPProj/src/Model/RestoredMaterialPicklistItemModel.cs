namespace Ixrerio.MP.Proj.Model
{
    using System;
    using Core.MP.Model;
    using Core.Sys;

    /// <summary>
    /// A Restored Material Item Model provides data for a single select item in the Restored Material Pick List popup.
    /// </summary>
    public class RestoredMaterialPicklistItemModel : IModel
    {
        /// <summary>
        /// The type selected
        /// </summary>
        private string _typeSelected;

        /// <summary>
        /// The qty
        /// </summary>
        private double _qtyCalcValue;

        /// <summary>
        /// The percent restored
        /// </summary>
        private double _percentRestoredValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoredMaterialPicklistItemModel"/> class.
        /// </summary>
        /// <param name="amtQty">The amt qty.</param>
        public RestoredMaterialPicklistItemModel(double amtQty)
        {
            this._qtyCalcValue = amtQty;
            this.InitializeProperties();
            this.InitializeSubModels();
        }

        /// <summary>
        /// Fired when the ValueChanged event of the CalcBox control occured.
        /// </summary>
        public delegate void CalcBoxValueChanged();

        /// <summary>
        /// Sets the Enable state, when IsActive is checked.
        /// </summary>
        internal Action<bool> SetEnabled;

        /// <summary>
        /// The value changed handler.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Gets or sets the Quantity CalcBox Value changed.
        /// </summary>
        /// <value>The quantity calculate box value changed.</value>
        public RestoredMaterialPicklistItemModel.CalcBoxValueChanged QuantityCalcBoxValueChanged
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the Percent calcbox value changed.
        /// </summary>
        /// <value>The percent calculate box value changed.</value>
        public RestoredMaterialPicklistItemModel.CalcBoxValueChanged PercentCalcBoxValueChanged { get; set; }

        /// <summary>
        /// Gets the value rounded.
        /// </summary>
        /// <value>The value rounded.</value>
        internal CalcBoxModel QuantityCalcBox { get; private set; }

        /// <summary>
        /// Gets the percent restored.
        /// </summary>
        /// <value>The percent rounded.</value>
        internal CalcBoxModel PercentCalcBox { get; private set; }

        /// <summary>
        /// Gets or sets the type selected.
        /// </summary>
        /// <value>The type selected.</value>
        public string TypeSelected
        {
            get
            {
                return this._typeSelected;
            }

            set
            {
                this._typeSelected = value;
                this.OnValueChanged();
            }
        }

        /// <summary>
        /// Initializes the model's properties.
        /// </summary>
        private void InitializeProperties()
        {
            // The restored percent starts at 100, meaning the whole amount is restored.
            this._percentRestoredValue = 100;
        }

        /// <summary>
        /// Initializes the sub models.
        /// </summary>
        private void InitializeSubModels()
        {
            // calc box model parameters:
            int numDigits = 7;
            // A maximum of 999999999.99 allows up to 9 integer digits plus 2 decimal places. Note
            // that NumDigits is set to 7.
            const double MaxValue = 999999999.99; // limits the integer part to 9 digits, with 2 after the decimal point
            const int MinValue = 0;
            const int NumDecPlace = 2;

            this.QuantityCalcBox = new CalcBoxModel { Format = CalcBoxFormat.Number, NumDecimalPlaces = NumDecPlace, NumDigits = numDigits, MaxValue = MaxValue, MinValue = MinValue, DoubleVal = this._qtyCalcValue };
            
            this.QuantityCalcBox.ValueChanged += this.QuantityCalcBox_ValueChanged;

            // The percent is a whole number from 0 to 100. ResetToMinMax brings values outside
            // that range back to the nearest limit.
            this.PercentCalcBox = new CalcBoxModel { Format = CalcBoxFormat.Rate, NumDecimalPlaces = 0, MaxValue = 100, MinValue = 0, DoubleVal = this._percentRestoredValue, ShowCalcButton = false, ResetToMinMax = true };
            this.PercentCalcBox.NumDigits = 5;
            this.PercentCalcBox.ValueChanged += this.PercentCalcBox_ValueChanged;
        }

        /// <summary>
        /// Called when value has changed.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            var handler = this.ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the QuantityCalcBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void QuantityCalcBox_ValueChanged(object sender, EventArgs e)
        {
            // The cached value is updated before the callback runs, so the callback sees the new
            // quantity.
            this._qtyCalcValue = this.QuantityCalcBox.DoubleVal;
            if (this.QuantityCalcBoxValueChanged != null)
            {
                // Quantity and percent edits raise only their own callbacks. The ValueChanged
                // event is raised only when TypeSelected changes.
                this.QuantityCalcBoxValueChanged();
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the PercentCalcBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void PercentCalcBox_ValueChanged(object sender, EventArgs e)
        {
            this._percentRestoredValue = this.PercentCalcBox.DoubleVal;
            
            if (this.PercentCalcBoxValueChanged != null)
            {
                this.PercentCalcBoxValueChanged();
            }
        }
    }
}
