/*
 * Stores typed documents in a "global_data" table whose rows are keyed by base instance, type and
 * code, with each document compressed into a blob column. Single-argument overloads use the empty
 * code "" as the per-type record, and every code-based query is built by GetWhereConditions. Locks
 * go through CoreTables.Locks under scope "GD", using ComposeUniqueID as the id. During an import,
 * PreImportDelete saves the stored copy of each versioned row into VersionedData.
 * PreWriteCheckVersion then compares each incoming row with that copy and keeps the old one when
 * it is newer or the new data is empty or cannot be decoded. The Async methods run synchronously
 * and then invoke their callback.
 */
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Linq; // Required for Enumerable.Aggregate

namespace Core.Db.Tables
{
	/// <summary>
	/// Table for global data with one row per base instance, type and code.
	/// </summary>
	[Serializable]
	public class GlobalData : DalmeNixInstanceTable, IGlobalData
	{
		#region Columns

		/// <summary>
		/// Column indexes into the cols array of CreateTableLayout, so they must follow its order.
		/// The unique index also reads them as positions in that array.
		/// </summary>
		internal const int colType = 0;
		internal const int colCode = 1;
		internal const int colDesc = 2;
		internal const int colData = 3;
		internal const int colBaseInstance = 4;

		#endregion

		#region Layout

		/// <summary>
		/// Maximum string lengths for the type, code and description columns.
		/// </summary>
		internal const int dbLengthType = 32;
		internal const int dbLengthCode = 64;
		internal const int dbLengthDesc = 256;

		static TableLayout _layout; // Cache this layout since doing this may end up loading large documents if we refresh it.

		[NotNull]
		public static TableLayout GetLayout()
		{
			// Builds the layout on the first call and returns the same static instance afterwards,
			// so the large data column definition is made once.
			return _layout ??= CreateTableLayout();
		}

