using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Data;

namespace Core.Db.Tables {
  /////////////////////////////////////////////////////////////////////////////

  /// <summary>Implements audit table for back-end.
  /// </summary>
  [UsedImplicitly]
  [Serializable]
  public class Audit : CoreTable, IAudit {
    #region implementation
    #region private

    // columns
    private const int colInstance = 0;
    /// <summary>
    /// Column indexes must match the order of the columns array in GetLayout, since both indexes
    /// and filters pick columns by position.
    /// </summary>
    private const int colProfile  = 1;
    private const int colTable    = 2;
    private const int colType     = 3;
    private const int colModified = 4;


    // database lengths
    internal const int dbLengthInstance = 16;
    internal const int dbLengthTable = 32;
    internal const int dbLengthType = 64;

    #region database layout

    /// <summary>
    /// Built once on first use and shared by all Audit instances; the first-null check is not
    /// locked.
    /// </summary>
    private static TableLayout _layout;     // static cache of table layout

    /// <summary>Fetch table layout</summary>
    [NotNull]
    public static new TableLayout GetLayout() {
      // check for cached object
      if (_layout == null) {
        // create column array
        Column[] cols = new[] { // constants associated with column names
          new Column("instance", Column.DataTypeEnum.String, false, dbLengthInstance, 0, true, true, null, StringCaseEnum.Unknown),
          new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Unknown),
          new Column("table", Column.DataTypeEnum.String, false, dbLengthTable, 0, true, true, null, StringCaseEnum.Fixed),
          new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, true, true, null, StringCaseEnum.Fixed),
          new Column("modified", Column.DataTypeEnum.DateTime, true, 0, 0)
        };
        // i0 covers instance, profile, table and type, so there is at most one row per profile,
        // table and type within an instance; i1 and i2 are non-unique and serve queries by
        // modification time.
        Index[] ndxs = new[] {
          new Index("i0", new[] { cols[colInstance], cols[colProfile], cols[colTable], cols[colType] }, true, true),
          new Index("i1", new[] { cols[colInstance], cols[colModified] }, false, false),
          new Index("i2", new[] { cols[colInstance], cols[colProfile], cols[colModified] }, false, false),
        };

