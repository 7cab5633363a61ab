using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace Xss.Busi
{
    /// <summary>
    /// The only class your application needs to use to interact with the Xact Storage Service
    /// </summary>
    public class XactStorageServiceClient : VelroFenStorageServiceClient
    {

        #region Private Fields


        private static Func<string, HttpWebRequest> _createWebRequest;
        private readonly string _baseUri;

        /// <summary>
        /// The size threshold in bytes above which PutFile switches to chunked upload.
        /// </summary>
        private const long THREE_MEGABYTES = 2097152;
        private const string GET = "GET";
        private const string POST = "POST";
        private const string DELETE = "DELETE";
        /// <summary>
        /// Read timeout in milliseconds for response body streams, used when Timeout is null.
        /// </summary>
        private const int DEFAULT_READ_TIMEOUT = 30000; // 30 seconds

        /// <summary>
        /// Must stay at 1 or more, which the setter enforces.
        /// </summary>
        private int _simultaneousChunksToUpload = 1;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after each chunk of a chunked upload has been sent
        /// </summary>
        public event EventHandler<PutFileProgressEventArgs> PutFileProgress;

        /// <summary>
        /// Raised after each block of a file download has been written to the destination
        /// </summary>
        public event EventHandler<DownloadFileProgressEventArgs> DownloadFileProgress;

        #endregion

        #region Public Properties


        /// <summary>
        /// Overridable method to create a new web request; assign to this property to provide an alternate web request object, certificate, proxy, etc
        /// </summary>
        public static Func<string, HttpWebRequest> CreateWebRequest
        {
            // Falls back to the default factory when none is assigned. Because the field is
            // static, an assigned factory affects every client instance in the process.
            get { return _createWebRequest ?? DefaultCreateWebRequest; }
            set { _createWebRequest = value; }
        }

        /// <summary>
        /// ID used when uploading and downloading files with streaming support
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Client API Credentials
        /// </summary>
        public XssCredentials Credentials { get; }

        /// <summary>
        /// A few firewall or proxy setups do not support DELETE. Sets this to true to use POST instead of DELETE
        /// </summary>
        public bool UsePostInsteadOfDelete { get; set; }

        /// <summary>
        /// Optional value to set the request timeout, in milliseconds
        /// </summary>
        public int? Timeout { get; set; }

        /// <summary>
        /// The number of chunks to upload at one time. Higher numbers mean faster uploads, but more server resources
        /// Default is 1
        /// </summary>
        public int SimultaneousChunksToUpload
        {
            get => _simultaneousChunksToUpload;
            set
            {
                // Zero or negative values are rejected so there is always at least one chunk in
                // flight.
                if (value < 1)
                {
                    throw new ArgumentException("SimultaneousChunksToUpload must be at least 1");
                }
                _simultaneousChunksToUpload = value;
            }
        }

        /// <summary>
        /// The deserialization format to use when parsing the response from the service
        /// </summary>
        public DataFormat ResponseFormat { get; set; } = DataFormat.Json;


        /// <summary>
        /// The serialization format to use when encoding the request to the service
        /// </summary>
        public DataFormat RequestFormat { get; set; } = DataFormat.Json;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to use a custom, self-hosted instance of the XSS
        /// </summary>
        /// <param name="credentials">API Credentials</param>
        /// <param name="serviceUri">URL for the XSS</param>
        public XactStorageServiceClient(XssCredentials credentials, string serviceUri)
        {
            Credentials = credentials;
            _baseUri = serviceUri;

            // Each client gets a random ClientId, sent as a header on every request.
            ClientId = StringUtils.GenerateRandomId();

        }

        #endregion

        #region Public Methods

        #region Async Methods

        /// <summary>
        /// Gets the raw binary data of many files, providing the data stream mechanism for each file. Useful for TCP connections.
        /// </summary>
        /// <param name="request">The bulk download request to send to the service</param>
        /// <param name="createStream">A delegate that will provide an output stream for each file</param>
        /// <param name="fileDownloadComplete">Optional delegate invoked at the completion of each file.</param>
        /// <returns>Success or error tuplet indicating whether the request was successful</returns>
        public async Task<SuccessErrorTuplet> BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathAsyncDelegate createStream, FileDownloadCompleteDelegate fileDownloadComplete)
        {
            // The queue is built before the request is encoded, so the body sent to the server and
            // the local order of paths both come from the same normalized list.
            Queue<string> paths = GetBulkDownloadRequestQueue(request);
            // The list of paths travels in the POST body. The signer also receives the whole
            // request, since it signs against it.
            var data = await DoSignedDataDownloadAsync(POST, Encode(request), requestTime => XssRequestSigner.SignBulkDownloadRequest(Credentials, request, requestTime)).ConfigureAwait(false);

            if (!data.Success)
            {
                return new SuccessErrorTuplet(false, data.Error);
            }

            Stream stream = data.Object;
            // The response stream is read frame by frame against the path queue and disposed when
            // done.
            return await DownloadFromBulkResponseAsync(request.Bucket, paths, createStream, fileDownloadComplete, stream).ConfigureAwait(false);
        }


        /// <summary>
        /// Download a file from the XSS
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <param name="destination">Output stream for the file result</param>
        /// <returns>Success or error tuplet indicating whether the request was successful</returns>
        public async Task<SuccessErrorTuplet> DownloadFileToAsync(string bucket, string path, Stream destination)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            // The length is fetched first, so a missing file fails before any body download
            // starts. This costs an extra signed round trip.
            var lengthResponse = await GetFileLengthAsync(bucket, path).ConfigureAwait(false);
            GetFileLengthResponse lengthData = lengthResponse;
            string error = lengthData.Error;

            if (!lengthData.Success)
            {
                return new SuccessErrorTuplet(false, error);
            }

            long fileLength = lengthData.FileLength;


            var streamResult = await GetFileStreamAsync(bucket, path).ConfigureAwait(false);

            // The body is copied to the caller's destination, which is not disposed here.
            return DownloadToDestinationWithFileStreamResponse(streamResult, destination, fileLength);
        }


        /// <summary>
        /// Gets the output stream for the requested file
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <returns>Success, error, Object tuplet, where Object is the file output stream</returns>
        public async Task<SuccessErrorObjectTriplet<Stream>> GetFileStreamAsync(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            return await DoSignedDataDownloadAsync(GET, null, requestTime => XssRequestSigner.SignGetOrDeleteFileRequest(Credentials, bucket, path, requestTime)).ConfigureAwait(false);
        }


        /// <summary>
        /// Get the length in bytes for the requested file
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <returns>File length response</returns>
        public async Task<GetFileLengthResponse> GetFileLengthAsync(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            return await DoSignedStringRequestAsync<GetFileLengthResponse>(GET, requestTime => XssRequestSigner.SignGetFileLengthRequest(Credentials, bucket, path, requestTime)).ConfigureAwait(false);
        }


        /// <summary>
        /// Delete a file from the XSS
        /// </summary>
        /// <param name="bucket">Bucket to delete the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <returns>Delete file response</returns>
        public async Task<DeleteFileResponse> DeleteFileAsync(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            // DELETE can be replaced by POST. The two methods use different signing calls, so the
            // method and the signer must be chosen from the same flag.
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            // The flag is read again inside the lambda. Changing it between the two reads would
            // mix the method and the signature.
            return await DoSignedStringRequestAsync<DeleteFileResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignDeleteFilePostRequest(Credentials, bucket, path, requestTime) : XssRequestSigner.SignGetOrDeleteFileRequest(Credentials, bucket, path, requestTime)).ConfigureAwait(false);
        }


        /// <summary>
        /// Upload a file to the Xact Storage Service
        /// </summary>
        /// <param name="bucket">Bucket to upload the file to</param>
        /// <param name="path">Destination path within the bucket</param>
        /// <param name="stream">Input stream to the file to copy to the Xact Storage Service</param>
        /// <returns>Upload complete response</returns>
        public async Task<UploadCompleteResponse> PutFileAsync(string bucket, string path, Stream stream)
        {
            // Files longer than 2097152 bytes go through the chunked path. A file of exactly
            // 2097152 bytes still goes in one request. Reading Length requires a stream that knows
            // its length.
            if (stream.Length > THREE_MEGABYTES)
            {
                return await PutFileChunkedAsync(bucket, path, stream).ConfigureAwait(false);
            }

            // Backslashes become forward slashes before signing, so the signed path and the server
            // path match.
            path = StringUtils.ConvertBackslashToSlash(path);
            // Single-request upload. The body is sent as application/octet-stream, the response is
            // not encrypted, and the last true allows chunked transfer encoding without buffering
            // the body in memory.
            return await DoSignedStringRequestAsync<UploadCompleteResponse>(
              POST, true, false, 
              requestTime => XssRequestSigner.SignUploadFileRequest(Credentials, bucket, path, requestTime), 
              requestTime => stream, 
              true).ConfigureAwait(false);
        }


        /// <summary>
        /// Upload a large file to to the Xact Storage Service
        /// </summary>
        /// <param name="bucket">Bucket to upload the file to</param>
        /// <param name="path">Destination path within the bucket</param>
        /// <param name="stream">Input stream to the file to copy to the Xact Storage Service</param>
        /// <returns>Upload complete response</returns>
        public async Task<UploadCompleteResponse> PutFileChunkedAsync(string bucket, string path, Stream stream)
        {
            UploadCompleteResponse response = new UploadCompleteResponse();
            InitUploadResponse initUploadResponse = await InitUploadAsync(bucket, path, stream.Length).ConfigureAwait(false);

            if (initUploadResponse.Success)
            {
                // Chunks go one at a time in index order, each waiting for the previous one to be
                // accepted. TotalChunks and ChunkSize come from the server's init response, not
                // from local arithmetic.
                for (int i = 0; i < initUploadResponse.TotalChunks; i++)
                {
                    // Each chunk is read from its absolute offset, so the caller's stream position
                    // is moved and is not restored.
                    Stream chunkData = await ReadChunkAsync(stream, i, initUploadResponse.ChunkSize).ConfigureAwait(false);
                    UploadChunkResponse uploadChunkResponse = await UploadChunkAsync(initUploadResponse.Token, i, chunkData).ConfigureAwait(false);

                    // The first failed chunk stops the upload, and UploadComplete is never sent
                    // for the token.
                    if (!uploadChunkResponse.Success)
                    {
                        response.Success = false;
                        response.Error = uploadChunkResponse.Error;
                        return response;
                    }

                    // Progress counts chunks done so far as i + 1 out of TotalChunks. For example,
                    // 3 of 7 after the third chunk.
                    PutFileProgress?.Invoke(this, new PutFileProgressEventArgs(initUploadResponse.TotalChunks, i + 1));
                }

                // Completion is requested only after every chunk has succeeded. Its response
                // becomes the result of the whole upload.
                response = await UploadCompleteAsync(initUploadResponse.Token).ConfigureAwait(false);
            }
            else
            {
                response.Success = false;
                response.Error = initUploadResponse.Error;
            }

            return response;
        }

        /// <summary>
        /// Tells you which buckets are accessible with the current API Key
        /// </summary>
        /// <returns>List of buckets</returns>
        public async Task<ListBucketsResponse> ListBucketsAsync()
        {
            return await DoSignedStringRequestAsync<ListBucketsResponse>(GET, requestTime => XssRequestSigner.SignListBucketsRequest(Credentials, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Request a new bucket to be created; also sets this credential's key it as the reader, writer, and owner of the new bucket
        /// </summary>
        /// <param name="bucket">Requested name of the new bucket</param>
        /// <param name="authType">Authentication type, like Active Directory or LDAP</param>
        /// <returns>Request new bucket response</returns>
        public async Task<RequestNewBucketResponse> RequestNewBucketAsync(string bucket, string authType)
        {
            return await DoSignedStringRequestAsync<RequestNewBucketResponse>(POST, requestTime => XssRequestSigner.SignRequestNewBucketRequest(Credentials, bucket, requestTime, authType)).ConfigureAwait(false);
        }

        /// <summary>
        /// Query the access lists for the bucket; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <returns>Query bucket access response</returns>
        public async Task<QueryBucketAccessResponse> GetBucketAccessAsync(string bucket)
        {
            return await DoSignedStringRequestAsync<QueryBucketAccessResponse>(GET, requestTime => XssRequestSigner.SignBucketAccessRequest(Credentials, bucket, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds a reader to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="readerKeyId">Which API Key to add as a reader</param>
        /// <returns>Modify bucket access response</returns>
        public async Task<ModifyBucketAccessResponse> AddBucketReaderAsync(string bucket, string readerKeyId)
        {
            return await DoSignedStringRequestAsync<ModifyBucketAccessResponse>(POST, requestTime => XssRequestSigner.SignAddOrRemoveBucketReaderRequest(Credentials, bucket, readerKeyId, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes a reader from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="readerKeyId">Which API Key to remove as a reader</param>
        /// <returns>Modify bucket access response</returns>
        public async Task<ModifyBucketAccessResponse> RemoveBucketReaderAsync(string bucket, string readerKeyId)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return await DoSignedStringRequestAsync<ModifyBucketAccessResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignRemoveBucketReaderPostRequest(Credentials, bucket, readerKeyId, requestTime) : XssRequestSigner.SignAddOrRemoveBucketReaderRequest(Credentials, bucket, readerKeyId, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds a writer to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="writerKeyId">Which API Key to add as a writer</param>
        /// <returns>Modify bucket access response</returns>
        public async Task<ModifyBucketAccessResponse> AddBucketWriterAsync(string bucket, string writerKeyId)
        {
            return await DoSignedStringRequestAsync<ModifyBucketAccessResponse>(POST, requestTime => XssRequestSigner.SignAddOrRemoveBucketWriterRequest(Credentials, bucket, writerKeyId, requestTime)).ConfigureAwait(false);
        }


        /// <summary>
        /// Removes a writer from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="writerKeyId">Which API Key to source a writer</param>
        /// <returns>Modify bucket access response</returns>
        public async Task<ModifyBucketAccessResponse> RemoveBucketWriterAsync(string bucket, string writerKeyId)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return await DoSignedStringRequestAsync<ModifyBucketAccessResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignRemoveBucketWriterPostRequest(Credentials, bucket, writerKeyId, requestTime) : XssRequestSigner.SignAddOrRemoveBucketWriterRequest(Credentials, bucket, writerKeyId, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Delete a bucket, and optionally delete its contents
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="recursive">Whether to delete all the files in the bucket first; if this is false and the bucket is not empty, you'll get an error</param>
        /// <returns>Delete bucket response</returns>
        public async Task<DeleteBucketResponse> DeleteBucketAsync(string bucket, bool recursive)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            // The same signer is used for both POST and DELETE here. Only the HTTP method changes.
            return await DoSignedStringRequestAsync<DeleteBucketResponse>(method, requestTime => XssRequestSigner.SignDeleteBucketRequest(Credentials, bucket, recursive, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Request a new API Key; this is different than the API Credentials; this function is to add others to your bucket
        /// </summary>
        /// <param name="keyId">Requested API Key</param>
        /// <param name="canDeleteBuckets">True if the new API key can delete buckets</param>
        /// <returns></returns>
        public async Task<RequestNewKeyResponse> RequestNewKeyAsync(string keyId, bool canDeleteBuckets)
        {
            return await DoSignedStringRequestAsync<RequestNewKeyResponse>(POST, requestTime => XssRequestSigner.SignRequestKeyRequest(Credentials, keyId, canDeleteBuckets, requestTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// Request credentials from the server; a sample request you may want to use instead of using hard-coded credentials
        /// </summary>
        /// <param name="authToken">Authentication token</param>
        /// <param name="authType">Authentication type, like Active Directory, Basic, or hardcoded</param>
        /// <returns></returns>
        public async Task<RequestCredentialsResponse> RequestCredentialsAsync(string authToken, string authType)
        {
            // Unsigned: the URL is just credentials/authType. The body is an encrypted
            // "time|token" string encoded in RequestFormat, and the reply comes back encrypted.
            return await DoSignedStringRequestAsync<RequestCredentialsResponse>(POST, false, true, requestTime => $"credentials/{authType}", requestTime => 
            {
                // The token is prefixed with the server time and a '|', for example
                // "1700000000000|abc", before encryption.
                string tokenWrapper = XssEncryptor.Encrypt(requestTime + "|" + authToken);
                return Encode(tokenWrapper);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Copy one or more files from one bucket to another
        /// </summary>
        /// <param name="request">Copy files request that includes the bucket and paths to copy</param>
        /// <param name="overwrite">If true, will overwrite files in the destination bucket</param>
        /// <returns>Copy files response</returns>
        public async Task<CopyFilesResponse> CopyFilesAsync(CopyFilesRequest request, bool overwrite)
        {
            // The request object is sent as the body in RequestFormat. The overwrite flag goes
            // into the signed URL.
            return await DoSignedStringRequestAsync<CopyFilesResponse>(POST, false, false, requestTime => XssRequestSigner.SignCopyFilesRequest(Credentials, overwrite, requestTime), requestTime => Encode(request)).ConfigureAwait(false);
        }

        /// <summary>
        /// Get the server's time in Unix milliseconds, to sync with the client
        /// </summary>
        /// <returns>Success, error, object tuplet where Object is the time in Unix milliseconds</returns>
        public async Task<SuccessErrorObjectTriplet<long>> GetServerTimeUtcAsync()
        {
            // The time request is unsigned, since signing itself needs this value.
            var response = await DownloadStringAsync("time", GET, null, false, false).ConfigureAwait(false);
            SuccessErrorObjectTriplet<string> stringData = response;
            return HandleGetServerTimeResponse(stringData, "time");
        }

        /// <summary>
        /// Checks to see if the server is alive and running, checks that the shared secret is correct, and checks that the server can contact its configured LDAP server
        /// </summary>
        /// <param name="authType">Authentication type, like Active Directory</param>
        /// <returns>Alive response</returns>
        public async Task<AliveResponse> AliveAsync(string authType)
        {
            // The authType is put into the query without URL-escaping, so it should contain only
            // URL-safe characters.
            string url = $"alive?authType={authType}";
            return await DoStringRequestAsync<AliveResponse>(url, GET).ConfigureAwait(false);
        }

        #endregion

        #region Callback Methods

        /// <summary>
        /// Gets the raw binary data of many files, providing the data stream mechanism for each file. Useful for TCP connections.
        /// </summary>
        /// <param name="request">The bulk download request to send to the service</param>
        /// <param name="createStream">A delegate that will provide an output stream for each file</param>
        /// <param name="fileDownloadComplete">Optional delegate invoked at the completion of each file.</param>
        public void BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream, FileDownloadCompleteDelegate fileDownloadComplete, Action<bool> onComplete)
        {
            // The error text is dropped. Only the success flag reaches onComplete.
            BulkDownloadAsync(request, createStream, fileDownloadComplete, (success, error) => onComplete?.Invoke(success));
        }


        /// <summary>
        /// Gets the raw binary data of many files, providing the data stream mechanism for each file. Useful for TCP connections.
        /// </summary>
        /// <param name="request">The bulk download request to send to the service</param>
        /// <param name="createStream">A delegate that will provide an output stream for each file</param>
        /// <param name="fileDownloadComplete">Optional delegate invoked at the completion of each file. </param>
        public void BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream, FileDownloadCompleteDelegate fileDownloadComplete, Action<bool, string> onComplete)
        {
            // The synchronous stream factory is wrapped in an already-completed task so the async
            // bulk path can be reused.
            CreateStreamFromBucketAndPathAsyncDelegate createStreamAsync = (bkt, path, length) => TaskEx.FromResult<Stream>(createStream(bkt, path, length));

            BulkDownloadAsync(request, createStreamAsync, fileDownloadComplete)
                .ContinueWith(task =>
                {
                    // A faulted download, for example a length line that fails to parse, is reported
                    // through onComplete as a failure.
                    if (task.IsFaulted)
                    {
                        onComplete?.Invoke(false, task.Exception.GetBaseException().Message);
                        return;
                    }
                    var result = task.Result;
                    onComplete?.Invoke(result.Success, result.Error);
                });
        }

        /// <summary>
        /// Download a file from the XSS
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <param name="destination">Output stream for the file result</param>
        public void DownloadFileToAsync(string bucket, string path, Stream destination, Action<bool> onComplete)
        {
            DownloadFileToAsync(bucket, path, destination, (success, error) => onComplete?.Invoke(success));
        }

        /// <summary>
        /// Download a file from the XSS
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        /// <param name="destination">Output stream for the file result</param>
        public void DownloadFileToAsync(string bucket, string path, Stream destination, Action<bool, string> onComplete)
        {
            DownloadFileToAsync(bucket, path, destination)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result.Success, result.Error);
                });
        }

        /// <summary>
        /// Gets the output stream for the requested file
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        public void GetFileStreamAsync(string bucket, string path, Action<Stream> onComplete)
        {
            GetFileStreamAsync(bucket, path, (success, error, stream) => onComplete?.Invoke(stream));
        }


        /// <summary>
        /// Gets the output stream for the requested file
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        public void GetFileStreamAsync(string bucket, string path, Action<bool, string, Stream> onComplete)
        {
            GetFileStreamAsync(bucket, path)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result.Success, result.Error, result.Object);
                });
        }


        /// <summary>
        /// Get the length in bytes for the requested file
        /// </summary>
        /// <param name="bucket">Bucket to download the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        public void GetFileLengthAsync(string bucket, string path, Action<GetFileLengthResponse> onComplete)
        {
            GetFileLengthAsync(bucket, path)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }
        /// <summary>
        /// Delete a file from the XSS
        /// </summary>
        /// <param name="bucket">Bucket to delete the file from</param>
        /// <param name="path">Path within a bucket, similar to a unix file path</param>
        public void DeleteFileAsync(string bucket, string path, Action<DeleteFileResponse> onComplete)
        {
            DeleteFileAsync(bucket, path)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Upload a file to the Xact Storage Service
        /// </summary>
        /// <param name="bucket">Bucket to upload the file to</param>
        /// <param name="path">Destination path within the bucket</param>
        /// <param name="stream">Input stream to the file to copy to the Xact Storage Service</param>
        public void PutFileAsync(string bucket, string path, Stream stream, Action<UploadCompleteResponse> onComplete)
        {
            PutFileAsync(bucket, path, stream)
              .ContinueWith(task =>
              {
                  var result = task.Result;
                  onComplete?.Invoke(result);
              });
        }


        /// <summary>
        /// Upload a large file to to the Xact Storage Service
        /// </summary>
        /// <param name="bucket">Bucket to upload the file to</param>
        /// <param name="path">Destination path within the bucket</param>
        /// <param name="stream">Input stream to the file to copy to the Xact Storage Service</param>
        public void PutFileChunkedAsync(string bucket, string path, Stream stream, Action<UploadCompleteResponse> onComplete)
        {
            PutFileChunkedAsync(bucket, path, stream)
              .ContinueWith(task =>
              {
                  var result = task.Result;
                  onComplete?.Invoke(result);
              });
        }

        /// <summary>
        /// Tells you which buckets are accessible with the current API Key
        /// </summary>
        public void ListBucketsAsync(Action<ListBucketsResponse> onComplete)
        {
            ListBucketsAsync()
              .ContinueWith(task =>
              {
                  var result = task.Result;
                  onComplete?.Invoke(result);
              });
        }


        /// <summary>
        /// Request a new bucket to be created; also sets this credential's key it as the reader, writer, and owner of the new bucket
        /// </summary>
        /// <param name="bucket">Requested name of the new bucket</param>
        /// <param name="authType">Authentication type, like Active Directory or LDAP</param>
        public void RequestNewBucketAsync(string bucket, string authType, Action<RequestNewBucketResponse> onComplete)
        {
            RequestNewBucketAsync(bucket, authType)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Query the access lists for the bucket; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        public void GetBucketAccessAsync(string bucket, Action<QueryBucketAccessResponse> onComplete)
        {
            GetBucketAccessAsync(bucket)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        /// <summary>
        /// Adds a reader to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="readerKeyId">Which API Key to add as a reader</param>
        public void AddBucketReaderAsync(string bucket, string readerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            AddBucketReaderAsync(bucket, readerKeyId)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        /// <summary>
        /// Removes a reader from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="readerKeyId">Which API Key to remove as a reader</param>
        public void RemoveBucketReaderAsync(string bucket, string readerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            RemoveBucketReaderAsync(bucket, readerKeyId)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        /// <summary>
        /// Adds a writer to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="writerKeyId">Which API Key to add as a writer</param>
        public void AddBucketWriterAsync(string bucket, string writerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            AddBucketWriterAsync(bucket, writerKeyId)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Removes a writer from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="writerKeyId">Which API Key to source a writer</param>
        public void RemoveBucketWriterAsync(string bucket, string writerKeyId, Action<ModifyBucketAccessResponse> onComplete)
        {
            RemoveBucketWriterAsync(bucket, writerKeyId)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Delete a bucket, and optionally delete its contents
        /// </summary>
        /// <param name="bucket">Name of the bucket</param>
        /// <param name="recursive">Whether to delete all the files in the bucket first; if this is false and the bucket is not empty, you'll get an error</param>
        public void DeleteBucketAsync(string bucket, bool recursive, Action<DeleteBucketResponse> onComplete)
        {
            DeleteBucketAsync(bucket, recursive)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Request a new API Key; this is different than the API Credentials; this function is to add others to your bucket
        /// </summary>
        /// <param name="keyId">Requested API Key</param>
        /// <param name="canDeleteBuckets">True if the new API key can delete buckets</param>
        public void RequestNewKeyAsync(string keyId, bool canDeleteBuckets, Action<RequestNewKeyResponse> onComplete)
        {
            RequestNewKeyAsync(keyId, canDeleteBuckets)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }


        /// <summary>
        /// Request credentials from the server; a sample request you may want to use instead of using hard-coded credentials
        /// </summary>
        /// <param name="authToken">Authentication token</param>
        /// <param name="authType">Authentication type, like Active Directory, Basic, or hardcoded</param>
        public void RequestCredentialsAsync(string authToken, string authType, Action<RequestCredentialsResponse> onComplete)
        {
            RequestCredentialsAsync(authToken, authType)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        /// <summary>
        /// Copy one or more files from one bucket to another
        /// </summary>
        /// <param name="request">Copy files request that includes the bucket and paths to copy</param>
        /// <param name="overwrite">If true, will overwrite files in the destination bucket</param>
        public void CopyFilesAsync(CopyFilesRequest request, bool overwrite, Action<CopyFilesResponse> onComplete)
        {
            CopyFilesAsync(request, overwrite)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        /// <summary>
        /// Get the server's time in Unix milliseconds, to sync with the client
        /// </summary>
        public void GetServerTimeUtcAsync(Action<long> onComplete)
        {
            // On failure the callback still receives a time, which is 0.
            GetServerTimeUtcAsync((success, error, serverTimeUtc) => onComplete?.Invoke(serverTimeUtc));
        }


        /// <summary>
        /// Get the server's time in Unix milliseconds, to sync with the client
        /// </summary>
        public void GetServerTimeUtcAsync(Action<bool, string, long> onComplete)
        {
            GetServerTimeUtcAsync()
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result.Success, result.Error, result.Object);
                });
        }


        /// <summary>
        /// Checks to see if the server is alive and running, checks that the shared secret is correct, and checks that the server can contact its configured LDAP server
        /// </summary>
        /// <param name="authType">Authentication type, like Active Directory</param>
        public void AliveAsync(string authType, Action<AliveResponse> onComplete)
        {
            AliveAsync(authType)
                .ContinueWith(task =>
                {
                    var result = task.Result;
                    onComplete?.Invoke(result);
                });
        }

        #endregion

        #endregion




        #region Synchronous (blocking) Methods

        /// <summary>
        /// Gets the raw binary data of many files, providing the data stream mechanism for each file. Useful for TCP connections.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="createStream"></param>
        /// <param name="fileDownloadComplete"></param>
        /// <returns></returns>
        public SuccessErrorTuplet BulkDownload(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream, FileDownloadCompleteDelegate fileDownloadComplete)
        {
            // Blocking counterpart of BulkDownloadAsync, with the same order of steps and the same
            // response framing.
            Queue<string> paths = GetBulkDownloadRequestQueue(request);
            var data = DoSignedDataDownload(POST, Encode(request), requestTime => XssRequestSigner.SignBulkDownloadRequest(Credentials, request, requestTime));

            if (!data.Success)
            {
                return new SuccessErrorTuplet(false, data.Error);
            }

            Stream stream = data.Object;

            return DownloadFromBulkResponse(request.Bucket, paths, createStream, fileDownloadComplete, stream);
        }


        /// <summary>
        /// Download a file from the XSS
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public SuccessErrorTuplet DownloadFileTo(string bucket, string path, Stream destination)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            GetFileLengthResponse lengthData = GetFileLength(bucket, path);
            string error = lengthData.Error;

            if (!lengthData.Success)
            {
                return new SuccessErrorTuplet(false, error);
            }

            long fileLength = lengthData.FileLength;


            var streamResult = GetFileStream(bucket, path);

            return DownloadToDestinationWithFileStreamResponse(streamResult, destination, fileLength);
        }

        /// <summary>
        /// Gets the output stream for the requested file
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public SuccessErrorObjectTriplet<Stream> GetFileStream(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            return DoSignedDataDownload(GET, null, requestTime => XssRequestSigner.SignGetOrDeleteFileRequest(Credentials, bucket, path, requestTime));
        }


        /// <summary>
        /// Get the length in bytes for the requested file
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public GetFileLengthResponse GetFileLength(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);

            return DoSignedStringRequest<GetFileLengthResponse>(GET, requestTime => XssRequestSigner.SignGetFileLengthRequest(Credentials, bucket, path, requestTime));
        }


        /// <summary>
        /// Delete a file from the XSS
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public DeleteFileResponse DeleteFile(string bucket, string path)
        {
            path = StringUtils.ConvertBackslashToSlash(path);
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return DoSignedStringRequest<DeleteFileResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignDeleteFilePostRequest(Credentials, bucket, path, requestTime) : XssRequestSigner.SignGetOrDeleteFileRequest(Credentials, bucket, path, requestTime));
        }


        /// <summary>
        /// Upload a file to the Xact Storage Service
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public UploadCompleteResponse PutFile(string bucket, string path, Stream stream)
        {
            // Same 2097152-byte threshold as PutFileAsync. The stream must report its Length.
            if (stream.Length > THREE_MEGABYTES)
            {
                return PutFileChunked(bucket, path, stream);
            }

            path = StringUtils.ConvertBackslashToSlash(path);
            // The body is the caller's stream, copied from its current position.
            return DoSignedStringRequest<UploadCompleteResponse>(POST, true, false, requestTime => XssRequestSigner.SignUploadFileRequest(Credentials, bucket, path, requestTime), requestTime => stream, true);
        }


        /// <summary>
        /// Upload a large file to to the Xact Storage Service
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="path"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public UploadCompleteResponse PutFileChunked(string bucket, string path, Stream stream)
        {
            UploadCompleteResponse response = new UploadCompleteResponse();
            InitUploadResponse initUploadResponse = InitUpload(bucket, path, stream.Length);

            if (initUploadResponse.Success)
            {
                // Sequential, ordered chunk upload. Chunk indexes run from 0 to TotalChunks - 1.
                for (int i = 0; i < initUploadResponse.TotalChunks; i++)
                {
                    Stream chunkData = ReadChunk(stream, i, initUploadResponse.ChunkSize);
                    UploadChunkResponse uploadChunkResponse = UploadChunk(initUploadResponse.Token, i, chunkData);

                    if (!uploadChunkResponse.Success)
                    {
                        response.Success = false;
                        response.Error = uploadChunkResponse.Error;
                        return response;
                    }

                    // Raised after each accepted chunk, never before the first chunk succeeds.
                    PutFileProgress?.Invoke(this, new PutFileProgressEventArgs(initUploadResponse.TotalChunks, i + 1));
                }

                // UploadComplete is sent only when every chunk has gone through.
                response = UploadComplete(initUploadResponse.Token);
            }
            else
            {
                response.Success = false;
                response.Error = initUploadResponse.Error;
            }

            return response;
        }

        /// <summary>
        /// Tells you which buckets are accessible with the current API Key 
        /// </summary>
        /// <returns></returns>
        public ListBucketsResponse ListBuckets()
        {
            return DoSignedStringRequest<ListBucketsResponse>(GET, requestTime => XssRequestSigner.SignListBucketsRequest(Credentials, requestTime));
        }

        /// <summary>
        /// Request a new bucket to be created; also sets this credential's key it as the reader, writer, and owner of the new bucket
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="authType"></param>
        /// <returns></returns>
        public RequestNewBucketResponse RequestNewBucket(string bucket, string authType)
        {
            return DoSignedStringRequest<RequestNewBucketResponse>(POST, requestTime => XssRequestSigner.SignRequestNewBucketRequest(Credentials, bucket, requestTime, authType));
        }

        /// <summary>
        /// Query the access lists for the bucket; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket"></param>
        /// <returns></returns>
        public QueryBucketAccessResponse GetBucketAccess(string bucket)
        {
            return DoSignedStringRequest<QueryBucketAccessResponse>(GET, requestTime => XssRequestSigner.SignBucketAccessRequest(Credentials, bucket, requestTime));
        }

        /// <summary>
        /// Adds a reader to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="readerKeyId"></param>
        /// <returns></returns>
        public ModifyBucketAccessResponse AddBucketReader(string bucket, string readerKeyId)
        {
            return DoSignedStringRequest<ModifyBucketAccessResponse>(POST, requestTime => XssRequestSigner.SignAddOrRemoveBucketReaderRequest(Credentials, bucket, readerKeyId, requestTime));
        }

        /// <summary>
        /// Removes a reader from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="readerKeyId"></param>
        /// <returns></returns>
        public ModifyBucketAccessResponse RemoveBucketReader(string bucket, string readerKeyId)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return DoSignedStringRequest<ModifyBucketAccessResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignRemoveBucketReaderPostRequest(Credentials, bucket, readerKeyId, requestTime) : XssRequestSigner.SignAddOrRemoveBucketReaderRequest(Credentials, bucket, readerKeyId, requestTime));
        }

        /// <summary>
        /// Adds a writer to the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="writerKeyId"></param>
        /// <returns></returns>
        public ModifyBucketAccessResponse AddBucketWriter(string bucket, string writerKeyId)
        {
            return DoSignedStringRequest<ModifyBucketAccessResponse>(POST, requestTime => XssRequestSigner.SignAddOrRemoveBucketWriterRequest(Credentials, bucket, writerKeyId, requestTime));
        }


        /// <summary>
        /// Removes a writer from the bucket access list; only works on buckets owned by the current API Key
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="writerKeyId"></param>
        /// <returns></returns>
        public ModifyBucketAccessResponse RemoveBucketWriter(string bucket, string writerKeyId)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return DoSignedStringRequest<ModifyBucketAccessResponse>(method, requestTime => UsePostInsteadOfDelete ? XssRequestSigner.SignRemoveBucketWriterPostRequest(Credentials, bucket, writerKeyId, requestTime) : XssRequestSigner.SignAddOrRemoveBucketWriterRequest(Credentials, bucket, writerKeyId, requestTime));
        }

        /// <summary>
        /// Delete a bucket, and optionally delete its contents
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public DeleteBucketResponse DeleteBucket(string bucket, bool recursive)
        {
            string method = UsePostInsteadOfDelete ? POST : DELETE;
            return DoSignedStringRequest<DeleteBucketResponse>(method, requestTime => XssRequestSigner.SignDeleteBucketRequest(Credentials, bucket, recursive, requestTime));
        }

        /// <summary>
        /// Request a new API Key; this is different than the API Credentials; this function is to add others to your bucket
        /// </summary>
        /// <param name="keyId"></param>
        /// <param name="canDeleteBuckets"></param>
        /// <returns></returns>
        public RequestNewKeyResponse RequestNewKey(string keyId, bool canDeleteBuckets)
        {
            return DoSignedStringRequest<RequestNewKeyResponse>(POST, requestTime => XssRequestSigner.SignRequestKeyRequest(Credentials, keyId, canDeleteBuckets, requestTime));
        }

        /// <summary>
        /// Request credentials from the server; a sample request you may want to use instead of using hard-coded credentials
        /// </summary>
        /// <param name="authType"></param>
        /// <param name="authToken"></param>
        /// <returns></returns>
        public RequestCredentialsResponse RequestCredentials(string authToken, string authType)
        {
            return DoSignedStringRequest<RequestCredentialsResponse>(POST, false, true, requestTime => $"credentials/{authType}", requestTime =>
            {
                string tokenWrapper = XssEncryptor.Encrypt(requestTime + "|" + authToken);
                return Encode(tokenWrapper);
            });
        }

        /// <summary>
        /// Copy one or more files from one bucket to another
        /// </summary>
        /// <param name="request"></param>
        /// <param name="overwrite"></param>
        /// <returns></returns>
        public CopyFilesResponse CopyFiles(CopyFilesRequest request, bool overwrite)
        {
            return DoSignedStringRequest<CopyFilesResponse>(POST, false, false, requestTime => XssRequestSigner.SignCopyFilesRequest(Credentials, overwrite, requestTime), requestTime => Encode(request));
        }

        /// <summary>
        /// Get the server's time in Unix milliseconds, to sync with the client
        /// </summary>
        /// <returns></returns>
        public SuccessErrorObjectTriplet<long> GetServerTimeUtc()
        {
            SuccessErrorObjectTriplet<string> response = DownloadString("time", GET, null, false, false);
            return HandleGetServerTimeResponse(response, "time");
        }

        /// <summary>
        /// Checks to see if the server is alive and running, checks that the shared secret is correct, and checks that the server can contact its configured LDAP server
        /// </summary>
        /// <param name="authType">The authentication type, like Active Directory, Basic, or Hardcoded</param>
        /// <returns></returns>
        public AliveResponse Alive(string authType)
        {
            string url = $"alive?authType={authType}";
            return DoStringRequest<AliveResponse>(url, GET);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Signs with the server's time, like every other signed call. The path is normalized after
        /// the time fetch but before signing.
        /// </summary>
        private InitUploadResponse InitUpload(string bucket, string path, long size)
        {
            SuccessErrorObjectTriplet<long> timeData = GetServerTimeUtc();

            if (!timeData.Success)
            {
                return Fail<InitUploadResponse>(timeData.Error);
            }

            path = StringUtils.ConvertBackslashToSlash(path);

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignInitUploadRequest(Credentials, bucket, path, size, serverTime, out overrideClientId);

            return DoStringRequest<InitUploadResponse>(url, POST);
        }

        /// <summary>
        /// Each chunk gets its own fresh server time, so a long upload does not sign late chunks
        /// with an old timestamp.
        /// </summary>
        private UploadChunkResponse UploadChunk(string token, int chunk, Stream data)
        {
            SuccessErrorObjectTriplet<long> timeData = GetServerTimeUtc();

            if (!timeData.Success)
            {
                return Fail<UploadChunkResponse>(timeData.Error);
            }

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignUploadChunkRequest(Credentials, token, chunk, serverTime, out overrideClientId);

            // The chunk is sent as an octet-stream body without streaming, so the whole chunk is
            // buffered by HttpWebRequest.
            return DoStringRequest<UploadChunkResponse>(url, POST, data, true);
        }

        /// <summary>
        /// A fresh time signature is taken for the completion call as well.
        /// </summary>
        private UploadCompleteResponse UploadComplete(string token)
        {
            SuccessErrorObjectTriplet<long> timeData = GetServerTimeUtc();

            if (!timeData.Success)
            {
                return Fail<UploadCompleteResponse>(timeData.Error);
            }

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignUploadCompleteRequest(Credentials, token, serverTime, out overrideClientId);

            return DoStringRequest<UploadCompleteResponse>(url, POST);
        }

        /// <summary>
        /// Network, HTTP-status and read failures are all caught and turned into a failed triplet
        /// whose error reads "METHOD url: message". This method never throws for those.
        /// </summary>
        private SuccessErrorObjectTriplet<string> DownloadString(string url, string method, Stream postBody, bool isOctetStream, bool allowStreaming)
        {
            var request = SetUpRequest(url, method, isOctetStream, allowStreaming);

            try
            {
                // A body is written only for POST. For GET and DELETE any postBody is ignored.
                if (request.Method == POST)
                {
                    WritePostBody(request, postBody);
                }

                string result;

                using (WebResponse response = request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            // The response is read as text using StreamReader's default encoding
                            // detection, which is UTF-8 unless a byte order mark says otherwise.
                            result = sr.ReadToEnd();
                        }
                    }
                }

                return new SuccessErrorObjectTriplet<string>(true, string.Empty, result);
            }
            catch (Exception ex)
            {
                return new SuccessErrorObjectTriplet<string>(false, $"{method} {url}: {ex.Message}", string.Empty);
            }
        }

        /// <summary>
        /// Closing the request stream marks the end of the body. A POST with a null body is still
        /// sent, with an empty body.
        /// </summary>
        private static void WritePostBody(HttpWebRequest request, Stream postBody)
        {
            Stream reqStream = request.GetRequestStream();
            postBody?.CopyTo(reqStream);
            reqStream.Close();
        }

        private SuccessErrorObjectTriplet<Stream> DoSignedDataDownload(
          string method, 
          Stream postBody, 
          Func<long, string> sign, 
          bool allowStreaming = false)
        {
            // Every signed call first fetches the server's time, so the signature uses the server
            // clock and not the local one. Each signed request therefore costs two round trips.
            SuccessErrorObjectTriplet<long> timeData = GetServerTimeUtc();

            if (!timeData.Success)
            {
                // On a time failure a fresh empty MemoryStream is returned, so callers never get a
                // null Object.
                return new SuccessErrorObjectTriplet<Stream>(false, timeData.Error, new MemoryStream());
            }

            long currentTimeUtc = timeData.Object;
            // The signer turns the server time into the relative URL, including any query. The
            // body is not part of this step.
            string url = sign.Invoke(currentTimeUtc);
            return DownloadData(url, postBody, method, allowStreaming);
        }

        private T DoSignedStringRequest<T>(string method, Func<long, string> sign, bool allowStreaming = false) where T : BaseXssResponse, new()
        {
            return DoSignedStringRequest<T>(method, false, false, sign, null, allowStreaming);
        }

        private T DoSignedStringRequest<T>(
          string method, 
          bool isOctetStream, 
          bool isEncrypted, 
          Func<long, string> sign, 
          Func<long, Stream> getPostBody,
          bool allowStreaming = false) 
          where T : BaseXssResponse, new()
        {
            // The server time is fetched once and passed both to the signer and to the body
            // factory. Both then use the same timestamp.
            SuccessErrorObjectTriplet<long> timeData = GetServerTimeUtc();

            if (!timeData.Success)
            {
                return Fail<T>(timeData.Error);
            }

            long currentTimeUtc = timeData.Object;
            string url = sign.Invoke(currentTimeUtc);
            // The body is built after signing and with the same time, which RequestCredentials
            // needs for its time-prefixed token. A null getPostBody means no body.
            Stream stream = getPostBody?.Invoke(currentTimeUtc);
            return DoStringRequest<T>(url, method, stream, isOctetStream, isEncrypted, allowStreaming);
        }

        private T DoStringRequest<T>(
          string url, 
          string method, 
          Stream postBody = null, 
          bool isOctetStream = false,
          bool isEncrypted = false, 
          bool allowStreaming = false) 
          where T : BaseXssResponse, new()
        {
            SuccessErrorObjectTriplet<string> response = DownloadString(url, method, postBody, isOctetStream, allowStreaming);
            return DeserializeString<T>(response, isEncrypted, method, url);
        }

        /// <summary>
        /// On success the open response stream is handed to the caller, who must read and dispose
        /// it. On failure an empty MemoryStream is returned in its place.
        /// </summary>
        private SuccessErrorObjectTriplet<Stream> DownloadData(
          string url, 
          Stream postBody, 
          string method, 
          bool allowStreaming)
        {
            var request = SetUpRequest(url, method, false, allowStreaming);
            // SetUpRequest has already set Method. Setting it again here has no further effect.
            request.Method = method;

            if (request.Method == POST)
            {
                WritePostBody(request, postBody);
            }

            bool success = true;
            string error = string.Empty;
            Stream responseStream;

            try
            {
                // The WebResponse is not disposed here, because its stream is returned still open.
                var response = request.GetResponse();
                responseStream = response.GetResponseStream();
            }
            catch (Exception ex)
            {
                success = false;
                error = $"{method} {url}: {ex.Message}";
                (ex as WebException)?.Response?.Close();
                responseStream = new MemoryStream();
            }

            return new SuccessErrorObjectTriplet<Stream>(success, error, responseStream);
        }

        private SuccessErrorTuplet DownloadFromBulkResponse(
          string bucket, 
          Queue<string> paths, 
          CreateStreamFromBucketAndPathDelegate createStream, 
          FileDownloadCompleteDelegate fileDownloadComplete,
          Stream stream)
        {
            // The bulk response is one stream made of a length line followed by that many bytes,
            // repeated once per requested path in request order. It is disposed when the loop ends
            // or returns early.
            using (stream)
            {
                // Paths are walked in the same order they were sent, because the response carries
                // only lengths and no names. Reordering the queue would pair file bodies with the
                // wrong paths.
                foreach (var path in paths)
                {
                    long fileLength = ReadNextFileLength(stream);

                    Stream destination;

                    try
                    {
                        // The caller may return null to decline a file. That ends the whole bulk
                        // download, since the unread body bytes would otherwise be read as the
                        // next length line.
                        destination = createStream(bucket, path, fileLength);

                        if (destination == null)
                        {
                            return new SuccessErrorTuplet(false, "Destination stream is null");
                        }
                    }
                    catch (Exception ex)
                    {
                        return new SuccessErrorTuplet(false, ex.Message);
                    }

                    SuccessErrorTuplet result = DownloadOneFileFromBulkResponse(bucket, path, stream, destination, fileLength, fileDownloadComplete);

                    if (!result.Success)
                    {
                        return result;
                    }
                }
            }

            return new SuccessErrorTuplet(true, string.Empty);
        }

        /// <summary>
        /// Chunk i covers bytes from i*chunkSize up to (i+1)*chunkSize. For example, with chunkSize
        /// 1048576, chunk 3 starts at offset 3145728. The cast to long keeps large offsets from
        /// overflowing int. The stream must be seekable.
        /// </summary>
        private static Stream ReadChunk(Stream stream, int chunk, int chunkSize)
        {
            byte[] buff = new byte[chunkSize];
            stream.Seek((long)chunk * chunkSize, SeekOrigin.Begin);
            // A single Read may return fewer bytes than asked for, and the last chunk is usually
            // short. Only bytesRead bytes are copied, so a short read yields a shorter chunk and
            // no zero padding.
            int bytesRead = stream.Read(buff, 0, buff.Length);

            MemoryStream ms = new MemoryStream();
            ms.Write(buff, 0, bytesRead);
            // The position is reset so the upload copies the chunk from its first byte.
            ms.Position = 0;
            return ms;
        }

        private async Task<InitUploadResponse> InitUploadAsync(string bucket, string path, long size)
        {
            SuccessErrorObjectTriplet<long> timeData = await GetServerTimeUtcAsync().ConfigureAwait(false);

            if (!timeData.Success)
            {
                return Fail<InitUploadResponse>(timeData.Error);
            }

            path = StringUtils.ConvertBackslashToSlash(path);

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignInitUploadRequest(Credentials, bucket, path, size, serverTime, out overrideClientId);

            return await DoStringRequestAsync<InitUploadResponse>(url, POST).ConfigureAwait(false);
        }

        private async Task<UploadChunkResponse> UploadChunkAsync(string token, int chunk, Stream data)
        {
            SuccessErrorObjectTriplet<long> timeData = await GetServerTimeUtcAsync().ConfigureAwait(false);

            if (!timeData.Success)
            {
                return Fail<UploadChunkResponse>(timeData.Error);
            }

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignUploadChunkRequest(Credentials, token, chunk, serverTime, out overrideClientId);

            return await DoStringRequestAsync<UploadChunkResponse>(url, POST, data, true).ConfigureAwait(false);
        }

        private async Task<UploadCompleteResponse> UploadCompleteAsync(string token)
        {
            SuccessErrorObjectTriplet<long> timeData = await GetServerTimeUtcAsync().ConfigureAwait(false);

            if (!timeData.Success)
            {
                return Fail<UploadCompleteResponse>(timeData.Error);
            }

            long serverTime = timeData.Object;
            string overrideClientId;
            string url = XssRequestSigner.SignUploadCompleteRequest(Credentials, token, serverTime, out overrideClientId);

            return await DoStringRequestAsync<UploadCompleteResponse>(url, POST).ConfigureAwait(false);
        }

        private async Task<SuccessErrorObjectTriplet<string>> DownloadStringAsync(
          string url,
          string method,
          Stream postBody,
          bool isOctetStream,
          bool allowStreaming)
        {
            var request = SetUpRequest(url, method, isOctetStream, allowStreaming);

            try
            {
                if (request.Method == POST)
                {
                    await WritePostBodyAsync(request, postBody).ConfigureAwait(false);
                }

                string result;

                using (var response = await request.GetResponseAsync().ConfigureAwait(false))
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var sr = new StreamReader(stream))
                        {
                            result = await sr.ReadToEndAsync().ConfigureAwait(false);
                        }
                    }
                }

                return new SuccessErrorObjectTriplet<string>(true, string.Empty, result);
            }
            catch (Exception ex)
            {
                return new SuccessErrorObjectTriplet<string>(false, $"{method} {url}: {ex.Message}", string.Empty);
            }
        }

        /// <summary>
        /// Same as WritePostBody. A null body yields an empty POST.
        /// </summary>
        private static async Task WritePostBodyAsync(HttpWebRequest request, Stream postBody)
        {
            Stream reqStream = await request.GetRequestStreamAsync().ConfigureAwait(false);

            if (postBody != null)
            {
                await postBody.CopyToAsync(reqStream).ConfigureAwait(false);
            }

            reqStream.Close();
        }

        private async Task<SuccessErrorObjectTriplet<Stream>> DoSignedDataDownloadAsync(
          string method,
          Stream postBody,
          Func<long, string> sign,
          bool allowStreaming = false)
        {
            // The async signed download also fetches the server time first. If that fails, an
            // empty MemoryStream stands in for the response.
            SuccessErrorObjectTriplet<long> timeData = await GetServerTimeUtcAsync().ConfigureAwait(false);

            if (!timeData.Success)
            {
                return new SuccessErrorObjectTriplet<Stream>(false, timeData.Error, new MemoryStream());
            }

            long currentTimeUtc = timeData.Object;
            string url = sign.Invoke(currentTimeUtc);
            return await DownloadDataAsync(url, postBody, method, allowStreaming).ConfigureAwait(false);
        }

        private async Task<T> DoSignedStringRequestAsync<T>(string method, Func<long, string> sign, bool allowStreaming = false) where T : BaseXssResponse, new()
        {
            return await DoSignedStringRequestAsync<T>(method, false, false, sign, null, allowStreaming).ConfigureAwait(false);
        }

        private async Task<T> DoSignedStringRequestAsync<T>(
          string method,
          bool isOctetStream,
          bool isEncrypted,
          Func<long, string> sign,
          Func<long, Stream> getPostBody,
          bool allowStreaming = false)
          where T : BaseXssResponse, new()
        {
            // The async path uses the same ordering: server time, then the signed URL, then the
            // body made with that same time.
            SuccessErrorObjectTriplet<long> timeData = await GetServerTimeUtcAsync().ConfigureAwait(false);

            if (!timeData.Success)
            {
                return Fail<T>(timeData.Error);
            }

            long currentTimeUtc = timeData.Object;
            string url = sign.Invoke(currentTimeUtc);
            Stream stream = getPostBody?.Invoke(currentTimeUtc);
            return await DoStringRequestAsync<T>(url, method, stream, isOctetStream, isEncrypted, allowStreaming).ConfigureAwait(false);
        }

        private async Task<T> DoStringRequestAsync<T>(
          string url,
          string method,
          Stream postBody = null,
          bool isOctetStream = false,
          bool isEncrypted = false,
          bool allowStreaming = false)
          where T : BaseXssResponse, new()
        {
            SuccessErrorObjectTriplet<string> response = await DownloadStringAsync(url, method, postBody, isOctetStream, allowStreaming).ConfigureAwait(false);
            return DeserializeString<T>(response, isEncrypted, method, url);
        }

        /// <summary>
        /// On success the caller receives the live response stream and owns disposing it.
        /// </summary>
        private async Task<SuccessErrorObjectTriplet<Stream>> DownloadDataAsync(
          string url,
          Stream postBody,
          string method,
          bool allowStreaming)
        {
            var request = SetUpRequest(url, method, false, allowStreaming);
            request.Method = method;

            if (request.Method == POST)
            {
                await WritePostBodyAsync(request, postBody).ConfigureAwait(false);
            }

            bool success = true;
            string error = string.Empty;
            Stream responseStream;

            try
            {
                var response = await request.GetResponseAsync().ConfigureAwait(false);
                responseStream = response.GetResponseStream();
            }
            catch (Exception ex)
            {
                success = false;
                error = $"{method} {url}: {ex.Message}";
                (ex as WebException)?.Response?.Close();
                responseStream = new MemoryStream();
            }

            return new SuccessErrorObjectTriplet<Stream>(success, error, responseStream);
        }

        private async Task<SuccessErrorTuplet> DownloadFromBulkResponseAsync(
          string bucket,
          Queue<string> paths,
          CreateStreamFromBucketAndPathAsyncDelegate createStream,
          FileDownloadCompleteDelegate fileDownloadComplete,
          Stream stream)
        {
            using (stream)
            {
                // Same framing as the blocking version. The order of paths must match the order in
                // the request body.
                foreach (var path in paths)
                {
                    long fileLength = ReadNextFileLength(stream);

                    Stream destination;

                    try
                    {
                        // The caller's async stream factory is awaited. A null result or an
                        // exception aborts the remaining files, for the same reason as in the
                        // blocking version.
                        destination = await createStream(bucket, path, fileLength).ConfigureAwait(false);

                        if (destination == null)
                        {
                            return new SuccessErrorTuplet(false, "Destination stream is null");
                        }
                    }
                    catch (Exception ex)
                    {
                        return new SuccessErrorTuplet(false, ex.Message);
                    }

                    // The body copy itself is blocking even on this async path. Only the stream
                    // creation is awaited.
                    var result = DownloadOneFileFromBulkResponse(bucket, path, stream, destination, fileLength, fileDownloadComplete);

                    if (!result.Success)
                    {
                        return result;
                    }
                }
            }

            return new SuccessErrorTuplet(true, string.Empty);
        }

        private static async Task<Stream> ReadChunkAsync(Stream stream, int chunk, int chunkSize)
        {
            byte[] buff = new byte[chunkSize];
            // Seeks to the start of the chunk at the offset chunk*chunkSize, computed in long. The
            // source stream must support seeking.
            stream.Seek((long)chunk * chunkSize, SeekOrigin.Begin);
            // One ReadAsync call may return fewer bytes than requested. Only bytesRead bytes go
            // into the chunk.
            int bytesRead = await stream.ReadAsync(buff, 0, buff.Length).ConfigureAwait(false);

            MemoryStream ms = new MemoryStream();
            await ms.WriteAsync(buff, 0, bytesRead).ConfigureAwait(false);

            ms.Position = 0;
            return ms;
        }

        private SuccessErrorTuplet DownloadOneFileFromBulkResponse(
          string bucket,
          string path,
          Stream stream,
          Stream destination,
          long fileLength,
          FileDownloadCompleteDelegate fileDownloadComplete)
        {
            // The destination comes from the caller's delegate and is disposed here once the file
            // is written, or when the copy fails or returns early. Callers must not expect to keep
            // using it afterwards.
            using (destination)
            {
                // A zero-length file has no body bytes on the wire. Returning here leaves the
                // shared stream positioned on the next length line. Reading would otherwise block
                // until the read timeout.
                if (fileLength == 0)
                {
                    return new SuccessErrorTuplet(true, string.Empty);
                }

                // The shared response stream may stall between files. The read timeout is Timeout
                // if set, otherwise 30000 ms, so a stalled read ends in an exception and not an
                // endless wait.
                stream.ReadTimeout = Timeout ?? DEFAULT_READ_TIMEOUT;


                try
                {
                    long downloaded = 0;
                    int read;

                    byte[] buff = new byte[4 * 1024];

                    // Each read asks for at most the bytes left in this file, so the loop never
                    // takes bytes that belong to the next length line. For example, with
                    // fileLength 10000 and a 4096-byte buffer, the reads ask for 4096, 4096, then
                    // 1808.
                    while ((read = stream.Read(buff, 0, (int)Math.Min(buff.Length, fileLength - downloaded))) > 0)
                    {
                        downloaded += read;
                        destination.Write(buff, 0, read);

                        // Stops as soon as the declared length is reached. Calling Read again with
                        // a count of zero would return 0 anyway, but breaking keeps the stream
                        // untouched for the next header.
                        if (downloaded == fileLength)
                        {
                            break;
                        }
                    }

                    if (downloaded < fileLength)
                    {
                        return new SuccessErrorTuplet(false, "Unable to download the entire file");
                    }
                }
                catch (Exception ex)
                {
                    return new SuccessErrorTuplet(false, ex.Message);
                }
            }

            if (fileDownloadComplete != null)
            {
                fileDownloadComplete(bucket, path);
            }

            return new SuccessErrorTuplet(true, string.Empty);
        }

        private static long ReadNextFileLength(Stream stream)
        {
            // The header line must hold only a decimal number that fits in a long, for example
            // "2048". Anything else, including an empty line, makes long.Parse throw a
            // FormatException or an OverflowException.
            return long.Parse(ReadLine(stream));
        }

        /// <summary>
        /// Starts from a new T, so a transport failure still returns a usable object with Success
        /// false and the transport error.
        /// </summary>
        private T DeserializeString<T>(
          SuccessErrorObjectTriplet<string> response, 
          bool isEncrypted, 
          string method, 
          string url) 
          where T : BaseXssResponse, new()
        {
            var responseData = new T();
            bool success = response.Success;
            string error = response.Error;

            if (success)
            {
                try
                {
                    string str = response.Object;

                    // Encrypted replies are a string in ResponseFormat that holds ciphertext. That
                    // text is decrypted and the plaintext is always parsed as JSON, whatever
                    // ResponseFormat is set to.
                    if (isEncrypted && !string.IsNullOrEmpty(str))
                    {
                        str = Parse<string>(str);
                        str = XssEncryptor.Decrypt(str);
                        responseData = Parse<T>(str, DataFormat.Json);
                    }
                    else
                    {
                        // Plain replies are parsed in ResponseFormat. An empty reply to an
                        // encrypted request also lands here.
                        responseData = Parse<T>(str);
                    }
                }
                catch (Exception ex)
                {
                    // A parse or decryption failure is reported with the method and URL, just like
                    // a transport failure.
                    success = false;
                    error = $"{method} {url}: {ex.Message}";
                }
            }

            // Failure overrides any Success value the parsed object carried.
            if (!success)
            {
                responseData.Success = false;
                responseData.Error = error;
            }

            return responseData;
        }

        /// <summary>
        /// The time endpoint returns a single number in ResponseFormat, giving milliseconds since
        /// the Unix epoch. A parse failure leaves serverTime at 0.
        /// </summary>
        private SuccessErrorObjectTriplet<long> HandleGetServerTimeResponse(SuccessErrorObjectTriplet<string> response, string url)
        {
            string error = response.Error;
            long serverTime = 0;

            if (response.Success)
            {
                try
                {
                    serverTime = Parse<long>(response.Object);
                }
                catch (Exception ex)
                {
                    error = $"GET {url}: {ex.Message}";
                }
            }

            // Success is decided by whether the error is empty, so a failed request whose error is
            // empty would count as success with time 0.
            return new SuccessErrorObjectTriplet<long>(string.IsNullOrEmpty(error), error, serverTime);
        }

        /// <summary>
        /// The file length was fetched first and is used only for progress and for the completeness
        /// check, not to limit the reads.
        /// </summary>
        private SuccessErrorTuplet DownloadToDestinationWithFileStreamResponse(
          SuccessErrorObjectTriplet<Stream> fsResponse, 
          Stream destination, 
          long fileLength)
        {
            if (!fsResponse.Success)
            {
                return new SuccessErrorTuplet(false, fsResponse.Error);
            }

            string error = string.Empty;

            try
            {
                Stream stream = fsResponse.Object;
                DownloadStream(stream, destination, fileLength);
            }
            catch (Exception ex)
            {
                // Any exception from the copy, including a short download, becomes the error text.
                // The file stream is then closed here.
                fsResponse.Object?.Close();
                error = $"download stream failed: {ex.Message}";
            }

            return new SuccessErrorTuplet(string.IsNullOrEmpty(error), error);
        }

        /// <summary>
        /// The paths are normalized in the request object itself before it is encoded. This keeps
        /// the signed and sent paths the same as the queue used to match the response.
        /// </summary>
        private static Queue<string> GetBulkDownloadRequestQueue(BulkDownloadRequest request)
        {
            // The return value is ignored, so this only has an effect if the call changes the
            // collection in place.
            StringUtils.ConvertBackslashToSlash(request.Paths);
            return new Queue<string>(request.Paths);
        }

        private HttpWebRequest SetUpRequest(string url, string method, bool isOctetStream, bool allowStreaming)
        {
            // The URL is the service base, then a slash, then the signed relative path and query,
            // for example base + "/" + "time".
            HttpWebRequest request = CreateWebRequest(_baseUri + "/" + url);
            // Every request carries this instance's ClientId, including unsigned ones such as time
            // and alive.
            request.Headers["ClientId"] = ClientId;

            // Streaming applies only to POST. Turning off write buffering with SendChunked sends
            // the body without holding it all in memory, which large uploads rely on.
            if (method == POST && allowStreaming)
            {
                request.AllowWriteStreamBuffering = false;
                request.SendChunked = true;
            }

            // Timeout is applied only when set, otherwise the HttpWebRequest default stays in
            // force.
            if (Timeout.HasValue)
            {
                request.Timeout = Timeout.Value;
            }

            request.Method = method;

            // Accept follows ResponseFormat, so the server replies in the format that Parse will
            // later read.
            switch (ResponseFormat)
            {
                case DataFormat.Xml:
                    request.Accept = "application/xml; charset=utf-8";
                    break;
                case DataFormat.Json:
                    request.Accept = "application/json; charset=utf-8";
                    break;
            }

            // Octet-stream bodies skip the JSON or XML content type. Non-POST requests get no
            // content type at all.
            if (isOctetStream)
            {
                request.ContentType = "application/octet-stream";
            }
            else
            {
                if (method == POST)
                {
                    switch (RequestFormat)
                    {
                        case DataFormat.Xml:
                            request.ContentType = "application/xml; charset=utf-8";
                            break;
                        case DataFormat.Json:
                            request.ContentType = "application/json; charset=utf-8";
                            break;
                    }
                }
            }

            return request;
        }

        /// <summary>
        /// Builds a failed response of the expected type, so callers check Success and do not need
        /// to catch exceptions.
        /// </summary>
        private static T Fail<T>(string error) where T : BaseXssResponse, new()
        {
            return new T { Success = false, Error = error };
        }

        /// <summary>
        /// The default factory. The cast holds for http and https URLs.
        /// </summary>
        private static HttpWebRequest DefaultCreateWebRequest(string url)
        {
            return (HttpWebRequest)WebRequest.Create(url);
        }

        /// <summary>
        /// Reads one byte at a time so that nothing past the line end is taken from the stream; a
        /// buffered reader would swallow bytes of the following file body. Each byte is cast
        /// straight to a char, which is only correct for single-byte (ASCII) text such as the digit
        /// lines read here.
        /// </summary>
        private static string ReadLine(Stream stream)
        {
            StringBuilder builder = new StringBuilder();
            int ch;
            bool sawCarriageReturn = false;
            bool sawNewLine = false;

            while ((ch = stream.ReadByte()) >= 0)
            {
                char c = (char)ch;

                // A '\r' or '\n' on its own is dropped, not kept. The line ends only once both
                // have been seen, in either order. If the stream ends first, whatever was gathered
                // is returned, and on an empty stream that is an empty string.
                if (c == '\r')
                {
                    sawCarriageReturn = true;
                }
                else if (c == '\n')
                {
                    sawNewLine = true;
                }
                else
                {
                    builder.Append(c);
                }

                if (sawCarriageReturn && sawNewLine)
                {
                    break;
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Copies until the response stream ends. Progress is raised after every block, with bytes
        /// so far out of fileLength.
        /// </summary>
        private void DownloadStream(Stream stream, Stream destination, long fileLength)
        {
            long downloaded = 0;
            int read;

            byte[] buff = new byte[4 * 1024];

            stream.ReadTimeout = Timeout ?? DEFAULT_READ_TIMEOUT;

            while ((read = stream.Read(buff, 0, buff.Length)) > 0)
            {
                downloaded += read;

                destination.Write(buff, 0, read);

                DownloadFileProgress?.Invoke(this, new DownloadFileProgressEventArgs(downloaded, fileLength));
            }

            // Fewer bytes than the length reported up front counts as a failed download. More
            // bytes are accepted.
            if (downloaded < fileLength)
            {
                throw new InvalidOperationException("Unable to download the entire file");
            }

            // The response stream is closed only after a complete copy.
            stream.Close();
            stream.Dispose();
        }

        private T Parse<T>(string str)
        {
            return Parse<T>(str, ResponseFormat);
        }

        /// <summary>
        /// JSON text is turned into UTF-8 bytes before parsing. Any other format is read as XML
        /// through DataContractSerializer.
        /// </summary>
        private static T Parse<T>(string str, DataFormat format)
        {
            if (format == DataFormat.Json)
            {
                MemoryStream msJson = new MemoryStream(Encoding.UTF8.GetBytes(str));
                DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(T));
                return (T)jsonSerializer.ReadObject(msJson);
            }
            else
            {
                DataContractSerializer dcSerializer = new DataContractSerializer(typeof(T));
                XmlReader readerXml = XmlReader.Create(new StringReader(str));
                return (T)dcSerializer.ReadObject(readerXml);
            }
        }

        /// <summary>
        /// The returned stream is rewound to 0 so that WritePostBody copies it from the start. It
        /// follows RequestFormat, which also decides the Content-Type header.
        /// </summary>
        private Stream Encode<T>(T obj)
        {
            if (RequestFormat == DataFormat.Json)
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                MemoryStream result = new MemoryStream();
                serializer.WriteObject(result, obj);
                result.Position = 0;
                return result;
            }
            else
            {
                DataContractSerializer dcSerializer = new DataContractSerializer(typeof(T));
                MemoryStream result = new MemoryStream();
                dcSerializer.WriteObject(result, obj);
                result.Position = 0;
                return result;
            }
        }



        #endregion
    }
}
