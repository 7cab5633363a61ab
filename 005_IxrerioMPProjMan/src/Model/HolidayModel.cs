using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Data;
using System.Windows.Input;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Model for a single Holiday on the Holiday dialog.
    /// </summary>
    public class HolidayModel : INotifyPropertyChanged
    {
        /// <summary>
        /// View model for one holiday row; most properties read and write straight through to
        /// HolidayDoc, so edits change the document at once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private ICommand _removeHolidayCommand;
        private ObservableCollection<int> _daysOfTheMonth;
        private bool _isIncluded;
        private bool _hasValidationError;
        private string _validationMessage;
        private List<AbbreviatedMonth> _abbreviatedMonths;
        private List<DayPosition> _dayPositions;
        private List<AbbreviatedMonthWithAll> _abbreviatedMonthWithAllOptions;
        private List<DayType> _dayTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="HolidayModel"/> class.
        /// </summary>
        /// <param name="holidayDoc">The holiday doc.</param>
        public HolidayModel([NotNull]  HolidayDoc holidayDoc)
        {
            // Every document-backed property dereferences this, so it must be set before any
            // binding reads the model.
            HolidayDoc = holidayDoc;
        }

        /// <summary>
        /// Gets or sets the remove holiday command.
        /// </summary>
        /// <value>The remove holiday command.</value>
        [NotNull]
        public ICommand RemoveHolidayCommand
        {
            get { return _removeHolidayCommand;}
            set { _removeHolidayCommand = value;
                OnChange("RemoveHolidayCommand");}
        }

        /// <summary>
        /// Gets or sets the days of the month.
        /// </summary>
        /// <value>The days of the month.</value>
        [NotNull]
        public ObservableCollection<int> DaysOfTheMonth
        {
            get
            {
                // The first read builds the list and fills it for the current month, so a bound
                // day list is never empty.
                if (_daysOfTheMonth == null)
                {
                    _daysOfTheMonth = new ObservableCollection<int>();
                    MonthChanged();
                }
                return _daysOfTheMonth;
            }
            set { _daysOfTheMonth = value; }
        }

        /// <summary>
        /// Gets or sets the holiday doc.
        /// </summary>
        /// <value>The holiday doc.</value>
        [NotNull]
        public HolidayDoc HolidayDoc { get; set; }


        /// <summary>
        /// Gets or sets the holiday description.
        /// </summary>
        /// <value>The name.</value>
        [NotNull]
        public string Name
        {
            get { return HolidayDoc.Description;}
            set { HolidayDoc.Description = value;
            OnChange("Name");}
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is included.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is included; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool IsIncluded
        {
            // Kept only on the model; unlike the other flags it is never written to HolidayDoc.
            get { return _isIncluded;}
            set { _isIncluded = value;
                OnChange("IsIncluded");}
        }

        /// <summary>
        /// Gets or sets the day position.
        /// </summary>
        /// <value>The day position.</value>
        [NotNull]
        public DayPosition DayPosition
        {
            get { return HolidayDoc.DayPosition;}
            set
            {
                HolidayDoc.DayPosition = value;
                OnChange("DayPosition");
            }
        }

        /// <summary>
        /// Gets or sets the day type position.
        /// </summary>
        /// <value>The day type position.</value>
        [NotNull]
        public DayType DayTypePosition
        {
            get { return HolidayDoc.DayType;}
            set
            {
                HolidayDoc.DayType = value;
                OnChange("DayTypePosition");
            }
        }

        /// <summary>
        /// Gets or sets the month position.
        /// </summary>
        /// <value>The month position.</value>
        [NotNull]
        public AbbreviatedMonthWithAll MonthPosition
        {
            // MonthPosition and Month read and write the same HolidayDoc.Month field, but each
            // setter raises only its own name. A view bound to both will not see the other one
            // change.
            get { return (AbbreviatedMonthWithAll) HolidayDoc.Month;}
            set
            {
                HolidayDoc.Month = (int) value;
                OnChange("MonthPosition");
            }
        }

        /// <summary>
        /// Gets or sets the month.
        /// </summary>
        /// <value>The month.</value>
        [NotNull]
        public AbbreviatedMonth Month
        {
            get {  return (AbbreviatedMonth)HolidayDoc.Month;}
            set
            {
                // The month is stored before the days are rebuilt, because MonthChanged reads the
                // month back through the getter.
                HolidayDoc.Month = (int) value;
                MonthChanged();
                OnChange("Month");
            }
        }

        /// <summary>
        /// Gets or sets the day.
        /// </summary>
        /// <value>The day.</value>
        [NotNull]
        public int Day
        {
            get { return HolidayDoc.Day;}
            set
            {
                HolidayDoc.Day = value;
                OnChange("Day");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is month and day is enabled. How the holiday will be viewed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is month and day enabled; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool IsMonthAndDayEnabled
        {
            get { return HolidayDoc.IsMonthAndDay;}
            set
            {
                // IsMonthAndDayEnabled and IsDayPositionEnabled are the two sides of one document
                // flag, and each raises only its own change name.
                HolidayDoc.IsMonthAndDay = value;
                OnChange("IsMonthAndDayEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is day position enabled. How the holiday will be viewed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is day position enabled; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool IsDayPositionEnabled
        {
            get { return !HolidayDoc.IsMonthAndDay;}
            set
            {
                HolidayDoc.IsMonthAndDay = !value;
                OnChange("IsDayPositionEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has validation error.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has validation error; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool HasValidationError
        {
            get { return _hasValidationError;}
            set { _hasValidationError = value;
                OnChange("HasValidationError");}
        }

        /// <summary>
        /// Gets or sets the validation message.
        /// </summary>
        /// <value>The validation message.</value>
        [NotNull]
        public string ValidationMessage
        {
            get { return _validationMessage;}
            set { _validationMessage = value;
                OnChange("ValidationMessage");}
        }

        /// <summary>
        /// Gets the abbreviated months.
        /// </summary>
        /// <value>The abbreviated months.</value>
        [NotNull]
        public List<AbbreviatedMonth> AbbreviatedMonths
        {
            get
            {
                if (_abbreviatedMonths == null)
                {
                    // The default value serves only to fix T; the list holds one entry per
                    // declared member of the enum.
                    _abbreviatedMonths = GetEnumValues(default(AbbreviatedMonth));
                }
                return _abbreviatedMonths;
            }
        }

        /// <summary>
        /// Gets the day positions.
        /// </summary>
        /// <value>The day positions.</value>
        [NotNull]
        public List<DayPosition> DayPositions
        {
            get { if (_dayPositions == null)
            {
                _dayPositions = GetEnumValues(default(DayPosition));
            }
            return _dayPositions;}
        }

        /// <summary>
        /// Gets the month with all options.
        /// </summary>
        /// <value>The month with all options.</value>
        [NotNull]
        public List<AbbreviatedMonthWithAll> AbbreviatedMonthWithAllOptions
        {
            get
            {
                if (_abbreviatedMonthWithAllOptions == null)
                {
                    _abbreviatedMonthWithAllOptions = GetEnumValues(default(AbbreviatedMonthWithAll));
                }
                return _abbreviatedMonthWithAllOptions;
            }
        }

        /// <summary>
        /// Gets the day types.
        /// </summary>
        /// <value>The day types.</value>
        [NotNull]
        public List<DayType> DayTypes
        {
            get {
                if (_dayTypes == null)
                {
                    _dayTypes = GetEnumValues(default(DayType));
                }
                return _dayTypes;
            }
        }

    /// <summary>
        /// Fills the days of the selected month.
        /// </summary>
        private void MonthChanged()
        {
            // find the number of days in the month
            int? result = (int) Month;
            // 2008 is a leap year, so February gives 29 days and the list allows Feb 29. A month
            // of zero or below falls back to 31.
            var daysInMonth = result.GetValueOrDefault() > 0 && result != null ? DateTime.DaysInMonth(2008, result.Value) : 31;
            DaysOfTheMonth.Clear();
            for (int day = 1; day <= daysInMonth; day++)
            {
                // The field is used directly because the getter call above has already created it.
                _daysOfTheMonth.Add(day);
            }
            // The Day binding is refreshed after the list is rebuilt, so the view re-selects the
            // stored day among the new items.
            OnChange("Day");

        }

        /// <summary>
        /// Gets a list which contains all the numerated options
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumeration">The enumeration.</param>
        /// <returns></returns>
        [NotNull]
        public List<T> GetEnumValues<T>([NotNull]T enumeration)
            where T: struct, IConvertible
        {
            // Returns null, not an empty list, when T is not an enum.
            if (typeof(T).IsEnum)
            {
                return enumeration.GetType().GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                    .Select(f => (T)f.GetValue(enumeration)).ToList();
            }
            return null;
        }



        /// <summary>
        /// Called after each document-backed setter, so bound controls reflect values already
        /// written to HolidayDoc.
        /// </summary>
        private void OnChange([NotNull]string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
