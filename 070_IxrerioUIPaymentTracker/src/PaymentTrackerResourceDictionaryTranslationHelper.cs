/*
 * Read-only string properties that each return one member of RS, giving bindable instance access
 * to tooltip, column-header and notes texts. Each getter reads RS on every call and caches
 * nothing, so it always returns whatever RS yields at that moment.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI.PaymentTracker
{
    public class PaymentTrackerResourceDictionaryTranslationHelper
    {
        public string ARCToolTipActualReplacementCostText
        {
            get { return RS.PT_ARC_TOOL_TIP_ACTUAL_REPLACEMENT_COST; }
        }

        public string ARCToolTipACVText
        {
            get { return RS.PT_ARC_TOOL_TIP_ACV; }
        }

        public string ARCToolTipACVOfAllItemsText
        {
            get { return RS.PT_ARC_TOOL_TIP_ACV_OF_ALL_ITEMS; }
        }

        public string ARCToolTipApprovedReplacementCostText
        {
            get { return RS.PT_ARC_TOOL_TIP_APPROVED_REPLACEMENT_COST; }
        }

        public string ARCToolTipQtyReplacedText
        {
            get { return RS.PT_ARC_TOOL_TIP_QUANTITY_REPLACED; }
        }

        public string ARCToolTipRCBenefitsText
        {
            get { return RS.PT_ARC_TOOL_TIP_RC_BENEFITS; }
        }

        public string ARCToolTipRCBenefitsForReplacedItemsText
        {
            get { return RS.PT_ARC_TOOL_TIP_RC_BENEFITS_FOR_REPLACED_ITEMS; }
        }

        /// <summary>
        /// AttachedNotesText and NoAttachedNotesText read members without the PT_ prefix that the
        /// tooltip and column-header texts use.
        /// </summary>
        public string AttachedNotesText
        {
            get { return RS.ATTACHED_NOTES; }
        }

        /// <summary>
        /// Property names do not always mirror RS names. ColumnHeaderEstimatedRemaining returns
        /// PT_CH_ESTREM and ColumnHeaderPendingPayment returns PT_CH_PENDPAY, so search by the RS
        /// member when tracing a text.
        /// </summary>
        public string ColumnHeaderARCBase
        {
            get { return RS.PT_CH_ARC; }
        }

        public string ColumnHeaderARCTax
        {
            get { return RS.PT_CH_ARC_TAX; }
        }

        public string ColumnHeaderEstimatedRemaining
        {
            get { return RS.PT_CH_ESTREM; }
        }

        public string ColumnHeaderEstimatedTotal
        {
            get { return RS.PT_CH_ESTTOT; }
        }

        public string ColumnHeaderPaid
        {
            get { return RS.PT_CH_PAID; }
        }

        public string ColumnHeaderPendingPayment
        {
            get { return RS.PT_CH_PENDPAY; }
        }

        public string NoAttachedNotesText
        {
            get { return RS.THIS_ITEM_DOES_NOT_CONTAIN_ANY_ATTACHED_NOTES; }
        }
    }
}
