/*
 * Lucene text analyzer that lowercases, ASCII-folds and drops standard English stop words, but
 * does not stem.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;

namespace Core.Sys
{
    public class XStandardAnalyzer : Lucene.Net.Analysis.Analyzer
    {
        public override TokenStream TokenStream(string fieldName, System.IO.TextReader reader)
        {
            // Filters apply inside out. fieldName is ignored, and stop words leave no position
            // gaps.
            return new StopFilter(false, new ASCIIFoldingFilter(new StandardFilter(new LowerCaseFilter(new StandardTokenizer(Version.LUCENE_29, reader)))), Lucene.Net.Analysis.Standard.StandardAnalyzer.STOP_WORDS_SET);
        }
    }
}
