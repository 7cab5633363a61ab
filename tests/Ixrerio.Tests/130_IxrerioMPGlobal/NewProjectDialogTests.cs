using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Core.Data;
using Core.Sys;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Busi;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The new-project dialog (002's NewProjectView over Ixrerio.MP.Global's NewProjectPresenter) as 227's
    /// EstimateManager opens it to duplicate a project (DuplicateProjectContinuedAsync: the presenter made with the
    /// source's code and profile), driven as the view drives it: the project text reaches the presenter through the
    /// view's GetFormattedText (its masked text), a warning is the view's message box, and the window shut without an
    /// answer is the view's Window_Closed (Cancel when the presenter holds no dialog result). The OK of a new name is
    /// ProjectListTests'.
    /// </summary>
    public class NewProjectDialogTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "NewProjectDialogTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void TheDuplicateDialogRefusesTheSourcesNameAndAWindowShutWithoutAnswerIsACancel()
        {
            var managers = ProductDatabase.Create(_dataPath, "newprojectdialog");
            TableManager.ConnectFailureEnum failure;
            string info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            Xm8Tables tables = managers.Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            // A profile as the install leaves it (test data, no licence key; see ProjectListTests).
            Assert.True(tables.CoreTables.Profile.Add(new ProfileRecord { ID = 101, Application = ApplicationEnum.Normal, Code = "XM", Name = "Profile XM", Folder = "XM" }));
            Assert.True(tables.CoreTables.InstalledProfile.Add(new InstalledProfileRecord { ID = 101, ExpirationDate = new XWDateTime(true).AddDays(1) }));
            var state = new Xm8State(tables);
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", "ALPHA-1", state.UserCode, out existed));

            // As DuplicateProjectContinuedAsync makes the dialog for the source project ALPHA-1 of profile XM.
            var model = new NewProjectModel(state, false, false, null);
            var presenter = new NewProjectPresenter(model, "ALPHA-1", "XM");
            Assert.True(SpinWait.SpinUntil(() => !presenter.IsBusy, TimeSpan.FromSeconds(30)));
            // The dialog shows the source's name and, for a duplicate, no project-type choice.
            Assert.Equal("ALPHA-1", presenter.Project);
            Assert.Equal(Visibility.Collapsed, presenter.ProjectTypesVisibility);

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
            Assert.Equal(Result.Cancel, closed.DialogResult);
        }
    }
}
