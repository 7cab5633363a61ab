/*
 * Builds the add-ons screen's list of header and field states, moves values between those states
 * and the helper, and reacts to the market-conditions checkbox. The constructor creates the
 * ordered state list once. Init asks the helper to set up depreciation defaults, fills every state
 * and pushes the list to the UI through UpdateStates, and Save walks the same list back into the
 * helper. Both walks dispatch on state Id, so an Id added to StateIdList.AddOnsStates needs a case
 * in PopulateState and in SaveField, or those methods throw. SetContextProvider attaches or
 * detaches the view-model observers that show and update a progress dialog while market conditions
 * are distributed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.ClaimInfo.Insured;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.ViewManagers;
using Shared.Res;

namespace EldeRex.ClaimInfo.Addons
{
    public class AddOnsViewManager : IStateViewManager, IFieldStateEventListener
    {
        #region Data Members

        /// <summary>
        /// Fragment-manager tag for the progress dialog; every lookup uses it, so at most one
        /// dialog is shown and later progress and dismiss calls find that same dialog.
        /// </summary>
        private const string DistributeMarketConditionsDlgTag = "DistributeMarketConditionsTag";

        /// <summary>
        /// Built once in the constructor in the order of StateIdList.AddOnsStates; the fragment
        /// hands this list to its adapter through States.
        /// </summary>
        private List<IState> _states;
        /// <summary>
        /// Set while a fragment is started and null otherwise; the dialog callbacks read the
        /// fragment manager through it, so the observers must be removed before this is cleared.
        /// </summary>
        private IContextProvider _contextProvider;

        private readonly AddOnsViewManagerHelper _addOnsHelper;

        /// <summary>
        /// Holds the observable distributing flag and progress value; it is created with this
        /// manager and lives as long as it does.
        /// </summary>
        private AddonsViewModel _addonsViewModel;

        /// <summary>
        /// Ids that become header states in GenerateStatesList; every other Id in AddOnsStates
        /// becomes a field grouped under the header that most recently precedes it.
        /// </summary>
        private string[] _headers = new[]
        {
            StateIdList.DepreciationOptionsHeader, StateIdList.DepreciationDefaultHeader, StateIdList.OverheadAndProfitHeader, StateIdList.OtherHeader
        };
        #endregion
        
        public AddOnsViewManager(AddOnsViewManagerHelper addOnsHelper)
        {
            _addOnsHelper = addOnsHelper;
            _addonsViewModel = new AddonsViewModel();
            _states = GenerateStatesList();
        }

        public IList<IState> States
        {
            get => _states;
        }

        public Action UpdateStates { get; set; }
        public Action<string> UpdateState { get; set; }

        public void Init()
        {
            // Runs before the populate pass, so any defaults it sets are already in place when the
            // states are filled.
            _addOnsHelper.SetupDepreciationDefaults();
            _states.ForEach(state => PopulateState(state));
            // Null when no fragment is attached; the states are then filled but nothing is
            // redrawn.
            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            // Clearing the provider removes the observers registered against the previous one, so
            // the dialog callbacks stop once the fragment has stopped; passing null when none was
            // set only stores the null.
            if (contextProvider == null && _contextProvider != null)
            {
                _addonsViewModel.IsDistributingMarketConditions.RemoveObservers(_contextProvider as Android.Arch.Lifecycle.ILifecycleOwner);
                _addonsViewModel.MarketConditionsProgress.RemoveObservers(_contextProvider as Android.Arch.Lifecycle.ILifecycleOwner);
            }
            else if(contextProvider != null)
            {
                // Both observers are bound to the provider as a lifecycle owner; the first
                // delivers the distributing flag that shows or dismisses the dialog, the second
                // delivers progress values.
                _addonsViewModel.IsDistributingMarketConditions.Observe(contextProvider as Android.Arch.Lifecycle.ILifecycleOwner, IsDistributingMarketConditions);
                _addonsViewModel.MarketConditionsProgress.Observe(contextProvider as Android.Arch.Lifecycle.ILifecycleOwner, OnMarketConditionProgressChange);
            }
            _contextProvider = contextProvider;
        }

        public bool ManagesField(string id)
        {
            // True only for Ids in AddOnsStates, the same set GenerateStatesList builds the states
            // from.
            return StateIdList.AddOnsStates.Contains(id);
        }

        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            //Do nothing
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
            //do nothing
        }

        public void Save()
        {
            _states.ForEach(state => SaveField(state));
        }

        public bool HandleBroadcastReceived(Android.Content.Intent intent)
        {
            return false;
        }

        public bool HandleActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            return false;
        }

        public void ClearErrors()
        {
            // Headers carry no error text, so only field states are reset.
            _states.ForEach(state =>
            {
                if (state is IFieldState fieldState)
                {
                    fieldState.Error = null;
                }
            });
        }

        #region State Population
        private IState GetStateForId(string id)
        {
            // SingleOrDefault returns null for an unknown Id and throws if two states share an Id.
            return _states.SingleOrDefault(state => state.Id == id);
        }

        private void OnFieldValChanged(string fieldId)
        {
            // Only the market-conditions checkbox reacts to a value change; changes to other
            // fields wait until Save walks the list.
            if (fieldId == "DistributeMarketConditionsField")
            {
                // Distribution starts only when the box is checked and the current project's
                // pricing has items; unchecking the box, or checking it with no priced items,
                // starts nothing.
                if (StateCastUtility.ToCheckboxFieldState(GetStateForId(fieldId)).Val &&
                    ModelManager.CurrentProjectModel.Pricing.HasItems)
                {
                    _addonsViewModel.DistributeMarketConditions();
                }
            }
        }

        private void IsDistributingMarketConditions(bool isDistributing)
        {
            if (isDistributing)
            {
                // A dialog is created only when none with the tag is present, so a repeated true
                // does not stack a second dialog.
                if (!(_contextProvider.GetFragmentManager().FindFragmentByTag(DistributeMarketConditionsDlgTag) is XactProgressDialogFragment))
                {
                    // Starts as an indeterminate bar because no progress is known yet; the first
                    // progress value switches it to a determinate bar.
                    XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateBar,
                        RS.DISTRIBUTING_MARKET_CONDITIONS, 0, false).Show(_contextProvider.GetFragmentManager(), DistributeMarketConditionsDlgTag);
                }
            }
            else
            {
                var dialog = _contextProvider.GetFragmentManager().FindFragmentByTag(DistributeMarketConditionsDlgTag) as XactProgressDialogFragment;
                // DismissAllowingStateLoss lets the dialog close even after the host has saved its
                // instance state; if no dialog is found, nothing happens.
                dialog?.DismissAllowingStateLoss();
            }
        }

        private void OnMarketConditionProgressChange(int progress)
        {
            // Progress is applied only while the dialog is showing; values that arrive with no
            // dialog are dropped.
            if (_contextProvider.GetFragmentManager().FindFragmentByTag(DistributeMarketConditionsDlgTag) is XactProgressDialogFragment progressDialog)
            {
                progressDialog.Style = XactProgressDialogFragment.ProgressStyle.DeterminateBar;
                progressDialog.Progress = progress;
            }
        }

        private List<IState> GenerateStatesList()
        {
            List<IState> states = new List<IState>();

            AddOnsStateFactory addOnsStateFactory = new AddOnsStateFactory();
            // Holds the latest header seen; it stays null until the first header Id, so fields
            // listed before any header are added to the list but belong to no header.
            IHeaderState header = null;
            foreach (string stateId in StateIdList.AddOnsStates)
            {
                if (_headers.Contains(stateId))
                {
                    header = addOnsStateFactory.CreateHeader(stateId);

                    states.Add(header);
                }
                else
                {
                    IFieldState fieldState = addOnsStateFactory.CreateField(stateId);

                    // Every field reports its value changes to OnFieldValChanged, which filters
                    // them by Id.
                    fieldState.ValChanged = OnFieldValChanged;

                    // For an Id order of header A, field X, header B, field Y, field X joins the
                    // StateIds of A and field Y joins those of B.
                    header?.StateIds.Add(stateId);
                    states.Add(fieldState);
                }

            }
            
            return states;
        }

        private void PopulateState(IState field)
        {
            // Each Id goes to its matching helper method, which fills the state in place; three
            // cases use literal strings, and these must equal the Ids listed in AddOnsStates for
            // those cases to be reached.
            switch (field.Id)
            {
                case StateIdList.DepreciationOptionsHeader:
                    _addOnsHelper.PopulateDepreciationOptionsHeader(field);
                    break;
                case StateIdList.DepreciateMaterialField:
                    _addOnsHelper.PopulateDepreciateMaterialField(field);
                    break;
                case StateIdList.DepreciateNonMaterialField:
                    _addOnsHelper.PopulateDepreciateNonMaterialField(field);
                    break;
                case StateIdList.DepreciateRemovalField:
                    _addOnsHelper.PopulateDepreciateRemovalField(field);
                    break;
                case StateIdList.DepreciateOverheadAndProfitField:
                    _addOnsHelper.PopulateDepreciateOverheadAndProfitField(field);
                    break;
                case StateIdList.DepreciateSalesTaxField:
                    _addOnsHelper.PopulateDepreciateSalesTaxField(field);
                    break;
                case StateIdList.MaxDepreciationField:
                    _addOnsHelper.PopulateMaxDepreciationField(field);
                    break;
                case StateIdList.IgnoreDepreciationLessThanField:
                    _addOnsHelper.PopulateIgnoreDepreciationLessThanField(field);
                    break;
                case StateIdList.DepreciationDefaultHeader:
                    _addOnsHelper.PopulateDepreciationDefaultHeader(field);
                    break;
                case StateIdList.DepreciationField:
                    _addOnsHelper.PopulateDepreciationField(field);
                    break;
                case StateIdList.DepreciateByField:
                    _addOnsHelper.PopulateDepreciateByField(field);
                    break;
                case StateIdList.OverheadAndProfitHeader:
                    _addOnsHelper.PopulateOverheadAndProfitHeader(field);
                    break;
                case "INSPECT_PRM_OVERHEAD":
                    _addOnsHelper.PopulateOverheadField(field);
                    break;
                case "INSPECT_PRM_PROFIT":
                    _addOnsHelper.PopulateProfitField(field);
                    break;
                case StateIdList.CumulativeOverheadAndProfitField:
                    _addOnsHelper.PopulateCumulativeOverheadAndProfitField(field);
                    break;
                case StateIdList.OtherHeader:
                    _addOnsHelper.PopulateOtherHeader(field);
                    break;
                case "DistributeMarketConditionsField":
                    _addOnsHelper.PopulateDistributeMarketConditionsField(field);
                    break;
                default:
                    // An Id from AddOnsStates with no case throws, so adding an Id to that list
                    // without a case here breaks Init; Ids outside the list are ignored.
                    if (StateIdList.AddOnsStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }
                    break;
            }
        }

        private void SaveField(IState field)
        {
            // A null state saves nothing instead of failing on field.Id.
            if (field == null)
            {
                return;
            }
            switch (field.Id)
            {
                // Headers hold no value; they are matched only so they do not reach the default
                // branch, which would throw for them.
                case StateIdList.DepreciationOptionsHeader:
                case StateIdList.DepreciationDefaultHeader:
                case StateIdList.OverheadAndProfitHeader:
                case StateIdList.OtherHeader:
                    break;
                case StateIdList.DepreciateMaterialField:
                    _addOnsHelper.SaveDepreciateMaterialField(field);
                    break;
                case StateIdList.DepreciateNonMaterialField:
                    _addOnsHelper.SaveDepreciateNonMaterialField(field);
                    break;
                case StateIdList.DepreciateRemovalField:
                    _addOnsHelper.SaveDepreciateRemovalField(field);
                    break;
                case StateIdList.DepreciateOverheadAndProfitField:
                    _addOnsHelper.SaveDepreciateOverheadAndProfitField(field);
                    break;
                case StateIdList.DepreciateSalesTaxField:
                    _addOnsHelper.SaveDepreciateSalesTaxField(field);
                    break;
                case StateIdList.MaxDepreciationField:
                    _addOnsHelper.SaveMaxDepreciationField(field);
                    break;
                case StateIdList.IgnoreDepreciationLessThanField:
                    _addOnsHelper.SaveIgnoreDepreciationLessThanField(field);
                    break;
                case StateIdList.DepreciationField:
                    _addOnsHelper.SaveDepreciationField(field);
                    break;
                case StateIdList.DepreciateByField:
                    _addOnsHelper.SaveDepreciateByField(field);
                    break;
                case "INSPECT_PRM_OVERHEAD":
                    _addOnsHelper.SaveOverheadField(field);
                    break;
                case "INSPECT_PRM_PROFIT":
                    _addOnsHelper.SaveProfitField(field);
                    break;
                case StateIdList.CumulativeOverheadAndProfitField:
                    _addOnsHelper.SaveCumulativeOverheadAndProfitField(field);
                    break;
                case "DistributeMarketConditionsField":
                    _addOnsHelper.SaveDistributeMarketConditionsField(field);
                    break;
                default:
                    // A listed Id without a save case throws; states before it in the list have
                    // already been saved, and the states after it are not saved.
                    if (StateIdList.AddOnsStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }
                    break;
            }
        }

        #endregion
    }
}
