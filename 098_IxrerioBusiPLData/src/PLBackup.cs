using System;
using System.Collections.Generic;
using System.IO;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PLData
{
	/// <summary>
	/// Restores price lists from timed backup files, which use the BACKUP_EXT extension.
	/// </summary>
	public class PLBackup
	{
		public const string BACKUP_EXT = ".pbk";

        // Hack - Used to ignore compressing timed backup files
        public static bool COMPRESSED = true;

        /// <summary>
        /// Returns null when no file was restored. error holds only the message for the last file
        /// that failed, and stays empty if none did.
        /// </summary>
        public static List<PLBackupData> RestoreTimedBackups(IXm8State xm8State, String[] files, out String error)
		{
			error = String.Empty;
            List<PLBackupData> backups = null;
			String profileOld = null;
			
			foreach (String backup in files)
			{
                 // restore profile if necessary, or skip this file if it is corrupt
                String profileFromBak;
                try
                {
                    // The profile comes from the first two characters of the file name, so
                    // "AB1234.pbk" gives "AB". A shorter name makes Substring throw, and the catch
                    // then skips that file.
                    profileFromBak = Path.GetFileNameWithoutExtension(backup).Substring(0, 2);
                    if (!((ICoreState)xm8State).ChangeProfile(profileFromBak, out profileOld))
                        continue;
                }
                catch { continue; }

                // Moved the load of the file outside the try loop, because this is a critical piece
                // and I don't want any issues with respect to proper exceptions.
                PLDoc plDoc = new PLDoc();

                //load file in from disk
                if (!plDoc.Load(backup, COMPRESSED))
                {
                    // An unreadable backup is deleted so it is not offered again. A failed delete
                    // is ignored.
                    error = RS.PLWRITER_CANT_READ_TIMED_BAK(backup);
                    try { File.Delete(backup); }
                    catch { }
                    continue;
                }

				// Reset before each load so the profile reported in the error message comes from
				// this file's attempt, not an earlier one.
				profileOld = String.Empty;
                // Load PL into memory and then save it.
				PL_Data2 pl_Data = new PL_Data2();
				bool savedPL = false;
				bool tryingToDelete = false;
				if (pl_Data.SetXm8State(xm8State, ref profileOld))
				{
                    if (pl_Data.LoadPL(new PriceList(plDoc), false, ref profileOld))
                    {
                            if (pl_Data.Save(ref profileOld))
                            {
                                savedPL = true;
                            }
                    }
                    else
                    {
                        // Only a failed load marks the backup for deletion. If the load works but
                        // the save fails, the file is kept so the restore can be tried again.
                        tryingToDelete = true;
                    }
				}

                // The price list is closed on every path, including when SetXm8State failed.
                pl_Data.ClosePL(ref profileOld);

                String name = plDoc.PLInfo.Name;
				if (!savedPL)
				{
					error = RS.PLWRITER_CANT_LOAD_PL_WHY(name, profileOld);
					if (tryingToDelete)
					{
						try{ File.Delete(backup);}
						catch {}
					}
				}
				else
				{
					// Unlike the other deletes, this one is not wrapped in a try, so a failure
					// here leaves the method by exception.
					File.Delete(backup);
                    if (null == backups)
                        backups = new List<PLBackupData>();
                    backups.Add(new PLBackupData(plDoc.PLInfo.Name));
				}
			}
			return backups;
		}
	}
}
