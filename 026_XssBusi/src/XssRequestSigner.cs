/*
 * Builds relative, signed URLs for each storage operation, using a pair of static methods per
 * operation. The out overload formats the path and query, always including the credentials' KeyId
 * as key and the requestTime. It passes that string to PrivateSignRequest for an HMAC-SHA1, then
 * hands URL and signature to SignUrl, which appends the URL-encoded signature; the other overload
 * calls it and discards the raw signature. Except for bulk downloads, the signed string is exactly
 * the returned URL without its signature parameter. No state is kept, so calls may run in any
 * order.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Xss.Busi
{
	/// <summary>
	/// Signs a request for xss-server access.
	/// All inputs must be URL-encoded ahead of time, otherwise the signatures will be invalid.
	/// </summary>
	public static class XssRequestSigner
	{
		/// <summary>
		/// Every operation repeats this shape: the short overload declares a local for the out
		/// parameter and forwards to the long one, for callers that need only the URL.
		/// </summary>
		public static String SignGetOrDeleteFileRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignGetOrDeleteFileRequest(credentials, bucket, path, requestTime, out signature);
		}

		public static String SignGetOrDeleteFileRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime, out String signature)
		{
			// Example: bucket photos, path a/b.jpg, KeyId k1 and requestTime 1000 give
			// files/photos/a/b.jpg?key=k1&requestTime=1000, which is both signed and returned with
			// &signature= appended. The HTTP verb is not part of the signed string, so get and
			// delete share this one URL and signature.
			var url = String.Format("files/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignBulkDownloadRequest(XssCredentials credentials, BulkDownloadRequest request, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignBulkDownloadRequest(credentials, request, requestTime, out signature);
		}

		public static String SignBulkDownloadRequest(XssCredentials credentials, BulkDownloadRequest request, Int64 requestTime, out String signature)
		{
			// The returned URL carries only key and requestTime; the bucket and paths are added
			// solely to the signed string below.
			var url = String.Format("files?key={0}&requestTime={1}", credentials.KeyId, requestTime);
			// Paths are joined with commas in the order given, so the same paths in another order
			// sign differently. Example: bucket b with paths x and y gives
			// files?key=k1&requestTime=1000&bucket=b&paths=x,y.
			var urlAndContent = String.Format("{0}&bucket={1}&paths={2}", url, request.Bucket, String.Join(",", request.Paths));

			signature = XssRequestSigner.PrivateSignRequest(credentials, urlAndContent);

			// The signature covers urlAndContent but is appended to the shorter url, so a verifier
			// needs the bucket and paths to rebuild it.
			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignDeleteFilePostRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignDeleteFilePostRequest(credentials, bucket, path, requestTime, out signature);
		}

		public static String SignDeleteFilePostRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime, out String signature)
		{
			// The delete segment sits between bucket and path, so this URL and its signature
			// differ from the GetOrDelete form for the same file, as in
			// files/photos/delete/a/b.jpg?key=k1&requestTime=1000.
			var url = String.Format("files/{0}/delete/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignGetFileLengthRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignGetFileLengthRequest(credentials, bucket, path, requestTime, out signature);
		}

		public static String SignGetFileLengthRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime, out String signature)
		{
			var url = String.Format("length/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignUploadFileRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignUploadFileRequest(credentials, bucket, path, requestTime, out signature);
		}

		public static String SignUploadFileRequest(XssCredentials credentials, String bucket, String path, Int64 requestTime, out String signature)
		{
			// Same bucket and path layout as a file get but under an upload/files/ prefix, so the
			// two signed strings differ.
			var url = String.Format("upload/files/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignInitUploadRequest(XssCredentials credentials, String bucket, String path, Int64 size, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignInitUploadRequest(credentials, bucket, path, size, requestTime, out signature);
		}

		public static String SignInitUploadRequest(XssCredentials credentials, String bucket, String path, Int64 size, Int64 requestTime, out String signature)
		{
			// size comes first in the query, before key: size 5000 gives
			// files/photos/a/b.jpg?size=5000&key=k1&requestTime=1000. This shares the
			// files/{bucket}/{path} path of the get URL and differs only by the size parameter.
			var url = String.Format("files/{0}/{1}?size={2}&key={3}&requestTime={4}", bucket, path, size, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignUploadChunkRequest(XssCredentials credentials, String token, Int32 chunk, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignUploadChunkRequest(credentials, token, chunk, requestTime, out signature);
		}

		public static String SignUploadChunkRequest(XssCredentials credentials, String token, Int32 chunk, Int64 requestTime, out String signature)
		{
			// Chunk URLs name the token and chunk index instead of bucket and path. Token t9 with
			// chunk 3 gives upload/t9/3?key=k1&requestTime=1000, so each chunk carries its own
			// signature.
			var url = String.Format("upload/{0}/{1}?key={2}&requestTime={3}", token, chunk, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignUploadCompleteRequest(XssCredentials credentials, String token, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignUploadCompleteRequest(credentials, token, requestTime, out signature);
		}

		public static String SignUploadCompleteRequest(XssCredentials credentials, String token, Int64 requestTime, out String signature)
		{
			// Also addressed by token alone, with no chunk index or size.
			var url = String.Format("complete/{0}?key={1}&requestTime={2}", token, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignListBucketsRequest(XssCredentials credentials, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignListBucketsRequest(credentials, requestTime, out signature);
		}

		public static String SignListBucketsRequest(XssCredentials credentials, Int64 requestTime, out String signature)
		{
			// Signs key and requestTime alone, as buckets/list?key=k1&requestTime=1000.
			var url = String.Format("buckets/list?key={0}&requestTime={1}", credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignRequestNewBucketRequest(XssCredentials credentials, String bucket, Int64 requestTime, String authType = null)
		{
			String signature;
			return XssRequestSigner.SignRequestNewBucketRequest(credentials, bucket, requestTime, out signature, authType);
		}

		public static String SignRequestNewBucketRequest(XssCredentials credentials, String bucket, Int64 requestTime, out String signature, String authType = null)
		{
			// A null authType leaves the parameter out entirely, while an empty string still
			// appends &authType= with no value, which changes the signed string.
			var authTypeQuery = authType != null ? String.Format("&authType={0}", authType) : String.Empty;
			var url = String.Format("buckets/{0}?key={1}&requestTime={2}{3}", bucket, credentials.KeyId, requestTime, authTypeQuery);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignBucketAccessRequest(XssCredentials credentials, String bucket, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignBucketAccessRequest(credentials, bucket, requestTime, out signature);
		}

		public static String SignBucketAccessRequest(XssCredentials credentials, String bucket, Int64 requestTime, out String signature)
		{
			var url = String.Format("buckets/{0}/access?key={1}&requestTime={2}", bucket, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignAddOrRemoveBucketReaderRequest(XssCredentials credentials, String bucket, String readerKeyId, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignAddOrRemoveBucketReaderRequest(credentials, bucket, readerKeyId, requestTime, out signature);
		}

		public static String SignAddOrRemoveBucketReaderRequest(XssCredentials credentials, String bucket, String readerKeyId, Int64 requestTime, out String signature)
		{
			// Add and remove share this URL and signature, since the verb is not signed;
			// readerKeyId goes in the path while the signer's own KeyId goes in the query.
			var url = String.Format("buckets/{0}/readers/{1}?key={2}&requestTime={3}", bucket, readerKeyId, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignRemoveBucketReaderPostRequest(XssCredentials credentials, String bucket, String readerKeyId, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignRemoveBucketReaderPostRequest(credentials, bucket, readerKeyId, requestTime, out signature);
		}

		public static String SignRemoveBucketReaderPostRequest(XssCredentials credentials, String bucket, String readerKeyId, Int64 requestTime, out String signature)
		{
			// The POST form inserts delete before the reader key id, as in
			// buckets/photos/readers/delete/r2?key=k1&requestTime=1000.
			var url = String.Format("buckets/{0}/readers/delete/{1}?key={2}&requestTime={3}", bucket, readerKeyId, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignAddOrRemoveBucketWriterRequest(XssCredentials credentials, String bucket, String writerKeyId, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignAddOrRemoveBucketWriterRequest(credentials, bucket, writerKeyId, requestTime, out signature);
		}

		public static String SignAddOrRemoveBucketWriterRequest(XssCredentials credentials, String bucket, String writerKeyId, Int64 requestTime, out String signature)
		{
			// Mirrors the reader URL with writers in place of readers, so add and remove share one
			// URL here too.
			var url = String.Format("buckets/{0}/writers/{1}?key={2}&requestTime={3}", bucket, writerKeyId, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignRemoveBucketWriterPostRequest(XssCredentials credentials, String bucket, String writerKeyId, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignRemoveBucketWriterPostRequest(credentials, bucket, writerKeyId, requestTime, out signature);
		}

		public static String SignRemoveBucketWriterPostRequest(XssCredentials credentials, String bucket, String writerKeyId, Int64 requestTime, out String signature)
		{
			// Mirrors the reader POST form, with writers/delete/ in the path.
			var url = String.Format("buckets/{0}/writers/delete/{1}?key={2}&requestTime={3}", bucket, writerKeyId, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignDeleteBucketRequest(XssCredentials credentials, String bucket, Boolean recursive, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignDeleteBucketRequest(credentials, bucket, recursive, requestTime, out signature);
		}

		public static String SignDeleteBucketRequest(XssCredentials credentials, String bucket, Boolean recursive, Int64 requestTime, out String signature)
		{
			// ToString().ToLower() turns the flag into true or false, so a recursive delete of
			// bucket photos signs buckets/photos/delete?recursive=true&key=k1&requestTime=1000.
			var url = String.Format("buckets/{0}/delete?recursive={1}&key={2}&requestTime={3}", bucket, recursive.ToString().ToLower(), credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignRequestKeyRequest(XssCredentials credentials, String newKeyId, Boolean canDeleteBuckets, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignRequestKeyRequest(credentials, newKeyId, canDeleteBuckets, requestTime, out signature);
		}

		public static String SignRequestKeyRequest(XssCredentials credentials, String newKeyId, Boolean canDeleteBuckets, Int64 requestTime, out String signature)
		{
			// Here the flag comes after key and is lower-cased, as in
			// keys/k2?key=k1&canDeleteBuckets=false&requestTime=1000. The signature covers this
			// exact order and case, so moving or recasing a parameter changes it.
			var url = String.Format("keys/{0}?key={1}&canDeleteBuckets={2}&requestTime={3}", newKeyId, credentials.KeyId, canDeleteBuckets.ToString().ToLower(), requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		public static String SignCopyFilesRequest(XssCredentials credentials, Boolean overwrite, Int64 requestTime)
		{
			String signature;
			return XssRequestSigner.SignCopyFilesRequest(credentials, overwrite, requestTime, out signature);
		}

		public static String SignCopyFilesRequest(XssCredentials credentials, Boolean overwrite, Int64 requestTime, out String signature)
		{
			// String.Format renders the Boolean through ToString, giving True or False, so the
			// string reads copy?overwrite=True&key=k1&requestTime=1000 when overwrite is set. The
			// files to copy are not part of what is signed.
			var url = String.Format("copy?overwrite={0}&key={1}&requestTime={2}", overwrite, credentials.KeyId, requestTime);

			signature = XssRequestSigner.PrivateSignRequest(credentials, url);

			return XssRequestSigner.SignUrl(url, signature);
		}

		/// <summary>
		/// Keys an HMAC-SHA1 with the Base64-decoded credentials key and hashes the UTF-8 bytes of
		/// the string; the 20-byte result becomes 28 Base64 characters. If Base64Key is not valid
		/// Base64, Convert.FromBase64String throws FormatException.
		/// </summary>
		private static String PrivateSignRequest(XssCredentials credentials, String stringToSign)
		{
			// Building the signature is copied straight from
			// http://docs.aws.amazon.com/AmazonS3/latest/dev/RESTAuthentication.html

			var hmacsha1 = new HMACSHA1(Convert.FromBase64String(credentials.Base64Key));
			var bytesToSign = Encoding.UTF8.GetBytes(stringToSign);

			return Convert.ToBase64String(hmacsha1.ComputeHash(bytesToSign));
		}

		private static String SignUrl(String url, String signature)
		{
			// Base64 output can contain +, / and =, which would not survive a query string
			// unescaped, so the signature is URL-encoded; for example, + becomes %2b.
			return String.Format("{0}&signature={1}", url, HttpUtility.UrlEncode(signature));
		}
	}
}
