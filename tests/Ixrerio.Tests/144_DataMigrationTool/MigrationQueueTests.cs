using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Core.Data;
using Core.Db.Database;
using Core.Sys;
using DataMigrationTool.Data;
using DataMigrationTool.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.Proj.Data;
using Shared.IoC;
using Shared.Networking.Bridge;
using Xunit;
using MigFile = DataMigrationTool.Data.MigFile;
using MigrationApp = DataMigrationTool.App;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The data migration tool's queue (144) between two SQLite product databases, the old version's (28) and the new
    /// one's (29), found as the tool finds them: the 29 data path through base_reg.ini's registry key and its Location
    /// value, the 28 one through the 28 install's registry values, its shared tables in the Common folder beside it. As
    /// App.RunTrickler does, MainModel queues the 28 projects and the queue starts. A project for the local database is
    /// not copied across: only what the cloud hands back for it is written into the 29 database, and before the upload
    /// (signed with the 28 keycode, which the 28 database lacks) the queue reads the project's document from the 28
    /// database, which holds none here, its compressed save being refused by the licence check. The tool takes it for a
    /// project not found; with the queue empty its loop ends, as the program's does, and the projects are marked done. A
    /// project's attachments not uploaded are sent before it, and archived as failed when the upload does not finish.
    /// </summary>
    public class MigrationQueueTests : IDisposable
    {
        private const string RegistryKey = @"Software\Fendanex\MigrationQueueTests";
        // Where DbAccess28 reads the 28 install (the US one: no Region is set) when its cached copy of these values,
        // C:\ProgramData\...\Jalterel28RegistryValues.dat, is not there (Mono's File.Exists takes no Windows path).
        private const string Registry28Key = @"SOFTWARE\Fendanex\Jalterel28";

        private readonly string _work = Path.Combine(Path.GetTempPath(), "MigrationQueueTests-" + Guid.NewGuid().ToString("N"));
        // Beside Core.Sys, where Registry.InitGlobalRegistryKey looks for it.
        private readonly string _baseRegIni = Path.Combine(Path.GetDirectoryName(typeof(Core.Sys.Registry).Assembly.Location), "base_reg.ini");
        private readonly string _previousRegistryKey = Core.Sys.Registry.GlobalBaseRegistryKey;
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private readonly string _previousDataPath = Paths.GetDataPath();
        private readonly bool _registry28Existed = Core.Sys.Registry.DoesPathExist(RegistryRootEnum.LocalMachine, Registry28Key);
        // The folder that DbAccess28's copy of the values goes to under Mono (C:\ProgramData\... as a relative path).
        private readonly bool _copyFolderExisted = Directory.Exists("C:");
        // Without MONO_IOMAP the copy is one file of that whole name in the working folder, read before the registry.
        private const string Copy28 = @"C:\ProgramData\Fendanex\DataMigration\Configuration\Jalterel28RegistryValues.dat";
        private readonly bool _copyExisted = File.Exists(Copy28);

        public void Dispose()
        {
            Core.Sys.Registry.DeletePath(RegistryRootEnum.LocalMachine, RegistryKey);
            if (!_registry28Existed)
                Core.Sys.Registry.DeletePath(RegistryRootEnum.LocalMachine, Registry28Key);
            Core.Sys.Registry.GlobalBaseRegistryKey = _previousRegistryKey;
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            Paths.DataPath = _previousDataPath;
            // The network set-up made DeviceSettings' singleton over this test's database, which goes below.
            DropDeviceSettings();
            File.Delete(_baseRegIni);
            if (!_copyExisted && File.Exists(Copy28))
                File.Delete(Copy28);
            if (!_copyFolderExisted && Directory.Exists("C:"))
                Directory.Delete("C:", true);
            if (Directory.Exists(_work))
                Directory.Delete(_work, true);
        }

        [Fact]
        public void AProjectsAttachmentsNotUploadedInTimeAreArchivedAndAProjectWhoseDocumentThe28DatabaseCannotGiveIsTakenAsNotFound()
        {
            // The installs: 28's data beside its Common folder, 29's data with its shared tables in its own database.
            string data28 = Path.Combine(_work, "28", "Data"), data29 = Path.Combine(_work, "29", "Data");
            ProductDatabase.Create(Path.Combine(_work, "28", "Common"), "migq28common");
            ProductDatabase.Create(data28, "migq28");
            ProductDatabase.Create(data29, "migq29");
            // The 29 data path's paths.xml names its Common Data folder by its full path: the relative form SetCommonPath
            // writes, ..\Data, resolves under Mono only with MONO_IOMAP.
            File.WriteAllText(Path.Combine(data29, "core", "paths.xml"), "<PATHS><PATH name=\"Common Data\" path=\"" + data29 + "\"/></PATHS>");
            File.WriteAllText(_baseRegIni, "[BASE_REGISTRY_SEC]\r\nBASE_REGISTRY_KEY=" + RegistryKey + "\r\n");
            Assert.True(Core.Sys.Registry.SetValue(RegistryRootEnum.LocalMachine, RegistryKey, "Location", data29));
            Assert.False(_registry28Existed, Registry28Key + " is in the registry already");
            Assert.True(Core.Sys.Registry.SetValue(RegistryRootEnum.LocalMachine, Registry28Key, "LocalData", data28));
            Assert.True(Core.Sys.Registry.SetValue(RegistryRootEnum.LocalMachine, Registry28Key, "Location", data28));

            // As App.OnStartup leaves it: the data path, the application, its folders and its parameters.
            Ixrerio.App.Helper.DbConnect28.SetDataPathTo29();
            Assert.Equal(data29, Paths.GetDataPath());
            string reason;
            ApplicationData.SetApplicationInfo(ApplicationEnum.DataMigrationTool, Environment.MachineName, out reason);
            QueueAndProcess();
        }

        /// <summary>A project of the user's in progress in the 28 database, edited today.</summary>
        private static EstData ProjectInProgress(IXm8State state28, string name, string guid)
        {
            EstData project = EstData.CreateNewEst("XM", name, null, state28);
            project.Info.ProjectGUID = guid;
            project.Info.User = "ADMIN";
            project.Info.Status = ProjectStatus.InProgress;
            project.Info.DateTimeLastModified = new XWDateTime(true);
            return project;
        }

        private static void DropDeviceSettings()
        {
            typeof(Ixrerio.MP.Global.Model.DeviceSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Apart from the installs: Mono runs MigFile's field initializers (the paths, from the installs) when it compiles a
        /// method that reads them.
        /// </summary>
        private void QueueAndProcess()
        {
            Directory.CreateDirectory(MigFile.ConfigurationLocal);
            Directory.CreateDirectory(MigFile.ConfigurationRemote);
            var parameters = new MigrationParameters { UserCode = "ADMIN", InstanceId = 3, InstanceName = "Office", Profiles = new List<string> { "XM" }, DeviceId = "device-1" };
            typeof(MigrationApp).GetField("_parameters", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, parameters);
            // As App.OnStartup goes on: the network set-up registers the network factory, which MainModel's common headers
            // (and the queue's uploads) resolve; none is registered before it.
            IoCContainer.Instance.RemoveRegisteredType<INetworkFactory>();
            DropDeviceSettings();   // a fresh start has none; another test's may stand over its deleted database
            typeof(MigrationApp).GetMethod("SetupNetworkStuff", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.Equal("device-1", IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.CommonHeaders.DeviceId);
            IXm8State state29 = DbConnect.Xm8State29;

            IXm8State state28 = DbConnect.Xm8State28;
            // A project whose document the 28 database gives back (under the 28 data path, where its documents stand): a
            // zip of its XACTDOC.XML, packed by .NET's zip writer, with a photo attached. The photo is not uploaded: the
            // 28 XSS cache holds it beside its cache id, as XssHelper finds it, and the client cache holds it waiting for
            // the storage server, which is not here.
            string guid2 = Guid.NewGuid().ToString();
            EstData project2 = ProjectInProgress(state28, "SMITH-2", guid2);
            DbConnect.SetDataPathTo28();
            Assert.True(state28.Xm8Tables.Estimate.Add(state28, project2.EstimateDoc));
            byte[] xml;
            project2.GetDOM().Write(out xml, false, true);
            xml = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(xml).Replace("</XACTDOC>", "<ATTACHED_DOCS><ATTACHED_DOC filename=\"Roof.jpg\" extFile_doc=\"EXT1\"/></ATTACHED_DOCS><EXT_FILES><EXT_FILE id=\"EXT1\" xssFilename=\"photo.jpg\"/></EXT_FILES></XACTDOC>"));
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (Stream entry = archive.CreateEntry("XACTDOC.XML").Open())
                entry.Write(xml, 0, xml.Length);
            var estimates = (Table)state28.Xm8Tables.Estimate;
            Assert.Equal(1, estimates.Update(new[] { new ColumnValue(estimates.Layout.BlobColumns().Single(), zip.ToArray()) }, null));
            Ixrerio.App.Helper.DbConnect28.SetDataPathTo29();
            string xss28 = Path.Combine(Paths.DataXM8DataPath, "XssCache", "XM_Ixrerio", guid2.Substring(0, 8));
            Directory.CreateDirectory(xss28);
            File.WriteAllText(Path.Combine(xss28, "photo.jpg"), "jpeg bytes");
            File.WriteAllText(Path.Combine(xss28, "photo.jpg.xml"), "<CacheID ProfileCode=\"XM\" Guid=\"" + guid2 + "\"/>");
            XssCacheBase.BaseUrl = "http://127.0.0.1:9/";
            XssClientCache.BasePath = Path.Combine(_work, "XssClientCache");
            using (IXssCache cache = EstData.MakeXSSCache(state28, "XM", guid2))
                Assert.True(cache.PutStream("photo.jpg", new MemoryStream(Encoding.ASCII.GetBytes("jpeg bytes"))));

            // The user's project in progress in the 28 database, edited today: the tool sends it to the local database.
            string guid = Guid.NewGuid().ToString();
            EstData project = ProjectInProgress(state28, "SMITH-1", guid);
            Assert.True(state28.Xm8Tables.Estimate.Add(state28, project.EstimateDoc));

            // As App.RunTrickler does: the 28 projects are queued, and the queue starts processing.
            MainModel.Instance.AutoAssignProjectsToInstance(parameters.Profiles);
            Assert.Equal(new[] { Tuple.Create(guid, MigrationDestination.Migration), Tuple.Create(guid2, MigrationDestination.Migration) }.OrderBy(t => t.Item1), EstimateQueueModel.Instance.GetListOfItemsInEstimateQueue().OrderBy(t => t.Item1));

            // SMITH-2's attachments are sent before it: the upload does not finish in XssHelper.GetTimeout's minute, so
            // the photo is archived as failed, under the attached document's name, and the row is marked XssFinished.
            // The project's own upload then waits for the 28 keycode; the user archives it from the queue page.
            MigrationRow row2 = AllEstimateTableProjectsModel.Instance.GetMigrationRow(guid2);
            Assert.True(SpinWait.SpinUntil(() => row2.XssFinished, 120000), "the attachments were not sent");
            Assert.Equal("jpeg bytes", File.ReadAllText(Path.Combine(MigFile.ArchiveProjectAttachmentsFolderPath, "XM", "SMITH-2", "Roof.jpg")));
            EstimateQueueModel.Instance.ArchiveProjectsImmediately(new[] { guid2 });

            // SMITH-1's pass takes the right to migrate and reads the project's document from the 28 database, which holds
            // none (its compressed save was refused by the licence check, which stays in force), so the upload and its keycode
            // are never reached: the tool takes the project for one not found. With the queue empty the loop ends, the
            // projects are marked done and, the user data backed up too, the 29 database gets the notification that the
            // migration has finished (the queue and the backup each post it on finding the other done: twice if they end
            // together).
            Assert.True(SpinWait.SpinUntil(() => File.Exists(MigFile.FinishedFilePath) && state29.CoreTables.Notifications.Count(null, null, null) > 0, 60000), "the queue did not finish");
            Assert.Equal(new[] { "ADMIN", Environment.MachineName }, File.ReadAllLines(MigFile.SingleInstanceOfMigrationFilePath).Take(2));
            Assert.Empty(EstimateQueueModel.Instance.GetListOfItemsInEstimateQueue());
            Assert.Equal("", File.ReadAllText(MigFile.EstimateQueueFilePath));
            // The history records it as not loaded, and, as after every project done, it is deleted from the 28 database;
            // nothing reached the 29 one.
            string done = File.ReadAllLines(MigFile.HistoryFilePath).Single(line => line.StartsWith(guid + "|"));
            Assert.EndsWith("|" + (int)MigrationDestination.EstimateNotFound, done);
            EstimateRecord rec;
            Assert.False(state28.Xm8Tables.Estimate.Get("XM", "SMITH-1", out rec));
            Assert.False(state29.Xm8Tables.Estimate.Get("XM", "SMITH-1", out rec));
        }
    }
}
