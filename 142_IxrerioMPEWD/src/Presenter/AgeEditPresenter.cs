/*
 * Lets the user pick a month and year and converts that pick to and from a fractional age in
 * years, measured back from the model's DateOfLoss. Years are shown in pages of twelve consecutive
 * years; the forward and backward commands move the page, which never runs past the current year,
 * and stepping backward never starts it before year 1000. Choosing a month or year makes the model
 * recompute Age and raises AgeChanged with the new value. SetSelections does the reverse, turning
 * the stored Age into a month and year selection. The constructor must create the commands before
 * the first SetYears call, because SetYears enables and disables them.
 */
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class AgeEditPresenter : Presenter<AgeEditModel>
    {
        #region constants
        /// <summary>
        /// Also used by SetSelections as the number of months in a year, so changing the page size
        /// changes that arithmetic too.
        /// </summary>
        private const int YEARS_VISIBLE = 12;
        private const string PROPERTY_SELECTED_YEAR = "SelectedYear";
        private const string PROPERTY_SELECTED_MONTH = "SelectedMonth"; 
        #endregion

        #region constructors
        public AgeEditPresenter(AgeEditModel model) :
            base(model)
        {
            // Created before SetYears runs, since EnableDisableButtons sets IsEnabled on both
            // commands.
            YearsForwardCommand = new RelayCommand(OnYearForward);
            YearsBackwardCommand = new RelayCommand(OnYearBackward);

            VisibleYears = new ObservableCollection<int>();
            // A year of 1000 or less, such as an unset 0, falls back to a page ending at the
            // current year.
            SetYears((SelectedYear > 1000)? SelectedYear : DateTime.Now.Year);
            SetSelections();
        } 
        #endregion


        public override void Initialized()
        { }


        #region Months
        public ObservableCollection<string> Months
        {
            get { return _model.Months; }
        } 
        #endregion

        #region VisibleYears
        public ObservableCollection<int> VisibleYears { get; private set; } 
        #endregion

        #region SelectedYear
        public int SelectedYear
        {
            get { return _model.SelectedYear; }
            set
            {
                // Picking a year outside the page moves the page so that it shows that year,
                // within the current-year limit.
                if (!VisibleYears.Contains(value))
                {
                    SetYears(value);
                }
                _model.SelectedYear = value;
                // Order matters: the model must hold the new year before it recomputes the age,
                // and AgeChanged reads Age only after that.
                _model.SetAgeFromCurrentSelection();
                OnChange(PROPERTY_SELECTED_YEAR);
                OnAgeChanged();
            }
        } 
        #endregion

        #region SelectedMonth
        public string SelectedMonth
        {
            get { return _model.SelectedMonth; }
            set
            {
                _model.SelectedMonth = value;
                _model.SetAgeFromCurrentSelection();
                OnChange(PROPERTY_SELECTED_MONTH);
                OnAgeChanged();
            }
        } 
        #endregion

        #region Age
        public double Age
        {
            get { return _model.Age; }
            set { _model.Age = value; }
        } 
        #endregion

        #region YearsForwardCommand
        public RelayCommandBase YearsForwardCommand { get; private set; } 
        #endregion

        #region YearsBackwardCommand
        public RelayCommandBase YearsBackwardCommand { get; private set; } 
        #endregion

        #region OnYearForward
        private void OnYearForward()
        {
            // The next page starts just after the last year shown; SetYears pulls it back so the
            // current year is the last one shown.
            SetYears(VisibleYears[YEARS_VISIBLE - 1] + 1);
        } 
        #endregion

        #region OnYearBackward
        private void OnYearBackward()
        {
            // Moves back one full page, but not earlier than year 1000; for example a page
            // starting at 1005 moves to start at 1000.
            int desiredStartYear = Math.Max(VisibleYears[0] - YEARS_VISIBLE, 1000);
            SetYears(desiredStartYear);
        } 
        #endregion

        #region OnAgeChanged
        private void OnAgeChanged()
        {
            // AgeChanged is raised with the current Age only when at least one handler is
            // attached.
            var asyncHandler = AgeChanged;
            if(asyncHandler != null)
            {
                AgeChanged(Age);
            }
        } 
        #endregion

        #region SetYears
        private void SetYears(int firstYear)
        {
            // Clamped first, so the twelve years added below never include a year after the
            // current one.
            firstYear = StartYearWithCurrentYearLast(firstYear);

            VisibleYears.Clear();
            for(int i = firstYear; i < firstYear + YEARS_VISIBLE; i++)
            {
                VisibleYears.Add(i);
            }
            EnableDisableButtons();
        } 
        #endregion

        #region StartYearWithCurrentYearLast
        private static int StartYearWithCurrentYearLast(int desiredStartYear)
        {
            //Validate History Years - current year + 11 years
            int currentYear = DateTime.Now.Year;
            // With current year C, a requested start of C-5 would end at C+6, so the page starts
            // at C-11 and ends at C; a start of C-20 is kept as it is.
            if (desiredStartYear + YEARS_VISIBLE - 1 > currentYear)
            {
                return currentYear - YEARS_VISIBLE + 1;
            }
            else
            {
                return desiredStartYear;
            }
        } 
        #endregion

        #region EnableDisableButtons
        private void EnableDisableButtons()
        {
            // Forward is disabled once the current year is on the page, and backward once year
            // 1000 is, matching the limits used by the two commands.
            YearsForwardCommand.IsEnabled = !VisibleYears.Contains(DateTime.Now.Year);
            YearsBackwardCommand.IsEnabled = !VisibleYears.Contains(1000); //Y2.100 enhancement
        } 
        #endregion

        #region SetSelections
        /// <summary>
        /// Sets the UI elements to reflect the age of the model
        /// </summary>
        public void SetSelections()
        {
            // A zero age selects the month and year of the loss date itself.
            if(SysMath.CompareDoubles(_model.Age, 0.0) == 0)
            {
                _model.SelectedMonth = Months[_model.DateOfLoss.Month - 1];
                _model.SelectedYear = _model.DateOfLoss.Year;
                // The model is written directly rather than through the properties, so no age
                // recomputation or AgeChanged event happens here, only notifications.
                OnChange(PROPERTY_SELECTED_MONTH);
                OnChange(PROPERTY_SELECTED_YEAR);
                return;
            }

            // For example, Age 2.25 gives 2 whole years and a fraction of 0.25, which is 3 months
            // after rounding.
            int ageYears = (int)_model.Age;  // The whole number portion
            double monthsFractional = _model.Age - ageYears; // The fractional portion
            int ageMonths = (int)SysMath.Round(monthsFractional * 12.0, 0); //Round to nearest int
          
            DateTime firstPossibleDate = _model.DateOfLoss;
            int selectedYear = firstPossibleDate.Year;
            int selectedMonth = _model.DateOfLoss.Month;

            // Borrow a year when the months reach back past January: with the loss in March and
            // Age 2.25, 3 >= 3 gives year minus 3 and month 12 - 0 = 12, so December. With the
            // loss in September and Age 1.5, 6 < 9 gives year minus 1 and month 3. A fraction that
            // rounds to 12 months returns the loss month one extra year back.
            if (ageMonths >= selectedMonth)
            {
                selectedYear = selectedYear - ageYears - 1;
                selectedMonth = YEARS_VISIBLE - (ageMonths - selectedMonth);
            }
            else
            {
                selectedYear = selectedYear - ageYears;
                selectedMonth = selectedMonth - ageMonths;
            }
            
            _model.SelectedMonth = Months[selectedMonth - 1];
            _model.SelectedYear = selectedYear;
            OnChange(PROPERTY_SELECTED_MONTH);
            OnChange(PROPERTY_SELECTED_YEAR);
        } 
        #endregion

    
        /// <summary>
        /// Raised with the new Age after any month or year selection made through the properties.
        /// </summary>
        public event Action<double> AgeChanged;


    }
}
