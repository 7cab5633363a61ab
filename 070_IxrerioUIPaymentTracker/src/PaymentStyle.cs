/*
 * Style selectors that choose a row style from one flag on the data item: payment rows by Deleted,
 * worksheet rows by Highlight. Each selector's two styles are settable properties that must be
 * assigned before rows are styled; an unassigned property makes the selector return null.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;
using Core.Sys;

namespace Ixrerio.UI.PaymentTracker
{
    public class PaymentStyle : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is PTPayRow)
            {
                var row = item as PTPayRow;

                if (row.Deleted)
                {
                    return PaymentDeletedStyle;
                }
                else
                {
                    return PaymentNormalStyle;
                }
            }
            
            // Items that are not PTPayRow get null, leaving the container with no selected style.
            return null;
        }

        [NotNull]
        public Style PaymentDeletedStyle { get; set; }

        [NotNull]
        public Style PaymentNormalStyle { get; set; }
    }

        public class WorksheetRowStyle : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is PTRow)
            {
                var row = item as PTRow;

                // A highlighted row gets WorksheetPendingPaymentStyle. Any non-PTRow item gets
                // null, as in PaymentStyle.
                if (row.Highlight)
                {
                    return WorksheetPendingPaymentStyle;
                }
                else
                {
                    return WorksheetNormalStyle;
                }
            }
            return null;
        }

        [NotNull]
        public Style WorksheetPendingPaymentStyle { get; set; }

        [NotNull]
        public Style WorksheetNormalStyle { get; set; }
    }
}
