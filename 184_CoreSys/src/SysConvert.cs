using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Core.Sys.ScaledXML;

namespace Core.Sys {
    /// <summary>
    /// Contains static methods for converting between various standard data types and further converting them all
    /// into string and arrays of char and byte.
    /// </summary>
    public static class SysConvert
    {
        /// <summary>
        /// Lookup string for converting to and from hex values.
        /// </summary>
        private const String HEX_LOOKUP = "0123456789ABCDEF";

        /// <summary>
        /// String containing the entire base 64 lookup table for the legacy encoding portions.
        /// </summary>
        private const String BASE_64_TABLE = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+-";

        /// <summary>
        /// Char that will result from StringToByteArray when encountering an unknown character.
        /// </summary>
        private const byte UNKNOWN_CHAR = (byte) '?';

        /// <summary>
        /// The character used to denote that the character after it in the encoding is not
        /// supposed to literally translate.
        /// </summary>
        private const char ESCAPE_CHAR = '~';

        /// <summary>
        /// Ascii character representing a character that should be thrown away.
        /// </summary>
        private const char THROW_AWAY_CHAR = 'Z';

        /// <summary>
        /// Ratio to convert between mm and points (assuming 72 points per inch).
        /// </summary>
        private const double MM_IN_A_POINT = .3527777777777778;

        /// <summary>
        /// How many points in an inch.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private const int POINTS_PER_INCH = 72;

        /// <summary>
        /// Takes a list of documents and converts them all to byte arrays.
        /// The original XactDocs are left intact.
        /// </summary>
        /// <typeparam name="T">The type of the XactDocs to be converted to byte arrays in both of the parameter and the list.</typeparam>
        /// <param name="docs">The list of XactDocs to be copied into byte arrays.</param>
        /// <returns>A list of byte arrays which are deep copies of the specified documents.</returns>
        public static ObservableCollection<byte[]> ConvertDocsToByteArrays<T>(IEnumerable<T> docs) where T : XactDoc
        {
            var ret = new ObservableCollection<byte[]>();
            foreach (var doc in docs) ret.Add(ConvertDocToByteArray(doc));
            return ret;
        }

        /// <summary>
        /// Takes a list of byte arrays, presumably previously converted from XactDocs using ConvertDocsToByteArrays and
        /// converts them back into XactDocs.
        /// </summary>
        /// <typeparam name="T">The type of the XactDocs to be created from the byte arrays in both the parameter and the list.</typeparam>
        /// <param name="buffers">The list byte arrays to be converted and copied into XactDocs.</param>
        /// <returns>A list of XactDocs which are deep copies of the specified byte arrays.</returns>
        public static ObservableCollection<T> ConvertDocsFromByteArrays<T>(IEnumerable<byte[]> buffers) where T : XactDoc, new()
        {
            var ret = new ObservableCollection<T>();
            foreach (var buffer in buffers) ret.Add(ConvertDocFromByteArray<T>(buffer));
            return ret;
        }

        /// <summary>
        /// Converts a XactDoc to a byte array.
        /// </summary>
        /// <param name="doc">The document to convert to a byte array.</param>
        /// <returns>The document converted to a byte array.</returns>
        public static byte[] ConvertDocToByteArray(XactDoc doc) {
            byte[] wrb;
            // A null doc or a failed Save both give null, so a list conversion keeps one entry per
            // doc, null included.
            return (doc != null && doc.Save(out wrb, true)) ? wrb : null;
        }

        /// <summary>
        /// Converts a byte array to a XactDoc.
        /// </summary>
        /// <typeparam name="T">The type of the XactDoc to be created from the byte array.</typeparam>
        /// <param name="buffer">The byte array to convert to a XactDoc.</param>
        /// <returns>The specified byte array converted to a XactDoc.</returns>
        public static T ConvertDocFromByteArray<T>(byte[] buffer) where T : XactDoc, new() {
            var doc = new T();
            // A null buffer or a failed Load gives null instead of a half-loaded document.
            return (buffer != null && doc.Load(buffer, true)) ? doc : null;
        }

