namespace XCDownloadApplet
{
    partial class XCUpdateMonitor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XCDownloadApplet.XCUpdateMonitor));
            this._instanceInfoGB = new System.Windows.Forms.GroupBox();
            this._lblStatusField = new System.Windows.Forms.Label();
            this._lblStatus = new System.Windows.Forms.Label();
            this._btnDetails = new System.Windows.Forms.Button();
            this._lastUpdateCheckDate = new System.Windows.Forms.TextBox();
            this._lblLastUpdateCheck = new System.Windows.Forms.Label();
            this._currentXCMilDate = new System.Windows.Forms.TextBox();
            this._lblCurrentXCMilDate = new System.Windows.Forms.Label();
            this._currentDownloadGB = new System.Windows.Forms.GroupBox();
            this._currentUpdateProgress = new System.Windows.Forms.ProgressBar();
            this._lblDepartmentsProgress = new System.Windows.Forms.Label();
            this._lblCurrentUpdateProgress = new System.Windows.Forms.Label();
            this._lblMaxKBytes = new System.Windows.Forms.Label();
            this._lblCurrentKBytes = new System.Windows.Forms.Label();
            this._departmentProgressRatio = new System.Windows.Forms.TextBox();
            this._updateFilePosition = new System.Windows.Forms.TextBox();
            this._lblBurstRateThroughPut = new System.Windows.Forms.Label();
            this._lblThrottledTroughput = new System.Windows.Forms.Label();
            this._departmentName = new System.Windows.Forms.TextBox();
            this._lblDepartmentName = new System.Windows.Forms.Label();
            this._countryName = new System.Windows.Forms.TextBox();
            this._lblCountryName = new System.Windows.Forms.Label();
            this._inProcessXCMilDate = new System.Windows.Forms.TextBox();
            this._lblInProcessXCMilDate = new System.Windows.Forms.Label();
            this.tbBlank1 = new System.Windows.Forms.TextBox();
            this._departmentProgress = new System.Windows.Forms.ProgressBar();
            this.tbBlank2 = new System.Windows.Forms.TextBox();
            this._cbCloseOnComplete = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnHide = new System.Windows.Forms.Button();
            this._instanceInfoGB.SuspendLayout();
            this._currentDownloadGB.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _instanceInfoGB
            // 
            this._instanceInfoGB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._instanceInfoGB.Controls.Add(this._lblStatusField);
            this._instanceInfoGB.Controls.Add(this._lblStatus);
            this._instanceInfoGB.Controls.Add(this._btnDetails);
            this._instanceInfoGB.Controls.Add(this._lastUpdateCheckDate);
            this._instanceInfoGB.Controls.Add(this._lblLastUpdateCheck);
            this._instanceInfoGB.Controls.Add(this._currentXCMilDate);
            this._instanceInfoGB.Controls.Add(this._lblCurrentXCMilDate);
            this._instanceInfoGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._instanceInfoGB.Location = new System.Drawing.Point(13, 13);
            this._instanceInfoGB.Name = "_instanceInfoGB";
            this._instanceInfoGB.Size = new System.Drawing.Size(409, 103);
            this._instanceInfoGB.TabIndex = 0;
            this._instanceInfoGB.TabStop = false;
            this._instanceInfoGB.Text = "Current Information";
            // 
            // _lblStatusField
            // 
            this._lblStatusField.AutoSize = true;
            this._lblStatusField.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStatusField.Location = new System.Drawing.Point(139, 73);
            this._lblStatusField.Name = "_lblStatusField";
            this._lblStatusField.Size = new System.Drawing.Size(93, 15);
            this._lblStatusField.TabIndex = 22;
            this._lblStatusField.Text = "Dynamic Text";
            // 
            // _lblStatus
            // 
            this._lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblStatus.Location = new System.Drawing.Point(1, 68);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(132, 23);
            this._lblStatus.TabIndex = 5;
            this._lblStatus.Text = "Status";
            this._lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnDetails
            // 
            this._btnDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._btnDetails.Location = new System.Drawing.Point(314, 13);
            this._btnDetails.Name = "_btnDetails";
            this._btnDetails.Size = new System.Drawing.Size(75, 23);
            this._btnDetails.TabIndex = 4;
            this._btnDetails.Text = "Details";
            this._btnDetails.UseVisualStyleBackColor = true;
            this._btnDetails.Click += new System.EventHandler(this._btnDetails_Click);
            // 
            // _lastUpdateCheckDate
            // 
            this._lastUpdateCheckDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lastUpdateCheckDate.Location = new System.Drawing.Point(139, 43);
            this._lastUpdateCheckDate.Name = "_lastUpdateCheckDate";
            this._lastUpdateCheckDate.ReadOnly = true;
            this._lastUpdateCheckDate.Size = new System.Drawing.Size(154, 20);
            this._lastUpdateCheckDate.TabIndex = 3;
            // 
            // _lblLastUpdateCheck
            // 
            this._lblLastUpdateCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblLastUpdateCheck.Location = new System.Drawing.Point(1, 42);
            this._lblLastUpdateCheck.Name = "_lblLastUpdateCheck";
            this._lblLastUpdateCheck.Size = new System.Drawing.Size(132, 23);
            this._lblLastUpdateCheck.TabIndex = 2;
            this._lblLastUpdateCheck.Text = "Last Update Check";
            this._lblLastUpdateCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _currentXCMilDate
            // 
            this._currentXCMilDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._currentXCMilDate.Location = new System.Drawing.Point(139, 16);
            this._currentXCMilDate.Name = "_currentXCMilDate";
            this._currentXCMilDate.ReadOnly = true;
            this._currentXCMilDate.Size = new System.Drawing.Size(154, 20);
            this._currentXCMilDate.TabIndex = 1;
            // 
            // _lblCurrentXCMilDate
            // 
            this._lblCurrentXCMilDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblCurrentXCMilDate.Location = new System.Drawing.Point(1, 15);
            this._lblCurrentXCMilDate.Name = "_lblCurrentXCMilDate";
            this._lblCurrentXCMilDate.Size = new System.Drawing.Size(132, 23);
            this._lblCurrentXCMilDate.TabIndex = 0;
            this._lblCurrentXCMilDate.Text = "Local Database Date";
            this._lblCurrentXCMilDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _currentDownloadGB
            // 
            this._currentDownloadGB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._currentDownloadGB.Controls.Add(this._currentUpdateProgress);
            this._currentDownloadGB.Controls.Add(this._lblDepartmentsProgress);
            this._currentDownloadGB.Controls.Add(this._lblCurrentUpdateProgress);
            this._currentDownloadGB.Controls.Add(this._lblMaxKBytes);
            this._currentDownloadGB.Controls.Add(this._lblCurrentKBytes);
            this._currentDownloadGB.Controls.Add(this._departmentProgressRatio);
            this._currentDownloadGB.Controls.Add(this._updateFilePosition);
            this._currentDownloadGB.Controls.Add(this._lblBurstRateThroughPut);
            this._currentDownloadGB.Controls.Add(this._lblThrottledTroughput);
            this._currentDownloadGB.Controls.Add(this._departmentName);
            this._currentDownloadGB.Controls.Add(this._lblDepartmentName);
            this._currentDownloadGB.Controls.Add(this._countryName);
            this._currentDownloadGB.Controls.Add(this._lblCountryName);
            this._currentDownloadGB.Controls.Add(this._inProcessXCMilDate);
            this._currentDownloadGB.Controls.Add(this._lblInProcessXCMilDate);
            this._currentDownloadGB.Controls.Add(this.tbBlank1);
            this._currentDownloadGB.Controls.Add(this._departmentProgress);
            this._currentDownloadGB.Controls.Add(this.tbBlank2);
            this._currentDownloadGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._currentDownloadGB.Location = new System.Drawing.Point(15, 132);
            this._currentDownloadGB.Name = "_currentDownloadGB";
            this._currentDownloadGB.Size = new System.Drawing.Size(407, 229);
            this._currentDownloadGB.TabIndex = 1;
            this._currentDownloadGB.TabStop = false;
            // 
            // _currentUpdateProgress
            // 
            this._currentUpdateProgress.Location = new System.Drawing.Point(139, 134);
            this._currentUpdateProgress.Name = "_currentUpdateProgress";
            this._currentUpdateProgress.Size = new System.Drawing.Size(185, 19);
            this._currentUpdateProgress.Step = 1;
            this._currentUpdateProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._currentUpdateProgress.TabIndex = 18;
            // 
            // _lblDepartmentsProgress
            // 
            this._lblDepartmentsProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblDepartmentsProgress.Location = new System.Drawing.Point(10, 80);
            this._lblDepartmentsProgress.Name = "_lblDepartmentsProgress";
            this._lblDepartmentsProgress.Size = new System.Drawing.Size(123, 13);
            this._lblDepartmentsProgress.TabIndex = 17;
            this._lblDepartmentsProgress.Text = "Departments Progress";
            this._lblDepartmentsProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblCurrentUpdateProgress
            // 
            this._lblCurrentUpdateProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblCurrentUpdateProgress.Location = new System.Drawing.Point(10, 138);
            this._lblCurrentUpdateProgress.Name = "_lblCurrentUpdateProgress";
            this._lblCurrentUpdateProgress.Size = new System.Drawing.Size(123, 13);
            this._lblCurrentUpdateProgress.TabIndex = 16;
            this._lblCurrentUpdateProgress.Text = "Update Progress";
            this._lblCurrentUpdateProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblMaxKBytes
            // 
            this._lblMaxKBytes.AutoSize = true;
            this._lblMaxKBytes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblMaxKBytes.Location = new System.Drawing.Point(139, 198);
            this._lblMaxKBytes.Name = "_lblMaxKBytes";
            this._lblMaxKBytes.Size = new System.Drawing.Size(86, 13);
            this._lblMaxKBytes.TabIndex = 15;
            this._lblMaxKBytes.Text = "KBytes / second";
            // 
            // _lblCurrentKBytes
            // 
            this._lblCurrentKBytes.AutoSize = true;
            this._lblCurrentKBytes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblCurrentKBytes.Location = new System.Drawing.Point(139, 168);
            this._lblCurrentKBytes.Name = "_lblCurrentKBytes";
            this._lblCurrentKBytes.Size = new System.Drawing.Size(86, 13);
            this._lblCurrentKBytes.TabIndex = 14;
            this._lblCurrentKBytes.Text = "KBytes / second";
            // 
            // _departmentProgressRatio
            // 
            this._departmentProgressRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._departmentProgressRatio.Location = new System.Drawing.Point(330, 77);
            this._departmentProgressRatio.Name = "_departmentProgressRatio";
            this._departmentProgressRatio.Size = new System.Drawing.Size(59, 20);
            this._departmentProgressRatio.TabIndex = 13;
            // 
            // _updateFilePosition
            // 
            this._updateFilePosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._updateFilePosition.Location = new System.Drawing.Point(330, 134);
            this._updateFilePosition.Name = "_updateFilePosition";
            this._updateFilePosition.Size = new System.Drawing.Size(59, 20);
            this._updateFilePosition.TabIndex = 12;
            // 
            // _lblBurstRateThroughPut
            // 
            this._lblBurstRateThroughPut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblBurstRateThroughPut.Location = new System.Drawing.Point(8, 196);
            this._lblBurstRateThroughPut.Name = "_lblBurstRateThroughPut";
            this._lblBurstRateThroughPut.Size = new System.Drawing.Size(123, 13);
            this._lblBurstRateThroughPut.TabIndex = 10;
            this._lblBurstRateThroughPut.Text = "Burst Rate Throughput";
            this._lblBurstRateThroughPut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblThrottledTroughput
            // 
            this._lblThrottledTroughput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblThrottledTroughput.Location = new System.Drawing.Point(8, 167);
            this._lblThrottledTroughput.Name = "_lblThrottledTroughput";
            this._lblThrottledTroughput.Size = new System.Drawing.Size(123, 13);
            this._lblThrottledTroughput.TabIndex = 8;
            this._lblThrottledTroughput.Text = "Throttled Througput";
            this._lblThrottledTroughput.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _departmentName
            // 
            this._departmentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._departmentName.Location = new System.Drawing.Point(139, 105);
            this._departmentName.Name = "_departmentName";
            this._departmentName.Size = new System.Drawing.Size(250, 20);
            this._departmentName.TabIndex = 7;
            // 
            // _lblDepartmentName
            // 
            this._lblDepartmentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblDepartmentName.Location = new System.Drawing.Point(10, 109);
            this._lblDepartmentName.Name = "_lblDepartmentName";
            this._lblDepartmentName.Size = new System.Drawing.Size(123, 13);
            this._lblDepartmentName.TabIndex = 6;
            this._lblDepartmentName.Text = "Department";
            this._lblDepartmentName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _countryName
            // 
            this._countryName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._countryName.Location = new System.Drawing.Point(139, 48);
            this._countryName.Name = "_countryName";
            this._countryName.Size = new System.Drawing.Size(250, 20);
            this._countryName.TabIndex = 5;
            // 
            // _lblCountryName
            // 
            this._lblCountryName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblCountryName.Location = new System.Drawing.Point(8, 51);
            this._lblCountryName.Name = "_lblCountryName";
            this._lblCountryName.Size = new System.Drawing.Size(123, 13);
            this._lblCountryName.TabIndex = 4;
            this._lblCountryName.Text = "Country";
            this._lblCountryName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inProcessXCMilDate
            // 
            this._inProcessXCMilDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._inProcessXCMilDate.Location = new System.Drawing.Point(139, 19);
            this._inProcessXCMilDate.Name = "_inProcessXCMilDate";
            this._inProcessXCMilDate.Size = new System.Drawing.Size(250, 20);
            this._inProcessXCMilDate.TabIndex = 3;
            // 
            // _lblInProcessXCMilDate
            // 
            this._lblInProcessXCMilDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._lblInProcessXCMilDate.Location = new System.Drawing.Point(10, 22);
            this._lblInProcessXCMilDate.Name = "_lblInProcessXCMilDate";
            this._lblInProcessXCMilDate.Size = new System.Drawing.Size(123, 13);
            this._lblInProcessXCMilDate.TabIndex = 2;
            this._lblInProcessXCMilDate.Text = "Date";
            this._lblInProcessXCMilDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbBlank1
            // 
            this.tbBlank1.Location = new System.Drawing.Point(139, 134);
            this.tbBlank1.Name = "tbBlank1";
            this.tbBlank1.Size = new System.Drawing.Size(185, 21);
            this.tbBlank1.TabIndex = 20;
            // 
            // _departmentProgress
            // 
            this._departmentProgress.Location = new System.Drawing.Point(139, 77);
            this._departmentProgress.Name = "_departmentProgress";
            this._departmentProgress.Size = new System.Drawing.Size(185, 19);
            this._departmentProgress.TabIndex = 19;
            // 
            // tbBlank2
            // 
            this.tbBlank2.Location = new System.Drawing.Point(139, 77);
            this.tbBlank2.Name = "tbBlank2";
            this.tbBlank2.Size = new System.Drawing.Size(185, 21);
            this.tbBlank2.TabIndex = 21;
            // 
            // _cbCloseOnComplete
            // 
            this._cbCloseOnComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbCloseOnComplete.AutoSize = true;
            this._cbCloseOnComplete.BackColor = System.Drawing.SystemColors.Menu;
            this._cbCloseOnComplete.Location = new System.Drawing.Point(15, 374);
            this._cbCloseOnComplete.Name = "_cbCloseOnComplete";
            this._cbCloseOnComplete.Size = new System.Drawing.Size(168, 17);
            this._cbCloseOnComplete.TabIndex = 2;
            this._cbCloseOnComplete.Text = "Close when update completes";
            this._cbCloseOnComplete.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Menu;
            this.panel1.Controls.Add(this._btnHide);
            this.panel1.Location = new System.Drawing.Point(-2, -4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(437, 407);
            this.panel1.TabIndex = 3;
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XCUpdateMonitor_MouseMove);
            this.panel1.MouseEnter += new System.EventHandler(this.XCUpdateMonitor_MouseEnterLeave);
            this.panel1.MouseLeave += new System.EventHandler(this.XCUpdateMonitor_MouseEnterLeave);
            // 
            // _btnHide
            // 
            this._btnHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHide.Location = new System.Drawing.Point(329, 371);
            this._btnHide.Name = "_btnHide";
            this._btnHide.Size = new System.Drawing.Size(75, 23);
            this._btnHide.TabIndex = 0;
            this._btnHide.Text = "Hide";
            this._btnHide.UseVisualStyleBackColor = true;
            this._btnHide.Click += new System.EventHandler(this._btnHide_Click);
            // 
            // XCUpdateMonitor
            // 
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(434, 401);
            this.ControlBox = false;
            this.Controls.Add(this._cbCloseOnComplete);
            this.Controls.Add(this._currentDownloadGB);
            this.Controls.Add(this._instanceInfoGB);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "XCUpdateMonitor";
            this.ShowInTaskbar = true;
            this.Text = "XactContents Update Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.XCUpdateMonitor_FormClosed);
            this.Load += new System.EventHandler(this.XCUpdateMonitor_Load);
            this.MouseEnter += new System.EventHandler(this.XCUpdateMonitor_MouseEnterLeave);
            this.MouseLeave += new System.EventHandler(this.XCUpdateMonitor_MouseEnterLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XCUpdateMonitor_MouseMove);
            this._instanceInfoGB.ResumeLayout(false);
            this._instanceInfoGB.PerformLayout();
            this._currentDownloadGB.ResumeLayout(false);
            this._currentDownloadGB.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox _instanceInfoGB;
        private System.Windows.Forms.TextBox _currentXCMilDate;
        private System.Windows.Forms.Label _lblCurrentXCMilDate;
        private System.Windows.Forms.GroupBox _currentDownloadGB;
        private System.Windows.Forms.TextBox _inProcessXCMilDate;
        private System.Windows.Forms.Label _lblInProcessXCMilDate;
        private System.Windows.Forms.ProgressBar _departmentProgress;
        private System.Windows.Forms.ProgressBar _currentUpdateProgress;
        private System.Windows.Forms.Label _lblDepartmentsProgress;
        private System.Windows.Forms.Label _lblCurrentUpdateProgress;
        private System.Windows.Forms.Label _lblMaxKBytes;
        private System.Windows.Forms.Label _lblCurrentKBytes;
        private System.Windows.Forms.TextBox _departmentProgressRatio;
        private System.Windows.Forms.TextBox _updateFilePosition;
        private System.Windows.Forms.Label _lblBurstRateThroughPut;
        private System.Windows.Forms.Label _lblThrottledTroughput;
        private System.Windows.Forms.TextBox _departmentName;
        private System.Windows.Forms.Label _lblDepartmentName;
        private System.Windows.Forms.TextBox _countryName;
        private System.Windows.Forms.Label _lblCountryName;
        private System.Windows.Forms.CheckBox _cbCloseOnComplete;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _btnHide;
        private System.Windows.Forms.TextBox tbBlank1;
        private System.Windows.Forms.TextBox tbBlank2;
        private System.Windows.Forms.TextBox _lastUpdateCheckDate;
        private System.Windows.Forms.Label _lblLastUpdateCheck;
        private System.Windows.Forms.Button _btnDetails;
        private System.Windows.Forms.Label _lblStatus;
        private System.Windows.Forms.Label _lblStatusField;
    }
}
