using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryReferralEmailViewWrapper : WindowBase<JewelryReferralEmailPresenter, JewelryReferralEmailModel> 
    {
        
    }

    // We derive from the above class just to get the Style applied when the UI is displayed.
    // (Because we don't have a UserControl that gives us DefaultStyleKey)
    // Since the code-behind is handling the events and always takes that role, I don't see any
    // need for the View/Presenter contracts.
    public partial class JewelryReferralEmailView : JewelryReferralEmailViewWrapper 
    {
        private Action CloseAction { get; set; }

        public JewelryReferralEmailView()
        {
            InitializeComponent();

            // Want the form to look like a dialog. 
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = true;

            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Every handler added here must also be removed in CloseAction, or the presenter keeps
        /// this closed window alive.
        /// </summary>
        protected override void OnInitialize([NotNull] JewelryReferralEmailPresenter presenter) 
        {
            presenter.EventLoadFieldValues += LoadFieldValues;
            presenter.EventSaveFieldValues += SaveFieldValues;
            presenter.EventSetFocusToEmail += SetFocusToEmail;
            presenter.EventCloseForm += CloseForm;

            CloseAction += () =>
            {
                presenter.EventLoadFieldValues -= LoadFieldValues;
                presenter.EventSaveFieldValues -= SaveFieldValues;
                presenter.EventSetFocusToEmail -= SetFocusToEmail;
                presenter.EventCloseForm -= CloseForm;
            };

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// Raised by the presenter; copies its label text and e-mail into the controls.
        /// </summary>
        void LoadFieldValues()
        {
            _lblEnterEmailAddress.Text = _presenter.EmailLabelText;
            _txtEmailAddress.Text = _presenter.Email;
        }

        /// <summary>
        /// The text box value reaches the presenter only through this handler, so Email is stale
        /// until it runs.
        /// </summary>
        void SaveFieldValues()
        {
            _presenter.Email = _txtEmailAddress.Text;
        }

        void SetFocusToEmail()
        {
            _txtEmailAddress.Focus();
        }

        /// <summary>
        /// Handlers are removed before Close so the presenter cannot call back into a closing
        /// window.
        /// </summary>
        private void CloseForm()
        {
            var closeAction = CloseAction;
            if (closeAction != null)
                closeAction();
            Close();
        }


        /// <summary>
        /// Validation and the decision to close belong to the presenter; the click only forwards.
        /// </summary>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            _presenter.OKClicked();
        }
    }
}
