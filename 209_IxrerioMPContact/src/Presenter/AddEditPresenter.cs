/*
 * Drives an add or edit dialog for either a contact or a company, chosen by the concrete model
 * passed in. The constructor builds the matching name and details presenters and wires the OK and
 * Cancel commands. OK runs the model's callback-based validation, then marks the caller busy and
 * saves. When the save reports back, busy is cleared and the dialog either shows the error text as
 * a warning or closes. Title and XactnetAddress forward to the model and raise change
 * notifications.
 */
using System;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Contact.Presenter
{
    public class AddEditPresenter : PresenterDialog<AddEditModel>
    {
        public System.Action EventSetBusy { get; set; }
        public System.Action EventSetNotBusy { get; set; }

        private CompanyNamePresenter _companyNamePresenter;
        private ContactNamePresenter _contactNamePresenter;

        public AddEditPresenter(AddEditModel model) : base(model)
        {
            OkButtonCommand = new RelayCommand(OkButtonCommandClick);
            CancelButtonCommand = new RelayCommand(CancelButtonCommandClick);
            
            // Any model that is not an AddEditContactModel is cast to AddEditCompanyModel, so the
            // model must be one of these two or the cast throws InvalidCastException. Only one
            // pair of child presenters is assigned; the other pair stays null.
            if (model is AddEditContactModel)
            {
                AddEditContactModel addEditContactModel = (AddEditContactModel)model;
                _contactNamePresenter = new ContactNamePresenter(addEditContactModel.ContactNameInfoModel);
                ContactNamePres = _contactNamePresenter;
                ContactDetailsPres = new ContactDetailsPresenter(addEditContactModel.ContactDetailsModel);
            }
            else
            {
                AddEditCompanyModel addEditCompanyModel = (AddEditCompanyModel)model;
                _companyNamePresenter = new CompanyNamePresenter(addEditCompanyModel.CompanyNameInfoModel);
                CompanyNamePres = _companyNamePresenter;
                CompanyDetailsPres = new CompanyDetailsPresenter(addEditCompanyModel.CompanyDetailsModel);
            }
        }
        private bool _deleteContactVisible = false;

        public ICommand CancelButtonCommand { get; set; }
        public ICommand OkButtonCommand { get; set; }
        public ICommand DeleteButtonCommand { get; set; }

        void CancelButtonCommandClick()
        {
            CloseWindow();
        }
        /// <summary>
        /// Lets the view run the same model validation that OK uses, without saving; the callback
        /// receives the result.
        /// </summary>
        public void ValidateFields(Action<bool> wasValid)
        {
            _model.ValidateFields(wasValid);
        }
        void OkButtonCommandClick()
        {
            _model.ValidateFields(wasValid =>
            {
                // When validation fails, nothing is saved and the busy callbacks are not touched,
                // so the dialog stays open for correction.
                if (!wasValid) return;

                if (EventSetBusy != null) EventSetBusy();

                _model.Save(error => 
                {
                    // Busy is cleared before branching, so both the warning path and the close
                    // path leave the caller not busy.
                    if (EventSetNotBusy != null) EventSetNotBusy();

                    // An empty string means the save succeeded; any other text becomes the warning
                    // and the window stays open.
                    if (error != "")
                    {
                        SendWarning(error);
                    }
                    else
                    {
                        CloseWindow();
                    }
                });


            });          
        }

        public override void Initialized()
        {}

        public ContactNamePresenter ContactNamePres { get; set; }
        public CompanyNamePresenter CompanyNamePres { get; set; }
        public CompanyDetailsPresenter CompanyDetailsPres { get; set; }
        public ContactDetailsPresenter ContactDetailsPres { get; set; }
        

        public string Title
        {
            get { return _model.Title; }
            set
            {
                _model.Title = value;
                OnChange("Title");
            }
        }

        public string XactnetAddress
        {
            get { return _model.XactnetAddress; }
            set
            {
                _model.XactnetAddress = value;
                OnChange("XactnetAddress");
            }
        }

        public bool DeleteContactVisible
        {
            get { return _deleteContactVisible; }
            set
            {
                _deleteContactVisible = value;
                OnChange("DeleteContactVisible");
            }
        }
    }
}
