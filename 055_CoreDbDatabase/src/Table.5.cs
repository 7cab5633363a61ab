/*
 * Moves a table's rows between the database and files on disk, either through each driver's native
 * bulk import or export, or through an XML data file with a matching schema and optional blob
 * directories. Import walks a directory plus every subdirectory of its "recurse" folder. For real
 * directories it first tries Import2, and it falls back to LoadFromXml whenever no bulk import was
 * attempted. The Oracle branch runs imp.exe or exp.exe from a registry-derived directory and
 * judges the result from standard output and the exit code. Clearing happens at most once per
 * operation because alreadyCleared is passed by reference through every call.
 */
#region UsingStatements

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Core.Data.Res;
using Core.Interface;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Win32;
using SysConvert = Core.Sys.SysConvert;

using IBM.Data.DB2;
using Oracle.DataAccess.Client;

#endregion

namespace Core.Db.Database
{
	public abstract partial class Table : ITable
	{
		#region Oracle Code

		/// <summary>
		/// Resolves the directory holding imp.exe and exp.exe: the registry value is lowercased and
		/// suffixed with \bin. If the value is empty, it returns false with path empty. If the
		/// directory does not exist, it returns false with path still holding the computed
		/// directory.
		/// </summary>
		private static bool GetImpExpFilenamePath([NotNull] out string path, ref string reason)
		{
			String key = Registry.GetValue(RegistryRootEnum.LocalMachine, @"Software\Oracle", "VOBHOME2.0");
			if (String.IsNullOrEmpty(key))
			{
				reason = @"Cannot locate registry value for 'Software\Oracle\VOBHOME2.0'";
				path = String.Empty;
				return false;
			}
			path = string.Format("{0}\\bin", key.ToLower());

			if (!Directory.Exists(path))
			{
				reason = RS.CDB_MISSING_FILE(path);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Imports the table's Oracle file from path by running imp.exe. A missing file succeeds
		/// with no work unless mustExist is set, and attempted stays false either way, which lets
		/// Import fall back to XML. attempted becomes true only once the executable has been
		/// located.
		/// </summary>
		private bool OracleImport([NotNull] string path, bool wantClear, ref bool alreadyCleared, bool mustExist, ref string reason, out bool attempted)
		{
			attempted = false;

			//	Foxpro sometimes strikes again - truncate needs the short version of the path
			StringBuilder shortPathOp = new StringBuilder(256);
			if (Kernel32.GetShortPathName(path, shortPathOp, shortPathOp.Capacity) != 0)
				path = shortPathOp.ToString();

			// Builds the file name from the directory, a single backslash, the simple table name
			// and the Oracle extension; trailing backslashes are trimmed so none is doubled.
			string filename = string.Format(
				"{0}\\{1}",
				path.TrimEnd('\\'),
				_simpleName + _oracleExtension);

			if (!File.Exists(filename))
			{
				if (mustExist)
				{
					reason = RS.CDB_MISSING_FILE(filename);

					return false;
				}

				return true;
			}

			// =====================
			// Clear Table Phase
			// =====================

			if (wantClear && !alreadyCleared)
			{
				// Truncation runs only once per operation: alreadyCleared is shared with the
				// caller, so later directories or files of the same import skip it.
				if (!Truncate())
				{
					reason = RS.CDB_CANT_CLEAR;

					return false;
				}
				alreadyCleared = true;
			}

			// =====================
			// Import Data Phase
			// =====================

			string executable;
			if (!GetImpExpFilenamePath(out executable, ref reason))
				return false;
			executable = string.Format(@"{0}\imp.exe", executable);
			attempted = true;

			Database dataBase = Database;
			Server server = Server;

			if (dataBase == null || server == null)
			{
				reason = @"Database or server is null";
				return false;
			}

			string password = server.DecryptedPassword();
			// Connects as the server user to the database's server object name and imports only
			// this table's rows, without indexes, into that same user.
			string spaceArgs = string.Format(
				"{0}/{1}@{2} file={3} tables={4} touser= {5} rows=yes indexes=no",
				server.User,
				password,
				dataBase.GetName(NameStyleEnum.ServerObjectName),
				filename,
				_simpleName,
				server.User);

			// The log line and the failure reason mask the password; an empty password is not
			// replaced, since Replace throws on an empty string.
			string maskedArgs = String.IsNullOrEmpty(password) ? spaceArgs : spaceArgs.Replace(password, @"****");
			LogInfo logInfo = LogBegin(executable + @" " + maskedArgs);

			// This is an attempt to suppress the default windows
			// response to the error dialog displayed by oracle in the
			// event of an error.

			ProcessStartInfo psi = new ProcessStartInfo();
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = false;
			psi.FileName = executable;
			psi.Arguments = spaceArgs;

			bool success = true;

			using (Process proc = Process.Start(psi))
			{
				// Standard output is read to the end before WaitForExit, because waiting first
				// could block if the child fills the redirected output pipe.
				string retVal = proc.StandardOutput.ReadToEnd();
				proc.WaitForExit();

				string[] lines = retVal.Split('\n');

				foreach (string line in lines)
				{
					// Any line with the 'Error = ' prefix marks failure, and the text after its
					// eight characters becomes the reason; with several such lines the last one
					// wins.
					if (line.StartsWith(@"Error = "))
					{
						reason = line.Substring(8);
						success = false;
					}
				}
				if (success)
				{
					// Only a nonzero exit code counts as failure once no error lines were seen.
					if (proc.ExitCode != 0)
					{
						reason = RS.CDB_IMPORT_FAILED(proc.ExitCode, maskedArgs);
						success = false;
					}
				}
				proc.Close();
			}
			SQLLogFile.LogEnd(logInfo, success);

			return success;
		}

		/// <summary>
		/// Exports the table to path by running exp.exe and adds the written file to files on
		/// success. Any earlier file of the same name goes to SysFile.SafeDeleteFile before the row
		/// count is checked. With exportEmpty false and zero rows it returns true without running
		/// the tool or adding a file.
		/// </summary>
		private bool OracleExport(
			[NotNull] string path,
			bool exportEmpty,
			[NotNull] List<string> files,
			out string reason)
		{
			reason = String.Empty;

			// check to see if the path exists
			if (!Directory.Exists(path))
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
				return false;
			}

			// Foxpro sometimes strikes again - truncate needs the short version of the path
			StringBuilder shortPathOp = new StringBuilder(256);
			if (Kernel32.GetShortPathName(path, shortPathOp, shortPathOp.Capacity) != 0)
				path = shortPathOp.ToString();

			string filename = string.Format(
				"{0}\\{1}",
				path.TrimEnd('\\'),
				_simpleName + _oracleExtension);

			// kill existing file (normally: should check for phantom file also)
			SysFile.SafeDeleteFile(filename);

			if (!exportEmpty && Count(null, UpdateOptionsEnum.None) == 0)
				return true;

			string executable;
			if (!GetImpExpFilenamePath(out executable, ref reason))
				return false;
			executable = string.Format(@"{0}\exp.exe", executable);

			Database dataBase = Database;
			Server server = Server;

			if (dataBase == null || server == null)
			{
				reason = @"Database or server is null";
				return false;
			}

			string password = server.DecryptedPassword();
			string spaceArgs = string.Format(
				"{0}/{1}@{2} file={3} tables={4} touser= {5} rows=yes indexes=no",
				server.User,
				password,
				dataBase.GetName(NameStyleEnum.ServerObjectName),
				filename,
				_simpleName,
				server.User);

			string maskedArgs = String.IsNullOrEmpty(password) ? spaceArgs : spaceArgs.Replace(password, @"****");
			LogInfo logInfo = LogBegin(executable + @" " + maskedArgs);

			// This is an attempt to suppress the default windows
			// response to the error dialog displayed by oracle in the
			// event of an error.

			ProcessStartInfo psi = new ProcessStartInfo();
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = false;
			psi.FileName = executable;
			psi.Arguments = spaceArgs;

			bool retValue = true;

			using (Process proc = Process.Start(psi))
			{
				string retVal = proc.StandardOutput.ReadToEnd();
				proc.WaitForExit();

				// Output is judged as in OracleImport: the last error line sets the reason, and
				// the exit code is consulted only when no such line appeared.
				string[] lines = retVal.Split('\n');

				foreach (string line in lines)
				{
					if (line.StartsWith(@"Error = "))
					{
						reason = line.Substring(8);
						retValue = false;
					}
				}
				if (retValue)
				{
					if (proc.ExitCode != 0)
					{
						reason = RS.CDB_EXPORT_FAILED(proc.ExitCode, maskedArgs);
						retValue = false;
					}
				}
				proc.Close();
			}
			SQLLogFile.LogEnd(logInfo, retValue);

			if (retValue)
				files.Add(filename);

			return retValue;
		}

		#endregion

		/// <summary>
		/// Checks that the directory exists, then hands the bulk import to the importer for the
		/// current driver. Any exception becomes the reason and a false result. On the
		/// missing-directory and unsupported-driver exits attempted is false, so Import goes on to
		/// try XML.
		/// </summary>
		internal bool Import2(
			[NotNull] string path,
			bool wantClear,
			ref bool alreadyCleared,
			bool mustExist,
			bool lockTable,
			[CanBeNull] IDynamicProgress prog,
			[CanBeNull] out string reason,
			out bool attempted)
		{
			attempted = false;
			try
			{
				if (!Directory.Exists(path))
				{
					reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
					return false;
				}
				reason = String.Empty;

				switch (Driver)
				{
					case Server.DriverEnum.SQLServer:
						return SqlImport(path, wantClear, ref alreadyCleared, mustExist, lockTable, prog, out reason, out attempted);

					case Server.DriverEnum.SQLite:
						return SQLiteImport(path, wantClear, ref alreadyCleared, mustExist, prog, out reason, out attempted);

					case Server.DriverEnum.DB2:
						return Db2Import(path, wantClear, ref alreadyCleared, mustExist, lockTable, ref reason, out attempted);
					case Server.DriverEnum.Oracle:
						return OracleImport(path, wantClear, ref alreadyCleared, mustExist, ref reason, out attempted);
				}
				reason = @"Driver not supported";
				return false;
			}
			catch (Exception err)
			{
				reason = FormatException(err);

				return false;
			}
		}

		/// <summary>
		/// Exports data from a table
		/// </summary>
		/// <param name="path">Location of files to export to.</param>
		/// <param name="where">To be implemented</param>
		/// <param name="reason">If false: Why.</param>
		/// <param name="exportEmpty">If true, results in empty files being created if the table is empty</param>
		/// <param name="files">Files created as a consequence</param>
		public bool Export2([NotNull] string path, WhereConditions where, bool exportEmpty, [NotNull] List<string> files, [CanBeNull] out string reason)
		{
			reason = String.Empty;

			// check to see if the path exists
			if (!Directory.Exists(path))
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
				return false;
			}

			if (where != null)
				throw new Exception(@"have not implemented filtered export yet.");

			bool retValue = false;

			// Each case passes files and reason straight to the driver's exporter and returns its
			// result unchanged.
			switch (Driver)
			{
				case Server.DriverEnum.SQLServer:
					retValue = SqlExport(path, exportEmpty, files, out reason);
					break;
				case Server.DriverEnum.SQLite:
					retValue = SQLiteExport(path, exportEmpty, files, out reason);
					break;
				case Server.DriverEnum.DB2:
					retValue = Db2Export(path, exportEmpty, files, out reason);
					break;
				case Server.DriverEnum.Oracle:
					retValue = OracleExport(path, exportEmpty, files, out reason);
					break;
			}

			return retValue;
		}

