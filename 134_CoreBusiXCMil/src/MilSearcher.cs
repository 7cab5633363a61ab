/*
 * Joins the index readers of several departments into one MultiReader and one IndexSearcher, and
 * shares them between callers by reference counting. Each AddReference is undone by a Dispose, and
 * the resources are released only once CloseAsap has been called and the count is back to zero.
 * MILSearchCancellationHandle is a plain holder for a handle and a cancel flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Lucene.Net.Index;
using Lucene.Net.Search;

#endregion

namespace Core.Busi.XCMil
{
    public class MILSearchCancellationHandle
    {
        [CanBeNull]
        public object Handle { get; set; }
        public bool IsCancelled { get; set; }
    }

    /// <summary>
    /// Contains a combined indexReader of the user selected departments.
    /// </summary>
    public sealed class MilSearcher : IDisposable
    {
        private int References { get; set; }
        private readonly object _lock = new object();

        public MilSearcher()
        {
            Searcher = null;
            IndexReaders = new Dictionary<string, MilIndexReader>();
            _closeAsap = false;
            References = 0;
        }

        public IndexSearcher Searcher { get; private set; }
        public IndexReader Reader { get; private set; }
        internal Dictionary<string, MilIndexReader> IndexReaders { get; set; }
        internal List<string> Departments
        {
            get { return IndexReaders != null ? IndexReaders.Keys.ToList() : new List<string>(); }
        }

        /// <summary>
        /// Department names must be unique here, since Dictionary.Add throws on a repeat. On the
        /// client each reader gains a reference held by this searcher; on the server readers get
        /// none.
        /// </summary>
        internal void AddDepartmentReader(MilIndexReader indexReader, bool isServer)
        {
            IndexReaders.Add(indexReader.Department, indexReader);
            if (!isServer) indexReader.AddReference();
} //Offloads reference to server only 

        /// <summary>
        /// Must be called after all department readers have been added; readers added later are not
        /// part of the MultiReader.
        /// </summary>
        public void CreateSearcher()
        {
            var indexReaders = (from d in IndexReaders.Values select d.UnderlyingIndexReader).ToArray();
            Reader = new MultiReader(indexReaders);
            Searcher = new IndexSearcher(Reader);
        }

        public void ClearSearcher()
        {
            Searcher.Close();
            Searcher = null;
            Reader = null;
        }

        internal MilIndexReader GetIndexReader(string department)
        {
            MilIndexReader reader;
            return IndexReaders.TryGetValue(department, out reader) ? reader : null;
        }

        private bool _closeAsap;

        public void CloseAsap()
        {
            lock (_lock)
            {
                _closeAsap = true;
                if (References <= 0 && !Disposed) Dispose();
            }
        }

        public void AddReference()
        {
            lock (_lock)
            {
                References++;
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (Disposed) return;

                // Example: two callers hold references and CloseAsap has run. The first Dispose
                // drops the count to 1 and returns; the second drops it to 0 and releases
                // everything.
                if (References > 0)
                {
                    References--;
                }

                if (!_closeAsap || References > 0 || Disposed) return;

                foreach (var indexReader in IndexReaders)
                {
                    // CloseAsap marks the reader for closing, and the Dispose that follows drops
                    // this searcher's reference. A reader still referenced by another searcher
                    // stays open, while one referenced by nobody closes.
                    indexReader.Value.CloseAsap();
                    indexReader.Value.Dispose();
                }
                IndexReaders.Clear();

                if (Searcher != null)
                {
                    Searcher.Close();
                    Searcher.Dispose();
                }

                Disposed = true;
            }
        }

        public bool Disposed { get; private set; }
    }
}