        /// <summary>
        /// Convert a list of Xactdocs into byte[] that can be deserialized
        /// with ConvertDocsFromByteArray().
        /// </summary>
        /// <typeparam name="T">The type of XactDoc.</typeparam>
        /// <param name="docs">The XactDocs to serialize.</param>
        /// <returns>Serialized bytes for ConvertDocsFromBuffer.  Can return null.</returns>
        [CanBeNull]
        public static byte[] ConvertDocsToByteArray<T>([CanBeNull] IEnumerable<T> docs) where T : XactDoc, new()
        {
            if (docs == null) return null;
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                // The whole list is written in one stream, in order. ConvertDocsFromByteArray
                // reads it back with the matching list reader.
                writer.WriteXactDocList(docs.ToList());
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Convert a list of bytes to a list of Xactdocs.
        /// </summary>
        /// <param name="buffer">
        /// Buffer created by ConvertDocsToBuffer.  Can return null.  Probably should not be null,
        /// since you could just generate an empty list.
        /// </param>
        /// <typeparam name="T">The type of XactDoc in the output list.</typeparam>
        /// <returns>List of unserialized objects.</returns>
        [CanBeNull]
        public static IList<T> ConvertDocsFromByteArray<T>([CanBeNull] byte[] buffer) where T : XactDoc, new()
        {
            // Only a null buffer gives null. An empty list still serializes to bytes.
            if (buffer == null) return null;
            using (var ms = new MemoryStream(buffer))
            using (var reader = new BinaryReader(ms)) return reader.ReadXactDocList<T>();
        }

        /// <summary>
        /// Converts a Scaled XML Document into a byte array.
        /// </summary>
        /// <param name="doc">The scaled XML document to convert.</param>
        /// <returns>Teh scaled XML document converted to a byte array.</returns>
        public static byte[] ConvertScaledXmlDocumentToByteArray(Document doc)
        {
            byte[] buffer = null;
            // A document with no head element gives null instead of being written.
            if (doc != null && doc.HeadElement != null)
                doc.Write(out buffer, false, true);
            return buffer;
        }

        /// <summary>
        /// Converts a byte array to a scaled XML document.
        /// </summary>
        /// <typeparam name="T">The type of the document to create from the byte array.</typeparam>
        /// <param name="buffer">The byte array to convert to a scaled XML document.</param>
        /// <returns>The specified byte array converted to a scaled XML document.</returns>
        public static T ConvertScaledXmlDocumentFromByteArray<T>(byte[] buffer) where T : Document, new()
        {
            var doc = new T();
            // A null buffer or a failed read gives null, so the list conversion keeps the count of
            // its input.
            return (buffer == null || !doc.ReadFromBuffer(buffer, false)) ? null : doc;
        }

        /// <summary>
        /// Takes a list of scaled XML documents and converts them all to byte arrays.
        /// The original documents are left intact.
        /// </summary>
        /// <typeparam name="T">The type of the scaled XML documents to be converted to byte arrays in both of the parameter and the list.</typeparam>
        /// <param name="docs">The list of scaled XML documents to be copied into byte arrays.</param>
        /// <returns>A list of byte arrays which are deep copies of the specified documents.</returns>
        public static ObservableCollection<byte[]> ConvertScaledXmlDocumentsToByteArrays<T>(IEnumerable<T> docs) where T : Document
        {
            var buffers = new ObservableCollection<byte[]>();
            foreach (var doc in docs) buffers.Add(ConvertScaledXmlDocumentToByteArray(doc));
            return buffers;
        }

        /// <summary>
        /// Takes a list of byte arrays, presumably previously converted from scaled XML documents using ConvertScaledXmlDocumentsToByteArrays and
        /// converts them back into scaled XML documents.
        /// </summary>
        /// <typeparam name="T">The type of the scaled XML documents to be created from the byte arrays in both the parameter and the list.</typeparam>
        /// <param name="buffers">The list byte arrays to be converted and copied into scaled XML documents.</param>
        /// <returns>A list of XactDocs which are deep copies of the specified byte arrays.</returns>
        public static ObservableCollection<T> ConvertScaledXmlDocumentsFromByteArrays<T>(IEnumerable<byte[]> buffers) where T : Document, new()
        {
            var docs = new ObservableCollection<T>();
            foreach (var buffer in buffers) docs.Add(ConvertScaledXmlDocumentFromByteArray<T>(buffer));
            return docs;
        }

        /// <summary>
        /// This StringToInt function does a few things as compared ot int.TryParse.
        /// 1. It is faster.
        /// 2. It counts spaces before and/or after the number string to be valid numbers. 
        /// </summary>
        /// <param name="str">Must be a valid string of a number.</param>
        /// <param name="retInt">Will equal the number if the string is a valid number, 0 if not.</param>
        /// <returns>False if the string is not a valid number. We could just return false if not a number and pass it out.</returns>
        public static bool StringToInt([NotNull] string str, out Int32 retInt)
        {
            try
            {
                Int32 result = 0;
                var len = str.Length;
                var found = false;
                var negative = false;
                // An empty or all-space string returns true with 0, because nothing fails.
                for (short i = 0; i < len; i++)
                {
                    var c = str[i];
                    if (c >= '0' && c <= '9') // digit
                    {
                        if (result != 0) result *= 10;
                        var digit = c - '0';
                        result += digit;
                        found = true;
                    } // Before negative, before number
                    else if (c == ' ' && !found) 
                        continue;
                    else if (c == '-' && !found && !negative && i < len - 1) // negative sign
                    {
                        found = true;
                        negative = true;
                    } // after number, non-number
                    else if (c == ' ' && found)
                    {
                        // this will give us correct functionality on things like "2 3", which we want to be false.
                        for (i++; i < len; i++)
                            if (str[i] != ' ')
                            {
                                retInt = 0;
                                return false;
                            }
                        
                        break;
                    }
                    else
                    {
                        retInt = 0;
                        return false;
                    }
                }
                retInt = (negative) ? ( 0 - result) : result;
                return true;
            }
            catch
            {
                retInt = 0;
                return false;
            }
        }


        /// <summary>
        /// Converts a legacy 4-character Codebase binary int into an int.
        /// </summary>
        /// <param name="str">4-character binary int from a Codebase table.</param>
        /// <returns>The int of the byte array representation.</returns>
        public static int CodebaseBinIntToInt([NotNull] string str)
        {
            // The chars are read big-endian, base 256, from their char codes. For example the
            // chars 0, 0, 1, 2 give 258.
            var ret = 0;
            for (var i = 0; i < str.Length; i++)
            {
                ret = ret * 256;
                ret += str[i];
            }
            return ret;
        }

        /// <summary>
        /// Converts an array of bytes to an int.
        /// </summary>
        /// <param name="str">The byte array to convert.</param>
        /// <param name="startPos">The byte array index on which to start converting the array to an int.</param>
        /// <param name="len">The number of bytes to read from the array.</param>
        /// <param name="retInt">The int representation of the byte array.</param>
        /// <returns>False if the string is not a valid number. We could just return false if not a number and pass it out.</returns>
        public static bool ByteArrayToInt([NotNull] byte[] str, int startPos, int len, out Int32 retInt)
        {
            try
            {
                Int32 result = 0;
                var found = false;
                var negative = false;
                for (short i = 0; i < len; i++)
                {
                    // Each byte is read as a Latin-1 char starting at startPos. The caller must
                    // keep startPos + len within the array.
                    var c = (Char)str[i + startPos];
                    if (c >= '0' && c <= '9') // digit
                    {
                        if (result != 0) result *= 10;
                        var digit = c - '0';
                        result += digit;
                        found = true;
                    } // before number
                    else if (c == ' ' && !found)
                        continue;
                    // after number, non-number
                    else if (c == ' ' && found)  
                    {
                        // this will give us correct functionality on things like "2 3", which we want to be false.
                        for (i++; i < len; i++)
                            if (str[i + startPos] != ' ')
                            {
                                retInt = 0;
                                return false;
                            }
                        break;
                    } // negative sign, sometimes
                    else if (c == '-' && !found && !negative && i < len - 1)
                    {
                        found = true;
                        negative = true;
                    }
                    else
                    {
                        retInt = 0;
                        return false;
                    }
                }

                retInt = (negative) ? (0 - result) : result;
                return true;
            } catch{
                retInt = 0;
                return false;
            }
        }

        /// <summary>
        /// Converts an int to a string.
        /// </summary>
        /// <param name="num">The int to convert.</param>
        /// <returns>The string representation of the specified int.</returns>
        [NotNull]
        public static string IntToString(Int32 num) {
            int len;
            return new string(IntToCharArray(num, out len), 0, len);
        }

        /// <summary>
        /// Converts an int to a byte array.
        /// </summary>
        /// <param name="num">The int to convert.</param>
        /// <returns>The int converted to a byte array.</returns>
        [NotNull]
        internal static byte[] IntToByteArray(int num)
        {
            int len;
            var chars = IntToCharArray(num, out len);
            var buffer = new byte[len];
            for (var i = 0; i < len; i++) buffer[i] = (byte)chars[i];
            return buffer;
        }

        /// <summary>
        /// Converts an int to a char array.
        /// </summary>
        /// <param name="num">The int to convert.</param>
        /// <param name="len">The number of used characters in the resulting array.</param>
        /// <returns>The int converted to a char array.</returns>
        [NotNull]
        internal static char[] IntToCharArray(int num, out int len)
        {
            // Twelve chars is enough for a sign plus the 10 digits of any int magnitude.
            var ret = new char[12];
            if (num == 0)
            {
                ret[0] = '0';
                len = 1;
                return ret;
            }

            var pos = 0;

            // negative handling
            if (num < 0)
            {
                // Negation makes num positive, so the digit loop below can run on it.
                num = 0 - num;
                ret[pos++] = '-';
            }

            // collect the digits from the lowest one up, then write them in order
            var digits = new char[10];
            var count = 0;
            while (num > 0)
            {
                digits[count++] = (char)('0' + num % 10);
                num /= 10;
            }
            while (count > 0)
                ret[pos++] = digits[--count];

            len = pos;
            return ret;
        }

        /// <summary>
        /// Converts a string to a double.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <param name="result">The converted double.</param>
        /// <returns>True if the conversion succeeded, false if not.</returns>
        public static bool StringToDouble(string str, out double result)
        {
            var d = 0.0;
            var length = str.Length;
            var decimals = -1;
            var negative = false;
            var iffy = false;
            for (var i = 0; i < length; i++)
            {
                var curr = str[i];
                if (curr >= '0' && curr <= '9')
                {
                    // Digits are still accepted after 15 decimal places, but they are ignored so
                    // the scale index stays within the table. Digits before the point are always
                    // accumulated.
                    if (decimals < 15)
                    {
                        d = (d * 10.0) + (curr - '0');
                        // decimals counts the digits after the point. For example "12.5" leaves d
                        // = 125 and decimals = 1, and the scale at the end gives 12.5.
                        if (decimals > -1) decimals++;
                    }
                    iffy = true;
                }
                else if (curr == '.')
                {
                    if (decimals > -1)
                    {
                        result = 0.0;
                        return false;
                    }
                    decimals = 0;
                    iffy = true;
                }
                else if (curr == '-')
                {
                    // A '-' is accepted only as the very first non-space char. "5-" and "--5"
                    // fail.
                    if (iffy)
                    {
                        result = 0.0;
                        return false;
                    }
                    negative = true;
                    iffy = true;
                }
                else if (curr == ' ')
                {
                    // Leading spaces are skipped. After the number only spaces may follow, so "1
                    // 2" fails.
                    if (!iffy) continue;
                    for (i++; i < length; i++)
                    {
                        if (str[i] == ' ') continue;
                        result = 0.0;
                        return false;
                    }
                    break;
                }
                else if (curr == 'e' || curr == 'E')
                {
                    // Any exponent hands the whole original string to double.TryParse with the US
                    // English culture, so partial results from the loop are dropped.
                    var found = double.TryParse(str, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, SysLang.CULTURE_INFO_ENGLISH_US, out result);
                    if (found) return true;
                    else
                    {
                        result = 0.0;
                        return false;
                    }
                }
                else // bad, this is not a number
                {
                    result = 0.0;
                    return false;
                }
            }

            // The scale is applied once at the end, from the count of decimal digits. An empty or
            // all-space string succeeds with 0.
            if (decimals > 0) d *= DOUBLE_SUB_POWERS_OF_TEN[decimals];

            if (negative) d = -d;

            result = d;
            return true;
        }

        /// <summary>
        /// Converts a string to a float.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <param name="result">The converted float.</param>
        /// <returns>True if the conversion succeeded, false if not.</returns>
        public static bool StringToFloat(string str, out float result)
        {
            var f = 0.0f;
            var length = str.Length;
            var decimals = -1;
            var negative = false;
            var iffy = false;
            for (var i = 0; i < length; i++)
            {
                var curr = str[i];
                if (curr >= '0' && curr <= '9')
                {
                    // The float path keeps at most 9 decimal places so the index stays within
                    // FLOAT_SUB_POWERS_OF_TEN. There is no exponent branch here, so 'e' fails.
                    if (decimals < 9)
                    {
                        f = (f * 10.0f) + (curr - '0');
                        if (decimals > -1) decimals++;
                    }
                    iffy = true;
                }
                else if (curr == '.')
                {
                    if (decimals > -1)
                    {
                        result = 0.0f;
                        return false;
                    }
                    decimals = 0;
                    iffy = true;
                }
                else if (curr == '-')
                {
                    if (iffy)
                    {
                        result = 0.0f;
                        return false;
                    }
                    negative = true;
                    iffy = true;
                }
                else if (curr == ' ')
                {
                    if (!iffy) continue;
                    for (i++; i < length; i++)
                    {
                        if (str[i] == ' ') continue;
                        result = 0.0f;
                        return false;
                    }
                    break;
                }
                else // bad, this is not a number
                {
                    result = 0.0f;
                    return false;
                }
            }

            if (decimals > 0) f *= FLOAT_SUB_POWERS_OF_TEN[decimals];

            if (negative) f = -f;

            result = f;
            return true;
        }

        /// <summary>
        /// Converts a double to a string.
        /// </summary>
        /// <param name="num">The double to convert.</param>
        /// <returns>The double converted to a string.</returns>
        [NotNull]
        public static string DoubleToString(double num) {
            int len;
            return new string(DoubleToCharArray(num, out len), 0, len);
        }

        /// <summary>
        /// Converts a double to a byte array.
        /// </summary>
        /// <param name="num">The double to convert.</param>
        /// <returns>The double converted to a byte array.</returns>
        [NotNull]
        public static byte[] DoubleToByteArray(double num)
        {
            int len;
            var chars = DoubleToCharArray(num, out len);
            var buffer = new byte[len];
            for (var i = 0; i < len; i++) buffer[i] = (byte)chars[i];
            return buffer;
        }

        /// <summary>
        /// Converts a double to a char array.
        /// </summary>
        /// <param name="d">The double to convert.</param>
        /// <param name="len">The size of the resulting array.</param>
        /// <returns>The double converted to a char array.</returns>
        [NotNull]
        public static char[] DoubleToCharArray(double d, out int len)
        {
            unchecked
            {
                // Some shortcuts.
                if ((d >= 100000000) || (d < -100000000)) 
                {
                    var ret = Convert.ToString(d).ToCharArray();
                    len = ret.Length;
                    return ret;
                }
                
                // Sign handling
                var neg = SysMath.IsNegative(d);

                // The longest output is a sign, 8 whole digits, a point and 8 fraction digits,
                // which is 18 chars, so 25 is enough.
                var ret2 = new char[25];
                var pos = 0;

                // Assume whole number is 8 digits or less
                var wh = (int)d;

                // Do fractional now because we want it to be rounded
                // n.000000005 will round to n.00000001
                // n.999999995 will round to (n+1).00000000
                var rem = d - wh;
                // The fraction is rounded to 8 decimals by adding half a unit in the 9th place,
                // away from zero. For example 2.125 gives fr = 12500000.
                int fr;               
                if(rem >= 0.0 )
                    fr = (int)((rem + 0.000000005) * 100000000);
                else
                    fr = (int)((rem - 0.000000005) * 100000000);

                // fr holds only the digits, and the sign is written separately.
                if (fr < 0)
                    fr = -fr;


                // And handle case where fractional part rounds up!
                if (fr >= 100000000)
                {
                    if (wh >= 0)
                        wh++;
                    else
                        wh--;
                    fr = 0;
                }

                // Ok, now start adding
                if (neg) 
                    ret2[pos++] = '-';
                // Zero is written explicitly because the power loop below writes nothing until it
                // meets a nonzero digit.
                if (wh == 0)
                    ret2[pos++] = '0';
                else
                {
                    // Make easier to work with
                    if (wh < 0)
                        wh = -wh;

                    var done = false;
                    // The done flag suppresses leading zeros, but zeros after the first digit are
                    // still written. For example 1005 gives "1005", not "15".
                    foreach (var p in INT_POWERS_OF_TEN) {
                        if (wh < p) {
                            if (done)
                                ret2[pos++] = '0';
                        } else {
                            var n = wh/p;
                            done = true;
                            ret2[pos++] = (char) (48 + n);

                            wh -= n*p;
                        }
                    }
                }

                // The fraction is always 8 digits wide, so leading zeros are written. The loop
                // stops after the last nonzero digit, which trims trailing zeros. For example fr =
                // 5000000 gives ".05".
                if (fr > 0)
                {
                    ret2[pos++] = '.';
                    foreach (var p in INT_POWERS_OF_TEN) {
                        if (fr < p) {
                            ret2[pos++] = '0';
                        } else {
                            var n = fr/p;
                            ret2[pos++] = (char) (48 + n);

                            fr -= n*p;
                            if(fr == 0)
                                break;
                        }
                    }
                }

                len = pos;
                return ret2;
            }
        }

        /// <summary>
        /// The many powers of ten for the double functions above.
        /// </summary>
        internal static readonly double[] DOUBLE_SUB_POWERS_OF_TEN = 
        {1.0, .1, .01, .001, .0001, .00001, .000001, .0000001, .00000001, .000000001,
        .0000000001, .00000000001, .000000000001, .0000000000001, .00000000000001, .000000000000001, .0000000000000001};

        /// <summary>
        /// The many powers of ten for the float functions above.
        /// </summary>
        private static readonly float[] FLOAT_SUB_POWERS_OF_TEN = 
        {1.0f, .1f, .01f, .001f, .0001f, .00001f, .000001f, .0000001f, .00000001f, .000000001f};

        /// <summary>
        /// The many powers of ten for the double functions above.
        /// </summary>
        private static readonly int[] INT_POWERS_OF_TEN = 
        {10000000, 1000000, 100000, 10000, 1000, 100, 10, 1};

        /// <summary>
        /// Turns an int array into string separated by commas.
        /// </summary>
        /// <param name="array">The int array to convert.</param>
        /// <returns>The converted int array.</returns>
        public static String IntArrayToString([NotNull] Int32[] array)
        {
            var str = String.Empty;
            var len = array.Length;
            if (len == 0) return str;
            // Each value is followed by a comma and the last one is removed. An empty array gives
            // an empty string.
            for (var i = 0; i < len; i++)
                str += array[i] + ",";

            // remove the last ,
            return str.Remove(str.Length - 1);
        }

        /// <summary>
        /// Turns an string into an int array, considering comma and space as the border between number.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <returns>The converted string.</returns>
        public static Int32[] StringToIntArray(String str) {
            return StringToIntArray(str, new[] { ',', ' ' });
        }

        /// <summary>
        /// Turns an string into an int array, considering provided separators as the border between numbers.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <param name="separators">Array of characters to be used as the border between numbers.</param>
        /// <returns>The converted string.</returns>
        public static Int32[] StringToIntArray(String str, Char[] separators)
        {
            // A null or empty string gives null, not an empty array.
            if (String.IsNullOrEmpty(str )) return null;
            // Runs of separators give no empty entries, so "1,,2" and "1, 2" both give {1, 2}. One
            // bad entry makes the whole result null.
            var strArray = str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            var len  = strArray.Length;
            var array = new Int32[len];
            for (var i = 0; i < len; i++)
                if (!StringToInt(strArray[i], out array[i]))
                    return null;
            return array;
        }

        /// <summary>
        /// Converts an array of bytes to a double.
        /// </summary>
        /// <param name="str">The byte array to convert.</param>
        /// <param name="startPos">The first byte to check in the array.</param>
        /// <param name="len">The number of bytes to read from the array.</param>
        /// <param name="result">The double represented by the byte array.</param>
        /// <returns>True if the conversion worked, false otherwise.</returns>
        internal static bool ByteArrayToDouble([NotNull] byte[] str, int startPos, int len, out double result)
        {
            var d = 0.0;
            var decimals = -1;
            var negative = false;
            var iffy = false;
            for (var i = 0; i < len; i++)
            {
                var curr = (char) str[i + startPos];
                if (curr >= '0' && curr <= '9')
                {
                    d = (d * 10.0) + (curr - '0');
                    if (decimals > -1) decimals++;
                    iffy = true;
                }
                else if (curr == '.')
                {
                    if (decimals > -1)
                    {
                        result = 0.0;
                        return false;
                    }
                    decimals = 0;
                    iffy = true;
                }
                else if (curr == '-')
                {
                    if (iffy)
                    {
                        result = 0.0;
                        return false;
                    }
                    negative = true;
                    iffy = true;
                }
                else if (curr == ' ')
                {
                    if (!iffy) continue;
                    for (i++; i < len; i++)
                    {
                        if (str[i + startPos] == ' ') continue;
                        result = 0.0;
                        return false;
                    }
                    break;
                }
                else // bad, this is not a number
                {
                    result = 0.0;
                    return false;
                }
            }

            if (decimals > 0)
            {
                // This loop has no digit cap, so past the last table entry, 10^-16, the remaining
                // powers of ten are applied too.
                if (decimals > 15) d *= DOUBLE_SUB_POWERS_OF_TEN[16] * Math.Pow(10.0, 16 - decimals);
                else d *= DOUBLE_SUB_POWERS_OF_TEN[decimals];
            }

            if (negative) d = -d;

            result = d;
            return true;
        }

        /// <summary>
        /// Converts an array of bytes into a string of hex numbers.
        /// </summary>
        /// <param name="bArray">The byte array to convert.</param>
        /// <returns>The string of hex numbers.</returns>
        public static String ByteArrayToHexString([NotNull] byte[] bArray) {
            var len = bArray.Length;
            var buffer = new char[len * 2];
            var p = 0;
            for (var i = 0; i < len; i++)
            {
                var c = bArray[i];
                // Each byte becomes two uppercase hex digits, high nibble first. For example 0xAF
                // gives "AF".
                buffer[p++] = HEX_LOOKUP[c / 16];
                buffer[p++] = HEX_LOOKUP[c % 16];
            }
            return new string(buffer);
        }

        /// <summary>
        /// Converts a string of hex characters to a byte array of length/2.
        /// </summary>
        /// <param name="s">The string of hex digits, has 2 hex characters for each one byte value to be returned.</param>
        /// <returns>A byte array of length n/2 where n is the length of s.</returns>
        /// <exception cref="Exception">A general exception if invalid chars are provided.</exception>
        public static byte[] HexStringToByteArray([NotNull] String s) {
            var slen = s.Length;
            if (slen % 2 != 0) throw new Exception("Odd number of characters in string in HexStringToByteArray");
            
            slen = slen/2;
            var ret = new byte[slen];
            var p = 0;
            for (var i = 0; i < slen; i++) {
                // The lookup is uppercase only, so lowercase hex digits fail and throw.
                var n1 = HEX_LOOKUP.IndexOf(s[p++]);
                var n2 = HEX_LOOKUP.IndexOf(s[p++]);
                if (n1 < 0 || n2 < 0)
                    throw new Exception("Invalid string in HexStringToByteArray");
                ret[i] = (byte)(n1 * 16 + n2);
            }
            return ret;
        }

        /// <summary>
        /// Converts a 2 byte array, starting at pos, to a uint.
        /// </summary>
        /// <param name="array">The byte array.</param>
        /// <param name="pos">The starting position.</param>
        /// <returns>The equivalent uint to the two bytes.</returns>
        public static uint ArrayTo2ByteUInt([NotNull] byte[] array, int pos)
        {
            // The bytes are read little-endian: {0x34, 0x12} gives 0x1234.
            return (uint)(array[pos] + (array[pos + 1] * 0x100u));
        }

        /// <summary>
        /// Converts a 4 byte array, starting at pos, to a uint.
        /// </summary>
        /// <param name="array">The byte array.</param>
        /// <param name="pos">The starting position.</param>
        /// <returns>The equivalent uint to the four bytes.</returns>
        public static uint ArrayTo4ByteUInt([NotNull] byte[] array, int pos)
        {
            // The bytes are read little-endian, with the lowest byte at pos.
            return (uint)(array[pos] + (array[pos + 1] * 0x100u) + (array[pos + 2] * 0x10000u) + (array[pos + 3] * 0x1000000u));
        }

        /// <summary>
        /// Writes a uint to a byte array as a 2 byte array.
        /// </summary>
        /// <param name="array">The byte array.</param>
        /// <param name="pos">The starting position.</param>
        /// <param name="val">The uint.</param>
        public static void Write2ByteUIntToArray([NotNull] byte[] array, int pos, uint val)
        {
            // The value is written little-endian, matching ArrayTo2ByteUInt. Bits above 16 are
            // dropped.
            array[pos] = (byte)(val % 0x100);
            array[pos + 1] = (byte)(val >> 8);
        }

        /// <summary>
        /// Writes a uint to a byte array as a four byte array.
        /// </summary>
        /// <param name="array">The byte array.</param>
        /// <param name="pos">The starting position.</param>
        /// <param name="val">The uint.</param>
        public static void Write4ByteUIntToArray([NotNull] byte[] array, int pos, uint val)
        {
            // The value is written little-endian, matching ArrayTo4ByteUInt.
            array[pos] = (byte)(val % 0x100);
            array[pos + 1] = (byte)((val >> 8) % 0x100);
            array[pos + 2] = (byte)((val >> 16) % 0x100);
            array[pos + 3] = (byte)(val >> 24);
        }

        /// <summary>
        /// Converts a string to a byte array.
        /// </summary>
        /// <param name="str">The string to be converted to a byte array.</param>
        /// <returns>Byte array containing the translated string.
        /// If a char in the string is not false ascii it will be replaced with '?'</returns>
        public static byte[] StringToByteArray([NotNull] String str)
        {
            var len    = str.Length;
            var buffer = new byte[len];
            for (var i = 0; i < len; i++)
            {
                var c = str[i];
                // Chars up to 0xFF map one-to-one to a byte, Latin-1 style. Anything wider becomes
                // '?', so the conversion loses data for those chars.
                buffer[i] = (c > 0xff) ? UNKNOWN_CHAR : Convert.ToByte(c);
            }
            return buffer;
        }

        /// <summary>
        /// Converts a byte array to a string.
        /// </summary>
        /// <param name="b">The byte array to be converted to a string.</param>
        /// <returns>The string translation of a byte array.
        /// Does not do any unicode translation or utf-8 payload translation.</returns>
        public static String ByteArrayToString([NotNull] byte[] b)
        {
            var len = b.Length;
            var chars = new char[len];
            for (var i = 0; i < len; i++)
                chars[i] = (char)b[i];
            return new String(chars);
        }

        /// <summary>
        /// Converts a base 10 number to a base64 number using the BASE_64_TABLE.
        /// The resulting string will be base 64 characters.  The table is:
        /// ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+-
        /// </summary>
        /// <param name="num">The number to convert to base 64.</param>
        /// <returns>The string representation of the base64 number.</returns>
        public static String Base10NumberToBase64(int num) {
            // Zero and negative numbers give an empty string. For example 65 gives "BB", since 65
            // = 1*64 + 1.
            var sb = "";
            while (num > 0) {
                var n = num % 64;
                sb = (BASE_64_TABLE[n]) + sb;
                num /= 64;
            }
            return sb;
        }

        /// <summary>
        /// Converts a base64 number string to a base 10 int.
        /// The base64 string must only contain characters of the base 64 lookup
        /// table: ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+-
        /// </summary>
        /// <param name="str">The base64 string to convert to a base 10 number.</param>
        /// <returns>The int representatio nto the string.</returns>
        public static int Base64NumberToBase10([NotNull] String str) {
            var sum = 0;
            var len = str.Length;
            for (var i = 0; i < len; i++) {
                sum *= 64;
                // A char missing from the table adds -1 instead of failing.
                sum += BASE_64_TABLE.IndexOf(str[i]);
            }
            return sum;
        }

        /// <summary>
        /// Converts an Int32 to a BitArray of size 32.
        /// </summary>
        /// <param name="flags">The int to convert.</param>
        /// <returns>The converted BitArray.</returns>
        public static BitArray BitArrayFromInteger(Int32 flags) {
            return new BitArray(new[] { flags });
        }

        /// <summary>
        /// Converts a BitArray to an Int32.  Note that only the first 31 elements are examined.
        /// </summary>
        /// <param name="array">The BitArray to convert to an Int32.</param>
        /// <returns>The converted BitArray.</returns>
        public static Int32 IntegerFromBitArray([NotNull] BitArray array)
        {
            Int32 flags = 0;
            // Only bits 0 to 30 are read, so the result is never negative.
            var arraySize = Math.Min(31, array.Count);
            for (var i = 0; i < arraySize; i++)
                if (array[i])
                    flags += 0x1 << i;
            return flags;
        }

        /// <summary>
        /// Tries to convert a decimal string from the UI.  There should be no commas or anything.
        /// </summary>
        /// <param name="str">The string sent from the UI.</param>
        /// <param name="result">The double result of the conversion.</param>
        /// <returns>True the result is valid, false if the string is not valid.</returns>
        public static bool UIStringToDouble(String str, out double result) {
            // This parse uses the current culture, unlike the fast parsers above.
            return double.TryParse(str, out result);

        }

        /// <summary>
        /// Tries to convert a decimal string from the UI.  There should be no commas or anything.
        /// </summary>
        /// <param name="str">The string sent from the UI.</param>
        /// <param name="result">The double result of the conversion.</param>
        /// <param name="maxVal">A max value for result.  If exceeded, conversion fails.</param>
        /// <returns>True the result is valid, false if the string is not valid.</returns>
        public static bool UIStringToDouble(String str, out double result, double maxVal) {
            return UIStringToDouble(str, out result) && result <= maxVal;
        }

        /// <summary>
        /// Returns a string for display to the user.
        /// </summary>
        /// <param name="feet">
        /// The decimal feet.
        /// </param>
        /// <returns>
        /// Returns their string.
        /// </returns>
        public static string FeetToString(double feet)
        {
            // Floor is used, so for a negative value the inches are measured up from the lower
            // foot. For example -1.5 gives -2'6".
            var feetOnly = (int)Math.Floor(feet);
            var inchesOnly = (int)Math.Round((feet - feetOnly) * 12);
            // Rounding can reach 12 inches. For example 5.99 ft gives 11.88 in, which rounds to 12
            // and is shown as 6'0".
            if (inchesOnly == 12)
            {
                feetOnly++; 
                inchesOnly = 0;
            }
            return feetOnly + "'" + inchesOnly + "\"";
        }

        /// <summary>
        /// Returns a string for display to the user, with only inches.
        /// </summary>
        /// <param name="feet">
        /// The decimal feet.
        /// </param>
        /// <returns>
        /// Returns their string.
        /// </returns>
        public static string FeetToInchesOnlyString(double feet)
        {
            // The value is rounded to whole inches. For example 1.04 ft is 12.48 in and gives 12".
            int inches = (int)Math.Round(feet*12);

            return inches + "\"";
        }

        /// <summary>
        /// Converts feet and inches ints to double feet representation.
        /// </summary>
        /// <param name="feet"> # of feet. </param>
        /// <param name="inches"> # of inches. </param>
        /// <returns> Double value of the measurement in feet. </returns>
        public static double FeetAndInchesToFeet(int feet, int inches)
        {
            return (feet + (inches / 12.0));
        }

        /// <summary>
        /// Takes a string in the form of
        /// feet'inches" or feetinches" and returns the decimal feet equivalent.
        /// </summary>
        /// <param name="feetInchesString">
        /// The Feet and Inches string in either 1'2" or 1 2" or 12" format.
        /// </param>
        /// <returns>
        /// Returns the decimal feet.
        /// </returns>
        public static double StringToFeet([NotNull] string feetInchesString)
        {
            var ev = new EvalHandler(EvaluatorFlags.NumericOnly);
            return (double) Evaluator.Calculate(feetInchesString, ev);
        }

        /// <summary>
        /// Displays the metric measurement.
        /// </summary>
        /// <param name="meters">
        /// The meters.
        /// </param>
        /// <returns>
        /// Returns the display string.
        /// </returns>
        public static string MetersToMetricString(double meters)
        {
            return SysRS.METER_AMOUNT(meters);
        }

        /// <summary>
        /// Convert 1/100 of INCHES to TWIPS!
        /// </summary>
        /// <param name="n">One hundredth of an inch.</param>
        /// <returns>An int of twips (14.4 twips for every 1/100").</returns>
        public static int HundredthInchToTwips(int n)
        {
            // There are 1440 twips per inch, so 1/100 inch is 14.4 twips. The result is truncated,
            // so 1 gives 14.
            return (int)(n * 14.4);
        }

        /// <summary>
        /// Converts 1/100 of an inch to a double of points.
        /// </summary>
        /// <param name="n">One hundreths of an inch.</param>
        /// <returns>Returns the result in points.</returns>
        public static double HundredthInchToPoints(int n)
        {
            // There are 72 points per inch, so 100 gives 72 points.
            return n * .01 * 72;
        }

        /// <summary>
        /// Converts pixels to twips.
        /// </summary>
        /// <param name="pixels">The number of pixels to convert.</param>
        /// <returns>The number of twips.</returns>
        public static int PixelsToTwips(int pixels)
        {
            // 15 twips per pixel equals 1440 / 96, a 96 DPI display.
            return pixels * 15;
        }

        /// <summary>
        /// Converts points to inches.
        /// </summary>
        /// <param name="points">The number of points to convert.</param>
        /// <returns>The conversion to inches.</returns>
        public static double PointsToInches(double points)
        {
            return (points / 72.0);
        }

        /// <summary>
        /// Converts points to millimeters.
        /// </summary>
        /// <param name="points">The number of points to convert.</param>
        /// <returns>The conversion to millimeters.</returns>
        public static double PointsToMillimeters(double points)
        {
            // 25.4 mm / 72 points per inch gives about 0.3528 mm per point.
            return points * MM_IN_A_POINT;
        }

        /// <summary>
        /// Creates an RTF sitring with firstPart bolded that can be stored in an RtfText and passed to TextRichConvert.RtfToDisplayRichText
        /// </summary>
        /// <param name="firstPart">The string that will be bolded (should not contain any RTF characters like {, \, or })</param>
        /// <param name="secondPart">The string not bolded (should not contain any RTF charachters like {, \, or })</param>
        public static string PlainTextToRtfWithFirstPartBolded(string firstPart, string secondPart)
        {
            // Both parts are inserted raw, so RTF control chars in them change the markup. The
            // bold is turned off with \b0 before the second part.
            return @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}}" + "\r\n" +
                @"\viewkind4\uc1\pard\b\f0\fs17 " +
                firstPart + @"\b0 " + secondPart + @"\par}";
        }

