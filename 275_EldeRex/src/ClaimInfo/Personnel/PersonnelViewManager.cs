/*
 * Drives the personnel list: it builds an ordered list of header and field states from the helper,
 * fills them with contact data, and pushes them to the UI through the UpdateStates and UpdateState
 * callbacks. The list is built lazily, after the helper's InitUnsafe, on the first read of States
 * or on Init. A click on a text field opens FemaContactActivity for mortgagees or loss payees. A
 * click on a contact field stores a phone number and requests a permission through the context
 * provider, and the matching permission broadcast then places the call. A changed value saves the
 * field through the helper and redraws its row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Telephony;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ClaimInfo.Personnel
{
    using EldeRex.AndroidShared.ViewManagers;

    public class PersonnelViewManager : IStateViewManager, IFieldStateEventListener
    {
        /// <summary>
        /// Passed to RequestPermission and then matched in HandleBroadcastReceived, so that only
        /// results from this manager's own request place a call.
        /// </summary>
        private const int PhonePermissionCode = 987;

        /// <summary>
        /// Null until InitializeStateIfNeeded builds it; once built, the same list is reused and
        /// only its states are repopulated.
        /// </summary>
        private List<IState> _states;
        private IContextProvider _contextProvider;
        private readonly PersonnelViewManagerHelper _helper;
        /// <summary>
        /// Written on every contact click and read when the permission grant arrives, so a later
        /// click replaces the number that will be dialled.
        /// </summary>
        private string _phoneNumberToCall;

        public PersonnelViewManager(PersonnelViewManagerHelper helper)
        {
            _helper = helper;
        }

        #region IStateViewManager

        public IList<IState> States
        {
            get
            {
                // Reading States builds the list on demand, so the fragment's UpdateStates never
                // hands the adapter a null list.
                InitializeStateIfNeeded();
                return _states;
            }
        }

        private void InitializeStateIfNeeded()
        {
            if (_states == null)
            {
                // InitUnsafe runs before GenerateStatesList reads the helper's RequiredStates,
                // AdditionalStates and FemaStates.
                _helper.InitUnsafe();
                _states = GenerateStatesList();
            }
        }

        public Action UpdateStates { get; set; }
        public Action<string> UpdateState { get; set; }

        /// <summary>
        /// Because this is async void, OnStart cannot await it; if the fragment stops before the
        /// await completes, the cleared callback makes UpdateStates?.Invoke do nothing.
        /// </summary>
        public async void Init()
        {
            await _helper.InspectIfNeeded();
            InitializeStateIfNeeded();

            // Contact data is refreshed before each populate pass, so every Init fills the states
            // from current data.
            _helper.RefreshContactData();
            // Every state, headers included, goes through PopulateState, which throws for a
            // PersonnelStates id that has no case there.
            _states.ForEach(PopulateState);

            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }
        
        #endregion

        #region IFieldStateEventListener

        public bool ManagesField(string id)
        {
            // True only for ids listed in StateIdList.PersonnelStates.
            return StateIdList.PersonnelStates.Contains(id);
        }

        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            // Type patterns pick the handler; field states of any other type are ignored.
            switch (fieldState)
            {
                case TextFieldState textFieldState:
                    HandleFemaContactClicked(textFieldState);
                    break;
                case ContactFieldState _:                    
                    HandleContactClicked(data);
                    break;
            }
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
        }

        #endregion

        public void Save()
        {
        }

        public bool HandleBroadcastReceived(Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                // The cast throws if the "PermissionResult" extra is not an XactPermissionResults.
                var results = (XactPermissionResults) intent.GetParcelableExtra("PermissionResult");

                // Results for other request codes still count as handled (true is returned), but
                // they place no call.
                if (results.RequestCode == PhonePermissionCode)
                {
                    foreach (var result in results)
                    {
                        // A call is placed only for a granted CALL_PHONE result, using the number
                        // stored by the last contact click.
                        if (result.Permission == Android.Manifest.Permission.CallPhone && result.IsPermissionGranted)
                        {
                            var activityContext = _contextProvider.GetActivityContext();

                            if (activityContext != null)
                            {
                                IntentUtils.PhoneCall(activityContext, _phoneNumberToCall);
                            }
                        }
                    }
                }

                // Every "PermissionResultAction" intent is reported as handled, whatever its
                // request code.
                return true;
            }

            return false;
        }

        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            // For request code 999, each row is redrawn one by one and then the whole list is
            // pushed again.
            if (requestCode == 999)
            {
                _states.ForEach(state => UpdateState?.Invoke(state.Id));
                UpdateStates?.Invoke();
                return true;
            }

            return false;
        }

        public void ClearErrors()
        {
            if (_states != null)
            {
                _states.ForEach(state =>
                {
                    if (state is IFieldState fieldState)
                    {
                        // Only field states carry an Error; header states are skipped.
                        fieldState.Error = null;
                    }
                });
            }
        }

        #region Helper Methods

        private IState GetStateForId(string id)
        {
            // Returns null for an unknown id and throws if more than one state has the id.
            return _states.SingleOrDefault(state => state.Id == id);
        }

        /// <summary>
        /// The order is: required header, required fields, additional header, additional fields,
        /// FEMA header, FEMA fields. For example, 2 required, 5 additional and 2 FEMA ids give 3 +
        /// 9 = 12 states.
        /// </summary>
        private List<IState> GenerateStatesList()
        {
            var states = new List<IState>();
            var factory = new PersonnelStateFactory();
            IHeaderState titleHeader = factory.CreateHeader("PersonnelRequiredHeader");
            // Select is lazy; the ToList at the end runs each projection once, so every field
            // state is created and given OnFieldValChanged exactly once.
            var title = _helper.RequiredStates.Select(state =>
            {
                IFieldState fieldState = factory.CreateField(state);
                fieldState.ValChanged = OnFieldValChanged;
                return fieldState;
            });
            IHeaderState miscHeader = factory.CreateHeader("PersonnelAdditionalHeader");
            var misc = _helper.AdditionalStates.Select(state =>
            {
                IFieldState fieldState = factory.CreateField(state);
                fieldState.ValChanged = OnFieldValChanged;
                return fieldState;
            });
            IHeaderState femaHeader = factory.CreateHeader("PersonnelFemaHeader");
            var fema = _helper.FemaStates.Select(state =>
            {
                IFieldState fieldState = factory.CreateField(state);
                fieldState.ValChanged = OnFieldValChanged;
                return fieldState;
            });

            return states.Append(titleHeader).Concat(title)
                            .Append(miscHeader).Concat(misc)
                            .Append(femaHeader).Concat(fema)
                            .ToList();
        }

        private void OnFieldValChanged(string fieldId)
        {
            // The empty property pattern also rules out null, and header states fail the type
            // test, so only existing field states are saved.
            if (_states.SingleOrDefault(s => s.Id == fieldId) is IFieldState { } fieldState)
            {
                // The field is saved before UpdateState, so the redrawn row shows the stored
                // value.
                SaveField(fieldState);
                UpdateState?.Invoke(fieldId);
            }
        }

        private void HandleFemaContactClicked(TextFieldState fieldState)
        {
            // ViewId picks mortgagees or loss payees; an empty Val opens the empty variant, and
            // any other value opens the list variant.
            switch (fieldState.ViewId)
            {
                case Resource.Id.personnel_mortgagees_container:
                    if (string.IsNullOrEmpty(fieldState.Val))
                    {
                        LaunchEmptyMortgagees();
                    }
                    else
                    {
                        LaunchMortgagees();
                    }
                    break;
                case Resource.Id.personnel_loss_payees_container:
                    if (string.IsNullOrEmpty(fieldState.Val))
                    {
                        LaunchEmptyLossPayees();
                    }
                    else
                    {
                        LaunchLossPayees();
                    }
                    break;
            }
        }

        private void HandleContactClicked(Bundle data)
        {
            // Reads the "Permission" and "PhoneNumber" keys from the click bundle; the number is
            // stored even when no permission is given, and then no request or call follows.
            var permission = data.GetString("Permission");
            _phoneNumberToCall = data.GetString("PhoneNumber");

            if (permission != null)
            {
                _contextProvider.RequestPermission(permission, PhonePermissionCode);
            }
        }
        
        private void LaunchEmptyMortgagees()
        {
            // Each launcher builds an explicit intent for FemaContactActivity, lets one of its
            // static Populate methods fill the intent, and starts it from the provider's activity
            // context.
            var context = _contextProvider.GetActivityContext();
            var intent = new Intent(context, typeof(EldeRex.Contacts.FemaContactActivity));
            EldeRex.Contacts.FemaContactActivity.PopulateIntentForEmptyMortgagee(intent);
            context.StartActivity(intent);
        }

        private void LaunchEmptyLossPayees()
        {
            var context = _contextProvider.GetActivityContext();
            var intent = new Intent(context, typeof(EldeRex.Contacts.FemaContactActivity));
            EldeRex.Contacts.FemaContactActivity.PopulateIntentForEmptyLossPayee(intent);
            context.StartActivity(intent);
        }

        private void LaunchMortgagees()
        {
            var context = _contextProvider.GetActivityContext();
            var intent = new Intent(context, typeof(EldeRex.Contacts.FemaContactActivity));
            EldeRex.Contacts.FemaContactActivity.PopulateIntentForMortgagees(intent);
            context.StartActivity(intent);
        }

        private void LaunchLossPayees()
        {
            var context = _contextProvider.GetActivityContext();
            var intent = new Intent(context, typeof(EldeRex.Contacts.FemaContactActivity));
            EldeRex.Contacts.FemaContactActivity.PopulateIntentForLossPayees(intent);
            context.StartActivity(intent);
        }

        private void PopulateState(IState field)
        {
            // Each known id is routed to its helper populate method. An unknown id throws
            // NotImplementedException if it is listed in PersonnelStates and is ignored otherwise.
            switch (field.Id)
            {
                case "PersonnelRequiredHeader":
                    _helper.PopulateRequiredHeader(field);
                    break;
                case "INSPECT_ADM_ESTIMATOR":
                    _helper.PopulateEstimator(field);
                    break;
                case "INSPECT_ADM_CLAIM_REP":
                    _helper.PopulateClaimRep(field);
                    break;
                case "PersonnelAdditionalHeader":
                    _helper.PopulateAdditionalHeader(field);
                    break;
                case "INSPECT_ADM_REFERENCE":
                    _helper.PopulateReference(field);
                    break;
                case "INSPECT_ADM_CONTRACTOR":
                    _helper.PopulateContractor(field);
                    break;
                case "INSPECT_ADM_AGENCY":
                    _helper.PopulateAgency(field);
                    break;
                case "ClaimantField":
                    _helper.PopulateClaimant(field);
                    break;
                case "KeyholderField":
                    _helper.PopulateKeyholder(field);
                    break;
                case "PersonnelFemaHeader":
                    _helper.PopulateFemaHeader(field);
                    break;
                case "INSPECT_ADM_MORTGAGEE":
                    _helper.PopulateMortgagees(field);
                    break;
                case "INSPECT_ADM_LOSS_PAYEE":
                    _helper.PopulatePayees(field);
                    break;
                default:
                    if (StateIdList.PersonnelStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }

                    break;
            }
        }

        private void SaveField(IState field)
        {
            if (field == null)
            {
                return;
            }

            // Only the estimator and claim rep ids are saved, through SaveRequired; the other
            // known ids store nothing when their value changes.
            switch (field.Id)
            {
                case "INSPECT_ADM_ESTIMATOR":
                case "INSPECT_ADM_CLAIM_REP":
                    _helper.SaveRequired(field);
                    break;
                case "INSPECT_ADM_REFERENCE":
                case "INSPECT_ADM_CONTRACTOR":
                case "INSPECT_ADM_AGENCY":
                case "ClaimantField":
                case "KeyholderField":
                case "INSPECT_ADM_MORTGAGEE":
                case "INSPECT_ADM_LOSS_PAYEE":
                    break;
                default:
                    if (StateIdList.PersonnelStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }

                    break;
            }
        }
        #endregion
    }
}
