/*
 * Puts the file system, task and clock calls a recycle bin needs behind IRecycleBinHelper, each
 * method passing straight through to System.IO, the task factory or the UTC clock. Impersonate
 * hands out a new context from the factory given at construction, and the caller owns and disposes
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Implementation of a class with the file system helper methods that a recycle bin needs.
    /// </summary>
    public class RecycleBinHelper : IRecycleBinHelper
    {
        /// <summary>
        /// Creates the impersonation contexts used to access the recycle bin files.
        /// </summary>
        [NotNull]
        private readonly Func<ImpersonationContext> _impersonationContextFactory;

        /// <summary>
        /// Constructs a RecycleBinHelper object.
        /// </summary>
        public RecycleBinHelper([NotNull] Func<ImpersonationContext> impersonationContextFactory)
        {
            // The factory is only stored here; a context is made only when Impersonate is called.
            _impersonationContextFactory = impersonationContextFactory;
        }

        /// <inheritdoc/>
        public void StartNewTask(Action<object> action, object param)
        {
            // The started task is not returned, so the caller cannot wait for it or see its
            // exceptions.
            Task.Factory.StartNew(action, param);
        }
        /// <inheritdoc/>
        public void MoveFile(string srcFileName, string destFileName)
        {
            // File.Move throws if the destination already exists.
            File.Move(srcFileName, destFileName);
        }
        /// <inheritdoc/>
        public void CopyFile(string sourceFilePath, string destinationFilePath)
        {
            // An existing destination file is replaced.
            File.Copy(sourceFilePath, destinationFilePath, overwrite: true);
        }
        /// <inheritdoc/>
        public DateTime GetDateTime()
        {
            // UTC keeps the deletion dates written into recycle bin file names free of the local
            // time zone.
            return DateTime.UtcNow;
        }
        /// <inheritdoc/>
        public DateTime GetOldFilesDate(int expirationDays)
        {
            // With expirationDays 30 this is exactly 30 days before now in UTC. Zero gives now.
            return DateTime.UtcNow.Subtract(new TimeSpan(expirationDays, hours: 0, minutes: 0, seconds: 0));
        }
        /// <inheritdoc/>
        public void CreateDirectoryIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
            {
                // Missing parent directories are created as well.
                Directory.CreateDirectory(directory);
            }
        }
        /// <inheritdoc/>
        public bool DirectoryExists([NotNull] string path)
        {
            return Directory.Exists(path);
        }

        /// <inheritdoc/>
        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        /// <inheritdoc/>
        public void DeleteDirectory(string directory)
        {
            // Without the recursive flag this throws when the directory still holds files or
            // subdirectories.
            Directory.Delete(directory);
        }

        /// <inheritdoc/>
        public IEnumerable<string> GetFiles(string directory)
        {
            return Directory.EnumerateFiles(directory);
        }

        /// <inheritdoc/>
        public IEnumerable<string> GetDirectories(string path)
        {
            return Directory.EnumerateDirectories(path);
        }

        /// <inheritdoc/>
        public IDisposable Impersonate()
        {
            // Every call creates a separate context, which the caller must dispose.
            return _impersonationContextFactory();
        }
    }
}
