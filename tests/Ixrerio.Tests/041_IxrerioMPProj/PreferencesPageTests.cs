using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;
using Ixrerio.Busi.DataTransfer.Services;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The Control Center's Preferences page (107's PreferencesView over 162's SetupWindowView) over a SQLite product
    /// database: ControlCenterPresenter makes the DesktopPreferenceDialogPresenter and SetupWindowView drives it (its
    /// handlers first, then Initialized, then OnLoad when it is shown); the setup shell lists the pages.
    /// </summary>
    public class PreferencesPageTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "PreferencesPageTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private DesktopPreferenceDialogPresenter NewPreferences()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "preferences");
            // The install's local data folder (its LocalData setting), where the recycle bin settings the dialog loads live.
            if (Core.Data.Paths.GetLocalDataPath() == null) Core.Data.Paths.LocalDataPath = Path.Combine(Path.GetTempPath(), "Ixrerio.Tests-local");
            // As ControlCenterPresenter.PreferencesPresenter makes it (the window model's UI document of a first start).
            var localPrefService = new LocalPreferenceService(state);
            var model = new DesktopPreferenceDialogModel(false, localPrefService.LoadAllPreferences,
                                                         localPrefService.SavePrefDefaults, null, state, new JalterelUIDoc());
            return new DesktopPreferenceDialogPresenter(model);
        }

        [Fact]
        public void ThePreferencesPageOpensOnTheEnvironmentSettings()
        {
            DesktopPreferenceDialogPresenter presenter = NewPreferences();

            // SetupWindowView.Initialize (PreferencesView hands it the presenter): clean-up, page handlers, the dialogs'
            // handlers, Initialized; then its Loaded handler's OnLoad.
            presenter.CleanUp();
            presenter.ShowPromptAction += (prompt, onClosed) => { };
            presenter.ShowProgressFormAction += model => { };
            presenter.Initialized();
            presenter.OnLoad();

            // The shell lists the environment pages (general, configuration) of a state that offers no security set-up,
            // and the window shows the first.
            Assert.Equal(new[] { presenter.RcGeneral, presenter.RcConfiguration },
                         presenter.SetupShellPresenter.Pages.Select(p => p.Header).ToArray());
            Assert.Equal(presenter.RcGeneral, presenter.SetupShellPresenter.CurrentPage);
        }

        [Fact]
        public void TheRecycleBinMovesProgressFormFollowsTheMoveAndClosesWhenItEnds()
        {
            string from = Directory.CreateDirectory(Path.Combine(_dataPath, "bin-old")).FullName;
            string to = Directory.CreateDirectory(Path.Combine(_dataPath, "bin-new")).FullName;
            foreach (string name in new[] { "a.zip", "b.zip", "c.zip" })
                File.WriteAllText(Path.Combine(from, name), name);

            // The preferences model's move once the user answers Yes; SetupWindowView's ShowProgressFormHandler shows it
            // in a ProgressFormView over a ProgressFormPresenter, whose ViewModelFinished closes the window.
            var move = new MoveFilesProgressFormModel(new DirectoryInfo(from), new DirectoryInfo(to), false, "");
            var progress = new ProgressFormPresenter(move);
            var closed = new ManualResetEvent(false);
            progress.ViewModelFinished += (s, e) => closed.Set();
            move.Start();

            Assert.True(closed.WaitOne(30000));
            // With no dispatcher here the worker's last progress reports may land after its completion, each on a pool
            // thread, and the presenter's change notifications wait for a dispatcher that no one runs.
            SpinWait.SpinUntil(() => progress.Value == 3, 5000);
            Assert.True(progress.ShouldBeClosed);
            Assert.False(move.ManualCancel);
            Assert.Equal(3, progress.Maximum);
            Assert.Equal(3, progress.Value);
            Assert.Empty(Directory.GetFiles(from));
            Assert.Equal(new[] { "a.zip", "b.zip", "c.zip" }, Directory.GetFiles(to).Select(Path.GetFileName).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void CancellingTheProgressFormClosesItAsAUserCancel()
        {
            var model = new ProgressFormModel("", 10);
            var progress = new ProgressFormPresenter(model);
            bool finished = false;
            progress.ViewModelFinished += (s, e) => finished = true;

            // The form's cancel button (its CancelCommand).
            progress.CancelCommand.Execute(null);

            Assert.True(finished);
            Assert.True(model.ManualCancel);
            Assert.True(progress.ShouldBeClosed);
        }
    }
}
