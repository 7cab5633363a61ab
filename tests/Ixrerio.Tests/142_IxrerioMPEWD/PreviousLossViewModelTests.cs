using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate writer's previous-loss pages (142's PreviousLossViewModel) as 149's PreviousLoss view drives them, on an
    /// estimate over a SQLite product database: the view's combo box lists ClaimCollection and sets SelectedClaim, its
    /// tab strip shows PreviousLossPageCollection and sets CurrentPreviousLossViewModel when a tab is chosen, and each
    /// page's template binds that page's fields.
    /// </summary>
    public class PreviousLossViewModelTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "PreviousLossViewModelTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private EstData NewEstimate()
        {
            return EstData.CreateNewEst("00", "SMITH-WATER", null, ProductDatabase.State(_dataPath, "previousloss"));
        }

        private static PrevLossXm8Doc Xm8Loss(string claim, string typeOfLoss, double gross, double deductible)
        {
            var loss = new PrevLossXm8Doc { ClaimNumber = claim, GrossEstimate = gross, DateOfLoss = new XWDateTime(2019, 6, 1) };
            loss.CoverageLossInfo.TOL.Code = typeOfLoss;
            loss.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Name = "Dwelling", Type = CovBaseType.Structural, Deductible = deductible });
            return loss;
        }

        [Fact]
        public void ThePreviousLossTabShowsTheFirstClaimAndFollowsTheClaimChosenInItsList()
        {
            EstData estimate = NewEstimate();
            estimate.PreviousLossesIxrerio.Add(Xm8Loss("CLM-1", "WATER", 1234.5, 500));
            estimate.PreviousLossesIxrerio.Add(Xm8Loss("CLM-2", "FIRE", 800, 250));

            // The tab's page (197's PreviousLossViewModelIxrerio) as LazyInitPreviousLoss hands it to the view.
            var viewModel = new PreviousLossViewModel(estimate, PreviousLossType.Ixrerio);
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal(new[] { "CLM-1", "CLM-2" }, viewModel.ClaimCollection);
            Assert.Equal("CLM-1", viewModel.SelectedClaim);
            // No sketch in the loss: the info page alone, already current (the tab the view shows first).
            var info = Assert.IsType<PreviousLossXm8InfoViewModel>(Assert.Single(viewModel.PreviousLossPageCollection));
            Assert.Same(info, viewModel.CurrentPreviousLossViewModel);
            Assert.Equal("WATER", info.TypeOfLoss);
            Assert.Equal(1234.5.ToString("C"), info.EstimateAmount);
            var coverage = Assert.Single(info.CoverageCollection);
            Assert.Equal("Dwelling", coverage.CoverageName);
            Assert.Equal(500.0.ToString("C"), coverage.CoverageDeductible);

            // The claim chosen in the view's list: the pages are made again for it and the tab strip is told.
            viewModel.SelectedClaim = "CLM-2";

            var second = Assert.IsType<PreviousLossXm8InfoViewModel>(Assert.Single(viewModel.PreviousLossPageCollection));
            Assert.NotSame(info, second);
            Assert.Same(second, viewModel.CurrentPreviousLossViewModel);
            Assert.Equal("FIRE", second.TypeOfLoss);
            Assert.Equal(800.0.ToString("C"), second.EstimateAmount);
            Assert.Contains("CurrentPreviousLossViewModel", changed);
        }

        [Fact]
        public void TheClaimSearchTabLoadsTheInsuredPageWhenItsTabIsChosen()
        {
            EstData estimate = NewEstimate();
            var loss = new PrevLossISODoc { ClaimNumber = "ISO-7" };
            loss.Insurer.Name = "Mutual Carrier";
            loss.Insureds.Add(new ISOInsuredDoc { Name = "Pat Smith", Occupation = "Teacher" });
            ISOLossInfoDoc previous = loss.PreviousInfo;
            previous.TOLDesc = "Hail";
            previous.AdjusterCompanyName = "Adjusters Inc";
            previous.PolicyNumber = "POL-42";
            previous.DateOfLoss = new XWDateTime(2018, 4, 2);
            previous.OriginalInceptionDate = new XWDateTime(2018, 1, 1);
            previous.ExpirationDate = new XWDateTime(2019, 1, 1);
            previous.Reserved.Building = 2000;
            estimate.PreviousLossesISO.Add(loss);

            // The claim search tab's page (197's PreviousLossViewModelIso, LazyInitPreviousLossClaimSearch).
            var viewModel = new PreviousLossViewModel(estimate, PreviousLossType.Iso);

            Assert.Equal("ISO-7", Assert.Single(viewModel.ClaimCollection));
            Assert.Equal(2, viewModel.PreviousLossPageCollection.Count);
            var info = Assert.IsType<PreviousLossIsoInfoViewModel>(viewModel.PreviousLossPageCollection[0]);
            var insured = Assert.IsType<PreviousLossIsoInsuredViewModel>(viewModel.PreviousLossPageCollection[1]);
            Assert.Same(info, viewModel.CurrentPreviousLossViewModel);
            Assert.Equal("Mutual Carrier", info.InsurerName);
            Assert.Equal("Pat Smith", info.SelectedInsured);
            Assert.Equal("Teacher", info.InsuredOccupation);
            // The second tab's page is not loaded until it is chosen.
            Assert.Null(insured.PolicyNumber);

            // The view's tab strip writes the chosen tab's page back.
            viewModel.CurrentPreviousLossViewModel = insured;

            Assert.Same(insured, viewModel.CurrentPreviousLossViewModel);
            Assert.Equal("Hail", insured.TypeOfLoss);
            Assert.Equal("Adjusters Inc", insured.Adjuster);
            Assert.Equal("POL-42", insured.PolicyNumber);
            Assert.Equal(new DateTime(2018, 1, 1).ToShortDateString() + " - " + new DateTime(2019, 1, 1).ToShortDateString(), insured.PolicyDateRange);
            Assert.Equal(3, insured.LossInformationAmountCollection.Count);
            Assert.Equal(2000.0.ToString("C"), insured.LossInformationAmountCollection[0].Building);
        }
    }
}
