/*
 * Moves attachment files to and from storage through signed URLs. Each public method first asks
 * the attachment API, via the error bridge, for an upload, download, thumbnail or video-stream
 * URL, and throws if the response has an error code. It then sends a plain HTTP PUT, GET or HEAD
 * to that URL. Uploads use their own client and handler; everything else shares a default client.
 * Every public call runs inside RunWithLogging, which logs any exception and rethrows it as a
 * NetworkTaskException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Bridge;
using System.Linq;
using System.Collections.Generic;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Message;
using System.IO.Abstractions;
using ModernHttpClient;

namespace Shared.Networking.S3
{
    public class S3Client : IS3Client
    {
        private readonly IFileSystem _fileSystem;
        private readonly NativeMessageHandler _defaultHttpMessageHandler;
        private readonly HttpClient _defaultHttpClient;
        private readonly HttpClient _uploadHttpClient;
        private readonly NativeMessageHandler _uploadHttpMessageHandler;
        private readonly INetworkErrorBridge<IAttachmentApi> _bridge;

        public S3Client(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            // Ten minutes: the overall timeout of both clients and the upload handler's timeout,
            // while the default handler keeps 45 seconds.
            TimeSpan timeout = TimeSpan.FromMinutes(10);

            _defaultHttpMessageHandler = new NativeMessageHandler { Timeout = TimeSpan.FromSeconds(45) };
            _defaultHttpClient = new HttpClient(_defaultHttpMessageHandler) { Timeout = timeout };

            // Uploads go through a handler of their own whose timeout is the ten-minute value
            // instead of 45 seconds.
            _uploadHttpMessageHandler = new NativeMessageHandler { Timeout = timeout };

            _uploadHttpClient = new HttpClient(_uploadHttpMessageHandler) { Timeout = timeout };

			_bridge = NetworkApi.Resolve<IAttachmentApi>();
        }

        /// <inheritdoc />
        public Task UploadFileAsync(S3AttachmentKey key, string filePath, int? instanceId = null, IProgress<float> progress = null)
        {
            // The signed URL must be fetched before the PUT that uses it; a failure in either step
            // reaches the caller as a NetworkTaskException.
            return RunWithLogging(async () =>
            {
                var signedUrl = await GetSignedUploadUrlAsync(key, instanceId).ConfigureAwait(false);
                await PutObjectAsync(signedUrl, filePath, progress);
            });
        }

        /// <inheritdoc />
        public Task DownloadFileAsync(S3AttachmentKey key, string outputPath, int? instanceId = null, IProgress<float> progress = null)
        {
            // Same two steps as an upload, but the object is streamed to outputPath, and the file
            // is replaced if it already exists.
            return RunWithLogging(async () =>
            {
                var signedUrl = await GetSignedDownloadUrlAsync(key, instanceId).ConfigureAwait(false);
                await GetObjectAsync(signedUrl, outputPath, progress);
            });
        }

        /// <inheritdoc />
        public Task<byte[]> DownloadFileAsync(S3AttachmentKey key, int? instanceId = null, IProgress<float> progress = null)
        {
            // This overload reads the whole object into memory and returns its bytes instead of
            // writing a file.
            return RunWithLogging(async () =>
            {
                var signedUrl = await GetSignedDownloadUrlAsync(key, instanceId).ConfigureAwait(false);
                return await GetObjectAsync(signedUrl, progress);
            });
        }

        /// <inheritdoc />
        public Task DownloadThumbnailAsync(S3AttachmentKey key, string outputPath, int? instanceId = null)
        {
            // The thumbnail URL comes from its own API call, and no progress is reported.
            return RunWithLogging(async () =>
            {
                var signedUrl = await GetSignedThumbnailUrlAsync(key, instanceId).ConfigureAwait(false);
                await GetObjectAsync(signedUrl, outputPath, null);
            });
		}

		public Task<bool> VerifyVideoUpload(S3AttachmentKey key)
		{
			return RunWithLogging(async () =>
			{
				// Tries the video-stream URL first, then the plain download URL. Both calls run
				// through RunWithLogging, so any failure arrives as a NetworkTaskException
				// (already logged), and catching that type lets the second check run. A length of
				// 0, such as a missing Content-Length, also falls through to the next check.
				try
				{
					var length = await GetStreamingFileLengthAsync(key);
					if (length > 0)
					{
						return true;
					}
				}
				catch (NetworkTaskException) { }

				try
				{
					var length = await GetFileLengthAsync(key);
					if (length > 0)
					{
						return true;
					}
				}
				catch (NetworkTaskException) { }

				// Reached when both checks failed or both reported zero length.
				return false;
			});
		}

		/// <summary>
		/// Takes the length from a HEAD on the signed download URL, sending no cookies.
		/// </summary>
		public Task<long> GetFileLengthAsync(S3AttachmentKey key, int? instanceId = null)
		{
			return RunWithLogging(async () =>
			{
				var signedUrl = await GetSignedDownloadUrlAsync(key, instanceId).ConfigureAwait(false);
				return await GetFileLengthAsync(signedUrl, null);
			});
		}

		public Task<VideoAttachmentStreamResponse> GetVideoStreamDataAsync(S3AttachmentKey key)
		{
			return RunWithLogging(async () =>
			{
				// Unlike the other URL lookups, this returns the whole response, because callers
				// need the stream URL and its authorization cookies together.
				var response = await _bridge.Execute(t => t.GetVideoAttachmentStreamUrl(key.OriginalAppId, key.OriginalProjectId, key.FileName));
				EnsureSuccessfulResponse(response);
				return response;
			});
		}

		public Task<long> GetStreamingFileLengthAsync(S3AttachmentKey key)
		{
			return RunWithLogging(async () =>
			{
				// A failure here reaches the outer wrapper already as a NetworkTaskException; the
				// outer wrapper logs it again and replaces it with an Unknown one.
				var response = await GetVideoStreamDataAsync(key);
				var signedUrl = response.StreamUrl;
				var cookies = response.StreamAuthorizationCookies;
				return await GetFileLengthAsync(signedUrl, cookies);
			});
		}

		/// <summary>
		/// Each lookup sends the key's three parts plus the optional instance id, throws on an
		/// error code, and returns only the URL.
		/// </summary>
		private async Task<string> GetSignedUploadUrlAsync(S3AttachmentKey key, int? instanceId)
        {
            var response = await _bridge.Execute(
                t => t.GetS3AttachmentUploadUrl(key.OriginalAppId, key.OriginalProjectId, key.FileName, instanceId));
            EnsureSuccessfulResponse(response);
            return response.UploadUrl;
        }

        private async Task<string> GetSignedDownloadUrlAsync(S3AttachmentKey key, int? instanceId)
        {
            var response = await _bridge.Execute(
                t => t.GetS3AttachmentDownloadUrl(key.OriginalAppId, key.OriginalProjectId, key.FileName, instanceId));
            EnsureSuccessfulResponse(response);
            return response.DownloadUrl;
        }

        private async Task<string> GetSignedThumbnailUrlAsync(S3AttachmentKey key, int? instanceId)
        {
            var response = await _bridge.Execute(
                t => t.GetS3ThumbnailDownloadUrl(key.OriginalAppId, key.OriginalProjectId, key.FileName, instanceId));
            EnsureSuccessfulResponse(response);
            return response.DownloadUrl;
        }

        private void EnsureSuccessfulResponse(BaseResponse response)
        {
            // Any code other than NoError becomes an Unknown NetworkTaskException carrying the
            // server's message, so a URL from a failed response is never used.
            if (response.ErrorCode != ErrorCode.NoError)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }
        }

        private void RegisterProgress(HttpRequestMessage request, IProgress<float> progress)
        {
            if (progress != null)
            {
                _defaultHttpMessageHandler.RegisterForProgress(request, (cur, total, expected) => {
                    // Progress is total divided by expected, e.g. 250 of 1000 bytes reports 0.25;
                    // when expected is 0, nothing is reported, which avoids dividing by zero.
                    if (expected != 0)
                    {
                        progress?.Report((float)total / expected);
                    }
                });
            }
        }

        private async Task PutObjectAsync(string signedUrl, string filePath, IProgress<float> progress)
        {
            var httpClient = _uploadHttpClient;
            using (var fileStream = _fileSystem.File.OpenRead(filePath))
            using (var content = new StreamContent(fileStream))
            using (var request = new HttpRequestMessage(HttpMethod.Put, signedUrl))
            {
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");
                request.Content = content;
                RegisterProgress(request, progress);

                using (var response = await httpClient.SendAsync(request))
                {
                    // A non-success status throws HttpRequestException, which RunWithLogging logs
                    // at Error level and replaces with an Unknown NetworkTaskException.
                    response.EnsureSuccessStatusCode();
                }
            }
        }

        private async Task GetObjectAsync(string signedUrl, string filePath, IProgress<float> progress)
        {
            var httpClient = _defaultHttpClient;

            using (var request = new HttpRequestMessage(HttpMethod.Get, signedUrl))
            {
                RegisterProgress(request, progress);

                // ResponseHeadersRead returns once the headers arrive, so the body is streamed to
                // disk rather than buffered whole.
                using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    // The status is checked before any directory or file is touched, so a failed
                    // request leaves an existing file unchanged.
                    response.EnsureSuccessStatusCode();

                    CreateParentDirectoryIfNeeded(filePath);
                    using (var contentStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var writeStream = _fileSystem.File.Open(filePath, FileMode.Create, FileAccess.Write))
                    {
                        await contentStream.CopyToAsync(writeStream).ConfigureAwait(false);
                    }
                }
            }
        }

        private async Task<byte[]> GetObjectAsync(string signedUrl, IProgress<float> progress)
        {
            var httpClient = _defaultHttpClient;
            using (var request = new HttpRequestMessage(HttpMethod.Get, signedUrl))
            {
                RegisterProgress(request, progress);
                // The status is checked after the content stream is opened but before any bytes
                // are copied, so an error body is never returned as data.
                using (var response = await httpClient.SendAsync(request).ConfigureAwait(false))
                using (var contentStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (var memoryStream = new MemoryStream())
                {
                    response.EnsureSuccessStatusCode();
                    await contentStream.CopyToAsync(memoryStream).ConfigureAwait(false);
                    return memoryStream.ToArray();
                }
            }
        }

        private async Task<long> GetFileLengthAsync(string signedUrl, List<Dictionary<string, string>> cookies)
        {
            var httpClient = _defaultHttpClient;
            using (var request = new HttpRequestMessage(HttpMethod.Head, signedUrl))
            {
				// Cookies are added only when the list has entries; a null or empty list sends the
				// HEAD without a Cookie header, as GetFileLengthAsync does for plain downloads.
				if (cookies?.Any() == true)
				{
					request.Headers.Add(System.Net.HttpRequestHeader.Cookie.ToString(), CreateCookieHeader(cookies));
				}

				using (var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();

                    // A HEAD response has no body, so the length comes from the Content-Length
                    // header; a missing header counts as 0, which VerifyVideoUpload treats as not
                    // uploaded.
                    return response.Content.Headers.ContentLength ?? 0;
                }
            }
        }

		private string CreateCookieHeader(List<Dictionary<string, string>> cookies)
		{
			// Each dictionary must hold "key" and "value" entries, or the indexer throws; cookies
			// {a,1} and {b,2} give "a=1;b=2".
			return string.Join(";", cookies.Select(pair => pair["key"] + "=" + pair["value"]).ToList());
		}

		private void CreateParentDirectoryIfNeeded(string path)
        {
            var directory = _fileSystem.Directory;
            var parent = directory.GetParent(path);

            // The directory is created only when it is missing; CreateDirectory also creates any
            // missing ancestors.
            if (!directory.Exists(parent.FullName))
            {
                directory.CreateDirectory(parent.FullName);
            }
        }

        private NetworkTaskException LogException(Exception ex)
        {
            // In certain circumstances, an exception is expected to be thrown as a result of normal operation
            // This occurs most often when there is connection or authentication issue.  Network issues are the
            // most common and are usually expected during normal uploading.

            var mobileLogger = IoCContainer.Instance.Resolve<IMobileLogger>();

            // A WebException is logged at Info level and mapped to a specific error type. Anything
            // else, including HttpRequestException from a bad status or a NetworkTaskException
            // from a nested wrapper, is logged at Error level and becomes Unknown.
            switch (ex)
            {
                case WebException webException:
                    mobileLogger.LogException(ExceptionLevel.Info, ex);
                    return NetworkTaskException.FromWebException(webException);
                default:
                    mobileLogger.LogException(ExceptionLevel.Error, ex);
                    return NetworkTaskException.CreateUnknown();
            }
        }

        /// <summary>
        /// Callers of the public methods only ever see NetworkTaskException; the original exception
        /// is logged but is not attached as the inner exception.
        /// </summary>
        private async Task RunWithLogging(Func<Task> task)
        {
            try
            {
                await task();
            } catch (Exception ex)
            {
                throw LogException(ex);
            }
        }

        /// <summary>
        /// Same as above, for tasks that return a value.
        /// </summary>
        private async Task<T> RunWithLogging<T>(Func<Task<T>> task)
        {
            try
            {
                return await task();
            }
            catch (Exception ex)
            {
                throw LogException(ex);
            }
        }
    }
}
