/*
 * Drives the date, time and month/year picker dialogs for field states looked up by id, and writes
 * the chosen value back into the state. Each Show method records the field id as DialogTag and
 * also uses it as the fragment tag. The save callbacks later read DialogTag to find the state
 * through GetStateForId, so SetContextProvider and GetStateForId must be set before any dialog is
 * shown. A date save on a field that also needs a time chains into the time picker under the same
 * tag, and only the final save clears DialogTag. Save and Restore carry the tag across recreation
 * and reattach the callbacks to the dialog found under it.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Core.Sys;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.ClaimInfo.Dates
{
    public class DateTimePickerHelper
    {
        /// <summary>
        /// Bundle key under which Save stores DialogTag and Restore reads it back.
        /// </summary>
        private const string DialogTagKey = "DateTimePickerHelper.DialogTag";

        private IContextProvider _contextProvider;

        /// <summary>
        /// Id of the field whose dialog is open, or null when none is. It also serves as the
        /// fragment tag, so Restore can find the same dialog again.
        /// </summary>
        public string DialogTag { get; private set; }

        /// <summary>
        /// Supplied by the owner to map a field id to its state. It must be set before
        /// ShowTimePicker, ShowMonthYearPicker or any save callback runs, because they call it
        /// without a null check.
        /// </summary>
        public Func<string, IState> GetStateForId { get; set; }

        public void SetContextProvider(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        public void ShowDatePicker(string stateId, XWDateTime dateTime)
        {
            // Without a context provider or fragment manager the request is dropped, and DialogTag
            // is left unchanged.
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null)
            {
                var fragment = DatePickerFragment.Create(dateTime);
                fragment.OnSave = OnDateDialogSave;
                fragment.OnCanceled = OnDateDialogCanceled;

                // Set before Show so that the tag stored by Save matches the tag of the fragment
                // now showing.
                DialogTag = stateId;
                fragment.Show(manager, DialogTag);
            }
        }

        public void ShowTimePicker(string stateId, XWDateTime dateTime)
        {
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null)
            {
                var state = GetStateForId(stateId);
                // The last argument lets the user skip choosing a time when the field does not
                // demand one; see ShouldShowSkipOption.
                var fragment = TimePickerFragment.Create(dateTime, null, false, ShouldShowSkipOption(state));
                fragment.OnSave = OnTimeDialogSave;
                fragment.OnCanceled = OnTimeDialogCanceled;

                DialogTag = stateId;
                fragment.Show(manager, DialogTag);
            }
        }

        public void ShowMonthYearPicker(string stateId, XWDateTime dateTime)
        {
            var manager = _contextProvider?.GetFragmentManager();
            if (manager != null)
            {
                var state = StateCastUtility.ToDateTimeFieldState(GetStateForId(stateId));
                // The month column appears only for MonthYear fields; any other value type gets a
                // year-only picker. Its result goes through OnDateDialogSave, like a plain date.
                var fragment = MonthYearPickerFragment.Create(dateTime, state.DateValueType == DateValueType.MonthYear);
                fragment.OnSave = OnDateDialogSave;
                fragment.OnCanceled = OnDateDialogCanceled;

                DialogTag = stateId;
                fragment.Show(manager, DialogTag);
            }
        }

        /// <summary>
        /// Returns false for any state that is neither of the two date kinds, including null.
        /// </summary>
        private bool ShouldShowSkipOption(IState state)
        {
            var result = false;

            if (state is DateTimeFieldState dateTimeState)
            {
                result = !dateTimeState.IsTimeRequired;
            }
            else if (state is CheckboxDateFieldState checkboxDateState)
            {
                result = !checkboxDateState.ShowTime;
            }

            return result;
        }

        public void OnDateDialogSave(XWDateTime dateTime)
        {
            var state = GetStateForId(DialogTag);
            if (state is DateTimeFieldState dateTimeState)
            {
                // A non-empty date on a DateTime field is not stored yet. The time picker opens
                // with the chosen date, and OnTimeDialogSave writes the combined value. An empty
                // date is stored directly, which clears the field without asking for a time.
                if (dateTimeState.DateValueType == DateValueType.DateTime && !dateTime.IsEmpty)
                {
                    ShowTimePicker(DialogTag, dateTime);
                }
                else
                {
                    // Cleared before ValChanged fires, so a listener reacting to the change sees
                    // no dialog pending.
                    DialogTag = null;
                    dateTimeState.Error = null;
                    dateTimeState.Val = dateTime;
                    dateTimeState.ValChanged?.Invoke(dateTimeState.Id);
                    // Format is refreshed from DateValueType after the change has been announced.
                    dateTimeState.Format = GetDateFormat(dateTimeState.DateValueType);
                }
            }
            else if (state is CheckboxDateFieldState checkboxDateState)
            {
                if (checkboxDateState.ShowTime && !dateTime.IsEmpty)
                {
                    ShowTimePicker(DialogTag, dateTime);
                }
                else
                {
                    DialogTag = null;
                    checkboxDateState.Error = null;
                    // Only the date part of the checkbox value is replaced; IsChecked keeps
                    // whatever the user set.
                    checkboxDateState.Val.Date = dateTime;
                    checkboxDateState.ValChanged?.Invoke(checkboxDateState.Id);
                }
            }
        }

        public void OnDateDialogCanceled()
        {
            DialogTag = null;
        }

        public void OnTimeDialogSave(XWDateTime dateTime)
        {
            // Drops the seconds so that stored times are whole minutes, e.g. 14:30:45 becomes
            // 14:30:00.
            dateTime = dateTime.AddSeconds(-dateTime.Second);

            var state = GetStateForId(DialogTag);
            if (state is DateTimeFieldState dateTimeState)
            {
                DialogTag = null;
                dateTimeState.Error = null;
                dateTimeState.Val = dateTime;
                dateTimeState.ValChanged?.Invoke(dateTimeState.Id);
                dateTimeState.Format = GetDateFormat(dateTimeState.DateValueType);
            }
            else if (state is CheckboxDateFieldState checkboxDateState)
            {
                DialogTag = null;
                checkboxDateState.Error = null;
                checkboxDateState.Val.Date = dateTime;
                checkboxDateState.ValChanged?.Invoke(checkboxDateState.Id);
            }
        }

        public void OnTimeDialogCanceled()
        {
            DialogTag = null;
        }

        public void Restore(Bundle state = null)
        {
            // Without a bundle, the tag already held in memory is kept, so a caller can reconnect
            // dialogs after rebuilding its own view.
            DialogTag = state?.GetString(DialogTagKey) ?? DialogTag;
            if (DialogTag != null)
            {
                var fragmentManager = _contextProvider?.GetFragmentManager();
                var fragment = fragmentManager?.FindFragmentByTag(DialogTag);
                // The fragment type decides which callbacks are attached; the month/year dialog
                // shares the date callbacks, as in ShowMonthYearPicker. If no fragment is found
                // under the tag, nothing is attached and DialogTag stays set.
                if (fragment is DatePickerFragment dateFragment)
                {
                    dateFragment.OnSave = OnDateDialogSave;
                    dateFragment.OnCanceled = OnDateDialogCanceled;
                }
                else if (fragment is TimePickerFragment timeFragment)
                {
                    timeFragment.OnSave = OnTimeDialogSave;
                    timeFragment.OnCanceled = OnTimeDialogCanceled;
                }
                else if (fragment is MonthYearPickerFragment monthYearFragment)
                {
                    monthYearFragment.OnSave = OnDateDialogSave;
                    monthYearFragment.OnCanceled = OnDateDialogCanceled;
                }
            }
        }

        public void Save(Bundle state)
        {
            if (state != null)
            {
                state.PutString(DialogTagKey, DialogTag);
            }
        }

        /// <summary>
        /// Maps a value type to a .NET format string, e.g. Date gives the culture's short date
        /// pattern "d". DateTime and any other type get null.
        /// </summary>
        public static string GetDateFormat(DateValueType dateValueType)
        {
            switch (dateValueType)
            {
                case DateValueType.Date:
                    return "d";
                case DateValueType.MonthYear:
                    return "MMMM yyyy";
                case DateValueType.Year:
                    return "yyyy";
                default:
                    return null;
            }
        }
    }
}
