/*
 * Holds the salvage retention settings of one estimate and writes them back to its parameter
 * document on Save. The constructor reads whether salvage is stored as a lump sum and preloads
 * that amount. It loads the coverage list only when the estimate state reports salvage as
 * available. LumpSum switches between a single entered amount and the sum of line item salvage
 * from the quick lookup. Save compares the page values with the stored option and amount and
 * records audit entries for mode and amount changes. When switching to lump sum, it first clears
 * the salvage on every line item in the grouping tree.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.ParameterInfo
{
    public class SalvageRetentionDefaultsModel : IModel
    {
        private bool _lumpSum;
        private IXm8State _state;
        private PrmDoc _prm;
        private EstData EstData;
        private string _currentTotal;

        public SalvageRetentionDefaultsModel(EstData estData)
        {
            EstData = estData;
            _state = EstData.Xm8State;
            _prm = EstData.Prm;

            // When the stored option is line items, LumpSum stays false and SalvageLumpSum stays
            // 0.
            if (_prm.SalvageOption == SalvageOptionEnum.LumpSum)
            {
                LumpSum = _prm.SalvageOption == SalvageOptionEnum.LumpSum;
                SalvageLumpSum = _prm.SalvageRetention;
            }

            Coverages = null;
            // When salvage is not available, Coverages stays null and so does CoverageToUse.
            if (_state.IsAvailable(AvailableEnum.Salvage))
            {
                SetCoverages();
            }
        }

        private void SetCoverages()
        {
            // FindCoverageInList returns -1 when the stored salvage coverage ID is not in the
            // list; CoverageToUse is then left unset.
            Coverages = EstData.GetCoveragesUsedInEstimate(false /*no retainage above*/, false, false);
            
// ReSharper disable ConvertIfStatementToConditionalTernaryExpression Clearer as is
            int a = EstData.FindCoverageInList(Coverages, _prm.SalvageCoverageID, 0);
