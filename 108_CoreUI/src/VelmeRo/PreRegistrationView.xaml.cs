/*
 * Code-behind for a pre-registration window: initialization hands the presenter delegates that
 * focus the email or security-code box and warn about an invalid email address, and closing the
 * window clears them again.
 */
namespace Core.UI.VelmeRo
{
    using System;
    using System.Windows.Controls;
    using Core.Data.Res;
    using Core.MP.Model;
    using Core.MP.VelmeRo.Model;
    using Core.MP.VelmeRo.Presenter;

    public class PreRegistrationViewWrapper : WindowBase<PreRegistrationPresenter, PreRegistrationModel>
    {
    }

    /// <summary>
    /// Interaction logic for PreRegistrationView.xaml
    /// </summary>
    public partial class PreRegistrationView : PreRegistrationViewWrapper
    {
        public PreRegistrationView()
        {
            // ***REQUIRED: must be first to intialize the wpf controls.
            this.InitializeComponent();
        }

        protected override void OnInitialize(PreRegistrationPresenter presenter)
        {
            base.OnInitialize(presenter);

            // Method groups bind to these specific controls, so the presenter moves focus without
            // referring to them.
            _presenter.FocusOnEmailInView = _email.Focus;
            _presenter.FocusOnSecurityCodeInView = _securityCode.Focus;
            _presenter.EmailIsRequired = this.EmailIsRequired;
        }

        void EmailIsRequired()
        {
            // The warning is shown without an owner window.
            MessageBoxNew.WarningNoParent(RS.INVALID_EMAIL_ADDRESS);
        }

        protected override void OnClosed(EventArgs e)
        {
            // free memory cleanup
            _presenter.FocusOnEmailInView = null;
            // Clearing the delegates before the base close drops the presenter's references to
            // this window and its controls.
            _presenter.FocusOnSecurityCodeInView = null;
            _presenter.EmailIsRequired = null;

            base.OnClosed(e);
        }
    }
}
