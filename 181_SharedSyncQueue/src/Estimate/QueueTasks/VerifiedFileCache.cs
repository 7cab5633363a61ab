/*
 * Keeps a list of T that persists to a JSON file at baseDirectory combined with fileName. The list
 * is read once in the constructor, and each MarkAsVerified call appends under a lock and rewrites
 * the whole file. Read and write failures are logged and ignored, so a failed load starts with an
 * empty list and a failed save leaves the additions only in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Text;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    //Used to cache locally created files checked by the Health Check service i.e all mobile marks, videos, etc.
    public class VerifiedFileCache<T> : IEnumerable<T>
    {
        private readonly IFileSystem _fileSystem;
        private readonly string _filePath;
        private readonly List<T> _verifiedFiles;
        private readonly object _sync = new object();

        public VerifiedFileCache(IFileSystem fileSystem, string baseDirectory, string fileName)
        {
            _fileSystem = fileSystem;
            _filePath = fileSystem.Path.Combine(baseDirectory, fileName);
            // Load returns null when the file is absent, cannot be read, or holds JSON null, and
            // any of these starts an empty list.
            _verifiedFiles = Load() ?? new List<T>();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _verifiedFiles.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _verifiedFiles.GetEnumerator();
        }

        public void MarkAsVerified(IEnumerable<T> files)
        {
            lock (_sync)
            {
                // No duplicate check is made, so marking the same item twice stores it twice in
                // memory and in the file.
                _verifiedFiles.AddRange(files);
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
                // The full list is serialised as UTF-8 JSON and replaces the file each time. After
                // a failed write, the next successful save still writes the items that were kept
                // in memory.
                var json = JsonConvert.SerializeObject(_verifiedFiles);
                var value = Encoding.UTF8.GetBytes(json);
                _fileSystem.File.WriteAllBytes(_filePath, value);
            }
            catch (Exception e)
            {
                //not lethal, continue on.
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
            }
        }

        private List<T> Load()
        {
            try
            {
                // A missing file is not an error: the method falls through to return null without
                // logging.
                if (_fileSystem.File.Exists(_filePath))
                {
                    var b = _fileSystem.File.ReadAllBytes(_filePath);
                    return JsonConvert.DeserializeObject<List<T>>(Encoding.UTF8.GetString(b));
                }
            }
            catch (Exception e)
            {
                //swallow it, user can work offline
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
            }

            return null;
        }
    }
}
