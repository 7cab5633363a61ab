/*
 * Wraps a MilIndexReader on the "Hierarchy" index at a path, plus a Lucene IndexSearcher over it.
 * Reference counting decides when both close. AddReference raises the count, and each Dispose
 * lowers it. The reader and searcher close only after CloseAsap has been requested and the count
 * has reached zero.
 */
using System;
using Core.Data;
using Lucene.Net.Search;

namespace Core.Busi.XCMil {
    public sealed class HierarchySearcher : IDisposable {
        private readonly object _lock = new object();
        private bool _closeAsap;

        public HierarchySearcher(string hierarchyPath, bool isServer) {
            Path = hierarchyPath;
            _closeAsap = false;
            References = 0;
            Reader = new MilIndexReader("Hierarchy", Path);
            // Outside server mode, the reader itself also receives a reference.
            if (!isServer)
                Reader.AddReference();
            Searcher = new IndexSearcher(Reader.UnderlyingIndexReader);
        }

        public IndexSearcher Searcher { get; private set; }

        private int References { get; set; }

        public string Path { get; private set; }

        internal MilIndexReader Reader { get; private set; }

        public void CloseAsap() {
            lock (_lock) {
                _closeAsap = true;
                // If nothing holds a reference, CloseAsap closes everything at once.
                if (References <= 0 && !Disposed)
                    Dispose();
            }
        }

        /// <summary>
        ///     If AddReference is called, Dispose will not close the Reader or Searcher
        /// </summary>
        public void AddReference() {
            lock (_lock) {
                ++References;
            }
        }

        public void Dispose() {
            lock (_lock) {
                if (Disposed)
                    return; //No work to do
                // With two AddReference calls and then CloseAsap, the first Dispose drops the
                // count to 1 and returns, and the second drops it to 0 and closes. Without
                // CloseAsap, Dispose only decrements.
                if (References > 0)
                    --References;
                if (!_closeAsap || References > 0 || Disposed) return; //No work to do
                if (Reader != null) {
                    Reader.CloseAsap();
                    Reader.Dispose();
                    Reader = null;
                }
                if (Searcher != null) {
                    Searcher.Close();
                    Searcher.Dispose();
                    Searcher = null;
                }
                // Setting Disposed makes any later Dispose or CloseAsap call a no-op.
                Path = null;
                Disposed = true;
            }
        }

        public bool Disposed { get; private set; }
    }
}
