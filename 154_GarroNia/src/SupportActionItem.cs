/*
 * Describes one support action offered to the user: a display name, a description, the kind of
 * action from SupportActionType and an integer privilege level.
 */
using System;

namespace GarroNia
{
    public class SupportActionItem
    {
        public SupportActionItem(string name, string description, SupportActionType type, int privLevel)
        {
            Name = name;
            Description = description;
            Type = type;
            PrivilegeLevel = privLevel;
        }

        /// <summary>
        /// Each member names one kind of support operation; the enum has no explicit values, so the
        /// numbers follow declaration order from zero, and inserting a member shifts every later
        /// one.
        /// </summary>
        public enum SupportActionType
        {
            AttachDatabase,
            AttachSingleFileDatabase,
            ClearLocks,
            ChangeKeyCode,
            DeleteAllMIL,
            DetachDatabase,
            DropDatabase,
            EstimateToDT,
            ExportTable,
            FailedMILRestore,
            FileValidator,
            ForcedXactNetConnect,
            ImportTable,
            InboxCleanup,
            DualLicenseProfile,
            RedirectSQLExpressInstall,
            RestartMSDEService,
            RestartSQLExpressService,
            UninstallUtility,
            OutboxCleanup,
            DeleteAllSmartObjects,
            DeleteSelectEstimates,
            DeleteSharedPLS,
            RepairNullInvItems,
            ResetDatabasePassword,
            ResetSecurity,
            SwitchToXAProd,
            SwitchToXATest,
            TroubleshootConnectionPing,
            TroubleshootConnectionTraceRT,
            DisplayInstallInfo,
            ResetLastModifiedDate,
            ResetLastConnectionDate,
            ResetXactContents,
            DatabaseList
        }

        /// <summary>
        /// Name has a private getter and is exposed only through ToString, so list controls that
        /// display items by ToString show it.
        /// </summary>
        private string Name { get; set; }
        public string Description { get; private set; }
        public SupportActionType Type { get; private set; }
        public int PrivilegeLevel { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
