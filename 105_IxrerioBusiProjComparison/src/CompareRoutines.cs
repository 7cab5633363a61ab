/*
 * Scores how alike two descriptions are and computes percent changes. CompareDescriptions tries an
 * exact match, then an uppercase, punctuation-collapsed match, then pairs words of three or more
 * characters greedily, averaging the pair scores in a ConfidenceFactor and scaling by
 * FACT_WORD_MATCH so word-level matches rank below normalized exact ones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison {
	public static class CompareRoutines {
		private const double PROB_PRECISE_MATCH = 1.0;
		private const double PROB_ESSENTIALLY_MATCH = 0.95;
		private const double FACT_WORD_MATCH = 0.9;

		/// <summary>
		/// Neither may be null unless both are, since ToUpper is called on each. With no words of
		/// three or more characters on either side, e.g. "A-1" and "B 2", no weight is added, the
		/// average reports 1 and the result is 0.9.
		/// </summary>
		public static double CompareDescriptions(string desc1, string desc2) {
			if(desc1 == desc2) {
				return Constants.ONE_HUNDRED_PERCENT;
			}
			desc1 = desc1.ToUpper();
			desc2 = desc2.ToUpper();
			//normalize
			desc1 = StripPunctuationAndExtraSpacing(desc1);
			desc2 = StripPunctuationAndExtraSpacing(desc2);
			if(desc1 == desc2) {
				return PROB_ESSENTIALLY_MATCH;
			}
			var words1 = GetUsefulWords(desc1);
			var words2 = GetUsefulWords(desc2);
			return CompareWordSets(words1, words2) * FACT_WORD_MATCH;
		}
		private static List<string> GetUsefulWords(string desc) {
			List<string> wordList = new List<string>();
			foreach(string word in desc.Split(' ')) {
				if(word.Length >= 3) {
					wordList.Add(word);
				}
			}
			return wordList;
		}
		private static double CompareWordSets(List<string> words1, List<string> words2) {
			//backup the lists of words
			List<string> backupWords1 = new List<string>(words1);
			List<string> backupWords2 = new List<string>(words2);
			//1 against 2
			ConfidenceFactor cf1 = CompareWordSets1Against2(backupWords1, backupWords2);
			return cf1.Value;
		}
		private static ConfidenceFactor CompareWordSets1Against2(List<string> words1, List<string> words2) {
			ConfidenceFactor cf = new ConfidenceFactor();
			//find best 1 to 1 match to total weighted avarage
			while(true) {
				string bestWord1Match = null;
				string bestWord2Match = null;
				double bestMatchValue = 0;
				foreach(string word1 in words1) {
					double bestWord2ConfidenceOval = 0;
					string bestMatch = null;
					foreach(string word2 in words2) {
						double match = CompareWords(word1, word2);
						if(SysMath.CompareDoubles(match, bestWord2ConfidenceOval) > 0) {
							bestWord2ConfidenceOval = match;
							bestMatch = word2;
							//already best match
							if(SysMath.CompareDoubles(match, Constants.ONE_HUNDRED_PERCENT) == 0) {
								break;
							}
						}
					}
					if(SysMath.CompareDoubles(bestWord2ConfidenceOval, bestMatchValue) > 0) {
						bestMatchValue = bestWord2ConfidenceOval;
						bestWord1Match = word1;
						bestWord2Match = bestMatch;
					}
					//already best match
					if(SysMath.CompareDoubles(bestWord2ConfidenceOval, Constants.ONE_HUNDRED_PERCENT) == 0) {
						break;
					}
				}
				if(bestWord1Match == null || bestWord2Match == null) {
					//indicates no match at all between the remaining words
					cf.AddWeightedValue(0, words1.Count + words2.Count);
					break;
				}
				cf.AddWeightedValue(bestMatchValue, Constants.ONE_HUNDRED_PERCENT);
				// List.Remove drops only the first occurrence, so a word repeated on one side is
				// paired once per copy.
				words1.Remove(bestWord1Match);
				words2.Remove(bestWord2Match);
			}
			return cf;
		}
		private static double CompareWords(string word1, string word2) {
			if(word1 == word2) {
				return Constants.ONE_HUNDRED_PERCENT;
			}
			// Containment counts only when the longer word is under twice the shorter, scoring the
			// squared length ratio: "ROOF" and "ROOFS" give (4/5)² = 0.64, while "CAT" and
			// "CATALOG" give 0 since 7 ≥ 6.
			if(word1.Contains(word2) || word2.Contains(word1)) {
				double minLen = Math.Min(word1.Length, word2.Length);
				double maxLen = Math.Max(word1.Length, word2.Length);
				if(maxLen >= minLen * 2.0) {//too much strain for words that are too long
					return 0;
				}
				double errFactor = minLen / maxLen;
				return errFactor * errFactor;
			}
			return 0;
		}
		private static string StripPunctuationAndExtraSpacing(string str) {
			StringBuilder sb = new StringBuilder(str.Length);
			bool lastWasSpace = false;
			foreach(char c in str) {
				// Runs of punctuation and whitespace become one space and the ends are trimmed, so
				// splitting on ' ' yields no empty words; symbols such as '+' are not punctuation
				// and stay.
				if(Char.IsPunctuation(c) || Char.IsWhiteSpace(c)) {
					if(!lastWasSpace) {
						lastWasSpace = true;
						sb.Append(' ');
					}
				}
				else {
					lastWasSpace = false;
					sb.Append(c);
				}
			}
			return sb.ToString().Trim();
		}
		[NotNull]
		public static string RemoveCharactersFromString(string str, string charsToRemove) {
			StringBuilder sb = new StringBuilder(str.Length);
			foreach(char origchar in str) {
				bool foundInRemovers = false;
				foreach(char removeChar in charsToRemove) {
					if(origchar == removeChar) {
						foundInRemovers = true;
						break;
					}
				}
				if(!foundInRemovers) {
					sb.Append(origchar);
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// E.g. amt 200 and change 50 give 25. A zero amt gives 100 for any nonzero change, else 0;
		/// hundredPercentMax caps results above 100, so amt 20 and change 50 give 100, not 250.
		/// </summary>
		public static double GetErrorPercentage(double amt, double change, bool hundredPercentMax) {
			if(SysMath.CompareDoubles(amt, 0) == 0) {
				if(SysMath.CompareDoubles(change, 0) != 0) {
					return 100;
				}
				return 0;//0%
			}
			double result = Math.Abs(SysMath.Round((change / amt) * 100, 2));
			if(hundredPercentMax) {
				if(SysMath.CompareDoubles(result, 100) >= 1) {
					result = 100;
				}
			}
			return result;
		}
	}
}
