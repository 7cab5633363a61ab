/*
 * Stores named network address groups in a table keyed by instance, profile and name, with a
 * description, user code, public flag and a compressed document per row. The table layout is built
 * once by GetLayout, cached in a static field and handed to the base class by the main
 * constructor. Lookups, inserts, updates and deletes are scoped by the base filter conditions,
 * optionally narrowed to one name, and return false when no filter is set. UpdateLayout upgrades
 * existing data for layout version 22 by upper-casing stored user codes.
 */
namespace Ixrerio.Db.Tables {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Core.Db.Database;
	using Core.Interface.IDatabase;
using Ixrerio.Data;
using Ixrerio.Data.SystemDoc;
	using Core.Db.Tables;
	using Ixrerio.Interface.ITables;
	using System.Collections.ObjectModel;
	using Core.Sys;
	using Core.Data.Res;

	[Serializable]
	public class NetAddressGroup : Xm8ProfileTable, INetAddressGroup {

	// table columns
	private const int colInstance = 0; // INSTANCE (SHORT)
	private const int colProfile = 1;  // PROFILE (STRING)
	private const int colName = 2; // NAME (STRING)
	private const int colDesc = 3; // DESCRIPTION (STRING)
	private const int colUser = 4; // USER CODE (STRING)
	private const int colPublic = 5; // PUBLIC (BOOL)
	/// <summary>
	/// Holds the compressed bytes that UpdateDoc writes and SelectDoc decompresses.
	/// </summary>
	private const int colDoc = 6; // DATA

	// column max lengths
	internal const int dbLengthName = 12;
	internal const int dbLengthDesc = 40;

	//------------------------------------------------------------------------
	// Initialization/Construction
	//------------------------------------------------------------------------

	// cached layout
	private static TableLayout _layout = null;
	[NotNull]
	internal static TableLayout GetLayout() {
		if (_layout == null) {
			// columns
			Column[] cols = new Column[] {
				new Column("instance", Core.Db.Database.Column.DataTypeEnum.Integer, false, 0, 0), // colInstance
				new Column("profile", Core.Db.Database.Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Upper), // colProfile
				new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0), // colName
				new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0), // colDesc
				new Column("user_code", Column.DataTypeEnum.String, true, 256, 0, false, true, null, StringCaseEnum.Upper), // colUser
				new Column("public", Column.DataTypeEnum.Boolean, true, 0, 0), // colPublic
				Column.XactDocColumn("data", true, 8192) // colDoc
			};
			
			// indexes
			Column[] idxCols = new Column[]{ cols[colInstance], cols[colProfile], cols[colName] };
			// The single index spans the same three columns that GetWhereConditions uses to find
			// one group.
			Index[] idxs = new Index[] { new Index("i0", idxCols, true, true) };
			
