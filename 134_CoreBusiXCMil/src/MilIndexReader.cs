#region

using Core.Data;
using Core.Data.XCMil;
using Lucene.Net.Index;
using Lucene.Net.Store;
using System;
using System.IO;

#endregion

namespace Core.Busi.XCMil
{
    /// <summary>
    /// Used by the MilSearcher to store an IndexReader
    /// Since IndexReaders are independent of each other, this serves as a wrapper around an IndexReader and the department
    /// it holds. 
    /// </summary>
    internal sealed class MilIndexReader : IDisposable
    {
        private int References { get; set; }
        internal string Path { get; set; }
        internal string Department { get; set; }
        private readonly object _lock = new object();
        public IndexReader UnderlyingIndexReader { get; private set; }
        private bool _closeAsap;

        /// <summary>
        /// Creates the folder if it is absent, so opening an index on a new department path gives
        /// an empty directory rather than a missing-path error.
        /// </summary>
        public MilIndexReader(string department, string path)
        {
            _closeAsap = false;
            Department = department;
            Path = path;
            References = 0;

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            // No lock factory is used because the reader is opened read-only and takes no write
            // lock.
            var noLockFactory = NoLockFactory.GetNoLockFactory();
            var folder = FSDirectory.Open(new DirectoryInfo(path), noLockFactory);
            UnderlyingIndexReader = IndexReader.Open(folder, true);
        }

        /// <summary>
        /// During a dispose, if there are any references, it won't call the dispose until 1) there are no other references or 2) user calls dispose again
        /// </summary>
        public void CloseAsap()
        {
            lock (_lock)
            {
                _closeAsap = true;
                if (References <= 0 && !Disposed) Dispose();
            }
        }

        /// <summary>
        /// Each reference is mirrored in the use tracker for the department instance so the
        /// instance folder is not removed while in use.
        /// </summary>
        public void AddReference()
        {
            lock (_lock)
            {
                References++;
                XCMilUseTracker.Increment(XCMilPaths.GetDepartmentInstancePathFromIndexPath(Path), null); //set user referenced dept 
            }
        }

        public bool Disposed { get; private set; }

        /// <summary>
        /// Each call releases one reference; the reader is closed only once CloseAsap was called
        /// and the count has reached zero.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                if (Disposed) return;

                var deptPath = XCMilPaths.GetDepartmentInstancePathFromIndexPath(Path);
                if (References > 0)
                {
                    References--;
                    XCMilUseTracker.Decrement(deptPath, null); //clear user referenced dept
                }
                
                // Without CloseAsap, Dispose only drops a reference and keeps the reader open for
                // reuse.
                if (!_closeAsap || References > 0 || Disposed) return;

                //Close the Underlying IndexReader
                if (UnderlyingIndexReader != null)
                {
                    UnderlyingIndexReader.Close();
                    UnderlyingIndexReader.Dispose();
                    UnderlyingIndexReader = null;
                }

                // After closing, unused instance folders of this department are cleaned up, which
                // needs the reader closed first.
                XCMilFolderManager.RemoveUnusedDepartmentInstances(XCMilPaths.GetDepartmentPathFromInstancePath(deptPath), null, false, 1);
                Disposed = true;
            }
        }
    }
}
