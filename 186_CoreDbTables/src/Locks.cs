/*
 * Manages a lock table whose lock entry list, maximum lock time and cached process id are static,
 * so every Locks instance in the process shares them. DefaultOwner, ClearMyLocks,
 * UpdateActiveLocks and RecoverFromCrash first act through LocksBase on this table. They then
 * repeat the call on the shared lock table reached via CoreTables.Shared.SharedLocks, but only
 * when each link of that chain is non-null. The two boolean results are combined, so a failure on
 * either table makes the call return false.
 */
namespace Core.Db.Tables {
	using System;
	using System.Collections.Generic;
	using Core.Data;
	using Core.Db.Database;
	using Core.Interface.IDatabase;
	using Core.Interface.ITables;
	using Core.Sys;

	[Serializable]
	public class Locks : LocksBase, ILocks {
		// Private Static Variables

		private static readonly string _processID = GlobalLockTableProcessID.Current.GetCurrentProcess();
		/// <summary>
		/// One list for the whole process; HasOrphanedLocks inspects this same list.
		/// </summary>
		private static readonly List<LockEntry> _lockEntries = new List<LockEntry>();

		/// <summary>
		/// Six minutes by default; because the field is static, the setter changes the limit for
		/// all instances.
		/// </summary>
		private static TimeSpan _maxLockTime = new TimeSpan(0, 0, 6, 0, 0);

		protected CoreTables _coreTables;

		private static TableLayout _layout;

		[NotNull]
		public static TableLayout GetLayout() {
			// Built once from the "locks" definition and then reused by every constructor call.
			if(_layout == null)
				_layout = GetLayout("locks");

			return _layout;
		}

		/// <summary>
		/// With no CoreTables, the base receives instance 0.
		/// </summary>
		public Locks([CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables, coreTables == null ? 0 : coreTables.Instance)
		{
			_coreTables = coreTables;
		}

		public Locks([NotNull] Locks table)
			: base(table){
				_coreTables = table._coreTables;
		}

		public override ITable ConstructCopy() {
			return new Locks(this);
		}

		// ICoreTable

		[CanBeNull]
		public ICoreTables ICoreTables {
			get { return _coreTables; }
		}

		[CanBeNull]
		public CoreTables CoreTables {
			get { return _coreTables; }
			internal set {
				_coreTables = value;
			}
		}

		// The manager is the CoreTables object (Core.Db.Database's Table asks for it).
		[CanBeNull]
		public override TableManager Manager => _coreTables;

		// LocksBase

		public override string ProcessID
		{
			get
			{
				// Outside the online server build, the value captured at type initialisation is
				// used; on the online server it is fetched again on every read.
				return BuildType.Online != BuildOnlineEnum.OnlineServer ? _processID : GlobalLockTableProcessID.Current.GetCurrentProcess();
			}
		}

		public override List<LockEntry>
		LockEntries {
			get { return _lockEntries; }
		}

		public override TimeSpan MaxLockTime {
			get { return _maxLockTime; }
			set { _maxLockTime = value;	}
		}

		// ILocks

		public new string DefaultOwner { // new to play nice with ILocks
			get { return base.DefaultOwner; }
			set {
				base.DefaultOwner = value;
				if(_coreTables != null && _coreTables.Shared != null && _coreTables.Shared.SharedLocks != null)
					((ILocks)_coreTables.Shared.SharedLocks).DefaultOwner = value;
			}
		}

		public override bool ClearMyLocks() {
			bool ret = true;

			// The shared table is still cleared when the base call fails, so one failure does not
			// leave the other table's locks in place.
			if(!base.ClearMyLocks())
				ret = false;

			if(_coreTables != null && _coreTables.Shared != null && _coreTables.Shared.SharedLocks != null && !((ILocks)_coreTables.Shared.SharedLocks).ClearMyLocks())
				ret = false;

			return ret;
		}

		public new void UpdateActiveLocks() { // new to play nice with ILocks
			base.UpdateActiveLocks();

			if(_coreTables != null && _coreTables.Shared != null && _coreTables.Shared.SharedLocks != null)
				((ILocks)_coreTables.Shared.SharedLocks).UpdateActiveLocks();
		}

		public new bool RecoverFromCrash() { // new to play nice with ILocks
			bool ret = true;

			if(!base.RecoverFromCrash())
				ret = false;

			if(_coreTables != null && _coreTables.Shared != null && _coreTables.Shared.SharedLocks != null && !((ILocks)_coreTables.Shared.SharedLocks).RecoverFromCrash())
				ret = false;

			return ret;
		}

		/// <summary>
		/// Static, so it checks the process-wide list, not one table instance.
		/// </summary>
		public static bool HasOrphanedLocks(out string reason) {
			return LocksBase.HasOrphanedLocks(_lockEntries, out reason);
		}
	}
}
