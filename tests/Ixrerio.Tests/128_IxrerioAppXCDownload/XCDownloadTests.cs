using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Ixrerio.Busi;
using Ixrerio.Db.Tables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The XCDownload service's download step (XCDownload.DownloadIfNeeded, which its worker runs when it wakes to
    /// download) against the XactContents query host stand-in (stubs/XCDownloadServer) started in-process, with the
    /// product database on SQLite in a data folder whose core/data.ini points at the stand-in.
    /// </summary>
    public class XCDownloadTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "XCDownloadTests-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDataPath = Paths.GetDataPath();
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private readonly List<string> _fetchedFolders = new List<string>();

        public void Dispose()
        {
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            Paths.ResetCache();
            Paths.DataPath = _previousDataPath;
            foreach (var folder in _fetchedFolders.Append(_dir))
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
        }

        [Fact]
        public void TheHierarchyDepartmentIsFetchedWholeFromTheQueryHost()
        {
            // One country of the options (USA unless the build is global) with its hierarchy department file.
            string country = Core.Sys.CountryCode.GetCode(new XCOptionsDoc().DownloadCountries[0]);
            var departments = Path.Combine(_dir, "departments", country);
            Directory.CreateDirectory(departments);
            var bytes = new byte[350000]; // more than one download step (300000 bytes)
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(departments, "Hierarchy.zip"), bytes);
            // The stand-in names the instance after its newest file's time; the new index folder takes that name.
            var instance = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(new Random().Next(30000000));
            File.SetLastWriteTimeUtc(Path.Combine(departments, "Hierarchy.zip"), instance);

            int port = FreePort();
            string data = Path.Combine(_dir, "data");
            NewDatabase(data, port);
            // As the service's OnStart does first (the database locks need the application).
            string reason;
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.XcDownload, Environment.MachineName, out reason));

            var server = new XCDownloadServer.XCDownloadServer(port, Path.Combine(_dir, "departments"));
            server.Start();
            try
            {
                var service = new Ixrerio.App.XCDownload.XCDownload();
                // The worker is in its Downloading state while it downloads; the progress callback goes on only then.
                var state = typeof(Ixrerio.App.XCDownload.XCDownload).GetField("_runState", BindingFlags.NonPublic | BindingFlags.Instance);
                state.SetValue(service, Enum.Parse(state.FieldType, "Downloading"));
                var args = new object[] { true, null };
                var result = typeof(Ixrerio.App.XCDownload.XCDownload).GetMethod("DownloadIfNeeded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);

                // The file arrives whole in the department's new index folder; expanding it then goes through the
                // zip library's licence check, which refuses here, so the update ends Failed.
                var root = new XCMilPaths().LuceneIndexRootSearchPath;
                _fetchedFolders.AddRange(Directory.GetDirectories(root, "MILSearch*").SelectMany(d =>
                    Directory.GetDirectories(d, instance.ToString("yyyyMMddHHmmss") + ".inprogress", SearchOption.AllDirectories)));
                Assert.Single(_fetchedFolders);
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(_fetchedFolders[0], "Hierarchy.zip")));
                Assert.Equal("Hierarchy", service.CurrentDepartmentName);
                Assert.Equal(100, service.PercentComplete);
                Assert.Equal(XCMilUpdateMgr.UpdateResult.Failed, result);
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>The data folder as the service finds it: data.ini, paths.xml, config.xml and the database.</summary>
        private static void NewDatabase(string data, int port)
        {
            Directory.CreateDirectory(Path.Combine(data, "core"));
            Directory.CreateDirectory(Path.Combine(data, "db"));
            File.WriteAllText(Path.Combine(data, "core", "data.ini"), "[System Settings]\r\nXC Web Services URL=http://localhost:" + port + "\r\n");
            File.WriteAllText(Path.Combine(data, "core", "paths.xml"), "<PATHS><PATH name=\"Common Data\" path=\"" + data + "\"/></PATHS>");
            // The paths below the data path (core/data.ini's folder, ...) are cached apart from it; the service
            // starts with none, so those another test left are dropped first.
            Paths.ResetCache();
            Paths.DataPath = data;
            var settings = new Core.Sys.Settings(data, false)
            {
                Driver = Core.Sys.DriverEnum.SQLite,
                Server = Path.Combine(data, "db"),
                Database = "ixrerio",
                Owner = "",
                User = "",
                Password = Server.Encrypt(""),
            };
            string reason;
            settings.SaveToXml(out reason);
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(data, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(data, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
