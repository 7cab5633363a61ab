/*
 * Code-behind for a tree view control whose ViewModel property reads and writes its data context,
 * yielding null when the context is not a filter tree view model.
 */
using Telerik.Windows.Controls;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class FilterTreeView
	{
        public Ixrerio.MP.QualityReviewWizard.ViewModel.FilterTreeViewModel ViewModel
        {
            get { return DataContext as Ixrerio.MP.QualityReviewWizard.ViewModel.FilterTreeViewModel; }
            set { DataContext = value; }
        }

        public FilterTreeView()
        {
            InitializeComponent();
        }
	}
}
