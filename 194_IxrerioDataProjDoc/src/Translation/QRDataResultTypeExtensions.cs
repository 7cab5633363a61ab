/*
 * Maps a subtotal result type and a change description to a numeric reason code, with the
 * thousands digit chosen by the type and 0 for any pair that matches nothing.
 */
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ProjDoc.Translation
{
    public static class QRDataResultTypeExtensions
    {
        public static int GetSubtotalReasonValue(this QRDataResultType type, string desc)
        {
            switch (type)
            {
                case QRDataResultType.BSC:
                    if (desc == RS.QR_BSC_MODIFICATION)
                        return 1000;
                    // The estimate changes text is shared by all four types, so the type alone
                    // decides its code; for example SalesTax with that text gives 2001, Profit
                    // gives 4001.
                    if (desc == RS.QR_EST_CHANGES)
                        return 1001;
                    break;
                case QRDataResultType.SalesTax:
                    if (desc == RS.QR_SALES_TAX_MODIFICATION)
                        return 2000;
                    if (desc == RS.QR_EST_CHANGES)
                        return 2001;
                    break;
                case QRDataResultType.Overhead:
                    if (desc == RS.QR_OVERHEAD_MODIFICATION)
                        return 3000;
                    if (desc == RS.QR_EST_CHANGES)
                        return 3001;
                    break;
                case QRDataResultType.Profit:
                    if (desc == RS.QR_PROFIT_MODIFICATION)
                        return 4000;
                    if (desc == RS.QR_EST_CHANGES)
                        return 4001;
                    break;
            }
            return 0;
        }
    }
}
