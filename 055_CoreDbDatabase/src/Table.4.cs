/*
 * Copies blob data into blob storage and moves whole tables between the database and files on
 * disk. ConvertBlobStorage walks every primary-key row and blob column and copies each blob found
 * at its file-system name into blob storage, skipping ones that a per-table log or a byte
 * comparison shows are already there. The compress and decompress methods wrap a column's bytes or
 * a document in a single zip entry named from the table and column, and the row and
 * where-condition readers feed stored blobs into them. Import and export hand the data to external
 * tools: bcp for SQL Server, the DB2 command processor through a generated script, and XML files
 * for SQLite. These return false on failure and, on most paths, also set a reason string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Data.Res;
using Core.Db.Binder;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Win32;
using System.Threading;
using System.Diagnostics;
using System.Xml;

namespace Core.Db.Database
{
	public abstract partial class Table : ITable
	{
		#region Helpers

		/// <summary>
		/// Returns true with a null reason when there are no blob file records or no storage path,
		/// so there is nothing to convert. A failure on one blob is collected and does not stop the
		/// rest; all collected messages are returned together at the end.
		/// </summary>
		public bool ConvertBlobStorage(out string reason)
		{
			string blobStoragePath = BlobStoragePath;
			if (BlobFiles == null || blobStoragePath == null)
			{
				reason = null;
				return true;
			}
			// The path is set on the BlobStorage type for the whole run so each BlobStorage
			// created below uses it. It is cleared in the finally block even on failure.
			BlobStorage.DefaultPath = blobStoragePath;
			try
			{
				DataSet ds = GetPrimaryKeyDataSet(false);
				if (ds == null)
				{
					reason = RS.COULD_NOT_GET_FROM_TABLE;
					return false;
				}

				string tableName = GetName(NameStyleEnum.Internal);
				List<string> tableNames = new List<string>() { tableName };
				// When the table has no blob file records yet, needBlobFileRecs is true and
				// neither skip check below runs, so every blob that exists on disk is copied.
				List<BlobFileRecord> recs = BlobFiles.GetRecs(false, tableNames, true);
				if (recs == null)
				{
					reason = RS.COULD_NOT_GET_FROM_TABLE;
					return false;
				}
				bool needBlobFileRecs = recs.Count == 0;

				SysDictionary<string> convertedBlobs = null;
				// The log is named per table. For example, table "Orders" gives
				// convert_blob_storage_Orders.txt under the storage path. It is only read here.
				string logPath = Path.Combine(blobStoragePath, string.Format("convert_blob_storage_{0}.txt", tableName));
				byte[] logBytes;
				string logRemoteID;
				// If the log can't be read or is empty, convertedBlobs stays null. That selects
				// the byte-comparison check further down instead of the log lookup.
				if (DBFileSysRead(logPath, out logBytes, null, out logRemoteID) && logBytes != null)
				{
					convertedBlobs = new SysDictionary<string>();
					string str = SysConvert.ByteArrayToString(logBytes);
					// Splitting on both CR and LF with empty entries removed turns CRLF or LF line
					// endings into one filename per line.
					string[] strs = str.Split(new [] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (String s in strs)
						if (s != null)
						{
							convertedBlobs.Add(s.TrimEnd());
						}
				}

				DataTable dataTable = ds.Tables[0];
				if (dataTable == null)
				{
					reason = RS.COULD_NOT_GET_FROM_TABLE;
					return false;
				}
				// The index map is built once from the table's columns and reused to pull the
				// primary key values out of every row.
				Dictionary<int,int> indexMap = GetPrimaryIndexMap(dataTable);
				List<string> errors = new List<string>();
				foreach (DataRow dataRow in dataTable.Rows)
				{
					if(dataRow == null)
						continue;
					ColumnValue[] primaryKeyValues = GetPrimaryIndexValues(dataRow, indexMap);
					foreach (int blobColId in Layout.BlobColumns())
					{
						try
						{
							BlobStorage blobStorage = new BlobStorage(this, blobColId, primaryKeyValues);

							if (!needBlobFileRecs && convertedBlobs != null)
							{
								List<BlobFileRecord> primaryRecs, nonPrimaryRecs;
								// When a conversion log exists and blob file records are present,
								// a blob is skipped if its first primary record's file is
								// listed in the log.
								if (blobStorage.GetBlobFileRecs(out primaryRecs, out nonPrimaryRecs, out logPath, out logRemoteID) && primaryRecs.Count > 0
									&& convertedBlobs.Contains(primaryRecs[0].File))
										continue; // Already Converted
							}

							string newFilename;
							// A blob with no file-system name is not held outside the database, so
							// there is nothing to copy for that column and row.
							if (!GetBlobFilename(blobColId, primaryKeyValues, false, out newFilename, out reason) || newFilename == null)
								continue; // Not stored in blob storage
							if (!DBFileSysExists(newFilename))
								continue; // Not really stored in blob storage

							// This is the third case: records exist but there is no log. The blob
							// is skipped when its storage bytes equal the file bytes. If either
							// read fails, the blob is copied again.
							if (!needBlobFileRecs && convertedBlobs == null)
							{
								// Do initial compare to verify and create blob file recs
								byte[] storageBytes, fsBytes;
								if (blobStorage.Read(out storageBytes, null, out reason)
									&& DBFileSysRead(newFilename, out fsBytes, null, out reason)
									&& SysBuffer.ByteArraysAreEqual(storageBytes, fsBytes))
										continue; // Already converted
							}

							// A failed copy records its reason and the loop moves on to the next
							// blob.
							if (!blobStorage.Copy(newFilename, out reason))
								errors.Add(reason);
						}
						catch (Exception ex)
						{
							errors.Add(ex.Message);
						}
					}
				}
				if (errors.Count > 0)
				{
					// Errors are joined one per line. For example, two failures "a" and "b" give
					// "a\r\nb".
					reason = string.Join("\r\n", errors.ToArray());
					return false;
				}
				reason = null;
				return true;
			}
			catch (Exception ex)
			{
				reason = ex.Message;
				return false;
			}
			finally
			{
				BlobStorage.DefaultPath = null;
			}
		}
		/// <summary>
		/// It seems the Microsoft ADO.NET Provider for Oracle converts empty-strings to nulls! because Oracle treats
		/// empty strings as null. Because Oracle checks for nulls before constraints, this conversion occurs even if
		/// your column is set as non-null.
		/// This means that you must convert empty-strings to spaces--but since the ADO.NET, whenever given a non-null
		/// string, will not change NUMBER(*) columns to INTEGER(10), you must also convert number values to non-zero
		/// values. ** ALSO ** SINCE when reading STRING(1) columns from Oracle it will by default convert these
		/// columns to BOOL, then it will choke on getting a string from the column (as it must convert nulls to empties.)
		/// </summary>
		public bool ConvertEmptyStrings([CanBeNull] out string reason)
		{
			// Only the Oracle driver is touched; every other driver returns true at once.
			Server.DriverEnum driver = Driver;
			if (driver == Server.DriverEnum.Oracle)
			{
				// Both flags are saved and restored in the finally block, so the caller's settings
				// come back even after an early return on a failed update.
				bool gotSQL = ServerCommunicate.GenerateSQLOnly;
				bool is_converting_empty_strings = ConvertingEmptyStrings;
				ConvertingEmptyStrings = true;
				ServerCommunicate.GenerateSQLOnly = true;
				try
				{
					Column[] columns = Layout.Columns;
					for (int i = 0; i < columns.Length; i++)
					{
						Column column = columns[i];
						bool isNullable;
						// Only non-nullable columns that IsOracleString reports as strings are
						// rewritten, because only these would reject the nulls Oracle made of
						// empty strings.
						if (column != null && column.IsOracleString(driver, out isNullable) && !isNullable)
						{
							ColumnValue[] cvalues = new ColumnValue[1];
							// Boolean-typed columns get false and all others get a single space,
							// so no written value is an empty string.
							cvalues[0] = column.DataType == Column.DataTypeEnum.Boolean ? new ColumnValue(i, false) : new ColumnValue(i, " ");
							// The condition selects rows where column i is null. The update
							// replaces only those values.
							WhereConditions where = new WhereConditions(new WhereCondition(i, null));
							// A negative result stops at once with the table and column named in
							// the reason. Columns already updated are not rolled back here.
							if (Update(cvalues, where) < 0)
							{
								reason = string.Format("Could not convert empty strings for {0}.{1}", GetName(NameStyleEnum.Databasic), column.GetName(NameStyleEnum.Databasic));
								return false;
							}
						}
					}
				}
				finally
				{
					ServerCommunicate.GenerateSQLOnly = gotSQL;
					ConvertingEmptyStrings = is_converting_empty_strings;
				}
			}
			reason = null;
			return true;
		}
		/// <summary>
		/// The zip holds one entry named table.column plus the column's export extension. For
		/// example, table "T", column "Doc" and extension ".xml" give "T.Doc.xml". Decompress must
		/// build the same name to find the entry.
		/// </summary>
		public byte[] Compress(byte[] bytes, int blobColID, DateTime lastModified)
		{
			if (bytes == null)
				return null;
			string name = string.Format("{0}.{1}{2}", GetName(NameStyleEnum.ANSI92), Layout.Columns[blobColID].GetName(NameStyleEnum.ANSI92), Layout.Columns[blobColID].ExportExtension);
			XactZip zf = new XactZip();
			zf.AddFile(name, bytes, lastModified);
			byte[] zip;
			zf.SaveToByteArray(false, out zip);
			return zip;
		}
		public byte[] Decompress(byte[] bytes, int blobColID, out DateTime lastModified)
		{
			// lastModified is DateTime.Now unless the entry is found, so callers get a time even
			// when the result is null.
			lastModified = DateTime.Now;
			if (bytes == null)
				return null;
			string name = GetName(NameStyleEnum.ANSI92) + "." + Layout.Columns[blobColID].GetName(NameStyleEnum.ANSI92) + Layout.Columns[blobColID].ExportExtension;
			XactZip zf = new XactZip();
			string reason;
			// Returns null when the bytes aren't a loadable zip or when they hold no entry with
			// this table and column's name.
			if (!zf.Load(bytes, out reason) || !zf.ContainsFile(name))
				return null;
			lastModified = zf.GetOriginalHeaderByName(name).LastModified;
			return zf.ReadFile(name);
		}
		/// <summary>
		/// Only Document instances get the entry name. Other IDbDoc implementations are left as
		/// they are and use their own naming.
		/// </summary>
		private void SetInternalFilename(IDbDoc doc, int blobColID)
		{
			Document xactDoc = doc as Document;
			if (xactDoc != null)
			{
				Column column = Layout.Columns[blobColID];
				xactDoc.InternalFilename = GetName(NameStyleEnum.ANSI92) + "." + column.GetName(NameStyleEnum.ANSI92) + column.ExportExtension;
			}
		}
		/// <summary>
		/// A null doc counts as success with null bytes. Any exception while naming or zipping
		/// turns into false.
		/// </summary>
		public bool CompressDoc(IDbDoc doc, int blobColID, [CanBeNull] out byte[] bytes)
		{
			bytes = null;
			if (doc == null)
				return true;
			try
			{
				SetInternalFilename(doc, blobColID);
				return doc.SaveZip(ref bytes);
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Returns false when either the document or the bytes are null; otherwise the result is
		/// what LoadZip returns.
		/// </summary>
		public bool DecompressDoc(IDbDoc doc, byte[] bytes, int blobColID)
		{
			if (doc != null && bytes != null)
			{
				SetInternalFilename(doc, blobColID);
				return doc.LoadZip(bytes);
			}
			return false;
		}
		/// <summary>
		/// The XML is zipped through Compress with the current time as the entry's timestamp. A
		/// null document is success with null bytes.
		/// </summary>
		public bool CompressDoc(XmlDocument doc, int blobColID, [CanBeNull] out byte[] bytes)
		{
			bytes = null;
			if (doc == null)
				return true;
			try
			{
				MemoryStream memStream = new MemoryStream();
				doc.Save(memStream);
				bytes = Compress(memStream.ToArray(), blobColID, DateTime.Now);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Returns false for null input or when Decompress finds no matching entry. A load error
		/// from the XML parser is not caught here.
		/// </summary>
		public bool DecompressDoc([NotNull] XmlDocument doc, byte[] array, int blobColID)
		{
			if (array != null)
			{
				DateTime lastModified;
				byte[] buffer = Decompress(array, blobColID, out lastModified);
				if (buffer != null)
				{
					MemoryStream memStream = new MemoryStream(buffer);
					doc.Load(memStream);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// A null blob is success with isNull true. After a successful load, isNull is true only
		/// for a zero-length blob. After a failed load it stays true.
		/// </summary>
		public bool GetDecompressedDocFromRow(int col, [NotNull] DataRow row, IDbDoc doc, out bool isNull)
		{
			isNull = true;
			byte[] bufferResult = GetColumnAsBlob(col, row);
			if (bufferResult == null)
				return true;
			bool result = DecompressDoc(doc, bufferResult, col);
			if (result)
				isNull = bufferResult.Length == 0;
			return result;
		}
		/// <summary>
		/// Works the same way as the IDbDoc overload above, but loads into an XmlDocument.
		/// </summary>
		public bool GetDecompressedDocFromRow(int col, [NotNull] DataRow row, [NotNull] XmlDocument doc, out bool isNull)
		{
			isNull = true;
			byte[] bufferResult = GetColumnAsBlob(col, row);
			if (bufferResult == null)
				return true;
			bool result = DecompressDoc(doc, bufferResult, col);
			if (result)
				isNull = bufferResult.Length == 0;
			return result;
		}
		/// <summary>
		/// A failed read returns false with isNull true. A null blob returns true with isNull true.
		/// Otherwise isNull is false and the result is whether decompression succeeded.
		/// </summary>
		public bool GetDecompressedDoc(int col, WhereConditions where, IDbDoc doc, out bool isNull)
		{
			bool result = false;
			isNull = false;
			byte[] bytes;
			if (!GetBlobBytes(col, where, out bytes))
			{
				isNull = true;
				return result;
			}
			if (bytes == null)
			{
				isNull = true;
				return true;
			}
			if (DecompressDoc(doc, bytes, col))
				result = true;
			return result;
		}
		/// <summary>
		/// Same outcomes as the IDbDoc overload above, using the XmlDocument decompression.
		/// </summary>
		public bool GetDecompressedDoc(int col, WhereConditions where, [NotNull] XmlDocument doc, out bool isNull)
		{
			bool result = false;
			isNull = false;
			byte[] bytes;
			if (!GetBlobBytes(col, where, out bytes))
			{
				isNull = true;
				return result;
			}
			if (bytes == null)
			{
				isNull = true;
				return true;
			}
			if (DecompressDoc(doc, bytes, col))
				result = true;
			return result;
		}
		/// <summary>
		/// Depth-first search that returns the first directory, this one or any below it, whose
		/// files match filename. It returns null if none do.
		/// </summary>
		private static string FindPathWithFile([NotNull] string path, [NotNull] string filename)
		{
			if (Directory.GetFiles(path, filename).Length > 0)
				return path;
			foreach (string pathFound in Directory.GetDirectories(path))
				if (pathFound != null)
				{
					string result = FindPathWithFile(pathFound, filename);
					if (result != null)
						return result;
				}
			return null;
		}
		/// <summary>
		/// The path is found once and cached in _bcpFilename; later calls return the cached value
		/// without touching the registry.
		/// </summary>
		private bool GetBcpFilename([NotNull] out string filename, [CanBeNull] out string reason)
		{
			filename = string.Empty;
			if (_bcpFilename == null)
			{
				SortedList<int, SortedList<int, string>> vals;
				if (!MSDE.GetSqlRegistryValue(@"Tools\ClientSetup", "SQLPath", out vals, out reason))
				{
					return false;
				}
				string path = string.Empty;
				// Registry values are scanned in sorted key order. The first one whose binn folder
				// holds bcp.exe wins.
				foreach (int i0 in vals.Keys)
				{
					foreach (int i1 in vals[i0].Keys)
					{
						path = vals[i0][i1] ?? string.Empty;
						string fqFilename = Path.Combine(Path.Combine(path, "binn"), "bcp.exe");
						if (File.Exists(fqFilename))
						{
							_bcpFilename = fqFilename;
							break;
						}
					}
					if (_bcpFilename != null)
						break;
				}
				if (_bcpFilename == null)
				{
					// Falls back to the last registry path scanned: it climbs parent folders until
					// one exists, then searches below that folder for bcp.exe.
					DirectoryInfo dirInfo = new DirectoryInfo(path);
					for (; dirInfo != null && !dirInfo.Exists; dirInfo = dirInfo.Parent)
					{
						// do nothing
					}
					if (dirInfo == null)
					{
						reason = RS.CANNOT_LOCATE_FILE("bcp.exe");
						return false;
					}
					path = FindPathWithFile(dirInfo.FullName, "bcp.exe");
					if (path == null)
					{
						reason = RS.CANNOT_LOCATE_FILE("bcp.exe");
						return false;
					}
					_bcpFilename = Path.Combine(path, "bcp.exe");
				}
			}
			filename = _bcpFilename;
			reason = null;
			return true;
		}
		/// <summary>
		/// The first output line starting with "Error = " becomes the reason: the text after those
		/// 8 characters plus the extra info in brackets. For example, "Error = timeout" with info
		/// "x.dat" gives "timeout [x.dat]".
		/// </summary>
		private static bool TestForBcpError([NotNull] string output, string additionalInfo, [CanBeNull] out string reason)
		{
			string[] outputs = output.Split('\n');
			for (int i = 0; i < outputs.Length; i++)
			{
				if (outputs[i].StartsWith("Error = "))
				{
					reason = outputs[i].Substring(8) + string.Format(" [{0}]", additionalInfo);
					return false;
				}
			}
			reason = null;
			return true;
		}
		/// <summary>
		/// A missing data file is success unless mustExist is set. alreadyCleared is shared by
		/// reference across calls, so the table is truncated at most once. attempted becomes true
		/// only once bcp is about to run.
		/// </summary>
		private bool SqlImport([NotNull] string path, bool wantClear, ref bool alreadyCleared, bool mustExist, bool lockTable, [CanBeNull] IDynamicProgress prog, [CanBeNull] out string reason, out bool attempted)
		{
			attempted = false;
			// Adding one trailing backslash lets the path be joined to the table's internal name
			// and _sqlExtension whether or not the caller ended it with one.
			string path2 = path.TrimEnd('\\') + @"\";
			string fullpath = string.Format(@"{0}{1}{2}", path2, GetName(NameStyleEnum.Internal), _sqlExtension);
			if (!File.Exists(fullpath))
			{
				if (mustExist)
				{
					reason = RS.CANNOT_LOCATE_FILE(fullpath);
					return false;
				}
				reason = null;
				return true;
			}
			string filename;
			if (!GetBcpFilename(out filename, out reason))
				return false;
			if (wantClear && !alreadyCleared)
			{
				if (!Truncate())
				{
					reason = RS.CDB_CANT_CLEAR;
					return false;
				}
				alreadyCleared = true;
			}
			attempted = true;
			Database currentDB = Database;
			Server server = Server;
			if (currentDB == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}
			string svr = @" -S""" + server.GetName(NameStyleEnum.Databasic) + @"""";
			string tableLock = string.Empty;
			if (lockTable)
			{
				tableLock = " -h \"TABLOCK\"";
			}
			string table = currentDB.GetName(NameStyleEnum.Databasic) + "." + _tableOwner + "." + GetName(NameStyleEnum.Databasic);
			// These are bcp's "in" direction with -q for quoted identifiers, -N for native format
			// and -S for the server. With lockTable set, a TABLOCK hint is added through -h.
			string arguments = string.Format("{0} in \"{1}\" -q -N{2}{3}", table, fullpath, svr, tableLock);
			Core.Sys.ProgressHelpers.Begin(prog, RS.CDB_IMPORT_ROWS, int.MaxValue);
			try
			{
				return LaunchBCP(arguments, fullpath, out reason);
			}
			finally
			{
				Core.Sys.ProgressHelpers.End(prog);
			}
		}
		/// <summary>
		/// Any old export file is deleted first, so an empty table with exportEmpty false leaves no
		/// file behind and adds nothing to files.
		/// </summary>
		private bool SqlExport([NotNull] string path, bool exportEmpty, [NotNull] List<string> files, out string reason)
		{
			if (!Directory.Exists(path))
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
				return false;
			}
			string fullpath = string.Format(@"{0}\{1}", path.TrimEnd('\\'), GetName(NameStyleEnum.Internal) + _sqlExtension);
			SysFile.SafeDeleteFile(fullpath);
			if (!exportEmpty && Count(null, 1) == 0)
			{
				reason = null;
				return true;
			}
			Database currentDB = Database;
			Server server = Server;
			if (currentDB == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}
			string table = currentDB.GetName(NameStyleEnum.Databasic) + "." + _tableOwner + "." + GetName(NameStyleEnum.Databasic);
			string svr = @" -S""" + server.GetName(NameStyleEnum.Databasic) + @"""";
			// Uses the same database.owner.table naming and native-format flags as SqlImport, in
			// the "out" direction. The path is added to files only when bcp reports success.
			string arguments = string.Format("{0} out \"{1}\" -q -N{2}", table, fullpath, svr);
			bool result = LaunchBCP(arguments, fullpath, out reason);
			if (result)
				files.Add(fullpath);
			return result;
		}
		/// <summary>
		/// Credentials are added at the end: -U and -P when the server has a user, otherwise -T for
		/// a trusted connection.
		/// </summary>
		private bool LaunchBCP([NotNull] string arguments, string additionalFilename, [CanBeNull] out string reason)
		{
			string filename;
			if (!GetBcpFilename(out filename, out reason))
				return false;
			int attemptsLeft = 1;
			Database currentDB = Database;
			Server server = Server;
			if (currentDB == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}
			string auth;
			if (!string.IsNullOrEmpty(server.User))
				auth = " -U\"" + server.User + "\" -P\"" + server.DecryptedPassword() + "\"";
			else
				auth = " -T";
			// We retry up to three times because on the main server, it complains about the path not being found (sometimes) the first shot.
			bool success = false;
			// There are at most three attempts, with a ten-second wait before the second and
			// third. Each attempt is logged with its attempt number.
			while(!success && attemptsLeft <= 3)
			{
				string extra = "";
				if(attemptsLeft > 1)
				{
					extra = string.Format(" (attempt #{0})", attemptsLeft);
					Thread.Sleep(10000);
				}
				LogInfo logInfo = LogBegin(filename + extra + " " + arguments);
				ProcessStartInfo start = new ProcessStartInfo();
				start.UseShellExecute = false;
				start.CreateNoWindow = true;
				start.RedirectStandardOutput = true;
				start.RedirectStandardError = false;
				start.FileName = filename;
				start.Arguments = string.Format("{0}{1}", arguments, auth);
				using(Process proc = Process.Start(start))
				{
					// Standard output is read to the end before waiting for exit, so the child
					// can't block on a full output pipe.
					string output = proc.StandardOutput.ReadToEnd();
					proc.WaitForExit();
					success = TestForBcpError(output, additionalFilename, out reason);
					// An attempt succeeds only when the output has no "Error = " line and the exit
					// code is zero.
					if (success && proc.ExitCode != 0)
					{
						reason = RS.BCP_UTILITY_FAILED_EXIT_CODE(proc.ExitCode, arguments);
						success = false;
					}
					proc.Close();
				}
				SQLLogFile.LogEnd(logInfo, success);
				attemptsLeft++;
			}
			return success;
		}

		/// <summary>
		/// Existence is checked only for the meta file picked by GetXmlFiles. As with the bcp path,
		/// the table is truncated at most once across calls through alreadyCleared.
		/// </summary>
		private bool SQLiteImport([NotNull] string path, bool wantClear, ref bool alreadyCleared, bool mustExist, [CanBeNull] IDynamicProgress prog, [CanBeNull] out string reason, out bool attempted)
		{
			attempted = false;
			IVirtualFile meta, doc, data;
			GetXmlFiles(new RealDirectory(path), out meta, out doc, out data, _sqliteExtension);
			if (!File.Exists(meta.FullName))
			{
				if (mustExist)
				{
					reason = RS.CANNOT_LOCATE_FILE(meta.FullName);
					return false;
				}
				reason = null;
				return true;
			}
			if (wantClear && !alreadyCleared)
			{
				if (!Truncate())
				{
					reason = RS.CDB_CANT_CLEAR;
					return false;
				}
				alreadyCleared = true;
			}
			attempted = true;
			PreWriteResultEnum[] pwres;
			return LoadXmlHelper(meta, doc, wantClear, ref alreadyCleared, mustExist, null, out pwres, prog, out reason);
		}
		/// <summary>
		/// Writes the table through WriteToXml with no column style and the SQLite extension.
		/// </summary>
		private bool SQLiteExport([NotNull] string path, bool exportEmpty, [NotNull] List<string> files, [CanBeNull] out string reason)
		{
			return WriteToXml(path, _sqliteExtension, ExportStyleEnum.NoColumnStyle, null, exportEmpty, false, files, out reason);
		}

		/// <summary>
		/// Returns -1 when the prefix is absent. Otherwise the digits right after the prefix are
		/// folded in until the first non-digit, each by multiplying by ORACLE_INTEGER_PRECISION and
		/// adding the digit. With no digits the result is 0.
		/// </summary>
		private static int GetNumberFromString([NotNull] string text, [NotNull] string prefix)
		{
			int n = text.IndexOf(prefix);
			int val = -1;
			if (n >= 0)
			{
				val = 0;
				string remainder = text.Substring(n + prefix.Length);
				foreach (char ch in remainder)
				{
					if (ch < '0' || ch > '9')
					{
						break;
					}
					val *= ORACLE_INTEGER_PRECISION;
					val += ch - '0';
				}
			}
			return val;
		}
		/// <summary>
		/// A missing file returns true without changing reason. If the DB2 command application
		/// can't be found, the method returns false and reason is left unchanged.
		/// </summary>
		private bool Db2Import([NotNull] string path, bool wantClear, ref bool alreadyCleared, bool mustExist, bool lockTable, ref string reason, out bool attempted)
		{
			attempted = false;
			string path2 = path.TrimEnd('\\');
			string fullpath = string.Format(@"{0}\{1}", path2, GetName(NameStyleEnum.Internal) + _db2Extension);
			if (!File.Exists(fullpath))
			{
				if (mustExist)
				{
					reason = RS.CANNOT_LOCATE_FILE(fullpath);
					return false;
				}
				return true;
			}
			string commandPath = string.Empty;
			if (!DB2_PE.GetComandPath(ref commandPath))
			{
				reason = RS.CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH(commandPath??"<null>");
				return false;
			}
			string path_to_command = string.Empty;
			if (!DB2_PE.GetCommandApplication(ref path_to_command) || path_to_command == null)
			{
				return false;
			}
			attempted = true;
			string i_lopts = string.Empty;
			string i_mea = string.Empty;
			string i_com = string.Empty;
			bool db2 = true;
			FileInfo inputInfo = new FileInfo(fullpath);
			// Files over 100000 bytes use LOAD instead of IMPORT. LOAD gets no commitcount.
			if (inputInfo.Length > 100000L)
				db2 = false;
			string q = db2 ? "import" : "load";
			q += " from \"" + fullpath + "\" of ixf";
			q += " lobs from \"" + path2 + "\"";
			i_lopts += " lobsinfile";
			// lobsinfile is always set; identityignore is added only when the layout has an
			// identity column. i_mea and i_com stay empty, so no method clause is ever added.
			if (Layout.IdentityCol >= 0)
				i_lopts += " identityignore";
			if (i_lopts.Length > 0)
				q += " modified by" + i_lopts;
			if (i_mea.Length > 0)
				q += " method" + i_mea;
			if(db2)
				q += i_com + " commitcount 1000";
			// Replace clears the table as part of the import or load when a clear was requested and
			// has not yet happened. Otherwise the rows are inserted.
			bool wantLoadCopy = wantClear && !alreadyCleared;
			q += wantLoadCopy ? " replace " : " insert ";
			q += "into " + FullName;
			LogInfo logInfo = LogBegin(q);
			Database currentDB = Database;
			Server server = Server;
			if (currentDB == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}
			// A script is written beside the data: connect, commit, the statement, terminate. It
			// is deleted in the finally block whether or not the run succeeds.
			string fullPathSQLFile = string.Format(@"{0}\{1}.sql", path2, GetName(NameStyleEnum.Internal));
			bool result = false;
			try
			{
				StreamWriter sw = File.CreateText(fullPathSQLFile);
				sw.WriteLine("connect to {0} user {1} using '{2}';", currentDB.GetName(NameStyleEnum.Databasic), server.User, server.DecryptedPassword());
				sw.WriteLine("commit;");
				sw.WriteLine(q + ";");
				sw.WriteLine("terminate;");
				sw.Close();
				string outfilename = string.Format("{0}.out", GetName(NameStyleEnum.Internal));
				string outFullFilename = Path.Combine(path2, outfilename);
				// The command processor's -z option sends its output to this file. The file is
				// created empty first and is read and deleted after the process exits.
				File.WriteAllText(outFullFilename, "");
				// -td enabled - terminate on SQL error
				string args = "-f " + GetName(NameStyleEnum.Internal) + ".sql -td;";
				args = "-z " + outfilename + " " + args;
				ProcessStartInfo start = new ProcessStartInfo();
				start.WorkingDirectory = path2;
				start.UseShellExecute = false;
				start.CreateNoWindow = true;
				start.FileName = path_to_command;
				start.Arguments = DB2_PE.PrepareCommand(args);
				using (Process proc = Process.Start(start))
				{
					proc.WaitForExit();
					string output = ReadOutputFile(outFullFilename);
					result = true;
					string[] lines = output.Split('\n');
					foreach (string line in lines)
					{
						// Any output line starting with SQL3148W marks the import failed, and the
						// last such line becomes the reason.
						if (line.StartsWith("SQL3148W"))
						{
							reason = line;
							result = false;
						}
					}
					if (result && proc.ExitCode != 0)
					{
						reason = RS.CDB_IMPORT_FAILED(proc.ExitCode, proc.StartInfo.Arguments);
						result = false;
					}
					proc.Close();
					if (result)
					{
						// Success needs both counts found and equal. For example, 500 read and 500
						// inserted passes, while 500 read and 498 inserted fails with both numbers
						// in the reason.
						int numRead = GetNumberFromString(output, "Number of rows read         = ");
						int numImported = GetNumberFromString(output, db2 ? "Number of rows inserted     = " : "Number of rows loaded       = ");
						result = numRead >= 0 && numImported >= 0 && numRead == numImported;
						// The table counts as cleared only when a REPLACE run succeeded.
						if (result && wantLoadCopy)
							alreadyCleared = true;
						reason = result ? string.Empty : RS.IMPORT_FAILED_REASON(numRead, numImported);
					}
				}
			}
			catch (Exception e)
			{
				// On an exception the result stays false and the formatted exception becomes the
				// reason. The script is still deleted and the log entry closed.
				reason = FormatException(e);
			}
			finally
			{
				SysFile.SafeDeleteFile(fullPathSQLFile);
				SQLLogFile.LogEnd(logInfo, result);
			}
			return result;
		}
		[NotNull]
		private static string ReadOutputFile([NotNull] string filename)
		{
			string result = File.ReadAllText(filename);
			SysFile.SafeDeleteFile(filename);
			return result;
		}
		private bool Db2Export([NotNull] string path, bool exportEmpty, [NotNull] List<string> files, out string reason)
		{
			reason = string.Empty;
			if (!Directory.Exists(path))
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
				return false;
			}
			string path2 = path.TrimEnd('\\');
			string fullpath = string.Format(@"{0}\{1}", path2, GetName(NameStyleEnum.Internal) + _db2Extension);
			SysFile.SafeDeleteFile(fullpath);
			// The row count taken before the export is the number the DB2 export must match for
			// success.
			int numRows = Count(null, -1);
			if (!exportEmpty && numRows == 0)
				return true;
			string commandPath = string.Empty;
			if (!DB2_PE.GetComandPath(ref commandPath))
			{
				reason = RS.CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH(commandPath??"<null>");
				return false;
			}
			string path_to_command = string.Empty;
			if (!DB2_PE.GetCommandApplication(ref path_to_command) || path_to_command == null)
			{
				return false;
			}
			// Large object data is written to files named from the table's internal name in the
			// same folder as the IXF file.
			string q = "export to \"" + fullpath + "\" of ixf lobs to \"" + path2 + "\"";
			q += " lobfile " + GetName(NameStyleEnum.Internal);
			q += " modified by lobsinfile select * from " + FullName;
			LogInfo logInfo = LogBegin(q);
			Database currentDB = Database;
			Server server = Server;
			if (currentDB == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}
			string fullPathSQLFile = string.Format(@"{0}\{1}.sql", path2, GetName(NameStyleEnum.Internal));
			bool result = false;
			try
			{
				StreamWriter sw = File.CreateText(fullPathSQLFile);
				sw.WriteLine("connect to {0} user {1} using '{2}';", currentDB.GetName(NameStyleEnum.Databasic), server.User, server.DecryptedPassword());
				sw.WriteLine("commit;");
				sw.WriteLine(q + ";");
				sw.WriteLine("terminate;");
				sw.Close();
				string outfilename = string.Format("{0}.out", GetName(NameStyleEnum.Internal));
				string outFullFilename = Path.Combine(path2, outfilename);
				File.WriteAllText(outFullFilename, "");
				// -td enabled - terminate on SQL error
				string args = "-f " + GetName(NameStyleEnum.Internal) + ".sql -td;";
				args = "-z " + outfilename + " " + args;
				ProcessStartInfo start = new ProcessStartInfo();
				start.WorkingDirectory = path2;
				start.UseShellExecute = false;
				start.CreateNoWindow = true;
				start.FileName = path_to_command;
				start.Arguments = DB2_PE.PrepareCommand(args);
				using (Process proc = Process.Start(start))
				{
					proc.WaitForExit();
					string output = ReadOutputFile(outFullFilename);
					int numExported = GetNumberFromString(output, "Number of rows exported: ");
					// Success means DB2 reported exactly as many exported rows as were counted. A
					// missing count reads as -1 and fails unless that equals the count.
					result = numExported == numRows;
					reason = result ? string.Empty : RS.EXPORT_FAILED_REASON(numExported, numRows);
					proc.Close();
				}
			}
			catch (Exception ex)
			{
				reason = FormatException(ex);
			}
			finally
			{
				SysFile.SafeDeleteFile(fullPathSQLFile);
				SQLLogFile.LogEnd(logInfo, result);
			}
			if(result)
				files.Add(fullpath);
			return result;
		}

		#endregion
	}
}
