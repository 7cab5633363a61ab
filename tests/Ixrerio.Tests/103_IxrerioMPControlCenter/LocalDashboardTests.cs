using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The control center's local projects dashboard (103) over a SQLite product database. LocalProjectsPresenter
    /// (a WPF presenter that also starts the dashboard header, the filters and the sync queues) loads its grid the way
    /// this test does: it asks the estimate table for a page of filtered selection items (GetFilterSelectionItemsAsync
    /// with the EstimatePagedQueryParams it builds) and makes each item a ProjectGridRow over the core tables, which
    /// reads the row's profile, claim number and insured from the item and its status text through ProjectStatusData.
    /// </summary>
    public class LocalDashboardTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "LocalDashboardTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            if (Core.Data.Paths.GetDataPath() == null) Core.Data.Paths.DataPath = _dataPath;
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var saved = new Settings(_dataPath, false)
            {
                // A name of its own: the shared tables' caches are kept per database name and instance.
                Driver = DriverEnum.SQLite, Server = databaseFolder, Database = "dashboard",
                Owner = "", User = "", Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);
            var shared = new SharedTableManagers(new SharedTables());
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(shared.Shared)));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            var failed = new List<TableResult>();
            foreach (TableManagerCollection collection in new TableManagerCollection[] { shared, managers })
            {
                info = null;
                Assert.True(collection.Connect(_dataPath, false, out failure, ref info, false, false), info);
                Assert.True(collection.CreateAllTables(failed, new List<Table>(), null, true, true),
                    string.Join("; ", failed.ConvertAll(f => f.ToString())));
            }
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            Xm8Tables tables = managers.Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            // A profile as the install leaves it (test data, no licence key): its row and its installed-profile row.
            Assert.True(tables.CoreTables.Profile.Add(new ProfileRecord { ID = 101, Application = ApplicationEnum.Normal, Code = "XM", Name = "Profile XM", Folder = "XM" }));
            Assert.True(tables.CoreTables.InstalledProfile.Add(new InstalledProfileRecord { ID = 101, ExpirationDate = new XWDateTime(true).AddDays(1) }));
            return new Xm8State(tables);
        }

        private static void AddProject(Xm8State state, string name, string insured, string claim)
        {
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", name, state.UserCode, out existed));
            var record = new EstimateRecord { Profile = "XM", Name = name, User = state.UserCode, Description = insured, Extra = claim };
            Assert.True(state.Xm8Tables.Estimate.UpdateRec("XM", name, record));
        }

        [Fact]
        public void TheLocalDashboardListsTheProjectsOfTheDatabase()
        {
            Xm8State state = NewState();
            AddProject(state, "ALPHA-1", "Smith", "C-2");
            AddProject(state, "BETA-2", "Jones", "C-1");

            // The page the presenter asks for: from the first row, sorted by the claim number (the table's Extra column), ascending.
            var queryParams = new EstimatePagedQueryParams
            {
                FirstRow = 1, MaxRows = 50, SearchString = "", FilterType = Ixrerio.Data.ProjDoc.ProjFilterTypeEnum.InsuredName,
                OrderBy = EstimateOrderByEnum.Extra, Descending = false
            };
            List<EstimateSelectionItem> items = null;
            var loaded = new ManualResetEventSlim();
            state.Xm8Tables.Estimate.GetFilterSelectionItemsAsync(queryParams, (list, returned) =>
            {
                items = list?.ToList();
                loaded.Set();
            });
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(30)));
            Assert.NotNull(items);

            List<ProjectGridRow> rows = items.Select(item => new ProjectGridRow(item, state.CoreTables, new ConcurrentDictionary<string, ProjectGridRow>())).ToList();

            // The grid shows each project under its insured's name, with its code, claim number and profile code.
            Assert.Equal(new[] { "Jones", "Smith" }, rows.Select(r => r.Name));
            Assert.Equal(new[] { "BETA-2", "ALPHA-1" }, rows.Select(r => r.ProjectCode));
            Assert.Equal(new[] { "C-1", "C-2" }, rows.Select(r => r.ClaimNumber));
            Assert.All(rows, r => Assert.Equal("XM", r.ProfileCode));
            // A project just added is new, and a local row says so.
            Assert.All(rows, r => Assert.Equal(ProjectStatusData.ConvertStatusToDisplayString(false, Ixrerio.Data.ProjDoc.ProjectStatus.New, StatusAffix.None), r.StatusData.DisplayStatus));
        }
    }
}
