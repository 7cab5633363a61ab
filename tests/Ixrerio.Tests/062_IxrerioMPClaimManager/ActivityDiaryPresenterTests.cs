using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The claim manager's activity diary (ActivityDiaryPresenter, behind 058's ActivityDiaryView) on a project opened
    /// from a SQLite product database, driven as the view drives it: the process list's New/Save button (the smart
    /// list's add button command), the editor fields the view binds, and the long description its RTF editor holds.
    /// </summary>
    public class ActivityDiaryPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ActivityDiaryPresenterTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>The diary of a new project, as the estimate writer makes it and the view's page initializes it.</summary>
        private ActivityDiaryPresenter OpenDiary(out EstData project)
        {
            project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "diary"));
            var presenter = new ActivityDiaryPresenter(new ActivityDiaryModel(project));
            presenter.Initialized();
            return presenter;
        }

        private static void ClickNewSave(ActivityDiaryPresenter presenter)
        {
            presenter.ProcessSmartListPresenter.SmartListPresenter.AddButton.ButtonCommand.Execute(null);
        }

        [Fact]
        public void AnActivityEnteredInTheDiaryIsSavedWithTheProject()
        {
            EstData project;
            ActivityDiaryPresenter presenter = OpenDiary(out project);

            ClickNewSave(presenter);
            Assert.True(presenter.IsInEditMode);
            presenter.Process = "INSP";
            presenter.Activity = "SITE";
            presenter.DateDue = DateTime.Today.AddDays(3);
            presenter.Description = "Inspect the basement";
            presenter.LongDescription = @"{\rtf1 Water line at 14 inches\par }";
            ClickNewSave(presenter);

            Assert.False(presenter.IsInEditMode);
            ActivityDoc saved = Assert.Single(((ProjectDoc)project).ClaimInfo.Activities);
            Assert.Equal("INSP", saved.Process);
            Assert.Equal("SITE", saved.Activity);
            Assert.Equal(DateTime.Today.AddDays(3), saved.Due.DateTime.Date);
            Assert.Equal(0, saved.Completed.DateTime.Ticks);

            // The project as it is saved (uncompressed: the compressed save stops at the Xceed licence check) and read back.
            byte[] bytes;
            Assert.True(project.Save(out bytes, false));
            var reopened = new ProjectDoc();
            Assert.True(reopened.Load(bytes, false));
            ActivityDoc read = Assert.Single(reopened.ClaimInfo.Activities);
            Assert.Equal("Inspect the basement", read.Description);
            Assert.Equal(@"{\rtf1 Water line at 14 inches\par }", read.LongDescription);
        }

        [Fact]
        public void AnActivityWithNeitherDateIsRefusedWithAWarning()
        {
            EstData project;
            ActivityDiaryPresenter presenter = OpenDiary(out project);
            var warnings = new List<string>();
            presenter.Warning += (message, onClosed) => warnings.Add(message);

            ClickNewSave(presenter);
            presenter.Process = "INSP";
            presenter.Activity = "SITE";
            ClickNewSave(presenter);

            Assert.Single(warnings);
            Assert.True(presenter.IsInEditMode);
            Assert.Empty(((ProjectDoc)project).ClaimInfo.Activities);
        }
    }
}
