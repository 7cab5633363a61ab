/*
 * Binds the user-licenses dialog view to a window base typed by its presenter and model, and the
 * view only loads its markup.
 */
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
namespace Core.UI.VelmeRo {
    public class UserLicensesDialogWrapper : WindowBase<UserLicensesDialogPresenter, UserLicensesDialogModel> {
    	public UserLicensesDialogWrapper() : base() {}
    }

    /// <summary>
    /// Interaction logic for UserLicensesDialog.xaml
    /// </summary>
    public partial class UserLicensesDialogView {

        public UserLicensesDialogView() {
            InitializeComponent();
        }
    }
}
