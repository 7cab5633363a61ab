/*
 * Converts a sorted string set to and from a single comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Core.Sys {
    public static class SortedSetExt {
        /// <summary>
        /// Items come out in the set's sort order, joined by bare commas, so {"a","b"} gives "a,b"
        /// and an empty set gives an empty string.
        /// </summary>
        public static string GetCommaDelimitedList(this SortedSet<string> set) {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (string item in set) {
                if (!first) {
                    sb.Append(',');
                } else {
                    first = false;
                }
                sb.Append(item);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Adds to what the set already holds: null or empty input adds nothing, the set drops
        /// duplicates, and ",x" adds an empty string plus "x".
        /// </summary>
        public static void FillFromCommaDelimitedList(this SortedSet<string> set, string list) {
            if (string.IsNullOrEmpty(list)) {
                return;
            }
                
            List<string> pieces = new List<string>(list.Split(','));
            foreach (string piece in pieces) {
                set.Add(piece);
            }
        }
    }
}
