namespace Ixrerio.UI.Reporting
{
    partial class FrmDoNotWrapOn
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
            this._clbDoNotWrapChars = new System.Windows.Forms.CheckedListBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblSelectChars = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _clbDoNotWrapChars
            // 
            this._clbDoNotWrapChars.CheckOnClick = true;
            this._clbDoNotWrapChars.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._clbDoNotWrapChars.FormattingEnabled = true;
            this._clbDoNotWrapChars.Location = new System.Drawing.Point(14, 25);
            this._clbDoNotWrapChars.Name = "_clbDoNotWrapChars";
            this._clbDoNotWrapChars.Size = new System.Drawing.Size(268, 191);
            this._clbDoNotWrapChars.TabIndex = 0;
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(124, 249);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(205, 249);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblSelectChars
            // 
            this._lblSelectChars.AutoSize = true;
            this._lblSelectChars.Location = new System.Drawing.Point(9, 9);
            this._lblSelectChars.Name = "_lblSelectChars";
            this._lblSelectChars.Size = new System.Drawing.Size(133, 13);
            this._lblSelectChars.TabIndex = 3;
            this._lblSelectChars.Text = "Wrap characters to ignore:";
            // 
            // FrmDoNotWrapOn
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(294, 278);
            this.Controls.Add(this._lblSelectChars);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._clbDoNotWrapChars);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDoNotWrapOn";
            this.Text = "Wrap Characters";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox _clbDoNotWrapChars;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblSelectChars;
    }
}
