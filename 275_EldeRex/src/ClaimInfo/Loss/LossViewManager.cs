/*
 * Holds the field states of the loss-information screen, one per id in StateIdList.LossStates, and
 * moves their values to and from LossViewManagerHelper. Init fills every state through the
 * helper's Populate methods, reconnects date pickers and asks the host to redraw. Edits come back
 * in two ways. Selection-like fields report changes through each state's ValChanged callback into
 * OnFieldValChanged, which saves them at once and may repopulate dependent fields. Text fields are
 * saved when they lose focus or when Save runs. Date fields open a picker through
 * DateTimePickerHelper, which finds states by id through the lookup wired up in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.ClaimInfo.Dates;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;

namespace EldeRex.ClaimInfo.Loss
{
    /// <summary>
    /// State manager for the loss section; it also receives click and focus events for the fields
    /// it owns.
    /// </summary>
    public class LossViewManager : IStateViewManager, IFieldStateEventListener
    {
        /// <summary>
        /// Returns the internal list itself, not a copy, so callers see the same objects that
        /// Populate and Save work on.
        /// </summary>
        public IList<IState> States => _states;

        /// <summary>
        /// Host callback to redraw all states; it is null-checked at every call, so leaving it
        /// unset only skips redraws.
        /// </summary>
        public Action UpdateStates { get; set; }

        /// <summary>
        /// Host callback to redraw a single state, given its id; like UpdateStates it may be left
        /// unset.
        /// </summary>
        public Action<string> UpdateState { get; set; }

        private List<IState> _states;

        private IContextProvider _contextProvider;

        private readonly LossViewManagerHelper _lossHelper;

        private readonly DateTimePickerHelper _dtPickerHelper;

        public LossViewManager(LossViewManagerHelper lossHelper, DateTimePickerHelper dtPickerHelper)
        {
            // Builds the states before the helpers are stored; GenerateStatesList uses neither
            // helper, only the factory and this class's change handler.
            _states = GenerateStatesList();
            _lossHelper = lossHelper;
            _dtPickerHelper = dtPickerHelper;
            // Lets the picker helper find the state that belongs to a field id, for example when a
            // chosen date has to be written back.
            _dtPickerHelper.GetStateForId = GetStateForId;
        }

        public void Init()
        {
            // Any id in LossStates that has no case in PopulateState makes this throw
            // NotImplementedException, so Init fails if the list and the switch drift apart.
            _states.ForEach(field => PopulateState(field));
            // Runs after population, so any picker that gets reconnected finds states that already
            // hold their values.
            ReconnectDialogsIfNeeded();
            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
            _dtPickerHelper.SetContextProvider(contextProvider);
        }

        public bool ManagesField(string id)
        {
            // Ids outside the loss list belong to other managers, and this one reports false for
            // them.
            return StateIdList.LossStates.Contains(id);
        }

        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            // Only date-time states react to a click; clicks on any other field type are ignored.
            if (fieldState is DateTimeFieldState dtState)
            {
                _dtPickerHelper.ShowDatePicker(fieldState.Id, dtState.Val);
            }
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
            // Text edits are written when the field loses focus rather than on every keystroke;
            // gaining focus does nothing.
            if (!hasFocus)
            {
                SaveField(fieldState);
            }
        }

        public void Save()
        {
            foreach (IState state in _states)
            {
                // Only EditText, MaskedString and CauseOfLoss states are saved here; the other
                // types are saved as soon as their value changes, in OnFieldValChanged.
                if (state.StateType == StateType.EditText || state.StateType == StateType.MaskedString || state.StateType == StateType.CauseOfLoss)
                {
                    SaveField(state as IFieldState);
                }
            }
        }

        public bool HandleBroadcastReceived(Intent intent)
        {
            // This manager handles no broadcasts and always returns false, so the caller can offer
            // the intent elsewhere.
            return false;
        }

        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Likewise, no activity result is handled here.
            return false;
        }

        public void ClearErrors()
        {
            _states.ForEach(state =>
            {
                // States that are not field states carry no error and are skipped.
                if (state is IFieldState fieldState)
                {
                    fieldState.Error = null;
                }
            });
        }

        private IState GetStateForId(string id)
        {
            // Returns null when no state has the id; SingleOrDefault throws if two states share an
            // id, which would happen if LossStates listed an id twice.
            return _states.SingleOrDefault(state => state.Id == id);
        }

        private void OnFieldValChanged(string fieldId)
        {
            IFieldState fieldState = GetStateForId(fieldId) as IFieldState;
            // Text-type fields are left to focus-loss and Save handling, and an unknown id yields
            // a null state and is ignored. CauseOfLoss is not excluded, so a change to it also
            // passes into the switch below.
            if (fieldState == null || fieldState.StateType == StateType.EditText || fieldState.StateType == StateType.MaskedString || fieldId == null)
            {
                return;
            }

            switch (fieldId)
            {
            // These fields affect only themselves: they are saved and then just their own row is
            // redrawn.
            case "PolicyTypeField":
            case "INSPECT_LOSS_INFO_COL":
            case "INSPECT_ADM_WATER_LOSS_CAT":
            case "INSPECT_LOSS_INFO_WATER_CLASS":
            case "INSPECT_SCOPE_TYPE":
            case "INSPECT_ADM_ROOF_REPLACEMENT":
            case "INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT":
            case "FullRoofReplacementField":
            case "PaidBillOnlyField":
            case "WaiverField":
            case "INSPECT_INCEPTION_DATE":
            case "INSPECT_EFFECTIVE_DATE":
            case "INSPECT_EXPIRATION_DATE":
                SaveField(fieldState);
                UpdateState?.Invoke(fieldId);
                break;
            // A new type of loss changes the fields that depend on it, so this case is sent to a
            // handler of its own.
            case "INSPECT_LOSS_INFO_TOL":
                OnTypeOfLossChanged(fieldState);
                break;
            // A denial-option change also refreshes the denial notes.
            case "INSPECT_ADM_DENIAL_OPTION":
                OnDenialOptionChanged(fieldState);
                break;
            }
        }

        private List<IState> GenerateStatesList()
        {
            List<IState> states = new List<IState>();
            // One factory call per id keeps the list in the same order as StateIdList.LossStates.
            var stateFactory = new LossStateFactory();
            foreach (string stateId in StateIdList.LossStates)
            {
                var field = stateFactory.CreateField(stateId);
                // Every state reports value changes to this manager, which is how
                // OnFieldValChanged is reached.
                field.ValChanged = OnFieldValChanged;
                states.Add(field);
            }
            return states;
        }

        /// <summary>
        /// Maps a field id to the helper method that loads its current value.
        /// </summary>
        private void PopulateState(IState field)
        {
            switch (field.Id)
            {
            case "INSPECT_LOSS_INFO_CLAIM_NUM":
                _lossHelper.PopulateClaimNumber(field);
                return;
            case "INSPECT_LOSS_INFO_POLICY_NUM":
                _lossHelper.PopulatePolicyNumber(field);
                return;
            case "INSPECT_LOSS_INFO_ADJ_FILE_NO":
                _lossHelper.PopulateAdjusterFileNumber(field);
                return;
            case "PolicyTypeField":
                _lossHelper.PopulatePolicyType(field);
                return;
            case "INSPECT_LOSS_INFO_CATASTROPHE":
                _lossHelper.PopulateCatCode(field);
                return;
            case "INSPECT_ADM_ROOMS_AFFECTED":
                _lossHelper.PopulateNumberOfRoomsAffected(field);
                return;
            case "INSPECT_LOSS_INFO_TOL":
                _lossHelper.PopulateTypeOfLoss(field);
                return;
            case "INSPECT_LOSS_INFO_COL":
                _lossHelper.PopulateCauseOfLoss(field);
                return;
            case "INSPECT_ADM_WATER_LOSS_CAT":
                _lossHelper.PopulateWaterCategory(field);
                return;
            case "INSPECT_LOSS_INFO_WATER_CLASS":
                _lossHelper.PopulateWaterClass(field);
                return;
            case "INSPECT_ADM_DENIAL_OPTION":
                _lossHelper.PopulateDenialOption(field);
                return;
            case "INSPECT_ADM_DENIAL_NOTES":
                _lossHelper.PopulateDenialNotes(field);
                return;
            case "INSPECT_SCOPE_TYPE":
                _lossHelper.PopulateScopeType(field);
                return;
            case "INSPECT_ADM_ROOF_REPLACEMENT":
                _lossHelper.PopulateRoofDamage(field);
                return;
            case "RoofTypeField":
                _lossHelper.PopulateRoofType(field);
                return;
            case "RoofAgeField":
                _lossHelper.PopulateRoofAge(field);
                return;
            case "INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT":
                _lossHelper.PopulateRoofReplacement(field);
                return;
            case "FullRoofReplacementField":
                _lossHelper.PopulateFullRoofReplacement(field);
                return;
            case "PaidBillOnlyField":
                _lossHelper.PopulatePaidBillOnly(field);
                return;
            case "WaiverField":
                _lossHelper.PopulateWaiver(field);
                return;
            case "INSPECT_INCEPTION_DATE":
                _lossHelper.PopulateInceptionDate(field);
                return;
            case "INSPECT_EFFECTIVE_DATE":
                _lossHelper.PopulateEffectiveDate(field);
                return;
            case "INSPECT_EXPIRATION_DATE":
                _lossHelper.PopulateExpirationDate(field);
                return;
            case "INSPECT_ADM_POLICY_INDEX":
                _lossHelper.PopulatePolicyIndex(field);
                return;
            case "INSPECT_ADM_LOSS_DATE_INDEX":
                _lossHelper.PopulateLossDateIndex(field);
                return;
            default:
                // Ids outside the loss list are ignored, while a listed id without a case throws.
                // Since every state comes from that list, a missing case shows up on the first
                // Init.
                if (StateIdList.LossStates.Contains(field.Id))
                {
                    throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                }
                return;
            }
        }

        private void SaveField(IFieldState field)
        {
            switch (field.Id)
            {
            // Roof type and roof age are populated but never written back by this manager.
            case "RoofTypeField":
            case "RoofAgeField":
                return;
            // Each remaining case writes the field through the helper method of the same name; the
            // default below keeps the same rule as PopulateState.
            case "INSPECT_ADM_LOSS_DATE_INDEX":
                _lossHelper.SaveLossDateIndex(field);
                return;
            case "INSPECT_ADM_POLICY_INDEX":
                _lossHelper.SavePolicyIndex(field);
                return;
            case "INSPECT_LOSS_INFO_CLAIM_NUM":
                _lossHelper.SaveClaimNumber(field);
                return;
            case "INSPECT_LOSS_INFO_POLICY_NUM":
                _lossHelper.SavePolicyNumber(field);
                return;
            case "INSPECT_LOSS_INFO_ADJ_FILE_NO":
                _lossHelper.SaveAdjusterFileNumber(field);
                return;
            case "PolicyTypeField":
                _lossHelper.SavePolicyType(field);
                return;
            case "INSPECT_LOSS_INFO_CATASTROPHE":
                _lossHelper.SaveCatCode(field);
                return;
            case "INSPECT_ADM_ROOMS_AFFECTED":
                _lossHelper.SaveNumberOfRoomsAffected(field);
                return;
            case "INSPECT_LOSS_INFO_TOL":
                _lossHelper.SaveTypeOfLoss(field);
                return;
            case "INSPECT_LOSS_INFO_COL":
                _lossHelper.SaveCauseOfLoss(field);
                return;
            case "INSPECT_ADM_WATER_LOSS_CAT":
                _lossHelper.SaveWaterCategory(field);
                return;
            case "INSPECT_LOSS_INFO_WATER_CLASS":
                _lossHelper.SaveWaterClass(field);
                return;
            case "INSPECT_ADM_DENIAL_OPTION":
                _lossHelper.SaveDenialOption(field);
                return;
            case "INSPECT_ADM_DENIAL_NOTES":
                _lossHelper.SaveDenialNotes(field);
                return;
            case "INSPECT_SCOPE_TYPE":
                _lossHelper.SaveScopeType(field);
                return;
            case "INSPECT_ADM_ROOF_REPLACEMENT":
                _lossHelper.SaveRoofDamage(field);
                return;
            case "INSPECT_LOSS_REPORTING_ROOF_REPLACEMENT":
                _lossHelper.SaveRoofReplacement(field);
                return;
            case "FullRoofReplacementField":
                _lossHelper.SaveFullRoofReplacement(field);
                return;
            case "PaidBillOnlyField":
                _lossHelper.SavePaidBillOnly(field);
                return;
            case "WaiverField":
                _lossHelper.SaveWaiver(field);
                return;
            case "INSPECT_INCEPTION_DATE":
                _lossHelper.SaveInceptionDate(field);
                return;
            case "INSPECT_EFFECTIVE_DATE":
                _lossHelper.SaveEffectiveDate(field);
                return;
            case "INSPECT_EXPIRATION_DATE":
                _lossHelper.SaveExpirationDate(field);
                return;
            default:
                if (StateIdList.LossStates.Contains(field.Id))
                {
                    throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                }
                return;
            }
        }

        /// <summary>
        /// Example: picking a new type of loss saves it, then repopulates cause of loss, water
        /// category and water class in that order, redraws each one by id, and finally redraws
        /// everything.
        /// </summary>
        private void OnTypeOfLossChanged(IFieldState fieldState)
        {
            // Calls the helper directly instead of SaveField; the result is the same as the TOL
            // case there.
            _lossHelper.SaveTypeOfLoss(fieldState);
            // The new type of loss is saved before the dependent fields are repopulated.
            IState causeOfLoss = GetStateForId("INSPECT_LOSS_INFO_COL");
            _lossHelper.PopulateCauseOfLoss(causeOfLoss);
            // Each dependent row is redrawn individually before the full redraw at the end.
            UpdateState?.Invoke(causeOfLoss.Id);
            IState waterCategory = GetStateForId("INSPECT_ADM_WATER_LOSS_CAT");
            _lossHelper.PopulateWaterCategory(waterCategory);
            UpdateState?.Invoke(waterCategory.Id);
            IState waterClass = GetStateForId("INSPECT_LOSS_INFO_WATER_CLASS");
            _lossHelper.PopulateWaterClass(waterClass);
            UpdateState?.Invoke(waterClass.Id);
            UpdateStates?.Invoke();
        }

        private void OnDenialOptionChanged(IFieldState fieldState)
        {
            // Goes through SaveField, which reaches SaveDenialOption for this id.
            SaveField(fieldState);
            IState denialNotes = GetStateForId("INSPECT_ADM_DENIAL_NOTES");
            // Denial notes are repopulated after the option is saved, but only the full
            // UpdateStates redraw shows the change; no single-field update is sent.
            _lossHelper.PopulateDenialNotes(denialNotes);
            UpdateStates?.Invoke();
        }

        private void ReconnectDialogsIfNeeded()
        {
            // Passes null to the picker helper's Restore; what gets reconnected is decided inside
            // DateTimePickerHelper.
            _dtPickerHelper.Restore(null);
        }
    }
}
