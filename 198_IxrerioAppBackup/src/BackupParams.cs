/*
 * Holds settings as auto-properties with public getters and setters: boolean flags, two path
 * strings and a start time.
 */
namespace Ixrerio.App.Backup {
    using System;

    public class BackupParams {
        /// <summary>
        /// Sets nothing, so every flag starts false and both paths start null.
        /// </summary>
        public BackupParams() {
        }

        public bool Backup {
            get;
            set;
        }

        public bool Complete {
            get;
            set;
        }

        public bool ForceCompleteRestore {
            get;
            set;
        }

        public string ApplicationPath {
            get;
            set;
        }

        public string BackupPath {
            get;
            set;
        }

        public bool Silent {
            get;
            set;
        }

        public bool Auto {
            get;
            set;
        }

        /// <summary>
        /// Reads as DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime StartTime {
            get;
            set;
        }
    }
}
