using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// UI Data Model of masonry wall formula
    /// </summary>
    public class FormulaMasonryWallModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Symbol tree/database that holds the formula data
        /// </summary>
        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }

        /// <summary>
        /// The masonry wall formula object
        /// </summary>
        [NotNull]
        protected FormulaMASWALL FormulaMASWALL { get; set; }

        /// <summary>
        /// Height data value
        /// </summary>
        private double _height;
        public double Height
        {
            [NotNull]
            get { return _height; }
            [NotNull]
            set
            {
                _height = value;
                OnChange("Height");
            }
        }

        /// <summary>
        /// Collection of thickness values
        /// </summary>
        private List<XPertItemsSource> _thicknessCbSource;
        internal List<XPertItemsSource> ThicknessCBSource
        {
            [NotNull]
            get { return _thicknessCbSource; }
            [NotNull]
            set
            {
                _thicknessCbSource = value;
                OnChange("ThicknessCBSource");
            }

        }

        /// <summary>
        /// Thickness drop-down selected value
        /// </summary>
        private double _thicknessCbSelectedValue;
        internal double ThicknessCBSelectedValue
        {
            [NotNull]
            get { return _thicknessCbSelectedValue; }
            [NotNull]
            set
            {
                _thicknessCbSelectedValue = value;
                OnChange("ThicknessCBSelectedValue");
            }

        }

        /// <summary>
        /// Constructor of masonry wall formula model
        /// </summary>
        /// <param name="storage">symbol tree/database that holds the formula data</param>
        /// <param name="outFormulaData">not used</param>
        public FormulaMasonryWallModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaMASWALL = new FormulaMASWALL(storage);
            // The thickness list is filled and its first item selected before InitStorage loads
            // the stored thickness, so the stored value replaces that default.
            UpdateViewComboBoxValues();
            InitStorage();
        }
        /// <summary>
        /// retrieve the MASWALL object values and put them into the correct data model variables
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaMASWALL.Alias;
            // Length, Height and thickness are stored divided by 1524 and shown multiplied by
            // 1524; for example, a stored 0.5 appears as 762.
            Length = FormulaMASWALL.Length * 1524;
            Height = FormulaMASWALL.Height * 1524;
            ThicknessCBSelectedValue = FormulaMASWALL.Thick * 1524;
            // The checked cast throws OverflowException when Count exceeds the int range, and any
            // fraction is dropped.
            Quantity = checked((int)FormulaMASWALL.Count);
        }
        /// <summary>
        /// Calculates the formula answer
        /// </summary>
        /// <returns>the formula answer</returns>
        public override double Answer()
        {
            return FormulaMASWALL.Answer;
        }
        /// <summary>
        /// gets called when the OK button is pressed and calls the function callback
        /// in HandleValidate.
        /// </summary>
        /// <param name="HandleValidate">callback function</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            // This formula has no dimension rules, so validation always succeeds whenever a
            // callback is given.
            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }
        /// <summary>
        /// Validates the name and count of formula values.
        /// If values are validated then this method will call the function callback
        /// in HandleZero.
        /// </summary>
        /// <param name="HandleZero">callback function</param>
        public override void CheckForZero([CanBeNull] Action<bool> HandleZero)
        {
            var message = "";
            if (string.IsNullOrEmpty(this.Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                // The default name is set before the error message appears.
                this.Name = FormulaMASWALL.DfltName;
            }
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
            {
                message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
            // Any message blocks HandleZero, and the save continues only when no problem was
            // found.
            if (message.Length > 0)
            {
                if (this.ShowMessage != null)
                    this.ShowMessage(false, message, (result, messageBoxModel) => {
                        SetFocus();
                    });
            }
            else
            {
                if (HandleZero != null)
                {
                    HandleZero(true);
                }
            }
        }
        /// <summary>
        /// Saves all formula data to the formula object.
        /// </summary>
        public override void SaveOffVars()
        {
            FormulaMASWALL.Alias = this.Name;
            FormulaMASWALL.Length = this.Length / 1524d;
            FormulaMASWALL.Height = this.Height / 1524d;
            FormulaMASWALL.Thick = ThicknessCBSelectedValue / 1524d;
            FormulaMASWALL.Count = (double)Quantity;
            // Calculate runs before SetAllVars so the saved answer matches the new inputs.
            FormulaMASWALL.Calculate();
            FormulaMASWALL.SetAllVars();
        }
        /// <summary>
        /// Updates the data in the combo boxes
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            ThicknessCBSource = XPertItemsSource.NewXpertItemsSource(_thicknessList);
            // With an empty list, ThicknessCBSelectedValue is not set here and keeps its prior
            // value.
            if (ThicknessCBSource.Count > 0)
                ThicknessCBSelectedValue = ThicknessCBSource[0].Value;
        }
    }
}
