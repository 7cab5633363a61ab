using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using RS = Core.Data.Res.RS;

namespace Core.Db.Database
{
/// <summary>
/// The ITableManagerCollection members (backups before an update, the update itself, the
/// backups of stored blob files) that this version's TableManagerCollection lacks, joined from
/// 055_CoreDbDatabase/src/TableManagerCollection.cs with the helpers they call.
/// </summary>
public partial class TableManagerCollection : ITableManagerCollection {
	public bool BackupDatabases(string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = null;
		var failed = new List<DatabaseResult>();
		if (!BackupAllDatabases(path, failed, prog, true)) {
			reason = RS.COULD_NOT_BACKUP_THE_FOLLOWING_DATABASES;
			string list = string.Empty;
			foreach (var result in failed) {
				if (list.Length > 0) list += ", ";
				list += result.Database.GetName(NameStyleEnum.Database);
			}
			reason += list;
			return false;
		}
		return true;
	}
	/// <summary>
	/// Copies a tree, subdirectories first. A missing source counts as success. An existing target
	/// file makes CopyTo throw, and that is reported as a failure, so the target should be fresh.
	/// </summary>
	public bool CopyDirectory([NotNull] string fromPath, [NotNull] string toPath, out string reason) {
		reason = null;
		try {
			DirectoryInfo di = new DirectoryInfo(fromPath);
			if (!di.Exists) return true;
			DirectoryInfo[] diSubDirArray = di.GetDirectories();
			foreach (DirectoryInfo diSubDir in diSubDirArray) {
				if (!CopyDirectory(diSubDir.FullName, Path.Combine(toPath, diSubDir.Name), out reason)) return false;
			}
			FileInfo[] fiArray = di.GetFiles();
			DirectoryInfo diTo = new DirectoryInfo(toPath);
			if (!diTo.Exists) diTo.Create();
			foreach (FileInfo fi in fiArray) {
				fi.CopyTo(Path.Combine(diTo.FullName, fi.Name));
			}
		} catch (Exception e) {
			reason = e.Message;
			return false;
		}
		return true;
	}
	/// <summary>
	/// Copies a table's file-stored blobs into numbered files and writes map.txt, where each line
	/// reads "original|copy", for the restore step. File numbers run on across subdirectories:
	/// files 1 to 999 go into "1", and once fileNum reaches 1000 the rest go into "2", and so on.
	/// </summary>
	private bool BackupFileSystemFilesForTable([NotNull] Table table, [NotNull] string path, [CanBeNull] out string reason) {
		if (!table.HasBlobStoragePath) { reason = null; return true; }
		string dirTable = Path.Combine(path, table.Layout.TableName);
		var desiredField = new List<string>();
		desiredField.Add(table.GetName(NameStyleEnum.Database));
		List<BlobFileRecord> blobs = table.BlobFiles.GetRecs(false, desiredField, true);
		if (blobs == null) { reason = RS.COULD_NOT_GET_FROM_TABLE; return false; }
		SysFile.CreateDirectoryIfNotExist(dirTable, false);
		int dirNum = 1;
		string subDir = Path.Combine(dirTable, dirNum.ToString());
		SysFile.CreateDirectoryIfNotExist(subDir, false);
		int fileNum = 1;
		List<string> mapLines = new List<string>();
		foreach (BlobFileRecord blobFile in blobs) {
			String srcFileName = blobFile.FullName;
			String dstFileName = Path.Combine(subDir, fileNum.ToString());
			File.Copy(srcFileName, dstFileName, true);
			mapLines.Add(String.Format("{0}|{1}", srcFileName, dstFileName));
			++fileNum;
			if (fileNum % 1000 == 0) {
				++dirNum;
				subDir = Path.Combine(dirTable, dirNum.ToString());
				SysFile.CreateDirectoryIfNotExist(subDir, false);
			}
		}
		File.WriteAllLines(Path.Combine(dirTable, "map.txt"), mapLines.ToArray());
		reason = null;
		return true;
	}
	public bool BackupFileSystemFiles([NotNull] string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = null;
		ProgressHelpers.Begin(prog, RS.BACKINGUP_DATABASES, int.MaxValue);
		try {
			foreach (Table table in GetAllTables(false)) {
				if (table == null) continue;
				if (!BackupFileSystemFilesForTable(table, path, out reason)) return false;
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return true;
	}
	/// <summary>
	/// Adds the manager's database only when no entry already compares equal to it. Managers that
	/// share a database therefore appear just once, and order of first appearance is kept.
	/// </summary>
	private static void AddDistinctDatabase([CanBeNull] TableManager tableManager, [NotNull] List<Database> databases) {
		if (tableManager == null) return;
		Database init = tableManager.Database;
		if (init == null) return;
		bool found = false;
		for (int i = 0; i < databases.Count; ++i) {
			if (init.Compare(databases[i]) == 0) {
				found = true;
				break;
			}
		}
		if (!found) {
			databases.Add(init);
		}
	}
	public Database[] GetDistinctDatabases() {
		var result = new List<Database>();
		if (TableManagers != null) {
			foreach (TableManager tableManager in _tableManagers) {
				AddDistinctDatabase(tableManager, result);
			}
		}
		return result.ToArray();
	}
	/// <summary>
	/// Drops each distinct database. With onlyIfEmpty set, only empty ones go; the rest are passed
	public bool BackupAllDatabases(string path, [NotNull] List<DatabaseResult> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Database[] databases = GetDistinctDatabases();
		int count = databases.Length;
		// The progress maximum is int.MaxValue and no value is ever set, so the bar shows activity
		// rather than a fraction.
		ProgressHelpers.Begin(prog, RS.BACKINGUP_DATABASES, int.MaxValue);
		try {
			for (int i = 0; i < count; ++i) {
				Database database = databases[i];
				ProgressHelpers.CurrentItem(prog, database == null ? string.Empty : database.GetName(NameStyleEnum.Database));
				string reason;
				if (database != null && !database.Backup(path, out reason)) {
					failed.Add(new DatabaseResult(database, reason));
					if (stopOnFirstFailure) break;
				}
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	public bool PreUpdate([NotNull] string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = "";
		foreach (TableManager tableManager in _tableManagers) {
			if (!tableManager.PreUpdate(path, prog, out reason)) return false;
		}
		return true;
	}
	public bool PostUpdate(string path, bool updateFailed, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = "";
		for (int i = 0; i < _tableManagers.Length; ++i) {
			var tableManager = _tableManagers[i];
			// Only the last manager is treated as the application one.
			bool isApp = i == _tableManagers.Length - 1;
			if (!tableManager.PostUpdate(path, updateFailed, isApp, prog, out reason)) return false;
		}
		return true;
	}
	public bool UpdateAll([NotNull] IVirtualDirectory path, [CanBeNull] IDynamicProgress prog, UpdateProfileTables updateProfileTables, bool includeBaseInstanceTables, out string reason) {
		reason = "";
		foreach (TableManager tableManager in _tableManagers) {
			if (!tableManager.Update(path, prog, updateProfileTables, includeBaseInstanceTables, out reason)) return false;
		}
		return true;
	}
	/// <summary>
	/// Deep copy: each peer manager is rebuilt through ConstructCopy. A peer with a null array
	/// leaves this one null too, and most members then throw. Joined from 055's
	/// TableManagerCollection.cs (Core.Db.Tables' CoreTableManagers and SharedTableManagers copy
	/// through it).
	/// </summary>
	public TableManagerCollection([NotNull] TableManagerCollection peer) {
		TableManager[] peerTableManagers = peer._tableManagers;
		if (peerTableManagers != null) {
			int howMany = peerTableManagers.Length;
			_tableManagers = new TableManager[howMany];
			for (int i = 0; i < howMany; ++i) {
				_tableManagers[i] = peerTableManagers[i].ConstructCopy();
			}
		}
	}
	// Joined from 055's TableManagerCollection.cs (Ixrerio.Db.Tables' Xm8Tables and XCMiniDatabase
	// connect through them): with pooling and the registry check, and from the settings kept under
	// a data path (a null path or unreadable settings fail as SettingsNotLoaded, the path as info).
	public bool Connect([NotNull] Settings settings, out TableManager.ConnectFailureEnum reason, ref string additionalInfo) {
		return Connect(settings, out reason, ref additionalInfo, null, true, true);
	}
	public bool Connect(string dataPath, bool remote, out TableManager.ConnectFailureEnum reason, ref string additionalInfo, bool usePooling, bool checkRegistry) {
		Settings settings = dataPath == null ? null : new Settings(dataPath, remote);
		if (settings == null || !settings.LoadFromXml()) {
			reason = TableManager.ConnectFailureEnum.SettingsNotLoaded;
			additionalInfo = dataPath;
			return false;
		}
		return Connect(settings, out reason, ref additionalInfo, null, usePooling, checkRegistry);
	}
}
}
