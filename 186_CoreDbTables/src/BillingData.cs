using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using System;
using System.Collections.Generic;
using System.Data;

namespace Core.Db.Tables {
  /// <summary>Implements billing data table for back-end.</summary>
  [UsedImplicitly]
  [Serializable]
  public class BillingData : CoreInstanceTable, IBillingData {
    #region implementation
    #region private

    // columns
    public const int colInstance = 0; // not private so derived table can share
    /// <summary>
    /// Column indexes must match the order of the columns array in CreateTableLayout.
    /// </summary>
    public const int colCode     = 1;
    public const int colSent = 2;
    public const int colData     = 3;
  
    // database fields lengths
    internal const int dbLengthCode = 32;

    #region database layout

    /// <summary>
    /// Filled lazily by GetLayout; concurrent first calls may each build a layout, and the last one
    /// assigned is kept.
    /// </summary>
    private static TableLayout _layout;     // static cache of table layout

    /// <summary>Fetch table layout</summary>
    [NotNull]
    public new static TableLayout GetLayout() => _layout ?? (_layout = CreateTableLayout());

    /// <summary>
    /// Index i0 is unique on instance and code, so each code occurs once per instance; i1 supports
    /// lookups by sent flag.
    /// </summary>
    [NotNull]
    static TableLayout CreateTableLayout() {
      // create column array
      Column[] cols = {
        new Column("instance"  , Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0, false, true, null, StringCaseEnum.Unknown),
        new Column("sent", Column.DataTypeEnum.Boolean, true, 0, 0),
        Column.XactDocColumn("data", true, 2097152),  // gzip of xml doc, chunks
      };
      Index[] ndxs = {
        new Index("i0", new[] { cols[colInstance], cols[colCode] }, true, true),
        new Index("i1", new[] { cols[colInstance], cols[colSent] }, false, false),
      };

      // create layout
      return new TableLayout("billing_data", cols, ndxs);
    }

    #endregion
    #region sql request wrappers

    /// <summary>Compose and return database filter-conditions object</summary>
    [CanBeNull]
    WhereConditions GetWhereConditions([CanBeNull] string code)
      => GetWhereConditions(code==null ? null : new List<string>() { code });

