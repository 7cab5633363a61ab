using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Given a string, returns that string with the first letter capitalized
        /// </summary>
        public static string UpperFirst(this string value) {
            // Null and empty input come back unchanged, so callers may pass either without a
            // check.
            var result = value;
            if (!string.IsNullOrEmpty(value)) {
              // Only the first character is upper-cased, and the rest is kept as is. For example
              // "hIP" becomes "HIP", not "Hip".
              result = char.ToUpper(value[0]) + value.Substring(1, value.Length - 1);
            }
            return result;
        }
    
        /// <summary>
        /// Returns whether or not the string contains all the items in the set of strings.
        /// </summary>
        /// <param name="self">The string to search in.</param>
        /// <param name="components">The set of strings to search for.</param>
        /// <returns>True iff self contains all of the strings in components.</returns>
        public static bool ContainsAll(this string self, IEnumerable<string> components) {
            // An empty components set yields true. A null self throws only if there is at least
            // one component to test, and matching is case-sensitive.
            return components.All(component => self.Contains(component));
        }
    }
}
