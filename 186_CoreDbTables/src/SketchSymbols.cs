/*
 * Maps sketch symbol records onto a six-column table keyed by instance and id, which also holds a
 * PNG thumbnail blob and an XML symbol blob. A static layout is built once and handed to the base
 * table class by both constructors. Keys and records become where conditions and column values,
 * and rows read back are filled through a chain of Fill methods, each extending the one before.
 * Each Async method first runs its synchronous counterpart, then hands the result to
 * SysAction.RunAction with the callback. UpdateLayout creates the table at layout version 31 and,
 * in demo builds, deletes matching inventory entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Data.Res;
using Core.Busi;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Tables {
	[Serializable()]
	public class SketchSymbols : DalmeNixInstanceWithOverrideTable, ISketchSymbols {

		/// <summary>
		/// Column indices must match the order of the cols array in CreateTableLayout, because
		/// GetColumnValues, the indexes and every Fill method address columns by these positions.
		/// </summary>
		private const int colInstance = 0;
		private const int colID = 1;
		private const int colName = 2;
		private const int colCategories = 3;
		private const int colThumbnail = 4;
		private const int colSymbol = 5;

		/// <summary>
		/// Maximum lengths given to the name and categories string columns.
		/// </summary>
		internal const int dbLengthName = 32;
		internal const int dbLengthCategories = 1024;

		private static TableLayout _layout = null;

		/// <summary>
		/// Built on the first call and then shared by every SketchSymbols instance.
		/// </summary>
		[NotNull]
		internal static TableLayout GetLayout() {
			if (_layout == null) _layout = CreateTableLayout();
			return _layout;
		}

		private static TableLayout CreateTableLayout() {

			Column[] cols = new Column[] {

				new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),
				new Column("categories", Column.DataTypeEnum.String, true, dbLengthCategories, 0),
				Column.BlobColumn("thumbnail", true, 524288, "png", false),
				Column.BlobColumn("symbol", true, 1048576, "xml", false),
			};

			// i0 makes (instance, id) unique, so a key matches at most one row. i1 makes
			// (instance, name) unique, so no two symbols in one instance can share a name.
			Index[] idx = new Index[] {
				new Index("i0", new Column[] { cols[colInstance], cols[colID] }, true, true),
				new Index("i1", new Column[] { cols[colInstance], cols[colName] }, true, false),
			};
			return new TableLayout("sketch_symbols", cols, idx);
		}
		public SketchSymbols(Database.Database database, string tableOwner, CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables) { }
		public SketchSymbols(SketchSymbols table) : base(table) { }

		public override ITable ConstructCopy() {
			return new SketchSymbols(this);
		}

		/// <summary>
		/// Tells the base class that column 0 holds the instance number.
		/// </summary>
		public override int InstanceColumn { get { return colInstance; } }





		/// <summary>
		/// Returns null for a null key; otherwise matches instance AND id.
		/// </summary>
		private static WhereConditions GetWhereConditions(SketchSymbolKey key) {
			if (key == null) return null;
			WhereConditions wc = new WhereConditions(new WhereCondition(colInstance, key.Instance));
			wc.And(new WhereCondition(colID, key.ID));
			return wc;
		}
		/// <summary>
		/// Groups ids by instance. For keys (1,5), (1,7), (2,3) it gives (instance=1 AND id IN
		/// [5,7]) OR (instance=2 AND id=3). A one-key list takes the simpler single-key form, and
		/// an empty list yields a WhereConditions with no clauses.
		/// </summary>
		private static WhereConditions GetWhereConditions(List<SketchSymbolKey> keys) {
			if (keys == null) return null;
			if (keys.Count == 1) return GetWhereConditions(keys[0]);

			// group ids by instance
			Dictionary<int, List<int>> dictionary = new Dictionary<int, List<int>>();
			foreach (SketchSymbolKey keyIt in keys) {
				List<int> ids;
				if (!dictionary.TryGetValue(keyIt.Instance, out ids)) {
					ids = new List<int>();
					dictionary.Add(keyIt.Instance, ids);
				}
				ids.Add(keyIt.ID);
			}

			WhereConditions wcs = new WhereConditions();
			foreach (KeyValuePair<int, List<int>> pairIt in dictionary) {
				WhereConditions wc = new WhereConditions(new WhereCondition(colInstance, pairIt.Key));
				List<int> ids = pairIt.Value;
				if (ids.Count == 1) {
					wc.And(new WhereCondition(colID, ids[0]));
				} else {
					wc.And(new WhereCondition(colID, WhereCondition.CompareTypeEnum.InList, ids.ToArray()));
				}
				// Each per-instance clause is joined to the others with Or.
				wcs.Or(wc);
			}
			return wcs;
		}

		/// <summary>
		/// Order follows the column indices. Add and Update both use it, so an update rewrites
		/// every column, instance and id included.
		/// </summary>
		private static ColumnValue[] GetColumnValues(SketchSymbolRecord rec) {
			return new ColumnValue[] {
				new ColumnValue(colInstance, rec.Instance),
				new ColumnValue(colID, rec.ID),
				new ColumnValue(colName, rec.Name),
				new ColumnValue(colCategories, rec.Categories),
				new ColumnValue(colThumbnail, rec.Thumbnail),
				new ColumnValue(colSymbol, rec.Symbol)
			};
		}

		private void FillKeyFromRow(SketchSymbolKey key, DataRow row) {
			key.Instance = GetColumnAsInteger(colInstance, row);
			key.ID = GetColumnAsInteger(colID, row);
		}

		/// <summary>
		/// The item is passed to FillKeyFromRow, so a selection item is also a key; the record fill
		/// below builds on this one in the same way.
		/// </summary>
		private void FillItemFromRow(SketchSymbolSelectionItem item, DataRow row) {
			FillKeyFromRow(item, row);
			item.Name = GetColumnAsString(colName, row);
			item.Categories = GetColumnAsString(colCategories, row);
		}

		private void FillRecordFromRow(SketchSymbolRecord rec, DataRow row) {
			FillItemFromRow(rec, row);
			rec.Thumbnail = GetColumnAsBlob(colThumbnail, row);
			rec.Symbol = GetColumnAsBlob(colSymbol, row);
		}

		/// <summary>
		/// byteColumn selects which blob goes into Bytes, the thumbnail or the symbol.
		/// </summary>
		private void FillBytesFromRow(SketchSymbolBytes bytes, DataRow row, int byteColumn) {
			FillKeyFromRow(bytes, row);
			bytes.Bytes = GetColumnAsBlob(byteColumn, row);
		}





		public bool Add(SketchSymbolRecord rec) {
			return Insert(GetColumnValues(rec));
		}
		public void AddAsync(SketchSymbolRecord rec, Action<bool> onComplete) {
			bool result = Add(rec);
			SysAction.RunAction(onComplete, result);
		}

		/// <summary>
		/// Reads all six columns and uses only the first row; index i0 allows at most one match.
		/// </summary>
		public bool Get(SketchSymbolKey key, out SketchSymbolRecord rec) {
			int[] columns = new int[] { colInstance, colID, colName, colCategories, colThumbnail, colSymbol };
			DataRowCollection rows;
			// A failed query or zero rows gives a null record and false.
			if (!GetDataRows(columns, GetWhereConditions(key), null, out rows) || rows.Count == 0) {
				rec = null;
				return false;
			}
			rec = new SketchSymbolRecord();
			FillRecordFromRow(rec, rows[0]);
			return true;
		}
		public void GetAsync(SketchSymbolKey key, Action<bool, SketchSymbolRecord> onComplete) {
			SketchSymbolRecord rec;
			bool success = Get(key, out rec);
			SysAction.RunAction(onComplete, success, rec);
		}

		public bool Update(SketchSymbolKey key, SketchSymbolRecord rec) {
			// True only when exactly one row was changed.
			return (Update(GetColumnValues(rec), GetWhereConditions(key)) == 1);
		}
		public void UpdateAsync(SketchSymbolKey key, SketchSymbolRecord rec, Action<bool> onComplete) {
			bool result = Update(key, rec);
			SysAction.RunAction(onComplete, result);
		}

		public bool Delete(List<SketchSymbolKey> keys) {
			int totalDeleted = Delete(GetWhereConditions(keys));
			// Any non-negative count counts as success, so deleting zero rows still returns true.
			return (totalDeleted >= 0);
		}
		public void DeleteAsync(List<SketchSymbolKey> keys, Action<bool> onComplete) {
			bool result = Delete(keys);
			SysAction.RunAction(onComplete, result);
		}





		/// <summary>
		/// Skips both blob columns to keep the list light. Returns null when the query fails or
		/// yields no row collection.
		/// </summary>
		public List<SketchSymbolSelectionItem> GetSelectionItems(InstanceFilterStyleEnum instanceFilterStyle) {
			int[] columns = new int[] { colInstance, colID, colName, colCategories };
			DataRowCollection rows;
			if (!GetDataRows(columns, GetWhereConditions(instanceFilterStyle), null, out rows) || (rows == null)) return null;

			List<SketchSymbolSelectionItem> items = new List<SketchSymbolSelectionItem>();
			foreach (DataRow rowIt in rows) {
				SketchSymbolSelectionItem item = new SketchSymbolSelectionItem();
				FillItemFromRow(item, rowIt);
				items.Add(item);
			}
			return items;
		}
		public void GetSelectionItemsAsync(InstanceFilterStyleEnum instanceFilterStyle, Action<List<SketchSymbolSelectionItem>> onComplete) {
			List<SketchSymbolSelectionItem> list = GetSelectionItems(instanceFilterStyle);
			SysAction.RunAction(onComplete, list);
		}

		public List<SketchSymbolBytes> GetBytes(List<SketchSymbolKey> keys, bool thumbnails) {
			// The thumbnails flag picks which blob column is read back with the key columns.
			int byteColumn = (thumbnails ? colThumbnail : colSymbol);
			int[] columns = new int[] { colInstance, colID, byteColumn };
			DataRowCollection rows;
			if (!GetDataRows(columns, GetWhereConditions(keys), null, out rows) || (rows == null)) return null;

			List<SketchSymbolBytes> items = new List<SketchSymbolBytes>();
			foreach (DataRow rowIt in rows) {
				SketchSymbolBytes symBytes = new SketchSymbolBytes();
				FillBytesFromRow(symBytes, rowIt, byteColumn);
				items.Add(symBytes);
			}
			return items;
		}
		public void GetBytesAsync(List<SketchSymbolKey> keys, bool thumbnails, Action<List<SketchSymbolBytes>> onComplete) {
			List<SketchSymbolBytes> list = GetBytes(keys, thumbnails);
			SysAction.RunAction(onComplete, list);
		}





		/// <summary>
		/// Only layout version 31 does any work; every other version returns true with reason left
		/// null.
		/// </summary>
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason) {
			reason = null; // (default)

			switch(layoutVersion) {
				case 31:
					// The table is created before the data step. A failure sets the reason and
					// stops there.
					if (updateLayout) {
						if (!Create()) {
							reason = RS.COULD_NOT_CREATE_TABLE;
							return false;
						}
					}
					// The data step runs even when updateLayout is false, and it can set reason
					// itself.
					if (updateData && !RemovePreviousInventoryAttempts(out reason)) return false;
					break;
				default:
					break;
			}
			return true;
		}

		private bool RemovePreviousInventoryAttempts(out string reason) {
			// Outside demo builds nothing is removed and the step succeeds at once.
			if (BuildType.Online != BuildOnlineEnum.Demo) {
				reason = null; // (default)
				return true;
			}

			// demo only

			IInventory inv = CoreTables.Inventory;
			// Every inventory entry (-1: no id filter) whose description is exactly
			// "SKETCH_SYMBOLS" is removed; the result of each Delete is not checked.
			List<InventorySelectionItem> items = inv.GetSelectionItems(-1);
			foreach (InventorySelectionItem itemIt in items) {
				if (itemIt.Description != "SKETCH_SYMBOLS") continue;
				inv.Delete(itemIt.ID);
			}

			reason = null; // (default)
			return true;
		}
	}
}