		[NotNull]
		static TableLayout CreateTableLayout()
		{
			// The "type" column is stored upper-case. The "data" column allows 1024 * 1024 * 32 =
			// 33,554,432 bytes.
			Column[] cols =
			{
				new("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Upper),
				new("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),
				new("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
				Column.XactDocColumn("data", true, 1024 * 1024 * 32), // This can be very large!
				new("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
			};

			// Index columns in order base_instance, type, code. Each entry must use the col
			// constants so it picks the matching Column object.
			Column[] unique = { cols[colBaseInstance], cols[colType], cols[colCode] };

			Index[] indexes =
			{
				new("i0", unique, true, true) // This serves as both primary and covering index if we ever decide to convert it. Note that type, code are not unique across instances, so base_instance must matter for our PK.
			};
		
#pragma warning disable IDE0306
			return new TableLayout("global_data", cols, indexes);
#pragma warning restore IDE0306
		}

		#endregion

		#region Constructors

		public GlobalData(
				[CanBeNull] Database.Database database,
				[CanBeNull] string tableOwner,
				[CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
		}

		/// <summary>
		/// Copy constructor. The peer's type filter is copied into a new array, so later element
		/// writes on the peer's array do not change this copy's filter.
		/// </summary>
		public GlobalData([NotNull] GlobalData peer)
			: base(peer)
		{
			if (peer._types != null)
			{
				_types = new GlobalDataType[peer._types.Length];
				peer._types.CopyTo(_types, 0);
			}
		}

		#endregion

		#region Copying

		/// <summary>
		/// Returns a copy made with the copy constructor, which carries the type filter along with
		/// the base state.
		/// </summary>
		public override ITable ConstructCopy()
		{
			return new GlobalData(this);
		}

		#endregion

		#region TableProperties

		/// <summary>
		/// Tells the base class which column holds the base instance, and that column is part of
		/// the unique key.
		/// </summary>
		public override int BaseInstanceColumn => colBaseInstance;

		#endregion

		#region Properties

		/// <summary>
		/// Type filter used by GetFilterConditions. A null value means no type restriction is set
		/// here.
		/// </summary>
		GlobalDataType[] _types;

		/// <summary>
		/// Single-type view of the filter. The getter returns Unknown unless exactly one type is
		/// set; for example, two types read as Unknown. Setting Unknown clears the filter to null.
		/// </summary>
		public GlobalDataType Type
		{
			get => _types is { Length: 1 } ? _types[0] : GlobalDataType.Unknown;

			set => _types = value == GlobalDataType.Unknown ? null : new[] { value };
		}

		/// <summary>
		/// Exposes the filter array by reference. An array assigned here stays shared with the
		/// caller, so the caller's later edits change the filter.
		/// </summary>
		public GlobalDataType[] Types
		{
			get => _types;
			set => _types = value;
		}

		/// <summary>
		/// Parses type names into _types through the out parameter and returns whatever
		/// StringsToTypes reports.
		/// </summary>
		public bool SetTypes([CanBeNull] IEnumerable<string> types)
		{
			return IDbUtils.StringsToTypes(types, GlobalDataTypes.StringToEnum, GlobalDataType.Unknown, out _types);
		}

		/// <summary>
		/// Adds the type filter from _types to the base conditions, on the type column, with the
		/// enum converted to its stored string.
		/// </summary>
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			// All callers are safe with handling non-neutral return values.

			WhereConditions result = base.GetFilterConditions(filterLevel);

			AddTypesToWhere(filterLevel, colType, _types, GlobalDataTypes.EnumToString, result);

			return result;
		}

		#endregion

		#region Actions

		/// <summary>
		/// Builds the conditions for one type and an optional code. It calls
		/// base.GetFilterConditions, not the override, so the Types filter is never ANDed with the
		/// explicit type. A null code matches every code of the type, while "" matches only the
		/// per-type record. Unknown throws.
		/// </summary>
		WhereConditions GetWhereConditions(GlobalDataType type, string code)
		{
			if (type == GlobalDataType.Unknown)
				throw new Exception("May not pass unknown for type");

			WhereConditions where = base.GetFilterConditions(FilterLevel);
			where.And(new WhereCondition(colType, GlobalDataTypes.EnumToString(type)));
			if (code != null)
				where.And(new WhereCondition(colCode, code));

			return where;
		}

		/// <summary>
		/// Builds the key used for locks and VersionedData. For a type whose stored string is T and
		/// code "abc", the result is "T|abc"; the empty code gives "T|".
		/// </summary>
		[NotNull]
		public static string ComposeUniqueID(GlobalDataType type, string code)
		{
			return GlobalDataTypes.EnumToString(type) + '|' + code;
		}

		/// <summary>
		/// These overloads with no code all act on the record whose code is "", passing an empty
		/// description where one is needed.
		/// </summary>
		public bool Lock(GlobalDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
		{
			return Lock(type, "", lockType, owner, out lockedBy);
		}

		public bool IsLocked(GlobalDataType type, LockTypeEnum minLockType)
		{
			return IsLocked(type, "", minLockType);
		}

		public bool Unlock(GlobalDataType type)
		{
			return Unlock(type, "");
		}


		public bool Exists(GlobalDataType type)
		{
			return Exists(type, "");
		}

		/// <summary>
		/// Returns the blob as stored and discards the description.
		/// </summary>
		public bool Get(GlobalDataType type, out byte[] bytes)
		{
			return Get(type, "", out _, out bytes);
		}

		public bool Get(GlobalDataType type, out XactDoc doc)
		{
			return Get(type, "", out _, out doc);
		}

		public bool Add(GlobalDataType type, XactDoc doc)
		{
			return Add(type, "", "", doc);
		}

		public bool AddIfNotExists(GlobalDataType type, XactDoc doc)
		{
			return AddIfNotExists(type, "", "", doc);
		}

		public bool Update(GlobalDataType type, XactDoc doc)
		{
			return Update(type, "", "", doc);
		}

		public bool AddOrUpdate(bool? exists, GlobalDataType type, XactDoc doc)
		{
			return AddOrUpdate(exists, type, "", "", doc);
		}

		public bool Delete(GlobalDataType type)
		{
			return Delete(type, "");
		}

		/// <summary>
		/// lockedBy is set to an empty array first, so it is defined when CoreTables is null and
		/// the call short-circuits to false.
		/// </summary>
		public bool Lock(GlobalDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
		{
			lockedBy = new string[0];
			return CoreTables != null && CoreTables.Locks.Lock("GD", ComposeUniqueID(type, code), lockType, owner, out lockedBy);
		}

		/// <summary>
		/// Returns false when there is no CoreTables, the same as not locked.
		/// </summary>
		public bool IsLocked(GlobalDataType type, string code, LockTypeEnum minLockType)
		{
			return CoreTables != null && CoreTables.Locks.IsLocked("GD", ComposeUniqueID(type, code), minLockType);
		}

		public bool Unlock(GlobalDataType type, string code)
		{
			return CoreTables != null && CoreTables.Locks.Unlock("GD", ComposeUniqueID(type, code));
		}

		/// <summary>
		/// Returns true when Count reports at least one row for this type and code within the
		/// current filter.
		/// </summary>
		public bool Exists(GlobalDataType type, string code)
		{
			WhereConditions where = GetWhereConditions(type, code);
			if (Count(where, 1) <= 0)
				return false;

			return true;
		}

		/// <summary>
		/// Reads the description and blob of the first matching row only. Both out values are null
		/// and the result is false when the query fails or finds no row.
		/// </summary>
		bool Get(GlobalDataType type, string code, out string desc, out byte[] bytes)
		{
			int[] getCols = { colDesc, colData };
			WhereConditions where = GetWhereConditions(type, code);
			if (GetDataRows(getCols, where, null, out DataRowCollection rows))
				if (rows.Count > 0)
					if (rows[0] is { } row)
					{
						desc = GetColumnAsString(colDesc, row);
						bytes = GetColumnAsBlob(colData, row);
						return true;
					}

			desc = null;
			bytes = null;
			return false;
		}

		/// <summary>
		/// Decodes the blob with XactDoc.Load. If the row exists but Load fails, doc is still a new
		/// non-null XactDoc and the method returns false.
		/// </summary>
		public bool Get(GlobalDataType type, string code, out string desc, out XactDoc doc)
		{
			if (!Get(type, code, out desc, out byte[] bytes))
			{
				doc = null;
				return false;
			}

			doc = new XactDoc();
			return doc.Load(bytes, true);
		}

		/// <summary>
		/// Returns every blob of the type across all codes, ordered by code. Rows with a null blob
		/// are skipped, and a failed query gives the same empty list as no rows.
		/// </summary>
		[NotNull]
		public List<byte[]> GetAllByteArrays(GlobalDataType type)
		{
			List<byte[]> result = new();

			int[] getCols = { colCode, colData };
			WhereConditions where = GetWhereConditions(type, null);
			OrderBy[] order = { new OrderBy(colCode, false) };

			if (GetDataRows(getCols, where, order, out DataRowCollection rows))
			{
				for (int i = 0; i < rows.Count; ++i)
				{
					if (rows[i] is { } row)
					{
						if (GetColumnAsBlob(colData, row) is { } bytes)
							result.Add(bytes);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Documents that fail to load are dropped, so the array can be shorter than the number of
		/// rows.
		/// </summary>
		public XactDoc[] GetAll(GlobalDataType type)
		{
			List<XactDoc> bytes = new();

			foreach (byte[] bs in GetAllByteArrays(type))
			{
				XactDoc doc = new();
				if (doc.Load(bs, true))
					bytes.Add(doc);
			}

			return bytes.ToArray();
		}

		/// <summary>
		/// Returns true without writing when the row already exists. The check and the insert are
		/// separate calls.
		/// </summary>
		public bool AddIfNotExists(GlobalDataType type, string code, string desc, XactDoc doc)
		{
			if (Exists(type, code))
				return true;

			return Add(type, code, desc, doc);
		}

		/// <summary>
		/// Inserts a new row stamped with this table's BaseInstance, so the row falls under the
		/// unique key for this instance.
		/// </summary>
		bool Add(GlobalDataType type, string code, string desc, byte[] bytes)
		{
			ColumnValue[] cvs =
			{
				new(colBaseInstance, BaseInstance),
				new(colType, GlobalDataTypes.EnumToString(type)),
				new(colCode, code),
				new(colDesc, desc),
				new(colData, bytes)
			};

			return Insert(cvs);
		}

		public bool Add(GlobalDataType type, string code, string desc, XactDoc doc)
		{
			// The document is compressed into the blob format first. If that fails, nothing is
			// inserted and the result is false.
			if (!CompressDoc(doc, colData, out var bytes))
				return false;

			return Add(type, code, desc, bytes);
		}

		/// <summary>
		/// Changes only the description and data of the matching rows. The result is true when at
		/// least one row was affected, so a missing row gives false.
		/// </summary>
		bool Update(GlobalDataType type, string code, string desc, byte[] bytes)
		{
			ColumnValue[] cvs =
			{
				new(colDesc, desc),
				new(colData, bytes)
			};

			return Update(cvs, GetWhereConditions(type, code)) > 0;
		}

		public bool Update(GlobalDataType type, string code, string desc, XactDoc doc)
		{
			if (!CompressDoc(doc, colData, out var bytes))
				return false;

			return Update(type, code, desc, bytes);
		}

		/// <summary>
		/// A null exists triggers a lookup. Only an explicit false inserts; true or
		/// null-resolved-true updates. For example, passing true for a missing row updates 0 rows
		/// and returns false.
		/// </summary>
		bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, byte[] bytes)
		{
			exists ??= Exists(type, code);

			return exists == false ? Add(type, code, desc, bytes) : Update(type, code, desc, bytes);
		}

		/// <summary>
		/// Same choice as the byte overload, but compresses the document through Add or Update.
		/// </summary>
		public bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, XactDoc doc)
		{
			exists ??= Exists(type, code);

			return exists == false ? Add(type, code, desc, doc) : Update(type, code, desc, doc);
		}

		/// <summary>
		/// Returns true when at least one row was deleted.
		/// </summary>
		public bool Delete(GlobalDataType type, string code)
		{
			return Delete(GetWhereConditions(type, code)) > 0;
		}

		GlobalDataSelectionItem RowToItem([NotNull] DataRow row)
		{
			return new GlobalDataSelectionItem
			{
				Code = GetColumnAsString(colCode, row),
				Desc = GetColumnAsString(colDesc, row)
			};
		}

		/// <summary>
		/// Returns code and description pairs ordered by code. Unlike GetAllByteArrays, a failed
		/// query returns null rather than an empty list.
		/// </summary>
		public List<GlobalDataSelectionItem> GetSelectionItems(GlobalDataType type)
		{
			int[] getCols = { colCode, colDesc };
			OrderBy[] order = { new OrderBy(colCode, false) };

			if (!GetDataRows(getCols, GetWhereConditions(type, null), order, out DataRowCollection rows))
				return null;

			List<GlobalDataSelectionItem> result = new();
			foreach (DataRow row in rows)
				if (row != null)
					result.Add(RowToItem(row));

			return result;
		}
		#endregion

		#region Versioned

		/// <summary>
		/// Stored records that PreImportDelete saved before an import removes them, keyed by
		/// GetRowKey. PreWriteCheckVersion reads them back.
		/// </summary>
		Dictionary<string, GlobalDataRecord> _versionedData;

		Dictionary<string, GlobalDataRecord> VersionedData
		{
			get
			{
				// Created on first use.
				_versionedData ??= new Dictionary<string, GlobalDataRecord>();
				return _versionedData;
			}
		}

		/// <summary>
		/// Returns true for the eight types whose incoming rows go through the version comparison.
		/// All other types are overwritten without a check.
		/// </summary>
		bool IsVersionedRow([NotNull] DataRow row)
		{
			GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(colType, row, false));
			switch (type)
			{
				case GlobalDataType.SketchItemDefinitions:
				case GlobalDataType.TranslationDocument:
				case GlobalDataType.DataTranslationDocument:
				case GlobalDataType.InspectionSettings:
				case GlobalDataType.ZipCodeSoldeFen:
				case GlobalDataType.ZipCodeJalterel:
				case GlobalDataType.QRRules:
				case GlobalDataType.UnderwritingChecklist:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Same "type|code" form as ComposeUniqueID, read from the row's own type and code columns.
		/// </summary>
		[NotNull]
		string GetRowKey([NotNull] DataRow row)
		{
			return ComposeUniqueID(
					GlobalDataTypes.StringToEnum(GetColumnAsString(colType, row, false)),
					GetColumnAsString(colCode, row, false));
		}

		/// <summary>
		/// Loads the record currently in the database for the row's type and code. The result is
		/// null when no row exists or its document fails to load.
		/// </summary>
		GlobalDataRecord GetExistingData([NotNull] DataRow row)
		{
			GlobalDataType type = GlobalDataTypes.StringToEnum(GetColumnAsString(colType, row, false));
			string code = GetColumnAsString(colCode, row, false);

			if (Get(type, code, out string desc, out XactDoc doc))
				return new GlobalDataRecord { Type = type, Code = code, Desc = desc, Data = doc };

			else
				return null;
			
		}

		/// <summary>
		/// Loads the blob into the document class for the type and reads its LastModified. Null or
		/// empty bytes, a failed load, or a type outside the seven listed cases (including
		/// SketchItemDefinitions) return false with lastModified null.
		/// </summary>
		internal static bool GetLastModified(GlobalDataType type, [CanBeNull] byte[] bytes, [CanBeNull] out XWDateTime lastModified)
		{
			lastModified = null;

			if (bytes is not { Length: > 0 })
				return false;

			switch (type)
			{
				case GlobalDataType.TranslationDocument:
					LanguageReplaceDataDoc ldATemplate = new();
					if (!ldATemplate.Load(bytes, true))
						return false;
					lastModified = ldATemplate.LastModified;
					break;
				case GlobalDataType.DataTranslationDocument:
					LanguageReplaceDataDoc ldDATemplate = new();
					if (!ldDATemplate.Load(bytes, true))
						return false;
					lastModified = ldDATemplate.LastModified;
					break;
				case GlobalDataType.InspectionSettings:
					InspectionSettingsDoc inspSettings = new();
					if (!inspSettings.Load(bytes, true))
						return false;
					lastModified = inspSettings.LastModified;
					break;
				case GlobalDataType.ZipCodeSoldeFen:
					XVZipCodesDoc xvZips = new();
					if (!xvZips.Load(bytes, true))
						return false;
					lastModified = xvZips.LastModified;
					break;
				case GlobalDataType.ZipCodeJalterel:
					XEZipCodesDoc xeZips = new();
					if (!xeZips.Load(bytes, true))
						return false;
					lastModified = xeZips.LastModified;
					break;
				case GlobalDataType.QRRules:
					QrRulesDoc qrRules = new();
					if (!qrRules.Load(bytes, true))
						return false;
					lastModified = qrRules.LastModified;
					break;
				case GlobalDataType.UnderwritingChecklist:
					UnderwritingChecklistDoc underwritingChecklistDoc = new();
					if (!underwritingChecklistDoc.Load(bytes, true))
						return false;
					lastModified = underwritingChecklistDoc.LastModified;
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Dispatches by the stored record's type to a comparison that uses the matching document
		/// class. Unlisted types return false, so the incoming row is written.
		/// </summary>
		bool ShouldKeepOldVersion([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			switch (oldRec.Type)
			{
				case GlobalDataType.SketchItemDefinitions:
					return ShouldKeepOldSketchItemDefs(newRow, oldRec);
				case GlobalDataType.QRRules:
					return ShouldKeepOldQrRules(newRow, oldRec);
				case GlobalDataType.ZipCodeJalterel:
					return ShouldKeepOldJalterelZipCodes(newRow, oldRec);
				case GlobalDataType.ZipCodeSoldeFen:
					return ShouldKeepOldSoldeFenZipCodes(newRow, oldRec);
				case GlobalDataType.TranslationDocument:
					return ShouldKeepOldTranslationDocument(newRow, oldRec);
				case GlobalDataType.DataTranslationDocument:
					return ShouldKeepOldDataTranslationDocument(newRow, oldRec);
				case GlobalDataType.InspectionSettings:
					return ShouldKeepOldInspectionSettings(newRow, oldRec);
				case GlobalDataType.UnderwritingChecklist:
					return ShouldKeepOldUnderwritingChecklist(newRow, oldRec);
			}

			return false;
		}

		/// <summary>
		/// Shared first stage of the comparisons. A true result means keepOld holds the decision.
		/// With no stored document it is false; with empty new data, or new data that DecompressDoc
		/// cannot decode, it is true. A false result means oldDoc and newDoc are filled and the
		/// caller must compare them.
		/// </summary>
		bool ShouldKeepOldData([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec, [NotNull] XactDoc oldDoc, [NotNull] XactDoc newDoc, out bool keepOld)
		{
			byte[] newData = IDbUtils.ColumnAsBlob(newRow, GetColumnName(colData, NameStyleEnum.Database));

			if (oldRec.Data != null)
			// It's not new.
			{
				if (newData is { Length: > 0 })
				{
					// oldDoc is filled from the stored document through CloneReferenceFrom before
					// the new blob is decoded.
					oldDoc.CloneReferenceFrom(oldRec.Data);

					if (!DecompressDoc(newDoc, newData, colData))
					{
						keepOld = true;
						return true;
					}
				}
				else
				{
					// Keep the old.
					keepOld = true;
					return true;
				}
			}
			else
			{
				// It's all new.
				keepOld = false;
				return true;
			}

			keepOld = false;
			return false;
		}
		/// <summary>
		/// Each ShouldKeepOld method pairs ShouldKeepOldData with a concrete document class. The
		/// test is strict, so equal LastModified values let the incoming row win.
		/// </summary>
		bool ShouldKeepOldSketchItemDefs([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			SketchDefDoc oldDoc = new();
			SketchDefDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified; // What we have here is different. At this point keep the old one only if it's newer.
		}

		bool ShouldKeepOldQrRules([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			QrRulesDoc oldDoc = new();
			QrRulesDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;
			
			return oldDoc.LastModified > newDoc.LastModified; // What we have here is different. At this point keep the old one only if it's newer.
		}
		bool ShouldKeepOldJalterelZipCodes([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			XEZipCodesDoc oldDoc = new();
			XEZipCodesDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}
		bool ShouldKeepOldSoldeFenZipCodes([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			XVZipCodesDoc oldDoc = new();
			XVZipCodesDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}
		/// <summary>
		/// Translation and data-translation documents both decode as LanguageReplaceDataDoc.
		/// </summary>
		bool ShouldKeepOldTranslationDocument([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			LanguageReplaceDataDoc oldDoc = new();
			LanguageReplaceDataDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}
		bool ShouldKeepOldDataTranslationDocument([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			LanguageReplaceDataDoc oldDoc = new();
			LanguageReplaceDataDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}
		bool ShouldKeepOldInspectionSettings([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			InspectionSettingsDoc oldDoc = new();
			InspectionSettingsDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}
		bool ShouldKeepOldUnderwritingChecklist([NotNull] DataRow newRow, [NotNull] GlobalDataRecord oldRec)
		{
			UnderwritingChecklistDoc oldDoc = new();
			UnderwritingChecklistDoc newDoc = new();
			if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out bool keepOld))
				return keepOld;

			return oldDoc.LastModified > newDoc.LastModified;// What we have here is different. At this point keep the old one only if it's newer.
		}


		/// <summary>
		/// Inserts the saved record again, since the import removed the stored row after
		/// PreImportDelete captured it. Returns the result of Add.
		/// </summary>
		bool WriteOldData([NotNull] GlobalDataRecord rec)
		{
			return Add(rec.Type, rec.Code, rec.Desc, rec.Data);
		}

		#region ReferencedInternalBaseInstanceTable<>
		/// <summary>
		/// Runs before the import deletes a row. For versioned rows that have a stored record, it
		/// saves that record under its key. A second row with the same key replaces the earlier
		/// entry.
		/// </summary>
		protected override void PreImportDelete(DataRow row)
		{
			// We have to sit on the rows that are versioned.
			if (row != null && IsVersionedRow(row))
			{
				var data = GetExistingData(row);
				if (data != null)
				{
					var key = GetRowKey(row);
					if (VersionedData.ContainsKey(key))
						VersionedData[key] = data;
					else
						VersionedData.Add(key, data);
				}
			}
		}

		/// <summary>
		/// Supplies PreWriteCheckVersion as the per-row hook for updates.
		/// </summary>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteCheckVersion;
		}

		/// <summary>
		/// Returns Skip when the stored version should stay, and Continue when the incoming row
		/// should be written.
		/// </summary>
		PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason)
		{
			// Chain from our parent first.
			var res = PreWriteChangeFilterColumns(row, out reason);
			// A parent result other than Continue is returned unchanged, so the version check runs
			// only on rows the parent lets through.
			if (PreWriteResultEnum.Continue != res)
				return res;

			if (row != null && IsVersionedRow(row))
			{
				GlobalDataRecord rec;
				// When a saved record exists, Skip is returned only if the old record was written
				// back. If WriteOldData fails, the incoming row is written instead, so the key
				// still has a row.
				if (VersionedData.TryGetValue(GetRowKey(row), out rec))
				{
					// If we have a comparison then it takes precedence.
					// Also, data may be null if there is no file.
					if (rec != null && ShouldKeepOldVersion(row, rec) && WriteOldData(rec))
						return PreWriteResultEnum.Skip;
				}
				else
				{
					// We have no comparison. We have to make one.
					rec = GetExistingData(row);
					// Also, data may be null if there is no file.
					if (rec != null && ShouldKeepOldVersion(row, rec))
						return PreWriteResultEnum.Skip;
				}
			}

			return PreWriteResultEnum.Continue;
		}
		#endregion
		#endregion

		#region ITable
		/// <summary>
		/// Applies data changes for a given layout version. Only version 24 does any work, and
		/// every other version returns true.
		/// </summary>
		[CanBeNull]
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
		{
			reason = null;

			switch (layoutVersion)
			{
				case 24:
					// Note templates move only when updateData is set. On failure, reason explains
					// why.
					if (updateData && !MoveNoteTemplates(out reason))
						return false;
					break;


			}

			return true;
		}
		/// <summary>
		/// Copies note-template rows into CoreTables.InstanceData, and only on an online server
		/// build. Other builds return true with nothing done.
		/// </summary>
		bool MoveNoteTemplates(out string reason)
		{
			if (BuildType.Online != BuildOnlineEnum.OnlineServer)
			{
				reason = null;
				return true;
			}

			WhereConditions where = GetFilterConditions(FilterLevelEnum.All);
			where.And(new WhereCondition(colType, GlobalDataTypes.EnumToString(GlobalDataType.MovedToInstanceData_NoteTemplates)));
			int[] columns = { colCode, colDesc, colData };
			// A failed query or a null row collection stops the move with a reason that names this
			// table.
			if (!GetDataRows(columns, where, null, out DataRowCollection rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), @"<all>");
				return false;
			}

			// Counts rows that failed to load or copy. The loop goes on after a failure, so one
			// bad row does not stop the others.
			int errorCount = 0;

			foreach (DataRow row in rows)
			{
				if (row == null)
					continue;

				string code = GetColumnAsString(colCode, row);
				string desc = GetColumnAsString(colDesc, row);
				byte[] bytes = GetColumnAsBlob(colData, row);

				NoteTemplateDoc doc = new();
				if (!doc.Load(bytes, true))
					++errorCount;
				else
				{
					// A null exists makes AddOrUpdate look up each code, so an existing
					// instance-data row is updated rather than duplicated. The global_data rows
					// are left in place.
					if (!CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.NoteTemplate, code, desc, doc))
						++errorCount;
				}
			}

			if (errorCount != 0)
			{
				reason = RS.COULD_NOT_UPDATE_TABLE;
				return false;
			}
			else
			{
				reason = null;
				return true;
			}
		}
#endregion

		#region Async

		/// <summary>
		/// Runs synchronously. With a null callback it returns before querying, and a failed read
		/// reaches the callback as null bytes.
		/// </summary>
		public void GetAsync(GlobalDataType type, Action<byte[]> onComplete)
		{
			if (onComplete == null)
				return;

			if (!Get(type, out byte[] bytes))
				bytes = null;

			onComplete(bytes);

		}

		/// <summary>
		/// The callback receives the success flag, the description and the blob. The description
		/// and blob are null when the read fails.
		/// </summary>
		public void GetAsync(GlobalDataType type, string code, Action<bool, string, byte[]> onComplete)
		{
			if (onComplete == null)
				return;

			bool retval = Get(type, code, out string desc, out byte[] bytes);

			onComplete(retval, desc, bytes);
		}

		/// <summary>
		/// With a null callback it returns before running any query.
		/// </summary>
		public void GetSelectionItemsAsync(GlobalDataType type, Action<ObservableCollection<GlobalDataSelectionItem>> OnComplete)
		{
			if (OnComplete == null)
				return;

			// A failed query reaches the callback as a null collection.
			var items = GetSelectionItems(type);
			OnComplete(items == null ? null : new ObservableCollection<GlobalDataSelectionItem>(items));
		}

		/// <summary>
		/// The write happens even when OnComplete is null, and the callback then receives its
		/// success flag.
		/// </summary>
		public void AddOrUpdateAsync(bool? exists, GlobalDataType type, [NotNull] string code, [CanBeNull] string desc,
			[NotNull] byte[] bytes, [CanBeNull] Action<bool> OnComplete)
		{
			bool retval = AddOrUpdate(exists, type, code, desc, bytes);

			if (OnComplete != null)
				OnComplete(retval);
		}

		public void DeleteAsync(GlobalDataType type, [NotNull] IList<string> codesToDelete, Action<bool> OnComplete)
		{
			// Every code is deleted, even after a failure; the result is true only if all succeeded.
			bool retval = codesToDelete.Aggregate(true, (current, code) => current & Delete(type, code));

			if (OnComplete != null)
				OnComplete(retval);
		}

		/// <summary>
		/// Both a failed query and a type with no rows reach the callback as an empty list.
		/// </summary>
		public void GetAllAsync(GlobalDataType type, Action<IList<byte[]>> OnComplete)
		{
			if (OnComplete == null)
				return;

			OnComplete(GetAllByteArrays(type));
		}

		#endregion
	}
}
