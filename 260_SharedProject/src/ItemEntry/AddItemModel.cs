/*
 * Adds transfer item documents into an estimate under each selected group, by several paths:
 * pasting copied items, adding picked selections in bulk, validated single adds, and queued async
 * adds. The constructor registers the model with the notifier, and those callbacks keep the
 * selected groups and added items lists current; Dispose drops both registrations. Every add path
 * ends in the private AddItem, which resolves a parent ID, inserts through the item-entry
 * operations, applies depreciation, records item usage and updates the recently used items. Before
 * inserting, calculations are checked per group, with a retry using a calc of "1". Bulk paths
 * delay saving the estimate and refreshing the added items manager until every item has been
 * processed, and async adds run one at a time behind a semaphore that a shared token can cancel.
 */
using Shared.Caching;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Logging.AnalyticsStrings;
using Shared.Managers;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.ResourceStrings.Data;
using System.IO;
using Shared.ItemSearch;
using System.Collections.Concurrent;
using Shared.ItemSearch.Lucene;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using RS = Shared.Res.RS;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Creating new instance of this model is expensive due to all the dependency injection and item search
    /// create instances and reuse when possible.
    /// </summary>
    public class AddItemModel : IAddedItemsObserver, IDisposable, ISelectedGroupsObserver
    {
        /// <summary>
        /// Shared by IsItemCurrentlyAdding and IsItemAdded, so both match documents through
        /// AddedTransferItemDocEqualityComparer rather than by reference.
        /// </summary>
        private static readonly AddedTransferItemDocEqualityComparer _addedTransferItemComparer =
            new AddedTransferItemDocEqualityComparer();

        /// <summary>
        /// Optional parameter to be used instead of the Tag field for the MenuItem control
        /// </summary>
        /// <param name="string">Item code as a string. ex: "DRY"</param>
        /// <param name="int">Depricated because of the way net64 would run the Tag value for the menu item. We should play around this idea in the future to see if it is valid, but we go the manual way for now.</param>
        public Action<string, int> OnItemAdded;

        /// <summary>
        /// Optional parameter to update the selected groups of the view that contains the model when the model updates selected groups
        /// </summary>
        public Action<List<int>> OnUpdateSelectedGroups;

        /// <summary>
        /// Map where the Key is the uniqueifier for the group the attachment will live in, and value is the collection of transfer docs attaching into that group
        /// </summary>
        protected Dictionary<int, List<TransferItemDoc>> CurrentlyAddingItems { get; set; }


        public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }

        public IXm8EstimateOperations Xm8EstOps { get; private set; }


        /// <summary>
        /// Not set by the constructor; it is assigned only in AddedItemsUpdated and
        /// SelectedGroupsUpdated, and IsItemAdded reads it.
        /// </summary>
        private List<TransferItemDoc> AddedItems { get; set; }

        public IEnumerable<int> CurrentlySelectedGroups => SelectedGroups;

        /// <summary>
        /// Not set by the constructor; it is assigned only in SelectedGroupsUpdated, and Save,
        /// ValidateCalculation and AddItemWithValidation all iterate it.
        /// </summary>
        private List<int> SelectedGroups { get; set; }

        /// <summary>
        /// When false, the private AddItem does not record added codes in the recently used items
        /// model.
        /// </summary>
        public bool AddItemsToRecentlyUsedDatabase { get; set; } = true;

        protected IPreferences _preferences;

        protected TransferItemDoc _miscItem;
        /// <summary>
        /// One source is shared by every pending StartAddingItemAsync call, so CancelAsyncAdds
        /// cancels all adds waiting at that moment; calls made afterwards get a new source.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        /// <summary>
        /// Count of one, so the Save calls started by StartAddingItemAsync run one at a time.
        /// </summary>
        private readonly SemaphoreSlim _ss = new SemaphoreSlim(1);
        private TransferItemHelper _transferItemHelper;
        private IAddedItemsManager _addedItemsManager;
        private Core.Interface.ITables.Translator _translator;
        private IDisposable _addedItemsUnsubscriber;
        private IDisposable _selectedGroupsObserver;
        private RecentlyUsedItemsModel _recentlyUsedItemsModel;

        
        /// <summary>
        /// Static, so every instance shares it; it is created on the first IncrementItemUse call
        /// that finds a database directory.
        /// </summary>
        private static IItemSearch _itemUsageDatabaseAccess;

        public AddItemModel(IAddedItemsManager addedItemsManager,
            IItemsEntryNotifier itemsEntryNotifier,
            IXm8ItemEntryOperations itemEntryOps,
            IXm8EstimateOperations estimateOperations,
            RecentlyUsedItemsModel recentlyUsedItemsModel,
            TransferItemHelper transferItemHelper)
        {
            Xm8ItemEntryOps = itemEntryOps;
            Xm8EstOps = estimateOperations;

            _translator = estimateOperations.Translator;
            _transferItemHelper = transferItemHelper;

            // These preferences supply the instance id and name for the paste logging in
            // PasteCopiedItems.
            _preferences = FactoryManager.PreferenceFactory.Create();

            CurrentlyAddingItems = new Dictionary<int, List<TransferItemDoc>>();

            _addedItemsManager = addedItemsManager;

            // Both registrations return disposables, which are kept so Dispose can unregister;
            // until their callbacks run, SelectedGroups and AddedItems are unset.
            _addedItemsUnsubscriber = itemsEntryNotifier.RegisterAddedItemsObserver(this);
            _selectedGroupsObserver = itemsEntryNotifier.RegisterSelectedGroupsObserver(this);
            _recentlyUsedItemsModel = recentlyUsedItemsModel;
        }

        /// <summary>
        /// Async adds many items to be pasted
        /// </summary>
        /// <param name="copiedItems"></param>
        /// <returns></returns>
        public Task<List<ItemResult>> PasteCopiedItemsAsync(List<TransferItemDoc> copiedItems)
        {
            // Runs the synchronous paste on the thread pool, so the caller is not blocked while
            // the items are inserted.
            return Task.Run(() => PasteCopiedItems(copiedItems));
        }

        /// <summary>
        /// Sync adds many items to be pasted
        /// </summary>
        /// <param name="copiedItems"></param>
        /// <returns></returns>
        public List<ItemResult> PasteCopiedItems(List<TransferItemDoc> copiedItems)
        {
            var results = new List<ItemResult>();
            foreach (var copiedItem in copiedItems)
            {
                // Passes save false and bulk true, so no single item saves the estimate or
                // refreshes added items; both happen once below.
                ItemResult result = PasteCopiedItem(copiedItem, false, true);
                results.Add(result);
            }

            // The flooring update runs once for the whole batch if any result is a flooring item.
            if (results.Any(arg => arg.IsFlooringItem))
            {
                Xm8ItemEntryOps.UpdatbrimeRelFlooring();
            }

            // if any pasted item was added, save the estimate
            if (results.Any(item => item.IsSuccessfulOperation))
            {
                // Save and refresh happen once, and only when at least one paste succeeded.
                SaveEstimate();
                _addedItemsManager.UpdateAddedItems();
            }

            foreach (ItemResult result in results)
            {
                if (result.IsSuccessfulOperation)
                {
                    // One analytics entry per successful item, tagged with the Paste input method.
                    ItemsLogger.AddedLineItem(LineItemInputMethod.Paste, result.Code, _preferences.InstanceId, _preferences.InstanceName);
                }
            }

            // Failed results are left out, so the caller gets only the items that were added.
            return results.Where(result => result.IsSuccessfulOperation).ToList();
        }

        private ItemResult PasteCopiedItem(TransferItemDoc copiedTransferItem, bool save = true, bool isBulkAdd = false)
        {
            int[] newIds = null;
            // Attachments are looked up by the copied item's RefItemID before the add, so they can
            // be copied onto the new items.
            var voiceNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Sound, copiedTransferItem.RefItemID);
            var textNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Note, copiedTransferItem.RefItemID);

            var error = AddItemWithValidation(copiedTransferItem, out newIds, save, isBulkAdd);
            var result = new ItemResult(copiedTransferItem, copiedTransferItem?.GetCode(), error, newIds);


            // Each attachment copy goes through SaveAttachment, which adds it under every new id;
            // that can include depreciation items and one item per selected group.
            if (result.IsSuccessfulOperation)
            {
                foreach (var voicenote in voiceNotes)
                {
                    var vnCopy = _transferItemHelper.CopyVoiceNoteDoc(voicenote);
                    SaveAttachment(newIds, vnCopy);
                }

                foreach (var text in textNotes)
                {
                    var textCopy = _transferItemHelper.CopyTextNote(text);
                    SaveAttachment(newIds, textCopy);
                }
            }

            return result;
        }


        /// <summary>
        /// Check if a transferItem is currently being added
        /// </summary>
        /// <param name="transferItem"></param>
        /// <returns></returns>
        public bool IsItemCurrentlyAdding(TransferItemDoc transferItem, int uniqueifier)
        {
            // Items are tracked per group uniqueifier, so the same document can be adding into one
            // group and not into another.
            if (CurrentlyAddingItems.TryGetValue(uniqueifier, out List<TransferItemDoc> itemsAdding))
            {
                return itemsAdding.Contains(transferItem, _addedTransferItemComparer);
            }
            return false;
        }

        public void CancelAsyncAdds()
        {
            _tokenSource?.Cancel();
        }

        public async Task<bool> StartAddingItemAsync(TransferItemDoc transferItem, int uniqueifier)
        {
            // A cancelled source cannot be reused, so a fresh one is made once the previous one
            // has been cancelled.
            if (_tokenSource == null || _tokenSource.IsCancellationRequested)
            {
                _tokenSource = new CancellationTokenSource();
            }
            var token = _tokenSource.Token;

            List<TransferItemDoc> itemsAdding;
            // The list for a uniqueifier is created on first use and kept afterwards, even when it
            // becomes empty.
            if (!CurrentlyAddingItems.TryGetValue(uniqueifier, out itemsAdding))
            {
                itemsAdding = new List<TransferItemDoc>();
                CurrentlyAddingItems.Add(uniqueifier, itemsAdding);
            }

            // Recorded before waiting on the semaphore, so IsItemCurrentlyAdding reports true
            // while the add is still queued.
            itemsAdding.Add(transferItem);

            var acquired = false;
            try
            {
                // If the token is cancelled while waiting, this throws before acquired is set, so
                // the finally block does not release a slot it never took.
                await _ss.WaitAsync(token);
                acquired = true;
                // The token also stops the task from starting if cancellation happens after the
                // semaphore is acquired but before Save begins.
                var result = await Task.Factory.StartNew(() => Save(transferItem), token);
                return result;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported as a plain false, the same result as a failed save.
                return false;
            }
            finally
            {
                // Runs on success, failure and cancellation, so the item never stays marked as
                // adding.
                itemsAdding.Remove(transferItem);
                if (acquired)
                {
                    _ss.Release();
                }
            }

        }

        private bool Save(TransferItemDoc transferItem)
        {
            TransferItemDoc tempTransferItem = transferItem;
            // With no selected groups nothing is inserted and the add reports failure.
            if (!SelectedGroups.Any())
            {
                return false;
            }
            // making a temporary list to keep added item ids separated for itemResult
            var idsAdded = new List<int>();
            foreach (var selectedGroup in SelectedGroups)
            {
                // On the first pass this sets RefGrpID on the caller's own document; later passes
                // set it on the group document returned by the previous iteration.
                tempTransferItem.RefGrpID = selectedGroup;
                tempTransferItem = _transferItemHelper.GetGroupItemDoc(tempTransferItem, selectedGroup, true);

                // If the calc does not evaluate, it is retried as "1"; if that fails too, the
                // method returns false at once, leaving items already added for earlier groups in
                // place.
                if (!ValidateCalculation(transferItem, tempTransferItem))
                {
                    tempTransferItem.Calc = "1"; //EvaluateCalculation will always return the spec message instead of ToManyController messege
                    if (!ValidateCalculation(transferItem, tempTransferItem))
                    {
                        return false;
                    }
                }

                int[] addedItems = new int[0];
                // The group id is passed as the selected group with no parent id, so the private
                // AddItem appends after the last item in that group.
                int parentID = tempTransferItem.RefGrpID;

                if (AddItem(parentID, tempTransferItem, out addedItems))
                {
                    idsAdded.AddRange(addedItems);

                    // Attachments are looked up again for each group and copied onto each id
                    // created for that group.
                    var voiceNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Sound, transferItem.RefItemID);
                    var textNotes = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Note, transferItem.RefItemID);

                    foreach (var voiceNote in voiceNotes)
                    {
                        TransferItemDoc vnCopy = _transferItemHelper.CopyVoiceNoteDoc(voiceNote);
                        SaveAttachment(addedItems, vnCopy);
                    }

                    foreach (var textNote in textNotes)
                    {
                        TransferItemDoc tnCopy = _transferItemHelper.CopyTextNote(textNote);
                        SaveAttachment(addedItems, tnCopy);
                    }

                    Xm8ItemEntryOps.UpdatbrimeRelFlooringIfNeeded(tempTransferItem);

                    // The estimate is saved after each group that adds, not once at the end.
                    Xm8ItemEntryOps.SaveEstimate();
                }
            }
            _addedItemsManager.UpdateAddedItems();

            // True if at least one id was created across all groups; for example, with two groups
            // where only the second adds ids 7 and 8, it returns true.
            return idsAdded.Any();
        }

        private bool ValidateCalculation(TransferItemDoc transferItem, TransferItemDoc groupItemDoc)
        {
            // EvaluateCalc returns null when the calc is valid; otherwise it returns an error
            // message, which AddItemWithValidation passes on to its caller.
            return _transferItemHelper.EvaluateCalc(groupItemDoc, SelectedGroups) == null;
        }

        /// <summary>
        /// A parentId of -1 means append: it is replaced by the last item in the group. Any other
        /// value is only checked for existence and stays unchanged.
        /// </summary>
        private bool GetParentID(int selectedGroup, ref int parentId)
        {
            if (parentId == -1)
            {
                return Xm8ItemEntryOps.GetLastItemInGroup(selectedGroup, out parentId);
            }
            ItemDoc parentItem;
            return Xm8ItemEntryOps.GetItemDoc(parentId, out parentItem);
        }

        private void SetDepreciationIfByAmount(TransferItemDoc trItem, int newItemID)
        {
            // Looks up the stored item for the new id; if none is found, depreciation is left as
            // inserted.
            var realTransferItem = Xm8ItemEntryOps.GetRealTransferItem(trItem, newItemID);
            if (realTransferItem == null)
            {
                return;
            }
            // The depreciation is recomputed from the value on the source document, then written
            // back to the stored item.
            realTransferItem.Deprec = Xm8ItemEntryOps.GetRealDepreciationValue(realTransferItem, trItem.Deprec);
            Xm8ItemEntryOps.ModifyItem(realTransferItem, false, newItemID);
        }

        private static async Task IncrementItemUse(string catSel, string plCode)
        {
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            // Without a database directory, usage is not tracked at all.
            if (preferences.DatabaseDir == null)
            {
                return;
            }

            string path = Path.Combine(preferences.DatabaseDir, "itemSearch.db");
            if (_itemUsageDatabaseAccess == null)
            {
                // The Lucene index at itemSearch.db is opened once and reused by every later call
                // and every instance.
                _itemUsageDatabaseAccess = new LuceneSearch(path, "", "", false);
            }
            await _itemUsageDatabaseAccess.IncrementItemUseAsync(catSel);
        }

        /// <summary>
        /// Used when groups have already been selected but we are manually editing an item
        /// </summary>
        /// <param name="transferItem"></param>
        /// <param name="isBulkAdd"></param>
        /// <returns></returns>
        public bool AddItem(TransferItemDoc transferItem, bool isBulkAdd = false)
        {
            // Discards the created ids and leaves the calc flag off.
            return AddItem(transferItem, out var addedItems, false, isBulkAdd);
        }

        /// <summary>
        /// Used when groups have already been selected but we are manually editing an item
        /// </summary>
        /// <param name="transferItem"></param>
        /// <param name="addedItems"></param>
        /// <param name="manuallyAdjustedCalc"></param>
        /// <param name="isBulkAdd"></param>
        /// <returns></returns>
        public bool AddItem(TransferItemDoc transferItem, out int[] addedItems, bool manuallyAdjustedCalc = false, bool isBulkAdd = false)
        {
            // The target group comes from the document's own RefGrpID, so the caller must set it
            // first.
            var selectedGroup = transferItem.RefGrpID;
            var itemAdded = AddItem(selectedGroup, transferItem, out addedItems, manuallyAdjustedCalc: manuallyAdjustedCalc);

            // Bulk callers skip this refresh and refresh once after the whole batch.
            if (itemAdded && !isBulkAdd)
            {
                _addedItemsManager.UpdateAddedItems();
            }

            return itemAdded;
        }

        /// <summary>
        /// Used for manual entry when we want to manually add a transferItem to a selected group
        /// </summary>
        /// <param name="selectedGroup"></param>
        /// <param name="transferItem"></param>
        /// <param name="addedItemIds"></param>
        /// <param name="parentId"></param>
        /// <param name="manuallyAdjustedCalc"></param>
        /// <returns></returns>
        private bool AddItem(int selectedGroup, TransferItemDoc transferItem, out int[] addedItemIds, int parentId = -1, bool manuallyAdjustedCalc = false)
        {
            var ids = new List<int>();

            // If the parent cannot be resolved, nothing is inserted and the failure is only
            // logged.
            var success = GetParentID(selectedGroup, ref parentId);
            if (success)
            {
                try
                {
                    int newItemID = 0;
                    int newDepreciationItemId = 0;

                    // InsertItem may also create a separate depreciation item; its id is greater
                    // than zero only when one was made.
                    if (Xm8ItemEntryOps.InsertItem(transferItem, parentId, selectedGroup, manuallyAdjustedCalc, out newItemID, out newDepreciationItemId))
                    {
                        // The ids list always starts with the main item, followed by the
                        // depreciation item if there is one, so callers can tell them apart by
                        // position.
                        ids.Add(newItemID);
                        SetDepreciationIfByAmount(transferItem, newItemID);

                        if (newDepreciationItemId > 0)
                        {
                            ids.Add(newDepreciationItemId);
                            SetDepreciationIfByAmount(transferItem, newDepreciationItemId);
                        }

                        var catSel = Item.BuildCode(transferItem.Cat, transferItem.Sel);
                        // Fire-and-forget: the usage count is not awaited, and the empty
                        // continuation observes the task so a fault in it is not left unobserved.
                        IncrementItemUse(catSel, Xm8ItemEntryOps.PriceListName)
                            .ContinueWith(obj => 
                            { 
                                // avoids unhandled exception for unobserved task
                            });
                    }
                    else
                    {
                        success = false;
                        IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error,
                            MessageSensitivity.NonSensitive,
                            "Unable to insert item:\n" +
                            $"Item ID: {transferItem.PricelistEvolutionItemId}\n" +
                            $"Item Desc: {transferItem.Desc}\n" +
                            $"Parent ID: {parentId}\n" +
                            $"Selected Group: {selectedGroup}\n" +
                            $"Manually Adjusted Calc: {manuallyAdjustedCalc}");
                    }
                }
                catch (Exception ex)
                {
                    success = false;
                    var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                    logger.Log(MessageLevel.Error, MessageSensitivity.NonSensitive, "Received an exception while trying to add an item");
                    logger.LogException(
                        ExceptionLevel.Handled,
                        ex,
                        new Dictionary<string, string>()
                        {
                            { LoggingKey.ItemID, transferItem.PricelistEvolutionItemId },
                            { LoggingKey.ItemDesc, transferItem.Desc },
                            { LoggingKey.ParentID, parentId.ToString() },
                            { LoggingKey.SelectedGroup, selectedGroup.ToString() },
                            { LoggingKey.ManuallyAdjustedCalc, manuallyAdjustedCalc.ToString() }
                        });
                }
            }
            else
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, 
                    MessageSensitivity.NonSensitive,
                    "Unable to add an item because we could not find the parent of the currently selected group."); 
            }

            // The code goes into recently used items only when tracking is on, an EDPL is loaded,
            // the insert succeeded, the category is not the untranslated marker and the item is
            // not a note.
            if (AddItemsToRecentlyUsedDatabase && Xm8ItemEntryOps.EDPL != null)
            {
                if (success && transferItem.Cat != Core.Data.Res.RS.USR_NOT_TRANSLATED && !transferItem.IsTransferItemTypeNote)
                {
                    _recentlyUsedItemsModel.ReadIfNeeded();
                    _recentlyUsedItemsModel.Add(transferItem.GetCode());
                }
            }

            // Empty when the insert failed, never null.
            addedItemIds = ids.ToArray();
            return success;
        }

        /// <summary>
        /// Unlike PasteCopiedItems, this returns every result including failures, and triggers the
        /// flooring update only for flooring items that were added successfully.
        /// </summary>
        public List<ItemResult> AddSelections(IEnumerable<TransferItemDoc> selectedItems)
        {
            var results = new List<ItemResult>();
            var anyFlooring = false;

            foreach (var item in selectedItems)
            {
                //result 0 is always added transferItem, number 1 for labour, 2 for material and depreciation //suggested items
                int[] ids;
                // Saving and refreshing are deferred by save false and bulk true and happen once
                // below when any item succeeded.
                string error = AddItemWithValidation(item, out ids, save : false, isBulkAdd: true);
                var result = new ItemResult(item, item.GetCode(), error, ids);
                results.Add(result);

                if (result.IsSuccessfulOperation && result.IsFlooringItem)
                {
                    anyFlooring = true;
                }
            }

            if (anyFlooring)
            {
                Xm8ItemEntryOps.UpdatbrimeRelFlooring();
            }

            if (results.Any(item => item.IsSuccessfulOperation))
            {
                SaveEstimate();
                _addedItemsManager.UpdateAddedItems();
            }

            return results;
        }

        public Task<List<ItemResult>> AddSelectionsAsync(IEnumerable<TransferItemDoc> selectedItems)
        {
            return Task.Run(() => AddSelections(selectedItems));
        }

        /// <summary>
        /// Convenience overload that discards the new ids.
        /// </summary>
        public string AddItemWithValidation(TransferItemDoc transferItem, bool save = true)
        {
            int[] newIds;
            return AddItemWithValidation(transferItem, out newIds, save);
        }

        /// <summary>
        /// Returns null on success and an error message otherwise; newIds is null on any error.
        /// Example: with groups A and B, where A creates [101] and B creates [102, 103], newIds
        /// becomes [101, 102, 103].
        /// </summary>
        public string AddItemWithValidation(TransferItemDoc transferItem, out int[] newIds, bool save = true, bool isBulkAdd = false)
        {
            var idsAdded = new List<int>();
            TransferItemDoc tempTransferItem = transferItem;

            foreach (var selectedGroup in SelectedGroups)
            {
                if (SelectedGroups.Count > 0)
                {
                    // Builds the version of the document for this group; the caller's document
                    // itself is not inserted.
                    tempTransferItem = _transferItemHelper.GetGroupItemDoc(transferItem, selectedGroup, true);
                }

                var calcValidation = _transferItemHelper.EvaluateCalc(tempTransferItem, SelectedGroups);

                if (calcValidation != null)
                {
                    // The second evaluation runs against this "1" calc; if that still fails, its
                    // message is returned and the remaining groups are skipped.
                    tempTransferItem.Calc = "1"; //EvaluateCalculation will always return the spec message instead of ToManyController messege
                    calcValidation = _transferItemHelper.EvaluateCalc(tempTransferItem, SelectedGroups);
                    if (calcValidation != null)
                    {
                        newIds = null;
                        return calcValidation;
                    }
                }

                // The group document is copied into a new document with PriceNote cleared before
                // insertion.
                var itemDoc = TransferItemDoc.Create();
                itemDoc.Assign(tempTransferItem);
                itemDoc.PriceNote = string.Empty;

                int[] addedItems;
                if (AddItem(itemDoc, out addedItems, isBulkAdd: isBulkAdd))
                {
                    idsAdded.AddRange(addedItems);

                    // When save is true, the estimate is saved after each group; bulk callers pass
                    // false and save once themselves.
                    if (save)
                    {
                        SaveEstimate();
                    }
                }
                else
                {
                    // The first failing group stops the loop; items inserted for earlier groups
                    // stay in the estimate.
                    newIds = null;
                    return RS.ERROR_ADDING_ITEM(tempTransferItem.GetCode());
                }
            }

            // With no selected groups the loop does nothing, so this is the only result in that
            // case.
            if (SelectedGroups.Count == 0)
            {
                newIds = null;
                return RS.NO_GROUPS_SELECTED;
            }

            newIds = idsAdded.ToArray();
            return null;
        }

        public void SaveAttachment(int[] parentIds, TransferItemDoc attachment)
        {
            if (attachment != null)
            {
                //the original attachment doc wont be needed anymore as these attachments are also children of spec
                //attachments of spec linked to copy won't work because refItemId wont be found
                Xm8ItemEntryOps.DeleteItem(attachment.RefItemID);
            }

            // The same attachment document is added once per parent id, each time into that
            // parent's own group.
            foreach (var parentId in parentIds)
            {
                int groupId = _transferItemHelper.GetItemGroupId(parentId);
                AddAttachment(attachment, groupId, parentId);
            }
        }

        private void AddAttachment(TransferItemDoc attachment, int groupId, int parentId)
        {
            // A null attachment is skipped for each parent id, so SaveAttachment does nothing with
            // a null attachment.
            if (attachment == null)
            {
                return;
            }

            // Marked as attached and passed an explicit parent id, so GetParentID only checks that
            // the parent exists instead of appending after the last item in the group.
            attachment.Attached = true;
            int[] additionalIds;
            AddItem(groupId, attachment, out additionalIds, parentId);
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

        public bool IsItemAdded(TransferItemDoc item)
        {
            return this.AddedItems.Contains(item, _addedTransferItemComparer);
        }

        public void AddedItemsUpdated(IEnumerable<TransferItemDoc> addedItems)
        {
            // Copies the notifier's sequence into a new list, so later changes to the source do
            // not alter it.
            this.AddedItems = new List<TransferItemDoc>(addedItems);
        }

        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            // Also re-reads AddedItems from the manager, so IsItemAdded checks against the
            // manager's current list after a group change.
            this.SelectedGroups = new List<int>(newSelectedGroups);
            this.AddedItems = _addedItemsManager.AddedItems.ToList();
        }

        #region Item Updates

        /// <summary>
        /// Looks up the price list version of the item by Cat, Sel and Act, and converts its calc
        /// into display form with the translator.
        /// </summary>
        public string GetCalcString(TransferItemDoc item)
        {
            string calc;
            string error;
            calc = Xm8ItemEntryOps.GetTransferItemFromCatSel(item.Cat, item.Sel, item.Act, out error).Calc;
            return _translator.CalcToDisplay(calc);
        }

        public bool UpdateTransferItem(TransferItemDoc doc)
        {
            // Modifies the stored item at the document's RefItemID, then refreshes the added items
            // whether or not the change succeeded.
            var success = Xm8ItemEntryOps.ModifyItem(doc, true, doc.RefItemID);

            _addedItemsManager.UpdateAddedItems();

            return success;
        }

        public void UpdateAddedItem(TransferItemDoc item)
        {
            _addedItemsManager.UpdateAddedItem(item);
        }

        #endregion

        #region IDiposable

        public void Dispose()
        {
            Dispose(true);
            // The class has no finalizer, so the suppression has no effect here; the disposing
            // false path of Dispose(bool) releases nothing.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters both observers, so this model stops receiving added item and
                // selected group updates.
                _addedItemsUnsubscriber?.Dispose();
                _selectedGroupsObserver?.Dispose();
            }
        }

        #endregion
    }
}
