/*
 * Stores per-profile code lists, each row a code with an optional description grouped under a list
 * type, in the profile_lists table, and offers add, update, delete, lookup and selection queries
 * over them. Each instance holds a type filter in _types. The single-type methods read it through
 * Type after passing IsFilterSet, which needs the base profile filter and exactly one type.
 * Queries layer the base filter conditions, then a type condition, then an optional code
 * condition, and run through the base table's GetDataRows, Count, Insert, Update and Delete. Most
 * ...Async methods call their synchronous version and hand its result straight to the callback.
 */
namespace Core.Db.Tables 
{
    using Core.Interface.ITables;
    using Core.Db.Database;
    using Database = Core.Db.Database.Database;
    using Core.Interface.IDatabase;
    using Core.Sys;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;

    [Serializable]
    public class ProfileLists : ProfileTable, IProfileLists
    {
        #region Private variables

        /// <summary>
        /// Column positions in the layout's columns array. The Column objects in GetLayout must
        /// stay in this order, because indexCols and every WhereCondition and ColumnValue address
        /// columns by these numbers.
        /// </summary>
        const int colInstance = 0;
        const int colProfile = 1;
        const int colType = 2;
        const int colCode = 3;
        const int colDesc = 4;

        /// <summary>
        /// Maximum string lengths for the type, code and description columns, applied when the
        /// layout is built.
        /// </summary>
        internal const int dbLengthType = 16;
        internal const int dbLengthCode = 64;
        internal const int dbLengthDesc = 256;

        /// <summary>
        /// Null = all
        /// </summary>
        private ProfileListType[] _types = null;

        #endregion // Private variables

        #region Layout

        /// <summary>
        /// Codes that DeleteItem and DeleteItems refuse to remove. It is static, so all instances
        /// share it, and it is reset to null whenever any instance's type filter is set through
        /// Type or Types.
        /// </summary>
        static string[] _nonDeletable = null;

