/*
 * Profile table holding an id, application, code, folder and crc per row, with all rows cached in
 * a SharedRecs collection keyed by id. GetRecs fills the cache from the database on first use, and
 * ResetCache empties it so the next read reloads it. The cache is a per-object collection in
 * online builds and a static one otherwise. Before a row is written during an update,
 * PreWriteChangeCRC refreshes its crc column from a record built from that row.
 */
namespace Core.Db.Tables
{
  using Core.Data;
  using Core.Db.Database;
  using Core.Interface.IDatabase;
  using Core.Interface.ITables;
  using Core.Sys;
  using Core.Sys.NoRes;
  using System;
  using System.Data;
  using System.Linq;

  [Serializable]
  public class SharedProfile : SharedTable, ISharedProfile
  {
    [NotNull]
    public static TableLayout GetLayout()
    {
      if (_layout == null)
      {
        Column[] columns = new Column[] {
          new Column("id", Column.DataTypeEnum.Int, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.None),
          new Column("app", Column.DataTypeEnum.Int, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.None),
          new Column("code", Column.DataTypeEnum.String, true, 10, 0, false, true, null, StringCaseEnum.Lower, false),
          new Column("folder", Column.DataTypeEnum.String, true, 0x18, 0, false, true, null, "", false, false, false, StringCaseEnum.None),
          new Column("crc", Column.DataTypeEnum.Int, true, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.None),
          Column.LastUpdatedColumn("last_updated")
        };
        // Index i0 covers only the id column, the same key used by GetWhereConditions and the
        // cache.
        Index[] indices = new Index[] { new Index("i0", new Column[] { columns[0] }, true, true) };
        _layout = new TableLayout("shared_profiles", columns, indices);
      }
      return _layout;
    }

    public SharedProfile([CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(GetLayout(), database, tableOwner, sharedTables)
    {
    }

    public SharedProfile(SharedProfile table) : base(table)
    {
    }

    public override ITable ConstructCopy()
    {
      return new SharedProfile(this);
    }

    /// <summary>
    /// An id of -1 adds no condition, so the result matches every row; FillSharedRecs uses this to
    /// load the whole table.
    /// </summary>
    internal static WhereConditions GetWhereConditions(int id)
    {
      WhereConditions conditions = new WhereConditions();
      if (id != -1)
      {
        conditions.And(new WhereCondition(0, id));
      }
      return conditions;
    }

    /// <summary>
    /// Online builds use a cache owned by this object, while other builds share the static cache
    /// across all SharedProfile objects.
    /// </summary>
    SharedRecs SharecRecsCache
    {
      get
      {
        if (Core.Data.BuildType.Online == Jalterel.Core.Project.BuildOnlineEnum.Online)
        {
          return this._cache1;
        }
        return _cache;
      }
    }

    /// <summary>
    /// Fills the cache under its lock only when it is empty. The method still returns null when the
    /// table has no rows or the query failed, so callers cannot tell those cases apart.
    /// </summary>
    SharedRecs GetCache()
    {
      SharedRecs sharecRecsCache = this.SharecRecsCache;
      lock (sharecRecsCache)
      {
        if (sharecRecsCache.Count == 0)
        {
          this.FillSharedRecs(sharecRecsCache);
        }
      }
      if (sharecRecsCache.Count == 0)
      {
        return null;
      }
      return sharecRecsCache;
    }

    /// <summary>
    /// Clearing under the same lock as GetCache means the next GetCache call reloads from the
    /// database.
    /// </summary>
    public override void ResetCache()
    {
      SharedRecs sharecRecsCache = this.SharecRecsCache;
      lock (sharecRecsCache)
      {
        sharecRecsCache.Clear();
      }
    }

    public bool Exists(int id)
    {
      return (this.Count(GetWhereConditions(id), 1) > 0);
    }

    void FillRecordFromRow(SharedProfileRecord record, DataRow row)
    {
      record.ID = base.GetColumnAsInteger(0, row);
      record.Application = (ApplicationEnum) base.GetColumnAsInteger(1, row);
      record.Code = base.GetColumnAsString(2, row);
      record.Folder = base.GetColumnAsString(3, row);
      // The stored crc is passed to the record's TestCRC rather than assigned directly.
      record.TestCRC(base.GetColumnAsInteger(4, row));
    }

    public bool GetRecs(out SharedRecs recs)
    {
      recs = this.GetCache();
      return (recs != null);
    }

    /// <summary>
    /// Clears the collection first, so a failed query leaves it empty rather than stale. Rows are
    /// added keyed by their id.
    /// </summary>
    void FillSharedRecs(SharedRecs recs)
    {
      int[] selectColumns = new int[] { 0, 1, 2, 3, 4 };
      recs.Clear();
      if (this.GetDataRows(selectColumns, GetWhereConditions(-1), null, out DataRowCollection rows))
      {
        foreach (DataRow row in rows)
        {
          SharedProfileRecord record = new SharedProfileRecord();
          this.FillRecordFromRow(record, row);
          recs.Add(record.ID, record);
        }
      }
    }

    bool Add(SharedProfileRecord record)
    {
      ColumnValue[] values = new ColumnValue[] { new ColumnValue(0, record.ID), new ColumnValue(1, record.Application), new ColumnValue(2, record.Code), new ColumnValue(3, record.Folder), new ColumnValue(4, record.CRC) };
      return base.Insert(values);
    }

    /// <summary>
    /// A null exists triggers a database lookup. True or false skips the lookup and chooses update
    /// or insert directly.
    /// </summary>
    public bool AddOrUpdate(bool? exists, SharedProfileRecord record)
    {
      if (!exists.HasValue)
      {
        exists = this.Exists(record.ID);
      }
      if (!exists.Value)
      {
        return this.Add(record);
      }
      return this.Update(record.ID, record);
    }

    /// <summary>
    /// All five columns, including id, are overwritten in rows matching id. The call succeeds when
    /// at least one row changes.
    /// </summary>
    public bool Update(int id, SharedProfileRecord record)
    {
      ColumnValue[] values = new ColumnValue[] { new ColumnValue(0, record.ID), new ColumnValue(1, record.Application), new ColumnValue(2, record.Code), new ColumnValue(3, record.Folder), new ColumnValue(4, record.CRC) };
      return (this.Update(values, GetWhereConditions(id), true, null, null) > 0);
    }

    public override PreWriteDataRow GetPreWriteFunctionForUpdate()
    {
      return new PreWriteDataRow(this.PreWriteChangeCRC);
    }

    /// <summary>
    /// After the base filter check returns Continue, the row is read into a record and the record's
    /// CRC is written back into the crc column. The stored crc therefore reflects what the record
    /// reports for the row's current fields.
    /// </summary>
    PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
    {
      PreWriteResultEnum enum2 = base.PreWriteChangeFilterColumns(row, out reason);
      if (enum2 != PreWriteResultEnum.Continue)
      {
        return enum2;
      }
      reason = "";
      SharedProfileRecord record = new SharedProfileRecord();
      this.FillRecordFromRow(record, row);
      base.SetColumnValue(row, 4, record.CRC);
      return PreWriteResultEnum.Continue;
    }

    private readonly SharedRecs _cache1 = new SharedRecs();
    private static TableLayout _layout;
    private static readonly SharedRecs _cache = new SharedRecs();
  }
}
