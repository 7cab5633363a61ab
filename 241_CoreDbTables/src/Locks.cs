/*
 * Provides the "locks" table on top of LocksBase, tied to a CoreTables manager that may be
 * attached after construction. The lock entry dictionary and maximum lock time are static, so
 * every Locks instance in the process shares them. Setting DefaultOwner also sets it on the shared
 * locks table when one is reachable. Layout upgrades add an index at version 35 and a Duration
 * column at version 46.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
    [Serializable]
    public class Locks : LocksBase, ILocks
    {
        protected CoreTables _coreTables;
        private static TableLayout _layout;

        public Locks([CanBeNull] Database.Database database, [CanBeNull] string tableOwner,
            [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables == null ? 0 : coreTables.Instance)
        {
            _coreTables = coreTables;
        }

        public Locks([NotNull] Locks table)
			: base(table)
        {
			// The copy refers to the same CoreTables object rather than a copy of it.
			_coreTables = table._coreTables;
        }

		public override ITable ConstructCopy()
        {
            return new Locks(this);
        }

        [CanBeNull]
        internal CoreTables CoreTables
        {
            // Setter only; it lets the owner attach CoreTables after construction, which is what
            // Manager then returns.
            set { _coreTables = value; }
        }

        /// <summary>
        /// Being static, these entries are seen by every Locks instance in the process, not only by
        /// this table.
        /// </summary>
        private static readonly ConcurrentDictionary<string, LockEntry> _lockEntries
            = new ConcurrentDictionary<string, LockEntry>();

        /// <summary>
        /// A maximum lock time of six minutes.
        /// </summary>
        private static TimeSpan _maxLockTime = new TimeSpan(0, 0, 6, 0, 0);

        [NotNull]
        public static TableLayout GetLayout()
        {
            // Built on the first call and then reused.
            _layout = _layout ?? LocksBase.GetLayout("locks");
            return _layout;
        }

        [CanBeNull]
        public override TableManager Manager => _coreTables;

        public override ConcurrentDictionary<string, LockEntry> LockEntries => _lockEntries;
        public override TimeSpan MaxLockTime => _maxLockTime;

        public string DefaultOwner
        {
            get { return base.DefaultOwner; }
            set
            {
                base.DefaultOwner = value;
                // The owner is forwarded only when the whole chain to the shared locks exists;
                // otherwise only this table's owner changes.
                if (_coreTables != null && _coreTables.Shared != null && _coreTables.Shared.SharedLocks != null)
                    ((ILocks)_coreTables.Shared.SharedLocks).DefaultOwner = value;
            }
        }

        [CanBeNull]
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
				// Each upgrade step returns false with its reason when it fails, which stops the
				// upgrade for this table.
				case 35:
					if (!AddIndex4(updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;
                case 46: // add Duration
                    if (!AddDurationColumn(updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;
            }
            return true;
        }
    }
}
