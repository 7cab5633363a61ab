using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Core.MP.Presenter;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.ServerSideBusi;

namespace Ixrerio.MP.Proj.Presenter
{
	/// <summary>
	/// Dialog presenter that lists report or policy type codes for selection and lets the user add,
	/// edit, rename and delete them once modify rights are granted.
	/// </summary>
	public class EBRCBDocSLPresenter : PresenterDialog<EBRCBDocSLModel>
	{
		public EBRCBDocSLPresenter(EBRCBDocSLModel model)
			: base(model)
		{
			SetTitle();

			// The row flags are adjusted right after creation so the list is configured before any
			// button handler can run.
			SLPresenter = new SmartListPresenter(model, false);
			if ((model.PCAType == PCATypeEnum.PolicyType) && (!model.Xm8State.IsAvailable(AvailableEnum.PolicyType)))
				SLPresenter.Flags |= SmartListModel.SLFlags.SL_NO_EDIT; // don't allow edit of policy type {PCA} codes
			SLPresenter.OkButtonClick += OkHandler;
			SLPresenter.CancelButtonClick += (s, e) => Close(false);
			SLPresenter.AddButtonClick += AddHandler;
			SLPresenter.EditButtonClick += EditHandler;
			SLPresenter.DeleteButtonClick += DeleteHandler;

			// Every server save and link cleanup goes through this layer, built from the same
			// state as the model.
			_serverBusinessLayer = new Xm8ServerBusiness(_model.Xm8State);
		}

		/// <summary>
		/// Initialize based on incoming PCAType
		/// </summary>
		private void SetTitle()
		{
			switch (_model.PCAType)
			{
				case PCATypeEnum.Fraud:
					Title = RS.PCA_FRAUD_NAME;
					break;

				case PCATypeEnum.SDCP:
					Title = RS.SDCP_NAME;
					break;

				case PCATypeEnum.PolicyType:
					Title = RS.POLICY_TYPE;
					break;

				case PCATypeEnum.PcaCalendar:
				default:
					Title = RS.PRINT_SEL_EBRCB;
					break;
			}
		}

		/// <summary>
		/// Raised if the User deleted, renamed or added a {PCA} definition resulting in the links becoming stale
		/// </summary>
		public event EBRCBFraudEventHandler UpdateLinks;

		/// <summary>
		/// Raised after saving complete to all documents for the Policy Type Code
		/// </summary>
		public event Action RefreshLinks;

		/// <summary>
		/// Raised when the PCA rich text editor is requested
		/// </summary>
		public event Action<PCADialogPresenter> ShowPCAType;

		/// <summary>
		/// Raised when the Policy Type rich text editor is requested
		/// </summary>
		public event Action<PolicyTypePresenterDialog> ShowPolicyType;

		/// <summary>
		/// Raised when the user is required to authenticate so they can modify {PCA} definitions
		/// </summary>
		public event Action<GenericLoginForm_Presenter> ShowLogin;

		public override void Initialized()
		{
			// Confirms the editor events have subscribers before Add or Edit can raise them.
			base.TestEventList(ShowPCAType, ShowPolicyType);
		}

		/// <summary>
		/// Drives the title of the Dialog box
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// Scrolling checkbox list
		/// </summary>
		public SmartListPresenter SLPresenter { get; private set; }


		private void OkHandler(Object s, EventArgs e)
		{
			// The selected keys are rebuilt from the current selection, so earlier picks never
			// carry over.
			var list = _model.GetSelectedRows.Invoke();
			var keys = _model.SelectedKeys;
			keys.Clear();
			keys.AddRange(list.Select(row => row.GetKeys()));
			// With nothing selected the dialog stays open, so an accepted close always carries at
			// least one key.
			if (keys.Count > 0)
			{
				Close(true);
			}
		}

