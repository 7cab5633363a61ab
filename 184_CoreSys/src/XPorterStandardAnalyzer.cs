/*
 * Text analyzer for the Lucene search library that lowercases, ASCII-folds, removes standard
 * English stop words and Porter-stems tokens.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;

namespace Core.Sys
{
    public class XPorterStandardAnalyzer : Lucene.Net.Analysis.Analyzer
    {
        public override TokenStream TokenStream(string fieldName, System.IO.TextReader reader)
        {
            // Filters apply inside out, so stemming runs last. fieldName is ignored.
            return new PorterStemFilter(new StopFilter(false, new ASCIIFoldingFilter(new StandardFilter(new LowerCaseFilter(new StandardTokenizer(Version.LUCENE_29, reader)))), Lucene.Net.Analysis.Standard.StandardAnalyzer.STOP_WORDS_SET));
        }
    }
}
