/*
 * Stores one compressed ProgramUpdatesDoc per (instance, type, id) row in the program_updates
 * table, and reads, adds, replaces and deletes that document. Every public operation builds its
 * filter through GetWhereConditions. That filter starts from the base table's conditions for the
 * current FilterLevel and adds type and id tests, with -1 meaning "any". Documents go through
 * CompressDoc before writing and through GetDecompressedDoc on reading, both against the doc
 * column. The constructor also chooses a blob storage path and a BlobFiles source from the
 * database and CoreTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Tables
{
    /// <summary>
    /// Stores compressed program update documents per instance, type and id.
    /// </summary>
	[Serializable()]
	public class ProgramUpdate : CoreInstanceTable, IProgramUpdate
	{
		#region Columns, layout

        /// <summary>
        /// These ordinals follow the order of the columns array in GetLayout; where conditions and
        /// column values name columns by these numbers, so the two must change together.
        /// </summary>
        private const int colInstance = 0;
        private const int colType = 1;
        private const int colID = 2;
        private const int colDoc = 3;

		/// <summary>
		/// Built on the first GetLayout call and then shared by every ProgramUpdate object.
		/// </summary>
		private static TableLayout _layout;

		/// <summary>
		/// Gets the table layout.
		/// </summary>
		[NotNull]
		public static TableLayout GetLayout()
		{
			if (_layout == null)
			{
				var columns = new[]
					{
                        new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
						new Column("type", Column.DataTypeEnum.Integer, false, -1, 0),
						new Column("id", Column.DataTypeEnum.Integer, false, -1, 0),
                        Column.XactDocColumn("doc", true, 4<<23),
					};

				// The unique index allows at most one row per instance, type and id, so a second
				// Add with the same three values collides with it.
				var indexes = new[]
					{
                        new Index("i0", new[] {columns[0], columns[1], columns[2]}, true, true), // unique
					};

				_layout = new TableLayout("program_updates", columns, indexes);
			}
			return _layout;
		}

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the table.
		/// </summary>
        public ProgramUpdate([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
            // Blob storage is set up in every case except a Kodiak product on a driver other than
            // SQLSERVERCE; there, _blobStoragePath and BlobFiles keep whatever the base set.
            if (!(BuildType.Product == BuildProductEnum.Kodiak &&
                _driver != DriverEnum.SQLSERVERCE))
            {
                if (database != null)
                {
                    // UncBase wins when present. Otherwise a BlobStorageBase of B gives
                    // B\Core\Data, and an empty BlobStorageBase falls back to
                    // Paths.DataCoreDataPath.
                    if (!string.IsNullOrEmpty(database.UncBase))
                    {
                        _blobStoragePath = database.UncBase;
                    }
                    else
                    {
                        _blobStoragePath = string.IsNullOrEmpty(database.BlobStorageBase) ? Paths.DataCoreDataPath : System.IO.Path.Combine(System.IO.Path.Combine(database.BlobStorageBase, "Core"), "Data");
                    }
                }
                // Without CoreTables there is no BlobFiles source, so it becomes null.
                BlobFiles = coreTables == null ? null : coreTables.BlobFiles;
            }
		}

		/// <summary>
		/// Initializes a new instance of the table from another table.
		/// </summary>
		public ProgramUpdate([NotNull] ProgramUpdate table) : base(table) { }

		/// <summary>
		/// Construct a copy of the current table object.
		/// </summary>
		public override ITable ConstructCopy()
		{
			return new ProgramUpdate(this);
		}
		#endregion

        /// <summary>
        /// Tells the base class that column 0 holds the instance number.
        /// </summary>
        public override int InstanceColumn
        {
            get { return colInstance; }
        }

		#region Where Conditions

		private WhereConditions GetWhereConditions(ProgramUpdateTypeEnum type, int id)
		{
			var conditions = GetFilterConditions(FilterLevel);
            // -1 acts as a wildcard: type -1 with id 7 yields the filter conditions plus id = 7
            // only, matching that id under every type.
            if ((int)type != -1)
			{
                conditions.And(new WhereCondition(colType, (int)type));
            }
            if (id != -1)
            {
                conditions.And(new WhereCondition(colID, id));
            }
			return conditions;
		}

		#endregion

		#region Check/Get/Add

		/// <summary>
		/// Determines whether a generic update exists in the table.
		/// </summary>
        public bool Exists(ProgramUpdateTypeEnum type, int id)
		{
            // True when at least one row matches, so with wildcards this asks whether any row of
            // that type or id exists.
            return Count(GetWhereConditions(type, id), -1) > 0;
		}

        /// <summary>
        /// Gets a generic update.
        /// </summary>
        public bool Get(ProgramUpdateTypeEnum type, int id, out ProgramUpdatesDoc doc)
        {
            // A fresh document is handed to GetDecompressedDoc to be filled from the doc column of
            // the matching row.
            doc = new ProgramUpdatesDoc();
            bool existed;
            bool success = GetDecompressedDoc(colDoc, GetWhereConditions(type, id), doc, out existed);
            if (existed || !success) doc = null;
            return success;
        }


		/// <summary>
		/// Adds a generic update to the table.
		/// </summary>
        public bool Add(ProgramUpdateTypeEnum type, int id, ProgramUpdatesDoc doc)
		{
            byte[] docText;

            // If compression fails, nothing is inserted and false is returned.
            if (!CompressDoc(doc, colDoc, out docText))
            {
                return false;
            }

			// The instance value comes from the table's current Instance, not from the caller.
			var values = new[]
				{
                    new ColumnValue(colInstance, Instance),
                    new ColumnValue(colType, (int)type),
                    new ColumnValue(colID, id),
					new ColumnValue(colDoc, docText),
				};
			return Insert(values);
		}


		/// <summary>
		/// Updates a generic update to the table with a new document.
		/// </summary>
        public bool Update(ProgramUpdateTypeEnum type, int id, ProgramUpdatesDoc doc)
		{
            byte[] docText;

 		    if (!CompressDoc(doc, colDoc, out docText))
                {
                    return false;
            }

            var values = new[]
				{
					new ColumnValue(colDoc, docText),
				};
            // Only the doc column is rewritten. The result is true when one or more rows changed
            // and false when nothing matched.
            return Update(values, GetWhereConditions(type, id)) > 0;
		}


		#endregion

        #region Delete, Selection Items

        /// <summary>
        /// Deletes a program update file.
        /// </summary>
        public bool Delete(ProgramUpdateTypeEnum type, int id)
        {
            // With -1 for type or id, several rows can be removed at once; true when any row went.
            return Delete(GetWhereConditions(type, id)) > 0;
        }

        /// <summary>
        /// Converts a row to a selection item.
        /// </summary>
        private ProgramUpdateSelectionItem RowToItem(DataRow row)
        {
            return new ProgramUpdateSelectionItem
            {
                Type = (ProgramUpdateTypeEnum)GetColumnAsInteger(colType, row),
                Id = GetColumnAsInteger(colID, row),
            };
        }

        /// <summary>
        /// Get selection items for  a given update type.
        /// </summary>
        public List<ProgramUpdateSelectionItem> GetSelectionItems(ProgramUpdateTypeEnum type)
        {
            // Only type and id are read, so the compressed documents are never loaded here.
            int[] columns = { colType, colID };

            DataRowCollection rows;
            // Passing -1 for id selects every id of the given type; a failed read returns null
            // rather than an empty list.
            if (!GetDataRows(columns, GetWhereConditions(type, -1), null, out rows))
            {
                return null;
            }

            List<ProgramUpdateSelectionItem> items = new List<ProgramUpdateSelectionItem>();

            foreach (DataRow row in rows)
            {
                items.Add(RowToItem(row));
            }
            return items;
        }
        #endregion

    }
}
