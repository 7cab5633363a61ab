/*
 * One editable admin date row: it holds a date and an optional time, passes each change to the
 * SaveDate delegate set by its owner, and shows a warning for its required field. Changes to
 * SelectedDate or TimeSelection save through SaveDate and call CheckDate, which asks the
 * CheckRequiredInputAsync delegate to run the single rule for ReqField and reports back into
 * CheckTheDate, and that sets WarningMessage and ShowErrors. Initializing and the auto-fill flag
 * decide whether a time value is taken while the row is built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    /// <summary>
    /// This is a viewmodel of the DateTimeItem class created to allow time as well as datetime to be input.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DateTimeItem : NotifyPropertyChanged
    {
        #region Fields
        private bool _showErrors;
        private IXm8State _state;
        private string _warningMessage;
        private XWDateTime _selectedDate;
        private XWDateTime _timeSelection;
        private RequiredField _reqField;
        private bool _autoFill;
        private CultureInfo _cultureInfo;
        private DateTime _selectableDateStart;
        private DateTime _selectableDateEnd;
        private string _dateLabel;
        private bool _dateEnabled = true;
        private bool _timeEnabled = true;
        #endregion

        /// <summary>
        /// The picker range runs from twenty years before today up to today, so with today as day D
        /// the earliest selectable day is D minus 20 years.
        /// </summary>
        public DateTimeItem(bool isAutoFillTimeForInfoDatesAvailable, IXm8State state)
        {
            _state = state;
            _autoFill = isAutoFillTimeForInfoDatesAvailable;
            SelectableDateStart = DateTime.Today.AddYears(-20);
            SelectableDateEnd = DateTime.Today;
        }
        /// <summary>
        /// Function that starts a validation and performs an action after the validation is complete.
        /// </summary>
        public Func<List<string>, Action<List<Busi.Violation>>, bool> CheckRequiredInputAsync { get; set; }
		public bool Initializing { get; set; }
        /// <summary>
        /// Resolved once on first read and then cached.
        /// </summary>
        public CultureInfo Culture { get { return _cultureInfo ?? (_cultureInfo = Cultures.CurrentInfo); } }
        #region Properties
        public bool ShowErrors
        {
            get { return _showErrors; }
            set
            {
                _showErrors = value;
                OnChange("ShowErrors");
            }
        }
        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                _warningMessage = value;
                OnChange("WarningMessage");
            }
        }

        public bool TimeEnabled
        {
            get { return _timeEnabled; }
            set
            {
                _timeEnabled = value;
                OnChange("TimeEnabled");
            }
        }
        public bool DateEnabled
        {
            get { return _dateEnabled; }
            set
            {
                _dateEnabled = value;
                OnChange("DateEnabled");
            }
        }



        public DateType AssociatedDateType { get; set; }
        public XWDateTime TimeSelection
        {
            get { return _timeSelection; }
            set
            {
                // Skips unchanged values; while Initializing it also skips date-only values unless
                // auto-fill is on. CheckDate runs before the new value is stored, and SaveDate
                // runs after it.
                if (value == _timeSelection || Initializing && value.SaveFormat == SaveFormat.Date && !_autoFill) return;
                CheckDate();
                _timeSelection = value;
                SysAction.RunAction(SaveDate, this);
                OnChange("TimeSelection");
            }
        }
        public XWDateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                
                // A null or unchanged date only re-runs validation; nothing is saved.
                if (value == null || value == _selectedDate)
                {
                    CheckDate();
                    return;
                }
                
                // MinValue means the date was cleared: the date and time are both emptied and the
                // time control disabled before saving.
                if (value == XWDateTime.MinValue)
                {
                    _selectedDate = null;
                    _timeSelection = null;
                    TimeEnabled = false;
                    SysAction.RunAction(SaveDate, this);
                    OnChange("SelectedDate");
                    CheckDate();
                    return;
                }

                TimeEnabled = true;
                // With auto-fill on, picking today's date sets the time to now through the
                // TimeSelection setter, which triggers a save while _selectedDate still holds the
                // previous date; the save below then includes the new date.
                if (_autoFill)
                {
                    DateTime now = DateTime.Now;
                    if (value.Day == now.Day && value.Month == now.Month && value.Year == now.Year)
                    {
                        TimeSelection = new XWDateTime(now, SaveFormat.DateTime);
                    }
                }
                _selectedDate = value;
                
                SysAction.RunAction(SaveDate, this);
                OnChange("SelectedDate");

                CheckDate();
            }
        }
        /// <summary>
        /// Start of the selectable date range.
        /// </summary>
        public DateTime SelectableDateStart
        {
            get { return _selectableDateStart; }
            set
            {
                _selectableDateStart = value;
                OnChange("SelectableDateStart");
            }
        }

        /// <summary>
        /// End of the selectable date range
        /// </summary>
        public DateTime SelectableDateEnd
        {
            get { return _selectableDateEnd; }
            set
            {
                _selectableDateEnd = value;
                OnChange("SelectableDateEnd");
            }
        }
        public bool IsInspection { get; set; }
        public string DateLabel
        {
            get { return _dateLabel; }
            set
            {
                _dateLabel = value;
                OnChange("DateLabel");
            }
        }

        public Action<DateTimeItem> SaveDate;

        public Func<AvailableEnum, bool> IsAvailable;

        public RequiredField ReqField
        {
            get { return _reqField; }
            set { _reqField = value; }
        }

        #endregion


        /// <summary>
        /// Method for async update. The CheckTheDate method is called after the violations are received from BusiData.
        /// </summary>
        public void CheckDate()
        {
            if (ShowErrors && CheckRequiredInputAsync != null)
            {
                // The rule name is "INSPECT_" plus the enum member's name, so for example
                // ADM_DATE_RECEIVED becomes INSPECT_ADM_DATE_RECEIVED.
                CheckRequiredInputAsync(new List<string> { "INSPECT_" + _reqField }, CheckTheDate);
 
            }
        }

        // Called after check date returns the violations from busi data.
        // Search violations for Field data type. Then update the status fields.
        internal void CheckTheDate(List<Busi.Violation> violations)
        {
            // Errors are cleared first, so a field with no matching status ends with no warning
            // shown; WarningMessage keeps its last text.
            ShowErrors = false;

            foreach (var violation in violations)
            {
                var status = violation.RequiredFieldStatus;
                if (status == null || status.Field != _reqField) continue;

                SetWarning(status);
            }
        }

        private void SetWarning(RequiredFieldStatus rfs)
        {
            if (rfs == null) return;
            if (rfs.InputStatus != RequiredInputStatus.OK)
            {
                // Rebuilds the status with this row's field and label, or with a generic date
                // label when the label is null, so the message names this row.
                WarningMessage = Busi.RequiredFieldStatus.GetDesc(new Busi.RequiredFieldStatus(ReqField, rfs.InputStatus, DateLabel??RS.IXRERIO_DATE), _state);
                ShowErrors = true;
            }
            else
            {
                WarningMessage = string.Empty;
                ShowErrors = false;
            }
        }
    }
}
