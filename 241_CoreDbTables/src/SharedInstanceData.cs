/*
 * Stores per-instance shared records keyed by type and code, with each row holding a description
 * and a compressed document blob. Reads and writes go through type/code where conditions built by
 * GetWhereConditions, which also adds the base filter conditions. Database version numbers are
 * kept as Version rows whose description column holds the number. During import, PreImportDelete
 * snapshots existing versioned rows into VersionedData before they are deleted, and
 * PreWriteCheckVersion later consults that snapshot to decide whether the old Version row is
 * written back.
 */
namespace Core.Db.Tables
{
  using Core.Db.Database;
  using Core.Interface.IDatabase;
  using Core.Interface.ITables;
  using Core.Sys;
  using Core.Sys.NoRes;
  using Core.Sys.Zip;
  using Core.Sys.XactDocs;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;

  [Serializable]
  public class SharedInstanceData : BaseInstanceData<SharedInstanceDataType>, ISharedInstanceData
  {
    /// <summary>
    /// The layout is built on the first call and cached in the static field, so later calls return
    /// the same instance.
    /// </summary>
    [NotNull]
    public static TableLayout GetLayout()
    {
      TableLayout layout = _layout;
      if (layout == null)
      {
        return _layout = CreateTableLayout();
      }
      return layout;
    }

    [NotNull]
    static TableLayout CreateTableLayout()
    {
      // The final column order is instance, type, code, description, data, last_updated. Methods
      // in this class address columns by these positions (1 type, 2 code, 3 description, 4 data),
      // so reordering breaks them.
      Column[] columnArray1 = new Column[6];
      columnArray1[0] = new Column("instance", Column.DataTypeEnum.Int, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.None);
      Column[] columnArray2 = new Column[] { new Column("type", Column.DataTypeEnum.String, false, 0x20, 0, false, true, null, StringCaseEnum.Upper, true), new Column("code", Column.DataTypeEnum.String, false, 0x40, 0, false, true, null, "", false, false, false, StringCaseEnum.None), new Column("description", Column.DataTypeEnum.String, true, 0x100, 0, false, true, null, "", false, false, false, StringCaseEnum.None), Column.XactDocColumn("data", true, 0x200000), Column.LastUpdatedColumn("last_updated") };
      columnArray1[1] = columnArray2[0];
      columnArray1[2] = columnArray2[1];
      columnArray1[3] = columnArray2[2];
      columnArray1[4] = columnArray2[3];
      columnArray1[5] = columnArray2[4];
      Column[] columns = columnArray1;
      // Index i0 covers instance, type and code, the same fields that identify a row in
      // GetWhereConditions and GetRowKey.
      Index[] indices = new Index[] { new Index("i0", new Column[] { columns[0], columns[1], columns[2] }, true, true) };
      return new TableLayout("shared_instance_data", columns, indices);
    }

