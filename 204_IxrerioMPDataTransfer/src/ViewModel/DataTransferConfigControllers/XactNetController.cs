/*
 * Holds the settings for sending data to an XactNet destination. The base is fixed to the XactNet
 * destination type and the Send action. The local address is set once by the constructor. The
 * XactNet address can be edited, and it is returned as the transfer target.
 */
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.DataTransfer.Presenter;
using Core.Sys;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers
{
	public class XactNetController  : DataTransferConfigurationController
        
    {
        private string _xactNetAddress;
        public XactNetController(string localAddress, string xactNetAddress = "")
                : base(XfrDestinationType.XactNet, XfrAction.Send)
        {
            Address = localAddress;
            XactNetAddress = xactNetAddress;
        }

		public string Address { get; private set; }

		public override string Title
		{
			get { return Ixrerio.Data.Res.RS.XFR_SEND_DATA; }
		}

        public string XactNetAddress
        {
            get { return _xactNetAddress; }
            // OnChange runs on every assignment, even when the new value equals the old one.
            set { _xactNetAddress = value; OnChange("XactNetAddress"); }
        }

        public override string GetTarget()
        {
            return XactNetAddress;
        }
    }
}
