using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

using Core.Sys;

using Core.Data;

using Newtonsoft.Json;

using Shared;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Models;
using Shared.Project;
using Shared.Project.Personnel;
using Shared.Res;
using Shared.Util;

using Jalterel.Core.Pricelist;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;

using Ixrerio.Busi;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using BuildProductEnum = Core.Data.BuildProductEnum;
using EmailFormatting = Core.Data.EmailFormatting;

namespace EldeRex.Contacts
{
    public class ContactEditFragment :
        BaseEditProjectFragment,
        VelroFenViewerListener,
        VelroFenEditTextWithButtonListener,
        IPhoneEditDialogListener,
        IBackButtonListener,
        VelroFenBroadcastReceiverListener,
        VelroFenEditTextEditorActionListener
    {
        public const string FragmentTag = "ContactEdit";
        private const string DiscardChangesDialogTag = "DiscardChangesDialog";
        private const int PhoneViewerCallerId = 0;
        private const string DefaultPhoneType = "Home";
        private const string DefaultAddressType = "Business";
        private const string ContactDataKey = "ContactData";
        private const string IsAddModeKey = "IsAddMode";
        private const string QuickCodeKey = "QuickCode";
        private const string ContactTypeKey = "ContacType";
        private const string PhoneNumberKey = "PhoneNumber";
        private XactEditText _name;
        private XactEditText _adjustingCompany;
        private XactEditText _adjusterNumber;
        private XactEditText _taxId;
        private XactEditText _adjusterFCN;
        private XactEditTextWithButton _email;
        private XactPhoneViewer _phoneViewer;
        private XactAddressViewer _addressViewer;
        private PersonnelModel _personnelModel;
        private ContactModel _data;
        private string _phoneEditDialogTag;
        private IPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;

        public override string Title => IsAddMode ? RS.ADD_CONTACT : RS.EDIT_CONTACT;

        public override int ContentDescriptionResId { get { return Resource.String.edit_contact; } }


        public override string Tag { get { return FragmentTag; } }

        /// <summary>
        /// Mode and contact type are read from Arguments on each access, so they survive fragment
        /// recreation.
        /// </summary>
        private bool IsAddMode => Arguments.GetBoolean(IsAddModeKey);

		private AdminContactType ContactType => (AdminContactType) Arguments.GetInt(ContactTypeKey);

        private bool DoesContactTypeSaveToContactList => ContactType == AdminContactType.ClaimRep || ContactType == AdminContactType.Estimator;

        /// <summary>
        /// The contact is stored as JSON in the arguments bundle, and that JSON also serves as the
        /// baseline for change detection.
        /// </summary>
        public static ContactEditFragment NewInstance(AdminContactType type, string quickCode, ContactJSON data, bool isAddMode)
        {
            var fragment = new ContactEditFragment();
            var args = new Bundle();
            args.PutString(QuickCodeKey, quickCode);
            args.PutInt(ContactTypeKey, (int)type);
            args.PutString(ContactDataKey, JsonConvert.SerializeObject(data));
            args.PutBoolean(IsAddModeKey, isAddMode);
            fragment.Arguments = args;
            return fragment;
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);

            // Before API 23, OnAttach(Context) may not be called, so the permission granter is
            // hooked up from the Activity overload instead. From API 23 on, the Context overload
            // handles it.
            if ((int)Build.VERSION.SdkInt < 23)
            {
                HookUpPermissionGranter(activity);
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            HookUpPermissionGranter(context);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _permissionGranter = null;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The form values are written into _data before it is serialized, so a recreated
            // fragment shows what the user typed rather than the data it started with.
            SaveUserInput();
            outState.PutString(ContactDataKey, JsonConvert.SerializeObject(_data.CreateContactJSON()));
            base.OnSaveInstanceState(outState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;

            _personnelModel = ModelManager.CurrentProjectModel.Personnel;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.ContactEdit);
        }

        public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.ContactEdit);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.contact_edit_menu, menu);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            if (IsAddMode)
            {
                menu.FindItem(Resource.Id.save_contact).SetVisible(true);
            }
            else
            {
                menu.FindItem(Resource.Id.delete_contact).SetVisible(true);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.save_contact:
                    if (Save())
                        (Activity as ContactEditInterface)?.ContactEditFinished();
                    return true;
                case Resource.Id.delete_contact:
                    HandleDelete();
                    return true;
                default:  
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.contact_edit_fragment, container, false);

            // After recreation the saved-state copy is used instead of Arguments, because
            // Arguments holds only the data from the first launch or the last successful save.
            string contactJson = savedInstanceState == null ?
                Arguments.GetString(ContactDataKey) :
                savedInstanceState.GetString(ContactDataKey);

            _data = GetContactDataFromString(ContactType, contactJson);

            _name = view.FindViewById<XactEditText>(Resource.Id.name_fld);
            _name.Title = RS.LBL_FIELD_NAME;
            _name.AddOnEditorActionListener(this);
            // The name is limited to 160 characters and the email to 320.
            var filters = new IInputFilter[] { new InputFilterLengthFilter(160) };
            _name.InputFilters = filters;

            _email = view.FindViewById<XactEditTextWithButton>(Resource.Id.email_fld);
            _email.Title = RS.LBL_FIELD_EMAIL;
            _email.SetListener(this);
            filters = new IInputFilter[] { new InputFilterLengthFilter(320) };
            _email.InputFilters = filters;

            _phoneViewer = view.FindViewById<XactPhoneViewer>(Resource.Id.contact_ph_phone);
            _phoneViewer.SetListener(this);

            _addressViewer = view.FindViewById<XactAddressViewer>(Resource.Id.contact_ph_address);
            _addressViewer.AddressTypes = UIStateUtil.GetClientAddressModifiableList(ModelManager.CurrentProjectModel.EstimateData);
            _addressViewer.SetListener(this);
            _addressViewer.ContactModel = _data;

            _adjustingCompany = view.FindViewById<XactEditText>(Resource.Id.adjusting_company);
            _adjustingCompany.Title = RS.ADJUSTING_COMPANY;

            _adjusterNumber = view.FindViewById<XactEditText>(Resource.Id.adjuster_number);
            _adjusterNumber.Title = RS.ADJUSTER_NUMBER;

            _taxId = view.FindViewById<XactEditText>(Resource.Id.tax_id);
            _taxId.Title = RS.TAX_ID_NUMBER;

            _adjusterFCN = view.FindViewById<XactEditText>(Resource.Id.adjuster_fcn);
            _adjusterFCN.Title = RS.ADJUSTER_FCN;
            
            return view;
        }

        protected override void LoadData()
        {
            _name.Text = _data.Name;
            _email.Text = _data.Email;
            _phoneViewer.SetPhoneList(_data.Phones, true);
            _addressViewer.SetAddressList(_data.Addresses);

            if (ShouldShowFEMA())
            {
                var fema = (ClaimRepContactModel)_data;
                // With the FEMA fields shown, the email keyboard moves to the next field instead
                // of finishing input.
                _email.SetImeOptions(ImeAction.Next);
				_adjustingCompany.Visibility = ViewStates.Visible;
                _adjustingCompany.Text = fema.CompanyName;

                // UK Sketch builds show only the adjusting company; the tax ID, FCN and adjuster
                // number fields stay hidden there and are not filled.
                if (BuildType.Product != BuildProductEnum.UKSketch)
                {
                    _taxId.Visibility = ViewStates.Visible;
                    _adjusterFCN.Visibility = ViewStates.Visible;
                    _adjusterNumber.Visibility = ViewStates.Visible;

                    _taxId.Text = fema.AdjusterTaxId;
                    _adjusterFCN.Text = fema.AdjusterFCN;
                    _adjusterNumber.Text = fema.AdjusterNumber;
                }
            }
            else
            {
                _email.SetImeOptions(ImeAction.Done);
            }

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);

            // The receiver registered here is unregistered in SaveData, so these two calls must
            // stay paired.
            LocalBroadcastManager
                .GetInstance(Activity)
                .RegisterReceiver(_receiver, new IntentFilter(XactPermissionResults.PermissionResultAction));

        }

        public override void SaveData()
        {
            LocalBroadcastManager
                .GetInstance(Activity)
                .UnregisterReceiver(_receiver);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The request code must match the one passed to StartActivityForResult in
            // ShowAddressEditorActivity.
            if (requestCode == 111)
            {
                if (resultCode == (int)Android.App.Result.Ok)
                {
                    var dataExtra = data.GetBundleExtra(AddressEditorActivity.BundleKey);
                    var addressDataId = dataExtra.GetInt("AddressEditorFragment.DataId", 0);
                    var currentAddressType = dataExtra.GetString("AddressEditorFragment.CurrentAddressType");
                    var model = new AddressModel(dataExtra.GetString("AddressEditorFragment.AddressModel"));
                    _addressViewer.OnSave(addressDataId, model);
                    // The viewer is the source of truth for addresses, so the model list is
                    // refreshed from it after each edit.
                    _data.Addresses = _addressViewer.GetAddressList();
                }
            }
        }

        private bool ValidateFields()
        {
            // Both validations run before the results are combined, so name and email errors are
            // shown together instead of stopping at the first failure.
            bool nameValidated = ValidateName();
            bool emailValidated = ValidateEmail();

            return nameValidated && emailValidated;
        }

        private bool ValidateName()
        {
            bool isValid = IsNameValid();

            if (isValid)
                _name.HideError();
            else
                _name.ShowError(RS.NAME_FIELD_REQUIRED);

            return isValid;
        }

        private bool ValidateEmail()
        {
            bool isValid = IsEmailValid();

            if (isValid)
                _email.HideError();
            else
                _email.ShowError(RS.INVALID_EMAIL);

            return isValid;
        }
        private bool IsNameValid()
        {
            return !string.IsNullOrEmpty(_name.Text);
        }

        private bool IsEmailValid()
        {
            // An empty email is allowed; only a non-empty one has to pass the format check.
            return string.IsNullOrEmpty(_email.Text) || EmailFormatting.ValidateEmail(_email.Text);
        }

        private void HookUpPermissionGranter(Context context)
        {
            IPermissionHost permissionHost = context as IPermissionHost;
            if (permissionHost != null)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }
        }

        private void HandleDelete()
        {
            if (DoesContactTypeSaveToContactList)
            {
                // Contacts that live in the contact list are removed from the list and from the
                // estimate by quick code. Other types are cleared by their role slot only.
                ModelManager.CurrentProjectModel.ContactsDataSource.Remove(_data.QuickCode);
                _personnelModel.RemoveContact(_data.QuickCode);
            }
            else
            {
                _personnelModel.RemoveContact(ContactType);
            }

            (Activity as ContactEditInterface)?.ContactEditFinished();
        }

        private ContactModel GetContactDataFromString(AdminContactType type, string contactJson)
        {
            // The contact model for this role comes from the personnel model and is then filled
            // from the JSON, so the instance matches the role; for example, a
            // ClaimRepContactModel, which turns on the FEMA fields.
            ContactIdent ident = _personnelModel.ContactIdentities.FirstOrDefault(x => x.Type == type);
            ContactModel model = _personnelModel.GetContactTypeInfo(ident);
            model.FromContactJSON(JsonConvert.DeserializeObject<ContactJSON>(contactJson), Arguments.GetString(QuickCodeKey));
            model.ContactType = ContactType;
            model.QuickCode = Arguments.GetString(QuickCodeKey);
            return model;
        }

        private void SaveUserInput()
        {
            _data.Name = _name.Text;
            _data.Email = _email.Text;
            // A quick code is generated only when the contact has none, so an existing contact
            // keeps its code and stays linked to the same contact list entry across repeated
            // saves.
            _data.QuickCode = string.IsNullOrEmpty(_data.QuickCode) ? GenerateUniqueQuickCode(_data.Name) : _data.QuickCode;
            _data.Addresses = _addressViewer.GetAddressList();
            _data.Phones = _phoneViewer.GetPhoneList();
            if (ShouldShowFEMA())
            {
                SaveFEMAData();
            }
        }

        private void SaveToModel()
        {
            // Only claim rep and estimator contacts go into the shared contact list, and copies of
            // them in other roles on the estimate are updated as well. Every type is then written
            // to the estimate's own contact slot.
            if (DoesContactTypeSaveToContactList)
            {
                SaveToContactList(_data, _data.QuickCode);
                UpdateChangedContacts(_data);
                _personnelModel.FillOtherContactType(_data);
            }

            SaveContactToEstimate(ContactType, _data);
        }

        /// <summary>
        /// Every contact slot in the estimate's contacts document whose quick code matches the
        /// edited contact is rebuilt from the edited data, so one shared contact that fills several
        /// roles stays the same in all of them.
        /// </summary>
        private void UpdateChangedContacts(ContactModel updatedModel)
        {
            ContactsDoc contactsDoc = _personnelModel.Contacts;

            // Because we are updating other contacts, we need to make sure reinitialize the contact.
            // We need to because it's possible a previous contact was an old contact that no longer exists in the contact list.
            // This would result in the contact trying to save to the contact list again and add another duplicate contact to the contact list.
            if (contactsDoc.Agency.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.Agency, updatedModel, AdminContactType.Agency);
            }

            if (contactsDoc.ClaimRep.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.ClaimRep, updatedModel, AdminContactType.ClaimRep);
            }

            if (contactsDoc.Reference.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.Reference, updatedModel, AdminContactType.Reference);
            }

            if (contactsDoc.Contractor.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.Contractor, updatedModel, AdminContactType.Contractor);
            }

            if (contactsDoc.Estimator.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.Estimator, updatedModel, AdminContactType.Estimator);
            }

            if (contactsDoc.Claimant.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.Claimant, updatedModel, AdminContactType.Claimant);
            }