    /// <summary>
    /// sharedTables is dereferenced to pass its Instance to the base, so it must not be null.
    /// </summary>
    public SharedInstanceData([CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(GetLayout(), database, tableOwner, sharedTables.Instance)
    {
      this._sharedTables = sharedTables;
    }

    public SharedInstanceData([NotNull] SharedInstanceData peer) : base(peer)
    {
      // The type filter array is copied into a new array, so changing the copy's types does not
      // alter the peer's array.
      if (peer._types != null)
      {
        base._types = new SharedInstanceDataType[peer._types.Length];
        peer._types.CopyTo(base._types, 0);
      }
      this._sharedTables = peer._sharedTables;
    }

    public override ITable ConstructCopy()
    {
      return new SharedInstanceData(this);
    }

    [CanBeNull]
    internal SharedTables SharedTables
    {
      set
      {
        this._sharedTables = value;
      }
    }

    [CanBeNull]
    public override TableManager Manager
    {
      get
      {
        return this._sharedTables;
      }
    }

    /// <summary>
    /// Matches the position of the type column in the layout.
    /// </summary>
    public int TypeColumn
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// Joins the type's string form and the code with a bar, giving the key used for VersionedData.
    /// </summary>
    [NotNull]
    public static string ComposeUniqueID(SharedInstanceDataType type, string code)
    {
      return SharedInstanceDataTypes.EnumToString(type) + "|" + code;
    }

    public bool SetTypes([CanBeNull] IEnumerable<string> types)
    {
      return IDbUtils.StringsToTypes<SharedInstanceDataType>(types, new IDbUtils.StringToTypeHandler<SharedInstanceDataType>(SharedInstanceDataTypes.StringToEnum), SharedInstanceDataType.Unknown, ref base._types);
    }

    public List<string> GetTypes()
    {
      return IDbUtils.TypesToStrings<SharedInstanceDataType>(base._types, new IDbUtils.TypeToStringHandler<SharedInstanceDataType>(SharedInstanceDataTypes.EnumToString));
    }

    public bool FilterToTypeDuringImport { get; set; }

    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      WhereConditions filterConditions = base.GetFilterConditions(filterLevel);
      Table.AddTypesToWhere<SharedInstanceDataType>(filterLevel, 1, base._types, new IDbUtils.TypeToStringHandler<SharedInstanceDataType>(SharedInstanceDataTypes.EnumToString), filterConditions);
      return filterConditions;
    }

    /// <summary>
    /// A null code leaves out the code condition, so all rows of the type match; GetSelectionItems
    /// relies on this.
    /// </summary>
    protected override WhereConditions GetWhereConditions(SharedInstanceDataType type, string code)
    {
      if (type == SharedInstanceDataType.Unknown)
      {
        throw new Exception("May not pass unknown for type");
      }
      WhereConditions filterConditions = base.GetFilterConditions(base.FilterLevel);
      filterConditions.And(new WhereCondition(1, SharedInstanceDataTypes.EnumToString(type)));
      if (code != null)
      {
        filterConditions.And(new WhereCondition(2, code));
      }
      return filterConditions;
    }

    /// <summary>
    /// The version number is stored as text in the description column. If the stored value parses
    /// and is not lower than the new one, nothing is written. For example, stored "7" with version
    /// 5 returns true unchanged, while version 9 rewrites it to "9" and succeeds only if exactly
    /// one row is updated. A stored value that does not parse is overwritten. When no row is found
    /// or the query fails, a new Version row is inserted.
    /// </summary>
    internal bool AddOrUpdateDatabaseVersion(string code, int version)
    {
      int[] selectColumns = new int[] { 3 };
      WhereConditions whereConditions = this.GetWhereConditions(SharedInstanceDataType.Version, code);
      if ((this.GetDataRows(selectColumns, whereConditions, null, out DataRowCollection rows) && (rows != null)) && (rows.Count != 0))
      {
        if (int.TryParse(base.GetColumnAsString(3, rows[0]), out int storedVersion) && (version <= storedVersion))
        {
          return true;
        }
        ColumnValue[] values = new ColumnValue[] { new ColumnValue(3, version.ToString()) };
        return (this.Update(values, whereConditions, false, null, null) == 1);
      }
      ColumnValue[] valueArray2 = new ColumnValue[] { new ColumnValue(0, base.Instance), new ColumnValue(1, SharedInstanceDataTypes.EnumToString(SharedInstanceDataType.Version)), new ColumnValue(2, code), new ColumnValue(3, version.ToString()) };
      bool autoIncrement = false;
      string columnName = string.Empty;
      int modelNo = 0;
      return base.Insert(valueArray2, ref autoIncrement, ref columnName, false, ref modelNo, null, false);
    }

    /// <summary>
    /// Only the first matching row is read; the blob is returned raw, without decompression.
    /// </summary>
    public override bool Get(SharedInstanceDataType type, string code, out string desc, out byte[] bytes)
    {
      int[] selectColumns = new int[] { 3, 4 };
      if (((this.GetDataRows(selectColumns, this.GetWhereConditions(type, code), null, out DataRowCollection rows) && (rows != null)) && (rows.Count > 0)) && (rows[0] != null))
      {
        desc = base.GetColumnAsString(3, rows[0]);
        bytes = base.GetColumnAsBlob(4, rows[0]);
        return true;
      }
      desc = null;
      bytes = null;
      return false;
    }

    public bool Add(SharedInstanceDataType type, string code, string desc, XactDoc doc)
    {
      return this.Add(SharedInstanceDataTypes.EnumToString(type), code, desc, doc);
    }

    public List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type)
    {
      return this.GetSelectionItems(type, false);
    }

