/*
 * Shows a dialog for picking a month and year, or a year alone, and reports the first day of the
 * chosen period through OnSave. Create packs the start date's ticks and the month flag into
 * Arguments. Initialize reads them back and sets up two number pickers, preferring values from
 * saved instance state so a recreated dialog keeps the user's choice. OK reports the picked date,
 * Cancel calls OnCanceled and Clear reports XWDateTime.MinValue, and each then dismisses the
 * dialog.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.Sys;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.ClaimInfo.Dates
{
    public class MonthYearPickerFragment : XactDialogFragment
    {
        public const string FragmentTag = "MonthYearPickerDialog";

        private const string ArgTicks = "Ticks";
        private const string ArgShowMonth = "ShowMonth";
        private const string MonthKey = "MonthKey";
        private const string YearKey = "YearKey";
        /// <summary>
        /// The year picker spans this many years either side of the current year, e.g. a current
        /// year Y gives the range Y-100 to Y+100.
        /// </summary>
        private const int YearsSpan = 100;

        private NumberPicker _monthPicker;
        private NumberPicker _yearPicker;

        /// <summary>
        /// Set by the owner after the fragment is created or restored; if it is null, the result is
        /// dropped.
        /// </summary>
        public Action<XWDateTime> OnSave;

        public Action OnCanceled;

        private DateTime _date;

        private bool _showMonth;

        public MonthYearPickerFragment() : base(Resource.Layout.month_year_picker_dialog_layout,
            null,
            RS.OK,
            RS.CANCEL,
            RS.CLEAR)
        {
        }

        public static MonthYearPickerFragment Create(XWDateTime date = null, bool showMonth = true)
        {
            // A null or empty date starts the pickers on today; only the year and month of the
            // start value are used.
            var dateTimeLong = date == null || date.IsEmpty ? DateTime.Now.Date.Ticks : date.Ticks;

            var fragment = new MonthYearPickerFragment();
            var bundle = new Bundle();
            bundle.PutLong(ArgTicks, dateTimeLong);
            bundle.PutBoolean(ArgShowMonth, showMonth);
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            // Arguments, not fields, carry the start value, so it survives when the fragment is
            // recreated.
            _date = new DateTime(Arguments.GetLong(ArgTicks));
            _showMonth = Arguments.GetBoolean(ArgShowMonth);

            view.FindViewById<TextView>(Resource.Id.month_label).Text = RS.MONTH;
            _monthPicker = view.FindViewById<NumberPicker>(Resource.Id.month_picker);
            _monthPicker.MinValue = 1;
            _monthPicker.MaxValue = 12;
            _monthPicker.SetDisplayedValues(Cultures.CurrentInfo.DateTimeFormat.MonthNames);
            _monthPicker.WrapSelectorWheel = false;
            // A saved value takes priority over the argument date. GetInt falls back to the
            // argument month if the key is absent.
            _monthPicker.Value = savedInstanceState?.GetInt(MonthKey, _date.Month) ?? _date.Month;
            // The hidden month picker still holds a value, but OnPositiveButton ignores it.
            view.FindViewById<LinearLayout>(Resource.Id.month_picker_container).Visibility = _showMonth ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById<TextView>(Resource.Id.year_label).Text = RS.YEAR;
            _yearPicker = view.FindViewById<NumberPicker>(Resource.Id.year_picker);
            _yearPicker.MinValue = DateTime.Now.Year - YearsSpan;
            _yearPicker.MaxValue = DateTime.Now.Year + YearsSpan;
            _yearPicker.WrapSelectorWheel = false;
            _yearPicker.Value = savedInstanceState?.GetInt(YearKey, _date.Year) ?? _date.Year;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt(MonthKey, _monthPicker.Value);
            outState.PutInt(YearKey, _yearPicker.Value);
        }

        public override void OnPositiveButton()
        {
            // The day is always 1. With the month hidden the month is 1 too, so year-only mode
            // gives January 1 of the chosen year.
            _date = new DateTime(_yearPicker.Value, _showMonth ? _monthPicker.Value : 1, 1);
            OnSave?.Invoke(new XWDateTime(_date));
            Dismiss();
        }

        public override void OnNegativeButton()
        {
            OnCanceled?.Invoke();
            Dismiss();
        }

        public override void OnNeutralButton()
        {
            // Clear sends MinValue instead of a picked date; the owner's save callback decides
            // what that means.
            _date = DateTime.MinValue;

            OnSave?.Invoke(XWDateTime.MinValue);
            Dismiss();
        }
    }
}
