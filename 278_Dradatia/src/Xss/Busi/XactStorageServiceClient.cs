using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

// ReSharper disable CheckNamespace
namespace Xss.Busi
{
	/// <summary>
	/// Also see Xss.Server's XactStorageServiceClient.
	/// </summary>
	public partial class XactStorageServiceClient
	{

		/// <summary>
		/// MinValue means no server time has been fetched yet. It is overwritten on every
		/// successful time request.
		/// </summary>
		private static System.TimeSpan _serverTimeOffset = System.TimeSpan.MinValue;

		private static Func<string, HttpWebRequest> _createWebRequest;

		private readonly XssCredentials _credentials;

		private readonly string _baseUri;

		private DataFormat _responseFormat = DataFormat.Json;

		private DataFormat _requestFormat = DataFormat.Json;

		private int _simultaneousChunksToUpload = 1;



		/// <summary>
		/// Used to specify a different way of constructing HttpWebRequests.
		/// If not specified, WebRequest.Create() will be used.
		/// </summary>
		public static Func<string, HttpWebRequest> CreateWebRequest
		{
			// Falls back to WebRequest.Create while no factory has been set; setting null restores
			// that default.
			get { return _createWebRequest ?? DefaultCreateWebRequest; }
			set { _createWebRequest = value; }
		}



		/// <summary> Called by client code. </summary>
		public XactStorageServiceClient(XssCredentials credentials, string serviceUri)
		{
			_credentials = credentials;
			_baseUri = serviceUri;
		}



		/// <summary>
		/// Request timeout in milliseconds. If not set, the default timeout is used.
		/// </summary>
		public int? Timeout { get; }



		/// <summary>
		/// The format the responses are requested in.
		/// </summary>
		public DataFormat ResponseFormat
		{
			get { return _responseFormat; }
		}



		/// <summary>
		/// The format request bodies are sent in.
		/// </summary>
		public DataFormat RequestFormat
		{
			get { return _requestFormat; }
		}



		/// <summary>
		/// Call user signing code when requests need signing.
		/// </summary>
		private string SignListBuckets(long requestTime)
		{
			return XssRequestSigner.SignListBucketsRequest(_credentials, requestTime);
		}



		/// <summary>
		/// Asynchronous.
		/// Downloads the files listed in the request's Paths from the request's bucket
		/// in one request, creating a stream for each file via createStream.
		/// </summary>
		public async Task<SuccessErrorTuplet> BulkDownloadAsync(BulkDownloadRequest request,
			CreateStreamFromBucketAndPathAsyncDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete)
		{
			string bucket = request.Bucket;
			for (int i = 0; i < request.Paths.Count; i++)
			{
				// The caller's Paths list is changed in place.
				request.Paths[i] = StringUtils.ConvertBackslashToSlash(request.Paths[i]);
			}
			// The queue is taken after normalising so the paths match what was encoded into the
			// request body.
			var paths = new Queue<string>(request.Paths);

			var downloadResult = await DoSignedDataDownload("POST", Encode(request),
				requestTime => XssRequestSigner.SignBulkDownloadRequest(_credentials, request, requestTime));
			if (!downloadResult.Success)
				return new SuccessErrorTuplet(false, downloadResult.Error);

			Stream stream = downloadResult.Object;
			return await DownloadFromBulkResponseAsync(bucket, paths, createStream, fileDownloadComplete, stream);
		}



		/// <summary>
		/// Asynchronous.
		/// Downloads a single file and returns the response stream.
		/// </summary>
		public async Task<SuccessErrorObjectTriplet<Stream>> GetFileStreamAsync(string bucket, string path)
		{
			return await DoSignedDataDownload("GET", null,
				requestTime => XssRequestSigner.SignGetOrDeleteFileRequest(_credentials, bucket, path, requestTime));
		}



		/// <summary>
		/// Asynchronous.
		/// Gets the length of a file within a bucket.
		/// </summary>
		public async Task<GetFileLengthResponse> GetFileLengthAsync(string bucket, string path)
		{
			path = StringUtils.ConvertBackslashToSlash(path);
			return await DoSignedStringRequest<GetFileLengthResponse>("GET",
				requestTime => XssRequestSigner.SignGetFileLengthRequest(_credentials, bucket, path, requestTime));
		}



