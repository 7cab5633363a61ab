using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The claim manager's reinspection report (ReinspectionPlusPresenter over its model) on a project opened from a
    /// SQLite product database: what the adjuster records through the presenter lands in the project's claim
    /// document, marks the project changed, and is in the project saved and read back.
    /// </summary>
    public class ReinspectionPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ReinspectionPresenterTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "claims");
        }

        [Fact]
        public void TheReinspectionIsRecordedInTheProject()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, NewState());
            project.Changed = false;
            var presenter = new ReinspectionPlusPresenter(new ReinspectionPlusModel(project));

            presenter.RepairsCompleted = true;
            presenter.PercentCompleted = 80;
            presenter.PercentCompletedExpl = "Drywall hung, paint left";
            presenter.InsuredRepairs = null;

            ReinspectionPlusDoc recorded = ((ProjectDoc)project).ClaimInfo.ReinspectionPlus;
            Assert.Equal(YesNoUnsetEnum.Yes, recorded.RepairsCompleted);
            Assert.Equal(YesNoUnsetEnum.Unset, recorded.InsuredRepairs);
            Assert.True(project.Changed);

            // The project as it is saved (uncompressed: the compressed save stops at the Xceed licence check) and read back.
            byte[] bytes;
            Assert.True(project.Save(out bytes, false));
            var reopened = new ProjectDoc();
            Assert.True(reopened.Load(bytes, false));
            Assert.Equal(80, reopened.ClaimInfo.ReinspectionPlus.PercentCompleted);
            Assert.Equal("Drywall hung, paint left", reopened.ClaimInfo.ReinspectionPlus.PercentCompletedExpl);
            Assert.Equal(YesNoUnsetEnum.Yes, reopened.ClaimInfo.ReinspectionPlus.RepairsCompleted);
        }
    }
}
