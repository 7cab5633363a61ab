/*
 * Presenter for a dialog that asks the user to enter or confirm an email address, talking to its
 * view only through the four delegate properties. When initialized it asks the view to load its
 * fields, and the view reads and writes the address through Email. OKClicked has the view push its
 * fields back, validates them against the model and, if they pass, saves the model and closes the
 * form. If validation fails a warning is sent instead, and once the view reports the warning
 * closed, focus goes back to the email field.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Jewelry;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralEmailPresenter: Core.Sys.PresenterDialog<JewelryReferralEmailModel>
    {
        [Core.Sys.NotNull] public JewelryReferralEmailPresenterTranslations Translations { get; private set; }

        public DelegateLoadFieldValues EventLoadFieldValues { get; set; }
        public DelegateSaveFieldValues EventSaveFieldValues { get; set; }
        public DelegateSetFocusToEmail EventSetFocusToEmail { get; set; }
        public DelegateCloseForm EventCloseForm { get; set; }

        public JewelryReferralEmailPresenter(JewelryReferralEmailModel model) : base(model)
        {
            Translations = new JewelryReferralEmailPresenterTranslations();
        }

        /// <summary>
        /// The view must assign EventLoadFieldValues before this runs, because the delegate is
        /// invoked without a null check.
        /// </summary>
        public override void Initialized()
        {
            TestEvents();
            EventLoadFieldValues();
        }

        public override bool OnClosing() { return false; }

        public void TestEvents()
        {

        }



        /// <summary>
        /// Reads and writes go straight to the model, so ValidateFields checks whatever the view
        /// last wrote here.
        /// </summary>
        public string Email
        {
            get { return _model.Email; }
            set { _model.Email = value; }
        }

        public string EmailLabelText { get { return _model.EmailLabelText; } }



        /// <summary>
        /// The view must push its field values first so the model holds the typed address before
        /// IsEmailValid checks it; on failure the dialog stays open and nothing is saved.
        /// </summary>
        public void OKClicked()
        {
            EventSaveFieldValues();
            if (ValidateFields())
            {
                _model.SaveChanges();
                CloseForm();
            }
        }

        /// <summary>
        /// Returns false and sends the model's warning text when the address fails the model's
        /// check; the model is not changed either way.
        /// </summary>
        public bool ValidateFields()
        {
            string warningMessage;
            if (!_model.IsEmailValid(out warningMessage))
            {
                SendWarning(warningMessage); 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called once the validation warning has been dismissed, so the user lands back in the
        /// email field to correct it.
        /// </summary>
        public void ShowWarningClosed()
        {
            EventSetFocusToEmail();

        }

        public void CloseForm()
        {
            EventCloseForm();
        }



        #region Delegates and Events

        /// <summary>
        /// Each delegate takes no arguments and returns nothing; the view supplies the handlers.
        /// </summary>
        public delegate void DelegateLoadFieldValues();

        public delegate void DelegateSaveFieldValues();

        public delegate void DelegateSetFocusToEmail();

        public delegate void DelegateCloseForm();

        #endregion
    }
}
