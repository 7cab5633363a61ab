using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// The model for the <c>ScheduleTaskEditorController</c>.
    /// </summary>
    public class ScheduleTaskEditorModel : ResourcesBaseModel
    {
        /// <summary>
        /// The editor works on a copy: CurrentScheduleListRow wraps cloned documents and
        /// OriginalScheduleListRow keeps the grid's row so SaveChanges can copy back.
        /// </summary>
        private ScheduleListRow _currentScheduleListRow;
        private ScheduleListRow _originalScheduleListRow;
        private bool _isAddResourceAllCheckBoxChecked;
        private Core.Data.TagDoc _selectedTagDoc;
        /// <summary>
        /// Constructor for creating a model for the particular controller class.
        /// </summary>
        /// <param name="xm8State">the <c>Xm8State</c> governing MemberPlus at this moment</param>
        /// <param name="currentListRow">the schedule list row that represents the task variables to be edited</param>
        /// <param name="mode">the current mode</param>
        /// <param name="isReadOnly">flag indicating whether the document is read only or in edit mode
        /// </param>
        /// <param name="isLaunchedFromGantt">flag indicating whether this editor was launched
        /// from the gantt chart or from some other component</param>
        public ScheduleTaskEditorModel([NotNull] IXm8State xm8State,
                                       [NotNull] ScheduleListRow currentListRow, ScheduleMode mode,
                                       bool isReadOnly, bool isLaunchedFromGantt = false)
        {
            // The days document is shared with the original row, not copied, so any edit to it
            // takes effect without SaveChanges.
            Xm8State = xm8State;
            OriginalScheduleListRow = currentListRow;
            ScheduleDaysDoc = currentListRow.SchedulableDaysDoc;
            ModeSchedule = mode;
            ReadOnly = isReadOnly;
            IsLaunchedGanttChart = isLaunchedFromGantt;

            // create temporary working objects
            var schedulableResourcesDocTemp = new SchedulableResourcesDoc();
            // Assign copies the original documents into fresh instances, so editing in the dialog
            // leaves the grid's data unchanged until SaveChanges.
            schedulableResourcesDocTemp.Assign(currentListRow.SchedulableResourcesDoc);
            var scheduleDoc = new ScheduleDoc();
            scheduleDoc.Assign(currentListRow.ScheduleDoc);
            ScheduleTask scheduleTask;
            // The task is found again by ID inside the copied schedule so the edited task belongs
            // to the copy. If the ID is missing, scheduleTask's value comes from GetTaskByID's out
            // result, which is not checked here.
            scheduleDoc.GetTaskByID(currentListRow.ScheduleTask.ID, out scheduleTask);

            // The copy is always built in Schedule mode whatever mode was passed; the passed mode
            // is kept only in ModeSchedule.
            CurrentScheduleListRow = new ScheduleListRow(currentListRow.PhaseName, scheduleTask, scheduleDoc, ScheduleDaysDoc, schedulableResourcesDocTemp, ScheduleMode.Schedule);
            // The task-name list is the same collection instance as the original row's, so it is
            // shared rather than copied.
            CurrentScheduleListRow.TaskNames = OriginalScheduleListRow.TaskNames;
        }

        /// <summary>
        /// Method to copy the working document objects back into the original ones.
        /// </summary>
        public void SaveChanges()
        {
            // Copies the schedule and the resources back into the original documents in place, so
            // every row holding those instances sees the result. Changed is cleared only after
            // both copies.
            OriginalScheduleListRow.ScheduleDoc.Assign(CurrentScheduleListRow.ScheduleDoc);
            OriginalScheduleListRow.SchedulableResourcesDoc.Assign(CurrentScheduleListRow.SchedulableResourcesDoc);
            Changed = false;
        }

        /// <summary>
        /// Property to return the current <c>ScheduleListRow</c> object.
        /// </summary>
        [NotNull]
        public ScheduleListRow CurrentScheduleListRow
        {
            get { return _currentScheduleListRow; }
            set { _currentScheduleListRow = value; }
        }

        /// <summary>
        /// Property to return the original <c>ScheduleListRow</c> object.
        /// </summary>
        [NotNull]
        public ScheduleListRow OriginalScheduleListRow
        {
            get { return _originalScheduleListRow; }
            set { _originalScheduleListRow = value; }
        }

        /// <summary>
        /// Property indicating whether the "All" check-box for adding resources is checked
        /// </summary>
        public bool IsAddResourceAllCheckBoxChecked
        {
            [NotNull] get { return _isAddResourceAllCheckBoxChecked; }
            [NotNull] set { _isAddResourceAllCheckBoxChecked = value; }
        }

        /// <summary>
        /// Property encapsulating the selected tag document
        /// </summary>
        public Core.Data.TagDoc SelectedTagDoc
        {
            [NotNull] get { return _selectedTagDoc; }
            [NotNull] set { _selectedTagDoc = value; }
        }

        /// <summary>
        /// Property indicating whether e-mail is enabled
        /// </summary>
        public bool IsEmailEnabled { get; set; }
        /// <summary>
        /// Property indicating whether the "All" check-box is checked
        /// </summary>
        public bool IncludeAllIsChecked { get; set; }
        /// <summary>
        /// Property indicating whether the editor was launched from the gantt chart
        /// </summary>
        public bool IsLaunchedGanttChart { get; set; }
        /// <summary>
        /// Property encapsulating the ScheduleMode for read/write access
        /// </summary>
        public ScheduleMode ModeSchedule { get; set; }
        /// <summary>
        /// Gets or sets the index of the schedule task selected tab.
        /// </summary>
        /// <value>The index of the schedule task selected tab.</value>
        public int ScheduleTaskTabIndex { get; set; }

        /// <summary>
        /// Property encapsulating the current Schedule doc object
        /// </summary>
        public ScheduleDoc ScheduleDoc
        {
            // These accessors follow the working copy, not the original row.
            [CanBeNull]
            get
            {
                return CurrentScheduleListRow.ScheduleDoc;
            }
        }

        /// <summary>
        /// Property encapsulating the current Schedule resources object
        /// </summary>
        public SchedulableResourcesDoc ScheduleResourcesDocs
        {
            [CanBeNull]
            get
            {
                return CurrentScheduleListRow.SchedulableResourcesDoc;
            }
        }

        /// <summary>
        /// Property encapsulating the current Schedule Task object
        /// </summary>
        public ScheduleTask ScheduleTask
        {
            [CanBeNull]
            get
            {
                return CurrentScheduleListRow.ScheduleTask;
            }
        }

        /// <summary>
        /// Property encapsulating the current list of Resources
        /// </summary>
        public string Resources { [NotNull] get { return CurrentScheduleListRow.Resources; } [NotNull] set { CurrentScheduleListRow.Resources = value; } }
        /// <summary>
        /// Property encapsulating the current list of Task names
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> TaskNames { [CanBeNull] get { return CurrentScheduleListRow.TaskNames; } [CanBeNull] set { CurrentScheduleListRow.TaskNames = value; } }
        /// <summary>
        /// Property encapsulating the current start date of Schedule
        /// </summary>
        public System.DateTime ScheduleStartDate { [NotNull] get { return CurrentScheduleListRow.ScheduleDoc.StartDate.Date; } }

        /// <summary>
        /// Property indicating whether the task was changed.
        /// </summary>
        public bool Changed { get; set; }
    }
}
