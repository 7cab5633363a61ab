using System;
using System.Collections.Generic;

namespace Xss.Busi
{
    public static class StringUtils
    {
        /// <summary>
        /// Converts the backslashes in the specified path into slashes.
        /// </summary>
        /// <param name="path">The path to convert.</param>
        /// <returns>The converted path.</returns>
        public static string ConvertBackslashToSlash(string path)
        {
            // Null input returns null instead of throwing.
            return path?.Replace('\\', '/');
        }

        /// <summary>
        /// Converts the slashes in the specified path into backslashes.
        /// </summary>
        /// <param name="path">The path to convert.</param>
        /// <returns>The converted path.</returns>
        public static string ConvertSlashToBackslash(string path)
        {
            // Null input returns null instead of throwing.
            return path?.Replace('/', '\\');
        }

        /// <summary>
        /// Converts the backslashes in the specified paths into slashes. Note that the paths are modified in place.
        /// </summary>
        /// <param name="paths">The path(s) to convert.</param>
        public static void ConvertBackslashToSlash(IList<string> paths)
        {
            // Throws on a null list; null entries are kept as null. The list must be writable.
            for (int i = 0; i < paths.Count; i++)
            {
                paths[i] = ConvertBackslashToSlash(paths[i]);
            }
        }

        /// <summary>
        /// Takes 10 of the 32 hex digits, so ids are short but collisions become more likely than
        /// with a full Guid.
        /// </summary>
        public static string GenerateRandomId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }
}
