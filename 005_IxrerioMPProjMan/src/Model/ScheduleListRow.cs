using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Model
{
    #region ScheduleListRow 
    /// <summary>
    /// Class encapsulating a schedule's display row in a UI control bound to an observable
    /// collection of such classes. In addition, it includes convenience methods for actually 
    /// viewing/editing a schedule task.
    /// </summary>
    public class ScheduleListRow : INotifyPropertyChanged, IEquatable<ScheduleListRow>
    {
        #region member variables
       
        private ScheduleTask _task;
        private ScheduleDoc _scheduleDoc;
        private SchedulableDaysDoc _schedulableDaysDoc;
        private SchedulableResourcesDoc _schedulableResourcesDoc;
        private ScheduleMode _mode;
        private ObservableCollection<string> _taskNames;
        private Brush _resourceTextColor;
        private string _filterResource;
        private string _phaseName;
        private bool _isReadOnly;
        private string _resources;
        private string _delay;
        private FontWeight _startColumnFontWeight;
        private FontWeight _finishColumnFontWeight;

        #endregion member variables

        #region constructor

        /// <summary>
        /// Constructor takes all that is required to create a schedule list row.
        /// </summary>
        /// <param name="phaseName">the name of the schedule to which the task current belongs,null not allowed</param>
        /// <param name="task">the current task to which the row pertains, null not allowed</param>
        /// <param name="scheduleDoc">the schedule doc that is the parent of the current task</param>
        /// <param name="schedulableDaysDoc">the schedule doc that should specify number of days per 
        /// week for the current schedule</param>
        /// <param name="schedulableResourcesDoc">the schedule resources doc that should specify 
        /// resources for the current schedule</param>
        /// <param name="mode">the current mode which should specify whether it's a baseline or schedule 
        /// and which start/finish dates the task should start at</param>
        public ScheduleListRow([NotNull] string phaseName, [NotNull] ScheduleTask task, [NotNull] ScheduleDoc scheduleDoc,
                               [NotNull] SchedulableDaysDoc schedulableDaysDoc, [NotNull] SchedulableResourcesDoc schedulableResourcesDoc,
                               ScheduleMode mode)
        {
            // PhaseName and FilterResource go through their setters and raise PropertyChanged,
            // which is harmless before anyone subscribes.
            PhaseName = phaseName;
            ScheduleTask = task;
            ScheduleDoc = scheduleDoc;
            SchedulableDaysDoc = schedulableDaysDoc;
            SchedulableResourcesDoc = schedulableResourcesDoc;
            _mode = mode;
            // GLOBAL_NONE means "no filter", so a new row is visible until a filter is applied.
            FilterResource = RS.GLOBAL_NONE;

            // Must run after SchedulableResourcesDoc and ScheduleTask are set, because it reads
            // both.
            Initilize();
        }

        #endregion constructor

        #region private methods

        /// <summary>
        /// Private method just to initialize some extra properties.
        /// </summary>
        private void Initilize()
        {
            // Resources is a snapshot taken at construction; later changes to the task's resource
            // tag are not reflected until Resources is set again.
            Resources = (ScheduleTask.GetResourceTag(SchedulableResourcesDoc)).Tag.TagStringValue ?? String.Empty;

            // Delay
            Delay = ScheduleMisc.TimeSpanToString(ScheduleTask.Delay);
        }

        #endregion private methods

        #region public events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion public events

        #region public properties

        /// <summary>
        /// Returns the phase name for this schedule task.
        /// </summary>
        public string PhaseName { [NotNull] get { return _phaseName; } [NotNull] set { _phaseName = value;OnChange("PhaseName");} }

        /// <summary>
        /// Returns or sets the name of the current task.
        /// </summary>
        [NotNull]
        public string TaskName { get { return ScheduleTask.Name; } [NotNull] set { ScheduleTask.Name = value; OnChange("TaskName"); } }

        /// <summary>
        /// Returns the collection of all tasks, required for creating/modifying predecessors.
        /// </summary>
        public ObservableCollection<string> TaskNames { [NotNull] get { return _taskNames ?? (_taskNames = new ObservableCollection<string>()); } [NotNull] set { _taskNames = value; OnChange("TaskNames"); } }

        /// <summary>
        /// Returns or sets the resources for the schedule task currently specified for
        /// this row.
        /// </summary>
        [NotNull]
        public string Resources { get { return _resources; } [NotNull] set { _resources = value; OnChange("Resources"); } }

        /// <summary>
        /// Returns or sets the 'delay' for the task currently specified for this row.
        /// </summary>
        [NotNull]
        public string Delay { get { return _delay; } [NotNull] set { _delay = value; OnChange("Delay"); } }

        /// <summary>
        /// Property required by the UI for purposes of determining whether a row should be visible/hidden
        /// according to the current filter setting.
        /// </summary>
        public bool IsVisible
        {
            // Recomputed on every read and never announced through PropertyChanged; a view
            // filtering on it must refresh after FilterResource changes.
            get
            {
                var isVisible = false;

                // Three filter states: GLOBAL_NONE shows every row, GLOBAL_EMPTY shows only tasks
                // with no resource value, any other text shows tasks whose resource value's string
                // equals it exactly.
                if (FilterResource == RS.GLOBAL_NONE)
                {
                    isVisible = true;
                }
                else if (FilterResource == RS.GLOBAL_EMPTY)
                {
                    // The resource tag is looked up again on each read rather than using the
                    // cached Resources string.
                    isVisible = (ScheduleTask.GetResourceTag(SchedulableResourcesDoc)).Tag.GetValue() == null;
                }
                else if ((ScheduleTask.GetResourceTag(SchedulableResourcesDoc)).Tag.GetValue() != null &&
                         FilterResource == (ScheduleTask.GetResourceTag(SchedulableResourcesDoc)).Tag.GetValue().ToString())
                {
                    // Example: with FilterResource "Crew A", a task whose tag value prints as
                    // "Crew A" is shown and one with no value is hidden.
                    isVisible = true;
                }
                return isVisible;
            }
        }

        /// <summary>
        /// Changing the filter notifies "FilterResource" only, not "IsVisible".
        /// </summary>
        [NotNull]
        public string FilterResource { get { return _filterResource; } [NotNull] set { _filterResource = value; OnChange("FilterResource"); } }

        public bool IsReadOnly { get { return _isReadOnly; } set { _isReadOnly = value; OnChange("IsReadOnly"); } }

        /// <summary>
        /// Gets or sets the schedule task.
        /// </summary>
        [NotNull]
        public ScheduleTask ScheduleTask { get { return _task; } [NotNull] set { _task = value; } }

        /// <summary>
        /// Gets or sets the schedule days that apply to the current schedule.
        /// </summary>
        [NotNull]
        public SchedulableDaysDoc SchedulableDaysDoc { get { return _schedulableDaysDoc; } [NotNull] set { _schedulableDaysDoc = value; } }

        /// <summary>
        /// Gets or sets the schedule doc.
        /// </summary>
        [NotNull]
        public ScheduleDoc ScheduleDoc { get { return _scheduleDoc; } [NotNull] set { _scheduleDoc = value; } }

        /// <summary>
        /// Gets or sets the schedule resources doc.
        /// </summary>
        [NotNull]
        public SchedulableResourcesDoc SchedulableResourcesDoc { get { return _schedulableResourcesDoc; } [NotNull] set { _schedulableResourcesDoc = value; } }

        /// <summary>
        /// Gets or sets the start column font weight.
        /// </summary>
        /// <value>The start column font weight.</value>
        public FontWeight StartColumnFontWeight { get { return _startColumnFontWeight; } set { _startColumnFontWeight = value; OnChange("StartColumnFontWeight"); } }

        /// <summary>
        /// Gets or sets the finish column font weight.
        /// </summary>
        /// <value>The finish column font weight.</value>
        public FontWeight FinishColumnFontWeight { get { return _finishColumnFontWeight; } set { _finishColumnFontWeight = value; OnChange("FinishColumnFontWeight"); } }

        /// <summary>
        /// Gets or sets the color of the resource text.
        /// </summary>
        /// <value>The color of the resource text.</value>
        [NotNull]
        public Brush ResourceTextColor { get { return _resourceTextColor; } [NotNull] set { _resourceTextColor = value; OnChange("ResourceTextColor"); } }

        #endregion public properties

        #region public methods

        public void OnChange([NotNull] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Method to test for equality between this object and another object.
        /// </summary>
        /// <param name="obj">the object to test</param>
        /// <returns>false if the object is null, if it is not of the same type, or if the rows are not equal
        /// as per the method <c>ScheduleListRow.Equals(ScheduleListRow other)</c>, otherwise true</returns>
        [NotNull]
        public override bool Equals([CanBeNull]object obj)
        {
            // Exact type match, not "is", so a subclass instance is never equal to a plain
            // ScheduleListRow.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ScheduleListRow)) return false;
            return Equals((ScheduleListRow)obj);
        }

        /// <summary>
        /// Method to test for equality between this row and the specified row.  It is necessary to
        /// declare that this object implements <c>System.IEquatable</c> in order for it to actually
        /// be available as a collection in the <c>Model</c>. 
        /// </summary>
        /// <param name="other">the other row specified</param>
        /// <returns>true if the rows are the same instance or have the same string representation;
        /// otherwise false if their ScheduleTask's are not the same, if their SchedulableResourcesDocs
        /// are not the same, their mode is not the same, their FilterResource is not
        /// the same or their phase name is not the same, otherwise true</returns>
        [NotNull]
        public bool Equals([CanBeNull]ScheduleListRow other)
        {
            // Two rows count as equal if their ToString texts match or if task, resources
            // document, mode, filter and phase are all equal.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The text comparison can make rows with different documents or modes equal, while
            // GetHashCode hashes those fields; equal rows may then hash differently, which matters
            // for dictionaries and hash sets.
            if (ToString() == other.ToString())
            {
                return true;
            }
            return Equals(other.ScheduleTask, ScheduleTask) && Equals(other.SchedulableResourcesDoc, SchedulableResourcesDoc) && Equals(other._mode, _mode) && Equals(other._filterResource, _filterResource) && Equals(other.PhaseName, PhaseName);
        }

        /// <summary>
        /// Mixes the same five fields Equals compares by fields, using the multiply-by-397-and-xor
        /// pattern; 397 is odd so each step spreads the earlier bits.
        /// </summary>
        public override int GetHashCode()
        {
            var result = (ScheduleTask != null ? ScheduleTask.GetHashCode() : 0);
            result = (result * 397) ^ (SchedulableResourcesDoc != null ? SchedulableResourcesDoc.GetHashCode() : 0);
            // The mode field is used directly because it has no public property on this row.
            result = (result * 397) ^ _mode.GetHashCode();
            result = (result * 397) ^ (_filterResource != null ? _filterResource.GetHashCode() : 0);
            result = (result * 397) ^ (PhaseName != null ? PhaseName.GetHashCode() : 0);
            return result;
        }

        /// <summary>
        /// Also used by Equals, so any field added here changes which rows compare equal.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Calls IsVisible, so building the text performs a resource-tag lookup each time.
            return "ScheduleListRow: [TaskId = " + ScheduleTask.ID + 
                ", PhaseName = " + PhaseName + ", TaskName = " + TaskName +
                ", Predecessors = " + ScheduleTask.Predecessors +
                ", , Resources = " + Resources + 
                ", Percent Complete = " + ScheduleTask.PercentComplete + ", Delay = " + Delay + ", Start = " +
                (string)ScheduleTask.StartDate + ", Finish = " +
                (string)ScheduleTask.FinishDate + ", IsVisible = " + IsVisible + ", FilterResource = " + FilterResource;
        }

        /// <summary>
        /// Method to return the validation error message given the name of the column
        /// in which the validation failed.
        /// </summary>
        /// <param name="columnName">the name of the column</param>
        /// <returns>the validation error message for the specified column</returns>
        [NotNull]
        public string GetValidationMessageByColumnName([NotNull] string columnName)
        {
            // Every message starts with the generic failure text; only "Predecessors" appends a
            // specific reason, and other columns get the generic text alone.
            var validationMsg = RS.PROJMAN_UI_VALIDATION_FAILED;

            switch (columnName)
            {
                case "Predecessors":
                    validationMsg += " " + RS.PROJMAN_UI_INVALID_PREDECESSORS;
                    break;
            }
            return validationMsg;
        }

        #endregion public methods
    }

    #endregion ScheduleListRow
}
