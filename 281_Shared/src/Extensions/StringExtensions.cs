using System.Collections.Generic;
using System.Linq;

namespace Shared.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Null and empty input come back unchanged; only the first character changes, so "hello
        /// world" becomes "Hello world".
        /// </summary>
        public static string UpperFirst(this string value)
        {
            // This is mainly for localization to make sure words after special chars are uppper cased
            return !string.IsNullOrEmpty(value) ? char.ToUpper(value[0]) + value.Substring(1, value.Length - 1) : value;
        }

        public static string UpperFirstOnly(this string value)
        {
            // Unlike UpperFirst, this lowercases the rest, so "wALL" becomes "Wall"; null or
            // one-character input goes through UpperFirst.
            return (value?.Length > 1) ? char.ToUpper(value[0]) + value.Substring(1).ToLower() : UpperFirst(value);
        }

        /// <summary>
        /// True when components is empty; throws if self is null.
        /// </summary>
        public static bool ContainsAll(this string self, IEnumerable<string> components) => components.All(self.Contains);
    }
}