        /// <summary>
        /// Converts editorText to RTF.
        /// If the text is already RTF it just returns it.
        /// If it is HTML it strips the HTML tags it knows about.
        /// If it is Multi-Line Html it converts it to HTML and
        /// then strips the tags it cares about.
        /// </summary>
        /// <param name="editorText">The editor text do convert to RTF.</param>
        /// <returns>The RTF text.</returns>
        public static Result<String> MleAndHtmlToRtf(String editorText)
        {
            if (string.IsNullOrEmpty(editorText)) 
                return Result<string>.Fail("editorText is null or empty");

            if (RtfParser.IsRtf(editorText)) 
                return Result<string>.OK(editorText);

            // Convert the MLE to Html
            editorText = MultiLineEditorToHTML(editorText);

            // If it did not become Html, convert the text to RTF
            if (!editorText.StartsWith("<!DOCTYPE"))
            {
                // Backslashes must be escaped first. Otherwise the backslashes added before the
                // braces would be doubled too.
                editorText = editorText.Replace(@"\", @"\\");
                editorText = editorText.Replace("{", "\\{");
                editorText = editorText.Replace("}", "\\}");

                // "\r\n" and "\n\r" are replaced before the bare "\n", so each line break becomes
                // exactly one paragraph.
                editorText = editorText.Replace("\r\n", "\\par ");
                editorText = editorText.Replace("\n\r", "\\par ");
                editorText = editorText.Replace("\n", "\\par ");

                editorText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}}" +
                             @"\viewkind4\uc1\pard\f0\fs17 " + editorText + "}";

                return Result<string>.OK(editorText);
            }

