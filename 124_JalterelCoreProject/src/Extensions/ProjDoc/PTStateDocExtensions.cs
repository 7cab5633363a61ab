/*
 * Extension methods for a payment tracker state document, which holds view and layout settings.
 * CopyTo moves every setting from one state document to another: window objects, summary and
 * grouping flags, user column choices, the worksheet view, per-column widths and visibility, the
 * filter type and the scalar window position and size. SetDefaults switches on three display flags
 * and leaves every other setting unchanged. The two methods share no state, and neither requires
 * the other to be called first.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// PT State Doc Extensions
    /// </summary>
    public static class PTStateDocExtensions
    {
        /// <summary>
        /// Copies Source properties into the Destination
        /// </summary>
        /// <param name="source">The Source</param>
        /// <param name="dest">The Destination</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPTStateDoc source, Jalterel.Core.Project.ProjDoc.IPTStateDoc dest)
        {
            // The destination gets a new WindowInfo built from the source's, not the source's
            // object itself. Later changes made through dest.PTWinInfo therefore act on that new
            // instance.
            dest.PTWinInfo = new WindowInfo(source.PTWinInfo);
            // The grouped receipt window is handled the same way as PTWinInfo: a separate
            // WindowInfo is constructed from the source's.
            dest.GroupedReceiptWinInfo = new WindowInfo(source.GroupedReceiptWinInfo);
            dest.ShowSummary = source.ShowSummary;
            dest.IncludeRC = source.IncludeRC;
            dest.GrpColsExpanded = source.GrpColsExpanded;
            // The user's hide/show choices and column widths are assigned directly, with no new
            // object built for them, unlike the two WindowInfo values above.
            dest.UserHideShowColumns = source.UserHideShowColumns;
            dest.UserColumnWidths = source.UserColumnWidths;
            // The destination's WSView reference is not replaced; it keeps its own WSView object
            // and receives the source's values through that object's CopyTo. This relies on
            // dest.WSView already being set.
            source.WSView.CopyTo(dest.WSView);
            dest.DontUseDefaults = source.DontUseDefaults;
            // Each column has one width assignment in this block and one visibility assignment in
            // the block below. A column added to the state document needs a line in both blocks,
            // or its setting will not carry over to the destination.
            dest.ColCatWidth = source.ColCatWidth;
            dest.ColSupplementWidth = source.ColSupplementWidth;
            dest.ColDescWidth = source.ColDescWidth;
            dest.ColSublimitWidth = source.ColSublimitWidth;
            dest.ColQtyWidth = source.ColQtyWidth;
            dest.ColEstimateAmountWidth = source.ColEstimateAmountWidth;
            dest.ColBSCWidth = source.ColBSCWidth;
            dest.ColOAndPWidth = source.ColOAndPWidth;
            dest.ColSalesTaxWidth = source.ColSalesTaxWidth;
            dest.ColReplacementCostWidth = source.ColReplacementCostWidth;
            dest.ColRecoverableDepreciationWidth = source.ColRecoverableDepreciationWidth;
            dest.ColNonRecoverableDepreciationWidth = source.ColNonRecoverableDepreciationWidth;
            dest.ColACVWidth = source.ColACVWidth;
            dest.ColSalvageRetainedByInsuredWidth = source.ColSalvageRetainedByInsuredWidth;
            dest.ColAdjustedTotalWidth = source.ColAdjustedTotalWidth;
            dest.ColActualReplacementCostWidth = source.ColActualReplacementCostWidth;
            dest.ColActualReplacementCostTaxWidth = source.ColActualReplacementCostTaxWidth;
            dest.ColActualReplacementCostWithTaxWidth = source.ColActualReplacementCostWithTaxWidth;
            dest.ColGroupWidth = source.ColGroupWidth;
            dest.ColPartialWidth = source.ColPartialWidth;
            dest.ColQtyButtonWidth = source.ColQtyButtonWidth;
            dest.ColRCBEstimatedTotalWidth = source.ColRCBEstimatedTotalWidth;
            dest.ColRCBPaidWidth = source.ColRCBPaidWidth;
            dest.ColRCBEstimatedRemainingWidth = source.ColRCBEstimatedRemainingWidth;
            dest.ColRCBPendingPaymentWidth = source.ColRCBPendingPaymentWidth;
            // Visibility flags are copied column by column, in the same column order as the width
            // block above.
            dest.ColCatIsVisible = source.ColCatIsVisible;
            dest.ColSupplementIsVisible = source.ColSupplementIsVisible;
            dest.ColDescIsVisible = source.ColDescIsVisible;
            dest.ColSublimitIsVisible = source.ColSublimitIsVisible;
            dest.ColQtyIsVisible = source.ColQtyIsVisible;
            dest.ColEstimateAmountIsVisible = source.ColEstimateAmountIsVisible;
            dest.ColBSCIsVisible = source.ColBSCIsVisible;
            dest.ColOAndPIsVisible = source.ColOAndPIsVisible;
            dest.ColSalesTaxIsVisible = source.ColSalesTaxIsVisible;
            dest.ColReplacementCostIsVisible = source.ColReplacementCostIsVisible;
            dest.ColRecoverableDepreciationIsVisible = source.ColRecoverableDepreciationIsVisible;
            dest.ColNonRecoverableDepreciationIsVisible = source.ColNonRecoverableDepreciationIsVisible;
            dest.ColACVIsVisible = source.ColACVIsVisible;
            dest.ColSalvageRetainedByInsuredIsVisible = source.ColSalvageRetainedByInsuredIsVisible;
            dest.ColAdjustedTotalIsVisible = source.ColAdjustedTotalIsVisible;
            dest.ColActualReplacementCostIsVisible = source.ColActualReplacementCostIsVisible;
            dest.ColActualReplacementCostTaxIsVisible = source.ColActualReplacementCostTaxIsVisible;
            dest.ColActualReplacementCostWithTaxIsVisible = source.ColActualReplacementCostWithTaxIsVisible;
            dest.ColGroupIsVisible = source.ColGroupIsVisible;
            dest.ColPartialIsVisible = source.ColPartialIsVisible;
            dest.ColQtyButtonIsVisible = source.ColQtyButtonIsVisible;
            dest.ColRCBEstimatedTotalIsVisible = source.ColRCBEstimatedTotalIsVisible;
            dest.ColRCBPaidIsVisible = source.ColRCBPaidIsVisible;
            dest.ColRCBEstimatedRemainingIsVisible = source.ColRCBEstimatedRemainingIsVisible;
            dest.ColRCBPendingPaymentIsVisible = source.ColRCBPendingPaymentIsVisible;
            dest.FilterType = source.FilterType;
            // These scalar window position, size and maximized values are copied on their own,
            // separately from the PTWinInfo and GroupedReceiptWinInfo objects copied at the top.
            dest.WindowInfoLeft = source.WindowInfoLeft;
            dest.WindowInfoTop = source.WindowInfoTop;
            dest.WindowInfoWidth = source.WindowInfoWidth;
            dest.WindowInfoHeight = source.WindowInfoHeight;
            dest.WindowInfoMaximized = source.WindowInfoMaximized;
        }

        /// <summary>
        /// Sets defaults for the View on the State Document
        /// </summary>
        /// <param name="source">The Source Document</param>
        public static void SetDefaults(this Jalterel.Core.Project.ProjDoc.IPTStateDoc source)
        {
            // Only these three flags are set here. Column widths, visibility, filter type and
            // window values keep whatever they held before the call.
            source.ShowSummary = true;
            source.IncludeRC = true;
            source.GrpColsExpanded = true;
        }
    }
}
