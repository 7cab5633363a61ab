using System;
using System.Collections.Generic; // For List<T>.
using System.Data; // For DataRow, etc.

using Core.Data; // For ReportDoc.
using Core.Interface.IDatabase; // For ITable, PreWriteDataRow, etc.
using Core.Interface.ITables; // For ReportTemplateSelectionItem.
using Core.Sys; // For NotNull, EnumDbUIList, etc.
using Core.Db.Database; // For Table, TableLayout, Index, Column, WhereConditions, etc.

namespace Core.Db.Tables {

  /// <summary>
  /// Class for the table that holds the master list of Report Templates.
  /// </summary>
  [Serializable]
  public class ReportTemplateDoc : DalmeNixInstanceTable, IReportTemplateDoc {
    public const int colName = 0;
    public const int colType = 1;
    public const int colPermanent = 2;
    public const int colDesc = 3;
    public const int colDoc = 4;
    private const int colBaseInstance = 5;

    internal const int dbLengthName = 31;
    internal const int dbLengthType = 9;
    internal const int dbLengthDescription = 1024;

    private static TableLayout _layout;

    /// <summary>The layout to use for this kind of table.</summary>
    [NotNull]
    public static TableLayout GetLayout() {
      // The layout is built once and shared by every instance. The check is not locked.
      if (_layout == null) {
        Column name, type, permanent, desc, doc, baseinst;
        Column[] columns = new Column[] {
          name = new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),
          type = new Column("type", Column.DataTypeEnum.String, true, dbLengthType, 0,
          false, true,null,StringCaseEnum.Upper),
          permanent = new Column("permanent", Column.DataTypeEnum.Boolean, false, 
                                 1, 0),
          desc = new Column("description", Column.DataTypeEnum.String, true, dbLengthDescription, 0),
          doc = Column.BlobColumn("doc", true, 1048576, "xml", true),
          baseinst = new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0,
                                false, false, "0")
        };
        // A name is unique within a base instance, so the same name can exist in other instances.
        Column[] namedx = { baseinst, name };
        Column[] typedx = { baseinst, type, name };
        Index[] indicies = new Index[] {
          new Index("i0",namedx,true,true),
          new Index("i1",typedx,true,false)
        };
        _layout = new TableLayout("rpttmpdocs", columns, indicies);
      }
      return _layout;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ReportTemplateDoc([CanBeNull]Database.Database database,
                              [CanBeNull]string tableOwner,
                              [CanBeNull]CoreTables coreTables
                              )
      : base(GetLayout(),database,tableOwner,coreTables) {
    }

    /// <summary>Copy-constructor.</summary>
    public ReportTemplateDoc([NotNull]ReportTemplateDoc table) : base((DalmeNixInstanceTable)table) {
      // The filter is carried over so the copy queries the same Standard/Custom subset.
      _filter = table._filter;
    }

    /// <summary>
    /// Makes a copy of the table.
    /// To use, need to cast appropriately.
    /// </summary>
    public override ITable ConstructCopy() {
      return new ReportTemplateDoc(this);
    }

    /// <summary>Which column in the layout is the base-instance column?</summary>
    public override int BaseInstanceColumn { get { return colBaseInstance; } }


    /// <summary>
    /// The current filter in effect.
    /// </summary>
    public ReportTemplateFilterEnum Filter {
      get { return _filter; }  set { _filter = value; }
    }
    private ReportTemplateFilterEnum _filter;


