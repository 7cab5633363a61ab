/*
 * Expands analyzed words into prefix and suffix fragments and adds each one as an untokenized,
 * unstored field on a Lucene document, so that partial input can match by exact term.
 * AddPartialWords tokenizes the text with the analyzer given to the constructor. For each new word
 * it calls WordFragments for suffixes, adds the prefixes itself and then adds the whole word. One
 * per-call set of string hash codes is shared by all three steps, so a fragment produced by one
 * word is not added again for another. CreateSubStrings builds phrase-plus-prefix strings into a
 * separate set.
 */
namespace Mobile.Lucene.Index {
    using System;
    using System.Collections.Generic;
    using Mobile.Lucene.Net.Analysis;
    using Mobile.Lucene.Net.Analysis.Tokenattributes;
    using Mobile.Lucene.Net.Documents;

    public sealed class IndexHelper : IDisposable
    {
        private Analyzer _wordAnalyzer;
        /// <summary>
        /// When not null, holds hash codes of whole words already indexed; AddPartialWords skips
        /// those words and records each newly indexed one here.
        /// </summary>
        private HashSet<int> _allWords;
        private XStandardAnalyzer _a = new XStandardAnalyzer();

        public IndexHelper(Analyzer wordAnalyzer)
        {
            _wordAnalyzer = wordAnalyzer;
        }

        /// <summary>
        /// Adds suffixes from length 2 up to one less than the word's length, so "HAMMER" gives
        /// "ER", "MER", "MMER" and "AMMER". Words of one or two characters yield none.
        /// </summary>
        private void WordFragments(String str, HashSet<int> listWords, Document allWordDoc, string wordCol)
        {
            int len = str.Length;
            for (int ii = 2; ii <= len - 1; ii++)
            {
                string p = str.Substring(len - ii, ii);
                int iHash = p.GetHashCode();

                if (!listWords.Contains(iHash))
                {
                    Lucene.Net.Documents.Field field = new Lucene.Net.Documents.Field(wordCol, p, Field.Store.NO, Field.Index.NOT_ANALYZED);
                    allWordDoc.Add(field);
                    listWords.Add(iHash);
                }

            }
        }

        /// <summary>
        /// Add each word (tokenized) in searchItem to the wordCol field in allWordDoc.
        /// Note that this adds both start and end partial words
        /// </summary>
        public void AddPartialWords(Document allWordDoc, string searchItem, string wordCol)
        {
            // Commas and apostrophes are dropped before tokenizing, so "it's" reaches the analyzer
            // as "its".
            String searchItemClean = searchItem.Replace(",", "");
            searchItemClean = searchItemClean.Replace("'", "");

            TokenStream Stream = _wordAnalyzer.TokenStream("", new System.IO.StringReader(searchItemClean));
            TokenStream stdstream = _a.TokenStream("", new System.IO.StringReader(searchItemClean));

            List<String> strwords = new List<String>();

            ITermAttribute termAttribute = Stream.AddAttribute<ITermAttribute>();
            Stream.Reset();
            stdstream.Reset();
            while (true)
            {
                bool hasToken = Stream.IncrementToken();
                stdstream.IncrementToken();
                if (!hasToken)
                    break;
                strwords.Add(termAttribute.Term);
            }

            HashSet<int> listWords = new HashSet<int>();
            int j = 0;
            foreach (string s in strwords)
            {
                int iHash = s.GetHashCode();
                if (_allWords != null && _allWords.Contains(iHash))
                {
                    j++;
                    continue;
                }

                // A word whose hash is already recorded, even as a fragment of an earlier word, is
                // skipped along with all its fragments; after "HACKSAW", the word "SAW" adds
                // nothing.
                if (!listWords.Contains(iHash))
                {
                    WordFragments(s, listWords, allWordDoc, wordCol);

                    int len = s.Length;
                    // Prefixes use the same 2 to len-1 range, so "SAW" gives only "SA" here, and
                    // the whole word is added below.
                    for (int ii = 2; ii <= len - 1; ii++)
                    {
                        string p = s.Substring(0, ii);
                        int iHash2 = p.GetHashCode();
                        if (!listWords.Contains(iHash2))
                        {
                            Lucene.Net.Documents.Field field = new Lucene.Net.Documents.Field(wordCol, p, Field.Store.NO,
                                Field.Index.NOT_ANALYZED);
                            allWordDoc.Add(field);
                            listWords.Add(iHash2);
                        }
                    }

                    Lucene.Net.Documents.Field field2 = new Lucene.Net.Documents.Field(wordCol, s, Field.Store.NO, Field.Index.NOT_ANALYZED);
                    allWordDoc.Add(field2);
                    if (_allWords != null)
                    {
                        _allWords.Add(iHash);
                    }
                    listWords.Add(iHash);
                }
                j++;
            }
            Stream.End();
            stdstream.End();
        }

        private static void CreateSubStrings(string phrase, string ms, HashSet<string> subStrings)
        {
            int len = ms.Length;
            for (int ii = 1; ii <= len; ii++)
            {
                string p = ms.Substring(0, ii);
                String full = string.Format("{0} {1}", phrase.Trim(), p).Trim();
                subStrings.Add(full);
            }
        }

        public void Dispose()
        {
            
        }
    }
}
