/*
 * Holds named inventory items per instance in the "inventory_items" table, keyed by (instance,
 * name). Single-row operations build their own condition from the current Instance and the item
 * name, while GetSelectionItems uses the base filter conditions. Records and selection items are
 * filled from rows by the same FillItemFromRow helper, so both carry name, type string and
 * description.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Core.Sys;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
	[Serializable()]
	public class InventoryItem : Xm8InstanceTable, Ixrerio.Interface.ITables.IInventoryItem {
		#region Constants
		// column indexes
		private const int colInstance = 0;
		private const int colName = 1;
		private const int colType = 2;
		private const int colDescription = 3;
		// length constants
		internal const int dbLengthName = 32;
		internal const int dbLengthType = 1;
		internal const int dbLengthDescription = 512;
		#endregion // Constants

		#region Fields
		private static TableLayout _layout;
		#endregion // Fields

		#region Database Methods
		[NotNull()]
		internal static TableLayout GetLayout ( ) {
			if (_layout == null) {
				Column[] columns = new Column[] {
					new Column (
						name: "instance",
						type: Column.DataTypeEnum.Integer,
						allowNull: false
					),
					new Column (
						name: "name",
						type: Column.DataTypeEnum.String,
						allowNull: false,
						maxLengthOrPrecision: dbLengthName
					),
					new Column (
						name: "type",
						type: Column.DataTypeEnum.String,
						allowNull: true,
						maxLengthOrPrecision: dbLengthType,
						fixedWidth: true
					),
					new Column (
						name: "description",
						type: Column.DataTypeEnum.String,
						allowNull: true,
						maxLengthOrPrecision: dbLengthDescription
					)
				};
				// The unique primary key (instance, name) allows each name once per instance.
				Column[] indexColumns = new Column[] {
					columns[(int) colInstance],
					columns[(int) colName]
				};
				Index[] indexes = new Index[] {
					new Index (
						indexName: "i0",
						columns: indexColumns,
						isUnique: true,
						isPrimary: true
					)
				};
				_layout = new TableLayout (
					tableName: "inventory_items",
					columns: columns,
					indexes: indexes
				);
			}
			return _layout;
		}
		#endregion // Database Methods
		#region Constructors
		public InventoryItem (Database database, string tableOwner,
			Xm8Tables xm8Tables) :
			base (GetLayout(), database, tableOwner, xm8Tables) {
		}
		public InventoryItem (InventoryItem table) :
			base (table) {
		}
		#endregion // Constructors
		#region Overrides
		public override ITable ConstructCopy ( ) {
			return new InventoryItem (this);
		}
		public override int InstanceColumn {
			get {
				return colInstance;
			}
		}
		#endregion // Overrides

		#region Routines
		/// <summary>
		/// Filters on Instance directly rather than through GetFilterConditions, so single-row
		/// operations match exactly one instance and name.
		/// </summary>
		private WhereConditions GetWhereConditions (string name) {
			WhereConditions result = new WhereConditions (
				new WhereCondition (columnIndex: colInstance, val: Instance)
			);
			result.And (new WhereCondition (columnIndex: colName, val: name));
			return result;
		}
		/// <summary>
		/// An XDbException during the query returns false. In that case, and when no row matches,
		/// record is a new empty record rather than null. Only the first matching row is read.
		/// </summary>
		private bool Get (WhereConditions where, out InventoryItemRecord record) {
			record = new InventoryItemRecord ();
			int[] columns = new int[] {
				colName,
				colType,
				colDescription
			};
			try {
				DataRowCollection rows;
				if (GetDataRows (
					columns: columns,
					whereConditions: where,
					orderBy: null,
					rows: out rows
				) && rows.Count > 0) {
					FillRecordFromRow (
						rec: record,
						row: rows[0]
					);
					return true;
				}
				return false;
			} catch (XDbException) {
				return false;
			}
		}
		/// <summary>
		/// Count stops after the first match, so this only tests whether the name is present.
		/// </summary>
		public bool Exists (string name) {
			return Count (
				where: GetWhereConditions (name: name),
				atMost: 1
			) > 0;
		}
		/// <summary>
		/// The type string goes into a fixed-width one-character column and the description into a
		/// 512-character column, matching dbLengthType and dbLengthDescription.
		/// </summary>
		public bool Add (InventoryItemRecord record) {
			ColumnValue[] values = new ColumnValue[] {
				new ColumnValue (columnIndex: colInstance, val: Instance),
				new ColumnValue (columnIndex: colName, val: record.Name),
				new ColumnValue (columnIndex: colType, val: record.TypeString),
				new ColumnValue (columnIndex: colDescription, val: record.Description)
			};
			return Insert (columnValues: values);
		}
		public bool Get (string name, out InventoryItemRecord record) {
			return Get (where: GetWhereConditions (name), record: out record);
		}
		/// <summary>
		/// name finds the existing row, and record.Name may rename it. Returns true only when
		/// exactly one row was updated, so a missing name returns false.
		/// </summary>
		public bool Update (string name, InventoryItemRecord record) {
			ColumnValue[] values = new ColumnValue[] {
				new ColumnValue (columnIndex: colName, val: record.Name),
				new ColumnValue (columnIndex: colType, val: record.TypeString),
				new ColumnValue (columnIndex: colDescription, val: record.Description)
			};
			return Update (columnValues: values, whereConditions: GetWhereConditions (name)) == 1;
		}
		/// <summary>
		/// Returns true only when exactly one row was removed.
		/// </summary>
		public bool Delete (string name) {
			return Delete (whereConditions: GetWhereConditions (name)) == 1;
		}
		/// <summary>
		/// A record is filled through the selection-item helper, since an InventoryItemRecord is
		/// passed where an InventoryItemSelectionItem is expected.
		/// </summary>
		private void FillRecordFromRow (InventoryItemRecord rec, DataRow row) {
			FillItemFromRow (
				item: rec,
				row: row
			);
		}
		private void FillItemFromRow (InventoryItemSelectionItem item, DataRow row) {
			item.Name = GetColumnAsString (colName, row);
			item.TypeString = GetColumnAsString (colType, row);
			item.Description = GetColumnAsString (colDescription, row);
		}
		/// <summary>
		/// Returns every item under the base filter conditions, sorted by name. Null means the
		/// query failed, and an empty list means none exist.
		/// </summary>
		public List<InventoryItemSelectionItem> GetSelectionItems ( ) {
			int[] columns = new int[] {
				colName,
				colType,
				colDescription
			};
			OrderBy[] orderBy = new OrderBy[] {
				new OrderBy (columnIndex: colName, descending: false)
			};
			DataRowCollection rows;
			if (!GetDataRows (
				columns: columns,
				whereConditions: GetFilterConditions (),
				orderBy: orderBy,
				rows: out rows
			)) {
				return null;
			}
			List<InventoryItemSelectionItem> results = new List<InventoryItemSelectionItem> ();
			foreach (DataRow row in rows) {
				InventoryItemSelectionItem item = new InventoryItemSelectionItem ();
				FillItemFromRow (item, row);
				results.Add (item);
			}
			return results;
		}
		#endregion // Routines
	}
}
