/*
 * A WinForms dialog that collects a filter name and a description. The Save button stays disabled
 * until the name is non-empty. Both buttons set DialogResult and close the form, so callers read
 * FilterName and FilterDesc after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.Print
{
	public class FrmFilterName : FormBase
	{
        private System.ComponentModel.IContainer components;
		private TextBox _txtFilterName;
        private Label _lblName;
        private Button _btnOk;
        private Button _btnCancel;
        private Label _lblDesc;
        private TextBox _txtFilterDesc;

		public FrmFilterName()
		{
			InitializeComponent();
			ReplaceLanguage();

			// This handler is subscribed only after InitializeComponent, because the text box
			// exists only from then on. Setting FilterName afterwards also re-evaluates the Save
			// button through this handler.
			this._txtFilterName.TextChanged += this._txtFilterName_TextChanged;
		}

		private void _btnOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _txtFilterName_TextChanged(object sender, EventArgs e)
		{
			CheckIfOKEnabled();
		}

		/// <summary>
		/// The description plays no part in this check, and a name made only of spaces counts as
		/// non-empty and enables Save.
		/// </summary>
		private void CheckIfOKEnabled()
		{
			if (!String.IsNullOrEmpty(this._txtFilterName.Text))
			{
				this._btnOk.Enabled = true;
			}
			else
			{
				this._btnOk.Enabled = false;
			}
		}	

		public string FilterName
		{
			get { return this._txtFilterName.Text; }
			set { this._txtFilterName.Text= value; }
		}
		
		public string FilterDesc
		{
			get { return this._txtFilterDesc.Text; }
			set { this._txtFilterDesc.Text= value; }
		}	
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._txtFilterName = new TextBox();
			this._lblName = new Label();
			this._btnOk = new Button();
			this._btnCancel = new Button();
			this._lblDesc = new Label();
			this._txtFilterDesc = new TextBox();
			this.SuspendLayout();

			this._txtFilterName.Location = new System.Drawing.Point(106, 12);
			this._txtFilterName.MaxLength = 60;
			this._txtFilterName.Name = "_txtFilterName";
			this._txtFilterName.Size = new System.Drawing.Size(255, 20);
			this._txtFilterName.TabIndex = 1;

			this._lblName.AutoSize = true;
			this._lblName.Location = new System.Drawing.Point(2, 15);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(61, 13);
			this._lblName.TabIndex = 0;
			this._lblName.Text = "Filter name:";

			this._btnOk.Enabled = false;
			this._btnOk.Location = new System.Drawing.Point(205, 69);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "Save";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += this._btnOk_Click;

			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(286, 69);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += this._btnCancel_Click;

			this._lblDesc.AutoSize = true;
			this._lblDesc.Location = new System.Drawing.Point(2, 41);
			this._lblDesc.Name = "_lblDesc";
			this._lblDesc.Size = new System.Drawing.Size(86, 13);
			this._lblDesc.TabIndex = 2;
			this._lblDesc.Text = "Filter description:";

			this._txtFilterDesc.Location = new System.Drawing.Point(106, 38);
			this._txtFilterDesc.MaxLength = 250;
			this._txtFilterDesc.Name = "_txtFilterDesc";
			this._txtFilterDesc.Size = new System.Drawing.Size(255, 20);
			this._txtFilterDesc.TabIndex = 3;

			this.AcceptButton = this._btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(367, 97);
			this.Controls.Add(this._lblDesc);
			this.Controls.Add(this._txtFilterDesc);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._lblName);
			this.Controls.Add(this._txtFilterName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FrmFilterName";
			this.Text = "Filter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
