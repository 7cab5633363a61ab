/*
 * Writes and removes per-profile autosave files named profile code, then project code, then
 * ".ebk", in Paths.BackupPath. Writing replaces any existing file, pushes pending data from the
 * estimate and UI, ends the session, and saves. Session statistics are restored afterwards on
 * every path. Failures are logged and return false, with reason set to RS.ESTBACKUP_FILE.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    public class EstBackup
    {
        public const bool COMPRESSED = true;
        public const string BACKUP_EXT = ".ebk";

        /// <summary>
        /// Used for backing up and recovery of data.
        /// </summary>
        public static bool WriteTimedBackup(EstData ED, string profileCode, out string reason)
        {
            reason = "";
            SessionDoc saveSession = null, session = null;

            try
            {
                string fileName;
                string backupPath = Paths.BackupPath;
                if (!System.IO.Directory.Exists(backupPath))
                {
                    System.IO.Directory.CreateDirectory(backupPath);
                }
                // Example: profile "P1" and project "123" give "P1123.ebk" inside the backup
                // folder.
                fileName = System.IO.Path.Combine(backupPath, profileCode + ED.Info.ProjCode + BACKUP_EXT);
                if (System.IO.File.Exists(fileName))
                {
                    // The old backup is deleted before saving, so a failed save leaves no backup
                    // file for this project.
                    System.IO.File.Delete(fileName);
                }

                Log.WriteLog(LogLevel.Message, "Autosaving {0}", fileName);

                ED.SavbrimeRelInfo();

                if (ED.UIExchange != null)
                    ED.UIExchange.EDCommSavePageData();

                // save session stats
                if (ED.SessionStats.GetLast(out session))
                {
                    saveSession = new SessionDoc(session);
                }

                ED.EndSession();

                // Save returning false and an exception are reported the same way: false, with the
                // same reason resource.
                if (!ED.Save(fileName, true))
                {
                    Log.WriteLog(LogLevel.Message, "Autosave failed!");
                    reason = RS.ESTBACKUP_FILE;
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.LogException(ex);
                reason = RS.ESTBACKUP_FILE;
                return false;
            }
            finally
            {
                // Restore session information...
                if (saveSession != null && session != null)
                {
                    session.Assign(saveSession);
                }
            }

            return true;
        }

        /// <summary>
        /// Remove an autosaved file.
        /// </summary>
        public static bool RemoveTimedBackup(string projCode, string profileCode)
        {
            // A missing file counts as success; any exception while building the path or deleting
            // the file yields false.
            try
            {
                // Parameters are passed as project then profile, but the name is built profile
                // first, matching WriteTimedBackup.
                string fileName = System.IO.Path.Combine(Paths.BackupPath, profileCode + projCode + BACKUP_EXT);
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
