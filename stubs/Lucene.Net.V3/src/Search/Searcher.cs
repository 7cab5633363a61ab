// Stand-in for Lucene.Net 3.x Search (Searcher, IndexSearcher, Filter, TopDocs, TopFieldDocs, ScoreDoc, Sort, SortField), for this project (see Compat.cs).
extern alias L48;
using System;
using System.Linq;
using LSe = L48::Lucene.Net.Search;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Search
#else
namespace Lucene.Net.Search
#endif
{
    using Lucene.Net.Documents;
    using Lucene.Net.Index;
    using Directory = Lucene.Net.Store.Directory;

    /// <summary>Narrows a search (only null is passed by the callers).</summary>
    public abstract class Filter
    {
        internal Filter()
        {
        }
    }

    public abstract class Searcher : IDisposable
    {
        internal Searcher()
        {
        }

        /// <summary>The stored fields of document n.</summary>
        public abstract Document Doc(int n);

        /// <summary>The n best hits by score.</summary>
        public abstract TopDocs Search(Query query, int n);

        public abstract TopDocs Search(Query query, Filter filter, int n);

        /// <summary>The first n hits in sort order.</summary>
        public abstract TopFieldDocs Search(Query query, Filter filter, int n, Sort sort);

        public abstract int MaxDoc();

        public abstract void Close();

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Searches one reader; opened on a directory it closes its own reader on Close.</summary>
    public class IndexSearcher : Searcher
    {
        private readonly IndexReader _reader;
        private readonly bool _closeReader;
        private readonly LSe.IndexSearcher _inner;

        public IndexSearcher(Directory path)
            : this(path, true)
        {
        }

        public IndexSearcher(Directory path, bool readOnly)
            : this(IndexReader.Open(path, readOnly), true)
        {
        }

        public IndexSearcher(IndexReader r)
            : this(r, false)
        {
        }

        private IndexSearcher(IndexReader r, bool closeReader)
        {
            _reader = r;
            _closeReader = closeReader;
            _inner = new LSe.IndexSearcher(r.Inner);
        }

        public IndexReader GetIndexReader()
        {
            return _reader;
        }

        public override Document Doc(int n)
        {
            return new Document(_inner.Doc(n));
        }

        public override TopDocs Search(Query query, int n)
        {
            return new TopDocs(_inner.Search(query.Inner, n));
        }

        public override TopDocs Search(Query query, Filter filter, int n)
        {
            return new TopDocs(_inner.Search(query.Inner, null, n));
        }

        public override TopFieldDocs Search(Query query, Filter filter, int n, Sort sort)
        {
            return new TopFieldDocs(_inner.Search(query.Inner, null, n, sort.Inner));
        }

        public override int MaxDoc()
        {
            return _reader.MaxDoc();
        }

        public override void Close()
        {
            if (_closeReader)
                _reader.Close();
        }
    }

    /// <summary>Hits of a search, best first, and how many documents matched in all.</summary>
    public class TopDocs
    {
        private readonly ScoreDoc[] _scoreDocs;
        private readonly int _totalHits;

        internal TopDocs(LSe.TopDocs inner)
        {
            _scoreDocs = inner.ScoreDocs.Select(sd => new ScoreDoc(sd.Doc)).ToArray();
            _totalHits = inner.TotalHits;
        }

        public ScoreDoc[] ScoreDocs
        {
            get { return _scoreDocs; }
        }

        public int TotalHits
        {
            get { return _totalHits; }
        }
    }

    public class TopFieldDocs : TopDocs
    {
        internal TopFieldDocs(LSe.TopFieldDocs inner)
            : base(inner)
        {
        }
    }

    /// <summary>A hit's document number (3.0 Doc, 2.9 doc).</summary>
    public class ScoreDoc
    {
        public int doc;

        internal ScoreDoc(int doc)
        {
            this.doc = doc;
        }

        public int Doc
        {
            get { return doc; }
            set { doc = value; }
        }
    }

    /// <summary>Sort order: by each field in turn.</summary>
    public class Sort
    {
        internal readonly LSe.Sort Inner;

        public Sort(params SortField[] fields)
        {
            Inner = new LSe.Sort(fields.Select(f => f.Inner).ToArray());
        }
    }

    public class SortField
    {
        /// <summary>By document number (index order).</summary>
        public const int DOC = 1;
        /// <summary>By the field's single term, in string order.</summary>
        public const int STRING = 3;

        internal readonly LSe.SortField Inner;

        public SortField(string field, int type)
            : this(field, type, false)
        {
        }

        public SortField(string field, int type, bool reverse)
        {
            LSe.SortFieldType mapped;
            switch (type)
            {
                case DOC:
                    mapped = LSe.SortFieldType.DOC;
                    break;
                case STRING:
                    mapped = LSe.SortFieldType.STRING;
                    break;
                default:
                    throw new ArgumentException("Sort type " + type + " is not available in this stand-in.");
            }
            Inner = new LSe.SortField(field, mapped, reverse);
        }
    }
}
