using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// A helper class that contains several basic methods to do string comparison and recognition
    /// </summary>
    public static class CompareRoutines
    {
        public const double PROB_PRECISE_MATCH = 1.0;
        public const double PROB_ESSENTIALLY_MATCH = 0.95;
        public const double FACT_WORD_MATCH = 0.9;

        /// <summary>
        /// Returns a value, from 0.0 to 1.0, based on how closely the two
        /// strings match (a value of 1 means 100% match)
        /// </summary>    
        public static double CompareDescriptions(string desc1, string desc2)
        {
            // Equal strings return before ToUpper is called, so two nulls give a full match. A
            // single null throws.
            if (desc1 == desc2)
                return PROB_PRECISE_MATCH;

            desc1 = desc1.ToUpper();
            desc2 = desc2.ToUpper();

            // strip out puctuation and extra spacing
            desc1 = StripPunctuationAndExtraSpacing(desc1);
            desc2 = StripPunctuationAndExtraSpacing(desc2);

            // 0.95 puts a match that differs only in case, punctuation or spacing above any
            // word-based score, which tops out at 0.9.
            if (desc1 == desc2)
                return PROB_ESSENTIALLY_MATCH; // 'nearly' ensures two matching entries always closer to matching than non-matching entries

            // pick out the words from each:
            var words1 = GetUsefulWords(desc1);
            var words2 = GetUsefulWords(desc2);

            // Scaling by 0.9 keeps even perfect word overlap below the 0.95 near-match. For
            // example, a word score of 0.5 gives 0.45.
            return CompareWordSets(words1, words2)*FACT_WORD_MATCH; // 'FACT_WordMatch' ensures "nearly" matches are always higher than word-based matches
        }

        /// <summary>
        /// Returns only the useful words (ones 3 characters or longer)
        /// </summary>      
        public static List<string> GetUsefulWords(string desc)
        {
            var ret = new List<string>();
            var words = desc.Split(' ');
            foreach (var word in words)
            {
                // Words under 3 characters are dropped. Empty pieces from doubled spaces are
                // dropped with them.
                if (word.Length >= 3)
                    ret.Add(word);
            }
            return ret;
        }

        /// <summary>
        /// Returns the percentage (from 0.0 to 1.0) that indicates how close the
        /// matches are. Matches are determined to the degree that they are able to help
        /// pair up the best matching pairs of words.
        /// </summary>   
        public static double CompareWordSets(List<string> words1, List<string> words2)
        {
            // The pairing routine removes matched words from its lists, so copies protect the
            // caller's lists.
            var tempWords1 = new List<string>(words1);
            var tempWords2 = new List<string>(words2);

            // If both word lists are empty, no points are added and the score is 1.0.
            var results = CompareWordSets1Against2(tempWords1, tempWords2);

            return results.Value;
        }

        /// <summary>
        /// Side effect: removes matches from the arrays
        /// </summary>    
        public static ConfidenceFactor CompareWordSets1Against2(List<string> words1, List<string> words2)
        {
            var sum = new ConfidenceFactor();
            while (true)
            {
                string bestMatch1 = null,
                    bestMatch2 = null;
                var bestMatchValue = 0.0;
                // step through the first pass looking for the best match between the individual words of both sets
                foreach (var curWordInLoop1 in words1)
                    {
                        var bestCurrentMatchValue = 0.0;
                        string bestCurrentMatch2 = null;
                        foreach (var curWordInLoop2 in words2)
                        {
                            var curMatchValue = CompareWords(curWordInLoop1, curWordInLoop2);
                            if (SysMath.CompareDoubles(curMatchValue, bestCurrentMatchValue) > 0)
                            {
                                bestCurrentMatchValue = curMatchValue;
                                bestCurrentMatch2 = curWordInLoop2;
                                if (SysMath.CompareDoubles(curMatchValue, PROB_PRECISE_MATCH) == 0)
                                    break; // exact word matches don't need to be checked any further
                            }
                        }
                        if (SysMath.CompareDoubles(bestCurrentMatchValue, bestMatchValue) > 0)
                        {
                            bestMatchValue = bestCurrentMatchValue;
                            bestMatch1 = curWordInLoop1;
                            bestMatch2 = bestCurrentMatch2;
                        }
                        // An exact match cannot be beaten, so the search for this round stops.
                        if (SysMath.CompareDoubles(bestCurrentMatchValue, PROB_PRECISE_MATCH) == 0) // we have an exact match on the first word
                            break;
                    }
                // With no pair scoring above zero, each leftover word on either side counts as one
                // point at zero confidence. For example, matches of 1.0 and 0.64 plus 2 leftovers
                // give 1.64 / 4 = 0.41.
                if (bestMatch1 == null || bestMatch2 == null)
                {
                    sum.AddWeightedValue(0, words1.Count + words2.Count);
                    return sum;
                }
                // Pairs are taken greedily, best first, and each word is used only once.
                sum.AddWeightedValue(bestMatchValue, 1);
                words1.Remove(bestMatch1);
                words2.Remove(bestMatch2);
            }
        }

        /// <summary>
        /// Returns a value from 0.0 to 1.0 containing how close
        /// the match is between the two words
        /// </summary>    
        public static double CompareWords(string word1, string word2)
        {
            if (word1 == word2)
                return PROB_PRECISE_MATCH;

            // see if one is a part of the other
            if (word1.Contains(word2) || word2.Contains(word1))
            {
                // find the matching total length and create a value based on the combined percentage of how much of the two matched
                double lengthMatched = Math.Min(word1.Length, word2.Length);
                double totalLength = Math.Max(word1.Length, word2.Length);
                // Containment only counts when the shorter word is more than half the longer. For
                // example, "ROOF" in "ROOFING" is 4/7, which gives about 0.33, while "ROOF" in
                // "ROOFLINE" scores 0.
                if (totalLength >= lengthMatched*2)
                    return 0;
                // this next part converts it into a percentage
                var percentOfMatch = lengthMatched/totalLength;

                // squared based on the theory that the further off in how much they match, the more penalty should add to it
                return percentOfMatch*percentOfMatch;
            }
            return 0;
        }

        /// <summary>
        /// Strips out any ilegal punctuation marks and extra spacing
        /// </summary>    
        public static string StripPunctuationAndExtraSpacing(string str)
        {
            var sb = new StringBuilder(str.Length);
            var spaceIsntNeeded = false;
            foreach (var cur in str)
            {
                // Runs of punctuation and whitespace collapse to a single space, and the final
                // trim removes any at the ends.
                if (char.IsPunctuation(cur) || char.IsWhiteSpace(cur))
                {
                    if (!spaceIsntNeeded)
                    {
                        spaceIsntNeeded = true;
                        sb.Append(' ');
                    }
                }
                else
                {
                    spaceIsntNeeded = false;
                    sb.Append(cur);
                }
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Doesn't preserve spacing, so this should be done after 
        /// calling StripPunctuationAndExtraSpacing
        /// </summary> 
        public static string RemoveCharactersFromString(string str, string charsToRemove)
        {
            var sb = new StringBuilder(str.Length);
            foreach (var ch1 in str)
            {
                var isGood = true;
                foreach (var ch2 in charsToRemove)
                {
                    if (ch1 == ch2)
                    {
                        isGood = false;
                        break;
                    }
                }
                if (isGood)
                    sb.Append(ch1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the error percentage from an amount and a change(adjustment amount added or subtracted from that amount)
        /// </summary>
        /// <param name="amt">the origional amount</param>
        /// <param name="change">the difference added or subtracted from the origional amt</param>
        /// <param name="hundredPercentMax">Causes result to be limited to 100 percent if this parameter is true</param>
        /// <returns>the percentage that the change / the origional amount * 100,  or if amt = 0 then it returns change!=0?100:0</returns>
        public static double GetErrorPercentage(double amt, double change, bool hundredPercentMax)
        {
            if(SysMath.CompareDoubles(amt, 0)==0)
            {
                if (SysMath.CompareDoubles(change, 0) != 0)
                    return 100;
                return 0;
            }
            // The result is always non-negative. For example, amt 200 and change -30 give 15.
            var errPer = Math.Abs(SysMath.Round((change / amt) * 100, 2));

            // This comparison is greater than or equal to 1, so only values above 100 get capped.
            if (hundredPercentMax && SysMath.CompareDoubles(errPer, 100) >= 1)
                errPer = 100;

            return errPer;
        }
    }
}