        /// <summary>
        /// Cached layout, built on the first GetLayout call and then shared by every instance.
        /// </summary>
        static TableLayout _layout = null;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            if(_layout == null)
            {
                Column[] columns = new Column[] {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Unknown),
                    new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Upper),
                    new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),
                    new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0)
                };

                // The unique index spans instance, profile, type and code. One code may therefore
                // appear once per type within a profile and instance, while the same code can
                // exist under different types.
                Column[] indexCols = new Column[] { columns[colInstance], columns[colProfile], columns[colType], columns[colCode] };

                Index[] indices = new Index[] 
                { 
                    new Index("i0", indexCols, true, true) // unique index
                };

                _layout = new TableLayout("profile_lists", columns, indices);
            }
            return _layout;
        }


        #endregion // Layout

        #region Constructors

        /// <summary>
        /// Builds the table on the shared layout. The type filter starts as null, so Type reads
        /// Unknown until it is set.
        /// </summary>
        public ProfileLists([CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        /// <summary>
        /// Copies the base state and clones the type array, so changing the elements of the copy's
        /// array leaves the peer's filter untouched.
        /// </summary>
        public ProfileLists([NotNull] ProfileLists peer)
            : base(peer)
        {
            if (peer._types != null)
            {
                _types = new ProfileListType[peer._types.Length];
                peer._types.CopyTo(_types, 0);
            }
        }

        #endregion // Constructors


        #region System.Object Methods

        [NotNull]
        public override ITable ConstructCopy()
        {
 	        return new ProfileLists(this);
        }

        [NotNull]
        public IProfileLists ConstructFilteredCopy(ProfileListType type)
        {
            // Sets Type on the copy only, so the original keeps its filter. Passing Unknown yields
            // a copy with no type filter.
            ProfileLists filteredLists = new ProfileLists(this) { Type = type };
            return filteredLists;
        }

        #endregion // System.Object Methods

        #region ProfileTable virtuals

        public override int InstanceColumn { get { return colInstance; } }

        public override int ProfileColumn { get { return colProfile; } }

        #endregion // ProfileTable virtuals

        #region Public

        #region Properties

        /// <summary>
        /// Reads as Unknown unless exactly one type is set: with Types {A, B} or null it returns
        /// Unknown. Setting Unknown clears the filter to null, and any other value replaces the
        /// filter with a one-element array.
        /// </summary>
        public ProfileListType Type
        {
            get
            {
                return (_types == null) || (_types.Length != 1)
                    ? ProfileListType.Unknown
                    : _types[0];
            }
            
            set
            {
                _types = (value == ProfileListType.Unknown)
                    ? null
                    : new ProfileListType[1] { value };
                InitNonDeletable();
            }
        }

        [CanBeNull]
        public ProfileListType[] Types
        {
            get
            {
                return _types;
            }
            
            set
            {
                // Assigns the caller's array itself, not a copy.
                _types = value;
                InitNonDeletable();
            }
        }

        /// <summary>
        /// Returns false when the base profile filter is not set. When that filter is set but Type
        /// is Unknown (no type or several types), it throws instead of returning false, so
        /// single-type callers must set Type first.
        /// </summary>
        bool IsFilterSet()
        {
            if(!base.IsFilterSet())
                return false;

            if(Type == ProfileListType.Unknown)
                throw new Exception("Should not call this until type has been set");

            return true;
        }

        public bool SetTypes([CanBeNull] IEnumerable<string> types)
        {
            // Converts type names through ProfileListTypes.StringToEnum and writes the result
            // straight into _types. Unlike the Types setter, it does not reset the non-deletable
            // list.
            return IDbUtils.StringsToTypes<ProfileListType>(types, ProfileListTypes.StringToEnum, ProfileListType.Unknown, out _types);
        }

        #endregion // Properties

        #region Database

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            WhereConditions where = base.GetFilterConditions(filterLevel);

            // Extends the base filter conditions with the current type filter at the requested
            // filter level.
            Table.AddTypesToWhere<ProfileListType>(filterLevel, colType, _types, ProfileListTypes.EnumToString, where);

            return where;
        }

        [NotNull]
        WhereConditions GetWhereConditions([CanBeNull] string profile, [CanBeNull] ProfileListType[] types, [CanBeNull] string code)
        {
            // Combines the base conditions for the given profile, a type condition for the given
            // array applied at FilterLevelEnum.All, and an equality on code when code is non-null.
            // A null code matches every code in the selected types.
            WhereConditions where = GetFilterConditions(profile);

            Table.AddTypesToWhere<ProfileListType>(FilterLevelEnum.All, colType, types, ProfileListTypes.EnumToString, where);

            if(code != null)
                where.And(new WhereCondition(colCode, code));

            return where;
        }

        [NotNull]
        WhereConditions GetWhereConditions([CanBeNull] string code)
        {
            // Uses this table's current profile and type filter.
            return GetWhereConditions(_profile, _types, code);
        }


        #endregion // Database

        #region Items

        static void InitNonDeletable()
        {
            _nonDeletable = null;
        }

        /// <summary>
        /// Compares by exact string equality. With no list set, every code is deletable.
        /// </summary>
        public bool IsNonDeletable([CanBeNull] string code)
        {
            // check nonDeletable list
            if (_nonDeletable != null)
            {
                foreach (string s in _nonDeletable)
                {
                    if (s == code)
                        return true;
                }
            }

            return false;
        }

        [CanBeNull]
        public string[] GetItems()
        {
            string[] items = null;

            // IsFilterSet can throw here. That exception is not caught because it comes before the
            // try, which only turns XDbException into null.
            if (!IsFilterSet())
                return items;

            int[] cols = { colCode };

            try
            {
                DataRowCollection rows;
                // Reads only the code column for the current profile and type. The result is null
                // when the filter is not set or the query failed, empty when no rows match, and
                // holds a null slot for any null row.
                if (GetDataRows(cols, GetWhereConditions((string)null), null, out rows))
                {
                    items = new string[rows.Count];
                    for (int row = 0; row < rows.Count; ++row)
                    {
                        DataRow r = rows[row];
                        if (r != null)
                            items[row] = GetColumnAsString(cols[0], r);
                    }
                }
                return items;
            }
            catch (XDbException)
            {
                return null;
            }
        }

        public bool ItemExists([CanBeNull] string code)
        {
            if (!IsFilterSet())
                return false;

            // Counts matching rows for the current profile and single type, so true means at least
            // one row has this code.
            return Count(GetWhereConditions(code), colCode) > 0;
        }

        /// <summary>
        /// Ignores the instance's type filter and checks the given type directly, on top of the
        /// base conditions at the current FilterLevel.
        /// </summary>
        public bool ItemExists(ProfileListType type, [CanBeNull] string code)
        {
            WhereConditions where = GetFilterConditions(FilterLevel);
            where.And(new WhereCondition(colType, ProfileListTypes.EnumToString(type)));
            where.And(new WhereCondition(colCode, code));

            return Count(where, colCode) > 0;
        }

        public bool AddItem([CanBeNull] string code)
        {
            // Adds the code with an empty description.
            return AddItem(code, "");
        }

        public bool AddItem([CanBeNull] string code, [CanBeNull] string desc)
        {
            if (!IsFilterSet())
                return false;

            // Inserts under this table's profile and its single Type.
            return AddItem(_profile, Type, code, desc);
        }

        public bool AddItem(string profile, ProfileListType type, string code, string desc)
        {
            // Fills all five columns, taking Instance from the base table. A row that repeats
            // instance, profile, type and code collides with the unique index i0.
            ColumnValue[] columnValues = new ColumnValue[] 
            {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colProfile, profile),
                new ColumnValue(colType, ProfileListTypes.EnumToString(type)),
                new ColumnValue(colCode, code),
                new ColumnValue(colDesc, desc)
            };

            return Insert(columnValues);
        }

        public bool UpdateItem([CanBeNull] string oldCode, [CanBeNull] string newCode, [CanBeNull] string newDesc)
        {
            if (!IsFilterSet())
                return false;

            ColumnValue[] columnValues = new ColumnValue[] 
            {
                new ColumnValue(colCode, newCode),
                new ColumnValue(colDesc, newDesc)
            };

            // Matches on the old code within the current profile and type. It succeeds only when
            // exactly one row changed, so zero matches or several count as failure.
            return Update(columnValues, GetWhereConditions(oldCode)) == 1;
        }

        /// <returns>null if item not exist</returns>
        [CanBeNull]
        public string GetDescription([CanBeNull] string profile, ProfileListType type, [CanBeNull] string code)
        {
            string desc = null;

            int[] cols = { colDesc };

            // Unknown means no type restriction, so the first matching row of any type supplies
            // the description.
            ProfileListType[] types = type == ProfileListType.Unknown ? null : new ProfileListType[] { type };

            DataRowCollection rows;
            if(GetDataRows(cols, GetWhereConditions(profile, types, code), null, out rows) && rows.Count > 0)
            {
                DataRow r = rows[0];
                if (r != null)
                    desc = GetColumnAsString(colDesc, r);
            }

            return desc;
        }

        [CanBeNull]
        public string GetDescription([CanBeNull] string code)
        {
            if (!IsFilterSet())
                return null;

            // Looks up the code within the current profile and single type.
            return GetDescription(_profile, Type, code);
        }

        public bool DeleteItem([CanBeNull] string code)
        {
            if (!IsFilterSet())
                return false;

            // Non-deletable codes are refused before any query runs.
            if (IsNonDeletable(code))
                return false;

            return DeleteItem(_profile, Type, code);
        }

        public bool DeleteItem(string profile, ProfileListType type, string code)
        {
            // Returns true whenever the delete count is not negative, so deleting a code that is
            // absent still reports success.
            return Delete(GetWhereConditions(profile, new ProfileListType[] { type }, code)) >= 0;
        }

        /// <returns>false if db error or nondeletable</returns>
        public bool DeleteItems([NotNull] string[] codes)
        {
            if (!IsFilterSet())
                return false;

            // check for nondeletable
            List<string> delCodes = new List<string>();

            foreach (string item in codes)
            {
                // Any non-deletable code aborts the whole call before anything is deleted.
                if (IsNonDeletable(item))
                    return false;

                delCodes.Add(item);
            }

            // An empty array succeeds without running a query.
            if (delCodes.Count == 0)
                return true;

            // build delete query
            WhereConditions where = GetWhereConditions((string)null);

            where.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.InList, delCodes.ToArray()));

            // Success needs one deleted row per listed code. For codes {"A","A"} the IN list
            // removes one row, 1 differs from 2, and the result is false; it is also false when
            // any code is absent.
            return Delete(where) == delCodes.Count;
        }

        public override bool CopyProfile(int fromInstance, int toInstance, [CanBeNull] string fromProfile, [CanBeNull] string toProfile)
        {
            WhereConditions where = null;

            // When the target profile equals this literal, a NotEqual condition on the type column
            // excludes COLOR rows from the copy. For any other target, where stays null.
            if (toProfile == "2T")
            {
                // cannot copy colors to this profile
                where = new WhereConditions(
                    new WhereCondition(colType, WhereCondition.CompareTypeEnum.NotEqual, ProfileListTypes.EnumToString(ProfileListType.COLOR)));
            }

            // cols holds the target instance and profile and vals the source ones. Both go to
            // CopyFromSelf together with the optional type condition, and any non-negative result
            // counts as success.
            ColumnValue[] cols = new ColumnValue[] 
            {
                new ColumnValue(InstanceColumn, toInstance),
                new ColumnValue(ProfileColumn, toProfile),
            };

            ColumnValue[] vals = new ColumnValue[] 
            {
                new ColumnValue(InstanceColumn, fromInstance),
                new ColumnValue(ProfileColumn, fromProfile),
            };

            return CopyFromSelf(cols, vals, where) >= 0;
        }

        #endregion // Items

        #region Selection Items

        [NotNull]
        ProfileListsSelectionItem RowToItem([NotNull] DataRow row)
        {
            // Maps a row's code and description columns into a selection item.
            return new ProfileListsSelectionItem()
            {
                Code = GetColumnAsString(colCode, row),
                Desc = GetColumnAsString(colDesc, row),
            };
        }

        [CanBeNull]
        public List<ProfileListsSelectionItem> GetSelectionItems(ProfileListType type)
        {
            // Uses the current profile and keeps duplicate rows.
            return GetSelectionItems(_profile, type, false);
        }

        [CanBeNull]
        public List<ProfileListsSelectionItem> GetSelectionItems([CanBeNull] string profile, ProfileListType type, bool distinct)
        {
            int[] cols = { colCode, colDesc };

            // A specific type overrides the instance's filter. Unknown falls back to _types, which
            // may hold several types or be null.
            WhereConditions where = (type != ProfileListType.Unknown)
                ? GetWhereConditions(profile, new ProfileListType[] { type }, (string)null)
                : GetWhereConditions(profile, _types, (string)null);

            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colCode, false) };

            DataRowCollection rows;
            
            // With distinct set, repeated code and description pairs are collapsed by
            // GetDataRowsDistinct. Rows are ordered by code either way, and a failed query returns
            // null, not an empty list.
            bool ok = distinct 
                ? GetDataRowsDistinct(cols, where, orderBy, out rows)
                : GetDataRows(cols, where, orderBy, out rows);

            if (!ok)
                return null;


            List<ProfileListsSelectionItem> items = new List<ProfileListsSelectionItem>();
            foreach (DataRow r in rows)
            {
                if (r != null)
                    items.Add(RowToItem(r));
            }

            return items;
        }

        public void GetSelectionItemsAsync([CanBeNull] string profile, ProfileListType type, bool distinct, [NotNull] System.Action<IEnumerable<ProfileListsSelectionItem>> OnComplete)
        {
            // Runs synchronously and invokes the callback before returning.
            OnComplete(GetSelectionItems(profile, type, distinct));
        }

        public void GetSelectionItemsAsync(ProfileListType type, [NotNull] System.Action<IEnumerable<ProfileListsSelectionItem>> OnComplete)
        {
            OnComplete(GetSelectionItems(type));
        }

        /// <summary>
        /// Typically for color and quantity types
        /// </summary>
        public void GetDistinctSelectionItemsAsync(ProfileListType type, System.Action<IEnumerable<ProfileListsSelectionItem>> OnComplete)
        {
            // Uses the Profile property and requests distinct rows.
            GetSelectionItemsAsync(Profile, type, true, OnComplete);
        }

        #endregion // Selection Items

        #region Async

        public void ItemExistsAsync([CanBeNull] string code, ProfileListType type, [NotNull] System.Action<bool> OnComplete)
        {
            // Argument order differs: code comes first here, while ItemExists takes type first.
            OnComplete(ItemExists(type, code));
        }

        public void AddItemAsync([CanBeNull] string code, [CanBeNull] string desc, ProfileListType profileType, [NotNull] System.Action<bool> OnComplete)
        {
            // Delegates to AddItem(code, desc), which uses the instance's current profile and
            // Type.
            OnComplete(AddItem(code, desc));
        }

        public void UpdateItemAsync([CanBeNull] string oldCode, [CanBeNull] string newCode, [CanBeNull] string newDesc, ProfileListType profileType, [NotNull] System.Action<bool> OnComplete)
        {
            OnComplete(UpdateItem(oldCode, newCode, newDesc));
        }

        public void DeleteItemsAsync([NotNull] IEnumerable<string> codes, [NotNull] System.Action<IEnumerable<string>, bool> onComplete)
        {
            ObservableCollection<string> deleted = new ObservableCollection<string>();
            bool ok = false;

            // Each code goes through DeleteItem, so the current single Type applies and
            // non-deletable codes are skipped. ok becomes true once any delete reports success,
            // and the callback receives the codes that did.
            foreach (string code in codes)
            {
                if (DeleteItem(code))
                {
                    ok = true;
                    deleted.Add(code);
                }
            }

            SysAction.RunAction<IEnumerable<string>, bool>(onComplete, deleted, ok);
        }

        public void DeleteItemsIfExistAsync([NotNull] ObservableCollection<string> codes, ProfileListType type, [NotNull] System.Action<ObservableCollection<string>, bool> OnComplete)
        {
            ObservableCollection<string> notDeleted = new ObservableCollection<string>();
            bool ok = false;
            // Setting Type replaces the instance's filter for later calls and resets the
            // non-deletable list. Codes that do not exist are collected and passed back, existing
            // ones are deleted, and ok turns true after any successful delete.
            Type = type;

            foreach (string code in codes)
            {
                if (ItemExists(code))
                {
                    if (DeleteItem(code))
                        ok = true;
                }
                else
                    notDeleted.Add(code);
            }

            OnComplete(notDeleted, ok);
        }

        public void GetItemsAsync(ProfileListType type, [NotNull] System.Action<ObservableCollection<string>> OnComplete)
        {
            string[] items = null;
            // Sets Type, then reads codes as GetItems does but without the IsFilterSet check. The
            // callback gets null on a failed query or XDbException, otherwise a collection with
            // null for any null row.
            Type = type;

            int[] cols = { colCode };

            try
            {
                DataRowCollection rows;
                if (GetDataRows(cols, GetWhereConditions((string)null), null, out rows))
                {
                    items = new string[rows.Count];
                    for (int row = 0; row < rows.Count; ++row)
                    {
                        DataRow r = rows[row];
                        items[row] = r != null ? GetColumnAsString(cols[0], r) : null;
                    }
                }

                OnComplete(items != null ? new ObservableCollection<string>(items) : null);
            }
            catch (XDbException)
            {
                OnComplete(null);
            }
        }

        public void GetDescriptionAsync([CanBeNull] string profile, ProfileListType type, [CanBeNull] string code, [NotNull] System.Action<string> onComplete)
        {
            onComplete(GetDescription(profile, type, code));
        }

        public void GetDescriptionAsync([CanBeNull] string code, [NotNull] System.Action<string> onComplete)
        {
            // Uses the current profile and type. The callback gets null when the filter is not set
            // or the code is absent.
            onComplete(GetDescription(code));
        }

        #endregion // Async

        #endregion // Public
    }
}
