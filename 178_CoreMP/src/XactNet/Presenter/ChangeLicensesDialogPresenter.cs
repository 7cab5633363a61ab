/*
 * Runs a dialog that adds licenses to a product's assigned count or returns licenses from it,
 * depending on the model's Adding flag. The constructor builds the OK and Cancel buttons and calls
 * Init, which sets the labels, the bound and the starting value, then computes the displayed
 * total. OK runs DoOK, which picks ValidateAdd or ValidateRemove. On success these write the new
 * assigned count into Info.Licenses and the window closes. On failure a warning is sent when there
 * is a reason, and focus goes back through SetFocus.
 */
using System;
using System.Windows.Controls;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.XactNet.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.XactNet.Presenter {
	public class ChangeLicensesDialogPresenter : PresenterDialog<ChangeLicensesDialogModel> {
		[NotNull]
		ButtonListModel _buttonList;
		int _licensesToAddOrRemoveValue;
		int _licensesToAddOrRemoveMax;
		int _totalInstallsValue;
		[NotNull]
		string _totalInstallsLabel;
		[NotNull]
		string _installsToAddOrRemoveLabel;
		[NotNull]
		string _windowTitle;
		[NotNull]
		ICoreState CoreState { get { return _model.CoreState; } }
		[NotNull]
		InstallInfo Info { get { return _model.Info; } }
		bool Adding { get { return _model.Adding; } }
		/// <summary>
		/// Init and ValidateRemove both read this, so the product ID at each call decides which
		/// removal rules apply.
		/// </summary>
		bool IsAltaBex { get { return _model.Info.ID == AltaBexSuiteID; } }
		public Action SetFocus;
		public Func<UserLicensesDialogPresenter, bool?> ShowUserLicensesDialog;
		[NotNull]
		public string WindowTitle { get { return _windowTitle; } set { _windowTitle = value; OnChange("WindowTitle"); } }
		[NotNull]
		public ButtonListModel ButtonList { get { return _buttonList; } set { _buttonList = value; OnChange("ButtonList"); } }
		[NotNull]
		public string InstallsToAddOrRemoveLabel { get { return _installsToAddOrRemoveLabel; } set { _installsToAddOrRemoveLabel = value; OnChange("InstallsToAddOrRemoveText"); } }
		[NotNull]
		public string TotalInstallsLabel { get { return _totalInstallsLabel; } set { _totalInstallsLabel = value; OnChange("TotalInstallsLabel"); } }
		public int TotalInstallsValue { get { return _totalInstallsValue; } set { _totalInstallsValue = value; OnChange("TotalInstallsValue"); } }
		public int LicensesToAddOrRemoveMax { get { return _licensesToAddOrRemoveMax; } set { _licensesToAddOrRemoveMax = value; OnChange("LicensesToAddOrRemoveMax"); } }
		public int LicensesToAddOrRemoveValue { get { return _licensesToAddOrRemoveValue; } set { _licensesToAddOrRemoveValue = value; OnChange("LicensesToAddOrRemoveValue"); } }
		public int AltaBexSuiteID;

		public ChangeLicensesDialogPresenter([NotNull] ChangeLicensesDialogModel model)
			: base(model) {
			_buttonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
			_buttonList.CreateButton(new ButtonController(true, RS.OK, DoOK) { IsDefault = true });
			_buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CloseWindow) { IsCancel = true });
			// The field was assigned directly, bypassing the property setter, so the change is
			// announced here.
			OnChange("ButtonList");
			Init();
		}

		public override void Initialized() {
		}

		internal void Init() {
			WindowTitle = Info.Product;
			TotalInstallsLabel = Adding ? RS.TOTAL_LICENSES_PROMPT : RS.LICENSES_REMAINING_PROMPT;
			InstallsToAddOrRemoveLabel = Adding ? RS.LICENSES_TO_ADD_PROMPT : RS.LICENSES_TO_REMOVE_PROMPT;
			// The upper bound is the unassigned count when adding, with 1294 standing in for an
			// unlimited pool. When removing, AltaBex may return every assigned license, while
			// other products must keep at least one.
			LicensesToAddOrRemoveMax = Adding ? Info.Original.Unassigned.IsUnlimited ? 1294 : Info.Original.Unassigned.Value : IsAltaBex ? Info.Original.Assigned.Value : Info.Original.Assigned.Remove(LicenseCount.One).Value;
			LicensesToAddOrRemoveValue = Info.Requested.Value;
			SetProposedValue();
		}

		/// <summary>
		/// Shows the assigned count plus or minus the chosen amount, without touching Info. For
		/// example, with 5 assigned and a value of 2, adding shows 7 and removing shows 3.
		/// </summary>
		public void SetProposedValue() {
			var change = new LicenseCount(LicensesToAddOrRemoveValue);
			var proposed = Adding ? Info.Original.Assigned.Add(change) : Info.Original.Assigned.Remove(change);
			TotalInstallsValue = proposed.Value;
		}

		internal bool ValidateAdd([CanBeNull] out String reason) {
			var change = new LicenseCount(LicensesToAddOrRemoveValue);
			var proposed = Info.Original.Assigned.Add(change);
			// For example, with 8 assigned, a total of 10 and a change of 3, the proposed 11
			// exceeds the total and is refused.
			if (proposed.Compare(Info.Original.Total) > 0) {
				reason = RS.LICENSES_EXCEEDS_AVAILABLE(change.Value, Info.Original.Total.Value);
				return false;
			}
			// The assigned count is written only after the check passes.
			Info.Licenses.SetAssigned(proposed);
			reason = null;
			return true;
		}

		internal static bool ValidateAltaBexRemove([NotNull] LicenseCount current, [NotNull] LicenseCount remove, [CanBeNull] out String reason) {
			// AltaBex may return all of its assigned licenses; only returning more than that is
			// refused.
			if (remove.Compare(current) > 0) {
				reason = RS.MAY_NOT_RETURN_MORE_THAN_X_LICENSES(current.Value);
				return false;
			}
			reason = null; return true;
		}

		internal bool ValidateJalterelRemove([NotNull] LicenseCount current, [NotNull] LicenseCount remove, [CanBeNull] out String reason) {
			// At least one license must remain. For example, with 4 assigned, removing 4 is
			// refused, and the message allows at most 3.
			if (remove.Compare(current) >= 0) {
				reason = RS.MAY_NOT_RETURN_MORE_THAN_X_LICENSES(current.Remove(LicenseCount.One).Value);
				return false;
			}
			var users = new UserLicensesDialogModel(CoreState);
			var dt = users.GetUsersWithLicenses();
			// Repeats while the licenses left would be fewer than the users holding one. For
			// example, with 10 assigned, removing 6 leaves 4; with 5 licensed users the loop runs.
			while (current.Remove(remove).Compare(new LicenseCount(dt.Count)) < 0) {
				var msg = RS.THERE_ARE_CURRENTLY_0_USERS_ASSIGNED_LICENSES_IN_1(dt.Count, ApplicationData.GetApplicationForDisplay());
				// Without permission to edit user licenses, the most that may be returned is the
				// assigned count minus the licensed users.
				if (!CoreState.IsAvailable(AvailableEnum.ModifyUserLicenses)) {
					reason = msg + "\n" + RS.MAY_NOT_RETURN_MORE_THAN_X_LICENSES(current.Remove(new LicenseCount(dt.Count)).Value);
					return false;
				}
				bool modify = true;
				// modify starts as true, so the flow reaches the user dialog unless the callback
				// sets it to false.
				this.AskYesNoQuestion(msg + "\n\n" + RS.WOULD_YOU_LIKE_TO_MODIFY_USER_LICENSES, delegate(bool @yes) { modify = yes; });
				if (!modify) {
					if (SetFocus != null) SetFocus();
					// A null reason tells DoOK to skip the warning, since the user chose to stop.
					reason = null;
					return false;
				}
				var presenter = new UserLicensesDialogPresenter(users);
				if (ShowUserLicensesDialog != null) {
					var showResult = ShowUserLicensesDialog(presenter);
					// When the dialog is not confirmed, the check repeats with the same user list,
					// so the question is asked again.
					if (showResult == false || showResult == null) continue;
				}
				// The list is re-read only when edits were saved; otherwise the next pass sees the
				// same count.
				if (presenter.ChangesSaved) dt = users.GetUsersWithLicenses();
			}
			CurUsersDoc users2;
			// A second check against the users currently in session; a failure here passes on the
			// reason from UpdateActiveLocks.
			if (!Security.UpdateActiveLocks(out users2, out reason)) return false;
			var @using = users2.Count;
			if (current.Remove(remove).Compare(new LicenseCount(@using)) < 0) {
				// The in-use message serves as the format string, with the maximum-return message
				// as its argument.
				reason = String.Format(RS.THERE_ARE_CURRENTLY_0_USERS_USING_1(@using, ApplicationData.GetApplicationForDisplay()), RS.MAY_NOT_RETURN_MORE_THAN_X_LICENSES(current.Remove(new LicenseCount(@using)).Value));
				return false;
			}
			reason = null; return true;
		}

		internal bool ValidateRemove([CanBeNull] out String reason) {
			var change = new LicenseCount(LicensesToAddOrRemoveValue);
			var current = Info.Original.Assigned;
			if (IsAltaBex) {
				if (!ValidateAltaBexRemove(current, change, out reason)) return false;
			} else if (!ValidateJalterelRemove(current, change, out reason)) return false;
			// Runs only after the product-specific check has passed.
			Info.Licenses.SetAssigned(Info.Original.Assigned.Remove(change));
			reason = null;
			return true;
		}
		internal void DoOK() {
			String reason;
			bool isValid = Adding ? ValidateAdd(out reason) : ValidateRemove(out reason);
			if (!isValid) {
				// An empty reason, such as after a declined question, sends no warning, but focus
				// is still restored.
				if (!String.IsNullOrEmpty(reason)) SendWarning(reason);
				if (SetFocus != null) SetFocus();
				return;
			}
			CloseWindow();
		}
	}
}
