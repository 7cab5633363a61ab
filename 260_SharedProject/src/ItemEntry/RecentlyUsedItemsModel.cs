/*
 * Keeps a most-recent-first list of item code strings, loads it from a JSON file when constructed,
 * and rewrites that file after each change. The file path comes from preferences, with a separate
 * file for Contents items. Add, RemoveAt and Remove edit the in-memory list and then call Write,
 * which also raises the modified flag; Clear deletes the file instead of writing it.
 * GetTransferItemDocsAsync turns the stored codes into TransferItemDocs on a background task, and
 * callers share whichever task is still running.
 */
using Newtonsoft.Json;
using Shared.Interfaces;
using Shared.Managers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class RecentlyUsedItemsModel
    {
        /// <summary>
        /// Starting value for ItemMax; callers can change ItemMax after construction.
        /// </summary>
        private const int RecentlyUsedListMaxDefault = 20;
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly IPreferences _prefs;
        private readonly List<string> _listItems = new List<string>();

        private List<TransferItemDoc> _cachedTransferItemDocs;
        /// <summary>
        /// The conversion task started most recently; GetTransferItemDocsAsync hands it back
        /// unchanged while it is still running.
        /// </summary>
        private Task<List<TransferItemDoc>> _getTransferItemDocsTask;
        /// <summary>
        /// Starts true so the first conversion does not use the cache; Write and Clear set it
        /// again.
        /// </summary>
        private bool _hasRecentlyUsedItemsBeenModified = true;

        /// <summary>
        /// Returns a new list on each call, so later edits to the model's list do not affect a
        /// caller that is enumerating the result.
        /// </summary>
        public List<string> ListCopy { get { return _listItems.ToList(); } }

        public string FileName { get; private set; }

        public int ItemMax { get; set; }

        public Action<string> TransferItemError { get; set; }

        public bool HasRecentlyUsedItems { get { return _listItems.Any(); } }

        public int ItemCount { get { return _listItems.Count; } }

        public RecentlyUsedItemsModel(IXm8ItemEntryOperations xm8ItemOps, bool isContents = false)
        {
            _xm8ItemEntryOps = xm8ItemOps;
            _prefs = Managers.FactoryManager.PreferenceFactory.Create();
            ItemMax = RecentlyUsedListMaxDefault;
            FileName = isContents ? _prefs.RecentlyUsedContentsItemsFile : _prefs.RecentlyUsedItemsFile;
            // Loads the saved list at once; a missing or unreadable file leaves the list empty.
            Read();
        }

        public string Add(string item)
        {
            // An entry that is already present is removed first so that it reappears at the front
            // instead of appearing twice. That removal can also keep the list under ItemMax: with
            // 20 entries, re-adding the one at index 5 leaves 19, so nothing is evicted and null
            // is returned.
            if (_listItems.Contains(item))
            {
                _listItems.Remove(item);
            }

            string removedItem = null;
            // Evicts the oldest entry only when the list holds exactly ItemMax entries. With
            // ItemMax 20 and 20 different entries, index 19 is dropped and returned to the caller.
            if (_listItems.Count == ItemMax)
            {
                int lastIndex = ItemMax - 1;
                removedItem = _listItems[lastIndex];
                _listItems.RemoveAt(lastIndex);
            }

            _listItems.Insert(0, item);
            Write();
            return removedItem;
        }

        public void RemoveAt(int index)
        {
            // An out-of-range index is ignored and the file is not rewritten.
            if (index >= 0 && index < _listItems.Count)
            {
                _listItems.RemoveAt(index);
                Write();
            }
        }

        public bool Remove(string item)
        {
            // List.Remove drops only the first match, and the file is rewritten only when
            // something was removed.
            bool success = _listItems.Remove(item);
            if (success)
            {
                Write();
            }
            return success;
        }

        public void Clear()
        {
            _listItems.Clear();
            _hasRecentlyUsedItemsBeenModified = true;
            // File.Delete does not throw when the file is already absent. A later Read finds no
            // file and keeps what is in memory.
            File.Delete(FileName);
        }

        public Task<List<TransferItemDoc>> GetTransferItemDocsAsync(int count = -1)
        {
            // A running task is reused, so a count passed while one is in flight is ignored and
            // the caller gets that task's list.
            if (_getTransferItemDocsTask == null || _getTransferItemDocsTask.IsCompleted)
            {
                _getTransferItemDocsTask = Task.Run(() =>
                {
                    // The cached list is returned only when the flag is clear and the cache holds
                    // at least one doc. An empty cache always triggers a fresh conversion.
                    if (!_hasRecentlyUsedItemsBeenModified && _cachedTransferItemDocs != null && _cachedTransferItemDocs.Any())
                    {
                        return _cachedTransferItemDocs;
                    }

                    var transferItemDocs = new List<TransferItemDoc>();
                    // Iterates over a copy, so edits to the list during the conversion do not
                    // disturb the loop.
                    foreach (var catSel in ListCopy)
                    {
                        string errorMessage;
                        var transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(catSel, out errorMessage);

                        // A conversion error is reported through TransferItemError, and that code
                        // is skipped.
                        if (!String.IsNullOrWhiteSpace(errorMessage))
                        {
                            TransferItemError?.Invoke(errorMessage);
                        }
                        else
                        {
                            // A doc is kept only when its code matches the stored string exactly.
                            if (transferItemDoc.GetCode() == catSel)
                            {
                                transferItemDocs.Add(transferItemDoc);
                            }

                            // With the default count of -1 the size never matches, so every code
                            // is converted. With count 5 the loop stops after the fifth kept doc.
                            if (transferItemDocs.Count == count)
                            {
                                break;
                            }
                        }
                    }
                    // The cache holds this call's list, including a list cut short by count.
                    _cachedTransferItemDocs = transferItemDocs;
                    return transferItemDocs;
                });
            }

            return _getTransferItemDocsTask;
        }

        public void Write()
        {
            _hasRecentlyUsedItemsBeenModified = true;
            // With no file name the list lives only in memory, but the flag is still set.
            if (!String.IsNullOrEmpty(FileName))
            {
                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    Formatting = Formatting.Indented
                };
                var json = JsonConvert.SerializeObject(_listItems, settings);
                File.WriteAllText(FileName, json);
            }
        }

        public void Read()
        {
            try
            {
                if (File.Exists(FileName))
                {
                    List<string> list = null;
                    var json = File.ReadAllText(FileName);
                    var settings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto
                    };
                    list = JsonConvert.DeserializeObject<List<string>>(json, settings);

                    // A file that deserializes to null leaves the current list unchanged;
                    // otherwise its contents replace the list entirely.
                    if (list != null)
                    {
                        _listItems.Clear();
                        _listItems.AddRange(list);
                    }
                }
            }
            catch (Exception e)
            {
                // Any read or parse failure is written to the console, and the in-memory list is
                // kept.
                Console.WriteLine("Error reading recently used items file: {0}", e);
            }
        }

        public void ReadIfNeeded()
        {
            // Reloads from the file whenever the modified flag is set or the list is empty.
            if(_hasRecentlyUsedItemsBeenModified || _listItems == null || !_listItems.Any())
            {
                Read();
            }
        }
    }
}
