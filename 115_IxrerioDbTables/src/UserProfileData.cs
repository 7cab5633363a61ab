/*
 * Stores one data blob, plus a description, for each profile, user, type and code under the
 * current instance, and offers lock, exists, get, add, update and delete operations on those
 * records. The public single-record methods return false until IsFilterSet passes. Their WHERE
 * clauses are built from the current _profile and from the user, type and code given by the
 * caller. The filter fields _user and _types, set through SetUser, SetUsers, SetTypes or Types,
 * feed only the table's general filter conditions and the fallback used when a caller passes the
 * Unknown type. XactDoc overloads compress or load the blob and then delegate to the byte[]
 * methods. The overloads without a code use the empty string as the code. UpdateLayout version 22
 * rewrites every stored user code to upper case.
 */
using System;
using System.Collections.Generic;  //  List, Dictionary, HashSet, Queue, SortedDictionary, Stack
using System.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using GeneralInterface = Core.Interface;
using ITables = Ixrerio.Interface.ITables;


namespace Ixrerio.Db.Tables
{
  [Serializable]
  public class UserProfileData : Xm8ProfileTable, ITables.IUserProfileData
  {
    //  --------  table layout  --------
    private const int colInstance = 0;
    private const int colProfile = 1;
    private const int colUser = 2;
    private const int colType = 3;
    private const int colCode = 4;
    private const int colDesc = 5;
    private const int colData = 6;

    //  lengths are as in db 20110722
    internal const int dbLengthType = 32;
    internal const int dbLengthCode = 64;
    internal const int dbLengthDesc = 256;

    //  --------  members  --------
    private string _user;
    private ITables.UserProfileDataType[] _types;


