/*
 * Finish callback that passes the dialog and its RequestPriceListDialogData.
 */
namespace EldeRex.ClaimInfo.Pricing
{
    public interface IRequestPriceListDialogListener
	{
		void Finished(RequestPriceListDialog dlg, RequestPriceListDialogData data);
	}
}
