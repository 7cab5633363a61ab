/*
 * Holds the settings for retrieving from XactNet. The base is fixed to the XactNet destination
 * type and the Retrieve action. It keeps the presenter given to its constructor and reports no
 * target address.
 */
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
	public class XactNetPriceListController : DataTransferConfigurationController
    {
        public XactNetPriceListController(XfrPLRequestPresenter presenter) : base(XfrDestinationType.XactNet, XfrAction.Retrieve)
        {
			XfrPLRequestPresenter = presenter;
        }

		public override string Title
		{
			get { return Ixrerio.Data.Res.RS.XFR_RETRIEVE_DATA; }
		}

		public XfrPLRequestPresenter XfrPLRequestPresenter { get; private set; }

		public override string GetTarget()
		{
			// Returns an empty string rather than null, so callers always get a non-null target.
			return string.Empty;
		}
	}
}
