/*
 * Tests Dradatia request signing and encryption. Hmac computes a Base64 HMAC-SHA1 with the same
 * key bytes that Credentials holds in Base64, so the tests can recompute the expected signature.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Dradatia.Busi;
using Xss.Ralrolia;
using Xunit;

namespace Ixrerio.Tests
{
    public class DradatiaTests
    {
        private static readonly XssCredentials Credentials = new XssCredentials { KeyId = "K1", Base64Key = Convert.ToBase64String(Encoding.UTF8.GetBytes("secret-key")) };

        private static string Hmac(string text)
        {
            using (var sha1 = new HMACSHA1(Encoding.UTF8.GetBytes("secret-key")))
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        [Fact]
        public void FileRequestUrlCarriesKeyTimeAndItsHmacSignature()
        {
            string signature;
            string url = DradatiaRequestSigner.SignGetOrDeleteFileRequest(Credentials, "photos", "a/b.jpg", 1234, out signature);

            // The signed text is the path plus key and requestTime, and the URL adds the signature
            // URL-encoded because Base64 can contain "+", "/" and "=".
            Assert.Equal(Hmac("files/photos/a/b.jpg?key=K1&requestTime=1234"), signature);
            Assert.Equal("files/photos/a/b.jpg?key=K1&requestTime=1234&signature=" + HttpUtility.UrlEncode(signature), url);
        }

        [Fact]
        public void BulkDownloadSignsTheBucketAndPathsButLeavesThemOutOfTheUrl()
        {
            string signature;
            var request = new BulkDownloadRequest { Bucket = "photos", Paths = new List<string> { "a.jpg", "b.jpg" } };
            string url = DradatiaRequestSigner.SignBulkDownloadRequest(Credentials, request, 7, out signature);

            // The bucket and the comma-joined paths are part of the signed text, but the URL
            // carries only key, requestTime and signature.
            Assert.Equal(Hmac("files?key=K1&requestTime=7&bucket=photos&paths=a.jpg,b.jpg"), signature);
            Assert.StartsWith("files?key=K1&requestTime=7&signature=", url);
        }

        [Fact]
        public void EncryptedTextDecryptsBackToTheOriginal()
        {
            // Checks only that the output differs from the input and that Decrypt restores it, not
            // any particular ciphertext.
            string encrypted = DradatiaEncryptor.Encrypt("key id and secret");

            Assert.NotEqual("key id and secret", encrypted);
            Assert.Equal("key id and secret", DradatiaEncryptor.Decrypt(encrypted));
        }
    }
}