#if false // The built ContactsDoc has no key holder slot (no version holds one; PersonnelModel keeps its key holder case out too).
            if (contactsDoc.KeyHolder.QuickCode == updatedModel.QuickCode)
            {
                UpdateContact(contactsDoc.KeyHolder, updatedModel, AdminContactType.KeyHolder);
            }
#endif
        }

        private void UpdateContact(ContactBaseDoc doc, ContactModel contactModel, AdminContactType type)
        {
            // Phones and addresses are copied into new lists before saving, so the other contact
            // does not share list instances with the edited model.
            var otherContact = new ContactModel(type, doc)
            {
                Name = contactModel.Name,
                Email = contactModel.Email,
                QuickCode = contactModel.QuickCode,
                Phones = contactModel.Phones.ToList()
            };
            otherContact.SavePhones();
            otherContact.Addresses = contactModel.Addresses.ToList();
            otherContact.SaveAddresses();

            otherContact.UpdateContact(contactModel);
            otherContact.SaveToContactDoc();
        }

        private void SaveContactToEstimate(AdminContactType type, ContactModel contactModel)
        {
            ContactIdent ident = _personnelModel.ContactIdentities.FirstOrDefault(x => x.Type == type);
            ContactModel model = _personnelModel.GetContactTypeInfo(ident);
            model.UpdateContact(contactModel);
            model.SaveToContactDoc();
        }

        private void SaveToContactList(ContactModel contactModel, string quickCode)
        {
            ContactJSON json = contactModel.CreateContactJSON();
            if (ContactType != AdminContactType.ClaimRep)
            {
                // The fields that only a claim rep can edit are copied from the contact as it was
                // first passed in, so saving another contact type to the shared list does not
                // blank a company name or adjuster details stored there.
                ContactJSON oldContact = JsonConvert.DeserializeObject<ContactJSON>(Arguments.GetString(ContactDataKey));
                json.CompanyName = oldContact.CompanyName;
                json.AdjusterFCN = oldContact.AdjusterFCN;
                json.AdjusterNumber = oldContact.AdjusterNumber;
                json.AdjusterTaxId = oldContact.AdjusterTaxId;
            }

            // 281's data source always replaces the entry; flush writes it now. It is not made the default contact.
            ModelManager.CurrentProjectModel.ContactsDataSource.AddOrUpdate(quickCode, json, setDefault: false, flush: true);
        }

        private bool Save()
        {
            if (ValidateFields())
            {
                SaveUserInput();
                SaveToModel();
                // Writing the saved JSON back into Arguments makes it the new baseline:
                // OnBackButton compares against it to detect unsaved changes, and
                // ShouldAllowUpNavigationWithoutSave rebuilds the original contact from it.
                Arguments.PutString(ContactDataKey, JsonConvert.SerializeObject(_data.CreateContactJSON()));
                return true;
            }

            return false;
        }

        private bool ShouldAllowUpNavigationWithoutSave()
        {
            bool allowGoBack = false;
            // The stored contact data is compared as it was when the screen opened or last saved,
            // because Save writes the saved JSON back into Arguments; a contact that was empty
            // then and is still empty lets the user leave without validation.
            ContactModel originalData = GetContactDataFromString(ContactType, Arguments.GetString(ContactDataKey));
            if (!DoesContactTypeSaveToContactList && originalData.IsEmpty())
            {
                // Save off the previous content
                ContactJSON oldContact = _data.CreateContactJSON();

                // Check to see if the user input has changed anything.
                SaveUserInput();

                // Always allow up navigation if contact data is empty
                allowGoBack = _data.IsEmpty();

                // Restore the data back
                _data.FromContactJSON(oldContact, _data.QuickCode);
            }

            return allowGoBack;
        }

        private string GenerateUniqueQuickCode(string name)
        {
            // The base code is built from the name with a length argument of 5, and MakeUnique
            // then removes clashes with existing local quick codes.
            var newQuickCode = ContactModel.GenQuickCode(name, 5);
            newQuickCode = MakeUnique(newQuickCode);

            return newQuickCode;
        }

        private string MakeUnique(string origName)
        {
            List<string> existingQuickCodes = _personnelModel.LocalContacts.GetQuickCodes();

            string createQuickCode = origName;
            int quickCodeCount = 1;
            // Appends 1, 2, 3 and so on to the base code until it is not already in the local
            // contacts; for example, if "SMITH" and "SMITH1" exist, the result is "SMITH2". Each
            // suffix is appended to the original code, never to the previous attempt.
            while (existingQuickCodes.Contains(createQuickCode))
            {
                createQuickCode = origName + quickCodeCount;
                ++quickCodeCount;
            }

            return createQuickCode;
        }

        public void OnClick(XactViewer view)
        {
            if (view == _addressViewer)
            {
                var model = new AddressModel((Jalterel.Core.Project.CountryType)RegionLanguage.GetCountryType(Preferences.Instance.RegionFormat, RegionUtil.IsGlobal))
                {
                    AddressType = string.Empty
                };
                // An id of -1 marks a new address; ShowAddressEditorActivity passes itemId == -1
                // to decide whether the primary address is forced.
                ShowAddressEditorActivity(-1, model);       
            }
            else if (view == _phoneViewer)
            {
                ShowPhoneEditorDialog(XactPhoneViewer.NewId, new PhoneModel());
            }
        }

        public void OnEntryClick(XactViewer view, XactTextViewWithOptions entry)
        {
            if (view == _addressViewer)
            {
                AddressModel model = (AddressModel)entry.GetTag("Model");
                int id = view.GetEntryId(entry);
                ShowAddressEditorActivity(id, model);
            }
            else if (view == _phoneViewer)
            {
                PhoneModel model = (PhoneModel)entry.GetTag("Model");
                int id = view.GetEntryId(entry);
                ShowPhoneEditorDialog(id, model);
            }
        }

        public void OnOptionClick(XactViewer view, XactTextViewWithOptions entry, int optionId)
        {
            if (view == _addressViewer && optionId == 2)
            {
                IntentUtils.ShowMap(Activity, ((AddressModel)entry.GetTag("Model")).ToString());
            }
            else if (view == _addressViewer && optionId == 3)
            {
                _addressViewer.Remove(entry);
                _data.Addresses = _addressViewer.GetAddressList().ToList();
            }
            else if (view == _addressViewer && optionId == 2)
            {
                OnEntryClick(view, entry);
            }
            else if (view == _phoneViewer)
            {
                switch (optionId)
                {
                    case 0:
                        var phone = (PhoneModel)entry.GetTag("Model");
                        // The commas are dial pauses before the extension digits, so
                        // "5551234,,,12" dials the number and then the extension.
                        string phoneString = phone.Number + ",,," + phone.Extension;
                        Arguments.PutString(PhoneNumberKey, phoneString);
                        // The number is kept in Arguments because the call is placed later, in
                        // OnReceive, once the permission result comes back. The request code here
                        // must match the one checked there.
                        _permissionGranter?.RequestPermission("android.permission.CALL_PHONE", 107);

                        break;

                    case 1:
                        _phoneViewer.Remove(entry);
                        _data.Phones = _phoneViewer.GetPhoneList().ToList();
                        break;

                    case 2:
                        OnEntryClick(view, entry);

                        break;
                }
            }
        }

        private void ShowAddressEditorActivity(int itemId, AddressModel model)
        {
            var intent = new Intent(Activity, typeof(AddressEditorActivity));
            var helper = new Ixdalor.Helpers.InsuredHelper(ModelManager.CurrentProjectModel, Preferences.Instance);
            var data = AddressEditorFragment.GetBundle(
                itemId, 
                _addressViewer.GetAvailableAddressTypes(model.AddressType),
                DefaultAddressType,
                model,
                helper.ShouldForcePrimaryAddress(itemId == -1, _addressViewer.AddressCount, model.IsPrimary),
                _data.GetSameAsAddressCandidates(model));
            intent.PutExtra(AddressEditorActivity.BundleKey, data);
            StartActivityForResult(intent, 111);
        }


        private void ShowPhoneEditorDialog(int itemId, PhoneModel model)
        {
            PhoneEditDialogData data = PhoneEditDialogData.Create(model, _data.GetAvailablePhoneTypes(model.PhoneType), DefaultPhoneType, true);
            var dialog = PhoneEditDialog.Create(PhoneViewerCallerId, itemId, data);
            dialog.SetListener(this);
            _phoneEditDialogTag = dialog.UniqueStringId;
            DialogFragmentPresenter.Show(FragmentManager, _phoneEditDialogTag, dialog);
        }

        private bool ShouldShowFEMA()
        {
            return _data is ClaimRepContactModel;
        }

        private void SaveFEMAData()
        {
            var femaData = _data as ClaimRepContactModel;
            if (femaData != null)
            {
                femaData.CompanyName = _adjustingCompany.Text;
                femaData.AdjusterNumber = _adjusterNumber.Text;
                femaData.AdjusterTaxId = _taxId.Text;
                femaData.AdjusterFCN = _adjusterFCN.Text;
            }
        }

        void IPhoneEditDialogListener.OnSave(int callerId, int id, PhoneEditDialogData data, string originalPhoneType)
        {
            if (callerId == PhoneViewerCallerId)
            {
                PhoneModel model = data.CreatePhoneModel();
                _phoneViewer.OnSave(id, model);

                // A phone entry is replaced when it matches the new type or the type it had before
                // the edit, so changing a phone's type replaces that entry instead of adding a
                // second one. If no entry matches, the phone is added.
                int index = _data.Phones.FindIndex(phone => phone.PhoneType == model.PhoneType || phone.PhoneType == originalPhoneType);
                if (index != -1)
                {
                    _data.Phones[index] = model;
                }
                else
                {
                    _data.AddPhone(model);
                }
            }
        }

        void IPhoneEditDialogListener.OnPrimarySelected(int callerId, int id, string phoneType)
        {
            if (callerId == PhoneViewerCallerId)
            {
                _data.UpdatePrimaryPhone(phoneType);
                // The viewer is given a copy of the list, so the viewer and _data do not share the
                // same list instance.
                _phoneViewer.SetPhoneList(new List<PhoneModel>(_data.Phones), true);
            }
        }

        void VelroFenEditTextWithButtonListener.OnButtonClick(XactEditTextWithButton view)
        {
            IntentUtils.SendEmail(Activity, _email.Text);
        }

        public bool OnBackButton()
        {
            // New Contact
            if (IsAddMode)
            {
                // Save off the user input
                SaveUserInput();

                // Check to see if the user input has changed anything.
                string currentJsonString = Arguments.GetString(ContactDataKey);
                string userInputJsonString = JsonConvert.SerializeObject(_data.CreateContactJSON());
                // Any difference between the serialized form input and the stored baseline,
                // including a quick code generated by SaveUserInput above, counts as a change and
                // brings up the discard prompt.
                if (currentJsonString != userInputJsonString)
                {
                    XactMessageDialogFragment discardDialog = XactMessageDialogFragment.CreateDismissing(
                        null, RS.DISCARD_CHANGES_QUESTION, RS.DISCARD, RS.CANCEL, null, null);

                    discardDialog.OnPositiveButton = (Bundle cancelBundle) =>
                    {
                        (Activity as ContactEditInterface)?.ContactEditFinished();
                    };

                    discardDialog.Show(FragmentManager, DiscardChangesDialogTag);

                    return true;
                }
            }
            // Normal Up Navigation
            else if (!ShouldAllowUpNavigationWithoutSave())
            {
                // Returning true keeps the screen open. A save that fails validation therefore
                // blocks leaving, and a successful save lets navigation go on.
                return !Save();
            }

            return false;
        }

        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == XactPermissionResults.PermissionResultAction)
            {
                XactPermissionResults permissions = (XactPermissionResults)intent.GetParcelableExtra(XactPermissionResults.PermissionResultsKey);

                // The request code must match the one used when CALL_PHONE was requested in
                // OnOptionClick.
                if (permissions.RequestCode == 107)
                {
                    // Iterate over all the permissions, if the phone permission is granted, place the call.
                    foreach (XactPermissionResult result in permissions)
                    {
                        if (result.Permission == "android.permission.CALL_PHONE" &&
                            result.IsPermissionGranted)
                        {
                            string phone = Arguments.GetString(PhoneNumberKey);
                            IntentUtils.PhoneCall(Activity, phone);
                        }
                    }
                }
            }
        }

        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            if (sender == _name)
            {
                _email.RequestFocus();
            }
        }
    }
}
