using System.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
  /// <summary>Database table layout and routines for the ini_files table (one instance of the class per open database)</summary>
  public class IniFilesPrevious : SimpleInstanceTable
  {
    #region Constants ------------------------------------------------------

    // Column indexes
    private const int colInstance = 0;
    /// <summary>
    /// These indexes must match the positions in the column array in GetLayout.
    /// </summary>
    private const int colFile = 1;
    private const int colSection = 2;
    private const int colKey = 3;
    private const int colValue = 4;
    #endregion
    #region Public Members  ------------------------------------------------

    /// <summary>
    /// Set as a side effect of GetLayout so UpdateLayout can create the secondary index; it stays
    /// null until GetLayout has run.
    /// </summary>
    private static Index? _index1;
    /// <summary>Returns table layout</summary>
    [NotNull]
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0), // 0
          new Column("file", Column.DataTypeEnum.String, false, 32, 0),       // 1
          new Column("section", Column.DataTypeEnum.String, false, 32, 0),    // 2
          new Column("key", Column.DataTypeEnum.String, true, 32, 0),         // 3
          new Column("value", Column.DataTypeEnum.String, true, 1024, 0),     // 4
        };

      const int found0 = 0;
      const int found1 = 1;

      // The unique key is (instance, file, section, key); key is nullable and still takes part in
      // it.
      var indexCols = new[]
        {
          columns[colInstance],
          columns[colFile],
          columns[colSection],
          columns[colKey],
        };
      // The non-unique file/section/key index serves lookups made without an instance.
      var indexColsIni = new[]
        {
          columns[colFile],
          columns[colSection],
          columns[colKey],
        };

      var indexes = new[]
        {
          new Index("i" + found0, indexCols, true, true),
          new Index("i" + found1, indexColsIni, false, false),
        };
      _index1 = indexes[found1];

      return new TableLayout("ini_files", columns, indexes);
    }
    /// <summary>
    /// This table uses the shared database, not the per-installation database the other tables here
    /// use.
    /// </summary>
    internal IniFilesPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.SharedDatabase)
    {
    }

    /// <summary>Get IniFiles value</summary>
    [CanBeNull]
    private string? GetValue([NotNull] string file, [NotNull] string section, [NotNull] string key)
    {
      // Lookups start from the default instance filter, so they only see the current instance's
      // values.
      var where = GetFilterConditions();
      where.And(new WhereCondition(colFile, file));
      where.And(new WhereCondition(colSection, section));
      where.And(new WhereCondition(colKey, key));
      if (!GetDataRows(new[] {colValue}, where, null, out DataRowCollection dataRows) || dataRows.Count == 0)
        return null;
      // Takes the first row only; a null value column gives an empty string rather than null.
      return dataRows[0][0].ToString();
    }
    [CanBeNull]
    public string? GetXactNetAddress()
    {
      // Returns null when the row is missing or the query fails.
      return GetValue("xcentral.ini", "User", "Address");
    }
    #endregion
    #region Internal Methods  ----------------------------------------------------

    /// <summary>Updates layout and data to current schema version - returns false on error and does not rollback any changes</summary>
    /// <param name="layoutVersion">Layout version</param>
    /// <param name="updateLayout">True if layout is to be updated</param>
    /// <param name="updateData">True if data is to be updated</param>
    /// <param name="reason">Reason for failure or null to indicate success</param>
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string? reason)
    {
      reason = null;

      switch (layoutVersion)
      {
        case 3:
        {
          // Version 3 adds only the secondary index; it depends on GetLayout having already set
          // _index1, which the constructor does.
          if (updateLayout && !CreateIndex(_index1!))
            return false;
          break;
        }
      }
      return true;
    }
    #endregion
  }
}
