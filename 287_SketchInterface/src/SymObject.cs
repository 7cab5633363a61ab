/*
 * Caches symbol records fetched from the host in a static dictionary keyed by symbol ID. Loading
 * happens in two stages. GetAllBasicAsync asks the host for basic records for every symbol, keeps
 * any XML and thumbnail already cached, and marks the cache populated. GetSymbolAsync then asks
 * for one symbol's XML and thumbnail and stores the filled record. GetSymbolByIdAsync and
 * GetInitialSymbolInfoAsync choose between these or answer from the cache. Additions, replacements
 * and snapshots take one shared lock, and callbacks are invoked outside it.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public class SymObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Instance { get; set; }
        public string Description { get; set; }
        public int CategoryId { get; set; }
        public int DisplayLayer { get; set; }
        /// <summary>
        /// Xml and Thumbnail stay null until the full record is fetched; GetSymbolByIdAsync treats
        /// a null Xml as not yet fetched.
        /// </summary>
        public ISketchXMLElement Xml { get; set; }
        public byte[] Thumbnail { get; set; }
        public ISymbolBase symbol { get; set; }
    }

    // caches symbol info for last selected items
    public static class SymbolCache
    {
        private static readonly object _lock = new object();

        private static Dictionary<int, SymObject> _allSyms = null;
        private static bool _isPopulated;
        /// <summary>
        /// This is set to true only after a non-null basic load; nothing in this class sets it back
        /// to false.
        /// </summary>
        public static bool IsPopulated
        {
            get { return _isPopulated; }
            set { _isPopulated = value; }
        }

        /// <summary>
        /// This check takes no lock, so callers that need a consistent answer call it inside one.
        /// </summary>
        public static bool Contains(int symId)
        {
            return _allSyms != null && _allSyms.ContainsKey(symId);
        }

        /// <summary>
        /// IDs of zero or less are ignored. For any other ID, the cache and the entry must already
        /// exist, since the dictionary indexer throws when the key is missing.
        /// </summary>
        public static void SetSymbol(int symId, ISymbolBase sym)
        {
            if (symId > 0)
            {
                _allSyms[symId].symbol = sym;
            }
        }

        /// <summary>
        /// The record is added only when the ID is absent, and the dictionary is created on first
        /// use; for a duplicate ID the existing record is kept and false is returned.
        /// </summary>
        public static bool CreateNewCacheSymbol(int symId, SymObject symObj)
        {
            bool added = false;
            lock (_lock)
            {
                if (!Contains(symId))
                {
                    if (_allSyms == null)
                    {
                        _allSyms = new Dictionary<int, SymObject>();
                    }
                    _allSyms.Add(symId, symObj);
                    added = true;
                }
            }
            return added;
        }

        /// <summary>
        /// The cache must exist; the list holds each record's own Id property rather than the
        /// dictionary key.
        /// </summary>
        public static List<int> GetAllIdsInCache()
        {
            List<int> selectedSymbols = new List<int>();
            lock (_lock)
            {
                foreach (KeyValuePair<int, SymObject> pair in _allSyms)
                {
                    selectedSymbols.Add(pair.Value.Id);
                }
            }
            return selectedSymbols;
        }

        /// <summary>
        /// Reuses the cached record when there is one, so its basic fields are kept, or starts a
        /// new one with instance 0. When the host answers, its XML and thumbnail are copied in only
        /// if it returned a record. The record is stored under symId either way, and complete
        /// always receives it. The cache must exist before this is called.
        /// </summary>
        private static void GetSymbolAsync(int symId, IHost host, Action<SymObject> complete)
        {
            SymObject finalObj;
            if (_allSyms.ContainsKey(symId))
            {
                finalObj = _allSyms[symId];
            }
            else
            {
                finalObj = new SymObject();
                finalObj.Id = symId;
                finalObj.Instance = 0;
            }
            host.GetSymbolItemAsync(finalObj.Instance, symId,
                 // complete
                delegate (SymObject symAddon)
                {
                    // save xml and thumbnail to new object
                    if (symAddon != null)
                    {
                        finalObj.Thumbnail = symAddon.Thumbnail;
                        finalObj.Xml = symAddon.Xml;
                    }

                    lock (_lock)
                    {
                        _allSyms[symId] = finalObj;
                    }
                    complete(finalObj);
                }
             );
        }

        /// <summary>
        /// Get all basic info, used when first getting symbol info from host, this gets all basic info at once
        /// </summary>
        /// <param name="host">SK Host</param>
        /// <param name="complete">Completed callback</param>
        private static void GetAllBasicAsync(IHost host, Action<SymObject[]> complete)
        {
            // get all basic info
            host.GetSelectionItemsAsync(
                delegate (Dictionary<int, SymObject> allSymbols)
                {
                    // A null answer returns early: complete is never called and IsPopulated stays
                    // false, so the next request asks the host again.
                    if (allSymbols == null) { return; }

                    lock (_lock)
                    {
                        // go through existing items first, so they won't need to be downloaded again
                        if (_allSyms != null)
                        {
                            // Merge step: for an ID the host also returned, the new record takes
                            // the cached XML and thumbnail; an ID found only in the cache keeps
                            // its cached record. E.g. cache {5 with XML} and host {5, 7} give the
                            // host's 5 carrying the old XML, plus 7.
                            foreach (KeyValuePair<int, SymObject> pair in _allSyms)
                            {
                                int id = pair.Key;
                                if (allSymbols.ContainsKey(id))
                                {
                                    SymObject newObj = allSymbols[id];
                                    SymObject existObj = pair.Value;
                                    newObj.Xml = existObj.Xml;
                                    newObj.Thumbnail = existObj.Thumbnail;
                                    allSymbols[id] = newObj;
                                }
                                else
                                {
                                    allSymbols.Add(pair.Key, pair.Value);
                                }
                            }
                        }
                        // The host's dictionary, once merged, becomes the cache itself.
                        _allSyms = allSymbols;
                    }
                    
                    IsPopulated = true;

                    // The array is a snapshot taken under the lock, so complete can run without
                    // holding it.
                    List<SymObject> allSymList = new List<SymObject>();
                    SymObject[] allCompleteSymbols = null;
                    lock (_lock)
                    {
                        foreach (KeyValuePair<int, SymObject> pair in allSymbols)
                        {
                            allSymList.Add(pair.Value);
                        }
                        allCompleteSymbols = allSymList.ToArray();
                    }
                    complete(allCompleteSymbols);
                }
            );
        }

        public static SymObject GetSymbolFromCache(int symId)
        {
            SymObject symObj = null;
            if (Contains(symId))
            {
                lock (_lock)
                {
                    symObj = _allSyms[symId];
                }
            }
            return symObj;
        }

        /// <param name="host">IHost.</param>
        /// <param name="complete">Call when completed.</param>
        public static void GetInitialSymbolInfoAsync(IHost host, Action<SymObject[]> complete)
        {
            // Before population this defers to the host, and complete runs when the host answers;
            // afterwards complete runs at once on the caller's thread with a snapshot.
            if (!IsPopulated)
            {
                // if cache is not yet populated, get all symbols at once with basic info
                GetAllBasicAsync(host, complete);
            }
            else
            {
                List<SymObject> comboSymbols = new List<SymObject>();
                SymObject[] allCompleteSymbols;
                lock (_lock)
                {
                    foreach (KeyValuePair<int, SymObject> pair in _allSyms)
                    {
                        comboSymbols.Add(pair.Value);
                    }

                    allCompleteSymbols = comboSymbols.ToArray();
                }
                complete(allCompleteSymbols);
            }
        }

        /// <summary>
        /// Gets a list of symbols
        /// </summary>
        public static void GetSymbolByIdAsync(List<int> symIds, IHost host)
        {
            // No-op callbacks are passed, so results only land in the cache. When the cache is not
            // yet populated, each ID is fetched only after the basic load finishes, and never if
            // the host returned null.
            if (!IsPopulated)
            {
                GetAllBasicAsync(host, delegate (SymObject[] allSyms)
                {
                    foreach (int symId in symIds)
                    {
                        GetSymbolByIdAsync(symId, host, delegate (SymObject o) { });
                    }
                });
            }
            else
            {
                foreach (int symId in symIds)
                {
                    GetSymbolByIdAsync(symId, host, delegate (SymObject o) { });
                }
            }
        }

        /// <summary>
        /// Gets full symbol info, if cache is not populated yet, get all symbols first with basic info then get full info on the one the user requested
        /// </summary>
        /// <param name="symId">Symbol id</param>
        /// <param name="complete">Call when completed.</param>
        public static void GetSymbolByIdAsync(int symId, IHost host, Action<SymObject> complete)
        {
            bool needToGet = false;
            lock (_lock)
            {
                // Decides under the lock whether a fetch is needed. If no cache exists yet, an
                // empty one is created so that GetSymbolAsync can look into it, and the symbol is
                // fetched. Otherwise a fetch is needed when the ID is missing or its XML is still
                // null.
                if (!IsPopulated)
                {
                    if (_allSyms == null)
                    {
                        _allSyms = new Dictionary<int, SymObject>();
                        needToGet = true;
                    }
                    else
                    {
                        // even if not populated, it could be that the value is already there for this one
                        needToGet = !Contains(symId) || _allSyms[symId].Xml == null;
                    }
                }
                else
                {
                    // if in cache already, but does not have xml, get full info
                    needToGet = !Contains(symId) || _allSyms[symId].Xml == null;
                }
            }

            if (needToGet)
            {
                GetSymbolAsync(symId, host, complete);
            }
            else
            {
                // The record is already complete, so complete runs at once with the cached record.
                complete(_allSyms[symId]);
            }
        }
    }

}
