using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// Presents Model / View for UserRolesSL..
	/// <para>Date of creation: 10/8/10.</para>
	/// </summary>
	public class UserRolesSLPresenter : Presenter<UserRolesSLModel>
	{
		#region Construction
		public UserRolesSLPresenter(UserRolesSLModel model)
			: base(model)
		{
			// The same delegate is stored on the model and in this presenter's CloseWindow
			// property, so a close requested through the model runs this presenter's CloseWindow.
			model.CloseWindow = CloseWindow += (delegate
			                                    {
			                                    	CloseWindow();
			                                    });

			// Create smartlist presenter
			SmartListPresenter = new SmartListPresenter(model, false);

			// Setup smart list's event handlers
			SmartListPresenter.AddButtonClick += AddButtonClick;
			SmartListPresenter.EditButtonClick += EditButtonClick;
			SmartListPresenter.DeleteButtonClick += DeleteButtonClick;

			// Setup this presenter's own event handlers.
			SmartListPresenter.CancelButtonClick += CloseButtonClick;
		}
		#endregion

		#region Methods
		// Called from the view (WinForms specific) It simply unregisters our event listeners before the view is terminated!
		public void CleanUpUserRolesSLEvents()
		{
			// These must mirror the subscriptions in the constructor, or the smart list keeps this
			// presenter alive and its handlers keep firing.
			SmartListPresenter.AddButtonClick -= AddButtonClick;
			SmartListPresenter.EditButtonClick -= EditButtonClick;
			SmartListPresenter.DeleteButtonClick -= DeleteButtonClick;
			SmartListPresenter.CancelButtonClick -= CloseButtonClick;
		}
		#endregion

		#region Fields

		private UserRoleRow _rowEditing;
		private object _editLaunchLockObj = new object();
		private IEnumerable<string> _allGroups;
		private UserRolesRecord _editUserRec;
		#endregion

		#region Properties
		public Action<UserRolesInfoPresenter> OpenAddEditUser { get; set; }
		public Action CloseWindow { get; set; }
		public SmartListPresenter SmartListPresenter { get; private set; }
		#endregion

		#region Event handlers
		// When "Add" is pressed on the smart list, load the roles and open an empty user dialog.
		private void AddButtonClick(object sender, EventArgs e)
		{
			// A null _rowEditing tells AddEditClosed that the dialog was an add, so it appends a
			// new row instead of updating one.
			_rowEditing = null; // clear state
			var state = _model.State;
			state.CoreTables.Role.GetSelectionItemsAsync(state.Application
														, new ObservableCollection<string> { "--" }
														, groupItems =>
														{
															var allGroups = from grpItem in groupItems
																			select grpItem.Code;

															var userModel = new UserRolesInfoModel(_model.State, allGroups);
															var userPresenter = new UserRolesInfoPresenter(userModel);

															userPresenter.WindowClosedEvent += AddEditClosed;
															OpenAddEditUser(userPresenter);
														});
		}
		// When "Edit" is pressed from the smart list, load the roles and the user's record
		// and open the user dialog once both are there.
		private void EditButtonClick(object sender, EventArgs e)
		{
			_rowEditing = SmartListPresenter.CurrentItem as UserRoleRow;
			if (_rowEditing == null)
				return;

			var picker = _model.State;
			// Roles are queried only the first time. After that _allGroups is cached, and the user
			// record callback alone completes the launch.
			if (_allGroups == null)
			{
				picker.CoreTables.Role.GetSelectionItemsAsync(picker.Application
															, new ObservableCollection<string> { "--" }
															, groupItems =>
															{
																var allGroups = from grpItem in groupItems
																				select grpItem.Code;
																LaunchEditUserWhenReady(null, allGroups);
															});
			}

			picker.CoreTables
				.UserRoles
				.GetUserRolesAsync(_rowEditing.Code, userRec =>
				{
					LaunchEditUserWhenReady(userRec, null);
				});
		}
		// When "Delete" is pressed from the smart list, delete the selected users that may be deleted
		// and show the reasons why the others may not.

		private void DeleteButtonClick(object s, EventArgs e)
		{
			var args = e as SelectedRowEventArg;
			if (args == null)
			{
				return;
			}
			var rows = args.Rows;
			var reasons = new HashSet<string>();
			var deleteSafeRows = new List<SmartListRow>();
			foreach (var row in rows)
			{
				var userRolesRow = row as UserRoleRow;
				if (userRolesRow == null)
					continue;

				var userCode = userRolesRow.Code;
				string reason;

				// Refusal reasons go into a HashSet, so selecting several users blocked for the
				// same reason shows that message once.
				if (!CanDelete(userCode, out reason))
				{
					reasons.Add(reason);
					continue;
				}
				// This runs only after CanDelete passes, so the super user and the signed-in user
				// get their own message and not the active user one.
				if (Security.CheckForActiveUser(userCode))
				{
					reasons.Add(RS.CANT_DELETE_ACTIVE_USER(userCode));
					continue;
				}
				deleteSafeRows.Add(userRolesRow);
			}

			// The allowed rows are deleted before any error is shown, so a mixed selection still
			// removes the users that may go.
			_model.DeleteUserRoles(deleteSafeRows);
			if (reasons.Count > 0)
			{
				var bldr = new StringBuilder();

				foreach (var reason in reasons)
				{
					bldr.AppendLine(reason);
				}
				ShowError(bldr.ToString());
			}
		}
		// When the user (view) finally clicks Close..
		private void CloseButtonClick(object s, EventArgs e)
		{
			// Un-register this presenter's event handlers
			CleanUpUserRolesSLEvents();

			// Notify the container that we are finished so it can start veing the
			// terminating routines!
			CloseWindow();
		}
		#endregion

		private bool CanDelete(string code , out string reason)
		{
			// The super user code is matched exactly and with case sensitivity.
			if (code == "SUPER")
			{
				reason = RS.CANNOT_DELETE_SUPER_USER;
				return false;
			}

			if (code == _model.State.UserCode)
			{
				reason = RS.CANNOT_DELETE_CURRENT_USER;
				return false;
			}
            reason = null;
			return true;
		}

		private void LaunchEditUserWhenReady(UserRolesRecord loadedUserRec, IEnumerable<string> groups)
		{
			// Both async callbacks from EditButtonClick end here and may arrive in either order,
			// so each one stores its half under the lock and the dialog opens only when roles and
			// user record are both present.
			lock (_editLaunchLockObj)
			{
				if (groups != null)
				{
					_allGroups = groups;
				}
				if (loadedUserRec != null)
				{
					_editUserRec = loadedUserRec;
				}
				if (_editUserRec != null && _allGroups != null)
				{
					var userModel = new UserRolesInfoModel(_editUserRec, false, _model.State, _allGroups);
					var userPresenter = new UserRolesInfoPresenter(userModel);

					userPresenter.WindowClosedEvent += AddEditClosed;
					OpenAddEditUser(userPresenter);
					// Only the user record is cleared. The role list stays cached in _allGroups so
					// later edits skip the roles query, and a stale record cannot open a second
					// dialog.
					_editUserRec = null;
				}
			}
		}
		private void AddEditClosed(UserRolesInfoModel model)
		{
			// An edit updates the existing row in place. The code is copied back as well, since
			// the dialog may change it.
			if (_rowEditing != null)
			{
				if (model.DialogAccepted)
				{
					_rowEditing.Code = model.UserCode;
					_rowEditing.Roles = UserRolesSLModel.RolesToDisplay(model.UserRolesRecord);
				}
			}
			else if (model.DialogAccepted)
			{
				// A new row is added only when the accepted dialog produced a code and a record
				// with roles.
				if (!String.IsNullOrEmpty(model.UserCode)
					&& model.UserRolesRecord != null
					 && model.UserRolesRecord.Roles != null)
				{
					SmartListPresenter.ListData.Add(new UserRoleRow(model.UserCode, UserRolesSLModel.RolesToDisplay(model.UserRolesRecord)));
				}
			}
			// State is reset after every close, accepted or not, so the next dialog starts as an
			// add unless Edit sets it again.
			_rowEditing = null;
		}

		public override void  Initialized()
		{
		}
	}
}
