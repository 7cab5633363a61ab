/*
 * Turns a Formulas collection into a list of CalculationFormulaListData entries for a formula
 * picker, and tracks which entry is selected. Changes reach the view through internal events:
 * FormulaListUpdated for a new list, DisplayInfo for the selection's info text, CloseForm for OK
 * and Cancel, and CalcFormulaListClosed for the final choice.
 */
using System.Collections.Generic;
using static Core.Data.CalculatorData;
using Core.Sys;

namespace Core.MP.Model
{
    public class CalculatorFormulaListModel : IModel
    {
        private List<CalculationFormulaListData> _formulaList = new List<CalculationFormulaListData>();

        /// <summary>
        /// The list is filled before any handler can subscribe, so the FormulaListUpdated raised
        /// from here reaches no one; readers take FormulaList directly.
        /// </summary>
        public CalculatorFormulaListModel(Formulas formulas)
        {
            SetFormulaList(formulas);
        }

        private CalculationFormulaListData _selectedFormulaListData;

        public CalculationFormulaListData SelectedFormulaListData
        {
            get { return _selectedFormulaListData; }
            // The new value must not be null while DisplayInfo has a handler, because its Info is
            // read to raise the event.
            set
            {
                _selectedFormulaListData = value;
                if (DisplayInfo != null) DisplayInfo(SelectedFormulaListData.Info);
            }
        }

        /// <summary>
        /// Requires a selection; with none it throws a NullReferenceException.
        /// </summary>
        public string SelectedFormula
        {
            get { return _selectedFormulaListData.Formula; }
        }

        public List<CalculationFormulaListData> FormulaList
        {
            get { return _formulaList; }
            // Clears the previous list before replacing it, so anything holding a reference to the
            // old list sees it emptied.
            set
            {
                _formulaList.Clear();
                _formulaList = value;
                if (FormulaListUpdated != null) FormulaListUpdated(FormulaList);
            }
        }

        internal void SetFormulaList(Formulas formulas)
        {
            // A null collection, or one with no formulas, leaves the current list and selection as
            // they are.
            if (formulas != null)
            {
                List<CalculationFormulaListData> data = new List<CalculationFormulaListData>();

                foreach (Formula formula in formulas)
                {
                    data.Add(new CalculationFormulaListData(formula.Name, formula.Desc, formula.Info));
                }

                if (data.Count > 0)
                    FormulaList = data;
            }
        }

        #region Delegates

        public delegate void FormulaListUpdatedDelegate(List<CalculationFormulaListData> formulaList);

        public delegate void DisplayInfoDelegate(string displayText);

        public delegate void CloseFormDelegate(bool dialogResult);

        public delegate void FormulaListClosedDelegate(bool dialogResult, string formula);

        #endregion

        #region Events

        internal event FormulaListUpdatedDelegate FormulaListUpdated;

        internal event DisplayInfoDelegate DisplayInfo;

        internal event CloseFormDelegate CloseForm;

        internal event FormulaListClosedDelegate CalcFormulaListClosed;

        #endregion

        #region Callers

        /// <summary>
        /// Passes a null formula when nothing has been selected.
        /// </summary>
        internal void FormulaListClosed(bool dialogResult)
        {
            if (CalcFormulaListClosed != null) CalcFormulaListClosed(dialogResult, _selectedFormulaListData != null ? SelectedFormula : null);
        }

        /// <summary>
        /// OK and Cancel only ask the view to close, passing true or false as the dialog result.
        /// </summary>
        internal void OkButtonClicked()
        {
            if (CloseForm != null) CloseForm(true);
        }

        internal void CancelButtonClicked()
        {
            if (CloseForm != null) CloseForm(false);
        }

        #endregion
    }
}
