/*
 * Builds signed relative request URLs for file, length, upload, bucket, bulk download and copy
 * operations. Each operation has one overload that returns the signature through an out parameter
 * and a shorter one that discards it. Every method formats a query holding the credentials' KeyId
 * and the caller's requestTime. PrivateSignRequest then signs a string with HMAC-SHA1 under the
 * base64-decoded key, and SignUrl appends the URL-encoded signature. For all operations except
 * bulk download, the signed string is exactly the URL text that is returned.
 */
namespace Dradatia.Busi
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using Xss.Ralrolia;
    using DradatiaCredentials = Xss.Ralrolia.XssCredentials;

    public static class DradatiaRequestSigner
    {
        //
        //  File requests
        //
        public static string SignGetOrDeleteFileRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignGetOrDeleteFileRequest(credentials, bucket, path, requestTime, out signature);
        }

        public static string SignGetOrDeleteFileRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime, out string signature)
        {
            // Example: bucket "b", path "x/y.txt", KeyId "K" and requestTime 5 give
            // "files/b/x/y.txt?key=K&requestTime=5". That text is signed character for character,
            // and the path is inserted as given.
            var url = string.Format("files/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  Bulk download requests
        //
        public static string SignBulkDownloadRequest(DradatiaCredentials credentials, BulkDownloadRequest request, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignBulkDownloadRequest(credentials, request, requestTime, out signature);
        }

        public static string SignBulkDownloadRequest(DradatiaCredentials credentials, BulkDownloadRequest request, long requestTime, out string signature)
        {
            string url = string.Format("files?key={0}&requestTime={1}", credentials.KeyId, requestTime);
            // Example: bucket "b1", Paths ["a.txt", "c/d.txt"], KeyId "K" and requestTime 5 sign
            // "files?key=K&requestTime=5&bucket=b1&paths=a.txt,c/d.txt". The order of Paths
            // changes the signature.
            string signedValue = string.Format("{0}&bucket={1}&paths={2}", url, request.Bucket, string.Join(",", request.Paths));
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, signedValue);
            // Only url is returned with the signature, so bucket and paths are covered by the
            // signature but do not appear in the returned URL.
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  File requests
        //
        public static string SignGetFileLengthRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignGetFileLengthRequest(credentials, bucket, path, requestTime, out signature);
        }

        public static string SignGetFileLengthRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime, out string signature)
        {
            // Same shape as the get-file URL but with a "length/" prefix, so the two requests get
            // different signatures for the same bucket and path.
            var url = string.Format("length/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  File requests
        //
        public static string SignUploadFileRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignUploadFileRequest(credentials, bucket, path, requestTime, out signature);
        }

        public static string SignUploadFileRequest(DradatiaCredentials credentials, string bucket, string path, long requestTime, out string signature)
        {
            // The "upload/files/" prefix keeps this signature distinct from a get or delete
            // request for the same file.
            var url = string.Format("upload/files/{0}/{1}?key={2}&requestTime={3}", bucket, path, credentials.KeyId, requestTime);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  Buckets requests
        //
        public static string SignListBucketsRequest(DradatiaCredentials credentials, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignListBucketsRequest(credentials, requestTime, out signature);
        }

        public static string SignListBucketsRequest(DradatiaCredentials credentials, long requestTime, out string signature)
        {
            // Takes no bucket or path, so only KeyId and requestTime vary the signed text.
            var url = string.Format("buckets/list?key={0}&requestTime={1}", credentials.KeyId, requestTime);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        public static string SignRequestNewBucketRequest(DradatiaCredentials credentials, string bucket, long requestTime, string authType = null)
        {
            string signature;
            return DradatiaRequestSigner.SignRequestNewBucketRequest(credentials, bucket, requestTime, out signature, authType);
        }

        public static string SignRequestNewBucketRequest(DradatiaCredentials credentials, string bucket, long requestTime, out string signature, string authType = null)
        {
            // A null authType adds nothing. For example, authType "x" appends "&authType=x" before
            // the URL is signed.
            var url = string.Format("buckets/{0}?key={1}&requestTime={2}{3}", bucket, credentials.KeyId, requestTime, authType != null ? string.Format("&authType={0}", authType) : string.Empty);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  Copy requests
        //
        public static string SignCopyFilesRequest(DradatiaCredentials credentials, bool overwrite, long requestTime)
        {
            string signature;
            return DradatiaRequestSigner.SignCopyFilesRequest(credentials, overwrite, requestTime, out signature);
        }

        public static string SignCopyFilesRequest(DradatiaCredentials credentials, bool overwrite, long requestTime, out string signature)
        {
            // A bool formats as "True" or "False", giving for example
            // "copy?overwrite=True&key=K&requestTime=5". That capitalized text is what gets
            // signed.
            var url = string.Format("copy?overwrite={0}&key={1}&requestTime={2}", overwrite, credentials.KeyId, requestTime);
            signature = DradatiaRequestSigner.PrivateSignRequest(credentials, url);
            return DradatiaRequestSigner.SignUrl(url, signature);
        }

        //
        //  Privates
        //
        private static string PrivateSignRequest(DradatiaCredentials credentials, string stringToSign)
        {
            // FromBase64String throws FormatException if Base64Key is not valid base64; HMACSHA1
            // accepts a key of any length.
            var sha1 = new HMACSHA1(Convert.FromBase64String(credentials.Base64Key));
            byte[] bytesToSign = Encoding.UTF8.GetBytes(stringToSign);
            // HMAC-SHA1 yields 20 bytes, which encode as 28 base64 characters ending in one "=".
            byte[] hash = sha1.ComputeHash(bytesToSign);
            string signature = Convert.ToBase64String(hash);
            return signature;
        }

        private static string SignUrl(string url, string signature)
        {
            // UrlEncode turns the base64 characters "+", "/" and "=" into %2b, %2f and %3d, so
            // "ab+/c=" is appended as "ab%2b%2fc%3d" and survives as a query value.
            return string.Format("{0}&signature={1}", url, HttpUtility.UrlEncode(signature));
        }
    }
}
