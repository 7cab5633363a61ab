namespace Ixrerio.Busi.EstimateData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    public class WBackup : EstBackup
    {
        // Written to properly restore the timed estimate backup files.
        public static List<ProjBackupData> RestoreTimedBackups(IXm8State xm8State, String[] files,
            out String error, Func<String, bool> askYesNoQuestion)
        {
            error = String.Empty;
            List<ProjBackupData> restoredEstimates = null;
            foreach (String backup in files)
            {
                IEstimate estTable = null;
                String name = String.Empty;
                String profile = String.Empty;
                try
                {
                    // Scoped so that the file can be deleted.
                    {
                        // Extract profile and name to validate that the estimate can't already exists.
                        EstData ed = new EstData(xm8State);
                        // The file is loaded twice. This first load only reads profile and name
                        // and goes out of scope before the file may be deleted.
                        if (ed.Load(backup, true) == false)
                        {
                            String estCantBeRestored = RS.PLWRITER_CANT_READ_TIMED_BAK(backup);
                            if (error.Length == 0)
                            {
                                error = estCantBeRestored;
                            }
                            else
                            {
                                error += (Environment.NewLine + estCantBeRestored);
                            }
                            try
                            {
                                // An unreadable backup is deleted so it is not retried on every
                                // start.
                                File.Delete(backup);
                            }
                            catch // If this fails doing anything about it will be too little too late.
                            {
                            }
                            continue;
                        }
                        profile = ed.Info.ProfileCode;
                        name = ed.Info.ProjCode;
                    }

                    EstData data = new EstData(xm8State);
                    if (data.Load(backup, true) == false)
                    {
                        String estCantBeRestored = RS.PLWRITER_CANT_READ_TIMED_BAK(backup);
                        if (error.Length == 0)
                        {
                            error = estCantBeRestored;
                        }
                        else
                        {
                            error += (Environment.NewLine + estCantBeRestored);
                        }
                        try
                        {
                            File.Delete(backup);
                        }
                        catch // If this fails doing anything about it will be too little too late.
                        {
                        }
                        continue;
                    }

                    estTable = data.Xm8State.Xm8Tables.Estimate;
                    String reason;
                    // When the lock fails, the backup file is kept and the next file is processed.
                    if (Lock(estTable, profile, name, LockTypeEnum.Normal, out reason) == false)
                    {
                        if (!String.IsNullOrEmpty(reason))
                        {
                            if (error.Length == 0)
                            {
                                error = reason;
                            }
                            else
                            {
                                error += (Environment.NewLine + reason);
                            }
                        }
                        continue;
                    }

                    data.ProjectAuditTrail(AuditType.DailyBackup, "", "", "", "");
                    
                    Boolean okToSaveEstimate = true;
                    Boolean isRestored = false;
                    EstimateRecord estRec = default(EstimateRecord);
                    if (estTable.Get(profile, name, out estRec))
                    {
                        var dts = estRec.Modified;
                        DateTime timedBackupTime = File.GetLastWriteTime(backup);
                        DateTime estimateTime = dts.DateTime;
                        // The database record's modify time is compared with the file's write
                        // time. If the record is newer, it is kept, and the backup is still
                        // deleted below.
                        if (estimateTime > timedBackupTime)
                        {
                            // The stored estimate is newer than the backup, keep it.
                            okToSaveEstimate = false;
                        }

                        if (okToSaveEstimate)
                        {
                            if (estTable.UpdateDoc(data.Xm8State, profile, name, data))
                            {
                                isRestored = true;
                            }
                        }
                    }
                    else
                    {
                        // With no stored record, the backup is added as a new estimate.
                        estTable.Add(data.Xm8State, data);
                        isRestored = true;
                    }

                    if (okToSaveEstimate && isRestored == false)
                    {
                        String estCantBeRestored = RS.ESTWRITER_CANT_RESTORE_BACKUP(name);
                        if (error.Length == 0)
                        {
                            error = estCantBeRestored;
                        }
                        else
                        {
                            error += (Environment.NewLine + estCantBeRestored);
                        }
                        // File has to be deleted because if we don't delete and we reboot, then a new timed backup will be made which will overwrite our chances to restore it later.
                        try
                        {
                            File.Delete(backup);
                        }
                        catch // If this fails doing anything about it will be too little too late.
                        {
                        }
                        continue;
                    }

                    // Reached only after a restore or a skip for a newer record. An exception here
                    // propagates after the finally unlocks.
                    File.Delete(backup);
                    if (okToSaveEstimate == false)
                    {
                        // Skipped estimates are left out of the returned list.
                        continue; // Don't even bother updating Claim table because nothing has changed.
                    }

                    if (restoredEstimates == null)
                    {
                        restoredEstimates = new List<ProjBackupData>();
                    }
                    restoredEstimates.Add(new ProjBackupData(profile, name, data.Info.ProjType, data.Info.ValuationType));
                }
                finally
                {
                    // name is set only after the first load succeeds, so files that failed to load
                    // have no unlock attempt.
                    if (estTable != null && name.Length > 0)
                    {
                        estTable.Unlock(profile, name); // Don't leave the locks!
                    }
                }
            }
            return restoredEstimates;
        }

        #region Private Methods
        private static Boolean Lock(IEstimate estTable, String profile, String name, LockTypeEnum lockNeeded,
            out String reason)
        {
            reason = String.Empty;
            String[] usersWhoHaveTheProjOpenedAlready;
            Boolean isLocked = estTable.Lock(profile, name, lockNeeded, null, out usersWhoHaveTheProjOpenedAlready);
            if (isLocked == false)
            {
                // Couldn't lock this project at all possibly because a buncha people have it re-opened without ability to save (concurrent locks).
                reason = RS.GLOBAL_PROJ_ALREADY_IN_USE(name, String.Join(", ", usersWhoHaveTheProjOpenedAlready));
                // Strips the trailing separator so the message ends with the last user name.
                reason = reason.TrimEnd(',', ' '); // For some reason the users list has a ", " at the end.
            }
            return isLocked;
        }
        #endregion
    }
}