    /// <summary>
    /// Makes the list of conditions to do a query with.
    /// </summary>
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
      WhereConditions conditions = base.GetFilterConditions(filterLevel);
      // Custom means permanent is false and Standard means permanent is true. Any other filter
      // value adds no condition.
      if (FilterIncludesAll(filterLevel)) {
        switch (_filter) {
        case ReportTemplateFilterEnum.Custom:        
          conditions.And(new WhereCondition(colPermanent, false));
          break;
        case ReportTemplateFilterEnum.Permanent:
          conditions.And(new WhereCondition(colPermanent, true));     
          break;
        }
      }
      return conditions;
    }
    /// <summary>
    /// Makes the list of conditions in a where-clause
    /// </summary>
    [NotNull]
    private WhereConditions GetWhereConditions(string name) {
      // The level of access will depend on our instance.
      WhereConditions conds = base.GetFilterConditions(FilterLevel);
      conds.And(new WhereCondition(colName, name));
      return conds;
    }
    /// <summary>
    /// Checks the table to see whether there exists a row with the specified name.
    /// This method is specific to the base-instance.
    /// </summary>
    public bool Exists(string name) {
      // The limit of 1 is passed to Count, so the answer only tells whether a row exists.
      return (Count(GetWhereConditions(name), 1) > 0);
    }

    /// <summary>
    /// Creates a Report Template by retrieving the specified row
    /// </summary>
    public bool Get(string name, out ReportTemplateDocRec record) {
      int[] colList = { colName, colType, colPermanent, colDesc, colDoc };
      try {
        DataRowCollection rows;
        if (GetDataRows(colList,GetWhereConditions(name),null,out rows)
            && rows.Count > 0) {
          record = new ReportTemplateDocRec();
          FillRecordFromRow(record, rows[0]);
          // A row whose document is missing or can't be decompressed still yields a filled record,
          // but the method reports false.
          return (record.Doc != null);
        }
      } catch (XDbException) {}
      record = null;
      return false;      
    }

    /// <summary>
    /// Gets the description of the selected report template.
    /// </summary>
    public bool GetDesc(string name, out string desc) {
      desc = null; bool worked = false;
      int[] cols = { colDesc };
      try {
        DataRowCollection rows;
        if (GetDataRows(cols, GetWhereConditions(name),null, out rows)
            && rows.Count > 0) {
          desc = GetColumnAsString(colDesc,rows[0]);
          worked = true;
        }
      } catch (XDbException) {}
      return worked;
    }

    /// <summary>
    /// Adds a report template.
    /// </summary>
    public bool Add(ReportTemplateDocRec rec, ref string reason) {
      EnumDbUIList<TemplateTypeEnum> types = new TemplateType().TemplateTypeList;
      byte[] blob;
      if (!(CompressDoc(rec.Doc,colDoc,out blob))) return false;
      ColumnValue[] cv = new ColumnValue[] {
        new ColumnValue(colBaseInstance,BaseInstance),
        new ColumnValue(colName,rec.Name),
        new ColumnValue(colType,types.GetDbValue(rec.Type)),
        new ColumnValue(colPermanent,rec.Permanent),
        new ColumnValue(colDesc,rec.Desc),
        new ColumnValue(colDoc,blob)
      };
      // Insert is called with false, and its value after the call is ignored.
      bool updateCurrent = false;
      return Insert(cv,ref updateCurrent,ref reason);
    }

    /// <summary>
    /// Updates the main data for a report template.
    /// </summary>
    public bool Update(string name, ReportTemplateDocRec rec) {
      EnumDbUIList<TemplateTypeEnum> types = new TemplateType().TemplateTypeList;
      ColumnValue[] values = new ColumnValue[] {
        new ColumnValue(colName,rec.Name),
        new ColumnValue(colType,types.GetDbValue(rec.Type)),
        new ColumnValue(colPermanent,rec.Permanent),
        new ColumnValue(colDesc,rec.Desc)
      };
      // The main columns are matched on the old name and the document on rec.Name, because the
      // first update may have renamed the row. If the second update fails, the first has already
      // been applied.
      if (Update(values,GetWhereConditions(name))!=1) return false;
      // A null Doc leaves the stored document untouched.
      if (rec.Doc != null) {
        byte[] blob;
        if (!CompressDoc(rec.Doc,colDoc,out blob)) return false;
        values = new ColumnValue[] { new ColumnValue(colDoc,blob) };
        if (Update(values,GetWhereConditions(rec.Name))!=1) return false;        
      }
      return true;
    }

    /// <summary>
    /// Deletes the specified report template.
    /// </summary>
    public bool Delete(string name, ref string reason) {
      // Succeeds if at least one row was removed. The reason argument is never set.
      return (Delete(GetWhereConditions(name))!=0);
    }

    /// <summary>
    /// Deletes the named report templates of the given instance (the report sync's removals).
    /// </summary>
    public bool Delete(int instance, List<string> names) {
      bool worked = true;
      foreach (string name in names) {
        WhereConditions conds = new WhereConditions(new WhereCondition(colBaseInstance, instance));
        conds.And(new WhereCondition(colName, name));
        if (Delete(conds) < 0) worked = false;
      }
      return worked;
    }

    /// <summary>
    /// The names of the given instance with their last-updated dates. The table has no such column;
    /// the date is the LastModified the stored document carries, MinValue where it has none (the sync
    /// then always asks the server for that one).
    /// </summary>
    [NotNull]
    public List<ReportTemplateDocSyncItem> GetSyncItems(int instance) {
      int[] cols = { colName, colDoc };
      List<ReportTemplateDocSyncItem> items = new List<ReportTemplateDocSyncItem>();
      DataRowCollection rows;
      if (!GetDataRows(cols, new WhereConditions(new WhereCondition(colBaseInstance, instance)), null, out rows))
        return items;
      foreach (DataRow row in rows) {
        bool noDoc; ReportDoc doc = new ReportDoc();
        items.Add(new ReportTemplateDocSyncItem {
          Instance = instance,
          Name = GetColumnAsString(colName, row),
          LastUpdated = (GetDecompressedDocFromRow(colDoc, row, doc, out noDoc) && !noDoc)
                          ? doc.GetLastModified() : XWDateTime.MinValue
        });
      }
      return items;
    }

    /// <summary>
    /// Copies the specified report template.
    /// </summary>
    public bool Copy(string name, string newName, ref string reason) {
      ReportTemplateDocRec rec;
      if (!Get(name,out rec)) {
        reason = Core.Data.Res.RS.COULDNT_FIND_SPECIFIED_REPORT(name);
        return false;
      }
      rec.Name = newName;
      // The name stored inside the document is kept in step with the new row name. A record with
      // no document can't get here, because Get returned false for it.
      if (rec.Doc != null && !rec.Doc.SetName(newName)) {
        reason = Core.Data.Res.RS.COULD_NOT_SET_COPIED_RECORDS_DOC_NAME(newName);
        return false;
      }
      // Any reason set by Add is overwritten with a generic message.
      if (!Add(rec,ref reason)) {
        reason = Core.Data.Res.RS.COULD_NOT_ADD_COPIED_RECORD(newName);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Checks whether the specified report template is permanent.
    /// </summary>
    public bool IsPermanent(string name) {
      WhereConditions conds = base.GetFilterConditions(FilterLevel);
      conds.And(new WhereCondition(colName, name));
      conds.And(new WhereCondition(colPermanent, true));
      return (Count(conds, 1) > 0);
    }

    /// <summary>
    /// Checks whether a name is valid for a report (usually, to check new report template names).
    /// </summary>
    public bool ValidateName(string name, bool newName, ref string reason) {
      if (!ReportTemplateSelectionItem.ValidateName(name,ref reason)) return false;
      if (newName && Exists(name)) {
        reason = Core.Data.Res.RS.REPORT_NAME_IS_ALREADY_IN_USE(name);
        return false;
      }
      return true;
    }

    internal void FillItemFromRow(ReportTemplateSelectionItem item, DataRow row) {
      EnumDbUIList<TemplateTypeEnum> types = new TemplateType().TemplateTypeList;
      item.Name=GetColumnAsString(colName,row);
      item.Type = types.GetEnumValue(GetColumnAsString(colType,row));
      item.Desc = GetColumnAsString(colDesc,row);
      item.Permanent = GetColumnAsBoolean(colPermanent,row);
    }
    internal void FillRecordFromRow(ReportTemplateDocRec record, DataRow row) {
      FillItemFromRow(record,row);
      bool noDoc; ReportDoc doc = new ReportDoc();
      // A failed decompression and an empty column both give a null Doc.
      if (GetDecompressedDocFromRow(colDoc,row,doc,out noDoc)) record.Doc = (noDoc) ? null : doc;
      else record.Doc = null;
    }
    /// <summary>
    /// Gets all keys in the table, including just the index columns.
    /// </summary>
    /// <param name="customOnly">Whether to get only custom-created report templates.</param>
    /// <param name="keys">Output list of keys.</param>
    /// <returns> Whether the operation succeeded. If false, keys list will end out null.</returns>
    public bool AllKeys(bool customOnly, out List<ReportTemplateSelectionItem> keys) {
      int[] cols = { colName, colType, colDesc, colPermanent };
      WhereConditions conds = base.GetFilterConditions(FilterLevel);
      // customOnly is applied on its own and doesn't depend on the Filter property.
      if (customOnly) conds.And(new WhereCondition(colPermanent, false));
      // Sorted by name using the false flag of OrderBy.
      OrderBy[] order = { new OrderBy(colName, false) };
      DataRowCollection rows;
      if (!GetDataRows(cols, conds, order, out rows)) {
        keys = null; return false;
      }
      keys = new List<ReportTemplateSelectionItem>();
      foreach(DataRow row in rows) {
        ReportTemplateSelectionItem item = new ReportTemplateSelectionItem();
        FillItemFromRow(item,row);
        keys.Add(item);
      }
      return true;
    }
    
    /// <summary>
    /// Imports data from the specified directory.
    /// </summary>
    public override bool Import([NotNull]IVirtualDirectory path, ImportOptions options,
                                PreWriteDataRow preWrite,
                                out PreWriteResultEnum[] preWriteResults,
                                IDynamicProgress prog, out string reason) {
      preWriteResults = null;
      reason = String.Empty;
      IVirtualDirectory dir = path.SubDirectory("templates");
      // When a "templates" subdirectory exists, the import returns success without importing
      // anything from this table.
      if (dir.Exists()) return true;
      return base.Import(path,options,preWrite,out preWriteResults,
                         prog,out reason);
    }

    /* Versioning is performed in a two step process.
     * During PreImportDelete() the data that is about to be replaced is backed up in a dictionary using
     * the primary key as the dictionary key and the value recieving the existing version of the data.
     *
     * Later on when the data is actually imported PreWriteCheckVersion() examines the data and decides
     * whether or not to import the new version of the data or to import the old version. It compares
     * the timestamps inside the doc XML themselves. If the original record is newer the old data is
     * written back. Otherwise the new version of the data is retained.
     */

    protected override void PreImportDelete(DataRow row) {
      // Backs up the current record before the import deletes it, keyed by name. A later duplicate
      // key overwrites the earlier backup. A name that Get can't load, or whose document is
      // missing, is not backed up.
      ReportTemplateDocRec rec = GetExistingData(row);
      if (rec != null) {
        string key = GetRowKey(row);
        if (VersionedData.ContainsKey(key))
          VersionedData[key] = rec;
        else
          VersionedData.Add(key, rec);
      }
    }

    private Dictionary<string, ReportTemplateDocRec> VersionedData {
      get {
        if (_versionedData == null) {
          _versionedData = new Dictionary<string,ReportTemplateDocRec>();
        }
        return _versionedData;
      }
    }
    private Dictionary<string, ReportTemplateDocRec> _versionedData;

    /// <summary>
    /// Only the name is used as the key, not the base instance.
    /// </summary>
    private string GetRowKey(DataRow row) {
      return GetColumnAsString(colName,row);
    }
    private ReportTemplateDocRec GetExistingData(DataRow row) {
      string name = GetColumnAsString(colName,row);
      ReportTemplateDocRec rec;
      if (!Get(name,out rec)) return null;
      return rec;
    }

    /// <summary>
    /// Keeps the old version when the incoming document is missing or can't be decompressed. It
    /// also keeps it when the old document's last-modified time is strictly later. Equal times
    /// favour the new row. An old record with no document never wins.
    /// </summary>
    private bool ShouldKeepOldVersion(DataRow newRow, ReportTemplateDocRec oldRec) {
      if (oldRec.Doc != null) {
        bool noDoc; ReportDoc doc = new ReportDoc();
        if (!GetDecompressedDocFromRow(colDoc, newRow, doc, out noDoc) || noDoc) {
          return true;
        } else {
          if (oldRec.Doc.GetLastModified() > doc.GetLastModified())
            return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Re-inserts through Add, so the row takes this table's current BaseInstance and a newly
    /// compressed document. Any failure reason is discarded.
    /// </summary>
    private bool WriteOldData(ReportTemplateDocRec rec) {
      string reason = null;
      return (Add(rec,ref reason));
    }

    public override PreWriteDataRow GetPreWriteFunctionForUpdate() {
      return new PreWriteDataRow(this.PreWriteCheckVersion);
    }

    /// <summary>
    /// Runs on each imported row during an update import. A base-instance failure is returned
    /// unchanged before any version check. Skip is returned only when the existing template
    /// document is newer, or when the incoming row has no readable document. In every other case
    /// the imported row goes in as is.
    /// </summary>
    private PreWriteResultEnum PreWriteCheckVersion(DataRow row, out string reason) {
      PreWriteResultEnum result = PreWriteChangeFilterColumns(row, out reason);
      if (result != PreWriteResultEnum.Continue) {
        return result;
      }
      ReportTemplateDocRec rec;
      // A row backed up by PreImportDelete has already been deleted, so the old record is written
      // back here. If that write fails, the result falls through to Success and the imported row
      // is used.
      if (VersionedData.TryGetValue(GetRowKey(row), out rec)) {
        if (ShouldKeepOldVersion(row, rec)) {
          if (WriteOldData(rec)) {
            return PreWriteResultEnum.Skip;
          }
        }
      } else {
        // No backup exists, so the row is still in the table. Skip is returned without writing
        // anything, which leaves the existing row in place.
        rec = GetExistingData(row);
        if (rec != null && ShouldKeepOldVersion(row, rec)) {
          return PreWriteResultEnum.Skip;
        }
      }
      return PreWriteResultEnum.Continue;
    }
    public override  bool UpdateDataSetVersion(System.Data.DataSet dataSet, out string reason) {
      if (!base.UpdateDataSetVersion(dataSet,out reason)) return false;
      string tableName = GetName(NameStyleEnum.Database);
      // Drops the "instance" and "notes" columns when present, so the data set matches the current
      // layout. The first failed removal stops processing and returns its message.
      if (dataSet.Tables[tableName].Columns.Contains("instance")) {
        try {dataSet.Tables[tableName].Columns.Remove("instance");}
        catch(System.Exception e) {reason=e.Message;return false;}
      }
      if (dataSet.Tables[tableName].Columns.Contains("notes")) {
        try { dataSet.Tables[tableName].Columns.Remove("notes"); }
        catch (System.Exception e) { reason = e.Message; return false; }
      }
      return true;
    }
  }
}
