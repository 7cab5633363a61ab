/*
 * Checks code that tells options apart by their resource text: a built-in project filter, a
 * preferences page, and the pick-list hint. Each test builds its own product database under a
 * unique temp folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data;
using Core.Db.Tables;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.Busi.DataTransfer.Services;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The resource tables ship each name the code asks of them with its own name as its text (Directory.Build.targets'
    /// ShipStringNames), so the code that tells things apart by their text tells them apart.
    /// </summary>
    public class ResourceStringTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, so the databases made here never collide and can be
        /// deleted whole.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ResourceStringTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void ABuiltInProjectFilterFilters()
        {
            // One profile and one estimate are set up, so the unfiltered list is expected to hold
            // exactly one project.
            Xm8State state = ProductDatabase.State(_dataPath, "resourcestrings");
            ProjectListTests.InstallProfile(state.CoreTables, 101, "XM");
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", "ALPHA-1", state.UserCode, out existed));
            var list = new ProjectSmartListViewModel(state);
            try
            {
                var handler = (ProjectSmartListDataHandler)list.DataHandler;
                Assert.Single(ProjectListTests.Load(handler));

                // The filter box's "show none" (ProjectSmartListView hands the chosen code to ChooseProjectFilter).
                list.ChooseProjectFilter(Ixrerio.Data.Res.RS.SHOW_NONE_TEXT);

                // After the "show none" filter is chosen, the same handler must load no projects.
                Assert.Empty(ProjectListTests.Load(handler));
            }
            finally
            {
                // CleanUp runs even when an assert fails, so the list view model is always
                // released.
                list.CleanUp();
            }
        }

        [Fact]
        public void APreferencesPageOpensItsOwnPage()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "resourcestrings");
            ProjectListTests.InstallProfile(state.CoreTables, 101, "XM");
            // Gives the preferences a local data folder when none is set.
            if (Core.Data.Paths.GetLocalDataPath() == null) Core.Data.Paths.LocalDataPath = Path.Combine(Path.GetTempPath(), "Ixrerio.Tests-local");
            var localPrefService = new LocalPreferenceService(state);
            // The model is given the local service's load and save-defaults methods, and the UI
            // document is a new JalterelUIDoc.
            var presenter = new DesktopPreferenceDialogPresenter(new DesktopPreferenceDialogModel(false, localPrefService.LoadAllPreferences,
                                                                 localPrefService.SavePrefDefaults, null, state, new JalterelUIDoc()));
            SystemConfigurationDefaultsPresenter shown = null;
            // The other two actions are given empty handlers, so a prompt or progress form raised
            // during loading does nothing.
            presenter.ShowSystemConfigDefaultsPage += p => shown = p;
            presenter.ShowPromptAction += (prompt, onClosed) => { };
            presenter.ShowProgressFormAction += model => { };
            // Initialized and then OnLoad, in that order, before the page is changed.
            presenter.Initialized();
            presenter.OnLoad();

            // The setup shell's tree selects the configuration page (SetupShellView binds CurrentPage).
            presenter.SetupShellPresenter.CurrentPage = presenter.RcConfiguration;

            // Selecting the configuration page must raise ShowSystemConfigDefaultsPage.
            Assert.NotNull(shown);
        }

        [Fact]
        public void OnlyThePickListTypeShowsThePickListHint()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "resourcestrings");
            var presenter = new TagSmartListPresenter(new TagSmartListModel(state, false));

            // The tag list's add panel: the type chosen from its type list.
            presenter.AddEditSelectedType = presenter.TagTypeList.Single(t => t == TagTypeText.GetTypeText(TagTypeEnum.PickList));
            Assert.True(presenter.PicklistInputHintVisible);
            presenter.AddEditSelectedType = presenter.TagTypeList.Single(t => t == TagTypeText.GetTypeText(TagTypeEnum.Date));
            // The date type must hide the hint that the pick-list type showed.
            Assert.False(presenter.PicklistInputHintVisible);
        }
    }
}
