/*
 * String extensions that provide a structural Base64 check and a null-or-empty test callable as an
 * instance method.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys {
    public static class Xm8StringExtensions {
        private static readonly HashSet<char> _base64Characters = new HashSet<char> {'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H',
            'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', 'a', 'b', 'c', 'd',
            'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z',
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+', '/', '='};

        public static bool IsBase64String(this string dataString) {
            if (String.IsNullOrEmpty(dataString)) {
                return false;
            }
            int padding = 0;
            int i = dataString.Length - 1;
            // Counts trailing '=' characters up to three; a third one makes the check fail, since
            // Base64 pads with at most two.
            while (i >= 0 && dataString[i] == '=' && padding <= 2) {
                padding++;
                i--;
            }
            // Requires a length divisible by four and every character to be in the Base64 alphabet
            // or '=', so "QUJD" passes and "Q===" fails on padding.
            if (padding <= 2 && dataString.Length % 4 == 0 && !dataString.Cast<char>().Any(c => !_base64Characters.Contains(c))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Because it is an extension method, it can be called on a null reference and returns
        /// true.
        /// </summary>
        public static bool IsNullOrEmpty(this string dataString) {
            return String.IsNullOrEmpty(dataString);
        }
    }
}
