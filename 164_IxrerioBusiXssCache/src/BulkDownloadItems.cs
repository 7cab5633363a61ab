/*
 * Splits a list of file names into numbered chunks sized from free memory and, on request,
 * downloads a whole chunk at a time so callers get each file's bytes through a callback. GetBytes
 * hands over bytes already fetched for the current chunk. Otherwise it parks the callback and
 * starts the download of the chunk that lists the name, and DownloadAsync's handler sends each
 * arriving file either to its parked callback or into the byte store. An AutoResetEvent works as a
 * gate that one bulk download holds until its files are finished, and Reset and CleanUp wait on it
 * too. Files the supplied predicate reports as cached are read through the supplied getter; the
 * rest go to the XSS client in batches, watched by a stall loop that retries unfinished files.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Microsoft.VisualBasic.Devices;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xss.Busi;

namespace Ixrerio.Busi.XssCache
{
    public class BulkDownloadItems
    {
        const double BYTES_TO_MEGABITS = 0.000008;
        const double SLOW_INTERNET = 2.0;
        const double MILISECONDS_IN_SECONDS = 1000.0;
        /// <summary>
        /// Byte budget per file; GetMaxBulkDownload divides memory by it to get the chunk size.
        /// </summary>
        const int MAX_IMAGE_SIZE = 3678720;

        /// <summary>
        /// Chunk size is a quarter of free physical memory divided by MAX_IMAGE_SIZE, truncated: 8
        /// GiB free gives 2,147,483,648 / 3,678,720 ≈ 583.76, so 583 files per chunk. The checked
        /// cast throws OverflowException if the quotient exceeds the int range.
        /// </summary>
        static int GetMaxBulkDownload()
        {
            return checked((int) (new ComputerInfo().AvailablePhysicalMemory * .25 / MAX_IMAGE_SIZE));
        }

        /// <summary>
        /// Downloaded bytes waiting for a GetBytes call, keyed by file name; cleared each time a
        /// chunk download begins.
        /// </summary>
        ConcurrentDictionary<string, byte[]> _items;
        /// <summary>
        /// Callbacks parked by GetBytes for names whose bytes had not arrived; the download handler
        /// removes and runs them.
        /// </summary>
        ConcurrentDictionary<string, Action<string, byte[]>> _onCompletes;
        /// <summary>
        /// Chunks built by AddFiles: chunk index to a set of file names, each name mapped to
        /// itself.
        /// </summary>
        ConcurrentDictionary<int, ConcurrentDictionary<string, string>> _itemsToDownload;
        /// <summary>
        /// Starts signaled; taken for the whole of a bulk download and by Reset and CleanUp, so
        /// these never overlap.
        /// </summary>
        readonly AutoResetEvent _semBulkDownload;
        readonly Func<string, bool> _isCached;
        Action<string, Action<byte[]>> _getByteArrayAsync;
        public Action<string, byte[], Action<bool, string>, bool> _putByteArrayAsync;
        XssCacheBase.XssCacheControl _instanceCacheControl;
        int _maxBulkDownload;
        /// <summary>
        /// Makes "check the store, else park the callback" and "take a parked callback, else store
        /// the bytes" mutually exclusive, so an arriving file never lands in the store while its
        /// callback is being parked.
        /// </summary>
        readonly object _itemsLock = new object();
        /// <summary>
        /// Serializes GetBytes, AddFiles, Reset and CleanUp.
        /// </summary>
        readonly object _getBytesLock = new object();
        readonly object _currentIndexLock = new object();
        /// <summary>
        /// -1 means no chunk is current; otherwise it is the chunk whose download most recently
        /// began.
        /// </summary>
        int _currentIndex = -1;

        public BulkDownloadItems(ICoreState coreState, XssCacheBase.XssCacheControl instanceCacheControl, Func<string, bool> isCached, Action<string, Action<byte[]>> getByteArrayAsync)
        {
            _instanceCacheControl = instanceCacheControl;
            _items = new ConcurrentDictionary<string, byte[]>();
            _itemsToDownload = new ConcurrentDictionary<int, ConcurrentDictionary<string, string>>();
            _semBulkDownload = new AutoResetEvent(true);
            _isCached = isCached;
            _getByteArrayAsync = getByteArrayAsync;
            CoreState = coreState;
            _onCompletes = new ConcurrentDictionary<string, Action<string, byte[]>>();
            _maxBulkDownload = GetMaxBulkDownload();
        }

        /// <summary>
        /// Waits for any running bulk download to finish before clearing stored bytes, chunks and
        /// parked callbacks, then reopens the gate.
        /// </summary>
        public void Reset()
        {
            lock (_getBytesLock)
            {
                _semBulkDownload.WaitOne();
                ResetItems();
                ResetItemsToDownload();
                ResetOnCompletes();
            }
            _semBulkDownload.Set();
        }

        /// <summary>
        /// Takes the gate and disposes it without setting it again; with the collections nulled,
        /// the instance cannot be used afterwards.
        /// </summary>
        public void CleanUp()
        {
            lock (_getBytesLock)
            {
                _semBulkDownload.WaitOne();
                _items = null;
                _itemsToDownload = null;
                _onCompletes = null;
            }
            _semBulkDownload.Dispose();
        }

        private void ResetItems()
        {
            _items.Clear();
        }

        private void ResetItemsToDownload()
        {
            _itemsToDownload.Clear();
            // With no chunks left, no chunk can be current.
            CurrentIndex = -1;
        }

        private void ResetOnCompletes()
        {
            _onCompletes.Clear();
        }

        /// <summary>
        /// Milliseconds a batch may pass without any client callback before the wait loop treats it
        /// as stalled.
        /// </summary>
        private int MaxWait { get{ return 14714;}  }
        public ICoreState CoreState { get; private set; }

        public Action<string, byte[], Action<bool, string>, bool> PutByteArrayAsync 
        { 
            get => _putByteArrayAsync;
            set => _putByteArrayAsync = value;
        }

        /// <summary>
        /// Every read and write goes through _currentIndexLock, so threads see whole, current
        /// values.
        /// </summary>
        int CurrentIndex{
            get
            {
                int temp;
                lock (_currentIndexLock)
                {
                    temp = _currentIndex;
                }
                return temp;
            }
            set
            {
                lock (_currentIndexLock)
                {
                    _currentIndex = value;
                }
            }
        }

        void RunOnCompleteIfBytesAvailable(string name, Action<string, byte[]> onComplete)
        {
            bool contained;
            bool gotBytes;
            RunOnCompleteIfBytesAvailable(name, onComplete, out contained, out gotBytes);
        }

        /// <summary>
        /// contained reports whether the current chunk lists the name; gotBytes whether its bytes
        /// were stored and handed to onComplete. Bytes for names outside the current chunk are not
        /// looked up here.
        /// </summary>
        void RunOnCompleteIfBytesAvailable(string name, Action<string, byte[]> onComplete, out bool contained, out bool gotBytes)
        {
            contained = false;
            gotBytes = false;
            contained = InCurrentIndex(name);
            if (contained)
            {
                byte[] bytes;
                if (_items.TryRemove(name, out bytes))
                {
                    gotBytes = true;
                    RemoveBytesAndFile(name, bytes, onComplete);
                }
            }
        }

        /// <summary>
        /// Drops the name from the current chunk. If no bulk download holds the gate and the store
        /// is empty, it also retires the chunk so that the next GetBytes starts a new download.
        /// WaitOne(0) only tests the gate and never blocks behind a running download. The callback
        /// runs whether or not this bookkeeping happened.
        /// </summary>
        void RemoveBytesAndFile(string name, byte[] bytes, Action<string, byte[]> onComplete)
        {
            // Returns true whenever a chunk is current, even if the name was not listed in it.
            if (RemoveItemToDownloadFromCurrentIndex(name))
            {
                if (_semBulkDownload.WaitOne(0))
                {
                    if (_items.Count == 0)
                    {
                        RemoveCurrentIndexFromItemsToDownload();
                    }
                    _semBulkDownload.Set();
                }
            }
            SysAction.RunAction(onComplete, name, bytes);
        }

        /// <summary>
        /// Stored bytes for the current chunk go to onComplete at once; otherwise the store is
        /// checked again and the callback is parked if the bytes are still missing. Only a name
        /// outside the current chunk starts a download. DownloadAsync waits on the gate, so this
        /// call can block while holding _getBytesLock until an earlier bulk download finishes.
        /// </summary>
        public void GetBytes(string name, Action<string, byte[]> onComplete)
        {
            lock (_getBytesLock)
            {
                bool contained;
                bool gotBytes;
                RunOnCompleteIfBytesAvailable(name, onComplete, out contained, out gotBytes);
                if (!gotBytes)
                {
                    // The second lookup runs under _itemsLock, which covers bytes the handler
                    // stored after the first lookup missed them.
                    byte[] bytes;
                    lock (_itemsLock)
                    {
                        gotBytes = _items.TryRemove(name, out bytes);
                        if (!gotBytes)
                            _onCompletes.TryAdd(name, onComplete);
                    }
                    if (gotBytes)
                        RemoveBytesAndFile(name, bytes, onComplete);
                }
                // A listed name whose bytes are still on the way relies on the running download to
                // find its parked callback.
                if (!contained)
                {
                    var index = GetIndexAttachmentIsIn(name);
                    // A name never passed to AddFiles, or already removed from its chunk, throws
                    // IndexOutOfRangeException.
                    if (index == -1)
                        throw new IndexOutOfRangeException();
                    else
                        DownloadAsync(index);
                }
            }
        }

        /// <summary>
        /// True when bytes are stored for the name or any chunk still lists it.
        /// </summary>
        public bool Contains(string attachment)
        {
            return _items.ContainsKey(attachment) || GetIndexAttachmentIsIn(attachment) != -1;
        }

        bool InCurrentIndex(string attachment)
        {
            string path;
            ConcurrentDictionary<string, string> temp;
            // At CurrentIndex -1 this never matches, since AddFiles numbers chunks from 0.
            if (_itemsToDownload.TryGetValue(CurrentIndex, out temp) && temp.TryGetValue(attachment, out path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first chunk index found that lists the name, or -1.
        /// </summary>
        int GetIndexAttachmentIsIn(string attachment)
        {
            foreach (var index in _itemsToDownload.Keys)
            {
                ConcurrentDictionary<string, string> temp;
                string path;
                if (_itemsToDownload.TryGetValue(index, out temp) && temp.TryGetValue(attachment, out path))
                {
                    return index;
                }
            }
            return -1;
        }

        bool RemoveItemToDownloadFromCurrentIndex(string name)
        {
            bool foundMatch = false;
            if (CurrentIndex >= 0)
            {
                string path;
                _itemsToDownload[CurrentIndex].TryRemove(name, out path);
                foundMatch = true;
            }
            return foundMatch;
        }

        void RemoveCurrentIndexFromItemsToDownload()
        {
            ConcurrentDictionary<string, string> temp;
            _itemsToDownload.TryRemove(CurrentIndex, out temp);
            CurrentIndex = -1;
        }
        /// <summary>
        /// Cuts files into consecutive chunks numbered from 0: 1,200 files at a chunk size of 583
        /// give chunks 0 and 1 of 583 and chunk 2 of 34. Empty names are dropped and duplicates
        /// collapse into one entry.
        /// </summary>
        public void AddFiles(List<string> files)
        {
            lock (_getBytesLock)
            {
                // The chunk size is recomputed from free memory only when nothing is stored,
                // parked or pending.
                if (_items.Count == 0 && _onCompletes.Count == 0 && _itemsToDownload.Count == 0)
                {
                    _maxBulkDownload = GetMaxBulkDownload();
                }
                int index = 0;
                for (int i = 0; i < files.Count; i += _maxBulkDownload)
                {
                    int fileCount = (i + _maxBulkDownload) > files.Count ? files.Count - i : _maxBulkDownload;
                    List<string> chunkedFiles = files.GetRange(i, fileCount);

                    ConcurrentDictionary<string, string> needToDownload = new ConcurrentDictionary<string, string>();
                    foreach (var file in chunkedFiles)
                    {
                        if (!file.IsNullOrEmpty())
                        {
                            needToDownload[file] = file;
                        }
                    }

                    _itemsToDownload.TryAdd(index, needToDownload);
                    index++;
                }
            }
        }

        /// <summary>
        /// Does nothing for a negative index or for a missing or empty chunk.
        /// </summary>
        void DownloadAsync(int index)
        {
            if (index < 0)
            {
                return;
            }
            ConcurrentDictionary<string, string> needToDownload = null;
            if (!_itemsToDownload.TryGetValue(index, out needToDownload) || needToDownload.Count == 0)
            {
                return;
            }
            // Per file: a parked callback gets the bytes directly, otherwise they are stored for a
            // later GetBytes.
            BulkDownloadAsync(needToDownload.Values, (nameDownloaded, bytes) =>
            {
                Action<string, byte[]> onComplete = null;
                bool parked;
                lock (_itemsLock)
                {
                    parked = _onCompletes.TryRemove(nameDownloaded, out onComplete) && onComplete != null;
                    if (!parked)
                        _items.TryAdd(nameDownloaded, bytes);
                }
                if (parked)
                {
                    RemoveBytesAndFile(nameDownloaded, bytes, onComplete);
                    return;
                }
                // More stored files than the chunk size throws OutOfMemoryException.
                if (_items.Count > _maxBulkDownload)
                    throw new OutOfMemoryException();
            }, () => { ResetItems(); CurrentIndex = index; return true; }, (success => { }));
        }

        public void BulkDownloadAsync(IEnumerable<string> files, Action<string, byte[]> processItem, Action<bool> onComplete)
        {
            BulkDownloadAsync(files, processItem, null, onComplete);
        }

        /// <summary>
        /// Holds the gate until the final completion. Interlocked.Exchange lets the completion path
        /// and the catch block set the gate at most once between them. If starting the download
        /// throws, the gate is released and the exception rethrown.
        /// </summary>
        void BulkDownloadAsync(IEnumerable<string> files, Action<string, byte[]> processItem, Func<bool> onBegin, Action<bool> onComplete)
        {
            _semBulkDownload.WaitOne();
            int released = 0;
            Action release = () =>
            {
                if (Interlocked.Exchange(ref released, 1) == 0)
                    _semBulkDownload.Set();
            };
            try
            {
                if (onBegin != null)
                {
                    onBegin();
                }
                BulkDownloadAsyncRecursive(files.ToList(), processItem, (success) =>
                {
                    release();
                    SysAction.RunAction(onComplete, success);
                });
            }
            catch
            {
                release();
                throw;
            }
        }

        /// <summary>
        /// Names the isCached predicate accepts are read through the getter and passed to
        /// processItem. The others fill a batch of up to _maxBulkDownload entries keyed by XSS
        /// path. The next round starts only after that batch completes.
        /// </summary>
        void BulkDownloadAsyncRecursive(List<string> files, Action<string, byte[]> processItem, Action<bool> onComplete)
        {
            if (files == null || !files.Any())
            {
                SysAction.RunAction(onComplete, true);
                return;
            }

            Dictionary<string, string> filesToDownload = new Dictionary<string, string>();
            Action<bool> originalOnComplete = onComplete;
            List<string> filesLeft = new List<string>();

            int i = 0;
            foreach (var file in files)
            {
                if (!file.IsNullOrEmpty())
                {
                    if (_isCached(file))
                    {
                        _getByteArrayAsync(file, bytes =>
                        {
                            SysAction.RunAction(processItem, file, bytes);
                        });
                    }
                    else
                    {
                        if (filesToDownload.Count < _maxBulkDownload)
                        {
                            filesToDownload.Add(GetXSSFilePath(file), file);
                        }
                        else
                        {
                            // The first name that does not fit and every name after it, cached
                            // ones included, move on to the next round; with a chunk size of 583
                            // and no cached names, files from position 583 onward move on.
                            filesLeft.AddRange(files.GetRange(i, files.Count - i));
                            break;
                        }
                    }
                }
                i++;
            }
            // Nothing to download: completion is reported at once, while reads of cached files may
            // still be running.
            if (filesToDownload.Count == 0)
            {
                onComplete(true);
                return;
            }
            // The next round is chained after this batch; the batch's success flag is not passed
            // on.
            if (filesLeft.Count > 0)
            {
                onComplete = (success) =>
                {
                    BulkDownloadAsyncRecursive(filesLeft, processItem, originalOnComplete);
                };
            }

            BulkDownloadAsyncRecursive(filesToDownload, processItem, onComplete);
        }

        /// <summary>
        /// Downloads one batch through the XSS client. Each file is counted once through
        /// filesProcessed, and when processedCount reaches totalFiles the event is set and
        /// onComplete(true) runs. The wait loop retries unfinished files up to retryCount times (10
        /// by default, so at most 11 attempts) and after that finishes them with null bytes.
        /// </summary>
        void BulkDownloadAsyncRecursive(Dictionary<string, string> filesToDownload, Action<string, byte[]> processItem, Action<bool> onComplete, int retryCount = 10)
        {
            if (!(filesToDownload?.Any() ?? false))
            {
                SysAction.RunAction(onComplete, true);
                return;
            }

            string bucketName = _instanceCacheControl.CacheID.BucketName;

            var request = new BulkDownloadRequest {
                 Bucket = bucketName,
                 Paths = filesToDownload.Keys.ToList()
            };
            // Counters, streams and the event belong to this attempt only; a retry builds fresh
            // ones.
            int processedCount = 0;
            object processingLock = new object();
            object activityLock = new object();
            ConcurrentDictionary<string, string> filesProcessed = new ConcurrentDictionary<string, string>();
            Dictionary<string, Stream> streams = new Dictionary<string, Stream>();
            int totalFiles = request.Paths.Count;
            ManualResetEvent timeout = new ManualResetEvent(false);
            bool downloadSuccess = true;
            bool activity = false;
            bool keepWaiting = true;


            // A name already in filesProcessed is ignored, so a late callback from an abandoned
            // attempt cannot count a file twice. If processItem throws, the exception is logged
            // and the file is still counted.
            Action<string, byte[]> finishProcessingFile = (file, bytes) =>
            {
                lock (processingLock)
                {
                    if (filesProcessed.ContainsKey(file))
                    {
                        return;
                    }

                    try
                    {
                        SysAction.RunAction(processItem, file, bytes);
                        string xssPath = GetXSSFilePath(file);
                        if (streams.ContainsKey(xssPath))
                        {
                            streams.Remove(xssPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogException(ex);
                    }
                    finally
                    {
                        filesProcessed.TryAdd(file, file);
                        if (++processedCount >= totalFiles)
                        {
                            timeout?.Set();
                            onComplete(true);
                        }
                    }
                }
            };

            // The client asks for one stream per path, giving the file length. A length of zero or
            // less finishes the file at once with null bytes and gets an empty stream. Its later
            // completion still passes the empty array to PutByteArrayAsync, but the file is not
            // counted again.
            CreateStreamFromBucketAndPathDelegate createStream = (bucket, path, fileLength) => {
                lock (activityLock)
                {
                    activity = true;
                }
                if (fileLength <= 0)
                {
                    lock(activityLock)
                    {
                        SysAction.RunAction(finishProcessingFile, filesToDownload[path], null);
                    }
                    fileLength = 0;
                }
                // The MemoryStream wraps a fixed buffer of the announced length.
                var stream = new MemoryStream(new byte[fileLength]);
                streams.Add(path, stream);
                return stream;
            };

            // Copies the finished stream into an array, closes it, passes name and bytes to
            // PutByteArrayAsync, then finishes the file. On an exception the file stays
            // unfinished, so the wait loop retries it.
            FileDownloadCompleteDelegate fileDownloadComplete = (bucket, path) => {
                byte[] fileBytes = null;
                bool errorOccured = false;
                try
                {
                    lock (activityLock)
                    {
                        activity = true;
                    }
                    Stream stream = streams[path];
                    if (stream != null)
                    {
                        int length = (int)stream.Length;
                        fileBytes = new byte[length];
                        stream.Position = 0;
                        stream.Read(fileBytes, 0, length);
                        stream.Close();

                        SysAction.RunAction(PutByteArrayAsync, filesToDownload[path], fileBytes, null, false);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                    fileBytes = null;
                    errorOccured = true;
                }
                finally
                {
                    if (!errorOccured)
                    {
                        lock (activityLock)
                        {
                            finishProcessingFile(filesToDownload[path], fileBytes);
                        }
                    }
                }
            };
            // A client failure wakes the wait loop at once; success alone does not, because
            // finishProcessingFile signals when every file is counted.
            Action<bool, string> xssClientOnComplete = (success, error) =>
            {
                downloadSuccess = success;
                if (!downloadSuccess)
                {
                    Log.WriteLog(error);
                    timeout?.Set();
                }
            };

            XssCacheBase.GetInstanceXssClientAsync(_instanceCacheControl, client =>
            {
                client.BulkDownloadAsync(request, createStream, fileDownloadComplete, xssClientOnComplete);
                while (keepWaiting)
                {
                    // Rounds of up to MaxWait ms. If the event is signaled, waiting stops. A
                    // timeout with some callback during the round means waiting again. A timeout
                    // with none, or a client failure, means a stall.
                    bool waitSuccess = timeout.WaitOne(MaxWait);
                    lock (activityLock)
                    {
                        bool stalledOrFailed = (!waitSuccess && !activity) || !downloadSuccess;
                        if (stalledOrFailed || waitSuccess)
                        {
                            keepWaiting = false;
                            timeout?.Dispose();
                            timeout = null;
                        }
                        if (stalledOrFailed)
                        {
                            // Unfinished means the file name is not yet in filesProcessed.
                            var filesToRetry = filesToDownload.Where(keyVal => !filesProcessed.Keys.Contains(keyVal.Value)).ToDictionary(x => x.Key, x => x.Value);
                            if (retryCount > 0)
                            {
                                // Marking them processed first turns this attempt's late callbacks
                                // into no-ops; the retry uses its own request and counters and
                                // inherits onComplete.
                                filesToRetry.Values.ForEach(file => filesProcessed.TryAdd(file, file));
                                BulkDownloadAsyncRecursive(filesToRetry, processItem, onComplete, retryCount - 1);
                            } else {
                                // With no retries left, finishing each unfinished file with null
                                // bytes brings processedCount up to totalFiles, so
                                // onComplete(true) runs.
                                foreach (var fileToRetry in filesToRetry)
                                {
                                    finishProcessingFile(fileToRetry.Value, null);
                                }
                            }
                            break;
                        }
                        // Clearing the flag each round measures stalls per MaxWait interval rather
                        // than over the whole download.
                        activity = false;
                    }
                }
            });
        }

        /// <summary>
        /// The XSS path with backslashes turned into forward slashes; this string is both the
        /// request path and the key the client callbacks use to find the file name.
        /// </summary>
        private string GetXSSFilePath(string file)
        {
            return XssCacheBase.XssFilePath(_instanceCacheControl, file).Replace("\\", "/");
        }
    }
}
