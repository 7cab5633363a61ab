/*
 * Moves files into a recycle bin folder under timestamped names and later purges those past an age
 * limit. Recycle copies the file, under impersonation, to a stamped name beside itself; a
 * background task then moves that copy into the bin. Failures in either step go to an in-memory
 * log and raise IDbUtils.RecycleBinError with true. CleanRecycleBin walks the bin recursively,
 * deleting files whose name stamp is older than the cutoff and removing subfolders left empty. All
 * file system access goes through the helper.
 */
using Core.Interface.IDatabase;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Core.Data;
using Core.Sys;

namespace Core.Busi
{
	public class RecycleBin : IRecycleBin
	{
		/// <summary>
		/// Failure text appended by HandleException and read through GetLog.
		/// </summary>
		private readonly StringBuilder _log;
		[NotNull]
		protected readonly IRecycleBinHelper _helper;
		protected readonly int _numExpirationDays;

		public string RecycleBinPath { get; private set; }

		public RecycleBin([NotNull]IRecycleBinHelper helper, string recycleBinPath, int numExpirationDays)
		{
			_helper = helper;
			_numExpirationDays = numExpirationDays;
			_log = new StringBuilder();
			RecycleBinPath = recycleBinPath;
		}

		public void Recycle(string sourceFilename, bool isEstimateTable, string userCode)
		{
			// With no bin path or no file, nothing is copied and no error event is raised.
			if (string.IsNullOrEmpty(RecycleBinPath) || string.IsNullOrEmpty(sourceFilename))
				return;

			try
			{
				var filePaths = GetFilePaths(sourceFilename, isEstimateTable, userCode);
				using (_helper.Impersonate())
				{
					// The source is copied, not moved, so it stays where it was; only the stamped
					// copy travels to the bin.
					_helper.CopyFile(sourceFilename, filePaths.RenamedOriginalFilePath);
				}

				_helper.StartNewTask(MoveToRecycleBin, filePaths);

				// Reports success as soon as the move is queued. A failure in the move itself
				// raises the event again with true.
				var ev = IDbUtils.RecycleBinError;
				if (ev != null)
					ev(false);
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public void CleanRecycleBin()
		{
			CleanRecycleBin(RecycleBinPath);
		}

		public void CleanRecycleBin(string directory)
		{
			if (!_helper.DirectoryExists(directory))
				return;

			DeleteOldFiles(directory);

			var directories = _helper.GetDirectories(directory);

			//delete sub-folders and remove the folder if it's empty
			if (directories != null)
			{
				// Subfolders are cleaned in parallel, each recursing and then removed if nothing
				// is left. The folder passed in is never deleted itself.
				Parallel.ForEach(directories,
								 subDirectory =>
								 {
									 if (!string.IsNullOrEmpty(subDirectory))
									 {
										 CleanRecycleBin(subDirectory);
										 DeleteDirectoryIfEmpty(subDirectory);
									 }
								 });
			}
		}

		public System.Text.StringBuilder GetLog()
		{
			return _log;
		}

		[NotNull]
		protected virtual RecycleBinPaths GetFilePaths(
			[NotNull] string originalFilePath, bool isEstimateTable, [NotNull] string userCode)
		{
			// For C:\d\T.jobs.dat the name becomes jobs.dat and then "<stamp>_jobs.dat". That name
			// is used both for the copy beside the original and for its place in the bin.
			var fileName = GetFileNameWithoutTableName(originalFilePath, isEstimateTable);

			var recycledOn = _helper.GetDateTime();
			var newFileName = string.Format("{0}_{1}",
				SysConvert.FormatDateTimeSortableWithUnderscores(recycledOn),
				fileName);

			var renamedFilePath = Path.Combine(Path.GetDirectoryName(originalFilePath), newFileName);
			var recycleBinFilePath = Path.Combine(RecycleBinPath, newFileName);

			return new RecycleBinPaths(renamedFilePath, recycleBinFilePath);
		}

		protected string GetFileNameWithoutTableName(string sourceFileName, bool isEstimateTable)
		{
			var recycleBinFileName = Path.GetFileName(sourceFileName);
			if (recycleBinFileName != null)
			{
				// Keeps everything after the first dot; a name with no dot gives index -1 and
				// stays whole. An estimate table then has its last extension replaced, so jobs.dat
				// becomes jobs.ESX.
				var index = recycleBinFileName.IndexOf('.');
				recycleBinFileName = recycleBinFileName.Substring(index + 1);
				if (isEstimateTable)
					recycleBinFileName = string.Format("{0}{1}", Path.GetFileNameWithoutExtension(recycleBinFileName), ".ESX");
			}
			return recycleBinFileName;
		}

		private void MoveToRecycleBin([NotNull] object pathsParam)
		{
			var paths = (RecycleBinPaths)pathsParam;
			var renamedOriginalFilePath = paths.RenamedOriginalFilePath;
			var recycleBinFilePath = paths.RecycleBinFilePath;

			if (string.IsNullOrEmpty(renamedOriginalFilePath) || string.IsNullOrEmpty(recycleBinFilePath))
				return;

			using (_helper.Impersonate())
			{
				try
				{
					var directory = Path.GetDirectoryName(recycleBinFilePath);
					_helper.CreateDirectoryIfNotExists(directory);
					_helper.MoveFile(paths.RenamedOriginalFilePath, paths.RecycleBinFilePath);
				}
				catch (Exception e1)
				{
					HandleException(e1);
					//there was an error, delete this and continue
					try
					{
						// Deletes the stamped copy so it is not left beside the original; a
						// failure here is ignored.
						_helper.DeleteFile(paths.RenamedOriginalFilePath);
					}
					catch
					{
					}
				}
			}
		}

		private void HandleException(Exception e)
		{
			_log.AppendLine();
			_log.AppendLine(string.Format("{0} Recycle Bin Failure: Does the path exist? {1}",
				_helper.GetDateTime(), RecycleBinPath));
			_log.AppendLine(e.Message);

			var ev = IDbUtils.RecycleBinError;
			if (ev != null)
				ev(true);
		}

		private void DeleteOldFiles(string recycleBinPath)
		{
			if (!_helper.DirectoryExists(recycleBinPath))
				return;

			// The cutoff is written in the same stamp format as recycled names, so the leading
			// characters of each name can be compared as text.
			var expiredDate = _helper.GetOldFilesDate(_numExpirationDays);
			var formattedOldFiles = SysConvert.FormatDateTimeSortableWithUnderscores(expiredDate);

			var files = _helper.GetFiles(recycleBinPath);

			if (files != null)
			{
				foreach (var fileName in files)
				{
					try
					{
						if (fileName != null)
						{
							// The base name is taken after the last backslash.
							var index = fileName.LastIndexOf('\\');
							var baseFileName = fileName.Substring(index + 1);

							// Names shorter than the stamp are kept. Others are deleted when their
							// leading characters sort ordinally before the cutoff, and an error on
							// one file does not stop the loop.
							if (baseFileName.Length >= formattedOldFiles.Length)
							{
								var subFileName = baseFileName.Substring(0, formattedOldFiles.Length);
								var deleteFile = (string.Compare(subFileName, formattedOldFiles, StringComparison.Ordinal) < 0);

								if (deleteFile)
								{
									_helper.DeleteFile(fileName);
								}
							}
						}
					}
					catch
					{
					}
				}
			}
		}

		private void DeleteDirectoryIfEmpty(string directory)
		{
			var files = _helper.GetFiles(directory);
			var subDirectories = _helper.GetDirectories(directory);
			// A folder counts as empty only when both listings are non-null and yield nothing; a
			// null listing keeps the folder.
			var isEmpty =
				files != null
				&& subDirectories != null
				&& !files.GetEnumerator().MoveNext()
				&& !subDirectories.GetEnumerator().MoveNext();

			if (isEmpty)
			{
				_helper.DeleteDirectory(directory);
			}
		}
	}
}
