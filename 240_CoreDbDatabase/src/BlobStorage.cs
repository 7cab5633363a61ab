/*
 * Stores a table's blob values as files on disk and records where each file lives in the table's
 * BlobFiles table. The file name is built from the table name, each primary index value, and the
 * blob column's name plus export extension. Read, update and delete go through DoExisting, which
 * looks up the existing BlobFiles record and runs a file function in that record's directory. New
 * writes go through DoNew, which finds or creates setup records naming candidate directories,
 * writes to the first one with room, and then records the file. ReadFile, WriteFile, DeleteFile
 * and UpdateFile do the disk work through the table and wrap it in SQL log entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using ResourceRS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Core.Db.Database {
  /// <summary>
  /// For tables that save blob objects, writes the blob to the file system and saves the filename in the table.  This is
  /// a means to support read/write from different processes.  Only one process should have a table open at one time for
  /// read/write data access.
  /// </summary>
  public class BlobStorage {
    /// <summary>
    /// Set to a non-null path if the root blob dir should be overridden
    /// </summary>
    internal static string DefaultPath = null;

    /// <summary>
    /// Once a directory holds this many files, CheckDirectory moves on to a sibling directory with
    /// a numeric suffix.
    /// </summary>
    internal static int MaxFilesPerDir = 1000;

    [NotNull]
    readonly Table _table;

    /// <summary>
    /// Index into Layout.Columns of the blob column. Its name and extension form the last part of
    /// the file name.
    /// </summary>
    readonly int _blobColumnIndex;

    /// <summary>
    /// The row's primary index values in order. They form the middle parts of the file name and
    /// identify the record in BlobFiles.
    /// </summary>
    [NotNull]
    readonly IEnumerable<ColumnValue> _primaryIndexValues;

    internal BlobStorage([NotNull] Table table, int blobColumnIndex, [NotNull] IEnumerable<ColumnValue> primaryIndexValues) {
      _table = table;
      _blobColumnIndex = blobColumnIndex;
      _primaryIndexValues = primaryIndexValues;
    }

    /// <summary>
    /// Gets the file name, which is made up of the key values from the layout.
    /// </summary>
    /// <param name="tableName">Should be upper-case</param>
    [NotNull]
    private static List<string> GetKeyValues([CanBeNull] string tableName,
      [CanBeNull] IEnumerable<ColumnValue> primaryIndexValues, [CanBeNull] Column[] columns) {
      var parts = new List<string>();

      if (tableName != null) {
        parts.Add(tableName);
      }

      if (primaryIndexValues != null) {
        foreach (var wordRec in primaryIndexValues) {
          // Each key value is converted by Table.ColumnValueForKey. It is upper-cased when its
          // column is declared upper-case, so the file name does not depend on the case of the
          // given value.
          var s = Table.ColumnValueForKey(wordRec.Value);

          if (columns[wordRec.Column].StringCase == StringCaseEnum.Upper) {
            s = s.ToUpper();
          }

          parts.Add(s);
        }
      }

      return parts;
    }

    /// <summary>
    /// When saving a blob in a table, tries to save the blob to a file.  The file name is made from the index of the
    /// table.
    /// </summary>
    /// <returns>The filename</returns>

    public string GetBlobFileFilename() {
      // The parts are the table name, each key value, then the blob column name with its
      // extension. KeyValuesToFile turns these into the relative file name.
      var parts = GetKeyValues(_table.GetName(NameStyleEnum.Database), _primaryIndexValues, _table.Layout.Columns);
      Column column = _table.Layout.Columns[_blobColumnIndex];
      parts.Add(column.GetName(NameStyleEnum.Database) + column.ExportExtension);
      return BlobFileRecord.KeyValuesToFile(parts);
    }

    public bool GetBlobFileRec([NotNull] out BlobFileRecord rec, [NotNull] out string filename, [CanBeNull] out string reason) {
      filename = GetBlobFileFilename();

      // When no record exists under the current key, the table may know an older key. If it does
      // and the blob files are moved to the new key, the lookup is retried. Otherwise rec is null
      // and a reason is set.
      if (!_table.BlobFiles.Get(false, filename, out rec)) {
        if (_table.ShouldTryOldPrimaryKeyInBlobFiles(_primaryIndexValues, out IEnumerable<ColumnValue> oldPrimaryIndexValues)
            && _table.ChangePrimaryKeyInBlobFiles(_blobColumnIndex, oldPrimaryIndexValues, _primaryIndexValues, false, null, out reason)) {
          return GetBlobFileRec(out rec, out filename, out reason);
        }

        reason = ResourceRS.COULD_NOT_GET_FROM_TABLE;
        rec = null;
        return false;
      }

      reason = null;
      return true;
    }

    #region FileSystem Read

    /// <summary>
    /// File operation run on the full path. Inputs and results travel in args, so one helper serves
    /// read, write, update and delete.
    /// </summary>
    delegate bool FileSystemFunction([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason);

    bool DoExisting(BlobStorageActionEnum action, [NotNull] FileSystemFunction function, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      string filename;
      BlobFileRecord rec;

      if (!GetBlobFileRec(out rec, out filename, out reason)) {
        /*
					Base instance tables might not have their record until their value is assigned, but the
					object can be instantiated if it's XID is chosen, so the disk error cannot be reported
					for a read.
				*/
        switch (action) {
          case BlobStorageActionEnum.Read:
          case BlobStorageActionEnum.Delete:
            reason = null;
            return true;

          case BlobStorageActionEnum.Update:
            reason = null;

            // Null bytes and a null doc mean clearing the blob. With no record there is nothing to
            // clear; if there is content, the update becomes a fresh Write.
            if (args.Bytes == null && args.Doc == null) {
              return true;
            }

            return Write(args.Bytes, args.Doc, out reason);
        }
      }

      var blobFilesTable = _table.BlobFiles;

      try {
        // The stored file name is relative, and the record's directory makes it a full path.
        var actualFileName = Path.Combine(rec.Directory, filename);

        if (!function(actualFileName, args, out reason)) {
          return false;
        }

        // The BlobFiles record is removed only after the file function succeeds, so a failed disk
        // delete keeps the record.
        if (action == BlobStorageActionEnum.Delete && !blobFilesTable.Delete(rec.IsSetup, rec.File)) {
          reason = RS.COULD_NOT_DELETE_FROM_TABLE;
          return false;
        }

        reason = null;
        return true;
      } catch (Exception e) {
        reason = e.Message;
        return false;
      }
    }

    bool AddSetupRecord(string tableName, List<string> keys, string defaultDir, IBlobFilesBase bfTbl,
      List<BlobFileRecord> recs, out string reason) {
      // The setup key is the table name alone, or the table name, a dot and the first key value
      // when there are at least two key values. Example: parts [ITEMS, A, B] give directory
      // defaultDir/A and key "ITEMS.A".
      var blobKey = tableName;

      if (keys.Count > 2) {
        string dirName = keys[1];

        if (dirName != null) {
          // The key value becomes a directory name, so it is checked with PathPolice first. An
          // unsafe value is logged and the write fails.
          if (!PathPolice.IsSafePath(dirName)) {
            Log.WriteLog(LogLevel.Warning, PathPolice.GetUnsecurePathLogMsg(dirName));
            reason = RS.CANNOT_NAVIGATE_TO_PATH(dirName);
            return false;
          }
          defaultDir = Path.Combine(defaultDir, dirName);
          blobKey = string.Format("{0}{1}{2}", tableName, '.', dirName);
        }
      }

      if (!_table.DBFileSysCreateDir(defaultDir, out reason)) {
        return false;
      }

      var rec = new BlobFileRecord { File = blobKey, Directory = defaultDir, IsSetup = true };

      // If Add fails, the record may already exist, so it is read back. The write is refused only
      // when both calls fail.
      if (!bfTbl.Add(rec) && !bfTbl.Get(rec.IsSetup, rec.File, out rec)) {
        reason = RS.COULD_NOT_ADD_TO_TABLE;
        return false;
      }

      // Inserted at the front so DoNew tries this directory before the others.
      recs.Insert(0, rec);
      reason = null;
      return true;
    }

    bool DoNew([NotNull] FileSystemFunction function, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      var list = new List<string>() { string.Empty };  // Compatible with BlobFileRecord.GetKeyValuesFile
      var prefix = _table.GetName(NameStyleEnum.Database);
      var parts = GetKeyValues(prefix, _primaryIndexValues, _table.Layout.Columns);
      BlobFileRecord.AddKeyValuesToFileList(parts, list);

      if (list.Count > 1) {
        list.RemoveAt(list.Count - 1);
      }

      var bfTbl = _table.BlobFiles;
      // Fetches setup records (the true argument) for the names in list. A null result means the
      // lookup itself failed.
      var recs = bfTbl.GetRecs(true, list, false);

      if (recs == null) {
        reason = ResourceRS.COULD_NOT_GET_FROM_TABLE;
        return false;
      }

      // With no setup record yet, a root is chosen in this order: DefaultPath, the BlobFiles
      // table's current blob path, Database.UncBase for the UNC build product, and finally the
      // fixed data path. Records are then created under root/tableName.
      if (recs.Count == 0) {
        var defaultDir = DefaultPath;

        if (string.IsNullOrEmpty(defaultDir)) {
          if (!bfTbl.GetCurrentBlobPath(out defaultDir)) {
            defaultDir = null;
          }
        }

        if ((string.IsNullOrEmpty(defaultDir)) && BuildType.Product == Core.Data.BuildProductEnum.UNC) {
          defaultDir = _table.Database?.UncBase;
        }

        if (string.IsNullOrEmpty(defaultDir)) {
          defaultDir = Paths.DataXM8DataPath;
        }

        var blobDir = Path.Combine(defaultDir, prefix);

        if (!AddSetupRecord(prefix, parts, blobDir, bfTbl, recs, out reason)) {
          return false;
        }
      }

      // When only the table-wide record exists, AddSetupRecord may put a more specific record in
      // front of it, using that record's directory as the root.
      if (recs.Count == 1 && recs[0].File == prefix)  // Only the setup record exists
      {
        var dirName = recs[0].Directory;

        if (!AddSetupRecord(prefix, parts, dirName, bfTbl, recs, out reason)) {
          return false;
        }
      }

      var column = _table.Layout.Columns[_blobColumnIndex];
      parts.Add(column.GetName(NameStyleEnum.Database) + column.ExportExtension);
      var filename = BlobFileRecord.KeyValuesToFile(parts);
      var fileSaved = false;
      // Set in advance so that, if no record yields a usable directory, the failure still carries
      // a message.
      reason = RS.COULD_NOT_UPDATE_FILE_SYSTEM;

      // Candidate directories are tried in order. Null records and directories that cannot be
      // prepared are skipped, and the first successful function call ends the loop.
      foreach (var rec in recs) {
        if (rec == null || !CheckDirectory(rec)) {
          continue;
        }

        var actualFileName = Path.Combine(rec.Directory, filename);

        if (function(actualFileName, args, out reason)) {
          var newRec = new BlobFileRecord { IsSetup = false, File = filename, Directory = rec.Directory };

          // The file record is added, or updated if it already exists, to point at the directory
          // that received the file.
          if (!bfTbl.Add(newRec) && !bfTbl.Update(newRec.IsSetup, newRec.File, newRec)) {
            reason = RS.COULD_NOT_UPDATE_FILE_SYSTEM;
            return false;
          }

          fileSaved = true;
          break;
        }
      }

      if (!fileSaved) {
        return false;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Checks to make sure the folder has room.  If so, updates.  Otherwise, changes the
    /// folder to the next folder.
    /// </summary>
    [NotNull]
    internal bool CheckDirectory([NotNull] BlobFileRecord rec) {
      try {
        var dir = rec.Directory;

        // Walks sibling directories while each one exists and is full. For example, with
        // MaxFilesPerDir 1000, a full "blobs" leads to "blobs.1", then "blobs.2", stopping at the
        // first one that is missing or has room.
        while (Directory.Exists(dir) && Directory.GetFiles(dir).Length >= MaxFilesPerDir) {
          dir = IncrementDirectory(dir);
        }

        if (!Directory.Exists(dir)) {
          Directory.CreateDirectory(dir);
        }

        // The chosen directory is saved to the record so later writes start there instead of
        // scanning full folders again.
        if (rec.Directory != dir) {
          rec.Directory = dir;
          _table.BlobFiles.Update(rec.IsSetup, rec.File, rec);
        }

        return true;
      } catch {
        return false;
      }
    }

    [NotNull]
    internal static string IncrementDirectory([NotNull] string directory) {
      var index = 0;
      var dir = new DirectoryInfo(directory);
      var dirName = dir.Name;
      // The text after the last dot is the counter, and the text before the first dot is kept.
      // Examples: "data.3" gives "data.4", "data" gives "data.1", and "a.b" (non-numeric suffix)
      // gives "a.1".
      var parts = dirName.Split('.');

      if (parts.Length > 1) {
        if (!Int32.TryParse(parts[parts.Length - 1], out index)) {
          index = 0;
        }

        dirName = parts[0];
      }

      var newDir = string.Format("{0}.{1}", dirName, index + 1);

      // With no parent, the bare new name is returned.
      if (dir.Parent != null) {
        return Path.Combine(dir.Parent.FullName, newDir);
      }

      return newDir;
    }

    #endregion FileSystem Read

    #region Logging

    [NotNull]
    private static string FormatByteCount([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc) {
      // Produces log text such as "byte count = 12, doc = null".
      return (bytes == null ? "bytes = null" : "byte count = " + bytes.Length) + ", " + (doc == null ? "doc = null" : "doc has value");
    }

    [CanBeNull]
    private static LogInfo LogBegin([NotNull] string function, [NotNull] string filename, [NotNull] FileSystemFunctionArgs args) {
      return args.Table.LogBegin("BlobStorage " + function + ": '" + filename + "'");
    }

    private static bool LogEnd([CanBeNull] LogInfo logInfo, bool result, [CanBeNull] string additionalInfo, [CanBeNull] string reason) {
      var builder = new StringBuilder();
      // The text starts with the True/False result, then any extra info, then the reason only on
      // failure, joined by ", ". The result is returned so callers can pass it straight on.
      builder.Append(result);

      if (!String.IsNullOrEmpty(additionalInfo)) {
        if (builder.Length > 0) {
          builder.Append(", ");
        }

        builder.Append(additionalInfo);
      }

      if (!result && !String.IsNullOrEmpty(reason)) {
        if (builder.Length > 0) {
          builder.Append(", ");
        }

        builder.Append(reason);
      }

      SQLLogFile.LogEnd(logInfo, builder.ToString());
      return result;
    }

    #endregion Logging

    #region ICachedItem Read

    internal bool Read([CanBeNull] out byte[] bytes, [CanBeNull] ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason) {
      var args = new FileSystemFunctionArgs(_table);
      args.ZippedFilesIn = zippedFilesIn;
      var success = DoExisting(BlobStorageActionEnum.Read, ReadFile, args, out reason);
      // On failure bytes is null, even if args.Bytes was set.
      bytes = success ? args.Bytes : null;
      return success;
    }

    static void UpdateLastOpenedEstimate([NotNull] Table table, [NotNull] string filename) {
    }

    static bool ReadFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      var logInfo = LogBegin("ReadFile", filename, args);
      byte[] bytes;
      var result = args.Table.DBFileSysRead(filename, out bytes, args.ZippedFilesIn, out reason);

      if (result) {
        args.Bytes = bytes;
        UpdateLastOpenedEstimate(args.Table, filename);
      }

      return LogEnd(logInfo, result, FormatByteCount(bytes, null), reason);
    }

    #endregion ICachedItem Read

    #region ICachedItem Write

    internal bool Write([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc, [CanBeNull] out string reason) {
      var args = new FileSystemFunctionArgs(_table) { Bytes = bytes, Doc = doc };
      return DoNew(WriteFile, args, out reason);
    }

    static bool WriteFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      var logInfo = LogBegin("WriteFile", filename, args);
      bool result;

      // Writing nothing deletes the file instead of creating an empty one. DoNew still records the
      // file name when this succeeds.
      if (args.Bytes == null && args.Doc == null) {
        result = args.Table.DBFileSysDelete(filename, out reason);
      } else {
        UpdateLastOpenedEstimate(args.Table, filename);
        result = args.Table.DBFileSysWrite(filename, args.Bytes, args.Doc, out reason);
        // LastModified is stamped once the write call returns, whatever its result.
        args.LastModified = new XWDateTime(true, SaveFormat.DateTime);
      }

      return LogEnd(logInfo, result, FormatByteCount(args.Bytes, args.Doc), reason);
    }

    #endregion ICachedItem Write

    #region ICachedItem Delete

    internal bool Delete(bool recycle, [CanBeNull] out string reason) {
      var args = new FileSystemFunctionArgs(_table) { Recycle = recycle };
      // DoExisting removes the BlobFiles record after the file is deleted, and treats a missing
      // record as success.
      return DoExisting(BlobStorageActionEnum.Delete, DeleteFile, args, out reason);
    }

    static bool DeleteFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      var logInfo = LogBegin("DeleteFile", filename, args);
      var result = args.Table.DBFileSysDelete(filename, out reason);
      return LogEnd(logInfo, result, null, reason);
    }

    #endregion ICachedItem Delete

    #region ICachedItem Update

    internal bool Update([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc, bool recycle, [CanBeNull] out string reason) {
      var args = new FileSystemFunctionArgs(_table) { Bytes = bytes, Doc = doc, Recycle = recycle };
      return DoExisting(BlobStorageActionEnum.Update, UpdateFile, args, out reason);
    }

    private static bool UpdateFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
      var logInfo = LogBegin("UpdateFile", filename, args);
      // Same rule as WriteFile: null bytes and a null doc delete the file, and anything else
      // overwrites it in the directory already recorded.
      var result = args.Bytes == null && args.Doc == null
        ? args.Table.DBFileSysDelete(filename, out reason)
        : args.Table.DBFileSysWrite(filename, args.Bytes, args.Doc, out reason);

      args.LastModified = new XWDateTime(true, SaveFormat.DateTime);
      return LogEnd(logInfo, result, FormatByteCount(args.Bytes, args.Doc), reason);
    }

    #endregion ICachedItem Update
  }
}
