/*
 * Keeps a local disk cache of named attachments that is backed by a remote storage service. Reads
 * are served from a per-cache folder when the file is there, and are otherwise downloaded into it
 * first. Writes go to the local file, the name is queued as dirty on a shared control object, and
 * a background flush thread uploads dirty files and saves the control object to an XML file after
 * each one. All instances share static state: the map of control objects, the download and upload
 * deques, two background threads, and a per-path lock broker. The broker keeps the download
 * worker, the upload worker and the flush from touching the same local file at once.
 * InitializeAuthenticationToken must run before construction, and OpenSetup must run before the
 * stream, preload and IsCached calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;
using Core.Data;
using Core.Sys;
using Xss.Busi;

namespace Ixrerio.Busi.XssCache
{
    /// <summary>
    /// An instance is bound to one cache control through OpenSetup; every queue, worker thread and
    /// the state map are static, so all instances feed the same two background loops.
    /// </summary>
    public class XssClientCache : XssCacheBase
    {
        #region Private Classes

        /// <summary>
        /// Exclusive lock per local file path. The first caller to take a free path owns it until
        /// it calls Set. Later callers block until that release and then come back without owning
        /// the path, so they must try again.
        /// </summary>
        private class LocalFileBroker
        {
            /// <summary>
            /// A key present means the path is owned; its list holds one event per thread blocked
            /// in WaitOne on that path.
            /// </summary>
            private static readonly Dictionary<string, List<AutoResetEvent>> _localFileList =
                new Dictionary<string, List<AutoResetEvent>>();

            /// <summary>
            /// Returns true when the caller has just taken the path. Returns false after blocking
            /// until the owner released it, and the caller then does not hold it. Enter and Exit
            /// are explicit so that the monitor can be dropped before blocking.
            /// </summary>
            public bool WaitOne(string attachmentPath)
            {
                Monitor.Enter(_localFileList);
                if (_localFileList.ContainsKey(attachmentPath))
                {
                    // the item is in the list, we need to wait for it.
                    var sem = new AutoResetEvent(false);
                    _localFileList[attachmentPath].Add(sem);
                    // The monitor has to be released before waiting; otherwise Set could never
                    // enter the lock to signal this event.
                    Monitor.Exit(_localFileList);
                    // Blocks here until the owner calls Set for this path.
                    sem.WaitOne();
                    return false;
                }

                // item isn't in the list so lock it.
                _localFileList.Add(attachmentPath, new List<AutoResetEvent>());
                Monitor.Exit(_localFileList);
                return true;
            }

            /// <summary>
            /// Releases a path: wakes every blocked waiter and removes the entry, so the path is
            /// free and the woken threads contend for it again through their retry loops. Calling
            /// it on a path nobody holds does nothing.
            /// </summary>
            public void Set(string attachmentPath)
            {
                List<AutoResetEvent> sems;
                lock (_localFileList)
                {
                    if (_localFileList.ContainsKey(attachmentPath))
                    {
                        sems = _localFileList[attachmentPath];
                        foreach (AutoResetEvent sem in sems)
                        {
                            sem.Set();
                        }
                        sems.Clear();
                        _localFileList.Remove(attachmentPath);
                    }
                }
                // Gives up the rest of the time slice after the waiters have been signalled,
                // before the releasing thread goes on.
                Thread.Sleep(1);
            }

            /// <summary>
            /// Non-blocking attempt that returns true only if the path was free and is now owned by
            /// the caller. Monitor locks are reentrant, so WaitOne enters again while this lock is
            /// still held, finds no entry, adds one and returns true without waiting; the check and
            /// the add happen under one lock.
            /// </summary>
            public bool TryWaitOne(string attachmentPath)
            {
                lock (_localFileList)
                {
                    if (!_localFileList.ContainsKey(attachmentPath))
                    {
                        return WaitOne(attachmentPath);
                    }
                }
                // The path is already owned, so return at once instead of blocking.
                return false;
            }
        }

        /// <summary>
        /// One queued GetStreamAsync call; OnComplete later receives an open read stream, or null
        /// on failure.
        /// </summary>
        class DownloadRequest
        {
            public XssCacheControl CacheControl;
            public string AttachmentName;
            public Action<Stream> OnComplete;
        }

        /// <summary>
        /// One queued PutStreamAsync call. CacheIO and CacheAttachmentPath are filled in by
        /// ProcessUploadQueue when it takes the request. InputStream has to support Seek and
        /// Length, because InternalPutStreamAsync rewinds it and copies Length bytes.
        /// </summary>
        class UploadRequest
        {
            public CacheFileIO CacheIO;
            public XssCacheControl CacheControl;
            public String AttachmentName;
            public Stream InputStream;
            public Action<bool> OnComplete;
            public string CacheAttachmentPath;
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// Wait limit for the upload loop when its queue is empty, so it checks the queue again at
        /// least every 10 seconds even with no signal.
        /// </summary>
        private const int UPLOAD_DOWNLOAD_THREAD_TIMEOUT = 10000;
        /// <summary>
        /// The flush thread wakes at least this often, or sooner when _clientWorkerSem is set.
        /// </summary>
        private const int FLUSH_SLEEP_TIME = 30000;

        private const string XSS_CACHE_DIR = "XssCache";
        private const int DOWNLOAD_RETRY_DELAY = 500; //milliseconds
        /// <summary>
        /// CacheCleanup polls for pending uploads in steps of this size and rounds its timeout up
        /// to whole steps.
        /// </summary>
        private const int CLEANUP_SLEEP_STEP = 500;// milliseconds

        #endregion

        #region Private Data

        /// <summary>
        /// Names still to be fetched by the running preload; PreloadCacheDownloadNext takes them
        /// one at a time.
        /// </summary>
        private readonly Queue<String> _preloadNeededAttachments = new Queue<String>();

        /// <summary>
        /// True while a preload chain is running; a second PreloadCacheAsync returns false during
        /// that time.
        /// </summary>
        private bool _isPreloading;

        /// <summary>
        /// Control objects keyed by CacheID.Name and shared by every instance, so two instances
        /// opened with the same profile and guid get the same object. Enumeration and changes take
        /// a lock on this dictionary.
        /// </summary>
        private static readonly Dictionary<String, XssCacheControl> _cachesState = new Dictionary<string, XssCacheControl>();
        /// <summary>
        /// Serializes writes and deletes of the control XML files.
        /// </summary>
        private static readonly object _controlFileLock = new object();

        private static readonly LocalFileBroker _localFileBroker = new LocalFileBroker();

        /// <summary>
        /// The front request is the one the download worker is handling. It stays queued until the
        /// worker holds its file lock, and then it is removed.
        /// </summary>
        private static readonly Deque<DownloadRequest> _attachmentsToDownload = new Deque<DownloadRequest>();
        private static readonly Deque<UploadRequest> _attachmentsToUpload = new Deque<UploadRequest>();

        /// <summary>
        /// Set by PutStreamAsync to wake the upload loop.
        /// </summary>
        private static readonly AutoResetEvent _uploadQueueSem = new AutoResetEvent(false);

        /// <summary>
        /// Download requests accepted but not yet handed back. Zero means no download worker is
        /// running, so the next GetStreamAsync starts one.
        /// </summary>
        private static int _attachmentsDownloadInProcessCount = 0;

        /// <summary>
        /// Counts PutStreamAsync requests from the moment they are queued until their local write
        /// has finished and their callback is about to run.
        /// </summary>
        private static int _uploadsInProcessCount = 0;

        #endregion

        #region Public Properties

        /// <summary>
        /// Root folder: each cache gets a subfolder named by CacheID.ShortName, and its control XML
        /// file sits directly in this folder. The static constructor sets the default; assigning it
        /// later moves where every cache is read and written.
        /// </summary>
        public static string BasePath { get; set; }

        /// <summary>
        /// Copied into the CacheID when OpenSetup runs, so a change only affects caches opened
        /// after it.
        /// </summary>
        public static bool IsTestCache { private get; set; }

        #endregion

        #region Constructor

        public XssClientCache()
        {
            // The base-class key state has to be initialized before any instance can be built.
            if (_xssKeyIdState == XSSKeyIdState.Uninitialized)
            {
                throw new InvalidOperationException("XssCacheBase.InitializeAuthenticationToken must be called before any instances are constructed");
            }
        }

        /// <summary>
        /// Sets the default root folder and starts the flush loop and the upload loop, which run
        /// for the rest of the process; as background threads they do not keep the process alive.
        /// </summary>
        static XssClientCache()
        {
            BasePath = Path.Combine(Paths.DataXM8DataPath, XSS_CACHE_DIR);
            CoreThread.Start("XssFlushThread", FlushThread).IsBackground = true;
            CoreThread.Start("XssProcessUploadQueue", ProcessUploadQueue).IsBackground = true;
            Thread.Sleep(0);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Number of attachments written locally but not yet uploaded, summed over every cache.
        /// Requests still waiting in the upload queue are not counted here until their local write
        /// finishes.
        /// </summary>
        public static int ItemsWaitingForUpload
        {
            get
            {
                lock (_cachesState)
                {
                    // Holding the map lock stops caches from being added or removed during the
                    // sum.
                    return _cachesState.Sum(kvp => kvp.Value.DirtyAttachments.Count);
                }
            }
        }

        /// <summary>
        /// Loads the saved control files only when the map is still empty, then finds or creates
        /// the control object for this profile and guid. The profile code is upper-cased, so "abc"
        /// and "ABC" open the same cache. A new control object is written to disk before this
        /// returns.
        /// </summary>
        public override void OpenSetup(string profileCode, string guid)
        {
            lock (_cachesState)
            {
                LoadCacheState();

                CacheID cacheID = new CacheID
                {
                    ProfileCode = profileCode.ToUpper(),
                    Guid = guid,
                    IsTestCache = IsTestCache
                };

                if (!_cachesState.ContainsKey(cacheID.Name))
                {
                    var cacheControl = new XssCacheControl
                    {
                        CacheID = cacheID
                    };

                    _cachesState[cacheID.Name] = cacheControl;
                    WriteCacheState(cacheControl);
                }

                // The instance keeps a reference to the shared object, so changes made through
                // other instances or by the background threads are visible here.
                _instanceCacheControl = _cachesState[cacheID.Name];
            }
        }

        /// <summary>
        /// Blocks until the control file has been written. It does not wait for dirty attachments
        /// to upload; a cache already removed by cleanup is marked deleted, and its write is
        /// skipped.
        /// </summary>
        public override void CloseCleanup()
        {
            // Force save the cache state before we leave.
            WriteCacheState(_instanceCacheControl);
        }

        /// <summary>
        /// Queues the request and returns without waiting. A worker is started only when the
        /// in-process count was zero before the increment, so one ProcessDownloadQueue chain serves
        /// every request. For example, the first call sees 0, starts the worker and leaves the
        /// count at 1; a second call sees 1 and only queues, leaving it at 2.
        /// </summary>
        public override void GetStreamAsync(string attachmentName, Action<Stream> onComplete)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("Cache not open");
            }

            int attachmentsDownloadInProcessCount;
            lock (_attachmentsToDownload)
            {
                //ensure only one download thread at a time is active
                attachmentsDownloadInProcessCount = _attachmentsDownloadInProcessCount;
                ++_attachmentsDownloadInProcessCount;
                _attachmentsToDownload.Enqueue(new DownloadRequest { AttachmentName = attachmentName, OnComplete = onComplete, CacheControl = _instanceCacheControl });

                // Both the check and the enqueue happen under the queue lock, and the worker
                // resets the count under the same lock before it exits, so a request cannot be
                // left queued with no worker.
                if (attachmentsDownloadInProcessCount == 0)
                {
                    ThreadPool.QueueUserWorkItem(ProcessDownloadQueue);
                }
            }
        }

        /// <summary>
        /// Queues the write and returns at once; the copy happens later on the upload thread, so
        /// input has to stay open and unchanged until onComplete runs. onComplete(true) means the
        /// file is saved locally and marked dirty, not that it has reached the server.
        /// </summary>
        public override void PutStreamAsync(string attachmentName, Stream input, Action<bool> onComplete)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("Cache not open");
            }

            lock (_attachmentsToUpload)
            {
                _attachmentsToUpload.Enqueue(new UploadRequest
                {
                    AttachmentName = attachmentName,
                    InputStream = input,
                    OnComplete = onComplete,
                    CacheControl = _instanceCacheControl,
                });
                Interlocked.Increment(ref _uploadsInProcessCount);
                // Wakes the upload loop if it is waiting on an empty queue.
                _uploadQueueSem.Set();
            }
        }

        #endregion

        #region File Handling

        private static void EnsureAndReserveFreeSpace(CacheFileIO cacheIO, long attachmentLength, string attachmentName, Action onComplete)
        {
            SysAction.RunAction(onComplete);
        }

        private static void ReleaseReservedFreeSpace(CacheFileIO cacheIO, long reserveSpace)
        {
        }

        #endregion

        /// <summary>
        /// Continuation of a preload chain. It closes the stream each download hands back, because
        /// preloading only needs the file on disk, and then starts the next queued name. The first
        /// failure ends the whole preload with false and leaves the remaining names unfetched.
        /// </summary>
        private void PreloadCacheDownloadNext(bool result, Stream fileStream, Action<bool> onComplete)
        {
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
            }

            if (result)
            {
                if (_preloadNeededAttachments.Count > 0)
                {
                    DownloadFromXssServerAsync(_instanceCacheControl, _preloadNeededAttachments.Dequeue(),
                        PreloadCacheDownloadNext, onComplete);
                }
                else
                {
                    _isPreloading = false;
                    SysAction.RunAction(onComplete, true);
                }
            }
            else
            {
                _isPreloading = false;
                SysAction.RunAction(onComplete, false);
            }
        }

        /// <summary>
        /// Blocking wrapper: spins with Sleep(0) until the callback from PreloadCacheAsync has
        /// stored a result.
        /// </summary>
        public bool PreloadCache(List<String> attachmentNames)
        {
            bool? retval = null;
            PreloadCacheAsync(attachmentNames, result => retval = result);
            while (!retval.HasValue)
            {
                Thread.Sleep(0);
            }
            return retval.Value;
        }

        /// <summary>
        /// Queues only the names with no local file and downloads them one at a time, in list
        /// order. These downloads call DownloadFromXssServerAsync directly rather than going
        /// through the download queue. For example, for [a, b, c] with only b present, a is
        /// fetched, then c, and then onComplete(true) runs. A false return means another preload is
        /// running, and onComplete is not called for this request.
        /// </summary>
        public bool PreloadCacheAsync(List<String> attachmentNames, Action<bool> onComplete)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("Cache not open");
            }

            if (_isPreloading)
            {
                return false;
            }

            _isPreloading = true;
            _preloadNeededAttachments.Clear();

            foreach (String attachmentName in attachmentNames)
            {
                String cacheAttachmentPath = LocalCacheFilePath(_instanceCacheControl, attachmentName);
                if (!File.Exists(cacheAttachmentPath))
                {
                    _preloadNeededAttachments.Enqueue(attachmentName);
                }
            }

            // Nothing to fetch, so report success at once on the calling thread.
            if (_preloadNeededAttachments.Count == 0)
            {
                _isPreloading = false;
                SysAction.RunAction(onComplete, true);
            }
            else
            {
                DownloadFromXssServerAsync(_instanceCacheControl, _preloadNeededAttachments.Dequeue(), PreloadCacheDownloadNext, onComplete);
            }

            return true;
        }

        /// <summary>
        /// Cleans up the cache this instance opened; see CacheCleanup for the wait and the removal.
        /// </summary>
        public override void CacheCleanupAsync(XssCleanupType cleanupType, Action<bool> onComplete, int msTimeout = -1)
        {
            CacheCleanup(_instanceCacheControl, cleanupType, onComplete, msTimeout);
        }

        /// <summary>
        /// Checks only whether the local file exists and does not contact the server; a file still
        /// being downloaded or written already counts as present.
        /// </summary>
        public override bool IsCached(string attachmentName)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("Cache not open");
            }

            bool retval = false;
            string cacheAttachmentPath = LocalCacheFilePath(_instanceCacheControl, attachmentName);
            using (CacheFileIO cacheIO = new CacheFileIO())
            {
                if (cacheIO.FileExists(cacheAttachmentPath))
                {
                    BumpHitCount(_instanceCacheControl, attachmentName);
                    retval = true;
                }
            }
            return retval;
        }

        #region Static Methods

        /// <summary>
        /// blocks until the number of items that need to be uploaded gets to zero
        /// </summary>
        public static bool SpinWaitUntilAllItemsHaveBeenUploadedToTheXssServer(Action<int> onSpinning)
        {
            // The server check is asynchronous. The wait is capped at 10 seconds, and if no answer
            // arrives by then isAlive stays false and the method returns false.
            bool isAlive = false;
            var mutex = new AutoResetEvent(false);
            IsAliveCheck(alive =>
                {
                    isAlive = alive;
                    mutex.Set();
                });

            mutex.WaitOne(TimeSpan.FromSeconds(10));

            if (!isAlive)
            {
                return false;
            }

            int numItems;
            // Polls every 100 ms while any dirty attachment remains, a queued write has not
            // finished, or a flush is running, and passes the dirty count to onSpinning each time.
            // A recorded authentication failure ends the wait with false.
            while ((numItems = ItemsWaitingForUpload) > 0 || UploadsInProgress())
            {
                if (_lastAuthenticationFailure != AuthenticationFailure.None)
                {
                    return false;
                }

                SysAction.RunAction(onSpinning, numItems);
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// True while any PutStreamAsync request has not finished its local write, or while any
        /// cache has a flush chain running.
        /// </summary>
        private static bool UploadsInProgress()
        {
            // VolatileRead gives the current count written by other threads without taking a lock.
            if (Thread.VolatileRead(ref _uploadsInProcessCount) > 0)
            {
                return true;
            }
            lock (_cachesState)
            {
                return _cachesState.Values.Any(cacheControl => cacheControl.FlushInProgress);
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// Entry point for one download; it allows 10 retries of the existence check, and
        /// DownloadRetryAsync gets its own 10 retries for the fetch.
        /// </summary>
        private static void DownloadFromXssServerAsync(XssCacheControl cacheControl, String attachmentName,
            Action<bool, Stream, Action<bool>> onComplete, Action<bool> onComplete2 = null)
        {
            DownloadVerifyFileExistsAsync(cacheControl, attachmentName, 10, onComplete, onComplete2);
        }

        /// <summary>
        /// Gets a client and asks the server for the file length. If that fails with anything other
        /// than "File does not exist", it tries again after 500 ms, but only while the bucket is
        /// listed. A retry count of 10 gives up to 11 attempts. A null client also raises a
        /// NotAuthorized notification; an empty name just fails. Every failure path calls
        /// onComplete(false, null, onComplete2), so the caller's chain goes on.
        /// </summary>
        private static void DownloadVerifyFileExistsAsync(XssCacheControl cacheControl, string attachmentName, int retryCount,
            Action<bool, Stream, Action<bool>> onComplete, Action<bool> onComplete2)
        {
            GetInstanceXssClientAsync(cacheControl, xssClient =>
            {
                if (xssClient == null || String.IsNullOrEmpty(attachmentName))
                {
                    if (xssClient == null)
                    {
                        RaiseCredentialFailureNotification(AuthenticationFailure.NotAuthorized, cacheControl.CacheID.XssKeyID);
                    }
                    SysAction.RunAction(onComplete, false, null, onComplete2);
                    return;
                }

                CacheID cacheID = cacheControl.CacheID;
                var xssAttachmentPath = Path.Combine(cacheID.SubDirPath, attachmentName);
                xssClient.GetFileLengthAsync(cacheID.BucketName, xssAttachmentPath, response =>
                {
                    if (!response.Success)
                    {
                        // A missing file or used-up retries end the attempt at once.
                        if (response.Error == "File does not exist" || retryCount <= 0)
                        {
                            SysAction.RunAction(onComplete, false, null, onComplete2);
                        }
                        else
                        {
                            // A bucket that is not listed cannot be fixed by retrying, so failure
                            // is reported straight away.
                            DoesBucketExist(xssClient, cacheID.BucketName, result =>
                            {
                                if (result)
                                {
                                    Thread.Sleep(DOWNLOAD_RETRY_DELAY);
                                    DownloadVerifyFileExistsAsync(cacheControl, attachmentName, retryCount - 1, onComplete, onComplete2);
                                }
                                else
                                {
                                    SysAction.RunAction(onComplete, false, null, onComplete2);
                                }
                            });
                        }
                    }
                    else
                    {
                        // The length reported here decides how many bytes the copy expects.
                        DownloadRetryAsync(cacheControl, attachmentName, 10, onComplete, onComplete2,
                            xssAttachmentPath, xssClient, cacheID, response.FileLength);
                    }
                });
            });
        }

        /// <summary>
        /// Creates or truncates the local file before fetching, so the file exists at its cache
        /// path from the start of the transfer. A null source stream closes it and recurses, which
        /// creates the file again, with one fewer retry. A successful copy hands the caller a fresh
        /// read-only stream on the file; a short copy deletes it and reports failure.
        /// </summary>
        private static void DownloadRetryAsync(XssCacheControl cacheControl, String attachmentName, int retryCount,
            Action<bool, Stream, Action<bool>> onComplete, Action<bool> onComplete2, string xssAttachmentPath,
            XactStorageServiceClient xssClient, CacheID cacheID, long length)
        {
            CacheFileIO cacheIO = new CacheFileIO();
            EnsureAndReserveFreeSpace(cacheIO, length, attachmentName, delegate
            {
                //create/truncate the output file.  It can stay open, because only one thread can
                //write to it, and once the download completes, we don't write to it anymore. If we
                //open/close repeatedly, there seems to be a problem sometimes with an extra byte showing
                //up at the end. This is somehow related to buffered reads.
                string cacheAttachmentPath = LocalCacheFilePath(cacheControl, attachmentName);
                Stream cacheFile = cacheIO.CreateFile(cacheAttachmentPath);
                BumpHitCount(cacheControl, attachmentName, 3);

                // CreateFile can return null; that ends the download with failure and no retry.
                if (cacheFile == null)
                {
                    SysAction.RunAction(onComplete, false, null, onComplete2);
                    ReleaseReservedFreeSpace(cacheIO, length);
                    cacheIO.Dispose();
                    return;
                }

                xssClient.GetFileStreamAsync(cacheID.BucketName, xssAttachmentPath, srcStream =>
                {
                    // A null source stream counts as a transfer failure; the local file is closed
                    // first so the retry can create it again.
                    if (srcStream == null)
                    {
                        cacheFile.Close();
                        cacheFile.Dispose();
                        if (retryCount > 0)
                        {
                            Thread.Sleep(DOWNLOAD_RETRY_DELAY);
                            BumpHitCount(cacheControl, attachmentName, -3);
                            DownloadRetryAsync(cacheControl, attachmentName, retryCount - 1, onComplete, onComplete2,
                                xssAttachmentPath, xssClient, cacheID, length);
                        }
                        else
                        {
                            SysAction.RunAction(onComplete, false, null, onComplete2);
                        }
                        ReleaseReservedFreeSpace(cacheIO, length);
                        cacheIO.Dispose();
                        return;
                    }

                    byte[] buffer = new byte[BUFFER_LEN];

                    // Counts down from the server-reported length. For example, 10,000 bytes with
                    // 4,096-byte reads goes 5,904, then 1,808, then ends after a third read.
                    long archiveFileByteCount = length;
                    // The copy runs until the length reported by the server has been read. A
                    // stream that ends early stops the copy and the download is reported as failed.
                    while (archiveFileByteCount > 0)
                    {
                        int bytesRead = srcStream.Read(buffer, 0, buffer.Length);
                        if (bytesRead <= 0)
                        {
                            break;
                        }
                        cacheFile.Write(buffer, 0, bytesRead);
                        archiveFileByteCount -= bytesRead;
                    }

                    srcStream.Close();
                    srcStream.Dispose();

                    cacheFile.Close();
                    cacheFile.Dispose();

                    // Fewer bytes arrived than the server reported, so the partial file is removed
                    // rather than left in the cache.
                    if (archiveFileByteCount > 0)
                    {
                        cacheIO.DeleteFile(cacheAttachmentPath);
                        ReleaseReservedFreeSpace(cacheIO, length);
                        cacheIO.Dispose();
                        SysAction.RunAction(onComplete, false, null, onComplete2);
                        return;
                    }

                    //This seemingly wasteful code has been found to be necessary. The file seems to sometimes have
                    //an extra byte if it's written as above and then read.  Closing it and re-opening it seems to fix it.
                    cacheFile = ReopenLocalCacheFile(cacheIO, cacheAttachmentPath);

                    ReleaseReservedFreeSpace(cacheIO, length);
                    cacheIO.Dispose();
                    SysAction.RunAction(onComplete, true, cacheFile, onComplete2);
                });
            });
        }

        /// <summary>
        /// Keeps trying to open the file for reading and yields after each IOException until the
        /// open succeeds. Other exception types propagate, and there is no limit on the number of
        /// attempts.
        /// </summary>
        private static Stream ReopenLocalCacheFile(CacheFileIO cacheIO, string cacheAttachmentPath)
        {
            // there is a race between closing the local file in filemanager thread and opening it in here
            // It's kind of ugly, but this gets around it.
            Stream cacheFile;
            while (true)
            {
                try
                {
                    cacheFile = cacheIO.FileOpen(cacheAttachmentPath, FileMode.Open, FileAccess.Read);
                }
                catch (IOException)
                {
                    Thread.Yield();
                    continue;
                }
                break;
            }
            return cacheFile;
        }

        private static void BumpHitCount(XssCacheControl cacheControl, string attachmentName, int hitIncrement = 1)
        {
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Runs on a pool thread. Every type except RemoveLocalNoFlush first waits for this cache's
        /// queued writes, dirty attachments and running flush to finish. The two Remove types then
        /// delete the cache folder and control file and drop the cache from the map. Any other type
        /// only waits, so it works as a flush.
        /// </summary>
        private void CacheCleanup(XssCacheControl cacheControl, XssCleanupType cleanupType, Action<bool> onComplete,
                                    int msTimeout, bool unitTestCleanup = false)
        {
            if (cacheControl == null)
            {
                throw new InvalidOperationException("Cache not open");
            }

            ThreadPool.QueueUserWorkItem(obj =>
            {
                bool isSuccessful = true;
                if (cleanupType != XssCleanupType.RemoveLocalNoFlush)
                {
                    if (UploadQueueHasAttachment(cacheControl)
                        || cacheControl.HasDirtyAttachments || cacheControl.FlushInProgress)
                    {
                        // Wakes the flush thread so the upload starts now instead of after its
                        // 30-second wait.
                        XssCacheBase._clientWorkerSem.Set();

                        // Rounds the timeout up to whole polling steps: 1200 ms gives (1200 + 499)
                        // / 500 = 3 polls, or 1.5 s at most. A timeout of 0 gives no polls, so
                        // pending work is reported as failure straight away.
                        int msTimeoutCount = (msTimeout + CLEANUP_SLEEP_STEP - 1) / CLEANUP_SLEEP_STEP;

                        // With msTimeout of -1 the loop waits with no limit until the cache has
                        // nothing pending.
                        while ((UploadQueueHasAttachment(cacheControl)
                            || cacheControl.HasDirtyAttachments
                            || cacheControl.FlushInProgress)
                                && (msTimeout == -1 || msTimeoutCount > 0))
                        {
                            Thread.Sleep(CLEANUP_SLEEP_STEP);
                            msTimeoutCount--;
                        }

                        // The loop ran out of steps while work was still pending, so the local
                        // files are kept and false is reported.
                        if (msTimeoutCount == 0)
                        {
                            isSuccessful = false;
                        }
                    }
                }

                if (isSuccessful)
                {
                    if (cleanupType == XssCleanupType.RemoveLocalNoFlush ||
                        cleanupType == XssCleanupType.FlushAndRemoveLocal)
                    {
                        using (CacheFileIO cacheIO = new CacheFileIO())
                        {
                            cacheIO.DeleteDirectory(LocalCacheDirPath(cacheControl), true);
                            // Taking the control-file lock keeps this delete from interleaving
                            // with a control-file write that is in progress; IsDeleted makes later
                            // WriteCacheStateAsync calls skip this cache.
                            lock (_controlFileLock)
                            {
                                cacheIO.DeleteFile(LocalCacheControlFilePath(cacheControl));
                                cacheControl.IsDeleted = true;
                            }
                        }

                        // With unitTestCleanup set, the files are gone but the control object
                        // stays in the map.
                        if (!unitTestCleanup)
                        {
                            lock (_cachesState)
                            {
                                _cachesState.Remove(cacheControl.CacheID.Name);
                            }
                        }
                    }
                }

                SysAction.RunAction(onComplete, isSuccessful);
            });
        }

        #endregion

        #region Upload Code

        /// <summary>
        /// Runs forever: it wakes on a signal or after 30 s, checks that the server answers, and
        /// flushes only if it does. The server check is asynchronous, and the loop goes back to
        /// waiting without waiting for the flush.
        /// </summary>
        private static void FlushThread()
        {
            while (true)
            {
                XssCacheBase._clientWorkerSem.WaitOne(FLUSH_SLEEP_TIME);
                IsAliveCheck(res =>
                {
                    if (res)
                    {
                        Flush();
                    }
                });
            }
        }

        /// <summary>
        /// For each cache that has dirty attachments and no running flush, sets FlushInProgress and
        /// starts an asynchronous upload chain, which clears the flag when it ends. The flag keeps
        /// one chain per cache. An exception during the walk is reported as a NotAuthorized failure
        /// with an empty key ID.
        /// </summary>
        private static void Flush()
        {
            try
            {
                lock (_cachesState)
                {
                    foreach (var kvp in _cachesState)
                    {
                        XssCacheControl cacheControl = kvp.Value;
                        // The per-cache lock makes the check and the setting of FlushInProgress
                        // one step.
                        lock (cacheControl)
                        {
                            if (!cacheControl.FlushInProgress && cacheControl.HasDirtyAttachments)
                            {
                                cacheControl.FlushInProgress = true;
                                GetInstanceXssClientAsync(cacheControl, xssClient =>
                                {
                                    if (xssClient == null)
                                    {
                                        RaiseCredentialFailureNotification(AuthenticationFailure.NotAuthorized, cacheControl.CacheID.XssKeyID);
                                        // The flag is cleared so that the next flush tries this
                                        // cache again.
                                        cacheControl.FlushInProgress = false;
                                        return;
                                    }
                                    UploadToXssServer(xssClient, cacheControl, () =>
                                    {
                                        cacheControl.FlushInProgress = false;
                                        // A chain that reaches its end resets the recorded
                                        // authentication failure, even when it stopped after an
                                        // upload failed.
                                        _lastAuthenticationFailure = AuthenticationFailure.None;
                                    });
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                RaiseCredentialFailureNotification(AuthenticationFailure.NotAuthorized, "");
            }
        }

        /// <summary>
        /// Uploads a cache's dirty attachments one at a time. After each upload it saves the
        /// control file and calls itself again through WriteCacheStateAsync, so the file on disk
        /// follows the shrinking queue. onComplete runs once: when the queue is empty, after a
        /// failed upload, or when a bucket retry gives up.
        /// </summary>
        private static void UploadToXssServer(XactStorageServiceClient xssClient, XssCacheControl cacheControl, Action onComplete)
        {
            if (cacheControl.HasDirtyAttachments)
            {
                // The name leaves the queue before its file lock is taken, so an early return has
                // to put it back.
                string attachmentName = cacheControl.DirtyAttachments.Dequeue();
                if (attachmentName == null)
                {
                    SysAction.RunAction(onComplete);
                    return;
                }
                string localAttachmentFilePath = LocalCacheFilePath(cacheControl, attachmentName);
                string xssAttachmentPath = XssFilePath(cacheControl, attachmentName);

                int lockRetryCount = 10;
                // If the file is locked and other names are waiting, this name goes to the back
                // and the chain moves on. If it is the only name, the chain blocks in WaitOne; a
                // false result there means it waited for a release, and it tries again.
                while (!_localFileBroker.TryWaitOne(localAttachmentFilePath))
                {
                    if (cacheControl.DirtyAttachments.Count > 0)
                    {
                        cacheControl.DirtyAttachments.Enqueue(attachmentName);
                        WriteCacheStateAsync(cacheControl, () => UploadToXssServer(xssClient, cacheControl, onComplete));
                        return;
                    }
                    if (_localFileBroker.WaitOne(localAttachmentFilePath))
                    {
                        break;
                    }

                    // Sleeps for the retry count in milliseconds: 10, 9, down to 1, then 0 from
                    // then on; the fifth retry sleeps 6 ms.
                    Thread.Sleep(lockRetryCount);
                    lockRetryCount--;
                    if (lockRetryCount < 0)
                    {
                        lockRetryCount = 0;
                    }
                }

                CacheFileIO cacheIO = new CacheFileIO();
                // The local file is gone, so the name stays off the queue and the chain goes on
                // with the next one.
                if (!cacheIO.FileExists(localAttachmentFilePath))
                {
                    _localFileBroker.Set(localAttachmentFilePath);
                    cacheIO.Dispose();
                    WriteCacheStateAsync(cacheControl,
                        () => UploadToXssServer(xssClient, cacheControl, onComplete));
                    return;
                }
                Stream cacheFile = cacheIO.FileOpen(localAttachmentFilePath, FileMode.Open, FileAccess.Read);

                xssClient.PutFileAsync(cacheControl.CacheID.BucketName, xssAttachmentPath, cacheFile, response =>
                {
                    _localFileBroker.Set(localAttachmentFilePath);
                    cacheFile.Close();
                    cacheFile.Dispose();
                    cacheIO.Dispose();

                    if (response.Success)
                    {
                        WriteCacheStateAsync(cacheControl,
                            () => UploadToXssServer(xssClient, cacheControl, onComplete));
                        return;
                    }

                    // A failed upload puts the name back so that a later flush tries it again.
                    cacheControl.DirtyAttachments.Requeue(attachmentName);

                    // An "Access Denied" reply leads to a check for whether the bucket exists, and
                    // to creating it when it does not.
                    if (response.Error == "Access Denied")
                    {
                        CreateBucketAndRetry(xssClient, cacheControl, onComplete);
                        return;
                    }
                    SysAction.RunAction(onComplete);
                });
            }
            else
            {
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Creates the bucket only when the listing shows it missing, then restarts the upload
        /// chain. If the bucket is already listed or creation fails, the chain ends with the name
        /// still dirty.
        /// </summary>
        private static void CreateBucketAndRetry(XactStorageServiceClient xssClient, XssCacheControl cacheControl, Action onComplete)
        {
            var bucketName = cacheControl.CacheID.BucketName;
            DoesBucketExist(xssClient, bucketName, result =>
                     {
                         if (!result)
                         {
                             xssClient.RequestNewBucketAsync(bucketName, "ixrerio", newBucketResponse =>
                             {
                                 if (newBucketResponse.Success)
                                {
                                     UploadToXssServer(xssClient, cacheControl, onComplete);                                    
                                }
                                else
                                {
                                     SysAction.RunAction(onComplete);
                                }
                             });
                         }
                         else
                         {
                             SysAction.RunAction(onComplete);
                         }
                     });
        }

        /// <summary>
        /// Lists every bucket and compares names exactly. A failed listing counts as the bucket not
        /// existing, and onComplete is called once in every case.
        /// </summary>
        private static void DoesBucketExist(XactStorageServiceClient xssClient, string bucketName, Action<bool> onComplete)
        {
            xssClient.ListBucketsAsync(response =>
            {
                if (response.Success)
                {
                    foreach (Bucket bucket in response.Buckets)
                    {
                        if (bucket.Name == bucketName)
                        {
                            SysAction.RunAction(onComplete, true);
                            return;
                        }
                    }
                }
                SysAction.RunAction(onComplete, false);
            });
        }

        #endregion

        #region Worker Queue Code

        /// <summary>
        /// The single download worker. It peeks the front request and, if that file's lock is busy
        /// while other requests wait, moves the request to the back and tries the next one; a lone
        /// request blocks for its lock. Once it holds the lock it removes the request. The request
        /// is requeued if a write of the same name is still queued, served from disk if the file
        /// exists, and downloaded otherwise. The worker then calls itself for the next request and
        /// exits when the count reaches zero.
        /// </summary>
        private static void ProcessDownloadQueue(Object state)
        {
            XssCacheControl cacheControl;
            string attachmentName;
            Action<Stream> onComplete;
            DownloadRequest req;

            CacheFileIO cacheIO = new CacheFileIO();

            string cacheAttachmentPath;
            while (true)
            {
                lock (_attachmentsToDownload)
                {
                    // The count reaching zero, or an empty queue, ends this worker; an empty queue
                    // also resets the count so that the next GetStreamAsync starts a new worker.
                    if (_attachmentsDownloadInProcessCount <= 0)
                    {
                        cacheIO.Dispose();
                        return;
                    }
                    req = _attachmentsToDownload.PeekFront();
                    if (req == null)
                    {
                        _attachmentsDownloadInProcessCount = 0;
                        cacheIO.Dispose();
                        return;
                    }
                }
                cacheControl = req.CacheControl;
                attachmentName = req.AttachmentName;
                onComplete = req.OnComplete;
                cacheAttachmentPath = LocalCacheFilePath(cacheControl, attachmentName);

                int lockRetryCount = 10;
                bool fileLockExists;

                while (!(fileLockExists = _localFileBroker.TryWaitOne(cacheAttachmentPath)))
                {
                    // Rotating the front request to the back lets requests for other files go
                    // ahead instead of waiting on this lock.
                    if (_attachmentsToDownload.Count > 1)
                    {
                        lock (_attachmentsToDownload)
                        {
                            req = _attachmentsToDownload.Dequeue();
                            if (req != null)
                            {
                                _attachmentsToDownload.Enqueue(req);
                            }
                        }
                        break;
                    }

                    if (_localFileBroker.WaitOne(cacheAttachmentPath))
                    {
                        fileLockExists = true;
                        break;
                    }

                    Thread.Sleep(lockRetryCount);
                    lockRetryCount--;
                    if (lockRetryCount < 0)
                    {
                        lockRetryCount = 0;
                    }
                }

                if (fileLockExists)
                {
                    break;
                }
            }

            // The front request is the one whose lock is now held, so it is removed here.
            lock (_attachmentsToDownload)
            {
                _attachmentsToDownload.Dequeue();
            }
            // A queued write for this name means the local file is about to change, so the request
            // goes to the back and is retried after 500 ms, after which it reads the new contents.
            // The count is not lowered because the request is still queued.
            if (UploadQueueHasAttachment(cacheControl, attachmentName))
            {
                lock (_attachmentsToDownload)
                {
                    _attachmentsToDownload.Enqueue(req);
                }
                _localFileBroker.Set(cacheAttachmentPath);
                Thread.Sleep(DOWNLOAD_RETRY_DELAY);
                ProcessDownloadQueue(state);
            }
            else if (cacheIO.FileExists(cacheAttachmentPath))
            {
                // The stream is opened and handed over on a pool thread, after the lock is
                // released; the caller owns the stream and must close it.
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    BumpHitCount(cacheControl, attachmentName);
                    _localFileBroker.Set(cacheAttachmentPath);
                    SysAction.RunAction(onComplete, cacheIO.FileOpen(cacheAttachmentPath, FileMode.Open, FileAccess.Read));
                    cacheIO.Dispose();
                });

                // Lowering the count under the queue lock pairs with the check in GetStreamAsync
                // that decides whether to start a worker.
                lock (_attachmentsToDownload)
                {
                    --_attachmentsDownloadInProcessCount;
                    if (_attachmentsDownloadInProcessCount <= 0)
                    {
                        return;
                    }
                }
                ProcessDownloadQueue(state);
            }
            else
            {
                // The file is not available locally, so it is fetched; the next request is handled
                // from the download's callback rather than from this thread.
                DownloadFromXssServerAsync(cacheControl, attachmentName, (result, fileStream, onComplete2) =>
                {
                    ThreadPool.QueueUserWorkItem(obj =>
                    {
                        _localFileBroker.Set(cacheAttachmentPath);
                        // A failed download passes null; a successful one passes the read stream
                        // from ReopenLocalCacheFile.
                        SysAction.RunAction(onComplete, result ? fileStream : null);
                        cacheIO.Dispose();
                    });
                    lock (_attachmentsToDownload)
                    {
                        --_attachmentsDownloadInProcessCount;
                        if (_attachmentsDownloadInProcessCount <= 0)
                        {
                            return;
                        }
                    }
                    ProcessDownloadQueue(state);
                });
            }
        }

        /// <summary>
        /// Upload loop for the life of the process. It waits up to 10 s when the queue is empty,
        /// takes the front request and gets its file lock. If the lock is busy and others wait, the
        /// request goes to the back; if it is alone, the loop blocks until the lock is released.
        /// With the lock held, it writes the local file, then on a pool thread releases the lock,
        /// lowers the in-process count and calls the caller's callback.
        /// </summary>
        private static void ProcessUploadQueue()
        {
            while (true)
            {
                if (_attachmentsToUpload.Count == 0)
                {
                    _uploadQueueSem.WaitOne(UPLOAD_DOWNLOAD_THREAD_TIMEOUT);
                }

                UploadRequest uploadReq;
                lock (_attachmentsToUpload)
                {
                    uploadReq = _attachmentsToUpload.Dequeue();
                }

                // A null request is skipped and the loop goes around again.
                if (uploadReq != null)
                {
                    uploadReq.CacheAttachmentPath = LocalCacheFilePath(uploadReq.CacheControl, uploadReq.AttachmentName);

                    int lockRetryCount = 10;
                    bool fileLockExists;

                    while (!(fileLockExists = _localFileBroker.TryWaitOne(uploadReq.CacheAttachmentPath)))
                    {
                        lock (_attachmentsToUpload)
                        {
                            // Requeuing and breaking leaves fileLockExists false, so this request
                            // is skipped for now and picked up again later.
                            if (_attachmentsToUpload.Count > 0)
                            {
                                _attachmentsToUpload.Enqueue(uploadReq);
                                break;
                            }
                        }

                        if (_localFileBroker.WaitOne(uploadReq.CacheAttachmentPath))
                        {
                            fileLockExists = true;
                            break;
                        }

                        Thread.Sleep(lockRetryCount);
                        lockRetryCount--;
                        if (lockRetryCount < 0)
                        {
                            lockRetryCount = 0;
                        }
                    }

                    if (fileLockExists)
                    {
                        uploadReq.CacheIO = new CacheFileIO();
                        InternalPutStreamAsync(uploadReq, (result, attachmentReq) =>
                        {
                            ThreadPool.QueueUserWorkItem(obj =>
                            {
                                _localFileBroker.Set(attachmentReq.CacheAttachmentPath);
                                Interlocked.Decrement(ref _uploadsInProcessCount);
                                SysAction.RunAction(attachmentReq.OnComplete, result);
                                attachmentReq.CacheIO.Dispose();
                            });
                        });
                    }
                }
            }
            // ReSharper disable once FunctionNeverReturns
        }

        /// <summary>
        /// Rewinds the input and copies Length bytes into a newly created local file, which
        /// replaces any older contents. It then adds the name to the dirty queue, saves the control
        /// file, wakes the flush thread and reports true. A null file or an IOException reports
        /// false and leaves the dirty queue unchanged. The name is added again even if it is
        /// already queued.
        /// </summary>
        private static void InternalPutStreamAsync(UploadRequest uploadReq, Action<bool, UploadRequest> onComplete)
        {
            EnsureAndReserveFreeSpace(uploadReq.CacheIO, uploadReq.InputStream.Length, uploadReq.AttachmentName, () =>
                {
                    Stream input = uploadReq.InputStream;
                    XssCacheControl cacheControl = uploadReq.CacheControl;
                    try
                    {
                        using (Stream cacheFile = uploadReq.CacheIO.CreateFile(uploadReq.CacheAttachmentPath))
                        {
                            if (cacheFile == null)
                            {
                                SysAction.RunAction(onComplete, false, uploadReq);
                                return;
                            }
                            BumpHitCount(cacheControl, uploadReq.AttachmentName);

                            byte[] buffer = new byte[BUFFER_LEN];

                            // The stream may have been read already, so it is rewound before
                            // copying.
                            input.Seek(0, SeekOrigin.Begin);
                            long bytesRemaining = input.Length;
                            while (bytesRemaining > 0)
                            {
                                int bytesRead = input.Read(buffer, 0, BUFFER_LEN);
                                cacheFile.Write(buffer, 0, bytesRead);
                                bytesRemaining -= bytesRead;
                            }
                            cacheFile.Close();
                        }
                    }
                    catch (IOException)
                    {
                        SysAction.RunAction(onComplete, false, uploadReq);
                        return;
                    }
                    finally
                    {
                        ReleaseReservedFreeSpace(uploadReq.CacheIO, input.Length);
                    }

                    // The name is marked dirty only after the local copy is complete, so a flush
                    // never uploads a half-written file.
                    cacheControl.DirtyAttachments.Enqueue(uploadReq.AttachmentName);
                    WriteCacheStateAsync(cacheControl, () =>
                    {
                        XssCacheBase._clientWorkerSem.Set();
                        SysAction.RunAction(onComplete, true, uploadReq);
                    });
                });
        }

        /// <summary>
        /// Looks through the requests still waiting in the upload queue; control objects are
        /// compared by reference, and a null name matches any request for that cache. A request the
        /// upload loop has already taken out is not counted here.
        /// </summary>
        private static bool UploadQueueHasAttachment(XssCacheControl cacheControl, string attachmentName = null)
        {
            bool retval = false;
            lock (_attachmentsToUpload)
            {
                foreach (UploadRequest attachment in _attachmentsToUpload)
                {
                    if (attachment.CacheControl == cacheControl
                        && (attachmentName == null
                            || attachment.AttachmentName == attachmentName)
                        )
                    {
                        retval = true;
                        break;
                    }
                }
            }
            return retval;
        }

        #endregion

        #region Cache Control

        /// <summary>
        /// Reads every *.xml file in BasePath, but only while the map is empty, which is at the
        /// first OpenSetup or after every cache has been removed. XmlSerializer reports bad content
        /// as InvalidOperationException; such a file is reported and then deleted. A later file
        /// with the same CacheID.Name replaces an earlier one. The caller holds the map lock.
        /// </summary>
        private static void LoadCacheState()
        {
            if (_cachesState.Count == 0)
            {
                using (CacheFileIO cacheIO = new CacheFileIO())
                {
                    string[] filePaths = cacheIO.GetFiles(BasePath, "*.xml");

                    foreach (string filePath in filePaths)
                    {
                        if (!String.IsNullOrEmpty(filePath))
                        {
                            try
                            {
                                XssCacheControl cacheControl = new XssCacheControl();
                                var serializer = new XmlSerializer(cacheControl.GetType());
                                using (StreamReader cacheControlReader = cacheIO.GetStreamReader(filePath))
                                {
                                    cacheControl = (XssCacheControl)serializer.Deserialize(cacheControlReader);
                                }
                                _cachesState[cacheControl.CacheID.Name] = cacheControl;
                            }
                            catch (InvalidOperationException)
                            {
                                RaiseCorruptedCacheControlFileNotification(filePath);
                                cacheIO.DeleteFile(filePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blocking form of WriteCacheStateAsync; it returns once the completion callback has run,
        /// including when the write is skipped for a deleted cache.
        /// </summary>
        private static void WriteCacheState(XssCacheControl cacheControl)
        {
            var sem = new AutoResetEvent(false);
            WriteCacheStateAsync(cacheControl, () => { sem.Set(); });
            sem.WaitOne();
        }

        /// <summary>
        /// Serializes the whole control object into memory, then writes the bytes in a single call
        /// while holding _controlFileLock. A deleted cache skips the write but still runs
        /// onComplete, so upload chains go on. The lock is released inside the delegate before
        /// onComplete runs, so continuation chains started from onComplete do not hold it.
        /// </summary>
        private static void WriteCacheStateAsync(XssCacheControl cacheControl, Action onComplete)
        {
            string cacheStateFilePath = LocalCacheControlFilePath(cacheControl);
            if (!String.IsNullOrEmpty(cacheStateFilePath))
            {
                if (cacheControl.IsDeleted)
                {
                    SysAction.RunAction(onComplete);
                    return;
                }
                var serializer = new XmlSerializer(cacheControl.GetType());

                Monitor.Enter(_controlFileLock);
                // EnsureAndReserveFreeSpace runs the delegate before it returns, on this thread,
                // so the exit inside the delegate pairs with the Enter above. The flag shows
                // whether a caught exception came before the release, which is handled here, or
                // from onComplete after it, which is rethrown.
                bool lockReleased = false;
                try
                {
                    CacheFileIO cacheIO = new CacheFileIO();
                    MemoryStream memStream = new MemoryStream();
                    serializer.Serialize(memStream, cacheControl);
                    long reserveSpace = memStream.Length;

                    EnsureAndReserveFreeSpace(cacheIO, reserveSpace, cacheStateFilePath, delegate
                    {
                        cacheIO.WriteAllBytes(cacheStateFilePath, memStream.ToArray());

                        ReleaseReservedFreeSpace(cacheIO, reserveSpace);
                        memStream.Close();
                        memStream.Dispose();
                        cacheIO.Dispose();
                        Monitor.Exit(_controlFileLock);
                        lockReleased = true;
                        SysAction.RunAction(onComplete);
                    });
                }
                catch (IOException)
                {
                    // The exception came from onComplete, after the lock was already released, so
                    // it is passed on.
                    if (lockReleased)
                    {
                        throw;
                    }
                    // A failed serialize or write still releases the lock and calls onComplete, so
                    // a failed save does not stall the chain that asked for it.
                    Monitor.Exit(_controlFileLock);
                    SysAction.RunAction(onComplete);
                }
                catch (InvalidOperationException)
                {
                    if (lockReleased)
                    {
                        throw;
                    }
                    Monitor.Exit(_controlFileLock);
                    SysAction.RunAction(onComplete);
                }
            }
        }

        #endregion

        #region File Path Utilities

        /// <summary>
        /// Folder for one cache's attachment files: BasePath joined with CacheID.ShortName.
        /// </summary>
        private static string LocalCacheDirPath(XssCacheControl cacheControl)
        {
            var cacheID = cacheControl.CacheID;
            return Path.Combine(BasePath, cacheID.ShortName);
        }

        private static String LocalCacheFilePath(XssCacheControl cacheControl, String fileName)
        {
            return Path.Combine(LocalCacheDirPath(cacheControl), fileName);
        }

        /// <summary>
        /// Control file name: ProfileCode and Guid joined, with the directory separator replaced by
        /// '^', plus ".xml", placed directly in BasePath where LoadCacheState scans for it. For
        /// example, "ABC" and "g1" give "ABC^g1.xml".
        /// </summary>
        private static string LocalCacheControlFilePath(XssCacheControl cacheControl)
        {
            CacheID cacheID = cacheControl.CacheID;
            string fileName = Path.Combine(cacheID.ProfileCode, cacheID.Guid);
            // Replacing the separator keeps the file in BasePath itself instead of a subfolder
            // named after the profile.
            fileName = fileName.Replace(Path.DirectorySeparatorChar, '^');
            return Path.Combine(BasePath, fileName) + ".xml";
        }

        #endregion
    }
}
