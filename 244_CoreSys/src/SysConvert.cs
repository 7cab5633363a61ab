/*
 * Converts between numbers, text, bytes and names using hand-written code. Parsers read decimal
 * text from a string or a byte range into int or double. Formatters write int and double values
 * into char buffers whose used length is returned separately, and thin wrappers trim those buffers
 * into strings or byte arrays. Further helpers cover little-endian 2- and 4-byte integers,
 * upper-case hex, a 64-symbol positional code and bit arrays. Names become file names through a
 * '~' escape and zip entry names through "&#N;" escapes; the zip decoder feeds characters one at a
 * time to IsEscape, which answers No, Yes or Maybe. Every method is static and the class holds no
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.ResourceStrings;
using Core.Sys.NoRes;

namespace Core.Sys
{
    /// <summary>
    /// Has no fields, so each method depends only on its arguments and on the SysMath and SysLang
    /// values it reads.
    /// </summary>
    public class SysConvert
    {
        /// <summary>
        /// Accepts optional leading blanks, one '-' before the first digit, decimal digits and
        /// trailing blanks. Any other character, a lone '-', or a non-blank after a trailing blank
        /// returns false with retInt 0. Digits accumulate as ret * 10 + digit, so "  -42 " gives
        /// ret 42 and then -42. An empty or all-blank string returns true with 0.
        /// </summary>
        public static bool StringToInt([NotNull] string str, out int retInt)
        {
            try
            {
                int ret = 0;
                int length = str.Length;
                bool foundDigit = false;
                bool minus = false;

                for (short i = 0; i < length; i++)
                {
                    char c = str[i];
                    if (c >= '0' && c <= '9')
                    {
                        // Skipping the multiply while ret is 0 does not change the result, since 0
                        // * 10 is 0; leading zeros as in "007" still give 7.
                        if (ret != 0)
                        {
                            ret = ret * 10;
                        }
                        int digit = c - '0';
                        ret = ret + digit;
                        foundDigit = true;
                    }
                    else if (c == ' ')
                    {
                        // Blanks before any digit fall through and are skipped; once a digit or
                        // '-' has been seen, every remaining character must be a blank.
                        if (foundDigit)
                        {
                            // The inner loop moves the shared index i to length, so the outer loop
                            // ends right after it.
                            i++;
                            for (; i < length; i++)
                            {
                                if (str[i] != ' ')
                                {
                                    retInt = 0;
                                    return false;
                                }
                            }
                        }
                    }
                    else if (c == '-')
                    {
                        // A '-' is valid only before any digit and not as the last character, so
                        // both "5-" and "-" fail.
                        if (foundDigit || i + 1 == length)
                        {
                            retInt = 0;
                            return false;
                        }
                        // Counting '-' as a digit makes a following blank count as trailing, so "-
                        // 5" is rejected.
                        foundDigit = true;
                        minus = true;
                    }
                    else
                    {
                        retInt = 0;
                        return false;
                    }
                }

                retInt = minus ? -ret : ret;
                return true;
            }
            catch
            {
                // Any exception raised while scanning, such as a null str reaching str.Length,
                // turns into false with 0.
                retInt = 0;
                return false;
            }
        }

        /// <summary>
        /// Same grammar as StringToInt, applied to len bytes starting at startPos, with each byte
        /// read as the char of the same code. A range that runs past the array throws inside the
        /// try and yields false with 0.
        /// </summary>
        public static bool ByteArrayToInt([NotNull] byte[] str, int startPos, int len, out int retInt)
        {
            try
            {
                int ret = 0;
                int digit;
                bool foundDigit = false;
                bool minus = false;

                for (short i = 0; i < len; i++)
                {
                    char c = (char)str[i + startPos];
                    if (c >= '0' && c <= '9')
                    {
                        if (ret != 0)
                        {
                            ret = ret * 10;
                        }
                        digit = c - '0';
                        ret = ret + digit;
                        foundDigit = true;
                    }
                    else if (c == ' ')
                    {
                        // only allow trailing blanks to be skipped
                        if (foundDigit)
                        {
                            i++;
                            for (; i < len; i++)
                            {
                                // Offsets stay relative to startPos, so the trailing-blank check
                                // reads the same window as the main loop.
                                if (str[i + startPos] != ' ')
                                {
                                    retInt = 0;
                                    return false;
                                }
                            }
                        }
                    }
                    else if (c == '-')
                    {
                        if (foundDigit || i + 1 == len)
                        {
                            retInt = 0;
                            return false;
                        }
                        foundDigit = true;
                        minus = true;
                    }
                    else
                    {
                        retInt = 0;
                        return false;
                    }
                }

                retInt = minus ? -ret : ret;
                return true;
            }
            catch
            {
                retInt = 0;
                return false;
            }
        }

        /// <summary>
        /// Only the first epos chars of the 12-char buffer are filled, so the copy stops there;
        /// each filled char is a digit or '-', which fits in one byte unchanged.
        /// </summary>
        [NotNull]
        public static byte[] IntToByteArray(int num)
        {
            int epos;
            char[] t = IntToCharArray(num, out epos);
            byte[] ret = new byte[epos];
            for (int i = 0; i < epos; i++)
            {
                ret[i] = (byte)t[i];
            }
            return ret;
        }

        /// <summary>
        /// Writes the decimal digits of num into a new 12-char buffer and reports the used count in
        /// len; callers must ignore the rest. Each place value from billions down to tens has a
        /// block that picks its digit with nested comparisons and subtracts it. init turns on after
        /// the first nonzero digit, so later empty places write '0' instead of being skipped.
        /// Example: 1005 writes '1' in the thousands block, '0' for hundreds and for tens because
        /// init is set, then '5' as units, giving len 4.
        /// </summary>
        [NotNull]
        public static char[] IntToCharArray(int num, out int len)
        {
            // 12 chars hold a sign plus the 10 digits of the largest int magnitude.
            char[] c = new char[12];

            // Zero skips every block; the final units step alone would also produce "0".
            if (num == 0)
            {
                c[0] = '0';
                len = 1;
                return c;
            }

            int epos;

            // The sign goes first, and the magnitude is then written from index 1 on.
            if (num < 0)
            {
                num = -num;
                c[0] = '-';
                epos = 1;
            }
            else
            {
                epos = 0;
            }

            bool init = false;

            // The billions digit can only be 1 or 2, because int tops out just above 2.1 billion.
            if (num >= 1000000000)
            {
                if (num >= 2000000000)
                {
                    c[epos] = '2';
                    num -= 2000000000;
                }
                else
                {
                    c[epos] = '1';
                    num -= 1000000000;
                }
                epos++;
                init = true;
            }

            // Unlike the lower places, this block is also entered when init is set, and it writes
            // its '0' from the inner else branch.
            if (num >= 100000000 || init)
            {
                if (num >= 500000000)
                {
                    if (num >= 700000000)
                    {
                        if (num >= 900000000)
                        {
                            c[epos] = '9';
                            num -= 900000000;
                        }
                        else if (num >= 800000000)
                        {
                            c[epos] = '8';
                            num -= 800000000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 700000000;
                        }
                    }
                    else if (num >= 600000000)
                    {
                        c[epos] = '6';
                        num -= 600000000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 500000000;
                    }
                }
                else if (num >= 200000000)
                {
                    if (num >= 400000000)
                    {
                        c[epos] = '4';
                        num -= 400000000;
                    }
                    else if (num >= 300000000)
                    {
                        c[epos] = '3';
                        num -= 300000000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 200000000;
                    }
                }
                else if (num >= 100000000)
                {
                    c[epos] = '1';
                    num -= 100000000;
                }
                else
                {
                    c[epos] = '0';
                }
                epos++;
                init = true;
            }

            // From here each place follows one pattern. A nonzero digit is chosen by comparing
            // against 5, 7, 9, 8, 6, then 2, 4, 3 times the place value, falling back to 1.
            // Otherwise a '0' is written only if a higher digit already appeared.
            if (num >= 10000000)
            {
                if (num >= 50000000)
                {
                    if (num >= 70000000)
                    {
                        if (num >= 90000000)
                        {
                            c[epos] = '9';
                            num -= 90000000;
                        }
                        else if (num >= 80000000)
                        {
                            c[epos] = '8';
                            num -= 80000000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 70000000;
                        }
                    }
                    else if (num >= 60000000)
                    {
                        c[epos] = '6';
                        num -= 60000000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 50000000;
                    }
                }
                else if (num >= 20000000)
                {
                    if (num >= 40000000)
                    {
                        c[epos] = '4';
                        num -= 40000000;
                    }
                    else if (num >= 30000000)
                    {
                        c[epos] = '3';
                        num -= 30000000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 20000000;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 10000000;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 1000000)
            {
                if (num >= 5000000)
                {
                    if (num >= 7000000)
                    {
                        if (num >= 9000000)
                        {
                            c[epos] = '9';
                            num -= 9000000;
                        }
                        else if (num >= 8000000)
                        {
                            c[epos] = '8';
                            num -= 8000000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 7000000;
                        }
                    }
                    else if (num >= 6000000)
                    {
                        c[epos] = '6';
                        num -= 6000000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 5000000;
                    }
                }
                else if (num >= 2000000)
                {
                    if (num >= 4000000)
                    {
                        c[epos] = '4';
                        num -= 4000000;
                    }
                    else if (num >= 3000000)
                    {
                        c[epos] = '3';
                        num -= 3000000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 2000000;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 1000000;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 100000)
            {
                if (num >= 500000)
                {
                    if (num >= 700000)
                    {
                        if (num >= 900000)
                        {
                            c[epos] = '9';
                            num -= 900000;
                        }
                        else if (num >= 800000)
                        {
                            c[epos] = '8';
                            num -= 800000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 700000;
                        }
                    }
                    else if (num >= 600000)
                    {
                        c[epos] = '6';
                        num -= 600000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 500000;
                    }
                }
                else if (num >= 200000)
                {
                    if (num >= 400000)
                    {
                        c[epos] = '4';
                        num -= 400000;
                    }
                    else if (num >= 300000)
                    {
                        c[epos] = '3';
                        num -= 300000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 200000;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 100000;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 10000)
            {
                if (num >= 50000)
                {
                    if (num >= 70000)
                    {
                        if (num >= 90000)
                        {
                            c[epos] = '9';
                            num -= 90000;
                        }
                        else if (num >= 80000)
                        {
                            c[epos] = '8';
                            num -= 80000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 70000;
                        }
                    }
                    else if (num >= 60000)
                    {
                        c[epos] = '6';
                        num -= 60000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 50000;
                    }
                }
                else if (num >= 20000)
                {
                    if (num >= 40000)
                    {
                        c[epos] = '4';
                        num -= 40000;
                    }
                    else if (num >= 30000)
                    {
                        c[epos] = '3';
                        num -= 30000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 20000;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 10000;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 1000)
            {
                if (num >= 5000)
                {
                    if (num >= 7000)
                    {
                        if (num >= 9000)
                        {
                            c[epos] = '9';
                            num -= 9000;
                        }
                        else if (num >= 8000)
                        {
                            c[epos] = '8';
                            num -= 8000;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 7000;
                        }
                    }
                    else if (num >= 6000)
                    {
                        c[epos] = '6';
                        num -= 6000;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 5000;
                    }
                }
                else if (num >= 2000)
                {
                    if (num >= 4000)
                    {
                        c[epos] = '4';
                        num -= 4000;
                    }
                    else if (num >= 3000)
                    {
                        c[epos] = '3';
                        num -= 3000;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 2000;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 1000;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 100)
            {
                if (num >= 500)
                {
                    if (num >= 700)
                    {
                        if (num >= 900)
                        {
                            c[epos] = '9';
                            num -= 900;
                        }
                        else if (num >= 800)
                        {
                            c[epos] = '8';
                            num -= 800;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 700;
                        }
                    }
                    else if (num >= 600)
                    {
                        c[epos] = '6';
                        num -= 600;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 500;
                    }
                }
                else if (num >= 200)
                {
                    if (num >= 400)
                    {
                        c[epos] = '4';
                        num -= 400;
                    }
                    else if (num >= 300)
                    {
                        c[epos] = '3';
                        num -= 300;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 200;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 100;
                }
                epos++;
                init = true;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            if (num >= 10)
            {
                if (num >= 50)
                {
                    if (num >= 70)
                    {
                        if (num >= 90)
                        {
                            c[epos] = '9';
                            num -= 90;
                        }
                        else if (num >= 80)
                        {
                            c[epos] = '8';
                            num -= 80;
                        }
                        else
                        {
                            c[epos] = '7';
                            num -= 70;
                        }
                    }
                    else if (num >= 60)
                    {
                        c[epos] = '6';
                        num -= 60;
                    }
                    else
                    {
                        c[epos] = '5';
                        num -= 50;
                    }
                }
                else if (num >= 20)
                {
                    if (num >= 40)
                    {
                        c[epos] = '4';
                        num -= 40;
                    }
                    else if (num >= 30)
                    {
                        c[epos] = '3';
                        num -= 30;
                    }
                    else
                    {
                        c[epos] = '2';
                        num -= 20;
                    }
                }
                else
                {
                    c[epos] = '1';
                    num -= 10;
                }
                // The tens block does not set init, because the units digit below is written
                // unconditionally.
                epos++;
            }
            else if (init)
            {
                c[epos++] = '0';
            }

            // num is now 0-9, and adding 48 gives the matching ASCII digit; for example, 5 becomes
            // '5'.
            c[epos++] = (char)(num + 48);
            len = epos;

            return c;
        }

        /// <summary>
        /// Parses optional leading blanks, one leading '-', digits with at most one '.', and
        /// trailing blanks, without reading the current culture. Any 'e' or 'E' hands the whole
        /// string to double.TryParse instead. Digits accumulate into ret as an integer while
        /// decimalDigits counts fraction digits, which are applied in one scaling step at the end.
        /// str must not be null, since there is no try block here. An empty or all-blank string
        /// returns true with 0.0.
        /// </summary>
        public static bool StringToDouble(string str, out double result)
        {
            double ret = 0.0;
            int totalLen = str.Length;

            // -1 means no '.' has been seen yet; from 0 up, it counts the digits after the point.
            int decimalDigits = -1;

            bool minus = false;
            bool foundDigit = false;

            for (int i = 0; i < totalLen; i++)
            {
                char c = str[i];
                if (c >= '0' && c <= '9')
                {
                    // Fraction digits past the 15th are ignored, so the scale never needs an entry
                    // beyond 15. Integer-part digits are always taken, because decimalDigits stays
                    // -1 for them.
                    if (decimalDigits < 15)
                    {
                        ret = (ret * 10.0) + (c - '0');
                        if (decimalDigits > -1)
                            decimalDigits++;
                    }
                    foundDigit = true;
                }
                else if (c == '.')
                {
                    // A second '.' fails, so "1.2.3" returns false.
                    if (decimalDigits > -1)
                    {
                        result = 0.0;
                        return false;
                    }
                    decimalDigits = 0;
                    // Setting foundDigit here makes a later '-' fail and a later blank count as
                    // trailing.
                    foundDigit = true;
                }
                else if (c == '-')
                {
                    // A '-' is accepted only before any digit or point, so "5-" and ".-5" fail.
                    if (foundDigit)
                    {
                        result = 0.0;
                        return false;
                    }
                    minus = true;
                    foundDigit = true;
                }
                else if (c == ' ')
                {
                    if (foundDigit)
                    {
                        i++;

                        //  check that there are no digits after a blank
                        for (; i < totalLen; i++)
                        {
                            if (str[i] != ' ')
                            {
                                result = 0.0;
                                return false;
                            }
                        }
                        break;
                    }
                }
                else if ((c == 'e') || (c == 'E'))
                {
                    // The exponent path reparses from the first char with
                    // SysLang.CULTURE_INFO_ENGLISH_US. These styles allow no leading or trailing
                    // white space, so blanks around an exponent number make it fail.
                    if (double.TryParse(str, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, SysLang.CULTURE_INFO_ENGLISH_US, out result))
                        return true;
                    else
                    {
                        result = 0.0;
                        return false;
                    }
                }
                else
                {
                    result = 0.0;
                    return false;
                }
            }

            // decimalDigits is 0 for "5." and -1 with no point, and neither case scales. Example:
            // "12.5" leaves ret 125 and decimalDigits 1, so entry 1 of
            // SysMath.DOUBLE_SUB_POWERS_OF_TEN is applied.
            if (decimalDigits > 0)
            {
                ret *= SysMath.DOUBLE_SUB_POWERS_OF_TEN[decimalDigits];
            }

            if (minus)
            {
                ret = -ret;
            }

            result = ret;
            return true;
        }

        /// <summary>
        /// Wraps DoubleToCharArray and keeps only the first len chars of its buffer.
        /// </summary>
        [NotNull]
        public static string DoubleToString(double num)
        {
            int len;
            char[] arr = DoubleToCharArray(num, out len);
            return new String(arr, 0, len);
        }

        /// <summary>
        /// Copies the filled chars one byte each. The fast path writes only digits, '-' and '.',
        /// while text from the Convert.ToString path is cast char by char as well.
        /// </summary>
        [NotNull]
        public static byte[] DoubleToByteArray(double num)
        {
            int epos;
            char[] t = DoubleToCharArray(num, out epos);
            byte[] ret = new byte[epos];
            for (int i = 0; i < epos; i++)
            {
                ret[i] = (byte)t[i];
            }
            return ret;
        }

        /// <summary>
        /// Formats d as an integer part plus up to 8 rounded fraction digits, with trailing zeros
        /// dropped, and returns the buffer together with its used length.
        /// </summary>
        [NotNull]
        public static char[] DoubleToCharArray(double d, out int len)
        {
            // 0x5F5E100 equals 100000000, mirroring the negative bound. Values outside that range
            // use Convert.ToString, which formats with the current culture and returns an exactly
            // filled buffer.
            if (d >= 0x5F5E100 || d < -100000000)
            {
                // use slow .net code
                char[] arr = Convert.ToString(d).ToCharArray();
                len = arr.Length;
                return arr;
            }

            // The sign is read from d itself because (int)d truncates toward zero: for -0.5,
            // beforeDec is 0, and only isMinus keeps the '-'.
            bool isMinus = SysMath.IsNegative(d);

            char[] c = new char[25];
            int epos = 0;

            // beforeDec holds the integer part and afterDec the signed remainder, whose magnitude
            // is below 1.
            int beforeDec = (int)d;
            double afterDec = d - beforeDec;
            int afterDecInt;

            if (afterDec >= 0)
            {
                // Adding or subtracting 0.000000005 before scaling by 100000000 rounds the
                // fraction to 8 digits. For example, 3.14159 gives about 0.141590005 * 100000000,
                // truncated to 14159000.
                afterDecInt = (int)((afterDec + 0.000000005) * 100000000);
            }
            else
            {
                afterDecInt = (int)((afterDec - 0.000000005) * 100000000);
            }

            // Only the magnitude of the fraction is written; the sign is already held in isMinus.
            if (afterDecInt < 0)
            {
                afterDecInt = -afterDecInt;
            }

            // Rounding can carry into the integer part: 2.999999999 makes afterDecInt 100000000,
            // so beforeDec becomes 3 and no fraction is written.
            if (afterDecInt >= 100000000)
            {
                if (beforeDec >= 0)
                    beforeDec++;
                else
                    beforeDec--;

                afterDecInt = 0;
            }

            if (isMinus)
                c[epos++] = '-';

            // A zero integer part still prints '0', so a value such as -0.5 starts with "-0".
            if (beforeDec == 0)
            {
                c[epos++] = '0';
            }
            else
            {
                if (beforeDec < 0)
                {
                    beforeDec = -beforeDec;
                }

                bool init = false;
                // Digits come from dividing by each SysMath.INT_POWERS_OF_TEN entry in table
                // order. init suppresses zeros until the first nonzero digit; after that, entries
                // larger than the remainder write '0'.
                for (int i = 0; i < SysMath.INT_POWERS_OF_TEN.Length; i++)
                {
                    int pot = SysMath.INT_POWERS_OF_TEN[i];
                    if (beforeDec < pot)
                    {
                        if (init)
                            c[epos++] = '0';
                    }
                    else
                    {
                        int t = beforeDec / pot;
                        init = true;
                        c[epos++] = (char)(t + 48);
                        beforeDec -= (t * pot);
                    }
                }
            }

            // An afterDecInt of 0, including after a rounding carry, writes no decimal point at
            // all.
            if (afterDecInt > 0)
            {
                c[epos++] = '.';

                // Each entry larger than the remainder writes '0', which keeps the leading zeros
                // of the fraction. The loop stops once the remainder reaches 0, which drops
                // trailing zeros.
                for (int i = 0; i < SysMath.INT_POWERS_OF_TEN.Length; i++)
                {
                    int pot = SysMath.INT_POWERS_OF_TEN[i];

                    if (afterDecInt < pot)
                    {
                        c[epos++] = '0';
                    }
                    else
                    {
                        int t = afterDecInt / pot;
                        c[epos++] = (char)(t + 48);
                        afterDecInt -= (t * pot);

                        if (afterDecInt == 0)
                            break;
                    }
                }
            }

            len = epos;
            return c;
        }

        /// <summary>
        /// Same grammar as StringToDouble over len bytes from startPos, but with no exponent
        /// support. All digits are accumulated, and the scale goes past the 16th table entry.
        /// </summary>
        public static bool ByteArrayToDouble([NotNull] byte[] str, int startPos, int len, out double result)
        {
            double ret = 0.0;
            int decimalDigits = -1;
            bool minus = false;
            bool foundDigit = false;

            for (int i = 0; i < len; i++)
            {
                // Each byte is read as the char of the same code, at offsets relative to startPos.
                // There is no try block here, so a range past the array throws.
                char c = (char)str[i + startPos];
                if (c >= '0' && c <= '9')
                {
                    ret = (ret * 10.0) + (c - '0');
                    // decimalDigits keeps counting past 15 here, and the scaling step below has to
                    // handle that.
                    if (decimalDigits > -1)
                        decimalDigits++;
                    foundDigit = true;
                }
                else if (c == '.')
                {
                    if (decimalDigits > -1)
                    {
                        result = 0.0;
                        return false;
                    }
                    decimalDigits = 0;
                    foundDigit = true;
                }
                else if (c == '-')
                {
                    if (foundDigit)
                    {
                        result = 0.0;
                        return false;
                    }
                    minus = true;
                    foundDigit = true;
                }
                else if (c == ' ')
                {
                    if (foundDigit)
                    {
                        i++;

                        //  check that there are no digits after a blank
                        for (; i < len; i++)
                        {
                            if (str[i + startPos] != ' ')
                            {
                                result = 0.0;
                                return false;
                            }
                        }
                        break;
                    }
                }
                else
                {
                    result = 0.0;
                    return false;
                }
            }

            if (decimalDigits > 0)
            {
                // More than 15 fraction digits are still multiplied into ret; they are scaled by
                // entry 16 and then by the remaining powers of ten.
                if (decimalDigits > 15)
                {
                    ret *= SysMath.DOUBLE_SUB_POWERS_OF_TEN[16];
                    // Example: 18 fraction digits apply entry 16 and then Math.Pow(10.0, -2).
                    ret *= Math.Pow(10.0, 16 - decimalDigits);
                }
                else
                {
                    ret *= SysMath.DOUBLE_SUB_POWERS_OF_TEN[decimalDigits];
                }
            }

            if (minus)
                ret = -ret;

            result = ret;
            return true;
        }

        /// <summary>
        /// Writes two upper-case hex digits per byte, high nibble first. An empty array gives "",
        /// and { 0x3C } gives "3C" (60 / 16 = 3, 60 % 16 = 12).
        /// </summary>
        public static string ByteArrayToHexString([NotNull] byte[] bArray)
        {
            const string hexNumbers = "0123456789ABCDEF";

            int len = bArray.Length;
            char[] hexString = new char[len * 2];
            int pos = 0;

            for (int i = 0; i < len; i++)
            {
                byte bVal = bArray[i];
                hexString[pos++] = hexNumbers[bVal / 16];
                hexString[pos++] = hexNumbers[bVal % 16];
            }

            return (new string(hexString));
        }

        /// <summary>
        /// Reverses ByteArrayToHexString. The lookup string holds only upper-case letters, so "3c"
        /// throws while "3C" gives 60. An odd length, or any char outside the lookup, throws.
        /// </summary>
        public static byte[] HexStringToByteArray([NotNull] string s)
        {
            const string hexNumbers = "0123456789ABCDEF";

            int len = s.Length;
            if (len % 2 != 0)
            {
                throw new Exception("Odd number of characters in string in HexStringToByteArray");
            }

            len = len / 2;
            byte[] retArr = new byte[len];
            int pos = 0;

            for (int i = 0; i < len; i++)
            {
                int firstChar = hexNumbers.IndexOf(s[pos++]);
                int secondChar = hexNumbers.IndexOf(s[pos++]);
                if (firstChar < 0 || secondChar < 0)
                {
                    throw new Exception("Invalid string in HexStringToByteArray");
                }
                retArr[i] = (byte)((16 * firstChar) + secondChar);
            }

            return retArr;
        }

        /// <summary>
        /// Reads two bytes little-endian: { 0x34, 0x12 } at pos gives 0x1234, which is 4660.
        /// </summary>
        public static uint ArrayTo2ByteUInt([NotNull] byte[] array, int pos)
        {
            return array[pos] + (uint)array[pos + 1] * 256;
        }

        /// <summary>
        /// Reads four bytes, lowest first. The uint casts keep the high terms, up to 255 * 2^24,
        /// from overflowing int.
        /// </summary>
        public static uint ArrayTo4ByteUInt([NotNull] byte[] array, int pos)
        {
            return (array[pos] + (uint)array[pos + 1] * 256 + (uint)array[pos + 2] * 256 * 256 + (uint)array[pos + 3] * 256 * 256 * 256);
        }

        /// <summary>
        /// Writes the low byte first, matching ArrayTo2ByteUInt. Bits above 16 are cut off by the
        /// byte cast, so 0x12345 writes 0x45 and 0x23.
        /// </summary>
        public static void Write2ByteUIntToArray([NotNull] byte[] array, int pos, uint val)
        {
            array[pos] = (byte)(val % 256);
            array[pos + 1] = (byte)(val >> 8);
        }

        /// <summary>
        /// Mirrors ArrayTo4ByteUInt, so writing val and then reading at the same pos returns val.
        /// </summary>
        public static void Write4ByteUIntToArray([NotNull] byte[] array, int pos, uint val)
        {
            array[pos] = (byte)(val % 256);
            array[pos + 1] = (byte)((val >> 8) % 256);
            array[pos + 2] = (byte)((val >> 16) % 256);
            array[pos + 3] = (byte)(val >> 24);
        }

        /// <summary>
        /// Maps each char to one byte of the same code; chars above 255 become 63, the code of '?'.
        /// </summary>
        public static byte[] StringToByteArray([NotNull] string str)
        {
            int sLength = str.Length;
            byte[] byteRet = new byte[sLength];
            for (int i = 0; i < sLength; i++)
            {
                char c = str[i];
                byteRet[i] = (c > 255) ? (byte)63 : Convert.ToByte(c);
            }
            return byteRet;
        }

        /// <summary>
        /// Inverse of StringToByteArray: each byte becomes the char of the same code, so strings
        /// whose chars are all at most 255 round-trip.
        /// </summary>
        public static string ByteArrayToString([NotNull] byte[] b)
        {
            int length = b.Length;
            char[] c = new char[length];
            for (int i = 0; i < length; i++)
            {
                c[i] = (char)b[i];
            }
            return new String(c);
        }

        /// <summary>
        /// Writes num in base 64 using this class's own alphabet, with the most significant symbol
        /// first through prepending; 0 and negative numbers give "". Example: 65 gives remainder 1
        /// ('B'), then 1 ('B'), so "BB".
        /// </summary>
        public static string Base10NumberToBase64(int num)
        {
            //                         000000000111111111122222222223333333333444444444455555555556666666666
            //                         123456789012345678901234567890123456789012345678901234567890123456789012
            const string NUM_TO_BASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+-";

            string retString = "";
            while (num > 0)
            {
                int rem = num % 64;
                retString = Convert.ToString(NUM_TO_BASE[rem]) + retString;
                num /= 64;
            }
            return retString;
        }

        /// <summary>
        /// Inverse of Base10NumberToBase64: each symbol's position in the alphabet is added after
        /// multiplying the total by 64. So "BB" gives 1 * 64 + 1 = 65, and "" gives 0.
        /// </summary>
        public static int Base64NumberToBase10([NotNull] string str)
        {
            //                         000000000111111111122222222223333333333444444444455555555556666666666
            //                         123456789012345678901234567890123456789012345678901234567890123456789012
            const string NUM_TO_BASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+-";

            int retInt = 0;
            int size = str.Length;
            for (int i = 0; i < size; i++)
            {
                retInt *= 64;
                retInt = retInt + NUM_TO_BASE.IndexOf(str[i]);
            }

            return retInt;
        }

        /// <summary>
        /// A BitArray built from one int has 32 bits, with bit i of flags at index i.
        /// </summary>
        public static BitArray BitArrayFromInteger(int flags)
        {
            return new BitArray(new int[] { flags });
        }

        /// <summary>
        /// Only the first 31 bits are read, so the sign bit is never set and the result is never
        /// negative. For example, bits 0 and 2 set give 5.
        /// </summary>
        public static int IntegerFromBitArray([NotNull] BitArray array)
        {
            int ret = 0;
            int count = Math.Min(31, array.Count);
            for (int i = 0; i < count; i++)
            {
                if (array[i])
                {
                    ret = ret + (1 << i);
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps characters that are invalid or special in file names to a letter. Space maps to 'S'
        /// unless skipSpace leaves it a space. Every other char comes back unchanged, which is how
        /// CodeToFilename detects a mapping.
        /// </summary>
        public static char CodeCharToFilename(char codeChar, bool skipSpace)
        {
            switch (codeChar)
            {
                case ' ':
                    {
                        return skipSpace ? ' ' : 'S';
                    }
                case '.': return 'D';
                case '\\': return 'B';
                case '/': return 'F';
                case ':': return 'C';
                case '*': return 'A';
                case '?': return 'Q';
                case '\"': return 'U';
                case '<': return 'L';
                case '>': return 'G';
                case '|': return 'P';
                case ';': return 'E';
                case ',': return 'O';
            }
            return codeChar;
        }

        /// <summary>
        /// Tests valid name. Use with filenames without extensions.
        /// </summary>
        /// <param name="name">Name of file without extension.</param>
        public static bool IsReservedFilename([NotNull]string name)
        {
            // Matches the whole name, ignoring case, so "CON" and "com1" match while "con.txt" and
            // "com10" do not.
            string pattern = @"^((prn)|(con)|(aux)|(nul)|(com\d)|(lpt\d))$";
            return Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Escapes code into a file name: each mapped char becomes '~' plus its letter, and '~'
        /// itself becomes "~~". As a result, every '~' in the output starts a two-char escape, and
        /// escapes cannot be confused with plain letters. Example: "a.b" becomes "a~Db".
        /// </summary>
        [NotNull]
        public static string CodeToFilename([NotNull]string code, bool skipSpace)
        {
            StringBuilder s = new StringBuilder(code.Length);
            foreach (char c in code)
            {
                // Upper-casing first lets a change made by CodeCharToFilename be detected by
                // comparing against cUp; unmapped chars are appended in their original case.
                char cUp = Char.ToUpper(c);
                char codeToChar = CodeCharToFilename(cUp, skipSpace);
                // The map returns '~' for no other char, so this branch is reached only for '~'
                // itself.
                if (codeToChar == '~')
                {
                    s.AppendFormat("{0}{1}", '~', '~');
                }
                else if (codeToChar != cUp)
                {
                    s.AppendFormat("{0}{1}", '~', codeToChar);
                }
                else
                {
                    s.Append(c);
                }
            }
            string fileNameString = s.ToString();

            // Certain filenames are reserved on Windows regardless of the file extension.  By definition, Code names do not use extensions.
            if (IsReservedFilename(fileNameString))
            {
                // The "~Z" prefix breaks the reserved match, so "nul" becomes "~Znul". It cannot
                // collide with an escape, because no mapped letter is 'Z'.
                fileNameString = string.Format("{0}{1}{2}", '~', 'Z', fileNameString);
            }

            return fileNameString;
        }

        /// <summary>
        /// Converts a filename/directory into a string that can be safely placed into a zip file.
        /// Assumes that fileName does not have any escapes.
        /// </summary>
        /// <param name="fileName">File/Directory name to convert.</param>
        /// <returns>Zip-safe name with slashes corrected and chars escaped.</returns>
        [NotNull]
        public static string FileNameToZipSafeName([CanBeNull]string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            StringBuilder sb = new StringBuilder(fileName.Length * 2);

            for (int i = 0, length = fileName.Length; i < length; i++)
            {
                char c = fileName[i];
                int charAsInt = c;

                // Each directory separator becomes '/'. Chars above 255 become "&#N;" with the
                // decimal code, so code 937 becomes "&#937;". An '&' followed by '#' becomes
                // "&#38;", so text already shaped like an escape decodes back to itself.
                if (c == Path.DirectorySeparatorChar)
                    sb.Append('/');
                else if (charAsInt > 255 || (c == '&' && length > i + 1 && fileName[i + 1] == '#'))
                    sb.Append(string.Format("&#{0};", charAsInt));
                else
                    sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reverses FileNameToZipSafeName. Chars collect in sbCandidate while IsEscape answers
        /// Maybe; on Yes they are replaced by the decoded char, and on No they are copied out.
        /// Example: "&amp;#937;" grows from "&amp;" to "&amp;#937;" and is then emitted as the
        /// single char with code 937.
        /// </summary>
        [NotNull]
        public static string ZipSafeNameToFileName([CanBeNull]string zipSafeName)
        {
            if (string.IsNullOrEmpty(zipSafeName))
            {
                return "";
            }

            StringBuilder sbRetVal = new StringBuilder(zipSafeName.Length);
            // Holds the chars of a possible escape that is not yet decided.
            StringBuilder sbCandidate = new StringBuilder(10);
            foreach (char c in zipSafeName)
            {
                // The separator swap happens before the escape test, so a '/' inside a candidate
                // ends it with No.
                sbCandidate.Append(c == '/' ? Path.DirectorySeparatorChar : c);

                char decodedChar;
                switch (IsEscape(sbCandidate, out decodedChar))
                {
                    case IsMatch.Yes:
                        sbRetVal.Append(decodedChar);
                        sbCandidate.Clear();
                        break;
                    case IsMatch.No:
                        int length = sbCandidate.Length;
                        // The char that broke the match may itself start a new escape, e.g.
                        // "&&#65;", so it is carried into the next candidate.
                        if (length > 1)
                        {
                            char lastChar = sbCandidate[length - 1];
                            sbCandidate.Remove(length - 1, 1);
                            sbRetVal.Append(sbCandidate);
                            sbCandidate.Clear();
                            sbCandidate.Append(lastChar);
                        }
                        else
                        {
                            sbRetVal.Append(sbCandidate);
                            sbCandidate.Clear();
                        }
                        break;
                }
            }
            // An unterminated escape at the end, such as "&#12", is copied through unchanged.
            if (sbCandidate.Length > 0)
            {
                sbRetVal.Append(sbCandidate);
            }

            return sbRetVal.ToString();
        }

        /// <summary>
        /// Maybe means the candidate is still a valid prefix of "&amp;#", digits, ';', and more
        /// chars are needed.
        /// </summary>
        enum IsMatch { No, Yes, Maybe }
        /// <summary>
        /// Checks the candidate against the form '&amp;', '#', one or more digits, then ';'. Each
        /// later char must be a digit or ';', so "&amp;" and "&amp;#" give Maybe. On a closing ';',
        /// the digits are parsed and cast to char for Yes, while a parse failure gives No.
        /// </summary>
        private static IsMatch IsEscape([CanBeNull] StringBuilder s, out char decoded)
        {
            decoded = '\0';
            if (s == null)
            {
                return IsMatch.No;
            }

            int length = s.Length;
            char last = s[length - 1];
            if (length == 0 || (length > 0 && s[0] != '&' || (length > 1 && s[1] != '#') || (length > 2 && !char.IsNumber(s[2]) || length > 3 && !char.IsNumber(last) && last != ';')))
            {
                return IsMatch.No;
            }

            if (last == ';')
            {
                int retInt;
                // ToString(2, length - 3) takes the chars between "&#" and ';', for example "937"
                // from "&#937;".
                if (Int32.TryParse(s.ToString(2, length - 3), out retInt))
                {
                    decoded = (char) retInt;
                    return IsMatch.Yes;
                }

                return IsMatch.No;
            }

            return IsMatch.Maybe;
        }

        /// <summary>
        /// Converts an anonymous object into a dictionary of strings whose keys are
        /// the anonymous objects' property names. Only works with properties,
        /// not fields.
        /// </summary>
        /// <param name="obj">Anonymous object to convert.</param>
        /// <param name="dictionary">Dictionary to populate with values.></param>
        public static void AnonObjToStringIDictionary([NotNull]object obj, [NotNull]IDictionary<string, string> dictionary)
        {
            // Reads public instance properties through reflection and stores each value's
            // ToString() under the property name. The indexer overwrites keys that already exist
            // instead of throwing on duplicates.
            foreach (System.Reflection.PropertyInfo propertyInfo in obj.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                object value = propertyInfo.GetValue(obj, null);
                dictionary[propertyInfo.Name] = value.ToString();
            }
        }

        /// <summary>
        /// Strips every '$', '£' and '€' and nothing else, so "$1,200" becomes "1,200"; null gives
        /// "".
        /// </summary>
        public static string RemoveCurrencies(string amtString)
        {
            if (amtString != null)
            {
                return Regex.Replace(amtString, "[$£€]", "");
            }

            return "";
        }

        /// <summary>
        /// Writes year, month, day, hour, minute and second zero-padded, with the hour on the
        /// 24-hour clock. The strings therefore sort in time order and contain only digits and
        /// underscores.
        /// </summary>
        [NotNull]
        public static string FormatDateTimeSortableWithUnderscores([NotNull]DateTime dt)
        {
            return string.Format("{0:D4}_{1:D2}_{2:D2}_{3:D2}_{4:D2}_{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }
    }
}
