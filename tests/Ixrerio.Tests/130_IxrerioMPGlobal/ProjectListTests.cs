using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Busi;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Busi.EstimateData;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The project list and the new-project dialog of Ixrerio.MP.Global over a SQLite product database.
    /// The list is ProjectSmartListViewModel (as 041's dashboard makes it); its grid loads the rows through the
    /// view model's pager (GetPagedData), which queries the estimate table and makes the rows, each naming its
    /// profile from the installed profiles. Opening a project goes on in 227's EstimateManager, which opens the estimate writer window; the
    /// test goes as far as the project read back by the row's key. The new project goes through NewProjectPresenter,
    /// made as EstimateManager.AddProjectAsync makes it and driven as its view would (002's NewProjectView is out, so
    /// AddProjectAsync shows no dialog and its presenter cannot be reached); on OK the project is added as
    /// EstimateManager's private CreateNewEDPL adds it.
    /// </summary>
    public class ProjectListTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjectListTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            var managers = ProductDatabase.Create(_dataPath, "projectlist");
            TableManager.ConnectFailureEnum failure;
            string info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            Xm8Tables tables = managers.Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            InstallProfile(tables.CoreTables, 101, "XM");
            return new Xm8State(tables);
        }

        private static void AddProject(Xm8State state, string profile, string name, string claim)
        {
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist(profile, name, state.UserCode, out existed));
            Assert.False(existed);
            var record = new EstimateRecord { Profile = profile, Name = name, User = state.UserCode, Extra = claim };
            Assert.True(state.Xm8Tables.Estimate.UpdateRec(profile, name, record));
        }

        /// <summary>
        /// A profile as the program's install leaves it in the tables: its profile row and its installed-profile row
        /// for this version (the program writes the latter when the licence server grants the profile, which
        /// no server here does; this is test data, no licence key).
        /// </summary>
        internal static void InstallProfile(ICoreTables core, int id, string code)
        {
            Assert.True(core.Profile.Add(new ProfileRecord { ID = id, Application = ApplicationEnum.Normal, Code = code, Name = "Profile " + code, Folder = code }));
            Assert.True(core.InstalledProfile.Add(new InstalledProfileRecord { ID = id, ExpirationDate = new XWDateTime(true).AddDays(1) }));
        }

        /// <summary>One load of the list's pager as the list view model runs it, the rows it hands on.</summary>
        internal static List<ProjectSLRow> Load(ProjectSmartListDataHandler handler)
        {
            List<ProjectSLRow> rows = null;
            EventHandler<GetPagedDataCompletedEventArgs> completed = (s, e) => rows = e.ReturnRows.Cast<ProjectSLRow>().ToList();
            handler.GetPagedDataCompleted += completed;
            handler.GetPagedData();
            handler.GetPagedDataCompleted -= completed;
            Assert.NotNull(rows);
            return rows;
        }

        [Fact]
        public void TheListListsFiltersAndOpensTheProjectsOfTheDatabase()
        {
            Xm8State state = NewState();
            AddProject(state, "XM", "ALPHA-1", "C-2");
            AddProject(state, "XM", "BETA-2", "C-1");
            var list = new ProjectSmartListViewModel(state);
            ProjectSLRow found;
            try
            {
                var handler = (ProjectSmartListDataHandler)list.DataHandler;
                handler.SortColumn = "ClaimNum";

                // The projects tab lists the projects of the installed profiles, in the order of the chosen column.
                List<ProjectSLRow> rows = Load(handler);
                Assert.Equal(new[] { "BETA-2", "ALPHA-1" }, rows.Select(r => r.Name));
                Assert.Equal(new[] { "C-1", "C-2" }, rows.Select(r => r.ClaimNum));
                Assert.All(rows, r => Assert.Equal("XM", r.ProfileCode));

                // The recent-projects view with a search typed in lists the projects that match it.
                handler.ViewType = ProjectSmartListViewModel.ProjectSmartListViewType.RecentProjects;
                list.FilterProjectsInSmartList("ALPHA");
                found = Assert.Single(Load(handler));
                Assert.Equal("ALPHA-1", found.Name);
            }
            finally
            {
                // As the dashboard's clean-up: the list leaves the project-list refresh messages it listens to.
                list.CleanUp();
            }

            // Opening the row reads its project by the row's key (profile and name), as the list model's open does
            // before it hands the project to the estimate manager (227, which opens the estimate writer window).
            EstimateRecord record;
            Assert.True(state.Xm8Tables.Estimate.Get(found.ProfileCode, found.Name, out record));
            Assert.Equal("C-2", record.Extra);
        }

        [Fact]
        public void TheNewProjectDialogsOkAddsTheProjectUnderTheChosenProfileAndName()
        {
            Xm8State state = NewState();
            // As 227's EstimateManager.AddProjectAsync makes the dialog for the list's add (no name given); the dialog
            // itself (002's NewProjectView) is out, so the test does what the view does.
            var model = new NewProjectModel(state, false, false, null);
            var presenter = new NewProjectPresenter(model);
            // The dialog is busy while the presenter reads the profiles and types.
            Assert.True(SpinWait.SpinUntil(() => !presenter.IsBusy, TimeSpan.FromSeconds(30)));
            presenter.GetFormattedText += () => "DELTA-7";
            presenter.EventCloseWindow += presenter.DialogClosed;
            NewProjectModel closed = null;
            var done = new ManualResetEventSlim();
            presenter.WindowClosedEvent += m => { closed = m; done.Set(); };

            // The user picks the profile from the installed profiles, types the name and presses OK.
            presenter.SelectedProfile = presenter.Profiles.Single(p => p.ProfileCode == "XM");
            presenter.Project = "DELTA-7";
            presenter.CommandOk.Execute(null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(Core.MP.Model.Result.OK, closed.DialogResult);

            // What EstimateManager.NewProjectWindowClosed does on OK for a standard project (OpenNewEstimateWriter's
            // CreateNewEDPL): the estimate is made under the dialog's profile and name and added before the writer opens.
            EstData estData = EstData.CreateNewEst(closed.SelectedProfile.ProfileCode, closed.Project, "", state);
            estData.Info.ProjType = closed.SelectedProjectType.Type;
            // The estimate is added first; its billing transaction is saved compressed, which the Xceed licence check
            // (in force, see the README) refuses.
            Exception refused = Record.Exception(() => TransactionalEstimateAdmin.AddEstimateWithTransaction(estData));
            Assert.IsType<System.ComponentModel.LicenseException>(refused is TypeInitializationException ? refused.InnerException : refused);

            Assert.True(state.Xm8Tables.Estimate.Exists("XM", "DELTA-7"));
            Assert.False(state.Xm8Tables.Estimate.Exists("00", "DELTA-7"));
        }

        /// <summary>
        /// Open in XA from the project list with no fresh XactNet ticket asks for the password through the list view
        /// model's LaunchPasswordDialog, which 002's ProjectSmartListView assigns its password dialog to when it
        /// initializes (its answer goes on to the XactNet sign-in, whose message box is WPF's, which Mono lacks).
        /// </summary>
        [Fact]
        public void OpenInXAWithoutATicketAsksForThePasswordThroughTheListsDialog()
        {
            Xm8State state = NewState();
            AddProject(state, "XM", "ALPHA-1", "C-1");
            // As 107's Xact.PostLogin stamps the user's login time.
            state.UserRecord.UserDoc.LastLogin = new XWDateTime(true);
            var list = new ProjectSmartListViewModel(state);
            bool wasConnected = InternetConnection.Current.HasConnection;
            try
            {
                InternetConnection.Current.HasConnection = true;
                int asked = 0;
                // As the view assigns it: the dialog is shown.
                list.LaunchPasswordDialog = onComplete => asked++;

                Assert.Null(state.SeamlessLoginTicket);
                list.OpenInXACommand.Execute(null);
                Assert.Equal(1, asked);
            }
            finally
            {
                InternetConnection.Current.HasConnection = wasConnected;
                list.CleanUp();
            }
        }

        /// <summary>
        /// The new-project dialog as 227's EstimateManager opens it to duplicate a project (DuplicateProjectContinuedAsync:
        /// the presenter made with the source's code and profile), driven as 002's NewProjectView drives it: the project
        /// text reaches the presenter through the view's GetFormattedText (its masked text), a warning is the view's message
        /// box, and the window shut without an answer is the view's Window_Closed (Cancel when the presenter holds no
        /// dialog result).
        /// </summary>
        [Fact]
        public void TheDuplicateDialogRefusesTheSourcesNameAndAWindowShutWithoutAnswerIsACancel()
        {
            Xm8State state = NewState();
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", "ALPHA-1", state.UserCode, out existed));

            // As DuplicateProjectContinuedAsync makes the dialog for the source project ALPHA-1 of profile XM.
            var model = new NewProjectModel(state, false, false, null);
            var presenter = new NewProjectPresenter(model, "ALPHA-1", "XM");
            Assert.True(SpinWait.SpinUntil(() => !presenter.IsBusy, TimeSpan.FromSeconds(30)));
            // The dialog shows the source's name and, for a duplicate, no project-type choice.
            Assert.Equal("ALPHA-1", presenter.Project);
            Assert.Equal(System.Windows.Visibility.Collapsed, presenter.ProjectTypesVisibility);

            // The view's hookups: its masked text, its message box, its window.
            string typed = presenter.Project;
            presenter.GetFormattedText += () => typed;
            string warned = null;
            presenter.Warning += (message, onClosed) => { warned = message; onClosed?.Invoke(); };
            presenter.EventCloseWindow += presenter.DialogClosed;
            NewProjectModel closed = null;
            presenter.WindowClosedEvent += m => closed = m;

            // OK with the source's own name: the name check refuses it and the dialog stays open.
            presenter.SelectedProfile = presenter.Profiles.Single(p => p.ProfileCode == "XM");
            presenter.CommandOk.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => warned != null && !presenter.IsBusy, TimeSpan.FromSeconds(30)));
            Assert.Equal(Ixrerio.Data.Res.RS.IDS_ERR_PROJ_CODE_EXISTS("ALPHA-1"), warned);
            Assert.Null(closed);
            Assert.Null(presenter.DialogResult);

            // The user shuts the window: the view's Window_Closed finds no dialog result and cancels, so the estimate
            // manager's handler sees no OK and duplicates nothing.
            if (presenter.DialogResult == null)
                presenter.Cancel();
            presenter.CleanUp();
            Assert.NotNull(closed);
            Assert.Equal(Core.MP.Model.Result.Cancel, closed.DialogResult);
        }
    }
}
