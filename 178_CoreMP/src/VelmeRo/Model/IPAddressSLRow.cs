/*
 * Represents one address and port pair in the IP address list. It exposes both values through the
 * column keys address and port, and raises a change notice named by the column key when either
 * value actually changes.
 */
using System;

using Core.Data;
using Core.Sys;
using Core.Busi.VelmeRo;

namespace Core.MP.VelmeRo.Model {
	public class IPAddressSLRow : SmartListRow {
		public const string ADDR_COL = "address";
		public const string PORT_COL = "port";

		#region Constructors
		public IPAddressSLRow(
			[NotNull]
			string address,
			[NotNull]
			string port)
		{
			this._address = address;
			this._port = port;
		}
		#endregion

		#region SmartListRow

		public static IPAddressSLRow CreateEmptyInstance() {
			return new IPAddressSLRow("", "");
		}

		/// <summary>
		/// ColumnKeys returns this one shared array for every row.
		/// </summary>
		private static readonly string[] _keyColumns = new string[] { "address", "port" };

		public override string[] ColumnKeys { get { return _keyColumns; } }

		public override object GetColVal(
			string columnName)
		{
			switch (columnName) {
				case ADDR_COL:
					return this.Address;
				case PORT_COL:
					return this.Port;
				default:
					// Any name other than the two keys throws instead of returning null.
					throw new ArgumentException(string.Format("Invalid column name: {0}", columnName),
						"columnName");
			}
		}
		#endregion

		#region Members

		[NotNull]
		private string _address;
		[NotNull]
		public string Address {
			get { return this._address; }
			set {
				// Setting the current value again raises no change notice.
				if (value != this._address) {
					this._address = value;
					this.OnChange(ADDR_COL);
				}
			}
		}

		[NotNull]
		private string _port;
		[NotNull]
		public string Port {
			get { return this._port; }
			set {
				if (value != this._port) {
					this._port = value;
					this.OnChange(PORT_COL);
				}
			}
		}
		#endregion
	}
}
