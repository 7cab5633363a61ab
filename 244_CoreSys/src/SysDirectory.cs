/*
 * Creates and deletes directories. CreateDirectoryIfNotExist creates a missing directory and, when
 * asked, records it in a static set shared by every caller, so later calls for that path skip the
 * file-system check. SafeDeleteDirectory reports any failure as false instead of throwing.
 */
using System;
using System.IO;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings.General;

namespace Core.Sys
{
    public static class SysDirectory
    {
        public static void CreateDirectoryIfNotExist([NotNull] string dir, bool addToList)
        {
            // Only paths this method created are recorded, so a directory that already existed is
            // checked again on every call.
            if (addToList && _createdPaths.Contains(dir))
            {
                return;
            }

            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                    if (!Directory.Exists(dir))
                    {
                        throw new Exception("Unable to create directory '" + dir + "'");
                    }
                }
                catch (DirectoryNotFoundException e)
                {
                    throw new DirectoryNotFoundException(e.Message + "\n" + RS.DIRECTORY_NOT_CREATED_ERROR);
                }

                if (addToList)
                {
                    _createdPaths.Add(dir);
                }
            }
        }

        public static bool SafeDeleteDirectory([NotNull] string path, bool recurse)
        {
            try
            {
                Directory.Delete(path, recurse);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region Data
        private static readonly SysDictionary<string> _createdPaths = new SysDictionary<string>();
        #endregion
    }
}
