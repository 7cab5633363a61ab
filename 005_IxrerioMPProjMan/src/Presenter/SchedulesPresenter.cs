/*
 * Shows the list of schedules next to a Gantt chart detail view, and turns the list's add, edit
 * and delete buttons into lock-guarded asynchronous loads and saves of instance data.
 * Initialization fetches the schedule selection items and the schedulable resources in parallel,
 * and two flags hold back the first fill of the list until both callbacks have returned. Editing
 * takes a permanent "SCR"/"USE" lock, loads schedulable days, and passes a new edit presenter to
 * the view through ScheduleEditAction. When that window closes, the saved schedule is written back
 * into the cached items and list rows. Deleting strips each schedule's tasks from the shared
 * resource document, saves it, then deletes the schedule.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class SchedulesPresenter : Presenter<SchedulesManagerModel>, ICleanUpPresenter
    {
        /// <summary>
        /// Set on each edit request; LoadData reads it when no working days exist, to cancel a new
        /// schedule and release the lock, or to make an existing one read-only.
        /// </summary>
        private bool _addNewSchedule;
        /// <summary>
        /// Forced false for new schedules, and switched to true when the lock is refused and the
        /// user accepts a view-only window, or when no working days exist; UpdateSchedules skips
        /// unlocking when it is true.
        /// </summary>
        private bool _readOnly;
        /// <summary>
        /// Cached schedule selection items, replaced each time they are fetched again; they feed
        /// the list fill, the lookup in UpdateSchedule and the removals in DeleteTheSchedules.
        /// </summary>
        private ObservableCollection<InstanceDataSelectionItem> _items;
        /// <summary>
        /// Captured in the delete click and read later, inside the lock callback, once the lock is
        /// granted.
        /// </summary>
        private IEnumerable<SmartListRow> _rowsToDelete;
        private SmartListPresenter _smartListPresenter;
        private MilestoneWarningsPresenter _milestoneWarningsPresenter;
        private ScheduleEditPresenter _scheduleEditPresenter;

        /// <summary>
        /// Supplied by the view to show an edit window; when it is null the edit presenter is still
        /// built but not shown.
        /// </summary>
        public Action<ScheduleEditPresenter> ScheduleEditAction;
        public Action<MilestoneWarningsPresenter> ShowMilestoneWarnings;
        public Action CleanUpView;

        #region Private Members

        /// <summary>
        /// Indicates if the instance data libraries have been loaded. These libraries determine
        /// how schedules initially appear
        /// </summary>
        private bool schedulesLoaded;

        /// <summary>
        /// Indicates if the resources linked to schedules have been loaded
        /// </summary>
        private bool resourceDocsLoaded;

        private GanttChartDetailPresenter _ganttChartDetailPresenter;
        private SchedulesModel _schedulesModel;

        #endregion  Private Members

        #region Constructor

        /// <summary>
        /// SchedulesModel is built first so that its ScheduleSelected hook exists before list
        /// selections start driving the Gantt chart.
        /// </summary>
        public SchedulesPresenter([NotNull] SchedulesManagerModel model)
            : base(model)
        {
            SchedulesModel = new SchedulesModel(Xm8State);
            SchedulesModel.ScheduleSelected = ScheduleSelected;

            GanttChartDetailPresenter = CreateGanttChartDetailPresenter();
        }

        #endregion Constructor

        public override void Initialized()
        {
            // Both flags are reset so that a repeated call waits again for both loads before
            // refilling the list.
            schedulesLoaded = false;
            resourceDocsLoaded = false;

            // Start loading the instance data
            Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.Schedule, items =>
            {
                // Only stores the items here; whichever of the two load callbacks finishes last
                // does the fill through CheckIfFinishedLoading.
                _items = items;
                schedulesLoaded = true;
                CheckIfFinishedLoading();
            });

            // An empty document is assigned before RefreshData so that its callback always has an
            // object to call Load on.
            SchedulableResourceDocuments = new SchedulableResourcesDoc();

            // Passing true sends completion through CheckIfFinishedLoading rather than clearing
            // IsBusy directly.
            RefreshData(true);
        }

        /// <summary>
        /// Initialized is sufficient for loading data that will not change while the popup is being
        /// displayed, however if the user will be possibly making modifications, this can be called
        /// while the gannt chart is loading to refresh the data
        /// </summary>
        /// <param name="isFirstTimeLoading"></param>
        public void RefreshData(bool isFirstTimeLoading)
        {
            // Cleared in the callback: directly on a refresh, or on first load only once
            // CheckIfFinishedLoading sees both flags set.
            IsBusy = true;
            GanttChartDetailPresenter.RefreshData();

            Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableResources,
                (complete, bytes) =>
                {
                    // Missing bytes or a failed load are replaced by a new empty document, so
                    // later task removal and saving work on an empty document.
                    if (bytes == null || !SchedulableResourceDocuments.Load(bytes, true))
                        SchedulableResourceDocuments = new SchedulableResourcesDoc();

                    resourceDocsLoaded = true;

                    if (isFirstTimeLoading) //  this method could be called twice, upon open and upon refresh
                        CheckIfFinishedLoading(); // so only do this the first time
                    else
                        IsBusy = false; // Done when loading resource has finished
                });
        }

        /// <summary>
        /// Called from both load callbacks; the first fill passes true so that the first schedule
        /// is selected.
        /// </summary>
        private void CheckIfFinishedLoading()
        {
            if (!schedulesLoaded || !resourceDocsLoaded)
                return;

            FillSchedulesCache(true);

            IsBusy = false;
        }

        /// <summary>
        /// Reloads the chart only when a different schedule is picked or an update is pending; for
        /// example, after schedule "A" is edited while shown, the pending flag makes
        /// SetSchedule("A") run even though the name is unchanged.
        /// </summary>
        private void ScheduleSelected([NotNull] string scheduleName)
        {
            if (GanttChartNeedsUpdating || GanttChartDetailPresenter.CurrentScheduleName != scheduleName)
            {
                GanttChartDetailPresenter.SetSchedule(scheduleName);
                GanttChartNeedsUpdating = false;
            }
        }

        public SchedulableResourcesDoc SchedulableResourceDocuments { get; set; }

        [NotNull]
        public GanttChartDetailPresenter GanttChartDetailPresenter
        {
            get { return _ganttChartDetailPresenter; }
            private set { _ganttChartDetailPresenter = value; }
        }

        [NotNull]
        public SchedulesModel SchedulesModel
        {
            get { return _schedulesModel; }
            private set { _schedulesModel = value; }
        }

        /// <summary>
        /// Stored on the manager model; the setter raises the change notice on every assignment,
        /// even when the value is the same.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _model.IsBusy;
            }
            set
            {
                _model.IsBusy = value;
                OnChange("IsBusy");
            }
        }

        public Color BackgroundColor { get { return Colors.White; } }

        public IXm8State Xm8State
        {
            [NotNull]
            get { return _model.Xm8State; }
            [NotNull]
            set { _model.Xm8State = value; }
        }

        /// <summary>
        /// Set by UpdateSchedule and cleared by ScheduleSelected once the chart has been reloaded.
        /// </summary>
        public bool GanttChartNeedsUpdating { get; set; }

        private static Action<bool> generalInfoInputted;

        private static Action<bool> assignResourcesInputted;

        /// <summary>
        /// The ScheduleUpdated subscription feeds schedules saved from the chart back into the list
        /// through UpdateSchedule.
        /// </summary>
        [NotNull]
        private GanttChartDetailPresenter CreateGanttChartDetailPresenter()
        {
            var model = new GanttChartModel(Xm8State);
            var detailPresenter = new GanttChartDetailPresenter(model);
            detailPresenter.ScheduleUpdated += ScheduleUpdated;

            return detailPresenter;
        }

        private void ScheduleUpdated(ScheduleDoc scheduleDoc)
        {
            UpdateSchedule(scheduleDoc);
        }

        #region Smart List Presenter

        /// <summary>
        /// Each call builds a new list presenter and attaches handlers to it; CleanUp detaches only
        /// from the most recent one.
        /// </summary>
        [NotNull]
        public SmartListPresenter CreateSchedulesSmartListPresenter()
        {
            _smartListPresenter = new SmartListPresenter(SchedulesModel, false);
            SchedulesModel.Flags = SmartListModel.SLFlags.DisplayEditButton;
            _smartListPresenter.AddButtonClick += SchedulesAddButtonClick;
            _smartListPresenter.EditButtonClick += SchedulesEditButtonClick;
            _smartListPresenter.DeleteButtonClick += SchedulesDeleteButtonClick;
            return _smartListPresenter;
        }

        /// <summary>
        /// Tries for the lock even for read-only requests; when read-only is requested, a refused
        /// lock is ignored and the data loads anyway.
        /// </summary>
        private void CreateScheduleEditWindow(bool readOnly, [CanBeNull]string name, bool isNewSchedule)
        {
            _readOnly = readOnly;
            _addNewSchedule = isNewSchedule;

            // A new schedule cannot be opened read-only, so it always needs the lock.
            if (isNewSchedule)
                _readOnly = false;

            Xm8State.CoreTables.Locks.LockAsync("SCR", "USE", LockTypeEnum.Permanent, null,
                (lockObtained, strings) =>
                {
                    // For an existing schedule a refused lock offers a read-only view; answering
                    // no opens nothing, while for a new schedule the warning ends the request.
                    if (!_readOnly && !lockObtained)
                    {
                        if (isNewSchedule)
                        {
                            SendWarning(RS.SCHEDULE_RESOURCE_IN_USE_NO_VIEW);
                            return;
                        }

                        AskYesNoQuestion(RS.SCHEDULE_RESOURCE_IN_USE, result =>
                                    {
                                        if (result)
                                        {
                                            _readOnly = true;
                                            LoadData(name);
                                        }
                                    }
                                );
                        return;
                    }

                    LoadData(name);
                });
        }

        /// <summary>
        /// canBeScheduled turns false only for a new schedule when no working days are available;
        /// an existing schedule then opens read-only instead.
        /// </summary>
        private void LoadData([CanBeNull]string name)
        {
            bool canBeScheduled = true;
            var schedulableDays = new SchedulableDaysDoc();
            Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays, (b, bytes) =>
                {
                    // Missing or unloadable days become an empty document, which then goes through
                    // the working-day check.
                    if (bytes == null || !schedulableDays.Load(bytes, true))
                        schedulableDays = new SchedulableDaysDoc();

                    if (!ScheduleMisc.ValidateAvailableWorkingDays(schedulableDays))
                    {
                        SendWarning(RS.PROJ_MAN_NO_WORKING_DAYS);

                        if (_addNewSchedule)
                        {
                            canBeScheduled = false;
                            // The lock is released here because no edit window will open to finish
                            // the request.
                            Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", (unlocked) => { });
                        }
                        else
                            _readOnly = true;
                    }

                    if (canBeScheduled)
                    {
                        // name is null for a new schedule.
                        var model = new ScheduleEditModel(Xm8State, ScheduleMode.Schedule, _readOnly, name);
                        _scheduleEditPresenter = new ScheduleEditPresenter(model);
                        _scheduleEditPresenter.WindowClosedEvent += ScheduleEditWindowClosedEvent;
                        if (ScheduleEditAction != null)
                            ScheduleEditAction(_scheduleEditPresenter);
                    }
                });
        }

        /// <summary>
        /// Acts only when the dialog was accepted; CodeName holds the name the schedule was opened
        /// with, so a rename removes the old row before the new name is added or updated.
        /// </summary>
        protected void ScheduleEditWindowClosedEvent([NotNull]ScheduleEditModel model)
        {
            if (model.DialogResult)
            {
                GanttChartDetailPresenter.RefreshData();

                // if scheduleName has been changed, delete item with original name
                if (model.CodeName != model.ScheduleName)
                {
                    SmartListRow rowWithOldName = SchedulesModel.ListData.FirstOrDefault(x => ((SchedulesSmartListRow) x).Code == model.CodeName);
                    if (rowWithOldName != null)
                        SchedulesModel.ListData.Remove(rowWithOldName);
                }

                UpdateSchedule(model.ScheduleName, model.ScheduleDocument.GetDelimitedString());
            }
        }

        private void UpdateSchedule(ScheduleDoc schedule)
        {
            UpdateSchedule(schedule.Name, schedule.GetDelimitedString());
        }

        /// <summary>
        /// A name already in the cache is updated at once; a new or renamed schedule triggers a
        /// refetch, and its row is added only if the name now appears, with IsBusy cleared either
        /// way.
        /// </summary>
        private void UpdateSchedule(string name, string desc)
        {
            GanttChartNeedsUpdating = true;
            var item = _items.FirstOrDefault(x => x.Code == name);

            if (item == null)
            {
                IsBusy = true;
                Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.Schedule, items =>
                    {
                        _items = items;
                        item = _items.FirstOrDefault(x => x.Code == name);
                        if (item != null)
                        {
                            SchedulesModel.AddItemToRow(item);
                            UpdateItem(item, desc);
                        }
                        IsBusy = false;
                    }
                );
            }
            else
                UpdateItem(item, desc);
        }

        /// <summary>
        /// Stores the delimited description on the item, finds the row whose "Code" column text
        /// matches, refreshes it and makes it current, and then reloads the chart, which is forced
        /// by the pending-update flag.
        /// </summary>
        private void UpdateItem(InstanceDataSelectionItem item, string desc)
        {
            item.Desc = desc;
            SmartListRow row = SchedulesModel.ListData.FirstOrDefault(x => x.GetColVal("Code").ToString() == item.Code);
            SchedulesModel.UpdateScheduleData(row as SchedulesSmartListRow, item);
            SchedulesModel.CurrentItem = row;
            ScheduleSelected(item.Code);
        }

        /// <summary>
        /// Refills the list without selecting the first row, then reselects the given schedule by
        /// key; the unlock request is sent right away rather than from the fetch callback.
        /// </summary>
        private void UpdateSchedules(string scheduleName)
        {
            IsBusy = true;
            Xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.Schedule, items =>
                {
                    IsBusy = false;
                    _items = items;
                    FillSchedulesCache(false);
                    _smartListPresenter.SelectedKeys.Clear();
                    if (!string.IsNullOrEmpty(scheduleName))
                    {
                        _smartListPresenter.SelectedKeys.Add(new object[] { scheduleName });
                        _smartListPresenter.SetSelectKeys();
                    }
                });

            if (!_readOnly)
                Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", (b) => { });
        }

        /// <summary>
        /// Does nothing until the selection items have arrived.
        /// </summary>
        private void FillSchedulesCache(bool selectFirstSchedule)
        {
            if (_items != null)
            {
                SchedulesModel.FillSchedules(_items, selectFirstSchedule);
                SchedulesModel.SetAlternateRowColor = true;
            }
        }

        private void SchedulesAddButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            CreateScheduleEditWindow(false, null, true);
        }

        /// <summary>
        /// A row whose critical-path text contains the overdue-milestones marker opens the
        /// milestone warnings instead; the edit window follows once that window closes.
        /// </summary>
        private void SchedulesEditButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            var row = (e as SelectedRowEventArg).Rows.FirstOrDefault() as SchedulesSmartListRow;

            if (row.CriticalPath != null && row.CriticalPath.Contains(RS.OVERDUE_MILESTONES_EXISTS))
            {
                CreateMilestoneWarningsWindow(row);
                return;
            }

            CreateScheduleEditWindow(false, row.Code, false);
        }

        /// <summary>
        /// Loads schedule, schedulable days and schedulable resources one after another, each
        /// inside the previous callback; a failed schedule or days load ends the chain with nothing
        /// shown.
        /// </summary>
        private void CreateMilestoneWarningsWindow([NotNull]SchedulesSmartListRow row)
        {
            string scheduleName = row.Code;
            IInstanceData data = Xm8State.CoreTables.InstanceData;

            // Call for schedule first to load schedulableDays, schedulableResources and schedule
            data.GetAsync(InstanceDataType.Schedule, scheduleName, (completed, description, sBytes) =>
            {
                var schedule = new ScheduleDoc();

                if (!completed || sBytes == null || !schedule.Load(sBytes, true))
                    return;

                var schedulableDays = new SchedulableDaysDoc();

                data.GetAsync(InstanceDataType.SchedulableDays, (schedDaysCompleted, sdBytes) =>
                {
                    if (!schedDaysCompleted || sdBytes == null || !schedulableDays.Load(sdBytes, true))
                        return;

                    data.GetAsync(InstanceDataType.SchedulableResources, (schedResCompleted, srBytes) =>
                    {
                        var schedulableResources = new SchedulableResourcesDoc();
                        if (!schedResCompleted || srBytes == null || schedulableResources.Load(srBytes, true))
                        {
                            // The past-due milestones are worked out from the schedule against the
                            // working days.
                            SchedulePhasesDoc pastDueMilestones = ScheduleMisc.GetPastDueMilestones(schedule, schedulableDays);
                            var model = new MilestoneWarningsModel(pastDueMilestones, schedule, schedulableResources);
                            _milestoneWarningsPresenter = new MilestoneWarningsPresenter(model);
                            _milestoneWarningsPresenter.WindowClosedEvent += MilestoneWarningsClosed;
                            if (ShowMilestoneWarnings != null)
                                ShowMilestoneWarnings(_milestoneWarningsPresenter);
                        }
                    });
                });
            });
        }

        /// <summary>
        /// Saves the schedule as changed in the warnings window, then opens the edit window; if
        /// serialization fails, the edit window opens without saving, and after the upload it opens
        /// whatever the save result.
        /// </summary>
        protected void MilestoneWarningsClosed([NotNull]MilestoneWarningsModel model)
        {
            var data = Xm8State.CoreTables.InstanceData;
            ScheduleDoc schedule = model.ScheduleDoc;
            string desc = schedule.GetDelimitedString();

            byte[] scheduleBytes;
            if (!ScheduleDoc.Save(schedule, out scheduleBytes))
            {
                CreateScheduleEditWindow(false, schedule.Name, false);
                return;
            }

            data.AddOrUpdateAsync(true, InstanceDataType.Schedule, schedule.Name, desc, scheduleBytes,
                scheduleSaved =>
                {
                    CreateScheduleEditWindow(false, schedule.Name, false);
                });
        }

        /// <summary>
        /// An empty selection does nothing and takes no lock.
        /// </summary>
        private void SchedulesDeleteButtonClick([NotNull]object sender, [NotNull]EventArgs e)
        {
            _rowsToDelete = (e as SelectedRowEventArg).Rows;

            if (_rowsToDelete.Count() > 0)
                DeleteSchedules();
        }

        /// <summary>
        /// The unlock action goes to DeleteTheSchedules, which calls it once its loop ends; a
        /// refused lock only shows a warning.
        /// </summary>
        private void DeleteSchedules()
        {
            Xm8State.CoreTables.Locks.LockAsync("SCR", "USE", LockTypeEnum.Permanent, null,
                                                (lockObtained, list) =>
                                                {
                                                    if (lockObtained)
                                                    {
                                                        Action unlock = () => Xm8State.CoreTables.Locks.UnlockAsync("SCR", "USE", (b) => { });
                                                        DeleteTheSchedules(unlock);
                                                    }
                                                    else
                                                        SendWarning(RS.SCHEDULE_RESOURCE_IN_USE_NO_VIEW);
                                                });
        }

        /// <summary>
        /// For each row, removes its tasks from the shared resource document, maps the displayed
        /// code to a unit code, matches it case-insensitively in the cache, uploads the whole
        /// resource document, and then deletes the schedule.
        /// </summary>
        private void DeleteTheSchedules(Action onComplete)
        {
            byte[] schedulableResourceBytes;

            foreach (SchedulesSmartListRow row in _rowsToDelete)
            {
                // Removal happens in memory before the lookup, so each later save also carries the
                // tasks removed for earlier rows.
                AdjustSchedule.RemoveScheduleTasks(SchedulableResourceDocuments, row.Code);

                string scheduleCode = Xm8State.Translator.UnitCodeFromDisplay(row.Code);
                InstanceDataSelectionItem item = _items.Where(i => i.Code.Equals(scheduleCode, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                if (item != null)
                {
                    if (!XactDoc.Save(SchedulableResourceDocuments, out schedulableResourceBytes))
                    {
                        SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
                        // A save failure stops the loop, leaving later rows unprocessed; onComplete
                        // still runs so the lock is released.
                        break;
                    }

                    Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.SchedulableResources, string.Empty, string.Empty, schedulableResourceBytes,
                                    completed =>
                                    {
                                        Xm8State.CoreTables.InstanceData.DeleteAsync(InstanceDataType.Schedule, scheduleCode,
                                            success =>
                                            {
                                                if (!success)
                                                    return;

                                                // On a successful delete the cache entry is removed
                                                // and the list is refilled with the first schedule
                                                // selected; when none remain, the chart gets an
                                                // empty name.
                                                _items.Remove(item);

                                                if (_items.Count == 0)
                                                    ScheduleSelected(string.Empty);

                                                FillSchedulesCache(true);
                                            });
                                    });
                }
            }

            // Runs as soon as the loop has queued its requests, without waiting for their
            // callbacks.
            onComplete();
        }

        #endregion Smart List Presenter

        /// <summary>
        /// Detaches handlers only from the most recently created edit, warnings and list
        /// presenters, then lets the view clean up.
        /// </summary>
        public void CleanUp()
        {
            if (_milestoneWarningsPresenter != null)
                _milestoneWarningsPresenter.WindowClosedEvent -= MilestoneWarningsClosed;

            if (_scheduleEditPresenter != null)
                _scheduleEditPresenter.WindowClosedEvent -= ScheduleEditWindowClosedEvent;

            if (_smartListPresenter != null)
            {
                _smartListPresenter.AddButtonClick -= SchedulesAddButtonClick;
                _smartListPresenter.EditButtonClick -= SchedulesEditButtonClick;
                _smartListPresenter.DeleteButtonClick -= SchedulesDeleteButtonClick;
            }

            if (CleanUpView != null)
                CleanUpView();
        }
    }
}
