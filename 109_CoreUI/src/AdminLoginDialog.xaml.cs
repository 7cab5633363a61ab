using System.Security.Principal;
using System.Windows;
using Core.MP.Presenter;
using System.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
    public class AdminLoginDialogViewWrapper : WindowBase<AdminLoginDialogPresenter, Core.MP.Model.AdminLoginDialogModel> { }

    /// <summary>
    /// Interaction logic for AdminLoginDialogView.xaml
    /// </summary>
    public partial class AdminLoginDialogView : AdminLoginDialogViewWrapper
    {
        #region Constructor

        public AdminLoginDialogView()
        {
            InitializeComponent();
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        #endregion

        /// <summary>
        /// The presenter reads the password straight from the PasswordBox on request instead of
        /// through a binding.
        /// </summary>
        protected override void OnInitialize([NotNull] AdminLoginDialogPresenter presenter)
        {
            base.OnInitialize(presenter);

            _presenter.SetFocus += SetFocus;
            _presenter.GetPassword += () => this._password.Password;

            // Focus goes to the password box as soon as the presenter is attached.
            SetFocus();
        }

        private void SetFocus()
        {
            _password.Focus();
        }
    }
}
