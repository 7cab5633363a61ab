/*
 * Describes the "sketch_textures" table of a previous database as a layout only: texture records
 * keyed by id with category, name, size, lighting values, a repeat setting and two JPEG blobs. It
 * derives from SimpleTable, so rows are not scoped by instance.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SketchTexturesPrevious : SimpleTable
    {

        /// <summary>
        /// colName is 3 because the internal flag sits at 2; these positions must track the columns
        /// array.
        /// </summary>
        const int colID = 0;
        const int colCategory = 1;
        const int colName = 3;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The texture and bump blobs are each limited to 32768 bytes and marked ".jpg", with a
            // final false flag where the zipped blobs in the other tables pass true.
            Column[] columns =
            {
                new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("category", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("internal", Column.DataTypeEnum.Boolean, false, 0, 0),
                new Column("name", Column.DataTypeEnum.String, true, 25, 0),
                new Column("width", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("height", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("ambient", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("diffuse", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("specular", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("shininess", Column.DataTypeEnum.Double, false, 0, 0),
                new Column("emission", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("repeat", Column.DataTypeEnum.Integer, false, 0, 0),
                Column.BlobColumn("texture", true, 32768, ".jpg", false),
                Column.BlobColumn("bump", true, 32768, ".jpg", false)
			};

            Column[] index_i0_columns =
			    {
				    columns[colID],
			    };

            // Index i1 orders by category and then name, with both flags false, so several rows
            // can share a category and name.
            Column[] index_i1_columns =
			    {
				    columns[colCategory],
				    columns[colName],
			    };

            Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true),
				    new Index("i1", index_i1_columns, false, false)
			    };

            return new TableLayout("sketch_textures", columns, indexes);
        }

        internal SketchTexturesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

    }

}
