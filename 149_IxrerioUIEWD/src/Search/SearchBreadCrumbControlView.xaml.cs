/*
 * Code-behind for a breadcrumb view that loads its markup when constructed and takes the view
 * model passed to Initialize as the DataContext for its bindings.
 */
using System.Windows;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchBreadCrumbControlView: Core.UI.ControlBase
    {
        public SearchBreadCrumbControlView()
        {
            InitializeComponent();
        }

        public void Initialize(SearchBreadCrumbControlViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }
}
