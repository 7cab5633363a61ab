namespace Sketch.Sys
{
    using System;
    using System.Globalization;

    using Sketch.Data.Res.Extras;
    using Sketch.Interface.Extras;

    /// <summary>
    /// Culture-independent number conversions that avoid the framework parsers for the common
    /// cases.
    /// </summary>
    public static class SktConvert
    {
        /// <summary>
        /// Accepts optional leading and trailing spaces, one leading minus, and decimal digits
        /// only. Any failure, including overflow, returns false with retInt set to 0.
        /// </summary>
        public static bool StringToInt(string str, out int retInt)
        {
            try
            {
                int nValue = 0;
                int nLength = str.Length;
                bool bGotDigit = false;
                bool bIsNegative = false;
                // The index is a short, so for strings longer than 32767 characters it wraps
                // negative and indexing throws, which the catch turns into false.
                for (short i = 0; i < nLength; ++i)
                {
                    char chr = str[i];
                    if (chr >= '0' && chr <= '9')
                    {
                        if (nValue != 0)
                        {
                            // ReSharper disable once RedundantCast
                            nValue = checked((int)nValue * 10);
                        }

                        // ReSharper disable once RedundantCast
                        int nTempDigit = checked ((int)chr - (int)'0');
                        // ReSharper disable once RedundantCast
                        nValue = checked((int)nValue + (int)nTempDigit);
                        bGotDigit = true;
                    }
                    else if (chr == ' ')
                    {
                        // Leading spaces are skipped; a space after a digit or minus starts the
                        // trailing run, which may hold only spaces.
                        if (!bGotDigit) continue;

                        ++i;
                        for (; i < nLength; ++i)
                        {
                            if (str[i] == ' ') continue;

                            retInt = 0;
                            return false;
                        }
                        break;
                    }
                    else if (chr == '-')
                    {
                        // A minus after a digit or as the last character fails, and a second minus
                        // fails because bGotDigit is already set by the first.
                        if (bGotDigit || i + 1 == nLength)
                        {
                            retInt = 0;
                            return false;
                        }
                        // Setting bGotDigit here makes a following space end the number, so "- 5"
                        // is rejected; a lone "-" followed only by spaces returns 0.
                        bGotDigit = true;
                        bIsNegative = true;
                    }
                    else
                    {
                        retInt = 0;
                        return false;
                    }
                }

                if (bIsNegative)
                {
                    // ReSharper disable once RedundantCast
                    retInt = checked(0 - (int)nValue);
                }
                else
                {
                    retInt = nValue;
                }
            }
            catch
            {
                retInt = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses plain decimal text by hand and falls back to Double.TryParse with en-US rules
        /// only when an exponent is seen. An empty or all-space string returns true with 0.0.
        /// </summary>
        public static bool StringToDouble(string str, out double result)
        {
            double v = 0.0;
            int length = str.Length;

            // Digits past the 15th after the decimal point are dropped; digits before the point
            // are never limited.
            const int MAX_DEC_DIGITS = 15;
            int dec = -1;
            bool bNegative = false;
            bool bIsValid = false;
            for (int i = 0; i < length; i++)
            {
                char chr = str[i];

                if (chr >= '0' && chr <= '9')
                {
                    // dec counts digits after the point, so "1.25" ends with v = 125 and dec = 2,
                    // later scaled to 1.25.
                    if (dec < MAX_DEC_DIGITS)
                    {
                        v = v * 10.0 + (chr - '0');
                        if (dec > -1)
                            dec++;
                    }

                    bIsValid = true;
                }
                else if (chr == '.')
                {
                    // Check for more than 1 decimal
                    if (dec > -1)
                    {
                        result = 0.0;
                        return false;
                    }
                    dec = 0;
                    bIsValid = true;
                }
                else if (chr == '-')
                {
                    // check for the minus sign when it is not the first character...
                    // bIsValid not set until another digit is found
                    if ( bIsValid )
                    {
                        result = 0.0;
                        return false;
                    }
                    // Setting this flag is OK...this catches multiple minus signs.
                    bNegative = true;
                    // The flag also makes a minus after a lone "." fail, so "-.5" parses but ".-5"
                    // does not.
                    bIsValid = true; // Minus sign handled.
                }
                else if (chr == ' ')
                {
                    if (!bIsValid) continue;

                    ++i; // point to the next character
                    for (; i < length; ++i)
                    {
                        chr = str[i];
                        if (chr != ' ')
                        {
                            // This has to be checked for because
                            // the (-1.0, -1.0, -1.0) check later on
                            // to see if the argument is valid would otherwise fail if
                            // the accepted argument was  "-1.0 extra"
                            result = 0.0; // Just as a precaution...don't want to return some garbage
                            return false;
                        }
                    }

                    // Only leading and trailing spaces are OK. If we made it here
                    // everything should be fine though.
                    break;
                }
                else if (chr == 'e' || chr == 'E')
                {
                    // Use the standard routine...this should only happen
                    // if the user is throwing in exponents...
                    if (Double.TryParse(str, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign, 
                                        SktSysLang.CULTURE_INFO_ENGLISH_US, out result))
                        return true;

                    result = 0.0;
                    return false;
                }
                else
                {
                    result = 0.0;
                    return false;
                }

            }


            // With no fractional digits (dec is -1 or 0) no scaling is needed; otherwise dec
            // indexes the sub-power table, e.g. dec 2 scales by 0.01.
            if (dec > 0)
                v *= SktMath.DOUBLE_SUB_POWERS_OF_TEN[dec];

            if (bNegative)
                v = -v;

            result = v;

            return true;
        }

        /// <summary>
        /// Formats with at most 8 fractional digits and no trailing zeros, e.g. 12.5 gives "12.5"
        /// and -0.25 gives "-0.25".
        /// </summary>
        public static string DoubleToString(double num)
        {
            int len;
            return new string(DoubleToCharArray(num, out len), 0, len);
        }

        private static char[] DoubleToCharArray(double d, out int len)
        {
            // Magnitudes of 1e8 and up use the current-culture Convert.ToString, so only those
            // results may contain an exponent or a culture separator.
            if (d >= 1e8 || d < -1e8)
            {
                char[] snumber = Convert.ToString(d).ToCharArray();
                len = snumber.Length;
                return snumber;
            }

            bool bNegative = d < 0.0;

            // 25 characters hold a sign, up to 8 integer digits, a point and 8 fractional digits.
            char[] ret = new char[25];
            int idx = 0;

            int ipart = (int)d;
            double tmp = d - ipart;

            // The PowerBuilder foo object had a precision of 8 digits...instead of
            // making a new object that could impact performance a little I chose this route
            
            // For a double, this number can actually be as high as e+15...
            int fpart;
            // Adding half of the last kept digit rounds the fraction to 8 places, e.g. 0.123456789
            // becomes 12345679.
            if (tmp >= 0.0)
                fpart = (int)((tmp + 5e-9) * 1e8);
            else
                fpart = (int)((tmp - 5e-9) * 1e8);
            if (fpart < 0)
                fpart = -fpart;

            // This could happen if d = 123.0312137E-3f or something like that
            // tmp seems to report to 20 coefficients and will end up with
            // fpart >= 100,000,000
            if (fpart >= 100000000)
            {
                if (ipart >= 0)
                    ++ipart;
                else
                    --ipart;
                fpart = 0;
            }

            // The sign comes from d itself, so -0.5 still prints "-0.5" even though ipart is 0.
            if (bNegative)
            {
                ret[idx++] = '-';
            }

            if (ipart == 0)
                ret[idx++] = '0';
            else
            {
                if (ipart < 0)
                    ipart = -ipart;

                // addZero suppresses leading zeros but keeps inner ones once the first nonzero
                // digit is written, e.g. 105.
                bool addZero = false;
                for (int i = 0; i < SktMath.INT_POWERS_OF_TEN.Length; i++)
                {
                    int power10 = SktMath.INT_POWERS_OF_TEN[i];
                    if (ipart >= power10)
                    {
                        addZero = true;
                        int temp = ipart / power10;
                        ret[idx++] = (char)('0' + temp);
                        ipart -= temp * power10;
                    }
                    else
                    {
                        if (addZero)
                            ret[idx++] = '0';
                    }
                }

            }

            if (fpart > 0)
            {
                ret[idx++] = '.';

                // The fraction is printed as a zero-padded 8-digit field, and the loop stops as
                // soon as the remainder is 0 so trailing zeros are not written.
                for (int i = 0; i < SktMath.INT_POWERS_OF_TEN.Length; i++)
                {
                    int nNextPower = SktMath.INT_POWERS_OF_TEN[i];

                    if (fpart < nNextPower)
                        ret[idx++] = '0';
                    else
                    {
                        int nTemp = fpart / nNextPower;
                        ret[idx++] = (char)(48 /* '0' */ + nTemp);
                        fpart -= nTemp * nNextPower;
                        if (fpart == 0)
                            break;
                    }
                }
            }

            len = idx;

            return ret;
        }
    };
}
