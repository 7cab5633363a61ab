/*
 * Dialog that shows a report's name, short description and detailed text, closed by OK or Escape.
 * Callers fill it through Initialize, which also applies read-only mode, or through the
 * properties, and read edits back through the same properties. The name box upper-cases input and
 * strips leading and trailing spaces as the user types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.UI.WinForms;
using Core.UI;

namespace Ixrerio.UI.Print
{
	public class FrmInfo : Core.UI.FormBase
	{
		private System.Windows.Forms.TextBox _txtReportName;
		private System.Windows.Forms.Label _lblReportName;
		private System.Windows.Forms.Label _lblReportDesc;
		private System.Windows.Forms.TextBox _txtReportDesc;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.Container components = null;

		public string ReportName
		{
			get {return this._txtReportName.Text;}
			set {this._txtReportName.Text = value;}
		}

		public string ReportDesc
		{
			get {return this._txtReportDesc.Text;}
			set {this._txtReportDesc.Text = value;}
		}

		public string DetailDesc
		{
			get {return this.richTextBox1.Text;}
			set {this.richTextBox1.Text = value;}
		}

		/// <summary>
		/// Starts true, but it takes effect only when Initialize calls InfoAccess; a form shown
		/// without Initialize stays editable.
		/// </summary>
		private bool _readOnly  = true;

		public FrmInfo()
		{

			// Required for Windows Form Designer support
			//
			InitializeComponent();
			base.ReplaceLanguage();
			//
		}

		internal void Initialize(string reportName, string reportDesc, string detailDesc, bool readOnly)
		{
			this._txtReportName.Text = reportName;
			this._txtReportDesc.Text = reportDesc;
			this.richTextBox1.Text = detailDesc;

			_readOnly = readOnly;
			// Must run after _readOnly is set. Passing false leaves the boxes as they are and does
			// not unlock them.
			InfoAccess();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._txtReportName = new System.Windows.Forms.TextBox();
			this._lblReportName = new System.Windows.Forms.Label();
			this._lblReportDesc = new System.Windows.Forms.Label();
			this._txtReportDesc = new System.Windows.Forms.TextBox();
			this._btnOk = new System.Windows.Forms.Button();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _txtReportName
			// 
			this._txtReportName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._txtReportName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._txtReportName.Location = new System.Drawing.Point(128, 12);
			this._txtReportName.MaxLength = 30;
			this._txtReportName.Name = "_txtReportName";
			this._txtReportName.Size = new System.Drawing.Size(200, 20);
			this._txtReportName.TabIndex = 1;
			this._txtReportName.TextChanged += new System.EventHandler(this._txtReportName_TextChanged);
			// 
			// _lblReportName
			// 
			this._lblReportName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblReportName.Location = new System.Drawing.Point(8, 16);
			this._lblReportName.Name = "_lblReportName";
			this._lblReportName.Size = new System.Drawing.Size(118, 20);
			this._lblReportName.TabIndex = 0;
			this._lblReportName.Text = "Report &Name:";
			// 
			// _lblReportDesc
			// 
			this._lblReportDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblReportDesc.Location = new System.Drawing.Point(8, 40);
			this._lblReportDesc.Name = "_lblReportDesc";
			this._lblReportDesc.Size = new System.Drawing.Size(118, 20);
			this._lblReportDesc.TabIndex = 2;
			this._lblReportDesc.Text = "Report &Desc:";
			// 
			// _txtReportDesc
			// 
			this._txtReportDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._txtReportDesc.Location = new System.Drawing.Point(128, 36);
			this._txtReportDesc.MaxLength = 80;
			this._txtReportDesc.Name = "_txtReportDesc";
			this._txtReportDesc.Size = new System.Drawing.Size(200, 20);
			this._txtReportDesc.TabIndex = 3;
			// 
			// _btnOk
			// 
			this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOk.Location = new System.Drawing.Point(256, 300);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 7;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.Location = new System.Drawing.Point(9, 64);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(320, 228);
			this.richTextBox1.TabIndex = 4;
			this.richTextBox1.Text = "";
			// 
			// FrmInfo
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnOk;
			this.ClientSize = new System.Drawing.Size(338, 334);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._lblReportDesc);
			this.Controls.Add(this._txtReportDesc);
			this.Controls.Add(this._txtReportName);
			this.Controls.Add(this._lblReportName);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(236, 208);
			this.Name = "FrmInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report Information";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			this._btnOk.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InfoAccess()
		{
			if (_readOnly == true)
			{
				_txtReportName.ReadOnly = true;
				_txtReportDesc.ReadOnly = true;
				richTextBox1.ReadOnly = true;
				// Giving the box the button's background makes it look non-editable.
				richTextBox1.BackColor = this._btnOk.BackColor;
			}
		}

		private void _txtReportName_TextChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox control = (System.Windows.Forms.TextBox) sender;
			// Setting Text moves the caret, so its position is saved first. Typing "AB " trims at
			// once to "AB", so spaces stay only between words.
			int previousCursorPosition = control.SelectionStart;

			control.Text = control.Text.Trim();

			if(control.SelectionStart > -1)
				control.SelectionStart = previousCursorPosition;
		}
	}
}
