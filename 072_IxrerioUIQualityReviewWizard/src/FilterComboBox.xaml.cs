/*
 * Code-behind for a combo box whose ViewModel property wraps its data context as a filter tree
 * view model.
 */
namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class FilterComboBox
    {
        public Ixrerio.MP.QualityReviewWizard.ViewModel.FilterTreeViewModel ViewModel
        {
            get { return DataContext as Ixrerio.MP.QualityReviewWizard.ViewModel.FilterTreeViewModel; }
            set { DataContext = value; }
        }

        public FilterComboBox()
        {
            InitializeComponent();
        }

        private void FilterComboBox_OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Every data context change is passed to the inner tree view, so both share one view
            // model; other types become null.
            _treeView.ViewModel = e.NewValue as Ixrerio.MP.QualityReviewWizard.ViewModel.FilterTreeViewModel;
        }
    }
}
