/*
 * Describes the "sketch_templates" table of a previous database: per instance, named templates
 * with a system flag and a zipped XML blob. GetKeys lists the names, and Get loads one template by
 * name, trying an XactDoc first and a ScaledXML document second. Both methods start from the base
 * instance filter.
 */
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Sys;
using ScaledXML = Core.Sys.ScaledXML;

namespace Ixrerio.Db.Tables
{
    public class SketchTemplatesPrevious : SimpleInstanceTable
    {
        const int colInstance = 0;
        const int colName = 1;
        const int colSystem = 2;
        const int colTemplate = 3;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The template blob is limited to 65536 bytes; name, up to 30 characters, is the
            // per-instance key through index i0.
            Column[] columns =
                {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("name", Column.DataTypeEnum.String, false, 30, 0),
                    new Column("system", Column.DataTypeEnum.Boolean, true, 0, 0),
                    Column.BlobColumn("template", true, 65536, ".xml", true)
                };

            Column[] index_i0_columns =
                {
                    columns[colInstance],
                    columns[colName],
                };

            Index[] indexes =
                {
                    new Index("i0", index_i0_columns, true, true)
                };

            return new TableLayout("sketch_templates", columns, indexes);
        }

        internal SketchTemplatesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

        #region Data Access

        /// <summary>
        /// Only the name column is read, sorted on name, within the current instance filter.
        /// </summary>
        public bool GetKeys([CanBeNull] out DataRowCollection rows)
        {
            var order = new OrderBy[] { new OrderBy(colName, false) };
            return GetDataRows(new int[] { colName }, GetFilterConditions(), order, out rows);
        }

        /// <summary>
        /// On any failure doc is null and system is false; system is set as soon as a row is found,
        /// even if decoding later fails.
        /// </summary>
        public bool Get([NotNull] string code, out bool system, [CanBeNull] out XactDoc doc)
        {
            system = false;
            doc = null;

            bool success = false;

            var cols = new List<int>() { colSystem, colTemplate };

            var where = GetFilterConditions();
            where.And(new WhereCondition(colName, code));

            DataRowCollection rows;
            if (GetDataRows(cols.ToArray(), where, null, out rows))
            {
                if (0 < rows.Count)
                {
                    var row = rows[0];

                    system = GetColumnAsBoolean(colSystem, row);

                    doc = new XactDoc { DoubleZip = true };
                    // The first decode goes into an XactDoc; a null blob result sends the code to
                    // a second attempt with a ScaledXML document.
                    success = GetDecompressedDocFromRow( colTemplate, row, doc, out var isNull);
                    if (isNull)
                    {
                        var sDoc = new ScaledXML.Document();
                        success = GetDecompressedDocFromRow( colTemplate, row, sDoc, out isNull);
                        if (isNull)
                        {
                            doc = null;
                        }
                        else
                        {
                            // A ScaledXML document that decoded is wrapped in an XactDoc with
                            // DoubleZip set, so callers always get the same type.
                            doc = new XactDoc(sDoc) { DoubleZip = true };
                        }
                    }
                }
            }

            // Clears any partly built doc so a false result never comes with a doc.
            if (!success)
            {
                doc = null;
            }

            return success;
        }

        #endregion
    }
}
