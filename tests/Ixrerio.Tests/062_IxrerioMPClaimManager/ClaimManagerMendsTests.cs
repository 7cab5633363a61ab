/*
 * Tests 062's claim manager presenters against a new project built on a SQLite product database in
 * a per-instance temp folder, which Dispose removes. NewProject clears Changed, so later
 * assertions on that flag see only what the test's edits did. Each presenter is built straight
 * from its model and driven through the properties and commands its view binds. The assertions
 * then read back either the presenter or the project's claim document, checking that the two stay
 * in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 062's claim reports: the general loss report's enclosures, coverage lines and remark
    /// buttons, the loss recap's loss of use line, valuation link and required input checks, the narrative report's
    /// section text, and the edits that mark the claim changed.
    /// </summary>
    public class ClaimManagerMendsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and
        /// database and no state is shared between tests.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ClaimManagerMendsTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Deletes the whole tree, including the database files ProductDatabase.State created, and
        /// only when the folder exists.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private EstData NewProject()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "claimmends"));
            // Cleared here so that the Changed assertions reflect only the edits a test makes
            // afterwards.
            project.Changed = false;
            return project;
        }

        /// <summary>The general loss report as 142's report manager opens it.</summary>
        private static GeneralLossReportPresenter OpenGeneralLoss(EstData project)
        {
            // Initialized is called right after construction, the order the view uses. Each call
            // makes a new presenter, so opening the report twice reads only what was stored in the
            // project.
            var presenter = new GeneralLossReportPresenter(new GeneralLossReportModel(project));
            presenter.Initialized();
            return presenter;
        }

        [Fact]
        public void OldEnclosuresFillTheCustomSlotsOnceAndTheUsersEditsStay()
        {
            EstData project = NewProject();
            GeneralLossRptDoc report = ((ProjectDoc)project).ClaimInfo.GeneralLossRpt;
            // Two old enclosures in list order: the first is expected in Custom1 and the second in
            // Custom2.
            report.OldEnclosures.Add(new EnclosureDoc { Name = "Mold report" });
            report.OldEnclosures.Add(new EnclosureDoc { Name = "Engineer letter" });

            GeneralLossReportPresenter presenter = OpenGeneralLoss(project);
            Assert.True(presenter.IsCustom1Checked);
            Assert.Equal("Mold report", presenter.Custom1Desc);
            Assert.Equal("Engineer letter", presenter.Custom2Desc);

            // These are edits made through the presenter. Reopening must show them rather than the
            // old enclosures copied in again, which shows the copy happens once.
            presenter.Custom1Desc = "Mold survey";
            presenter.IsCustom2Checked = false;

            // The report opened again.
            presenter = OpenGeneralLoss(project);
            Assert.Equal("Mold survey", presenter.Custom1Desc);
            Assert.False(presenter.IsCustom2Checked);
        }

        [Fact]
        public void TheGeneralLossReportKeepsItsLossOfUseLineAndLeavesEditOffWithNothingSelected()
        {
            EstData project = NewProject();
            // A loss of use limit of 2000 and total of 500 give the report a loss of use amount to
            // show as a coverage line.
            project.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit = 2000;
            project.Adm.CoverageLossInfo.Coverages.LossOfUseTotal = 500;
            GeneralLossReportPresenter presenter = OpenGeneralLoss(project);

            GLCoverageLinesPresenter lines = presenter.GetCoverageLinePresenter();
            presenter.Refresh();
            // Refresh runs after the lines presenter is taken, and the loss of use line is
            // expected last in its collection.
            Assert.Equal(RS.XC_CM_LOSS_OF_USE, lines.GLCoverageLineCollection.Last().Name);

            // No remark selected: Add, then Cancel.
            presenter.AddBtnCommand.Execute(null);
            // After Add and Cancel with no remark selected there is nothing to edit, so Edit must
            // stay disabled.
            presenter.CancelBtnCommand.Execute(null);
            Assert.False(presenter.EditBtnCommand.IsEnabled);
        }

        [Fact]
        public void TheLossRecapLinesOfAFloodClaimKeepToTheLimitAndToValuation()
        {
            EstData project = NewProject();
            project.Info.ProjType = ProjectType.FemaFlood;
            CoveragesDoc coverages = project.Adm.CoverageLossInfo.Coverages;
            coverages.AddCoverage(null, new CoverageDoc { Name = "Detached garage", Type = CovBaseType.OtherStructures, PolicyLimit = 20000 });
            // A loss of 1500 above a limit of 1000: both claim amounts are capped at the limit,
            // 1000, not the loss.
            coverages.LossOfUseCovLimit = 1000;
            coverages.LossOfUseTotal = 1500;

            var recap = new LossRecapPresenter(new LossRecapModel(project, false));
            LossRecapCoverageLinePresenter lossOfUse = recap.CoverageLines.Single(line => line.IsLossOfUse);
            Assert.Equal(1000, lossOfUse.ReplacementCostValueClaimAmount);
            Assert.Equal(1000, lossOfUse.ActualCashValueClaimAmount);

            // Raising the loss to 1800 writes through to the coverage total, yet both claim
            // amounts stay at the 1000 limit.
            lossOfUse.ReplacementCostLossAmount = 1800;
            Assert.Equal(1800, coverages.LossOfUseTotal);
            Assert.Equal(1000, lossOfUse.ReplacementCostValueClaimAmount);
            Assert.Equal(1000, lossOfUse.ActualCashValueClaimAmount);

            // Full valuation is not available on this installation, so no line links to it.
            LossRecapCoverageLinePresenter garage = recap.CoverageLines.Single(line => line.CoverageDoc.Type == CovBaseType.OtherStructures);
            // The valuation feature is not available in this state, so the garage line's valuation
            // link must be hidden.
            Assert.False(project.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.FullValuation));
            Assert.False(garage.IsValuationSLVisible);
        }

        [Fact]
        public void NarrativeTextIsReadAndWrittenInTheSectionShown()
        {
            EstData project = NewProject();
            // Adds two narrative sections to the table in this order; the callback asserts that
            // each was newly added.
            foreach (string name in new[] { "Cause of loss", "Damage" })
                project.Xm8State.Xm8Tables.NarrativeSection.AddIfNotExistAsync(name, "", (existed, added) => Assert.True(added));
            // Saved when the table listed the sections the other way round.
            NarrSectionsDoc saved = ((ProjectDoc)project).ClaimInfo.NarrativeRpt.Sections;
            saved.Add(new NarrSectionDoc { Name = "Damage", Text = "Ceiling stained" });
            saved.Add(new NarrSectionDoc { Name = "Cause of loss", Text = "Pipe burst" });

            var presenter = new NarrativeReportPresenter(new NarrativeReportModel(project));
            // The index is found by name rather than assumed, because the presenter's list and the
            // saved document hold the sections in different orders.
            presenter.SelectedNarrativeIndex = presenter.NarrativeSections.ToList().FindIndex(s => s.Name == "Cause of loss");
            Assert.Equal("Pipe burst", presenter.NarrativeText);

            // Writing the text must change only the saved section with the same name, not the one
            // at the same position.
            presenter.NarrativeText = "Supply line burst";
            Assert.Equal("Supply line burst", saved.Cast<NarrSectionDoc>().Single(s => s.Name == "Cause of loss").Text);
            Assert.Equal("Ceiling stained", saved.Cast<NarrSectionDoc>().Single(s => s.Name == "Damage").Text);
        }

        [Fact]
        public void ACheckResultWithoutStatusDoesNotStopLaterChecks()
        {
            EstData project = NewProject();
            var recap = new LossRecapPresenter(new LossRecapModel(project, true));
            var replacementCost = new ReplacementCostReportPresenter(new ReplacementCostReportModel(project, true));
            // Counts checker calls; each CheckReqInput is expected to reach the checker once.
            int asked = 0;
            Func<List<string>, Action<List<Violation>>, bool> checker = (rules, done) =>
            {
                asked++;
                // Every result lacks a status. The second call on each presenter shows that the
                // first did not stop later checks.
                done(new List<Violation> { ClaimReportsMendsTests.WithoutStatus() });
                return true;
            };
            recap.CheckRequiredInputAsync = checker;
            replacementCost.CheckRequiredInputAsync = checker;

            recap.CheckReqInput();
            recap.CheckReqInput();
            replacementCost.CheckReqInput();
            replacementCost.CheckReqInput();

            // Four: two calls on each of the two presenters.
            Assert.Equal(4, asked);
        }

        [Fact]
        public void EditingTheClientPhoneOrTheSupplementalClaimMarksTheClaimChanged()
        {
            EstData project = NewProject();
            // The referral presenter is built before Changed is cleared, so only the phone edit
            // can set the flag.
            var referral = new AssignReferralPresenter(new AssignReferralModel(project));
            project.Changed = false;
            referral.ClientPhone = "8015551234";
            Assert.True(project.Changed);

            // AutoUpdateCM is turned off before the presenter is built; the entered 2500 is then
            // expected to read back as entered.
            project.ClaimInfo.AutoUpdateCM = false;
            var replacementCost = new ReplacementCostReportPresenter(new ReplacementCostReportModel(project));
            project.Changed = false;
            replacementCost.SupplementalClaim = 2500;
            Assert.Equal(2500, replacementCost.SupplementalClaim);
            Assert.True(project.Changed);
        }
    }
}
