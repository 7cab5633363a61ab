/*
 * Keeps one process-wide list of estimate GUID strings, stored as a JSON array in a file. The
 * single instance comes from Instance. Assigning FilePath loads the list from that file, or starts
 * an empty list if the file is missing. Until FilePath is first set the list is null, so adding
 * does nothing and contains and remove return false. Adding a new GUID and every remove call on a
 * loaded list rewrite the whole file. All access goes through one static lock object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Shared.Project
{
    public class DirtyEstimateContainer
    {
        private static DirtyEstimateContainer _instance;
        private string _filePath;
        private static object _instanceLock = new object();
        /// <summary>
        /// Stays null until FilePath is first set, and every public method treats null as nothing
        /// loaded yet.
        /// </summary>
        List<string> EstimateGuids { get; set; }
        private DirtyEstimateContainer()
        {
        }

        public string FilePath
        {
            get => _filePath;
            set
            {
                // Setting a path reloads the list from it and replaces what was in memory; the old
                // list is not written to the old path first.
                _filePath = value;
                ReadFile();
            }
        }

        public static DirtyEstimateContainer Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new DirtyEstimateContainer();
                    }
                    return _instance;
                }
            }
        }

        public void AddEstimateGuid(string estimateGuid)
        {
            lock (_instanceLock)
            {
                if (EstimateGuids == null)
                {
                    return;
                }
                // Null and duplicates are skipped, so the file is rewritten only when a new GUID
                // goes in; calling ContainsEstimateGuid inside the lock is allowed because C#
                // locks are reentrant.
                if (estimateGuid != null && !ContainsEstimateGuid(estimateGuid))
                {
                    EstimateGuids.Add(estimateGuid);
                    PersistFile();
                }
            }
        }

        public bool ContainsEstimateGuid(string estimateGuid)
        {
            lock (_instanceLock)
            {
                if (EstimateGuids == null)
                {
                    return false;
                }
                return estimateGuid != null && EstimateGuids.Contains(estimateGuid);
            }
        }

        public bool RemoveEstimateGuid(string estimateGuid)
        {
            lock (_instanceLock)
            {
                if (EstimateGuids == null)
                {
                    return false;
                }
                bool result = estimateGuid != null && EstimateGuids.Remove(estimateGuid);
                // The file is rewritten even when nothing matched and the result is false.
                PersistFile();
                return result;
            }
        }

        void PersistFile()
        {
            lock (_instanceLock)
            {
                // Setting FilePath to null still gives an empty list from ReadFile, so that list
                // then lives only in memory and is never written.
                if (_filePath != null)
                {
                    string serializedObject = JsonConvert.SerializeObject(EstimateGuids);
                    File.WriteAllText(_filePath, serializedObject);
                }
            }
        }

        void ReadFile()
        {
            lock (_instanceLock)
            {
                if (_filePath == null || !File.Exists(_filePath))
                {
                    EstimateGuids = new List<string>();
                    return;
                }
                string serializedObject = File.ReadAllText(_filePath);
                // A file holding JSON null deserializes to null, which is replaced with an empty
                // list so later calls behave as loaded.
                EstimateGuids = JsonConvert.DeserializeObject<List<string>>(serializedObject) ?? new List<string>();
            }
        }
    }
}
