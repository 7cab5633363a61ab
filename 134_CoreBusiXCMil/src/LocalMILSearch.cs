/*
 * Answers item, hierarchy, manufacturer and depreciation lookups against Lucene indexes supplied
 * by a MilSearcherManager. Each lookup builds a BooleanQuery from exact field terms, runs it on a
 * pooled searcher, and turns the hits into SearchResultItem or record objects. Each Async twin
 * queues a closure onto one lazily started worker thread, which invokes the callback with the
 * result. Free-text searches go through SearchDoc and GetSearchQuery, where the Add* helpers fill
 * an optional and a required BooleanQuery that CombineQueries joins. HandleResults then expands
 * every hit into a retired entry and its stored store items. On a client, a keep-alive loop
 * touches the searchers after each idle minute, and every Get*Searcher call resets its timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;

using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Data.XCMil;
using Core.Data.Search;
using Core.Data;

using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;  
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using LuceneConstants = Core.Data.LuceneConstants;
using System.Collections.Concurrent;
using System.Threading;

namespace Core.Busi.XCMil
{
    /// <summary>
    /// An instance owns a searcher manager, a keep-alive signal and, after the first queued call, a
    /// worker thread. Dispose it to release the searchers and stop the worker. Lazily filled caches
    /// for analyzers, hierarchy download text, required-attribute type ids and type replacements
    /// live for the life of the instance.
    /// </summary>
    public class LocalMILSearch : IMILSearch, IDisposable
    {

        #region Async Functionality

        /// <summary>
        /// Collection of methods that need to be run on a seperate thread
        /// </summary>
        private BlockingCollection<Action> _methodsToRun = null;

        /// <summary>
        /// Thread to run async MIL searches on
        /// </summary>
        private Thread _localSearchesAsyncThread = null;

        /// <summary>
        /// Used to lock the async thread section of code
        /// </summary>
        private readonly object _addAsyncLock = new object();

        /// <summary>
        /// Adds an async method to the queue of methods to be run
        /// This implementation may have issues if used from multiple threads simultaneously
        /// </summary>
        /// <param name="asyncCall"></param>
        protected CancellationToken AddAsyncMethod([NotNull]Action asyncCall)
        {
            // This token comes from the parameterless constructor and is the one passed to Add. It
            // is handed back so that callers can later give it to CancelAsyncMethod.
            CancellationToken cancellationToken = new CancellationToken();
            // Holding the lock makes the null check and the creation of the collection and thread
            // one step, so two first callers cannot start two workers or lose an action.
            lock (_addAsyncLock)
            {
                // The first call creates the collection already holding this action and starts the
                // worker. Later calls only enqueue. BlockingCollection is backed by a
                // ConcurrentQueue by default, so queued work runs one item at a time in the order
                // it was added.
                if (_localSearchesAsyncThread == null)
                {
                    _methodsToRun = new BlockingCollection<Action> { asyncCall };
                    _localSearchesAsyncThread = CoreThread.Start("LocalMILSearch Thread", ProcessAsyncMethods);
                    // A background thread does not keep the process alive at shutdown, so a worker
                    // that is blocked waiting for work never holds up exit.
                    _localSearchesAsyncThread.IsBackground = true;
                }
                else
                {
                    _methodsToRun.Add(asyncCall, cancellationToken);
                }
            }
            return cancellationToken;
        }

        protected void CancelAsyncMethod(CancellationToken cancellationToken)
        {
            // When the token can be cancelled, this takes the next queued action, waiting until
            // one arrives or the token is cancelled, and runs it on the calling thread.
            // Cancellation, a disposed collection and a completed collection are all swallowed.
            if (cancellationToken.CanBeCanceled)
            {
                try
                {
                    _methodsToRun.Take(cancellationToken).Invoke();
                }
                catch (OperationCanceledException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>
        /// Processes the MIL search methods that need to be run on a seperate thread
        /// </summary>
        private void ProcessAsyncMethods()
        {
            // Runs for the life of the instance and drains the queue one action at a time.
            // Callbacks therefore never run concurrently with one another, and a slow search
            // delays every search queued after it.
            while (true)
            {
                try
                {
                    // Take blocks until an action is queued. An exception thrown by the action
                    // lands in the general catch below, so one failing lookup ends neither the
                    // worker nor later lookups, but its callback is never invoked.
                    _methodsToRun.Take().Invoke();
                }
                catch (ThreadAbortException)
                {
                    // Dispose aborts the worker, and the abort surfaces here, which ends the loop.
                    break;
                }
                catch (Exception)
                {
                    //must allow exceptions of specific types accessing the blocking collection
                    if (_methodsToRun.IsCompleted)
                    {
                        // After Dispose calls CompleteAdding and the queue is empty, Take throws
                        // and IsCompleted is true, so the worker exits. Any other exception loops
                        // back for the next action.
                        break;
                    }
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Guards the one-time load of _requiredAttributeTypeIds in CheckHasRequiredFeaturesAsync.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Maps a culture name such as "fr-CA" to the hierarchy download file text for that
        /// culture. It is filled only when the instance is not a server, under lock(this).
        /// </summary>
        private readonly Dictionary<string, string> _hierarchyDownloadDictionary = new Dictionary<string, string>();
        /// <summary>
        /// One PerFieldAnalyzerWrapper per two-letter language code, built once by GetAnalyzer and
        /// shared by all later calls and threads.
        /// </summary>
        private readonly Dictionary<string, Analyzer> _analyzerCache = new Dictionary<string, Analyzer>();
        /// <summary>
        /// Serialises the check-then-add on _analyzerCache so that each language gets a single
        /// analyzer instance.
        /// </summary>
        private readonly object _getAnalyzerLock = new object();

        /// <summary>
        /// Flag to be used when defining text search queries
        /// 
        /// For example:
        /// <example>x.Add(query, MUST_OCCUR);</example>
        /// x can also be a BooleanQuery
        /// </summary>
        protected readonly BooleanClause.Occur SHOULD_OCCUR = BooleanClause.Occur.SHOULD;
        
        /// <summary>
        /// Flag to be used when defining required text search queries
        /// 
        /// For example:
        /// <example>x.Add(query, MUST_OCCUR);</example>
        /// x can also be a BooleanQuery
        /// </summary>
        protected readonly BooleanClause.Occur MUST_OCCUR =	BooleanClause.Occur.MUST;

        /// <summary>
        /// Compatibility setting passed to every QueryParser and MultiFieldQueryParser built in
        /// this class.
        /// </summary>
        protected static readonly Lucene.Net.Util.Version LUCENE_VERSION = Lucene.Net.Util.Version.LUCENE_29;

        /// <summary>
        /// Per-field boosts given to the MultiFieldQueryParser in AddSearchStringQuery. Fields
        /// whose names match these keys score at a tenth or a half of an unboosted field, and
        /// fields not listed keep the default weight of 1.
        /// </summary>
        private static Dictionary<string, float> _searchQueryBoosts = new Dictionary<string, float>() 
        { 
            { "wholeS", 0.1f },
            { "manufacturer", 0.5f },
        };

        /// <summary>
        /// Manages MIL searcher objects: should only be instanced once
        /// This singleton was created to fix a memory leak
        /// </summary>
        private readonly MilSearcherManager _milSearcherManager;
        /// <summary>
        /// Properties used to determine what type of MIL searcher to use and execute related behavior
        /// </summary>
        private readonly MILSearchProperties _milSearchProperties;

        /// <summary>
        /// Used to keep searchers "fresh" and prevent them from timing out
        /// The searchers are used as seldomly as only a few times a day so this is nessesary
        /// </summary>
        private readonly AutoResetEvent _searcherResetSem;

        /// <summary>
        /// Stores a caches a hashset of attribute type ids that have required attributes
        /// </summary>
        private HashSet<decimal> _requiredAttributeTypeIds;

        /// <summary>
        /// MIL Type replacement objects
        /// </summary>
        private MilTypeReplacementList _milTypeReplacement;

        #endregion

        #region Construct

        /// <summary>
        /// Every collaborator is created here and is never replaced afterwards. On a server no
        /// keep-alive loop is started, because that loop only exists to keep rarely used client
        /// searchers open.
        /// </summary>
        public LocalMILSearch(MILSearchProperties milSearchProperties)
        {

            _milSearchProperties = milSearchProperties;
            _milSearcherManager = new MilSearcherManager(_milSearchProperties);
            _searcherResetSem = new AutoResetEvent(false);
            
            // The keep-alive loop runs on a pool thread and has no exit condition, so it lasts as
            // long as the process.
            if (!IsServer)
                CoreThread.QueueUserWorkItem(ResetSearchers);
        }

        #endregion

        #region Public Variables and Proxies For MilSearchProperties

        [NotNull]
        protected XCMilPaths XCMILPaths
        {
            get { return _milSearchProperties.XCMilPaths; }
        }

        [CanBeNull]
        protected ICoreState CoreState
        {
            get { return _milSearchProperties.CoreState; }
        }
        
        protected bool IsServer
        {
            get
            {
                return _milSearchProperties.IsServer;
            }
        }

        protected CountryType MilSearchCountry
        {
            get { return _milSearchProperties.MilSearchCountry; }
        }

        public string _hierarchyDownloadData { get; set; }

        #endregion

        #region Public Methods

        #region Get Items By ID

        /// <summary>
        /// This method will refresh the searchers which will stave off timeouts
        /// Should be called seperately and asynchronously and not depend on any iteration with the searchers
        /// </summary>
        /// <param name="state"></param>
        private void ResetSearchers(object state)
        {
            // Each pass waits up to one minute for the signal that GetItemSearcher,
            // GetDepreciationSearcher or GetHierarchySearcher raise. A search within that minute
            // resets the wait, and a full quiet minute triggers a dummy access.
            while (true)
            {
                try
                {
                    // WaitOne returns false only after 60,000 ms without a signal. The searchers
                    // are then opened with skipNotification so that this access does not re-signal
                    // the loop, and the using blocks hand each one back to the manager.
                    if (!_searcherResetSem.WaitOne(1 * 60 * 1000))
                        using (var itemSearcher = GetItemSearcher("*", skipNotification: true)) // dummy access to each
                        using (var depreciationSearcher = GetDepreciationSearcher("*", skipNotification: true))
                        using (var hierarchySearcher = GetHierarchySearcher(skipNotification: true))
                        {
                            // Reading each reader's reference count is a harmless touch that needs
                            // no query. Any exception from opening or touching a searcher is
                            // swallowed and the loop simply waits again.
                            itemSearcher.Searcher.GetIndexReader().GetRefCount();
                            depreciationSearcher.Searcher.GetIndexReader().GetRefCount();
                            hierarchySearcher.Searcher.GetIndexReader().GetRefCount();
                        }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Every ordinary call signals the keep-alive loop before it asks the manager for the
        /// searcher of the given departments. The result is disposable, and every caller in this
        /// class wraps it in using so that it goes back to the manager.
        /// </summary>
        [NotNull]
        protected MilSearcher GetItemSearcher([NotNull] string departments, bool skipNotification = false)
        {
            if (!skipNotification)
                _searcherResetSem.Set();
            return _milSearcherManager.GetItemSearcher(departments, XCMILPaths.GetSearchIndexPath);
        }

        [NotNull]
        private MilSearcher GetDepreciationSearcher([NotNull] string departments, bool skipNotification = false)
        {
            if (!skipNotification)
                _searcherResetSem.Set();
            return _milSearcherManager.GetDepreciationSearcher(departments, XCMILPaths.GetDepreciationIndexPath);
        }

        [NotNull]
        private HierarchySearcher GetHierarchySearcher(bool skipNotification = false)
        {
            if (!skipNotification)
                _searcherResetSem.Set();
            return _milSearcherManager.GetHierarchySearcher();
        }

        /// <summary>
        /// Returns the exact item with the Retired item ID specified, in the SearchResultItem format
        /// </summary>
        [CanBeNull]
        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            // Returns null for a zero id, when no document matches, or when the matching documents
            // produce no result items.
            SearchResultItem ret = null;

            if (retiredItemID == 0)
            {
                return null;
            }

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    // KeywordAnalyzer keeps the whole id string as one term, so only an exact
                    // "retired" field value matches.
                    Query itemQuery = new QueryParser(LUCENE_VERSION, "retired", new KeywordAnalyzer()).Parse(retiredItemID.ToString());
                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(itemQuery, BooleanClause.Occur.MUST);

                    // Up to 100 documents are read, but only one item is returned. HandleResult
                    // can expand a single document into several items, so the list may be longer
                    // than the number of hits.
                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 100);
                    if (topDocs != null)
                    {
                        SearchResultItems items = HandleResults(searcher.Searcher, topDocs.ScoreDocs, useMaxResults: false);
                        // For a document whose "retired" field is above zero, HandleResult adds
                        // the retired entry before any store items, so items[0] is that retired
                        // entry.
                        ret = items.Count > 0 ? items[0] : null;
                    }
                }
            }
            return ret;
        }

        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
        {
            // The lookup runs later on the worker thread, and the callback receives the result
            // there rather than on the caller's thread.
            AddAsyncMethod(() => callback.RunAction(GetRetiredItemByID(retiredItemID, departments)));
        }

        /// <summary>
        /// Gets an item by its Item ID and store ID.
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="storeID"></param>
        /// <param name="departments"></param>
        /// <param name="activeOnly"></param>
        /// <returns></returns>
        [CanBeNull]
        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly)
        {
            // Uses GetItemsByID with no profile, so only documents whose "prm" field parses to "0"
            // are searched. It then returns the first result whose VendorID equals storeID.
            return FindStoreItem(GetItemsByID(itemID, departments, profile: null, activeOnly: activeOnly), storeID);
        }

        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly)
        {
            // The store filter is applied inside the chained callback, so the whole lookup and the
            // selection both run on the worker thread.
            GetItemsByIDAsync(itemID, departments, profile: null, callback: items => callback.RunAction(FindStoreItem(items, storeID)), activeOnly: activeOnly);
        }

        [CanBeNull]
        private SearchResultItem FindStoreItem([NotNull] List<SearchResultItem> items, decimal storeID)
        {
            // Linear scan in result order, returning the first match; null when nothing matches or
            // the list is empty.
            foreach (var item in items)
            {
                if (item.VendorID == storeID)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Gets the attributes of an item in the MIL by its Item ID
        /// </summary>
        [NotNull]
        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            // Returns null for a zero id, when no document has this item id, or when the stored
            // attributes fail to load. A hit without an "item_attrs" field yields an empty
            // ItemAttrs.
            var ret = default(ItemAttrs);

            if (itemID == 0)
                return null;

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    Query query = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer()).Parse(itemID.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(query, BooleanClause.Occur.MUST);

                    var hits = searcher.Searcher.Search(termQueries, 1).ScoreDocs;
                    if (hits.Length > 0)
                    {
                        ret = new ItemAttrs();

                        // Only the top hit is read, even if several documents carry the same item
                        // id.
                        var doc = searcher.Searcher.Doc(hits[0].doc);
                        var attrVal = doc.Get("item_attrs");
                        if (attrVal != null)
                        {
                            var bytes = Encoding.UTF8.GetBytes(attrVal);
                            // The stored attribute string is turned back into its UTF-8 bytes
                            // before loading, the same way HandleResult decodes it.
                            if (!ret.Load(bytes, false))
                            {
                                ret = null;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemAttributesByID(itemID, departments)));
        }


        /// <summary>
        /// Gets the attributes of an item in the MIL by its Retired Item ID
        /// </summary>
        [NotNull]
        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            // Same steps as GetItemAttributesByID, but it matches the "retired" field instead of
            // "item".
            var ret = default(ItemAttrs);

            if (retiredID == 0)
                return null;

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    Query query = new QueryParser(LUCENE_VERSION, "retired", new KeywordAnalyzer()).Parse(retiredID.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(query, BooleanClause.Occur.MUST);

                    var hits = searcher.Searcher.Search(termQueries, 1).ScoreDocs;
                    if (hits.Length > 0)
                    {
                        ret = new ItemAttrs();

                        var doc = searcher.Searcher.Doc(hits[0].doc);
                        var attrVal = doc.Get("item_attrs");
                        if (attrVal != null)
                        {
                            var bytes = Encoding.UTF8.GetBytes(attrVal);
                            if (!ret.Load(bytes, false))
                            {
                                ret = null;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetRetiredItemAttributesByID(retiredID, departments)));
        }

        /// <summary>
        /// Gets the category hiearchy of an item based on the parent ID
        /// It's important the passed in parentID is not decimal.Zero
        /// </summary>
        [NotNull]
        private List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID, CultureInfo preferredCulture)
        {
            // A zero parent returns an empty list before any searcher is taken, so the keep-alive
            // loop is not signalled in that case.
            List<MILHierarchyRec> list = new List<MILHierarchyRec>();
            if (parentID == 0) return list;

            using (var hierarchySearcher = GetHierarchySearcher())
            {
                Query parentQuery = new QueryParser(LUCENE_VERSION, "parent", new KeywordAnalyzer()).Parse(parentID.ToString());

                BooleanQuery termQueries = new BooleanQuery();
                termQueries.Add(parentQuery, BooleanClause.Occur.MUST);

                // Up to 10,000 direct children are fetched, sorted by the "name" field as a plain
                // string. Descendants further down are gathered by GetAllChildIds, which calls
                // this method once per node.
                TopFieldDocs topDocs = hierarchySearcher.Searcher.Search(termQueries, null, 10000, new Sort(new SortField("name", SortField.STRING)));
                for (int i = 0; i < topDocs.ScoreDocs.Length; ++i)
                {
                    MILHierarchyRec rec = new MILHierarchyRec();

                    Document doc = hierarchySearcher.Searcher.Doc(topDocs.ScoreDocs[i].doc);

                    // An "item" or "parent" value that fails to parse leaves that property at its
                    // default instead of dropping the record.
                    decimal val;
                    if (decimal.TryParse(doc.Get("item"), out val))
                        rec.HierarchyID = val;
                    if (decimal.TryParse(doc.Get("parent"), out val))
                        rec.ParentID = val;
                    rec.Name = doc.Get("name");
                    rec.Type = doc.Get("type");
                    rec.Cat = doc.Get("code");

                    list.Add(rec);
                }
            }

            return list;
        }

        public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemHierarchyByParent(parentID, ThrowOnNullPreferredCulture(preferredCulture))));
        }

        /// <summary>
        /// Gets the category hiearchy of an item based on the item ID.
        /// There can only be one or zero records returned
        /// </summary>
        [CanBeNull]
        private MILHierarchyRec GetItemHierarchyByID(decimal itemID, CultureInfo preferredCulture)
        {
            // Returns null for a zero id without touching the index. Otherwise the single top hit
            // is read through GetTopMILHierarchyRec with no type filter.
            if (itemID != 0)
            {
                using (var hierarchySearcher = GetHierarchySearcher())
                {
                    Query itemQuery = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer()).Parse(itemID.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(itemQuery, BooleanClause.Occur.MUST);

                    // GetTopMILHierarchyRec takes a second hierarchy searcher from the manager
                    // while this one is still held by the using block.
                    var topDocs = hierarchySearcher.Searcher.Search(termQueries, 1).ScoreDocs;
                    return GetTopMILHierarchyRec(topDocs);
                }
            }
            else
            {
                return null;
            }
        }

        public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemHierarchyByID(itemID, ThrowOnNullPreferredCulture(preferredCulture))));
        }

        /// <summary>
        /// Gets all the manufacturers of Items with the specified hierachy code
        /// </summary>
        [NotNull]
        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            // Builds one record per matching item document, up to 10,000. A manufacturer with many
            // items therefore appears once per item, and duplicates are not removed.
            List<MILManufacturerRec> list = new List<MILManufacturerRec>();

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    Query itemQuery = new QueryParser(LUCENE_VERSION, "type_id", new KeywordAnalyzer()).Parse(type.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(itemQuery, BooleanClause.Occur.MUST);

                    // Hits come back in score order, and this method does not sort the list.
                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 10000);
                    for (int i = 0; i < topDocs.ScoreDocs.Length; ++i)
                    {
                        MILManufacturerRec rec = new MILManufacturerRec();

                        Document doc = searcher.Searcher.Doc(topDocs.ScoreDocs[i].doc);

                        decimal val;
                        // The brand id parses into ID, and the raw "manufacturer" text becomes
                        // Name.
                        if (decimal.TryParse(doc.Get("brand_id"), out val))
                            rec.ID = val;
                        rec.Name = doc.Get("manufacturer");

                        list.Add(rec);
                    }
                }
            }

            return list;
        }

        public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetManufacturers(type, departments)));
        }

        #endregion

        #region Search Methods

        /// <summary>
        /// Performs an MIL search based on the UPC item code
        /// </summary>
        [NotNull]
        public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
        {
            // An empty or null code returns an empty list before any searcher is taken.
            List<SearchResultItem> list = new List<SearchResultItem>();

            if (string.IsNullOrEmpty(upcCode))
            {
                return list;
            }

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    // The code becomes one exact "upc_code" term and must match.
                    Query upcCodeQuery = new QueryParser(LUCENE_VERSION, "upc_code", new KeywordAnalyzer()).Parse(upcCode);

                    BooleanQuery termQueries = new BooleanQuery();

                    termQueries.Add(upcCodeQuery, BooleanClause.Occur.MUST);

                    // The premium filter is required as well, so the items a caller sees depend on
                    // profile as GetPremiumQuery describes.
                    Query query = GetPremiumQuery(GetAnalyzer(), profile);
                    termQueries.Add(query, MUST_OCCUR);

                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 100);
                    if (topDocs != null)
                        list = HandleResults(searcher.Searcher, topDocs.ScoreDocs, useMaxResults: false).GetList();
                }
            }

            return list;
        }

        public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => callback.RunAction(UPCSearch(upcCode, departments, profile)));
        }

        /// <summary>
        /// Gets an item by its Item ID.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly)
        {
            // A zero id returns an empty list. Otherwise every non-retired document with this item
            // id is returned, including out-of-stock ones unless activeOnly is set.
            List<SearchResultItem> list = new List<SearchResultItem>();
            if (itemID == 0)
                return list;

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    Query itemQuery = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer()).Parse(itemID.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(itemQuery, BooleanClause.Occur.MUST);

                    // Excludes documents whose "isRetired" field is "1", so retired entries for
                    // the same id never appear here.
                    Query retiredQuery = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer()).Parse("0");
                    termQueries.Add(retiredQuery, BooleanClause.Occur.MUST);
                    
                    if (activeOnly) // add constraint of returning only active items, ignoring any OOS copies
                    {
                        Query activeQuery = new QueryParser(LUCENE_VERSION, "isOS", new KeywordAnalyzer()).Parse("0");
                        termQueries.Add(activeQuery, BooleanClause.Occur.MUST);
                    }


                    // The premium filter is required, with the same profile rules as
                    // GetPremiumQuery.
                    Query query = GetPremiumQuery(GetAnalyzer(), profile);
                    termQueries.Add(query, MUST_OCCUR);

                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 10000);
                    if (topDocs != null)
                        list = HandleResults(searcher.Searcher, topDocs.ScoreDocs, useMaxResults: false).GetList();
                }
            }

            return list;
        }

        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly = true)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemsByID(itemID, departments, profile, activeOnly)));
        }

        /// <summary>
        /// Gets all items based on provided type and brand Ids
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            // Both ids must be non-zero; if either is zero, an empty list is returned without a
            // search.
            List<SearchResultItem> list = new List<SearchResultItem>();

            if (typeID == 0 || brandID == 0)
                return list;

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    BooleanQuery termQueries = new BooleanQuery();

                    Query typeIdQuery = new QueryParser(LUCENE_VERSION, "type_id", new KeywordAnalyzer()).Parse(typeID.ToString());
                    termQueries.Add(typeIdQuery, BooleanClause.Occur.MUST);

                    Query brandIdQuery = new QueryParser(LUCENE_VERSION, "brand_id", new KeywordAnalyzer()).Parse(brandID.ToString());
                    termQueries.Add(brandIdQuery, BooleanClause.Occur.MUST);

                    Query query = GetPremiumQuery(GetAnalyzer(), profile);
                    termQueries.Add(query, MUST_OCCUR);

                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 10000);
                    if (topDocs != null)
                        list = HandleResults(searcher.Searcher, topDocs.ScoreDocs, useMaxResults: false).GetList();
                }
            }

            return list;
        }

        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile,
            [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemsByTypeAndBrand(typeID, brandID, departments, profile)));
        }

        /// <summary>
        /// Gets all items based on and item's component code
        /// </summary>
        [NotNull]
        public ResultsListWithTotalCount GetItemsByComponentCode([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, string profile)
        {
            // An empty code returns an empty ResultsListWithTotalCount before any searcher is
            // taken.
            if (string.IsNullOrEmpty(compCode))
                return new ResultsListWithTotalCount();

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    // The code is escaped before parsing, so characters that the query syntax
                    // treats as operators stay literal parts of the one keyword term.
                    Query rawCompCodeQuery = new QueryParser(LUCENE_VERSION, "comp_code", new KeywordAnalyzer()).Parse(LuceneUtils.EscapeSearchString(compCode));
                    BooleanQuery termQueries = new BooleanQuery();
                    if (rawCompCodeQuery != null)
                        termQueries.Add(rawCompCodeQuery, BooleanClause.Occur.MUST);

                    Query isRetiredQuery = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer()).Parse("0");
                    termQueries.Add(isRetiredQuery, BooleanClause.Occur.MUST);

                    Query isOSQuery = new QueryParser(LUCENE_VERSION, "isOS", new KeywordAnalyzer()).Parse("0");
                    termQueries.Add(isOSQuery, BooleanClause.Occur.MUST);

                    Query query = GetPremiumQuery(GetAnalyzer(), profile);
                    termQueries.Add(query, MUST_OCCUR);

                    // Price orders compare "item_price" as strings, the same form that
                    // AddPriceRangeQuery compares in its TermRangeQuery. Manufacturer and vendor
                    // orders use the "_pretty" fields.
                    Sort searchSort;
                    switch (sort)
                    {
                        case ComponentCodeSort.Price:
                            searchSort = new Sort(new SortField("item_price", SortField.STRING));
                            break;
                        case ComponentCodeSort.PriceDescending:
                            searchSort = new Sort(new SortField("item_price", SortField.STRING, true));
                            break;
                        case ComponentCodeSort.Manufacturer:
                            searchSort = new Sort(new SortField("manufacturer_pretty", SortField.STRING));
                            break;
                        case ComponentCodeSort.ManufacturerDescending:
                            searchSort = new Sort(new SortField("manufacturer_pretty", SortField.STRING, true));
                            break;
                        case ComponentCodeSort.Vendor:
                            searchSort = new Sort(new SortField("vendor_name_pretty", SortField.STRING));
                            break;
                        case ComponentCodeSort.VendorDescending:
                            searchSort = new Sort(new SortField("vendor_name_pretty", SortField.STRING, true));
                            break;
                        case ComponentCodeSort.Unsorted:
                        default:
                            // Unsorted and any unlisted value fall back to index order.
                            searchSort = new Sort(new SortField(null, SortField.DOC));
                            break;
                    }

                    var indexSearcher = searcher.Searcher;
                    // Fetches everything up to the end of the requested page in sort order. The
                    // checked sum throws OverflowException when startIndex plus count exceeds
                    // int.MaxValue.
                    TopDocs topDocs = searcher.Searcher.Search(termQueries, null,
                        n: checked(startIndex + count), sort: searchSort);
                    ScoreDoc[] resultScoreDocs = topDocs.ScoreDocs;

                    //Handle skips
                    if (startIndex != 0)
                    {
                        //Obtain everything from startIndex on
                        var newItemsCount = Math.Max(0, checked(unchecked(resultScoreDocs.Length) - startIndex));
                        // Drops the first startIndex hits. For example, startIndex 20 and count 10
                        // fetch up to 30 hits; if only 25 match, this copies hits 20 to 24. If
                        // fewer than 20 match, Math.Max gives 0 and the page is empty.
                        var newDocs = new ScoreDoc[newItemsCount];

                        for (int i = 0; i < newItemsCount; i++)
                        {
                            newDocs[i] = resultScoreDocs[checked(i + startIndex)];
                        }
                        resultScoreDocs = newDocs;
                    }


                    List<SearchResultItem> items = HandleResults(indexSearcher, resultScoreDocs, useMaxResults: false).GetList();

                    // TotalHits counts every match, not just the page, so callers can compute the
                    // page count.
                    return new ResultsListWithTotalCount()
                    {
                        TotalCount = topDocs.TotalHits,
                        SearchResultItems = items
                    };


                }
            }

            // Reached only when the manager returns no searcher.
            return new ResultsListWithTotalCount();
        }

        public void GetItemsByComponentCodeAsync([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort,
            [NotNull] string departments, string profile, [NotNull] Action<ResultsListWithTotalCount> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetItemsByComponentCode(compCode, startIndex, count, sort, departments, profile)));
        }


        /// <summary>
        /// Gets all replacement items based on an original item
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            // A zero id returns an empty list.
            List<SearchResultItem> list = new List<SearchResultItem>();

            if (itemID == 0)
                return new List<SearchResultItem>();

            using (var searcher = GetItemSearcher(departments))
            {
                if (searcher != null)
                {
                    Query itemQuery = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer()).Parse(itemID.ToString());

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(itemQuery, BooleanClause.Occur.MUST);

                    // Only non-retired copies of the item are returned. Unlike GetItemsByID with
                    // activeOnly set, out-of-stock copies are kept.
                    Query isRetiredQuery = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer()).Parse("0");
                    termQueries.Add(isRetiredQuery, BooleanClause.Occur.MUST);

                    Query query = GetPremiumQuery(GetAnalyzer(), profile);
                    termQueries.Add(query, MUST_OCCUR);

                    TopDocs topDocs = searcher.Searcher.Search(termQueries, 10000);
                    if (topDocs != null)
                    {
                        var resultItems = HandleResults(searcher.Searcher, topDocs.ScoreDocs, useMaxResults: false).GetList();
                        if (resultItems != null)
                            list.AddRange(resultItems);
                    }
                }
            }

            return list;
        }

        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetReplacementItems(itemID, departments, profile)));
        }

        /// <summary>
        /// Gets a list of depreciation items.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            // Returns every depreciation entry in the contents group for the configured country,
            // up to 10,000.
            List<MILDepreciationRec> list = new List<MILDepreciationRec>();

            using (var searcher = GetDepreciationSearcher(departments))
            {
                if (searcher != null)
                {
                    // The group id is formatted with the invariant culture so that the term
                    // matches the stored value whatever the current culture is.
                    Query groupQuery = new QueryParser(LUCENE_VERSION, "groupID", new KeywordAnalyzer()).Parse(SearchResultItem.GetContentsGroupId(_milSearchProperties.MilSearchCountry).ToString(CultureInfo.InvariantCulture));

                    BooleanQuery termQueries = new BooleanQuery();
                    termQueries.Add(groupQuery, BooleanClause.Occur.MUST);

                    // Entries are sorted by category and then by description, both as plain
                    // strings.
                    TopFieldDocs topDocs = searcher.Searcher.Search(termQueries, null, 10000, new Sort(new SortField[] {
				    new SortField("category", SortField.STRING),
				    new SortField("description", SortField.STRING)
				    }));

                    for (int i = 0; i < topDocs.ScoreDocs.Length; ++i)
                    {
                        Document doc = searcher.Searcher.Doc(topDocs.ScoreDocs[i].doc);

                        MILDepreciationRec rec = new MILDepreciationRec();

                        decimal val;
                        if (decimal.TryParse(doc.Get("groupID"), out val))
                            rec.GroupID = val;
                        if (decimal.TryParse(doc.Get("item"), out val))
                            rec.DeprID = val;
                        // Factor, cap and life expectancy are parsed with the application's data
                        // culture and Number style. Group id and item id use the default
                        // current-culture parse.
                        if (decimal.TryParse(doc.Get("factor"), NumberStyles.Number, ApplicationData.DataCultureInfo, out val))
                            rec.DeprFactor = val;
                        if (decimal.TryParse(doc.Get("cap"), NumberStyles.Number, ApplicationData.DataCultureInfo, out val))
                            rec.DeprCap = val;
                        rec.CatCode = doc.Get("category");
                        rec.Description = doc.Get("description");
                        // Every record read from the index is marked as not being the "all other"
                        // entry.
                        rec.IsAllOther = false;
                        if (decimal.TryParse(doc.Get("lifeExp"), NumberStyles.Number, ApplicationData.DataCultureInfo, out val))
                            rec.LifeExpectancy = val;

                        list.Add(rec);
                    }
                }
            }

            return list;
        }

        public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
        {
            AddAsyncMethod(() => callback.RunAction(GetDeprList(departments)));
        }

        #endregion

        #region MIL Searching

        /// <summary>
        /// Performs an MIL search, based on the provided search terms and filters in the SearchOptions object.
        /// </summary>
        /// <param name="searchOptions">Contains a list of search terms and filters</param>
        /// <returns>SearchResultItems</returns>
        [NotNull]
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Both)
        {
            // The searcher is picked by the options' departments, and the query is built by the
            // overload of SearchDoc that filters by category code rather than by type id.
            var items = new List<SearchResultItem>();
            using (var searcher = GetItemSearcher(searchOptions.SearchDepartments))
            {
                if (searcher != null)
                {
                    var indexSeacher = searcher.Searcher;
                    // A null TopDocs, from a query that could not be parsed, leaves the empty list
                    // in place. Otherwise at most about 100 result items are built.
                    var topDocs = SearchDoc(status, searchOptions, countSearchResults, indexSeacher, searchOptions.PreferredCulture);
                    if (topDocs != null)
                        items = HandleResults(indexSeacher, topDocs.ScoreDocs, useMaxResults: true).GetList();

                }
            }

            return items;
        }

        public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Both)
        {
            AddAsyncMethod(() => callback.RunAction(DoMILSearch(searchOptions, countSearchResults, status)));
        }
        /// <summary>
        /// Performs an MIL search for auto complete suggestions and limits the results to 6, 
        /// based on the provided search terms and filters in the SearchOptions object.
        /// </summary>
        /// <param name="searchOptions">Contains a list of search terms and filters</param>
        /// <returns>SearchResultItems</returns>
        [NotNull]
        public List<SearchResultItem> AutoCompleteItems([NotNull] SearchOptions searchOptions)
        {
            // Limits the search to 6 matching documents and to active items. One document can
            // expand to several items, so the list can hold more than 6.
            return DoMILSearch(searchOptions, 6, MILStatusEnum.Active);
        }

        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback)
        {
            // The handle tracks cancellation itself, and the worker checks it before and after the
            // search so that a cancelled request neither searches nor calls back.
            MILSearchCancellationHandle handle = new MILSearchCancellationHandle { IsCancelled = false };

            CancellationToken cancellationToken = AddAsyncMethod(() =>
               {
                   // A handle cancelled while this action waited in the queue skips the search
                   // entirely.
                   if (!handle.IsCancelled)
                   {
                       var result = AutoCompleteItems(searchOptions);
                       if (!handle.IsCancelled)
                       {
                           // Marking the handle as cancelled before the callback runs turns a
                           // later CancelAutoCompleteItems call into a no-op, and delivers each
                           // result at most once.
                           handle.IsCancelled = true;
                           callback.RunAction(result);
                       }
                   }
               });
            // The token is stored boxed on the handle so that CancelAutoCompleteItems can pass it
            // to CancelAsyncMethod later.
            handle.Handle = cancellationToken;
            return handle;
        }

        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            // A handle that is null or already cancelled, whether by an earlier cancel or by a
            // finished search, is ignored.
            if (handle != null && !handle.IsCancelled)
            {
                handle.IsCancelled = true;
                
                // The as-cast unboxes the stored token and yields null when Handle holds anything
                // other than a CancellationToken.
                var cancelationToken = handle.Handle as CancellationToken?;
                if (cancelationToken != null)
                    CancelAsyncMethod(cancelationToken.Value);
            }
        }

        /// <summary>
        /// Performs an MIL search using a list of higher score items to limit the search results of a retired item
        /// </summary>
        /// <param name="options">Contains a list of search terms and filters</param>
        /// <returns>MILSearchResult</returns>
        [NotNull]
        public virtual MILSearchResult DoSearchForHigherScoreNormalItem(decimal retiredItemId, [NotNull] SearchOptions options)
        {
            // Base behaviour is an empty result; derived classes can override it.
            return new MILSearchResult();
        }

        public virtual void DoSearchForHigherScoreNormalItemAsync(decimal retiredItemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            // The callback runs at once on the caller's thread; nothing is queued.
            callback.RunAction(new MILSearchResult());
        }

        /// <summary>
        /// Performs an MIL search using a list of higher score items to limit the search results of a normal item
        /// </summary>
        /// <param name="options">Contains a list of search terms and filters</param>
        /// <returns>MILSearchResult</returns>
        [NotNull]
        public virtual MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] SearchOptions options)
        {
            return new MILSearchResult();
        }

        public virtual void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            callback.RunAction(new MILSearchResult());
        }

        /// <summary>
        /// Performs an MIL search, based on the provided search terms and filters in the SearchOptions object.
        /// Of the search Items, only the features from each item are returned.
        /// </summary>
        /// <param name="searchOptions">Contains a list of search terms and filters</param>
        /// <returns>MILSearchResult</returns>
        [NotNull]
        public virtual MILSearchResult DoMILFeatureSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Both)
        {
            // Like DoMILSearch, but it uses the type-id overload of SearchDoc, so the current
            // hierarchy level in the options can restrict results to a type and its descendants.
            SearchResultItems features = new SearchResultItems();
            List<SearchResultItem> items = new List<SearchResultItem>();
            using (var searcher = GetItemSearcher(searchOptions.SearchDepartments))
            {

                if (searcher != null)
                {
                    Searcher indexSeacher = searcher.Searcher;
                    // When CurrentHierarchyLevel is zero, SearchDoc derives the type id from the
                    // options' category and selector.
                    var topDocs = SearchDoc(status, searchOptions, countSearchResults, indexSeacher, searchOptions.CurrentHierarchyLevel, searchOptions.PreferredCulture);
                    if (topDocs != null)
                        items = HandleResults(indexSeacher, topDocs.ScoreDocs, useMaxResults: true).GetList();

                }
            }

            // Copies the list into a SearchResultItems collection. An empty list, caused by a
            // missing searcher or an unparsed query, gives an empty result.
            foreach (var itemInfo in items)
                features.Add(itemInfo);

            return new MILSearchResult { SearchResults = features };
        }

        public virtual void DoMILFeatureSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Both)
        {
            AddAsyncMethod(() => callback.RunAction(DoMILFeatureSearch(searchOptions, countSearchResults, status)));
        }

        #endregion - MIL Searching

        #region Data Access

        /// <summary>
        /// Gets the category hiearchy of an item based on the category and selector.
        /// There will be only one or zero records returned
        /// </summary>
        [CanBeNull]
        private MILHierarchyRec GetItemHierarchyByCatSel([CanBeNull] string category, [CanBeNull] string selector, CultureInfo preferredCulture)
        {
            // The searcher is taken before the argument checks, so even a call with an empty
            // category signals the keep-alive loop.
            using (var hierarchySearcher = GetHierarchySearcher())
            {
                // A category is required; without one there is nothing to match.
                if (string.IsNullOrEmpty(category))
                {
                    return null;
                }

                // With no selector, the lookup falls back to the category alone, which returns its
                // department record.
                if (string.IsNullOrEmpty(selector))
                {
                    return GetItemHierarchyByCat(category);
                }

                // Removes every plus and minus sign from the selector, so "AB+" and "A-B" both
                // become "AB".
                selector = selector.Replace("+", "").Replace("-", "");

                // Matches a record whose grandparent code is the category and whose own code is
                // the selector.
                Query catQuery = new QueryParser(LUCENE_VERSION, "gparent_code", new KeywordAnalyzer()).Parse(category);
                Query selQuery = new QueryParser(LUCENE_VERSION, "code", new KeywordAnalyzer()).Parse(selector);

                BooleanQuery searchQueries = new BooleanQuery();
                searchQueries.Add(catQuery, BooleanClause.Occur.MUST);
                searchQueries.Add(selQuery, BooleanClause.Occur.MUST);
                ScoreDoc[] topDocs = hierarchySearcher.Searcher.Search(searchQueries, 1).ScoreDocs;

                MILHierarchyRec ret = GetTopMILHierarchyRec(topDocs);
                // When no record matches the pair, the answer falls back to the department record
                // for the category.
                if (ret == null)
                    return GetItemHierarchyByCat(category);
                return ret;
            }
        }

        private MILHierarchyRec GetItemHierarchyByCat(string category)
        {
            // Returns null for an empty category. Otherwise it reads up to 10 records whose "code"
            // equals the category.
            using (var hierarchySearcher = GetHierarchySearcher())
            {
                if (string.IsNullOrEmpty(category))
                {
                    return null;
                }

                Query catQuery = new QueryParser(LUCENE_VERSION, "code", new KeywordAnalyzer()).Parse(category);

                BooleanQuery searchQueries = new BooleanQuery();
                searchQueries.Add(catQuery, BooleanClause.Occur.MUST);
                // Of those hits, the first whose "type" is exactly "DEPARTMENT" is returned, so a
                // code shared with other record types still resolves to its department.
                ScoreDoc[] topDocs = hierarchySearcher.Searcher.Search(searchQueries, 10).ScoreDocs;

                //Force Department Type
                return GetTopMILHierarchyRec(topDocs, "DEPARTMENT");
            }
        }

        public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture)
        {
            // A null culture throws ArgumentNullException inside the worker, where the worker's
            // catch swallows it, so the callback is never invoked.
            AddAsyncMethod(() => callback.RunAction(GetItemHierarchyByCatSel(category, selector, ThrowOnNullPreferredCulture(preferredCulture))));
        }

        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            // Runs on the caller's thread. The required-attribute set is loaded once from a
            // comma-separated file and then reused for every type id.
            var hasPRequiredFeatures = false;
            if (_requiredAttributeTypeIds == null)
            {
                // Double-checked load: only the first caller reads the file, and later callers
                // skip the lock once the field is set.
                lock (_lock)
                {
                    if (_requiredAttributeTypeIds == null)
                    {
                        var featureFile = XCMILPaths.GetRequiredAttributesFilePath();
                        var departmentPath = XCMilPaths.GetDepartmentInstancePathFromIndexPath(featureFile);
                        // The department's use count is raised around the file access and lowered
                        // after it.
                        XCMilUseTracker.Increment(departmentPath);
                        if (File.Exists(featureFile))
                        {
                            decimal parseTemp;
                            // Each comma-separated entry parses to a decimal, and an entry that
                            // fails to parse becomes 0. For example, "12,abc,7" gives {12, 0, 7}.
                            _requiredAttributeTypeIds = new HashSet<decimal>(File.ReadAllText(featureFile).Split(',')
                                .Select((typeString, typeInt) => decimal.TryParse(typeString, out parseTemp) ? parseTemp : 0m));
                        }
                        // A missing file leaves the field null, so the next call tries to load it
                        // again.
                        XCMilUseTracker.Decrement(departmentPath);
                    }
                }
            }

            // Reads the field once into a local so that the null check and Contains see the same
            // set.
            var requiredAttributeTypeIds = _requiredAttributeTypeIds;
            if (requiredAttributeTypeIds != null)
                hasPRequiredFeatures = requiredAttributeTypeIds.Contains(typeId);

            callback.RunAction(hasPRequiredFeatures);
        }

        public virtual void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback, CultureInfo cultureInfo)
        {
            // Base behaviour is an empty FeatureInfos, passed to the callback at once on the
            // caller's thread.
            callback.RunAction(new FeatureInfos());
        }

        private string GetItemHierarchyDataFile(CultureInfo preferredCulture)
        {
            // A null culture throws ArgumentNullException before any lock is taken.
            ThrowOnNullPreferredCulture(preferredCulture);
            // Shares the instance monitor with GetTypeReplacementsData, so the two loads cannot
            // run at the same time.
            lock (this)
            {
                // A server rereads the file on every call. A client reads it only until it has
                // cached text for this culture name.
                if (IsServer || !_hierarchyDownloadDictionary.ContainsKey(preferredCulture.Name))
                {
                    // The path is built on a copy of the paths object with its country replaced.
                    // For "fr-CA", the region is "CA" and the file is looked up for language "fr".
                    // A neutral culture has no region, and RegionInfo throws for it.
                    var filePath = new XCMilPaths(XCMILPaths)
                    {
                        Country = CountryCode.GetFromCode(new RegionInfo(preferredCulture.LCID).TwoLetterISORegionName),
                    }.GetHierarchyDownloadFilePath(preferredCulture.TwoLetterISOLanguageName);

                    if (File.Exists(filePath))
                    {
                        var fileContents = File.ReadAllText(filePath);
                        // On a server the text is returned straight away and never cached.
                        if (IsServer) // no caching if we're on the server to orevent memory leak
                            return fileContents;
                        _hierarchyDownloadDictionary.Add(preferredCulture.Name, fileContents);
                    }
                }
            }
            string hierarchyData;
            // When the file was missing, nothing is cached and the result is null; the file is
            // looked for again on the next call.
            _hierarchyDownloadDictionary.TryGetValue(preferredCulture.Name, out hierarchyData);
            return hierarchyData;
        }

        /// <summary>
        /// Returns its argument so that it can wrap a culture inline inside a call.
        /// </summary>
        private CultureInfo ThrowOnNullPreferredCulture(CultureInfo preferredCulture)
        {
            if (preferredCulture == null)
                throw new ArgumentNullException("LocalMILSearch must be provided a CultureInfo parameter");
            return preferredCulture;
        }

        public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
        {
            // Runs synchronously on the caller's thread and invokes the callback directly.
            callback.Invoke(GetItemHierarchyDataFile(ThrowOnNullPreferredCulture(preferredCulture)));
        }

        #endregion

        #region GetDatas

        public MilTypeReplacementList GetTypeReplacementsData()
        {
            // Loads the replacement list once, on the first call that finds the file.
            lock (this)
            {
                if (_milTypeReplacement == null)
                {
                    var filePath = XCMILPaths.GetTypeReplacementsFilePath();
                    if (File.Exists(filePath))
                        _milTypeReplacement = MilTypeReplacementList.Load(filePath);
                }
            }
            // While the file is missing, each call returns a new empty list, and the load is tried
            // again on the next call.
            return _milTypeReplacement ?? new MilTypeReplacementList();
        }

        public void GetTypeReplacementsDataAsync(Action<MilTypeReplacementList> callback)
        {
            // Runs synchronously on the caller's thread.
            callback.Invoke(GetTypeReplacementsData());
        }

        #endregion

        #region Protected

        [NotNull]
        protected SearchResultItems HandleResults([NotNull] Searcher searcher, [NotNull] ScoreDoc[] scoreDocs, bool useMaxResults, CultureInfo cultureInfo = null)
        {
            // curResultCount counts result items, not documents, because HandleResult raises it
            // once for each item it adds.
            int curItemIndex = 0, curResultCount = 0;
            int itemsToProcess = scoreDocs.Length;
            var resultItems = new SearchResultItems();
            // With useMaxResults, the cap of 100 is checked before each document, and one document
            // can add several items. At 99 items, a document that yields 3 more ends the list at
            // 102.
            while (curItemIndex < itemsToProcess && (!useMaxResults || curResultCount < 100))
            {
                //Obtain the document associated with a score doc
                ScoreDoc sd = scoreDocs[curItemIndex++];
                Document doc = searcher.Doc(sd.doc);
                // Every call inside this class leaves cultureInfo null, so descriptions come from
                // the "en" field.
                HandleResult(doc, ref resultItems, ref curResultCount, cultureInfo);
                
            }

            return resultItems;
        }


        protected void HandleResult([NotNull] Document doc, [NotNull] ref SearchResultItems resultItems, ref int resultCount, [CanBeNull]CultureInfo cultureInfo)
        {
            //Retrieve the attributes string
            ItemAttrs attrs = new ItemAttrs();
            // Attributes are decoded once per document and assigned to every item built from it.
            // An absent or empty field leaves them empty.
            string attrVal = doc.Get("item_attrs");
            if (!string.IsNullOrEmpty(attrVal))
            {
                // String value is stored as bytes via a utf8 string. Using the default enconding will not capture this.
                byte[] bytes = Encoding.UTF8.GetBytes(attrVal);
                // The success flag of Load is ignored here, so a failed load still assigns
                // whatever the ItemAttrs object holds.
                attrs.Load(bytes, false);
            }

            // avoid case-sensitive variations like EN, En, and eN ... the fields that we target are always lower cas
            var country = cultureInfo == null ? "en" : cultureInfo.TwoLetterISOLanguageName;

            decimal retiredItemID;
            // Only documents whose "retired" field parses to a value above zero produce a retired
            // entry, which is built field by field from the document.
            if (decimal.TryParse(doc.Get("retired"), out retiredItemID) && retiredItemID > 0)
            {
                var result = new SearchResultItem
                {
                    IsMILItemInfo = true,
                    DrillDownType = SearchResultItem.DrillDownEnum.RetiredItem,
                    DrillDownItemID = retiredItemID,
                    DepartmentName = doc.Get("department"),
                    Description = doc.Get(LuceneConstants.MakeLanguageConstant("description", country)),
                    Type = doc.Get("item"),
                    Category = doc.Get("cat_code"),
                    Selector = doc.Get("sel_code"),
                    ComponentCode = doc.Get("comp_code"),
                    Manufacturer = doc.Get("manufacturer"),
                    Model = doc.Get("model"),
                    ReplacementModel = doc.Get("rModel"),
                    ReplacementManufacturer = doc.Get("rMan"),
                    ReplacementDescription = doc.Get("rDesc"),
                    IsLowestPrice = doc.Get("is_low_price") == "1",
                    IsMedianPrice = doc.Get("is_median_price") == "1",
                    Source = SearchResultItem.SourceEnum.MIL,
                };
                // Assign copies the decoded attributes onto the result's own Attributes object.
                result.Attributes.Assign(attrs);

                decimal itemID;
                if (decimal.TryParse(doc.Get("item"), out itemID))
                {
                    result.ItemID = itemID;
                }

                decimal groupID;
                if (decimal.TryParse(doc.Get("groupID"), out groupID))
                {
                    result.GroupID = groupID;
                }

                // An absent price, or one SysConvert cannot parse, leaves Price at its default.
                string vItemPrice = doc.Get("vis_item_price");
                double price;
                if (!string.IsNullOrEmpty(vItemPrice) && SysConvert.StringToDouble(vItemPrice, out price))
                    result.Price = price;

                resultItems.Add(result);
                resultCount++;
            }
            // Independently of the retired entry, a document can carry a serialized list of store
            // items. For example, a retired document with three store items adds four results.
            var storeItems = doc.Get("store_items");
            if (!string.IsNullOrEmpty(storeItems))
            {
                var items = new SearchResultItems();

                byte[] storeItemBytes = Encoding.UTF8.GetBytes(storeItems);
                // The stored string is turned back into UTF-8 bytes, like the attribute field.
                items.Load(storeItemBytes, false);
                SearchResultItem curItem;
                // GetFirst and GetNext walk the loaded list, and an empty list adds nothing.
                if (items.GetFirst(out curItem))
                {
                    do
                    {
                        curItem.IsMILItemInfo = true;
                        curItem.Source = SearchResultItem.SourceEnum.MIL;
                        curItem.Attributes.Assign(attrs);
                        curItem.IsLowestPrice = doc.Get("is_low_price") == "1";
                        curItem.IsMedianPrice = doc.Get("is_median_price") == "1";
                        curItem.Description = doc.Get(LuceneConstants.MakeLanguageConstant("description", country));

                        resultItems.Add(curItem);
                        // Each store item is stamped with the document's flags, attributes and
                        // localized description before it is added.
                        resultCount++;

                    } while (items.GetNext(ref curItem));
                }
            }
        }

        /// <summary>
        /// Searches the index based on the specified SearchStatus and SearchOptions objects
        /// </summary>
        /// <param name="status">
        /// Indicates if the search should use Current items, Retired items or Both. 
        /// </param>
        /// <param name="searchOptions"></param>
        /// <param name="countSearchResults"></param>
        /// <param name="searcher"></param>
        /// <param name="typeId">
        /// The search operation will fail if cat code lookup in providedsearch options fails, so give the caller a way around that 
        /// ... specifically for when we need to move-deceive from a document that is not in the provided search options, like a retired item.
        /// </param>
        /// <returns>
        /// The returned Lucene ScoreDoc array contains any resulting Item collection from the search query.
        /// </returns>
        [CanBeNull]
        protected TopDocs SearchDoc(MILStatusEnum status, [NotNull] SearchOptions searchOptions, int countSearchResults, [NotNull] Searcher searcher, decimal typeId, CultureInfo preferredCulture)
        {
            // A zero type id is derived from the options' category and selector. If that lookup
            // fails, it stays zero and the query falls back to a category-code filter.
            if (typeId == 0)
            {
                // Get the type id from hierarchy record
                MILHierarchyRec hierarchy = GetItemHierarchyByCatSel(searchOptions.SearchCategory, searchOptions.SearchSelector, preferredCulture);
                if (hierarchy != null)
                    typeId = hierarchy.HierarchyID;
            }

            // A null query, from a parse failure, is passed through, and SearchDoc then returns
            // null.
            Query searchQuery = GetSearchQuery(status, searchOptions, typeId, preferredCulture);

            return SearchDoc(searchQuery, countSearchResults, searcher);
        }

        [CanBeNull]
        protected TopDocs SearchDoc(MILStatusEnum status, [NotNull] SearchOptions searchOptions, int countSearchResults, [NotNull] Searcher searcher, CultureInfo cultureInfo)
        {
            Query searchQuery = GetSearchQuery(status, searchOptions, cultureInfo);
            return SearchDoc(searchQuery, countSearchResults, searcher);
        }

        [CanBeNull]
        protected TopDocs SearchDoc([CanBeNull] Query searchQuery, int countSearchResults, [NotNull] Searcher searcher)
        {
            // Returns null for a null query or a ParseException, which is logged as a warning.
            // Callers treat null as no results.
            TopDocs topDocs = null;
            if (searchQuery != null)
            {
                try
                {
                    // Returns at most countSearchResults documents in score order.
                    topDocs = searcher.Search(searchQuery, countSearchResults);
                }
                catch (ParseException e)
                {
                    Log.WriteLog(LogLevel.Warning, e.Message);
                }
            }
            return topDocs;
        }


        /// <summary>
        /// Helper method to instantiate and prepare an Analyzer
        /// 
        /// An analyzer assists when parsing search queries by defining how the search terms are broken apart (tokenized),
        /// what folding occurs (a, à, a with accent -> should all match a and vice versa), and also what should be defined
        /// as a key term (described by the priority variable) used to search those terms.
        /// 
        /// Notes:
        /// default Lucene search analyzer adds specific boosts to search terms, which override the boost of the search term itself
        /// We use the search term boosting as the weight for each search term, so we cannot use the default analyzer directly for overall search.
        /// However, we may still use it in detail queries to generate better search results, and weights that are probably more noisy.
        /// 
        /// </summary>
        /// <returns>
        /// The prepared Analyzer
        /// </returns>
        [NotNull]
        protected Analyzer GetAnalyzer(CultureInfo cultureInfo = null)
        {
            // Analyzers are cached per two-letter language, and a null culture uses "en".
            string language = cultureInfo == null ? "en" : cultureInfo.TwoLetterISOLanguageName;
            lock (_getAnalyzerLock)
            {
                if (!_analyzerCache.ContainsKey(language))
                {
                    // Fields mapped to the keyword analyzer are matched as one whole term. Fields
                    // not listed here, such as "isOS" and "type_id", go through the default
                    // analyzer given to the wrapper.
                    var keywordAnalyzer = new KeywordAnalyzer();

                    //Specify different fields that we will search in
                    var perFieldAnalyzer = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
                    perFieldAnalyzer.AddAnalyzer("partial", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("manufacturer", new XStandardAnalyzer()); //Case sensitive
                    perFieldAnalyzer.AddAnalyzer("partial", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("isRetired", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("cat_code", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("prm", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("vpf_profile", keywordAnalyzer);
                    perFieldAnalyzer.AddAnalyzer("wholeS", new XStandardAnalyzer()); //Case sensitive
                    // The language-specific "wholeS" field gets a language-aware analyzer chosen
                    // by LanguageAnalyzerSelector.
                    perFieldAnalyzer.AddAnalyzer(LuceneConstants.MakeLanguageConstant("wholeS", language), LanguageAnalyzerSelector.GetAnalyzer(language, true));

                    // The same wrapper instance is returned to every later caller for this
                    // language.
                    _analyzerCache[language] = perFieldAnalyzer;
                }

                return _analyzerCache[language];
            }
        }

        protected void AddSearchStringQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string searchString, CultureInfo cultureInfo)
        {
            // Fills optionalQueries with scored text matches and requiredQueries with a model
            // match when one is found.
            Query partialModelQuery = null;

            string modelString;
            // The search string is split in two: the returned text is lowercased, and a second
            // part comes back through modelString.
            string query = IDbUtils.SplitOutModel(searchString, out modelString).ToLower();

            modelString = LuceneUtils.CleanModelString(modelString, keepSpaces: true);

            query = LuceneUtils.CleanSearchString(query);

            // When a model part remains after cleaning, a match on the "partial" field is
            // required.
            if (modelString.Length > 0)
            {
                var queryParser = new QueryParser(LUCENE_VERSION, "partial", analyzer);
                partialModelQuery = queryParser.Parse(modelString.ToLower());
                requiredQueries.Add(partialModelQuery, MUST_OCCUR);
            }

            if (query.Length > 0)
            {
                // A null culture throws here whenever query text remains after cleaning.
                var country = cultureInfo.TwoLetterISOLanguageName;

                // these are TEXT fields or enhanced versions that can be boosted, thus OCCUR.SHOULD
                QueryParser queryParser = new MultiFieldQueryParser(LUCENE_VERSION, new string[] { LuceneConstants.MakeLanguageConstant("whole", country), "department", "category", "type", LuceneConstants.MakeLanguageConstant("wholeS", country), "manufacturer" }, analyzer, _searchQueryBoosts);
                Query fullQuery = queryParser.Parse(query);
                optionalQueries.Add(fullQuery, SHOULD_OCCUR);

                // With no separate model part, the whole cleaned query is also tried against the
                // "partial" field as an optional match, so a string typed as a full model number
                // still scores.
                if(partialModelQuery == null)
                {
                    // this is an indexed, but not analysed field ... the analyzer should do no harm, but this query will only match complete string values
                    query = LuceneUtils.CleanModelString(query, keepSpaces: true);

                    queryParser = new QueryParser(LUCENE_VERSION, "partial", analyzer);
                    Query modelQuery = queryParser.Parse(query);
                    optionalQueries.Add(modelQuery, SHOULD_OCCUR);
                }
            }
        }

        protected void AddBrandQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string brand)
        {
            // The brand is quoted into a phrase, so its words must appear together in
            // "manufacturer". A parse failure is thrown up to GetSearchQuery's catch.
            if (!string.IsNullOrEmpty(brand))
            {
                var queryParser = new QueryParser(LUCENE_VERSION, "manufacturer", new XStandardAnalyzer());
                Query query = queryParser.Parse(string.Format("\"{0}\"", brand));
                // A zero boost makes the clause filter results without changing their scores.
                query.SetBoost(0f);
                requiredQueries.Add(query, MUST_OCCUR);
            }
        }

        protected void AddVendorQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string vendor)
        {
            // Same steps as AddBrandQuery, but against the "vendor_name" field.
            if (!string.IsNullOrEmpty(vendor))
            {
                var queryParser = new QueryParser(LUCENE_VERSION, "vendor_name", new XStandardAnalyzer());
                Query query = queryParser.Parse(string.Format("\"{0}\"", vendor));
                query.SetBoost(0f);
                requiredQueries.Add(query, MUST_OCCUR);
            }
        }

        protected void AddPriceRangeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, decimal beginPriceRange, decimal endPriceRange)
        {
            // Both bounds are padded by LuceneUtils so that the terms compare as strings in the
            // same form as the indexed "item_price" values.
            string lowerTerm = LuceneUtils.PadForNumber(beginPriceRange);
            // An end of zero means no upper limit; begin 10 with end 0 gives the range from the
            // padded 10 up to "9999999999".
            string upperTerm = (endPriceRange == 0) ? "9999999999" : LuceneUtils.PadForNumber(endPriceRange);

            // Both bounds are inclusive.
            var query = new TermRangeQuery("item_price", lowerTerm, upperTerm, true, true);
            query.SetBoost(0f);

            requiredQueries.Add(query, MUST_OCCUR);
        }

        protected void AddStatusQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, MILStatusEnum status)
        {
            // if the caller wants BOTH, no SearchInfo.isRetired filter is needed
            if (status != MILStatusEnum.Both)
            {
                var queryParser = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer());
                // Active and every other value apart from Retired select "0". Both adds no clause
                // at all.
                Query query = queryParser.Parse(status == MILStatusEnum.Retired ? "1" : "0");
                // Like the other filters, this clause carries no weight in scoring.
                query.SetBoost(0f);
                requiredQueries.Add(query, MUST_OCCUR);
            }
        }

        protected void AddOutOfStockQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, [NotNull] Analyzer analyzer, bool excludeOutOfStock)
        {
            // Excluding out-of-stock items also requires "isRetired" to be "0". Combined with a
            // Retired status filter that requires "1", no document can match.
            if (excludeOutOfStock)
            {
                var queryParser = new QueryParser(LUCENE_VERSION, "isOS", analyzer);
                Query query = queryParser.Parse("0");

                query.SetBoost(0.0f);
                requiredQueries.Add(query, MUST_OCCUR);

                // Uses the passed analyzer, which treats "isRetired" as a keyword and "isOS"
                // through the default analyzer.
                var queryParser2 = new QueryParser(LUCENE_VERSION, "isRetired", analyzer);
                Query query2 = queryParser2.Parse("0");

                query2.SetBoost(0.0f);
                requiredQueries.Add(query2, MUST_OCCUR);
            }
        }

        /// <summary>
        /// Adds the type ID and category code to required queries for the given typeID and catCode
        /// 
        /// Note: second query will only be added if the type ID equals decimal.Zero
        /// 
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="typeId">type ID to searched; if decimal.Zero, the category code is used instead</param>
        /// <param name="catCode"></param>
        protected void AddTypeIdQueryAndCatCodeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, decimal typeId, string catCode, CultureInfo preferredCulture)
        {
            // A non-zero type id other than the country's contents group is expanded to the type
            // and all of its descendants. Otherwise the category code filter is used instead.
            if (typeId != 0 && typeId != SearchResultItem.GetContentsGroupId(MilSearchCountry))   // don't add type hierarchy if cat-sel english is contents (1000)
            {
                // Collects every descendant id recursively. For example, type 5 with children 6
                // and 7, where 7 has a child 8, gives {6, 7, 8}, and then 5 is added.
                var allChildIds = GetAllChildIds(typeId, preferredCulture);
                allChildIds.Add(typeId);

                var typeIdQueries = new BooleanQuery();
                // Each id is an optional clause, and at least one must match. The group as a whole
                // is required.
                typeIdQueries.SetMinimumNumberShouldMatch(1);
                foreach (decimal id in allChildIds)
                {
                    var hierarchyQueryParser = new QueryParser(LUCENE_VERSION, "type_id", analyzer);
                    Query hierarchyQuery = hierarchyQueryParser.Parse(id.ToString());
                    hierarchyQuery.SetBoost(0f);
                    typeIdQueries.Add(hierarchyQuery, SHOULD_OCCUR);
                }

                requiredQueries.Add(typeIdQueries, BooleanClause.Occur.MUST);
            }
            else
            {
                AddCatCodeQuery(optionalQueries, requiredQueries, analyzer, catCode);
            }
        }

        protected void AddPremuimQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string profile)
        {
            // The premium filter is always required on free-text searches.
            requiredQueries.Add(GetPremiumQuery(analyzer, profile), MUST_OCCUR);
        }

        [NotNull]
        protected Query GetPremiumQuery(Analyzer analyzer, string profile)
        {
            Query query;
            // With a profile, a document matches when it is premium and tagged with this profile,
            // or when it is not premium and not tagged with it. With profile "P1", a premium
            // document tagged "P2" is excluded, and so is a non-premium document tagged "P1".
            if (!string.IsNullOrEmpty(profile))
            {
                var prmParser = new QueryParser(LUCENE_VERSION, "prm", analyzer);
                var vpfParser = new QueryParser(LUCENE_VERSION, "vpf_profile", analyzer);
                Query trueQuery = prmParser.Parse("1");
                Query falseQuery = prmParser.Parse("0");
                Query profileQuery = vpfParser.Parse(profile);

                var clause1 = new BooleanQuery();
                var clause2 = new BooleanQuery();
                clause1.Add(trueQuery, MUST_OCCUR);
                clause1.Add(profileQuery, MUST_OCCUR);
                clause2.Add(falseQuery, MUST_OCCUR);
                // MUST_NOT beside a MUST clause excludes non-premium documents that carry this
                // profile.
                clause2.Add(profileQuery, BooleanClause.Occur.MUST_NOT);

                var premiumQueries = new BooleanQuery();
                premiumQueries.Add(clause1, SHOULD_OCCUR);
                premiumQueries.Add(clause2, SHOULD_OCCUR);

                query = premiumQueries;
            }
            else
            {
                // Without a profile, only non-premium documents match.
                var prmParser = new QueryParser(LUCENE_VERSION, "prm", analyzer);
                query = prmParser.Parse("0");
            }

            return query;
        }

        private List<decimal> GetAllChildIds(decimal typeId, CultureInfo preferredCulture)
        {
            // Runs one hierarchy search per node, so the cost grows with the size of the subtree.
            // This assumes parent links form a tree.
            decimal[] ids = GetItemHierarchyByParent(typeId, preferredCulture).Select(rec => rec.HierarchyID).ToArray();

            // Union removes repeated ids before the list is returned.
            return ids.Union(ids.SelectMany(id => GetAllChildIds(id, preferredCulture))).ToList();
        }

        protected void AddCatCodeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string catCode)
        {
            // An empty code adds no filter. The code is upper-cased before matching, so "usr" and
            // "USR" are treated alike.
            if (!string.IsNullOrEmpty(catCode))
            {
                catCode = catCode.ToUpper();
                // "USR" means no category restriction.
                if (catCode != "USR")
                {
                    var queryParser = new QueryParser(LUCENE_VERSION, "cat_code", new KeywordAnalyzer());
                    Query query = queryParser.Parse(catCode);
                    query.SetBoost(0f);
                    requiredQueries.Add(query, MUST_OCCUR);
                }
            }
        }

        protected Query CombineQueries(BooleanQuery optionalQueries, BooleanQuery requiredQueries)
        {
            Query totalQuery;
            // With no clauses at all, every document matches, so an empty search returns the first
            // documents of the index.
            if (optionalQueries.Clauses().Count == 0 && requiredQueries.Clauses().Count == 0)
            {
                totalQuery = new MatchAllDocsQuery();
            }
            else if (optionalQueries.Clauses().Count == 0)
            {
                totalQuery = requiredQueries;
            }
            else if (requiredQueries.Clauses().Count == 0)
            {
                totalQuery = optionalQueries;
            }
            else
            {
                // When both groups have clauses, each becomes a required part, so at least one
                // text clause and all of the filters must match. Scoring comes from the text
                // clauses, because the filters carry zero boost.
                var termQueries = new BooleanQuery();
                termQueries.Add(optionalQueries, BooleanClause.Occur.MUST);
                termQueries.Add(requiredQueries, BooleanClause.Occur.MUST);

                totalQuery = termQueries;
            }

            return totalQuery;
        }

        /// <summary>
        /// Retrieves an existing or creates a new Lucene Query object upon which to base our search
        /// Takes the raw search terms, and cleans/filters/applies boosting to various search terms
        /// </summary>
        /// <param name="status">
        /// The enum value that describes whether the search results should contain non-retired, retired or both
        /// </param>
        /// <param name="searchOptions">
        /// SearchOptions object that contains all search terms and filter values provided by the caller
        /// </param>
        /// <param name="typeId">
        /// provided type id from a non-search objects, like a provided item's hierarchy
        /// </param>
        /// <returns>
        /// Prepared Query object containing all search filters, boosts, etc.
        /// </returns>
        [CanBeNull]
        private Query GetSearchQuery(MILStatusEnum status, [NotNull] SearchOptions searchOptions, decimal typeId, CultureInfo preferredCulture)
        {
            // Builds the query for the type-id path and returns null when any part fails to parse.
            Analyzer a = GetAnalyzer(preferredCulture);
            try
            {
                var optionalQueries = new BooleanQuery();
                var requiredQueries = new BooleanQuery();
                // The required group carries no weight, so only the text clauses affect ranking.
                requiredQueries.SetBoost(0f);

                // Clients are always restricted to active items, whatever status the caller asked
                // for.
                if (!IsServer)
                    status = MILStatusEnum.Active;

                AddSearchStringQuery(optionalQueries, requiredQueries, a, searchOptions.SearchString, preferredCulture);

                AddStatusQuery(optionalQueries, requiredQueries, a, status);

                AddTypeIdQueryAndCatCodeQuery(optionalQueries, requiredQueries, a, typeId, searchOptions.SearchCategory, preferredCulture);

                AddOutOfStockQuery(optionalQueries, requiredQueries, a, searchOptions.ShowOnlyActive);

                AddPremuimQuery(optionalQueries, requiredQueries, a, searchOptions.ProfileCode);

                // The price filter applies when either bound is set; an end of zero leaves the top
                // open.
                if (searchOptions.BeginPriceRange != decimal.Zero || searchOptions.EndPriceRange != decimal.Zero)
                {
                    AddPriceRangeQuery(optionalQueries, requiredQueries, a, searchOptions.BeginPriceRange, searchOptions.EndPriceRange);
                }
                
                return (CombineQueries(optionalQueries, requiredQueries));
            }
            catch (ParseException e)
            {
                Log.WriteLog(LogLevel.Warning, e.Message);;
            }
            return null;
        }

        [CanBeNull]
        private Query GetSearchQuery(MILStatusEnum status, [NotNull] SearchOptions searchOptions, CultureInfo cultureInfo)
        {
            // Builds the query for the category-code path and returns null when any part fails to
            // parse.
            Analyzer analyzer = GetAnalyzer(cultureInfo);
            try
            {
                var optionalQueries = new BooleanQuery();
                var requiredQueries = new BooleanQuery();
                requiredQueries.SetBoost(0f);

                AddSearchStringQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchString, cultureInfo);

                if(!IsServer)
                    status = MILStatusEnum.Active;

                AddStatusQuery(optionalQueries, requiredQueries, analyzer, status);

                AddCatCodeQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchCategory);

                // Add out of stock query
                AddOutOfStockQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ShowOnlyActive);

                // Add convenient search option filters
                string brand = searchOptions.Brand;
                string vendor = searchOptions.Vendor;

                // Brand, vendor and price filters are mutually exclusive, checked in that order.
                // Options with both a brand and a price range filter by brand only.
                if (brand != null)
                {
                    AddBrandQuery(optionalQueries, requiredQueries, analyzer, brand);
                }
                else if (vendor != null)
                {
                    AddVendorQuery(optionalQueries, requiredQueries, analyzer, vendor);
                }
                else if (searchOptions.HasPriceRangeFilter)
                {
                    AddPriceRangeQuery(optionalQueries, requiredQueries, analyzer, searchOptions.BeginPriceRange, searchOptions.EndPriceRange);
                }

                // Add Premium Access option
                AddPremuimQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ProfileCode);
                return (CombineQueries(optionalQueries, requiredQueries));
            }
            catch (ParseException e)
            {
                Log.WriteLog(LogLevel.Warning, e.Message);;
            }
            return null;
        }

        /// <summary>
        /// A helper method to get a single MIL hierarchy rec that contains item ID, parent ID, name, type, and cat
        /// We should be retrieving 0 or 1 record. Since this is an index of hierarchy, we only need to look at the score docs
        /// since we should never have duplicates.
        /// </summary>
        /// <param name="scoreDocs">
        /// Lucene score documents that are collected after a search on the index is complete
        /// </param>
        /// <returns>
        /// A single MIL Hierarchy record or null
        /// </returns>
        [CanBeNull]
        private MILHierarchyRec GetTopMILHierarchyRec([NotNull] ScoreDoc[] scoreDocs, string type = null)
        {
            // An empty hit list returns null without taking a searcher.
            if (scoreDocs.Length == 0)
                return null;
            
            // Goes to the manager directly, so this access does not signal the keep-alive loop.
            using (var hierarchySearcher = _milSearcherManager.GetHierarchySearcher())
            {
                if (hierarchySearcher == null)
                    return null;
                var searcher = hierarchySearcher.Searcher;
                // Lazy query: documents are loaded from the index only until the first one whose
                // "type" equals the requested type, compared case-sensitively. With no type, the
                // first document is taken.
                var documents = scoreDocs.Select(sd => new { sd, d = searcher.Doc(sd.doc) })
                    .Select(d => new {d, t = d.d.Get("type")})
                    .Where(d => type == null || d.t == type)
                    .Select(d => d.d.d);

                //Build our result with data from the first result
                MILHierarchyRec result = new MILHierarchyRec();

                // Null when no hit has the requested type.
                var document = documents.FirstOrDefault();
                if (document == null)
                    return null;
                decimal val;
                if (decimal.TryParse(document.Get("item"), out val))
                    result.HierarchyID = val;
                if (decimal.TryParse(document.Get("parent"), out val))
                    result.ParentID = val;
                result.Name = document.Get("name");
                result.Type = document.Get("type");
                result.Cat = document.Get("code");

                return result;
            }
        }

        #endregion 
        #endregion

        #region Cleanup

        ~LocalMILSearch() 
        { 
            // The finalizer skips disposing the searcher manager but still stops the worker thread
            // and closes the queue.
            Dispose(false);
        } 

        public void Dispose()
        {
            // SuppressFinalize stops the finalizer from running the cleanup a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The Disposed flag turns repeated calls into no-ops.
            if (!Disposed)
            {
                // Clear all property values that maybe have been set
                // when the class was instantiated

                if (disposing)
                {
                    // Only an explicit Dispose releases the manager and the searchers it holds.
                    _milSearcherManager.Dispose();
                }
                // Indicate that the instance has been disposed.
                lock (_addAsyncLock)
                {
                    // The lock keeps a concurrent AddAsyncMethod from starting a new worker while
                    // this one is being stopped.
                    if (_localSearchesAsyncThread != null)
                        _localSearchesAsyncThread.Abort();
                    // Closing the queue makes further adds throw, and lets a worker that is still
                    // running exit once the queue is empty.
                    if (_methodsToRun != null)
                        _methodsToRun.CompleteAdding();
                }
                // Set last, so a failure earlier in cleanup leaves the instance marked as not
                // disposed.
                Disposed = true;
            }
        }
        protected bool Disposed { get; private set; }

        #endregion

    }
}