		/// <summary>
		/// Imports with no pre-write callback and with clearing not yet done, discarding the
		/// pre-write results.
		/// </summary>
		public bool Import(
			[NotNull] IVirtualDirectory path,
			bool wipeFirst,
			bool lockTable,
			IDynamicProgress prog,
			out string reason)
		{
			PreWriteResultEnum[] preWriteResults;
			return Import(path, wipeFirst, lockTable, false, null, out preWriteResults, prog, out reason);
		}

		/// <summary>
		/// Imports from path and then from each subdirectory of path\recurse, stopping at the first
		/// directory that fails or at cancellation. A real directory first gets the driver's bulk
		/// import. If no bulk import was attempted, or the directory is virtual, the XML loader
		/// runs instead. BeginIterativeImport and EndIterativeImport bracket the whole loop, and
		/// the end call sits in a finally block.
		/// </summary>
		public virtual bool Import(
			[NotNull] IVirtualDirectory path,
			bool wipeFirst,
			bool lockTable,
			bool alreadyCleared,
			PreWriteDataRow preWrite,
			out PreWriteResultEnum[] preWriteResults,
			IDynamicProgress prog,
			out string reason)
		{
			preWriteResults = null;
			reason = String.Empty;
			// Try to find all the possible directories we want files from.
			// path
			// path\recurse -- if it exists

			bool success = false;

			try
			{
				List<IVirtualDirectory> existingPaths = new List<IVirtualDirectory> { path };

				IVirtualDirectory recursePath = path.SubDirectory("recurse");
				if (recursePath.Exists())
				{
					foreach (IVirtualDirectory dir in recursePath.GetDirectories())
					{
						existingPaths.Add(dir);
					}
				}

				int count = existingPaths.Count;
				// count is at least one, because path itself is always the first entry.
				if (count > 0)
				{
					// A progress bar over directories is shown only when there is more than one;
					// with a single directory, progress goes only to the per-directory importers.
					IDynamicProgress progFinal = (existingPaths.Count > 1) ? prog : null;
					ProgressHelpers.Begin(progFinal, RS.PROCESSING_PATHS, existingPaths.Count);

					BeginIterativeImport();
					try
					{
						int i = 0;
						foreach (IVirtualDirectory d in existingPaths)
						{
							if (d != null)
							{
								string thisPath = d.FullName;

								// Labels are relative: the first entry is path itself and so gives
								// an empty label, while C:\data\recurse\partA shows as partA.
								ProgressHelpers.CurrentItem(progFinal, i == 0 ? thisPath.Substring(path.FullName.Length).TrimStart('\\') : thisPath.Substring(recursePath.FullName.Length).TrimStart('\\'));

								string reason2 = string.Empty;

								bool wasSQL = false;
								// For a virtual directory the && stops before Import2, so wasSQL
								// stays false and only the XML loader runs.
								success = d is RealDirectory && Import2(thisPath, wipeFirst, ref alreadyCleared, false, lockTable, prog, out reason2, out wasSQL);
								if (!wasSQL)
								{
									string xmlName = null;
									success = LoadFromXml(d, ref xmlName, wipeFirst, ref alreadyCleared, false, preWrite, out preWriteResults, prog, out reason2);
								}
								if (!success)
								{
									if (reason.Length > 0)
										reason = reason + "\n" + reason2;
									else
										reason = reason2;
									break;
								}

								// Cancellation is checked only after a directory has finished;
								// returning here still runs the finally block.
								if (ProgressHelpers.IsCancelled(progFinal))
								{
									reason = RS.USER_CANCELLED_OPERATION;
									return false;
								}

								ProgressHelpers.SetValue(progFinal, ++i);
							}
						}
					}
					finally
					{
						EndIterativeImport();

						ProgressHelpers.End(progFinal);
					}
				}
			}
			catch (Exception err)
			{
				reason = FormatException(err);
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Exports in the chosen style, optionally limited by the table's current filter
		/// conditions. BulkCopy goes to Export2, and both XML styles go to WriteToXml, which is
		/// given the style itself.
		/// </summary>
		public virtual bool Export(
			[NotNull] string path,
			bool filtered,
			ExportStyleEnum style,
			bool exportEmpty,
			bool forOverwrite,
			[NotNull] ref List<string> files,
			out string reason)
		{
			reason = String.Empty;

			WhereConditions whereConditions = null;
			if (filtered)
				whereConditions = GetFilterConditions();

			bool success = false;

			switch (style)
			{
				case ExportStyleEnum.BulkCopy:
					success = Export2(path, whereConditions, exportEmpty, files, out reason);
					break;
				case ExportStyleEnum.XmlData:
					success = WriteToXml(path, style, whereConditions, exportEmpty, forOverwrite, files, out reason);
					break;
				case ExportStyleEnum.XmlPackage:
					success = WriteToXml(path, style, whereConditions, exportEmpty, forOverwrite, files, out reason);
					break;
			}

			return success;
		}

		/// <summary>
		/// Finds the blob directory for an XML data file. It takes the file name without its last
		/// extension, splits it on dots, removes the data suffix from the first piece only, rejoins
		/// the pieces and uses the result as a sibling directory. Tables without blob columns
		/// always get null. With nullIfNotExists false, the directory is returned even if it is
		/// absent.
		/// </summary>
		[CanBeNull]
		private IVirtualDirectory GetBlobPath([NotNull] IVirtualFile xmlFile, bool nullIfNotExists)
		{
			// The blobs are all in a sub path with the basename of the xmlfile
			// If the file is called VOBJKTDT_data.XML then blob data is in VOBJKTDT
			// If its something like VOBJKTDT_data.1562417428.XML then the blob data
			// is in VOBJKTDT.1562417428
			if (Layout.HasBlobs)
			{
				string nameAsDir = Path.GetFileNameWithoutExtension(xmlFile.FullName) ?? @"<null>";

				// Ordinarily we'd remove the extension, but we don't want to get rid of any id's we put in the filename
				// Sooo; we discard the .XML but if there's anything left, we assume its the data part because of
				// the _data suffix, and assume anything remaining thats XML is part of the table name.
				String[] bits = nameAsDir.Split('.');
				if (bits[0].EndsWith(XML_DATA_SUFFIX))
					bits[0] = bits[0].Remove(bits[0].Length - XML_DATA_SUFFIX.Length);
				IVirtualDirectory pathToBlobs = xmlFile.Directory.SubDirectory(string.Join(@".", bits));
				if (pathToBlobs.Exists() || !nullIfNotExists)
					return pathToBlobs;
			}
			return null;
		}

		/// <summary>
		/// Writes each byte-array blob of the table's rows to files under blobPath, then sets that
		/// column to DBNull so the dataset no longer carries the bytes. Values that are not byte
		/// arrays, DBNull included, are skipped. A failure returns false at once; files already
		/// written and columns already nulled stay as they are.
		/// </summary>
		private bool WriteBlobs([NotNull] DataSet dataSet, [NotNull] string blobPath, [NotNull] List<string> files, [CanBeNull] out string reason)
		{
			reason = string.Empty;

			int[] columns = Layout.BlobColumns();

			foreach (DataRow row in dataSet.Tables[GetName(NameStyleEnum.VariableName)].Rows)
			{
				foreach (int columnIndex in columns)
				{
					// Each blob should be in its own sub-directory
					// This is because for some blob types - embedded zip - we open this directory
					// and expect a certain header structure
					// The existing structure is fields separated by dots with a '.zip' at the end
					//
					// Add a '.extension' on the file containing the actual blob

					object columnData = row[columnIndex];
					byte[] blob = columnData as byte[];
					if (blob != null)
					{
						string blobDir = GetBlobName(row, columnIndex, Layout.PrimaryIndexColumns());

						// A zip blob marked for unzipping is expanded into a directory named after
						// the blob, and every extracted file is recorded. Any other blob becomes
						// one file named after the blob plus the column's export extension.
						if (Layout.Columns[columnIndex].ExportExtension.ToLower().EndsWith("zip") && Layout.Columns[columnIndex].ExportUnzip)
						{
							//	Create a directory for the blob
							DirectoryInfo blobDirInfo = new DirectoryInfo(Path.Combine(blobPath, blobDir));
							// If we ever start running multi-threaded export (e.g. by table)
							// then the exists/create needs to be locked somehow between tables
							// if the blobdir is shared.
							if (!blobDirInfo.Exists)
								blobDirInfo.Create();

							// Unzip to this directory
							XactZip zip = new XactZip();
							if (!zip.UnzipAll(blob, blobDirInfo.FullName, ref reason))
								return false;

							List<FileInfo> allExtractedFiles = new List<FileInfo>();
							if (!zip.GetAllFiles(blob, blobDirInfo.FullName, allExtractedFiles, ref reason))
								return false;

							foreach (FileInfo fileInfo in allExtractedFiles)
								files.Add(fileInfo.FullName);

							// null the column
							row[columnIndex] = DBNull.Value;
						}
						else
						{
							// Some fields already contain their extension, thus, don't add as much here.
							FileInfo fileInfo = new FileInfo(Path.Combine(blobPath, string.Format("{0}{1}", blobDir, Layout.Columns[columnIndex].ExportExtension)));
							if (!fileInfo.Directory.Exists)
								fileInfo.Directory.Create();

							try
							{
								DateTime lastDate = DateTime.Now;
								// With ExportUnzip set, the blob is decompressed and its stored
								// date becomes the file time; otherwise the raw bytes are written
								// and the file time is the moment of export.
								byte[] file = Layout.Columns[columnIndex].ExportUnzip ? Decompress(blob, columnIndex, out lastDate) : blob;
								if (file == null)
								{
									reason = RS.INVALID_ZIP_FILE;
									return false;
								}

								File.WriteAllBytes(fileInfo.FullName, file);
								fileInfo.LastWriteTime = lastDate;

								// null the column
								row[columnIndex] = DBNull.Value;

								files.Add(fileInfo.FullName);
							}
							catch (Exception err)
							{
								reason = FormatException(err);

								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Builds a relative blob name: a folder named after the blob column's property name, then
		/// the row's values in the given key columns, each passed through SysConvert.CodeToFilename
		/// and joined with dots. Key values A and 7 under column Photo give Photo\A.7 if the
		/// conversion leaves them unchanged. Trailing dots are trimmed.
		/// </summary>
		[NotNull]
		private string GetBlobName([NotNull] DataRow row, int blobColumn, [NotNull] IList<int> columns)
		{
			StringBuilder columnData = new StringBuilder();

			int count = columns.Count;
			for (int i = 0; i < count; i++)
			{
				string key = Layout.Columns[columns[i]].GetName(NameStyleEnum.VariableName);
				string val = row[key, DataRowVersion.Current].ToString();

				columnData.Append(SysConvert.CodeToFilename(val, true));

				if (i < count - 1)
					columnData.Append(@".");
			}

			string newFileName = Path.Combine(Layout.Columns[blobColumn].GetName(NameStyleEnum.PropertyName), columnData.ToString());
			return newFileName.TrimEnd('.');
		}

		/// <summary>
		/// Each provider's row-updated handler advances the static step counter and pushes it to
		/// the static progress object; both fields are shared by every Table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SqlProgressRowUpdated(object sender, SqlRowUpdatedEventArgs args)
		{
			ProgressHelpers.SetValue(_progressInfo, ++_progressInfoStep);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Db2ProgressRowUpdated(object sender, DB2RowUpdatedEventArgs args)
		{
			ProgressHelpers.SetValue(_progressInfo, ++_progressInfoStep);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OracleProgressRowUpdated(object sender, OracleRowUpdatedEventArgs args)
		{
			ProgressHelpers.SetValue(_progressInfo, ++_progressInfoStep);
		}

		/// <summary>
		/// Builds a select naming every DataTable column through SQLColumnName with alias "a", so
		/// the adapter's columns match the DataTable and BuildInsertCommand can derive inserts from
		/// it. Returns null when there is no database or server.
		/// </summary>
		[CanBeNull]
		private XCommand SQLSelectCommand([NotNull] DataTable table, XConnection conn)
		{
			StringBuilder cols = new StringBuilder(128);
			int count = table.Columns.Count;
			for (int i = 0; i < count; i++)
			{
				string name = table.Columns[i].ColumnName;
				cols.Append(SQLColumnName(name, "a"));

				if (i < count - 1)
					cols.Append(",");
			}

			StringBuilder qry = new StringBuilder(128);
			qry.AppendFormat("select {0} from {1}", cols, TableAsAlias("a"));

			Database db = Database;
			Server svr = Server;

			if (db == null || svr == null)
				return null;

			return svr.CreateCommand(conn, qry.ToString());
		}

		/// <summary>
		/// Writes the dataset table named after this table into the database. SQL Server uses
		/// SqlBulkCopy with columns mapped by name and a 1200-second timeout. Other drivers use a
		/// data adapter that reports each updated row to progress. Success needs the written count
		/// to equal the row count: with 500 rows, an adapter reporting 498 returns false.
		/// </summary>
		private bool UpdateFromDataSet(
			[NotNull] DataSet dataSet,
			IDynamicProgress prog,
			ref string reason)
		{
			DataTable tbl = dataSet.Tables[GetName(NameStyleEnum.VariableName)];

			if (tbl == null)
			{
				reason = RS.TABLE_NOT_IN_DATA_SET(GetName(NameStyleEnum.ClassName));

				return false;
			}

			Database db = Database;
			Server svr = Server;

			if (db == null || svr == null)
			{
				reason = @"Database or server is null";

				return false;
			}

			Server.DriverEnum driver = Driver;
			int tblCount = tbl.Rows.Count;
			bool sqlBulkCopy = driver == Server.DriverEnum.SQLServer;
			// Bulk copy reports no per-row steps, so its range is int.MaxValue instead of the row
			// count.
			ProgressHelpers.Begin(prog, RS.CDB_UPDATE_REC, sqlBulkCopy ? int.MaxValue : tblCount);

			try
			{
				int recUpdates;
				using (XConnection conn = db.NewConnection())
				{
					if (sqlBulkCopy)
					{
						conn.Open();
						SqlConnection sqlConn = conn.Connection as SqlConnection;
						if (sqlConn == null)
						{
							reason = RS.COULD_NOT_UPDATE_TABLE;
							return false;
						}

						SqlBulkCopy bulkCopy = new SqlBulkCopy(sqlConn)
						{
							BulkCopyTimeout = 1200,
							DestinationTableName = tbl.TableName
						};
						foreach (DataColumn col in tbl.Columns)
							bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);

						bulkCopy.WriteToServer(tbl);

						// WriteToServer gives no count here, so a completed bulk copy counts as
						// every row written.
						recUpdates = tblCount;
					}
					else
					{
						using (XCommand cmd = SQLSelectCommand(tbl, conn))
						{
							DbDataAdapter da = db.NewDataAdapter(cmd);
							if ((da == null) || (conn == null))
							{
								reason = RS.COULD_NOT_UPDATE_TABLE;
								return false;
							}

							string delimStart, delimEnd;
							Core.Db.Database.Server.GetFieldDelimiters(driver, out delimStart, out delimEnd);
							svr.BuildInsertCommand(da, conn, delimStart, delimEnd);

							// The static progress fields must be set before Update runs; the
							// finally block clears the progress object again.
							_progressInfo = prog;
							_progressInfoStep = 0;

							switch (driver)
							{
								case Server.DriverEnum.SQLServer:
									SetRowUpdatedHandler_SQLServer(da);
									break;
								case Server.DriverEnum.SQLite:
									SetRowUpdatedHandler_SQLite(da);
									break;
								case Server.DriverEnum.DB2:
									SetRowUpdatedHandler_DB2(da);
									break;
								case Server.DriverEnum.Oracle:
									SetRowUpdatedHandler_Oracle(da);
									break;
							}

							recUpdates = da.Update(dataSet, GetName(NameStyleEnum.VariableName));
						}
					}
				}
				if (recUpdates != tblCount)
				{
					reason = RS.COULD_NOT_UPDATE_TABLE;
					return false;
				}

				return true;
			}
			catch (Exception err)
			{
				reason = FormatException(err);
				return false;
			}
			finally
			{
				ProgressHelpers.End(prog);

				_progressInfo = null;
			}
		}

		/// <summary>
		/// Each provider-specific type stays inside its own non-inlined method, so the JIT needs
		/// that provider's assembly only when compiling the method for that driver.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetRowUpdatedHandler_SQLServer(DbDataAdapter adapter)
		{
			SqlDataAdapter sqlDa = adapter as SqlDataAdapter;
			if (sqlDa != null)
				sqlDa.RowUpdated += SqlProgressRowUpdated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void SetRowUpdatedHandler_SQLite([NotNull] DbDataAdapter adapter)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetRowUpdatedHandler_DB2(DbDataAdapter adapter)
		{
			DB2DataAdapter sqlDa = adapter as DB2DataAdapter;
			if (sqlDa != null)
				sqlDa.RowUpdated += Db2ProgressRowUpdated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetRowUpdatedHandler_Oracle(DbDataAdapter adapter)
		{
			OracleDataAdapter sqlDa = adapter as OracleDataAdapter;
			if (sqlDa != null)
				sqlDa.RowUpdated += OracleProgressRowUpdated;
		}

		public bool LoadFromXml(
			[NotNull] IVirtualDirectory path,
			ref string filename,
			bool wantClear,
			ref bool alreadyCleared,
			bool mustExist,
			IDynamicProgress prog,
			out string reason)
		{
			PreWriteResultEnum[] preWriteResults;
			return LoadFromXml(path, ref filename, wantClear, ref alreadyCleared, mustExist, null, out preWriteResults, prog, out reason);
		}

		/// <summary>
		/// Loads the table's XML data file in path, plus any numbered companions, against one
		/// schema file, stopping at the first file that fails. An empty filename is replaced with
		/// the default name. preWriteResults holds the results of the last file loaded.
		/// </summary>
		public bool LoadFromXml(
			[NotNull] IVirtualDirectory path,
			ref string filename,
			bool wantClear,
			ref bool alreadyCleared,
			bool mustExist,
			PreWriteDataRow preWrite,
			out PreWriteResultEnum[] preWriteResults,
			IDynamicProgress prog,
			out string reason)
		{
			preWriteResults = null;
			reason = string.Empty;

			if (!path.Exists())
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path.FullName);
				return false;
			}

			bool createdKeyDict = false;
			// The dictionary is created only when none exists and removed only by the call that
			// created it, so one set up by an outer caller survives several loads.
			if (UpdateDeletesDone == null)
			{
				UpdateDeletesDone = new SysDictionary<string>();
				createdKeyDict = true;
			}
			try
			{
				IVirtualFile dataFile, xmlSchemaFile, extraFile;
				GetXmlFiles(path, out dataFile, out xmlSchemaFile, out extraFile, @".xml");

				// The base data file is always first, even if it is absent; LoadXmlHelper then
				// handles it according to mustExist.
				List<IVirtualFile> files = GetXmlDataFiles(path, ref filename);

				foreach (IVirtualFile lFile in files)
				{
					if (lFile != null)
					{
						if (!LoadXmlHelper(lFile, xmlSchemaFile, wantClear, ref alreadyCleared, mustExist, preWrite, out preWriteResults, prog, out reason))
							return false;
					}
				}
			}
			finally
			{
				if (createdKeyDict)
					UpdateDeletesDone = null;
			}
			return true;
		}

		/// <summary>
		/// Returns the named data file followed by every top-level file matching the name with '.*'
		/// before .xml, so X.xml also picks up X.1562.xml.
		/// </summary>
		[NotNull]
		private List<IVirtualFile> GetXmlDataFiles([NotNull] IVirtualDirectory myPath, [NotNull] ref string filename)
		{
			if (String.IsNullOrEmpty(filename))
				filename = string.Format("{0}{1}.xml", GetName(NameStyleEnum.PropertyName), XML_DATA_SUFFIX);

			List<IVirtualFile> files = new List<IVirtualFile> { myPath.SubFile(filename) };
			foreach (IVirtualFile newFile in myPath.GetFiles(filename.Replace(@".xml", @".*.xml"), SearchOption.TopDirectoryOnly))
				files.Add(newFile);

			return files;
		}

		/// <summary>
		/// Loads one XML data file into the table. A missing data or schema file fails only when
		/// mustExist is set and otherwise succeeds with no work. Clearing runs once per operation
		/// and also resets ExistingKeysForUpdate; without clearing, UpdateDeletes runs first for
		/// the file's directory.
		/// </summary>
		private bool LoadXmlHelper(
			[NotNull] IVirtualFile xmlFile,
			[NotNull] IVirtualFile schemaFile,
			bool wantClear,
			ref bool alreadyCleared,
			bool mustExist,
			PreWriteDataRow preWrite,
			out PreWriteResultEnum[] preWriteResults,
			IDynamicProgress prog,
			out string reason)
		{
			preWriteResults = null;
			reason = String.Empty;

			string xmlName = xmlFile.FullName;
			if (!xmlFile.Exists())
			{
				if (mustExist)
				{
					reason = RS.CDB_MISSING_FILE(xmlName);
					return false;
				}
				return true;
			}

			if (!schemaFile.Exists())
			{
				if (mustExist)
				{
					reason = RS.CDB_MISSING_FILE(schemaFile.FullName);
					return false;
				}
				return true;
			}
			if (wantClear)
			{
				if (!alreadyCleared)
				{
					if (!Truncate())
					{
						reason = RS.CDB_CANT_CLEAR;
						return false;
					}

					alreadyCleared = true;
					ExistingKeysForUpdate = new Dictionary<string, Dictionary<int, object>>();
				}
			}
			else
			{
				if (!UpdateDeletes(xmlFile.Directory, preWrite, prog, out reason))
					return false;
			}


			LogInfo logInfo = LogBegin(@"Load from Xml '" + xmlName + "'");
			bool success = true;

			// read into dataset
			DataSet dataSet = new DataSet(GetName(NameStyleEnum.VariableName) + @"_DataSet");
			try
			{
				// The schema is read before the data so that ReadXml fills the typed columns it
				// defines rather than inferring them.
				using (Stream xmlStream = schemaFile.OpenRead())
					dataSet.ReadXmlSchema(xmlStream);

				using (Stream xmlStream = xmlFile.OpenRead())
					dataSet.ReadXml(xmlStream);
			}
			catch (Exception err)
			{
				reason = FormatException(err);
				success = false;
			}

			if (success)
			{
				// The blob directory is passed only when it exists; otherwise LoadFromDataSet
				// receives null.
				success = LoadFromDataSet(dataSet, GetBlobPath(xmlFile, true), preWrite, out preWriteResults, prog, ref reason);
			}
			SQLLogFile.LogEnd(logInfo, success);

			return success;
		}
	}
}
