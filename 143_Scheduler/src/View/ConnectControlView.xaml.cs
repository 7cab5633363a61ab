/*
 * Moves the connection schedule between the presenter's XNetSettingDoc and this view's time
 * picker, day check boxes and Send, Receive and Feedback boxes. DocToControls loads the first
 * start time, the days and the operations, hides Feedback for some setups and refreshes the group
 * colors. ControlsToDoc writes them back, computes Later as the next scheduled run through
 * SetLater, and replaces the "xNet" entry in the presenter's TimerDoc. ValidateFields accepts a
 * disabled view outright and otherwise needs a time, a day and an operation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Scheduler.Presenter;

namespace Scheduler.View {
	public partial class ConnectControlView : ControlBase {
		public ConnectControlView() {
			InitializeComponent();
		}

		SchedulePresenter Presenter { get { return DataContext as SchedulePresenter; } }

		public bool ValidateFields() {
			if (IsEnabled == false)
				return true;
			bool validate = false;
			if (Presenter.ConnectTime.IsEmpty)
				return validate;
			if (!(bool)_cbSun.IsChecked
				&& !(bool)_cbMon.IsChecked
				&& !(bool)_cbTue.IsChecked
				&& !(bool)_cbWed.IsChecked
				&& !(bool)_cbThu.IsChecked
				&& !(bool)_cbFri.IsChecked
				&& !(bool)_cbSat.IsChecked)
				return validate;
			if (!(bool)_cbSend.IsChecked
				&& !(bool)_cbReceive.IsChecked
				&& !(bool)_cbFeedbacks.IsChecked)
				return validate;
			return true;
		}

		public void DocToControls() {
			if (BuildType.Product == BuildProductEnum.Data)
				timeOnlyControlCon.MilitaryTime = true;

			TimerSettingDoc settingsDoc = Presenter.XNetSettingDoc;

			TimerStartTimeDoc startDoc;
			settingsDoc.StartTimes.GetFirst(out startDoc);
			if (startDoc != null) {
				DateTime defaultDateTimeKind = new DateTime(1900, 1, 1, 0, 0, 0);
				XWDateTime defaultTimeDateTime = new XWDateTime(defaultDateTimeKind, SaveFormat.DateTime);
				Presenter.ConnectTime = new XWDateTime(defaultTimeDateTime.Year,
					defaultTimeDateTime.Month,
					defaultTimeDateTime.Day,
					startDoc.Hour,
					startDoc.Minute,
					0, SaveFormat.DateTime);
			}

			_cbSun.IsChecked = settingsDoc.Days.Exists("Sun");
			_cbMon.IsChecked = settingsDoc.Days.Exists("Mon");
			_cbTue.IsChecked = settingsDoc.Days.Exists("Tue");
			_cbWed.IsChecked = settingsDoc.Days.Exists("Wed");
			_cbThu.IsChecked = settingsDoc.Days.Exists("Thr");
			_cbFri.IsChecked = settingsDoc.Days.Exists("Fri");
			_cbSat.IsChecked = settingsDoc.Days.Exists("Sat");
			_cbSend.IsChecked = settingsDoc.Operations.Exists("Send");
			_cbReceive.IsChecked = settingsDoc.Operations.Exists("Receive");
			_cbFeedbacks.IsChecked = settingsDoc.Operations.Exists("Feedback");

			// Feedback is hidden when Collections is available or the company type is MasterData;
			// its state is read again only while it stays visible.
			if (Presenter.Xm8State.IsAvailable(AvailableEnum.Collections) || Presenter.Xm8State.CompanyType == CompanyTypeEnum.MasterData)
				_cbFeedbacks.Visibility = Visibility.Hidden;
			if (_cbFeedbacks.IsVisible)
				_cbFeedbacks.IsChecked = settingsDoc.Operations.Exists("Feedback");

			_cbDay_OnCheckChanged(null, null);
			item_CheckedUnchecked(null, null);
		}

		public bool ControlsToDoc(IWin32Window owner) {
			// Start Times
			var hour = Presenter.ConnectTime.Hour;
			var minute = Presenter.ConnectTime.Minute;

			Presenter.XNetSettingDoc.StartTimes.RemoveAll();
			if (Presenter.ConnectTime.IsEmpty == false)
				Presenter.XNetSettingDoc.StartTimes.Add(new TimerStartTimeDoc(hour, minute));

			DateTime defaultDateTimeKind = new DateTime(1900, 1, 1, hour, minute, 0);
			// True when the current time of day has passed the chosen time; when it has not, the
			// retry counter starts over at zero.
			Presenter.XNetSettingDoc.LastAttemptComplete = DateTime.Now.TimeOfDay.CompareTo(defaultDateTimeKind.TimeOfDay) > 0;

			//reset retries counter to 0 if last attempt complete = false
			if (!Presenter.XNetSettingDoc.LastAttemptComplete)
				Presenter.XNetSettingDoc.LastAttemptRetries = 0;

			// Operations

			Presenter.XNetSettingDoc.Operations.RemoveAll();
			if ((bool)_cbReceive.IsChecked) Presenter.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Receive"));
			if ((bool)_cbSend.IsChecked) Presenter.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Send"));
			if ((bool)_cbFeedbacks.IsChecked) Presenter.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Feedback"));

			// Days
			Presenter.XNetSettingDoc.Days.RemoveAll();
			if ((bool)_cbSun.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Sun"));
			if ((bool)_cbMon.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Mon"));
			if ((bool)_cbTue.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Tue"));
			if ((bool)_cbWed.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Wed"));
			if ((bool)_cbThu.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Thr"));
			if ((bool)_cbFri.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Fri"));
			if ((bool)_cbSat.IsChecked) Presenter.XNetSettingDoc.Days.Add(new TimerDayDoc("Sat"));

			// Days must be rebuilt before this check: with none, Later is reset to an empty
			// XWDateTime, otherwise SetLater finds the next run from the check boxes.
			if (Presenter.XNetSettingDoc.Days.Count == 0)
				Presenter.XNetSettingDoc.Later = new XWDateTime();
			else
				SetLater();

			// Store doc
			Presenter.TimerDoc.Remove("xNet");
			Presenter.TimerDoc.Add(new TimerSettingDoc(Presenter.XNetSettingDoc));
			Presenter.OrigXnetSettingDoc = new TimerSettingDoc(Presenter.XNetSettingDoc);

			return true;
		}

		/// <summary>
		/// Only Receive and Send turn this group blue; Feedback is not considered here.
		/// </summary>
		void item_CheckedUnchecked(object sender, RoutedEventArgs e) {
			if ((bool)_cbReceive.IsChecked ||
				(bool)_cbSend.IsChecked)
				Presenter.ConnectionOperationsColor = Brushes.LightSteelBlue;

			else
				Presenter.ConnectionOperationsColor = Brushes.Red;
		}

		/// <summary>
		/// Finds the first checked day at or after the next possible run and stores that date, at
		/// the chosen time, in Later.
		/// </summary>
		void SetLater() {
			// Indexed Sunday = 0 to Saturday = 6, matching the index computed into startOfWeek.
			var cbSelectedDays = new[] { _cbSun, _cbMon, _cbTue, _cbWed, _cbThu, _cbFri, _cbSat };

			// Get the desired time of day
			var hour = Presenter.ConnectTime.Hour;
			var minute = Presenter.ConnectTime.Minute;
			var timeNow = DateTime.Now;
			var timeToCheck = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, hour, minute, 0);
			// Start ahead of the first day
			var scheduledToday = (timeToCheck < timeNow);
			var startOfWeek = 0;

			switch (timeNow.DayOfWeek) {
				case DayOfWeek.Sunday:
					startOfWeek = (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Monday:
					startOfWeek = 1 + (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Tuesday:
					startOfWeek = 2 + (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Wednesday:
					startOfWeek = 3 + (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Thursday:
					startOfWeek = 4 + (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Friday:
					startOfWeek = 5 + (scheduledToday ? 1 : 0);
					break;
				case DayOfWeek.Saturday:
					// Saturday with the time already passed wraps round to Sunday, index 0.
					startOfWeek = (scheduledToday ? 0 : 6);
					break;
			}

			// Example: Wednesday 14:00 with time 09:00 gives startOfWeek 4; with only Monday
			// checked, i reaches 4 at index 1 and Later is today plus 5 days, next Monday 09:00.
			// If the time has not passed, i = 0 can select today itself. With no box checked the
			// loop ends without touching Later.
			for (int i = 0; i != 7; ++i)
				if ((bool)cbSelectedDays[(startOfWeek + i + 7) % 7].IsChecked) {
					var dateToCheck = timeToCheck.AddDays(i + (scheduledToday ? 1 : 0));
					Presenter.XNetSettingDoc.Later = new XWDateTime(dateToCheck, SaveFormat.DateTime);
					return;
				}
		}

		/// <summary>
		/// Light steel blue with any day checked, red with none.
		/// </summary>
		void _cbDay_OnCheckChanged(object sender, RoutedEventArgs e) {
			if (((bool)_cbSun.IsChecked) ||
				((bool)_cbMon.IsChecked) ||
				((bool)_cbTue.IsChecked) ||
				((bool)_cbWed.IsChecked) ||
				((bool)_cbThu.IsChecked) ||
				((bool)_cbFri.IsChecked) ||
				((bool)_cbSat.IsChecked))
				Presenter.ConnectDayOfWeekColor = Brushes.LightSteelBlue;

			else
				Presenter.ConnectDayOfWeekColor = Brushes.Red;
		}

	}
}
