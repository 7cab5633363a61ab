using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Persisted view state for the Payment Tracker window. Each column has a width and a
    /// visibility value, and these must be kept in pairs whenever a column is added or removed. The
    /// window bounds are stored twice, once in PTWinInfo and once in the WindowInfo fields, so code
    /// that changes one should keep the other consistent.
    /// </summary>
    public interface IPTStateDoc
    {
        /// <summary>
        /// Payment Tracker Window info
        /// </summary>
        WindowInfo PTWinInfo { get; set; }

        /// <summary>
        /// Payment Tracker receipts by group Window info
        /// </summary>
        WindowInfo GroupedReceiptWinInfo { get; set; }

        /// <summary>
        /// Stores the check box state of if the Summary page is shown
        /// </summary>
        bool ShowSummary { get; set; }

        /// <summary>
        /// Stores the check box state of if Replacement Cost is included in the summery
        /// </summary>
        bool IncludeRC { get; set; }

        /// <summary>
        /// Stores state of if Payment Tracker Grouped Receipts worksheet columns are expanded or collapsed
        /// </summary>
        bool GrpColsExpanded { get; set; }

        /// <summary>
        /// Whether the user has chosen which worksheet columns are shown or hidden.
        /// UserColumnWidths and DontUseDefaults build on this choice.
        /// </summary>
        bool UserHideShowColumns { get; set; }

        /// <summary>
        /// Gets/Sets Payment Tracker Worksheet column spacings of user checked UserHideShowColumns
        /// </summary>
        bool UserColumnWidths { get; set; }
        
        /// <summary>
        /// Column view settings for the worksheet, read only here and owned by this state object.
        /// </summary>
        IPTColumnsViewDoc WSView { get; }

        /// <summary>
        /// Toggles column spacings default setting of user checked UserHideShowColumns
        /// </summary>
        bool DontUseDefaults { get; set; }

        /// <summary>
        /// Finds the width of the Cat column being displayed
        /// </summary>
        double ColCatWidth { get; set; }

        /// <summary>
        /// Finds the width of the Supp column being displayed
        /// </summary>
        double ColSupplementWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Desc column being displayed
        /// </summary>
        double ColDescWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the SubLimit column being displayed
        /// </summary>
        double ColSublimitWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Qty column being displayed
        /// </summary>
        double ColQtyWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Estimate Amount column being displayed
        /// </summary>
        double ColEstimateAmountWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the BSC column being displayed
        /// </summary>
        double ColBSCWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the O&P column being displayed
        /// </summary>
        double ColOAndPWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Sales Tax column being displayed
        /// </summary>
        double ColSalesTaxWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Replacement Cost column being displayed
        /// </summary>
        double ColReplacementCostWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Recoverable Depreciation
        /// </summary>
        double ColRecoverableDepreciationWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Non-Recoverable Depreciation
        /// </summary>
        double ColNonRecoverableDepreciationWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the ACV column being displayed
        /// </summary>
        double ColACVWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Salvage column being displayed
        /// </summary>
        double ColSalvageRetainedByInsuredWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Adjusted Total column being displayed
        /// </summary>
        double ColAdjustedTotalWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Actual Replacement Cost column being displayed
        /// </summary>
        double ColActualReplacementCostWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Tax column being displayed
        /// </summary>
        double ColActualReplacementCostTaxWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Actual Replacement Cost + Tax column being displayed
        /// </summary>
        double ColActualReplacementCostWithTaxWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Grp column being displayed
        /// </summary>
        double ColGroupWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Partial? column being displayed
        /// </summary>
        double ColPartialWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Set Qty column being displayed
        /// </summary>
        double ColQtyButtonWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Estimated Actual Remaining Cost column being displayed
        /// </summary>
        double ColRCBEstimatedTotalWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Paid Actual Remaining Cost column being displayed
        /// </summary>
        double ColRCBPaidWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Remaining Actual Remaining Cost column being displayed
        /// </summary>
        double ColRCBEstimatedRemainingWidth { get; set; }
        
        /// <summary>
        /// Finds the width of the Pending Actual Remaining Cost column being displayed
        /// </summary>
        double ColRCBPendingPaymentWidth { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Cat column
        /// </summary>
        bool ColCatIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Supp column
        /// </summary>
        bool ColSupplementIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Desc column
        /// </summary>
        bool ColDescIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the SubLimit column
        /// </summary>
        bool ColSublimitIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Qty column
        /// </summary>
        bool ColQtyIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Estimate Amount column
        /// </summary>
        bool ColEstimateAmountIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the BSC column
        /// </summary>
        bool ColBSCIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the O&P column
        /// </summary>
        bool ColOAndPIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Sales Tax column
        /// </summary>
        bool ColSalesTaxIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Replacement Cost column
        /// </summary>
        bool ColReplacementCostIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Recoverable Deprecation column
        /// </summary>
        bool ColRecoverableDepreciationIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Non-Recoverable Deprecation column
        /// </summary>
        bool ColNonRecoverableDepreciationIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the ACV column
        /// </summary>
        bool ColACVIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Salvage column
        /// </summary>
        bool ColSalvageRetainedByInsuredIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Adjusted Total column
        /// </summary>
        bool ColAdjustedTotalIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Actual Replacement Cost column
        /// </summary>
        bool ColActualReplacementCostIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Tax column
        /// </summary>
        bool ColActualReplacementCostTaxIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Actual Replacement Cost + Tax column
        /// </summary>
        bool ColActualReplacementCostWithTaxIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Grp column
        /// </summary>
        bool ColGroupIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Partial? column
        /// </summary>
        bool ColPartialIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Set Qty column
        /// </summary>
        bool ColQtyButtonIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Estimated Actual Remaining Cost column
        /// </summary>
        bool ColRCBEstimatedTotalIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Paid Actual Remaining Cost column
        /// </summary>
        bool ColRCBPaidIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Remaining Actual Remaining Cost column
        /// </summary>
        bool ColRCBEstimatedRemainingIsVisible { get; set; }
        
        /// <summary>
        /// Finds the visibility of the Pending Actual Remaining Cost column
        /// </summary>
        bool ColRCBPendingPaymentIsVisible { get; set; }

        /// <summary>
        /// Stores the state of the last view, filtered payment tracker is opened to
        /// </summary>
        FilterTypeEnum? FilterType { get; set; }
        
        /// <summary>
        /// The window X position for the Payment Tracker window
        /// </summary>
        double WindowInfoLeft { get; set; }

        /// <summary>
        /// The window Y position for the Payment Tracker window
        /// </summary>
        double WindowInfoTop { get; set; }

        /// <summary>
        /// The window width for the Payment Tracker window
        /// </summary>
        double WindowInfoWidth { get; set; }

        /// <summary>
        /// The window height for the Payment Tracker window
        /// </summary>
        double WindowInfoHeight { get; set; }

        /// <summary>
        /// If Payment Tracker is maximized, cleaner to remember the state while window is open to have a rectangle saved and showing
        /// </summary>
        bool WindowInfoMaximized { get; set; }

    }
}
