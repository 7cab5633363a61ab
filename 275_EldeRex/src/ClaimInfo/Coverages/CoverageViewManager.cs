/*
 * Drives the coverage section of a claim form by keeping an ordered list of view states, filling
 * them from CoverageViewManagerHelper, writing edits back through it, and sending clicks to the
 * coverage editor or the deductible calculator. The constructor builds the fixed states from
 * StateIdList.CoverageStates and then appends one state per coverage. Init must then fill every
 * state and reattach any calculator dialog that is still open. Changes to the fixed fields arrive
 * through the ValChanged callback set when each field is created; they are saved at once and
 * dependent states are refreshed. Redraws are requested through the UpdateStates and UpdateState
 * delegates, which the owning view sets.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Shared;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using EldeRex.AndroidShared;
    using EldeRex.AndroidShared.Activities;
    using EldeRex.AndroidShared.Dialogs;
    using EldeRex.AndroidShared.ViewManagers;
    using Ixdalor.Helpers.States;
    using Ixdalor.Helpers.States.Factories;

    /// <summary>
    /// Besides serving as the form's state manager, it listens for field events and for the
    /// calculator dialog closing, so it can refresh the deductible field in either display mode.
    /// </summary>
    public class CoverageViewManager : IStateViewManager, IFieldStateEventListener, IDeductibleDialogClosedListener
    {
        /// <summary>
        /// Identifies the calculator's activity result on small screens; HandleActivityResult
        /// claims only results carrying this code.
        /// </summary>
        private const int DeductibleCalculatorRequestCode = 124;
        private readonly CoverageViewManagerHelper _coverageHelper;

        /// <summary>
        /// Fixed states come first in the order of StateIdList.CoverageStates, and coverage states
        /// are always appended after them, so the header and its fields keep their place when
        /// coverages are rebuilt.
        /// </summary>
        private List<IState> _states;

        /// <summary>
        /// Null until SetContextProvider is called; ShowDeductibleCalculator returns early and
        /// ReconnectToDialogIfNeeded does nothing while it is null.
        /// </summary>
        private IContextProvider _contextProvider;

        public CoverageViewManager(CoverageViewManagerHelper coverageHelper)
        {
            _coverageHelper = coverageHelper;
            // The fixed list must exist before coverage states are appended; states are created
            // blank here, and Init fills them.
            _states = GenerateStatesList();
            AddOrUpdateCoverageFieldStates();
        }

        public IList<IState> States => _states;

        public Action UpdateStates { get; set; }

        public Action<string> UpdateState { get; set; }

        public void Init()
        {
            // Coverage states have no case of their own in PopulateState and are handled by its
            // default branch.
            _states.ForEach(state => PopulateState(state));
            // Android can recreate a shown dialog fragment after a configuration change, and the
            // fragment's listener field is not carried over, so it is set again here before the
            // user can close it.
            ReconnectToDialogIfNeeded();
            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        /// <summary>
        /// Matches only the fixed ids in StateIdList.CoverageStates; ids generated for individual
        /// coverages are not included.
        /// </summary>
        public bool ManagesField(string id)
        {
            return StateIdList.CoverageStates.Contains(id);
        }

        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            // Coverage ids are checked first; only the deductible amount field opens the
            // calculator, and clicks on any other field are ignored.
            if (CoverageStateIdHelper.IsCoverageStateId(fieldState.Id))
            {
                HandleCoverageClick(data);
            }
            else if (fieldState.Id == "DeductibleAmountField")
            {
                ShowDeductibleCalculator();
            }
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
        }

        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            // resultCode and data are not inspected, so both a saved and a cancelled calculator
            // refresh the deductible field from the model.
            if (requestCode == DeductibleCalculatorRequestCode)
            {
                OnDeductibleDialogClosed();
                return true;
            }

            return false;
        }

        public bool HandleBroadcastReceived(Intent intent)
        {
            // Broadcasts are never consumed here.
            return false;
        }

        public void Save()
        {
            // Each state goes through SaveField, which skips nulls and the header, and throws for
            // a listed id that has no save case.
            _states.ForEach(SaveField);
        }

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

        public void AddOrUpdateCoverageFieldStates()
        {
            var stateFactory = new CoverageStateFactory();

            // Existing coverage states are dropped and replaced, not updated in place. The new
            // fields are created blank and are not populated here, so the caller must run
            // PopulateState for them before they are shown.
            _states.RemoveAll(state => CoverageStateIdHelper.IsCoverageStateId(state.Id));
            var coverageStateIds = _coverageHelper.GetCoverageStateIds();
            foreach (var id in coverageStateIds)
            {
                var field = stateFactory.CreateField(id);
                // Coverage ids reach OnFieldValChanged, which has no case for them and so ignores
                // them.
                field.ValChanged = OnFieldValChanged;
                _states.Add(field);
            }
        }

        public void DeleteCoverage(IState state)
        {
            // The state's value is the coverage model, which the helper removes from the project
            // model before the state leaves the list.
            var field = state.ToCoverageFieldState();
            _coverageHelper.RemoveCoverage(field.Val);
            _states.Remove(state);
            // Recomputes swipe rights on the remaining coverages, so deleting one of two coverages
            // leaves a single coverage that can no longer be swiped away.
            UpdateCoverageFieldSwipe();
            UpdateStates?.Invoke();
        }

        public void OnDeductibleDialogClosed()
        {
            // The calculator writes straight to the model, so the field is refilled from it rather
            // than from any dialog result.
            PopulateState(GetStateForId("DeductibleAmountField"));
            UpdateState("DeductibleAmountField");
        }

        private IState GetStateForId(string id)
        {
            // Returns null when no state has the id, and throws if two states share one.
            return _states.SingleOrDefault(state => state.Id == id);
        }

        private void OnFieldValChanged(string fieldId)
        {
            // Only the three fixed input fields react to value changes; the deductible amount is
            // changed only through the calculator.
            switch (fieldId)
            {
                case "ApplyDeductibleField":
                    OnApplyDeductibleChanged(fieldId);
                    break;
                case "ApplyLimitsField":
                    OnApplyLimitsChanged(fieldId);
                    break;
                case "SupplementField":
                    OnSupplementChanged(fieldId);
                    break;
            }
        }

        private List<IState> GenerateStatesList()
        {
            var states = new List<IState>();
            var stateFactory = new CoverageStateFactory();

            IFieldState stateForId;
            IHeaderState headerState = null;
            foreach (var stateId in StateIdList.CoverageStates)
            {
                // The header is created once, and every field listed after it is recorded in its
                // StateIds. Fields listed before the header belong to no header, because
                // headerState is still null.
                if (stateId == "CoverageLimitsHeader")
                {
                    // Need to create a section header
                    headerState = stateFactory.CreateHeader(stateId);
                    states.Add(headerState);
                }
                else
                {
                    // Create the field item
                    stateForId = stateFactory.CreateField(stateId);
                    stateForId.ValChanged = OnFieldValChanged;
                    headerState?.StateIds.Add(stateId);
                    states.Add(stateForId);
                }
            }

            return states;
        }

        private void PopulateState(IState state)
        {
            switch (state.Id)
            {
                case "ApplyDeductibleField":
                    _coverageHelper.PopulateApplyDeductibleField(state);
                    break;
                case "DeductibleAmountField":
                    _coverageHelper.PopulateDeductibleAmountField(state);
                    break;
                case "ApplyLimitsField":
                    _coverageHelper.PopuluateApplyLimitsField(state);
                    break;
                case "SupplementField":
                    _coverageHelper.PopulateSupplementField(state);
                    break;
                case "CoverageLimitsHeader":
                    _coverageHelper.PopulateCoverageLimitsHeader(state);
                    break;
                default:
                {
                    // Every id in StateIdList.CoverageStates must have its own case, or this
                    // throws. Ids outside that list which match the coverage id pattern are filled
                    // as coverages, and any other id is left untouched.
                    if (StateIdList.CoverageStates.Contains(state.Id))
                    {
                        throw new NotImplementedException($"The state {state.Id} has not been implemented yet.");
                    }

                    if (CoverageStateIdHelper.IsCoverageStateId(state.Id))
                    {
                        _coverageHelper.PopulateCoverageField(state);
                    }

                    break;
                }
            }
        }

        private void SaveField(IState field)
        {
            if (field == null)
            {
                return;
            }

            switch (field.Id)
            {
                // The header holds nothing to save.
                case "CoverageLimitsHeader":
                    break;
                case "ApplyDeductibleField":
                    _coverageHelper.SaveApplyDeductibleField(field);
                    break;
                case "DeductibleAmountField":
                    _coverageHelper.SaveDeductibleAmountField(field);
                    break;
                case "ApplyLimitsField":
                    _coverageHelper.SaveApplyLimitsField(field);
                    break;
                case "SupplementField":
                    _coverageHelper.SaveSupplementField(field);
                    break;
                default:
                {
                    if (StateIdList.CoverageStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The state {field.Id} has not been implemented yet.");
                    }

                    // Every coverage state reaches the same helper call, which ignores the state
                    // passed and rewrites every coverage model.
                    if (CoverageStateIdHelper.IsCoverageStateId(field.Id))
                    {
                        _coverageHelper.SaveCoveragesField(field);
                    }

                    break;
                }
            }
        }

        private void OnApplyDeductibleChanged(string fieldId)
        {
            var spinnerState = GetStateForId(fieldId);
            // Non-spinner states with this id are ignored.
            if (spinnerState is SpinnerFieldState)
            {
                // The spinner is saved first so the model's "across all coverages" flag changes
                // before the deductible field and the coverage fields, whose visibility depends on
                // it, are refilled.
                SaveField(spinnerState);

                var deductibleState = GetStateForId("DeductibleAmountField").ToDeductibleFieldState();
                PopulateState(deductibleState);
                UpdateStates?.Invoke();


                // Deferred query, enumerated once for the first state and again in the loop below.
                var coverageStates = _states.Where(x => CoverageStateIdHelper.IsCoverageStateId(x.Id));
                var firstOrDefault = coverageStates.FirstOrDefault();
                var firstCoverageState = firstOrDefault?.ToCoverageFieldState();

                if (firstCoverageState != null)
                {
                    // Copies the shared deductible amount onto the first coverage's model, then
                    // saves it; that save resets the shared deductible reference on every
                    // coverage.
                    firstCoverageState.Val.Deductible = deductibleState.Val;
                    SaveField(firstCoverageState);
                }

                // Refilling each coverage flips its DeductibleVisible flag to match the new
                // spinner choice.
                foreach (var coverageState in coverageStates)
                {
                    PopulateState(coverageState);
                    UpdateState?.Invoke(coverageState.Id);
                }
            }
        }

        private void OnApplyLimitsChanged(string fieldId)
        {
            var state = GetStateForId(fieldId);
            // Only switch states are saved; otherwise the change is dropped.
            if (state is SwitchFieldState)
            {
                SaveField(state);
            }
        }

        private void OnSupplementChanged(string fieldId)
        {
            var state = GetStateForId(fieldId);
            if (state is SwitchFieldState)
            {
                SaveField(state);
            }
        }

        private void HandleCoverageClick(Bundle data)
        {
            if (data != null)
            {
                // A missing coverage id reads as -1, so only a non-negative id opens the editor.
                var coverageId = data.GetInt("CoverageIdKey", -1);
                var combinedCoverageId = data.GetBoolean("CombinedCoverageKey", false);
                if (coverageId >= 0)
                {
                    ShowEditCoverage(coverageId, combinedCoverageId);
                }
            }
        }

        private void ShowEditCoverage(int id, bool isCombinedCoverage)
        {
            // Navigation happens only when the current activity supplies a coverage navigator.
            if (_contextProvider.GetActivityContext() is ICoverageNavigatorProvider navigatorProvider)
            {
                navigatorProvider.CoverageNavigator.ShowEditCoverage(id, false, isCombinedCoverage);
            }
        }

        private void ShowDeductibleCalculator()
        {
            if (_contextProvider == null)
            {
                return;
            }

            // On small screens the calculator runs in a full-screen activity, and its close is
            // reported through HandleActivityResult. Otherwise it is shown as a dialog that calls
            // OnDeductibleDialogClosed on this instance directly.
            if (Preferences.Instance.SmallScreen)
            {
                var context = _contextProvider.GetActivityContext();
                if (context != null)
                {
                    var intent = new Intent(context, typeof(FullscreenDialogActivity));
                    intent.PutExtra("FullscreenDialogActivity.FragmentTag", DeductibleCalculatorFragment.FragmentTag);
                    _contextProvider.LaunchActivityForResult(intent, DeductibleCalculatorRequestCode);
                }
            }
            else
            {
                var manager = _contextProvider.GetFragmentManager();
                if (manager != null)
                {
                    var fragment = new DeductibleCalculatorFragment();
                    // The listener must be set before Show so that closing the dialog reaches this
                    // manager.
                    fragment.SetListener(this);
                    fragment.Show(manager, DeductibleCalculatorFragment.FragmentTag);
                }
            }
        }

        private void ReconnectToDialogIfNeeded()
        {
            var fragmentManager = _contextProvider?.GetFragmentManager();
            // Only a fragment found under the calculator's tag, and of that type, is reattached.
            if (fragmentManager != null
                && fragmentManager.FindFragmentByTag(DeductibleCalculatorFragment.FragmentTag)
                    is DeductibleCalculatorFragment dialog)
            {
                dialog.SetListener(this);
            }
        }

        private void UpdateCoverageFieldSwipe()
        {
            var coverageFields = _states.Where(s => CoverageStateIdHelper.IsCoverageStateId(s.Id));
            // With three coverages each one is swipable; with one, it is not.
            var isSwipable = coverageFields.Count() > 1;
            foreach (var field in coverageFields)
            {
                field.ToCoverageFieldState().IsSwipable = isSwipable;
                UpdateState(field.Id);
            }
        }
    }
}