			_layout = new TableLayout("net_address_groups", cols, idxs);
		}
		return _layout;
	}

	public NetAddressGroup(Database database, string tableOwner, Xm8Tables xm8Tables)
		: base(GetLayout(), database, tableOwner, xm8Tables) {
	}

	public NetAddressGroup(NetAddressGroup table)
		: base(table) {
	}

	public override ITable ConstructCopy() {
		return (new NetAddressGroup(this));
	}

	//------------------------------------------------------------------------
	// ITable Overrides
	//------------------------------------------------------------------------

	public override int InstanceColumn {
		get { return colInstance; }
	}

	public override int ProfileColumn {
		get { return colProfile; }
	}

	//------------------------------------------------------------------------
	// Internal Methods
	//------------------------------------------------------------------------

	// get where condtion object that will be needed in most queries
	private WhereConditions GetWhereConditions(string name) {
		// The filter supplies the instance and profile scope. With a null name, the conditions
		// match every group in that scope, which is how GetSelectionItems lists them.
		WhereConditions csKey = GetFilterConditions(this.FilterLevel);
		if (name != null) {
			csKey.And(new WhereCondition(colName, name));
		}
		return csKey;
	}

	public bool Exists(string name) {
		if (!IsFilterSet()) {
			return false;
		}
		try {
			// Count all instances that match the where condition. 
			// ... including a document that doesn't exist is fine, as
			// we don't need it for counting.
			return (Count(GetWhereConditions(name), 1) > 0);
		}
		catch {
			return false;
		}
	}

	public bool AddIfNotExist(string name) {
		if (!IsFilterSet()) {
			return false;
		}
		ColumnValue[] cols = new ColumnValue[] { 
			new ColumnValue(colInstance, Instance),
			new ColumnValue(colProfile, _profile ?? ""),
			new ColumnValue(colName, name)
		};

		string reasoning = "";
		bool transactionError = false;
		// When the insert fails, the method returns the transactionError flag, which Insert sets
		// (as its alreadyExists argument) when the group already exists. So it returns true only
		// if the group already exists.
		if (!Insert(cols, ref transactionError, ref reasoning)) {
			return transactionError;
		}
		else {
			return true;
		}
	}

	public bool Delete(string name) {
		if (!IsFilterSet()) {
			return false;
		}
		try {
			// All matching rows are deleted, so the result is true if at least one was removed.
			// Exceptions become false.
			return (Delete(GetWhereConditions(name)) > 0);
		}
		catch {
			return false;
		}
	}

	
	public bool UpdateDoc(string name, NetAddressGroupDoc doc) {
		if (!IsFilterSet()) {
			return false;
		}
		// convert to byte array
		byte[] rawDoc;
		// If compression fails, nothing is written.
		if (!CompressDoc(doc, colDoc, out rawDoc)) {
			return false;
		}
		
		// update
		ColumnValue[] cols = new ColumnValue[] {
			new ColumnValue(colName, doc.Name),
			new ColumnValue(colDesc, doc.Description),
			new ColumnValue(colUser, doc.User),
			new ColumnValue(colPublic, doc.Public),
			new ColumnValue(colDoc, rawDoc)
		};
		// Exactly one row must change. No match or several matches both give false.
		bool ret = (Update(cols, GetWhereConditions(name)) == 1);
		
		return ret;
	}

	public bool SelectDoc(string name, out NetAddressGroupDoc doc) {
		doc = new NetAddressGroupDoc();
		bool tooBig;
		// When the document is too large, doc is set to null but ret is returned unchanged, so
		// callers should check doc as well as the result.
		bool ret = GetDecompressedDoc(colDoc, GetWhereConditions(name), doc, out tooBig);
		if (tooBig || !ret) {
			doc = null;
		}
		return ret;
	}

	// returns the selection items, null on failure.
	public List<NetAddressGroupSelectionItem> GetSelectionItems() {
		// Only the summary columns are read. The compressed document is not loaded for the list.
		int[] cols = new int[] { colName, colDesc, colUser, colPublic };
		DataRowCollection rows;
		if (!GetDataRows(cols, GetWhereConditions(null), null, out rows)) {
			return null;
		}

		List<NetAddressGroupSelectionItem> items = new List<NetAddressGroupSelectionItem>();
		foreach (DataRow row in rows) {
			items.Add(RowToItem(row));
		}
		return items;
	}

	private NetAddressGroupSelectionItem RowToItem(DataRow row) {
		return new NetAddressGroupSelectionItem() {
			Name = GetColumnAsString(colName, row),
			Description = GetColumnAsString(colDesc, row),
			User = GetColumnAsString(colUser, row),
			Public = GetColumnAsString(colPublic, row)
		};
	}

	public void GetSelectionItemsAsync([CanBeNull] Action<ObservableCollection<NetAddressGroupSelectionItem>> onComplete) {
		if (onComplete != null) {
			// A null result from GetSelectionItems is passed to the callback as null.
			List<NetAddressGroupSelectionItem> items = GetSelectionItems();
			onComplete.Invoke(items == null ? null : new ObservableCollection<NetAddressGroupSelectionItem>(items));
		}
	}
	
	public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason) {
		reason = null;
		// Only version 22 has a step. Any other version, or version 22 without updateData,
		// succeeds without touching the table.
		switch (layoutVersion) {
			case 22:
				if (updateData) {
					// user to upper case
					Column col = _layout.Columns[colUser];
					// The column's upper-case setting is cleared while rows are rewritten and
					// restored in the finally block, even when UserToUpper fails or throws.
					StringCaseEnum orig = col.StringCase;
					col.SetStringCase(StringCaseEnum.Unknown);
					try {
						if (!UserToUpper(out reason)) return false;
					}
					finally {
						col.SetStringCase(orig);
					}
				}
				break;
		}
		return true;
	}

	private bool UserToUpper([CanBeNull] out string reason) {
		// Sets user_code to its upper-case form only in rows where the two differ. For example,
		// "ab12" becomes "AB12" while "AB12" is left alone. The condition has no instance or
		// profile filter, so it covers the whole table.
		ModifiedColumn modify = new ModifiedColumn(colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
		ColumnValue[] cols = new ColumnValue[] { new ColumnValue(colUser, modify) };
		WhereConditions csKey = new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.NotEqual, modify));
		// Only a negative count is treated as failure. Zero updated rows counts as success.
		if (Update(cols, csKey) < 0) {
			reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
			return false;
		}
		reason = null;
		return true;
	}
	}

}
