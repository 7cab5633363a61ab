/*
 * Holds one project filter in a form the dialog can bind to. SetFilter copies a ProjFilterDoc's
 * type flags, statuses, date choice, user checks and profile into plain properties and then
 * announces every property at once. GetFilter goes the other way: it builds a new ProjFilterDoc
 * from ProjectFilter and overwrites it from those properties. SetFilter only checks users already
 * in UserIDs and only finds profiles already in Profiles, and the constructor leaves both empty,
 * so they must be filled before a filter is shown. UpdateDisplayText and AreFieldsValid both read
 * the current properties; AreFieldsValid reports through its callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	/// <summary>
	/// The project filter dialog: the check boxes, dates, users and profile of one named project filter
	/// (a ProjFilterDoc). SetFilter shows a filter; GetFilter makes one from what is shown.
	/// </summary>
	public class ProjFilterDialogModel : IModel, INotifyPropertyChanged
	{
		public ProjFilterDialogModel(IXm8State xm8State, string name, ProjFilterDoc filter)
		{
			Xm8State = xm8State;
			ProjectFilter = filter ?? new ProjFilterDoc();
			// A null name becomes the empty string, which makes Add true just below; OldFilterName
			// keeps the name as opened while FilterName is edited.
			FilterName = name ?? string.Empty;
			OldFilterName = FilterName;
			// A filter without a name is a new one: saving it adds a filter.
			Add = string.IsNullOrEmpty(FilterName);
			UserIDs = new ObservableCollection<ProjFilterUserItem>();
			Profiles = new List<ProfileItem>();
			SaveEnabled = SaveVisible = true;
			StatReviewEnabled = true;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Most setters here raise nothing, so this is used for DisplayText and for the
		/// all-properties announcement at the end of SetFilter.
		/// </summary>
		private void Changed(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		public IXm8State Xm8State { get; private set; }
		public ProjFilterDoc ProjectFilter { get; private set; }
		public string FilterName { get; set; }
		public string OldFilterName { get; private set; }
		public bool Add { get; private set; }
		public bool DialogAccepted { get; set; }

		public bool ApplyEnabled { get; set; }
		public bool ApplyVisible { get; set; }
		public bool SaveEnabled { get; set; }
		public bool SaveVisible { get; set; }
		public bool OpenVisible { get; set; }

		public bool DateAllChecked { get; set; }
		public bool DateLastChecked { get; set; }
		public bool DateRangeChecked { get; set; }
		public int LastDays { get; set; }
		public XWDateTime DateFrom { get; set; }
		public XWDateTime DateTo { get; set; }

		public bool ShowEstChecked { get; set; }
		public bool ShowAsnChecked { get; set; }
		public bool ShowValChecked { get; set; }
		public bool ShowVal360Checked { get; set; }
		public bool ShowFemaFloodChecked { get; set; }
		public bool ShowPricingTasksChecked { get; set; }

		public bool StatPendChecked { get; set; }
		public bool StatInProgChecked { get; set; }
		public bool StatUploadedChecked { get; set; }
		public bool StatReassgnChecked { get; set; }
		public bool StatCompleteChecked { get; set; }
		public bool StatClosedChecked { get; set; }
		public bool StatReviewChecked { get; set; }
		public bool StatReviewEnabled { get; set; }

		public List<ProfileItem> Profiles { get; set; }
		public int SelectedProfileIndex { get; set; }
		public ObservableCollection<ProjFilterUserItem> UserIDs { get; set; }
		public int SelectedUserIDIndex { get; set; }
		public bool SupressUserUpdate { get; set; }
		public ProjFilterUserItem CurrentUserItem { get; set; }
		public ProjFilterUserItem CurrentUserPlaceholderItem { get; set; }
		public ProjFilterUserItem AllUsersItem { get; set; }
		public int TotalUsers { get; set; }
		public int SelectedUserCount { get; set; }

		private string _displayText;
		public string DisplayText
		{
			get { return _displayText; }
			set { _displayText = value; Changed("DisplayText"); }
		}

		/// <summary>Shows the filter: its types, statuses, dates, users and profile.</summary>
		public void SetFilter(ProjFilterDoc filter)
		{
			ShowEstChecked = filter.Estimates;
			ShowAsnChecked = filter.Assignments;
			ShowValChecked = filter.Valuations;
			ShowVal360Checked = filter.Valuations360;
			ShowFemaFloodChecked = filter.FemaFloods;
			ShowPricingTasksChecked = filter.PricingTasks;

			StatPendChecked = filter.StatusPended;
			StatInProgChecked = filter.StatusInProgress;
			StatUploadedChecked = filter.StatusUploaded;
			StatReassgnChecked = filter.StatusReassigned;
			StatCompleteChecked = filter.StatusCompleted;
			StatClosedChecked = filter.StatusClosed;
			StatReviewChecked = filter.StatusReview;

			DateAllChecked = filter.DateType == ProjFilterDateTypeEnum.AllDates;
			DateRangeChecked = filter.DateType == ProjFilterDateTypeEnum.DateRange;
			DateLastChecked = filter.DateType == ProjFilterDateTypeEnum.PastDays;
			LastDays = filter.NumDays;
			DateFrom = filter.FromDate;
			DateTo = filter.ToDate;

			string[] users = filter.GetUsers();
			// For example, with AllUsers false, IsCurrentUser true and stored users {"B"}, the
			// current-user placeholder, the item for B and CurrentUserItem end up checked, and ALL
			// and all other users end up cleared.
			foreach (var item in UserIDs)
			{
				if (item.IsAllUsers)
					item.IsChecked = filter.AllUsers;
				else if (item.IsCurrentUser)
					item.IsChecked = filter.AllUsers || filter.IsCurrentUser;
				else
					item.IsChecked = filter.AllUsers || users.Contains(item.User) || (filter.IsCurrentUser && item == CurrentUserItem);
			}

			string[] profiles = filter.GetProfiles();
			// The result is -1 when all profiles are wanted, when none are stored, or when the
			// first stored code is missing from Profiles. Any negative index then selects entry 0,
			// which GetFilter reads back as all profiles. Only the first stored profile can be
			// shown.
			int index = filter.AllProfiles || profiles.Length == 0 ? -1 : Profiles.FindIndex(p => p.ProfileCode == profiles[0]);
			SelectedProfileIndex = index < 0 ? 0 : index;

			// Reflection raises PropertyChanged for every public property, including the many
			// whose setters raise nothing, so bound controls refresh in one pass.
			foreach (var property in typeof(ProjFilterDialogModel).GetProperties())
				Changed(property.Name);
			UpdateDisplayText();
		}

		/// <summary>A filter of what the dialog shows.</summary>
		public ProjFilterDoc GetFilter()
		{
			// The new filter starts from ProjectFilter, and each field the dialog shows is then
			// overwritten, so ProjectFilter itself is not changed.
			var filter = new ProjFilterDoc(ProjectFilter);
			filter.Estimates = ShowEstChecked;
			filter.Assignments = ShowAsnChecked;
			filter.Valuations = ShowValChecked;
			filter.Valuations360 = ShowVal360Checked;
			filter.FemaFloods = ShowFemaFloodChecked;
			filter.PricingTasks = ShowPricingTasksChecked;

			filter.StatusPended = StatPendChecked;
			filter.StatusInProgress = StatInProgChecked;
			filter.StatusUploaded = StatUploadedChecked;
			filter.StatusReassigned = StatReassgnChecked;
			filter.StatusCompleted = StatCompleteChecked;
			filter.StatusClosed = StatClosedChecked;
			filter.StatusReview = StatReviewChecked;

			// A checked range wins over past days, and past days wins over all dates. NumDays is
			// stored whatever type is chosen.
			filter.DateType = DateRangeChecked ? ProjFilterDateTypeEnum.DateRange
				: DateLastChecked ? ProjFilterDateTypeEnum.PastDays : ProjFilterDateTypeEnum.AllDates;
			filter.NumDays = LastDays;
			// A null date leaves the value the new filter was built with rather than clearing it.
			if (!ReferenceEquals(DateFrom, null))
				filter.FromDate = DateFrom;
			if (!ReferenceEquals(DateTo, null))
				filter.ToDate = DateTo;

			// When ALL is checked the stored user list is emptied and IsCurrentUser is left as
			// built. Otherwise the placeholder sets IsCurrentUser, and the ALL and placeholder
			// entries are kept out of the stored names.
			bool allUsers = AllUsersItem != null && AllUsersItem.IsChecked;
			filter.AllUsers = allUsers;
			if (!allUsers)
			{
				filter.IsCurrentUser = CurrentUserPlaceholderItem != null && CurrentUserPlaceholderItem.IsChecked;
				filter.SetUsers(UserIDs.Where(u => u.IsChecked && !u.IsAllUsers && !u.IsCurrentUser).Select(u => u.User).ToArray());
			}
			else
				filter.SetUsers(new string[0]);

			// Index 0 and any index outside Profiles mean all profiles. With three profiles, index
			// 2 stores that profile's code, while index 3 or 0 stores an empty list with
			// AllProfiles true.
			bool allProfiles = SelectedProfileIndex <= 0 || SelectedProfileIndex >= Profiles.Count;
			filter.AllProfiles = allProfiles;
			filter.SetProfiles(allProfiles ? new string[0] : new[] { Profiles[SelectedProfileIndex].ProfileCode });
			return filter;
		}

		public void UpdateDisplayText()
		{
			// The text is rebuilt from a fresh GetFilter each time, so it reflects the properties
			// only as of this call.
			DisplayText = GetFilter().ToString();
		}

		/// <summary>A filter needs a name, and a date range that does not end before it starts.</summary>
		public void AreFieldsValid(Action<bool, string> onValidated)
		{
			// The checks run in order, and only the first failure is reported. The range dates are
			// checked only when a date range is chosen. The callback is called exactly once.
			if (string.IsNullOrEmpty(FilterName))
				onValidated(false, RS.PROJ_FILTER_BLANK);
			else if (DateRangeChecked && (ReferenceEquals(DateFrom, null) || DateFrom.IsEmpty || ReferenceEquals(DateTo, null) || DateTo.IsEmpty))
				onValidated(false, RS.PROJ_FILTER_DATE_EMPTY);
			else if (DateRangeChecked && DateTo < DateFrom)
				onValidated(false, RS.PROJ_FILTER_DATE_TO_BEFORE_DATE_FROM);
			else
				onValidated(true, null);
		}

		/// <summary>The dialog keeps nothing between openings, so its closing needs no work here.</summary>
		public static void Closed(bool accepted)
		{
		}
	}

	/// <summary>Sorts profiles by the name the lists show.</summary>
	public class ProfileItemComparer : IComparer<ProfileItem>
	{
		public int Compare(ProfileItem x, ProfileItem y)
		{
			// Null profiles or names compare as null strings, which sort before any name.
			return string.Compare(x?.DisplayName, y?.DisplayName, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
