/*
 * Builds relative request URLs for file and bucket storage routes and signs each with HMAC-SHA1.
 * Each public method formats its route and query string and hands that exact string to
 * PrivateSignRequest. It returns the raw base64 signature through its out parameter, and SignUrl
 * appends the signature as the last query parameter. The signed text is the formatted URL itself,
 * so changing parameter order, casing or value formatting in any format string changes the
 * signature.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Web;

namespace Xss.Busi
{
    public static class XssRequestSigner
    {
        /// <summary>
        /// The path is passed by ref because backslashes in it are rewritten to forward slashes,
        /// and the caller gets back that form; the signed form has it URL-escaped.
        /// </summary>
        public static string SignGetOrDeleteFileRequest(XssCredentials credentials, string bucket, ref string path, long requestTime, out string signature)
        {
            // For bucket "b", path "x\y z", KeyId "k" and requestTime 5 this yields
            // "files/b/x/y%20z?key=k&requestTime=5", and the caller's path becomes "x/y z". The
            // bucket is inserted as given, without escaping.
            var url = string.Format("files/{0}/{1}?key={2}&requestTime={3}", bucket, NormalizePath(ref path), credentials.KeyId, requestTime);
            // The signature covers the URL before "&signature=" is added, so the signed text never
            // contains the signature itself; the out value is the unencoded base64 form.
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignDeleteFilePostRequest(XssCredentials credentials, string bucket, ref string path, long requestTime, out string signature)
        {
            // The extra "delete/" segment makes this a different signed string from the GET or
            // DELETE form, so the two signatures are not interchangeable.
            var url = string.Format("files/{0}/delete/{1}?key={2}&requestTime={3}", bucket, NormalizePath(ref path), credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignGetFileLengthRequest(XssCredentials credentials, string bucket, ref string path, long requestTime, out string signature)
        {
            var url = string.Format("length/{0}/{1}?key={2}&requestTime={3}", bucket, NormalizePath(ref path), credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignUploadFileRequest(XssCredentials credentials, string bucket, ref string path, long requestTime, out string signature)
        {
            var url = string.Format("upload/files/{0}/{1}?key={2}&requestTime={3}", bucket, NormalizePath(ref path), credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }
        
        public static string SignInitUploadRequest(XssCredentials credentials, string bucket, ref string path, long size, long requestTime, out string signature)
        {
            // Here size precedes key in the query string; since that order is signed, reordering
            // the parameters gives a different signature for the same values.
            var url = string.Format("files/{0}/{1}?size={2}&key={3}&requestTime={4}", bucket, NormalizePath(ref path), size, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }
        
        public static string SignUploadChunkRequest(XssCredentials credentials, string token, int chunk, long requestTime, out string signature)
        {
            // token and chunk are inserted as given, with no NormalizePath step, so the signed
            // form is their plain string form.
            var url = string.Format("upload/{0}/{1}?key={2}&requestTime={3}", token, chunk, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }
        
        public static string SignUploadCompleteRequest(XssCredentials credentials, string token, long requestTime, out string signature)
        {
            var url = string.Format("complete/{0}?key={1}&requestTime={2}", token, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignListBucketsRequest(XssCredentials credentials, long requestTime, out string signature)
        {
            var url = string.Format("buckets/list?key={0}&requestTime={1}", credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignRequestNewBucketRequest(XssCredentials credentials, string bucket, long requestTime, out string signature, string authType = null)
        {
            // The authType parameter is added only when authType is non-null: null gives
            // "buckets/b?key=k&requestTime=5", while "x" appends "&authType=x". An empty string
            // still adds "&authType=" with no value, which is a distinct signed string.
            var url = string.Format("buckets/{0}?key={1}&requestTime={2}{3}", bucket, credentials.KeyId, requestTime, authType != null ? string.Format("&authType={0}", authType) : string.Empty);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }
        
        public static string SignBucketAccessRequest(XssCredentials credentials, string bucket, long requestTime, out string signature)
        {
            var url = string.Format("buckets/{0}/access?key={1}&requestTime={2}", bucket, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }
        
        public static string SignAddOrRemoveBucketReaderRequest(XssCredentials credentials, string bucket, string readerKeyId, long requestTime, out string signature)
        {
            // readerKeyId goes into the route unescaped, beside the caller's own KeyId in the
            // query.
            var url = string.Format("buckets/{0}/readers/{1}?key={2}&requestTime={3}", bucket, readerKeyId, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignRemoveBucketReaderPostRequest(XssCredentials credentials, string bucket, string readerKeyId, long requestTime, out string signature)
        {
            var url = string.Format("buckets/{0}/readers/delete/{1}?key={2}&requestTime={3}", bucket, readerKeyId, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignAddOrRemoveBucketWriterRequest(XssCredentials credentials, string bucket, string writerKeyId, long requestTime, out string signature)
        {
            var url = string.Format("buckets/{0}/writers/{1}?key={2}&requestTime={3}", bucket, writerKeyId, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignRemoveBucketWriterPostRequest(XssCredentials credentials, string bucket, string writerKeyId, long requestTime, out string signature)
        {
            var url = string.Format("buckets/{0}/writers/delete/{1}?key={2}&requestTime={3}", bucket, writerKeyId, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignDeleteBucketRequest(XssCredentials credentials, string bucket, bool recursive, long requestTime, out string signature)
        {
            // recursive is lowercased to "true" or "false" before formatting, so the signed text
            // has that exact spelling.
            var url = string.Format("buckets/{0}/delete?recursive={1}&key={2}&requestTime={3}", bucket, recursive.ToString().ToLower(), credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignRequestKeyRequest(XssCredentials credentials, string newKeyId, bool canDeleteBuckets, long requestTime, out string signature)
        {
            // Unlike most routes, key precedes the flag here and requestTime comes last;
            // canDeleteBuckets is lowercased to "true" or "false".
            var url = string.Format("keys/{0}?key={1}&canDeleteBuckets={2}&requestTime={3}", newKeyId, credentials.KeyId, canDeleteBuckets.ToString().ToLower(), requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        public static string SignCopyFilesRequest(XssCredentials credentials, bool overwrite, long requestTime, out string signature)
        {
            // overwrite goes through bool.ToString without lowercasing, so it appears as "True" or
            // "False" in the signed text.
            var url = string.Format("copy?overwrite={0}&key={1}&requestTime={2}", overwrite, credentials.KeyId, requestTime);
            signature = PrivateSignRequest(credentials, url);
            return SignUrl(url, signature);
        }

        private static string PrivateSignRequest(XssCredentials credentials, string stringToSign)
        {
            // Base64Key must be valid base64, since Convert.FromBase64String throws
            // FormatException otherwise, and every public method then fails with it.
            var hmac = new HMACSHA1(Convert.FromBase64String(credentials.Base64Key));
            var data = Encoding.UTF8.GetBytes(stringToSign);
            var hash = hmac.ComputeHash(data);
            // SHA-1 gives 20 bytes, so the signature is always 28 base64 characters ending in one
            // "=" pad.
            var signature = Convert.ToBase64String(hash);
            return signature;
        }

        /// <summary>
        /// Replaces every backslash with a forward slash and writes the result back into the
        /// caller's variable. For example, "a\b\c.txt" becomes "a/b/c.txt". A null path throws.
        /// The returned form has each segment URL-escaped, e.g. "a#1.txt" gives "a%231.txt".
        /// </summary>
        private static string NormalizePath(ref string path)
        {
            // Splitting on '/' keeps empty segments, so separators survive escaping: "/a//b c"
            // becomes "/a//b%20c". Escaping segments rather than the whole path keeps the slashes
            // literal.
            return string.Join("/", Array.ConvertAll((path = path.Replace('\\', '/')).Split('/'), Uri.EscapeDataString));
        }

        /// <summary>
        /// Appends the signature after an '&amp;', which relies on url already having a query
        /// string; every caller's format string provides one.
        /// </summary>
        private static string SignUrl(string url, string signature)
        {
            // Base64 can contain '+', '/' and '=', which HttpUtility.UrlEncode turns into "%2b",
            // "%2f" and "%3d". For example, "ab+/=" becomes "ab%2b%2f%3d". Without encoding, '+'
            // would read as a space in a query string.
            return string.Format("{0}&signature={1}", url, HttpUtility.UrlEncode(signature));
        }
    }
}
