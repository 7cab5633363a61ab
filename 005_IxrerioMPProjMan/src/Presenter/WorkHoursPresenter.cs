/*
 * Edits a task's work hours either as whole 8-hour days plus a time-of-day remainder or as a typed
 * total, and derives the end date by walking forward through working days. The days spinner, time
 * editor and total text are kept in step: changing days or time recomputes the total, and changing
 * the total re-splits it into days and time. UpdatingFields and InitFinished guard these handlers
 * so that updates made by code, as in FillData, do not start recalculation. UpdateFinishTimes
 * notifies the owner after each recalculation.
 */
using System;
using Ixrerio.Data;
using Ixrerio.MP.ProjMan.Model;
using Core.Sys;
using System.Globalization;
using Ixrerio.Busi.ProjMan;
using Core.Data;



namespace Ixrerio.MP.ProjMan.Presenter
{
    public enum DateTimeMode
    {
        Start,
        End
    }

    public class WorkHoursPresenter : Presenter<WorkHoursModel>
    {
        /// <summary>
        /// Upper bound of the days spinner; typed totals are also capped at 8 times this value,
        /// 7992 hours.
        /// </summary>
        private const int MaxDays = 999;

        private Core.Sys.XWDateTime _taskTimeEditor;
        public Action<int> ResetTotalHoursSelectionStart;
        public Action UpdateFinishTimes;
        /// <summary>
        /// Hours counted as one spinner day when splitting or joining work hours.
        /// </summary>
        private const double DefaultDayHours = 8.0;

        /// <summary>
        /// FillData runs before Initialized sets InitFinished, and it also sets UpdatingFields, so
        /// the setters it calls skip recalculation.
        /// </summary>
        public WorkHoursPresenter([NotNull] WorkHoursModel model) : base(model)
        {
            FillData();
        }

        public override void Initialized()
        {
            InitFinished = true;
        }



