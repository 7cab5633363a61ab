/*
 * Prepares text for database columns whose limit is counted in UTF-8 bytes, cutting whole
 * characters off the end until the encoded length fits.
 */
using System;
using System.Text;

namespace Core.Data
{
    public class StringFormattingUtilities
    {
        public static string StringToDatabaseFormat(string stringToConvert, int lengthOfString)
        {
            // Newlines become spaces before truncation; a null input passes through as null.
            return TruncateStringForDatabase(stringToConvert?.Replace('\n', ' '), lengthOfString);
        }

        public static string TruncateStringForDatabase(string stringToTruncate, int maxBytes)
        {
            if(string.IsNullOrEmpty(stringToTruncate))
            {
                return stringToTruncate;
            }

            if(maxBytes < 1)
            {
                return string.Empty;
            }

            // A character encodes to at least one byte, so cutting to maxBytes characters first is
            // lossless. Trailing characters are then removed one at a time: "héllo" with 2 gives
            // "hé" (3 bytes), then "h" (1 byte).
            string trimmedString = stringToTruncate.Substring(0, Math.Min(stringToTruncate.Length, maxBytes));
            byte[] bytes = Encoding.UTF8.GetBytes(trimmedString);
            while (bytes.Length > maxBytes)
            {
                trimmedString = trimmedString.Substring(0, trimmedString.Length - 1);
                bytes = Encoding.UTF8.GetBytes(trimmedString);
            }

            return trimmedString;
        }
    }
}
