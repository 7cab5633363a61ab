// Written from its caller (ManualMergeControl._mergeDialog_PrintButtonClicked): no part of this tree
// holds ItemReportSelection. Before the item comparison report is made the user chooses print or
// preview and detail or summary; on OK the caller reads IsPrint and DoDetail, on Cancel nothing is
// printed. Captions come from RS keys; Summary is simply "not Detail".
using System.Windows.Forms;

using Ixrerio.Data.Res;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Asks how the item comparison report is output and which form of it.
	/// </summary>
	public class ItemReportSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton _previewRB;
		private System.Windows.Forms.RadioButton _printRB;
		private System.Windows.Forms.CheckBox _detailCB;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;

		public ItemReportSelection()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True when the report goes to the printer, false for a preview.
		/// </summary>
		public bool IsPrint
		{
			get { return _printRB.Checked; }
		}

		/// <summary>
		/// True for the detail report, false for the summary one.
		/// </summary>
		public bool DoDetail
		{
			get { return _detailCB.Checked; }
		}

		private void InitializeComponent()
		{
			this._previewRB = new System.Windows.Forms.RadioButton();
			this._printRB = new System.Windows.Forms.RadioButton();
			this._detailCB = new System.Windows.Forms.CheckBox();
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _previewRB
			// 
			this._previewRB.Checked = true;
			this._previewRB.Location = new System.Drawing.Point(12, 12);
			this._previewRB.Name = "_previewRB";
			this._previewRB.Size = new System.Drawing.Size(160, 20);
			this._previewRB.TabIndex = 0;
			this._previewRB.Text = RS.PRINT_PREVIEW;
			// 
			// _printRB
			// 
			this._printRB.Location = new System.Drawing.Point(12, 36);
			this._printRB.Name = "_printRB";
			this._printRB.Size = new System.Drawing.Size(160, 20);
			this._printRB.TabIndex = 1;
			this._printRB.Text = RS.PRINT;
			// 
			// _detailCB
			// 
			this._detailCB.Location = new System.Drawing.Point(12, 66);
			this._detailCB.Name = "_detailCB";
			this._detailCB.Size = new System.Drawing.Size(160, 20);
			this._detailCB.TabIndex = 2;
			this._detailCB.Text = RS.DETAIL;
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.Location = new System.Drawing.Point(20, 98);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 3;
			this._okButton.Text = RS.OK;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelButton.Location = new System.Drawing.Point(100, 98);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = RS.CANCEL;
			// 
			// ItemReportSelection
			// 
			this.AcceptButton = this._okButton;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(196, 132);
			this.Controls.Add(this._previewRB);
			this.Controls.Add(this._printRB);
			this.Controls.Add(this._detailCB);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItemReportSelection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = RS.PRINT;
			this.ResumeLayout(false);
		}
	}
}
