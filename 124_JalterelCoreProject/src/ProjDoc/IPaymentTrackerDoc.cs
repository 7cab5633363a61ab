using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Root of the payment tracker. Overhead and Profit are stored as percentages in the range 0 to
    /// 100, so divide by 100 before calculating with them, for example 10 becomes 0.10.
    /// SupplementNum is the supplement currently being tracked, and each payment and line keeps its
    /// own SupplementNum.
    /// </summary>
    public interface IPaymentTrackerDoc
    {
        /// <summary>
        /// A Worksheet that holds minimal info about a payment tracker worksheet line item
        /// </summary>
        IPTWorksheetDoc Worksheet { get; }

        /// <summary>
        /// Sales taxes collection under payment tracker
        /// </summary>
        ISalesTaxesDoc SalesTaxes { get; }
        
        /// <summary>
        /// Price adjustments collection under payment tracker
        /// </summary>
        IPriceAdjustmentsDoc PriceAdjustments { get; }

        /// <summary>
        /// Images collection under payment tracker
        /// </summary>
        IProjImagesDoc ReceiptImages { get; }

        /// <summary>
        /// Receipts grouped across lines, used when lines are combined for one receipt, for example
        /// under liability grouping.
        /// </summary>
        IPTGroupReceiptsDoc GroupReceipts { get; }
        
        /// <summary>
        /// Payments collection under payment tracker
        /// </summary>
        IPTPaymentsDoc Payments { get; }
        
        /// <summary>
        /// Additional charges amounts coll8section under payment tracker
        /// </summary>
        IPTAdditionalChargesAmtsDoc AdditionalChargesAmts { get; }
        
        /// <summary>
        /// Deduct and limit records for each subcoverage, as in IPTSubDeductDoc.
        /// </summary>
        IPTDeductsDoc Deducts { get; }

        /// <summary>
        /// This tells us how to group the items in the payment tracker. By estimate, or by room
        /// </summary>
        PaymentTrackerType Type { get; set; }
        
        /// <summary>
        /// List of coverage IDs to show specific coverage line items.526-535. See PTPassThruCoverages.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlyList<int> GroupByRoomCoverageIDs { get; set; }
        
        /// <summary>
        /// Obsolete. Just here so values in existing estimates are preserved if needed later.
        /// List of coverage IDs to show specific coverage line items. 686-700. See CategoryCovs.
        /// </summary>
        Jalterel.Core.Collections.IReadOnlyList<int> GroupByCategoryCoverageIDs { get; set; }

        /// <summary>
        /// This is the last time that a TEM was created - null if it has never existed
        /// </summary>
        DateTime? LastGenerated { get; set; }
        
        /// <summary>
        /// This tells us which supplement number we are tracking payments for
        /// </summary>
        int SupplementNum { get; set; }

        /// <summary>
        /// If this is true, then we want to put this next generated payment under the Correction payment coverage
        /// </summary>
        bool NextIsCorrection { get; set; }
        
        /// <summary>
        /// This is the current permits and fees amount (from one point in time)
        /// </summary>
        double PermitsAndFees { get; set; }
        
        /// <summary>
        /// THis is the permits and fees amount we are paying - could still be 0
        /// </summary>
        double PermitsAndFeesAtLastSupplement { get; set; }

        /// <summary>
        /// This is the current lump amount of salvage (from one point in time)
        /// </summary>
        double LumpSalvage { get; set; }
        
        /// <summary>
        /// THis is the lump salvage amount we are paying - could still be 0
        /// </summary>
        double LumpSalvageAtLastSupplement { get; set; }
        
        /// <summary>
        /// This flag tells us if the job has O&P information in it and if we should show O&P coverage.
        /// </summary>
        bool HasOPTaxInfo { get; set; }
        
        /// <summary>
        /// The coverage ID of the last payment created because grouping was changed (or initial call)
        /// </summary>
        int CurrentPaymentTrackerCov { get; set; }
        
        /// <summary>
        /// The payment ID of the current payment being created (or the last one if creation has not started yet)
        /// </summary>
        int CurrentPaymentTrackerPayment { get; set; }
        
        /// <summary>
        /// Groups the tracker view by coverage. It works alongside Type and the
        /// GroupByRoomCoverageIDs list.
        /// </summary>
        bool GroupByCoverage { get; set; }
        
        /// <summary>
        /// This is the overhead amount we want to use for payments. Is generated from original estimate values suggestion, gets modified by user as needed. In display (0-100), not calculation (0-1) form
        /// </summary>
        double Overhead { get; set; }
        
        /// <summary>
        /// This is the overhead amount we want to use for payments. Is generated from original estimate values suggestion, gets modified by user as needed. In display (0-100), not calculation (0-1) form
        /// </summary>
        double Profit { get; set; }
        
        /// <summary>
        /// This flag initialized from the launching estimate's CumulativeOP flag as a suggestion (if O&P is 0, we need this), but user can change It
        /// </summary>
        bool CumulativeOP { get; set; }

        /// <summary>
        /// To use the new qty calculation if this flag is set and the version matches the supplement version else
        /// use the old calculation
        /// </summary>
        bool NewQtyCalc { get; set; }
        
        /// <summary>
        /// To use the new receiptwise RCB rounding calculation if this flag is set and the version matches the supplement version else
        /// use the old calculation
        /// </summary>
        bool NewReceiptRCBRoundingCalc { get; set; }

        /// <summary>
        /// ID of the last generated payment tracker line item
        /// </summary>
        int LastPTID { get; set; }

        /// <summary>
        /// This flag lets us know whether to pay the actual replacement cost of the receipt
        /// </summary>        
        bool PayActRepCost { get; set; }

        /// <summary>
        /// Temporary dictionary to store previous depreciation in the instance of changes to mitigation items (requiring recalculations)
        /// </summary>
        Dictionary<int, int> CodeUpgradeIDsMatching { get; }

        /// <summary>
        /// Get the count of items with recoverable depreciations
        /// </summary>
        int GetRecDepreciationCount { get; set; }

        /// <summary>
        /// Key as coverage id and subcoverage as shown in the PT view
        /// Value is aggregate amount the coverage/subcoverage has
        /// </summary>
        Dictionary<int, Dictionary<int, double?>> RcbEstimatedRemaining { get; }

        /// <summary>
        /// Step 1 for removing orphaned ext files
        /// Step 2 will be project save
        /// </summary>
        void RemoveOrphanedExtFiles();
    }
}
