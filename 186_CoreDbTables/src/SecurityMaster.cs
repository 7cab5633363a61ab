/*
 * Keeps one document blob per instance, application and profile in the security_master table, and
 * turns blobs into SecurityMasterDoc objects. Every read, count, update and delete builds its
 * filter with GetWhereConditions. That filter starts from the base filter for the current
 * FilterLevel and adds the application and profile only when they are given. The byte overloads of
 * Get, Add, Update and GetAll do the database work. The document overloads wrap them with
 * CompressDoc on the way in and Load on the way out. The Async methods run inline and call their
 * callback before they return.
 */
namespace Core.Db.Tables {
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using Core.Data;
  using Core.Db.Database;
  using Core.Interface.ITables;
  using Core.Interface.IDatabase;
  using Core.Sys;

  //=====================================================================================================

  /// <summary>Represents the security master table. </summary>
  [Serializable]
  public class SecurityMaster : CoreInstanceTable, ISecurityMaster {

  //=====================================================================================================
  // setting up the database layout
  //=====================================================================================================

    private const int colInstance = 0;
    /// <summary>
    /// Column ordinals index the columns array in CreateTableLayout (columns[colInstance]) and
    /// identify columns in conditions and values, so they must follow that array's order.
    /// </summary>
    private const int colApp = 1;
    private const int colProfile = 2;
    private const int colCRC = 3;
    private const int colDoc = 4;

    /// <summary>
    /// Built on the first GetLayout call and then reused by every SecurityMaster object.
    /// </summary>
    private static TableLayout _layout = null; //shared by all instances

    [NotNull]
    new public static TableLayout GetLayout() {
      // The coalescing assignment builds the layout only while _layout is still null; after that
      // the same object is returned.
      return _layout ?? (_layout = CreateTableLayout());
    }

