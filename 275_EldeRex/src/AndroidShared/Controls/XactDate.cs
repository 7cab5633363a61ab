/*
 * Provides a tappable text view that holds an XWDateTime and edits it through a date picker,
 * followed by a time picker when ShowTime is set. A tap calls OnClick and then ShowDatePicker.
 * OnDateSave stores the date and either opens the time picker or raises OnDateTimeSaved.
 * OnTimeSave drops the seconds and raises the event. The displayed text is rebuilt by Update from
 * DisplayFormatString or the short date and time patterns. Whether a picker is open is saved in
 * the instance state, so after a restore the picker fragments still open under their tags get this
 * instance's callbacks reattached.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Sys;
using System;
using System.Globalization;
using EldeRex;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.ClaimInfo.Dates;
using Android.OS;

namespace EldeRex.AndroidShared.Controls
{
    public class XactDate : XactTextView, VelroFenTextViewListener
    {
        /// <summary>
        /// The picker callbacks write this field directly, which skips the Date setter's Update, so
        /// the text is refreshed once at the end of the chain.
        /// </summary>
        private XWDateTime _date;
        /// <summary>
        /// True while a picker shown by this control is open. It is persisted so that
        /// OnRestoreInstanceState knows to look for the fragments.
        /// </summary>
        private bool _isShowingDialog;

        private const string DateDlgTag = "DateDlg";
        private const string TimeDlgTag = "TimeDlg";
        private const string OriginalParcelable = "OriginalParcelable";
        private const string IsShowingDialog = "IsShowingDlg";

        /// <summary>
        /// Raised after the final picker step, including a cancelled time step, with the stored
        /// date.
        /// </summary>
        public Action<XactDate, XWDateTime> OnDateTimeSaved;

        public XWDateTime Date {
            get => _date;
            set {
                _date = value;
                Update();
            }
        }

        public string DisplayFormatString { get; set; }
        public bool ShowTime { get; set; }
        public bool IsTimeRequired { get; set; }
        public bool RequireDateInPast { get; set; }

        public enum XactDateState
        {
            Default,
            Error
        }

        public override DataEntryType DataEntryType => DataEntryType.Touch;

        public XactDate (Context context) : base (context)
        {
            Initialize (null);
        }

        public XactDate (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            Initialize (attrs);
        }

        public XactDate (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            Initialize (attrs);
        }

        /// <summary>
        /// Wraps the base state in a Bundle under OriginalParcelable, next to the dialog flag.
        /// </summary>
        protected override IParcelable OnSaveInstanceState ()
        {
            var bundle = new Bundle ();

            bundle.PutParcelable (OriginalParcelable, base.OnSaveInstanceState ());
            bundle.PutBoolean (IsShowingDialog, _isShowingDialog);
            return bundle;
        }

        protected override void OnRestoreInstanceState (IParcelable state)
        {
            // Only a Bundle produced by OnSaveInstanceState is unwrapped; any other state goes to
            // the base unchanged.
            var bundle = state as Bundle;
            if (bundle != null) {
                _isShowingDialog = bundle.GetBoolean (IsShowingDialog);
                state = (Android.OS.IParcelable)bundle.GetParcelable (OriginalParcelable);
            }

            base.OnRestoreInstanceState (state);

            // The fragments come back after a restore without this instance's delegates, so they
            // are looked up and rewired here.
            SetUpDialogListeners ();
        }

        private void Initialize(IAttributeSet attrs)
        {
            ShowTime = true;
            RequireDateInPast = true;
            // Goes through the setter, so Update runs with the default formatting because
            // DisplayFormatString is still null.
            Date = new XWDateTime();

            Orientation = Android.Widget.Orientation.Vertical;

            // Registers this view as its own click listener, which routes taps to OnClick.
            SetListener(this);
            Update();
        }

        private void SetUpDialogListeners()
        {
            if (_isShowingDialog) {
                // The lookup uses the same tags passed to Show. With no FragmentManager, nothing
                // is reattached.
                var datePickerFragment = FragmentManager?.FindFragmentByTag (DateDlgTag) as DatePickerFragment;
                if (datePickerFragment != null) {
                    datePickerFragment.OnSave = OnDateSave;
                    datePickerFragment.OnCanceled = OnDateCanceled;
                }

                var timePickerFragment = FragmentManager?.FindFragmentByTag (TimeDlgTag) as TimePickerFragment;
                if (timePickerFragment != null) {
                    timePickerFragment.OnSave = OnTimeSave;
                    timePickerFragment.OnCanceled = OnTimeCanceled;
                }
            }
        }

        private void ShowDatePicker()
        {
            var dialog = DatePickerFragment.Create(Date, null);
            dialog.OnSave = OnDateSave;
            dialog.OnCanceled = OnDateCanceled;
            // Without a FragmentManager the dialog is never shown and the flag stays false.
            if (FragmentManager != null) {
                dialog.Show(FragmentManager, DateDlgTag);
                _isShowingDialog = true;
            }
        }

        private void ShowTimePicker(XWDateTime date)
        {
            var dialog = TimePickerFragment.Create(date, null, false, !IsTimeRequired);
            dialog.OnSave = OnTimeSave;
            dialog.OnCanceled = OnTimeCanceled;
            if (FragmentManager != null) {
                dialog.Show(FragmentManager, TimeDlgTag);
                _isShowingDialog = true;
            }
        }

        private void OnDateSave(XWDateTime date)
        {
            _isShowingDialog = false;

            // When ShowTime is set, the date is stored but the text is not refreshed yet. The time
            // picker starts from this date, and ShowTimePicker sets the flag back to true.
            _date = date;
            if (ShowTime) {
                ShowTimePicker(date);
                return;
            }

            // Listeners are notified before the displayed text is refreshed.
            OnDateTimeSaved?.Invoke(this, Date);

            Update();
        }

        private void OnDateCanceled()
        {
            _isShowingDialog = false;
        }

        private void OnTimeSave(XWDateTime date)
        {
            _isShowingDialog = false;
            
            // Removes the seconds, e.g. 10:15:42 plus -42 seconds gives 10:15:00.
            _date = date.AddSeconds(0 - date.Second);

            OnDateTimeSaved?.Invoke(this, Date);
            
            Update();
        }

        private void OnTimeCanceled()
        {
            // Cancelling the time step still reports the date picked in the date step, which
            // OnDateSave already stored. Cancelling the date step reports nothing.
            OnDateTimeSaved?.Invoke(this, Date);

            _isShowingDialog = false;
            Update();
        }

        private void Update()
        {
            // An empty date displays as blank text.
            Text = Date.IsEmpty ? string.Empty : GetFormattedDate();
        }

        private string GetFormattedDate()
        {
            var dateToDisplay = Date.DateTime;
            if (DisplayFormatString != null) {
                // A custom format uses the culture from Preferences.CultureCode, while the default
                // patterns below use the current thread culture.
                return dateToDisplay.ToString(DisplayFormatString, new CultureInfo(Preferences.Instance.CultureCode));
            }
            if (ShowTime) {
                // Gives the short date pattern, a space, then the short time pattern.
                return dateToDisplay.ToString("d") + string.Format(" {0}", dateToDisplay.ToString("t"));
            }

            return dateToDisplay.ToString("d");
        }

        public void OnClick(XactTextView view)
        {
            ShowDatePicker();
        }
    }
}
