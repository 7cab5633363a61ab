/*
 * Builds migration folder and file paths from DbAccess28's local and remote migration folders. The
 * static readonly paths are computed once, in declaration order, when the type is first used, and
 * keep the values DbAccess28 gave at that time. The queue and totals paths are combined on each
 * read, but from the already fixed ConfigurationRemote.
 */
#region

using System.IO;

#endregion

namespace Ixrerio.MP.Proj.Data
{
    public class MigFile
    {
        /// <summary>
        /// With no earlier install the remote folder is empty, so ConfigurationRemote, for example,
        /// is just the relative path "Configuration".
        /// </summary>
        public static readonly string ArchiveProjectsFolderPath = Path.Combine(DataPathMigrationRemote, ArchiveProjectsFolderName);
        public static readonly string ConfigurationLocal = Path.Combine(DataPathMigrationLocal, ConfigurationName);
        public static readonly string ConfigurationRemote = Path.Combine(DataPathMigrationRemote, ConfigurationName);
        public static readonly string FinishedFilePath = Path.Combine(ConfigurationRemote, DataMigrationToolFinishedFileName);

        public const string ArchiveProjectsFolderName = "Archived Projects";
        public const string ConfigurationName = "Configuration";
        public const string DataMigrationToolFolder = "DataMigration";
        public const string DataMigrationToolStartedFileName = "MigrationStarted.dmt";
        public const string DataMigrationToolFinishedFileName = "MigrationHasFinished.dat";
        public const string EstimateQueueFileName = "estimateQueue.dat";
        public const string TotalFileName = "total.dat";

        public static string DataPathMigrationLocal
        {
            get { return DbAccess28.DataPathMigrationLocal; }
        }

        public static string DataPathMigrationRemote
        {
            // Substitutes an empty string so Path.Combine gets no null.
            get { return DbAccess28.DataPathMigrationRemote ?? string.Empty; }
        }

        public static string EstimateQueueFilePath
        {
            get { return Path.Combine(ConfigurationRemote, EstimateQueueFileName); }
        }

        public static string TotalsFilePath
        {
            get { return Path.Combine(ConfigurationRemote, TotalFileName); }
        }
    }
}
