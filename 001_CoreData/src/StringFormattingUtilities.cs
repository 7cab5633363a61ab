/*
 * Prepares strings for database columns by turning newlines into spaces and cutting text to a
 * UTF-8 byte limit.
 */
using System;
using System.Text;

namespace Core.Data
{
	public class StringFormattingUtilities
	{
        public static string StringToDatabaseFormat(string stringToConvert, int lengthOfString)
        {
            return TruncateStringForDatabase(stringToConvert?.Replace("\n", " "), lengthOfString);
        }
	    public static string TruncateStringForDatabase(string stringToTruncate, int maxBytes)
        {
            if (string.IsNullOrEmpty(stringToTruncate))
                return stringToTruncate;

            if (maxBytes < 1)
                return string.Empty;

            // Each character needs at least one UTF-8 byte, so no more than maxBytes characters
            // can fit. The loop then drops trailing characters until the bytes fit. For example,
            // "héllo" with 3 gives "hél" at 4 bytes, then "hé" at 3.
            var truncatedString = stringToTruncate.Substring(0, Math.Min(stringToTruncate.Length,maxBytes));
            while (Encoding.UTF8.GetBytes(truncatedString).Length > maxBytes)
            {
                truncatedString = truncatedString.Substring(0, truncatedString.Length - 1);
            }

            return truncatedString;
        }

	}
}
