/*
 * Connects a vaulted ceiling calculation in FormulaVRF to view properties: length, width, rise, a
 * quantity, and a rafter width and rafter spacing chosen from two combo box lists. The constructor
 * fills both lists, then loads stored values, multiplying dimensions by 1524 and taking Quantity
 * from Count unscaled. ValidateValues limits the quantity against the length and spacing, and
 * CheckForZero requires a name and a nonzero quantity. SaveOffVars writes everything back,
 * dimensions divided by 1524, before calling Calculate and SetAllVars.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaVaultedCeilingModel: BaseFormulaControlModel
    {
        /// <summary>
        /// Each constant holds the exact name of the property whose setter passes it to OnChange.
        /// </summary>
        internal const string RISE_PROPERTY = "Rise";
        internal const string RAFTER_CENTER_PROPERTY = "RafterCenterCBSelectedValue";
        internal const string RAFTER_WIDTH_PROPERTY = "RafterWidthCBSelectedValue";
        #region private members
        private double _rise;

        private List<XPertItemsSource> _rafterCenterCBSource;
        private double _rafterCenterCBSelectedValue;

        private List<XPertItemsSource> _rafterWidthCBSource;
        private double _rafterWidthCBSelectedValue;
        #endregion

        protected ABSymbolTree3Doc Storage { get; [param: NotNull]set; }
        protected FormulaVRF FormulaVRF { get; [param: NotNull]set; }

        public double Rise
        {
            get { return _rise; }
            [param: NotNull]set
            {
                _rise = value;
                OnChange(RISE_PROPERTY);
            }
        }
        internal List<XPertItemsSource> RafterCenterCBSource
        {
            get { return _rafterCenterCBSource; }
            [param: NotNull]set
            {
                _rafterCenterCBSource = value;
                OnChange("RafterCenterCBSource");
            }
        }
        internal double RafterCenterCBSelectedValue
        {
            get { return _rafterCenterCBSelectedValue; }
            [param: NotNull]set
            {
                _rafterCenterCBSelectedValue = value;
                OnChange(RAFTER_CENTER_PROPERTY);
            }
        }
        internal List<XPertItemsSource> RafterWidthCBSource
        {
            get { return _rafterWidthCBSource; }
            [param: NotNull]set
            {
                _rafterWidthCBSource = value;
                OnChange("RafterWidthCBSource");
            }
        }
        internal double RafterWidthCBSelectedValue
        {
            get { return _rafterWidthCBSelectedValue; }
            [param: NotNull]set
            {
                _rafterWidthCBSelectedValue = value;
                OnChange(RAFTER_WIDTH_PROPERTY);
            }
        }
        public FormulaVaultedCeilingModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            this.Storage = storage;
            this.FormulaVRF = new FormulaVRF(storage);
            UpdateViewComboBoxValues();
            // InitStorage runs after UpdateViewComboBoxValues, so the stored rafter width and
            // spacing replace the first-item defaults.
            InitStorage();
        }
        private void InitStorage()
        {
            this.Name = FormulaVRF.Alias;
            Length = FormulaVRF.Length * 1524d;
            Width = FormulaVRF.Width * 1524d;
            Rise = FormulaVRF.Rise * 1524d;
            RafterWidthCBSelectedValue = FormulaVRF.RafterWidth * 1524d;
            RafterCenterCBSelectedValue = FormulaVRF.RafterCenter * 1524d;
            // The checked conversion throws OverflowException instead of wrapping when Count is
            // outside the int range.
            Quantity = checked((int)FormulaVRF.Count);
        }

        public override double Answer()
        {
            return FormulaVRF.Answer;
        }
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            // The limit is twice one more than the number of spacings along the length: a length
            // of 12000 and a spacing of 600 give (20 + 1) * 2 = 42, so a quantity of 43 fails. A
            // failure shows the message and returns without calling HandleValidate, and nothing is
            // corrected. With a zero spacing and a positive length the limit is infinite, so the
            // check passes.
            if (Quantity > (Length / RafterCenterCBSelectedValue + 1) * 2)
            {
                if (ShowMessage != null)
                    ShowMessage(false, RS.PROJCALCFORMULA_UI_VRF_RAFTER_ERROR, (result, MessageBoxModel) =>
                    {

                    });
                return;
            }
            if (HandleValidate != null)
                HandleValidate(true);
        }
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string message;
            message = "";
            if (string.IsNullOrEmpty(Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                this.Name = FormulaVRF.DfltName;
            }
            // A zero quantity adds its message on a new line, so the message starts with a newline
            // when the name was present.
            if (Quantity == 0)
            {
                message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
            }
            if (message.Length > 0)
            {
                if (ShowMessage != null)
                    ShowMessage(false, message, (result, MessageBoxModel) =>
                    {
                        SetFocus();
                    });
            }
            else if (HandleZero != null)
                HandleZero(true);
        }
        public override void SaveOffVars()
        {
            FormulaVRF.Alias = this.Name;
            FormulaVRF.Length = Length / 1524d;
            FormulaVRF.Width = Width / 1524d;
            FormulaVRF.Rise = Rise / 1524d;
            FormulaVRF.RafterWidth = RafterWidthCBSelectedValue/ 1524d;
            FormulaVRF.RafterCenter = RafterCenterCBSelectedValue/ 1524d;
            // Quantity goes to Count without scaling, unlike the dimensions above it.
            FormulaVRF.Count = Quantity;

            FormulaVRF.Calculate();
            FormulaVRF.SetAllVars();
        }

        /// <summary>
        /// Each list's first Value becomes the selection only when that list is non-empty; an empty
        /// list leaves the previous selection in place.
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
            if (RafterWidthCBSource.Count > 0)
            {
                RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;
            }

            RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (RafterCenterCBSource.Count > 0)
            {
                RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
            }            
        }
    }
}