		/// <summary>
		/// Create and Edit {PCA} codes
		/// </summary>
		private void AddHandler(Object s, EventArgs e)
		{
			// check if policy type code is being added rather than {PCA} code
			var stateAccess = _model.Xm8State;
			if (_model.PCAType == PCATypeEnum.PolicyType)
			{
				// Policy Type codes are different in that they will drive selecting of more than one {PCA} document
				// Initially policy type doc is done on display with a subset selection then after user made {PCA} docs are generated, the policy type is a full explicit doc only
				// When choosing {PCA} actions, you need all implicit {PCA} docs, when choosing Policy Type Reports you need the fully explicit doc
				var model = new PolicyTypeModel("", null, stateAccess);
				var pres = new PolicyTypePresenterDialog(model);
				pres.WindowClosedEvent += AddPolicyTypeClosed;
				// Invoked directly, unlike the other branch, so a missing subscriber throws here
				// rather than being skipped.
				ShowPolicyType(pres);
			}
			else
			{
				// The {PCA} codes are the same but display rich text explicit document (no replacement) doc version
				string polString = _model.PolicyString;
				var usedCodes = GetUsedPCACodes();
				// The codes already in the list are passed in so the editor can compare a new name
				// against them.
				var model = new PCAModel(new MultLangTextDoc(), polString, string.Empty, false, _model.ReadOnly, usedCodes, stateAccess);
				var pres = new PCADialogPresenter(model);
				pres.WindowClosedEvent += PcaAddClosed;
				ShowPCAType.RunAction(pres);
			}
		}

		/// <summary>
		/// Handles response from the Delete button on dialog
		/// </summary>
		void DeleteHandler(object s, SelectedRowEventArg e)
		{
			var rows = GetSelectedEBRCBRows(e);
			// Delete does nothing unless at least one EBRCBItemRow is selected, and only then asks
			// for credentials.
			if (rows.Count < 1)
				return;

			// If the User doesn't already have the ability to modify {PCA} definitions then require credentials
			Authenticate(success =>
			{
				// A failed or cancelled login leaves the list and server untouched.
				if (!success)
					return;

				// For call to be done after all {PCA} have been erased
				var codesToUpdate = new List<string>();

				var polString = _model.PolicyString;
				var pcaModifyIface = _model.Xm8State.Xm8Tables.PCAModify;
				var listData = _model.ListData;

				for (int i = 0; i < rows.Count; i++)
				{
					var row = rows[i];
					codesToUpdate.Add(row.Code);
					// Whether the row code is sent as the policy or as the code depends on this
					// exact string match against the policy string.
					bool policyType = polString == "Policy Type";
					string pol = policyType ? row.Code : polString;
					string pca = policyType ? null : row.Code;
					// Each row is removed from the list only when its own delete succeeds, so
					// failed rows stay visible.
					pcaModifyIface.DeleteAsync(pol, pca, policyType,
						deletedSuccessfully =>
						{
							// Remove the row from the list
							if (deletedSuccessfully)
								listData.Remove(row);
						});
				}

				// Remove links for this deleted code 
				_serverBusinessLayer.PCA_DeleteAllAsync(_model.Xm8State.ProfileCode, polString, new ObservableCollection<string>(codesToUpdate),
					delSuccess =>
					{
						// Only reload documents that can be rendered and have a link to the {PCA} file
						if (UpdateLinks != null)
							UpdateLinks(polString, codesToUpdate, _model.PCAType);
					});
			});
		}

		/// <summary>
		/// Handles response for the Edit button on a selected EBRCBItemRow
		/// </summary>
		void EditHandler(object s, SelectedRowEventArg e)
		{
			var rows = GetSelectedEBRCBRows(e);
			if (rows.Count < 1)
				return;

			var stateAccess = _model.Xm8State;
			// Only the first selected row is edited, even when several are selected.
			stateAccess.Xm8Tables.PCA.GetAsync(_model.PolicyString, rows[0].Code,
				record =>
				{
					// Check if policy type code is being edited rather than {PCA} code
					if (PCATypeEnum.PolicyType == _model.PCAType)
					{
						// Policy Type codes are, by nature, different than regular {PCA} codes because they'll store
						// a whole collection of {PCA} codes. They're also not rich text display types
						var model = new PolicyTypeModel(record.Code, record.Doc, stateAccess) { OrigCode = record.Code };
						var pres = new PolicyTypePresenterDialog(model);
						pres.WindowClosedEvent += EditPolicyTypeClosed;
						ShowPolicyType.RunAction(pres);
					}
					else
					{
						// {PCA} codes are rich text display in an explicit document (no replacement) doc version
						var doc = record.Doc;
						string polString = _model.PolicyString;
						var usedCodes = GetUsedPCACodes();
						// The last flags mark this as an edit and carry the dialog's read-only
						// state into the editor.
						var model = new PCAModel(doc, polString, rows[0].Code, true, _model.ReadOnly, usedCodes, _model.Xm8State);
						var pres = new PCADialogPresenter(model);
						pres.WindowClosedEvent += PcaEditClosed;
						ShowPCAType.RunAction(pres);
					}
				});
		}