            // Otherwise, the text is Html, so don't overwrite  
            // what is currently in the document and return a failure instead.
            return Result<string>.Fail();
        }

        /// <summary>
        /// Converts an Editor String to HTML.  This mainly converts the
        /// øù1 tags to real html.
        /// </summary>
        /// <param name="editorText">
        /// The editor text to convert to HTML.
        /// </param>
        /// <returns>
        /// Gives the resulting HTML text
        /// </returns>
        [NotNull]
        public static String MultiLineEditorToHTML([NotNull] String editorText)
        {
            // Check for header stuff!
            var headerEnd = editorText.IndexOf('õ', 0);
            // Text without the header marker is returned unchanged and gets no DOCTYPE prefix.
            if (headerEnd < 0)
                return editorText;

            // Strip header from html and store for now
            if (editorText[headerEnd + 1] == '÷')
                headerEnd++;

            var headerOn = editorText.Substring(0, headerEnd);
            editorText = editorText.Substring(headerEnd + 1);

            // Need to set b, i, u back on for new editor view
            if (headerOn.IndexOf('ð', 0) > 0)
                editorText = "ð" + editorText;

            if (headerOn.IndexOf('ò', 0) > 0)
                editorText = "ò" + editorText;

            if (headerOn.IndexOf('ô', 0) > 0)
                editorText = "ô" + editorText;

            // Escape html chars
            editorText = editorText.Replace("&", "&amp;");
            editorText = editorText.Replace("<", "&lt;");
            editorText = editorText.Replace(">", "&gt;");

            // Convert our cool chars back to Html formatting
            editorText = editorText.Replace("ð", "<b>");
            editorText = editorText.Replace("ï", "</b>");

            editorText = editorText.Replace("ò", "<i>");
            editorText = editorText.Replace("ñ", "</i>");

            editorText = editorText.Replace("ô", "<u>");
            editorText = editorText.Replace("ó", "</u>");

            editorText = editorText.Replace("\n", "<br/>");
            editorText = editorText.Replace("\t", "<tab>"); // converted back on parse
            // Only pairs of spaces are replaced, so single spaces stay breakable. An odd run of
            // spaces leaves one plain space.
            editorText = editorText.Replace("  ", "&nbsp;&nbsp;");

            // Format formula text!
            while (true)
            {
                // Find formula tag
                var index = editorText.IndexOf("øù1", 0);

                if (index < 0)
                {
                    index = editorText.IndexOf("\\F8ù1", 0);
                    if (index < 0)
                        break;
                }

                // Pass 3 spaces
                var cur = index;

                // The variable name is the 4th space-separated field after the tag.
                for (var i = 0; i < 3; i++)
                {
                    cur = editorText.IndexOf(' ', cur + 1);
                    if (cur < 0)
                        return editorText; // Not valid
                }

                // Get variable before comments
                var nextSpace = editorText.IndexOf(' ', cur + 1);
                if (nextSpace < 0)
                    return editorText; // Not valid

                var variable = editorText.Substring(cur + 1, nextSpace - cur - 1);

                // Find "X" before result
                var xPos = 2; // size of the X followed by the divide symbol
                var pos = editorText.IndexOf("X" + '\x00f7', nextSpace + 1); // 247 is the divide sign

                if (pos < 0)
                {
                    // Old format!
                    pos = editorText.IndexOf('X', nextSpace + 1);
                    if (pos > -1)
                    {
                        // Get rid of the divide signs
                        editorText = editorText.Replace('\x00f7'.ToString(CultureInfo.InvariantCulture), "");
                        xPos = 1;
                    }
                }

                if (pos < 0)
                    return editorText; // Not valid

                // Create an HTML input box tag that doesn't include the result of the equation that follows it
                var buf = new StringBuilder();
                buf.AppendFormat("<INPUT id=\"1\" contentEditable=\"false\" style=\"BORDER-RIGHT: medium none; BORDER-TOP: medium none; BORDER-LEFT: medium none; BORDER-BOTTOM: medium none; BACKGROUND-COLOR: #cccccc\" type=\"button\" size=\"{0}\" value=\"{1}\">", variable.Length, variable);
                // Everything from the tag up to and including the "X" marker is replaced by the
                // input box, so the result that follows the marker is kept after it.
                editorText = editorText.Substring(0, index) + buf + editorText.Substring(pos + xPos);
            }

            // MleAndHtmlToRtf relies on this prefix to detect HTML.
            editorText = "<!DOCTYPE>" + editorText;

            return editorText;
        }

        #region Filename conversion methods

        /// <summary>
        /// Converts a filesystem character to a 
        /// Code encoded char.
        /// </summary>
        /// <param name="filenameChar">
        /// The filename character to convert.
        /// </param>
        /// <param name="skipSpace">
        /// Set to true to skip converting a space character.
        /// </param>
        /// <returns>
        /// Returns the new character.
        /// </returns>
        public static char FilenameCharToCode(char filenameChar, bool skipSpace)
        {
            // This is the inverse of CodeCharToFilename and must stay in step with it letter by
            // letter. Otherwise names written earlier will decode wrongly.
            switch(filenameChar)
            {
                case 'S':
                    return skipSpace ? 'S' : ' ';
                case 'D':
                    return '.';
                case 'B':
                    return '\\';
                case 'F':
                    return '/';
                case 'C':
                    return ':';
                case 'A':
                    return '*';
                case 'Q':
                    return '?';
                case 'U':
                    return '"';
                case 'L':
                    return '<';
                case 'G':
                    return '>';
                case 'P':
                    return '|';
                case 'E':
                    return ';';
                case 'O':
                    return ',';
                case THROW_AWAY_CHAR:
                    throw new Exception("Should not call FilenameCharToCode for THROW_AWAY_CHAR case");
                default:
                    return filenameChar;
            }
        }

        /// <summary>
        /// Converts an encoded character back to a filesystem name.
        /// </summary>
        /// <param name="codeChar">
        /// The encoded character to convert.
        /// </param>
        /// <param name="skipSpace">
        /// Set to true to skip conversion of whitespace chars.
        /// </param>
        /// <returns>
        /// Returns the filesystem name.
        /// </returns>
        public static char CodeCharToFilename(char codeChar, bool skipSpace)
        {
            // Every target letter here must be unique and must not be the escape char or
            // THROW_AWAY_CHAR. Otherwise FilenameCharToCode cannot undo the mapping.
            switch(codeChar)
            {
                case ' ':
                    return skipSpace ? ' ' : 'S'; // Special chars only please!
                case '.':
                    return 'D';
                case '\\':
                    return 'B';
                case '/':
                    return 'F';
                case ':':
                    return 'C';
                case '*':
                    return 'A';
                case '?':
                    return 'Q';
                case '"':
                    return 'U';
                case '<':
                    return 'L';
                case '>':
                    return 'G';
                case '|':
                    return 'P';
                case ';':
                    return 'E';
                case ',':
                    return 'O';
                default:
                    return codeChar;
            }
        }

        /// <summary>
        /// Returns true if the string is a reserved special filename on 'doze.
        /// </summary>
        /// <param name="name">String to test.</param>
        /// <returns>A bool.</returns>
        public static bool IsReservedFilename([NotNull] string name)
        {
            // The pattern is anchored at both ends, so only the whole name counts. "con" matches,
            // but "con.txt" and "console" do not.
            return Regex.IsMatch(name, @"^((prn)|(con)|(aux)|(nul)|(com\d)|(lpt\d))$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Converts a normal code string to a file system safe one.
        /// </summary>
        /// <param name="code">
        /// The code string to convert.
        /// </param>
        /// <returns>
        /// Returns the new string.
        /// </returns>
        [NotNull]
        public static String CodeToFilename([NotNull] string code)
        {
            return CodeToFilename(code, false);
        }

        /// <summary>
        /// Converts a normal code string to a file system safe one.
        /// </summary>
        /// <param name="skipSpace">
        /// Set to true to skip conversion of space characters.
        /// </param>
        /// <param name="code">
        /// The cdoe string to convert to a safe file system string.
        /// </param>
        /// <returns>
        /// Returns the new string.
        /// </returns>
        [NotNull]
        public static String CodeToFilename([NotNull] String code, bool skipSpace)
        {
            var sb = new StringBuilder(code.Length);

            foreach (var curr in code)
            {
                // The upper-cased char is used only for the lookup. When nothing is mapped, the
                // original char is appended, so the case of ordinary letters is kept.
                var uc = char.ToUpper(curr);
                var fs = CodeCharToFilename(uc, skipSpace);
                // A literal escape char is written twice. When decoding, the char after an escape
                // passes through FilenameCharToCode unchanged, so "~~" becomes a single '~' again.
                if (fs == ESCAPE_CHAR)
                    sb.Append(string.Format("{0}{1}", ESCAPE_CHAR, ESCAPE_CHAR));

                else if (fs != uc)
                    sb.Append(string.Format("{0}{1}", ESCAPE_CHAR, fs));
                else
                    sb.Append(curr);
            }
            
            var ret = sb.ToString();
            // Reserved device names get the escape char and THROW_AWAY_CHAR in front. The check
            // runs on the already escaped text, and FilenameToCode drops the throw-away pair
            // again.
            if (IsReservedFilename(ret))
                ret = string.Format("{0}{1}{2}", ESCAPE_CHAR, THROW_AWAY_CHAR, ret);

            return ret;
        }

        /// <summary>
        /// Converts a file system safe string back to a code string.
        /// </summary>
        /// <param name="filename">
        /// The filename to convert.
        /// </param>
        /// <returns>
        /// Returns the code string.
        /// </returns>
        [NotNull]
        public static String FilenameToCode([NotNull] String filename)
        {
            return FilenameToCode(filename, false);
        }

        /// <summary>
        /// Converts a file system safe string back to a code string.
        /// </summary>
        /// <param name="skipSpace">
        /// Skips space group chars.
        /// </param>
        /// <param name="filename">
        /// The filename to convert.
        /// </param>
        /// <returns>
        /// Returns the code string.
        /// </returns>
        [NotNull]
        public static String FilenameToCode([NotNull] String filename, bool skipSpace)
        {
            var sb = new StringBuilder(filename.Length);
            var wasEscaped = false;
            foreach (var curr in filename)
            {
                // Only the char that follows an escape is decoded. Unescaped letters such as a
                // plain 'S' or 'D' are copied literally.
                if(wasEscaped)
                {
                    // An escaped THROW_AWAY_CHAR produces nothing. This is the only path that
                    // strips the reserved-name prefix, which is why FilenameCharToCode throws if
                    // it is ever called for it.
                    if(curr != THROW_AWAY_CHAR)
                        sb.Append(FilenameCharToCode(char.ToUpper(curr), skipSpace));

                    wasEscaped = false;
                }
                else if(curr == ESCAPE_CHAR)
                    wasEscaped = true;
                else
                    sb.Append(curr);
            }
            return sb.ToString();
        }

        #endregion Filename conversion methods

        //Apply predictable sanitization to any file name/path before it is submitted to archive.rfc.XactZipEntry
        /// <summary>
        /// Converts any file path so that it is a zip safe name.  Directory separators become forward slashes,
        /// characters above 255 and any '&amp;' followed by '#' are escaped as &amp;#NNN;.
        /// All other characters are kept as they are.
        /// Example:
        /// FileNameToZipSafeName("c:\test&amp;#1.doc") 
        /// results in 
        /// "c:/test&amp;#38;#1.doc"
        /// </summary>
        /// <param name="fileName">file path to convert</param>
        /// <returns>converted filepath</returns>
        [NotNull]
        public static string FileNameToZipSafeName([CanBeNull] string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";
            // The capacity is doubled up front because escapes make the output longer than the
            // input.
            var sb = new StringBuilder(fileName.Length * 2);
            for (int i = 0, iMax = fileName.Length; i < iMax; i++)
            {
                var c = fileName[i];
                var code = (int)c;
                // Only the platform separator is rewritten here. A '/' already in the name is left
                // as is and will also come back as the separator.
                if (c == Path.DirectorySeparatorChar)
                    sb.Append('/');
                else if (code > 255 || (c == '&' &&iMax > (i+1) && fileName[i+1]=='#'))
                    sb.Append(string.Format("&#{0};", code));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }


        //Conversion from the content [in the zip] to FileName, is required since we are allowing invalid path names in the zip.
        /// <summary>
        /// reverse operation of FileNameToZipSafeName
        /// </summary>
        /// <param name="zipSafeName">the zip safe name</param>
        /// <returns>converted filename</returns>
        [NotNull]
        public static string ZipSafeNameToFileName([CanBeNull] string zipSafeName)
        {
            if (string.IsNullOrEmpty(zipSafeName))
                return "";

            // An unknown frag is a fragment of a entry name that was not a valid escape sequence
            // (i.e., it does not end in ';', and it was not an invalid character), 
            // and it should be appended along with the next character in case of a match failure.
            var unknownFrag = new StringBuilder(10);
            var wrb = new StringBuilder(zipSafeName.Length);

            foreach (var curr in zipSafeName)
            {
                // Forward slashes are mapped back to the platform separator before matching. This
                // mirrors FileNameToZipSafeName, which writes the separator as '/'.
                unknownFrag.Append(curr == '/' ? Path.DirectorySeparatorChar : curr);
                
                char decoded;
                switch (IsEscape(unknownFrag, out decoded))
                {
                    case IsMatch.Yes:
                        wrb.Append(decoded);
                        unknownFrag.Clear();

                        break;
                    case IsMatch.No:
                        // On No, the last char may be the start of a new escape, so it stays in
                        // the fragment and everything before it is flushed. For example "&&#38;"
                        // flushes the first '&' and keeps scanning from the second one.
                        var len = unknownFrag.Length;
                        if (len > 1)
                        {
                            var lastChar = unknownFrag[len - 1];
                            unknownFrag.Remove(len - 1, 1);
                            wrb.Append(unknownFrag);
                            unknownFrag.Clear();
                            unknownFrag.Append(lastChar);
                        }
                        else
                        {
                            wrb.Append(unknownFrag);
                            unknownFrag.Clear();
                        }
                        break;
                    // Maybe only appends the current character, which was already done above
                    case IsMatch.Maybe: 
                        break;
                }
            }

            // Input that ends inside an unfinished escape such as "&#12" is copied through
            // literally.
            if (unknownFrag.Length > 0)
                wrb.Append(unknownFrag);

            return wrb.ToString();
        }

        /// <summary>
        /// Given a string, tests whether it is "&amp;#NNN;". If so, converts it to 
        /// whatever &amp;#NNN; represents.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="decoded">The decoded.</param>
        /// <returns>Yes if it is, Maybe if it can still become one, and No otherwise.</returns>
        private static IsMatch IsEscape([CanBeNull] StringBuilder s, out char decoded)
        {
            decoded = '\0';
            if (s == null)
                return IsMatch.No;
            var len = s.Length;
            // The fragment grows one character per call, and this check answers No as soon as it
            // can no longer become "&#digits;". It must start with '&', then '#', then a digit,
            // and after that hold only digits until a ';'.
            var end = s[len - 1];
            if (len == 0 || (len > 0 && s[0] != '&')
                || (len > 1 && s[1] != '#') || (len > 2 && !char.IsNumber(s[2])) || (len > 3 && !char.IsNumber(end) && end != ';'))
                return IsMatch.No;

            // A valid prefix that has not yet reached ';' answers Maybe, so the caller keeps
            // collecting. For example "&#3" is Maybe, and "&#38;" is Yes and decodes to the char
            // with code 38.
            if (end != ';') 
                return IsMatch.Maybe;

            int code;
            // The digits lie between "&#" and the final ';', so they start at index 2 and run for
            // len - 3 chars. For "&#256;" that gives "256".
            if (!int.TryParse(s.ToString(2, len - 3), out code))
                return IsMatch.No;

            // The parsed number is cast straight to a char, so any code written by
            // FileNameToZipSafeName comes back as the same char.
            decoded = (char)code;
            return IsMatch.Yes;
        }

        private enum IsMatch
        {
            No,
            Yes,
            Maybe,

        }

        /// <summary>
        /// Creates a dictionary from an anonymous object's properties.  Is using ToString()
        /// to convert them to a string, this method is here to get around a type error that
        /// would normally occur if you passed this to a function as a Dictionary&lt;string,string&gt;
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The dictionary.</returns>
        [NotNull]
        public static Dictionary<string, string> AnonObjToStringDictionary([NotNull] object obj)
        {
            var ret = new Dictionary<String, String>();
            AnonObjToStringIDictionary(obj, ret);
            return ret;
        }

        /// <summary>
        /// Creates a IDictionary of string values from an anonymous object's properties.
        /// </summary>
        /// <param name="obj">The object to convert.</param>
        /// <param name="dictionary">The dictionary to fill.</param>
        public static void AnonObjToStringIDictionary([NotNull] object obj, [NotNull] IDictionary<String, String> dictionary)
        {
            foreach (var pi in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var val = pi.GetValue(obj, null);
                // Every public instance property is stored under its own name, and a later value
                // overwrites an existing key in the dictionary.
                dictionary[pi.Name] = Convert.ToString(val);
            }
        }

        /// <summary>
        /// Removes currency symbols such as $, £ and € from an amount string value, as well as any
        /// comma separators that could be used to separate the thousands place.
        /// </summary>
        /// <param name="amtString"></param>
        /// <returns></returns>
        public static string RemoveCurrenciesAndCommas(string amtString)
        {
            // Commas are removed along with the symbols. A decimal comma is lost too, so "1,5"
            // becomes "15".
            return amtString == null ? "" : System.Text.RegularExpressions.Regex.Replace(amtString, "[$,£€]", "");
         }

        /// <summary>
        /// Removes currency symbols such as $, £ and € from an amount string value.
        /// </summary>
        /// <param name="amtString"></param>
        /// <returns></returns>
        public static string RemoveCurrencies(string amtString)
        {
            return amtString == null ? "" : System.Text.RegularExpressions.Regex.Replace(amtString, "[$£€]", "");
        }

        /// <summary>
        /// Attempts to parse a string that purports to represent an amount of currency from an unknown region to
        /// a double.
        /// </summary>
        /// <param name="amtString"></param>
        /// <returns></returns>
        public static double ParseCurrencyWithUnknownCulture(string amtString)
        {
            double ret;
            TryParseCurrencyWithUnknownCulture(amtString, out ret);
            return ret;
        }

        /// <summary>
        /// Attempts to parse a string that purports to represent an amount of currency from an unknown region to
        /// a double.  Returns whether or not the parsing was successful.
        /// </summary>
        /// <param name="amtString"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool TryParseCurrencyWithUnknownCulture (string amtString, out double val)
        {
            //First, normalize country abbreviations
            amtString = System.Text.RegularExpressions.Regex.Replace(amtString, @"[a-zA-Z]+\.\s", "");

            amtString = System.Text.RegularExpressions.Regex.Replace(amtString, @"[\s']", "");
            //Now, find [currency_char][number][commas/periods][number][comma/periods][number]
            var match = System.Text.RegularExpressions.Regex.Match(amtString, @"([\d,.]+)");

            if (match.Success && double.TryParse(NormalizeCommasAndPeriodsToUSEnglish(match.Groups[1].Value),
                NumberStyles.Currency, new CultureInfo("en-US"), out val))
                return true;

            // On failure the value is 0.0, which ParseCurrencyWithUnknownCulture returns
            // unchanged.
            val = 0.0;
            return false;
        }

        private static string NormalizeCommasAndPeriodsToUSEnglish(string amtString)
        {
            // Only a single comma that comes after a period is read as a decimal comma. For
            // example "1.234,56" becomes "1234.56", while "1,234.56" and "1,234" are kept for US
            // parsing.
            if (System.Text.RegularExpressions.Regex.Matches(amtString, ",").Count == 1 &&
                System.Text.RegularExpressions.Regex.Matches(amtString, @"\.").Count > 0)
            {
                int indexOfComma = amtString.IndexOf(",");
                int indexOfPeriod = amtString.IndexOf(".");

                if (indexOfPeriod < indexOfComma)
                {
                    amtString = amtString.Replace(".", "").Replace(",",".");
                }
            }
            return amtString;
        }
        /// <summary>
        /// Returns a filename appropriate string of the format
        /// YYYY_MM_DD_hh_mm_ss
        /// </summary>
        /// <param name="dt">The DateTime object to format.</param>
        /// <returns>The formatted string.</returns>
        [NotNull]
        public static string FormatDateTimeSortableWithUnderscores([NotNull] DateTime dt)
        {
            // The fields are zero padded and ordered from year down to second, so names sort in
            // date order as plain text. For example 2 Mar, 09:05:07 gives a month of 03 and a time
            // of 09_05_07.
            return String.Format("{0:D4}_{1:D2}_{2:D2}_{3:D2}_{4:D2}_{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Converts the given <see cref="DateTime"/> object into an InstanceID string.
        /// </summary>
        /// <param name="dt">The <see cref="DateTime"/> to get the number format for.</param>
        /// <returns>A string containing a DateTime.Now() formatted as YYYYMMDDhhmmss.</returns>
        [NotNull]
        public static string DateTimeToInstanceID(DateTime dt)
        {
            // The result is 14 digits long, which InstanceIDToDateTime requires in order to read
            // it back.
            return String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Converts the given formatted DateTime string to a DateTime value.
        /// </summary>
        /// <param name="formattedDateTime">An InstanceID formatted string.</param>
        /// <param name="value">The <see cref="DateTime"/> value, if the method returns true, otherwise it is DateTime.MinValue.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public static bool InstanceIDToDateTime(string formattedDateTime, out DateTime value)
        {
            int year, month, day, hour, min, sec;
            // The fields are read at fixed offsets: 4 for the year, then 2 each for month, day,
            // hour, minute and second.
            if (!string.IsNullOrEmpty(formattedDateTime) 
                && formattedDateTime.Length == 14 
                && int.TryParse(formattedDateTime.Substring(0, 4), out year)
                && int.TryParse(formattedDateTime.Substring(4, 2), out month)
                && int.TryParse(formattedDateTime.Substring(6, 2), out day)
                && int.TryParse(formattedDateTime.Substring(8, 2), out hour)
                && int.TryParse(formattedDateTime.Substring(10, 2), out min)
                && int.TryParse(formattedDateTime.Substring(12, 2), out sec))
            {
                try
                {
                    value = new DateTime(year, month, day, hour, min, sec);
                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }

            // Zero ticks is DateTime.MinValue.
            value = new DateTime(0);
            return false;
        }
    }
}
