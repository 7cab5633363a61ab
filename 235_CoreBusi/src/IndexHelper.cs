/*
 * Adds partial-word entries for a search string to Lucene documents, so that typed prefixes and
 * fragments can match. The string is tokenized twice, once with the configured analyzer and once
 * with XStandardAnalyzer, and the two sets of tokens are paired by position. Without shingling,
 * prefix and suffix fragments of each new word go into the document the caller passed in. With
 * shingling, each word, and each run of up to five words ending at it, gets its own new document
 * holding prefixes of its last word; these documents go to the phrase writer or the word writer.
 * Hash sets of string hash codes, guarded by _lockObject, stop repeats within a call and, when
 * shared sets are supplied, across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Document = Lucene.Net.Documents.Document;

namespace Core.Busi
{
    public sealed class IndexHelper : IDisposable
    {
        private IndexWriter _wordWriter;
        private IndexWriter _phraseWriter;
        private Analyzer _wordAnalyzer;
        /// <summary>
        /// Hash codes of words or phrases already indexed. The set is kept across calls and checked
        /// before indexing; in shingle mode it is cleared once it grows past allWordsMax. When it
        /// is null, repeats are caught only within one call.
        /// </summary>
        private HashSet<int> _allWords;
        /// <summary>
        /// Used instead of _allWords for shingle phrases shorter than 10 characters, so short and
        /// long phrases are tracked separately.
        /// </summary>
        private HashSet<int> _allShortWords;
        private bool _doShingle;

        /// <summary>
        /// The second analyzer; its tokens fill the full-word lists that feed the stored column and
        /// the extra prefixes.
        /// </summary>
        private XStandardAnalyzer _a = new XStandardAnalyzer();

        /// <summary>
        /// Serializes access to the shared hash sets, which HashSet does not make thread-safe.
        /// </summary>
        private object _lockObject = new object();

        public IndexHelper([CanBeNull] IndexWriter wordWriter, [CanBeNull] IndexWriter phraseWriter,
                           Analyzer wordAnalyzer, [CanBeNull] HashSet<int> allWords,
                           [CanBeNull] HashSet<int> allShortWords,
                           bool doShingle)
        {
            _wordWriter = wordWriter;
            _phraseWriter = phraseWriter;
            _wordAnalyzer = wordAnalyzer;
            _allWords = allWords;
            _allShortWords = allShortWords;
            _doShingle = doShingle;
        }

        public void AddPartialWords([NotNull] Document allWordDoc, [NotNull] string searchItem, int allWordsMax,
                                    [NotNull] string wordCol, [CanBeNull] string fullWordCol)
        {
            // Stop 's from being in the search field
            var ms = searchItem.Replace(",", "");
            ms = ms.Replace("'", "");

            // Both streams read the same cleaned text. The loop below pairs the word analyzer's
            // token at each position with the standard analyzer's token at the same position.
            var wordTokenStream = _wordAnalyzer.TokenStream("", new StringReader(ms));
            var fullTokenStream = _a.TokenStream("", new StringReader(ms));
            var wordsList = new List<List<string>>();
            var fullwordsList = new List<List<string>>();
            var wordsInSearchString = new List<string>();
            var fullWordsInSearchString = new List<string>();

            var numberOfWords = 0;

            var phraseDocs = new List<Document>();
            var wordDocs = new List<Document>();

            lock (_lockObject)
            {
                while (true)
                {
                    var forToken = wordTokenStream.Next();
                    var wordToken = fullTokenStream.Next();
                    // Only the word analyzer's stream ends the loop.
                    if (forToken == null)
                    {
                        break;
                    }
                    wordsInSearchString.Add(forToken.TermText());
                    fullWordsInSearchString.Add(wordToken.TermText());
                    if (_doShingle)
                    {
                        // creates the current word alone and a run of up to five words ending with it
                        numberOfWords++;
                        var currentWordInList = new List<string>();
                        var currentFullWordInList = new List<string>();
                        // Example with tokens a, b and c: the lists become [a], [b], [a b], [c],
                        // [a b c]. wordsList and fullwordsList always grow together, so docCounter
                        // later indexes both.
                        if (numberOfWords == 1)
                        {
                            currentWordInList.Add(wordsInSearchString[0]);
                            currentFullWordInList.Add(fullWordsInSearchString[0]);
                            wordsList.Add(currentWordInList);
                            fullwordsList.Add(currentFullWordInList);
                        }
                        else
                        {
                            currentWordInList.Add(wordsInSearchString[numberOfWords - 1]);
                            currentFullWordInList.Add(fullWordsInSearchString[numberOfWords - 1]);
                            wordsList.Add(currentWordInList);
                            fullwordsList.Add(currentFullWordInList);

                            currentWordInList = new List<string>();
                            currentFullWordInList = new List<string>();

                            // The window runs from max(0, n-5) to n-1; at the seventh word it
                            // holds words 3 to 7.
                            for (var c = Math.Max(0, numberOfWords - 5); c < (numberOfWords); c++)
                            {
                                currentWordInList.Add(wordsInSearchString[c]);
                                currentFullWordInList.Add(fullWordsInSearchString[c]);
                            }
                            wordsList.Add(currentWordInList);
                            fullwordsList.Add(currentFullWordInList);
                        }
                    }
                }


                // Hash codes of strings added during this call. It also serves as the fallback set
                // in shingle mode when a shared set is null.
                var alreadyIndexed = new HashSet<int>();
                //Adds sub strings if there is just one word
                if (!_doShingle)
                {
                    int counter = 0;
                    foreach (var word in wordsInSearchString)
                    {
                        var wordHash = word.GetHashCode();
                        // Membership is tested by hash code, so a word whose hash matches one
                        // already seen is skipped as well.
                        if (_allWords == null || !_allWords.Contains(wordHash))
                        {
                            //Only use words that have not been indexed.
                            if (!alreadyIndexed.Contains(wordHash))
                            {
                                // For "string" (length 6), prefixes of length 2 to 5 give st, str,
                                // stri, strin, and suffixes starting at index 3 and then 2 give
                                // ing, ring; the word itself is added last. A three-letter word
                                // such as "cat" adds ca and cat, and a two-letter word adds only
                                // itself.
                                int wordlength = word.Length;
                                // get substrings starting from the first letter
                                for (var i = 2; i <= wordlength - 1; i++)
                                {
                                    var subStr = word.Substring(0, i);
                                    int shash = subStr.GetHashCode();
                                    if (!alreadyIndexed.Contains(shash))
                                    {
                                        allWordDoc.Add(new Field(wordCol, subStr, Field.Store.NO,
                                                                 Field.Index.NOT_ANALYZED));
                                        alreadyIndexed.Add(shash);
                                    }
                                }
                                // get substrings not starting form the first letter
                                for (var i = wordlength - 3; i >= 2; i--)
                                {
                                    var subStr = word.Substring(i, wordlength - i);
                                    int shash = subStr.GetHashCode();
                                    if (!alreadyIndexed.Contains(shash))
                                    {
                                        allWordDoc.Add(new Field(wordCol, subStr, Field.Store.NO,
                                                                 Field.Index.NOT_ANALYZED));
                                        alreadyIndexed.Add(shash);
                                    }
                                }
                                allWordDoc.Add(new Field(wordCol, word, Field.Store.NO, Field.Index.NOT_ANALYZED));
                                //Full words are always stored but never analyzed.
                                if (fullWordCol != null)
                                {
                                    // counter tracks the token position, so the stored value is
                                    // the standard-analyzer token paired with this word.
                                    allWordDoc.Add(new Field(fullWordCol, fullWordsInSearchString[counter],
                                                             Field.Store.YES, Field.Index.NOT_ANALYZED));
                                }
                                if (_allWords != null)
                                {
                                    _allWords.Add(wordHash);
                                }
                                alreadyIndexed.Add(wordHash);
                            }
                        }
                        counter++;
                    }
                    // Returning here releases the lock and skips the writer step, so nothing
                    // reaches either writer in this mode.
                    return; // Done document is not added as this function was given a reference for one.
                }
                //Adds sub strings if there are multiple words
                int docCounter = 0;
                foreach (var wordsSplitByNumberOfWords in wordsList)
                {
                    var sstr = string.Join(" ", wordsSplitByNumberOfWords.ToArray());
                    // This caps the set's size: once it holds more than allWordsMax hashes it
                    // starts empty again, and earlier words may then be indexed again.
                    if (_allWords != null && _allWords.Count > allWordsMax)
                    {
                        _allWords.Clear();
                    }
                    HashSet<int> hashSet;
                    // For example, "red car" (7 characters) is checked against _allShortWords,
                    // while "red car seat" (12 characters) is checked against _allWords.
                    hashSet = sstr.Length < 10 ? _allShortWords : _allWords;
                    if (hashSet == null)
                    {
                        //If null then that must not have been the requested thing to use so we are going to use alreadyindexed
                        hashSet = alreadyIndexed;
                    }
                    if (!hashSet.Contains(sstr.GetHashCode()))
                    {
                        var lastWord = wordsSplitByNumberOfWords[wordsSplitByNumberOfWords.Count - 1];
                        try
                        {
                            var newWordSet = new HashSet<string>();

                            // Prefixes of the analyzed last word are added only when that word is
                            // longer than two characters. The leading phrase joins every word
                            // except the last.
                            if (lastWord.Length > 2)
                            {
                                CreateSubStrings(
                                    string.Join(" ", wordsSplitByNumberOfWords.ToArray(), 0,
                                                wordsSplitByNumberOfWords.Count - 1), lastWord, newWordSet);
                            }
                            var minusOne = new StringBuilder();

                            // wordsList[docCounter] is the same list as wordsSplitByNumberOfWords,
                            // so minusOne rebuilds the same leading phrase. The second call then
                            // adds prefixes of the standard-analyzer form of the last word.
                            for (var i = 0; i < (wordsList[docCounter].Count - 1); i++)
                            {
                                minusOne.AppendFormat("{0} ", wordsList[docCounter][i]);
                            }

                            CreateSubStrings(minusOne.ToString().Trim(),
                                             (fullwordsList[docCounter][fullwordsList[docCounter].Count - 1]),
                                             newWordSet);
                            // The whole phrase is always added, so newWordSet is never empty at
                            // this point.
                            newWordSet.Add(sstr);

                            if (newWordSet.Count > 0)
                            {
                                // Shingle mode builds a fresh document for each run; the caller's
                                // allWordDoc receives no fields.
                                allWordDoc = new Document();
                                foreach (var str in newWordSet)
                                {
                                    // Strings of two characters or fewer are dropped. Each hash
                                    // added here blocks the same string in later runs, and in
                                    // later calls that share this set.
                                    if (str.Length > 2 && !hashSet.Contains((str.GetHashCode())))
                                    {
                                        allWordDoc.Add(new Field(wordCol, str, Field.Store.NO,
                                                                 Field.Index.ANALYZED));
                                        hashSet.Add((str.GetHashCode()));
                                    }
                                }
                                if (fullWordCol != null)
                                {
                                    //Full words are always stored but never analyzed.
                                    var fullWord = string.Join(" ", fullwordsList[docCounter].ToArray());
                                    allWordDoc.Add(new Field(fullWordCol, fullWord.Trim(),
                                                             Field.Store.YES, Field.Index.NOT_ANALYZED));
                                }

                                // Runs of more than one word go to the phrase writer; single words
                                // go to the word writer.
                                if (wordsSplitByNumberOfWords.Count > 1)
                                {
                                    phraseDocs.Add(allWordDoc);
                                }
                                else
                                {
                                    wordDocs.Add(allWordDoc);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure in one run is logged, that run gets no document, and the
                            // loop moves on to the next run.
                            Log.LogException(e);
                        }
                    }
                    docCounter++;
                }
            }

            //Do not add to writer within a lock because that lock may wait for the writer lock.
            if (_doShingle)
            {
                // When a writer is null, its documents are dropped without any error.
                if (_phraseWriter != null)
                {
                    foreach (var document in phraseDocs)
                    {
                        _phraseWriter.AddDocument(document);
                    }
                }
                if (_wordWriter != null)
                {
                    foreach (var document in wordDocs)
                    {
                        _wordWriter.AddDocument(document);
                    }
                }
            }
        }

        /// <summary>
        /// For phrase "red" and ms "car", the set gains "red c", "red ca" and "red car". With an
        /// empty phrase, Trim leaves "c", "ca" and "car".
        /// </summary>
        private static void CreateSubStrings([NotNull] string phrase, [NotNull] string ms,
                                             [NotNull] HashSet<string> subStrings)
        {
            int otherWordLength = ms.Length;
            // creates a set of strings, one fore each letter plus the first string
            // example: 'string' creates 's', 'st', 'str', 'stri', 'strin', 'string'
            for (var i = 1; i <= otherWordLength; i++)
            {
                var subs = ms.Substring(0, i);
                subStrings.Add(string.Format("{0} {1}", phrase.Trim(), subs).Trim());
            }
        }

        /// <summary>
        /// Disposes nothing; the writers passed in are not closed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
