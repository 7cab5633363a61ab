namespace Jalterel.Core.Calculations
{
    using System;
    using System.Linq;

    public static class XStrings
    {
        /// <summary>
        /// This function will check a comma delimited string to see if it contains a specific substring.
        /// </summary>
        /// <param name="list">Comma delimited list</param>
        /// <param name="findStr">Substring to find in the list</param>
        /// <returns>True if it's in the comma delimited list, False if it's not</returns>
        public static bool StringListContainsString(string list, string findStr)
        {
            // Entries are not trimmed, so " a" in the list does not match "a". A null list throws.
            String[] entries = list.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (entries.Length == 0) return false;
            foreach (String entry in entries)
            {
                if (String.Compare(findStr, entry, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A method to perform wildcard_matching (like string.Contains() but also wildcards).
        /// This method uses two wildcard characters:
        ///     '*' means zero orm ore chars
        ///     '?' means one char.
        /// </summary>
        /// <param name="text">the intput string</param>
        /// <param name="pattern">the pattern string</param>
        /// <returns>True if the pattern matches.</returns>
        public static bool WildcardMatch(string text, string pattern)
        {
            int i = 0, j = 0;
            // A null text is treated as empty. A null pattern therefore matches only null or empty
            // text.
            int N = text == null ? 0 : text.Length;
            int M = pattern == null ? 0 : pattern.Length;
            while (i < M)
            {
                //until end of shorter of 2 (pat or text)
                char p = pattern[i];
                switch (p)
                {
                    case '*':    //if zero or more chars
                        // A trailing '*' matches whatever text is left.
                        if (i == M - 1)
                            return true;
                        //now proceed to check if the next pattern char a number of text chars after the next match.
                        char t = pattern[++i];
                        // Consecutive stars are collapsed by re-entering the loop on the next
                        // star.
                        if (t == '*') continue;//so we skip any directly followed by more (can't use a modified pattern.
                        ++i;
                        // Every text char matching the char after '*' is tried with the rest of
                        // the pattern, so "*b" matches "abab".
                        while (true)
                        {
                            if (j >= N)
                                return false;
                            if (t == '?' || text[j] == t)
                            {
                                if (WildcardMatch(text.Substring(j + 1), pattern.Substring(i)))
                                    return true;
                            }
                            j++;
                        }
                    case '?':    //if one char, then that char must match
                        if (j >= N)
                            return false;
                        j++;
                        i++;
                        break;
                    default:    //for any other char, they must match
                        if (j >= N)
                            return false;
                        if (text[j] != p)
                            return false;
                        j++;
                        i++;
                        break;
                }
            }
            // The whole text must be consumed, so this is a full match, not a substring search.
            if (j < N)
                return false;
            return true;
        }

        /// <summary>
        /// Increments the trailing number of code and keeps its zero padding. "AB009" becomes
        /// "AB010", and "A99" becomes "A100". A code with no trailing digits gets a 2 appended, so
        /// "AB" becomes "AB2". Null or empty input becomes "2".
        /// </summary>
        public static void IncrementCode(ref String code, int maxLen)
        {
            if (String.IsNullOrEmpty(code))
                code = "1";

            int codeLen = code.Length;
            if (codeLen > maxLen)  //should not happen due to constraints.
                throw new Exception();

            //Find the longest string of contiguous ascii numerals at the end of the string        
            int k = 0;
            int i;
            for (i = codeLen - 1; i >= 0; i--)
            {
                Char ch = code[i];
                // At most 9 trailing digits are taken so the value fits in an int. Any digits
                // before those stay in the prefix.
                if (ch < '0' || ch > '9' || k == 9)
                    break;
                k++;
            }

            String prefix;
            int val;
            if (i < 0)
            {
                prefix = "";
                val = Convert.ToInt32(code);
            }
            else if (i == (codeLen - 1))
            {
                val = 1;
                prefix = code;
            }
            else
            {
                prefix = code.Substring(0, i + 1);
                val = Convert.ToInt32(code.Substring(i + 1));
            }
            val++;
            String numStr = Convert.ToString(val);
            // Overflow past 9 digits keeps the low 9, so 999999999 becomes 000000000.
            if (numStr.Length > 9)
            {
                numStr = numStr.Substring(numStr.Length - 9, 9);
            }
            else if (numStr.Length < k)
            {
                numStr = numStr.PadLeft(k, '0');
            }

            // When the result is too long, characters are cut from the end of the prefix. If the
            // prefix cannot absorb the excess, the result becomes all zeros when maxLen is at
            // least 9, and throws otherwise.
            if ((prefix.Length + numStr.Length) > maxLen)
            {
                int rem = prefix.Length + numStr.Length - maxLen;
                if (rem > prefix.Length)
                {
                    if (maxLen >= 9)
                    {
                        prefix = "";
                        numStr = new String('0', maxLen);
                    }
                    else throw new Exception();
                }
                else
                {
                    prefix = prefix.Substring(0, prefix.Length - rem);
                }
            }
            code = (prefix + numStr);
        }
    }
}
