/*
 * Base for search providers that each run one background worker thread over a queue of SearchQuery
 * objects. NewSearch queues queries, and the worker takes them in order. It switches to the
 * query's translator culture when there is one and passes each query to the subclass's DoSearch.
 * Queued queries can be checked for or cancelled by project code. Dispose stops the worker by
 * disposing the queue before joining the thread.
 */
using System;
using System.Linq;
using System.Threading;
using Ixrerio.Busi.Search.Interfaces;
using Core.Sys;

namespace Ixrerio.Busi.Search.SearchCore
{
    public abstract class BaseSearchProvider : ISearchProvider, IDisposable
    {
        public const int REQUEST_TIMEOUT = 20000;
        protected const int MAX_QUERY_ATTEMPTS = 3;

        private Thread _searchThread;
        private bool _disposed = false;
        private bool _disposing = false;
        protected BlockingQueue<SearchQuery> _queries;
        public abstract bool CheckCache(string query);
        public abstract void ClearCache();
        public abstract void Cleanup();
        protected BaseSearchProvider()
        {
            _queries = new BlockingQueue<SearchQuery>();
            _searchThread = CoreThread.Start(string.Format("{0} search thread.", GetType().Name), StartMonitoring);
        }

        public void NewSearch(SearchQuery query, bool moveToFront = false)
        {
            if (_queries != null)
            {
                _queries.Add(query, moveToFront);
            }
        }

        /// <summary>
        /// Looks only at queries still waiting in the queue; a query the worker has already taken
        /// is not counted.
        /// </summary>
        public virtual bool HasSearchRequests(string projCode)
        {
            return _queries != null && _queries.HasItems(query => query.ProjectCode == projCode);
        }
        public void CancelSearchesByProjCode(string projCode)
        {
            CancelSearches(query => query.ProjectCode == projCode);
        }

        private void StartMonitoring()
        {
            while (!_disposing && !_disposed && _queries != null)
            {
                var searchQuery = _queries.Next();
                if (searchQuery != null)
                {
                    // Without a translator the thread keeps the culture left by the previous
                    // query.
                    if (searchQuery.Xm8State != null && searchQuery.Xm8State.Translator != null)
                    {
                        Cultures.Current = searchQuery.Xm8State.Translator.Culture;
                    }
                    
                    BeginSearch(searchQuery);

                }
            }
        }

        private void BeginSearch([NotNull]SearchQuery query)
        {
            DoSearch(query);
        }

        /// <summary>
        /// Each cancelled query's sub group is still told it is complete, because the worker will
        /// never run DoSearch for it.
        /// </summary>
        private void CancelSearches([NotNull]Func<SearchQuery, bool> func)
        {
            if (_queries == null) return;
            var removed = _queries.Remove(func);
            foreach (var sub in removed)
            {
                if (sub != null)
                    sub.ResultsSubGroup.ResultsCompleted();
            }
        }

        protected abstract void DoSearch([NotNull]SearchQuery query);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _disposing stops the loop, and disposing the queue releases a worker blocked in Next, so
        /// the following Join can return; with disposing false only the flags change.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposing = true;
            if (disposing)
            {
                if (_queries != null)
                {
                    _queries.Dispose();
                    _queries = null;
                }
                if (_searchThread != null)
                {
                    _searchThread.Join();
                    try
                    {
                        _searchThread.Abort();
                    }
                    catch
                    {
                    }
                    _searchThread = null;
                }
            }
            _disposed = true;
            _disposing = false;
        }
    }
}
