/*
 * Stores documents in the "shared_instance_data" table, one row per instance, type and code, with
 * an optional description and a compressed document. Reads and writes build their where-conditions
 * from the base filter plus the type and code columns. The "Async" members run the same calls on
 * the calling thread and then hand the result to a callback. Locks go to the owning SharedTables'
 * SharedLocks under "SID", keyed "TYPE|code". During updates and imports, ThrSchema and ThrSvgCode
 * rows are version-checked: a stored copy with a newer LastModified is kept, or written back,
 * instead of the incoming row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Db.Tables
{
  [Serializable]
  public class SharedInstanceData : BaseInstanceData<SharedInstanceDataType, SharedTables>, ISharedInstanceData
  {
    /// <summary>
    /// Layout shared by every instance of this table, built on demand by GetLayout.
    /// </summary>
    private static TableLayout _layout;
    /// <summary>
    /// Records captured by PreImportDelete, keyed by GetRowKey, for PreWriteCheckVersion to compare
    /// against or write back; created on first use through VersionedData.
    /// </summary>
    private Dictionary<string, SharedInstanceDataRecord> _versionedData;
    #region Construction

    [NotNull] public static TableLayout GetLayout()
    {
      return _layout ?? (_layout = CreateTableLayout());
    }

    [NotNull] private static TableLayout CreateTableLayout()
    {
      // Other members address columns by these positions: 0 instance, 1 type (declared upper
      // case), 2 code, 3 description, 4 document data.
      Column[] columns = {
        new Column("instance",  Column.DataTypeEnum.Integer,    false, 0,           0),
        new Column("type",      Column.DataTypeEnum.String,      false, 32,          0, false, true, null, StringCaseEnum.Upper),
        new Column("code",      Column.DataTypeEnum.String,      false, 64,          0),
        new Column("description",
                                Column.DataTypeEnum.String,      true,  dbLengthDesc,0),
        Column.XactDocColumn("data", true, 2097152)
      };

      // Index i0 covers instance, type and code, the same columns every lookup here filters on.
      Index[] indexes = {
        new Index("i0", new [] { columns[0], columns[1], columns[2] }, true, true)
      };

      return new TableLayout("shared_instance_data", columns, indexes);
    }
    /// <summary>
    /// sharedTables must not be null because its Instance is read while calling the base
    /// constructor.
    /// </summary>
    public SharedInstanceData([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
      : base(GetLayout(), database, tableOwner, sharedTables, sharedTables.Instance)
    {
      _tables = sharedTables;
    }
    public SharedInstanceData([NotNull] SharedInstanceData peer) : base(peer)
    {
      if (peer._types != null)
      {
        // The type filter is copied into a new array, so the copy and its peer do not share one
        // array object.
        _types = new SharedInstanceDataType[peer._types.Length];
        peer._types.CopyTo(_types, 0);
      }
      _tables = peer._tables;
    }
    #endregion
    #region Generic ICloneable implementation

    public override ITable ConstructCopy()
    {
      return new SharedInstanceData(this);
    }
    #endregion
    #region ISharedInstanceData implementation

    [CanBeNull] public ISharedTables ISharedTables { get { return _tables; } }

    [CanBeNull] public SharedTables SharedTables
    {
      get { return _tables; }
      internal set
      {
        _tables = value;
      }
    }

    // The manager is the SharedTables object (Core.Db.Database's Table asks for it).
    [CanBeNull] public override TableManager Manager => _tables;
    /// <summary>
    /// The key is the type's string form, "|", then the code: a type whose string is "X" and code
    /// "abc" give "X|abc", and the type-level overloads with an empty code give "X|".
    /// </summary>
    [NotNull] public static string ComposeUniqueID(SharedInstanceDataType type, string code)
    {
      return SharedInstanceDataTypes.EnumToString(type) + "|" + code;
    }
    public bool Lock(SharedInstanceDataType type, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
    {
      // lockedBy starts as an empty array so it is set even when there is no SharedTables and the
      // call returns false.
      lockedBy = new string[0];
      return SharedTables != null && SharedTables.SharedLocks.Lock("SID", ComposeUniqueID(type, code), lockType, owner, out lockedBy);
    }
    public bool IsLocked(SharedInstanceDataType type, string code, LockTypeEnum minLockType)
    {
      return SharedTables != null && SharedTables.SharedLocks.IsLocked("SID",
                                                                       ComposeUniqueID(type, code),
                                                                       minLockType);
    }
    public bool Unlock(SharedInstanceDataType type, string code)
    {
      return SharedTables != null && SharedTables.SharedLocks.Unlock("SID", ComposeUniqueID(type, code));
    }
    /// <summary>
    /// The type-level lock uses an empty code, so its key "TYPE|" is separate from every per-code
    /// key of that type.
    /// </summary>
    public bool Lock(SharedInstanceDataType type, LockTypeEnum lockType, string owner, out string[] lockedBy)
    {
      return Lock(type, "", lockType, owner, out lockedBy);
    }
    public bool IsLocked(SharedInstanceDataType type, LockTypeEnum minLockType)
    {
      return IsLocked(type, "", minLockType);
    }
    public bool Unlock(SharedInstanceDataType type)
    {
      return Unlock(type, "");
    }
    public bool SetTypes([CanBeNull] IEnumerable<string> types)
    {
      // Converts each string with StringToEnum, using Unknown as the fallback, and stores the
      // result in _types, which GetFilterConditions then uses to limit the type column.
      return IDbUtils.StringsToTypes(types, SharedInstanceDataTypes.StringToEnum, SharedInstanceDataType.Unknown, out _types);
    }
    [NotNull] public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      var retVal = base.GetFilterConditions(filterLevel);
      // Restricts column 1 (type) to the string forms of the types chosen by SetTypes.
      AddTypesToWhere(filterLevel, 1, _types, SharedInstanceDataTypes.EnumToString, retVal);
      return retVal;
    }
    /// <summary>
    /// For derived classes, provides specific query conditions.
    /// </summary>
    /// <param name="type">Type being accessed</param>
    /// <param name="code">Code being accessed, if any; leave as null if not to compare code column</param>
    /// <returns>Return query condition, taking account of DB filter describing tenant/instance visibility.</returns>
    protected override WhereConditions GetWhereConditions(SharedInstanceDataType type, string code)
    {
      // Unknown is rejected because queries need a concrete type string to match column 1.
      if(type == SharedInstanceDataType.Unknown)
        throw new Exception("May not pass unknown for type");
      // Calls the base version rather than this class's override, so a type list set by SetTypes
      // does not narrow a query for one explicit type.
      var whereConditions = base.GetFilterConditions(FilterLevel);
      whereConditions.And(new WhereCondition(1, SharedInstanceDataTypes.EnumToString(type)));
      // A null code matches every code of the type; an empty string matches only the type-level
      // row that the short Add and Lock overloads use.
      if (code != null)
        whereConditions.And(new WhereCondition(2, code));
      return whereConditions;
    }
    public bool Add(SharedInstanceDataType type, XactDoc doc)
    {
      return Add(type, "", "", doc);
    }
    public bool AddOrUpdate(bool? exists, SharedInstanceDataType type, XactDoc doc)
    {
      return AddOrUpdate(exists, type, "", "", doc);
    }
    [NotNull] public List<byte[]> GetList([CanBeNull] ObservableCollection<string> codes, SharedInstanceDataType type)
    {
      // The list stays empty when codes is null or the query fails, so callers cannot tell those
      // cases from "nothing found".
      var results = new List<byte[]>();
      if (codes != null)
      {
        var columns = new[] { 4 };
        List<string> codesList = new List<string>(codes);

        WhereConditions whereConditions = GetWhereConditions(type, null);
        // A single InList query on column 2 fetches every requested code at once; codes with no
        // row are left out, and the result is not matched up with the order of codes.
        whereConditions.And(new WhereCondition(2, WhereCondition.CompareTypeEnum.InList, codesList.ToArray()));

        DataRowCollection rows;
        if (GetDataRows(columns, whereConditions, null, out rows))
        {
          foreach (DataRow row in rows)
          {
            if (row != null)
            {
              var bytes = GetColumnAsBlob(4, row);
              if (bytes != null)
                results.Add(bytes);
            }
          }
        }
      }
      return results;
    }
    [CanBeNull]
    public XactDoc[] GetAll(SharedInstanceDataType type)
    {
      // Only column 4 is fetched, since each row is turned into a document.
      var columns = new[] { 4 };

      DataRowCollection rows ;
      if (!GetDataRows(columns, GetWhereConditions(type, null), null, out rows))
        return null;

      var results = new List<XactDoc>();
      foreach (DataRow row in rows)
      {
        XactDoc doc;
        if (!GetDocFromDataRow(row, out doc))
          return null;
        results.Add(doc);
      }
      return results.ToArray();
    }
    /// <summary>
    ///   <para>
    ///     Get back the data desc column and the data column.
    ///   </para>
    /// </summary>
    /// <param name="type">The data type.</param>
    /// <param name="code">The data code.</param>
    /// <param name="desc">(Output) The data desc.</param>
    /// <param name="bytes">(Output) The data data.</param>
    /// <returns>True on success, false on errors or if nothing found.</returns>
    public override bool Get(SharedInstanceDataType type, string code, out string desc, out byte[] bytes)
    {
      var columns = new[] { 3, 4 };
      DataRowCollection rows;
      if (GetDataRows(columns, GetWhereConditions(type, code), null, out rows))
      {
        if (rows.Count > 0)
        {
          // Only the first returned row is read, even if the filter matches more than one.
          var copy = rows[0];
          if (copy != null)
          {
            desc = GetColumnAsString(3, copy);
            bytes = GetColumnAsBlob(4, copy);
            return true;
          }
        }
      }
      desc = null;
      bytes = null;
      return false;
    }
    public bool Add(SharedInstanceDataType type, string code, string desc, byte[] bytes)
    {
      return Add(SharedInstanceDataTypes.EnumToString(type), code, desc, bytes);
    }
    public bool Add(SharedInstanceDataType type, string code, string desc, XactDoc doc)
    {
      return Add(SharedInstanceDataTypes.EnumToString(type), code, desc, doc);
    }
    public bool AddOrUpdate(bool? exists, SharedInstanceDataType type, string code, string desc, XactDoc doc)
    {
      // Passes the type both as an enum and as its string form to the base AddOrUpdate.
      return AddOrUpdate(exists, type, SharedInstanceDataTypes.EnumToString(type), code, desc, doc);
    }
    public List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type)
    {
      return GetSelectionItems(type, false);
    }
    private bool RowToItem([NotNull] DataRow row, bool includeDocs, out SharedInstanceDataSelectionItem item)
    {
      // Code and description are always filled; the call fails only when includeDocs is set and
      // the document in column 4 cannot be read.
      item = new SharedInstanceDataSelectionItem();
      item.Code = GetColumnAsString(2, row);
      item.Desc = GetColumnAsString(3, row);
      if (includeDocs)
      {
        XactDoc doc;
        if (!GetDocFromDataRow(row, out doc))
          return false;
        item.Doc = doc;
      }
      return true;
    }
    public List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type, bool includeDocs)
    {
      var columns = new List<int> { 2, 3 };
      // Column 4 is fetched only when documents are wanted, since RowToItem reads it only then.
      if (includeDocs)
        columns.Add(4);
      // Items come back ordered by the code column.
      var sortBy = new[] { new OrderBy(2, false) };
      DataRowCollection rows;
      if (GetDataRows(columns.ToArray(), GetWhereConditions(type, null), sortBy, out rows))
      {
        var results = new List<SharedInstanceDataSelectionItem>();
        foreach (DataRow row in rows)
        {
          if (row != null)
          {
            SharedInstanceDataSelectionItem item;
            if (!RowToItem(row, includeDocs, out item))
              return null;
            results.Add(item);
          }
        }
        return results;
      }
      return null;
    }
    /// <summary>Gets the doc for the specified row; the doc was saved using the vanilla algorithms for compression.</summary>
    /// <param name="row">Data row returned from the data container.</param>
    /// <param name="doc">The output doc.</param>
    /// <returns>True on success, false on errors or if the comp version doesn't match.</returns>
    // ReSharper disable ReturnTypeCanBeNotNullable
    public bool GetDocFromDataRow([CanBeNull] DataRow row, out XactDoc doc)
    {
      // compVerMismatch starts true, so a null row, which skips decompression, also sets doc to
      // null and returns false.
      bool compVerMismatch = true;
      doc = new XactDoc();
      bool retVal = row != null && GetDecompressedDocFromRow(4, row, doc, out compVerMismatch);
      if (compVerMismatch)
        doc = null;
      return retVal;
    }
    // ReSharper restore ReturnTypeCanBeNotNullable
    #endregion
    #region ISharedInstanceDataAsync Members
    public void GetAsync(SharedInstanceDataType instanceType, [NotNull] Action<bool, byte[]> onComplete)
    {
      byte[] bytes;
      // Uses the base class's type-only Get overload.
      bool retVal = Get(instanceType, out bytes);
      onComplete(retVal, bytes);
    }
    public void GetAsync(SharedInstanceDataType type, string code, [NotNull] Action<bool, string, byte[]> onComplete)
    {
      byte[] bytes;
      string desc;
      bool retVal = Get(type, code, out desc, out bytes);
      onComplete(retVal, desc, bytes);
    }
    /// <summary>
    /// Unlike GetList, this runs one Get per code, so results follow the order of docCodes; failed
    /// or empty lookups are skipped and onComplete may be null.
    /// </summary>
    public void GetListAsync([CanBeNull] ObservableCollection<string> docCodes, SharedInstanceDataType type, Action<ObservableCollection<byte[]>> onComplete)
    {
      var retVal = new ObservableCollection<byte[]>();
      if (docCodes != null)
      {
        foreach (var key in docCodes)
        {
          string desc;
          byte[] bytes;
          if (Get(type, key, out desc, out bytes))
          {
            if (bytes != null)
              retVal.Add(bytes);
          }
        }
      }
      if (onComplete != null)
        onComplete(retVal);
    }
    public void GetSelectionItemsAsync(SharedInstanceDataType type, [NotNull] Action<ObservableCollection<SharedInstanceDataSelectionItem>> completionCallback)
    {
      GetSelectionItemsAsync(type, false, completionCallback);
    }
    public void GetSelectionItemsAsync(SharedInstanceDataType type, bool includeDocs, [NotNull] Action<ObservableCollection<SharedInstanceDataSelectionItem>> completionCallback)
    {
      // GetSelectionItems can return null, and the ObservableCollection constructor throws on
      // null. A failed query reaches the callback as a null collection.
      var items = GetSelectionItems(type, includeDocs);
      // A failed query reaches the callback as null, while an empty query gives an empty
      // collection.
      var itemCollection = items == null ? null : new ObservableCollection<SharedInstanceDataSelectionItem>(items);
      completionCallback(itemCollection);
    }
    public void AddAsync(SharedInstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool> onComplete)
    {
      var rv = Add(type, code, desc, bytes);
      if (onComplete != null)
        onComplete(rv);
    }
    public void UpdateAsync(SharedInstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool> onComplete)
    {
      var rv = Update(type, code, desc, bytes);
      if (onComplete != null)
        onComplete(rv);
    }
    public void UpdateAllAsync(SharedInstanceDataType type, [NotNull] IList<SharedInstanceDataSelectionItem> updateItems, [CanBeNull] Action<bool> onComplete)
    {
      // Every item is attempted even after one fails; result is the AND of all outcomes, so an
      // empty list reports true.
      int count = updateItems.Count;
      bool result = true;
      for (int i = 0; i < count; ++i)
      {
        var item = updateItems[i];
        // &= does not short-circuit, so UpdateCompressedDoc still runs for items after a failure.
        result &= UpdateCompressedDoc(type, item.Code, item.Desc, item.DocBytes);
      }
      SysAction.RunAction(onComplete, result);
    }

    public void AddIfNotCodeExistsAsync(SharedInstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool, bool> onComplete)
    {
      // The callback gets whether the code already existed and whether a new row was added; when
      // it existed, nothing is written and the second value is false.
      var alreadyExisted = Exists(type, code);
      bool returnValue = false;
      if (!alreadyExisted)
      {
        returnValue = Add(type, code, desc, bytes);
      }
      if (onComplete != null)
        onComplete(alreadyExisted, returnValue);
    }
    public void DeleteAsync(SharedInstanceDataType type, string code, [CanBeNull] Action<bool> onComplete)
    {
      var rv = Delete(type, code);
      SysAction.RunAction(onComplete, rv);
    }
    public void ExistsAsync(SharedInstanceDataType type, string code, [CanBeNull] Action<bool> onComplete)
    {
      var rv = Exists(type, code);
      if (onComplete != null)
        onComplete(rv);
    }
    public void AddOrUpdateAsync(bool? exists, SharedInstanceDataType type, string code, string desc, byte[] bytes, Action<bool> onComplete)
    {
      // A null exists triggers an Exists query; false then means Add and true means Update.
      if (!exists.HasValue)
      {
        var rv = Exists(type, code);
        exists = rv;
      }
      bool updated = exists == false ? Add(type, code, desc, bytes) : Update(type, code, desc, bytes);
      if (onComplete != null)
        onComplete(updated);
    }
    public void LockAsync(SharedInstanceDataType type, LockTypeEnum lockType, [CanBeNull] string owner, [NotNull] Action<bool, ObservableCollection<string>> onComplete)
    {
      string[] lockedBy;
      bool rv = Lock(type, lockType, owner, out lockedBy);
      // A null lockedBy reaches the callback as a null collection rather than an empty one.
      onComplete(rv, lockedBy == null ?
        null : new ObservableCollection<string>(lockedBy));
    }
    public void IsLockedAsync(SharedInstanceDataType type, LockTypeEnum minLockType, [NotNull] Action<bool> onComplete)
    {
      onComplete(IsLocked(type, minLockType));
    }
    public void UnlockAsync(SharedInstanceDataType type, [NotNull] Action<bool> onComplete)
    {
      onComplete(Unlock(type));
    }
    #endregion
    #region Versioning

    public override PreWriteDataRow GetPreWriteFunctionForUpdate()
    {
      // Updates run PreWriteCheckVersion on each row before it is written.
      return PreWriteCheckVersion;
    }

    private PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason)
    {
      // The base filter-column check runs first; any result other than Continue is returned
      // unchanged.
      var resultEnum = PreWriteChangeFilterColumns(row, out reason);
      if (resultEnum != PreWriteResultEnum.Continue)
        return resultEnum;

      reason = "";
      if (IsVersionedRow(row))
      {
        SharedInstanceDataRecord oldData;
        // if we have no stored old data, lookup the existing value
        if (!VersionedData.TryGetValue(GetRowKey(row), out oldData))
        {
          // see if the existing version should be kept
          oldData = GetExistingData(row);
          if (oldData != null && ShouldKeepOldVersion(row, oldData))
          {
            // existing value is kept, so skip the write
            return PreWriteResultEnum.Skip;
          }
        }
        // if we have stored old data, see if we need to write the old version back
        else if (ShouldKeepOldVersion(row, oldData)  && WriteOldData(oldData))
        {
          // old value has been written back, so skip the write
          return PreWriteResultEnum.Skip;
        }
      }
      return PreWriteResultEnum.Continue;
    }

    /// <summary>
    /// Before an import deletes a versioned row, its stored type, code, description and document
    /// are kept in VersionedData so PreWriteCheckVersion can restore the newer version.
    /// </summary>
    protected override void PreImportDelete(DataRow row)
    {
      if (IsVersionedRow(row))
      {
        var oldData = GetExistingData(row);
        if (oldData != null)
        {
          var key = GetRowKey(row);
          // A second capture for the same key replaces the first.
          if (VersionedData.ContainsKey(key))
            VersionedData[key] = oldData; // should never happen
          else
            VersionedData.Add(key, oldData);
        }
      }
    }

    private Dictionary<string, SharedInstanceDataRecord> VersionedData
    {
      get
      {
        return _versionedData ?? (_versionedData = new Dictionary<string, SharedInstanceDataRecord>());
      }
    }

    private bool IsVersionedRow(DataRow row)
    {
      // Only ThrSchema and ThrSvgCode rows take part in version checks; the type is read from
      // column 1 of the row being written.
      var type = SharedInstanceDataTypes.StringToEnum(GetColumnAsString(1, row, false));
      switch (type)
      {
        case SharedInstanceDataType.ThrSchema:
        case SharedInstanceDataType.ThrSvgCode:
          return true;
        default:
          return false;
      }
    }

    private string GetRowKey(DataRow row)
    {
      // The key has the same "TYPE|code" form as ComposeUniqueID, built from columns 1 and 2 of
      // the row.
      return ComposeUniqueID(SharedInstanceDataTypes.StringToEnum(GetColumnAsString(1, row, false)),
           GetColumnAsString(2, row, false));
    }

    /// <summary>
    /// Holds a stored row's values so WriteOldData can add it back unchanged.
    /// </summary>
    private class SharedInstanceDataRecord
    {
      internal SharedInstanceDataType Type;
      internal string Code;
      internal string Desc;
      internal XactDoc Data;
    }

    private SharedInstanceDataRecord GetExistingData(DataRow row)
    {
      var type = SharedInstanceDataTypes.StringToEnum(GetColumnAsString(1, row, false));

      var code = GetColumnAsString(2, row, false);
      string desc;
      XactDoc doc;
      // Returns null when no stored row matches the type and code.
      if (Get(type, code, out desc, out doc))
        return new SharedInstanceDataRecord { Type = type, Code = code, Desc = desc, Data = doc };

      return null;
    }

    private bool ShouldKeepOldVersionData(DataRow newRow, SharedInstanceDataRecord oldRec)
    {
      bool shouldKeep;
      var oldDoc = new VersionDataDoc();
      var newDoc = new VersionDataDoc();
      // If ShouldKeepOldData already decided, its answer is used; otherwise both documents are
      // loaded and the old one wins only with a strictly later LastModified, so equal times let
      // the new row through.
      if (ShouldKeepOldData(newRow, oldRec, oldDoc, newDoc, out shouldKeep))
        return shouldKeep;
      return oldDoc.LastModified > newDoc.LastModified;
    }

    /// <summary>
    /// Returns true when the decision is final, with returnValue as the answer: no stored document
    /// means write the new one; an empty or undecodable incoming blob means keep the old one. It
    /// returns false only after filling oldDoc and newDoc for the timestamp comparison.
    /// </summary>
    private bool ShouldKeepOldData(DataRow newRow, SharedInstanceDataRecord oldRec, [NotNull]XactDoc oldDoc, [NotNull] XactDoc newDoc, out bool returnValue)
    {
      // Reads the incoming compressed blob by the database name of column 4.
      var bytes = IDbUtils.ColumnAsBlob(newRow, GetColumnName(4, NameStyleEnum.Database));
      if (oldRec.Data != null)
      {
        if (bytes != null && bytes.Length > 0)
        {
          oldDoc.CloneReferenceFrom(oldRec.Data);
          // A new blob that fails to decompress is treated as a reason to keep the stored version.
          if (!DecompressDoc(newDoc, bytes, 4))
          {
            returnValue = true;
            return true;
          }
          returnValue = false;
          return false;
        }
        returnValue = true;
        return true;
      }
      returnValue = false;
      return true;
    }

    /// <summary>
    /// A null record means nothing to keep; only ThrSchema and ThrSvgCode records are compared.
    /// </summary>
    private bool ShouldKeepOldVersion(DataRow newRow, SharedInstanceDataRecord oldRec)
    {
      if (oldRec == null)
        return false;

      switch (oldRec.Type)
      {
        case SharedInstanceDataType.ThrSchema:
        case SharedInstanceDataType.ThrSvgCode:
          return ShouldKeepOldVersionData(newRow, oldRec);
        default:
          return false;
      }
    }

    private bool WriteOldData(SharedInstanceDataRecord rec)
    {
      // Uses Add, because the record was captured from a row that the import deletes.
      return Add(rec.Type, rec.Code, rec.Desc, rec.Data);
    }
    #endregion
  }
}
