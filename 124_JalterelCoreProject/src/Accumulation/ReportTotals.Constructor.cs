/*
 * Builds report totals from a project's amounts: it caches coverage IDs and Canada, profile and
 * defect-fix flags from the estimate, adds a factor-items note to the estimate info when needed,
 * then calls Empty with the given breakdown and attaches manual adjustments.
 */
using NodaTime;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        public ReportTotals(ProjAmounts projAmts, ActivityBreakdown totals)
        {
            _projAmts = projAmts;
            _covs = _projAmts.EstData.Estimate.GetCoverageIDsAndTypes();
            _isCanada = _projAmts.EstData.Estimate.Contacts.Client.Addresses.IsCanada();
            _isSF = _projAmts.EstData.Estimate.Info.ProfileCode == "2T";
            _useNew28Calc = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);
            // Factor items are on only when the Su14 defect fix is enabled and at least one of the
            // three factor features is available.
            _isFactorItems = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su14ResetReprice) &&
                             (_projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.FactorItems) || _projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.RoofingFactorOptions) || _projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.FactorOnlyReplaceItems));
            IProjInfoDoc info = _projAmts.EstData.Estimate.Info;
            // The Contains check keeps the note from being appended again when the estimate info
            // already has it.
            if (_isFactorItems && !info.DataForChangesThatAffectEstimateTotal.Contains("Factor Items"))
            {
                var changesListItemValue = string.Empty;
                // Entries are pipe-separated, so a separator goes in front only when text already
                // exists: "" becomes "Factor Items:It Depends", while "A:B" becomes "A:B|Factor
                // Items:It Depends".
                if (info.DataForChangesThatAffectEstimateTotal.Length > 0)
                    changesListItemValue = "|Factor Items:It Depends";
                else
                    changesListItemValue = "Factor Items:It Depends";
                info.DataForChangesThatAffectEstimateTotal += changesListItemValue;
            }
            Empty(totals);
            // Created last, so it is handed this instance with every cached field already set.
            _rtManualAdj = new ReportTotalManualAdjustments(this);
        }
    }
}
