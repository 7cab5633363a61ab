/*
 * Copies one history instance record into another, overwriting dest in place. Identity and
 * ordering fields are copied first, then receipts and nested history through their own CopyTo
 * methods, then every amount, flag and note field by plain assignment. A property not listed here
 * keeps whatever value dest already held.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTHistoryInstanceDocExtensions
    {
        public static void CopyTo(this IPTHistoryInstanceDoc source, IPTHistoryInstanceDoc dest)
        {
            // ID is copied as well, so dest ends up with source's ID rather than one of its own.
            dest.ID = source.ID;
            dest.Act = source.Act;
            dest.Deleted = source.Deleted;
            dest.AddedOnSupplement = source.AddedOnSupplement;
            dest.SupplementNum = source.SupplementNum;
            dest.Order = source.Order;
            dest.OldItemActID = source.OldItemActID;
            dest.LineNumberPre25_2 = source.LineNumberPre25_2;

            // Receipts and History are not reassigned. Their contents are copied into dest's
            // existing containers, so dest must already hold them.
            source.Receipts.CopyTo(dest.Receipts);

            // If History is an IPTHistoryDoc, this resolves to PTHistoryDocExtensions.CopyTo,
            // which clears dest's items and rebuilds them from source's.
            source.History.CopyTo(dest.History);

            dest.BaseAmount = source.BaseAmount;
            dest.BSCAmount = source.BSCAmount;
            dest.BSCCode = source.BSCCode;
            dest.BaseAddons = source.BaseAddons;
            dest.BaseSalesTax = source.BaseSalesTax;
            dest.AddonsOnBSC = source.AddonsOnBSC;
            dest.SalesTaxOnBSC = source.SalesTaxOnBSC;
            dest.RecDepreciation = source.RecDepreciation;
            dest.NonRecDepreciation = source.NonRecDepreciation;
            dest.SalvageInsured = source.SalvageInsured;
            dest.SalvageOther = source.SalvageOther;
            dest.ARC = source.ARC;
            dest.ARCBase = source.ARCBase;
            dest.ARCTax = source.ARCTax;
            dest.ARCAdjustedBelowACV = source.ARCAdjustedBelowACV;
            dest.ARCOverridden = source.ARCOverridden;
            dest.ARCLocked = source.ARCLocked;
            dest.ARCAtLastPayment = source.ARCAtLastPayment;
            dest.RCBPaid = source.RCBPaid;
            dest.RCBPreviouslyPaid = source.RCBPreviouslyPaid;
            dest.RCBDeferredPaymentOverwritten = source.RCBDeferredPaymentOverwritten;
            dest.RCBDeferredPaymentOverwrittenAmount = source.RCBDeferredPaymentOverwrittenAmount;
            dest.RCBCurrentPayment = source.RCBCurrentPayment;
            dest.RCBDeferredNote = source.RCBDeferredNote;
            dest.RCBDeferredOverrideReason = source.RCBDeferredOverrideReason;
            dest.RCBDeferredOverrideReasonOther = source.RCBDeferredOverrideReasonOther;
            dest.IsPartial = source.IsPartial;
            dest.Quantity = source.Quantity;
            dest.ACVPaid = source.ACVPaid;
            dest.ACVAtLastSupplement = source.ACVAtLastSupplement;
            dest.SalvageAtLastSupplement = source.SalvageAtLastSupplement;
            dest.RCVAtLastSupplement = source.RCVAtLastSupplement;
            dest.NRDAtLastSupplement = source.NRDAtLastSupplement;
            dest.DRAtLastSupplement = source.DRAtLastSupplement;
            dest.QtyAtLastSupplement = source.QtyAtLastSupplement;
            dest.SingleLimitWarned = source.SingleLimitWarned;
            dest.GroupReceiptID = source.GroupReceiptID;
            dest.IsPWI = source.IsPWI;
            dest.IsDirectReplacement = source.IsDirectReplacement;
            dest.Highlight = source.Highlight;
            dest.CovApplyTo = source.CovApplyTo;
            dest.Notes = source.Notes;
            // NotesCount is copied rather than recomputed from Notes, so dest gets source's count
            // exactly as it is.
            dest.NotesCount = source.NotesCount;
            // MostExpensiveUpgradeItem and its replacement cost are separate properties. They stay
            // matched only because both are taken from the same source.
            dest.MostExpensiveUpgradeItem = source.MostExpensiveUpgradeItem;
            dest.ReplacementCostForMostExpensiveUpgradeItem = source.ReplacementCostForMostExpensiveUpgradeItem;
        }
    }
}
