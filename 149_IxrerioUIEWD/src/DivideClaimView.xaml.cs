/*
 * Dialog opened over the shared distribution view model that chooses between dividing only the
 * selected items or all of them. When nothing is selected, the selected-only option is disabled
 * and "all" is preselected; cancelling resets the chosen users before closing.
 */
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for DivideClaimView.xaml
    /// </summary>
    public partial class DivideClaimView
    {
        #region Constructor and Initialize
        public DivideClaimView()
        {
            InitializeComponent();
        }

        public override void OnInitialize(DistributeClaimViewModel vm)
        {
            if (vm == null) return;
            var isItemSelected = vm.IsItemSelected;
            _divideChecked.IsChecked = isItemSelected;
            _divideChecked.IsEnabled = isItemSelected;
        
            _divideAll.IsChecked = !isItemSelected;
            
            // The user list binds to its own resource view model, taken from the shared one.
            _users.DataContext = vm.GetUserResourceViewModel();
        }
        #endregion

        private void _cancel_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ResetSelectedUsers();
            Close();
        }

        private void _divideChecked_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.DivideAll = false;
        }

        private void _divideAll_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.DivideAll = true;
        }
    }
}