    //  --------  layout  --------
    //  treat "" as is, need for indexes since null entries not permitted
    private static TableLayout _layout;
    /// <summary>
    /// Built on the first call and then cached in a static field, so every instance shares the same
    /// Column objects. UpdateLayout relies on this when it reads _layout directly, and a case
    /// change made to one column is seen by all instances.
    /// </summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      if (_layout == null)
      {
        //  build columns
        Column[] columns = new Column[7];

        //  standard profile table columns
        columns[colInstance] = new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0);
        columns[colProfile] = new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Unknown);
        //  table specific columns
        columns[colUser] = new Column("user_code", Column.DataTypeEnum.String, false, dbLengthDesc, 0, false, true, null, StringCaseEnum.Unknown);
        // Type is declared upper case while user_code is declared Unknown. Layout version 22
        // switches user_code to Upper only for the length of its data update.
        columns[colType] = new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Upper);
        columns[colCode] = new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0);
        columns[colDesc] = new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0);
        columns[colData] = Column.XactDocColumn("data", true, 1048576);

        //  build indexes
        Column[] icols0 = { columns[colInstance], columns[colProfile], columns[colUser], columns[colType], columns[colCode] };
        // The key columns instance, profile, user, type and code are the same five columns that
        // UserToUpper reads and then matches when it updates a row.
        Index[] indexes = { new Index("i0", icols0, true, true) };

        //  build table layout, gah, need to use new to call 'params'
        _layout = new TableLayout("user_profile_data", columns, indexes);
      }
      return _layout;
    }

    //  --------  construction  --------
    public UserProfileData(Database database, string tableOwner, Xm8Tables xm8Tables)
      : base(GetLayout(), database, tableOwner, xm8Tables)
    {
    }

    /// <summary>
    /// The types array is copied into a new array, so changing an element in the copy does not
    /// affect the peer. With a null peer, only the base constructor runs and both filter fields
    /// stay null.
    /// </summary>
    public UserProfileData([CanBeNull] UserProfileData peer)
      : base(peer)
    {
      if (peer != null)
      {
        _user = peer._user;
        if (peer._types != null)
        {
          _types = new ITables.UserProfileDataType[peer._types.Length];
          peer._types.CopyTo(_types, 0);
        }
      }
    }


    //  --------  ITable  --------
    public override ITable ConstructCopy()
    {
      return new UserProfileData(this);
    }


    //  --------  properties  --------
    public override int InstanceColumn
    {
      get { return colInstance; }
    }

    public override int ProfileColumn
    {
      get { return colProfile; }
    }

    /// <summary>
    /// Unlike the copy constructor, the setter keeps the caller's array itself rather than a copy.
    /// </summary>
    public ITables.UserProfileDataType[] Types
    {
      get { return _types; }
      set { _types = value; }
    }


    //  --------  Set  --------
    public void SetUser(string user)
    {
      _user = user;
    }

    // IUserTable (as 186's UserData has it): the list form of SetUser, callers pass one user or
    // null for no user filter.
    public void SetUsers(List<string> users)
    {
      // Only the first element is kept. For example, ["A", "B"] filters on "A" and drops "B".
      SetUser(users == null || users.Count == 0 ? null : users[0]);
    }

    public List<string> GetUsers()
    {
      // Returns a new one-element list on each call, so changes to it do not alter _user.
      return _user == null ? null : new List<string> { _user };
    }

    public bool FilterToUserDuringImport { get; set; }

    /// <summary>
    /// Each string is converted with StringToEnum, and Unknown is supplied as the fallback value.
    /// The boolean result comes from IDbUtils.StringsToTypes.
    /// </summary>
    public bool SetTypes([CanBeNull] IEnumerable<string> types)
    {
      return IDbUtils.StringsToTypes(types, ITables.UserProfileDataTypes.StringToEnum,
        ITables.UserProfileDataType.Unknown, out _types);
    }


    //  --------  Filtering and Queries  --------
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      WhereConditions wc = base.GetFilterConditions(filterLevel);

      // The user condition is added only when the filter level includes everything. The type
      // condition is passed the level and applied on the next step.
      if (FilterIncludesAll(filterLevel))
        if (_user != null)
          wc.And(new WhereCondition(colUser, _user));  //  don't use upper on filter

      AddTypesToWhere(filterLevel, colType, _types, ITables.UserProfileDataTypes.EnumToString, wc);

      return wc;
    }

    /// <summary>
    /// A null user or null code leaves that column unrestricted. An empty-string code matches only
    /// rows whose code is empty, and GetSelectionItems relies on this.
    /// </summary>
    private WhereConditions GetWhereConditions(string profile, string user, ITables.UserProfileDataType[] types, string code)
    {
      WhereConditions wc = base.GetFilterConditions(profile);

      //  don't add _user in case want to query all users
      if (user != null)
        wc.And(new WhereCondition(colUser, user));

      AddTypesToWhere(FilterLevelEnum.All, colType, types, ITables.UserProfileDataTypes.EnumToString, wc);

      if (code != null)
        wc.And(new WhereCondition(colCode, code));  //  don't use upper on filter

      return wc;
    }

    private WhereConditions GetWhereConditions(string user, ITables.UserProfileDataType type, string code)
    {
      // With Unknown, the lookup falls back to the filter's _types, which may match several types.
      // Any other value narrows the lookup to that one type. The profile always comes from
      // _profile.
      ITables.UserProfileDataType[] types = type == ITables.UserProfileDataType.Unknown ? _types :
        new[] { type };
      return GetWhereConditions(_profile, user, types, code);
    }


    //  --------  single user type code methods  --------
    public bool Lock(string user, ITables.UserProfileDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
    {
      // Set before the filter check so that callers get an empty, non-null array on the early
      // return.
      lockedBy = new string[0];
      if (!IsFilterSet())
        return false;
      // The lock key is made from profile, user, type and code under "UPD". IsLocked and Unlock
      // build the same key, so they must be called with the same arguments as Lock.
      return Xm8Tables.Core.Locks.Lock("UPD", ITables.UserProfileDataUtilities.ComposeUniqueID(_profile, user, type, code), lockType, owner, out lockedBy);
    }

    public bool IsLocked(string user, ITables.UserProfileDataType type, string code, LockTypeEnum minLockType)
    {
      if (!IsFilterSet())
        return false;
      return Xm8Tables.Core.Locks.IsLocked("UPD", ITables.UserProfileDataUtilities.ComposeUniqueID(_profile, user, type, code), minLockType);
    }

    public bool Unlock(string user, ITables.UserProfileDataType type, string code)
    {
      if (!IsFilterSet())
        return false;
      return Xm8Tables.Core.Locks.Unlock("UPD", ITables.UserProfileDataUtilities.ComposeUniqueID(_profile, user, type, code));
    }

    public bool Exists(string user, ITables.UserProfileDataType type, string code)
    {
      if (!IsFilterSet())
        return false;
      try
      {
        // Any exception from the count is swallowed and reported as "not found". A null exists
        // passed to AddOrUpdate would then choose Add.
        return Count(GetWhereConditions(user, type, code), 1) > 0;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Each key takes the profile argument rather than the row's profile. Because GetSelectionItems
    /// filters on an empty code, only empty-code rows produce keys. Returns false, with an empty
    /// list, when the query fails.
    /// </summary>
    public bool AllKeys(out List<ITables.UserProfileDataKeyItem> keys, string profile, ITables.UserProfileDataType type)
    {
      keys = new List<ITables.UserProfileDataKeyItem>();
      List<ITables.UserProfileDataSelectionItem> items = GetSelectionItems(profile, null, type);
      if (items != null)
      {
        ITables.UserProfileDataKeyItem key;
        foreach (ITables.UserProfileDataSelectionItem item in items)
          if (item != null)
          {
            key = new ITables.UserProfileDataKeyItem {ProfileCode = profile, User = item.User, Type = item.Type};
            keys.Add(key);
          }
        return true;
      }
      return false;
    }

    public bool Get(string user, ITables.UserProfileDataType type, string code, out string desc, out byte[] bytes)
    {
      desc = null;
      bytes = null;
      if (!IsFilterSet())
        return false;

      int[] columns = { colDesc, colData };
      DataRowCollection rows;
      // If several rows match, for example when Unknown expands to several filter types, only the
      // first row is read.
      if (GetDataRows(columns, GetWhereConditions(user, type, code), null, out rows) &&
        rows.Count > 0)
      {
        DataRow row = rows[0];
        if (row != null)
        {
          desc = GetColumnAsString(colDesc, row);
          bytes = GetColumnAsBlob(colData, row);
          return true;
        }
      }

      return false;
    }

    public bool Get(string user, ITables.UserProfileDataType type, string code, out string desc, out XactDoc doc)
    {
      doc = null;
      byte[] bytes;
      // On failure, doc stays null. Otherwise the result is doc.Load's result, so doc can be
      // non-null while the method returns false.
      if (!Get(user, type, code, out desc, out bytes))
        return false;

      doc = new XactDoc();
      return doc.Load(bytes, true);
    }

    public bool Add(string user, ITables.UserProfileDataType type, string code, string desc, byte[] bytes)
    {
      if (!IsFilterSet())
        return false;

      // A null _profile is written as "" and the type is stored in its string form. The row is
      // tied to this table's current Instance.
      ColumnValue[] values =
      {
        new ColumnValue(colInstance, Instance),
        new ColumnValue(colProfile, _profile ?? ""),
        new ColumnValue(colUser, user),
        new ColumnValue(colType, ITables.UserProfileDataTypes.EnumToString(type)),
        new ColumnValue(colCode, code),
        new ColumnValue(colDesc, desc),
        new ColumnValue(colData, bytes)
      };
      return Insert(values);
    }

    public bool Add(string user, ITables.UserProfileDataType type, string code, string desc, XactDoc doc)
    {
      byte[] bytes;
      if (!CompressDoc(doc, colData, out bytes))
        return false;
      return Add(user, type, code, desc, bytes);
    }

    public bool Update(string user, ITables.UserProfileDataType type, string code, string desc, byte[] bytes)
    {
      if (!IsFilterSet())
        return false;

      ColumnValue[] values = { new ColumnValue(colDesc, desc), new ColumnValue(colData, bytes) };
      // True only if at least one row changed, so updating a record that does not exist returns
      // false.
      return Update(values, GetWhereConditions(user, type, code)) > 0;
    }

    public bool Update(string user, ITables.UserProfileDataType type, string code, string desc, XactDoc doc)
    {
      byte[] bytes;
      if (!CompressDoc(doc, colData, out bytes))
        return false;
      return Update(user, type, code, desc, bytes);
    }

    public bool AddOrUpdate(bool? exists, string user, ITables.UserProfileDataType type, string code, string desc,
      byte[] bytes)
    {
      // A null exists costs one Exists query. Passing true or false skips that query and trusts
      // the caller, which picks Update or Add directly.
      if (!exists.HasValue)
        exists = Exists(user, type, code);
      if (!exists.Value)
        return Add(user, type, code, desc, bytes);
      else
        return Update(user, type, code, desc, bytes);
    }

    public bool AddOrUpdate(bool? exists, string user, ITables.UserProfileDataType type, string code, string desc,
      XactDoc doc)
    {
      if (!exists.HasValue)
        exists = Exists(user, type, code);
      if (!exists.Value)
        return Add(user, type, code, desc, doc);
      else
        return Update(user, type, code, desc, doc);
    }

    public bool Delete(string user, ITables.UserProfileDataType type, string code)
    {
      if (!IsFilterSet())
        return false;
      try
      {
        // Succeeds even when no row matched (zero deleted is at least zero). Only an exception
        // gives false.
        return Delete(GetWhereConditions(user, type, code)) >= 0;
      }
      catch
      {
        return false;
      }
    }


    //  --------  multiple user types and/or codes methods  --------
    private ITables.UserProfileDataSelectionItem ItemFromRow([NotNull] DataRow row)
    {
      return new ITables.UserProfileDataSelectionItem
      {
        User = GetColumnAsString(colUser, row),
        ProfileCode = GetColumnAsString(colProfile, row),
        Type = ITables.UserProfileDataTypes.StringToEnum(GetColumnAsString(colType, row)),
        Code = GetColumnAsString(colCode, row),
        Desc = GetColumnAsString(colDesc, row)
      };
    }

    /// <summary>
    /// Unknown returns an empty list here instead of falling back to _types. The user column is
    /// read as distinct values.
    /// </summary>
    public List<string> GetUsers(ITables.UserProfileDataType type)
    {
      List<string> users = new List<string>();
      if (!IsFilterSet())
        return users;

      if (type == ITables.UserProfileDataType.Unknown)
        return users;

      int[] columns = { colUser };
      DataRowCollection rows;
      if (!GetDataRowsDistinct(columns, GetWhereConditions(null, type, null), null, out rows))
        return users;

      foreach (DataRow row in rows)
        if (row != null)
          users.Add(GetColumnAsString(colUser, row));

      return users;
    }

    /// <summary>
    /// Keyed by user code, so a later row for the same user replaces an earlier entry. A row is
    /// kept only when GetDecompressedDocFromRow succeeds and reports compressed as false.
    /// </summary>
    public Dictionary<string, XactDoc> GetUserDocs(ITables.UserProfileDataType type)
    {
      Dictionary<string, XactDoc> docs = new Dictionary<string, XactDoc>();
      if (!IsFilterSet())
        return docs;

      if (type == ITables.UserProfileDataType.Unknown)
        return docs;

      int[] columns = { colUser, colData };
      DataRowCollection rows;
      if (!GetDataRows(columns, GetWhereConditions(null, type, null), null, out rows))
        return docs;

      bool compressed;
      XactDoc doc;
      foreach (DataRow row in rows)
        if (row != null)
        {
          doc = new XactDoc();
          if (GetDecompressedDocFromRow(colData, row, doc, out compressed))
            if (!compressed)
              docs[GetColumnAsString(colUser, row)] = doc;
        }
      return docs;
    }

    /// <summary>
    /// Not gated by IsFilterSet. Returns null when the query fails and an empty list when no rows
    /// match. Rows are ordered by profile, user, type and then code, and only empty-code rows are
    /// returned because "" is passed as the code.
    /// </summary>
    public List<ITables.UserProfileDataSelectionItem> GetSelectionItems(string profile, string user, ITables.UserProfileDataType type)
    {
      int[] columns = { colProfile, colUser, colType, colCode, colDesc };
      OrderBy[] orders = { new OrderBy(colProfile, false), new OrderBy(colUser, false), new OrderBy(colType, false), new OrderBy(colCode, false) };
      DataRowCollection rows;
      if (!GetDataRows(columns, GetWhereConditions(profile, user, type == ITables.UserProfileDataType.Unknown ? null : new[] { type }, ""), orders, out rows))
        return null;

      List<ITables.UserProfileDataSelectionItem> items = new List<ITables.UserProfileDataSelectionItem>();
      foreach (DataRow row in rows)
        if (row != null)
          items.Add(ItemFromRow(row));
      return items;
    }


    //  --------  single non-empty code methods  --------
    public bool Lock(string user, ITables.UserProfileDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
    {
      // These overloads pass "" as the code, and as the description where one is written. They
      // therefore address the single empty-code record for each user and type.
      return Lock(user, type, "", lockType, owner, out lockedBy);
    }

    public bool IsLocked(string user, ITables.UserProfileDataType type, LockTypeEnum minLockType)
    {
      return IsLocked(user, type, "", minLockType);
    }

    public bool Unlock(string user, ITables.UserProfileDataType type)
    {
      return Unlock(user, type, "");
    }

    public bool Exists(string user, ITables.UserProfileDataType type)
    {
      return Exists(user, type, "");
    }

    public bool Get(string user, ITables.UserProfileDataType type, out XactDoc doc)
    {
      string desc;
      return Get(user, type, "", out desc, out doc);
    }

    public bool Get(string user, ITables.UserProfileDataType type, out byte[] bytes)
    {
      string desc;
      return Get(user, type, "", out desc, out bytes);
    }

    public bool Add(string user, ITables.UserProfileDataType type, XactDoc doc)
    {
      return Add(user, type, "", "", doc);
    }

    public bool Update(string user, ITables.UserProfileDataType type, XactDoc doc)
    {
      return Update(user, type, "", "", doc);
    }

    public bool AddOrUpdate(bool? exists, string user, ITables.UserProfileDataType type, XactDoc doc)
    {
      return AddOrUpdate(exists, user, type, "", "", doc);
    }

    public bool Delete(string user, ITables.UserProfileDataType type)
    {
      return Delete(user, type, "");
    }

    public bool DeleteUser(string user)
    {
      // The filter is built with a null profile, and the user must match exactly. No IsFilterSet
      // check is made, and the result is true even when no row was deleted.
      WhereConditions wc = GetFilterConditions((string)null);
      wc.And(new WhereCondition(colUser, user));
      return Delete(wc) >= 0;
    }


    //  --------  async methods  --------
    public void GetAsync(string user, ITables.UserProfileDataType type, Action<bool, byte[]> onComplete)
    {
      // Runs synchronously on the calling thread and invokes the callback only after Get has
      // returned.
      byte[] bytes;
      bool result;
      result = Get(user, type, out bytes);
      if (onComplete != null)
        onComplete.Invoke(result, bytes);
    }

    public void AddOrUpdateAsync(bool? exists, string user, ITables.UserProfileDataType type, byte[] bytes, Action<bool> onComplete)
    {
      bool result;
      // Uses "" for both the code and the description, the same as the other code-less overloads.
      result = AddOrUpdate(exists, user, type, "", "", bytes);
      if (onComplete != null)
        onComplete.Invoke(result);
    }


    //  --------  UpdateLayout  --------
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      reason = null;

      switch (layoutVersion)
      {
        // Only version 22 with updateData does any work. Every other version, and updateLayout
        // alone, falls through and returns true.
        case 22:  //  user_profile_data: user code to upper case
          //  update values for user field
          if (updateData)
          {
            Column column = _layout.Columns[colUser];
            StringCaseEnum stringCase = column.StringCase;
            // The shared user column is switched to upper case while the rewrite runs. The finally
            // block restores the previous case even if UserToUpper throws.
            column.SetStringCase(StringCaseEnum.Upper);
            try
            {
              return UserToUpper(out reason);
            }
            finally
            {
              column.SetStringCase(stringCase);
            }
          }
          break;
      }

      return true;
    }

    private bool UserToUpper([CanBeNull] out string reason)
    {
      //  read all rows
      ModifiedColumn mc = new ModifiedColumn(colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
      // Selects rows whose user differs from its upper-cased form. For example, "abc" is selected
      // because it differs from "ABC", while "ABC" is not selected.
      WhereConditions conds = new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.NotEqual, mc));
      DataRowCollection rows;
      if (!GetDataRows(_layout.PrimaryIndexColumns(), conds, null, out rows) || rows == null)
      {
        reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), "<all>");
        return false;
      }

      //  update any lower case user values
      List<string> errors = new List<string>();
      int instance;
      string profile;
      string user;
      string type;
      string code;
      WhereConditions conditions;
      ColumnValue[] values;
      foreach (DataRow row in rows)
        if (row != null)
        {
          //  read row
          instance = GetColumnAsInteger(colInstance, row);
          profile = GetColumnAsString(colProfile, row);
          user = GetColumnAsString(colUser, row);
          type = GetColumnAsString(colType, row);
          code = GetColumnAsString(colCode, row);

          //  make sql to update
          conditions = new WhereConditions(new WhereCondition(colInstance, instance));
          conditions.And(new WhereCondition(colProfile, profile));
          conditions.And(new WhereCondition(colUser, user));
          conditions.And(new WhereCondition(colType, type));
          conditions.And(new WhereCondition(colCode, code));
          values = new[] { new ColumnValue(colUser, user.ToUpper()) };

          //  update
          if (Update(values, conditions) != 1)
            errors.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), string.Format("{0}|{1}|{2}|{3}|{4}", instance, profile, user, type, code)));
        }

      //  result
      if (errors.Count > 0)
      {
        // All rows are attempted before the result is reported. Every failure is joined into
        // reason, one per line.
        reason = string.Join("\n", errors.ToArray());
        return false;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Renames the user in all profiles of the current Instance. No IsFilterSet check is made, and
    /// the result is true even when nothing matched.
    /// </summary>
    public bool ChangeUserCode(string oldUserCode, string newUserCode)
    {
      ColumnValue[] values = { new ColumnValue(colUser, newUserCode) };
      WhereConditions conditions = new WhereConditions(new WhereCondition(colInstance, Instance));
      conditions.And(new WhereCondition(colUser, oldUserCode));
      return Update(values, conditions) >= 0;
    }
  }
}
