using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
	/// <summary>
	/// Dialog listing pending downloaded updates; OK creates requests for the selected ones (apply
	/// now), Cancel defers them (apply later).
	/// </summary>
	public class XNetUpdateSLPresenter : PresenterDialog<XNetUpdateSLModel>
	{
		#region view delegates
		
		public Action<InfoFormPresenter> ShowInfoFormView;
		public Func<List<SmartListRow>> GetSelectedSLRows;
		public Func<InventoryRecord[], SysSortedList<int, InventoryRecord>> SortedConsecutiveRecs;
		public Func<string, string, DefaultButton, MessageIcon, string, bool, bool> ShowRTFMessage;
		
		#endregion
		
		#region constructor

		/// <summary>
		/// Instructions are set before the list is built because InitializeSmartlist reads
		/// PInvRecs, which SetInstructions loads.
		/// </summary>
		public XNetUpdateSLPresenter([NotNull] XNetUpdateSLModel model) : base (model)
		{
			SLPresenter = new SmartListPresenter(_model, false);
			SetInstructions();
			InitializeSmartlist();
		}

		#endregion

		#region properties

		[NotNull]
		public string Title
		{
			get
			{
				return _model.Title;
			}
			set
			{
				_model.Title = value;
			}
		}

		[NotNull]
		public string Instructions
		{
			get
			{
				return _model.Instructions;
			}
			set
			{
				_model.Instructions = value;
			}
		}

		[NotNull]
		public SmartListPresenter SLPresenter;
		
		[NotNull]
		private IInventory PInvTbl
		{
			get
			{
				return _model.PInvTbl;
			}
		}

		[NotNull]
		private InventoryRecord[] PInvRecs
		{
			get
			{
				return _model.PInvRecs;
			}
			set
			{
				_model.PInvRecs = value;
			}
		}


		[NotNull]
		internal IXm8State XState
		{
			get
			{
				return _model.XState;
			}
			set
			{
				_model.XState = value;
			}
		}

		#endregion

		#region methods

		public override void Initialized() {}

		#region initialize update list

		private void ResetInventoryRecords()
		{
			InventoryRecord[] recs;
			// A failed lookup and a null array both become an empty array, so PInvRecs.Length is
			// always safe to read.
			if (!PInvTbl.GetPendingUpdates(out recs) || 
				recs == null)
			{
				PInvRecs = new InventoryRecord[0];
			}
			else
			{
				PInvRecs = recs;
			}
		}

		private void SetInstructions()
		{
			ResetInventoryRecords();
			switch (PInvRecs.Length)
			{
				case 0:
					Instructions = RS.NO_UPDATE_INFORMATION_DOWNLOADED;
					break;
				case 1:
					Instructions = RS.AVAILABLE_UPDATE;
					break;
				default:
					Instructions = RS.AVAILABLE_UPDATES;
					break;
			}
		}

		private void InitializeSmartlist()
		{
			var idCol = new SmartListColumn("ID", RS.ID, typeof(int), false, false, false, false, false, true);
			var productCol = new SmartListColumn("Product", RS.XNET_UP_PRODUCT, typeof(string), false, false, false, false, false, true);
			var descriptionCol = new SmartListColumn("Description", RS.XNET_UP_DESC, typeof(string), false, false, false, true, true, false);
			var targetCol = new SmartListColumn("Target", RS.XNET_UP_TARGET, typeof(string), false, false, false, true, true, false);
			var sizeCol = new SmartListColumn("Size", RS.XNET_UP_SIZE, typeof(string), false, false, false, true, true, false);

			SLPresenter.ColumnsList.Add(idCol);
			SLPresenter.ColumnsList.Add(productCol);
			SLPresenter.ColumnsList.Add(descriptionCol);
			SLPresenter.ColumnsList.Add(targetCol);
			SLPresenter.ColumnsList.Add(sizeCol);

			SLPresenter.CancelButton.ButtonName = RS.CLOSE;
			SLPresenter.EditButton.ButtonName = Core.Data.Res.RS.INFO;
			SLPresenter.EditButtonClick += EditButtonClick;
			//apply now
			SLPresenter.OkButtonClick += OkButtonClick;
			//apply later
			SLPresenter.CancelButtonClick += CancelButtonClick;
			// show rejected
			ShowRejectedMenuItem = new ContextMenuController(RS.XNET_UP_SHOW_REJECT, RS.XNET_UP_SHOW_REJECT, ShowRejected);
			SLPresenter.ContextMenu.Add(ShowRejectedMenuItem);
			ShowRejectedMenuItem.IsEnabled = RejectedItemsExist();
			// With no pending updates the buttons keep their plain labels and Cancel reads as
			// Close.
			if (PInvRecs.Length > 0)
			{
				SLPresenter.OkButton.ButtonName = RS.APPLY_NOW;
				SLPresenter.CancelButton.ButtonName = RS.APPLY_LATER;
			}
		}

		//returns true if the user wishes to continue.
		private bool VerifyRequest([CanBeNull] string spActualVersion)
		{
			// A record with no service pack version is never confirmed here; GetRecsToRequest
			// accepts such records on its own.
			if (spActualVersion == null)
			{
				return false;
			}
			var mpd = new ManageProfilesData(spActualVersion);
			string errArgs;
			if (!mpd.Load(XState, out errArgs))
			{
				return false;
			}
			var acceptableVersions = mpd.GetPostServicePackActualVersions();
			// The only acceptable version being this service pack itself needs no confirmation.
			if (acceptableVersions.Count == 1 && acceptableVersions.ContainsKey(spActualVersion))
			{
				return true;
			}
			// True when no profile exists for this service pack; the message then becomes an error
			// defaulting to No.
			bool noAcceptableVersions = !acceptableVersions.ContainsKey(spActualVersion);

			var sharedData = XState.CoreTables.Shared.SharedInstanceData;
			// actual here, value is the version in use
			var vData = CoreState.GetVersionDataDoc(sharedData);
			var productNameSetting = ApplicationData.GetApplicationForDisplay() ?? @"<null>";
			var items = VersionData.ActualVersionToDisplay(spActualVersion, vData).Split('.');
			// Falls back to the running build's major and minor when the display version has fewer
			// parts, e.g. "5" gives minor from BuildNo.
			var major = items.Length > 0 ? items[0] : BuildNo.MAJOR_VERSION;
			major = major ?? @"<null>";
			var minor = items.Length > 1 ? items[1] : BuildNo.MINOR_VERSION;
			minor = minor ?? @"<null>";
			// got here by updating a product with a newer service pack than there are profiles for 
			var referenceProductUrl = Core.Data.Urls.GetURL(UrlEnum.ReferenceProduct) ?? @"<null>";
			string formattedMessage;
			DefaultButton defaultButton;
			MessageIcon messageIcon;
			if (noAcceptableVersions)
			{
				formattedMessage =
					RS.SERVICE_PACK_WARNING_NO_PROFILES(productNameSetting, major, minor, referenceProductUrl);
				defaultButton = DefaultButton.No;
				messageIcon = MessageIcon.Error;
			}
			else
			{
				// show RTF profiles, and make key=actual to do the formatting
				var acceptableSps = new KeyList();
				foreach (var kvp in acceptableVersions)
				{
					// The service pack's own entry is skipped; only the other versions' profiles
					// are listed, each once.
					if (kvp.Key != spActualVersion)
					{
						foreach (var profile in kvp.Value.Values)
						{
							acceptableSps.AddIfNotExists(profile);
						}
					}
				}

				var profiles = string.Empty;
				foreach (var sp in acceptableSps)
				{
					// Each profile ends with an RTF paragraph break so the list renders one per
					// line in the RTF message.
					profiles += sp + "\\par\r\n";
				}
				formattedMessage = RS.SERVICE_PACK_WARNING_SOME_PROFILES(productNameSetting, major, minor,
					profiles ?? @"<null>", referenceProductUrl);
				defaultButton = DefaultButton.Button1;
				messageIcon = MessageIcon.Warning;
			}
			var question = RS.SERVICE_PACK_WARNING_QUESTION(productNameSetting, major, minor);
			// With no view delegate attached this returns false, which the caller treats as the
			// user declining.
			return ShowRTFMessage != null && ShowRTFMessage(formattedMessage , question, defaultButton, messageIcon, productNameSetting, noAcceptableVersions);
		}

		#endregion

		#region recs to create requests for

		/// <summary>
		/// make the list of inv records for which to create requests
		/// </summary>
		/// <param name="largestAcceptedActualVersion">accept anything with a smaller actual version, if it
		/// is null, no further numbered sp is accepted</param>
		[NotNull]
		private static List<InventoryRecord> GetRecsToRequest([NotNull] InventoryRecord[] recs, [CanBeNull] string largestAcceptedActualVersion)
		{
			var result = new List<InventoryRecord>();
			// Null records are skipped. A record is accepted if it has no service pack version, if
			// it is a non-core target not newer than the current version, or if its version does
			// not exceed largestAcceptedActualVersion.
			foreach (var rec in recs)
			{
				if (rec == null)
				{
					continue;
				}
				bool accept = false;
				var spActualVersion = Core.Busi.VelmeRo.VelmeRoUtils.GetServicePackVersionFromInventoryRecord(rec);
				if (spActualVersion == null)
				{
					accept = true;
				}
				else if (rec.Target != InventoryTargetEnum.Core && VersionData.CompareVersions(spActualVersion, VersionData.CurrentVersionActualValue) <= 0)
				{
					// always allow logic SPs
					accept = true;
				}
				// at this point we know the rec is numbered, and presumably already applied, so now check the profiles
				else if (largestAcceptedActualVersion != null)
				{
					// Example: with "3" accepted, a record at "2" or "3" is requested and one at
					// "4" is not.
					accept = VersionData.CompareVersions(spActualVersion, largestAcceptedActualVersion) <= 0;
				}
				if (accept)
				{
					result.Add(rec);
				}
			}
			return result;
		}

		#endregion

		/// <summary>
		/// Returns true only when at least one request was created successfully; the caller sets
		/// DialogResult from it.
		/// </summary>
		private bool CreateRequests()
		{
			//get the selected pending update item
			var selectedRecs = GetSelectedRecords();
			var sortedConsecutiveRecs = XactNetConnectSortedConsecutiveRecs(selectedRecs);
			// The consecutive list can be shorter than the selection; the dropped records are
			// still passed to GetRecsToRequest, so this only warns.
			if (selectedRecs.Length > sortedConsecutiveRecs.Count)
			{
				SendWarning(RS.NON_CONSECUTIVE_UPDATES_DETECTED);
				// this is just a warning
			}
			var abortCount = 0;
			//verify the service packs in order
			string largestAcceptedActualVersion = null;
			// Records are confirmed in sorted order and the first refusal stops the loop, so
			// largestAcceptedActualVersion is the last one the user accepted, or null if the first
			// was refused.
			foreach (var rec in sortedConsecutiveRecs.Values)
			{
				if (rec != null)
				{
					var spActualVersion = Core.Busi.VelmeRo.VelmeRoUtils.GetServicePackVersionFromInventoryRecord(rec);
					if (!VerifyRequest(spActualVersion))
					{
						abortCount++;
						break;
					}
					largestAcceptedActualVersion = spActualVersion;
				}
			}
			// At most one abort is counted, because the loop breaks on it.
			if (abortCount > 0)
			{
				SendWarning(RS.APPLY_LATER_CLICKED);
			}
			//make the list of inv records for which to create requests
			var recs = GetRecsToRequest(selectedRecs, largestAcceptedActualVersion);
			if (recs.Count > 0)
			{
				Instructions = RS.CREATING_REQUESTS;
				//create all the requests
				string errMessage;
				if (!Core.Busi.VelmeRo.VelmeRoUtils.CreateRequests(recs.ToArray(), PInvTbl, XState, out errMessage))
				{
					SendWarning(errMessage);
					return false;
				}
				return true;
			}
			//nothing to do
			if (abortCount == 0)
			{
				//no service pack could be installed since the user has no profiles for the selected item(s)
				SendWarning(Core.Data.Res.RS.NOTHING_TO_REQUEST);
			}
			return false;
		}

		/// <summary>
		/// An unset view delegate or a null result gives an empty list, so callers never see null.
		/// </summary>
		[NotNull]
		private SysSortedList<int,InventoryRecord> XactNetConnectSortedConsecutiveRecs([NotNull] InventoryRecord[] selectedRecs)
		{
			SysSortedList<int, InventoryRecord> sortedConsecutiveRecs = null;
			var consecutiveFunc = SortedConsecutiveRecs;
			if (consecutiveFunc != null)
			{
				sortedConsecutiveRecs = consecutiveFunc(selectedRecs);
			}
			return sortedConsecutiveRecs ?? new SysSortedList<int, InventoryRecord>();
		}

		//get selected items from view
		[NotNull]
		private InventoryRecord[] GetSelectedRecords()
		{
			//get selected rows from view
			var selectedRows = GetSelectedRowsFromSL();
			//get selected count
			var selectedIds = SLPresenter.SelectedKeys.Count;
			//allocate list for inventory records
			var recs = new List<InventoryRecord>(selectedIds);

			//add records
			InventoryRecord rec = default(InventoryRecord);
			foreach (XNetUpdateSLRow row in selectedRows)
			{
				// Rows whose ID is no longer in the inventory table are silently dropped.
				if (PInvTbl.Get(row.ID, out rec))
				{
					recs.Add(rec);
				}
			}
			//return record array
			return recs.ToArray(); 
		}

		//get selected items from view
		[NotNull]
		private List<SmartListRow> GetSelectedRowsFromSL()
		{
			var getSelectedItemFunc = GetSelectedSLRows;
			if (getSelectedItemFunc != null)
			{
				return getSelectedItemFunc() ?? new List<SmartListRow>();
			}
			return new List<SmartListRow>();
		}

		/// <summary>
		/// Enables the show-rejected menu item only when some inventory item is currently rejected.
		/// </summary>
		private bool RejectedItemsExist()
		{
			//we want to know about all the items, so we pass -1 for the pvtid
			//note: this would get more complex if we ever re-send a previously rejected request
			var items = XState.CoreTables.Inventory.GetSelectionItems(-1);
			if (items != null)
			{
				foreach (var item in items)
				{
					if (item.Status == InventoryStatusEnum.Rejected)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Unsubscribes the button handlers before closing so the shared list presenter no longer
		/// calls into this dialog.
		/// </summary>
		public override void CloseWindow()
		{
			//remove subscriptions
			SLPresenter.EditButtonClick -= EditButtonClick;
			SLPresenter.OkButtonClick -= OkButtonClick;
			SLPresenter.CancelButtonClick -= CancelButtonClick;
			base.CloseWindow();
		}

		#endregion

		#region event handlers

		private void EditButtonClick([CanBeNull] object sender, [CanBeNull] SelectedRowEventArg selectedRowEventArg)
		{
			//obtain the info from the currently selected Item
			var recs = GetSelectedRecords();
			if (recs.Length == 0)
			{
				//no item selected
				return;
			}
			// Only the first selected record's info is shown, even when several are selected.
			var infoFormModel = new  InfoFormModel(RS.UPDATE_INFORMATION, recs[0].Info ?? string.Empty);
			var infoFormPresenter = new InfoFormPresenter(infoFormModel);
			//display dialog
			var func = ShowInfoFormView;
			if (func != null)
			{
				func(infoFormPresenter);
			}
		}

		private void OkButtonClick([CanBeNull] object sender, [CanBeNull] System.EventArgs eventArgs)
		{
			//mark request which should be sent to the server to be applied
			if (CreateRequests())
			{
				DialogResult = true;
			}
			else
			{
				DialogResult = false;
			}
			CloseWindow();
		}

		private void CancelButtonClick([CanBeNull] object sender, [CanBeNull] System.EventArgs eventArgs)
		{
			//notify: user chose apply later
			if (PInvRecs.Length > 0)
			{
				SendWarning(RS.APPLY_LATER_CLICKED);
			}
			//nothing to do
			DialogResult = false;
			//close Window
			CloseWindow();
		}

		private void ShowRejected()
		{
			//the id -1 will return all items (regardless of pvt_id)
			PInvTbl.UpdateStatus(-1, InventoryStatusEnum.Rejected, InventoryStatusEnum.Default);
		}

		#endregion

		private ContextMenuController ShowRejectedMenuItem;
	}
}
