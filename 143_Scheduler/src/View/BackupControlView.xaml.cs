/*
 * Moves the backup schedule between the presenter's BKSettingDoc and this view's time picker,
 * seven day check boxes and directory browser. DocToControls fills the controls from the document
 * and then runs the two color handlers, so the day group and path field show red or blue for the
 * loaded state. ControlsToDoc rebuilds the document's start time, days and single Backup operation
 * from the controls and stores the result in the presenter's TimerDoc. ValidateFields reports
 * whether the controls hold a complete schedule.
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
	public partial class BackupControlView : ControlBase {
		internal class BackupData {
			bool _sunday;

			public bool Sunday {
				get { return _sunday; }
				set { _sunday = value; }
			}
		}

		public BackupControlView() {
			InitializeComponent();
		}

		public SchedulePresenter Presenter { get { return DataContext as SchedulePresenter; } }

		/// <summary>
		/// False when no backup time is set or no day is checked; otherwise the result is whether
		/// the browser holds a valid path.
		/// </summary>
		public bool ValidateFields() {
			bool validate = false;
			if (Presenter.BackupTime.IsEmpty)
				return validate;
			if (!(bool)_cbSun.IsChecked
				&& !(bool)_cbMon.IsChecked
				&& !(bool)_cbTue.IsChecked
				&& !(bool)_cbWed.IsChecked
				&& !(bool)_cbThu.IsChecked
				&& !(bool)_cbFri.IsChecked
				&& !(bool)_cbSat.IsChecked)
				return validate;
			return browser.IsValidPath;
		}

		public void DocToControls() {
			if (BuildType.Product == BuildProductEnum.Data)
				timeOnlyBackup.MilitaryTime = true;

			browser.Directory = Presenter.Xm8State.InstanceSettings.DataXferbackupPath;

			var settingsDoc = Presenter.BKSettingDoc;
			TimerStartTimeDoc startDoc;
			settingsDoc.StartTimes.GetFirst(out startDoc);
			if (startDoc != null) {
				// Only the first start time is loaded; its hour and minute are placed on 1 January
				// 1900, so only the time of day carries meaning.
				DateTime defaultDateTimeKind = new DateTime(1900, 1, 1, 0, 0, 0);
				XWDateTime defaultTimeDateTime = new XWDateTime(defaultDateTimeKind, SaveFormat.DateTime);
				Presenter.BackupTime = new XWDateTime(defaultTimeDateTime.Year,
					defaultTimeDateTime.Month,
					defaultTimeDateTime.Day,
					startDoc.Hour,
					startDoc.Minute,
					0, SaveFormat.DateTime);
			}

			// Days are stored as three-letter keys, with Thursday as "Thr"; ControlsToDoc writes
			// the same keys, so both sides must change together.
			_cbSun.IsChecked = settingsDoc.Days.Exists("Sun");
			_cbMon.IsChecked = settingsDoc.Days.Exists("Mon");
			_cbTue.IsChecked = settingsDoc.Days.Exists("Tue");
			_cbWed.IsChecked = settingsDoc.Days.Exists("Wed");
			_cbThu.IsChecked = settingsDoc.Days.Exists("Thr");
			_cbFri.IsChecked = settingsDoc.Days.Exists("Fri");
			_cbSat.IsChecked = settingsDoc.Days.Exists("Sat");

			// Null arguments are fine because both handlers read only the controls; this sets the
			// group colors from the loaded values.
			_cbDay_OnCheckChanged(null, null);
			Browser_OnTextInput(null, null);
		}

		public bool ControlsToDoc(IWin32Window owner) {
			// Start Times
			var hour = Presenter.BackupTime.Hour;
			var minute = Presenter.BackupTime.Minute;

			// Start times are cleared first, so an empty backup time leaves the document with no
			// start time at all.
			Presenter.BKSettingDoc.StartTimes.RemoveAll();

			if (Presenter.BackupTime.IsEmpty == false)
				Presenter.BKSettingDoc.StartTimes.Add(new TimerStartTimeDoc(hour, minute));

			if (Presenter.DataXferbackupPath != browser.Directory) {
				Presenter.DataXferbackupPath = browser.Directory;
				Presenter.Xm8State.CoreTables.InstanceData.AddOrUpdate(null,
					InstanceDataType.InstanceSettings,
					Presenter.Xm8State.InstanceSettings);
			}

			//Set LastAttemptComplete to true if backup happens in the past
			DateTime defaultDateTimeKind = new DateTime(1900, 1, 1, hour, minute, 0);
			// True when now is later in the day than the chosen time, e.g. 15:00 against 09:00,
			// marking today's run as already done.
			Presenter.BKSettingDoc.LastAttemptComplete = DateTime.Now.TimeOfDay.CompareTo(defaultDateTimeKind.TimeOfDay) > 0;

			// Operations

			Presenter.BKSettingDoc.Operations.RemoveAll();
			Presenter.BKSettingDoc.Operations.Add(new TimerOperationDoc("Backup"));

			// Days
			Presenter.BKSettingDoc.Days.RemoveAll();
			if ((bool)_cbSun.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Sun"));
			if ((bool)_cbMon.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Mon"));
			if ((bool)_cbTue.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Tue"));
			if ((bool)_cbWed.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Wed"));
			if ((bool)_cbThu.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Thr"));
			if ((bool)_cbFri.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Fri"));
			if ((bool)_cbSat.IsChecked) Presenter.BKSettingDoc.Days.Add(new TimerDayDoc("Sat"));

			// Store doc
			Presenter.TimerDoc.Remove("backup");
			// The old "backup" entry is removed before one built from BKSettingDoc is added, and
			// OrigBKSettingDoc gets another built from it, recording the saved state.
			Presenter.TimerDoc.Add(new TimerSettingDoc(Presenter.BKSettingDoc));
			Presenter.OrigBKSettingDoc = new TimerSettingDoc(Presenter.BKSettingDoc);

			return true;
		}

		/// <summary>
		/// Light steel blue when at least one day is checked, red when none is.
		/// </summary>
		void _cbDay_OnCheckChanged(object sender, EventArgs e) {
			if (((bool)_cbSun.IsChecked) ||
				((bool)_cbMon.IsChecked) ||
				((bool)_cbTue.IsChecked) ||
				((bool)_cbWed.IsChecked) ||
				((bool)_cbThu.IsChecked) ||
				((bool)_cbFri.IsChecked) ||
				((bool)_cbSat.IsChecked))
				Presenter.BackupDayOfWeekColor = Brushes.LightSteelBlue;

			else
				Presenter.BackupDayOfWeekColor = Brushes.Red;
		}

		/// <summary>
		/// A valid path gives light steel blue, an invalid one red.
		/// </summary>
		void Browser_OnTextInput(object sender, EventArgs e) {
			if (browser.IsValidPath)
				Presenter.PathColor = Brushes.LightSteelBlue;

			else
				Presenter.PathColor = Brushes.Red;
		}
	}
}
