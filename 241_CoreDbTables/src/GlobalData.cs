/*
 * Stores global records in the global_data table, each with a type, a code, a description and a
 * compressed XactDoc blob, unique per base instance, type and code. Readers and writers go through
 * Get, Add, Update and AddOrUpdate, which all locate rows through GetWhereConditions. During
 * import, PreImportDelete saves the current content of versioned rows into VersionedData before
 * they are deleted. PreWriteCheckVersion, handed out as the pre-write hook, then compares each
 * incoming row with the saved or current record and keeps whichever is newer. UpdateLayout handles
 * layout migrations 24 and 40.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Core.Db.Tables
{
	using Data;
	using Database;
	using Interface.IDatabase;
	using Interface.ITables;
	using Sys;
	using Sys.NoRes;
	using Sys.XactDocs;
	using Sys.Zip;

    [Serializable]
	public class GlobalData : DalmeNixInstanceTable, IGlobalData, ITypeDbTable
	{
		/// <summary>
		/// Shared by all instances; created on the first GetLayout call and reused after that.
		/// </summary>
		static TableLayout _layout = null;
		/// <summary>
		/// Type filter set by SetTypes and added to the conditions by
		/// GetFilterConditions(FilterLevelEnum); the copy constructor duplicates it.
		/// </summary>
		GlobalDataType[] _types = null;
		/// <summary>
		/// Filled by PreImportDelete and read by PreWriteCheckVersion, keyed by ComposeUniqueID;
		/// the copy constructor does not copy it.
		/// </summary>
		Dictionary<string, GlobalDataRecord> _versionedData = null;

		/// <summary>
		/// Get a copy of the TableLayout of this table.
		/// </summary>
		[NotNull]
		public static TableLayout GetLayout()
		{
			return _layout ?? (_layout = CreateTableLayout());
		}

		[NotNull]
		static TableLayout CreateTableLayout()
        {
            // The column order fixes the numeric indexes used throughout the class: 0 type, 1
            // code, 2 description, 3 data, 4 base_instance, 5 last_updated. The data blob is sized
            // 32 * 1024 * 1024 = 33,554,432.
            Column[] columns = {
                /*  Name               Data Type     NNN Size AI PK Unq Def                Value                                         Case               IsTypeColumn*/
                new Column("type",     Column.DataTypeEnum.String, false,    32, 0, false, true, null,               StringCaseEnum.Upper, true),
                new Column("code",     Column.DataTypeEnum.String, false,    64, 0, false, true, null,               "",                                                                 StringCaseEnum.Preserve),
                new Column("description", Column.DataTypeEnum.String, true,  256, 0, false, true, null,               "",                                                                 StringCaseEnum.Preserve),
                Column.XactDocColumn      ("data",                            true,                            32 * 1024 * 1024),
                new Column("base_instance",  Column.DataTypeEnum.Int,  false,   0, 0, false, false, "0",              "",                                                                 StringCaseEnum.Preserve),
                Column.LastUpdatedColumn("last_updated")
            };

            // This unique index allows at most one row per type and code within a base instance,
            // so Add for an existing pair conflicts; AddOrUpdate checks Exists first for that
            // reason.
            Index[] indexes = {
                new Index("i0", new Column[] { columns[4], columns[0], columns[1] }, true, true) // base_instance, type, code unique
            };

            return new TableLayout("global_data", columns, indexes);
		}

		public GlobalData([CanBeNull]Database.Database database, [CanBeNull]string tableOwner, [CanBeNull]CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
                  { }

		/// <summary>
		/// The type filter is copied into a new array so the copy and the source can change their
		/// filters independently.
		/// </summary>
		public GlobalData([NotNull]GlobalData peer): base(peer)
        {
			if (peer._types != null) {
				_types = new GlobalDataType[peer._types.Length];
				peer._types.CopyTo(_types, 0);
			}
		}

		/// <summary>
		/// Construct a copy of the this object, that is not yet attached to a database (in file format).
		/// </summary>
		/// <returns>Must never return null</returns>
		public override ITable ConstructCopy()
		{
			return new GlobalData(this);
		}

		/// <summary>
		/// Every ICoreDbTable has to decide which column number is to be taken as base instance.
		/// (For example the GlobalData table uses its column number 4 for base instance)
		/// </summary>
		public override int BaseInstanceColumn { get { return 4; } }

		/// <summary>
		/// Every ITypeDbTable has to decide which column number is to be taken as type.
		/// </summary>
		public int TypeColumn { get { return 0; } }


		/// <summary>
		/// Strings are turned into enum values by GlobalDataTypes.StringToEnum, with
		/// GlobalDataType.Unknown as the fallback value, and the result goes into _types.
		/// </summary>
		public bool SetTypes([CanBeNull]IEnumerable<string> types)
        {
			return IDbUtils.StringsToTypes(types, GlobalDataTypes.StringToEnum, GlobalDataType.Unknown, ref _types);
		}

		public List<string> GetTypes()
        {
			return IDbUtils.TypesToStrings(_types, GlobalDataTypes.EnumToString);
		}

		/// <summary>
		/// Filter the CoreProfileTable to the eligible type
		/// (use type in all records of the table)
		/// </summary>
		public bool FilterToTypeDuringImport { get; set; }

		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			// The base conditions are extended with this instance's _types filter on column 0.
			WhereConditions where = base.GetFilterConditions(filterLevel);
            AddTypesToWhere(filterLevel, TypeColumn, _types, GlobalDataTypes.EnumToString, where);
			return where;
		}

		/// <summary>
		/// Create a WhereConditions to find the specified type & code
		/// </summary>
		WhereConditions GetWhereConditions(GlobalDataType type, string code)
		{
            // Unknown is rejected because it cannot name a single stored type string.
            if (type == GlobalDataType.Unknown) {
				throw new Exception("May not pass unknown for type");
			}

			// This calls the base version, so the _types filter from this class's override is
			// skipped and only the requested type is applied.
			WhereConditions where = base.GetFilterConditions(FilterLevel);
            where.And(new WhereCondition(TypeColumn, GlobalDataTypes.EnumToString(type)));
			// A null code matches every code of the type; GetSelectionItems relies on this.
			if (code != null) {
                where.And(new WhereCondition(1, code));
            }

			return where;
		}

		/// <summary>
		/// Replace database version row, if the supplied version is higher than we have stored
		/// </summary>
		internal bool AddOrUpdateDatabaseVersion(string code, int version)
		{
			// The DbVersion number is kept as text in column 2, the description column, not in the
			// data blob.
			int[] wantedColumns = { 2 };
            WhereConditions where = GetWhereConditions(GlobalDataType.DbVersion, code);
			DataRowCollection rows;
			if (GetDataRows(wantedColumns, where, null, out rows) && rows != null && rows.Count != 0)
            {
                int oldVersion;

                // If the stored text parses and the new version is not higher, the row stays as it
                // is. Stored "12" with version 12 returns true unchanged; version 13 rewrites it
                // to "13". Unparsable stored text is always overwritten.
                if (int.TryParse(GetColumnAsString(2, rows[0]), out oldVersion) &&
                    version <= oldVersion)
						return true;

                ColumnValue[] cvs = { new ColumnValue(2, version.ToString()) };
                // Success requires exactly one updated row.
                return Update(cvs, where) == 1;
            }
			// When there is no row, a new one is inserted with the version in the description and
			// no data value.
			ColumnValue[] values = {
					new ColumnValue(BaseInstanceColumn,  BaseInstance),
					new ColumnValue(TypeColumn, GlobalDataTypes.EnumToString(GlobalDataType.DbVersion)),
					new ColumnValue(1, code),
					new ColumnValue(2, version.ToString())
            };
            return Insert(values);
        }

		/// <summary>
		/// Build string based on toString of type and string conversion of code
		/// </summary>
		[NotNull]
		public static string ComposeUniqueID(GlobalDataType type, string code)
		{
			// The key is the type string and the code joined by "|", so code "abc" gives "<type
			// string>|abc". It keys VersionedData.
			return GlobalDataTypes.EnumToString(type) + "|" + code;
		}

		//------------------------------------------------------------------------

		public bool Get(GlobalDataType type, out byte[] bytes)
		{
			string desc;
			// The empty string serves as the code for single-entry types; the description is read
			// and then discarded.
			return Get(type, "", out desc, out bytes);
		}

		public bool Get(GlobalDataType type, out XactDoc doc)
		{
			string desc;
			return Get(type, "", out desc, out doc);
		}

		public bool AddOrUpdate(bool? exists, GlobalDataType type, XactDoc doc)
		{
			// Both the code and the description are stored as empty strings.
			return AddOrUpdate(exists, type, "", "", doc);
		}

		//--------------------------------------------------------------------

		/// <summary> Delete all rows from database, not in the provided type list </summary>
		/// <param name="typesToKeep">Only rows with types in this list will not be deleted</param>
		public bool DeleteAllExcept(List<GlobalDataType> typesToKeep)
		{
			// With a null list no condition is built, and Delete is called with null conditions.
			WhereConditions where = null;
			if (typesToKeep != null) {
				// An empty list takes the else branch and produces a NotIn condition with an empty
				// array.
				if (typesToKeep.Count == 1) {
					// only one item, use inequality operator
					where = new WhereConditions(new WhereCondition(TypeColumn, WhereCondition.CompareTypeEnum.NotEqual,
							                                     GlobalDataTypes.EnumToString(typesToKeep[0])));
				} else {
					// multiple items, use 'Not In' with list of strings
					List<string> inList = new List<string>();
					foreach (GlobalDataType type in typesToKeep) {
						inList.Add(GlobalDataTypes.EnumToString(type));
					}
					where = new WhereConditions(new WhereCondition(TypeColumn, WhereCondition.CompareTypeEnum.NotIn, inList.ToArray()));
				}
			}
			// Delete's count is checked only for being negative, so deleting zero rows still
			// counts as success.
			return Delete(where) >= 0;
        }

		public bool Exists(GlobalDataType type, string code)
        {
			// Any positive count from Count with the type and code conditions means the pair
			// exists; an Unknown type throws inside GetWhereConditions.
			return Count(GetWhereConditions(type, code), 1) > 0;
		}

		public bool Get(GlobalDataType type, string code, out string desc, out byte[] bytes)
		{
            // Values are read afterwards by table column index (2 and 3), not by position in this
            // array.
            int[] wantedColumns = {2, 3}; // description & data

            WhereConditions where = GetWhereConditions(type, code);

			DataRowCollection rows;
			// Only the first returned row is used; the unique index allows at most one per base
			// instance.
			if (GetDataRows(wantedColumns, where, null, out rows) && rows.Count > 0) {
				DataRow row = rows[0];
				if (row != null) {
					desc = GetColumnAsString(2, row);
					bytes = GetColumnAsBlob(3, row);
					return true;
				}
			}
			// On a miss or a read failure both outputs are null and the result is false.
			desc = null;
			bytes = null;
			return false;
		}

		public bool Get(GlobalDataType type, string code, out string desc, out XactDoc doc)
		{
			byte[] bytes;
			if (Get(type, code, out desc, out bytes) == false) {
				doc = null;
				return false;
			}
			// The result is whatever Load returns, so doc is non-null even when the blob fails to
			// load and false is returned.
			doc = new XactDoc();
            return doc.Load(bytes, true);
		}

		public bool Add(GlobalDataType type, string code, string desc, byte[] bytes)
		{
            ColumnValue[] values = {
							   new ColumnValue(BaseInstanceColumn,  BaseInstance),
							   new ColumnValue(TypeColumn, GlobalDataTypes.EnumToString(type)),
							   new ColumnValue(1,    code),
							   new ColumnValue(2,    desc),
							   new ColumnValue(3,    bytes)
            };
		    return Insert(values);
        }

		public bool Add(GlobalDataType type, string code, string desc, XactDoc doc)
		{
			byte[] bytes;
			// Compression for column 3 happens before any database access; if it fails, nothing is
			// written.
			if (CompressDoc(doc, 3, out bytes) == false) {
				return false;
			}
			return Add(type, code, desc, bytes);
        }

		public bool Update(GlobalDataType type, string code, string desc, byte[] bytes)
		{
			ColumnValue[] values = { new ColumnValue(2, desc), new ColumnValue(3, bytes) };
            WhereConditions where = GetWhereConditions(type, code);
		    // Success means at least one row changed.
		    return Update(values, where, true) > 0;
		}

		public bool Update(GlobalDataType type, string code, string desc, XactDoc doc)
		{
			byte[] bytes;
			if (!CompressDoc(doc, 3, out bytes)) {
				return false;
			}
			return Update(type, code, desc, bytes);
		}

		public bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, byte[] bytes)
		{
			// A caller that already knows whether the row exists can pass true or false to skip
			// the extra Count query.
			if (!exists.HasValue) {
				exists = Exists(type, code);
			}
			if (!exists.Value)
				return Add(type, code, desc, bytes);

			return Update(type, code, desc, bytes);
		}

		public bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, XactDoc doc)
		{
			if (!exists.HasValue) {
				exists = Exists(type, code);
			}
			if (!exists.Value)
				return Add(type, code, desc, doc);

			return Update(type, code, desc, doc);
		}

		/// <summary>
		/// Only code and description are mapped; the callers must have selected columns 1 and 2.
		/// </summary>
		GlobalDataSelectionItem RowToItem([NotNull]DataRow row)
		{
			return new GlobalDataSelectionItem {
				Code = GetColumnAsString(1, row),
				Desc = GetColumnAsString(2, row)
			};
		}

		public List<GlobalDataSelectionItem> GetSelectionItems(GlobalDataType type)
        {
            int[] wantedColumns = { 1, 2 };
            // Results are ordered by column 1, the code.
            OrderBy[] orderByCode = {new OrderBy(1, false)};
            WhereConditions where = GetWhereConditions(type, null);

			DataRowCollection rows;
            // A read failure returns null, while a successful read with no rows returns an empty
            // list.
            if (!GetDataRows(wantedColumns, where, orderByCode, out rows))
            {
				return null;
			}
			List<GlobalDataSelectionItem> list = new List<GlobalDataSelectionItem>();
			foreach (DataRow row in rows) {
				if (row != null) {
					list.Add(RowToItem(row));
				}
			}
			return list;
		}

		[NotNull]
		Dictionary<string, GlobalDataRecord> VersionedData
		{
			get
			{
				// The dictionary is created on first access, so callers never see null.
				if (_versionedData == null) {
					_versionedData = new Dictionary<string, GlobalDataRecord>();
				}
				return _versionedData;
			}
		}

		/// <summary>
		/// Determine if a type should hold a version that we need to compare with new version during import
		/// </summary>
		bool IsVersionedRow([NotNull]DataRow row)
        {
			// The row's type text in column 0 decides the case. This list must match the switch in
			// ShouldKeepOldVersion, because a type listed here but missing there would return
			// false and be overwritten.
			GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(0, row, false));
			switch (type) {
                case GlobalDataType.DbVersion:
                case GlobalDataType.DtdVersion:
                case GlobalDataType.CosSecPayload:
                case GlobalDataType.CosSecPayloadBackup:
                case GlobalDataType.CosSecFormKindMapping:
                case GlobalDataType.Controls:
                case GlobalDataType.Miscellaneous:
                case GlobalDataType.UserManual:
                case GlobalDataType.PriceListXmlDefinition:
                case GlobalDataType.Languages:
                case GlobalDataType.AdminSettings:
                case GlobalDataType.BusinessRulesEngine:
                case GlobalDataType.ScopingQuestions:
					return true;
				default:
					return false;
			}
        }

        [NotNull]
        string GetRowKey([NotNull]DataRow row)
        {
			// This produces the same key format as ComposeUniqueID, so PreImportDelete and
			// PreWriteCheckVersion find the same VersionedData entry.
			GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(0, row, false));
			string code = GetColumnAsString(1, row, false);
			return ComposeUniqueID(type, code);
		}

		/// <summary>
		/// This reads the current database record for the row's type and code. It returns null when
		/// the row is missing or its doc fails to load, and then nothing is preserved.
		/// </summary>
		GlobalDataRecord GetExistingData([NotNull]DataRow row)
        {
			GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(0, row, false));
			string code = GetColumnAsString(1, row, false);
			string desc;
			XactDoc doc;
			if (Get(type, code, out desc, out doc)) {
				return new GlobalDataRecord {Type = type, Code = code, Desc = desc, Data = doc};
			}
			return null;
        }

		/// <summary>
		/// Based on type, determine if record provided in oldRec is newer than newRow (thus don't save newRow in table later)
		/// </summary>
		bool ShouldKeepOldVersion([NotNull]DataRow newRow, [NotNull]GlobalDataRecord oldRec)
        {
            {
                // Every generic versioned type is settled by comparing LastModified timestamps.
                switch (oldRec.Type)
                {
                    case GlobalDataType.DtdVersion:
                    case GlobalDataType.CosSecPayload:
                    case GlobalDataType.CosSecPayloadBackup:
                    case GlobalDataType.CosSecFormKindMapping:
                    case GlobalDataType.Controls:
                    case GlobalDataType.Miscellaneous:
                    case GlobalDataType.UserManual:
                    case GlobalDataType.Languages:
                    case GlobalDataType.PriceListXmlDefinition:
                    case GlobalDataType.AdminSettings:
                    case GlobalDataType.BusinessRulesEngine:
                    case GlobalDataType.ScopingQuestions:
                        return ShouldKeepOldGenericLastModifiedDoc(newRow, oldRec);

                    // An imported DbVersion row never replaces the stored one through this path.
                    case GlobalDataType.DbVersion:
                        // we compare that prior to now, so we don't need to do it here
                        return true;
                }
            }
            // Types that are not versioned return false, so the new row is written.
            return false;
        }

        /// <summary>
        /// Returns true when the decision is already final and stored in keepOld. Returns false
        /// only when both docs were loaded and the caller must compare them.
        /// </summary>
        bool ShouldKeepOldData([NotNull]DataRow newRow, [NotNull]GlobalDataRecord oldRec,
                               [NotNull]XactDoc oldDoc, [NotNull]XactDoc newDoc, out bool keepOld)
		{
			// The new blob is read from the incoming row by the code-style name of column 3.
			byte[] newBytes = IDbUtils.ColumnAsBlob(newRow, GetColumnName(3, NameStyleEnum.Code));
			if (oldRec.Data != null)
			{
				// An empty or missing new blob keeps the old record.
				if (newBytes != null && newBytes.Length != 0) {
					oldDoc.CloneReferenceFrom(oldRec.Data);
					// If the new blob cannot be decompressed, the old record is kept.
					if (!DecompressDoc(newDoc, newBytes, 3)) {
						keepOld = true;
						return true;
					}
					keepOld = false;
					return false;
				}
				keepOld = true;
				return true;
			}
			// With no old data there is nothing to protect, so the new row wins.
			keepOld = false;
            return true;
		}

		bool ShouldKeepOldGenericLastModifiedDoc([NotNull]DataRow newRow, [NotNull]GlobalDataRecord oldRec)
		{
			bool keepOld;
			LastModifiedDoc oldDoc = new LastModifiedDoc();
			LastModifiedDoc newDoc = new LastModifiedDoc();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out keepOld)) {
				return keepOld;
			}
			// The old record is kept only when it is strictly newer. Old 10:00 against new 09:00
			// keeps the old one; equal timestamps let the new row replace it.
			return oldDoc.LastModified > newDoc.LastModified;
		}

		bool WriteOldData([NotNull]GlobalDataRecord rec)
        {
			// The old record is written back through Add, which compresses the doc again; this is
			// needed because its row has already been deleted.
			return Add(rec.Type, rec.Code, rec.Desc, rec.Data);
		}

		protected override void PreImportDelete(DataRow row)
		{
			// The snapshot is taken before the row is deleted, while the old content can still be
			// read from the database.
			if (row != null && IsVersionedRow(row)) {		// keep old version if new version is older
				GlobalDataRecord rec = GetExistingData(row);
				if (rec != null) {	// may pass into db later
					string key = GetRowKey(row);
					if (VersionedData.ContainsKey(key)) {
						// A later snapshot for the same key replaces an earlier one.
						VersionedData[key] = rec;
					} else {
						VersionedData.Add(key, rec);
					}
				}
			}
		}

		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteCheckVersion;
		}

		PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason)
		{
			// The filter-column adjustments run first, and any result other than Use is returned
			// unchanged.
			PreWriteResultEnum prwResult = PreWriteChangeFilterColumns(row, out reason);
			if (prwResult != PreWriteResultEnum.Use) {
				return prwResult;
			}

			if (row != null && IsVersionedRow(row))
            {
				string key = GetRowKey(row);
				GlobalDataRecord rec2;
				// In this branch the old row has already been deleted, so keeping it means writing
				// it back before skipping the new row. If the write fails, control falls through
				// to Use and the new row is written.
				if (VersionedData.TryGetValue(key, out rec2)) {		// use previously stored
					// use old version if we don't want to update
					if (rec2 != null && ShouldKeepOldVersion(row, rec2) && WriteOldData(rec2)) {
						// write old entry (even though we are now aware it was going to be changed)
						// and then skip writing new row
						return PreWriteResultEnum.DoneDontUse;
                    }
				} else {	// if not, read current database version
					// In this branch the old row is still in the database, so skipping the new row
					// is enough to keep it.
					rec2 = GetExistingData(row);
					if (rec2 != null && ShouldKeepOldVersion(row, rec2)) {
                        // skip writing new row - keep old
						return PreWriteResultEnum.DoneDontUse;
					}
				}
			}
			return PreWriteResultEnum.Use;
        }

		[CanBeNull]
		public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
		{
			reason = null;
			// A non-null descriptionsOnly only collects text and changes nothing. Version 24 acts
			// when updateLayout is false, version 40 when it is true, and every other version
			// returns true.
			switch (layoutVersion)
            {
				case 24:
					if (!updateLayout) {
						if (descriptionsOnly != null) {
							descriptionsOnly.Add("Move Note Templates from GLOBAL_DATA to INSTANCE_DATA (Desktop Only)");
						} else if (!MoveNoteTemplates(out reason)) {
							return false;
						}
					}
					break;
				case 40:
					if (updateLayout) {
						// Column 0, the type column, is the one made not-null.
						int[] col = { 0 }; // type
						if (descriptionsOnly != null) {
							descriptionsOnly.Add(FixNotNullDescription(col));
						} else if (!FixNotNull(col, out reason)) {
							return false;
						}
					}
					break;
			}
			return true;
		}

	    private bool MoveNoteTemplates(out string reason)
	    {
			// On any build whose online setting is not Off, the move is skipped and reported as
			// successful.
			if (BuildType.Online != Jalterel.Core.Project.BuildOnlineEnum.Off) {
				reason = null;
				return true;
			}
			// This uses base conditions at User level, so the _types filter of this class is not
			// applied.
			WhereConditions where = base.GetFilterConditions(FilterLevelEnum.User);
            where.And(new WhereCondition(TypeColumn, GlobalDataTypes.EnumToString(GlobalDataType.NoteTemplates)));
            int[] wantedColumns = { 1, 2, 3 }; // code, description, data
	        DataRowCollection rows;
            if (!GetDataRows(wantedColumns, where, null, out rows) || rows == null)
            {
                reason = Res.RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Default), "<all>");
                return false;
            }
			// A row that fails to load or fails to write increments the counter, and the remaining
			// rows are still processed. This method only copies templates and does not delete them
			// from this table.
			int numUnreadable = 0;
            foreach (DataRow row in rows)
            {
				if (row != null)
                {
					string code = GetColumnAsString(1, row);
					byte[] bytes = GetColumnAsBlob(3, row);
					NoteTemplateDoc templateDoc = new NoteTemplateDoc();
					if (!templateDoc.Load(bytes, true)) {
						++numUnreadable;
					} else if (!CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.NoteTemplate, code,
                               	StringFormattingUtilities.StringToDatabaseFormat(templateDoc.Text, 256), templateDoc)) {
						++numUnreadable;
					}
				}
			}
			if (numUnreadable != 0)
            {
				reason = Res.RS.COULD_NOT_UPDATE_TABLE;
				return false;
			}
			reason = null;
			return true;
	    }

		/// <summary>
		/// As Get(), but passes the result to onComplete(). onComplete gets
		/// byte array result, possibly null.
		/// </summary>
		public void GetAsync(GlobalDataType type, Action<byte[]> onComplete)
		{
			// With a null callback nothing is read at all.
			if (onComplete == null) {
				return;
			}
			byte[] retval;
			// The read runs synchronously here, before RunAction; a failed read passes null to the
			// callback.
			if (!Get(type, out retval)) {
				retval = null;
			}
			SysAction.RunAction(onComplete, retval);
		}

		/// <summary>
		/// As Get(), but passes the results to onComplete(). onComplete gets
		/// return value, and the out two outputs, as args.
		/// </summary>
		public void GetAsync(GlobalDataType type, string code, Action<bool, string, byte[]> onComplete)
		{
			if (onComplete == null) {
				return;
			}
			string desc;
			byte[] doc;
			bool result = Get(type, code, out desc, out doc);
			// The callback receives Get's result together with both outputs, which are null on a
			// miss.
			SysAction.RunAction(onComplete, result, desc, doc);
		}
	} // end class GlobalData


	/// <summary>
	/// Holds a snapshot of an existing row so it can be compared with, and possibly written back
	/// over, an imported row.
	/// </summary>
	class GlobalDataRecord
	{
		internal GlobalDataType Type;
		internal string Code, Desc;
		internal XactDoc Data;
	}
}
