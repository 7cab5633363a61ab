/*
 * Represents one coverage's view of the payment tracker: it builds that coverage's worksheet rows
 * and exposes its totals as read-through properties. The constructor records the coverage, reads a
 * defect flag, builds the rows with GenWSData and copies the coverage's deductible into a private
 * deductible document. Each amount property asks WorksheetAmounts again on every read, most
 * passing -1 as the last argument. The WorksheetAmounts reference itself is fetched once from
 * PTInfo and kept until ResetWSAmounts clears it. The Contains... flags are only stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class CovData
    {
        private readonly int _covID;
        private List<PTRowData> _wsData = new List<PTRowData>();

        private readonly PTInfo _ptInfo;
        private readonly IPTDeductDoc _deductDoc;
        private WorksheetAmounts _wsAmounts;

        /// <summary>
        /// Set once in the constructor from the estimate's defect flag; it selects which formula
        /// OverpaidRC uses.
        /// </summary>
        private readonly bool _d50982;

        /// <summary>
        /// Holds the filter given to the constructor; GenWSData takes its own argument and does not
        /// read this field.
        /// </summary>
        public readonly List<string> CategoryFilter;

        public List<PTRowData> WSData
        {
            get { return _wsData; }
            set { _wsData = value; }
        }
        
        public string ClaimNum { get; set; }
        public string PolicyNum { get; set; }
        public string CoverageName { get; set; }

        /// <summary>
        /// Fetched from _ptInfo.Amounts.WSAmounts on first use and reused afterwards.
        /// ResetWSAmounts drops the cached reference, so the next read picks up whatever PTInfo
        /// holds at that time.
        /// </summary>
        private WorksheetAmounts WSAmounts
        {
            get
            {
                if (_wsAmounts == null)
                    _wsAmounts = _ptInfo.Amounts.WSAmounts;
                return _wsAmounts;
            }
        }

        public double EstAmt { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, _covID, -1); } }
        public double ReplaceCost { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, _covID, -1); } }
        public double Depreciation { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.Depreciation, _covID, -1); } }
        public double PermFee { get { return WSAmounts.GetPermitsAndFees(_covID); } }
        public double RecDepreciation { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, _covID, -1); } }
        public double NonRecDepreciation { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, _covID, -1); } }
        public double BSC { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, _covID, -1); } }
        public double OnP { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, _covID, -1); } }
        public double SalesTax { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, _covID, -1); } }
        public double SalRetIns { get { return WSAmounts.GetSalvageInsured(_covID); } }
        public double Deductible { get { return _deductDoc.Deduct; } }
        public double ACV { get { return WSAmounts.GetACVTotal(_covID, -1); } }
        public double AdjACVSet { get { return WSAmounts.GetAdjACVSet(_covID, -1); } }
        /// <summary>
        /// Returns 0 when the coverage list has no entry for this coverage ID.
        /// </summary>
        public double OutACVSet
        {
            get
            {
                PTCoverageInfo info = WSAmounts.GetCoverageList().GetFromCoverageID(_covID);
                return info != null ? info.OutstandingACV : 0.0;
            }
        }
        public double EstTotRCBen { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, _covID, -1); } }
        public double EstRemRCPay { get { return WSAmounts.GetRCBEstRem(_covID); } }
        /// <summary>
        /// Returns 0 unless PTBenefitsWithinCoverage is set on the worksheet amounts.
        /// </summary>
        public double ReplacedAmountOverLimits { get { return WSAmounts.PTBenefitsWithinCoverage ? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalReplacedAmountOverLimits(_covID) : 0.0; } }
        /// <summary>
        /// With benefits within coverage, this is the pending payment for the coverage minus the RC
        /// already paid. For example, 700 pending and 250 paid gives 450, and payments above the
        /// pending amount give a negative value. Otherwise it is the coverage list's
        /// OutstandingDeferred, or 0 if the coverage is missing.
        /// </summary>
        public double RCBenPend 
        { 
            get 
            {
                if (WSAmounts.PTBenefitsWithinCoverage)
                {
                    return WSAmounts.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID);
                }
                var info = WSAmounts.GetCoverageList().GetFromCoverageID(_covID);
                return info != null ? info.OutstandingDeferred : 0.0;
            } 
        }
        /// <summary>
        /// Uses the same subtraction as RCBenPend but counts only grouped items; without benefits
        /// within coverage it reads the RCBPendGrouped data piece.
        /// </summary>
        public double RCBenPendGrouped 
        {
            get
            {
                return WSAmounts.PTBenefitsWithinCoverage
                    ? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalGroupedPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID)
                    : WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBPendGrouped, _covID, -1);
            }
        }
        /// <summary>
        /// This is the ungrouped counterpart of RCBenPendGrouped, counting only items not marked
        /// Grouped.
        /// </summary>
        public double RCBenPendUngrouped
        {
            get
            {
                return WSAmounts.PTBenefitsWithinCoverage
                    ? WSAmounts.PTBenefitsWithinCoverageItems.GetTotalUnGroupedPendingPayment(_covID) - WSAmounts.GetRCPaid(_covID)
                    : WSAmounts.GetWorksheetDataPiece(PTDataPiece.RCBPendUnGrouped, _covID, -1);
            }
        }
        public double Salvage { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SalvageTotal, _covID, -1); } }
        public double Overpaid { get { return WSAmounts.GetOverpayment(_covID); } }
        /// <summary>
        /// When _d50982 is set, this is the reduced RC paid on deleted items, including the last
        /// payment, plus the total RC overpayment. Otherwise it is only the RC paid on deleted
        /// items.
        /// </summary>
        public double OverpaidRC
        {
            get
            {
                return _d50982
                    ? WSAmounts.GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(_covID, -1) + WSAmounts.GetTotalRCOverpayment(_covID, -1)
                    : WSAmounts.GetTotalRCBPaidOfDeletedItems(_covID, -1);
            }
        }
        /// <summary>
        /// Passes a one-element array so the total covers this coverage alone.
        /// </summary>
        public double TotPend { get { return WSAmounts.GetTotalPaymentPending(new[] { _covID }); } }
        public double SFEstimateTotal { get { return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SFEstimateTotal, _covID, -1); } }

        /// <summary>
        /// Single-coverage only
        /// </summary>
        public double SFACVSubtotal
        {
            get
            {
                // GetSFACVSubtotal takes a list, so the single coverage ID is wrapped in one.
                var coverageID = new CoverageIDList { _covID };
                return WSAmounts.GetSFACVSubtotal(coverageID);
            }
        }

        /// <summary>
        /// Single-coverage only
        /// </summary>
        public double SFAmountDueCustomer => TotPend;

        /// <summary>
        /// Single-coverage only
        /// </summary>
        public bool CanSubmitPayment
        {
            // Under IsSolveLio, any positive amount due allows a submit. Otherwise outstanding ACV
            // plus pending RC must compare above zero. For example, 120 and -20 sum to 100 and
            // allow it, while 50 and -50 sum to 0 and do not.
            get
            {
                if (_ptInfo.IsSolveLio)
                    return SFAmountDueCustomer > 0.0;

                return SysMath.CompareDoubles(OutACVSet + RCBenPend, 0.0) > 0;
            }
        }

        #region Supplement Properties
        public PTInfo PTInfo => _ptInfo;
        public double CoInsACV => _deductDoc.CoInsACV;
        public double CoInsRC => _deductDoc.CoInsRC;
        public double ExcessACV => _deductDoc.ExcessACV;
        public double ExcessRC => _deductDoc.ExcessRC;
        public double ExcessACVAndRC
        {
            get
            {
                // The list-based GetWorksheetDataPiece overload is used here, so the ID is wrapped
                // in a one-element list.
                var coverageIDList = new CoverageIDList { _covID };
                return WSAmounts.GetWorksheetDataPiece(PTDataPiece.SFOverage, coverageIDList);
            }
        }
        public int CoverageId => _covID;
        public double SettlementFactor => _deductDoc.SettlementFactor;
        #endregion

        #region Display Properties
        /// <summary>
        /// These flags are plain storage; nothing in this class sets or reads them.
        /// </summary>
        public bool ContainsDifferentRCVFromBase { get; set; }
        public bool ContainsNonZeroBSC { get; set; }
        public bool ContainsDifferentRCVFromBaseAndContainsNonZeroBSC { get; set; }
        public bool ContainsNonZeroAddons { get; set; }
        public bool ContainsDifferentRCVFromBaseAndContainsNonZeroAddons { get; set; }
        public bool ContainsNonZeroSalesTax { get; set; }
        public bool ContainsDifferentRCVFromBaseAndContainsNonZeroSalesTax { get; set; }
        public bool ContainsPermitsAndFees { get; set; }
        public bool ContainsDifferentACVFromRCV { get; set; }
        public bool ContainsNonZeroRecoverableDeprec { get; set; }
        public bool ContainsDifferentACVFromRCVAndContainsNonZeroRecoverableDeprec { get; set; }
        public bool ContainsNonZeroNonRecoverableDeprec { get; set; }
        public bool ContainsDifferentACVFromRCVAndContainsNonZeroNonRecoverableDeprec { get; set; }
        public bool ContainsCoInsACV { get; set; }
        public bool ContainsCoInsRC { get; set; }
        public bool ContainsDeductible { get; set; }
        public bool ContainsExcessACV { get; set; }
        public bool ContainsExcessRC { get; set; }
        public bool ContainsSalvage { get; set; }
        public bool ContainsSettlementFactor { get; set; }
        public bool ContainsDirectReplacement { get; set; }
        public bool ContainsRCOverPay { get; set; }
        public bool CoverageHasTaxColumn { get; set; }
        #endregion

        /// <summary>
        /// _ptInfo and _covID must be assigned before the defect flag is read and before GenWSData
        /// runs, because both use them. Deductible and the co-insurance, excess and settlement
        /// values are later read from _deductDoc, the new item that CopyTo fills from the tracker's
        /// entry for covID.
        /// </summary>
        public CovData(string claimNum, string polNum, string coverageName, PTInfo ptInfo, int covID, List<string> catFilter)
        {
            ClaimNum = claimNum;
            PolicyNum = polNum;
            CoverageName = coverageName;
            _ptInfo = ptInfo;
            _covID = covID;
            _d50982 = _ptInfo.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982);
            this.GenWSData(catFilter);
            CategoryFilter = catFilter;

            _deductDoc = _ptInfo.EstData.Estimate.PaymentTracker.Deducts.CreateItem();

            _ptInfo.PaymentTracker.Deducts.GetByIDCreateIfNecessary(covID).CopyTo(_deductDoc);
        }

        /// <summary>
        /// Rebuilds _wsData from scratch. It walks every worksheet header and item, keeps items
        /// whose category passes the filter, and adds one row per item activity for items on this
        /// coverage. A null or empty filter keeps every category. Rows are numbered from 1 across
        /// all headers: two activities under the first header become rows 1 and 2, and the next
        /// header's first row is 3.
        /// </summary>
        public void GenWSData(List<string> catFilter)
        {
            var useFilter = catFilter != null && catFilter.Count > 0;
            _wsData.Clear();
            int pos = 0;
            bool isBraveBex = _ptInfo.IsBraveBex;

            foreach (IPTHeaderDoc header in _ptInfo.PaymentTracker.Worksheet.Items)
            {
                // Under IsBraveBex, headers, items and activities hidden for this coverage are
                // skipped; otherwise hidden entries still produce rows.
                if (isBraveBex && !header.Show(_covID))
                {
                    continue;
                }

                string roomName = header.Name;
                // Per-header cache of item-activity ID lists keyed by coverage ID, so
                // GetItemActIDs runs once per coverage in each header. It is filled for items of
                // any coverage, before the coverage check.
                var itemActList = new Dictionary<int, ItemActIDList>();
                foreach (IPTItemDoc item in header.Items)
                {
                    if (useFilter && !catFilter.Contains(item.Cat))
                    {
                        continue;
                    }
                    int itemCoverageID = item.CoverageID;
                    if (!itemActList.ContainsKey(itemCoverageID))
                    {
                        itemActList.Add(itemCoverageID, PTInfo.GetItemActIDs(header, itemCoverageID));
                    }
                    var covItemActIDList = itemActList[itemCoverageID];
                    // Only items belonging to this coverage produce rows; items of other coverages
                    // only feed the cache above.
                    if (_covID == itemCoverageID)
                    {
                        if (!item.Show() && isBraveBex)
                            continue;

                        foreach (IPTItemActDoc itemAct in item.Items)
                        {
                            if (!itemAct.Show() && isBraveBex)
                                continue;

                            // Marks activities that have a nonzero default RC benefit payment. The
                            // flag is only set to true here and never cleared.
                            if (SysMath.CompareDoubles(itemAct.DefaultRCBPayment(_ptInfo.PaymentTracker), 0) != 0)
                                itemAct.Highlight = true;
                            // The pre-increment makes the first row number 1.
                            var row = new PTRowData(++pos, roomName, itemAct, item, header, _ptInfo, covItemActIDList);
                            _wsData.Add(row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call this after the worksheet amounts are rebuilt, so the next amount read fetches the
        /// current WorksheetAmounts instead of the earlier cached one.
        /// </summary>
        public void ResetWSAmounts()
        {
            _wsAmounts = null;
        }
    }
}
