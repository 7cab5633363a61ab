/*
 * Stores per-user records in the user_data table, each made of a user code, a type, a code, an
 * optional description and a document blob. Rows are keyed by instance, xid, user, type and code.
 * A static layout is built once, and overridden hooks map rows to key, selection-item and data
 * objects through chained column-index lists. Filters turn into WHERE conditions in
 * GetWhereConditions. Convenience methods key rows by the current Instance with xid 0 and go
 * through typed CRUD wrappers around generic base methods, and add, update and delete notify
 * optional extension hooks. UpdateLayout runs version-numbered migration steps, among them
 * upper-casing user codes and moving UserOptions rows onto xids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;
using Core.Data.Res;

namespace Core.Db.Tables
{
    /// <summary>
    /// The column-number properties below must match the positions in the cols array built by
    /// GetLayout: instance 0, user_code 1, type 2, code 3, description 4, data 5, last_updated 6,
    /// xid 7.
    /// </summary>
    [Serializable]
    public class UserData : CoreInstanceXidUserTable, IUserData
    {
        // Data, off Instance or Xid

        public override Int32 InstanceColumn { get { return 0; } }
        /// <summary>
        /// Xid sits at position 7, after last_updated, which is why this is 7 and not 1.
        /// UpdateLayout version 55 adds exactly this column through AddNewColumns.
        /// </summary>
        public override Int32 XidColumn      { get { return 7; } }
        /// <summary>
        /// True means a row carries either an instance or an xid. GetWhereConditions relies on this
        /// to drop the user condition when filtering by a nonzero xid.
        /// </summary>
        public override Boolean XidXorInstance { get { return true; } }

        public override Int32 UserColumn { get { return 1; } }

        public Int32 TypeColumn { get { return 2; } }

        /// <summary>
        /// Shared by every UserData instance. UpdateLayout version 20 temporarily edits a column of
        /// this shared layout, so that edit is visible to all instances while it lasts.
        /// </summary>
        private static TableLayout _layout;
        [NotNull]
        public static TableLayout GetLayout()
        {
            // The layout is built on first call only, and later calls return the cached object.
            if (_layout == null)
            {
                // Array order defines the column numbers used throughout the class, for example
                // ColumnValue(5, …) for the data blob and WhereCondition(7, …) for xid. Inserting
                // or reordering entries shifts every hard-coded index.
                Column[] cols =
                {
                    new Column("instance",    Column.DataTypeEnum.Int32,  false, 0,                0, false, true, null,       "", false, false, false, StringCaseEnum.Either, false, false),
                    new Column("user_code",   Column.DataTypeEnum.String, false, 256,              0, false, true, null, StringCaseEnum.IgnoreCase, false),
                    new Column("type",        Column.DataTypeEnum.String, false, 32,               0, false, true, null, StringCaseEnum.ForceUpper, true),
                    new Column("code",        Column.DataTypeEnum.String, false, 64,               0, false, true, null,       "", false, false, false, StringCaseEnum.Either, false, false),
                    new Column("description", Column.DataTypeEnum.String, true,  256,              0, false, true, null,       "", false, false, false, StringCaseEnum.Either, false, false),
                    Column.XactDocColumn      ("data",                    true,  32768),
                    Column.LastUpdatedColumn  ("last_updated"),
                    new Column("xid",      Column.DataTypeEnum.Int64,  false, 0,               0, false, true, "0", "", false, false, false, StringCaseEnum.Either, false, false),
                };

                // Index i0 lists instance, xid, user, type, code in the same order GetKeyColumns
                // returns, and UpdateLayout version 55 recreates index 0 after adding xid.
                Column[] i0 = { cols[0]/*instance*/, cols[7]/*xid*/, cols[1]/*user*/, cols[2]/*type*/, cols[3]/*code*/ };
                // Secondary index over type and code alone, without the per-user columns.
                Column[] i1 = { cols[2]/*type*/, cols[3]/*code*/ };
                Index[] indices =
                {
                      new Index("i0", i0, true,  true)
                    , new Index("i1", i1, false, false)
                };
                _layout = new TableLayout("user_data", cols, indices);
            }
            return _layout;
        }

        /// <summary>
        /// GetLayout runs before the base constructor, so the static layout exists before any base
        /// logic sees it.
        /// </summary>
        public UserData([CanBeNull] Database.Database database, [CanBeNull] String tableOwner, [CanBeNull] CoreTables coreTables)
            : base                                        (GetLayout(), database, tableOwner, coreTables)
        {
            SetExtensions();
        }

        /// <summary>
        /// The copy constructor also calls SetExtensions, so a copy obtains extensions from the
        /// factory rather than taking them from the source table.
        /// </summary>
        public UserData([NotNull] UserData table)
            : base(table)
        {
            SetExtensions();
        }

        public override ITable ConstructCopy()
        {
            return new UserData(this);
        }

        /// <summary>
        /// Factory used by SetExtensions, and the only source of Extensions. While it yields
        /// nothing, every extension hook call below is skipped.
        /// </summary>
        private static Func<IUserDataExtensions> _createUserDataExtensions;
        public static Func<IUserDataExtensions> CreateUserDataExtensions { get { return _createUserDataExtensions; } }
        public IUserDataExtensions Extensions { get; private set; }

        /// <summary>
        /// Type restriction set through SetTypes, read back by GetTypes, and applied in
        /// GetFilterConditions through AddTypesToWhere.
        /// </summary>
        private UserDataType[] _types;
        public Boolean SetTypes([CanBeNull] IEnumerable<String> types)
        {
            return IDbUtils.StringsToTypes(types, UserDataTypes.StringToEnum, UserDataType.Element, ref _types);
        }

        public List<String> GetTypes()
        {
            return IDbUtils.TypesToStrings(_types, UserDataTypes.EnumToString);
        }

        public Boolean FilterToTypeDuringImport { get; set; }

        /// <summary>
        /// Returns true only when this override added its own xid = 0 condition. When the base
        /// already filtered by xid it returns false and adds nothing.
        /// </summary>
        protected override Boolean AddXidToWhere(FilterLevelEnum filterLevel, [NotNull] WhereConditions where)
        {
            Boolean filtered = base.AddXidToWhere(filterLevel, where);
            // With no base xid filter, rows are limited to xid 0, the value every convenience
            // method below writes.
            if (!filtered)
            {
                where.And(new WhereCondition(XidColumn, 0));
                return true;
            }
            return false;
        }

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            WhereConditions result = base.GetFilterConditions(filterLevel);
            // Appends the SetTypes restriction on the type column to the base instance/xid/user
            // conditions.
            AddTypesToWhere(filterLevel, TypeColumn, _types, UserDataTypes.EnumToString, result);
            return result;
        }


        public Boolean Exists([NotNull] String user, UserDataType type, [CanBeNull] String code)
        {
            // Filter on the current Instance with a zero xid. Count with atMost 1 lets the count
            // stop after the first match, since only "more than zero" matters.
            UserDataFilter filter = new UserDataFilter(Instance, 0, false, user, type, code);
            return Count(filter, 1) > 0;
        }
        public Boolean Get([NotNull] String user, UserDataType type, [NotNull] String code, out String desc, out Byte[] bytes)
        {
            desc  = null;
            bytes = null;

            // Builds the full five-part key with xid 0, matching the column order of
            // GetKeyColumns.
            UserDataKey key = new UserDataKey(Instance, 0, user, type, code);
            if (!Get(key, out UserDataData data)) return false;

            desc  = data.Desc;
            bytes = data.DocBytes;
            return true;
        }
        /// <summary>
        /// Returns false with doc null when no row exists. Otherwise the result is whatever
        /// XactDoc.Load reports for the stored bytes, so a row whose blob does not load also yields
        /// false.
        /// </summary>
        public Boolean Get([NotNull] String user, UserDataType type, [NotNull] String code, out String desc, out XactDoc doc)
        {
            if (!Get(user, type, code, out desc, out Byte[] bytes))
            {
                doc = null;
                return false;
            }

            doc = new XactDoc();
            return doc.Load(bytes, true);
        }

        public Boolean Add([NotNull] String user, UserDataType type, [NotNull] String code, [NotNull] String desc, [NotNull] Byte[] bytes)
        {
            UserDataKey  key  = new UserDataKey (Instance, 0, user, type, code);
            // The description travels inside a selection item, and the blob is attached to form
            // the full data object that GetColumnValues writes.
            UserDataData data = new UserDataData(new UserData2SelectionItem(key, desc), bytes);
            return Add(data);
        }
        public Boolean Add([NotNull] String user, UserDataType type, [NotNull] String code, [NotNull] String desc, [NotNull] XactDoc doc)
        {
            // When compression fails nothing is written and false is returned.
            if (!CompressDoc(doc, 5, out Byte[] bytes)) return false;
            return Add(user, type, code, desc, bytes);
        }

        public Boolean Update([NotNull] String user, UserDataType type, [NotNull] String code, [NotNull] String desc, [NotNull] Byte[] bytes)
        {
            UserDataKey  key  = new UserDataKey (Instance, 0, user, type, code);
            UserDataData data = new UserDataData(new UserData2SelectionItem(key, desc), bytes);
            // The key built here both locates the existing row and carries the same values written
            // into it.
            return Update(key, data);
        }
        public Boolean Update([NotNull] String user, UserDataType type, [NotNull] String code, [NotNull] String desc, [NotNull] XactDoc doc)
        {
            if (!CompressDoc(doc, 5, out Byte[] bytes)) return false;
            return Update(user, type, code, desc, bytes);
        }

        /// <summary>
        /// Passing a known exists value saves one Count query; null makes the method check with
        /// Exists first, then call Add or Update.
        /// </summary>
        public Boolean AddOrUpdate(Boolean? exists, [NotNull] String user, UserDataType type, [NotNull] String code, [NotNull] String desc, [NotNull] XactDoc doc)
        {
            if (exists == null) exists = Exists(user, type, code);
            if (!exists.Value) return Add(   user, type, code, desc, doc);
            else               return Update(user, type, code, desc, doc);
        }

        public Boolean Delete([NotNull] String user, UserDataType type, [NotNull] String code)
        {
            UserDataFilter filter = new UserDataFilter(Instance, 0, false, user, type, code);
            return Delete(filter);
        }

        /// <summary>
        /// Failures do not stop the loop: every user is tried and the method returns true only if
        /// each delete succeeded. An empty list returns true.
        /// </summary>
        public Boolean Delete([NotNull] List<String> users, UserDataType type, [NotNull] String code)
        {
            Int32 errors = 0;
            foreach (String user in users)
                if (!Delete(user, type, code)) errors++;

            return errors == 0;
        }


        //
        // CoreTable
        //

        public override Boolean UpdateLayout(Int32 layoutVersion, Boolean updateLayout, List<String> descriptionsOnly, out String reason)
        {
            reason = null;

            // Each case is one migration step for a layout version. Versions without a case change
            // nothing and return true. When descriptionsOnly is non-null, a step only appends text
            // describing itself and touches no data or schema.
            switch (layoutVersion)
            {
                // Runs in the pass with updateLayout false, as a data change rather than a schema
                // change.
                case 20:
                    if (!updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(RS.FORCE_USER_CODE_UPPER("USER_DATA"));        // This IS a Data (Opaque) DML inside of DDL to do this
                        }
                        else
                        {
                            //Change to ForceUppercase to force full table scan on GetCountAndMax
                            Column col        = _layout.Columns[1];
                            StringCaseEnum sc = col.StringCase;
                            // Forced to upper case only for the duration of UserToUpper; see the
                            // existing comment above for why.
                            col.SetStringCase(StringCaseEnum.ForceUpper);
                            try
                            {
                                if (!UserToUpper(out reason)) return false;
                            }
                            finally
                            {
                                // Restored in finally, so the shared layout gets its original case
                                // back even when UserToUpper fails and the method returns early.
                                col.SetStringCase(sc);
                            }
                        }
                    }
                    break;

                // Schema pass: marks column 2 (type) as not null.
                case 40:
                    if (updateLayout)
                    {
                        Int32[] notNulls = { 2/*type*/ };
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(FixNotNullDescription(notNulls));
                        }
                        else
                        {
                            if (!FixNotNull(notNulls, out reason)) return false;
                        }
                    }
                    break;

                // Schema pass, in this order: add the xid column first, because index 0 includes
                // xid and cannot be rebuilt before the column exists; then recreate index 0 and
                // the audit trigger.
                case 55:			// Add Xid || Xid_Existed
                    if (updateLayout)
                    {
                        Int32[] newColumns = { 7/*xid*/ };
                        Int32[] uniqueIndices = { 0 };
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(AddNewColumnsDescription(newColumns));
                            descriptionsOnly.Add(CreateIndexesDescription(uniqueIndices, true));
                            descriptionsOnly.Add(CoreTables.CreateAuditTriggerDescription(this));
                        }
                        else
                        {
                            if (!AddNewColumns  (newColumns,    out reason)) return false;
                            if (!CreateIndexes  (uniqueIndices, true, ref reason)) return false;
                            if (!CoreTables.CreateAuditTrigger(this, null, null, out reason)) return false;
                        }
                    }
                    break;

                // Data pass that runs MoveUserOptionsToXid.
                case 59:          // UserOptions have Instance moved to Xid
                    if (!updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(RS.MOVE_USER_OPTIONS_FROM_INSTANCE_USER_CODE_TO_XID("USER_DATA"));
                        }
                        else
                        {
                            if (!MoveUserOptionsToXid(out reason)) return false;
                        }
                    }
                    break;

            }
            return true;
        }

        /// <summary>
        /// Upper-cases the stored user code of every row whose user_code differs from
        /// UPPER(user_code).
        /// </summary>
        private Boolean UserToUpper([CanBeNull] out String reason)
        {
            ModifiedColumn usermc = new ModifiedColumn(1, ModifiedColumn.ModifyFunctionEnum.Upper);
            // Compares column 1 with the Upper-modified column 1, so a row with user "abc" matches
            // and a row with user "ABC" does not.
            WhereConditions usercond = new WhereConditions(new WhereCondition(1, WhereCondition.CompareTypeEnum.NotEqual, usermc));
            // A failed query or a null row collection stops the step before any row is touched.
            if (!GetDataRows(_layout.PrimaryIndexColumns(), usercond, null, out DataRowCollection rows) || rows == null)
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Plural), "<all>");
                return false;
            }

            // Errors are collected per row instead of aborting, so one bad row does not block the
            // rest.
            List<String> errorDescs = new List<String>();
            foreach (DataRow row in rows)
            {
                if (row == null) continue;

                Int32 instance    = GetColumnAsInteger(0, row);
                String user       = GetColumnAsString (1, row);
                String type       = GetColumnAsString (2, row);
                String code       = GetColumnAsString (3, row);

                // description key
                WhereConditions     @where = new WhereConditions(new   WhereCondition(0, instance));
                // The row is located by its old instance, user, type and code. Xid is not part of
                // this condition.
                @where.And(new WhereCondition(1, user));
                @where.And(new WhereCondition(2, type));
                @where.And(new WhereCondition(3, code));

                ColumnValue[] values = { new ColumnValue(1, user.ToUpper()) };
                // Anything other than exactly one updated row is recorded with an
                // instance|user|type|code label. For example, instance 2, user "abc", type T, code
                // C gives "2|abc|T|C".
                if (Update(values, @where, true) != 1) errorDescs.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Plural), $"{instance}|{user}|{type}|{code}"));
            }

            if (errorDescs.Count != 0)
            {
                // All per-row errors reach the caller in reason as one newline-separated string.
                reason = String.Join("\n", errorDescs.ToArray());
                return false;
            }

            reason = null;
            return true;
        }

        // Development of GlobalUserOptions (Xid) obsoletes AppBase DB

        private Boolean MoveUserOptionsToXid([CanBeNull] out String reason)
        {
            // Selects rows not yet in the migrated form (instance 0, empty user, nonzero xid): xid
            // still 0, or a user code still present.
            WhereConditions instance0 = new WhereConditions(new WhereCondition(7      , 0));
            instance0.Or(   new WhereCondition(1, WhereCondition.CompareTypeEnum.NotEqual, String.Empty));

            // Only the UserOptions type is migrated, and the condition is (xid = 0 OR user <> '').
            WhereConditions     optionsWhere = new WhereConditions(new WhereCondition(2, UserDataType.UserOptions));
            optionsWhere.And(instance0);

            if (!GetDataRows(_layout.PrimaryIndexColumns(), optionsWhere, null, out DataRowCollection rows) || rows == null)
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Plural), "<all>");
                return false;
            }

            // The user table resolves an instance and user code pair to an xid for rows that lack
            // one.
            User user = CoreTables.User as User;
            List<String> errorDescs = new List<String>();
            foreach (DataRow row in rows)
            {
                if (row == null) continue;

                Int32 instance    = GetColumnAsInteger(0, row);
                String user0      = GetColumnAsString (1, row);
                String type       = GetColumnAsString (2, row);
                String code       = GetColumnAsString (3, row);
                Int64 xid         = GetColumnAsLong   (7, row);

                // description key
                WhereConditions     @where = new WhereConditions(new   WhereCondition(0, instance));
                @where.And(new WhereCondition(1, user0));
                @where.And(new WhereCondition(2, type));
                @where.And(new WhereCondition(3, code));
                // Unlike UserToUpper, the row condition includes xid, so exactly the fetched row
                // is addressed.
                @where.And(new WhereCondition(7, xid ));

                // A row that already has an xid keeps it, and a failed lookup counts as no xid.
                Int64 newXid = xid;
                if (newXid == 0)
                {
                    if (!user.LookupXid(instance, user0, out newXid))
                        newXid = 0;
                }

                // A zero xid means the row cannot be moved, so it is deleted.
                if (newXid == 0)
                {
                    // Instance 0 and No Xid can happen for Development of GlobalUserOptions
                    if (Delete(@where) >= 0) continue;
                }
                else
                {
                    // Moved form: instance 0, empty user code, and the xid. For example, instance
                    // 3, user "ABC", xid 0, with a lookup returning 42, becomes instance 0, user
                    // "", xid 42.
                    ColumnValue[] values = { new ColumnValue(0, 0), new ColumnValue(1, String.Empty), new ColumnValue(7, newXid) };
                    Int32 updated = Update(values, @where, true);
                    // If the update does not touch exactly one row, the old instance-keyed row is
                    // removed, so it does not stay behind beside the migrated form.
                    if (updated != 1)
                        Delete(@where);     // we can loose a pref that already exists: this is same as USER_DATA DELETE
                }
            }

            if (errorDescs.Count != 0)
            {
                reason = String.Join("\n", errorDescs.ToArray());
                return false;
            }

            reason = null;
            return true;
        }

        //
        // InstanceXidUserTable
        //

        private void SetExtensions()
        {
            // Runs the static factory through SysFunc.RunFunc with null as the fallback, so
            // Extensions may stay null, and the Post* hooks null-check it.
            Extensions = SysFunc.RunFunc(CreateUserDataExtensions, null);
        }

        protected override WhereConditions GetWhereConditions(ITableFilter filter)
        {
            // Any other filter type yields null instead of conditions.
            if (!(filter is UserDataFilter f)) return null;

            WhereConditions where = new WhereConditions();

            // No user condition is added when the filter has no user code, or when filtering
            // strictly by a nonzero xid on this xid-or-instance table.
            WhereCondition userCond = f.UserCode == null || (!f.InstanceOrXid && XidXorInstance && f.Xid != 0) ? null : new WhereCondition(1, f.UserCode);
            // Builds the instance and xid conditions and attaches the user condition chosen above,
            // which may be null.
            AddInstanceAndXidToWhere(f.Instance, f.Xid, f.InstanceOrXid, where, userCond);

            // A null code list maps to -1 so the switch can tell "no code filter" apart from
            // "empty list".
            switch (f.Codes?.Count ?? -1)
            {
                // Column 3 compared to itself with NotEqual is a condition no row meets, so an
                // empty code list matches nothing rather than everything.
                case  0:
                {
                    where.And(new WhereCondition(3, WhereCondition.CompareTypeEnum.NotEqual, new ModifiedColumn(3))); // 0
                    break;
                }

                case -1:
                    break;

                // A single code uses plain equality instead of an IN list.
                case  1:
                {
                    where.And(new WhereCondition(3, f.Codes[0]));                                                   // Most common usage
                    break;
                }

                default:
                {
                    where.And(new WhereCondition(3, WhereCondition.CompareTypeEnum.InT, f.Codes));                  // 2-n
                    break;
                }
            }

            // Types from the filter are applied at FilterLevelEnum.All, on top of any types set
            // through SetTypes.
            if (f.Types != null)
            {
                AddTypesToWhere(FilterLevelEnum.All, TypeColumn, f.Types.ToArray(), UserDataTypes.EnumToString, where);
            }

            return where;
        }

        protected override ITableKey NewKey()
        {
            return new UserDataKey();
        }

        protected override ITableSelectionItem NewSelectionItem()
        {
            return new UserData2SelectionItem();
        }

        protected override ITableData NewData()
        {
            return new UserDataData();
        }

        protected override Int32[] GetKeyColumns()
        {
            // Same order as index i0 (instance, xid, user, type, code), and it is the base of the
            // selection-item and data column lists.
            return new Int32[]
                   {
                       0,7,
                       UserColumn
                      ,TypeColumn
                      ,3 // CodeColumn
                   };
        }

        protected override Int32[] GetSelectionItemColumns()
        {
            // Key columns plus description (4), giving the columns a selection item is filled
            // from.
            List<Int32> result = new List<Int32>(GetKeyColumns()) { 4/*DescColumn*/ };
            return result.ToArray();
        }

        protected override Int32[] GetDataColumns()
        {
            // Selection columns plus the data blob (5). last_updated (6) is in none of these
            // lists, so it is never read or written here.
            List<Int32> result = new List<Int32>(GetSelectionItemColumns()) { 5/*DocColumn*/ };
            return result.ToArray();
        }

        /// <summary>
        /// The type is stored as text and converted back to UserDataType with StringToEnum,
        /// mirroring EnumToString in GetColumnValues.
        /// </summary>
        protected override void FillKeyFromRow(ITableKey key, DataRow row)
        {
            (key as UserDataKey).Instance      =    GetColumnAsInteger(0        , row);
            (key as UserDataKey).Xid           =    GetColumnAsLong   (7        , row);
            (key as UserDataKey).UserCode      =    GetColumnAsString (UserColumn, row);
            (key as UserDataKey).Type          =    UserDataTypes.StringToEnum(GetColumnAsString(TypeColumn, row));
            (key as UserDataKey).Code          =    GetColumnAsString (3/*CodeColumn*/, row);
        }

        protected override void FillItemFromRow(ITableSelectionItem item, DataRow row)
        {
            // The same object is passed down the chain, so a selection item must also work as a
            // UserDataKey for these casts.
            FillKeyFromRow(item, row);
            (item as UserData2SelectionItem).Desc = GetColumnAsString(4/*DescColumn*/, row);
        }

        protected override void FillDataFromRow(ITableData data, DataRow row)
        {
            // Data, then item, then key: each level fills its own columns and delegates the rest.
            FillItemFromRow(data, row);
            (data as UserDataData).DocBytes = GetColumnAsBlob(5/*DocColumn*/, row);
        }

        /// <summary>
        /// Writes all seven content columns (key, description, blob), again with the type converted
        /// to its string form.
        /// </summary>
        protected override ColumnValue[] GetColumnValues(ITableData data)
        {
            UserDataData dData = data as UserDataData;
            return new ColumnValue[]
                   {
                       new ColumnValue(0            , dData.Instance)
                      ,new ColumnValue(7            , dData.Xid)
                      ,new ColumnValue(UserColumn   , dData.UserCode)
                      ,new ColumnValue(TypeColumn   , UserDataTypes.EnumToString(dData.Type))
                      ,new ColumnValue(3/*Id.Code*/ , dData.Code)
                      ,new ColumnValue(4/*DescCol*/ , dData.Desc)
                      ,new ColumnValue(5/*DocCol*/  , dData.DocBytes)
                   };
        }

        /// <summary>
        /// Sorts by xid first, then by code within the same xid.
        /// </summary>
        protected override OrderBy[] GetSelectionOrderBy()
        {
            return new OrderBy[]
                    {
                        new OrderBy(7, true),                   // 1st by xid
                        new OrderBy(3, false) //code            // 2nd by code
                    };
        }

        // IUserData

        protected override Boolean PostAdd(ITableData data, Object passThroughData)
        {
            UserDataData uData = data as UserDataData;
            if (uData == null) return false;

            // Extensions receive the code and type of the added row. A non-UserDataData argument
            // returns false before any hook runs.
            Extensions?.OnAfterAdd(uData.Code, uData.Type);
            return true;
        }

        protected override Boolean PostUpdate(ITableKey key, ITableData data, Object passThroughData)
        {
            UserDataKey  dKey  = key  as UserDataKey;
            UserDataData dData = data as UserDataData;
            if ((dKey == null) || (dData == null)) return false;

            // Passes both the new code and the old key's code, so an extension can follow a code
            // rename.
            Extensions?.OnAfterUpdate(dData.Code, dKey.Code, dData.Type);
            return true;
        }

        protected override Boolean PreDelete(ITableFilter filter, out Object passThroughData)
        {
            // Keys are captured before deletion because the rows can no longer be queried
            // afterwards. PostDelete receives this list.
            passThroughData = GetKeys(filter as UserDataFilter);
            return true;
        }

        protected override Boolean PostDelete(ITableFilter filter, Object passThroughData)
        {
            // Returns true without notifying when there are no extensions or the passed data is
            // not a key list.
            if (!(passThroughData is List<UserDataKey> keys) || Extensions == null) return true;

            foreach (UserDataKey key in keys)
                Extensions.OnAfterDelete(key.Code, key.Type);

            return true;
        }

        // TABLE CRUD

        // Count

        public  Int32 Count(
              UserDataFilter                                   filter
            , Int32?                                           atMost
            )
        {
            // Typed wrapper; atMost caps how far counting goes, and Exists uses 1.
            return base.Count(filter, atMost);
        }

        // Get

        public Boolean Get(
              UserDataKey                                      key
            , out UserDataData                                 data
              )
        {
            // Typed wrapper that fixes the generic data type to UserDataData. The public methods
            // below follow this same pattern.
            return base.Get<UserDataData>(key, out data);
        }

        public List<UserDataKey> GetKeys(
              UserDataFilter                                   filter
            )
        {
            // Also called by PreDelete to collect keys for the delete hooks.
            return base.GetKeys<UserDataKey>(filter);
        }

        public List<UserData2SelectionItem> GetSelectionItems(
              UserDataFilter                                   filter
            )
        {
            return base.GetSelectionItems<UserData2SelectionItem>(filter);
        }

        public List<UserDataData> GetDataItems(
              UserDataFilter                                   filter
            )
        {
            return base.GetDataItems<UserDataData>(filter);
        }

        /// <summary>
        /// Goes through the base add path, which triggers PostAdd and its extension hook.
        /// </summary>
        public Boolean Add(
              UserDataData                                     data
            )
        {
            return base.Add(data);
        }

        // Update

        public Boolean Update(
              UserDataKey                                      key
            , UserDataData                                     data
            )
        {
            return base.Update(key, data);
        }

        // Set

        public Boolean AddOrUpdate(
              Boolean?                                         exists
            , UserDataKey                                      key
            , UserDataData                                     data
            )
        {
            // As in the string-key overload, exists null makes the base check for the row first.
            return base.AddOrUpdate(exists, key, data);
        }

        // Delete

        public Boolean Delete(
              UserDataFilter                                   filter
            )
        {
            // Goes through PreDelete and PostDelete, so extensions are told about each deleted
            // key.
            return base.Delete(filter);
        }

        /// <summary>
        /// The async variants report their result through onComplete instead of a return value.
        /// </summary>
        public void CountAsync(
              UserDataFilter                                   filter
            , Int32?                                           atMost
            , Action<Int32>                                    onComplete
            )
        {
            base.CountAsync(filter, atMost, onComplete);
        }

        public void GetAsync(
              UserDataKey                                      key
            , Action<Boolean, UserDataData>                        onComplete
            )
        {
            base.GetAsync<UserDataData>(key, onComplete);
        }

        public void GetSelectionItemsAsync(
              UserDataFilter                                   filter
            , Action<List<UserData2SelectionItem>>             onComplete
            )
        {
            base.GetSelectionItemsAsync<UserData2SelectionItem>(filter, onComplete);
        }

        public void AddAsync(
              UserDataData                                     data
            , Action<Boolean>                                  onComplete
            )
        {
            base.AddAsync(data, onComplete);
        }

        public void UpdateAsync(
              UserDataKey                                      key
            , UserDataData                                     data
            , Action<Boolean>                                  onComplete
            )
        {
            base.UpdateAsync(key, data, onComplete);
        }

        public void AddOrUpdateAsync(
              Boolean?                                         exists
            , UserDataKey                                      key
            , UserDataData                                     data
            , Action<Boolean>                                  onComplete
            )
        {
            base.AddOrUpdateAsync(exists, key, data, onComplete);
        }

        public void DeleteAsync(
              UserDataFilter                                   filter
            , Action<Boolean>                                  onComplete
            )
        {
            base.DeleteAsync(filter, onComplete);
        }
        /// <summary>
        /// onComplete receives a list of UserDataKey.
        /// </summary>
        public void DeleteListAsync(
              List<UserDataKey>                                keys
            , Action<List<UserDataKey>>                        onComplete
            )
        {
            base.DeleteListAsync<UserDataKey>(keys, onComplete);
        }

        /// <summary>
        /// The best-match methods use UserDataKey as the key type and UserDataData as the data
        /// type.
        /// </summary>
        public Boolean BestMatchExists(
            UserDataFilter                                     filter,
            out UserDataKey                                    key
            )
        {
            return base.BestMatchExists<UserDataKey>(filter, out key);
        }

        public Boolean GetBestMatch(
            UserDataFilter                               filter
          , out UserDataData                             data
          )
        {
            return base.GetBestMatch<UserDataKey, UserDataData>(filter, out data);
        }

        public void BestMatchExistsAsync(
              UserDataFilter                               filter
            , Action<Boolean, UserDataKey>                        onComplete
            )
        {
            base.BestMatchExistsAsync<UserDataKey>(filter, onComplete);
        }

        public void GetBestMatchAsync(
              UserDataFilter                               filter
            , Action<Boolean, UserDataData>                        onComplete
            )
        {
            base.GetBestMatchAsync<UserDataKey, UserDataData>(filter, onComplete);
        }

        public void GetListOfBestMatchesAsync(
              UserDataFilter                                   filter
            , Action<Boolean, List<UserDataData>>                      onComplete
            )
        {
            base.GetListOfBestMatchesAsync<UserDataKey, UserDataData>(filter, onComplete);
        }
    }
}
