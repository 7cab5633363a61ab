/*
 * Stores soft-deleted estimates (a recycle bin) in the recycled_estimates table, keyed by
 * instance, project ID and a deletion timestamp saved as a fixed-length string. A static layout
 * fixes the column order that the integer column constants index into. Record helpers turn records
 * into column values and rows back into selection items or full records. Selection items leave out
 * the document blob; full records add it. Reservation methods stamp a reservation ID on matching
 * rows, and DeleteReserved later removes every row carrying that ID. UpdateLayout creates or
 * migrates the table, and on online builds runs a multi-threaded import of the recycle-bin folder
 * tree.
 */
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixrerio.Db.Tables
{
    /// <summary>Table for the recycled estimates (recycle bin) data.</summary>
    [Serializable] public partial class RecycledEstimates : Xm8ProfileTable, IRecycledEstimates
    {
    #region Constants and fields

        /// <summary>
        /// Each column constant is a position in the array built by CreateTableLayout (0 through
        /// 15), so the array order and these values must change together.
        /// </summary>
        private const int colInstance = 0;
        private const int colProjectID = 1;
        private const int colTimestamp = 2;
        private const int colDeleted = 3;
        private const int colDeletedBy = 4;
        /// <summary>
        /// Internal rather than private, so code outside this class can address the profile column
        /// by position.
        /// </summary>
        internal const int colProfileCode = 5;
        private const int colProjectName = 6;
        private const int colInsuredName = 7;
        private const int colClaimNumber = 8;
        private const int colProjectStatus = 9;
        private const int colTotalLineItems = 10;
        private const int colGrandTotal = 11;
        private const int colOwner = 12;
        private const int colLastModified = 13;
        private const int colDoc = 14;
        private const int colReservationID = 15;

        /// <summary>
        /// Width of the date_deleted string column; version 38 of UpdateLayout resizes that column
        /// to this length.
        /// </summary>
        internal const int dbLengthTimestamp = 28;
        /// <summary>
        /// Width of the reservation_id column, which holds the string form of a ReservationID.
        /// </summary>
        internal const int dbLengthReserveID = 37;

        /// <summary>
        /// Built once and then shared by every instance of the table; GetLayout fills it on first
        /// use.
        /// </summary>
        private static TableLayout _layout;
        #endregion

    #region Internal methods

        /// <summary>Returns the table layout for RECYCLED_ESTIMATES table. </summary>
        [NotNull] internal static TableLayout GetLayout()
        {
            // Builds the layout on the first call and returns the cached object on every call
            // after that.
            return _layout ?? (_layout = CreateTableLayout());
        }

        /// <summary>Creates the table layout for RECYCLED_ESTIMATES table. </summary>
        [NotNull] private static TableLayout CreateTableLayout()
        {
            // Column positions here must match the col* constants: for example, colDoc is 14, so
            // the XactDoc "doc" column must stay the fifteenth entry.
            var columns = new Column[]
            {
                // Don't change order of these initial columns
                // !!! There is usage of them as constant values

                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0,
                           false, true),
                new Column("project_id", Column.DataTypeEnum.String, false, 40, 0,
                           false, true),
                new Column("date_deleted", Column.DataTypeEnum.String, false, dbLengthTimestamp, 0,
                           false, false,
                           stringCase: StringCaseEnum.Fixed),
                new Column("deleted", Column.DataTypeEnum.Boolean, true, -1, 0,
                           false, true),
                new Column("deleted_by", Column.DataTypeEnum.String, true, 256, 0,
                           stringCase: StringCaseEnum.Unknown),

                new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0,
                           fixedWidth: CoreTables.dbFixedProfileLength,
                           stringCase: StringCaseEnum.Unknown),
                new Column("project_name", Column.DataTypeEnum.String, false, 20, 0,
                           stringCase: StringCaseEnum.Unknown),
                new Column("insured_name", Column.DataTypeEnum.String, true, 160, 0, 
                           false, true),
                new Column("claim_number", Column.DataTypeEnum.String, true, 40, 0,
                           false, true),
                new Column("project_status", Column.DataTypeEnum.Integer, true, -1, 0,
                           false, true),

                new Column("total_line_items", Column.DataTypeEnum.Integer, true, -1, 0,
                           false, true),
                new Column("grand_total", Column.DataTypeEnum.Double, true, -1, 0,
                           false, true),
                new Column("owner", Column.DataTypeEnum.String, true, 256, 0,
                           stringCase: StringCaseEnum.Unknown),
                new Column("last_modified", Column.DataTypeEnum.DateTime, true, 0, 0,
                           false, true),

                Column.XactDocColumn("doc", true, 16777216),

                new Column("reservation_id", Column.DataTypeEnum.String, true, dbLengthReserveID, 0,
                           false, true,
                           stringCase: StringCaseEnum.Fixed),
            };

            // Every index begins with the instance column, so lookups made within one instance can
            // use these indexes; i0 covers the full key of instance, project_id and date_deleted
            // that GetWhereConditions(key) filters on.
            var indexes = new Index[]
            {
                new Index("i0", new Column[] {columns[colInstance], columns[1], columns[2]}, true, true),
                new Index("i1", new Column[] {columns[colInstance], columns[2]}, false, false),
                new Index("i2", new Column[] {columns[colInstance], columns[3], columns[2]}, false, false),
                new Index("i3", new Column[] {columns[colInstance], columns[2], columns[colReservationID]}, false, false),
                new Index("i4", new Column[] { columns[colInstance], columns[colReservationID]}, false, false),
            };

            // The physical table name is recycled_estimates; UpdateLayout's descriptions refer to
            // it in upper case.
            return new TableLayout("recycled_estimates", columns, indexes);
        }
        #endregion

    #region Public constructors

        /// <summary>Constructor</summary>
        /// <param name="database">The database to use.</param>
        /// <param name="tableOwner">The name of the table owner.</param>
        /// <param name="xm8Tables">The container Ixrerio tables definition.</param>
        public RecycledEstimates(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
            // Blob storage is set up for every product other than Pricelist, and for Pricelist
            // only when the driver is Ef; otherwise the path and BlobFiles are left unset.
            if (BuildType.Product != BuildProductEnum.Pricelist || _driver == DriverEnum.Ef)
            {
                // Path priority: UncBase if it is set, otherwise BlobStorageBase\Ixrerio\Data, and
                // when neither is set the default Paths.DataXM8DataPath.
                if (!String.IsNullOrEmpty(database.UncBase))
                    _blobStoragePath = database.UncBase;
                else
                    _blobStoragePath = String.IsNullOrEmpty(database.BlobStorageBase) ? Paths.DataXM8DataPath : Path.Combine(Path.Combine(database.BlobStorageBase, "Ixrerio"), "Data");
                // Shares the core tables' BlobFiles object, cast to IBlobFilesBase.
                BlobFiles = (IBlobFilesBase)xm8Tables.Core.BlobFiles;
            }
        }

        /// <summary>Copy constructor</summary>
        /// <param name="table">The table being copied.</param>
        public RecycledEstimates(RecycledEstimates table) : base(table) { }
        
        /// <summary>Constructs a new instance of this table.</summary>
        public override ITable ConstructCopy()
        {
            // Uses the copy constructor, which passes everything to the base copy constructor.
            return new RecycledEstimates(this);
        }
        #endregion
        
    #region Public members

        /// <summary>Parameters for user on conversion thread.</summary>
        private class ConvertRecycledEstimateParams
        {
            /// <summary>
            /// Instance number parsed from the folder name, handed to the worker thread.
            /// </summary>
            internal int                Instance;
            /// <summary>
            /// Full path of one estimate folder to convert.
            /// </summary>
            internal string             Path;
            /// <summary>
            /// Set by the worker in every outcome; WaitForOne waits on it before reading Result and
            /// Reasons.
            /// </summary>
            internal ManualResetEvent   ResetEvent;
            /// <summary>
            /// Written by the worker before ResetEvent is set, and read only after the wait
            /// returns.
            /// </summary>
            internal List<string>       Reasons;
            /// <summary>
            /// Stays false unless SetResult is reached.
            /// </summary>
            internal bool               Result;

            /// <summary>Sets the result and the error reasons.</summary>
            internal void SetResult(bool result, List<string> reasons)
            {
                // True only when the worker collected no error reasons.
                Result = result;
                // A null list becomes an empty one, so callers can always AddRange the reasons.
                Reasons = reasons ?? new List<string>();
            }
        }

        /// <summary>Get the index of the instance column in this table.</summary>
        /// <remarks>Usefull for table copy.</remarks>
        public override int InstanceColumn => colInstance;

        /// <summary>Get the index of the profile column in this table.</summary>
        /// <remarks>Usefull for profile copy.</remarks>
        public override int ProfileColumn => colProfileCode;

        /// <summary>Gets where conditions based on the given key.</summary>
        private static WhereConditions GetWhereConditions(RecycledEstimateKey key)
        {
            // The key always gives a project ID and timestamp, so it filters on all three key
            // columns.
            return GetWhereConditions(key.Instance, key.ProjectID, key.Timestamp);
        }

        /// <summary>Gets where conditions based on the given params.</summary>
        private static WhereConditions GetWhereConditions(int instance, string projectID, DateTime? timestamp,
                                                          bool? deleted = null)
        {
            // Instance is always a filter; the other conditions are ANDed on only when they have a
            // value, so null projectID, timestamp or deleted widen the match.
            var where = new WhereConditions(new WhereCondition(colInstance, instance));
            if (projectID != null)
                where.And(new WhereCondition(colProjectID, projectID));
            // The timestamp goes through the same DateTimeToDB string conversion used when
            // writing, so the string equality lines up with stored values.
            if (timestamp.HasValue)
                where.And(new WhereCondition(colTimestamp, RecycledEstimateKey.DateTimeToDB(timestamp.Value)));
            if (deleted.HasValue)
                where.And(new WhereCondition(colDeleted, deleted.Value));
            // With only an instance given, this matches every row in that instance.
            return where;
        }

        /// <summary>Gets where conditions for ReserveRecords.</summary>
        private WhereConditions GetReservationWhereConditions(int? instance, InstanceType? instanceType,
                                                              bool? isDeletedEstimate, DateTime? before)
        {
            // A.) (res_id == '' OR res_id <= now)
            // B.) If instance defined:
            //      AND instance == <instance>
            // C.) If type defined then join to the IDATA table and filter by these rows: id == INTABLE_RECYCLE_TYPE, data == '', intval == <type>
            // D.) If isDeletedEstimate, then deleted == <isDeletedEstimate>
            // E.) If before then date_deleted <= <before>
            var where = new WhereConditions(
                new WhereCondition(colReservationID, WhereCondition.CompareTypeEnum.Equal));
            where.Or(
                new WhereCondition(colReservationID, WhereCondition.CompareTypeEnum.LessThanOrEqual,
                                   ReservationID.Now().ToString()));
            // Optional filters are gathered in their own group so that they are ANDed onto the
            // reservation test as a whole and do not join its OR.
            var condition = new WhereConditions();
            if (instance != null)
                condition.And(new WhereCondition(colInstance, instance.Value));
            if (isDeletedEstimate != null)
                condition.And(new WhereCondition(colDeleted, isDeletedEstimate.Value));
            if (before != null)
                condition.And(new WhereCondition(colTimestamp, WhereCondition.CompareTypeEnum.LessThanOrEqual, // <=
                                                 RecycledEstimateKey.DateTimeToDB(before.Value)));
            // The instance must appear in column 0 of instance-data rows whose columns 1, 2 and 3
            // hold the recycle-type id, an empty string and the type number.
            if (instanceType != null) // Join to the instance data table
            {
                var idataTable = Xm8Tables.CoreTables.InstanceDataTable;
                var joinSub = new WhereConditions(new WhereCondition(1,
                                                                     InstanceDataTypes.EnumToString(InstanceDataType
                                                                                                       .
                                                                                                       INTABLE_RECYCLE_TYPE)));
                joinSub.And(new WhereCondition(2, string.Empty));
                // The instance type is compared as the decimal string of its enum value; for
                // example, a type with value 2 is matched as "2".
                joinSub.And(new WhereCondition(3, ((int) instanceType.Value).ToString()));
                condition.And(new WhereCondition(colInstance,
                                                 WhereCondition.CompareTypeEnum.InSubquery, idataTable,
                                                 0, joinSub));
            }
            // An empty group is skipped, so with no filters every unreserved or
            // expired-reservation row matches.
            if (!condition.IsEmpty())
                where.And(condition);
            return where;
        }

        /// <summary>Gets columns for selection items.</summary>
        protected override int[] GetSelectionItemColumns()
        {
            // Leaves out doc and reservation_id, so lists avoid loading the document blob.
            return new int[]
            {
                colInstance, colProjectID, colTimestamp, colDeleted, colDeletedBy, colProfileCode, colProjectName,
                colInsuredName, colClaimNumber, colProjectStatus, colTotalLineItems, colGrandTotal, colOwner,
                colLastModified
            };
        }

        /// <summary>Gets columns for records.</summary>
        private int[] GetRecordColumns()
        {
            // Full records are the selection columns plus the doc blob; reservation_id is still
            // not read.
            var list = new List<int>(GetSelectionItemColumns()) {colDoc};
            return list.ToArray();
        }

        /// <summary>Get the given record as an array of column values (used to add and update records).</summary>
        private static ColumnValue[] GetColumnValuesFromRecord(RecycledEstimateRecord rec)
        {
            // reservation_id is not written here, so Add and Update leave it alone; in this table
            // it is set by ReserveRecords and copied by CopyProfile.
            return new ColumnValue[]
            {
                new ColumnValue(colInstance, rec.Instance),
                new ColumnValue(colProjectID, rec.ProjectID),
                new ColumnValue(colTimestamp, RecycledEstimateKey.DateTimeToDB(rec.Timestamp)),
                new ColumnValue(colDeleted, rec.Deleted),
                new ColumnValue(colDeletedBy, rec.DeletedBy),
                new ColumnValue(colProfileCode, rec.ProfileCode),
                new ColumnValue(colProjectName, rec.ProjectName),
                new ColumnValue(colInsuredName, rec.InsuredName),
                new ColumnValue(colClaimNumber, rec.ClaimNumber),
                new ColumnValue(colProjectStatus, (int) rec.ProjectStatus),
                new ColumnValue(colTotalLineItems, rec.TotalLineItems),
                new ColumnValue(colGrandTotal, rec.GrandTotal),
                new ColumnValue(colOwner, rec.Owner),
                new ColumnValue(colLastModified, XWDateTime.ToDb(rec.DateModified)),
                new ColumnValue(colDoc, rec.Bytes)
            };
        }

        /// <summary>Apply the values from the given row (and its associated key) into the given record.</summary>
        private void FillItemFromRow(RecycledEstimateSelectionItem item, DataRow row)
        {
            item.Instance = GetColumnAsInteger(colInstance, row);
            item.ProjectID = GetColumnAsString(colProjectID, row);
            // Parses the fixed-format string written by GetColumnValuesFromRecord back into a
            // timestamp.
            item.Timestamp = RecycledEstimateKey.DateTimeFromDB(GetColumnAsString(colTimestamp, row));
            item.Deleted = GetColumnAsBoolean(colDeleted, row);
            item.DeletedBy = GetColumnAsString(colDeletedBy, row);
            item.ProfileCode = GetColumnAsString(colProfileCode, row);
            item.ProjectName = GetColumnAsString(colProjectName, row);
            item.InsuredName = GetColumnAsString(colInsuredName, row);
            item.ClaimNumber = GetColumnAsString(colClaimNumber, row);
            // An integer with no matching member still casts without error and gives an unnamed
            // ProjectStatus value.
            item.ProjectStatus = (ProjectStatus) GetColumnAsInteger(colProjectStatus, row);
            item.TotalLineItems = GetColumnAsInteger(colTotalLineItems, row);
            item.GrandTotal = GetColumnAsDouble(colGrandTotal, row);
            item.Owner = GetColumnAsString(colOwner, row);
            item.DateModified = GetColumnAsXDateTime(colLastModified, row);
        }

        /// <summary>Apply the values from the given row (and its associated key) into the given record.</summary>
        private void FillRecFromRow(RecycledEstimateRecord rec, DataRow row)
        {
            // Fills every selection-item field first; only the blob is extra.
            FillItemFromRow(rec, row);
            rec.Bytes = GetColumnAsBlob(colDoc, row);
        }

        /// <summary>
        /// Changes a user code found in the given column of the table from old to new.
        /// </summary>
        /// <param name="column">The index of the column to change.</param>
        /// <param name="oldUserCode">The old user code.</param>
        /// <param name="newUserCode">The new user code.</param>
        /// <returns>True if the change was or is able to be made, else false.</returns>
        private bool ChangeUserCode(int column, string oldUserCode, string newUserCode)
        {
            // Rewrites one user-code column, limited to this table's current Instance and to rows
            // whose value equals oldUserCode.
            var colVals = new ColumnValue[] { new ColumnValue(column, newUserCode) };
            var where   = new WhereConditions(new WhereCondition(colInstance, Instance));
            where.And(new WhereCondition(column, oldUserCode));
            // A non-negative update count is success, so matching zero rows still returns true.
            return Update(colVals, where) >= 0;
        }

        /// <summary>Determines whether the exact record (following the given key) exists in the database.</summary>
        internal bool Exists(RecycledEstimateKey key)
        {
            // True when at least one row matches all three key columns.
            return Count(GetWhereConditions(key), 1) > 0;
        }

        /// <summary>Adds the exact given record.</summary>
        public bool Add(RecycledEstimateRecord rec)
        {
            // Inserts every column except reservation_id, which stays unset on a new row.
            return Insert(GetColumnValuesFromRecord(rec));
        }

        /// <summary>Updates the record following the given key with the attributes of the given record.</summary>
        public bool Update(RecycledEstimateKey key, RecycledEstimateRecord rec)
        {
            // Overwrites all record columns, key columns included, on rows matching the key; a
            // count of zero still returns true.
            return Update(GetColumnValuesFromRecord(rec), GetWhereConditions(key)) >= 0;
        }

        /// <summary>Updates the deleted flag of the record following the given key with the given value.</summary>
        public bool UpdateDeleted(RecycledEstimateKey key, bool deleted)
        {
            // Changes only the deleted flag and leaves the rest of the row as it is.
            var colVals = new ColumnValue[] { new ColumnValue(colDeleted, deleted) };
            return Update(colVals, GetWhereConditions(key)) >= 0;
        }

        /// <summary>Deletes the record associated with the given key.</summary>
        public bool Delete(RecycledEstimateKey key)
        {
            // Removes rows matching the exact key; finding none still counts as success.
            return Delete(GetWhereConditions(key)) >= 0;
        }

        /// <summary>Reserves all records matching the given where condition (or all records).</summary>
        public bool ReserveRecords(int? instance, InstanceType? instanceType, DateTime? before,
                                   bool? isDeletedEstimate, ReservationID reservationID, int? maxToReserve,
                                   out int numReserved)
        {
            // A missing or empty reservation ID reserves nothing and reports failure with a count
            // of zero.
            if (reservationID == null || reservationID.IsEmpty())
            {
                numReserved = 0;
                return false;
            }
            var values = new ColumnValue[] {new ColumnValue(colReservationID, reservationID.ToString())};
            var where = GetReservationWhereConditions(instance, instanceType, isDeletedEstimate, before);
            // A null, zero or negative limit becomes null (no row limit); for example, 5 stays 5
            // and 0 becomes null.
            int? maxRows = maxToReserve > 0 ? maxToReserve : null;
            // The update count is passed back as numReserved, and the method returns true whatever
            // that count is.
            numReserved = Update(values, where, false, maxRows);
            return true;
        }

        /// <summary>Deletes all records with the given reservation ID.</summary>
        public bool DeleteReserved(ReservationID reservationID)
        {
            // Without a usable ID, nothing is deleted.
            if (reservationID == null || reservationID.IsEmpty())
                return false;
            // Matches on reservation ID alone, with no instance filter, so every reserved row in
            // every instance is removed.
            var where = new WhereConditions(new WhereCondition(colReservationID, reservationID.ToString()));
            return Delete(where) >= 0;
        }

        /// <summary>Gets all selection items beginning with the given projectID.</summary>
        public List<RecycledEstimateSelectionItem> GetSelectionItems(string projectID, bool? deleted)
        {
            DataRowCollection rows;
            // Limited to this table's Instance; a null projectID or deleted leaves that column
            // unfiltered.
            if (!GetDataRows(GetSelectionItemColumns(),
                             GetWhereConditions(Instance, projectID, null, deleted), null, out rows))
                return null;
            var list = new List<RecycledEstimateSelectionItem>();
            foreach (DataRow row in rows)
            {
                var item = new RecycledEstimateSelectionItem();
                FillItemFromRow(item, row);
                list.Add(item);
            }
            return list;
        }

        /// <summary>Gets from the database the record associated with the given key.</summary>
        public bool Get(RecycledEstimateKey key, out RecycledEstimateRecord rec)
        {
            DataRowCollection rows;
            // The lookup must find exactly one row; none, more than one, or a failed query all
            // give false and a null record.
            if (!GetDataRows(GetRecordColumns(), GetWhereConditions(key), null, out rows) ||
                (rows == null) || rows.Count != 1)
            {
                rec = null;
                return false;
            }
            rec = new RecycledEstimateRecord();
            FillRecFromRow(rec, rows[0]);
            return true;
        }

        /// <summary>Changes ownership (or deletedby) of all records matching oldUserCode to be newUserCode.</summary>
        public bool ChangeUserCode(string oldUserCode, string newUserCode)
        {
            // Both columns are always tried, even after the first fails, and success means neither
            // update reported failure.
            int numFailed = 0;
            if (!ChangeUserCode(colOwner, oldUserCode, newUserCode))
                numFailed = checked(numFailed + 1);
            if (!ChangeUserCode(colDeletedBy, oldUserCode, newUserCode))
                numFailed = checked(numFailed + 1);
            return (numFailed == 0);
        }

        /// <summary>Copies the records of a profile from one instance to another.</summary>
        public override bool CopyProfile(int fromInstance, int toInstance, [CanBeNull] string fromProfile, [CanBeNull] string toProfile)
        {
            // Without a blob storage path the base class copy is used; the row-by-row copy below
            // is used only when blob storage is configured.
            if (!HasBlobStoragePath)
                return base.CopyProfile(fromInstance, toInstance, fromProfile, toProfile);

            var where = new WhereConditions(new WhereCondition(colInstance, fromInstance));
            where.And(new WhereCondition(colProfileCode, fromProfile));
            var columns = GetAllColumns();
            DataRowCollection rows;
            // A failed query returns false; a profile with no rows returns true even when the
            // profile names differ.
            if (!GetDataRows(columns, where, null, out rows) || rows == null)
                return false;
            if (rows.Count == 0)
                return true; // nothing to do
            // Only copies within the same profile name are handled, and that check comes after the
            // empty case.
            if (fromProfile != toProfile)
                return false; // not supported
            foreach (DataRow row in rows)
            {
                if (row == null)
                    continue;
                // Builds one value per column, copying each row value as is except the instance
                // and profile, which are replaced.
                var values = new ColumnValue[columns.Length];
                for (int i = 0; i < columns.Length; i = checked(i + 1))
                {
                    // The loop index i is used as the column index and as the position in values.
                    if (i == colInstance)
                        values[i] = new ColumnValue(i, toInstance);
                    else if (i == colProfileCode)
                        values[i] = new ColumnValue(i, toProfile);
                    else
                        values[i] = new ColumnValue(i, row[i]);
                }
                // Stops at the first failed insert; rows already inserted remain in the target
                // instance.
                if (!Insert(values))
                    return false;
            }
            return true;
        }

    #endregion

    #region Public Async methods

        /// <summary>Performs an Add database operation, then calls the given Action with the result.</summary>
        public void AddAsync(RecycledEstimateRecord rec, Action<bool> onComplete)
        {
            // Runs synchronously on the calling thread; only the callback is handed to
            // SysAction.RunAction.
            var target = Add(rec);
            SysAction.RunAction(onComplete, target);
        }

        /// <summary>Performs an Update database operation, then calls the given Action with the result.</summary>
        public void UpdateAsync(RecycledEstimateKey key, RecycledEstimateRecord rec, Action<bool> onComplete)
        {
            // Same pattern as AddAsync: the update finishes before the callback is run.
            var target = Update(key, rec);
            SysAction.RunAction(onComplete, target);
        }

        /// <summary>Performs an UpdateDeleted database operation, then calls the given Action with the result.</summary>
        public void UpdateDeletedAsync(RecycledEstimateKey key, bool deleted, Action<bool> onComplete)
        {
            // The flag update finishes before onComplete is handed to RunAction.
            var target = UpdateDeleted(key, deleted);
            SysAction.RunAction(onComplete, target);
        }

        /// <summary>Performs a Delete database operation, then calls the given Action with the result.</summary>
        public void DeleteAsync(RecycledEstimateKey key, Action<bool> onComplete)
        {
            // The delete finishes before the result is passed to RunAction.
            var target = Delete(key);
            SysAction.RunAction(onComplete, target);
        }

        /// <summary>Gets all selection items beginning with the given projectID, then calls the Action when done.</summary>
        public void GetSelectionItemsAsync(string projectID, bool? deleted, Action<List<RecycledEstimateSelectionItem>> onComplete)
        {
            // With no callback, the query is skipped entirely.
            if (onComplete == null) return;
            var list = GetSelectionItems(projectID, deleted);
            SysAction.RunAction(onComplete, list);
        }

        /// <summary>Gets the db record by key, then calls the Action when done.</summary>
        public void GetAsync(RecycledEstimateKey key, Action<bool, RecycledEstimateRecord> onComplete)
        {
            // With no callback, nothing is read.
            if (onComplete == null) return;
            RecycledEstimateRecord rec;
            var target = Get(key, out rec);
            // Passes a null record along with false when the lookup did not find exactly one row.
            SysAction.RunAction(onComplete, target, rec);
        }
        #endregion

        #region Overridden public methods

        /// <summary>Updates the table layout from the given version to the current layout version.</summary>
        /// <param name="layoutVersion">The currently defined layout version of this table.</param>
        /// <param name="updateLayout">True if this table is allowed to modify the physical layout.</param>
        /// <param name="descriptionsOnly">If not null then descriptions of updates will be added, and currently defined layout must be exactly layoutVersion.</param>
        /// <param name="reason">Set to a reason why the update failed.</param>
        /// <returns>True if the update be applied to the table, else false.</returns>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            // Versions without a case make no changes and return true.
            reason = null;
            switch (layoutVersion)
            {
                case 35: // Create the table, or convert the online recycle bin.
                    if (updateLayout)
                    {
                        // A non-null descriptionsOnly only collects text describing the change;
                        // nothing is executed.
                        if (descriptionsOnly != null)
                            descriptionsOnly.Add(CreateTableDescription());
                        else if (!Create())
                        {
                            reason = RS.COULD_NOT_CREATE_TABLE;
                            return false;
                        }
                    }
                    else if (BuildType.Online != BuildOnlineEnum.None)
                    {
                        if (descriptionsOnly != null)
                            descriptionsOnly.Add("Convert Online Recycle Bin");
                        else if (!ConvertRecycleBin(out reason))
                            return false;
                    }
                    break;
                case 38: // Resize date_deleted, add reservation_id column and create indexes
                    if (updateLayout)
                    {
                        // reservation_id is the only column added in this version.
                        int[] colAdds = new int[] { colReservationID };
                        int[] alterColumns = new int[] { colDeleted, colDeletedBy };
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add("Change size of DATE_DELETED column in RECYCLED_ESTIMATES table to 28");
                            descriptionsOnly.Add(AddNewColumnsDescription(colAdds));
                            descriptionsOnly.Add(CreateIndexesDescription(alterColumns, true));
                        }
                        else
                        {
                            // Order matters: date_deleted is resized first, then reservation_id is
                            // added, then indexes are created, and the first failure stops the
                            // rest.
                            if (!AlterColumn(colTimestamp, ref reason))
                                return false;
                            if (!AddNewColumns(colAdds, out reason))
                                return false;
                            if (!CreateIndexes(alterColumns, true, out reason))
                                return false;
                        }
                    }
                    break;
            }
            // Reached after a successful step, or when the version needs no work.
            return true;
        }
        #endregion
        
    #region Conversion methods

        /// <summary>Parsed from a date, which is just a string.</summary>
        private static DateTime FilenameToDate(string filename)
        {
            // Expects six underscore-separated integers in the order year, month, day, hour,
            // minute, second.
            if (string.IsNullOrEmpty(filename))
                return DateTime.MinValue;
            var split = filename.Split('_');
            int year, month, day, hour, minute, second;
            // Any other number of parts, or a part that is not an integer, gives
            // DateTime.MinValue; a name with only five parts fails here.
            if (split.Length != 6 ||
                !int.TryParse(split[0], out year) ||
                !int.TryParse(split[1], out month) ||
                !int.TryParse(split[2], out day) ||
                !int.TryParse(split[3], out hour) ||
                !int.TryParse(split[4], out minute) ||
                !int.TryParse(split[5], out second))
                return DateTime.MinValue;
            try
            {
                // The result is UTC; values that parse but are out of range, such as month 13,
                // throw in the constructor and are caught below.
                return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
            }
            catch { }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Maps each ProjectStatus name to its value; it is filled on the first LoadProjectStatuses
        /// call and then only read.
        /// </summary>
        private static Dictionary<string, ProjectStatus> _projectStatuses = null;

        /// <summary>Loads project statuses.</summary>
        private static void LoadProjectStatuses()
        {
            // ConvertRecycleBin calls this before it queues any worker, so worker threads only
            // read the finished dictionary.
            if (_projectStatuses == null)
            {
                _projectStatuses = new Dictionary<string, ProjectStatus>();
                foreach (var status in (ProjectStatus[]) Enum.GetValues(typeof (ProjectStatus)))
                    _projectStatuses.Add(status.ToString(), status);
            }
        }

        /// <summary>Gets project status from text value.</summary>
        private static ProjectStatus StringToProjectStatus(string text)
        {
            ProjectStatus status;
            // A null or unknown status text maps to ProjectStatus.NoStatus. The lookup is
            // case-sensitive.
            if (text != null && _projectStatuses.TryGetValue(text, out status))
                return status;
            return ProjectStatus.NoStatus;
        }

        /// <summary>
        /// Walks path\&lt;instance&gt;\&lt;profile&gt;\&lt;estimate&gt; and converts each estimate
        /// folder on a pool thread, with at most 8 running at once.
        /// </summary>
        private bool ConvertRecycleBin(string path, out string reason)
        {
            // A missing recycle-bin folder has nothing to convert and counts as success.
            if (!Directory.Exists(path))
            {
                reason = null;
                return true;
            }
            LoadProjectStatuses();
            // threadParams and resetEvents are parallel lists: the entry at each index belongs to
            // the same worker, and WaitForOne relies on this.
            var threadParams = new List<ConvertRecycledEstimateParams>(8);
            var resetEvents = new List<ManualResetEvent>(8);
            var reasons = new List<string>();
            foreach (var instancePath in Directory.EnumerateDirectories(path))
            {
                string instanceName = new DirectoryInfo(instancePath).Name;
                int instance;
                // Only folders whose names parse as integers are treated as instances; all other
                // folders are skipped.
                if (!int.TryParse(instanceName, out instance))
                    continue;
                foreach (var profilePath in Directory.EnumerateDirectories(instancePath))
                {
                    foreach (var estimatePath in Directory.EnumerateDirectories(profilePath))
                    {
                        // With 8 workers pending, waits for one to finish before queueing the
                        // next, so there are never more than 8 handles.
                        if (resetEvents.Count == 8)
                            WaitForOne(reasons, threadParams, resetEvents);
                        var threadParam = new ConvertRecycledEstimateParams
                        {
                            Instance = instance,
                            Path = estimatePath,
                            ResetEvent = new ManualResetEvent(false)
                        };
                        threadParams.Add(threadParam);
                        resetEvents.Add(threadParam.ResetEvent);
                        // The worker gets this table instance and its own params object; the event
                        // inside it tells the waiter when it is done.
                        ThreadPool.QueueUserWorkItem(ConvertRecycleBinEstimate, threadParam);
                    }
                }
            }
            // Drains every outstanding worker before the results are judged.
            while (resetEvents.Count > 0) // wait for all threads
                WaitForOne(reasons, threadParams, resetEvents);
            if (reasons.Count > 0)
            {
                // All failure reasons from all workers are joined, one per line with CRLF.
                reason = string.Join("\r\n", reasons.ToArray());
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>Waits for one reset event to be set.</summary>
        private static void WaitForOne(List<string> reasons, List<ConvertRecycledEstimateParams> threadParams, List<ManualResetEvent> resetEvents)
        {
            // WaitAny returns the index of a signalled handle, and that same index picks the
            // matching params because the lists are parallel.
            int index = WaitHandle.WaitAny(resetEvents.ToArray());
            var threadParam = threadParams[index];
            // Reasons are gathered only from workers that reported failure.
            if (!threadParam.Result)
            {
                lock (reasons)
                    reasons.AddRange(threadParam.Reasons);
            }
            // Removes the pair at the same index in both lists, so they stay parallel.
            resetEvents.RemoveAt(index);
            threadParams.RemoveAt(index);
        }

        /// <summary>Loads the current converted dictionary.</summary>
        private static bool LoadConvertedDictionary(string filename, SysDictionary<string> dictionary)
        {
            // A missing file leaves the set empty and returns true; any read error returns false.
            try
            {
                if (File.Exists(filename))
                {
                    string[] lines = File.ReadAllLines(filename);
                    foreach (string line in lines)
                        dictionary.Add(line.ToLower());
                }
            }
            catch { return false; }
            return true;
        }

        /// <summary>Saves the converted file.</summary>
        private static bool SaveConvertedDictionary(string filename, SysDictionary<string> dictionary)
        {
            // Overwrites the file with the current entries, one per line; any write error returns
            // false.
            try
            {
                File.WriteAllLines(filename, dictionary.ToArray());
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Converts one estimate folder: loads each .ESX file not yet converted into the estimate
        /// table, then adds a deleted-estimate record from the metadata file when no .ESX file
        /// accounts for it.
        /// </summary>
        private void ConvertRecycleBinEstimate(object obj)
        {
            // Anything other than the params type is ignored.
            if (!(obj is ConvertRecycledEstimateParams))
                return;
            var threadParams = (ConvertRecycledEstimateParams) obj;
            // The outer finally sets the reset event in every outcome, exceptions included, so the
            // waiting thread is always released.
            try
            {
                var reasons = new List<string>();
                var converted = new SysDictionary<string>();
                // converted.txt lists the relative names already imported from this folder, so a
                // rerun skips them.
                string convertFilename = Path.Combine(threadParams.Path, "converted.txt");
                // The inner finally saves the converted list even after an exception, keeping the
                // progress made so far.
                try
                {
                    LoadConvertedDictionary(convertFilename, converted);
                    // Only the first file ending in metaData.xml is used.
                    string metaFilename = Directory.EnumerateFiles(threadParams.Path, "*metaData.xml").FirstOrDefault();
                    string deletedBy = null;
                    XWDateTime timestamp = null;
                    RecycledEstimateMetaDataDoc metaData = null;
                    if (!string.IsNullOrEmpty(metaFilename))
                    {
                        var tempMetaData = new RecycledEstimateMetaDataDoc();
                        // If the metadata fails to load, metaData, deletedBy and timestamp stay
                        // null, and the files are converted without them.
                        if (tempMetaData.Load(metaFilename, false))
                        {
                            metaData = tempMetaData;
                            deletedBy = tempMetaData.DeletedBy;
                            timestamp = tempMetaData.DateDeleted;
                        }
                    }
                    var deletedEstimates = Xm8Tables.EstimateTable;
                    foreach (var filename in Directory.EnumerateFiles(threadParams.Path, "*.ESX"))
                    {
                        // Drops the folder path and its separator, then lowercases the rest; for a
                        // folder path of length n, the name starts at index n+1.
                        var relative = filename.Substring(threadParams.Path.Length + 1).ToLower();
                        if (converted.Contains(relative))
                            continue;
                        // A file that cannot be loaded adds its error message and is not marked
                        // converted, so a later run tries it again.
                        var projDoc = new ProjectDoc();
                        if (!projDoc.Load(filename, true))
                            reasons.Add(projDoc.LastErrorMsg);
                        else
                        {
                            string file = Path.GetFileName(filename);
                            var tokens = file.Split('.');
                            // The timestamp comes from the part of the file name before the first
                            // dot; an unparsable name gives DateTime.MinValue.
                            var tempTs = FilenameToDate(tokens[0]);
                            string overrideDeletedBy = null;
                            if (timestamp != null)
                            {
                                // The metadata time is cut to whole seconds in UTC, because the
                                // file-name timestamp has no finer precision.
                                var metaTs = timestamp.DateTime;
                                var metaTsTrunc = new DateTime(metaTs.Year, metaTs.Month, metaTs.Day, metaTs.Hour,
                                                               metaTs.Minute, metaTs.Second, DateTimeKind.Utc);
                                // A matching file stands for the metadata entry: metaData is
                                // cleared so no separate deleted record is made, and the
                                // metadata's DeletedBy is passed with this file.
                                if (tempTs == metaTsTrunc)
                                {
                                    metaData = null;
                                    overrideDeletedBy = deletedBy;
                                }
                            }
                            // Only a successful add marks the file as converted; a failure records
                            // the instance, profile code and project code as the reason.
                            if (!deletedEstimates.AddRecycledOrDeletedRecord(
                                projDoc, threadParams.Instance, overrideDeletedBy, new XWDateTime(tempTs, SaveFormat.DateTime)))
                                reasons.Add(RS.COULD_NOT_ADD_TYPE_CODE(GetName(NameStyleEnum.Database),
                                                                       string.Format("{0}|{1}|{2}",
                                                                                     threadParams.Instance,
                                                                                     projDoc.Info.ProfileCode,
                                                                                     projDoc.Info.ProjCode)));
                            else
                                converted.Add(relative);
                        }
                    }
                    // Still set only when the metadata loaded and no .ESX timestamp matched it.
                    if (metaData != null)
                    {
                        string relative = metaFilename.Substring(threadParams.Path.Length + 1).ToLower();
                        // A metadata file already converted on an earlier run is skipped.
                        if (!converted.Contains(relative))
                        {
                            var table = Xm8Tables.DeletedEstimatesTable;
                            var xmlTs = metaData.DateDeleted;
                            // Truncated to whole seconds in UTC, the same way as the comparison
                            // above.
                            var truncTs = new DateTime(xmlTs.Year, xmlTs.Month, xmlTs.Day, xmlTs.Hour, xmlTs.Minute,
                                                       xmlTs.Second, DateTimeKind.Utc);
                            // The project ID is made as the project name, an underscore, then the
                            // profile; an unknown status text becomes NoStatus.
                            var rec = new DeletedEstimateRecord
                            {
                                ClaimNumber = metaData.ClaimNumber,
                                InsuredName = metaData.InsuredName,
                                DateModified = metaData.DateModified,
                                GrandTotal = metaData.Grandtotal,
                                Owner = metaData.Owner,
                                ProfileCode = metaData.Profile,
                                ProjectID = string.Format("{0}_{1}", metaData.ProjectName, metaData.Profile),
                                ProjectName = metaData.ProjectName,
                                ProjectStatus = StringToProjectStatus(metaData.Status),
                                Timestamp = new XWDateTime(truncTs, SaveFormat.DateTime),
                                DeletedBy = metaData.DeletedBy,
                                Instance = threadParams.Instance
                            };
                            // Success marks the metadata file as converted; failure records the
                            // instance, profile and project name.
                            if (!table.Add(rec))
                                reasons.Add(RS.COULD_NOT_ADD_TYPE_CODE(table.GetName(NameStyleEnum.Database),
                                                                       string.Format("{0}|{1}|{2}", threadParams.Instance, rec.ProfileCode, rec.ProjectName)));
                            else
                                converted.Add(relative);
                        }
                    }
                }
                finally
                {
                    // Runs even when conversion threw an exception.
                    SaveConvertedDictionary(convertFilename, converted);
                }
                // Reached only when no exception escaped; success means no reasons were collected.
                threadParams.SetResult(reasons.Count == 0, reasons);
            }
            finally
            {
                // Must run last: the waiting thread reads Result and Reasons only after this
                // signal.
                threadParams.ResetEvent.Set();
            }
        }
        #endregion
    }
}
