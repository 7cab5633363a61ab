/*
 * Stores per-user records in a "user_data" table, keyed by instance, user, type and code, with an
 * optional description and a compressed document blob. A lazily built static layout defines the
 * columns and indexes, and each table object adds its own user and type filter on top of the base
 * filter. The public Get, Add, Update, Delete and Exists calls build their WHERE clauses through
 * GetWhereConditions. Locks go to the shared lock table under a composed "user|type|code" key. The
 * Async methods run synchronously and then hand the result to a callback, and UpdateLayout
 * upper-cases stored user codes when the data moves to layout version 20.
 */
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Data;

namespace Core.Db.Tables
{
    [System.Serializable]
    public class UserData : CoreInstanceTable, IUserData
    {
        #region constants

        // ---- Column No's of the UserData table

        private const int colInstance = 0;
        /// <summary>
        /// Column numbers are positions in the layout's column array, and every WhereCondition,
        /// ColumnValue and GetColumnAs call refers to columns by these numbers, so they must stay
        /// in step with GetLayout.
        /// </summary>
        private const int colUser = 1;
        private const int colType = 2;
        private const int colCode = 3;
        private const int colDesc = 4;
        private const int colData = 5;

        // ---- DB column lengths of the UserData table.

        internal const int dbLengthType = 32;
        /// <summary>
        /// Widths of the string columns in GetLayout; the user_code column also uses dbLengthDesc
        /// (256) rather than a length of its own.
        /// </summary>
        internal const int dbLengthCode = 64;
        internal const int dbLengthDesc = 256;

        private const int TIMEOUT_SECONDS = 60;

        #endregion

        // ---- Static members

        private static TableLayout _layout;

