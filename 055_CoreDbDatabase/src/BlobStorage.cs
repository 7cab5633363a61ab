/*
 * Stores blob column values as files on disk, with each file tracked by a record in the table's
 * BlobFiles. The file name is built from the table name, the primary key values, and the blob
 * column's name plus its export extension. Read, Delete and Update go through DoExisting, which
 * finds the existing records and runs a file function in each record's directory until one
 * succeeds. Write, Copy and Move go through DoNew, which finds or creates a directory record and
 * then adds a current record for the file. The static file functions share one
 * FileSystemFunctionArgs, which carries inputs in and Bytes and LastModified back out, and each of
 * them logs its start and result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Data;
using Core.Data.Res;
using Core.Interface;
using Core.Sys;

namespace Core.Db.Database {
	public class BlobStorage {
		/// <summary>
		/// Once a directory holds this many files, CheckDirectory switches to a new numbered
		/// sibling directory.
		/// </summary>
		internal static int MaxFilesPerDir = 1000;

		[NotNull] private readonly Table _table;
		private readonly int _blobColumnIndex;
		[NotNull] private readonly IEnumerable<ColumnValue> _primaryIndexValues;

		/// <summary>
		/// When non-null, used in DoNew as the base path in place of the database UNC base or the
		/// data path.
		/// </summary>
		internal static string DefaultPath;

		internal BlobStorage([NotNull] Table table, int blobColumnIndex, [NotNull] IEnumerable<ColumnValue> primaryIndexValues) {
			_table = table;
			_blobColumnIndex = blobColumnIndex;
			_primaryIndexValues = primaryIndexValues;
		}

		[NotNull]
		private static List<string> GetKeyValues([CanBeNull] string tableName, [CanBeNull] IEnumerable<ColumnValue> primaryIndexValues, [CanBeNull] Column[] columns) {
			var keyValues = new List<string>();
			if(tableName != null) {
				keyValues.Add(tableName);
			}
			if(primaryIndexValues != null) {
				foreach(var columnValue in primaryIndexValues) {
					var value = Table.ColumnValueForKey(columnValue.Value);
					if(columns[columnValue.Column].StringCase == StringCaseEnum.Upper) {
						value = value.ToUpper();
					}
					keyValues.Add(value);
				}
			}
			return keyValues;
		}

		/// <summary>
		/// Turns the key list plus the column name and extension into a relative filename and
		/// fetches the BlobFiles records for it. currentRecs holds only the records with IsCurrent
		/// set. On a failed query it returns false with empty lists and a reason, while filename is
		/// still set.
		/// </summary>
		internal bool GetBlobFileRecs([NotNull] out List<IDatabase.BlobFileRecord> recs, [NotNull] out List<IDatabase.BlobFileRecord> currentRecs, [NotNull] out string filename, [CanBeNull] out string reason) {
			var tableName = _table.GetName(IDatabase.NameStyleEnum.StyleTableOrPart);

			var keyValues = GetKeyValues(tableName, _primaryIndexValues, _table.Layout.Columns);
			var col = _table.Layout.Columns[_blobColumnIndex];
			keyValues.Add(col.GetName(IDatabase.NameStyleEnum.StyleTableOrPart) + col.ExportExtension);

			filename = IDatabase.BlobFileRecord.KeyValuesToFile(keyValues);

			var blobFiles = _table.BlobFiles;
			var recsOrNull = blobFiles.GetRecs(false, new List<string> {filename}, false);
			if(recsOrNull == null) {
				reason = RS.COULD_NOT_GET_FROM_TABLE;
				recs = new List<IDatabase.BlobFileRecord>();
				currentRecs = new List<IDatabase.BlobFileRecord>();
				return false;
			}
			recs = recsOrNull;
			currentRecs = new List<IDatabase.BlobFileRecord>();
			foreach(var rec in recs) {
				if(rec.IsCurrent) {
					currentRecs.Add(rec);
				}
			}
			reason = null;
			return true;
		}

		private delegate bool FileSystemFunction([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason);

		/// <summary>
		/// Update looks at every record for the file, and Read and Delete look only at current
		/// ones. When there are none, Read and Delete succeed without touching disk, and Read then
		/// leaves its bytes null. Update instead falls back to Write, which creates the blob,
		/// unless both Bytes and Doc are null.
		/// </summary>
		private bool DoExisting(BlobStorageActionEnum action, [NotNull] FileSystemFunction function, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			string filename;
			List<IDatabase.BlobFileRecord> recs, currentRecs;
			if(!GetBlobFileRecs(out recs, out currentRecs, out filename, out reason)) {
				return false;
			}

			var allRecs = (action == BlobStorageActionEnum.Update) ? recs : currentRecs;

			if(allRecs.Count == 0) {
				switch(action) {
				case BlobStorageActionEnum.Read:
				case BlobStorageActionEnum.Delete:
					reason = null;
					return true;
				case BlobStorageActionEnum.Update:
					reason = null;
					return (args.Bytes == null && args.Doc == null) || Write(args.Bytes, args.Doc, out reason);
				}
			}

			var blobFiles = _table.BlobFiles;
			// The preset reason is kept only if no record is tried. The loop stops at the first
			// record whose function succeeds. An exception is stored in reason and the next record
			// is tried, and if none succeeds the last reason is returned with false.
			reason = RS.COULD_NOT_READ_FROM_FILE_SYSTEM;
			foreach(var rec in allRecs) {
				try {
					var fullName = Path.Combine(rec.Directory, filename);
					if(function(fullName, args, out reason)) {
						switch(action) {
						case BlobStorageActionEnum.Delete: {
								// True when current records other than this one exist. For
								// example, with two current records and a current rec, 2 > 1 gives
								// true. In that case, or when deleting the record fails,
								// ClearCurrent is called with priority -1.
								var moreThanOneCurrent = currentRecs.Count > (rec.IsCurrent ? 1 : 0);
								if(!blobFiles.Delete(rec.IsSetup, rec.File, rec.Priority) || moreThanOneCurrent) {
									if(!blobFiles.ClearCurrent(rec.File, -1)) {
										reason = RS.COULD_NOT_UPDATE_TABLE;
										return false;
									}
								}
							}
							break;
						case BlobStorageActionEnum.Update: {
								var moreThanOneCurrent = currentRecs.Count > (rec.IsCurrent ? 1 : 0);
								// The record that served the update becomes current and takes the
								// LastModified set by UpdateFile. When others were also current,
								// ClearCurrent is then called with this record's priority.
								if(!rec.IsCurrent) {
									rec.IsCurrent = true;
								}
								rec.LastModified = args.LastModified;
								if(!blobFiles.Update(rec.IsSetup, rec.File, rec.Priority, rec)) {
									reason = RS.COULD_NOT_UPDATE_TABLE;
									return false;
								}
								if(moreThanOneCurrent && !blobFiles.ClearCurrent(rec.File, rec.Priority)) {
									reason = RS.COULD_NOT_UPDATE_TABLE;
									return false;
								}
							}
							break;
						}
						reason = null;
						return true;
					}
				}
				catch(Exception exception) {
					reason = exception.Message;
				}
			}
			return false;
		}

		/// <summary>
		/// Starts from a key list with an empty first entry and expands the table and key values
		/// into it with AddKeyValuesToFileList. It then queries BlobFiles for the matching
		/// directory records, creating a setup record and its directory when none exist. The file
		/// function runs in the first usable directory, and a current record for the file is then
		/// stored there.
		/// </summary>
		private bool DoNew([NotNull] FileSystemFunction function, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var keyValues = new List<string> {
				string.Empty
			};

			var tableName = _table.GetName(IDatabase.NameStyleEnum.StyleTableOrPart);
			var list = GetKeyValues(tableName, _primaryIndexValues, _table.Layout.Columns);
			IDatabase.BlobFileRecord.AddKeyValuesToFileList(list, keyValues);

			var blobFiles = _table.BlobFiles;
			var recs = blobFiles.GetRecs(true, keyValues, false);
			if(recs == null) {
				reason = RS.COULD_NOT_GET_FROM_TABLE;
				return false;
			}

			if(recs.Count == 0) {
				var database = _table.Database;
				// On a Server build with a database this is the database's UNC base. Otherwise, or
				// when that base is empty, it is the data path, and DefaultPath overrides both.
				var uncBase = BuildType.Product == BuildProductEnum.Server && database != null ? database.UncBase : Paths.DataXM8DataPath;
				if(string.IsNullOrEmpty(uncBase)) {
					uncBase = Paths.DataXM8DataPath;
				}

				var directory = Path.Combine(DefaultPath ?? uncBase, tableName);
				var file = tableName;
				// list[0] is the table name and list[1] the first primary key value. For example,
				// table "Est" with key "42" gives directory base/Est/42 and file "Est.42".
				if(list.Count > 1) {
					var part1 = list[1];
					if(part1 != null) {
						directory = Path.Combine(directory, part1);
						file = $"{tableName}{'.'}{part1}";
					}
				}

				if(!_table.DBFileSysCreateDir(directory, out reason)) {
					return false;
				}

				var rec = new IDatabase.BlobFileRecord {
					File = file,
					Directory = directory,
					IsSetup = true,
					Priority = 1
				};

				if(!blobFiles.Add(rec)) {
					reason = RS.COULD_NOT_ADD_TO_TABLE;
					return false;
				}
				recs.Add(rec);
			}

			var col = _table.Layout.Columns[_blobColumnIndex];
			list.Add(col.GetName(IDatabase.NameStyleEnum.StyleTableOrPart) + col.ExportExtension);

			var file2 = IDatabase.BlobFileRecord.KeyValuesToFile(list);

			var done = false;
			// The preset reason is returned if no directory passes CheckDirectory. Otherwise the
			// last function's reason is returned.
			reason = RS.COULD_NOT_UPDATE_FILE_SYSTEM;
			foreach(var rec2 in recs) {
				if(rec2 == null) {
					continue;
				}
				if(!CheckDirectory(rec2)) {
					continue;
				}
				var fullName = Path.Combine(rec2.Directory, file2);

				if(function(fullName, args, out reason)) {
					var rec = new IDatabase.BlobFileRecord {
						IsSetup = false,
						File = file2,
						Priority = 1,
						Directory = rec2.Directory,
						IsCurrent = true,
						LastModified = args.LastModified
					};

					// When Add fails, an update of the existing record with the same key is tried
					// before giving up.
					if(!blobFiles.Add(rec) && !blobFiles.Update(rec.IsSetup, rec.File, rec.Priority, rec)) {
						reason = RS.COULD_NOT_UPDATE_FILE_SYSTEM;
						return false;
					}
					done = true;
					break;
				}
			}
			if(!done) {
				return false;
			}

			reason = null;
			return true;
		}

		[NotNull]
		internal bool CheckDirectory([NotNull] IDatabase.BlobFileRecord rec) {
			try {
				var directory = rec.Directory;
				using(_table.NewImpersonationContext()) {
					if(!Directory.Exists(directory)) {
						return false;
					}
					if(Directory.GetFiles(directory).Length < MaxFilesPerDir) {
						return true;
					}
					do {
						directory = IncrementDirectory(directory);
					} while(Directory.Exists(directory));

					Directory.CreateDirectory(directory);
				}

				rec.Directory = directory;
				_table.BlobFiles.Update(rec.IsSetup, rec.File, rec.Priority, rec);

				return true;
			}
			catch {
				return false;
			}
		}

		[NotNull]
		internal static string IncrementDirectory([NotNull] string directory) {
			var intExtension = 0;
			var dInfo = new DirectoryInfo(directory);
			var file = dInfo.Name;
			var parts = file.Split('.');
			if(parts.Length > 1) {
				if(!int.TryParse(parts[parts.Length - 1], out intExtension)) {
					intExtension = 0;
				}
				file = parts[0];
			}
			var newDirName = $"{file}.{intExtension + 1}";
			return dInfo.Parent != null ? Path.Combine(dInfo.Parent.FullName, newDirName) : newDirName;
		}

		[NotNull]
		private static string FormatByteCount([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc) {
			return
				(bytes == null ? "bytes = null" : $"byte count = {bytes.Length}") + ", " +
				(doc == null ? "doc = null" : "doc has value");
		}

		[CanBeNull]
		private static LogInfo LogBegin([NotNull] string function, [NotNull] string filename, [NotNull] FileSystemFunctionArgs args) {
			return args.Table.LogBegin($"BlobStorage {function}: '{filename}'");
		}

		/// <summary>
		/// Builds text such as "True, byte count = 10, doc = null", adding reason only on failure.
		/// It returns result so that callers can return it directly.
		/// </summary>
		private static bool LogEnd([CanBeNull] LogInfo logInfo, bool result, [CanBeNull] string additionalInfo, [CanBeNull] string reason) {
			var s = new StringBuilder();
			s.Append(result);
			if(!string.IsNullOrEmpty(additionalInfo)) {
				if(s.Length != 0) {
					s.Append(", ");
				}
				s.Append(additionalInfo);
			}
			if(!result && !string.IsNullOrEmpty(reason)) {
				if(s.Length != 0) {
					s.Append(", ");
				}
				s.Append(reason);
			}
			SQLLogFile.LogEnd(logInfo, s.ToString());
			return result;
		}

		/// <summary>
		/// bytes is set only when ok, and it can still be null on success when no current record
		/// exists.
		/// </summary>
		internal bool Read([CanBeNull] out byte[] bytes, [CanBeNull] IDatabase.ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				ZippedFilesIn = zippedFilesIn
			};
			var ok = DoExisting(BlobStorageActionEnum.Read, ReadFile, args, out reason);
			bytes = ok ? args.Bytes : null;
			return ok;
		}

		/// <summary>
		/// Only on non-Server builds and only for estimate tables is the file name saved to the
		/// registry.
		/// </summary>
		private static void UpdateLastOpenedEstimate([NotNull] Table table, [NotNull] string filename) {
			if(BuildType.Product != BuildProductEnum.Server && table.IsEstimateTable()) {
				Registry.SetRegistryValue(XMSection.Applications, "LastOpenedEstimate", filename);
			}
		}

		private static bool ReadFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var logInfo = LogBegin("ReadFile", filename, args);
			byte[] bytes;
			// A successful read puts the bytes into args, which Read then hands back.
			var ok = args.Table.DBFileSysRead(filename, out bytes, args.ZippedFilesIn, out reason);
			if(ok) {
				args.Bytes = bytes;

				UpdateLastOpenedEstimate(args.Table, filename);
			}
			return LogEnd(logInfo, ok, FormatByteCount(bytes, null), reason);
		}

		internal bool Write([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				Bytes = bytes,
				Doc = doc
			};
			return DoNew(WriteFile, args, out reason);
		}

		private static bool WriteFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var logInfo = LogBegin("WriteFile", filename, args);
			bool ok;
			// With neither bytes nor a doc, the target file is deleted instead of written.
			// LastModified is stamped only on the write path.
			if(args.Bytes == null && args.Doc == null) {
				ok = args.Table.DBFileSysDelete(filename, out reason);
			}
			else {
				UpdateLastOpenedEstimate(args.Table, filename);

				ok = args.Table.DBFileSysWrite(filename, args.Bytes, args.Doc, out reason);

				args.LastModified = new XWDateTime(true, SaveFormat.OmitMillisecondsIfZero);
			}
			return LogEnd(logInfo, ok, FormatByteCount(args.Bytes, args.Doc), reason);
		}

		internal bool Copy([NotNull] string sourceFilename, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				SourceFilename = sourceFilename
			};
			return DoNew(CopyFile, args, out reason);
		}

		private static bool CopyFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var source = args.SourceFilename ?? "<null>";
			// The quotes inside the text pair with LogBegin's own quotes to log 'source' =>
			// 'target'.
			var logInfo = LogBegin("CopyFile", $"{source}' => '{filename}", args);
			var ok = args.Table.DBFileSysCopy(source, filename, out reason);
			if(ok) {
				DateTime dateTime;
				// The copy keeps the source's modification time. MoveFile reads the target's time
				// instead, because the source no longer exists after the move.
				if(args.Table.DBFileSysLastModified(source, out dateTime)) {
					args.LastModified = new XWDateTime(dateTime, SaveFormat.OmitMillisecondsIfZero);
				}
			}
			return LogEnd(logInfo, ok, null, reason);
		}

		internal bool Move([NotNull] string sourceFilename, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				SourceFilename = sourceFilename
			};
			return DoNew(MoveFile, args, out reason);
		}

		private static bool MoveFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var source = args.SourceFilename ?? "<null>";
			var logInfo = LogBegin("MoveFile", $"{source}' => '{filename}", args);
			var ok = args.Table.DBFileSysMove(source, filename, out reason);
			if(ok) {
				DateTime dateTime;
				if(args.Table.DBFileSysLastModified(filename, out dateTime)) {
					args.LastModified = new XWDateTime(dateTime, SaveFormat.OmitMillisecondsIfZero);
				}
			}
			return LogEnd(logInfo, ok, null, reason);
		}

		internal bool Delete(bool recycle, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				Recycle = recycle
			};
			return DoExisting(BlobStorageActionEnum.Delete, DeleteFile, args, out reason);
		}

		private static bool DeleteFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var logInfo = LogBegin("DeleteFile", filename, args);
			RecycleIfNecessary(filename, args);
			var ok = args.Table.DBFileSysDelete(filename, out reason);
			return LogEnd(logInfo, ok, null, reason);
		}

		internal bool Update([CanBeNull] byte[] bytes, [CanBeNull] XactDoc doc, bool recycle, [NotNull] ColumnValue[] columnValues, [CanBeNull] out string reason) {
			var args = new FileSystemFunctionArgs(_table) {
				Bytes = bytes,
				Doc = doc,
				Recycle = recycle,
				UserCode = (string)columnValues[3].Value
			};
			return DoExisting(BlobStorageActionEnum.Update, UpdateFile, args, out reason);
		}

		private static bool UpdateFile([NotNull] string filename, [NotNull] FileSystemFunctionArgs args, [CanBeNull] out string reason) {
			var logInfo = LogBegin("UpdateFile", filename, args);
			// The recycle call comes before the write or delete here.
			RecycleIfNecessary(filename, args);
			// Null bytes and doc mean the blob is removed. LastModified is stamped either way.
			var ok = args.Bytes == null && args.Doc == null ? args.Table.DBFileSysDelete(filename, out reason) : args.Table.DBFileSysWrite(filename, args.Bytes, args.Doc, out reason);

			args.LastModified = new XWDateTime(true, SaveFormat.OmitMillisecondsIfZero);

			return LogEnd(logInfo, ok, FormatByteCount(args.Bytes, args.Doc), reason);
		}

		private static void RecycleIfNecessary([NotNull] string sourceFilename, [NotNull] FileSystemFunctionArgs args) {
			var table = args.Table;
			var recycleBin = table.RecycleBin;
			// Recycling happens only when requested and when the table has a recycle bin.
			if(args.Recycle && recycleBin != null) {
				recycleBin.Recycle(sourceFilename, table.IsEstimateTable(), args.UserCode);
			}
		}
	}
}
