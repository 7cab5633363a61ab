/*
 * String extension checks for paths and file names. One forwards to Core.Sys.DirectoryUtilities;
 * the others scan for characters the platform forbids and throw rather than return false.
 */
using System;
using System.IO;

namespace Core.Sys.Extensions
{
    public static class DirectoryUtilities
    {
        public static bool IsSafeDirectory(this string path, string basePath)
        {
            return Core.Sys.DirectoryUtilities.IsSafeDirectory(path, basePath);
        }

        /// <summary>
        /// Throws ArgumentException naming the first forbidden path character found; otherwise it
        /// returns true, so the result is never false.
        /// </summary>
        public static bool IsSafePathToOpen(this string path)
        {
            var invalidPathChars = Path.GetInvalidPathChars();

            foreach (char c in invalidPathChars)
            {
                if (path.Contains(c.ToString()))
                {
                    throw new ArgumentException($"Error opening file: Unsafe filename. Filename includes invalid character: {c.ToString()}");
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the stricter file-name set, which includes '/', so a full path containing one
        /// throws.
        /// </summary>
        public static bool IsSafeFileToOpen(this string path)
        {
            var invalidFileNameChars = Path.GetInvalidFileNameChars();

            foreach (char c in invalidFileNameChars)
            {
                if (path.Contains(c.ToString()))
                {
                    throw new ArgumentException($"Error opening file: Unsafe filename. Filename includes invalid character: {c.ToString()}");
                }
            }

            return true;
        }
    }
}
