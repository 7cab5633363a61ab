/*
 * Lets the user pick a database driver from those that are both allowed by the caller and detected
 * as installed. Init stores the settings and setup values, fills the list, then preselects a
 * driver. A Driver preset in the setup values wins and is consumed; otherwise the settings' driver
 * is used; otherwise the single entry is chosen when only one is listed. Init returns whether the
 * preset decided the choice and, through anythingLeftToDecide, whether the user still has to
 * choose. ValidatePage turns the selected text back into a DriverEnum.
 */
namespace Core.App.Database {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.Data;
  using Core.Data.Res;
  using Core.Db.Database;
  using Core.Sys;
  using Core.UI;

  public class DriverPage : XactUserControl {
    Settings _settings;
    DatabaseSetupValues _setupValues;
    private ListBox _listBoxDrivers;
    private Label _labelDrivers;
    private GroupBox _groupBoxDriver;

    // Required designer variable.
    private Container components = null;

    public DriverPage() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }


    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this._listBoxDrivers = new System.Windows.Forms.ListBox();
      this._labelDrivers = new System.Windows.Forms.Label();
      this._groupBoxDriver = new System.Windows.Forms.GroupBox();
      this.SuspendLayout();
      // 
      // _listBoxDrivers
      // 
      this._listBoxDrivers.Location = new System.Drawing.Point(80, 24);
      this._listBoxDrivers.Name = "_listBoxDrivers";
      this._listBoxDrivers.Size = new System.Drawing.Size(136, 95);
      this._listBoxDrivers.TabIndex = 1;
      // 
      // _labelDrivers
      // 
      this._labelDrivers.Location = new System.Drawing.Point(16, 24);
      this._labelDrivers.Name = "_labelDrivers";
      this._labelDrivers.Size = new System.Drawing.Size(64, 23);
      this._labelDrivers.TabIndex = 0;
      this._labelDrivers.Text = "Driver:";
      // 
      // _groupBoxDriver
      // 
      this._groupBoxDriver.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this._groupBoxDriver.Location = new System.Drawing.Point(3, 2);
      this._groupBoxDriver.Name = "_groupBoxDriver";
      this._groupBoxDriver.Size = new System.Drawing.Size(324, 132);
      this._groupBoxDriver.TabIndex = 5;
      this._groupBoxDriver.TabStop = false;
      this._groupBoxDriver.Text = "Driver";
      // 
      // DriverPage
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this._labelDrivers,
                                                                  this._listBoxDrivers,
                                                                  this._groupBoxDriver});
      this.Name = "DriverPage";
      this.Size = new System.Drawing.Size(328, 136);
      this.ResumeLayout(false);
      this._labelDrivers.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelDrivers.BackColor = System.Drawing.Color.Empty;
      this._groupBoxDriver.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._groupBoxDriver.BackColor = System.Drawing.Color.Empty;

    }
    #endregion

    /// <summary>
    /// PopulateDrivers must run before SelectDefault, which searches the list it fills; settings
    /// must be non-null unless the preset settles the driver.
    /// </summary>
    internal bool Init(Settings settings, DatabaseSetupValues setupValues, Core.Sys.DriverEnum[] allowedDrivers, ref bool anythingLeftToDecide) {
      _settings = settings;
      _setupValues = setupValues;
      PopulateDrivers(allowedDrivers);
      return SelectDefault(ref anythingLeftToDecide);
    }

    private bool SelectDefault(ref bool anythingLeftToDecide) {
      bool gotMine = false;
      // The user is assumed to have a choice to make until a preset or a one-entry list settles
      // it.
      anythingLeftToDecide = true;
      if(_setupValues != null) {
        if(!String.IsNullOrEmpty(_setupValues.Driver)) {
          // ListBox.FindString matches the first item that begins with the text, ignoring case.
          int index = _listBoxDrivers.FindString(_setupValues.Driver);
          // The preset is cleared whether or not it matched, so it applies only once; an unlisted
          // name falls through to the settings.
          _setupValues.Driver = null;
          if(index != -1) {
            _listBoxDrivers.SelectedIndex = index;
            anythingLeftToDecide = false;
            gotMine = true;
          }
        }
      }
      if(anythingLeftToDecide) {
        int index = -1;
        if(_settings.Driver != Core.Sys.DriverEnum.Unknown) {
          index = _listBoxDrivers.FindString(Settings.DriverToText(_settings.Driver));
        }
        if(index == -1) {
          // No listed item matches the settings' driver, so no settings-driven selection is made.
          _listBoxDrivers.Text = "";
        }
        else {
          _listBoxDrivers.SelectedIndex = index;
        }
        // Example: only SQLite is installed, so index 0 is selected and anythingLeftToDecide
        // becomes false, yet gotMine stays false because no preset chose it.
        if(_listBoxDrivers.Items.Count == 1) {
          _listBoxDrivers.SelectedIndex = 0;
          anythingLeftToDecide = false;
        }
      }
      // True only when the setup values chose the driver.
      return gotMine;
    }

    /// <summary>
    /// Unknown, Access and MySQL always return false, so they never appear in the list. Oracle is
    /// checked through ORACLE (Core.Sys's DriverEnum has one Oracle member where this code's
    /// version had Oracle and ORACLE, of which only ORACLE was checked).
    /// </summary>
    private static bool DriverInstalled(Core.Sys.DriverEnum driver) {
      // true if the driver software is installed on this machine
      // Don't create driver objects here this this causes VisualStudio problems
      switch (driver) {
        case Core.Sys.DriverEnum.Unknown:
          return false;
        case Core.Sys.DriverEnum.Access:
          return false;
        case Core.Sys.DriverEnum.DB2:
          return DB2_PE.IsInstalled();
        case Core.Sys.DriverEnum.MySQL:
          return false;
        case Core.Sys.DriverEnum.SQLServer:
          return MSDE.IsInstalled();
        case Core.Sys.DriverEnum.SQLite:
          return SQLITE.IsInstalled();
        case Core.Sys.DriverEnum.Oracle:
          return ORACLE.IsInstalled();
      }
      return false;
    }

    private static bool DriverAllowed(Core.Sys.DriverEnum driver, Core.Sys.DriverEnum[] allowedDrivers) {
      bool allowed = false;
      // A null array allows every driver, while an empty array allows none.
      if (allowedDrivers == null) {
        allowed = true;
      }
      else {
        for(int i=0; i<allowedDrivers.Length; ++i) {
          if(driver == allowedDrivers[i]) {
            allowed = true;
          }
        }
      }
      // An allowed driver is listed only if it is also installed.
      if(allowed) {
        allowed = DriverInstalled(driver);
      }
      return allowed;
    }

    private void PopulateDrivers(Core.Sys.DriverEnum[] allowedDrivers) {
      _listBoxDrivers.BeginUpdate();
      _listBoxDrivers.Items.Clear();

      // Entries are added in this fixed order, so list positions follow it rather than the order
      // of allowedDrivers; repeats in allowedDrivers add no duplicates.
      Core.Sys.DriverEnum driver = Core.Sys.DriverEnum.Unknown;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.Access;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.DB2;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.MySQL;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.Oracle;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.SQLServer;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      driver = Core.Sys.DriverEnum.SQLite;
      if(DriverAllowed(driver, allowedDrivers)) {
        _listBoxDrivers.Items.Add(Settings.DriverToText(driver));
      }
      _listBoxDrivers.EndUpdate();
    }

    #region Validation
    /////////////////////////////////////////////////////////////////////
    // Validation
    /////////////////////////////////////////////////////////////////////
    internal bool ValidatePage(ref Core.Sys.DriverEnum driver, ref string reason) {
      // With no selection, focus moves to the list and reason is set, while driver keeps the
      // caller's value.
      int index = _listBoxDrivers.SelectedIndex;
      if(index == -1) {
        _listBoxDrivers.Focus();
        reason = RS.NO_DRIVER_SELECTED;
        return false;
      }
      // The driver is read back from the shown text, so DriverToText and TextToDriver must map
      // each listed driver both ways.
      driver = Settings.TextToDriver(_listBoxDrivers.Text);
      return true;
    }
    #endregion
  }
}
