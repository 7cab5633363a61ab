using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

// ReSharper disable LoopCanBeConvertedToQuery

namespace Core.Interface.ITables
{
    /// <summary>
    /// Keeps blob file records mirrored into backup directory trees, copies out-of-date entries
    /// from their highest priority source, and moves old current files to new storage.
    /// </summary>
    public static class BlobFilesBusi
    {
        /// <summary>
        /// Checks the specified recs for directories within the currentPath tree
        /// whose counterpart under backupPath is not yet in the list.
        /// <para>Returns the backup paths to create (empty if none).</para>
        /// <para>Also returns the highestPriority found.</para>
        /// </summary>
        [NotNull]
        private static List<string> BackupPathsToCreate(
            [NotNull] IEnumerable<BlobFileRecord> recs,
            [NotNull] string currentPath,
            // ReSharper disable once ParameterHidesMember
            [NotNull] string backupPath,
            out int highestPriority)
        {
            // Zero when recs is empty, so new records then start at priority 1.
            highestPriority = 0;
            var paths = new SysDictionary<string>();

            // Collect all paths from the table
            foreach (var rec in recs)
            {
                paths.AddIfNotExists(rec.Directory.ToLower()); // Lower case for case-insensitive operations
                if (rec.Priority > highestPriority)
                {
                    highestPriority = rec.Priority;
                }
            }

            // See which possible backup paths are there
            var backupPaths = new List<string>();
            // Paths were lowered at line 39, so the result keeps that lowered case after the
            // backupPath prefix.
            foreach (var path in paths)
            {
                if (path.StartsWith(currentPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Checks for a whole-segment match so "C:\Data" doesn't match "C:\Data2"; an
                    // exact match maps the root itself to backupPath.
                    var match = path.Length == currentPath.Length
                             || path[currentPath.Length] == '\\'
                             || path[currentPath.Length] == '/';
                    if (match)
                    {
                        // It's within the current path tree
                        var newPath = backupPath + path.Substring(currentPath.Length);
                        // Skips backups already listed, so running this twice adds nothing new.
                        if (!paths.Contains(newPath.ToLower()))
                        {
                            // and not currently in the path list
                            backupPaths.Add(newPath);
                        }
                    }
                }
            }

            return backupPaths;
        }

        /// <summary>
        /// Adds backup paths for the specified recs if needed.
        /// Returns true if successful.
        /// </summary>
        private static bool AddBackupIfNeeded(
            [NotNull] IList<BlobFileRecord> recs,
            [NotNull] string currentPath,
            // ReSharper disable once ParameterHidesMember
            [NotNull] string backupPath,
            [NotNull] IBlobFilesBase tbl,
            [CanBeNull]out string reason)
        {
            int highestPriority;
            // recs[0] is read below only when a backup path exists, which requires at least one
            // record, so an empty list never indexes.
            var backupPaths = BackupPathsToCreate(recs, currentPath, backupPath, out highestPriority);
            foreach (var path in backupPaths)
            {
                var rec = new BlobFileRecord
                {
                    IsSetup = false,
                    File = recs[0].File,
                    Directory = path,
                    Priority = ++highestPriority,
                    IsCurrent = false
                };

                // A failed add stops at once; records added earlier in this loop stay in the
                // table.
                if (!tbl.Add(rec))
                {
                    reason = RS.COULD_NOT_ADD_TO_TABLE;
                    return false;
                }
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Adds a backup path for the specified file and setup union to the blob file table if it does not already exist.
        /// </summary>
        public static bool AddBackupPath(
            [NotNull] string file,
            [NotNull] string currentPath,
            [NotNull] string backupPath,
            [NotNull] IBlobFiles tbl,
            [CanBeNull]out string reason)
        {
            // First retrieve the setup records, if any
            var recs = tbl.GetRecs(true, new List<string> { file }, false);
            if (recs == null)
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }

            // Compute the backup paths for the setup records

            int highestPriority;
            // Setup records go first so that the union query below already sees the new setup
            // backup rows.
            var backupPaths = BackupPathsToCreate(recs, currentPath, backupPath, out highestPriority);
            foreach (var path in backupPaths)
            {
                var rec = new BlobFileRecord
                {
                    IsSetup = true,
                    File = file,
                    Directory = path,
                    Priority = ++highestPriority
                };

                if (!tbl.Add(rec))
                {
                    reason = RS.COULD_NOT_ADD_TO_TABLE;
                    return false;
                }
            }

            // Now retrieve the union set with file name, grouped by setup and highest priority first
            recs = tbl.GetRecs(false, new List<string> { file }, true);
            if (recs == null)
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }

            // Compute the backup paths for the sub-recordsets with the same file
            var subRecs = new List<BlobFileRecord>();
            // Splits the sorted records into runs of equal File, handling each run as one group.
            // The comparison is case-sensitive, unlike the lowered keys in DoBackups.
            foreach (var rec in recs)
            {
                if (subRecs.Count != 0)
                {
                    if (rec.File == subRecs[0].File)
                    {
                        subRecs.Add(rec);
                    }
                    else
                    {
                        if (!AddBackupIfNeeded(subRecs, currentPath, backupPath, tbl, out reason))
                        {
                            return false;
                        }
                        subRecs = new List<BlobFileRecord> { rec };
                    }
                }
                else
                {
                    subRecs.Add(rec);
                }
            }

            // Flushes the last run; with no records subRecs is empty and nothing is added.
            if (!AddBackupIfNeeded(subRecs, currentPath, backupPath, tbl, out reason))
            {
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Copies each blob file not in sync from its highest priority source.
        /// Returns true if successful.
        /// </summary>
        public static bool DoBackups(
            [NotNull] IBlobFiles tbl,
            [CanBeNull] string impersonateUser,
            [CanBeNull] string impersonatePassword,
            [CanBeNull] IDynamicProgress prog,
            [CanBeNull]out string reason)
        {
            var recs = tbl.GetRecsForBackup();
            if (recs == null)
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }

            // Divide with current and non-current files. 
            // This ensures files are backed up from the highest priority source.
            var totalFiles = 0;
            // Keyed by lowered file name, so the current and non-current sides match regardless of
            // case.
            var currentFiles = new Dictionary<string, List<BlobFileRecord>>();
            var nonCurrentFiles = new Dictionary<string, List<BlobFileRecord>>();
            foreach (var rec in recs)
            {
                if (!rec.IsCurrent)
                {
                    // Only non-current records count, since they are the ones the progress loop
                    // visits.
                    ++totalFiles;
                }
                var dic = rec.IsCurrent ? currentFiles : nonCurrentFiles;
                var name = rec.File.ToLower();
                List<BlobFileRecord> lst;
                if (!dic.TryGetValue(name, out lst))
                {
                    lst = new List<BlobFileRecord>();
                    dic.Add(name, lst);
                }
                lst.Add(rec);
            }

            if (totalFiles == 0)
            {
                reason = null;
                return true;
            }

            var errors = 0;

            using (var imp = new ImpersonationContext(impersonateUser, impersonatePassword))
            {
                var madeDirs = new SysDictionary<string>();
                var currentIndex = 0;
                ProgressHelpers.Begin(prog, RS.PROCESSING, totalFiles);
                // Loop through non-current files to be updated
                foreach (var kvp in nonCurrentFiles)
                {
                    // Look up the file in the current file dictionary
                    List<BlobFileRecord> curRecs;
                    // A non-current file with no current copy anywhere is treated as deleted and
                    // removed from disk and table.
                    var shouldDelete = !currentFiles.TryGetValue(kvp.Key, out curRecs);

                    // Loop through each sub-entry for the specified file, retrieving the data from each in highest-priority order
                    var priorities = curRecs;
                    // A record stays non-current until it has been copied, so a failed run is
                    // retried next time.
                    foreach (var usrRec in kvp.Value)
                    {
                        ProgressHelpers.CurrentItem(prog, usrRec.FullName);
                        if (shouldDelete)
                        {
                            // No current version exists
                            try
                            {
                                // The table row is removed even when this delete fails.
                                File.Delete(usrRec.FullName);
                            }
                            catch
                            {
                                // There may be nothing to delete, so this may throw an error
                            }
                            if (!tbl.Delete(usrRec.IsSetup, usrRec.File, usrRec.Priority))
                            {
                                ++errors;
                            }
                        }
                        else
                        {
                            var dirExists = false;
                            // Tries each current source in order; once one copy succeeds, the list
                            // is cut to that source so later entries copy from the same place.
                            foreach (var rec in priorities)
                            {
                                try
                                {
                                    // Create the directory, if needed
                                    var newDir = Path.GetDirectoryName(usrRec.FullName);
                                    var dirLower = newDir.ToLower();
                                    // Caches lowered directory names so each directory is checked
                                    // or created only once per run.
                                    if (!madeDirs.Contains(dirLower))
                                    {
                                        // Not previously created or checked
                                        if (!Directory.Exists(newDir))
                                        {
                                            Directory.CreateDirectory(newDir);
                                        }

                                        madeDirs.Add(dirLower);
                                    }

                                    // Copy from the current data
                                    File.Copy(rec.FullName, usrRec.FullName, true);
                                    dirExists = true;

                                    // Update the entry to the current, other than for the current directory
                                    usrRec.IsCurrent = true;
                                    usrRec.LastModified = rec.LastModified;
                                    if (!tbl.Update(usrRec.IsSetup, usrRec.File, usrRec.Priority, usrRec))
                                    {
                                        ++errors;
                                    }
                                    priorities = new List<BlobFileRecord> { rec };
                                    break;
                                }
                                catch
                                {
                                    // Loop thru all locations until a valid source is found to copy from
                                    // If they all throw, nothing will happen (e.g. files that users create in their profile folder)
                                }
                            }
                            // Counts a failure when no source could be copied.
                            if (!dirExists)
                            {
                                ++errors;
                            }
                        }
                        ProgressHelpers.SetValue(prog, ++currentIndex);
                    }

                    // Cancellation is checked once per file name, after all its entries are done.
                    if (ProgressHelpers.IsCancelled(prog))
                    {
                        reason = RS.USER_CANCELLED_OPERATION;
                        return false;
                    }
                }

            }

            // Not reached on cancel or on an exception, so progress may be left open then.
            ProgressHelpers.End(prog);

            if (errors != 0)
            {
                reason = RS.BLOB_FILE_MAINTENANCE_ENCOUNTERED_X_FAILURES(errors);
                return false;
            }

            // If we get here, success!
            reason = null;
            return true;
        }

        /// <summary>
        /// Moves all current files older than the specified time from the current destination to the new destination.
        /// <para>Returns true if successful.</para>
        /// </summary>
        public static bool MoveOldFiles(
            [NotNull] IBlobFiles tbl,
            [NotNull] XWDateTime olderThan,
            [NotNull] string currentPath,
            [NotNull] string newPath,
            [CanBeNull] string impersonateUser,
            [CanBeNull] string impersonatePassword,
            [CanBeNull] IDynamicProgress prog,
            [CanBeNull]out string reason)
        {
            var recs = tbl.GetOldCurrentRecs(olderThan, currentPath);
            if (recs == null)
            {
                reason = RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }
            if (recs.Count == 0)
            {
                reason = null;
                return true;
            }

            ProgressHelpers.Begin(prog, RS.PROCESSING, recs.Count);
            try
            {
                var errors = 0;

                using (var imp = new ImpersonationContext(impersonateUser, impersonatePassword))
                {
                    var madeDirs = new SysDictionary<string>();
                    var currentIndex = 0;

                    foreach (var rec in recs)
                    {
                        ProgressHelpers.CurrentItem(prog, rec.FullName);
                        try
                        {
                            // Create the directory, if needed
                            var newDir = newPath + rec.Directory.Substring(currentPath.Length);
                            var dirLower = newDir.ToLower();
                            if (!madeDirs.Contains(dirLower))
                            {
                                // Not previously created or checked
                                if (!Directory.Exists(newDir))
                                {
                                    Directory.CreateDirectory(newDir);
                                }

                                madeDirs.Add(dirLower);
                            }

                            var newPathName = Path.Combine(newDir,rec.File);
                            // File.Move throws if the target exists, so any older copy at the
                            // target is removed first.
                            if (File.Exists(newPathName))
                            {
                                File.Delete(newPathName);
                            }

                            File.Move(rec.FullName, newPathName);
                            // The table is updated only after the move succeeds; if the update
                            // fails the file has moved but the record still points to the old
                            // place.
                            rec.Directory = newDir;
                            if (!tbl.Update(rec.IsSetup, rec.File, rec.Priority, rec))
                            {
                                ++errors;
                            }
                        }
                        catch
                        {
                            ++errors;
                        }
                        ProgressHelpers.SetValue(prog, ++currentIndex);
                        // Checked after each file, so a cancel leaves the files already moved in
                        // their new place.
                        if (ProgressHelpers.IsCancelled(prog))
                        {
                            reason = RS.USER_CANCELLED_OPERATION;
                            return false;
                        }
                    }
                }

                if (errors != 0)
                {
                    reason = RS.BLOB_FILE_MAINTENANCE_ENCOUNTERED_X_FAILURES(errors);
                    return false;
                }
            }
            finally
            {
                // Always closes progress, including on cancel or early return.
                ProgressHelpers.End(prog);
            }
            reason = null;
            return true;
        }
    }
}
