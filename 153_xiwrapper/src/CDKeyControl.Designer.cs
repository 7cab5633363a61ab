namespace xiwrapper
{
    partial class CDKeyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblCDKey = new System.Windows.Forms.Label();
            this._inputErr = new System.Windows.Forms.ErrorProvider(this.components);
            this._rbRegisterExisting = new System.Windows.Forms.RadioButton();
            this._rbRegisterLater = new System.Windows.Forms.RadioButton();
            this._tbRegisterExisting = new System.Windows.Forms.TextBox();
            this._tbSecurityCode = new System.Windows.Forms.TextBox();
            this._lblSecurity = new System.Windows.Forms.Label();
            this._lblRegisterExisting = new System.Windows.Forms.Label();
            this._tbKeyCode = new System.Windows.Forms.TextBox();
            this._labelXactNetAddress = new System.Windows.Forms.Label();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._labelStatus = new System.Windows.Forms.Label();
            this._linkLabelRequest = new System.Windows.Forms.LinkLabel();
            this._textBoxIPs = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._inputErr)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblCDKey
            // 
            this._lblCDKey.AutoSize = true;
            this._lblCDKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCDKey.Location = new System.Drawing.Point(3, 6);
            this._lblCDKey.Name = "_lblCDKey";
            this._lblCDKey.Size = new System.Drawing.Size(46, 13);
            this._lblCDKey.TabIndex = 0;
            this._lblCDKey.Text = "&Product Key Code:";
            // 
            // _inputErr
            // 
            this._inputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._inputErr.ContainerControl = this;
            // 
            // _rbRegisterExisting
            // 
            this._rbRegisterExisting.AutoSize = true;
            this._rbRegisterExisting.Location = new System.Drawing.Point(141, 63);
            this._rbRegisterExisting.Name = "_rbRegisterExisting";
            this._rbRegisterExisting.Size = new System.Drawing.Size(295, 17);
            this._rbRegisterExisting.TabIndex = 5;
            this._rbRegisterExisting.TabStop = true;
            this._rbRegisterExisting.Text = "I &already have an XactNet address and want to recover it";
            this._rbRegisterExisting.UseVisualStyleBackColor = true;
            this._rbRegisterExisting.CheckedChanged += new System.EventHandler(this._rbRegisterExisting_CheckedChanged);
            // 
            // _rbRegisterLater
            // 
            this._rbRegisterLater.AutoSize = true;
            this._rbRegisterLater.Checked = true;
            this._rbRegisterLater.Location = new System.Drawing.Point(141, 39);
            this._rbRegisterLater.Name = "_rbRegisterLater";
            this._rbRegisterLater.Size = new System.Drawing.Size(216, 17);
            this._rbRegisterLater.TabIndex = 4;
            this._rbRegisterLater.TabStop = true;
            this._rbRegisterLater.Text = "I &don\'t have an existing XactNet address";
            this._rbRegisterLater.UseVisualStyleBackColor = true;
            this._rbRegisterLater.CheckedChanged += new System.EventHandler(this._rbRegisterLater_CheckedChanged);
            // 
            // _tbRegisterExisting
            // 
            this._tbRegisterExisting.Location = new System.Drawing.Point(278, 87);
            this._tbRegisterExisting.MaxLength = 40;
            this._tbRegisterExisting.Name = "_tbRegisterExisting";
            this._tbRegisterExisting.Size = new System.Drawing.Size(162, 20);
            this._tbRegisterExisting.TabIndex = 7;
            this._tbRegisterExisting.TextChanged += new System.EventHandler(this._tbRegisterExisting_TextChanged);
            // 
            // _tbSecurityCode
            // 
            this._tbSecurityCode.Location = new System.Drawing.Point(278, 113);
            this._tbSecurityCode.MaxLength = 40;
            this._tbSecurityCode.Name = "_tbSecurityCode";
            this._tbSecurityCode.Size = new System.Drawing.Size(162, 20);
            this._tbSecurityCode.TabIndex = 9;
            this._tbSecurityCode.TextChanged += new System.EventHandler(this._tbSecurityCode_TextChanged);
            // 
            // _lblSecurity
            // 
            this._lblSecurity.AutoSize = true;
            this._lblSecurity.Location = new System.Drawing.Point(166, 116);
            this._lblSecurity.Name = "_lblSecurity";
            this._lblSecurity.Size = new System.Drawing.Size(75, 13);
            this._lblSecurity.TabIndex = 8;
            this._lblSecurity.Text = "&Security code:";
            // 
            // _lblRegisterExisting
            // 
            this._lblRegisterExisting.AutoSize = true;
            this._lblRegisterExisting.Location = new System.Drawing.Point(166, 90);
            this._lblRegisterExisting.Name = "_lblRegisterExisting";
            this._lblRegisterExisting.Size = new System.Drawing.Size(38, 13);
            this._lblRegisterExisting.TabIndex = 6;
            this._lblRegisterExisting.Text = "&E-mail:";
            // 
            // _tbKeyCode
            // 
            this._tbKeyCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbKeyCode.Location = new System.Drawing.Point(141, 3);
            this._tbKeyCode.MaxLength = 24;
            this._tbKeyCode.Name = "_tbKeyCode";
            this._tbKeyCode.Size = new System.Drawing.Size(175, 20);
            this._tbKeyCode.TabIndex = 1;
            this._tbKeyCode.TextChanged += new System.EventHandler(this._tbKeyCode_TextChanged);
            this._tbKeyCode.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._tbKeyCode_PreviewKeyDown);
            this._tbKeyCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this._tbKeyCode_KeyUp);
            // 
            // _labelXactNetAddress
            // 
            this._labelXactNetAddress.AutoSize = true;
            this._labelXactNetAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelXactNetAddress.Location = new System.Drawing.Point(3, 41);
            this._labelXactNetAddress.Name = "_labelXactNetAddress";
            this._labelXactNetAddress.Size = new System.Drawing.Size(90, 13);
            this._labelXactNetAddress.TabIndex = 3;
            this._labelXactNetAddress.Text = "&XactNet Address:";
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(138, 172);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(252, 13);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this._progressBar.TabIndex = 11;
            // 
            // _labelStatus
            // 
            this._labelStatus.Location = new System.Drawing.Point(135, 188);
            this._labelStatus.Name = "_labelStatus";
            this._labelStatus.Size = new System.Drawing.Size(255, 13);
            this._labelStatus.TabIndex = 12;
            this._labelStatus.Text = "<status>";
            this._labelStatus.UseMnemonic = false;
            // 
            // _linkLabelRequest
            // 
            this._linkLabelRequest.Location = new System.Drawing.Point(275, 136);
            this._linkLabelRequest.Name = "_linkLabelRequest";
            this._linkLabelRequest.Size = new System.Drawing.Size(185, 32);
            this._linkLabelRequest.TabIndex = 10;
            this._linkLabelRequest.TabStop = true;
            this._linkLabelRequest.Text = "Request an email with Security Codes";
            this._linkLabelRequest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelRequest_LinkClicked);
            // 
            // _textBoxIPs
            // 
            this._textBoxIPs.Location = new System.Drawing.Point(322, 3);
            this._textBoxIPs.MaxLength = 128;
            this._textBoxIPs.Name = "_textBoxIPs";
            this._textBoxIPs.Size = new System.Drawing.Size(205, 20);
            this._textBoxIPs.TabIndex = 2;
            this._textBoxIPs.Visible = false;
            // 
            // CDKeyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._textBoxIPs);
            this.Controls.Add(this._linkLabelRequest);
            this.Controls.Add(this._labelStatus);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._labelXactNetAddress);
            this.Controls.Add(this._tbKeyCode);
            this.Controls.Add(this._tbRegisterExisting);
            this.Controls.Add(this._tbSecurityCode);
            this.Controls.Add(this._lblSecurity);
            this.Controls.Add(this._lblRegisterExisting);
            this.Controls.Add(this._rbRegisterExisting);
            this.Controls.Add(this._rbRegisterLater);
            this.Controls.Add(this._lblCDKey);
            this.Name = "CDKeyControl";
            this.Size = new System.Drawing.Size(530, 200);
            this.Load += new System.EventHandler(this.Registration_Load);
            ((System.ComponentModel.ISupportInitialize)(this._inputErr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblCDKey;
        private System.Windows.Forms.ErrorProvider _inputErr;
        private System.Windows.Forms.RadioButton _rbRegisterExisting;
        private System.Windows.Forms.RadioButton _rbRegisterLater;
        private System.Windows.Forms.TextBox _tbRegisterExisting;
        private System.Windows.Forms.TextBox _tbSecurityCode;
        private System.Windows.Forms.Label _lblSecurity;
        private System.Windows.Forms.Label _lblRegisterExisting;
        private System.Windows.Forms.TextBox _tbKeyCode;
        private System.Windows.Forms.Label _labelXactNetAddress;
        private System.Windows.Forms.Label _labelStatus;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.LinkLabel _linkLabelRequest;
        private System.Windows.Forms.TextBox _textBoxIPs;
    }
}
