using Core.Sys;
using System.Collections.Generic;
using System.Linq;
using System;
using Core.MP.Model;
using System.Windows;
using Ixrerio.Data.ProjCalcFormula;
using Core.Data.Res;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    /// <summary>
    /// Data model for storage of Joist Board Ft formula input
    /// </summary>
    public class FormulaJoistBoardFeetModel : BaseFormulaControlModel
    {        
        /// <summary>
        /// Symbol tree/database that holds the formula data
        /// </summary>
        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }

        /// <summary>
        /// The Joist Board Ft formula object
        /// </summary>
        [NotNull]
        protected FormulaJSTBF FormulaJSTBF { get; set; }

        /// <summary>
        /// Collection of Joist spacing drop-down values
        /// </summary>
        private List<XPertItemsSource> _joistCenterCbSource;
        internal List<XPertItemsSource> JoistCenterCBSource
        {
            [NotNull]
            get { return _joistCenterCbSource; }
            [NotNull]
            set
            {
                _joistCenterCbSource = value;
                OnChange("JoistCenterCBSource");
            }
        }
               
        /// <summary>
        /// Joist spacing drop-down value
        /// </summary>
        private double _joistCenterCbSelectedValue;
        internal double JoistCenterCBSelectedValue
        {
            [NotNull]
            get { return _joistCenterCbSelectedValue; }
            [NotNull]
            set
            {
                _joistCenterCbSelectedValue = value;
                OnChange("JoistCenterCBSelectedValue");
            }
        }

        /// <summary>
        /// Collection of Joist width drop-down values
        /// </summary>
        private List<XPertItemsSource> _joistWidthCbSource;
        internal List<XPertItemsSource> JoistWidthCBSource
        {
            [NotNull]
            get { return _joistWidthCbSource; }
            [NotNull]
            set
            {
                _joistWidthCbSource = value;
                OnChange("JoistWidthCBSource");
            }
        }

        /// <summary>
        /// Joist width drop-down value
        /// </summary>
        private double _joistWidthCbSelectedValue;
        internal double JoistWidthCBSelectedValue
        {
            [NotNull]
            get { return _joistWidthCbSelectedValue; }
            [NotNull]
            set
            {
                _joistWidthCbSelectedValue = value;
                OnChange("JoistWidthCBSelectedValue");
            }
        }

        /// <summary>
        /// Constructor for joist board ft model
        /// </summary>
        /// <param name="storage">symbol tree/database that holds the formula data</param>
        /// <param name="outFormulaData">not used</param>
        public FormulaJoistBoardFeetModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            // create the JSTBF formula object for using it later on
            FormulaJSTBF = new FormulaJSTBF(storage);
            // update all UI comboboxes
            UpdateViewComboBoxValues();
            // init the storage values from the JSTBF formula object
            InitStorage();
        }
        /// <summary>
        /// retrieve the JSTBF object values and put them into the correct data model variables
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaJSTBF.Alias;
            // Stored values are multiplied by 1524 for display and divided by 1524 in SaveOffVars,
            // so the two factors must stay identical; for example, a stored 2.5 shows as 3810 and
            // saves back as 3810 / 1524 = 2.5.
            Length = FormulaJSTBF.Length * 1524;
            JoistWidthCBSelectedValue = FormulaJSTBF.JoistWidth * 1524;
            Width = FormulaJSTBF.Width * 1524;
            JoistCenterCBSelectedValue = FormulaJSTBF.JoistCenter * 1524;
            // A checked cast throws OverflowException when Count is outside the int range, instead
            // of wrapping silently; any fractional part of Count is dropped, so 3.9 loads as 3.
            Quantity = checked((int)FormulaJSTBF.Count);
        }
        /// <summary>
        /// Calculates the formula answer
        /// </summary>
        /// <returns>the formula answer</returns>
        public override double Answer()
        {
            return FormulaJSTBF.Answer;
        }
        /// <summary>
        /// gets called when the OK button is pressed, checks the width against the length
        /// and then calls the function callback in HandleValidate.
        /// </summary>
        /// <param name="HandleValidate">callback function</param>
        public override void ValidateValues([CanBeNull] Action<bool> HandleValidate)
        {
            // A width greater than the length is rejected with a message and HandleValidate is
            // skipped; equal sides pass.
            if ((SysMath.CompareDoubles(Width, Length) > 0))
            {
                if (ShowMessage != null)
                    ShowMessage(false, RS.PROJCALCFORMULA_UI_JSTBF_ERROR, (result, messageBoxModel) =>
                    {
                        SetFocus();
                    });
            }
            else if (HandleValidate != null)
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
                // The default name is restored before the message is shown, so the field is no
                // longer empty when focus returns to it.
                this.Name = FormulaJSTBF.DfltName;
            }
            // Quantity is an int, so this comparison is true only when Quantity is exactly 0;
            // negative counts pass.
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
            {
                message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
            // HandleZero is called only when no problem was found, so any message stops the save
            // path here.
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
            FormulaJSTBF.Alias = this.Name;
            // The 1524d literal forces floating-point division, so a value such as 1000 becomes
            // about 0.656 rather than being truncated.
            FormulaJSTBF.Length = this.Length / 1524d;
            FormulaJSTBF.JoistWidth = JoistWidthCBSelectedValue / 1524d;
            FormulaJSTBF.Width = this.Width / 1524d;
            FormulaJSTBF.JoistCenter = JoistCenterCBSelectedValue / 1524d;
            FormulaJSTBF.Count = (double)Quantity;
            // Calculate runs before SetAllVars, so the values written back include the newly
            // computed answer and not the previous one.
            FormulaJSTBF.Calculate();
            FormulaJSTBF.SetAllVars();
        }
        /// <summary>
        /// Updates the data in the combo boxes
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            JoistWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
            // An empty source list leaves the selected value at its previous value, which is 0 on
            // first construction.
            if (JoistWidthCBSource.Count > 0)
                JoistWidthCBSelectedValue = JoistWidthCBSource[0].Value;
            JoistCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (JoistCenterCBSource.Count > 0)
                JoistCenterCBSelectedValue = JoistCenterCBSource[0].Value;
        }

    }
}
