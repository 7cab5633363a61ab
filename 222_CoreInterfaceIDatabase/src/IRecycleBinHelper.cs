/*
 * File-system, clock, background-task and impersonation operations gathered behind one interface.
 * Impersonate hands back an IDisposable, so a caller can hold the impersonated context in a using
 * block and end it on dispose.
 */
using System;
using System.Collections.Generic;

namespace Core.Interface.IDatabase
{
	public interface IRecycleBinHelper
	{
		void StartNewTask(Action<object> action, object param);

		void MoveFile(string sourceFile, string destinationFile);

		void CopyFile(string sourceFile, string destinationFile);

		DateTime GetDateTime();

		DateTime GetOldFilesDate(int expirationDays);

		void CreateDirectoryIfNotExists(string directory);

		bool DirectoryExists(string directory);

		void DeleteFile(string filePath);

		void DeleteDirectory(string directory);

		IEnumerable<string> GetFiles(string directory);

		IEnumerable<string> GetDirectories(string path);

		IDisposable Impersonate();
	}
}