    /// <summary>Compose and return database filter-conditions object</summary>
    [CanBeNull]
    WhereConditions GetWhereConditions([CanBeNull] List<string> codes) {
      // A null list leaves code unfiltered, so the request spans every row of the current instance
      // filter.
      var whereConds = GetFilterConditions(FilterLevel);
      if (codes != null)                            // if codes specified
        whereConds.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.Equal, codes.ToArray()));
      return whereConds;
    }

    /// <summary>Compose and return database filter-conditions object</summary>
    [CanBeNull]
    WhereConditions GetWhereConditions(bool? sent) {
      // Sent is nullable, so rows whose sent is null do not match a false filter and are skipped
      // by GetUnsent.
      var whereConds = GetFilterConditions(FilterLevel);
      if (sent != null)                               // if sent value specified
        whereConds.And(new WhereCondition(colSent, sent.Value));
      return whereConds;
    }

    /// <summary>Fetch columns array required to build request</summary>
    [NotNull]
    static int[] GetRecordColumns() => new [] { colCode, colSent, colData };

    /// <summary>Fetch row-values array required to build request</summary>
    [NotNull]
    ColumnValue[] GetColumnValuesFromRecord([NotNull] BillingDataRecord rec) => new [] {
      new ColumnValue(colInstance, Instance), 
      new ColumnValue(colCode, rec.Code), 
      new ColumnValue(colSent, rec.Sent), 
      new ColumnValue(colData, rec.Bytes), 
    };

    /// <summary>Convert row into new record object</summary>
    [NotNull]
    BillingDataRecord RowToRecord([NotNull] DataRow row) => new BillingDataRecord {
      Code  = GetColumnAsString(colCode, row),
      Sent = GetColumnAsBoolean(colSent, row),
      Bytes = GetColumnAsBlob(colData, row),
    };

    #endregion
    #endregion

    #region constructors

    /// <summary>Constructor create a new table with given layout</summary>
    /// <param name="database">Database context</param>
    /// <param name="tableOwner">Sql table owner of this table</param>
    /// <param name="coreTables">Referenced core tables object</param>
    public BillingData([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables) { }

    /// <summary>Constructor create a copy of given object.</summary>
    /// <param name="peer">The peer</param>
    public BillingData([NotNull] BillingData peer) : base(peer) { }

    /// <summary>Constructor provided for ITable interface</summary>
    /// <remarks>Call to this function should dispose self</remarks>
    [NotNull]
    public override ITable ConstructCopy() => new BillingData(this);

    #endregion

    #endregion
    #region Table

    /// <summary>
    /// InstanceColumn for instance tables
    /// </summary>
    public override int InstanceColumn => colInstance;

    #endregion
    #region ITable

    /// <summary>Upgrade layout to reflect latest version as indicated by given integer. Client can override
    /// this function to update layout</summary>
    /// <param name="layoutVersion">See IDatabase version on which this was created</param>
    /// <param name="updateLayout">After this call, leaves table layout in upgraded form, if true</param>
    /// <param name="updateData">After this call, leaves table data in upgraded form, if true</param>
    /// <param name="reason">If function fails, this will indicate reason</param>
    /// <remarks>This function guarantees that the layout is compatible with GetLayout()</remarks>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason) {
      // Only version 21 needs work, creating the table; every other version succeeds with nothing
      // done.
      switch(layoutVersion) {
      case 21:
        // create new table if necessary
        if (updateLayout && Create()==false) {
          reason = RS.COULD_NOT_CREATE_TABLE;
          return false;
        }
        break;
      }
      reason = null;
      return true;
    }

    #endregion
    #region IBillingData

    /// <summary>Get single record into given object</summary>
    /// <param name="code">Billing code to locate row</param>
    /// <param name="rec">Record object pointer</param>
    /// <returns>True if operation is successful</returns>
    public bool Get([NotNull] string code, [CanBeNull] out BillingDataRecord rec) {
      // Only the first non-null row is returned; if none is found the method returns false with
      // rec null.
      rec = null;
      if (GetDataRows(GetRecordColumns(), GetWhereConditions(code), null, out DataRowCollection dataRows)==false)
        return false;
      foreach (DataRow dataRow in dataRows) {
        if (dataRow!=null) {
          rec = RowToRecord(dataRow);
          return true;
        }
      }
      return false;
    }

    /// <summary>Get multiple records into given collection</summary>
    /// <param name="codes">List of codes (null for no filter)</param>
    /// <param name="recs">Pointer to list containing results (never null)</param>
    /// <returns>True if operation is successful</returns>
    public bool Get([CanBeNull] List<string> codes, [CanBeNull] out List<BillingDataRecord> recs) {
      // recs is created before the query, so it is an empty list even when the request fails.
      recs = new List<BillingDataRecord>();
      if(GetDataRows(GetRecordColumns(), GetWhereConditions(codes), null, out DataRowCollection dataRows) == false)
        return false;
      foreach (DataRow row in dataRows) {
        if (row != null)                           // if valid row returned
          recs.Add(RowToRecord(row));                 // store converted row in list
      }
      return true;
    }

    /// <summary>Get multiple unsent records into given collection</summary>
    /// <param name="recs">Pointer to list containing results (never null)</param>
    /// <returns>True if operation is successful</returns>
    public bool GetUnsent([CanBeNull] out List<BillingDataRecord> recs) {
      // recs is never null here, even on a failed request.
      recs = new List<BillingDataRecord>();
      if(GetDataRows(GetRecordColumns(), GetWhereConditions(false), null, out DataRowCollection dataRows) == false)
        return false;
      foreach (DataRow row in dataRows) {
        if (row != null)                           // if valid row returned
          recs.Add(RowToRecord(row));                 // store converted row in list
      }
      return true;
    }

    /// <summary>Add single record</summary>
    /// <param name="rec">Record details</param>
    /// <returns>True if operation is successful</returns>
    public bool Add([NotNull] BillingDataRecord rec) => Insert(GetColumnValuesFromRecord(rec));

    /// <summary>Update single record</summary>
    /// <param name="code">Billing code to locate record</param>
    /// <param name="rec">Record details</param>
    /// <returns>True if operation is successful</returns>
    public bool Update([NotNull] string code, [NotNull] BillingDataRecord rec) => Update(GetColumnValuesFromRecord(rec), GetWhereConditions(code)) == 1;

    /// <summary>Mark set of billing records as having been sent</summary>
    /// <param name="codes">Billing code to locate records, null means all within instance</param>
    /// <returns>True if operation is successful</returns>
    public bool MarkAsSent([CanBeNull] List<string> codes) {
      // Only the sent column is written; code and data stay as they were.
      var colVals = new[] {
        new ColumnValue(Core.Db.Tables.BillingData.colSent, true)
      };
      // Zero matching rows still counts as success, so marking unknown codes returns true.
      return Update(colVals, GetWhereConditions(codes)) >= 0;
    }

    /// <summary>Delete code records associated with codes</summary>
    /// <param name="codes">List of billing code of record to delete, null mean all within instance</param>
    /// <returns>True if operation is successful</returns>
    public bool Delete([CanBeNull] List<string> codes) => Delete(GetWhereConditions(codes)) >= 0;

    #endregion
    #region IBillingData async

    /// <summary>
    /// The work runs synchronously; onComplete may be null and is passed through to
    /// SysAction.RunAction.
    /// </summary>
    public void GetAsync([NotNull] string code, [CanBeNull] Action<bool,BillingDataRecord> onComplete) { 
      SysAction.RunAction(onComplete, Get(code, out BillingDataRecord rec), rec); 
    }

    public void GetAsync([CanBeNull] List<string> codes, [CanBeNull] Action<bool, List<BillingDataRecord>> onComplete) { 
      SysAction.RunAction(onComplete, Get(codes, out List<BillingDataRecord> recs), recs); 
    }

    public void GetUnsentAsync([CanBeNull] Action<bool, List<BillingDataRecord>> onComplete) { 
      SysAction.RunAction(onComplete, GetUnsent(out List<BillingDataRecord> recs), recs); 
    }

    public void AddAsync([NotNull] BillingDataRecord rec, [CanBeNull] Action<bool> onComplete) { 
      SysAction.RunAction(onComplete, Add(rec)); 
    }

    public void UpdateAsync([NotNull] string code, [NotNull] BillingDataRecord rec, [CanBeNull] Action<bool> onComplete) { 
      SysAction.RunAction(onComplete, Update(code, rec)); 
    }

    public void MarkAsSentAsync([CanBeNull] List<string> codes, [CanBeNull] Action<bool> onComplete) { 
      SysAction.RunAction(onComplete, MarkAsSent(codes)); 
    }

    public void DeleteAsync([CanBeNull] List<string> codes, [CanBeNull] Action<bool> onComplete) { 
      SysAction.RunAction(onComplete, Delete(codes)); 
    }

    #endregion
  }
}
