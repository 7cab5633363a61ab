/*
 * Exercises the storage-service client against an in-process HTTP listener that answers each
 * relative URL through a test-supplied function and records every URL and ClientId header it
 * receives. Before each signed request the client fetches "time" and puts key, requestTime and
 * signature into the query. AssertSigned recomputes that signature with HMAC-SHA1 to check it. The
 * tests cover a single download, length-prefixed bulk downloads, a chunked upload with progress
 * events, and failures that come back as unsuccessful results carrying a reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Xss.Busi;
using Xunit;

namespace Ixrerio.Tests
{
    public class XssBusiTests
    {
        /// <summary>
        /// Base64 secret handed to the client at construction; AssertSigned decodes it to recompute
        /// each expected signature.
        /// </summary>
        private const string Key = "c2VjcmV0LWtleS1ieXRlcw==";
        /// <summary>
        /// Body of every "time" reply; signed requests must echo it as requestTime.
        /// </summary>
        private const string Time = "1700000000000";

        [Fact]
        public void DownloadFileToSignsEachRequestWithServerTimeAndCopiesTheFile()
        {
            // Any URL not matched here gets null, which the server turns into a 500.
            using (var server = new StorageServer(url =>
                url == "time" ? Reply(Time)
                : url.StartsWith("length/bkt/dir/a.txt?") ? Reply("{\"Success\":true,\"FileLength\":5}")
                : url.StartsWith("files/bkt/dir/a.txt?") ? Reply("hello")
                : null))
            {
                var destination = new MemoryStream();
                // The path is given with a backslash, but the handlers only match "dir/a.txt", so
                // the request succeeds only if the client sends forward slashes.
                var result = server.Client.DownloadFileTo("bkt", "dir\\a.txt", destination);

                Assert.True(result.Success, result.Error);
                Assert.Equal("hello", Encoding.ASCII.GetString(destination.ToArray()));
                // Splitting on '/' and '?' keeps the first segment, e.g.
                // "length/bkt/dir/a.txt?..." gives "length"; the order shows a fresh time fetch
                // before each signed request.
                Assert.Equal(new[] { "time", "length", "time", "files" }, server.Urls.Select(u => u.Split('/', '?')[0]));
                foreach (var url in server.Urls.Where(u => u != "time"))
                {
                    Assert.Contains("key=K1&requestTime=" + Time + "&signature=", url);
                    // The signed text is the relative URL up to, but not including, "&signature=".
                    AssertSigned(url, url.Substring(0, url.IndexOf("&signature=")));
                }
                // Every request, time lookups included, carries the client's ClientId header.
                Assert.All(server.ClientIds, id => Assert.Equal(server.Client.ClientId, id));
            }
        }

        [Fact]
        public void BulkDownloadSplitsTheResponseIntoTheRequestedFilesInOrder()
        {
            // Each file is a byte count on its own CRLF-ended line followed by that many bytes: 3
            // then "abc", 0 then nothing, 2 then "xy".
            var body = Encoding.ASCII.GetBytes("3\r\nabc0\r\n2\r\nxy");
            using (var server = new StorageServer(url => url == "time" ? Reply(Time) : url.StartsWith("files?") ? body : null))
            {
                var files = new Dictionary<string, MemoryStream>();
                var completed = new List<string>();
                var request = new BulkDownloadRequest { Bucket = "bkt", Paths = { "a\\1.txt", "2.txt", "3.txt" } };

                var result = server.Client.BulkDownload(request,
                    (bucket, path, length) => files[bucket + ":" + path + ":" + length] = new MemoryStream(),
                    (bucket, path) => completed.Add(path));

                Assert.True(result.Success, result.Error);
                // Backslashes in requested paths come back as forward slashes, and the zero-length
                // file still gets its stream.
                Assert.Equal(new[] { "bkt:a/1.txt:3", "bkt:2.txt:0", "bkt:3.txt:2" }, files.Keys);
                Assert.Equal("abc", Encoding.ASCII.GetString(files["bkt:a/1.txt:3"].ToArray()));
                Assert.Equal("xy", Encoding.ASCII.GetString(files["bkt:3.txt:2"].ToArray()));
                Assert.Contains("a/1.txt", completed);
                Assert.Contains("3.txt", completed);
                // The paths are part of what is signed, though only the query is sent.
                var url = server.Urls.Last();
                // The signed text is the sent query plus "&bucket=" and the comma-joined paths.
                AssertSigned(url, url.Substring(0, url.IndexOf("&signature=")) + "&bucket=bkt&paths=a/1.txt,2.txt,3.txt");
            }
        }

        [Fact]
        public void BulkDownloadFailsWhenTheResponseEndsBeforeTheFileIsWhole()
        {
            // The length line promises 5 bytes, but the response ends after 3.
            var body = Encoding.ASCII.GetBytes("5\r\nabc");
            using (var server = new StorageServer(url => url == "time" ? Reply(Time) : url.StartsWith("files?") ? body : null))
            {
                var completed = new List<string>();
                var request = new BulkDownloadRequest { Bucket = "bkt", Paths = { "1.txt" } };

                var result = server.Client.BulkDownload(request, (bucket, path, length) => new MemoryStream(), (bucket, path) => completed.Add(path));

                Assert.False(result.Success);
                Assert.Empty(completed);
            }
        }

        [Fact]
        public void BulkDownloadWithACallbackReportsALengthLineThatIsNotANumber()
        {
            // The first length line is "abc", which cannot be parsed as a byte count.
            var body = Encoding.ASCII.GetBytes("abc\r\n");
            using (var server = new StorageServer(url => url == "time" ? Reply(Time) : url.StartsWith("files?") ? body : null))
            {
                var done = new ManualResetEventSlim();
                bool? success = null;
                var request = new BulkDownloadRequest { Bucket = "bkt", Paths = { "1.txt" } };

                server.Client.BulkDownloadAsync(request, (bucket, path, length) => new MemoryStream(), null,
                    (ok, error) => { success = ok; done.Set(); });

                // The bounded wait makes a callback that never fires fail the test instead of
                // hanging it.
                Assert.True(done.Wait(10000));
                Assert.False(success);
            }
        }

        [Fact]
        public void LargeFilesAreUploadedInTheChunksTheServerAsksFor()
        {
            // The values cycle through 0 to 250, so a misplaced or misordered chunk changes the
            // reassembled bytes. With a 1048576-byte chunk size this gives chunks of 1048576,
            // 1048576 and 402848 bytes.
            var data = Enumerable.Range(0, 2500000).Select(i => (byte)(i % 251)).ToArray();
            // Chunks are keyed by the index in "upload/tok/<n>", so they are concatenated in index
            // order whatever order they arrive in.
            var chunks = new SortedDictionary<int, byte[]>();
            using (var server = new StorageServer((url, posted) =>
            {
                if (url == "time") return Reply(Time);
                // Matching requires the query to start with size=2500000, the stream's full
                // length.
                if (url.StartsWith("files/bkt/big.bin?size=2500000&")) return Reply("{\"Success\":true,\"ChunkSize\":1048576,\"TotalChunks\":3,\"Token\":\"tok\"}");
                if (url.StartsWith("upload/tok/")) { chunks[int.Parse(url.Split('/', '?')[2])] = posted; return Reply("{\"Success\":true}"); }
                if (url.StartsWith("complete/tok?")) return Reply("{\"Success\":true,\"Bucket\":\"bkt\",\"Path\":\"big.bin\"}");
                return null;
            }))
            {
                var progress = new List<string>();
                server.Client.PutFileProgress += (s, e) => progress.Add(e.UploadedChunks + "/" + e.TotalChunks);

                var response = server.Client.PutFile("bkt", "big.bin", new MemoryStream(data));

                Assert.True(response.Success, response.Error);
                Assert.Equal("big.bin", response.Path);
                Assert.Equal(data, chunks.Values.SelectMany(c => c).ToArray());
                // One progress event is expected per uploaded chunk, counting up to the total the
                // server gave.
                Assert.Equal(new[] { "1/3", "2/3", "3/3" }, progress);
            }
        }

        [Fact]
        public void FailuresComeBackAsUnsuccessfulResultsWithTheReason()
        {
            // The file is shorter than the length the server gave.
            using (var server = new StorageServer(url =>
                url == "time" ? Reply(Time)
                : url.StartsWith("length/") ? Reply("{\"Success\":true,\"FileLength\":10}")
                : url.StartsWith("files/") ? Reply("hello")
                : null))
            {
                // The server announced 10 bytes but sends only 5.
                var result = server.Client.DownloadFileTo("bkt", "a.txt", new MemoryStream());
                Assert.False(result.Success);
                Assert.StartsWith("download stream failed", result.Error);
            }

            // The service refuses the length request: no download is tried.
            using (var server = new StorageServer(url =>
                url == "time" ? Reply(Time)
                : url.StartsWith("length/") ? Reply("{\"Success\":false,\"Error\":\"no such file\"}")
                : null))
            {
                var result = server.Client.DownloadFileTo("bkt", "a.txt", new MemoryStream());
                Assert.False(result.Success);
                Assert.Equal("no such file", result.Error);
                Assert.DoesNotContain(server.Urls, u => u.StartsWith("files/"));
            }

            // No server time: nothing is signed or sent.
            using (var server = new StorageServer(url => null))
            {
                // The "time" request gets a 500, so the error names that request and nothing else
                // is sent.
                var response = server.Client.GetFileLength("bkt", "a.txt");
                Assert.False(response.Success);
                Assert.StartsWith("GET time: ", response.Error);
                Assert.Equal(new[] { "time" }, server.Urls);
            }
        }

        private static byte[] Reply(string text) => Encoding.UTF8.GetBytes(text);

        private static void AssertSigned(string url, string signed)
        {
            // 11 is the length of "&signature="; the value is URL-decoded because Base64 text can
            // contain '+', '/' and '='.
            var signature = HttpUtility.UrlDecode(url.Substring(url.IndexOf("&signature=") + 11));
            var expected = Convert.ToBase64String(new HMACSHA1(Convert.FromBase64String(Key)).ComputeHash(Encoding.UTF8.GetBytes(signed)));
            Assert.Equal(expected, signature);
        }

        /// <summary>
        /// A storage service on a free local port: answers each request from the given function
        /// (null gives 500) and records the relative URLs asked for.
        /// </summary>
        private sealed class StorageServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Thread _thread;
            public readonly List<string> Urls = new List<string>();
            public readonly List<string> ClientIds = new List<string>();
            public readonly XactStorageServiceClient Client;

            public StorageServer(Func<string, byte[]> answer) : this((url, posted) => answer(url))
            {
            }

            public StorageServer(Func<string, byte[], byte[]> answer)
            {
                // Binding to port 0 makes the OS pick a free port; the probe is stopped so that
                // HttpListener can take the port over.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string baseUrl = "http://127.0.0.1:" + port;
                _listener.Prefixes.Add(baseUrl + "/");
                _listener.Start();
                _thread = new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext context;
                        // GetContext throws once Dispose closes the listener, which ends this
                        // loop.
                        try { context = _listener.GetContext(); } catch { return; }
                        // The leading '/' is removed so that handlers match relative forms such as
                        // "time" or "files/...".
                        string url = context.Request.RawUrl.Substring(1);
                        var posted = new MemoryStream();
                        // The request body is read before answering, so upload handlers receive
                        // the posted chunk.
                        context.Request.InputStream.CopyTo(posted);
                        lock (Urls) { Urls.Add(url); ClientIds.Add(context.Request.Headers["ClientId"]); }
                        byte[] reply = answer(url, posted.ToArray());
                        // A null answer becomes a 500 with an empty body.
                        context.Response.StatusCode = reply == null ? 500 : 200;
                        reply = reply ?? new byte[0];
                        context.Response.ContentLength64 = reply.Length;
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true };
                _thread.Start();
                // Credentials use key id "K1" with the shared Key; the 10-second timeout keeps a
                // stalled request from blocking a test indefinitely.
                Client = new XactStorageServiceClient(new XssCredentials("K1", Key), baseUrl) { Timeout = 10000 };
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }
    }
}