// ReSharper restore ConvertIfStatementToConditionalTernaryExpression
            if (a != -1)
            {
                CoverageToUse = Coverages[a];
            }
        }

        /// <summary>
        /// Walks the grouping tree depth first. It clears the salvage type and amount on each item
        /// in this group that has a summary reference, sets that item's quick lookup salvage to 0,
        /// and then recurses into each child group.
        /// </summary>
        private void ClearLineItemSalvage(GroupingDoc grpDoc)
        {
            ItemDoc item;

            if (grpDoc.Items.GetFirst(out item))
            {
                do
                {
                    ItemSummaryRefDoc summaryRef;
                    if (item.GetSummaryRef(out summaryRef))
                    {
                        summaryRef.SalvageType = SalvageType.None;
                        summaryRef.SalvageAmount = 0.0;
                        EstData.QuickLookup.SetSalvage(item.ID, 0);
                    }
                } while (grpDoc.Items.GetNext(ref item));
            }

            GroupingDoc grp;
            if (grpDoc.GetFirst(out grp))
            {
                do
                {
                    ClearLineItemSalvage(grp);
                } while (grpDoc.GetNext(ref grp));
            }
        }

        /// <summary>
        /// In lump sum mode this shows the amount stored in the parameter document, not the unsaved
        /// SalvageLumpSum. Otherwise it shows the line item total. Both are formatted as currency
        /// with two decimals.
        /// </summary>
        public string SalvageRetentionTotal
        {
            get {
                if (LumpSum) return _prm.SalvageRetention.ToString("C2");
                return EstData.QuickLookup.GetTotalSalvage().ToString("C2");
            }
        }

        public double SalvageLumpSum { get; set; }

        /// <summary>
        /// indicates if the user made any changes on the Salvage Retention page.
        /// </summary>
        public bool Changed { get; private set; }

        public bool SalvageOptionChanged { get; private set; }

        public bool LumpSum
        {
            get
            {
                return _lumpSum;
            }

            set
            {
                // Turning lump sum off refreshes CurrentTotal with the current line item total.
                // Turning it on leaves the previous text in place.
                _lumpSum = value;
                if (!_lumpSum)
                {
                    double emberToDate = EstData.QuickLookup.GetTotalSalvage();
                    CurrentTotal = RS.SALV_RET_DLG_CURRENTLY(emberToDate.ToString("C2"));
                }
            }
        }

        public List<CoverageDataRow> Coverages { get; private set; }

        public CoverageDataRow CoverageToUse { get; set; }

        public string CurrentTotal
        {
            get
            {
                // Built on the first read and cached; later reads return this text until the
                // setter or the LumpSum setter replaces it.
                if (_currentTotal == null)
                {
                    double emberToDate = EstData.QuickLookup.GetTotalSalvage();
                    _currentTotal = RS.SALV_RET_DLG_CURRENTLY(emberToDate.ToString("C2"));
                }
                return _currentTotal;
            }

            set
            {
                _currentTotal = value;
            }
        }

        public void Save()
        {
            if (LumpSum)
            {
                // Line item salvage is cleared only when the mode changes from line items to lump
                // sum. Saving again in lump sum mode leaves the tree untouched.
                if (_prm.SalvageOption != SalvageOptionEnum.LumpSum)
                {
                    ClearLineItemSalvage(EstData.RootGroup);
                    Changed = true;
                    SalvageOptionChanged = true;
                    EstData.ProjectAuditTrailFromTo(AuditType.SalRetMode,
                                                    SalvageOptionEnum.LineItemsSum.ToString(),
                                                    SalvageOptionEnum.LumpSum.ToString());
                }
                _prm.SalvageOption = SalvageOptionEnum.LumpSum;

                // The stored amount from before the save decides whether anything changed. For
                // example, going from 100 to 150 sets Changed and logs an audit entry from "100"
                // to "150".
                double previous = EstData.Prm.SalvageRetention;
                _prm.SalvageRetention = SalvageLumpSum;
                if (previous != _prm.SalvageRetention)
                {
                    Changed = true;
                    EstData.ProjectAuditTrailFromTo(AuditType.SalRetAmount,
                                                    previous.ToString(),
                                                    SalvageLumpSum.ToString());
                }

// ReSharper disable CompareNonConstrainedGenericWithNull False positive
                if (CoverageToUse != null)
// ReSharper restore CompareNonConstrainedGenericWithNull
                {
                    // The coverage ID is written only when a coverage is chosen and it differs
                    // from the stored one. This change sets Changed but adds no audit entry.
                    if (_prm.SalvageCoverageID != CoverageToUse.CoverageID)
                    {
                        _prm.SalvageCoverageID = CoverageToUse.CoverageID;
                        Changed = true;
                    }
                }
                
                // Usage is counted on every save in lump sum mode, even when nothing changed.
                Core.Data.UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.SalvageByAmount);
            }
            else
            {
                // Switching back to line items resets the stored lump sum to 0. An unchanged line
                // item mode leaves everything as it is.
                if (_prm.SalvageOption != SalvageOptionEnum.LineItemsSum)
                {
                    Changed = true;
                    SalvageOptionChanged = true;
                    _prm.SalvageOption = SalvageOptionEnum.LineItemsSum;
                    _prm.SalvageRetention = 0.0;
                    EstData.ProjectAuditTrailFromTo(AuditType.SalRetMode,
                        SalvageOptionEnum.LumpSum.ToString(),
                        SalvageOptionEnum.LineItemsSum.ToString());
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
            Justification = "Very odd, the property is checked for null, yet it is reported")]
        public bool CheckWithUserBeforeContinue()
        {
            // True only when the stored option is not lump sum and the line items already carry
            // salvage greater than 0.
            return _prm.SalvageOption != SalvageOptionEnum.LumpSum &&
                   EstData.QuickLookup.GetTotalSalvage() > 0.0;
        }
    }
}
