/*
 * Runs the insured section of a claim screen. It builds one field state per id in
 * StateIdList.InsuredStates, fills them from the helper's InsuredData, and writes edited values
 * back through the helper on Save. Clicks open dialogs, intents or the address editor, and the
 * results come back through listener callbacks, activity results or broadcasts. Each path ends by
 * refreshing a state and raising UpdateState or UpdateStates. SetContextProvider should come
 * before Init, because dialog reconnection, view-model observation and anything needing a fragment
 * manager or activity all go through the stored provider.
 */
namespace EldeRex.ClaimInfo.Insured
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Arch.Lifecycle;
    using Android.Content;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Support.V4.Content;
    using Android.Widget;
    using AndroidShared;
    using AndroidShared.Dialogs;
    using AndroidShared.Extensions;
    using AndroidShared.Permissions;
    using AndroidShared.Utilities;
    using AndroidShared.ViewManagers;
    using Contacts;
    using Login;
    using Newtonsoft.Json;
    using Shared;
    using Shared.Models;
    using Shared.Project;
    using Shared.Res;
    using Sketch;
    using Ixdalor.Helpers;
    using Ixdalor.Helpers.States;
    using Ixdalor.Helpers.States.Factories;
    using TextFieldState = Ixdalor.Helpers.States.TextFieldState;
    using AndroidShared.Controls;
    using AndroidShared.ViewHolders;
    using Ixrerio.Busi;

    /// <summary>
    /// Holds a fixed list of field states for its whole lifetime. Callers refresh the contents of
    /// those states and never replace the list, so any reference to a state captured earlier, such
    /// as in an async callback, still points at the displayed one.
    /// </summary>
    public class InsuredViewManager : IStateViewManager, IFieldStateEventListener, IProjectNameEditDialogListener,
        IPhoneEditDialogListener, IInsightRequestListener
    {
        /// <summary>
        /// Zero serves two roles. In HandlePhoneClick it is the option id that means "call this
        /// number". It is also the caller id given to PhoneEditDialog, and OnSave(int, ...) ignores
        /// any other caller id.
        /// </summary>
        const int PhoneViewerCallerId = 0;
        /// <summary>
        /// Request code sent with the CallPhone permission request. HandlePermissionBroadcast
        /// ignores permission results that carry any other code.
        /// </summary>
        const int PhonePermissionCode = 102;

        /// <summary>
        /// Request code for launching the address editor. HandleActivityResult only claims results
        /// with this code.
        /// </summary>
        internal const int InsuredAddressRequestCode = 323;

        /// <summary>
        /// Tag that lets HandleInsightRequestCompleted find an existing progress dialog, so it
        /// shows only one and dismisses the same one later.
        /// </summary>
        const string ProgressDialogTag = "ProgressDialogTag";
        
        /// <summary>
        /// States are created here but left empty. Init fills them, so they have no values or view
        /// ids before Init runs.
        /// </summary>
        public InsuredViewManager(IInsuredHelper helper)
        {
            _helper = helper;
            _states = GenerateStatesList();
        }

        public IList<IState> States => _states;

        /// <summary>
        /// Raised after Init has repopulated every state, asking the view to redraw all fields.
        /// </summary>
        public Action UpdateStates { get; set; }

        /// <summary>
        /// Raised with a single state id after a targeted change, such as a reverted rename, a new
        /// address, a phone edit or a provider lookup result.
        /// </summary>
        public Action<string> UpdateState { get; set; }

        /// <summary>
        /// Fetches the saved data once and hands the same InsuredData to every state. It reattaches
        /// listeners to dialogs still held by the fragment manager so they report back to this
        /// instance, then tells the view to redraw everything.
        /// </summary>
        public void Init()
        {
            InsuredData insuredData = _helper?.FetchInsuredData();
            _states.ForEach(state => PopulateState(state, insuredData));
            ReconnectDialogsIfNeeded();
            UpdateStates?.Invoke();
        }


        /// <summary>
        /// Passing null detaches the three LiveData observers from the previous provider. That has
        /// to happen before the field is overwritten at the end. A non-null provider is treated as
        /// a Fragment to get the InsuredViewModel, and the insight-completion, insight-message and
        /// login-error streams are observed with it as the lifecycle owner.
        /// </summary>
        public void SetContextProvider(IContextProvider contextProvider) 
        {
            if (contextProvider == null && _contextProvider != null && _insuredViewModel != null)
            {
                _insuredViewModel.InsightRequestCompleted.RemoveObservers(_contextProvider as ILifecycleOwner);
                _insuredViewModel.InsightRequestMessageToDisplay.RemoveObservers(_contextProvider as ILifecycleOwner);
                _insuredViewModel.LoginError.RemoveObservers(_contextProvider as ILifecycleOwner);
            }
            else if (contextProvider != null)
            {
                _insuredViewModel = (contextProvider as Fragment)?.GetViewModel<InsuredViewModel>();
                _insuredViewModel.InsightRequestCompleted.Observe(contextProvider as ILifecycleOwner, HandleInsightRequestCompleted);
                _insuredViewModel.InsightRequestMessageToDisplay.Observe(contextProvider as ILifecycleOwner, HandleInsightRequestMessage);
                _insuredViewModel.LoginError.Observe(contextProvider as ILifecycleOwner, HandleLoginError);
            }

            _contextProvider = contextProvider;
        }

        public bool ManagesField(string id)
        {
            // True only for ids in StateIdList.InsuredStates, the same list GenerateStatesList
            // builds from.
            return StateIdList.InsuredStates.Contains(id);
        }

        /// <summary>
        /// Dispatches on the state id. Ids without a case, such as the insured name, do nothing on
        /// click. States are cast with "as", so a state of an unexpected type reaches its handler
        /// as null.
        /// </summary>
        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            switch (fieldState.Id)
            {
                case StateIdList.ProjectNameField:
                    ShowProjectNameEditDialog(fieldState as ProjectNameFieldState);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_EMAIL:
                    SendEmailIntent(fieldState as EmailFieldState);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_PHONE:
                    HandlePhoneClick(fieldState as PhoneFieldState, data);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS:
                    HandleAddressClick(fieldState as AddressFieldState, data);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE:
                    HandleMortgageesClicked(fieldState as TextFieldState);
                    break;
            }
        }

        /// <summary>
        /// Only losing focus on the project name commits anything. That runs the validated rename
        /// at once, while other fields wait for Save.
        /// </summary>
        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
            if (!hasFocus)
            {
                if (fieldState is ProjectNameFieldState state)
                {
                    HandleProjectRename(state.Val.Trim());
                }
            }
        }

        /// <summary>
        /// Starts from an empty InsuredData. The project name goes through the validated rename
        /// path instead of SaveField. Every other state is copied in by id, and the helper then
        /// persists the whole object.
        /// </summary>
        public void Save()
        {
            InsuredData insuredData = new InsuredData();
            _states.ForEach(state =>
            {
                if (state is ProjectNameFieldState projectNameState)
                {
                    HandleProjectRename(projectNameState.Val.Trim());
                }
                else
                {
                    SaveField(state as IFieldState, insuredData);
                }
            });
            _helper.SaveInsuredData(insuredData);
        }


        /// <summary>
        /// Returns true only when the broadcast was a permission result for PhonePermissionCode.
        /// Other actions and codes return false so the caller can pass them on.
        /// </summary>
        public bool HandleBroadcastReceived(Intent intent)
        {
            switch (intent.Action)
            {
                case "PermissionResultAction":
                    return HandlePermissionBroadcast(intent);
            }

            return false;
        }

        /// <summary>
        /// An empty validation result means the name is accepted: the admin info is updated,
        /// renamed, and "project_rename_succeeded" is broadcast locally. Otherwise the error is
        /// shown as a toast and the field reverts to the model's current ProjectCode. For example,
        /// blanking the name shows ERROR_PROJECT_NAME_EMPTY and puts the old code back. An
        /// unchanged name also counts as accepted, so it still renames and broadcasts.
        /// </summary>
        void HandleProjectRename(string newName)
        {
            IAdminInfoModel adminInfo = ModelManager.CurrentProjectModel.AdminInfo;
            string validationError = ValidateProjectRename(adminInfo, newName, adminInfo.ProjectCode);
            
            var rename = string.IsNullOrEmpty(validationError);
            if (rename)
            {
                adminInfo.CurrentProjectCode = newName;
                adminInfo.RenameProjectCode();

                var broadcast = new Intent("project_rename_succeeded");
                LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(broadcast);
            }
            else
            {
                UiDisplayUtil.MakeCenteredToast(XactApplication.Instance, validationError, ToastLength.Long).Show();

                ProjectNameFieldState projectNameState = _states.Single(state => state.Id == StateIdList.ProjectNameField) as ProjectNameFieldState;
                PopulateProjectNameFieldState(projectNameState, adminInfo.ProjectCode);
                UpdateState?.Invoke(projectNameState.Id);
            }
        }

        /// <summary>
        /// Null means valid. The checks run in order: an empty name is rejected first, an unchanged
        /// name returns null before the model's own validation runs, and any other name takes its
        /// result from IsAdminInfoProjectNameValid's error output.
        /// </summary>
        string ValidateProjectRename(IAdminInfoModel adminInfo, string newProjectCode, string currentProjectCode)
        {
            if (string.IsNullOrEmpty(newProjectCode))
            {
                return RS.ERROR_PROJECT_NAME_EMPTY;
            }
            else if (newProjectCode == currentProjectCode)
            {
                return null;
            }

            adminInfo.IsAdminInfoProjectNameValid(out string error);
            return error;
        }

        private bool HandlePermissionBroadcast(Intent intent)
        {
            // The extra is cast directly, so this expects every "PermissionResultAction" broadcast
            // to carry XactPermissionResults under "PermissionResult".
            XactPermissionResults permissionResults =
                (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");

            if (permissionResults.RequestCode != PhonePermissionCode)
            {
                return false;
            }
            // Only a granted CallPhone entry counts. A denied or missing permission still returns
            // true below, because the result belonged to this request.
            var permissionGranted = permissionResults.Any(
                result => result.Permission == Android.Manifest.Permission.CallPhone && result.IsPermissionGranted);
            var activityContext = _contextProvider?.GetActivityContext();
            if (permissionGranted && activityContext != null)
            {
                // Dials the number stored by HandlePhoneClick when the permission was requested.
                // It is cleared only after a call is placed, so after a denial the number stays
                // until the next request overwrites it.
                IntentUtils.PhoneCall(activityContext, _phoneToCall);
                this._phoneToCall = null;
            }

            return true;
        }

        /// <summary>
        /// Driven by the view model's InsightRequestCompleted stream. False means a request is
        /// running, and true means it finished.
        /// </summary>
        private void HandleInsightRequestCompleted(bool isCompleted)
        {
            if (isCompleted)
            {
                // DismissAllowingStateLoss lets the dialog close even if the fragment's state has
                // already been saved.
                if (_contextProvider.GetFragmentManager().FindFragmentByTag(ProgressDialogTag) is XactProgressDialogFragment progressDialog)
                {
                    progressDialog.DismissAllowingStateLoss();
                }

                // A finished insight request can change address data, so the address state is
                // refilled from freshly fetched data. Only that field is redrawn.
                InsuredData insuredData = _helper?.FetchInsuredData();
                AddressFieldState addressState =
                    _states.Single(state => state.Id == ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS) as AddressFieldState;
                PopulateAddressFieldState(addressState, insuredData);
                UpdateState?.Invoke(addressState.Id);

            }
            else
            {
                // Shows the progress dialog only if one with the tag is not already present, so
                // repeated false values do not stack dialogs. The title depends on whether the
                // request was for property or roof.
                if (!(_contextProvider.GetFragmentManager().FindFragmentByTag(ProgressDialogTag) is XactProgressDialogFragment))
                {
                    
                    XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel,
                            _insuredViewModel.IsProperty ? global::Sketch.Data.Res.RS.PI_REQUEST : global::Sketch.Data.Res.RS.ROOF_REQUEST, 0, false)
                        .Show(_contextProvider.GetFragmentManager(), ProgressDialogTag);
                }
            }
        }

        private void HandleInsightRequestMessage(string message)
        {
            UiDisplayUtil.MakeCenteredToast(XactApplication.Instance, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Shows the error, then opens the login wizard from the current activity.
        /// </summary>
        private void HandleLoginError(string error)
        {
            UiDisplayUtil.MakeCenteredToast(XactApplication.Instance, error, ToastLength.Short).Show();
            _contextProvider.GetActivityContext().StartActivity(new Intent(XactApplication.Instance, typeof(LoginWizardActivity)));
        }

        /// <summary>
        /// Returns true for the address request code whatever the result code, so a cancelled
        /// editor is still consumed. Only Ok results change data. The bundle supplies the
        /// untranslated type, the original type and the address model JSON. The helper applies the
        /// change, and the first AddressFieldState is refilled from a fresh fetch.
        /// </summary>
        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            switch (requestCode)
            {
                case InsuredAddressRequestCode:
                {
                    if (resultCode == (int)Android.App.Result.Ok)
                    {
                        Bundle bundle = data.GetBundleExtra(AddressEditorActivity.BundleKey);
                        string untranslatedAddressType = bundle.GetString(AddressEditorFragment.UntranslatedAddressTypeKey);
                        string currentAddressType = bundle.GetString(AddressEditorFragment.OriginalAddressTypeKey);
                        AddressModel selectedModel = new AddressModel(bundle.GetString(AddressEditorFragment.AddressModelKey));

                        // Passes the type the address had when the editor opened, so the helper
                        // can find the entry being edited.
                        _helper?.AddOrUpdateAddress(selectedModel, currentAddressType);

                        InsuredData insuredData = _helper?.FetchInsuredData();

                        var state = _states?.FirstOrDefault(addressState => addressState is AddressFieldState);
                        PopulateState(state, insuredData);

                        UpdateState?.Invoke(state.Id);

                        // The helper decides from the untranslated type whether a postal-code
                        // change matters elsewhere. If so, the postal code and the country, as an
                        // int, are broadcast locally.
                        if (_helper?.ShouldBroadcastPostalCodeChange(untranslatedAddressType) ?? false)
                        {
                            Intent postalBroadcast = new Intent("postal_code_changed");
                            postalBroadcast.PutExtra("PostalCode", selectedModel.Postal);
                            postalBroadcast.PutExtra("Country", (int)selectedModel.CountryType);
                            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(postalBroadcast);
                        }
                    }
                    break;
                }
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the error on every field state and leaves values untouched. Nothing is redrawn
        /// here.
        /// </summary>
        public void ClearErrors()
        {
            _states.ForEach(state =>
            {
                if (state is IFieldState fieldState)
                {
                    fieldState.Error = null;
                }
            });
        }

        /// <summary>
        /// Wired to every field's ValChanged, but only an address state acts on it. For example,
        /// with 3 saved addresses and 2 in the state, Save runs and persists the removal.
        /// </summary>
        void OnFieldValChanged(string fieldId)
        {
            AddressFieldState currentAddressState = _states.FirstOrDefault(fieldState => fieldState.Id == fieldId) as AddressFieldState;
            if (currentAddressState != null)
            {
                if (_helper.FetchInsuredData().Addresses.Length > currentAddressState.Val.Length)
                {
                    // The state's list length is less than the saved data, meaning something was deleted by the AddressAdapter.
                    Save();
                }
            }
        }

        /// <summary>
        /// Builds one state per id, in the order of StateIdList.InsuredStates, using
        /// InsuredStateFactory. Each one gets OnFieldValChanged as its change callback.
        /// </summary>
        List<IState> GenerateStatesList()
        {
            List<IState> states = new List<IState>();
            InsuredStateFactory factory = new InsuredStateFactory();

            foreach (string fieldId in StateIdList.InsuredStates)
            {
                IFieldState field = factory.CreateField(fieldId);
                field.ValChanged = OnFieldValChanged;
                states.Add(field);
            }
            return states;
        }

        /// <summary>
        /// Ids listed in StateIdList.InsuredStates but without a case throw
        /// NotImplementedException, so adding an id to that list needs a matching case here and in
        /// SaveField. Ids outside the list are ignored.
        /// </summary>
        void PopulateState(IState field, InsuredData insuredData)
        {
            switch (field?.Id)
            {
                case StateIdList.ProjectNameField:
                    PopulateProjectNameFieldState(field as ProjectNameFieldState, insuredData.ProjectName);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_FIRST_NAME:
                    PopulateInsuredNameFieldState(field as EditTextFieldState, insuredData.Name);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_EMAIL:
                    PopulateEmailFieldState(field as EmailFieldState, insuredData.Email);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_PHONE:
                    PopulatePhoneFieldState(field as PhoneFieldState, insuredData.Phones);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS:
                    PopulateAddressFieldState(field as AddressFieldState, insuredData);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE:
                    PopulateMortgageesFieldState(field);
                    break;
                default:
                    if (StateIdList.InsuredStates.Contains(field.Id))
                        throw new System.NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    break;
            }
        }

        /// <summary>
        /// Each Populate method throws when the state has the wrong type, because the "as" cast
        /// upstream gives null. This one also sets the inline-editing, read-only and length limits
        /// from the helper and forces all caps.
        /// </summary>
        void PopulateProjectNameFieldState(ProjectNameFieldState fieldState, string val)
        {
            if (fieldState == null)
            {
                throw new System.Exception("ProjectName field state is invalid.");
            }

            fieldState.Title = RS.LBL_SORT_BY_PROJECT_NAME;
            fieldState.Val = val;
            fieldState.Visible = true;
            fieldState.AllowEditingInline = _helper.ShouldDoProjectNameEditingInline;
            fieldState.ReadOnly = _helper.IsProjectNameReadOnly;
            fieldState.MaxLength = _helper.MaxNumberCharsProjectName;
            fieldState.AllCaps = true;
            fieldState.ViewId = Resource.Id.include_item_project_name;
            fieldState.EditTextViewId = Resource.Id.tie_insured_project_name;
        }

        /// <summary>
        /// Read-only is the inverse of the helper's CanEditName, unlike email and phone, which
        /// follow IsClaimReadOnly.
        /// </summary>
        void PopulateInsuredNameFieldState(EditTextFieldState fieldState, string val)
        {
            if (fieldState == null)
            {
                throw new System.Exception("Insured Name field state is invalid.");
            }

            fieldState.Title = RS.LBL_FIELD_NAME;
            fieldState.Val = val;
            fieldState.Visible = true;
            fieldState.ReadOnly = !_helper.CanEditName;
            fieldState.MaxLength = _helper.MaxNumberCharsInsuredName;
            fieldState.ViewId = Resource.Id.include_insured_name;
        }

        /// <summary>
        /// Visible only when the helper says email is shown. The other populated fields, except
        /// mortgagees, are always visible.
        /// </summary>
        void PopulateEmailFieldState(EmailFieldState fieldState, string val)
        {
            if (fieldState == null)
            {
                throw new System.Exception("Insured Email field state is invalid.");
            }

            fieldState.Title = RS.MOBILE_EMAIL;
            fieldState.Val = val;
            fieldState.Visible = _helper.IsEmailShown;
            fieldState.ReadOnly = _helper.IsClaimReadOnly;
            fieldState.MaxLength = _helper.MaxNumberCharsEmailAddress;
            fieldState.ViewId = Resource.Id.include_insured_email;
        }

        /// <summary>
        /// Stores the phone array as given. No title is set for this field.
        /// </summary>
        void PopulatePhoneFieldState(PhoneFieldState fieldState, PhoneJSON[] val)
        {
            if (fieldState == null)
            {
                throw new System.Exception("Insured Phone field state is invalid.");
            }

            fieldState.Val = val;
            fieldState.Visible = true;
            fieldState.ReadOnly = _helper.IsClaimReadOnly;
            fieldState.ViewId = Resource.Id.include_insured_phone;
        }

        /// <summary>
        /// The provider flags are reset to false on every refill. That keeps the roof and property
        /// options hidden until BeginMeasurementProviderLookup reports back and possibly turns them
        /// on.
        /// </summary>
        void PopulateAddressFieldState(AddressFieldState fieldState, InsuredData insuredData)
        {
            if (fieldState == null)
            {
                throw new System.Exception("Address field state is invalid.");
            }
            
            fieldState.Val = insuredData.Addresses;
            fieldState.Visible = true;
            fieldState.AddressTypes = _helper.GetAddressTypes();
            fieldState.ReadOnly = !_helper.CanEditAddress;
            fieldState.ViewId = Resource.Id.include_insured_address;
            // Hide option until it's determined that insight is setup
            fieldState.HasRoofProviders = false;
            fieldState.HasPropertyProviders = false;
            BeginMeasurementProviderLookup(fieldState);
        }

        void PopulateMortgageesFieldState(IState state)
        {
            // Names that are empty or whitespace only are skipped. This query is lazy and runs
            // twice below, once for Any and once for Join.
            var liveMortgagees = ModelManager.CurrentProjectModel.Personnel.Mortgagees.GetContactList().Where(mortgagee => mortgagee.Name.Trim() != string.Empty).Select(mortgagee => mortgagee.Name);

            TextFieldState field = StateCastUtility.ToTextFieldState(state);

            field.Title = RS.MORTGAGEES;
            field.Visible = _helper.IsMortgageesShown;
            // A read-only claim locks the field only when no mortgagees exist, so existing
            // mortgagees stay clickable for viewing.
            field.ReadOnly = _helper.IsClaimReadOnly && !liveMortgagees.Any();
            // For example, contacts named "A", " " and "B" give "A, B". An empty result sends a
            // click to the empty-mortgagee flow.
            field.Val = string.Join(", ", liveMortgagees);
            field.ViewId = Resource.Id.include_mortgagees;
        }

        /// <summary>
        /// A null state, one that is not an IFieldState, is skipped. Values are copied with "as"
        /// casts, so a value of the wrong type is saved as null. Mortgagees are deliberately not
        /// written into InsuredData.
        /// </summary>
        void SaveField(IFieldState field, InsuredData insuredData)
        {
            if (field == null)
            {
                return;
            }

            switch (field.Id)
            {
                case StateIdList.ProjectNameField:
                    SaveProjectName(field as ProjectNameFieldState, insuredData);
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_FIRST_NAME:
                    insuredData.Name = field.Val as string;
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_EMAIL:
                    insuredData.Email = field.Val as string;
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_PHONE:
                    insuredData.Phones = field.Val as PhoneJSON[];
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_ADDRESS:
                    insuredData.Addresses = field.Val as AddressJSON[];
                    break;
                case ProjMasterInspectDataNew.INSPECT_ADM_MORTGAGEE:
                    break;
                default:
                    if (StateIdList.InsuredStates.Contains(field.Id))
                        throw new System.NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    break;
            }
        }

        void SaveProjectName(ProjectNameFieldState fieldState, InsuredData insuredData)
        {
            if (fieldState == null)
            {
                throw new System.Exception("Project Name field state invalid.  Unable to save.");
            }

            // Trims before storing, which matches the trimming done on rename and in the dialog's
            // OnSave.
            insuredData.ProjectName = fieldState.Val.Trim();
        }

        /// <summary>
        /// Does nothing without a fragment manager. The tag used here is the one
        /// ReconnectDialogsIfNeeded and OnSave use to find the dialog again.
        /// </summary>
        void ShowProjectNameEditDialog(ProjectNameFieldState fieldState)
        {
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null && fieldState != null)
            {
                var dialog = ProjectNameEditDialog.Create(fieldState.Val, _helper.GetProfileCode());
                dialog.SetListener(this);
                DialogFragmentPresenter.Show(manager, "ProjectNameEditDialog", dialog);
            }
        }

        /// <summary>
        /// Hands the stored email value to IntentUtils.SendEmail, only when the state and an
        /// activity context are both available.
        /// </summary>
        void SendEmailIntent(EmailFieldState emailState)
        {
            Context context = _contextProvider?.GetActivityContext();
            if (emailState != null && context != null)
            {
                IntentUtils.SendEmail(context, emailState.Val);
            }
        }

        /// <summary>
        /// The bundle from the phone row carries the option id, which defaults to -1, along with
        /// the phone JSON. Option 0 stores the number and requests CallPhone, and the call itself
        /// happens when the permission broadcast arrives. Any other option opens PhoneEditDialog
        /// with the row index, the available phone types and the helper's default type. The dialog
        /// opens only when the type list is present.
        /// </summary>
        void HandlePhoneClick(PhoneFieldState fieldState, Bundle data)
        {
            if (fieldState != null && data != null)
            {
                FragmentManager manager = _contextProvider?.GetFragmentManager();
                int optionId = data.GetInt(EldeRex.AndroidShared.ViewHolders.PhoneViewHolder.PhoneOptionIdKey, -1);
                PhoneJSON phoneJson = GetPhoneJson(data.GetString(EldeRex.AndroidShared.ViewHolders.PhoneViewHolder.PhoneJsonKey));

                if (optionId == PhoneViewerCallerId)
                {
                    _phoneToCall = phoneJson.Number;
                    _contextProvider.RequestPermission(Android.Manifest.Permission.CallPhone, PhonePermissionCode);
                }
                else if (manager != null)
                {
                    int index = data.GetInt(EldeRex.AndroidShared.ViewHolders.PhoneViewHolder.PhoneIndexKey, -1);
                    var phoneTypesList = data.GetStringArrayList(EldeRex.AndroidShared.ViewHolders.PhoneViewHolder.AvailablePhoneTypesKey);
                    if (phoneTypesList != null)
                    {
                        PhoneEditDialogData dialogData = PhoneEditDialogData.Create(phoneJson,
                            phoneTypesList.ToList(), _helper?.GetDefaultPhoneType(), true);
                        PhoneEditDialog dialog = PhoneEditDialog.Create(PhoneViewerCallerId, index, dialogData);
                        dialog.SetListener(this);
                        DialogFragmentPresenter.Show(manager,PhoneEditDialog.TagId, dialog);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a state, a bundle and a helper. Map, roof and property options are handled
        /// here. Any other option, including a missing one (-1), opens the address editor.
        /// </summary>
        void HandleAddressClick(AddressFieldState fieldState, Bundle data)
        {
            if (fieldState != null && data != null && _helper != null)
            {
                Context context = _contextProvider?.GetActivityContext();
                int optionId = data.GetInt(AddressViewHolder.AddressOptionIdKey, -1);
                switch(optionId)
                {
                    case XactAddressViewer.Map:
                    {
                        IntentUtils.ShowMap(context, data.GetString(AddressViewHolder.FormattedAddressKey));
                    }
                    break;
                    case XactAddressViewer.RoofRequest:
                    {
                        HandleRoofRequest();
                    }
                    break;
                    case XactAddressViewer.PropertyRequest:
                    {
                        HandlePropertyRequest();
                    }
                    break;
                    default:
                        AddOrEditAddress(fieldState, data);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns early when the provider is not attached. The helper decides whether a roof
        /// request is allowed and reports why not through its error output. The dialog tag matches
        /// the one ReconnectDialogsIfNeeded looks up.
        /// </summary>
        private void HandleRoofRequest()
        {
            if (_contextProvider?.IsAddedToContext() != true)
            {
                return;
            }

            string error = null;
            if (_helper?.CanRequestRoofInsight(out error) ?? false)
            {
                var dialog = EldeRex.Sketch.Sketching.Dialogs.PropertyInsightRequestDlg.CreateRoofRequestDialog();
                dialog.SetListener(this);
                dialog.Show(_contextProvider.GetFragmentManager(), "InsightRequestDialog");
            }
            else
            {
                HandleInsightError(error, RS.REQ_ROOF_INSIGHT);
            }
        }

        /// <summary>
        /// Same flow as the roof request, using the property checks and the property dialog. Both
        /// dialogs share the "InsightRequestDialog" tag.
        /// </summary>
        private void HandlePropertyRequest()
        {
            if (_contextProvider?.IsAddedToContext() != true)
            {
                return;
            }

            string error = null;
            if (_helper?.CanRequestPropertyInsight(out error) ?? false)
            {
                var dialog = EldeRex.Sketch.Sketching.Dialogs.PropertyInsightRequestDlg.CreatePropertyRequestDialog();
                dialog.SetListener(this);
                dialog.Show(_contextProvider.GetFragmentManager(), "InsightRequestDialog");
            }
            else
            {
                HandleInsightError(error, RS.PROPERTY_INSIGHT_REQUEST);
            }
        }

        private void AddOrEditAddress(AddressFieldState fieldState, Bundle data)
        {
            if (_contextProvider?.IsAddedToContext() != true)
            {
                return;
            }

            // An index of -1 marks a new address. With no address JSON, the model starts from the
            // helper's default.
            int index = data.GetInt(AddressViewHolder.AddressIndexKey, -1);
            List<string> phoneTypesList = data.GetStringArrayList(AddressViewHolder.AvailableAddressTypesKey).ToList();
            string addressJson = data.GetString(AddressViewHolder.AddressJsonKey);
            AddressModel model = addressJson == null ? _helper.GetDefaultAddressModel() : new AddressModel(addressJson);
            var addressIntent = new Intent(_contextProvider.GetActivityContext(), typeof(AddressEditorActivity));

            // The helper decides whether the address must be primary from three inputs: whether
            // this is a new entry, how many addresses exist, and the model's own primary flag. The
            // editor's result comes back through HandleActivityResult under
            // InsuredAddressRequestCode.
            var addressBundle = AddressEditorFragment.GetBundle(index, phoneTypesList,
                _helper.GetDefaultAddressType(), model, _helper.ShouldForcePrimaryAddress(index == -1, fieldState.Val.Length, model.IsPrimary),
                _helper.GetSameAsAddressCandidates(model));
            addressIntent.PutExtra(AddressEditorActivity.BundleKey, addressBundle);
            _contextProvider?.LaunchActivityForResult(addressIntent, InsuredAddressRequestCode);

        }

        /// <summary>
        /// A non-null error is shown in a dismissible dialog titled for the request type. With no
        /// error, a logged-out user is sent to the login wizard. Otherwise nothing is shown.
        /// </summary>
        private void HandleInsightError(string error, string errorTitle)
        {
            if (_contextProvider?.IsAddedToContext() != true)
            {
                return;
            }

            if (error != null)
            {
                XactMessageDialogFragment.CreateDismissing(errorTitle, error,
                    RS.OK, null, null, null, true)
                    .Show(_contextProvider.GetFragmentManager(), "INSIGHT_ERROR");
            }
            else if (_helper?.IsLoggedOut ?? false)
            {
                var context = _contextProvider?.GetActivityContext();
                UiDisplayUtil.MakeCenteredToast(context, RS.LOGIN_REQUIRED, ToastLength.Long).Show();
                context.StartActivity(new Intent(context, typeof(LoginWizardActivity)));
            }
        }

        /// <summary>
        /// Val is the joined list of mortgagee names, so an empty string selects the flow for a
        /// project with no mortgagees.
        /// </summary>
        void HandleMortgageesClicked(TextFieldState fieldState)
        {
            if (string.IsNullOrEmpty(fieldState.Val))
            {
                LaunchEmptyMortgagees();
            }
            else
            {
                LaunchMortgagees();
            }
        }

        private void LaunchEmptyMortgagees()
        {
            Context context = _contextProvider.GetActivityContext();
            var femaIntent = new Intent(context, typeof(FemaContactActivity));
            FemaContactActivity.PopulateIntentForEmptyMortgagee(femaIntent);
            context.StartActivity(femaIntent);
        }

        private void LaunchMortgagees()
        {
            Context context = _contextProvider.GetActivityContext();
            var femaIntent = new Intent(context, typeof(FemaContactActivity));
            FemaContactActivity.PopulateIntentForMortgagees(femaIntent);
            context.StartActivity(femaIntent);
        }

        /// <summary>
        /// Null or empty JSON gives null rather than a deserialized object.
        /// </summary>
        PhoneJSON GetPhoneJson(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                return JsonConvert.DeserializeObject<PhoneJSON>(json);
            }

            return null;
        }

        /// <summary>
        /// Before we show the add/edit address controls, we need to know if roof and property measurement providers are available.
        /// This requests the information from our IInsuredHelper and returns the information
        /// into the IState staying on the main thread.
        /// </summary>
        private void BeginMeasurementProviderLookup(AddressFieldState fieldState)
        {
            if (_helper == null)
            {
                return;
            }
            // Read once, before the lookups start, so both flags are masked with the read-only
            // value as it stood at that moment.
            bool isClaimReadOnly = _helper.IsClaimReadOnly;
            // The roof lookup (false) runs first and the property lookup (true) starts inside its
            // callback. Both flags are therefore applied together in one main-thread post,
            // followed by a single UpdateState.
            _helper.HasMeasurementProviders(false, hasRoofProviders =>
            {
                _helper?.HasMeasurementProviders(true, hasPropertyProviders =>
                {
                    new Handler(Looper.MainLooper).Post(() => {
                        fieldState.HasRoofProviders = hasRoofProviders && !isClaimReadOnly;
                        fieldState.HasPropertyProviders = hasPropertyProviders && !isClaimReadOnly;
                        UpdateState?.Invoke(fieldState.Id);
                    });
                });
            });
        }

        /// <summary>
        /// Uses the same tags the dialogs were shown with. A dialog that is not present is skipped
        /// through the null-conditional call.
        /// </summary>
        void ReconnectDialogsIfNeeded()
        {
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null)
            {
                (manager.FindFragmentByTag("ProjectNameEditDialog") as ProjectNameEditDialog)?.SetListener(this);
                (manager.FindFragmentByTag(PhoneEditDialog.TagId) as PhoneEditDialog)?.SetListener(this);
                (manager.FindFragmentByTag("InsightRequestDialog") as EldeRex.Sketch.Sketching.Dialogs.PropertyInsightRequestDlg)?.SetListener(this);
            }
        }

        // IProjectNameEditDialogListener
        public void OnSave(string projectName, string profileCode)
        {
            // Trims the name and puts it into the state without renaming. The rename is validated
            // and applied later, on focus loss or Save. Nothing happens if the fragment manager is
            // unavailable.
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null)
            {
                DialogFragmentPresenter.Dismiss(manager, "ProjectNameEditDialog");
                projectName = projectName.Trim();
                var state = _states.Single(s => s.Id == StateIdList.ProjectNameField) as ProjectNameFieldState;
                state.Val = projectName;
                UpdateState?.Invoke(state.Id);
            }
        }
        public void OnCancel() { }

        // IPhoneEditDialogListener
        public void OnPrimarySelected(int callerId, int id, string phoneType) { }
        // IPhoneEditDialogListener
        public void OnSave(int callerId, int id, PhoneEditDialogData data, string originalPhoneType)
        {
            // Edits from other callers are ignored. An id below zero means a new phone: the array
            // is copied into one a slot longer and the selection goes last. For example, 2 phones
            // become 3, with the new one at index 2.
            if (callerId == PhoneViewerCallerId)
            {
                int index = id;
                var selection = data.CreatePhoneJson();
                PhoneFieldState state = _states.Single(s => s.Id == ProjMasterInspectDataNew.INSPECT_ADM_PHONE) as PhoneFieldState;
                if (index < 0)
                {
                    PhoneJSON[] jsons = new PhoneJSON[state.Val.Length + 1];
                    index = state.Val.Length;
                    state.Val.CopyTo(jsons, 0);
                    jsons[index] = selection;
                    state.Val = jsons;
                }
                else
                {
                    state.Val[index] = selection;
                }

                // A primary selection clears IsPrimary on every other entry, so at most the chosen
                // index stays primary.
                if (selection.IsPrimary)
                {
                    for (int i = 0; i < state.Val.Length; i++)
                    {
                        state.Val[i].IsPrimary = i == index;
                    }
                }

                // Save persists every field, including the project-name rename. The phone state is
                // then refilled from the saved data, so it shows what was actually stored.
                Save();
                InsuredData insuredData = _helper?.FetchInsuredData();

                var fieldState = _states?.FirstOrDefault(phoneState => phoneState is PhoneFieldState);
                PopulateState(fieldState, insuredData);

                UpdateState?.Invoke(fieldState.Id);
            }
        }

        public void OnSubmit(string notes, bool isProperty)
        {
            // Forwards the request to the view model. Progress and results come back through the
            // LiveData streams observed in SetContextProvider.
            _insuredViewModel.OnInsuredInsightRequest(notes, isProperty);
        }

        readonly IInsuredHelper _helper;

        readonly List<IState> _states;
        /// <summary>
        /// Set only when SetContextProvider gets a Fragment provider, so observers and insight
        /// submissions depend on that call.
        /// </summary>
        InsuredViewModel _insuredViewModel;
        IContextProvider _contextProvider;
        /// <summary>
        /// Holds the number between the permission request and its broadcast result.
        /// </summary>
        private string _phoneToCall;
    }
}
