using System.Collections.Generic;
using System.Linq;
using Xm8Operations;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.Macros
{
	/// <summary>
	/// Sets-up and manages backing data used for viewing details of macro items.
	/// </summary>
	public class MacroDetailModel
	{
		#region members

		// Constants.
		private const int NotFound = -1;

		// Local ref to util.
		private MacroTransferItemUtils _macroUtils = null;

		// Local refs for saving macro.
		private IXm8ItemEntryOperations _xm8ItemEntryOps = null;
		private IXm8EstimateOperations _xm8EstimateOps = null;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the  Macro code.
		/// </summary>
		public string MacroCode
		{
			get
			{
				// Null while no macro document is loaded.
				return MacroDoc?.Code;
			}
		}

		/// <summary>
		/// Gets the macro description.
		/// </summary>
		public string MacroDescription
		{
			get
			{
				return MacroDoc?.Desc;
			}
		}

		/// <summary>
		/// Gets or sets the property that tells if user created macro.
		/// </summary>
		public bool IsUserMacro
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the xid for the macro.
		/// </summary>
		public long MacroXid
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the instance value of the macro.
		/// </summary>
		public int MacroInstance
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether [macro changed].
		/// </summary>
		public bool MacroChanged
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the macro document.
		/// </summary>
		public MacroDoc MacroDoc
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the MacroDetailItems.
		/// </summary>
		public List<MacroDetailItem> MacroDetailItems
		{
			get;
			set;
		}

		/// <summary>
		/// Gets ItemCount.
		/// </summary>
		public int ItemCount
		{
			get
			{
				// Counts top-level entries only; attached notes are not counted.
				return MacroDetailItems.Count;
			}
		}

		#endregion

		#region Custom Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroDetailModel" /> class.
		/// </summary>
		/// <param name="macroDoc">The macro document.</param>
		public MacroDetailModel(MacroDoc macroDoc, IXm8ItemEntryOperations xm8ItemEntryOps, IXm8EstimateOperations xm8EstimateOps)
		{
			_xm8EstimateOps = xm8EstimateOps;
			_xm8ItemEntryOps = xm8ItemEntryOps;
			MacroDetailItems = new List<MacroDetailItem>();
			MacroDoc = macroDoc;

			_macroUtils = new MacroTransferItemUtils(_xm8ItemEntryOps);
			IEnumerable<TransferItemDoc> items = _macroUtils.GetMacroItemsForMacro(macroDoc);

			InitialSetupMacroDetailItems(items);
		}

		#endregion

		#region Methods
		/// <summary>
		/// Setups the macro detail items. The items passed in are macro items that have already been loaded
		/// </summary>
		/// <param name="items">The items.</param>
		public void InitialSetupMacroDetailItems(IEnumerable<TransferItemDoc> items)
		{
			if (items == null)
			{
				return;
			}

			// Clearing first makes this safe to call again on reload, but a null list returns
			// early and leaves the previous entries in place.
			MacroDetailItems.Clear();

			foreach (TransferItemDoc item in items)
			{
				// Lines and unattached notes each start a new detail entry; attached notes then
				// hang off the entry built most recently, so item order from the source decides
				// which line owns each note.
				if ((item.Type == Jalterel.Core.Project.TransferItemType.Item) ||
					(item.Type == Jalterel.Core.Project.TransferItemType.Note && !item.Attached))
				{
					MacroDetailItem macroDetailItem = new MacroDetailItem();
					macroDetailItem.ItemDoc = item;
					MacroDetailItems.Add(macroDetailItem);
				}
				//attached notes
				else if (item.Type == Jalterel.Core.Project.TransferItemType.Note && item.Attached && MacroDetailItems.Count != 0)
				{
					MacroDetailItems.Last().AttachedNoteItems.Add(item);
				}
			}
		}

		public IEnumerable<TransferItemDoc> GetTransferItemDocsWithNotes(List<TransferItemDoc> items)
		{
			var docs = new List<TransferItemDoc>();
			foreach (var item in items)
			{
				// Matching is by reference, so each item passed in must be an ItemDoc already held
				// in MacroDetailItems; any other instance gives null and the next line throws.
				var detailItem = MacroDetailItems.FirstOrDefault(x => x.ItemDoc == item);

				docs.Add(detailItem.ItemDoc);
				// Each item is followed by its attached notes, keeping the same line-then-notes
				// order that InitialSetupMacroDetailItems expects when reading back.
				docs.AddRange(detailItem.AttachedNoteItems);
			}

			return docs;
		}

		/// <summary>
		/// Deletes the item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void DeleteItem(TransferItemDoc item)
		{
			// Removal is by RefItemID, which is the position number given during conversion, so it
			// only identifies an item within the list as it was loaded.
			MacroDetailItems.RemoveAll(macroDetailItem => macroDetailItem.ItemDoc.RefItemID == item.RefItemID);
			List<TransferItemDoc> transferItems = new List<TransferItemDoc>();

			// The surviving entries are flattened back into line-then-notes order before being
			// written over the stored user macro.
			foreach (MacroDetailItem macroDetailItem in MacroDetailItems)
			{
				transferItems.Add(macroDetailItem.ItemDoc);
				transferItems.AddRange(macroDetailItem.AttachedNoteItems);
			}

			List<string> retMessages = new List<string>();

			CreateEditMacroModel createEditMacroModel = new CreateEditMacroModel(_xm8ItemEntryOps, _xm8EstimateOps);
			List<MacroLineItemDoc> macroLineItems = createEditMacroModel.GetMacroLineItems(transferItems, retMessages);
			// This rewrites the whole user macro under MacroCode; messages collected while
			// building the line items are not checked here.
			_xm8ItemEntryOps.ReplaceUserMacroItems(MacroCode, macroLineItems);

			MacroChanged = true;
		}

		/// <summary>
		/// Renames the macro. No need to reload the macro items.
		/// </summary>
		/// <param name="macroCode">The macro code.</param>
		/// <param name="newMacroDescription">The new macro description.</param>
		public void RenameMacro(string macroCode, string newMacroDescription)
		{
			_xm8ItemEntryOps.UpdateUserMacroDescription(macroCode, newMacroDescription);

			MacroChanged = true;

			// The description on the local doc is updated after the store call, so the view
			// matches without reloading items.
			MacroDoc.Desc = newMacroDescription;
		}

		/// <summary>
		/// Reloads the macro items.
		/// </summary>
		public void ReloadCurrentMacroItems()
		{
			// Instance and Xid must already be set by the caller; the constructor does not set
			// them.
			MacroDoc = _xm8ItemEntryOps.GetMacroDoc(MacroInstance, MacroXid, MacroCode);

			IEnumerable<TransferItemDoc> items = _macroUtils.GetMacroItemsForMacro(MacroDoc);
			InitialSetupMacroDetailItems(items);
		}

		/// <summary>
		/// Sets the initial state.
		/// </summary>
		private void SetInitialState()
		{
			MacroChanged = false;
			MacroDetailItems.Clear();
		}

		/// <summary>
		/// Saves the estimate.
		/// </summary>
		public void SaveEstimate()
		{
			_xm8ItemEntryOps.SaveEstimate();
		}
		#endregion
	}
}
