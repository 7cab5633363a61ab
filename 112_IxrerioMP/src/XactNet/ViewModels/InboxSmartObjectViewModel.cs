/*
 * Drives the inbox smart-object list: it builds a paged data handler that passes @"I" to its base,
 * keeps Accept, Info and Reject enabled according to the current selection, and runs those actions
 * through the interface model with asynchronous callbacks. Each selection change recomputes the
 * three command states, and row activation reuses Accept. Accept splits the selection into
 * ordinary stamps, accepted in one call, and pack-out orders, each routed through the
 * OpenPackOutImportView callback, with IsBusy cleared as callbacks finish. Inbox counts arrive as
 * a dictionary keyed by inbox paths and are copied into the sub-category counts, and Cleanup
 * detaches the two handlers the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Busi;
using Core.Data;
using Core.Data.XactNet;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.XactNet.InterfaceModel;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;

namespace Ixrerio.MP.XactNet.ViewModels {
	/// <summary>
	/// The "Inbox" smart object component.  Used when browsing the inbox
	/// </summary>
	public class InboxSmartObjectViewModel : SmartObjectBaseViewModel {
		#region Constants

		/// <summary>
		/// Icon file name handed to the base constructor together with the inbox title and box
		/// type.
		/// </summary>
		private const string INBOX_ICON = @"XA-inbox-icon.png";

		#endregion

		#region Data Members

		/// <summary>
		/// Callback to open the pack-out import view for a pack-out order.
		/// </summary>
		/// <remarks>
		/// The first two string parameters are: insured name, claim number. The callback receives the profile code and project code.
		/// </remarks>
		public Action<string, string, Action<string, string, Action<string>>, Action> OpenPackOutImportView;

		/// <summary>
		/// Created in the constructor and exposed through DataHandler; it stays null when the
		/// constructor returns early.
		/// </summary>
		private InboxPagedDataHandler _pagedDataHandler;

		#endregion

		#region Construction

		public InboxSmartObjectViewModel(
				XactNetCommunicationsInterfaceModel interfaceModel,
				RelayCommand activateRegisterConnectCommand,
				RelayCommand requestAssignmentCommand)
			: base(RS.XC_UI_MSG_SL_INBOX, INBOX_ICON, LordeVexBoxType.Inbox, activateRegisterConnectCommand, requestAssignmentCommand, interfaceModel) {
			// With a null _interfaceModel the constructor returns before any subscription, handler
			// or command is created, so DataHandler returns null and the three commands stay null.
			if (_interfaceModel == null)
				return;

			// Cleanup detaches this handler; a second delegate built from the same method and
			// instance compares equal, so the -= there removes it.
			ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText += new Action(ResetTheActivateRegisterConnectButtonText);

			_pagedDataHandler = new InboxPagedDataHandler(_interfaceModel);
			_pagedDataHandler.GetPagedDataCompleted += new EventHandler<GetPagedDataCompletedEventArgs>(HandleGetPagedDataCompleted);
			// Called only after the handler exists and its completion event is wired.
			SetFilterOnPagedDataHandler();

			// All three commands start disabled until OnSelectedRowsChanged evaluates the
			// selection.
			AcceptCommand = new RelayCommand(OnAccept) { IsEnabled = false };
			InfoCommand = new RelayCommand(OnInfo) { IsEnabled = false };
			RejectCommand = new RelayCommand(OnReject) { IsEnabled = false };

			// Activating a row runs the same OnAccept action as the Accept command.
			RowActivatedCommand = AcceptCommand;
		}

		#endregion

		#region Public Properties

		public RelayCommand AcceptCommand { get; private set; }
		public override PagedSmartListDataHandler DataHandler { get { return _pagedDataHandler; } }
		public RelayCommand InfoCommand { get; private set; }
		public RelayCommand RejectCommand { get; private set; }

		public IXm8State Xm8State { get { return _interfaceModel == null ? null : _interfaceModel.Xm8State; } }

		#endregion
		#region Public Methods

		protected override void OnSelectedRowsChanged() {
			base.OnSelectedRowsChanged();

			// Accept needs only a non-empty selection; it works on pack-out rows as well as on
			// other types.
			AcceptCommand.IsEnabled = SelectedRows != null && SelectedRows.Count > 0;

			// The Info state may be set later, once the server check in SelectedItemHasInfo
			// returns.
			SelectedItemHasInfo(hasInfo =>
				InfoCommand.IsEnabled = hasInfo
			);

			RejectCommand.IsEnabled = AreAllSelectedItemsRejectable();
		}


		public override void UpdateCountInformation() {
			// The first argument is true only for the Current user filter; the counts arrive in a
			// callback and go straight to SetCounts.
			_interfaceModel.GetCounts(SelectedUserFilter == LordeVexUserFilterType.Current, @"INBOX", (counts) =>
				SetCounts(counts)
			);
		}

		/// <summary>
		/// A null dictionary or a missing key gives zero. Example: {"INBOX": 5, "INBOX\Messages":
		/// 2} sets Count to 5, Messages to 2, and Projects and PriceLists to 0.
		/// </summary>
		public void SetCounts([CanBeNull]Dictionary<string, int> counts) {
			if (counts == null) {
				Count = 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.Projects].Count = 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.PriceLists].Count = 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.Messages].Count = 0;
			} else {
				int val;
				Count = counts.TryGetValue(@"INBOX", out val) ? val : 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.Projects].Count = counts.TryGetValue(@"INBOX\Projects", out val) ? val : 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.PriceLists].Count = counts.TryGetValue(@"INBOX\Price Lists", out val) ? val : 0;
				SubCategories[(int)LordeVexProjectSubCategoryType.Messages].Count = counts.TryGetValue(@"INBOX\Messages", out val) ? val : 0;
			}
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Returns true only when the selection is non-empty and every row passes the box, type,
		/// form and sender checks; one failing row makes the whole selection unrejectable.
		/// </summary>
		private bool AreAllSelectedItemsRejectable() {
			if (SelectedRows == null)
				return false;

			foreach (XactNetSmartObjectGridRow row in SelectedRows) {
				if (row == null)
					return false;

				string box = row.Box;
				// Rows in box "O" are not rejectable.
				if (box == @"O")
					return false;

				var properties = new PropertyList(row.Properties);

				SmartObjectTypeEnum type = (SmartObjectTypeEnum)row.TypeInt;
				// The listed financial, estimate, ISO and transaction types are not rejectable;
				// any type not named here falls through to the form and sender check.
				switch (type) {
				case SmartObjectTypeEnum.Invoice:
				case SmartObjectTypeEnum.ESTLV2:
				case SmartObjectTypeEnum.ESTLV3:
				case SmartObjectTypeEnum.Check:
				case SmartObjectTypeEnum.IsoEA:
				case SmartObjectTypeEnum.IsoJob:
				case SmartObjectTypeEnum.IsoTransaction:
				case SmartObjectTypeEnum.Payment:
				case SmartObjectTypeEnum.SourceDocument:
				case SmartObjectTypeEnum.ManuallyEntryScheduledPayment:
				case SmartObjectTypeEnum.TransactionDeclined:
				case SmartObjectTypeEnum.TransactionCancelled:
				case SmartObjectTypeEnum.TransactionExpired:
				case SmartObjectTypeEnum.TransactionRefund:
				case SmartObjectTypeEnum.TransactionError:
					return false;

				case SmartObjectTypeEnum.Assignment:
				case SmartObjectTypeEnum.GaltavexAssignment:
				case SmartObjectTypeEnum.PriceList:
				case SmartObjectTypeEnum.ProjectAttributes:
					// For a Galtavex company type, these types can be rejected only when their
					// form is a referral.
					if (properties.GetValue(PropertyID.Form) != @"Referral" && CoreStateBase.IsGaltavexCompanyType(_interfaceModel.Xm8State))
						return false;
					break;
				}

				// Rows whose Form is "REJ" or that came from "XACTNET.HOME" cannot be rejected,
				// whatever their type.
				string from = row.From;
				if (properties.GetValue(PropertyID.Form) == @"REJ" || from == @"XACTNET.HOME")
					return false;
			}

			// Reached only when every row passed, so the result depends only on whether there was
			// a row at all.
			return SelectedRows.Count > 0;
		}

		private void OnAccept() {
			// Pack-out orders go through the import view; every other selected row is accepted by
			// stamp.
			string[] stamps = (from row in SelectedRows.Cast<XactNetSmartObjectGridRow>()
							   where row.TypeInt != (int)SmartObjectTypeEnum.MeridianOrderPackOut
							   select row.Stamp).ToArray();

			XactNetSmartObjectGridRow[] packOutRows = (from row in SelectedRows.Cast<XactNetSmartObjectGridRow>()
													   where row.TypeInt == (int)SmartObjectTypeEnum.MeridianOrderPackOut
													   select row).ToArray();

			if (stamps.Any() || packOutRows.Any())
				IsBusy = true;

			// count holds how many pack-out imports are still pending, and the array doubles as
			// the lock object for the decrement.
			if (packOutRows != null) {
				int count = packOutRows.Count();
				var lockObj = packOutRows;
				// Each import completion lowers the count; the one that brings it to zero clears
				// IsBusy. Example: three pack-out rows start at 3 and the third callback reaches
				// 0.
				Action onCompleteIfLast = () => {
					lock (lockObj) {
						count--;
					}
					if (count == 0)
						IsBusy = false;
				};
				foreach (XactNetSmartObjectGridRow row in packOutRows) {
					// The import view supplies the profile and project codes; the lambda accepts
					// that row's stamp on the server and reports only the error text back to the
					// view.
					OpenPackOutImportView.RunAction(row.Insured, row.ClaimNumber,
						(profileCode, projCode, onComplete) =>
							_interfaceModel.AcceptPackOutSmartObject(row.Stamp, profileCode, projCode, (success, error) =>
								onComplete.RunAction(error)),
						onCompleteIfLast);
				}
			}

			// All ordinary stamps go to the server in a single call, and every branch below ends
			// by clearing IsBusy.
			if (stamps.Any())
				_interfaceModel.AcceptSmartObjects(stamps, (success, error, errorType, errorStamp) => {
					if (success) {
						Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
						JalterelMessage.Instance().RefreshProjectSL();
						JalterelMessage.Instance().RefreshPriceList();
						IsBusy = false;
					} else if (errorType == XactNetErrorTypeEnum.ErrorRequestErrorReceived) {
						OnAskYesNoQuestion(error, (shouldMarkCompleteAndAccept) => {
							if (shouldMarkCompleteAndAccept) {
								_interfaceModel.AcceptUpdateSmartObjectsForCompletedProject(errorStamp, (markCompleteAndAcceptSuccess, markCompleteAndAcceptError) => {
									Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
									JalterelMessage.Instance().RefreshProjectSL();
									if (!markCompleteAndAcceptSuccess)
										SendWarning(markCompleteAndAcceptError);
									IsBusy = false;
								});
							} else {
								Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
								JalterelMessage.Instance().RefreshProjectSL();
								IsBusy = false;
							}
						});
					} else {
						// Any other failure still refreshes, and a warning is shown only when the
						// error text is not blank.
						Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
						JalterelMessage.Instance().RefreshProjectSL();
						if (!String.IsNullOrWhiteSpace(error))
							SendWarning(error);
						IsBusy = false;
					}
				});
		}

		private void OnInfo() {
			// Info works on exactly one selected row.
			if (SelectedRows == null || SelectedRows.Count != 1)
				return;

			XactNetSmartObjectGridRow row = (XactNetSmartObjectGridRow)SelectedRows.First();

			_interfaceModel.GetFileForSmartObjectInfoModel(row.Stamp, (success, model) => {
				// After a failed fetch the warning is shown and the info view still opens with the
				// returned model.
				if (!success)
					SendWarning(RS.XC_UI_SO_SL_NO_INFO);

				var presenter = new SmartObjectInfoPresenter(model);
				OnShowSmartObjectInfoView(presenter);
			});
		}

		private void OnReject() {
			if (SelectedRows == null || SelectedRows.Count == 0)
				return;

			// The reject dialog is built with an empty byte array and told whether exactly one row
			// is selected.
			SmartObjectInfoModel infoModel = _interfaceModel.GetSmartObjectInfoModel(new byte[0], false, OperationMode.Reject, SelectedRows.Count == 1);
			var presenter = new SmartObjectInfoPresenter(infoModel);
			presenter.WindowClosedEvent += (model) => {
				if (model.DialogResult) {
					// Stamps are read from the selection as it stands when the dialog closes.
					string[] stamps = (from row in SelectedRows.Cast<XactNetSmartObjectGridRow>()
									   select row.Stamp).ToArray();
					// The list is refreshed only when the callback reports true.
					_interfaceModel.RejectSmartObject(stamps, model.Info, refresh => {
						if (refresh) {
							Refresh(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded);
						}
					});
				}
			};

			OnShowSmartObjectInfoView(presenter);
		}

		/// <summary>
		/// onComplete is called exactly once on every path, either directly or by the server check.
		/// </summary>
		private void SelectedItemHasInfo(Action<bool> onComplete) {
			if (SelectedRows == null || SelectedRows.Count != 1) {
				onComplete.RunAction(false);
				return;
			}

			var row = SelectedRows.FirstOrDefault() as XactNetSmartObjectGridRow;
			if (row == null) {
				onComplete.RunAction(false);
				return;
			}

			string box = row.Box;
			SmartObjectTypeEnum type = (SmartObjectTypeEnum)row.TypeInt;
			var properties = new PropertyList(row.Properties);

			// Inbound messages are checked with the server
			if (box == @"I" && type == SmartObjectTypeEnum.Message) {
				// The server answer for the "INF" query is passed unchanged to onComplete.
				_interfaceModel.SmartObjectHasInfo(row.Stamp, @"INF", onComplete);
				return;

			// Rejected items will always have an info message
			} else if (box == @"O" || box == @"I") {
				if (properties.GetValue(PropertyID.Form) == @"REJ") {
					onComplete.RunAction(true);
					return;
				}
			}

			onComplete.RunAction(false);
		}

		/// <summary>
		/// Detaches the two handlers attached in the constructor; each null check covers the case
		/// where that object is absent.
		/// </summary>
		public override void Cleanup() {
			if (ControlCenterSingleton.Instance != null)
				ControlCenterSingleton.Instance.ResetTheActivateRegisterConnectButtonText -= new Action(ResetTheActivateRegisterConnectButtonText);

			if (_pagedDataHandler != null)
				_pagedDataHandler.GetPagedDataCompleted -= new EventHandler<GetPagedDataCompletedEventArgs>(HandleGetPagedDataCompleted);
		}

		#endregion

		#region InboxPagedDataHandler

		/// <summary>
		/// Only sets the box code @"I" for the base paged handler.
		/// </summary>
		private class InboxPagedDataHandler : SmartObjectPagedDataHandler {
			public InboxPagedDataHandler(XactNetCommunicationsInterfaceModel interfaceModel)
				: base(interfaceModel, @"I") {
			}
		}

		#endregion
	}
}
