/*
 * Describes the "smart_object_files" table of a previous database: per instance, file records
 * keyed by a 12-character stamp and a 3-character extension, with file metadata, zip and
 * compression flags, and the file bytes. GetRows reads every column of every file that shares a
 * stamp.
 */
using System.Data;
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SmartObjectFilesPrevious : SimpleInstanceTable
    {
	    const int colInstance = 0;
	    const int colStamp = 1;
        const int colExtension = 2;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The file_ blob is limited to 33554432 bytes (32 MiB) and has an empty extension
            // string, unlike the ".zip" blobs in the other tables.
            Column[] columns =
                {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("stamp", Column.DataTypeEnum.String, false, 12, 0),
                    new Column("extension", Column.DataTypeEnum.String, false, 3, 0),
                    new Column("filename", Column.DataTypeEnum.String, true, 256, 0),
                    new Column("format", Column.DataTypeEnum.String, true, 3, 0),
					new Column("created", Column.DataTypeEnum.DateTime, true, 20, 0),
					new Column("accessed", Column.DataTypeEnum.DateTime, true, 20, 0),
					new Column("modified", Column.DataTypeEnum.DateTime, true, 20, 0),

                    new Column("size_", Column.DataTypeEnum.Integer, false, 1, 0),
                    new Column("encryption", Column.DataTypeEnum.Integer, false, 1, 0),

                    new Column("zipped", Column.DataTypeEnum.Boolean, false, 0, 0),
                    new Column("compressed", Column.DataTypeEnum.Boolean, false, 0, 0),
                    Column.BlobColumn("file_", false, 33554432, string.Empty, false)
                };

            // i0 makes instance, stamp and extension the row key, so one stamp can have one file
            // per extension.
            Column[] index_i0_columns =
                {
                    columns[colInstance],
                    columns[colStamp],
                    columns[colExtension],
                };

            // i1 covers instance and stamp, the two columns GetRows filters on.
            Column[] index_i1_columns =
                {
                    columns[colInstance],
                    columns[colStamp],
                };

            Index[] indexes =
                {
                    new Index("i0", index_i0_columns, true, true),
                    new Index("i1", index_i1_columns, false, false)
                };

            return new TableLayout("smart_object_files", columns, indexes);
        }

        internal SmartObjectFilesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

        #region Data Access

        /// <summary>
        /// Returns all columns of every extension stored under the stamp in the current instance;
        /// no matching rows gives an empty collection as long as the query succeeds.
        /// </summary>
        public bool GetRows([NotNull] string stamp, [CanBeNull] out DataRowCollection rows)
        {
            var where = GetFilterConditions();
            where.And(new WhereCondition(colStamp, stamp));

            return GetDataRows(GetAllColumns(), where, null, out rows);
        }
            #endregion

    }

}
