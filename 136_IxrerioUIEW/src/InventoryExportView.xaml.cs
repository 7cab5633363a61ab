/*
 * Hosts an inventory export window over its view model. Initialize binds the model as data
 * context, subscribes to its info event and marks the view open. Closing cleanup unsubscribes, so
 * the model no longer refers to the window.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.ViewModel;
using Core.Sys.MVVM;
using Core.MP.Model;

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// Interaction logic for InventoryExportView.xaml
    /// </summary>
    public partial class InventoryExportView : UIWindowBase
    {
        private InventoryExportViewModel _viewModel;

        public InventoryExportView()
        {
            InitializeComponent();
        }

        public void Initialize(InventoryExportViewModel viewModel)
        {
            _viewModel = viewModel;
            this.DataContext = viewModel;

            _viewModel.ShowInfoWithNoParentEvent += ViewModelOnShowInfoWithNoParentEvent;
            // Open, so that OK and Cancel (which set it false) close the window.
            _viewModel.IsViewOpen = true;
        }

        /// <summary>
        /// The null check covers a window that is closed before Initialize has set a view model.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            if (_viewModel != null)
            {
                _viewModel.ShowInfoWithNoParentEvent -= ViewModelOnShowInfoWithNoParentEvent;
            }

            base.OnClosedCleanUp();
        }

        /// <summary>
        /// The text is shown with this window as owner, and the empty callback ignores the answer.
        /// </summary>
        private void ViewModelOnShowInfoWithNoParentEvent(string s)
        {
            MessageBoxNew.Info(this, s, (result, model) => { });
        }
    }
}
