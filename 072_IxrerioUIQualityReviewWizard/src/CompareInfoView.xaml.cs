/*
 * Pushes combo box choices in the compare-info grid straight into the bound data. A handler for
 * the bubbling SelectionChanged event finds the RadComboBox that raised it and its enclosing
 * GridViewCell, writes the selection into the cell, and commits it to the source.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class CompareInfoView
    {
        #region Construction
        
        public CompareInfoView()
        {
            InitializeComponent();

            // Registering on the view itself catches SelectionChanged bubbling up from every combo
            // box inside it, including those in grid cells created after construction.
            AddHandler(ComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(comboSelectionChanged));
        }

        #endregion

        private void comboSelectionChanged(object sender, SelectionChangedEventArgs args)
        {           
            RadComboBox comboBox = args.OriginalSource as RadComboBox;                      
            GridViewCell cell = (args.OriginalSource as RadComboBox).ParentOfType<GridViewCell>();

            if (cell != null && comboBox != null)
            {
                cell.Value = comboBox.SelectedItem;
                // Writes the cell's editor value back to the bound item right away, without
                // waiting for the cell to leave edit mode.
                cell.DataColumn.UpdateSourceWithEditorValue(cell);
            }
            
        }  
    }
}
