/*
 * Rejects path fragments by throwing SecurityException. Both checks refuse rooted paths and
 * parent-directory steps. The file check also refuses a colon or separator that appears after the
 * first character.
 */
using System;
using System.IO;

namespace Core.Sys
{
    public static partial class PathPolice
    {
        public static void ThrowExceptionIfFileInputNotSafe(string fileInput)
        {
            if (SafePath(fileInput) == false || fileInput.IndexOfAny(new[] { ':', Path.DirectorySeparatorChar, '/' }) > 0)
            {
                throw new System.Security.SecurityException(string.Format("Unsafe path or file input: {0}", fileInput));
            }
        }

        public static void ThrowExceptionIfPathInputNotSafe(string pathInput)
        {
            if (SafePath(pathInput) == false)
            {
                throw new System.Security.SecurityException(string.Format("Unsafe path or file input: {0}", pathInput));
            }
        }

        private static bool SafePath(string pathInput)
        {
            // Null or empty counts as safe. Example: "a/../b" fails on "../", ".." and "dir\.."
            // fail on their own tests, and "sub\file.txt" passes.
            return pathInput.IsNullOrEmpty() || (!Path.IsPathRooted(pathInput) && !pathInput.Contains(@"..\") && !pathInput.Contains("../") && pathInput != ".." && !pathInput.EndsWith(@"\..", StringComparison.Ordinal) && !pathInput.EndsWith("/..", StringComparison.Ordinal) && pathInput.IndexOfAny(Path.GetInvalidPathChars()) <= 0);
        }
    }
}
