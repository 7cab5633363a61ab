using System;
using System.ComponentModel;
using System.IO;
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
    }
}
