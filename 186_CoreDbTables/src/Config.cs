/*
 * Stores one compressed ConfigDoc per instance and version in the config table. The _version field
 * (the Version property) acts as a filter: GetFilterConditions adds it to the instance filter from
 * SharedInstanceTable, and the update pre-write hook forces it into the version column. Public
 * reads and writes do nothing unless a non-empty version is set. A doc is stamped with the version
 * before compression and, when read, is accepted only if its CRC passes and its stamped version
 * matches. UpdateVersion moves rows from one version to another by rewriting both the column and
 * the stamp inside the doc.
 */
using System;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Sys;
using Core.Interface.ITables;
using Core.Interface.IDatabase;

namespace Core.Db.Tables {
  // 1-N table, one data for each version.

  [Serializable]
  public class Config: SharedInstanceTable, IConfig {
// Columns
    private const int colInstance = 0;
    /// <summary>
    /// Each col constant is the position of its column in the array built by GetLayout.
    /// </summary>
    private const int colVersion  = 1;
    private const int colDoc      = 2;

    // Layout
    private static TableLayout _layout;

    /// <summary>
    /// Built once and cached in the static _layout; index i0 covers instance and version.
    /// </summary>
    [NotNull]
    public static TableLayout GetLayout() {
      if (_layout == null) {
        var columns = new Column [] {
new Column("instance",  Column.DataTypeEnum.Integer, false, 0, 0),
new Column("version",   Column.DataTypeEnum.String, false, 16, 0, fixedWidth: true, stringCase: StringCaseEnum.Unknown),
Column.XactDocColumn("doc", true, 2048)
        };
        var idxSetup  = new Column[] { columns[0], columns[1]  };
        var indexes   = new Index[]  { new Index("i0", idxSetup, true, true) };
        _layout = new TableLayout("config", columns, indexes: indexes);
      }
      return _layout;
    }

    // Version of the config to update
    private string _version = VersionData.CurrentVersionStoredValue;

