/*
 * Provides the shared plumbing for copying a file into a destination folder without overwriting
 * anything already there. The constructor rejects an empty destination and tries to create the
 * folder, but only logs if that fails. Subclasses implement PerformSafeCopy through SafeCopyFile,
 * which sends the target name through GetUniqueFileName and logs a failed copy instead of
 * throwing. GetReplacementEmptyFilePath supplies numbered names from a counter that every instance
 * and subclass shares.
 */
using System;
using System.IO;
using Core.Data;
using Core.Sys;

namespace DataMigrationTool.Data
{
    public abstract class AbstractBackupAction
    {
        /// <summary>
        /// Static, so the numbering continues across all backup actions created during the process
        /// run and never restarts at 1 for a new destination folder.
        /// </summary>
        private static int _uniqueFileNumber;

        protected string DestinationDir { get; }

        protected AbstractBackupAction(string destinationDir)
        {
            if (destinationDir.IsNullOrEmpty())
            {
                throw new ArgumentException(string.Format("{0} cannot be empty.", nameof(destinationDir)));
            }

            DestinationDir = destinationDir;
            // A creation failure is only logged, so construction still succeeds and the later
            // copies fail and are logged inside SafeCopyFile.
            CreateDestinationDirIfNotExists();
        }

        public abstract void PerformSafeCopy();

        protected string GetReplacementEmptyFilePath(string extension)
        {
            string path;
            do
            {
                // The counter is incremented before each try, so with it at 4 and extension ".jpg"
                // the first candidate is DestinationDir/5.jpg, then 6.jpg if 5.jpg exists.
                path = Path.Combine(DestinationDir, (++_uniqueFileNumber).ToString()) + extension;
            } while (File.Exists(path));
            return path;
        }

        private void CreateDestinationDirIfNotExists()
        {
            if (Directory.Exists(DestinationDir))
            {
                return;
            }
            try
            {
                Directory.CreateDirectory(DestinationDir);
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
            }
        }

        protected static void SafeCopyFile(string fromFile, string toFile)
        {
            try
            {
                // If GetUniqueFileName returns an empty string because the target has no folder or
                // name, File.Copy throws and the catch below logs it.
                File.Copy(fromFile, GetUniqueFileName(toFile));
            }
            catch (Exception ex)
            {
                // The caller is never told that a copy failed; the only trace is the log entry.
                Log.LogException(ex);
            }
        }

        /// <summary>
        /// Returns an empty string if the directory or name is missing. Example: if
        /// "dir/a.jpg" exists, the result is "dir/a_1.jpg", then "dir/a_2.jpg".
        /// </summary>
        public static string GetUniqueFileName(string path)
        {
            var dir = Path.GetDirectoryName(path);
            var fileName = Path.GetFileNameWithoutExtension(path);
            var type = Path.GetExtension(path);

            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }

            var invalidCharacters = Path.GetInvalidFileNameChars();
            foreach (var c in invalidCharacters)
            {
                // Only the name part is sanitized, and the result is used only in the suffixed
                // candidates; a path that does not exist yet is returned exactly as passed in.
                fileName = fileName.Replace(c, '_');
            }

            var i = 1;
            // Each existing candidate moves the suffix up by one, so the loop stops at the first
            // free name.
            while (File.Exists(path))
            {
                path = Path.Combine(dir, fileName + "_" + i + type);
                i++;
            }

            return path;
        }
    }
}
