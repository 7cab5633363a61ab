/*
 * Presents the dialog shown when a named contact is not in the list. It builds the prompt and the
 * add, edit, select and cancel labels from resource strings using the contact type and name. A
 * single command receives the pressed button's text, maps it to a ContactNotFoundRetVal on the
 * model, then closes the window.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Contact.Presenter
{
    public class ContactNotFoundPresenter: PresenterDialog<ContactNotFoundModel>
    {
        /// <summary>
        /// Edit is visible by default; the setter raises OnChange only when the value really
        /// changes.
        /// </summary>
        private bool _isEditVisible = true;

        public ContactNotFoundPresenter([NotNull] ContactNotFoundModel model)
            :base(model)
        {
            string contactName = model.ContactName;
            string contactTypeName = model.ContactType;
            ButtonCommand = new RelayCommand<string>(ButtonPressedHandler);
            Prompt = RS.CONTACT_NOT_IN_LIST(contactTypeName, contactName);
            // Leading '&' characters are trimmed from the label resources before storing them;
            // ButtonPressedHandler compares against these stored labels.
            AddButtonText = RS.CONTACT_ADD_TO_LIST(contactTypeName).TrimStart(new[] {'&'});
            SelectButtonText = RS.CONTACT_SELECT_NEW(contactTypeName).TrimStart(new[] { '&' });
            EditButtonText = RS.CONTACT_EDIT_(contactTypeName).TrimStart(new[] { '&' });
            CancelButtonText = RS.CANCEL;
        }

        public override void Initialized()
        {
        }


        public string Prompt { get; private set; }
        public string AddButtonText { get; private set; }
        public string EditButtonText { get; private set; }
        public string SelectButtonText { get; private set; }
        public string CancelButtonText { get; private set; }

        public bool IsEditVisible
        {
            get { return _isEditVisible; }
            set
            {
                if (value != _isEditVisible)
                {
                    _isEditVisible = value;
                    OnChange(() => IsEditVisible);
                }
            }
        }

        private RelayCommand<string> _buttonCommand;

        public RelayCommand<string> ButtonCommand
        {
            [NotNull]
            get { return _buttonCommand; }
            [NotNull]
            private set { _buttonCommand = value; }
        }


        /// <summary>
        /// Text is matched in the order Add, Edit, Select, so if two labels were equal the earlier
        /// one wins. Any other text, including the cancel label, yields CNF_CANCEL.
        /// </summary>
        private void ButtonPressedHandler(string buttonText)
        {
            if (buttonText == AddButtonText)
            {
                _model.Result = ContactNotFoundRetVal.CNF_ADD;
            }
            else if (buttonText == EditButtonText)
            {
                _model.Result = ContactNotFoundRetVal.CNF_EDIT;
            }
            else if (buttonText == SelectButtonText)
            {
                _model.Result = ContactNotFoundRetVal.CNF_SELECT;
            }
            else
            {
                _model.Result = ContactNotFoundRetVal.CNF_CANCEL;
            }
            CloseWindow();
        }


    }
}
