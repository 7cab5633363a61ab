/*
 * Asynchronous, callback-based HTTP client for a storage service of buckets and files. Most
 * operations first get a request time from GetServerTimeUtcAsync, have XssRequestSigner build a
 * signed relative URL from the credentials, and then call DoStringRequestAsync.
 * DoStringRequestAsync goes through DownloadStringAsync and DoBeginGetResponse and parses the
 * reply body into a response object, or returns a preset failure object when anything goes wrong.
 * File downloads use DownloadDataAsync instead and hand back the raw response stream. Uploads are
 * split into chunks: InitUploadAsync announces the file, several workers share a locked queue of
 * chunk indexes and the source stream, and UploadCompleteAsync finalizes the upload once the count
 * of successful chunks reaches the total.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Xml;
namespace Xss.Busi
{
    /// <summary>
    /// Network and parse failures are not thrown to callers. They surface through the callback as
    /// the preset default response (Success false, Error "Unknown Error"), as a null stream, or as
    /// false.
    /// </summary>
    public class XactStorageServiceClient
    {
        /// <summary>
        /// Error text placed in each preset failure response, so callers see it whenever a request
        /// fails or its body cannot be parsed.
        /// </summary>
        private const string UnknownError = "Unknown Error";
        private const string GET = "GET";
        private const string POST = "POST";
        private const string DELETE = "DELETE";

        /// <summary>
        /// Raised once per successfully uploaded chunk, from the upload callbacks, with the total
        /// chunk count and the number of chunks done so far.
        /// </summary>
        public event EventHandler<PutFileProgressEventArgs> PutFileProgress;
        /// <summary>
        /// Raised after every block written to the destination in DownloadFileToAsync, with the
        /// bytes copied so far and the length reported by the server.
        /// </summary>
        public event EventHandler<DownloadFileProgressEventArgs> DownloadFileProgress;

        /// <summary>
        /// Format expected for response bodies; it also decides whether an Accept header is sent
        /// and how Parse deserializes.
        /// </summary>
        private DataFormat _responseFormat;
        /// <summary>
        /// Format used by Encode for POST bodies and for the Content-Type of POSTs that are not
        /// octet streams.
        /// </summary>
        private DataFormat _requestFormat;
        private readonly XssCredentials _credentials;
        private readonly string _baseUri;

        public DataFormat ResponseFormat { get { return _responseFormat; } set { _responseFormat = value; } }
        public DataFormat RequestFormat { get { return _requestFormat; } set { _requestFormat = value; } }

        /// <summary>
        /// Upper bound on concurrent chunk uploads in PutFileAsync; a zero or negative value is
        /// treated as 1 there.
        /// </summary>
        private int _simultaneousChunksToUpload = 1;
        public int SimultaneousChunksToUpload { get { return _simultaneousChunksToUpload; } set { _simultaneousChunksToUpload = value; } }

        /// <summary>
        /// serviceUri is joined to every relative request URL with a "/" between them, so it is
        /// given without a trailing slash.
        /// </summary>
        public XactStorageServiceClient(XssCredentials credentials, string serviceUri)
        {
            _credentials = credentials;
            _baseUri = serviceUri;
        }

        /// <summary>
        /// Copies a file into destination in two round trips: first the length is fetched (only to
        /// feed DownloadFileProgress), then the content stream is read in 4096-byte blocks.
        /// onComplete gets false if the length request fails, the stream cannot be opened, or a
        /// read or write throws. destination itself is left open for the caller.
        /// </summary>
        public void DownloadFileToAsync(string bucket, string path, Stream destination, Action<bool> onComplete)
        {
            GetFileLengthAsync(bucket, path, (response) =>
                {
                    if (response.Success)
                    {
                        var length = response.FileLength;
                        GetFileStreamAsync(bucket, path, (stream) =>
                            {
                                if (stream == null)
                                {
                                    onComplete(false);
                                    return;
                                }
                                // If every read fills the buffer, a 10,000-byte file reports
                                // progress of 4096, 8192 and then 10,000 against the fetched
                                // length.
                                long totalRead = 0;
                                int read;
                                var buffer = new byte[4096];
                                var ok = true;
                                try
                                {
                                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        totalRead += read;
                                        destination.Write(buffer, 0, read);
                                        if (DownloadFileProgress != null)
                                        {
                                            DownloadFileProgress(this, new DownloadFileProgressEventArgs(totalRead, length));
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any read or write failure ends the copy and makes the result
                                    // false; bytes already written stay in destination.
                                    ok = false;
                                }
                                finally
                                {
                                    // The response stream is closed whether or not the copy
                                    // succeeded, and before onComplete runs.
                                    stream.Close();
                                    stream.Dispose();
                                }
                                onComplete(ok);
                            });
                    }
                    else
                    {
                        onComplete(false);
                    }
                });
        }

        /// <summary>
        /// Signs a GET for the file and hands the raw response stream to onComplete, or null if the
        /// request fails; the caller owns the stream and must close it.
        /// </summary>
        public void GetFileStreamAsync(string bucket, string path, Action<Stream> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignGetOrDeleteFileRequest(_credentials, bucket, ref path, requestTime, out canonicalString);
                DownloadDataAsync(requestUrl, onComplete, GET);
            });
        }

        /// <summary>
        /// Uses its own signed URL; the parsed reply supplies FileLength.
        /// </summary>
        public void GetFileLengthAsync(string bucket, string path, Action<GetFileLengthResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignGetFileLengthRequest(_credentials, bucket, ref path, requestTime, out canonicalString);
                // A failed request or an unparsable body yields the preset object with Success
                // false, which DownloadFileToAsync checks before downloading.
                DoStringRequestAsync(requestUrl, onComplete, GET, new GetFileLengthResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// Uses the same signed URL as GetFileStreamAsync, differing only in the DELETE method.
        /// </summary>
        public void DeleteFileAsync(string bucket, string path, Action<DeleteFileResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignGetOrDeleteFileRequest(_credentials, bucket, ref path, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, DELETE, new DeleteFileResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// Uploads stream in chunks whose count and size are set by the server's
        /// InitUploadResponse. Every chunk index goes into a queue, and up to
        /// SimultaneousChunksToUpload workers each take one index and keep taking more as they
        /// finish. stream must be seekable and report Length, since chunks are read by offset, and
        /// it must stay open until onComplete runs.
        /// </summary>
        public void PutFileAsync(string bucket, string path, Stream stream, Action<UploadCompleteResponse> onComplete)
        {
            // State shared by all workers through closures: the queue and the shared stream are
            // only touched under sync, while chunksUploaded is incremented atomically.
            var initUploadResponse = new InitUploadResponse();
            var remainingChunks = new Queue<int>();
            var chunksUploaded = 0;
            var sync = new object();

            InitUploadAsync(bucket, path, stream.Length, (response) =>
            {
                if (response.Success)
                {
                    initUploadResponse = response;
                    for (var i = 0; i < initUploadResponse.TotalChunks; i++)
                    {
                        remainingChunks.Enqueue(i);
                    }

                    // Example: 10 chunks with SimultaneousChunksToUpload 4 start 4 workers, 2
                    // chunks start only 2, and a setting of 0 starts 1.
                    var maxWorkers = SimultaneousChunksToUpload > 0 ? SimultaneousChunksToUpload : 1;
                    var totalChunks = initUploadResponse.TotalChunks;
                    var numberOfWorkers = Math.Min(totalChunks, maxWorkers);
                    // With zero chunks no worker would ever reach completion, so the upload is
                    // finalized straight away.
                    if (totalChunks == 0)
                    {
                        // weird!
                        DoUploadComplete(initUploadResponse, onComplete);
                        return;
                    }
                    // Closures over this call's locals, passed to every worker so it can finalize
                    // the upload, count a success and read the success count.
                    void onCompleteCallback()
                    {
                        DoUploadComplete(initUploadResponse, onComplete);
                    }
                    void onIncrementCallback()
                    {
                        Interlocked.Increment(ref chunksUploaded);
                    }
                    int getTotalUploadedFunc() => chunksUploaded;

                    // The first indexes are dequeued here under the lock; each started worker then
                    // pulls further indexes itself, so exactly numberOfWorkers chains run side by
                    // side.
                    for (var i = 0; i < numberOfWorkers; i++)
                    {
                        int chunk;
                        lock (sync)
                        {
                            chunk = remainingChunks.Dequeue();
                        }

                        UploadChunkAsync(initUploadResponse, sync, remainingChunks, chunk, stream,
                            onCompleteCallback, onIncrementCallback, getTotalUploadedFunc);
                    }
                }
                else
                {
                    // A failed initialization reports the server's error text and starts no
                    // worker.
                    if (onComplete != null)
                    {
                        onComplete(new UploadCompleteResponse { Success = false, Error = response.Error });
                    }
                }
            });
        }

        /// <summary>
        /// Finalizes the upload with its token and passes the server's answer straight through to
        /// onComplete.
        /// </summary>
        private void DoUploadComplete(InitUploadResponse initUploadResponse, Action<UploadCompleteResponse> onComplete)
        {
            UploadCompleteAsync(initUploadResponse.Token, completeResponse =>
            {
                if (onComplete != null)
                {
                    onComplete(completeResponse);
                }
            });
        }

        /// <summary>
        /// Same pattern as the other bucket calls: a signed GET whose parsed body becomes the
        /// response, or the preset failure object.
        /// </summary>
        public void ListBucketsAsync(Action<ListBucketsResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignListBucketsRequest(_credentials, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, GET, new ListBucketsResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// authType is handed to the signer along with the bucket name; the request is a POST with
        /// no body.
        /// </summary>
        public void RequestNewBucketAsync(string bucket, string authType, Action<RequestNewBucketResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignRequestNewBucketRequest(_credentials, bucket, requestTime, out canonicalString, authType);
                DoStringRequestAsync(requestUrl, onComplete, POST, new RequestNewBucketResponse { Error = UnknownError, Success = false }, null);
            });
        }

        public void GetBucketAccessAsync(string bucket, Action<QueryBucketAccessResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignBucketAccessRequest(_credentials, bucket, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, GET, new QueryBucketAccessResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// Reader and writer changes share one response type; adding uses POST and removing uses
        /// DELETE against the same signed URL.
        /// </summary>
        public void AddBucketReaderAsync(string bucket, string readerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignAddOrRemoveBucketReaderRequest(_credentials, bucket, readerKeyId, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, new ModifyBucketAccessResponse { Error = UnknownError, Success = false }, null);
            });
        }

        public void RemoveBucketReaderAsync(string bucket, string readerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignAddOrRemoveBucketReaderRequest(_credentials, bucket, readerKeyId, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, DELETE, new ModifyBucketAccessResponse { Error = UnknownError, Success = false }, null);
            });
        }

        public void AddBucketWriterAsync(string bucket, string writerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignAddOrRemoveBucketWriterRequest(_credentials, bucket, writerKeyId, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, new ModifyBucketAccessResponse { Error = UnknownError, Success = false }, null);
            });
        }

        public void RemoveBucketWriterAsync(string bucket, string writerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignAddOrRemoveBucketWriterRequest(_credentials, bucket, writerKeyId, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, DELETE, new ModifyBucketAccessResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// recursive is encoded by the signer into the signed URL; no body is sent.
        /// </summary>
        public void DeleteBucketAsync(string bucket, bool recursive, Action<DeleteBucketResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignDeleteBucketRequest(_credentials, bucket, recursive, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, DELETE, new DeleteBucketResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// canDeleteBuckets goes into the signed URL of a POST without a body.
        /// </summary>
        public void RequestNewKeyAsync(string keyId, bool canDeleteBuckets, Action<RequestNewKeyResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignRequestKeyRequest(_credentials, keyId, canDeleteBuckets, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, new RequestNewKeyResponse { Error = UnknownError, Success = false }, null);
            });
        }

        /// <summary>
        /// Not signed with the stored credentials: the request time and authToken are joined,
        /// encrypted with XssEncryptor, and the resulting Base64 string is serialized in
        /// RequestFormat as the POST body. The reply is handled as encrypted too; see
        /// DoStringRequestAsync.
        /// </summary>
        public void RequestCredentialsAsync(string authToken, string authType, Action<RequestCredentialsResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                // Example: time 1234 and token abc give "1234|abc" before encryption.
                var line = requestTime + "|" + authToken;
                var encrypted = XssEncryptor.Encrypt(line);
                var postBody = Encode(encrypted);

                var requestUrl = String.Format("credentials/{0}", authType);

                DoStringRequestAsync(requestUrl, onComplete, POST, new RequestCredentialsResponse { Error = UnknownError, Success = false }, postBody, false, true);
            });
        }

        /// <summary>
        /// The whole CopyFilesRequest is serialized into the body, while overwrite travels in the
        /// signed URL.
        /// </summary>
        public void CopyFilesAsync(CopyFilesRequest request, bool overwrite, Action<CopyFilesResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignCopyFilesRequest(_credentials, overwrite, requestTime, out canonicalString);
                var postBody = Encode(request);

                DoStringRequestAsync(requestUrl, onComplete, POST, new CopyFilesResponse { Error = UnknownError, Success = false }, postBody, false, false);
            });
        }

        /// <summary>
        /// Gets the current server time in UTC, as a Windows file time
        /// </summary>
        /// <param name="onComplete"></param>
        public void GetServerTimeUtcAsync(Action<long> onComplete)
        {
            // Local time is captured before any request, so the offset compares the server clock
            // with the moment of asking.
            var utcNow = DateTime.UtcNow;
            // _serverTimeOffset is static and MinValue marks it as unset, so the server is asked
            // only once per process; later calls reuse the stored offset.
            if (_serverTimeOffset == TimeSpan.MinValue)
            {
                // If the time request fails, the default is the current local file time, so the
                // stored offset is about zero and is never retried. Example: a server 5 s ahead
                // gives an offset of +5 s, and every later request time is local now plus 5 s.
                DoStringRequestAsync("time", (long serverTimeUtc) =>
                {
                    _serverTimeOffset = DateTime.FromFileTimeUtc(serverTimeUtc) - utcNow;
                    CompleteGetServerTimeAsync(utcNow, onComplete);
                }, GET, DateTime.UtcNow.ToFileTimeUtc());
            }
            else
            {
                CompleteGetServerTimeAsync(utcNow, onComplete);
            }
        }

        /// <summary>
        /// Sent without a signature or a request time; authType travels as a query parameter.
        /// </summary>
        public void AliveAsync(string authType, Action<AliveResponse> onComplete)
        {
            var requestUrl = string.Format("alive?authType={0}", authType);
            DoStringRequestAsync(requestUrl, onComplete, GET, new AliveResponse { Error = UnknownError, Success = false }, null);
        }

        /// <summary>
        /// One worker step: read the chunk, upload it, then either continue with the next queued
        /// index or, if the queue is empty, check whether every chunk has succeeded. A failed chunk
        /// is put back on the queue, so this worker or another retries it until it succeeds.
        /// </summary>
        private void UploadChunkAsync(InitUploadResponse initUploadResponse, object sync, Queue<int> remainingChunks, int chunk,
            Stream stream, Action onComplete, Action onIncrement, Func<int> totalUploaded)
        {
            byte[] data;
            // Seek and read on the shared stream must not interleave with another worker's, so
            // both happen under sync.
            lock (sync)
            {
                data = ReadChunk(stream, chunk, initUploadResponse.ChunkSize);
            }

            UploadChunkAsync(initUploadResponse.Token, chunk, data, (response) =>
                {
                    // A null response counts as a failure, the same as Success false.
                    if (response != null && response.Success)
                    {
                        onIncrement();
                        if (PutFileProgress != null)
                        {
                            PutFileProgress(this, new PutFileProgressEventArgs(initUploadResponse.TotalChunks, totalUploaded()));
                        }
                    }
                    else
                    {
                        lock (sync)
                        {
                            remainingChunks.Enqueue(chunk);
                        }
                    }

                    // -1 marks an empty queue, since chunk indexes start at 0.
                    var next = -1;
                    lock (sync)
                    {
                        if (remainingChunks.Count > 0)
                        {
                            next = remainingChunks.Dequeue();
                        }
                    }
                    if (next >= 0)
                    {
                        UploadChunkAsync(initUploadResponse, sync, remainingChunks, next, stream,
                            onComplete, onIncrement, totalUploaded);
                    }
                    else if (totalUploaded() == initUploadResponse.TotalChunks)
                    {
                        // all done
                        if (onComplete != null)
                        {
                            // A worker finalizes only if it finds the queue empty after the count
                            // has reached TotalChunks; workers that run out of work earlier simply
                            // stop.
                            onComplete();
                        }
                    }
                }, new UploadChunkResponse { Success = false });
        }

        /// <summary>
        /// Reads a chunk by its absolute offset, chunk*chunkSize; the cast to long keeps, for
        /// example, chunk 3000 of 1,048,576 bytes (offset 3,145,728,000) from overflowing int.
        /// </summary>
        private static byte[] ReadChunk(Stream stream, int chunk, int chunkSize)
        {
            var buf = new byte[chunkSize];
            stream.Seek((long)chunk * chunkSize, SeekOrigin.Begin);
            var read = stream.Read(buf, 0, buf.Length);
            // Copying through a MemoryStream trims buf to the bytes actually read, so the last
            // chunk is usually shorter than chunkSize.
            var mem = new MemoryStream();
            mem.Write(buf, 0, read);
            mem.Position = 0;
            return mem.ToArray();
        }

        /// <summary>
        /// Announces the upload with its total size; the reply supplies the Token, TotalChunks and
        /// ChunkSize used by every later step.
        /// </summary>
        private void InitUploadAsync(string bucket, string path, long size, Action<InitUploadResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignInitUploadRequest(_credentials, bucket, ref path, size, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, new InitUploadResponse { Error = UnknownError, Success = false }, null);
            });
        }

        private void UploadChunkAsync(string token, int chunk, byte[] data, Action<UploadChunkResponse> onComplete, UploadChunkResponse @default)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignUploadChunkRequest(_credentials, token, chunk, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, @default, data, true);
            });
        }

        /// <summary>
        /// The signed POST names only the upload token; the server's reply becomes the final
        /// UploadCompleteResponse.
        /// </summary>
        private void UploadCompleteAsync(string token, Action<UploadCompleteResponse> onComplete)
        {
            GetServerTimeUtcAsync((requestTime) =>
            {
                string canonicalString;
                var requestUrl = XssRequestSigner.SignUploadCompleteRequest(_credentials, token, requestTime, out canonicalString);
                DoStringRequestAsync(requestUrl, onComplete, POST, new UploadCompleteResponse { Error = UnknownError, Success = false}, null);
            });
        }

        /// <summary>
        /// Deserializes with the client's current ResponseFormat.
        /// </summary>
        private T Parse<T>(string str, T @default)
        {
            return Parse(str, @default, ResponseFormat);
        }

        private static T Parse<T>(string str, T @default, DataFormat format)
        {
            try
            {
                if (String.IsNullOrEmpty(str)) return @default;
                if (format == DataFormat.Json)
                {
                    var bytes = new MemoryStream(Encoding.UTF8.GetBytes(str));
                    var serializer = new DataContractJsonSerializer(typeof(T));

                    return (T)serializer.ReadObject(bytes);
                }
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    var sr = new StringReader(str);
                    var reader = XmlReader.Create(sr);
                    return (T)serializer.ReadObject(reader);
                }
            }
            catch (Exception)
            {
                return @default;
            }
        }

        /// <summary>
        /// Serializes obj in RequestFormat for a POST body; the else branch treats every format
        /// other than Json as XML.
        /// </summary>
        private byte[] Encode<T>(T obj)
        {
            byte[] bytes;
            if (RequestFormat == DataFormat.Json)
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, obj);
                    // MemoryStream.ToArray still works after Close, so the buffer is read once the
                    // serializer has finished.
                    stream.Close();
                    bytes = stream.ToArray();
                }
            }
            else {
                var serializer = new DataContractSerializer(typeof(T));
                var stream = new MemoryStream();
                try
                {
                    serializer.WriteObject(stream, obj);
                    stream.Close();
                    bytes = stream.ToArray();
                }
                finally
                {
                    if (stream != null)
                        stream.Dispose();
                }
            }
            return bytes;
        }

        /// <summary>
        /// Difference between the server and local UTC clocks, shared by every client instance;
        /// TimeSpan.MinValue means not yet measured.
        /// </summary>
        private static TimeSpan _serverTimeOffset = TimeSpan.MinValue;

        /// <summary>
        /// Shifts the local time captured before the request into server time and returns it as a
        /// Windows file time (100-ns ticks since 1601 UTC).
        /// </summary>
        private static void CompleteGetServerTimeAsync(DateTime utcNow, Action<long> onComplete)
        {
            if (onComplete != null)
            {
                onComplete((utcNow + _serverTimeOffset).ToFileTimeUtc());
            }
        }

        private void DoStringRequestAsync<T>(string url, Action<T> onComplete, string method, T @default, byte[] postBody = null, bool isOctetStream = false, bool isEncrypted = false)
        {
            DownloadStringAsync(url, (str) =>
                {
                    T obj;
                    if (isEncrypted && !string.IsNullOrEmpty(str))
                    {
                        // The ciphertext arrives wrapped as a serialized string, so it is
                        // unwrapped before decryption; a failed unwrap gives an empty string.
                        str = Parse(str, string.Empty);                        
                        str = XssEncryptor.Decrypt(str);

                        // it is encrypted, and always in JSON format
                        obj = Parse(str, @default, DataFormat.Json);
                    }
                    else
                    {                      
                        obj = Parse(str, @default);
                    }

                    if (onComplete != null)
                    {
                        onComplete(obj);
                    }
                }, method, postBody, isOctetStream);
        }

        /// <summary>
        /// Builds the HttpWebRequest from _baseUri and url and sets headers: Accept only for JSON
        /// responses, octet-stream for chunk data, otherwise a JSON or XML content type for POSTs.
        /// POSTs write the body, if any, before asking for the response. A failure while writing
        /// reports an empty string, which DoStringRequestAsync turns into the default.
        /// </summary>
        private void DownloadStringAsync(string url, Action<string> onComplete, string method, byte[] postBody, bool isOctetStream)
        {
            var request = CreateWebRequest(_baseUri + "/" + url);
            request.Method = method;
            if (ResponseFormat == DataFormat.Json)
            {
                request.Accept = "application/json";
            }

            if (isOctetStream)
            {
                request.ContentType = "application/octet-stream";
            }
            else if (method == POST)
            {
                // A RequestFormat other than Json or Xml leaves ContentType unset.
                switch (RequestFormat)
                {
                    case DataFormat.Json:
                        request.ContentType = "application/json; charset=utf-8";
                        break;
                    case DataFormat.Xml:
                        request.ContentType = "application/xml; charset=utf-8";
                        break;
                }
            }

            if (request.Method == POST)
            {
                request.BeginGetRequestStream((ar) =>
                {
                    try
                    {
                        var stream = request.EndGetRequestStream(ar);
                        if (postBody != null)
                        {
                            stream.Write(postBody, 0, postBody.Length);
                        }
                        // Closing the request stream completes the body before the response is
                        // requested.
                        stream.Close();
                        DoBeginGetResponse(request, onComplete);
                    }
                    catch (Exception)
                    {
                        if (onComplete != null)
                        {
                            onComplete(String.Empty);
                        }
                    }
                }, null);
            }
            else
            {
                DoBeginGetResponse(request, onComplete);
            }
        }

        /// <summary>
        /// Reads the whole response as text. EndGetResponse throws for error status codes as well
        /// as network failures, so the body of an error reply is never parsed, and the caller gets
        /// an empty string instead.
        /// </summary>
        private static void DoBeginGetResponse(HttpWebRequest request, Action<string> onComplete)
        {
            request.BeginGetResponse(ar =>
            {
                try
                {
                    string str;
                    using (var response = (HttpWebResponse)request.EndGetResponse(ar))
                    using (var resStream = response.GetResponseStream())
                    using (var reader = new StreamReader(resStream))
                    {
                        str = reader.ReadToEnd();
                    }

                    if (onComplete != null)
                    {
                        onComplete(str);
                    }
                }
                catch (Exception)
                {
                    if (onComplete != null)
                    {
                        onComplete(String.Empty);
                    }
                }
            }, null);
        }

        /// <summary>
        /// Like DoBeginGetResponse, but it hands over the open response stream instead of reading
        /// it, or null on any failure; neither the response nor the stream is disposed here.
        /// </summary>
        private void DownloadDataAsync(string url, Action<Stream> onComplete, string method)
        {
            var request = CreateWebRequest(_baseUri + "/" + url);
            request.Method = method;
            request.BeginGetResponse(ar =>
                {
                    Stream resultStream;
                    try
                    {
                        var response = (HttpWebResponse)request.EndGetResponse(ar);
                        resultStream = response.GetResponseStream();
                    }
                    catch (Exception)
                    {
                        resultStream = null;
                    }

                    if (onComplete != null)
                    {
                        onComplete(resultStream);
                    }
                }, null);
        }

        /// <summary>
        /// Factory used for every request; as a public static field, replacing it changes how all
        /// client instances create requests.
        /// </summary>
        public static Func<string, HttpWebRequest> CreateWebRequest = (uri) => (HttpWebRequest)WebRequest.Create(uri);
    }
}
