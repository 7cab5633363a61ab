/*
 * Binds the users dialog view to a window base typed by its presenter and model, and focuses the
 * users control once initialized.
 */
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Core.UI.VelmeRo {
    public class UsersDialogWrapper : WindowBase<UsersDialogPresenter, UsersDialogModel> {
    	public UsersDialogWrapper() : base() {}
    }

    /// <summary>
    /// Interaction logic for UsersDialogView.xaml
    /// </summary>
    public partial class UsersDialogView {

        public UsersDialogView() {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] UsersDialogPresenter presenter) {
            base.OnInitialize(presenter);

            // Runs after base initialization, so keyboard input starts in the users control.
            _users.Focus();
        }
    }
}
