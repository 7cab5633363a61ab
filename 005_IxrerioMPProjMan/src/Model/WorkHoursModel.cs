/*
 * Exposes a schedule task's work hours and its start and finish dates for editing, together with
 * the owning schedule and some form state. The hour and date properties read and write the
 * ScheduleTask directly, so Task has to be set before they are used. The other members only store
 * values, and none of them raise change notifications.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class WorkHoursModel : IModel
    {
        private string _totalHoursText;
        private ScheduleTask _task;
        private ScheduleDoc _scheduleDoc;

        public WorkHoursModel(ScheduleDoc schedule, ScheduleTask task, bool readOnly)
        {
            Task = task;
            ScheduleDocument = schedule;
            IsReadOnly = readOnly;
        }

        public double TaskWorkHours
        {
            get { return Task.WorkHours; }
            set
            {
                Task.WorkHours = value;
            }
        }

        public XWDateTime StartDate
        {
            [NotNull]
            get { return Task.StartDate; }
            [NotNull]
            set { Task.StartDate = value; }
        }

        /// <summary>
        /// Backed by the task's FinishDate rather than a separate field.
        /// </summary>
        public XWDateTime EndDate
        {
            [NotNull]
            get { return Task.FinishDate; }
            [NotNull]
            set { Task.FinishDate = value; }
        }

        public bool IsReadOnly { get; set; }

        public int DaysSpinner { get; set; }

        public string TotalHoursText
        {
            [NotNull]
            get { return _totalHoursText; }
            [NotNull]
            set {_totalHoursText = value; }
        }

        public ScheduleTask Task
        {
            [NotNull]
            get { return _task; }
            [NotNull]
            set { _task = value; }
        }

        public ScheduleDoc ScheduleDocument
        {
            [NotNull]
            get { return _scheduleDoc; }
            [NotNull]
            set { _scheduleDoc = value; }
        }

        public bool InitFinished { get; set; }
        public bool UpdatingFields { get; set; }
    }
}
