/*
 * Single finish callback that carries the dialog, an operation code, the DownloadResult, the
 * PriceListKey and a message.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.ClaimInfo.Pricing
{
	public interface IPriceListDownloadDialogListener
	{
		void Finished(PriceListDownloadDialog dlg, int operation, PriceListDownloadDialog.DownloadResult action, PriceListKey plKey, string messsage);
    }
}
