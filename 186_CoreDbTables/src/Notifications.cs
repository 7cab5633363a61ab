/*
 * Maps notification records onto the "notifications" table and builds every query made against it.
 * The eleven-column layout and its three indexes are built once, on first use, and shared by all
 * instances; the col* fields give each column's position in that layout and act as column
 * identifiers throughout. Public methods turn keys, filters and records into WhereConditions and
 * ColumnValue arrays, hand them to the base table's count, insert, update, delete and row-fetch
 * calls, and turn the returned DataRows back into NotificationRecord objects. UpdateLayout moves
 * the table to a given layout version by creating it, or by dropping and recreating it; when a
 * description list is supplied, it only records what it would do.
 */
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Extensions;
using Core.Sys.NoRes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Core.Db.Tables
{
    public class Notifications : CoreInstanceTable, INotifications
	{
		/// <summary>
		/// The id column is defined with this length; unlike from and subject, id values are
		/// written without passing through TruncateIfNeeded.
		/// </summary>
		internal const int dbIDLength = 24;
		internal const int dbFromLength = 64;
		internal const int dbSubjectLength = 128;
		/// <summary>
		/// ChangeStatus passes this to keys.Split and runs one Update for each resulting group,
		/// which keeps each OR'd key condition to a bounded size.
		/// </summary>
		internal const int maxNotesToProcessAtATime = 80;


		/// <summary>
		/// Each value is both the slot in the columns array built by CreateTableLayout and the
		/// column identifier passed to WhereCondition, ColumnValue, OrderBy and the GetColumnAs*
		/// readers. Changing a number changes which column every one of those calls refers to.
		/// </summary>
		public static int colLocal = 0;
		public static int colID = 1;
		public static int colXid = 2;
		public static int colInstance = 3;
		public static int colFrom = 4;
		public static int colCreated = 5;
		public static int colSent = 6;
		public static int colType = 7;
		public static int colSubject = 8;
		public static int colBody = 9;
		public static int colStatus = 10;

		private static Core.Db.Database.TableLayout s_Layout = null;
		public static Core.Db.Database.TableLayout GetLayout()
		{
			// The layout is built on the first call and the same object is returned on every later
			// call.
			return s_Layout != null ? s_Layout : (s_Layout = CreateTableLayout());
		}
		private static Core.Db.Database.TableLayout CreateTableLayout()
		{
			// One slot for each col* position, 0 through 10.
			Column[] columns = new Column[11];

			// The third argument is false for local, id, xid and instance and true for the other
			// seven columns. Body is the only column given a length of -1.
			columns[colLocal] = new Column("local", Column.DataTypeEnum.Boolean, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colID] = new Column("id", Column.DataTypeEnum.String, false, dbIDLength, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colXid] = new Column("xid", Column.DataTypeEnum.Long, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colInstance] = new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colFrom] = new Column("from", Column.DataTypeEnum.String, true, dbFromLength, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colCreated] = new Column("created", Column.DataTypeEnum.XDateTime, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colSent] = new Column("sent", Column.DataTypeEnum.XDateTime, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colType] = new Column("type", Column.DataTypeEnum.Integer, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colSubject] = new Column("subject", Column.DataTypeEnum.String, true, dbSubjectLength, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colBody] = new Column("body", Column.DataTypeEnum.String, true, -1, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);
			columns[colStatus] = new Column("status", Column.DataTypeEnum.Integer, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false);

			// Index i0 covers local and id, the same pair that GetWhereConditions(NotificationKey)
			// matches on for single-record lookups.
			Column[] pkCols = { columns[colLocal], columns[colID] };
			// i1 and i2 lead with xid and instance, which are the scope filters in Count,
			// GetDistinctTypes and GetNewestRecordDate. i1 adds status, and both end with sent,
			// the column used for range filters, ordering and the Max aggregate.
			Column[] index1Cols = { columns[colXid], columns[colInstance], columns[colStatus], columns[colSent] };
			Column[] index2Cols = { columns[colXid], columns[colInstance], columns[colSent] };
			Index[] indexes = new Index[3];
			indexes[0] = new Database.Index("i0", pkCols, true, true);
			indexes[1] = new Database.Index("i1", index1Cols, false, false);
			indexes[2] = new Database.Index("i2", index2Cols, false, false);

			return new Database.TableLayout("notifications", columns, indexes);
		}

		public Notifications([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
		}
		/// <summary>
		/// Copy constructor, used by ConstructCopy.
		/// </summary>
		public Notifications([NotNull] Notifications table) : base(table)
		{
		}

		public override ITable ConstructCopy()
		{
			return new Notifications(this);
		}

        public override int InstanceColumn => colInstance;

        // Note - can't be null
        private static WhereConditions GetWhereConditions(NotificationKey key)
        {
            // A key identifies a row by both parts together: local equals key.Local AND id equals
            // key.ID.
            WhereConditions whereConditions = new WhereConditions(new WhereCondition(colLocal, key.Local));
            whereConditions.And(new WhereCondition(colID, key.ID));

            return whereConditions;
        }

        /// <summary>
        /// Joins the per-key conditions with Or, so keys A and B give (local = A.Local AND id =
        /// A.ID) OR (local = B.Local AND id = B.ID). A null list returns null, and so does an empty
        /// list, because the loop never assigns anything.
        /// </summary>
        private static WhereConditions GetWhereConditions(List<NotificationKey> keys)
        {
            if(keys == null)
            {
                return null;
            }

            WhereConditions whereConditions = null;
            foreach(NotificationKey key in keys)
            {
                if(whereConditions == null)
                {
                    whereConditions = GetWhereConditions(key);
                }
                else
                {
                    whereConditions.Or(GetWhereConditions(key));
                }
            }

            return whereConditions;
        }

        private static WhereConditions GetWhereConditions(bool? local, long? xid, int? instance, List<int> statuses)
        {
            // Statuses alone are not enough: a call of (null, null, null, [1]) returns null, and
            // the status list is ignored.
            if(local == null && xid == null && instance == null)
            {// need some where condition
                return null;
            }

            WhereConditions whereConditions = new WhereConditions();
            if(local != null)
            {
                whereConditions.And(new WhereCondition(colLocal, (bool)local));
            }
            if(xid != null)
            {
                whereConditions.And(new WhereCondition(colXid, (long)xid));
            }
            if(instance != null)
            {
                whereConditions.And(new WhereCondition(colInstance, (int)instance));
            }
            AddListToWhereConditionsCheckEmpty(ref whereConditions, colStatus, statuses);

            return whereConditions;
        }

        // Note - can't return null
        private static WhereConditions GetWhereConditions(bool? local, List<long> xids,
                                                            List<int> instances, XWDateTime from,
                                                            XWDateTime to, List<int> types, List<int> statuses)
        {
            // Unlike the overload above, this always returns an object, even when every filter is
            // null. The from and to bounds apply to sent and are inclusive, so a row matches when
            // from ≤ sent ≤ to.
            WhereConditions whereConditions = new WhereConditions();
            if (local != null)
            {
                whereConditions.And(new WhereCondition(colLocal, (bool)local));
            }
            AddListToWhereConditionsCheckEmpty(ref whereConditions, colXid, xids);
            AddListToWhereConditionsCheckEmpty(ref whereConditions, colInstance, instances);
            if(from != null)
            {
                whereConditions.And(new WhereCondition(colSent, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, from));
            }
            if (to != null)
            {
                whereConditions.And(new WhereCondition(colSent, WhereCondition.CompareTypeEnum.LessThanOrEqual, to));
            }
            AddListToWhereConditionsCheckEmpty(ref whereConditions, colType, types);
            AddListToWhereConditionsCheckEmpty(ref whereConditions, colStatus, statuses);

            return whereConditions;
        }

        /// <summary>
        /// Builds the full row for both Insert and Update. From and subject pass through
        /// TruncateIfNeeded with their own column index; every other value, body included, is
        /// written as given.
        /// </summary>
        private ColumnValue[] GetColumnValuesFromRec(NotificationRecord rec)
        {
            return new ColumnValue[]
            {
                new ColumnValue(colLocal, rec.Local),
                new ColumnValue(colID, rec.ID),
                new ColumnValue(colXid, rec.Xid),
                new ColumnValue(colInstance, rec.Instance),
                new ColumnValue(colFrom, TruncateIfNeeded(rec.From, colFrom)),
                new ColumnValue(colCreated, rec.Created),
                new ColumnValue(colSent, rec.Sent),
                new ColumnValue(colType, rec.Type),
                new ColumnValue(colSubject, TruncateIfNeeded(rec.Subject, colSubject)),
                new ColumnValue(colBody, rec.Body),
                new ColumnValue(colStatus, rec.Status)
            };
        }

        public bool Exists(NotificationKey key)
        {
            // True when the count under the key condition is above zero.
            return (Count(GetWhereConditions(key), 1) > 0);
        }

        public int Count(long? xid, int? instance, List<int> statuses)
        {
            WhereConditions whereConditions = GetWhereConditions(null, xid, instance, statuses);
            return Count(whereConditions, -1);
        }

        public bool Add(NotificationRecord rec)
        {
            return Insert(GetColumnValuesFromRec(rec));
        }

        public bool Update(NotificationKey key, NotificationRecord rec)
        {
            // Succeeds only when exactly one row changed; zero rows or several rows both give
            // false. All columns are written, including local and id, so a record whose key
            // differs from key moves the row to that new key.
            return Update(GetColumnValuesFromRec(rec), GetWhereConditions(key)) == 1;
        }

        public bool AddOrUpdate(bool? exists, NotificationKey key, NotificationRecord rec)
        {
            // Passing a known existence state skips the lookup query; null makes the method call
            // Exists first.
            if(exists == null)
            {
                exists = Exists(key);
            }

            return ((bool)exists)
                    ? Update(key, rec)
                    : Add(rec);
        }

        /// <summary>
        /// Sets the same status on every key, one batch at a time. Once a batch's Update returns a
        /// negative value, retVal becomes false and the later batches are skipped, but batches
        /// already updated keep the new status.
        /// </summary>
        public bool ChangeStatus(List<NotificationKey> keys, int status)
        {
            ColumnValue[] columnValues = new ColumnValue[] { new ColumnValue(colStatus, status) };
            bool retVal = true;
            keys.Split(maxNotesToProcessAtATime).ForEach(setOfKeys => 
            {
                if (retVal)
                {
                    // A result of zero still counts as success, so keys that match no row do not
                    // fail the call.
                    retVal = Update(columnValues, GetWhereConditions(setOfKeys)) >= 0;
                }
            });

            return retVal;
        }

        public bool Delete(List<NotificationKey> keys)
        {
            // All keys go into one condition here, without the batching that ChangeStatus uses. A
            // result of zero or more is treated as success.
            return Delete(GetWhereConditions(keys)) >= 0;
        }
        
        public List<int> GetDistinctTypes(long? xid, int? instance)
        {
            int[] columns = { colType };
            // With both xid and instance null, this where is null (see GetWhereConditions above).
            WhereConditions where = GetWhereConditions(null, xid, instance, null);
            DataRowCollection dataRows;
            // Returns null when the distinct fetch fails or yields no row collection; otherwise
            // one entry for each distinct type value.
            if(!GetDataRowsDistinct(columns, where, null, out dataRows) || dataRows == null)
            {
                return null;
            }

            List<int> recs = new List<int>();
            foreach(DataRow dataRow in dataRows)
            {
                recs.Add(GetColumnAsInteger(colType, dataRow));
            }

            return recs;
        }

        public List<NotificationRecord> GetRecs(bool? local, List<long> xids, List<int> instances, XWDateTime from, XWDateTime to, List<int> types, List<int> statuses, NotificationsPagedQueryParams queryParams = null)
        {
            WhereConditions where = GetWhereConditions(local, xids, instances, from, to, types, statuses);
            return GetRecs(where, queryParams);
        }

        /// <summary>
        /// Returns the first row matching the key. When no row matches or the fetch fails, record
        /// is null and the result is false.
        /// </summary>
        public bool GetRecord(NotificationKey key, out NotificationRecord record)
        {
            WhereConditions where = GetWhereConditions(key);
            List<NotificationRecord> recList = GetRecs(where, null);
            record = recList?.FirstOrDefault();

            return record != null;
        }

        // Note - can return null
        private List<NotificationRecord> GetRecs(WhereConditions where, NotificationsPagedQueryParams queryParams)
        {
            // Reads every column in col* order, matching the object initializer below.
            int[] columns = { colLocal, colID, colXid, colInstance, colFrom, colCreated, colSent, colType, colSubject, colBody, colStatus };
            OrderBy[] orderBys = null;
            if (queryParams != null)
            {
                // The switch has only a default branch, so any OrderBy value sorts by sent, then
                // local, then id, all in the same direction. Local and id break ties between equal
                // sent values, so the order stays fixed from page to page.
                switch (queryParams.OrderBy)
                {
                    default:
                        orderBys = new OrderBy[]
                        {
                            new OrderBy(colSent, queryParams.Descending),
                            new OrderBy(colLocal, queryParams.Descending),
                            new OrderBy(colID, queryParams.Descending)
                        };
                        break;
                }
            }
            // Without query params, -1 is passed for both firstRow and maxRows.
            int firstRow = (queryParams == null) ? -1 : queryParams.FirstRow;
            int maxRows = (queryParams == null) ? -1 : queryParams.MaxRows;
            DataRowCollection dataRows;
            if (!GetDataRows(columns, where, orderBys, firstRow, maxRows, out dataRows) || dataRows == null)
            {
                return null;
            }
            if(queryParams != null)
            {
                // A second query counts with the same where but without paging. For example,
                // reading rows 20 to 39 of 300 matches returns 20 records and sets TotalRows to
                // 300.
                queryParams.TotalRows = Count(where, -1);
            }

            List<NotificationRecord> recs = new List<NotificationRecord>();
            foreach(DataRow dataRow in dataRows)
            {
                NotificationRecord rec = new NotificationRecord
                {
                    Local = GetColumnAsBoolean(colLocal, dataRow),
                    ID = GetColumnAsString(colID, dataRow),
                    Xid = GetColumnAsLong(colXid, dataRow),
                    Instance = GetColumnAsInteger(colInstance, dataRow),
                    From = GetColumnAsString(colFrom, dataRow),
                    Created = GetColumnAsXDateTime(colCreated, dataRow),
                    Sent = GetColumnAsXDateTime(colSent, dataRow),
                    Type = GetColumnAsInteger(colType, dataRow),
                    Subject = GetColumnAsString(colSubject, dataRow),
                    Body = GetColumnAsString(colBody, dataRow),
                    Status = GetColumnAsInteger(colStatus, dataRow)
                };

                recs.Add(rec);
            }

            return recs;
        }

        /// <summary>
        /// Returns the largest sent value in scope, or null when the aggregate fetch fails or
        /// returns no rows.
        /// </summary>
        public XWDateTime GetNewestRecordDate(bool? local, long? xid, int? instance)
        {
            // No scalar columns are requested, so only the aggregate is selected.
            int[] scalarColumns = { };
            AggregateColumn aggregateColumn = new AggregateColumn(colSent, AggregateFunctionEnum.Max);
            WhereConditions where = GetWhereConditions(local, xid, instance, null);

            DataRowCollection results;
            if (!GetAggregateDataRows(scalarColumns, aggregateColumn, where, null, out results) || results.Count < 1)
            {
                return null;
            }

            // The aggregate value is read through the column alias that AggregateColumn supplies.
            return IDbUtils.ObjectToXDateTime(results[0][aggregateColumn.Alias]);
        }

        /// <summary>
        /// When descriptionsOnly is given, only the drop and create descriptions are added; the
        /// table is untouched and _alreadyRecreated is not set. Otherwise the method drops and then
        /// creates the table, and stops with a reason at the first step that fails.
        /// </summary>
        private bool RecreateTable(List<string> descriptionsOnly, out string reason)
        {// drop and create this table again
            if (descriptionsOnly != null)
            {
                descriptionsOnly.Add($"Drop table {GetName(NameStyleEnum.Database).ToUpper()}");
                descriptionsOnly.Add(CreateTableDescription());
            }
            else if (!_alreadyRecreated) // only do this once for this table
            {
                if (!Drop())
                {
                    reason = Core.Data.Res.RS.COULD_NOT_DROP_TABLE;
                    return false;
                }

                if (!Create())
                {
                    reason = Core.Data.Res.RS.COULD_NOT_CREATE_TABLE;
                    return false;
                }
                _alreadyRecreated = true;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Per-instance guard that lets RecreateTable drop the table only once. If the same
        /// instance is upgraded through both version 43 and version 49, the second call returns
        /// true without dropping again.
        /// </summary>
        private bool _alreadyRecreated = false;
        /// <summary>
        /// Versions other than 43 and 49, and any call with updateLayout false, change nothing and
        /// return true with a null reason.
        /// </summary>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            switch(layoutVersion)
            {
                case 43: // create only if online, otherwise recreate
                    if (updateLayout)
                    {
                        // On an online server the table is only created. Every other build
                        // recreates it, which discards any rows already there.
                        if(BuildType.Online == BuildOnlineEnum.OnlineServer)
                        {
                            if (descriptionsOnly != null)
                            {
                                descriptionsOnly.Add(CreateTableDescription());
                            }
                            else if (!Create())
                            {
                                reason = Core.Data.Res.RS.COULD_NOT_CREATE_TABLE;
                                return false;
                            }
                        }
                        else
                        {
                            if(!RecreateTable(descriptionsOnly, out reason))
                            {
                                return false;
                            }
                        }
                    }
                    break;

                case 49: // set the from column to nullable - was not nullable before
                    if (updateLayout)
                    {
                        if(!RecreateTable(descriptionsOnly, out reason))
                        {
                            return false;
                        }
                    }
                    break;
            }

            return true;
        }

    }
}
