/*
 * Connects a truss calculation in FormulaTR to view properties: the name, length and width from
 * the base model, plus a truss spacing chosen from a combo box list. The constructor fills that
 * list, then loads stored values multiplied by 1524. SaveOffVars divides them by 1524, writes them
 * back, and runs Calculate then SetAllVars, while Answer returns FormulaTR.Answer.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data.Res;
using System.Windows;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaTrussModel:BaseFormulaControlModel
    {
        /// <summary>
        /// Exact name of the property whose setter passes it to OnChange.
        /// </summary>
        internal const string TRUSS_CENTER_PROPERTY = "TrussCenterCBSelectedValue";

        #region private members
        private List<XPertItemsSource> _trussCenterCbSource;
        private double _trussCenterCbSelectedValue;
        #endregion

        protected ABSymbolTree3Doc Storage { get; [param: NotNull]set; }
        protected FormulaTR FormulaTR { get; [param: NotNull]set; }

        internal List<XPertItemsSource> TrussCenterCBSource
        {
            get { return _trussCenterCbSource; }
            [param: NotNull]set
            {
                _trussCenterCbSource = value;
                OnChange("TrussCenterCBSource");
            }
        }
        internal double TrussCenterCBSelectedValue
        {
            get { return _trussCenterCbSelectedValue; }
            [param: NotNull]set
            {
                _trussCenterCbSelectedValue = value;
                OnChange(TRUSS_CENTER_PROPERTY);
            }
        }
        public FormulaTrussModel([CanBeNull]ABSymbolTree3Doc storage)
        {
            this.Storage = storage;
            this.FormulaTR = new FormulaTR(storage);
            // The first list item becomes the selected spacing, but InitStorage runs next and
            // replaces it with the stored TrussCenter multiplied by 1524.
            UpdateViewComboBoxValues();
            InitStorage();
        }
        private void InitStorage()
        {
            this.Name = FormulaTR.Alias;
            Length = FormulaTR.Length*1524d;
            Width = FormulaTR.Width * 1524d;
            TrussCenterCBSelectedValue = FormulaTR.TrussCenter * 1524d;
        }

        public override double Answer()
        {
            return FormulaTR.Answer;
        }

        /// <summary>
        /// No rule applies to these inputs, so HandleValidate(true) is called whenever it is given.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            if (HandleValidate != null)
                HandleValidate(true);
        }

        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string message;
            message = "";
            // A missing name is reported and replaced with the default name; HandleZero is skipped
            // in that case, and SetFocus runs when the message closes.
            if (string.IsNullOrEmpty(Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                this.Name = FormulaTR.DfltName;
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
            FormulaTR.Alias = this.Name;
            FormulaTR.Length = Length/ 1524d;
            FormulaTR.Width = Width / 1524d;
            // Dividing by 1524 undoes the scaling from InitStorage, so a spacing of 2438.4 is
            // saved as 1.6.
            FormulaTR.TrussCenter = TrussCenterCBSelectedValue/ 1524d;
            
            FormulaTR.Calculate();
            FormulaTR.SetAllVars();
        }

        private void UpdateViewComboBoxValues()
        {
            TrussCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
            if (TrussCenterCBSource.Count > 0)
            {
                TrussCenterCBSelectedValue = TrussCenterCBSource[0].Value;
            }          
        }
    }
}
