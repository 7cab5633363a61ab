// Written for the build: code of CompanyNameView.xaml, joined to CompanyNamePresenter as ContactNameView joins
// ContactNamePresenter (control names, message and focus delegates, phone control, name-leave quick code).
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.UI.Contact
{
    public partial class CompanyNameView : ControlBase, IViewControl<CompanyNamePresenter, CompanyNameModel>
    {
        /// <summary>
        /// Set once by Initialize. SetFocus and NameLeave read it without a null check, so they
        /// must not run before Initialize; only OnDetatchEvents allows it to be null.
        /// </summary>
        private CompanyNamePresenter _presenter;

        public CompanyNameView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull] CompanyNamePresenter presenter)
        {
            _presenter = presenter;
            // The phone control gets its own presenter, built over the presenter's PhoneModel.
            // Phone input is therefore held in that model, not in this view.
            _phoneControl.Initialize(new PhoneControlPresenter(_presenter.PhoneModel));
            // DataContext is set before Initialized runs. FillFields runs last, once the control
            // names, delegates, lengths, quick-code visibility and phone control are in place, so
            // the fields are filled into controls that are already set up.
            DataContext = _presenter;

            _presenter.Initialized();
            // SetFocus compares incoming names against these same presenter properties. They must
            // hold the controls' names before the presenter asks for focus.
            _presenter.NameControlName = _inputName.Name;
            _presenter.EmailControlName = _inputEmail.Name;
            _presenter.QuickCodeControlName = _inputQuickCode.Name;
            _presenter._viewMessageBox += ShowMessageBox;
            _presenter._viewSetFocus += SetFocus;

            _inputName.MaxLength = _presenter.NameMaxLength;
            _inputQuickCode.MaxLength = _presenter.CodeMaxLength;
            _inputEmail.MaxLength = _presenter.EmailMaxLength;
            if (_presenter.NoQuickCode)
            {
                _labelQuickCode.Visibility = Visibility.Collapsed;
                _inputQuickCode.Visibility = Visibility.Collapsed;
            }
            _presenter.InitPhoneControl();
            _presenter.FillFields();
        }

        /// <summary>
        /// Removes the two delegates added in Initialize so the presenter no longer calls into this
        /// view. The null check covers a view that is detached without Initialize having run.
        /// </summary>
        protected override void OnDetatchEvents()
        {
            if (_presenter != null)
            {
                _presenter._viewMessageBox -= ShowMessageBox;
                _presenter._viewSetFocus -= SetFocus;
            }
            base.OnDetatchEvents();
        }

        private void ShowMessageBox(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }

        private void SetFocus([NotNull] string controlName, bool simpleFocus)
        {
            // Checks the quick-code name first, then the email name. Any other name, including an
            // unknown one, falls back to the name box. For example, SetFocus(EmailControlName,
            // false) focuses the email box and selects all of its text.
            var box = controlName.Equals(_presenter.QuickCodeControlName) ? _inputQuickCode
                    : controlName.Equals(_presenter.EmailControlName) ? _inputEmail : _inputName;
            box.Focus();
            if (!simpleFocus)
                box.SelectAll();
        }

        private void NameLeave(object sender, RoutedEventArgs e)
        {
            // Forwards the leave event, with its sender and arguments unchanged, to the presenter.
            _presenter.InputNameLeave(sender, e);
        }
    }
}
