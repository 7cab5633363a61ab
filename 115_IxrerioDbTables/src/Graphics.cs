/*
 * Maps graphics (binary images) in a "graphics" table to typed add, update and lookup calls, with
 * one row per base instance, type code and name. GetLayout builds the column and key description
 * once and hands it to the base constructor. Every query then starts from GetFilterConditions at
 * the table's FilterLevel and narrows by type code and name. Type enums become one-character codes
 * through TypeDatabaseValue. Lookups for price list items send default item names to one shared
 * graphic before the blob is read.
 */
using System;
using System.IO;
using System.Data;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.Db.Database;
using Core.Data;
using Core.Interface.IDatabase;
using System.Collections.Generic;

namespace Ixrerio.Db.Tables {
	[Serializable()]
	public class Graphics : Xm8BaseInstanceTable, Ixrerio.Interface.ITables.IGraphics {
		#region Constants
		// column indexes
		private const int colType = 0;
		private const int colName = 1;
		private const int colGraphic = 2;
		private const int colBaseInstance = 3;
		// length constants
		internal const int dbLengthType = 1;
		internal const int dbLengthName = 10;
		#endregion // Constants

		#region Fields
		/// <summary>
		/// Shared by every Graphics instance; it is built on the first GetLayout call and returned
		/// unchanged afterwards.
		/// </summary>
		private static TableLayout _layout;
		#endregion // Fields

		#region Database Methods
		[NotNull()]
		internal static TableLayout GetLayout ( ) {
			if (_layout == null) {
				// The blob limit works out to 1024 * 1024 = 1,048,576 bytes. Type is a fixed
				// one-character upper-case code, and base_instance defaults to 0 when no value is
				// written.
				Column[] columns = new Column[] {
					new Column (
						name: "type",
						type: Column.DataTypeEnum.String,
						allowNull: false,
						maxLengthOrPrecision: dbLengthType,
						fixedWidth: true,
						allowUnicode: true,
						stringCase: StringCaseEnum.Upper
					),
					new Column (
						name: "name",
						type: Column.DataTypeEnum.String,
						allowNull: false,
						maxLengthOrPrecision: dbLengthName
					),
					Column.BlobColumn (
						name: "graphic",
						allowNull: true,
						maxLength: (int) (1024.0 * 1024.0),
						exportExtension: "jpg",
						exportUnzip: false
					),
					new Column (
						name: "base_instance",
						type: Column.DataTypeEnum.Integer,
						allowNull: false,
						defaultValue: "0"
					)
				};
				// The unique primary key is (base_instance, type, name), so a name can exist once
				// per type within each base instance; inserting the same pair twice under one base
				// instance collides on this key.
				Column[] indexColumns = new Column[] {
					columns[(int) colBaseInstance],
					columns[(int) colType],
					columns[(int) colName]
				};
				Index[] indexes = new Index[] {
					new Index (
						indexName: "i0",
						columns: indexColumns,
						isUnique: true,
						isPrimary:
						true
					)
				};
				_layout = new TableLayout (
					tableName: "graphics",
					columns: columns,
					indexes: indexes
				);
			}
			return _layout;
		}
		#endregion // Database Methods
		#region Constructors
		public Graphics (Database database, string tableOwner, Xm8Tables xm8Tables) :
			base (GetLayout(), database, tableOwner, xm8Tables) {
		}
		public Graphics (Graphics table) :
			base (table) {
		}
		#endregion // Constructors
		#region Overrides
		public override ITable ConstructCopy ( ) {
			return new Graphics (this);
		}
		public override int BaseInstanceColumn {
			get {
				return colBaseInstance;
			}
		}
		#endregion // Overrides

