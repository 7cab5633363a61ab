/*
 * For each DialogTagType it answers whether a dialog may show, records that a dialog was shown,
 * and resets the remaining displays; it also reports device rotation and turns a tax jurisdiction
 * flag on or off.
 */
namespace EldeRex.ClaimInfo.Pricing
{
    public interface IPricingPresenterDialogController
	{
		bool OKToDisplayDialog(EventMsgPricingPresenter.DialogTagType tagType);
		void DialogShown(EventMsgPricingPresenter.DialogTagType tagType);
		void ResetDisplaysRemaining(EventMsgPricingPresenter.DialogTagType tagType);
		bool DetectedDeviceRotation();
		bool IsTaxJurisdictionSelected();
		void EnableTaxJurisdictionSelected();
		void DisableTaxJurisdictionSelected();
	}
}
