/*
 * Wraps the platform time picker in a fragment that passes its start time, title, 24-hour mode and
 * skip option through Arguments as a tick count. The chosen time is reported through OnSave, and a
 * cancel is reported through OnCanceled. A nested dialog subclass labels the buttons for
 * accessibility and routes the negative and optional neutral buttons to the fragment's cancel and
 * skip handlers. Picking a time yields a date-and-time value, while skipping yields only the date
 * with its time cleared.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Dialogs
{
    public class TimePickerFragment: Android.Support.V4.App.DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        private const string ArgTicks = "Ticks";
        private const string ArgTitle = "Title";
        private const string Arg24HourView = "24HourView";
        private const string ArgShowSkipOption = "ShowSkipOption";

        public Action<Core.Sys.XWDateTime> OnSave;
        public Action OnCanceled;

        private DateTime _date;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreateDialog(savedInstanceState);

            // The hour and minute shown come from this tick value, and the date part is kept so
            // OnTimeSet and OnSkip can rebuild the result on the same day.
            _date = new DateTime((long) Arguments.GetLong(ArgTicks));
            var titleString = Arguments.GetString(ArgTitle);
            var is24View = Arguments.GetBoolean(Arg24HourView);
            var showSkip = Arguments.GetBoolean(ArgShowSkipOption);

            var dialog = new XactTimePickerDialog(Activity, this, _date.Hour, _date.Minute, is24View, showSkip,
                (d) => { OnCancel(d); }, OnSkip);
            dialog.SetTitle(titleString);
            return dialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            dialog.Dismiss();
            OnCanceled?.Invoke();
        }

        private void OnSkip(IDialogInterface dialog)
        {
            // Drops the time part and reports the value with the Date format, so a skipped time
            // becomes midnight of the same day.
            _date = new DateTime(_date.Year, _date.Month, _date.Day);
            OnSave?.Invoke(new Core.Sys.XWDateTime(_date, Core.Sys.SaveFormat.Date));
            dialog.Dismiss();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutLong(ArgTicks, _date.Ticks);
        }

        public static TimePickerFragment Create(Core.Sys.XWDateTime date = null, string title = null, bool is24HourView = false, bool showSkipOption = false)
        {
            long ticks;

            // With no date, or an empty one, the picker opens at the current time of day.
            if (date == null || date.IsEmpty)
                ticks = DateTime.Now.Ticks;
            else
            {
                ticks = date.Ticks;
                // For some reason we need to add the time difference to get the correct value in the dialog
                if(date.SaveFormat == Core.Sys.SaveFormat.Date)
                    ticks += DateTime.Now.TimeOfDay.Ticks;
            }

            var args = new Bundle();
            args.PutLong(ArgTicks, ticks);
            args.PutString(ArgTitle, title);
            args.PutBoolean(Arg24HourView, is24HourView);
            args.PutBoolean(ArgShowSkipOption, showSkipOption);

            var timePicker = new TimePickerFragment {Arguments = args};

            return timePicker;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // Only the hour and minute change; the year, month, day and seconds are kept from the
            // starting value.
            _date = new DateTime(_date.Year, _date.Month, _date.Day, hourOfDay, minute, _date.Second);
            OnSave?.Invoke(new Core.Sys.XWDateTime(_date, Core.Sys.SaveFormat.DateTime));
        }

        private class XactTimePickerDialog : TimePickerDialog, View.IOnClickListener
        {
            private readonly Action<IDialogInterface> OnCancel;
            private readonly Action<IDialogInterface> OnSkip;
            private readonly bool _showSkipOption;

            public XactTimePickerDialog(Context context, IOnTimeSetListener callBack, int hourOfDay, int minute,
                bool is24HourView, bool showSkipOption, Action<IDialogInterface> onCancel, Action<IDialogInterface> onSkip)
                : base(context, callBack, hourOfDay, minute, is24HourView)
            {
                OnCancel = onCancel;
                OnSkip = onSkip;
                _showSkipOption = showSkipOption;
            }

            protected override void OnCreate (Bundle savedInstanceState) 
		    {
			    base.OnCreate(savedInstanceState);

                GetButton((int)DialogButtonType.Positive).ContentDescription = Context.Resources.GetString(Resource.String.hintOkButton);

                var negativeBtn = GetButton((int)DialogButtonType.Negative);
                negativeBtn.ContentDescription = Context.Resources.GetString(Resource.String.hintCancelButton);
                // Replacing the negative button's click listener sends Cancel through the OnCancel
                // callback instead of the platform's own handling.
                negativeBtn.SetOnClickListener(this);

			    if ( _showSkipOption )
			    {
				    var neutralBtn = GetButton((int)DialogButtonType.Neutral);
                    neutralBtn.ContentDescription = Context.Resources.GetString(Resource.String.hintSkipButton);
				    neutralBtn.Text = Shared.Res.RS.SKIP;
				    neutralBtn.Visibility = ViewStates.Visible;
                    neutralBtn.SetOnClickListener(this);
			    }
		    }

            public void OnClick(View v)
            {
                // Only the negative and neutral buttons use this listener, so any other view that
                // arrives here is the Skip button.
                if (v == GetButton((int)DialogButtonType.Negative))
                {
                    OnCancel?.Invoke(this);
                }
                else
                {
                    OnSkip?.Invoke(this);
                }
            }
        } // End XactTimePickerDialog class

    }
}
