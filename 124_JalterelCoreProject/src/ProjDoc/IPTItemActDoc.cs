using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// One activity instance under an IPTItemDoc. The received amounts are running totals for the
    /// line, and the AtLastSupplement and AtLastPayment values are snapshots taken at those events.
    /// Comparing a current value against its snapshot gives the change since that event, for
    /// example RCV 500 now against RCVAtLastSupplement 400 gives 100 added by the supplement.
    /// </summary>
    public interface IPTItemActDoc
    {
        /// <summary>
        /// This field holds either the act id, or the memberIndex. Prior to Late/Minus 12.1, this field will only hold the activity ID. Beginning in Late/Minus 12.1 or later, the application will store the memberIndex if the estimate is using liability grouping.
        /// <para />
        /// To determine if using liability grouping, you will need to query the Increments collection for a corresponding ID where CoverageID is equal to 2. If the ID if found, it is safe to assume they are using DOR grouping and the increment field will hold the memberIndex. If not found, then the increment field will hold the activity id.
        /// This int value uniquely identifies this payment tracker line item. The highest ID value represents the last item added into the worksheet. This ID also represents the index value in Payment Tracker Worksheet.ActWorksheets.Items if payment tracker was using LiabilityGrouping when the item was added (meaning the ID will be the same as the GroupID). Will not handle grouped labs correctly, so if using labs, would need to match IDs with estimate item.LineNumber.
        /// </summary>
        int ID { get; set; }
        
        /// <summary>
        /// The Category: Selector of a line item
        /// </summary>
        string Act { get; set; }
        
        /// <summary>
        /// Tells specific item instance is deleted
        /// </summary>
        bool Deleted { get; set; }
        
        /// <summary>
        /// What supplement this item was added on - 0 for Estimate, 1 for first supplement, ect
        /// </summary>
        int AddedOnSupplement { get; set; }
        
        /// <summary>
        /// The most recent supplement move to payment tracker for this specific line item (ID)
        /// </summary>
        int SupplementNum { get; set; }
        
        /// <summary>
        /// The payment tracker ordering for lines on touch points. Since these are under the payment tracker tree node the index is this, not the parents node index
        /// </summary>
        int Order { get; set; }
        
        /// <summary>
        /// The payment tracker info list order for the payment. Is the received LineNumber by default
        /// </summary>
        int OldItemActID { get; set; }

        /// <summary>
        /// Line number for display on Payment Tracker worksheet before Neptune Version 25.2
        /// </summary>
        int LineNumberPre25_2 { get; set; }

        /// <summary>
        /// The collection of PTReceipts related to payments for the specific payment tracker line item (ID)
        /// </summary>
        IPTReceiptsDoc Receipts { get; }
        
        /// <summary>
        /// Contains all info for displaying and calculating information in the history for an activity.
        /// </summary>
        IPTHistoryDoc History { get; }
        
        /// <summary>
        /// The total amount received of Base Replacement Cost for this line
        /// </summary>
        double BaseAmount { get; set; }
        
        /// <summary>
        /// The total amount received of Base Salex Tax for this line. Now its BSCAmount = BaseAmount + BSCSalesTax - Salvage.
        /// </summary>
        double BSCAmount { get; set; }
        
        /// <summary>
        /// The BSC code applied to this activity
        /// </summary>
        string BSCCode { get; set; }
        
        /// <summary>
        /// The total amount received of Base Add-On's for this line
        /// </summary>
        double BaseAddons { get; set; }
        
        /// <summary>
        /// The total amount received of Base Salex Tax for this line
        /// </summary>
        double BaseSalesTax { get; set; }

        /// <summary>
        /// The total amount received of Add-On's on BSC for this line
        /// </summary>
        double AddonsOnBSC { get; set; }
        
        /// <summary>
        /// The total amount received of Sales Tax on BSC for this line
        /// </summary>
        double SalesTaxOnBSC { get; set; }
        
        /// <summary>
        /// The total amount received of Recoverable Depreciation for this line
        /// </summary>
        double RecDepreciation { get; set; }
        
        /// <summary>
        /// The total amount received of Non Recoverable Depreciation for this line
        /// </summary>
        double NonRecDepreciation { get; set; }
        
        /// <summary>
        /// The total amount of insured salvage values on this line item
        /// </summary>
        double SalvageInsured { get; set; }
        
        /// <summary>
        /// The total amount of other party salvage values on this line item
        /// </summary>
        double SalvageOther { get; set; }
        
        /// <summary>
        /// The total ARC for this line item
        /// </summary>
        double? ARC { get; set; }
        
        /// <summary>
        /// User overridden base that is used (replaces non user overridden base)
        /// </summary>
        double ARCBase { get; set; }
        
        /// <summary>
        /// User overridden tax that is used (replaces non user overridden tax)
        /// </summary>
        double ARCTax { get; set; }
        
        /// <summary>
        /// This flag tells us if we adjusted RC if we were going to eat below ACV with depreciation
        /// </summary>
        bool ARCAdjustedBelowACV { get; set; }
        
        /// <summary>
        /// This flag tells us if the user has overridden this ARC value
        /// </summary>
        bool ARCOverridden { get; set; }
        
        /// <summary>
        /// This flag tells us if the user has overridden this ARC value, but hit help.  This is so if they
        /// change quantity later, we'll be able to relock the ARC value when we recalc it.  This flag gets set/unset
        /// when the user locks or unlocks the ARC value.
        /// </summary>
        bool ARCLocked { get; set; }
        
        /// <summary>
        /// This holds the ARC value at the last recoverable payment
        /// </summary>
        double ARCAtLastPayment { get; set; }
        
        /// <summary>
        /// The total amount if dollars paid on this line item
        /// </summary>
        double RCBPaid { get; set; }
        
        /// <summary>
        /// Amount paid for the RCB before this supplement creation
        /// </summary>
        double RCBPreviouslyPaid { get; set; }
        
        /// <summary>
        /// This flag lets us know if the user overwrote the calculated deferred amounts on thier own to a new value
        /// </summary>
        bool RCBDeferredPaymentOverwritten { get; set; }
        
        /// <summary>
        /// The amount of that the user overwrote the deferred amount to
        /// </summary>
        double RCBDeferredPaymentOverwrittenAmount { get; set; }
        
        /// <summary>
        /// Current payment to be made on this Activity line
        /// </summary>
        double RCBCurrentPayment { get; set; }
        
        /// <summary>
        /// The note we show for deferred payments on this line item
        /// </summary>
        string RCBDeferredNote { get; set; }
        
        /// <summary>
        /// Poissble reasons for an override of a deferred payment
        /// </summary>
        string RCBDeferredOverrideReason { get; set; }
        
        /// <summary>
        /// Text entered by the user if other is selected for the RCBDeferredOverrideReason field
        /// </summary>
        string RCBDeferredOverrideReasonOther { get; set; }
        
        /// <summary>
        /// This tells us if this item has been partially paid (for RCB and ARC)
        /// </summary>
        bool IsPartial { get; set; }
        
        /// <summary>
        /// The quantity of this work on the estimate
        /// </summary>
        double Quantity { get; set; }
        
        /// <summary>
        /// true if we have paid out on the ACV of this item
        /// </summary>
        bool ACVPaid { get; set; }
        
        /// <summary>
        /// The ACV of this item at the last supplement
        /// </summary>
        double ACVAtLastSupplement { get; set; }
        
        /// <summary>
        /// The salvage total of this item at the last supplement
        /// </summary>
        double SalvageAtLastSupplement { get; set; }
        
        /// <summary>
        /// The RCV of this item at the last supplement
        /// </summary>
        double RCVAtLastSupplement { get; set; }
        
        /// <summary>
        /// The NRD of this item at the last supplement
        /// </summary>
        double NRDAtLastSupplement { get; set; }
        
        /// <summary>
        /// The DR of this item at the last supplement
        /// </summary>
        bool DRAtLastSupplement { get; set; }
        
        /// <summary>
        /// The quantity of this item at the last supplement
        /// </summary>
        double QtyAtLastSupplement { get; set; }
        
        /// <summary>
        /// Bool that tells us if single limit overage pay warning message was shown to user
        /// </summary>
        bool SingleLimitWarned { get; set; }
        
        /// <summary>
        /// This is the refID or labMinID associated with a given line item. This user in liability grouping
        /// </summary>
        int GroupReceiptID { get; set; }

        /// <summary>
        /// This flag lets us know if this line is considered a PWI or not.
        /// </summary>
        bool IsPWI { get; set; }

        /// <summary>
        /// This flag lets us know if this item is direct replacement or not
        /// </summary>
        bool IsDirectReplacement { get; set; }
        
        /// <summary>
        /// Display flag for the line; nothing in this contract says what sets or clears it.
        /// </summary>
        bool Highlight { get; set; }

        /// <summary>
        /// States which coverage amounts this activity's payments apply to. It is kept per
        /// activity, so activities under the same IPTItemDoc can differ.
        /// </summary>
        CovApplyTo CovApplyTo { get; set; }
        
        /// <summary>
        /// Notes on this item
        /// </summary>
        string Notes { get; set; }
        
        /// <summary>
        /// Count of the Notes on the item
        /// </summary>
        int? NotesCount { get; set; }
        
        /// <summary>
        /// Indicates that this activity is the most expensive upgrade item of its replacement
        /// </summary>
        bool MostExpensiveUpgradeItem { get; set; }
        
        /// <summary>
        /// The replacement cost of this item to replace its most expensive upgrade item
        /// </summary>
        double ReplacementCostForMostExpensiveUpgradeItem { get; set; }

    }
}
