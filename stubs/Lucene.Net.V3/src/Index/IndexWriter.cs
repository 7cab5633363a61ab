// Stand-in for Lucene.Net 3.x Index.IndexWriter, for this project (see Compat.cs).
extern alias L48;
using System;
using LA = L48::Lucene.Net.Analysis;
using LI = L48::Lucene.Net.Index;
using LMisc = L48::Lucene.Net.Analysis.Miscellaneous;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Index
#else
namespace Lucene.Net.Index
#endif
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Documents;
    using Lucene.Net.Store;

    /// <summary>Adds documents to the index in a directory; changes show to readers after Commit or Close.</summary>
    public class IndexWriter : IDisposable
    {
        /// <summary>Most tokens indexed per field; the rest of a longer value is dropped.</summary>
        public sealed class MaxFieldLength
        {
            public static readonly MaxFieldLength LIMITED = new MaxFieldLength(10000);
            public static readonly MaxFieldLength UNLIMITED = new MaxFieldLength(int.MaxValue);

            internal readonly int Limit;

            public MaxFieldLength(int limit)
            {
                Limit = limit;
            }
        }

        private readonly LI.IndexWriter _inner;

        /// <summary>Opens the index in d, creating it first when there is none.</summary>
        public IndexWriter(Directory d, Analyzer a, MaxFieldLength mfl)
            : this(d, a, LI.OpenMode.CREATE_OR_APPEND, mfl)
        {
        }

        /// <summary>create true replaces any index in d with an empty one; false opens the existing one (none: FileNotFoundException).</summary>
        public IndexWriter(Directory d, Analyzer a, bool create, MaxFieldLength mfl)
            : this(d, a, create ? LI.OpenMode.CREATE : LI.OpenMode.APPEND, mfl)
        {
        }

        private IndexWriter(Directory d, Analyzer a, LI.OpenMode mode, MaxFieldLength mfl)
        {
            LA.Analyzer analyzer = a == null ? null : a.ToL48();
            if (analyzer != null && mfl.Limit != int.MaxValue)
                analyzer = new LMisc.LimitTokenCountAnalyzer(analyzer, mfl.Limit);
            var config = new LI.IndexWriterConfig(Compat.Index, analyzer) { OpenMode = mode };
            try
            {
                _inner = new LI.IndexWriter(d.Inner, config);
            }
            catch (LI.CorruptIndexException e)
            {
                throw new CorruptIndexException(e.Message, e);
            }
        }

        public void SetMaxBufferedDocs(int maxBufferedDocs)
        {
            _inner.Config.MaxBufferedDocs = maxBufferedDocs;
        }

        public void SetRAMBufferSizeMB(double mb)
        {
            _inner.Config.RAMBufferSizeMB = mb;
        }

        /// <summary>Whether new segments are written as compound files.</summary>
        public void SetUseCompoundFile(bool value)
        {
            _inner.Config.UseCompoundFile = value;
        }

        /// <summary>How many segments are merged at once (3.x: the log merge policy's merge factor;
        /// the 4.8 default tiered policy takes it as segments per tier and merges at once).</summary>
        public void SetMergeFactor(int mergeFactor)
        {
            var log = _inner.Config.MergePolicy as LI.LogMergePolicy;
            if (log != null)
            {
                log.MergeFactor = mergeFactor;
                return;
            }
            var tiered = _inner.Config.MergePolicy as LI.TieredMergePolicy;
            if (tiered != null)
            {
                tiered.MaxMergeAtOnce = mergeFactor;
                tiered.SegmentsPerTier = mergeFactor;
            }
        }

        public void AddDocument(Document doc)
        {
            _inner.AddDocument(doc.ForIndexing());
        }

        public void DeleteAll()
        {
            _inner.DeleteAll();
        }

        public void Commit()
        {
            _inner.Commit();
        }

        /// <summary>Merges the index down to one segment.</summary>
        public void Optimize()
        {
            _inner.ForceMerge(1);
        }

        /// <summary>Commits and releases the write lock.</summary>
        public void Close()
        {
            _inner.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
