/*
 * Keeps a process-wide list of estimate project IDs, mirrored to a JSON file. The single instance
 * is created lazily under a lock, and every read or change of the list takes the same lock. The
 * list exists only after FilePath is set, which loads it from disk. Until then, adds are ignored
 * and lookups and removals return false. Each add of a new ID, and each remove call, rewrites the
 * whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class DirtyEstimateContainer
    {
        private static DirtyEstimateContainer _instance;
        private string _filePath;
        private static readonly object _instanceLock = new object();

        /// <summary>
        /// Holds ProjectID values only, not whole keys; it is null until FilePath has been set.
        /// </summary>
        private List<string> EstimateGuids { get; set; }

        private DirtyEstimateContainer()
        {
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }

            // Setting the path discards the in-memory list and reloads it from the new file, or
            // starts empty if the file does not exist.
            set
            {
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

        public void AddEstimateGuid( EstimatePrimaryKey estKey )
        {
            lock( _instanceLock )
            {
                if( EstimateGuids == null ) return;

                // Duplicates are skipped, so the file is rewritten only when a new ID is added.
                if( !estKey.IsNullOrEmpty() && !ContainsEstimateGuid( estKey ) )
                {
                    EstimateGuids.Add( estKey?.ProjectID );
                    PersistFile();
                }
            }
        }

        public bool ContainsEstimateGuid( EstimatePrimaryKey estKey )
        {
            lock( _instanceLock )
            {
                if( EstimateGuids == null ) return false;
                return !estKey.IsNullOrEmpty() && EstimateGuids.Contains( estKey?.ProjectID );
            }
        }

        public bool RemoveEstimateGuid( EstimatePrimaryKey estKey )
        {
            lock( _instanceLock )
            {
                if( EstimateGuids == null ) return false;

                bool removed = !estKey.IsNullOrEmpty() && EstimateGuids.Remove( estKey?.ProjectID );

                // The file is rewritten even when nothing was removed.
                PersistFile();
                return removed;
            }
        }


        private void PersistFile()
        {
            // Callers already hold this lock; Monitor locks allow the same thread to re-enter.
            lock( _instanceLock )
            {
                if( _filePath != null )
                {
                    var json = JsonConvert.SerializeObject( EstimateGuids );

                    File.WriteAllText( _filePath, json );
                }
            }
        }

        private void ReadFile()
        {
            lock( _instanceLock )
            {
                if( _filePath == null || !File.Exists( _filePath ) )
                {
                    EstimateGuids = new List<string>();
                    return;
                }

                var json = File.ReadAllText( _filePath );
                // A file holding JSON null yields an empty list. Malformed JSON or I/O failures
                // throw to the caller of the FilePath setter.
                EstimateGuids = JsonConvert.DeserializeObject<List<string>>( json ) ?? new List<string>();
            }
        }
    }
}