    /// <summary>
    /// Returns false only when a document was requested and could not be read.
    /// </summary>
    bool RowToItem([NotNull] DataRow row, bool includeDocs, out SharedInstanceDataSelectionItem item)
    {
      item = new SharedInstanceDataSelectionItem();
      item.Code = base.GetColumnAsString(2, row);
      item.Desc = base.GetColumnAsString(3, row);
      if (includeDocs)
      {
        XactDoc doc;
        if (!this.GetDocFromDataRow(row, out doc))
        {
          return false;
        }
        item.Doc = doc;
      }
      return true;
    }

    /// <summary>
    /// Returns null if the query fails or if any requested document cannot be read. Null rows are
    /// skipped, and an empty list means no rows of that type exist.
    /// </summary>
    public List<SharedInstanceDataSelectionItem> GetSelectionItems(SharedInstanceDataType type, bool includeDocs)
    {
      List<int> columns = new List<int> {
        2,
        3
      };
      if (includeDocs)
      {
        columns.Add(4);
      }
      // Rows are ordered on the code column.
      OrderBy[] orderBys = new OrderBy[] { new OrderBy(2, false) };
      if (!this.GetDataRows(columns.ToArray(), this.GetWhereConditions(type, null), orderBys, out DataRowCollection rows))
      {
        return null;
      }
      List<SharedInstanceDataSelectionItem> items = new List<SharedInstanceDataSelectionItem>();
      foreach (DataRow row in rows)
      {
        if (row == null)
        {
          continue;
        }
        SharedInstanceDataSelectionItem item;
        if (!this.RowToItem(row, includeDocs, out item))
        {
          return null;
        }
        items.Add(item);
      }
      return items;
    }

    /// <summary>
    /// mightBeUncompressedTextFile starts as true, so a null row yields false with a null doc. A
    /// successful read can also end with a null doc when the helper leaves the flag set.
    /// </summary>
    public bool GetDocFromDataRow([CanBeNull] DataRow row, out XactDoc doc)
    {
      bool mightBeUncompressedTextFile = true;
      doc = new XactDoc();
      bool readOk = (row != null) && base.GetDecompressedDocFromRow(4, row, doc, out mightBeUncompressedTextFile);
      if (mightBeUncompressedTextFile)
      {
        doc = null;
      }
      return readOk;
    }

    /// <summary>
    /// Only layout version 4 with updateLayout set has work to do: it makes the type column
    /// not-null. When descriptionsOnly is given, the description of that change is added to the
    /// list instead of applying it.
    /// </summary>
    public override bool UpdateLayout(int layoutVersion, bool updateLayout, [CanBeNull] List<string> descriptionsOnly, out string reason)
    {
      reason = null;
      if ((layoutVersion == 4) && updateLayout)
      {
        int[] columns = new int[] { 1 };
        if (descriptionsOnly != null)
        {
          descriptionsOnly.Add(base.FixNotNullDescription(columns));
        }
        else if (!base.FixNotNull(columns, out reason))
        {
          return false;
        }
      }
      return true;
    }

    public override PreWriteDataRow GetPreWriteFunctionForUpdate()
    {
      return new PreWriteDataRow(this.PreWriteCheckVersion);
    }

    /// <summary>
    /// The base filter-column check runs first, and any result other than Continue is returned
    /// unchanged. For a versioned row with a snapshot from PreImportDelete, the old record is
    /// written back when ShouldKeepOldVersion allows it, and the method returns Proceed. Without a
    /// snapshot, the currently stored data is looked up, and a keepable record also returns
    /// Proceed. Every other case returns Continue.
    /// </summary>
    PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason)
    {
      PreWriteResultEnum enum2 = base.PreWriteChangeFilterColumns(row, out reason);
      if (enum2 != PreWriteResultEnum.Continue)
      {
        return enum2;
      }
      reason = "";
      if (this.IsVersionedRow(row))
      {
        if (this.VersionedData.TryGetValue(this.GetRowKey(row), out SharedInstanceDataRecord oldRec))
        {
          if (this.ShouldKeepOldVersion(row, oldRec) && this.WriteOldData(oldRec))
          {
            return PreWriteResultEnum.Proceed;
          }
          return PreWriteResultEnum.Continue;
        }
        oldRec = this.GetExistingData(row);
        if ((oldRec != null) && this.ShouldKeepOldVersion(row, oldRec))
        {
          return PreWriteResultEnum.Proceed;
        }
      }
      return PreWriteResultEnum.Continue;
    }

