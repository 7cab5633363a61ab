/*
 * Stores and queries rows of a "smart_objects" table, each identified by a stamp within an
 * instance, and maps them to SmartObjectSelectionItem and SmartObjectRecord objects. Reads build a
 * WhereConditions tree from the base table's filter conditions, narrow it by box, user, device,
 * type or excluded property values, fetch rows through GetDataRows, and convert each row with
 * FillItemFromRow or FillRecordFromRow. Writes go through ColumnValuesFromRecord. Deletes also
 * clean up the related file tables in CoreTables. Lock calls go to CoreTables.Locks under one
 * fixed code. UpdateLayout applies schema and data migrations keyed by layout version, reading
 * columns and indexes from the single cached layout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Core.Sys;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Data;
using Core.Data.Res;
using DbUtils = Core.Interface.IDatabase.IDbUtils;

namespace Core.Db.Tables {

    /// <summary>
    /// Each col constant equals its column's position in the array built by CreateTableLayout.
    /// UpdateLayout indexes _layout.Columns with these constants, so they double as array
    /// positions. Reordering the array without renumbering the constants would make reads, writes
    /// and migrations address the wrong columns.
    /// </summary>
    [Serializable]
    public class SmartObject : CoreInstanceTable, ISmartObject, ICoreInstanceTable {
        /// <summary>
        /// The instance and stamp columns together make up the unique index i0. This pair is the
        /// key that the per-row update in CopyPropertiesToNewColumns matches on.
        /// </summary>
        internal const int colInstance = 0;
        internal const int colStamp = 1;
        private const int colBox = 2;
        private const int colAuto = 3;
        private const int colSend = 4;
        private const int colDirectory = 5;
        private const int colFrom = 6;
        private const int colTo = 7;
        private const int colType = 8;
        private const int colOptions = 9;
        private const int colSrcApp = 10;
        private const int colDestApp = 11;
        private const int colVersion = 12;
        private const int colProperties = 13;
        private const int colDateTime = 14;
        private const int colSize = 15;
        private const int colUser = 16;
        private const int colDeviceID = 17;
        private const int colCRC = 18;
        private const int colDoc = 19;
        private const int colDisplayName = 20;
        private const int colClaimNumber = 21;
        private const int colInsuredName = 22;
        private const int colFileNumber = 23;

        /// <summary>
        /// These are the maximum string lengths passed to the Column definitions. A length that is
        /// changed here does not change a column that already exists in a database.
        /// </summary>
        internal const int dbLengthStamp = 12;
        internal const int dbLengthDirectory = 8;
        internal const int dbLengthFrom = 40;
        /// <summary>
        /// A single length is shared by the srcapp and destapp columns.
        /// </summary>
        internal const int dbLengthApp = 30;
        internal const int dbLengthVersion = 50;
        internal const int dbLengthTo = 512;
        /// <summary>
        /// This length is also used as the size argument of the doc column.
        /// </summary>
        internal const int dbLengthProperties = 2048;
        internal const int dbLengthDeviceID = 64;
        internal const int dbLengthDisplayName = 64;
        internal const int dbLengthClaimNumber = 32;
        internal const int dbLengthInsuredName = 64;
        internal const int dbLengthFileNumber = 32;

        /// <summary>
        /// The layout is built on the first GetLayout call and then shared by every SmartObject
        /// instance. UpdateLayout reads indexes from it and, for version 20, temporarily changes
        /// the string case of its user column.
        /// </summary>
        private static TableLayout _layout;

        /// <summary>
        /// Returns the cached layout, creating it on first use, so every table object and every
        /// migration sees the same Column and Index instances.
        /// </summary>
        [NotNull]
        public static TableLayout GetLayout() {
            return _layout ?? (_layout = CreateTableLayout());
        }

        /// <summary>
        /// Builds the column list and the index list. UpdateLayout refers to indexes by position
        /// (Indexes[1]–[4], [6] and [7]), so the index array order must stay fixed. Only i0
        /// (instance and stamp) is unique. The other indexes lead with instance and/or device_id,
        /// the columns most queries filter on. The user_code column carries StringCaseEnum.Upper,
        /// which the version 20 migration relies on.
        /// </summary>
        [NotNull]
        private static TableLayout CreateTableLayout() {

            // Columns
            Column[] columns = {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("stamp", Column.DataTypeEnum.String, false, dbLengthStamp, 0, false, true, null, StringCaseEnum.Unknown),
                new Column("box", Column.DataTypeEnum.String, true, 1, 0, true),
                new Column("auto", Column.DataTypeEnum.Boolean, false, 0, 0),
                new Column("send", Column.DataTypeEnum.Boolean, false, 0, 0),
                new Column("directory", Column.DataTypeEnum.String, true, dbLengthDirectory, 0),
                new Column("from_", Column.DataTypeEnum.String, true, dbLengthFrom, 0),
                new Column("to_", Column.DataTypeEnum.String, true, dbLengthTo, 0),
                new Column("type", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("options", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("srcapp", Column.DataTypeEnum.String, true, dbLengthApp, 0),
                new Column("destapp", Column.DataTypeEnum.String, true, dbLengthApp, 0),
                new Column("version", Column.DataTypeEnum.String, true, dbLengthVersion, 0),
                new Column("properties", Column.DataTypeEnum.String, true, dbLengthProperties, 0),
                new Column("datetime", Column.DataTypeEnum.DateTime, false, 0, 0),
                new Column("size_", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("user_code", Column.DataTypeEnum.String, false, 256, 0, false, true, null, StringCaseEnum.Upper),
                new Column("device_id",	Column.DataTypeEnum.String, true, dbLengthDeviceID, 0),
                new Column("crc", Column.DataTypeEnum.Integer, false, 0, 0, false, true, "0"),
                Column.XactDocColumn("doc", true, dbLengthProperties),
                new Column("display_name", Column.DataTypeEnum.String, true, dbLengthDisplayName, 0),
                new Column("claim_number", Column.DataTypeEnum.String, true, dbLengthClaimNumber, 0),
                new Column("insured_name", Column.DataTypeEnum.String, true, dbLengthInsuredName, 0),
                new Column("file_number", Column.DataTypeEnum.String, true, dbLengthFileNumber, 0)
            };

            // Indexes (only make i0 unique)
            Index[] indexes = {
				new Index("i0", new[]{ columns[0], columns[1] }, true, true),
				new Index("i1", new[]{ columns[0], columns[17], columns[2], columns[16], columns[7] }, false, false),
				new Index("i2", new[]{ columns[0], columns[17], columns[8], columns[2] }, false, false),
				new Index("i3", new[]{ columns[0], columns[17], columns[4], columns[16] }, false, false),
				new Index("i4", new[]{ columns[0], columns[17], columns[16] }, false, false),
				new Index("i5", new[]{ columns[17], columns[2], columns[0] }, false, false),
				new Index("i6", new[]{ columns[0], columns[18], columns[2] }, false, false),
				new Index("i7", new[]{ columns[0], columns[17], columns[2], columns[16], columns[6] }, false, false)
			};

            // The columns and indexes are combined into the layout under the physical table name
            // "smart_objects".
            return new TableLayout("smart_objects", columns, indexes);
        }

        /// <summary>
        /// Every table object is built from the shared layout returned by GetLayout.
        /// </summary>
        public SmartObject([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables) { }
        public SmartObject([NotNull] SmartObject table) : base(table) { }
        /// <summary>
        /// A copy is produced through the copy constructor, so the copy shares the same static
        /// layout.
        /// </summary>
        public override ITable ConstructCopy() { return new SmartObject(this); }

        /// <summary>
        /// Tells the base table that column 0 holds the instance number. The base class uses it
        /// together with the Instance value that ColumnValuesFromRecord writes.
        /// </summary>
        public override int InstanceColumn { get { return colInstance; } }

		/// <summary>
		/// Matches rows by CRC using FilterLevelEnum.All rather than the table's current
		/// FilterLevel. The match is also limited to box "I", so Delete(int crc) only removes rows
		/// in that box.
		/// </summary>
		[NotNull]
        private WhereConditions GetWhereConditions(int crc) {
            WhereConditions w = GetFilterConditions(FilterLevelEnum.All);
            w.And(new WhereCondition(colCRC, crc));
            w.And(new WhereCondition(colBox, "I"));
            return w;
        }

        /// <summary>
        /// Matches a single stamp under the current FilterLevel. Exists, Get, both Update overloads
        /// and Delete(string) all use this condition.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereConditions([NotNull] string stamp) {
            WhereConditions w = GetFilterConditions(FilterLevel);
            w.And(new WhereCondition(colStamp, stamp));
            return w;
        }

        /// <summary>
        /// Base filter plus a device_id condition compared with null. Most list and count queries
        /// start from this condition instead of the bare filter.
        /// </summary>
        [NotNull]
        private WhereConditions GetNonDeviceFilterConditions() {
            WhereConditions w = GetFilterConditions(FilterLevel);
            w.And(new WhereCondition(colDeviceID, null));
            return w;
        }

        /// <summary>
        /// Selects rows by their send flag. A null or empty user adds no user condition, so the
        /// query then spans all users.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereConditions(bool send, [CanBeNull] string user) {
            WhereConditions w = GetNonDeviceFilterConditions();
            w.And(new WhereCondition(colSend, send));
            if (!String.IsNullOrEmpty(user)) w.And(new WhereCondition(colUser, user));
            return w;
        }

        /// <summary>
        /// SmartObjectTypeEnum.All means no type condition. Any other value adds an equality test
        /// on the type column.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereConditions(bool send, SmartObjectTypeEnum type, [CanBeNull] string user) {
            WhereConditions w = GetWhereConditions(send, user);
            if (type != SmartObjectTypeEnum.All) w.And(new WhereCondition(colType, type));
            return w;
        }

        /// <summary>
        /// Builds the condition shared by GetCounts, GetRecs and the paged GetSelectionItems. Each
        /// box in boxes becomes its own condition, and these are OR-ed together. When user is set,
        /// the condition for a box also includes the user's received or sent criteria. The result
        /// is AND-ed with the device, type and property-exclusion conditions. An empty boxes
        /// sequence leaves groupBoxCondition null, so no box condition is added.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereConditions([CanBeNull] IEnumerable<string> boxes, [CanBeNull] string deviceID, [CanBeNull] string user, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, [CanBeNull] PropertyList propertyValuesToExclude) {

            // User condition for sent, posted (OD) items ... To : does not contain : "...@"
            // and ... user is blank or equals current user ...
            WhereConditions received = null;
            // received and sent stay null when user is empty. In that case the switch below adds
            // only the plain box equality.
            WhereConditions sent = null;
            if (!String.IsNullOrEmpty(user)) {
                // Example: for user "ABC" the patterns are '%@%' and 'ABC@%', each with its text
                // passed through SQLLikePhrase before the wildcards are added. received then
                // means: to_ is LIKE 'ABC@%', or to_ has no '@' and user_code is null, empty or
                // "ABC". sent applies the same test to from_.
                string toContains = '%' + SQLLikePhrase("@") + '%';
                string fromContains = SQLLikePhrase(user + '@') + '%';
                WhereConditions userCode = new WhereConditions(new WhereCondition(colUser, null));
                userCode.Or(new WhereCondition(colUser, String.Empty));
                userCode.Or(new WhereCondition(colUser, user));
                WhereConditions postedCondition = new WhereConditions(new WhereCondition(colTo, WhereCondition.CompareTypeEnum.NotLike, toContains));
                postedCondition.And(userCode);
                received = new WhereConditions(new WhereCondition(colTo, WhereCondition.CompareTypeEnum.Like, fromContains));
                received.Or(postedCondition);
                // A second userCode group is built for sent instead of reusing the one already
                // AND-ed into the received tree.
                userCode = new WhereConditions(new WhereCondition(colUser, null));
                userCode.Or(new WhereCondition(colUser, String.Empty));
                userCode.Or(new WhereCondition(colUser, user));
                WhereConditions receivedCondition = new WhereConditions(new WhereCondition(colFrom, WhereCondition.CompareTypeEnum.NotLike, toContains));
                receivedCondition.And(userCode);
                sent = new WhereConditions(new WhereCondition(colFrom, WhereCondition.CompareTypeEnum.Like, fromContains));
                sent.Or(receivedCondition);
            }
            // Box conditions are AND-ed onto the non-device filter, not onto the bare filter
            // conditions.
            WhereConditions w = GetNonDeviceFilterConditions();
            if (boxes != null) {
                WhereConditions groupBoxCondition = null;
                foreach (string box in boxes) {
                    WhereConditions boxCondition = new WhereConditions(new WhereCondition(colBox, box));
                    // "I" adds the received criteria and "S" the sent criteria. "O" adds the sent
                    // criteria and also excludes directory "DATACOL". Any other box accepts rows
                    // that match either received or sent.
                    switch (box) {
                        case "I":
                            if (received != null) boxCondition.And(received);
                            break;
                        case "O":
                            if (sent != null) boxCondition.And(sent);
                            boxCondition.And(new WhereCondition(colDirectory, WhereCondition.CompareTypeEnum.NotEqual, "DATACOL"));
                            break;
                        case "S":
                            if (sent != null) boxCondition.And(sent);
                            break;
                        default:
                            // sent and received are always set together (both only when user is
                            // non-empty), so checking sent alone is enough before copying
                            // received.
                            if (sent != null) {
                                WhereConditions post = new WhereConditions(received);
                                post.Or(sent);
                                boxCondition.And(post);
                            }
                            break;
                    }
                    if (groupBoxCondition == null) groupBoxCondition = new WhereConditions(boxCondition);
                    else groupBoxCondition.Or(boxCondition);
                }
                // When boxes is null and user is given, the code falls back to a plain user_code
                // equality instead of the received/sent logic.
                if (groupBoxCondition != null) w.And(groupBoxCondition);
            } else if (!String.IsNullOrEmpty(user)) w.And(new WhereCondition(colUser, user));
            if (deviceID != null) w.And(new WhereCondition(colDeviceID, deviceID));
            // Types are compared as their integer values through an InList condition.
            if (types != null) {
                List<int> typeValues = new List<int>();
                foreach (SmartObjectTypeEnum type in types) typeValues.Add((int) type);
                w.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.InList, typeValues.ToArray()));
            }
            // Excluded values are grouped by property name before any conditions are built.
            // Example: a=1, a=2 and b=3 give two conditions. The text between "a=" and a tab in
            // the properties column must not be "1" or "2". The text between "b=" and a tab must
            // not be "3".
            if (propertyValuesToExclude != null && propertyValuesToExclude.Count != 0) {
                Dictionary<string, List<string>> nameVals = new Dictionary<string, List<string>>();
                foreach (Property property in propertyValuesToExclude) {
                    List<string> valList;
                    if (!nameVals.TryGetValue(property.Name, out valList)) {
                        valList = new List<string>();
                        nameVals.Add(property.Name, valList);
                    }
                    valList.Add(property.Value);
                }
                WhereConditions c = new WhereConditions();
                foreach (KeyValuePair<string, List<string>> nameVal in nameVals) {
                    ModifiedColumn columnExpr = new ModifiedColumn(colProperties, ModifiedColumn.ModifyFunctionEnum.TextBetween, nameVal.Key + '=', "\t");
                    c.And(new WhereCondition(columnExpr, WhereCondition.CompareTypeEnum.NotInList, nameVal.Value.ToArray()));
                }
                w.And(c);
            }
            return w;
        }

        /// <summary>
        /// Converts every row, in order, into a new selection item. An empty row collection gives
        /// an empty list.
        /// </summary>
        [NotNull]
        private List<SmartObjectSelectionItem> RowsToItems([NotNull] DataRowCollection rows) {
            List<SmartObjectSelectionItem> items = new List<SmartObjectSelectionItem>();
            foreach (DataRow row in rows) {
                var item = new SmartObjectSelectionItem();
                FillItemFromRow(item, row);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Reads exactly the columns listed by GetSelectionItemColumns. A non-empty version column
        /// is folded into the properties string as a PropertyID.Version entry. Writes always store
        /// an empty version, so after an update the version lives only in whatever the record's
        /// Properties carry.
        /// </summary>
        private void FillItemFromRow([NotNull] SmartObjectSelectionItem item, DataRow row) {
            item.Stamp = GetColumnAsString(colStamp, row);
            item.Box = GetColumnAsString(colBox, row);
            item.Send = GetColumnAsBoolean(colSend, row);
            item.From = GetColumnAsString(colFrom, row);
            item.To = GetColumnAsString(colTo, row);
            item.Type = (SmartObjectTypeEnum)GetColumnAsInteger(colType, row);
            item.Properties = GetColumnAsString(colProperties, row);
            item.DateTime = GetColumnAsXDateTime(colDateTime, row);
            item.Size = GetColumnAsInteger(colSize, row);
            item.User = GetColumnAsString(colUser, row);
            item.Instance = GetColumnAsInteger(colInstance, row);
            string version = GetColumnAsString(colVersion, row);
            if (!String.IsNullOrEmpty(version)) {
                PropertyList properties = new PropertyList();
                properties.AddMore(item.Properties);
                properties.Add(new Property(PropertyID.Version, version));
                item.Properties = properties.ToString();
            }
            item.DocBytes = GetColumnAsBlob(colDoc, row);
        }

        /// <summary>
        /// Fills the item fields through FillItemFromRow, then adds the record-only columns. The
        /// display name, claim number, insured name and file number columns are not read back into
        /// the record.
        /// </summary>
        private void FillRecordFromRow([NotNull] SmartObjectRecord rec, DataRow row) {
            FillItemFromRow(rec, row);
            rec.Auto = GetColumnAsBoolean(colAuto, row);
            rec.Directory = GetColumnAsString(colDirectory, row);
            rec.Options = GetColumnAsInteger(colOptions, row);
            rec.SourceApp = GetColumnAsString(colSrcApp, row);
            rec.DestinationApp = GetColumnAsString(colDestApp, row);
            rec.DeviceID = GetColumnAsString(colDeviceID, row);
            rec.CRC = GetColumnAsInteger(colCRC, row);
        }

        private bool GetRecords([NotNull] WhereConditions where, out SmartObjectRecord[] records) {
            return GetRecords(where, null, out records);
        }

        /// <summary>
        /// records stays null when the query fails. A successful query that matches nothing gives
        /// an empty array and returns true. Callers such as Get rely on that difference.
        /// </summary>
        private bool GetRecords([NotNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy, out SmartObjectRecord[] records) {
            records = null;
            int[] cols = { colStamp, colBox, colAuto, colSend, colDirectory, colFrom, colTo, colType, colOptions, colSrcApp, colDestApp, colVersion, colProperties, colDateTime, colSize, colUser, colDeviceID, colCRC, colInstance, colDoc };
            DataRowCollection rows;
            if (!GetDataRows(cols, where, orderBy, out rows)) return false;
            List<SmartObjectRecord> recs = new List<SmartObjectRecord>();
            foreach (DataRow row in rows) {
                SmartObjectRecord rec = new SmartObjectRecord();
                FillRecordFromRow(rec, row);
                recs.Add(rec);
            }
            records = recs.ToArray();
            return true;
        }

        /// <summary>
        /// Keeps only the newest maxItemCount rows for one box and user. Rows are ordered by
        /// datetime with the descending flag set, and every row from index maxItemCount onward is
        /// deleted through Delete(stamp). Example: with maxItemCount 50 and 53 matching rows, rows
        /// 50 to 52 (the three oldest) are removed. Nothing happens when box or user is empty or
        /// when maxItemCount is zero or less.
        /// </summary>
        private void RemoveOldItems(int maxItemCount, string box, string user) {
            WhereConditions where = GetNonDeviceFilterConditions();
            if (!String.IsNullOrEmpty(box) && !String.IsNullOrEmpty(user) && maxItemCount > 0) {
                where.And(new WhereCondition(colBox, box));
                where.And(new WhereCondition(colUser, user));
                DataRowCollection rows;
                int[] columns = { colStamp, colBox, colDateTime, colUser };
                OrderBy orderBy = new OrderBy(colDateTime, true);
                if (GetDataRows(columns, where, new OrderBy[] { orderBy }, out rows) && rows.Count > 0) {
                    for (int i = maxItemCount; i < rows.Count; ++i) {
                        string stamp = GetColumnAsString(colStamp, rows[i]);
                        // Delete(stamp) also deletes the stamp's entry in SmartObjectFile, so
                        // trimming removes stored files as well as rows.
                        if (!String.IsNullOrEmpty(stamp)) Delete(stamp);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the column values for Add and Update. The instance column comes from this table's
        /// Instance, not from record.Instance. The version column is always written as an empty
        /// string, and the four search columns go through TruncateIfNeeded. The stamp column is
        /// included, so Update(stamp, record) also writes record.Stamp into the matched row.
        /// </summary>
        [NotNull]
        private ColumnValue[] ColumnValuesFromRecord([NotNull] SmartObjectRecord record) {

            return new[] {
                new ColumnValue(colInstance, Instance), new ColumnValue(colStamp, record.Stamp), new ColumnValue(colBox, record.Box),
                new ColumnValue(colAuto, record.Auto), new ColumnValue(colSend, record.Send), new ColumnValue(colDirectory, record.Directory), new ColumnValue(colFrom, record.From),
                new ColumnValue(colTo, record.To), new ColumnValue(colType, record.Type), new ColumnValue(colOptions, record.Options), new ColumnValue(colSrcApp, record.SourceApp),
                new ColumnValue(colDestApp, record.DestinationApp), new ColumnValue(colVersion, String.Empty), new ColumnValue(colProperties, record.Properties), new ColumnValue(colDateTime, record.DateTime),
                new ColumnValue(colSize, record.Size), new ColumnValue(colUser, record.User),
                new ColumnValue(colDeviceID, record.DeviceID), new ColumnValue(colCRC, record.CRC),
                new ColumnValue(colDoc, record.DocBytes), new ColumnValue(colDisplayName, TruncateIfNeeded(record.DisplayName, colDisplayName)), new ColumnValue(colClaimNumber, TruncateIfNeeded(record.ClaimNumber, colClaimNumber)),
                new ColumnValue(colInsuredName, TruncateIfNeeded(record.InsuredName, colInsuredName)), new ColumnValue(colFileNumber, TruncateIfNeeded(record.FileNumber, colFileNumber))
            };

        }

		/// <summary>
		/// Lists the columns that FillItemFromRow reads. Adding a field to FillItemFromRow requires
		/// adding its column here, or the paged and unpaged selection queries will not fetch it.
		/// </summary>
		[NotNull]
        private static int[] GetSelectionItemColumns() {
            return new[] {
				colStamp, colBox, colSend, colFrom, colTo, colType, colProperties, colDateTime, colSize, colUser, colVersion, colInstance, colDoc
			};
        }

        /// <summary>
        /// Locks go through the shared CoreTables.Locks table under the fixed code "SMT", with the
        /// stamp as the key. lockedBy comes back from that table.
        /// </summary>
        public bool Lock([NotNull] string stamp, LockTypeEnum lockType, [NotNull] string owner, [NotNull] out string[] lockedBy) {
            return CoreTables.Locks.Lock("SMT", stamp, lockType, owner, out lockedBy);
        }

        public bool IsLocked([NotNull] string stamp, LockTypeEnum minLockType) {
            return CoreTables.Locks.IsLocked("SMT", stamp, minLockType);
        }

        public bool Unlock([NotNull] string stamp) {
            return CoreTables.Locks.Unlock("SMT", stamp);
        }

        /// <summary>
        /// Counts stamp values under the current FilterLevel. Any count above zero means the stamp
        /// exists.
        /// </summary>
        public bool Exists([NotNull] string stamp) {
            return Count(GetWhereConditions(stamp), colStamp) > 0;
        }

        /// <summary>
        /// Inserts a new row with the table's current Instance. Uniqueness is enforced by index i0
        /// on instance and stamp.
        /// </summary>
        public bool Add([NotNull] SmartObjectRecord record) {
            return Insert(ColumnValuesFromRecord(record));
        }

        /// <summary>
        /// Returns false both when the query fails and when no row matches. Otherwise it returns
        /// the first matching record.
        /// </summary>
        public bool Get(string stamp, out SmartObjectRecord record) {
            record = null;
            SmartObjectRecord[] records;
            if (!GetRecords (GetWhereConditions(stamp), out records)) return false;
            if (records.Length == 0) return false;
            record = records[0];
            return true;
        }

        public bool Update([NotNull] string stamp, [NotNull] SmartObjectRecord record) {
            return Update(stamp, record, false, 0);
        }

        /// <summary>
        /// The update counts as successful only when exactly one row changes. Trimming old items
        /// runs whether or not the update succeeded, using the record's box and user.
        /// </summary>
        public bool Update([NotNull] string stamp, [NotNull] SmartObjectRecord record, bool removeOldItems, int maxItemCount) {
            bool updated = Update(ColumnValuesFromRecord(record), GetWhereConditions(stamp)) == 1;
            if (removeOldItems && maxItemCount > 0) RemoveOldItems(maxItemCount, record.Box, record.User);
            return updated;
        }

        /// <summary>
        /// Counts rows grouped by box and type under the same conditions as the paged selection,
        /// and builds a nested map of box to type to count. Rows with a null box are skipped.
        /// Counts are added with +=, so repeated box and type pairs accumulate. The count is read
        /// through the aggregate column's alias.
        /// </summary>
        public bool GetCounts([CanBeNull] IEnumerable<string> boxes, [CanBeNull] string deviceID, [CanBeNull] string user, [CanBeNull] string xnAddress, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, [CanBeNull] PropertyList propertyValuesToExclude, 
            [NotNull] out BoxTypeCountList counts) {

            counts = new BoxTypeCountList();
            int[] groupColumns = { colBox, colType };
            // The stamp column is the one counted. Grouping is done on box and type.
            const int COUNT = colStamp;
            AggregateColumn countColumn = new AggregateColumn(COUNT, AggregateFunctionEnum.Count);
            WhereConditions where = GetWhereConditions(boxes, deviceID, user, types, propertyValuesToExclude);
            DataRowCollection rows;
            if (!GetAggregateDataRows(groupColumns, countColumn, where, null, out rows)) return false;
            foreach (DataRow row in rows) {
                if (row == null) continue;
                string box = GetColumnAsString(colBox, row);
                if (box == null) continue;
                SmartObjectTypeEnum type = (SmartObjectTypeEnum) GetColumnAsInteger(colType, row);
                Dictionary<SmartObjectTypeEnum, int> typesCount;
                if (!counts.TryGetValue(box, out typesCount)) {
                    typesCount = new Dictionary<SmartObjectTypeEnum, int>();
                    counts.Add(box, typesCount);
                }
                if (!typesCount.ContainsKey(type)) typesCount.Add(type, 0);
                typesCount[type] += DbUtils.ObjectToInteger(row[countColumn.Alias]);
            }
            return true;
        }

        /// <summary>
        /// A database delete that removes zero rows still counts as success, and the matching
        /// SmartObjectFile entry is then deleted. The file delete is skipped when the row delete
        /// returns a negative value.
        /// </summary>
        public bool Delete([NotNull] string stamp) {
            int numberDeleted = Delete(GetWhereConditions(stamp));
            return numberDeleted >= 0 && CoreTables.SmartObjectFile.Delete(stamp, null);
        }

        /// <summary>
        /// Returns false when no inbox row has this CRC, and in that case orphan cleanup in
        /// SmartObjectFileTable is skipped. When rows are removed, the result depends on orphan
        /// cleanup.
        /// </summary>
        public bool Delete(int crc) {
            return Delete(GetWhereConditions(crc)) > 0 && CoreTables.SmartObjectFileTable.DeleteOrphans();
        }

        /// <summary>
        /// Delete runs on the calling thread. The finished result is then handed to
        /// SysAction.RunAction along with onComplete.
        /// </summary>
        public void DeleteAsync([NotNull] string stamp, [CanBeNull] Action<bool> onComplete) {
			SysAction.RunAction (onComplete, Delete (stamp));
        }

        /// <summary>
        /// Returns rows that have send set, have no device, and belong to the given user or to all
        /// users when user is empty. They are ordered by datetime with the descending flag cleared.
        /// </summary>
        public bool GetSendRecords(string user, out SmartObjectRecord[] records) {
            return GetRecords(GetWhereConditions(true, user), new[] {new OrderBy(colDateTime, false)}, out records);
        }

        public bool GetSendRecords(string user, SmartObjectTypeEnum type, out SmartObjectRecord[] records) {
            return GetRecords(GetWhereConditions(true, type, user), new[] {new OrderBy(colDateTime, false)}, out records);
        }

        /// <summary>
        /// Reports whether any outstanding send row exists for the user, under the same conditions
        /// as GetSendRecords.
        /// </summary>
        public bool HasSendItems(string user) {
            return Count(GetWhereConditions(true, user), colStamp) > 0;
        }

        /// <summary>
        /// Runs the shared box, user and type condition with no device filter and no property
        /// exclusions.
        /// </summary>
        public bool GetRecs([CanBeNull] string user, [CanBeNull] IEnumerable<string> boxes, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, out SmartObjectRecord[] records) {
			return GetRecords (GetWhereConditions (boxes, null, user, types, null), out records);
        }

        /// <summary>
        /// Finds inbox rows of one instance whose properties contain "xnid=" followed by the given
        /// value. This is a substring LIKE match, so xnid "12" also matches a stored "xnid=123".
        /// </summary>
        public bool GetSmartObjectsFor(string xnid, int instance, out SmartObjectRecord[] records) {
            WhereConditions where = GetNonDeviceFilterConditions();
            where.And(new WhereCondition(colBox, "I"));
            where.And(new WhereCondition(colInstance, instance));
            where.And(new WhereCondition(colProperties, WhereCondition.CompareTypeEnum.Like, "%" + SQLLikePhrase("xnid=" + xnid) + "%"));
            return GetRecords(where, out records);
        }

        /// <summary>
        /// Handles every pending ("P") row. With moveToInbox, the rows are moved to box "I" with
        /// directory "INBOX". Otherwise they are deleted and orphaned files are cleaned up. Zero
        /// affected rows still counts as success.
        /// </summary>
        public bool FinalizePending(bool moveToInbox) {
            WhereConditions where = GetNonDeviceFilterConditions();
            where.And(new WhereCondition(colBox, "P"));
            if (moveToInbox) {
                ColumnValue[] columnValues = {new ColumnValue(colBox, "I"), new ColumnValue(colDirectory, "INBOX")};
                return Update(columnValues, where) >= 0;
            }
            return Delete(where) >= 0 && CoreTables.SmartObjectFileTable.DeleteOrphans();
        }

        [CanBeNull]
        public List<SmartObjectSelectionItem> GetSelectionItems([CanBeNull] string box, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types) {
            // A null box means no box condition. A single box is wrapped in a list and passed to
            // the paged overload with no query parameters, so no paging is applied.
            return GetSelectionItems(box == null ? null : new List<string> {box}, null, null, null, types, null, null);
        }

		/// <summary>
		/// Maps a sort column choice to a column position. Any value not listed falls back to the
		/// stamp column.
		/// </summary>
		private static int ColumnEnumToInt ([CanBeNull] SmartObjectColumnEnum columnEnum) {
			switch (columnEnum) {
				case SmartObjectColumnEnum.Box: return colBox;
				case SmartObjectColumnEnum.DateTime: return colDateTime;
				case SmartObjectColumnEnum.From: return colFrom;
				case SmartObjectColumnEnum.Send: return colSend;
				case SmartObjectColumnEnum.Size: return colSize;
				case SmartObjectColumnEnum.To: return colTo;
				case SmartObjectColumnEnum.Type: return colType;
				case SmartObjectColumnEnum.User: return colUser;
				case SmartObjectColumnEnum.DisplayName: return colDisplayName;
				case SmartObjectColumnEnum.ClaimNumber: return colClaimNumber;
				case SmartObjectColumnEnum.InsuredName: return colInsuredName;
				case SmartObjectColumnEnum.FileNumber: return colFileNumber;
				default: return colStamp;
			}
		}

        [CanBeNull]
        public List<SmartObjectSelectionItem> GetSelectionItems([CanBeNull] WhereConditions where) {
            DataRowCollection rows;
            return GetDataRows(GetSelectionItemColumns(), where, null, out rows) && rows != null ? RowsToItems(rows) : null;
        }

        [CanBeNull]
        public List<SmartObjectSelectionItem> GetSelectionItems([CanBeNull] IEnumerable<string> boxes, [CanBeNull] string deviceID, [CanBeNull] string user, [CanBeNull] string xnAddress, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, 
				[CanBeNull] PropertyList propertyValuesToExclude, [CanBeNull] SmartObjectPagedQueryParams queryParams) {

            // The base condition is built first. Without queryParams the query runs unpaged and
            // unordered, and TotalRows is not set.
            WhereConditions where = GetWhereConditions(boxes, deviceID, user, types, propertyValuesToExclude);
			if (queryParams == null) return GetSelectionItems (where);
			// Search text is matched anywhere in the field. from_ is searched only when the inbox
			// is requested or boxes is null. to_ is searched when "S" or "O" is requested or boxes
			// is null. The four display columns are always searched. These tests are OR-ed
			// together and AND-ed onto the base condition.
			if (!String.IsNullOrEmpty (queryParams.SearchString)) {
				string searchString = '%' + SQLLikePhrase (queryParams.SearchString) + '%';
				WhereConditions condition = new WhereConditions ();
				if (boxes == null || boxes.Contains ("I")) {
					condition.Or (new WhereCondition (colFrom, WhereCondition.CompareTypeEnum.Like, searchString));
				}
				if (boxes == null || boxes.Contains ("S") || boxes.Contains ("O")) {
					condition.Or (new WhereCondition (colTo, WhereCondition.CompareTypeEnum.Like, searchString));
				}
				condition.Or (new WhereCondition (colDisplayName, WhereCondition.CompareTypeEnum.Like, searchString));
				condition.Or (new WhereCondition (colClaimNumber, WhereCondition.CompareTypeEnum.Like, searchString));
				condition.Or (new WhereCondition (colInsuredName, WhereCondition.CompareTypeEnum.Like, searchString));
				condition.Or (new WhereCondition (colFileNumber, WhereCondition.CompareTypeEnum.Like, searchString));
				where.And (condition);
			}
			// An OrderBy of 0 means no ordering. Otherwise the chosen column is sorted in the
			// direction given by queryParams.Descending.
			OrderBy[] orderBy = queryParams.OrderBy == 0 ? null : 
				new OrderBy[] { new OrderBy (ColumnEnumToInt (queryParams.OrderBy), queryParams.Descending) };
			DataRowCollection rows;
			if (!GetDataRows (GetSelectionItemColumns (), where, orderBy, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null) return null;
			// TotalRows is counted with the same where condition, including the search, but
			// without paging. It is set only after the page query succeeds, so it gives the full
			// number of matches for pagers.
			queryParams.TotalRows = Count (where, -1);
			return RowsToItems (rows);
        }

        [CanBeNull]
        public List<SmartObjectSelectionItem> GetSelectionItems([CanBeNull] string box, [CanBeNull] string deviceID, int instance) {
            WhereConditions where = new WhereConditions();
            if (box != null) where.And(new WhereCondition(colBox, box));
            if (deviceID != null) where.And(new WhereCondition(colDeviceID, deviceID));
            if (instance != -1) where.And(new WhereCondition(colInstance, instance));
            DataRowCollection rows;
            return GetDataRows(GetSelectionItemColumns(), where, null, out rows) && rows != null ? RowsToItems(rows) : null;
        }

        /// <summary>
        /// Runs synchronously. ToList forces Delete to run for every stamp, and only stamps whose
        /// Delete returned true are passed to onComplete.
        /// </summary>
        public void DeleteListAsync(IEnumerable<string> stamps, Action<IEnumerable<string>> onComplete) {
            List<string> deleted = stamps.Where(Delete).ToList();
            if (onComplete != null) onComplete(deleted);
        }

        public void GetCountsAsync([CanBeNull] IEnumerable<string> boxes, [CanBeNull] string deviceID, [CanBeNull] string user, [CanBeNull] string xnAddress, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, 
            [CanBeNull] PropertyList propertyValuesToExclude, Action<bool, BoxTypeCountList> onComplete) {

            // With no callback the counts are never computed.
            if (onComplete == null) return;
            BoxTypeCountList counts;
            bool successful = GetCounts(boxes, deviceID, user, xnAddress, types, propertyValuesToExclude, out counts);
            onComplete(successful, counts);
        }

        public void GetRecsAsync([CanBeNull] string user, [CanBeNull] IEnumerable<string> boxes, [CanBeNull] IEnumerable<SmartObjectTypeEnum> types, 
            Action<bool, ObservableCollection<SmartObjectRecord>> onComplete) {

            SmartObjectRecord[] records;
            bool successful = GetRecs(user, boxes, types, out records);
			// When GetRecs failed, an empty collection is passed along with the failure
			// result.
			SysAction.RunAction (onComplete, successful, new ObservableCollection<SmartObjectRecord> (records ?? new SmartObjectRecord[0]));
        }

        /// <summary>
        /// Applies the migration for one layout version. Versions with no case return true without
        /// doing anything. updateLayout covers schema changes and updateData covers row changes, so
        /// a caller can run each phase separately. reason is set by whichever step fails.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason) {
            reason = null;
            switch (layoutVersion) {
                // Version 12 adds the crc column and index i6, which covers instance, crc and box.
                case 12: {
                    if (updateLayout) {
                        if (!base.AddNewColumns(new[] { colCRC }, out reason)) return false;
                        if (!base.CreateIndex(_layout.Indexes[6])) {
                            reason = RS.COULD_NOT_CREATE_INDEX;
                            return false;
                        }
                    }
                } break;
                // Version 13 adds the doc column.
                case 13: {
                    if (updateLayout) {
                        if (!base.AddNewColumns(new[] { colDoc }, out reason)) return false;
                    }
                } break;
                // Version 14 builds indexes i1 to i4 and i6 through CreateIndexes, then builds i7
                // through CreateIndex. The first failure stops the sequence and leaves any
                // remaining indexes uncreated.
                case 14: {
                    if (updateLayout) {
                        if (!base.CreateIndexes(new[] { _layout.Indexes[1] }, true, out reason)) return false;
                        if (!base.CreateIndexes(new[] { _layout.Indexes[2] }, true, out reason)) return false;
                        if (!base.CreateIndexes(new[] { _layout.Indexes[3] }, true, out reason)) return false;
                        if (!base.CreateIndexes(new[] { _layout.Indexes[4] }, true, out reason)) return false;
                        if (!base.CreateIndexes(new[] { _layout.Indexes[6] }, true, out reason)) return false;
                        if (!base.CreateIndex(_layout.Indexes[7])) {
                            reason = RS.COULD_NOT_CREATE_INDEX;
                            return false;
                        }
                    }
                } break;
                // Version 20 switches the shared user column to Upper while UserToUpper runs. The
                // finally block restores the previous case even if the update fails or throws.
                case 20: {
                    if (updateData) {
                        Column column = _layout.Columns[colUser];
                        StringCaseEnum storedCase = column.StringCase;
                        column.SetStringCase(StringCaseEnum.Upper);
                        try {
                            if (!UserToUpper(out reason)) return false;
                        } finally {
                            column.SetStringCase(storedCase);
                        }
                    }
                } break;
                // Version 27 adds the four search columns and then fills them from each row's
                // properties. The data step assumes the columns already exist.
                case 27: {
                    if (updateLayout) {
                        if (!base.AddNewColumns(new[] { colDisplayName, colClaimNumber, colInsuredName, colFileNumber }, out reason)) return false;
                    }
                    if (updateData) {
                        if (!CopyPropertiesToNewColumns(out reason)) return false;
                    }
                } break;
            }
            return true;
        }

        /// <summary>
        /// Upper-cases user_code only in rows where it differs from its upper-case form, so rows
        /// that are already upper case are not rewritten. A negative update result is a failure,
        /// while zero changed rows is success.
        /// </summary>
        private bool UserToUpper([CanBeNull] out string reason) {
            ModifiedColumn modifiedColumn = new ModifiedColumn(colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
            ColumnValue[] columnValues = { new ColumnValue(colUser, modifiedColumn)};
            WhereConditions whereConditions = new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.NotEqual, modifiedColumn));
            if (Update(columnValues, whereConditions) < 0) {
				reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Fills display_name, claim_number, insured_name and file_number for rows where both
        /// display_name and claim_number are null. Rows from every instance are included, because
        /// the condition does not start from the filter conditions. Each row is updated by its own
        /// instance and stamp. The first failed update stops the loop and reports that row.
        /// </summary>
        private bool CopyPropertiesToNewColumns([CanBeNull] out string reason) {
            int[] columns = { colInstance, colStamp, colType, colProperties };
            WhereConditions where = new WhereConditions(new WhereCondition(colDisplayName, null));
            where.And(new WhereCondition(colClaimNumber, null));
            DataRowCollection rows;
            if (!GetDataRows(columns, where, null, out rows) || rows == null) {
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
                return false;
            }
            // base.Instance is saved here and restored in finally, whatever happens while the loop
            // updates rows from different instances.
            int origInstance = base.Instance;
            try {
                foreach (DataRow row in rows) {
                    int instance = GetColumnAsInteger(colInstance, row);
                    string stamp = GetColumnAsString(colStamp, row);
                    SmartObjectTypeEnum type = (SmartObjectTypeEnum) GetColumnAsInteger(colType, row);
                    // The properties text is parsed into a PropertyList. The display name is
                    // derived from the row's type and its properties. The other three values are
                    // read directly by property ID.
                    PropertyList props = new PropertyList(GetColumnAsString(colProperties, row, false));
                    ColumnValue[] columnValues = {
                        new ColumnValue(colDisplayName, SmartObjectSelectionItem.GetDisplayName(type, props)),
                        new ColumnValue(colClaimNumber, props.GetValue(PropertyID.ClaimNum)),
                        new ColumnValue(colInsuredName, props.GetValue(PropertyID.InsuredName)),
                        new ColumnValue(colFileNumber, props.GetValue(PropertyID.FileNum))
                    };
                    where = new WhereConditions(new WhereCondition(colInstance, instance));
                    where.And(new WhereCondition(colStamp, stamp));
                    if (Update(columnValues, where) < 0) {
						reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), String.Format("{0}|{1}", instance, stamp));
                        return false;
                    }
                }
            } finally {
                base.Instance = origInstance;
            }
            reason = null;
            return true;
        }
    }
}
