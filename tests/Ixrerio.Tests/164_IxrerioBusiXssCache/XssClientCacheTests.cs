/*
 * Puts one attachment into an XssClientCache whose storage server address leads nowhere. It then
 * checks that the attachment is read back from the local cache directory and listed in the control
 * file as awaiting upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ixrerio.Busi.XssCache;
using Xunit;

namespace Ixrerio.Tests
{
    public class XssClientCacheTests
    {
        [Fact]
        public void PutAttachmentIsKeptInTheLocalCacheAndReadBackWithoutTheServer()
        {
            var root = Path.Combine(Path.GetTempPath(), "xsscache-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            TestRun.SetDataPathIfUnset();
            // These static settings are made before the cache is constructed.
            XssCacheBase.BaseUrl = "http://127.0.0.1:9/";   // no storage server: uploads wait
            XssClientCache.BasePath = root;
            XssCacheBase.InitializeAuthenticationToken("KEY", "PARAM", new List<string> { "PROF" });
            var guid = Guid.NewGuid().ToString();

            using (var cache = new XssClientCache())
            {
                cache.Open("prof", guid);
                Assert.True(cache.PutStream("photo.jpg", new MemoryStream(Encoding.ASCII.GetBytes("jpeg bytes"))));

                Assert.True(cache.IsCached("photo.jpg"));
                Assert.False(cache.IsCached("other.jpg"));
                Assert.Equal("jpeg bytes", Encoding.ASCII.GetString(cache.GetByteArray("photo.jpg")));
                cache.Close();
            }

            // The cache's control file records the attachment as still waiting for upload.
            var control = File.ReadAllText(Path.Combine(root, "PROF^" + guid + ".xml"));
            // The control file is named PROF^ plus the GUID, though Open was given "prof".
            Assert.Contains("photo.jpg", control);
            // The counter is static, so other caches in the same run may add to it.
            Assert.True(XssClientCache.ItemsWaitingForUpload >= 1);
            Directory.Delete(root, true);
        }
    }
}
