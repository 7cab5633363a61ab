// Added for the build (not a file of the original): the part of the partial class XCMilUpdateMgr that
// the tree lacks, holding what DoDownload calls. Written from DoDownload's use and from DoImport's
// handling of the same unzip errors.
using System;
using System.IO;
using Core.Data;
using Core.Sys;
using Xceed.FileSystem;

namespace Core.Busi.XCMil
{
    public partial class XCMilUpdateMgr
    {
        /// <summary>
        /// Sorts an exception thrown while a department's file is fetched or unzipped: a full disk
        /// (or an Xceed file system failure) gives DiskFull, the user's abort out of the unzip progress
        /// (ApplicationException) gives Aborted. Returns false for any other exception, which DoDownload
        /// then rethrows.
        /// </summary>
        private static bool ExceptionHandler(Exception e, string filePath, ref UpdateResult result)
        {
            if (e is IOException && ExceptionHelpers.IsDiskFullException((IOException) e)
                || e is FileSystemInternalException || e is FileSystemIOException)
            {
                Log.WriteLog(string.Format("XCMIL download: out of disk space at {0}: {1}", filePath, e.Message));
                result = UpdateResult.DiskFull;
                return true;
            }

            if (e is ApplicationException)
            {
                result = UpdateResult.Aborted;
                return true;
            }

            return false;
        }
    }
}
