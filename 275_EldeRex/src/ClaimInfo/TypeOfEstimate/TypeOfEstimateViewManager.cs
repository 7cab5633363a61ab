/*
 * Builds, fills and saves three editable fields: a type-of-loss spinner, a deductible currency
 * field and a file number text field. TypeOfEstimateViewManager creates one state per id in
 * StateIdList.TypeOfEstimateStates at construction. On Init it fills each state by routing its id
 * to a Populate method of TypeOfEstimateViewManagerHelper, and on Save it routes the same three
 * ids to the matching Save method. The helper reads from and writes back to the
 * LossInformationModel and AdmDoc it was given, so those objects are shared with its creator. The
 * UI learns of changes only through the UpdateStates and UpdateState callbacks a host sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Ixrerio.Data.ProjDoc;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using Android.App;
using Android.Views;
using Shared.Project;
using Shared.Res;

namespace EldeRex.ClaimInfo.TypeOfEstimate
{
    public class TypeOfEstimateViewManager : IStateViewManager, IFieldStateEventListener
    {
        private List<IState> _states;
        private IContextProvider _contextProvider;

        private readonly TypeOfEstimateViewManagerHelper _helper;

        public TypeOfEstimateViewManager(TypeOfEstimateViewManagerHelper helper)
        {
            _helper = helper;
            // States are created only here. Init only fills them, so the list and its order stay
            // fixed for the life of the manager.
            _states = GenerateStatesList();
        }

        public IList<IState> States => _states;
        public Action UpdateStates { get; set; }
        public Action<string> UpdateState { get; set; }

        public void Init()
        {
            _states.ForEach((state) =>
            {
                PopulateState(state);
            });
            // This is a null-conditional call: if no host has set UpdateStates, the states are
            // still filled but nothing is redrawn.
            UpdateStates?.Invoke();
        }
        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }
        public bool ManagesField(string id)
        {
            return StateIdList.TypeOfEstimateStates.Contains(id);
        }
        public void OnFieldClicked(IFieldState fieldState, Android.OS.Bundle data)
        {
        }
        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
        }
        public void Save()
        {
            // Fields are saved by id. A missing id gives null from GetStateForId, and SaveField
            // skips null.
            SaveField(GetStateForId("INSPECT_ADM_TYPE_OF_EST"));
            SaveField(GetStateForId("DeductibleField"));
            SaveField(GetStateForId("FileNumberField"));
        }
        public bool HandleBroadcastReceived(Intent intent)
        {
            return false;
        }
        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            return false;
        }
        public void ClearErrors()
        {
            // Only field states carry an error, so other states in the list are left as they are.
            _states.ForEach((state) =>
            {
                var fieldState = state as IFieldState;
                if (fieldState != null)
                {
                    fieldState.Error = null;
                }
            });
        }

        private IState GetStateForId(string id)
        {
            // SingleOrDefault returns null when the id is absent and throws when it appears twice.
            return _states.SingleOrDefault(state => state.Id == id);
        }
        private List<IState> GenerateStatesList()
        {
            var states = new List<IState>();
            var factory = new TypeOfEstimateStateFactory();

            foreach (var id in StateIdList.TypeOfEstimateStates)
            {
                // The factory decides the concrete state type for each id. The helper later
                // converts or casts to spinner, currency or edit text states, so the factory and
                // the helper must agree.
                IFieldState fieldState = factory.CreateField(id);
                states.Add(fieldState);
            }

            return states;
        }
        private void PopulateState(IState field)
        {
            switch (field.Id)
            {
                case "INSPECT_ADM_TYPE_OF_EST":
                    _helper.PopulateTypeOfEstimate(field);
                    break;

                case "DeductibleField":
                    _helper.PopulateDeductible(field);
                    break;

                case "FileNumberField":
                    _helper.PopulateFileNumber(field);
                    break;

                default:
                    // An id from the screen's list with no case here throws. Adding an id to
                    // TypeOfEstimateStates therefore needs a matching case both in this switch and
                    // in the one in SaveField. Ids outside the list fall through without error.
                    if (StateIdList.TypeOfEstimateStates.Contains(field.Id))
                        throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                    break;
            }
        }
        private void SaveField(IState field)
        {
            if (field == null) { return; }

            switch (field.Id)
            {
                case "INSPECT_ADM_TYPE_OF_EST":
                    _helper.SaveTypeOfEstimate(field);
                    break;

                case "DeductibleField":
                    _helper.SaveDeductible(field);
                    break;

                case "FileNumberField":
                    _helper.SaveFileNumber(field);
                    break;

                default:
                    if (StateIdList.TypeOfEstimateStates.Contains(field.Id))
                        throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                    break;
            }
        }
    }

    /// <summary>
    /// Moves values between field states and the two data objects. Populate methods copy model
    /// values into the states, and Save methods copy them back but skip hidden fields.
    /// </summary>
    public class TypeOfEstimateViewManagerHelper
    {
        private LossInformationModel _lossInformationModel;
        private AdmDoc _admDoc;

        public TypeOfEstimateViewManagerHelper(LossInformationModel lossInformationModel, AdmDoc admDoc)
        {
            _lossInformationModel = lossInformationModel;
            _admDoc = admDoc;
        }

        public void PopulateTypeOfEstimate(IState state)
        {
            var spinnerState = state.ToSpinnerFieldState();
            spinnerState.Title = RS.TYPE;
            spinnerState.Visible = _lossInformationModel.ShouldShowTypeOfLoss;
            spinnerState.ReadOnly = false;
            // The options are the displayed descriptions, so SaveTypeOfEstimate has to map the
            // chosen text back to an item by Desc.
            spinnerState.Options = _lossInformationModel.TypeOfLossList.Select(item => item.Desc).ToList();
            spinnerState.Val = _lossInformationModel.GetTranslatedSelectedTypeOfLoss;
            spinnerState.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            spinnerState.DeselectedText = AndroidShared.Controls.XactSpinner.NoSelectionString;
            spinnerState.ViewId = Resource.Id.inspectionAdmTypeOfEstimate;
        }
        public void PopulateDeductible(IState state)
        {
            var spinnerState = state.ToCurrencyFieldState();
            spinnerState.Title = RS.DEDUCTIBLE;
            spinnerState.Visible = true;
            spinnerState.ReadOnly = false;
            spinnerState.Val = _admDoc.Deductible;
            spinnerState.ViewId = Resource.Id.deductibleField;
        }
        public void PopulateFileNumber(IState state)
        {
            var spinnerState = state.ToEditTextFieldState();
            spinnerState.Title = RS.FILE_NUMBER;
            spinnerState.Visible = true;
            spinnerState.ReadOnly = false;
            spinnerState.Val = _admDoc.FileNumber;
            spinnerState.ViewId = Resource.Id.inputFieldNo;
        }

        public void SaveTypeOfEstimate(IState state)
        {
            // A hidden field saves nothing, and the model keeps its earlier selection.
            if (state.Visible)
            {
                var spinnerState = state as SpinnerFieldState;
                if (spinnerState != null)
                {

                    // For example, if the spinner value equals an item's Desc in TypeOfLossList,
                    // that item's UntranslatedDesc is logged and its Code is looked up in
                    // TypesOfLoss. The first entry with that code becomes the selection. If no
                    // entry has that code, the old selection stays.
                    var selectedTypeOfLoss = _lossInformationModel.TypeOfLossList.FirstOrDefault(tol => tol.Desc == spinnerState.Val);
                    if (selectedTypeOfLoss != null)
                    {
                        Shared.Logging.ProjectLogger.TypeOfLossSelected(selectedTypeOfLoss.UntranslatedDesc);
                        var chosenTypeOfLoss = _lossInformationModel.TypesOfLoss.FirstOrDefault(item => item.Code == selectedTypeOfLoss.Code);
                        if (chosenTypeOfLoss != null)
                        {
                            _lossInformationModel.SelectedTypeOfLoss = chosenTypeOfLoss;
                        }
                    }
                    else
                    {
                        // No description matched, as when the deselected option is shown, so the
                        // selection is replaced by an item built from all-null values.
                        _lossInformationModel.SelectedTypeOfLoss = (new Ixrerio.Interface.ITables.ProfileDataSelectionItem(null, null, null, null));
                    }
                }
            }
        }
        public void SaveDeductible(IState state)
        {
            if (state.Visible)
            {
                // These Save methods use `as` casts, so a state of another type is skipped without
                // error.
                var fieldState = state as CurrencyFieldState;
                if (fieldState != null)
                {
                    _admDoc.Deductible = fieldState.Val;
                }
            }
        }
        public void SaveFileNumber(IState state)
        {
            if (state.Visible)
            {
                var fieldState = state as EditTextFieldState;
                if (fieldState != null)
                {
                    _admDoc.FileNumber = fieldState.Val;
                }
            }
        }
    }
}
