/*
 * Declares the client contract for a file store addressed by bucket and path. It covers single and
 * bulk downloads, file streams, lengths and deletes, plain and chunked uploads, bucket, access and
 * key management, credential requests, file copies, server time and liveness. Each operation comes
 * in three shapes: a Task-returning method, one or two void overloads that report through a
 * callback, and a blocking method returning the same result type. Bulk downloads take two caller
 * delegates: one returns a destination stream for a bucket, path and length, and the other
 * receives a bucket and path.
 */
using SuccessErrorLongAsync = System.Action<bool, string, long>;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xss.Busi
{
	public interface VelroFenStorageServiceClient
	{
		String ClientId { get; set; }
		/// <summary>
		/// Read-only through this contract; XssRequestSigner reads its KeyId and Base64Key when
		/// building and signing every URL.
		/// </summary>
		XssCredentials Credentials { get; }

		/// <summary>
		/// XssRequestSigner has separate URL forms that put a delete segment in the path, such as
		/// files/{bucket}/delete/{path}, beside the plain forms.
		/// </summary>
		Boolean UsePostInsteadOfDelete { get; set; }

		//
		// XSS Managed Client Configuration
		//

		Int32? Timeout { get; set; }
		/// <summary>
		/// Request and response formats are set independently, each to one of the two DataFormat
		/// values, Xml or Json.
		/// </summary>
		DataFormat ResponseFormat { get; set; }
		DataFormat RequestFormat { get; set; }
		Int32 SimultaneousChunksToUpload { get; set; }

		//
		// File Downloads
		//

		Task<SuccessErrorTuplet> BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathAsyncDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete);

		/// <summary>
		/// This callback form reports only success; the overload after it also passes a String
		/// alongside the Boolean.
		/// </summary>
		void BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete, Action<Boolean> onComplete);

		void BulkDownloadAsync(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete, Action<Boolean, String> onComplete);

		/// <summary>
		/// Blocking form taking CreateStreamFromBucketAndPathDelegate, which returns a Stream
		/// directly, while the Task-returning form takes the async variant.
		/// </summary>
		SuccessErrorTuplet BulkDownload(BulkDownloadRequest request, CreateStreamFromBucketAndPathDelegate createStream,
			FileDownloadCompleteDelegate fileDownloadComplete);

		//
		// Single File Downloads
		//

		Task<SuccessErrorTuplet> DownloadFileToAsync(String bucket, String path, Stream destination);

		/// <summary>
		/// The destination stream is supplied by the caller; these overloads differ only in how the
		/// outcome is reported.
		/// </summary>
		void DownloadFileToAsync(String bucket, String path, Stream destination, Action<Boolean> onComplete);

		void DownloadFileToAsync(String bucket, String path, Stream destination, Action<Boolean, String> onComplete);

		SuccessErrorTuplet DownloadFileTo(String bucket, String path, Stream destination);

		//
		// File Management
		//

		Task<SuccessErrorObjectTriplet<Stream>> GetFileStreamAsync(String bucket, String path);

		/// <summary>
		/// This callback receives only the Stream, with no success flag or error text, unlike the
		/// overload below.
		/// </summary>
		void GetFileStreamAsync(String bucket, String path, Action<Stream> onComplete);

		void GetFileStreamAsync(String bucket, String path, Action<Boolean, String, Stream> onComplete);

		SuccessErrorObjectTriplet<Stream> GetFileStream(String bucket, String path);

		Task<GetFileLengthResponse> GetFileLengthAsync(String bucket, String path);

		void GetFileLengthAsync(String bucket, String path, Action<GetFileLengthResponse> onComplete);

		GetFileLengthResponse GetFileLength(String bucket, String path);

		Task<DeleteFileResponse> DeleteFileAsync(String bucket, String path);

		void DeleteFileAsync(String bucket, String path, Action<DeleteFileResponse> onComplete);

		DeleteFileResponse DeleteFile(String bucket, String path);

		//
		// File Uploads
		//

		Task<UploadCompleteResponse> PutFileAsync(String bucket, String path, Stream stream);

		/// <summary>
		/// PutFile and PutFileChunked take identical arguments and result types, so callers can
		/// switch between them without other changes.
		/// </summary>
		void PutFileAsync(String bucket, String path, Stream stream, Action<UploadCompleteResponse> onComplete);

		UploadCompleteResponse PutFile(String bucket, String path, Stream stream);

		Task<UploadCompleteResponse> PutFileChunkedAsync(String bucket, String path, Stream stream);

		void PutFileChunkedAsync(String bucket, String path, Stream stream, Action<UploadCompleteResponse> onComplete);

		UploadCompleteResponse PutFileChunked(String bucket, String path, Stream stream);

		//
		// Bucket Management
		//

		Task<ListBucketsResponse> ListBucketsAsync();

		void ListBucketsAsync(Action<ListBucketsResponse> onComplete);

		ListBucketsResponse ListBuckets();

		Task<RequestNewBucketResponse> RequestNewBucketAsync(String bucket, String authType);

		void RequestNewBucketAsync(String bucket, String authType, Action<RequestNewBucketResponse> onComplete);

		RequestNewBucketResponse RequestNewBucket(String bucket, String authType);

		Task<QueryBucketAccessResponse> GetBucketAccessAsync(String bucket);

		void GetBucketAccessAsync(String bucket, Action<QueryBucketAccessResponse> onComplete);

		QueryBucketAccessResponse GetBucketAccess(String bucket);

		//
		// Bucket Access Management
		//

		Task<ModifyBucketAccessResponse> AddBucketReaderAsync(String bucket, String readerKeyId);

		void AddBucketReaderAsync(String bucket, String readerKeyId, Action<ModifyBucketAccessResponse> onComplete);

		ModifyBucketAccessResponse AddBucketReader(String bucket, String readerKeyId);

		Task<ModifyBucketAccessResponse> RemoveBucketReaderAsync(String bucket, String readerKeyId);

		void RemoveBucketReaderAsync(String bucket, String readerKeyId, Action<ModifyBucketAccessResponse> onComplete);

		ModifyBucketAccessResponse RemoveBucketReader(String bucket, String readerKeyId);

		Task<ModifyBucketAccessResponse> AddBucketWriterAsync(String bucket, String writerKeyId);

		void AddBucketWriterAsync(String bucket, String writerKeyId, Action<ModifyBucketAccessResponse> onComplete);

		ModifyBucketAccessResponse AddBucketWriter(String bucket, String writerKeyId);

		Task<ModifyBucketAccessResponse> RemoveBucketWriterAsync(String bucket, String writerKeyId);

		void RemoveBucketWriterAsync(String bucket, String writerKeyId, Action<ModifyBucketAccessResponse> onComplete);

		ModifyBucketAccessResponse RemoveBucketWriter(String bucket, String writerKeyId);

		/// <summary>
		/// XssRequestSigner.SignDeleteBucketRequest takes the same flag and writes it lower-cased,
		/// as recursive=true or recursive=false.
		/// </summary>
		Task<DeleteBucketResponse> DeleteBucketAsync(String bucket, Boolean recursive);

		void DeleteBucketAsync(String bucket, Boolean recursive, Action<DeleteBucketResponse> onComplete);

		DeleteBucketResponse DeleteBucket(String bucket, Boolean recursive);

		//
		// Key Management
		//

		Task<RequestNewKeyResponse> RequestNewKeyAsync(String keyId, Boolean canDeleteBuckets);

		void RequestNewKeyAsync(String keyId, Boolean canDeleteBuckets, Action<RequestNewKeyResponse> onComplete);

		RequestNewKeyResponse RequestNewKey(String keyId, Boolean canDeleteBuckets);

		Task<RequestCredentialsResponse> RequestCredentialsAsync(String authToken, String authType);

		void RequestCredentialsAsync(String authToken, String authType, Action<RequestCredentialsResponse> onComplete);

		RequestCredentialsResponse RequestCredentials(String authToken, String authType);

		//
		// Copy Files
		//

		Task<CopyFilesResponse> CopyFilesAsync(CopyFilesRequest request, Boolean overwrite);

		/// <summary>
		/// Besides the request, overwrite is the only argument;
		/// XssRequestSigner.SignCopyFilesRequest signs a URL carrying that flag but none of the
		/// request content.
		/// </summary>
		void CopyFilesAsync(CopyFilesRequest request, Boolean overwrite, Action<CopyFilesResponse> onComplete);

		CopyFilesResponse CopyFiles(CopyFilesRequest request, Boolean overwrite);

		//
		// Miscellaneous
		//

		Task<SuccessErrorObjectTriplet<Int64>> GetServerTimeUtcAsync();

		void GetServerTimeUtcAsync(Action<Int64> onComplete);

		/// <summary>
		/// Uses the alias declared at the top of the file, an Action taking a Boolean, a String and
		/// an Int64; the overload above receives only the Int64.
		/// </summary>
		void GetServerTimeUtcAsync(SuccessErrorLongAsync onComplete);

		SuccessErrorObjectTriplet<Int64> GetServerTimeUtc();

		Task<AliveResponse> AliveAsync(String authType);

		void AliveAsync(String authType, Action<AliveResponse> onComplete);

		AliveResponse Alive(String authType);

		//
		// Events
		//

		event EventHandler<PutFileProgressEventArgs> PutFileProgress;
		event EventHandler<DownloadFileProgressEventArgs> DownloadFileProgress;
	}

	public delegate void FileDownloadCompleteDelegate(String bucket, String path);

	/// <summary>
	/// fileLength is an Int64, so lengths beyond the Int32 range can reach the stream factory.
	/// </summary>
	public delegate Stream CreateStreamFromBucketAndPathDelegate(String bucket, String path, Int64 fileLength);

	/// <summary>
	/// Among the bulk overloads, only the Task-returning BulkDownloadAsync takes this async
	/// delegate; the others take the synchronous one.
	/// </summary>
	public delegate Task<Stream> CreateStreamFromBucketAndPathAsyncDelegate(String bucket, String path, Int64 fileLength);

	/// <summary>
	/// Xml is the first member, so it is the default value of any DataFormat field left unassigned.
	/// </summary>
	public enum DataFormat
	{
		Xml,
		Json
	}
}
