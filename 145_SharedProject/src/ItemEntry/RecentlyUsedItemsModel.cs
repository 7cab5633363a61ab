/*
 * Keeps a most-recent-first list of item code strings, capped at ItemMax, and stores it as JSON in
 * the file named by the preferences. Each change rewrites the file, Clear deletes it, and the
 * constructor loads it. GetTransferItemDocsAsync resolves the codes into full transfer items on a
 * worker thread, shares one in-flight task between callers and keeps the last result as a cache.
 * The modified flag, set by Write and Clear, decides whether that cache may be returned and
 * whether ReadIfNeeded reloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Res;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class RecentlyUsedItemsModel
    {
        const int RecentlyUsedListMaxDefault = 20;

        /// <summary>
        /// Item code strings, most recent first.
        /// </summary>
        private readonly List<string> _listItems = new List<string>();

        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly IPreferences _prefs;

        private List<TransferItemDoc> _cachedTransferItemDocs;
        private Task<List<TransferItemDoc>> _getTransferItemDocsTask;
        /// <summary>
        /// Starts true so that the first GetTransferItemDocsAsync builds the list.
        /// </summary>
        private bool _hasRecentlyUsedItemsBeenModified = true;

        public List<string> ListCopy { get { return _listItems.ToList(); } }

        public string FileName { get { return _prefs.RecentlyUsedItemsFile; } }

        public int ItemMax { get; set; }

        public Action<string> TransferItemError { get; set; }

        public bool HasRecentlyUsedItems
        {
            get
            {
                return _listItems.Any();
            }
        }

        public int ItemCount
        {
            get
            {
                return _listItems.Count;
            }
        }

        public RecentlyUsedItemsModel(IXm8ItemEntryOperations xm8ItemOps)
        {
            _xm8ItemEntryOps = xm8ItemOps;
            _prefs = FactoryManager.PreferenceFactory.Create();
            ItemMax = RecentlyUsedListMaxDefault;
            Read();
        }

        public string Add(string item)
        {
            // An existing entry moves to the front instead of appearing twice. With ItemMax 20 and
            // 20 distinct entries, adding a new code drops and returns the entry at index 19.
            // Re-adding a present code first shrinks the list to 19, so nothing is dropped and
            // null is returned.
            if (_listItems.Contains(item))
            {
                _listItems.Remove(item);
            }
            string outItem = null;
            if (_listItems.Count == ItemMax)
            {
                var end = ItemMax - 1;
                outItem = _listItems[end];
                _listItems.RemoveAt(end);
            }

            _listItems.Insert(0, item);
            Write();
            return outItem;
        }

        public void RemoveAt(int index)
        {
            // Out-of-range indexes are ignored and the file is not rewritten.
            if (index >= 0 && index < _listItems.Count)
            {
                _listItems.RemoveAt(index);
                Write();
            }
        }

        public bool Remove(string item)
        {
            var removed = _listItems.Remove(item);
            if (removed)
            {
                Write();
            }

            return removed;
        }

        public void Clear()
        {
            _listItems.Clear();
            _hasRecentlyUsedItemsBeenModified = true;
            // The file is deleted rather than rewritten, so the next Read finds no file and keeps
            // the empty list.
            File.Delete(FileName);
        }

        public Task<List<TransferItemDoc>> GetTransferItemDocsAsync(int count = -1)
        {
            // While a conversion is running, callers get that same task, so a different count
            // passed in the meantime has no effect.
            if (_getTransferItemDocsTask == null || _getTransferItemDocsTask.IsCompleted)
            {
                _getTransferItemDocsTask = Task.Run(() =>
                {
                    // The cache is returned only when the modified flag is clear and the cache
                    // holds at least one item.
                    if (!_hasRecentlyUsedItemsBeenModified && _cachedTransferItemDocs != null && _cachedTransferItemDocs.Any())
                    {
                        return _cachedTransferItemDocs;
                    }

                    List<TransferItemDoc> transferItemDocs = new List<TransferItemDoc>();
                    foreach (string itemCatSel in ListCopy)
                    {
                        string errMsg;
                        var transferItem = _xm8ItemEntryOps.GetTransferItemFromCatSel(itemCatSel, out errMsg);
                        // Inform user of Item Code that doesn't exist in Recently Used Item list
                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            // Codes that fail to resolve are reported through TransferItemError on
                            // the worker thread and then skipped.
                            TransferItemError?.Invoke(errMsg);
                            continue;
                        }

                        // Sketch values are evaluated before the code check; items whose resolved
                        // code differs from the stored string are left out of the result.
                        _xm8ItemEntryOps.UpdateEvaluatedSketchCalc(transferItem);
                        // Get Full Transfer Item Description
                        if (transferItem.GetCode() == itemCatSel)
                        {
                            transferItemDocs.Add(transferItem);
                        }

                        // With the default -1 the count never matches, so every code is processed;
                        // with a count of 3, the loop stops after the third added item.
                        if (transferItemDocs.Count == count)
                        {
                            break;
                        }
                    }

                    _cachedTransferItemDocs = transferItemDocs;
                    return transferItemDocs;
                });
            }

            return _getTransferItemDocsTask;
        }

        public void Write()
        {
            _hasRecentlyUsedItemsBeenModified = true;
            // With no file name, the list is kept only in memory, though the modified flag is
            // still set.
            if (!string.IsNullOrEmpty(FileName))
            {
                JsonSerializerSettings jss = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    Formatting = Formatting.Indented
                };

                var text = JsonConvert.SerializeObject(_listItems, jss);
                File.WriteAllText(FileName, text);
            }
        }

        public void Read()
        {
            // Any read or parse error is written to the console and swallowed, leaving the list as
            // it was, because the list is replaced only after a non-null result is parsed.
            try
            {
                if (File.Exists(FileName))
                {
                    List<string> stringItems = null;
                    var fileData = File.ReadAllText(FileName);
                    JsonSerializerSettings jss = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto
                    };

                    stringItems = JsonConvert.DeserializeObject<List<string>>(fileData, jss);
                    if (stringItems != null)
                    {
                        _listItems.Clear();
                        _listItems.AddRange(stringItems);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error reading recently used items file: {0}", ex);
            }
        }

        public void ReadIfNeeded()
        {
            // Reloads from disk after changes or when the list is empty.
            if (_hasRecentlyUsedItemsBeenModified || _listItems == null || !_listItems.Any())
            {
                Read();
            }
        }
    }
}
