/*
 * Starts an HttpListener on a free local port for each test instance and serves it from a
 * background task. It then calls HttpUtils and XidClient against it. The server echoes the method,
 * path and request body. It answers 404 for /missing and sends a failure XID reply for /xid.
 * Dispose closes the listener, which ends the serving loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// HttpUtils against a listener on this machine: a GET gives the body, a POST sends its
    /// content, and a refused request reports false with the server's status; the ID server's
    /// client reads its failure reply.
    /// </summary>
    public class CoreSysHttpTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;

        public CoreSysHttpTests()
        {
            // Binding a TcpListener to port 0 lets the system pick a free port; it is stopped at
            // once so HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _baseUrl = "http://localhost:" + port + "/";
            _listener.Prefixes.Add(_baseUrl);
            _listener.Start();
            Task.Run(() => Serve());
            // The accessor is set through the type, so the No setting applies to every HttpUtils
            // in the process, not just this test's.
            HttpUtils.ProxyServerOptionAccessor = () => ProxyServerOption.No;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // A GET has an empty body, so the echo ends in a space, as in "GET /prices ".
                string answer = context.Request.Url.AbsolutePath == "/xid"
                    ? "<XID status='failure' message='DB: xid lookup failed'/>"
                    : context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body;
                // Only /missing gets 404; the answer body is written in either case.
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        [Fact]
        public void GetAndPostReturnTheServersAnswer()
        {
            var http = new HttpUtils();
            Assert.True(http.Get(_baseUrl + "prices", out string response));
            Assert.Equal("GET /prices ", response);
            Assert.True(http.Post(_baseUrl + "upload", "<Estimate/>", out response));
            Assert.Equal("POST /upload <Estimate/>", response);
        }

        [Fact]
        public void PostSendsNonAsciiContentWhole()
        {
            var http = new HttpUtils();
            // ö and ß take two bytes each in UTF-8, so the echo matches only if the whole encoded
            // content was sent.
            Assert.True(http.Post(_baseUrl + "upload", "<Note>Gr\u00f6\u00dfe</Note>", out string response));
            Assert.Equal("POST /upload <Note>Gr\u00f6\u00dfe</Note>", response);
        }

        [Fact]
        public void RefusedRequestReportsFalseAndTheStatus()
        {
            var http = new HttpUtils();
            Assert.False(http.Get(_baseUrl + "missing", out string response));
            // A refused request leaves response null; the status code is read afterwards from the
            // HttpUtils instance.
            Assert.Null(response);
            Assert.Equal(HttpStatusCode.NotFound, http.StatusCode);
        }

        [Fact]
        public void AnIdServerFailureWithoutAnErrorCodeIsReportedWhole()
        {
            AuthorizeUserResponse response = new XidClient(_baseUrl + "xid", "en-US").AuthorizeUser("ann", "secret");
            Assert.False(response.Success);
            // The failure reply has a message but no error code, so the client reports -1 and
            // passes on the message as given.
            Assert.Equal(-1, response.ErrorCode);
            Assert.Equal("DB: xid lookup failed", response.Message);
        }
    }
}
