/*
 * Runs the quality agent's upload against an HTTP receiver on a local port. The constructor points
 * the data path at a temporary folder whose data.ini names that port and places an earlier report
 * in the shared FendanexQA queue; Dispose removes them. One test answers every post and expects
 * the queue emptied and deleted; the other leaves the port unbound and expects every queued report
 * kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Core.App.QualityAgent.ApplicationLogic;
using Core.App.QualityAgent.Models;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The quality agent's send job as the Send button runs it: MainViewController.UploadReport queues the new
    /// report in the temp folder's FendanexQA, then posts every queued report to the SPIDER address that
    /// data.ini's "SPIDER URL" gives (here a receiver in the test on a free local port).
    /// </summary>
    public class QualityAgentSendTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "QualityAgentSendTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The queue lives directly in the machine's temp folder, not under this test's folder, so
        /// Dispose deletes it only when it is empty.
        /// </summary>
        private readonly string _queue = Path.Combine(Path.GetTempPath(), "FendanexQA");
        private readonly string _earlier;
        private readonly int _port;

        public QualityAgentSendTests()
        {
            // Port 0 makes the system pick a free port; the probe stops at once so the send test's
            // HttpListener can bind it, and in the other test nothing listens there.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            File.WriteAllText(Path.Combine(_dataPath, "core", "data.ini"),
                "[System Settings]\r\nSPIDER URL=http://localhost:" + _port + "\r\n");
            Paths.ResetCache();
            Paths.DataPath = _dataPath;
            Directory.CreateDirectory(_queue);
            // A unique name keeps this report apart from any other files already queued.
            _earlier = Path.Combine(_queue, "earlier-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(_earlier, "<ERROR_REPORT name=\"Earlier\"><DETAIL><![CDATA[left by an earlier try]]></DETAIL></ERROR_REPORT>");
        }

        public void Dispose()
        {
            Paths.ResetCache();
            Directory.Delete(_dataPath, true);
            if (File.Exists(_earlier))
                File.Delete(_earlier);
            if (Directory.Exists(_queue) && Directory.GetFileSystemEntries(_queue).Length == 0)
                Directory.Delete(_queue);
        }

        private static MainFormModel Model()
        {
            // No estimate is attached; Desc is the text both tests look for in the new report.
            return new MainFormModel { Desc = "Saving the estimate", AttachEstimate = false };
        }

        [Fact]
        public void Send_PostsEveryQueuedReportAndDeletesTheQueue()
        {
            var bodies = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + _port + "/");
            listener.Start();
            // Each request's path and URL-decoded body are recorded under the lock before the
            // reply is written. Closing the listener in the finally makes GetContext throw, which
            // the catches take as the end of the loop; being a background thread, it cannot keep
            // the test process alive.
            var receiver = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        using (var reader = new StreamReader(context.Request.InputStream))
                            lock (bodies) bodies.Add(context.Request.Url.PathAndQuery + " " + WebUtility.UrlDecode(reader.ReadToEnd()));
                        byte[] reply = System.Text.Encoding.UTF8.GetBytes("Report received.");
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true };
            receiver.Start();
            try
            {
                // The reply text ends up as the response's Message, as the next assertions check.
                ResponseCode rc = new MainViewController().UploadReport(Model());

                Assert.True(rc.Success, rc.Message);
                Assert.Equal("Report received.", rc.Message);
                // After every post succeeds, the queue folder itself is gone, not only its files.
                Assert.False(Directory.Exists(_queue));
                lock (bodies)
                {
                    // Each report goes as the DOC form field to /collector/quality.aspx with a
                    // culture query.
                    Assert.Contains(bodies, b => b.StartsWith("/collector/quality.aspx?culture=") && b.Contains("DOC=<ERROR_REPORT name=\"Earlier\""));
                    Assert.Contains(bodies, b => b.Contains("DOC=<ERROR_REPORT app=\"x.exe\"") && b.Contains("Saving the estimate"));
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void Send_ReceiverDown_KeepsTheQueuedReports()
        {
            // Nothing listens on the port here, so the connection is refused.
            ResponseCode rc = new MainViewController().UploadReport(Model());

            Assert.False(rc.Success);
            Assert.StartsWith("Unable to connect", rc.Message);
            Assert.True(File.Exists(_earlier));
            string[] queued = Directory.GetFiles(_queue, "*.xml");
            Assert.Contains(queued, f => File.ReadAllText(f).Contains("Saving the estimate"));
            // Only the new report is deleted, so Dispose can remove the earlier one and then the
            // queue folder if nothing else is in it.
            foreach (string f in queued)
                if (f != _earlier && File.ReadAllText(f).Contains("Saving the estimate"))
                    File.Delete(f);
        }
    }
}
