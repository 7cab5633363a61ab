/*
 * Holds a calendar dialog's selected date and its optional minimum and maximum dates, all
 * nullable. Each property raises a change notification when set, so a bound view tracks them.
 */
using System;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    using Core.Sys.Windows;

    public class CalendarDialogPresenter : PresenterBase
    {
        #region Fields

        private DateTime? _selectedDate;

        
        private DateTime? _minDate;
        private DateTime? _maxDate;
        #endregion

        #region Properties

        public DateTime? SelectedDate
        {
            get { return this._selectedDate; }
            set
            {
                this._selectedDate = value;
                this.OnChange(() => this.SelectedDate);
            }
        }
        public DateTime? MinDate
        {
            get
            {
                return this._minDate;
            }
            set
            {
                this._minDate = value;
                this.OnChange(() => this.MinDate);
            }
        }
        public DateTime? MaxDate
        {
            get
            {
                return this._maxDate;
            }
            set
            {
                this._maxDate = value;
                this.OnChange(() => this.MaxDate);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Assigns through the setters, so each value raises its own notification. Values are
        /// stored as given, without checking that the selected date lies between the bounds.
        /// </summary>
        public CalendarDialogPresenter(DateTime? selectedDate, DateTime? minDate, DateTime? maxDate)
        {
            this.SelectedDate = selectedDate;
            this.MinDate = minDate;
            this.MaxDate = maxDate;
        }

        #endregion
    }
}
