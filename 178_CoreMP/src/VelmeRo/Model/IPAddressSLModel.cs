/*
 * Shows address and port pairs in an editable smart list and saves them back to the VelmeRo
 * section of xcentral.ini. The constructor sets up flags, columns and buttons. FillSL then reads
 * the comma-separated IP and port values through ProtocolManager, ParseINIValues turns them into
 * DataTable rows, and those rows become IPAddressSLRow items. WriteToINI runs the other way: it
 * copies the list rows into a DataTable, joins each column with commas, and stores a single value
 * when all entries match.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Core.Busi.VelmeRo;
using Core.Data;
using Core.MP.Model;
using Core.Interface.ITables;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.VelmeRo.Model{

	/// <summary>
	/// Address and port pairs read from, and written back to, the VelmeRo section of the settings
	/// file.
	/// </summary>
	public class IPAddressSLModel : SmartListModel {


		// ***
		// *** Constructor
		// ***

		public IPAddressSLModel(
			[NotNull]
			ICoreState state)
		{
			this.State = state;
			this.Flags |= SLFlags.UseColChooser | SLFlags.UseFindMenu | SLFlags.UseAutoFit;
			this.AllowMultipleSelection = true;
			// The column keys address and port are the same keys that IPAddressSLRow answers in
			// GetColVal and that the DataTable columns use.
			this.CreateColumns();
			this.ShowButtonsPanel = true;
			this.ShowGroupPanel = false;
			this.ShowSearchPanel = true;
			this.ShowComboBox = false;
			this.ShowGroupPanel = false;
			this.SetButtons();
			this.FillSL();
		}

		// ***
		// *** Implementation
		// ***

		private void CreateColumns() {
			this.AddressCol = new SmartListColumn("address", RS.ADDRESS, typeof(string), true, false, false, true, true, true) {Width = 200 };
			this.PortCol = new SmartListColumn("port", RS.PORT, typeof(string), true, false, false, true, true, true){Width = 50 };
			this.ColumnsList.Add(this.AddressCol);
			this.ColumnsList.Add(this.PortCol);
		}

		private void SetButtons() {/* This deals with the buttons we do not want to display */
			this.RemoveButtons<ButtonController>(new List<ButtonController> { this.OpenButton, this.ViewButton });
			this.RemoveOptions(new List<ContextMenuController> { this.CopyMni, this.CutMni, this.PasteMni, this.DuplicateMni });
		}

		private void FillSL() {
			DataTable dataTbl = this.GetDataTable(true);

			var rows = new List<IPAddressSLRow>();
			foreach (DataRow dr in dataTbl.Rows) {
				// The as cast gives null for a DBNull or non-string cell, and empty text takes its
				// place so that each row gets strings.
				string ip = dr["address"] as string;
				string port = dr["port"] as string;
				if (ip == null) ip = "";
				if (port == null) port = "";
				var slRow = new IPAddressSLRow(ip, port);
				rows.Add(slRow);
			}
			this.RefreshList(rows);
		}

		/// <summary>
		/// If fromTable is true, the DataTable will be filled with the values from the INI table,
		/// otherwise it will be filled with the values from the list object.
		/// </summary>
		[NotNull]
		private DataTable GetDataTable(bool fromTable) {
			var dataTbl = new DataTable();
			dataTbl.Columns.Add("address", typeof(string));
			dataTbl.Columns.Add("port", typeof(string));
			if (fromTable)
				this.ReadFromINI(dataTbl);
			else
				this.ReadFromSL(dataTbl);
			return dataTbl;
		}

		private void ReadFromSL(
			[NotNull]
			DataTable dataTbl)
		{
			foreach (SmartListRow row in this.ListData) {
				dataTbl.Rows.Add(new object[] { row.GetColVal("address"), row.GetColVal("port") });
			}
		}

		private void ReadFromINI(
			[NotNull]
			DataTable dataTbl)
		{
			var iniFile = this.State.CoreTables.IniFile;
			string address, port, ips, ports;
			// Only the comma-separated ips and ports outputs are used here. The address and port
			// outputs are ignored.
			ProtocolManager.GetIpsAndPortsFromTable(iniFile, out address, out port, out ips, out ports);
			ParseINIValues(dataTbl, ips, ports);
		}

		public void WriteToINI() {
			var dt = this.GetDataTable(false);
			var ips = new List<string>();
			var ports = new List<string>();
			foreach (DataRow dr in dt.Rows) {
				ips.Add((string)dr["address"]);
				ports.Add((string)dr["port"]);
			}

			// If all of the ips or ports are the same, they will only save one instance of it
			bool areAllSameIps = true;
			// Each entry is compared with the first one. With zero or one entry, the flag stays
			// true.
			for (int i = 1; i < ips.Count; i++) {
				if (ips[i] != ips[0]) {
					areAllSameIps = false;
					break;
				}
			}
			bool areAllSamePorts = true;
			for (int i = 1; i < ports.Count; i++) {
				if (ports[i] != ports[0]) {
					areAllSamePorts = false;
					break;
				}
			}

			string ipStr = ips.Count == 0 ? string.Empty
							: areAllSameIps ? ips[0]
							: string.Join(",", ips.ToArray());

			string portStr = ports.Count == 0 ? string.Empty
							: areAllSamePorts ? ports[0]
							: string.Join(",", ports.ToArray());

			this.WriteToINI("IP Address", ipStr);
			this.WriteToINI("Port", portStr);
		}

		private void WriteToINI(
			[NotNull]
			string key,
			[NotNull]
			string iniValue)
		{
			this.State.CoreTables.IniFile.AddOrUpdate(null, "xcentral.ini", "VelmeRo", key, iniValue);
		}

		private static void ParseINIValues(
			[NotNull]
			DataTable dataTbl,
			[NotNull]
			string ips,
			[NotNull]
			string ports) {
			// Split on an empty string yields one empty element, so an empty value counts as
			// length one.
			string[] arrIPs = ips.Split(new char[] { ',' });
			string[] arrPorts = ports.Split(new char[] { ',' });

			// Equal lengths pair entries by position. Otherwise a side of length one is shared
			// with every entry of the other side. Any other mismatch, such as two IPs and three
			// ports, adds no rows.
			if (arrIPs.Length == arrPorts.Length) {
				for (int i = 0; i < arrIPs.Length; i++) {
					if (arrIPs[i].Length == 0 && arrPorts[i].Length == 0) { continue; }
					dataTbl.Rows.Add(new object[] { arrIPs[i], arrPorts[i] });
				}
			}
			else if (arrIPs.Length == 1 && arrPorts.Length > 1) {
				foreach (string port in arrPorts) {
					dataTbl.Rows.Add(new object[] { arrIPs[0], port });
				}
			}
			else if (arrIPs.Length > 1 && arrPorts.Length == 1) {
				foreach (string ip in arrIPs) {
					dataTbl.Rows.Add(new object[] { ip, arrPorts[0] });
				}
			}
		}

		// ***
		// *** Members
		// ***

		[NotNull]
		public ICoreState State { [NotNull]get; [NotNull]private set; }

		/// <summary>
		/// IP Address column in the list.
		/// </summary>
		[NotNull]
		public SmartListColumn AddressCol { [NotNull]get; [NotNull]private set; }

		/// <summary>
		/// Port column in the list.
		/// </summary>
		[NotNull]
		public SmartListColumn PortCol { [NotNull] get; [NotNull] private set; }

		public bool DialogAccepted { get; internal set; }

		/// <summary>
		/// Makes an "address:port" list for all existing IPs.
		/// </summary>
		[NotNull]
		public List<string> ExistingIPs {
			get {
				var ips = new List<string>();
				foreach (SmartListRow row in this.ListData) {
					var ip = string.Format("{0}:{1}", row.GetColVal("address"), row.GetColVal("port"));
					ips.Add(ip);
				}
				return ips;
			}
		}
	}
}
