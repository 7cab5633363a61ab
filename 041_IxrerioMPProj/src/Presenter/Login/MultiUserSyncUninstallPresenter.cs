/*
 * Backs the view that lists users to sync before uninstall, with the users and the result read
 * from the model. Selecting a user marks it selected and copies its ID into the device settings.
 * The commands either move the shared login state to Syncing or end the uninstall sync with Abort.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using Core.Sys.Windows;
using System.Windows.Input;

namespace Ixrerio.MP.Proj.Presenter.Login
{
	public class MultiUserSyncUninstallPresenter : LoginSubPresenter
	{
		private BackupUserInfo _selectedUser;

		/// <summary>
		/// A null model yields a new empty list on each read, so HasUnfinishedUsers is then false.
		/// </summary>
		public List<BackupUserInfo> Users => SyncBeforeUninstallModel?.Users ?? new List<BackupUserInfo>();
		public bool HasUnfinishedUsers => Users.Any(userItem => userItem.Finished == false);

		#region Properties

		public Action<SyncBeforeUninstallResult> SyncCompleted { get; set; }
		public SyncBeforeUninstallModel SyncBeforeUninstallModel { get; }		
		public ICommand SyncSelectedUserCommand { get; set; }
		public ICommand SkipUninstallSyncCommand { get; set; }
		public ICommand CancelCommand { get; set; }
		public SyncBeforeUninstallResult Result => SyncBeforeUninstallModel.Result;
		public BackupUserInfo SelectedUser
		{
			get
			{
				return _selectedUser;
			}
			set
			{
				// The previous selection is cleared first, so at most one user is flagged as
				// selected through this property.
				if (_selectedUser != null)
				{
					_selectedUser.IsSelected = false;
				}

				_selectedUser = value;

				if (_selectedUser != null)
				{
					_selectedUser.IsSelected = true;
					//set the settings xwid to the selected user's so copltion behavior is consistent
					DeviceSettings.Instance.FendanexID = _selectedUser.FendanexId;
				}

				// CanSyncUser depends on the selection, so both are raised.
				OnChange("SelectedUser");
				OnChange("CanSyncUser");
			}
		}

		public bool CanSyncUser => SelectedUser != null && !SelectedUser.Finished;
		#endregion

		public MultiUserSyncUninstallPresenter(SyncBeforeUninstallModel model)
		{
			SyncBeforeUninstallModel = model;
			SyncSelectedUserCommand = new RelayCommand(() =>
			{
				LoginPresenter.ChangeState(LoginViewState.Syncing);
			});
			CancelCommand = new RelayCommand(() =>
			{
				LoginPresenter.UninstallSyncComplete(LoginResult.Abort);
			});
		}

		/// <summary>
		/// Raises CanSyncUser again so the view re-reads it, for example after a user's Finished
		/// flag changes.
		/// </summary>
		public override void Refresh()
		{
			OnChange("CanSyncUser");
		}
	}
}
