/*
 * Stores group codes per instance and profile in the "group_codes" table, keyed by (instance,
 * profile, code). Reads and writes go through GetWhereConditions, which starts from the profile
 * filter and can narrow by code. The public methods first require IsFilterSet and return false
 * without it. Inserts, updates and deletes that succeed and produce an XmlUpdate also queue a
 * GroupCodeUpdate entry in the core InstanceData table, keyed "profile|code" and stamped with the
 * current time. The Async variants call their synchronous counterparts and pass the result to the
 * callback on the same thread.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Sys;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
	[Serializable()]
	public class GroupCode : Xm8ProfileTable, Ixrerio.Interface.ITables.IGroupCode {
		#region Constants
		/// <summary>
		/// Column index constants must follow the order of the columns array in GetLayout. The
		/// record's Description is stored in the code column. The description column is written
		/// empty and is read only by PreWriteCheckDescription, where a non-empty value carries a
		/// new code.
		/// </summary>
		private const int colInstance = 0;
		private const int colProfile = 1;
		private const int colCode = 2;
		private const int colDesc = 3;
		private const int colType = 4;
		//
		internal const int dbLengthCode = 60;
		internal const int dbLengthDescription = 60;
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
						name: "profile",
						type: Column.DataTypeEnum.String,
						allowNull: false,
						maxLengthOrPrecision: CoreTables.dbLengthProfile,
						fixedWidth: true,
						allowUnicode: true,
						stringCase: StringCaseEnum.Unknown
					),
					new Column (
						name: "code",
						type: Column.DataTypeEnum.String,
						allowNull: false,
						maxLengthOrPrecision: dbLengthCode
					),
					new Column (
						name: "description",
						type: Column.DataTypeEnum.String,
						allowNull: true,
						maxLengthOrPrecision: dbLengthDescription
					),
					new Column (
						name: "type",
						type: Column.DataTypeEnum.Integer,
						allowNull: true
					)
				};
				// The unique primary key (instance, profile, code) lets each code appear once per
				// profile per instance.
				Column[] indexColumns = new Column[] {
					columns[(int) colInstance],
					columns[(int) colProfile],
					columns[(int) colCode]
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
					tableName: "group_codes",
					columns: columns,
					indexes: indexes
				);
			}
			return _layout;
		}
		#endregion // Database Methods
		#region Constructors
		public GroupCode (Database database, string tableOwner,
			Xm8Tables xm8Tables) :
			base (GetLayout(), database, tableOwner, xm8Tables) {
		}
		public GroupCode (GroupCode table) :
			base (table) {
		}
		#endregion // Constructors
		#region Overrides
		public override ITable ConstructCopy ( ) {
			return new GroupCode (this);
		}
		public override int InstanceColumn {
			get {
				return colInstance;
			}
		}
		public override int ProfileColumn {
			get {
				return colProfile;
			}
		}
		#endregion // Overrides
		#region Routines
		/// <summary>
		/// Reads only code and type. When several rows match, only the first returned row fills the
		/// record. With no match, the record stays a fresh empty object and the method returns
		/// false.
		/// </summary>
		private bool Get (WhereConditions where, OrderBy[] orderBy, out GroupCodeRecord record) {
			record = new GroupCodeRecord ();
			bool result = false;
			int[] columns = new int[] {
				colCode,
				colType
			};
			DataRowCollection rows;
			if (GetDataRows (
				columns: columns,
				whereConditions: where,
				orderBy: orderBy,
				rows: out rows
			) && rows.Count > 0) {
				FillRecordFromRow (
					rec: record,
					row: rows[0]
				);
				result = true;
			}
			return result;
		}
		/// <summary>
		/// A null code adds no code condition, so the result matches every row under the current
		/// filter.
		/// </summary>
		private WhereConditions GetWhereConditions (string code) {
			WhereConditions result = GetFilterConditions (filterLevel: FilterLevel);
			if (code != null) {
				result.And (new WhereCondition (columnIndex: colCode, val: code));
			}
			return result;
		}
		/// <summary>
		/// The parameter is matched against the code column. Count stops at one match, and any
		/// exception from the query is reported as false rather than passed on.
		/// </summary>
		public bool Exists (string desc) {
			if (!IsFilterSet ()) {
				return false;
			}
			try {
				return Count (where: GetWhereConditions (desc), atMost: 1) > 0;
			} catch {
				return false;
			}
		}
		public bool Delete (ObservableCollection<GroupCodeSelectionItem> items) {
			if (!IsFilterSet ()) {
				return false;
			}
			try {
				bool result = true;
				// A null collection deletes every row through DeleteAll and queues no per-code
				// InstanceData entries.
				if (items == null) {
					DeleteAll ();
				} else {
					foreach (GroupCodeSelectionItem item in items) {
						string desc = item.Description;
						XmlUpdate xmlUpdate = new XmlUpdate ();
						// Each item's Description is the code value to delete. A fresh XmlUpdate
						// per item collects the change bytes for that row only.
						bool deleted = Delete (whereConditions: GetWhereConditions (desc), xmlUpdate: xmlUpdate) > 0;
						if (deleted && xmlUpdate.Result) {
							XWDateTime dt = new XWDateTime (getCurrentTime: true);
							InstanceData tblInstanceData = Xm8Tables.CoreTables.InstanceDataTable;
							// Example: profile "P1" and code "ABC" give the key "P1|ABC", and a
							// null profile gives "|ABC". The empty onComplete lambda means the
							// outcome of the queued write is not checked here.
							string parameter = string.Format ("{0}|{1}", _profile ?? "", desc);
							tblInstanceData.AddOrUpdateAsync (
								exists: null,
								type: Core.Interface.ITables.InstanceDataType.GroupCodeUpdate,
								code: parameter,
								desc: Core.Sys.XWDateTime.ToDb (dt),
								bytes: xmlUpdate.Bytes,
								onComplete: result2 => { }
							);
						}
						// Because result starts true, the method returns true even when no item
						// matched a row; only an unset filter or an exception yields false.
						result |= deleted;
					}
				}
				return result;
			} catch {
				return false;
			}
		}
		/// <summary>
		/// Inserts with the current Instance and _profile. record.Type is stored as the numeric ID
		/// from GroupingRoutines.TypeToID.
		/// </summary>
		public bool Add (GroupCodeRecord record) {
			if (!IsFilterSet ()) {
				return false;
			}
			ColumnValue[] values = new ColumnValue[] {
				new ColumnValue (columnIndex: colInstance, val: Instance),
				new ColumnValue (columnIndex: colProfile, val: _profile),
				new ColumnValue (columnIndex: colCode, val: record.Description),
				new ColumnValue (columnIndex: colDesc, val: string.Empty),
				new ColumnValue (columnIndex: colType, val: Core.Data.Estimation.GroupingRoutines.TypeToID (record.Type))
			};
			XmlUpdate xmlUpdate = new XmlUpdate ();
			bool result = Insert (columnValues: values, xmlUpdate: xmlUpdate);
			if (result && xmlUpdate.Result) {
				XWDateTime dt = new XWDateTime (getCurrentTime: true);
				InstanceData tblInstanceData = Xm8Tables.CoreTables.InstanceDataTable;
				string parameter = string.Format ("{0}|{1}", _profile ?? "", record.Description);
				tblInstanceData.AddOrUpdateAsync (
					exists: null,
					type: Core.Interface.ITables.InstanceDataType.GroupCodeUpdate,
					code: parameter,
					desc: Core.Sys.XWDateTime.ToDb (dt),
					bytes: xmlUpdate.Bytes,
					onComplete: result2 => { }
				);
			}
			return result;
		}
		/// <summary>
		/// desc selects the existing row by code, and record.Description becomes the new code. The
		/// InstanceData key is built from the old code, and success means at least one row changed.
		/// </summary>
		public bool Update (string desc, GroupCodeRecord record) {
			if (!IsFilterSet ()) {
				return false;
			}
			ColumnValue[] values = new ColumnValue[] {
				new ColumnValue (columnIndex: colCode, val: record.Description),
				new ColumnValue (columnIndex: colDesc, val: string.Empty),
				new ColumnValue (columnIndex: colType, val: Core.Data.Estimation.GroupingRoutines.TypeToID (record.Type))
			};
			XmlUpdate xmlUpdate = new XmlUpdate ();
			bool result = Update (columnValues: values, whereConditions: GetWhereConditions (desc), xmlUpdate: xmlUpdate) > 0;
			if (result && xmlUpdate.Result) {
				XWDateTime dt = new XWDateTime (getCurrentTime: true);
				InstanceData tblInstanceData = Xm8Tables.CoreTables.InstanceDataTable;
				string parameter = string.Format ("{0}|{1}", _profile ?? "", desc);
				tblInstanceData.AddOrUpdateAsync (
					exists: null,
					type: Core.Interface.ITables.InstanceDataType.GroupCodeUpdate,
					code: parameter,
					desc: Core.Sys.XWDateTime.ToDb (dt),
					bytes: xmlUpdate.Bytes,
					onComplete: result2 => { }
				);
			}
			return result;
		}
		/// <summary>
		/// With no filter set, record is null rather than an empty record.
		/// </summary>
		public bool Get (string desc, out GroupCodeRecord record) {
			if (!IsFilterSet ()) {
				record = null;
				return false;
			}
			return Get (
				where: GetWhereConditions (desc),
				orderBy: null,
				record: out record
			);
		}
		/// <summary>
		/// Also serves FillRecordFromRow, since a GroupCodeRecord is passed where a
		/// GroupCodeSelectionItem is expected. The stored type ID is mapped back through
		/// GroupingRoutines.IDToType.
		/// </summary>
		private void FillItemFromRow (GroupCodeSelectionItem item, DataRow row) {
			item.Description = GetColumnAsString (colCode, row);
			item.Type = Core.Data.Estimation.GroupingRoutines.IDToType (GetColumnAsInteger (colType, row));
		}
		private void FillRecordFromRow (GroupCodeRecord rec, DataRow row) {
			FillItemFromRow (
				item: rec,
				row: row
			);
		}
		/// <summary>
		/// A non-null profile filters on that profile instead of the table's current filter level.
		/// A non-null types array limits rows to the listed type IDs; two types, for example,
		/// become an InList condition on their two IDs. Null skips the type filter, and a failed
		/// query returns null.
		/// </summary>
		public List<GroupCodeSelectionItem> GetSelectionItems (string profile, Core.Data.Estimation.GroupingType[] types) {
			int[] columns = new int[] {
				colCode,
				colType
			};
			WhereConditions where = profile != null ? GetFilterConditions (profile) : GetFilterConditions (filterLevel: FilterLevel);
			if (types != null) {
				List<int> ids = new List<int> ();
				foreach (Core.Data.Estimation.GroupingType type in types) {
					ids.Add (Core.Data.Estimation.GroupingRoutines.TypeToID (type));
				}
				where.And (new WhereCondition (colType, WhereCondition.CompareTypeEnum.InList, ids.ToArray ()));
			}
			OrderBy[] orderBy = new OrderBy[] {
				new OrderBy (columnIndex: colCode, descending: false)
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
			List<GroupCodeSelectionItem> results = new List<GroupCodeSelectionItem> ();
			foreach (DataRow row in rows) {
				GroupCodeSelectionItem item = new GroupCodeSelectionItem ();
				FillItemFromRow (item, row);
				results.Add (item);
			}
			return results;
		}

		/// <summary>
		/// Hooks PreWriteCheckDescription into updates, so each written row passes through the
		/// profile change check and the description-to-code move.
		/// </summary>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate ( ) {
			return PreWriteCheckDescription;
		}
		/// <summary>
		/// The profile check runs first, and any result other than Continue is returned unchanged.
		/// A non-empty description value is treated as a new code. If that code already exists
		/// under the current filter the write fails; otherwise it moves into the code column and
		/// the description is cleared again.
		/// </summary>
		private PreWriteResultEnum PreWriteCheckDescription (DataRow row, out string reason) {
			PreWriteResultEnum result = PreWriteChangeProfile (row, out reason);
			if (result != PreWriteResultEnum.Continue) {
				return result;
			}
			string newCode = GetColumnAsString (colDesc, row);
			if (!string.IsNullOrEmpty (newCode)) { // updating the description
				if (Exists (newCode)) { // new description already exists
					return PreWriteResultEnum.Fail;
				}
				SetColumnValue (row, colCode, newCode);
				SetColumnValue (row, colDesc, string.Empty);
			}
			return PreWriteResultEnum.Continue;
		}
		#endregion // Routines
		#region Async Routines
		public void ExistsAsync (string desc, Action<bool> onComplete) {
			onComplete (Exists (desc));
		}
		public void DeleteAsync (ObservableCollection<GroupCodeSelectionItem> items,
			Action<bool> onComplete) {
			onComplete (Delete (items));
		}
		public void AddAsync (GroupCodeRecord record, Action<bool> onComplete) {
			onComplete (Add (record));
		}
		/// <summary>
		/// A null onComplete is skipped. rec is null when no filter is set and an empty record when
		/// no row matched.
		/// </summary>
		public void GetAsync (string desc, Action<GroupCodeRecord> onComplete) {
			GroupCodeRecord rec = null;
			Get (desc, out rec);
			if (onComplete != null) {
				onComplete (rec);
			}
		}
		public void GetSelectionItemsAsync (string profile, Core.Data.Estimation.GroupingType[] types, Action<ObservableCollection<GroupCodeSelectionItem>> onComplete) {
			onComplete (
				new ObservableCollection<GroupCodeSelectionItem> (
					GetSelectionItems (profile, types)
				)
			);
		}
		#endregion // Async Routines
	}
}
