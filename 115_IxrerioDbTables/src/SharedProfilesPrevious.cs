/*
 * Describes the "shared_profiles" table of a previous database as a layout only. It derives from
 * SimpleTable rather than the instance table, has no instance column, and is keyed by id alone.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SharedProfilesPrevious : SimpleTable
    {

        /// <summary>
        /// Only id needs a constant because the single index uses nothing else.
        /// </summary>
        const int colID = 0;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Every column except id may be null.
            Column[] columns =
			    {
                    new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("app", Column.DataTypeEnum.Integer, true, 0, 0),
				    new Column("code", Column.DataTypeEnum.String, true, 10, 0),
				    new Column("folder", Column.DataTypeEnum.String, true, 24, 0),
				    new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0)
			    };

            Column[] index_i0_columns =
			    {
				    columns[colID],
			    };

            Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true)
			    };

            return new TableLayout("shared_profiles", columns, indexes);
        }

        internal SharedProfilesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

    }
}
