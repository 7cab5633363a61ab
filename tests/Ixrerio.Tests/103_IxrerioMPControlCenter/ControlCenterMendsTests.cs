using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Menu.Preferences;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Low.Menu;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The control center's (103) models over a SQLite product database: a filter edited and saved as the filter
    /// dialog's Save (ProjectFilterPresenter.OnSave → GetCurrentData) writes it, and the project preferences page as its
    /// menu (ProjectMenu) makes it over the dashboard's state.
    /// </summary>
    public class ControlCenterMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ControlCenterMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            DashboardPresenterBase.Xm8State = null;
            Shared.Data.GlobalXm8StateWrapper.Xm8State = null;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A saved filter that shows every project, opened for editing in the dialog.</summary>
        private ProjectFilterModel EditFilterShowingAll()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "filtermends");
            var filter = new ProjFilterDoc { Name = "All" };
            filter.ShowAll();
            return new ProjectFilterModel(null, filter, state, false);
        }

        /// <summary>
        /// Saves the dialog as it stands. The filter document is written in place first; storing it then compresses it,
        /// which Xceed's licence check refuses here, so that refusal alone is let through.
        /// </summary>
        private static void SaveUnchanged(ProjectFilterModel model)
        {
            Exception error = Record.Exception(() => model.GetCurrentData(out _, out _));
            Assert.True(error == null || error is LicenseException, error?.ToString());
        }

        [Fact]
        public void AFilterWithEveryStatusAndTypeSavedUnchangedStillShowsThemAll()
        {
            ProjectFilterModel model = EditFilterShowingAll();
            // The dialog shows a full selection as an empty one.
            Assert.Empty(model.ProjectStatusSelectedItems);
            Assert.Empty(model.ProjectTypeSelectedItems);

            SaveUnchanged(model);

            ProjFilterDoc saved = model.Filter;
            Assert.True(saved.StatusInProgress);
            Assert.True(saved.StatusCompleted);
            Assert.True(saved.StatusReassigned);
            Assert.True(saved.StatusClosed);
            Assert.True(saved.StatusReview);
            Assert.True(saved.StatusPended);
            Assert.True(saved.StatusUploaded);
            Assert.True(saved.Estimates);
            Assert.True(saved.Assignments);
        }

        [Fact]
        public void TheResequenceOptionCanBeToggledOnAFreshProjectPreferencesPage()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "projectprefmends");
            // The page reads the dashboard's state (MenuModelBase.Xm8State).
            DashboardPresenterBase.Xm8State = state;
            var model = new ProjectPreferencesModel(new ProjectMenu(null, 0, state));

            model.ResequenceOnComplete = !model.ResequenceOnComplete;
        }

        /// <summary>
        /// The program's UI thread as the cloud list meets it: work sent to it runs on that other thread, which is first
        /// busy looking a row up (GetProject, as the presenters do when a sync message comes in).
        /// </summary>
        private sealed class BusyUiContext : SynchronizationContext
        {
            public CloudProjectsModel Model;

            public override void Send(SendOrPostCallback d, object state)
            {
                var ui = new Thread(() => { Model.GetProject("none"); d(state); }) { IsBackground = true };
                ui.Start();
                ui.Join();
            }
        }

        [Fact]
        public void AReloadOfTheCloudListOffTheUiThreadClearsItWhileTheUiThreadLooksUpARow()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "cloudmends");
            // As the program's login leaves it: the cloud list model takes its state and preferences from here.
            Shared.Data.GlobalXm8StateWrapper.Xm8State = state;
            Shared.Managers.FactoryManager.PreferenceFactory = new Ixrerio.MP.Global.Model.PreferenceFactory();
            // The model is made on the UI thread and sends its grid changes through that thread's context.
            var ui = new BusyUiContext();
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            CloudProjectsModel model;
            try
            {
                model = ui.Model = new CloudProjectsModel(state) { PageSize = 50 };
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }
            var cleared = new ManualResetEventSlim();
            model.Projects.CollectionChanged += (s, e) => cleared.Set();

            // As the filter's setter runs it: on a pool thread, reloading from the first row.
            Task download = Task.Run(() => model.GetEstimateListFromCloudAsync(model.PageSize, true));

            Assert.True(cleared.Wait(TimeSpan.FromSeconds(30)), download.Exception?.ToString() ?? "the grid was never cleared");
            // The server request that follows has no server here.
            Record.Exception(() => download.Wait(TimeSpan.FromSeconds(30)));
        }
    }
}
