/*
 * Dialog for viewing and editing one user's information through a UserInfoPresenter.
 * Initialization subscribes to presenter events for focusing the security-group pick list, showing
 * warnings and yes/no/cancel questions, and opening a security-group list. If the presenter asks
 * for it, a contents-scope control is also placed in the dialog. The first Loaded event tells the
 * presenter the view has loaded. Closing removes the handlers and cleans up the contents-scope
 * control. Password edits are passed to the presenter as a SecureString.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.UI;
using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Gives the XAML partial class a non-generic base, since XAML cannot declare a generic base
    /// type directly.
    /// </summary>
    public class UserInfoDialogViewWrapper : WindowBase<UserInfoPresenter, UserInfoModel> { }

    /// <summary>
    /// Interaction logic for UserInfoDialogView.xaml
    /// </summary>
    public partial class UserInfoDialogView : UserInfoDialogViewWrapper
    {
        public UserInfoDialogView()
        {
            InitializeComponent();

            this.SizeToContent = SizeToContent.WidthAndHeight;
            Loaded += WhenLoaded;
            Closed += OnClosedMethod;
        }

        /// <summary>
        /// Detaches the presenter handlers, then lets any contents-scope control release its
        /// resources, and finally unhooks itself from Closed.
        /// </summary>
        private void OnClosedMethod(object sender, EventArgs eventArgs)
        {
            if (_presenter != null)
            {
                _presenter.FocusSecurityGroup -= FocusSecGroup;
                _presenter.ShowWarning -= ShowWarning;
                _presenter.ShowYesNoCancel -= ShowYesNoCancel;
            }

            if (_contentsScopePlaceholder != null)
            {
                var contetnCtrl = _contentsScopePlaceholder.Content as ContentsScopeDeviceRegistration;
                if(contetnCtrl != null)
                {
                    contetnCtrl.CleanUpControl();
                }
            }

            Closed -= OnClosedMethod;
        }

        protected override void OnInitialize([NotNull] UserInfoPresenter presenter)
        {
            presenter.FocusSecurityGroup += FocusSecGroup;
            presenter.ShowWarning += ShowWarning;
            presenter.ShowYesNoCancel += ShowYesNoCancel;
            // Each request opens a new security-group list as a modal dialog owned by this window,
            // so it stays on top of this dialog until it is closed.
            presenter.ShowSecurityGroupSL += (SecurityGroupSLPresenter securitySLPresenter) =>
                {
                    var securityGroupSLView = new SecurityGroupSmartList();
                    securityGroupSLView.Initialize(securitySLPresenter);
                    securityGroupSLView.Owner = this;
                    securityGroupSLView.ShowDialog();
                };

            // The contents-scope control is created only when the presenter says it is visible;
            // otherwise the placeholder stays empty and close cleanup skips it.
            if (presenter.IsContentsScopeVisible)
            {
                var contentsScopeCtrl = new ContentsScopeDeviceRegistration();
                contentsScopeCtrl.Initialize(presenter.ContentsScopeViewModel);

                this._contentsScopePlaceholder.Content = contentsScopeCtrl;
            }

            // LayoutRoot gets the presenter as its DataContext before the base initialization
            // runs.
            LayoutRoot.DataContext = presenter;
            base.OnInitialize(presenter);
        }

        /// <summary>
        /// The handler removes itself, so ViewLoaded runs only on the first Loaded event even if
        /// the window is loaded again.
        /// </summary>
        private void WhenLoaded(object s, object e)
        {
            _presenter.ViewLoaded();
            Loaded -= WhenLoaded;
        }

        private void FocusSecGroup()
        {
            _secPickList.Focus();
        }

        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(this, warning, null);
        }

        private void ShowYesNoCancel(string question, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.YesNoCancelQuestion(this, question, callback);
        }

        /// <summary>
        /// PasswordBox does not expose its password for binding, so each change sends the current
        /// SecurePassword to the presenter.
        /// </summary>
        private void _passwordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            _presenter.EncryptedPassword = _passwordBox.SecurePassword;
        }   
    }
}
