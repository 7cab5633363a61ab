/*
 * Tokenizes with the standard tokenizer, lowercases, applies the standard filter and drops English
 * stop words, without stemming; partial-word fields use it.
 */
namespace Mobile.Lucene.Index {
    using System.IO;
    using Mobile.Lucene.Net.Analysis;
    using Mobile.Lucene.Net.Analysis.Standard;
    using Mobile.Lucene.Net.Util;

    public class XStandardAnalyzer : Analyzer
    {

        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            LowerCaseFilter filter = new LowerCaseFilter(
                new StandardTokenizer(Version.LUCENE_30, reader)
            );
            return new StopFilter(false, new StandardFilter(filter), StandardAnalyzer.STOP_WORDS_SET);
        }
    }
}
