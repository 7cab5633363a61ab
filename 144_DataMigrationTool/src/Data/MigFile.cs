/*
 * Holds the fixed folder and file names used by the migration tool and the paths built from them.
 * Several paths are taken directly from the project library's MigFile, and the others are joined
 * onto DbConnect roots or onto the local and remote configuration folders. The static readonly
 * fields are computed once, when the type initializes, so they keep whatever remote data path was
 * set at that time. The get-only properties recompute their value on every access.
 */
using System.IO;

namespace DataMigrationTool.Data
{
    public static class MigFile
    {
        public const string ArchiveProjectAttachmentsFolderName = "Archived Project Attachments";
        public const string UserDataFolderName = "User Data";
        
        public const string DataMigrationToolFolder = "DataMigration";
        public const string UserDataBackupFinishedFile = "userDataFinished.dat";
        public const string SingleInstanceOfMigrationFileName = "exclusiveRightToMigrate.dat";
        public const string MigrationParametersFileName = "migPrms.dat";
        public const string HistoryFileName = "history.dat";

        /// <summary>
        /// If the remote data path is null at type initialization, this becomes the relative path
        /// "User Data", and it does not change if the remote path is set later.
        /// </summary>
        public static readonly string UserDataFolderPath = Path.Combine(DataPathMigrationRemote, UserDataFolderName);
        public static readonly string ArchiveProjectsFolderPath = Ixrerio.MP.Proj.Data.MigFile.ArchiveProjectsFolderPath;
        public static readonly string ArchiveProjectAttachmentsFolderPath = Path.Combine(DataPathMigrationRemote, ArchiveProjectAttachmentsFolderName);
        public static readonly string ConfigurationLocal = Ixrerio.MP.Proj.Data.MigFile.ConfigurationLocal;
        public static readonly string ConfigurationRemote = Ixrerio.MP.Proj.Data.MigFile.ConfigurationRemote;

        /// <summary>
        /// Null is turned into an empty string so that Path.Combine in the initializers above does
        /// not throw.
        /// </summary>
        private static string DataPathMigrationRemote { get { return Model.DbConnect.DataPathMigrationRemote ?? string.Empty; } }

        public static string TotalsFilePath { get { return Ixrerio.MP.Proj.Data.MigFile.TotalsFilePath; } }

        /// <summary>
        /// The same parameters file name exists in two places: this local copy and the remote copy
        /// below.
        /// </summary>
        public static string MigrationParametersPersonalPath { get { return Path.Combine(ConfigurationLocal, MigrationParametersFileName); } }

        public static string MigrationParametersRemotePath { get { return Path.Combine(ConfigurationRemote, MigrationParametersFileName); } }

        public static string UserDataBackupFinishedPath { get { return Path.Combine(ConfigurationRemote, UserDataBackupFinishedFile); } }

        /// <summary>
        /// Built on the version 28 data path instead of the configuration folders, for example
        /// &lt;DataPath28&gt;/DataMigration/exclusiveRightToMigrate.dat.
        /// </summary>
        public static string SingleInstanceOfMigrationFolderPath { get { return Path.Combine(Model.DbConnect.DataPath28, DataMigrationToolFolder); } }

        public static string SingleInstanceOfMigrationFilePath
        {
            get { return Path.Combine(SingleInstanceOfMigrationFolderPath, SingleInstanceOfMigrationFileName); }
        }

        public static string EstimateQueueFilePath { get { return Ixrerio.MP.Proj.Data.MigFile.EstimateQueueFilePath; } }

        public static string FinishedFilePath { get { return Ixrerio.MP.Proj.Data.MigFile.FinishedFilePath; } }

        public static string HistoryFilePath { get { return Path.Combine(ConfigurationRemote, HistoryFileName); } }

    }
}