        /// <summary>
        /// Builds the layout once and caches it in the static _layout, so every UserData object
        /// shares the same Column instances, including the one UpdateLayout changes.
        /// </summary>
        [NotNull()]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                // Each column is stored at its col* index, so arrCol[colUser] is the user_code
                // column that colUser addresses everywhere else.
                Column[] arrCol = new Column[6];
                arrCol[colInstance] = new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0);
                // User codes keep their case (Fixed), while type strings are set to Upper;
                // UpdateLayout switches this user column's case for the duration of its data
                // migration.
                arrCol[colUser] = new Column("user_code", Column.DataTypeEnum.String, false, dbLengthDesc, 0, false, true, null, StringCaseEnum.Fixed);
                arrCol[colType] = new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Upper);
                arrCol[colCode] = new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0);
                arrCol[colDesc] = new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0);
                // The data column holds the document blob, compressed through CompressDoc on the
                // XactDoc paths and stored unchanged on the byte[] paths.
                arrCol[colData] = Column.XactDocColumn("data", true, 32768);

                // Index i0 covers the full record key (instance, user, type, code), so one
                // instance has at most one row per user, type and code combination.
                Column[] arrColIdx0 = { arrCol[colInstance], arrCol[colUser], arrCol[colType], arrCol[colCode] };
                // Index i1 covers type and code only, which serves lookups across users, such as
                // GetSelectionItemsAllInstances.
                Column[] arrColIdx1 = { arrCol[colType], arrCol[colCode] };
                Index[] arrIndex = { new Index("i0", arrColIdx0, true, true), new Index("i1", arrColIdx1, false, false) };

                _layout = new TableLayout("user_data", arrCol, arrIndex);
            }
            return _layout;
        }

        // ---- Class UserData

        #region constructors

        public UserData([CanBeNull()]Database.Database database, [CanBeNull()]string tableOwner, [CanBeNull()]CoreTables coreTables)
            :
            base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        /// <summary>
        /// Copy constructor used by ConstructCopy; the base copies whatever state it holds, and
        /// _user and _types are not copied here.
        /// </summary>
        public UserData([NotNull()]UserData table)
            :
            base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new UserData(this);
        }

        #endregion

        // ---- Virtual Table member functions

        private string _user = null;
        /// <summary>
        /// The type filter for this table object; null means no type restriction. It is set through
        /// Type, Types or SetTypes.
        /// </summary>
        private UserDataType[] _types = null;

        /// <summary>
        /// Tells the base class which column carries the instance number used for instance
        /// filtering.
        /// </summary>
        public override int InstanceColumn { get { return colInstance; } }

        // ---- Table Filter

        #region Filter Conditions

        public UserDataType Type
        {
            // Reports a type only when exactly one is set; for example, Types = {A, B} makes Type
            // return Unknown, as does a null filter.
            get
            {
                return (_types == null || _types.Length != 1) ? UserDataType.Unknown : _types[0];
            }
            // Assigning Unknown clears the type filter instead of storing Unknown as a filter
            // value.
            set
            {
                _types = (value == UserDataType.Unknown) ? null : new UserDataType[1] { value };
            }
        }

        /// <summary>
        /// Do not set this array and then change it.  If you need change it, create a new array.
        /// </summary>
        public UserDataType[] Types
        {
            get
            {
                return _types;
            }
            set
            {
                _types = value;
            }
        }

        /// <summary>
        /// Sets the user restriction that GetFilterConditions adds; null removes it.
        /// </summary>
        public void SetUser(string user)
        {
            _user = user;
        }

        // IUserTable and ITypeTable (as 241's copy has them): the list form of SetUser, callers
        // pass one user or null for no user filter; the types set through SetTypes as strings.
        public void SetUsers(List<string> users)
        {
            // Only the first user is kept, so a list of {"A", "B"} filters to "A" alone, and a
            // null or empty list clears the filter.
            SetUser(users == null || users.Count == 0 ? null : users[0]);
        }

        /// <summary>
        /// Returns the single stored user wrapped in a list, or null when no user filter is set,
        /// mirroring SetUsers.
        /// </summary>
        public List<string> GetUsers()
        {
            return _user == null ? null : new List<string> { _user };
        }

        public bool FilterToUserDuringImport { get; set; }

        /// <summary>
        /// Converts the type filter to strings with the same EnumToString mapping that is used when
        /// rows are written.
        /// </summary>
        public List<string> GetTypes()
        {
            return IDbUtils.TypesToStrings(_types, UserDataTypes.EnumToString);
        }

        public bool FilterToTypeDuringImport { get; set; }

        /// <summary>
        /// Parses strings into the _types filter; the Unknown argument is handed to the helper
        /// together with the parser, and the boolean result comes from that helper.
        /// </summary>
        public bool SetTypes([CanBeNull()]IEnumerable<string> types)
        {
            return IDbUtils.StringsToTypes(types, UserDataTypes.StringToEnum, UserDataType.Unknown, out _types);
        }

        [NotNull()]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // Starts from the base conditions for this level, then adds this table's user and type
            // restrictions.
            WhereConditions conditions = base.GetFilterConditions(filterLevel);

            // ---- Add include all conditions

            if (FilterIncludesAll(filterLevel))
            {
                // The user restriction applies only at levels where FilterIncludesAll is true; the
                // type filter is handed to AddTypesToWhere, which receives the level as well.
                if (_user != null)
                    conditions.And(new WhereCondition(colUser, _user));
            }

            // ---- Add other conditions

            AddTypesToWhere(filterLevel, colType, _types, UserDataTypes.EnumToString, conditions);
            return conditions;
        }

        // ---- Selection Helper

        private WhereConditions GetWhereConditions(string user, List<UserDataType> types, string code)
        {
            // When the caller names types explicitly, the parameterless base filter is used
            // instead of the table's FilterLevel. The explicit type condition added below then
            // does the type restriction.
            WhereConditions conditions = (types != null) ? GetFilterConditions() : GetFilterConditions(FilterLevel);

            // The explicit user is ANDed onto the base conditions; a null user adds nothing, so
            // every user that the base filter admits can match.
            if (user != null)
                conditions.And(new WhereCondition(colUser, user));

            if (types != null)
            {
                // Unknown entries are skipped, so a list that holds only Unknown adds no type
                // condition at all. ChangeUserCode relies on this to match every type.
                List<string> typeAsString = new List<string>(types.Count);
                foreach (UserDataType type in types)
                {
                    if (type != UserDataType.Unknown)
                        typeAsString.Add(UserDataTypes.EnumToString(type));
                }

                // Several types become one InList condition; for example, {A, Unknown, B} becomes
                // type IN ("A", "B").
                if (typeAsString.Count > 0)
                    conditions.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.InList, typeAsString.ToArray()));
            }

            // A null code drops the code restriction, while "" matches only rows stored with an
            // empty code. The code-less overloads rely on this.
            if (code != null)
                conditions.And(new WhereCondition(colCode, code));

            return conditions;
        }

        private WhereConditions GetWhereConditionsMultiple(string user, UserDataType type, List<string> codes)
        {
            // Same choice of base filter as GetWhereConditions, keyed on whether a real type was
            // given rather than on whether a list is non-null.
            WhereConditions conditions = (type != UserDataType.Unknown) ? GetFilterConditions() : GetFilterConditions(FilterLevel);

            if (user != null)
                conditions.And(new WhereCondition(colUser, user));

            if (type != UserDataType.Unknown)
                conditions.And(new WhereCondition(colType, UserDataTypes.EnumToString(type)));

            // Null codes mean any code; an empty list still adds an InList condition with no
            // values.
            if (codes != null)
                conditions.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.InList, codes.ToArray()));

            return conditions;
        }

        #endregion

        // ---- Public methods

        #region Lock

        public bool Lock(string user, UserDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // The code-less overloads use "" as the code, so they all address the same row and
            // lock as the coded overloads called with code "".
            return Lock(user, type, "", lockType, owner, out lockedBy);
        }

        public bool IsLocked(string user, UserDataType type, LockTypeEnum minLockType)
        {
            return IsLocked(user, type, "", minLockType);
        }

        public bool Unlock(string user, UserDataType type)
        {
            return Unlock(user, type, "");
        }

        #endregion

        #region Register & UnregisterMakeDefault

        public bool Exists(string user, UserDataType type)
        {
            return Exists(user, type, "");
        }

        /// <summary>
        /// The description is read and discarded; only the blob is returned.
        /// </summary>
        public bool Get(string user, UserDataType type, out byte[] bytes)
        {
            string desc;
            return Get(user, type, "", out desc, out bytes);
        }

        public bool Get(string user, UserDataType type, out XactDoc doc)
        {
            string desc;
            return Get(user, type, "", out desc, out doc);
        }

        /// <summary>
        /// Stores the document with an empty code and an empty description.
        /// </summary>
        public bool Add(string user, UserDataType type, XactDoc doc)
        {
            return Add(user, type, "", "", doc);
        }

        public bool Update(string user, UserDataType type, XactDoc doc)
        {
            return Update(user, type, "", "", doc);
        }

        /// <summary>
        /// Pass exists as null to let the coded overload query the table first.
        /// </summary>
        public bool AddOrUpdate(bool? exists, string user, UserDataType type, XactDoc doc)
        {
            return AddOrUpdate(exists, user, type, "", "", doc);
        }

        public bool Delete(string user, UserDataType type)
        {
            return Delete(user, type, "");
        }

        #endregion

        #region variations with code

        // unique id for locking

        public static string ComposeUniqueID(string user, UserDataType type, string code)
        {
            // Builds the lock key. For example, user "ABC", a type and code "7" give "ABC|<type
            // string>|7", and a null user or code concatenates as an empty string.
            return user + "|" + UserDataTypes.EnumToString(type) + "|" + code;
        }

        // ---- Lock

        public bool Lock(string user, UserDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // All locks for this table are taken in the shared lock table under the "UD" category,
            // so the key only needs to be unique within that category.
            return CoreTables.Locks.Lock("UD", ComposeUniqueID(user, type, code), lockType, owner, out lockedBy);
        }

        public bool IsLocked(string user, UserDataType type, string code, LockTypeEnum minLockType)
        {
            return CoreTables.Locks.IsLocked("UD", ComposeUniqueID(user, type, code), minLockType);
        }

        public bool Unlock(string user, UserDataType type, string code)
        {
            return CoreTables.Locks.Unlock("UD", ComposeUniqueID(user, type, code));
        }

        // ---- Register

        public bool Exists(string user, UserDataType type, string code)
        {
            // A row exists when at least one row matches the user, type and code and passes the
            // table's base filter.
            return Count(GetWhereConditions(user, new List<UserDataType> { type },  code), colUser) > 0;
        }

        // ----

        public bool Get(string user, UserDataType type, string code, out string desc, out byte[] bytes)
        {
            // Only the description and data columns are fetched, which is all the two outputs
            // need.
            int[] retColumns = { colDesc, colData };
            DataRowCollection rows;
            // The query can fail, or it can succeed with no rows; both cases return false with
            // null outputs.
            if (GetDataRows(retColumns, GetWhereConditions(user, new List<UserDataType> { type }, code), null, out rows) && rows.Count > 0)
            {
                // If several rows match, for example when user is null and several users share the
                // type and code, the first row returned wins.
                DataRow row = rows[0];
                desc = GetColumnAsString(colDesc, row);
                bytes = GetColumnAsBlob(colData, row);
                return true;
            }

            desc = null;
            bytes = null;
            return false;
        }

        // ---- Get XactDoc

        public bool Get(string user, UserDataType type, string code, out string desc, out XactDoc doc)
        {
            byte[] bytesDoc;
            // A missing row gives a null doc and false; desc has already been set by the byte
            // overload.
            if (!Get(user, type, code, out desc, out bytesDoc))
            {
                doc = null;
                return false;
            }
            doc = new XactDoc();
            // The result comes from Load, so a row that exists but cannot be loaded still returns
            // a non-null, partly loaded doc with false.
            return doc.Load(bytesDoc, true);
        }

        // ---- GetMultiple

        public List<UserDataObject> GetMultiple(string user, UserDataType type, List<string> codes)
        {
            // The code column is fetched as well, because each result must say which requested
            // code it belongs to.
            int[] retColumns = { colDesc, colData, colCode };
            List<UserDataObject> result = new List<UserDataObject>();

            DataRowCollection rows;
            // A failed query and an empty result both return an empty list, never null.
            if (GetDataRows(retColumns, GetWhereConditionsMultiple(user, type, codes), null, out rows) && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    string desc = GetColumnAsString(colDesc, row);
                    XactDoc doc = new XactDoc();
                    bool docIsEmpty;
                    // Unlike Get, the blob is decompressed directly from the row. An empty blob
                    // turns into a null doc, and a failed decompression is reported through Result
                    // instead of dropping the row.
                    bool resultDoc = GetDecompressedDocFromRow(colData, row, doc, out docIsEmpty);
                    if (docIsEmpty)
                        doc = null;

                    UserDataObject obj = new UserDataObject
                    {
                        Code = GetColumnAsString(colCode, row),
                        Doc = SysConvert.ConvertDocToByteArray(doc),
                        Description = desc,
                        Result = resultDoc
                    };

                    // One object is added per matching row; codes with no row are absent from the
                    // list.
                    result.Add(obj);
                }
            }

            return result;
        }

        // ---- Add

        public bool Add(string user, UserDataType type, string code, string desc, byte[] bytes)
        {
            // Inserts a full key row; the instance comes from the table's current Instance, so the
            // row belongs to that instance. The bytes are stored as given.
            ColumnValue[] values =
            {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colUser, user),
                new ColumnValue(colType, UserDataTypes.EnumToString(type)),
                new ColumnValue(colCode, code),
                new ColumnValue(colDesc, desc),
                new ColumnValue(colData, bytes)
            };

            // Duplicate keys fall under the unique index i0, and the base Insert's result is
            // returned as is.
            return base.Insert(values);
        }

        public bool Add(string user, UserDataType type, string code, string desc, XactDoc doc)
        {
            byte[] bytes;
            // Compression failure stops the insert and returns false.
            if (!CompressDoc(doc, colData, out bytes))
                return false;

            return Add(user, type, code, desc, bytes);
        }

        // ---- Update

        public bool Update(string user, UserDataType type, string code, string desc, byte[] bytes)
        {
            // Only the description and data change; the key columns stay as they are.
            ColumnValue[] values =
            {
                new ColumnValue(colDesc, desc),
                new ColumnValue(colData, bytes)
            };

            // True when at least one row was updated. A null user or code widens the match, so
            // several rows can be rewritten.
            return Update(values, GetWhereConditions(user, new List<UserDataType> { type }, code)) > 0;
        }

        public bool Update(string user, UserDataType type, string code, string desc, XactDoc doc)
        {
            byte[] bytes;
            // Compression failure stops the update and returns false.
            if (!CompressDoc(doc, colData, out bytes))
                return false;

            return Update(user, type, code, desc, bytes);
        }

        // ---- Add or update

        public bool AddOrUpdate(bool? exists, string user, UserDataType type, string code, string desc, XactDoc doc)
        {
            // A caller that already knows whether the row exists can skip this query; a stale true
            // on a missing row makes Update match nothing and return false.
            if (!exists.HasValue)
                exists = Exists(user, type, code);

            if (!exists.Value)
                return Add(user, type, code, desc, doc);

            return Update(user, type, code, desc, doc);
        }

        // ---- Delete

        public bool Delete(string user, UserDataType type, string code)
        {
            // True when at least one row was deleted under the same matching rules as Get and
            // Update.
            return Delete(GetWhereConditions(user, new List<UserDataType> { type }, code)) > 0;
        }

        #endregion

        #region Selection

        /// <summary>
        /// Columns read for selection items; the blob is left out, so listings never load
        /// documents.
        /// </summary>
        [NotNull()]
        private static int[] GetItemColumns()
        {
            return new int[] { colInstance, colType, colUser, colCode, colDesc };
        }

        /// <summary>
        /// The type string is parsed back through StringToEnum, the reverse of the EnumToString
        /// used on write.
        /// </summary>
        private UserDataSelectionItem RowToItem(DataRow row)
        {
            UserDataSelectionItem item = new UserDataSelectionItem
            {
                Instance = GetColumnAsInteger(colInstance, row),
                Type = UserDataTypes.StringToEnum(GetColumnAsString(colType, row)),
                User = GetColumnAsString(colUser, row),
                Code = GetColumnAsString(colCode, row),
                Desc = GetColumnAsString(colDesc, row)
            };
            return item;
        }

        [CanBeNull()]
        public List<UserDataSelectionItem> GetSelectionItems([CanBeNull()]string user, List<UserDataType> type)
        {
            // Items are ordered by code.
            OrderBy[] orders = { new OrderBy(colCode, false) };

            DataRowCollection rows;
            // A null type list means no explicit type condition, so the table's FilterLevel and
            // its own _types filter decide. The result is null only when the query fails.
            if (!GetDataRows(GetItemColumns(), GetWhereConditions(user, type, null), orders, out rows))
                return null;

            List<UserDataSelectionItem> items = new List<UserDataSelectionItem>();
            foreach (DataRow row in rows)
                items.Add(RowToItem(row));

            return items;
        }

        /// <summary>
        /// Get all of the user data items for all users.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code">This is a wildcard</param>
        /// <returns></returns>
        [CanBeNull()]
        public List<UserDataSelectionItem> GetSelectionItemsAllInstances(UserDataType type, [CanBeNull()]string code)
        {
            // ---- Build conditions

            WhereConditions conditions = new WhereConditions();
            // The conditions start empty rather than from GetFilterConditions, so rows of every
            // instance and every user can be returned.
            if (type != UserDataType.Unknown)
                conditions.And(new WhereCondition(colType, UserDataTypes.EnumToString(type)));
            // The code is passed as a plain equality WhereCondition, the same form
            // GetWhereConditions uses for code.
            if (code != null)
                conditions.And(new WhereCondition(colCode, code));

            // ---- Execute query

            DataRowCollection rows;
            // Returns null on query failure and an empty list when nothing matches.
            if (!GetDataRows(GetItemColumns(), conditions, null, out rows))
                return null;

            // ---- Convert rows to result items

            List<UserDataSelectionItem> items = new List<UserDataSelectionItem>();
            foreach (DataRow row in rows)
                items.Add(RowToItem(row));

            return items;
        }

        #endregion

        #region ClearOldSessionData

        public void ClearOldSessionData()
        {
            // Builds fresh conditions, so the delete spans all instances and users and ignores the
            // table's filter.
            WhereConditions conditions = new WhereConditions();
            // Matches any type whose stored string begins with the WebUser enum member name, taken
            // from ToString and not from EnumToString.
            conditions.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(UserDataType.WebUser.ToString()) + "%"));
            // 60 is just something we felt would be more than enough time to use a number
            // typically, a user will update data within a few seconds
            // don't go below 1 second, is is too risky, we are using 60 for now
            conditions.And(new WhereCondition(colDesc, WhereCondition.CompareTypeEnum.LessThan,
                                              DateTime.Now.AddSeconds(-TIMEOUT_SECONDS).ToString("s")));
            // The description is compared as a string against a timestamp in the sortable "s"
            // format (yyyy-MM-ddTHH:mm:ss). Rows are removed only where the description holds a
            // timestamp in that same format and it is older than TIMEOUT_SECONDS; the result is
            // ignored.
            Delete(conditions);
        }

        #endregion
        
        #region Async Routines

        /// <summary>
        /// With no callback, this returns at once without touching the database; the other async
        /// methods run their query whether or not a callback is given.
        /// </summary>
        public void GetAsync(string user, UserDataType type, Action<bool, byte[]> onComplete)
        {
            if (onComplete == null)
                return;

            byte[] bytes;
            // Runs synchronously on the caller's thread, and the callback fires before this method
            // returns.
            bool result = Get(user, type, out bytes);

            onComplete(result, bytes);
        }

        public void GetAsync(string user, UserDataType type, string code, Action<UserDataObject> onComplete)
        {
            string desc;
            XactDoc doc;
            // The callback always receives an object, even when the read fails; Result carries the
            // outcome and the doc is converted back to bytes for transport.
            bool result = Get(user, type, code, out desc, out doc);
            if (onComplete != null)
            {
                UserDataObject obj = new UserDataObject
                {
                    Code = code,
                    Description = desc,
                    Doc = SysConvert.ConvertDocToByteArray(doc),
                    Result = result
                };
                onComplete(obj);
            }
        }

        public void GetMultipleAsync(string user, UserDataType type, List<string> codes, Action<List<UserDataObject>> onComplete)
        {
            // Callers receive an empty list, not null, when nothing matches or the query fails.
            List<UserDataObject> result = GetMultiple(user, type, codes);
            if (onComplete != null)
                onComplete(result);
        }

        public void AddOrUpdateAsync(bool? exists, string user, UserDataType type, string code, string desc, byte[] bytes, Action<bool> onComplete)
        {
            if (!exists.HasValue)
                exists = Exists(user, type, code);

            // The bytes are stored as given, without the compression that the XactDoc AddOrUpdate
            // path applies. If exists is null, it is resolved by an Exists query first.
            bool result = (exists.Value) ? Update(user, type, code, desc, bytes) : Add(user, type, code, desc, bytes);

            if (onComplete != null)
                onComplete(result);
        }

        public void AddOrUpdateAsync(bool? exists, string user, UserDataType type, byte[] bytes, Action<bool> onComplete)
        {
            // Uses an empty code and an empty description, matching the code-less synchronous
            // overloads.
            AddOrUpdateAsync(exists, user, type, "", "", bytes, onComplete);
        }

        public void ExistsAsync(string user, UserDataType type, string code, Action<bool> onComplete)
        {
            bool exists = Exists(user, type, code);
            if (onComplete != null)
                onComplete(exists);
        }

        /// <summary>
        /// The selection query runs only when a callback is supplied.
        /// </summary>
        public void GetSelectionItemsAsync(string user, List<UserDataType> types, Action<List<UserDataSelectionItem>> OnComplete)
        {
            if (OnComplete != null)
                OnComplete(GetSelectionItems(user, types));
        }

        public void LockAsync(string user, UserDataType type, string code, LockTypeEnum lockType, string owner, Action<bool, string[]> onLockComplete)
        {
            string[] lockedBy;
            bool ok = Lock(user, type, code, lockType, owner, out lockedBy);
            // The outcome and the lock holders reported by Lock are handed to the callback through
            // SysAction.RunAction.
            SysAction.RunAction(onLockComplete, ok, lockedBy);
        }

        public void UnlockAsync(string user, UserDataType type, string code, Action<bool> onUnlockComplete)
        {
            SysAction.RunAction(onUnlockComplete, Unlock(user, type, code));
        }

        public void DeleteAsync(string user, UserDataType type, string code, Action<bool> onDeleteComplete)
        {
            SysAction.RunAction(onDeleteComplete, Delete(user, type, code));
        }

        #endregion

        #region UpdateLayout

        /// <summary>
        /// Only layout version 20 with updateData set does any work; every other version returns
        /// true with a null reason.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;

            switch (layoutVersion)
            {
                case 20:
                    if (updateData)
                    {
                        // This changes the Column held by the static layout, so while the
                        // migration runs every UserData object sees the user column as Upper.
                        Column colUserLocal = _layout.Columns[colUser];
                        StringCaseEnum stringCaseSaved = colUserLocal.StringCase;
                        colUserLocal.SetStringCase(StringCaseEnum.Upper);
                        try
                        {
                            // A failed migration returns false with reason set; the finally block
                            // still restores the saved case.
                            if (!UserToUpper(out reason))
                                return false;
                        }
                        finally
                        {
                            colUserLocal.SetStringCase(stringCaseSaved);
                        }
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Upper-cases every stored user code that is not already upper case, updating one row at a
        /// time and collecting an error for each row that fails.
        /// </summary>
        private bool UserToUpper([CanBeNull()]out string reason)
        {
            ModifiedColumn mColUser = new ModifiedColumn(colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
            // Selects rows where user_code differs from UPPER(user_code), so rows already in upper
            // case are left alone.
            WhereConditions conditions = new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.NotEqual, mColUser));

            DataRowCollection rows;
            // Reads only the primary index columns, because they are all that is needed to address
            // each row exactly.
            if (!GetDataRows(_layout.PrimaryIndexColumns(), conditions, null, out rows) || rows == null)
            {
                // A failed query reports a single error covering all rows.
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
                return false;
            }

            List<string> errors = new List<string>();

            foreach (DataRow row in rows)
            {
                if (row == null)
                    continue;

                int instance = GetColumnAsInteger(colInstance, row);
                string user = GetColumnAsString(colUser, row);
                string type = GetColumnAsString(colType, row);
                string code = GetColumnAsString(colCode, row);

                // Matches the row by its full original key, including the old mixed-case user, so
                // each update should hit exactly one row.
                WhereConditions conditionsRow = new WhereConditions(new WhereCondition(colInstance, instance));
                conditionsRow.And(new WhereCondition(colUser, user));
                conditionsRow.And(new WhereCondition(colType, type));
                conditionsRow.And(new WhereCondition(colCode, code));

                // For example, user "bob" becomes "BOB"; the other key columns are not changed.
                ColumnValue[] columnValues = { new ColumnValue(colUser, user.ToUpper()) };

                // Any count other than one, including zero, is recorded as an error with the row's
                // instance|user|type|code key, and the loop goes on to the next row.
                if (Update(columnValues, conditionsRow) != 1)
                    errors.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), string.Format("{0}|{1}|{2}|{3}", instance, user, type, code)));
            }

            // All per-row errors are joined with newlines into reason, and the migration then
            // reports failure.
            if (errors.Count > 0)
            {
                reason = string.Join("\n", errors.ToArray());
                return false;
            }

            reason = null;
            return true;
        }

        #endregion

        #region Administration

        /// <summary>
        /// Due to the fact that user data records cannot be read without an authenticated user we need administration functions that can get data directly.
        /// </summary>
        public bool ChangeUserCode(string oldUserCode, string newUserCode)
        {
            ColumnValue[] values = { new ColumnValue(colUser, newUserCode) };
            // A type list holding only Unknown and a null code add no type or code condition, so
            // every row of oldUserCode that passes the parameterless base filter is renamed,
            // whatever its type.
            return Update(values, GetWhereConditions(oldUserCode, new List<UserDataType> {UserDataType.Unknown}, null)) >= 0;
        }

        #endregion
    }
}
