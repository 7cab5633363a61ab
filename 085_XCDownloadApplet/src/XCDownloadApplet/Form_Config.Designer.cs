namespace XCDownloadApplet
{
  partial class Form_Config
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Config));
      this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
      this.btnHide = new System.Windows.Forms.Button();
      this.btnApply = new System.Windows.Forms.Button();
      this.cbDownloadLocal = new System.Windows.Forms.CheckBox();
      this.gbSystemSettings = new System.Windows.Forms.GroupBox();
      this.cbNetherlands = new System.Windows.Forms.CheckBox();
      this.cbIreland = new System.Windows.Forms.CheckBox();
      this.lblCountriesToDownload = new System.Windows.Forms.Label();
      this.cbUK = new System.Windows.Forms.CheckBox();
      this.cbUSA = new System.Windows.Forms.CheckBox();
      this.cbCanada = new System.Windows.Forms.CheckBox();
      this.gbUserSettings = new System.Windows.Forms.GroupBox();
      this.cbUseLocalAlways = new System.Windows.Forms.CheckBox();
      this.btnRevert = new System.Windows.Forms.Button();
      this.gbSystemSettings.SuspendLayout();
      this.gbUserSettings.SuspendLayout();
      this.SuspendLayout();
      // 
      // notifyIcon1
      // 
      this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
      this.notifyIcon1.Text = "XactContents Download Applet";
      this.notifyIcon1.Visible = true;
      // 
      // btnHide
      // 
      this.btnHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnHide.Location = new System.Drawing.Point(244, 165);
      this.btnHide.Name = "btnHide";
      this.btnHide.Size = new System.Drawing.Size(75, 23);
      this.btnHide.TabIndex = 0;
      this.btnHide.Text = "Hide";
      this.btnHide.UseVisualStyleBackColor = true;
      this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
      // 
      // btnApply
      // 
      this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApply.Location = new System.Drawing.Point(163, 165);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(75, 23);
      this.btnApply.TabIndex = 1;
      this.btnApply.Text = "Apply";
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // cbDownloadLocal
      // 
      this.cbDownloadLocal.AutoSize = true;
      this.cbDownloadLocal.Location = new System.Drawing.Point(6, 19);
      this.cbDownloadLocal.Name = "cbDownloadLocal";
      this.cbDownloadLocal.Size = new System.Drawing.Size(213, 17);
      this.cbDownloadLocal.TabIndex = 2;
      this.cbDownloadLocal.Text = "Download XactContents local database";
      this.cbDownloadLocal.UseVisualStyleBackColor = true;
      this.cbDownloadLocal.CheckedChanged += new System.EventHandler(this.cbDownloadLocal_CheckedChanged);
      // 
      // gbSystemSettings
      // 
      this.gbSystemSettings.Controls.Add(this.cbNetherlands);
      this.gbSystemSettings.Controls.Add(this.cbIreland);
      this.gbSystemSettings.Controls.Add(this.lblCountriesToDownload);
      this.gbSystemSettings.Controls.Add(this.cbUK);
      this.gbSystemSettings.Controls.Add(this.cbDownloadLocal);
      this.gbSystemSettings.Controls.Add(this.cbUSA);
      this.gbSystemSettings.Controls.Add(this.cbCanada);
      this.gbSystemSettings.Location = new System.Drawing.Point(12, 12);
      this.gbSystemSettings.Name = "gbSystemSettings";
      this.gbSystemSettings.Size = new System.Drawing.Size(307, 89);
      this.gbSystemSettings.TabIndex = 3;
      this.gbSystemSettings.TabStop = false;
      this.gbSystemSettings.Text = "System Settings";
      // 
      // cbNetherlands
      // 
      this.cbNetherlands.AutoSize = true;
      this.cbNetherlands.Location = new System.Drawing.Point(184, 60);
      this.cbNetherlands.Name = "cbNetherlands";
      this.cbNetherlands.Size = new System.Drawing.Size(83, 17);
      this.cbNetherlands.TabIndex = 5;
      this.cbNetherlands.Text = "Netherlands";
      this.cbNetherlands.UseVisualStyleBackColor = true;
      // 
      // cbIreland
      // 
      this.cbIreland.AutoSize = true;
      this.cbIreland.Location = new System.Drawing.Point(120, 60);
      this.cbIreland.Name = "cbIreland";
      this.cbIreland.Size = new System.Drawing.Size(58, 17);
      this.cbIreland.TabIndex = 4;
      this.cbIreland.Text = "Ireland";
      this.cbIreland.UseVisualStyleBackColor = true;
      // 
      // lblCountriesToDownload
      // 
      this.lblCountriesToDownload.AutoSize = true;
      this.lblCountriesToDownload.Location = new System.Drawing.Point(4, 43);
      this.lblCountriesToDownload.Name = "lblCountriesToDownload";
      this.lblCountriesToDownload.Size = new System.Drawing.Size(112, 13);
      this.lblCountriesToDownload.TabIndex = 8;
      this.lblCountriesToDownload.Text = "Countries to download";
      // 
      // cbUK
      // 
      this.cbUK.AutoSize = true;
      this.cbUK.Location = new System.Drawing.Point(12, 60);
      this.cbUK.Name = "cbUK";
      this.cbUK.Size = new System.Drawing.Size(101, 17);
      this.cbUK.TabIndex = 3;
      this.cbUK.Text = "United Kingdom";
      this.cbUK.UseVisualStyleBackColor = true;
      // 
      // cbUSA
      // 
      this.cbUSA.AutoSize = true;
      this.cbUSA.Location = new System.Drawing.Point(12, 60);
      this.cbUSA.Name = "cbUSA";
      this.cbUSA.Size = new System.Drawing.Size(48, 17);
      this.cbUSA.TabIndex = 0;
      this.cbUSA.Text = "USA";
      this.cbUSA.UseVisualStyleBackColor = true;
      // 
      // cbCanada
      // 
      this.cbCanada.AutoSize = true;
      this.cbCanada.Location = new System.Drawing.Point(87, 60);
      this.cbCanada.Name = "cbCanada";
      this.cbCanada.Size = new System.Drawing.Size(63, 17);
      this.cbCanada.TabIndex = 1;
      this.cbCanada.Text = "Canada";
      this.cbCanada.UseVisualStyleBackColor = true;
      // 
      // gbUserSettings
      // 
      this.gbUserSettings.Controls.Add(this.cbUseLocalAlways);
      this.gbUserSettings.Location = new System.Drawing.Point(12, 107);
      this.gbUserSettings.Name = "gbUserSettings";
      this.gbUserSettings.Size = new System.Drawing.Size(307, 49);
      this.gbUserSettings.TabIndex = 4;
      this.gbUserSettings.TabStop = false;
      this.gbUserSettings.Text = "User Settings";
      // 
      // cbUseLocalAlways
      // 
      this.cbUseLocalAlways.AutoSize = true;
      this.cbUseLocalAlways.Location = new System.Drawing.Point(5, 20);
      this.cbUseLocalAlways.Name = "cbUseLocalAlways";
      this.cbUseLocalAlways.Size = new System.Drawing.Size(299, 17);
      this.cbUseLocalAlways.TabIndex = 3;
      this.cbUseLocalAlways.Text = "Use local database, even when connected to the Internet";
      this.cbUseLocalAlways.UseVisualStyleBackColor = true;
      this.cbUseLocalAlways.CheckedChanged += new System.EventHandler(this.cb_PreferenceChanged);
      // 
      // btnRevert
      // 
      this.btnRevert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRevert.Location = new System.Drawing.Point(82, 165);
      this.btnRevert.Name = "btnRevert";
      this.btnRevert.Size = new System.Drawing.Size(75, 23);
      this.btnRevert.TabIndex = 5;
      this.btnRevert.Text = "Revert";
      this.btnRevert.UseVisualStyleBackColor = true;
      this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
      // 
      // Form_Config
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(332, 198);
      this.ControlBox = false;
      this.Controls.Add(this.btnRevert);
      this.Controls.Add(this.gbUserSettings);
      this.Controls.Add(this.gbSystemSettings);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.btnHide);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Form_Config";
      this.Text = "Dynamically Set";
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Config_FormClosed);
      this.Load += new System.EventHandler(this.Form_Config_Load);
      this.gbSystemSettings.ResumeLayout(false);
      this.gbSystemSettings.PerformLayout();
      this.gbUserSettings.ResumeLayout(false);
      this.gbUserSettings.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.NotifyIcon notifyIcon1;
    private System.Windows.Forms.Button btnHide;
    private System.Windows.Forms.Button btnApply;
    private System.Windows.Forms.CheckBox cbDownloadLocal;
    private System.Windows.Forms.GroupBox gbSystemSettings;
    private System.Windows.Forms.Label lblCountriesToDownload;
    private System.Windows.Forms.GroupBox gbUserSettings;
    private System.Windows.Forms.CheckBox cbUseLocalAlways;
    private System.Windows.Forms.Button btnRevert;
    private System.Windows.Forms.CheckBox cbNetherlands;
    private System.Windows.Forms.CheckBox cbIreland;
    private System.Windows.Forms.CheckBox cbUK;
    private System.Windows.Forms.CheckBox cbCanada;
    private System.Windows.Forms.CheckBox cbUSA;
  }
}