		/// <summary>
		/// Asynchronous.
		/// Uploads the stream's data as a file within a bucket.
		/// </summary>
		public async Task<UploadCompleteResponse> PutFileAsync(string bucket, string path, Stream stream)
		{
			path = StringUtils.ConvertBackslashToSlash(path);
			// The upload is sent as an octet stream of the caller's data, and its response is not
			// encrypted.
			return await DoSignedStringRequest<UploadCompleteResponse>("POST", true, false,
				requestTime => XssRequestSigner.SignUploadFileRequest(_credentials, bucket, path, requestTime),
				requestTime => stream);
		}



		/// <summary>
		/// Asynchronous.
		/// Lists the buckets available to the credentials.
		/// </summary>
		public async Task<ListBucketsResponse> ListBucketsAsync()
		{
			return await DoSignedStringRequest<ListBucketsResponse>("GET", SignListBuckets);
		}



		/// <summary>
		/// Asynchronous.
		/// Creates or requests a new bucket.
		/// </summary>
		public async Task<RequestNewBucketResponse> RequestNewBucketAsync(string bucket, string authType)
		{
			return await DoSignedStringRequest<RequestNewBucketResponse>("POST",
				requestTime => XssRequestSigner.SignRequestNewBucketRequest(_credentials, bucket, requestTime, authType));
		}



		/// <summary>
		/// Asynchronous.
		/// Requests the user credentials associated with an authentication token.
		/// The token is sent encrypted together with the request time.
		/// </summary>
		public async Task<RequestCredentialsResponse> RequestCredentialsAsync(string authToken, string authType)
		{
			return await DoSignedStringRequest<RequestCredentialsResponse>("POST", false, true,
				requestTime => string.Format("credentials/{0}", authType),
				requestTime =>
				{
					// The request time is sent inside the encrypted body together with the token,
					// so the body is tied to the moment of the request.
					string plainText = requestTime + "|" + authToken;
					string encrypted = XssEncryptor.Encrypt(plainText);
					return Encode(encrypted);
				});
		}



		/// <summary>
		/// Asynchronous.
		/// Copies files within the store.
		/// </summary>
		public async Task<CopyFilesResponse> CopyFilesAsync(CopyFilesRequest request, bool overwrite)
		{
			// The request object is serialized in the request format and sent as the POST body.
			return await DoSignedStringRequest<CopyFilesResponse>("POST", false, false,
				requestTime => XssRequestSigner.SignCopyFilesRequest(_credentials, overwrite, requestTime),
				requestTime => Encode(request));
		}



		/// <summary>
		/// Asynchronous.
		/// Call this method to initiate a 'bulk download' request. (This is the
		/// 'POST bulk' request with 'GetUri' = false in the Xss.WinService.)
		///
		/// Multiple files can be downloaded in one request, in which case a stream
		/// is created for each file via callbacks.
		///
		/// This method and its other overloads are an interim measure until we
		/// transition to the async version.
		/// </summary>
		/// <param name="request">
		/// Set the request's Paths property to a list of the paths to download
		/// from the bucket. Backslashes will get converted to forward slashes
		/// as they are valid in paths within the XSS.
		/// </param>
		/// <param name="createStream">
		/// This callback is called by this method and is expected to create a
		/// stream to which the received file should be written. It can also
		/// return null to have the data skipped. This method runs on the calling
		/// thread (this method).
		/// </param>
		/// <param name="fileDownloadComplete">
		/// This callback is called by this method after a file has been
		/// successfully downloaded and the resulting stream closed. This method
		/// runs on the thread of the download.
		/// </param>
		/// <param name="onComplete">
		/// This callback is called by this method once all of the
		/// requested files have been loaded and written to the streams created
		/// by createStream. If a problem occurs along the way, any streams
		/// returned by createStreams are disposed and a failure result is
		/// produced via this callback. This method runs on the thread
		/// of the download.
		/// </param>
		public void BulkDownloadAsync(BulkDownloadRequest request,
			CreateStreamFromBucketAndPathDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete,
			Action<bool, string> onComplete)
		{
			CreateStreamFromBucketAndPathAsyncDelegate createStreamAsync =
				(bkt, path, length) =>
			{
				// The synchronous stream factory is wrapped in a completed task so the async bulk
				// download can be reused.
				return TaskEx.FromResult(createStream(bkt, path, length));
			};
			BulkDownloadAsync(request, createStreamAsync, fileDownloadComplete).ContinueWith(task =>
			{
				// If the download task faulted, for example when a header fails to parse, a failure
				// is reported through onComplete.
				if (task.Exception != null)
				{
					onComplete.RunAction(false, task.Exception.GetBaseException().Message);
					return;
				}
				var result = task.Result;
				onComplete.RunAction(result.Success, result.Error);
			});
		}



