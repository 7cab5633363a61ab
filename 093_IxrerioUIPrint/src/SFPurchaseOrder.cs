/*
 * A Windows Forms dialog that shows the purchase order stored on an estimate, lets the user
 * rebuild or edit its items, and previews or prints it through the report engine. The
 * parameterless constructor only builds controls; Initialize must then be called with the estimate
 * before the form is used, since every other method reads _estData. The estimate's purchase order
 * object is the shared state. Gathering items and editing an item both change it, then rebuild
 * _table from it and copy _table into the SmartList. View and Print both parse the template named
 * by SF_PO_RPT against the estimate and then record a report transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Core.MP.Model;
using Core.Interface.ITables;
using Core.UI.Extended;
using Core.UI.WinForms;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Low;
using Core.UI;

namespace Ixrerio.UI.Print
{
	/// <summary>
	/// Summary description for SFPurchaseOrder.
	/// </summary>
	public class SFPurchaseOrder : Xm8Form
	{
		/// <summary>
		/// Key passed to the template table in RunDataEngine to fetch this form's report document.
		/// </summary>
		public const string SF_PO_RPT = "SF_PURCHASE_ORDER";

		#region Data
		/// <summary>
		/// CE table controls.
		/// </summary>
		private SmartList3 _smartList;

		/// <summary>
		/// Column labels.
		/// </summary>
		private SmartListColumn[] _columns;

		/// <summary>
		/// Component list for reporting data.
		/// </summary>
		private DataTable _table = new DataTable("itemList");

		/// <summary>
		/// Set at the end of Initialize and read only when a report is generated.
		/// </summary>
		private IReportTemplate _templateTbl;

		/// <summary>
		/// Each label serves as both the SmartList column key and the DataTable column name.
		/// InitializeSmartListData copies values by column name, so the two sets of names must stay
		/// identical.
		/// </summary>
		private readonly string CMT_ID_LABEL = RS.PRINT_UI_SFPO_ID;
		private readonly string QUANTITY_LABEL = RS.PRINT_UI_SFPO_QTY;
		private readonly string UNIT_LABEL = RS.PRINT_UI_SFPO_UNIT;
		private readonly string DESC_LABEL = RS.PRINT_UI_SFPO_DESC;
		private readonly string SKU_LABEL = RS.PRINT_UI_SFPO_SKU;
		private readonly string PRICE_LABEL = RS.PRINT_UI_SFPO_PRICE;

		#endregion

		#region Attributes

		/// <summary>
		/// The current estimate for which the purchase order is being edited.
		/// </summary>
		private EstData _estData;

		#endregion

		#region UI Widgets

		// Widgets
		private System.Windows.Forms.TabControl _tcPO;
		private System.Windows.Forms.TabPage _tpAdminInfo;
		private System.Windows.Forms.TabPage _tpItems;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _tbContractorName;
		private System.Windows.Forms.TextBox _tbContractorInfo;
		private System.Windows.Forms.TextBox _tbClaimNum;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _tbClientName;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _tbClientAddress;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button _btnView;
		private System.Windows.Forms.Button _btnPrint;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox _cbAddressType;
		private System.Windows.Forms.TextBox _tbClientZip;
		private System.Windows.Forms.TextBox _tbClientState;
		private System.Windows.Forms.TextBox _tbClientCity;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Only builds and localizes the controls; no estimate data is loaded until Initialize.
		/// </summary>
		public SFPurchaseOrder()
		{
			InitializeComponent();
			ReplaceLanguage();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Initialize the purchase order.
		/// </summary>
		/// <param name="estData"></param>
		public void Initialize(EstData estData, IReportTemplate templates)
		{
			base.Initialize(estData.Xm8State);
			_estData = estData;
			// Order matters. The SmartList must exist before InitializeSmartListData, which
			// otherwise returns early. PopulateTable must fill _table before it is copied. The
			// combo must be filled before PopulateClientData, which looks up the client address by
			// the combo's selected type.
			InitializeSmartList();
			PopulateTable();
			InitializeSmartListData();
			PopulateAddressCombo();
			PopulateClientData();
			// Stored last; nothing during initialization needs the templates.
			_templateTbl = templates;
		}
		#endregion

		private void PopulateAddressCombo()
		{
			// get the primary address and store it
			string strType = "";

			// Every client address type becomes a combo entry. If several addresses are flagged
			// primary, the last one seen is remembered.
			foreach (AddressDoc address in _estData.Client.Addresses)
			{
				_cbAddressType.Items.Add(address.Type);

				if (address.Primary)
				{
					strType = address.Type;
				}
			}

			// A type already saved on the purchase order wins over the client's primary address.
			// Setting SelectedItem can raise SelectedIndexChanged, which runs PopulateClientData
			// before Initialize calls it again.
			if (_estData.SFPurchaseOrder.ClientAddress.Type.Length > 0)
			{
				_cbAddressType.SelectedItem = _estData.SFPurchaseOrder.ClientAddress.Type;
			}
			else if (strType.Length > 0)
			{
				_cbAddressType.SelectedItem = strType;
			}
		}

		private void PopulateClientData()
		{
			ContractorDoc contractor = _estData.Contacts.Contractor;
			AddressDoc primaryAddress;

			// Contractor text is filled from the estimate's contacts regardless of the address
			// combo.
			this._tbContractorName.Text = contractor.Name;

			// build contact info
			string[] contactInfo = new string[3];
			// contactInfo has three slots, filled in the order street, city/state/postal, phone.
			// Empty parts are skipped so later lines move up; for example, with no street the
			// result is [cityStatePostal, phone, null].
			int nIndex = 0;

			if (contractor.Addresses.GetPrimary(out primaryAddress))
			{
				if (primaryAddress.Street.Length > 0)
					contactInfo[nIndex++] = primaryAddress.Street;

				if (primaryAddress.CityStatePostal.Length > 0)
					contactInfo[nIndex++] = primaryAddress.CityStatePostal;
			}

			PhoneDoc phone;

			if (contractor.ContactMethods.GetPrimaryPhone(out phone))
			{
				string strPhone = phone.GetFullPhoneNumber(false);
				if (!string.IsNullOrEmpty(strPhone))
					contactInfo[nIndex] = strPhone;
			}

			// Unused slots stay null in the Lines array.
			this._tbContractorInfo.Lines = contactInfo;
			this._tbClaimNum.Text = _estData.Adm.CoverageLossInfo.Claim;
			this._tbClientName.Text = _estData.Client.Name;

			// Get Client address
			AddressDoc clientAddress;

			// With no type selected, or no client address of that type, the client boxes keep
			// their previous text and the order's address is left unchanged.
			if (_cbAddressType.SelectedItem != null && _estData.Client.Addresses.Get((string)_cbAddressType.SelectedItem, out clientAddress))
			{
				// set the text controls
				this._tbClientAddress.Text = clientAddress.Street;
				this._tbClientCity.Text = clientAddress.City;
				this._tbClientState.Text = clientAddress.State;
				this._tbClientZip.Text = clientAddress.Postal;

				// Saves the chosen address on the order, so the next PopulateAddressCombo
				// reselects this type.
				this._estData.SFPurchaseOrder.ClientAddress = clientAddress;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
                {
					components.Dispose();
				}

				// Disposes whichever DataTable PopulateTable created last.
				_table.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out the two tabs and the buttons and wires the combo and button events. The Items
		/// tab stays empty here; InitializeSmartList adds the list to it.
		/// </summary>
		private void InitializeComponent()
		{
			this._tcPO = new System.Windows.Forms.TabControl();
			this._tpAdminInfo = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this._cbAddressType = new System.Windows.Forms.ComboBox();
			this._tbClientZip = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this._tbClientState = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this._tbClientCity = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._tbClientAddress = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._tbClientName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._tbClaimNum = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._tbContractorInfo = new System.Windows.Forms.TextBox();
			this._tbContractorName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._tpItems = new System.Windows.Forms.TabPage();
			this._btnView = new System.Windows.Forms.Button();
			this._btnPrint = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._tcPO.SuspendLayout();
			this._tpAdminInfo.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tcPO
			// 
			this._tcPO.Controls.Add(this._tpAdminInfo);
			this._tcPO.Controls.Add(this._tpItems);
			this._tcPO.Location = new System.Drawing.Point(8, 8);
			this._tcPO.Name = "_tcPO";
			this._tcPO.SelectedIndex = 0;
			this._tcPO.Size = new System.Drawing.Size(624, 445);
			this._tcPO.TabIndex = 0;
			// 
			// _tpAdminInfo
			// 
			this._tpAdminInfo.Controls.Add(this.groupBox3);
			this._tpAdminInfo.Controls.Add(this.groupBox2);
			this._tpAdminInfo.Controls.Add(this.groupBox1);
			this._tpAdminInfo.Location = new System.Drawing.Point(4, 22);
			this._tpAdminInfo.Name = "_tpAdminInfo";
			this._tpAdminInfo.Size = new System.Drawing.Size(616, 419);
			this._tpAdminInfo.TabIndex = 0;
			this._tpAdminInfo.Text = "Admin Info";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this._cbAddressType);
			this.groupBox3.Controls.Add(this._tbClientZip);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this._tbClientState);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this._tbClientCity);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this._tbClientAddress);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this._tbClientName);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(8, 252);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(600, 160);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Deliver To:";
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(8, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(115, 23);
			this.label10.TabIndex = 3;
			this.label10.Text = "Address Type:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbAddressType
			// 
			this._cbAddressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbAddressType.Location = new System.Drawing.Point(129, 48);
			this._cbAddressType.Name = "_cbAddressType";
			this._cbAddressType.Size = new System.Drawing.Size(121, 21);
			this._cbAddressType.TabIndex = 4;
			this._cbAddressType.SelectedIndexChanged += new System.EventHandler(this._cbAddressType_SelectedIndexChanged);
			// 
			// _tbClientZip
			// 
			this._tbClientZip.Location = new System.Drawing.Point(256, 120);
			this._tbClientZip.Name = "_tbClientZip";
			this._tbClientZip.ReadOnly = true;
			this._tbClientZip.Size = new System.Drawing.Size(130, 20);
			this._tbClientZip.TabIndex = 0;
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(187, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(63, 23);
			this.label9.TabIndex = 11;
			this.label9.Text = "Zip:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbClientState
			// 
			this._tbClientState.Location = new System.Drawing.Point(129, 120);
			this._tbClientState.Name = "_tbClientState";
			this._tbClientState.ReadOnly = true;
			this._tbClientState.Size = new System.Drawing.Size(32, 20);
			this._tbClientState.TabIndex = 10;
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(8, 120);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(129, 23);
			this.label8.TabIndex = 9;
			this.label8.Text = "State:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbClientCity
			// 
			this._tbClientCity.Location = new System.Drawing.Point(129, 94);
			this._tbClientCity.Name = "_tbClientCity";
			this._tbClientCity.ReadOnly = true;
			this._tbClientCity.Size = new System.Drawing.Size(304, 20);
			this._tbClientCity.TabIndex = 8;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(8, 96);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(129, 23);
			this.label7.TabIndex = 7;
			this.label7.Text = "City:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbClientAddress
			// 
			this._tbClientAddress.Location = new System.Drawing.Point(129, 72);
			this._tbClientAddress.Name = "_tbClientAddress";
			this._tbClientAddress.ReadOnly = true;
			this._tbClientAddress.Size = new System.Drawing.Size(304, 20);
			this._tbClientAddress.TabIndex = 6;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(8, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(129, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Address:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbClientName
			// 
			this._tbClientName.Location = new System.Drawing.Point(129, 22);
			this._tbClientName.Name = "_tbClientName";
			this._tbClientName.ReadOnly = true;
			this._tbClientName.Size = new System.Drawing.Size(304, 20);
			this._tbClientName.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(129, 23);
			this.label5.TabIndex = 2;
			this.label5.Text = "Name:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._tbClaimNum);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(600, 53);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Estimate Information:";
			// 
			// _tbClaimNum
			// 
			this._tbClaimNum.Location = new System.Drawing.Point(129, 21);
			this._tbClaimNum.Name = "_tbClaimNum";
			this._tbClaimNum.ReadOnly = true;
			this._tbClaimNum.Size = new System.Drawing.Size(304, 20);
			this._tbClaimNum.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(14, 21);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(123, 23);
			this.label4.TabIndex = 0;
			this.label4.Text = "Claim #:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._tbContractorInfo);
			this.groupBox1.Controls.Add(this._tbContractorName);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(600, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Contractor:";
			// 
			// _tbContractorInfo
			// 
			this._tbContractorInfo.Location = new System.Drawing.Point(129, 48);
			this._tbContractorInfo.Multiline = true;
			this._tbContractorInfo.Name = "_tbContractorInfo";
			this._tbContractorInfo.ReadOnly = true;
			this._tbContractorInfo.Size = new System.Drawing.Size(304, 96);
			this._tbContractorInfo.TabIndex = 3;
			// 
			// _tbContractorName
			// 
			this._tbContractorName.Location = new System.Drawing.Point(129, 22);
			this._tbContractorName.Name = "_tbContractorName";
			this._tbContractorName.ReadOnly = true;
			this._tbContractorName.Size = new System.Drawing.Size(304, 20);
			this._tbContractorName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(11, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(126, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Info:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(11, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(126, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tpItems
			// 
			this._tpItems.Location = new System.Drawing.Point(4, 22);
			this._tpItems.Name = "_tpItems";
			this._tpItems.Size = new System.Drawing.Size(616, 454);
			this._tpItems.TabIndex = 1;
			this._tpItems.Text = "Items";
			// 
			// _btnView
			// 
			this._btnView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnView.Location = new System.Drawing.Point(393, 459);
			this._btnView.Name = "_btnView";
			this._btnView.Size = new System.Drawing.Size(75, 23);
			this._btnView.TabIndex = 1;
			this._btnView.Text = "View";
			this._btnView.Click += new System.EventHandler(this._btnView_Click);
			// 
			// _btnPrint
			// 
			this._btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnPrint.Location = new System.Drawing.Point(473, 459);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(75, 23);
			this._btnPrint.TabIndex = 2;
			this._btnPrint.Text = "Print";
			this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(553, 459);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// SFPurchaseOrder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(634, 492);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnPrint);
			this.Controls.Add(this._btnView);
			this.Controls.Add(this._tcPO);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SFPurchaseOrder";
			this.Text = "Purchase Order";
			this._tcPO.ResumeLayout(false);
			this._tpAdminInfo.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Creates the SmartList that lists the purchase order items and places it
		/// on the items tab.
		/// </summary>
		private void InitializeSmartList()
		{
			// Widths are in the order of the DataTable columns. The ID column is hidden below, but
			// its value is still read as the row key in _smartList_SLOkButtonClick.
			_columns = new SmartListColumn[] 
            {
                new SmartListColumn(CMT_ID_LABEL, CMT_ID_LABEL, 10, false), 
				new SmartListColumn(QUANTITY_LABEL, QUANTITY_LABEL, 50, false), 
				new SmartListColumn(UNIT_LABEL, UNIT_LABEL, 50, false), 
				new SmartListColumn(DESC_LABEL, DESC_LABEL, 200, false), 
				new SmartListColumn(SKU_LABEL, SKU_LABEL, 75, false), 
				new SmartListColumn(PRICE_LABEL, PRICE_LABEL, 75, false)
			};

			_columns[0].ColumnStyles = new ColumnStyleEnum[] { ColumnStyleEnum.ColHidden };

			// With New, Copy, Delete and Clean removed, rows cannot be added or removed from the
			// list itself; items come only from the gather menu entry.
			var leftOut = new ButtonEnum[] 
            {
				ButtonEnum.New,
				ButtonEnum.Copy,
				ButtonEnum.Delete,
				ButtonEnum.Clean
			};

			// Cell editing is removed, so item changes go through the SFPOItemEdit dialog opened
			// on OK.
			var leftOutOptions = new OptionEnum[] 
            {
				OptionEnum.SaveColumnWidth,
				OptionEnum.SortItemList,
				OptionEnum.SetColumnWidth,
				OptionEnum.CellEditing
			};

			_smartList = new SmartList3();
            _smartList.UseNewMenuStrips = true;
			_smartList.Initialize(_estData.Xm8State, SmartListIDEnum.SFPurchaseOrder, _columns);
			// Adds SimpleOkResult to the existing flags; the OK button then raises
			// SLOkButtonClick, handled below.
			_smartList.Flags |= SmartListModel.SLFlags.SimpleOkResult;
			_smartList.RemoveFromButtons(leftOut);
			_smartList.RemoveFromOptions(leftOutOptions);
			_smartList.Location = new Point(8, 8);
			// Sized from the form's current size less 44 pixels each way; the anchors let it
			// follow later resizes.
			_smartList.SmartSize = new Size(Size.Width - 44, Size.Height - 44);
			_smartList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			_smartList.SLOkButtonClick += new EventHandler(_smartList_SLOkButtonClick);

			// Adds the only menu path for rebuilding the item list.
			ToolStripMenuItem gatherItemsMi = new ToolStripMenuItem(RS.PRINT_UI_SFPO_GATHER_ITEM_MI, null, new EventHandler(MenuItem_GatherItems));

			_smartList.OptionMenuStrip.Items.Add(gatherItemsMi);

			this._tpItems.Controls.Add(_smartList);
		}

		/// <summary>
		/// The order's items are cleared first, so any earlier edits to items are discarded. With
		/// both flags true every material component is added; with both false the order ends up
		/// empty.
		/// </summary>
		void GatherItems(bool contractorSupplied, bool nonContractorSupplied)
		{
			// nonContractorSupplied tells us to only add non contractor supplied items and 
			// contractorSupplied tells us to get all contractor supplied items

			// clear the purchase order
			_estData.SFPurchaseOrder.Components.RemoveAll();

			// build the quantities table
			ComponentDoc component;

			_estData.Components.MatComponents.GetFirst(out component);

			// One map is created per gather and passed to every GetQty call, so it is shared
			// across all components in this run.
			Dictionary<int, TransferItemDoc> xferIdToXferRef = new Dictionary<int, TransferItemDoc>();

			while (component != null)
			{
				if ((contractorSupplied && component.ContractorSupplied) || (nonContractorSupplied && !component.ContractorSupplied))
				{
					PurchaseOrderItemDoc item = new PurchaseOrderItemDoc();

					item.ID = component.ID;
					// The looked-up quantity is rounded to two places, for example 3.14159 becomes
					// 3.14.
					item.Quantity = SysMath.Round(_estData.QuickLookup.QLCmps.GetQty(component.ID, xferIdToXferRef), 2);
					item.Unit = component.Unit;
					item.Description = component.Desc;
					// Price comes from the component's Base value; SKU and comment are not set
					// here.
					item.Price = component.Base;

					_estData.SFPurchaseOrder.Components.Add(item);
				}

				_estData.Components.MatComponents.GetNext(ref component);
			}

			// Same rebuild sequence as after an item edit: order to table, table to list, then
			// redraw.
			PopulateTable();
			InitializeSmartListData();
			_smartList.RefreshSL();
		}

		/// <summary>
		/// Populates the component data table.
		/// </summary>
		private void PopulateTable()
		{
			// A fresh, unnamed table replaces the previous one on every call.
			_table = new DataTable();

			// create columns for datatable
			DataColumn tableIDColumn = new DataColumn(CMT_ID_LABEL, typeof(string));
			DataColumn tableQtyColumn = new DataColumn(QUANTITY_LABEL, typeof(string));
			DataColumn tableUnitColumn = new DataColumn(UNIT_LABEL, typeof(string));
			DataColumn tableDescColumn = new DataColumn(DESC_LABEL, typeof(string));
			DataColumn tableSKUColumn = new DataColumn(SKU_LABEL, typeof(string));
			DataColumn tablecostColumn = new DataColumn(PRICE_LABEL, typeof(string));

			_table.Columns.Add(tableIDColumn);
			_table.Columns.Add(tableQtyColumn);
			_table.Columns.Add(tableUnitColumn);
			_table.Columns.Add(tableDescColumn);
			_table.Columns.Add(tableSKUColumn);
			_table.Columns.Add(tablecostColumn);

			PurchaseOrderItemDoc item;

			_estData.SFPurchaseOrder.Components.GetFirst(out item);

			while (item != null)
			{
				DataRow dataRow = _table.NewRow();

				// Columns are addressed by index, which follows the order they were added above:
				// ID, quantity, unit, description, SKU, price.
				dataRow[_table.Columns[0]] = item.ID;
				dataRow[_table.Columns[1]] = item.Quantity;
				dataRow[_table.Columns[2]] = item.Unit;
				dataRow[_table.Columns[3]] = item.Description;
				dataRow[_table.Columns[4]] = item.SKUNumber;
				dataRow[_table.Columns[5]] = item.Price;

				_table.Rows.Add(dataRow);

				_estData.SFPurchaseOrder.Components.GetNext(ref item);
			}
		}

		/// <summary>
		/// Fills the SmartList with the rows of the component data table.
		/// </summary>
		private void InitializeSmartListData()
		{
			// Guards calls made before InitializeSmartList has created the list.
			if (_smartList == null)
				return;

			List<DataRow> data = new List<DataRow>();

			foreach (DataRow row in _table.Rows)
			{
				// Ignore col order
				// If the data passed from the user is out of order 
				// than it will not be associated with the proper column.

				DataRow ret = _smartList.NewRow();
				// Each column of the SmartList's row is looked up by name in the source row. A
				// SmartList column with no same-named table column makes the DataRow indexer
				// throw.
				foreach (DataColumn col in ret.Table.Columns)
				{
					ret[col.ColumnName] = row[col.ColumnName];
				}
				data.Add(ret);
			}

			// Replaces all list rows, then fills the list's table from them.
			_smartList.ResetRows(data);
			_smartList.FillTable();
		}

		private void MenuItem_GatherItems(object sender, EventArgs e)
		{
			// GatherItems runs only when the type dialog returns OK; the dialog is disposed either
			// way.
			using (SFPurchaseOrderItemType itemTypeDlg = new SFPurchaseOrderItemType())
			{
				if (itemTypeDlg.ShowDialog(this) == DialogResult.OK)
					GatherItems(itemTypeDlg.Contractor, itemTypeDlg.NonContractor);
			}
		}

		private void _cbAddressType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills every contractor and client field, not only the address boxes, from the
			// newly selected type.
			PopulateClientData();
		}

		private void _smartList_SLOkButtonClick(object sender, EventArgs e)
		{
			// Only the first selected row is edited. Its first key value is the hidden ID column's
			// text.
			List<object[]> keys = _smartList.SelectedKeys;

			if (keys.Count > 0)
			{
				object[] key = keys[0];

				if (key.Length > 0)
				{
					string id = (string)key[0];
					PurchaseOrderItemDoc itemToEdit;

					int nPOItemId;

					// A non-numeric ID, or one with no matching order item, leaves everything
					// unchanged.
					if (Int32.TryParse(id, out nPOItemId))
					{
						_estData.SFPurchaseOrder.Components.FindByID(out itemToEdit, nPOItemId);

						if (itemToEdit != null)
						{
							using (SFPOItemEdit itemEdit = new SFPOItemEdit())
							{
								itemEdit.Quantity = itemToEdit.Quantity;
								itemEdit.Unit = itemToEdit.Unit;
								itemEdit.Description = itemToEdit.Description;
								itemEdit.SKUNumber = itemToEdit.SKUNumber;
								itemEdit.Cost = itemToEdit.Price;
								itemEdit.Comment = itemToEdit.Comment;

								// Values are written back only on OK. The table and list are then
								// rebuilt so the edit shows.
								if (itemEdit.ShowDialog(this) == DialogResult.OK)
								{
									itemToEdit.Quantity = itemEdit.Quantity;
									itemToEdit.Unit = itemEdit.Unit;
									itemToEdit.Description = itemEdit.Description;
									itemToEdit.SKUNumber = itemEdit.SKUNumber;
									itemToEdit.Price = itemEdit.Cost;
									itemToEdit.Comment = itemEdit.Comment;

									PopulateTable();
									InitializeSmartListData();
									_smartList.RefreshSL();
								}
							}
						}
					}
				}
			}
		}

		private void _btnView_Click(object sender, EventArgs e)
		{
			GenerateReport(PrintFormat.Preview, null);
		}

		private void RunDataEngine(out ParseTemplate template, string currentUICulture)
		{
			// Wraps the report document found under SF_PO_RPT in the template table.
			ReportDocExt rptDoc = new ReportDocExt(_templateTbl.GetReportDoc(SF_PO_RPT));
			
			template = new ParseTemplate(_estData, rptDoc, true, currentUICulture);
			
			template.Run(false, false);
		}

		private void GenerateReport(PrintFormat format, string currentUICulture)
		{
			ParseTemplate parseTemplate;

			// Both buttons pass a null culture, which is handed unchanged to ParseTemplate and
			// PrintLibOptions.
			RunDataEngine(out parseTemplate, currentUICulture);

			var options = new PrintLibOptions(new ParseTemplate[] { parseTemplate }, _estData.Xm8State, currentUICulture)
			{
				// Format selects preview or print; the handlers route preview, printing and
				// messages to PrintLibUI with this form as owner.
				Format = format,
				WindowOwner = this,
				PreviewHandler = new PrintViewerHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview),
				PrinterHandler = new PrintToPrinterHandler(Ixrerio.UI.PrintLib.PrintLibUI.PrintToPrinter),
				ErrorHandler = new PrintMessageHandler(Ixrerio.UI.PrintLib.PrintLibUI.ErrorMessage),
				InfoHandler = new PrintMessageHandler(Ixrerio.UI.PrintLib.PrintLibUI.InfoMessage)
			};

			Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, String.Empty);

			// A report transaction is recorded after the print engine returns, for preview as well
			// as print.
			TransactionalEstimateAdmin.AddReportTransaction(_estData);
		}

		private void _btnPrint_Click(object sender, EventArgs e)
		{
			GenerateReport(PrintFormat.Print, null);
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			// The button is declared with DialogResult.Cancel, but this handler sets OK before
			// closing, so callers see OK.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
