/*
 * Runs a dialog that adds or edits a schedulable resource. Initialized keeps the model's resource
 * document, swaps an editable copy into the model, and builds child presenters for capabilities,
 * vacations and schedule; the tag editor is built later, when an asynchronous tag lookup returns.
 * Views receive these child presenters through the Show events and TagEditorPresenterInitialized.
 * OK runs SaveTagInfo first, which validates the input and writes tag, email and crew size into
 * the copy; only if that passes are capabilities and vacations written into the copy, and the copy
 * assigned back into the kept document. Cancel closes without running any save step.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Core.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using RC = Ixrerio.Data.Res.RC;
using EmailFormatting = Core.Data.EmailFormatting;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class AddEditResourcePresenter : PresenterDialog<AddEditResourceModel>
    {
        #region Events
        public event Action<CapabilitiesContainerPresenter> ShowCapabilitiesContainer;
        public event Action<VacationsContainerPresenter> ShowVacationsContainer;
        public event Action<ResourceSchedManagerPresenter> ShowResourceSchedule;
        public event Action<TagEditorPresenter> TagEditorPresenterInitialized;
        #endregion

        #region Private Data
        /// <summary>
        /// Capabilities document of the editable resource copy; the capabilities child edits a
        /// further copy, and SaveCapabilities assigns that copy back into this one.
        /// </summary>
        private CapabilitiesDoc _capabilitiesDocOriginal;
        private CapabilitiesDoc _capabilitiesDoc;
        /// <summary>
        /// Vacations document of the editable resource copy, and the target of SaveVacations.
        /// </summary>
        private VacationsDoc _vacationsDocOriginal;
        private TagEditorPresenter _tagEditorPresenter;
        private CapabilitiesContainerPresenter _capabilitiesPresenter;
        private VacationsContainerPresenter _vacationsPresenter;
        private ResourceSchedManagerPresenter _resourceSchedPresenter;
        /// <summary>
        /// Resource document the model held before Initialized replaced it with a copy;
        /// SaveScheduledTasks assigns the edited copy back into it.
        /// </summary>
        private SchedulableResourceDoc _schedulableResourceDocOriginal;
        /// <summary>
        /// Empty document whose reference data is cloned into the TagDoc built in SaveTagInfo.
        /// </summary>
        private XactDoc _itemDoc;
        /// <summary>
        /// Tag the resource had when opened in Edit mode; it stays null in Add mode.
        /// </summary>
        private Tag _tag;
        /// <summary>
        /// Local change flag, set by the EmployeeEmail and CrewSize setters and combined with the
        /// tag editor's flag in DataChanged.
        /// </summary>
        private bool _dataChanged;
        private bool _isYesNoResult;
        #endregion

        public AddEditResourcePresenter([NotNull]AddEditResourceModel model)
            : base(model)
        {
            _itemDoc = new XactDoc();
        }

        /// <summary>
        /// Order matters here. SetTitle runs before the copy is swapped in, so in Edit mode _tag
        /// comes from the document the model was given. The original is captured before SchedResDoc
        /// is replaced. The capabilities and vacations fields must be set before
        /// InitializeModelPresenters copies them.
        /// </summary>
        public override void Initialized()
        {
            InitalizeCommands();
            SetTitle();
            _schedulableResourceDocOriginal = SchedResDoc;
            SchedResDoc = new SchedulableResourceDoc(SchedResDoc);
            _capabilitiesDocOriginal = SchedResDoc.Capabilities;
            _vacationsDocOriginal = SchedResDoc.Vacations;
            InitializeModelPresenters();
            // Clears the local flag so the dialog opens as unchanged.
            DataChanged = false;
        }

        private void InitializeModelPresenters()
        {
            // Capabilities are edited on their own copy, so nothing reaches the resource until
            // SaveCapabilities assigns it back.
            _capabilitiesDoc = new CapabilitiesDoc(_capabilitiesDocOriginal);
            CapabilitiesContainerModel capabilitiesContainerModel = new CapabilitiesContainerModel(Xm8State, _capabilitiesDoc, ReadOnly);
            _capabilitiesPresenter = new CapabilitiesContainerPresenter(capabilitiesContainerModel);
            _capabilitiesPresenter.Initialized();

            // The child presenter is the only holder of this copy; SaveVacations rebuilds a
            // document from the child's VacationCollection rather than reading it.
            VacationsDoc vacationsDoc = new VacationsDoc(_vacationsDocOriginal);
            VacationsContainerModel vacationsContainerModel = new VacationsContainerModel(Xm8State, vacationsDoc, ReadOnly);
            _vacationsPresenter = new VacationsContainerPresenter(vacationsContainerModel);
            _vacationsPresenter.Initialized();

            // The schedule manager is given the editable resource copy itself, not a further copy.
            var resourceSchedManagerModel = new ResourceSchedManagerModel(Xm8State, SchedResDoc, SchedDaysDoc);
            _resourceSchedPresenter = new ResourceSchedManagerPresenter(resourceSchedManagerModel);
            _resourceSchedPresenter.Initialized();

            // Collects the text-like tags that the tag editor will offer.
            ObservableCollection<Tag> temp = new ObservableCollection<Tag>();
            // The tag editor is built only when this callback runs, so until then TagValue and
            // TagName return empty strings and the DataChanged getter reports only the local flag.
            Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, 
                                                             (ObservableCollection<InstanceDataSelectionItem> items) =>
            {
                var translator = _model.Xm8State.Translator;
                // With null items the tag editor is never built, so TagValue stays empty and OK is
                // refused with the must-have-value warning.
                if (items == null)
                    return;
                foreach (var item in items)
                {
                    if (item.Doc != null)
                    {
                        TagDoc tagDoc = new TagDoc();
                        tagDoc.CloneReferenceFrom(item.Doc);
                        Tag tag = tagDoc.Tag;
                        // Multiple-selection and pick-list tags are left out; SaveTagInfo always
                        // stores the resource tag with Type Text.
                        if (tag.Type != TagTypeEnum.MultipleSelection &&
                            tag.Type != TagTypeEnum.PickList)
                        {
                            // Names are shown in display form here, and SaveTagInfo turns them
                            // back with TagTypeDescFromDisplay.
                            tag.Name = translator.TagTypeDescToDisplay(tag.Name);
                            temp.Add(tag);
                        }
                    }
                }
                TagEditorModel tagEditorModel =
                    new TagEditorModel(new TagItemSync(temp), Xm8State, true);
                _tagEditorPresenter = new TagEditorPresenter(tagEditorModel);
                // Preselects a tag built from the resource's current tag, with its name converted
                // to display form.
                Tag tagName = new Tag(SchedResDoc.TagInfo.Tag) {Name = translator.TagTypeDescToDisplay(SchedResDoc.TagInfo.Tag.Name)};
                _tagEditorPresenter.SelectedTag = tagName;
                // Copying the handler to a local first means a subscriber that unsubscribes after
                // the null check cannot cause a null call.
                var handler = TagEditorPresenterInitialized;
                if (handler != null)
                    handler(_tagEditorPresenter);
            });
        }

        #region Public Properties
        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        [NotNull]
        public IXm8State Xm8State => _model.Xm8State;

        [NotNull]
        public bool ReadOnly => _model.ReadOnly;

        [NotNull]
        public SchedulableDaysDoc SchedDaysDoc => _model.ScheduleDaysDoc;

        [NotNull]
        public string EmployeeEmail
        {
            get { return _model.EmployeeEmail; }
            set
            {
                // Any assignment, even of the same value, marks the dialog as changed.
                _model.EmployeeEmail = value;
                OnChange("EmployeeEmail");
                DataChanged = true;
            }
        }

        [NotNull]
        public int CrewSize
        {
            get { return _model.CrewSize; }
            set
            {
                _model.CrewSize = value;
                OnChange("CrewSize");
                DataChanged = true;
            }
        }

        [NotNull]
        string TagValue
        {
            // Returns an empty string until the asynchronous callback has created the tag editor.
            get { return _tagEditorPresenter == null ? "" : _tagEditorPresenter.TagValue; }
        }

        [NotNull]
        string TagName
        {
            get { return _tagEditorPresenter == null ? "" : _tagEditorPresenter.SelectedTag.Name; }
        }

        [NotNull]
        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set
            {
                _model.WindowTitle = value;
                OnChange("WindowTitle");
            }
        }

        [NotNull]
        public SchedulableResourceDoc SchedResDoc
        {
            get { return _model.SchedResDoc; }
            private set
            {
                _model.SchedResDoc = value;
                OnChange("SchedResDoc");
            }
        }

        [NotNull]
        public bool IsYesNoResult
        {
            get { return _isYesNoResult; }
            set { _isYesNoResult = value; }
        }

        /// <summary>
        /// True if the local flag or the tag editor reports a change. The setter touches only the
        /// local flag, so setting false does not clear a change made in the tag editor.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return _dataChanged ||
                       (_tagEditorPresenter != null && _tagEditorPresenter.DataChanged);
            }
            set
            {
                _dataChanged = value;
            }
        }
   
        #endregion

        #region Public Methods
        /// <summary>
        /// Passes the capabilities child built in Initialized to the event's subscribers; called
        /// before Initialized, it passes null.
        /// </summary>
        public void OnShowCapabilitiesContainer()
        {
            SysAction.RunAction(ShowCapabilitiesContainer, _capabilitiesPresenter);
        }

        public void OnShowVacationsContainer()
        {
            SysAction.RunAction(ShowVacationsContainer, _vacationsPresenter);
        }

        public void OnShowResourceSchedule()
        {
            SysAction.RunAction(ShowResourceSchedule, _resourceSchedPresenter);
        }
        #endregion

        #region Private Methods

        private void InitalizeCommands()
        {
            OkCommand = new RelayCommand(OnOkButtonClicked);
            CancelCommand = new RelayCommand(OnCancelButtonClicked);
        }

        private void SetTitle()
        {
            // Modes other than Add and Edit leave the title unchanged and _tag null.
            switch (_model.ViewMode)
            {
                case Mode.Add:
                    WindowTitle = RS.ADD_RESOURCE;
                    break;
                case Mode.Edit:
                    WindowTitle = RS.EDIT_RESOURCE;
                    if (ReadOnly)
                        WindowTitle += string.Format(" ({0})", RS.PL_UI_READ_ONLY);

                    // Remembered so SaveTagInfo can tell whether the resource still has the tag it
                    // was opened with.
                    _tag = SchedResDoc.TagInfo.Tag;
                    break;
            }            
        }

        /// <summary>
        /// Checks run in this order: tag value, tag name, duplicate, vacation dates, email. The
        /// first failure shows a single warning and returns false before anything is written to
        /// SchedResDoc. Only after every check passes is the tag entry saved and the tag, email and
        /// crew size copied into the resource copy.
        /// </summary>
        private bool SaveTagInfo()
        {
            if (string.IsNullOrEmpty(TagValue))
            {
                SendWarning(RS.RESOURCE_MUST_HAVE_VALUE);
                return false;
            }
            var name = Xm8State.Translator.TagTypeDescFromDisplay(TagName);
            var value = TagValue;
            if (string.IsNullOrEmpty(name))
            {
                SendWarning(RS.EWD2__CANT_BE_EMPTY(RS.TAG));
                return false;
            }
            
            // The stored tag is always plain text, with no choices and an empty list of previous
            // entries.
            var tag = new Tag {TagStringValue= value,Name =name,Type = TagTypeEnum.Text,Choices=null,PreviousEntries=new String [0]};

            // The duplicate lookup is skipped when the tag equals the one the resource was opened
            // with, so saving an unchanged resource in Edit mode does not report it as a duplicate
            // of itself.
            if (!tag.Equals(_tag) && _model.SchedulableResources.Exist(name, value,0))
            {
                SendWarning(RS.DATA_TRANS_ALREADY_EXIST(value));
                return false;
            }
         
            if (!ValidateVacationDateTimes())
                return false;

            if (!EmailFormatting.ValidateEmail(EmployeeEmail))
            {
                SendWarning(Core.Data.Res.RS.INVALID_EMAIL_ADDRESS);
                return false;
            }

            TagDoc currTagDoc = new TagDoc();
            currTagDoc.CloneReferenceFrom(_itemDoc);
            currTagDoc.Tag = tag;
            byte[] buffer;
            // The update is sent only when PushEntry and Save both return true, and its callback
            // ignores the result, so OK goes on whatever the update returns.
            if (currTagDoc.PushEntry(value) && XactDoc.Save(currTagDoc, out buffer))
            {
                Xm8State.CoreTables.InstanceData.UpdateAsync(InstanceDataType.TagData, tag.Name, string.Empty,
                     buffer, 
                     (bool b) =>
                     {
                     });
            }

            SchedResDoc.TagInfo.Tag = tag;
            SchedResDoc.Email = EmployeeEmail;
            SchedResDoc.CrewSize = CrewSize;
            // A new resource with no ID gets the current local time in 100-nanosecond ticks; a
            // nonzero ID that is already set is kept.
            if (_model.ViewMode == Mode.Add && SchedResDoc.ID == 0L)
                SchedResDoc.ID = DateTime.Now.Ticks;
            return true;
        }

        /// <summary>
        /// Lets the capabilities child save first, then assigns its copy into the resource copy's
        /// capabilities only when IsDifferent reports a difference.
        /// </summary>
        private void SaveCapabilities()
        {
            _capabilitiesPresenter.Save();

            if (XactDoc.IsDifferent(_capabilitiesDocOriginal, _capabilitiesDoc))
            {
                _capabilitiesDocOriginal.Assign(_capabilitiesDoc);
            }

        }

        private void SaveVacations()
        {
            // Rebuilds the vacation list from the child's current rows, so rows removed in the
            // child are dropped.
            VacationsDoc vacationsDoc = new VacationsDoc();
            foreach (ResourceVacation vacation in _vacationsPresenter.VacationCollection)
            {
                // All-day vacations are widened to whole days: a vacation from the 3rd to the 5th
                // becomes the 3rd at 00:00 through the 5th at 23:59. This writes into the row
                // objects themselves.
                if (vacation.IsAllDay)
                {
                    DateTime start = vacation.VacationStartDate;
                    DateTime end = vacation.VacationEndDate;
                    vacation.VacationStartTime = new XWDateTime(start.Year, start.Month, start.Day, 00, 00, 00);
                    vacation.VacationEndTime = new XWDateTime(end.Year, end.Month, end.Day, 23, 59, 00);
                }
                vacationsDoc.Add(vacation.VacationDocument);
            }
            if (XactDoc.IsDifferent(_vacationsDocOriginal, vacationsDoc))
            {
                _vacationsDocOriginal.Assign(vacationsDoc);
            }
        }

        private void SaveScheduledTasks() 
        {
            // This step carries every earlier edit into the kept document, because the earlier
            // steps wrote only into the copy; in read-only mode nothing is assigned back.
            if (!ReadOnly)
            {
                if (XactDoc.IsDifferent(_schedulableResourceDocOriginal, SchedResDoc))
                {
                    _schedulableResourceDocOriginal.Assign(SchedResDoc);
                }
            }
        }

        private void OnCancelButtonClicked()
        {
            // Both the model's result and the dialog's result are set to false before the window
            // closes.
            _model.DialogResult = false;
            DialogResult = false;
            CloseWindow();
        }

        private void OnOkButtonClicked()
        {
            // If validation fails the window stays open, and capabilities, vacations and the kept
            // document are left as they were.
            if (SaveTagInfo())
            {
                SaveCapabilities();

                SaveVacations();

                SaveScheduledTasks();

                _model.DialogResult = true;
                DialogResult = true;
                CloseWindow();
            }
        }

        /// <summary>
        /// Compares each vacation's dates with every vacation, itself included; only date parts
        /// count. A vacation matches itself only through the last condition, which needs different
        /// LabelCounter values, so it never conflicts with itself. Ranges that share only a
        /// boundary day pass: 1–5 against 5–8 meets none of the conditions in either order. For 1–5
        /// against 1–3, the pair is caught when 1–3 is the vacation being validated: startT2 = 1
        /// &lt; 3 and endT2 = 5 &gt; 3.
        /// </summary>
        private bool ValidateVacationDateTimes()
        {
            foreach (ResourceVacation vacationToValidate in _vacationsPresenter.VacationCollection)
            {
                // An unset date keeps DateTime.MinValue after taking .Date, so the empty-field
                // checks below still detect it.
                DateTime startT1 = vacationToValidate.VacationStartDate.Date;
                DateTime endT1 = vacationToValidate.VacationEndDate.Date;

                //start date or end date is empty
                if(IsDateTimeMinValue(startT1,string.Format(CultureInfo.InvariantCulture, RC.GetStr("FIELD_CANT_BE_EMPTY"), RS.START_DATE)))
                    return false;
                if (IsDateTimeMinValue(endT1, string.Format(CultureInfo.InvariantCulture, RC.GetStr("FIELD_CANT_BE_EMPTY"), RS.END_DATE)))
                    return false;

                if (startT1 > endT1)
                {
                    // Starting and ending on the same day is allowed; only a start after the end
                    // is rejected.
                    SendWarning(string.Format(CultureInfo.InvariantCulture, RS.END_DATE_BEFORE_START_DATE, vacationToValidate.LabelCounter));
                    return false;
                }
                foreach (ResourceVacation vacationToCompare in _vacationsPresenter.VacationCollection)
                {
                    DateTime startT2 = vacationToCompare.VacationStartDate.Date;
                    DateTime endT2 = vacationToCompare.VacationEndDate.Date;

                    if (IsDateTimeMinValue(startT2, string.Format(CultureInfo.InvariantCulture, RC.GetStr("FIELD_CANT_BE_EMPTY"), RS.START_DATE)))
                        return false;
                    if (IsDateTimeMinValue(endT2, string.Format(CultureInfo.InvariantCulture, RC.GetStr("FIELD_CANT_BE_EMPTY"), RS.END_DATE)))
                        return false;

                    // check overlap
                    if (startT2 < startT1 && endT2 > startT1 ||
                        startT2 < endT1 && endT2 > endT1 ||
                        startT2 > startT1 && endT2 < endT1 ||
                        (startT2 == startT1 && endT2 == endT1 && vacationToCompare.LabelCounter != vacationToValidate.LabelCounter))
                    {
                        SendWarning(string.Format(CultureInfo.InvariantCulture, "\"{0}\" {1} \"{2}\"", vacationToCompare.LabelCounter, RS.VACATION_OVERLAP, vacationToValidate.LabelCounter));
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Shows the given warning and returns true only when the date equals DateTime.MinValue.
        /// </summary>
        private bool IsDateTimeMinValue(DateTime dateTime, [NotNull] string message)
        {
            if (DateTime.MinValue == dateTime)
            {
                SendWarning(message);
                return true;
            }
            return false;
        }

        #endregion
    }
}