    public Config([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
     : base(GetLayout(), database, tableOwner, sharedTables) {
    }
    
    // a full-featured copy constructor
    public Config(Config table)
     : base(table) {
      // Carries the version filter over, so a copy reads and writes the same version.
      _version = table._version;
    }

    // ---------------------------------------------------------------------------------
    // Overriden Methods
    // ---------------------------------------------------------------------------------

    public override ITable ConstructCopy() {
      return new Config(this);
    }

    public override int InstanceColumn => colInstance;

    // ---------------------------------------------------------------------------------
    // New Properties
    // ---------------------------------------------------------------------------------

    public string Version {
      get { return _version; }
      set { _version = value; }
    }

    /// <summary>
    /// Gate for every public read and write: a null or empty version makes them return false or do
    /// nothing.
    /// </summary>
    private bool IsFilterSet()
     => !string.IsNullOrEmpty(_version);

    /// <summary>
    /// The version is added only when the filter level includes all filters, on top of whatever the
    /// base class adds.
    /// </summary>
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
      var where = base.GetFilterConditions(filterLevel);
      if (FilterIncludesAll(filterLevel) && _version != null) { where.And(new WhereCondition(colVersion, val: _version)); }
      return where;
    }

    /// <summary>
    /// Uses only the base filter, not _version, so any version can be targeted; a null version adds
    /// no version condition.
    /// </summary>
    private WhereConditions GetWhereConditions(string version) {
      var where = base.GetFilterConditions(FilterLevel);
      if (version != null) { where.And(new WhereCondition(colVersion, val: version)); }
      return where;
    }

    // ---------------------------------------------------------------------------------
    // Interface IConfig
    // ---------------------------------------------------------------------------------
    public bool Exists()
     => (IsFilterSet() && Count(GetFilterConditions(), 1) > 0);

    /// <summary>
    /// The return value reports whether a row was read. If the doc is mismatched, fails its CRC or
    /// carries another version, doc becomes null even though found can still be true, so callers
    /// must check doc as well.
    /// </summary>
    public bool Get(out ConfigDoc doc) {
      if (!IsFilterSet()) { doc = null; return false; }
      doc = new ConfigDoc();
      bool found = GetDecompressedDoc(colDoc, GetFilterConditions(), doc, out bool mismatch);
      if (mismatch || !found || !doc.TestCRC() || (doc.StoredVersion != Version)) { doc = null; }
      return found;
    }

    /// <summary>
    /// Calls Get on the calling thread and invokes onComplete before returning; the bytes are the
    /// doc saved with XactDoc.COMPRESS_DOC, or null when nothing was found.
    /// </summary>
    public void GetAsync([NotNull] Action<bool, byte[]> onComplete) {
      bool found = Get(out var doc);
      byte[] data = null;
      if (found) { doc.Save(out data, XactDoc.COMPRESS_DOC); }
      onComplete.Invoke(found, data);
    }

    /// <summary>
    /// Stamps the doc with the current version before compressing, so a later Get accepts it; fails
    /// without writing if compression fails.
    /// </summary>
    public bool Add(ConfigDoc doc) {
      if (!IsFilterSet()) { return false; }
      doc.StoredVersion = _version;
      if (!CompressDoc(doc, colDoc, out var blob)) { return false; }
      var columnValues = new ColumnValue [] {
        new ColumnValue(colInstance, val: Instance),
        new ColumnValue(colVersion,  val: _version),
        new ColumnValue(colDoc,      val: blob    )
      };
      return Insert(columnValues);
    }

    public bool Update(ConfigDoc doc) {
      if (!IsFilterSet()) { return false; }
      doc.StoredVersion = _version;
      if (!CompressDoc(doc, colDoc, out var blob)) { return false; }
      var columnValues = new ColumnValue [] {
        new ColumnValue(colDoc, val: blob)
      };
      return Update(columnValues, GetFilterConditions()) > 0;
    }

    public bool Delete()
     => IsFilterSet() && Delete(GetFilterConditions()) > 0;

    /// <summary>
    /// Each row under oldVersion is decompressed and checked. Rows with no blob, a bad CRC or a
    /// different stamped version are skipped. Each other row is restamped with newVersion, and the
    /// update must change exactly one row or the method stops with false. With no matching rows it
    /// returns true.
    /// </summary>
    public bool UpdateVersion(string oldVersion, string newVersion) {
      int[] columns = new int[] { colDoc };
      if (!GetDataRows(columns, GetWhereConditions(oldVersion), null, out var rows)) { return false; }
      foreach (DataRow row in rows) {
        byte[] b = GetColumnAsBlob(colDoc, row); if (b == null) { continue; }

        var versionDoc = new ConfigDoc();
        if (!DecompressDoc(versionDoc, b, colDoc) || !versionDoc.TestCRC() || (versionDoc.StoredVersion != oldVersion)) { continue; }

        versionDoc.StoredVersion = newVersion;
        if (!CompressDoc(versionDoc, colDoc, out var blob)) { return false; }
        var columnValues = new ColumnValue[] {
          new ColumnValue(colVersion, val: newVersion),
          new ColumnValue(colDoc,     val: blob      )
        };
        if (Update(columnValues, GetWhereConditions(oldVersion)) != 1) { return false; }
      }
      return true;
    }

    // ---------------------------------------------------------------------------------
    // PreWrite Functions
    // ---------------------------------------------------------------------------------

    public override PreWriteDataRow GetPreWriteFunctionForUpdate()
     => PreWriteChangeVersion;

    /// <summary>
    /// Runs the base filter-column pre-write first and returns any result other than Continue; then
    /// it overwrites the version column with _version, so an update cannot move a row out of this
    /// table's version.
    /// </summary>
    private PreWriteResultEnum PreWriteChangeVersion(DataRow row, out string reason) {
      var res = PreWriteChangeFilterColumns(row, out reason);
      if (res != PreWriteResultEnum.Continue) { return res; }
      if (FilterIncludesAll(FilterLevel) && _version != null) {
        SetColumnValue(row, colVersion, _version);
      }
      return PreWriteResultEnum.Continue;
    }
  }
}