		/// <summary>
		/// Asynchronous - simpler version of the GetFileStreamAsync overload which
		/// only passes the stream to onComplete.
		/// Call this method to initiate a 'download' request. (This is the
		/// 'POST bulk' request with 'GetUri' = true in the Xss.WinService.)
		/// </summary>
		/// <param name="bucket">Bucket to download file from</param>
		/// <param name="path">File within bucket</param>
		/// <param name="onComplete">
		/// This callback is called by this method when the request has completed.
		/// Also it is called when the request can't be sent (eg. no network).
		/// This method runs on the thread of the download.
		/// </param>
		public void GetFileStreamAsync(string bucket, string path, Action<Stream> onComplete)
		{
			// The success flag and error are dropped, so on failure onComplete receives an empty
			// stream.
			GetFileStreamAsync(bucket, path, (success, error, stream) =>
			{
				onComplete.RunAction(stream);
			});
		}



		/// <summary>
		/// Asynchronous.
		/// Call this method to initiate a 'download' request. (This is the
		/// 'POST bulk' request with 'GetUri' = true in the Xss.WinService.)
		/// </summary>
		/// <param name="bucket">Bucket to download file from</param>
		/// <param name="path">File within bucket</param>
		/// <param name="onComplete">
		/// This callback is called by this method when the request has completed.
		/// Also it is called when the request can't be sent (eg. no network).
		/// This method runs on the thread of the download.
		/// </param>
		public void GetFileStreamAsync(string bucket, string path,
			Action<bool, string, Stream> onComplete)
		{
			GetFileStreamAsync(bucket, path).ContinueWith(task =>
			{
				var result = task.Result;
				onComplete.RunAction(result.Success, result.Error, result.Object);
			});
		}



