/*
 * Gives a formula-list dialog access to its CalculatorFormulaListModel without holding any state
 * of its own. Each event accessor subscribes or unsubscribes directly on the model. The properties
 * read or write model members, and each button or selection method calls the matching model
 * method. Initialized does nothing.
 */
using static Core.Data.CalculatorData;
using Core.MP.Model;
using Core.Sys;
using System.Collections.Generic;

namespace Core.MP.Presenter
{
    public class CalculatorFormulaListPresnter : PresenterDialog<CalculatorFormulaListModel>
    {
        /// <summary>
        /// Handlers are kept on the model, so they stay attached for as long as the model does,
        /// whatever happens to this presenter.
        /// </summary>
        public event CalculatorFormulaListModel.FormulaListUpdatedDelegate FormulaListUpdated
        {
            add { _model.FormulaListUpdated += value; }
            remove { _model.FormulaListUpdated -= value; }
        }

        public event CalculatorFormulaListModel.DisplayInfoDelegate DisplayInfo
        {
            add { _model.DisplayInfo += value; }
            remove { _model.DisplayInfo -= value; }
        }

        public event CalculatorFormulaListModel.CloseFormDelegate CloseForm
        {
            add { _model.CloseForm += value; }
            remove { _model.CloseForm -= value; }
        }

        public event CalculatorFormulaListModel.FormulaListClosedDelegate CalcFormulaListClosed
        {
            add { _model.CalcFormulaListClosed += value; }
            remove { _model.CalcFormulaListClosed -= value; }
        }

        public CalculatorFormulaListPresnter(CalculatorFormulaListModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public List<CalculationFormulaListData> FormulaList { get { return _model.FormulaList; } }

        /// <summary>
        /// Write-only: assigning hands the formula set to the model's SetFormulaList, and there is
        /// no getter to read it back.
        /// </summary>
        public Formulas Formulas
        {
            set { _model.SetFormulaList(value); }
        }

        public string SelectedFormula { get { return _model.SelectedFormula; } }

        public void FormulaListClosed(bool dialogResult)
        {
            _model.FormulaListClosed(dialogResult);
        }

        public void OkButtonClicked()
        {
            _model.OkButtonClicked();
        }

        public void CancelButtonClicked()
        {
            _model.CancelButtonClicked();
        }

        /// <summary>
        /// The view's selected row is stored on the model as SelectedFormulaListData, while
        /// SelectedFormula reads the model's separate string property.
        /// </summary>
        public void SelectedFormulaChanged(CalculationFormulaListData data)
        {
            _model.SelectedFormulaListData = data;
        }
    }
}
