namespace Ixrerio.UI.Print {
    partial class EBRCBOptions {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._grpEBRCB = new System.Windows.Forms.GroupBox();
            this._tbRecov = new Core.UI.NumberBox();
            this._lblRecov = new System.Windows.Forms.Label();
            this._tbACV = new Core.UI.NumberBox();
            this._lblACV = new System.Windows.Forms.Label();
            this._tbDepr = new Core.UI.NumberBox();
            this._lblDepr = new System.Windows.Forms.Label();
            this._tbRCV = new Core.UI.NumberBox();
            this._lblRCV = new System.Windows.Forms.Label();
            this._lbEBRCBNotAvail = new System.Windows.Forms.Label();
            this._grpEBRCB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tbRecov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbACV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbDepr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbRCV)).BeginInit();
            this.SuspendLayout();
            // 
            // _grpEBRCB
            // 
            this._grpEBRCB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grpEBRCB.Controls.Add(this._tbRecov);
            this._grpEBRCB.Controls.Add(this._lblRecov);
            this._grpEBRCB.Controls.Add(this._tbACV);
            this._grpEBRCB.Controls.Add(this._lblACV);
            this._grpEBRCB.Controls.Add(this._tbDepr);
            this._grpEBRCB.Controls.Add(this._lblDepr);
            this._grpEBRCB.Controls.Add(this._tbRCV);
            this._grpEBRCB.Controls.Add(this._lblRCV);
            this._grpEBRCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._grpEBRCB.Location = new System.Drawing.Point(3, 3);
            this._grpEBRCB.Name = "_grpEBRCB";
            this._grpEBRCB.Size = new System.Drawing.Size(545, 309);
            this._grpEBRCB.TabIndex = 0;
            this._grpEBRCB.TabStop = false;
            this._grpEBRCB.Text = "EBRCB";
            // 
            // _tbRecov
            // 
            this._tbRecov.Format = Core.UI.OldNBFormat.NoFormat;
            this._tbRecov.Location = new System.Drawing.Point(302, 192);
            this._tbRecov.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._tbRecov.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._tbRecov.Name = "_tbRecov";
            this._tbRecov.NumDecPlaces = 2;
            this._tbRecov.NumDigits = 12;
            this._tbRecov.ShowStartingZero = true;
            this._tbRecov.Size = new System.Drawing.Size(100, 20);
            this._tbRecov.TabIndex = 7;
            this._tbRecov.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblRecov
            // 
            this._lblRecov.Location = new System.Drawing.Point(122, 195);
            this._lblRecov.Name = "_lblRecov";
            this._lblRecov.Size = new System.Drawing.Size(176, 16);
            this._lblRecov.TabIndex = 6;
            this._lblRecov.Text = "Recoverable Depreciation:";
            this._lblRecov.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _tbACV
            // 
            this._tbACV.Format = Core.UI.OldNBFormat.NoFormat;
            this._tbACV.Location = new System.Drawing.Point(302, 160);
            this._tbACV.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._tbACV.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._tbACV.Name = "_tbACV";
            this._tbACV.NumDecPlaces = 2;
            this._tbACV.NumDigits = 12;
            this._tbACV.ShowStartingZero = true;
            this._tbACV.Size = new System.Drawing.Size(100, 20);
            this._tbACV.TabIndex = 5;
            this._tbACV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblACV
            // 
            this._lblACV.Location = new System.Drawing.Point(122, 161);
            this._lblACV.Name = "_lblACV";
            this._lblACV.Size = new System.Drawing.Size(176, 16);
            this._lblACV.TabIndex = 4;
            this._lblACV.Text = "Net Actual Cash Value Payment:";
            this._lblACV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _tbDepr
            // 
            this._tbDepr.Format = Core.UI.OldNBFormat.NoFormat;
            this._tbDepr.Location = new System.Drawing.Point(302, 128);
            this._tbDepr.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._tbDepr.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._tbDepr.Name = "_tbDepr";
            this._tbDepr.NumDecPlaces = 2;
            this._tbDepr.NumDigits = 12;
            this._tbDepr.ShowStartingZero = true;
            this._tbDepr.Size = new System.Drawing.Size(100, 20);
            this._tbDepr.TabIndex = 3;
            this._tbDepr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblDepr
            // 
            this._lblDepr.Location = new System.Drawing.Point(122, 131);
            this._lblDepr.Name = "_lblDepr";
            this._lblDepr.Size = new System.Drawing.Size(176, 16);
            this._lblDepr.TabIndex = 2;
            this._lblDepr.Text = "Depreciation:";
            this._lblDepr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _tbRCV
            // 
            this._tbRCV.Format = Core.UI.OldNBFormat.NoFormat;
            this._tbRCV.Location = new System.Drawing.Point(302, 96);
            this._tbRCV.MaxValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this._tbRCV.MinValue = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this._tbRCV.Name = "_tbRCV";
            this._tbRCV.NumDecPlaces = 2;
            this._tbRCV.NumDigits = 12;
            this._tbRCV.Size = new System.Drawing.Size(100, 20);
            this._tbRCV.TabIndex = 1;
            this._tbRCV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblRCV
            // 
            this._lblRCV.Location = new System.Drawing.Point(122, 99);
            this._lblRCV.Name = "_lblRCV";
            this._lblRCV.Size = new System.Drawing.Size(176, 16);
            this._lblRCV.TabIndex = 0;
            this._lblRCV.Text = "Replacement Cost Value:";
            this._lblRCV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lbEBRCBNotAvail
            // 
            this._lbEBRCBNotAvail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbEBRCBNotAvail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbEBRCBNotAvail.Location = new System.Drawing.Point(91, 129);
            this._lbEBRCBNotAvail.Name = "_lbEBRCBNotAvail";
            this._lbEBRCBNotAvail.Size = new System.Drawing.Size(368, 56);
            this._lbEBRCBNotAvail.TabIndex = 4;
            this._lbEBRCBNotAvail.Text = "the reason why this is not available";
            this._lbEBRCBNotAvail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EBRCBOptions
            // 
            this.Controls.Add(this._lbEBRCBNotAvail);
            this.Controls.Add(this._grpEBRCB);
            this.Name = "EBRCBOptions";
            this.Size = new System.Drawing.Size(551, 315);
            this.Leave += new System.EventHandler(this.EBRCBOptions_Leave);
            this._grpEBRCB.ResumeLayout(false);
            this._grpEBRCB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tbRecov)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbACV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbDepr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tbRCV)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _grpEBRCB;
        private Core.UI.NumberBox _tbRecov;
        private System.Windows.Forms.Label _lblRecov;
        private Core.UI.NumberBox _tbACV;
        private System.Windows.Forms.Label _lblACV;
        private Core.UI.NumberBox _tbDepr;
        private System.Windows.Forms.Label _lblDepr;
        private Core.UI.NumberBox _tbRCV;
        private System.Windows.Forms.Label _lblRCV;
        private System.Windows.Forms.Label _lbEBRCBNotAvail;
    }
}
