using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Jalterel.Core.Project;
using Core.Sys;
using Core.Sys.Windows;
using NotifyPropertyChanged = Core.Sys.Windows.NotifyPropertyChanged;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global
{
    /// <summary>
    /// Wraps one date field and an optional time field, and shows required-field warnings for them.
    /// Every change to the date or time calls SaveDate unless a guard skips it first.
    /// </summary>
    public class DateTimeItem : NotifyPropertyChanged
    {
        /// <summary>
        /// Called whenever the date or time changes so it can be saved.
        /// </summary>
        public Action<DateTimeItem> SaveDate;

        /// <summary>
        /// Checks whether a feature is available.
        /// </summary>
        public Func<AvailableEnum, bool> IsAvailable;

        /// <summary>
        /// Whether Time defaults to current time for DateRv dates.
        /// </summary>
        private readonly bool _autoFill;

        private readonly IXm8State _state;
        /// <summary>
        /// Backing field for ShowDateError.
        /// </summary>
        private bool _showDateError;

        /// <summary>
        /// Backing field for ShowTimeError.
        /// </summary>
        private bool _showTimeError;

        /// <summary>
        /// Backing field for DateWarningMessage.
        /// </summary>
        private string _dateWarningMessage;

        /// <summary>
        /// Backing field for TimeWarningMessage.
        /// </summary>
        private string _timeWarningMessage;

        /// <summary>
        /// Backing field for SelectedDate.
        /// </summary>
        private XWDateTime _selectedDate;

        /// <summary>
        /// Backing field for TimeSelection.
        /// </summary>
        private XWDateTime _timeSelection;

        /// <summary>
        /// Specifies the culture information for the display of dates and times.
        /// </summary>
        private CultureInfo _cultureInfo;
        /// <summary>
        /// The selectable range of dates.
        /// </summary>
        private DateTime _selectableDateStart;
        private DateTime _selectableDateEnd;
        /// <summary>
        /// Holds the label to display for this date.
        /// </summary>
        private string _dateLabel;
        /// <summary>
        /// Backing field for DateEnabled.
        /// </summary>
        private bool _dateEnabled = true;

        /// <summary>
        /// Backing field for TimeEnabled.
        /// </summary>
        private bool _timeEnabled = true;

        /// <summary>
        /// Backing field for TimeIsVisible.
        /// </summary>
        private bool _timeIsVisible = true;

        /// <summary>
        /// The auto-fill flag is fixed for the item's whole lifetime. The selectable range runs
        /// from 20 years before today to the last second of today.
        /// </summary>
        public DateTimeItem(bool isAutoFillTimeForInfoDatesAvailable, IXm8State state)
        {
            _state = state;
            // Only set this once in the constructor, and do not change it.
            _autoFill = isAutoFillTimeForInfoDatesAvailable;

            SelectableDateStart = DateTime.Today.AddYears(-20);
            // Today at midnight plus 23:59:59 gives the end of today. If the day starts at
            // 00:00:00, the end is 23:59:59 of that same day, so today can be picked but tomorrow
            // cannot.
            SelectableDateEnd = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59);
        }

        /// <summary>
        /// Gets or sets the preview state check required input method.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        /// <summary>
        /// Used to prevent driving Save logic when view models are initializing/loading.
        /// </summary>
        public bool Initializing { get; set; }

        /// <summary>
        /// Gets the culture to be used for internationalizing dates and times.
        /// </summary>
        public CultureInfo Culture
        {
            get { return _cultureInfo ?? (_cultureInfo = Cultures.CurrentInfo); }
        }

        /// <summary>
        /// Gets or sets whether errors are displayed.
        /// </summary>
        public bool ShowErrors
        {
            // This is a non-short-circuit OR of the two flags. The setter writes both flags but
            // raises no change notification, so bound views do not refresh on it.
            get { return _showDateError | _showTimeError; }

            set { _showTimeError = _showDateError = value; }
        }

        /// <summary>
        /// Gets the warning message to be displayed in error.
        /// </summary>
        public string WarningMessage { get { return _showDateError ? _dateWarningMessage : _timeWarningMessage; } }

        /// <summary>
        /// Gets or sets whether the date element shows an error.
        /// </summary>
        public bool ShowDateError
        {
            get { return _showDateError; }

            set
            {
                _showDateError = value;
                OnChange("ShowErrors");
            }
        }

        public string DateWarningMessage
        {
            get { return _dateWarningMessage; }

            set
            {
                _dateWarningMessage = value;
                OnChange("WarningMessage");
            }
        }

        /// <summary>
        /// Gets or sets whether the time element shows an error.
        /// </summary>
        public bool ShowTimeError
        {
            get { return _showTimeError; }

            set
            {
                _showTimeError = value;
                OnChange("ShowErrors");
            }
        }

        public string TimeWarningMessage
        {
            get { return _timeWarningMessage; }

            set
            {
                _timeWarningMessage = value;
                OnChange("WarningMessage");
            }
        }

        /// <summary>
        /// Gets or set whether the date is always readonly.
        /// </summary>
        public bool IsAlwaysReadOnly { get; set; }

        /// <summary>
        /// Gets or sets whether the time is editable.
        /// </summary>
        public bool TimeEnabled
        {
            get { return _timeEnabled; }

            set
            {
                _timeEnabled = value;
                OnChange(() => TimeEnabled);
            }
        }

        /// <summary>
        /// Gets or sets whether the time is visible.
        /// </summary>
        public bool TimeIsVisible
        {
            get { return _timeIsVisible; }

            set
            {
                _timeIsVisible = value;
                OnChange(() => TimeIsVisible);
            }
        }

        /// <summary>
        /// Gets or sets whether the date is editable.
        /// </summary>
        public bool DateEnabled
        {
            get { return _dateEnabled; }

            set
            {
                _dateEnabled = value;
                OnChange(() => DateEnabled);
            }
        }

        /// <summary>
        /// Gets or sets the DateType the date is set to.
        /// </summary>
        public DateType AssociatedDateType { get; set; }

        /// <summary>
        /// Gets or sets the specific time chosen for the date.
        /// </summary>
        public XWDateTime TimeSelection
        {
            get
            {
                return _timeSelection;
            }

            set
            {
                // While loading, a date-only value is ignored when auto-fill is off, so the stored
                // time stays unchanged. Assigning the same reference is also a no-op, which keeps
                // SaveDate from running again.
                if (value == _timeSelection || (Initializing && value != null && value.SaveFormat == SaveFormat.Date && !_autoFill))
                {
                    return;
                }

                // The check runs before the new time is stored, so it sees the previous
                // TimeSelection.
                CheckDate();

                _timeSelection = value;
                SysAction.RunAction(SaveDate, this);
                OnChange(() => TimeSelection);
            }
        }

        /// <summary>
        /// Gets or sets the date for the item.
        /// </summary>
        public XWDateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }

            set
            {
                // A null value or an unchanged value does not save anything. It only re-runs the
                // required-field check.
                if (value == null || value == _selectedDate)
                {
                    CheckDate();
                    return;
                }

                // MinValue means the date was cleared. It drops both the date and the time and
                // disables time entry, but it still saves and notifies.
                if (value == XWDateTime.MinValue)
                {
                    _selectedDate = null;
                    _timeSelection = null;
                    TimeEnabled = false;
                    SysAction.RunAction(SaveDate, this);
                    OnChange(() => SelectedDate);
                    CheckDate();
                    return;
                }

                // A read-only item never has its time re-enabled by picking a date.
                if (!IsAlwaysReadOnly)
                {
                    TimeEnabled = true;
                }

                // The time is filled with the current time only when the user moves from some
                // other day to today. It is not filled on the first pick, where the old date is
                // null, or while loading.
                if (_autoFill && !Initializing)
                {
                    var now = DateTime.Now;
                    if (AreDatesTheSame(value.DateTime, now) &&
                        _selectedDate != null && !AreDatesTheSame(_selectedDate.DateTime, value.DateTime))
                    {
                        // This goes through the TimeSelection setter, so SaveDate runs here and
                        // then again below for the date.
                        TimeSelection = new XWDateTime(now, SaveFormat.DateTime);
                    }
                }

                _selectedDate = value;
                SysAction.RunAction(SaveDate, this);
                OnChange(() => SelectedDate);
                CheckDate();
            }
        }

        /// <summary>
        /// Gets or sets the start of the range of selectable dates.
        /// </summary>
        public DateTime SelectableDateStart
        {
            get { return _selectableDateStart; }
            set
            {
                _selectableDateStart = value;
                OnChange(() => SelectableDateStart);
            }
        }

        /// <summary>
        /// Gets or sets the end of the range of selectable dates.
        /// </summary>
        public DateTime SelectableDateEnd
        {
            get { return _selectableDateEnd; }
            set
            {
                _selectableDateEnd = value;
                OnChange(() => SelectableDateEnd);
            }
        }

        /// <summary>
        /// Tells whether this item is an Inspect Date.
        /// </summary>
        public bool IsInspection { get; set; }

        /// <summary>
        /// Gets or sets the label to display for the date field.
        /// </summary>
        public string DateLabel
        {
            get { return _dateLabel; }
            set
            {
                _dateLabel = value;
                OnChange(() => DateLabel);
            }
        }

        /// <summary>
        /// Gets the AssociatedDateType as a string.
        /// </summary>
        public string DateType
        {
            get { return AssociatedDateType.ToString(); }
        }

        /// <summary>
        /// Gets or sets the required field for Date in Inspection Info.
        /// </summary>
        public RequiredField ReqField { get; set; }

        /// <summary>
        /// Gets or sets the required field for Time in Inspection Info.
        /// </summary>
        public RequiredField TimeField { get; set; }

        /// <summary>
        /// Compares the dates of the two date times.
        /// </summary>
        /// <param name="date1"> Date to compare. </param>
        /// <param name="date2"> To compare to. </param>
        /// <returns> True if the dates are the same. </returns>
        private static bool AreDatesTheSame(DateTime date1, DateTime date2)
        {
            // Only the calendar date is compared and the time of day is ignored. For example,
            // 10:00 and 23:59 on the same day count as equal.
            return date1.Day == date2.Day && date1.Month == date2.Month && date1.Year == date2.Year;
        }

        /// <summary>
        /// Updates the display warning during editing.
        /// </summary>
        public void CheckDate()
        {
            // No check is requested until errors have already been shown once, or when no checker
            // is supplied.
            if (!ShowErrors || CheckRequiredInputAsync == null)
            {
                return;
            }

            // The request names the field as "INSPECT_" followed by the ReqField value. The
            // results come back through the list overload of CheckTheDate.
            CheckRequiredInputAsync(new List<string> { "INSPECT_" + ReqField }, CheckTheDate);
        }

        /// <summary>
        /// Checks for updated errors regarding the specific violation.
        /// </summary>
        /// <param name="violation"> Signifies that a field has been checked. </param>
        public void CheckTheDate(Violation violation)
        {
            // A single result can update the date warning, the time warning, or both, when
            // ReqField and TimeField are equal.
            var rfs = violation.RequiredFieldStatus;
            if (rfs == null)
            {
                return;
            }
            
            if (rfs.Field == ReqField)
            {
                SetDateWarning(rfs);
            }
            
            if (rfs.Field == TimeField)
            {
                SetTimeWarning(rfs);
            }
        }

        /// <summary>
        /// Checks all violations in the given list.
        /// </summary>
        public void CheckTheDate(List<Violation> violations)
        {
            foreach (var violation in violations)
            {
                CheckTheDate(violation);
            }
        }

        /// <summary>
        /// Combines the date selection and the time selection into a single XWDateTime object.
        /// </summary>
        /// <returns></returns>
        public XWDateTime ToXWDateTime()
        {
            if (SelectedDate != null)
            {
                // Without a usable time, the result is date-only.
                if (TimeSelection == null || TimeSelection == XWDateTime.MinValue)
                {
                    return SelectedDate.WithSaveFormat(SaveFormat.Date);
                }

                if (TimeSelection != XWDateTime.MinValue)
                {
                    // The date parts are taken from SelectedDate and the clock parts from
                    // TimeSelection. Any date part inside TimeSelection is ignored.
                    return new XWDateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, TimeSelection.Hour, TimeSelection.Minute, TimeSelection.Second, SaveFormat.DateTime);
                }
            }

            return XWDateTime.MinValue;
        }

        private void SetDateWarning(RequiredFieldStatus rfs)
        {
            if (rfs == null)
            {
                return;
            }

            // A date that has a value but no time still counts as a warning, even when the status
            // is OK.
            if (rfs.InputStatus != RequiredInputStatus.OK ||
                ((TimeSelection == null || TimeSelection.IsEmpty) && SelectedDate != null && !SelectedDate.IsEmpty))
            {
                // The status is rebuilt around ReqField and the label, so the message names this
                // field. When there is no label, the generic date caption is used.
                DateWarningMessage = RequiredFieldStatus.GetDesc(new RequiredFieldStatus(ReqField, rfs.InputStatus, DateLabel != null ? DateLabel : RS.IXRERIO_DATE), _state);

                ShowDateError = true;
                return;
            }

            DateWarningMessage = string.Empty;
            ShowDateError = false;
        }

        private void SetTimeWarning(RequiredFieldStatus rfs)
        {
            if (rfs == null)
            {
                return;
            }

            // This uses the same rule as the date warning, so a missing time flags the time field
            // as well.
            if (rfs.InputStatus != RequiredInputStatus.OK ||
                ((TimeSelection == null || TimeSelection.IsEmpty) && SelectedDate != null && !SelectedDate.IsEmpty))
            {
                TimeWarningMessage = RequiredFieldStatus.GetDesc(rfs, _state);
                ShowTimeError = true;
                return;
            }

            TimeWarningMessage = string.Empty;
            ShowTimeError = false;
        }
    }
}
