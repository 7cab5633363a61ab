/*
 * Shows a date picker dialog seeded from a tick count and title stored in the fragment arguments,
 * and reports the result through the OnSave or OnCanceled callbacks. Create builds the arguments,
 * falling back to today's date when no date, or an empty one, is given. OnCreateDialog reads them
 * back and builds the nested dialog, whose extra neutral button reports a cleared date by passing
 * int.MinValue as year, month and day to OnDateSet. OnDateSet keeps the seed date's time of day
 * and picks a date-only or date-and-time format from the stored flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Core.Sys;
using Shared.Res;
using Object = Java.Lang.Object;

namespace EldeRex.ClaimInfo.Dates
{
    public class DatePickerFragment : Android.Support.V4.App.DialogFragment,
        DatePickerDialog.IOnDateSetListener
    {
        const string ArgTicks = "Ticks";
        const string ArgTitle = "Title";
        const string ArgSavesTime = "SavesTime";

        /// <summary>
        /// Sentinel for the neutral (clear) button; OnDateSet treats a call as a clear only when
        /// year, month and day all equal it.
        /// </summary>
        const int EmptyDate = int.MinValue;

        /// <summary>
        /// Set by the host after Create; both are invoked with ?. so either may be left null.
        /// </summary>
        public Action<XWDateTime> OnSave;
        public Action OnCanceled;
        
        /// <summary>
        /// Seed date; its hour, minute and second carry over into every date OnDateSet reports.
        /// </summary>
        DateTime _date;
        
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            _date = new DateTime(Arguments.GetLong(ArgTicks));
            var title = Arguments.GetString(ArgTitle);
            
            // The platform picker counts months from zero, so a seed in March (3) is shown as
            // month 2, and OnDateSet adds the 1 back.
            Dialog dateTimePickerDialog = new XactDatePickerDialog(
                Activity, this, _date.Year, _date.Month - 1, _date.Day);
            dateTimePickerDialog.SetTitle(title);
            
            return dateTimePickerDialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            OnCanceled?.Invoke();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutLong(ArgTicks, _date.Ticks);
        }
    
        public static DatePickerFragment Create(XWDateTime date = null, string title = null)
        {
            // A null or empty date falls back to midnight today, since DateTime.Now.Date drops the
            // time part.
            long ticks = (date == null || date.IsEmpty)
                ? DateTime.Now.Date.Ticks
                : date.Ticks;
            
            var fragment = new DatePickerFragment();
            var bundle = new Bundle();
            bundle.PutLong(ArgTicks, ticks);
            bundle.PutString(ArgTitle, title);
            // With no date given, SavesTime defaults to true, so the picked value is saved with
            // its time.
            bundle.PutBoolean(ArgSavesTime, date?.SavesTime ?? true);
            fragment.Arguments = bundle;

            return fragment;
        }

        public void OnDateSet(DatePicker view, int year, int month, int day)
        {
            if (year == EmptyDate && month == EmptyDate && day == EmptyDate)
            {
                // The clear path resets the seed and reports XWDateTime.MinValue instead of
                // building a date.
                _date = default(DateTime);
                OnSave?.Invoke(XWDateTime.MinValue);
                return;
            }
            var savesTime = Arguments.GetBoolean(ArgSavesTime);

            // Example: a seed time of 14:30:00 with picker month 5 and day 9 yields month 6, day 9
            // at 14:30:00.
            _date = new DateTime(year, month + 1, day,
                            _date.Hour, _date.Minute, _date.Second);
            OnSave?.Invoke(new XWDateTime(_date, savesTime
                ? SaveFormat.DateTime
                : SaveFormat.Date));
        }

        /// <summary>
        /// http://stackoverflow.com/questions/16519005/neutral-button-not-working-in-timepickerdialog-in-android
        /// </summary>
        class XactDatePickerDialog : DatePickerDialog
        {
            /// <summary>Constructor</summary>
            /// <param name="context">Context.</param>
            public XactDatePickerDialog(Context context, IOnDateSetListener callBack, int year, int month, int day)
                : base(context, callBack, year, month, day)
            {
                // Kept so the neutral click can call the listener directly instead of going
                // through the base date-set handling.
                _callback = callBack;
                // Passing this as the listener routes the neutral click to the OnClick override
                // below.
                SetButton((int) DialogButtonType.Neutral, RS.CLEAR, this);
            }

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                // Set after base.OnCreate, because the buttons can be fetched only once the dialog
                // has been created.
                GetButton((int) DialogButtonType.Positive).ContentDescription = Context.Resources.GetString(Resource.String.OK);
                GetButton((int) DialogButtonType.Negative).ContentDescription = Context.Resources.GetString(Resource.String.Cancel);
                GetButton((int) DialogButtonType.Neutral).ContentDescription = Context.Resources.GetString(Resource.String.Clear);
            }
            
            public override void OnClick(IDialogInterface dialog, int which)
            {
                // The neutral button skips the base handling, which would report the picker's
                // date; it reports the sentinel and closes the dialog itself.
                if (which == (int) DialogButtonType.Neutral)
                {
                    _callback.OnDateSet(DatePicker, EmptyDate, EmptyDate, EmptyDate);
                    Dismiss();
                }
                else
                {
                    base.OnClick(dialog, which);
                }
            }
            private IOnDateSetListener _callback;
        }
    } 
}
