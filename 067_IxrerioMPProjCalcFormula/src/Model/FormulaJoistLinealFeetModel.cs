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
    /// Data Model of Ceiling Joist Lineal Feet formula data
    /// </summary>
    public class FormulaJoistLinealFeetModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Symbol tree/database that holds the formula data
        /// </summary>
        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }

        /// <summary>
        /// The Ceiling Joist Lineal Feet formula object
        /// </summary>
        [NotNull]
        protected FormulaJSTLF FormulaJSTLF { get; set; }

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
        /// Constructor for joist lineal ft model
        /// </summary>
        /// <param name="storage">symbol tree/database that holds the formula data</param>
        /// <param name="outFormulaData">not used</param>
        public FormulaJoistLinealFeetModel([CanBeNull] ABSymbolTree3Doc storage, [CanBeNull] Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaJSTLF = new FormulaJSTLF(storage);
            // Defaults are set by UpdateViewComboBoxValues before InitStorage replaces them with
            // the stored spacing; swapping these two calls would lose the stored value.
            UpdateViewComboBoxValues();
            InitStorage();
        }
        /// <summary>
        /// retrieve the JSTLF object values and put them into the correct data model variables
        /// </summary>
        private void InitStorage()
        {
            Name = FormulaJSTLF.Alias;
            Length = FormulaJSTLF.Length * 1524;
            Width = FormulaJSTLF.Width * 1524;
            // Each stored value is scaled by 1524 here and divided by 1524 in SaveOffVars; for
            // example, 1.0 shows as 1524 and saves back as 1.0.
            JoistCenterCBSelectedValue = FormulaJSTLF.JoistCenter * 1524;
            // The checked cast throws OverflowException when Count is outside the int range, and
            // any fraction of Count is truncated.
            Quantity = checked((int)FormulaJSTLF.Count);
        }
        /// <summary>
        /// returns the info title
        /// </summary>
        /// <returns>get the info title from the resource file</returns>
        public override string GetInfoTitle()
        {
            return RS.FRMLA_JSTLF_DESC;
        }
        /// <summary>
        /// returns the info text
        /// </summary>
        /// <returns>get the info text from the resource file</returns>
        public override string GetInfoText()
        {
            return RS.PROJCALCFORMULA_UI_JSTLF_INFO;
        }
        /// <summary>
        /// Calculates the formula answer
        /// </summary>
        /// <returns>the formula answer</returns>
        public override double Answer()
        {
            return FormulaJSTLF.Answer;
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
                    ShowMessage(false, RS.PROJCALCFORMULA_UI_JSTLF_ERROR, (result, messageBoxModel) =>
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
                // The name falls back to the formula's default before the message is shown.
                this.Name = FormulaJSTLF.DfltName;
            }
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
            {
                message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
            // HandleZero is reached only when neither the name check nor the quantity check added
            // a message.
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
            FormulaJSTLF.Alias = this.Name;
            FormulaJSTLF.Length = this.Length / 1524d;
            FormulaJSTLF.Width = this.Width / 1524d;
            FormulaJSTLF.JoistCenter = JoistCenterCBSelectedValue / 1524d;
            FormulaJSTLF.Count = (double)Quantity;
            // The answer is recalculated before SetAllVars writes the values back.
            FormulaJSTLF.Calculate();
            FormulaJSTLF.SetAllVars();
        }
        /// <summary>
        /// Updates the data in the combo boxes
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            JoistCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (JoistCenterCBSource.Count > 0)
                JoistCenterCBSelectedValue = JoistCenterCBSource[0].Value;
        }
    }
}
