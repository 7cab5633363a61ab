/*
 * Maps sketch texture records onto the "sketch_textures" table, one row per integer id. It holds
 * material values and two optional image blobs, "texture" and "bump". GetLayout builds the schema
 * once, and the col* constants index into it. Writes convert a record to column values with
 * GetColumnValues. Reads go through FillItemFromRow, with FillRecordFromRow adding the remaining
 * fields on top. GetSelectionItems returns a lighter list of category, name and id for
 * non-internal rows. The *Async methods run the synchronous call and then invoke the callback
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class SketchTextures : Xm8Table, ISketchTextures
    {
        // column layout/indexes
        private const int colID = 0;
        private const int colCategory = 1;
        private const int colInternal = 2;
        private const int colName = 3;
        private const int colWidth = 4;
        private const int colHeight = 5;
        private const int colAmbient = 6;
        private const int colDiffuse = 7;
        private const int colSpecular = 8;
        private const int colShininess = 9;
        private const int colEmission = 10;
        private const int colRepeatStyle = 11;
        private const int colTexture = 12;
        private const int colBump = 13;

        // limits
        internal const int dbLengthName = 25; // ...chars

        /// <summary>
        /// Shared by every instance; filled on the first GetLayout call and reused afterwards.
        /// </summary>
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The layout is built only on the first call; later calls return the cached object.
            if (_layout == null)
            {
                var cols = new[]
                    {
                        new Column("id", Column.DataTypeEnum.Integer, false),
                        new Column("category", Column.DataTypeEnum.Integer, false),
                        new Column("internal", Column.DataTypeEnum.Boolean, false),
                        new Column("name", Column.DataTypeEnum.String, true, dbLengthName, 0),
                        new Column("width", Column.DataTypeEnum.Integer, false),
                        new Column("height", Column.DataTypeEnum.Integer, false),
                        new Column("ambient", Column.DataTypeEnum.Integer, false),
                        new Column("diffuse", Column.DataTypeEnum.Integer, false),
                        new Column("specular", Column.DataTypeEnum.Integer, false),
                        new Column("shininess", Column.DataTypeEnum.Double, false),
                        new Column("emission", Column.DataTypeEnum.Integer, false),
                        new Column("repeat", Column.DataTypeEnum.Integer, false),
                        Column.BlobColumn("texture", true, 32*1024, "jpg", false),
                        Column.BlobColumn("bump", true, 32*1024, "jpg", false),
                    };
                // i0 is the unique primary key on id, so a lookup by id matches at most one row;
                // i1 covers category and name, the columns GetSelectionItems filters and orders
                // by.
                var indexes = new[]
                    {
                        new Index(
                            "i0",
                            new[] { cols[colID], },
                            isUnique: true,
                            isPrimary: true
                            ),
                        new Index(
                            "i1",
                            new[] { cols[colCategory], cols[colName], },
                            isUnique: false,
                            isPrimary: false
                            ),
                    };
                _layout = new TableLayout("sketch_textures", cols, indexes);
            }
            return _layout;
        }

        public SketchTextures(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        public SketchTextures(SketchTextures table)
            : base(table)
        {
        }

        /// <summary>
        /// Produces a copy through the copy constructor, which hands the source table to the base
        /// class.
        /// </summary>
        public override ITable ConstructCopy()
        {
            return new SketchTextures(this);
        }

        /// <summary>
        /// Every single-row operation (Exists, Get, Update, Delete) selects its row through this
        /// id-equality condition.
        /// </summary>
        private static WhereConditions GetWhereConditions(int id)
        {
            return new WhereConditions(new WhereCondition(colID, id));
        }

        /// <summary>
        /// True when Count reports at least one row with this id.
        /// </summary>
        public bool Exists(int id)
        {
            return Count(GetWhereConditions(id), 1) > 0;
        }

        /// <summary>
        /// Each value is paired with its column constant, and every column is included, id among
        /// them. An Update through this list therefore also writes rec.ID, which may differ from
        /// the id used to find the row.
        /// </summary>
        private static ColumnValue[] GetColumnValues(SketchTextureRecord rec)
        {
            return new[]
                   {
                        new ColumnValue(colID, rec.ID),
                        new ColumnValue(colCategory, rec.Category),
                        new ColumnValue(colInternal, rec.Internal),
                        new ColumnValue(colName, rec.Name),
                        new ColumnValue(colWidth, rec.Width),
                        new ColumnValue(colHeight, rec.Height),
                        new ColumnValue(colAmbient, rec.Ambient),
                        new ColumnValue(colDiffuse, rec.Diffuse),
                        new ColumnValue(colSpecular, rec.Specular),
                        new ColumnValue(colShininess, rec.Shininess),
                        new ColumnValue(colEmission, rec.Emission),
                        new ColumnValue(colRepeatStyle, rec.RepeatStyle),
                        new ColumnValue(colTexture, rec.Texture),
                        new ColumnValue(colBump, rec.Bump),
                    };
        }

        /// <summary>
        /// A record with neither a texture nor a bump image is rejected with false before any
        /// insert is tried.
        /// </summary>
        public bool Add(SketchTextureRecord rec)
        {
            if (rec.Texture == null && rec.Bump == null)
            {
                return false;
            }

            return Insert(GetColumnValues(rec));
        }

        /// <summary>
        /// When includeImages is false, the two blob columns are left out of the query and
        /// rec.Texture and rec.Bump keep their defaults. On a failed query or no matching row, rec
        /// is null and the result is false.
        /// </summary>
        public bool Get(int id, bool includeImages, out SketchTextureRecord rec)
        {
            // columns
            var cols = new List<int>
                       {
                           colID,
                           colCategory,
                           colInternal,
                           colName,
                           colWidth,
                           colHeight,
                           colAmbient,
                           colDiffuse,
                           colSpecular,
                           colShininess,
                           colEmission,
                           colRepeatStyle,
                       };
            if (includeImages)
            {
                cols.Add(colTexture);
                cols.Add(colBump);
            }

            DataRowCollection rows;
            if (!GetDataRows(
                    cols.ToArray(),
                    GetWhereConditions(id),
                    null,
                    out rows
                    ) ||
                rows.Count == 0)
            {
                rec = null;
                return false;
            }

            rec = new SketchTextureRecord();
            // Only the first row is read; the unique id index allows no more than one.
            FillRecordFromRow(rec, rows[0], includeImages);
            return true;
        }

        /// <summary>
        /// Despite the name, Get runs to completion on the calling thread before the callback
        /// fires. A null callback discards the result.
        /// </summary>
        public void GetAsync(int id, bool includeImages, [CanBeNull] Action<bool, SketchTextureRecord> callback)
        {
            SketchTextureRecord rec;
            var success = Get(id, includeImages, out rec);
            if (callback != null)
            {
                callback(success, rec);
            }
        }

        /// <summary>
        /// Same image rule as Add. Success means exactly one row changed, so an id with no row
        /// gives false.
        /// </summary>
        public bool Update(int id, SketchTextureRecord rec)
        {
            if (rec.Texture == null && rec.Bump == null)
            {
                return false;
            }

            return Update(
                GetColumnValues(rec),
                GetWhereConditions(id)
                ) == 1;
        }

        /// <summary>
        /// True only when exactly one row with this id was removed.
        /// </summary>
        public bool Delete(int id)
        {
            return Delete(GetWhereConditions(id)) == 1;
        }

        /// <summary>
        /// The record is passed to FillItemFromRow first, which sets category, name and id. The
        /// images are read only when includeImages is true, matching the columns Get requested.
        /// </summary>
        private void FillRecordFromRow(SketchTextureRecord rec, DataRow row, bool includeImages)
        {
            FillItemFromRow(rec, row);
            rec.Internal = GetColumnAsBoolean(colInternal, row);
            rec.Width = GetColumnAsInteger(colWidth, row);
            rec.Height = GetColumnAsInteger(colHeight, row);
            rec.Ambient = GetColumnAsInteger(colAmbient, row);
            rec.Diffuse = GetColumnAsInteger(colDiffuse, row);
            rec.Specular = GetColumnAsInteger(colSpecular, row);
            rec.Shininess = GetColumnAsDouble(colShininess, row);
            rec.Emission = GetColumnAsInteger(colEmission, row);
            rec.RepeatStyle = GetColumnAsInteger(colRepeatStyle, row);
            if (includeImages)
            {
                rec.Texture = GetColumnAsBlob(colTexture, row);
                rec.Bump = GetColumnAsBlob(colBump, row);
            }
        }

        private void FillItemFromRow(SketchTexturesSelectionItem item, DataRow row)
        {
            item.Category = GetColumnAsInteger(colCategory, row);
            item.Name = GetColumnAsString(colName, row);
            item.ID = GetColumnAsInteger(colID, row);
        }

        /// <summary>
        /// Internal rows are always excluded. A negative category lists every category; for
        /// example, -1 adds no category condition, while 3 keeps only rows with category 3. Results
        /// are ordered by category, then name.
        /// </summary>
        public List<SketchTexturesSelectionItem> GetSelectionItems(int category)
        {
            int[] cols =
                {
                    colCategory,
                    colName,
                    colID,
                };
            var where = new WhereConditions();
            where.And(new WhereCondition(colInternal, false));
            if (category >= 0)
            {
                where.And(new WhereCondition(colCategory, category));
            }
            var order = new []
                       {
                           new OrderBy(colCategory, false),
                           new OrderBy(colName, false),
                       };
            DataRowCollection rows;
            // A failed query returns null, whereas a query with no rows returns an empty list, so
            // callers can tell the two apart.
            if (!GetDataRows(cols, where, order, out rows))
            {
                return null;
            }

            var items = new List<SketchTexturesSelectionItem>();
            foreach (DataRow row in rows)
            {
                var item = new SketchTexturesSelectionItem();
                FillItemFromRow(item, row);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Runs GetSelectionItems synchronously, then passes its result, which may be null, to the
        /// callback if one is given.
        /// </summary>
        public void GetSelectionItemsAsync(int category, [CanBeNull] Action<List<SketchTexturesSelectionItem>> callback)
        {
            var items = GetSelectionItems(category);
            if (callback != null)
            {
                callback(items);
            }
        }
    }
}
