using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;

namespace Ixrerio.MP.ControlCenter.Data
{
    /// <summary>
    /// A data object that contains the information about the Migration Totals
    /// This is used in part by the MigrationNotification
    /// </summary>
    public class MigrationTotals
    {
        #region Properties
        public int ArchivingDone { get; private set; }

        public int ArchivingTotal { get; private set; }

        public int MigratingDone { get; private set; }

        public int MigratingTotal { get; private set; }

        public int UploadingDone { get; private set; }

        public int UploadingTotal { get; private set; }

        /// <summary>
        /// Each stage counts as done when done equals total, so a stage with zero total is already
        /// done.
        /// </summary>
        public bool IsDoneMigrating => MigratingDone == MigratingTotal;
        public bool IsDoneUploading => UploadingDone == UploadingTotal;
        public bool IsDoneArchiving => ArchivingDone == ArchivingTotal;

        public bool FinishedWithMigration => IsDoneMigrating && IsDoneUploading && IsDoneArchiving;

        public string FilePath { get; }

        private int ArchivingLeft => ArchivingTotal - ArchivingDone;

        private int MigratingLeft => MigratingTotal - MigratingDone;

        private int UploadingLeft => UploadingTotal - UploadingDone;

        /// <summary>
        /// Remaining work across all stages. For example, with migrating 3 of 10, uploading 0 of 2
        /// and archiving 1 of 1, the total left is 7 + 2 + 0 = 9.
        /// </summary>
        internal int TotalLeft => ArchivingLeft + MigratingLeft + UploadingLeft;
        #endregion

        #region Constructors
        /// <summary>
        ///   This is used, when the File is created by other processes
        /// </summary>
        /// <param name="path">
        /// Path to File
        /// </param>
        public MigrationTotals(string path)
        {
            // Reads the file immediately. A missing or malformed file leaves every value at 0, and
            // FinishedWithMigration is then true.
            FilePath = path;

            LoadFromFile();
        }

        /// <summary>
        /// This is used, when I actually generate the file
        /// </summary>
        /// <param name="path">
        /// Path to use for migration File
        /// </param>
        /// <param name="archive">
        /// Total Projects to archive
        /// </param>
        /// <param name="migrate">
        /// Total Projects to migrate
        /// </param>
        /// <param name="upload">
        /// Total Projects to upload
        /// </param>
        public MigrationTotals(string path, int archive, int migrate, int upload)
        {
            FilePath = path;

            ArchivingDone = UploadingDone = MigratingDone = 0;

            ArchivingTotal = archive;
            MigratingTotal = migrate;
            UploadingTotal = upload;

            SaveFile();
        }

        #endregion

        #region Methods
        /// <summary>
        /// These projects should be archived, so decrease the migrating total and increase the archiving total
        /// </summary>
        /// <param name="num">
        /// Num of projects to decrease
        /// </param>
        public void ArchiveMigratingProjects(int num)
        {
            // Moves projects between stages, keeping the combined total unchanged.
            MigratingTotal -= num;
            ArchivingTotal += num;

            SaveFile();
        }

        /// <summary>
        /// These projects should be archived, so decrease the uploading total and increase the archiving total
        /// </summary>
        /// <param name="num">
        /// Num of projects to decrease
        /// </param>
        public void ArchiveUploadingProjects(int num)
        {
            UploadingTotal -= num;
            ArchivingTotal += num;

            SaveFile();
        }

        /// <summary>
        /// These projects should be migrated, so decrease the migrating total and increase the uploading total
        /// </summary>
        /// <param name="num">
        /// Num of projects to decrease
        /// </param>
        public void UploadMigratingProjects(int num)
        {
            MigratingTotal -= num;
            UploadingTotal += num;

            SaveFile();
        }

        /// <summary>
        /// Drops a project that failed to load from the total, so the stage can still reach done ==
        /// total.
        /// </summary>
        public void ErrorLoadingArchivingProject()
        {
            ArchivingTotal--;

            SaveFile();
        }

        public void ErrorLoadingMigratingProject()
        {
            MigratingTotal--;

            SaveFile();
        }

        public void ErrorLoadingUploadingProject()
        {
            UploadingTotal--;

            SaveFile();
        }

        public void ProjectArchived()
        {
            ProjectsArchived(1);
        }

        public void ProjectsArchived(int num)
        {
            ArchivingDone += num;

            SaveFile();
        }

        public void ProjectMigrated()
        {
            ProjectsMigrated(1);
        }

        public void ProjectsMigrated(int num)
        {
            MigratingDone += num;
            
            SaveFile();
        }

        public void ProjectUploaded()
        {
            ProjectsUploaded(1);
        }

        public void ProjectsUploaded(int num)
        {
            UploadingDone += num;

            SaveFile();
        }

        /// <summary>
        /// Replaces the totals only; done counts are kept.
        /// </summary>
        public void SetTotalsValues(int archive, int migrate, int upload)
        {
            ArchivingTotal = archive;
            MigratingTotal = migrate;
            UploadingTotal = upload;

            SaveFile();
        }

        private void LoadFromFile()
        {
            // Resets everything first, so that a missing or short file reads as all zeros instead
            // of keeping stale values.
            ArchivingTotal = ArchivingDone = UploadingDone = UploadingTotal = MigratingDone = MigratingTotal = 0;

            string[] lines;

            if (!File.Exists(FilePath))
            {
                return;
            }

            // The static lock serialises file access within this process only; other processes can
            // still collide, which is why read callers catch IOException.
            lock (FileLock)
            {
                lines = File.ReadAllLines(FilePath);
            }

            // Anything other than exactly six lines is treated as empty, for example a file caught
            // halfway through a rewrite.
            if (lines.Length != 6)
            {
                return;
            }

            MigratingDone = GetIntFromString(lines[0]);
            MigratingTotal = GetIntFromString(lines[1]);

            UploadingDone = GetIntFromString(lines[2]);
            UploadingTotal = GetIntFromString(lines[3]);

            ArchivingDone = GetIntFromString(lines[4]);
            ArchivingTotal = GetIntFromString(lines[5]);
        }

        private void SaveFile()
        {
            try
            {
                lock (FileLock)
                {
                    // Overwriting in one step rewrites the whole file. If the file cannot be opened,
                    // the previous contents stay in place.
                    var values = new List<string> { MigratingDone.ToString(), MigratingTotal.ToString(), UploadingDone.ToString(), UploadingTotal.ToString(), ArchivingDone.ToString(), ArchivingTotal.ToString() };

                    File.WriteAllLines(FilePath, values);
                }
            }
            catch (IOException)
            {
                /*
                 * IOException happens with file locking 
                 * in case there is multiple syncs, which is the time when SaveFile is called.
                 * This exception wont be a huge affect on total because the file error wont necessarly keep the number from being incremented
                 * The file should keep the latest number. */
            }
        }

        /// <summary>
        /// Falls back to parsing a double and rounding it, so "3.0" becomes 3. Unparseable text
        /// becomes 0.
        /// </summary>
        private static int GetIntFromString(string value)
        {
            int result;
            if (!int.TryParse(value, out result))
            {
                double val;
                if (!double.TryParse(value, out val))
                {
                    return 0;
                }

                return Convert.ToInt32(val);
            }

            return result;
        }


        private static readonly object FileLock = new object();

        #endregion
    }

}
