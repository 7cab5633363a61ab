using System.IO;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Moves deleted online files to the recycle bin (which exists under the {COCO_ROOT}/SYS,
    /// and is set when configuring SYS).
    /// </summary>
    public class OnlineRecycleBin : RecycleBin
    {
        /// <summary>
        /// Constructs a recycle bin to work on online-compatible files.
        /// </summary>
        /// <param name="helper">File system helper functions to use.</param>
        /// <param name="recycleBinPath">The base path for the recycle bin.</param>
        /// <param name="numExpirationDays">The frequency with which sessions should be processed
        /// by HandleExpiredRecycleBinFiles().</param>
        public OnlineRecycleBin([NotNull] IRecycleBinHelper helper, string recycleBinPath, int numExpirationDays)
            : base(helper, recycleBinPath, numExpirationDays)
        {
        }

        /// <summary>
        /// Generates a RecycleBinPaths object from the given original file path.  For estimates, a
        /// new subdirectory is put under {RecycleBin}/{Instance}/{Profile}/{Estimate}.
        /// Without a UserCode, the first existing subdirectory of the estimate directory is used.
        /// </summary>
        /// <param name="originalFilePath">Path to the original file, as an absolute path.</param>
        /// <param name="isEstimateTable">Whether this represents an estimate table or not.</param>
        /// <param name="userCode">The userCode to use when generating the original file path.  The
        /// <paramref name="originalFilePath"/> is already an absolute path to the file, so this
        /// should only be used to determine the database the original file will be written into -
        /// or null for wide io.</param>
        /// <returns>A RecycleBinPaths instance that gives the new file path of the file in the
        /// recycle bin.</returns>
        protected override RecycleBinPaths GetFilePaths(string originalFilePath, bool isEstimateTable, string userCode)
        {
            // Stays null unless the estimate branch succeeds, so the null-coalescing return below
            // falls back to the base class for every other file.
            RecycleBinPaths filePaths = null;

            // for estimates, store them in subdirectories {RecycleBin}/{Instance}/{Profile}/{Estimate}/yyyy_MM_dd_HH_mm_ss_FFFFFFF.Name
            string fileName = GetFileNameWithoutTableName(originalFilePath, isEstimateTable);
            // The three parts are only meaningful when the parse below returns true; on failure
            // they may be partly filled.
            string instance;
            string profile;
            string estimate;
            // The parse is skipped entirely for non-estimate tables, so such files never land in
            // an instance/profile/estimate folder.
            if (isEstimateTable && GetInstanceProfileEstimateFromFileName(fileName, out instance, out profile, out estimate))
            {
                // get the directory path ({RecycleBin}/{Instance}/{Profile}/{Estimate})
                string recycleBinFileDirectory = Path.Combine(RecycleBinPath, instance, profile, estimate);

                // When no user code is supplied, the first existing subdirectory of the estimate
                // directory is used, so that the files of an estimate are kept together.
                if (userCode == null)
                {
                    // Yields null if the estimate directory does not exist yet, because no
                    // existing directory is created here first.
                    var subdirectories = Directory.Exists(recycleBinFileDirectory) ? Directory.EnumerateDirectories(recycleBinFileDirectory) : null;
                    // EnumerateDirectories returns a lazy sequence; this check does not detect an
                    // empty directory, which the MoveNext call below handles.
                    if (subdirectories != null)
                    {
                        // Only the first entry is taken, and the enumeration order is whatever the
                        // file system returns, so "first" is not sorted by name or date.
                        using (var enumerator = subdirectories.GetEnumerator())
                        {
                            // With no subdirectory the file goes directly into the estimate
                            // directory.
                            if (enumerator.MoveNext())
                            {
                                // Current is a full path, so the later Path.Combine appends the
                                // renamed file to it.
                                recycleBinFileDirectory = enumerator.Current;
                            }
                        }
                    }
                }
                else
                {
                    // A user code of empty string still yields the estimate directory, since
                    // Path.Combine ignores empty segments.
                    recycleBinFileDirectory = Path.Combine(RecycleBinPath, instance, profile, estimate, userCode);
                }

                // generate the deletion date (embedded into the file name) 
                var deletionDate = _helper.GetDateTime();
                // The UTC deletion timestamp prefix keeps repeated deletions of the same file
                // distinct and sorts them chronologically, e.g.
                // "2020_01_02_03_04_05_1234567.I.P.E.T.Recordset".
                var renamedFileName = $"{SysConvert.FormatDateTimeSortableWithUnderscores(deletionDate)}.{fileName}";

                // determine the new file path ({RecycleBin}/{Instance}/{Profile}/{Estimate}/{UserName}/yyyy_MM_dd_HH_mm_ss_FFFFFFF.Name)
                recycleBinFileDirectory = Path.Combine(recycleBinFileDirectory, renamedFileName);

                // determine the path the file can be restored to (original directory with the file name)
                var renamedFilePath = Path.Combine(Path.GetDirectoryName(originalFilePath), fileName);

                // The restore path uses the table-name-stripped file name, not the original path
                // as given.
                filePaths = new RecycleBinPaths(originalFilePath: renamedFilePath, recycleBinFilePath: recycleBinFileDirectory);
            }

            // otherwise, fall back on this base class implementation
            return filePaths ?? base.GetFilePaths(originalFilePath, isEstimateTable, userCode);
        }

        /// <summary>
        /// Extracts the instance, profile and estimate parts from a file name.
        /// </summary>
        /// <param name="fileName">The file name excluding the full or relative path.</param>
        /// <param name="instance">The parsed instance code (or null if not successful).</param>
        /// <param name="profile">The parsed profile code (or null if not successful).</param>
        /// <param name="estimate">The parsed estimate code (or null if not successful).</param>
        /// <returns>True if all 3 parts could be parsed, false otherwise.</returns>
        private static bool GetInstanceProfileEstimateFromFileName(string fileName, out string instance, out string profile, out string estimate)
        {
            // Outputs must be assigned on every path; null marks a part as not parsed.
            instance = null;
            profile = null;
            estimate = null;

            // A null name yields false without throwing.
            if (fileName != null)
            {
                // {Instance}.{Profile}.{Estimate}.{TableTypeCode}.Recordset
                var fileNameParts = fileName.Split('.');
                // Three or more parts are enough; anything after the estimate part is ignored
                // here.
                if (fileNameParts.Length > 2)
                {
                    instance = fileNameParts[0];
                    profile = fileNameParts[1];
                    estimate = fileNameParts[2];
                }
            }
            // Empty segments, such as from "..", count as a failed parse.
            return !string.IsNullOrEmpty(instance) && !string.IsNullOrEmpty(profile) && !string.IsNullOrEmpty(estimate);
        }
    }
}