		#region Routines
		/// <summary>
		/// Only PriceListItem ("0") and MIL ("3") have codes. Any other enum value leaves result
		/// null, which then flows unchanged into column values and where conditions.
		/// </summary>
		public static string TypeDatabaseValue (GraphicsInfo.TypeEnum type) {
			string result = null;
			switch (type) {
			case GraphicsInfo.TypeEnum.PriceListItem:
				result = "0";
				break;
			case GraphicsInfo.TypeEnum.MIL:
				result = "3";
				break;
			}
			return result;
		}
		/// <summary>
		/// Inverse of TypeDatabaseValue; any string other than "0" or "3", including null, falls
		/// back to PriceListItem.
		/// </summary>
		public static GraphicsInfo.TypeEnum DatabaseToType (string type) {
			GraphicsInfo.TypeEnum result = GraphicsInfo.TypeEnum.PriceListItem;
			switch (type) {
			case "0":
				result = GraphicsInfo.TypeEnum.PriceListItem;
				break;
			case "3":
				result = GraphicsInfo.TypeEnum.MIL;
				break;
			}
			return result;
		}
		/// <summary>
		/// Writes a full row that includes the owning BaseInstance. ToArray copies the stream's
		/// whole contents, whatever its current position.
		/// </summary>
		public bool AddGraphic (GraphicsInfo.TypeEnum type, string name,
			MemoryStream graphic) {
			ColumnValue[] values = new ColumnValue[] {
				new ColumnValue (columnIndex: colBaseInstance, val: BaseInstance),
				new ColumnValue (columnIndex: colType, val: TypeDatabaseValue (type)),
				new ColumnValue (columnIndex: colName, val: name),
				new ColumnValue (columnIndex: colGraphic, val: graphic.ToArray ())
			};
			return base.Insert (columnValues: values);
		}
		public bool UpdateGraphic (GraphicsInfo.TypeEnum type, string name,
			MemoryStream graphic) {
			ColumnValue[] valuesForUpdate = new ColumnValue[] {
				new ColumnValue (columnIndex: colType, val: TypeDatabaseValue (type)),
				new ColumnValue (columnIndex: colName, val: name),
				new ColumnValue (columnIndex: colGraphic, val: graphic.ToArray ())
			};
			// Rows are found by type and name within the current filter, and the same type and
			// name are written back, so in practice only the graphic bytes change. The call
			// reports success only when exactly one row was updated; zero or several matches
			// return false.
			WhereConditions where = GetFilterConditions (filterLevel: FilterLevel);
			where.And (new WhereCondition (columnIndex: colType, val: TypeDatabaseValue (type)));
			where.And (new WhereCondition (columnIndex: colName, val: name));
			return Update (columnValues: valuesForUpdate, whereConditions: where) == 1;
		}
		public bool SelectGraphic (GraphicsInfo.TypeEnum type, string name, out MemoryStream graphic) {
			graphic = null;

			// default PL item uses same default graphic to reduce graphic storage
			string _name = name;
			// Example: a price list item whose name MiscStrings.IsPLDefaultItemGraphic recognises
			// is looked up under GraphicsInfo.DefaultPLGraphicName instead, so all such items read
			// the same stored row. Other types keep the name they were given.
			if (type == GraphicsInfo.TypeEnum.PriceListItem && MiscStrings.IsPLDefaultItemGraphic (_name)) {
				_name = GraphicsInfo.DefaultPLGraphicName;
			}

			WhereConditions where = GetFilterConditions (filterLevel: FilterLevel);
			where.And (new WhereCondition (columnIndex: colType, val: TypeDatabaseValue (type)));
			where.And (new WhereCondition (columnIndex: colName, val: _name));
			byte[] bytes;
			GetBlobBytes (
				column: colGraphic,
				whereConditions: where,
				array: out bytes
			);
			// A missing row or a null blob leaves bytes null, so graphic stays null and the method
			// returns false.
			if (bytes != null) {
				graphic = new MemoryStream (bytes);
			}
			return bytes != null;
		}
		/// <summary>
		/// Same lookup as the out-parameter overload, but it returns the raw bytes, or null when
		/// nothing was found.
		/// </summary>
		public byte[] SelectGraphic (GraphicsInfo.TypeEnum type, string name) {
			// default PL item uses same default graphic to reduce graphic storage
			string _name = name;
			if (type == GraphicsInfo.TypeEnum.PriceListItem && MiscStrings.IsPLDefaultItemGraphic (_name)) {
				_name = GraphicsInfo.DefaultPLGraphicName;
			}
			WhereConditions where = GetFilterConditions (filterLevel: FilterLevel);
			where.And (new WhereCondition (columnIndex: colType, val: TypeDatabaseValue (type)));
			where.And (new WhereCondition (columnIndex: colName, val: _name));
			byte[] bytes;
			GetBlobBytes (
				column: colGraphic,
				whereConditions: where,
				array: out bytes
			);
			return bytes;
		}

		/// <summary>
		/// Returns only the names of the given type within the current filter, sorted ascending.
		/// Null means the row query itself failed, while an empty list means there were no matches.
		/// </summary>
		public List<GraphicsSelectionItem> GetSelectionItems (GraphicsInfo.TypeEnum type) {
			int[] columns = new int[] {
				colName
			};
			WhereConditions where = GetFilterConditions (filterLevel: FilterLevel);
			where.And (new WhereCondition (columnIndex: colType, val: TypeDatabaseValue (type)));
			OrderBy[] orderBy = new OrderBy[] {
				new OrderBy (columnIndex: colName, descending: false)
			};
			DataRowCollection rows;
			if (!GetDataRows (
				columns: columns,
				whereConditions: where,
				orderBy: orderBy,
				rows: out rows
			)) {
				return null;
			}
			List<GraphicsSelectionItem> results = new List<GraphicsSelectionItem> ();
			foreach (DataRow row in rows) {
				results.Add (RowToItem (row));
			}
			return results;
		}
		private GraphicsSelectionItem RowToItem (DataRow row) {
			GraphicsSelectionItem result = new GraphicsSelectionItem () {
				Name = GetColumnAsString (colName, row)
			};
			return result;
		}
		#endregion // Routines
		#region Async Routines
		/// <summary>
		/// Runs the lookup on the calling thread and invokes onComplete before returning, passing
		/// null when no graphic was found.
		/// </summary>
		public void SelectGraphicAsync (GraphicsInfo.TypeEnum type, string name, Action<byte[]> onComplete) {
			// default PL item uses same default graphic to reduce graphic storage
			string _name = name;
			if (type == GraphicsInfo.TypeEnum.PriceListItem && MiscStrings.IsPLDefaultItemGraphic (_name)) {
				_name = GraphicsInfo.DefaultPLGraphicName;
			}
			WhereConditions where = GetFilterConditions (filterLevel: FilterLevel);
			where.And (new WhereCondition (columnIndex: colType, val: TypeDatabaseValue (type)));
			where.And (new WhereCondition (columnIndex: colName, val: _name));
			byte[] bytes;
			GetBlobBytes (
				column: colGraphic,
				whereConditions: where,
				array: out bytes
			);
			onComplete (bytes);
		}
		#endregion // Async Routines
	}
}
