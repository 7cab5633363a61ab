/*
 * Hands out shared, reference-counted searchers for the hierarchy index and for the item and
 * depreciation indexes, caching the latter by their sorted department list in two LRU caches of
 * capacity five. A department string is resolved to names, and the cached searcher for that set is
 * reused unless, on the client, one of its readers now points at a different index path. In that
 * case a new searcher is built that reuses the readers whose paths are unchanged. Every getter
 * adds a reference to the searcher it returns, and replaced searchers are only flagged with
 * CloseAsap. The locks are static, so all instances share them.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Core.Data;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;
using Lucene.Net.Index;
using Lucene.Net.Store;

#endregion

namespace Core.Busi.XCMil
{
    public class MilSearcherManager : IDisposable
    {
        private readonly MILSearchProperties _milSearchProperties;
        [NotNull]
        private XCMilPaths XCMILPaths { get { return _milSearchProperties.XCMilPaths; } }
        [CanBeNull]
        private ICoreState CoreState { get { return _milSearchProperties.CoreState; } }
        [CanBeNull]
        private bool IsServer { get { return _milSearchProperties.IsServer; }}

        private const int DICTIONARY_CAPACITY = 5;
        private static readonly object _milSearcherlock = new object();
        private static readonly object _hierarchySearcherlock = new object();

        public bool Disposed { get; private set; }
        private readonly LRUCache<string, MilSearcher> _itemSearcherCache = new LRUCache<string, MilSearcher>(DICTIONARY_CAPACITY);
        private readonly LRUCache<string, MilSearcher> _deprSearcherCache = new LRUCache<string, MilSearcher>(DICTIONARY_CAPACITY);

        protected HierarchySearcher _hierarchySearcher;

        public MilSearcherManager(MILSearchProperties milSearchProperties)
        {
            _milSearchProperties = milSearchProperties;
        }


        public HierarchySearcher GetHierarchySearcher()
        {
            lock (_hierarchySearcherlock)
            {
                // A new hierarchy searcher is built on first use and, on the client, whenever the
                // hierarchy index path differs from the one the current searcher was opened on;
                // the server keeps its first searcher.
                bool createNewHierarchySearcher = true;
                if (_hierarchySearcher != null)
                {
                    //IndexReader gets opened and closed in thread conflicts with _itemSearchReader and thus must be reset manually
                    if (!IsServer && _hierarchySearcher.Path != XCMILPaths.GetHierarchyIndexPath(false))
                    {
                        _hierarchySearcher.Reader.CloseAsap();
                    }
                    else
                    {
                        createNewHierarchySearcher = false;
                    }
                }

                if (createNewHierarchySearcher)
                {
                    var oldSearcher = _hierarchySearcher;
                    _hierarchySearcher = new HierarchySearcher(XCMILPaths.GetHierarchyIndexPath(false), IsServer);

                    if (oldSearcher != null)
                    {
                        // The replaced searcher is only flagged with CloseAsap after its successor
                        // exists, not disposed directly.
                        oldSearcher.CloseAsap();
                    }
                }
                // Each call adds one reference to the returned searcher, whether it is new or
                // reused.
                _hierarchySearcher.AddReference();
                return _hierarchySearcher;
            }
        }

        public MilSearcher GetItemSearcher(string departments, Func<string, string> getPath)
        {
            return GetMilSearcher(_itemSearcherCache, departments, getPath);
        }

        public MilSearcher GetDepreciationSearcher(string departments, Func<string, string> getPath)
        {
            return GetMilSearcher(_deprSearcherCache, departments, getPath);
        }

        public string[] GetAllDepartments()
        {
            var furList = new List<String>();
            try
            {
                // Each subdirectory of the country index folder is a candidate department, and the
                // hierarchy folder is left out.
                var dirs = new List<string>(System.IO.Directory.GetDirectories(_milSearchProperties.XCMilPaths.LuceneIndexCountrySearchPath));
                XCMILDepartmentsDoc localSearchDepartments = null;
                // On the client with core state, only departments listed in the user's local
                // search departments for the search country, marked DoAction and having a base
                // data path, are returned. On the server or without core state, every folder
                // counts.
                if (!IsServer && CoreState != null)
                {
                    localSearchDepartments = CoreState.XCOptions.LocalSearchDepartments.GetCountryDepartments(_milSearchProperties.MilSearchCountry); 
                }
                foreach (string path in dirs)
                {
                    String department = XCMilPaths.GetDepartmentIDFromPath(path);
                    if (department != "Hierarchy".ToLower())
                    {
                        if (!IsServer && localSearchDepartments != null)
                        {
                            foreach (XCMILDepartmentDoc d in localSearchDepartments)
                            {
                                if (department == d.ID && d.DoAction && !String.IsNullOrEmpty(XCMILPaths.GetBaseDataPath(department)))
                                {
                                    furList.Add(department);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            furList.Add(department);
                        }
                    }
                }
            }
            catch { } //If continuously installing new MILs not all departments may be installed correctly and may cause exceptions

            // Any exception ends the scan early and returns the departments gathered so far, which
            // may be none.
            return furList.ToArray();
        }

        private MilSearcher GetMilSearcher(LRUCache<string, MilSearcher> cache, string departments, Func<string, string> getPath)
        {
            lock (_milSearcherlock)
            {
                string[] depts;
                string[] allDepts = GetAllDepartments();
                // Department strings work as follows: "*" means all departments, "NOT,A,B" means
                // all except A and B, and anything else is a comma list. Empty entries are dropped
                // in both list forms.
                if (departments == "*") 
                {
                    depts = allDepts;
                }
                else if (!departments.StartsWith("NOT,"))
                {
                    depts = departments.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    var excludedDepts = new List<string>(departments.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries));
                    // Removes the leading "NOT" token so only the excluded names remain.
                    excludedDepts.RemoveAt(0);
                    depts = (from dept in allDepts
                              where (!excludedDepts.Contains(dept))
                              select dept).ToArray();
                }
                // CreateCacheKey sorts depts in place, so "B,A" and "A,B" share the key "A,B", and
                // depts stays sorted when passed to CreateNewSearcher.
                string key = CreateCacheKey(depts);

                MilSearcher searcher;
                cache.TryGetValue(key, out searcher);
                // A searcher is hollow, and must be rebuilt, when it is missing from the cache or
                // already disposed.
                bool isSearcherHollow = searcher == null || searcher.Disposed;

                var openReaders = new Dictionary<string, MilIndexReader>();
                // On the client the cached searcher is checked reader by reader. A reader whose
                // path no longer matches getPath is flagged to close and forces a rebuild, while
                // matching readers are kept for reuse. The server skips this check and opens fresh
                // readers whenever it rebuilds.
                if (!isSearcherHollow && !IsServer)
                {
                    foreach (var dept in searcher.Departments)
                    {
                        MilIndexReader milReader = searcher.GetIndexReader(dept);
                        if (milReader != null && milReader.Path != null)
                        {
                            if (getPath(dept) != milReader.Path)
                            {
                                isSearcherHollow = true;
                                milReader.CloseAsap();
                                continue;
                            }
                            openReaders.Add(dept, milReader);
                        }
                    }
                }

                if (isSearcherHollow)
                {
                    if (searcher != null && !searcher.Disposed)
                    {
                        var actualsearcher = searcher;
                        // Removed first so that CreateNewSearcher can add the replacement under
                        // the same key.
                        cache.Remove(key);
                        searcher = CreateNewSearcher(cache, key, getPath, openReaders, depts);
                        // The old searcher is flagged only after the new one holds its own
                        // references to the shared readers. If it were flagged first with no users
                        // left, it would dispose at once and close readers meant for reuse.
                        actualsearcher.CloseAsap();
                    }
                    else
                    {
                        searcher = CreateNewSearcher(cache, key, getPath, openReaders, depts);
                    }
                }

                // The returned searcher gets one reference per call, and the caller releases it
                // with Dispose.
                searcher.AddReference();

                return searcher;
            }
        }

        private MilSearcher CreateNewSearcher(LRUCache<string, MilSearcher> cache, string key,
                                              Func<string, string> getPath, Dictionary<string, MilIndexReader> openReaders, string[] depts)
        {
            if (cache == null) throw new ArgumentNullException("cache");

            var newSearcher = new MilSearcher();
            cache.Add(key, newSearcher);

            foreach (string department in depts)
            {
                // Departments carried over from the old searcher are not reopened.
                if (!openReaders.ContainsKey(department))
                {
                    try
                    {
                        string path = getPath(department);
                        // A department whose folder is missing, or whose opening throws a missing
                        // directory or file error, is silently left out. The searcher may then
                        // cover fewer departments than asked, or none.
                        if (System.IO.Directory.Exists(path))
                        {
                            openReaders.Add(department, new MilIndexReader(department, path));
                        }
                    }
                    catch (DirectoryNotFoundException) { }
                    catch (FileNotFoundException) { }
                }
            }

            foreach (var openReader in openReaders)
            {
                var milReader = openReader.Value;
                // On the client this adds the new searcher's reference to each reader, reused ones
                // included.
                newSearcher.AddDepartmentReader(milReader,IsServer);
            } //Offloads reference to server only 

            newSearcher.CreateSearcher();

            return newSearcher;
        }

        private static string CreateCacheKey(string[] departments)
        {
            // Array.Sort changes the caller's array in place.
            Array.Sort(departments);
            return String.Join(",", departments);
        }

        ~MilSearcherManager()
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
            if (!Disposed)
            {
                // Only an explicit Dispose closes searchers; the finalizer path just marks this
                // manager disposed.
                if (disposing)
                {
                    lock (_milSearcherlock)
                    {
                        new List<LRUCache<string, MilSearcher>> { _itemSearcherCache, _deprSearcherCache }.ForEach(cache =>
                                                                     {
                                                                          foreach (var value in cache)
                                                                          {
                                                                              // Cached searchers are flagged rather than disposed,
                                                                              // so any still in use close when their last
                                                                              // reference is released; both caches are then
                                                                              // emptied.
                                                                              value.Value.CloseAsap();
                                                                          }
                                                                          cache.Clear();
                                                                     });

                        if (_hierarchySearcher != null)
                        {
                            _hierarchySearcher.CloseAsap();
                        }
                    }

                }
                Disposed = true;
            }
        }
    }
}
