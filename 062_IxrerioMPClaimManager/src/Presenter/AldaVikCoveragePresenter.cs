/*
 * Formats coverage details from the estimate's coverage-and-loss document as display strings: the
 * policy number, the effective period and a deductible. Every property reads the model on each
 * access through CovLosInfo, so nothing is cached and Refresh only has to announce a change for
 * the view to show new values.
 */
using System.Text;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AldaVikCoveragePresenter : Presenter<AldaVikCoverageModel>
    {
        public AldaVikCoveragePresenter([NotNull] AldaVikCoverageModel model)
            : base(model)
        {
        }
        /// <summary>
        /// Walks the model's estimate each time it is read instead of holding a reference, so a
        /// replaced coverage document is still seen.
        /// </summary>
        [NotNull]
        private CovLossInfoDoc CovLosInfo
        {
            get
            {
                return _model.EstData.EstimateDoc.Adm.CoverageLossInfo;
            }
        }

        /// <summary>
        /// Policy number from claim.CoverageLossInfo doc
        /// </summary>
        [NotNull]
        public string Policy
        {
            get
            {
                return CovLosInfo.Policy;
            }
        }

        /// <summary>
        /// Effective period from claim.CoverageLossInfo doc
        /// </summary>
        [NotNull]
        public string EffectiveDate
        {
            get
            {
                return GetEffectiveDateString();
            }
        }

        /// <summary>
        /// Gets the first non-zero deductible
        /// </summary>
        [NotNull]
        public string Deductible
        {
            get
            {
                // Example: coverages with deductibles 0, 500 and 1000 give 500, shown in the
                // current culture's currency format; when no coverage has a positive deductible
                // the result is 0 and an empty string is shown instead of a zero amount.
                double deductible = GetFirstNonZeroDeductible();

                return SysMath.CompareDoubles(deductible, 0.0) == 1 ? 
                    deductible.ToString("C") : string.Empty;
            }
        }

        public override void Initialized()
        {
        }

        [NotNull]
        private string GetEffectiveDateString()
        {
            // Both ends must be set, with ticks above zero; if either is missing the period is
            // left blank rather than half-filled. Otherwise the two short dates are joined by a
            // localized connecting word with a space on each side.
            if (CovLosInfo.PolicyStart.Ticks > 0 && CovLosInfo.PolicyEnd.Ticks > 0)
            {
                var sb = new StringBuilder();
                sb.Append(CovLosInfo.PolicyStart.ToShortDateString());
                sb.Append(" ");
                sb.Append(RS.XC_CM_APPR_PLUS_TO);
                sb.Append(" ");
                sb.Append(CovLosInfo.PolicyEnd.ToShortDateString());
                return sb.ToString();
            }
            return string.Empty;
        }

        private double GetFirstNonZeroDeductible()
        {
            CoverageDoc coverage;
            // Walks the coverages in order with GetFirst and GetNext, and the loop relies on
            // coverage becoming null to stop; zero and negative deductibles are skipped and the
            // first one greater than zero is returned.
            CovLosInfo.Coverages.GetFirst(false, out coverage);
            while (coverage != null)
            {
                if (SysMath.CompareDoubles(coverage.Deductible, 0.0) == 1)
                {
                    return coverage.Deductible;
                }
                CovLosInfo.Coverages.GetNext(false, ref coverage);
            }
            return 0.0;
        }

        public void Refresh()
        {
            // Announces a change with an empty name instead of naming each property; every
            // property here is computed from the model on read.
            OnChange(string.Empty);
        }
    }
}
