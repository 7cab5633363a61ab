/*
 * Collects the folder of a file-based database. The last segment of the path is taken as the
 * database name and its parent as the server location. Init presets the path either from the setup
 * values, consumed once, or from the settings when they were saved for the same driver.
 * ValidatePage checks that the folder exists, that a Server built for it can connect and that the
 * Database exists, and hands both back only on success.
 */
namespace Core.App.Database {
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.IO;

  using Core.Db.Database;
  using Core.UI;
  using Core.Data.Res;
  using Core.Sys;

  public class FilePage : XactUserControl {
    private Button _buttonBrowse;
    private Label _labelPath;
    Settings _settings;
    DatabaseSetupValues _setupValues;
    private TextBox _textBoxPath;
    private GroupBox _groupBoxPath;
    Core.Sys.DriverEnum _driver;
    private FolderBrowserDialog _folderBrowserDialog;

    // Required designer variable.
    private Container components = null;

    public FilePage() {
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
      this._buttonBrowse = new System.Windows.Forms.Button();
      this._labelPath = new System.Windows.Forms.Label();
      this._textBoxPath = new System.Windows.Forms.TextBox();
      this._groupBoxPath = new System.Windows.Forms.GroupBox();
      this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.SuspendLayout();
      // 
      // _buttonBrowse
      // 
      this._buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._buttonBrowse.Location = new System.Drawing.Point(240, 24);
      this._buttonBrowse.Name = "_buttonBrowse";
      this._buttonBrowse.TabIndex = 2;
      this._buttonBrowse.Text = "&Browse";
      this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
      // 
      // _labelPath
      // 
      this._labelPath.Location = new System.Drawing.Point(16, 24);
      this._labelPath.Name = "_labelPath";
      this._labelPath.Size = new System.Drawing.Size(64, 23);
      this._labelPath.TabIndex = 0;
      this._labelPath.Text = "&Path:";
      // 
      // _textBoxPath
      // 
      this._textBoxPath.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this._textBoxPath.Location = new System.Drawing.Point(80, 24);
      this._textBoxPath.Name = "_textBoxPath";
      this._textBoxPath.Size = new System.Drawing.Size(152, 20);
      this._textBoxPath.TabIndex = 1;
      this._textBoxPath.Text = "";
      // 
      // _groupBoxPath
      // 
      this._groupBoxPath.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this._groupBoxPath.Location = new System.Drawing.Point(3, 2);
      this._groupBoxPath.Name = "_groupBoxPath";
      this._groupBoxPath.Size = new System.Drawing.Size(324, 132);
      this._groupBoxPath.TabIndex = 6;
      this._groupBoxPath.TabStop = false;
      this._groupBoxPath.Text = "Path";
      // 
      // FilePage
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this._buttonBrowse,
                                                                  this._labelPath,
                                                                  this._textBoxPath,
                                                                  this._groupBoxPath});
      this.Name = "FilePage";
      this.Size = new System.Drawing.Size(328, 136);
      this.ResumeLayout(false);
      this._buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._buttonBrowse.BackColor = System.Drawing.Color.Empty;
      this._labelPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelPath.BackColor = System.Drawing.Color.Empty;
      this._groupBoxPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._groupBoxPath.BackColor = System.Drawing.Color.Empty;

    }
    #endregion

    /// <summary>
    /// Returns SetDefault's result: true when the setup values supplied the path.
    /// </summary>
    internal bool Init(Settings settings, DatabaseSetupValues setupValues, Core.Sys.DriverEnum driver) {
      _settings = settings;
      _setupValues = setupValues;
      _driver = driver;
      return SetDefault();
    }

    private bool SetDefault() {
      bool gotMine = false;
      string val = "";
      if(_setupValues != null) {
        // ServerCopy may be empty but not null. Example: "C:\data" and "shop" give "C:\data\shop".
        // Database is then cleared so the preset applies only once.
        if((_setupValues.ServerCopy != null) && !String.IsNullOrEmpty(_setupValues.Database)) {
          val = _setupValues.ServerCopy + "\\" + _setupValues.Database;
          _setupValues.Database = null;
          gotMine = true;
        }
      }
      if(val.Length == 0) {
        // Settings are reused only when saved for this driver; their Database must be non-null
        // here.
        if(_driver == _settings.Driver) {
          val = _settings.Server;
          if(_settings.Database.Length > 0) {
            val += "\\" + _settings.Database;
          }
        }
      }
      // An empty result leaves the text box as it is.
      if(val.Length > 0) {
        _textBoxPath.Text = val;
      }
      return gotMine;
    }

    #region Validation
    /////////////////////////////////////////////////////////////////////
    //Validation

    public static bool ValidatePage([NotNullAttribute] TextBox textBoxPath, Core.Sys.DriverEnum driver, bool remote, ref Core.Db.Database.Server server, ref Core.Db.Database.Database database, ref string reason) {
      // valid becomes true only when the folder exists, the server connects and the database
      // exists; each failing step sets its own reason.
      bool valid = false;
      DirectoryInfo dirInfo = new DirectoryInfo(textBoxPath.Text);
      if(!dirInfo.Exists) {
        reason = RS.CANNOT_NAVIGATE_TO_SPECIFIED_DIRECTORY;
      }
      else {
        string database2 = "";
        DirectoryInfo server2 = dirInfo;
        // Example: "C:\data\shop" gives database "shop" and server "C:\data". A root such as "C:\"
        // has no parent, so the root is the server and the database name stays empty.
        if(dirInfo.Parent != null) {
          database2 = dirInfo.Name;
          server2 = dirInfo.Parent;
        }

        server = new Core.Db.Database.Server(driver, server2.FullName, null, "", null, true);
        string lowLevelError;
        bool successTCP;
        if(!server.CanConnect(out successTCP, out lowLevelError)) {
          reason = RS.CANNOT_CONNECT_TO_SERVER(lowLevelError);
        }
        else {
          database = new Core.Db.Database.Database(server, database2, "", null, null);
          if(!database.Exists()) {
            reason = RS.DATABASE_DOESNT_EXIST;
          }
          else {
            valid = true;
          }
        }
      }
      // On any failure both refs are set to null, so the caller keeps no server or database from a
      // failed check, and focus returns to the path box.
      if(!valid) {
        server = null;
        database = null;
        textBoxPath.Focus();
        return false;
      }
      return true;
    }

    internal bool ValidatePage(ref Core.Db.Database.Server server, ref Core.Db.Database.Database database, ref string reason) {
      return ValidatePage(_textBoxPath, _driver, _settings.Remote, ref server, ref database, ref reason);
    }
    #endregion

    private void _buttonBrowse_Click(object sender, EventArgs e) {
      // The browser opens at the current path text; cancelling leaves the text unchanged.
      _folderBrowserDialog.Description = RS.SELECT_DATA_FOLDER;
      _folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
      _folderBrowserDialog.SelectedPath = _textBoxPath.Text;
      DialogResult result = _folderBrowserDialog.ShowDialog(this);
      if(result != DialogResult.OK) {
        return;
      }
      _textBoxPath.Text = _folderBrowserDialog.SelectedPath;
    }
  }

}
