/*
 * Drives the project-filter editing dialog by exposing the model's filter fields to the view and
 * loading its choice lists. The constructor runs an asynchronous chain: users are loaded first,
 * then profiles, and only then is the saved filter applied. Applying the filter last matters
 * because it checks items in both lists. The user list carries two extra rows, an all-users row
 * and a current-user row, which are kept in step with the real user rows through a shared
 * checked-user count. Pressing OK validates, then saves under an exclusive lock on the filter
 * record, and the form closes only after a successful save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data.Res;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
	public class ProjFilterDialogPresenter : PresenterDialog<ProjFilterDialogModel>
	{

		#region Properties

		public string[] ProfileSedTag { get; set; }

		#region From Model

		public string UserIDLabel
		{
			get { return RS.XS_USER; }
		}
		public bool ApplyEnabled
		{
			get { return this._model.ApplyEnabled; }
			set { this._model.ApplyEnabled = value; }
		}
		public int LastDays
		{
			get { return this._model.LastDays; }
			set { this._model.LastDays = value; }
		}
		public XWDateTime DateTo
		{
			get { return this._model.DateTo; }
			set { this._model.DateTo = value; }
		}
		public XWDateTime DateFrom
		{
			get { return this._model.DateFrom; }
			set { this._model.DateFrom = value; }
		}
		/// <summary>
		/// True when the state reports the flood data feature as available, so the view can show or
		/// hide the flood option without reading the model itself.
		/// </summary>
		public bool HasFemaFlood
		{
			get { return this._model.Xm8State.IsAvailable(AvailableEnum.AVAIL_FEMA_FLOODS); }
		}
		public bool DateRangeChecked
		{
			get { return this._model.DateRangeChecked; }
			set { this._model.DateRangeChecked = value; }
		}
		public bool DateLastChecked
		{
			get { return this._model.DateLastChecked; }
			set { this._model.DateLastChecked = value; }

		}
		public bool DateAllChecked
		{
			get { return this._model.DateAllChecked; }
			set { this._model.DateAllChecked = value; }
		}
		public bool ShowPricingTasksChecked
		{
			get { return this._model.ShowPricingTasksChecked; }
			set { this._model.ShowPricingTasksChecked = value; }
		}
		public bool ShowFemaFloodChecked
		{
			get { return this._model.ShowFemaFloodChecked; }
			set { this._model.ShowFemaFloodChecked = value; }
		}
		public bool ShowValChecked
		{
			get { return this._model.ShowValChecked; }
			set { this._model.ShowValChecked = value; }
		}
		public bool ShowVal360Checked {
			get { return this._model.ShowVal360Checked; }
			set { this._model.ShowVal360Checked = value; }
		}
		public bool ShowAsnChecked
		{
			get { return this._model.ShowAsnChecked; }
			set { this._model.ShowAsnChecked = value; }
		}
		public bool ShowEstChecked
		{
			get { return this._model.ShowEstChecked; }
			set { this._model.ShowEstChecked = value; }
		}
		public bool StatPendChecked
		{
			get { return this._model.StatPendChecked; }
			set { this._model.StatPendChecked = value; }
		}
		public bool StatUploadedChecked
		{
			get { return this._model.StatUploadedChecked; }
			set { this._model.StatUploadedChecked = value; }
		}
		public bool StatClosedChecked
		{
			get { return this._model.StatClosedChecked; }
			set { this._model.StatClosedChecked = value; }
		}
		public bool StatReviewChecked
		{
			get { return this._model.StatReviewChecked; }
			set { this._model.StatReviewChecked = value; }
		}
		public bool StatReviewEnabled
		{
			get { return this._model.StatReviewEnabled; }
			set { this._model.StatReviewEnabled = value; }
		}
		public bool StatCompleteChecked
		{
			get { return this._model.StatCompleteChecked; }
			set { this._model.StatCompleteChecked = value; }
		}
		public bool StatReassgnChecked
		{
			get { return this._model.StatReassgnChecked; }
			set { this._model.StatReassgnChecked = value; }
		}
		public bool StatInProgChecked
		{
			get { return this._model.StatInProgChecked; }
			set { this._model.StatInProgChecked = value; }
		}
		public bool SaveEnabled
		{
			get { return this._model.SaveEnabled; }
			set { this._model.SaveEnabled = value; }
		}
		public bool SaveVisible
		{
			get { return this._model.SaveVisible; }
			set { this._model.SaveVisible = value; }
		}
		public bool OpenVisible
		{
			get { return this._model.OpenVisible; }
			set { this._model.OpenVisible = value; }
		}
		public bool ApplyVisible
		{
			get { return this._model.ApplyVisible; }
			set { this._model.ApplyVisible = value; }
		}
		public bool ShowUploadedStatus { get; private set; }
		public String FilterName
		{
			get { return this._model.FilterName; }
			set { this._model.FilterName = value; }
		}
		public int SelectedProfileIndex
		{
			get { return this._model.SelectedProfileIndex; }
			set { this._model.SelectedProfileIndex = value; }
		}
		public int SelectedUserIDIndex
		{
			get { return this._model.SelectedUserIDIndex; }
			set { this._model.SelectedUserIDIndex = value; }
		}
		/// <summary>
		/// Replacing the whole list raises a change notification explicitly so that bound lists
		/// refresh to the new instance.
		/// </summary>
		public List<ProfileItem> Profiles
		{
			get { return this._model.Profiles; }
			set
			{
				this._model.Profiles = value;
				OnChange(() => this.Profiles);
			}
		}
		public ObservableCollection<ProjFilterUserItem> UserIDs
		{
			get { return this._model.UserIDs; }
			set { this._model.UserIDs = value; OnChange(() => this.UserIDs); }
		}
		public IXm8State Xm8State { get { return this._model.Xm8State; } }
		public string DisplayText
		{
			get { return this._model.DisplayText; }
			set { this._model.DisplayText = value; }
		}

		#endregion

		#region From Model internals

		/// <summary>
		/// Re-entrancy guard for UserItemPropertyChanged; it lives in the model so the model can
		/// also silence the handler while it checks items itself.
		/// </summary>
		private bool SupressUserUpdate
		{
			get { return this._model.SupressUserUpdate; }
			set { this._model.SupressUserUpdate = value; }
		}
		internal ProjFilterUserItem CurrentUserItem
		{
			get { return this._model.CurrentUserItem; }
			set { this._model.CurrentUserItem = value; }
		}
		internal ProjFilterUserItem CurrentUserPlaceholderItem
		{
			get { return this._model.CurrentUserPlaceholderItem; }
			set { this._model.CurrentUserPlaceholderItem = value; }
		}
		internal ProjFilterUserItem AllUsersItem
		{
			get { return this._model.AllUsersItem; }
			set { this._model.AllUsersItem = value; }
		}
		/// <summary>
		/// Number of real user rows, counted before the two placeholder rows are inserted; the
		/// all-users row is checked exactly when the selected count reaches this.
		/// </summary>
		private int TotalUsers
		{
			get { return this._model.TotalUsers; }
			set { this._model.TotalUsers = value; }
		}

		#endregion

		public DelegateShowWarning EventShowWarning { get; set; }

		#endregion

		#region Construction

		/// <summary>
		/// Model property changes are forwarded as presenter change notifications. Both lists are
		/// created empty before loading starts, so bindings and the load callbacks never see null.
		/// </summary>
		public ProjFilterDialogPresenter(ProjFilterDialogModel model)
			: base(model)
		{
			//	Handle   our   forms   INotifyPropertyChanged   events
			_model.PropertyChanged += (sender, e) => base.OnChange(e.PropertyName);

			//	Do   some   initialization   that    we   know   we   need
			UserIDs = new ObservableCollection<ProjFilterUserItem>();
			Profiles = new List<ProfileItem>();

			// Load   the   users,   then   the   profiles,   then   apply   the   filter
			this.GetUserIDs(()   =>
			{
				this.GetProfiles(()   =>
				{
					this._model.SetFilter(this._model.ProjectFilter);
				});
			});
		}

		public override void Initialized()
		{
			TestEvents();
		}

		private void TestEvents() {
		}

		#endregion

		#region Event Notifications

		/// <summary>
		/// Fills UserIDs from the estimate table, sorted by user code, with the all-users row at
		/// index 0 and the current-user row at index 1, then calls the continuation.
		/// </summary>
		private void GetUserIDs(Action onGotUserIdsComplete)
		{
			UserIDs.Clear();

			// This availability flag is passed to the lookup and decides which set of users it
			// returns.
			bool estimateUser = _model.Xm8State.IsAvailable(AvailableEnum.SHOW_EFT_ESTIMATE_USER);
			var est = _model.Xm8State.Xm8Tables.Estimate;

			est.GetEstimateUserSelectionItemsAsync(estimateUser, items =>
			{
				foreach (var item in items)
				{
					ProjFilterUserItem userItem = new ProjFilterUserItem();

					userItem.IsChecked = false;
					userItem.User = item.User;
					// Every row is hooked to the same handler, so checking any row updates the
					// selected count and the two placeholder rows.
					userItem.PropertyChanged += UserItemPropertyChanged;
					UserIDs.Add(userItem);
						
					// Remembers the real row for the signed-in user so it can be kept in step with
					// the current-user placeholder.
					if (userItem.User == _model.Xm8State.UserCode)
							CurrentUserItem = userItem;
				}

				// ProjfilterDialogModel sets the items depending on the saved filter
				this.UserIDs = new ObservableCollection<ProjFilterUserItem>(UserIDs.OrderBy(i => i.User).Distinct());
				// Taken after sorting and Distinct but before the placeholders go in, so it counts
				// real users only.
				this.TotalUsers = UserIDs.Count;

				// Add the placeholder entries for the current user and for all users.
				// They are not stored in the DB.
				this.CurrentUserPlaceholderItem = new ProjFilterUserItem();
				this.CurrentUserPlaceholderItem.User = RS.PTD_CURR.ToUpper();
				this.CurrentUserPlaceholderItem.PropertyChanged += this.UserItemPropertyChanged;
				this.UserIDs.Insert(0, this.CurrentUserPlaceholderItem);

				this.AllUsersItem = new ProjFilterUserItem();
				this.AllUsersItem.User = RS.ALL.ToUpper();
				this.AllUsersItem.PropertyChanged += this.UserItemPropertyChanged;
				// Both rows are inserted at index 0, so this all-users row lands ahead of the
				// current-user row added just before it.
				this.UserIDs.Insert(0, this.AllUsersItem);

				// Every row starts unchecked, so the count starts at zero; applying the saved
				// filter later checks rows, and those checks come back through the handler and
				// rebuild the count.
				this._model.SelectedUserCount = 0;

				this.OnChange(() => this.UserIDs);

				SysAction.RunAction(onGotUserIdsComplete); // proceed to next part of load sequence
			});
		}

		/// <summary>
		/// Keeps the placeholder rows and the selected count consistent when any row's checked
		/// state changes. Example with 5 real users: checking All checks every row and sets the
		/// count to 5; unchecking one real user lowers it to 4, and because 4 &lt; 5 the All row is
		/// unchecked.
		/// </summary>
		private void UserItemPropertyChanged(object sender, PropertyChangedEventArgs args) {
			var ui = sender as ProjFilterUserItem;

			if ((ui == null) || (SupressUserUpdate))
				return;

			// Setting IsChecked on other rows below can call this handler again. The flag makes
			// those nested calls return at once, so the count is adjusted only for the row the
			// user actually clicked.
			SupressUserUpdate = true;

			if(ui.IsAllUsers)
			{
				foreach (var u in this.UserIDs)
					if(!u.IsAllUsers)
						u.IsChecked = ui.IsChecked;

				this._model.SelectedUserCount = ui.IsChecked ? this.TotalUsers : 0;
			} else {
					this._model.SelectedUserCount += ui.IsChecked ? 1 : -1;
			}

			// Either one of the two rows for the signed-in user copies its state to the other, so
			// both always show the same check.
			if (ui.IsCurrentUser)
				CurrentUserItem.IsChecked = ui.IsChecked;
			else if (ui.User == _model.Xm8State.UserCode)
				CurrentUserPlaceholderItem.IsChecked	= ui.IsChecked;

			this.AllUsersItem.IsChecked = (this._model.SelectedUserCount >= this.TotalUsers);

			// Rebuilds the summary text from the new selection after all the linked rows have been
			// updated.
			this._model.UpdateDisplayText();

			SupressUserUpdate = false;
		}

		/// <summary>
		/// Rebuilds Profiles from the installed profile records, skipping any whose translated name
		/// is empty. The list is sorted, and then an all-profiles entry with an empty code is put
		/// at index 0. When the records come back null, the list holds only that entry.
		/// </summary>
		private void GetProfiles(Action onGotProfileComplete)
		{
			this.Profiles.Clear();

			this._model.Xm8State.CoreTables.GetInstalledProfileRecsAsync(this._model.Xm8State.Application, false, true, allProfileRecs =>
			{
				if (allProfileRecs != null)
				{
					for (int x = 0; x < allProfileRecs.Count; x++)
					{
						string profileName = Language.GetTranslatedProfileName(allProfileRecs[x].Profile.Name);
						if (!String.IsNullOrEmpty(profileName))
							Profiles.Add(new ProfileItem(profileName, allProfileRecs[x].Profile.Code));
					}
				}

				Profiles.Sort(new Model.ProfileItemComparer());
				Profiles.Insert(0, new ProfileItem(RS.ALL.ToUpper(), String.Empty));
				OnChange(() => Profiles);

				SysAction.RunAction(onGotProfileComplete);
			} );
		}

		public void CancelPressed()
		{
			this.CloseForm(accept: false);
		}
		/// <summary>
		/// Static pass-through to the model's close handling, usable without a presenter instance.
		/// </summary>
		public static void Closed(bool getValueOrDefault)
		{
			ProjFilterDialogModel.Closed(getValueOrDefault);
		}
		/// <summary>
		/// On a validation failure the reason has already been shown and the dialog stays open. On
		/// a save failure a warning is shown and the dialog is marked not accepted, but it stays
		/// open.
		/// </summary>
		public void OkPressed()
		{
			this.ValidateFields(wasValid =>
			{
				if (wasValid)
					this.SaveData(wasSaved =>
					{
						if (wasSaved)
							this.CloseForm(accept: true);
						else
						{
							this.SendWarning(RS.PROJ_FILTER_UNABLE_TO_SAVE);
							this._model.DialogAccepted = false;
						}
					});
			});
		}

		/// <summary>
		/// Shows the model's reason through EventShowWarning before reporting false, so the caller
		/// only has to decide whether to continue.
		/// </summary>
		private void ValidateFields(Action<bool> onValidateComplete)
		{
			this._model.AreFieldsValid((wasValid, reason) =>
			{
				if (!wasValid)
				{
					this.EventShowWarning(reason);
					onValidateComplete.RunAction(false);
				}
				else
					onValidateComplete(true);
			});
		}

		/// <summary>
		/// Takes an exclusive lock on the filter record named by the current name, then picks a
		/// path. If the name is unchanged, the record is overwritten. If the name is new and free,
		/// a record is added. If the name already exists, the user is asked before replacing it,
		/// and answering no releases the lock and reports false.
		/// </summary>
		private void SaveData(Action<bool> onSaveComplete)
		{
			string userCode = this._model.Xm8State.UserCode;
			ProjFilterDoc filter = this._model.GetFilter();
			IUserData userDataTable = this._model.Xm8State.CoreTables.UserData;

			userDataTable.LockAsync(userCode, UserDataType.ProjectFilter, this._model.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.FilterName), LockTypeEnum.Exclusive, Core.Data.ApplicationData.OSUser, (lockSuccessful, lockedBy) =>
			{
				if (!lockSuccessful)
				{
					if (onSaveComplete != null)
						onSaveComplete(false);
				}
				else
				{
					if (this._model.OldFilterName == this.FilterName)
						this.DoAddUpdate(userCode, filter, onSaveComplete);
					else
					{
						userDataTable.ExistsAsync(userCode, UserDataType.ProjectFilter, this.FilterName, existed =>
						{
							if (!existed)
								this.DoAddUpdate(userCode, filter, onSaveComplete);
							else
							{
								this.AskYesNoQuestion(RS.PROJ_FILTER_EXISTS_REPLACE(FilterName), answer =>
								{
									if (answer)
										this.DoAddUpdate(userCode, filter, onSaveComplete);
									else
										userDataTable.UnlockAsync(userCode, UserDataType.ProjectFilter, this.FilterName, wasUnlocked =>
										{
											onSaveComplete.RunAction(false);
										});
								});
							}
						});
					}
				}
			});
		}
		public void SetFemaFloodToFalse()
		{
			this._model.ProjectFilter.FemaFloods = false;
		}
		/// <summary>
		/// Serializes the filter to bytes and stores it under FilterName, then unlocks and reports
		/// the add result. After a successful rename of an existing filter, the record under the
		/// old name is deleted.
		/// </summary>
		private void DoAddUpdate(string userCode, ProjFilterDoc filter, Action<bool> onSaveComplete)
		{
			IUserData userDataTable = this._model.Xm8State.CoreTables.UserData;

			byte[] r;
			if (!XactDoc.Save(filter, out r)) {
				if (onSaveComplete != null)
					onSaveComplete(false);
			} else {
				userDataTable.AddOrUpdateAsync(null, userCode, UserDataType.ProjectFilter, FilterName, String.Empty, r, wasAdded =>
				{
					userDataTable.UnlockAsync(userCode, UserDataType.ProjectFilter, this._model.Xm8State.Translator.PLFilterExactCodeFromDisplay(this.FilterName), wasUnlocked =>
					{
						if (onSaveComplete != null)
							onSaveComplete(wasAdded);

						// The delete runs only for a rename outside Add mode. It starts after the
						// completion callback has run and reports nothing back.
						if (wasAdded && !this._model.Add && (this._model.OldFilterName != this._model.FilterName))
							userDataTable.DeleteAsync(userCode, UserDataType.ProjectFilter, this._model.OldFilterName, wasDeleted =>
							{
							});
					});
				});
			}
		}
		/// <summary>
		/// Reloads the profile list and then reapplies the current filter, so the selected profile
		/// is matched against the fresh list.
		/// </summary>
		private void ReloadProfiles()
		{
			this.GetProfiles(() =>
			{
				this._model.SetFilter(this._model.ProjectFilter);
			});
		}

		/// <summary>
		/// Detaches the handler from every user row, including both placeholders, so later changes
		/// to those items no longer reach this presenter. Then it records the result and closes the
		/// window.
		/// </summary>
		private void CloseForm(bool accept)
		{
			foreach (var u in this.UserIDs)
				u.PropertyChanged -= UserItemPropertyChanged;
			this.CurrentUserPlaceholderItem.PropertyChanged -= UserItemPropertyChanged;
			this.AllUsersItem.PropertyChanged -= UserItemPropertyChanged;

			this._model.DialogAccepted = accept;
			this.CloseWindow();
		}

		#region Delegates

		public delegate void DelegateShowWarning(string msg);
		public delegate void DelegateLoadFieldValues();
		public delegate void DelegateSaveFieldValues();

		#endregion

		#endregion
	}
}
