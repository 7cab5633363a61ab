/*
 * Runs ECS.exe as a child process against an EcsGatewayServer on a free local port, then checks
 * the output file the program writes. In the first test the server answers from two admin XML
 * records and the request asks for one claim number. The answer must carry that claim's PolicyID
 * and nothing of the other claim. In the second test nothing listens on the port, so the run must
 * end with exit code 12 and no output file. Each test works in its own temp folder, passed last to
 * ProgramRunner.Run, and the relative req.xml and out.xml are read and written there.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EcsGateway;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class EcsTests
    {
        [Fact]
        public void SavesTheGatewaysAnswerForTheClaimsAsked()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ecs-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "admin"));
            File.WriteAllText(Path.Combine(dir, "admin", "a.xml"),
                "<JalterelAdminInfoVO><ClaimNumber>A100</ClaimNumber><Format>ECS 0</Format><PolicyID>P-7</PolicyID></JalterelAdminInfoVO>");
            File.WriteAllText(Path.Combine(dir, "admin", "b.xml"),
                "<JalterelAdminInfoVO><ClaimNumber>B200</ClaimNumber><Format>ECS 0</Format><PolicyID>P-8</PolicyID></JalterelAdminInfoVO>");
            var request = new AdminReqDoc();
            request.Add(new AdminReqClaimNumDoc { ClaimNumber = "B200" });
            Assert.True(request.Save(Path.Combine(dir, "req.xml"), false));

            int port = FreePort();
            var gateway = new EcsGatewayServer(port, Path.Combine(dir, "admin"));
            gateway.Start();
            try
            {
                // The arguments are the gateway URL, then the request file and the output file,
                // both named relative to dir.
                ProgramRunner.Run("ECS.exe", "http://localhost:" + port + "/ccs/services/ECSWSGateway req.xml out.xml", out string output, dir);
                var answer = File.ReadAllText(Path.Combine(dir, "out.xml"));
                Assert.Contains("<PolicyID>P-8</PolicyID>", answer);
                Assert.DoesNotContain("A100", answer);
            }
            finally
            {
                // Stopping in finally releases the port even when an assertion above fails.
                gateway.Stop();
            }
        }

        [Fact]
        public void AnUnreachableGatewayEndsWithTheDownloadError()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ecs-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var request = new AdminReqDoc();
            request.Add(new AdminReqClaimNumDoc { ClaimNumber = "A100" });
            Assert.True(request.Save(Path.Combine(dir, "req.xml"), false));

            // FreePort has already released this port and no server is started, so the download
            // has nothing to connect to.
            int exit = ProgramRunner.Run("ECS.exe", "http://localhost:" + FreePort() + "/ccs/services/ECSWSGateway req.xml out.xml", out string output, dir);
            Assert.Equal(12, exit); // EcsExeError.UnableToDownload
            Assert.False(File.Exists(Path.Combine(dir, "out.xml")));
        }

        /// <summary>
        /// Binding a listener to port 0 makes the OS pick an unused loopback port. The listener is
        /// stopped so the caller can bind that port, or leave it empty.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