        // create layout
        _layout = new TableLayout("audit", cols, ndxs);
      }
      // return layout object
      return _layout;
    }

    #endregion
    
    #endregion
    #region ITable

    /// <summary>Constructor create a new table with given layout</summary>
    /// <param name="database">Database context</param>
    /// <param name="tableOwner">Sql table owner of this table</param>
    /// <param name="coreTables">Referenced core tables object</param>
    public Audit([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables) { }

    /// <summary>Constructor create a copy of given object.</summary>
    /// <param name="peer">The peer</param>
    public Audit([NotNull] Audit peer) : base(peer) { }

    /// <summary>Constructor provided for ITable interface</summary>
    /// <remarks>Call to this function should dispose self</remarks>
    [NotNull]
    public override ITable ConstructCopy() { return new Audit(this); }

    #endregion
    #region help

    /// <summary>Compose and return database filter-conditions object</summary>
    [NotNull]
    WhereConditions GetWhereConditions([CanBeNull] string[] instances, [CanBeNull] string profile
      , [CanBeNull] string table, [CanBeNull] string type, [CanBeNull] XWDateTime after) {
      // Every null argument leaves its column unfiltered, so passing all nulls matches every row
      // the base filter allows.
      var whereConds = GetFilterConditions();
      if (instances != null)                        // if instances specified
        whereConds.And(new WhereCondition(colInstance, WhereCondition.CompareTypeEnum.Equal, instances));
      if (profile != null)                              // if profile specified
        whereConds.And(new WhereCondition(colProfile, profile));
      if (table != null)                            // if table specified
        whereConds.And(new WhereCondition(colTable, table));
      if (type != null)                             // if type specified
        whereConds.And(new WhereCondition(colType, type));
      // The comparison is strictly greater than, so a row modified exactly at the given time is
      // excluded.
      if (after != null)                          // if after specified
        whereConds.And(new WhereCondition(colModified, WhereCondition.CompareTypeEnum.GreaterThan, after));
      return whereConds;
    }

    /// <summary>Compose and return database filter-conditions object for key</summary>
    [NotNull]
    WhereConditions GetWhereConditions([NotNull] AuditKey key)=> GetWhereConditions(key.Instance==null ? null : new[] { key.Instance }, key.Profile, key.Table, key.Type, null);

    /// <summary>Fetch columns array required to build request</summary>
    [NotNull]
    static int[] GetRecColumns() => new[] { colInstance, colProfile, colTable, colType, colModified };

    /// <summary>Convert row into new record object</summary>
    [NotNull]
    AuditRecord RowToRec([NotNull] DataRow row) => new AuditRecord {
      Instance = GetColumnAsString(colInstance, row), 
      Profile  = GetColumnAsString(colProfile, row), 
      Table    = GetColumnAsString(colTable, row), 
      Type     = GetColumnAsString(colType, row), 
      Modified = GetColumnAsXDateTime(colModified, row)
    };

    /// <summary>Fetch column-values array required to build request</summary>
    [NotNull]
    static ColumnValue[] GetColumnValuesFromRec([NotNull] AuditRecord rec) => new [] {
      new ColumnValue(colInstance, rec.Instance), 
      new ColumnValue(colProfile, rec.Profile), 
      new ColumnValue(colTable, rec.Table), 
      new ColumnValue(colType, rec.Type), 
      new ColumnValue(colModified, rec.Modified)
    };

    #endregion
    #region IAudit

    /// <summary>Check for current existence of the record defined by given key</summary>
    [Pure]
    public bool Exists([NotNull] AuditKey key) => Count(GetWhereConditions(key), -1) > 0;

    /// <summary>Get and return records in list defined by given key parameters</summary>
    /// <remarks>If after is null, records are not filtered by modification time</remarks>
    public bool GetRecs([CanBeNull] string[] instances, [CanBeNull] string profile
      , [CanBeNull] string table, [CanBeNull] string type, [CanBeNull] XWDateTime after, [CanBeNull] out List<AuditRecord> recs) {
      // On failure recs stays null; on success it is a list that may be empty.
      recs = null;                                      // default is null
      if (GetDataRows(GetRecColumns(), GetWhereConditions(instances, profile, table, type, after), null, out DataRowCollection dataRows)==false || dataRows==null)
        return false;                                   // request error
      recs = new List<AuditRecord>();
      foreach (DataRow row in dataRows) {
        if (row != null)                                // if valid row returned
          recs.Add(RowToRec(row));                      // store converted row in list
      }
      // return true to indicate success
      return true;
    }

    /// <summary>Attempt to add a new record containing the given data</summary>
    /// <param name="rec">Record containing data</param>
    /// <returns>True if successful</returns>
    /// <remarks>This operation may fail if primary key constraint violated</remarks>
    public bool Add([NotNull] AuditRecord rec) {
      // Because the key columns form index i0, adding a second row with the same instance,
      // profile, table and type fails here.
      return Insert(GetColumnValuesFromRec(rec));
    }

    /// <summary>Attempt to update data of an existing record</summary>
    /// <param name="exists">True if existence is known. Pass null if unknown</param>
    /// <param name="rec">Record to be added or updated</param>
    /// <returns>True if new or updated record's data was successfully written</returns>
    /// <remarks>This may fail if no matching record exists or a database error</remarks>
    public bool AddOrUpdate(bool? exists, [NotNull] AuditRecord rec) {
      // Passing null costs one extra Count query; passing a wrong known value makes Add hit the
      // key or Update match no row.
      if (exists==null)                             // if existence is unknown
        exists = Exists(rec);                       // check if exists
      // The record serves as both key and data, so the update rewrites only the row matching its
      // own key columns.
      if (exists==false)                            // if record does not exist
        return Add(rec);                            // attempt to add record
      else // if record exists
        return Update(rec, rec);                    // attempt to update record
    }

    /// <summary>Attempt to update of an existing record</summary>
    /// <param name="rec">Record to update</param>
    /// <param name="key">key into existing records</param>
    /// <returns>True if existing record was successfully updated</returns>
    /// <remarks>This operation may fail if no matching record exists</remarks>
    public bool Update([NotNull] AuditKey key, [NotNull] AuditRecord rec) => Update(GetColumnValuesFromRec(rec), GetWhereConditions(key)) > 0;
    
    /// <summary>Attempt to delete the record defined by key</summary>
    /// <param name="key">Key to identify record</param>
    /// <returns>True if successfully removed</returns>
    /// <remarks>This operation may fail if no matching recordexists</remarks>
    public bool Delete([NotNull] AuditKey key) => Delete(GetWhereConditions(key)) >= 0;

    #endregion
    #region async

    /// <summary>Provides same function as GetRecs, reporting the result to the given callback</summary>
    public void GetRecsAsync([CanBeNull] string[] instances, [CanBeNull] string profile
      , [CanBeNull] string table, [CanBeNull] string type, [CanBeNull] XWDateTime after
      , [NotNull] Action<bool, List<AuditRecord>> onComplete) { 
      // The callback runs on the calling thread before this method returns; recs is null when the
      // request fails.
      onComplete(GetRecs(instances, profile, table, type, after, out List<AuditRecord> recs), recs);
    }

    #endregion
    #endregion
  }

  /////////////////////////////////////////////////////////////////////////////
}