        [NotNull]
        public ScheduleTask Task
        {
            get { return _model.Task; }
            set
            {
                _model.Task = value;
                OnChange("Task");
            }
        }
        [NotNull]
        public ScheduleDoc ScheduleDocument
        {
            get { return _model.ScheduleDocument; }
            set { _model.ScheduleDocument = value; }
        }
        /// <summary>
        /// Uses the same model value as TaskWorkHours, but raises only its own change name.
        /// </summary>
        public double WorkHours
        {
            get
            {
                return _model.TaskWorkHours;
            }
            set
            {
                _model.TaskWorkHours = value;
                OnChange("WorkHours");
            }
        }
        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                OnChange("IsReadOnly");
            }
        }
        public int DaysSpinner
        {
            get
            {
                return _model.DaysSpinner;
            }
            set
            {
                _model.DaysSpinner = value;
                DateTimeValuesChanged();
                OnChange("DaysSpinner");
            }
        }
        /// <summary>
        /// Created on first read so bindings never see null; ValidateFields reads only its Hour and
        /// Minute.
        /// </summary>
        [NotNull]
        public XWDateTime TaskTimeEditor
        {
            get
            {
                if (_taskTimeEditor == null)
                {
                    _taskTimeEditor = new XWDateTime();
                }
                return _taskTimeEditor;
            }
            set
            {
                _taskTimeEditor = value;
                DateTimeValuesChanged();
                OnChange("TaskTimeEditor");
            }
        }
        public double TaskWorkHours
        {
            get
            {
                return _model.TaskWorkHours;
            }
            set
            {
                _model.TaskWorkHours = value;
                OnChange("TaskWorkHours");
            }
        }
        [NotNull]
        public XWDateTime StartDate
        {
            get
            {
                return _model.StartDate;
            }
            set
            {
                _model.StartDate = value;
            }
        }
        [NotNull]
        public XWDateTime EndDate
        {
            get
            {
                return _model.EndDate;
            }
            set
            {
                _model.EndDate = value;
            }
        }
        [NotNull]
        public string TotalHoursText
        {
            get
            {
                return _model.TotalHoursText;
            }
            set
            {
                _model.TotalHoursText = value;
                TotalHoursTextChanged();
                OnChange("TotalHoursText");
            }
        }
        public bool UpdatingFields
        {
            get { return _model.UpdatingFields; }
            set { _model.UpdatingFields = value; }
        }
        public bool InitFinished
        {
            get { return _model.InitFinished; }
            set { _model.InitFinished = value; }
        }
        public int Minimum
        {
            get { return 0; }
        }
        public int Maximum
        {
            get { return MaxDays; }
        }

        /// <summary>
        /// Splits TaskWorkHours into whole days and leftover time. For 19.5 hours, 19.5 / 8
        /// truncates to 2 days, 19.5 - 16 leaves 3.5 hours for the time editor, and the total text
        /// reads 19.5.
        /// </summary>
        public void FillData()
        {
            try
            {
                UpdatingFields = true;

                // Zero hours resets to zero days and a zero time, then returns early without
                // rewriting the total text.
                if (TaskWorkHours.Equals(0))
                {
                    DaysSpinner = 0;
                    TaskTimeEditor = new XWDateTime(1001, 1, 1, 0, 0, 0, SaveFormat.DateTime);
                    return;
                }

                double aWorkHours = TaskWorkHours;

                DaysSpinner = (int) (aWorkHours/DefaultDayHours);

                //gets the time of the day remaining after dividing it into days
                aWorkHours -= DaysSpinner*DefaultDayHours;

                TimeSpan empTime = AdjustSchedule.ConvertHoursDoubleToTimeSpan(aWorkHours);

                TaskTimeEditor = new XWDateTime(1001, 1, 1, empTime.Hours, empTime.Minutes, 0, SaveFormat.DateTime);

                TotalHoursText = string.Format(CultureInfo.InvariantCulture, "{0:0.##}", TaskWorkHours);

            }
            finally
            {
                // Reset in finally so that an exception or the early return cannot leave the
                // change handlers suppressed.
                UpdatingFields = false;
            }
        }
        /// <summary>
        /// Returns false for read-only tasks. Otherwise it returns the result of ValidateFields,
        /// which always returns true and also recalculates the hours and the end date.
        /// </summary>
        public bool Save()
        {
            bool ret = false;
            if (IsReadOnly) return false;

            if (ValidateFields())
                ret = true;
            return ret;
        }

        /// <summary>
        /// Rebuilds TaskWorkHours from days and time, so 2 days and 03:30 give 16 + 3 + 0.5 = 19.5.
        /// It then consumes those hours day by day, starting at the task's start date, against each
        /// day's working hours from AdjustSchedule. Read-only tasks return true with nothing
        /// changed.
        /// </summary>
        private bool ValidateFields()
        {
            if (IsReadOnly) return true;

            TaskWorkHours = DaysSpinner*DefaultDayHours + TaskTimeEditor.Hour + ((double) TaskTimeEditor.Minute/60);

            double remainingHoursToCalculate = TaskWorkHours;

            //Temp XWDateTime, the initial value is the task start date
            XWDateTime tempStartDate = new XWDateTime(Task.StartDate);

            //Sets the first estimated end date value
            EndDate = new XWDateTime(StartDate);


            // With 8-hour days, 10 hours advance one whole day and leave 2, which are then added
            // as hours to the date.
            while (remainingHoursToCalculate > 0.0)
            {
                //Holds the complete work hours for the tempStartDate
                TimeSpan totalWorkHours = AdjustSchedule.GetWorkDayHours(Task, tempStartDate, ScheduleDocument.PrevSchedulableDaysDoc, true);
                double totalWorkHoursInDouble = AdjustSchedule.ConvertTimeSpanToHoursDouble(totalWorkHours, 24);

                // A day whose working hours are fully used advances the date by a whole day; the
                // last, partial day adds only the remaining hours.
                if (remainingHoursToCalculate > totalWorkHoursInDouble)
                {
                    tempStartDate = tempStartDate.AddDays(1);

                    remainingHoursToCalculate -= totalWorkHoursInDouble;
                }
                else
                {
                    tempStartDate = tempStartDate.AddHours(remainingHoursToCalculate);
                    remainingHoursToCalculate = 0;
                }
            }

            //Sets the last estimated date
            EndDate = new XWDateTime(tempStartDate);

            return true;
        }

        /// <summary>
        /// Runs when days or time change after initialization. It writes the backing text directly,
        /// with UpdatingFields set, so TotalHoursTextChanged is not re-entered.
        /// </summary>
        void DateTimeValuesChanged()
        {
            if (InitFinished && !UpdatingFields)
            {
                if (ValidateFields())
                {
                    UpdatingFields = true;

                    _model.TotalHoursText = string.Format(CultureInfo.InvariantCulture, "{0:0.##}", TaskWorkHours);

                    OnChange("TotalHoursText");

                    UpdatingFields = false;

                    if (UpdateFinishTimes != null)
                        UpdateFinishTimes();
                }
            }
        }
        /// <summary>
        /// Parses a typed total with the invariant culture, caps it and re-splits it through
        /// FillData; unparsable text restores the previous total. Empty text zeroes days and time
        /// while UpdatingFields is set, so the following ValidateFields makes the hours zero. In
        /// every case the end date is recalculated and UpdateFinishTimes fires.
        /// </summary>
        void TotalHoursTextChanged()
        {
            if (InitFinished && !UpdatingFields)
            {
                double result;

                if (!string.IsNullOrEmpty(TotalHoursText))
                {

                    if (double.TryParse(TotalHoursText, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    {
                        TaskWorkHours = result;

                        // A typed 10000 becomes 7992, which is 999 days of 8 hours.
                        if (TaskWorkHours > 8 * Maximum)
                            TaskWorkHours = 8 * Maximum;

                        FillData();
                    }
                            //If the user typed an invalid format number it return the previous number
                    else
                    {
                        _model.TotalHoursText = TaskWorkHours.ToString(CultureInfo.InvariantCulture);
                        OnChange("TotalHoursText");
                    }
                }
                else
                {
                    UpdatingFields = true;
                    DaysSpinner = 0;
                    TaskTimeEditor = new XWDateTime(1001, 1, 1, 0, 0, 0, SaveFormat.DateTime);
                    UpdatingFields = false;
                }
                ValidateFields();
                if (UpdateFinishTimes != null)
                    UpdateFinishTimes();
            }
        }
    }
}
