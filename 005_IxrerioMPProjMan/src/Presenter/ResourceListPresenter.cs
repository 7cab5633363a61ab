using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.ProjMan.Presenter {

    //<summary>
    // ResourceListPresenter: Presenter for resources list
    //</summary>
    public class ResourceListPresenter : Presenter<ResourceListModel>
    {
        #region Variables
        [NotNull] public ICommand AddButtonCommand { get; set; }
        [NotNull] public ICommand EditButtonCommand { get; set; }
        [NotNull] public ICommand ShowQualifiedCommand { get; set; }
        [NotNull] public ICommand ShowAllCommand { get; set; }
        [NotNull] public ICommand IsQualifiedCommand { get; set; }
        /// <summary>
        /// Used as the non-working day count of the "none" row.
        /// </summary>
        private const string Zero = "0";
        private AddEditResourceModel _addEditResourceModel;
        private Mode _dialogMode;
        private bool _showAll,
                     _showQualified,
                     _addResourceAll,
                     _isReadOnly,
                     _onInit,
                    _addCheckBoxEnabled,
                    _addEnabled,
                    _editEnabled;
        #endregion

        #region Delegates
        public Action<AddEditResourcePresenter> AddEditResource;
        #endregion

        public enum ShowType { ShowAll = 0, ShowQualified }

        #region Constructor
        public ResourceListPresenter([NotNull] ResourceListModel model) :
            base(model)
        {
            //Register our commands
            AddButtonCommand = new RelayCommand(OnAddClicked);
            EditButtonCommand = new RelayCommand(OnEditClicked);
            ShowQualifiedCommand = new RelayCommand(OnShowQualifiedSelected);
            ShowAllCommand = new RelayCommand(OnShowAllSelected);
            IsQualifiedCommand = new RelayCommand<ScheduleListResourceRow>(OnRowQualifiedChecked);
        }
        #endregion

        #region Methods

        /// <summary>
        /// The order of steps matters here. The radio state must be set before LoadResources, which
        /// reads it. _onInit must be true so that an empty qualified list switches to "show all"
        /// only on first load.
        /// </summary>
        public override void  Initialized()
        {
            //Set Add resource check box here, don't set enable in Xaml, we don't want the need to register for the checking of this variable.
            //Set initial enable state of Check Box Add All resources
            IsAddResourceAllCheckBoxEnabled = _model.ShowApplicable;
            //Force initial show types for controls
            IsShowQualifiedRadioButtonChecked = true;
            //Load our resources collection
            _onInit = true;
            LoadResources();
            // This runs after LoadResources, so read-only mode overrides the Add button state that
            // LoadResources chose.
            FormContentEnableDisable(IsReadOnly);
            SetDefaultCurrentItem();
            _onInit = false;
        }

        #region Model Data Binding
        [NotNull]
        public Ixrerio.Interface.ITables.IXm8State Xm8State
        {
            get { return _model.Xm8State; }
            set { _model.Xm8State = value; }
        }

        [NotNull]
        public SchedulableDaysDoc SchedDaysDoc
        {
            get { return _model.ScheduleDaysDoc; }
        }

        [NotNull]
        public ScheduleDoc ScheduleDocument
        {
            get { return _model.ScheduleDocument; }
        }

        [NotNull]
        public SchedulableResourcesDoc SchedulableResourceDocuments
        {
            get { return _model.SchedulableResourceDocuments; }
        }

        [NotNull]
        public SchedulableResourceDoc SchedResourceDoc
        {
            get { return _addEditResourceModel.SchedResDoc; }
            set {_addEditResourceModel.SchedResDoc = value;}
        }

        [NotNull]
        public ScheduleTask SchedTask
        {
            get { return _model.SchedTask; }
        }

        [NotNull]
        public ScheduleListRow SelectedListRow
        {
            get { return _model.SelectedListRow; }
            set { _model.SelectedListRow = value; }
        }

        [NotNull]
        public ScheduleListResourceRow CurrentSelectedItem
        {
            get { return _model.CurrentSelectedItem; }
            set
            {
                _model.CurrentSelectedItem = value;
                OnChange("CurrentSelectedItem");
            }
        }

        [NotNull]
        public ObservableCollection<ScheduleListResourceRow> ScheduleListResourceCollection
        {
            get { return _model.ScheduleListResourceCollection; }
            set
            {
                _model.ScheduleListResourceCollection = value;
                OnChange("ScheduleListResourceCollection");
            }
        }

        [NotNull]
        public TagDoc TagDocResult
        {
            get { return _model.TagDocResult; }
            set { _model.TagDocResult = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get { return _model.ReadOnly; }
            set
            {
                _model.ReadOnly = value;
                OnChange("IsReadOnly");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show qualified radio button checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show qualified radio button checked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowQualifiedRadioButtonChecked
        {
            get { return _showQualified; }
            set
            {
                _showQualified = value;
                OnChange("IsShowQualifiedRadioButtonChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show all radio button checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show all radio button checked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowAllRadioButtonChecked
        {
            get { return _showAll; }
            set
            {
                _showAll = value;
                OnChange("IsShowAllRadioButtonChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [add resource all checkbox checked].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [add resource all checkbox checked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAddResourceAllCheckBoxChecked
        {
            get { return _addResourceAll; }
            set
            {
                _addResourceAll = value;
                OnChange("IsAddResourceAllCheckBoxChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add resource all check box enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is add resource all check box enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsAddResourceAllCheckBoxEnabled
        {
            get { return _addCheckBoxEnabled; }
            set
            {
                _addCheckBoxEnabled = value;
                OnChange("IsAddResourceAllCheckBoxEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add button enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is add button enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsAddButtonEnabled
        {
            get { return _addEnabled; }
            set
            {
                _addEnabled = value;
                OnChange("IsAddButtonEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edit button enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is edit button enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditButtonEnabled
        {
            get { return _editEnabled; }

            set
            {
                _editEnabled = value;
                OnChange("IsEditButtonEnabled");
            }
        }
        /// <summary>
        /// Selects the default current item of the scheduled resources collection.
        /// </summary>
        private void SetDefaultCurrentItem()
        {
            // Prefers the row whose name matches the selected schedule row's resource. Otherwise
            // it falls back to the "none" row, which InitializeScheduleListCollection always
            // inserts first.
            CurrentSelectedItem = ScheduleListResourceCollection.Where(item => item.ResourceName.Equals(SelectedListRow.Resources)).FirstOrDefault();
            if (CurrentSelectedItem == null) {
                CurrentSelectedItem = ScheduleListResourceCollection.Where(item => item.ResourceName.Equals(RS.GLOBAL_NONE)).FirstOrDefault();
            }
            // Throws if neither lookup matched. That can happen if this runs before the collection
            // is initialized or after the "none" row is removed.
            CurrentSelectedItem.QualifiedCommand = IsQualifiedCommand;
        }
        private void OnRowQualifiedChecked([NotNull] ScheduleListResourceRow row)
        {
            string name = row.ResourceName;
            if (IsReadOnly || name.Equals(RS.GLOBAL_NONE))
            {
                return;
            }
            // IsQualified already holds the new checkbox state when the command runs, so false
            // here means the user just unchecked it.
            if(!row.IsQualified)
            {  
                //Disqualify
                string question = string.Format(RC.GetStr("RESOURCE_SELECTED_DISQUALIFY_CONFIRM"), SchedTask.Name);
                AskYesNoQuestion(question, delegate(bool completed) {
                    if(completed) {
                        TagDoc tagDoc = GetSelectedTag(row);
                        if(ScheduleMisc.RemoveResourceCapability(SchedulableResourceDocuments, tagDoc, SchedTask.Type)) {
                            // The name is captured before LoadResources rebuilds the collection.
                            // The row object is replaced, so the selection can only be found again
                            // by name.
                            string nm = row.ResourceName;
                            row.IsQualified = false;
                            LoadResources();
                            ReloadGridSelection(nm);
                        }
                    }
                    else {
                        // Declining the question puts the checkbox back to its previous state. The
                        // disqualify was not applied, so the row stays qualified.
                        row.IsQualified = true;
                    }
                });
            }
            else
            {
                //Qualify
                string question = string.Format(RC.GetStr("RESOURCE_SELECTED_QUALIFY_CONFIRM"), SchedTask.Name);
                AskYesNoQuestion(question, delegate(bool completed) {
                    if(completed) {
                        TagDoc tagDoc = GetSelectedTag(row);
                        CapabilityDoc capabilityDoc = 
                            new CapabilityDoc();
                        capabilityDoc.Task = SchedTask.Type;
                        // The new capability is added with no adjustment and without multiple jobs
                        // per day, for the task's type only.
                        capabilityDoc.Adjustment = 0;
                        capabilityDoc.MultipleJobDay = false;
                        if(ScheduleMisc.AddResourceCapability(SchedulableResourceDocuments, tagDoc, capabilityDoc)) {
                            string nm = row.ResourceName;
                            row.IsQualified = true;
                            LoadResources();
                            ReloadGridSelection(nm);
                        }
                    }
                    else {
                        // Declining the qualify question unchecks the box again so the row matches
                        // the stored capability.
                        row.IsQualified = false;
                    }
                });
            }
        }

        /// <summary>
        /// Initializes the schedule list collection when fiddlling with the show all and qualified radio button list.
        /// </summary>
        private void InitializeScheduleListCollection()
        {
            ScheduleListResourceCollection.Clear();
            ScheduleListResourceRow row = 
                new ScheduleListResourceRow
                {
                    ResourceName = RS.GLOBAL_NONE,
                    IsQualified = true,
                    IsScheduled = false,
                    NonWorking = Zero,
                    OnVacation = false,
                    TagName = string.Empty,
                    TagType = string.Empty,
                    CheckBoxQualifiedIsEnabled = false //prevent editing unspecified from check box
                };
            row.QualifiedCommand = IsQualifiedCommand;
            ScheduleListResourceCollection.Add(row);
        }

        /// <summary>
        /// Form content enable disable.
        /// </summary>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        private void FormContentEnableDisable(bool readOnly)
        {
            IsAddResourceAllCheckBoxEnabled = !readOnly;
            IsAddButtonEnabled = !readOnly;
            IsEditButtonEnabled = !readOnly;
        }

        /// <summary>
        /// Called when on add resources click.
        /// </summary>
        private void OnAddClicked()
        {
            if (IsReadOnly)
            {
                SendWarning(RS.PROJMAN_NO_CHANGES_WHILE_READONLY);
                return;
            }
            _dialogMode = Mode.Add;

            _addEditResourceModel = new AddEditResourceModel(Xm8State,
                SchedulableResourceDocuments, null, SchedDaysDoc, false, _dialogMode);

            var presenter = new AddEditResourcePresenter(_addEditResourceModel);
            presenter.WindowClosedEvent += ResourcesWindowClosedEvent;
            if(AddEditResource != null) AddEditResource(presenter);
        }

        /// <summary>
        /// Called when on edit resource click.
        /// </summary>
        private void OnEditClicked()
        {
            if (IsReadOnly)
            {
                SendWarning(RS.PROJMAN_NO_CHANGES_WHILE_READONLY);
                return;
            }

            _dialogMode = Mode.Edit;
            _isReadOnly = false;

            // _isReadOnly was just set to false, so this branch always runs. It only matters again
            // when the lock callback sets it to true.
            if(!_isReadOnly) {
                // The lock is taken only to test whether another user holds the shared resources.
                // It is released at once if obtained.
                Xm8State.CoreTables.Locks.LockAsync("SCR",
                    "USE", Core.Interface.ITables.LockTypeEnum.Temporary, null, delegate(bool lockObtained, string[] list){
                    if(!lockObtained) {
                        // When the lock is held elsewhere, the dialog is offered read only after
                        // the user agrees. Closing a read-only dialog saves nothing, because
                        // ResourcesWindowClosedEvent checks ReadOnly.
                        _isReadOnly = true;
                        AskYesNoQuestion(RS.SCHEDULE_RESOURCE_IN_USE, CreateAddEditResourcesWindow);
                    }
                    else {
                        // If we got the lock unlock it
                        Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", delegate(bool b) {});
                        CreateAddEditResourcesWindow(true);
                    }
                });
            }
        }

        /// <summary>
        /// Called when on show qualified radio button selected.
        /// </summary>
        private void OnShowQualifiedSelected()
        {
            IsAddButtonEnabled = false;
            OnShowRadioButtonChecked(ShowType.ShowQualified);
        }

        /// <summary>
        /// Called when on show all radio button selected.
        /// </summary>
        private void OnShowAllSelected()
        {
            IsAddButtonEnabled = true;
            OnShowRadioButtonChecked(ShowType.ShowAll);
        }

        /// <summary>
        /// Called when add\edit resources window is closed.
        /// </summary>
        /// <param name="model">The model.</param>
        private void ResourcesWindowClosedEvent([NotNull] AddEditResourceModel model)
        {
            // A change is written back only when the dialog was confirmed and was not opened read
            // only.
            if (null != model && model.DialogResult && !model.ReadOnly)
            {
                OnResourcesWindowClosing();
            }
        }

        /// <summary>
        /// Add\Edits a resource
        /// </summary>
        private void OnResourcesWindowClosing()
        {
            // SchedResourceDoc reads from the model of the last opened dialog, so _dialogMode and
            // _addEditResourceModel must still belong to that dialog.
            if (Mode.Add == _dialogMode)
            {
                SchedulableResourceDocuments.Add(SchedResourceDoc);
            }
            else
            {
                SchedulableResourceDocuments.Update(SchedResourceDoc);
            }

            byte[] data;
            // The whole resources collection is serialized and stored as one blob. It is stored
            // only while holding the shared lock, and the lock is released whether or not the
            // store succeeds.
            if(XactDoc.Save(SchedulableResourceDocuments, out data))
            {
                Xm8State.CoreTables.Locks.LockAsync("SCR", "USE",
                    Core.Interface.ITables.LockTypeEnum.Temporary, null, delegate(bool lockObtained, string[] list){
                    // If the lock is not obtained, the in-memory Add or Update stays applied, but
                    // nothing is stored, the list is not reloaded and the user is warned.
                    if(lockObtained) {
                        Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, Core.Interface.ITables.InstanceDataType.SchedulableResources, string.Empty, string.Empty, data, delegate(bool success){
                            if(success) {
                                LoadResources();
                            }
                            else {
                                SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
                            }
                            Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", delegate(bool b) {});
                        });
                    }
                    else {
                        SendWarning(RS.SCHEDULE_RESOURCE_IN_USE_NO_VIEW);
                    }
                });
            }
        }

        /// <summary>
        /// Creates the edit resources window.
        /// </summary>
        /// <param name="userResponse">if set to <c>true</c> [user response].</param>
        private void CreateAddEditResourcesWindow(bool userResponse)
        {
            if (!userResponse)
            {
                //User selected cancel.
                return;
            }

            int type;
            // Rows with a non-numeric tag type, such as the "none" row whose TagType is empty,
            // open no dialog.
            if (int.TryParse(CurrentSelectedItem.TagType, out type))
            {
                SchedulableResourceDoc schedulableResourceDoc;

                var tagDesc = Xm8State.Translator.TagTypeDescFromDisplay(CurrentSelectedItem.TagName);
                if (SchedulableResourceDocuments.Get(tagDesc, CurrentSelectedItem.ResourceName,
                            type, out schedulableResourceDoc))
                {
                    _addEditResourceModel = new AddEditResourceModel(Xm8State,
                        SchedulableResourceDocuments, schedulableResourceDoc, SchedDaysDoc, _isReadOnly, _dialogMode);

                    var presenter = new AddEditResourcePresenter(_addEditResourceModel);
                    presenter.WindowClosedEvent += ResourcesWindowClosedEvent;
                    if (AddEditResource != null) AddEditResource(presenter);

                    // The document is kept on the list model so the edited resource stays known
                    // after the dialog is shown.
                    _model.SchedResDoc = schedulableResourceDoc;
                }
            }
        }

        /// <summary>
        /// Loads the resources for the task into the m_scheduleListResourceCollection.
        /// </summary>
        private void LoadResources()
        {
            if (null == SchedulableResourceDocuments)
            {
                return;
            }

            // Clear out the schedule collection before populating it.
            InitializeScheduleListCollection();
            // This selects a default before the real rows exist, so it normally lands on the
            // "none" row. It also keeps that row's command wired.
            SetDefaultCurrentItem();

            bool resourceFound = false;
            List<ResourceAbility> results = AdjustSchedule.GetTopRatedResources(SchedulableResourceDocuments, SchedTask.Type);

            if(IsShowAllRadioButtonChecked)
            {
                IsAddButtonEnabled = !IsReadOnly;
                var qualifiedResourceTags = new List<string>();

                //Remember the qualified names so we don't add them again when we add all resources.
                foreach (ResourceAbility resourceAbility in results)
                {
                    // Top-rated resources come first, so in "show all" the qualified ones are
                    // listed ahead of the rest, and each tag is listed once.
                    qualifiedResourceTags.Add(resourceAbility.Resource.TagInfo.Tag.ToString());
                }

                foreach (SchedulableResourceDoc resource in SchedulableResourceDocuments) {
                    if (!qualifiedResourceTags.Contains(resource.TagInfo.Tag.ToString())) {
                        qualifiedResourceTags.Add(resource.TagInfo.Tag.ToString());
                    }
                }

                foreach (string tag in qualifiedResourceTags) {
                    SchedulableResourceDoc resource = null;
                    if (SchedulableResourceDocuments.Get(tag, out resource)) {
                        AddResourceToCollection(resource);
                    }
                }
            }
            else
            {
                // In qualified mode only top-rated resources that are free are shown.
                // Over-scheduled and on-vacation resources are skipped, so resourceFound means at
                // least one usable resource.
                IsAddButtonEnabled = false;
                foreach(ResourceAbility resourceAbility in results)
                {
                    SchedulableResourceDoc resource = resourceAbility.Resource;

                    // Skip over-scheduled resources
                    if (AdjustSchedule.IsOverScheduled(ScheduleDocument, resource,
                            SchedTask, SchedDaysDoc, SchedulableResourceDocuments))
                        continue;

                    // Skip vacation conflicts
                    if (AdjustSchedule.IsOnVacation(SchedTask, resource, SchedDaysDoc))
                        continue;

                    // checkQual is false because every resource from GetTopRatedResources is
                    // treated as qualified for this task.
                    AddResourceToCollection(resource, false);
                    resourceFound = true;
                }
            }

            // In "show all" mode resourceFound stays false. The switch below depends only on
            // _onInit, so it fires at most once, during Initialized.
            if (!resourceFound)
            {
                //No qualified resources
                if(_onInit)
                {
                    IsShowAllRadioButtonChecked = true;
                    // _onInit is cleared before OnShowAllSelected so that OnShowRadioButtonChecked
                    // really reloads in "show all" mode. This recursion is not repeated, because
                    // _onInit is now false.
                    _onInit = false;
                    OnShowAllSelected();
                }
            }
        }

        private void ReloadGridSelection([NotNull] string name)
        {
            foreach(ScheduleListResourceRow row in ScheduleListResourceCollection)
            {
                if(row.ResourceName == name)
                {
                    CurrentSelectedItem = row;
                    break;
                }
            }
        }

        /// <summary>
        /// Adds the resource to collection.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="checkQual">if set to <c>true</c> [check qual].</param>
        /// <param name="checkTimeOff">Flag that indicates if time off should be checked.</param>
        /// <param name="checkOverSchedule">Flag that indicates if over scheduling should be checked.</param>
        private void AddResourceToCollection([NotNull] SchedulableResourceDoc resource, bool checkQual = true,
            bool checkTimeOff = true, bool checkOverSchedule = true)
        {
            string name = resource.TagInfo.Tag.TagStringValue;
            // The "D" format gives the enum's plain integer, for example 3 becomes "3".
            // CreateAddEditResourcesWindow and GetSelectedTag parse this back with int.TryParse.
            string type = ((int)resource.TagInfo.Tag.Type).ToString("D");
            string tagName = resource.TagInfo.Tag.Name;

            // When checkQual is false, the resource counts as qualified without looking up its
            // capability.
            bool qualified = !checkQual || IsResourceQualified(resource);
            bool vacationConflict = false;
            // When time off is not checked, the row shows 0 non-working days and no vacation
            // conflict.
            int daysOff = (checkTimeOff ? DaysOff(resource, out vacationConflict) : 0);
            bool isOverSchedule = (checkOverSchedule ? IsOverSchedule(resource) : false);

            ScheduleListResourceRow row =
                new ScheduleListResourceRow
                {
                    ResourceName = name,
                    IsQualified = qualified,
                    IsScheduled = isOverSchedule,
                    NonWorking = daysOff.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    OnVacation = vacationConflict,
                    TagName = tagName,
                    TagType = type,
                    CheckBoxQualifiedIsEnabled = !IsReadOnly
                };
            row.QualifiedCommand = IsQualifiedCommand;
            ScheduleListResourceCollection.Add(row);
        }

        /// <summary>
        /// Returns number of adjusted days for a Resource's time off, in sched days including negative hours entered.
        /// </summary>
        /// <param name="resource">Schedulable Resource doc.</param>
        /// <param name="hasVacationConflict">if set to <c>true</c> [has vacation conflict].</param>
        /// <returns>The number of non working days.</returns>
        private int DaysOff([NotNull] SchedulableResourceDoc resource, out bool hasVacationConflict)
        {
            return AdjustSchedule.ResourceDaysOff(ScheduleDocument, SchedTask, resource, SchedDaysDoc, out hasVacationConflict);
        }

        /// <summary>
        /// Determines if a resource is currently over scheduled for this current task.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns>True if over scheduled, false otherwise.</returns>
        private bool IsOverSchedule([NotNull] SchedulableResourceDoc resource)
        {
            return AdjustSchedule.IsOverScheduled(ScheduleDocument, resource, SchedTask, SchedDaysDoc, SchedulableResourceDocuments);
        }

        /// <summary>
        /// Determines if the resource is qualified to work on this type of task
        /// </summary>
        /// <param name="resource">Resource to check</param>
        /// <returns>True IFF the resource can perform the task of the same type as SchedTask.</returns>
        private bool IsResourceQualified([NotNull] SchedulableResourceDoc resource)
        {
            return (null != AdjustSchedule.GetResourceCapability(resource, SchedTask.Type));
        }

        #endregion

        public void OnShowRadioButtonChecked(ShowType type)
        {
            // The Add button is enabled only for "show all". LoadResources sets it again from the
            // read-only state.
            IsAddButtonEnabled = false;

            if (ShowType.ShowAll == type)
            {
                IsAddButtonEnabled = true;
            }

            // During Initialized the load is done by Initialized itself, so this avoids a second
            // rebuild.
            if (!_onInit)
            {
                LoadResources();
                SetDefaultCurrentItem();
            }
        }       
        
        [NotNull]
        public static TagDoc GetSelectedTag([NotNull] ScheduleListResourceRow row)
        {
            // A null row gives null despite the NotNull mark on the return.
            if(row == null)
            {
                return null;
            }

            TagDoc tag = new TagDoc();
            string rowName = row.ResourceName;
            // The "none" row yields an empty TagDoc with no Tag set.
            if (!rowName.Equals(RS.GLOBAL_NONE))
            {
                int tagType;
                if (!Int32.TryParse(row.TagType, out tagType))
                {
                    // A TagType that cannot be parsed falls back to tag type 0.
                    tagType = 0;
                }

                Core.Data.Tag t = new Core.Data.Tag{ Name = row.TagName, Type = (Core.Data.TagTypeEnum)tagType };
                t.SetValue(rowName);
                tag.Tag = t;
            }
            return tag;
        }
        #endregion
    }
}
