using System.Windows;
using System.Windows.Controls;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
#if false // 142's InventoryGridRow holds none of the payment-tracker members these read (ShowPaymentTrackerContent, PTAct, ARC, ...); no XAML or code uses these selectors.
    public class PaymentTrackerColumnCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WorksheetCellNone { get; set; }
        public DataTemplate WorksheetCellNormal { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is InventoryGridRow row)
            {
                // The add row never shows payment tracking content, whatever
                // ShowPaymentTrackerContent says.
                return row.IsAddRow || !row.ShowPaymentTrackerContent ?
                    WorksheetCellNone : WorksheetCellNormal;
            }

            return WorksheetCellNone;
        }

    }

    public class PaymentTrackerColumnArcCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WorksheetCellNone { get; set; }
        public DataTemplate WorksheetCellGreenText { get; set; }
        public DataTemplate WorksheetCellBlackTextWithAsterisk { get; set; }
        public DataTemplate WorksheetCellNormal { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is InventoryGridRow row && !row.IsAddRow && row.ShowPaymentTrackerContent)
            {
                // For the currently selected group, when the group contains 1 or more (presumably) table items
                // that have some ACV received, the user should not be permitted to edit the ARC cell. 
                // We want to continue to show them how much has been approved, however. 
                // The cell will be visible, but the controls will be disabled and
                // the background yellow.
                if (row.CanChangeARC)
                {
                    // An excess payment shows green text unless the item is a direct replacement;
                    // an asterisk marks that the deferred payment was overwritten.
                    if(row.ExcessPayment && !row.PTAct.IsDirectReplacement)
                    {
                        return row.PTAct.RCBDeferredPaymentOverwritten ? WorksheetCellBlackTextWithAsterisk : WorksheetCellGreenText;
                    }

                    return WorksheetCellNormal;
                }
                else if (row.PTAct != null &&
                         !row.PTAct.Deleted &&
                         !row.PTAct.IsDirectReplacement &&
                         !row.PTAct.ARCLocked && 
                         row.AnyReceiptAmountExceedsTotalAllowed)
                {
                    return row.PTAct.RCBDeferredPaymentOverwritten ? WorksheetCellBlackTextWithAsterisk : WorksheetCellGreenText;
                }

                // A row is not part of a selected madmax -> E / L grouping. We want the row to be
                // visible and accessible to the user so that they can manage the ARC.
                return WorksheetCellNormal;
            }

            return WorksheetCellNone;
        }
    }

    public class PaymentTrackerColumnCellStyleTemplateSelector : StyleSelector
    {
        public Style PaymentTrackerCellStyleNormal { get; set; }
        public Style PaymentTrackerCellStyleYellowBackground { get; set; }
        public Style PaymentTrackerCellStyleNormalReadOnly { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is InventoryGridRow row && !row.IsAddRow)
            {
                if (!row.ShowPaymentTrackerContent)
                {
                    return PaymentTrackerCellStyleNormal;
                }
                else
                {
                    if (row.CanChangeARCIncludingGroupSelected)
                    {
                        // The yellow background means the ACV is unpaid while the ARC is nonzero;
                        // the comparison goes through CompareDoubles rather than ==.
                        return !row.AcvPaid && SysMath.CompareDoubles(row.ARC, 0) != 0 ? PaymentTrackerCellStyleYellowBackground : PaymentTrackerCellStyleNormal;
                    }
                    else
                    {
                        return PaymentTrackerCellStyleNormalReadOnly;
                    }
                }
            }

            // A null style leaves the add row and non-inventory items with the grid's default cell
            // style.
            return null;
        }
    }
#endif
}
