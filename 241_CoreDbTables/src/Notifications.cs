/*
 * Maps notification records onto an eleven-column "notifications" table keyed by the local flag
 * plus a string id. It turns keys, filter lists and records into where-conditions and column
 * values for the base table's count, insert, update and row-reading calls. The layout is built on
 * first request and cached in a static field shared by every instance. All reads go through one
 * private GetRecs, which can order and page the rows and writes the total match count back into
 * the paging parameters. Layout upgrades for versions 43 and 49 create, or drop and recreate, the
 * table, or only list the statements when a description list is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Sys;
using Core.Sys.Extensions;
using Core.Sys.NoRes;
using Core.Interface;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
    public class Notifications : CoreInstanceTable, INotifications
    {
        #region Table Layout

        /// <summary>
        /// Each value is both the slot in the column array built below and the column index passed
        /// to where-conditions, column values and row readers, so all eleven must stay distinct and
        /// within 0..10.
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

        private static TableLayout _layout;
        /// <summary>
        /// The first call builds the layout and later calls return the cached one; the constructor
        /// passes it to the base class.
        /// </summary>
        public static TableLayout GetLayout() => _layout ?? (_layout = CreateTableLayout());

        private static TableLayout CreateTableLayout()
        {
            // Sized 11 so that every column index constant above has a slot.
            var columns = new Column[11];
            columns[colLocal] = new Column("local", Column.DataTypeEnum.Boolean);
            columns[colID] = new Column("id", Column.DataTypeEnum.Varchar, false, 24);
            columns[colXid] = new Column("xid", Column.DataTypeEnum.Timestamp);
            columns[colInstance] = new Column("instance", Column.DataTypeEnum.Integer);
            columns[colFrom] = new Column("from", Column.DataTypeEnum.Varchar, true, 64);
            columns[colCreated] = new Column("created", Column.DataTypeEnum.DateTime, isNullable: true);  // utc since 1970
            columns[colSent] = new Column("sent", Column.DataTypeEnum.DateTime, isNullable: true);  // utc since 1970
            columns[colType] = new Column("type", Column.DataTypeEnum.Integer, isNullable: true);  // from DataChangeTypeEnum
            columns[colSubject] = new Column("subject", Column.DataTypeEnum.Varchar, true, 128);
            columns[colBody] = new Column("body", Column.DataTypeEnum.Varchar, true, -1);
            columns[colStatus] = new Column("status", Column.DataTypeEnum.Integer, isNullable: true);  // NotificationsStatus
            // i0 is the unique primary key on (local, id), the pair a NotificationKey matches; i1
            // and i2 lead with xid and instance, the columns GetRecs filters on.
            var indexes = new[]
                {
                    new Index("i0", new[] { columns[colLocal], columns[colID] }, unique: true, primary: true),
                    new Index("i1", new[] { columns[colXid], columns[colInstance], columns[colStatus], columns[colSent] }, unique: false, primary: false),
                    new Index("i2", new[] { columns[colXid], columns[colInstance], columns[colSent] }, unique: false, primary: false),
                };
            return new TableLayout("notifications", columns, indexes);
        }

        #endregion

        #region Constructors

        public Notifications([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables)
        { }

        public Notifications([NotNull] Notifications table) : base(table)
        { }

        public override ITable ConstructCopy() => new Notifications(this);

        #endregion

        #region Properties

        /// <summary>
        /// Tells the base class that column 3 holds the instance number.
        /// </summary>
        public override int InstanceColumn => colInstance;

        #endregion

        #region GetWhereConditions

        /// <summary>
        /// Matches at most one row through the primary key: local equals key.Local and id equals
        /// key.ID.
        /// </summary>
        private static WhereConditions GetWhereConditions(NotificationKey key)
        {
            var wc = new WhereConditions(new WhereCondition(colLocal, key.Local));
            wc.And(new WhereCondition(colID, key.ID));
            return wc;
        }

        /// <summary>
        /// Each key's (local, id) pair is joined to the ones before it with Or, so the result can
        /// match any listed key; a null or empty list returns null.
        /// </summary>
        private static WhereConditions GetWhereConditions(List<NotificationKey> keys)
        {
            if (keys == null)
                return null;

            WhereConditions wc = null;
            foreach (var k in keys)
            {
                if (wc == null)
                    wc = GetWhereConditions(k);
                else
                    wc.Or(GetWhereConditions(k));
            }
            return wc;
        }

        /// <summary>
        /// Filters are joined with And and each one is optional: a null local, from or to adds
        /// nothing. The sent range is half-open, so from 10:00 to 11:00 keeps a row sent at 10:00
        /// but not one sent at 11:00.
        /// </summary>
        private static WhereConditions GetWhereConditions(bool? local, List<long> xids, List<int> instances,
            XWDateTime from, XWDateTime to, List<int> types, List<int> statuses)
        {
            var wc = new WhereConditions();

            if (local.HasValue)
                wc.And(new WhereCondition(colLocal, local.Value));
            Table.AddListToWhereConditionsCheckEmpty(ref wc, colXid, xids);
            Table.AddListToWhereConditionsCheckEmpty(ref wc, colInstance, instances);
            if (from != null)
                wc.And(new WhereCondition(colSent, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, from));
            if (to != null)
                wc.And(new WhereCondition(colSent, WhereCondition.CompareTypeEnum.LessThan, to));
            Table.AddListToWhereConditionsCheckEmpty(ref wc, colType, types);
            Table.AddListToWhereConditionsCheckEmpty(ref wc, colStatus, statuses);

            return wc;
        }

        #endregion

        #region GetColumnValuesFromRec

        /// <summary>
        /// Gives all eleven columns in layout order; From and Subject are cut to their column
        /// lengths of 64 and 128 before writing, while Body is written as it is.
        /// </summary>
        private ColumnValue[] GetColumnValuesFromRec(NotificationRecord rec)
        {
            return new[]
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
                new ColumnValue(colStatus, rec.Status),
            };
        }

        #endregion Column Values from Rec

        #region Manipulation

        /// <summary>
        /// Passes a limit of 1 so the count only needs to find one matching row.
        /// </summary>
        public bool Exists(NotificationKey key) => Count(GetWhereConditions(key), limit: 1) > 0;

        public bool Add(NotificationRecord rec) => Insert(GetColumnValuesFromRec(rec));

        /// <summary>
        /// Succeeds only when exactly one row changed; since the key is the primary key, 0 means
        /// the row was not there.
        /// </summary>
        public bool Update(NotificationKey key, NotificationRecord rec) => Update(GetColumnValuesFromRec(rec), GetWhereConditions(key)) == 1;

        /// <summary>
        /// A caller that already knows whether the row exists passes true or false and skips the
        /// extra Exists query; null makes this method look it up first.
        /// </summary>
        public bool AddOrUpdate(bool? exists, NotificationKey key, NotificationRecord rec) { 
            if (!exists.HasValue)
                exists = Exists(key);  
            return exists.Value? Update(key, rec) : Add(rec);
        }

        /// <summary>
        /// Only the status column is written, to every row that matches one of the keys, one group
        /// of keys at a time. Under the limit described below, 200 keys would become groups of 80,
        /// 80 and 40.
        /// </summary>
        public bool ChangeStatus(List<NotificationKey> keys, int status)
        {
            var columnValues = new[] { new ColumnValue(colStatus, status) };
            var retVal = true;
            // we need a maximum of 4 + (9 * 80) = 724 SQL variables, because we use up to this many '?' (question marks) in the 
            // widest part of the SQl statement being constructed. This function is the one responsible for using 
            // the most of them.
            keys.Split(80).ForEach(setOfKeys => {
                // Once a group fails, retVal stays false and the remaining groups are skipped. A
                // result of 0 rows still counts as success.
                if (retVal)
                    retVal = Update(columnValues, GetWhereConditions(setOfKeys)) >= 0;
            });
            return retVal;
        }

        /// <summary>
        /// Builds the filter from the optional arguments and passes it to the private GetRecs;
        /// without queryParams no order or paging is applied.
        /// </summary>
        public List<NotificationRecord> GetRecs(bool? local, List<long> xids, List<int> instances,
            XWDateTime from, XWDateTime to, List<int> types, List<int> statuses, NotificationsPagedQueryParams queryParams = null)
        {
            var wc = GetWhereConditions(local, xids, instances, from, to, types, statuses);
            return GetRecs(wc, queryParams);
        }

        /// <summary>
        /// Returns false with a null record when the query fails or no row has this key.
        /// </summary>
        public bool GetRecord(NotificationKey key, out NotificationRecord record)
        {
            var wc = GetWhereConditions(key);
            var recs = GetRecs(wc, null);
            record = recs?.FirstOrDefault();
            return record != null;
        }

        /// <summary>
        /// Returns null when reading fails, which differs from an empty list when no rows match.
        /// </summary>
        private List<NotificationRecord> GetRecs(WhereConditions where, NotificationsPagedQueryParams queryParams)
        {
            var cols = new[]
                {
                    colLocal, colID, colXid, colInstance, colFrom, colCreated, colSent, colType, colSubject, colBody, colStatus
                };
            OrderBy[] orderBy = null;
            if (queryParams != null)
            {
                // Sorting by sent, then local, then id, all in one direction, gives rows with the
                // same sent time a fixed order, so pages do not overlap or skip rows.
                orderBy = new []
                {
                    new OrderBy(colSent, queryParams.Descending), 
                    new OrderBy(colLocal, queryParams.Descending), 
                    new OrderBy(colID, queryParams.Descending), 
                };
            }
            // -1 is passed for both values when there are no paging parameters.
            var firstRow = queryParams?.FirstRow ?? -1;
            var maxRows = queryParams?.MaxRows ?? -1;
            if (!GetDataRows(cols, where, orderBy, firstRow, maxRows, out var rows) || rows == null)
                return null;
            // Counted with the same where-conditions but no paging, so TotalRows is the full
            // number of matches and not the size of this page.
            if (queryParams != null)
                queryParams.TotalRows = Count(where);
            var recs = new List<NotificationRecord>();
            foreach (DataRow row in rows)
            {
                var rec = new NotificationRecord
                {
                    Local = GetColumnAsBoolean(colLocal, row),
                    ID = GetColumnAsString(colID, row),
                    Xid = GetColumnAsLong(colXid, row),
                    Instance = GetColumnAsInteger(colInstance, row),
                    From = GetColumnAsString(colFrom, row),
                    Created = GetColumnAsXDateTime(colCreated, row),
                    Sent = GetColumnAsXDateTime(colSent, row),
                    Type = GetColumnAsInteger(colType, row),
                    Subject = GetColumnAsString(colSubject, row),
                    Body = GetColumnAsString(colBody, row),
                    Status = GetColumnAsInteger(colStatus, row),
                };
                recs.Add(rec);
            }
            return recs;
        }
        #endregion

        #region IDatabase Support

        /// <summary>
        /// Makes sure the table is dropped and recreated at most once per table object, even when
        /// both version 43 and version 49 ask for it in one upgrade. Description-only runs do not
        /// set it.
        /// </summary>
        bool _alreadyRecreated;

        /// <summary>
        /// With a description list, this only appends the drop and create descriptions. Otherwise
        /// it drops and then creates the table, and reason names the step that failed.
        /// </summary>
        private bool RecreateTable(List<string> descriptionsOnly, out string reason)
        {
            if (descriptionsOnly != null)
            {
                descriptionsOnly.Add($"Drop table {GetName().ToUpper()}");
                descriptionsOnly.Add(CreateTableDescription());
            }
            else if (!_alreadyRecreated)
            {
                if (!Drop())
                {
                    reason = RS.COULD_NOT_DROP_TABLE;
                    return false;
                }
                if (!Create())
                {
                    reason = RS.COULD_NOT_CREATE_TABLE;
                    return false;
                }
                _alreadyRecreated = true;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Only versions 43 and 49 change this table; any other version returns true without doing
        /// anything.
        /// </summary>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                #region 43

                case 43:
                    // The else below belongs to the BuildType check: online builds only create the
                    // table, other builds drop and recreate it. When updateLayout is false,
                    // nothing happens.
                    if (updateLayout)
                        if (BuildType.Online == BuildOnlineEnum.Online)
                        {
                            if (descriptionsOnly != null)
                                descriptionsOnly.Add(CreateTableDescription());
                            else
                            {
                                if (!Create())
                                {
                                    reason = RS.COULD_NOT_CREATE_TABLE;
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (!RecreateTable(descriptionsOnly, out reason))
                                return false;
                        }
                    break;

                #endregion

                #region 49

                case 49:
                    if (updateLayout)
                        if (!RecreateTable(descriptionsOnly, out reason))
                            return false;
                    break;

                    #endregion
            }
            return true;
        }
        #endregion
    }
}
