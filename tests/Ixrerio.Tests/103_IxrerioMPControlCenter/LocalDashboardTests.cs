using System;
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
using Ixrerio.MP.ControlCenter.Presenter;
using Shared.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The control center's local projects dashboard (103) over a SQLite product database, through its presenter as the
    /// program joins it: LocalProjectsMenu makes LocalProjectsPresenter (with its dashboard header, filters and message
    /// hub subscriptions) over the logged-in state, and LocalProjectsView's grid asks it for the first page of rows.
    /// </summary>
    public class LocalDashboardTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "LocalDashboardTests-" + Guid.NewGuid().ToString("N"));

        private LocalProjectsPresenter _presenter;

        public void Dispose()
        {
            _presenter?.Dispose();
            GlobalXm8StateWrapper.Xm8State = null;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            Xm8TableManagers managers = ProductDatabase.Create(_dataPath, "dashboard");
            TableManager.ConnectFailureEnum failure;
            string info = null;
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
            var record = new EstimateRecord { Profile = "XM", Name = name, User = state.UserCode, Description = insured, Extra = claim, ProjectID = Guid.NewGuid().ToString() };
            Assert.True(state.Xm8Tables.Estimate.UpdateRec("XM", name, record));
        }

        [Fact]
        public void TheLocalDashboardListsTheProjectsOfTheDatabase()
        {
            Xm8State state = NewState();
            AddProject(state, "BETA-2", "Jones", "C-1");
            AddProject(state, "ALPHA-1", "Smith", "C-2");
            // As the program's login leaves it (Shared's DatabaseInitializer): the dashboard takes its state from here.
            GlobalXm8StateWrapper.Xm8State = state;
            Shared.Managers.FactoryManager.PreferenceFactory = new Ixrerio.MP.Global.Model.PreferenceFactory();
            Shared.Util.TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            // The presenter is made on the program's UI thread and sends its grid changes through that thread's context
            // (Mono has no DispatcherSynchronizationContext: a plain one runs them here).
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            // As LocalProjectsMenu makes it, and as LocalProjectsView's grid then drives it: a page of 48 rows, sorted by the project column.
            var presenter = _presenter = new LocalProjectsPresenter(new LocalProjectsModel(state, null)) { PageSize = 48 };
            // Its last step posts the grid's layout update to WPF's application dispatcher (UpdateUi: Application.Current,
            // null with no WPF application, as under the WPF stand-in); the rows are in the grid by then.
            Exception layout = Record.Exception(() => presenter.UpdateRows(0, EstimateOrderByEnum.ProjectName, true));
            Assert.True(layout == null || (layout is NullReferenceException && layout.StackTrace.Contains("OnGetProjectsCompleted")), layout?.ToString());

            // The grid shows each project under its insured's name, with its code, claim number and profile code.
            List<ProjectGridRow> rows = presenter.Projects.ToList();
            Assert.Equal(new[] { "ALPHA-1", "BETA-2" }, rows.Select(r => r.ProjectCode));
            Assert.Equal(new[] { "Smith", "Jones" }, rows.Select(r => r.Name));
            Assert.Equal(new[] { "C-2", "C-1" }, rows.Select(r => r.ClaimNumber));
            Assert.All(rows, r => Assert.Equal("XM", r.ProfileCode));
            // A project just added is new, and a local row says so.
            Assert.All(rows, r => Assert.Equal(ProjectStatusData.ConvertStatusToDisplayString(false, Ixrerio.Data.ProjDoc.ProjectStatus.New, StatusAffix.None), r.StatusData.DisplayStatus));
        }
    }
}
