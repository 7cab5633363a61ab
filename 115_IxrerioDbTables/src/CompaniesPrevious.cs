/*
 * Describes the companies table, keyed by instance, type and quickcode, and narrows its queries by
 * company type on top of the instance filter from SimpleInstanceTable. Every query that builds its
 * conditions through GetFilterConditions picks up the Type value current at that moment.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class CompaniesPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colType = 1;
        /// <summary>
        /// Index 2 is the "quickcode" column.
        /// </summary>
        private const int colCode = 2;

        /// <summary>
        /// Null leaves out the type condition. Because the field is read on each
        /// GetFilterConditions call, a change applies to every later query.
        /// </summary>
        public string Type; // If set, only get matching companies

        [NotNull]
        internal static TableLayout GetLayout()
        {
            var columns = new[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("type", Column.DataTypeEnum.String, false, 16, 0),
                new Column("quickcode", Column.DataTypeEnum.String, false, 20, 0),
                new Column("name", Column.DataTypeEnum.String, true, 60, 0),
                new Column("phone", Column.DataTypeEnum.String, true, 26, 0),
                new Column("street", Column.DataTypeEnum.String, true, 40, 0),
                new Column("city", Column.DataTypeEnum.String, true, 30, 0),
                new Column("state", Column.DataTypeEnum.String, true, 30, 0),
                new Column("postal", Column.DataTypeEnum.String, true, 16, 0),
                new Column("country", Column.DataTypeEnum.String, true, 30, 0),
                new Column("xnetaddr", Column.DataTypeEnum.String, true, 40, 0),
                Column.BlobColumn("doc", true, 1048576, ".zip", true),
            };
            var uniqueColumns = new[]
            {
                columns[colInstance],
                columns[colType],
                columns[colCode], 
            };
            var indexes = new[] 
            { 
				new Index("i0", uniqueColumns, true, true),
			};
            return new TableLayout("companies", columns, indexes);
        }

        internal CompaniesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }

        /// <summary>
        /// The base adds its instance condition first, then the type is ANDed on. Example: with
        /// Instance 3 and Type "X", at a level where both checks pass, the result is instance = 3
        /// and type = "X". The type is added only when FilterIncludesAll is true for the level.
        /// </summary>
        [NotNull]
        public override WhereConditions GetFilterConditions(Core.Interface.IDatabase.FilterLevelEnum filterLevel)
        {
            var whereConditions = base.GetFilterConditions(filterLevel);
            if (FilterIncludesAll(filterLevel) && Type != null)
                whereConditions.And(new WhereCondition(colType, Type));
            return whereConditions;
        }
    }
}
