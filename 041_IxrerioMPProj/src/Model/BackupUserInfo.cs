using System.Collections.Generic;
using System.Linq;
using Core.Sys.Windows;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Per-user state during a backup; Finished and IsSelected raise change notifications for the
    /// UI, the other properties do not.
    /// </summary>
    public class BackupUserInfo : NotifyingData
    {
        private bool _finished;
        private bool _isSelected;

        /// <summary>
        /// 
        /// This field records whether this user logged out during backup.
        /// 
        /// If that happens, we don't try to log them back in automatically at the end
        /// of the backup.
        /// 
        /// </summary>
        public bool WasDeauthenticated { get; set; }

        /// <summary>
        ///  User info
        /// </summary>
        public string FendanexId { get; set; }

        public long Xid { get; set; }

        public bool BackupOnlyLocally { get; set; }

        public bool Finished
        {
            get => _finished;
            set
            {
                _finished = value;
                OnChange("Finished");
            }
        }

        // Default should be how many estimates are being backed up
        // by this instance of the program. This value is also incremented
        // if a user selects to back up a new estimate currently loaded in 
        // memory.
        public int TotalNumberTasksToComplete { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnChange("IsSelected");
            }
        }
        /// <summary>
        ///  Key - instanceId, Value - Unique Estimate Id
        /// </summary>
        public Dictionary<int, string> InstancesToBackup { get; set; }

        public BackupUserInfo(string fendanexId, long xid, bool backupOnlyLocally)
        {
            FendanexId = fendanexId;
            Xid = xid;
            InstancesToBackup = new Dictionary<int, string>();
            BackupOnlyLocally = backupOnlyLocally;
        }

        /// <summary>
        /// Log form such as "Email: a Xid: 5 Instances: I: 1 U: x|I: 2 U: y"; it is empty when no
        /// instances are queued.
        /// </summary>
        public override string ToString()
        {
            string instances = string.Join("|",
                InstancesToBackup.Select(item => $"I: {item.Key} U: {item.Value}"));

            return $"Email: {FendanexId} Xid: {Xid} Instances: {instances}";
        }
    }
}
