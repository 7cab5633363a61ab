/*
 * Holds the CDM screen's spinner states and copies values between those states and the helper,
 * which reads and writes an AdmDoc. The constructor builds the state list once from
 * StateIdList.CDMStates. Init fills each state and asks the fragment to redraw, and Save writes
 * the two named Ids back. No header states are created and value changes are not observed, so
 * edits reach the document only when Save runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.ClaimInfo.Insured;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.ClaimInfo.CDM
{
    public class CDMViewManager : IStateViewManager, IFieldStateEventListener
    {
        #region Data Members

        private const string ContractorHomeownerRepriceDialogTag = "ContractorHomeownerRepriceDialog";

        /// <summary>
        /// Every entry is a field state created from CDMStates, in that order.
        /// </summary>
        private List<IState> _states;
        private IContextProvider _contextProvider;

        private readonly CDMViewManagerHelper _cdmHelper;
        #endregion
        
        public CDMViewManager(CDMViewManagerHelper cdmHelper)
        {
            _cdmHelper = cdmHelper;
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
            _states.ForEach(PopulateState);
            // Null when no fragment is attached; the states are then filled but not shown.
            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        public bool ManagesField(string id)
        {
            // Claims exactly the Ids in CDMStates.
            return StateIdList.CDMStates.Contains(id);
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
            // States are looked up by literal Id; an Id missing from the list gives null, and
            // SaveField skips it. Only these two Ids are saved, so a new CDM field needs a line
            // here as well as cases in the switches below.
            SaveField(GetStateForId("INSPECT_ADM_30_WORKING_DAYS"));
            SaveField(GetStateForId("INSPECT_ADM_500_PERSON_DAYS"));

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
            // Returns null for an unknown Id and throws if two states share one.
            return _states.SingleOrDefault(state => state.Id == id);
        }

        private List<IState> GenerateStatesList()
        {
            List<IState> states = new List<IState>();

            CDMStateFactory ccmStateFactory = new CDMStateFactory();
            foreach (string stateId in StateIdList.CDMStates)
            {
                // Fields get no ValChanged handler, so an edit stays in its state until Save
                // copies it out.
                IFieldState fieldState = ccmStateFactory.CreateField(stateId);

                states.Add(fieldState);
            }
            
            return states;
        }

        private void PopulateState(IState field)
        {
            switch (field.Id)
            {
                case "INSPECT_ADM_30_WORKING_DAYS":
                    _cdmHelper.PopulateWorkingDays(field);
                    break;
                case "INSPECT_ADM_500_PERSON_DAYS":
                    _cdmHelper.PopulatePersonDays(field);
                    break;
                default:
                    // An Id from CDMStates without a case throws, so Init fails for any listed
                    // field that is not handled here.
                    if (StateIdList.CDMStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }
                    break;

            }

        }

        private void SaveField(IState field)
        {
            // A null state, which comes from an Id missing in the list, is skipped.
            if (field == null)
            {
                return;
            }
            switch (field.Id)
            {

                case "INSPECT_ADM_30_WORKING_DAYS":
                    _cdmHelper.SaveWorkingDays(field);
                    break;
                case "INSPECT_ADM_500_PERSON_DAYS":
                    _cdmHelper.SavePersonDays(field);
                    break;
                default:
                    if (StateIdList.CDMStates.Contains(field.Id))
                    {
                        throw new NotImplementedException($"The field {field.Id} has not been implemented yet.");
                    }
                    break;
            }
        }

        #endregion
    }
}
