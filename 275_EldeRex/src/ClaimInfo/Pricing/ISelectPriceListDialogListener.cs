/*
 * Finish callback with the selection result, the chosen PriceListKey, and whether it is a
 * checkpoint price list.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.ClaimInfo.Pricing
{
    public interface ISelectPriceListDialogListener
	{
		void Finished(SelectPriceListDialog dlg, SelectPriceListDialog.SelectionResult action, PriceListKey plKey, bool isCheckPointPriceList);
	}
}
