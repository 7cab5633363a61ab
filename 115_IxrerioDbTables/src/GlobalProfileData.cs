/*
 * Stores and reads records in the global_profile_data table, each keyed by base instance, profile,
 * type and code and carrying an optional description and a compressed document blob. Every
 * instance holds filter state (profile and a list of types) that shapes the where conditions, and
 * most calls return false or an empty result when IsFilterSet fails. Selection lists are cached in
 * a dictionary shared through Xm8Tables, first by lower-cased IdentityKey and then by instance,
 * profile and types, and ResetCache drops one identity's entries. Locks go to the core lock
 * service under "PD" with an id built by ComposeUniqueID. Most Async methods run the synchronous
 * call on the calling thread and then pass the result to the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
	[Serializable]
	public class GlobalProfileData : Xm8BaseInstanceProfileTable, IGlobalProfileData
	{
		#region Fields

		/// <summary>
		/// Ordinals of the columns array built in CreateTableLayout. WhereCondition, ColumnValue
		/// and the GetColumnAs helpers address columns by these positions, so they must stay in
		/// step with that array's order.
		/// </summary>
		internal const int colBaseInstance = 0;
		internal const int colProfile = 1;
		internal const int colType = 2;
		internal const int colCode = 3;
		const int colDesc = 4;
		const int colData = 5;

		/// <summary>
		/// Sizes given to the type, code and description columns in the layout.
		/// </summary>
		internal const int dbLengthType = 32;
		internal const int dbLengthCode = 64;
		internal const int dbLengthDesc = 256;

		/// <summary>
		/// Type filter for this instance. It is applied by GetFilterConditions, and
		/// GetWhereConditions and GetCacheKey fall back to it when no explicit type is passed.
		/// </summary>
		GlobalProfileDataType[] _types;

		/// <summary>
		/// Built on first use by GetLayout and shared by every instance.
		/// </summary>
		static TableLayout _layout;

		/// <summary>
		/// Guards the shared cache dictionary on Xm8Tables. The second lock makes the check, query
		/// and store in GetSelectionItems happen as one step, so a cache miss is filled only once.
		/// </summary>
		static readonly object _syncRoot = new object();
		static readonly object _syncRootSelDataSet = new object();

		#endregion

		#region Constructors

		[NotNull]
		internal static Core.Db.Database.TableLayout GetLayout()
		{
			// Later calls return the same layout object, so every table instance shares one
			// TableLayout.
			return _layout ?? (_layout = CreateTableLayout());
		}

		[NotNull]
		static TableLayout CreateTableLayout()
		{
			// The data column is the only one built by XactDocColumn. The compressed document
			// bytes written by Add and Update and read by Get and GetAllWhere live in it.
			Column[] columns =
			{
				new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Fixed),
				new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Upper),
				new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),
				new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
				Column.XactDocColumn("data", true, 1048576)
			};
			// Two rows can't share base instance, profile, type and code. Because of this, a
			// single row per key is expected, and Get reads only the first matching row.
			Index[] indices = new Index[]
			{
				// this index is to guarantee uniqueness for the data record.
				new Index("i0", new[] { columns[colBaseInstance], columns[colProfile], columns[colType], columns[colCode] }, true, true)
			};
			return new TableLayout("global_profile_data", columns, indices);
		}

		public GlobalProfileData(Database database, string tableOwner, Xm8Tables xm8Tables)
			: base(GetLayout(), database, tableOwner, xm8Tables)
		{
		}

		/// <summary>
		/// Copies the peer's filter state. CopyTo makes a new array that holds the same type
		/// objects, so replacing an element in one table's array does not change the other's.
		/// </summary>
		public GlobalProfileData([CanBeNull] GlobalProfileData peer)
			: base(peer)
		{
			_types = null;

			if (peer == null)
				return;

			GlobalProfileDataType[] peerTypes = peer._types;
			if (peerTypes == null)
				return;

			_types = new GlobalProfileDataType[peerTypes.Length];
			peerTypes.CopyTo(_types, 0);
		}

		public override ITable ConstructCopy()
		{
			return new GlobalProfileData(this);
		}

		/// <summary>
		/// Sets the copy's single type filter through the Type setter, which replaces any types
		/// copied from this instance.
		/// </summary>
		public IGlobalProfileData ConstructFilteredCopy(GlobalProfileDataType type)
		{
			var copy = new GlobalProfileData(this)
			{
				Type = type
			};
			return copy;
		}

		#endregion

		#region Publics

		public override int BaseInstanceColumn { get { return colBaseInstance; } }

		public override int ProfileColumn { get { return colProfile; } }

		public GlobalProfileDataType Type
		{
			// Returns null unless exactly one type is set. For example, Types = {A, B} reads back
			// as null even though both are filtering.
			get { return _types == null || _types.Length != 1 ? null : _types[0]; }
			set { _types = value == null ? null : new[] { value }; }
		}

		public GlobalProfileDataType[] Types
		{
			get { return _types; }
			set { _types = value; }
		}

		#endregion

		#region IGlobalProfileData

		#region Private methods

		/// <summary>
		/// Lower-casing the key makes identities that differ only in case share a cache. An empty
		/// cache is created on first access, so the getter never returns null. The returned object
		/// is used outside the lock.
		/// </summary>
		GlobalProfileDataCache IdentityCache
		{
			get
			{
				string key = IdentityKey.ToLower();
				lock (_syncRoot)
				{
					if (!Xm8Tables.GlobalProfileDataCache.ContainsKey(key))
						Xm8Tables.GlobalProfileDataCache.Add(key, new GlobalProfileDataCache());

					return Xm8Tables.GlobalProfileDataCache[key];
				}
			}
		}

		/// <summary>
		/// Attempt to convert the given string in to a valid ProfileDataType object
		/// </summary>
		static GlobalProfileDataType GlobalProfileDataStringToType([NotNull] string type)
		{
			// Looks the string up in GlobalProfileDataTypes.Map and wraps the result.
			return new GlobalProfileDataType(GlobalProfileDataTypes.Map.GetType(type));
		}

		/// <summary>
		/// Each string is converted through GlobalProfileDataStringToType, and the helper writes
		/// its output straight into _types. The Unknown type is passed to the helper as its blank
		/// value.
		/// </summary>
		public bool SetTypes([CanBeNull] IEnumerable<string> types)
		{
			var blank = new GlobalProfileDataType(GlobalProfileDataTypeEnum.Unknown);
			return IDbUtils.StringsToTypes(types, GlobalProfileDataStringToType, blank, out _types);
		}

		static string GlobalProfileDataTypeToString([NotNull] GlobalProfileDataType type)
		{
			return type.Key;
		}

		/// <summary>
		/// Adds the instance's type filter at the requested level to the base filter conditions.
		/// </summary>
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions whereConditions = base.GetFilterConditions(filterLevel);
			AddTypesToWhere(filterLevel, colType, _types, GlobalProfileDataTypeToString, whereConditions);
			return whereConditions;
		}

		[NotNull]
		WhereConditions GetWhereConditions([CanBeNull] string profile, [CanBeNull] GlobalProfileDataType[] types, [CanBeNull] string code)
		{
			// Starts from the profile filter and adds the given types at the All level. A null
			// code leaves code unrestricted, while string.Empty matches only rows whose code is
			// empty.
			WhereConditions whereConditions = GetFilterConditions(profile);

			AddTypesToWhere(FilterLevelEnum.All, colType, types, GlobalProfileDataTypeToString, whereConditions);

			if (code != null)
				whereConditions.And(new WhereCondition(colCode, code));

			return whereConditions;
		}

		[NotNull]
		WhereConditions GetWhereConditions([CanBeNull] GlobalProfileDataType type, [CanBeNull] string code)
		{
			// An explicit type replaces the instance's type filter for this query only. A null
			// type falls back to _types.
			return GetWhereConditions(_profile, type == null ? _types : new[] { type }, code);
		}

		[NotNull]
		WhereConditions GetWhereConditionsLike([CanBeNull] GlobalProfileDataType type)
		{
			// Matches rows whose type begins with BaseKey. For example, a BaseKey of "ABC" is
			// escaped by SQLLikePhrase and becomes the pattern "ABC%". A null type or BaseKey
			// leaves only the profile filter.
			WhereConditions whereConditions = GetFilterConditions(_profile);

			if (type != null && type.BaseKey != null)
				whereConditions.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.Like, string.Format("{0}{1}", SQLLikePhrase(type.BaseKey), "%")));

			return whereConditions;
		}

		#endregion

		[NotNull]
		public static string ComposeUniqueID(string profile, GlobalProfileDataType type, string code)
		{
			// For example, profile "P1", type key "T" and code "X" give "P1|T|X", and a null type
			// gives "P1|<null>|X". A null profile or code concatenates as an empty string.
			return profile + "|" + (type == null ? "<null>" : type.Key) + "|" + code;
		}

		public bool Lock(GlobalProfileDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
		{
			// Set first so callers get a non-null array even when the filter isn't set.
			lockedBy = new string[0];
			if (!IsFilterSet())
				return false;

			return Xm8Tables.Core.Locks.Lock("PD", ComposeUniqueID(_profile, type, code), lockType, owner, out lockedBy);
		}

		public bool IsLocked(GlobalProfileDataType type, string code, LockTypeEnum minLockType)
		{
			if (!IsFilterSet())
				return false;

			return Xm8Tables.Core.Locks.IsLocked("PD", ComposeUniqueID(_profile, type, code), minLockType);
		}

		public bool Unlock(GlobalProfileDataType type, string code)
		{
			if (!IsFilterSet())
				return false;

			return Xm8Tables.Core.Locks.Unlock("PD", ComposeUniqueID(_profile, type, code));
		}

		[NotNull]
		string GetCacheKey(GlobalProfileDataType type)
		{
			string typesStr;
			if (type == null)
			{
				if (_types == null)
					typesStr = "<null>";
				else
				{
					var strList = new List<string>();
					foreach (GlobalProfileDataType iType in _types)
					{
						strList.Add(iType.Key);
					}
					typesStr = string.Join(",", strList.ToArray());
				}
			}
			else
				typesStr = type.Key;

			return string.Format("{0}|{1}|{2}", BaseInstance, Profile, typesStr);
		}

		List<GlobalProfileDataSelectionItem> GetCacheItems(GlobalProfileDataType type)
		{
			// A null result means "not cached", and callers then query the table.
			string cacheKey = GetCacheKey(type);
			if (cacheKey == null || !IdentityCache.ContainsKey(cacheKey))
				return null;
			return IdentityCache[cacheKey];
		}

		/// <summary>
		/// Removes every cached selection list for this identity, whatever its type key.
		/// </summary>
		public override void ResetCache()
		{
			string key = IdentityKey.ToLower();

			lock (_syncRoot)
			{
				// remove the dictionary for this instance & profile
				if (Xm8Tables.GlobalProfileDataCache.ContainsKey(key))
					Xm8Tables.GlobalProfileDataCache.Remove(key);
			}
		}

		/// <summary>
		/// When a cached list exists for the type, the code is compared case-insensitively against
		/// it, and a miss there returns false without touching the table. Otherwise rows are
		/// counted with a limit of 1. Any exception yields false.
		/// </summary>
		public bool Exists(GlobalProfileDataType type, string code)
		{
			if (!IsFilterSet())
				return false;

			try
			{
				List<GlobalProfileDataSelectionItem> items = GetCacheItems(type);
				if (items != null)
				{
					foreach (GlobalProfileDataSelectionItem item in items)
					{
						if (string.Compare(item.Code, code, true) == 0)
							return true;
					}
					return false;
				}

				return Count(GetWhereConditions(type, code), 1) > 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the description and blob from the first matching row. Returns false if the filter
		/// isn't set, the query fails or no row matches, and in those cases both outputs stay null.
		/// </summary>
		public bool Get(GlobalProfileDataType type, string code, out string desc, out byte[] bytes)
		{
			desc = null;
			bytes = null;

			if (!IsFilterSet())
				return false;

			int[] cols = { colDesc, colData };
			DataRowCollection rows;
			if (GetDataRows(cols, GetWhereConditions(type, code), null, out rows))
			{
				if (rows.Count > 0)
				{
					DataRow row = rows[0];
					if (row != null)
					{
						desc = GetColumnAsString(colDesc, row);
						bytes = GetColumnAsBlob(colData, row);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The returned value is the result of Load. When the load fails, doc is still a new,
		/// non-null XactDoc.
		/// </summary>
		public bool Get(GlobalProfileDataType type, string code, out string desc, out XactDoc doc)
		{
			doc = null;

			byte[] bytes;
			if (!Get(type, code, out desc, out bytes))
				return false;

			doc = new XactDoc();
			return doc.Load(bytes, true);
		}

		/// <summary>
		/// Builds one OR branch per key, each matching that key's profile, type and code, and ANDs
		/// them with the instance-level filter only. So each key's own profile is used rather than
		/// this table's profile. key.Type must not be null. Keys with no row add nothing, so the
		/// list can be shorter than keys and is not ordered by them.
		/// </summary>
		public bool GetList([NotNull] IEnumerable<GlobalProfileDataKey> keys, [NotNull] out List<byte[]> byteArrays)
		{
			byteArrays = new List<byte[]>();

			int count = 0;
			var outerAndList = new WhereConditions();
			foreach (GlobalProfileDataKey key in keys)
			{
				var innerAndList = new WhereConditions(new WhereCondition(colProfile, key.Profile));
				innerAndList.And(new WhereCondition(colType, key.Type.Key));
				innerAndList.And(new WhereCondition(colCode, key.Code));

				outerAndList.Or(innerAndList);
				count = checked(count + 1);
			}

			// With no keys the method reports success with an empty list and runs no query.
			if (count == 0)
				return true;

			var whereConditions = GetFilterConditions(FilterLevelEnum.Instance);
			whereConditions.And(outerAndList);

			DataRowCollection dataRows;
			if (!GetDataRows(new[] { colData }, whereConditions, null, out dataRows))
				return false;

			foreach (DataRow row in dataRows)
			{
				if (row != null)
					byteArrays.Add(GetColumnAsBlob(colData, row));
			}

			return true;
		}

		/// <summary>
		/// The array has one slot per returned row. Slots stay null for null rows and for rows
		/// whose data fails to decompress or is marked corrupt, so callers must skip nulls.
		/// </summary>
		public XactDoc[] GetAllWhere(WhereConditions where)
		{
			var results = new XactDoc[0];
			if (!IsFilterSet())
				return results;

			int[] cols = { colDesc, colData };

			DataRowCollection rows;
			if (GetDataRows(cols, where, null, out rows))
			{
				int rowCount;
				if ((rowCount = rows.Count) > 0)
				{
					results = new XactDoc[rowCount];
					for (int ctr = 0; ctr < rowCount; ctr = checked(ctr + 1))
					{
						DataRow row = rows[ctr];
						if (row != null)
						{
							results[ctr] = new XactDoc();

							bool isCorrupt;
							bool goodDecompress = GetDecompressedDocFromRow(colData, row, results[ctr], out isCorrupt);
							if (!goodDecompress || isCorrupt)
								results[ctr] = null; // this element has note been deconstructed and therefore we can't store it in the results set
						}
					}
				}
			}

			return results;
		}

		public XactDoc[] GetAll(GlobalProfileDataType type)
		{
			// A null code returns the documents of every code for the type or types selected.
			return GetAllWhere(GetWhereConditions(type, null));
		}

		public List<GlobalProfileDataKey> GetKeysLike(GlobalProfileDataType type)
		{
			var results = new List<GlobalProfileDataKey>();
			if (!IsFilterSet())
				return results;

			// Only the key columns are read, and each row becomes a key through KeyFromRow.
			int[] cols = { colProfile, colType, colCode };

			DataRowCollection rows;
			if (GetDataRows(cols, GetWhereConditionsLike(type), null, out rows))
			{
				foreach (DataRow row in rows)
				{
					if (row != null)
						results.Add(KeyFromRow(row));
				}
			}

			return results;
		}

		/// <summary>
		/// A null profile is stored as an empty string. A second row with the same instance,
		/// profile, type and code collides with unique index i0.
		/// </summary>
		public bool Add([NotNull] GlobalProfileDataType type, string code, string desc, byte[] bytes)
		{
			if (!IsFilterSet())
				return false;

			var colValues = new[]
			{
				new ColumnValue(colBaseInstance, BaseInstance), 
				new ColumnValue(colProfile, _profile ?? string.Empty), 
				new ColumnValue(colType, type.Key),
				new ColumnValue(colCode, code),
				new ColumnValue(colDesc, desc),
				new ColumnValue(colData, bytes)
			};

			return Insert(colValues);
		}

		public bool Add([NotNull] GlobalProfileDataType type, string code, string desc, XactDoc doc)
		{
			byte[] bytes;
			// Compresses the document into the data column's format. Nothing is inserted if that
			// fails.
			if (!CompressDoc(doc, colData, out bytes))
			{
				return false;
			}

			return Add(type, code, desc, bytes);
		}

		/// <summary>
		/// Renames the code and replaces the description, leaving the data column untouched.
		/// Returns true when at least one row changed. With a null type the type filter applies, so
		/// several types can be changed at once.
		/// </summary>
		public bool Update(GlobalProfileDataType type, string oldCode, string newCode, string desc)
		{
			if (!IsFilterSet())
				return false;

			var colValues = new[] 
			{
				new ColumnValue(colCode, newCode),
				new ColumnValue(colDesc, desc)
			};

			return Update(colValues, GetWhereConditions(type, oldCode)) > 0;
		}

		public bool Update(GlobalProfileDataType type, string oldCode, string newCode, string desc, byte[] bytes)
		{
			if (!IsFilterSet())
				return false;

			var colValues = new[] 
			{
				new ColumnValue(colCode, newCode),
				new ColumnValue(colDesc, desc),
				new ColumnValue(colData, bytes)
			};

			return Update(colValues, GetWhereConditions(type, oldCode)) > 0;
		}

		public bool Update(GlobalProfileDataType type, string oldCode, string newCode, string desc, XactDoc doc)
		{
			byte[] bytes;
			if (!CompressDoc(doc, colData, out bytes))
				return false;

			return Update(type, oldCode, newCode, desc, bytes);
		}
		/// <summary>
		/// A null exists is resolved through Exists, which may answer from the selection cache. The
		/// update path keeps the code unchanged by passing it as both old and new.
		/// </summary>
		public bool AddOrUpdate(bool? exists, [NotNull] GlobalProfileDataType type, string code, string desc, byte[] bytes)
		{
			if (!exists.HasValue)
				exists = Exists(type, code);

			if (!exists.Value)
				return Add(type, code, desc, bytes);

			return Update(type, code, code, desc, bytes);
		}

		public bool AddOrUpdate(bool? exists, [NotNull] GlobalProfileDataType type, string code, string desc, XactDoc doc)
		{
			if (!exists.HasValue)
				exists = Exists(type, code);

			if (!exists.Value)
				return Add(type, code, desc, doc);

			return Update(type, code, code, desc, doc);
		}

		/// <summary>
		/// True only when at least one row was removed. Exceptions are caught and reported as
		/// false.
		/// </summary>
		public bool Delete(GlobalProfileDataType type, string code)
		{
			if (!IsFilterSet())
				return false;

			try
			{
				return Delete(GetWhereConditions(type, code)) > 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes each key on its own using that key's profile, type and code. A negative result
		/// counts as an error. Zero rows removed still puts the key in deleted. The result is true
		/// only when no key failed.
		/// </summary>
		public bool DeleteList([NotNull] IEnumerable<GlobalProfileDataKey> keys, [NotNull] out List<GlobalProfileDataKey> deleted)
		{
			int errorCount = 0;
			deleted = new List<GlobalProfileDataKey>();
			WhereConditions whereConditions;
			foreach (GlobalProfileDataKey key in keys)
			{
				whereConditions = GetWhereConditions(key.Profile, key.Type == null ? null : new[] { key.Type }, key.Code);

				if (Delete(whereConditions) < 0)
					errorCount = checked(errorCount + 1);
				else
					deleted.Add(key);
			}

			return errorCount == 0;
		}

		[NotNull]
		GlobalProfileDataKey KeyFromRow([NotNull] DataRow row)
		{
			string typeStr = GetColumnAsString(colType, row);

			// A null type column becomes a null type in the key rather than an empty type.
			return new GlobalProfileDataKey(GetColumnAsString(colProfile, row), typeStr == null ? null : new GlobalProfileDataType(typeStr),
				GetColumnAsString(colCode, row));
		}

		[NotNull]
		GlobalProfileDataSelectionItem ItemFromRow([NotNull] DataRow row)
		{
			GlobalProfileDataKey key = KeyFromRow(row);
			return new GlobalProfileDataSelectionItem(key.Profile, key.Type, key.Code, GetColumnAsString(colDesc, row));
		}

		/// <summary>
		/// Under the selection lock, a cache miss queries the key and description columns ordered
		/// by code and then stores the list. A failed query returns null and caches nothing, so the
		/// next call tries again. The list returned is the cached instance itself.
		/// </summary>
		public List<GlobalProfileDataSelectionItem> GetSelectionItems(GlobalProfileDataType type)
		{
			lock (_syncRootSelDataSet)
			{
				// Look for it in the cache
				List<GlobalProfileDataSelectionItem> items = GetCacheItems(type);
				if (items == null)
				{
					int[] cols = { colProfile, colType, colCode, colDesc };
					OrderBy[] orderBy = { new OrderBy(colCode, false) };
					DataRowCollection rows;
					if (!GetDataRows(cols, GetWhereConditions(type, null), orderBy, out rows))
						return null;

					items = new List<GlobalProfileDataSelectionItem>();
					foreach (DataRow row in rows)
					{
						if (row != null)
							items.Add(ItemFromRow(row));
					}

					IdentityCache.Add(GetCacheKey(type), items);
				}
				return items;
			}
		}

		/// <summary>
		/// Null profile, type or code in a key leave that field unrestricted. These results are not
		/// cached.
		/// </summary>
		public List<GlobalProfileDataSelectionItem> GetSelectionItems([NotNull] IEnumerable<GlobalProfileDataKey> keys)
		{
			int[] cols = { colProfile, colType, colCode, colDesc };

			var outerAndList = new WhereConditions();
			foreach (GlobalProfileDataKey key in keys)
			{
				WhereConditions innerAndList = new WhereConditions();
				if (key.Profile != null)
					innerAndList.And(new WhereCondition(colProfile, key.Profile));
				if (key.Type != null)
					innerAndList.And(new WhereCondition(colType, key.Type.Key));
				if (key.Code != null)
					innerAndList.And(new WhereCondition(colCode, key.Code));

				outerAndList.Or(innerAndList);
			}

			var whereConditions = GetFilterConditions(FilterLevelEnum.Instance);
			whereConditions.And(outerAndList);

			DataRowCollection dataRows;
			if (!GetDataRows(cols, whereConditions, null, out dataRows))
				return null;

			var items = new List<GlobalProfileDataSelectionItem>();
			foreach (DataRow row in dataRows)
			{
				if (row != null)
					items.Add(ItemFromRow(row));
			}

			return items;
		}

		#endregion

		#region Filter free overloads

		/// <summary>
		/// The filter-free overloads address the single record of a type by using string.Empty as
		/// its code.
		/// </summary>
		public bool Lock(GlobalProfileDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
		{
			return Lock(type, string.Empty, lockType, owner, out lockedBy);
		}

		public bool IsLocked(GlobalProfileDataType type, LockTypeEnum minLockType)
		{
			return IsLocked(type, string.Empty, minLockType);
		}

		public bool Unlock(GlobalProfileDataType type)
		{
			return Unlock(type, string.Empty);
		}

		public bool Exists(GlobalProfileDataType type)
		{
			return Exists(type, string.Empty);
		}

		public bool Get(GlobalProfileDataType type, out byte[] bytes)
		{
			string desc;
			return Get(type, string.Empty, out desc, out bytes);
		}

		public bool Get(GlobalProfileDataType type, out XactDoc doc)
		{
			string desc;
			return Get(type, string.Empty, out desc, out doc);
		}

		public bool Add([NotNull] GlobalProfileDataType type, XactDoc doc)
		{
			return Add(type, string.Empty, string.Empty, doc);
		}

		public bool Update(GlobalProfileDataType type, XactDoc doc)
		{
			return Update(type, string.Empty, string.Empty, string.Empty, doc);
		}

		public bool AddOrUpdate(bool? exists, [NotNull] GlobalProfileDataType type, byte[] bytes)
		{
			return AddOrUpdate(exists, type, string.Empty, string.Empty, bytes);
		}

		public bool AddOrUpdate(bool? exists, [NotNull] GlobalProfileDataType type, XactDoc doc)
		{
			return AddOrUpdate(exists, type, string.Empty, string.Empty, doc);
		}

		public bool Delete(GlobalProfileDataType type)
		{
			return Delete(type, string.Empty);
		}

		/// <summary>
		/// Clears _profile so the conditions are built with a null profile, then restores it on
		/// both the success and the exception path. Unlike Delete, this returns true even when no
		/// rows were removed.
		/// </summary>
		public bool DeleteForAllProfiles(GlobalProfileDataType type)
		{
			string savedProfile = _profile;
			try
			{
				_profile = null;
				bool results = Delete(GetWhereConditions(type, null)) >= 0;
				_profile = savedProfile;
				return results;
			}
			catch
			{
				_profile = savedProfile;
				return false;
			}
		}

		#endregion

		#region Async methods

		/// <summary>
		/// When the filter isn't set, the callback is invoked right away with false and an empty
		/// array. Otherwise it is handed to the lock service.
		/// </summary>
		public void LockAsync(GlobalProfileDataType type, string code, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete)
		{
			string[] lockedBy = new string[0];
			if (!IsFilterSet())
			{
				if (onComplete != null)
					onComplete.Invoke(false, lockedBy);
			}
			else
				Xm8Tables.Core.Locks.LockAsync("PD", ComposeUniqueID(_profile, type, code), lockType, owner, onComplete);
		}

		public void LockAsync(GlobalProfileDataType type, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete)
		{
			LockAsync(type, string.Empty, lockType, owner, onComplete);
		}

		public void UnlockAsync(GlobalProfileDataType type, string code, Action<bool> onComplete)
		{
			if (!IsFilterSet())
			{
				if (onComplete != null)
					onComplete.Invoke(false);
			}
			else
				Xm8Tables.Core.Locks.UnlockAsync("PD", ComposeUniqueID(_profile, type, code), onComplete);
		}

		/// <summary>
		/// Runs Delete synchronously and passes its result on. A null callback is allowed.
		/// </summary>
		public void DeleteAsync(GlobalProfileDataType type, string code, Action<bool> onComplete)
		{
			bool ok = Delete(type, code);

			if (onComplete != null)
				onComplete.Invoke(ok);
		}

		public void AddOrUpdateAsync(bool? exists, [NotNull] GlobalProfileDataType type, string projectCode, string desc, byte[] bytes, Action<bool> onComplete)
		{
			bool ok = AddOrUpdate(exists, type, projectCode, desc, bytes);

			if (onComplete != null)
				onComplete.Invoke(ok);
		}

		public void AddOrUpdateAsync(bool? exists, [NotNull] GlobalProfileDataType type, byte[] bytes, Action<bool> onComplete)
		{
			bool ok = AddOrUpdate(exists, type, bytes);

			if (onComplete != null)
				onComplete.Invoke(ok);
		}

		public void UpdateAsync(GlobalProfileDataType type, string oldCode, string newCode, string newDesc, Action<bool> onComplete)
		{
			bool ok = Update(type, oldCode, newCode, newDesc);

			// Delivers the result through SysAction.RunAction rather than a direct invoke.
			SysAction.RunAction(onComplete, ok);
		}

		public void UpdateAsync(GlobalProfileDataType type, string oldCode, string newCode, string newDesc, byte[] docBytes, Action<bool> onComplete)
		{
			bool ok = Update(type, oldCode, newCode, newDesc, docBytes);

			SysAction.RunAction(onComplete, ok);
		}

		public void GetSelectionItemsAsync(GlobalProfileDataType type, Action<ObservableCollection<GlobalProfileDataSelectionItem>> onComplete)
		{
			// Runs the cached GetSelectionItems and wraps its list in a new ObservableCollection,
			// so the callback gets a copy of the cached list.
			List<GlobalProfileDataSelectionItem> items = GetSelectionItems(type);

			// If the query failed, items is null and the callback gets an empty collection.
			if (onComplete != null)
				onComplete.Invoke(items == null ? new ObservableCollection<GlobalProfileDataSelectionItem>() : new ObservableCollection<GlobalProfileDataSelectionItem>(items));
		}

		public void GetSelectionItemsAsync([NotNull] IEnumerable<GlobalProfileDataKey> keys, [NotNull] Action<ObservableCollection<GlobalProfileDataSelectionItem>> onComplete)
		{
			List<GlobalProfileDataSelectionItem> items = GetSelectionItems(keys);
			// The callback is invoked without a null check.
			onComplete(items == null ? new ObservableCollection<GlobalProfileDataSelectionItem>() : new ObservableCollection<GlobalProfileDataSelectionItem>(items));
		}

		public void GetAsync(GlobalProfileDataType type, [NotNull] Action<byte[]> onComplete)
		{
			// Checked before any read, so a null callback throws without touching the table.
			if (onComplete == null)
				throw new ArgumentNullException("onComplete");

			byte[] bytes;
			// Passes null when no record exists for the type with an empty code.
			onComplete(Get(type, out bytes) ? bytes : null);
		}

		public void GetByCodeAsync(GlobalProfileDataType type, string code, Action<bool, string, byte[]> onComplete)
		{
			string desc;
			byte[] bytes;
			bool ok = Get(type, code, out desc, out bytes);

			if (onComplete != null)
				onComplete.Invoke(ok, desc, bytes);
		}

		public void GetDocumentByCodeAsync(GlobalProfileDataType type, string code, Action<byte[]> onComplete)
		{
			string desc;
			byte[] bytes;
			// The success flag is ignored here, so the callback receives null bytes when nothing
			// matched.
			Get(type, code, out desc, out bytes);

			if (onComplete != null)
				onComplete.Invoke(bytes);  
		}
 
		public void ExistsAsync(GlobalProfileDataType type, string code, Action<bool> onComplete)
		{
			bool doesExist = Exists(type, code);

			if (onComplete != null)
				onComplete.Invoke(doesExist);
		}

		/// <summary>
		/// Each decoded document is saved back to bytes, and null slots from GetAll are skipped, so
		/// rows that failed to decompress don't appear in the collection.
		/// </summary>
		public void GetAllAsync(GlobalProfileDataType type, Action<ObservableCollection<byte[]>> onComplete)
		{
			var byteArrays = new ObservableCollection<byte[]>();

			XactDoc[] docs = GetAll(type);
			for (int ctr = 0; ctr < docs.Length; ctr = checked(ctr + 1))
			{
				if (docs[ctr] == null)
					continue;

				byte[] src;
				docs[ctr].Save(out src, true);
				byteArrays.Add(src);
			}

			if (onComplete != null)
				onComplete.Invoke(byteArrays);
		}

		/// <summary>
		/// The callback is invoked without a null check and receives GetList's result and byte
		/// list.
		/// </summary>
		public void GetListAsync([NotNull] IEnumerable<GlobalProfileDataKey> keys, [NotNull] Action<bool, List<byte[]>> onComplete)
		{
			List<byte[]> byteArrays;
			bool ok = GetList(keys, out byteArrays);

			onComplete(ok, byteArrays);
		}

		/// <summary>
		/// Reports overall success together with the keys that were processed without error.
		/// </summary>
		public void DeleteListAsync([NotNull] IEnumerable<GlobalProfileDataKey> keys, [NotNull] Action<bool, List<GlobalProfileDataKey>> onComplete)
		{
			List<GlobalProfileDataKey> deleted;
			bool ok = DeleteList(keys, out deleted);

			onComplete(ok, deleted);
		}

		#endregion

		#region Table methods

		/// <summary>
		/// Rows written by an update are passed through PreWriteChangeProfile before they are
		/// stored.
		/// </summary>
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return PreWriteCheckType;
		}

		PreWriteResultEnum PreWriteCheckType(DataRow row, out string reason)
		{
			return PreWriteChangeProfile(row, out reason);
		}

		#endregion

		#region Layout Updates

		/// <summary>
		/// Only layout version 21 does work here: it creates the table when updateLayout is set and
		/// reports RS.COULD_NOT_CREATE_TABLE on failure. Every other version returns true without
		/// changes.
		/// </summary>
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
		{
			reason = null;

			switch (layoutVersion)
			{
				case 21:
					if (updateLayout && !Create())
					{
						reason = RS.COULD_NOT_CREATE_TABLE;
						return false;
					}
					break;
			}
			return true;
		}

		#endregion
	}
}
