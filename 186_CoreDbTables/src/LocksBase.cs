using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
    /// <summary>
    /// This is the partial layout for LocksBase. 
    /// To create a full class, combine this layout with the code and
    /// one of the other partial classes.
    /// </summary>
    [Serializable]
    public abstract class LocksBase : InstanceTable
    {
        #region Properties
        private static readonly object _syncRoot = new object();
        private static int[] LOCK_COLUMNS = new int[] { colID, colLockType, colOwner, colProduct, colProcess, colCompName, colCount, colLastAccess };
        #endregion

        #region Layout
        internal const int colInstance = 0,
                           colID = 1,
                           colObjectType = 2,
                           colObjectName = 3,
                           colLockType = 4,
                           colOwner = 5,
                           colCount = 6,
                           colProduct = 7,
                           colProcess = 8,
                           colCompName = 9,
                           colLastAccess = 10;

        internal const int dbLengthObjectType = 3,
                           dbLengthObjectName = 64,
                           dbLengthOwner = 256,
                           dbLengthCompName = 256,
                           dbLengthProcess = 40;

        [NotNull]
        internal static TableLayout GetLayout([NotNull] string name)
        {
            Column[] columns =
                     {
                         new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0), // colInstance
                         Column.IdentityColumn("id", false),                               // colID
                         new Column("obj_type", Column.DataTypeEnum.String, true, dbLengthObjectType, 0), // colObjectType
                         new Column("obj_name", Column.DataTypeEnum.String, true, dbLengthObjectName, 0), // colObjectName
                         new Column("lock_type", Column.DataTypeEnum.Integer, false, 0, 0), // colLockType
                         new Column("owner", Column.DataTypeEnum.String, true, dbLengthOwner, 0, false, true, null, StringCaseEnum.Unknown), // colOwner
                         new Column("count", Column.DataTypeEnum.Integer, false, 0, 0), // colCount
                         new Column("product", Column.DataTypeEnum.Integer, false, 0, 0), // colProduct
                         new Column("process", Column.DataTypeEnum.String, true, dbLengthProcess, 0, false, true, null, StringCaseEnum.Unknown), // colProcess
                         new Column("comp_name", Column.DataTypeEnum.String, true, dbLengthCompName, 0, false, true, null, StringCaseEnum.Unknown), // colCompName
                         new Column("last_access", Column.DataTypeEnum.XDateTime, false, 0, 0), // colLastAccess
                     };
            Column[] idx0 = new Column[] { columns[colInstance], columns[colID] };
            Column[] idx1 = new Column[] { columns[colInstance], columns[colObjectType], columns[colObjectName], columns[colLockType] };
            Column[] idx2 = new Column[] { columns[colInstance], columns[colOwner] };
            Column[] idx3 = new Column[] { columns[colInstance], columns[colCompName], columns[colProcess] };
            Index[] indices = {new Index("i0", idx0, true, true), 
                               new Index("i1", idx1, false, false), 
                               new Index("i2", idx2, false, false), 
                               new Index("i3", idx3, false, false)
                          };
            return new TableLayout(name, columns, indices);
        }
        #endregion

        #region Constructors
        private TimeSpan _diffFromServer = new TimeSpan(0);

        protected LocksBase([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, 
            [CanBeNull] TableManager tableManager, int instance)
            : base(layout, database, tableOwner, instance)
        {
        }

        protected LocksBase([NotNull] LocksBase table)
            : base(table)
        {
        }
        #endregion

        #region Properties
        public override int    InstanceColumn { get { return colInstance; } }

        public abstract TimeSpan MaxLockTime { get; set; }
        #endregion
        #region DefaultOwner

        private string _defaultOwner;

        /// <summary>
        /// A string giving a default owner if none is specified in the Lock an ChangeLockOwner functions.
        /// This value effectively defines an application wide default owner.
        /// </summary>
        public string DefaultOwner
        {
            get { return _defaultOwner ?? String.Empty; }
            set { _defaultOwner = value; }
        }
        #endregion

        private DateTime LockDateTime()
        {
            // The server offset is fetched once and cached; a zero difference counts as not
            // fetched, so a clock exactly in step with the server queries the server on every
            // call.
            if (_diffFromServer.Ticks == 0)
            {
                DateTime serverTimeStamp = CurrentDateTime();
                _diffFromServer = serverTimeStamp.Subtract(DateTime.Now);
            }

            // Local time plus the cached offset approximates server time without a round trip,
            // keeping timestamps comparable with those written from other computers.
            return DateTime.Now.Add(_diffFromServer);
        }

        private static bool TestInit()
        {
            if (ApplicationData.Application == ApplicationEnum.Unknown)
                ThrowApplicationHasNotBeenAssigned();

            if (String.IsNullOrEmpty(ApplicationData.ComputerName))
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

        public abstract override ITable ConstructCopy();

        public abstract string ProcessID { get; }

        #region LockEntry class used for module crash handling

        public class LockEntry
        {
            private readonly string _objType;
            private readonly string _objName;
            private readonly Stack<LockTypeEnum> _locks = new Stack<LockTypeEnum>();

            public LockEntry(string objType, string objName)
            {
                _objType = objType;
                _objName = objName;
            }

            public string ObjectType { get { return _objType; } }
            public string ObjectName { get { return _objName; } }

            public Stack<LockTypeEnum> Locks
            {
                get { return _locks; }
            }
        }

        /// <summary>
        /// Any derived classes should keep a list of locks applied by themselves.
        /// The list is to be used in calls to LockTable.HasOrphanedLocks() if a module crash is detected.
        /// Apply and Remove the locks by using the AddLockEntry and RemoveLockEntry functions.
        /// HINT: If you do not manually remove a shared lock by calling the Unlock function then 
        ///       remove the lock from LockEntries just before unlocking.
        /// </summary>
        public abstract List<LockEntry> LockEntries { get; }

        private LockEntry GetLockEntry(ref string objType, ref string objName)
        {
            // Both arguments are trimmed and null becomes "<null>", and the normalised values are
            // handed back through ref so the caller stores the same keys it searched with.
            objType = objType == null ? "<null>" : objType.Trim();
            objName = objName == null ? "<null>" : objName.Trim();

            foreach (LockEntry entry in LockEntries)
                if (entry.ObjectType == objType
                    && entry.ObjectName == objName)
                    return entry;

            return null;
        }

        private void AddLockEntry(string objType, string objName, LockTypeEnum lockType)
        {
            LockEntry entry;
            // Bug 101347 - lock to synchronize adding to the lock entries (concurrent iteration with ClearMyLocks)
            lock (_syncRoot)
            {
                entry = GetLockEntry(ref objType, ref objName);
                if (entry == null)
                {
                    entry = new LockEntry(objType, objName);
                    LockEntries.Add(entry);
                }
                entry.Locks.Push(lockType);
            }
        }

        /// <summary>
        /// Pops one nesting level and returns the type still held beneath it, or Unlocked when
        /// nothing is left; Unlock writes that type back to the row.
        /// </summary>
        private LockTypeEnum RemoveLockEntry(string objType, string objName)
        {
            LockTypeEnum lockType = LockTypeEnum.None;
            LockEntry entry = GetLockEntry(ref objType, ref objName);
            if (entry != null)
            {
                if (entry.Locks.Count > 0)
                    entry.Locks.Pop();

                if (entry.Locks.Count > 0)
                    lockType = entry.Locks.Peek();
            }

            return lockType;
        }

        /// <summary>
        /// Call this function after a crash to determine if your application has active and unreleased locks.
        /// </summary>
        public static bool HasOrphanedLocks(List<LockEntry> _lockEntries, out string reason)
        {
            // Any entry with a non-empty stack means Lock was called more times than Unlock for
            // that object.
            var sb = new StringBuilder();
            foreach (var entry in _lockEntries)
                if (entry.Locks.Count > 0)
                    sb.AppendFormat("Type: {0} Name: {1} Count: {2}\n", entry.ObjectType, entry.ObjectName, entry.Locks.Count);

            if (sb.Length > 0)
            {
                reason = "The following shared locks should have been cleared:\n\n" + sb;
                return true;
            }

            reason = null;
            return false;
        }

        #endregion

        #region Lock
        /// <summary>
        /// Locks an object.  
        /// If the object is already locked the call will fail, but the owners
        /// string array will be filled with the owners of the existing locks. 
        /// </summary>
        /// <param name="objType">The type of object to lock</param>
        /// <param name="objName">The name of the object to lock</param>
        /// <param name="lockType">The type of lock to apply</param>
        /// <param name="owner">A string identifying the owner of the lock (only used as information)</param>
        /// <param name="lockedBy">If the table is already locked this array holds the owners of the existing locks</param>
        /// <returns>
        /// True if the locks was applied
        /// False if the locks could not be applied, or if a database error occurs.
        /// In the case of a denied lock the lockedBy array holds the owners of the existing locks
        /// </returns>
        public bool Lock(string objType, string objName, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            return Lock(objType, objName, lockType, null, owner, out lockedBy);
        }

        /// <summary>
        /// Changes the owner of an already existing lock to a new owner.
        /// This function will also filter by the existing owner. 
        /// The lock must have been initially be created by using the 
        /// Lock function to make this function run successfully.
        /// </summary>
        /// <param name="objType">The type of lock to change ownership of.</param>
        /// <param name="objName">The name of the lock to change ownership of.</param>
        /// <param name="lockType">The type of lock to change ownership of. This param is required to make sure that shared locks change ownership properly.</param>
        /// <param name="prevOwner">The owner of the existing lock (this owner will be overwritten by the newOwner)</param>
        /// <param name="newOwner">The new lock owner</param>
        /// <returns>True if the lock ownership was changed, false otherwise</returns>
        public bool ChangeLockOwner(string objType, string objName, LockTypeEnum lockType, string prevOwner, string newOwner)
        {
            string[] lockedBy;
            return Lock(objType, objName, lockType, prevOwner, newOwner, out lockedBy);
        }

        // Bug 98386 - this version will retry the transaction (one time only) if any
        //             existing locks have expired. At that point the table will be cleared
        //             for all expired locks.
        private bool Lock(string objType, string objName, LockTypeEnum lockType, string prevOwner, string newOwner, out string[] lockedBy)
        {
            bool result, transactionRetry;
            result = Lock(objType, objName, lockType, prevOwner, newOwner, out lockedBy, out transactionRetry);
            if (!result)
            {
                if (transactionRetry)
                {
                    // Bug 101898 - when clearing locks we must clear all expired locks
                    //              (bypassing the ownership testing), otherwise we risk
                    //              some other process' expired lock to be uncleared if
                    //              that process crashes.
                    ClearAllOldLocks(false);

                    // retry
                    result = Lock(objType, objName, lockType, prevOwner, newOwner, out lockedBy, out transactionRetry);
                }
            }
            return result;
        }

        // Bug 100388 - added a hasExpiredLocks return value to indicate that old locks has 
        //              been encountered during the transaction, and that we would need to
        //              roll back and clean up before retrying
        private bool Lock(string objType, string objName, LockTypeEnum lockType, string prevOwner, string newOwner,
                          [NotNull] out string[] lockedBy, out bool hasExpiredLocks)
        {
            hasExpiredLocks = false;
            // A null newOwner falls back to DefaultOwner, which itself yields an empty string when
            // unset, so the stored owner is never null.
            string realOwner = newOwner ?? DefaultOwner;
            lockedBy = new string[0];

            if (lockType == LockTypeEnum.None)
                return false;

            if (!TestInit())
                return false;

            bool result = false;
            bool found = false;

            var ownersArray = new System.Collections.Generic.List<string>();

            try
            {
                WhereConditions whereConditions = GetFilterConditions();
                whereConditions.And(new WhereCondition(colObjectType, objType));
                whereConditions.And(new WhereCondition(colObjectName, objName));
                DataRowCollection rows;
                if (GetDataRows(LOCK_COLUMNS, whereConditions, null, out rows))
                {
                    // A false return here means an expired row was seen before anything was
                    // written; the caller clears all old locks and retries once, so returning
                    // before the insert below keeps a stale row from blocking or duplicating the
                    // lock.
                    if (rows.Count > 0 && !LockWithExistingEntryFound(objType, objName, lockType, prevOwner, ref hasExpiredLocks, realOwner, rows, ownersArray, ref found, ref result))
                        return false; // Exception during transaction
                }
            }
            catch (XDbException)
            {
                // NOTE: this should probably never happen because there should
                //       always be at least one row in LOCKS if the table is being locked.
                return false;
            }
            // An updated own row or any conflicting owner ends the call here; a new row is
            // inserted only when neither was found.
            if (found || ownersArray.Count > 0)
            {
                lockedBy = ownersArray.ToArray();
                return result;
            }

            ColumnValue[] values =
                     {
                         new ColumnValue(colInstance, Instance),
                         new ColumnValue(colProduct, (int)ApplicationData.ApplicationID),
                         new ColumnValue(colProcess, ProcessID),
                         new ColumnValue(colCompName, ApplicationData.ComputerName),
                         new ColumnValue(colObjectType, objType),
                         new ColumnValue(colObjectName, objName),
                         new ColumnValue(colLockType, lockType),
                         new ColumnValue(colOwner, realOwner),
                         new ColumnValue(colCount, 1),
                         new ColumnValue(colLastAccess, new XWDateTime(LockDateTime()))
                     };

            // if the entry does not exist we can insert it
            if (!Insert(values))
                return false;

            AddLockEntry(objType, objName, lockType);

            return true;
        }

        private bool LockWithExistingEntryFound(string objType, string objName, LockTypeEnum lockType, string prevOwner, 
            ref bool hasExpiredLocks, string realOwner, DataRowCollection rows, System.Collections.Generic.List<string> ownersArray, ref bool found, ref bool result)
        {
            var timeStamp = new XWDateTime(LockDateTime());
            XWDateTime lockOldTime = timeStamp.Subtract(MaxLockTime);

            foreach (DataRow row in rows)
            {
                var lastAccess = GetColumnAsXDateTime(colLastAccess, row);
                // Any expired row aborts the whole attempt instead of being skipped, so the caller
                // can purge every expired lock table-wide and re-read a consistent set of rows.
                if (lastAccess < lockOldTime)
                {
                    hasExpiredLocks = true;
                    return false; // Exceptional #1 (exception during lock transaction)
                }
            }

            // Only the STE-USE object may be locked exclusively more than once by the same
            // process; for any other object an exclusive request from the owning process falls
            // through to the conflict checks below.
            bool isTableField = (objType == "STE") && (objName == "USE");
            foreach (DataRow row in rows)
            {
                string processID = GetColumnAsString(colProcess, row);
                string compName = GetColumnAsString(colCompName, row);

                // A row counts as ours only when process ID, computer name and product all match;
                // the product check follows a few lines down, and a row from the same process but
                // another product is skipped without being reported as a conflict.
                if (processID == ProcessID && compName == ApplicationData.ComputerName)
                {
                    // bug 98740: For convenience we're allowing the same process to lock
                    //            the STE-USE object exclusively more than once.
                    bool isExclusive = (lockType == LockTypeEnum.Exclusive) && (!isTableField);
                    if (!isExclusive)
                    {
                        int product = GetColumnAsInteger(colProduct, row);
                        if (product != (int)ApplicationData.ApplicationID)
                            continue;

                        found = true; // An entry for the object was found
                        int changeOwner = 1;

                        // When prevOwner matches the stored owner this is an ownership change, not
                        // a new lock, so the count stays the same and no local lock entry is
                        // pushed; any other prevOwner, or null, adds one to the count.
                        if (prevOwner != null)
                        {
                            var prevOwner2 = GetColumnAsString(colOwner, row, false);
                            if (prevOwner == prevOwner2)
                                changeOwner = 0; // No need to change the owner
                        }

                        int count = GetColumnAsInteger(colCount, row);

                        LockTypeEnum currLockType = (LockTypeEnum) GetColumnAsInteger(colLockType, row);

                        LockTypeEnum newLockType = currLockType;

                        // if we already have an exclusive lock for this process - never mind - keep the 
                        //    exclusive lock regardless of how many times we call the Lock function...
                        // Make sure to release - the number of times you Lock - to fully release the lock.
                        if (lockType < currLockType)
                            newLockType = lockType;

                        var values = new ColumnValue[]
                                              {
                                                  new ColumnValue(colLockType, (int)newLockType),
                                                  new ColumnValue(colOwner, realOwner),
                                                  new ColumnValue(colCount, count + changeOwner),
                                                  new ColumnValue(colLastAccess, timeStamp)
                                              };

                        WhereConditions whereConditions = GetFilterConditions();

                        whereConditions.And(new WhereCondition(colID, GetColumnAsInteger(colID, row)));

                        result = Update(values, whereConditions) == 1;

                        // Local entries track the same nesting as the count column, so each
                        // counted lock pushes exactly one entry that Unlock later pops.
                        if (changeOwner > 0)
                            AddLockEntry(objType, objName, newLockType);

                        // Only the first matching own row is updated; later rows are not examined
                        // for conflicts once an own row has been found.
                        break;  // changes are made if lock entry found OR NOT!
                    }
                }

                // clean-up over-age rows or inform that the lock table is already locked by someone else
                var otherLastAccess = GetColumnAsXDateTime(colLastAccess, row);
                // Expired rows were already rejected by the first loop, so on this path this
                // branch deletes nothing and only the conflict checks below take effect.
                if (otherLastAccess < lockOldTime)
                {
                    WhereConditions whereConditions = GetFilterConditions();
                    whereConditions.And(new WhereCondition(colID, GetColumnAsInteger(colID, row)));

                    Delete(whereConditions);
                }
                else
                {
                    int compField = GetColumnAsInteger(colLockType, row);
                    string owner = GetColumnAsString(colOwner, row);
                    // Conflict matrix: Exclusive conflicts with any held lock, Internal with
                    // Internal or Exclusive, and Shared only with Exclusive. Any owner added here
                    // makes the caller report failure with these names.
                    switch (lockType)
                    {
                        case LockTypeEnum.Exclusive:
                            if (compField == (int)LockTypeEnum.Shared || compField == (int)LockTypeEnum.Modify || compField == (int)LockTypeEnum.Exclusive)
                                ownersArray.Add(owner);
                            break;

                        case LockTypeEnum.Modify:
                            if (compField == (int)LockTypeEnum.Modify || compField == (int)LockTypeEnum.Exclusive)
                                ownersArray.Add(owner);
                            break;

                        case LockTypeEnum.Shared:
                            if (compField == (int)LockTypeEnum.Exclusive)
                                ownersArray.Add(owner);
                            break;
                    }
                }
            }
            return true; // Normal return
        }

        #endregion

        #region IsLocked
        /// <summary>
        /// Returns true if a lock exists on an object - that is not owned by the current process.
        /// Locks owned by the current process are never considered as locked to prevent deadlocks within the same process.
        /// </summary>
        /// <param name="objType">The type of object to check</param>
        /// <param name="objName">The name of the object to check</param>
        public bool IsLocked(string objType, string objName)
        {
            return IsLocked(objType, objName, LockTypeEnum.Shared);
        }

        /// <summary>
        /// Checks for a lock on an object - that is not owned by the current process
        /// Locks owned by the current process are never considered as locked to prevent deadlocks within the same process.
        /// </summary>
        /// <param name="objType">The type of object to check</param>
        /// <param name="objName">The name of the objec to check</param>
        /// <param name="minLockType">The lowest lock type to check for</param>
        public bool IsLocked(string objType, string objName, LockTypeEnum minLockType)
        {
            bool found, result;
            result = IsLocked(objType, objName, minLockType, out found);
            if (!result)
            {
                // found means an expired row was seen and nothing was evaluated; after a
                // table-wide purge the check runs once more.
                if (found)
                {
                    // When clearing locks we must clear all expired locks
                    // (bypassing the ownership testing), otherwise we risk
                    // some other process' expired lock to be uncleared if
                    // that process crashes.
                    ClearAllOldLocks(false);

                    // retry
                    result = IsLocked(objType, objName, minLockType, out found);
                }
            }
            return result;
        }

        private bool IsLocked(string objType, string objName, LockTypeEnum minLockType, out bool found)
        {
            found = false;
            if (minLockType == LockTypeEnum.None)
                return false;

            if (!TestInit())
                return false;

            try
            {
                // Bug 101166 - added columns timestamp, processID & compName to loop through the rows - to check for
                //              crash & over-age locks

                int[] columns = { colLockType, colProduct, colProcess, colCompName, colLastAccess };
                WhereConditions whereConditions = GetFilterConditions();
                whereConditions.And(new WhereCondition(colObjectType, objType));
                whereConditions.And(new WhereCondition(colObjectName, objName));
                DataRowCollection rows;
                if (GetDataRows(columns, whereConditions, null, out rows))
                {
                    var timeStamp = new XWDateTime(LockDateTime());
                    XWDateTime timedOut = timeStamp.Subtract(MaxLockTime);

                    foreach (DataRow row in rows)
                    {
                        var lastAccess = GetColumnAsXDateTime(colLastAccess, row);
                        if (lastAccess < timedOut)
                        {
                            found = true;
                            return false; // the row may not be in Sync. Try to clear locks on the next call.
                        }
                    }

                    foreach (DataRow row in rows)
                    {
                        bool considerLock = false;
                        string processID = GetColumnAsString(colProcess, row);
                        string compName = GetColumnAsString(colCompName, row);

                        // Rows from this process count only for this product, so a lock this product
                        // holds (an open project) is seen; another product's rows in the same
                        // process are ignored, as Lock skips them.
                        if (processID == ProcessID && compName == ApplicationData.ComputerName)
                        {
                            int product = GetColumnAsInteger(colProduct, row);
                            if (product == (int)ApplicationData.ApplicationID)
                                considerLock = true;
                        }
                        else
                        {
                            considerLock = true;
                        }

                        if (considerLock)
                        {
                            int compField = GetColumnAsInteger(colLockType, row);

                            // Each case reports a lock held at least as strong as minLockType.
                            // Example: Internal matches held Internal or Exclusive, but not
                            // Shared.
                            switch (minLockType)
                            {
                                case LockTypeEnum.None:
                                    if (compField == (int)LockTypeEnum.Exclusive || compField == (int)LockTypeEnum.Modify
                                            || compField == (int)LockTypeEnum.Shared || compField == (int)LockTypeEnum.None)
                                        return true;
                                    break;

                                case LockTypeEnum.Shared:
                                    if (compField == (int)LockTypeEnum.Exclusive || compField == (int)LockTypeEnum.Modify
                                            || compField == (int)LockTypeEnum.Shared)
                                        return true;
                                    break;

                                case LockTypeEnum.Modify:
                                    if (compField == (int)LockTypeEnum.Exclusive || compField == (int)LockTypeEnum.Modify)
                                        return true;
                                    break;

                                case LockTypeEnum.Exclusive:
                                    if (compField == (int)LockTypeEnum.Exclusive)
                                        return true;
                                    break;

                                default:
                                    return false;
                            }
                        }
                    }
                }
            }
            catch (XDbException)
            {
            }

            return false;
        }
        #endregion

        #region Unlock
        /// <summary>
        /// Removes a lock on a object.  Only lock owned by the current process can be removed.
        /// If the object has been locked multiple times by the current process one unlock
        /// will be required for each lock.
        /// </summary>
        /// <param name="objType">The type of object to unlock</param>
        /// <param name="objName">The name of the object to unlock</param>
        public bool Unlock(string objType, string objName)
        {
            if (!TestInit())
                return false;

            bool result = false;

            int[] columns = { colID, colCount };

            WhereConditions whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colObjectType, objType));
            whereConditions.And(new WhereCondition(colObjectName, objName));
            // Only rows written by this product, process and computer are touched, so Unlock
            // cannot release another process's lock.
            whereConditions.And(new WhereCondition(colProduct, (int)ApplicationData.ApplicationID));
            whereConditions.And(new WhereCondition(colProcess, ProcessID));
            whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));

            try
            {
                DataRowCollection rows;
                if (GetDataRows(columns, whereConditions, null, out rows))
                {
                    foreach (DataRow row in rows)
                    {
                        WhereConditions whereConditions2 = GetFilterConditions();
                        whereConditions2.And(new WhereConditions(
                            new WhereCondition(colID, GetColumnAsInteger(colID, row))));

                        int count = GetColumnAsInteger(colCount, row);

                        // Pops the local entry before the row changes so the type restored to the
                        // row is the one held before this nesting level was added.
                        LockTypeEnum lockType = RemoveLockEntry(objType, objName);

                        // The count tracks nested Lock calls; the row is deleted at the last
                        // release and otherwise decremented. Example: a count of 3 becomes 2 and
                        // the row stays.
                        if (count == 1)
                        {
                            result = Delete(whereConditions2) == 1;
                        }
                        else
                        {
                            var values = new ColumnValue[]
                                         {
                                             new ColumnValue(colLockType, lockType),
                                             new ColumnValue(colCount, count - 1)
                                         };

                            result = Update(values, whereConditions2) == 1;
                        }
                    }
                }
            }
            catch (XDbException)
            {
            }

            return result;
        }
        #endregion

        #region ClearLocks
        /// <summary>
        /// Clears all locks beloning to owner or process.
        /// </summary>
        /// <param name="owner">The owner for which to clear locks, or null</param>
        /// <param name="process">The process for which to clear locks, or null</param>
        public bool ClearLocks(string owner, string process)
        {
            // Always limited to this computer and product; null owner and null process add no
            // further filter, which clears every lock of this product on this computer.
            WhereConditions whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));
            whereConditions.And(new WhereCondition(colProduct, (int)ApplicationData.ApplicationID));

            if (owner != null)
                whereConditions.And(new WhereCondition(colOwner, owner));

            if (process != null)
                whereConditions.And(new WhereCondition(colProcess, process));

            Delete(whereConditions);

            return true;
        }

        public virtual bool ClearMyLocks()
        {
            return ClearMyLocks(false, false);
        }

        private static List<string> ExeNames
        {
            get
            {
                // Task 445268: To handle integration tests and cloud dev, don't look for processes or exeNames in cloud
                //   for dev, calling "Directory.GetFiles" on a network drive is really slow for some unkonwn reason...
                if (BuildType.Online == BuildOnlineEnum.NotOnline && _exeNames.Count == 0)
                {
                    try
                    {
                        foreach (var name in Directory.GetFiles(Paths.SoftwareCorePath, "*.exe"))
                            _exeNames.Add(Path.GetFileNameWithoutExtension(name));
                    }
                    catch
                    {
                        // ignore
                    }
                }

                return _exeNames;
            }
        }
        
        private static List<string> _exeNames = new List<string>(); 

        private bool ClearMyLocks(bool keepCurrentProcessLocks, bool verify)
        {
            WhereConditions whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));
            whereConditions.And(new WhereCondition(colProduct, (int)ApplicationData.ApplicationID));

            // 98740: Exclude processIDs for known Core executables...
            var ids = new System.Collections.Generic.List<string>();
            // Locks of running processes started from known executables are kept, so only locks of
            // processes that are no longer running are deleted.
            foreach (var name in ExeNames)
            {
                try
                {
                    foreach (var process in Process.GetProcessesByName(name)) 
                        ids.Add(process.Id.ToString());
                }
                catch
                {
                    // ignore
                }
            }

            string curr = ProcessID;
            // Depending on the flag the current process is added to, or removed from, the
            // exclusion list, which keeps or clears its own locks.
            if (keepCurrentProcessLocks)
            {
                if (!ids.Contains(curr))
                    ids.Add(curr);
            }
            else
            {
                if (ids.Contains(curr))
                    ids.Remove(curr);
            }

            // With an empty list no process filter is added, so every lock for this computer and
            // product is deleted.
            if (ids.Count > 0)
                whereConditions.And(new WhereCondition(colProcess, WhereCondition.CompareTypeEnum.NotInList, ids.ToArray()));

            try
            {
                Delete(whereConditions);

                // ----------------------------------------------------------------
                // Verification of cleared locks:
                // ----------------------------------------------------------------
                if (verify)
                {
                    // Detect if there are temporary locks that cannot be removed.
                    // If there are it is possible that they have been locked through a stored procedure!
                    if (Count(whereConditions, colID) != 0)
                        return false;
                }

                // Detect if there are locks that cannot be removed because they belong to
                // another computername... this will only happen if they have not expired.
                return ClearAllOldLocks(verify);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes expired rows from every computer and product; the condition does not go through
        /// GetFilterConditions, so it is not narrowed the way the other queries are.
        /// </summary>
        public bool ClearAllOldLocks(bool verify)
        {
            // Delete old locks...
            var timestamp = new XWDateTime(LockDateTime());
            XWDateTime secondsOld = timestamp.Subtract(MaxLockTime);

            var whereConditions = new WhereConditions();
            whereConditions.And(new WhereCondition(colLastAccess, WhereCondition.CompareTypeEnum.LessThan, secondsOld));
            Delete(whereConditions);

            if (verify)
            {
                // Any old locks are removed. If there are any left - then the table could not be locked..?
                if (Count(whereConditions, colID) != 0)
                    return false;
            }

            return true;
        }
        #endregion

        #region GetOwners
        /// <summary>
        /// Looks for locks applied by other processes or other users, and returns ownership.
        /// By default this function looks for exclusive locks.
        /// </summary>
        /// <param name="objType">The type of object to check</param>
        /// <param name="objName">The name of the object to check</param>
        /// <returns>The owners of exlusive locks held by other processes or computers.</returns>
        public string[] GetOwners(string objType, string objName)
        {
            return GetOwners(objType, objName, LockTypeEnum.Shared);
        }

        /// <summary>
        /// Looks for locks applied by other processes or other users, and returns ownership.
        /// </summary>
        /// <param name="objType">The type of object to check</param>
        /// <param name="objName">The name of the object to check</param>
        /// <param name="lockType">The type of lock that would be requested; owners of conflicting locks are returned.</param>
        /// <returns>The owners of conflicting locks held by other processes or computers.</returns>
        public string[] GetOwners(string objType, string objName, LockTypeEnum lockType)
        {
            if (!TestInit())
                return null;

            var stringList = new System.Collections.Generic.List<string>();

            int[] columns = { colOwner, colProduct, colProcess, colCompName };

            WhereConditions whereConditions = GetFilterConditions();

            whereConditions.And(new WhereCondition(colObjectType, objType));
            whereConditions.And(new WhereCondition(colObjectName, objName));

            // The lock type filter keeps only locks that would conflict with a request of
            // lockType; Exclusive adds no filter because every held lock conflicts with it.
            switch (lockType)
            {
                case LockTypeEnum.Modify:
                    int[] intArray = new int[] { (int)LockTypeEnum.Modify, (int)LockTypeEnum.Exclusive };
                    whereConditions.And(new WhereCondition(colLockType, WhereCondition.CompareTypeEnum.InList, intArray));
                    break;

                case LockTypeEnum.Shared:
                    whereConditions.And(new WhereCondition(colLockType, (int)LockTypeEnum.Exclusive));
                    break;

                case LockTypeEnum.Exclusive:
                    break;
            }

            try
            {
                DataRowCollection rows;
                if (GetDataRows(columns, whereConditions, null, out rows))
                {
                    foreach (DataRow row in rows)
                    {
                        int product = GetColumnAsInteger(colProduct, row);
                        string processID = GetColumnAsString(colProcess, row);
                        string compName = GetColumnAsString(colCompName, row);

                        // A row is reported unless process, computer and product all match the
                        // current ones.
                        if (processID != ProcessID || compName != ApplicationData.ComputerName || product != (int)ApplicationData.ApplicationID)
                            stringList.Add(GetColumnAsString(colOwner, row));
                    }
                }
            }
            catch (XDbException)
            {
            }

            return stringList.ToArray();
        }
        #endregion

        #region UpdateActiveLocks
        /// <summary>
        /// Updates the timestamps of existing locks belonging to the current process.
        /// </summary>
        public void UpdateActiveLocks()
        {
            // Only this process's rows are refreshed; a long-held lock must be refreshed within
            // MaxLockTime or other callers will treat it as expired and delete it.
            if (!TestInit())
                return;

            var timestamp = new XWDateTime(LockDateTime());
            var values = new ColumnValue[] { new ColumnValue(colLastAccess, timestamp) };

            WhereConditions whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colProduct, (int)ApplicationData.ApplicationID));
            whereConditions.And(new WhereCondition(colProcess, ProcessID));
            whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));

            Update(values, whereConditions);
        }
        #endregion
        
        #region RecoverFromCrash
        /// <summary>
        /// Clears orphaned locks.
        /// These locks can exist if a process takes a lock
        /// and then crashes or disconnects before unlocking...
        /// Locks for the current computername are removed, but not
        /// locks for other computername
        /// </summary>
        public bool RecoverFromCrash()
        {
            bool result = false;

            int[] columns = { colProcess };

            WhereConditions whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));

            try
            {
                var pids = new System.Collections.Generic.List<string>();

                DataRowCollection rows;
                // Every row for this computer is checked, whatever its product; any process ID
                // that no longer resolves to a running process, or whose lookup throws
                // ArgumentException, is collected for deletion.
                if (GetDataRows(columns, whereConditions, null, out rows))
                {
                    foreach (DataRow row in rows)
                    {
                        var processid = GetColumnAsString(colProcess, row);
                        string process;
                        try
                        {
                            process = GlobalLockTableProcessID.Current.GetProcessByID(processid);
                        }
                        catch (ArgumentException)
                        {
                            process = null;
                        }
                        if (process == null)
                            pids.Add(processid);
                    }
                }

                if (pids.Count > 0)
                {
                    whereConditions = GetFilterConditions();
                    whereConditions.And(new WhereCondition(colCompName, ApplicationData.ComputerName));
                    whereConditions.And(new WhereCondition(colProcess, WhereCondition.CompareTypeEnum.InList, pids.ToArray()));

                    Delete(whereConditions);
                }

                result = true;
            }
            catch (XDbException)
            {
                result = false;
            }

            return result;
        }

        #endregion

        #region Async
        /// <summary>
        /// Runs synchronously on the calling thread and invokes the callback before returning; the
        /// callback is optional.
        /// </summary>
        public void LockAsync(string objType, string objName, LockTypeEnum lockType, string owner, Action<bool,string[]> onComplete)
        {
            string[] lockedBy;
            var result = Lock(objType, objName, lockType, owner, out lockedBy);
            if (onComplete != null)
                onComplete(result, lockedBy);
        }

        public void UnlockAsync(string objType, string objName, Action<bool> onComplete)
        {
            var result = Unlock(objType, objName);
            if (onComplete != null)
                onComplete(result);
        }
        #endregion
    }
}
