using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.MP.Model;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ResourceListModel : ResourcesBaseModel
    {
        private ObservableCollection<ScheduleListResourceRow> _scheduleListCollection;
        private ScheduleTask _schedTask;
        private bool _showApplicable;
        private ScheduleListResourceRow _currentSelectedItem;
        private TagDoc _tagDocResult;
        private ScheduleListRow _selectedListRow;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceListModel"/> class.
        /// </summary>
        /// <param name="xm8State">State of the Ixrerio.</param>
        /// <param name="row">The ScheduleListRow.</param>
        /// <param name="showApplicable">if set to <c>true</c> [show applicable].</param>
        public ResourceListModel([NotNull]IXm8State xm8State, [NotNull]ScheduleListRow row, bool showApplicable)
        {
            // The task, documents and read-only flag are copied from the row once. Later changes
            // to the row's references are not picked up.
            Xm8State = xm8State;
            SchedTask = row.ScheduleTask;
            ScheduleDocument = row.ScheduleDoc;
            SchedulableResourceDocuments = row.SchedulableResourcesDoc;
            ScheduleDaysDoc = row.SchedulableDaysDoc;
            ShowApplicable = showApplicable;
            ReadOnly = row.IsReadOnly;
            // The row itself is kept as well, so the dialog can still reach it after editing.
            SelectedListRow = row;
        }

        /// <summary>
        /// Gets or sets the scheduled task.
        /// </summary>
        /// <value>The scheduled task.</value>
        [NotNull]
        public ScheduleTask SchedTask
        {
            // Plain fields with no change notification; a bound view sees new values only when it
            // reads them again.
            get { return _schedTask; }
            set { _schedTask = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show applicable].
        /// </summary>
        /// <value><c>true</c> if [show applicable]; otherwise, <c>false</c>.</value>
        [NotNull]
        public bool ShowApplicable
        {
            get { return _showApplicable; }
            set { _showApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the current selected item.
        /// </summary>
        /// <value>The current selected item.</value>
        [NotNull]
        public ScheduleListResourceRow CurrentSelectedItem
        {
            get { return _currentSelectedItem; }
            set { _currentSelectedItem = value; }
        }

        /// <summary>
        /// Gets or sets the tag doc result.
        /// </summary>
        /// <value>The tag doc result.</value>
        [NotNull]
        public TagDoc TagDocResult
        {
            get { return _tagDocResult; }
            set { _tagDocResult = value; }
        }

        /// <summary>
        /// Gets or sets the selected list row.
        /// </summary>
        /// <value>The selected list row.</value>
        [NotNull]
        public ScheduleListRow SelectedListRow
        {
            get { return _selectedListRow; }
            set { _selectedListRow = value; }
        }

        /// <summary>
        /// Gets or sets the schedule list collection.
        /// </summary>
        /// <value>The schedule list collection.</value>
        [NotNull]
        public ObservableCollection<ScheduleListResourceRow> ScheduleListResourceCollection
        {
            get
            {
                // Created empty on first read and filled by the caller, so bindings never get
                // null.
                if (_scheduleListCollection == null)
                {
                    _scheduleListCollection = new ObservableCollection<ScheduleListResourceRow>();
                }
                return _scheduleListCollection;
            }
            set { _scheduleListCollection = value; }
        }
    }
}
