/*
 * Runs item, hierarchy and depreciation lookups against Lucene indexes stored locally, with one
 * index directory per department and one shared hierarchy index. Each query method asks
 * GetMultiSearcher for a reference-counted MILMultiSearcher that covers the requested departments.
 * It then builds a BooleanQuery, turns the hits into result records through HandleResults, and
 * releases its reference when its using block ends. Searchers are cached per department set in
 * four caches guarded by one lock, and their underlying readers are shared between searchers and
 * closed only when the last holder releases them. Most Async variants queue their synchronous
 * counterpart on one lazily started worker thread, which runs queued actions one at a time and
 * hands each result to the callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Core.Data;
using Core.Data.Res;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Directory = System.IO.Directory;

namespace Core.Busi
{
    /// <summary>
    /// Instances hold open index readers, a cached hierarchy searcher and a worker thread, so
    /// Dispose must be called to close the readers and stop the thread.
    /// </summary>
    public class LocalMILSearch : IMILSearch, IDisposable
    {
        #region Classes

        /// <summary>
        /// Wraps one department's IndexReader with a reference count so several MILMultiSearcher
        /// instances can share it. AddReference counts a holder and each Dispose call drops one.
        /// The underlying reader is closed only after CloseAsap has been called and the count has
        /// reached zero. Example: a reader held by an old and a new searcher has count 2. The old
        /// searcher's disposal brings it to 1 and leaves it open, and the new searcher's later
        /// disposal brings it to 0 and closes it.
        /// </summary>
        public sealed class MILIndexReader : IDisposable
        {
            #region Vars

            private readonly object _lock = new object();
            /// <summary>
            /// Set by CloseAsap. Until then Dispose only decrements the count and never closes the
            /// reader, even at zero.
            /// </summary>
            private bool _closeAsap;

            #endregion

            #region Ctor

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="underlyingIndexReader"></param>
            public MILIndexReader([NotNull] IndexReader underlyingIndexReader)
            {
                UnderlyingIndexReader = underlyingIndexReader;

                _closeAsap = false;
                References = 0;
            }

            #endregion

            #region Methods

            /// <summary>
            /// </summary>
            public void CloseAsap()
            {
                _closeAsap = true;

                // With no holders left there is nothing to wait for, so the reader closes right
                // away; otherwise the last holder's Dispose call closes it.
                if (References <= 0 && !Disposed)
                {
                    Dispose();
                }
            }

            /// <summary>
            /// </summary>
            public void AddReference()
            {
                // checked makes a count past int.MaxValue throw OverflowException instead of
                // wrapping to a negative value that would read as no holders.
                this.References = checked(this.References + 1);
            }

            #endregion

            #region Properties

            private int References { get; set; }

            public IndexReader UnderlyingIndexReader { get; private set; }

            #endregion

            #region IDisposable implementation

            public bool Disposed { get; private set; }

            public void Dispose()
            {
                // The lock makes the decrement and the close test one step for concurrent
                // releases, and Disposed is set inside it, so the underlying reader is closed at
                // most once.
                lock (_lock)
                {
                    if (Disposed)
                    {
                        return;
                    }

                    // decrease References
                    if (References > 0) this.References = checked(this.References - 1);

                    // done if References still in use
                    if (!_closeAsap || References > 0 || Disposed) return;

                    // close
                    if (UnderlyingIndexReader != null)
                    {
                        UnderlyingIndexReader.Close();
                        UnderlyingIndexReader.Dispose();
                    }

                    // closed and disposed
                    this.Disposed = true;
                }
            }

            #endregion
        }

        /// <summary>
        /// Combines the readers of a set of departments into one MultiReader and IndexSearcher. It
        /// records the path each department's reader was opened from, so GetMultiSearcher can
        /// detect indexes that have moved. It is reference counted like MILIndexReader:
        /// GetMultiSearcher adds a reference per caller and each using block's Dispose drops one.
        /// After CloseAsap, the last release closes the searcher and releases every department
        /// reader.
        /// </summary>
        public sealed class MILMultiSearcher : IDisposable
        {
            #region Vars

            private readonly object _lock = new object();
            private bool _closeAsap;

            #endregion

            #region Ctor

            /// <summary>
            /// Constructor
            /// </summary>
            public MILMultiSearcher()
            {
                Searcher = null;
                // Both dictionaries are keyed by department name and are filled together by
                // AddDepartmentReader, so they hold the same keys.
                IndexReaders = new Dictionary<string, MILIndexReader>();
                DepartmentPaths = new Dictionary<string, string>();

                _closeAsap = false;
                References = 0;
            }

            #endregion

            #region Methods

            /// <summary>
            /// </summary>
            /// <param name="department"></param>
            /// <param name="path"></param>
            /// <param name="indexReader"></param>
            public void AddDepartmentReader([NotNull]string department, [NotNull]string path, [NotNull]MILIndexReader indexReader)
            {
                // Dictionary.Add throws ArgumentException on a repeated department, so a searcher
                // holds at most one reader per department.
                DepartmentPaths.Add(department, path);
                IndexReaders.Add(department, indexReader);
                // The searcher becomes one holder of the shared reader, and its own final Dispose
                // releases that hold.
                indexReader.AddReference();
            }

            /// <summary>
            /// </summary>
            public void CreateSearcher()
            {
                // Must run after every AddDepartmentReader call. The MultiReader is built from the
                // readers present at this moment, in dictionary enumeration order, and readers
                // added later are not searched. With no readers it is built over an empty array.
                Reader = new MultiReader(IndexReaders.Values.Select(r => r.UnderlyingIndexReader).ToArray());
                Searcher = new IndexSearcher(Reader);
            }

            /// <summary>
            /// Clear current searcher only
            /// </summary>
            public void ClearSearcher()
            {
                // Closes only the IndexSearcher: the department readers stay open and counted, so
                // CreateSearcher can build a new searcher over them. CreateSearcher must have run
                // first, because Searcher is dereferenced here.
                Searcher.Close();
                Searcher = null;
                Reader = null;
            }

            /// <summary>
            /// </summary>
            /// <param name="department"></param>
            /// <returns></returns>
            [CanBeNull]
            public MILIndexReader GetIndexReader([NotNull] string department)
            {
                MILIndexReader indexReader;
                if (IndexReaders.TryGetValue(department, out indexReader))
                {
                    // return the index reader at that path for use by searcher
                    return indexReader;
                }

                return null;
            }

            /// <summary>
            /// </summary>
            /// <param name="department"></param>
            /// <returns></returns>
            [CanBeNull]
            public string GetDepartmentPath([NotNull] string department)
            {
                string path;
                if (DepartmentPaths.TryGetValue(department, out path))
                {
                    // return the path that's already in use by the index reader
                    return path;
                }

                return null;
            }

            /// <summary>
            /// 
            /// </summary>
            public void CloseAsap()
            {
                _closeAsap = true;

                if (References <= 0 && !Disposed)
                {
                    Dispose();
                }
            }

            /// <summary>
            /// </summary>
            public void AddReference()
            {
                this.References = checked(this.References + 1);
            }

            #endregion

            #region Properties

            private int References { get; set; }
            /// <summary>
            /// Instance of an MIL multi searcher to be used when the departments of an MIL query remain the same for the entire application.
            /// </summary>
            [NotNull]
            public IndexSearcher Searcher { get; private set; }
            /// <summary>
            /// Instance of an MIL multi reader to be used when the departments of an MIL query remain the same for the entire application.
            /// </summary>
            [NotNull]
            public IndexReader Reader { get; private set; }
            /// <summary>
            /// Maps each department name to its shared reader. The dictionary is cleared on final
            /// disposal, which is why a disposed searcher reports no Departments.
            /// </summary>
            [NotNull]
            public Dictionary<string, MILIndexReader> IndexReaders { get; set; }
            [NotNull]
            public Dictionary<string, string> DepartmentPaths { get; set; }
            [NotNull]
            public List<string> Departments
            {
                get
                {
                    // Returns a new list, so callers can iterate it while the dictionaries change.
                    if (IndexReaders == null)
                    {
                        return new List<string>();
                    }

                    return IndexReaders.Keys.ToList();
                }
            }

            #endregion

            #region IDisposable implementation

            public bool Disposed { get; private set; }

            public void Dispose()
            {
                // Same counting rule as MILIndexReader.Dispose: every call drops one reference,
                // and only the call that finds CloseAsap set and no references left tears
                // everything down.
                lock (_lock)
                {
                    if (Disposed)
                    {
                        return;
                    }

                    // decrease References
                    if (References > 0) this.References = checked(this.References - 1);

                    // done if References still in use
                    if (!_closeAsap || References > 0 || Disposed) return;

                    // close all readers
                    foreach (var indexReader in IndexReaders)
                    {
                        // CloseAsap alone cannot close a reader that this searcher still holds.
                        // The following Dispose drops this searcher's hold, so the reader closes
                        // only if no other searcher shares it.
                        indexReader.Value.CloseAsap();
                        indexReader.Value.Dispose();
                    }

                    // Clearing after the loop empties Departments. A later GetMultiSearcher that
                    // finds this disposed instance in its cache therefore carries no readers over
                    // from it.
                    IndexReaders.Clear();
                    DepartmentPaths.Clear();

                    // searcher
                    if (Searcher != null)
                    {
                        Searcher.Close();
                        Searcher.Dispose();
                    }

                    // closed and disposed
                    this.Disposed = true;
                }
            }

            #endregion
        }

        /// <summary>
        /// Filter for GetTopMILHierarchyRec. Any member other than UNSPECIFIED is compared by its
        /// name text, e.g. DEPARTMENT matches documents whose type field is exactly "DEPARTMENT".
        /// </summary>
        private enum HierarchyType
        {
            UNSPECIFIED = 0,
            DEPARTMENT = 1,
            TYPE = 2,
        }

        #endregion

        //constants
        protected static readonly Lucene.Net.Util.Version LUCENE_VERSION = Lucene.Net.Util.Version.LUCENE_29;
        /// <summary>
        /// Capacity passed to each of the four searcher caches created in the constructor.
        /// </summary>
        private const int LRUCacheCapacity = 5;

        //vars
        private readonly object _addAsyncLock = new object();
        /// <summary>
        /// Guards the searcher caches, the required-attribute set and RemoveReferences, so cache
        /// lookups, reader reuse and cleanup never interleave.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Keys are comma-joined, sorted department lists from CreateCacheKey. Each cache serves
        /// one index kind (search, word, phrase, depreciation), so the same key can map to
        /// different searchers in different caches.
        /// </summary>
        private readonly LRUCache<string, MILMultiSearcher> _indexSearcherCache;
        private readonly LRUCache<string, MILMultiSearcher> _wordSearcherCache;
        private readonly LRUCache<string, MILMultiSearcher> _phraseSearcherCache;
        private readonly LRUCache<string, MILMultiSearcher> _deprSearcherCache;
        /// <summary>
        /// Kept separate from _lock, so building the shared analyzer never waits on cache work.
        /// </summary>
        private readonly object _getAnalyzerLock = new object();
        /// <summary>
        /// Per-field boosts handed to MultiFieldQueryParser in AddSearchStringQuery. Matches in
        /// wholeS and manufacturer are weighted 0.1, and fields not listed keep the parser's
        /// default boost.
        /// </summary>
        private static Dictionary<string, float> _searchQueryBoosts = new Dictionary<string, float>() { { "wholeS", 0.1f }, { "manufacturer", 0.1f } };

        //keyword search defaults
        protected readonly BooleanClause.Occur SHOULD_OCCUR = BooleanClause.Occur.SHOULD;
        protected readonly BooleanClause.Occur MUST_OCCUR = BooleanClause.Occur.MUST;
        /// <summary>
        /// Queue of pending async calls. It is created together with the worker thread on the first
        /// AddAsyncMethod call, and Dispose marks it complete so the worker can exit once it is
        /// drained.
        /// </summary>
        private BlockingCollection<Action> _methodsToRun;
        private Thread _localSearchesAsyncThread;
        /// <summary>
        /// Country given to the constructor. Only AddTypeIdQueryAndCatCodeQuery reads it;
        /// GetDeprList uses XCMILPaths.Country instead.
        /// </summary>
        private readonly CountryType _countryType;
        /// <summary>
        /// Instance of an MIL Hierarchy searcher to be used for all departments and for the entire application.
        /// </summary>
        protected IndexSearcher _hierarchySearcher;
        /// <summary>
        /// Path the cached hierarchy searcher was opened from. GetHierarchySearcher reopens the
        /// searcher when XCMILPaths reports a different path.
        /// </summary>
        private string _hierarchySearcherPath;
        /// <summary>
        /// HashSet of Type Ids, used to find required attributes for a given type ID 
        /// </summary>
        private HashSet<decimal> _requiredAttributeTypeIds;
        /// <summary>
        /// Built once by GetAnalyzer under _getAnalyzerLock and reused by every later query.
        /// </summary>
        private Analyzer _analyzerCache;

        #region Properties

        /// <summary>
        /// </summary>
        [NotNull]
        public XCMilPaths XCMILPaths { get; set; }

        /// <summary>
        /// </summary>
        [CanBeNull]
        protected ICoreState CoreState { get; set; }
        /// <summary>
        /// </summary>
        [CanBeNull]
        public bool IsServer { get; set; }
        /// <summary>
        /// True only when local download is enabled and at least one known country has both a
        /// search directory and a version-compatible hierarchy info file. The probe runs on a new
        /// XCMilPaths built from the current one, because IsCountryMILDownloaded sets Country and
        /// IsVersionCompatible sets Department on the object they are given.
        /// </summary>
        public bool IsMILDownloaded
        {
            get
            {
                if (CoreState != null && CoreState.XCOptions.DownloadLocalXCMIL)
                {
                    var testPaths = new XCMilPaths(XCMILPaths);
                    foreach (CountryType value in Enum.GetValues(typeof(CountryType)))
                    {
                        // Loops through all countries except 'none'
                        if (value != CountryType.UNKNOWN && IsCountryMILDownloaded(testPaths, value))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same test as IsMILDownloaded, but only for the country selected in the search options;
        /// an UNKNOWN selection gives false.
        /// </summary>
        public bool IsSearchCountryMILDownloaded
        {
            get
            {
                var isSearchCountryMILDownloaded = false;

                if (CoreState != null && CoreState.XCOptions.DownloadLocalXCMIL)
                {
                    var testPaths = new XCMilPaths(XCMILPaths);
                    var searchCountry = CoreState.XCSearchOptions.XCMILSearchCountry;
                    isSearchCountryMILDownloaded = IsCountryMILDownloaded(testPaths, searchCountry);
                }

                return isSearchCountryMILDownloaded;
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// </summary>
        /// <param name="xcmilPaths"></param>
        /// <param name="coreState"></param>
        /// <param name="country"></param>
        public LocalMILSearch([NotNull] XCMilPaths xcmilPaths, ICoreState coreState, CountryType country)
        {
            // IsServer starts false, so until a caller sets it the instance applies client rules.
            // Those rules are: searches forced to active status, departments filtered by settings,
            // and path-change checks on cached searchers.
            XCMILPaths = xcmilPaths;
            CoreState = coreState;
            IsServer = false;

            _indexSearcherCache = new LRUCache<string, MILMultiSearcher>(LRUCacheCapacity);
            _wordSearcherCache = new LRUCache<string, MILMultiSearcher>(LRUCacheCapacity);
            _phraseSearcherCache = new LRUCache<string, MILMultiSearcher>(LRUCacheCapacity);
            _deprSearcherCache = new LRUCache<string, MILMultiSearcher>(LRUCacheCapacity);
            _countryType = country;
        }

        #endregion

        /// <summary>
        /// Sets tempPaths.Country before reading the search path, so callers pass an XCMilPaths
        /// made only for this probe.
        /// </summary>
        private bool IsCountryMILDownloaded(XCMilPaths tempPaths, CountryType searchCountry)
        {
            if (searchCountry != CountryType.UNKNOWN)
            {
                tempPaths.Country = searchCountry;
                string levelInfoPath = tempPaths.LuceneIndexCountrySearchPath;
                // A present directory is not enough: the hierarchy info file for the same paths
                // must also report the accepted version.
                if (Directory.Exists(levelInfoPath) && IsVersionCompatible(tempPaths))
                {
                    return true;
                }
            }

            return false;
        }

        #region protected Methods

        /// <summary>
        /// </summary>
        /// <returns></returns>
        protected bool IsVersionCompatible()
        {
            // Passes a new XCMilPaths built from XCMILPaths, because the overload below sets
            // Department on whatever object it receives.
            var tempPaths = new XCMilPaths(XCMILPaths);
            return IsVersionCompatible(tempPaths);
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        private bool IsVersionCompatible(XCMilPaths localPaths)
        {
            // Accepted index format. Major and minor versions must both match exactly, so an info
            // file reporting 2.1 or 3.0 is rejected.
            const int XCMIL_CURRENT_MAJOR_VERSION = 2;
            const int XCMIL_CURRENT_MINOR_VERSION = 0;

            // Version info is read from the Hierarchy department's info file, so that one file
            // decides compatibility for every department of the country.
            localPaths.Department = "Hierarchy";
            var infoDoc = new XCMILInfoDoc();
            try
            {
                // Might throw if the info file is missing
                infoDoc.Load(localPaths.LuceneIndexSearchDepartmentInfoFilePath, false);
            }
            catch (FileNotFoundException)
            {
                // A missing info file means no usable index. Other exceptions thrown by Load are
                // not caught here and reach the caller.
                return false;
            }

            if (infoDoc.MajorVersion != XCMIL_CURRENT_MAJOR_VERSION) return false;
            if (infoDoc.MinorVersion != XCMIL_CURRENT_MINOR_VERSION) return false;
            return true;
        }

        #endregion

        #region public Methods

        /// <summary>
        /// </summary>
        public void RemoveLocalXCMil()
        {
            // Releases every cached searcher and the hierarchy searcher. Searchers still in use by
            // a query close when that query's using block ends, and later queries reopen the
            // indexes on demand.
            RemoveReferences();
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        [NotNull]
        protected IndexSearcher GetHierarchySearcher()
        {
            // Callers must call this before reading _hierarchySearcher directly, as the hierarchy
            // query methods do, because this method is what opens or refreshes that field. It
            // returns null when the hierarchy directory does not exist.
            if (_hierarchySearcher == null)
            {
                if (!Directory.Exists(XCMILPaths.GetHierarchyIndexPath()))
                {
                    return null;
                }

                _hierarchySearcherPath = XCMILPaths.GetHierarchyIndexPath();
                // NoLockFactory together with a read-only open means no index lock is taken for
                // this reader.
                var noLockFactory = NoLockFactory.GetNoLockFactory();
                var dir = FSDirectory.Open(new DirectoryInfo(_hierarchySearcherPath), noLockFactory);
                var reader = IndexReader.Open(dir, true);
                _hierarchySearcher = new IndexSearcher(reader);
            }
            else if (_hierarchySearcherPath != XCMILPaths.GetHierarchyIndexPath())
            {
                // The configured hierarchy path has changed, so the old searcher is closed and the
                // recursive call opens one at the new path. The recursion ends because the field
                // is null when it re-enters.
                _hierarchySearcher.Close();
                _hierarchySearcher = null;
                return GetHierarchySearcher();
            }

            return _hierarchySearcher;
        }

        [NotNull]
        protected MILMultiSearcher GetMultiSearcher([NotNull] string departments)
        {
            // Each wrapper picks its cache and the XCMilPaths method that maps a department name
            // to its index directory. The returned searcher carries a reference that the caller
            // must release by disposing it.
            return GetMultiSearcher(_indexSearcherCache, departments, XCMILPaths.GetSearchIndexPath);
        }

        [NotNull]
        protected MILMultiSearcher GetMultiDepreciationSearcher([NotNull] string departments)
        {
            return GetMultiSearcher(_deprSearcherCache, departments, XCMILPaths.GetDepreciationIndexPath);
        }

        [NotNull]
        protected MILMultiSearcher GetMultiWordSearcher([NotNull] string departments)
        {
            return GetMultiSearcher(_wordSearcherCache, departments, XCMILPaths.GetAutoIndexPath);
        }

        [NotNull]
        protected MILMultiSearcher GetMultiPhraseSearcher([NotNull] string departments)
        {
            return GetMultiSearcher(_phraseSearcherCache, departments, XCMILPaths.GetAutoPhraseIndexPath);
        }

        [NotNull]
        private MILMultiSearcher GetMultiSearcher([NotNull] LRUCache<string, MILMultiSearcher> cache, [NotNull]string departments, [NotNull]Func<string, string> getPath)
        {
            // Everything runs under _lock, so two callers cannot both build a searcher for one
            // key, and one caller cannot close readers that another is reusing. Returns null when
            // the index version is not compatible, which is why callers test for null before use.
            lock (_lock)
            {
                if (!IsVersionCompatible()) return null;

                // used to store a dictionary of open readers and department path to reader
                Dictionary<string, Tuple<string, MILIndexReader>> openReaders;

                // create array of department data paths
                string[] allDepts = GetAllDepartments();
                // The departments string takes three forms: "*" for every department, "NOT,a,b"
                // for every department except a and b, or a plain comma list such as "b,a". Empty
                // entries are dropped, so "a,,b" names two departments.
                string[] depts;
                if (departments == "*")
                {
                    depts = allDepts;
                }
                else if (!departments.StartsWith("NOT,"))
                {
                    depts = departments.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    // Example: with departments a, b and c on disk, the input "NOT,b" gives a and
                    // c. Names from GetAllDepartments are lower case and Contains compares
                    // exactly, so an exclusion written in another case removes nothing.
                    var excludeDepts = new List<string>(departments.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    excludeDepts.RemoveAt(0); // remove the NOT
                    var tempDepts = new List<string>();

                    foreach (string dept in allDepts)
                    {
                        if (!excludeDepts.Contains(dept))
                        {
                            tempDepts.Add(dept);
                        }
                    }

                    depts = tempDepts.ToArray();
                }

                // get the searcher for the cache
                string key = CreateCacheKey(depts);
                // The key does not depend on order because CreateCacheKey sorts, so "b,a" and
                // "a,b" share one cached searcher.
                var multiSearcher = cache.Get(key);

                // A fresh searcher is needed when none is cached or when the cached one has
                // already been finally disposed.
                bool createNew = multiSearcher == null || multiSearcher.Disposed;
                // Holds readers from the cached searcher that can be carried over, keyed by
                // department, each with the path it was opened from. Anything left here when
                // CreateNewSearcher runs is reused instead of reopened.
                openReaders = new Dictionary<string, Tuple<string, MILIndexReader>>();

                // clean up any closed searchers
                if (multiSearcher != null && !IsServer)
                {
                    // get the current opened readers and paths in use by this multi searcher
                    foreach (string department in multiSearcher.Departments)
                    {
                        string departmentPath = multiSearcher.GetDepartmentPath(department);
                        MILIndexReader indexReader = multiSearcher.GetIndexReader(department);

                        openReaders.Add(department, new Tuple<string, MILIndexReader>(departmentPath, indexReader));
                    }

                    MILMultiSearcher searcherCopy = multiSearcher;

                    // Departments whose directory, as getPath reports it now, differs from the
                    // path their reader was opened at. Example: a searcher for a and b whose b
                    // directory has moved lists only b here.
                    IEnumerable<string> changedDepartments = from d in searcherCopy.Departments
                                                             select new { dept = d, path = searcherCopy.GetDepartmentPath(d) }
                                                             into d
                                                             where getPath(d.dept) != d.path
                                                             select d.dept;

                    foreach (string dept in changedDepartments)
                    {
                        // if one of these departments has changed the path then closeAsap and recreate
                        Tuple<string, MILIndexReader> readerInfo;
                        // Any moved department forces a new searcher. Its old reader is flagged to
                        // close once released and is dropped from openReaders, so
                        // CreateNewSearcher opens it again at the new path; readers for unmoved
                        // departments are reused.
                        createNew = true;

                        if (openReaders.TryGetValue(dept, out readerInfo))
                        {
                            readerInfo.Item2.CloseAsap();
                            openReaders.Remove(dept);
                        }
                    }
                }

                // create a new searcher if we need to
                if (createNew)
                {
                    // close old searcher
                    if (multiSearcher != null && !multiSearcher.Disposed)
                    {
                        // The old searcher closes now if no query holds it, or else when the last
                        // query releases it. Readers it shares with the new searcher stay open,
                        // because the new searcher holds its own reference to them.
                        multiSearcher.CloseAsap();
                    }

                    // create new searcher
                    multiSearcher = CreateNewSearcher(cache, key, getPath, openReaders, depts);
                }

                // This reference belongs to the caller, and the using block around each query
                // releases it through Dispose.
                multiSearcher.AddReference();
                return multiSearcher;
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="getPath"></param>
        /// <param name="depts"></param>
        /// <param name="cache"></param>
        /// <param name="key"></param>
        /// <param name="openReaders"></param>
        /// <returns></returns>
        private static MILMultiSearcher CreateNewSearcher(LRUCache<string, MILMultiSearcher> cache, string key, Func<string, string> getPath,
                                                            Dictionary<string, Tuple<string, MILIndexReader>> openReaders, string[] depts)
        {
            // The searcher is cached under key before its readers are opened, so the entry exists
            // even if every department fails to open.
            var multiSearcher = new MILMultiSearcher();
            cache.Add(key, multiSearcher); // add to cache

            // create new readers for new searcher
            foreach (string department in depts)
            {
                // Only departments not carried over from the previous searcher are opened here.
                if (!openReaders.ContainsKey(department))
                {
                    try
                    {
                        string path = getPath(department);

                        // Departments without an index directory are skipped, as are those whose
                        // directory or files vanish while opening. The searcher covers only what
                        // opened, and with nothing opened it searches an empty MultiReader.
                        if (Directory.Exists(path))
                        {
                            var noLockFactory = NoLockFactory.GetNoLockFactory();
                            var dir = FSDirectory.Open(new DirectoryInfo(path), noLockFactory);
                            var reader = IndexReader.Open(dir, true);
                            openReaders.Add(department, new Tuple<string, MILIndexReader>(path, new MILIndexReader(reader)));
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
            }

            // loop over open departments and create a multi searcher from them
            foreach (var kvp in openReaders)
            {
                string department = kvp.Key;
                string path = kvp.Value.Item1;
                MILIndexReader indexReader = kvp.Value.Item2;

                // add to MultiSearcher
                multiSearcher.AddDepartmentReader(department, path, indexReader);
            }

            // create the searcher now we have our collection
            multiSearcher.CreateSearcher();
            return multiSearcher;
        }

        /// <summary>
        /// </summary>
        /// <param name="departments"></param>
        /// <returns></returns>
        private static string CreateCacheKey(string[] departments)
        {
            // Sorts the caller's array in place, which also sets the order in which
            // CreateNewSearcher opens departments. Example: {"tools","audio"} becomes
            // {"audio","tools"}, giving the key "audio,tools".
            Array.Sort(departments);
            string key = string.Join(",", departments);
            return key;
        }

        [CanBeNull]
        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            SearchResultItem itemResult = null;

            // A zero ID is treated as no item and returns null without opening a searcher.
            if (retiredItemID == 0)
            {
                return null;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    // KeywordAnalyzer keeps the ID as one exact term, so only documents whose
                    // retired field equals the decimal's text form match.
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "retired", new KeywordAnalyzer());
                    Query retiredIdQuery = queryParser1.Parse(retiredItemID.ToString());

                    // a boolean query
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(retiredIdQuery, BooleanClause.Occur.MUST);

                    // Up to 100 hits are read, but only the first entry from HandleResults is
                    // returned. For a retired document that entry is the retired one, because
                    // HandleResult adds it before any store entries.
                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 100);

                    if (queryResult != null)
                    {
                        SearchResultItems results = HandleResults(searcher.Searcher, queryResult, false);
                        itemResult = results.Count > 0 ? results[0] : null;
                    }
                }
            }

            return itemResult;
        }

        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments,
                                            [NotNull] Action<SearchResultItem> callback)
        {
            // The lookup runs on the shared worker thread, and its result reaches the callback
            // through SysAction.RunAction.
            AddAsyncMethod(() => SysAction.RunAction(callback, GetRetiredItemByID(retiredItemID, departments)));
        }

        [CanBeNull]
        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly)
        {
            // Reuses GetItemsByID with no profile, which limits results to documents whose prm
            // field is 0. It then picks the first entry whose VendorID equals storeID.
            return FindStoreItem(GetItemsByID(itemID, departments, null, activeOnly), storeID);
        }

        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments,
                                          [NotNull] Action<SearchResultItem> callback, bool activeOnly)
        {
            GetItemsByIDAsync(itemID, departments, null,
                               items => SysAction.RunAction(callback, FindStoreItem(items, storeID)),
                               activeOnly);
        }

        [CanBeNull]
        private SearchResultItem FindStoreItem([NotNull] List<SearchResultItem> items, decimal storeID)
        {
            // The first match wins. Returns null when no entry has that VendorID, including when
            // the list is empty.
            foreach (SearchResultItem item in items)
            {
                if (item.VendorID == storeID)
                {
                    return item;
                }
            }

            return null;
        }

        [NotNull]
        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            ItemAttrs attrResult = null;

            // Returns null both for ID zero and when no document matches. A matching document
            // without item_attrs gives an empty ItemAttrs, and one whose attributes fail to load
            // gives null.
            if (itemID == 0)
            {
                return null;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer());
                    Query itemIdQuery = queryParser1.Parse(itemID.ToString());

                    // a boolean query
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(itemIdQuery, BooleanClause.Occur.MUST);

                    // Only the top hit is read, because the item ID is matched as one exact term.
                    ScoreDoc[] hits = searcher.Searcher.Search(mainQuery, 1).ScoreDocs;

                    if (hits.Length > 0)
                    {
                        attrResult = new ItemAttrs();

                        Document doc = searcher.Searcher.Doc(hits[0].doc);
                        string itemAttrs = doc.Get("item_attrs");
                        if (itemAttrs != null)
                        {
                            // The stored field text is converted to UTF-8 bytes because
                            // ItemAttrs.Load takes a byte array.
                            byte[] byteArray = Encoding.UTF8.GetBytes(itemAttrs);
                            if (!attrResult.Load(byteArray, false))
                            {
                                attrResult = null;
                            }
                        }
                    }
                }
            }

            return attrResult;
        }

        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments,
                                               [NotNull] Action<ItemAttrs> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemAttributesByID(itemID, departments)));
        }

        [NotNull]
        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            ItemAttrs attrResult = null;

            // Same lookup as GetItemAttributesByID, but on the retired field, with the same null
            // and empty-result rules.
            if (retiredID == 0)
            {
                return null;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "retired", new KeywordAnalyzer());
                    Query retiredIdQuery = queryParser1.Parse(retiredID.ToString());

                    // a boolean query
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(retiredIdQuery, BooleanClause.Occur.MUST);

                    ScoreDoc[] hits = searcher.Searcher.Search(mainQuery, 1).ScoreDocs;

                    if (hits.Length > 0)
                    {
                        attrResult = new ItemAttrs();

                        Document doc = searcher.Searcher.Doc(hits[0].doc);
                        string itemAttrs = doc.Get("item_attrs");
                        if (itemAttrs != null)
                        {
                            byte[] byteArray = Encoding.UTF8.GetBytes(itemAttrs);
                            if (!attrResult.Load(byteArray, false))
                            {
                                attrResult = null;
                            }
                        }
                    }
                }
            }

            return attrResult;
        }

        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments,
                                                      [NotNull] Action<ItemAttrs> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetRetiredItemAttributesByID(retiredID, departments)));
        }

        /// <summary>
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        [NotNull]
        public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID)
        {
            var resultList = new List<MILHierarchyRec>();
            // Parent 0, an incompatible version or a missing hierarchy index each give an empty
            // list. The && order makes GetHierarchySearcher run only after those checks pass, and
            // it must run before _hierarchySearcher is used below.
            if (parentID != 0 && IsVersionCompatible() && GetHierarchySearcher() != null)
            {
                var queryParser1 = new QueryParser(LUCENE_VERSION, "parent", new KeywordAnalyzer());
                Query queryParent = queryParser1.Parse(parentID.ToString());
                var mainQuery = new BooleanQuery();
                mainQuery.Add(queryParent, BooleanClause.Occur.MUST);
                var sortBy = new Sort(new SortField("name", SortField.STRING));

                // At most 10000 direct children are returned, and sorting by the name field as a
                // string replaces relevance order.
                TopFieldDocs queryResult = _hierarchySearcher.Search(mainQuery, filter: null, n: 10000, sort: sortBy);

                int hitCount = queryResult.ScoreDocs.Length;
                for (int i = 0; i < hitCount; i++)
                {
                    var newRec = new MILHierarchyRec();

                    Document doc = _hierarchySearcher.Doc(queryResult.ScoreDocs[i].doc);
                    decimal id;
                    // An ID that fails to parse leaves HierarchyID or ParentID at its default
                    // instead of skipping the record.
                    if (decimal.TryParse(doc.Get("item"), out id))
                    {
                        newRec.HierarchyID = id;
                    }

                    decimal parent;
                    if (decimal.TryParse(doc.Get("parent"), out parent))
                    {
                        newRec.ParentID = parent;
                    }

                    newRec.Name = doc.Get("name");
                    newRec.Type = doc.Get("type");
                    newRec.Cat = doc.Get("code");

                    resultList.Add(newRec);
                }
            }

            return resultList;
        }

        /// <summary>
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="callback"></param>
        public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemHierarchyByParent(parentID)));
        }

        /// <summary>
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByID(decimal itemID)
        {
            if (itemID != 0 && IsVersionCompatible() && GetHierarchySearcher() != null)
            {
                var queryParser1 = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer());
                Query queryItem = queryParser1.Parse(itemID.ToString());
                var mainQuery = new BooleanQuery();
                mainQuery.Add(queryItem, BooleanClause.Occur.MUST);

                // With no type filter, GetTopMILHierarchyRec turns the single hit into a record,
                // or returns null when there is no hit.
                ScoreDoc[] hits = _hierarchySearcher.Search(mainQuery, 1).ScoreDocs;
                return GetTopMILHierarchyRec(hits);
            }

            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="callback"></param>
        public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemHierarchyByID(itemID)));
        }

        /// <summary>
        /// </summary>
        /// <param name="type"></param>
        /// <param name="departments"></param>
        /// <returns></returns>
        [NotNull]
        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            // Produces one record per matching document, up to 10000, so a brand shared by several
            // items of the type appears several times.
            var resultList = new List<MILManufacturerRec>();

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "type_id", new KeywordAnalyzer());
                    Query queryManufacturer = queryParser1.Parse(type.ToString());
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryManufacturer, BooleanClause.Occur.MUST);

                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 10000);

                    int hitCount = queryResult.ScoreDocs.Length;
                    for (int i = 0; i < hitCount; i++)
                    {
                        var newRec = new MILManufacturerRec();

                        Document doc = searcher.Searcher.Doc(queryResult.ScoreDocs[i].doc);

                        decimal id;
                        if (decimal.TryParse(doc.Get("brand_id"), out id))
                        {
                            newRec.ID = id;
                        }

                        newRec.Name = doc.Get("manufacturer");

                        resultList.Add(newRec);
                    }
                }
            }

            return resultList;
        }

        public void GetManufacturersAsync(decimal type, [NotNull] string departments,
                                          [NotNull] Action<List<MILManufacturerRec>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetManufacturers(type, departments)));
        }

        [NotNull]
        public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
        {
            var items = new List<SearchResultItem>();

            // A null or empty code returns an empty list without opening a searcher.
            if (string.IsNullOrEmpty(upcCode))
            {
                return items;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "upc_code", new KeywordAnalyzer());
                    Query queryManufacturer = queryParser1.Parse(upcCode);
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryManufacturer, BooleanClause.Occur.MUST);
                    // Every item lookup that takes a profile also requires GetPremiumQuery. With
                    // no profile only non-premium documents match. With a profile, premium
                    // documents for that profile match, and so do non-premium documents not tagged
                    // with it.
                    mainQuery.Add(GetPremiumQuery(GetAnalyzer(), profile), MUST_OCCUR);

                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 100);

                    if (queryResult != null)
                    {
                        items = HandleResults(searcher.Searcher, queryResult, false).GetList();
                    }
                }
            }

            return items;
        }

        public void UPCSearchAsync([NotNull] string upcCode,
                                   [NotNull] string departments,
                                   string profile,
                                   [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, UPCSearch(upcCode, departments, profile)));
        }



        [NotNull]
        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly)
        {
            var itemResults = new List<SearchResultItem>();

            // A zero ID returns an empty list without searching.
            if (itemID == 0)
            {
                return itemResults;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    // item
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer());
                    Query queryItem = queryParser1.Parse(itemID.ToString());

                    // a boolean query
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryItem, BooleanClause.Occur.MUST);
                    var retiredIDQueryParser = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer());
                    // isRetired 0 keeps retired entries out, and activeOnly additionally requires
                    // isOS 0, which drops out-of-stock items.
                    Query q2 = retiredIDQueryParser.Parse("0");
                    mainQuery.Add(q2, BooleanClause.Occur.MUST);

                    if (activeOnly)
                    {
                        var outOfStockQueryParser = new QueryParser(LUCENE_VERSION, "isOS", new KeywordAnalyzer());
                        Query q3 = outOfStockQueryParser.Parse("0");
                        mainQuery.Add(q3, BooleanClause.Occur.MUST);
                    }

                    mainQuery.Add(GetPremiumQuery(GetAnalyzer(), profile), MUST_OCCUR);

                    // Up to 10000 documents are read, and all of their entries are kept, because
                    // HandleResults is called without the 100-entry cap.
                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 10000);

                    if (queryResult != null)
                    {
                        itemResults = HandleResults(searcher.Searcher, queryResult, false).GetList();
                    }
                }
            }

            return itemResults;
        }

        /// <summary>
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <param name="callback"></param>
        /// <param name="activeOnly">set to false if we don't want to EXCLUDE out of stock items</param>
        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile,
                                      [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly = true)
        {
            // activeOnly defaults to true here, so async callers that omit it exclude out-of-stock
            // items.
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemsByID(itemID, departments, profile, activeOnly)));
        }

        /// <summary>
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="brandID"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [NotNull]
        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            var items = new List<SearchResultItem>();

            // Both IDs must be non-zero; if either is 0 the result is an empty list.
            if (typeID == 0 || brandID == 0)
            {
                return items;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var mainQuery = new BooleanQuery();

                    // type id
                    var typeIDQueryParser = new QueryParser(LUCENE_VERSION, "type_id", new KeywordAnalyzer());
                    Query typeIDQuery = typeIDQueryParser.Parse(typeID.ToString());
                    mainQuery.Add(typeIDQuery, BooleanClause.Occur.MUST);

                    // brand id
                    var brandIDQueryParser = new QueryParser(LUCENE_VERSION, "brand_id", new KeywordAnalyzer());
                    Query brandIDQuery = brandIDQueryParser.Parse(brandID.ToString());
                    mainQuery.Add(brandIDQuery, BooleanClause.Occur.MUST);

                    // premium
                    mainQuery.Add(GetPremiumQuery(GetAnalyzer(), profile), MUST_OCCUR);

                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 10000);

                    if (queryResult != null)
                    {
                        items = HandleResults(searcher.Searcher, queryResult, false).GetList();
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="brandID"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <param name="callback"></param>
        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemsByTypeAndBrand(typeID, brandID, departments, profile)));
        }

        /// <summary>
        /// </summary>
        /// <param name="compCode"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [NotNull]
        public List<SearchResultItem> GetItemsByComponentCode([NotNull] string compCode, [NotNull] string departments, string profile)
        {
            var items = new List<SearchResultItem>();

            // An empty code returns an empty list. The code goes through
            // LuceneUtils.EscapeSearchString before parsing. Unlike GetItemsByID, out-of-stock
            // items are always excluded here.
            if (string.IsNullOrEmpty(compCode))
            {
                return items;
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    // comp code
                    var queryParser = new QueryParser(LUCENE_VERSION, "comp_code", new KeywordAnalyzer());
                    Query queryItem = queryParser.Parse(LuceneUtils.EscapeSearchString(compCode));

                    // a boolean query
                    var mainQuery = new BooleanQuery();

                    if (queryItem != null)
                    {
                        mainQuery.Add(queryItem, BooleanClause.Occur.MUST);
                    }

                    var retiredIDQueryParser = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer());
                    Query q2 = retiredIDQueryParser.Parse("0");
                    mainQuery.Add(q2, BooleanClause.Occur.MUST);

                    var outOfStockQueryParser = new QueryParser(LUCENE_VERSION, "isOS", new KeywordAnalyzer());
                    Query q3 = outOfStockQueryParser.Parse("0");
                    mainQuery.Add(q3, BooleanClause.Occur.MUST);
                    mainQuery.Add(GetPremiumQuery(GetAnalyzer(), profile), MUST_OCCUR);

                    IndexSearcher is1 = searcher.Searcher;
                    // HandleResults gets the same searcher the hits came from, because document
                    // numbers are valid only against the reader that produced them.
                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 10000);
                    return HandleResults(is1, queryResult, false).GetList();
                }
            }

            return new List<SearchResultItem>();
        }

        /// <summary>
        /// </summary>
        /// <param name="compCode"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <param name="callback"></param>
        public void GetItemsByComponentCodeAsync([NotNull] string compCode, [NotNull] string departments, string profile,
                                                 [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemsByComponentCode(compCode, departments, profile)));
        }

        /// <summary>
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [NotNull]
        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            var items = new List<SearchResultItem>();

            // Same query as GetItemsByID with activeOnly false: the item must not be retired,
            // stock status is not filtered, and the profile rule applies.
            if (itemID == 0)
            {
                return new List<SearchResultItem>();
            }

            using (MILMultiSearcher searcher = GetMultiSearcher(departments))
            {
                if (searcher != null)
                {
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer());
                    Query queryItem = queryParser1.Parse(itemID.ToString());
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryItem, BooleanClause.Occur.MUST);
                    var retiredIDQueryParser = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer());
                    Query q2 = retiredIDQueryParser.Parse("0");
                    mainQuery.Add(q2, BooleanClause.Occur.MUST);
                    mainQuery.Add(GetPremiumQuery(GetAnalyzer(), profile), MUST_OCCUR);

                    TopDocs queryResult = searcher.Searcher.Search(mainQuery, 10000);

                    if (queryResult != null)
                    {
                        List<SearchResultItem> repItems = HandleResults(searcher.Searcher, queryResult, false).GetList();

                        if (repItems != null)
                        {
                            items.AddRange(repItems);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <param name="callback"></param>
        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetReplacementItems(itemID, departments, profile)));
        }

        /// <summary>
        /// </summary>
        /// <param name="departments"></param>
        /// <returns></returns>
        [NotNull]
        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            // Reads depreciation records for the country's contents group, sorted by category and
            // then description, with at most 10000 records.
            var retVal = new List<MILDepreciationRec>();
            using (MILMultiSearcher searcher = GetMultiDepreciationSearcher(departments))
            {
                if (searcher != null)
                {
                    // group id
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "groupID", new KeywordAnalyzer());
                    // The group comes from XCMILPaths.Country, not from the country passed to the
                    // constructor.
                    decimal contentsGroupId = SearchResultItem.GetContentsGroupId(XCMILPaths.Country);
                    Query query1 = queryParser1.Parse(contentsGroupId.ToString());
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(query1, BooleanClause.Occur.MUST);
                    var sortBy = new Sort(new SortField("category", SortField.STRING), new SortField("description", SortField.STRING));

                    TopFieldDocs queryResult = searcher.Searcher.Search(mainQuery, filter: null, n: 10000, sort: sortBy);

                    int hitCount = queryResult.ScoreDocs.Length;
                    for (int i = 0; i < hitCount; i++)
                    {
                        Document doc = searcher.Searcher.Doc(queryResult.ScoreDocs[i].doc);

                        var newRec = new MILDepreciationRec();

                        decimal groupId;
                        if (decimal.TryParse(doc.Get("groupID"), out groupId))
                        {
                            newRec.GroupID = groupId;
                        }

                        decimal deprId;
                        if (decimal.TryParse(doc.Get("item"), out deprId))
                        {
                            newRec.DeprID = deprId;
                        }

                        decimal deprFactor;
                        // factor, cap and lifeExp are parsed with ApplicationData.DataCultureInfo,
                        // which fixes the decimal separator they are read with. groupID and item
                        // are parsed with the current culture.
                        if (decimal.TryParse(doc.Get("factor"), NumberStyles.Number, ApplicationData.DataCultureInfo, out deprFactor))
                        {
                            newRec.DeprFactor = deprFactor;
                        }

                        decimal parsedValue;

                        if (decimal.TryParse(doc.Get("cap"), NumberStyles.Number, ApplicationData.DataCultureInfo, out parsedValue))
                        {
                            newRec.DeprCap = parsedValue;
                        }

                        newRec.CatCode = doc.Get("category");
                        newRec.Description = doc.Get("description");
                        // Records built from the index always have IsAllOther false.
                        newRec.IsAllOther = false;

                        if (decimal.TryParse(doc.Get("lifeExp"), NumberStyles.Number, ApplicationData.DataCultureInfo, out parsedValue))
                        {
                            newRec.LifeExpectancy = parsedValue;
                        }

                        retVal.Add(newRec);
                    }
                }
            }

            return retVal;
        }

        public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetDeprList(departments)));
        }

        [NotNull]
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions,
                                                  int countSearchResults = 100,
                                                  MILStatusEnum status = MILStatusEnum.Both)
        {
            var items = new List<SearchResultItem>();

            // SearchDepartments chooses the cached searcher. countSearchResults limits how many
            // documents are fetched, and HandleResults then stops once 100 entries have been
            // produced.
            using (MILMultiSearcher searcher = GetMultiSearcher(searchOptions.SearchDepartments))
            {
                if (searcher != null)
                {
                    Searcher search = searcher.Searcher;
                    // SearchDoc returns null when the query could not be built or parsed, which
                    // leaves the empty list as the result.
                    TopDocs queryResult = SearchDoc(status, searchOptions, countSearchResults, search);

                    if (queryResult != null)
                    {
                        items = HandleResults(search, queryResult, true).GetList();
                    }
                }
            }

            return items;
        }

        public void DoMILSearchAsync([NotNull] SearchOptions searchOptions,
                                     [NotNull] Action<List<SearchResultItem>> callback,
                                     int countSearchResults = 100,
                                     MILStatusEnum status = MILStatusEnum.Both)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, DoMILSearch(searchOptions, countSearchResults, status)));
        }

        /// <summary>
        /// </summary>
        /// <param name="searchText"></param>
        /// <param name="searchCat"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [NotNull]
        public List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, [CanBeNull] string searchCat,
                                                        [NotNull] string departments, string profile)
        {
            var options = new SearchOptions();

            options.SearchString = searchText;
            options.SearchCategory = searchCat;
            options.SearchDepartments = departments;
            options.ProfileCode = profile;

            // Autocomplete fetches only the top 6 documents and asks for active items; on a
            // non-server instance GetSearchQuery forces Active anyway.
            return DoMILSearch(options, countSearchResults: 6, status: MILStatusEnum.Active);
        }

        /// <summary>
        /// </summary>
        /// <param name="searchText"></param>
        /// <param name="searchCat"></param>
        /// <param name="departments"></param>
        /// <param name="profile"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, [CanBeNull] string searchCat,
                                                                  [NotNull] string departments, string profile,
                                                                  [NotNull] Action<List<SearchResultItem>> callback)
        {
            // IsCancelled is shared between the queued action and CancelAutoCompleteItems. It is
            // checked before the search and again after it, so a cancel that arrives while the
            // search runs suppresses the callback.
            var milSearchAsyncHandle = new MILSearchCancellationHandle { IsCancelled = false };

            milSearchAsyncHandle.Handle = AddAsyncMethod(() =>
            {
                if (milSearchAsyncHandle.IsCancelled)
                {
                    return;
                }

                List<SearchResultItem> items = AutoCompleteItems(searchText, searchCat, departments, profile);

                if (milSearchAsyncHandle.IsCancelled)
                {
                    return;
                }

                // Marking the handle cancelled before the callback makes a later
                // CancelAutoCompleteItems call on a finished search return at once.
                milSearchAsyncHandle.IsCancelled = true;
                SysAction.RunAction(callback, items);
            });

            return milSearchAsyncHandle;
        }

        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            if (handle == null || handle.IsCancelled)
            {
                return;
            }

            // Setting the flag is what stops the queued action. The branch below runs only when
            // Handle holds a CancellationToken.
            handle.IsCancelled = true;

            if (handle.Handle is CancellationToken)
            {
                var token = (CancellationToken)handle.Handle;
                CancelAsyncMethod(token);
            }
        }

        /// <summary>
        /// Returns an empty result. These virtual members can be overridden by derived classes.
        /// </summary>
        [NotNull]
        public virtual MILSearchResult DoSearchForHigherScoreNormalItem(decimal retiredItemId, [NotNull] FeatureSearchOptions options)
        {
            return new MILSearchResult();
        }
        
        public virtual void DoSearchForHigherScoreNormalItemAsync(decimal retiredItemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            // The callback gets an empty result straight away, without going through the worker
            // queue.
            SysAction.RunAction(callback, new MILSearchResult());
        }

        [NotNull]
        public virtual MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] FeatureSearchOptions options)
        {
            return new MILSearchResult();
        }
        
        public virtual void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            SysAction.RunAction(callback, new MILSearchResult());
        }

        [NotNull]
        public virtual MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions,
                                                  int countSearchResults = 100,
                                                  MILStatusEnum status = MILStatusEnum.Both)
        {
            // Like DoMILSearch, but it uses the FeatureSearchOptions overload of SearchDoc, which
            // can filter by type hierarchy. The results are copied into a SearchResultItems
            // wrapped in MILSearchResult.
            var searchResults = new SearchResultItems();
            var items = new List<SearchResultItem>();

            using (MILMultiSearcher searcher = GetMultiSearcher(searchOptions.SearchDepartments))
            {
                if (searcher != null)
                {
                    Searcher search = searcher.Searcher;
                    // CurrentHierarchyLevel is passed as the type ID. When it is 0, SearchDoc
                    // resolves a type from the search category and selector.
                    TopDocs queryResult = SearchDoc(status, searchOptions, countSearchResults, search, searchOptions.CurrentHierarchyLevel);

                    if (queryResult != null)
                    {
                        items = HandleResults(search, queryResult, true).GetList();
                    }
                }
            }

            foreach (SearchResultItem item in items)
            {
                searchResults.Add(item);
            }

            return new MILSearchResult { SearchResults = searchResults };
        }

        public virtual void DoMILFeatureSearchAsync([NotNull] FeatureSearchOptions searchOptions,
                                             [NotNull] Action<MILSearchResult> callback,
                                             int countSearchResults = 100,
                                             MILStatusEnum status = MILStatusEnum.Both)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, DoMILFeatureSearch(searchOptions, countSearchResults, status)));
        }

        /// <summary>
        /// </summary>
        /// <param name="category"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByCatSel([CanBeNull] string category, [CanBeNull] string selector)
        {
            // Without a category the result is null; without a selector the lookup falls back to
            // the category-only search.
            if (IsVersionCompatible() && GetHierarchySearcher() != null)
            {
                if (!string.IsNullOrEmpty(category))
                {
                    if (string.IsNullOrEmpty(selector))
                    {
                        return GetItemHierarchyByCat(category);
                    }

                    // Plus and minus signs are removed before the selector is matched as an exact
                    // code, e.g. "A+1-" becomes "A1".
                    selector = selector.Replace("+", "").Replace("-", "");

                    // try to find a unique combo of category and selector
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "gparent_code", new KeywordAnalyzer());
                    // The category must match the record's gparent_code and the selector its own
                    // code. If no record matches that pair, the lookup falls back to
                    // GetItemHierarchyByCat.
                    Query queryCategory = queryParser1.Parse(category);
                    queryParser1 = new QueryParser(LUCENE_VERSION, "code", new KeywordAnalyzer());
                    Query querySelector = queryParser1.Parse(selector);
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryCategory, BooleanClause.Occur.MUST);
                    mainQuery.Add(querySelector, BooleanClause.Occur.MUST);

                    ScoreDoc[] hits = _hierarchySearcher.Search(mainQuery, 1).ScoreDocs;

                    MILHierarchyRec hierarchyRec = GetTopMILHierarchyRec(hits);

                    if (hierarchyRec == null)
                    {
                        return GetItemHierarchyByCat(category);
                    }

                    return hierarchyRec;
                }
            }

            return null;
        }

        [CanBeNull]
        private MILHierarchyRec GetItemHierarchyByCat(string category)
        {
            // Looks at up to 10 records whose code equals the category and keeps the first whose
            // type is DEPARTMENT, so lower-level records that share the code are passed over.
            if (IsVersionCompatible() && GetHierarchySearcher() != null)
            {
                if (!string.IsNullOrEmpty(category))
                {
                    // If no selector then we do single category search for hierarchy type DEPARTMENT (just cat code)
                    var queryParser1 = new QueryParser(LUCENE_VERSION, "code", new KeywordAnalyzer());
                    Query queryCategory = queryParser1.Parse(category);
                    var mainQuery = new BooleanQuery();
                    mainQuery.Add(queryCategory, BooleanClause.Occur.MUST);

                    ScoreDoc[] hits = _hierarchySearcher.Search(mainQuery, 10).ScoreDocs;
                    MILHierarchyRec hierarchyRec = GetTopMILHierarchyRec(hits, HierarchyType.DEPARTMENT);

                    return hierarchyRec;
                }
            }

            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="category"></param>
        /// <param name="selector"></param>
        /// <param name="callback"></param>
        public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector,
                                                  [NotNull] Action<MILHierarchyRec> callback)
        {
            AddAsyncMethod(() => SysAction.RunAction(callback, GetItemHierarchyByCatSel(category, selector)));
        }

        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            // The check runs on the calling thread, and the callback is invoked before this method
            // returns. The result is false when the version check fails or the list file is
            // missing.
            bool hasRequiredAttributes = false;

            if (IsVersionCompatible())
            {
                lock (_lock)
                {
                    //if not set load required attributes
                    if (_requiredAttributeTypeIds == null)
                    {
                        // The list is read once and kept for the lifetime of the instance. While
                        // the file is absent the field stays null, and the file is looked for
                        // again on the next call.
                        string tempPaths1 = XCMILPaths.GetRequiredAttributesFilePath();

                        if (File.Exists(tempPaths1))
                        {
                            decimal parseTemp;
                            // The file holds comma-separated type IDs, and an entry that does not
                            // parse becomes 0, e.g. "5,x,7" yields {5, 0, 7}.
                            _requiredAttributeTypeIds = new HashSet<decimal>(File.ReadAllText(tempPaths1).Split(',').Select((typeString, typeInt) => decimal.TryParse(typeString, out parseTemp) ? parseTemp : 0));
                        }//end of if file.exists                                                        
                    }//end of if requiredattributetypeids==null

                    if (_requiredAttributeTypeIds != null)
                    {
                        hasRequiredAttributes = _requiredAttributeTypeIds.Contains(typeId);
                    }//end of if null!
                }
            }

            SysAction.RunAction(callback, hasRequiredAttributes);
        }

        /// <summary>
        /// Returns empty feature data unless a derived class overrides it; the async form calls the
        /// callback straight away.
        /// </summary>
        public virtual FeatureInfos GetFeatureDataByTypeID(decimal typeId)
        {
            return new FeatureInfos();
        }

        public virtual void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback)
        {
            SysAction.RunAction(callback, new FeatureInfos());
        }

        #endregion

        #region protected Methods

        /// <summary>
        /// </summary>
        /// <param name="searcher"></param>
        /// <param name="topDocs"></param>
        /// <param name="useMaxResults"></param>
        /// <returns></returns>
        [NotNull]
        protected SearchResultItems HandleResults([NotNull] Searcher searcher, [NotNull] TopDocs topDocs, bool useMaxResults)
        {
            int currentDoc = 0;
            int resultCount = 0;
            int maxCount = topDocs.ScoreDocs.Length;
            var items = new SearchResultItems();

            // Walks the hits in score order and expands each document into entries. With
            // useMaxResults, the walk stops once 100 entries exist, but the count is checked only
            // between documents, so one document can push past the cap. Example: at 99 entries, a
            // retired document with three store entries ends at 103.
            while (currentDoc < maxCount && (!useMaxResults || resultCount < 100))
            {
                // limit results
                ScoreDoc scoreDoc = topDocs.ScoreDocs[currentDoc];
                Document doc = searcher.Doc(scoreDoc.doc);
                HandleResult(doc, ref items, ref resultCount);
                currentDoc += 1;
            }

            return items;
        }

        /// <summary>
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="infos"></param>
        /// <param name="resultCount"></param>
        protected void HandleResult([NotNull] Document doc, [NotNull] ref SearchResultItems infos, ref int resultCount)
        {
            // item attributes
            var attrs = new ItemAttrs();
            // The attributes are parsed once and copied into every entry built from this document;
            // a missing field leaves them empty. One document can give a retired entry, store
            // entries, both or neither.
            string itemAttrs = doc.Get("item_attrs");
            if (!string.IsNullOrEmpty(itemAttrs))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(itemAttrs);
                attrs.Load(byteArray, false);
            }

            // is retired item ?
            decimal retiredRec;
            // A positive retired value marks a retired item, and the entry points its drill-down
            // at that retired ID. A missing, unparsable or zero value skips this block.
            if (decimal.TryParse(doc.Get("retired"), out retiredRec) && retiredRec > 0)
            {
                // create the result
                var newItem = new SearchResultItem();

                newItem.IsMILItemInfo = true;
                decimal itemId;
                if (decimal.TryParse(doc.Get("item"), out itemId))
                {
                    newItem.ItemID = itemId;
                }

                newItem.DrillDownType = SearchResultItem.DrillDownEnum.RetiredItem;
                newItem.DrillDownItemID = retiredRec;

                newItem.DepartmentName = doc.Get("department");
                newItem.Description = doc.Get("description");
                // Type is filled from the item field, so it holds the same value as ItemID, in
                // text form.
                newItem.Type = doc.Get("item");
                newItem.Category = doc.Get("cat_code");
                newItem.Selector = doc.Get("sel_code");
                newItem.ComponentCode = doc.Get("comp_code");
                newItem.Manufacturer = doc.Get("manufacturer");
                newItem.Model = doc.Get("model");

                decimal groupId;
                if (decimal.TryParse(doc.Get("groupID"), out groupId))
                {
                    newItem.GroupID = groupId;
                }

                newItem.ReplacementModel = doc.Get("rModel");
                newItem.ReplacementManufacturer = doc.Get("rMan");
                newItem.ReplacementDescription = doc.Get("rDesc");
                newItem.IsLowestPrice = doc.Get("is_low_price") == "1";

                string strPrice = doc.Get("vis_item_price");
                double price;
                // Price is set only when vis_item_price is present and converts through
                // SysConvert.StringToDouble; otherwise it keeps its default.
                if (!string.IsNullOrEmpty(strPrice) && SysConvert.StringToDouble(strPrice, out price))
                {
                    newItem.Price = price;
                }

                newItem.Attributes.Assign(attrs);
                newItem.Source = SearchResultItem.SourceEnum.MIL;
                infos.Add(newItem);

                resultCount += 1;
            }

            // store items
            string storeItems = doc.Get("store_items");
            // store_items holds a serialized SearchResultItems list. Each stored entry is tagged
            // as MIL, given the document's attributes and low-price flag, and counted toward the
            // entry cap.
            if (!string.IsNullOrEmpty(storeItems))
            {
                // store
                var stores = new SearchResultItems();
                byte[] byteArray = Encoding.UTF8.GetBytes(storeItems);
                stores.Load(byteArray, false);

                SearchResultItem store;
                // GetFirst and GetNext walk the parsed list, so an empty list adds nothing.
                if (stores.GetFirst(out store))
                {
                    do
                    {
                        store.IsMILItemInfo = true;
                        store.Source = SearchResultItem.SourceEnum.MIL;
                        store.Attributes.Assign(attrs);
                        store.IsLowestPrice = doc.Get("is_low_price") == "1";
                        infos.Add(store);
                        resultCount += 1;
                    }
                    while (stores.GetNext(ref store));
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="status"></param>
        /// <param name="searchOptions"></param>
        /// <param name="countSearchResults"></param>
        /// <param name="searcher"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        [CanBeNull]
        protected TopDocs SearchDoc(MILStatusEnum status, [NotNull] FeatureSearchOptions searchOptions, int countSearchResults, [NotNull] Searcher searcher, decimal typeId)
        {
            // A type ID of 0 means none was chosen, so the category and selector are used to find
            // a hierarchy record. If none is found, typeId stays 0 and the query falls back to the
            // category code filter.
            if (typeId == 0)
            {
                MILHierarchyRec hierarchyRec = GetItemHierarchyByCatSel(searchOptions.SearchCategory, searchOptions.SearchSelector);
                if (hierarchyRec != null) typeId = hierarchyRec.HierarchyID;
            }

            Query searchQuery = GetSearchQuery(status, searchOptions, typeId);

            return SearchDoc(searchQuery, countSearchResults, searcher);
        }

        [CanBeNull]
        protected TopDocs SearchDoc(MILStatusEnum status, [NotNull] SearchOptions searchOptions, int countSearchResults,
                                    [NotNull] Searcher searcher)
        {
            Query searchQuery = GetSearchQuery(status, searchOptions);

            return SearchDoc(searchQuery, countSearchResults, searcher);
        }

        /// <summary>
        /// </summary>
        /// <param name="searchQuery"></param>
        /// <param name="countSearchResults"></param>
        /// <param name="searcher"></param>
        /// <returns></returns>
        [CanBeNull]
        protected TopDocs SearchDoc([CanBeNull] Query searchQuery, int countSearchResults, [NotNull] Searcher searcher)
        {
            TopDocs queryResult = null;
            if (searchQuery != null)
            {
                try
                {
                    // Only ParseException is caught and logged, which gives null; other exceptions
                    // from the search reach the caller.
                    queryResult = searcher.Search(searchQuery, countSearchResults);
                }
                catch (ParseException ex)
                {
                    Log.WriteLog(LogLevel.Message, ex.Message);
                }
            }

            return queryResult;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        [NotNull]
        protected Analyzer GetAnalyzer()
        {
            lock (_getAnalyzerLock)
            {
                // Built once and shared by all queries. The listed fields use KeywordAnalyzer so
                // their terms stay whole: partial, isRetired, cat_code, prm and vpf_profile.
                // manufacturer uses XStandardAnalyzer, and every other field falls back to
                // XPorterStandardAnalyzer.
                if (_analyzerCache == null)
                {
                    var defaultAnalyzer = new KeywordAnalyzer();
                    var keywordWrapper = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
                    keywordWrapper.AddAnalyzer("partial", defaultAnalyzer);
                    keywordWrapper.AddAnalyzer("manufacturer", new XStandardAnalyzer());
                    keywordWrapper.AddAnalyzer("partial", defaultAnalyzer);
                    keywordWrapper.AddAnalyzer("isRetired", defaultAnalyzer);
                    keywordWrapper.AddAnalyzer("cat_code", defaultAnalyzer);
                    keywordWrapper.AddAnalyzer("prm", defaultAnalyzer);
                    keywordWrapper.AddAnalyzer("vpf_profile", defaultAnalyzer);
                    _analyzerCache = keywordWrapper;
                }

                return _analyzerCache;
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="searchString"></param>
        protected void AddSearchStringQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string searchString)
        {
            // For finding number based description transposition
            string itemNumber;
            // SplitOutModel separates an item number from the rest of the text, and both parts are
            // cleaned before they are parsed. The number becomes a required match on partial, and
            // the remaining words become optional clauses across the descriptive fields.
            var cleanedString = IDbUtils.SplitOutModel(searchString, out itemNumber).ToLower();
            itemNumber = LuceneUtils.CleanModelString(itemNumber, true);
            cleanedString = LuceneUtils.CleanSearchString(cleanedString);

            Query q1 = null;
            // When a number was found, every result must contain it in partial.
            if (itemNumber.Length > 0)
            {
                var queryParser1 = new QueryParser(LUCENE_VERSION, "partial", analyzer);
                q1 = queryParser1.Parse(itemNumber.ToLower());
                requiredQueries.Add(q1, MUST_OCCUR);
            }

            if (cleanedString.Length > 0)
            {
                // The words are searched in all six fields at once. Because optionalQueries holds
                // only SHOULD clauses, a document must match at least one of them once
                // CombineQueries makes the group required.
                var queryParser2 = new MultiFieldQueryParser(LUCENE_VERSION, new[] { "whole", "department", "category", "type", "wholeS", "manufacturer" }, analyzer, _searchQueryBoosts);
                Query q2 = queryParser2.Parse(cleanedString);
                optionalQueries.Add(q2, SHOULD_OCCUR);

                if (q1 == null)
                {
                    // Since "q1" is null, try to parse search string again, but this time clean it as model string
                    cleanedString = LuceneUtils.CleanModelString(cleanedString, true);
                    // With no separate number, the whole cleaned text is also tried as a model
                    // string on partial. A match in either the text fields or partial then
                    // satisfies the optional group.
                    var queryParser3 = new QueryParser(LUCENE_VERSION, "partial", analyzer);
                    q1 = queryParser3.Parse(cleanedString);
                    optionalQueries.Add(q1, SHOULD_OCCUR);
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="brand"></param>
        protected void AddBrandQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string brand)
        {
            if (!string.IsNullOrEmpty(brand))
            {
                var queryParser2 = new QueryParser(LUCENE_VERSION, "manufacturer", new XStandardAnalyzer());
                // The brand is wrapped in quotes to form a phrase query, so its words must appear
                // together in manufacturer. Boost 0 keeps this filter from affecting the score.
                Query q2 = queryParser2.Parse(string.Format("\"{0}\"", brand));
                q2.SetBoost(0f);
                requiredQueries.Add(q2, MUST_OCCUR);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="vendor"></param>
        protected void AddVendorQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string vendor)
        {
            if (!string.IsNullOrEmpty(vendor))
            {
                // Same phrase filter as the brand, but on vendor_name, and it likewise adds
                // nothing to the score.
                var queryParser2 = new QueryParser(LUCENE_VERSION, "vendor_name", new XStandardAnalyzer());
                Query q2 = queryParser2.Parse(string.Format("\"{0}\"", vendor));
                q2.SetBoost(0f);
                requiredQueries.Add(q2, MUST_OCCUR);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="beginPriceRange"></param>
        /// <param name="endPriceRange"></param>
        protected void AddPriceRangeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, decimal beginPriceRange, decimal endPriceRange)
        {
            string beginValue = LuceneUtils.PadForNumber(beginPriceRange);
            // An end of 0 means no upper limit. Both ends are inclusive and compared as text terms
            // of item_price, which is why both values go through LuceneUtils.PadForNumber; the
            // open upper bound is the literal "9999999999".
            string endValue = endPriceRange == 0 ? "9999999999" : LuceneUtils.PadForNumber(endPriceRange);

            var rangeQuery = new TermRangeQuery("item_price", beginValue, endValue, true, true);
            rangeQuery.SetBoost(0f);
            requiredQueries.Add(rangeQuery, MUST_OCCUR);
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="status"></param>
        protected void AddStatusQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, MILStatusEnum status)
        {
            // Both adds no clause, so retired and active documents both match.
            if (status != MILStatusEnum.Both)
            {
                var queryParseStatus = new QueryParser(LUCENE_VERSION, "isRetired", new KeywordAnalyzer());
                // Retired maps to isRetired "1", and every other status except Both maps to "0".
                Query querytatus = queryParseStatus.Parse(status == MILStatusEnum.Retired ? "1" : "0");
                querytatus.SetBoost(0f);
                requiredQueries.Add(querytatus, MUST_OCCUR);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="excludeOutOfStock"></param>
        protected void AddOutOfStockQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, [NotNull] Analyzer analyzer, bool excludeOutOfStock)
        {
            // False adds nothing, so out-of-stock items stay in the results.
            if (excludeOutOfStock)
            {
                var queryParseOutOfStock = new QueryParser(LUCENE_VERSION, "isOS", analyzer);
                Query queryOutOfStock = queryParseOutOfStock.Parse("0");
                queryOutOfStock.SetBoost(0f);
                requiredQueries.Add(queryOutOfStock, MUST_OCCUR);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="typeId"></param>
        /// <param name="catCode"></param>
        protected void AddTypeIdQueryAndCatCodeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, decimal typeId, string catCode)
        {
            // A type of 0, or the contents group ID for _countryType, uses the category code
            // filter instead of the type tree.
            if (typeId != 0 && typeId != SearchResultItem.GetContentsGroupId(_countryType))
            {
                // Find all child types, and execute search by type on each of them and on the type itself
                List<decimal> idList = GetAllChildIds(typeId);
                // Example: type 10 with children 11 and 12, where 11 has child 13, gives the IDs
                // 11, 12, 13 and then 10. A document matches if its type_id is any of them.
                idList.Add(typeId);
                var innerBooleanQuery = new BooleanQuery();
                // Requires at least one listed type_id to match, and the zero boosts keep these
                // clauses out of the score.
                innerBooleanQuery.SetMinimumNumberShouldMatch(1);

                foreach (decimal id in idList)
                {
                    var queryTypeParse = new QueryParser(LUCENE_VERSION, "type_id", analyzer);
                    Query parseTypeQuery = queryTypeParse.Parse(id.ToString());
                    parseTypeQuery.SetBoost(0f);
                    innerBooleanQuery.Add(parseTypeQuery, SHOULD_OCCUR);
                }

                requiredQueries.Add(innerBooleanQuery, BooleanClause.Occur.MUST);
            }
            else
            {
                AddCatCodeQuery(optionalQueries, requiredQueries, analyzer, catCode);
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="profile"></param>
        protected void AddPremuimQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string profile)
        {
            // The premium clause is required for every free-text search, whether or not a profile
            // is given.
            requiredQueries.Add(GetPremiumQuery(analyzer, profile), MUST_OCCUR);
        }

        /// <summary>
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [NotNull]
        protected Query GetPremiumQuery(Analyzer analyzer, string profile)
        {
            // With a profile, the query matches premium documents (prm 1) tagged with that
            // profile, or non-premium documents (prm 0) not tagged with it. Example: profile P
            // shows premium items for P and ordinary items, but hides ordinary items tagged for P.
            if (!string.IsNullOrEmpty(profile))
            {
                var profileKeywordParser = new QueryParser(LUCENE_VERSION, "prm", analyzer);
                var profileParser = new QueryParser(LUCENE_VERSION, "vpf_profile", analyzer);
                Query premium1 = profileKeywordParser.Parse("1");
                Query nonPremium = profileKeywordParser.Parse("0");
                Query profileQuery = profileParser.Parse(profile);

                var boolInnerPremium = new BooleanQuery();
                var boolInnerNonPremium = new BooleanQuery();

                boolInnerPremium.Add(premium1, MUST_OCCUR);
                boolInnerPremium.Add(profileQuery, MUST_OCCUR);
                boolInnerNonPremium.Add(nonPremium, MUST_OCCUR);
                // A BooleanQuery made only of MUST_NOT clauses matches nothing in Lucene, which is
                // why the exclusion is paired with the prm 0 clause.
                boolInnerNonPremium.Add(profileQuery, BooleanClause.Occur.MUST_NOT);

                var boolOuter = new BooleanQuery();
                boolOuter.Add(boolInnerPremium, SHOULD_OCCUR);
                boolOuter.Add(boolInnerNonPremium, SHOULD_OCCUR);

                return boolOuter;
            }

            // With no profile, only non-premium documents match.
            var queryParser1 = new QueryParser(LUCENE_VERSION, "prm", analyzer);
            Query q1 = queryParser1.Parse("0");
            return q1;
        }

        [NotNull]
        private List<decimal> GetAllChildIds(decimal typeId)
        {
            // Recurses down the hierarchy with one query per node and stops at nodes without
            // children. Union removes duplicates, so a node reached twice is listed once. If the
            // hierarchy index is unavailable, GetItemHierarchyByParent returns nothing, which also
            // ends the recursion.
            List<MILHierarchyRec> hierarchyRec = GetItemHierarchyByParent(typeId);
            decimal[] typeIds = hierarchyRec.Select(rec => rec.HierarchyID).ToArray();
            return typeIds.Union(typeIds.SelectMany(GetAllChildIds)).ToList();
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <param name="analyzer"></param>
        /// <param name="catCode"></param>
        protected void AddCatCodeQuery(BooleanQuery optionalQueries, BooleanQuery requiredQueries, Analyzer analyzer, string catCode)
        {
            if (!string.IsNullOrEmpty(catCode))
            {
                // The code is upper-cased for an exact KeywordAnalyzer match, and "USR" in any
                // case adds no filter.
                catCode = catCode.ToUpper();
                if (catCode != "USR")
                {
                    // explicit category
                    var queryCategoryParser = new QueryParser(LUCENE_VERSION, "cat_code", new KeywordAnalyzer());
                    Query queryCategory = queryCategoryParser.Parse(catCode);
                    queryCategory.SetBoost(0f);
                    requiredQueries.Add(queryCategory, MUST_OCCUR);
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="optionalQueries"></param>
        /// <param name="requiredQueries"></param>
        /// <returns></returns>
        protected Query CombineQueries(BooleanQuery optionalQueries, BooleanQuery requiredQueries)
        {
            // No clauses at all matches every document, and when only one side has clauses it is
            // returned alone. Otherwise both sides become required, so a document must pass every
            // filter and match at least one optional clause. Example: text "drill" plus a category
            // needs both the category and a text hit.
            if (optionalQueries.Clauses().Count == 0 && requiredQueries.Clauses().Count == 0)
            {
                return new MatchAllDocsQuery();
            }

            if (optionalQueries.Clauses().Count == 0)
            {
                return requiredQueries;
            }

            if (requiredQueries.Clauses().Count == 0)
            {
                return optionalQueries;
            }

            var q = new BooleanQuery();
            q.Add(optionalQueries, BooleanClause.Occur.MUST);
            q.Add(requiredQueries, BooleanClause.Occur.MUST);
            return q;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public string[] GetAllDepartments()
        {
            // Department names are the lower-cased names of the directories under the country's
            // search path, except the hierarchy directory.
            var ret = new List<string>();
            try
            {
                string[] dirs = Directory.GetDirectories(XCMILPaths.LuceneIndexCountrySearchPath);

                var xcmilDeps = new List<string>(dirs);

                XCMILDepartmentsDoc countryXcmilDepts = null;
                // On a client with configured departments, a directory is kept only if a
                // department's ID equals its name, that department's DoAction is set, and its base
                // data path is non-empty. On a server, or without that configuration, every
                // directory counts.
                if (!IsServer && CoreState != null) { countryXcmilDepts = CoreState.XCOptions.LocalSearchDepartments.GetCountryDepartments(XCMILPaths.Country); }

                foreach (string dir in xcmilDeps)
                {
                    string dirName = Path.GetFileName(dir).ToLower();

                    if (dirName != "Hierarchy".ToLower())
                    {
                        if (!IsServer && CoreState != null && countryXcmilDepts != null)
                        {
                            foreach (XCMILDepartmentDoc xcmilDept in countryXcmilDepts)
                            {
                                if (dirName == xcmilDept.ID && xcmilDept.DoAction)
                                {
                                    string testPath = XCMILPaths.GetBaseDataPath(dirName, false);
                                    if (!string.IsNullOrEmpty(testPath))
                                    {
                                        ret.Add(dirName);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ret.Add(dirName);
                        }
                    }
                }
            }
            catch
            {
                // Ignore
            }

            // Any failure, such as a missing country directory, ends the scan and returns the
            // names gathered so far, possibly none.
            return ret.ToArray();
        }

        #endregion

        #region private Methods

        /// <summary>
        /// </summary>
        /// <param name="status"></param>
        /// <param name="searchOptions"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        [CanBeNull]
        private Query GetSearchQuery(MILStatusEnum status, [NotNull] FeatureSearchOptions searchOptions, decimal typeId)
        {
            Analyzer analyzer = GetAnalyzer();

            try
            {
                var optionalQueries = new BooleanQuery();
                var requiredQueries = new BooleanQuery();
                // A zero boost means the filters only decide which documents match, leaving the
                // score to the text clauses.
                requiredQueries.SetBoost(0f);

                // Clients always search active items; only a server uses the caller's status.
                if (!IsServer)
                {
                    status = MILStatusEnum.Active;
                }

                AddSearchStringQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchString);
                AddStatusQuery(optionalQueries, requiredQueries, analyzer, status);
                AddTypeIdQueryAndCatCodeQuery(optionalQueries, requiredQueries, analyzer, typeId, searchOptions.SearchCategory);
                // ShowOnlyActive controls the out-of-stock filter.
                AddOutOfStockQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ShowOnlyActive);
                
                AddPremuimQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ProfileCode);
                // A price filter is added only when at least one bound is non-zero.
                if (searchOptions.BeginPriceRange != 0 || searchOptions.EndPriceRange != 0)
                {
                    AddPriceRangeQuery(optionalQueries, requiredQueries, analyzer, searchOptions.BeginPriceRange, searchOptions.EndPriceRange);
                }

                return CombineQueries(optionalQueries, requiredQueries);
            }
            catch (ParseException ex)
            {
                // A parse failure is logged and the method returns null, which SearchDoc turns
                // into no results.
                Log.WriteLog(LogLevel.Message, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="status"></param>
        /// <param name="searchOptions"></param>
        /// <returns></returns>
        [CanBeNull]
        private Query GetSearchQuery(MILStatusEnum status, [NotNull] SearchOptions searchOptions)
        {
            Analyzer analyzer = GetAnalyzer();

            try
            {
                var optionalQueries = new BooleanQuery();
                var requiredQueries = new BooleanQuery();
                requiredQueries.SetBoost(0f);

                // Here the search text is added before the status is forced, which gives the same
                // query as the feature version, since the clauses are independent.
                AddSearchStringQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchString);

                if (!IsServer)
                {
                    status = MILStatusEnum.Active;
                }

                AddStatusQuery(optionalQueries, requiredQueries, analyzer, status);
                AddCatCodeQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchCategory);

                // At most one of the brand, vendor or price filters applies, chosen by FilterType.
                // For PRICE with both bounds 0, the range runs from padded 0 to the open upper
                // bound.
                switch (searchOptions.FilterType)
                {
                    case SearchOptions.SearchFilterType.BRAND: AddBrandQuery(optionalQueries, requiredQueries, analyzer, searchOptions.Brand); break;
                    case SearchOptions.SearchFilterType.VENDOR: AddVendorQuery(optionalQueries, requiredQueries, analyzer, searchOptions.Vendor); break;
                    case SearchOptions.SearchFilterType.PRICE: AddPriceRangeQuery(optionalQueries, requiredQueries, analyzer, searchOptions.BeginPriceRange, searchOptions.EndPriceRange); break;
                }


                AddPremuimQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ProfileCode);

                return CombineQueries(optionalQueries, requiredQueries);
            }
            catch (ParseException ex)
            {
                Log.WriteLog(LogLevel.Message, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="scoreDocs"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [CanBeNull]
        private MILHierarchyRec GetTopMILHierarchyRec([NotNull]ScoreDoc[] scoreDocs, HierarchyType type = HierarchyType.UNSPECIFIED)
        {
            if (scoreDocs.Length > 0)
            {
                // The query is lazy: FirstOrDefault loads documents in score order only until it
                // finds one whose type matches. With UNSPECIFIED, only the top hit is read.
                IEnumerable<Document> docs =
                    from sd in scoreDocs
                    let doc = _hierarchySearcher.Doc(sd.doc)
                    let t = doc.Get("type")
                    where type == HierarchyType.UNSPECIFIED || t == type.ToString()
                    select doc;

                var hierarchyRec = new MILHierarchyRec();

                Document docFirst = docs.FirstOrDefault();
                // Null when no hit has the requested type.
                if (docFirst == null)
                {
                    return null;
                }

                decimal id;
                if (decimal.TryParse(docFirst.Get("item"), out id))
                {
                    hierarchyRec.HierarchyID = id;
                }

                decimal parent;
                if (decimal.TryParse(docFirst.Get("parent"), out parent))
                {
                    hierarchyRec.ParentID = parent;
                }

                hierarchyRec.Name = docFirst.Get("name");
                hierarchyRec.Type = docFirst.Get("type");
                hierarchyRec.Cat = docFirst.Get("code");
                return hierarchyRec;
            }

            return null;
        }
        #endregion

        #region Cleanup functions

        /// <summary>
        /// Removes any reference to currently cached readers/searchers and disposes them
        /// Use this function to remove any cached index readers when we a db swap has happened during the lifetime of the app 
        /// </summary>
        public void RemoveReferences()
        {
            // Each cached searcher is flagged to close, which happens now if it is idle or when
            // its last query ends. Clearing the caches makes the next request build new searchers
            // and readers from the current paths.
            lock (_lock)
            {
                foreach (LRUCache<string, MILMultiSearcher> cache in new[]
                                                                          {
                                                                              _indexSearcherCache, _wordSearcherCache,
                                                                              _deprSearcherCache, _phraseSearcherCache
                                                                          })
                {
                    foreach (var kvp in cache)
                    {
                        kvp.Value.CloseAsap();
                    }

                    cache.Clear();
                }

                // make sure we close the hierarchy searcher too
                if (_hierarchySearcher != null)
                {
                    // Closed directly, since it is not reference counted; the next
                    // GetHierarchySearcher call reopens it.
                    _hierarchySearcher.Close();
                    _hierarchySearcher = null;
                }
            }
        }

        /// <summary>
        /// The finalizer path skips the caches and the hierarchy searcher, which may already have
        /// been finalized, and only stops the worker thread and the queue.
        /// </summary>
        ~LocalMILSearch()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guarded by Disposed, so repeated calls do nothing.
            if (!Disposed)
            {
                if (disposing)
                {
                    foreach (LRUCache<string, MILMultiSearcher> cache in new[] { _indexSearcherCache, _wordSearcherCache, _deprSearcherCache, _phraseSearcherCache })
                    {
                        foreach (var kvp in cache)
                        {
                            kvp.Value.CloseAsap();
                        }

                        cache.Clear();
                    }

                    // make sure we close the hierarchy searcher too
                    if (_hierarchySearcher != null)
                    {
                        _hierarchySearcher.Dispose();
                        _hierarchySearcher = null;
                    }
                }

                lock (_addAsyncLock)
                {
                    if (_localSearchesAsyncThread != null)
                    {
                        // Abort ends the worker even while it waits in Take. CompleteAdding makes
                        // any later Add throw InvalidOperationException.
                        _localSearchesAsyncThread.Abort();
                    }

                    if (_methodsToRun != null)
                    {
                        _methodsToRun.CompleteAdding();
                    }
                }

                Disposed = true;
            }
        }

        protected bool Disposed { get; private set; }

        #endregion

        protected CancellationToken AddAsyncMethod([NotNull] Action asyncCall)
        {
            // The first call creates the queue with the action already in it and starts the
            // worker; later calls append. Actions run one at a time in the order added, because
            // BlockingCollection defaults to a first-in, first-out queue. The token passed with
            // the action is the one returned.
            var token = new CancellationToken();

            lock (_addAsyncLock)
            {
                if (_localSearchesAsyncThread == null)
                {
                    _methodsToRun = new BlockingCollection<Action> { { asyncCall, token } };
                    _localSearchesAsyncThread = CoreThread.Start("LocalMILSearch Thread", ProcessAsyncMethods);
                    // A background thread does not keep the process alive while searches are still
                    // queued.
                    _localSearchesAsyncThread.IsBackground = true;
                }
                else
                {
                    _methodsToRun.Add(asyncCall, token);
                }
            }

            return token;
        }

        protected void CancelAsyncMethod(CancellationToken cancellationToken)
        {
            // For a cancellable token, takes whichever action is next in the queue and runs it on
            // the calling thread. Cancellation while waiting, a disposed queue and a completed
            // queue all end the attempt silently.
            if (cancellationToken.CanBeCanceled)
            {
                try
                {
                    Action action = _methodsToRun.Take(cancellationToken);
                    action();
                }
                catch (OperationCanceledException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private void ProcessAsyncMethods()
        {
            while (true)
            {
                try
                {
                    // Take blocks until an action is queued. An exception from an action is
                    // swallowed and the loop goes on. Once Dispose has called CompleteAdding and
                    // the queue is empty, Take throws, IsCompleted is true and the loop ends.
                    Action action = _methodsToRun.Take();
                    action();
                }
                catch (ThreadAbortException)
                {
                    // thread has been aborted, no more work will be done after this function containing this try/catch
                    break;
                }
                catch(Exception)
                {
                    if (_methodsToRun.IsCompleted)
                    {
                        break;
                    }
                }
            }
        }
    }
}
