/*
 * Adds price-list transfer items into whichever estimate groups are currently selected, either one
 * at a time in the background or in bulk from selections or pasted copies. The model registers
 * with the notifier for added-items and selected-groups updates and keeps its own snapshots of
 * both, which the add paths read. Every insertion goes through the private AddItem, which finds a
 * parent item in the group, inserts through Xm8ItemEntryOps, adjusts depreciation, records item
 * usage and updates the recently used list. Group calculations are checked before inserting, with
 * a retry using the calc "1", and voice and text notes are copied onto the new items after a
 * successful insert. Bulk paths skip per-item saving and refreshing, then save and refresh the
 * added items once at the end.
 */
using Core.Sys;
using Shared.Interfaces;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.Logging;
using Shared.Managers;
using Shared.Project.ItemEntry;
using Shared.Res;
using Shared.SyncQueue;
using Sketch.Busi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
	public class AddItemModel : IAddedItemsObserver, IDisposable, ISelectedGroupsObserver
	{
		public Action<string, int> OnItemAdded;
		public Action<List<int>> OnUpdateSelectedGroups;

		protected IPreferences _preferences;
		protected TransferItemDoc _miscItem;
		private CancellationTokenSource _tokenSource;
		private TransferItemHelper _transferItemHelper;
		private IAddedItemsManager _addedItemsManager;
		private Core.Interface.ITables.Translator _translator;

		private IDisposable _addedItemsUnsubscriber;
		private IDisposable _selectedGroupsObserver;
		private static readonly GeneralTransferItemDocEqualityComparer _generalTransferItemComparer =
			new GeneralTransferItemDocEqualityComparer();
		private RecentlyUsedItemsModel _recentlyUsedItemsModel = null;
		/// <summary>
		/// Static, so all instances share one search index; IncrementItemUse creates it on first
		/// use.
		/// </summary>
		private static IItemSearch _itemUsageDatabaseAccess;

		private List<TransferItemDoc> AddedItems { get; set; }
		public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }
		public IXm8EstimateOperations Xm8EstOps { get; private set; }

		public IEnumerable<int> CurrentlySelectedGroups => SelectedGroups;
		private List<int> SelectedGroups { get; set; }

		/// <summary>
		/// Keyed by the caller's uniqueifier. It holds the items still waiting or saving in
		/// StartAddingItemAsync and is read by IsItemCurrentlyAdding. Lists are removed from, but
		/// never removed from the dictionary.
		/// </summary>
		protected Dictionary<int, List<TransferItemDoc>> CurrentlyAddingItems { get; set; }

		/// <summary>
		/// Initial count of one, so only one Save from StartAddingItemAsync runs at a time.
		/// </summary>
		private SemaphoreSlim _ss = new SemaphoreSlim(1);

		public AddItemModel(IAddedItemsManager addedItemsManager, IItemsEntryNotifier selectionNotifier, 
			IXm8ItemEntryOperations itemEntryOps, IXm8EstimateOperations estimateOperations,
			RecentlyUsedItemsModel recentlyUsedItemsModel)
		{
			Xm8ItemEntryOps = itemEntryOps;
			Xm8EstOps = estimateOperations;
			_translator = estimateOperations.Translator;
			_transferItemHelper = new TransferItemHelper(Xm8ItemEntryOps);
			_preferences = FactoryManager.PreferenceFactory.Create();
			CurrentlyAddingItems = new Dictionary<int, List<TransferItemDoc>>();
			_addedItemsManager = addedItemsManager;
			// Both registrations are kept so that Dispose can unsubscribe them.
			_addedItemsUnsubscriber = selectionNotifier.RegisterAddedItemsObserver(this);
			_selectedGroupsObserver = selectionNotifier.RegisterSelectedGroupsObserver(this);
			_recentlyUsedItemsModel = recentlyUsedItemsModel;
		}

		public Task<List<ItemResult>> PasteCopiedItemsAsync(List<TransferItemDoc> copiedItems)
		{
			return Task.Run(() =>
			{
				return PasteCopiedItems(copiedItems);
			});
		}

		/// <summary>
		/// Each item is added with save false and bulk true, so nothing is saved or refreshed per
		/// item. Flooring is updated if any result is a flooring item, whether or not it succeeded.
		/// The estimate is saved and the added items refreshed once, and only if at least one item
		/// succeeded.
		/// </summary>
		public List<ItemResult> PasteCopiedItems(List<TransferItemDoc> copiedItems)
		{
		    var addResults = new List<ItemResult>();
		    foreach (var item in copiedItems)
		    {
		        var result = PasteCopiedItem(item, false, true);
		        addResults.Add(result);
		    }
            
		    if (addResults.Any(arg => arg.IsFlooringItem))
		    {
		        Xm8ItemEntryOps.UpdatbrimeRelFlooring();
		    }

		    if (addResults.Any(item => item.IsSuccessfulOperation))
		    {
		        SaveEstimate();
		        _addedItemsManager.UpdateAddedItems();
		    }

		    return addResults;
		}
        
        private ItemResult PasteCopiedItem(TransferItemDoc copiedTransferItem, bool save = true, bool isBulkAdd = false)
        {

            // Attachments are looked up by the source item's RefItemID before the add. They are
            // copied onto every id the add returned, but only if the add succeeded.
            var attachments = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Sound, copiedTransferItem.RefItemID); //attachment will usually be a list of one
            var textNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Note, copiedTransferItem.RefItemID);

            int[] addedItemIds = null;
            var results = AddItemWithValidation(copiedTransferItem, out addedItemIds, save, isBulkAdd);

            // The code argument is null here, while AddSelections passes the item's code.
            var itemResult = new ItemResult(copiedTransferItem, null, results, addedItemIds);
            
            if(itemResult.IsSuccessfulOperation) //we must add the sketch items last, otherwise they will be added to the newly added items array
            {
                foreach (var attachment in attachments)
                {
                    var newVoiceNote = _transferItemHelper.CopyVoiceNoteDoc(attachment);
                    SaveAttachment(addedItemIds, newVoiceNote);
                }

                foreach (var textNote in textNotes)
                {
                    var newTextNote = _transferItemHelper.CopyTextNote(textNote);
                    SaveAttachment(addedItemIds, newTextNote);
                }
            }

            return itemResult;
        }

		public bool IsItemCurrentlyAdding(TransferItemDoc transferItem, int uniqueifier, IEqualityComparer<TransferItemDoc> comparer = null)
		{
			// Without a comparer, the shared general comparer decides equality. The result is true
			// only if the uniqueifier has a list and that list holds a matching item.
			if (comparer == null)
			{
				comparer = _generalTransferItemComparer;
			}
			List<TransferItemDoc> itemsAdding;
			return CurrentlyAddingItems.TryGetValue(uniqueifier, out itemsAdding)
				&& itemsAdding.Contains(transferItem, comparer);
		}

		public void CancelAsyncAdds()
		{
			// Cancelling makes a pending semaphore wait, or a StartNew that has not started yet,
			// end with OperationCanceledException. A Save that is already running does not take
			// the token and still finishes.
			_tokenSource?.Cancel();
		}

		/// <summary>
		/// Return task to get uneffected by Xamarain haning and to be able to handle Ux issues in another thread.
		/// </summary>
		public async Task<bool> StartAddingItemAsync(TransferItemDoc transferItem, int uniqueifier)
		{
			// One token source serves every call until it is cancelled, so a single
			// CancelAsyncAdds cancels all adds that are queued. The next call then creates a fresh
			// source.
			if (_tokenSource == null || _tokenSource.IsCancellationRequested)
			{
				_tokenSource = new CancellationTokenSource();
			}

			var token = _tokenSource.Token;

			List<TransferItemDoc> itemsAdding;
			if (!CurrentlyAddingItems.TryGetValue(uniqueifier, out itemsAdding))
			{
				itemsAdding = new List<TransferItemDoc>();
				CurrentlyAddingItems.Add(uniqueifier, itemsAdding);
			}
			// The item is registered before the wait, so IsItemCurrentlyAdding reports it while it
			// is queued as well as while it is saving.
			itemsAdding.Add(transferItem);
			// Release is called only when WaitAsync succeeded. A call cancelled during the wait
			// must not release, or the count would rise above one.
			var acquired = false;
			try
			{
				await _ss.WaitAsync(token); //we need to make sure that only one item detail is being saved at a time because the calc might be
											//evaluated differently depending on what items are being inserted first
				acquired = true;
				return await Task.Factory.StartNew(() =>
				{
					return Save(transferItem);
				}, token);
			}
			catch (OperationCanceledException)
			{
				return false;
			}
			finally
			{
				// This runs on success, on cancellation and when Save throws. Exceptions other
				// than cancellation still propagate after the cleanup.
				itemsAdding.Remove(transferItem); //cleanup
				if (acquired)
				{
					_ss.Release();
				}
			}
		}

		/// <summary>
		/// The item is inserted once into each selected group. With no groups selected it returns
		/// false. If a calc still fails after the "1" retry, it returns false at once, and groups
		/// already inserted stay inserted. Each successful group gets copies of the source item's
		/// notes, a flooring update and its own estimate save. The result is true if any id was
		/// added.
		/// </summary>
		private bool Save(TransferItemDoc transferItem)
		{
			var itemToInsert = transferItem;
			if (!SelectedGroups.Any())
            {
                return false;
            }
			var addedItemIds = new List<int>();
			foreach (var selectedGroup in SelectedGroups) //case where the group is added more than once but we need to save more than once
			{
				itemToInsert.RefGrpID = selectedGroup;
				// itemToInsert is reassigned here, so each later group starts from the document
				// made for the previous group, not from transferItem.
				itemToInsert = _transferItemHelper.GetGroupItemDoc(itemToInsert, selectedGroup, true);
				if (!ValidateCalculation(transferItem, itemToInsert))
				{
					itemToInsert.Calc = "1";
					if (!ValidateCalculation(transferItem, itemToInsert)) //error, no repair for this missing item this time
					{
						return false;
					}
				}

				int[] addedItems = new int[0];
				var groupId = itemToInsert.RefGrpID;
				if (AddItem(groupId, itemToInsert, out addedItems))
				{
					addedItemIds.AddRange(addedItems);
					var attachments = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Sound, transferItem.RefItemID); //attachment will usually be a list of one
					var textNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Note, transferItem.RefItemID);
					foreach (var attachment in attachments)
					{
						var newVoiceNote = _transferItemHelper.CopyVoiceNoteDoc(attachment);
						SaveAttachment(addedItems, newVoiceNote);
					}
					foreach (var textNote in textNotes)
					{
						var newTextNote = _transferItemHelper.CopyTextNote(textNote);
						SaveAttachment(addedItems, newTextNote);
					}
					Xm8ItemEntryOps.UpdatbrimeRelFlooringIfNeeded(itemToInsert);
					Xm8ItemEntryOps.SaveEstimate();
				}
			}
			_addedItemsManager.UpdateAddedItems();
			return addedItemIds.Any();
		}

		private bool ValidateCalculation(TransferItemDoc transferItem, TransferItemDoc groupItemDoc)
		{
			// A null result from EvaluateCalc means no error message, so the calc is valid.
			return _transferItemHelper.EvaluateCalc(groupItemDoc, SelectedGroups) == null;
		}

		/// <summary>
		/// A parentId of -1 means the item should follow the last item in the group, and that
		/// item's id is written back through parentId. Any other id is only checked for existence
		/// through GetItemDoc.
		/// </summary>
		private bool GetParentID(int selectedGroup, ref int parentId)
		{
			if (parentId == -1)
			{
				return Xm8ItemEntryOps.GetLastItemInGroup(selectedGroup, out parentId);
			}
			ItemDoc itemDoc;
			return Xm8ItemEntryOps.GetItemDoc(parentId, out itemDoc);
		}

        /// <summary>
        /// Looks up the item actually stored under newItemID, converts the requested Deprec through
        /// GetRealDepreciationValue, and writes it back. It does nothing if no stored item is
        /// found.
        /// </summary>
        private void SetDepreciationIfByAmount(TransferItemDoc trItem, int newItemID)
        {
            TransferItemDoc realTrItem = Xm8ItemEntryOps.GetRealTransferItem(trItem, newItemID);
            if (realTrItem == null)
            {
                return;
            }
            realTrItem.Deprec = Xm8ItemEntryOps.GetRealDepreciationValue(realTrItem, trItem.Deprec);

            Xm8ItemEntryOps.ModifyItem(realTrItem, false, newItemID);
        }


		private static async Task IncrementItemUse(string catSel, string plCode)
		{
			var prefs = FactoryManager.PreferenceFactory.Create();
			// Without a database directory there is no index, and usage is not counted.
			if (prefs.DatabaseDir == null)
			{
				return;
			}
			var индексDb = System.IO.Path.Combine(prefs.DatabaseDir, "itemSearch.db");

			if (_itemUsageDatabaseAccess == null)
				_itemUsageDatabaseAccess = new LuceneSearch(индексDb, "", "", false, false);

			await _itemUsageDatabaseAccess.IncrementItemUseAsync(catSel);
		}

        /// <summary>
        /// Adds item into group. If manual adjustments is needed, the last item in group will be linked.
        /// </summary>
        public bool AddItem(TransferItemDoc transferItem, bool isBulkAdd = false)
        {
            int[] newIds = null;
            // The calc is treated as not manually adjusted.
            return AddItem(transferItem, out newIds, false, isBulkAdd);
        }

        /// <summary>
        /// Uses the item's own RefGrpID and parentId -1, so the new item follows the last item in
        /// that group. The added items are refreshed only on success and only when not bulk adding.
        /// </summary>
        public bool AddItem(TransferItemDoc transferItem, out int[] addedItems, bool manuallyAdjustedCalc = false, bool isBulkAdd = false)
        {
            int groupId = transferItem.RefGrpID;
            var addedItem = AddItem(groupId, transferItem, out addedItems, -1, manuallyAdjustedCalc);
            
            if (addedItem && !isBulkAdd) //i don't know if we're worried about word wrap and anything else when bulk adding an item, but we should be gtg to go without updating added items for bulk add
            {
                _addedItemsManager.UpdateAddedItems();
            }
            return addedItem;
        }

		/// <summary>
		/// parentExists also serves as the success flag: it turns false when InsertItem reports
		/// failure or throws. On failure the logged warning takes the place of an exception.
		/// addedItemIds is then an empty array, not null.
		/// </summary>
		private bool AddItem(int selectedGroup, TransferItemDoc transferItem, out int[] addedItemIds, int parentId = -1, bool manuallyAdjustedCalc = false)
		{
			var addedItems = new List<int>();
			bool parentExists = GetParentID(selectedGroup, ref parentId);
			int newItemId = 0, sinkVanId = 0;
			if(parentExists) 
			{
				try
				{
					if(!Xm8ItemEntryOps.InsertItem(transferItem, parentId, selectedGroup, manuallyAdjustedCalc, ref newItemId, ref sinkVanId))
					{
						parentExists = false;
                        IoC.IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Warning, MessageSensitivity.None,
                            $"Unable to insert item:" + $"\nItem ID: {transferItem.PricelistEvolutionItemId}" +
                            $"\nItem Desc: {transferItem.Desc}" +
                            $"\nParent ID: {parentId}" + $"\nSelected Group: {selectedGroup}" +
                            $"\nManually Adjusted Calc: {manuallyAdjustedCalc}");
					}
					else
					{
						addedItems.Add(newItemId);
                        SetDepreciationIfByAmount(transferItem, newItemId);
						// A positive sinkVanId means the insert also created a second item. Its id
						// is returned too, and it gets the same depreciation adjustment.
						if (sinkVanId > 0)
						{
							addedItems.Add(sinkVanId);
							SetDepreciationIfByAmount(transferItem, sinkVanId);
						}
                        // Not awaited; the empty continuation ignores the outcome, so counting
                        // usage never delays or fails the insert.
                        IncrementItemUse(transferItem.Cat.BuildCode(transferItem.Sel), Xm8ItemEntryOps.PriceListName).ContinueWith(obj => { });
					}
				}
				catch (Exception ex)
				{
					parentExists = false;
					var logger = IoC.IoCContainer.Instance.Resolve<IMobileLogger>();
                    logger.Log(MessageLevel.Warning, MessageSensitivity.None, "Received an exception while trying to add an item");
					logger.LogException(ex);
				}
			}
			else
			{
                IoC.IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Warning, MessageSensitivity.None, $"Unable to add an item because we could not find the parent of the currently selected group.");
			}

			if (Xm8ItemEntryOps.EDPL != null) 
			{
				// This is true only when every link in the chain is non-null and the flag is true.
				bool isNonEnglish = Xm8ItemEntryOps.EDPL.ED?.EstimateDoc?.EmbeddedPL?.NonEnglishBased == true;
				// The recently used list records only successful inserts that are neither contents
				// items nor notes.
				if (parentExists
					&& !transferItem.IsContentsItem(transferItem.Container, Xm8ItemEntryOps.EDPL.Translator, isNonEnglish)
					&& !transferItem.IsTransferItemTypeNote)
				{
					_recentlyUsedItemsModel.ReadIfNeeded();
					_recentlyUsedItemsModel.Add(transferItem.GetCode());
				}
			}

			addedItemIds = addedItems.ToArray();
			return parentExists;
		}

		/// <summary>
		/// Works like PasteCopiedItems, but flooring is updated only when a successful result is a
		/// flooring item, and each result carries the item's code.
		/// </summary>
		public List<ItemResult> AddSelections(IEnumerable<TransferItemDoc> selectedItems) 
		{
			var addResults = new List<ItemResult>();

			var flooringItemAdded = false;
			foreach (var item in selectedItems)
			{
				int[] ids;
				var result = AddItemWithValidation(item, out ids, false, true);
				var resultObj = new ItemResult(item, item.GetCode(), result, ids);

				addResults.Add(resultObj);

				if (resultObj.IsSuccessfulOperation && resultObj.IsFlooringItem)
				{
					flooringItemAdded = true;
				}
			}

			if (flooringItemAdded)
			{
				Xm8ItemEntryOps.UpdatbrimeRelFlooring();
			}

			if (addResults.Any(item => item.IsSuccessfulOperation))
			{
				SaveEstimate();
				_addedItemsManager.UpdateAddedItems();
			}
			return addResults;
		}

		public Task<List<ItemResult>> AddSelectionsAsync(IEnumerable<TransferItemDoc> selectedItems)
		{
			// Runs on a thread-pool thread without taking _ss, so it is not serialized with
			// StartAddingItemAsync.
			return Task.Run(() =>
			{
				return AddSelections(selectedItems);
			});
		}

		public string AddItemWithValidation(TransferItemDoc transferItem, bool save = true)
		{
			int[] newIds = null;
			return AddItemWithValidation(transferItem, out newIds, save, false); //no bulk add, need to update added items
		}

		/// <summary>
		/// Returns null on success, or an error message. For example, with groups [3, 7], the item
		/// is inserted into group 3 and then into group 7, and newIds holds the ids from both. If
		/// group 7's calc fails even with "1", the error is returned and newIds is null, but the
		/// insert into group 3 stays. With no groups the loop never runs and NO_GROUPS_SELECTED is
		/// returned.
		/// </summary>
		public string AddItemWithValidation(TransferItemDoc transferItem, out int[] newIds, bool save = true, bool isBulkAdd = false)
		{
			var addedItemIds = new List<int>();
			var itemToInsert = transferItem;
			foreach (var selectedGroup in SelectedGroups)
			{
				if (SelectedGroups.Count > 0)
				{
					// Unlike Save, each group's document is made from the original transferItem.
					itemToInsert = _transferItemHelper.GetGroupItemDoc(transferItem, selectedGroup, true);
				}
				var errorStr = _transferItemHelper.EvaluateCalc(itemToInsert, SelectedGroups);
				if (errorStr != null)
				{
					itemToInsert.Calc = "1";
					errorStr = _transferItemHelper.EvaluateCalc(itemToInsert, SelectedGroups);
					if (errorStr != null) //error, no repair for this missing item this time
					{
						newIds = null;
                        return errorStr;
					}
				}
				var newTransferItem = TransferItemDoc.Create();
				// Inserting a fresh copy leaves itemToInsert untouched by whatever the insertion
				// does to the document.
				newTransferItem.Assign(itemToInsert);
				newTransferItem.PriceNote = String.Empty; //for some of these items, the pricenote seems to be getting transferred in weird rodent.. ahem. ways
				int[] idsForThisOne;
				if (AddItem(newTransferItem, out idsForThisOne, false, isBulkAdd))
				{
					addedItemIds.AddRange(idsForThisOne);
                    if (save)  {
                        SaveEstimate();
                    }
				}
				else
				{
					newIds = null;
                    return RS.ERROR_ADDING_ITEM(itemToInsert.GetCode());
				}
			}
			if (SelectedGroups.Count == 0)
			{
				newIds = null;
                return RS.NO_GROUPS_SELECTED;
			}

			newIds = addedItemIds.ToArray();
			return null; //success, no error message
		}



		/// <summary>
		/// The attachment's existing item is deleted first, then the attachment is inserted as a
		/// child of each parent id, in that parent's own group. With several parent ids, the same
		/// document is inserted once for each parent.
		/// </summary>
		public void SaveAttachment(int[] parentIds, TransferItemDoc attachment)
		{
			if(attachment != null)
			{
				Xm8ItemEntryOps.DeleteItem(attachment.RefItemID); //remove the original item or else the print grids get screwed over when we exit the app
			}

			foreach (var parentId in parentIds)
			{
				var groupId = _transferItemHelper.GetItemGroupId(parentId);
				AddAttachment(attachment, groupId, parentId);
			}
		}

		private void AddAttachment(TransferItemDoc attachment, int groupId, int parentId)
		{
			if (attachment == null)
			{
				return;
			}
			// Set before inserting so the new item is stored as attached. Because a real parentId
			// is passed, GetParentID only checks that this parent exists.
			attachment.Attached = true;
			int[] addedIds;
			AddItem(groupId, attachment, out addedIds, parentId);
		}

		public void SaveEstimate()
		{
			Xm8ItemEntryOps.SaveEstimate();
		}

		public string GenerateUniqueMacroCode()
		{
            return Xm8ItemEntryOps.GenerateUniqueMacroCode();
		}

		public TransferItemDoc GetMiscTransferItemDoc(string query, bool searchPriceList)
		{
			return _transferItemHelper.GetMiscTransferItemDoc(query, searchPriceList);
		}

		public bool IsItemAdded(TransferItemDoc item, IEqualityComparer<TransferItemDoc> comparer = null)
		{
			return AddedItems.Contains(item, comparer ?? _generalTransferItemComparer);
		}

		public void AddedItemsUpdated(IEnumerable<TransferItemDoc> addedItems)
		{
			// Replaces the snapshot that IsItemAdded searches.
			AddedItems = new List<TransferItemDoc>(addedItems);
		}

		public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
		{
			// A change of groups also re-reads the added items from the manager, keeping both
			// snapshots current.
			SelectedGroups = new List<int>(newSelectedGroups);
			AddedItems = _addedItemsManager.AddedItems.ToList();
		}

		public bool UpdateTransferItem(TransferItemDoc doc) 
		{
            // The document's own RefItemID is its target. Added items are refreshed even if the
            // modify fails.
            bool success = Xm8ItemEntryOps.ModifyItem(doc, true, doc.RefItemID);
            _addedItemsManager.UpdateAddedItems();
			return success;
		}

		public void UpdateAddedItem(TransferItemDoc item)
		{
			_addedItemsManager.UpdateAddedItem(item);
		}

        #region IDisposable Support

        /// <summary>
        /// Unsubscribes from both notifier registrations, so no further updates reach this model.
        /// </summary>
        public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing)
		{
			if(disposing)
			{
				_addedItemsUnsubscriber?.Dispose();
                _selectedGroupsObserver?.Dispose();
            }
		}
		#endregion
    }



}
