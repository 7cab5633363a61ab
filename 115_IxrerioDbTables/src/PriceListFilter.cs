using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
  /// <summary>
  /// Manages the ixrerio database table <c>pricelist_filters</c>.
  /// <para>
  /// This is a restricted instance table. That means, all operations are only
  /// operating on records matching a specific instance. This instance is
  /// specified when the object is constructed.
  /// Each record in this table has the following columns: instance, profile,
  /// name, system, doc and type.
  /// The primary key is the ordered triple (instance, profile, name).
  /// </para>
  /// </summary>
  [Serializable]
  public class PriceListFilter : Xm8InstanceTable, IPriceListFilter
  {
    //
    // column indexes
    //

    /// <summary>Instance column.</summary>
    private const int colInstance = 0;
    /// <summary>Profile column.</summary>
    private const int colProfile = 1;
    /// <summary>Filter name column.</summary>
    private const int colName = 2;
    /// <summary>Bool - is the filter used by the system? Column.</summary>
    private const int colSystem = 3;
    /// <summary>doc Column.</summary>
    private const int colDoc = 4;
    /// <summary>Filter type column.</summary>
    private const int colType = 5;

    //
    // database column length constants
    //

    /// <summary>Filter name maximum length.</summary>
    internal const int dbLengthName = 32;

    /// <summary>
    /// Built once on first use and then shared by every instance, including copies made by
    /// ConstructCopy. The lazy assignment has no lock, so two threads arriving together may each
    /// build a layout and one result replaces the other.
    /// </summary>
    private static TableLayout _layout;

    [NotNull]
    internal static TableLayout GetLayout()
    {
      return _layout ?? (_layout = CreateTableLayout());
    }

    /// <summary>
    /// Each column's position in the array must match the col* constants, because indexes and
    /// values refer to columns by those numbers.
    /// </summary>
    [NotNull]
    private static TableLayout CreateTableLayout()
    {
      // create the columns (in order!)
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
          new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Upper),
          new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),
          new Column("system", Column.DataTypeEnum.Boolean, true, 0, 0),
          Column.XactDocColumn("doc", true, 524288),
          new Column("type", Column.DataTypeEnum.Integer, false, 0, 0, false, true, "0")
        };

      // create the tables indexes
      var indexes = new[]
        {
          // * primary key
          // [instance, profile, name] = unique = primary
          new Index("i0", new[] { columns[colInstance], columns[colProfile], columns[colName] }, true, true),
          
          // * index
          // [instance, profile, type]
          new Index("i1", new[] { columns[colInstance], columns[colProfile], columns[colType] }, false, false)
        };
      // Index i1 is position 1 in the layout's index list, and UpdateLayout creates it by that
      // position for version 23.
      return new TableLayout("pricelist_filters", columns, indexes);
    }

    /// <summary>
    /// Constructs the database object for the specified database and table owner
    /// and with the specified tables container object.
    /// </summary>
    /// <param name="database">The database.</param>
    /// <param name="tableOwner">The owner of all tables.</param>
    /// <param name="xm8Tables">The ixrerio tables that contains this object.</param>
    public PriceListFilter(Database database, string tableOwner, Xm8Tables xm8Tables) :
      base(GetLayout(), database, tableOwner, xm8Tables)
    {
    }

    /// <summary>
    /// Copy constructor. Constructs a copy of the specified price list filter table.
    /// </summary>
    /// <param name="table">The price list filter.</param>
    public PriceListFilter([NotNull] PriceListFilter table) :
      base(table)
    {
    }

    /// <summary>
    /// Constructs an object of this class with the specified properties.
    /// </summary>
    /// <returns>The new object.</returns>
    public override ITable ConstructCopy()
    {
      return new PriceListFilter(this);
    }

    /// <summary>
    /// Gets the index of the instance column.
    /// </summary>
    /// <returns>The instance column index.</returns>
    public override int InstanceColumn
    {
      get { return colInstance; }
    }

    /// <summary>
    /// Gets additional filter conditions depending on the specified filter level.
    /// </summary>
    /// <param name="filterLevel">The filter level.</param>
    /// <returns>The filter conditions.</returns>
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      // On top of the base filter for this level, rows are limited to the shared "--" profile.
      // Every lookup, count, update and delete in this class therefore sees only "--" rows, and
      // Add always writes that profile.
      var conditions = base.GetFilterConditions(filterLevel);

      // filter the "--" profile
      conditions.And(new WhereCondition(colProfile, "--"));
      return conditions;
    }

    /// <summary>
    /// A null name leaves out the name condition, so the result matches every "--" row of the
    /// instance. AllKeys depends on this.
    /// </summary>
    private WhereConditions GetWhereConditions(string name)
    {
      var conditions = GetFilterConditions();
      if (name != null)
        conditions.And(new WhereCondition(colName, name));

      return conditions;
    }

    /// <summary>
    /// A null list means no type condition, so all types are returned. The enum values are cast to
    /// int because the type column is stored as an integer.
    /// </summary>
    private WhereConditions GetTypeWhereConditions(List<PLFilterTypeEnum> types)
    {
      var conditions = GetFilterConditions();
      if (types != null)
      {
        var types2 = new List<int>();
        foreach (var type in types)
          types2.Add((int)type);

        // An empty list still adds an EqualIn condition with no values.
        conditions.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.InList, types2.ToArray()));
      }

      return conditions;
    }

    /// <summary>
    /// Tries to lock the specified filter name. It succeeds if no lock with one of the lock types specified exists.
    /// It succeeds too if a lock already exists by the same owner and with any type.
    /// In that case no new lock will created.
    /// If this method fails then lockedBy contains the owner (as array with one item)
    /// or owners (as array with more than one item) of the lock(s).
    /// </summary>
    /// <param name="code">The name to lock.</param>
    /// <param name="lockType">The lock type.</param>
    /// <param name="owner">
    /// An id for whom the lock is. Owners can lock a code more than one time,
    /// but with the same type. A type locked twice or more must be unlocked 
    /// the same times as it was locked.
    /// </param>
    /// <param name="lockedBy">The owner(s) the lock is for.</param>
    /// <returns>Locking success.</returns>
    public bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
    {
      // Assigned first so that lockedBy is never null, even when Xm8Tables is missing and the lock
      // call is skipped.
      lockedBy = new string[0];
      // Locks are stored in the shared lock table under the "PLF" category, so the same name can
      // be locked independently by other tables. With no Xm8Tables this returns false and no lock
      // is taken.
      return (Xm8Tables != null) && Xm8Tables.Core.Locks.Lock("PLF", code, lockType, owner, out lockedBy);
    }

    /// <summary>
    /// Checks if the specified code is locked with the specified or with a higher lock type.
    /// </summary>
    /// <param name="code">The name to check.</param>
    /// <param name="minLockType">The minimum lock type.</param>
    /// <returns>True if locked.</returns>
    public bool IsLocked(string code, LockTypeEnum minLockType)
    {
      return (Xm8Tables != null) && Xm8Tables.Core.Locks.IsLocked("PLF", code, minLockType);
    }

    /// <summary>
    /// Unlocks the lock at the specified code. If more than one owner had locked the code
    /// the lock stays the same, but the last owner is deleted.
    /// </summary>
    /// <param name="code">The name to unlock.</param>
    /// <returns>Unlocking success.</returns>
    public bool Unlock(string code)
    {
      return (Xm8Tables != null) && Xm8Tables.Core.Locks.Unlock("PLF", code);
    }

    #region ITables.IPriceListFilter Members

    /// <summary>
    /// Checks if a filter with the specified name exists.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns><c>True</c> if exists, otherwise <c>false</c>.</returns>
    public bool Exists(string name)
    {
      // Any exception from the count, database errors included, is reported as "does not exist".
      // DuplicateRow's name search relies on this answer.
      try
      {
        // A limit of 1 is passed because only the existence of one row matters, not how many
        // match.
        return Count(GetWhereConditions(name), 1) > 0;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Gets the pricelist filter with the specified name.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="bytes">The output.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Get(string name, out byte[] bytes)
    {
      return GetBlobBytes(colDoc, GetWhereConditions(name), out bytes);
    }

    /// <summary>
    /// Gets the pricelist filter with the specified name.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="doc">The output.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Get(string name, out PLFilterDoc doc)
    {
      byte[] data;
      // If reading the blob fails, doc is set to null. DuplicateRow tests doc for null, not the
      // return value.
      if (!Get(name, out data))
      {
        doc = null;
        return false;
      }

      doc = new PLFilterDoc();
      // When Load fails, the half-loaded document is still returned in doc alongside false.
      return doc.Load(data, true);
    }

    /// <summary>
    /// Adds a filter.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="data">The input.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Add([NotNull] PLFilterDocData data)
    {

      // The profile is always "--", whatever the caller has. A second add with the same name in
      // the same instance breaks the primary key (instance, profile, name), and Insert then
      // reports false.
      var values = new[] 
      { 
        new ColumnValue(colInstance, Instance),
        new ColumnValue(colProfile, "--"),
        new ColumnValue(colName, data.Name),
        new ColumnValue(colSystem, data.IsSystem),
        new ColumnValue(colType, (int)data.Type),
        new ColumnValue(colDoc, data.DocBytes)
      };
      return Insert(values);
    }
    
    /// <summary>
    /// Adds a filter.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="doc">The input.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Add(PLFilterDoc doc)
    {
      var data = new PLFilterDocData();
      if (!data.FromDoc(doc))
        return false;

      return Add(data);
    }

    /// <summary>
    /// Updates a filter.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="data">The input.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Update(string name, [NotNull] PLFilterDocData data)
    {
      // Name and profile are not part of the update; renaming a row is not possible here.
      var values = new[] 
      { 
        new ColumnValue(colSystem, data.IsSystem),
        new ColumnValue(colType, (int)data.Type),
        new ColumnValue(colDoc, data.DocBytes)
      };
      // True only if at least one "--" row with this name was changed, so a missing name gives
      // false.
      return Update(values, GetWhereConditions(name)) > 0;
    }
    
    /// <summary>
    /// Updates a filter.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="doc">The input.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Update(string name, PLFilterDoc doc)
    {
      var data = new PLFilterDocData();
      if (!data.FromDoc(doc))
        return false;

      return Update(name, data);
    }

    /// <summary>
    /// Deletes the filter with the specfied name.
    /// No instance filterrs are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool Delete(string name)
    {
      // Any exception is reported as false, the same as when no row matched.
      try
      {
        return Delete(GetWhereConditions(name)) > 0;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Duplicates the row with specified name by made a copy including all columns.
    /// No instance filters are applied.
    /// <note>The new row becomes a user filter and will be available in the profile <c>--</c>.</note>
    /// </summary>
    /// <param name="untranslatedName">The name of the existing price list.</param>
    /// <param name="translatedName">The new name of the duplicate.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    /// <remarks>The name of the new price list will be automatically shortened to ensure that the length is short enough to append a counter.</remarks>
    public bool DuplicateRow(string untranslatedName, ref string translatedName)
    {
      // check name
      var i = 1;
      // The counter always starts at 1 and is always appended, even if translatedName is free. For
      // example, "Copy" becomes "Copy1", then "Copy2" if "Copy1" is taken.
      string newName;

      // ensure that the translated PL name with a appended counter not longer than 30 chars.
      do
      {
        newName = translatedName + i;
        // The limit of 30 keeps the result within the 32-character name column. For example, a
        // 29-character name with counter 12 is 31 long, so lenCorr is -1 and one character is cut
        // before the counter.
        var lenCorr = 30 - newName.Length;

        // If the counter alone is longer than 30 characters, Substring receives a negative length
        // and throws.
        if (lenCorr < 0)
          newName = translatedName.Substring(0, translatedName.Length + lenCorr) + i;

        // Exists returns false when it hits an error, so the loop then stops and uses the current
        // candidate.
        i++;
      }
      while (Exists(newName));
      // The chosen name goes back to the caller even when the copy fails later.
      translatedName = newName;

      // get doc data of untranslated
      PLFilterDoc doc;
      // The return value is ignored; a null doc shows both "not found" and "load failed".
      Get(untranslatedName, out doc);
      if (doc != null)
      {
        // update doc
        doc.Name = translatedName;
        // A copy is always a user filter, even when the source is a system filter.
        doc.IsSystem = false;

        // add row with NEW name
        return Add(doc);
      }

      return false;
    }

    /// <summary>
    /// Gets the user and system filters.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="types">The type, null for all.</param>
    /// <returns>The filters or null if failed.</returns>
    public List<PriceListFilterSelectionItem> GetSelectionItems(List<PLFilterTypeEnum> types)
    {
      var columns = new[] { colName, colSystem, colType };
      var orderBy = new[] { new OrderBy(colName, false) };
      DataRowCollection rows;
      // Returns null on read failure, unlike AllKeys, which returns false with an empty list.
      if (!GetDataRows(columns, GetTypeWhereConditions(types), orderBy, out rows))
        return null;

      var result = new List<PriceListFilterSelectionItem>();
      foreach (DataRow row in rows)
        if (row != null)
          result.Add(RowToItem(row));

      return result;
    }

    private PriceListFilterSelectionItem RowToItem([NotNull] DataRow row)
    {
      // select the record
      return new PriceListFilterSelectionItem
      {
        Name = GetColumnAsString(colName, row),
        IsSystem = GetColumnAsBoolean(colSystem, row),
        Type = (PLFilterTypeEnum)GetColumnAsInteger(colType, row),
      };
    }

    /// <summary>
    /// Gets all filter name keys.
    /// </summary>
    /// <param name="keys">The key ouput.</param>
    /// <returns><c>True</c> if succeeded, otherwise <c>false</c>.</returns>
    public bool AllKeys(out List<PriceListFilterKeyItem> keys)
    {
      // The list is created before the query, so callers get an empty list rather than null when
      // the query fails.
      keys = new List<PriceListFilterKeyItem>();

      var columns = new[] { colName };
      var orderBy = new[] { new OrderBy(colName, false) };
      DataRowCollection rows;
      if (GetDataRows(columns, GetWhereConditions(null), orderBy, out rows))
      {
        foreach (DataRow row in rows)
          if (row != null)
          {
            var item = new PriceListFilterKeyItem();

            item.Name = GetColumnAsString(colName, row);
            keys.Add(item);
          }

        return true;
      }

      return false;
    }

    #endregion

    #region ITables.IPriceListFilter Async Members

    /// <summary>
    /// Async adds or updates a row in the table.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The lookup name.</param>
    /// <param name="data">The input.</param>
    /// <param name="onComplete">
    /// Action called on complete with a value indicating success.
    /// <c>True</c> if succeeded, otherwise <c>false</c>.
    /// </param>
    public void AddOrUpdateAsync(string name, [NotNull] PLFilterDocData data, Action<bool> onComplete)
    {
      // These callback methods run synchronously on the calling thread, and onComplete fires
      // before the method returns. Between Exists and the write, another writer can still add or
      // remove the row.
      var success = Exists(name) ? (Update(name, data)) : (Add(data));

      if (onComplete != null)
        onComplete(success);
    }

    /// <summary>
    /// Async deletes a filter.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="onComplete">
    /// Action called on complete with a value indicating success.
    /// </param>
    public void DeleteAsync(string name, Action<bool> onComplete)
    {
      // The delete is always done; the result is passed to the callback when one is given.
      var success = Delete(name);
      if (onComplete != null)
        onComplete(success);
    }

    /// <summary>
    /// Async deletes a list of filter.
    /// </summary>
    /// <param name="names">The names.</param>
    /// <param name="onComplete">
    /// Action called on complete with a value indicating success.
    /// </param>
    public void DeleteListAsync([NotNull] IEnumerable<string> names, Action<IEnumerable<string>> onComplete)
    {
      // Only the names that were really deleted are passed on; names that were missing or failed
      // are left out without notice.
      var deliteList = new ObservableCollection<string>();
      foreach (var name in names)
        if (Delete(name))
          deliteList.Add(name);

      if (onComplete != null)
        onComplete(deliteList);
    }

    /// <summary>
    /// Duplicates the row with specified name by made a copy including all columns.
    /// No instance filters are applied.
    /// <note>The new row becomes a user filter and will be available in the profile <c>--</c>.</note>
    /// </summary>
    /// <param name="untranslatedName">The lookup name of the existing filter.</param>
    /// <param name="translatedName">The desired name of the duplicate.</param>
    /// <param name="onComplete">
    /// Action called on complete with the new name or
    /// empty if duplication failed.
    /// </param>
    /// <remarks>The name of the new price list will be automatically shortened to ensure that the length is short enough to append a counter.</remarks>
    public void DuplicateRowAsync(string untranslatedName, string translatedName, Action<string> onComplete)
    {
      // A local copy is used because DuplicateRow changes its ref argument even when it fails.
      var outputName = translatedName;
      var success = DuplicateRow(untranslatedName, ref outputName);

      if (onComplete != null)
        onComplete(success ? (outputName) : (string.Empty));
    }

    /// <summary>
    /// Async checks if a filter with the specified name exists.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The lookup name of the filter.</param>
    /// <param name="onComplete">
    /// Action called on complete with a value indicating success.
    /// <c>True</c> if exists, otherwise <c>false</c>.
    /// </param>
    public void ExistsAsync(string name, Action<bool> onComplete)
    {
      if (onComplete != null)
        onComplete(Exists(name));
    }

    /// <summary>
    /// Async gets a filter with the specified name.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="name">The lookup name of the filter.</param>
    /// <param name="onComplete">
    /// Action called on complete with the desired value and a value indicating success.
    /// <c>True</c> if succeeded, otherwise <c>false</c>.
    /// </param>
    public void GetAsync(string name, Action<bool, byte[]> onComplete)
    {
      // No callback means the read is skipped completely.
      if (onComplete == null)
        return;

      byte[] result;
      onComplete(Get(name, out result), result);
    }

    /// <summary>
    /// Async gets, returns a list of filters with the specified names.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="names">The list of lookup names of the filters to fetch.</param>
    /// <param name="onComplete">
    /// Action called on complete with a list of results.
    /// </param>
    public void GetListAsync(IEnumerable<string> names, Action<IEnumerable<byte[]>> onComplete)
    {
      if (onComplete == null)
        return;

      var result = new List<byte[]>();
      if (names != null)
      {
        byte[] filterBytes;

        foreach (var name in names)
          if (Get(name, out filterBytes))
            result.Add(filterBytes);
      }
      onComplete(result);
    }

    /// <summary>
    /// Async gets the user and system filters.
    /// No instance filters are applied.
    /// </summary>
    /// <param name="types">The type.</param>
    /// <param name="onComplete">Action called on complete with the collection.</param>
    public void GetSelectionItemsAsync(List<PLFilterTypeEnum> types, Action<ObservableCollection<PriceListFilterSelectionItem>> onComplete)
    {
      // GetSelectionItems returns null when the read fails, and the callback then gets an empty
      // collection.
      SysAction.RunAction(onComplete, new ObservableCollection<PriceListFilterSelectionItem>(GetSelectionItems(types) ?? new List<PriceListFilterSelectionItem>()));
    }
    #endregion

    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      reason = null;
      switch (layoutVersion)
      {
        // The version-20 data step merges rows from older per-profile filters into the shared "--"
        // profile.
        case 20: // profile "--" was added and can now be ommited in old price lists
          if (updateData)
            if (!MakeProfileLess(out reason))
              return false;
          break;

        case 23:
          if (updateLayout)
          {
            if (!AddNewColumns(new[] { colType }, out reason))
              return false;

            // _layout is used directly here; it is already set, because the constructor called
            // GetLayout.
            if (!CreateIndex(_layout.Indexes[1]))
            {
              reason = RS.COULD_NOT_CREATE_INDEX;
              return false;
            }
          }

          break;
      }

      return true;
    }

    /// <summary>
    /// For each instance and filter name without a "--" row, the documents in the other profiles
    /// are grouped by CRC. The most common one is stored under the plain name. Each different
    /// version is stored as "name_profile". Then every row that is not in "--" for that name is
    /// deleted.
    /// </summary>
    private bool MakeProfileLess([CanBeNull] out string reason)
    {
      DataRowCollection rows;
      var columns = new[] { colInstance, colProfile, colName };
      // No where conditions are passed, so this reads distinct keys across all instances and
      // profiles, not only this object's instance.
      if (!GetDataRowsDistinct(columns, null, null, out rows))
      {
        reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "Instances");
        return false;
      }

      // The nesting is instance, then name, then profile, then CRC. A CRC of 0 means no document
      // has been seen yet. A null profile is stored under the key "<null>".
      var mapping = new Dictionary<int, Dictionary<string, Dictionary<string, uint>>>();
      foreach (DataRow row in rows)
      {
        if (row != null)
        {
          var instance = GetColumnAsInteger(colInstance, row);

          Dictionary<string, Dictionary<string, uint>> d;
          if (!mapping.TryGetValue(instance, out d))
          {
            d = new Dictionary<string, Dictionary<string, uint>>();
            mapping.Add(instance, d);
          }

          var name = GetColumnAsString(colName, row);

          Dictionary<string, uint> d2;
          if (!d.TryGetValue(name, out d2))
          {
            d2 = new Dictionary<string, uint>();
            d.Add(name, d2);
          }

          var profile = GetColumnAsString(colProfile, row) ?? "<null>";
          if (!d2.ContainsKey(profile))
            d2.Add(profile, 0);
        }
      }

      foreach (var keyValue in mapping)
        foreach (var keyValue2 in keyValue.Value)
        {
          // A profile that is not "--" or is null is matched, because a NotEqual comparison alone
          // would miss null values.
          var where0 = new WhereConditions(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.NotEqual, "--"));
          where0.Or(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.Null));
          var where = new WhereConditions(new WhereCondition(colInstance, keyValue.Key));
          where.And(new WhereCondition(colName, keyValue2.Key));
          where.And(where0);
          // If a "--" row already exists for this name, it is kept as it is. Only the other
          // profile rows are removed.
          if (!keyValue2.Value.ContainsKey("--"))
          {
            // get the rows of the other profiles
            DataRowCollection profileMappings;
            var columns2 = new[] { colProfile, colSystem, colDoc, colType };
            if (!GetDataRows(columns2, where, null, out profileMappings))
            {
              reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "Instance " + keyValue.Key);
              return false;
            }

            if (profileMappings.Count == 0)
              continue; // should not happen

            var isSystem = false;
            int type = 0;
            var highestCount = 0;
            var crc32Uses = new Dictionary<uint, int>();
            var crc32Data = new Dictionary<uint, byte[]>();
            foreach (DataRow row in profileMappings)
            {
              if (row != null)
              {
                // System flag and type are taken from whichever row is read last, and are then
                // used for every merged row.
                isSystem = GetColumnAsBoolean(colSystem, row);
                type = GetColumnAsInteger(colType, row);
                var prof = GetColumnAsString(colProfile, row) ?? "<null>";
                var data = GetColumnAsBlob(colDoc, row);
                var filterDoc = new PLFilterDoc();
                if (!filterDoc.Load(data, true))
                {
                  reason = filterDoc.LastErrorMsg;
                  return false;
                }

                // Documents are compared by CRC, so matching documents collapse to one row. Two
                // different documents with the same CRC would be treated as one.
                var crc32 = filterDoc.GetCRC();
                keyValue2.Value[prof] = crc32;

                int uses;
                if (!crc32Uses.TryGetValue(crc32, out uses))
                  uses = 0;

                // The pre-increment stores the updated count and lets highestCount follow the
                // running maximum. For example, CRCs A, B, A give highestCount 2.
                crc32Uses[crc32] = ++uses;
                if (uses > highestCount)
                  highestCount = uses;

                crc32Data[crc32] = data;
              }
            }

            // search the crc32 with the highest count
            uint crc32OfHighestCount = 0;
            foreach (var pair in crc32Uses)
              if (pair.Value == highestCount)
              {
                // When several CRCs tie, whichever Dictionary enumeration returns first is chosen.
                crc32OfHighestCount = pair.Key;
                break;
              }

            var usedCrc32 = false;  // was the row with the highest count crc32 added already?
            foreach (var pair in keyValue2.Value)
            {
              var crc2 = pair.Value;
              // Skips profiles counted earlier that were not returned by this row query, so no CRC
              // was recorded for them.
              if (crc2 == 0)
                continue;

              string profile;
              // Only the first profile with the most common content creates the row under the
              // plain name; any others with the same CRC are then skipped.
              if (crc2 == crc32OfHighestCount)
              {
                if (usedCrc32)
                  continue;

                profile = keyValue2.Key;
              }
              else
                profile = keyValue2.Key + "_" + pair.Key;

              var values = new[] 
              { 
                new ColumnValue(colInstance, keyValue.Key),
                new ColumnValue(colProfile, "--"),
                new ColumnValue(colName, profile),
                new ColumnValue(colSystem, isSystem),
                new ColumnValue(colType, type),
                new ColumnValue(colDoc, crc32Data[crc2])
              };

              // Any insert failure stops the whole upgrade. Rows already inserted stay in place,
              // and the old rows for this name are not deleted.
              if (!Insert(values))
              {
                reason = RS.COULD_NOT_ADD_TYPE_CODE(GetName(NameStyleEnum.Display), profile);
                return false;
              }

              if (crc2 == crc32OfHighestCount)
                usedCrc32 = true;
            }
          }

          // remove the old profile rows
          Delete(where);
        }

      reason = null;
      return true;
    }
  }
}
