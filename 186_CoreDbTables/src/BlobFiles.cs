/*
 * Maps rows of the blob_files table to BlobFileRecord objects and back. Each row ties a setup
 * flag, a file name and a priority to a directory, a current flag and a modification time. Lookups
 * build WhereConditions from the base filter plus the setup, file and priority columns, where a
 * null file or a priority of -1 means no restriction on that column. Directories pass through
 * DirectoryToVariable on write and DirectoryFromVariable on read, so paths under the data path are
 * stored with the placeholder prefix except on MySQL. The layout is built once into a static field
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Data;
using Core.Db.Database;
using Core.Sys;
using Core.Interface.ITables;
using Core.Interface.IDatabase;

namespace Core.Db.Tables {
  [Serializable]
  public class BlobFiles: CoreTable,  IBlobFiles {
// Columns
    private const int colSetup = 0;
    /// <summary>
    /// Each col constant is the position of its column in the array built by GetLayout, so both
    /// lists must keep the same order.
    /// </summary>
    private const int colFile = 1;
    private const int colPriority = 2;
    private const int colDirectory = 3;
    private const int colCurrent = 4;
    private const int colModified = 5;

    // 'file' and 'directory' column widths must be in sync for the Set_Directory SQL trigger
    internal const int dbLengthFile = 128;
    internal const int dbLengthDirectory = 256;

    /// <summary>
    /// Placeholder written into the directory column in place of the Paths.DataPath prefix, so
    /// stored paths do not carry the actual data path.
    /// </summary>
    internal const string DATA_PATH_VARIABLE = "<data_path>";

    // Layout Column -> don't change the table name into 'blob_file'
    private static TableLayout _layout;

    /// <summary>
    /// Builds the layout on the first call and caches it in the static _layout, so later calls and
    /// every table instance share one object; index i0 covers setup, file and priority, the columns
    /// the lookup methods filter on.
    /// </summary>
    [NotNull]
    public static TableLayout GetLayout() {
      if (_layout == null) {
        var columns = new Column [] {
new Column("setup",     Column.DataTypeEnum.Boolean, false, 0, 0),
new Column("file",      Column.DataTypeEnum.String, false, dbLengthFile, 0, fixedWidth: true, stringCase: StringCaseEnum.Unknown),
new Column("priority",  Column.DataTypeEnum.Integer, false, 0, 0),
new Column("directory", Column.DataTypeEnum.String, true, dbLengthDirectory, 0),
new Column("current",   Column.DataTypeEnum.Boolean, true, 0, 0),
new Column("modified",  Column.DataTypeEnum.XDateTime, true, 0, 0)
        };
        var idxSetupFile = new Column[] { columns[0], columns[1], columns[2]  };
        var indexes      = new Index[]  { new Index("i0", idxSetupFile, true, true) };
        _layout = new TableLayout("blob_files", columns, indexes: indexes);
      }
      return _layout;
    }

    public BlobFiles([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
     : base(GetLayout(), database, tableOwner, coreTables) {
    }

    /// <summary>
    /// Copy constructor used by ConstructCopy; the copying itself is done by the CoreTable base.
    /// </summary>
    public BlobFiles([NotNull] BlobFiles peer)
     : base(peer) {
    }

    [NotNull]
    public override ITable ConstructCopy() {
      return new BlobFiles(this);
    }

    /// <summary>
    /// Starts from the table's filter conditions and always adds the setup flag; file and priority
    /// are added only when given, so null and -1 act as wildcards, as the priority-less interface
    /// overloads rely on.
    /// </summary>
    [NotNull]
    internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] string file, int priority) {
      var where = GetFilterConditions();
      where.And(new WhereCondition(colSetup,            val: isSetup));
      if (file     != null) { where.And(new WhereCondition(colFile,     val: file)); }
      if (priority != -1  ) { where.And(new WhereCondition(colPriority, val: priority)); }
      return where;
    }

    /// <summary>
    /// List form: a null list adds no file condition. With useLike, each name matches itself or any
    /// name that extends it after a dot, e.g. "a.b" matches "a.b" and "a.b.c" but not "a.bc".
    /// Without useLike, it matches the exact names as an IN list.
    /// </summary>
    [NotNull]
    internal WhereConditions GetWhereConditions(bool isSetup, [CanBeNull] List<string> files, int priority, bool useLike) {
      var where = GetFilterConditions();
      where.And(new WhereCondition(colSetup,     val: isSetup));
      if (files != null) {
        if (useLike) {
          // Select files and also all files underneath those files
          var filesWhere = new WhereConditions();
          foreach (string file in files) {
            filesWhere.Or(new WhereCondition(colFile, val: file));
            // The name plus '.' goes through SQLLikePhrase before the % wildcard is appended, so
            // only the appended % acts as a pattern.
            filesWhere.Or(new WhereCondition(colFile, type: WhereCondition.CompareTypeEnum.@Like, val: SQLLikePhrase(file + '.')    + "%"));
          }
          where.And(filesWhere);
        } else {
          where.And(new WhereCondition(colFile, type: WhereCondition.CompareTypeEnum.@InList, val: files.ToArray()));
        }
      }
      if (priority != -1  ) { where.And(new WhereCondition(colPriority, val: priority)); }
      return where;
    }

    /// <summary>
    /// Column order read by GetDataRows; RowToRec reads the values back through the same col
    /// constants.
    /// </summary>
    [NotNull]
    private static int[] GetRecColumns()
     => new int[] { colSetup, colFile, colPriority, colDirectory, colCurrent, colModified };

    /// <summary>
    /// Joins two path parts with exactly one separator: an empty part returns the other unchanged,
    /// and with a backslash separator "C:\d\" and "\x" give "C:\d\x".
    /// </summary>
    internal static string CombinePaths(string a, string b) {
      if (string.IsNullOrEmpty(a)) { return b; }
      if (string.IsNullOrEmpty(b)) { return a; }
      string path1 = a.TrimEnd  (Path.DirectorySeparatorChar);  // This won't work if $/ is used as a directory separator.  We'll just ignore that as we assume it will never happen.
      return path1 + Path.DirectorySeparatorChar + b.TrimStart(Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// Replaces a leading data path, compared case-insensitively, with the placeholder. With
    /// DataPath "D:\App", "D:\App\Blobs" becomes "&lt;data_path&gt;\Blobs". The value comes back
    /// unchanged on MySQL, when either string is empty, or when the prefix does not match.
    /// </summary>
    internal static string DirectoryToVariable(string dir, DriverEnum driver) {
      string path = Paths.DataPath;
      return (driver == DriverEnum.@MySQL) || string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(path) || (dir.Length < path.Length) || (string.Compare(dir, 0, path, 0, path.Length, StringComparison.OrdinalIgnoreCase) != 0) ? dir :
       CombinePaths(DATA_PATH_VARIABLE, dir.Substring(path.Length));
    }

    /// <summary>
    /// Reverses DirectoryToVariable: a value starting with the placeholder gets Paths.DataPath back
    /// in its place. So "&lt;data_path&gt;\Blobs" becomes "D:\App\Blobs", and any other value, or
    /// any value on MySQL, is returned as stored.
    /// </summary>
    internal static string DirectoryFromVariable(string dir, DriverEnum driver) {
      string path = Paths.DataPath;
      return (driver == DriverEnum.@MySQL) || string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(path) || !dir.StartsWith(DATA_PATH_VARIABLE, StringComparison.OrdinalIgnoreCase) ? dir :
       CombinePaths(path, dir.Substring(DATA_PATH_VARIABLE.Length));
    }

    /// <summary>
    /// Returns null for a null row; otherwise fills a record with the directory expanded from its
    /// placeholder form.
    /// </summary>
    [CanBeNull]
    private BlobFileRecord RowToRec([CanBeNull] DataRow row) {
      if (row == null) { return null; }
      return new BlobFileRecord {
         IsSetup      = GetColumnAsBoolean (colSetup,     row),
         File         = GetColumnAsString  (colFile,      row),
         Priority     = GetColumnAsInteger (colPriority,  row),
         Directory    = DirectoryFromVariable(GetColumnAsString(colDirectory, row), Driver),
         IsCurrent    = GetColumnAsBoolean (colCurrent,   row),
         LastModified = GetColumnAsXDateTime(colModified, row) };
    }

    [NotNull]
    private ColumnValue[] GetColumnValuesFromRec([NotNull] BlobFileRecord rec)
     => new ColumnValue[] {
              new ColumnValue(colSetup,           val: rec.IsSetup     ),
              new ColumnValue(colFile,            val: rec.File        ),
              new ColumnValue(colPriority,        val: rec.Priority    ),
              new ColumnValue(colDirectory,       val: DirectoryToVariable(rec.Directory, Driver)),
              new ColumnValue(colCurrent,         val: rec.IsCurrent   ),
              new ColumnValue(colModified,        val: rec.LastModified) };

    // ---------------------------------------------------------------------------------
    // Interface IBlobFiles
    // ---------------------------------------------------------------------------------
    public bool Exists(bool isSetup, [CanBeNull] string file, int priority)
     => Count(GetWhereConditions(isSetup, file, priority), 1) > 0;

    /// <summary>
    /// Reads only the first matching row. With priority -1 several rows can match, and no ordering
    /// is requested here.
    /// </summary>
    public bool Get(bool isSetup, [NotNull] string file, int priority, [CanBeNull] out BlobFileRecord rec) {
      rec = null;
      bool found = false;
      if (GetDataRows(GetRecColumns(), GetWhereConditions(isSetup, file, priority), null, out var rows) && rows.Count > 0) {
        rec = RowToRec(rows[0]);
        found = true;
      }
      return found;
    }

    /// <summary>
    /// Returns null when the read fails and an empty list when it succeeds with no rows; the
    /// single-argument overloads rely on this to tell failure from no data.
    /// </summary>
    [CanBeNull]
    private List<BlobFileRecord> GetRecs([CanBeNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy) {
      if (!GetDataRows(GetRecColumns(), where, orderBy, out var rows)) { return null; }
      var recs = new List<BlobFileRecord>();
      foreach (DataRow row in rows) {
        recs.Add(RowToRec(row));
      }
      return recs;
    }

    // Find files and also files under directories, prioritized.
    [CanBeNull]
    public List<BlobFileRecord> GetRecs(bool isSetup, [CanBeNull] List<string> files, bool useLike) {
      // Sorts by file and then by priority, so all priorities of one file come together.
      var orderBy = new OrderBy[] { new OrderBy(colFile, true), new OrderBy(colPriority, false) };
      return GetRecs(GetWhereConditions(isSetup, files, -1, useLike), orderBy);
    }

    // Find current non-setup files modified before the given time that are located in or under the given directory.
    [CanBeNull]
    public List<BlobFileRecord> GetOldCurrentRecs([NotNull] XWDateTime olderThan, [NotNull] string currentPath) {
      // Selects current, non-setup rows older than olderThan whose directory equals currentPath or
      // lies under it with either separator.
      var where = new WhereConditions(new WhereCondition(colCurrent, val: true));
      where.And(new WhereCondition(colSetup, val: false));
      where.And(new WhereCondition(colModified, type: WhereCondition.CompareTypeEnum.@LessThan, val: olderThan));
      var dirWhere = new WhereConditions(new WhereCondition(colDirectory, val: currentPath));
      dirWhere.Or(new WhereCondition(colDirectory, type: WhereCondition.CompareTypeEnum.@Like, val: SQLLikePhrase(currentPath + "\\") + "%"));
      dirWhere.Or(new WhereCondition(colDirectory, type: WhereCondition.CompareTypeEnum.@Like, val: SQLLikePhrase(currentPath + "/")  + "%"));
      // Stored directories may hold the placeholder form written by GetColumnValuesFromRec, so the
      // same three tests are repeated for that form when it differs from the plain path.
      string variablePath = DirectoryToVariable(currentPath, Driver);
      if (variablePath != currentPath) {
        dirWhere.Or(new WhereCondition(colDirectory, val: variablePath));
        dirWhere.Or(new WhereCondition(colDirectory, type: WhereCondition.CompareTypeEnum.@Like, val: SQLLikePhrase(variablePath + "\\") + "%"));
        dirWhere.Or(new WhereCondition(colDirectory, type: WhereCondition.CompareTypeEnum.@Like, val: SQLLikePhrase(variablePath + "/")  + "%"));
      }
      where.And(dirWhere);
      return GetRecs(where, null);
    }

    /// <summary>
    /// Returns non-setup rows whose file is absent from the subquery of non-setup rows with current
    /// false, ordered by file. Null means the read failed.
    /// </summary>
    [CanBeNull]
    public List<BlobFileRecord> GetRecsForBackup()
    {
      var isNotSetup = new WhereConditions(new WhereCondition(colSetup, val: false)); isNotSetup.And(new WhereCondition(colCurrent, val: false));
      var notMoved = new WhereConditions(new WhereCondition(colSetup, val: false));
      notMoved.And(new WhereCondition(WhereCondition.CompareTypeEnum.NotInSubquery, this, isNotSetup, new[] { colFile }, new[] { colFile }));
      var orderBy = new OrderBy[] { new OrderBy(colFile, false) };
      if (!GetDataRows(GetRecColumns(), notMoved, orderBy, out var rows)) { return null; }
      var recs = new List<BlobFileRecord>();
      foreach (DataRow row in rows) {
        recs.Add(RowToRec(row));
      }
      return recs;
    }

    /// <summary>
    /// Writes the directory in placeholder form, matching what RowToRec expands on read.
    /// </summary>
    public bool Add([NotNull] BlobFileRecord rec)
     => Insert(GetColumnValuesFromRec(rec));

    /// <summary>
    /// Succeeds only if at least one row was changed; ClearCurrent and both Delete overloads also
    /// accept zero rows, and only a negative count fails them.
    /// </summary>
    public bool Update(bool isSetup, [NotNull] string file, int priority, [NotNull] BlobFileRecord rec)
     => Update(GetColumnValuesFromRec(rec), GetWhereConditions(isSetup, file, priority)) > 0;

    /// <summary>
    /// Clears the current flag on every non-setup row of the file whose priority differs from
    /// priorityToExclude, leaving that one row as it was.
    /// </summary>
    public bool ClearCurrent([NotNull] string file, int priorityToExclude) {
      var columnValues = new ColumnValue[] {
        new ColumnValue(colCurrent, val: false)
      };
      var where = GetWhereConditions(false, file, -1);
      where.And(new WhereCondition(colPriority, type: WhereCondition.CompareTypeEnum.@NotEqual, val: priorityToExclude));
      return Update(columnValues, where) >= 0;
    }

    public bool Delete(bool isSetup, [NotNull] string file, int priority)
     => Delete(GetWhereConditions(isSetup, file, priority)) >= 0;

    public bool Delete(bool isSetup, [CanBeNull] List<string> files, bool useLike)
     => Delete(GetWhereConditions(isSetup, files, -1, useLike)) >= 0;

    // ---------------------------------------------------------------------------------
    // Interface IBlobFilesBase: the forms without a priority (as 241's copy has them) match any
    // priority (-1). This version keeps no blob path table, so there is no stored current blob
    // path; BlobStorage then falls back to its other folders.
    // ---------------------------------------------------------------------------------
    public bool Exists(bool isSetup, [CanBeNull] string file)
     => Exists(isSetup, file, -1);

    public bool Get(bool isSetup, [NotNull] string file, [CanBeNull] out BlobFileRecord rec)
     => Get(isSetup, file, -1, out rec);

    public bool Update(bool isSetup, [NotNull] string file, [NotNull] BlobFileRecord rec)
     => Update(isSetup, file, -1, rec);

    public bool Delete(bool isSetup, [NotNull] string file)
     => Delete(isSetup, file, -1);

    /// <summary>
    /// Always reports that no path is stored and sets path to null.
    /// </summary>
    public bool GetCurrentBlobPath(out string path) {
      path = null;
      return false;
    }

    /// <summary>
    /// Moves one row to priority 0 and shifts the rows before it back by one. With priorities 0, 1
    /// and 2, moving 2 first sets it to -1; adding 1 to every row below 2 then gives 0 for the
    /// moved row and 1 and 2 for the old 0 and 1.
    /// </summary>
    public bool MoveToTopPriority(bool isSetup, [NotNull] string file, int priority) {
      var where = GetWhereConditions(isSetup, file, priority);
      ColumnValue[] columnValues = new ColumnValue[] {
        new ColumnValue(colPriority, val: -1)
      };
      // Fails unless exactly one row was moved to priority -1, which the shift below makes 0.
      if (Update(columnValues, where) != 1) { return false; }
      
      where = GetWhereConditions(isSetup, file, -1);
      where.And(new WhereCondition(colPriority, type: WhereCondition.CompareTypeEnum.@LessThan, val: priority));
      // ModifiedColumn makes the update add 1 to each row's own priority value rather than writing
      // a fixed number.
      columnValues = new ColumnValue[] {
        new ColumnValue(colPriority, val: new ModifiedColumn(colPriority, modifyFunction: ModifiedColumn.ModifyFunctionEnum.Plus, param1: "1", param2: null)) // add 1 to all priorities that were ahead of this one
      };
      return Update(columnValues, where) >= 0;
    }
  }
}
