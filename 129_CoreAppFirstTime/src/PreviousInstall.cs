/*
 * A Windows Forms setup page that shows and edits the previous-install options kept in a
 * FirstTimeIni: whether to copy configuration and user data from an earlier install, that
 * install's data path, whether to uninstall it on success, and whether to ignore a backup failure.
 * Init hands the three Yes/No choices to InitCombo. LoadSettings or SetDefaults then fill the
 * controls, and SaveSettings writes them back. Entering a control shows its help text, and leaving
 * one of the combos or the path box clears it.
 */
namespace Core.App.FirstTime
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.Data;
  using Core.UI;

  internal class PreviousInstall : BaseControl
  {
    #region Members

    private global::System.ComponentModel.IContainer components = null;

    private ComboBox _comboBoxUninstallPrevious;
    private Label _labelUninstallPrevious;
    private Label _labelCopyPreviousConfiguration;
    private TextBox _textBoxPreviousPath;
    private Label _labelPreviousPath;
    private ComboBox _comboBoxCopyPreviousConfiguration;
    private ComboBox _comboBoxCopyFromPrevious;
    private Label _labelCopyFromPrevious;
    private CheckBox _checkBoxIgnoreBackupFailure;

    #endregion

    #region Constructors

    /// <summary>
    /// Building the controls comes first so that they already exist when LanguageReplacer.Replace
    /// is given this control.
    /// </summary>
    internal PreviousInstall()
      : base("Previous Install")
    {
      this.InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    #endregion

    #region Methods

    internal override void Init()
    {
      base.Init();

      // The combos are drop-down lists, so the values set on their Text later by LoadSettings and
      // SetDefaults are matched against these choices.
      InitCombo(_comboBoxCopyPreviousConfiguration, new string[] { "Yes", "No" });
      InitCombo(_comboBoxCopyFromPrevious, new string[] { "Yes", "No" });
      InitCombo(_comboBoxUninstallPrevious, new string[] { "Yes", "No" });
    }//Init()

    internal override void LoadSettings(FirstTimeIni firstTime)
    {
      base.LoadSettings(firstTime);

      // The combo values are copied as strings, with no check here against the Yes/No choices.
      _comboBoxCopyPreviousConfiguration.Text = firstTime.CopyPreviousConfiguration;
      _comboBoxCopyFromPrevious.Text = firstTime.CopyPreviousData;
      _textBoxPreviousPath.Text = firstTime.PreviousInstallDataPath;
      _comboBoxUninstallPrevious.Text = firstTime.UninstallPrevious;
      // The INI keeps this flag as text, and only an exact, case-sensitive "Yes" checks the box.
      // For example, "yes", "No", an empty string or null all leave it unchecked.
      _checkBoxIgnoreBackupFailure.Checked = firstTime.IgnoreBackupFailure == "Yes";
    }//LoadSettings()

    internal override void SaveSettings(FirstTimeIni firstTime)
    {
       firstTime.CopyPreviousConfiguration = GetControlText(_comboBoxCopyPreviousConfiguration);
       firstTime.CopyPreviousData = GetControlText(_comboBoxCopyFromPrevious);
       firstTime.PreviousInstallDataPath = GetControlText(_textBoxPreviousPath);
       firstTime.UninstallPrevious = GetControlText(_comboBoxUninstallPrevious);
       // The checkbox is written back as "Yes" or "No", which round-trips with the exact "Yes"
       // test in LoadSettings.
       firstTime.IgnoreBackupFailure = _checkBoxIgnoreBackupFailure.Checked ? "Yes" : "No";
    }//SaveSettings()

    internal override void SetDefaults(bool network)
    {
      // The network flag is used only by the base class. None of this page's defaults depend on
      // it.
      base.SetDefaults(network);

      _comboBoxCopyPreviousConfiguration.Text = ANSWER_DEFAULT;
      _comboBoxCopyFromPrevious.Text = ANSWER_DEFAULT;
      _textBoxPreviousPath.Text = string.Empty;
      // Unlike the two copy questions, which take ANSWER_DEFAULT, uninstalling the old install
      // defaults to a fixed "No".
      _comboBoxUninstallPrevious.Text = "No";
      // Backup failures are not ignored by default.
      _checkBoxIgnoreBackupFailure.Checked = false;
    }//SetDefaults();

    #endregion

    #region Event Handlers

    private void _comboBoxCopyPreviousConfiguration_Enter(object sender, EventArgs e)
    {
      this.SetHelpText("Copy Previous Install Configuration:" +
        " If you had a previous version of the application and would like to copy the configuration data" +
        " (Product Key Code, Licenses, Installed Profiles, etc.) from that install select 'Yes'." +
        "  By default configuration settings will be copied if a previous install can be detected, otherwise user will be asked.");
    }//_comboBoxCopyPreviousConfiguration_Enter()

    private void _comboBoxCopyFromPrevious_Enter(object sender, EventArgs e)
    {
      this.SetHelpText("Copy Previous Install Data:" +
        " If you had a previous version of the application and would like to copy the user (non-configuration) data from that install select 'Yes'." +
        "  By default data will be copied if a previous install can be detected, otherwise user will be asked.");
    }//_comboBoxCopyFromPrevious_Enter()

    private void _textBoxPreviousPath_Enter(object sender, EventArgs e)
    {
      this.SetHelpText("Previous Install Data Path:" +
        " If you had a previous version of the application but have uninstalled it (leaving only the data), and would like to copy the configuration or user data from that install, specify the data path of the previous install here.");
    }//_textBoxPreviousPath_Enter()

    private void _comboBoxUninstallPrevious_Enter(object sender, EventArgs e)
    {
      this.SetHelpText("Uninstall Previous on Success:" +
        " If you would like to uninstall your previous installation after this install succeeds, specify 'Yes'." + "\r\n" +
        "Note: This will uninstall then delete the old data.");
    }//_comboBoxUninstallPrevious_Enter()

    private void _checkBoxIgnoreBackupFailure_Enter(object sender, EventArgs e)
    {
      this.SetHelpText("Ignore Backup Failure:" +
        " If you want to uninstall your previous installation even when restoring from a backup failed, check this box.");
    }//_checkBoxIgnoreBackupFailure_Enter()

    /// <summary>
    /// This one handler serves the Leave event of the combos and the path text box, clearing
    /// whatever help text their Enter handlers set.
    /// </summary>
    private void ControlLeave(object sender, EventArgs e)
    {
      this.SetHelpText(string.Empty);
    }//ControlLeave()

    #endregion

    #region Source Generated By Windows Forms Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// 
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Owned components are released only on an explicit dispose. On the finalizer path
      // (disposing false), only the base dispose runs.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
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
      this._comboBoxUninstallPrevious = new System.Windows.Forms.ComboBox();
      this._labelUninstallPrevious = new System.Windows.Forms.Label();
      this._labelCopyPreviousConfiguration = new System.Windows.Forms.Label();
      this._textBoxPreviousPath = new System.Windows.Forms.TextBox();
      this._labelPreviousPath = new System.Windows.Forms.Label();
      this._comboBoxCopyPreviousConfiguration = new System.Windows.Forms.ComboBox();
      this._comboBoxCopyFromPrevious = new System.Windows.Forms.ComboBox();
      this._labelCopyFromPrevious = new System.Windows.Forms.Label();
      this._checkBoxIgnoreBackupFailure = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // _comboBoxUninstallPrevious
      // 
      this._comboBoxUninstallPrevious.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._comboBoxUninstallPrevious.Location = new System.Drawing.Point(186, 72);
      this._comboBoxUninstallPrevious.Name = "_comboBoxUninstallPrevious";
      this._comboBoxUninstallPrevious.Size = new System.Drawing.Size(121, 21);
      this._comboBoxUninstallPrevious.TabIndex = 7;
      this._comboBoxUninstallPrevious.Enter += new System.EventHandler(this._comboBoxUninstallPrevious_Enter);
      this._comboBoxUninstallPrevious.Leave += new System.EventHandler(this.ControlLeave);
      // 
      // _labelUninstallPrevious
      // 
      this._labelUninstallPrevious.AutoSize = true;
      this._labelUninstallPrevious.Location = new System.Drawing.Point(3, 75);
      this._labelUninstallPrevious.Name = "_labelUninstallPrevious";
      this._labelUninstallPrevious.Size = new System.Drawing.Size(153, 13);
      this._labelUninstallPrevious.TabIndex = 6;
      this._labelUninstallPrevious.Text = "Uninstall Previous on Success:";
      // 
      // _labelCopyPreviousConfiguration
      // 
      this._labelCopyPreviousConfiguration.AutoSize = true;
      this._labelCopyPreviousConfiguration.Location = new System.Drawing.Point(3, 6);
      this._labelCopyPreviousConfiguration.Name = "_labelCopyPreviousConfiguration";
      this._labelCopyPreviousConfiguration.Size = new System.Drawing.Size(173, 13);
      this._labelCopyPreviousConfiguration.TabIndex = 0;
      this._labelCopyPreviousConfiguration.Text = "Copy Previous Install Configuration:";
      // 
      // _textBoxPreviousPath
      // 
      this._textBoxPreviousPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._textBoxPreviousPath.Location = new System.Drawing.Point(186, 49);
      this._textBoxPreviousPath.Name = "_textBoxPreviousPath";
      this._textBoxPreviousPath.Size = new System.Drawing.Size(392, 20);
      this._textBoxPreviousPath.TabIndex = 5;
      this._textBoxPreviousPath.Enter += new System.EventHandler(this._textBoxPreviousPath_Enter);
        this._textBoxPreviousPath.Leave += new System.EventHandler(this.ControlLeave);
      // 
      // _labelPreviousPath
      // 
      this._labelPreviousPath.AutoSize = true;
      this._labelPreviousPath.Location = new System.Drawing.Point(3, 52);
      this._labelPreviousPath.Name = "_labelPreviousPath";
      this._labelPreviousPath.Size = new System.Drawing.Size(132, 13);
      this._labelPreviousPath.TabIndex = 4;
      this._labelPreviousPath.Text = "Previous Install Data Path:";
      // 
      // _comboBoxCopyPreviousConfiguration
      // 
      this._comboBoxCopyPreviousConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._comboBoxCopyPreviousConfiguration.Location = new System.Drawing.Point(186, 3);
      this._comboBoxCopyPreviousConfiguration.Name = "_comboBoxCopyPreviousConfiguration";
      this._comboBoxCopyPreviousConfiguration.Size = new System.Drawing.Size(121, 21);
      this._comboBoxCopyPreviousConfiguration.TabIndex = 1;
      this._comboBoxCopyPreviousConfiguration.Enter += new System.EventHandler(this._comboBoxCopyPreviousConfiguration_Enter);
      this._comboBoxCopyPreviousConfiguration.Leave += new System.EventHandler(this.ControlLeave);
      // 
      // _comboBoxCopyFromPrevious
      // 
      this._comboBoxCopyFromPrevious.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._comboBoxCopyFromPrevious.Location = new System.Drawing.Point(186, 26);
      this._comboBoxCopyFromPrevious.Name = "_comboBoxCopyFromPrevious";
      this._comboBoxCopyFromPrevious.Size = new System.Drawing.Size(121, 21);
      this._comboBoxCopyFromPrevious.TabIndex = 3;
      this._comboBoxCopyFromPrevious.Enter += new System.EventHandler(this._comboBoxCopyFromPrevious_Enter);
      this._comboBoxCopyFromPrevious.Leave += new System.EventHandler(this.ControlLeave);
      // 
      // _labelCopyFromPrevious
      // 
      this._labelCopyFromPrevious.AutoSize = true;
      this._labelCopyFromPrevious.Location = new System.Drawing.Point(3, 29);
      this._labelCopyFromPrevious.Name = "_labelCopyFromPrevious";
      this._labelCopyFromPrevious.Size = new System.Drawing.Size(134, 13);
      this._labelCopyFromPrevious.TabIndex = 2;
      this._labelCopyFromPrevious.Text = "Copy Previous Install Data:";
      // 
      // _checkBoxIgnoreBackupFailure
      // 
      this._checkBoxIgnoreBackupFailure.AutoSize = true;
      this._checkBoxIgnoreBackupFailure.Location = new System.Drawing.Point(314, 75);
      this._checkBoxIgnoreBackupFailure.Name = "_checkBoxIgnoreBackupFailure";
      this._checkBoxIgnoreBackupFailure.Size = new System.Drawing.Size(130, 17);
      this._checkBoxIgnoreBackupFailure.TabIndex = 8;
      this._checkBoxIgnoreBackupFailure.Text = "Ignore Backup Failure";
      this._checkBoxIgnoreBackupFailure.UseVisualStyleBackColor = true;
      this._checkBoxIgnoreBackupFailure.Enter += new System.EventHandler(this._checkBoxIgnoreBackupFailure_Enter);
      // 
      // PreviousInstall
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._checkBoxIgnoreBackupFailure);
      this.Controls.Add(this._comboBoxCopyFromPrevious);
      this.Controls.Add(this._labelCopyFromPrevious);
      this.Controls.Add(this._comboBoxUninstallPrevious);
      this.Controls.Add(this._labelUninstallPrevious);
      this.Controls.Add(this._comboBoxCopyPreviousConfiguration);
      this.Controls.Add(this._labelCopyPreviousConfiguration);
      this.Controls.Add(this._labelPreviousPath);
      this.Controls.Add(this._textBoxPreviousPath);
      this.Name = "PreviousInstall";
      this.Size = new System.Drawing.Size(580, 96);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #endregion
  }//class PreviousInstall
}
