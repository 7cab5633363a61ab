// Stand-in for Lucene.Net 3.x Index.IndexReader, MultiReader, Term and CorruptIndexException, for this project (see Compat.cs).
extern alias L48;
using System;
using System.IO;
using System.Linq;
using LI = L48::Lucene.Net.Index;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Index
#else
namespace Lucene.Net.Index
#endif
{
    using Lucene.Net.Documents;
    using Directory = Lucene.Net.Store.Directory;

    /// <summary>Read-only view of an index as of its last commit.</summary>
    public class IndexReader : IDisposable
    {
        internal readonly LI.IndexReader Inner;

        internal IndexReader(LI.IndexReader inner)
        {
            Inner = inner;
        }

        /// <summary>
        /// Opens the last commit in directory (4.8 readers are always read-only). No index there:
        /// FileNotFoundException; a damaged one: CorruptIndexException.
        /// </summary>
        public static IndexReader Open(Directory directory, bool readOnly)
        {
            try
            {
                return new IndexReader(LI.DirectoryReader.Open(directory.Inner));
            }
            catch (LI.CorruptIndexException e)
            {
                throw new CorruptIndexException(e.Message, e);
            }
        }

        /// <summary>True when directory holds a committed index.</summary>
        public static bool IndexExists(Directory directory)
        {
            return LI.DirectoryReader.IndexExists(directory.Inner);
        }

        /// <summary>Documents, less deleted ones.</summary>
        public int NumDocs()
        {
            return Inner.NumDocs;
        }

        /// <summary>One more than the largest document number.</summary>
        public int MaxDoc()
        {
            return Inner.MaxDoc;
        }

        public Document Document(int n)
        {
            return new Document(Inner.Document(n));
        }

        public int GetRefCount()
        {
            return Inner.RefCount;
        }

        public void Close()
        {
            Inner.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>One reader over several; closing it closes them.</summary>
    public class MultiReader : IndexReader
    {
        public MultiReader(IndexReader[] subReaders)
            : base(new LI.MultiReader(subReaders.Select(r => r.Inner).ToArray()))
        {
        }
    }

    /// <summary>A word in a field, as indexed.</summary>
    public sealed class Term
    {
        internal readonly LI.Term Inner;

        public Term(string fld, string text)
        {
            Inner = new LI.Term(fld, text);
        }
    }

    /// <summary>The index files are damaged or of an unreadable format.</summary>
    public class CorruptIndexException : IOException
    {
        internal CorruptIndexException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
