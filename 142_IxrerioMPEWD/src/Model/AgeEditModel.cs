using Core.Busi;
using Core.Data.Res;
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Converts a chosen month and year into an item age in years, measured back from the date of
    /// loss.
    /// </summary>
    public class AgeEditModel : IModel
    {
        private enum MonthEnum
        {
            January = 1,
            February,
            March,
            April,
            May,
            June,
            July,
            August,
            September,
            October,
            November,
            December
        }

        // 12 months in a year.
        private const int MONTHS_IN_YEAR = 12;

        // The minimum year supported by Age Edit
        internal const int MIN_YEAR = 1000;

        /// <summary>
        /// Create a new Age Edit model based on the date of loss and the starting age value.
        /// </summary>
        /// <param name="dateOfLoss">The date to use as the claim loss date.
        /// If the year is less than 1000, the model will use DateTime.Today as the loss date.</param>
        /// <param name="age">The age to the oldest item in the estimate, in years.</param>
        public AgeEditModel(DateTime dateOfLoss, double age)
        {
            // For example, a loss date in year 1 becomes today's date.
            DateOfLoss = dateOfLoss.Year < MIN_YEAR ? DateTime.Today : dateOfLoss;
            Age = age;
            // Months are listed January to December, so a list index plus one gives the month
            // number.
            Months = new ObservableCollection<string>(
                from m in Enumerable.Range(1, MONTHS_IN_YEAR)
                select GetText((MonthEnum) m));
        }

        /// <summary>
        /// Returns the localized abbreviation for the given month.
        /// </summary>
        /// <param name="month">The month to get the abbreviation for.</param>
        private static string GetText(MonthEnum month)
        {
            switch (month)
            {
                case MonthEnum.January:
                    return RS.MONTH_JANUARY_ABBREV;
                case MonthEnum.February:
                    return RS.MONTH_FEBRUARY_ABBREV;
                case MonthEnum.March:
                    return RS.MONTH_MARCH_ABBREV;
                case MonthEnum.April:
                    return RS.MONTH_APRIL_ABBREV;
                case MonthEnum.May:
                    return RS.MONTH_MAY_ABBREV;
                case MonthEnum.June:
                    return RS.MONTH_JUNE_ABBREV;
                case MonthEnum.July:
                    return RS.MONTH_JULY_ABBREV;
                case MonthEnum.August:
                    return RS.MONTH_AUGUST_ABBREV;
                case MonthEnum.September:
                    return RS.MONTH_SEPTEMBER_ABBREV;
                case MonthEnum.October:
                    return RS.MONTH_OCTOBER_ABBREV;
                case MonthEnum.November:
                    return RS.MONTH_NOVEMBER_ABBREV;
                case MonthEnum.December:
                    return RS.MONTH_DECEMBER_ABBREV;
                // Not reached for the twelve defined months.
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns an integer from 1-12 based on the currently selected month text.
        /// </summary>
        private int GetMonthFromText()
        {
            // For example, the third entry gives 3. An unselected or unknown text gives IndexOf
            // -1, so the result is 0, and the DateTime built from it in SetAgeFromCurrentSelection
            // throws.
            return Months.IndexOf(SelectedMonth) + 1;
        }

        /// <summary>
        /// Gets the localized abbreviations for all months.
        /// </summary>
        public ObservableCollection<String> Months { get; private set; }

        /// <summary>
        /// Gets or sets the abbreviation for the currently selected month.
        /// </summary>
        public String SelectedMonth { get; set; }

        /// <summary>
        /// Gets or sets the selected year.
        /// </summary>
        public Int32 SelectedYear { get; set; }

        /// <summary>
        /// Gets or sets the age to the oldest item in the estimate in years.  The maximum age supported
        /// by this dialog is 999.99 years.
        /// </summary>
        public double Age { get; set; }

        /// <summary>
        /// Gets the date of loss used for age calculations.  If the DOL was less than the minimum
        /// date supported by Age Edit, this will return DateTime.Today.
        /// </summary>
        public DateTime DateOfLoss { get; private set; }

        /// <summary>
        /// Updates the age field based on the currently selected month and year.  The maximum
        /// age value supported by this control is 999.99 years.
        /// </summary>
        internal void SetAgeFromCurrentSelection()
        {
            int month = GetMonthFromText();
            // The age is measured from the first day of the chosen month. SelectedYear must be a
            // valid DateTime year.
            double age = AgeCalculator.CalculateAge(DateOfLoss, new DateTime(SelectedYear, month, 1));
            // Caps the age at 999.99. For example, 1000.5 is stored as 999.99, while values at or
            // below the cap pass through unchanged.
            Age = SysMath.CompareDoubles(age, 999.99) > 0 ? 999.99 : age;
        }
    }
}
