using System;
using System.Linq;

namespace Jalterel.Core.Calculations
{
    //#############################################################################################
    public static class XStrings
    {
        /// <summary>
        /// list must not be null. Entries are split on commas without trimming, so a leading space
        /// is part of an entry. The comparison ignores case.
        /// </summary>
        public static bool StringListContainsString(string list, string findStr)
        {
            string[] strings = list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length == 0)
            {
                return false;
            }
            foreach (string curStr in strings)
            {
                if (String.Compare(findStr, curStr, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// '*' matches any run of characters and '?' matches exactly one. A null text or pattern
        /// counts as empty.
        /// </summary>
        public static bool WildcardMatch(string text, string pattern)
        {
            int txtIdx = 0;
            int txtSiz = (null != text) ? text.Length : 0;
            int patIdx = 0;
            int patSiz = (null != pattern) ? pattern.Length : 0;

            while (patIdx < patSiz)
            {
                switch (pattern[patIdx])
                {
                    case '*':
                        if (patIdx == patSiz - 1)
                        {
                            return true;
                        }
                        // Consecutive stars collapse: with a second '*', only the first is
                        // consumed and the loop handles the next one.
                        char c = pattern[++patIdx];
                        if (c != '*')
                        {
                            ++patIdx; // move on past the pattern char that follows '*'
                            // Every text character equal to the next pattern character is tried
                            // with the rest of the pattern, so "abcbd" against "*bd" matches.
                            while (true)
                            {
                                if (txtIdx >= txtSiz)
                                {
                                    return false;
                                }
                                if (c == '?' || text[txtIdx] == c)
                                {
                                    if (WildcardMatch(text.Substring(txtIdx + 1), pattern.Substring(patIdx)))
                                    {
                                        return true;
                                    }
                                }
                                ++txtIdx;
                            }
                        }
                        break;
                    case '?':
                        if (txtIdx >= txtSiz)
                        {
                            return false;
                        }
                        ++txtIdx;
                        ++patIdx;
                        break;
                    default:
                        if (txtIdx >= txtSiz)
                        {
                            return false;
                        }
                        if (text[txtIdx] != pattern[patIdx])
                        {
                            return false;
                        }
                        ++txtIdx;
                        ++patIdx;
                        break;
                }
            }
            // Leftover text means no match, unless the pattern ended with '*'.
            if (txtIdx < txtSiz)
            {
                return false;
            }
            return true;
        }

        // conforms with UI expectations regarding increment option (this is not a XStringHelper method)
        // Increments the trailing number of code (e.g. "AB1337" becomes "AB1338"); an empty code becomes "1".
        // The result is kept within maxLen characters by truncating the prefix.
        public static void IncrementCode(ref string code, int maxLen)
        {
            if (string.IsNullOrEmpty(code))
            {
                code = "1";
            }
            int codeLen = code.Length;
            if (codeLen > maxLen)
            {
                // A code that is already longer than maxLen is rejected. A null code becomes "1"
                // first.
                throw new Exception();
            }

            // scan code for last group of contiguous numeric characters
            // break if either a non-numeric char or a max number of
            // digits is found (9 for max digit size)
            int charIdx, digitsFound = 0;
            for (charIdx = codeLen - 1; charIdx >= 0; charIdx--)
            {
                char ch = code[charIdx];
                // At most nine trailing digits are taken, so the number always fits in an int
                // before it is incremented.
                if ((ch < '0') || (ch > '9') || digitsFound == 9)            // not a digit, stopper; or 9 digits ... we have a winner
                {
                    break;
                }
                digitsFound++;
            }
            string strPrefix;
            int incPortion;
            if (charIdx < 0) // all numeric string rather than alpha prefixed
            {
                strPrefix = "";
                incPortion = Convert.ToInt32(code);
            }
            else if (charIdx == (codeLen - 1)) // alpha prefixed string but no numbers at the end
            {
                // No trailing digits: the result is the code with a 2 appended, because 1 is
                // incremented below.
                incPortion = 1;
                strPrefix = code;
            }
            else
            {
                strPrefix = code.Substring(0, charIdx + 1);
                incPortion = Convert.ToInt32(code.Substring(charIdx + 1));
            }
            incPortion = incPortion + 1;

            string strIncrement = Convert.ToString(incPortion);
            // Only the low nine digits are kept: 999999999 becomes 1000000000, which is cut to
            // 000000000.
            if (strIncrement.Length > 9) // start truncating from left side if too many digits
            {
                strIncrement = strIncrement.Substring(strIncrement.Length - 9, 9);
            }
            else if (strIncrement.Length < digitsFound)  // force increment to be at least 
            {
                // the size of number of digits in the numeric chunk of the string...
                // so pad the increment with extra zeroes to resolve it.
                strIncrement = strIncrement.PadLeft(digitsFound, '0');
            }

            int totalLen = strPrefix.Length + strIncrement.Length;
            if (totalLen > maxLen)
            {
                int truncateLen = totalLen - maxLen;
                // Truncation comes from the end of the prefix. If even removing the whole prefix
                // is not enough, the result is maxLen zeros, or this throws when maxLen is below
                // 9.
                if (truncateLen > strPrefix.Length)
                {
                    if (maxLen >= 9)
                    {
                        // clear the string, fill it with it's max number of zeroes
                        strPrefix = "";
                        strIncrement = new String('0', maxLen);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    strPrefix = strPrefix.Substring(0, strPrefix.Length-truncateLen);
                }

            }
            code = strPrefix + strIncrement;
        }
    }
}
