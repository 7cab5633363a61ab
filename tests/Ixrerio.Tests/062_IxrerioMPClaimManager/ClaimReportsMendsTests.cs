/*
 * Tests 062's claim report presenters on new projects over a SQLite product database in a
 * per-instance temp folder. Found and WithoutStatus build Violation results like those the
 * required-input checker returns, one carrying a field status and one carrying none. Each check
 * test installs its own CheckRequiredInputAsync delegate, which counts calls and may feed these
 * results to the completion callback. Counting calls across repeated CheckReqInput runs shows
 * whether a presenter keeps checking after a result it cannot match to a field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 062's claim report presenters: the final report's later alteration and prior loss
    /// rows, the required-input checks of the preliminary, final and proof of loss reports, and the Galtavex
    /// switches' change notices. (067's formula screen models do not load under Mono: BaseFormulaControlModel's
    /// BitmapSource field needs WPF's PresentationCore.)
    /// </summary>
    public class ClaimReportsMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ClaimReportsMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private EstData NewProject()
        {
            return EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "claims"));
        }

        /// <summary>
        /// Builds a violation for one required field, with the rule name INSPECT_ followed by the
        /// field's enum name and the given status. The remaining arguments are zero, empty, null or
        /// false.
        /// </summary>
        private static Violation Found(RequiredField field, RequiredInputStatus status)
        {
            return new Violation(0, "", "INSPECT_" + field, 0, 0, "", ViolationEditor.AdminDates, 0, 0, null, null,
                false, false, false, false, new RequiredFieldStatus(field, status));
        }

        /// <summary>
        /// Same shape, but with a null RequiredFieldStatus, the result a presenter must pass over
        /// without stopping. It is internal so the claim manager tests can reuse it.
        /// </summary>
        internal static Violation WithoutStatus()
        {
            return new Violation(0, "", "INSPECT_OTHER", 0, 0, "", ViolationEditor.AdminDates, 0, 0, null, null,
                false, false, false, false, null);
        }

        [Fact]
        public void TheThirdAlterationAndSecondPriorLossCanBeFilledInFirst()
        {
            EstData project = NewProject();
            var presenter = new FinalReportPresenter(new FinalReportModel(project, false));

            // The third alteration and the second prior loss are set while no earlier rows exist
            // yet.
            presenter.AlterationsDescription3 = "Porch enclosed";
            presenter.PriorLossesAmount2 = 2500;

            Assert.Equal("Porch enclosed", presenter.AlterationsDescription3);
            // The earlier rows read back as empty instead of failing.
            Assert.Equal(string.Empty, presenter.AlterationsDescription1);
            Assert.Equal(2500, presenter.PriorLossesAmount2);
            // Setting row three also creates rows one and two, so the document holds three
            // alterations.
            Assert.Equal(3, ((ProjectDoc)project).ClaimInfo.FinalRpt.Alterations.Count);
        }

        [Fact]
        public void ReportChecksRunOnceTheCheckerIsAssigned()
        {
            EstData project = NewProject();
            var preliminary = new PreliminaryReportPresenter(new PreliminaryReportModel(project, true));
            var final = new FinalReportPresenter(new FinalReportModel(project, true));
            int asked = 0;
            // Counts calls and never invokes done, so no result is applied to the presenter.
            Func<List<string>, Action<List<Violation>>, bool> checker = (rules, done) => { asked++; return true; };

            // The inspection page builds the presenter first and hands it the checker afterwards.
            preliminary.CheckReqInput();
            // No checker is assigned yet, so these calls cannot reach the counter.
            final.CheckReqInput();
            preliminary.CheckRequiredInputAsync = checker;
            final.CheckRequiredInputAsync = checker;
            preliminary.CheckReqInput();
            final.CheckReqInput();

            // Two: only the runs after the checker was assigned reach it.
            Assert.Equal(2, asked);
        }

        [Fact]
        public void APreliminaryCheckAppliesEveryResultAndKeepsTheStateCertificationError()
        {
            var presenter = new PreliminaryReportPresenter(new PreliminaryReportModel(NewProject(), true));
            int asked = 0;
            presenter.CheckRequiredInputAsync = (rules, done) =>
            {
                asked++;
                // A result without status comes first, then an empty state certification and an OK
                // field. The empty certification must still be marked after the first result is
                // passed over.
                done(new List<Violation>
                {
                    WithoutStatus(),
                    Found(RequiredField.OriginGeneralNfaStateCert, RequiredInputStatus.EMPTY),
                    Found(RequiredField.ADVANCE_TO_RESERVE, RequiredInputStatus.OK),
                });
                return true;
            };

            presenter.CheckReqInput();
            // The EMPTY status on the state certification field turns on its required marker.
            Assert.True(presenter.CertificationStateReqVisible);
            presenter.CheckReqInput();
            // Both runs reached the checker, so the first run did not block the second.
            Assert.Equal(2, asked);
        }

        [Fact]
        public void AResultWithoutStatusDoesNotStopLaterChecks()
        {
            EstData project = NewProject();
            var proof = new ProofOfLossPresenter(new ProofOfLossModel(project, true));
            var final = new FinalReportPresenter(new FinalReportModel(project, true));
            int asked = 0;
            Func<List<string>, Action<List<Violation>>, bool> checker = (rules, done) =>
            {
                asked++;
                // A result without status followed by an empty final report date, which the final
                // report must still flag.
                done(new List<Violation> { WithoutStatus(), Found(RequiredField.FINAL_RPT_DATE_OF_REPORT, RequiredInputStatus.EMPTY) });
                return true;
            };
            proof.CheckRequiredInputAsync = checker;
            final.CheckRequiredInputAsync = checker;

            proof.CheckReqInput();
            proof.CheckReqInput();
            final.CheckReqInput();
            Assert.True(final.DateOfFinalReportErrorVisible);
            final.CheckReqInput();

            // Four: two runs on each presenter, none of them stopped by the result without status.
            Assert.Equal(4, asked);
        }

        [Fact]
        public void TheGaltavexSwitchesNotifyTheirOwnNames()
        {
            EstData project = NewProject();
            var forms = new GaltavexFormsPresenter(new GaltavexFormsModel(project));
            var reports = new GaltavexReportsPresenter(new GaltavexReportsModel(project));
            var changed = new List<string>();
            forms.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Both presenters report into one list, so the order of the notices can be checked as
            // well as their names.
            reports.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            forms.ProofOfLoss = !forms.ProofOfLoss;
            reports.AddionalLivingExpenses = !reports.AddionalLivingExpenses;
            reports.AppraisalRecap = !reports.AppraisalRecap;
            reports.ReinspectionPlus = !reports.ReinspectionPlus;

            // Each toggle must raise exactly one notice under its own property name, in the order
            // the properties were set.
            Assert.Equal(new[] { "ProofOfLoss", "AddionalLivingExpenses", "AppraisalRecap", "ReinspectionPlus" }, changed);
        }
    }
}
