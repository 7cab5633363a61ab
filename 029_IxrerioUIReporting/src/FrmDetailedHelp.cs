/*
 * A fixed-size dialog that shows help text read-only. Callers construct it, pass the text through
 * Initialize, and show it; it then centres on its parent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;

namespace Ixrerio.UI.Reporting
{
	internal class FrmDetailedHelp : FormBase
	{
		#region wdev fields
		/// <summary>
		/// Filled from Initialize; it is multiline and read-only, so users can select the text but
		/// not edit it.
		/// </summary>
		private System.Windows.Forms.TextBox _txtHelp;
		private System.Windows.Forms.Button _btnCopyClipboard;
		private System.Windows.Forms.Button _btnClose;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmDetailedHelp()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		internal void Initialize(string helpText)
		{
			this.StartPosition = FormStartPosition.CenterParent;
			_txtHelp.Text = helpText;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._txtHelp = new System.Windows.Forms.TextBox();
			this._btnCopyClipboard = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _txtHelp
			// 
			this._txtHelp.BackColor = System.Drawing.SystemColors.Window;
			this._txtHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._txtHelp.Location = new System.Drawing.Point(8, 8);
			this._txtHelp.Multiline = true;
			this._txtHelp.Name = "_txtHelp";
			this._txtHelp.ReadOnly = true;
			this._txtHelp.Size = new System.Drawing.Size(272, 160);
			this._txtHelp.TabIndex = 1;
			this._txtHelp.Text = "";
			// 
			// _btnCopyClipboard
			// 
			this._btnCopyClipboard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCopyClipboard.Location = new System.Drawing.Point(8, 184);
			this._btnCopyClipboard.Name = "_btnCopyClipboard";
			this._btnCopyClipboard.Size = new System.Drawing.Size(112, 23);
			this._btnCopyClipboard.TabIndex = 2;
			this._btnCopyClipboard.Text = "&Copy to Clipboard";
			this._btnCopyClipboard.Click += new System.EventHandler(this._btnCopyClipboard_Click);
			// 
			// _btnClose
			// 
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnClose.Location = new System.Drawing.Point(168, 184);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(112, 23);
			this._btnClose.TabIndex = 0;
			this._btnClose.Text = "C&lose";
			this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
			// 
			// FrmDetailedHelp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(288, 218);
			this.Controls.Add(this._btnClose);
			this.Controls.Add(this._btnCopyClipboard);
			this.Controls.Add(this._txtHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FrmDetailedHelp";
			this.Text = "Detailed Help";
			this.Load += new System.EventHandler(this.FrmDetailedHelp_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnCopyClipboard_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The second argument keeps the text on the clipboard after the application exits;
				// the ExternalException raised when the clipboard cannot be opened is swallowed,
				// so the copy silently does nothing.
				Clipboard.SetDataObject(_txtHelp.Text, true);
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
			}
		}

		private void _btnClose_Click(object sender, System.EventArgs e)
		{
			// The Close button is also the CancelButton, so Esc closes the dialog the same way.
			this.Close();
		}

		private void FrmDetailedHelp_Load(object sender, System.EventArgs e)
		{
			this._txtHelp.BackColor = System.Drawing.SystemColors.Window;
		}
	}
}