    [NotNull]
    private static TableLayout CreateTableLayout() {
      // The order here fixes the ordinals above: instance 0, app 1, profile 2, crc 3, doc 4. The
      // profile length comes from CoreTables.dbLengthProfile and the doc column is sized 4096.
      var columns = new[] {
        new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("app", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0,
                   true, true, null, StringCaseEnum.Unknown),
        new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
        Column.XactDocColumn("doc", true, 4096)};
      // The single index covers instance, app and profile, which is the combination the Get,
      // Update and Delete filters address rows by.
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colApp], columns[colProfile]}, true, true)};
      return new TableLayout("security_master", columns, indexes);
    }

  //=====================================================================================================
  // constructor
  //=====================================================================================================

    public SecurityMaster([CanBeNull] Database database, [CanBeNull] string tableOwner,
                          [CanBeNull] CoreTables coreTables)
      : base(GetLayout(), database, tableOwner, coreTables) {}

    /// <summary>
    /// Copy constructor that ConstructCopy uses; all state is copied by the base class.
    /// </summary>
    public SecurityMaster([NotNull] SecurityMaster table)
      : base(table) {}

    public override ITable ConstructCopy() {
      return new SecurityMaster(this);
    }

  //=====================================================================================================
    
    public override int InstanceColumn {
      // Tells the base class that ordinal 0 holds the instance number, the column Add fills from
      // Instance.
      get { return colInstance; }
    }

  //=====================================================================================================
  // specific to the table layout
  //=====================================================================================================

    //---------------------------------------------------------------------------------------------------

    private void FillItemFromRow([NotNull] SecurityMasterSelectionItem item, [NotNull] DataRow row) {
      // Only app and profile are read, which matches the two columns GetSelectionItems fetches;
      // the doc blob is never loaded here.
      item.Application = (ApplicationEnum)GetColumnAsInteger(colApp, row);
      item.Profile = GetColumnAsString(colProfile, row);
    }

    [NotNull]
    private SecurityMasterSelectionItem RowToItem([NotNull] DataRow row) {
      var item = new SecurityMasterSelectionItem();
      FillItemFromRow(item, row);
      return item;
    }

    //---------------------------------------------------------------------------------------------------

    [NotNull]
    internal WhereConditions GetWhereConditions(ApplicationEnum app, [CanBeNull] string profile) {
      // ApplicationEnum.None and a null profile each leave their condition out. For example,
      // Delete(None, null) matches every row the base filter alone matches.
      var where = GetFilterConditions(FilterLevel);
      if (app != ApplicationEnum.None)
        where.And(new WhereCondition(colApp, (int)app));
      if (profile != null)
        where.And(new WhereCondition(colProfile, profile));
      return where;
    }

  //=====================================================================================================
  // store/retrieve values
  //=====================================================================================================

    public bool Exists(ApplicationEnum app, [CanBeNull] string profile) {
      // True when at least one row matches. Because the filter widens when app or profile is left
      // out, this can also report rows of other profiles or applications.
      return (Count(GetWhereConditions(app, profile), -1) > 0);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Get(ApplicationEnum app, [NotNull] string profile, [CanBeNull] out Byte[] bytes) {
      // bytes is null on every false return, so callers can rely on it only when the method
      // returns true.
      bytes = null;
      DataRowCollection rows;
      if (!GetDataRows(new[] {colDoc}, GetWhereConditions(app, profile), null, out rows))
        return false;
      // Returns the blob of the first non-null row and ignores any later rows. If no such row
      // exists, it falls through to false.
      foreach (var row in rows.Cast<DataRow>().Where(i => (i != null))) {
        bytes = GetColumnAsBlob(colDoc, row);
        return true;
      }
      return false;
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Get(ApplicationEnum app, [NotNull] string profile, [CanBeNull] out SecurityMasterDoc doc) {
      Byte[] bytes;
      if (!Get(app, profile, out bytes)) {
        doc = null;
        return false;
      }
      // doc is assigned before Load runs, so it is non-null even when Load fails and the method
      // returns false.
      doc = new SecurityMasterDoc();
      return doc.Load(bytes, true);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Add(ApplicationEnum app, [NotNull] string profile, [NotNull] Byte[] bytes) {
      // The current Instance is stamped into the row. The crc column is not written here.
      var vals = new[] {
        new ColumnValue(colInstance, Instance),
        new ColumnValue(colApp, app),
        new ColumnValue(colProfile, profile),
        new ColumnValue(colDoc, bytes)};
      return Insert(vals);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Add([NotNull] SecurityMasterDoc doc) {
      Byte[] bytes;
      // Short-circuits in order. If compression fails, the profile is null or no bytes result,
      // nothing is inserted and false is returned.
      return CompressDoc(doc, colDoc, out bytes) && (doc.Profile != null) && (bytes != null) &&
             Add(doc.Application, doc.Profile, bytes);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Update(ApplicationEnum app, [NotNull] string profile, [NotNull] Byte[] bytes) {
      var vals = new[] {
        new ColumnValue(colApp, app),
        new ColumnValue(colProfile, profile),
        new ColumnValue(colDoc, bytes)};
      // app and profile are written back with the same values the filter selects on. Success means
      // at least one row changed; zero matches gives false, not an insert.
      return (Update(vals, GetWhereConditions(app, profile)) > 0);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Update(ApplicationEnum app, [NotNull] string profile, [NotNull] SecurityMasterDoc doc) {
      Byte[] bytes;
      return (CompressDoc(doc, colDoc, out bytes) && (bytes != null) && Update(app, profile, bytes));
    }

  //-----------------------------------------------------------------------------------------------------

    public bool Delete(ApplicationEnum app, [CanBeNull] string profile) {
      // True only if at least one row was removed. A null profile removes every profile of the
      // application.
      return (Delete(GetWhereConditions(app, profile)) > 0);
    }

  //-----------------------------------------------------------------------------------------------------

    public bool GetAll(ApplicationEnum app, [NotNull] out List<byte[]> byteArrays) {
      // The list is created before the query, so callers always get a non-null list, empty when
      // the query fails or finds no rows.
      byteArrays = new List<byte[]>();
      DataRowCollection rows;
      if (!GetDataRows(new[] {colDoc}, GetWhereConditions(app, null), null, out rows))
        return false;
      foreach (var row in rows.Cast<DataRow>().Where(i => (i != null)))
        byteArrays.Add(GetColumnAsBlob(colDoc, row));
      return true;
    }

  //-----------------------------------------------------------------------------------------------------

    public bool GetAll(ApplicationEnum app, [NotNull] out List<SecurityMasterDoc> docs) {
      docs = new List<SecurityMasterDoc>();
      List<byte[]> bytesList;
      // A query failure returns false with docs still empty.
      if (!GetAll(app, out bytesList))
        return false;
      foreach (var bytes in bytesList) {
        var doc = new SecurityMasterDoc();
        // Stops at the first blob that fails to load. docs keeps the documents loaded before it
        // and the method returns false.
        if (!doc.Load(bytes, true))
          return false;
        docs.Add(doc);
      }
      return true;
    }

    //---------------------------------------------------------------------------------------------------

    public List<SecurityMasterSelectionItem> GetSelectionItems(ApplicationEnum app, string profile) {
      DataRowCollection rows;
      // Returns null when the query fails but an empty list when it succeeds with no rows, so
      // callers must check for both.
      if (!GetDataRows(new[] {colApp, colProfile}, GetWhereConditions(app, profile), null, out rows))
        return null;
      var list = new List<SecurityMasterSelectionItem>();
      foreach (var row in rows.Cast<DataRow>().Where(i => (i != null))) 
        list.Add(RowToItem(row));
      return list;
    }

    //---------------------------------------------------------------------------------------------------

    public void GetAllAsync(ApplicationEnum app, [NotNull] Action<bool, List<byte[]>> onComplete) {
      List<byte[]> bytesList;
      // No separate thread is used: the query runs on the caller's thread and onComplete fires
      // before this returns. On failure the list passed is non-null.
      bool ok = GetAll(app, out bytesList);
      onComplete(ok, bytesList);
    }

    //---------------------------------------------------------------------------------------------------

    public void AddOrUpdateAsync(ApplicationEnum app, string profile, [NotNull] Byte[] bytes,
                                 [NotNull] Action<bool> onComplete) {
      // Updates when any row matches the app and profile filter, and inserts otherwise. Exists and
      // the write are two separate database calls.
      bool exists = Exists(app, profile);
      bool ok = (exists ? Update(app, profile, bytes) : Add(app, profile, bytes));
      onComplete(ok);
    }
  }
}
