/*
 * Finish callback that carries the repriced item count and the before and after totals.
 */
namespace EldeRex.ClaimInfo.Pricing
{
    public interface IRepriceItemsDialogListener
    {
        void Finished(RepriceItemsDialog dlg, int totalItemsRepriced, double beforeTotal, double afterTotal);
    }
}