		/// <summary>
		/// Handles close of added {PCA} code rich text editor
		/// </summary>
		/// <param name="rtfModel">model exits dialog with rich text document to save</param>
		private void PcaAddClosed(RtfEditorDialogModel rtfModel)
		{
			PcaClosed(rtfModel, true);
		}

		private void PcaEditClosed(RtfEditorDialogModel rtfModel)
		{
			PcaClosed(rtfModel, false);
		}

		/// <summary>
		/// Executes Save to database as given from inside other modules and calls back when complete
		/// </summary>
		void PcaClosed(RtfEditorDialogModel rtfModel, bool wasAdd)
		{
			// The closed event can come from any rich text editor, so any other model type is
			// ignored.
			var pcaModel = rtfModel as PCAModel;	// Can't make assumption this is a {PCA} RTF editor, could be any RTF
			if (pcaModel == null)
				return;

			// Closing the editor without saving writes nothing and asks for no login.
			if (pcaModel.SaveOccurred)
			{
				Authenticate(
					success =>
					{
						if (!success)
							return;

						// Save the {PCA} document to the server
						_serverBusinessLayer.PCA_AddOrUpdateTableWithMultLangDocAsync(pcaModel.SavedMLDoc, pcaModel.Xm8State.ProfileCode, pcaModel.NameText,
							pcaModel.PolicyString, wasAdd, wasAdd ? string.Empty : pcaModel.OldCode,
							error =>
							{
							});

						// Add to SmartList of {PCA} update in case user wants to link document back to a new {PCA} - if listed
						if (wasAdd)
						{
							_model.ListData.Add(new EBRCBItemRow(pcaModel.NameText));
						}
						else
						{
							UpdateCodeForItemInList(pcaModel.OldCode, pcaModel.NameText);
						}
					});
			}
		}

		/// <summary>
		/// Updates the current policy type link with the new code if it's renamed
		/// </summary>
		private void UpdateCodeForItemInList(string oldCode, string newCode)
		{
			// Update the name of the {PCA} code in the list if it was renamed
			foreach (var row in _model.ListData)
			{
				// Rows are matched by their "Code" column, and only the first EBRCBItemRow with
				// the old code is renamed.
				var code = row.GetColVal("Code") as string;
				if (oldCode == code)
				{
					// update the code to reflect appropriate value
					var rw = row as EBRCBItemRow;
					if (rw != null)
					{
						rw.Code = newCode;
						break;
					}
				}
			}
		}

		void EditPolicyTypeClosed(PolicyTypeModel polModel)
		{
			// A cancelled dialog or one without an English entry saves nothing.
			if (!polModel.DialogAccepted)
				return;
			var entry = polModel.EnglishEntry;
			if (entry == null)
				return;

			Authenticate(success =>
			{
				if (!success)
					return;
				string text = entry.Text;
				string polString = _model.PolicyString;
				// The original code is kept so a rename updates the existing record rather than
				// making a second one.
				string old = polModel.OrigCode;

				// Update the name of the {PCA} code in the list if it was renamed
				UpdateCodeForItemInList(old, text);

				// See if that policy type already exists in the database
				_serverBusinessLayer.PCA_AddOrUpdateTableWithMultLangDocAsync(polModel.MLDoc, _model.Xm8State.ProfileCode, text, polString, false, old, OnPolicyTypeSaveComplete);
			});
		}

