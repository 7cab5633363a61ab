using System;
using System.Text;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse
{
    public class StringUtils
    {
        ///<summary>
        ///   This function tests if a string is empty or contains only blanks.
        ///</summary>
        ///<param name="s">An actual string to test, assumed NOT NULL.</param>
        ///<returns>True if and only if the string is empty or contains only blanks.</returns>
        public static bool IsBlank(string s)
        {
            // Only the space character counts as blank; tabs and newlines make the result false.
            // An empty string gives true.
            foreach (char c in s)
            {
                if (c != ' ')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Removes and returns the text before the first delimiter, consuming the delimiter too; an
        /// empty builder returns "". With "ab,cd" and ",", it returns "ab" and leaves "cd".
        /// </summary>
        public static string PopFirstToken(StringBuilder s, string delims)
        {
            if (s.Length == 0)
                return "";

            string ret = s.ToString();
            int index = ret.IndexOfAny(delims.ToCharArray());
            if (index == -1)
            {
                s.Length = 0;
                return ret;
            }
            ret = ret.Substring(0, index);
            s.Remove(0, index + 1);
            return ret;
        }

        ///<summary>
        ///   This is here since for some reason the binary coded strings are set aside in a byte[].  It is a simple copy conversion. 
        ///</summary>
        public static string ByteToStr(byte[] array)
        {
            // Text ends at the first zero byte; with {0x41, 0x00, 0x42} only the first byte is
            // decoded.
            int localerror = Array.IndexOf(array, (byte)0x00);

            if (localerror == -1) // Didn't find a 0.
                localerror = array.Length;

            return Encoding.UTF8.GetString(array, 0, localerror); // Convert to string.
        }
    }
}
