/*
 * Builds the info page for an Ixrerio previous loss from its document and its coverage loss info,
 * turning dates into short date strings and money into currency strings. It also exposes a command
 * that opens the loss's estimate link. Data is loaded only when InitializeDataFromPreviousLoss
 * runs, which happens when the page becomes current.
 */
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel {
    /// <summary>
    /// One row of the coverage table: the coverage name and its deductible, already formatted as
    /// currency.
    /// </summary>
    public class PreviousLossCoverageInfo {
        public string CoverageName { get; set; }
        public string CoverageDeductible { get; set; }
        public PreviousLossCoverageInfo() {
        }
    }

    /// <summary>
    /// Info page for an Ixrerio previous loss: type and date of loss, estimate amount and link, policy
    /// type, deductible mode, and each coverage with its deductible.
    /// </summary>
    public class PreviousLossXm8InfoViewModel : PreviousLossXm8ViewModel<PrevLossXm8Doc> {
        private RelayCommand _goToEstimateCommand;

        private ObservableCollection<PreviousLossCoverageInfo> _coverageCollection;

        public string TypeOfLoss { get; set; }
        public string TypeOfLossCode { get; set; }
        public string DateOfLoss { get; set; }
        public string EstimateAmount { get; set; }
        public string EstimateLink { get; set; }
        public string PolicyType { get; set; }
        public string ApplyDeductible { get; set; }
        public ObservableCollection<PreviousLossCoverageInfo> CoverageCollection {
            get { return _coverageCollection; }
            set {
                _coverageCollection = value;
            }
        }
        public RelayCommand GoToEstimateCommand {
            get {
                // Created on first use and reused afterwards, so bindings see one command
                // instance.
                if (_goToEstimateCommand == null) {
                    _goToEstimateCommand = new RelayCommand(OnGoToEstimate);
                }
                return _goToEstimateCommand;
            }
        }

        public PreviousLossXm8InfoViewModel(PrevLossXm8Doc previousLoss)
            : base(previousLoss) {
        }

        public override string GetHeaderTitle() {
            return RS.PROJ_UI_INFO;
        }

        public override void InitializeDataFromPreviousLoss() {
            PrevLossXm8Doc lossDoc = PreviousLoss;
            // With no loss document, every display field stays unset.
            if (lossDoc == null) {
                return;
            }

            CovLossInfoDoc covLossDoc = lossDoc.CoverageLossInfo;
            TypeOfLoss = covLossDoc.TOLCode;
            TypeOfLossCode = covLossDoc.TOLCode;
            DateOfLoss = PreviousLoss.DateOfLoss.ToShortDateString();
            // Currency format in the current culture; for example, 2500 shows as $2,500.00 under
            // en-US.
            EstimateAmount = PreviousLoss.GrossEstimate.ToString("C");
            EstimateLink = PreviousLoss.XAURL;
            PolicyType = PolicyTypeItem.PolicyTypeEnumToDisplayString(covLossDoc.PolicyType);
            // The deductible mode is shown as one of two resource captions: across all coverages,
            // or per coverage.
            if (covLossDoc.ApplyDeductibleAcrossAllCoveragesUI) {
                ApplyDeductible = RS.AUDIT_DEDUCT_ACROSS;
            } else {
                ApplyDeductible = RS.COVERAGE_SPECIFIC;
            }

            // A new collection is made on each call, and rows are added by walking the coverages
            // until the cursor returns null.
            CoverageCollection = new ObservableCollection<PreviousLossCoverageInfo>();
            CoverageDoc covDoc;
            covLossDoc.Coverages.GetFirst(false, out covDoc);
            while (covDoc != null) {
                CoverageCollection.Add(new PreviousLossCoverageInfo {CoverageName = covDoc.Name, CoverageDeductible = covDoc.Deductible.ToString("C")});
                covLossDoc.Coverages.GetNext(false, ref covDoc);
            }
        }

        /// <summary>
        /// Opens the estimate link only when it parses as an absolute http or https URI; anything
        /// else, including null, returns without action.
        /// </summary>
        private void OnGoToEstimate() {
            System.Uri estimateUri;
            if (!System.Uri.TryCreate(EstimateLink, System.UriKind.Absolute, out estimateUri)
                || (estimateUri.Scheme != System.Uri.UriSchemeHttp && estimateUri.Scheme != System.Uri.UriSchemeHttps)) {
                return;
            }
            System.Diagnostics.Process.Start(estimateUri.AbsoluteUri);
        }
    }
}
