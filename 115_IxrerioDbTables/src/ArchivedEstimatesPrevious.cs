using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// The positions below must match the order of the columns in GetLayout, because conditions and
    /// indexes refer to columns by position.
    /// </summary>
    public class ArchivedEstimatesPrevious : SimpleProfileTable
    {
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colName = 2;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            var columns = new[]
            {
				new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
				new Column("name", Column.DataTypeEnum.String, false, 20, 0),
				new Column("modified", Column.DataTypeEnum.XDateTime, true, 20, 0),
                Column.BlobColumn("doc", true, 16777216, ".zip", true),
            };
            var uniqueColumns = new[]
            {
                columns[colInstance],
                columns[colProfile],
                columns[colName],
            };
            var indexes = new[] 
            { 
				new Index("i0", uniqueColumns, true, true),
			};
            return new TableLayout("archived_estimates", columns, indexes);
        }

        internal ArchivedEstimatesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }

        /// <summary>
        /// Reads names in ascending order and then narrows the range by names: with 50 rows, start
        /// 10 and stop 20, the second query keeps names from the one at row 10 to before the one
        /// at row 20. A start at or past the row count gives no rows.
        /// </summary>
        public bool GetKeys(int start, int stop, [CanBeNull] out System.Data.DataRowCollection rows)
        {
            var orderBy = new[]
            {
                new OrderBy(colName, false),
            };
            var whereConditions = GetFilterConditions();
            if (GetDataRows(new[] { colName }, whereConditions, orderBy, out rows))
            {
                if (start != 0 && rows.Count <= start)
                {
                    rows.Clear();
                    return true;
                }

                // Get start and stop keys
                if (rows.Count > start && start != 0)
                    whereConditions.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, GetColumnAsString(colName, rows[start])));

                // When there are no more than stop rows, no upper bound is added and every row
                // from start on is returned.
                if (rows.Count > stop)
                    whereConditions.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.LessThan, GetColumnAsString(colName, rows[stop])));
            }

            return GetDataRows(new[] { colName }, whereConditions, orderBy, out rows);
        }

        /// <summary>
        /// Returns the first row with this name for the current instance and profile, or null if
        /// the read fails or finds nothing.
        /// </summary>
        [CanBeNull]
        public System.Data.DataRow GetRow([NotNull] string code)
        {
            var whereConditions = GetFilterConditions();
            whereConditions.And(new WhereCondition(colName, code));

            System.Data.DataRowCollection rows;
            return GetDataRows(GetAllColumns(), whereConditions, null, out rows) && rows.Count > 0 ? rows[0] : null;
        }
    }
}
