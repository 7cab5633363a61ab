/*
 * Keeps a database table of object locks, one row per holder, keyed by object type and name and
 * stamped with product, process, computer, owner, count, last access and duration. Lock reads the
 * rows for an object and deletes expired ones. It then either updates the caller's own row or
 * collects the owners of conflicting rows, and inserts a new row only when neither happened.
 * IsLocked ranks the surviving rows against a minimum lock type. Unlock deletes rows or decrements
 * their count. Alongside the table, each successful lock pushes onto an in-memory stack per
 * object, and each unlocked row pops it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using LockType = Core.Interface.ITables.LockTypeEnum;

namespace Core.Db.Tables
{   // !!! ATTENTION !!!
    // Don't forget to modify AddMissingLocksTables1 and AddMissingLocksTables2, if needed, after changing LocksTable table fields
    [Serializable]
    public abstract class LocksBase : InstanceTable
    {
        /// <summary>
        /// Last fallback for ProcessID, read once when the type is first used and shared by every
        /// instance.
        /// </summary>
        private static readonly string _processID = GlobalLockTableProcessID.Current.GetCurrentProcess();

        /// <summary>
        /// Static, so the lookup, create and push in AddLockEntry are serialized across all table
        /// instances sharing LockEntries.
        /// </summary>
        private static readonly object _syncRoot = new object();

        private static List<string> _exeNames = new List<string>();

        /// <summary>
        /// Optional callbacks that supply the instance and object-type lists for lock logging;
        /// WantLockLogging treats a null callback as an empty list.
        /// </summary>
        public static Func<string[]> LockLoggingInstances;
        public static Func<string[]> LockLoggingObjectTypes;

        // The diffrence between server time and client time
        internal TimeSpan _diffFromServer = new TimeSpan(0);

        /// <summary>
        /// In-memory record for one object. The stack's top is the lock type most recently granted
        /// to this process, and Unlock writes the next one down back into the row.
        /// </summary>
        public class LockEntry
        {
            private readonly string _objType;
            private readonly string _objName;
            private readonly Stack<LockType> _locks = new Stack<LockType>();

            public LockEntry(string objType, string objName)
            {
                _objType = objType;
                _objName = objName;
            }

            /// <summary>
            /// Exposes the live stack, not a copy, so AddLockEntry and RemoveLockEntry mutate it in
            /// place.
            /// </summary>
            public Stack<LockType> Locks { get { return _locks; } }
        }

        /// <summary>
        /// When set, takes precedence over the session id and the static process ID in ProcessID;
        /// in this class it is only carried over by the copy constructor.
        /// </summary>
        private string _processIDOverride;
        /// <summary>
        /// Owner written into a new or updated row when Lock is called with a null owner.
        /// </summary>
        private string _defaultOwner;

        public abstract override Core.Interface.IDatabase.ITable ConstructCopy();
        /// <summary>
        /// Supplied by the subclass; keyed by "type|name" as built by GetLockEntryKey.
        /// </summary>
        public abstract ConcurrentDictionary<string, LockEntry> LockEntries { get; }
        /// <summary>
        /// Expiry used for rows whose duration is zero or when the duration column is absent.
        /// </summary>
        public abstract TimeSpan MaxLockTime { get; }

        [NotNull]
        internal static TableLayout GetLayout([NotNull] string name)
        {
            // The methods below address columns by position: 0 instance, 1 id, 2 obj_type, 3
            // obj_name, 4 lock_type, 5 owner, 6 count, 7 product, 8 process, 9 comp_name, 10
            // last_access, 11 duration. Reordering this array breaks every one of those numeric
            // references.
            Column[] fields =
            {
                new Column("instance", Column.DataTypeEnum.Unsigned),
                Column.IdentityColumn("id", false),

                new Column("obj_type", Column.DataTypeEnum.Vc, true, 3, 0, false, true, null, StringCaseEnum.Upper, false),
                new Column("obj_name", Column.DataTypeEnum.Vc, true, 64, 0, false, true, null, StringCaseEnum.Upper, false),
                new Column("lock_type", Column.DataTypeEnum.Unsigned),

                new Column("owner", Column.DataTypeEnum.Vc, true, 256, 0, false, true, null, StringCaseEnum.Lower, false),

                new Column("count", Column.DataTypeEnum.Unsigned),
                new Column("product", Column.DataTypeEnum.Unsigned),
                new Column("process", Column.DataTypeEnum.Vc, true, 40, 0, false, true, null, StringCaseEnum.Lower, false),
                new Column("comp_name", Column.DataTypeEnum.Vc, true, 256, 0, false, true, null, StringCaseEnum.Lower, false),
                new Column("last_access", Column.DataTypeEnum.DateTime),
                new Column("duration", Column.DataTypeEnum.Unsigned, true),
            };

            // i0 covers instance and id, the pair GetUniqueWhere filters on. i1 serves the
            // instance/type/name lookups in Lock and IsLocked. AddIndex4 passes 4, which is the
            // position of i4 here.
            var indexes = new Index[]
            {
                new Index("i0", new[] {fields[0], fields[1]}, true, true),
                new Index("i1", new[] {fields[0], fields[2], fields[3], fields[4]}, false, false),
                new Index("i2", new[] {fields[0], fields[5]}, false, false),
                new Index("i3", new[] {fields[0], fields[9], fields[8]}, false, false),
                new Index("i4", new[] {fields[2], fields[3]}, false, false),
            };
            return new TableLayout(name, fields, indexes);
        }

        protected LocksBase([NotNull] TableLayout layout, [CanBeNull]Database.Database database, [CanBeNull]string tableOwner, int instance)
            : base(layout, database, tableOwner, instance)
        {}

        /// <summary>
        /// Copies the per-table settings: the process override, the cached server time offset and
        /// the default owner. All three would otherwise reset on ConstructCopy-style copies.
        /// </summary>
        protected LocksBase([NotNull] LocksBase table)
            : base(table)
        {
            if (table == null)
                return;

            _processIDOverride = table._processIDOverride;
            _diffFromServer = table._diffFromServer;
            _defaultOwner = table._defaultOwner;
        }

        /// <summary>
        /// Instance values live in column 0, matching the layout above.
        /// </summary>
        public override int InstanceColumn { get { return 0; } }

        /// <summary>
        /// This value is written into the process column on insert and compared against it to
        /// recognise rows belonging to the current process. Changing it mid-session makes earlier
        /// rows look foreign.
        /// </summary>
        public string ProcessID { get { return _processIDOverride ?? Auth.CurrentUser.SessionId ?? _processID; } }
        public string DefaultOwner
        {
            // Never returns null, so a missing owner is stored as an empty string.
            get { return _defaultOwner ?? string.Empty; }
            set { _defaultOwner = value; }
        }

        /// <summary>
        /// Measured lazily on first use as server time minus client UTC. For example, server
        /// 12:00:05 against client 12:00:00 gives +5 s. A zero offset also serves as the "not
        /// measured" marker, so an exact zero difference is re-queried on every access.
        /// </summary>
        public TimeSpan DiffFromServer
        {
            get
            {
                if (_diffFromServer.Ticks == 0)
                {
                    DateTime serverTime = CurrentDateTime();
                    _diffFromServer = serverTime.Subtract(DateTime.UtcNow);
                }
                return _diffFromServer;
            }
        }

        /// <summary>
        /// Client UTC clock shifted onto the server's clock. Both the stored last_access and the
        /// "now" used for expiry come from here, so they are comparable.
        /// </summary>
        private DateTime LockDateTime()
        {
            return DateTime.UtcNow.Add(DiffFromServer);
        }

        /// <summary>
        /// ToUniversalTime treats an Unspecified kind as local time, so stored values are converted
        /// as local before being compared with LockDateTime.
        /// </summary>
        private static XWDateTime FromServerDateTime(XWDateTime serverDateTime)
        {
            return new XWDateTime(serverDateTime.DateTime.ToUniversalTime(), serverDateTime.SaveFormat);
        }

        /// <summary>
        /// Application type and computer name are both written into and matched against lock rows,
        /// so missing either throws rather than returning false.
        /// </summary>
        private static bool TestInit()
        {
            if (ApplicationData.Application == AppTypeEnum.Invalid)
                ThrowApplicationHasNotBeenAssigned();
            if (string.IsNullOrEmpty(ApplicationData.ComputerName))
                ThrowComputerNameHasNotBeenAssigned();
            return true;
        }

        private static void ThrowApplicationHasNotBeenAssigned()
        {
            throw new Exception(RS.APPLICATION_HAS_NOT_BEEN_ASSIGNED);
        }

        private static void ThrowComputerNameHasNotBeenAssigned()
        {
            throw new Exception(RS.COMPUTERNAME_HAS_NOT_BEEN_ASSIGNED);
        }

        /// <summary>
        /// Trims both parts and turns null into "&lt;null&gt;", writing the normalized values back
        /// through ref. Callers then store the trimmed names. For example, " ABC " and "x" give
        /// "ABC|x".
        /// </summary>
        private string GetLockEntryKey(ref string objType, ref string objName)
        {
            objType = objType == null ? "<null>" : objType.Trim();
            objName = objName == null ? "<null>" : objName.Trim();
            return $"{objType}|{objName}";
        }

        /// <summary>
        /// Returns null when no entry exists for the normalized key.
        /// </summary>
        private LockEntry GetLockEntry(ref string objType, ref string objName)
        {
            LockEntry entry;
            return LockEntries.TryGetValue(GetLockEntryKey(ref objType, ref objName), out entry) ? entry : null;
        }

        /// <summary>
        /// Creates the entry on first use and pushes the granted type, so repeated locks on one
        /// object stack up.
        /// </summary>
        private void AddLockEntry(string objType, string objName, LockType lockType)
        {
            lock (_syncRoot)
            {
                LockEntry entry = GetLockEntry(ref objType, ref objName);
                if (entry == null)
                {
                    entry = new LockEntry(objType, objName);
                    LockEntries[GetLockEntryKey(ref objType, ref objName)] = entry;
                }
                entry.Locks.Push(lockType);
            }
        }

        /// <summary>
        /// Pops the latest type and returns the new top, or null when there is no entry or the
        /// stack is now empty. Example: pushes Edit then Multi, one call pops Multi and returns
        /// Edit. Empty entries stay in the dictionary.
        /// </summary>
        private LockType? RemoveLockEntry(string objType, string objName)
        {
            LockEntry entry = GetLockEntry(ref objType, ref objName);
            if (entry == null)
                return null;
            Stack<LockType> locks = entry.Locks;
            if (locks == null)
                return null;
            if (locks.Count > 0)
                locks.Pop();
            if (locks.Count == 0)
                return null;
            return locks.Peek();
        }

        /// <summary>
        /// Instance plus identity id selects exactly one row, as the i0 index pairs them.
        /// </summary>
        protected WhereConditions GetUniqueWhere(DataRow row)
        {
            var where = new WhereConditions(new WhereCondition(0, GetColumnAsInteger(0, row)));
            where.And(new WhereCondition(1, GetColumnAsInteger(1, row)));
            return where;
        }

        private static bool WantLockLogging(int? instance, string objectType)
        {
            string[] instances = LockLoggingInstances?.Invoke() ?? new string[0];
            string[] objectTypes = LockLoggingObjectTypes?.Invoke() ?? new string[0];
            return ILocksExtensions.WantLockLogging(instance, objectType, instances, objectTypes);
        }

        /// <summary>
        /// When logging is enabled for any instance or type, appends the columns DeleteDataRow
        /// logs, keeping the caller's order. Example: {0, 1, 6} becomes {0, 1, 6, 2, 3, 5, 8, 10,
        /// 11}.
        /// </summary>
        private int[] AddLoggingColumns(int[] columns)
        {
            if (!WantLockLogging(null, null))
                return columns;
            int[] requiredColumns = {0, 1, 2, 3, 5, 8, 10, 11};
            var columnList = new List<int>(columns);
            foreach (int col in requiredColumns)
            {
                if (!columns.Contains(col))
                    columnList.Add(col);
            }
            return columnList.ToArray();
        }

        /// <summary>
        /// Logging is wrapped in a catch-all so that a missing column or formatting error never
        /// stops the delete. A client callstack is preferred; otherwise the server's own stack is
        /// captured.
        /// </summary>
        private bool DeleteDataRow(DataRow row, string clientCallstack)
        {
            try
            {
                int instance = GetColumnAsInteger(0, row);
                string objectType = GetColumnAsString(2, row);
                if (WantLockLogging(instance, objectType))
                {
                    int lockType = GetColumnAsInteger(1, row);
                    string callstackType, callstack;
                    if (!string.IsNullOrWhiteSpace(clientCallstack))
                    {
                        callstackType = "Client";
                        callstack = clientCallstack;
                    }
                    else
                    {
                        callstackType = "Server";
                        callstack = new StackTrace().ToString();
                    }

                    string objectName = GetColumnAsString(3, row, false);
                    string owner = GetColumnAsString(5, row, false);
                    string process = GetColumnAsString(8, row, false);
                    string lastAccess = XWDateTime.ToDb(GetColumnAsXDateTime(10, row));
                    int duration = GetColumnAsInteger(11, row);
                    // Removes line breaks so the whole callstack lands on one log line.
                    string modifiedCallstack = callstack.Replace("\r", "").Replace("\n", "");
                    Log.WriteLog(LogLevel.Trace, string.Format("DeleteLock: {0}; Instance={1}; ObjectType={2}; ObjectName={3}; Owner={4}; Process={5}; LastAccess={6}; Duration={7}; {8} Callstack: {9}", lockType, instance, objectType, objectName, owner, process, lastAccess, duration, callstackType, modifiedCallstack));
                }
            }
            catch {}

            // Deletes by instance and id only. Any non-negative count, including zero rows, counts
            // as success.
            return Delete(GetUniqueWhere(row)) >= 0;
        }
        // Lock the given object
        // objType      - type of object
        // objName      - name of object
        // lockType     - type of lock
        // owner        - owner of lock
        // canIncrementLock - if true, then we try to lock row for the second(third, ...) time only if lockType of old and new locks are different
        // returned lockedBy   - lists users which lock object with type uquals lockType per whole system, or updates return result from catch

        public bool Lock(string objType, string objName, LockType lockType, 
            string owner, out string[] lockedBy, TimeSpan? maxLockTimeOverride = null,
            bool canIncrementLock = true,
            string clientCallstack = null)
        {
            // Passes a null previous owner. Rows held by another owner in this process are
            // therefore reported as conflicts rather than taken over.
            return Lock(objType, objName, lockType, null, owner, out lockedBy, maxLockTimeOverride, canIncrementLock, clientCallstack);
        }

        /// <summary>
        /// If the query fails with XDbException, it retries once without column 11 and reports that
        /// the duration column is missing, so callers skip reading or writing it. A second failure
        /// propagates.
        /// </summary>
        private bool TryGetDataRows(int[] columns, WhereConditions where, OrderBy[] orderBy, out DataRowCollection rows, out bool hasDurationColumn)
        {
            rows = null;
            hasDurationColumn = true;
            try
            {
                return GetDataRows(columns, where, orderBy, out rows);
            }
            catch (XDbException)
            {
                hasDurationColumn = false;
                columns = columns.Where(c => c != 11).ToArray();
                return GetDataRows(columns, where, orderBy, out rows);
            }
        }

        /// <summary>
        /// Flow: read the object's rows, drop expired ones, then let LockWithExistingEntryFound
        /// update an own row or gather conflicting owners. A new row is inserted only if neither
        /// happened. Returns false for No, on database errors and on failed inserts.
        /// </summary>
        private bool Lock(string objType, string objName, LockType lockType,
            string prevOwner, string newOwner,
            [NotNull] out string[] lockedBy, TimeSpan? maxLockTimeOverride = null,
            bool canIncrementLock = true,
            string clientCallstack = null)
        {
            string realOwner = newOwner ?? DefaultOwner;
            // Always non-null, so callers can read it even on the early returns.
            lockedBy = new string[0];

            // We cant end up with no lock entry
            if (lockType == LockType.No)
                return false;

            if (!TestInit())
                return false;
            bool lockHasBeenSet = false;
            bool result = false;
            bool hasDurationColumn = true;
            var ownersArray = new List<string>();
            try
            {
                // Count and last_access are fetched because an own-row update rewrites them, and
                // duration is needed for the expiry check. obj_name is already fixed by the
                // filter.
                int[] columns = {
                    0,      // instance
                    1,      // iD
                    2,      // objType
                    4,      // lockType
                    5,      // owner
                    7,      // product
                    8,      // process
                    9,      // compName
                    6,      // count
                    10,     // last_access
                    11,     // duration
                };
                WhereConditions where = GetFilterConditions();
                where.And(new WhereCondition(2, objType));
                where.And(new WhereCondition(3, objName));
                DataRowCollection rows;
                if (TryGetDataRows(AddLoggingColumns(columns), where, null, out rows, out hasDurationColumn))
                {
                    // Expired rows are removed both from the database and from the collection
                    // before conflicts are judged, so stale holders never block.
                    DeleteExpiredRows(rows, clientCallstack, hasDurationColumn);
                    if (rows.Count > 0)
                    {
                        LockWithExistingEntryFound(objType, objName, lockType, prevOwner, realOwner, rows, ownersArray, canIncrementLock, ref lockHasBeenSet, ref result);
                    }
                }
            }
            catch (XDbException) { return false; }

            // Either this process's row was updated (the result is that update's outcome) or other
            // holders conflict (false). Conflicts seen before an own-row update remain in lockedBy
            // even when the result is true.
            if (lockHasBeenSet || ownersArray.Count > 0)
            {
                lockedBy = ownersArray.ToArray();
                return result;
            }

            //insert a lock entry if the other one doesn't exists
            var columnValues = new List<ColumnValue>
            {
                new ColumnValue(0, Instance),
                new ColumnValue(7, ApplicationData.ApplicationID),
                new ColumnValue(8, ProcessID),
                new ColumnValue(9, ApplicationData.ComputerName),
                new ColumnValue(2, objType),
                new ColumnValue(3, objName),
                new ColumnValue(4, lockType),
                new ColumnValue(5, realOwner),
                new ColumnValue(6, 1),
                new ColumnValue(10, new XWDateTime(LockDateTime(), SaveFormat.DbWithTime))
            };

            // Stored in whole minutes, truncated. A 90 s override gives 1. Anything under a minute
            // gives 0, which IsLockExpired reads as MaxLockTime.
            if (hasDurationColumn)
            {
                columnValues.Add(new ColumnValue(11, (int)(maxLockTimeOverride ?? MaxLockTime).TotalMinutes));
            }

            // On a failed insert the in-memory stack is left untouched, keeping it in step with
            // the table.
            if (! Insert(columnValues.ToArray()))
            {
                return false;
            }
            AddLockEntry(objType, objName, lockType);
            return true;
        }

        /// <summary>
        /// A zero or missing duration falls back to MaxLockTime. Example: last_access 10:00 with
        /// duration 30 expires once the server-corrected clock passes 10:30. Without a supplied
        /// serverTime, "now" comes from LockDateTime.
        /// </summary>
        private bool IsLockExpired(DataRow row, bool hasDurationColumn = true, XWDateTime serverTime = null)
        {
            int minutes = hasDurationColumn ? GetColumnAsInteger(11, row) : 0;

            TimeSpan maxTime = minutes == 0 ? MaxLockTime : new TimeSpan(0, minutes, 0);
            XWDateTime lastAccess = FromServerDateTime(GetColumnAsXDateTime(10, row)).Add(maxTime);
            serverTime = serverTime ?? new XWDateTime(LockDateTime(), SaveFormat.DbWithTime);
            return lastAccess < serverTime;
        }

        /// <summary>
        /// Expired rows are deleted regardless of who owns them. They are collected first and
        /// removed from the collection afterwards, because removing during the foreach would
        /// invalidate the enumerator.
        /// </summary>
        private void DeleteExpiredRows(DataRowCollection rows, string clientCallstack, bool hasDurationColumn = true)
        {
            List<DataRow> expiredRows = new List<DataRow>();
            foreach (DataRow row in rows)
            {
                if (IsLockExpired(row, hasDurationColumn))
                {
                    DeleteDataRow(row, clientCallstack);
                    expiredRows.Add(row);
                }
            }
            foreach (var expiredRow in expiredRows)
            {
                rows.Remove(expiredRow);
            }
        }
        /// <summary>
        /// A row counts as this process's own when process and computer match, unless Multi is
        /// requested. For type STE and name USE, Multi also goes down the own-row path. Own rows
        /// from another product are skipped entirely, and all other rows go through the conflict
        /// matrix.
        /// </summary>
        private void LockWithExistingEntryFound(string objType, string objName, LockType lockType, string prevOwner,
            string realOwner, DataRowCollection rows,
            List<string> ownersArray, bool canIncrementLock, ref bool found, ref bool result)
        {
            bool funUseProtection = (objType == "STE" && objName == "USE");
            foreach (DataRow row in rows)
            {
                string process = GetColumnAsString(8, row);
                string compName = GetColumnAsString(9, row);
                if (process == ProcessID && compName == ApplicationData.ComputerName
                    && (lockType != LockType.Multi || funUseProtection))
                {
                    // Same process and computer but a different product is neither reused nor
                    // treated as a conflict.
                    if (GetColumnAsInteger(7, row) != ApplicationData.ApplicationID)
                        continue;
                    string owner = GetColumnAsString(5, row);
                    int iterLockType = GetColumnAsInteger(4, row);

                    // finding the lock from the same owner
                    if (owner == realOwner)
                    {
                        // Marks that this process already holds the object, which tells Lock not
                        // to insert a second row.
                        found = true;
                        if (!canIncrementLock)
                        {
                            // With incrementing disallowed, the caller's own owner is reported
                            // back in lockedBy and the lock fails.
                            ownersArray.Add(owner);
                            result = false;
                            return;
                        }
                    }
                    else if (prevOwner == null)
                    {
                        AddToOwnersIfNeeded(owner, lockType, iterLockType, ownersArray);
                        continue;
                    }

                    // increment lock only if lock not already owned by this process
                    int toInc = 1;
                    if (prevOwner != null)
                    {
                        string foundOwner = GetColumnAsString(5, row, false);
                        // decrement not need if we already swicth the owner
                        if (prevOwner == foundOwner)
                            toInc = 0;
                    }
                    int count = GetColumnAsInteger(6, row);
                    // downgrade alowed if increment not need
                    int newLockType = iterLockType;
                    // Keeps the smaller numeric lock_type value: a stored value larger than the
                    // requested one is replaced by the request, a smaller one is kept.
                    if ((int) lockType < iterLockType)
                        newLockType = (int) lockType;

                    var newValues = new[] { new ColumnValue(4, newLockType),
                        new ColumnValue(5, realOwner),
                        new ColumnValue(6, count + toInc),
                        new ColumnValue(10, new XWDateTime(LockDateTime(), SaveFormat.DbWithTime)),
                    };
                    var where = GetFilterConditions();
                    where.And(new WhereCondition(1, GetColumnAsInteger(1, row)));
                    // Targets the row by its id within the table's filter. Success requires
                    // exactly one updated row.
                    result = Update(newValues, where, true) == 1;

                    if (toInc <= 0)
                        break;   // in the other Lock overloads new lock doesnt added, only downgraded, so just exit
                    AddLockEntry(objType, objName, (LockType)newLockType);
                    return;
                }
                else
                {
                    int iterLockType = GetColumnAsInteger(4, row);
                    string owner = GetColumnAsString(5, row);
                    AddToOwnersIfNeeded(owner, lockType, iterLockType, ownersArray);
                }
            }
        }

        /// <summary>
        /// Conflict matrix. A Multi request clashes with Edit, SingleUse and Multi. SingleUse
        /// clashes with SingleUse and Multi. Edit clashes only with Multi. Other requested types
        /// never collect owners. The same owner can be added once per conflicting row.
        /// </summary>
        private void AddToOwnersIfNeeded(string iterOwner, LockType lockType, int iterLockType, List<string> ownersArray)
        {
            switch (lockType)
            {
                case LockType.Multi:
                    if (iterLockType == (int)LockType.Edit || iterLockType == (int)LockType.SingleUse || iterLockType == (int)LockType.Multi)
                        ownersArray.Add(iterOwner);
                    break;
                case LockType.SingleUse:
                    if (iterLockType == (int)LockType.SingleUse || iterLockType == (int)LockType.Multi)
                        ownersArray.Add(iterOwner);
                    break;
                case LockType.Edit:
                    if (iterLockType == (int)LockType.Multi)
                        ownersArray.Add(iterOwner);
                    break;
            }
        }

        /// <summary>
        /// Side effect: expired rows for the object are deleted, as in Lock. Exceptions thrown by
        /// TestInit are not XDbException, so they pass through the try.
        /// </summary>
        public bool IsLocked(string objType, string objName, 
            LockType minLockType = LockType.Edit, 
            string clientCallstack = null)
        {
            if (minLockType == LockType.No)
                return false;

            // If there are a problem then we assume the object isn't locked
            try
            {
                if (!TestInit())
                    return false;

                int[] columns = {
                        0,      // instance
                        1,      // iD
                        2,      // objType
                        4,      // lockType
                        7,      // product
                        8,      // process
                        9,      // compName
                        10,     // last_access
                        11,     // duration
                    };
                WhereConditions where = GetFilterConditions();
                where.And(new WhereCondition(2, objType));
                where.And(new WhereCondition(3, objName));

                DataRowCollection rows;
                bool hasDurationColumn;
                if (TryGetDataRows(AddLoggingColumns(columns), where, null, out rows, out hasDurationColumn))
                {
                    DeleteExpiredRows(rows, clientCallstack, hasDurationColumn);

                    foreach (DataRow row in rows)
                    {
                        // NOTE: This does not work when multiple application has running an sharing an instance
                        bool isValid = false;
                        string process = GetColumnAsString(8, row);
                        string compName = GetColumnAsString(9, row);
                        // Rows of this process and computer count only if they carry this product.
                        // Rows of any other process or computer always count.
                        if (process == ProcessID && compName == ApplicationData.ComputerName)
                        {
                            // Ignore locks owned by other applications
                            if (GetColumnAsInteger(7, row) == ApplicationData.ApplicationID)
                                isValid = true;
                        }
                        else
                        {
                            isValid = true;
                        }

                        if (isValid)
                        {
                            int lockType = GetColumnAsInteger(4, row);

                            // Checks the minimum type against each row. All matches All, Edit,
                            // SingleUse and Multi. Edit matches Edit, SingleUse and Multi.
                            // SingleUse matches SingleUse and Multi. Multi matches only Multi. Any
                            // other minimum returns false at the first valid row.
                            switch (minLockType)
                            {
                                case LockType.All:
                                    if (lockType == (int)LockType.All ||
                                        lockType == (int)LockType.Edit ||
                                        lockType == (int)LockType.SingleUse ||
                                        lockType == (int)LockType.Multi)
                                        return true;
                                    break;
                                case LockType.Edit:
                                    if (lockType == (int)LockType.Edit ||
                                        lockType == (int)LockType.SingleUse ||
                                        lockType == (int)LockType.Multi)
                                        return true;
                                    break;
                                case LockType.SingleUse:
                                    if (lockType == (int)LockType.SingleUse || 
                                        lockType == (int)LockType.Multi)
                                        return true;
                                    break;
                                case LockType.Multi:
                                    if (lockType == (int)LockType.Multi)
                                        return true;
                                    break;
                                default:
                                    return false;
                            }
                        }
                    } // foreach rows...
                } // if TryGetDataRows...
            }
            catch (XDbException) { }
            return false;
        }

        /// <summary>
        /// Unlock the given sturcture be deleting the row from the database
        /// </summary>
        /// <param name="objType">type of object to be unlocked</param>
        /// <param name="objName">name of object to be unlocked</param>
        /// <param name="self">flag specifying that it is intended to unlock own process locks</param>
        /// <param name="others">flag specifying that it is intended to unlock other processes locks</param>
        /// <param name="clientCallstack">Stacktrace on the client - only used for lock logging</param>
        public bool Unlock(string objType, string objName, bool self = true, bool others = false, string clientCallstack = null)
        {
            // If there is a problem the process terminate
            if (!TestInit())
                return false;

            // No unlock operation is to be performed
            if (!self && !others)
                return true;


            // Ends up holding the outcome of the last row handled, or the query result when no row
            // matched.
            bool result = false;
            int[] columns = { 0, 1, 6 };
            WhereConditions where = GetFilterConditions();
            where.And(new WhereCondition(2, objType));
            where.And(new WhereCondition(3, objName));
            // When both flags are set, every row of the object is selected. Otherwise "others"
            // keeps rows differing in product, process or computer, and "self" keeps rows matching
            // all three.
            if (!(self && others))
            {
                WhereConditions subWhere = null;
                if (others)
                {
                    subWhere = new WhereConditions(new WhereCondition(7, WhereCondition.CompareTypeEnum.NotEqual, ApplicationData.ApplicationID ));
                    subWhere.Or(new WhereCondition(8, WhereCondition.CompareTypeEnum.NotEqual, ProcessID));
                    subWhere.Or(new WhereCondition(9, WhereCondition.CompareTypeEnum.NotEqual, ApplicationData.ComputerName));
                }
                else
                {
                    subWhere = new WhereConditions(new WhereCondition(7, WhereCondition.CompareTypeEnum.Equal, ApplicationData.ApplicationID));
                    subWhere.And(new WhereCondition(8, WhereCondition.CompareTypeEnum.Equal, ProcessID));
                    subWhere.And(new WhereCondition(9, WhereCondition.CompareTypeEnum.Equal, ApplicationData.ComputerName));
                }
                where.And(subWhere);
            }

            try
            {
                DataRowCollection rows;
                result = GetDataRows(AddLoggingColumns(columns), where, null, out rows);
                if (result)
                {
                    foreach (DataRow row in rows)
                    {
                        int count = GetColumnAsInteger(6, row);
                        // Pops the in-memory stack once per matched row, whether or not the row is
                        // deleted.
                        LockType? newLock = RemoveLockEntry(objType, objName);

                        // Rows of other holders, and own rows at count 1, are deleted outright.
                        // Otherwise count drops by one, e.g. 3 to 2, and lock_type becomes the
                        // type now on top of the stack, if any.
                        if (others || count == 1)
                        {
                            result = DeleteDataRow(row, clientCallstack);
                        }
                        else
                        {
                            List<ColumnValue> values = new List<ColumnValue>();
                            values.Add(new ColumnValue(6, count - 1));
                            if (newLock != null)
                                values.Add(new ColumnValue(4, newLock));
                            result = Update(values.ToArray(), GetUniqueWhere(row), true) == 1;
                        }
                    } // foreach
                } // if ( GetDataRows...)
            }
            catch (XDbException) {  }
            return result;
        }

        /// <summary>
        /// Does nothing unless updateLayout is set. With descriptionsOnly given, only the
        /// description text is collected and no index is created. Otherwise the index is built,
        /// returning false with reason on failure.
        /// </summary>
        [CanBeNull]
        protected bool AddIndex4(bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            if (updateLayout)
            {
                // 4 is the position of i4, the obj_type/obj_name index, in GetLayout.
                var cols = new[] { 4 };
                if (descriptionsOnly != null)
                {
                    descriptionsOnly.Add(CreateIndexesDescription(cols, false));
                } else
                if (! CreateIndexes(cols, false, out reason))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern as AddIndex4 but for the duration column. Until that column exists,
        /// TryGetDataRows falls back to queries without it and Lock skips writing it.
        /// </summary>
        [CanBeNull]
        protected bool AddDurationColumn(bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            if (updateLayout)
            {
                var cols = new[] { 11 };
                if (descriptionsOnly != null)
                {
                    descriptionsOnly.Add(AddNewColumnsDescription(cols));
                }
                else
                    if (!AddNewColumns(cols, out reason))
                    {
                        return false;
                    }
            }
            return true;
        }
    }

    /// <summary>
    /// Reports an empty string as the current process ID.
    /// </summary>
    public class LocksTableProcessID : ILocksTableProcessID
    {
        public string GetCurrentProcess()
        {
            return string.Empty;
        }
    }
}
