/*
 * Stores and retrieves typed, coded documents in the profile_data table, where each row is
 * identified by instance, profile, type and code and carries a description and a compressed data
 * blob. Callers narrow the table by profile and by one or more ProfileDataType filters. Each read,
 * write, delete and lock builds its where clause from those filters plus the type and code passed
 * in, and most of them return false or empty when no filter is set. Selection lists are cached in
 * a dictionary shared through Xm8Tables and keyed by identity, guarded by static locks. During
 * table updates, PreImportDelete and a pre-write hook cooperate through VersionedData to keep the
 * newer underwriting checklist, and UpdateLayout runs one-off data migrations for layout versions
 * 21 and 30.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Db;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// Generic container for database reference item persistence
    /// </summary>
    [Serializable]
    public class ProfileData : Xm8ProfileTable, IProfileData
    {
        #region Fields and constructors

        /// <summary>
        /// Column ordinals. They must match the order of the columns array built in GetLayout,
        /// because every ColumnValue, WhereCondition and GetColumnAs call in this class addresses
        /// columns by these positions.
        /// </summary>
        private const int colInstance = 0;

        private const int colProfile = 1;

        private const int colType = 2;

        private const int colCode = 3;

        private const int colDesc = 4;

        private const int colData = 5;

        /// <summary>
        /// Maximum lengths given to the type, code and description columns when the layout is
        /// built.
        /// </summary>
        internal const int dbLengthType = 32;

        internal const int dbLengthCode = 64;

        internal const int dbLengthDesc = 256;

        /// <summary>
        /// Type filter for this table object: null, a single entry set through Type, or several set
        /// through Types or SetTypes. GetFilterConditions, the GetWhereConditions overloads and
        /// GetCacheKey all read it, so it shapes both the queries and the cache keys.
        /// </summary>
        private ProfileDataType[] _types;

        /// <summary>
        /// Built lazily by GetLayout and shared by every ProfileData object.
        /// </summary>
        private static TableLayout _layout;

        /// <summary>
        /// Builds the profile_data layout on the first call and returns the same object afterwards.
        /// The unique index i0 covers instance, profile, type and code, so at most one row exists
        /// for each such combination; description and data hang off that key.
        /// </summary>
        [NotNull]
        internal new static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                // The position of each column here fixes the ordinal constants above. The profile
                // column is declared with StringCaseEnum.Upper, and the data column is an XactDoc
                // column.
                var columns = new[] {
                        new Column("instance",    Column.DataTypeEnum.Long, false, 0, 0),
                        new Column("profile",     Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Upper),
                        new Column("type",        Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Unknown),
                        new Column("code",        Column.DataTypeEnum.String, false, dbLengthCode, 0),
                        new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
                        Column.XactDocColumn("data", true, 1024 * 1024)
                    };
                _layout = new TableLayout("profile_data", 
                    columns,
                    new[] {
                        new Index("i0", new[] { columns[0], columns[1], columns[2], columns[3] }, true, true)
                    }
                    );
            }
            return _layout;
        }

        /// <summary>
        /// Every table object built this way shares the static layout from GetLayout.
        /// </summary>
        public ProfileData(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {}

        /// <summary>
        /// Copies the peer's filter into a new array, so later assignments to Types on either
        /// object do not affect the other. The ProfileDataType elements themselves are shared. A
        /// peer with no filter leaves _types null.
        /// </summary>
        public ProfileData([CanBeNull]ProfileData peer)
            : base(peer)
        {
            if (peer != null && peer._types != null)
            {
                _types = new ProfileDataType[peer._types.Length];
                peer._types.CopyTo(_types, 0);
            }
        }

        public override ITable ConstructCopy()
        {
            return new ProfileData(this);
        }

        /// <summary>
        /// Returns a copy narrowed to exactly one type. Setting Type replaces whatever list the
        /// copy inherited from this object, and a null type clears the filter entirely.
        /// </summary>
        public IProfileData ConstructFilteredCopy(ProfileDataType type)
        {
            var copy = new ProfileData(this) { Type = type };
            return copy;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Tells the base table which ordinals hold the instance and profile, so its filter code
        /// can address them.
        /// </summary>
        public override int InstanceColumn
        {
            get { return colInstance; }
        }

        public override int ProfileColumn
        {
            get { return colProfile; }
        }

        public ProfileDataType Type
        {
            // Yields a value only when exactly one type is set. For example, with _types holding
            // two types the getter returns null even though a filter is active, so callers that
            // need the full list must read Types.
            get { return (_types == null || _types.Length != 1) ? null : _types[0]; }
            set { _types = value == null ? null : new[] { value }; }
        }

        public ProfileDataType[] Types
        {
            // Returns the live array, not a copy, so changes to its elements are seen by this
            // object's later queries.
            get { return _types; }
            set { _types = value; }
        }

        #endregion
        #region Worker function

        /// <summary>
        /// Finds or creates the selection cache for this table's identity. The key is lowercased,
        /// so identities that differ only in case share one cache. The check-then-add runs under
        /// the static _syncRoot, so concurrent callers cannot add the same key twice.
        /// </summary>
        private ProfileDataCache IdentityCache
        {
            get
            {
                var key = IdentityKey.ToLower();
                lock (_syncRoot)
                {
                    if (!Xm8Tables.ProfileDataCache.ContainsKey(key))
                        Xm8Tables.ProfileDataCache.Add(key, new ProfileDataCache());
                    return Xm8Tables.ProfileDataCache[key];
                }
            }
        }



        #endregion
        #region IProfileData implementation

        [NotNull]
        private static ProfileDataType ProfileDataStringToType([NotNull]string type)
        {
            // Converts a stored type string to its enum through ProfileDataTypes.Map and wraps it.
            // SetTypes uses this as its converter.
            return new ProfileDataType(ProfileDataTypes.Map.GetType(type));
        }

        /// <summary>
        /// Replaces the type filter from a list of type strings, converted through
        /// ProfileDataStringToType. A type of Unknown is passed to IDbUtils.StringsToTypes as the
        /// wildcard, and the result of that call is returned.
        /// </summary>
        public bool SetTypes([CanBeNull] IEnumerable<string> types)
        {
            var wildCard = new ProfileDataType(ProfileDataTypeEnum.Unknown);
            return IDbUtils.StringsToTypes(types, ProfileDataStringToType, wildCard, out _types);
        }

        [NotNull]
        private static string ProfileDataTypeToString([NotNull] ProfileDataType type)
        {
            return type.Key;
        }

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            var where = base.GetFilterConditions(filterLevel);
            AddTypesToWhere(filterLevel, colType, _types, ProfileDataTypeToString, where);
            return where;
        }

        /// <summary>
        /// Builds the clause for a specific profile: the base profile filter, the given types at
        /// FilterLevelEnum.All, and an equality on code when code is not null. A null code puts no
        /// limit on code, while an empty string matches only rows stored with an empty code, which
        /// is what the code-less overloads below write.
        /// </summary>
        private WhereConditions GetWhereConditions(string profile, ProfileDataType[] types, string code)
        {
            var where = base.GetFilterConditions(profile);
            AddTypesToWhere(FilterLevelEnum.All, colType, types, ProfileDataTypeToString, where);
            if (code != null)
                where.And(new WhereCondition(colCode, code));
            return where;
        }

        private WhereConditions GetWhereConditions(ProfileDataType type, string code)
        {
            // A null type falls back to the table's own type filter, so GetAll(null) and
            // GetSelectionItems(null) query everything the current filter allows.
            return GetWhereConditions(_profile, type == null ? _types : new[] { type }, code);
        }

        /// <summary>
        /// Matches every type whose stored key starts with the type's BaseKey: the BaseKey is
        /// passed through SQLLikePhrase and % is appended for a LIKE comparison. A null type or a
        /// null BaseKey leaves only the profile condition.
        /// </summary>
        private WhereConditions GetWhereConditionsLike(ProfileDataType type)
        {
            var where = base.GetFilterConditions(_profile);
            if (type != null && type.BaseKey != null)
                where.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(type.BaseKey) + "%"));
            return where;
        }

        /// <summary>
        /// Builds the id used for locks and for VersionedData keys. For example, profile "P", a
        /// null type and code "" give "P|&lt;null&gt;|".
        /// </summary>
        public static string ComposeUniqueID(string profile, ProfileDataType type, string code)
        {
            return profile + "|" + (type == null ? "<null>" : type.Key) + "|" + code;
        }

        #region locking
        /// <summary>
        /// Locks under the "PD" namespace with an id built from the current profile, the type and
        /// the code. When no filter is set it returns false and lockedBy stays an empty array.
        /// </summary>
        public bool Lock(ProfileDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            lockedBy = new string[0];
            return IsFilterSet()
                       ? Xm8Tables.Core.Locks.Lock("PD", ComposeUniqueID(_profile, type, code), lockType, owner,
                                                   out lockedBy)
                       : false;
        }

        public bool IsLocked(ProfileDataType type, string code, LockTypeEnum minLockType)
        {
            // Uses the same "PD" id as Lock, so a lock taken there is found here and released by
            // Unlock.
            return IsFilterSet() ? Xm8Tables.Core.Locks.IsLocked("PD", ComposeUniqueID(_profile, type, code), minLockType) : false;
        }

        public bool Unlock(ProfileDataType type, string code)
        {
            return IsFilterSet() ? Xm8Tables.Core.Locks.Unlock("PD", ComposeUniqueID(_profile, type, code)) : false;
        }

        #endregion
        #region Get/set cache items

        /// <summary>
        /// Builds the key under which selection items are cached. The type passed in wins;
        /// otherwise the filter types are joined with commas. For example, instance 5, profile "P"
        /// and filter keys "a" and "b" give "5|P|a,b", while no type and no filter give
        /// "5|P|&lt;null&gt;".
        /// </summary>
        private string GetCacheKey(ProfileDataType type)
        {
            string typeKey;
            if (type == null)
                if (_types == null)
                    typeKey = "<null>";
                else
                {
                    var keys = new List<string>();
                    foreach (var item in _types)
                        keys.Add(item.Key);
                    typeKey = string.Join(",", keys.ToArray());
                }
            else typeKey = type.Key;
            return string.Format("{0}|{1}|{2}", Instance, Profile, typeKey);
        }

        /// <summary>
        /// Returns null when this type has not been cached yet, which tells callers to go to the
        /// database.
        /// </summary>
        private List<ProfileDataSelectionItem> GetCacheItems(ProfileDataType type)
        {
            var key = GetCacheKey(type);
            return key == null || !IdentityCache.ContainsKey(key) ? null : IdentityCache[key];
        }

        /// <summary>
        /// Drops the whole cache for this identity, covering every instance, profile and type key
        /// stored under it. The lookup and the removal share the _syncRoot lock with IdentityCache.
        /// </summary>
        public override void ResetCache()
        {
            var key = IdentityKey.ToLower();
            lock (_syncRoot)
                if (Xm8Tables.ProfileDataCache.ContainsKey(key))
                    Xm8Tables.ProfileDataCache.Remove(key);
        }

        #endregion
        #region Exists

        /// <summary>
        /// Checks whether a row exists for the type and code under the current profile. Once
        /// selection items for the type are cached, the answer comes from the cached list with a
        /// case-insensitive code comparison, so it reflects the rows as they were when the list was
        /// loaded, until ResetCache clears it.
        /// </summary>
        public bool Exists(ProfileDataType type, string code)
        {
            if (!IsFilterSet()) return false;
            try
            {
                var items = GetCacheItems(type);
                if (items != null)
                {
                    foreach (var item in items)
                        if (string.Compare(item.Code, code, true) == 0)
                            return true;
                    return false;
                }
                else
                    return Count(GetWhereConditions(type, code), 1) > 0;
            }
            catch
            {
                // Any exception is reported as not existing. AddOrUpdate called with a null exists
                // flag then goes the Add route.
                return false;
            }
        }

        #endregion
        #region Get

        /// <summary>
        /// Reads the description and the raw stored data of the first row matching the type and
        /// code. On a missing filter, a failed query, no rows or a null row it returns false with
        /// both outputs null.
        /// </summary>
        public bool Get(ProfileDataType type, string code, out string desc, out byte[] bytes)
        {
            desc = null;
            bytes = null;

            if (!IsFilterSet()) return false;
            int[] columns = new[] { colDesc, colData };

            DataRowCollection rows;
            if (!GetDataRows(columns, GetWhereConditions(type, code), null, out rows) || rows.Count <= 0)
                return false;

            var row = rows[0];
            if (row == null)
                return false;

            desc = GetColumnAsString(colDesc, row);
            bytes = GetColumnAsBlob(colData, row);
            return true;
        }

        /// <summary>
        /// The blob from the byte overload is loaded straight into a new XactDoc. The result is
        /// whatever Load reports, and doc is non-null whenever a row was found, even if Load fails.
        /// </summary>
        public bool Get(ProfileDataType type, string code, out string desc, out XactDoc doc)
        {
            byte[] bytes;
            doc = null;
            if (!Get(type, code, out desc, out bytes))
                return false;
            doc = new XactDoc();
            return doc.Load(bytes, true);
        }

        #endregion

        #region GetList

        /// <summary>
        /// Fetches the data blobs for a set of exact keys in one query. Each key adds an AND group
        /// of profile, type and code, and the groups are ORed together. One blob is added for each
        /// non-null row returned, in the order the rows come back, which need not match the order
        /// of the keys.
        /// </summary>
        public bool GetList([NotNull]IEnumerable<ProfileDataKey> keys, [NotNull]out List<byte[]> byteArrays)
        {
            byteArrays = new List<byte[]>();

            var count = 0;
            var whereAnd = new WhereConditions();
            foreach (var key in keys)
            {
                var where = new WhereConditions(new WhereCondition(colProfile, key.Profile));
                where.And(new WhereCondition(colType, key.Type.Key));
                where.And(new WhereCondition(colCode, key.Code));
                whereAnd.Or(where);
                count++;
            }
            // With no keys there is nothing to select, so it succeeds with an empty list and sends
            // no query.
            if (count == 0)
                return true;

            // The filter is limited to the instance level because each key carries its own
            // profile.
            var w = GetFilterConditions(FilterLevelEnum.Instance);
            w.And(whereAnd);
            DataRowCollection rows;
            if (!GetDataRows(new[] { colData }, w, null, out rows))
                return false;
            foreach (DataRow r in rows)
                if (r != null)
                    byteArrays.Add(GetColumnAsBlob(colData, r));
            return true;
        }

        #endregion

        #region GetAll

        /// <summary>
        /// Decodes every row matching the clause into an XactDoc. The result has one slot per
        /// returned row; a slot stays null when its row is null or its data cannot be decompressed
        /// or is corrupt. When no filter is set, the query fails or it finds no rows, the result is
        /// an empty array.
        /// </summary>
        public XactDoc[] GetAllWhere(WhereConditions where)
        {
            var all = new XactDoc[]{};
            if (!IsFilterSet())
                return all;

            int[] columns = {colDesc, colData};
            DataRowCollection rows;
            if (GetDataRows(columns, where, null, out rows) && rows.Count > 0)
            {
                var count = rows.Count;
                all = new XactDoc[count];
                for (var i = 0; i < count; i++)
                {
                    var row = rows[i];
                    if (row == null)
                        continue;
                    all[i] = new XactDoc();
                    bool corrupt;
                    var success = GetDecompressedDocFromRow(colData, row, all[i], out corrupt);
                    if (!success || corrupt)
                        all[i] = null;
                }
            }
            return all;
        }

        /// <summary>
        /// Loads every document for the type under the current profile, or for the filter types
        /// when type is null, with any code.
        /// </summary>
        public XactDoc[] GetAll(ProfileDataType type)
        {
            return GetAllWhere(GetWhereConditions(type, null));
        }

        /// <summary>
        /// Lists the profile, type and code of every row whose type begins with the given type's
        /// BaseKey. It returns an empty list when no filter is set or the query fails.
        /// </summary>
        public List<ProfileDataKey> GetKeysLike(ProfileDataType type)
        {
            var list = new List<ProfileDataKey>();

            if (!IsFilterSet())
                return list;

            int[] columns = { colProfile, colType, colCode };
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditionsLike(type), null, out rows))
                foreach (DataRow row in rows)
                    if (row != null)
                        list.Add(KeyFromRow(row));
            return list;
        }

        #endregion
        #region Add

        /// <summary>
        /// Inserts one row under the current instance and profile. A null profile is stored as an
        /// empty string. The return value is that of Insert, and the unique index on instance,
        /// profile, type and code governs what happens when the key already exists.
        /// </summary>
        public bool Add([NotNull]ProfileDataType type, string code, string desc, byte[] bytes)
        {
            if (!IsFilterSet()) return false;
            var values = new[] {new ColumnValue(colInstance, Instance),
                                new ColumnValue(colProfile, _profile??string.Empty),
                                new ColumnValue(colType, type.Key),
                                new ColumnValue(colCode, code),
                                new ColumnValue(colDesc, desc),
                                new ColumnValue(colData, bytes)};
            return Insert(values);
        }

        public bool Add([NotNull]ProfileDataType type, string code, string desc, XactDoc doc)
        {
            byte[] bytes;
            // The document is compressed into the stored format first; if that fails nothing is
            // inserted.
            if (!CompressDoc(doc, colData, out bytes))
                return false;
            return Add(type, code, desc, bytes);
        }

        #endregion
        #region Update

        /// <summary>
        /// Renames the code and replaces the description of the rows matching the old code, leaving
        /// the data untouched. It returns true only when at least one row changed, so a missing row
        /// gives false.
        /// </summary>
        public bool Update(ProfileDataType type, string oldCode, string newCode, string desc)
        {
            if (!IsFilterSet()) return false;
            var values = new[] {new ColumnValue(colCode, newCode),
                                new ColumnValue(colDesc, desc)};
            return Update(values, GetWhereConditions(type, oldCode)) > 0;
        }

        /// <summary>
        /// Like the overload above, but it also replaces the stored data with the given bytes.
        /// </summary>
        public bool Update(ProfileDataType type, string oldCode, string newCode, string desc, byte[] bytes)

        {
            if (!IsFilterSet()) return false;
            var values = new[] {new ColumnValue(colCode, newCode),
                                new ColumnValue(colDesc, desc), 
                                new ColumnValue(colData, bytes)};
            return Update(values, GetWhereConditions(type, oldCode)) > 0;
        }

        public bool Update(ProfileDataType type, string oldCode, string newCode, string desc, XactDoc doc)
        {
            byte[] bytes;
            // Compresses the document first; if compression fails no update is attempted.
            if (!CompressDoc(doc, colData, out bytes))
                return false;
            return Update(type, oldCode, newCode, desc, bytes);
        }

        #endregion
        #region AddOrUpdate

        /// <summary>
        /// Chooses between Update and Add. A known exists flag skips the lookup; a null flag runs
        /// Exists. An update keeps the code unchanged, with the same value passed as old and new
        /// code.
        /// </summary>
        public bool AddOrUpdate(bool? exists, [NotNull]ProfileDataType type, string code, string desc, byte[] bytes)
        {
            if (exists == null) 
                exists = Exists(type, code);
            return exists.GetValueOrDefault() ? Update(type, code, code, desc, bytes) : Add(type, code, desc, bytes);
        }

        /// <summary>
        /// Same choice as the byte overload, but the document is compressed inside the chosen Add
        /// or Update.
        /// </summary>
        public bool AddOrUpdate(bool? exists, [NotNull]ProfileDataType type, string code, string desc, XactDoc doc)
        {
            if (exists == null)
                exists = Exists(type, code);
            return exists.GetValueOrDefault() ? Update(type, code, code, desc, doc) : Add(type, code, desc, doc);
        }
        #endregion
        #region Delete

        /// <summary>
        /// Deletes the rows for the type and code under the current profile. It returns true only
        /// when at least one row was removed, and any exception gives false.
        /// </summary>
        public bool Delete(ProfileDataType type, string code)
        {
            if (!IsFilterSet()) return false;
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
        /// Deletes each key separately, using the key's own profile and treating a null type or
        /// code as no limit on it. Only a negative result from Delete counts as a failure, so a key
        /// that matched no rows is still added to deleted. The return value is true only if no key
        /// failed.
        /// </summary>
        public bool DeleteList([NotNull]IEnumerable<ProfileDataKey> keys, [NotNull]out List<ProfileDataKey> deleted)
        {
            var failed = 0;
            deleted = new List<ProfileDataKey>();
            foreach (var key in keys)
            {
                var where = GetWhereConditions(key.Profile,
                                               key.Type == null ? null : new[] { key.Type },
                                               key.Code);
                if (Delete(where) < 0)
                    failed++;
                else
                    deleted.Add(key);
            }
            return failed == 0;
        }

        #endregion

        #region GetSelectionItems

        /// <summary>
        /// Builds a key from a row's profile, type and code. The type is built directly from the
        /// stored string, not through ProfileDataTypes.Map, and a null type column gives a null
        /// type.
        /// </summary>
        private ProfileDataKey KeyFromRow([NotNull]DataRow row)
        {
            var typeName = GetColumnAsString(colType, row);
            return new ProfileDataKey(
                GetColumnAsString(colProfile, row),
                typeName == null ? null : new ProfileDataType(typeName),
                GetColumnAsString(colCode, row));
        }

        /// <summary>
        /// Adds the description to the key read from the row.
        /// </summary>
        private ProfileDataSelectionItem ItemFromRow([NotNull]DataRow row)
        {
            var key = KeyFromRow(row);
            return new ProfileDataSelectionItem(key.Profile, key.Type, key.Code, GetColumnAsString(colDesc, row));
        }

        /// <summary>
        /// Returns the profile, type, code and description of every row for the type (or for the
        /// filter types when type is null), ordered by code. The result is cached per identity
        /// under GetCacheKey, so later calls return the same list object until ResetCache.
        /// </summary>
        public List<ProfileDataSelectionItem> GetSelectionItems([CanBeNull] ProfileDataType type)
        {
            // The static lock serializes every GetSelectionItems call across all table objects, so
            // two callers cannot both miss the cache and add the same key.
            lock (_syncRootSelDataSet)
            {
                var items = GetCacheItems(type);
                if (items == null)
                {
                    int[] columns = { colProfile, colType, colCode, colDesc };
                    var where = GetWhereConditions(type, null);
                    var orderBy = new[] { new OrderBy(colCode, false) };
                    DataRowCollection rows;
                    // A failed query returns null and caches nothing, so the next call tries
                    // again.
                    if (!GetDataRows(columns, where, orderBy, out rows))
                        return null;
                    items = new List<ProfileDataSelectionItem>();
                    foreach (DataRow row in rows)
                        if (row != null)
                            items.Add(ItemFromRow(row));
                    IdentityCache.Add(GetCacheKey(type), items);
                }
                return items;
            }
        }

        /// <summary>
        /// Fetches selection items for explicit keys, uncached and without checking IsFilterSet.
        /// Null parts of a key are left out of that key's condition, so they place no limit on that
        /// column. Each key's group is ORed into one query limited to the instance.
        /// </summary>
        public List<ProfileDataSelectionItem> GetSelectionItems([NotNull] IEnumerable<ProfileDataKey> keys)
        {
            int[] columns = { colProfile, colType, colCode, colDesc };
            var whereAnd = new WhereConditions();
            foreach (var key in keys)
            {
                var where = new WhereConditions();
                if (key.Profile != null)
                    where.And(new WhereCondition(colProfile, key.Profile));
                if (key.Type != null)
                    where.And(new WhereCondition(colType, key.Type.Key));
                if (key.Code != null)
                    where.And(new WhereCondition(colCode, key.Code));
                whereAnd.Or(where);
            }
            var w = GetFilterConditions(FilterLevelEnum.Instance);
            w.And(whereAnd);
            DataRowCollection rows;
            if (!GetDataRows(columns, w, null, out rows))
                return null;
            var items = new List<ProfileDataSelectionItem>();
            foreach (DataRow row in rows)
                if (row != null)
                    items.Add(ItemFromRow(row));
            return items;
        }

        #endregion

        #endregion

        // Interface methods with simplified signatures to call the more general code in the rest of this file.
        #region IProfileData implementation

        #region Lock

        public bool Lock(ProfileDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // The code-less overloads store one document per type under the empty code, so they
            // read and write the same rows as the full overloads called with string.Empty.
            return Lock(type, string.Empty, lockType, owner, out lockedBy);
        }

        public bool IsLocked(ProfileDataType type, LockTypeEnum minLockType)
        {
            // Checks the lock on the same empty-code id that the code-less Lock sets.
            return IsLocked(type, string.Empty, minLockType);
        }

        public bool Unlock(ProfileDataType type)
        {
            // Releases the lock taken by the code-less Lock.
            return Unlock(type, string.Empty);
        }

        #endregion

        #region Exists

        public bool Exists(ProfileDataType type)
        {
            // Checks for the single empty-code row of the type.
            return Exists(type, string.Empty);
        }

        #endregion

        #region Get

        public bool Get(ProfileDataType type, out byte[] bytes)
        {
            string desc;
            // Discards the description and returns only the stored data of the empty-code row.
            return Get(type, string.Empty, out desc, out bytes);
        }

        public bool Get(ProfileDataType type, out XactDoc doc)
        {
            string desc;
            // Loads the empty-code row as a document, discarding its description.
            return Get(type, string.Empty, out desc, out doc);
        }

        #endregion

        #region Add

        public bool Add([NotNull]ProfileDataType type, XactDoc doc)
        {
            // Stores the document with both code and description empty.
            return Add(type, string.Empty, string.Empty, doc);
        }

        #endregion

        #region Update

        public bool Update(ProfileDataType type, XactDoc doc)
        {
            // Both the old and the new code are empty, so the empty-code row is updated in place
            // and its description is set to empty.
            return Update(type, string.Empty, string.Empty, string.Empty, doc);
        }

        #endregion

        #region AddOrUpdate

        public bool AddOrUpdate(bool? exists, [NotNull]ProfileDataType type, byte[] bytes)
        {
            // Writes under the empty code with an empty description.
            return AddOrUpdate(exists, type, string.Empty, string.Empty, bytes);
        }

        public bool AddOrUpdate(bool? exists, [NotNull]ProfileDataType type, XactDoc doc)
        {
            // Document form of the empty-code AddOrUpdate.
            return AddOrUpdate(exists, type, string.Empty, string.Empty, doc);
        }
        #endregion

        #region Delete

        public bool Delete(ProfileDataType type)
        {
            // Removes the empty-code row of the type under the current profile.
            return Delete(type, string.Empty);
        }

        /// <summary>
        /// Deletes a document from all profiles. Worker functions assume IsFilterSet is true, we are setting the profile to null
        /// </summary>
        public bool DeleteForAllProfiles(ProfileDataType type)
        {
            // The profile is cleared so that the where clause built by GetWhereConditions is not
            // tied to the current profile. It is restored on both the normal and the exception
            // path.
            var save = _profile;
            try
            {
                _profile = null;
                // Deleting zero rows still counts as success here, unlike Delete(type, code),
                // which needs at least one row.
                var retVal = Delete(GetWhereConditions(type, null)) >= 0;
                _profile = save;
                return retVal;
            }
            catch
            {
                _profile = save;
                return false;
            }
        }
        #endregion
        #endregion

        #region Async functions

        /// <summary>
        /// Without a filter the callback, if any, is called at once with false and an empty
        /// lockedBy array. Otherwise the request goes to the lock service with the same "PD" id as
        /// the synchronous Lock.
        /// </summary>
        public void LockAsync(ProfileDataType type, string code, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete)
        {
            var lockedBy = new string[0];
            if (!IsFilterSet())
            {
                if (onComplete != null)
                    onComplete(false, lockedBy);
                return;
            }
            Xm8Tables.Core.Locks.LockAsync("PD", ComposeUniqueID(_profile, type, code), lockType, owner, onComplete);
        }

        public void LockAsync(ProfileDataType type, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete)
        {
            // Code-less form that locks the empty-code id.
            LockAsync(type, string.Empty, lockType, owner, onComplete);
        }

        public void UnlockAsync(ProfileDataType type, string code, Action<bool> onComplete)
        {
            // Without a filter the callback, if any, is called at once with false.
            if (!IsFilterSet())
            {
                if (onComplete != null)
                    onComplete(false);
                return;
            }
            Xm8Tables.Core.Locks.UnlockAsync("PD", ComposeUniqueID(_profile, type, code), onComplete);
        }

        /// <summary>
        /// The delete runs synchronously, and the optional callback gets its result before this
        /// method returns.
        /// </summary>
        public void DeleteAsync(ProfileDataType type, string code, Action<bool> onComplete)
        {
            var success = Delete(type, code);
            if (onComplete != null)
                onComplete(success);
        }
        public void AddOrUpdateAsync(bool? exists, [NotNull]ProfileDataType type, string projectCode, string desc, byte[] bytes, Action<bool> onComplete)
        {
            // Runs AddOrUpdate synchronously with the given code and description, then calls the
            // optional callback.
            var success = AddOrUpdate(exists, type, projectCode, desc, bytes);
            if (onComplete != null)
                onComplete(success);
        }

        public void AddOrUpdateAsync(bool? exists, [NotNull] ProfileDataType type, byte[] bytes, Action<bool> onComplete)
        {
            // Empty-code form of AddOrUpdateAsync.
            var success = AddOrUpdate(exists, type, bytes);
            if (onComplete != null)
                onComplete(success);
        }

        public void UpdateAsync(ProfileDataType type, string oldCode, string newCode, string newDesc, Action<bool> onComplete)
        {
            // Renames the code and replaces the description; the result goes to the callback
            // through SysAction.RunAction.
            var success = Update(type, oldCode, newCode, newDesc);
            SysAction.RunAction(onComplete, success);
        }

        public void UpdateAsync(ProfileDataType type, string oldCode, string newCode, string newDesc, byte[] docBytes, Action<bool> onComplete)
        {
            // As above, but it also replaces the stored data.
            var success = Update(type, oldCode, newCode, newDesc, docBytes);
            SysAction.RunAction(onComplete, success);
        }

        public void GetSelectionItemsAsync([CanBeNull] ProfileDataType type, [NotNull] Action<ObservableCollection<ProfileDataSelectionItem>> onComplete)
        {
            // GetSelectionItems can return null when the query fails. The callback then gets an
            // empty collection.
            List<ProfileDataSelectionItem> items = GetSelectionItems(type);
            // The callback always gets a new ObservableCollection, never the cached list itself,
            // so the caller's changes do not alter the cache.
            onComplete(items == null ? new ObservableCollection<ProfileDataSelectionItem>() : new ObservableCollection<ProfileDataSelectionItem>(items));
        }

        public void GetSelectionItemsAsync([NotNull] IEnumerable<ProfileDataKey> keys, [NotNull] Action<ObservableCollection<ProfileDataSelectionItem>> onComplete)
        {
            List<ProfileDataSelectionItem> items = GetSelectionItems(keys);
            // Uses the uncached key-based lookup, with the same empty-collection handling.
            onComplete(items == null ? new ObservableCollection<ProfileDataSelectionItem>() : new ObservableCollection<ProfileDataSelectionItem>(items));
        }

        /// <summary>
        /// The callback is required and must not be null. It gets the stored data of the empty-code
        /// row, or null when Get fails.
        /// </summary>
        public void GetAsync(ProfileDataType type, [NotNull] Action<byte[]> onComplete)
        {
            if (onComplete == null)
                throw new ArgumentNullException("onComplete");
            byte[] bytes;
            onComplete(Get(type, out bytes) ? bytes : null);
        }

        /// <summary>
        /// Passes the success flag, description and raw data together; on failure the description
        /// and data are null.
        /// </summary>
        public void GetByCodeAsync(ProfileDataType type, string code, Action<bool, string, byte[]> onComplete)
        {
            string desc;
            byte[] bytes;
            var success = Get(type, code, out desc, out bytes);
            if (onComplete != null)
                onComplete(success, desc, bytes);
        }

        /// <summary>
        /// The result of Get is not checked, and the stored data is discarded. The callback gets
        /// the contents of the file whose path is held in the row's description column.
        /// </summary>
        public void GetDocumentByCodeAsync(ProfileDataType type, string code, Action<byte[]> onComplete)
        {
            string tempPath;
            byte[] tempBytes;
            Get(type, code, out tempPath, out tempBytes);
            if (onComplete != null)
                onComplete(SysFile.ReadAllBytes(tempPath));
        }

        public void ExistsAsync(ProfileDataType type, string code, Action<bool> onComplete)
        {
            // Uses Exists, so cached selection items are consulted first and any exception reads
            // as false.
            var exists = Exists(type, code);
            if (onComplete != null)
                onComplete(exists);
        }

        public void GetAllAsync(ProfileDataType type, Action<ObservableCollection<byte[]>> onComplete)
        {
            var bytes = new ObservableCollection<byte[]>();
            // GetAll has already decompressed each row, so each document is saved again into bytes
            // for the callback.
            var all = GetAll(type);
            for (var i = 0; i < all.Length; i++)
            {
                byte[] docBytes;
                // GetAll can return null entries, and this loop skips them.
                if (all[i] == null)
                    continue;
                // Each non-null document is saved into a fresh byte array; the boolean argument is
                // passed to Save as given.
                all[i].Save(out docBytes, true);
                bytes.Add(docBytes);
            }
            if (onComplete != null)
                onComplete(bytes);
         }

        /// <summary>
        /// The callback is required; it gets the GetList result and the list of blobs, which is
        /// empty when nothing was read.
        /// </summary>
        public void GetListAsync([NotNull]IEnumerable<ProfileDataKey> keys, [NotNull]Action<bool, List<byte[]>> onComplete)
        {
            List<byte[]> documents;
            var success = GetList(keys, out documents);
            onComplete(success, documents);
        }

        /// <summary>
        /// The callback is required; it gets whether every key succeeded and the keys that did.
        /// </summary>
        public void DeleteListAsync([NotNull]IEnumerable<ProfileDataKey> keys, [NotNull]Action<bool, List<ProfileDataKey>> onComplete)
        {
            List<ProfileDataKey> deleted;
            var success = DeleteList(keys, out deleted);
            onComplete(success, deleted);
        }

        #endregion
        #region Special code needed for UpdateSoftwareTables

        /// <summary>
        /// Static, so it guards the identity cache dictionary shared through Xm8Tables across every
        /// table object.
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Static lock held by GetSelectionItems(type) around its cache lookup and fill.
        /// </summary>
        private static readonly object _syncRootSelDataSet = new object();

        /// <summary>
        /// Snapshot of versioned rows taken by PreImportDelete before an import removes them, keyed
        /// by GetRowKey. PreWriteCheck reads it to decide whether to restore the old version. It is
        /// created on first use.
        /// </summary>
        private Dictionary<string, ProfileDataRecord> VersionedData
        {
            get
            {
                if (_versionedData == null)
                    _versionedData = new Dictionary<string, ProfileDataRecord>();
                return _versionedData;
            }
        }

        private Dictionary<string, ProfileDataRecord> _versionedData;

        /// <summary>
        /// Loads the stored version of the row's type and code through Get, which uses the current
        /// profile rather than the profile in the row. It returns null when Get fails, including
        /// when no filter is set.
        /// </summary>
        private ProfileDataRecord GetExistingData([NotNull] DataRow row)
        {
            var type = new ProfileDataType(GetColumnAsString(colType, row, false));
            var code = GetColumnAsString(colCode, row, false);
            XactDoc doc;
            string desc;
            if(Get(type, code, out desc, out doc))
                return new ProfileDataRecord
                {
                    Type = type,
                    Profile = _profile,
                    Code = code,
                    Desc = desc,
                    Data = doc
                };
            return null;
        }

        /// <summary>
        /// Builds a ComposeUniqueID key from the row's own profile, type and code, so it matches
        /// the same row as it is deleted and as it is written again.
        /// </summary>
        [NotNull]
        private string GetRowKey([NotNull] DataRow row)
        {
            return ComposeUniqueID(GetColumnAsString(colProfile, row, false), 
                                   new ProfileDataType(GetColumnAsString(colType, row, false)), 
                                   GetColumnAsString(colCode, row, false));
        }

        /// <summary>
        /// Restores a saved record by inserting it again under the current instance and profile;
        /// its document is compressed again by Add.
        /// </summary>
        private bool WriteOldData([NotNull] ProfileDataRecord rec)
        {
            return Add(rec.Type, rec.Code, rec.Desc, rec.Data);
        }

        /// <summary>
        /// Returns true when the decision is already final, with keepOld holding it, and false when
        /// the caller must compare the two documents. No old data means the new row wins. Old data
        /// with empty new data, or new data that fails to decompress, keeps the old. When both
        /// exist and decode, oldDoc is filled from the old record and newDoc from the new bytes,
        /// and the method returns false.
        /// </summary>
        private bool ShouldKeepOldData([NotNull] DataRow newRow, [NotNull] ProfileDataRecord oldRec, [NotNull] XactDoc oldDoc, [NotNull] XactDoc newDoc, out bool keepOld)
        {
            var newBytes = IDbUtils.ColumnAsBlob(newRow, GetColumnName(colData, NameStyleEnum.DataSet));
            if (oldRec.Data != null)
                if (newBytes != null && newBytes.Length > 0)
                {
                    oldDoc.CloneReferenceFrom(oldRec.Data);
                    if (!DecompressDoc(newDoc, newBytes, colData))
                    {
                        keepOld = true;
                        return true;
                    }
                    keepOld = false;
                    return false;
                }
                else
                {
                    keepOld = true;
                    return true;
                }
            else
            {
                keepOld = false;
                return true;
            }
        }

        /// <summary>
        /// Decides between two underwriting checklists, using the rules of ShouldKeepOldData first.
        /// </summary>
        private bool ShouldKeepOldUnderwritingChecklist([NotNull] DataRow newRow, [NotNull] ProfileDataRecord oldRec)
        {
            bool keepOld;
            var oldDoc = new UnderwritingChecklistDoc();
            var newDoc = new UnderwritingChecklistDoc();
            if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out keepOld))
                return keepOld;
            // The old version is kept only if it was modified strictly later; when the two times
            // are equal the new row is written.
            return oldDoc.LastModified > newDoc.LastModified;
        }

        /// <summary>
        /// Only underwriting checklists are versioned; for any other type the incoming row always
        /// wins.
        /// </summary>
        private bool ShouldKeepOldVersion([NotNull] DataRow newRow, [NotNull] ProfileDataRecord oldRec)
        {
            var pType = oldRec.Type.Type;
            if (pType == ProfileDataTypeEnum.UnderwritingChecklist)
                return ShouldKeepOldUnderwritingChecklist(newRow, oldRec);
            return false;
        }

        /// <summary>
        /// Only rows whose type maps to UnderwritingChecklist are versioned.
        /// </summary>
        private bool IsVersionedRow([NotNull] DataRow row)
        {
            var type = ProfileDataTypes.Map.GetType(GetColumnAsString(colType, row, false));
            switch (type)
            {
                case ProfileDataTypeEnum.UnderwritingChecklist:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hands PreWriteCheck to the base update code, which calls it for each row before writing.
        /// </summary>
        public override PreWriteDataRow GetPreWriteFunctionForUpdate()
        {
            return PreWriteCheck;
        }

        /// <summary>
        /// Decides for each incoming row during a table update whether to write it or skip it. The
        /// base profile check runs first, and any result other than Continue is returned as is.
        /// </summary>
        private PreWriteResultEnum PreWriteCheck(DataRow row, out string reason)
        {
            var result = PreWriteChangeProfile(row, out reason);
            if (result != PreWriteResultEnum.Continue)
                return result;

            if (row != null)
            {
                if (IsVersionedRow(row))
                {
                    ProfileDataRecord rec;
                    // A snapshot from PreImportDelete means the old row has already been deleted.
                    // If the old version should be kept, it is written back and the new row is
                    // skipped; if writing it back fails, the new row goes ahead so that the key
                    // still has a row.
                    if (VersionedData.TryGetValue(GetRowKey(row), out rec))
                    {
                        if (rec != null)
                        {
                            if (ShouldKeepOldVersion(row, rec))
                                if (WriteOldData(rec))
                                    return PreWriteResultEnum.Skip;
                        }
                        //else will fall through to return PreWriteResultEnum.Continue
                    }
                    else
                    {
                        // With no snapshot the old row is still in the table, so keeping it only
                        // requires skipping the new row.
                        rec = GetExistingData(row);
                        if (rec != null)
                        {
                            if (ShouldKeepOldVersion(row, rec))
                                return PreWriteResultEnum.Skip;
                        }
                    }
                }
            }

            return PreWriteResultEnum.Continue;
        }

        /// <summary>
        /// Runs before an import deletes a row. For versioned rows it saves the stored version in
        /// VersionedData so PreWriteCheck can restore it, and a later snapshot for the same key
        /// replaces an earlier one. Rows that cannot be read are not saved.
        /// </summary>
        protected override void PreImportDelete(DataRow row)
        {
            if (row != null)
                if (IsVersionedRow(row))
                {
                    var rec = GetExistingData(row);
                    if (rec != null)
                    {
                        var key = GetRowKey(row);
                        if (VersionedData.ContainsKey(key))
                            VersionedData[key] = rec;
                        else
                            VersionedData.Add(key, rec);
                    }
                }
        }
        #endregion Special code needed for UpdateSoftwareTables
        #region Special code for layout changes which include altering the data

        /// <summary>
        /// Runs the data migration tied to a layout version, and only when updateData is set.
        /// Version 21 moves custom documents and version 30 converts report macros. Any other
        /// version does nothing and returns true; a failed migration returns false with its reason.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;
            const int moveCustomDocsVersion = 21;
            const int convertReportMacroVersion = 30;

            switch (layoutVersion)
            {
                case moveCustomDocsVersion:
                    if (updateData && !MoveCustomDocuments(out reason))
                        return false;
                    break;
                case convertReportMacroVersion:
                    if (updateData && !ConvertReportMacros(out reason))
                        return false;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Each entry is compared, as written, with the lowercased profile|type|code of a custom
        /// document row in MoveCustomDocuments. A row listed here is moved to the global profile
        /// data table; a row not listed keeps its place and gets its file embedded.
        /// </summary>
        private static SysDictionary<string> GetListOfInstalledCustomDocuments()
        {
            var docList = new SysDictionary<string>();

            docList.Add(@"6f|customdocument|cnrp1.docm");
            docList.Add(@"6f|customdocument|full_denial_[ml].docm");
            docList.Add(@"6f|customdocument|ho16 ale introduction.docm");
            docList.Add(@"6f|customdocument|ho19_ho18_[ml].docm");
            docList.Add(@"6f|customdocument|ho2 proof of loss.docm");
            docList.Add(@"6f|customdocument|ho22 under ded_no dmg amt.docm");
            docList.Add(@"6f|customdocument|ho23 under ded_with dmg amt.docm");
            docList.Add(@"6f|customdocument|ho24_withdrawal.docm");
            docList.Add(@"6f|customdocument|ho27 public adj notification ltr.docm");
            docList.Add(@"6f|customdocument|ho6a_ror.docm");
            docList.Add(@"6f|customdocument|ho7 refusal of water mit.docm");
            docList.Add(@"6f|customdocument|lannera_form.docm");
            docList.Add(@"6f|customdocument|no_contact_[ml].docm");
            docList.Add(@"6f|customdocument|no_damage.docm");
            docList.Add(@"6f|customdocument|partial_denial_[ml].docm");
            docList.Add(@"6f|customdocument|supplement or rd ltr_[ml].docm");
            docList.Add(@"6f|customdocument|under ded_partial denial_[ml].docm");
            docList.Add(@"6f|customdocument|usaca");
            docList.Add(@"6f|customdocument|usala");
            docList.Add(@"6f|customdocument|usatx");
            docList.Add(@"6f|customdocument|water backup endorsement.docm");
            docList.Add(@"6f|customdocument|ws_hail_other.docm");
            docList.Add(@"6f|customdocument|ws_hail_tile.docm");
            docList.Add(@"6f|customdocument|ws_hail_wood.docm");
            docList.Add(@"6f|customdocumentusaca|attic inspection checklist.docx");
            docList.Add(@"6f|customdocumentusaca|crawlspace inspection checklist.docx");
            docList.Add(@"6f|customdocumentusaca|earthquake inspection.docx");
            docList.Add(@"6f|customdocumentusala|ho17 with ho19_ho18_[ml].docm");
            docList.Add(@"6f|customdocumentusatx|partial_denial_[ml].docm");
            docList.Add(@"71|customdocument|customer interview fire loss origin.doc");
            docList.Add(@"71|customdocument|fire causation investigation guide.doc");
            docList.Add(@"71|customdocument|roof process input form.doc");
            docList.Add(@"71|customdocument|water process.doc");
            docList.Add(@"8t|customdocument|10 day letter no response_all states.doc");
            docList.Add(@"8t|customdocument|30 day prompt payment status_all states.doc");
            docList.Add(@"8t|customdocument|495 forwarding funds letter_all states.doc");
            docList.Add(@"8t|customdocument|495 intent to repair(ltr to municipality)_all states.doc");
            docList.Add(@"8t|customdocument|495 withhold funds (ltr to municipality)_all states.doc");
            docList.Add(@"8t|customdocument|495 withholding funds(to ins & mortg)_all states.doc");
            docList.Add(@"8t|customdocument|acv settlement letter_all states.doc");
            docList.Add(@"8t|customdocument|acv with mortgagee language_all states.doc");
            docList.Add(@"8t|customdocument|ale confirm & policy language_all states.doc");
            docList.Add(@"8t|customdocument|art gen electriccurrentdenial_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|artificially generated electric current denial_il.doc");
            docList.Add(@"8t|customdocument|artificially generated electric current denial_wv.doc");
            docList.Add(@"8t|customdocument|basement water denial_all states except il&wv.doc");
            docList.Add(@"8t|customdocument|basement_water_denial_il.doc");
            docList.Add(@"8t|customdocument|basement_water_denial_wv.doc");
            docList.Add(@"8t|customdocument|claim denial  no policy_all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|claim denial - no policy_il.doc");
            docList.Add(@"8t|customdocument|claim denial - no policy_wv.doc");
            docList.Add(@"8t|customdocument|close_file_estimate_less_than_ded_all sts.doc");
            docList.Add(@"8t|customdocument|closing breakdown lighting_all states.doc");
            docList.Add(@"8t|customdocument|closing letter  desk adjusted_all states.doc");
            docList.Add(@"8t|customdocument|closing letter  handled by ia_all states.doc");
            docList.Add(@"8t|customdocument|closing letter - loss less than ded_all sts.doc");
            docList.Add(@"8t|customdocument|closing letter imacc handled_all states.doc");
            docList.Add(@"8t|customdocument|closure_letter_claim_concluded_all states.doc");
            docList.Add(@"8t|customdocument|closure_letter_claim_lack_of_interest_all sts.doc");
            docList.Add(@"8t|customdocument|collapse_all states_exc il&wv.doc");
            docList.Add(@"8t|customdocument|collapse_il.doc");
            docList.Add(@"8t|customdocument|collapse_wv.doc");
            docList.Add(@"8t|customdocument|damage less than deductible_all states.doc");
            docList.Add(@"8t|customdocument|delaying_payment_explanation_all states.doc");
            docList.Add(@"8t|customdocument|delaying_payment_explanation_il only.doc");
            docList.Add(@"8t|customdocument|denial dom animal cov a&b_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|denial domestic animal cov a&b_il.doc");
            docList.Add(@"8t|customdocument|denial domestic animal cov a&b_wv.doc");
            docList.Add(@"8t|customdocument|denial no policy in effect_all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|denial no policy in effect_il.doc");
            docList.Add(@"8t|customdocument|denial no policy in effect_wv.doc");
            docList.Add(@"8t|customdocument|denial-failure to exhibit dmgd prop denial_il.doc");
            docList.Add(@"8t|customdocument|denial-failure to exhibit dmgd prop denial_wv.doc");
            docList.Add(@"8t|customdocument|deterioration rot denial all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|deterioration rot denial_il.doc");
            docList.Add(@"8t|customdocument|deterioration rot denial_wv.doc");
            docList.Add(@"8t|customdocument|diary status letter_all states.doc");
            docList.Add(@"8t|customdocument|dnial-fail exbt dmg propdenial_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|duties denial all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|duties denial_il.doc");
            docList.Add(@"8t|customdocument|duties denial_wv.doc");
            docList.Add(@"8t|customdocument|emergency_advance_ale security_deposit_all sts.doc");
            docList.Add(@"8t|customdocument|emergency_advance_all states.doc");
            docList.Add(@"8t|customdocument|emergency_advance_inven_sheets_all sts.doc");
            docList.Add(@"8t|customdocument|faulty workmanship denial all states excil&wv.doc");
            docList.Add(@"8t|customdocument|faulty workmanship denial_il.doc");
            docList.Add(@"8t|customdocument|faulty workmanship denial_wv.doc");
            docList.Add(@"8t|customdocument|first contact letter_all states.doc");
            docList.Add(@"8t|customdocument|free form letter_all states.doc");
            docList.Add(@"8t|customdocument|mold exclusion denial all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|mold exclusion denial_il.doc");
            docList.Add(@"8t|customdocument|mold exclusion denial_wv.doc");
            docList.Add(@"8t|customdocument|no peril denial all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|no peril denial_il.doc");
            docList.Add(@"8t|customdocument|no peril denial_wv.doc");
            docList.Add(@"8t|customdocument|non-fortuitous damage denial_il.doc");
            docList.Add(@"8t|customdocument|non-fortuitous damage denial_wv.doc");
            docList.Add(@"8t|customdocument|non-fortuitous dmg denial_all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|partial denial deterioration rot_il.doc");
            docList.Add(@"8t|customdocument|partial denial deterioration rot_wv.doc");
            docList.Add(@"8t|customdocument|partial denial deteriorationrot_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|partial denial for power surge_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|partial denial for power surge_il.doc");
            docList.Add(@"8t|customdocument|partial denial for power surge_wv.doc");
            docList.Add(@"8t|customdocument|partial denial for roof_all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|partial denial for roof_il.doc");
            docList.Add(@"8t|customdocument|partial denial for roof_wv.doc");
            docList.Add(@"8t|customdocument|partial denial_all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|partial denial_il.doc");
            docList.Add(@"8t|customdocument|partial denial_wv.doc");
            docList.Add(@"8t|customdocument|rc partial wear tear denial_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|rc settlement_all states.doc");
            docList.Add(@"8t|customdocument|rc with partial wear and tear denial_il.doc");
            docList.Add(@"8t|customdocument|rc with partial wear and tear denial_wv.doc");
            docList.Add(@"8t|customdocument|request_fire_marshal_report_in only.doc");
            docList.Add(@"8t|customdocument|reservation of rights letter_all states.doc");
            docList.Add(@"8t|customdocument|reservation of rights_theft only_all states.doc");
            docList.Add(@"8t|customdocument|res_of_rights_investig_continuing_velsalix.doc");
            docList.Add(@"8t|customdocument|settlement letter-mail with estimate_all states.doc");
            docList.Add(@"8t|customdocument|settlement letter_all states.doc");
            docList.Add(@"8t|customdocument|ss proof of loss  instruction letter_all states.doc");
            docList.Add(@"8t|customdocument|summary of loss_acv_all states.xls");
            docList.Add(@"8t|customdocument|summary of loss_rcv_all states.xls");
            docList.Add(@"8t|customdocument|sump pump grdwater denial all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|sump pump groundwater denial_il.doc");
            docList.Add(@"8t|customdocument|sump pump groundwater denial_wv.doc");
            docList.Add(@"8t|customdocument|swimming pool and patio denial_il.doc");
            docList.Add(@"8t|customdocument|swimming pool and patio denial_wv.doc");
            docList.Add(@"8t|customdocument|swimming pool&patio denial all states exc il&wv.doc");
            docList.Add(@"8t|customdocument|sworn statement proofofloss rejection_il.doc");
            docList.Add(@"8t|customdocument|sworn statement proofofloss rejection_wv.doc");
            docList.Add(@"8t|customdocument|sworn stmt proof loss reject_all sts exc il&wv.doc");
            docList.Add(@"8t|customdocument|temp.txt");
            docList.Add(@"8t|customdocument|trees-debrisremoval_all states.doc");
            docList.Add(@"8t|customdocument|unable to contact letter_all states.doc");
            docList.Add(@"8t|customdocument|withdraw claim_less deductible_all states.doc");
            docList.Add(@"8t|customdocument|w_9_cover_letterforsubstitue_form_all states.doc");
            docList.Add(@"9o|customdocument|attic inspection checklist.doc");
            docList.Add(@"9o|customdocument|crawlspace inspection checklist.doc");
            docList.Add(@"9o|customdocument|earthquake inspection.doc");
            docList.Add(@"9x|customdocument|dorteno final narrative report template 02272009.doc");
            docList.Add(@"9x|customdocument|dorteno initial narrative report template 02272009.doc");
            docList.Add(@"9x|customdocument|dorteno interim narrative report template 02272009.doc");
            docList.Add(@"ap|customdocument|non-waiver.doc");
            docList.Add(@"ap|customdocument|pol acv proof.rtf");
            docList.Add(@"ap|customdocument|pol rcv.rtf");
            docList.Add(@"ar|customdocument|customer interview fire loss origin.doc");
            docList.Add(@"ar|customdocument|fire causation investigation guide.doc");
            docList.Add(@"ar|customdocument|roof process input form.doc");
            docList.Add(@"ar|customdocument|water process.doc");

            return docList;
        }

        /// <summary>
        /// Migrates custom document rows that still point at a file on disk instead of holding its
        /// bytes. A row whose file is gone is deleted. A row not in the installed list gets the
        /// file embedded in place. A row in the installed list is copied into the global profile
        /// data table under a mapped instance, unless it is already there, and then removed here.
        /// The files are deleted only after every row succeeds.
        /// </summary>
        private bool MoveCustomDocuments([CanBeNull] out string reason)
        {
            if (Xm8Tables == null)
            {
                reason = "Xm8Tables is null";
                return false;
            }

            var roundTable = Xm8Tables.GlobalProfileDataTable;
            var instanceTable = Xm8Tables.CoreTables.InstanceDataTable;

            var gType = ProfileDataTypes.Map.GetString(ProfileDataTypeEnum.CustomDocument);

            // A LIKE prefix match, so type values that begin with the custom-document string
            // followed by more text are included.
            var where = new WhereConditions(new WhereCondition(colType, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(gType) + @"%"));
            int[] columns = { colInstance, colProfile, colType, colCode, colDesc, colData };
            DataRowCollection docRows;
            if (!GetDataRows(columns, where, null, out docRows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(gType, @"<all>");
                return false;
            }

            var oldList = new SysDictionary<string>();
            // Collects the keys already present in the global table, built from its columns 0 to 3
            // in the same pipe-joined format as newProfile below, so a document is not added to it
            // twice.
            var oldDocs = roundTable.GetAllKeys();
            if (oldDocs != null)
                foreach (DataRow row in oldDocs.Tables[0].Rows)
                    if (row != null)
                    {
                        var desc = roundTable.GetColumnAsString(1, row);
                        var name = roundTable.GetColumnAsString(3, row);
                        var text = roundTable.GetColumnAsString(2, row);
                        var key = string.Format("{0}|{1}|{2}|{3}", roundTable.GetColumnAsInteger(0, row), desc, text, name);
                        oldList.Add(key);
                    }

            BuildProductEnum build = default(BuildProductEnum);
            Core.Data.InstanceType instType = default(Core.Data.InstanceType);

            // The migration changes the global table's base instance and the profile of Xm8Tables;
            // both are saved here and restored in the finally block.
            var saveInst = roundTable.BaseInstance;
            var saveProfile = Xm8Tables.Profile;
            try
            {
                var deleteFiles = new List<string>();

                var gTypeLen = gType.Length;

                // Caches the mapping from each old instance to its new instance, so
                // GetInstanceInfo is called once per distinct instance.
                var idToInst = new Dictionary<int, int>();

                var knownCustomDocs = GetListOfInstalledCustomDocuments();

                foreach (DataRow row in docRows)
                    if (row != null)
                    {
                        int instance = GetColumnAsInteger(colInstance, row);
                        var profile = GetColumnAsString(colProfile, row);
                        var type = GetColumnAsString(colType, row);
                        var code = GetColumnAsString(colCode, row);
                        // Lowercased so it can match the entries in the installed list; the
                        // instance is added only for the messages.
                        var delKey = string.Format("{0}|{1}|{2}", profile, type, code).ToLower();
                        var key = string.Format("{0}|{1}", instance, delKey);

                        bool corrupt;
                        var doc = new CustomDocumentDoc();
                        var success = GetDecompressedDocFromRow(colData, row, doc, out corrupt);
                        // An unreadable row stops the migration. Rows already changed stay
                        // changed, and no queued file is deleted because the deletion loop is
                        // never reached.
                        if (!success || corrupt)
                        {
                            reason = RS.COULD_NOT_GET_TYPE_CODE(gType, key);
                            return false;
                        }

                        // Only rows without embedded bytes need migrating; rows that already hold
                        // their file are left as they are.
                        if (doc.FileBytes == null || doc.FileBytes.Length <= 0)
                        {
                            where = new WhereConditions(new WhereCondition(colInstance, instance));
                            where.And(new WhereCondition(colProfile, profile));
                            where.And(new WhereCondition(colType, type));
                            where.And(new WhereCondition(colCode, code));

                            var path = doc.Path;
                            // With no path or no file on disk there is nothing to embed, so the
                            // row is deleted; the delete must remove exactly one row.
                            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                            {
                                if (Delete(where) != 1)
                                {
                                    reason = RS.COULD_NOT_DELETE_TYPES_CODES(gType, key);
                                    return false;
                                }
                                continue;
                            }

                            // The file is read into the document and the path cleared, so the
                            // document no longer depends on the disk.
                            doc.FileBytes = File.ReadAllBytes(path);
                            doc.Path = string.Empty;

                            // A document not in the installed list stays in this table with its
                            // bytes embedded, and its file is queued for deletion.
                            if (!knownCustomDocs.Contains(delKey))
                            {
                                byte[] bytes;
                                if (!CompressDoc(doc, colData, out bytes))
                                {
                                    reason = RS.COULD_NOT_SAVE_XML;
                                    return false;
                                }

                                var columns2 = new[] { new ColumnValue(colData, bytes) };
                                // Exactly one row must match the full key; any other count ends
                                // the migration.
                                if (Update(columns2, where) != 1)
                                {
                                    reason = RS.COULD_NOT_MODIFY_TYPE_CODE(gType, key);
                                    return false;
                                }

                                deleteFiles.Add(path);
                            }
                            else
                            {
                                int newInstance;
                                // Maps the row's instance to the instance used by the global
                                // table, looking it up once per instance.
                                if (!idToInst.TryGetValue(instance, out newInstance))
                                {
                                    Core.Db.Tables.CoreTables.GetInstanceInfo(instance, instanceTable, out newInstance, out build, out instType);
                                    idToInst.Add(instance, newInstance);
                                }
                                // Uses the key format of oldList, so it can be checked against
                                // documents already in the global table.
                                var newProfile = string.Format("{0}|{1}|{2}|{3}", newInstance, profile, type, code);

                                if (!oldList.Contains(newProfile))
                                {
                                    var description = CustomDocumentDoc.GetDescription(Path.GetExtension(path));
                                    // The global type keeps only the part of the row's type after
                                    // the custom-document prefix; a type equal to the prefix gives
                                    // an empty subtype.
                                    var gpdType = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, type.Substring(gTypeLen));
                                    
                                    // The global table's base instance and the profile of
                                    // Xm8Tables are switched to the target before the add and
                                    // restored in the finally block.
                                    roundTable.BaseInstance = newInstance;

                                    Xm8Tables.SetProfile(profile);
                                    if (!roundTable.Add(gpdType, code, description, doc))
                                    {
                                        reason = RS.COULD_NOT_ADD_TYPE_CODE(gpdType, newProfile);
                                        return false;
                                    }

                                    deleteFiles.Add(path);
                                    oldList.Add(newProfile);
                                }

                                // The row is deleted here whether it was just added or already
                                // present in the global table.
                                if (Delete(where) != 1)
                                {
                                    reason = RS.COULD_NOT_DELETE_TYPES_CODES(gType, key);
                                    return false;
                                }
                            }
                        }
                    }

                // Files are removed only after every row has been processed without error.
                foreach (var path in deleteFiles)
                    File.Delete(path);
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            finally
            {
                // Runs on success, on failure and on exception, so a later caller does not see the
                // migration's profile or instance.
                Xm8Tables.SetProfile(saveProfile);
                roundTable.BaseInstance = saveInst;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Rewrites each report macro row from a TextDoc holding a delimited list into a compressed
        /// ReportMacroDocs. Rows with empty text are skipped. An unreadable row, a failed
        /// compression, or an update that does not touch exactly one row stops the conversion with
        /// a reason.
        /// </summary>
        private bool ConvertReportMacros([CanBeNull] out string reason)
        {
            // Only for server instances.
            if (BuildType.Online != BuildOnlineEnum.OnlineServer)
            {
                reason = null;
                return true;
            }

            int[] columns = { colInstance, colProfile, colType, colCode, colData };
            const ProfileDataTypeEnum type = ProfileDataTypeEnum.ReportMacro;
            var typeStr = ProfileDataTypes.Map.GetString(type);
            // Exact equality on the report macro type, unlike the LIKE prefix match used for
            // custom documents.
            var where = new WhereConditions(new WhereCondition(colType, typeStr));
            DataRowCollection typeRows;
            if (!GetDataRows(columns, where, null, out typeRows))
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(typeStr, @"<all>");
                return false;
            }

            try
            {
                foreach (DataRow row in typeRows)
                    if (row != null)
                    {
                        var instance = GetColumnAsInteger(colInstance, row);
                        var profile = GetColumnAsString(colProfile, row);
                        var ptype = GetColumnAsString(colType, row);
                        var code = GetColumnAsString(colCode, row);
                        var key = string.Format("{0}|{1}|{2}", profile, ptype, code).ToLower();
                        var instKey = string.Format("{0}|{1}", instance, key);
                        bool corrupt;
                        var doc = new TextDoc();
                        var success = GetDecompressedDocFromRow(colData, row, doc, out corrupt);
                        if (!success || corrupt)
                        {
                            reason = RS.COULD_NOT_GET_TYPE_CODE(typeStr, instKey);
                            return false;
                        }

                        //If the doc is empty, just ignore it...
                        if (doc.Text.Length == 0)
                            continue;

                        // External report files named in the list are read now and embedded in the
                        // new documents.
                        var reportMacros = ConvertTextDocToReportMacroDocs(doc);

                        where = new WhereConditions(new WhereCondition(colInstance, instance));
                        where.And(new WhereCondition(colProfile, profile));
                        where.And(new WhereCondition(colType, ptype));
                        where.And(new WhereCondition(colCode, code));

                        byte[] bytes;
                        if (!CompressDoc(reportMacros, colData, out bytes))
                        {
                            reason = RS.COULD_NOT_SAVE_XML;
                            return false;
                        }

                        var columns2 = new[] { new ColumnValue(colData, bytes) };
                        // Exactly one row must match instance, profile, type and code, the full
                        // unique key; any other count ends the conversion.
                        if (Update(columns2, where) != 1)
                        {
                            reason = RS.COULD_NOT_MODIFY_TYPE_CODE(typeStr, instKey);
                            return false;
                        }
                    }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Builds one ReportMacroDoc per parsed entry, copying the report name, description and
        /// profile code.
        /// </summary>
        private static ReportMacroDocs ConvertTextDocToReportMacroDocs(TextDoc textDoc)
        {
            var reportMacros = new ReportMacroDocs();
            var macroList = ParseMacroList(textDoc.Text);
            foreach (var macroEntry in macroList)
            {
                if (macroEntry == null)
                    continue;
                var reportMacroDoc = new ReportMacroDoc
                                         {
                                             ReportName = macroEntry.ValueMember,
                                             Description = macroEntry.FullDescription,
                                             ProfileCode = macroEntry.ProfileCode
                                         };
                // External files, have a valueMember of a path.
                if (macroEntry.ValueMember.IndexOf('\\') >= 0)
                {
                    // The file bytes are embedded only if the file could be read and is not empty;
                    // otherwise the entry is kept with its path as ReportName.
                    var bytes = SysFile.ReadAllBytes(macroEntry.ValueMember);
                    if (bytes != null && bytes.Length > 0)
                    {
                        // The extension is taken from the entry's description, not from the path.
                        reportMacroDoc.SetExternalFileBytes(bytes, SysFile.GetFileExtWithOutLeadingPeriod(macroEntry.FullDescription));
                        reportMacroDoc.IsExternalFile = true;
                    }
                }

                reportMacros.Add(reportMacroDoc);
            }
            return reportMacros;
        }

        /// <summary>
        /// One parsed entry of the report macro list; it is read-only once built.
        /// </summary>
        private class MacroEntry
        {
            internal MacroEntry(string valueMember, string fullDesc, string profileCode)
            {
                ValueMember = valueMember;
                FullDescription = fullDesc;
                ProfileCode = profileCode;
            }

            internal readonly String ValueMember;
            internal readonly String FullDescription;
            internal readonly String ProfileCode;
        }

        /// <summary>
        /// Splits the list on '?' into entries and each entry on '|'. Entries with fewer than two
        /// parts are dropped, and the third part becomes the profile code when present. For
        /// example, "C:\r\a.rpt|A report|P1?Name|Desc?Solo" gives (C:\r\a.rpt, A report, P1) and
        /// (Name, Desc, null), and "Solo" is dropped.
        /// </summary>
        private static IEnumerable<MacroEntry> ParseMacroList(string macroList)
        {
            var list = new List<MacroEntry>();
            
            var macroStrings = macroList.Split(new[] {'?'});
            foreach (var macroString in macroStrings)
            {
                var tmp = macroString.Split(new[] { '|' });
                if (tmp.Length > 1)
                {
                    var description = tmp[1];
                    list.Add(new MacroEntry(tmp[0], description, tmp.Length > 2 ? tmp[2] : null));
                }
            }
               
            return list;
        }
        #endregion
    }
}
