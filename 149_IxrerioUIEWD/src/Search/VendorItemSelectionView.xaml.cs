using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    /// <summary>
    /// Non-generic subclass of WindowBase, so XAML can use it as the base of a window that has
    /// generic type arguments.
    /// </summary>
    public class VendorItemSelectionViewWrapper : WindowBase<VendorItemSelectionViewModel, VendorItemSelectionModel>
    {
        public VendorItemSelectionViewWrapper()
        {
        }
    }

    /// <summary>
    /// View of the Contents items selection dialog. From this component the final selected content item to be inserted will be defined.
    /// </summary>
    public partial class VendorItemSelectionView : VendorItemSelectionViewWrapper
    {
        public VendorItemSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid is bound to the contents view model only; this view takes nothing else from the
        /// selection view model.
        /// </summary>
        protected override void OnInitialize([NotNull] VendorItemSelectionViewModel viewModel)
        {
            _grid.Initialize(viewModel.ContentsViewModel);
        }
    }
}
