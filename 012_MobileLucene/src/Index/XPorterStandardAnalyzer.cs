namespace Mobile.Lucene.Index {
    using System.IO;
    using Mobile.Lucene.Net.Analysis;
    using Mobile.Lucene.Net.Analysis.Standard;

    /// <summary>
    /// Custom analyzer to include stemming for search queries
    /// 
    /// whitespace tokenize --> lowercase filter --> standard filter --> stop words --> stemming
    /// </summary>
    public class XPorterStandardAnalyzer : Analyzer
    {

        /// <summary>
        /// Splits on whitespace only, so punctuation stays inside tokens; then lowercases, removes
        /// stop words and stems.
        /// </summary>
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            StandardFilter filter = new StandardFilter(new LowerCaseFilter(new WhitespaceTokenizer(reader)));
            return new PorterStemFilter(new StopFilter(false, filter, StandardAnalyzer.STOP_WORDS_SET));
        }
    }
}
