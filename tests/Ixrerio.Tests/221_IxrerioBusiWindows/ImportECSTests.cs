/*
 * Builds a real SQLite product database in a GUID-named temp folder, then drives an ECS import end
 * to end without a server and checks the estimate fields it fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// An ECS download turned into an estimate with no server: a test claim (starting "99") gets
    /// its response from TestECSClient, the client ImportECS.MakeECSClient picks for such claims,
    /// and the response goes through the download handler's steps (status check, then
    /// ImportECS.FillECSEstimate) into a new EstimateDoc, over a SQLite product database.
    /// </summary>
    public class ImportECSTests : IDisposable
    {
        /// <summary>
        /// Owned by this instance: the settings, the database and the core folder all go under it,
        /// and Dispose removes it.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ImportECSTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Checked first because the folder exists only once NewDatabase has run.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8TableManagers NewDatabase()
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            // The settings file written here is what each Connect below reads from the data
            // folder.
            var saved = new Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite, Server = databaseFolder, Database = "ixrerio",
                Owner = "", User = "", Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // The first Connect reaches the server so that Create can make the database. The
            // second connects to it so that CreateAllTables can add the tables, and the third must
            // succeed against the finished schema.
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            // Because info is passed by ref, it is cleared before each Connect so that the message
            // shown on failure comes from that call alone.
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            return managers;
        }

        [Fact]
        public void AnEcsResponseFillsTheEstimate()
        {
            Xm8Tables tables = NewDatabase().Ixrerio;
            // Instance and profile are set before Xm8State is built over the tables, and the
            // profile code set here is the one the estimate reports.
            tables.Instance = 3;
            tables.SetProfile("2T");
            var state = new Xm8State(tables);

            const string claim = "991234567";
            var details = new ECSProjDetails { ClaimNumber = claim, OriginalProjectName = "ECS-TEST" };
            IECSClient client = new TestECSClient(claim);
            // For a claim starting 99 the test client answers locally, and Download records the
            // answer in details.DownloadStatus.
            client.Download(details);
            Assert.True(details.DownloadStatus.ReceivedResponse);

            string msg = "";
            // This is the same status and claim check the download handler runs before filling.
            Assert.True(ImportECS.CheckForSuccessStatusAndMatchingClaimNumber(claim, client.ResponseXML, ref msg), msg);
            var estDoc = new EstimateDoc();
            Assert.True(ImportECS.FillECSEstimate(state, client.ResponseXML, "ECS-TEST", claim, estDoc, false, ref msg), msg);

            Assert.Equal("ECS-TEST", estDoc.Info.ProjCode);
            Assert.Equal("2T", estDoc.Info.ProfileCode);
            // These values come from the test client's fixed response.
            Assert.Equal("1234567890", estDoc.Info.SystemID);
            Assert.Equal(claim, estDoc.Adm.CoverageLossInfo.Claim);
            Assert.Equal("Insured", estDoc.Contacts.Client.Name);
            Assert.Equal("Agent", estDoc.Adm.AgentCode);
            Assert.Equal("CC", estDoc.Adm.CoverageLossInfo.Catastrophe);

            // A claim number the response does not hold fills nothing.
            Assert.False(ImportECS.FillECSEstimate(state, client.ResponseXML, "ECS-OTHER", "990000001", new EstimateDoc(), false, ref msg));
        }
    }
}
