/*
 * Binds one active group container of a form to a list of UI field states. Each control in each
 * group instance is turned into an IState, reusing the earlier state object with the same id, and
 * the list is published through LiveData. When the UI edits a field, that state's ValChanged
 * callback writes the value back into the matching control model. When the form model reports an
 * answer change through RefreshForm, the sync runs on the main looper, the states are rebuilt, and
 * the ids of the fields to redraw go out as a one-shot event. The constructor activates the
 * container and hooks RefreshForm, and OnCleared saves, deactivates and unhooks.
 */
#nullable enable
using Android.Arch.Lifecycle;
using Android.Text;
using Core.Sys;
using Shared.Forms;
using Shared.Forms.Interface;
using System.Collections.Generic;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using Ixrerio.Busi;
using Shared;
using System;
using System.Linq;
using Shared.Res;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project;
using EldeRex.AndroidShared.LiveData;
using Ixrerio.Busi.EstimateData;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace EldeRex.Forms
{
    /// <summary>
    /// The form view model, form list and container model are held only while this view model
    /// lives. OnCleared sets them to null, so the null-forgiving accesses elsewhere expect no calls
    /// after clearing.
    /// </summary>
    public class FormGroupViewModel : ViewModel
    {
        private FormViewModel? _formViewModel;
        private CombinedFormList? _formList;
        /// <summary>
        /// The last mapped list. The typed GetStateForId lookup reads it so that a rebuild can
        /// reuse state objects, and the Save methods read UI-edited values from it.
        /// </summary>
        private IList<IState>? _states;
        private IFormGroupContainerModel? _containerModel;
        private readonly IAddedFormSelectionItem? _addedFormSelectionItem;

        /// <summary>
        /// Carries the full state list for observers; each rebuild is posted here.
        /// </summary>
        private readonly MutableLiveData<IList<IState>> _statesLiveData = new MutableLiveData<IList<IState>>();
        /// <summary>
        /// One-shot event with the ids of states to redraw. An id is either a control ModelId or an
        /// attachment FolderId, matching the ids the converters give their states.
        /// </summary>
        private readonly SingleLiveEvent<ISet<string>> _changedStateIds = new SingleLiveEvent<ISet<string>>();

        /// <summary>
        /// Both properties dereference _containerModel, so they work only between construction and
        /// OnCleared.
        /// </summary>
        public bool GroupIsDuplicatable => _containerModel!.Duplicatable;
        public string GroupTitle => _containerModel!.Name;
        public ILiveData<IList<IState>?> States => _statesLiveData;
        public ILiveData<ISet<string>?> ChangedStateIds => _changedStateIds;

        /// <summary>
        /// Order matters here. The container must be activated before ActiveGroupContainer is read,
        /// and RefreshForm is hooked before the first mapping so later answer changes reach this
        /// instance.
        /// </summary>
        public FormGroupViewModel(CombinedFormList combinedFormList, FormViewModel formViewModel, IAddedFormSelectionItem addedFormSelectionItem, string? groupContainerId)
        {
            _formViewModel = formViewModel;
            _formList = combinedFormList;
            _addedFormSelectionItem = addedFormSelectionItem;
            _formViewModel.ActivateGroupContainerID(groupContainerId);
            _containerModel = _formViewModel.ActiveGroupContainer;
            // This replaces whatever RefreshForm callback the current form had.
            _formViewModel.CurrentForm!.RefreshForm = this.RefreshFormAndSaveAfterAnswerChange;
            RefreshStates();

        }

        /// <summary>
        /// The form is saved for the added selection item and the project estimate is saved before
        /// references are dropped. A RefreshFormAndSaveAfterAnswerChange call already queued can
        /// still run after this, which is why its lambda checks _formViewModel for null.
        /// </summary>
        protected override void OnCleared()
        {
            base.OnCleared();

            _formList!.SaveForm(_addedFormSelectionItem!);
            ModelManager.CurrentProjectModel!.SaveEstimate();
            _formList = null;
            _containerModel = null;
            _formViewModel!.DeactivateGroupContainer();
            // A no-op delegate rather than null, so the form can still call RefreshForm after this
            // view model is gone.
            _formViewModel.CurrentForm!.RefreshForm = (a, b) => { };
            _formViewModel = null;
        }

        /// <summary>
        /// Returns the first state whose Id equals id. When nothing matches, it returns null
        /// despite the non-nullable return type, and a null id matches only states whose Id is
        /// null.
        /// </summary>
        public IState GetStateForId(string? id)
        {
            return _states!.FirstOrDefault(state => state?.Id == id)!;
        }

        /// <summary>
        /// The form view model must update its active controls before the remap, so that the new
        /// instance's controls appear in the states.
        /// </summary>
        public void DuplicateGroup()
        {
            _containerModel!.AddNewGroup();
            _formViewModel!.UpdateActiveControls();
            RefreshStates();
        }

        /// <summary>
        /// Finds the instance by InstanceId and removes it by index through the form view model. An
        /// unknown id does nothing and posts no new states.
        /// </summary>
        public void RemoveGroup(string instanceId)
        {
            var groupIndex = _containerModel!.GroupInstances.FindIndex(g => g.InstanceId == instanceId);
            if (groupIndex != -1)
            {
                _formViewModel!.RemoveGroup(groupIndex);
                RefreshStates();
            }
        }

        /// <summary>
        /// Returns null when no control has this FolderId or ModelId, or when the control found is
        /// not an attachments control.
        /// </summary>
        public IList<string> GetSelectedXssFileNamesForId(string id)
        {
            return (GetControlById(id!) as IFormControlAttachmentsModel)?.SelectedXssFileNames!;
        }

        /// <summary>
        /// Stores the names, updates the attachment's count state, then rebuilds and posts all
        /// states. An id that is not an attachments control is ignored.
        /// </summary>
        public void SaveSelectedXssFilesNames(string id, List<string> selectedXssFilesNames)
        {
            // find the form model to save the files names in it
            if (GetControlById(id) is IFormControlAttachmentsModel model)
            {
                model.SelectedXssFileNames = selectedXssFilesNames;
                // The return value is not used. The call updates the reused TextFieldState in
                // _states with the new file count before the full rebuild.
                ConvertToTextField(model);
                RefreshStates();
            }
        }

        /// <summary>
        /// True when the id, taken as a FolderId or a ModelId, resolves to an attachments control.
        /// </summary>
        public bool IsImagesControlModel(string? id)
        {
            return GetControlById(id!) is IFormControlAttachmentsModel;
        }

        /// <summary>
        /// Returns the earlier state with this id only if it has the requested type, otherwise
        /// null. If a control's state type changes for the same id, a new object is created.
        /// </summary>
        private StateType? GetStateForId<StateType>(string? id) where StateType : class, IState
        {
            return _states?.FirstOrDefault(state => state?.Id == id) as StateType;
        }

        /// <summary>
        /// Searches the controls of every group instance. An attachments control also matches on
        /// its FolderId because its state is keyed by the FolderId. The first match in group order
        /// is returned.
        /// </summary>
        private IFormBaseControlModel? GetControlById(string id)
        {
            return _containerModel!.GroupInstances
                .SelectMany(group => group.Controls)
                .FirstOrDefault(c => (c as ControlAttachmentsModel)?.FolderId == id || c.ModelId == id);
        }

        /// <summary>
        /// Used for the "other" text field, whose state id is an option ModelId rather than a
        /// control id. It searches the options of every selection control in every group.
        /// </summary>
        private IFormOptionModel? GetOptionById(string id)
        {
            return _containerModel!.GroupInstances
                .SelectMany(group => group.Controls)
                .OfType<IFormControlSelectionModel>() // Get all controls as combo box
                .SelectMany(control => control.Options)// Get all options from combo box
                .FirstOrDefault(option => option.ModelId == id);// Find option with relevant id
        }

        private void RefreshStates()
        {
            // MapControlToIState looks up the old states through _states while it builds, so
            // _states must keep the previous list until the new one is returned.
            _states = MapControlToIState();
            foreach (var fieldState in _states.OfType<IFieldState>())
            {
                if (fieldState != null)
                {
                    // The callback is assigned, not added, so a reused state keeps exactly one
                    // handler across rebuilds.
                    fieldState.ValChanged = SaveFieldStateData;
                }
            }
            // PostValue may be called from any thread and delivers on the main thread later. If
            // several posts happen before delivery, observers see only the last one.
            _statesLiveData.PostValue(_states);
        }

        /// <summary>
        /// Sync Ixrerio Form value to UI <br/>
        /// </summary>
        private void RefreshFormAndSaveAfterAnswerChange(string instanceId, string controlId)
        {
            // The sync and mapping are queued to the main thread, and the results go out through
            // PostValue. RefreshStates posts the states before the changed ids are
            // posted, so observers get the new states first.
            new Android.OS.Handler(Android.OS.Looper.MainLooper!).Post(() =>
            {
                // Lets a callback queued before OnCleared end quietly when it runs after clearing.
                if (_formViewModel == null)
                {
                    return;
                }

                // Each change record returned here carries a Type, a ControlId and the Control it
                // concerns.
                var changes = _formViewModel!.SyncXm8Form(instanceId, controlId);

                // A lazy query, enumerated once further down to collect FolderIds.
                var changedAttachementControls = changes.Where(change => change.Control is ControlAttachmentsModel);

                // The states are rebuilt before the ids are posted, so observers looking up a
                // changed id find the new state.
                RefreshStates();

                // on change add changed control ids here
                var changedControlIds = changes
                    .Where(change => change.Type == Shared.Forms.FormViewModel.ChangeType.ReloadControl)
                    .Select(change => change.ControlId).ToHashSet();

                // Collects the FolderId of every changed attachments control, whatever the change
                // type, because attachment states are keyed by FolderId.
                var changedFolderIds = changedAttachementControls.Select(change => (change.Control as ControlAttachmentsModel)?.FolderId).ToHashSet();

                // if the control that trigger the form change is visible then dont reload it its handle in its own way
                var currentControl = _formViewModel!.ActiveControls[instanceId].FirstOrDefault(c =>
                    (c as ControlAttachmentsModel)?.FolderId == controlId || c.ModelId == controlId);

                // The triggering control is looked up in this instance's active controls by
                // FolderId or ModelId. If its type needs no reload, its id is removed from both
                // sets. For example, typing in a Text control yields a ReloadControl change for
                // its own ModelId, which is dropped here, while the other controls it affects stay
                // in the set.
                if (currentControl != null && !ShouldReloadControlThatTriggeredFormChange(currentControl))
                {
                    if (changedControlIds.Contains(currentControl.ModelId))
                        changedControlIds.Remove(currentControl.ModelId);

                    if (changedFolderIds.Contains((currentControl as ControlAttachmentsModel)?.FolderId))
                        changedFolderIds.Remove((currentControl as ControlAttachmentsModel)!.FolderId);

                }

                // Both kinds of id go into one set, since observers look up states by either.
                changedControlIds = changedControlIds.Concat(changedFolderIds).ToHashSet();

                // trigger changes
                _changedStateIds.PostValue(changedControlIds);
            });
        }

        /// <summary>
        /// Returns false for Text controls and for Double controls that are not measurement models,
        /// so those are not redrawn after their own edit. Every other type returns true.
        /// </summary>
        private bool ShouldReloadControlThatTriggeredFormChange(IFormBaseControlModel control)
        {
            if (control.Type == Xm8ComponentType.Text)
            {
                return false;
            }
            // controle measurement doesn't have data change (measurement controls report Double here)
            else if (control.Type == Xm8ComponentType.Double && control is not IFormControlMeasurementModel)
            {
                return false;
            }
            return true;
        }

        // by unknown reason refreshForm not call setAnswer so we call it manually
        private void RefreshStateImmediately(string id)
        {
            // SetValue delivers at once but must be called on the main thread, unlike the
            // PostValue calls used for the other results.
            HashSet<string> set = new() { id };
            // Reached from SaveDate and SaveSignature inside a ValChanged callback. The single-id
            // set asks observers to redraw only that field.
            _changedStateIds.SetValue(set);
        }

        /// <summary>
        /// Builds the list in display order: an optional required-fields alert, an optional legend
        /// row, then, for each group, an optional delete row followed by its control states. An
        /// "other" text field comes right after any selection control whose selected option is the
        /// other one.
        /// </summary>
        private IList<IState> MapControlToIState()
        {
            var states = new List<IState>();
            // The alert row is added only when some control has a required alert and the form view
            // model is set to handle unanswered required controls.
            if (_formViewModel!.ActiveGroupContainer.HasControlWithRequiredAlert && _formViewModel.ShouldHandleUnansweredRequiredControls)
            {
                states.Add(new RequiredFieldsIndicatorFieldState(RS.PLEASE_COMPLETE_THE_REQUIRED_FIELDS)
                {
                    Title = RS.PLEASE_COMPLETE_THE_REQUIRED_FIELDS,
                    Visible = true
                });
            }
            // Adds the legend row when any instance has required controls. Its state id is the
            // legend text itself, and the style resource identifier is used as given.
            if (_formViewModel.ActiveGroupContainer.GroupInstances.Any(g => g.HasRequiredControls))
            {
                states.Add(new TextFieldState(RS.INDICATES_A_REQUIRED_FIELD, RequiredField.Required)
                {
                    Val = RS.INDICATES_A_REQUIRED_FIELD,
                    Visible = true,
                    IsLineVisible = false,
                    ValueStyleResourceIdentifier = 2131689711,
                    Clickable = false
                });
            }

            foreach (var group in _containerModel!.GroupInstances)
            {
                // A delete row is added per group only when the container is duplicatable and the
                // form view model allows removal. Its id is the group's InstanceId, the value
                // RemoveGroup expects.
                if (GroupIsDuplicatable && _formViewModel.CanRemoveGroups)
                {
                    states.Add(ConvertToOptionsField(group));
                }
                foreach (var control in group.Controls)
                {
                    states.Add(ConvertToState(control)); // Convert form control to state
                    if (control is IFormControlSelectionModel selectionModel)
                    {
                        // Adds at most one "other" field per selection control: the first option
                        // that is both selected and flagged IsOther.
                        var otherOption = selectionModel.Options.FirstOrDefault(option => option.Selected && option.IsOther);
                        if (otherOption != null)
                        {
                            states.Add(ConvertToEditTextField(otherOption));
                        }
                    }
                }
            }

            return states;
        }

        /// <summary>
        /// Dispatches on the control's runtime interface, and the first matching case wins.
        /// Multi-selection is therefore tested before single selection, and attachments before
        /// everything else. An unmapped type throws, which aborts the whole rebuild.
        /// </summary>
        private IState ConvertToState(IFormBaseControlModel baseModel)
        {
            switch (baseModel)
            {
                case IFormControlAttachmentsModel attachmentModel: return ConvertToTextField(attachmentModel);
                case IFormControlDateModel model: return ConvertToDateField(model);
                case IFormControlDoubleModel model: return ConvertToState(model);
                case IFormControlIntModel model: return ConvertToEditTextField(model);
                case IFormControlMeasurementModel model: return ConvertToMeasurementField(model);
                case IFormControlMultiSelectionModel model: return ConvertToMultiCheckboxField(model);
                case IFormControlSelectionModel model: return ConvertToSpinnerField(model);
                case IFormControlSignatureModel model: return ConvertToSignatureField(model);
                case IFormControlTextModel model: return ConvertToState(model);
                default: throw new NotImplementedException($"No known mapping from {baseModel} to IState");
            }
        }

        /// <summary>
        /// The format type picks a currency state, a percent state or a plain numeric edit text.
        /// SaveEditText follows the same split.
        /// </summary>
        private IState ConvertToState(IFormControlDoubleModel model)
        {
            switch (model.FormatType)
            {
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Currency:
                    return ConvertToCurrencyField(model);
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Percentage:
                    return ConvertToPercentField(model);
                default:
                    return ConvertToEditTextField(model);
            }
        }

        /// <summary>
        /// Sets the fields shared by most converters. A required label gets " *" appended, so
        /// "Name" becomes "Name *". Error is a single space when the required alert applies and
        /// handling is on, and empty otherwise.
        /// </summary>
        private void FilloutGenericFieldState(IFieldState fieldState, IFormBaseControlModel model)
        {
            fieldState.Title = model.IsRequired ? model.Label + " *" : model.Label;
            fieldState.Error = model.IsRequired && model.RequiredAlertApplies && _formViewModel!.ShouldHandleUnansweredRequiredControls ? " " : string.Empty;
            fieldState.Required = model.IsRequired;
            fieldState.ReadOnly = !model.IsEditingAllowed;
            fieldState.Visible = model.ShowControl;
        }

        private IState ConvertToCurrencyField(IFormControlDoubleModel model)
        {
            // Each converter reuses the earlier state of the same type and id or creates one, then
            // sets its properties from the model. Observers holding the object therefore see
            // current values.
            var state = GetStateForId<CurrencyFieldState>(model.ModelId) ?? new CurrencyFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            state.IsDebounceEnabled = true;
            state.DecimalPlaces = model.DecimalPlaces;
            return state;
        }

        private IState ConvertToPercentField(IFormControlDoubleModel model)
        {
            var state = GetStateForId<PercentFieldState>(model.ModelId) ?? new PercentFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            state.IsDebounceEnabled = true;
            state.DecimalPlaces = model.DecimalPlaces;
            return state;
        }

        private IState ConvertToEditTextField(IFormControlDoubleModel model)
        {
            var state = GetStateForId<EditTextFieldState>(model.ModelId) ?? new EditTextFieldState(model.ModelId, RequiredField.Required, StateType.EditText);
            FilloutGenericFieldState(state, model);
            // The value is stored as text. SaveDoubleEditText parses it back with double.TryParse.
            state.Val = model.Answer.ToString();
            // Gives a signed numeric keyboard, with the decimal flag added only when the model has
            // decimal places. For example, DecimalPlaces 2 gives ClassNumber, NumberFlagSigned and
            // NumberFlagDecimal, with DecimalPlaces 2 on the state.
            state.InputType = (int)InputTypes.ClassNumber | (int)InputTypes.NumberFlagSigned;
            if (model.DecimalPlaces > 0)
            {
                state.InputType |= (int)InputTypes.NumberFlagDecimal;
                state.DecimalPlaces = model.DecimalPlaces;
            }
            state.IsDebounceEnabled = true;
            return state;
        }

        private IState ConvertToEditTextField(IFormControlIntModel model)
        {
            var state = GetStateForId<EditTextFieldState>(model.ModelId) ?? new EditTextFieldState(model.ModelId, RequiredField.Required, StateType.EditText);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer.ToString();
            // Integers get the number class without sign or decimal flags.
            state.InputType = (int)InputTypes.ClassNumber;
            state.IsDebounceEnabled = true;
            return state;
        }

        /// <summary>
        /// The "other" text field is keyed by the option's ModelId and is never required. It is
        /// editable only when the option is directly editable, and its value is the owning
        /// control's OtherText, which SaveOther writes back.
        /// </summary>
        private IState ConvertToEditTextField(IFormOptionModel model)
        {
            var state = GetStateForId<EditTextFieldState>(model.ModelId) ?? new EditTextFieldState(model.ModelId, RequiredField.Required, StateType.EditText);
            state.Title = RS.OTHER;
            state.Required = false;
            state.ReadOnly = !model.IsDirectlyEditable;
            state.Visible = true;
            state.Val = model?.Control.OtherText;
            state.IsDebounceEnabled = true;
            return state;
        }

        private IState ConvertToDateField(IFormControlDateModel model)
        {
            var state = GetStateForId<DateTimeFieldState>(model.ModelId) ?? new DateTimeFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.DateValueType = GetDateType(model.FormatType);
            state.Format = EldeRex.ClaimInfo.Dates.DateTimePickerHelper.GetDateFormat(state.DateValueType);
            // A missing answer is shown as default(DateTime) in UTC rather than as an empty value.
            state.Val = model.Answer.HasValue == true ? new XWDateTime(model.Answer.Value, SaveFormat.Utc) : new XWDateTime(new DateTime(), SaveFormat.Utc);
            return state;
        }

        /// <summary>
        /// Any format type besides Date, MonthYear and Year maps to a full date and time.
        /// </summary>
        private DateValueType GetDateType(Claims.Services.FormBuilder.Data.Enums.FormatType formatType)
        {
            switch (formatType)
            {
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Date:
                    return DateValueType.Date;
                case Claims.Services.FormBuilder.Data.Enums.FormatType.MonthYear:
                    return DateValueType.MonthYear;
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Year:
                    return DateValueType.Year;
                default:
                    return DateValueType.DateTime;
            }
        }

        private IState ConvertToSpinnerField(IFormControlSelectionModel model)
        {
            var state = GetStateForId<SpinnerFieldState>(model.ModelId) ?? new SpinnerFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            // This overrides the generic ReadOnly: the spinner is locked when editing is
            // disallowed or any single option is not directly editable.
            state.ReadOnly = !model.IsEditingAllowed || model.Options.Any(option => !option.IsDirectlyEditable);
            state.Options = model.Options.Select(option => option.Name).ToList();
            // The value is the first selected option's Name, or null if none is selected.
            // SaveDropdown maps it back by Name, so option names link the two.
            state.Val = model.Options.FirstOrDefault(option => option.Selected)?.Name;
            state.SelectionState = SpinnerSelectionState.HasInitialDeselectedOption;
            state.DeselectedText = XactSpinner.NoSelectionString;
            return state;
        }

        private IState ConvertToMultiCheckboxField(IFormControlMultiSelectionModel model)
        {
            var state = GetStateForId<MultiCheckboxFieldState>(model.ModelId) ?? new MultiCheckboxFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            // Options are identified by ModelId, and the value lists the selected ModelIds, which
            // SaveMultiSelect compares against.
            state.Options = model.Options.Select(option => new MultiCheckboxOptionData { Identifier = option.ModelId, Text = option.Name, ReadOnly = !option.IsDirectlyEditable }).ToList();
            state.Val = model.Options.Where(option => option.Selected).Select(option => option.ModelId).ToList();
            return state;
        }

        private IState ConvertToMeasurementField(IFormControlMeasurementModel model)
        {
            var state = GetStateForId<MeasurementFieldState>(model.ModelId) ?? new MeasurementFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            return state;
        }

        private IState ConvertToSignatureField(IFormControlSignatureModel model)
        {
            var state = GetStateForId<SignatureFieldState>(model.ModelId) ?? new SignatureFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            return state;
        }

        /// <summary>
        /// A TextBlock shows read-only text, and a Text control is editable unless an expression
        /// computes its value. A Header gets a header state, and any other type throws.
        /// </summary>
        private IState ConvertToState(IFormControlTextModel model)
        {
            switch (model.Type)
            {
                case Xm8ComponentType.TextBlock:
                    return ConvertToTextField(model);
                case Xm8ComponentType.Text:
                    return model.HasExpression ? ConvertToTextField(model) : ConvertToEditTextField(model);
                case Xm8ComponentType.Header:
                    return ConvertToHeaderField(model);
                default:
                    throw new NotImplementedException($"No known mapping from {model.Type} to IFieldState");
            }
        }

        private IState ConvertToTextField(IFormControlAttachmentsModel model)
        {
            // The state id is the FolderId for a ControlAttachmentsModel and the ModelId
            // otherwise, matching the lookup in GetControlById.
            string? id = model is ControlAttachmentsModel attachmentModel ? attachmentModel.FolderId : ((IFormBaseControlModel)model).ModelId;

            var state = GetStateForId<TextFieldState>(id) ?? new TextFieldState(id, RequiredField.Required);
            FilloutGenericFieldState(state, model);

            // Shows the number of selected files as text. Three names show "3", and an empty or
            // null list shows "0".
            state.Val = (model.SelectedXssFileNames?.Count.ToString() ?? "0");

            return state;
        }

        private IState ConvertToTextField(IFormControlTextModel model)
        {
            var state = GetStateForId<TextFieldState>(model.ModelId) ?? new TextFieldState(model.ModelId, RequiredField.Required);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            state.Clickable = false;
            return state;
        }

        private IState ConvertToEditTextField(IFormControlTextModel model)
        {
            var state = GetStateForId<EditTextFieldState>(model.ModelId) ?? new EditTextFieldState(model.ModelId, RequiredField.Required, StateType.EditText);
            FilloutGenericFieldState(state, model);
            state.Val = model.Answer;
            state.IsSingleLine = !model.IsMultiLine;
            state.IsDebounceEnabled = true;
            return state;
        }

        private IState ConvertToHeaderField(IFormControlTextModel model)
        {
            var state = GetStateForId<HeaderState>(model.ModelId) ?? new HeaderState(model.ModelId);
            state.Title = model.Label;
            state.Visible = model.ShowControl;
            state.HasDividerLine = false;
            return state;
        }

        /// <summary>
        /// A single option with Id 0 and the delete text, keyed by the group's InstanceId. The icon
        /// resource identifier is used as given.
        /// </summary>
        private IState ConvertToOptionsField(IFormGroupModel model)
        {
            var state = GetStateForId<OptionsFieldState>(model.InstanceId) ?? new OptionsFieldState(model.InstanceId, RequiredField.Required);
            state.Visible = true;
            state.Required = true;
            state.ReadOnly = model.IsReadOnly;
            state.Options = new List<OptionData> { new OptionData { Id = 0, Text = RS.DELETE, IconResourceIdentifier = 2131165454 } };
            return state;
        }

        /// <summary>
        /// When the form change(edit text state) <br/>
        /// call to explain - RefreshForm(instanceId, fieldId, answer) -> SyncXm8Form(instanceId, fieldId, answer) -> SetAndUpdateAsync(answer)
        /// </summary>
        private void SaveFieldStateData(string id)
        {
            // A null result means the id is not a control at all but an "other" option field,
            // which SaveOther handles.
            var control = GetControlById(id);

            // The case order follows ConvertToState, so each value is saved through the same type
            // that displayed it. A control found but matched by no case throws.
            switch (control)
            {
                case IFormControlDateModel model: SaveDate(model); break;
                case IFormControlDoubleModel model: SaveEditText(model); break;
                case IFormControlIntModel model: SaveIntEditText(model); break;
                case IFormControlMeasurementModel model: SaveMeasurement(model); break;
                case IFormControlMultiSelectionModel model: SaveMultiSelect(model); break;
                case IFormControlSelectionModel model: SaveDropdown(model); break;
                case IFormControlSignatureModel model: SaveSignature(model); break;
                case IFormControlTextModel model: SaveEditText(model); break;
                default:
                    if (control == null)
                    {
                        SaveOther(GetOptionById(id));
                    }
                    else
                    {
                        throw new NotImplementedException($"No known mapping from {control} to IState");
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the edited text into the owning control's OtherText. Nothing happens if the
        /// option or its edit state is missing.
        /// </summary>
        private void SaveOther(IFormOptionModel? model)
        {
            if (model != null)
            {
                var editStateField = GetStateForId<EditTextFieldState>(model.ModelId);
                if (editStateField != null)
                {
                    model.Control.OtherText = editStateField.Val;
                }
            }
        }

        private void SaveDate(IFormControlDateModel model)
        {
            // Takes the picked date from the earlier state and passes it with false as the second
            // argument, then asks for an immediate redraw of that field.
            var xwDateTime = GetStateForId<DateTimeFieldState>(model.ModelId)!.Val!;
            model.SetAnswer_DateTime(xwDateTime.DateTime, false);
            RefreshStateImmediately(model.ModelId);
        }

        private void SaveMeasurement(IFormControlMeasurementModel model)
        {
            model.Answer = GetStateForId<MeasurementFieldState>(model.ModelId)!.Val;
        }

        /// <summary>
        /// Marks the option whose Name equals the spinner value as selected. No match, including a
        /// null value, changes nothing.
        /// </summary>
        private void SaveDropdown(IFormControlSelectionModel model)
        {
            var answer = GetStateForId<SpinnerFieldState>(model.ModelId)!.Val;
            var option = model.Options.FirstOrDefault(option => option.Name == answer);
            if (option != null)
            {
                option.Selected = true;
            }
        }

        /// <summary>
        /// Sets Selected on every option from the id list, so unchecked options are cleared as
        /// well. For example, options A, B and C with state value [A, C] leave B unselected.
        /// </summary>
        private void SaveMultiSelect(IFormControlMultiSelectionModel model)
        {
            var selectedOptionsIds = GetStateForId<MultiCheckboxFieldState>(model.ModelId)!.Val;
            foreach (var option in model.Options)
            {
                option.Selected = selectedOptionsIds!.Any(optionId => optionId == option.ModelId);
            }
        }

        private void SaveSignature(IFormControlSignatureModel model)
        {
            model.Answer = GetStateForId<SignatureFieldState>(model.ModelId)!.Val;
            RefreshStateImmediately(model.ModelId);
        }

        private void SaveEditText(IFormControlDoubleModel model)
        {
            switch (model.FormatType)
            {
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Currency:
                    SaveCurrencyEditText(model);
                    break;
                case Claims.Services.FormBuilder.Data.Enums.FormatType.Percentage:
                    SavePercentEditText(model);
                    break;
                default:
                    SaveDoubleEditText(model);
                    break;
            }
        }

        /// <summary>
        /// Empty text sets the answer to 0, and unparseable text leaves it unchanged. For example,
        /// "" gives 0, "12" gives 12, and "1.5" keeps the previous answer.
        /// </summary>
        private void SaveIntEditText(IFormControlIntModel model)
        {
            var text = GetStateForId<EditTextFieldState>(model.ModelId)!.Val!;
            if (!string.IsNullOrEmpty(text))
            {
                if (int.TryParse(text, out var result))
                {
                    model.Answer = result;
                }
            }
            else
            {
                model.Answer = 0;
            }
        }

        private void SaveEditText(IFormControlTextModel model)
        {
            // Plain text is copied straight into the answer, including null.
            model.Answer = GetStateForId<EditTextFieldState>(model.ModelId)!.Val;
        }

        private void SaveDoubleEditText(IFormControlDoubleModel model)
        {
            // Unlike the other savers, this finds the state as any IFieldState<string> with the id
            // and throws if there is none. The parsing rules are the same as for integers.
            var text = _states!.OfType<IFieldState<string>>().First(state => state.Id == model.ModelId).Val!;
            if (!string.IsNullOrEmpty(text))
            {
                if (double.TryParse(text, out var result))
                {
                    model.Answer = result;
                }
            }
            else
            {
                model.Answer = 0;
            }
        }

        private void SaveCurrencyEditText(IFormControlDoubleModel model)
        {
            // Currency and percent states already hold a numeric value, so it is assigned to
            // Answer without parsing.
            model.Answer = GetStateForId<CurrencyFieldState>(model.ModelId)!.Val;
        }

        private void SavePercentEditText(IFormControlDoubleModel model)
        {
            model.Answer = GetStateForId<PercentFieldState>(model.ModelId)!.Val;
        }
    }
}
