/*
 * Registration window code-behind: initialization subscribes to three presenter events, letting
 * the presenter show a warning over this window, move focus to the control for a given
 * RegistrationField, and read the zip control's current SkippedInputPositions. CleanUp detaches
 * the warning and focus handlers and has to be called by whoever owns the window.
 */
using System.Windows.Controls;
using Core.MP.VelmeRo.Presenter;

namespace Core.UI.VelmeRo
{
    using Core.MP.Model;
    using Core.MP.VelmeRo.Model;
    using Core.Sys;

    /// <summary>
    /// Closes the generic WindowBase over the registration presenter and model, giving the partial
    /// class below a non-generic base.
    /// </summary>
    public class RegistrationViewWrapper : WindowBase<RegistrationPresenter, RegistrationModel>
    {
    }

    /// <summary>
    /// RegistrationView is the code-behind for its corresponding xaml
    /// </summary>
    public partial class RegistrationView : RegistrationViewWrapper
    {
        public RegistrationView()
        {
            // ***REQUIRED: must be first to intialize the wpf controls.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handlers attach to the parameter but CleanUp detaches from _presenter, so the two must
        /// be the same object for CleanUp to work.
        /// </summary>
        protected override void OnInitialize([NotNull]RegistrationPresenter presenter)
        {
            base.OnInitialize(presenter);

            // subscribe to events
            presenter.ShowMessage += this.ShowWarning;
            presenter.Focus += this.Focus;
            // The lambda reads SkippedInputPositions each time the event is raised, so the
            // presenter gets the value current at that moment.
            presenter.ZipSkipInputPos += () => _zip.SkippedInputPositions;
        }

        /// <summary>
        /// Nothing in this class calls CleanUp; while the handlers stay attached, the presenter's
        /// events keep a reference to this window.
        /// </summary>
        public void CleanUp()
        {
            // unsubscribe to events
            _presenter.ShowMessage -= this.ShowWarning;
            _presenter.Focus -= this.Focus;
        }

        void ShowWarning([NotNull]string message)
        {
            // The warning is owned by this window.
            MessageBoxNew.Warning(this, message);
        }

        /// <summary>
        /// Maps each RegistrationField to its input control, for example Zip focuses _zip; a value
        /// with no case leaves focus unchanged.
        /// </summary>
        void Focus(MP.VelmeRo.RegistrationField field)
        {
            switch (field)
            {
                case MP.VelmeRo.RegistrationField.CompanyName:
                    _companyName.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.UserName:
                    _userName.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Address1:
                    _address1.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Address2:
                    _address2.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Address3:
                    _address3.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.City:
                    _city.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.State:
                    _state.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Zip:
                    _zip.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.County:
                    _county.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Country:
                    _country.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Phone:
                    _phone.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.PhoneExt:
                    _phoneExt.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Fax:
                    _fax.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Email:
                    _email.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.EmailConfirm:
                    _emailConfirm.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.Contact:
                    _contact.Focus();
                    break;
                case MP.VelmeRo.RegistrationField.VelmeRo:
                    _velmeRo.Focus();
                    break;
            }
        }
    }
}
