/*
 * Presents the claim's date fields and onsite yes/no questions as field states, and saves user
 * edits through a dates helper built on the model. The constructor builds one state per id in
 * StateIdList.DatesStates and wires each one to OnFieldValChanged. Init then fills the states from
 * fetched dates data, reconnects any open picker dialog and asks the view to refresh. Clicking a
 * date field opens a picker through DateTimePickerHelper. The picker's save raises ValChanged,
 * which leads to SaveField and the matching helper save method, then to UpdateState for that id.
 * Changing the inspection checkbox or the onsite answer repopulates the four onsite fields from
 * the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Core.Sys;
using Shared.Project;
using Shared.Res;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.ClaimInfo.Dates
{
    public class DatesViewManager : IStateViewManager, IFieldStateEventListener
    {
        /// <summary>
        /// Holds one state per id in StateIdList.DatesStates, in that list's order. Lookups by id
        /// assume the ids are unique.
        /// </summary>
        List<IState> _states;

        IContextProvider _contextProvider;

        readonly IDatesModel _datesModel;

        /// <summary>
        /// Built from the model and the read-only flag; it supplies the display data and performs
        /// every save.
        /// </summary>
        readonly IDatesHelper _helper;

        /// <summary>
        /// Uses this manager's GetStateForId, so dialog results land on the states in _states.
        /// </summary>
        readonly DateTimePickerHelper _dateTimePickerHelper;

        public DatesViewManager(IDatesModel model, bool isProjectReadOnly)
        {
            _datesModel = model;
            _helper = new DatesHelper(_datesModel, isProjectReadOnly);
            // The states exist from construction, but they stay unpopulated until Init.
            _states = GenerateStatesList();
            _dateTimePickerHelper = new DateTimePickerHelper { GetStateForId = GetStateForId };
        }

        #region IStateViewManager

        public IList<IState> States => _states;

        public Action UpdateStates { get; set; }

        public Action<string> UpdateState { get; set; }

        public void Init()
        {
            // Called before FetchDatesData, so the fetch runs on a model whose date types and
            // dependencies are already set up.
            _datesModel.SetupDateTypesAndDependencies();
            // Null data leaves every state at its factory defaults, because PopulateState then
            // returns early.
            var datesData = _helper?.FetchDatesData();

            _states.ForEach(state => PopulateState(state, datesData));
            
            // Runs after population, so a dialog reconnected under the kept tag acts on filled
            // states.
            ReconnectDialogsIfNeeded();

            // A single refresh covers all the states populated above.
            UpdateStates?.Invoke();
        }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
            // Passed on so the picker helper can reach the fragment manager. Until it is set,
            // clicking a field opens nothing.
            _dateTimePickerHelper.SetContextProvider(contextProvider);
        }

        #endregion

        #region IFieldStateEventListener

        public bool ManagesField(string id) => StateIdList.DatesStates.Contains(id);

        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
            switch (fieldState)
            {
                // DateTime fields open the date picker first; the helper moves on to the time
                // picker when the field shows time.
                case DateTimeFieldState dateTimeState:
                    _dateTimePickerHelper.ShowDatePicker(fieldState.Id, dateTimeState.Val);
                    break;
                // Checkbox-date fields edit only the date part of their value through the picker.
                case CheckboxDateFieldState checkboxDateState:
                    _dateTimePickerHelper.ShowDatePicker(checkboxDateState.Id, checkboxDateState.Val.Date);
                    break;
                default:
                    break;
            }
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus) { }

        public void Save() { }

        public bool HandleBroadcastReceived(Intent intent) => false;

        public bool HandleActivityResult(int requestCode, int resultCode, Intent data) => false;

        /// <summary>
        /// Only field states carry an error; other states are skipped.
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

        #endregion

        #region Private methods

        /// <summary>
        /// Target of every state's ValChanged. An id not found in _states gives null, and nothing
        /// is saved.
        /// </summary>
        void OnFieldValChanged(string fieldId)
        {
            var state = _states.SingleOrDefault(s => s.Id == fieldId);

            if (state is IFieldState fieldState)
            {
                SaveField(fieldState);
                // Refreshes only the changed field; any onsite reload inside SaveField refreshes
                // its own ids.
                UpdateState?.Invoke(fieldId);
            }
        }

        List<IState> GenerateStatesList()
        {
            var states = new List<IState>();
            var factory = new DatesStateFactory();
            
            foreach (var id in StateIdList.DatesStates)
            {
                var state = factory.CreateField(id);
                // Wiring ValChanged here makes values set by the picker helper flow back into
                // SaveField.
                state.ValChanged = OnFieldValChanged;
                states.Add(state);
            }

            return states;
        }

        void PopulateState(IState field, DatesData datesData)
        {
            var helper = _helper;
            
            // Missing data or a missing helper leaves the state untouched instead of failing.
            if (datesData == null || helper == null)
            {
                return;
            }
            
            switch (field.Id)
            {
                case "INSPECT_ADM_DATE_OF_LOSS":
                    PopulateDateTimeState(field, datesData.DateLoss, Resource.Id.date_of_loss_field);
                    break;
                case "INSPECT_ADM_DATE_RECEIVED":
                    PopulateDateTimeState(field, datesData.DateReceived, Resource.Id.date_received_field);
                    break;
                case "INSPECT_ADM_DATE_ASSIGNED":
                    PopulateDateTimeState(field, datesData.DateAssigned, Resource.Id.date_assigned_field);
                    break;
                case "INSPECT_ADM_DATE_ENTERED":
                    PopulateDateTimeState(field, datesData.DateEntered, Resource.Id.date_entered_field);
                    break;
                case "INSPECT_ADM_DATE_CONTACTED":
                    PopulateDateTimeState(field, datesData.DateContacted, Resource.Id.date_contacted_field);
                    break;
                case "DateAppointmentField":
                    PopulateDateTimeState(field, datesData.DateAppointment, Resource.Id.date_of_appointment_field);
                    break;
                case "DateCompletedField":
                    PopulateDateTimeState(field, datesData.DateProjectCompleted, Resource.Id.date_completed_field);
                    break;
                case "INSPECT_ADM_DATE_INSPECTED":
                    PopulateCheckboxDateState(field, datesData.DateInspected, datesData.DisplayInspectionSection, Resource.Id.date_inspected_field);
                    break;
                case "DateJobCompleted":
                    PopulateDateTimeState(field, datesData.DateJobCompleted, Resource.Id.job_completed_field);
                    break;
                case "INSPECT_ADM_DATE_CONTENTS_COMPLETED":
                    PopulateDateTimeState(field, datesData.DateContentsCompleted, Resource.Id.contents_completed_field);
                    break;
                case "INSPECT_ADM_DATE_PROJECTED_START":
                    PopulateDateTimeState(field, datesData.DateProjectedStart, Resource.Id.projected_start_field);
                    break;
                case "INSPECT_ADM_DATE_PROJECTED_COMPLETE":
                    PopulateDateTimeState(field, datesData.DateProjectedComplete, Resource.Id.projected_completion_field);
                    break;
                case "INSPECT_ADM_ONSITE":
                    PopulateOnsiteInspectionField(field, helper);
                    break;
                case "INSPECT_ADM_ESTIMATED_ONSITE":
                    PopulateEstimatedOnsiteField(field, helper);
                    break;
                case "INSPECT_ADM_PRINTED_ONSITE":
                    PopulatePrintedOnsiteField(field, helper);
                    break;
                case "INSPECT_ADM_ONSITE_PAYMENT":
                    PopulateOnsitePaymentField(field, helper);
                    break;
                default:
                    // A listed id with no case here throws. Adding an id to
                    // StateIdList.DatesStates therefore needs a case in this switch and in
                    // SaveField. Ids outside the list are ignored.
                    if (StateIdList.DatesStates.Contains(field.Id))
                    {
                        throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                    }
                    break;
            }
        }

        void PopulateDateTimeState(IState state, DateDisplayData dateData, int viewId)
        {
            if (state is DateTimeFieldState dateTimeState)
            {
                dateTimeState.Title = dateData.Title;
                dateTimeState.Visible = dateData.Visible;
                // A disabled date entry becomes a read-only field.
                dateTimeState.ReadOnly = !dateData.Enabled;
                dateTimeState.Val = dateData.Date;
                // ShowTime selects DateTime, which makes the picker helper chain into a time
                // dialog; otherwise the type is Date.
                dateTimeState.DateValueType = dateData.ShowTime
                    ? DateValueType.DateTime
                    : DateValueType.Date;
                dateTimeState.IsTimeRequired = dateData.IsTimeRequired;
                dateTimeState.ViewId = viewId;
                // For DateTime this gives null, because GetDateFormat has no case for it.
                dateTimeState.Format = DateTimePickerHelper.GetDateFormat(dateTimeState.DateValueType);
            }
            else
            {
                // The factory state for this id must be a DateTimeFieldState; any other type
                // throws here.
                throw new Exception("DateTime field state is invalid.");
            }
        }

        void PopulateCheckboxDateState(IState state, DateDisplayData dateData, bool displayInspection, int viewId)
        {
            if (state is CheckboxDateFieldState checkboxDateState)
            {
                checkboxDateState.Title = dateData.Title;
                // Visibility comes from DisplayInspectionSection, while dateData.Visible is used
                // as the checkbox's checked flag.
                checkboxDateState.Visible = displayInspection;
                checkboxDateState.ReadOnly = !dateData.Enabled;
                // Always true, so a non-empty chosen date is followed by the time picker.
                checkboxDateState.ShowTime = true;
                checkboxDateState.CheckboxTitle = RS.HAS_INSPECTION_BEEN_PERFORMED;
                checkboxDateState.Val = new CheckboxDateData
                {
                    IsChecked = dateData.Visible,
                    Date = dateData.Date
                };
                checkboxDateState.ViewId = viewId;
            }
            else
            {
                throw new Exception("CheckboxDate field state is invalid.");
            }
        }

        void PopulateOnsiteInspectionField(IState field, IDatesHelper helper)
        {
            PopulateTriStateState(field,
                            RS.ONSITE_INSPECTION,
                            helper.IsOnsiteInspectionVisible,
                            helper.IsOnsiteInspectionEnabled,
                            helper.IsOnsiteInspectionAnswered,
                            helper.IsInspectionOnsite,
                            Resource.Id.onsite_inspection_field);
        }

        void PopulateEstimatedOnsiteField(IState field, IDatesHelper helper)
        {
            PopulateTriStateState(field,
                            RS.ESTIMATED_ONSITE,
                            helper.IsEstimatedOnsiteVisible,
                            helper.IsEstimatedOnsiteEnabled,
                            helper.IsEstimatedOnsiteAnswered,
                            helper.IsEstimatedOnsite,
                            Resource.Id.estimated_onsite_field);
        }

        void PopulatePrintedOnsiteField(IState field, IDatesHelper helper)
        {
            PopulateTriStateState(field,
                            RS.PRINTED_ONSITE,
                            helper.IsPrintedOnsiteVisible,
                            helper.IsPrintedOnsiteEnabled,
                            helper.IsPrintedOnsiteAnswered,
                            helper.IsPrintedOnsite,
                            Resource.Id.printed_onsite_field);
        }

        void PopulateOnsitePaymentField(IState field, IDatesHelper helper)
        {
            PopulateTriStateState(field,
                            RS.ONSITE_PAYMENT,
                            helper.IsOnsitePaymentVisible,
                            helper.IsOnsitePaymentEnabled,
                            helper.IsOnsitePaymentAnswered,
                            helper.IsOnsitePayment,
                            Resource.Id.onsite_payment_field);
        }

        void PopulateTriStateState(IState state, string title, bool visible, bool enabled, bool answered, bool answer, int viewId)
        {
            if (state is TriStateFieldState triState)
            {
                triState.Title = title;
                triState.Visible = visible;
                triState.ReadOnly = !enabled;
                // An unanswered question shows no selection. With answered false the value is null
                // whatever answer holds; with answered true and answer false the value is false.
                triState.Val = answered ? answer : (bool?)null;
                triState.Option1Text = RS.YES;
                triState.Option2Text = RS.NO;
                triState.ViewId = viewId;
            }
            else
            {
                throw new Exception("TriState field state is invalid.");
            }
        }

        void SaveField(IFieldState field)
        {
            var helper = _helper;
            if (field == null || helper == null)
            {
                // A null field or a missing helper makes the save a no-op.
                return;
            }

            switch (field.Id)
            {
                case "INSPECT_ADM_DATE_OF_LOSS":
                    SaveDateTimeState(field, helper.SaveDateLoss);
                    break;
                case "INSPECT_ADM_DATE_RECEIVED":
                    SaveDateTimeState(field, helper.SaveDateReceived);
                    break;
                case "INSPECT_ADM_DATE_ASSIGNED":
                    SaveDateTimeState(field, helper.SaveDateAssigned);
                    break;
                case "INSPECT_ADM_DATE_ENTERED":
                    SaveDateTimeState(field, helper.SaveDateEntered);
                    break;
                case "INSPECT_ADM_DATE_CONTACTED":
                    SaveDateTimeState(field, helper.SaveDateContacted);
                    break;
                case "DateAppointmentField":
                    SaveDateTimeState(field, helper.SaveDateAppointment);
                    break;
                case "DateCompletedField":
                    SaveDateTimeState(field, helper.SaveDateCompleted);
                    break;
                case "INSPECT_ADM_DATE_INSPECTED":
                    SaveCheckboxDateState(field, helper.SaveDateInspection);
                    break;
                case "DateJobCompleted":
                    SaveDateTimeState(field, helper.SaveDateJobCompleted);
                    break;
                case "INSPECT_ADM_DATE_CONTENTS_COMPLETED":
                    SaveDateTimeState(field, helper.SaveDateContentsCompleted);
                    break;
                case "INSPECT_ADM_DATE_PROJECTED_START":
                    SaveDateTimeState(field, helper.SaveDateProjectedStart);
                    break;
                case "INSPECT_ADM_DATE_PROJECTED_COMPLETE":
                    SaveDateTimeState(field, helper.SaveDateProjectedComplete);
                    break;
                case "INSPECT_ADM_ONSITE":
                    // Only the onsite question goes through SaveTriStateState, which also reloads
                    // the onsite group. The other three onsite questions set helper properties
                    // directly and trigger no reload.
                    SaveTriStateState(field, helper.SaveIsInspectionOnsite);
                    break;
                case "INSPECT_ADM_ESTIMATED_ONSITE":
                    SaveIsEstimatedOnsite(field, helper);
                    break;
                case "INSPECT_ADM_PRINTED_ONSITE":
                    SaveIsPrintedOnsite(field, helper);
                    break;
                case "INSPECT_ADM_ONSITE_PAYMENT":
                    SaveIsOnsitePayment(field, helper);
                    break;
                default:
                    // Same rule as in PopulateState: a listed id without a case throws.
                    if (StateIdList.DatesStates.Contains(field.Id))
                    {
                        throw new NotImplementedException("The field " + field.Id + " has not been implemented yet.");
                    }
                    break;
            }
        }

        void SaveDateTimeState(IState state, Action<XWDateTime> SaveMethod)
        {
            if (state is DateTimeFieldState dateTimeState)
            {
                // Passes the state's current value, which may be empty after the field was
                // cleared.
                SaveMethod?.Invoke(dateTimeState.Val);
            }
        }

        void SaveCheckboxDateState(IState state, Action<XWDateTime> SaveMethod)
        {
            if (state is CheckboxDateFieldState checkboxDateState)
            {
                // The date is saved first; then the checkbox flag is handled, which also reloads
                // the onsite fields.
                SaveMethod?.Invoke(checkboxDateState.Val.Date);
                HandleInspectionPerformedChanged(checkboxDateState.Val.IsChecked);
            }
        }

        void SaveTriStateState(IState state, Action<bool> SaveMethod)
        {
            if (state is TriStateFieldState triState)
            {
                // With no selection, nothing is saved and no reload happens.
                if (triState.Val.HasValue)
                {
                    SaveMethod?.Invoke(triState.Val.Value);

                    // After the onsite answer is saved, all four onsite fields are repopulated
                    // from the helper, so their visibility, enabled state and values follow it.
                    if (state.Id == "INSPECT_ADM_ONSITE")
                    {
                        ReloadOnsiteDetails();
                    }
                }
            }
        }

        void SaveIsEstimatedOnsite(IState state, IDatesHelper helper)
        {
            if (state is TriStateFieldState triState)
            {
                if (triState.Val.HasValue)
                {
                    helper.IsEstimatedOnsite = triState.Val.Value;
                }
            }
        }

        void SaveIsPrintedOnsite(IState state, IDatesHelper helper)
        {
            if (state is TriStateFieldState triState)
            {
                if (triState.Val.HasValue)
                {
                    helper.IsPrintedOnsite = triState.Val.Value;
                }
            }
        }

        void SaveIsOnsitePayment(IState state, IDatesHelper helper)
        {
            if (state is TriStateFieldState triState)
            {
                if (triState.Val.HasValue)
                {
                    helper.IsOnsitePayment = triState.Val.Value;
                }
            }
        }

        void HandleInspectionPerformedChanged(bool inspectionPerformed)
        {
            _helper?.SaveInspectionPerformed(inspectionPerformed);

            // Marking the inspection as not performed also forces the onsite answer to false
            // before the reload.
            if (!inspectionPerformed)
            {
                _helper?.SaveIsInspectionOnsite(false);
            }

            // The reload runs whether the box was checked or unchecked.
            ReloadOnsiteDetails();
        }

        void ReloadOnsiteDetails()
        {
            var helper = _helper;
            if (helper != null)
            {
                UpdateOnsiteField("INSPECT_ADM_ONSITE", helper);
                UpdateOnsiteField("INSPECT_ADM_ESTIMATED_ONSITE", helper);
                UpdateOnsiteField("INSPECT_ADM_PRINTED_ONSITE", helper);
                UpdateOnsiteField("INSPECT_ADM_ONSITE_PAYMENT", helper);
            }
        }

        void UpdateOnsiteField(string id, IDatesHelper helper)
        {
            // Single throws unless exactly one state has this id, so each of the four onsite ids
            // must be present in _states.
            var state = _states.Single(s => s.Id == id);
            switch (id)
            {
                case "INSPECT_ADM_ONSITE":
                    PopulateOnsiteInspectionField(state, helper);
                    break;
                case "INSPECT_ADM_ESTIMATED_ONSITE":
                    PopulateEstimatedOnsiteField(state, helper);
                    break;
                case "INSPECT_ADM_PRINTED_ONSITE":
                    PopulatePrintedOnsiteField(state, helper);
                    break;
                case "INSPECT_ADM_ONSITE_PAYMENT":
                    PopulateOnsitePaymentField(state, helper);
                    break;
            }

            // Each onsite field is refreshed on its own, so one reload leads to four UpdateState
            // calls.
            UpdateState?.Invoke(id);
        }

        void ReconnectDialogsIfNeeded()
        {
            // No bundle is passed, so the helper reuses the tag it kept in memory.
            _dateTimePickerHelper.Restore();
        }

        /// <summary>
        /// Returns null for an unknown id, and the picker helper's save callbacks then do nothing.
        /// </summary>
        IState GetStateForId(string id) => _states.SingleOrDefault(state => state.Id == id);

        #endregion
    }
}
