using Core.UI;

namespace Ixrerio.UI.Reporting
{
    partial class FrmInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this._txtReportName = new System.Windows.Forms.TextBox();
            this._lblReportName = new System.Windows.Forms.Label();
            this._lblReportDesc = new System.Windows.Forms.Label();
            this._txtReportDesc = new System.Windows.Forms.TextBox();
            this._btnOk = new System.Windows.Forms.Button();
            this.richTextBox1 = new Core.UI.TextOnlyRTB(this.components);
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblTransDesc = new System.Windows.Forms.Label();
            this._txtTransDesc = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _txtReportName
            // 
            this._txtReportName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtReportName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._txtReportName.Location = new System.Drawing.Point(125, 12);
            this._txtReportName.MaxLength = 30;
            this._txtReportName.Name = "_txtReportName";
            this._txtReportName.Size = new System.Drawing.Size(202, 20);
            this._txtReportName.TabIndex = 1;
            this._txtReportName.TextChanged += new System.EventHandler(this._txtReportName_TextChanged);
            // 
            // _lblReportName
            // 
            this._lblReportName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblReportName.Location = new System.Drawing.Point(8, 12);
            this._lblReportName.Name = "_lblReportName";
            this._lblReportName.Size = new System.Drawing.Size(106, 20);
            this._lblReportName.TabIndex = 0;
            this._lblReportName.Text = "Report &Name:";
            // 
            // _lblReportDesc
            // 
            this._lblReportDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblReportDesc.Location = new System.Drawing.Point(9, 42);
            this._lblReportDesc.Name = "_lblReportDesc";
            this._lblReportDesc.Size = new System.Drawing.Size(114, 20);
            this._lblReportDesc.TabIndex = 2;
            this._lblReportDesc.Text = "Report &Desc:";
            // 
            // _txtReportDesc
            // 
            this._txtReportDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtReportDesc.Location = new System.Drawing.Point(126, 38);
            this._txtReportDesc.MaxLength = 80;
            this._txtReportDesc.Name = "_txtReportDesc";
            this._txtReportDesc.Size = new System.Drawing.Size(202, 20);
            this._txtReportDesc.TabIndex = 3;
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOk.Location = new System.Drawing.Point(168, 300);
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
            this.richTextBox1.DetectUrls = false;
            this.richTextBox1.Location = new System.Drawing.Point(8, 90);
            this.richTextBox1.MaxLength = 32767;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(320, 202);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox1.Location = new System.Drawing.Point(12, 304);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(124, 16);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "&Permanent Report";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(256, 300);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click_1);
            // 
            // _lblTransDesc
            // 
            this._lblTransDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblTransDesc.Location = new System.Drawing.Point(9, 68);
            this._lblTransDesc.Name = "_lblTransDesc";
            this._lblTransDesc.Size = new System.Drawing.Size(114, 20);
            this._lblTransDesc.TabIndex = 8;
            this._lblTransDesc.Text = "Translated Desc:";
            // 
            // _txtTransDesc
            // 
            this._txtTransDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtTransDesc.Location = new System.Drawing.Point(126, 64);
            this._txtTransDesc.MaxLength = 80;
            this._txtTransDesc.Name = "_txtTransDesc";
            this._txtTransDesc.ReadOnly = true;
            this._txtTransDesc.Size = new System.Drawing.Size(202, 20);
            this._txtTransDesc.TabIndex = 9;
            // 
            // FrmInfo
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(338, 334);
            this.Controls.Add(this._lblTransDesc);
            this.Controls.Add(this._txtTransDesc);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.checkBox1);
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

        private System.Windows.Forms.TextBox _txtReportName;
        private System.Windows.Forms.Label _lblReportName;
        private System.Windows.Forms.Label _lblReportDesc;
        private System.Windows.Forms.TextBox _txtReportDesc;
        private System.Windows.Forms.Button _btnOk;
        private TextOnlyRTB richTextBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblTransDesc;
        private System.Windows.Forms.TextBox _txtTransDesc;
    }
}