		/// <summary>
		/// Asynchronous.
		/// </summary>
		/// <param name="bucket">Bucket to check file's length in</param>
		/// <param name="path">Path to file to check length of</param>
		/// <param name="onComplete">
		/// This callback is called by this method when we get a response from the
		/// server, or the request fails to even be sent. This method runs on the
		/// thread of the download.
		/// </param>
		public void GetFileLengthAsync(string bucket, string path, Action<GetFileLengthResponse> onComplete)
		{
			GetFileLengthAsync(bucket, path).ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Asynchronous.
		/// </summary>
		/// <param name="bucket">Bucket to put the file into</param>
		/// <param name="path">Path (and name) within the bucket to put the file at</param>
		/// <param name="stream">Stream of data to go into the file</param>
		/// <param name="onComplete">
		/// This callback is called by this method when we get a response from the
		/// server, or the request fails to even be sent. This method runs on the
		/// thread of the download.
		/// </param>
		public void PutFileAsync(string bucket, string path, Stream stream, Action<UploadCompleteResponse> onComplete)
		{
			PutFileAsync(bucket, path, stream).ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Aysnchronous version of ListBuckets().
		/// </summary>
		/// <param name="onComplete">
		/// This callback is called by this method when we get a response from the
		/// server, or the request fails to even be sent. This method runs on the
		/// thread of the download.
		/// </param>
		public void ListBucketsAsync(Action<ListBucketsResponse> onComplete)
		{
			ListBucketsAsync().ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Asynchronous.
		/// </summary>
		/// <param name="bucket">
		/// The new bucket to create or request. If auto-create bucket is on, specify a null or empty
		/// string.
		/// </param>
		/// <param name="authType">
		/// The request new bucket response received will depend on the
		/// authentication type used. Use an empty string if you don't require repsonses specific to
		/// an authentication type.
		/// </param>
		/// <param name="onComplete">
		/// This callback is called by this method when we get a response from the
		/// server, or the request fails to even be sent. This method runs on the
		/// thread of the download.
		/// </param>
		public void RequestNewBucketAsync(string bucket, string authType, Action<RequestNewBucketResponse> onComplete)
		{
			RequestNewBucketAsync(bucket, authType).ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Call this method to request the user credentials associated with
		/// an authentication token.
		/// </summary>
		/// <param name="authToken">
		/// Basic: The AuthenticationToken to pass to the authentication service
		/// AzureRm: Azure AD JWT token - retrieve it using ADAL
		/// </param>
		/// <param name="authType">
		/// The authentication type indicates whether we should be
		/// authenticating with the authentication service or Azure RM.
		/// </param>
		public void RequestCredentialsAsync(string authToken, string authType, Action<RequestCredentialsResponse> onComplete)
		{
			RequestCredentialsAsync(authToken, authType).ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Copy files within the store. Allows copy between buckets. Destination bucket and/or
		/// path may not exist.
		/// </summary>
		/// <param name="overwrite">
		/// If true, destinations will be overwritten. If false, destinations will only be
		/// overwritten if rule includes System.Overwrite.
		/// </param>
		public void CopyFilesAsync(CopyFilesRequest request, bool overwrite, Action<CopyFilesResponse> onComplete)
		{
			CopyFilesAsync(request, overwrite).ContinueWith(task =>
			{
				onComplete.RunAction(task.Result);
			});
		}



		/// <summary>
		/// Asynchronous.
		/// This is the total hack job of async write a request body and then
		/// get a response and have the user then read from the response's body.
		/// ... but it works.
		/// </summary>
		/// <param name="request">The request to write the body of to</param>
		/// <param name="postBody">Can be null for some situations where no writing is required</param>
		private static async Task WritePostBodyAsync(HttpWebRequest request, Stream postBody)
		{
			// The request stream is fetched and closed even when there is no body, so a body-less
			// POST is sent with an empty body.
			Stream requestBody = await request.GetRequestStreamAsync();
			if (postBody != null)
			{
				await postBody.CopyToAsync(requestBody);
			}
			// Closing the request stream ends the chunked body; the response can only be read
			// after this.
			requestBody.Close();
		}



		/// <summary>
		/// Asynchronous.
		/// Deal with the idea that we need the server time not local time for
		/// the use of the nonce in request signing. Get the UTC time and the
		/// XSS's UTC time and store the delta in between these. Future times
		/// will then be the local time plus this delta.
		/// </summary>
		private async Task<SuccessErrorObjectTriplet<System.IO.Stream>> DoSignedDataDownload(
			string method, Stream postBody, Func<long, string> sign)
		{
			// Get server time first since we need that to sign the request
			// get server time; hoping this is fast we don't have enough tasks
			// to start dealing with interleaving at the moment - so we just need
			// to wait for it here.
			var getServerTimeUtcResult = await GetServerTimeUtcAsync();
			if (!getServerTimeUtcResult.Success)
				return new SuccessErrorObjectTriplet<System.IO.Stream>(false, getServerTimeUtcResult.Error, new System.IO.MemoryStream());
			long requestTime = getServerTimeUtcResult.Object;

			// The signer builds the relative url from the server-based time, so every request
			// needs a fresh time call first.
			string url = sign(requestTime);
			var result = await DownloadDataAsync(url, postBody, method);

			return result;
		}



		/// <summary>
		/// Asynchronously requests time from the server, sets up the request
		/// strings, executes the request, constructs the return tuple and
		/// sets flags etc. This will return a valid result. Any exceptions
		/// will have been caught and converted to error states.
		/// (No signing here since not done for GetServerTimeUtcAsync.)
		/// </summary>
		public async Task<SuccessErrorObjectTriplet<long>> GetServerTimeUtcAsync()
		{
			// Capture local time before we even send the request... this isn't critical
			// but at least gives the maximum offset to us.
			var t1 = System.DateTime.UtcNow;

			// The response is just an Int64 containing the file time.
			// Note: We don't request json in this case since it just comes back as a number so we just parse to long below
			var downloadResult = await DownloadStringAsync("time", "GET", null, false);

			bool success = downloadResult.Success;
			string error = downloadResult.Error;
			// Stays zero when the time request or its parsing fails.
			long requestTime = 0;

			if (success)
			{
				try
				{

					long serverTime = Parse<long>(downloadResult.Object);
					// The offset is server time minus local time taken before the request went
					// out, so it also includes the request's round-trip delay. It is stored
					// statically and shared by every client instance.
					_serverTimeOffset = System.DateTime.FromFileTimeUtc(serverTime) - t1;

					// This isn't 100% accurate but the server is accurate so it's better
					// this way round (it assumed upload time = download time)
					var t2 = t1 + _serverTimeOffset;
					// The returned request time is the server time as a Windows file time, counted
					// in 100-nanosecond ticks since 1601 UTC.
					requestTime = t2.ToFileTimeUtc();
				}
				catch (Exception e)
				{
					error = "GET time: " + e.Message;
				}
			}

			// Success is worked out from the error text rather than the download flag, so a parse
			// failure turns the result into a failure even when the download itself succeeded.
			var result = new SuccessErrorObjectTriplet<long>(string.IsNullOrEmpty(error),
				error, 
				requestTime);
	
		
			return result;
		}



		/// <summary>
		/// Asynchronous.
		/// Call this method to do any signed request that takes simple in-line
		/// object as the request body.
		/// </summary>
		private async Task<T> DoSignedStringRequest<T>(string method, Func<long, string> sign)
			where T : BaseXssResponse, new()
		{
			T result = await DoSignedStringRequest<T>(method, false, false, sign, null);

			// the caller has specified the url
			// method
			// name of the response type (typeof(T))
			// callback to be called when this RPC completes

			return result;
		}



		/// <summary>
		/// Asynchronously break the whole thing into 2 asynchronous threads. One to get the
		/// server time which is normally really quick and then another to actually send the
		/// response and receive the data. Pleasantly this is a linear flow making it look really
		/// simple. The calling thread is not held up and callback methods are provided for when
		/// the request is complete (called on the downloader thread).
		/// 
		/// Obviously this will only work if the thread calling DownloadStringAsync is a high level
		/// thread such as a Model thread (since it is asynchronous) i.e. not the UI thread since
		/// that would require the UI to be redrawn by this thread.
		/// </summary>
		/// <param name="getPostBody">
		/// Can be null for some situations where no writing is required
		/// </param>
		private async Task<T> DoSignedStringRequest<T>(
			string method, bool isOctetStream, bool isEncrypted,
			Func<long, string> sign, Func<long, Stream> getPostBody)
			where T : BaseXssResponse, new()
		{
			var timeResult = await GetServerTimeUtcAsync();
			if (!timeResult.Success)
				return Fail<T>(timeResult.Error);
			var requestTime = timeResult.Object;

			var url = sign(requestTime);
			var postBody = getPostBody != null ? getPostBody(requestTime) : null;
			T result = await DoStringRequestAsync<T>(
				url, method, postBody, isOctetStream, isEncrypted);

			return result;
		}



		/// <summary>
		/// Asynchronous.
		/// This is the really important big one that lots of the other methods
		/// are just easier ways of getting to.
		///
		/// Exceptions have been removed. The semantics of the returned tuple has changed.
		/// Success either means we got a response from the server without any stream or socket
		/// exceptions OR we got a HTTTP exception (e.g. 400, 404, 500) and can return this too.
		/// Pick up the HTTP response either way.
		/// </summary>
		/// <param name="url">
		/// The request part of the url e.g. "time", "bulk", "buckets", "{bucketName}"
		/// etc. The full url is _baseUri + "/" + url (_baseUri being the first
		/// part of the url).
		/// </param>
		/// <param name="method">GET or POST</param>
		/// <param name="postBody">Can be null for some situations where no writing is required</param>
		private async Task<T> DoStringRequestAsync<T>(
			string url, string method, Stream postBody = null,
			bool isOctetStream = false, bool isEncrypted = false)
			where T : BaseXssResponse, new()
		{
			T result;

			SuccessErrorObjectTriplet<string> downloadDataResult =
				await DownloadStringAsync(url, method, postBody, isOctetStream);

			result = new T();

			bool success = downloadDataResult.Success;
			string error = downloadDataResult.Error;

			if (success)
			{
				try
				{
					string downloadedString = downloadDataResult.Object;
					// An empty encrypted response skips decryption and is parsed directly, which
					// normally throws and is reported as a failure below.
					if (isEncrypted && !string.IsNullOrEmpty(downloadedString))
					{
						// first deserialize the (quoted) string into its base64 form
						downloadedString = Parse<string>(downloadedString);

						// now convert this to the string that was encrypted
						downloadedString = XssEncryptor.Decrypt(downloadedString);

						// now deserialize this into a resposne message
						result = Parse<T>(downloadedString, DataFormat.Json);
					} else
					{ 
						result = Parse<T>(downloadedString);
					}
					
				}
				catch (Exception e)
				{
					// Override flag and error message. Normally the caller of this method
					// should set an error message based on error statistics (and not log
					// he specifics)
					success = false;
					// Any parse or decrypt failure is turned into a failed result carrying the
					// method and url instead of an exception.
					error = method + " " + url + ": " + e.Message;
				}
			}

			// Un-deserialized result will be at default value
			if (!success)
			{
				// When the download or parse fails, the result is whatever new T() produced, with
				// only Success and Error set.
				result.Success = false;
				result.Error = error;
			}

			return result;
		}



		/// <summary>
		/// Asynchronous.
		/// This is the really low level guy that does the HTTP or HTTPS request
		/// and returns the bytes as a steam which the caller can then deserialize
		/// in the appropriate way.
		/// 
		/// So far this does the same thing for GET and POST because this method is
		/// responsible for reading the response.
		/// </summary>
		/// <param name="postBody">can be null for a GET</param>
		/// <param name="method">GET or POST</param>
		private async Task<SuccessErrorObjectTriplet<System.IO.Stream>> DownloadDataAsync(string url, Stream postBody, string method)
		{
			bool success;
			string error;
			// Headers are set up without an octet-stream content type, so POST bodies here go out
			// as the configured request format.
			HttpWebRequest webRequest = SetUpRequest(url, method, false);

			webRequest.Method = method;
			if (webRequest.Method == "POST")
			{
				// The body is written before asking for the response. Exceptions from writing are
				// outside the try below and reach the caller.
				await WritePostBodyAsync(webRequest, postBody);
			}

			WebResponse webResponse;
			Stream downloadStream;

			try
			{
				webResponse = await webRequest.GetResponseAsync();
				downloadStream = webResponse.GetResponseStream();
				success = true;
				error = string.Empty;
			}
			catch (Exception e)
			{
				success = false;
				error = (method + " " + url + ": " + e.Message);
				var webException = e as WebException;
				if (webException != null && webException.Response != null)
					webException.Response.Close();
				// An empty stream is returned on failure so callers never receive a null stream.
				downloadStream = new MemoryStream();
			}

			var result = new SuccessErrorObjectTriplet<Stream>(success, error, downloadStream);
			return result;
		}



		/// <summary>
		/// Creates the web request for the given url relative to the service uri and
		/// sets its method, timeout and content headers.
		/// </summary>
		private HttpWebRequest SetUpRequest(string url, string method, bool isOctetStream)
		{
			// The relative url is joined to the base uri with a single slash, so the base uri
			// should not end with one.
			HttpWebRequest webRequest = CreateWebRequest(_baseUri + "/" + url);

			if (method == "POST")
			{
				// POST bodies are streamed in chunks rather than buffered, so the body length need
				// not be known before it is sent.
				webRequest.AllowWriteStreamBuffering = false;
				webRequest.SendChunked = true;
			}

			if (Timeout.HasValue)
			{
				webRequest.Timeout = Timeout.Value;
			}

			webRequest.Method = method;

			switch (ResponseFormat)
			{
				case DataFormat.Xml:
					webRequest.Accept = "application/xml; charset=utf-8";
					break;
				case DataFormat.Json:
					webRequest.Accept = "application/json; charset=utf-8";
					break;
			}

			// An octet-stream content type takes priority over the request format; GET requests
			// otherwise get no content type.
			if (isOctetStream)
			{
				webRequest.ContentType = "application/octet-stream";
			}
			else if (method == "POST")
			{
				switch (RequestFormat)
				{
					case DataFormat.Xml:
						webRequest.ContentType = "application/xml; charset=utf-8";
						break;
					case DataFormat.Json:
						webRequest.ContentType = "application/json; charset=utf-8";
						break;
				}
			}

			return webRequest;
		}



		/// <summary>
		/// Creates a failed response carrying the given error.
		/// </summary>
		private static T Fail<T>(string error)
			where T : BaseXssResponse, new()
		{
			T result = new T();
			result.Success = false;
			result.Error = error;
			return result;
		}



		private static HttpWebRequest DefaultCreateWebRequest(string url)
		{
			return (HttpWebRequest)WebRequest.Create(url);
		}



		/// <summary>
		/// Asynchronously download the files specified in the stream's "JSON" descriptor from the response. 
		/// 
		/// The assumption being that the next in a queue of "file attributes" corresponds
		/// to the next file in the received stream. The caller has worked out the order of files in the bulk
		/// download and hence the queue must be in the same order.
		///
		/// If errors occur between downloading files, it is safe to recall bulk download with the list of failed downloads, as any successful downloads
		/// have been removed from the queue when their streams were closed.
		/// 
		/// createStream and fileDownloadComplete are the same as in BulkDownload
		///
		/// Note: the "JSON" descriptor is a string displaying a signed 64-bit integer containing the file length terminated by a carriage return and new line
		/// New streams are created by calling [Func<bucketName, path>createStream]
		/// Call [Action<bucketName, path>fileDownloadComplete] whenever a file is successfully downloaded
		/// When all files have been downloaded, a successful result is returned
		/// </summary>
		private static async Task<SuccessErrorTuplet> DownloadFromBulkResponseAsync(
			string bucket, Queue<string> paths, CreateStreamFromBucketAndPathAsyncDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete, System.IO.Stream stream)
		{
			// first line must be the length, parse this
			while (true) // exits when it is a bulk download termination command
			{ 
				// Each file in the bulk response is preceded by its length as a text line ending
				// in a return and newline, followed by exactly that many bytes of data.
				var jsonHeader = ReadLine(stream);
				// A header that is not a number, including an empty string read at end of stream,
				// throws here; that exception is not caught in this method.
				var fileLength = Int64.Parse(jsonHeader);
				
				// A length of zero with no paths left marks the end of the bulk response. A zero
				// length while paths remain is an empty file and is handled below.
				if (fileLength == 0 && paths.Count == 0)
				{
					stream.Close();
					stream.Dispose();
					return new SuccessErrorTuplet(true, string.Empty);
				}

				// Paths are matched to files purely by position, so the queue must be in the order
				// the server sends the files. More files than paths makes Dequeue throw.
				var filePath = paths.Dequeue();
				
				long totalRead = 0;  // reset
				Stream destinationStream;
				const int chunkSize = 4096;
				var onePacket = new byte[chunkSize];
				try
				{
					destinationStream = await createStream(bucket, filePath, fileLength);
					// A null destination stream skips the file; its data is read and discarded.
					if (destinationStream == null)
						destinationStream = Stream.Null;
				}
				catch (Exception e)
				{
					stream.Close();
					return new SuccessErrorTuplet(false, e.Message);
				}

				// An empty file still gets its stream created and closed so it exists at the
				// destination, but fileDownloadComplete is not called for it.
				if (fileLength == 0)  // quit here if the file is empty
				{
					destinationStream.Close();
					destinationStream.Dispose();

					continue;  // avoid an extra call to read that just returns length 0 which is the same as the next read
				}

				while (true)
				{  
					// If we have read the entire file, stop
					if (totalRead == fileLength)
					{
						// remaining streams may not be closed - for this reason, it's really important that we
						// close this stream before downloading the next file or stream is open indefinitely
						destinationStream.Close();
						destinationStream.Dispose();
						if (fileDownloadComplete != null && destinationStream != Stream.Null)
						{ 
							fileDownloadComplete(bucket, filePath);
						}

						break;
					}

					// Reads up to 4096 bytes, but never past the end of the current file
					var packetLength = await stream.ReadAsync(onePacket, 0, (int)Math.Min(chunkSize, fileLength - totalRead));
					// If the response ends early the inner loop stops without closing the
					// destination stream, and the outer loop then reads the next header from the
					// exhausted stream.
					if (packetLength <= 0)
						break;

					totalRead += packetLength;

					// Ensure only the bytes read are written
					await destinationStream.WriteAsync(onePacket, 0, packetLength);
				}
			}
		}



		/// <summary>
		/// Reads a string up to a newline or return
		/// </summary>
		private static string ReadLine(Stream stream)
		{
			var builder = new StringBuilder();

			int data;  // byte.MinValue = 0, byte.MaxValue = 255
			bool seenR = false, seenN = false;

			// ReadByte returns -1 at end of stream, which fails this test and ends the loop; a
			// line cut short by end of stream is returned as read so far. Only after both a return
			// and a newline have been seen does the loop stop, so the stream is left positioned at
			// the first byte of file data.
			while ((data = stream.ReadByte()) >= byte.MinValue)
			{
				// Each byte is taken as one character, so the header is expected to hold only
				// single-byte characters such as digits.
				var letter = (char) data;
				if (letter == '\r')
				{
					seenR = true; // Byte read is a backslash r - stream ended
				}
				else if (letter == '\n')
				{
					seenN = true; // Byte read is a backslash n - stream ended
				}
				else
				{
					builder.Append(letter);  // add characters that are not return or new line to the string
				}

				if (seenR && seenN)
				{ 
					break;  // exit loop while maintaining the stream position
				}
			}

			return builder.ToString();
		}



		/// <summary>
		/// Deserializes a response in the configured response format.
		/// </summary>
		private T Parse<T>(string str)
		{
			return Parse<T>(str, ResponseFormat);
		}



		/// <summary>
		/// Deserializes a string in the given format.
		/// </summary>
		private static T Parse<T>(string str, DataFormat format)
		{
			if (format == DataFormat.Json)
			{
				// The whole string is encoded as UTF-8 because DataContractJsonSerializer reads
				// bytes.
				var jsonStream = new MemoryStream(Encoding.UTF8.GetBytes(str));
				var jsonSerializer = new DataContractJsonSerializer(typeof(T));
				return (T)jsonSerializer.ReadObject(jsonStream);
			}

			var xmlSerializer = new DataContractSerializer(typeof(T));
			var stringReader = new StringReader(str);
			XmlReader xmlReader = XmlReader.Create(stringReader);
			return (T)xmlSerializer.ReadObject(xmlReader);
		}



		/// <summary>
		/// Serializes an object into a stream in the configured request format.
		/// </summary>
		private Stream Encode<T>(T obj)
		{
			if (RequestFormat == DataFormat.Json)
			{
				var jsonSerializer = new DataContractJsonSerializer(typeof(T));
				var jsonStream = new MemoryStream();
				jsonSerializer.WriteObject(jsonStream, obj);
				// The stream is rewound so the caller reads the serialized data from the start.
				jsonStream.Position = 0;
				return jsonStream;
			}

			var xmlSerializer = new DataContractSerializer(typeof(T));
			var xmlStream = new MemoryStream();
			xmlSerializer.WriteObject(xmlStream, obj);
			// Rewound for the same reason as the JSON stream.
			xmlStream.Position = 0;
			return xmlStream;
		}
	}
}