		void AddPolicyTypeClosed(PolicyTypeModel polModel)
		{
			if (!polModel.DialogAccepted)
				return;
			var entry = polModel.EnglishEntry;
			if (entry == null)
				return;

			Authenticate(success =>
			{
				if (!success)
					return;
				// New policy type names are trimmed, while edited names are saved as entered.
				string text = entry.Text.Trim();

				// have to maintain this scroll tracker since eventually user will Cancel out of the first Add dialog instead of the New dialog
				_model.ListData.Add(new EBRCBItemRow(text));

				var doc = polModel.MLDoc;
				string polString = _model.PolicyString;

				// On an add the new name is also passed as the previous code.
				_serverBusinessLayer.PCA_AddOrUpdateTableWithMultLangDocAsync(doc, _model.Xm8State.ProfileCode, text, polString, true, text, OnPolicyTypeSaveComplete);
			});
		}

		void OnPolicyTypeSaveComplete(string error)
		{
			// Links are refreshed whatever the outcome, since the error text is ignored.
			RefreshLinks.RunAction();
		}

		/// <summary>
		/// Retrieves selected rows from within the SmartList box from the given eventargs
		/// </summary>
		private static List<EBRCBItemRow> GetSelectedEBRCBRows(SelectedRowEventArg e)
		{
			var rows = new List<EBRCBItemRow>();
			// Null rows give an empty list, and rows of any other type are dropped.
			if (e.Rows != null)
			{
				foreach (var r in e.Rows.OfType<EBRCBItemRow>())
				{
					rows.Add(r);
				}
			}
			return rows;
		}

		private HashSet<string> GetUsedPCACodes()
		{
			var smartListData = _model.ListData;
			var usedCodes = new HashSet<string>();
			foreach (var row in smartListData.OfType<EBRCBItemRow>())
			{
				usedCodes.Add(row.Code);
			}
			return usedCodes;
		}

		private readonly IXm8ServerBusiness _serverBusinessLayer;

		private void Authenticate([NotNull]Action<bool> Callback)
		{
			// An existing modify interface means rights were already granted, so the callback runs
			// at once without a prompt.
			if (_model.Xm8State.Xm8Tables.PCAModify != null)
			{
				Callback(true);
				return;
			}
			// make a pca read/write interface and see if the user has a user name and password that work
			// if not, call back below to issue a log on prompt
			var interfaceTest = _model.Xm8State.Xm8Tables;
			// The first try grants rights without a password; a login prompt is shown only if it
			// fails.
			interfaceTest.SetPCAModifyIfAllowedAsync(
				success =>
				{
					if (success)
					{
						Callback(true);
					}
					else
					{
						ProceedWithAuthenticate(Callback);
					}
				});
		}

		private void ProceedWithAuthenticate([NotNull]Action<bool> Callback)
		{
			string userName;
			// The Windows account name is preferred, with the stored user code used only when
			// there is no identity.
			var id = WindowsIdentity.GetCurrent();
			if (id != null)
				userName = id.Name;
			else
				userName = _model.Xm8State.UserCode ?? string.Empty;

			// for example: trim the domain from a name like DOMAIN\\user
			var backslashLoc = userName.IndexOf('\\');
			if (backslashLoc >= 0)
				userName = userName.Substring(backslashLoc + 1);

			var model = new GenericLoginForm_Model();
			var pres = new GenericLoginForm_Presenter(model);
			pres.UserName = userName;
			// The user name is fixed, so the prompt asks only for a password.
			pres.UserEnabled = false;
			// dialogue return when user logged in OR cancelled it (not the OK button)
			pres.OnDialogAccepted = (user, pwd) => OnGenericLoginAccepted(user, pwd, Callback);
			ShowLogin.RunAction(pres);
		}

		private void OnGenericLoginAccepted([NotNull]string userName, [NotNull]string pwd, [NotNull]Action<bool> Callback)
		{
			_model.Xm8State.Xm8Tables.SetPCAModifyCredentialsAsync(userName, pwd, error =>
			{
				// An empty or null error means the credentials were accepted; any other text is
				// shown to the user and counts as failure.
				if (string.IsNullOrEmpty(error))
				{
					Callback(true);
				}
				else
				{
					SendWarning(error);
					Callback(false);
				}
			});
		}

		private void Close(bool dialogAccepted)
		{
			// The result is set before closing so callers see it when the window closes.
			_model.DialogAccepted = dialogAccepted;
			CloseWindow();
		}
	}
}
