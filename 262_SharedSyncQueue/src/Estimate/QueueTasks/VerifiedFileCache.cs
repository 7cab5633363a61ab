/*
 * Keeps a list of verified items in memory and mirrors it to a JSON file at
 * baseDirectory/fileName. The constructor reads the file once, and each MarkAsVerified call
 * appends to the list and rewrites the whole file while holding a lock. Read and write failures
 * are logged and not rethrown, so a broken or missing file gives an empty list.
 */
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Text;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    /// <summary>Stores a list of files that are safe to delete so we don't
    /// accidentally delete files that are still in the uploading queue item</summary>
    public class VerifiedFileCache<T> : IEnumerable<T>
    {
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _verifiedFiles.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _verifiedFiles.GetEnumerator();
        }

        private readonly IFileSystem _fileSystem;
        private readonly string _filePath;
        private readonly List<T> _verifiedFiles;
        private readonly object _sync = new object();

        public VerifiedFileCache(IFileSystem fileSystem,
            string baseDirectory,
            string fileName)
        {
            _fileSystem = fileSystem;
            _filePath = fileSystem.Path.Combine(baseDirectory, fileName);
            // Load returns null when the file is absent, unreadable or unparsable, and also when
            // the JSON itself is null; each of these cases starts empty.
            _verifiedFiles = Load() ?? new List<T>();
        }

        public void MarkAsVerified(IEnumerable<T> files)
        {
            lock (_sync)
            {
                // Duplicates are not filtered, so an item marked twice is stored and saved twice.
                _verifiedFiles.AddRange(files);
                // Save runs inside the lock so two concurrent marks cannot interleave their file
                // writes.
                Save();
            }
        }

        public void MarkAsVerified(T file)
        {
            lock (_sync)
            {
                _verifiedFiles.Add(file);
                Save();
            }
        }

        private void Save()
        {
            try
            {
                string json = JsonConvert.SerializeObject(_verifiedFiles);
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                _fileSystem.File.WriteAllBytes(_filePath, bytes);
            }
            catch (Exception ex)
            {
                // A failed write leaves the new items in memory only, so they are lost on the next
                // load.
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, ex);
            }
        }

        private List<T> Load()
        {
            try
            {
                if (_fileSystem.File.Exists(_filePath))
                {
                    byte[] bytes = _fileSystem.File.ReadAllBytes(_filePath);
                    return JsonConvert.DeserializeObject<List<T>>(Encoding.UTF8.GetString(bytes));
                }
            }
            catch (Exception ex)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Error, ex);
            }

            return null;
        }
    }
}
