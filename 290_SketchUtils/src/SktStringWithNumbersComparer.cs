/*
 * Orders strings so that runs of digits compare by numeric value rather than character by
 * character, so "file2" sorts before "file10". The loop walks both strings together; where both
 * hold a digit run it compares the parsed numbers, otherwise it compares single characters by
 * code. When the shared part gives no decision, an ordinary string comparison settles it.
 */
using System;
using System.Collections.Generic;


namespace Sketch.Utils
{
    public class SktStringWithNumbersComparer : IComparer<string>
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that; the comparer keeps no state
        /// between calls.
        /// </summary>
        private static SktStringWithNumbersComparer _cachedStringWithNumbersComparer;

        public static SktStringWithNumbersComparer GetInstance()
        {
            if (_cachedStringWithNumbersComparer == null)
            {
                _cachedStringWithNumbersComparer = new SktStringWithNumbersComparer();
            }
            return _cachedStringWithNumbersComparer;
        }

        public int Compare(string str1, string str2)
        {
            // Null is treated as empty, so Compare(null, "") returns 0.
            str1 = str1 ?? string.Empty;
            str2 = str2 ?? string.Empty;
            string num1 = "";
            string num2 = "";
            int nDigitCh;
            int i;
            // How far the str2 index runs ahead of the str1 index, needed once equal numbers were
            // written with different digit counts, as with leading zeros.
            int off = 0;
            for (i = 0; i < str1.Length && i + off < str2.Length; i++)
            {
                int ctr;
                bool loop = true;
                ctr = i;
                do
                {
                    // A one-character string parses as an int only when it is a digit.
                    if (int.TryParse(str1[ctr].ToString(), out nDigitCh))
                    {
                        num1 += str1[ctr].ToString();
                        ctr++;
                    }
                    else {
                        loop = false;
                    }
                }
                while (loop && ctr < str1.Length);

                loop = true;
                ctr = i + off;
                do
                {
                    if (int.TryParse(str2[ctr].ToString(), out nDigitCh))
                    {
                        num2 += str2[ctr].ToString();
                        ctr++;
                    }
                    else {
                        loop = false;
                    }
                }
                while (loop && ctr < str2.Length);

                if (num1.Length > 0 && num2.Length > 0)
                {
                    int intNum1, intNum2;
                    if (int.TryParse(num1, out intNum1) && int.TryParse(num2, out intNum2))
                    {
                        if (intNum1 > intNum2)
                        {
                            return 1;
                        }
                        else if (intNum1 < intNum2)
                        {
                            return -1;
                        }
                        else
                        {
                            // ctr already includes any earlier offset, because it started at i +
                            // off, so assigning rather than adding keeps the running difference
                            // right.
                            off = ctr - (i + num1.Length);
                            i = i + num1.Length - 1;
                            num1 = "";
                            num2 = "";
                            // Skips past the equal number in both strings; the loop increment lands on the
                            // first char after it. Example: "a12b" vs "a012c" both give 12, then
                            // comparison continues at index 3 of str1 and index 4 of str2.
                        }
                    }
                }
                else
                {

                    // Reached when at least one side is not a digit; the characters are compared
                    // by their UTF-16 code.
                    if (str1[i] > str2[i + off])
                    {
                        return 1;
                    }
                    else if (str1[i] < str2[i + off])
                    {
                        return -1;
                    }
                }
            }
            // Decides strings whose compared part matched; "a1" against "a01" ties on the number
            // 1, so this culture-aware comparison returns positive because '1' sorts after '0'.
            return str1.CompareTo(str2);
        }
    }
}
