/*
 * Maps rows of the blob_files table to BlobFileRecord objects and back, keyed by setup flag, file
 * name and priority. Every query except GetOldCurrentRecs and GetRecsForBackup builds its
 * conditions through one of the two GetWhereConditions overloads, which start from the base
 * filter, always add the setup flag, and add file and priority only when given, with -1 meaning
 * any priority. Reads select GetRecColumns and convert with RowToRec, while writes build values
 * with GetColumnValuesFromRec. MoveToTopPriority needs its two updates in order: the chosen row is
 * parked at -1, then every lower priority is shifted up by one.
 */
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class BlobFilesPrevious : SimpleTable, Core.Interface.ITables.IBlobFiles
    {
        /// <summary>
        /// These indices must match the order of the columns array in GetLayout, because they
        /// address both the layout and the ColumnValue arrays written back.
        /// </summary>
        private const int colSetup = 0;
        private const int colFile = 1;
        private const int colPriority = 2;
        private const int colDirectory = 3;
        private const int colCurrent = 4;
        private const int colModified = 5;

        internal const int dbLengthFile = 128;
        internal const int dbLengthDirectory = 256;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Reordering these entries changes the position each col* constant refers to and
            // breaks every read and write that uses them.
            var columns = new[]
            {
                new Column("setup", Column.DataTypeEnum.Boolean, false, 0, 0),
                new Column("file", Column.DataTypeEnum.String, false, dbLengthFile, 0, false, true, null, StringCaseEnum.Fixed),
                new Column("priority", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("directory", Column.DataTypeEnum.String, true, dbLengthDirectory, 0),
                new Column("current", Column.DataTypeEnum.Boolean, true, 0, 0),
                new Column("modified", Column.DataTypeEnum.XDateTime, true, 0, 0),
            };
            // The i0 index is built over setup, file and priority, the same three values the
            // single-record lookups filter on.
            var uniqueColumns = new[]
            {
                columns[colSetup],
                columns[colFile],
                columns[colPriority],
            };
            var indexes = new[] 
            {
                new Index("i0", uniqueColumns, true, true),
            };
            return new TableLayout("blob_files", columns, indexes);
        }

        internal BlobFilesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }

        /// <summary>
        /// A null file and a priority of -1 act as wildcards, so (false, null, -1) matches every
        /// non-setup row within the base filter.
        /// </summary>
        [NotNull]
        internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] string file, int priority)
        {
            var whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colSetup, isSetup));
            if (file != null)
                whereConditions.And(new WhereCondition(colFile, file));
            if (priority != -1)
                whereConditions.And(new WhereCondition(colPriority, priority));
            return whereConditions;
        }

        /// <summary>
        /// A null list adds no file condition. Without useLike, an InList condition matches exact
        /// names only. With useLike, each name also matches itself plus a dot followed by anything,
        /// so "est" matches "est" and "est.zip" but not "estimate".
        /// </summary>
        [NotNull]
        internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] List<string> files, int priority, bool useLike)
        {
            var whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colSetup, isSetup));
            if (files != null)
            {
                if (useLike)
                {
                    // The alternatives are collected in their own group and ANDed as one unit, so
                    // they combine only with each other and not with the setup or filter
                    // conditions.
                    var orConditions = new WhereConditions();
                    foreach (var file in files)
                    {
                        orConditions.Or(new WhereCondition(colFile, file));
                        orConditions.Or(new WhereCondition(colFile, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(file + '.') + '%'));
                    }
                    whereConditions.And(orConditions);
                }
                else
                    whereConditions.And(new WhereCondition(colFile, WhereCondition.CompareTypeEnum.InList, files.ToArray()));
            }

            if (priority != -1)
                whereConditions.And(new WhereCondition(colPriority, priority));
            return whereConditions;
        }

        /// <summary>
        /// Selects exactly the six columns that RowToRec reads.
        /// </summary>
        [NotNull]
        private static int[] GetRecColumns()
        {
            return new[] { colSetup, colFile, colPriority, colDirectory, colCurrent, colModified };
        }

        /// <summary>
        /// A null row gives a null record rather than an exception.
        /// </summary>
        [CanBeNull]
        private BlobFileRecord RowToRec([CanBeNull] DataRow row)
        {
            return row != null ? 
                new BlobFileRecord
                {
                    IsSetup = GetColumnAsBoolean(colSetup, row),
                    File = GetColumnAsString(colFile, row),
                    Priority = GetColumnAsInteger(colPriority, row),
                    Directory = GetColumnAsString(colDirectory, row),
                    IsCurrent = GetColumnAsBoolean(colCurrent, row),
                    LastModified = GetColumnAsXDateTime(colModified, row),
                } : null;
        }

        /// <summary>
        /// All six columns are written, including the key columns, so an update can move a row to
        /// another setup flag, file or priority.
        /// </summary>
        [NotNull]
        private static ColumnValue[] GetColumnValuesFromRec([NotNull] BlobFileRecord rec)
        {
            return new[]
            {
				new ColumnValue(colSetup,     rec.IsSetup),
				new ColumnValue(colFile,      rec.File),
				new ColumnValue(colPriority,  rec.Priority),
				new ColumnValue(colDirectory, rec.Directory),
				new ColumnValue(colCurrent,   rec.IsCurrent),
				new ColumnValue(colModified,  rec.LastModified),
			};
        }

        /// <summary>
        /// True when at least one row matches; a null file or priority -1 widens the match.
        /// </summary>
        public bool Exists(bool isSetup, [CanBeNull] string file, int priority)
        {
            return Count(GetWhereConditions(isSetup, file, priority), 1) > 0;
        }

        /// <summary>
        /// With wildcards several rows can match, and because no order is given, only the first one
        /// returned is converted. Query failure and no match both give false with a null record.
        /// </summary>
        public bool Get(bool isSetup, [CanBeNull] string file, int priority, [CanBeNull] out BlobFileRecord rec)
        {
            rec = null;
            System.Data.DataRowCollection rows;
            var success = false;
            if (GetDataRows(GetRecColumns(), GetWhereConditions(isSetup, file, priority), null, out rows) && rows.Count > 0)
            {
                rec = RowToRec(rows[0]);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Returns null only when the query fails; no matching rows give an empty list.
        /// </summary>
        [CanBeNull]
        private List<BlobFileRecord> GetRecs([CanBeNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy)
        {
            System.Data.DataRowCollection rows;
            if (!GetDataRows(GetRecColumns(), where, orderBy, out rows))
                return null;

            var recs = new List<BlobFileRecord>();
            foreach (DataRow row in rows)
                recs.Add(RowToRec(row));
            return recs;
        }

        /// <summary>
        /// Rows are sorted by file and then by priority within each file.
        /// </summary>
        [CanBeNull]
        public List<BlobFileRecord> GetRecs(bool isSetup, [CanBeNull] List<string> files, bool useLike)
        {
            var orderBy = new[]
            {
                new OrderBy(colFile, true),
                new OrderBy(colPriority, false), 
            };
            return GetRecs(GetWhereConditions(isSetup, files, -1, useLike), orderBy);
        }

        /// <summary>
        /// Starts from fresh WhereConditions instead of GetFilterConditions, so the base filter is
        /// not applied here.
        /// </summary>
        [CanBeNull]
        public List<BlobFileRecord> GetOldCurrentRecs(XWDateTime olderThan, string currentPath)
        {
            // Select those recs that are 'current', not setup, older than a certain date
            // and located in the current bm database directory
            var where = new WhereConditions(new WhereCondition(colCurrent, true));
            where.And(new WhereCondition(colSetup, false));
            where.And(new WhereCondition(colModified, WhereCondition.CompareTypeEnum.LessThan, olderThan));
            // Matches the directory itself or anything beneath it with either separator: for a
            // path "D:\db", the rows "D:\db", "D:\db\x" and "D:/db/x" match, but "D:\dbx" does
            // not.
            var whereDir = new WhereConditions(new WhereCondition(colDirectory, currentPath));
            whereDir.Or(new WhereCondition(colDirectory, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(currentPath + '\\') + '%'));
            whereDir.Or(new WhereCondition(colDirectory, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(currentPath + '/') + '%'));
            where.And(whereDir);

            // Do not order by priority because the records are sorted, alphabetically by filename, in the
            // calling method
            return GetRecs(where, null);
        }

        /// <summary>
        /// Excludes a whole file as soon as any of its non-setup rows has current set to false.
        /// Example: if file A has priority 0 current and priority 1 not current, no row of A is
        /// returned, while a file whose rows are all current returns all of them. Like
        /// GetOldCurrentRecs, it does not apply the base filter.
        /// </summary>
        [CanBeNull]
        public List<BlobFileRecord> GetRecsForBackup()
        {
            // Select the records that are not setup and whose file has no
            // non-current, non-setup record
            var setupWhere = new WhereConditions(new WhereCondition(colSetup, false));
            setupWhere.And(new WhereCondition(colCurrent, false));

            var where = new WhereConditions(new WhereCondition(colSetup, false));
            where.And(new WhereCondition(WhereCondition.CompareTypeEnum.NotInSubquery, this, setupWhere, new[] { colFile }, new[] { colFile }));

            var orderBy = new[]
            {
                new OrderBy(colFile, false),
            };

            System.Data.DataRowCollection rows;
            // Returns null on query failure and an empty list when no file qualifies.
            if (!GetDataRows(GetRecColumns(), where, orderBy, out rows))
                return null;

            var recs = new List<BlobFileRecord>();
            foreach (DataRow row in rows)
                recs.Add(RowToRec(row));
            return recs;
        }

        public bool Add([NotNull] BlobFileRecord rec)
        {
            return Insert(GetColumnValuesFromRec(rec));
        }

        /// <summary>
        /// Returns true only when at least one row changed. Through the priority-free overload
        /// (-1), every row of that file and setup flag receives the record's values.
        /// </summary>
        public bool Update(bool isSetup, [NotNull] string file, int priority, [NotNull] BlobFileRecord rec)
        {
            var success = false;
            var columnValues = GetColumnValuesFromRec(rec);
            if (Update(columnValues, GetWhereConditions(isSetup, file, priority)) > 0)
                success = true;
            return success;
        }

        /// <summary>
        /// Sets current to false on every non-setup row of the file except the excluded priority:
        /// with priorities 0, 1 and 2 and 1 excluded, rows 0 and 2 are cleared. Zero matched rows
        /// still counts as success.
        /// </summary>
        public bool ClearCurrent([NotNull] string file, int priorityToExclude)
        {
            var columnValues = new[]
            {
				new ColumnValue(colCurrent, false),
			};
            var whereConditions = GetWhereConditions(false, file, -1);
            whereConditions.And(new WhereCondition(colPriority, WhereCondition.CompareTypeEnum.NotEqual, priorityToExclude));
            return Update(columnValues, whereConditions) >= 0;
        }

        /// <summary>
        /// Zero deleted rows still returns true; only a negative result from the base Delete gives
        /// false.
        /// </summary>
        public bool Delete(bool isSetup, [NotNull] string file, int priority)
        {
            return Delete(GetWhereConditions(isSetup, file, priority)) >= 0;
        }

        /// <summary>
        /// A null list adds no file condition, so every row with that setup flag within the base
        /// filter is deleted.
        /// </summary>
        public bool Delete(bool isSetup, [CanBeNull] List<string> files, bool useLike)
        {
            return Delete(GetWhereConditions(isSetup, files, -1, useLike)) >= 0;
        }

        /// <summary>
        /// Example with priorities 0, 1, 2 and 3 when moving 2: the row at 2 becomes -1, then the
        /// rows at -1, 0 and 1 become 0, 1 and 2. The row at 3 is untouched, so the priorities stay
        /// 0 to 3 with no gaps.
        /// </summary>
        public bool MoveToTopPriority(bool isSetup, [NotNull] string file, int priority)
        {
			var whereConditions = GetWhereConditions(isSetup, file, priority);
			var columnValues = new[]
			{
				new ColumnValue(colPriority, -1),
			};
			// Any count other than one returns false before the shift is attempted.
			if (Update(columnValues, whereConditions) != 1) // should only match one row
				return false;

            whereConditions = GetWhereConditions(isSetup, file, -1);
			// The moved row now has priority -1 and is included here, so it ends up with 0 after
			// the shift.
			whereConditions.And(new WhereCondition(colPriority, WhereCondition.CompareTypeEnum.LessThan, priority));
			// The increment is computed by the database as priority + 1 within the update, so
			// current values never have to be read first.
			columnValues = new[]
			{
				new ColumnValue(colPriority, new ModifiedColumn(colPriority, ModifiedColumn.ModifyFunctionEnum.Plus, "1", null)),
			};
			return Update(columnValues, whereConditions) >= 0;
        }

        // IBlobFilesBase: the forms without a priority (as 186's BlobFiles has them) match any
        // priority (-1). The previous layout keeps no blob path table, so there is no stored
        // current blob path.
        public bool Exists(bool isSetup, [CanBeNull] string file)
        {
            return Exists(isSetup, file, -1);
        }

        public bool Get(bool isSetup, [NotNull] string file, [CanBeNull] out BlobFileRecord rec)
        {
            return Get(isSetup, file, -1, out rec);
        }

        public bool Update(bool isSetup, [NotNull] string file, [NotNull] BlobFileRecord rec)
        {
            return Update(isSetup, file, -1, rec);
        }

        public bool Delete(bool isSetup, [NotNull] string file)
        {
            return Delete(isSetup, file, -1);
        }

        public bool GetCurrentBlobPath(out string path)
        {
            path = null;
            return false;
        }
    }
}
