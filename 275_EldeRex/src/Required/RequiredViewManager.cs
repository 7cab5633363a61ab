/*
 * Coordinates the required-information screen by keeping one ordered list of states. The list
 * holds section headers, each followed by the required field states it borrows from child view
 * managers. Clicks, focus changes, activity results and broadcasts go to the first child view
 * manager that claims the field id. Init loads the required-field lists once, builds the states,
 * then re-initializes every child and routes each child's refresh requests through
 * UpdateStatesProxy, which reloads the lists and rebuilds any section that changed. Inspection
 * results become error text on field states and rows under the violations header.
 * Complete-and-send checks Wi-Fi on a background worker, then either creates a field assignment or
 * completes normally, queuing a save task followed by a completion task.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Shared;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Networking;
using Shared.Project;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.ClaimInfo.Addons;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.ClaimInfo.Pricing.TaxJurisdiction;
using Ixrerio.Busi;
using Ixrerio.Data.Forms;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using static EldeRex.ClaimInfo.Pricing.TaxJurisdiction.TaxJurisdictionFragment;
using static Ixrerio.Busi.ProjMasterInspectDataNew;

namespace EldeRex.Required
{
    /// <summary>
    /// Field states in _states are the same objects held in the child managers' States lists, so
    /// flags set here (Required, Error, Visible) are seen by those managers as well.
    /// </summary>
    public class RequiredViewManager : IStateViewManager, IFieldStateEventListener, IPriceListLoadListener, IOnTaxJurisdictionChangedListener
    {

        #region Constants

        /// <summary>
        /// Request code for the fine-location request; HandleGpsPermissionResult only consumes
        /// permission broadcasts that carry this code.
        /// </summary>
        private const int GpsPermissionRequestCode = 110;

        /// <summary>
        /// Violation row id; for a rule named R the id becomes "Violation_R". These ids keep rows
        /// unique in _states and in the violations header's StateIds.
        /// </summary>
        private const string ViolationIdFormat = "Violation_{0}";
        /// <summary>
        /// Row id for a required field that has no state on screen; a field whose enum text is F
        /// becomes "Missing_F".
        /// </summary>
        private const string MissingIdFormat = "Missing_{0}";

        /// <summary>
        /// Violation index given to missing-field rows. HandleViolationClicked checks for it to
        /// show the missing-field dialog instead of looking up a real violation.
        /// </summary>
        private const int MissingFieldIndex = -1;

        /// <summary>
        /// Dialog tags are used both when showing a dialog and when ReconnectToDialogs or
        /// DisconnectFromDialogs look up a surviving dialog.
        /// </summary>
        private const string MissingRequiredFieldMessageDialogTag = "MissingRequiredFieldMessageDialogTag";

        private const string ViolationIgnoreWithoutExplainationDialogTag = "ViolationIgnoreWithoutExplainationDialogTag";
        private const string ViolationIgnoreWithExplainationDialogTag = "ViolationIgnoreWithExplainationDialogTag";
        private const string ViolationMessageDialogTag = "ViolationMessageDialogTag";

        /// <summary>
        /// Argument key that stores the violation index in a dialog, so the result handler can find
        /// the violation even after the dialog has been recreated.
        /// </summary>
        private const string ViolationIndexKey = "ViolationIndexKey";

        private const string FieldAssignmentDialogTag = "FieldAssignmentDialog";
        /// <summary>
        /// Key in the field-estimate dialog's callback bundle that carries the Wi-Fi bypass choice
        /// to the Yes and No handlers.
        /// </summary>
        private const string BypassWifiOnlyKey = "BypassWifiOnly";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Flat display order: each header is followed by its field or violation rows. Null until
        /// the first Init finishes loading. GetStateForId uses SingleOrDefault, so ids must stay
        /// unique, and every insert path checks for an existing id first.
        /// </summary>
        private List<IState> _states;
        /// <summary>
        /// Child managers in priority order; for shared ids, the first one whose ManagesField
        /// returns true wins.
        /// </summary>
        private List<IStateViewManager> _viewManagers;
        private RequiredViewManagerHelper _helper;
        private IContextProvider _contextProvider;
        private RequiredInfoFragment.IOnWifiBypassActive _onWifiBypassActive;

        /// <summary>
        /// Set before the permission request is made, so each instance asks at most once.
        /// </summary>
        private bool _gpsPermissionRequested;

        /// <summary>
        /// Last loaded required-field ids per section. UpdateRequiredFields compares new lists
        /// against it, and InspectEstimate does nothing while it is still null.
        /// </summary>
        private Dictionary<RequiredInfoSections, List<string>> _requiredFields;

        /// <summary>
        /// Lets overlapping UpdateRequiredFields calls share one reload: while its task is
        /// incomplete, later callers only await it.
        /// </summary>
        private TaskCompletionSource<object> _updateRequiredFieldsTaskCompletionSource;

        /// <summary>
        /// Guards against a second inspection starting while one is still awaiting the helper.
        /// </summary>
        private bool _isInspectionRunning;

        /// <summary>
        /// False before the first Init and during InitAllViewManagers, so Save does nothing while
        /// children are being reset.
        /// </summary>
        private bool _isInitComplete;

        #endregion Fields

        #region Public Methods

        /// <summary>
        /// Only the children and helper are stored here; the state list is built by Init and the
        /// context provider comes from SetContextProvider.
        /// </summary>
        public RequiredViewManager(List<IStateViewManager> viewManagers, RequiredViewManagerHelper helper)
        {
            _viewManagers = viewManagers;
            _helper = helper;
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Null until Init has built the list, so consumers must tolerate null before then.
        /// </summary>
        public IList<IState> States => _states;

        /// <summary>
        /// Host callback for a full list refresh; it is invoked after inspections, after rebuilds
        /// and at the end of InitAllViewManagers.
        /// </summary>
        public Action UpdateStates
        {
            get;
            set;
        }

        /// <summary>
        /// Host callback for redrawing a single state by id. It is also handed to every child
        /// manager during InitAllViewManagers.
        /// </summary>
        public Action<string> UpdateState
        {
            get;
            set;
        }

        /// <summary>
        /// Invoked with a field id only when that field's error text actually changes.
        /// </summary>
        public Action<string> UpdateError
        {
            get;
            set;
        }

        /// <summary>
        /// Receives the Success flag of the inspection that just finished.
        /// </summary>
        public Action<bool> InspectionCompleted
        {
            get;
            set;
        }

        public Action<EstimateKeyPlus> FinishCompleteAndSend
        {
            get;
            set;
        }

        /// <summary>
        /// Set to true when an inspection starts. While it is true, UpdateRequiredFields re-applies
        /// the stored inspection and InitAllViewManagers keeps existing errors instead of clearing
        /// them.
        /// </summary>
        public bool ShowInspectionResults
        {
            get;
            set;
        }

        /// <summary>
        /// Used only to start an automatic GPS price-list download after the location permission is
        /// granted.
        /// </summary>
        public PriceListViewModel ViewModel
        {
            get; set;
        }

        #endregion

        #region IStateViewManager

        /// <summary>
        /// Order matters: dialogs are reconnected first, the state list is built only on the first
        /// call and reused on later calls, then the GPS request runs, and the children are
        /// initialized last because that step populates the finished list.
        /// </summary>
        public async void Init()
        {

            ReconnectToDialogs();

            if (_states == null)
            {
                // The loaded lists are kept in _requiredFields, because later reloads are compared
                // against them.
                _requiredFields = await _helper.GetRequiredFieldsDictionary();
                _states = await GenerateStatesList(_requiredFields);
            }

            RequestGpsPermission();

            InitAllViewManagers();
        }

        /// <summary>
        /// The provider is also passed to every child. If no provider is set when Init runs, dialog
        /// reconnection and the GPS request silently do nothing.
        /// </summary>
        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;

            foreach (var viewManager in _viewManagers)
            {
                viewManager.SetContextProvider(_contextProvider);
            }
        }

        /// <summary>
        /// Claims only ids in StateIdList.RequiredStates; the borrowed child field ids are claimed
        /// by their own managers.
        /// </summary>
        public bool ManagesField(string id)
        {
            return StateIdList.RequiredStates.Contains(id);
        }

        /// <summary>
        /// Violation and missing-field rows belong to this manager. Any other click goes to the
        /// first child claiming the id and is dropped when none does.
        /// </summary>
        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            var violationFieldState = fieldState as ViolationFieldState;
            if (violationFieldState != null)
            {
                HandleViolationClicked(violationFieldState);
            }
            else
            {
                var viewManager = GetViewManagerByFieldId(fieldState.Id);
                viewManager?.OnFieldClicked(fieldState, data);
            }
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
            var viewManager = GetViewManagerByFieldId(fieldState.Id);
            viewManager?.OnFieldFocusChanged(fieldState, hasFocus);
        }

        /// <summary>
        /// The first child that reports the result as handled ends the search. For request code
        /// 323, the add-ons manager is then re-initialized as well.
        /// </summary>
        public bool HandleActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            foreach (var viewManager in _viewManagers)
            {
                if (viewManager.HandleActivityResult(requestCode, resultCode, data))
                {
                    if (requestCode == 323)
                    {
                        var addOnsViewManager = _viewManagers?.OfType<AddOnsViewManager>().FirstOrDefault();
                        addOnsViewManager?.Init();
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The GPS permission broadcast is checked ahead of the children, but only when
        /// UserRightsUtil.CanRequestDataFromXNet is true; otherwise every broadcast goes straight
        /// to the children.
        /// </summary>
        public bool HandleBroadcastReceived(Android.Content.Intent intent)
        {
            if (UserRightsUtil.CanRequestDataFromXNet && HandleGpsPermissionResult(intent))
            {
                return true;
            }

            foreach (var viewManager in _viewManagers)
            {
                if (viewManager.HandleBroadcastReceived(intent))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Claim status is the only state saved by this class directly; each child then saves its
        /// own fields.
        /// </summary>
        public void Save()
        {
            if (_isInitComplete)
            {
                SaveField(GetStateForId(RS.CLAIM_STATUS));

                _viewManagers.ForEach(viewManager => viewManager.Save());
            }
        }

        /// <summary>
        /// Only the first child implementing the listener is notified, not all of them.
        /// </summary>
        public void PriceListLoaded(PriceListKey plKey, bool isCheckPoint)
        {
            var fieldViewManager = _viewManagers.FirstOrDefault(viewManager => viewManager is IPriceListLoadListener) as IPriceListLoadListener;
            fieldViewManager?.PriceListLoaded(plKey, isCheckPoint);
        }

        /// <summary>
        /// As with price lists, only the first child implementing the listener receives the change.
        /// </summary>
        public void OnTaxJurisdictionChanged(string taxJurisdiction)
        {
            var viewManager = _viewManagers
                .FirstOrDefault(vm => vm is IOnTaxJurisdictionChangedListener) as IOnTaxJurisdictionChangedListener;
            viewManager?.OnTaxJurisdictionChanged(taxJurisdiction);
        }

        #endregion

        #region Public Methods

        public void SetIOnWifiBypassActive(RequiredInfoFragment.IOnWifiBypassActive onWifiBypassActive)
        {
            _onWifiBypassActive = onWifiBypassActive;
        }

        /// <summary>
        /// Returns at once if the required-field lists are not loaded yet, and ignores calls made
        /// while an inspection is running. ShowInspectionResults is set before awaiting, so any
        /// rebuild during the await re-applies errors.
        /// </summary>
        public async void InspectEstimate()
        {
            if (_requiredFields == null)
            {
                return;
            }

            bool isInspectionValid = false;

            if (!_isInspectionRunning)
            {
                _isInspectionRunning = true;
                ShowInspectionResults = true;

                // The helper's result provides Success and is the inspection model that ShowErrors
                // reads.
                var inspectionResults = await _helper.InspectEstimate();
                if (!inspectionResults.Success)
                {
                    ShowErrors(inspectionResults);
                }
                else
                {
                    // A passing inspection removes the count row, all violation rows and every
                    // field error message.
                    ClearErrors();
                }

                // The host refreshes before the running flag is reset and InspectionCompleted
                // fires.
                UpdateStates?.Invoke();

                isInspectionValid = inspectionResults.Success;
                _isInspectionRunning = false;
                InspectionCompleted?.Invoke(isInspectionValid);
            }
        }

        /// <summary>
        /// Marks the project as being uploaded, then runs the Wi-Fi check and everything after it
        /// on a background worker.
        /// </summary>
        public void StartCompleteAndSend()
        {
            var projectModel = _helper.ProjectModel;

            ProjectsInProgress.Add(SelectedListTypeIndex.LocalList, projectModel.EstKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);

            var worker = new XactBackgroundWorker();
            worker.DoWork += (s, args) =>
            {
                CheckNetworkWifi();
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Method to disconnect the current dialog handlers of the view model from any dialog
        /// This method is used to disconnect any listeners that one would use to do a call back when
        /// setting the dialog with the view model is closed.
        /// </summary>
        public void DisconnectFromDialogs()
        {
            // Because of the else-if chain, only the first tagged dialog found is detached. This
            // mirrors ReconnectToDialogs, which attaches handlers in the same order.
            var fragmentManager = _contextProvider?.GetFragmentManager();

            // Violation Ignore Without Explanation
            if ((fragmentManager?.FindFragmentByTag(ViolationIgnoreWithoutExplainationDialogTag)) is XactMessageDialogFragment ignoreWithoutExplanationDialog)
            {
                ignoreWithoutExplanationDialog.OnPositiveButton = null;
            }
            // Violation Ignore with Explanation
            else if ((fragmentManager?.FindFragmentByTag(ViolationIgnoreWithExplainationDialogTag)) is RequiredTextInputDialog ignoreWithExaplanationDialog)
            {
                // The -= balances the += made when the dialog was shown or reconnected, so the
                // dialog stops calling into this instance.
                ignoreWithExaplanationDialog.OnXactDialogButton -= HandleViolationIgnoredResult;
            }
            // Field Assignment Dialog
            else if ((fragmentManager?.FindFragmentByTag(FieldAssignmentDialogTag)) is XactMessageDialogFragment fieldAssignmentDialog)
            {
                fieldAssignmentDialog.OnPositiveButton = null;
                fieldAssignmentDialog.OnNegativeButton = null;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns null when the list has not been built. It throws if two states share an id.
        /// </summary>
        private IState GetStateForId(string id)
        {
            return _states?.SingleOrDefault(state => state.Id == id);
        }

        /// <summary>
        /// Precedence follows the order of the _viewManagers list.
        /// </summary>
        private IStateViewManager GetViewManagerByFieldId(string fieldId)
        {
            return _viewManagers.FirstOrDefault(viewManager => viewManager.ManagesField(fieldId));
        }

        private void OnFieldValChanged(string fieldId)
        {

        }

        /// <summary>
        /// Only the claim status state is persisted through the helper; any other state passed in
        /// is ignored.
        /// </summary>
        private void SaveField(IState field)
        {
            if (field?.Id == RS.CLAIM_STATUS)
            {
                _helper.SaveClaimStatus(field);
            }
        }

        /// <summary>
        /// Method utilized by the View Managers to inform the Required VM that it's time to update the screen.
        /// This proxy method is needed because not all VM make async calls to the refresh method.
        /// </summary>
        private async void UpdateStatesProxy()
        {
            // The reload is awaited so the host refresh below sees the rebuilt list.
            await UpdateRequiredFields();

            UpdateStates?.Invoke();
        }

        /// <summary>
        /// If a reload is already in flight, this call waits for it and returns without reloading
        /// again. For example, two children asking for a refresh back to back cause one reload, and
        /// both callers then invoke UpdateStates.
        /// </summary>
        private async Task UpdateRequiredFields()
        {
            if (_updateRequiredFieldsTaskCompletionSource?.Task != null && !_updateRequiredFieldsTaskCompletionSource.Task.IsCompleted)
            {
                await _updateRequiredFieldsTaskCompletionSource.Task;
                return;
            }

            _updateRequiredFieldsTaskCompletionSource = new TaskCompletionSource<object>();

            // Save does nothing until init has completed, so a refresh triggered during init does
            // not write values.
            Save();

            var newRequiredFields = await _helper.GetRequiredFieldsDictionary();

            // Only these four sections are compared and rebuilt. Each comparison reads the old
            // lists, so _requiredFields is replaced only afterwards.
            UpdateSectionRequiredFieldsIfNeeded(RequiredInfoSections.AddressDamageCauseFlood, newRequiredFields);
            UpdateSectionRequiredFieldsIfNeeded(RequiredInfoSections.DatesOfLoss, newRequiredFields);
            UpdateSectionRequiredFieldsIfNeeded(RequiredInfoSections.ClaimNumber, newRequiredFields);
            UpdateSectionRequiredFieldsIfNeeded(RequiredInfoSections.PersonnelInformation, newRequiredFields);

            _requiredFields = newRequiredFields;

            // Fields newly inserted into a section get their error text from the project's stored
            // inspection.
            if (ShowInspectionResults)
            {
                ShowErrors(_helper.ProjectModel.Inspection);
            }

            // Completes the shared task so that callers waiting on this reload continue.
            _updateRequiredFieldsTaskCompletionSource?.TrySetResult(null);
        }

        /// <summary>
        /// Both dictionaries must contain the section key, because the indexer throws otherwise.
        /// </summary>
        private void UpdateSectionRequiredFieldsIfNeeded(RequiredInfoSections section, Dictionary<RequiredInfoSections, List<string>> newRequiredFields)
        {
            if (HasRequiredSectionListChanged(_requiredFields[section], newRequiredFields[section]))
            {
                UpdateHeaderWithNewRequiredFields(section, newRequiredFields);
            }
        }

        /// <summary>
        /// The comparison is order-sensitive: ["A","B"] against ["B","A"] counts as changed, as
        /// does any difference in count.
        /// </summary>
        private bool HasRequiredSectionListChanged(List<string> oldSectionList, List<string> newSectionList)
        {
            if (oldSectionList.Count != newSectionList.Count)
            {
                return true;
            }
            for (int i = 0; i < oldSectionList.Count; i++)
            {
                if (oldSectionList[i] != newSectionList[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The old rows are removed and the new ones inserted right after the header. The header is
        /// then repopulated so its visibility matches the new rows.
        /// </summary>
        private void UpdateHeaderWithNewRequiredFields(RequiredInfoSections section, Dictionary<RequiredInfoSections, List<string>> newRequiredFields)
        {
            var headerState = GetHeaderForRequiredSection(section);
            var newOrderedFieldIds = GetOrderedIdsForHeader(headerState, newRequiredFields);

            RemoveStatesUnderHeader(headerState);
            InsertRequiredFieldStatesInOrder(headerState, newOrderedFieldIds);
            PopulateState(headerState);
        }

        /// <summary>
        /// Returns null for sections without a header mapping; callers pass only the four mapped
        /// sections.
        /// </summary>
        private IHeaderState GetHeaderForRequiredSection(RequiredInfoSections section)
        {
            switch (section)
            {
                case RequiredInfoSections.AddressDamageCauseFlood:
                    return StateCastUtility.ToHeaderState(GetStateForId("InfoSectionHeader"));
                case RequiredInfoSections.DatesOfLoss:
                    return StateCastUtility.ToHeaderState(GetStateForId("DatesSectionHeader"));
                case RequiredInfoSections.ClaimNumber:
                    return StateCastUtility.ToHeaderState(GetStateForId("ClaimSectionHeader"));
                case RequiredInfoSections.PersonnelInformation:
                    return StateCastUtility.ToHeaderState(GetStateForId("PersonnelSectionHeader"));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Required is reset on each removed field, because the same object stays in its child
        /// manager's list. Ids that do not resolve to a field state are skipped, and the header's
        /// id list is cleared in every case.
        /// </summary>
        private void RemoveStatesUnderHeader(IHeaderState headerState)
        {
            foreach (var id in headerState?.StateIds)
            {
                var field = GetStateForId(id) as IFieldState;
                if (field != null)
                {
                    field.Required = false;
                    _states.Remove(field);
                }
            }

            headerState?.StateIds.Clear();
        }

        /// <summary>
        /// Rows go into consecutive slots after the header. With the header at index 5 and two new
        /// ids, they land at 6 and 7, or are appended once the index reaches the end. A field
        /// already in _states is skipped to keep ids unique.
        /// </summary>
        private void InsertRequiredFieldStatesInOrder(IHeaderState headerState, IEnumerable<string> orderedIds)
        {
            int index = _states.IndexOf(headerState);
            foreach (var fieldId in orderedIds)
            {
                var viewManager = GetViewManagerByFieldId(fieldId);
                var fieldState = viewManager?.States?.FirstOrDefault(state => state.Id == fieldId) as IFieldState;

                if (fieldState != null && !_states.Any(state => state.Id == fieldState.Id))
                {
                    fieldState.Required = true;
                    headerState.StateIds.Add(fieldId);
                    index++;
                    if (index >= _states.Count)
                    {
                        _states.Add(fieldState);
                    }
                    else
                    {
                        _states.Insert(index, fieldState);
                    }
                }
            }
        }

        /// <summary>
        /// The request is made only when it has not been asked before, the required-info fragment
        /// is found with no download dialog showing, the project has no price-list key and the GPS
        /// price-list preference is on. A missing fragment therefore also prevents the request.
        /// </summary>
        private void RequestGpsPermission()
        {
            var requiredInfoFragment = _contextProvider?.GetFragmentManager().FindFragmentByTag("EldeRex.insuredinfo.RequiredInfoFragment") as RequiredInfoFragment;
            if (!_gpsPermissionRequested &&
                requiredInfoFragment?.IsDownloadDialogShowing == false &&
                _helper.ProjectModel.Pricing.PLKeyObj.IsNullOrEmpty() &&
                Preferences.Instance.UseGPSPriceList)
            {
                _gpsPermissionRequested = true;
                _contextProvider?.RequestPermission(Android.Manifest.Permission.AccessFineLocation, GpsPermissionRequestCode);
            }
        }

        /// <summary>
        /// Any broadcast carrying the GPS request code is consumed and true is returned, even when
        /// permission was denied; the download starts only if fine location was granted.
        /// </summary>
        private bool HandleGpsPermissionResult(Android.Content.Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                if ((intent.GetParcelableExtra("PermissionResult") as XactPermissionResults)?.RequestCode == GpsPermissionRequestCode)
                {
                    if ((intent.GetParcelableExtra("PermissionResult") as XactPermissionResults).Any(result => result.Permission == Android.Manifest.Permission.AccessFineLocation && result.IsPermissionGranted))
                    {
                        ViewModel.AutoGpsDownload();
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The list is built inside Task.Run by walking StateIdList.RequiredStates in order. Every
        /// id other than claim status and the count field becomes a header followed by its ordered
        /// required fields.
        /// </summary>
        private async Task<List<IState>> GenerateStatesList(Dictionary<RequiredInfoSections, List<string>> requiredFields)
        {
            var states = new List<IState>();

            await Task.Run(() =>
            {
                var fieldFactory = new RequiredStateFactory();
                IFieldState tempField;
                IHeaderState headerState = null;
                foreach (var id in StateIdList.RequiredStates)
                {
                    if (id != RS.CLAIM_STATUS && id != "ViolationCountField")
                    {
                        headerState = fieldFactory.CreateHeader(id);
                        states.Add(headerState);

                        var orderedIds = GetOrderedIdsForHeader(headerState, requiredFields);
                        if (orderedIds != null)
                        {
                            AddRequiredFieldStatesInOrder(states, headerState, orderedIds);
                        }
                    }
                    else if (id == "ViolationCountField")
                    {
                        // The count indicator row is added without being attached to any header.
                        states.Add(new RequiredFieldsIndicatorFieldState(id));
                    }
                    else
                    {
                        // Claim status is attached to the most recent header built before it in
                        // the id list, if there is one.
                        tempField = fieldFactory.CreateField(id);
                        tempField.ValChanged = OnFieldValChanged;

                        if (headerState != null)
                        {
                            headerState.StateIds.Add(id);
                        }
                        states.Add(tempField);
                    }
                }
            });

            return states;
        }

        /// <summary>
        /// Headers without a section mapping, such as the violations or status header, return null,
        /// so no required fields are attached to them. The matching section key must exist in the
        /// dictionary.
        /// </summary>
        private IEnumerable<string> GetOrderedIdsForHeader(IHeaderState header, Dictionary<RequiredInfoSections, List<string>> requiredFields)
        {
            switch (header.Id)
            {
                case "InfoSectionHeader":
                    return _helper.GetInfoSectionOrderedIds(requiredFields[RequiredInfoSections.AddressDamageCauseFlood]);
                case "DatesSectionHeader":
                    return _helper.GetDatesSectionOrderedIds(requiredFields[RequiredInfoSections.DatesOfLoss]);
                case "ClaimSectionHeader":
                    return _helper.GetClaimSectionOrderedIds(requiredFields[RequiredInfoSections.ClaimNumber]);
                case "PersonnelSectionHeader":
                    return _helper.GetPersonnelSectionOrderedIds(requiredFields[RequiredInfoSections.PersonnelInformation]);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Appends to the list under construction. Unlike InsertRequiredFieldStatesInOrder it does
        /// not check for duplicates, and ids that no child claims are silently skipped.
        /// </summary>
        private void AddRequiredFieldStatesInOrder(List<IState> states, IHeaderState headerState, IEnumerable<string> orderedIds)
        {
            foreach (var fieldId in orderedIds)
            {
                var viewManager = GetViewManagerByFieldId(fieldId);
                var fieldState = viewManager?.States?.FirstOrDefault(state => state.Id == fieldId) as IFieldState;

                if (fieldState != null)
                {
                    fieldState.Required = true;

                    headerState.StateIds.Add(fieldId);
                    states.Add(fieldState);
                }
            }
        }

        /// <summary>
        /// Claim status is filled through the helper. Each header is filled with a flag saying
        /// whether any of its rows is visible; other ids are left unchanged.
        /// </summary>
        private void PopulateState(IState state)
        {
            if (state.Id == RS.CLAIM_STATUS)
            {
                _helper.PopulateClaimStatus(state);
            }

            switch (state.Id)
            {
                case "ViolationCountField":
                    _helper.PopulateViolationCount(state, ShowInspectionResults);
                    break;
                case "ViolationsSectionHeader":
                    _helper.PopulateViolationsHeader(state, HeaderHasVisibleFields(state));
                    break;
                case "InfoSectionHeader":
                    _helper.PopulateInfoHeader(state, HeaderHasVisibleFields(state));
                    break;
                case "DatesSectionHeader":
                    _helper.PopulateDatesHeader(state, HeaderHasVisibleFields(state));
                    break;
                case "ClaimSectionHeader":
                    _helper.PopulateClaimHeader(state, HeaderHasVisibleFields(state));
                    break;
                case "PersonnelSectionHeader":
                    _helper.PopulatePersonnelHeader(state, HeaderHasVisibleFields(state));
                    break;
                case "StatusSectionHeader":
                    _helper.PopulateStatusHeader(state);
                    break;
            }
        }

        /// <summary>
        /// Stops at the first id that matches a visible state. A header with no ids, or only hidden
        /// or absent ones, yields false.
        /// </summary>
        private bool HeaderHasVisibleFields(IState state)
        {
            var header = state.ToHeaderState();
            bool hasVisible = false;
            foreach (var id in header.StateIds)
            {
                hasVisible = _states.Any(field => field.Id == id && field.Visible);
                if (hasVisible)
                {
                    break;
                }
            }

            return hasVisible;
        }

        /// <summary>
        /// Each child's callbacks are cleared during its Init, so a refresh raised during Init
        /// cannot reach UpdateStatesProxy and reload mid-initialization. They are set again right
        /// after.
        /// </summary>
        private void InitAllViewManagers()
        {
            _isInitComplete = false;

            foreach (var tempViewManager in _viewManagers)
            {
                tempViewManager.UpdateStates = null;
                tempViewManager.UpdateState = null;

                tempViewManager.Init();

                tempViewManager.UpdateState = UpdateState;
                tempViewManager.UpdateStates = UpdateStatesProxy;
            }

            // Errors from an earlier inspection are kept only once results are being shown;
            // otherwise the screen starts clean.
            if (!ShowInspectionResults)
            {
                ClearErrors();
            }

            _states.ForEach(state => PopulateState(state));

            UpdateStates?.Invoke();

            _isInitComplete = true;
        }

        /// <summary>
        /// In case of orientation change or returning from a sub activity this 
        /// method gets called from the activity to reconnect the dialogs, since
        /// new instances of the activities get created and because of this
        /// disconnecting the dialogs.
        /// </summary>
        public void ReconnectToDialogs()
        {
            // Only the first surviving dialog found in the else-if chain gets its handlers back.
            // Event handlers are added with +=, so each reconnect must be paired with
            // DisconnectFromDialogs to avoid subscribing twice.
            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null)
            {
                // Violation Ignore Without Explanation
                if ((fragmentManager.FindFragmentByTag(ViolationIgnoreWithoutExplainationDialogTag)) is
                    XactMessageDialogFragment ignoreWithoutExplanationDialog)
                {
                    ignoreWithoutExplanationDialog.OnPositiveButton = OnIgnoreViolationWithoutExplaination;
                }
                // Violation Ignore with Explanation
                else if ((fragmentManager.FindFragmentByTag(ViolationIgnoreWithExplainationDialogTag)) is
                    RequiredTextInputDialog ignoreWithExaplanationDialog)
                {
                    ignoreWithExaplanationDialog.OnXactDialogButton += HandleViolationIgnoredResult;
                }
                // Field Assignment Dialog
                else if ((fragmentManager.FindFragmentByTag(FieldAssignmentDialogTag)) is
                    XactMessageDialogFragment fieldAssignmentDialog)
                {
                    fieldAssignmentDialog.OnPositiveButton = HandleFieldAssignmentYesClick;
                    fieldAssignmentDialog.OnNegativeButton = HandleFieldAssignmentNoClick;
                }
            }
        }

        /// <summary>
        /// Expects the count field to be in _states.
        /// </summary>
        private void HideViolationCountField()
        {
            var state = GetStateForId("ViolationCountField").ToRequiredFieldsIndicatorFieldState();
            if (state.Visible)
            {
                state.Visible = false;
            }
        }

        /// <summary>
        /// Removes every row listed under the violations header and hides the header. When the
        /// header has no ids, nothing changes, including its visibility.
        /// </summary>
        private void RemoveViolationFields()
        {
            var header = GetStateForId("ViolationsSectionHeader").ToHeaderState();
            if (header.StateIds.Count > 0)
            {
                foreach (var id in header.StateIds)
                {
                    var state = GetStateForId(id);
                    if (state != null)
                    {
                        _states.Remove(state);
                    }
                }
                header.StateIds.Clear();
                header.Visible = false;
            }
        }

        /// <summary>
        /// Clearing goes through UpdateFieldStateError, so the host gets one UpdateError call for
        /// each field that had text.
        /// </summary>
        private void HideFieldStateErrorMessages()
        {
            _states.ForEach(state =>
            {
                var fieldState = state as IFieldState;
                if (fieldState != null && !string.IsNullOrEmpty(fieldState.Error))
                {
                    UpdateFieldStateError(fieldState, null);
                }
            });
        }

        /// <summary>
        /// Resets everything an inspection added: the count row, the violation and missing rows,
        /// and field error text.
        /// </summary>
        public void ClearErrors()
        {
            HideViolationCountField();
            RemoveViolationFields();
            HideFieldStateErrorMessages();
        }

        /// <summary>
        /// Field errors are applied first to learn which required fields have no state on screen.
        /// Old rows are then removed, and missing rows and violation rows are inserted right after
        /// the header. Violation rows are added last, starting again at the header, so they appear
        /// above the missing-field rows.
        /// </summary>
        private void ShowErrors(InspectionModel inspectionModel)
        {
            var missingFields = ShowRequiredFieldErrors(inspectionModel.RequiredFields);
            ShowViolationCountField();
            RemoveViolationFields();
            AddMissingFields(missingFields);
            AddViolationStates(inspectionModel);
        }

        /// <summary>
        /// Errors are removed from field states whose RequiredField is not in the new list. Each
        /// listed status is then matched to a non-violation field state, which must be unique per
        /// RequiredField. Statuses with no match are returned to become missing-field rows.
        /// </summary>
        private List<RequiredFieldStatus> ShowRequiredFieldErrors(IEnumerable<RequiredFieldStatus> requiredFields)
        {
            // Hide the previous error states that are not on the new violations list
            foreach (var field in _states.OfType<IFieldState>().Where(fs => requiredFields.All(rf => rf.Field != fs.RequiredField)))
            {
                UpdateFieldStateError(field, null);
            }

            var missingFields = new List<RequiredFieldStatus>();

            foreach (var requiredField in requiredFields)
            {
                var fieldState = _states.SingleOrDefault(state => !(state is ViolationFieldState) && (state as IFieldState)?.RequiredField == requiredField.Field) as IFieldState;
                if (fieldState != null)
                {
                    string errorMessage = _helper.GetRequiredFieldErrorMessage(requiredField);
                    UpdateFieldStateError(fieldState, errorMessage);

                }
                else
                {
                    missingFields.Add(requiredField);
                }
            }

            return missingFields;
        }

        /// <summary>
        /// The count row is filled from the helper and redrawn on its own, without a full refresh.
        /// </summary>
        private void ShowViolationCountField()
        {
            var state = GetStateForId("ViolationCountField");
            _helper.PopulateViolationCount(state, ShowInspectionResults);
            UpdateState?.Invoke(state.Id);
        }

        /// <summary>
        /// Each violation becomes a row carrying its position i in inspectionModel.Violations, and
        /// the click handler uses that position to fetch it again. With violations [A,
        /// Inspect_ValidTaxJurisdiction, B] and the header at 10, Violation_A (index 0) goes to 11
        /// and Violation_B (index 2) to 12.
        /// </summary>
        private void AddViolationStates(InspectionModel inspectionModel)
        {
            var violationsHeader = GetStateForId("ViolationsSectionHeader").ToHeaderState();
            int storyIndex = _states.IndexOf(violationsHeader);

            for (int i = 0; i < inspectionModel.Violations.Count; i++)
            {
                var violation = inspectionModel.Violations[i];

                // This rule produces no row; its description becomes the error on the state whose
                // id equals the rule name, when such a field state exists.
                if (violation.RuleName == "Inspect_ValidTaxJurisdiction")
                {
                    if (GetStateForId(violation.RuleName) is IFieldState validTaxJurisdictionFieldState)
                    {
                        UpdateFieldStateError(validTaxJurisdictionFieldState, violation.RuleDesc);
                    }
                    continue;
                }

                string violationId = string.Format(ViolationIdFormat, $"{violation.RuleName}");
                string violationMessage = violation.RuleDesc;

                var violationField = _helper.CreateViolationFieldState(violationId, violationMessage, i, RequiredField.NONE);

                // A repeated rule name keeps a single header id and, through the check below, a
                // single row.
                if (!violationsHeader.StateIds.Contains(violationId))
                {
                    violationsHeader.StateIds.Add(violationId);
                }

                if (!_states.Any(state => state.Id == violationField.Id))
                {
                    storyIndex++;
                    if (storyIndex >= _states.Count)
                    {
                        _states.Add(violationField);
                    }
                    else
                    {
                        _states.Insert(storyIndex, violationField);
                    }
                }
            }

            // The header is repopulated so it becomes visible now that it has rows.
            PopulateState(violationsHeader);
        }

        /// <summary>
        /// Missing-field rows carry the MissingFieldIndex marker and their RequiredField, so a
        /// click opens the missing-field dialog. With an empty list, nothing is inserted and the
        /// header is not repopulated.
        /// </summary>
        private void AddMissingFields(List<RequiredFieldStatus> missingFields)
        {
            if (missingFields.Count == 0)
            {
                return;
            }

            var violationsHeader = GetStateForId("ViolationsSectionHeader").ToHeaderState();
            int storyIndex = _states.IndexOf(violationsHeader);

            foreach (var field in missingFields)
            {
                string missingId = string.Format(MissingIdFormat, $"{field.Field.ToString()}");
                string missingMessage = _helper.GetRequiredFieldErrorMessage(field);
                var violationField = _helper.CreateViolationFieldState(missingId, missingMessage, MissingFieldIndex, field.Field);

                if (!violationsHeader.StateIds.Contains(missingId))
                {
                    violationsHeader.StateIds.Add(missingId);
                }

                if (!_states.Any(state => state.Id == violationField.Id))
                {
                    storyIndex++;
                    if (storyIndex >= _states.Count)
                    {
                        _states.Add(violationField);
                    }
                    else
                    {
                        _states.Insert(storyIndex, violationField);
                    }
                }
            }

            PopulateState(violationsHeader);
        }

        /// <summary>
        /// Returns without notifying when the text is unchanged. Null and empty text count as
        /// different values.
        /// </summary>
        private void UpdateFieldStateError(IFieldState fieldState, string newError)
        {
            if (fieldState.Error == newError) { return; }

            fieldState.Error = newError;

            UpdateError?.Invoke(fieldState.Id);
        }

        /// <summary>
        /// Missing-field rows open a message dialog. Otherwise the violation is fetched by its
        /// stored index, and its type picks the dialog: ignorable without explanation, ignorable
        /// with explanation, or informational. No dialog opens if the lookup returns null.
        /// </summary>
        private void HandleViolationClicked(ViolationFieldState violationState)
        {
            int violationIndex = violationState.ViolationIndex;

            if (violationIndex == MissingFieldIndex)
            {
                ShowMissingRequiredFieldDialog(violationState.RequiredField);
                return;
            }

            var violation = _helper.GetViolationAtIndex(violationIndex);
            if (violation != null)
            {
                if (_helper.IsViolationIgnoreableWithoutExplanation(violation))
                {
                    HandleIgnorableViolationWithoutExplainationClicked(violationIndex, violation);
                }
                else if (_helper.IsViolationIgnorableWithExplaination(violation))
                {
                    HandleIgnorableViolationClicked(violationIndex, violation);
                }
                else
                {
                    HandleNonIgnorableViolationClicked(violation);
                }
            }
        }

        /// <summary>
        /// Nothing is shown when the helper returns no message or no fragment manager is available.
        /// </summary>
        private void ShowMissingRequiredFieldDialog(RequiredField requiredField)
        {
            string missingFieldMessage = _helper.GetMissingFieldDialogMessage(requiredField);

            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null && !string.IsNullOrEmpty(missingFieldMessage))
            {
                var missingFieldDialog = XactMessageDialogFragment.CreateDismissing(null, missingFieldMessage, RS.OK);
                missingFieldDialog.Show(fragmentManager, MissingRequiredFieldMessageDialogTag);
            }
        }

        /// <summary>
        /// The violation index goes into the dialog's arguments so that
        /// OnIgnoreViolationWithoutExplaination can find it, including after ReconnectToDialogs
        /// re-attaches the handler.
        /// </summary>
        private void HandleIgnorableViolationWithoutExplainationClicked(int violationIndex, Violation violation)
        {
            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null)
            {
                var violationMessageDialog = XactMessageDialogFragment.CreateDismissing(null, violation.GetFormattedHelpDesc(), RS.IGNORE, RS.CANCEL);
                violationMessageDialog.Arguments.PutInt(ViolationIndexKey, violationIndex);
                violationMessageDialog.OnPositiveButton = OnIgnoreViolationWithoutExplaination;
                violationMessageDialog.Show(fragmentManager, ViolationIgnoreWithoutExplainationDialogTag);
            }
        }

        /// <summary>
        /// A missing bundle or stored index resolves to -1 and does nothing. After ignoring, the
        /// inspection runs again so the rows reflect the change.
        /// </summary>
        private void OnIgnoreViolationWithoutExplaination(Bundle bundle)
        {
            int violationIndex = bundle?.GetInt(ViolationIndexKey, -1) ?? -1;
            if (violationIndex >= 0)
            {
                var violation = _helper.GetViolationAtIndex(violationIndex);
                if (violation != null)
                {
                    var activityContext = _contextProvider?.GetActivityContext();
                    if (activityContext != null) UiDisplayUtil.MakeCenteredToast(activityContext, RS.VIOLATION_IGNORED, ToastLength.Long).Show();
                    _helper.IgnoreViolationWithoutExplaination(violation);
                    InspectEstimate();
                }
            }
        }

        private void HandleIgnorableViolationClicked(int violationIndex, Violation violation)
        {
            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null)
            {
                // The explanation box is prefilled with any explanation already recorded for this
                // violation.
                var violationMessageDialog = RequiredTextInputDialog.Create(RS.VIOLATION_REQUIRES_ATTENTION, RS.EXPLANATION, violation.IgnoredExplanationForViolation, RS.IGNORE, RS.CANCEL, RS.REQUIRED_FIELD_DEFAULT, violation.GetFormattedHelpDesc());
                violationMessageDialog.Arguments.PutInt(ViolationIndexKey, violationIndex);
                violationMessageDialog.OnXactDialogButton += HandleViolationIgnoredResult;
                violationMessageDialog.Show(fragmentManager, ViolationIgnoreWithExplainationDialogTag);
            }
        }

        /// <summary>
        /// For event id 10001, the dialog is unsubscribed, the explanation saved and the inspection
        /// rerun, but only when the input text is valid; otherwise the dialog stays open and
        /// subscribed. Any other event id unsubscribes and dismisses it.
        /// </summary>
        private void HandleViolationIgnoredResult(XactDialogFragment sender, int eventId)
        {
            if (eventId == 10001)
            {
                if (sender is RequiredTextInputDialog inputDialogue && inputDialogue.HasValidText)
                {
                    sender.OnXactDialogButton -= HandleViolationIgnoredResult;

                    int violationIndex = sender.Arguments.GetInt(ViolationIndexKey, -1);
                    if (violationIndex >= 0)
                    {
                        var violation = _helper.GetViolationAtIndex(violationIndex);
                        if (violation != null)
                        {
                            _helper.IgnoreViolationWithExplaination(violation, inputDialogue.TextValue);
                        }
                    }

                    sender.Dismiss();

                    InspectEstimate();
                }
            }
            else
            {
                sender.OnXactDialogButton -= HandleViolationIgnoredResult;
                sender.Dismiss();
            }
        }

        /// <summary>
        /// Informational only: the dialog offers no ignore action, so the violation stays.
        /// </summary>
        private void HandleNonIgnorableViolationClicked(Violation violation)
        {
            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null)
            {
                var messageDialog = XactMessageDialogFragment.CreateDismissing(null, violation.GetFormattedHelpDesc(), RS.OK);
                messageDialog.Show(fragmentManager, ViolationMessageDialogTag);
            }
        }

        /// <summary>
        /// Runs on the background worker. When a bypass is needed, the user's answer arrives in
        /// OnCheckBypassWifiHandler; otherwise sending continues without a bypass.
        /// </summary>
        private void CheckNetworkWifi()
        {
            if (NetworkConnectionState.Instance.WifiBypassNeeded())
            {
                NetworkConnectionState.Instance.PromptForWifiBypass(_contextProvider?.GetFragmentManager(), OnCheckBypassWifiHandler);
            }
            else
            {
                RunWifiBypassHandler(false);
            }
        }

        /// <summary>
        /// Both answers continue the send. Only an approval also resets the bypass when the screen
        /// stops and passes true on.
        /// </summary>
        public void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
        {
            if (okToContinue)
            {
                _onWifiBypassActive?.ResetWifiBypassOnStop();
                RunWifiBypassHandler(true);
            }
            else
            {
                RunWifiBypassHandler(false);
            }
        }

        /// <summary>
        /// A non-assignment project with field estimates available becomes a field assignment,
        /// either automatically or after asking the user; any other project is completed directly.
        /// </summary>
        private void RunWifiBypassHandler(bool bypassWifiOnly = false)
        {
            var projectModel = _helper.ProjectModel;

            if (!projectModel.IsAssignment && projectModel.IsFieldEstimateAvailable)
            {
                if (projectModel.IsAutoUploadFieldEstimatesAvailable)
                {
                    CompleteAndSendCreateFieldAssignment(bypassWifiOnly);
                }
                else
                {
                    ShowFieldEstimateDialog(bypassWifiOnly);
                }
            }
            else
            {
                CompleteAndSend(EstimateQueueTaskType.CompleteProjectQueueTask, projectModel, bypassWifiOnly);
            }
        }

        /// <summary>
        /// Forms and the upload action are updated and saved before the lock is released and the
        /// tasks are queued. The host receives the estimate key last.
        /// </summary>
        private void CompleteAndSend(EstimateQueueTaskType completeProjectTask, ProjectModel projectModel, bool bypassWifiOnly)
        {
            var theInfo = projectModel.EstimateData.EstimateDoc.Info;
            var estKey = projectModel.EstimateData.ToKeyPlus();

            // Before completing and sending the estimate we need to update the project's outgoing estimate forms to reflect its 'complete' state.
            FormUtils.UpdateFormsOnComplete(projectModel.EstimateData.FormsData);

            theInfo.MobileUpdateAction = Ixrerio.Data.ProjDoc.MobileUpdateAction.Upload;
            projectModel.SaveEstimate();

            // The lock removed is keyed by ModelManager.CurrentProjectModel's GUID, not by the
            // projectModel argument.
            Shared.IoC.IoCContainer.Instance.Resolve<LockedProjects>().Remove(ModelManager.CurrentProjectModel.ProjectGUID);

            var queueItemBuilder = Shared.IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            // The built queue (181's) keys items by the project GUID.
            queueItemBuilder.ProjectGUID = estKey.ProjectID;
            // The save task is added before the completion task, and both carry the same Wi-Fi
            // bypass flag.
            queueItemBuilder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, bypassWifiOnly);
            queueItemBuilder.AddTask(completeProjectTask, bypassWifiOnly);
            Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().Enqueue(queueItemBuilder.Build());

            FinishCompleteAndSend?.Invoke(estKey);
        }

        /// <summary>
        /// Show dialog when user clicks on Complete Estimate and Send and this is NOT a Field Assignment and
        /// the field estimate option is available in the Settings for the company type.
        /// </summary>
        private void ShowFieldEstimateDialog(bool bypassWifiOnly = false)
        {
            var fragmentManager = _contextProvider?.GetFragmentManager();
            if (fragmentManager != null)
            {
                var callbackData = new Bundle();
                callbackData.PutBoolean(BypassWifiOnlyKey, bypassWifiOnly);

                var dialog = XactMessageDialogFragment.CreateDismissing(null, RS.SEND_THIS_TO_XA, RS.YES, RS.NO, callbackData);
                dialog.OnPositiveButton = HandleFieldAssignmentYesClick;
                dialog.OnNegativeButton = HandleFieldAssignmentNoClick;
                dialog.Show(fragmentManager, FieldAssignmentDialogTag);
            }
        }

        /// <summary>
        /// Complete and Send a Field Assignment.
        /// </summary>
        private void HandleFieldAssignmentYesClick(Bundle callbackData)
        {
            // Falls back to no bypass when the bundle lacks the key.
            bool bypassWifiOnly = callbackData.GetBoolean(BypassWifiOnlyKey, false);

            CompleteAndSendCreateFieldAssignment(bypassWifiOnly);

            ProjectLogger.CreatedFieldAssignment(true);
        }

        /// <summary>
        /// Complete and Send an estimate and NOT a Field Estimate.
        /// </summary>
        private void HandleFieldAssignmentNoClick(Bundle callbackData)
        {
            // Declining still completes and sends, as a normal estimate instead of a field
            // assignment.
            bool bypassWifiOnly = callbackData.GetBoolean(BypassWifiOnlyKey, false);

            CompleteAndSend(EstimateQueueTaskType.CompleteProjectQueueTask, _helper.ProjectModel, bypassWifiOnly);

            ProjectLogger.CreatedFieldAssignment(false);
        }

        private void CompleteAndSendCreateFieldAssignment(bool bypassWifiOnly = false)
        {
            var projectModel = _helper.ProjectModel;
            // The current price-list key is copied into the checkpoint key before the
            // field-assignment task is queued.
            projectModel.Pricing.ChkPntPLKeyObj = projectModel.Pricing.PLKeyObj;

            CompleteAndSend(EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask, projectModel, bypassWifiOnly);
        }

        #endregion Private Methods
    }
}
