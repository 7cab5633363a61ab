/*
 * Describes the "shared_locks" table of a previous database as a layout only: per instance, lock
 * rows carrying an id, the locked object's type and name, lock type, owner, count, product,
 * process, computer name and last access time. Four indexes serve lookups by id, by object, by
 * owner and by computer and process.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SharedLocksPrevious : SimpleInstanceTable
    {
        /// <summary>
        /// Only columns used by an index get a constant, so positions skip 6 and 7 (count and
        /// product) and 10 (last_access); colProcess is 8 and colCompName is 9, and they must keep
        /// matching the array below.
        /// </summary>
        const int colInstance = 0;
        const int colID = 1;
        const int colObjectType = 2;
        const int colObjectName = 3;
        const int colLockType = 4;
        const int colOwner = 5;
        const int colProcess = 8;
        const int colCompName = 9;

	    #region Definition

	    [NotNull]
        internal static TableLayout GetLayout()
	    {
		    Column[] columns =
			    {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("obj_type", Column.DataTypeEnum.String, true, 3, 0),
                    new Column("obj_name", Column.DataTypeEnum.String, true, 64, 0),
				    new Column("lock_type", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("owner", Column.DataTypeEnum.String, true, 256, 0, false, true, null, StringCaseEnum.Unknown),
				    new Column("count", Column.DataTypeEnum.Integer, false, 0, 0),
				    new Column("product", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("process", Column.DataTypeEnum.String, true, 40, 0, false, true, null, StringCaseEnum.Unknown),
                    new Column("comp_name", Column.DataTypeEnum.String, true, 256, 0, false, true, null, StringCaseEnum.Unknown),
					new Column("last_access", Column.DataTypeEnum.DateTime, false, 20, 0)
			    };

		    // i0, built from instance and id, is the only index whose flags are set; the other
		    // three have both flags false.
		    Column[] index_i0_columns =
			    {
				    columns[colInstance],
				    columns[colID],
			    };

		    Column[] index_i1_columns =
			    {
				    columns[colInstance],
				    columns[colObjectType],
				    columns[colObjectName],
				    columns[colLockType],
			    };

                Column[] index_i2_columns =
			    {
				    columns[colInstance],
				    columns[colOwner],
			    };

            // Computer name comes before process here, the reverse of their order in the columns
            // array.
            Column[] index_i3_columns =
			    {
				    columns[colInstance],
                    columns[colCompName],
				    columns[colProcess],
			    };

		    Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true),
				    new Index("i1", index_i1_columns, false, false),
				    new Index("i2", index_i2_columns, false, false),
				    new Index("i3", index_i3_columns, false, false)
			    };

            return new TableLayout("shared_locks", columns, indexes);
	    }

	    internal SharedLocksPrevious([NotNull] PreviousDatabase database)
		    : base(GetLayout(), database.Database) { }

	    #endregion
    }

}
