// Stand-in for the Lucene.Net 3.x API, for this project (not the Lucene.Net 3.x library).
//
// The tree calls Lucene.Net 3.x names (Version.LUCENE_29/30, Field.Store/Field.Index, IndexWriter,
// IndexReader.Open, QueryParser, BooleanQuery, FSDirectory, StandardAnalyzer, filters ...), both as
// Lucene.Net.* and, in the mobile parts, as Mobile.Lucene.Net.* (a renamed copy of the same library; the
// tree keeps only its LucenePackage, in 012). No registry serves 3.x; NuGet serves Lucene.Net 4.8.0-beta00018.
// These files give only the 3.x names and members the callers use, and hand the real work (analysis,
// indexing, query parsing, searching) on to the 4.8 packages:
//   - every 3.x object wraps the 4.8 object that does the work (TokenStream -> 4.8 TokenStream chain,
//     Analyzer -> 4.8 Analyzer, Document/Field -> 4.8 Document/Field, Query -> 4.8 Query ...);
//   - 3.x behaviour is kept where 4.8 keeps it only behind a match version: analysis and query parsing
//     run with LuceneVersion.LUCENE_30 (classic StandardTokenizer grammar, classic StandardFilter,
//     QueryParser auto phrase queries, StopFilter without position increments); only the French,
//     German and Dutch analyzers run as of 4.8 (see Compat.Language);
//   - what 4.8 dropped is done here: IndexWriter.MaxFieldLength (a token limit per field),
//     Optimize (ForceMerge(1)), document boost (folded into the norms of each indexed field),
//     TokenStream.Next()/Token.TermText() of 2.9, 3.x exception types, and MultiFieldQueryParser
//     fields without a boost (4.8 throws for them).
// Clash with the 4.8 package: its types have the same full names and its file is Lucene.Net.dll, so the
// stand-in builds as Lucene.Net.V3.dll (and Mobile.Lucene.Net.dll), references the 4.8 packages under the
// extern alias L48 (reached here only as L48::Lucene.Net...), and keeps them PrivateAssets="compile" so
// callers compile against the 3.x surface alone while the 4.8 files are still copied beside them.
// The namespace line of each file is switched by MOBILE_LUCENE; names of the stand-in's own types are
// imported with using directives inside the namespace block, which bind to the same prefix.
extern alias L48;
using LU = L48::Lucene.Net.Util;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net
#else
namespace Lucene.Net
#endif
{
    using Lucene.Net.Util;

    internal static class Compat
    {
        /// <summary>Match version for analysis and parsing: 4.8 keeps the 3.0 behaviour behind it.</summary>
        internal const LU.LuceneVersion Match = LU.LuceneVersion.LUCENE_30;

        /// <summary>Version of the index format and writer settings.</summary>
        internal const LU.LuceneVersion Index = LU.LuceneVersion.LUCENE_48;

        /// <summary>
        /// Version of the French, German and Dutch analyzers: the 4.8 port's pre-3.1 French and German
        /// stemmers give wrong stems (chevaux to calhev, Häuser to hau), so these run the 4.8 chains.
        /// </summary>
        internal const LU.LuceneVersion Language = LU.LuceneVersion.LUCENE_48;

        /// <summary>2.9 and 3.0 both map to 3.0, the oldest behaviour 4.8 keeps (it has no 2.9).</summary>
        internal static LU.LuceneVersion Map(Version version)
        {
            return LU.LuceneVersion.LUCENE_30;
        }
    }
}
