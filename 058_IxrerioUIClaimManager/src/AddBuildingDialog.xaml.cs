/*
 * A dialog window whose title switches between add and edit wording based on the presenter's
 * AddingNew flag. Its OK and Cancel buttons pass the decision to the presenter.
 */
using System.Windows;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager {
    #region AddBuildingDialogWrapper Class

    public class AddBuildingDialogWrapper : Core.UI.WindowBase<AddBuildingPresenter, AddBuildingModel> { }

    #endregion

    /// <summary>
    /// Interaction logic for AddBuildingDialog.xaml
    /// </summary>
    public partial class AddBuildingDialog : AddBuildingDialogWrapper {
        public AddBuildingDialog() {
            InitializeComponent();
        }

        protected override void OnInitialize(AddBuildingPresenter presenter) {
            base.OnInitialize(presenter);
            // Without a presenter, the title stays as defined in the XAML.
            if (presenter != null) {
                this._mainWindow.Title = presenter.AddingNew ? Data.Res.RS.XC_CM_BWKST_ADD_WKSHT : Data.Res.RS.XC_CM_BWKST_EDIT_WKSHT;
            }
        }

        /// <summary>
        /// The dialog only forwards the click; what OK and Cancel do is left to the presenter.
        /// </summary>
        private void OnOkClicked(object sender, RoutedEventArgs e) {
            _presenter.DoOk();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e) {
            _presenter.DoCancel();
        }
    }
}
