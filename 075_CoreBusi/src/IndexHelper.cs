/*
 * Builds Lucene documents of word prefixes and phrase completions from a search string.
 * AddPartialWords runs two analyzers over the same text in step. With shingling off, it adds each
 * new word and its prefixes to the caller's document. With shingling on, it makes one new document
 * per short run of words and passes it to the phrase or word writer. Hash sets of strings already
 * indexed keep repeats out, and callers may share them between helpers along with the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Data;
using Core.Sys;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Microsoft.Win32;
using Directory = System.IO.Directory;

namespace Core.Busi
{
	public sealed class IndexHelper : IDisposable
	{
		private IndexWriter _wordWriter;			// automate all words
		private IndexWriter _phraseWriter;			// automate phrases
		private Analyzer _wordAnalyzer;
		/// <summary>
		/// Shared across calls; in shingle mode it is emptied once it holds more than allWordsMax
		/// hashes.
		/// </summary>
		private HashSet<int> _allWords;			// gets all words loaded - otherwise too many dups
		/// <summary>
		/// Used instead of _allWords for shingles whose joined text is under 10 characters.
		/// </summary>
		private HashSet<int> _allShortWords;
		private bool _doShingle;
		/// <summary>
		/// Guards tokenizing and document building; ShareLock swaps it for another helper's object.
		/// </summary>
		private object _lockObject = new object();

		/// <summary>
		/// Second analyzer over the same text. Its tokens, taken one per word-analyzer token, are
		/// the "Orig" forms stored under fullWordCol.
		/// </summary>
		private XStandardAnalyzer _a = new XStandardAnalyzer();

		public IndexHelper([CanBeNull]IndexWriter wordWriter, [CanBeNull]IndexWriter phraseWriter, Analyzer wordAnalyzer,
			[CanBeNull]HashSet<int> allWords, [CanBeNull]HashSet<int> allShortWords, bool doShingle)
		{
			_wordWriter = wordWriter;
			_phraseWriter = phraseWriter;
			_wordAnalyzer = wordAnalyzer;
			_allWords = allWords;
			_allShortWords = allShortWords;
			_doShingle = doShingle;
		}

		/// <summary>
		/// Call before the helpers are used from several threads, so that every helper locks on the
		/// same object.
		/// </summary>
		public void ShareLock([NotNull] IndexHelper other)
		{
			_lockObject = other._lockObject;
		}

		public void AddPartialWords(
			[NotNull] Document allWordDoc, [NotNull] string searchItem,
			int allWordsMax, [NotNull] string wordCol, [CanBeNull] string fullWordCol)
		{
			// Documents built in shingle mode are collected here and written only after the lock
			// is released, so writer calls happen outside it.
			var docList = new List<Document>();
			var phraseList = new List<Document>();

			lock (_lockObject) //shared with other helpers, so be nice to other threads
			{
				// Commas and apostrophes are removed before tokenizing, so "don't" reaches both
				// analyzers as "dont".
				var keyString = searchItem.Replace(@",", "");
				keyString = keyString.Replace("'", "");

				// Get stemmed tokens
				TokenStream allTokens = _wordAnalyzer.TokenStream("", new StringReader(keyString));
				TokenStream allTokens2 = _a.TokenStream("", new StringReader(keyString));

				//using bigrams to correctly handle full string and subwords
				var allTokenShingles = new List<List<string>>();
				var allTokenShinglesOrig = new List<List<string>>();
				var listStr = new List<string>();
				var listStrOrig = new List<string>();
				int stringCount = 0;

				Token tok;

				while ((tok = allTokens.Next()) != null)
				{
					listStr.Add(tok.TermText());
					// Pairs the two analyzers' tokens by position, one from each per loop.
					listStrOrig.Add(allTokens2.Next().TermText());
					if (_doShingle)
					{
						stringCount++;
						var newList = new List<string>();
						var newList2 = new List<string>();
						// Each token adds its single-word shingle, and from the second token on
						// also the window of up to five tokens ending at it. For tokens a b c this
						// gives [a], [b], [a b], [c], [a b c]. At the seventh token minCount is 2,
						// so the window covers tokens 3 to 7.
						if (stringCount == 1)
						{
							newList.Add(listStr[0]);
							newList2.Add(listStrOrig[0]);
							allTokenShingles.Add(newList);
							allTokenShinglesOrig.Add(newList2);
						}
						else
						{
							newList.Add(listStr[stringCount - 1]);
							newList2.Add(listStrOrig[stringCount - 1]);
							allTokenShingles.Add(newList);
							allTokenShinglesOrig.Add(newList2);

							newList = new List<string>();
							newList2 = new List<string>();
							int minCount = Math.Max(0, (stringCount - 5));
							for (int i = minCount; i < stringCount; i++)
							{
								newList.Add(listStr[i]);
								newList2.Add(listStrOrig[i]);
							}
							allTokenShingles.Add(newList);
							allTokenShinglesOrig.Add(newList2);
						}
					}
				}

				// Per-call hashes: skips repeats within this one string and stands in when the
				// shared sets are null.
				HashSet<int> allWordSet = new HashSet<int>();

				if (!_doShingle)
				{
					int ix = 0;
					foreach (string tok2 in listStr)
					{
						int hash = tok2.GetHashCode();

						// A word already in _allWords from an earlier call is skipped entirely,
						// along with its prefixes and original form.
						if (_allWords == null || !_allWords.Contains(hash))
						{
							if (!allWordSet.Contains(hash))
							{
								// Handle prefix subsets
								int strLen = tok2.Length;
								// Prefixes run from length 2 to one short of the word: for "house"
								// they are "ho", "hou" and "hous", and the full word is added
								// below. Words of two letters or fewer add no prefixes.
								for (int j = 2; j <= (strLen - 1); j++) //around q because it has a prefix q-u that the stemmer believes is a root
								{
									string subStr = tok2.Substring(0, j);
									int hashSub = subStr.GetHashCode();

									if (!allWordSet.Contains(hashSub))
									{
										allWordDoc.Add(new Field(wordCol, subStr, Field.Store.NO, Field.Index.NOT_ANALYZED));
										allWordSet.Add(hashSub);
									}
								}

								// Add entire term
								allWordDoc.Add(new Field(wordCol, tok2, Field.Store.NO, Field.Index.NOT_ANALYZED));

								if (fullWordCol != null)
									allWordDoc.Add(new Field(fullWordCol, listStrOrig[ix], Field.Store.YES, Field.Index.NOT_ANALYZED));

								// Only the whole word's hash goes into the shared set; prefix
								// hashes stay local to this call.
								if (_allWords != null)
									_allWords.Add(hash);

								allWordSet.Add(hash);
							}
						}
						// Advanced for skipped words too, so listStrOrig[ix] stays the original
						// form of tok2.
						ix++;
					}
				}
				else
				{
					int shingleCur = 0;
					foreach (var tokShingle in allTokenShingles)
					{
						var strToks = string.Join(" ", tokShingle.ToArray());

						// Bounds the shared set. Once it passes allWordsMax it is emptied, and
						// earlier strings can be indexed again.
						if (_allWords != null && _allWords.Count > allWordsMax)
							_allWords.Clear();

						HashSet<int> refSet = strToks.Length < 10 ? _allShortWords : _allWords;
						if (refSet == null) refSet = allWordSet;

						if (!refSet.Contains(strToks.GetHashCode()))
						{
							// Completions extend the earlier words of the shingle with each prefix
							// of its last word.
							var finalizedToken = tokShingle[tokShingle.Count - 1];
							try
							{
								var allCombinations = new HashSet<string>();

								// Uses the word-analyzer form of the last word. For example,
								// shingle [red, car] gives "red c", "red ca" and "red car".
								if (finalizedToken.Length > 2) // No single letters
									CreateSubStrings(string.Join(" ", tokShingle.ToArray(), 0, tokShingle.Count - 1), finalizedToken, allCombinations);

								var partialStringOrigLess = new StringBuilder();
								for (int i = 0; i < (allTokenShingles[shingleCur].Count - 1); i++)
									partialStringOrigLess.AppendFormat("{0} ", allTokenShingles[shingleCur][i]);

								// Does the same with the original form of the last word, placed
								// after the word-analyzer forms of the earlier words.
								CreateSubStrings(partialStringOrigLess.ToString().Trim(),
									allTokenShinglesOrig[shingleCur][allTokenShinglesOrig[shingleCur].Count - 1], allCombinations);
								allCombinations.Add(strToks);

								if (allCombinations.Count > 0)
								{
									// Each shingle gets a fresh document, so in this mode the
									// caller's allWordDoc is not filled.
									allWordDoc = new Document();
									foreach (string phrase in allCombinations)
									{
										// Phrases of two characters or fewer, and phrases already
										// seen, are dropped. Each kept phrase is recorded so that
										// later shingles skip it.
										if (phrase.Length > 2 && !refSet.Contains(phrase.GetHashCode()))
										{
											allWordDoc.Add(new Field(wordCol, phrase, Field.Store.NO, Field.Index.ANALYZED));

											refSet.Add(phrase.GetHashCode());
										}
									}

									if (fullWordCol != null)
									{
										var fullWords = string.Join(" ", allTokenShinglesOrig[shingleCur].ToArray());
										allWordDoc.Add(new Field(fullWordCol, fullWords.Trim(), Field.Store.YES,
											Field.Index.NOT_ANALYZED));
									}

									// Multi-word shingles go to the phrase writer, single words to
									// the word writer.
									if (tokShingle.Count > 1)
										phraseList.Add(allWordDoc);
									else
										docList.Add(allWordDoc); //written to the index writers after the lock is released
								}
							}
							catch (Exception e)
							{
								Log.LogException(e);
							}
						}
						shingleCur++;
					}
				}
			}

			// With shingling off nothing is written here; only allWordDoc was changed.
			if (_doShingle)
			{
				// A null writer just drops that list.
				if (_phraseWriter != null)
				{
					foreach (var doc in phraseList)
					{
						_phraseWriter.AddDocument(doc);
					}
				}

				if (_wordWriter != null)
				{
					foreach (var doc in docList)
					{
						_wordWriter.AddDocument(doc);
					}
				}
			}
		}

		/// <summary>
		/// Adds one entry per prefix of ms, each after phrase and a space. With an empty phrase the
		/// trim leaves bare prefixes such as "c", "ca" and "car".
		/// </summary>
		private static void CreateSubStrings([NotNull] string phrase,
											 [NotNull] string ms, [NotNull]HashSet<string> subStrings)
		{
			var stringLen = ms.Length;

			for (var i = 1; i <= stringLen; i++)
			{
				var combo = ms.Substring(0, i);
				subStrings.Add(string.Format("{0} {1}", phrase.Trim(), combo).Trim());
			}

		}

		/// <summary>
		/// Does nothing; the writers and hash sets passed in are not closed or cleared.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
