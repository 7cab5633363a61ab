/*
 * Screens user-supplied path and file-name strings, rejecting parent-directory segments, invalid
 * path characters and rooted paths. File inputs must also contain no drive or directory separator.
 * A log text can be built for rejected input.
 */
namespace Core.Sys
{
    public static partial class PathPolice
    {
        /// <summary>
        /// Passes only input that IsSafePath accepts and that has no ':', '\' or '/', so "a.txt"
        /// passes while "sub/a.txt" fails.
        /// </summary>
        public static bool IsSafeFileInput(string fileInput)
        {
            return IsSafePath(fileInput) &&
                   (fileInput == null || fileInput.IndexOfAny(new[] { ':', '\\', '/' }) < 0);
        }

        public static bool IsSafePath(string pathInput)
        {
            if (pathInput.IsNullOrEmpty())
            {
                return true;
            }
            if (pathInput.Contains("..\\"))
            {
                return false;                    
            }
            if (pathInput.Contains("../"))
            {
                return false;
            }
            if (pathInput == ".." || pathInput.EndsWith("\\..") || pathInput.EndsWith("/.."))
            {
                return false;
            }
            if (pathInput.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            if (System.IO.Path.IsPathRooted(pathInput))
            {
                return false;
            }
            return true;
        }

        public static string GetUnsecurePathLogMsg(string pathOrFileInput)
        {
            return "PathPolice - Unsecure Path: " + pathOrFileInput;
        }
    }
}
