// Written from its callers (ItemEditForm.ShowActivityInfoSource / ShowActivityInfoTarget): no part of
// this tree holds FrmActInfo. The callers hand it the state, the price list, the first assembly of the
// transferred activity, the activity and the transferred item, and show it modally. It shows the
// activity's assemblies, read-only, through this part's AssemblyItems control (which nothing else in
// the part uses), priced from the given price list.
using System.Windows.Forms;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Read-only view of the assemblies of one item activity in a price list.
	/// </summary>
	public class FrmActInfo : Xm8Form
	{
		private AssemblyItems _assemblyItems;
		private System.Windows.Forms.Panel _buttonPanel;
		private System.Windows.Forms.Button _closeButton;

		public FrmActInfo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills the assembly list from the activity; the list needs the item for its units and the
		/// price list for its amounts.
		/// </summary>
		public void Init(IXm8State xm8State, PriceList pl, TransferItemAssemblyDoc itemAsm, TransferItemActivityDoc itemAct, TransferItemDoc item)
		{
			base.Initialize(xm8State);

			_assemblyItems.Initialize(xm8State);
			_assemblyItems.TransferItem = item;
			_assemblyItems.TransferItemAct = itemAct;
			_assemblyItems.TransItemAsm = itemAsm;
			_assemblyItems.PL = pl;
			_assemblyItems.ReadOnly = true;
			_assemblyItems.FillAssemblyItemTable();
		}

		private void InitializeComponent()
		{
			this._assemblyItems = new Ixrerio.UI.PLCompareMerge.AssemblyItems();
			this._buttonPanel = new System.Windows.Forms.Panel();
			this._closeButton = new System.Windows.Forms.Button();
			this._buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _assemblyItems
			// 
			this._assemblyItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this._assemblyItems.Name = "_assemblyItems";
			this._assemblyItems.TabIndex = 0;
			// 
			// _buttonPanel
			// 
			this._buttonPanel.Controls.Add(this._closeButton);
			this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.Size = new System.Drawing.Size(600, 32);
			this._buttonPanel.TabIndex = 1;
			// 
			// _closeButton
			// 
			this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._closeButton.Location = new System.Drawing.Point(517, 4);
			this._closeButton.Name = "_closeButton";
			this._closeButton.Size = new System.Drawing.Size(75, 23);
			this._closeButton.TabIndex = 0;
			this._closeButton.Text = RS.CLOSE;
			// 
			// FrmActInfo
			// 
			this.AcceptButton = this._closeButton;
			this.CancelButton = this._closeButton;
			this.ClientSize = new System.Drawing.Size(600, 232);
			this.Controls.Add(this._assemblyItems);
			this.Controls.Add(this._buttonPanel);
			this.MinimizeBox = false;
			this.Name = "FrmActInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = RS.EWD2_ITEM_ACT_INFO_TITLE;
			this._buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
