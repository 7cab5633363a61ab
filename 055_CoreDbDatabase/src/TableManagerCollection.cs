/*
 * Runs connection, database backup, restore and drop, blob file copy, and table create, drop,
 * clear, load, export and update steps over an ordered array of TableManager objects. Most bulk
 * methods clear a caller's failure list, run between ProgressHelpers Begin and an End in finally,
 * and return true only if that list stays empty. Settings is assigned only inside Connect, so
 * clearing, loading and SetInProgress need Connect first. Load state lives in the Settings XML:
 * clearing marks eligible managers InProgress and remembers them, LoadAllTables loads only
 * managers this computer marked InProgress and records Complete or Incomplete, and LoadAborted
 * resets the remembered marks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ServiceProcess;
using System.Security.Principal;
using System.Diagnostics;
using System.Net.NetworkInformation;

using ADODB;
using ADOX;

using Core.Data;
using Core.Sys;
using Core.Interface.IDatabase;

using Core.Data.Res;

namespace Core.Db.Database {
public class TableManagerCollection : ITableManagerCollection {
	/// <summary>
	/// Order matters: index 0 gets true as its second Connect argument, PostUpdate passes isApp
	/// true to the last entry, and clears and table drops walk the array backwards. The array is
	/// null when copied from a peer whose array was null.
	/// </summary>
	private readonly TableManager[] _tableManagers;
	/// <summary>
	/// Holds the managers that SetInProgress marked successfully and is created on first use;
	/// LoadAborted resets their saved collection info, and entries are only ever added.
	/// </summary>
	private List<TableManager> _inProgress;
	public TableManagerCollection(TableManager[] tableManagers) {
		_tableManagers = tableManagers;
	}
	/// <summary>
	/// Deep-copies each peer manager through ConstructCopy; Connected, Settings and the in-progress
	/// list are not copied, so the copy starts unconnected.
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
	public IEnumerable<ITableManager> TableManagers {
		get { return _tableManagers; }
	}
	public TableManager[] TableManagerArray {
		get { return _tableManagers; }
	}
	/// <summary>
	/// Joins every manager's FilteredTableArray in manager order, treating null as empty, and can
	/// then reverse the whole list: managers A{t1,t2} and B{t3} give t1,t2,t3, or t3,t2,t1 when
	/// reverse is true.
	/// </summary>
	public Table[] GetAllTables(bool reverse) {
		var list = new List<Table>();
		foreach (TableManager tableManager in _tableManagers) {
			list.AddRange(tableManager.FilteredTableArray ?? new Table[] { });
		}
		if (reverse) list.Reverse();
		return list.ToArray();
	}
	public bool Connected { get; private set; }
	public Settings Settings { get; private set; }
	public bool Connect([NotNull] Settings settings, out TableManager.ConnectFailureEnum reason, ref string additionalInfo) {
		return Connect(settings, out reason, ref additionalInfo, true, true);
	}
	public bool Connect([NotNull] Settings settings, out TableManager.ConnectFailureEnum reason, ref string additionalInfo, bool usePooling, bool checkRegistry) {
		var connected = true;
		Settings = settings;
		reason = TableManager.ConnectFailureEnum.NoError;
		// additionalInfo is reused as each manager's out argument, so failure text builds up in
		// retInfo, seeded with the caller's text, and is copied back at the end; messages from
		// managers that connect are dropped.
		string originalInfo = additionalInfo ?? string.Empty, retInfo = originalInfo;
		for (int i = 0; i < _tableManagers.Length; ++i) {
			TableManager.ConnectFailureEnum thisReason;
			if (!_tableManagers[i].Connect(settings, i == 0, out thisReason, out additionalInfo, usePooling, checkRegistry)) {
				connected = false;
				reason = thisReason;
				if (retInfo.Length > 0) retInfo += "\n\n";
				retInfo += additionalInfo;
				// A LayoutScripted failure lets later managers still connect, while any other
				// failure stops the loop. Example: caller text "x", manager 0 fails LayoutScripted
				// with "a", manager 1 fails otherwise with "b": the result is "x\n\na\n\nb", the
				// reason is manager 1's, and no later manager is tried.
				if (reason != TableManager.ConnectFailureEnum.LayoutScripted) break;
			}
		}
		additionalInfo = retInfo;
		Connected = connected;
		return connected;
	}
	public bool Connect(string dataPath, bool remote, out TableManager.ConnectFailureEnum reason, ref string additionalInfo) {
		return Connect(dataPath, remote, out reason, ref additionalInfo, true, true);
	}
	/// <summary>
	/// A null path, or settings XML that fails to load, returns SettingsNotLoaded with the path in
	/// additionalInfo and leaves Settings and Connected unchanged.
	/// </summary>
	public bool Connect(string dataPath, bool remote, out TableManager.ConnectFailureEnum reason, ref string additionalInfo, bool usePooling, bool checkRegistry) {
		Settings settings = dataPath == null ? null : new Settings(dataPath, remote);
		if (settings == null || !settings.LoadFromXml()) {
			reason = TableManager.ConnectFailureEnum.SettingsNotLoaded;
			additionalInfo = dataPath;
			return false;
		}
		return Connect(settings, out reason, ref additionalInfo, usePooling, checkRegistry);
	}
	public void AlterConnectionString(bool usePooling) {
		foreach (TableManager tableManager in _tableManagers) {
			tableManager.AlterConnectionString(usePooling);
		}
	}
	/// <summary>
	/// Stops at the first failing database, so the reason is the resource text followed by that
	/// single database's name with its extension.
	/// </summary>
	public bool BackupDatabases(string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = null;
		var failed = new List<DatabaseResult>();
		if (!BackupAllDatabases(path, failed, prog, true)) {
			reason = RS.COULD_NOT_BACKUP_THE_FOLLOWING_DATABASES;
			string list = string.Empty;
			foreach (var result in failed) {
				if (list.Length > 0) list += ", ";
				list += result.Database.GetName(NameStyleEnum.DatabaseExtension);
			}
			reason += list;
			return false;
		}
		return true;
	}
	/// <summary>
	/// Copies subdirectories recursively before this level's files, and a missing source counts as
	/// success. Every destination directory is created, even an empty one. FileInfo.CopyTo does not
	/// overwrite, so an existing target file throws, and any exception becomes the reason.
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
	/// Copies every blob file of a table that has a blob storage path into
	/// path/TableName/folder/number. It then writes map.txt in the table folder with one
	/// "source|destination" line per file. A table without blob storage succeeds at once.
	/// </summary>
	private bool BackupFileSystemFilesForTable([NotNull] Table table, [NotNull] string path, [CanBeNull] out string reason) {
		if (!table.HasBlobStoragePath) { reason = null; return true; }
		string dirTable = Path.Combine(path, table.Layout.TableName);
		var desiredField = new List<string>();
		desiredField.Add(table.GetName(NameStyleEnum.BlobField));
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
			// fileNum keeps counting across folders, and a new folder opens each time it reaches a
			// multiple of 1000. Files 1 to 999 go to folder 1; after the 999th copy fileNum is
			// 1000, so folder 2 starts and holds files 1000 to 1999.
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
		// The range is int.MaxValue and no value is ever set, so progress stays indeterminate; the
		// first failing table ends the run with its reason.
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
	/// Undoes BackupFileSystemFilesForTable: for each map.txt line it copies the recorded
	/// destination back over the recorded source. The path argument only locates map.txt; the
	/// copies are read from wherever the backup recorded them.
	/// </summary>
	private bool RestoreFileSystemFilesForTable([NotNull] Table table, [NotNull] string path, [CanBeNull] out string reason) {
		if (!table.HasBlobStoragePath) { reason = null; return true; }
		string dirTable = Path.Combine(path, table.Layout.TableName);
		if (Directory.Exists(dirTable)) {
			// The directory for this table exists (assuming previous backup)
			string map = Path.Combine(dirTable, "map.txt");
			if (File.Exists(map)) {
				// The map file exists (assuming previous backup)
				var mapLines = File.ReadAllLines(map);
				foreach (var mapLine in mapLines) {
					try {
						// Read one line of the map file and try to break it into two parts.
						var parts = mapLine.Split(new char[] { '|' });
						if (parts.Length != 2) {
							reason = RS.INVALID_DATA_X_IN_Y(mapLine, map);
							return false;
						}
						var srcFileName = parts[0];
						var oldDir = Path.GetDirectoryName(srcFileName);
						// The source folder is created through the table so File.Copy has
						// somewhere to write; a failure here ends the restore with the table's
						// reason.
						if (oldDir != null && !table.DBFileSysCreateDir(oldDir, out reason)) return false;
						var dstFileName = parts[1];
						if (srcFileName != null && dstFileName != null) File.Copy(dstFileName, srcFileName, true);
					} catch (Exception e) {
						reason = e.Message;
						return false;
					}
				}
			}
		}
		// A missing table folder or map file counts as success, as does a table without blob
		// storage.
		reason = null;
		return true;
	}
	public bool RestoreFileSystemFiles([NotNull] string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = null;
		ProgressHelpers.Begin(prog, RS.RESTORING_DATABASES, int.MaxValue);
		try {
			foreach (Table table in GetAllTables(false)) {
				if (table == null) continue;
				if (!RestoreFileSystemFilesForTable(table, path, out reason)) return false;
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return true;
	}
	/// <summary>
	/// Treats Compare returning 0 as equality in a linear scan and skips null managers and
	/// databases, so the first manager that names a database fixes its position.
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
	/// onlyIfEmpty spares non-empty databases without counting them as failures. IsEmpty is checked
	/// first, so it is queried even when onlyIfEmpty is false. Progress advances once per database,
	/// whether or not it was dropped.
	/// </summary>
	public bool DropAllDatabases(bool onlyIfEmpty, [NotNull] List<Database> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Database[] databases = GetDistinctDatabases();
		int count = databases.Length;
		ProgressHelpers.Begin(prog, RS.DELETING_DATABASES, count);
		try {
			for (int i = 0; i < count; ++i) {
				Database database = databases[i];
				ProgressHelpers.CurrentItem(prog, database == null ? string.Empty : database.GetName(NameStyleEnum.DatabaseExtension));
				if (database != null) {
					if (database.IsEmpty() || !onlyIfEmpty) {
						if (!database.Drop()) {
							failed.Add(database);
							if (stopOnFirstFailure) break;
						}
					}
				}
				ProgressHelpers.SetValue(prog, i + 1);
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	public bool BackupAllDatabases(string path, [NotNull] List<DatabaseResult> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Database[] databases = GetDistinctDatabases();
		int count = databases.Length;
		ProgressHelpers.Begin(prog, RS.BACKINGUP_DATABASES, int.MaxValue);
		try {
			for (int i = 0; i < count; ++i) {
				Database database = databases[i];
				ProgressHelpers.CurrentItem(prog, database == null ? string.Empty : database.GetName(NameStyleEnum.DatabaseExtension));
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
	public bool RestoreAllDatabases(string path, [NotNull] List<DatabaseResult> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Database[] databases = GetDistinctDatabases();
		int count = databases.Length;
		ProgressHelpers.Begin(prog, RS.RESTORING_DATABASES, int.MaxValue);
		try {
			for (int i = 0; i < count; ++i) {
				Database database = databases[i];
				ProgressHelpers.CurrentItem(prog, database == null ? string.Empty : database.GetName(NameStyleEnum.DatabaseExtension));
				string reason;
				if (database != null && !database.Restore(path, null, out reason)) {
					failed.Add(new DatabaseResult(database, reason));
					if (stopOnFirstFailure) break;
				}
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	/// <summary>
	/// CreateOneTable adds creation failures to failed and layout mismatches to diffLayout. A
	/// layout difference makes the result false only when stopOnFirstLayoutDifference ends the run.
	/// diffLayout is not cleared, so entries already in it trigger that stop after the first table.
	/// </summary>
	public bool CreateAllTables([NotNull] List<TableResult> failed, [NotNull] List<Table> diffLayout, [CanBeNull] IDynamicProgress prog, bool stopOnFirstCreateFailure, bool stopOnFirstLayoutDifference) {
		failed.Clear();
		Table[] tables = GetAllTables(false);
		ProgressHelpers.Begin(prog, RS.CREATING_TABLES, tables.Length);
		try {
			// The finally block closes the foreach state and the progress, also on the early
			// returns below.
			Table.BeginForeach();
			for (int i = 0; i < tables.Length; ++i) {
				Table table = tables[i];
				ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.Table));
				TableManager.CreateOneTable(table, failed, diffLayout);
				ProgressHelpers.SetValue(prog, i + 1);
				if (failed.Count > 0 && stopOnFirstCreateFailure) return false;
				if (diffLayout.Count > 0 && stopOnFirstLayoutDifference) return false;
			}
		} finally {
			Table.EndForeach();
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	public bool DropAllTables([NotNull] List<Table> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Table[] tables = GetAllTables(true);
		ProgressHelpers.Begin(prog, RS.DELETING_TABLES, tables.Length);
		try {
			Table.BeginForeach();
			for (int i = 0; i < tables.Length; ++i) {
				Table table = tables[i];
				ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.Table));
				TableManager.DropOneTable(table, failed);
				ProgressHelpers.SetValue(prog, i + 1);
				if (failed.Count > 0 && stopOnFirstFailure) return false;
			}
		} finally {
			Table.EndForeach();
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	/// <summary>
	/// Reloads Settings and derives flags from the DataExists action. For Reset, an InProgress
	/// status sets alreadyInProgress, and Complete allows clearing only if it finished before
	/// DataExists.When (finished at T1, reset at a later T2, so canClear). Any other status allows
	/// clearing. Unknown sets isUnknown, and other actions leave all flags false.
	/// </summary>
	private void PrepareTableManagerForLoad([NotNull] TableManager tableManager, bool fromLoad, out TableCollectionInfo tcInfo, out bool alreadyInProgress, out bool canClear, out bool isUnknown) {
		Settings.LoadFromXml(true);
		var action = Settings.DataExists.Action;
		tcInfo = Settings.GetTableCollectionInfo(tableManager);
		canClear = false;
		alreadyInProgress = false;
		isUnknown = false;
		switch (action) {
		case DataExistsInfo.ActionEnum.Reset:
			if (tcInfo.LoadStatus == TableCollectionInfo.LoadStatusEnum.InProgress) alreadyInProgress = true;
			else if (tcInfo.LoadStatus == TableCollectionInfo.LoadStatusEnum.Complete) canClear = tcInfo.When < Settings.DataExists.When;
			else canClear = true;
			break;
		case DataExistsInfo.ActionEnum.Unknown:
			isUnknown = true;
			break;
		}
		// The flags are always computed. Once a clear call sets PreparedToLoad, later calls stop
		// here and never mark the manager again. Load calls leave the flag false, so each of them
		// can mark it again. SetInProgress failures are ignored.
		if (tableManager.PreparedToLoad) return;
		tableManager.PreparedToLoad = !fromLoad;
		if (canClear) {
			string ignoreReason;
			SetInProgress(tableManager, out ignoreReason);
		}
	}
	public bool ClearAllTables(bool wantClear, bool tryDrop, [NotNull] List<TableResult> failed, [CanBeNull] IDynamicProgress prog) {
		failed.Clear();
		int num = 0;
		// This filtered array only sizes the progress; the loop walks each manager's TableArray,
		// taking the last manager and the last table first.
		Table[] tables = GetAllTables(true);
		ProgressHelpers.Begin(prog, RS.CLEARING_TABLES, tables.Length);
		try {
			for (int j = _tableManagers.Length - 1; j >= 0; j--) {
				TableManager tableManager = _tableManagers[j];
				if (tableManager != null) {
					TableCollectionInfo tcInfo;
					bool alreadyInProgress, canClear, isUnknown;
					// Preparation runs even when wantClear is false, so a manager can be marked
					// InProgress without any rows being cleared.
					PrepareTableManagerForLoad(tableManager, false, out tcInfo, out alreadyInProgress, out canClear, out isUnknown);
					tables = tableManager.TableArray;
					for (int i = tables.Length - 1; i >= 0; i--) {
						Table table = tables[i];
						ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.Table));
						if (alreadyInProgress) {
							failed.Add(new TableResult(table, RS.TABLE_SETUP_IS_ALREADY_IN_PROGRESS));
						} else if (isUnknown) {
							failed.Add(new TableResult(table, RS.UNKNOWN_DATA_EXISTS_ACTION_SPECIFIED));
						} else if (wantClear) {
							if (canClear) {
								int oldRecCount = table.Count(null, -1);
								if (oldRecCount > 0) {
									bool tryDelete = true;
									// When allowed, dropping and recreating is tried first, and
									// deleting rows is the fallback if the drop fails. A dropped
									// table that cannot be recreated is reported, and no delete is
									// tried for it.
									if (tryDrop) {
										if (table.Drop()) {
											if (!table.Create()) {
												failed.Add(new TableResult(table, RS.TABLE_DROPPED_COULDNT_RECREATE));
											}
											tryDelete = false; // Because we have just wiped the table.
										}
									}
									if (tryDelete) {
										var revised = table.Delete(null);
										// A partial delete counts as a failure: with 10 rows and
										// Delete returning 7, the message is built from 7 and 10.
										if (revised != oldRecCount) {
											StringBuilder message = new StringBuilder();
											message.AppendFormat(RS.ONLY_DELETED_OF_ROWS(revised, oldRecCount));
											failed.Add(new TableResult(table, message.ToString()));
										}
									}
								}
							}
						}
						ProgressHelpers.SetValue(prog, ++num);
					}
				}
			}
			// Any failure resets every manager this instance has marked InProgress, not only those
			// marked during this call.
			if (failed.Count != 0) LoadAborted();
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	/// <summary>
	/// Reloads the XML, stamps the manager's collection info as InProgress with this computer's
	/// name and the process id and name, then saves it. The manager is remembered for LoadAborted
	/// only after the save succeeds.
	/// </summary>
	public bool SetInProgress(TableManager tableManager, out string reason) {
		if (!Settings.LoadFromXml()) { reason = RS.COULD_NOT_LOAD_XML_FROM_FILE(Settings.Filename ?? string.Empty); return false; }
		var tcInfo = Settings.GetTableCollectionInfo(tableManager);
		tcInfo.LoadStatus = TableCollectionInfo.LoadStatusEnum.InProgress;
		tcInfo.Who = ApplicationData.ComputerName;
		var proc = Process.GetCurrentProcess();
		tcInfo.ProcessID = proc.Id;
		string procName;
		try { procName = proc.ProcessName; } catch { procName = string.Empty; }
		tcInfo.ProcessName = procName;
		if (!Settings.SaveToXml(out reason)) return false;
		if (_inProgress == null) _inProgress = new List<TableManager>();
		_inProgress.Add(tableManager);
		reason = null;
		return true;
	}
	/// <summary>
	/// Resets the collection info of every remembered manager and saves once, ignoring the save
	/// result. Does nothing when no manager is remembered or the XML will not load.
	/// </summary>
	public void LoadAborted() {
		if (_inProgress == null || _inProgress.Count <= 0) return;
		if (!Settings.LoadFromXml()) return;
		for (int i = 0; i < _inProgress.Count; ++i) {
			var tableManager = _inProgress[i];
			var tcInfo = Settings.GetTableCollectionInfo(tableManager);
			tcInfo.Reset();
		}
		string reason;
		Settings.SaveToXml(out reason);
	}
	/// <summary>
	/// Returns false before clearing failed or starting progress when the settings XML will not
	/// load.
	/// </summary>
	public bool LoadAllTables([NotNull] IVirtualDirectory path, bool wipeFirst, bool onlyIfEmpty, [NotNull] List<TableResult> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		if (!Settings.LoadFromXml(true)) return false;
		failed.Clear();
		int num = 0;
		Table[] tables = GetAllTables(false);
		ProgressHelpers.Begin(prog, RS.LOADING_TABLES, tables.Length);
		try {
			foreach (TableManager tableManager in TableManagers) {
				if (tableManager == null) {
					continue; // skip this one
				}
				TableCollectionInfo tcInfo;
				bool alreadyInProgress, canClear, isUnknown;
				PrepareTableManagerForLoad(tableManager, true, out tcInfo, out alreadyInProgress, out canClear, out isUnknown);
				// Only managers currently marked InProgress are loaded; the others are skipped
				// without a failure entry.
				if (tcInfo.LoadStatus != TableCollectionInfo.LoadStatusEnum.InProgress) {
					continue;
				}
				if (tcInfo.Who != ApplicationData.ComputerName) {
					continue; // LoadAllTables may have race condition among multiple instances on network.
				}
				// initSize makes the saved status reflect only this manager's new failures:
				// Complete when none were added, Incomplete otherwise.
				int initSize = failed.Count;
				var action = Settings.DataExists.Action;
				tables = tableManager.TableArray;
				foreach (Table table in tables) {
					ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.Table));
					// Only the Reset action loads rows; any other action still walks the tables
					// for progress but loads nothing.
					switch (action) {
					case DataExistsInfo.ActionEnum.Reset:
						TableManager.LoadOneTable(path, wipeFirst, onlyIfEmpty, table, prog, failed);
						break;
					}
					if (failed.Count > 0 && stopOnFirstFailure) break;
					ProgressHelpers.SetValue(prog, ++num);
				}
				if (Settings.LoadFromXml()) {
					var tcInfo2 = Settings.GetTableCollectionInfo(tableManager);
					tcInfo2.LoadStatus = failed.Count == initSize ? TableCollectionInfo.LoadStatusEnum.Complete : TableCollectionInfo.LoadStatusEnum.Incomplete;
					string ignoreReason;
					Settings.SaveToXml(out ignoreReason);
				}
				if (failed.Count > 0 && stopOnFirstFailure) break;
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	public bool ExportAllTables(ExportStyleEnum style, [NotNull] string path, bool exportEmpty, [NotNull] List<TableResult> failed, [CanBeNull] IDynamicProgress prog, bool stopOnFirstFailure) {
		failed.Clear();
		Table[] tables = GetAllTables(false);
		ProgressHelpers.Begin(prog, RS.EXPORTING_TABLES, tables.Length);
		try {
			// The same extraHeaders variable is passed by ref to every export, so whatever one
			// table's export leaves in it reaches the next.
			var extraHeaders = new List<string>();
			for (int i = 0; i < tables.Length; ++i) {
				Table table = tables[i];
				ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.Table));
				string reason;
				if (!table.Export(path, false, style, exportEmpty, false, ref extraHeaders, out reason)) {
					failed.Add(new TableResult(table, reason));
				}
				if (failed.Count > 0 && stopOnFirstFailure) break;
				ProgressHelpers.SetValue(prog, i + 1);
			}
		} finally {
			ProgressHelpers.End(prog);
		}
		return failed.Count == 0;
	}
	public bool PreUpdate([NotNull] string path, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = "";
		foreach (TableManager tableManager in _tableManagers) {
			// Each call overwrites reason, so on success it holds the last manager's reason; it
			// stays empty only when there are no managers.
			if (!tableManager.PreUpdate(path, prog, out reason)) return false;
		}
		return true;
	}
	public bool PostUpdate(string path, bool updateFailed, [CanBeNull] IDynamicProgress prog, out string reason) {
		reason = "";
		for (int i = 0; i < _tableManagers.Length; ++i) {
			var tableManager = _tableManagers[i];
			// Only the last manager is flagged as the app entry, every manager gets the same
			// updateFailed, and the first failure stops the loop.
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
}
}
