/*
 * Holds the fields of an address-and-port entry form: the caller's list of existing IPs, an
 * initial IP, the address and port text, and a new button list.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.MP.ViewModel;

namespace Core.MP.VelmeRo.Model{

	public class IPAddressModel : IModel {

		// The existing IP addresses, the initial IP address passed in.
		[CanBeNull]internal List<string> ExistingIPs;
		/// <summary>
		/// The constructor does not set this, so it stays null until a caller assigns it.
		/// </summary>
		[CanBeNull]internal string InitialIP;

		[NotNull]public string Address  { [NotNull]get { return this._address; } [NotNull]set { this._address = value; } }
		private string _address;

		[NotNull]public string Port { [NotNull]get { return this._port; } [NotNull]set { this._port = value; } }
		private string _port;

		[NotNull]
		public ButtonListModel ButtonList { [NotNull]get { return this._buttonList; } [NotNull]set { this._buttonList = value; } }
		private ButtonListModel _buttonList;

		public IPAddressModel(
			[NotNull]
			List<string> existingIPs)
		{
			this.ExistingIPs = existingIPs;
			this.Address = this.Port = string.Empty;
			this.ButtonList = new ButtonListModel();
		}
	}
}
