using System;
using Ixrerio.Data;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Wraps one schedule row so its percent complete can be edited; OriginalPercentComplete keeps
    /// the starting value for comparison or restore.
    /// </summary>
    public class PercentCompleteModel : IModel
    {
        private ScheduleListRow _row;
        private int _percentComplete;
        private int _originalPercentComplete;

        /// <summary>
        /// Gets or sets the schedule list row.
        /// </summary>
        /// <value>The schedule list row.</value>
        [NotNull]
        public ScheduleListRow ScheduleListRow
        {
            get { return _row; }
            private set { _row = value; }
        }

        /// <summary>
        /// Gets or sets the percent complete.
        /// </summary>
        /// <value>The percent complete.</value>
        public int PercentComplete
        {
            get
            {
                // A negative value reads as 0 and is stored as 0 here, but the task keeps whatever
                // was last set.
                if (_percentComplete < 0)
                {
                    _percentComplete = 0;
                }
                return _percentComplete;
            }
            set
            {
                _percentComplete = value;
                // Writes through to the task at once with no upper bound, so the row changes as
                // the value is edited.
                ScheduleListRow.ScheduleTask.PercentComplete = _percentComplete; 
            }
        }

        /// <summary>
        /// Gets or sets the original percent complete.
        /// </summary>
        /// <value>The original percent complete.</value>
        public int OriginalPercentComplete
        {
            get { return _originalPercentComplete; }
            set { _originalPercentComplete = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public Boolean IsReadOnly { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PercentCompleteModel"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="percentComplete">The percent complete.</param>
        public PercentCompleteModel([NotNull]ScheduleListRow row, int percentComplete)
        {
            // The row is assigned first because the PercentComplete setter dereferences it.
            ScheduleListRow = row;
            OriginalPercentComplete = percentComplete;
            PercentComplete = OriginalPercentComplete;
            IsReadOnly = row.IsReadOnly;
        }
    }
}