    /// <summary>
    /// The current stored record is saved before the import deletes it, replacing any earlier
    /// snapshot under the same type|code key.
    /// </summary>
    protected override void PreImportDelete(DataRow row)
    {
      if (this.IsVersionedRow(row))
      {
        SharedInstanceDataRecord record3 = this.GetExistingData(row);
        if (record3 != null)
        {
          string rowKey = this.GetRowKey(row);
          if (this.VersionedData.ContainsKey(rowKey))
          {
            this.VersionedData[rowKey] = record3;
          }
          else
          {
            this.VersionedData.Add(rowKey, record3);
          }
        }
      }
    }

    /// <summary>
    /// Created on first use and kept for the table object's lifetime, so snapshots persist across
    /// rows of one import.
    /// </summary>
    Dictionary<string, SharedInstanceDataRecord> VersionedData
    {
      get
      {
        if (this._versionedData == null)
        {
          this._versionedData = new Dictionary<string, SharedInstanceDataRecord>();
        }
        return this._versionedData;
      }
    }

    /// <summary>
    /// Version, RulesSummaryState and RulesSystemState are the versioned types; all others are not.
    /// </summary>
    private bool IsVersionedRow(DataRow row)
    {
      SharedInstanceDataType type = SharedInstanceDataTypes.StringToEnum(base.GetColumnAsString(1, row, false));
      if ((type != SharedInstanceDataType.RulesSummaryState) && (type != SharedInstanceDataType.RulesSystemState))
      {
        return (type == SharedInstanceDataType.Version);
      }
      return true;
    }

    private string GetRowKey(DataRow row)
    {
      return ComposeUniqueID(SharedInstanceDataTypes.StringToEnum(base.GetColumnAsString(1, row, false)), base.GetColumnAsString(2, row, false));
    }

    private SharedInstanceDataRecord GetExistingData(DataRow row)
    {
      SharedInstanceDataType type = SharedInstanceDataTypes.StringToEnum(base.GetColumnAsString(1, row, false));
      string code = base.GetColumnAsString(2, row, false);
      if (this.Get(type, code, out string str, out XactDoc doc))
      {
        return new SharedInstanceDataRecord { 
          Type = type,
          Code = code,
          Desc = str,
          Data = doc
        };
      }
      return null;
    }

    /// <summary>
    /// Only Version records are kept. The rules state types and all other types return false, and
    /// so does a null record.
    /// </summary>
    bool ShouldKeepOldVersion(DataRow newRow, SharedInstanceDataRecord oldRec)
    {
      if (oldRec == null)
      {
        return false;
      }
      switch (oldRec.Type)
      {
        case SharedInstanceDataType.RulesSummaryState:
        case SharedInstanceDataType.RulesSystemState:
          return false;
        case SharedInstanceDataType.Version:
          return true;
      }
      return false;
    }

    bool WriteOldData(SharedInstanceDataRecord rec)
    {
      return this.Add(rec.Type, rec.Code, rec.Desc, rec.Data);
    }

    /// <summary>
    /// Snapshots of versioned rows keyed by ComposeUniqueID, filled by PreImportDelete and read by
    /// PreWriteCheckVersion.
    /// </summary>
    private Dictionary<string, SharedInstanceDataRecord> _versionedData;
    private SharedTables _sharedTables;
    private static TableLayout _layout;

    /// <summary>
    /// Snapshot of a row's type, code, description and decoded document, used to write the row
    /// back.
    /// </summary>
    private class SharedInstanceDataRecord
    {
      internal SharedInstanceDataType Type;
      internal string Code;
      internal string Desc;
      internal XactDoc Data;
    }
  }
}
