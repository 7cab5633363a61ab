/*
 * A dialog that lists calculator formulas in a grid and lets the user pick one, with the presenter
 * holding the list, the selection and the OK and cancel logic. The window builds its three
 * columns, subscribes to the presenter's list-updated, info and close events, and shows the
 * presenter's current list before base initialization runs. Selecting a row tells the presenter
 * and enables OK, and double-activating a row acts as selecting it and pressing OK. The presenter
 * ends the dialog by raising CloseForm, and only a true result is reported back to the presenter
 * when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Core.MP.Presenter;
using Core.MP.Model;
using System.ComponentModel;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Core.UI;

namespace Core.UI
{
    public class CalculatorFormulaListWrapper : WindowBase<CalculatorFormulaListPresnter, CalculatorFormulaListModel> { }

    public partial class CalculatorFormulaList : CalculatorFormulaListWrapper
    {
        private GridViewDataColumn _formulaCol;
        private GridViewDataColumn _descCol;
        private GridViewDataColumn _infoCol;

        public CalculatorFormulaList()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Height;
        }

        protected override void OnInitialize(Core.MP.Presenter.CalculatorFormulaListPresnter presenter)
        {
            // The grid and the event handlers must be ready before the first list is shown and
            // before the base class finishes initializing.
            Init();

            DisplayFormulas(_presenter.FormulaList);

            base.OnInitialize(presenter);
        }

        private void Init()
        {           
            CreateGrid();
            InitEvents();
        }

        private void InitEvents()
        {
            _presenter.FormulaListUpdated += new CalculatorFormulaListModel.FormulaListUpdatedDelegate(_presenter_FormulaListUpdated);
            _presenter.DisplayInfo += new CalculatorFormulaListModel.DisplayInfoDelegate(_presenter_DisplayInfo);
            _presenter.CloseForm += new CalculatorFormulaListModel.CloseFormDelegate(_presenter_CloseForm);
        }

        private void DisplayInfo(string info)
        {
            // Null and empty text both clear the info box.
            _infoTB.Text = string.IsNullOrEmpty(info) ? string.Empty : info;
        }

        private void DisplayFormulas(List<CalculationFormulaListData> formulaList)
        {
            // A null or empty list leaves the grid's current ItemsSource in place rather than
            // clearing it.
            if (formulaList != null && formulaList.Count > 0)
            {
                _formulaGrid.ItemsSource = formulaList;
                _formulaGrid.UpdateLayout();
            }
        }

        private void CreateGrid()
        {
            _formulaGrid.AutoGenerateColumns = false;

            // Columns are created once and reused, so calling CreateGrid again only resets their
            // settings.
            if (_formulaCol == null)
                _formulaCol = new GridViewDataColumn();

            _formulaCol.UniqueName = "Formula";
            _formulaCol.Header = "Formula";

            _formulaCol.IsGroupable = false;
            _formulaCol.IsFilterable = false;
            _formulaCol.IsReadOnly = true;
            _formulaCol.MinWidth = 90.0;

            if (_descCol == null)
                _descCol = new GridViewDataColumn();

            _descCol.UniqueName = "Desc";
            _descCol.Header = "Description";

            _descCol.IsGroupable = false;
            _descCol.IsFilterable = false;
            _descCol.IsReadOnly = true;
            _descCol.MinWidth = 344.0;

            if (_infoCol == null)
                _infoCol = new GridViewDataColumn();

            _infoCol.UniqueName = "Info";
            _infoCol.Header = "Info";

            // The Info column is hidden and capped at 1 pixel wide, so it stays in the grid
            // without taking space or being resized.
            _infoCol.IsVisible = false;
            _infoCol.IsGroupable = false;
            _infoCol.IsFilterable = false;
            _infoCol.IsResizable = false;
            _infoCol.MaxWidth = 1.0;

            // Clearing first keeps a repeated CreateGrid from adding the same columns twice.
            _formulaGrid.Columns.Clear();
            _formulaGrid.Columns.Add(_formulaCol);
            _formulaGrid.Columns.Add(_descCol);
            _formulaGrid.Columns.Add(_infoCol);

            _formulaGrid.Width = 480.0;
            _formulaGrid.ShowGroupPanel = false;
        }

        private void RowSelectionChanged()
        {
            // A null selection, or an item of another type, takes the else branch: OK is disabled
            // and the info text is cleared.
            CalculationFormulaListData data = _formulaGrid.SelectedItem as CalculationFormulaListData;
            if (data != null)
            {
                // The presenter is told before OK is enabled; any info it raises comes back
                // through DisplayInfo.
                _presenter.SelectedFormulaChanged(data);
                     
                _okBtn.IsEnabled = true;
            }
            else
            {
               
                _okBtn.IsEnabled = false;
                DisplayInfo(string.Empty);
            }
        }
      
        public string SelectedFormula
        {
            get
            {
                // Read from the presenter, so it reflects the last row passed to
                // SelectedFormulaChanged.
                return _presenter.SelectedFormula;
            }
        }

        private void _formulaGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            RowSelectionChanged();
        }

        private void _okBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.OkButtonClicked();
        }

        private void _cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.CancelButtonClicked();
        }

        private void _presenter_CloseForm(bool value)
        {
            // DialogResult is set before Close so the Closed handler can read the outcome.
            this.DialogResult = new bool?(value);
            this.Close();
        }

        private void _presenter_DisplayInfo(string displayText)
        {
            DisplayInfo(displayText);
        }

        private void _presenter_FormulaListUpdated(List<CalculationFormulaListData> formulaList)
        {
            DisplayFormulas(formulaList);
        }

        private void _calculatorFormulaListWindow_Closed(object sender, EventArgs e)
        {
            // No result or false counts as cancelled; only true reaches FormulaListClosed, so
            // cancelling notifies the presenter of nothing.
            bool result = DialogResult.GetValueOrDefault(false);

            if (result) { _presenter.FormulaListClosed(true); }
        }

        private void _formulaGrid_RowActivated(object sender, RowEventArgs e)
        {
            // Marked handled so the grid does no further processing of the activation, then the
            // row is selected and OK is pressed in that order, so the presenter already holds the
            // formula when it handles OK.
            e.Handled = true;

            RowSelectionChanged();

            _presenter.OkButtonClicked();
        }
    }
}
