/*
 * Describes the "system" table of a previous database as a layout only: one row per instance,
 * keyed by instance alone, with an update-request flag, a zipped activities blob of up to 1048576
 * bytes and a next-reminder time.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SystemPrevious : SimpleInstanceTable
    {
        const int colInstance = 0;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Only requestupdates is non-null beside instance, so an instance row needs no
            // activities or reminder.
            Column[] columns =
			    {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("requestupdates", Column.DataTypeEnum.Boolean, false, 0, 0),
                    Column.BlobColumn("activities", true, 1048576, ".zip", true),
                    new Column("nextremind", Column.DataTypeEnum.DateTime, true, 20, 0)
			    };

            Column[] index_i0_columns =
			    {
				    columns[colInstance],
			    };

            Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true)
			    };

            return new TableLayout("system", columns, indexes);
        }

        internal SystemPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

    }
}
