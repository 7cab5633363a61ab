/*
 * Edits a security group's code, description and privilege tree in a dialog whose controls depend
 * on two model flags. ViewOnly disables editing and the OK, select-all and deselect-all commands,
 * and it turns Cancel into Close. EditOnly shows the code as fixed text. Code and description are
 * converted between their display and stored forms on every get and set. OK rejects a blank code
 * and then saves; a failed save checks whether the group already exists to pick the error message.
 */
using System;
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.Global.Data.SecurityGroups;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Res = Core.Data.Res;

namespace Ixrerio.MP.Global.Presenter.SecurityGroups {
	public class ManageSecurityGroupPresenter : PresenterDialog<ManageSecurityGroupModel> {
		public event Action<string> EventShowMessage;

		public ManageSecurityGroupPresenter([NotNull]ManageSecurityGroupModel model) : base(model) {
			this.OkCommand = new RelayCommand(this.OkCommandAction);
			this.CancelCommand = new RelayCommand(this.CloseCommandAction);
			this.SelectAllCommand = new RelayCommand(this.SelectAllCommandAction);
			this.DeselectAllCommand = new RelayCommand(this.DeselectAllCommandAction);

			// The commands are set up once here, so a change to ViewOnly after construction is not
			// reflected in them.
			this.OkCommand.IsEnabled = this.SelectAllCommand.IsEnabled = this.DeselectAllCommand.IsEnabled = !this._model.ViewOnly;

			this.CancelButtonText = this._model.ViewOnly ? Ixrerio.Data.Res.RS.CLOSE : Ixrerio.Data.Res.RS.CANCEL;
		}

		public override void Initialized() {
			this.TestEventList(this.EventShowMessage);
		}

		[NotNull]
		public RelayCommand OkCommand { get; private set; }
		[NotNull]
		public RelayCommand CancelCommand { get; private set; }
		[NotNull]
		public RelayCommand SelectAllCommand { get; private set; }
		[NotNull]
		public RelayCommand DeselectAllCommand { get; private set; }

		public int MaxCodeLength { get { return 20; } }

		public bool CodeTextBoxVisible { get { return !this._model.EditOnly; } }
		public bool CodeTextBlockVisible { get { return this._model.EditOnly; } }
		/// <summary>
		/// The code can be edited only when creating a group: not when viewing, and not when
		/// editing an existing one.
		/// </summary>
		public bool EnableCode { get { return !this._model.ViewOnly && !this._model.EditOnly; } }
		public bool EnableDescription { get { return !this._model.ViewOnly; } }
		public bool TreeReadOnly { get { return this._model.ViewOnly; } }

		[NotNull]
		public string CancelButtonText { get; private set; }

		[CanBeNull]
		public string Code {
			get { return this._model.State.Translator.SecurityGrpCodeToDisplay(this._model.Code); }
			set {
				// The stored code is always the converted form of what the user typed, and the
				// Code getter converts it back for display.
				this._model.Code = this._model.State.Translator.SecurityGrpCodeFromDisplay(value);
				this.OnChange("Code");
			}
		}

		[CanBeNull]
		public string Description {
			get { return this._model.State.Translator.SecurityGrpDescToDisplay(this._model.Description); }
			set {
				this._model.Description = this._model.State.Translator.SecurityGrpDescFromDisplay(value);
				this.OnChange("Description");
			}
		}

		[NotNull]
		public ObservableCollection<CheckableTreeViewNode<Privilege>> PrivilegeInfo { get { return this._model.PrivilegeInfo; } }

		public void OkCommandAction() {
			// A whitespace-only code such as "   " trims to length 0 and is rejected like an empty
			// one.
			if (string.IsNullOrEmpty(this._model.Code) || this._model.Code.Trim().Length == 0) {
				SysAction.RunAction(this.EventShowMessage, Res.RS.SECURITY_GROUP_CODE_CANNOT_BE_BLANK);
				return;
			}
			this._model.SaveSecurityGroup(this.AfterSave);
		}

		private void AfterSave(bool successful) {
			if (successful) {
				this.Close(true);
				return;
			}
			// A failed save alone does not say why, so an existence check decides which message
			// the user sees.
			this._model.State.CoreTables.Role.ExistsAsync(this._model.Application, "--", this._model.State.Translator.SecurityGrpCodeFromDisplay(this.Code), this.SaveFailedDidExistCheck);
		}

		private void SaveFailedDidExistCheck(bool existed) {
			if (existed) {
				SysAction.RunAction(this.EventShowMessage, Res.RS.SECURITY_GROUP_ALREADY_EXISTS_(this.Code));
				return;
			}
			SysAction.RunAction(this.EventShowMessage, Res.RS.SECURITY_GROUP_COULD_NOT_BE_ADDED_(this.Code));
		}

		private void CloseCommandAction() {
			this.Close(false);
		}

		private void Close(bool accepted) {
			this._model.DialogAccepted = accepted;
			this.CloseWindow();
		}

		private void SelectAllCommandAction() {
			this._model.ChangeAllIsChecked(true);
		}

		private void DeselectAllCommandAction() {
			this._model.ChangeAllIsChecked(false);
		}
	}
}
