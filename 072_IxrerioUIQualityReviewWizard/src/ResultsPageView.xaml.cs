/*
 * Results grid code-behind that commits combo box selections to the bound data, but only for the
 * currently selected row. A bubbling SelectionChanged handler finds the RadComboBox, its enclosing
 * cell and row, and the page's QualityReviewGroupViewModel. It writes the value only when all four
 * are found and the row's item is the view model's SelectedRow.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class ResultsPageView
    {      
        #region Construction

        public ResultsPageView()
        {
            InitializeComponent();
            this.AddHandler(ComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(ComboSelectionChanged));
        }

        private void ComboSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            RadComboBox comboBox = args.OriginalSource as RadComboBox;
            GridViewCell cell = (args.OriginalSource as RadComboBox).ParentOfType<GridViewCell>();

            GridViewRow row = (args.OriginalSource as RadComboBox).ParentOfType<GridViewRow>();
            QualityReviewGroupViewModel vm = this.DataContext as QualityReviewGroupViewModel;
            
            if (cell != null && comboBox != null && vm != null && row != null)
            {
                // Both sides are cast to object so that reference identity is compared. Selection
                // changes raised in any row other than SelectedRow are ignored and leave their
                // items unchanged.
                if ((object)(row.DataContext as QrResultsRow) == (object)vm.SelectedRow)
                {
                    cell.Value = comboBox.SelectedItem;
                    // Writes the cell's editor value back to the bound QrResultsRow immediately.
                    cell.DataColumn.UpdateSourceWithEditorValue(cell);
                }                
            }
        }
        #endregion
    }
}
